/*
 * Handles edits to the grid of items taken in an exchange (grdDetalleCambio), keeping each grid
 * row in step with the CambioDevolucionDetalle at the same index in cddcCambios. A product-code
 * edit looks up the product and its inventory in the branch and prices it by billing type. It can
 * also reprice the product under a liquidation promotion, as cost times one plus an extra margin
 * percent. Quantity, price and discount edits are normalised and copied to the detail. Special
 * products open a calculator dialog, which is fed a discount chosen by DevuelveDescuentoEspeciales
 * and CalculaDescuentoEspecial. The handler detaches itself around some of its own cell writes;
 * writes made while it is attached re-enter it.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinEditors;
using Devart.Data.PostgreSql;
using Galnelin.Core;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace Galnelin.Bodega {
    public partial class frmCambioDevolucion : System.Windows.Forms.Form {

        /// <summary>
        /// Dispatches on the edited column key and assumes grid row index equals the index into
        /// cddcCambios. Every branch that does not return falls through to CalcularTotales at the
        /// end, including edits to columns not handled here.
        /// </summary>
        private void grdDetalleCambio_AfterCellUpdate(object sender, CellEventArgs e) {
            if (e.Cell.Column.Key.Equals("codigoproducto")) {
                CambioDevolucionDetalle cddDetalle;
                cddDetalle = (CambioDevolucionDetalle)cddcCambios[e.Cell.Row.Index];
                // The liquidation flag is cleared before the new code is evaluated, so a flag set
                // for the row's previous product does not carry over.
                grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["promo_liquidacion"].Value = false;
                // The transaction type is set to "S" whether or not the typed code is found.
                cddDetalle.TipoTransaccion = "S";
                // When RecuperarRegistro finds no product for the typed text, the else branch
                // below clears the row and shows an error.
                if (cddDetalle.Producto.RecuperarRegistro(e.Cell.Text)) {
                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["descripcion"].Value = cddDetalle.Producto.Descripcion;
                    // These writes happen with the handler attached, so they re-enter it: quantity
                    // 0 fails the greater-than-zero test in the quantity branch, and discount 0
                    // has no '%' so the detail's Descuento becomes 0.
                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["cantidad"].Value = 0;
                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["descuento"].Value = 0;

                    Inventario invInventarioSucursal = new Inventario(pscConnection);

                    // A product with no inventory record in this branch gets price 0 and no
                    // further pricing.
                    if (invInventarioSucursal.RecuperarRegistro(e.Cell.Text, sSucursal.NumSucursal)) {
                        // Products for which EsEspecial is true get button-styled cells and a
                        // locked discount, and are priced through the calculator dialog instead of
                        // the system price.
                        if (this.EsEspecial(e.Cell.Text.Trim())) {
                            e.Cell.Style = ColumnStyle.Button;
                            e.Cell.Row.Cells["descripcion"].Style = ColumnStyle.Button;
                            e.Cell.Row.Cells["cantidad"].Style = ColumnStyle.Button;
                            e.Cell.Row.Cells["precioventa"].Style = ColumnStyle.Button;
                            e.Cell.Row.Cells["descuento"].Activation = Activation.NoEdit;
                            this.AbrirCalculadora(cddDetalle, e.Cell.Row);
                        } else {
                            Decimal precioSistema = 0;
                            // The credit account becomes "" when the control holds null or DBNull.
                            // The looked-up type picks the price method; a type other than the
                            // three below leaves precioSistema at 0.
                            Tools.TipoFacturacion tipoFacturacion = (Tools.TipoFacturacion)this.ObtenerTipoPrecioAcordado(cddDetalle.Producto.CodigoProducto.Trim(), this.txtCuentaCredito.Value == System.DBNull.Value || this.txtCuentaCredito.Value == null ? "" : this.txtCuentaCredito.Value.ToString(), (int)this.tfTipo);
                            Boolean blnTienePromocion = false;
                            if (tipoFacturacion == Tools.TipoFacturacion.Detallista) {
                                // Each price method returns the price and reports through the ref
                                // flag whether a promotion applied; that flag is stored in Oferta.
                                precioSistema = cddDetalle.Producto.CalcularPrecio(invInventarioSucursal, ref blnTienePromocion, this.codigotipoprecio, this.mcCambio.Base.CodigoMoneda);
                            } else if (tipoFacturacion == Tools.TipoFacturacion.Flota) {
                                precioSistema = cddDetalle.Producto.CalcularPrecioFlota(invInventarioSucursal, ref blnTienePromocion, this.codigotipoprecio, this.mcCambio.Base.CodigoMoneda);
                            } else if (tipoFacturacion == Tools.TipoFacturacion.Mayorista) {
                                precioSistema = cddDetalle.Producto.CalcularPrecioMayorista(invInventarioSucursal, ref blnTienePromocion, this.codigotipoprecio, this.mcCambio.Base.CodigoMoneda);
                            }
                            // PrecioVentaOriginal is what the price branch writes back when the
                            // user later enters a price of zero or less.
                            cddDetalle.PrecioVentaOriginal = precioSistema;
                            cddDetalle.Oferta = blnTienePromocion;

                            // No branch handles unidad_venta, so the re-entry this write causes
                            // only recalculates totals.
                            grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["unidad_venta"].Value = cddDetalle.Producto.UnidadVenta;

                            // Detached so the system price does not run through the precioventa
                            // branch, which would re-run the liquidation check and reset the
                            // discount.
                            grdDetalleCambio.AfterCellUpdate -= new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                            grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Value = precioSistema;
                            cddDetalle.PrecioVenta = precioSistema;
                            grdDetalleCambio.AfterCellUpdate += new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                            //----------------- Verificar si el producto está en promoción de liquidación --------------------
                            string codigoProducto = grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["codigoproducto"].Value.ToString();
                            decimal precioVenta = Convert.ToDecimal(grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Value);
                            // This default branch-only bolson is replaced below once the customer
                            // kind is known.
                            Core.Facturacion.Base.BolsonProductoEnPromocionV2 objBolsonProductoEnPromocion = new Core.Facturacion.Base.BolsonProductoEnPromocionV2(this.pscConnection, sSucursal.NumSucursal);
                            Core.Facturacion.Base.PromocionV2 objPromocion = new Core.Facturacion.Base.PromocionV2(this.pscConnection);
                            // The liquidation repricing runs only when the branch has an enabled
                            // promotion for all customers and the product belongs to some
                            // liquidation promotion.
                            if(objPromocion.HayPromoHabAplicaTodosLosClientes(sSucursal.NumSucursal)){
						          if (objPromocion.ProductoEstaEnAlgunaPromocionDeLiquidacion(codigoProducto, sSucursal.NumSucursal) == true) {
							        // ClienteExclusivo takes precedence over ClienteExperto; with
							        // neither above zero, the bolson covers the branch only.
							        if (this.ClienteExclusivo > 0) {                      
                                      objBolsonProductoEnPromocion = new Core.Facturacion.Base.BolsonProductoEnPromocionV2(this.pscConnection, sSucursal.NumSucursal, this.ClienteExclusivo);                              
							        } else if (this.ClienteExperto > 0) {                      
                                      objBolsonProductoEnPromocion = new Core.Facturacion.Base.BolsonProductoEnPromocionV2(this.pscConnection, sSucursal.NumSucursal, this.ClienteExperto);    
							        }else { 
                                      objBolsonProductoEnPromocion = new Core.Facturacion.Base.BolsonProductoEnPromocionV2(this.pscConnection, sSucursal.NumSucursal);
                                    }
                                    // The detail must be loaded before ProductoTienePromocion is
                                    // asked. A null result skips the loop, leaving the system
                                    // price in place.
                                    objBolsonProductoEnPromocion.CargarDetalleProductoPromocion();
							        Core.Facturacion.Base.BolsonProductoEnPromocionV2.ProductoConfiguracionPromocion ocProductoEnPromocion = objBolsonProductoEnPromocion.ProductoTienePromocion(codigoProducto.Trim());
                                    Core.Facturacion.Base.PromocionV2 objPromocionLiquidación = new Core.Facturacion.Base.PromocionV2(this.pscConnection);
                                    if ((ocProductoEnPromocion != null)) {
                                        // Promotions are handled in list order. The price stays at
                                        // any liquidation value already set, but the last
                                        // promotion in the list decides the cell's colors.
                                        foreach (Core.Facturacion.Base.PromocionV2 objPromocionDetalleEncontrada in ocProductoEnPromocion.PromocionesAsociadas) {
                                            switch(objPromocionDetalleEncontrada.Tipo_Promocion){
                                                case Core.Facturacion.Base.PromocionV2.Tipo_Promocion_Enum.Liquidacion:
                                                    // The stored function returns the product's cost for
                                                    // this branch, with parameters bound by name.
                                                    PgSqlCommand pscSqlCommand = new PgSqlCommand("select * from autorizaciones_precio.sp_devuelve_precio_costo_producto ( :codigoproducto, :sucursal )", pscConnection);
                                                    pscSqlCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = codigoProducto;
                                                    pscSqlCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = sSucursal.NumSucursal;
                                                    // Price is cost times (1 + extra margin / 100),
                                                    // rounded to 2 decimals with Math.Round's default
                                                    // to-even rule. Example: cost 100 and margin 15 give
                                                    // 100 × 1.15 = 115.00; a raw 10.125 would round to
                                                    // 10.12.
                                                    decimal precioNuevoProducto = Math.Round(Convert.ToDecimal(pscSqlCommand.ExecuteScalar()) * (Decimal.One + (Convert.ToDecimal(objPromocionDetalleEncontrada.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion)) / Convert.ToDecimal(100)), 2);
                                                    // Detached while the liquidation price, locked
                                                    // discount, flag and red styling are written, so the
                                                    // price write does not re-enter the price branch.
                                                    grdDetalleCambio.AfterCellUpdate -= new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                                                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Value = precioNuevoProducto;
                                                    cddDetalle.PrecioVenta = precioNuevoProducto;
                                                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["descuento"].Activation = Activation.NoEdit;
                                                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["promo_liquidacion"].Value = true;
                                                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Appearance.BackColor = Color.Red;
                                                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Appearance.ForeColor = Color.White;
                                                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Appearance.FontData.Bold = DefaultableBoolean.True;
                                                    grdDetalleCambio.AfterCellUpdate += new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                                                    break;
                                                // Promotions of any other type reset the price cell
                                                // to plain black-on-white styling.
                                                default:
                                                    grdDetalleCambio.AfterCellUpdate -= new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                                                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Appearance.BackColor = Color.White;
                                                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Appearance.ForeColor = Color.Black;
                                                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Appearance.FontData.Bold = DefaultableBoolean.False;
                                                    grdDetalleCambio.AfterCellUpdate += new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                                                    break;
                                            }
                                        }
                                    }
						          }
                            }
                        }
                    } else {
                        // Written detached so the non-positive price branch does not replace the 0
                        // with the detail's PrecioVentaOriginal.
                        grdDetalleCambio.AfterCellUpdate -= new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                        grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Value = 0;
                        grdDetalleCambio.AfterCellUpdate += new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                    }
                } else {
                    // These clearing writes run with the handler attached, so each re-enters it.
                    // The price 0 reaches the non-positive branch, which writes the detail's
                    // PrecioVentaOriginal back into the cell.
                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["descripcion"].Value = "";
                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["unidad_venta"].Value = 0;
                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["cantidad"].Value = 0;
                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Value = 0;
                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["descuento"].Value = 0;

                    MessageBox.Show("Error: El código de producto ingresado no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            } else if (e.Cell.Column.Key.Equals("cantidad")) {
                // Quantity is handled only when it is above zero and the sale unit is non-zero;
                // otherwise only totals are recalculated.
                if (Convert.ToInt32(e.Cell.Value) > 0 && Convert.ToDecimal(e.Cell.Row.Cells["unidad_venta"].Value) != Decimal.Zero) {
                    // The quantity is rounded up to a whole number of sale units. Example: unit 6
                    // and typed 10 give ceiling(1.67) = 2, so 12.
                    int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(e.Cell.Value) / Convert.ToDecimal(e.Cell.Row.Cells["unidad_venta"].Value)));
                    // The (int) casts unbox, so both cells must hold Int32 values. When rounding
                    // changed the quantity, writing 12 re-enters this handler, which then passes
                    // and updates the detail and totals; the return skips totals on the first
                    // pass.
                    if ((int)e.Cell.Row.Cells["unidad_venta"].Value * temp != (int)e.Cell.Value) {
                        e.Cell.Value = (int)e.Cell.Row.Cells["unidad_venta"].Value * temp;
                        return;
                    }
                    if ((int)e.Cell.Value % (int)e.Cell.Row.Cells["unidad_venta"].Value <= 0) {
                        CambioDevolucionDetalle cdd = (CambioDevolucionDetalle)this.cddcCambios[e.Cell.Row.Index];
                        cdd.Cantidad = (int)e.Cell.Value;
                        // The row total comes from the detail after its Cantidad is set.
                        grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["total"].Value = cdd.CalcularTotal();

                        // The shown subtotal is exchanged items minus returned items, rounded to 2
                        // decimals.
                        decimal subtraendo = Math.Round(this.cddcCambios.CalcularSubTotal() - this.cddcDevoluciones.CalcularSubTotal(), 2);
                        this.txtSubTotal.Text = subtraendo.ToString();

                        // A discount is shown only for sales without a credit account; credit
                        // sales always show 0.
                        if (this.txtCuentaCredito.Text.Trim() == "") {
                            decimal descuento = Math.Round(this.cddcCambios.CalcularDescuento() - this.cddcDevoluciones.CalcularDescuento(), 2);
                            this.txtDescuento.Text = descuento.ToString();
                        } else {
                            this.txtDescuento.Text = 0.ToString();
                        }
                    } else {
                        global::Core.Clases.CajaDialogo.CajaDialogo.Error("La cantidad debe devolver/llevar debe ser un multiplo de la unidad de venta.");
                        e.Cell.Value = 0;
                    }
                }
            } else if (e.Cell.Column.Key.Equals("precioventa")) {
                CambioDevolucionDetalle cdd = (CambioDevolucionDetalle)this.cddcCambios[e.Cell.Row.Index];
                // The (decimal) cast unboxes, so the cell must hold a decimal. A positive price
                // goes through the liquidation check; zero or less restores the original price.
                if ((decimal)e.Cell.Value > Decimal.Zero) {
                    //----------------- Verificar si el producto está en promoción de liquidación --------------------
                    string codigoProducto = grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["codigoproducto"].Value.ToString();
                    decimal precioVenta = Convert.ToDecimal(grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Value);
                    Core.Facturacion.Base.BolsonProductoEnPromocionV2 objBolsonProductoEnPromocion = new Core.Facturacion.Base.BolsonProductoEnPromocionV2(this.pscConnection, sSucursal.NumSucursal);
                    Core.Facturacion.Base.PromocionV2 objPromocion = new Core.Facturacion.Base.PromocionV2(this.pscConnection);
                    if (objPromocion.HayPromoHabAplicaTodosLosClientes(sSucursal.NumSucursal)) {
                        if (objPromocion.ProductoEstaEnAlgunaPromocionDeLiquidacion(codigoProducto, sSucursal.NumSucursal) == true) {
                            // Unlike the product-code branch, this bolson is always built for the
                            // branch alone, without the customer ids.
                            objBolsonProductoEnPromocion = new Core.Facturacion.Base.BolsonProductoEnPromocionV2(this.pscConnection, sSucursal.NumSucursal);
                            objBolsonProductoEnPromocion.CargarDetalleProductoPromocion();
                            Core.Facturacion.Base.BolsonProductoEnPromocionV2.ProductoConfiguracionPromocion ocProductoEnPromocion = objBolsonProductoEnPromocion.ProductoTienePromocion(codigoProducto.Trim());
                            // Tracks whether a liquidation price replaced the typed one; if not,
                            // the typed price is accepted below.
                            bool blnLiquidacionAplicada = false;
                            if ((ocProductoEnPromocion != null)) {
                                foreach (Core.Facturacion.Base.PromocionV2 objPromocionDetalleEncontrada in ocProductoEnPromocion.PromocionesAsociadas) {
                                    switch (objPromocionDetalleEncontrada.Tipo_Promocion){
                                        case Core.Facturacion.Base.PromocionV2.Tipo_Promocion_Enum.Liquidacion:
                                            PgSqlCommand pscSqlCommand = new PgSqlCommand("select * from autorizaciones_precio.sp_devuelve_precio_costo_producto ( :codigoproducto, :sucursal )", pscConnection);
                                            pscSqlCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = codigoProducto;
                                            pscSqlCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = sSucursal.NumSucursal;
                                            decimal precioNuevoProducto = Math.Round(Convert.ToDecimal(pscSqlCommand.ExecuteScalar()) * (Decimal.One + (Convert.ToDecimal(objPromocionDetalleEncontrada.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion)) / Convert.ToDecimal(100)), 2);
                                            grdDetalleCambio.AfterCellUpdate -= new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                                            // The typed price is overwritten by the computed
                                            // liquidation price, with the handler detached so the
                                            // write does not loop.
                                            grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Value = precioNuevoProducto;
                                            cdd.PrecioVenta = precioNuevoProducto;
                                            blnLiquidacionAplicada = true;
                                            grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Appearance.BackColor = Color.Red;
                                            grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Appearance.ForeColor = Color.White;
                                            grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Appearance.FontData.Bold = DefaultableBoolean.True;
                                            grdDetalleCambio.AfterCellUpdate += new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                                            break;
                                        // Here non-liquidation promotions also get the red bold
                                        // styling, unlike in the product-code branch.
                                        default:
                                            grdDetalleCambio.AfterCellUpdate -= new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                                            grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Appearance.BackColor = Color.Red;
                                            grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Appearance.ForeColor = Color.White;
                                            grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Appearance.FontData.Bold = DefaultableBoolean.True;
                                            grdDetalleCambio.AfterCellUpdate += new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                                            break;
                                    }
                                }
                            }
                            // The typed price is kept. Writing the discount 0 re-enters the
                            // handler, and the discount branch sets the detail's Descuento to 0.
                            if (!blnLiquidacionAplicada) {
                                cdd.PrecioVenta = Convert.ToDecimal(e.Cell.Value);
                                e.Cell.Row.Cells["descuento"].Value = 0;
                            }
                        } else {
                            cdd.PrecioVenta = Convert.ToDecimal(e.Cell.Value);
                            e.Cell.Row.Cells["descuento"].Value = 0;
                        }
                    } else {
                        cdd.PrecioVenta = Convert.ToDecimal(e.Cell.Value);
                        e.Cell.Row.Cells["descuento"].Value = 0;
                    }
                } else {
                    // A price of zero or less is replaced by PrecioVentaOriginal, written detached
                    // so the restored value is not rechecked.
                    grdDetalleCambio.AfterCellUpdate -= new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                    grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Value = cdd.PrecioVentaOriginal;
                    grdDetalleCambio.AfterCellUpdate += new CellEventHandler(this.grdDetalleCambio_AfterCellUpdate);
                }

            } else if (e.Cell.Column.Key.Equals("descuento")) {
                // Discount text is split on '%'. "10%" gives ["10", ""], so more than one piece
                // means a percentage was typed.
                string cadena = e.Cell.Text;
                char[] charSeparators;
                charSeparators = new char[] { '%' };
                String[] result = cadena.Split(charSeparators);
                Decimal descuentoCapturado;
                string valCapurado;
                valCapurado = "0";
                // Example: price 250 and "10%" give 250 × 10 / 100 = 25. Writing "25" re-enters
                // the handler, where it has no '%' and is stored as the detail's Descuento. The
                // return skips totals on this first pass.
                if (result.Length > 1) { //Se digitó el porcentaje
                    descuentoCapturado = (decimal)e.Cell.Row.Cells["precioventa"].Value;
                    // The last non-empty piece is the percentage used, so "5%10" uses 10.
                    foreach (string snum in result) {
                        if (snum != "%" && snum != "") {
                            valCapurado = snum;
                        }
                    }
                    e.Cell.Value = (descuentoCapturado * Convert.ToDecimal(valCapurado) / new decimal(100)).ToString();
                    return;

                } else { //Se digitó la cantidad que se descontará
                         //Asignar descuento
                    CambioDevolucionDetalle cdd = (CambioDevolucionDetalle)this.cddcCambios[e.Cell.Row.Index];
                    // A plain amount is stored directly as the detail's discount.
                    cdd.Descuento = Convert.ToDecimal(e.Cell.Value);
                }
            }
            this.CalcularTotales();
        }
        /// <summary>
        /// Computes the discount to pass to the calculator dialog, shows it modally and, on OK,
        /// copies its values into the row and the detail. On cancel, the row keeps the button
        /// styling and zeros set by the caller. A special discount is passed only for credit sales,
        /// and only when its type is credit-customer or mandatory and it is above zero.
        /// </summary>
        private void AbrirCalculadora(CambioDevolucionDetalle pcdDetalle, UltraGridRow Row) {
            Decimal descuentoEspecial;
            descuentoEspecial = 0;
            string cuentaCredito = this.txtCuentaCredito.Value == System.DBNull.Value || this.txtCuentaCredito.Value == null ? "" : this.txtCuentaCredito.Value.ToString();
            Tools.TipoFacturacion tipoFacturacion = this.tfTipo;
            object[] arrDescuentoObligatorio = new object[2];
            // The returned pair is [discount percent as decimal, TiposDescuentos]; the new array
            // allocated above is replaced.
            arrDescuentoObligatorio = this.DevuelveDescuentoEspeciales(pcdDetalle.Producto.CodigoProducto.Trim(), cuentaCredito, tipoFacturacion);
            if (cuentaCredito != "" && cuentaCredito != null) {
                if ((Bodega.V2.Facturacion.Components.cDetalleFactura.TiposDescuentos)arrDescuentoObligatorio[1] == Bodega.V2.Facturacion.Components.cDetalleFactura.TiposDescuentos.DescuentoClienteCredito) {
                    if ((decimal)arrDescuentoObligatorio[0] > Decimal.Zero) {
                        descuentoEspecial = (decimal)arrDescuentoObligatorio[0];
                    }
                } else if ((Bodega.V2.Facturacion.Components.cDetalleFactura.TiposDescuentos)arrDescuentoObligatorio[1] == Bodega.V2.Facturacion.Components.cDetalleFactura.TiposDescuentos.DescuentoObligatorio) {
                    if ((decimal)arrDescuentoObligatorio[0] > Decimal.Zero) { //Busco si hay descuento por convenio obligatorio
                        descuentoEspecial = (decimal)arrDescuentoObligatorio[0];
                    }
                }
            }
            // The dialog receives the connection, branch, Cambio origin, the grid row itself, the
            // trimmed code, the credit account, both customer ids, the chosen discount, the
            // billing type and tPago.
            Galnelin.Core.Ventas.frmCalculadoraProductosEspeciales frmCalculadora = new Galnelin.Core.Ventas.frmCalculadoraProductosEspeciales(this.pscConnection, sSucursal.NumSucursal, Core.Ventas.frmCalculadoraProductosEspeciales.Origen.Cambio, Row, Row.Cells["codigoproducto"].Value.ToString().Trim(), cuentaCredito, this.ClienteExclusivo, this.ClienteExperto, descuentoEspecial, tipoFacturacion, this.tPago);
            if (frmCalculadora.ShowDialog() == DialogResult.OK) {
                Row.Cells["descripcion"].Value = frmCalculadora.txtDescripcion.Value.ToString();
                // These writes run with the handler attached. The sale unit is set to 1 before the
                // quantity, so when the quantity write re-enters the handler any whole quantity is
                // already a multiple and passes unchanged.
                Row.Cells["unidad_venta"].Value = 1;
                Row.Cells["cantidad"].Value = Convert.ToInt32(frmCalculadora.txtCantidad.Value);
                Row.Cells["precioventa"].Value = frmCalculadora.txtPrecioSistema.Value;
                Row.Cells["descuento"].Value = frmCalculadora.txtDescuentoSistema.Value;
                // Unit cost is the dialog's total cost divided by its quantity, for example 300 /
                // 4 = 75. A quantity of 0 throws DivideByZeroException here.
                pcdDetalle.Costo_Producto_Especial = (Convert.ToDecimal(frmCalculadora.txtCostoProducto.Value) / Convert.ToDecimal(frmCalculadora.txtCantidad.Value));
                Row.Cells["costo_producto_especial"].Value = pcdDetalle.Costo_Producto_Especial;
                pcdDetalle.Cantidad = Convert.ToInt32(frmCalculadora.txtCantidad.Value);
                pcdDetalle.PrecioVenta = Convert.ToDecimal(frmCalculadora.txtPrecioSistema.Value);
                pcdDetalle.Descuento = Convert.ToDecimal(frmCalculadora.txtDescuentoSistema.Value);
                // The calculator price becomes the original, so a later price of zero or less
                // restores it.
                pcdDetalle.PrecioVentaOriginal = pcdDetalle.PrecioVenta;
                pcdDetalle.Oferta = false;
                // Commits the row's pending edits before the totals are recalculated.
                Row.Update();
                CalcularTotales();
            }
        }
        /// <summary>
        /// Returns [discount percent, TiposDescuentos]. Only Detallista billing queries the
        /// mandatory-discount function; other types take the agreed discount from
        /// CalculaDescuentoEspecial with type Ninguno.
        /// </summary>
        private object[] DevuelveDescuentoEspeciales(string pCodigoProducto, string pCuentaCredito, Tools.TipoFacturacion pTipoFacturacion) {
            object[] arrDescuentoObligatorio = new object[2];
            arrDescuentoObligatorio[0] = 0d;
            arrDescuentoObligatorio[1] = Bodega.V2.Facturacion.Components.cDetalleFactura.TiposDescuentos.Ninguno;
            if (pTipoFacturacion == Tools.TipoFacturacion.Detallista) {
                PgSqlCommand SQL = new PgSqlCommand(@"select descuento_obligatorio_aprobado,
                                  aplica_descuento_obligatorio_contado, 
                                  aplica_descuento_obligatorio_credito 
                          from autorizaciones_precio.determina_descuento_obligatorio (  :codigoproducto,  :ver_credito,  :sucursal)", pscConnection);
                SQL.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = pCodigoProducto;

                // ver_credito is true whenever an account is given, asking for the credit-side
                // rule.
                if (pCuentaCredito != "") {
                    SQL.Parameters.Add("ver_credito", PgSqlType.Boolean).Value = true;
                } else {
                    SQL.Parameters.Add("ver_credito", PgSqlType.Boolean).Value = false;
                }
                SQL.Parameters.Add("sucursal", PgSqlType.VarChar).Value = sSucursal.NumSucursal;
                PgSqlDataReader dr = SQL.ExecuteReader();

                Boolean blnAdobligatorioContado = false;
                Boolean blnAdobligatorioCredito = false;
                decimal decDescuentoObligatorio = 0;
                // When no row comes back, the flags stay false and the discount comes from
                // CalculaDescuentoEspecial.
                if (dr.Read()) {
                    decDescuentoObligatorio = dr.GetDecimal(0);
                    blnAdobligatorioContado = dr.GetBoolean(1);
                    blnAdobligatorioCredito = dr.GetBoolean(2);
                }
                // The reader is closed before CalculaDescuentoEspecial runs its own command on the
                // same connection.
                dr.Close();
                //Determino de que tipo de descuento se aplica dependiendo del tipo de venta
                if (pCuentaCredito != "") {
                    if (blnAdobligatorioCredito) { //Descuento obligatorio crédito
                        // The returned discount is scaled by 100 and rounded to 2 decimals, so
                        // 0.075 becomes 7.50.
                        arrDescuentoObligatorio[0] = Math.Round(decDescuentoObligatorio * 100, 2);
                        arrDescuentoObligatorio[1] = Bodega.V2.Facturacion.Components.cDetalleFactura.TiposDescuentos.DescuentoObligatorio;
                    } else { //Por cliente credito
                        arrDescuentoObligatorio[0] = this.CalculaDescuentoEspecial(pCodigoProducto, pCuentaCredito, pTipoFacturacion);
                        // A credit sale without a mandatory discount uses the agreed discount,
                        // typed as credit-customer so AbrirCalculadora passes it on.
                        arrDescuentoObligatorio[1] = Bodega.V2.Facturacion.Components.cDetalleFactura.TiposDescuentos.DescuentoClienteCredito;
                    }
                } else {
                    if (blnAdobligatorioContado) { //Cuando es contado
                        arrDescuentoObligatorio[0] = Math.Round(decDescuentoObligatorio * 100, 2);
                        arrDescuentoObligatorio[1] = Bodega.V2.Facturacion.Components.cDetalleFactura.TiposDescuentos.DescuentoObligatorio;
                    } else {
                        arrDescuentoObligatorio[0] = this.CalculaDescuentoEspecial(pCodigoProducto, pCuentaCredito, pTipoFacturacion);
                        // A cash sale without a mandatory discount gets type Ninguno, so
                        // AbrirCalculadora does not use the value.
                        arrDescuentoObligatorio[1] = Bodega.V2.Facturacion.Components.cDetalleFactura.TiposDescuentos.Ninguno;
                    }
                }
            } else {
                arrDescuentoObligatorio[0] = this.CalculaDescuentoEspecial(pCodigoProducto, pCuentaCredito, pTipoFacturacion);
                arrDescuentoObligatorio[1] = Bodega.V2.Facturacion.Components.cDetalleFactura.TiposDescuentos.Ninguno;
            }
            return arrDescuentoObligatorio;
        }
        /// <summary>
        /// Reads the descuento column from the agreed-price function for the code, the account
        /// (possibly "") and the billing type as int. Returns 0 when no row comes back.
        /// </summary>
        private decimal CalculaDescuentoEspecial(string pCodigoProducto, string pCuentaCredito, Tools.TipoFacturacion pTipoFacturacion) {
            PgSqlCommand pSqlComando = new PgSqlCommand("select descuento " +
                    "from  autorizaciones_precio.sp_consulta_tipo_precio_acordado ( :codigoproducto, :cuentacredito, :tipopreciodefault)", this.pscConnection);
            pSqlComando.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = pCodigoProducto;
            pSqlComando.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = pCuentaCredito;
            pSqlComando.Parameters.Add("tipopreciodefault", PgSqlType.Int).Value = (int)pTipoFacturacion;
            PgSqlDataReader dr = pSqlComando.ExecuteReader();
            decimal descuento = 0;
            if (dr.Read()) {
                descuento = dr.GetDecimal(0);
            }
            dr.Close();

            return descuento;
        }
    }
}
