/*
 * Prices each line of a quote or invoice detail grid, works out its discounts and checks edits as
 * the user leaves each grid cell. Prices go from the lazily built inventory cache, through the
 * price type agreed for the credit account, to a retail, fleet or wholesale calculation, converted
 * to the base currency when bMonedaBase is set. Offers and negotiated lists then set the discount.
 * Discount percentages come from PostgreSQL functions in autorizaciones_precio, all run on the
 * shared pscConnection. The grid handlers share _ErrorCell, valor1/valor2 and the codigoproductos
 * flag. grdDetalle_AfterRowActivate builds the cdDetalle object that the grid overload of
 * CalcularPrecioProducto later reads and updates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galnelin.Core;
using Galnelin.Core.Cache;
using static Galnelin.Core.Tools;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinGrid;
using Galnelin.Bodega.V2.Facturacion.Forms;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public partial class cDetalleFactura : UserControl
    {
        #region Metodos

        /// <summary>
        /// Returns the branch's card retention percentage for a payment type, read from soSucursal:
        /// the normal rate for credit cards, the extra-financing rate for extra-financing cards,
        /// and 0 for every other payment type.
        /// </summary>
        private decimal ObtenerPorcentajeRetencionTarjetaCredito(string pCodigoProducto, TiposPago pTipoPago)
        {
            decimal tmp;
            #region Control de Retención
            tmp = new decimal();

            switch (pTipoPago)
            {
                case TiposPago.TarjetaCredito:
                    tmp = soSucursal.PorcentajeRetencionTarjetaCreditoNormal;
                    break;
                case TiposPago.TarjetaExtraFinanciamiento:
                    tmp = soSucursal.PorcentajeRetencionTarjetaExtraF;
                    break;
                default:
                    tmp = 0;
                    break;
            }
            #endregion
            return tmp;
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Sets the discount amount to price × mandatory percentage / 100, rounded to 2 places.
        /// Example: 80.00 at 5% gives 4.00. Grid events are paused during the write. Any exception
        /// is swallowed, and the events are enabled again either way.
        /// </summary>
        private void RecalcularDescuento(UltraGridRow row)
        {
            try
            {
                // Pausing AfterCellUpdate keeps this write from re-entering the grid's update
                // handling. The casts need both cells to hold boxed decimals; if they don't, the
                // exception is swallowed and descuento keeps its old value.
                grdDetalle.EventManager.SetEnabled(GridEventIds.AfterCellUpdate, false);
                grdDetalle.EventManager.SetEnabled(GridEventIds.CellDataError, false);
                row.Cells["descuento"].Value = Math.Round((decimal)row.Cells["precioventa"].Value * ((decimal)row.Cells["porcentaje_descuento_obligatorio"].Value / 100), 2);
            }
            catch (Exception)
            {

            }
            finally
            {
                grdDetalle.EventManager.SetEnabled(GridEventIds.AfterCellUpdate, true);
                grdDetalle.EventManager.SetEnabled(GridEventIds.CellDataError, true);
            }
        }

        /// <summary>
        /// Returns a two-element array: [0] is the discount percentage and [1] the TiposDescuentos
        /// kind. A non-empty pCuentaCredito marks a credit sale. Only retail (Detallista) billing
        /// looks up a mandatory discount first. Every other path uses the discount agreed for the
        /// product and account.
        /// </summary>
        private object[] DevuelveDescuentoEspeciales(string pCodigoProducto, string pCuentaCredito, TipoFacturacion pTipoFacturacion, CotizacionDetalle pcDetalle)
        {
            // Default result if nothing below replaces it. Element 0 starts as a double, but every
            // branch below writes a decimal in its place.
            object[] DescuentoMostrar = new object[2] {0.0, TiposDescuentos.Ninguno};
            if (pTipoFacturacion == TipoFacturacion.Detallista)
            {
                var PgSqlCommand = new PgSqlCommand(@"select descuento_obligatorio_aprobado,
                                      aplica_descuento_obligatorio_contado, 
                                      aplica_descuento_obligatorio_credito 
                               from autorizaciones_precio.determina_descuento_obligatorio (  :codigoproducto,  :ver_credito,  :sucursal)",
                      pscConnection);
                PgSqlCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = pCodigoProducto;

                 // Any account other than String.Empty, null included, asks the database function
                 // for the credit variant of the mandatory discount.
                 if (pCuentaCredito != String.Empty) {
                   PgSqlCommand.Parameters.Add("ver_credito", PgSqlType.Boolean).Value = true; 
                }
                else {
                    PgSqlCommand.Parameters.Add("ver_credito", PgSqlType.Boolean).Value = false;
                }                                          
                PgSqlCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = soSucursal.NumSucursal;
                var PgsqlReader = PgSqlCommand.ExecuteReader();
                var aplica_descuento_obligatorio_contado = false;
                var aplica_descuento_obligatorio_credito = false;
                decimal DescuentoPorcentaje = new decimal();
                // With no row, the percentage stays 0 and both flags stay false, so the code falls
                // through to the agreed discount.
                if (PgsqlReader.Read())
                {
                    DescuentoPorcentaje = PgsqlReader.GetDecimal(0);
                    aplica_descuento_obligatorio_contado = PgsqlReader.GetBoolean(1);
                    aplica_descuento_obligatorio_credito = PgsqlReader.GetBoolean(2);
                }
                // The reader is closed before CalculaDescuentoEspecial may run another command on
                // the same pscConnection.
                PgsqlReader.Close();    

                if (pCuentaCredito != String.Empty)
                {
                    if (aplica_descuento_obligatorio_credito)
                    {
                        // The function returns a fraction, shown here as a percentage: 0.075
                        // becomes 7.50.
                        DescuentoMostrar[0] = Math.Round(DescuentoPorcentaje * 100, 2);
                        DescuentoMostrar[1] = TiposDescuentos.DescuentoObligatorio;
                    }
                    else
                    {
                        // Credit sale with no mandatory discount: uses the account's agreed
                        // discount and tags it as a credit-customer discount.
                        DescuentoMostrar[0] = CalculaDescuentoEspecial(pCodigoProducto, pCuentaCredito, pTipoFacturacion);
                        DescuentoMostrar[1] = TiposDescuentos.DescuentoClienteCredito;
                    }
                } else
                {
                    if (aplica_descuento_obligatorio_contado)
                    {
                        DescuentoMostrar[0] = Math.Round(DescuentoPorcentaje * 100, 2);
                        DescuentoMostrar[1] = TiposDescuentos.DescuentoObligatorio;
                    }
                    else
                    {
                        // Cash sale with no mandatory discount: still uses the agreed discount,
                        // but tags it Ninguno, unlike the credit branch.
                        DescuentoMostrar[0] = CalculaDescuentoEspecial(pCodigoProducto, pCuentaCredito, pTipoFacturacion);
                        DescuentoMostrar[1] = TiposDescuentos.Ninguno;
                    }
                }                                            
            }
            else
            {
                // Fleet and wholesale billing never check the mandatory discount.
                DescuentoMostrar[0] = CalculaDescuentoEspecial(pCodigoProducto, pCuentaCredito, pTipoFacturacion);
                DescuentoMostrar[1] = TiposDescuentos.Ninguno;
            }
            return DescuentoMostrar;
        }

        /// <summary>
        /// Reads the descuento column that sp_consulta_tipo_precio_acordado returns for the product
        /// and account, or 0 if it returns no row. ObtenerTipoPrecioAcordado calls the same
        /// function and reads its tipoprecioacordado column instead.
        /// </summary>
        private decimal CalculaDescuentoEspecial(string pCodigoProducto, string pCuentaCredito, TipoFacturacion pTipoFacturacion)
        {
            //3.1
            var PgSqlCommand = new PgSqlCommand(
@"select descuento from  autorizaciones_precio.sp_consulta_tipo_precio_acordado ( :codigoproducto, :cuentacredito, :tipopreciodefault)", 
            pscConnection);
            PgSqlCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = pCodigoProducto;
            PgSqlCommand.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = pCuentaCredito;
            // The billing type's integer value is passed as the default price type.
            PgSqlCommand.Parameters.Add("tipopreciodefault", PgSqlType.Int).Value = (int)pTipoFacturacion;
            var PgsqlReader = PgSqlCommand.ExecuteReader();
            decimal Descuento = new decimal();
            if (PgsqlReader.Read())
            {
                Descuento = PgsqlReader.GetDecimal(0);
            }
            PgsqlReader.Close();	

            return Descuento;
        }

        /// <summary>
        /// Prices the product in cdDetalle for the grid row of the edited cell. It writes stock,
        /// agreed price type, price and cell colour to that row, and may set the offer discount on
        /// cdDetalle. codigotipoprecio is handed to the Producto price calculations.
        /// </summary>
        private void CalcularPrecioProducto(CellEventArgs e, int codigotipoprecio)
        {
            // The inventory cache is built on first use, for the current branch.
            if (iCache == null)
		    {
				iCache = new InventariosCache(pscConnection, soSucursal.NumSucursal);
			}
            Inventario ivDestino = null;
            try
		    {
                ivDestino = iCache.Get(cdDetalle.Producto.CodigoProducto, true);
            }
		    catch (GalnelinException exc)
		    {
				// On a lookup failure the row is left unchanged and nothing is priced.
				AlertasSistema.Error("No se pudo recuperar el inventario. Favor cierre la ventana y vuelva a intentar la operación.\n" + exc.Message);
				return;
			}
            
            // Shows the stock quantity from the inventory record on the row.
            e.Cell.Row.Cells["inventario"].Value = ivDestino.Cantidad;
			bool cambiarMoneda = false;

			//-----------Utilizar Credito---------------//
			int tmpTipoFacturacion = (int)tTipoFacturacion;
			if (sCuentaCredito != String.Empty)
			{
				// With a credit account, the agreed price type for this product and account
				// replaces the form's billing type. For example, a retail sale can be priced as
				// wholesale.
				tmpTipoFacturacion = ObtenerTipoPrecioAcordado(ivDestino.CodigoProducto.Trim(), sCuentaCredito, tmpTipoFacturacion);
                cdDetalle.Producto.CuentaCredito = sCuentaCredito;
			}
            else
            {
                cdDetalle.Producto.CuentaCredito = "";
            }
            // The price type actually used is kept on the row, so later steps can see which price
            // list applied.
            e.Cell.Row.Cells["tipoprecioacordado"].Value = tmpTipoFacturacion;
			switch((TipoFacturacion)tmpTipoFacturacion)
			{
				case TipoFacturacion.Detallista:
                    e.Cell.Row.Cells["precioventa"].Appearance.BackColor = ColorPrecioDetalle.Color;
                    // When bMonedaBase is set, the calculated price is passed through
                    // mcCambio.CambioLocalBase before it is shown. Otherwise it is shown as
                    // calculated.
                    if (bMonedaBase)
					{
                        e.Cell.Row.Cells["precioventa"].Value = mcCambio.CambioLocalBase(cdDetalle.Producto.CalcularPrecio(ivDestino, ref cambiarMoneda, codigotipoprecio, mcCambio.Base.CodigoMoneda));
					}
					else
					{
						e.Cell.Row.Cells["precioventa"].Value = cdDetalle.Producto.CalcularPrecio(ivDestino, ref cambiarMoneda, codigotipoprecio, mcCambio.Base.CodigoMoneda);
					}
					// An offer discount is the price times (maximum offer % minus card retention
					// %) / 100, rounded to 2 places. Example: price 200.00, maximum 15, retention
					// 5 gives 200 × 10 / 100 = 20.00. It is stored on cdDetalle only, not in the
					// descuento cell.
					if (cdDetalle.Producto.Configuracion_Precio_de_Producto.Precio_esta_en_oferta == true)
					{
						
						switch (tPago)
						{
							case TiposPago.Efectivo:
								cdDetalle.Oferta= true;
								cdDetalle.Descuento = Math.Round((Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value) * (cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Maximo_Descuento_En_Oferta - cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Retencion_Tarjeta_Credito))/100, 2);
								break;
							case TiposPago.Credito:
								cdDetalle.Oferta= true;
								cdDetalle.Descuento = Math.Round((Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value) * (cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Maximo_Descuento_En_Oferta - cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Retencion_Tarjeta_Credito))/100, 2);
								break;
							case TiposPago.TarjetaCredito:
								cdDetalle.Oferta= true;
								cdDetalle.Descuento = Math.Round((Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value) * (cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Maximo_Descuento_En_Oferta - cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Retencion_Tarjeta_Credito))/100, 2);
								break;
							// Extra-financing card payments subtract the extra-financing retention
							// rate instead of the normal one.
							case TiposPago.TarjetaExtraFinanciamiento:
								cdDetalle.Oferta= true;
								cdDetalle.Descuento = Math.Round((Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value) * (cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Maximo_Descuento_En_Oferta - cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Retencion_Tarjeta_Credito_ExtraFinanciamiento))/100, 2);
								break;

						}
						
					}
                    // A negotiated price list runs after the offer and replaces its discount with
                    // the fixed unit discount. It also writes that discount to the row and paints
                    // the price GreenYellow.
                    if (cdDetalle.Producto.Configuracion_Precio_de_Producto.Lista_Precio_Negociada == true)
					{
                        cdDetalle.Oferta = true;
                        cdDetalle.Descuento = cdDetalle.Producto.Configuracion_Precio_de_Producto.Descuento_Unitario;
						e.Cell.Row.Cells["precioventa"].Appearance.BackColor = Color.GreenYellow;
                        e.Cell.Row.Cells["descuento"].Value = cdDetalle.Producto.Configuracion_Precio_de_Producto.Descuento_Unitario;//descuentounitario
					}
				break;
				// Fleet and wholesale prices get their own colour and calculation but never an
				// offer or negotiated discount. A price type matching no case leaves the price
				// cell as it was.
				case TipoFacturacion.Flota:
                    e.Cell.Row.Cells["precioventa"].Appearance.BackColor = ColorPrecioFlota.Color;
					if (bMonedaBase)
					{
						e.Cell.Row.Cells["precioventa"].Value = mcCambio.CambioLocalBase(cdDetalle.Producto.CalcularPrecioFlota(ivDestino, ref cambiarMoneda, codigotipoprecio, mcCambio.Base.CodigoMoneda));
					}
					else
					{
						e.Cell.Row.Cells["precioventa"].Value = cdDetalle.Producto.CalcularPrecioFlota(ivDestino, ref cambiarMoneda, codigotipoprecio, mcCambio.Base.CodigoMoneda);
					}
				break;
				case TipoFacturacion.Mayorista:
                    e.Cell.Row.Cells["precioventa"].Appearance.BackColor = ColorPrecioMayorista.Color;
					if (bMonedaBase)
					{
						e.Cell.Row.Cells["precioventa"].Value = mcCambio.CambioLocalBase(cdDetalle.Producto.CalcularPrecioMayorista(ivDestino, ref cambiarMoneda, codigotipoprecio, mcCambio.Base.CodigoMoneda));
					}
					else
					{
						e.Cell.Row.Cells["precioventa"].Value = cdDetalle.Producto.CalcularPrecioMayorista(ivDestino, ref cambiarMoneda, codigotipoprecio, mcCambio.Base.CodigoMoneda);
					}
				break;
			}
		}
        /// <summary>
        /// Returns the same price as the grid overload for a given product and detail without
        /// touching the grid. It reads the codigotipoprecio field rather than a parameter. It never
        /// applies the negotiated-list discount and does not set the product's CuentaCredito. It
        /// may set the offer discount on pcdDetalle.
        /// </summary>
        private decimal CalcularPrecioProducto(string pCodigoProducto, CotizacionDetalle pcdDetalle)
        {
            if (iCache == null)
            {
                iCache = new InventariosCache(pscConnection, soSucursal.NumSucursal);
            }
            Inventario ivDestino = null;
            try
            {
                ivDestino = iCache.Get(pCodigoProducto, true);
            }
            catch (GalnelinException exc)
            {
                AlertasSistema.Error("No se pudo recuperar el inventario. Favor cierre la ventana y vuelva a intentar la operación.\n" + exc.Message);
                // An inventory lookup failure yields a price of 0 after the alert.
                return 0;
            }
            
            bool cambiarMoneda = false;

            //-----------Utilizar Credito---------------//
            int tmpTipoFacturacion = (int)tTipoFacturacion;
            if (sCuentaCredito != String.Empty)
            {
                // pCodigoProducto is passed as given here, where the grid overload trims the
                // inventory's product code.
                tmpTipoFacturacion = ObtenerTipoPrecioAcordado(pCodigoProducto, sCuentaCredito, tmpTipoFacturacion);
            }
            decimal Precio = new decimal();
            switch ((TipoFacturacion) tmpTipoFacturacion)
            {
                case TipoFacturacion.Detallista:
                    if (bMonedaBase)
                    {
                        Precio = mcCambio.CambioLocalBase(pcdDetalle.Producto.CalcularPrecio(ivDestino, ref cambiarMoneda, codigotipoprecio, mcCambio.Base.CodigoMoneda));
                    }
                    else
                    {
                        Precio = pcdDetalle.Producto.CalcularPrecio(ivDestino, ref cambiarMoneda, codigotipoprecio, mcCambio.Base.CodigoMoneda);
                    }
                    // Same offer formula as the grid overload, but applied to the local Precio
                    // value.
                    if (pcdDetalle.Producto.Configuracion_Precio_de_Producto.Precio_esta_en_oferta == true)
                    {

                        switch (tPago)
                        {
                            case TiposPago.Efectivo:
                                pcdDetalle.Oferta = true;
                                pcdDetalle.Descuento = Math.Round((Convert.ToDecimal(Precio) * (pcdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Maximo_Descuento_En_Oferta - pcdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Retencion_Tarjeta_Credito)) / 100, 2);
                                break;
                            case TiposPago.Credito:
                                pcdDetalle.Oferta = true;
                                pcdDetalle.Descuento = Math.Round((Convert.ToDecimal(Precio) * (pcdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Maximo_Descuento_En_Oferta - pcdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Retencion_Tarjeta_Credito)) / 100, 2);
                                break;
                            case TiposPago.TarjetaCredito:
                                pcdDetalle.Oferta = true;
                                pcdDetalle.Descuento = Math.Round((Convert.ToDecimal(Precio) * (pcdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Maximo_Descuento_En_Oferta - pcdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Retencion_Tarjeta_Credito)) / 100, 2);
                                break;
                            case TiposPago.TarjetaExtraFinanciamiento:
                                pcdDetalle.Oferta = true;
                                pcdDetalle.Descuento = Math.Round((Convert.ToDecimal(Precio) * (pcdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Maximo_Descuento_En_Oferta - pcdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Retencion_Tarjeta_Credito_ExtraFinanciamiento)) / 100, 2);
                                break;

                        }

                    }
                    break;
                case TipoFacturacion.Flota:
                    if (bMonedaBase)
                    {
                        Precio = mcCambio.CambioLocalBase(pcdDetalle.Producto.CalcularPrecioFlota(ivDestino, ref cambiarMoneda, codigotipoprecio, mcCambio.Base.CodigoMoneda));
                    }
                    else
                    {
                        Precio = pcdDetalle.Producto.CalcularPrecioFlota(ivDestino, ref cambiarMoneda, codigotipoprecio, mcCambio.Base.CodigoMoneda);
                    }
                    break;
                case TipoFacturacion.Mayorista:
                    if (bMonedaBase)
                    {
                        Precio = mcCambio.CambioLocalBase(pcdDetalle.Producto.CalcularPrecioMayorista(ivDestino, ref cambiarMoneda, codigotipoprecio, mcCambio.Base.CodigoMoneda));
                    }
                    else
                    {
                        Precio = pcdDetalle.Producto.CalcularPrecioMayorista(ivDestino, ref cambiarMoneda, codigotipoprecio, mcCambio.Base.CodigoMoneda);
                    }
                    break;
            }
            return Precio;
        }

        /// <summary>
        /// Asks sp_consulta_tipo_precio_acordado for the price type agreed for the product and
        /// account, falling back to pTipoPrecioAcordadoDefault.
        /// </summary>
        private int ObtenerTipoPrecioAcordado(string pCodigoProducto, string pCuentaCredito, int pTipoPrecioAcordadoDefault)
        {
            var lCmdSQL = new PgSqlCommand("select tipoprecioacordado from autorizaciones_precio.sp_consulta_tipo_precio_acordado" +
                                          "(:codigoproducto,:cuentacredito,:tipo_precio_acordado);", pscConnection);
            lCmdSQL.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = pCodigoProducto;
            lCmdSQL.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = pCuentaCredito;
            // The integer default is sent through a VarChar parameter.
            lCmdSQL.Parameters.Add("tipo_precio_acordado", PgSqlType.VarChar).Value = pTipoPrecioAcordadoDefault; 
            // The scalar is converted to an int, which the callers cast to TipoFacturacion.
            return Convert.ToInt32(lCmdSQL.ExecuteScalar());
        }

        /// <summary>
        /// Public form of the lookup that sends DBNull as the default and returns the raw scalar,
        /// which may be null or DBNull. The caller interprets it.
        /// </summary>
        public object ObtenerTipoPrecioAcordado(string pCodigoProducto, string pCuentaCredito)
        {
            var lCmdSQL = new PgSqlCommand("select tipoprecioacordado from autorizaciones_precio.sp_consulta_tipo_precio_acordado" +
                                          "(:codigoproducto,:cuentacredito,:tipo_precio_acordado);", pscConnection);
            lCmdSQL.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = pCodigoProducto;
            lCmdSQL.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = pCuentaCredito;
            lCmdSQL.Parameters.Add("tipo_precio_acordado", PgSqlType.VarChar).Value = DBNull.Value;
            return lCmdSQL.ExecuteScalar();
        }
        #endregion

        /// <summary>
        /// Runs before a cell loses focus. It tracks price changes to reset the discount, and it
        /// keeps the user in a cell flagged in _ErrorCell. Otherwise it validates the column being
        /// left and cancels the move when the value is unacceptable.
        /// </summary>
        private void grdDetalle_BeforeCellDeactivate(object sender, CancelEventArgs e)
        {
            UltraGridCell activeCell = grdDetalle.ActiveCell;
            if (activeCell != null && activeCell.Row != null && activeCell.Column != null &&
                activeCell.Row.Cells!=null && Convert.ToString(activeCell.Row.Cells["precioventa"].Text) != String.Empty)
            {
                if ((activeCell.Column.Key == "cantidad") || (activeCell.Column.Key == "descuento"))
                {
                    // Remembers the price when the user leaves quantity or discount, so a later
                    // edit of the price can be spotted by comparing valor1 with valor2.
                    if (!codigoproductos)
                    {
                        valor1 =Convert.ToDouble(activeCell.Row.Cells["precioventa"].Value);
                    }
                }


            }
            if (activeCell.Column != null && activeCell.Column.Key == "precioventa" &&
                activeCell.Row.Cells["precioventa"].Value != DBNull.Value)
            {
                valor2 =Convert.ToDouble(activeCell.Row.Cells["precioventa"].Value);
                if (valor1 != valor2 )
                {
                    // A changed price clears the discount only when the customer is neither
                    // exclusive nor expert and the line has no mandatory discount. Otherwise the
                    // discount is kept.
                    if (ClienteExclusivo <= 0 && ClienteExperto <= 0 && (decimal)activeCell.Row.Cells["porcentaje_descuento_obligatorio"].Value == 0)
                    {
                        // Events are paused so that clearing the discount does not fire the grid's
                        // update and data-error handling.
                        grdDetalle.EventManager.SetEnabled(GridEventIds.AfterCellUpdate, false);
                        grdDetalle.EventManager.SetEnabled(GridEventIds.CellDataError, false);
                        activeCell.Row.Cells["descuento"].Value = 0;
                        grdDetalle.EventManager.SetEnabled(GridEventIds.AfterCellUpdate, true);
                        grdDetalle.EventManager.SetEnabled(GridEventIds.CellDataError, true);
                    }
                }
            }
            // A cell flagged with an error wins over all other checks. Leaving is cancelled and
            // focus goes back to that cell in edit mode.
            if (_ErrorCell != null)
            {
                e.Cancel = true;
                if(grdDetalle.ActiveCell != null)
                {
                    grdDetalle.ActiveCell = _ErrorCell;
                    grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
                }
                // A discount that caused the error is reset to 0 before the flag is cleared.
                if (_ErrorCell.Column.Key == "descuento")
                {
                    _ErrorCell.Value = 0;
                }
                _ErrorCell = null;
            }
            else
            {
                if (grdDetalle.ActiveCell != null)
                {
                    switch (grdDetalle.ActiveCell.Column.Key)
                    {
                        //En el caso de edición de código, revisa que exista el producto
                        case "codigoproducto":
                            // The current code is kept in codigoproductoactual so it can be
                            // compared with codigoproductoviejo below.
                            codigoproductoactual=((grdDetalle.ActiveRow.Cells["codigoproducto"].Value)).ToString();
                            //Verifica si la celda esta vacia
                            if (grdDetalle.ActiveCell.Value == DBNull.Value ||
                                ((string)grdDetalle.ActiveCell.Value).Trim() == String.Empty)
                            {
                                // An empty or blank code cancels leaving the cell and reopens the
                                // editor.
                                e.Cancel = true;
                                grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
                                break;
                            }
                            try
                            {
                                //Revisa en la caché si existe un producto
                                if (pCache == null)
                                {
                                    // The product cache is created on first use.
                                    pCache = new ProductosCache(pscConnection);
                                }
                                // Get throws GalnelinException when the code is not found. The
                                // catch below uses that to keep the user in the cell.
                                pCache.Get((string)grdDetalle.ActiveCell.Value, true);
                             
                                // A code equal to codigoproductoviejo is rejected by the same
                                // catch that handles a missing product, so the user stays in the
                                // cell. Any other code clears codigoproductoviejo.
                                if (codigoproductoviejo == codigoproductoactual)
                                {
                                    throw new GalnelinException("\nERROR");
                                }
                                else
                                {
                                    codigoproductoviejo = "";
                                }
                                
                            }  //En el caso de que no exista el producto
                            catch (GalnelinException)
                            {
                                e.Cancel = true;
                                grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
                            }
                            break;
                        case "descripcion":
                            // Setting CellActivation on the column makes description read-only on
                            // every row, not just the active one.
                            grdDetalle.ActiveRow.Cells["descripcion"].Column.CellActivation = Activation.NoEdit;
                            break;
                        case "cantidad":
                            // While the codigoproductos flag is set, leaving quantity is always
                            // cancelled. Otherwise only a quantity of 0 is cancelled. The flag is
                            // cleared in either case, so the next attempt is judged on the
                            // quantity alone.
                            if (codigoproductos)
                            {
                                e.Cancel = true;
                                grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
                            }
                            //Revisa que la cantidad sea mayor que 0
                            if ((int)grdDetalle.ActiveCell.Value == 0 && !codigoproductos)
                            {
                                e.Cancel = true;
                                grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
                            }

                            codigoproductos = false;

                            break;
                        case "precioventa":
                            // Leaving the price also clears the codigoproductos flag.
                            codigoproductos = false;
                            break;
                    }
                }
            }
        }

        //Método para que el grid cambie al producto errorrep
        private void grdDetalle_KeyUp(object sender, KeyEventArgs e)
        {
            // Any key pressed while an error cell is pending is swallowed, and focus goes back to
            // that cell in edit mode.
            if (_ErrorCell != null)
            {
                e.Handled = true;
                grdDetalle.ActiveCell = _ErrorCell;
                grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
                _ErrorCell = null;
                return;
            }
            // F10 raises AbrirCotizadorRapido, but only when a handler is subscribed.
            if (e.KeyCode == Keys.F10 && AbrirCotizadorRapido != null)
            {
                AbrirCotizadorRapido(sender, e);
            }
        }

        private void grdDetalle_MouseUp(object sender, MouseEventArgs e)
        {
            // A mouse click with an error pending sends focus back to that cell, the same as KeyUp
            // does.
            if (_ErrorCell != null)
            {
                grdDetalle.ActiveCell = _ErrorCell;
                grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
                _ErrorCell = null;
            }
        }

        /// <summary>
        /// Builds a fresh CotizacionDetalle each time a row is activated. The pricing code later
        /// works on this object.
        /// </summary>
        private void grdDetalle_AfterRowActivate(object sender, EventArgs e)
        {
            //Se crea el objeto y se le asignan los códigos de sucursal
            //o numero de cotizacion para recuperar los registros existentes
            cdDetalle = new CotizacionDetalle(pscConnection);
            // An existing row loads its quote, branch, product, price and quantity from the cells.
            // A quantity of 0 or less is not copied, and the object keeps its own default.
            if (!grdDetalle.ActiveRow.IsAddRow)
            {
                cdDetalle.NumeroCotizacion =(string)grdDetalle.ActiveRow.Cells["numerocotizacion"].Value;
                cdDetalle.Sucursal =(string)grdDetalle.ActiveRow.Cells["sucursal"].Value;
                cdDetalle.Producto.RecuperarRegistro((string)grdDetalle.ActiveRow.Cells["codigoproducto"].Value);

                if ((int)grdDetalle.ActiveRow.Cells["cantidad"].Value > 0)
                {
                    cdDetalle.Cantidad = (int)grdDetalle.ActiveRow.Cells["cantidad"].Value;
                }
                cdDetalle.PrecioVenta = Convert.ToDecimal(grdDetalle.ActiveRow.Cells["precioventa"].Value);
              
            }
            else
            {
                // A new row gets the next transaction number by post-increment: if
                // iNumeroTransaccion is 7, the row gets 7 and the counter moves to 8.
                grdDetalle.ActiveRow.Cells["numerotransaccion"].Value =iNumeroTransaccion++;
                // Quote number and branch come from the first row of dsCotizacion1.cotizaciones.
                grdDetalle.ActiveRow.Cells["numerocotizacion"].Value = dsCotizacion1.cotizaciones[0].numerocotizacion;
                grdDetalle.ActiveRow.Cells["sucursal"].Value = dsCotizacion1.cotizaciones[0].sucursal;
                cdDetalle.NumeroCotizacion = (string)grdDetalle.ActiveRow.Cells["numerocotizacion"].Value;
                cdDetalle.Sucursal = (string)grdDetalle.ActiveRow.Cells["sucursal"].Value;
            }
            
        }

        //Carryover para moverse después del enter
        private void grdDetalle_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (grdDetalle.ActiveCell != null)
            {
                // Typing % in the discount cell turns the text already typed into a percentage of
                // the price and stores the amount. The % itself is swallowed.
                if (grdDetalle.ActiveCell.Column.Key == "descuento" && e.KeyChar == '%')
                {
                    e.Handled = true;
                    string valuePorcentage = grdDetalle.ActiveCell.Text;
                    decimal porcentage=new decimal();
                    try
                    {
                        // Substring(0, Length) is the whole text. When it is not a number, the
                        // alert shows and the percentage stays 0, so the discount becomes 0.
                        porcentage = Convert.ToDecimal(valuePorcentage.Substring(0, valuePorcentage.Length));
                    }catch(FormatException)
                    {
                        AlertasSistema.Error("El dato ingresado antes del porcentaje debe ser un numero.");
                    }
                    decimal calculo = Convert.ToDecimal(grdDetalle.ActiveRow.Cells["precioventa"].Value) * (porcentage / 100);
                    // Example: price 149.99 with 15% typed gives 22.4985, stored as 22.49, because
                    // the digits are cut rather than rounded.
                    grdDetalle.ActiveCell.Value = Redondear_cortando_digitos_decimales(calculo, 2);
                    grdDetalle.PerformAction(UltraGridAction.ExitEditMode, false, false);
                }
                else
                {
                    // Enter only commits the edit on the exchange and return form, and only when
                    // the product exists or the quantity or price is greater than zero.
                    // Non-numeric text is treated as zero here, so the edit is not committed.
                    if ((this.ParentForm.GetType() == typeof (frmCambioDevolucion)) && (e.KeyChar == '\r'))
                    {
                        // The code column commits only when Producto.RecuperarRegistro finds the
                        // trimmed code.
                        if (grdDetalle.ActiveCell.Column.Key == "codigoproducto")
                        {
                            //Producto
                            Producto producto = new Producto(pscConnection);
                            producto.RecuperarRegistro(grdDetalle.ActiveCell.Text.Trim());
                            if (producto.Recuperado)
                            {
                                grdDetalle.PerformAction(UltraGridAction.ExitEditMode, false, false);
                            }
                        }
                        else
                        {
                            if (grdDetalle.ActiveCell.Column.Key == "cantidad")
                            {
                                //Debe ser mayor que 0
                                int cantidad;
                                int.TryParse(grdDetalle.ActiveCell.Text.Trim(), out cantidad);
                                if (cantidad > 0)
                                {
                                    grdDetalle.PerformAction(UltraGridAction.ExitEditMode, false, false);
                                }
                            }
                            else
                            {
                                //Debe ser mayor que 0
                                if (grdDetalle.ActiveCell.Column.Key == "precioventa")
                                {
                                    decimal precio;
                                    decimal.TryParse(grdDetalle.ActiveCell.Text.Trim(), out precio);
                                    if (precio > 0)
                                    {
                                        grdDetalle.PerformAction(UltraGridAction.ExitEditMode, false, false);
                                    }
                                }
                                else
                                {
                                    // Columns other than code, quantity and price commit on Enter
                                    // without any check.
                                    grdDetalle.PerformAction(UltraGridAction.ExitEditMode, false, false);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Cuts value_ to pDecimalPlaces decimals without rounding, moving toward zero. It splits
        /// the value into its whole and fractional parts and truncates the scaled fraction.
        /// </summary>
        private decimal Redondear_cortando_digitos_decimales(decimal value_, int pDecimalPlaces)
        {
            decimal enteros = Math.Truncate(value_);
            // Example with 22.4985 and 2 places: enteros is 22 and decimales 0.4985. 0.4985 × 100
            // = 49.85 truncates to 49, so the result is 22 + 0.49 = 22.49.
            decimal decimales = value_ - enteros;
            decimal times = (decimal)Math.Pow(10, pDecimalPlaces);
            // Negative values lose digits toward zero too: -3.457 gives -3 + (-45 / 100) = -3.45.
            decimal Redondar = Math.Truncate(decimales * times) / times;
            return enteros + Redondar;
        }


    }
}
