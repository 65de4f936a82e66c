/*
 * Keeps an invoice detail grid in step with product associations and computes the invoice totals.
 * When a product code is entered, CheckForServices and CheckForCombo load its associated products
 * (tipo 'S' or 'C' rows of t_producto_producto), caching lists in hServicios and hCombos. They
 * then add each associated product as a new grid row through AddProducto or rescale an existing
 * row through IncrementarCantidadFactura. Both paths price the row by agreed price tier and apply
 * any special discount. CalcularTotal then sums all rows into the subtotal, discount, tax and
 * total boxes and their hidden copies.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Text;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinGrid;
using static Galnelin.Core.Tools;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule;
using Galnelin.Core;
using Infragistics.Win.UltraWinSchedule.CalendarInfo;
using Galnelin.Core.Dialogs;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win;
using Galnelin.Bodega.V2.Facturacion.Forms;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
	public partial class cDetalleFactura : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Recomputes one row's subtotal as cantidad times (precioventa minus descuento), for
        /// example 3 × (50 − 5) = 135. Rows with a spromoid are left alone, so their subtotal is
        /// whatever was stored for them. Any failure, such as a cantidad that is not a boxed int,
        /// is swallowed and the old subtotal stays.
        /// </summary>
        private void CalcularTotalRow(UltraGridRow uRow)
        {
            try
            {
                if (uRow.Cells["spromoid"].Value == null || uRow.Cells["spromoid"].Value == DBNull.Value)
                {
                    uRow.Cells["subtotal"].Value = ((int)uRow.Cells["cantidad"].Value) * (Convert.ToDecimal(uRow.Cells["precioventa"].Value) - Convert.ToDecimal(uRow.Cells["descuento"].Value));
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rebuilds every summary box from the grid rows. Each visible box is paired with a hidden
        /// copy, and both are set to the same value. With no rows, all eight boxes are reset to
        /// zero.
        /// </summary>
        public void CalcularTotal()
        {
            if(grdDetalle.Rows != null && grdDetalle.Rows.Count > 0)
            {
                decimal dDescuento = 0;
                decimal dTotal = 0;

                foreach(UltraGridRow uRow in grdDetalle.Rows)
                {
                    try
                    {
                        // Promotion rows contribute their stored subtotal, taken as already net.
                        // Other rows add gross price to dTotal and their discount separately to
                        // dDescuento.
                        if(uRow.Cells["spromoid"].Value != null && uRow.Cells["spromoid"].Value != DBNull.Value)
                        {
                            dTotal += Convert.ToDecimal(uRow.Cells["subtotal"].Value);
                        }
                        else
                        {
                            // The (int) unbox throws unless the cell holds an int; the catch then
                            // skips that row entirely, so it adds to neither sum.
                            dDescuento += ((int)uRow.Cells["cantidad"].Value) * Convert.ToDecimal(uRow.Cells["descuento"].Value);
                            dTotal += ((int)uRow.Cells["cantidad"].Value) * Convert.ToDecimal(uRow.Cells["precioventa"].Value);                            
                        }                        
                    }
                    catch { }
                }

                // The subtotal shown is the gross sum before discount. txtTotalHidden briefly
                // holds this value and is overwritten with the final total further down.
                txtSubTotal.Value = txtTotalHidden.Value = txtSubtotalHidden.Value = dTotal;
                txtDescuento.Value = txtDescuentoHidden.Value = dDescuento;

                // Tax is charged on the discounted amount unless the invoice is exempt. For
                // example, gross 200, discount 20 and a branch rate of 15 give (200 − 20) × 15/100
                // = 27, so the total is 207.
                if (esExenta)
                {
                    txtImpuesto.Value = 0.00M;
                    txtImpuestoHidden.Value = 0.00M;
                }
                else
                {
                    txtImpuesto.Value = txtImpuestoHidden.Value = (dTotal - dDescuento) * (soSucursal.Impuesto / 100);                    
                }
                // The total adds the tax as it was just written to txtImpuesto, so both branches
                // above feed this line.
                txtTotalHidden.Value = txtTotal.Value = dTotal - dDescuento + txtImpuesto.Value;
            }
            else
            {
                txtSubTotal.Value = 0.00M;
                txtDescuento.Value = 0.00M;
                txtImpuesto.Value = 0.00M;
                txtTotal.Value = 0.00M;
                txtSubtotalHidden.Value = 0.00M;
                txtDescuentoHidden.Value = 0.00M;
                txtImpuestoHidden.Value = 0.00M;
                txtTotalHidden.Value = 0.00M;
            }
        }

        /// <summary>
        /// Reads the service associations of a base product, one row per associated product. Each
        /// row gives the base quantity that triggers it (cantidad_b), the associated code, its
        /// quantity and its discount percent.
        /// </summary>
        private ArrayList Services(string sCodigoProducto)
        {
            ArrayList aReturn = new ArrayList();
            bool bInDb = false;            

            // The code is bound as a parameter rather than concatenated into the SQL. Only tipo
            // 'S' associations are selected.
            PgSqlCommand pscServicios = new PgSqlCommand("SELECT cantidad_b, codigoproducto_r, cantidad,descuento FROM t_producto_producto WHERE codigoproducto_b = :codigoproducto AND tipo = 'S';", pscConnection);
            pscServicios.Parameters.Add("codigoproducto", PgSqlType.Char).Value = sCodigoProducto;

            try
            {
                PgSqlDataReader pdrServicios = pscServicios.ExecuteReader();

                while (pdrServicios.Read())
                {
                    bInDb = true;                    

                    ServicioAsociado sa = new ServicioAsociado();

                    // The base code is stored trimmed, but the cache key below uses the untrimmed
                    // argument.
                    sa.CodigoProducto_B = sCodigoProducto.Trim();
                    sa.Cantidad_B = pdrServicios.GetInt32(0);
                    sa.CodigoProducto_R = pdrServicios.GetString(1).Trim();
                    sa.Cantidad_R = pdrServicios.GetInt32(2);
                    sa.Descuento = pdrServicios.GetDecimal(3);

                    aReturn.Add(sa);
                }

                // Only non-empty results are cached. A product with no services is queried again
                // on each check. Hashtable.Add throws on a duplicate key, so callers must check
                // the cache first, as CheckForServices does.
                if (bInDb)
                {
                    hServicios.Add(sCodigoProducto, aReturn);
                }
            }
            catch (PgSqlException pe)
            {
                // A database error is reported to the user and an empty or partial list is
                // returned. That result is not cached.
                AlertasSistema.Error(pe.Message);
            }
            return aReturn;
        }

        /// <summary>
        /// Runs for a product code cell. It gets the code's service list from the cache or the
        /// database, then makes sure each associated service appears in the invoice with tipo "S".
        /// </summary>
        private void CheckForServices(UltraGridCell uCell)
        {            
            ArrayList alServicios;
            bool bHasServices = false;

            // The cell value object is used as the Hashtable key, so it must equal the key string
            // stored by Services.
            if(hServicios.Contains(uCell.Value))
            {
                alServicios  = hServicios[uCell.Value] as ArrayList;
            }
            else
            {
                alServicios = Services(uCell.Value as string);
            }

            foreach(ServicioAsociado sa in alServicios)
            {
                bHasServices = true;

                if(!IsInFactura(sa.CodigoProducto_R, "S"))
                {
                    // The service is not yet in the invoice, so it is added as a new row. The base
                    // row's current price is passed along.
                    AddProducto(sa.CodigoProducto_R, sa.Cantidad_R, "S",sa.Descuento, Convert.ToDecimal(uCell.Row.Cells["precioventa"].Value));
                }
                else
                {
                    // The service row already exists, so its quantity is recomputed from all base
                    // rows currently in the grid rather than simply added to.
                    IncrementarCantidadFactura(sa.CodigoProducto_B, sa.Cantidad_B, sa.CodigoProducto_R, sa.Cantidad_R, "S",sa.Descuento, Convert.ToDecimal(uCell.Row.Cells["precioventa"].Value));
                }
            }
            // The base row is marked "S" only if at least one association was found.
            if(bHasServices)
            {
                uCell.Row.Cells["tipo"].Value = "S";
            }
        }

        /// <summary>
        /// Same pattern as Services but for combo associations (tipo 'C'). Cantidad_B is fixed at
        /// 1, so every unit of the base product counts toward the combo.
        /// </summary>
        private ArrayList Combo(string sCodigoProducto)
        {
            ArrayList aReturn = new ArrayList();
            bool bInDb = false;

            PgSqlCommand pscServicios = new PgSqlCommand("SELECT codigoproducto_r, cantidad,descuento FROM t_producto_producto WHERE codigoproducto_b = :codigoproducto AND tipo = 'C';", pscConnection);
            pscServicios.Parameters.Add("codigoproducto", PgSqlType.Char).Value = sCodigoProducto;

            try
            {
                PgSqlDataReader pdrServicios = pscServicios.ExecuteReader();

                while (pdrServicios.Read())
                {
                    bInDb = true;

                    ServicioAsociado sa = new ServicioAsociado();

                    sa.CodigoProducto_B = sCodigoProducto.Trim();
                    sa.Cantidad_B = 1;
                    sa.CodigoProducto_R = pdrServicios.GetString(0).Trim();
                    sa.Cantidad_R = pdrServicios.GetInt32(1);
                    sa.Descuento = pdrServicios.GetDecimal(2);

                    aReturn.Add(sa);
                }

                if (bInDb)
                {
                    // Caches non-empty combo lists in hCombos under the untrimmed code, mirroring
                    // the services cache.
                    hCombos.Add(sCodigoProducto, aReturn);
                }
            }
            catch (PgSqlException pe)
            {
                AlertasSistema.Error(pe.Message);
            }
            return aReturn;
        }

        private void CheckForCombo(UltraGridCell uCell)
        {
                // Combo expansion is skipped entirely while RecuperandoFactura is set, so restored
                // rows are neither added nor rescaled.
                if (!RecuperandoFactura)
                {
                ArrayList alCombo;
                    bool bHasServices = false;

                    if (hCombos.Contains(uCell.Value))
                    {
                        alCombo = hCombos[uCell.Value] as ArrayList;
                    }
                    else
                    {
                        alCombo = Combo(uCell.Value as string);
                    }

                    foreach (ServicioAsociado sa in alCombo)
                    {
                        bHasServices = true;

                        if (!IsInFactura(sa.CodigoProducto_R, "C"))
                        {
                            AddProducto(sa.CodigoProducto_R, sa.Cantidad_R, "C", sa.Descuento, Convert.ToDecimal(uCell.Row.Cells["precioventa"].Value));
                        }
                        else
                        {
                            IncrementarCantidadFactura(sa.CodigoProducto_B, sa.Cantidad_B, sa.CodigoProducto_R, sa.Cantidad_R, "C", sa.Descuento, Convert.ToDecimal(uCell.Row.Cells["precioventa"].Value));
                        }
                    }
                    if (bHasServices)
                    {
                        // Marks the base row as a combo once any combo component has been handled.
                        uCell.Row.Cells["tipo"].Value = "C";
                    }
                }
        }

        /// <summary>
        /// Rescales the existing row for an associated product after its base quantity changes,
        /// then reprices its discount. Product and inventory records are loaded up front for the
        /// discount and price-tier lookups.
        /// </summary>
        private void IncrementarCantidadFactura(string sCodigoProducto_B, int iCantidad_B, string sCodigoProducto, int iCantidad, string sTipo, decimal pDescuento, decimal pPrecio)
        {
            Producto prod_x = new Producto(pscConnection);
            prod_x.RecuperarRegistro(sCodigoProducto);

            Galnelin.Core.Inventario iInventario = new Galnelin.Core.Inventario(pscConnection);
            iInventario.RecuperarRegistro(sCodigoProducto, this.soSucursal.NumSucursal);

            UltraGridRow uRow = null;
            int iCantidadCombo = 0;

            // In a single pass, the last row matching the associated code and tipo becomes the
            // target. Quantities are summed for the base product's rows and for every row whose
            // code lists this associated product in the cache.
            foreach (UltraGridRow tRow in grdDetalle.Rows)
            {
                if (((string)tRow.Cells["codigoproducto"].Value).Equals(sCodigoProducto.Trim()) && ((string)tRow.Cells["tipo"].Value).Equals(sTipo))
                {
                    uRow = tRow;
                }

                if (((string)tRow.Cells["codigoproducto"].Value).Equals(sCodigoProducto_B) || ReverseAsociation((string)tRow.Cells["codigoproducto"].Value,sCodigoProducto,sTipo))
                {
                    iCantidadCombo += (int)tRow.Cells["cantidad"].Value;
                }
            }

            // Nothing is changed when no matching row is found.
            if(uRow != null)
            {                
                // Below the trigger quantity the row keeps the base association quantity.
                // Otherwise it scales by whole blocks: with cantidad_b 2, cantidad 1 and 5 base
                // units, the result is ceil(5/2) × 1 = 3.
                if(iCantidadCombo < iCantidad_B)
                {
                    uRow.Cells["cantidad"].Value = iCantidad;
                }
                else
                {
                    uRow.Cells["cantidad"].Value = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(iCantidadCombo) / Convert.ToDouble(iCantidad_B))) * iCantidad;
                }

                // The agreed price tier starts from the invoice's billing type. It can be replaced
                // per product when a credit account is set.
                int _tipoprecioacordado = (int)tTipoFacturacion;
                if (sCuentaCredito != "")
                {
                    _tipoprecioacordado = this.ObtenerTipoPrecioAcordado(iInventario.CodigoProducto.Trim(), sCuentaCredito, _tipoprecioacordado);
                }
                uRow.Cells["tipoprecioacordado"].Value = _tipoprecioacordado;

                // For non-special products, DevuelveDescuentoEspeciales returns a two-element
                // array: the percent at index 0 and a TiposDescuentos value at index 1.
                if (!prod_x.EsEspecial)
                {
                    object[] _descuentodatos = new object[2];

                    _descuentodatos = DevuelveDescuentoEspeciales(sCodigoProducto.Trim(), sCuentaCredito, (TipoFacturacion)_tipoprecioacordado, cdDetalle);

                    if (sCuentaCredito != "")
                    {
                        // A positive credit-customer discount locks both price and discount and
                        // clears the mandatory percent. For example, 15% of a price of 80 gives a
                        // discount of 12.00.
                        if((TiposDescuentos)_descuentodatos[1] == TiposDescuentos.DescuentoClienteCredito)
                        {
                            if ((decimal)_descuentodatos[0] > 0.00M)
                            {
                                uRow.Cells["porcentaje_descuento_obligatorio"].Value = 0;
                                uRow.Cells["permitir_cambio_precio"].Value = false;
                                uRow.Cells["permitir_cambio_descuento"].Value = false;
                                uRow.Cells["descuento"].Value = Math.Round((decimal)uRow.Cells["precioventa"].Value * ((decimal)_descuentodatos[0] / 100), 2);
                            }
                        }
                        else if ((TiposDescuentos)_descuentodatos[1] == TiposDescuentos.DescuentoObligatorio)
                        {
                            if ((decimal)_descuentodatos[0] > 0.00M)
                            {
                                uRow.Cells["porcentaje_descuento_obligatorio"].Value = (decimal)_descuentodatos[0];
                                uRow.Cells["permitir_cambio_precio"].Value = true;
                                uRow.Cells["permitir_cambio_descuento"].Value = true;
                                uRow.Cells["descuento"].Value = Math.Round((decimal)uRow.Cells["precioventa"].Value * ((decimal)_descuentodatos[0] / 100), 2);
                            }                            
                        }
                    }
                    else
                    {
                        if ((TiposDescuentos)_descuentodatos[1] == TiposDescuentos.DescuentoObligatorio)
                        {
                            if ((decimal)_descuentodatos[0] > 0.00M)
                            {
                                uRow.Cells["porcentaje_descuento_obligatorio"].Value = (decimal)_descuentodatos[0];
                                uRow.Cells["permitir_cambio_precio"].Value = true;
                                uRow.Cells["permitir_cambio_descuento"].Value = true;
                                uRow.Cells["descuento"].Value = Math.Round((decimal)uRow.Cells["precioventa"].Value * ((decimal)_descuentodatos[0] / 100), 2);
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
                }
                else
                {
                    uRow.Cells["permitir_cambio_precio"].Value = true;
                    uRow.Cells["permitir_cambio_descuento"].Value = false;
                    uRow.Cells["porcentaje_descuento_obligatorio"].Value = 0;
                    uRow.Cells["descuento"].Value = 0;
                }

            }                        
            // The subtotal is recomputed from the final price, discount and quantity. Update
            // commits the row edits to the bound data source.
            if (uRow != null)
            {
                uRow.Cells["subtotal"].Value = (Convert.ToDecimal(uRow.Cells["precioventa"].Value) - Convert.ToDecimal(uRow.Cells["descuento"].Value)) * (int)uRow.Cells["cantidad"].Value;
                uRow.Update();
            }
        }

        /// <summary>
        /// Returns true when the given row code is a cached base product whose service or combo
        /// list contains the associated code. It lets rows of other base products that share the
        /// same associated product count toward its quantity. Only cached lists are checked, with
        /// no database query.
        /// </summary>
        private bool ReverseAsociation(string sCodigoProducto_B, string sCodigoProducto_R, string sTipo)
        {
            if (sTipo == "S")
            {
                if (hServicios.ContainsKey(sCodigoProducto_B))
                {
                    ArrayList alServicios = hServicios[sCodigoProducto_B] as ArrayList;
                    foreach (ServicioAsociado sa in alServicios)
                    {
                        if (sCodigoProducto_R == sa.CodigoProducto_R)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                if (hCombos.ContainsKey(sCodigoProducto_B))
                {
                    ArrayList alServicios = hCombos[sCodigoProducto_B] as ArrayList;
                    foreach (ServicioAsociado sa in alServicios)
                    {
                        if (sCodigoProducto_R == sa.CodigoProducto_R)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The inverse of IncrementarCantidadFactura, used when base quantity goes down. It counts
        /// the related base rows the same way and shrinks or removes the associated product's row.
        /// </summary>
        private void DecrementarCantidadFactura(string sCodigoProducto_B, int iCantidad_B, string sCodigoProducto, int iCantidad, int iCantidad_P, string sTipo)
        {
            UltraGridRow uRow = null;
            int iCantidadCombos = 0;

            foreach (UltraGridRow tRow in grdDetalle.Rows)
            {
                if (((string)tRow.Cells["codigoproducto"].Value).Equals(sCodigoProducto) && ((string)tRow.Cells["tipo"].Value).Equals(sTipo))
                {
                    uRow = tRow;
                }

                if (((string)tRow.Cells["codigoproducto"].Value).Equals(sCodigoProducto_B) || ReverseAsociation((string)tRow.Cells["codigoproducto"].Value, sCodigoProducto, sTipo))
                {
                    iCantidadCombos += (int)tRow.Cells["cantidad"].Value;
                }
            }

            // BeforeRowsDeleted handlers are switched off so the row deletion below does not run
            // them. They are switched back on at the end.
            grdDetalle.EventManager.SetEnabled(GridEventIds.BeforeRowsDeleted, false);

            if(uRow != null)
            {
                // With no related base units the row drops to 0, and it is deleted below. Under
                // the trigger quantity it falls back to the base association quantity.
                if(iCantidadCombos == 0)
                {
                    uRow.Cells["cantidad"].Value = 0;
                }
                else if (iCantidadCombos < iCantidad_B)
                {
                    uRow.Cells["cantidad"].Value = iCantidad;
                }
                else
                {
                    // iCantidad_P is subtracted from the counted total before scaling. For
                    // example, with 6 counted, iCantidad_P 2, cantidad_b 2 and cantidad 1, the
                    // result is ceil(4/2) × 1 = 2.
                    uRow.Cells["cantidad"].Value = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(iCantidadCombos - iCantidad_P) / Convert.ToDouble(iCantidad_B))) * iCantidad;
                }                
            }

            // Any row left at zero or below is removed. Passing false to Delete suppresses the
            // confirmation prompt.
            if(uRow != null && (int)uRow.Cells["cantidad"].Value <= 0)
            {
                uRow.Delete(false);
            }

            grdDetalle.EventManager.SetEnabled(GridEventIds.BeforeRowsDeleted, true);
        }

        /// <summary>
        /// Checks the detail DataTable, not the grid, for a row with this code and tipo. Single
        /// quotes are doubled so they stay literal in the DataTable.Select filter expression. Null
        /// arguments are treated as empty strings.
        /// </summary>
        private bool IsInFactura(string sCodigoProducto, string sTipo)
        {
            if (dsCotizacion1.cotizacionesdetalle.Select("codigoproducto = '" + (sCodigoProducto ?? "").Replace("'", "''") + "' AND tipo = '" + (sTipo ?? "").Replace("'", "''") + "'").Length > 0)
            {
                return true;                
            }            

            return false;
        }

        /// <summary>
        /// Appends a new grid row for an associated product. It fills in description, stock at this
        /// branch, tier price and discount, then its subtotal.
        /// </summary>
        private void AddProducto(string sCodigo, int iCantidad, string sTipo, decimal pDescuento, decimal Precio)
        {
            // Replaces the shared cdDetalle field with a fresh detail object.
            // CalcularPrecioProductoEnCombo and DevuelveDescuentoEspeciales read this field later
            // in the same call.
            cdDetalle = new CotizacionDetalle(pscConnection);
            Producto p = new Producto(pscConnection);
            p.RecuperarRegistro(sCodigo);

            Galnelin.Core.Inventario iInventario = new Galnelin.Core.Inventario(pscConnection);
            iInventario.RecuperarRegistro(sCodigo, this.soSucursal.NumSucursal);

            UltraGridRow uRow = grdDetalle.DisplayLayout.Bands[0].AddNew();

            uRow.Cells["codigoproducto"].Value = sCodigo;
            uRow.Cells["descripcion"].Value = p.Descripcion;
            uRow.Cells["cantidad"].Value = iCantidad;
            uRow.Cells["inventario"].Value = iInventario.Cantidad;                        
            uRow.Cells["tipo"].Value = sTipo;

            // The price is computed from the agreed tier, and that call also writes
            // tipoprecioacordado and colors the price cell.
            uRow.Cells["precioventa"].Value = CalcularPrecioProductoEnCombo(sCodigo, iInventario, uRow);
            // The association discount percent is rounded up to a whole unit: 10% of 99.50 is
            // 9.95, which becomes 10. Later branches overwrite it in most cases. It survives only
            // when no override applies, such as a zero mandatory percent.
            uRow.Cells["descuento"].Value = Math.Ceiling(Convert.ToDecimal(uRow.Cells["precioventa"].Value) * (decimal)pDescuento / 100);

            int _tipoprecioacordado = (int)tTipoFacturacion;
            if (sCuentaCredito != "")
            {
                _tipoprecioacordado = this.ObtenerTipoPrecioAcordado(iInventario.CodigoProducto.Trim(), sCuentaCredito, _tipoprecioacordado);
            }
            uRow.Cells["tipoprecioacordado"].Value = _tipoprecioacordado;

            if (!p.EsEspecial)
            {
                object[] _descuentodatos = new object[2];

                _descuentodatos = DevuelveDescuentoEspeciales(sCodigo.Trim(), sCuentaCredito, (TipoFacturacion)_tipoprecioacordado, cdDetalle);

                if (sCuentaCredito != "")
                {
                    if((TiposDescuentos)_descuentodatos[1] == TiposDescuentos.DescuentoClienteCredito)
                    {
                        if ((decimal)_descuentodatos[0] > 0.00M)
                        {
                            uRow.Cells["porcentaje_descuento_obligatorio"].Value = 0;
                            uRow.Cells["permitir_cambio_precio"].Value = false;
                            uRow.Cells["permitir_cambio_descuento"].Value = false;
                            uRow.Cells["descuento"].Value = Math.Round((decimal)uRow.Cells["precioventa"].Value * ((decimal)_descuentodatos[0] / 100), 2);
                        }
                    }
                    else if ((TiposDescuentos)_descuentodatos[1] == TiposDescuentos.DescuentoObligatorio)
                    {
                        if ((decimal)_descuentodatos[0] > 0.00M)
                        {
                            uRow.Cells["porcentaje_descuento_obligatorio"].Value = (decimal)_descuentodatos[0];
                            uRow.Cells["permitir_cambio_precio"].Value = true;
                            uRow.Cells["permitir_cambio_descuento"].Value = true;
                            uRow.Cells["descuento"].Value = Math.Round((decimal)uRow.Cells["precioventa"].Value * ((decimal)_descuentodatos[0] / 100), 2);
                        }
                    }
                }
                else
                {
                    if ((TiposDescuentos)_descuentodatos[1] == TiposDescuentos.DescuentoObligatorio)
                    {
                        if ((decimal)_descuentodatos[0] > 0.00M)
                        {
                            uRow.Cells["porcentaje_descuento_obligatorio"].Value = (decimal)_descuentodatos[0];
                            uRow.Cells["permitir_cambio_precio"].Value = true;
                            uRow.Cells["permitir_cambio_descuento"].Value = true;
                            uRow.Cells["descuento"].Value = Math.Round((decimal)uRow.Cells["precioventa"].Value * ((decimal)_descuentodatos[0] / 100), 2);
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
            }
            else
            {
                uRow.Cells["permitir_cambio_precio"].Value = true;
                uRow.Cells["permitir_cambio_descuento"].Value = false;
                uRow.Cells["porcentaje_descuento_obligatorio"].Value = 0;
                uRow.Cells["descuento"].Value = 0;
            }

            // The new row's subtotal uses the iCantidad passed in, which is the same value written
            // to cantidad above.
            uRow.Cells["subtotal"].Value = (Convert.ToDecimal(uRow.Cells["precioventa"].Value) - Convert.ToDecimal(uRow.Cells["descuento"].Value)) * iCantidad;
            uRow.Update();
        }

        /// <summary>
        /// Returns the unit price for the product's agreed price tier: Detallista, Flota or
        /// Mayorista. Each tier has its own cell color. A tier outside these three yields 0.00.
        /// </summary>
        private decimal CalcularPrecioProductoEnCombo(string codigo, Galnelin.Core.Inventario iInventario, UltraGridRow uRow)
        {
            bool b = false;
            // The product comes from the shared cdDetalle when one exists. Otherwise a new,
            // unloaded Producto is used.
            Producto p = this.cdDetalle != null ? this.cdDetalle.Producto : new Producto(pscConnection);
            
            int _tipoprecioacordado = (int)tTipoFacturacion;
            if(sCuentaCredito != "")
            {
                _tipoprecioacordado = this.ObtenerTipoPrecioAcordado(iInventario.CodigoProducto.Trim(), sCuentaCredito, _tipoprecioacordado);
            }

            uRow.Cells["tipoprecioacordado"].Value = _tipoprecioacordado;

            switch ((TipoFacturacion)_tipoprecioacordado)
            {
                case TipoFacturacion.Detallista:
                    uRow.Cells["precioventa"].Appearance.BackColor = ColorPrecioDetalle.Color;
                    // When bMonedaBase is set, the tier price is passed through
                    // mcCambio.CambioLocalBase before it is returned.
                    if (bMonedaBase)
                    {
                        // Retornar precio de acuerdo a la Moneda seleccionada.
                        return mcCambio.CambioLocalBase(p.CalcularPrecio(iInventario, ref b, codigotipoprecio, mcCambio.Base.CodigoMoneda));
                    }
                    else
                    {
                        return p.CalcularPrecio(iInventario, ref b, codigotipoprecio, mcCambio.Base.CodigoMoneda);
                    }
                case TipoFacturacion.Flota:
                    uRow.Cells["precioventa"].Appearance.BackColor = ColorPrecioFlota.Color;
                    if (bMonedaBase)
                    {
                        // Retornar precio de acuerdo a la Moneda seleccionada.
                        return mcCambio.CambioLocalBase(p.CalcularPrecioFlota(iInventario, ref b, codigotipoprecio, mcCambio.Base.CodigoMoneda));
                    }
                    else
                    {
                        return p.CalcularPrecioFlota(iInventario, ref b, codigotipoprecio, mcCambio.Base.CodigoMoneda);
                    }
                case TipoFacturacion.Mayorista:
                    uRow.Cells["precioventa"].Appearance.BackColor = ColorPrecioMayorista.Color;
                    if (bMonedaBase)
                    {
                        // Retornar precio de acuerdo a la Moneda seleccionada.
                        return mcCambio.CambioLocalBase(p.CalcularPrecioMayorista(iInventario, ref b, codigotipoprecio, mcCambio.Base.CodigoMoneda));
                    }
                    else
                    {
                        return p.CalcularPrecioMayorista(iInventario, ref b, codigotipoprecio, mcCambio.Base.CodigoMoneda);
                    }
                default:
                    return 0.00M;
            }
        }
	}
}
