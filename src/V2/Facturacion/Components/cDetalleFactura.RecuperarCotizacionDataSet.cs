/*
 * Loads the lines of a quote into the invoice detail grid, adding one grid row per quote line and
 * rebuilding its price, discount, stock and promotion state from current data rather than trusting
 * the quote. For each line it creates a grid row and a parallel CotizacionDetalle held in
 * cdDetalle, reads the product through the product and inventory caches, and fills the row only
 * when the product is found and enabled. Promotions come first: a price-changing or bonus-unit
 * promotion marks the row and skips the special-discount logic and the price and discount
 * validation that otherwise run. A second pass over all grid rows colors each price cell by its
 * agreed price type, recomputes row totals and commits the rows. Then the invoice total is
 * recomputed and focus moves to the last row. The RecuperandoCotizacion flag is raised for the
 * whole run, and grid events are switched off around most programmatic cell writes so that
 * cell-change handlers do not react to them.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using System.Drawing;

using Galnelin.Core;
using Galnelin.Core.DBTools;
using static Galnelin.Core.Tools;

using SistemaLealtad.Clases;
using Galnelin.Bodega.Clases;

using Devart.Data.PostgreSql;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using Galnelin.Core.Cache;

using Galnelin.Bodega.V2.Facturacion.Forms;
#endregion

namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public partial class cDetalleFactura : UserControl
    {
        /// <summary>
        /// Fills the grid from dCotizacion.cotizacionesdetalle, but the quote number and branch
        /// written to each row come from Rows[0] of the control's own dsCotizacion1.cotizaciones.
        /// That table must already hold the quote header, or the index access throws. Results go to
        /// grid cells and control fields; nothing is returned.
        /// </summary>
        public void RecuperarCotizacion(dsCotizacion dCotizacion)
        {
            // Cleared only at the method's last statement, so it stays true if anything in between
            // throws.
            RecuperandoCotizacion = true;
            
            // Passed by ref to CalcularPrecio for every line; the same variable is reused across
            // iterations.
            bool EsCalculado = false;

            // Replaced with a product-specific validator at the top of each loop iteration; that
            // per-line instance is what supplies the agreed price type and runs the price and
            // discount checks.
            ValidarFacturacion objValidarFac = GetValidarFacturacion();
            // One statement text reused for every line; its parameters are bound per line, and the
            // scalar it returns becomes the row's description.
            string sSQLSaldoCotizacion = "SELECT * from funciones.descripcion_producto_sp(:numerocotizacion, :sucursal, :numerotransaccion, :codigoproducto)";

            // The caches are created lazily and kept in fields, so later calls reuse them.
            if (pCache == null)
            {
                pCache = new ProductosCache(pscConnection);
            }
            // The inventory cache is bound to the branch number as it stands when the cache is
            // first built.
            if (iCache == null)
            {
                iCache = new InventariosCache(pscConnection, soSucursal.NumSucursal);
            }

            // Discards uncommitted edits on the current last row before any quote line is
            // appended, so a half-typed entry is not carried into the loaded invoice.
            if (grdDetalle.Rows.Count > 0)
            {
                grdDetalle.Rows[grdDetalle.Rows.Count - 1].CancelUpdate();
            }

            // Every detail line produces a grid row, even when its product is later skipped as
            // missing or disabled.
            foreach (dsCotizacion.cotizacionesdetalleRow row in dCotizacion.cotizacionesdetalle.Rows)
            {
                objValidarFac = GetValidarFacturacion(row.codigoproducto.ToString().Trim());

                // AfterRowsDeleted is suppressed only while AddNew runs, so any row removal the
                // grid does while adding the band's new row does not reach the handler; it is
                // re-enabled right after.
                grdDetalle.EventManager.SetEnabled(GridEventIds.AfterRowsDeleted, false);
                UltraGridRow uRow = grdDetalle.DisplayLayout.Bands[0].AddNew();
                grdDetalle.EventManager.SetEnabled(GridEventIds.AfterRowsDeleted, true);

                // A fresh detail object per line; it mirrors the values written to the cells and
                // is the object handed to the price and discount validators later in the loop.
                cdDetalle = new CotizacionDetalle(pscConnection);

                // Default permissions: price always editable, discount editable only for an
                // exclusive or expert customer. Later promotion and discount branches overwrite
                // these flags.
                if (ClienteExclusivo > 0 || ClienteExperto > 0)
                {
                    uRow.Cells["permitir_cambio_precio"].Value = true;
                    uRow.Cells["permitir_cambio_descuento"].Value = true;                    
                }
                else
                {
                    uRow.Cells["permitir_cambio_precio"].Value = true;
                    uRow.Cells["permitir_cambio_descuento"].Value = false;
                }

                PgSqlCommand dSaldoCotizacion = new PgSqlCommand(sSQLSaldoCotizacion, pscConnection);
                dSaldoCotizacion.Parameters.Add("numerocotizacion", PgSqlType.VarChar).Value = row.numerocotizacion;
                dSaldoCotizacion.Parameters.Add("sucursal", PgSqlType.Char).Value = soSucursal.NumSucursal;
                dSaldoCotizacion.Parameters.Add("numerotransaccion", PgSqlType.Int).Value = row.numerotransaccion;
                dSaldoCotizacion.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = row.codigoproducto;

                // Post-increment: the row gets the counter's current value and the counter
                // advances. For example, with iNumeroTransaccion at 5, this row gets 5 and the
                // next line gets 6. The quote's own transaction number is used only as a query
                // parameter.
                uRow.Cells["numerotransaccion"].Value = cdDetalle.NumeroTransaccion = iNumeroTransaccion++;

                uRow.Cells["numerocotizacion"].Value = cdDetalle.NumeroCotizacion = ((dsCotizacion.cotizacionesRow)dsCotizacion1.cotizaciones.Rows[0]).numerocotizacion;
                uRow.Cells["sucursal"].Value = cdDetalle.Sucursal = ((dsCotizacion.cotizacionesRow)dsCotizacion1.cotizaciones.Rows[0]).sucursal;
                // The cached product is assigned first and then replaced below by a freshly read
                // record, so cdDetalle.Producto ends up as that record. The special-product checks
                // and the code used for the inventory lookups read from it.
                cdDetalle.Producto = pCache.Get(row.codigoproducto.ToString().Trim(), true);
                uRow.Cells["codigoproducto"].Value = pCache.Get(row.codigoproducto, true).CodigoProducto;

                Producto prod = new Producto(pscConnection);
                prod.RecuperarRegistro(row.codigoproducto.Trim());
                cdDetalle.Producto = prod;
                // A missing or disabled product leaves the new row with only its number, branch,
                // code and permission flags; no description, quantity, price or discount is filled
                // in.
                if (prod.Recuperado && !prod.ProductoInhabilitado)
                {
                    // Convert.ToString turns a null or DBNull result into empty text.
                    uRow.Cells["descripcion"].Value = Convert.ToString(dSaldoCotizacion.ExecuteScalar());
                    uRow.Cells["cantidad"].Value = cdDetalle.Cantidad = Convert.ToInt32(row.cantidad);
                    
                    // Recomputes today's price for this product from the cached product, its
                    // cached inventory, the control's price type and the base currency,
                    // independent of the quote.
                    cdDetalle.PrecioVentaOriginal = pCache.Get(row.codigoproducto, true).CalcularPrecio(iCache.Get(row.codigoproducto, true), ref EsCalculado, codigotipoprecio, mcCambio.Base.CodigoMoneda);
                    // Events are off while price and discount are written so the cell-change
                    // handlers do not recalculate during the write.
                    this.grdDetalle.EventManager.AllEventsEnabled = false;
                    // The quote price is kept only when it is not below today's price. For
                    // example, a quote price of 100 against a current price of 110 gives 110 with
                    // discount 0. A quote price of 120 against 110 keeps 120 and the quote's
                    // discount, and equal prices also keep the quote's values.
                    if (cdDetalle.PrecioVentaOriginal > Convert.ToDecimal(row.precioventa))
                    {
                        uRow.Cells["precioventa"].Value = cdDetalle.PrecioVenta = cdDetalle.PrecioVentaOriginal;
                        uRow.Cells["descuento"].Value = cdDetalle.Descuento = 0;
                    }
                    else
                    {
                        uRow.Cells["precioventa"].Value = cdDetalle.PrecioVenta = Convert.ToDecimal(row.precioventa);
                        uRow.Cells["descuento"].Value = cdDetalle.Descuento = Convert.ToDecimal(row.descuento);
                    }
                    this.grdDetalle.EventManager.AllEventsEnabled = true;
                    // Stock shown in the row comes from the inventory cache, not from the quote.
                    uRow.Cells["inventario"].Value = iCache.Get(row.codigoproducto, true).Cantidad;
                    // The agreed price type stored here drives the price-cell color in the final
                    // pass.
                    uRow.Cells["tipoprecioacordado"].Value = (int)objValidarFac.ValidacionesFacturacion.TipoFacturacion;
                    // Starts at zero; set only when a mandatory discount is applied further down.
                    uRow.Cells["porcentaje_descuento_obligatorio"].Value = 0;
                    
                    Promocion objPromoLiquidaciones = new Promocion(pscConnection);
                    // Chooses the promotion list only when the branch has an enabled promotion
                    // that applies to all customers. Otherwise the field ListaProductoEnPromocion
                    // keeps whatever list an earlier line or call left in it.
                    if (objPromoLiquidaciones.HayPromoHabAplicaTodosLosClientes(soSucursal.NumSucursal))
                    {
                        // When the product is in a liquidation promotion, a fresh list is built
                        // for the customer. An exclusive customer takes precedence over an expert
                        // one; with neither, the list is built without a customer.
                        if (objPromoLiquidaciones.ProductoEstaEnAlgunaPromocionDeLiquidacion(row.codigoproducto.Trim(), soSucursal.NumSucursal))
                        {
                            int iClienteParaPromocion = 0;
                            if (ClienteExclusivo > 0)
                            {
                                iClienteParaPromocion = ClienteExclusivo;
                                // ListaProductoEnPromocion is a field, so the list built here is
                                // also the one consulted by later lines that do not rebuild it.
                                ListaProductoEnPromocion = new BolsonProductoEnPromocion(pscConnection, soSucursal.NumSucursal, ClienteExclusivo);
                            }
                            else if (ClienteExperto > 0)
                            {
                                ListaProductoEnPromocion = new BolsonProductoEnPromocion(pscConnection, soSucursal.NumSucursal, ClienteExperto);
                                iClienteParaPromocion = ClienteExperto;
                            }
                            else
                            {
                                ListaProductoEnPromocion = new BolsonProductoEnPromocion(pscConnection, soSucursal.NumSucursal);
                            }
                            // Client 0 is passed when there is no card customer.
                            BolsonProductoEnPromocion.ProductoConfiguracionPromocion ObjPromocion = ListaProductoEnPromocion.ProductoTienePromocion(row.codigoproducto.Trim(), iClienteParaPromocion, soSucursal.NumSucursal);

                            if (ObjPromocion != null)
                            {
                                uRow.Cells["objeto_promocion"].Value = ObjPromocion;
                            }
                            else
                            {                                
                                // With no match, the lookup is repeated on the same list with the
                                // card customer's id, exclusive first, then expert. Without a card
                                // customer the row gets DBNull, meaning no promotion.
                                if (ClienteExclusivo > 0 || ClienteExperto > 0)
                                {
                                    int iCliente = 0;
                                    if (ClienteExclusivo > 0)
                                    {
                                        iCliente = ClienteExclusivo;
                                    }
                                    else if (ClienteExperto > 0)
                                    {
                                        iCliente = ClienteExperto;
                                    }
                                    BolsonProductoEnPromocion.ProductoConfiguracionPromocion ObjPromocionUltimoIf = ListaProductoEnPromocion.ProductoTienePromocion(row.codigoproducto.Trim(), iCliente, soSucursal.NumSucursal);
                                    if (ObjPromocionUltimoIf != null)
                                    {
                                        uRow.Cells["objeto_promocion"].Value = ObjPromocionUltimoIf;
                                    }
                                    else
                                    {
                                        uRow.Cells["objeto_promocion"].Value = System.DBNull.Value;
                                    }
                                }
                                else
                                {
                                    uRow.Cells["objeto_promocion"].Value = System.DBNull.Value;
                                }
                            }
                        }
                        else
                        {
                            // The product is not in a liquidation promotion, so no new list is
                            // built; the lookup uses the list currently held in the field.
                            if (ClienteExclusivo > 0 || ClienteExperto > 0)
                            {
                                int iCliente = 0;
                                if (ClienteExclusivo > 0)
                                {
                                    iCliente = ClienteExclusivo;
                                }
                                else if (ClienteExperto > 0)
                                {
                                    iCliente = ClienteExperto;
                                }
                                BolsonProductoEnPromocion.ProductoConfiguracionPromocion ObjPromocionOtroIf = ListaProductoEnPromocion.ProductoTienePromocion(row.codigoproducto.Trim(), iCliente, soSucursal.NumSucursal);
                                if (ObjPromocionOtroIf != null)
                                {
                                    uRow.Cells["objeto_promocion"].Value = ObjPromocionOtroIf;
                                }
                                else
                                {
                                    uRow.Cells["objeto_promocion"].Value = System.DBNull.Value;
                                }
                            }
                            else
                            {
                                uRow.Cells["objeto_promocion"].Value = System.DBNull.Value;
                            }
                        }
                    }
                    else
                    {
                        // No branch-wide promotion is active. For card customers the lookup uses
                        // the product code read back from the cell and iClienteExclusivo.
                        if (ClienteExclusivo > 0 || ClienteExperto > 0)
                        {
                            BolsonProductoEnPromocion.ProductoConfiguracionPromocion ObjPromocionEsPremioCarga = ListaProductoEnPromocion.ProductoTienePromocion(uRow.Cells["codigoproducto"].Value.ToString().Trim(), iClienteExclusivo, soSucursal.NumSucursal);
                            if (ObjPromocionEsPremioCarga != null)
                            {
                                uRow.Cells["objeto_promocion"].Value = ObjPromocionEsPremioCarga;
                            }
                            else
                            {
                                uRow.Cells["objeto_promocion"].Value = System.DBNull.Value;
                            }
                        }
                        else
                        {
                            uRow.Cells["objeto_promocion"].Value = System.DBNull.Value;
                        }
                    }
                    // The general no-card promotion list only paints the sales-unit cell orange
                    // when the product has at least one associated promotion; it does not change
                    // price or discount.
                    if (ListaProductoEnPromocionGeneralSinTarjeta != null)
                    {
                        BolsonProductoEnPromocion.ProductoConfiguracionPromocion ObjPromocionGeneralSinTarjeta = ListaProductoEnPromocionGeneralSinTarjeta.ProductoTienePromocion(uRow.Cells["codigoproducto"].Value.ToString().Trim());
                        if (ObjPromocionGeneralSinTarjeta != null && ObjPromocionGeneralSinTarjeta.PromocionesAsociadas.Count > 0)
                        {
                            uRow.Cells["unidadventa"].Appearance.BackColor = Color.Orange;
                        }
                    }


                    // hay_promo_liq becomes true as soon as any associated promotion is visited,
                    // and it turns off the special-discount logic and both validations below.
                    // hay_promo_eliminada marks that the first promotion block handled a promotion
                    // type, which keeps the second block from running.
                    bool hay_promo_liq = false;
                    bool hay_promo_eliminada = false;
                    Promocion objPromocion = new Promocion(pscConnection);
                    // Both null and DBNull in the promotion cell mean the row has no promotion.
                    if (uRow.Cells["objeto_promocion"].Value != null && uRow.Cells["objeto_promocion"].Value != System.DBNull.Value)
                    {
                        if (objPromocion.HayPromoHabAplicaTodosLosClientes(soSucursal.NumSucursal))
                        {
                            // Associated promotions are applied in sequence, and each case reads
                            // the current price cell. So a percentage-off promotion that follows a
                            // cost-plus promotion works on the cost-plus price.
                            foreach (Promocion promocion in ((BolsonProductoEnPromocion.ProductoConfiguracionPromocion)uRow.Cells["objeto_promocion"].Value).PromocionesAsociadas)
                            {
                                hay_promo_liq = true;

                                switch (promocion.Tipo_Promocion)
                                {
                                    case Promocion.Tipo_Promocion_Enum.__01___Devuelve_Pesos:
                                        // Cost-plus pricing: price = cost × (1 + extra margin /
                                        // 100), rounded to 2 decimals. For example, cost 80 with a
                                        // 25 margin gives 80 × 1.25 = 100.00. Price and discount
                                        // are then locked.
                                        PgSqlCommand objSqlComando = new PgSqlCommand("select * from autorizaciones_precio.sp_devuelve_precio_costo_producto ( :codigoproducto, :sucursal )", pscConnection);
                                        objSqlComando.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = uRow.Cells["codigoproducto"].Value.ToString().Trim();
                                        objSqlComando.Parameters.Add("sucursal", PgSqlType.VarChar).Value = soSucursal.NumSucursal;
                                        decimal precio_venta = Math.Round(Convert.ToDecimal(objSqlComando.ExecuteScalar()) * (Decimal.One + (Convert.ToDecimal(promocion.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion) / Convert.ToDecimal(100))), 2);
                                        this.grdDetalle.EventManager.AllEventsEnabled = false;
                                        uRow.Cells["precioventa"].Value = precio_venta;
                                        uRow.Cells["permitir_cambio_precio"].Value = false;
                                        uRow.Cells["permitir_cambio_descuento"].Value = false;
                                        this.grdDetalle.EventManager.AllEventsEnabled = true;
                                        // Both the current and the original price take the
                                        // promotion price, so later comparisons against the
                                        // original price see the promoted value.
                                        cdDetalle.PrecioVenta = Convert.ToDecimal(uRow.Cells["precioventa"].Value);
                                        cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(uRow.Cells["precioventa"].Value);
                                        // SkyBlue marks the price cell as promotion-set; the final
                                        // coloring pass leaves cells of that color alone.
                                        uRow.Cells["precioventa"].Appearance.BackColor = Color.SkyBlue;
                                        grdDetalle.Rows[uRow.Cells["precioventa"].Row.Index].Cells["precioventa"].Appearance.BackColor = Color.SkyBlue;
                                        hay_promo_eliminada = true;
                                        break;
                                    case Promocion.Tipo_Promocion_Enum.__02___Compralo_Por_C_Y_Paga_P:
                                        // Percentage off the current price, with the reduction
                                        // rounded to 2 decimals. For example, 200 with 15 gives
                                        // 200 − 30.00 = 170.00. Price and discount are locked and
                                        // both price fields take the result.
                                        decimal precio = Convert.ToDecimal(uRow.Cells["precioventa"].Value);
                                        precio_venta = precio - Math.Round(precio * (Convert.ToDecimal(promocion.Porcentaje_Sobre_Precio_En_Oferta) / Convert.ToDecimal(100)), 2);
                                        this.grdDetalle.EventManager.AllEventsEnabled = false;
                                        uRow.Cells["precioventa"].Value = precio_venta;
                                        uRow.Cells["permitir_cambio_precio"].Value = false;
                                        uRow.Cells["permitir_cambio_descuento"].Value = false;
                                        this.grdDetalle.EventManager.AllEventsEnabled = true;
                                        cdDetalle.PrecioVenta = Convert.ToDecimal(uRow.Cells["precioventa"].Value);
                                        cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(uRow.Cells["precioventa"].Value);
                                        hay_promo_eliminada = true;
                                        break;
                                    case Promocion.Tipo_Promocion_Enum.__03___Descuento:
                                        // Discount promotion: the price stays and a discount
                                        // amount is computed instead.
                                        precio = Convert.ToDecimal(uRow.Cells["precioventa"].Value);
                                        decimal porcentaje_descuento_agregado = 0;
                                        decimal descuento = 0;
                                        switch (tPago)
                                        {
                                            // For credit or debit card payments, when the
                                            // promotion is not valid for every payment method, the
                                            // card retention percentage is subtracted from the
                                            // promotion percentage. If the retention is greater
                                            // than or equal to the promotion percentage, the
                                            // discount is 0.
                                            case Galnelin.Core.Tools.TiposPago.TarjetaCredito:
                                            case Galnelin.Core.Tools.TiposPago.TarjetaDebito:
                                                if (promocion.AplicaACualquierFormaDePago == false)
                                                {
                                                    porcentaje_descuento_agregado = ObtenerPorcentajeRetencionTarjetaCredito(uRow.Cells["codigoproducto"].Value.ToString(), tPago);
                                                }
                                                if (Convert.ToDecimal(promocion.Porcentaje_Descuento_Promocion_Por_Descuento) > porcentaje_descuento_agregado)
                                                {
                                                    // The rate is rounded to 2 decimals before
                                                    // multiplying, using the default banker's rounding
                                                    // for decimals. For example, price 100, promotion 10
                                                    // and retention 3 give rate 0.07 and discount 7.00,
                                                    // while a net 12.5 gives rate 0.12 and discount
                                                    // 12.00.
                                                    descuento = Math.Round(precio * Math.Round(Convert.ToDecimal(promocion.Porcentaje_Descuento_Promocion_Por_Descuento - porcentaje_descuento_agregado) / Convert.ToDecimal(100), 2), 2);
                                                }
                                                else
                                                {
                                                    descuento = 0;
                                                }
                                                break;
                                            default:
                                                descuento = Math.Round(precio * Math.Round(Convert.ToDecimal(promocion.Porcentaje_Descuento_Promocion_Por_Descuento) / Convert.ToDecimal(100), 2), 2);
                                                break;
                                        }
                                        // The price stays editable and the discount is locked;
                                        // cdDetalle and the cell get the same discount amount.
                                        this.grdDetalle.EventManager.AllEventsEnabled = false;
                                        uRow.Cells["permitir_cambio_precio"].Value = true;
                                        uRow.Cells["permitir_cambio_descuento"].Value = false;
                                        cdDetalle.Descuento = descuento;
                                        uRow.Cells["descuento"].Value = cdDetalle.Descuento;
                                        hay_promo_eliminada = true;
                                        this.grdDetalle.EventManager.AllEventsEnabled = true;
                                        break;
                                    // Buy X get Y: price and discount are locked, and the bonus
                                    // units go to a child row. The bonus product is the
                                    // promotion's own product code when one is set, otherwise the
                                    // row's product.
                                    case Promocion.Tipo_Promocion_Enum.__04___Lleve___Pague:
                                        this.grdDetalle.EventManager.AllEventsEnabled = false;
                                        uRow.Cells["permitir_cambio_precio"].Value = false;
                                        uRow.Cells["permitir_cambio_descuento"].Value = false;
                                        this.grdDetalle.EventManager.AllEventsEnabled = true;
                                        string codigo_producto_q = uRow.Cells["codigoproducto"].Value.ToString().Trim();
                                        if (promocion.CodigoProducto != null && promocion.CodigoProducto != "")
                                        {
                                            codigo_producto_q = promocion.CodigoProducto;
                                        }
                                        int cantidad_de_liquidacion = Convert.ToInt32(uRow.Cells["cantidad"].Value);
                                        if (cantidad_de_liquidacion > 0)
                                        {
                                            // Integer division gives bonus units per complete
                                            // group. For example, quantity 7 with buy 3 get 1
                                            // gives (7 / 3) × 1 = 2. A zero Compre_X_Unidades
                                            // would throw a DivideByZeroException here.
                                            int cantidad_a_agregar = (cantidad_de_liquidacion / promocion.Compre_X_Unidades) * promocion.Lleve_Y_Unidades;
                                            if (cantidad_a_agregar > 0)
                                            {
                                                bool existe_fila_hija = false;
                                                //buscamos si la fila ya esta agregada x selecionada
                                                for (int index = 0; index < grdDetalle.Rows.Count; index++)
                                                {
                                                    UltraGridRow grdrow = grdDetalle.Rows[index];
                                                    //si la row es de cadena de seleccion
                                                    if (grdrow.Activation == Activation.ActivateOnly)
                                                    {
                                                        UltraGridRow padre = (UltraGridRow)grdrow.Cells["celda_padre"].Value;
                                                        if (padre != null)
                                                        {
                                                            if (padre.Index == uRow.Index)
                                                            {
                                                                existe_fila_hija = true;
                                                                this.grdDetalle.EventManager.AllEventsEnabled = false;
                                                                grdrow.Cells["cantidad"].Value = cantidad_a_agregar;
                                                                this.grdDetalle.EventManager.AllEventsEnabled = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                // With no existing child, a new bonus row is added
                                                // for the computed quantity, passing "C" and two
                                                // zeros.
                                                if (!existe_fila_hija)
                                                {
                                                    AddProducto_desde_promocion(uRow, codigo_producto_q, cantidad_a_agregar, "C", 0, 0);
                                                }
                                            }
                                        }
                                        hay_promo_eliminada = true;
                                        break;
                                }
                            }
                        }
                        else
                        {
                            hay_promo_eliminada = false;
                        }
                    }
                    else
                    {
                        hay_promo_eliminada = false;
                    }
                    // The second block runs only when the first one handled nothing, for example
                    // when the row has a promotion object but the branch-wide check above failed.
                    // It is limited to exclusive or expert customers billed at retail.
                    if (!hay_promo_eliminada)
                    {
                        if (ClienteExclusivo > 0 || ClienteExperto > 0)
                        {
                            #region OpcionPromoFlotaDisminuyaRecien
                            if (TipoFacturacion == TipoFacturacion.Detallista)
                            {
                                if (uRow.Cells["objeto_promocion"].Value != null && uRow.Cells["objeto_promocion"].Value != System.DBNull.Value && uRow.Cells["objeto_promocion"].Value != "C")
                                {
                                    // Same four promotion types and the same arithmetic as the
                                    // first block. Here the cost-plus case does not paint the cell
                                    // SkyBlue, so the final pass still recolors it by price type.
                                    foreach (Promocion promocion in ((BolsonProductoEnPromocion.ProductoConfiguracionPromocion)uRow.Cells["objeto_promocion"].Value).PromocionesAsociadas)
                                    {
                                        hay_promo_liq = true;

                                        switch (promocion.Tipo_Promocion)
                                        {
                                            case Promocion.Tipo_Promocion_Enum.__01___Devuelve_Pesos:
                                                PgSqlCommand objSqlComando = new PgSqlCommand("select * from autorizaciones_precio.sp_devuelve_precio_costo_producto ( :codigoproducto, :sucursal )", pscConnection);
                                                objSqlComando.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = uRow.Cells["codigoproducto"].Value.ToString().Trim();
                                                objSqlComando.Parameters.Add("sucursal", PgSqlType.VarChar).Value = soSucursal.NumSucursal;
                                                decimal precio_venta = Math.Round(Convert.ToDecimal(objSqlComando.ExecuteScalar()) * (Decimal.One + (Convert.ToDecimal(promocion.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion) / Convert.ToDecimal(100))), 2);
                                                this.grdDetalle.EventManager.AllEventsEnabled = false;
                                                uRow.Cells["precioventa"].Value = precio_venta;
                                                uRow.Cells["permitir_cambio_precio"].Value = false;
                                                uRow.Cells["permitir_cambio_descuento"].Value = false;
                                                this.grdDetalle.EventManager.AllEventsEnabled = true;
                                                cdDetalle.PrecioVenta = Convert.ToDecimal(uRow.Cells["precioventa"].Value);
                                                cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(uRow.Cells["precioventa"].Value);
                                                break;
                                            case Promocion.Tipo_Promocion_Enum.__02___Compralo_Por_C_Y_Paga_P:
                                                decimal precio = Convert.ToDecimal(uRow.Cells["precioventa"].Value);
                                                precio_venta = precio - Math.Round(precio * (Convert.ToDecimal(promocion.Porcentaje_Sobre_Precio_En_Oferta) / Convert.ToDecimal(100)), 2);
                                                this.grdDetalle.EventManager.AllEventsEnabled = false;
                                                uRow.Cells["precioventa"].Value = precio_venta;
                                                uRow.Cells["permitir_cambio_precio"].Value = false;
                                                uRow.Cells["permitir_cambio_descuento"].Value = false;
                                                this.grdDetalle.EventManager.AllEventsEnabled = true;
                                                cdDetalle.PrecioVenta = Convert.ToDecimal(uRow.Cells["precioventa"].Value);
                                                cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(uRow.Cells["precioventa"].Value);
                                                break;
                                            case Promocion.Tipo_Promocion_Enum.__03___Descuento:
                                                precio = Convert.ToDecimal(uRow.Cells["precioventa"].Value);
                                                decimal porcentaje_descuento_agregado = 0;
                                                decimal descuento = 0;
                                                switch (tPago)
                                                {
                                                    case Galnelin.Core.Tools.TiposPago.TarjetaCredito:
                                                    case Galnelin.Core.Tools.TiposPago.TarjetaDebito:
                                                        if (promocion.AplicaACualquierFormaDePago == false)
                                                        {
                                                            porcentaje_descuento_agregado = ObtenerPorcentajeRetencionTarjetaCredito(uRow.Cells["codigoproducto"].Value.ToString(), tPago);
                                                        }
                                                        if (Convert.ToDecimal(promocion.Porcentaje_Descuento_Promocion_Por_Descuento) > porcentaje_descuento_agregado)
                                                        {
                                                            descuento = Math.Round(precio * Math.Round(Convert.ToDecimal(promocion.Porcentaje_Descuento_Promocion_Por_Descuento - porcentaje_descuento_agregado) / Convert.ToDecimal(100), 2), 2);
                                                        }
                                                        else
                                                        {
                                                            descuento = 0;
                                                        }
                                                        break;
                                                    default:
                                                        descuento = Math.Round(precio * Math.Round(Convert.ToDecimal(promocion.Porcentaje_Descuento_Promocion_Por_Descuento) / Convert.ToDecimal(100), 2), 2);
                                                        break;
                                                }
                                                this.grdDetalle.EventManager.AllEventsEnabled = false;
                                                uRow.Cells["permitir_cambio_precio"].Value = true;
                                                uRow.Cells["permitir_cambio_descuento"].Value = false;
                                                cdDetalle.Descuento = descuento;
                                                uRow.Cells["descuento"].Value = cdDetalle.Descuento;
                                                this.grdDetalle.EventManager.AllEventsEnabled = true;
                                                break;
                                            case Promocion.Tipo_Promocion_Enum.__04___Lleve___Pague:
                                                this.grdDetalle.EventManager.AllEventsEnabled = false;
                                                uRow.Cells["permitir_cambio_precio"].Value = false;
                                                uRow.Cells["permitir_cambio_descuento"].Value = false;
                                                this.grdDetalle.EventManager.AllEventsEnabled = true;
                                                string codigo_producto_q = uRow.Cells["codigoproducto"].Value.ToString().Trim();
                                                if (promocion.CodigoProducto != null && promocion.CodigoProducto != "")
                                                {
                                                    codigo_producto_q = promocion.CodigoProducto;
                                                }
                                                int cantidad_de_liquidacion = Convert.ToInt32(uRow.Cells["cantidad"].Value);
                                                if (cantidad_de_liquidacion > 0)
                                                {
                                                    int cantidad_a_agregar = (cantidad_de_liquidacion / promocion.Compre_X_Unidades) * promocion.Lleve_Y_Unidades;
                                                    if (cantidad_a_agregar > 0)
                                                    {
                                                        bool existe_fila_hija = false;
                                                        //buscamos si la fila ya esta agregada x selecionada
                                                        for (int index = 0; index < grdDetalle.Rows.Count; index++)
                                                        {
                                                            UltraGridRow grdrow = grdDetalle.Rows[index];
                                                            //si la row es de cadena de seleccion
                                                            if (grdrow.Activation == Activation.ActivateOnly)
                                                            {
                                                                UltraGridRow padre = (UltraGridRow)grdrow.Cells["celda_padre"].Value;
                                                                if (padre != null)
                                                                {
                                                                    if (padre.Index == uRow.Index)
                                                                    {
                                                                        existe_fila_hija = true;
                                                                        this.grdDetalle.EventManager.AllEventsEnabled = false;
                                                                        grdrow.Cells["cantidad"].Value = cantidad_a_agregar;
                                                                        this.grdDetalle.EventManager.AllEventsEnabled = true;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        if (!existe_fila_hija)
                                                        {
                                                            AddProducto_desde_promocion(uRow, codigo_producto_q, cantidad_a_agregar, "C", 0, 0);
                                                        }
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                    }

                    // Special discounts apply only when no promotion was visited. Special products
                    // instead get discount 0, an editable price and a locked discount.
                    if (!hay_promo_liq)
                    {
                        if (!cdDetalle.Producto.EsEspecial)
                        {
                            // Element 0 of the returned array is the discount percentage as a
                            // decimal and element 1 is its TiposDescuentos kind; both are cast
                            // directly below.
                            object[] objInfoDescuentoProducto = new object[2];
                            objInfoDescuentoProducto = DevuelveDescuentoEspeciales(cdDetalle.Producto.CodigoProducto.Trim(), sCuentaCredito, tTipoFacturacion, cdDetalle);
                            
                            // A credit account selects the first set of rules. A mandatory
                            // discount is handled the same way in both sets; the cases differ only
                            // in which permission flags are set.
                            if (sCuentaCredito != "")
                            {
                                // Mandatory discount: amount = price × percentage / 100, for
                                // example 250 × 8 / 100 = 20. The percentage is kept in
                                // porcentaje_descuento_obligatorio.
                                if ((TiposDescuentos)(objInfoDescuentoProducto[1]) == TiposDescuentos.DescuentoObligatorio)
                                {
                                    if ((decimal)(objInfoDescuentoProducto[0]) > 0)
                                    {
                                        uRow.Cells["permitir_cambio_precio"].Value = true;
                                        uRow.Cells["permitir_cambio_descuento"].Value = true;
                                        // The discount goes to the cell and to cdDetalle, so
                                        // ValidarDescuento below checks the discount the row carries.
                                        uRow.Cells["descuento"].Value = cdDetalle.Descuento = (cdDetalle.PrecioVenta * ((decimal)(objInfoDescuentoProducto[0]) / 100));
                                        uRow.Cells["porcentaje_descuento_obligatorio"].Value = (decimal)(objInfoDescuentoProducto[0]);
                                    }
                                }
                                else if ((TiposDescuentos)(objInfoDescuentoProducto[1]) == TiposDescuentos.DescuentoClienteCredito)
                                {
                                    if ((decimal)(objInfoDescuentoProducto[0]) > 0)
                                    {
                                        uRow.Cells["permitir_cambio_precio"].Value = true;
                                        uRow.Cells["permitir_cambio_descuento"].Value = true;
                                        uRow.Cells["descuento"].Value = (cdDetalle.PrecioVenta * ((decimal)(objInfoDescuentoProducto[0]) / 100));
                                        uRow.Cells["permitir_cambio_precio"].Value = false;
                                        uRow.Cells["permitir_cambio_descuento"].Value = false;
                                    }
                                }
                                else
                                {
                                    // No special discount for this product, so both price and
                                    // discount stay editable.
                                    uRow.Cells["permitir_cambio_precio"].Value = true;
                                    uRow.Cells["permitir_cambio_descuento"].Value = true;
                                }
                            }
                            else
                            {
                                if ((TiposDescuentos)(objInfoDescuentoProducto[1]) == TiposDescuentos.DescuentoObligatorio)
                                {
                                    if ((decimal)(objInfoDescuentoProducto[0]) > 0)
                                    {
                                        uRow.Cells["permitir_cambio_precio"].Value = true;
                                        uRow.Cells["permitir_cambio_descuento"].Value = true;
                                        uRow.Cells["descuento"].Value = cdDetalle.Descuento = (cdDetalle.PrecioVenta * ((decimal)(objInfoDescuentoProducto[0]) / 100));
                                        uRow.Cells["porcentaje_descuento_obligatorio"].Value = (decimal)(objInfoDescuentoProducto[0]);
                                    }
                                }
                                else if ((TiposDescuentos)(objInfoDescuentoProducto[1]) == TiposDescuentos.DescuentoClienteCredito)
                                {
                                    if ((decimal)(objInfoDescuentoProducto[0]) > 0)
                                    {
                                        uRow.Cells["permitir_cambio_descuento"].Value = true;
                                        uRow.Cells["descuento"].Value = (cdDetalle.PrecioVenta * ((decimal)(objInfoDescuentoProducto[0]) / 100));
                                        uRow.Cells["permitir_cambio_precio"].Value = false;
                                        uRow.Cells["permitir_cambio_descuento"].Value = false;
                                    }
                                }
                                else
                                {
                                    // Without a special discount and without a promotion object,
                                    // the discount stays editable only for an exclusive or expert
                                    // customer; the price stays editable either way.
                                    uRow.Cells["permitir_cambio_precio"].Value = true;
                                    uRow.Cells["permitir_cambio_descuento"].Value = true;
                                    if ((uRow.Cells["objeto_promocion"].Value == null || uRow.Cells["objeto_promocion"].Value == System.DBNull.Value))
                                    {
                                        if (ClienteExclusivo > 0 || ClienteExperto > 0)
                                        {
                                            uRow.Cells["permitir_cambio_precio"].Value = true;
                                            uRow.Cells["permitir_cambio_descuento"].Value = true;
                                        }
                                        else
                                        {
                                            uRow.Cells["permitir_cambio_precio"].Value = true;
                                            uRow.Cells["permitir_cambio_descuento"].Value = false;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Special products skip special discounts entirely and start with a
                            // zero discount.
                            uRow.Cells["permitir_cambio_precio"].Value = true;
                            uRow.Cells["permitir_cambio_descuento"].Value = false;
                            uRow.Cells["descuento"].Value = 0;
                        }
                    }
                    // The original price is captured before ValidarPrecio runs. If validation
                    // fails, only the cell is put back to this price; cdDetalle.PrecioVenta is
                    // left as it is.
                    decimal precioOriginal = cdDetalle.PrecioVentaOriginal;
                    if (!hay_promo_liq && (!cdDetalle.Producto.EsEspecial && !objValidarFac.ValidarPrecio(cdDetalle, iCache.Get(cdDetalle.Producto.CodigoProducto, false), CodigoTipoPrecio, mcCambio.Base.CodigoMoneda, UserActual, soSucursal.NumSucursal)))
                        uRow.Cells["precioventa"].Value = precioOriginal;

                    // The discount cell is zeroed only when there is no promotion, the product is
                    // not special, the discount is editable, ValidarDescuento rejects
                    // cdDetalle.Descuento, and the cell discount is above 0. Thanks to
                    // short-circuiting, ValidarDescuento is called only for rows whose discount is
                    // editable. cdDetalle.Descuento is not reset.
                    if (!hay_promo_liq && ((!cdDetalle.Producto.EsEspecial && (bool)(uRow.Cells["permitir_cambio_descuento"].Value)) && !objValidarFac.ValidarDescuento(cdDetalle, iCache.Get(cdDetalle.Producto.CodigoProducto, false), CodigoTipoPrecio, cdDetalle.Descuento, UserActual, soSucursal.NumSucursal, ClienteExperto, ClienteExclusivo) && (decimal)(uRow.Cells["descuento"].Value) > 0))
                        uRow.Cells["descuento"].Value = 0;
                }
            }

            
            // Covers every row in the grid, including any that were there before this call, not
            // just the ones added from the quote.
            foreach (UltraGridRow uRow in grdDetalle.Rows)
            {
                // Condicionamos en la seleccion de color del precio dependiendo
                // lo que contenga el producto                                            
                if (uRow.Cells["precioventa"].Appearance.BackColor != Color.SkyBlue)
                {
                    // Detallista, Flota and Mayorista each map to a configured color; any other
                    // value leaves the color unchanged.
                    switch ((TipoFacturacion)(uRow.Cells["tipoprecioacordado"].Value))
                    {
                        case TipoFacturacion.Detallista:
                            uRow.Cells["precioventa"].Appearance.BackColor = ColorPrecioDetalle.Color;
                            break;
                        case TipoFacturacion.Flota:
                            uRow.Cells["precioventa"].Appearance.BackColor = ColorPrecioFlota.Color;
                            break;
                        case TipoFacturacion.Mayorista:
                            uRow.Cells["precioventa"].Appearance.BackColor = ColorPrecioMayorista.Color;
                            break;
                        default:
                            break;
                    }
                }
                
                // Row totals are recomputed before Update commits the row's pending cell values.
                CalcularTotalRow(uRow);
                uRow.Update();
            }


            // An empty grid keeps no active row.
            if (grdDetalle.Rows.Count > 0)
                grdDetalle.ActiveRow = grdDetalle.Rows[0];

            // The invoice total is computed once after all rows are committed; then edit mode is
            // closed and the last row is activated.
            CalcularTotal();
            grdDetalle.PerformAction(UltraGridAction.ExitEditMode, false, false);
            grdDetalle.PerformAction(UltraGridAction.LastRowInGrid, false, false);

            // Cleared only after all rows, totals and focus changes are done, so handlers that run
            // during loading still see it set.
            RecuperandoCotizacion = false;
        }
    }
}
