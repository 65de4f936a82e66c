/*
 * Recomputes the price, discount and edit permissions of each product line in the invoice grid.
 * For each row with a product code and a nonzero quantity, it loads the product and stores in the
 * row's objeto_promocion cell the promotion that applies to the branch and client. It then applies
 * cost-plus, offer, discount or substitution promotions, or the credit-account and special
 * discounts from DevuelveDescuentoEspeciales. Next it recomputes the reference price by the row's
 * own billing type, applies any in-offer discount, and validates price and discount when no
 * promotion object is set. The results are written back while two cell events are paused. One
 * CotizacionDetalle, the bCambioValorGrid flag and the control's fields (branch, client codes,
 * payment type, credit account, caches) are shared by all rows, and the promotion cell is filled
 * before the later branches read it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Devart.Data.PostgreSql;

using Galnelin.Core;
using static Galnelin.Core.Tools;
using Galnelin.Core.Users_Login;

using Galnelin.Core.Cache;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using DataObjects;
using Facturacion;
using Galnelin.Core.Convertidores;
using Galnelin.Bodega.V2.Facturacion;
using Galnelin.Core.CustomClasses;
using Galnelin.Core.Exhibicion_Producto;
using Galnelin.Core.Productos;
using Galnelin.Core.Configuracion_Facturacion;

using SistemaLealtad.Clases;
using Galnelin.Bodega.V2.Facturacion.Clases;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public partial class cDetalleFactura : UserControl
    {
        #region "Procedimientos"
        
        /// <summary>
        /// Rows are processed top to bottom, and each one is written and committed with Update
        /// before the next starts. A GalnelinException from either cache lookup ends the whole
        /// method at that row. Nothing is returned. All results live in the grid cells precioventa,
        /// descuento, permitir_cambio_precio, permitir_cambio_descuento,
        /// porcentaje_descuento_obligatorio, objeto_promocion and tipo, and in the unidadventa back
        /// colour.
        /// </summary>
        public void CambiarTipoFactura()
        {
            
            // One CotizacionDetalle is reused for every row. Each iteration overwrites Cantidad,
            // PrecioVenta, Descuento, Sucursal, Oferta, Producto and TipoPrecioAcordado. Other
            // properties, such as PrecioVentaOriginal, are only reassigned on some paths, so on
            // other paths they keep the value from an earlier row.
            CotizacionDetalle cdDetalle = new CotizacionDetalle(pscConnection);
            // Holds the validator used for the billing type and for the price and discount checks.
            // Each processed row replaces it with one built from that row's trimmed product code,
            // so the value from the parameterless call only stands until the first processed row.
            ValidarFacturacion vValidacion;
            
            // Passed by ref to whichever of CalcularPrecio, CalcularPrecioFlota or
            // CalcularPrecioMayorista runs. It is declared once outside the loop and not reset per
            // row, so a value set by one row's price calculation carries into the next row's call.
            bool bCambioValorGrid = false;

            vValidacion = GetValidarFacturacion();
            
            
            // The grid's template add-row may hold a half-typed product. Cancelling it first keeps
            // that pending entry from being priced as a line of the invoice.
            if (grdDetalle.ActiveRow != null)
            {
                if (grdDetalle.ActiveRow.IsAddRow)
                {
                    grdDetalle.ActiveRow.CancelUpdate();
                }
            }

            foreach (UltraGridRow ugrFila in grdDetalle.Rows)
            {
                // The DBNull tests come first and || short-circuits, so the string and int casts
                // only run on cells that hold values; a DBNull reaching those casts would throw
                // InvalidCastException. Example: code "A12" with cantidad 0 is skipped, while a
                // code made only of spaces is not equal to "" and goes on to be processed.
                if(
                    (ugrFila.Cells["codigoproducto"].Value is DBNull) ||
                    (ugrFila.Cells["cantidad"].Value is DBNull) ||
                    ((string)ugrFila.Cells["codigoproducto"].Value == "") || 
                    ((int)ugrFila.Cells["cantidad"].Value == 0)
                  )
                {
                    // An add-row that fails the check has its pending edit discarded. Other
                    // incomplete rows are simply left as they are.
                    if (ugrFila.IsAddRow)
                    {
                        ugrFila.CancelUpdate();
                    }

                    continue;
                }

                // ToString on a string returns the same string. Trim drops surrounding spaces, so
                // the validator is looked up by the bare code.
                vValidacion = GetValidarFacturacion(((string)ugrFila.Cells["codigoproducto"].Value).ToString().Trim());

                // This per-row billing type decides which price formula runs in the try block
                // further down. The promotion and credit branches instead test the control-level
                // tTipoFacturacion, and the two can differ for a row.
                TipoFacturacion tipofacturacion = vValidacion.ValidacionesFacturacion.TipoFacturacion;

                // Llena las propiedades del detalle con la información de la fila en el grid
                cdDetalle.Cantidad = (int)ugrFila.Cells["cantidad"].Value;
                
                // Estos valores se asignan para la validación de precio y descuento
                cdDetalle.PrecioVenta = Convert.ToDecimal(ugrFila.Cells["precioventa"].Value);
                // Descuento is a money amount, not a percentage: the branches below fill it as
                // price times percent over 100. Because it starts from the grid values, a row that
                // no branch touches keeps the discount already typed.
                cdDetalle.Descuento = Convert.ToDecimal(ugrFila.Cells["descuento"].Value);

                //agregado el 9-4-2014
                cdDetalle.Sucursal = soSucursal.NumSucursal;
                // Only the in-offer switch in the Detallista pricing step sets this back to true,
                // and only for Efectivo, Cheque, TarjetaCredito or TarjetaExtraFinanciamiento.
                cdDetalle.Oferta = false;

                try
                {
                    // The second argument of pCache.Get is passed as true here and in the price
                    // calculation, and as false in the validation calls. If it throws
                    // GalnelinException, the method returns immediately, leaving the remaining
                    // rows untouched and cell events enabled.
                    cdDetalle.Producto = pCache.Get((string)(ugrFila.Cells["codigoproducto"].Value), true);
                }
                catch (GalnelinException e)
                {
                    AlertasSistema.Error("No se pudo recuperar el producto buscado."
                                            + "\n" + "Intente la operacion de nuevo." + e.Message);

                    // Rows before this one have already been written and committed with Update.
                    // The grid is therefore left with earlier rows re-priced and this and later
                    // rows unchanged.
                    return;
                }

                // These flags restart at their defaults on each row, unlike the shared cdDetalle.
                // They, not the permitir_* cells written along the way, become the row's final
                // permissions at the end of the loop body.
                bool bHabilitarPrecio = true;
                bool bHabilitarDescuento = true;
                // Stays 0 unless a credit account receives a positive DescuentoObligatorio
                // percentage. It is stored in porcentaje_descuento_obligatorio at the end of the
                // row.
                decimal tPorcentajeDescuentoObligatorio = 0;
                
                // Stores the numeric value of the per-row billing type enum.
                cdDetalle.TipoPrecioAcordado = (int)vValidacion.ValidacionesFacturacion.TipoFacturacion; //es importante validar en tipos de precio donde hay que asignar uno
                // A fresh Promocion is created for each row. HayPromoHabAplicaTodosLosClientes is
                // queried here and again before the pricing branch. The promotion object stored by
                // this first branch is only processed by the matching second branch when both
                // calls agree.
                Promocion promoAciones = new SistemaLealtad.Clases.Promocion(pscConnection);
               
                // With a branch-wide promotion, the lookup runs only for products in a liquidation
                // promotion. For any other product the objeto_promocion cell is not touched here,
                // so it keeps whatever it held before, and the checks below still act on that
                // earlier value.
                if (promoAciones.HayPromoHabAplicaTodosLosClientes(soSucursal.NumSucursal))
                {

                    if (promoAciones.ProductoEstaEnAlgunaPromocionDeLiquidacion(((string)(ugrFila.Cells["codigoproducto"].Value)).ToString().Trim(), soSucursal.NumSucursal))
                    {
                        // The exclusive client code wins when both are set, and 0 means no
                        // identified client. Example: ClienteExclusivo 15 and ClienteExperto 8
                        // give 15, while 0 and 8 give 8.
                        int codigoCliente = 0;
                        if (ClienteExclusivo > 0)
                        {
                            codigoCliente = ClienteExclusivo;
                        }
                        else if (ClienteExperto > 0)
                        {
                            codigoCliente = ClienteExperto;
                        }
                        // The lookup takes the trimmed code, the chosen client and the branch
                        // number. The result object itself goes into the cell. A null result is
                        // stored as DBNull.Value, which every later check treats as no promotion.
                        BolsonProductoEnPromocion.ProductoConfiguracionPromocion productoEnPromocion = ListaProductoEnPromocion.ProductoTienePromocion(
                                                                                                            (((string)(ugrFila.Cells["codigoproducto"].Value)).ToString().Trim()),
                                                                                                            codigoCliente, soSucursal.NumSucursal);
                        if (productoEnPromocion!=null)
                        {
                            ugrFila.Cells["objeto_promocion"].Value = productoEnPromocion;
                        }
                        else
                        {
                            ugrFila.Cells["objeto_promocion"].Value = DBNull.Value;
                        }
                    }
                }
                else
                {   
                    // Without a branch-wide promotion, only exclusive or expert clients get a
                    // promotion lookup. For everyone else the cell is cleared, so no promotion
                    // from an earlier pass survives.
                    if(ClienteExclusivo > 0 || ClienteExperto > 0)
                    { 
                        int codigoCliente = 0;
                        if (ClienteExclusivo > 0)
                        {
                            codigoCliente = ClienteExclusivo;
                        }
                        else if (ClienteExperto > 0)
                        {
                            codigoCliente = ClienteExperto;
                        }
                        BolsonProductoEnPromocion.ProductoConfiguracionPromocion productoEnPromocion = ListaProductoEnPromocion.ProductoTienePromocion(
                                                                                                            (((string)(ugrFila.Cells["codigoproducto"].Value)).ToString().Trim()),
                                                                                                            codigoCliente, soSucursal.NumSucursal);

                        if (productoEnPromocion!=null)
                        {
                            ugrFila.Cells["objeto_promocion"].Value = productoEnPromocion;
                        }
                        else
                        {
                            ugrFila.Cells["objeto_promocion"].Value = DBNull.Value;
                        }
                    }
                    else
                    {
                        ugrFila.Cells["objeto_promocion"].Value = DBNull.Value;
                    }
                }
               
                //Implementación SAE - cambiar el color celda del precio cuando el producto está en general
                if (ListaProductoEnPromocionGeneralSinTarjeta != null)
                {
                    // This lookup uses only the product code, without client or branch. The orange
                    // colour marks the unidadventa cell when the product has at least one
                    // associated general promotion. This method never resets the colour, so it
                    // stays orange on later passes even if the promotion no longer matches.
                    BolsonProductoEnPromocion.ProductoConfiguracionPromocion productoEnPromocionGeneral = ListaProductoEnPromocionGeneralSinTarjeta.ProductoTienePromocion(
                                                                                                        (((string)(ugrFila.Cells["codigoproducto"].Value)).ToString().Trim()));

                    if(productoEnPromocionGeneral != null)
                    {
                        if (productoEnPromocionGeneral.PromocionesAsociadas.Count > 0)
                        {
                            ugrFila.Cells["unidadventa"].Appearance.BackColor = Color.Orange;
                        }
                    }
                }

                // Sets the starting permissions: exclusive and expert clients may edit both price
                // and discount, other clients only the price. The cell writes here mirror the
                // flags, and the final cell values come from the flags at the end of the row.
                if (ClienteExclusivo > 0 || ClienteExperto > 0)
                {
                    bHabilitarPrecio = true;
                    bHabilitarDescuento = true;
                    ugrFila.Cells["permitir_cambio_precio"].Value = true;
                    ugrFila.Cells["permitir_cambio_descuento"].Value = true;
                }
                else
                {
                    bHabilitarPrecio = true;
                    bHabilitarDescuento = false;
                    ugrFila.Cells["permitir_cambio_precio"].Value = true;
                    ugrFila.Cells["permitir_cambio_descuento"].Value = false;
                }


                //primero desabilitar si tiene descuento automaticamente
                //buscar en las promociones que apliquen a este cliente si tiene precio y descuento, 
                //solo puede tener un descuento y un producto un precio
                //el descuento del cliente credito se lo sumo
                Boolean promocionEnOferta = false;
            

                // Second evaluation of the branch-wide promotion query. It selects the pricing
                // path that matches the lookup done above.
                if (promoAciones.HayPromoHabAplicaTodosLosClientes(soSucursal.NumSucursal))
                {
                    //PROCESAR PROMOCIONES POR SI ES EXCLUSIVO
                    if (ugrFila.Cells["objeto_promocion"].Value != null && ugrFila.Cells["objeto_promocion"].Value != DBNull.Value)
                    {
                        // Each associated promotion is applied in list order, and each case
                        // overwrites cdDetalle and the flags. When a product carries several
                        // promotions, the later one's price, discount and locks prevail for the
                        // fields they share.
                        foreach (Promocion promocion in ((BolsonProductoEnPromocion.ProductoConfiguracionPromocion)ugrFila.Cells["objeto_promocion"].Value).PromocionesAsociadas)
                        {


                            // Holds the product code that a substitution promotion gives away, and
                            // is reset for each promotion.
                            string codigoCaminoTemporal = "";



                            switch (promocion.Tipo_Promocion)
                            {
                                case Promocion.Tipo_Promocion_Enum.COSTO:
                                    // The cost comes from the database function
                                    // sp_devuelve_precio_costo_producto. It is called on the
                                    // control's connection, with the raw product code cell and the
                                    // branch number as parameters.
                                    PgSqlCommand cmdConsultaCosto = new PgSqlCommand();
                                    cmdConsultaCosto.CommandText = "select * from autorizaciones_precio.sp_devuelve_precio_costo_producto ( :codigoproducto, :sucursal )";
                                    cmdConsultaCosto.Connection = pscConnection;

                                    cmdConsultaCosto.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = ugrFila.Cells["codigoproducto"].Value;
                                    cmdConsultaCosto.Parameters.Add("sucursal", PgSqlType.VarChar).Value = soSucursal.NumSucursal;

                                    // ExecuteScalar returns the first column of the first row. The
                                    // price is the cost plus the promotion's extra margin, rounded
                                    // to cents. Example: cost 80.00 and margin 25 give 80.00 ×
                                    // 1.25 = 100.00.
                                    decimal VdecUtilidad = Math.Round(Convert.ToDecimal(cmdConsultaCosto.ExecuteScalar())
                                                                * (1 + Convert.ToDecimal(promocion.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion) / 100), 2);
                                    
                                    // Both the current and the original price take the cost-based
                                    // value here; the pricing step after the promotion branches
                                    // later replaces PrecioVentaOriginal with the catalogue price.
                                    // Because a promotion object is present, price validation is
                                    // skipped, so a PrecioVenta of 100.00 is what reaches the
                                    // grid.
                                    cdDetalle.PrecioVenta = VdecUtilidad;
                                    cdDetalle.PrecioVentaOriginal = VdecUtilidad;
                                    ugrFila.Cells["permitir_cambio_precio"].Value = false;
                                    ugrFila.Cells["permitir_cambio_descuento"].Value = false;
                                    bHabilitarPrecio = false;
                                    bHabilitarDescuento = false;
                                    promocionEnOferta = true;
                                    break;
                                case Promocion.Tipo_Promocion_Enum.OFERTA:
                                    decimal precioOferta = Convert.ToDecimal(ugrFila.Cells["precioventa"].Value);

                                    // The price is recomputed with CalcularPrecioProducto from the
                                    // trimmed code and the shared detail, replacing the value just
                                    // read from the grid.
                                    precioOferta = CalcularPrecioProducto((((string)(ugrFila.Cells["codigoproducto"].Value)).ToString().Trim()), cdDetalle);

                                    // The offer price is the computed price minus its percentage
                                    // cut, and only the cut is rounded. Example: 200.00 with 15
                                    // gives 200.00 − 30.00 = 170.00. This case does not set
                                    // promocionEnOferta, so the credit and special discount pass
                                    // below still runs on top of it, based on the new PrecioVenta.
                                    VdecUtilidad = precioOferta - Math.Round(precioOferta * (Convert.ToDecimal(promocion.Porcentaje_Sobre_Precio_En_Oferta) / 100), 2);
                                    cdDetalle.PrecioVenta = VdecUtilidad;
                                    cdDetalle.PrecioVentaOriginal = VdecUtilidad;
                                    ugrFila.Cells["permitir_cambio_precio"].Value = false;
                                    ugrFila.Cells["permitir_cambio_descuento"].Value = false;
                                    bHabilitarPrecio = false;
                                    bHabilitarDescuento = false;
                                    break;
                                case Promocion.Tipo_Promocion_Enum.DESCUENTO:

                                    // The discount is based on the grid's precioventa, not on a
                                    // price that a previous promotion in the list may have put in
                                    // cdDetalle.
                                    decimal precioDescuento = Convert.ToDecimal(ugrFila.Cells["precioventa"].Value);
                                    decimal retencionTarjeta = 0;
                                    decimal valorDescuento = 0;

                                    //preguntar si el tipo de pago es diferente a trarjeta de credito
                                    switch (tPago)
                                    {
                                        // For credit-card and extra-financing payments, the card
                                        // retention percentage is subtracted from the promotional
                                        // percentage, unless the promotion applies to any payment
                                        // form. If the promotion percentage does not exceed the
                                        // retention, no discount is given.
                                        case TiposPago.TarjetaCredito:
                                        case TiposPago.TarjetaExtraFinanciamiento:
                                            if (!promocion.AplicaACualquierFormaDePago)
                                            {
                                                retencionTarjeta = ObtenerPorcentajeRetencionTarjetaCredito(((string)(ugrFila.Cells["codigoproducto"].Value)).ToString(), tPago);
                                            }


                                            if (Convert.ToDecimal(promocion.Porcentaje_Descuento_Promocion_Por_Descuento) > retencionTarjeta)
                                            {
                                                // The rate is rounded to two decimals before
                                                // multiplying, using banker's rounding, so
                                                // fractional percents are cut. Example: 10 − 3.5 =
                                                // 6.5, and 6.5 / 100 = 0.065 rounds to 0.06, so a
                                                // price of 150.00 gives a discount of 9.00.
                                                valorDescuento = Math.Round((precioDescuento * Math.Round((Convert.ToDecimal(promocion.Porcentaje_Descuento_Promocion_Por_Descuento - retencionTarjeta)) / 100
                                                                                                , 2)), 2);
                                            }
                                            else
                                            {
                                                valorDescuento = 0;
                                            }
                                            break;
                                        default:
                                            // Same formula without retention. Example: 12.5
                                            // becomes 0.125, which rounds to 0.12, so a price of
                                            // 100.00 gets a discount of 12.00.
                                            valorDescuento = Math.Round((precioDescuento * Math.Round((Convert.ToDecimal(promocion.Porcentaje_Descuento_Promocion_Por_Descuento)) / 100, 2)), 2);
                                            break;
                                    }

                                    cdDetalle.Descuento = valorDescuento;
                                    // The cell is written right away, and again at the end of the
                                    // row with whatever discount survives the later passes.
                                    ugrFila.Cells["descuento"].Value = cdDetalle.Descuento;
                                    ugrFila.Cells["permitir_cambio_precio"].Value = true;
                                    ugrFila.Cells["permitir_cambio_descuento"].Value = false;
                                    bHabilitarPrecio = true;
                                    bHabilitarDescuento = false;
                                    break;
                                case Promocion.Tipo_Promocion_Enum.SUSTITUCION:

                                    // The gift is the promotion's own product code when it has
                                    // one; otherwise the buyer receives more of the same product.
                                    if (promocion.CodigoProducto != null && promocion.CodigoProducto != "")
                                    {
                                        codigoCaminoTemporal = promocion.CodigoProducto;
                                    }
                                    else
                                    {
                                        codigoCaminoTemporal = ((string)(ugrFila.Cells["codigoproducto"].Value)).ToString().Trim();
                                    }

                                    int linkedViewInfoQty = Convert.ToInt32((ugrFila.Cells["cantidad"].Value));
                                    // A quantity of 1 or less gets no substitution. The counts use
                                    // integer division: buying 7 on a buy-3-get-1 rule gives 7 / 3
                                    // = 2 qualifying sets and 2 × 1 = 2 free units. A
                                    // Compre_X_Unidades of 0 makes the division throw
                                    // DivideByZeroException.
                                    if (linkedViewInfoQty > 1)
                                    {
                                        int cuantosPersonaLleva = linkedViewInfoQty / promocion.Compre_X_Unidades;
                                        int cuantosLeRegalamos = cuantosPersonaLleva * promocion.Lleve_Y_Unidades;
                                        int iExisteCaminoArriba = 1;


                                        // IsInFactura checks whether the gift code is already on
                                        // the invoice marked "C". If not,
                                        // AddProducto_desde_promocion adds a line for the free
                                        // units from the buying row. If it is,
                                        // IncrementarCantidadFactura receives the buying row's
                                        // code and quantity, the gift code, the number of
                                        // qualifying sets and the "C" marker.
                                        if (!IsInFactura(codigoCaminoTemporal, "C"))
                                        {
                                            AddProducto_desde_promocion(ugrFila, codigoCaminoTemporal, cuantosLeRegalamos, "C", 0, 0);
                                        }
                                        else
                                        {
                                            IncrementarCantidadFactura(((string)(ugrFila.Cells["codigoproducto"].Value)).ToString().Trim(),
                                            Convert.ToInt32(ugrFila.Cells["cantidad"].Value),
                                            codigoCaminoTemporal, cuantosPersonaLleva, "C", 0, 0);
                                        }

                                        if (iExisteCaminoArriba != 0)
                                        {
                                            // Marks the buying row with tipo "C", the same marker
                                            // used to find and create the gift line.
                                            ugrFila.Cells["tipo"].Value = "C";
                                        }
                                    }
                                    break;

                            }
                        }
                    }
                    else
                    {
                        // This branch handles rows with no promotion object. Special products take
                        // the else branch with a zero discount; others get their special or credit
                        // discount from DevuelveDescuentoEspeciales.
                        if (!cdDetalle.Producto.EsEspecial)
                        {
                            object[] datos = new object[] { 0.0, TiposDescuentos.Ninguno };
                            // The initial array is replaced by the method's result: element 0 is a
                            // percentage and element 1 a TiposDescuentos. The (decimal) casts
                            // below unbox element 0, so it has to hold a boxed decimal; a boxed
                            // double like the 0.0 placeholder would throw InvalidCastException.
                            datos = DevuelveDescuentoEspeciales(cdDetalle.Producto.CodigoProducto.Trim(), sCuentaCredito, tTipoFacturacion, cdDetalle);

                            // La validación del precio y descuento de producto que no es especial se hace
                            // siempre y cuando no sea una transacción de cuenta de crédito, ya que los
                            // precios y descuentos de estas tienen configuraciones especiales.
                            if (sCuentaCredito != "")
                            {
                                // With a credit account, a positive mandatory discount sets the
                                // amount, records the percentage and locks only the discount. A
                                // positive credit-client discount locks both and records 0. Any
                                // other type frees both. A zero percentage leaves the discount and
                                // flags as they were.
                                if (((TiposDescuentos)datos[1]) == TiposDescuentos.DescuentoObligatorio)
                                {
                                    if (((decimal)datos[0]) > 0)
                                    {
                                        // Not rounded here. Example: price 250.00 with 8 gives
                                        // 250.00 × 0.08 = 20.00, and 8 is stored as the mandatory
                                        // percentage.
                                        cdDetalle.Descuento = cdDetalle.PrecioVenta * ((decimal)datos[0] / 100);

                                        tPorcentajeDescuentoObligatorio = (decimal)datos[0];

                                        bHabilitarPrecio = true;
                                        bHabilitarDescuento = false;
                                    }
                                }
                                else if (((TiposDescuentos)datos[1]) == TiposDescuentos.DescuentoClienteCredito)
                                {
                                    if (((decimal)datos[0]) > 0)
                                    {
                                        cdDetalle.Descuento = cdDetalle.PrecioVenta * ((decimal)datos[0] / 100);

                                        tPorcentajeDescuentoObligatorio = 0;

                                        bHabilitarPrecio = false;
                                        bHabilitarDescuento = false;
                                    }
                                }
                                else
                                {
                                    bHabilitarPrecio = true;
                                    bHabilitarDescuento = true;
                                }
                            }
                            else
                            {
                                // Without a credit account, a positive credit-client discount
                                // still locks both fields. Otherwise the control-level billing
                                // type decides: Detallista allows only price edits, and other
                                // types allow both.
                                if (((TiposDescuentos)datos[1]) == TiposDescuentos.DescuentoClienteCredito)
                                {
                                    if (((decimal)datos[0]) > 0)
                                    {
                                        cdDetalle.Descuento = cdDetalle.PrecioVenta *
                                                              ((decimal)datos[0] / 100);

                                        tPorcentajeDescuentoObligatorio = 0;

                                        bHabilitarPrecio = false;
                                        bHabilitarDescuento = false;
                                    }
                                }
                                else if (tTipoFacturacion == TipoFacturacion.Detallista)
                                {
                                    bHabilitarPrecio = true;
                                    bHabilitarDescuento = false;


                                    if (ugrFila.Cells["objeto_promocion"].Value == null || ugrFila.Cells["objeto_promocion"].Value == DBNull.Value)
                                    {


                                        // Same client rule as the starting permissions: exclusive
                                        // or expert clients get both fields editable.
                                        if (ClienteExclusivo > 0 || ClienteExperto > 0)
                                        {
                                            bHabilitarPrecio = true;
                                            bHabilitarDescuento = true;
                                            ugrFila.Cells["permitir_cambio_precio"].Value = true;
                                            ugrFila.Cells["permitir_cambio_descuento"].Value = true;
                                        }
                                        else
                                        {
                                            bHabilitarPrecio = true;
                                            bHabilitarDescuento = false;
                                            ugrFila.Cells["permitir_cambio_precio"].Value = true;
                                            ugrFila.Cells["permitir_cambio_descuento"].Value = false;
                                        }
                                    }


                                }
                                else
                                {
                                    bHabilitarPrecio = true;
                                    bHabilitarDescuento = true;

                                    if (ugrFila.Cells["objeto_promocion"].Value != null && ugrFila.Cells["objeto_promocion"].Value != DBNull.Value)
                                    {
                                        if (ClienteExclusivo > 0 || ClienteExperto > 0)
                                        {
                                            bHabilitarPrecio = true;
                                            bHabilitarDescuento = true;
                                            ugrFila.Cells["permitir_cambio_precio"].Value = true;
                                            ugrFila.Cells["permitir_cambio_descuento"].Value = true;
                                        }
                                        else
                                        {
                                            bHabilitarPrecio = true;
                                            bHabilitarDescuento = false;
                                            ugrFila.Cells["permitir_cambio_precio"].Value = true;
                                            ugrFila.Cells["permitir_cambio_descuento"].Value = false;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Special products carry no discount and keep the price editable.
                            // Their price and discount are not validated later.
                            bHabilitarPrecio = true;
                            bHabilitarDescuento = false;

                            cdDetalle.Descuento = 0;
                        }
                    }

                    // This second pass runs for every row of the branch-wide path unless a COSTO
                    // promotion applied, including rows with no promotion object, for which it
                    // repeats the calculation just done. After OFERTA or DESCUENTO it can replace
                    // the promotional discount and locks. For example, a DESCUENTO amount of 9.00
                    // is replaced when DevuelveDescuentoEspeciales returns a positive
                    // credit-client percentage. A Ninguno result with a credit account frees both
                    // fields but keeps the 9.00.
                    if (!promocionEnOferta)
                    {
                        if (!cdDetalle.Producto.EsEspecial)
                        {
                            object[] datos = new object[] { 0.0, TiposDescuentos.Ninguno };
                            datos = DevuelveDescuentoEspeciales(cdDetalle.Producto.CodigoProducto.Trim(), sCuentaCredito, tTipoFacturacion, cdDetalle);

                            if (sCuentaCredito != "")
                            {
                                if (((TiposDescuentos)datos[1]) == TiposDescuentos.DescuentoObligatorio)
                                {
                                    if (((decimal)datos[0]) > 0)
                                    {
                                        // The base is cdDetalle.PrecioVenta, which an OFERTA
                                        // promotion may have lowered. Example: an offer price of
                                        // 170.00 with 5 gives 8.50.
                                        cdDetalle.Descuento = cdDetalle.PrecioVenta * ((decimal)datos[0] / 100);

                                        tPorcentajeDescuentoObligatorio = (decimal)datos[0];

                                        bHabilitarPrecio = true;
                                        bHabilitarDescuento = false;
                                    }
                                }
                                else if (((TiposDescuentos)datos[1]) == TiposDescuentos.DescuentoClienteCredito)
                                {
                                    if (((decimal)datos[0]) > 0)
                                    {
                                        cdDetalle.Descuento = cdDetalle.PrecioVenta * ((decimal)datos[0] / 100);

                                        tPorcentajeDescuentoObligatorio = 0;

                                        bHabilitarPrecio = false;
                                        bHabilitarDescuento = false;
                                    }
                                }
                                else
                                {
                                    bHabilitarPrecio = true;
                                    bHabilitarDescuento = true;
                                }
                            }
                            else
                            {
                                if (((TiposDescuentos)datos[1]) == TiposDescuentos.DescuentoClienteCredito)
                                {
                                    if (((decimal)datos[0]) > 0)
                                    {
                                        cdDetalle.Descuento = cdDetalle.PrecioVenta *
                                                              ((decimal)datos[0] / 100);

                                        tPorcentajeDescuentoObligatorio = 0;

                                        bHabilitarPrecio = false;
                                        bHabilitarDescuento = false;
                                    }
                                }
                                else if (tTipoFacturacion == TipoFacturacion.Detallista)
                                {
                                    bHabilitarPrecio = true;
                                    bHabilitarDescuento = false;

                                    // When no promotion object is stored, the client rule decides
                                    // the permissions; with one, only the price stays editable.
                                    if (ugrFila.Cells["objeto_promocion"].Value == null || ugrFila.Cells["objeto_promocion"].Value == DBNull.Value)
                                    {
                                        if (ClienteExclusivo > 0 || ClienteExperto > 0)
                                        {
                                            bHabilitarPrecio = true;
                                            bHabilitarDescuento = true;
                                            ugrFila.Cells["permitir_cambio_precio"].Value = true;
                                            ugrFila.Cells["permitir_cambio_descuento"].Value = true;
                                        }
                                        else
                                        {
                                            bHabilitarPrecio = true;
                                            bHabilitarDescuento = false;
                                            ugrFila.Cells["permitir_cambio_precio"].Value = true;
                                            ugrFila.Cells["permitir_cambio_descuento"].Value = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-Detallista billing without a credit account makes both
                                    // fields editable here, whether or not a promotion object is
                                    // stored.
                                    bHabilitarPrecio = true;
                                    bHabilitarDescuento = true;
                                }
                            }
                        }
                        else
                        {
                            bHabilitarPrecio = true;
                            bHabilitarDescuento = false;

                            // Special products again get a zero discount and an editable price.
                            cdDetalle.Descuento = 0;
                        }
                    }
                }
                else
                {
                    // Without a branch-wide promotion, promotions are processed only for exclusive
                    // or expert clients under Detallista billing, using the control-level type.
                    // Any other row, even one whose promotion cell was filled above, goes to the
                    // credit and special-discount path instead.
                    if ((ClienteExclusivo > 0 || ClienteExperto > 0) && tTipoFacturacion == TipoFacturacion.Detallista)
                    {
                        //PROCESAR PROMOCIONES POR SI ES EXCLUSIVO
                        if (ugrFila.Cells["objeto_promocion"].Value != null && ugrFila.Cells["objeto_promocion"].Value != DBNull.Value)
                        {
                            // Uses the same cases as the branch-wide path, with two differences.
                            // COSTO here has no promocionEnOferta effect, and no second discount
                            // pass follows, so a row with a promotion object keeps the grid's
                            // discount unless a DESCUENTO promotion sets one. When the promotion
                            // cell is empty, nothing in this branch changes price, discount or
                            // flags beyond the starting values.
                            foreach (Promocion promocion in ((BolsonProductoEnPromocion.ProductoConfiguracionPromocion)ugrFila.Cells["objeto_promocion"].Value).PromocionesAsociadas)
                            {


                                string codigoCaminoTemporal = "";



                                switch (promocion.Tipo_Promocion)
                                {
                                    case Promocion.Tipo_Promocion_Enum.COSTO:
                                        PgSqlCommand cmdConsultaCosto = new PgSqlCommand();
                                        cmdConsultaCosto.CommandText = "select * from autorizaciones_precio.sp_devuelve_precio_costo_producto ( :codigoproducto, :sucursal )";
                                        cmdConsultaCosto.Connection = pscConnection;

                                        cmdConsultaCosto.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = ugrFila.Cells["codigoproducto"].Value;
                                        cmdConsultaCosto.Parameters.Add("sucursal", PgSqlType.VarChar).Value = soSucursal.NumSucursal;

                                        decimal VdecUtilidad = Math.Round(Convert.ToDecimal(cmdConsultaCosto.ExecuteScalar())
                                                                    * (1 + Convert.ToDecimal(promocion.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion) / 100), 2);
                                        
                                        cdDetalle.PrecioVenta = VdecUtilidad;
                                        cdDetalle.PrecioVentaOriginal = VdecUtilidad;
                                        ugrFila.Cells["permitir_cambio_precio"].Value = false;
                                        ugrFila.Cells["permitir_cambio_descuento"].Value = false;
                                        bHabilitarPrecio = false;
                                        bHabilitarDescuento = false;
                                       
                                        break;
                                    case Promocion.Tipo_Promocion_Enum.OFERTA:
                                        decimal precioOferta = Convert.ToDecimal(ugrFila.Cells["precioventa"].Value);

                                        precioOferta = CalcularPrecioProducto((((string)(ugrFila.Cells["codigoproducto"].Value)).ToString().Trim()), cdDetalle);

                                        // Same offer formula as above. Example: 80.00 with 10
                                        // gives 80.00 − 8.00 = 72.00.
                                        decimal precioDescuento = precioOferta - Math.Round(precioOferta * (Convert.ToDecimal(promocion.Porcentaje_Sobre_Precio_En_Oferta) / 100), 2);

                                        cdDetalle.PrecioVenta = precioDescuento;
                                        cdDetalle.PrecioVentaOriginal = precioDescuento;
                                        ugrFila.Cells["permitir_cambio_precio"].Value = false;
                                        ugrFila.Cells["permitir_cambio_descuento"].Value = false;
                                        bHabilitarPrecio = false;
                                        bHabilitarDescuento = false;
                                        break;
                                    case Promocion.Tipo_Promocion_Enum.DESCUENTO:

                                        // precioOferta is declared in the OFERTA section. C#
                                        // switch sections share one scope, so this section can
                                        // assign it without declaring it again. Here it holds the
                                        // grid price used as the discount base.
                                        precioOferta = Convert.ToDecimal(ugrFila.Cells["precioventa"].Value);
                                        decimal retencionTarjeta = 0;
                                        decimal valorDescuento = 0;

                                        //preguntar si el tipo de pago es diferente a trarjeta de credito
                                        switch (tPago)
                                        {
                                            case TiposPago.TarjetaCredito:
                                            case TiposPago.TarjetaExtraFinanciamiento:
                                                if (!promocion.AplicaACualquierFormaDePago)
                                                {
                                                    retencionTarjeta = ObtenerPorcentajeRetencionTarjetaCredito(((string)(ugrFila.Cells["codigoproducto"].Value)).ToString(), tPago);
                                                }


                                                if (Convert.ToDecimal(promocion.Porcentaje_Descuento_Promocion_Por_Descuento) > retencionTarjeta)
                                                {
                                                    // The rate is rounded as in the branch-wide path.
                                                    // Example: 20 − 5 = 15 gives 0.15, so 60.00 yields
                                                    // 9.00.
                                                    valorDescuento = Math.Round((precioOferta * Math.Round((Convert.ToDecimal(promocion.Porcentaje_Descuento_Promocion_Por_Descuento - retencionTarjeta)) / 100
                                                                                                    , 2)), 2);
                                                }
                                                else
                                                {
                                                    valorDescuento = 0;
                                                }
                                                break;
                                            default:
                                                valorDescuento = Math.Round((precioOferta * Math.Round((Convert.ToDecimal(promocion.Porcentaje_Descuento_Promocion_Por_Descuento)) / 100, 2)), 2);
                                                break;
                                        }

                                        cdDetalle.Descuento = valorDescuento;
                                        ugrFila.Cells["descuento"].Value = cdDetalle.Descuento;
                                        ugrFila.Cells["permitir_cambio_precio"].Value = true;
                                        ugrFila.Cells["permitir_cambio_descuento"].Value = false;
                                        bHabilitarPrecio = true;
                                        bHabilitarDescuento = false;
                                        break;
                                    case Promocion.Tipo_Promocion_Enum.SUSTITUCION:

                                        if (promocion.CodigoProducto != null && promocion.CodigoProducto != "")
                                        {
                                            codigoCaminoTemporal = promocion.CodigoProducto;
                                        }
                                        else
                                        {
                                            codigoCaminoTemporal = ((string)(ugrFila.Cells["codigoproducto"].Value)).ToString().Trim();
                                        }

                                        // Substitution works as in the branch-wide path. Example:
                                        // 10 units on a buy-4-get-2 rule give 10 / 4 = 2 sets and
                                        // 2 × 2 = 4 free units.
                                        int linkedViewInfoQty = Convert.ToInt32((ugrFila.Cells["cantidad"].Value));
                                        if (linkedViewInfoQty > 1)
                                        {
                                            int cuantosPersonaLleva = linkedViewInfoQty / promocion.Compre_X_Unidades;
                                            int cuantosLeRegalamos = cuantosPersonaLleva * promocion.Lleve_Y_Unidades;
                                            int iExisteCaminoArriba = 1;


                                            if (!IsInFactura(codigoCaminoTemporal, "C"))
                                            {
                                                AddProducto_desde_promocion(ugrFila, codigoCaminoTemporal, cuantosLeRegalamos, "C", 0, 0);
                                            }
                                            else
                                            {
                                                IncrementarCantidadFactura(((string)(ugrFila.Cells["codigoproducto"].Value)).ToString().Trim(),
                                                Convert.ToInt32(ugrFila.Cells["cantidad"].Value),
                                                codigoCaminoTemporal, cuantosPersonaLleva, "C", 0, 0);
                                            }

                                            if (iExisteCaminoArriba != 0)
                                            {
                                                ugrFila.Cells["tipo"].Value = "C";
                                            }
                                        }
                                        break;

                                }
                            }
                        }
                    }
                    else
                    {
                        // These rows follow the same credit and special discount rules as the
                        // branch-wide path. The one difference is that Detallista billing without
                        // a credit account sets only the flags and does not reapply the client
                        // rule.
                        if (!cdDetalle.Producto.EsEspecial)
                        {

                            object[] datos = new object[] { 0.0, TiposDescuentos.Ninguno };
                            datos = DevuelveDescuentoEspeciales(cdDetalle.Producto.CodigoProducto.Trim(), sCuentaCredito, tTipoFacturacion, cdDetalle);

                            // La validación del precio y descuento de producto que no es especial se hace
                            // siempre y cuando no sea una transacción de cuenta de crédito, ya que los
                            // precios y descuentos de estas tienen configuraciones especiales.

                            if (sCuentaCredito != "")
                            {
                                if (((TiposDescuentos)datos[1]) == TiposDescuentos.DescuentoObligatorio)
                                {
                                    if (((decimal)datos[0]) > 0)
                                    {
                                        // Example: price 40.00 with a mandatory 5 gives 2.00 and
                                        // records 5.
                                        cdDetalle.Descuento = cdDetalle.PrecioVenta * ((decimal)datos[0] / 100);

                                        tPorcentajeDescuentoObligatorio = (decimal)datos[0];

                                        bHabilitarPrecio = true;
                                        bHabilitarDescuento = false;
                                    }


                                }
                                else if (((TiposDescuentos)datos[1]) == TiposDescuentos.DescuentoClienteCredito)
                                {
                                    if (((decimal)datos[0]) > 0)
                                    {
                                        cdDetalle.Descuento = cdDetalle.PrecioVenta * ((decimal)datos[0] / 100);

                                        tPorcentajeDescuentoObligatorio = 0;

                                        bHabilitarPrecio = false;
                                        bHabilitarDescuento = false;
                                    }
                                }
                                else
                                {
                                    bHabilitarPrecio = true;
                                    bHabilitarDescuento = true;
                                }
                            }
                            else
                            {
                                if (((TiposDescuentos)datos[1]) == TiposDescuentos.DescuentoClienteCredito)
                                {
                                    if (((decimal)datos[0]) > 0)
                                    {
                                        cdDetalle.Descuento = cdDetalle.PrecioVenta *
                                                              ((decimal)datos[0] / 100);

                                        tPorcentajeDescuentoObligatorio = 0;

                                        bHabilitarPrecio = false;
                                        bHabilitarDescuento = false;
                                    }
                                }
                                else if (tTipoFacturacion == TipoFacturacion.Detallista)
                                {
                                    bHabilitarPrecio = true;
                                    bHabilitarDescuento = false;
                                }
                                else
                                {
                                    bHabilitarPrecio = true;
                                    bHabilitarDescuento = true;
                                }
                            }
                        }
                        else
                        {
                            // Special products get a zero discount and an editable price here too.
                            bHabilitarPrecio = true;
                            bHabilitarDescuento = false;

                            cdDetalle.Descuento = 0;
                        }
                    }
                }   //CIERRE DEL ELSE SI HAY PROMOCION PARA TODOS

                // Queda validado el descuento del producto
                // Además se le asigna al producto el precio normal
                try
                {
                    // The catalogue price replaces PrecioVentaOriginal in all three branches,
                    // including values set by COSTO or OFERTA promotions, and it is the fallback
                    // for price validation below. The formula is picked by the row's validator
                    // billing type: Detallista, Flota, or anything else as wholesale. iCache.Get
                    // receives true here and false in the validation calls.
                    if (tipofacturacion == TipoFacturacion.Detallista)
                    {
                        cdDetalle.PrecioVentaOriginal =
                            cdDetalle.Producto.CalcularPrecio(
                                iCache.Get(cdDetalle.Producto.CodigoProducto, true),
                                ref bCambioValorGrid, CodigoTipoPrecio, mcCambio.Base.CodigoMoneda);
                        // Products flagged as in offer get a discount computed from the grid's
                        // precioventa, overriding any promotion or credit discount chosen before.
                        // Payment types outside the listed cases leave Oferta false and the
                        // discount unchanged.
                        if (cdDetalle.Producto.Configuracion_Precio_de_Producto.Precio_esta_en_oferta)
                        {
                            switch (tPago)
                            {
                                case TiposPago.Efectivo:
                                case TiposPago.Cheque:
                                    cdDetalle.Oferta = true;
                                    // Cash and cheque payments also subtract the credit-card
                                    // retention percentage. Example: price 300.00, maximum 20 and
                                    // retention 5 give 300.00 × 0.15 = 45.00.
                                    cdDetalle.Descuento = Math.Round(Convert.ToDecimal(ugrFila.Cells["precioventa"].Value)
                                    * ((cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Maximo_Descuento_En_Oferta
                                        - cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Retencion_Tarjeta_Credito)
                                    / Convert.ToDecimal(100)), 2);
                                    break;
                                case TiposPago.TarjetaCredito:
                                    cdDetalle.Oferta = true;
                                    cdDetalle.Descuento = Math.Round(Convert.ToDecimal(ugrFila.Cells["precioventa"].Value)
                                    * ((cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Maximo_Descuento_En_Oferta
                                        - cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Retencion_Tarjeta_Credito)
                                    / Convert.ToDecimal(100)), 2);
                                    break;
                                case TiposPago.TarjetaExtraFinanciamiento:
                                    cdDetalle.Oferta = true;
                                    // Extra financing subtracts its own retention percentage
                                    // instead. Example: 300.00 with maximum 20 and retention 8
                                    // gives 300.00 × 0.12 = 36.00.
                                    cdDetalle.Descuento = Math.Round(Convert.ToDecimal(ugrFila.Cells["precioventa"].Value)
                                    * ((cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Maximo_Descuento_En_Oferta
                                        - cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Retencion_Tarjeta_Credito_ExtraFinanciamiento)
                                    / Convert.ToDecimal(100)), 2);
                                    break;
                            }
                        }
                    }
                    else if (tipofacturacion ==TipoFacturacion.Flota) //Precio SAE
                    {
                        // Flota billing uses CalcularPrecioFlota with the same arguments.
                        cdDetalle.PrecioVentaOriginal =
                            cdDetalle.Producto.CalcularPrecioFlota(
                                iCache.Get(cdDetalle.Producto.CodigoProducto, true),
                                ref bCambioValorGrid, CodigoTipoPrecio, mcCambio.Base.CodigoMoneda);
                    }
                    else//Factura.PrecioMayorista
                    {
                        // Any billing type other than Detallista and Flota uses the wholesale
                        // formula.
                        cdDetalle.PrecioVentaOriginal =
                            cdDetalle.Producto.CalcularPrecioMayorista(
                                iCache.Get(cdDetalle.Producto.CodigoProducto, true),
                                ref bCambioValorGrid, CodigoTipoPrecio, mcCambio.Base.CodigoMoneda);

                    }
                }
                catch (GalnelinException e)
                {
                    // Same early exit as the product lookup: rows already processed stay updated
                    // and the method stops.
                    AlertasSistema.Error("No se pudo recuperar el inventario. "
                                            + "Favor cierre la ventana y vuelva a intentar la operación."
                                            + e.Message);
                    return;
                }

                // An offer reverses the usual lock. The price is fixed and the cashier may edit
                // the discount, which overrides any flags set by promotions or credit discounts.
                // Oferta is reset at the start of each row, so this only applies to rows whose own
                // product is on offer.
                if (cdDetalle.Oferta)
                {
                    // Si es en oferta, el precio queda bloqueado
                    bHabilitarDescuento = true;
                    bHabilitarPrecio = false;
                }

                // This is the fallback price used when the price is locked or fails validation. An
                // in-offer row has its price locked, so when no promotion object is set, its
                // PrecioVenta is reset to this value below.
                decimal tmpPrecio = cdDetalle.PrecioVentaOriginal;

                // Validation runs only for rows without a promotion object. Rows with one keep
                // their grid or promotional price and discount unchecked.
                if (ugrFila.Cells["objeto_promocion"].Value == null || ugrFila.Cells["objeto_promocion"].Value == DBNull.Value)
                {
                    // Validación del precio normal
                    if (!cdDetalle.Producto.EsEspecial)
                    {
                        // Editable prices go through ValidarPrecio with the user and branch, and a
                        // rejected price falls back to the computed original. Locked prices, such
                        // as credit-client or in-offer rows, are set to it directly. Special
                        // products keep the grid price.
                        if (bHabilitarPrecio)
                        {
                            if (!vValidacion.ValidarPrecio(cdDetalle,iCache.Get(cdDetalle.Producto.CodigoProducto, false), 
                            CodigoTipoPrecio, mcCambio.Base.CodigoMoneda, UserActual,soSucursal.NumSucursal))
                            {
                                cdDetalle.PrecioVenta = tmpPrecio;
                            }
                        }
                        else
                        {
                            cdDetalle.PrecioVenta = tmpPrecio;
                        }
                    }

                    // Validación de Descuento
                    if (!cdDetalle.Producto.EsEspecial && cdDetalle.Descuento >= 0
                                && !vValidacion.ValidarDescuento(cdDetalle, 
                                iCache.Get(cdDetalle.Producto.CodigoProducto, false), CodigoTipoPrecio,
                                cdDetalle.Descuento, UserActual, soSucursal.NumSucursal,ClienteExperto,ClienteExclusivo))
                    {
                        // Reached only for non-special products with a non-negative discount that
                        // ValidarDescuento rejects. The && chain skips the validator for special
                        // products and for negative discounts, which pass through unchanged. The
                        // rejected discount is cleared and the field unlocked so another can be
                        // entered.
                        cdDetalle.Descuento = 0;
                        bHabilitarDescuento = true;
                    }
                }

                // Pausing these two events keeps the programmatic writes below from raising the
                // grid's cell-change and list-close handlers. They are re-enabled once the five
                // cells are written.
                grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.CellChange, false);
                grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.AfterCellListCloseUp, false);

                // These writes carry the row's final state: the price and discount left by the
                // passes above, the flags rather than any earlier permitir_* values, and the
                // mandatory percentage.
                ugrFila.Cells["precioventa"].Value = cdDetalle.PrecioVenta;
                ugrFila.Cells["descuento"].Value = cdDetalle.Descuento;
                ugrFila.Cells["permitir_cambio_precio"].Value = bHabilitarPrecio;
                ugrFila.Cells["permitir_cambio_descuento"].Value = bHabilitarDescuento;
                ugrFila.Cells["porcentaje_descuento_obligatorio"].Value = tPorcentajeDescuentoObligatorio;

                grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.CellChange, true);
                grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.AfterCellListCloseUp, true);

                // Commits the row's pending cell edits before the next row is processed.
                ugrFila.Update();

            }
        }
        #endregion "Procedimientos"
    }
}
