/*
 * Exposes the invoice detail control's settings and totals to its host form and manages the grid's
 * row life cycle. Connection must be assigned before Sucursal and before the loyalty customer ids,
 * because those setters query the database through it and read the stored branch. Detail rows live
 * in the bound quotation dataset. The totals boxes are refreshed through CalcularTotal after rows
 * change. Promotion child rows point to their parent row through celda_padre, and applied
 * promotions are tracked in CombosPromosAplicadosAFactura. The deletion path and CheckBlanks prune
 * that list using each row's objeto_detalle_promo entries.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using Infragistics.Win.UltraWinGrid;
using Galnelin.Core.Facturacion;
using Devart.Data.PostgreSql;
using Infragistics.Win;
using Galnelin.Core;
using Galnelin.Core.Cache;
using static Galnelin.Core.Tools;
using Infragistics.Win.UltraWinEditors;
using SistemaLealtad.Clases;
using Galnelin.Core.Facturacion.Detalle.V2;
using Galnelin.Bodega.V2.Facturacion.Clases;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public partial class cDetalleFactura : UserControl
    {
        public InventariosCache InventariosCache
        {
            get { return iCache; }
        }

        public ProductosCache ProductosCache
        {
            get { return pCache; }
        }

        /// <summary>
        /// The four total properties read back the text boxes, so they show the figures from the
        /// last CalcularTotal run rather than computing anything on read.
        /// </summary>
        public decimal SubTotal
        {
            get { return txtSubTotal.Value; }
        }

        public decimal Descuento
        {
            get { return txtDescuento.Value; }
        }

        public decimal Impuesto
        {
            get { return txtImpuesto.Value; }
        }

        public decimal Total
        {
            get { return txtTotal.Value; }
        }

        public bool EsExenta
        {
            get { return esExenta; }
            // Every assignment recalculates the totals, even if the value does not change, so the
            // displayed figures follow the exemption flag at once.
            set
            {
                esExenta = value;
                CalcularTotal();
            }
        }

        public bool EsOrdenTrabajo
        {
            get { return esOrdenTrabajo; }
            // Unlike EsExenta, assigning this only stores the flag and triggers no recalculation.
            set
            {
                esOrdenTrabajo = value;
            }
        }

        public int CodigoTipoPrecio
        {
            get
            {
                return codigotipoprecio;
            }
            set
            {
                codigotipoprecio = value;
            }
        }

        /// <summary>
        /// Write-only; the setters below and AddProducto_desde_promocion create their data objects
        /// with this connection.
        /// </summary>
        public Devart.Data.PostgreSql.PgSqlConnection Connection
        {
            set { pscConnection = value; }
        }

        /// <summary>
        /// Loyalty promotion list for the current customer; the ClienteExclusivo and ClienteExperto
        /// setters replace it, and Clear sets it to null.
        /// </summary>
        public SistemaLealtad.Clases.BolsonProductoEnPromocion ListaProductoEnPromocion
        {
            get;
            set;
        }

        /// <summary>
        /// Branch-wide promotion list, loaded by the Sucursal setter and left untouched by Clear.
        /// </summary>
        public SistemaLealtad.Clases.BolsonProductoEnPromocionalesGeneral ListaProductoEnPromocionGeneralSinTarjeta
        {
            get;
            set;
        }

        public int ClienteExclusivo
        {
            get { return iClienteExclusivo; }
            // Zero or negative values are ignored and leave the stored id unchanged. A positive id
            // also reloads the loyalty promotion list for the stored branch, so Sucursal must
            // already be set. Without a connection the id is still stored, but an error dialog
            // appears and no list is loaded.
            set
            {
                if (value > 0)
                {
                    iClienteExclusivo = value;
                    if (pscConnection != null)
                    {
                        SistemaLealtad.Clases.BolsonProductoEnPromocion aux = new SistemaLealtad.Clases.BolsonProductoEnPromocion(pscConnection, soSucursal.NumSucursal, ClienteExclusivo);
                        ListaProductoEnPromocion = aux;
                    }
                    else
                        global::Core.Clases.CajaDialogo.CajaDialogo.Error("No esta inicializada la conexión con la base de datos");
                }
            }
        }

        public int ClienteExperto
        {
            get { return iClienteExperto; }
            // Same pattern as ClienteExclusivo, except that an exclusive id takes precedence. If a
            // nonzero exclusive id is already stored, the expert id is kept but the promotion list
            // stays the exclusive customer's. Setting the expert id first and the exclusive id
            // afterwards ends with the exclusive customer's list as well.
            set
            {
                if (value > 0)
                {
                    iClienteExperto = value;
                    if (pscConnection != null)
                    {
                        if (iClienteExclusivo == 0)
                        {
                            SistemaLealtad.Clases.BolsonProductoEnPromocion aux = new SistemaLealtad.Clases.BolsonProductoEnPromocion(pscConnection, soSucursal.NumSucursal, ClienteExperto);
                            ListaProductoEnPromocion = aux;
                        }
                    }
                    else
                        global::Core.Clases.CajaDialogo.CajaDialogo.Error("No esta inicializada la conexión con la base de datos");
                }
            }
        }

        public Sucursal Sucursal
        {
            // Opens the connection if needed and stores the branch. It builds the exchange-rate
            // helper the first time only, then loads the branch's general promotions with their
            // product details.
            set
            {
                if (pscConnection.State != ConnectionState.Open)
                    pscConnection.Open();
                soSucursal = value;
                LoadMonedas();
                if (pscConnection != null)
                {
                    SistemaLealtad.Clases.BolsonProductoEnPromocionalesGeneral aux = new SistemaLealtad.Clases.BolsonProductoEnPromocionalesGeneral(pscConnection, soSucursal.NumSucursal);
                    aux.CargarDetalleProductoPromocion();

                    ListaProductoEnPromocionGeneralSinTarjeta = aux;
                }
            }
        }

        public string User
        {
            set { sUser = value; }
        }

        /// <summary>
        /// Besides its plain use, AddProducto_desde_promocion casts this value to int as the
        /// default agreed price type, and only the Factura value enables loyalty discounts there.
        /// </summary>
        public TipoFacturacion TipoFacturacion
        {
            get { return tTipoFacturacion; }
            set { tTipoFacturacion = value; }
        }

        public TiposPago TipoPago
        {
            get { return tPago; }
            set { tPago = value; }
        }

        public TiposFactura TipoFactura
        {
            set { tFactura = value; }
        }

        public bool MonedaBase
        {
            get
            {
                return bMonedaBase;
            }

            set
            {
                bMonedaBase = value;
            }
        }

        /// <summary>
        /// Trimmed both when stored and when read. An empty string means no credit account: the
        /// agreed-price lookup is skipped and the cash branch of the discount rules is taken.
        /// </summary>
        public string CuentaCredito
        {
            get
            {
                return sCuentaCredito.Trim();
            }
            set
            {
                sCuentaCredito = value.ToString().Trim();
            }
        }

        public Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion Cotizacion
        {
            // Rebinds the grid to the new dataset and then drops any data bindings on the totals
            // boxes.
            set
            {
                dsCotizacion1 = value;
                grdDetalle.DataSource = dsCotizacion1;
                BindControls();
            }
        }

        /// <summary>
        /// Resets the customer ids through the fields because the setters ignore zero. The
        /// branch-wide promotion list is kept, and totals are recomputed on the now empty detail.
        /// </summary>
        public void Clear()
        {
            dsCotizacion1.cotizacionesdetalle.Clear();
            ListaProductoEnPromocion = null;
            iClienteExclusivo = 0;
            iClienteExperto = 0;
            CalcularTotal();
        }

        /// <summary>
        /// Messages are appended to sMessage, never replacing what the caller already put there.
        /// CheckBlanks runs first so empty rows are dropped and _ErrorCell is fresh. The
        /// zero-quantity check comes before the empty-grid check, so at most one message is added
        /// per call.
        /// </summary>
        public bool IsOk(ref string sMessage)
        {
            CheckBlanks();
            CalcularTotal();

            if (_ErrorCell != null)
            {
                sMessage = sMessage + "La cantidad de un producto en el detalle de la factura no puede estar en cero.\n";
                return false;
            }

            if (grdDetalle.Rows.Count == 0)
            {
                sMessage = sMessage + "No se ha ingresado ningun producto en el detalle de la factura.\n";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds a read-only child row for product sCodigo that a promotion attaches to parent row
        /// e. Grid events are switched off while the cells are filled so cell-change handlers do
        /// not run on every assignment. Pricing then follows one of two paths: the loyalty path
        /// when a loyalty customer is billed as Factura, otherwise the special and mandatory
        /// discount rules. The line subtotal is written last.
        /// </summary>
        private void AddProducto_desde_promocion(UltraGridRow e, string sCodigo, int iCantidad, string sTipo, decimal pDescuento, decimal Precio)
        {
            cdDetalle = new CotizacionDetalle(pscConnection);
            Producto pro = new Producto(pscConnection);
            pro.RecuperarRegistro(sCodigo);
            Inventario inv = new Inventario(pscConnection);
            inv.RecuperarRegistro(sCodigo, soSucursal.NumSucursal);

            UltraGridRow f = grdDetalle.DisplayLayout.Bands[0].AddNew();
            grdDetalle.EventManager.AllEventsEnabled = false;


            f.Cells["sucursal"].Value = e.Cells["sucursal"].Value;
            f.Cells["numerocotizacion"].Value = e.Cells["numerocotizacion"].Value;

            f.Cells["tipo"].Value = "C";
            f.Cells["codigoproducto"].Value = sCodigo;
            f.Cells["descripcion"].Value = pro.Descripcion;
            f.Cells["cantidad"].Value = iCantidad;
            f.Cells["inventario"].Value = inv.Cantidad;
            f.Cells["tipo"].Value = sTipo;
            // Stores the parent row object itself; grdDetalle_BeforeRowsDeleted compares its
            // product code to find and remove this child when the parent is deleted.
            f.Cells["celda_padre"].Value = e;
            f.Cells["es_producto_promocional"].Value = true;
            f.Activation = Activation.NoEdit;

            // When the promotion gives more units of the parent's own product, the child copies
            // the parent's price and discount. A different product is priced through
            // CalcularPrecioProductoEnCombo and starts with no discount.
            if (sCodigo.Trim() == e.Cells["codigoproducto"].Value.ToString().Trim())
            {
                f.Cells["precioventa"].Value = e.Cells["precioventa"].Value;
                f.Cells["descuento"].Value = e.Cells["descuento"].Value;
            }
            else
            {
                f.Cells["precioventa"].Value = CalcularPrecioProductoEnCombo(sCodigo, inv, f);
                f.Cells["descuento"].Value = 0;
            }

            f.Cells["permitir_cambio_precio"].Value = false;
            f.Cells["permitir_cambio_descuento"].Value = false;

            // Defaults to the billing type's numeric value; with a credit account,
            // ObtenerTipoPrecioAcordado may return a per-product agreed price type instead.
            int iTipoPrecioAcordado = (int)tTipoFacturacion;
            if (sCuentaCredito != "")
            {
                iTipoPrecioAcordado = ObtenerTipoPrecioAcordado(inv.CodigoProducto.Trim(), sCuentaCredito, iTipoPrecioAcordado);
            }
            f.Cells["tipoprecioacordado"].Value = iTipoPrecioAcordado;

            grdDetalle.EventManager.AllEventsEnabled = true;

            // bPromocionLealtad becomes true for any loyalty customer billed as Factura, even if
            // no promotion matches. In that case the standard discount rules below are skipped,
            // and the child keeps the discount set above unless a matching promotion overwrites
            // it.
            bool bPromocionLealtad = false;
            if (ClienteExclusivo > 0 || ClienteExperto > 0)
            {
                if (TipoFacturacion == TipoFacturacion.Factura)
                {
                    bPromocionLealtad = true;
                    if (e.Cells["objeto_promocion"].Value != null && e.Cells["objeto_promocion"].Value != DBNull.Value)
                    {
                        SistemaLealtad.Clases.BolsonProductoEnPromocion.ProductoConfiguracionPromocion aux_pcp = (SistemaLealtad.Clases.BolsonProductoEnPromocion.ProductoConfiguracionPromocion)e.Cells["objeto_promocion"].Value;
                        foreach (var item in aux_pcp.PromocionesAsociadas)
                        {
                            if (item.Tipo_Promocion == SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromocionExperimentaConExperiencias)
                            {
                                // Per-unit discount from the promotion percentage, rounded to two
                                // decimals. Example: price 200.00 and 15 percent gives 200.00 ×
                                // 0.15 = 30.00.
                                decimal dDescuentoUnidadesLleva = Math.Round((((Convert.ToDecimal(f.Cells["precioventa"].Value)) * ((Convert.ToDecimal(item.Porcentaje_Descuento_Unidades_Lleva)) / 100))), 2);

                                grdDetalle.EventManager.AllEventsEnabled = false;
                                f.Cells["descuento"].Value = dDescuentoUnidadesLleva;
                                grdDetalle.EventManager.AllEventsEnabled = true;

                                // Records the applied promotion in the parent row's
                                // objeto_detalle_promo list, creating the list when the cell is
                                // empty. The deletion paths match these entries against
                                // CombosPromosAplicadosAFactura.
                                ArrayList aux_sub_detalle_promo;
                                if (e.Cells["objeto_detalle_promo"].Value != null && e.Cells["objeto_detalle_promo"].Value != DBNull.Value)
                                {
                                    aux_sub_detalle_promo = (ArrayList)e.Cells["objeto_detalle_promo"].Value;
                                    SubDetallePromocionesClase aux_clase = new SubDetallePromocionesClase();
                                    aux_clase.CodigoPromo = item.PromocionID.ToString();
                                    aux_clase.NombrePromo = item.Descripcion;
                                    aux_clase.DescuentoSufrido = dDescuentoUnidadesLleva;
                                    aux_clase.CatTipoPromoAplicada = SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoEnProducto;
                                    aux_clase.Sucursal = this.soSucursal.NumSucursal;
                                    aux_sub_detalle_promo.Add(aux_clase);

                                    e.Cells["objeto_detalle_promo"].Value = aux_sub_detalle_promo;
                                }
                                else
                                {
                                    SubDetallePromocionesClase aux_clase = new SubDetallePromocionesClase();
                                    aux_clase.CodigoPromo = item.PromocionID.ToString();
                                    aux_clase.NombrePromo = item.Descripcion;

                                    aux_clase.DescuentoSufrido = dDescuentoUnidadesLleva;
                                    aux_clase.CatTipoPromoAplicada = SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoEnProducto;
                                    aux_clase.Sucursal = this.soSucursal.NumSucursal;

                                    aux_sub_detalle_promo = new ArrayList();
                                    aux_sub_detalle_promo.Add(aux_clase);
                                    e.Cells["objeto_detalle_promo"].Value = aux_sub_detalle_promo;
                                }

                                // One invoice-level entry per matching promotion, tagged as a
                                // loyalty promotion; it is removed again when the parent row's
                                // detail entries are pruned.
                                FacturaPromocionTipo xAux = new FacturaPromocionTipo(pscConnection);
                                xAux.TipoPromoAplicada = FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLealtad;
                                xAux.PromoID = item.PromocionID.ToString();
                                CombosPromosAplicadosAFactura.Add(xAux);
                            }
                        }
                    }

                }
            }

            // A special product may have its price changed but never its discount, and gets no
            // discount. Other products take the percentage in datos[0] and the discount type in
            // datos[1] from DevuelveDescuentoEspeciales.
            if (!bPromocionLealtad)
            {
                if (!pro.EsEspecial)
                {
                    object[] datos = new object[2];
                    datos = DevuelveDescuentoEspeciales(sCodigo.Trim(), sCuentaCredito, (TipoFacturacion)iTipoPrecioAcordado, cdDetalle);

                    // With a credit account, a positive credit-customer discount locks price and
                    // discount. A positive mandatory discount stores its percentage and leaves
                    // both editable. Any other case keeps the locked cells and discount set
                    // earlier.
                    if (sCuentaCredito != "")
                    {
                        if ((TiposDescuentos)datos[1] == TiposDescuentos.DescuentoClienteCredito)
                        {
                            if ((decimal)datos[0] > 0)
                            {
                                f.Cells["porcentaje_descuento_obligatorio"].Value = 0;
                                f.Cells["permitir_cambio_precio"].Value = false;
                                f.Cells["permitir_cambio_descuento"].Value = false;
                                // Example: price 150.00 and a 10 percent discount give 150.00 ×
                                // 0.10 = 15.00 per unit.
                                f.Cells["descuento"].Value = Math.Round(((decimal)f.Cells["precioventa"].Value * ((decimal)datos[0] / 100)), 2);
                            }
                        }
                        else if ((TiposDescuentos)datos[1] == TiposDescuentos.DescuentoObligatorio)
                        {
                            if ((decimal)datos[0] > 0)
                            {
                                f.Cells["porcentaje_descuento_obligatorio"].Value = datos[0];
                                f.Cells["permitir_cambio_precio"].Value = true;
                                f.Cells["permitir_cambio_descuento"].Value = true;
                                f.Cells["descuento"].Value = Math.Round(((decimal)f.Cells["precioventa"].Value * ((decimal)datos[0] / 100)), 2);
                            }
                        }
                    }
                    else
                    {
                        // Without a credit account, a mandatory discount applies only when
                        // positive. Every non-mandatory type unlocks both cells and zeroes the
                        // discount.
                        if ((TiposDescuentos)datos[1] == TiposDescuentos.DescuentoObligatorio)
                        {
                            if ((decimal)datos[0] > 0)
                            {
                                f.Cells["porcentaje_descuento_obligatorio"].Value = datos[0];
                                f.Cells["permitir_cambio_precio"].Value = true;
                                f.Cells["permitir_cambio_descuento"].Value = true;
                                f.Cells["descuento"].Value = Math.Round(((decimal)f.Cells["precioventa"].Value * ((decimal)datos[0] / 100)), 2);
                            }
                        }
                        else
                        {
                            f.Cells["permitir_cambio_precio"].Value = true;
                            f.Cells["permitir_cambio_descuento"].Value = true;
                            f.Cells["porcentaje_descuento_obligatorio"].Value = 0;
                            f.Cells["descuento"].Value = 0;
                        }
                    }

                }
                else
                {
                    f.Cells["permitir_cambio_precio"].Value = true;
                    f.Cells["permitir_cambio_descuento"].Value = false;
                    f.Cells["porcentaje_descuento_obligatorio"].Value = 0;
                    f.Cells["descuento"].Value = 0;
                }
            }

            // Line subtotal is (price − per-unit discount) × quantity; for example (150.00 −
            // 15.00) × 2 = 270.00. Update then commits the row to the bound table.
            f.Cells["subtotal"].Value = ((Convert.ToDecimal(f.Cells["precioventa"].Value) - Convert.ToDecimal(f.Cells["descuento"].Value)) * iCantidad);
            f.Update();
        }

        private void grdDetalle_Enter(object sender, EventArgs e)
        {
            // Only when no row is active: both branches move focus to the template add-row's
            // product code cell and start editing there, whatever the row count.
            if (grdDetalle.ActiveRow == null)
            {
                if (grdDetalle.Rows.Count > 0)
                {
                    grdDetalle.ActiveRow = grdDetalle.Rows.TemplateAddRow;
                    grdDetalle.ActiveCell = grdDetalle.ActiveRow.Cells["codigoproducto"];
                }
                else
                {
                    grdDetalle.ActiveRow = grdDetalle.Rows.TemplateAddRow;
                    grdDetalle.ActiveCell = grdDetalle.ActiveRow.Cells["codigoproducto"];
                }

                grdDetalle.PerformAction(UltraGridAction.EnterEditMode);
            }
        }

        /// <summary>
        /// Keeps the totals boxes in step after the grid finishes deleting rows.
        /// </summary>
        private void grdDetalle_AfterRowsDeleted(object sender, EventArgs e)
        {
            CalcularTotal();
        }

        /// <summary>
        /// The three On methods raise their events only when a handler is attached.
        /// </summary>
        protected virtual void OnLastControl()
        {
            if (LastControl != null)
                LastControl();
        }

        protected virtual void OnInputError(string sControl, string sMessage)
        {
            if (InputError != null)
                InputError(sControl, sMessage);
        }

        private void grdDetalle_Leave(object sender, EventArgs e)
        {
            // Reports the zero-quantity error left by the previous check before CheckBlanks
            // re-evaluates the rows.
            if (_ErrorCell != null)
                OnInputError("Detalle de Factura", "Error al validar la fila.");

            CheckBlanks();
        }

        protected virtual void OnF4()
        {
            if (Chain != null)
                Chain();
        }

        /// <summary>
        /// The exchange-rate helper is built once per control; a later branch assignment does not
        /// rebuild it.
        /// </summary>
        private void LoadMonedas()
        {
            if (mcCambio == null)
                mcCambio = new MonedaCambio(pscConnection, soSucursal);
        }

        private void grdDetalle_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            // The grid's confirmation prompt is suppressed, and only the first of the rows being
            // deleted is processed here.
            e.DisplayPromptMsg = false;
            UltraGridRow r = e.Rows[0];
            ArrayList a;

            if (r.Cells["codigoproducto"].Value != DBNull.Value)
            {
                // Services use the hServicios cache and everything else uses hCombos; on a cache
                // miss, Services or Combo supplies the associated items.
                if (((string)r.Cells["tipo"].Value) == "S")
                {
                    if (hServicios.ContainsKey((string)r.Cells["codigoproducto"].Value))
                        a = hServicios[(string)r.Cells["codigoproducto"].Value] as ArrayList;
                    else
                        a = Services((string)r.Cells["codigoproducto"].Value);
                }
                else
                {
                    if (hCombos.ContainsKey((string)r.Cells["codigoproducto"].Value))
                        a = hCombos[(string)r.Cells["codigoproducto"].Value] as ArrayList;
                    else
                        a = Combo((string)r.Cells["codigoproducto"].Value);
                }

                // Only a row without fila_padre_detalle removes its children. Each inner scan
                // deletes at most one child and then breaks, because deleting alters the
                // collection being enumerated; the outer loop repeats the scan up to the row
                // count. The collection-changed event is muted around each delete, and delete
                // errors are swallowed.
                if (r.Cells["fila_padre_detalle"].Value == null || r.Cells["fila_padre_detalle"].Value == DBNull.Value)
                    for (int i = 0; i < grdDetalle.Rows.Count; i++)
                    {
                        this.grdDetalle.Rows.Refresh(RefreshRow.RefreshDisplay);
                        foreach (UltraGridRow g in grdDetalle.Rows)
                        {

                            if (g.Cells["celda_padre"].Value != null && g.Cells["celda_padre"].Value != DBNull.Value)
                                if (((UltraGridRow)g.Cells["celda_padre"].Value).Cells["codigoproducto"].Value.ToString().Trim() == r.Cells["codigoproducto"].Value.ToString().Trim())
                                {
                                    this.grdDetalle.EventManager.SetEnabled(GridEventIds.BeforeRowsCollectionChanged, false);

                                    try
                                    {
                                        this.grdDetalle.Rows[g.Index].Delete(false);

                                    }
                                    catch { }
                                    this.grdDetalle.EventManager.SetEnabled(GridEventIds.BeforeRowsCollectionChanged, true);
                                    break;
                                }
                        }
                    }

                // For each associated item whose related product is on the invoice,
                // DecrementarCantidadFactura reduces that product by the deleted row's quantity.
                foreach (Components.cDetalleFactura.ServicioAsociado obj in a)
                {
                    if (IsInFactura(obj.CodigoProducto_R, (string)r.Cells["tipo"].Value))
                        DecrementarCantidadFactura(obj.CodigoProducto_B, obj.Cantidad_B, obj.CodigoProducto_R, obj.Cantidad_R, (int)r.Cells["cantidad"].Value, (string)r.Cells["tipo"].Value);
                }
            }

            // The template add-row cannot be deleted, so the deletion is cancelled and its pending
            // edits are discarded instead; both branches then refresh the totals.
            if (r.IsAddRow)
            {
                e.Cancel = true;
                r.CancelUpdate();
                CalcularTotal();
            }
            else
            {
                CalcularTotal();
            }

            // Promotions recorded on the active row's objeto_detalle_promo are taken out of
            // CombosPromosAplicadosAFactura. The first pass only counts detail entries that have a
            // match.
            if (grdDetalle.ActiveRow != null)
                if (grdDetalle.ActiveRow.Cells["objeto_detalle_promo"].Value != null && grdDetalle.ActiveRow.Cells["objeto_detalle_promo"].Value != DBNull.Value)
                {
                    int iContadorPromosAplicadasEliminadas = 0;
                    foreach (object item in (ArrayList)grdDetalle.ActiveRow.Cells["objeto_detalle_promo"].Value)
                    {
                        SubDetallePromocionesClase sdp_clase = new SubDetallePromocionesClase();
                        sdp_clase = (SubDetallePromocionesClase)item;

                        foreach (FacturaPromocionTipo prom in CombosPromosAplicadosAFactura)
                        {
                            if (sdp_clase.CodigoPromo.Trim() == prom.PromoID.ToString().Trim() &&
                                Convert.ToInt32(sdp_clase.CatTipoPromoAplicada) == Convert.ToInt32(prom.TipoPromoAplicada))
                            {
                                iContadorPromosAplicadasEliminadas++;
                                break;
                            }
                        }
                    }

                    // Removing an entry inside the foreach would break enumeration, so each pass
                    // removes one match and restarts. The loop also stops once the invoice list is
                    // empty, even if the count has not reached zero.
                    while (iContadorPromosAplicadasEliminadas > 0)
                    {
                        bool bPromoEliminada = false;
                        foreach (object item in (ArrayList)grdDetalle.ActiveRow.Cells["objeto_detalle_promo"].Value)
                        {
                            SubDetallePromocionesClase sdp_clase = new SubDetallePromocionesClase();
                            sdp_clase = (SubDetallePromocionesClase)item;

                            if (CombosPromosAplicadosAFactura.Count > 0)
                            {
                                int j = 0;
                                foreach (FacturaPromocionTipo prom in CombosPromosAplicadosAFactura)
                                {
                                    if (sdp_clase.CodigoPromo.Trim() == prom.PromoID.ToString().Trim() &&
                                        Convert.ToInt32(sdp_clase.CatTipoPromoAplicada) == Convert.ToInt32(prom.TipoPromoAplicada))
                                    {
                                        CombosPromosAplicadosAFactura.RemoveAt(j);
                                        bPromoEliminada = true;

                                        iContadorPromosAplicadasEliminadas--;
                                        break;
                                    }

                                    j++;
                                }

                                if (bPromoEliminada)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                iContadorPromosAplicadasEliminadas = 0;
                                break;
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Only when the total box has bindings, all four totals boxes lose theirs, so their values
        /// come solely from code.
        /// </summary>
        private void BindControls()
        {
            if (txtTotal.DataBindings.Count > 0)
            {
                txtTotal.DataBindings.Clear();
                txtImpuesto.DataBindings.Clear();
                txtDescuento.DataBindings.Clear();
                txtSubTotal.DataBindings.Clear();
            }
        }

        /// <summary>
        /// Works in three phases. First, blank rows are found: an add-row has its edits cancelled,
        /// other blank rows are queued, and complete rows are committed. Second, _ErrorCell is set
        /// to the first zero quantity. Third, the queued rows are deleted. Exceptions in the first
        /// two phases silently end that phase.
        /// </summary>
        private void CheckBlanks()
        {
            ArrayList a = new ArrayList();

            try
            {
                foreach (UltraGridRow r in grdDetalle.Rows)
                {
                    // The DBNull tests come first so the casts run only on non-null values,
                    // relying on short-circuit evaluation.
                    if (r.Cells["codigoproducto"].Value == DBNull.Value || r.Cells["cantidad"].Value == DBNull.Value || ((string)r.Cells["codigoproducto"].Value).Trim() == "" || (int)r.Cells["cantidad"].Value == 0)
                    {
                        if (r.IsAddRow)
                            r.CancelUpdate();
                        else
                            a.Add(r);
                    }
                    else
                        r.Update();
                }
            }
            catch { }

            try
            {
                _ErrorCell = null;

                foreach (UltraGridRow r in grdDetalle.Rows)
                {
                    // A queued blank row with quantity zero is still in the grid, so it also sets
                    // _ErrorCell here. Queued rows are therefore deleted only when no row has
                    // quantity zero.
                    if (Convert.ToInt32(r.Cells["cantidad"].Value) == 0)
                    {
                        _ErrorCell = r.Cells["cantidad"];
                        break;
                    }
                }
            }
            catch { }

            if (_ErrorCell != null)
            {
                OnInputError("Detalle de Factura", "Error al validar la fila. Cantidad no puede estar en cero, para continuar corrija el problema.");
                return;
            }

            // Queued rows are deleted from last to first. Before each delete, that row's recorded
            // promotions are removed from CombosPromosAplicadosAFactura, one match per pass as in
            // grdDetalle_BeforeRowsDeleted. An out-of-range error on a row is ignored and the loop
            // moves on.
            for (int i = a.Count - 1; i >= 0; i--)
            {
                try
                {
                    UltraGridRow r = a[i] as UltraGridRow;
                    if (r.Cells["objeto_detalle_promo"].Value != null && r.Cells["objeto_detalle_promo"].Value != DBNull.Value)
                    {
                        int iDetallePromoNoCorrespondeaPromoAplicada = 0;
                        foreach (object item in (ArrayList)r.Cells["objeto_detalle_promo"].Value)
                        {
                            SubDetallePromocionesClase sdp_clase = new SubDetallePromocionesClase();
                            sdp_clase = (SubDetallePromocionesClase)item;
                            foreach (FacturaPromocionTipo prom in CombosPromosAplicadosAFactura)
                            {
                                if (sdp_clase.CodigoPromo.Trim() == prom.PromoID.ToString().Trim() &&
                                    Convert.ToInt32(sdp_clase.CatTipoPromoAplicada) == Convert.ToInt32(prom.TipoPromoAplicada))
                                {
                                    iDetallePromoNoCorrespondeaPromoAplicada++;
                                    break;
                                }
                            }
                        }

                        while (iDetallePromoNoCorrespondeaPromoAplicada > 0)
                        {
                            bool bPromoEliminada = false;
                            foreach (object item in (ArrayList)r.Cells["objeto_detalle_promo"].Value)
                            {
                                SubDetallePromocionesClase sdp_clase = new SubDetallePromocionesClase();
                                sdp_clase = (SubDetallePromocionesClase)item;

                                int j = 0;
                                foreach (FacturaPromocionTipo prom in CombosPromosAplicadosAFactura)
                                {
                                    if (sdp_clase.CodigoPromo.Trim() == prom.PromoID.ToString().Trim() &&
                                        Convert.ToInt32(sdp_clase.CatTipoPromoAplicada) == Convert.ToInt32(prom.TipoPromoAplicada))
                                    {
                                        CombosPromosAplicadosAFactura.RemoveAt(j);
                                        bPromoEliminada = true;

                                        iDetallePromoNoCorrespondeaPromoAplicada--;
                                        break;
                                    }

                                    j++;
                                }

                                if (bPromoEliminada)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    r.Delete();
                }
                catch (ArgumentOutOfRangeException)
                {
                }
            }
        }
    }
}
