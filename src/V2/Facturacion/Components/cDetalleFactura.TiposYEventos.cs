/*
 * Builds and maintains the line grid of an invoice: the discount-kind enum and two small value
 * structs, the grid event handlers, and the helpers that add, price, discount and reload lines.
 * Lines reach grdDetalle in three ways: typed by the user, with alternate codes resolved when the
 * code cell leaves edit mode; imported from suggested workshop jobs through
 * AddProducto_desde_Cotizacion; or reloaded from a saved invoice by RecuperarFactura or
 * RecuperarFacturaCallCenter. The methods share the class state pscConnection, cdDetalle (replaced
 * on each import and each cell-button click), tTipoFacturacion, sCuentaCredito, the two loyalty
 * client ids and the promotion lists. Each committed row runs CalcularTotalRow and then
 * CalcularTotal, and a change to the hidden total raises SubTotalModificado. The query helpers use
 * pscConnection as it is; grdDetalle_BeforeRowDeactivate is the one handler here that opens it
 * first.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Galnelin.Core;
using Galnelin.Core.Caja;
using Galnelin.Core.Ventas;
using Core.Clases.CajaDialogo;
using Devart.Data.PostgreSql;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using SistemaLealtad.Clases;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
	public partial class cDetalleFactura : UserControl
	{
		/// <summary>
		/// Second element of the pair returned by DevuelveDescuentoEspeciales; it chooses whether a
		/// line gets the credit-account discount, which locks price and discount, or the obligatory
		/// discount, which leaves both editable.
		/// </summary>
		public enum TiposDescuentos
		{
			Ninguno,
			DescuentoObligatorio,
			DescuentoClienteCredito
		}

		public struct ServicioAsociado
		{
			public string CodigoProducto_B;

			public Int32 Cantidad_B;

			public string CodigoProducto_R;

			public int Cantidad_R;

			public decimal Descuento;
		}

		private struct SubDetallePromociones
		{
			public String CodigoPromo;

			public String NombrePromo;

			public decimal DescuentoSufrido;
		}

		/// <summary>
		/// CellActivation is set on the whole descripcion column, not on one cell. Entering a code
		/// cell unlocks descriptions. Entering a description of a product that is not special locks
		/// them again, so a description stays editable only when reached straight from the code
		/// cell or when the product is special.
		/// </summary>
		private void grdDetalle_AfterCellActivate(object sender, EventArgs e)
		{
			if (grdDetalle.ActiveCell.Column.Key == "codigoproducto")
			{
				grdDetalle.ActiveRow.Cells["descripcion"].Column.CellActivation = Activation.AllowEdit;
			}
			else if (grdDetalle.ActiveCell.Column.Key == "descripcion" && !EsEspecial(grdDetalle.ActiveRow.Cells["codigoproducto"].Value.ToString()))
			{
				grdDetalle.ActiveRow.Cells["descripcion"].Column.CellActivation = Activation.NoEdit;
			}
		}

		/// <summary>
		/// Reads the especial flag of the product held in cdDetalle. When no product row matches,
		/// ExecuteScalar returns null, which Convert.ToBoolean turns into false.
		/// </summary>
		public bool EsEspecial()
		{
			PgSqlCommand pgSqlCommand = new PgSqlCommand("SELECT especial FROM producto WHERE codigoproducto = :codigoproducto;", pscConnection);
			pgSqlCommand.Parameters.Add("codigoproducto", PgSqlType.Char).Value = cdDetalle.Producto.CodigoProducto;
			return Convert.ToBoolean(pgSqlCommand.ExecuteScalar());
		}

		/// <summary>
		/// Same query as the overload above, but for a code passed in by the caller. The caller
		/// must trim it if needed, because the parameter is sent as-is with type Char.
		/// </summary>
		public bool EsEspecial(string codigoproduct)
		{
			PgSqlCommand pgSqlCommand = new PgSqlCommand("SELECT especial FROM producto WHERE codigoproducto = :codigoproducto;", pscConnection);
			pgSqlCommand.Parameters.Add("codigoproducto", PgSqlType.Char).Value = codigoproduct;
			return Convert.ToBoolean(pgSqlCommand.ExecuteScalar());
		}

		/// <summary>
		/// Same pattern as EsEspecial(), reading the inhabilitado flag of the product in cdDetalle,
		/// with false when no row matches.
		/// </summary>
		public bool Inhabilitado()
		{
			PgSqlCommand pgSqlCommand = new PgSqlCommand("SELECT inhabilitado FROM producto WHERE codigoproducto = :codigoproducto;", pscConnection);
			pgSqlCommand.Parameters.Add("codigoproducto", PgSqlType.Char).Value = cdDetalle.Producto.CodigoProducto;
			return Convert.ToBoolean(pgSqlCommand.ExecuteScalar());
		}

		/// <summary>
		/// Linear scan over all grid rows with an exact, untrimmed string match, so "A1" and "A1 "
		/// count as different codes. A null cell becomes "" through Convert.ToString.
		/// </summary>
		public bool CodigoRepetido(string codigoactual)
		{
			foreach (UltraGridRow row in grdDetalle.Rows)
			{
				if (Convert.ToString(row.Cells["codigoproducto"].Value) == codigoactual)
				{
					return true;
				}
			}
			return false;
		}

		public bool VerificarGrid(string codigoactual, int cantidad)
		{
			return false;
		}

		private void grdDetalle_BeforeRowInsert(object sender, BeforeRowInsertEventArgs e)
		{
		}

		/// <summary>
		/// Every new row starts with the current billing type as its agreed price type.
		/// AddProducto_desde_Cotizacion may replace this later with a value for the credit account.
		/// </summary>
		private void grdDetalle_AfterRowInsert(object sender, RowEventArgs e)
		{
			e.Row.Cells["tipoprecioacordado"].Value = (int)tTipoFacturacion;
		}

		private void cDetalleFactura_Enter(object sender, EventArgs e)
		{
			grdDetalle.Focus();
		}

		/// <summary>
		/// Runs after any committed row change, including the Update calls in
		/// AddProducto_desde_Cotizacion and AbrirCalculadora, so the line total and then the
		/// invoice total are always recomputed together.
		/// </summary>
		private void grdDetalle_AfterRowUpdate(object sender, RowEventArgs e)
		{
			CalcularTotalRow(e.Row);
			CalcularTotal();
		}

		private void grdDetalle_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
		}

		/// <summary>
		/// When the typed text is an alternate code, leaving edit mode is cancelled and the cell
		/// gets the principal code. The user stays in the cell with the replaced value. An empty
		/// lookup result means no alternate match, and the edit exits normally.
		/// </summary>
		private void grdDetalle_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
		{
			if (grdDetalle.ActiveCell.Column.Key == "codigoproducto" && grdDetalle.ActiveCell.Text != "")
			{
				string codigoPrincipal = Producto.BusquedaProductoConCodigoAlternativo(pscConnection, grdDetalle.ActiveCell.Text.Trim());
				if (codigoPrincipal != "")
				{
					e.Cancel = true;
					grdDetalle.ActiveCell.Value = codigoPrincipal;
				}
			}
		}

		/// <summary>
		/// A special product cannot be left at a price of zero or less: the row change is cancelled
		/// and the cursor goes into precioventa. Convert.ToInt32 rounds half to even, so 0.40 and
		/// 0.50 both become 0 and block the move, while 0.60 becomes 1 and passes.
		/// </summary>
		private void grdDetalle_BeforeRowDeactivate(object sender, CancelEventArgs e)
		{
			if (pscConnection.State != ConnectionState.Open)
			{
				pscConnection.Open();
			}
			if (EsEspecial(grdDetalle.ActiveRow.Cells["codigoproducto"].Value.ToString()) && Convert.ToInt32(grdDetalle.ActiveRow.Cells["precioventa"].Value) <= 0)
			{
				e.Cancel = true;
				grdDetalle.ActiveCell = grdDetalle.ActiveRow.Cells["precioventa"];
				grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
			}
		}

		private void grdDetalle_BeforeCellActivate(object sender, CancelableCellEventArgs e)
		{
		}

		/// <summary>
		/// Recalculating prices for an exclusive client is done by re-running the full billing-type
		/// change.
		/// </summary>
		internal void ClienteExclusivoRecalcularPrecios()
		{
			CambiarTipoFactura();
		}

		/// <summary>
		/// Loads the suggested jobs of a work order that are not yet on the order and have no
		/// parent detail row. Only the code (column 0) and the suggested quantity (column 2) are
		/// used, and each one is added as tipo "N".
		/// </summary>
		internal void ImportarDetalleTrabajoSugerido(int OrdenTrabajoID)
		{
			PgSqlCommand pgSqlCommand = new PgSqlCommand("select t.codigoproducto,\r\n\t                               t.descripcion,\r\n\t                               t.cantidadsugerida,\r\n\t                               t.precio,\r\n\t                               t.descuento,\r\n\t                               t.permitir_cambio_precio,\r\n\t                               t.permitir_cambio_descuento\t   \r\n                            from taller.trabajosugerido t\r\n                            where t.ordentrabajoid = :ordentrabajoid and\r\n\t                              not t.en_ordentrabajo and\r\n\t                              (t.fila_padre_ordentrabajodetalleid is null )", pscConnection);
			pgSqlCommand.Parameters.Add("ordentrabajoid", PgSqlType.Int).Value = OrdenTrabajoID;
			PgSqlDataReader pgSqlDataReader = pgSqlCommand.ExecuteReader();
			while (pgSqlDataReader.Read())
			{
				string sCodigo = pgSqlDataReader.GetString(0).Trim();
				int iCantidad = pgSqlDataReader.GetInt32(2);
				AddProducto_desde_Cotizacion(sCodigo, iCantidad, "N", 0m, 0m);
			}
			pgSqlDataReader.Close();
		}

		/// <summary>
		/// Replaces cdDetalle and loads the product and its stock at the current branch, then
		/// appends a row. Grid events are switched off while the cells are filled, so edit handlers
		/// such as the alternate-code lookup do not run for these values. The price comes from
		/// CalcularPrecioProducto with codigotipoprecio.
		/// </summary>
		private void AddProducto_desde_Cotizacion(string sCodigo, int iCantidad, string sTipo, decimal pDescuento, decimal Precio)
		{
			cdDetalle = new CotizacionDetalle(pscConnection);
			Producto producto = new Producto(pscConnection);
			producto.RecuperarRegistro(sCodigo);
			Inventario inventario = new Inventario(pscConnection);
			inventario.RecuperarRegistro(sCodigo, soSucursal.NumSucursal);
			UltraGridRow uRow = grdDetalle.DisplayLayout.Bands[0].AddNew();
			CellEventArgs ev = new CellEventArgs(uRow.Cells["codigoproducto"]);
			grdDetalle.EventManager.AllEventsEnabled = false;
			uRow.Cells["sucursal"].Value = soSucursal.NumSucursal;
			uRow.Cells["numerocotizacion"].Value = 0;
			uRow.Cells["tipo"].Value = "C";
			uRow.Cells["codigoproducto"].Value = sCodigo;
			uRow.Cells["descripcion"].Value = producto.Descripcion;
			uRow.Cells["cantidad"].Value = iCantidad;
			uRow.Cells["inventario"].Value = inventario.Cantidad;
			// Overwrites the "C" set above, so the row keeps sTipo.
			uRow.Cells["tipo"].Value = sTipo;
			uRow.Activation = Activation.NoEdit;
			CalcularPrecioProducto(ev, codigotipoprecio);
			uRow.Cells["descuento"].Value = 0;
			// When both loyalty ids are set, the exclusive id wins. A row with no matching
			// promotion, or with no loyalty client, stores DBNull in objeto_promocion.
			if (ClienteExclusivo > 0 || ClienteExperto > 0)
			{
				int iClienteLealtad = 0;
				if (ClienteExclusivo > 0)
				{
					iClienteLealtad = ClienteExclusivo;
				}
				else if (ClienteExperto > 0)
				{
					iClienteLealtad = ClienteExperto;
				}
				BolsonProductoEnPromocion.ProductoConfiguracionPromocion productoConfiguracionPromocion = ListaProductoEnPromocion.ProductoTienePromocion(uRow.Cells["codigoproducto"].Value.ToString().Trim(), iClienteLealtad, soSucursal.NumSucursal);
				if (productoConfiguracionPromocion != null)
				{
					uRow.Cells["objeto_promocion"].Value = productoConfiguracionPromocion;
				}
				else
				{
					uRow.Cells["objeto_promocion"].Value = DBNull.Value;
				}
			}
			else
			{
				uRow.Cells["objeto_promocion"].Value = DBNull.Value;
			}
			// An orange unidadventa cell marks a product with general promotions;
			// grdDetalle_ClickCell lists them when that cell is clicked.
			if (ListaProductoEnPromocionGeneralSinTarjeta != null)
			{
				BolsonProductoEnPromocion.ProductoConfiguracionPromocion productoConfiguracionPromocion2 = ListaProductoEnPromocionGeneralSinTarjeta.ProductoTienePromocion(uRow.Cells["codigoproducto"].Value.ToString().Trim());
				if (productoConfiguracionPromocion2 != null && productoConfiguracionPromocion2.PromocionesAsociadas.Count > 0)
				{
					ev.Cell.Row.Cells["unidadventa"].Appearance.BackColor = Color.Orange;
				}
			}
			uRow.Cells["permitir_cambio_precio"].Value = false;
			uRow.Cells["permitir_cambio_descuento"].Value = false;
			// The agreed price type defaults to the billing type. With a credit account,
			// ObtenerTipoPrecioAcordado may choose another type for this product, and that type is
			// also what DevuelveDescuentoEspeciales receives below.
			int iTipoPrecioAcordado = (int)tTipoFacturacion;
			if (sCuentaCredito != "")
			{
				iTipoPrecioAcordado = ObtenerTipoPrecioAcordado(inventario.CodigoProducto.Trim(), sCuentaCredito, iTipoPrecioAcordado);
			}
			uRow.Cells["tipoprecioacordado"].Value = iTipoPrecioAcordado;
			grdDetalle.EventManager.AllEventsEnabled = true;
			// For a loyalty client billed on credit, each UnidadesXResultado2 promotion sets the
			// unit discount to price × percent / 100, rounded to 2 places. For example, 250.00 at
			// 10 gives 25.00. If there are several such promotions, the last one wins.
			if ((ClienteExclusivo > 0 || ClienteExperto > 0) && TipoFacturacion == Tools.TipoFacturacion.Credito)
			{
				if (uRow.Cells["objeto_promocion"].Value != null && !(uRow.Cells["objeto_promocion"].Value == DBNull.Value))
				{
					foreach (SistemaLealtad.Clases.Promocion item in ((BolsonProductoEnPromocion.ProductoConfiguracionPromocion)uRow.Cells["objeto_promocion"].Value).PromocionesAsociadas)
					{
						if (item.Tipo_Promocion == SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.UnidadesXResultado2)
						{
							decimal dDescuentoUnidadesLleva = Math.Round(Convert.ToDecimal(uRow.Cells["precioventa"].Value) * (Convert.ToDecimal(item.Porcentaje_Descuento_Unidades_Lleva) / Convert.ToDecimal(100)), 2);
							grdDetalle.EventManager.AllEventsEnabled = false;
							uRow.Cells["descuento"].Value = dDescuentoUnidadesLleva;
							grdDetalle.EventManager.AllEventsEnabled = true;
						}
					}
				}
			}
			else if (!EsEspecial(sCodigo))
			{
				object[] datos = new object[2];
				datos = DevuelveDescuentoEspeciales(sCodigo.Trim(), sCuentaCredito, (Tools.TipoFacturacion)iTipoPrecioAcordado, cdDetalle);
				// With a credit account, a positive client-credit discount clears the obligatory
				// percentage and locks both price and discount. A positive obligatory discount
				// records its percentage and unlocks both. For example, 120.00 at 15 gives a unit
				// discount of 18.00. Any other case leaves both flags false and the discount at 0.
				// The (decimal) unboxing needs precioventa to hold a decimal.
				if (sCuentaCredito != "")
				{
					if ((TiposDescuentos)datos[1] == TiposDescuentos.DescuentoClienteCredito)
					{
						if ((decimal)datos[0] > 0m)
						{
							uRow.Cells["porcentaje_descuento_obligatorio"].Value = 0;
							uRow.Cells["permitir_cambio_precio"].Value = false;
							uRow.Cells["permitir_cambio_descuento"].Value = false;
							uRow.Cells["descuento"].Value = Math.Round((decimal)uRow.Cells["precioventa"].Value * ((decimal)datos[0] / 100m), 2);
						}
					}
					else if ((TiposDescuentos)datos[1] == TiposDescuentos.DescuentoObligatorio && (decimal)datos[0] > 0m)
					{
						uRow.Cells["porcentaje_descuento_obligatorio"].Value = datos[0];
						uRow.Cells["permitir_cambio_precio"].Value = true;
						uRow.Cells["permitir_cambio_descuento"].Value = true;
						uRow.Cells["descuento"].Value = Math.Round((decimal)uRow.Cells["precioventa"].Value * ((decimal)datos[0] / 100m), 2);
					}
				}
				else if ((TiposDescuentos)datos[1] == TiposDescuentos.DescuentoObligatorio)
				{
					if ((decimal)datos[0] > 0m)
					{
						uRow.Cells["porcentaje_descuento_obligatorio"].Value = datos[0];
						uRow.Cells["permitir_cambio_precio"].Value = true;
						uRow.Cells["permitir_cambio_descuento"].Value = true;
						uRow.Cells["descuento"].Value = Math.Round((decimal)uRow.Cells["precioventa"].Value * ((decimal)datos[0] / 100m), 2);
					}
				}
				else
				{
					uRow.Cells["permitir_cambio_precio"].Value = true;
					uRow.Cells["permitir_cambio_descuento"].Value = true;
					uRow.Cells["porcentaje_descuento_obligatorio"].Value = 0;
					uRow.Cells["descuento"].Value = 0;
				}
			}
			else
			{
				uRow.Cells["permitir_cambio_precio"].Value = true;
				uRow.Cells["permitir_cambio_descuento"].Value = false;
				uRow.Cells["porcentaje_descuento_obligatorio"].Value = 0;
				uRow.Cells["descuento"].Value = 0;
			}
			// The line subtotal is the unit price minus the unit discount, times the quantity. For
			// example, (120.00 − 18.00) × 3 = 306.00.
			uRow.Cells["subtotal"].Value = (Convert.ToDecimal(uRow.Cells["precioventa"].Value) - Convert.ToDecimal(uRow.Cells["descuento"].Value)) * (decimal)iCantidad;
			// Events are enabled again by now, so this commit raises grdDetalle_AfterRowUpdate and
			// refreshes the totals.
			uRow.Update();
		}

		/// <summary>
		/// Shows the descriptions of the general promotions for the clicked row's product, one per
		/// line, in a modal tip form.
		/// </summary>
		private void grdDetalle_ClickCell(object sender, ClickCellEventArgs e)
		{
			if (e.Cell.Column.Key == "unidadventa" && ListaProductoEnPromocionGeneralSinTarjeta != null)
			{
				BolsonProductoEnPromocion.ProductoConfiguracionPromocion productoConfiguracionPromocion = ListaProductoEnPromocionGeneralSinTarjeta.ProductoTienePromocion(e.Cell.Row.Cells["codigoproducto"].Value.ToString().Trim());
				if (productoConfiguracionPromocion != null && productoConfiguracionPromocion.PromocionesAsociadas.Count > 0)
				{
					string showMessage = "Promociones disponibles para este producto: \n";
					foreach (SistemaLealtad.Clases.Promocion item in productoConfiguracionPromocion.PromocionesAsociadas)
					{
						showMessage = showMessage + item.Descripcion + " \n";
					}
					if (showMessage != "")
					{
						frmShowTip frmShowTip = new frmShowTip(showMessage);
						frmShowTip.ShowDialog();
					}
				}
			}
		}

		private void grdDetalle_BeforeRowUpdate(object sender, CancelableRowEventArgs e)
		{
		}

		/// <summary>
		/// Builds a fresh cdDetalle for the row. An existing row copies its ids, product, price and
		/// a positive quantity; the casts need those cells to hold exactly string and int. A new
		/// row instead gets the next transaction number (the cell takes the current counter value,
		/// then the counter advances) and takes the quotation number and branch from the first
		/// cotizaciones row.
		/// </summary>
		private void grdDetalle_ClickCellButton(object sender, CellEventArgs e)
		{
			UltraGridRow row = e.Cell.Row;
			cdDetalle = new CotizacionDetalle(pscConnection);
			if (!row.IsAddRow)
			{
				cdDetalle.NumeroCotizacion = (string)row.Cells["numerocotizacion"].Value;
				cdDetalle.Sucursal = (string)row.Cells["sucursal"].Value;
				cdDetalle.Producto.RecuperarRegistro((string)row.Cells["codigoproducto"].Value);
				if ((int)row.Cells["cantidad"].Value > 0)
				{
					cdDetalle.Cantidad = (int)row.Cells["cantidad"].Value;
				}
				cdDetalle.PrecioVenta = Convert.ToDecimal(row.Cells["precioventa"].Value);
			}
			else
			{
				grdDetalle.ActiveRow.Cells["numerotransaccion"].Value = iNumeroTransaccion++;
				grdDetalle.ActiveRow.Cells["numerocotizacion"].Value = ((dsCotizacion.cotizacionesRow)dsCotizacion1.cotizaciones.Rows[0]).numerocotizacion;
				grdDetalle.ActiveRow.Cells["sucursal"].Value = ((dsCotizacion.cotizacionesRow)dsCotizacion1.cotizaciones.Rows[0]).sucursal;
				cdDetalle.NumeroCotizacion = (string)row.Cells["numerocotizacion"].Value;
				cdDetalle.Sucursal = (string)row.Cells["sucursal"].Value;
			}
			int iTipoPrecioAcordado = (int)tTipoFacturacion;
			cdDetalle.TipoPrecioAcordado = iTipoPrecioAcordado;
			// Only these four columns open the calculator; buttons in other columns just rebuild
			// cdDetalle.
			switch (e.Cell.Column.Key)
			{
			case "codigoproducto":
			case "descripcion":
			case "precioventa":
			case "cantidad":
				AbrirCalculadora(cdDetalle, e.Cell.Row);
				break;
			}
		}

		/// <summary>
		/// A discount percentage is passed to the calculator only when there is a credit account
		/// and the discount is positive, whether it is the client-credit kind or the obligatory
		/// kind; otherwise the calculator gets 0.
		/// </summary>
		private void AbrirCalculadora(CotizacionDetalle pcdDetalle, UltraGridRow Row)
		{
			decimal descuentoClienteCredito = 0m;
			object[] datos = new object[2];
			datos = DevuelveDescuentoEspeciales(pcdDetalle.Producto.CodigoProducto.Trim(), sCuentaCredito, (Tools.TipoFacturacion)pcdDetalle.TipoPrecioAcordado, cdDetalle);
			if (sCuentaCredito != "" && sCuentaCredito != null)
			{
				if ((TiposDescuentos)datos[1] == TiposDescuentos.DescuentoClienteCredito)
				{
					if ((decimal)datos[0] > 0m)
					{
						descuentoClienteCredito = (decimal)datos[0];
					}
				}
				else if ((TiposDescuentos)datos[1] == TiposDescuentos.DescuentoObligatorio && (decimal)datos[0] > 0m)
				{
					descuentoClienteCredito = (decimal)datos[0];
				}
			}
			frmCalculadoraProductosEspeciales frmCalculadoraProductosEspeciales = new frmCalculadoraProductosEspeciales(pscConnection, soSucursal.NumSucursal, frmCalculadoraProductosEspeciales.Origen.Cuadricula, Row, Row.Cells["codigoproducto"].Value.ToString().Trim(), sCuentaCredito, ClienteExclusivo, ClienteExperto, descuentoClienteCredito, tTipoFacturacion, tPago);
			// On OK, the edited values are copied into both the row and pcdDetalle. The
			// special-product cost is the unit cost times the quantity; for example, 40.00 × 3 =
			// 120.00. Row.Update then refreshes the totals. On cancel, the row is left unchanged.
			if (frmCalculadoraProductosEspeciales.ShowDialog() == DialogResult.OK)
			{
				Row.Cells["descripcion"].Value = frmCalculadoraProductosEspeciales.txtDescripcion.Value.ToString();
				Row.Cells["cantidad"].Value = Convert.ToInt32(frmCalculadoraProductosEspeciales.txtCantidad.Value);
				Row.Cells["precioventa"].Value = frmCalculadoraProductosEspeciales.txtPrecioSistema.Value;
				Row.Cells["descuento"].Value = frmCalculadoraProductosEspeciales.txtDescuentoSistema.Value;
				pcdDetalle.Costo_Producto_Especial = Convert.ToDecimal(frmCalculadoraProductosEspeciales.txtCostoProducto.Value) * (decimal)Convert.ToInt32(frmCalculadoraProductosEspeciales.txtCantidad.Value);
				Row.Cells["costo_producto_especial"].Value = pcdDetalle.Costo_Producto_Especial;
				pcdDetalle.dDescripcion = frmCalculadoraProductosEspeciales.txtDescripcion.Text.Trim();
				pcdDetalle.Cantidad = Convert.ToInt32(frmCalculadoraProductosEspeciales.txtCantidad.Value);
				pcdDetalle.PrecioVenta = Convert.ToDecimal(frmCalculadoraProductosEspeciales.txtPrecioSistema.Value);
				pcdDetalle.Descuento = Convert.ToDecimal(frmCalculadoraProductosEspeciales.txtDescuentoSistema.Value);
				Row.Update();
			}
		}

		/// <summary>
		/// Grosses the subtotal up by the branch tax percentage before opening the installment
		/// calculator; for example, 1000 at 15 gives 1150.
		/// </summary>
		private void ultraLabel1_Click(object sender, EventArgs e)
		{
			decimal iCalcularCuotasFinanciamiento = txtSubTotal.Value * (1m + soSucursal.Impuesto / 100m);
			frmCalculoCuotasExtrafinanciamiento frmCalculoCuotasExtrafinanciamiento = new frmCalculoCuotasExtrafinanciamiento(pscConnection, iCalcularCuotasFinanciamiento, soSucursal.NumSucursal);
			frmCalculoCuotasExtrafinanciamiento.ShowDialog();
		}

		private void ultraLabel1_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void txtSubtotalHidden_ValueChanged(object sender, EventArgs e)
		{
		}

		private void txtSubtotalHidden_Validating(object sender, CancelEventArgs e)
		{
		}

		/// <summary>
		/// Raised with empty EventArgs from txtTotalHidden_ValueChanged, so subscribers hear about
		/// every change of the hidden total, not of txtSubTotal.
		/// </summary>
		public event EventHandler SubTotalModificado;

		private void txtSubTotal_ValueChanged(object sender, EventArgs e)
		{
		}

		private void txtTotalHidden_ValueChanged(object sender, EventArgs e)
		{
			if (this.SubTotalModificado != null)
			{
				this.SubTotalModificado(this, new EventArgs());
			}
		}

		/// <summary>
		/// Rebuilds the grid from a saved invoice while RecuperandoFactura is set. Only the product
		/// code (column 0) and the quantity (column 1) are read. Each new row is filled through the
		/// active row, and leaving edit mode after setting the code lets the code-cell handlers,
		/// including the alternate-code lookup, run as if the code had been typed.
		/// </summary>
		internal bool RecuperarFactura(string pNumeroFactura)
		{
			RecuperandoFactura = true;
			try
			{
				PgSqlCommand pgSqlCommand = new PgSqlCommand("select * from public.ft_recuperar_detalle_factura (:p_numero_factura);", pscConnection);
				pgSqlCommand.Parameters.Add("p_numero_factura", PgSqlType.VarChar).Value = pNumeroFactura.Trim();
				PgSqlDataReader pgSqlDataReader = pgSqlCommand.ExecuteReader();
				dsCotizacion1.cotizacionesdetalle.Clear();
				grdDetalle.UpdateData();
				while (pgSqlDataReader.Read())
				{
					grdDetalle.DisplayLayout.Bands[0].AddNew();
					grdDetalle.Rows[0].Activate();
					grdDetalle.ActiveRow.Cells["codigoproducto"].Value = pgSqlDataReader.GetString(0);
					grdDetalle.PerformAction(UltraGridAction.ExitEditMode, false, false);
					grdDetalle.ActiveRow.Cells["cantidad"].Value = pgSqlDataReader.GetInt32(1);
					grdDetalle.PerformAction(UltraGridAction.ExitEditMode, false, false);
				}
				pgSqlDataReader.Close();
				// Commits the pending grid edits to the dataset before the cleanup pass.
				grdDetalle.PerformAction(UltraGridAction.UpdateData, false, false);
				try
				{
					grdDetalle.ActiveRow.Cells["codigoproducto"].Activate();
					grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
					// Deletes leftover locked rows that have no product code, without a
					// confirmation prompt. Setting i to -1 restarts the scan from the first row,
					// because each deletion shifts the indexes of the rows after it.
					for (int i = 0; i < grdDetalle.Rows.Count; i++)
					{
						if (grdDetalle.Rows[i].Activation == Activation.NoEdit && grdDetalle.Rows[i].Cells["codigoproducto"].Value == DBNull.Value && string.IsNullOrEmpty(grdDetalle.Rows[i].Cells["codigoproducto"].Text))
						{
							grdDetalle.Rows[i].Delete(false);
							i = -1;
						}
					}
					RecuperandoFactura = false;
					return true;
				}
				catch
				{
					return true;
				}
			}
			catch (Exception ex)
			{
				CajaDialogo.Error(ex.Message);
				return false;
			}
		}

		internal bool RecuperarFacturaCallCenter(string pNumeroFactura)
		{
			RecuperandoFactura = true;
			try
			{
				// Reads the columns by position: code 0, quantity 1 and discount 3. The sucursal
				// column is selected but not read.
				PgSqlCommand pgSqlCommand = new PgSqlCommand("select codigo_producto,\r\n                                      cantidad,\r\n                                      sucursal,\r\n                                      descuento\r\n                               from public.v2_ft_recuperar_detalle_factura (:p_numero_factura);", pscConnection);
				pgSqlCommand.Parameters.Add("p_numero_factura", PgSqlType.VarChar).Value = pNumeroFactura.Trim();
				PgSqlDataReader pgSqlDataReader = pgSqlCommand.ExecuteReader();
				dsCotizacion1.cotizacionesdetalle.Clear();
				grdDetalle.UpdateData();
				while (pgSqlDataReader.Read())
				{
					grdDetalle.DisplayLayout.Bands[0].AddNew();
					grdDetalle.Rows[0].Activate();
					grdDetalle.ActiveRow.Cells["codigoproducto"].Value = pgSqlDataReader.GetString(0);
					grdDetalle.PerformAction(UltraGridAction.ExitEditMode, false, false);
					grdDetalle.ActiveRow.Cells["cantidad"].Value = pgSqlDataReader.GetInt32(1);
					// This variant also restores each line's stored discount, read as a decimal,
					// and unlike RecuperarFactura it leaves RecuperandoFactura set and removes no
					// empty rows.
					grdDetalle.ActiveRow.Cells["descuento"].Value = pgSqlDataReader.GetDecimal(3);
					grdDetalle.PerformAction(UltraGridAction.ExitEditMode, false, false);
				}
				pgSqlDataReader.Close();
				grdDetalle.PerformAction(UltraGridAction.UpdateData, false, false);
				// A failure to put the first code cell into edit mode is ignored, and the load is
				// still reported as successful.
				try
				{
					grdDetalle.ActiveRow.Cells["codigoproducto"].Activate();
					grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
				}
				catch
				{
				}
				return true;
			}
			catch (Exception ex)
			{
				CajaDialogo.Error(ex.Message);
				return false;
			}
		}
	}
}
