/*
 * Validates and recalculates the change and return lines entered in the form's two detail grids.
 * When a price or discount cell in the change grid loses focus, the matching line object in
 * cddcCambios is updated and checked through a ValidarFacturacion instance that is created on
 * first use. For OUTLET promotions the line is repriced from cost, and the subtotal and discount
 * boxes are recomputed as change lines minus return lines. Leaving the grid reruns that handler
 * and then CalcularTotales. The other members check returned quantities against the referenced
 * document, post those quantities, total mechanic commissions line by line through database
 * functions, and reject incomplete grid rows before they are committed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega;
using Galnelin.Core;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinGrid;
using static Galnelin.Core.Tools;
using Seguridades;
using Galnelin.Core.Facturacion.Base;

namespace Galnelin.Bodega
{
	public partial class frmCambioDevolucion : Form
	{
        #region validaciones cambio devolucion de los productos
		
		#region validación cambios y devoluciones
		/// <summary>
		/// Acts only on the "precioventa" and "descuento" columns of the change grid. Setting
		/// e.Cancel keeps focus in the offending cell, so the user cannot move on until the value
		/// passes.
		/// </summary>
		private void grdDetalleCambio_BeforeCellDeactivate(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// With no active cell there is nothing to validate. This return also protects the
			// ActiveCell access in the negative-discount check at the end.
			if (grdDetalleCambio.ActiveCell == null)
				return;

			Infragistics.Win.UltraWinGrid.UltraGridCell ugcCell = grdDetalleCambio.ActiveCell;
			#region precioventa-descuento
			if (ugcCell.Column.Key == "precioventa")
			{
				// The grid row index is used as the position in cddcCambios, so the change grid's
				// row order must match the collection's order.
				Core.CambioDevolucionDetalle cddTemporal = (Core.CambioDevolucionDetalle)this.cddcCambios[ugcCell.Row.Index];
                // Convert.ToDecimal throws FormatException when the cell text is empty or not
                // numeric.
                cddTemporal.PrecioVenta = Convert.ToDecimal(ugcCell.Text);
            	// Created once and reused by later edits and by the discount branch.
            	if (this.vFacturacion == null)
					this.vFacturacion = new ValidarFacturacion(pscConnection,sUsuario,tfTipo,tPago,tFactura,UserActual);
				Core.Inventario iTemporal =  new Core.Inventario(this.pscConnection);
				// Loads the product's inventory record for the current branch; the price and
				// discount validators receive it.
				iTemporal.RecuperarRegistro(cddTemporal.Producto.CodigoProducto,sSucursal.NumSucursal);
                // This branch-only promotion bag is what applies when no client is involved; it is
                // replaced below only if an all-clients promotion is enabled.
                BolsonProductoEnPromocionV2 ProductosSobreLaPromocion = new BolsonProductoEnPromocionV2(this.pscConnection, sSucursal.NumSucursal);
                // When the branch has no enabled all-clients promotion, the code goes straight to
                // the plain price validation further down.
                if (new PromocionV2(this.pscConnection).HayPromoHabAplicaTodosLosClientes(sSucursal.NumSucursal) == true)
                {
                    // An exclusive client takes precedence over an expert client. When both are
                    // zero, the bag is built for the branch only.
                    if (ClienteExclusivo > 0)
                    {
                        ProductosSobreLaPromocion = new BolsonProductoEnPromocionV2(this.pscConnection, sSucursal.NumSucursal, ClienteExclusivo);
                    }
                    else if (ClienteExperto > 0)
                    {
                        ProductosSobreLaPromocion = new BolsonProductoEnPromocionV2(this.pscConnection, sSucursal.NumSucursal, ClienteExperto);
                    }
                    else
                    {
                        ProductosSobreLaPromocion = new BolsonProductoEnPromocionV2(this.pscConnection, sSucursal.NumSucursal);
                    }
                    ProductosSobreLaPromocion.CargarDetalleProductoPromocion();
                    string codigoproducto = cddTemporal.Producto.CodigoProducto;
                    // Looks up the trimmed product code. A null result means the product is in no
                    // promotion, which leads to ordinary price validation.
                    BolsonProductoEnPromocionV2.ProductoConfiguracionPromocion ProductoPromocionConfiguracion = ProductosSobreLaPromocion.ProductoTienePromocion(codigoproducto.Trim());
                    PromocionV2 infoPromocion = new PromocionV2(this.pscConnection);
                    if (ProductoPromocionConfiguracion != null)
                    {
                        // Every promotion tied to the product is handled in turn. An OUTLET
                        // promotion overwrites the price from cost, and any other type runs
                        // ValidarPrecio.
                        foreach (PromocionV2 promocion in ProductoPromocionConfiguracion.PromocionesAsociadas)
                        {
                            PromocionV2.Tipo_Promocion_Enum TipoPromocionV2 = promocion.Tipo_Promocion;
                            if(TipoPromocionV2 == PromocionV2.Tipo_Promocion_Enum.OUTLET)
                            {
                                PgSqlCommand pscTemporal16 = new PgSqlCommand("select * from autorizaciones_precio.sp_devuelve_precio_costo_producto ( :codigoproducto, :sucursal )", pscConnection);
                                pscTemporal16.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = codigoproducto;
                                pscTemporal16.Parameters.Add("sucursal", PgSqlType.VarChar).Value = sSucursal.NumSucursal;
                                decimal decCostoCategoria = Convert.ToDecimal(pscTemporal16.ExecuteScalar());
                                // The price is cost plus the extra liquidation margin, rounded to
                                // two decimals. For example, a cost of 80 with a margin of 25
                                // gives 80 × 1.25 = 100.00.
                                decimal decValor = Math.Round(Convert.ToDecimal(decCostoCategoria) * (1 + (Convert.ToDecimal(promocion.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion) / Convert.ToDecimal(100))), 2);
                                cddTemporal.PrecioVenta = decValor;
                                // On OUTLET lines the discount cell is disabled, and the price
                                // cell is painted red with bold white text so the forced price
                                // stands out.
                                this.grdDetalleCambio.Rows[grdDetalleCambio.ActiveCell.Row.Index].Cells["descuento"].Activation = Activation.Disabled;
                                grdDetalleCambio.ActiveCell.Appearance.BackColor = System.Drawing.Color.Red;
                                grdDetalleCambio.ActiveCell.Appearance.ForeColor = System.Drawing.Color.White;
                                grdDetalleCambio.ActiveCell.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                            }
                            else if (!vFacturacion.ValidarPrecio(cddTemporal, iTemporal, codigotipoprecio, mcCambio.Base.CodigoMoneda, UserActual, sSucursal.NumSucursal))
				{
					// Cancelling keeps the price cell active, and the Cut action removes the
					// rejected entry so a new price has to be typed.
					e.Cancel = true;
					grdDetalleCambio.ActiveCell = ugcCell.Row.Cells["precioventa"];
					grdDetalleCambio.ActiveCell = ugcCell.Row.Cells["precioventa"];
					grdDetalleCambio.PerformAction(UltraGridAction.Cut);
				}
                        }
                    }
                    else if (!vFacturacion.ValidarPrecio(cddTemporal, iTemporal, codigotipoprecio, mcCambio.Base.CodigoMoneda, UserActual, sSucursal.NumSucursal))
                    {
                        e.Cancel = true;
                        grdDetalleCambio.ActiveCell = ugcCell.Row.Cells["precioventa"];
                        grdDetalleCambio.ActiveCell = ugcCell.Row.Cells["precioventa"];
                        grdDetalleCambio.PerformAction(UltraGridAction.Cut);
                    }
                }
                else if (!vFacturacion.ValidarPrecio(cddTemporal, iTemporal, codigotipoprecio, mcCambio.Base.CodigoMoneda, UserActual, sSucursal.NumSucursal))
                {
                    e.Cancel = true;
                    grdDetalleCambio.ActiveCell = ugcCell.Row.Cells["precioventa"];
                    grdDetalleCambio.ActiveCell = ugcCell.Row.Cells["precioventa"];
                    grdDetalleCambio.PerformAction(UltraGridAction.Cut);
                }
                // After a price change the discount is validated again only when it is positive; a
                // zero discount needs no check.
                if (Convert.ToDecimal(ugcCell.Row.Cells["descuento"].Value) > 0)
                {
                    this.vFacturacion.ValidarDescuento(cddTemporal, iTemporal, codigotipoprecio, 0, this.UserActual,sSucursal.NumSucursal,ClienteExperto,ClienteExclusivo);
                }
				// Writes back the line's price, which may have been replaced by the OUTLET
				// calculation or by the validator.
				ugcCell.Row.Cells["precioventa"].Value = cddTemporal.PrecioVenta;
				this.grdDetalleCambio.Rows[ugcCell.Row.Index].Cells["total"].Value = cddTemporal.CalcularTotal();
				// The subtotal is change lines minus return lines; for example, 150.00 − 100.00
				// gives 50.00.
				decimal a = System.Math.Round((this.cddcCambios.CalcularSubTotal() - this.cddcDevoluciones.CalcularSubTotal()),2);
				this.txtSubTotal.Text = a.ToString();
                // When a credit account is entered, the discount box shows 0 instead of the net
                // discount.
                if (this.txtCuentaCredito.Text.Trim() == "")
				{
					decimal b = System.Math.Round((this.cddcCambios.CalcularDescuento() - this.cddcDevoluciones.CalcularDescuento()),2);
					this.txtDescuento.Text = b.ToString();
				}
				else
					this.txtDescuento.Text = 0.ToString();
			}
			#endregion
			#region Descuento
			else if (ugcCell.Column.Key == "descuento")
			{
				// Here the line is located by the active row's index rather than the cell's row;
				// both are expected to point at the same line.
				Core.CambioDevolucionDetalle cddTemporal = (Core.CambioDevolucionDetalle)this.cddcCambios[this.grdDetalleCambio.ActiveRow.Index];

				cddTemporal.Descuento = Convert.ToDecimal(ugcCell.Text);
				if (this.vFacturacion == null)
					this.vFacturacion = new ValidarFacturacion(pscConnection,sUsuario,tfTipo,tPago,tFactura,UserActual);
				Core.Inventario iTemporal =  new Core.Inventario(this.pscConnection);
				iTemporal.RecuperarRegistro(cddTemporal.Producto.CodigoProducto,sSucursal.NumSucursal);
				// Because of the short-circuit, a zero discount never reaches ValidarDescuento.
				// Only a positive discount that fails validation cancels the edit.
				if (Convert.ToDecimal(ugcCell.Row.Cells["descuento"].Value) > 0 && !this.vFacturacion.ValidarDescuento(cddTemporal, iTemporal, codigotipoprecio, 0, this.UserActual,sSucursal.NumSucursal,ClienteExperto,ClienteExclusivo))
				{
					e.Cancel = true;
				}
				this.txtDescuento.Text = cddcDetalle.CalcularDescuento().ToString();
				// Row total here is CalcularTotal's result, as in the price branch.
				this.grdDetalleCambio.ActiveRow.Cells["total"].Value = cddTemporal.CalcularTotal();
				// Writes back the line's Descuento, so any value the validator set on the line
				// replaces the typed text.
				ugcCell.Value = cddTemporal.Descuento;

				//ACTUALIZAR SUBTOTAL
				decimal a = System.Math.Round((this.cddcCambios.CalcularSubTotal() - this.cddcDevoluciones.CalcularSubTotal()),2);
				this.txtSubTotal.Text = a.ToString();
				if (this.txtCuentaCredito.Text.Trim() == "")
				{
					decimal b = System.Math.Round((this.cddcCambios.CalcularDescuento() - this.cddcDevoluciones.CalcularDescuento()),2);
					this.txtDescuento.Text = b.ToString();
				}
				else
					this.txtDescuento.Text = 0.ToString();
			}
			#endregion

			// This runs after both column branches. The (decimal) cast requires the cell to hold a
			// boxed decimal. A negative discount cancels the edit, clears the cell, shows a
			// warning and resets the value to "0".
			if (this.grdDetalleCambio.ActiveCell.Column.Key == "descuento" && ((decimal)this.grdDetalleCambio.Rows[grdDetalleCambio.ActiveCell.Row.Index].Cells["descuento"].Value) < 0)
			{
				e.Cancel = true;
				this.grdDetalleCambio.ActiveCell = this.grdDetalleCambio.ActiveRow.Cells["descuento"];
				this.grdDetalleCambio.PerformAction(UltraGridAction.Cut, false, false);
				MessageBox.Show("Error: El Descuento No Puede Ser Negativo.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ugcCell.Row.Cells["descuento"].Value = "0";
			}
		}
		#endregion
		/// <summary>
		/// Calls the deactivate handler with a new CancelEventArgs whose Cancel flag is never read.
		/// Its validation and recalculation therefore run, but leaving the grid cannot be blocked.
		/// The totals are then refreshed.
		/// </summary>
		private void grdDetalleCambio_Leave(object sender, EventArgs e)
		{
			this.grdDetalleCambio_BeforeCellDeactivate(this, new System.ComponentModel.CancelEventArgs());
			decimal a = System.Math.Round((this.cddcCambios.CalcularSubTotal() - this.cddcDevoluciones.CalcularSubTotal()),2);
			this.txtSubTotal.Text = a.ToString();
			if (this.txtCuentaCredito.Text.Trim() == "")
			{
				decimal b = System.Math.Round((this.cddcCambios.CalcularDescuento() - this.cddcDevoluciones.CalcularDescuento()),2);
				this.txtDescuento.Text = b.ToString();
			}
			else
				this.txtDescuento.Text = 0.ToString();
			this.CalcularTotales();
		}
		private void groupBox3_Enter(object sender, EventArgs e)
		{
		}
		#endregion

		#region Verificar Comisión de Producto
		/// <summary>
		/// Creates the validator on first request, bound to the return grid, and returns the same
		/// instance afterwards.
		/// </summary>
		public ValidarCambioDevolucion GetValidarCambioDevolucion()
		{
			if (this.vCambioDevolucion == null)
				this.vCambioDevolucion = new ValidarCambioDevolucion(pscConnection,sUsuario,this.grdDetalleDevolucion);
			return this.vCambioDevolucion;
		}
		/// <summary>
		/// Read-only access to the form's document number held in sNumeroDocumento.
		/// </summary>
		public string NumeroDocumento
		{
			get
			{
				return this.sNumeroDocumento;
			}
		}
		/// <summary>
		/// Reads the commission already recorded for the referenced document. If that amount is
		/// positive, each line is priced through the v2 database function and the results are
		/// summed. It returns true only when the sum is nonzero, storing the sum in ComisionCreada
		/// and pComisionCreada. Example: an original commission of 12.50 with lines returning 5 and
		/// −5 sums to 0, so the method returns false and pComisionCreada keeps 12.50.
		/// </summary>
		private bool VerificarComisionMecanico(Core.CambioDevolucion cdNuevoCambioDevolucion, ref decimal pComisionCreada)
		{
            pComisionCreada = 0;
            PgSqlCommand pscTemporal2 = new PgSqlCommand("SELECT comision FROM comisionmecanicos where numerofactura = :snumerofactura;", this.pscConnection);
			// Change/return documents are stored with a "CD" prefix in the commission table. Any
			// other document type throws before a query runs.
			if (this.cbxTipoDocumentoRef.Text == "Factura")
				pscTemporal2.Parameters.Add("snumerofactura", PgSqlType.VarChar).Value = this.txtNumeroDocumentoRef.Text;
			else if (this.cbxTipoDocumentoRef.Text == "Cambio/Devolución")
				pscTemporal2.Parameters.Add("snumerofactura", PgSqlType.Char).Value = ("CD" + this.txtNumeroDocumentoRef.Text);
			else
				throw new Exception("Tipo de Documento no especificado");
			// Opens the shared connection if it is not already open; it is left open afterwards.
			if (this.pscConnection.State != System.Data.ConnectionState.Open)
				this.pscConnection.Open();
			// Convert.ToDecimal turns a null scalar (no commission row) into 0, which makes the
			// method return false.
			decimal dTemporalComisionMecanico = Convert.ToDecimal(pscTemporal2.ExecuteScalar());
			pComisionCreada = dTemporalComisionMecanico;
            if (dTemporalComisionMecanico > 0)
			{
				pscTemporal2 = new PgSqlCommand ("SELECT * FROM funciones.verificar_creacion_comisiones_mecanicos(:numerodocumento, :sucursal);", pscConnection);
				Galnelin.Core.Iterator IteradorDetalles = new Galnelin.Core.Iterator(cdNuevoCambioDevolucion.Detalle);
				Core.CambioDevolucionDetalle cddTemporal = (Core.CambioDevolucionDetalle)IteradorDetalles.First();
				decimal dTemporalMuestraMecanico;
                decimal dTemporalMecanico = 0;
				while(cddTemporal != null)
				{
					// Lines without a product code are skipped and add nothing to the sum.
					if (cddTemporal.Producto != null && cddTemporal.Producto.CodigoProducto != null && cddTemporal.Producto.CodigoProducto != "")
					{
                       pscTemporal2 = new PgSqlCommand("SELECT * FROM funciones.verificar_creacion_comisiones_mecanicos_v2_modificada(:numerodocumentoref, :tipodocumentoref, :sucursal, :codigoproducto, :precioventa, :descuento, :cantidad, :tipotransaccion);", pscConnection);

						pscTemporal2.Parameters.Add("numerodocumentoref", PgSqlType.VarChar).Value = this.txtNumeroDocumentoRef.Value.ToString();
                        // Document type code 1 means invoice and 2 means anything else. The value
                        // is read from the combo's Value, while the query above used its Text.
                        int iTipoDocumentoRef = 0;
                        string stextotipodocument = (string)cbxTipoDocumentoRef.Value;
                        if (stextotipodocument == "Factura")
                        {
                            iTipoDocumentoRef = 1;
                        }
                        else
                        {
                            iTipoDocumentoRef = 2;
                        }
                        pscTemporal2.Parameters.Add("tipodocumentoref", PgSqlType.Int).Value = iTipoDocumentoRef;
						pscTemporal2.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.sSucursal.NumSucursal;
						pscTemporal2.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = cddTemporal.Producto.CodigoProducto;
						pscTemporal2.Parameters.Add("precioventa", PgSqlType.Numeric).Value = cddTemporal.PrecioVenta;
						pscTemporal2.Parameters.Add("descuento", PgSqlType.Numeric).Value = cddTemporal.Descuento;
						pscTemporal2.Parameters.Add("cantidad", PgSqlType.Numeric).Value = cddTemporal.Cantidad;
						pscTemporal2.Parameters.Add("tipotransaccion", PgSqlType.VarChar).Value = cddTemporal.TipoTransaccion;
						dTemporalMuestraMecanico = Convert.ToDecimal(pscTemporal2.ExecuteScalar());
						dTemporalMecanico += dTemporalMuestraMecanico;
					}
					cddTemporal = (Core.CambioDevolucionDetalle)IteradorDetalles.Next();
				}
				if (dTemporalMecanico != 0)
				{
					ComisionCreada = dTemporalMecanico;
					pComisionCreada = ComisionCreada;
                    return true;
				}
				return false;
			}
			return false;
		}
		#endregion

		#region Validaciones de Configuración para los Productos Físicos para la Facturación
		/// <summary>
		/// Checks the return grid's active row, using the active cell's text as the returned
		/// quantity against that transaction in the referenced invoice or change/return. It returns
		/// false only when VerificarCantidades fails; an unknown document type or a missing detail
		/// record yields true.
		/// </summary>
		public bool VerificarCantidad()
		{
			Core.FacturaDetalle FDetalleLocal = new Core.FacturaDetalle(pscConnection);
			Core.CambioDevolucionDetalle CDDDetalleLocal = new Core.CambioDevolucionDetalle(this.pscConnection);
			if (this.cbxTipoDocumentoRef.Text == "Factura")
			{
				if (FDetalleLocal.RecuperarRegistro(Convert.ToInt32( this.grdDetalleDevolucion.ActiveRow.Cells["numerotransaccion"].Value), this.txtNumeroDocumentoRef.Text, sSucursal.NumSucursal))
				{
					if (FDetalleLocal.VerificarCantidades(Convert.ToInt32(this.grdDetalleDevolucion.ActiveRow.Cells["numerotransaccion"].Value), Convert.ToInt32(this.grdDetalleDevolucion.ActiveCell.Text), ref this.pscConnection, sSucursal.NumSucursal) == false)
						return false;
					else
						return true;
				}
			}
			else if (this.cbxTipoDocumentoRef.Text == "Cambio/Devolución")
			{
				if (CDDDetalleLocal.RecuperarRegistro(Convert.ToInt32(this.grdDetalleDevolucion.ActiveRow.Cells["numerotransaccion"].Value), this.txtNumeroDocumentoRef.Text, sSucursal.NumSucursal))
				{
					if (CDDDetalleLocal.VerificarCantidades(Convert.ToInt32(this.grdDetalleDevolucion.ActiveRow.Cells["numerotransaccion"].Value), Convert.ToInt32(this.grdDetalleDevolucion.ActiveCell.Text), ref this.pscConnection, sSucursal.NumSucursal) == false)
						return false;
					else
						return true;
				}
			}
			return true;
		}
		/// <summary>
		/// Posts every row of the return grid: its quantity against its transaction number. Any
		/// document type other than "Factura" goes to the change/return details.
		/// </summary>
		private void ActualizarCantidades()
		{
			Core.FacturaDetalle FDetalleLocal = new Core.FacturaDetalle(pscConnection);
			Core.CambioDevolucionDetalle CDDDetalleLocal = new Core.CambioDevolucionDetalle(this.pscConnection);
			foreach (UltraGridRow aug in this.grdDetalleDevolucion.Rows)
			{
				if (this.cbxTipoDocumentoRef.Text == "Factura")
				{
					FDetalleLocal.ActualizarCantidades(Convert.ToInt32(aug.Cells["numerotransaccion"].Value), Convert.ToInt32(aug.Cells["cantidad"].Value), this.pscConnection, this.sSucursal.NumSucursal);
				}
				else
				{
					CDDDetalleLocal.ActualizarCantidades(Convert.ToInt32(aug.Cells["numerotransaccion"].Value), Convert.ToInt32(aug.Cells["cantidad"].Value), this.pscConnection, this.sSucursal.NumSucursal);
				}
			}
		}
		#endregion

		#region grdDetalleDevolucion_BeforeRowUpdateAdd
		/// <summary>
		/// Cancels the commit when the product code, description or quantity is missing, or when
		/// the quantity text is empty or "0". When activado is set, the row's line is removed from
		/// cddcDevoluciones, the flag is cleared and the update is cancelled.
		/// </summary>
		private void grdDetalleDevolucion_BeforeRowUpdate(object sender, CancelableRowEventArgs e)
		{
			if (((UltraGrid)(sender)).ActiveRow != null)
			{
				if ((((UltraGrid)(sender)).ActiveRow.Cells["codigoproducto"].Value == System.DBNull.Value) || (((UltraGrid)(sender)).ActiveRow.Cells["codigoproducto"].Value == null) || (((UltraGrid)(sender)).ActiveRow.Cells["descripcion"].Value == System.DBNull.Value)
				|| (((UltraGrid)(sender)).ActiveRow.Cells["descripcion"].Value == null) || (((UltraGrid)(sender)).ActiveRow.Cells["cantidad"].Value == System.DBNull.Value)
				|| (((UltraGrid)(sender)).ActiveRow.Cells["cantidad"].Value == null) || (((UltraGrid)(sender)).ActiveRow.Cells["cantidad"].Text == "") || (((UltraGrid)(sender)).ActiveRow.Cells["cantidad"].Text == "0"))
				{
					e.Cancel = true;
					return;
				}
				if (this.activado)
				{
					this.cddcDevoluciones.RemoveDetalle(this.grdDetalleDevolucion.ActiveRow.Index);
					this.activado = false;
					e.Cancel = true;
				}
			}
		}
		#endregion

		#region grdDetalleCambio_BeforeRowUpdateAdd
		/// <summary>
		/// Applies the same completeness checks to change rows. It also cancels when a positive
		/// quantity is not a multiple of unidad_venta; for example, 7 with a unit of 3 leaves 1 and
		/// is rejected, while 6 passes. The int casts require boxed ints, and a unidad_venta of 0
		/// throws DivideByZeroException.
		/// </summary>
		private void grdDetalleCambio_BeforeRowUpdate(object sender, CancelableRowEventArgs e)
		{
			if (((UltraGrid)(sender)).ActiveRow != null)
			{
				if ((((UltraGrid)(sender)).ActiveRow.Cells["codigoproducto"].Value == System.DBNull.Value) || (((UltraGrid)(sender)).ActiveRow.Cells["codigoproducto"].Value == null) || (((UltraGrid)(sender)).ActiveRow.Cells["descripcion"].Value == System.DBNull.Value)
				|| (((UltraGrid)(sender)).ActiveRow.Cells["descripcion"].Value == null) || (((UltraGrid)(sender)).ActiveRow.Cells["cantidad"].Value == System.DBNull.Value)
				|| (((UltraGrid)(sender)).ActiveRow.Cells["cantidad"].Value == null) || (((UltraGrid)(sender)).ActiveRow.Cells["cantidad"].Text == "") || (((UltraGrid)(sender)).ActiveRow.Cells["cantidad"].Text == "0"))
				{
					e.Cancel = true;
					return;
				}
				//SE PUEDE OMITIR LAS CANTIDADES
				if (((int)((UltraGrid)(sender)).ActiveRow.Cells["cantidad"].Value) > 0 && ((int)((UltraGrid)(sender)).ActiveRow.Cells["cantidad"].Value) % ((int)((UltraGrid)(sender)).ActiveRow.Cells["unidad_venta"].Value) > 0)
					e.Cancel = true;
			}
		}
		#endregion
        /// <summary>
        /// Empty handler; key presses in the return grid are not processed.
        /// </summary>
        private void grdDetalleDevolucion_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Typing '%' in a discount cell turns the number already typed into an amount of the line
        /// price. For example, a price of 200 with "15" entered becomes 200 × 0.15 = 30. The '%'
        /// character itself is suppressed.
        /// </summary>
        private void grdDetalleCambio_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (grdDetalleCambio.ActiveCell != null && grdDetalleCambio.ActiveCell.Column.Key == "descuento" && e.KeyChar == '%')
            {
                e.Handled = true;
                string porcentaje = grdDetalleCambio.ActiveCell.Text;
                decimal valorsinporcentaje = 0;
                try
                {
                    valorsinporcentaje = Convert.ToDecimal(porcentaje.Substring(0, porcentaje.Length));//Verifica que lo ingresado antes del porcentaje sea decimal
                }
                catch (FormatException)
                {
                    // After this alert the value stays 0, so the discount becomes 0.
                    AlertasSistema.Error("El dato ingresado antes del porcentaje debe ser un numero.");
                }
                grdDetalleCambio.ActiveCell.Value = Convert.ToDecimal(grdDetalleCambio.ActiveRow.Cells["precioventa"].Value) * (valorsinporcentaje / 100);
                // Returns the cell to edit mode so the converted amount can be reviewed before the
                // cell is left.
                grdDetalleCambio.PerformAction(UltraGridAction.EnterEditMode, false, false);
            }
        }
        /// <summary>
        /// Empty handler; key-down events reaching it do nothing.
        /// </summary>
        private void grdDetalleDocumento_KeyDown(object sender, KeyEventArgs e)
        {

        }
    }
}
