/*
 * Handles key presses on the invoice detail grid and turns them into invoice-line operations. F3
 * opens a combo picker and merges the chosen combo and special-promotion items into locked grid
 * rows. Delete removes a line together with the rows that share its combo, special-promotion or
 * lot-promotion id. Return applies lot-promotion pricing, commits or discards the line when Ctrl
 * is held, and moves the cursor. F2 opens a product search form that is kept between presses. Most
 * branches first open the shared pscConnection if it is closed, and each applied promotion is
 * added to CombosPromosAplicadosAFactura while its detail object goes into the row's
 * objeto_detalle_promo cell.
 */
using Galnelin.Bodega.V2.Busqueda;
using Galnelin.Bodega.V2.Catalogos.Forms;
using Galnelin.Bodega.V2.Configuraciones;
using Galnelin.Bodega.V2.Control_Interno.Clases;
using Galnelin.Bodega.V2.Facturacion.Clases;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Core.BarcodeReader;
using DevExpress.XtraGrid.Views.Layout.Events;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Newtonsoft.Json;
using SistemaLealtad;
using SistemaLealtad.Clases;
using SistemaLealtad.Comun.Forms;
using SistemaLealtad.Lealtad;
using SistemaLealtad.Operaciones;
using SistemaLealtad.Vistas;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Windows.Forms;
using static Galnelin.Core.Lealtad.Combos.Combo_Promocion;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public partial class cDetalleFactura : UserControl
    {
        /// <summary>
        /// F3 is tested in its own if, and the Delete-to-Space chain after it is still evaluated,
        /// but only one KeyCode can match a press. Rows built by F3 and by the lot-promotion split
        /// get every cell set to NoEdit, and the Return-key cleanup later relies on that state to
        /// tell generated rows from typed ones.
        /// </summary>
        private void grdDetalle_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 only acts while the product-code cell is active; on any other cell the key does
            // nothing here.
            if (e.KeyCode == Keys.F3 && grdDetalle.ActiveCell != null && grdDetalle.ActiveCell.Column.Key == "codigoproducto")
            {
                // Every helper object created below receives pscConnection, so it must be open
                // before the first lookup; this handler never closes it.
                if (pscConnection.State != ConnectionState.Open)
                {
                    pscConnection.Open();
                }

                // Combos are offered only to loyalty customers. When neither ClienteExclusivo nor
                // ClienteExperto is positive the handler returns before the dialog opens, and the
                // connection stays open.
                if (this.ClienteExclusivo <= 0 && this.ClienteExperto <= 0)
                {
                    return;
                }
                

                // The picker gets the shared connection and the branch number. Its two result
                // lists, ListaProductoInsert and ListaProductosPromoEspecial, are read only after
                // it closes with OK, and either may be null.
                Forms.frmAdicionarCombos frmCombos = new Forms.frmAdicionarCombos(this.pscConnection, this.soSucursal.NumSucursal);
                // Closing the dialog any other way than OK leaves the grid untouched.
                if (frmCombos.ShowDialog() == DialogResult.OK)
                {
                    // The active row is the line the user was typing the code into. Its pending
                    // edit is cancelled so that the combo items go into rows of their own and not
                    // into that line.
                    this.grdDetalle.ActiveRow.CancelUpdate();
                    // A null ListaProductoInsert skips the combo items, and the special-promotion
                    // list below is still processed.
                    if (frmCombos.ListaProductoInsert != null)
                    {
                        // primerPromo adds one ComboF3 entry to CombosPromosAplicadosAFactura per
                        // accepted dialog. The entry carries the ComboID of the first item
                        // handled, whether that item merged into an existing row or created a new
                        // one.
                        bool primerPromo = false;
                        foreach (object objeto in frmCombos.ListaProductoInsert)
                        {
                            Galnelin.Core.Lealtad.Combos.ComboItemSelected click = new Galnelin.Core.Lealtad.Combos.ComboItemSelected(pscConnection);
                            // Each list entry must be a ComboItemSelected, or the cast throws.
                            click = (Galnelin.Core.Lealtad.Combos.ComboItemSelected)objeto;
                            Galnelin.Core.Producto producto = new Galnelin.Core.Producto(pscConnection);
                            // The product record is read for its UnidadVenta, which is used only
                            // if the item needs a new row.
                            producto.RecuperarRegistro(click.CodigoProducto.Trim());

                            // An item counts as already on the invoice when a row has the same
                            // trimmed code and the same comboid, compared as integers. The scan
                            // does not stop at the first match, so every such row is updated.
                            bool producto_ya_agregado = false;

                            foreach (UltraGridRow row in grdDetalle.Rows)
                            {
                                if (row.Cells["codigoproducto"].Text.Trim() == click.CodigoProducto.Trim() &&
                                    Convert.ToInt32(row.Cells["comboid"].Value) == click.ComboID)
                                {
                                    producto_ya_agregado = true;
                                    // Quantities add up: a row holding 2 that receives an item of
                                    // 3 becomes 5. The detail object is then rebuilt from that new
                                    // total, not from the amount just added.
                                    row.Cells["cantidad"].Value = Convert.ToInt32(row.Cells["cantidad"].Value) + click.Cantidad;
                                    Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo promo = new Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo(pscConnection);
                                    object objpromo = new object();
                                    // GenerarObjetoPromocionParaInsertar receives a fresh
                                    // placeholder object and returns the detail object for this
                                    // line. The object is tagged ComboF3 and carries the combo id,
                                    // description, code, branch, price and quantity; the last
                                    // argument is 0 on this path.
                                    objpromo = promo.GenerarObjetoPromocionParaInsertar(objpromo, click.ComboID.ToString(), click.Descripcion, row.Cells["codigoproducto"].Text.Trim(), Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo.CategoriaTipoPromoAplicada.ComboF3, this.soSucursal.NumSucursal, click.Precio, Convert.ToInt32(row.Cells["cantidad"].Value), 0);
                                    row.Cells["objeto_detalle_promo"].Value = objpromo;
                                    if (!primerPromo)
                                    {
                                        Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo tipoProTemp = new Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo(this.pscConnection);
                                        tipoProTemp.TipoPromoAplicada = Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.ComboF3;
                                        tipoProTemp.PromoID = click.ComboID.ToString();
                                        this.CombosPromosAplicadosAFactura.Add(tipoProTemp);
                                        primerPromo = true;
                                    }
                                }
                            }

                            // A new line is created only when no row matched the item.
                            if (!producto_ya_agregado)
                            {
                                // The line counts as exclusive by default. The combo's own
                                // EsExcluyente flag replaces that only if its record is found, so
                                // a combo that cannot be loaded still marks the row as exclusive.
                                bool contieneProductoExcluyente = true;
                                Galnelin.Core.Lealtad.Combos.Combo_Promocion objCombo = new Galnelin.Core.Lealtad.Combos.Combo_Promocion(pscConnection);


                                if (objCombo.RecuperarRegistro(click.ComboID))
                                {
                                    contieneProductoExcluyente = objCombo.EsExcluyente;
                                }

                                // AddNew appends a row to the root band. The cells below fill it
                                // with tipo "C", an empty quote number, the combo's price and
                                // quantity, and the combo id that the Delete key later uses to
                                // remove the whole combo.
                                UltraGridRow row = this.grdDetalle.DisplayLayout.Bands[0].AddNew();
                                row.Cells["sucursal"].Value = soSucursal.NumSucursal;
                                row.Cells["numerocotizacion"].Value = "";
                                row.Cells["tipo"].Value = "C";
                                row.Cells["codigoproducto"].Value = click.CodigoProducto;
                                row.Cells["descripcion"].Value = click.Descripcion;
                                row.Cells["cantidad"].Value = click.Cantidad;
                                row.Cells["es_producto_promocional"].Value = true;
                                row.Cells["unidadventa"].Value = producto.UnidadVenta;
                                row.Cells["comboid"].Value = click.ComboID;
                                // Price changes stay allowed while discount changes are refused.
                                // Every promotional line this handler builds or rewrites gets the
                                // same pair of flags.
                                row.Cells["permitir_cambio_precio"].Value = true;
                                row.Cells["precioventa"].Value = click.Precio;
                                row.Cells["permitir_cambio_descuento"].Value = false;
                                row.Cells["contiene_promo_excluyente"].Value = contieneProductoExcluyente;


                                Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo promo = new Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo(pscConnection);
                                object objpromo = new object();
                                // For a new row the detail object uses the item's own quantity and
                                // producto.CodigoProducto, the code as loaded from the product
                                // record, not the code typed into the row.
                                objpromo = promo.GenerarObjetoPromocionParaInsertar(objpromo, click.ComboID.ToString(), click.Descripcion, producto.CodigoProducto, Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo.CategoriaTipoPromoAplicada.ComboF3, this.soSucursal.NumSucursal, click.Precio, click.Cantidad, 0);
                                row.Cells["objeto_detalle_promo"].Value = objpromo;

                                if (!primerPromo)
                                {
                                    Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo tipoProTemp = new Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo(this.pscConnection);
                                    tipoProTemp.TipoPromoAplicada = Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.ComboF3;
                                    tipoProTemp.PromoID = click.ComboID.ToString();
                                    this.CombosPromosAplicadosAFactura.Add(tipoProTemp);
                                    primerPromo = true;
                                }
                                // Locking every cell stops the combo line from being edited by
                                // hand and gives codigoproducto the NoEdit state that the
                                // lot-promotion cleanup tests for.
                                foreach (UltraGridCell cell in row.Cells)
                                {
                                    cell.Activation = Activation.NoEdit;
                                }
                            }
                        }
                    }

                    //PROMOCIONES ESPECIALES F3 CompreXLleveY 
                    if (frmCombos.ListaProductosPromoEspecial != null)
                    {
                        // primeraPromo does the same job for special promotions: one
                        // PromoEspecialF3 entry per accepted dialog, carrying the iPromoID of the
                        // first item handled.
                        bool primeraPromo = false;
                        foreach (object objeto in frmCombos.ListaProductosPromoEspecial)
                        {
                            Galnelin.Bodega.V2.Facturacion.Clases.RecPromo auxRep = new Galnelin.Bodega.V2.Facturacion.Clases.RecPromo();
                            // Each entry must be a RecPromo. Rows are matched and grouped by
                            // sPromoID, while the promotion record and the detail object use
                            // iPromoID.
                            auxRep = (Galnelin.Bodega.V2.Facturacion.Clases.RecPromo)objeto;
                            bool producto_ya_agregado = false;
                            foreach (UltraGridRow row in grdDetalle.Rows)
                            {
                                // A row with the same code and the same spromoid counts as a
                                // match.
                                if (row.Cells["codigoproducto"].Text.Trim() == auxRep.Codigo.Trim() && row.Cells["spromoid"].Value != null && row.Cells["spromoid"].Value.ToString().Trim() == auxRep.sPromoID.ToString().Trim())
                                {
                                    producto_ya_agregado = true;
                                    decimal subtotal;
                                    subtotal = 0;
                                    // The subtotal grows by the added units at the promotion
                                    // price: a subtotal of 20 plus 2 units at 5 gives 30, and the
                                    // quantity rises by 2. The price cell is left unchanged.
                                    subtotal = Convert.ToDecimal(row.Cells["subtotal"].Value) + Convert.ToDecimal(auxRep.cantidad) * auxRep.Precio;
                                    row.Cells["cantidad"].Value = (Convert.ToInt32(row.Cells["cantidad"].Value) + auxRep.cantidad);
                                    row.Cells["subtotal"].Value = subtotal;
                                    Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo promo = new Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo(pscConnection);
                                    object objpromo = new object();
                                    // Unlike the combo path, the detail object here gets only the
                                    // added quantity (auxRep.cantidad), not the new total. It also
                                    // gets the row's current precioventa as its last argument.
                                    objpromo = promo.GenerarObjetoPromocionParaInsertar(objpromo, auxRep.iPromoID.ToString(), auxRep.Descripcion, row.Cells["codigoproducto"].Text.Trim(), ObjetoPromo.CategoriaTipoPromoAplicada.PromoEspecialF3, this.soSucursal.NumSucursal, auxRep.Precio, auxRep.cantidad, Convert.ToDecimal(row.Cells["precioventa"].Value));
                                    row.Cells["objeto_detalle_promo"].Value = objpromo;
                                    if (!primeraPromo)
                                    {
                                        Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo tipoProTemp = new Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo(this.pscConnection);
                                        tipoProTemp.TipoPromoAplicada = Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoEspecialF3;
                                        tipoProTemp.PromoID = auxRep.iPromoID.ToString();
                                        this.CombosPromosAplicadosAFactura.Add(tipoProTemp);
                                        primeraPromo = true;
                                    }
                                }
                            }
                            // A new special-promotion line is built below. CalcularTotal runs only
                            // after such a row is added, not after a merge into an existing row.
                            if (!producto_ya_agregado)
                            {
                                // As with combos, the row counts as exclusive unless a
                                // PromocionEspecialCompreXLleveYListas record for iPromoID is
                                // found and says otherwise.
                                bool contieneProductoExcluyente = true;
                                PromocionEspecialCompreXLleveYListas listaPromocion = new PromocionEspecialCompreXLleveYListas(pscConnection);


                                if (listaPromocion.RecuperarRegistro(auxRep.iPromoID))
                                {
                                    contieneProductoExcluyente = listaPromocion.EsExcluyente;
                                }

                                Galnelin.Core.Producto producto = new Galnelin.Core.Producto(pscConnection);
                                producto.RecuperarRegistro(auxRep.Codigo.Trim());
                                // Here the product record is loaded only when a new row is needed,
                                // whereas the combo loop loads it for every item.
                                UltraGridRow row = this.grdDetalle.DisplayLayout.Bands[0].AddNew();
                                row.Cells["sucursal"].Value = soSucursal.NumSucursal;
                                row.Cells["numerocotizacion"].Value = "";
                                row.Cells["tipo"].Value = "C";
                                row.Cells["codigoproducto"].Value = auxRep.Codigo;
                                row.Cells["descripcion"].Value = auxRep.Descripcion;
                                row.Cells["cantidad"].Value = auxRep.cantidad;
                                row.Cells["es_producto_promocional"].Value = true;
                                row.Cells["unidadventa"].Value = producto.UnidadVenta;
                                // spromoid is the value that the merge check above, the Delete key
                                // and the F2 guard use to recognise this line as part of a special
                                // promotion.
                                row.Cells["spromoid"].Value = auxRep.sPromoID;
                                row.Cells["permitir_cambio_precio"].Value = true;
                                row.Cells["precioventa"].Value = auxRep.Precio;
                                row.Cells["permitir_cambio_descuento"].Value = false;
                                // Unlike combo rows, special-promotion rows get their subtotal
                                // here: 3 units at 4.50 give 13.50.
                                row.Cells["subtotal"].Value = Convert.ToDecimal(auxRep.cantidad) * auxRep.Precio;
                                row.Cells["contiene_promo_excluyente"].Value = contieneProductoExcluyente;
                                Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo promo = new Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo(pscConnection);
                                object objpromo = new object();
                                // For a new row the last argument is 0, where the merge path
                                // passes the existing precioventa.
                                objpromo = promo.GenerarObjetoPromocionParaInsertar(objpromo, auxRep.iPromoID.ToString(), auxRep.Descripcion, auxRep.Codigo.Trim(), ObjetoPromo.CategoriaTipoPromoAplicada.PromoEspecialF3, this.soSucursal.NumSucursal, auxRep.Precio, auxRep.cantidad, 0);
                                row.Cells["objeto_detalle_promo"].Value = objpromo;

                                if (!primeraPromo)
                                {
                                    Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo tipoProTemp = new Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo(this.pscConnection);
                                    tipoProTemp.TipoPromoAplicada = Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoEspecialF3;
                                    tipoProTemp.PromoID = auxRep.iPromoID.ToString();
                                    this.CombosPromosAplicadosAFactura.Add(tipoProTemp);
                                    primeraPromo = true;
                                }
                                // The new special-promotion row is locked the same way as a combo
                                // row.
                                foreach (UltraGridCell cell in row.Cells)
                                {
                                    cell.Activation = Activation.NoEdit;
                                }

                                // Totals are refreshed after each new special-promotion row. The
                                // combo section above never calls CalcularTotal.
                                CalcularTotal();
                            }
                        }
                    }
                }
            }
            // Delete removes a line together with its related lines. The first kind of id present
            // picks the group: comboid, then spromoid, then a disabled row, then loyalty
            // buy-X-get-Y rows. The lot-promotion check after that runs in every case.
            if (e.KeyCode == Keys.Delete)
            {
                // The connection is opened on demand, the same step as in the other branches.
                if (pscConnection.State != ConnectionState.Open)
                {
                    pscConnection.Open();
                }
                if (grdDetalle.ActiveRow != null)
                {
                    // A row belongs to a combo when comboid holds something other than null or
                    // DBNull and its display text is not empty.
                    if (grdDetalle.ActiveRow.Cells["comboid"].Value != null && grdDetalle.ActiveRow.Cells["comboid"].Value != DBNull.Value)
                    {
                        // combo_id stays 0 when the text is empty, and then no row is removed for
                        // this id.
                        int combo_id = 0;
                        // Si la celda de la comboid no esta vacia entonces es parte de un combo
                        if (!string.IsNullOrEmpty(grdDetalle.ActiveRow.Cells["comboid"].Text))
                        {
                            combo_id = Convert.ToInt32(grdDetalle.ActiveRow.Cells["comboid"].Value);

                            // The group is removed in two steps: count its rows, then delete one
                            // matching row per pass and restart the foreach each time. With three
                            // rows of combo 7, three passes each delete the first row still
                            // carrying 7. The break right after Delete keeps the loop from going
                            // on over a collection that has just changed.
                            int CantidadProductosPorCombo = 0;
                            foreach (UltraGridRow row in grdDetalle.Rows)
                            {
                                if (Convert.ToInt32(row.Cells["comboid"].Value) == combo_id)
                                {
                                    CantidadProductosPorCombo = CantidadProductosPorCombo + 1;
                                }
                            }
                            if (CantidadProductosPorCombo > 0)
                            {
                                for (int i = 1; i <= CantidadProductosPorCombo; i++)
                                {
                                    foreach (UltraGridRow row in grdDetalle.Rows)
                                    {
                                        if (Convert.ToInt32(row.Cells["comboid"].Value) == combo_id)
                                        {
                                            // Delete(false) removes the row without asking the
                                            // user.
                                            row.Delete(false);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (grdDetalle.ActiveRow.Cells["spromoid"].Value != null && grdDetalle.ActiveRow.Cells["spromoid"].Value != DBNull.Value)
                    {
                        string spromoid = "";

                        // Si la celda de la spromoid no esta vacia entonces es parte de una promocion especial
                        if (!string.IsNullOrEmpty(grdDetalle.ActiveRow.Cells["spromoid"].Text))
                        {
                            // The active row's id is trimmed once here, and each row's id is
                            // trimmed when compared, so padding does not split the group.
                            spromoid = grdDetalle.ActiveRow.Cells["spromoid"].Value.ToString().Trim();

                            int CantidadProductosPorCombo = 0;

                            foreach (UltraGridRow row in grdDetalle.Rows)
                            {
                                // Rows whose spromoid is null or DBNull are skipped before the
                                // string comparison.
                                if (row.Cells["spromoid"].Value != null && row.Cells["spromoid"].Value != DBNull.Value
                                    && row.Cells["spromoid"].Value.ToString().Trim() == spromoid)
                                {
                                    CantidadProductosPorCombo = CantidadProductosPorCombo + 1;
                                }
                            }

                            if (CantidadProductosPorCombo > 0)
                            {
                                for (int i = 1; i <= CantidadProductosPorCombo; i++)
                                {
                                    foreach (UltraGridRow row in grdDetalle.Rows)
                                    {
                                        if (row.Cells["spromoid"].Value != null && row.Cells["spromoid"].Value != DBNull.Value
                                            && row.Cells["spromoid"].Value.ToString().Trim() == spromoid)
                                        {
                                            row.Delete(false);
                                            break;
                                        }
                                    }
                                }
                            }
                            try
                            {
                                int promoid;
                                promoid = Convert.ToInt32(spromoid.Substring(5, spromoid.Length - 1));
                            }
                            catch { }
                        }
                    }
                    else if (grdDetalle.ActiveRow.Activation == Activation.Disabled)
                    {
                        // A disabled row with no combo or special-promotion id is deleted on its
                        // own, and only after the user answers Yes.
                        if (CajasdeMensajes.Pregunta("¿Esta a punto de eliminar este producto promocional?") == DialogResult.Yes)
                        {
                            grdDetalle.ActiveRow.Delete(false);
                        }
                    }
                    else if (grdDetalle.Rows.Count > 0)
                    {
                        if (this.ClienteExclusivo > 0 || this.ClienteExperto > 0)
                        {
                            // When ListaProductoEnPromocion has not been set, no lookup happens
                            // and nothing is removed.
                            if (this.ListaProductoEnPromocion != null)
                            {
                                int idDePromoCliente = 0;
                                // ClienteExclusivo wins when both ids are positive. ClienteExperto
                                // is used only when ClienteExclusivo is 0 or less.
                                if (this.ClienteExclusivo > 0)
                                {
                                    idDePromoCliente = this.ClienteExclusivo;
                                }
                                else
                                {
                                    idDePromoCliente = this.ClienteExperto;
                                }
                                //Asegurar que el articulo se cobre como promoción, verificando que tenga promoción y que sea de acuerdo a los tipos de clientes
                                BolsonProductoEnPromocion.ProductoConfiguracionPromocion productoPromoInfo;
                               // ProductoTienePromocion looks up the active row's trimmed code for
                               // this customer id and branch. A null result means no promotion,
                               // and nothing else is removed.
                               productoPromoInfo = this.ListaProductoEnPromocion.ProductoTienePromocion(grdDetalle.ActiveRow.Cells["codigoproducto"].Value.ToString().Trim(), idDePromoCliente, soSucursal.NumSucursal);
                                if (productoPromoInfo != null)
                                {
                                    foreach (SistemaLealtad.Clases.Promocion promoAux in productoPromoInfo.PromocionesAsociadas)
                                    {
                                        SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum promo_Arevisar_Tipo = promoAux.Tipo_Promocion;
                                        // Only PromoEspecialOfertaXLleveY promotions with a
                                        // non-empty product code are followed. Their
                                        // CodigoProducto names the disabled rows to remove.
                                        if (promo_Arevisar_Tipo == SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromoEspecialOfertaXLleveY && promoAux.CodigoProducto != "" && promoAux.CodigoProducto != null)
                                        {
                                            for (int i = 0; i < grdDetalle.Rows.Count; i++)
                                            {
                                                if (grdDetalle.Rows[i].Activation == Activation.Disabled
                                                && grdDetalle.Rows[i].Cells["codigoproducto"].Value.ToString().Trim() == promoAux.CodigoProducto.Trim())
                                                {
                                                    grdDetalle.Rows[i].Delete(false);
                                                    // Setting i to -1 restarts the scan at row 0 after
                                                    // the increment, because deleting a row shifts the
                                                    // indexes of the rows after it. The scan ends only
                                                    // after a full pass with no match.
                                                    i = -1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Eliminar Promocion por Lote
                    if (grdDetalle.ActiveRow != null && grdDetalle.ActiveRow.Cells["promo_lote_id"].Value != null && grdDetalle.ActiveRow.Cells["promo_lote_id"].Value != DBNull.Value)
                    {
                        // ActiveRow is read again because the deletions above may have changed it.
                        // The lot group is then found by promo_lote_id and removed with the same
                        // count-then-delete passes, so the discounted row and the remainder row
                        // produced by Return go together.
                        int promoPorLoteId = 0;
                        // Si la celda de la promo_lote_id no esta vacia entonces es parte de una promocion por lote
                        if (!string.IsNullOrEmpty(grdDetalle.ActiveRow.Cells["promo_lote_id"].Text))
                        {
                            // Lot ids are compared as integers.
                            promoPorLoteId = Convert.ToInt32(grdDetalle.ActiveRow.Cells["promo_lote_id"].Value);

                            int CantidadDePromosPorlotes = 0;
                            foreach (UltraGridRow row in grdDetalle.Rows)
                            {
                                if (Convert.ToInt32(row.Cells["promo_lote_id"].Value) == promoPorLoteId)
                                {
                                    CantidadDePromosPorlotes = CantidadDePromosPorlotes + 1;
                                }
                            }
                            if (CantidadDePromosPorlotes > 0)
                            {
                                for (int i = 1; i <= CantidadDePromosPorlotes; i++)
                                {
                                    foreach (UltraGridRow row in grdDetalle.Rows)
                                    {
                                        if (Convert.ToInt32(row.Cells["promo_lote_id"].Value) == promoPorLoteId)
                                        {
                                            row.Delete(false);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            else if (e.KeyCode == Keys.F1)
            {
                // F1 passes the user token, branch and connection to
                // AuthorizationApi.startBrowser; the grid does not change.
                Galnelin.Bodega.V2.Facturacion.Clases.AuthorizationApi.startBrowser(Pro_userToken, this.soSucursal.NumSucursal, pscConnection);
            }
            else if (e.KeyCode == Keys.F2 && grdDetalle.ActiveCell != null && grdDetalle.ActiveCell.Column.Key == "codigoproducto")
            {
                if (pscConnection.State != ConnectionState.Open)
                {
                    pscConnection.Open();
                }

                DialogResult frmResult;
               
                // The search form is created on the first F2 only and kept in frmConsulta for
                // later presses, so its state carries over between searches.
                if (frmConsulta == null)
                {
                    // Clonar la cadena de conexión para usar uno de reserva
                    Devart.Data.PostgreSql.PgSqlConnection conexionConsulta = new Devart.Data.PostgreSql.PgSqlConnection(pscConnection.ConnectionString);
                    // The password is copied on its own in addition to the connection string. The
                    // clone is opened here and given to the form, so the form's searches use their
                    // own connection and not pscConnection.
                    conexionConsulta.Password = pscConnection.Password;
                    conexionConsulta.Open();
                    // The form is bound to the branch, TipoFacturacion and UserActual in effect at
                    // the first F2. Later presses do not pass these again.
                    frmConsulta = new Busqueda.frmConsultaProducto(conexionConsulta, this.soSucursal.NumSucursal, this.TipoFacturacion, this.UserActual);
                }
                // The customer flags are refreshed on every press, since the form outlives any one
                // customer.
                frmConsulta.ClienteExclusivo = this.ClienteExclusivo;
                frmConsulta.ClienteExperto = this.ClienteExperto;
                // Si es parte de una promocion no abrir la ventana
                if (grdDetalle.ActiveRow != null && grdDetalle.ActiveRow.Cells["spromoid"].Value != null && !string.IsNullOrEmpty(grdDetalle.ActiveRow.Cells["spromoid"].Value.ToString()))
                {
                    // This guard runs after the form is created and updated. The first F2 on a
                    // special-promotion line therefore still builds the form but never shows it.
                    return;
                }

                // When the credit account differs from the one the form last saw, cmdNuevo_Click
                // runs on the form first and only then is the new account stored. The next
                // comparison then uses the new account.
                if (frmConsulta.CuentaCredito != this.sCuentaCredito)
                {
                    frmConsulta.cmdNuevo_Click(sender, e);
                    frmConsulta.CuentaCredito = this.sCuentaCredito; ;
                }
                frmConsulta.TipoPago_ = this.tPago;
                // codigoproductos is set once the dialog closes, whatever the result.
                frmResult = frmConsulta.ShowDialog(this);
                codigoproductos = true;
                // The active cell is captured after the dialog closes and reassigned before
                // ExitEditMode, so the edit ends on the same cell.
                UltraGridCell currentCell = grdDetalle.ActiveCell;
                // OK returns a product code only. Yes returns code, quantity and price, and all
                // three are written straight into the active row.
                if (frmResult == DialogResult.OK)
                {
                    grdDetalle.ActiveCell.Value = frmConsulta.CodigoProducto;
                    grdDetalle.ActiveCell = currentCell;
                    grdDetalle.PerformAction(UltraGridAction.ExitEditMode);
                }
                else if (frmResult == DialogResult.Yes)
                {
                    UltraGridRow row = this.grdDetalle.ActiveRow;
                    row.Cells["codigoproducto"].Value = frmConsulta.CodigoProducto;
                    row.Cells["cantidad"].Value = frmConsulta.Cantidad;
                    row.Cells["precioventa"].Value = frmConsulta.Precio;
                    this.grdDetalle.ActiveCell = currentCell;

                    grdDetalle.PerformAction(UltraGridAction.ExitEditMode);
                }


            }

            else if (e.KeyCode == Keys.Return)
            {
                // On the code cell, Return first checks for a lot promotion. A positive result
                // from PromoAplicaProducto writes promo.PromoID into promo_lote_id, unless the row
                // is already flagged as holding an exclusive promotion.
                if (grdDetalle.ActiveCell != null && grdDetalle.ActiveCell.Column.Key == "codigoproducto")
                {
                    if (pscConnection.State != ConnectionState.Open)
                    {
                        pscConnection.Open();
                    }
                    Galnelin.Bodega.V2.Facturacion.Clases.PromoPorLote promo = new Galnelin.Bodega.V2.Facturacion.Clases.PromoPorLote(pscConnection);
                    // The trimmed Text of the cell is used, so a code still being edited is
                    // checked as typed.
                    string codigoDigitado = grdDetalle.ActiveCell.Text.Trim();
                    if (promo.PromoAplicaProducto(codigoDigitado) > 0 && !Convert.ToBoolean(grdDetalle.ActiveRow.Cells["contiene_promo_excluyente"].Value))
                    {
                        grdDetalle.ActiveRow.Cells["promo_lote_id"].Value = promo.PromoID;
                    }
                }
                // On the quantity cell, a lot promotion on the row splits the line. Every test
                // must pass: the promo record loads, the customer is exclusive or expert, the row
                // is not flagged exclusive, and the promo applies to this branch. If any test
                // fails the row stays as typed.
                if (grdDetalle.ActiveCell != null && grdDetalle.ActiveCell.Column.Key == "cantidad" )
                {
                    if (pscConnection.State != ConnectionState.Open)
                    {
                        pscConnection.Open();
                    }
                    if (grdDetalle.ActiveRow.Cells["promo_lote_id"].Value != null && grdDetalle.ActiveRow.Cells["promo_lote_id"].Value != DBNull.Value)
                    {
                        int promoPorLoteId = Convert.ToInt32(grdDetalle.ActiveRow.Cells["promo_lote_id"].Value);
                        Galnelin.Bodega.V2.Facturacion.Clases.PromoPorLote promo = new Galnelin.Bodega.V2.Facturacion.Clases.PromoPorLote(pscConnection);
                        // The loaded promo supplies MultiploX, PorcentajeDescuento, EsExcluyente,
                        // PromoID and DescripcionPromo for the steps below.
                        if (promo.RecuperarRegistro(promoPorLoteId))
                        {
                            if (this.ClienteExclusivo > 0 || this.ClienteExperto > 0)
                            {
                                if (!Convert.ToBoolean(grdDetalle.ActiveRow.Cells["contiene_promo_excluyente"].Value))
                                {
                                    // PromoAplicaASucursal is called with the promo's own PromoID
                                    // once the record has loaded.
                                    if (promo.PromoAplicaASucursal(this.soSucursal.NumSucursal, promo.PromoID))
                                    {
                                        // The exclusive branch takes the regular price from
                                        // CalcularPrecio. The branch further down takes the row's
                                        // current precioventa instead.
                                        if (promo.EsExcluyente)
                                        {
                                            int cantidadEnDetalle;
                                            int.TryParse(grdDetalle.ActiveRow.Cells["cantidad"].Text, out cantidadEnDetalle);
                                            // A quantity below MultiploX leaves the row as it is.
                                            // Text that is not a whole number counts as 0.
                                            if (cantidadEnDetalle >= promo.MultiploX)
                                            {
                                                // Units are split into whole multiples of MultiploX
                                                // and a remainder. With 14 units and a MultiploX of
                                                // 6 there are 2 multiples, so 12 units go to the
                                                // promotion and 2 stay at the regular price. When
                                                // MultiploX is 0 the multiple stays 0, so every unit
                                                // counts as remainder.
                                                int cantidadMultiplo;
                                                cantidadMultiplo = 0;
                                                if (promo.MultiploX > 0)
                                                {
                                                    cantidadMultiplo = cantidadEnDetalle / promo.MultiploX;
                                                }

                                                int cantidadParaPromo;
                                                cantidadParaPromo = cantidadMultiplo * promo.MultiploX;

                                                int cantidadMinorista;
                                                cantidadMinorista = cantidadEnDetalle - cantidadParaPromo;

                                                // A remainder means two lines. The active row keeps
                                                // the remainder at the regular price, and a new
                                                // locked row carries the multiples at the discount.
                                                if (cantidadMinorista > 0)
                                                {

                                                    Galnelin.Core.Producto producto = new Galnelin.Core.Producto(pscConnection);
                                                    // Both the product and its inventory record for this
                                                    // branch must load. Otherwise nothing on the row
                                                    // changes.
                                                    if (producto.RecuperarRegistro(grdDetalle.ActiveRow.Cells["codigoproducto"].Value.ToString().Trim()))
                                                    {
                                                        Galnelin.Core.Inventario inven = new Galnelin.Core.Inventario(pscConnection);
                                                        if (inven.RecuperarRegistro(producto.CodigoProducto.Trim(), this.soSucursal.NumSucursal))
                                                        {
                                                            bool perteneceaPromo = false;
                                                            decimal precioDetalleOriginal;
                                                            // CalcularPrecio works out the regular price from
                                                            // the product and its inventory record for this
                                                            // branch.
                                                            precioDetalleOriginal = producto.CalcularPrecio(inven, ref perteneceaPromo);
                                                            decimal precioDetalleDescuento;
                                                            // The discount is a percentage. A regular price of
                                                            // 50 with PorcentajeDescuento 10 gives 45, so the 12
                                                            // promo units total 540 and the 2 remainder units
                                                            // total 100.
                                                            precioDetalleDescuento = precioDetalleOriginal - (precioDetalleOriginal * promo.PorcentajeDescuento) / 100;
                                                            decimal subTotalPromo;
                                                            subTotalPromo = cantidadParaPromo * precioDetalleDescuento;
                                                            decimal subTotalMinorista;
                                                            subTotalMinorista = precioDetalleOriginal * cantidadMinorista;
                                                            grdDetalle.ActiveRow.Cells["permitir_cambio_precio"].Value = true;
                                                            grdDetalle.ActiveRow.Cells["permitir_cambio_descuento"].Value = false;
                                                            // The active row is rewritten to the remainder:
                                                            // quantity 2, price 50, subtotal 100 in the example.
                                                            // It keeps its promo_lote_id, so Delete on it still
                                                            // removes the whole lot group.
                                                            grdDetalle.ActiveRow.Cells["cantidad"].Value = cantidadMinorista;
                                                            grdDetalle.ActiveRow.Cells["precioventa"].Value = precioDetalleOriginal;
                                                            grdDetalle.ActiveRow.Cells["subtotal"].Value = subTotalMinorista;
                                                            // EsExcluyente is true in this branch, so the row is
                                                            // now flagged exclusive. A later Return on its
                                                            // quantity then fails the not-exclusive test above,
                                                            // and the code-cell check will not give it a new lot
                                                            // id, so this split runs once per row.
                                                            grdDetalle.ActiveRow.Cells["contiene_promo_excluyente"].Value = promo.EsExcluyente;
                                                            Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo objPromo = new Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo(pscConnection);
                                                            object objpromo = new object();
                                                            // The active row's detail object is tagged PromoLote
                                                            // and carries the regular price in both price
                                                            // arguments and the remainder quantity.
                                                            objpromo = objPromo.GenerarObjetoPromocionParaInsertar(objpromo, promo.PromoID.ToString(), promo.DescripcionPromo, producto.CodigoProducto, Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo.CategoriaTipoPromoAplicada.PromoLote, this.soSucursal.NumSucursal, precioDetalleOriginal, cantidadMinorista, precioDetalleOriginal);
                                                            grdDetalle.ActiveRow.Cells["objeto_detalle_promo"].Value = objpromo;



                                                            // This deletes only a lot row (its cells locked) an earlier
                                                            // Return added for this product and promo, never the active
                                                            // row nor a line the user typed, so lot rows do not pile up.
                                                            // Only one extra row is removed on each pass.
                                                            foreach (UltraGridRow row in grdDetalle.Rows)
                                                            {
                                                                if (row != grdDetalle.ActiveRow && row.Cells["codigoproducto"].Activation == Activation.NoEdit && Convert.ToInt32(row.Cells["promo_lote_id"].Value) == promoPorLoteId && row.Cells["codigoproducto"].Value.ToString().Trim() == producto.CodigoProducto.Trim())
                                                                {
                                                                    row.Delete(false);
                                                                    break;
                                                                }
                                                            }

                                                            if (cantidadMinorista > 0)
                                                            {
                                                                // The new row carries promoPorLoteId, so Delete
                                                                // groups it with the active row. Unlike combo and
                                                                // special rows, es_producto_promocional is false on
                                                                // lot rows.
                                                                UltraGridRow detalleRow = this.grdDetalle.DisplayLayout.Bands[0].AddNew();
                                                                detalleRow.Cells["sucursal"].Value = this.soSucursal.NumSucursal;
                                                                detalleRow.Cells["promo_lote_id"].Value = promoPorLoteId;
                                                                detalleRow.Cells["numerocotizacion"].Value = "";
                                                                detalleRow.Cells["tipo"].Value = "C";
                                                                detalleRow.Cells["codigoproducto"].Value = producto.CodigoProducto;
                                                                detalleRow.Cells["descripcion"].Value = producto.Descripcion;
                                                                detalleRow.Cells["cantidad"].Value = cantidadParaPromo;
                                                                detalleRow.Cells["es_producto_promocional"].Value = false;
                                                                detalleRow.Cells["unidadventa"].Value = producto.UnidadVenta;
                                                                detalleRow.Cells["permitir_cambio_precio"].Value = true;
                                                                detalleRow.Cells["permitir_cambio_descuento"].Value = false;
                                                                detalleRow.Cells["precioventa"].Value = precioDetalleDescuento;
                                                                detalleRow.Cells["subtotal"].Value = subTotalPromo;
                                                                detalleRow.Cells["contiene_promo_excluyente"].Value = promo.EsExcluyente;

                                                                Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo objPromo2 = new Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo(pscConnection);
                                                                object objpromo2 = new object();
                                                                // The new row's detail object carries the discounted
                                                                // price, the promo quantity and 0 as its last
                                                                // argument.
                                                                objpromo2 = objPromo2.GenerarObjetoPromocionParaInsertar(objpromo2, promo.PromoID.ToString(), promo.DescripcionPromo, producto.CodigoProducto, Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo.CategoriaTipoPromoAplicada.PromoLote, this.soSucursal.NumSucursal, precioDetalleDescuento, cantidadParaPromo, 0);
                                                                detalleRow.Cells["objeto_detalle_promo"].Value = objpromo2;

                                                                // A PromoLote entry is added on every split, with no
                                                                // first-time flag like the one the F3 path uses.
                                                                Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo tipoProTemp = new Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo(this.pscConnection);
                                                                tipoProTemp.TipoPromoAplicada = Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLote;
                                                                tipoProTemp.PromoID = promo.PromoID.ToString();
                                                                this.CombosPromosAplicadosAFactura.Add(tipoProTemp);

                                                                // Locking the new row makes it pass the NoEdit test
                                                                // of the cleanup loop on a later Return.
                                                                foreach (UltraGridCell cell in detalleRow.Cells)
                                                                {
                                                                    cell.Activation = Activation.NoEdit;
                                                                }
                                                            }
                                                        }
                                                    }

                                                }
                                                else if (cantidadMinorista == 0)
                                                {
                                                    // With no remainder, the active row itself becomes
                                                    // the promotional line at the discount. With 12
                                                    // units, MultiploX 6 and 50 at 10 %, the price
                                                    // becomes 45 and the subtotal 540; the quantity is
                                                    // left as typed, since it already equals
                                                    // cantidadParaPromo.
                                                    Galnelin.Core.Producto producto = new Galnelin.Core.Producto(pscConnection);
                                                    if (producto.RecuperarRegistro(grdDetalle.ActiveRow.Cells["codigoproducto"].Value.ToString().Trim()))
                                                    {
                                                        Galnelin.Core.Inventario inven = new Galnelin.Core.Inventario(pscConnection);
                                                        if (inven.RecuperarRegistro(producto.CodigoProducto.Trim(), this.soSucursal.NumSucursal))
                                                        {
                                                            bool perteneceaPromo = false;
                                                            decimal precioDetalleOriginal;
                                                            precioDetalleOriginal = producto.CalcularPrecio(inven, ref perteneceaPromo);
                                                            decimal precioDetalleDescuento;
                                                            precioDetalleDescuento = precioDetalleOriginal - (precioDetalleOriginal * promo.PorcentajeDescuento) / 100;
                                                            decimal subTotalPromo;
                                                            subTotalPromo = cantidadParaPromo * precioDetalleDescuento;
                                                            decimal subTotalMinorista;
                                                            subTotalMinorista = precioDetalleOriginal * cantidadMinorista;
                                                            grdDetalle.ActiveRow.Cells["permitir_cambio_precio"].Value = true;
                                                            grdDetalle.ActiveRow.Cells["permitir_cambio_descuento"].Value = false;
                                                            grdDetalle.ActiveRow.Cells["precioventa"].Value = precioDetalleDescuento;
                                                            grdDetalle.ActiveRow.Cells["subtotal"].Value = subTotalPromo;
                                                            grdDetalle.ActiveRow.Cells["contiene_promo_excluyente"].Value = promo.EsExcluyente;


                                                            Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo objPromo = new Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo(pscConnection);
                                                            object objpromo = new object();
                                                            // The detail object carries the discounted price,
                                                            // the promo quantity and 0 as its last argument.
                                                            objpromo = objPromo.GenerarObjetoPromocionParaInsertar(objpromo, promo.PromoID.ToString(), promo.DescripcionPromo, producto.CodigoProducto.Trim(), Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo.CategoriaTipoPromoAplicada.PromoLote, this.soSucursal.NumSucursal, precioDetalleDescuento, cantidadParaPromo, 0);
                                                            grdDetalle.ActiveRow.Cells["objeto_detalle_promo"].Value = objpromo;

                                                            Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo tipoProTemp = new Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo(this.pscConnection);
                                                            tipoProTemp.TipoPromoAplicada = Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLote;
                                                            tipoProTemp.PromoID = promo.PromoID.ToString();
                                                            this.CombosPromosAplicadosAFactura.Add(tipoProTemp);



                                                            // No new row follows this cleanup, so the discounted
                                                            // units priced by this Return sit on the active row
                                                            // alone.
                                                            foreach (UltraGridRow row in grdDetalle.Rows)
                                                            {
                                                                if (row != grdDetalle.ActiveRow && row.Cells["codigoproducto"].Activation == Activation.NoEdit && Convert.ToInt32(row.Cells["promo_lote_id"].Value) == promoPorLoteId && row.Cells["codigoproducto"].Value.ToString().Trim() == producto.CodigoProducto.Trim())
                                                                {
                                                                    row.Delete(false);
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }


                                                }

                                            }


                                        }

                                        else
                                        {
                                            // The non-exclusive branch runs the same split and the
                                            // same row updates as the exclusive branch above. The
                                            // difference is where the regular price comes from.
                                            int cantidadEnDetalle;
                                            int.TryParse(grdDetalle.ActiveRow.Cells["cantidad"].Text, out cantidadEnDetalle);
                                            if (cantidadEnDetalle >= promo.MultiploX)
                                            {
                                                int cantidadMultiplo;
                                                cantidadMultiplo = 0;
                                                if (promo.MultiploX > 0)
                                                {
                                                    cantidadMultiplo = cantidadEnDetalle / promo.MultiploX;
                                                }

                                                int cantidadParaPromo;
                                                cantidadParaPromo = cantidadMultiplo * promo.MultiploX;

                                                int cantidadMinorista;
                                                cantidadMinorista = cantidadEnDetalle - cantidadParaPromo;

                                                if (cantidadMinorista > 0)
                                                {

                                                    Galnelin.Core.Producto producto = new Galnelin.Core.Producto(pscConnection);
                                                    // As above, nothing on the row changes unless both
                                                    // the product and its inventory record load.
                                                    if (producto.RecuperarRegistro(grdDetalle.ActiveRow.Cells["codigoproducto"].Value.ToString().Trim()))
                                                    {
                                                        Galnelin.Core.Inventario inven = new Galnelin.Core.Inventario(pscConnection);
                                                        if (inven.RecuperarRegistro(producto.CodigoProducto.Trim(), this.soSucursal.NumSucursal))
                                                        {

                                                            decimal precioDetalleOriginal;
                                                            // The regular price is the row's own precioventa, so
                                                            // a price changed by hand is the one the discount
                                                            // applies to. The inventory record only has to exist
                                                            // for this step to run.
                                                            precioDetalleOriginal = Convert.ToDecimal(grdDetalle.ActiveRow.Cells["precioventa"].Value);
                                                            decimal precioDetalleDescuento;
                                                            precioDetalleDescuento = precioDetalleOriginal - (precioDetalleOriginal * promo.PorcentajeDescuento) / 100;
                                                            decimal subTotalPromo;
                                                            subTotalPromo = cantidadParaPromo * precioDetalleDescuento;
                                                            decimal subTotalMinorista;
                                                            subTotalMinorista = precioDetalleOriginal * cantidadMinorista;
                                                            grdDetalle.ActiveRow.Cells["permitir_cambio_precio"].Value = true;
                                                            grdDetalle.ActiveRow.Cells["permitir_cambio_descuento"].Value = false;
                                                            grdDetalle.ActiveRow.Cells["cantidad"].Value = cantidadMinorista;
                                                            grdDetalle.ActiveRow.Cells["precioventa"].Value = precioDetalleOriginal;
                                                            grdDetalle.ActiveRow.Cells["subtotal"].Value = subTotalMinorista;
                                                            // EsExcluyente is false here, so the row stays
                                                            // unflagged and a later Return on its quantity can
                                                            // split it again.
                                                            grdDetalle.ActiveRow.Cells["contiene_promo_excluyente"].Value = promo.EsExcluyente;
                                                            Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo objPromo = new Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo(pscConnection);
                                                            object objpromo = new object();
                                                            // The active row's detail object is built as in the
                                                            // exclusive branch: regular price in both price
                                                            // arguments and the remainder quantity.
                                                            objpromo = objPromo.GenerarObjetoPromocionParaInsertar(objpromo, promo.PromoID.ToString(), promo.DescripcionPromo, producto.CodigoProducto.Trim(), Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo.CategoriaTipoPromoAplicada.PromoLote, this.soSucursal.NumSucursal, precioDetalleOriginal, cantidadMinorista, precioDetalleOriginal);
                                                            grdDetalle.ActiveRow.Cells["objeto_detalle_promo"].Value = objpromo;
                                                            // The old locked lot row is removed before the new
                                                            // one is added, so the row about to be created can
                                                            // never be the one deleted.
                                                            foreach (UltraGridRow row in grdDetalle.Rows)
                                                            {
                                                                if (row != grdDetalle.ActiveRow && row.Cells["codigoproducto"].Activation == Activation.NoEdit && Convert.ToInt32(row.Cells["promo_lote_id"].Value) == promoPorLoteId && row.Cells["codigoproducto"].Value.ToString().Trim() == producto.CodigoProducto.Trim())
                                                                {
                                                                    row.Delete(false);
                                                                    break;
                                                                }
                                                            }



                                                            if (cantidadMinorista > 0)
                                                            {
                                                                UltraGridRow detalleRow = this.grdDetalle.DisplayLayout.Bands[0].AddNew();
                                                                detalleRow.Cells["sucursal"].Value = this.soSucursal.NumSucursal;
                                                                detalleRow.Cells["promo_lote_id"].Value = promoPorLoteId;
                                                                detalleRow.Cells["numerocotizacion"].Value = "";
                                                                detalleRow.Cells["tipo"].Value = "C";
                                                                detalleRow.Cells["codigoproducto"].Value = producto.CodigoProducto;
                                                                detalleRow.Cells["descripcion"].Value = producto.Descripcion;
                                                                detalleRow.Cells["cantidad"].Value = cantidadParaPromo;
                                                                detalleRow.Cells["es_producto_promocional"].Value = false;
                                                                detalleRow.Cells["unidadventa"].Value = producto.UnidadVenta;
                                                                detalleRow.Cells["permitir_cambio_precio"].Value = true;
                                                                detalleRow.Cells["permitir_cambio_descuento"].Value = false;
                                                                detalleRow.Cells["precioventa"].Value = precioDetalleDescuento;
                                                                detalleRow.Cells["subtotal"].Value = subTotalPromo;
                                                                detalleRow.Cells["contiene_promo_excluyente"].Value = promo.EsExcluyente;


                                                                Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo objPromo2 = new Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo(pscConnection);
                                                                object objpromo2 = new object();
                                                                // This detail object differs from the exclusive
                                                                // branch only in its last argument, which here is
                                                                // the regular price instead of 0.
                                                                objpromo2 = objPromo2.GenerarObjetoPromocionParaInsertar(objpromo2, promo.PromoID.ToString(), promo.DescripcionPromo, producto.CodigoProducto, Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo.CategoriaTipoPromoAplicada.PromoLote, this.soSucursal.NumSucursal, precioDetalleDescuento, cantidadParaPromo, precioDetalleOriginal);
                                                                detalleRow.Cells["objeto_detalle_promo"].Value = objpromo2;

                                                                Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo tipoProTemp = new Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo(this.pscConnection);
                                                                tipoProTemp.TipoPromoAplicada = Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLote;
                                                                tipoProTemp.PromoID = promo.PromoID.ToString();
                                                                // Because this branch can run again on the same row,
                                                                // each later split adds another PromoLote entry.
                                                                this.CombosPromosAplicadosAFactura.Add(tipoProTemp);

                                                                foreach (UltraGridCell cell in detalleRow.Cells)
                                                                {
                                                                    cell.Activation = Activation.NoEdit;
                                                                }
                                                            }
                                                        }
                                                    }

                                                }
                                                else if (cantidadMinorista == 0)
                                                {

                                                    // With no remainder, the discount is applied to the
                                                    // row's own price: 12 units at 50 with 10 % become
                                                    // 12 at 45, subtotal 540.
                                                    Galnelin.Core.Producto producto = new Galnelin.Core.Producto(pscConnection);
                                                    if (producto.RecuperarRegistro(grdDetalle.ActiveRow.Cells["codigoproducto"].Value.ToString().Trim()))
                                                    {
                                                        Galnelin.Core.Inventario inven = new Galnelin.Core.Inventario(pscConnection);
                                                        if (inven.RecuperarRegistro(producto.CodigoProducto.Trim(), this.soSucursal.NumSucursal))
                                                        {

                                                            decimal precioDetalleOriginal;
                                                            precioDetalleOriginal = Convert.ToDecimal(grdDetalle.ActiveRow.Cells["precioventa"].Value);
                                                            decimal precioDetalleDescuento;
                                                            precioDetalleDescuento = precioDetalleOriginal - (precioDetalleOriginal * promo.PorcentajeDescuento) / 100;
                                                            decimal subTotalPromo;
                                                            subTotalPromo = cantidadParaPromo * precioDetalleDescuento;
                                                            decimal subTotalMinorista;
                                                            subTotalMinorista = precioDetalleOriginal * cantidadMinorista;
                                                            grdDetalle.ActiveRow.Cells["permitir_cambio_precio"].Value = true;
                                                            grdDetalle.ActiveRow.Cells["permitir_cambio_descuento"].Value = false;
                                                            grdDetalle.ActiveRow.Cells["precioventa"].Value = precioDetalleDescuento;
                                                            grdDetalle.ActiveRow.Cells["subtotal"].Value = subTotalPromo;
                                                            grdDetalle.ActiveRow.Cells["contiene_promo_excluyente"].Value = promo.EsExcluyente;
                                                            Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo objPromo = new Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo(pscConnection);
                                                            object objpromo = new object();
                                                            objpromo = objPromo.GenerarObjetoPromocionParaInsertar(objpromo, promo.PromoID.ToString(), promo.DescripcionPromo, producto.CodigoProducto.Trim(), Galnelin.Bodega.V2.Facturacion.Clases.ObjetoPromo.CategoriaTipoPromoAplicada.PromoLote, this.soSucursal.NumSucursal, precioDetalleDescuento, cantidadParaPromo, 0);
                                                            grdDetalle.ActiveRow.Cells["objeto_detalle_promo"].Value = objpromo;

                                                            Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo tipoProTemp = new Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo(this.pscConnection);
                                                            tipoProTemp.TipoPromoAplicada = Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLote;
                                                            tipoProTemp.PromoID = promo.PromoID.ToString();
                                                            this.CombosPromosAplicadosAFactura.Add(tipoProTemp);


                                                            // Example: a first Return with 14 units, MultiploX 6
                                                            // and price 50 leaves the active row at 2 units for
                                                            // 50 and adds a locked 12-unit row at 45. If the
                                                            // user then changes the active row to 12 and presses
                                                            // Return, the row is priced at 45 and this loop
                                                            // deletes the locked 12-unit row.
                                                            foreach (UltraGridRow row in grdDetalle.Rows)
                                                            {
                                                                if (row != grdDetalle.ActiveRow && row.Cells["codigoproducto"].Activation == Activation.NoEdit && Convert.ToInt32(row.Cells["promo_lote_id"].Value) == promoPorLoteId && row.Cells["codigoproducto"].Value.ToString().Trim() == producto.CodigoProducto.Trim())
                                                                {
                                                                    row.Delete(false);
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }



                // Ctrl+Return finishes the current line and leaves the grid. The lot-promotion
                // steps above have already run by this point, and the barcode check and cursor
                // moves below are skipped.
                if (e.Control)
                {
                    // When there is no active row, only OnLastControl runs.
                    UltraGridRow row = grdDetalle.ActiveRow;

                    if (row != null)
                    {
                        if (row.Cells["codigoproducto"].Value != DBNull.Value)
                        {
                            // The line is discarded when its code is empty, its quantity is DBNull
                            // or 0, or its price is DBNull or 0; otherwise it is committed. The
                            // casts need a string in the code cell and an int in the quantity
                            // cell, and a DBNull code skips both outcomes.
                            if ((((string)row.Cells["codigoproducto"].Value) == "" || (row.Cells["cantidad"].Value is DBNull) || ((int)row.Cells["cantidad"].Value) == 0) || (row.Cells["precioventa"].Value is DBNull || Convert.ToDecimal(row.Cells["precioventa"].Value) == decimal.Zero))
                            {
                                //Remover la linea vacia
                                row.CancelUpdate();
                            }
                            else
                            {
                                // Update commits the row's pending changes.
                                grdDetalle.ActiveRow.Update();
                            }
                        }
                    }
                    // OnLastControl runs whether the row was discarded, committed or absent.
                    OnLastControl();
                    return;
                }

                // When CodB is set, the text in the code cell goes to verificar_codigobarra before
                // the cursor moves.
                if (grdDetalle.ActiveCell != null && CodB && grdDetalle.ActiveCell.Column.Key == "codigoproducto")
                {
                    verificar_codigobarra(grdDetalle.ActiveCell.Text);
                }

                if (grdDetalle.ActiveCell != null)
                {
                    // From the code cell, Return skips ahead four tab steps when CodB is set and
                    // two otherwise. When EsEspecial accepts the text, or on any other column, it
                    // moves one cell.
                    if (!this.EsEspecial(grdDetalle.ActiveCell.Text) && grdDetalle.ActiveCell.Column.Key == "codigoproducto")
                    {
                        if (this.CodB)
                        {
                            grdDetalle.PerformAction(UltraGridAction.NextCellByTab);
                            grdDetalle.PerformAction(UltraGridAction.NextCellByTab);
                            grdDetalle.PerformAction(UltraGridAction.NextCellByTab);
                            grdDetalle.PerformAction(UltraGridAction.NextCellByTab);
                        }
                        else
                        {
                            grdDetalle.PerformAction(UltraGridAction.NextCellByTab);
                            grdDetalle.PerformAction(UltraGridAction.NextCellByTab);
                        }
                    }
                    else
                    {
                        grdDetalle.PerformAction(UltraGridAction.NextCellByTab);
                    }
                }
                else
                {
                    if (grdDetalle.Rows.Count > 0)
                    {
                        // With no active cell, focus goes to the first row's code cell and then
                        // four tab steps on. An empty grid is left alone.
                        grdDetalle.ActiveCell = grdDetalle.Rows[0].Cells["codigoproducto"];
                        grdDetalle.PerformAction(UltraGridAction.NextCellByTab);
                        grdDetalle.PerformAction(UltraGridAction.NextCellByTab);
                        grdDetalle.PerformAction(UltraGridAction.NextCellByTab);
                        grdDetalle.PerformAction(UltraGridAction.NextCellByTab);
                    }
                }
                // Marking the key as suppressed also marks it handled and stops the KeyPress that
                // would follow, so Return has no further effect once the cursor has moved.
                e.SuppressKeyPress = true;

            }
            else if (e.KeyCode == Keys.F4)
            {

                // F4 is only passed on through OnF4; the grid does not change here.
                OnF4();

            }
            else if (e.KeyCode == Keys.Escape)
            {
                // _ErrorCell is cleared first, so CheckBlanks runs with no error cell left over
                // from an earlier check.
                this._ErrorCell = null;
                this.CheckBlanks();
            }
            else if (e.KeyCode == Keys.F10)
            {
                // AbrirCotizadorRapido is raised only when something is subscribed, with the
                // original sender and key arguments.
                if (AbrirCotizadorRapido != null)
                {
                    AbrirCotizadorRapido(sender, e);
                }
            }
            else if (e.KeyCode == Keys.Space)
            {
                // Space on a button-style cell works like a click on its button, reusing
                // grdDetalle_ClickCellButton with the active cell.
                if (grdDetalle.ActiveRow != null && grdDetalle.ActiveCell != null && grdDetalle.ActiveCell.Style == ColumnStyle.Button)
                {
                    grdDetalle_ClickCellButton(this, new CellEventArgs(grdDetalle.ActiveCell));
                }
            }
        }
    }
}
