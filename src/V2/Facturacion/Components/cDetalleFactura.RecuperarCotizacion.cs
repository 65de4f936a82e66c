/*
 * Loads a saved quote into the invoice detail grid, adding one new row per quote line and
 * rebuilding each line's price, discount, edit permissions and promotions from current product,
 * inventory and promotion data. Each line is pushed into the shared cdDetalle model and into its
 * grid row, then run through promotions: a first pass for promotions enabled for all clients and a
 * second pass for loyalty customers on retail invoicing. Lines with no promotion then get the
 * mandatory or credit-client discount from DevuelveDescuentoEspeciales and are checked by the
 * product's price and discount validators. Grid events are switched off around most cell writes so
 * the grid's own handlers do not recompute values while a row is half built. After all lines are
 * added, every row in the grid is colored by price type, totalled and committed, and the grid is
 * left in edit mode on its last row. The RecuperandoCotizacion flag stays true for the whole run
 * so other code can tell a quote is being loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Galnelin.Core;
using System.Data.Common;
using Devart.Data.PostgreSql;
using SistemaLealtad.Clases;
using static Galnelin.Core.Tools;
using Galnelin.Core.Cache;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using System.Web;
using Galnelin.Bodega.V2.Facturacion.Dialogs;
using System.Linq;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public partial class cDetalleFactura : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Needs pscConnection usable and soSucursal set, and expects grid band 0 to have every
        /// column named below. Returns nothing: the result is the new grid rows, the advanced
        /// iNumeroTransaccion counter, the replaced cdDetalle and ListaProductoEnPromocion fields,
        /// and the recomputed totals.
        /// </summary>
        public void RecuperarCotizacion(Galnelin.Core.Cotizacion dCotizacion)
        {
            // This is cleared only at the very end of the method, so if any step below throws, the
            // flag stays true.
            RecuperandoCotizacion = true;
            // Passed by ref to CalcularPrecio for every line and never reset between lines, so it
            // holds whatever the last call left in it.
            bool existeEnInventario = false;
            Infragistics.Win.UltraWinGrid.UltraGridRow oRowActivo;
            var mValidacionFacturacion = GetValidarFacturacion();
            // Returns one scalar, the description for a quote line, keyed by quote number, branch,
            // transaction number and product code. A new command is built from this text for each
            // line.
            string sqlpromo = @"SELECT * from funciones.descripcion_producto_sp(:numerocotizacion, :sucursal, :numerotransaccion, :codigoproducto)";
            // The product cache is created on the first call and reused by later calls and lines.
            if (pCache == null)
            {
                pCache = new Galnelin.Core.Cache.ProductosCache(pscConnection);
            }
            // The inventory cache is bound to the current branch when it is created, so later Get
            // calls read stock for that branch only.
            if (iCache == null)
            {
                iCache = new InventariosCache(pscConnection, soSucursal.NumSucursal);
            }
            //se hace para que se borre el registro grande en blanco.
            if (grdDetalle.Rows.Count > 0)
            {
                // CancelUpdate discards the pending edits of the trailing row before new rows are
                // appended below it.
                grdDetalle.Rows[grdDetalle.Rows.Count - 1].CancelUpdate();
            }
            // i captures the line count once and j walks the lines in quote order. With an empty
            // Detalle no rows are added, but the final pass over the grid, the totals and the
            // edit-mode steps still run.
            for (int i = dCotizacion.Detalle.Count, j = 0; j < i; j++)
            {
                // Each element of Detalle must be a CotizacionDetalle, or the cast throws.
                CotizacionDetalle oDetalleCotizacion = (CotizacionDetalle)dCotizacion.Detalle[j];
                // This validator is specific to the line's product. Its TipoFacturacion fills
                // tipoprecioacordado, and its ValidarPrecio and ValidarDescuento checks run at the
                // end of the line.
                var mValidacionFacturacionAux = GetValidarFacturacion(oDetalleCotizacion.Producto.CodigoProducto.Trim());
                // BeforeDataFilled is disabled only around AddNew and re-enabled right after, so
                // the add does not fire that handler.
                grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.BeforeDataFilled,
                    false);
                oRowActivo = grdDetalle.DisplayLayout.Bands[0].AddNew();
                grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.BeforeDataFilled, true);
                // cdDetalle is a shared field that is replaced for each line. From here on it is
                // the model that promotions, discounts and the validators read and write for the
                // current row.
                cdDetalle = new Galnelin.Core.CotizacionDetalle(pscConnection);
                Producto oProducto;
                // Starting edit permissions: price is always editable, and discount is editable
                // only for exclusive or expert loyalty customers. The promotion and discount
                // branches below overwrite both flags.
                if (ClienteExclusivo > 0 || ClienteExperto > 0)
                {
                    oRowActivo.Cells["permitir_cambio_precio"].Value = true;
                    oRowActivo.Cells["permitir_cambio_descuento"].Value = true;
                }
                else
                {
                    oRowActivo.Cells["permitir_cambio_precio"].Value = true;
                    oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                }

                oProducto = new Galnelin.Core.Producto(pscConnection);
                oProducto.RecuperarRegistro(oDetalleCotizacion.Producto.CodigoProducto.Trim());
                #region getdescripcion
                // The command is only built here. It is executed when the product passes the check
                // before the description is written.
                PgSqlCommand promo = new PgSqlCommand(sqlpromo, pscConnection);
                promo.Parameters.Add("numerocotizacion", PgSqlType.VarChar).Value = oDetalleCotizacion.NumeroCotizacion;
                promo.Parameters.Add("sucursal", PgSqlType.Char).Value = soSucursal.NumSucursal;
                promo.Parameters.Add("numerotransaccion", PgSqlType.Integer).Value = oDetalleCotizacion.NumeroTransaccion;
                // The product code is sent untrimmed here, while every other lookup in this loop
                // trims it.
                promo.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = oDetalleCotizacion.Producto.CodigoProducto;
                #endregion getdescripcion

                // Post-increment: the row takes the counter's current value and the counter moves
                // on. With the counter at 5, three lines get 5, 6 and 7, and the counter ends at
                // 8.
                oRowActivo.Cells["numerotransaccion"].Value = cdDetalle.NumeroTransaccion = iNumeroTransaccion++;
                // Quote number and branch come from the quote header, not from the line, so every
                // new row shares them.
                oRowActivo.Cells["numerocotizacion"].Value = cdDetalle.NumeroCotizacion = dCotizacion.NumeroCotizacion;
                oRowActivo.Cells["sucursal"].Value = cdDetalle.Sucursal = dCotizacion.Sucursal;
                cdDetalle.Producto = oProducto;
                oRowActivo.Cells["codigoproducto"].Value = oProducto.CodigoProducto;
                cdDetalle.Producto = oProducto;
                // Only products that were found and are not disabled get a description, quantity,
                // price, promotions and validation.
                if (oProducto.Recuperado && !oProducto.ProductoInhabilitado)
                {
                    oRowActivo.Cells["descripcion"].Value = Convert.ToString(promo.ExecuteScalar());
                    oRowActivo.Cells["cantidad"].Value = cdDetalle.Cantidad = Convert.ToInt32(oDetalleCotizacion.Cantidad);
                    // The current price is computed from the product's inventory cache entry, the
                    // active price type and the base currency. It becomes PrecioVentaOriginal, the
                    // value used when the quoted price is rejected.
                    cdDetalle.PrecioVentaOriginal = oProducto.CalcularPrecio(iCache.Get(oDetalleCotizacion.Producto.CodigoProducto.Trim(), true), ref existeEnInventario,
                        codigotipoprecio, mcCambio.Base.CodigoMoneda);
                    // Events are off while price and discount are written, so cell-change handlers
                    // do not recalculate the row halfway through.
                    grdDetalle.EventManager.AllEventsEnabled = false;
                    // The quoted price is kept only when it is not below the current price. With a
                    // current price of 120 and a quoted 100, the row takes 120 with discount 0.
                    // With a current 90 and a quoted 100, it keeps 100 and the quoted discount.
                    if (cdDetalle.PrecioVentaOriginal > Convert.ToDecimal(oDetalleCotizacion.PrecioVenta))
                    {
                        oRowActivo.Cells["precioventa"].Value = cdDetalle.PrecioVenta = cdDetalle.PrecioVentaOriginal;
                        oRowActivo.Cells["descuento"].Value = cdDetalle.Descuento = 0;
                    }
                    else
                    {
                        oRowActivo.Cells["precioventa"].Value = cdDetalle.PrecioVenta = Convert.ToDecimal(oDetalleCotizacion.PrecioVenta);
                        if (ClienteExclusivo == 0 && ClienteExperto == 0 && tTipoFacturacion == TipoFacturacion.Detallista)
                        {
                            oRowActivo.Cells["descuento"].Value = cdDetalle.Descuento = 0;
                        }
                        // When the quoted price is kept, the row also takes the discount stored on
                        // the quote line.
                        oRowActivo.Cells["descuento"].Value = cdDetalle.Descuento = Convert.ToDecimal(oDetalleCotizacion.Descuento);
                    }

                    grdDetalle.EventManager.AllEventsEnabled = true;
                    // Stock is read again from the same cache entry used for pricing and shown in
                    // the inventory column.
                    oRowActivo.Cells["inventario"].Value = iCache.Get(oDetalleCotizacion.Producto.CodigoProducto.Trim(), true).Cantidad;
                    // The int value of the line validator's price type is stored here. The final
                    // pass unboxes it back to TipoFacturacion to pick the price cell color.
                    oRowActivo.Cells["tipoprecioacordado"].Value = (int)mValidacionFacturacionAux.ValidacionesFacturacion.TipoFacturacion;
                    // Reset to 0 for every line. Only the mandatory-discount branches further down
                    // put a percentage here.
                    oRowActivo.Cells["porcentaje_descuento_obligatorio"].Value = 0;
                    Promocion oPromocionProductoEnAlgunBolson = new Promocion(pscConnection);
                    // Chooses where objeto_promocion comes from. When the branch has promotions
                    // enabled for all clients, liquidation promotions are checked first; otherwise
                    // only loyalty customers get a lookup.
                    if (oPromocionProductoEnAlgunBolson.HayPromoHabAplicaTodosLosClientes(soSucursal.NumSucursal))
                    {
                        if (oPromocionProductoEnAlgunBolson.ProductoEstaEnAlgunaPromocionDeLiquidacion(oDetalleCotizacion.Producto.CodigoProducto.Trim(), soSucursal.NumSucursal))
                        {
                            //Existe al menos una promocion activa de tipo LIQUIDACION, que este asociado a ese producto
                            int iClienteExclusivoLealtad = 0;
                            // Picks the customer that scopes the promotion list. An exclusive
                            // customer wins over an expert one, and with neither the list is built
                            // for the branch alone. ListaProductoEnPromocion is a field, so this
                            // list is also what later lines and calls use in branches that do not
                            // rebuild it.
                            if (ClienteExclusivo > 0)
                            {
                                iClienteExclusivoLealtad = ClienteExclusivo;
                                ListaProductoEnPromocion = new BolsonProductoEnPromocion(pscConnection, soSucursal.NumSucursal, ClienteExclusivo);
                            }
                            else if (ClienteExperto > 0)
                            {
                                ListaProductoEnPromocion = new BolsonProductoEnPromocion(pscConnection, soSucursal.NumSucursal, ClienteExperto);
                                iClienteExclusivoLealtad = ClienteExperto;
                            }
                            else
                            {
                                ListaProductoEnPromocion = new BolsonProductoEnPromocion(pscConnection, soSucursal.NumSucursal);
                            }
                            // iClienteExclusivoLealtad is 0 when there is no loyalty customer. A
                            // non-null result is a ProductoConfiguracionPromocion stored in the
                            // row for the promotion passes below.
                            var oPromocionPoductoGeneral = ListaProductoEnPromocion.ProductoTienePromocion(oDetalleCotizacion.Producto.CodigoProducto.Trim(), iClienteExclusivoLealtad, soSucursal.NumSucursal);
                            if (oPromocionPoductoGeneral != null)
                            {
                                oRowActivo.Cells["objeto_promocion"].Value = oPromocionPoductoGeneral;
                            }
                            else if ((ClienteExclusivo > 0) || (ClienteExperto > 0))
                            {//si tiene que tomar en cuenta a este cliente:
                                int iClienteExclusivoLealtadFiltro = 0;
                                if (ClienteExclusivo > 0)
                                {
                                    iClienteExclusivoLealtadFiltro = ClienteExclusivo;
                                }
                                else if (ClienteExperto > 0)
                                {
                                    iClienteExclusivoLealtadFiltro = ClienteExperto;
                                }
                                //El producto no tiene promocion para sin tarjeta ni para tarjeta general, se va a hacer la segunda pregunta:
                                var oPromocionPoductoClienteExclusivo = ListaProductoEnPromocion.ProductoTienePromocion(oDetalleCotizacion.Producto.CodigoProducto.Trim(), iClienteExclusivoLealtadFiltro, soSucursal.NumSucursal);
                                // When this lookup also finds nothing, DBNull marks the row as
                                // having no promotion, which the checks below treat the same as
                                // null.
                                if (oPromocionPoductoClienteExclusivo != null)
                                {
                                    oRowActivo.Cells["objeto_promocion"].Value = oPromocionPoductoClienteExclusivo;
                                }
                                else
                                {
                                    oRowActivo.Cells["objeto_promocion"].Value = System.DBNull.Value;
                                }
                            }
                            else
                            {
                                oRowActivo.Cells["objeto_promocion"].Value = System.DBNull.Value;
                            }
                        }
                        else if ((ClienteExclusivo > 0) || (ClienteExperto > 0))
                        {//si tiene que tomar en cuenta a este cliente:
                            int iClienteExclusivoLealtadFiltro = 0;
                            if (ClienteExclusivo > 0)
                            {
                                iClienteExclusivoLealtadFiltro = ClienteExclusivo;
                            }
                            else if (ClienteExperto > 0)
                            {
                                iClienteExclusivoLealtadFiltro = ClienteExperto;
                            }
                            // Searched with the exclusive customer if set, otherwise the expert
                            // one.
                            var oPromocionPoductoClienteExclusivo = ListaProductoEnPromocion.ProductoTienePromocion(oDetalleCotizacion.Producto.CodigoProducto.Trim(), iClienteExclusivoLealtadFiltro, soSucursal.NumSucursal);
                            if (oPromocionPoductoClienteExclusivo != null)
                            {
                                oRowActivo.Cells["objeto_promocion"].Value = oPromocionPoductoClienteExclusivo;
                            }
                            else
                            {
                                oRowActivo.Cells["objeto_promocion"].Value = System.DBNull.Value;
                            }
                        }
                        else
                        {
                            oRowActivo.Cells["objeto_promocion"].Value = System.DBNull.Value;
                        }
                    }
                    else
                    {
                        // No promotions for all clients are enabled at the branch. Loyalty
                        // customers are looked up with the iClienteExclusivo field and the list as
                        // it stands; everyone else gets DBNull.
                        if ((ClienteExclusivo > 0) || (ClienteExperto > 0))
                        {//si tiene que tomar en cuenta a este cliente:
                            var oPromocionPoductoClienteExclusivo = ListaProductoEnPromocion.ProductoTienePromocion(oRowActivo.Cells["codigoproducto"].Value.ToString().Trim(), iClienteExclusivo, soSucursal.NumSucursal);
                            if (oPromocionPoductoClienteExclusivo != null)
                            {
                                oRowActivo.Cells["objeto_promocion"].Value = oPromocionPoductoClienteExclusivo;
                            }
                            else
                            {
                                oRowActivo.Cells["objeto_promocion"].Value = System.DBNull.Value;
                            }
                        }
                        else
                        {
                            oRowActivo.Cells["objeto_promocion"].Value = System.DBNull.Value;
                        }
                    }
                    BolsonProductoEnPromocion.ProductoConfiguracionPromocion oProductoTienePromocionSinTarjeta;
                    // Only a visual marker: when the list without card is set and the product has
                    // at least one associated promotion there, the sale-unit cell turns orange.
                    // Price and discount are untouched.
                    if (ListaProductoEnPromocionGeneralSinTarjeta != null)
                    {//se ocupa solo para punto
                        oProductoTienePromocionSinTarjeta = ListaProductoEnPromocionGeneralSinTarjeta.ProductoTienePromocion(oRowActivo.Cells["codigoproducto"].Value.ToString().Trim());
                        if (oProductoTienePromocionSinTarjeta != null && oProductoTienePromocionSinTarjeta.PromocionesAsociadas.Count > 0)
                        {//ADVERTENCIA, SOLO LO USA PUNTO PARA PODER VER QUE EXISTE ESTE CASO Y HACER LO MISMO QUE EN CARWASH
                            oRowActivo.Cells["unidadventa"].Appearance.BackColor = System.Drawing.Color.Orange;
                        }
                    }
                    // bProductoEstaEnPromocion turns true as soon as any promotion is walked, and
                    // it skips the special-discount and validation steps below. encontro marks
                    // that the first pass applied a promotion, which skips the loyalty second
                    // pass.
                    bool bProductoEstaEnPromocion = false;
                    bool encontro = false;
                    Promocion oPromocionPruebaActiva = new Promocion(pscConnection);
                    // objeto_promocion holds a ProductoConfiguracionPromocion or DBNull. The cast
                    // further down relies on the null and DBNull checks made here.
                    if ((oRowActivo.Cells["objeto_promocion"].Value != null) && (oRowActivo.Cells["objeto_promocion"].Value != System.DBNull.Value))
                    {
                        if (oPromocionPruebaActiva.HayPromoHabAplicaTodosLosClientes(soSucursal.NumSucursal))
                        {
                            // Every associated promotion is applied in list order, each on the row
                            // as the previous one left it. For example, an offer that follows a
                            // liquidation takes its percentage off the liquidation price, not the
                            // quoted one.
                            foreach (Promocion oPromocion in ((BolsonProductoEnPromocion.ProductoConfiguracionPromocion)oRowActivo.Cells["objeto_promocion"].Value).PromocionesAsociadas)
                            {
                                bProductoEstaEnPromocion = true;
                                switch (oPromocion.Tipo_Promocion)
                                {
                                    // Liquidation ignores the sale price and rebuilds it from cost
                                    // plus a margin, rounded to 2 places: cost 80 with 25% gives
                                    // 80 × 1.25 = 100.00. A null cost converts to 0, and a DBNull
                                    // cost makes Convert.ToDecimal throw.
                                    case Promocion.Tipo_Promocion_Enum.Liquidacion:
                                        //cambiar precio de venta, sumandole el x % que dice la liquidacion, sobre el costo: 
                                        PgSqlCommand command_costo = new PgSqlCommand("select * from autorizaciones_precio.sp_devuelve_precio_costo_producto ( :codigoproducto, :sucursal )", pscConnection);
                                        command_costo.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = oRowActivo.Cells["codigoproducto"].Value.ToString().Trim();
                                        command_costo.Parameters.Add("sucursal", PgSqlType.VarChar).Value = soSucursal.NumSucursal;
                                        decimal precio_costo_liquidacion = Math.Round(((Convert.ToDecimal(command_costo.ExecuteScalar())) *
                                                (1 + Convert.ToDecimal(oPromocion.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion) / Convert.ToDecimal(100))),2);
                                        grdDetalle.EventManager.AllEventsEnabled = false;
                                        oRowActivo.Cells["precioventa"].Value = precio_costo_liquidacion;
                                        // A liquidation price locks both price and discount
                                        // editing for the row.
                                        oRowActivo.Cells["permitir_cambio_precio"].Value = false;
                                        oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                                        grdDetalle.EventManager.AllEventsEnabled = true;
                                        // Both model prices take the promotion price, so the row's
                                        // reference price is now the liquidation price.
                                        cdDetalle.PrecioVenta = Convert.ToDecimal(oRowActivo.Cells["precioventa"].Value);
                                        cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(oRowActivo.Cells["precioventa"].Value);
                                        // SkyBlue marks a first-pass liquidation price. The final
                                        // loop leaves SkyBlue cells alone instead of coloring them
                                        // by price type.
                                        oRowActivo.Cells["precioventa"].Appearance.BackColor = Color.SkyBlue;
                                        grdDetalle.Rows[oRowActivo.Cells["precioventa"].Row.Index].Cells["precioventa"].Appearance.BackColor = Color.SkyBlue;
                                        encontro = true;
                                        break;
                                    case Promocion.Tipo_Promocion_Enum.Oferta:
                                        // Offer takes a rounded percentage off the current cell
                                        // price: 100 with 15% gives 100 − 15.00 = 85.00. The
                                        // variable declared under the liquidation case is reused
                                        // to hold the result, since switch sections share one
                                        // scope.
                                        decimal precio_venta_actual_oferta = Convert.ToDecimal(oRowActivo.Cells["precioventa"].Value);
                                        precio_costo_liquidacion = precio_venta_actual_oferta - Math.Round(precio_venta_actual_oferta * (Convert.ToDecimal(oPromocion.Porcentaje_Sobre_Precio_En_Oferta) / Convert.ToDecimal(100)), 2);
                                        grdDetalle.EventManager.AllEventsEnabled = false;
                                        oRowActivo.Cells["precioventa"].Value = precio_costo_liquidacion;
                                        oRowActivo.Cells["permitir_cambio_precio"].Value = false;
                                        oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                                        grdDetalle.EventManager.AllEventsEnabled = true;
                                        cdDetalle.PrecioVenta = Convert.ToDecimal(oRowActivo.Cells["precioventa"].Value);
                                        cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(oRowActivo.Cells["precioventa"].Value);
                                        encontro = true;
                                        break;
                                    case Promocion.Tipo_Promocion_Enum.Tarjeta_Descuento:
                                        //descontar de la columna descuento la promocion descuento aplicando %
                                        decimal precio_venta_actual_descuento = Convert.ToDecimal(oRowActivo.Cells["precioventa"].Value);
                                        // Card-discount promotions change the discount amount, not
                                        // the price. porcentaje_retencion stays 0 unless the
                                        // payment is by card and the promotion is not valid for
                                        // any payment form.
                                        decimal porcentaje_retencion = 0;
                                        decimal descuento_promocion = 0;
                                        switch (tPago)
                                        {
                                            case TiposPago.TarjetaCredito:
                                            case TiposPago.TarjetaDebito:
                                                if (!oPromocion.AplicaACualquierFormaDePago)
                                                {
                                                    porcentaje_retencion = ObtenerPorcentajeRetencionTarjetaCredito(oRowActivo.Cells["codigoproducto"].Value.ToString(), tPago);
                                                }
                                                // The retention is subtracted from the promotion
                                                // percentage, and the rate is rounded to 2 places
                                                // before it multiplies the price. With 10% − 3.5% =
                                                // 6.5%, the rate 0.065 rounds to 0.06 (round half to
                                                // even), so a price of 200 gives 12.00. When the
                                                // retention is equal or larger, the discount is 0.
                                                if (Convert.ToDecimal(oPromocion.Porcentaje_Descuento_Promocion_Por_Descuento) > porcentaje_retencion)
                                                {
                                                    descuento_promocion = Math.Round(precio_venta_actual_descuento * 
                                                        Math.Round(Convert.ToDecimal(oPromocion.Porcentaje_Descuento_Promocion_Por_Descuento - porcentaje_retencion) / Convert.ToDecimal(100),2),2);
                                                }
                                                else
                                                {
                                                    descuento_promocion = 0;
                                                }
                                                break;
                                            default:
                                                // Non-card payments get the full percentage: 10% on
                                                // 200 gives 0.10 × 200 = 20.00.
                                                descuento_promocion = Math.Round(precio_venta_actual_descuento * Math.Round(Convert.ToDecimal(oPromocion.Porcentaje_Descuento_Promocion_Por_Descuento) / Convert.ToDecimal(100),2), 2);
                                                break;
                                        }//porcentaje_retencion
                                        grdDetalle.EventManager.AllEventsEnabled = false;
                                        // Under a card discount the price stays editable but the
                                        // discount is locked, so the computed amount cannot be
                                        // overwritten by hand.
                                        oRowActivo.Cells["permitir_cambio_precio"].Value = true;
                                        oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                                        cdDetalle.Descuento = descuento_promocion;
                                        oRowActivo.Cells["descuento"].Value = cdDetalle.Descuento;
                                        encontro = true;
                                        grdDetalle.EventManager.AllEventsEnabled = true;
                                        break;
                                    case Promocion.Tipo_Promocion_Enum.Producto_Gratis:


                                        grdDetalle.EventManager.AllEventsEnabled = false;
                                        // A free-product promotion locks price and discount on the
                                        // row that triggers it.
                                        oRowActivo.Cells["permitir_cambio_precio"].Value = false;
                                        oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                                        grdDetalle.EventManager.AllEventsEnabled = true;

                                        // The gift is the same product unless the promotion names
                                        // a different, non-empty product code.
                                        string CodigoProductoObsequio = oRowActivo.Cells["codigoproducto"].Value.ToString().Trim();
                                        if (oPromocion.CodigoProducto != null && oPromocion.CodigoProducto != "")
                                        {
                                            CodigoProductoObsequio = oPromocion.CodigoProducto;
                                        }
                                        int cantidad_producto_base = Convert.ToInt32(oRowActivo.Cells["cantidad"].Value);
                                        if (cantidad_producto_base > 0)
                                        {
                                            // Integer division gives whole promotion sets: buying
                                            // 7 with buy-3-get-1 gives (7 / 3) × 1 = 2 free units.
                                            // If Compre_X_Unidades is 0 this throws
                                            // DivideByZeroException, and a quantity below X gives
                                            // 0, so no gift row is touched.
                                            int cantidad_producto_gratis = (cantidad_producto_base / oPromocion.Compre_X_Unidades) * oPromocion.Lleve_Y_Unidades;
                                            if (cantidad_producto_gratis > 0)
                                            {
                                                bool ExisteGratisPromocion = false;
                                                // Gift rows are found among the NoEdit rows whose
                                                // celda_padre refers to a row with the same Index as
                                                // the current one. Matching rows get their quantity
                                                // updated instead of a second gift row being added.
                                                for (int filasQueFalta = 0; filasQueFalta < grdDetalle.Rows.Count; filasQueFalta++)
                                                {
                                                    UltraGridRow fila_nueva_obsequio = grdDetalle.Rows[filasQueFalta];
                                                    if (fila_nueva_obsequio.Activation == Infragistics.Win.UltraWinGrid.Activation.NoEdit)
                                                    {
                                                        // The explicit cast needs celda_padre on every
                                                        // NoEdit row to hold an UltraGridRow or null; any
                                                        // other value throws.
                                                        Infragistics.Win.UltraWinGrid.UltraGridRow oRowPadre = (Infragistics.Win.UltraWinGrid.UltraGridRow)fila_nueva_obsequio.Cells["celda_padre"].Value;
                                                        if (oRowPadre != null && oRowPadre.Index == oRowActivo.Index)//si el padre es la fila con la que estoy trabajando
                                                        {
                                                            ExisteGratisPromocion = true;
                                                            grdDetalle.EventManager.AllEventsEnabled = false;
                                                            fila_nueva_obsequio.Cells["cantidad"].Value = cantidad_producto_gratis;
                                                            grdDetalle.EventManager.AllEventsEnabled = true;
                                                        }
                                                    }
                                                }
                                                // Only when no linked gift row was found does
                                                // AddProducto_desde_promocion create one for this
                                                // parent, with the computed quantity and the
                                                // remaining fixed arguments.
                                                if (!ExisteGratisPromocion)
                                                {
                                                    AddProducto_desde_promocion(oRowActivo, CodigoProductoObsequio, cantidad_producto_gratis, "C", 0, 0);
                                                }
                                            }
                                        }
                                        encontro = true;
                                        break;
                                }
                            }
                        }
                        else
                        {//que encontro, en caso que haya promoción con la que está en la fila pero no haya promo para todos los clientes, podría arrojar problemas
                            // A promotion object exists in the row, but without promotions for all
                            // clients nothing was applied, so the second pass below may still act
                            // on it.
                            encontro = false;
                        }
                    }
                    else
                    {
                        // No promotion stored for the row, so nothing was applied in the first
                        // pass.
                        encontro = false;
                    }

                    //Aqui va es pregunta para promo de tarjeta general...
                    if (encontro == false)// lo hace con el fin de no cambiar precio si encontro una promocion sin tarjeta
                    {
                        // The second pass runs only for exclusive or expert customers and only
                        // when TipoFacturacion is Detallista.
                        if ((ClienteExclusivo > 0) || (ClienteExperto > 0))
                        {//si tiene que tomar en cuenta a este cliente:                                                                                           
                            if (TipoFacturacion == TipoFacturacion.Detallista)
                            {//solo mueve los precios sin no es a credito
                                // The row must hold a promotion object, neither null nor DBNull,
                                // before it is walked again.
                                if (((oRowActivo.Cells["objeto_promocion"].Value != null) && (oRowActivo.Cells["objeto_promocion"].Value != System.DBNull.Value)) && (oRowActivo.Cells["objeto_promocion"].Value != "C"))
                                {//"C" solo aplica para el punto que consulta si es carwash
                                    // Same per-type rules as the first pass. Differences: encontro
                                    // is not set, and liquidation does not paint the cell SkyBlue,
                                    // so a second-pass liquidation price still gets its price-type
                                    // color in the final loop.
                                    foreach (Promocion oPromocion in ((BolsonProductoEnPromocion.ProductoConfiguracionPromocion)oRowActivo.Cells["objeto_promocion"].Value).PromocionesAsociadas)
                                    {
                                        bProductoEstaEnPromocion = true;
                                        switch (oPromocion.Tipo_Promocion)
                                        {
                                            // Cost plus the liquidation margin, rounded to 2
                                            // places, replaces the price: cost 40 with 50% gives
                                            // 60.00. Both model prices take the new value.
                                            case Promocion.Tipo_Promocion_Enum.Liquidacion:
                                                //cambiar precio de venta, sumandole el x % que dice la liquidacion, sobre el costo: 
                                                PgSqlCommand command_costo = new PgSqlCommand("select * from autorizaciones_precio.sp_devuelve_precio_costo_producto ( :codigoproducto, :sucursal )", pscConnection);
                                                command_costo.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = oRowActivo.Cells["codigoproducto"].Value.ToString().Trim();
                                                command_costo.Parameters.Add("sucursal", PgSqlType.VarChar).Value = soSucursal.NumSucursal;
                                                decimal precio_costo_liquidacion = Math.Round(((Convert.ToDecimal(command_costo.ExecuteScalar())) *
                                                        (1 + Convert.ToDecimal(oPromocion.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion) / Convert.ToDecimal(100))), 2);
                                                grdDetalle.EventManager.AllEventsEnabled = false;
                                                oRowActivo.Cells["precioventa"].Value = precio_costo_liquidacion;
                                                oRowActivo.Cells["permitir_cambio_precio"].Value = false;
                                                oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                                                grdDetalle.EventManager.AllEventsEnabled = true;
                                                cdDetalle.PrecioVenta = Convert.ToDecimal(oRowActivo.Cells["precioventa"].Value);
                                                cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(oRowActivo.Cells["precioventa"].Value);
                                                break;
                                            // The offer percentage is taken off the price the row
                                            // holds at this point, rounded to 2 places: 60 with
                                            // 10% gives 54.00.
                                            case Promocion.Tipo_Promocion_Enum.Oferta:
                                                decimal precio_venta_actual_oferta = Convert.ToDecimal(oRowActivo.Cells["precioventa"].Value);
                                                precio_costo_liquidacion = precio_venta_actual_oferta - Math.Round(precio_venta_actual_oferta * (Convert.ToDecimal(oPromocion.Porcentaje_Sobre_Precio_En_Oferta) / Convert.ToDecimal(100)), 2);
                                                grdDetalle.EventManager.AllEventsEnabled = false;
                                                oRowActivo.Cells["precioventa"].Value = precio_costo_liquidacion;
                                                oRowActivo.Cells["permitir_cambio_precio"].Value = false;
                                                oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                                                grdDetalle.EventManager.AllEventsEnabled = true;
                                                cdDetalle.PrecioVenta = Convert.ToDecimal(oRowActivo.Cells["precioventa"].Value);
                                                cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(oRowActivo.Cells["precioventa"].Value);
                                                break;
                                            case Promocion.Tipo_Promocion_Enum.Tarjeta_Descuento:
                                                //descontar de la columna descuento la promocion descuento aplicando %
                                                decimal precio_venta_actual_descuento = Convert.ToDecimal(oRowActivo.Cells["precioventa"].Value);
                                                // Same rule as the first pass: card payments
                                                // subtract retention unless the promotion is valid
                                                // for any payment form, and the discount is 0 when
                                                // the retention is not smaller than the promotion
                                                // percentage.
                                                decimal porcentaje_retencion = 0;
                                                decimal descuento_promocion = 0;
                                                switch (tPago)

                                                {
                                                    case TiposPago.TarjetaCredito:
                                                    case TiposPago.TarjetaDebito:
                                                        if (!oPromocion.AplicaACualquierFormaDePago)
                                                        {
                                                            porcentaje_retencion = ObtenerPorcentajeRetencionTarjetaCredito(oRowActivo.Cells["codigoproducto"].Value.ToString(), tPago);
                                                        }
                                                        if (Convert.ToDecimal(oPromocion.Porcentaje_Descuento_Promocion_Por_Descuento) > porcentaje_retencion)
                                                        {
                                                            descuento_promocion = Math.Round(precio_venta_actual_descuento *
                                                                Math.Round(Convert.ToDecimal(oPromocion.Porcentaje_Descuento_Promocion_Por_Descuento - porcentaje_retencion) / Convert.ToDecimal(100), 2), 2);
                                                        }
                                                        else
                                                        {
                                                            descuento_promocion = 0;
                                                        }
                                                        break;
                                                    default:
                                                        descuento_promocion = Math.Round(precio_venta_actual_descuento * Math.Round(Convert.ToDecimal(oPromocion.Porcentaje_Descuento_Promocion_Por_Descuento) / Convert.ToDecimal(100), 2), 2);
                                                        break;
                                                }//porcentaje_retencion
                                                grdDetalle.EventManager.AllEventsEnabled = false;
                                                // Price stays editable and discount is locked, the
                                                // same as the first-pass card discount.
                                                oRowActivo.Cells["permitir_cambio_precio"].Value = true;
                                                oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                                                cdDetalle.Descuento = descuento_promocion;
                                                oRowActivo.Cells["descuento"].Value = cdDetalle.Descuento;
                                                grdDetalle.EventManager.AllEventsEnabled = true;
                                                break;
                                            // Same gift handling as the first pass: lock the row,
                                            // compute whole sets by integer division, update an
                                            // existing linked gift row or ask for a new one.
                                            case Promocion.Tipo_Promocion_Enum.Producto_Gratis:
                                                grdDetalle.EventManager.AllEventsEnabled = false;
                                                oRowActivo.Cells["permitir_cambio_precio"].Value = false;
                                                oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                                                grdDetalle.EventManager.AllEventsEnabled = true;

                                                string CodigoProductoObsequio = oRowActivo.Cells["codigoproducto"].Value.ToString().Trim();
                                                if (oPromocion.CodigoProducto != null && oPromocion.CodigoProducto != "")
                                                {
                                                    CodigoProductoObsequio = oPromocion.CodigoProducto;
                                                }
                                                int cantidad_producto_base = Convert.ToInt32(oRowActivo.Cells["cantidad"].Value);
                                                if (cantidad_producto_base > 0)
                                                {
                                                    // With 10 units and buy-5-get-2 this gives (10 / 5)
                                                    // × 2 = 4 free units.
                                                    int cantidad_producto_gratis = (cantidad_producto_base / oPromocion.Compre_X_Unidades) * oPromocion.Lleve_Y_Unidades;
                                                    if (cantidad_producto_gratis > 0)
                                                    {
                                                        bool ExisteGratisPromocion = false;
                                                        for (int filasQueFalta = 0; filasQueFalta < grdDetalle.Rows.Count; filasQueFalta++)
                                                        {
                                                            UltraGridRow fila_nueva_obsequio = grdDetalle.Rows[filasQueFalta];
                                                            if (fila_nueva_obsequio.Activation == Infragistics.Win.UltraWinGrid.Activation.NoEdit)
                                                            {
                                                                Infragistics.Win.UltraWinGrid.UltraGridRow oRowPadre = (Infragistics.Win.UltraWinGrid.UltraGridRow)fila_nueva_obsequio.Cells["celda_padre"].Value;
                                                                if (oRowPadre != null && oRowPadre.Index == oRowActivo.Index)//si el padre es la fila con la que estoy trabajando
                                                                {
                                                                    ExisteGratisPromocion = true;
                                                                    grdDetalle.EventManager.AllEventsEnabled = false;
                                                                    fila_nueva_obsequio.Cells["cantidad"].Value = cantidad_producto_gratis;
                                                                    grdDetalle.EventManager.AllEventsEnabled = true;
                                                                }
                                                            }
                                                        }
                                                        if (!ExisteGratisPromocion)
                                                        {
                                                            AddProducto_desde_promocion(oRowActivo, CodigoProductoObsequio, cantidad_producto_gratis, "C", 0, 0);
                                                        }
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                }
                            }
                        }//fin si es crédito podemos liberar el precio.                       
                        // Rows with no promotion at all fall back to category or credit-client
                        // discounts. Special products skip those discounts and keep the price with
                        // a zero discount.
                        if (!bProductoEstaEnPromocion)
                        {
                            if (!cdDetalle.Producto.EsEspecial)
                            {
                                // DevuelveDescuentoEspeciales is expected to return a percentage
                                // as decimal at index 0 and a TiposDescuentos at index 1. The
                                // unboxing casts below throw if either has another type.
                                object[] PorceDescuento = new object[2];
                                PorceDescuento = DevuelveDescuentoEspeciales(cdDetalle.Producto.CodigoProducto.Trim(),
                                    sCuentaCredito,tTipoFacturacion,cdDetalle);

                                // Splits on whether a credit account is set. The mandatory and
                                // client-credit rules match in both halves; the no-account half
                                // also clears the discount of plain customers.
                                if (sCuentaCredito != "")
                                {
                                    // A mandatory discount is taken from the model's sale price
                                    // and not rounded: 150 with 8% gives 12. The percentage is
                                    // also stored in porcentaje_descuento_obligatorio.
                                    if ((TiposDescuentos)PorceDescuento[1] == TiposDescuentos.DescuentoObligatorio)
                                    {
                                        if ((decimal)PorceDescuento[0] > 0)
                                        {
                                            //la categoria es especial;
                                            oRowActivo.Cells["permitir_cambio_precio"].Value = true;
                                            // The row stays fully editable while the mandatory
                                            // discount and its percentage are written.
                                            oRowActivo.Cells["permitir_cambio_descuento"].Value = true;
                                            oRowActivo.Cells["descuento"].Value = cdDetalle.Descuento = (cdDetalle.PrecioVenta) * ((decimal)PorceDescuento[0] / 100);
                                            oRowActivo.Cells["porcentaje_descuento_obligatorio"].Value =
                                                (decimal)PorceDescuento[0];
                                        }
                                    }
                                    else if ((TiposDescuentos)PorceDescuento[1] == TiposDescuentos.DescuentoClienteCredito)
                                    {
                                        if ((decimal)PorceDescuento[0] > 0)
                                        {
                                            //Es un cliente especial
                                            oRowActivo.Cells["permitir_cambio_precio"].Value = true;
                                            // Here the discount is written to the cell only, not
                                            // to cdDetalle.Descuento. Both edit flags end false,
                                            // so the discount validation at the end of the loop is
                                            // skipped for this row.
                                            oRowActivo.Cells["permitir_cambio_descuento"].Value = true;
                                            oRowActivo.Cells["descuento"].Value = (cdDetalle.PrecioVenta) * ((decimal)PorceDescuento[0] / 100);
                                            oRowActivo.Cells["permitir_cambio_precio"].Value = false;
                                            oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                                        }
                                    }
                                    else
                                    {
                                        // Any other discount type leaves price and discount
                                        // editable, and the discount validator below will check
                                        // whatever discount the row holds.
                                        oRowActivo.Cells["permitir_cambio_precio"].Value = true;
                                        oRowActivo.Cells["permitir_cambio_descuento"].Value = true;
                                    }
                                }
                                else
                                {
                                    if ((TiposDescuentos)PorceDescuento[1] == TiposDescuentos.DescuentoObligatorio)
                                    {
                                        // With no credit account the mandatory discount works the
                                        // same way: 200 with 5% gives a discount of 10 and a
                                        // stored percentage of 5.
                                        if ((decimal)PorceDescuento[0] > 0)
                                        {
                                            oRowActivo.Cells["permitir_cambio_precio"].Value = true;
                                            oRowActivo.Cells["permitir_cambio_descuento"].Value = true;
                                            oRowActivo.Cells["descuento"].Value = cdDetalle.Descuento = (cdDetalle.PrecioVenta) * ((decimal)PorceDescuento[0] / 100);
                                            oRowActivo.Cells["porcentaje_descuento_obligatorio"].Value =
                                                (decimal)PorceDescuento[0];
                                        }
                                    }
                                    else if ((TiposDescuentos)PorceDescuento[1] == TiposDescuentos.DescuentoClienteCredito)
                                    {
                                        if ((decimal)PorceDescuento[0] > 0)
                                        {
                                            // The client-credit discount fills only the cell, and
                                            // both flags end false, so this row also skips the
                                            // discount validation.
                                            oRowActivo.Cells["permitir_cambio_descuento"].Value = true;
                                            oRowActivo.Cells["descuento"].Value = (cdDetalle.PrecioVenta) * ((decimal)PorceDescuento[0] / 100);
                                            oRowActivo.Cells["permitir_cambio_precio"].Value = false;
                                            oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                                        }
                                    }
                                    else
                                    {
                                        // Both flags start open. When the row holds no promotion,
                                        // plain customers are then narrowed below and loyalty
                                        // customers keep both open.
                                        oRowActivo.Cells["permitir_cambio_precio"].Value = true;
                                        oRowActivo.Cells["permitir_cambio_descuento"].Value = true;
                                        if ((oRowActivo.Cells["objeto_promocion"].Value == null) || (oRowActivo.Cells["objeto_promocion"].Value == System.DBNull.Value))
                                        {
                                            if ((ClienteExclusivo > 0) || (ClienteExperto > 0))
                                            {
                                                //las columnas de precio y descuento ya fueron estipuladas en el if anterior, esto sirve para que solo no hagan nada aqui
                                                //evitar desmadre
                                                oRowActivo.Cells["permitir_cambio_precio"].Value = true;
                                                // Loyalty customers keep the discount taken from the
                                                // quote and may still edit both fields.
                                                oRowActivo.Cells["permitir_cambio_descuento"].Value = true;
                                            }
                                            else
                                            {
                                                if (ClienteExclusivo == 0 && ClienteExperto == 0)
                                                {
                                                    // Plain customers lose the quote's discount in the
                                                    // cell, and the discount is locked. Because the flag
                                                    // ends false, the discount validation is skipped.
                                                    oRowActivo.Cells["descuento"].Value = 0;
                                                }
                                                oRowActivo.Cells["permitir_cambio_precio"].Value = true;
                                                oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                                            }
                                        }
                                    }//termina el if que pregunta por el tipo de descuento
                                }//pregunta del else del sCuentaCredito != ""
                            }
                            else
                            {
                                //El producto es especial, por lo que se quita el descuento y se mantiene el precio del detalle
                                oRowActivo.Cells["permitir_cambio_precio"].Value = true;
                                // Only the cell is cleared; cdDetalle.Descuento keeps the value
                                // set earlier, and the locked flag skips the discount validation.
                                oRowActivo.Cells["permitir_cambio_descuento"].Value = false;
                                oRowActivo.Cells["descuento"].Value = 0;
                            }//pregunta del else de la categoria especial
                        }//pregunta si el producto no esta en promocion

                    }// fin de pregunta si encontro per tarjeta clien
                    //revisaremos si el precio es el mismo...
                    decimal precio_original = cdDetalle.PrecioVentaOriginal;
                    // Reference price taken from the model: the current computed price, or the
                    // promotion price when a promotion replaced it. When the line validator
                    // rejects the price, the cell falls back to it. For example, a quoted 100 kept
                    // over a current 90 returns to 90 if rejected. Grid events are on here, so
                    // this write reaches the grid's handlers.
                    if (!bProductoEstaEnPromocion && !cdDetalle.Producto.EsEspecial)//Se puede hacer la validacion
                    {
                        if (!mValidacionFacturacionAux.ValidarPrecio(cdDetalle, iCache.Get(cdDetalle.Producto.CodigoProducto, false), CodigoTipoPrecio, mcCambio.Base.CodigoMoneda, UserActual, soSucursal.NumSucursal))//SE REHIZO UNA FUNCION QUE HACE SOLO LA VALIDACION
                        {
                            oRowActivo.Cells["precioventa"].Value = precio_original;
                        }
                    }

                    // The (bool) unboxing is sound because every branch of this iteration has set
                    // permitir_cambio_descuento. Only rows whose discount stays editable are
                    // checked against the discount validator for this customer.
                    if (!bProductoEstaEnPromocion && !cdDetalle.Producto.EsEspecial && (bool)oRowActivo.Cells["permitir_cambio_descuento"].Value)//Se puede hacer la validacion
                    {
                        //entonces hay que validar tas doble, primero si el descuento está mayor a 0, si lo está hay que validar que lo pueda hacer
                        //si el campo descuento viene mayor a cero hay que preguntarle a la funcion realtabledaquellos en vacío si pueden hacer descuento
                        if (!mValidacionFacturacionAux.ValidarDescuento(cdDetalle, iCache.Get(cdDetalle.Producto.CodigoProducto, false), CodigoTipoPrecio,
                           cdDetalle.Descuento, UserActual, soSucursal.NumSucursal, ClienteExperto, ClienteExclusivo))//SE REHIZO UNA FUNCION QUE HACE SOLO LA VALIDACION
                        {
                            // A rejected positive discount is reset to 0 in the cell, so the line
                            // keeps its price and can be saved at full price.
                            if ((decimal)oRowActivo.Cells["descuento"].Value > 0)
                            {
                                oRowActivo.Cells["descuento"].Value = 0;
                                //el cliente que envio la cotizacion solo podia enviar hasta x descuento, entonces la validacion dice que no
                                //y el campo descuento queda en 0, para que se pueda guardar sin otro aviso, es decir, el precio queda igual
                            }
                        }
                    }
                }
            }
            // This pass covers every row in the grid, including rows that were there before the
            // quote and gift rows added during it. SkyBlue liquidation cells keep their color; the
            // rest are colored by tipoprecioacordado.
            foreach (var row in grdDetalle.Rows)
            {
                if (row.Cells["precioventa"].Appearance.BackColor != System.Drawing.Color.SkyBlue)
                {
                    switch ((TipoFacturacion)row.Cells["tipoprecioacordado"].Value)
                    {
                        case TipoFacturacion.Detallista://detalle
                            row.Cells["precioventa"].Appearance.BackColor = ColorPrecioDetalle.Color;
                            break;
                        case TipoFacturacion.Flota://flotilla
                            row.Cells["precioventa"].Appearance.BackColor = ColorPrecioFlota.Color;
                            break;
                        case TipoFacturacion.Mayorista:
                            //mayorista:
                            row.Cells["precioventa"].Appearance.BackColor = ColorPrecioMayorista.Color;
                            break;
                        // Any other price type leaves the cell color unchanged.
                        default:
                            break;
                    }
                }
                // Each row's total is recomputed and then committed with Update, so the row's
                // values are written through before the document total is summed.
                CalcularTotalRow(row);
                row.Update();
            }
            if (grdDetalle.Rows.Count > 0)
            {
                // The first row becomes active so there is an active row before the document total
                // is computed.
                grdDetalle.ActiveRow = grdDetalle.Rows[0];
            }
            // Once every row total is current, the totals for the whole document are recomputed.
            CalcularTotal();
            // The cursor moves to the last row and enters edit mode, so the user can keep typing
            // lines after the loaded quote.
            grdDetalle.PerformAction(UltraGridAction.LastRowInGrid, false, false);
            grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
            // Later events see normal behavior again only after every row, total and grid action
            // above has finished.
            RecuperandoCotizacion = false;//si ha terminado de recuperar pone la bandera en false
        }
    }
}
