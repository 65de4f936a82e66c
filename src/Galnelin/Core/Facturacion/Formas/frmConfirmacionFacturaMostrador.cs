/*
 * Shows a counter invoice for confirmation as two side-by-side versions. The left grid holds the
 * detail lines as received. The right grid holds a recomputed copy whose discounts can be reduced
 * for card or extra-financing payment. The constructor copies each line's 23 values from the
 * caller's detail grid, matched by filaid, into the two datasets. It then sets the payment combo,
 * whose ValueChanged handler clears the right table and rebuilds it from the left one, using each
 * product's family maximum discount minus a branch card retention percent. CalcularTotales re-sums
 * both tables into the subtotal, discount, tax and total boxes after each change. The buttons, or
 * F5 and F8, ask for confirmation, record the payment type in FormaPagoDefinitiva and close with
 * OK, while Escape closes with Cancel.
 */
namespace Galnelin.Core.Facturacion.Formas
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using Devart.Data.PostgreSql;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;
    using System.Windows.Forms;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Galnelin.Bodega.V2.Facturacion.Forms;
    using Galnelin.Bodega.V2.Facturacion.Components;
    /// <summary>
    /// Exposes its result through FormaPagoDefinitiva, the public dsCotizacion1 and dsCotizacion2,
    /// and the two extra-financing properties. DialogResult tells whether a confirm button or
    /// Escape ended the dialog.
    /// </summary>
    public class frmConfirmacionFacturaMostrador : Form
    {
        ArrayList DetalleItemsFactura;
        /// <summary>
        /// Keeps the reference to the detail table passed to the constructor; the copy loops read
        /// the rows from the parameter itself.
        /// </summary>
        private DataTable Tablita;
        /// <summary>
        /// Connection used for every lookup here: the branch, the document types, products,
        /// families and the extra-financing dialog.
        /// </summary>
        private PgSqlConnection psConnection;
        /// <summary>
        /// Branch record loaded in the constructor. It supplies the tax percent for
        /// CalcularTotales, the two card retention percents and the branch number passed to the
        /// dialog.
        /// </summary>
        private Sucursal soSucursal;
        /// <summary>
        /// Pre-generated invoice. Besides filling the header fields, its CarnetExoneracionImpuesto
        /// decides whether tax is charged on both sides.
        /// </summary>
        private Factura fFactura;
        /// <summary>
        /// Payment type given by the caller. It drives both switches in the constructor and is
        /// passed to the extra-financing dialog; it is not updated when the combo changes later.
        /// </summary>
        private Tools.TiposPago FormaPagoSeleccionado;
        private PgSqlConnection psConnectionTemp;
        private Tools.TiposPago vFormaPagoSeleccionada;
        private dsCotizacion.cotizacionesdetalleDataTable cotizacionesdetalleDataTable;
        string p1;
        int p2, p3;
        /// <summary>
        /// Caller's detail component. Its grdDetalle rows are the source of the 23 values of every
        /// line added to either dataset, found by matching filaid.
        /// </summary>
        cDetalleFactura cDetalleFactura;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        public Infragistics.Win.UltraWinEditors.UltraComboEditor cmbIdentificacion;
        private Infragistics.Win.Misc.UltraLabel lblPlazosExtraF;
        private Infragistics.Win.Misc.UltraLabel lblBancoEmisorExtraF;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtRTNCliente;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFecha;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTipoFacturacion;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombre;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Panel panel1;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdDetalle2;
        private Infragistics.Win.Misc.UltraSplitter ultraSplitter1;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdDetalle1;
        /// <summary>
        /// Right-hand confirm button. The card and extra-financing branches show it and set its
        /// text; the cash and cheque branches hide it.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton cmdFacturaNueva;
        private Infragistics.Win.Misc.UltraButton cmdFacturaOriginal;
        /// <summary>
        /// Right-hand totals box, shown and hidden together with grdDetalle2 and cmdFacturaNueva.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox PANELSUBTOTAL2;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtTotal2;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtImpuesto2;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtDescuento2;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtSubTotal2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtTotal1;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtImpuesto1;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtDescuento1;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtSubTotal1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        /// <summary>
        /// Left side: the lines as received, copied from the caller's grid in the constructor. The
        /// handlers read this table but do not change it.
        /// </summary>
        public dsCotizacion dsCotizacion1;
        /// <summary>
        /// Right side: rebuilt from dsCotizacion1 with reduced discounts each time a card or
        /// extra-financing method is chosen, and emptied for cash and cheque.
        /// </summary>
        public dsCotizacion dsCotizacion2;
        /// <summary>
        /// Its int value, 0 to 4, selects the method. Assigning it raises
        /// cbxFormaPago_ValueChanged, and the constructor relies on that to build the right side.
        /// </summary>
        public Infragistics.Win.UltraWinEditors.UltraComboEditor cbxFormaPago;
        private UltraLabel ultraLabel1;

        /// <summary>
        /// Bank chosen for extra financing, where 0 means none. It is set from the constructor or
        /// the dialog and reset to 0 by the cash, cheque and card branches.
        /// </summary>
        public int ExtraFinanciamiento_CodigoBancoSeleccionado { get; set; }

        /// <summary>
        /// Term in months for extra financing, set together with the bank code. The extra-financing
        /// branch opens its dialog only while both are 0.
        /// </summary>
        public int ExtraFinanciamiento_PlazoMeses { get; set; }

        /// <summary>
        /// Order matters here. Controls and datasets are created first. The branch and document
        /// types are loaded before the header and combo are set. The tables are filled before the
        /// combo assignment that derives the right side from them, and the totals are computed
        /// last.
        /// </summary>
        public frmConfirmacionFacturaMostrador(
            ref PgSqlConnection pConnection, 
            Tools.TiposPago pTipoPago, 
            Factura pFacturaPreGenerada, 
            DataTable dTable1, 
            string pSucursal,
            int pCodigoBancoEmisor,
            int pPlazoMeses,
            Galnelin.Bodega.V2.Facturacion.Components.cDetalleFactura pcDetalleFactura)
        {
            // Creates dsCotizacion1, dsCotizacion2 and the grids and wires ValueChanged;
            // everything below depends on both.
            this.InitializeComponent();
            psConnection = pConnection;
            soSucursal = new Sucursal(psConnection);
            // Loads the branch by the code given. From here on the handlers and CalcularTotales
            // read its percentages.
            soSucursal.RecuperarRegistro(pSucursal);

            cDetalleFactura = pcDetalleFactura;
            // Stored before the combo is set, so the extra-financing branch can reuse a bank or
            // term passed in instead of opening its dialog.
            ExtraFinanciamiento_CodigoBancoSeleccionado = pCodigoBancoEmisor;
            ExtraFinanciamiento_PlazoMeses = pPlazoMeses;
            FormaPagoSeleccionado = pTipoPago;

            // Must come before the assignment to cmbIdentificacion.Value, so that value can be
            // matched against the loaded ids.
            CargarTiposDocumentos();

            Tablita = dTable1;
            fFactura = pFacturaPreGenerada;

            txtNombre.Text = pFacturaPreGenerada.NombreCliente;
            txtRTNCliente.Text = pFacturaPreGenerada.RTN_Cliente;
            // ToShortDateString formats with the current culture, so the shown date follows the
            // machine's settings.
            txtFecha.Text = pFacturaPreGenerada.FechaEmision.ToShortDateString();
            txtTipoFacturacion.Text = pFacturaPreGenerada.Tipo_Facturacion.ToString();

            cmbIdentificacion.Value = pFacturaPreGenerada.CambiosFiscales_TipoDocumentoCliente;

            // The branches copy lines the same way and differ only in the target tables. Cash
            // fills the left table, and every card kind fills both. A payment type outside these
            // cases copies nothing.
            switch (FormaPagoSeleccionado)
            {
                case Tools.TiposPago.Efectivo:

                    // The explicit row type in the foreach casts each row, so dTable1 must hold
                    // typed cotizacionesdetalle rows or the loop throws.
                    foreach (dsCotizacion.cotizacionesdetalleRow item in dTable1.Rows)
                    {
                        // The 23 slots follow the column order of cotizacionesdetalle, because
                        // Rows.Add(object[]) assigns values by position; slot 22 is filaid and
                        // slot 19 the promotional flag.
                        object[] oRowDetalle = new object[23];
                        foreach (UltraGridRow oRowGrid in cDetalleFactura.grdDetalle.Rows)
                        {
                            // Unboxing to int needs the cell to hold an int; a DBNull or another
                            // numeric type throws InvalidCastException.
                            if ((int)oRowGrid.Cells["filaid"].Value == item.filaid)
                            {
                                oRowDetalle[0] = oRowGrid.Cells["numerotransaccion"].Value;
                                oRowDetalle[1] = oRowGrid.Cells["numerocotizacion"].Value;
                                oRowDetalle[2] = oRowGrid.Cells["sucursal"].Value;
                                oRowDetalle[3] = oRowGrid.Cells["codigoproducto"].Value;
                                oRowDetalle[4] = oRowGrid.Cells["cantidad"].Value;
                                oRowDetalle[5] = oRowGrid.Cells["descuento"].Value;
                                oRowDetalle[6] = oRowGrid.Cells["precioventa"].Value;
                                oRowDetalle[7] = oRowGrid.Cells["subtotal"].Value;
                                oRowDetalle[8] = oRowGrid.Cells["descripcion"].Value;
                                oRowDetalle[9] = oRowGrid.Cells["inventario"].Value;
                                oRowDetalle[10] = oRowGrid.Cells["tipo"].Value;
                                oRowDetalle[11] = oRowGrid.Cells["tipoprecioacordado"].Value;
                                oRowDetalle[12] = oRowGrid.Cells["permitir_cambio_precio"].Value;
                                oRowDetalle[13] = oRowGrid.Cells["permitir_cambio_descuento"].Value;
                                oRowDetalle[14] = oRowGrid.Cells["unidadventa"].Value;
                                oRowDetalle[15] = oRowGrid.Cells["porcentaje_descuento_obligatorio"].Value;
                                oRowDetalle[16] = oRowGrid.Cells["objeto_promocion"].Value;
                                oRowDetalle[17] = oRowGrid.Cells["celda_padre"].Value;
                                oRowDetalle[18] = oRowGrid.Cells["fila_padre_detalle"].Value;
                                oRowDetalle[19] = oRowGrid.Cells["es_producto_promocional"].Value;
                                oRowDetalle[20] = oRowGrid.Cells["objeto_detalle_promo"].Value;
                                oRowDetalle[21] = oRowGrid.Cells["costo_producto_especial"].Value;
                                oRowDetalle[22] = oRowGrid.Cells["filaid"].Value;
                                // Stops at the first match, so if filaid repeats in the grid, the
                                // first row supplies the values.
                                break;
                            }
                        }

                        // The array is added whether or not a grid row matched; with no match
                        // every slot is still null when Rows.Add receives it.
                        dsCotizacion1.cotizacionesdetalle.Rows.Add(oRowDetalle);
                    }
                    break;
                case Tools.TiposPago.Cheque:
                case Tools.TiposPago.TarjetaCredito:
                case Tools.TiposPago.TarjetaExtraFinanciamiento:
                    foreach (dsCotizacion.cotizacionesdetalleRow item in dTable1.Rows)
                    {
                        object[] oRowDetalle = new object[23];
                        foreach (UltraGridRow oRowGrid in cDetalleFactura.grdDetalle.Rows)
                        {
                            if ((int)oRowGrid.Cells["filaid"].Value == item.filaid)
                            {
                                oRowDetalle[0] = oRowGrid.Cells["numerotransaccion"].Value;
                                oRowDetalle[1] = oRowGrid.Cells["numerocotizacion"].Value;
                                oRowDetalle[2] = oRowGrid.Cells["sucursal"].Value;
                                oRowDetalle[3] = oRowGrid.Cells["codigoproducto"].Value;
                                oRowDetalle[4] = oRowGrid.Cells["cantidad"].Value;
                                oRowDetalle[5] = oRowGrid.Cells["descuento"].Value;
                                oRowDetalle[6] = oRowGrid.Cells["precioventa"].Value;
                                oRowDetalle[7] = oRowGrid.Cells["subtotal"].Value;
                                oRowDetalle[8] = oRowGrid.Cells["descripcion"].Value;
                                oRowDetalle[9] = oRowGrid.Cells["inventario"].Value;
                                oRowDetalle[10] = oRowGrid.Cells["tipo"].Value;
                                oRowDetalle[11] = oRowGrid.Cells["tipoprecioacordado"].Value;
                                oRowDetalle[12] = oRowGrid.Cells["permitir_cambio_precio"].Value;
                                oRowDetalle[13] = oRowGrid.Cells["permitir_cambio_descuento"].Value;
                                oRowDetalle[14] = oRowGrid.Cells["unidadventa"].Value;
                                oRowDetalle[15] = oRowGrid.Cells["porcentaje_descuento_obligatorio"].Value;
                                oRowDetalle[16] = oRowGrid.Cells["objeto_promocion"].Value;
                                oRowDetalle[17] = oRowGrid.Cells["celda_padre"].Value;
                                oRowDetalle[18] = oRowGrid.Cells["fila_padre_detalle"].Value;
                                oRowDetalle[19] = oRowGrid.Cells["es_producto_promocional"].Value;
                                oRowDetalle[20] = oRowGrid.Cells["objeto_detalle_promo"].Value;
                                oRowDetalle[21] = oRowGrid.Cells["costo_producto_especial"].Value;
                                oRowDetalle[22] = oRowGrid.Cells["filaid"].Value;
                                break;
                            }
                        }
                        // Rows.Add builds a separate DataRow in each table from the same values.
                        // The right-hand rows do not last: the combo assignment below raises
                        // ValueChanged, whose handler clears dsCotizacion2 before rebuilding or
                        // hiding it.
                        dsCotizacion2.cotizacionesdetalle.Rows.Add(oRowDetalle);
                        dsCotizacion1.cotizacionesdetalle.Rows.Add(oRowDetalle);
                    }
                    break;
                case Tools.TiposPago.TarjetaDebito:
                    foreach (dsCotizacion.cotizacionesdetalleRow item in dTable1.Rows)
                    {
                        object[] oRowDetalle = new object[23];
                        foreach (UltraGridRow oRowGrid in cDetalleFactura.grdDetalle.Rows)
                        {
                            if ((int)oRowGrid.Cells["filaid"].Value == item.filaid)
                            {
                                oRowDetalle[0] = oRowGrid.Cells["numerotransaccion"].Value;
                                oRowDetalle[1] = oRowGrid.Cells["numerocotizacion"].Value;
                                oRowDetalle[2] = oRowGrid.Cells["sucursal"].Value;
                                oRowDetalle[3] = oRowGrid.Cells["codigoproducto"].Value;
                                oRowDetalle[4] = oRowGrid.Cells["cantidad"].Value;
                                oRowDetalle[5] = oRowGrid.Cells["descuento"].Value;
                                oRowDetalle[6] = oRowGrid.Cells["precioventa"].Value;
                                oRowDetalle[7] = oRowGrid.Cells["subtotal"].Value;
                                oRowDetalle[8] = oRowGrid.Cells["descripcion"].Value;
                                oRowDetalle[9] = oRowGrid.Cells["inventario"].Value;
                                oRowDetalle[10] = oRowGrid.Cells["tipo"].Value;
                                oRowDetalle[11] = oRowGrid.Cells["tipoprecioacordado"].Value;
                                oRowDetalle[12] = oRowGrid.Cells["permitir_cambio_precio"].Value;
                                oRowDetalle[13] = oRowGrid.Cells["permitir_cambio_descuento"].Value;
                                oRowDetalle[14] = oRowGrid.Cells["unidadventa"].Value;
                                oRowDetalle[15] = oRowGrid.Cells["porcentaje_descuento_obligatorio"].Value;
                                oRowDetalle[16] = oRowGrid.Cells["objeto_promocion"].Value;
                                oRowDetalle[17] = oRowGrid.Cells["celda_padre"].Value;
                                oRowDetalle[18] = oRowGrid.Cells["fila_padre_detalle"].Value;
                                oRowDetalle[19] = oRowGrid.Cells["es_producto_promocional"].Value;
                                oRowDetalle[20] = oRowGrid.Cells["objeto_detalle_promo"].Value;
                                oRowDetalle[21] = oRowGrid.Cells["costo_producto_especial"].Value;
                                oRowDetalle[22] = oRowGrid.Cells["filaid"].Value;
                                break;
                            }
                        }
                        dsCotizacion2.cotizacionesdetalle.Rows.Add(oRowDetalle);
                        dsCotizacion1.cotizacionesdetalle.Rows.Add(oRowDetalle);
                    }
                    break;
            }

            // Each assignment raises cbxFormaPago_ValueChanged, which hides or rebuilds the right
            // side. The numbers match the combo's list items.
            switch (FormaPagoSeleccionado)
            {
                case Tools.TiposPago.Efectivo:
                    // Value 0 makes the handler clear the right table, hide the right side and
                    // zero the bank and term.
                    cbxFormaPago.Value = 0;
                    break;
                case Tools.TiposPago.Cheque:
                    cbxFormaPago.Value = 1;
                    break;
                case Tools.TiposPago.TarjetaCredito:
                    // Value 2 rebuilds the right side using the normal credit-card retention.
                    cbxFormaPago.Value = 2;
                    break;
                case Tools.TiposPago.TarjetaExtraFinanciamiento:
                    // The handler opens the bank and term dialog only if both properties are still
                    // 0, so a bank code or term passed to the constructor skips it.
                    cbxFormaPago.Value = 4;
                    break;
                case Tools.TiposPago.TarjetaDebito:
                    // Debit first goes through value 2. That assignment runs the handler's card
                    // branch. funcionCambioValueDebito then rebuilds the right side again while
                    // the value is still 2. Each pass clears dsCotizacion2 first, so rows do not
                    // accumulate.
                    cbxFormaPago.Value = 2;
                    funcionCambioValueDebito();
                    // Assigning 3 runs the card branch once more. It clears and rebuilds the right
                    // table a third time and switches the button text to debit.
                    cbxFormaPago.Value = 3;
                    break;
            }

            // Recomputes both sides after the handler has run; for cash this is what totals the
            // left table filled above.
            CalcularTotales();
        }

        /// <summary>
        /// Does the same work as the card branch of cbxFormaPago_ValueChanged. It differs in how a
        /// missing promotional flag is treated and in adding a line whose grid row is not found.
        /// Its one caller is the constructor's debit path, while the combo still holds 2.
        /// </summary>
        private void funcionCambioValueDebito()
        {
            // Clearing first keeps repeated runs from stacking copies of the same lines.
            dsCotizacion2.cotizacionesdetalle.Clear();

            // Reads the combo at call time. From the constructor it is 2, so the text says credit
            // until the later assignment of 3 rewrites it.
            if ((int)cbxFormaPago.Value == 2)
            {
                cmdFacturaNueva.Text = "Factura TC Credito [ F8 ]";
            }
            else
            {
                cmdFacturaNueva.Text = "Factura TC Debito [ F8 ]";
            }

            grdDetalle2.Visible = true;
            PANELSUBTOTAL2.Visible = true;
            cmdFacturaNueva.Visible = true;

            // Iterates the left table, so the right side is derived from the lines as received,
            // not from an earlier right-side result.
            foreach (dsCotizacion.cotizacionesdetalleRow item in dsCotizacion1.cotizacionesdetalle.Rows)
            {
                decimal nPorcentajeDescuentoProducto;
                nPorcentajeDescuentoProducto = 0;
                decimal nPorcentajeDescuentoFamilia;
                nPorcentajeDescuentoFamilia = 0;

                // Unit discount as a percent of unit price: a discount of 20 on a price of 100
                // gives 20. A zero price makes this decimal division throw DivideByZeroException.
                nPorcentajeDescuentoProducto = (item.descuento / item.precioventa) * 100;

                Producto oProductTemp = new Producto(psConnection);
                // If the product record is not found, the line is not added to dsCotizacion2 at
                // all, so the right-hand totals leave it out.
                if (oProductTemp.RecuperarRegistro(item.codigoproducto))
                {
                    Familia oFamilia = new Familia(psConnection);
                    oFamilia.RecuperarRegistro(oProductTemp.Familia.CodigoFamilia);

                    // With no positive family maximum the allowance stays 0, so any positive
                    // discount counts as excess and is removed.
                    if (oFamilia.MaximoDescuento > 0)
                    {
                        // The family maximum is multiplied by 100 to compare with the percents
                        // above, then the branch's normal card retention is subtracted. Example: a
                        // maximum of 0.15 gives 15, and a retention of 3 leaves an allowance of
                        // 12.
                        nPorcentajeDescuentoFamilia = (oFamilia.MaximoDescuento * 100) - this.ObtenerPorcentajeRetencionTarjetaCredito(Tools.TiposPago.TarjetaCredito);
                    }

                    // Only a discount above the allowance is rewritten; an equal or lower one goes
                    // to the else branch unchanged.
                    if (nPorcentajeDescuentoProducto > nPorcentajeDescuentoFamilia)
                    {
                        // The values are taken again from the caller's grid rather than from item,
                        // and afterwards only the discount and subtotal slots are changed.
                        object[] oRowDetalle = new object[23];
                        foreach (UltraGridRow oRowGrid in cDetalleFactura.grdDetalle.Rows)
                        {
                            if ((int)oRowGrid.Cells["filaid"].Value == item.filaid)
                            {
                                oRowDetalle[0] = oRowGrid.Cells["numerotransaccion"].Value;
                                oRowDetalle[1] = oRowGrid.Cells["numerocotizacion"].Value;
                                oRowDetalle[2] = oRowGrid.Cells["sucursal"].Value;
                                oRowDetalle[3] = oRowGrid.Cells["codigoproducto"].Value;
                                oRowDetalle[4] = oRowGrid.Cells["cantidad"].Value;
                                oRowDetalle[5] = oRowGrid.Cells["descuento"].Value;
                                oRowDetalle[6] = oRowGrid.Cells["precioventa"].Value;
                                oRowDetalle[7] = oRowGrid.Cells["subtotal"].Value;
                                oRowDetalle[8] = oRowGrid.Cells["descripcion"].Value;
                                oRowDetalle[9] = oRowGrid.Cells["inventario"].Value;
                                oRowDetalle[10] = oRowGrid.Cells["tipo"].Value;
                                oRowDetalle[11] = oRowGrid.Cells["tipoprecioacordado"].Value;
                                oRowDetalle[12] = oRowGrid.Cells["permitir_cambio_precio"].Value;
                                oRowDetalle[13] = oRowGrid.Cells["permitir_cambio_descuento"].Value;
                                oRowDetalle[14] = oRowGrid.Cells["unidadventa"].Value;
                                oRowDetalle[15] = oRowGrid.Cells["porcentaje_descuento_obligatorio"].Value;
                                oRowDetalle[16] = oRowGrid.Cells["objeto_promocion"].Value;
                                oRowDetalle[17] = oRowGrid.Cells["celda_padre"].Value;
                                oRowDetalle[18] = oRowGrid.Cells["fila_padre_detalle"].Value;
                                oRowDetalle[19] = oRowGrid.Cells["es_producto_promocional"].Value;
                                oRowDetalle[20] = oRowGrid.Cells["objeto_detalle_promo"].Value;
                                oRowDetalle[21] = oRowGrid.Cells["costo_producto_especial"].Value;
                                oRowDetalle[22] = oRowGrid.Cells["filaid"].Value;
                                break;
                            }
                        }

                        //Verificar si el producto es promocional
                        if (oRowDetalle[19] != null && oRowDetalle[19] != System.DBNull.Value)
                        {
                            // Here the reduction applies only when the flag holds false. A null or
                            // DBNull flag skips this block, and a true flag clears
                            // BlnCambiarPrecio; in both cases the copied discount and subtotal
                            // stay.
                            bool BlnCambiarPrecio = true;

                            // Unboxes the flag, which must then hold a bool.
                            if ((bool)oRowDetalle[19])
                            {
                                BlnCambiarPrecio = false;
                            }

                            if (BlnCambiarPrecio)
                            {
                                // Example: price 100, unit discount 20 and allowance 12 give an
                                // excess of 8 percent, or 8 units. The discount becomes 20 − 8 =
                                // 12, the allowance applied to the price. For quantity 2 the
                                // subtotal is 2 × (100 − 12) = 176.
                                decimal nPorcentajeDescuentoProductoPromo = nPorcentajeDescuentoProducto - nPorcentajeDescuentoFamilia;
                                decimal nNuevoMontoDescuentoArticulo = (item.precioventa * nPorcentajeDescuentoProductoPromo) / 100;

                                oRowDetalle[5] = item.descuento - nNuevoMontoDescuentoArticulo;

                                //Cambiar el subtotal de la fila
                                oRowDetalle[7] = item.cantidad * (item.precioventa - (decimal)oRowDetalle[5]);
                            }
                        }

                        // Totals are recomputed after each added line; only the last run's figures
                        // stay on screen.
                        dsCotizacion2.cotizacionesdetalle.Rows.Add(oRowDetalle);
                        CalcularTotales();
                    }
                    else
                    {
                        // Lines within the allowance are copied unchanged.
                        object[] oRowDetalle = new object[23];
                        foreach (UltraGridRow oRowGrid in cDetalleFactura.grdDetalle.Rows)
                        {
                            if ((int)oRowGrid.Cells["filaid"].Value == item.filaid)
                            {
                                oRowDetalle[0] = oRowGrid.Cells["numerotransaccion"].Value;
                                oRowDetalle[1] = oRowGrid.Cells["numerocotizacion"].Value;
                                oRowDetalle[2] = oRowGrid.Cells["sucursal"].Value;
                                oRowDetalle[3] = oRowGrid.Cells["codigoproducto"].Value;
                                oRowDetalle[4] = oRowGrid.Cells["cantidad"].Value;
                                oRowDetalle[5] = oRowGrid.Cells["descuento"].Value;
                                oRowDetalle[6] = oRowGrid.Cells["precioventa"].Value;
                                oRowDetalle[7] = oRowGrid.Cells["subtotal"].Value;
                                oRowDetalle[8] = oRowGrid.Cells["descripcion"].Value;
                                oRowDetalle[9] = oRowGrid.Cells["inventario"].Value;
                                oRowDetalle[10] = oRowGrid.Cells["tipo"].Value;
                                oRowDetalle[11] = oRowGrid.Cells["tipoprecioacordado"].Value;
                                oRowDetalle[12] = oRowGrid.Cells["permitir_cambio_precio"].Value;
                                oRowDetalle[13] = oRowGrid.Cells["permitir_cambio_descuento"].Value;
                                oRowDetalle[14] = oRowGrid.Cells["unidadventa"].Value;
                                oRowDetalle[15] = oRowGrid.Cells["porcentaje_descuento_obligatorio"].Value;
                                oRowDetalle[16] = oRowGrid.Cells["objeto_promocion"].Value;
                                oRowDetalle[17] = oRowGrid.Cells["celda_padre"].Value;
                                oRowDetalle[18] = oRowGrid.Cells["fila_padre_detalle"].Value;
                                oRowDetalle[19] = oRowGrid.Cells["es_producto_promocional"].Value;
                                oRowDetalle[20] = oRowGrid.Cells["objeto_detalle_promo"].Value;
                                oRowDetalle[21] = oRowGrid.Cells["costo_producto_especial"].Value;
                                oRowDetalle[22] = oRowGrid.Cells["filaid"].Value;
                                break;
                            }
                        }
                        // Added even when no grid row matched, in which case every slot is null.
                        dsCotizacion2.cotizacionesdetalle.Rows.Add(oRowDetalle);
                        CalcularTotales();
                    }
                }
            }
            // Clears any extra-financing choice, as the card branch of the handler also does.
            ExtraFinanciamiento_CodigoBancoSeleccionado = 0;
            ExtraFinanciamiento_PlazoMeses = 0;
        }

        private void ultraSplitter1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to the splitter's Click, but has no body, so clicking the splitter runs nothing
        /// here.
        /// </summary>
        private void ultraSplitter1_Click_1(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Returns a grid cell's value. Any exception, such as a null argument or an object that is
        /// not an UltraGridCell, gives DBNull.Value instead.
        /// </summary>
        private object AsignarColumn(object a)
        {
            try
            {
                return ((UltraGridCell)a).Value;
            }
            catch
            {
                return System.DBNull.Value;
            }

        }
        /// <summary>
        /// Fills cmbIdentificacion with the tipo_documento_cliente rows whose nulo flag is false,
        /// ordered by id, using id as value and descripcion as display text. Nothing here catches a
        /// failed query, so it propagates to the constructor.
        /// </summary>
        private void CargarTiposDocumentos()
        {
            string tsql = @"SELECT 
                              x.tipo_documento_id as id,
                              x.descripcion
                            FROM 
                              public.tipo_documento_cliente x
                            where not x.nulo 
                            order by x.tipo_documento_id";

            PgSqlDataAdapter da = new PgSqlDataAdapter(new PgSqlCommand(tsql, psConnection));
            DataTable dt = new DataTable("dt1");
            da.Fill(dt);

            cmbIdentificacion.DataSource = dt;
            cmbIdentificacion.ValueMember = "id";
            cmbIdentificacion.DisplayMember = "descripcion";
        }

        /// <summary>
        /// Rebuilds the right side for the selected method. Cash and cheque empty it and hide it.
        /// Credit and debit copy each left line and cut any discount above the family maximum minus
        /// the normal card retention. Extra financing first makes sure a bank and term are set,
        /// then does the same with the extra-financing retention and its own floors at 0.
        /// </summary>
        private void cbxFormaPago_ValueChanged(object sender, EventArgs e)
        {
            // Unboxes the combo value, which has to be a boxed int; the list items and every
            // assignment in this class provide one.
            int nTipoPago = (int)cbxFormaPago.Value;
            switch (nTipoPago)
            {
                // Cash and cheque differ only in the button text, set while the button is hidden.
                case 0:
                    dsCotizacion2.cotizacionesdetalle.Clear();
                    grdDetalle2.Visible = false;
                    PANELSUBTOTAL2.Visible = false;
                    cmdFacturaNueva.Visible = false;
                    CalcularTotales();
                    ExtraFinanciamiento_CodigoBancoSeleccionado = 0;
                    ExtraFinanciamiento_PlazoMeses = 0;
                    cmdFacturaNueva.Text = "Factura Efectivo [ F8 ]";
                    break;
                case 1:
                    dsCotizacion2.cotizacionesdetalle.Clear();
                    grdDetalle2.Visible = false;
                    PANELSUBTOTAL2.Visible = false;
                    cmdFacturaNueva.Visible = false;
                    CalcularTotales();
                    ExtraFinanciamiento_CodigoBancoSeleccionado = 0;
                    ExtraFinanciamiento_PlazoMeses = 0;
                    cmdFacturaNueva.Text = "Factura Cheque [ F8 ]";
                    break;
                // Both card kinds use the normal credit-card retention; the value only picks the
                // button text.
                case 2:
                case 3:
                    dsCotizacion2.cotizacionesdetalle.Clear();

                    if ((int)cbxFormaPago.Value == 2)
                    {
                        cmdFacturaNueva.Text = "Factura TC Credito [ F8 ]";
                    }
                    else
                    {
                        cmdFacturaNueva.Text = "Factura TC Debito [ F8 ]";
                    }

                    grdDetalle2.Visible = true;
                    PANELSUBTOTAL2.Visible = true;
                    cmdFacturaNueva.Visible = true;

                    // Reads the left table, so repeated selections always start again from the
                    // lines as received.
                    foreach (dsCotizacion.cotizacionesdetalleRow item in dsCotizacion1.cotizacionesdetalle.Rows)
                    {
                        decimal nPorcentajeDescuentoProducto;
                        nPorcentajeDescuentoProducto = 0;
                        decimal nPorcentajeDescuentoFamilia;
                        nPorcentajeDescuentoFamilia = 0;

                        // Same percent as in funcionCambioValueDebito; a zero price throws here as
                        // well.
                        nPorcentajeDescuentoProducto = (item.descuento / item.precioventa) * 100;

                        Producto oProductTemp = new Producto(psConnection);
                        // A product that is not found leaves its line off the right side.
                        if (oProductTemp.RecuperarRegistro(item.codigoproducto))
                        {
                            Familia oFamilia = new Familia(psConnection);
                            oFamilia.RecuperarRegistro(oProductTemp.Familia.CodigoFamilia);

                            if (oFamilia.MaximoDescuento > 0)
                            {
                                // The normal credit-card retention is subtracted for debit too, so
                                // both card kinds get the same allowance.
                                nPorcentajeDescuentoFamilia = (oFamilia.MaximoDescuento * 100) - this.ObtenerPorcentajeRetencionTarjetaCredito(Tools.TiposPago.TarjetaCredito);
                            }

                            // Equal or lower discounts fall to the else branch and are copied as
                            // they are.
                            if (nPorcentajeDescuentoProducto > nPorcentajeDescuentoFamilia)
                            {
                                object[] oRowDetalle = new object[23];
                                foreach (UltraGridRow oRowGrid in cDetalleFactura.grdDetalle.Rows)
                                {
                                    if ((int)oRowGrid.Cells["filaid"].Value == item.filaid)
                                    {
                                        oRowDetalle[0] = oRowGrid.Cells["numerotransaccion"].Value;
                                        oRowDetalle[1] = oRowGrid.Cells["numerocotizacion"].Value;
                                        oRowDetalle[2] = oRowGrid.Cells["sucursal"].Value;
                                        oRowDetalle[3] = oRowGrid.Cells["codigoproducto"].Value;
                                        oRowDetalle[4] = oRowGrid.Cells["cantidad"].Value;
                                        oRowDetalle[5] = oRowGrid.Cells["descuento"].Value;
                                        oRowDetalle[6] = oRowGrid.Cells["precioventa"].Value;
                                        oRowDetalle[7] = oRowGrid.Cells["subtotal"].Value;
                                        oRowDetalle[8] = oRowGrid.Cells["descripcion"].Value;
                                        oRowDetalle[9] = oRowGrid.Cells["inventario"].Value;
                                        oRowDetalle[10] = oRowGrid.Cells["tipo"].Value;
                                        oRowDetalle[11] = oRowGrid.Cells["tipoprecioacordado"].Value;
                                        oRowDetalle[12] = oRowGrid.Cells["permitir_cambio_precio"].Value;
                                        oRowDetalle[13] = oRowGrid.Cells["permitir_cambio_descuento"].Value;
                                        oRowDetalle[14] = oRowGrid.Cells["unidadventa"].Value;
                                        oRowDetalle[15] = oRowGrid.Cells["porcentaje_descuento_obligatorio"].Value;
                                        oRowDetalle[16] = oRowGrid.Cells["objeto_promocion"].Value;
                                        oRowDetalle[17] = oRowGrid.Cells["celda_padre"].Value;
                                        oRowDetalle[18] = oRowGrid.Cells["fila_padre_detalle"].Value;
                                        oRowDetalle[19] = oRowGrid.Cells["es_producto_promocional"].Value;
                                        oRowDetalle[20] = oRowGrid.Cells["objeto_detalle_promo"].Value;
                                        oRowDetalle[21] = oRowGrid.Cells["costo_producto_especial"].Value;
                                        oRowDetalle[22] = oRowGrid.Cells["filaid"].Value;
                                        break;
                                    }
                                }


                                // Declared outside the null check, so here a null or DBNull flag
                                // counts as not promotional and the discount is reduced; only a
                                // true flag keeps it.
                                bool BlnCambiarPrecio = true;

                                //Verificar si el producto es promocional
                                if (oRowDetalle[19] != null && oRowDetalle[19] != System.DBNull.Value)
                                {
                                    if ((bool)oRowDetalle[19])
                                    {
                                        BlnCambiarPrecio = false;
                                    }
                                }

                                // Same arithmetic as in funcionCambioValueDebito: the new discount
                                // equals the allowance applied to the price. Example: price 50,
                                // discount 10 (20 percent), allowance 12 gives 10 − 4 = 6.
                                if (BlnCambiarPrecio)
                                {
                                    decimal nPorcentajeDescuentoProductoPromo = nPorcentajeDescuentoProducto - nPorcentajeDescuentoFamilia;
                                    decimal nNuevoMontoDescuentoArticulo = (item.precioventa * nPorcentajeDescuentoProductoPromo) / 100;

                                    oRowDetalle[5] = item.descuento - nNuevoMontoDescuentoArticulo;

                                    //Cambiar el subtotal de la fila
                                    oRowDetalle[7] = item.cantidad * (item.precioventa - (decimal)oRowDetalle[5]);
                                }

                                // Added after the search, so a line with no matching grid row
                                // still goes in with null slots.
                                dsCotizacion2.cotizacionesdetalle.Rows.Add(oRowDetalle);
                                CalcularTotales();
                            }
                            else
                            {
                                // Unchanged copy for lines within the allowance.
                                object[] oRowDetalle = new object[23];
                                foreach (UltraGridRow oRowGrid in cDetalleFactura.grdDetalle.Rows)
                                {
                                    if ((int)oRowGrid.Cells["filaid"].Value == item.filaid)
                                    {
                                        oRowDetalle[0] = oRowGrid.Cells["numerotransaccion"].Value;
                                        oRowDetalle[1] = oRowGrid.Cells["numerocotizacion"].Value;
                                        oRowDetalle[2] = oRowGrid.Cells["sucursal"].Value;
                                        oRowDetalle[3] = oRowGrid.Cells["codigoproducto"].Value;
                                        oRowDetalle[4] = oRowGrid.Cells["cantidad"].Value;
                                        oRowDetalle[5] = oRowGrid.Cells["descuento"].Value;
                                        oRowDetalle[6] = oRowGrid.Cells["precioventa"].Value;
                                        oRowDetalle[7] = oRowGrid.Cells["subtotal"].Value;
                                        oRowDetalle[8] = oRowGrid.Cells["descripcion"].Value;
                                        oRowDetalle[9] = oRowGrid.Cells["inventario"].Value;
                                        oRowDetalle[10] = oRowGrid.Cells["tipo"].Value;
                                        oRowDetalle[11] = oRowGrid.Cells["tipoprecioacordado"].Value;
                                        oRowDetalle[12] = oRowGrid.Cells["permitir_cambio_precio"].Value;
                                        oRowDetalle[13] = oRowGrid.Cells["permitir_cambio_descuento"].Value;
                                        oRowDetalle[14] = oRowGrid.Cells["unidadventa"].Value;
                                        oRowDetalle[15] = oRowGrid.Cells["porcentaje_descuento_obligatorio"].Value;
                                        oRowDetalle[16] = oRowGrid.Cells["objeto_promocion"].Value;
                                        oRowDetalle[17] = oRowGrid.Cells["celda_padre"].Value;
                                        oRowDetalle[18] = oRowGrid.Cells["fila_padre_detalle"].Value;
                                        oRowDetalle[19] = oRowGrid.Cells["es_producto_promocional"].Value;
                                        oRowDetalle[20] = oRowGrid.Cells["objeto_detalle_promo"].Value;
                                        oRowDetalle[21] = oRowGrid.Cells["costo_producto_especial"].Value;
                                        oRowDetalle[22] = oRowGrid.Cells["filaid"].Value;

                                        // Added inside the match, so a line without a matching
                                        // grid row is left off the right side.
                                        dsCotizacion2.cotizacionesdetalle.Rows.Add(oRowDetalle);
                                        break;
                                    }
                                }

                                CalcularTotales();
                            }
                        }
                    }
                    // Leaving extra financing for a card forgets the bank and term, so choosing
                    // extra financing again opens the dialog.
                    ExtraFinanciamiento_CodigoBancoSeleccionado = 0;
                    ExtraFinanciamiento_PlazoMeses = 0;
                    break;
                // Extra financing. Unlike the card branch, it ends without zeroing the bank and
                // term, so they remain set for the caller.
                case 4:


                    dsCotizacion2.cotizacionesdetalle.Clear();
                    cmdFacturaNueva.Text = "Factura Extra Financiamiento [ F8 ]";

                    grdDetalle2.Visible = true;
                    PANELSUBTOTAL2.Visible = true;
                    cmdFacturaNueva.Visible = true;

                    // The dialog opens only when both are 0. The other branches and
                    // funcionCambioValueDebito reset both, so returning from another method asks
                    // again. A single nonzero value from the constructor is enough to skip it.
                    if (ExtraFinanciamiento_PlazoMeses == 0 && ExtraFinanciamiento_CodigoBancoSeleccionado == 0)
                    {
                        // Passes the initial payment type from the constructor rather than the
                        // combo's value, together with the connection and the branch number.
                        frmCambiarFormaPago fCambiarFormaPago = new frmCambiarFormaPago((int)FormaPagoSeleccionado, psConnection, soSucursal.NumSucursal, true);
                        if (fCambiarFormaPago.ShowDialog() == DialogResult.OK)
                        {
                            // The bank and term come from the dialog only when it returns OK.
                            ExtraFinanciamiento_CodigoBancoSeleccionado = fCambiarFormaPago.CodigoEmisorExtraF;
                            ExtraFinanciamiento_PlazoMeses = fCambiarFormaPago.NumMesesExtraF;
                        }
                        else
                        {
                            // Cancelling moves the combo back to cash, whose branch hides the
                            // right side, resets the bank and term and recomputes the totals.
                            cbxFormaPago.Value = 0;
                            // The return skips the rebuild below; by this point the nested
                            // ValueChanged for 0 has already run.
                            return;
                        }
                    }

                    // Same per-line pass as the card branch, with the extra-financing retention
                    // and no promotional check.
                    foreach (dsCotizacion.cotizacionesdetalleRow item in dsCotizacion1.cotizacionesdetalle.Rows)
                    {
                        decimal nPorcentajeDescuentoProducto;
                        nPorcentajeDescuentoProducto = 0;
                        decimal nPorcentajeDescuentoFamilia;
                        nPorcentajeDescuentoFamilia = 0;

                        nPorcentajeDescuentoProducto = (item.descuento / item.precioventa) * 100;

                        Producto oProductTemp = new Producto(psConnection);
                        if (oProductTemp.RecuperarRegistro(item.codigoproducto))
                        {
                            Familia oFamilia = new Familia(psConnection);
                            oFamilia.RecuperarRegistro(oProductTemp.Familia.CodigoFamilia);

                            if (oFamilia.MaximoDescuento > 0)
                            {
                                // Uses the branch's extra-financing retention instead of the
                                // normal card one.
                                decimal nPorcentajeRetencionTCExtraF = this.ObtenerPorcentajeRetencionTarjetaCredito(Tools.TiposPago.TarjetaExtraFinanciamiento);

                                // When this retention exceeds the line's own discount percent, the
                                // allowance is forced to 0 and the whole discount is removed.
                                // Example: retention 25 against a 20 percent discount gives a new
                                // discount of 20 − 20 = 0.
                                if (nPorcentajeRetencionTCExtraF > nPorcentajeDescuentoProducto)
                                {
                                    nPorcentajeDescuentoFamilia = 0;
                                }
                                else
                                {
                                    // Otherwise the allowance is the family maximum minus the
                                    // retention, floored at 0. A maximum of 0.15 with retention 5
                                    // gives 10; a maximum of 0.03 with retention 5 gives −2, which
                                    // becomes 0.
                                    nPorcentajeDescuentoFamilia = (oFamilia.MaximoDescuento * 100) - nPorcentajeRetencionTCExtraF;
                                    if(nPorcentajeDescuentoFamilia < 0)
                                    {
                                        nPorcentajeDescuentoFamilia = 0;
                                    }
                                }
                            }

                            // There is no promotional check in this branch: every line above the
                            // allowance gets the reduced discount.
                            if (nPorcentajeDescuentoProducto > nPorcentajeDescuentoFamilia)
                            {
                                object[] oRowDetalle = new object[23];
                                foreach (UltraGridRow oRowGrid in cDetalleFactura.grdDetalle.Rows)
                                {
                                    if ((int)oRowGrid.Cells["filaid"].Value == item.filaid)
                                    {
                                        oRowDetalle[0] = oRowGrid.Cells["numerotransaccion"].Value;
                                        oRowDetalle[1] = oRowGrid.Cells["numerocotizacion"].Value;
                                        oRowDetalle[2] = oRowGrid.Cells["sucursal"].Value;
                                        oRowDetalle[3] = oRowGrid.Cells["codigoproducto"].Value;
                                        oRowDetalle[4] = oRowGrid.Cells["cantidad"].Value;
                                        oRowDetalle[5] = oRowGrid.Cells["descuento"].Value;
                                        oRowDetalle[6] = oRowGrid.Cells["precioventa"].Value;
                                        oRowDetalle[7] = oRowGrid.Cells["subtotal"].Value;
                                        oRowDetalle[8] = oRowGrid.Cells["descripcion"].Value;
                                        oRowDetalle[9] = oRowGrid.Cells["inventario"].Value;
                                        oRowDetalle[10] = oRowGrid.Cells["tipo"].Value;
                                        oRowDetalle[11] = oRowGrid.Cells["tipoprecioacordado"].Value;
                                        oRowDetalle[12] = oRowGrid.Cells["permitir_cambio_precio"].Value;
                                        oRowDetalle[13] = oRowGrid.Cells["permitir_cambio_descuento"].Value;
                                        oRowDetalle[14] = oRowGrid.Cells["unidadventa"].Value;
                                        oRowDetalle[15] = oRowGrid.Cells["porcentaje_descuento_obligatorio"].Value;
                                        oRowDetalle[16] = oRowGrid.Cells["objeto_promocion"].Value;
                                        oRowDetalle[17] = oRowGrid.Cells["celda_padre"].Value;
                                        oRowDetalle[18] = oRowGrid.Cells["fila_padre_detalle"].Value;
                                        oRowDetalle[19] = oRowGrid.Cells["es_producto_promocional"].Value;
                                        oRowDetalle[20] = oRowGrid.Cells["objeto_detalle_promo"].Value;
                                        oRowDetalle[21] = oRowGrid.Cells["costo_producto_especial"].Value;
                                        oRowDetalle[22] = oRowGrid.Cells["filaid"].Value;
                                        break;
                                    }
                                }

                                //Buscar nuevo monto
                                decimal nPorcentajeDescuentoProductoPromo = nPorcentajeDescuentoProducto - nPorcentajeDescuentoFamilia;

                                // The excess is clamped at 0 before it is turned into an amount.
                                if (nPorcentajeDescuentoProductoPromo < 0)
                                {
                                    nPorcentajeDescuentoProductoPromo = 0;
                                }

                                // Example: price 100, discount 20 and allowance 10 give an excess
                                // of 10 percent, or 10 units. The discount becomes 10, and for
                                // quantity 3 the subtotal is 3 × 90 = 270.
                                decimal nNuevoMontoDescuentoArticulo = (item.precioventa * nPorcentajeDescuentoProductoPromo) / 100;



                                oRowDetalle[5] = item.descuento - nNuevoMontoDescuentoArticulo;

                                //Cambiar el subtotal de la fila
                                oRowDetalle[7] = item.cantidad * (item.precioventa - (decimal)oRowDetalle[5]);

                                // Added even if no grid row matched, so its slots may be null
                                // apart from the two computed ones.
                                dsCotizacion2.cotizacionesdetalle.Rows.Add(oRowDetalle);

                                CalcularTotales();
                            }
                            else
                            {
                                // Lines within the allowance are copied unchanged.
                                object[] oRowDetalle = new object[23];
                                foreach (UltraGridRow oRowGrid in cDetalleFactura.grdDetalle.Rows)
                                {
                                    if ((int)oRowGrid.Cells["filaid"].Value == item.filaid)
                                    {
                                        oRowDetalle[0] = oRowGrid.Cells["numerotransaccion"].Value;
                                        oRowDetalle[1] = oRowGrid.Cells["numerocotizacion"].Value;
                                        oRowDetalle[2] = oRowGrid.Cells["sucursal"].Value;
                                        oRowDetalle[3] = oRowGrid.Cells["codigoproducto"].Value;
                                        oRowDetalle[4] = oRowGrid.Cells["cantidad"].Value;
                                        oRowDetalle[5] = oRowGrid.Cells["descuento"].Value;
                                        oRowDetalle[6] = oRowGrid.Cells["precioventa"].Value;
                                        oRowDetalle[7] = oRowGrid.Cells["subtotal"].Value;
                                        oRowDetalle[8] = oRowGrid.Cells["descripcion"].Value;
                                        oRowDetalle[9] = oRowGrid.Cells["inventario"].Value;
                                        oRowDetalle[10] = oRowGrid.Cells["tipo"].Value;
                                        oRowDetalle[11] = oRowGrid.Cells["tipoprecioacordado"].Value;
                                        oRowDetalle[12] = oRowGrid.Cells["permitir_cambio_precio"].Value;
                                        oRowDetalle[13] = oRowGrid.Cells["permitir_cambio_descuento"].Value;
                                        oRowDetalle[14] = oRowGrid.Cells["unidadventa"].Value;
                                        oRowDetalle[15] = oRowGrid.Cells["porcentaje_descuento_obligatorio"].Value;
                                        oRowDetalle[16] = oRowGrid.Cells["objeto_promocion"].Value;
                                        oRowDetalle[17] = oRowGrid.Cells["celda_padre"].Value;
                                        oRowDetalle[18] = oRowGrid.Cells["fila_padre_detalle"].Value;
                                        oRowDetalle[19] = oRowGrid.Cells["es_producto_promocional"].Value;
                                        oRowDetalle[20] = oRowGrid.Cells["objeto_detalle_promo"].Value;
                                        oRowDetalle[21] = oRowGrid.Cells["costo_producto_especial"].Value;
                                        oRowDetalle[22] = oRowGrid.Cells["filaid"].Value;
                                        break;
                                    }
                                }


                                dsCotizacion2.cotizacionesdetalle.Rows.Add(oRowDetalle);
                                CalcularTotales();
                            }
                        }
                    }

                    // A final recompute, which also covers a table with no lines, where the loop
                    // never ran.
                    CalcularTotales();

                    break;
            }
        }

        /// <summary>
        /// Fills both sets of total boxes from scratch. Each side's subtotal is the sum of quantity
        /// × price and its discount the sum of quantity × unit discount. Tax is the branch percent
        /// of the difference, unless the invoice carries an exemption card.
        /// </summary>
        private void CalcularTotales()
        {
            decimal nTotal = 0;
            decimal nDescuento = 0;
            decimal nImpuesto = 0;

            foreach (dsCotizacion.cotizacionesdetalleRow item in dsCotizacion1.cotizacionesdetalle.Rows)
            {
                // Totals are built from quantity, price and unit discount; the subtotal column is
                // not read here, so a reduced discount reaches the totals through descuento.
                nTotal += (item.cantidad * item.precioventa);
                nDescuento += (item.cantidad * item.descuento);
            }

            txtSubTotal1.Value = nTotal;
            txtDescuento1.Value = nDescuento;

            // A non-empty exemption card number sets tax to 0, and the total is then subtotal
            // minus discount.
            if (string.IsNullOrEmpty(fFactura.CarnetExoneracionImpuesto))
            {
                // Example: one line of 2 at price 100 with a unit discount of 12 gives a subtotal
                // of 200 and a discount of 24. With a branch tax of 15, tax is 176 × 15 / 100 =
                // 26.40 and the total is 202.40.
                nImpuesto = ((nTotal - nDescuento) * soSucursal.Impuesto) / 100;
                txtImpuesto1.Value = nImpuesto;

                txtTotal1.Value = (nTotal - nDescuento) + nImpuesto;
            }
            else
            {
                nImpuesto = 0;
                txtImpuesto1.Value = nImpuesto;

                txtTotal1.Value = (nTotal - nDescuento);
            }


            // Reset so the right side is summed independently of the left.
            nTotal = 0;
            nDescuento = 0;
            nImpuesto = 0;


            // An empty right table, as with cash or cheque, shows zeros in every right-hand box.
            foreach (dsCotizacion.cotizacionesdetalleRow item in dsCotizacion2.cotizacionesdetalle.Rows)
            {
                nTotal += (item.cantidad * item.precioventa);
                nDescuento += (item.cantidad * item.descuento);
            }

            txtSubTotal2.Value = nTotal;
            txtDescuento2.Value = nDescuento;

            // The same exemption rule applies to the right side.
            if (string.IsNullOrEmpty(fFactura.CarnetExoneracionImpuesto))
            {
                nImpuesto = ((nTotal - nDescuento) * soSucursal.Impuesto) / 100;
                txtImpuesto2.Value = nImpuesto;

                txtTotal2.Value = (nTotal - nDescuento) + nImpuesto;
            }
            else
            {
                nImpuesto = 0;
                txtImpuesto2.Value = nImpuesto;

                txtTotal2.Value = (nTotal - nDescuento);
            }
        }

        /// <summary>
        /// Maps a payment type to a branch retention percent: the normal credit-card one, the
        /// extra-financing one, or 0 for any other type. The caller subtracts it from the family
        /// maximum scaled to percent.
        /// </summary>
        private decimal ObtenerPorcentajeRetencionTarjetaCredito(Galnelin.Core.Tools.TiposPago pTipoPago)
        {
            decimal vPorcentaje = 0;

            switch (pTipoPago)
            {
                case Tools.TiposPago.TarjetaCredito:
                    vPorcentaje = soSucursal.PorcentajeRetencionTarjetaCreditoNormal;
                    break;
                case Tools.TiposPago.TarjetaExtraFinanciamiento:
                    vPorcentaje = soSucursal.PorcentajeRetencionTarjetaExtraF;
                    break;
                default:
                    vPorcentaje = 0;
                    break;
            }

            return vPorcentaje;
        }

        /// <summary>
        /// Asks for confirmation first; any answer other than Yes leaves the dialog open with
        /// nothing recorded.
        /// </summary>
        private void cmdFacturaNueva_Click(object sender, EventArgs e)
        {
            if (global::Core.Clases.CajaDialogo.CajaDialogo.Question("Desea generar la factura?").Equals(DialogResult.Yes))
            {
                // Turns the combo value into the payment type handed back to the caller.
                switch ((int)cbxFormaPago.Value)
                {
                    case 0:
                        FormaPagoDefinitiva = Tools.TiposPago.Efectivo;
                        break;
                    case 1:
                        FormaPagoDefinitiva = Tools.TiposPago.Cheque;
                        break;
                    // Both card entries map to TarjetaCredito, so the card kind is not kept in
                    // FormaPagoDefinitiva.
                    case 2:
                    case 3:
                        FormaPagoDefinitiva = Tools.TiposPago.TarjetaCredito;
                        break;
                    case 4:
                        FormaPagoDefinitiva = Tools.TiposPago.TarjetaExtraFinanciamiento;
                        break;
                }

                // On a modal form, setting DialogResult closes it and ShowDialog returns OK.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Payment type chosen on confirmation; it is assigned only by the two confirm handlers.
        /// </summary>
        public Tools.TiposPago FormaPagoDefinitiva { get; set; }

        /// <summary>
        /// The left button confirms the lines as received and records cash, whatever the combo
        /// shows.
        /// </summary>
        private void cmdFacturaOriginal_Click(object sender, EventArgs e)
        {
            if (global::Core.Clases.CajaDialogo.CajaDialogo.Question("Desea generar la factura?").Equals(DialogResult.Yes))
            {
                FormaPagoDefinitiva = Tools.TiposPago.Efectivo;
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Wired to the form and to many child controls' KeyDown in InitializeComponent. KeyPreview
        /// keeps its default of false, so these wirings are what let the shortcuts reach this
        /// method while a child has focus.
        /// </summary>
        private void frmConfirmacionFacturaMostrador_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // DialogResult is set before Close so the caller sees Cancel.
                case Keys.Escape:
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    break;
                // F5 goes through the same confirmation as the left button and records cash.
                case Keys.F5:
                    this.cmdFacturaOriginal_Click(sender, new System.EventArgs());
                    break;
                // F8 calls the click handler directly, so it works even when cmdFacturaNueva is
                // hidden. With cash selected it records Efectivo, and with cheque it records
                // Cheque; for those two methods the key is the only way to reach this handler.
                case Keys.F8:
                    this.cmdFacturaNueva_Click(sender, new System.EventArgs());
                    break;
            }
        }

        /// <summary>
        /// Wired to the splitter's CollapsedChanged, but has no body, so collapsing or restoring
        /// runs nothing here.
        /// </summary>
        private void ultraSplitter1_CollapsedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer's components container only on an explicit Dispose, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the header box with client data and payment combo, the two grids in
        /// panel1 split by ultraSplitter1, and the totals boxes and buttons below. It creates both
        /// datasets and binds each grid to its cotizacionesdetalle table with adding, deleting and
        /// updating off. It also wires ValueChanged, so it must run before the constructor fills
        /// tables or sets the combo. The list pairs 2 with credit, 3 debit, 0 cash, 1 cheque and 4
        /// extra financing.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfirmacionFacturaMostrador));
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("cotizacionesdetalle", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numerotransaccion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numerocotizacion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn39 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sucursal");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigoproducto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn41 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cantidad");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn42 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descuento");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn43 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("precioventa");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("subtotal");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn45 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn46 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("inventario");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn47 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("tipo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn48 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("tipoprecioacordado");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn49 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("permitir_cambio_precio");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn50 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("permitir_cambio_descuento");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn51 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("unidadventa");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn52 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("porcentaje_descuento_obligatorio");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn53 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("objeto_promocion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn54 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("celda_padre");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn55 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("fila_padre_detalle");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn56 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("es_producto_promocional");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn57 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("objeto_detalle_promo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn58 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("costo_producto_especial");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("cotizacionesdetalle", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numerotransaccion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numerocotizacion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sucursal");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigoproducto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cantidad");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descuento");
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("precioventa");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("subtotal");
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("inventario");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("tipo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("tipoprecioacordado");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn59 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("permitir_cambio_precio");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn60 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("permitir_cambio_descuento");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn61 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("unidadventa");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn62 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("porcentaje_descuento_obligatorio");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn63 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("objeto_promocion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn64 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("celda_padre");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn65 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("fila_padre_detalle");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn66 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("es_producto_promocional");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("objeto_detalle_promo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn67 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("costo_producto_especial");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtRTNCliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtTipoFacturacion = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cbxFormaPago = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.lblBancoEmisorExtraF = new Infragistics.Win.Misc.UltraLabel();
            this.cmbIdentificacion = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblPlazosExtraF = new Infragistics.Win.Misc.UltraLabel();
            this.txtFecha = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtNombre = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraSplitter1 = new Infragistics.Win.Misc.UltraSplitter();
            this.cmdFacturaNueva = new Infragistics.Win.Misc.UltraButton();
            this.cmdFacturaOriginal = new Infragistics.Win.Misc.UltraButton();
            this.PANELSUBTOTAL2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtTotal2 = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtImpuesto2 = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtDescuento2 = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtSubTotal2 = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtTotal1 = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtImpuesto1 = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtDescuento1 = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtSubTotal1 = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.grdDetalle2 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsCotizacion2 = new Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion();
            this.grdDetalle1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsCotizacion1 = new Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion();

            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRTNCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTipoFacturacion)).BeginInit();

            ((System.ComponentModel.ISupportInitialize)(this.cbxFormaPago)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIdentificacion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFecha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombre)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PANELSUBTOTAL2)).BeginInit();
            this.PANELSUBTOTAL2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuesto2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescuento2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubTotal2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuesto1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescuento1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubTotal1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalle2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacion2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalle1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacion1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraGroupBox1.Appearance = appearance1;
            this.ultraGroupBox1.Controls.Add(this.txtRTNCliente);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Controls.Add(this.txtTipoFacturacion);
            this.ultraGroupBox1.Controls.Add(this.cbxFormaPago);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.Controls.Add(this.lblBancoEmisorExtraF);
            this.ultraGroupBox1.Controls.Add(this.cmbIdentificacion);
            this.ultraGroupBox1.Controls.Add(this.lblPlazosExtraF);
            this.ultraGroupBox1.Controls.Add(this.txtFecha);
            this.ultraGroupBox1.Controls.Add(this.txtNombre);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(743, 102);
            this.ultraGroupBox1.TabIndex = 2;
            this.ultraGroupBox1.Text = "Datos del Cliente";
            // 
            // txtRTNCliente
            // 
            this.txtRTNCliente.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.txtRTNCliente.Location = new System.Drawing.Point(58, 40);
            this.txtRTNCliente.Name = "txtRTNCliente";
            this.txtRTNCliente.Size = new System.Drawing.Size(243, 28);
            this.txtRTNCliente.TabIndex = 13;
            this.txtRTNCliente.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(8, 49);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel1.TabIndex = 23;
            this.ultraLabel1.Text = "# Doc.";
            // 
            // txtTipoFacturacion
            // 
            this.txtTipoFacturacion.Location = new System.Drawing.Point(554, 40);
            this.txtTipoFacturacion.Name = "txtTipoFacturacion";
            this.txtTipoFacturacion.ReadOnly = true;
            this.txtTipoFacturacion.Size = new System.Drawing.Size(185, 21);
            this.txtTipoFacturacion.TabIndex = 7;
            this.txtTipoFacturacion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // cbxFormaPago
            // 
            this.cbxFormaPago.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cbxFormaPago.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            valueListItem1.DataValue = 2;
            valueListItem1.DisplayText = "Tarjeta de Crédito";
            valueListItem2.DataValue = 3;
            valueListItem2.DisplayText = "Tarjeta de Débito";
            valueListItem3.DataValue = 0;
            valueListItem3.DisplayText = "Efectivo";
            valueListItem4.DataValue = 1;
            valueListItem4.DisplayText = "Cheque";
            valueListItem5.DataValue = 4;
            valueListItem5.DisplayText = "Extra Financiamiento";
            this.cbxFormaPago.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5});
            this.cbxFormaPago.Location = new System.Drawing.Point(554, 64);
            this.cbxFormaPago.Name = "cbxFormaPago";
            this.cbxFormaPago.Size = new System.Drawing.Size(185, 28);
            this.cbxFormaPago.TabIndex = 21;
            this.cbxFormaPago.ValueChanged += new System.EventHandler(this.cbxFormaPago_ValueChanged);
            this.cbxFormaPago.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.ultraLabel4.Location = new System.Drawing.Point(458, 71);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(108, 25);
            this.ultraLabel4.TabIndex = 20;
            this.ultraLabel4.Text = "Forma de Pago:";
            // 
            // lblBancoEmisorExtraF
            // 
            this.lblBancoEmisorExtraF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.TextHAlignAsString = "Center";
            this.lblBancoEmisorExtraF.Appearance = appearance2;
            this.lblBancoEmisorExtraF.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblBancoEmisorExtraF.Location = new System.Drawing.Point(328, 79);
            this.lblBancoEmisorExtraF.Name = "lblBancoEmisorExtraF";
            this.lblBancoEmisorExtraF.Size = new System.Drawing.Size(142, 20);
            this.lblBancoEmisorExtraF.TabIndex = 15;
            this.lblBancoEmisorExtraF.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // cmbIdentificacion
            // 
            this.cmbIdentificacion.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbIdentificacion.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.cmbIdentificacion.Location = new System.Drawing.Point(304, 40);
            this.cmbIdentificacion.Name = "cmbIdentificacion";
            this.cmbIdentificacion.Size = new System.Drawing.Size(148, 28);
            this.cmbIdentificacion.TabIndex = 18;
            this.cmbIdentificacion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // lblPlazosExtraF
            // 
            this.lblPlazosExtraF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance6.TextHAlignAsString = "Center";
            this.lblPlazosExtraF.Appearance = appearance6;
            this.lblPlazosExtraF.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblPlazosExtraF.Location = new System.Drawing.Point(6, 74);
            this.lblPlazosExtraF.Name = "lblPlazosExtraF";
            this.lblPlazosExtraF.Size = new System.Drawing.Size(338, 28);
            this.lblPlazosExtraF.TabIndex = 16;
            this.lblPlazosExtraF.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // txtFecha
            // 
            this.txtFecha.Location = new System.Drawing.Point(554, 17);
            this.txtFecha.Name = "txtFecha";
            this.txtFecha.ReadOnly = true;
            this.txtFecha.Size = new System.Drawing.Size(185, 21);
            this.txtFecha.TabIndex = 9;
            this.txtFecha.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // txtNombre
            // 
            this.txtNombre.Location = new System.Drawing.Point(58, 16);
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.ReadOnly = true;
            this.txtNombre.Size = new System.Drawing.Size(394, 21);
            this.txtNombre.TabIndex = 6;
            this.txtNombre.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(8, 19);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel5.TabIndex = 5;
            this.ultraLabel5.Text = "Nombre:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(458, 43);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(101, 15);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "Tipo Facturación:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(458, 20);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(90, 15);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "Fecha:";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.grdDetalle2);
            this.panel1.Controls.Add(this.ultraSplitter1);
            this.panel1.Controls.Add(this.grdDetalle1);
            this.panel1.Location = new System.Drawing.Point(0, 108);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(739, 235);
            this.panel1.TabIndex = 3;
            // 
            // ultraSplitter1
            // 
            this.ultraSplitter1.BackColor = System.Drawing.SystemColors.Control;
            this.ultraSplitter1.Location = new System.Drawing.Point(365, 0);
            this.ultraSplitter1.Name = "ultraSplitter1";
            this.ultraSplitter1.RestoreExtent = 365;
            this.ultraSplitter1.Size = new System.Drawing.Size(10, 235);
            this.ultraSplitter1.TabIndex = 6;
            this.ultraSplitter1.CollapsedChanged += new System.EventHandler(this.ultraSplitter1_CollapsedChanged);
            this.ultraSplitter1.Click += new System.EventHandler(this.ultraSplitter1_Click_1);
            // 
            // cmdFacturaNueva
            // 
            this.cmdFacturaNueva.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance5.BackColor = System.Drawing.Color.White;
            appearance5.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.Image = resources.GetObject("appearance5.Image");
            this.cmdFacturaNueva.Appearance = appearance5;
            this.cmdFacturaNueva.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.cmdFacturaNueva.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.cmdFacturaNueva.Location = new System.Drawing.Point(372, 418);
            this.cmdFacturaNueva.Name = "cmdFacturaNueva";
            this.cmdFacturaNueva.Size = new System.Drawing.Size(367, 48);
            this.cmdFacturaNueva.TabIndex = 11;
            this.cmdFacturaNueva.Text = "Factura Nueva  [ F8 ]";
            this.cmdFacturaNueva.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdFacturaNueva.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdFacturaNueva.Click += new System.EventHandler(this.cmdFacturaNueva_Click);
            this.cmdFacturaNueva.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // cmdFacturaOriginal
            // 
            this.cmdFacturaOriginal.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance17.BackColor = System.Drawing.Color.White;
            appearance17.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance17.Image = resources.GetObject("appearance4.Image");
            this.cmdFacturaOriginal.Appearance = appearance17;
            this.cmdFacturaOriginal.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.cmdFacturaOriginal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.cmdFacturaOriginal.Location = new System.Drawing.Point(0, 418);
            this.cmdFacturaOriginal.Name = "cmdFacturaOriginal";
            this.cmdFacturaOriginal.Size = new System.Drawing.Size(366, 48);
            this.cmdFacturaOriginal.TabIndex = 10;
            this.cmdFacturaOriginal.Text = "Factura Efectivo  [ F5 ]";
            this.cmdFacturaOriginal.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdFacturaOriginal.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdFacturaOriginal.Click += new System.EventHandler(this.cmdFacturaOriginal_Click);
            this.cmdFacturaOriginal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // PANELSUBTOTAL2
            // 
            this.PANELSUBTOTAL2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.PANELSUBTOTAL2.Appearance = appearance3;
            this.PANELSUBTOTAL2.Controls.Add(this.txtTotal2);
            this.PANELSUBTOTAL2.Controls.Add(this.txtImpuesto2);
            this.PANELSUBTOTAL2.Controls.Add(this.txtDescuento2);
            this.PANELSUBTOTAL2.Controls.Add(this.txtSubTotal2);
            this.PANELSUBTOTAL2.Controls.Add(this.ultraLabel10);
            this.PANELSUBTOTAL2.Controls.Add(this.ultraLabel11);
            this.PANELSUBTOTAL2.Controls.Add(this.ultraLabel12);
            this.PANELSUBTOTAL2.Controls.Add(this.ultraLabel13);
            this.PANELSUBTOTAL2.Location = new System.Drawing.Point(372, 344);
            this.PANELSUBTOTAL2.Name = "PANELSUBTOTAL2";
            this.PANELSUBTOTAL2.Size = new System.Drawing.Size(367, 69);
            this.PANELSUBTOTAL2.TabIndex = 9;
            this.PANELSUBTOTAL2.Text = "SubTotales";
            this.PANELSUBTOTAL2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // txtTotal2
            // 
            this.txtTotal2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.txtTotal2.Location = new System.Drawing.Point(255, 40);
            this.txtTotal2.Name = "txtTotal2";
            this.txtTotal2.ReadOnly = true;
            this.txtTotal2.Size = new System.Drawing.Size(100, 21);
            this.txtTotal2.TabIndex = 20;
            // 
            // txtImpuesto2
            // 
            this.txtImpuesto2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.txtImpuesto2.Location = new System.Drawing.Point(255, 17);
            this.txtImpuesto2.Name = "txtImpuesto2";
            this.txtImpuesto2.ReadOnly = true;
            this.txtImpuesto2.Size = new System.Drawing.Size(100, 21);
            this.txtImpuesto2.TabIndex = 19;
            // 
            // txtDescuento2
            // 
            this.txtDescuento2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.txtDescuento2.Location = new System.Drawing.Point(89, 40);
            this.txtDescuento2.Name = "txtDescuento2";
            this.txtDescuento2.ReadOnly = true;
            this.txtDescuento2.Size = new System.Drawing.Size(100, 21);
            this.txtDescuento2.TabIndex = 18;
            // 
            // txtSubTotal2
            // 
            this.txtSubTotal2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.txtSubTotal2.Location = new System.Drawing.Point(89, 17);
            this.txtSubTotal2.Name = "txtSubTotal2";
            this.txtSubTotal2.ReadOnly = true;
            this.txtSubTotal2.Size = new System.Drawing.Size(100, 21);
            this.txtSubTotal2.TabIndex = 17;
            // 
            // ultraLabel10
            // 
            appearance11.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel10.Appearance = appearance11;
            this.ultraLabel10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ultraLabel10.Location = new System.Drawing.Point(194, 20);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel10.TabIndex = 16;
            this.ultraLabel10.Text = "Impuesto:";
            // 
            // ultraLabel11
            // 
            appearance18.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel11.Appearance = appearance18;
            this.ultraLabel11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ultraLabel11.Location = new System.Drawing.Point(194, 43);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel11.TabIndex = 15;
            this.ultraLabel11.Text = "Total:";
            // 
            // ultraLabel12
            // 
            appearance19.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel12.Appearance = appearance19;
            this.ultraLabel12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ultraLabel12.Location = new System.Drawing.Point(19, 20);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel12.TabIndex = 12;
            this.ultraLabel12.Text = "Subtotal:";
            // 
            // ultraLabel13
            // 
            appearance20.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel13.Appearance = appearance20;
            this.ultraLabel13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ultraLabel13.Location = new System.Drawing.Point(19, 43);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel13.TabIndex = 11;
            this.ultraLabel13.Text = "Descuento:";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance21.BackColor = System.Drawing.Color.White;
            appearance21.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraGroupBox2.Appearance = appearance21;
            this.ultraGroupBox2.Controls.Add(this.txtTotal1);
            this.ultraGroupBox2.Controls.Add(this.txtImpuesto1);
            this.ultraGroupBox2.Controls.Add(this.txtDescuento1);
            this.ultraGroupBox2.Controls.Add(this.txtSubTotal1);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel8);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel9);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel7);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 344);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(366, 69);
            this.ultraGroupBox2.TabIndex = 8;
            this.ultraGroupBox2.Text = "SubTotales";
            this.ultraGroupBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // txtTotal1
            // 
            this.txtTotal1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.txtTotal1.Location = new System.Drawing.Point(251, 40);
            this.txtTotal1.Name = "txtTotal1";
            this.txtTotal1.ReadOnly = true;
            this.txtTotal1.Size = new System.Drawing.Size(100, 21);
            this.txtTotal1.TabIndex = 20;
            // 
            // txtImpuesto1
            // 
            this.txtImpuesto1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.txtImpuesto1.Location = new System.Drawing.Point(251, 17);
            this.txtImpuesto1.Name = "txtImpuesto1";
            this.txtImpuesto1.ReadOnly = true;
            this.txtImpuesto1.Size = new System.Drawing.Size(100, 21);
            this.txtImpuesto1.TabIndex = 19;
            // 
            // txtDescuento1
            // 
            this.txtDescuento1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.txtDescuento1.Location = new System.Drawing.Point(85, 40);
            this.txtDescuento1.Name = "txtDescuento1";
            this.txtDescuento1.ReadOnly = true;
            this.txtDescuento1.Size = new System.Drawing.Size(100, 21);
            this.txtDescuento1.TabIndex = 18;
            // 
            // txtSubTotal1
            // 
            this.txtSubTotal1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.txtSubTotal1.Location = new System.Drawing.Point(85, 17);
            this.txtSubTotal1.Name = "txtSubTotal1";
            this.txtSubTotal1.ReadOnly = true;
            this.txtSubTotal1.Size = new System.Drawing.Size(100, 21);
            this.txtSubTotal1.TabIndex = 17;
            // 
            // ultraLabel8
            // 
            appearance22.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel8.Appearance = appearance22;
            this.ultraLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ultraLabel8.Location = new System.Drawing.Point(190, 20);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel8.TabIndex = 16;
            this.ultraLabel8.Text = "Impuesto:";
            // 
            // ultraLabel9
            // 
            appearance23.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel9.Appearance = appearance23;
            this.ultraLabel9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ultraLabel9.Location = new System.Drawing.Point(190, 43);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel9.TabIndex = 15;
            this.ultraLabel9.Text = "Total:";
            // 
            // ultraLabel6
            // 
            appearance24.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel6.Appearance = appearance24;
            this.ultraLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ultraLabel6.Location = new System.Drawing.Point(15, 20);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel6.TabIndex = 12;
            this.ultraLabel6.Text = "Subtotal:";
            // 
            // ultraLabel7
            // 
            appearance25.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel7.Appearance = appearance25;
            this.ultraLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ultraLabel7.Location = new System.Drawing.Point(15, 43);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel7.TabIndex = 11;
            this.ultraLabel7.Text = "Descuento:";
            // 
            // grdDetalle2
            // 
            this.grdDetalle2.DataMember = "cotizacionesdetalle";
            this.grdDetalle2.DataSource = this.dsCotizacion2;
            appearance26.BackColor = System.Drawing.Color.White;
            appearance26.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdDetalle2.DisplayLayout.Appearance = appearance26;
            this.grdDetalle2.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn37,
            ultraGridColumn38,
            ultraGridColumn39,
            ultraGridColumn40,
            ultraGridColumn41,
            ultraGridColumn42,
            ultraGridColumn43,
            ultraGridColumn44,
            ultraGridColumn45,
            ultraGridColumn46,
            ultraGridColumn47,
            ultraGridColumn48,
            ultraGridColumn49,
            ultraGridColumn50,
            ultraGridColumn51,
            ultraGridColumn52,
            ultraGridColumn53,
            ultraGridColumn54,
            ultraGridColumn55,
            ultraGridColumn56,
            ultraGridColumn57,
            ultraGridColumn58});
            ultraGridColumn37.Header.VisiblePosition = 0;
            ultraGridColumn37.Hidden = true;
            ultraGridColumn38.Header.VisiblePosition = 1;
            ultraGridColumn38.Hidden = true;
            ultraGridColumn39.Header.VisiblePosition = 2;
            ultraGridColumn39.Hidden = true;
            ultraGridColumn40.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            ultraGridColumn40.Header.Caption = "Codigo Producto";
            ultraGridColumn40.Header.VisiblePosition = 3;
            ultraGridColumn40.RowLayoutColumnInfo.OriginX = 0;
            ultraGridColumn40.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn40.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(109, 0);
            ultraGridColumn40.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn40.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn40.Width = 125;
            appearance12.TextHAlignAsString = "Right";
            ultraGridColumn41.CellAppearance = appearance12;
            ultraGridColumn41.Format = "#,##0";
            ultraGridColumn41.Header.Caption = "Cantidad";
            ultraGridColumn41.Header.VisiblePosition = 4;
            ultraGridColumn41.RowLayoutColumnInfo.OriginX = 2;
            ultraGridColumn41.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn41.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(38, 0);
            ultraGridColumn41.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn41.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn41.Width = 56;
            appearance13.TextHAlignAsString = "Right";
            ultraGridColumn42.CellAppearance = appearance13;
            ultraGridColumn42.Format = "#,##0.00";
            ultraGridColumn42.Header.Caption = "Descuento";
            ultraGridColumn42.Header.VisiblePosition = 5;
            ultraGridColumn42.RowLayoutColumnInfo.OriginX = 6;
            ultraGridColumn42.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn42.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(62, 0);
            ultraGridColumn42.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn42.RowLayoutColumnInfo.SpanY = 2;
            appearance14.TextHAlignAsString = "Right";
            ultraGridColumn43.CellAppearance = appearance14;
            ultraGridColumn43.Format = "#,##0.00";
            ultraGridColumn43.Header.Caption = "Precio";
            ultraGridColumn43.Header.VisiblePosition = 6;
            ultraGridColumn43.RowLayoutColumnInfo.OriginX = 4;
            ultraGridColumn43.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn43.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(77, 0);
            ultraGridColumn43.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn43.RowLayoutColumnInfo.SpanY = 2;
            appearance15.TextHAlignAsString = "Right";
            ultraGridColumn44.CellAppearance = appearance15;
            ultraGridColumn44.Format = "#,##0.00";
            ultraGridColumn44.Header.Caption = "Subtotal";
            ultraGridColumn44.Header.VisiblePosition = 9;
            ultraGridColumn44.RowLayoutColumnInfo.OriginX = 8;
            ultraGridColumn44.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn44.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(77, 0);
            ultraGridColumn44.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn44.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn45.Header.VisiblePosition = 7;
            ultraGridColumn45.Hidden = true;
            ultraGridColumn46.Header.VisiblePosition = 8;
            ultraGridColumn46.Hidden = true;
            ultraGridColumn47.Header.VisiblePosition = 10;
            ultraGridColumn47.Hidden = true;
            ultraGridColumn48.Header.VisiblePosition = 12;
            ultraGridColumn48.Hidden = true;
            ultraGridColumn49.Header.VisiblePosition = 14;
            ultraGridColumn49.Hidden = true;
            ultraGridColumn50.Header.VisiblePosition = 16;
            ultraGridColumn50.Hidden = true;
            ultraGridColumn51.Header.VisiblePosition = 18;
            ultraGridColumn51.Hidden = true;
            ultraGridColumn52.Header.VisiblePosition = 19;
            ultraGridColumn52.Hidden = true;
            ultraGridColumn53.Header.VisiblePosition = 20;
            ultraGridColumn53.Hidden = true;
            ultraGridColumn54.Header.VisiblePosition = 11;
            ultraGridColumn54.Hidden = true;
            ultraGridColumn55.Header.VisiblePosition = 13;
            ultraGridColumn55.Hidden = true;
            ultraGridColumn56.Header.VisiblePosition = 15;
            ultraGridColumn56.Hidden = true;
            ultraGridColumn57.Header.VisiblePosition = 17;
            ultraGridColumn57.Hidden = true;
            ultraGridColumn58.Header.VisiblePosition = 21;
            ultraGridColumn58.Hidden = true;
            ultraGridBand3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            this.grdDetalle2.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.grdDetalle2.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance27.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance27.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance27.BorderColor = System.Drawing.SystemColors.Window;
            this.grdDetalle2.DisplayLayout.GroupByBox.Appearance = appearance27;
            appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdDetalle2.DisplayLayout.GroupByBox.BandLabelAppearance = appearance16;
            this.grdDetalle2.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance48.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance48.BackColor2 = System.Drawing.SystemColors.Control;
            appearance48.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance48.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdDetalle2.DisplayLayout.GroupByBox.PromptAppearance = appearance48;
            this.grdDetalle2.DisplayLayout.MaxColScrollRegions = 1;
            this.grdDetalle2.DisplayLayout.MaxRowScrollRegions = 1;
            appearance49.BackColor = System.Drawing.SystemColors.Window;
            appearance49.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdDetalle2.DisplayLayout.Override.ActiveCellAppearance = appearance49;
            appearance50.BackColor = System.Drawing.SystemColors.Highlight;
            appearance50.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdDetalle2.DisplayLayout.Override.ActiveRowAppearance = appearance50;
            this.grdDetalle2.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdDetalle2.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdDetalle2.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdDetalle2.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdDetalle2.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance51.BackColor = System.Drawing.SystemColors.Window;
            this.grdDetalle2.DisplayLayout.Override.CardAreaAppearance = appearance51;
            appearance52.BorderColor = System.Drawing.Color.Silver;
            appearance52.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdDetalle2.DisplayLayout.Override.CellAppearance = appearance52;
            this.grdDetalle2.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdDetalle2.DisplayLayout.Override.CellPadding = 0;
            this.grdDetalle2.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            appearance53.BackColor = System.Drawing.SystemColors.Control;
            appearance53.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance53.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance53.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance53.BorderColor = System.Drawing.SystemColors.Window;
            this.grdDetalle2.DisplayLayout.Override.GroupByRowAppearance = appearance53;
            appearance54.TextHAlignAsString = "Left";
            this.grdDetalle2.DisplayLayout.Override.HeaderAppearance = appearance54;
            this.grdDetalle2.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdDetalle2.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance55.BackColor = System.Drawing.SystemColors.Window;
            appearance55.BorderColor = System.Drawing.Color.Silver;
            this.grdDetalle2.DisplayLayout.Override.RowAppearance = appearance55;
            this.grdDetalle2.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdDetalle2.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdDetalle2.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdDetalle2.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance56.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdDetalle2.DisplayLayout.Override.TemplateAddRowAppearance = appearance56;
            this.grdDetalle2.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdDetalle2.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdDetalle2.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.grdDetalle2.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.grdDetalle2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDetalle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.grdDetalle2.Location = new System.Drawing.Point(375, 0);
            this.grdDetalle2.Name = "grdDetalle2";
            this.grdDetalle2.Size = new System.Drawing.Size(364, 235);
            this.grdDetalle2.TabIndex = 7;
            this.grdDetalle2.Text = "Factura Cualquiera Otro Pago";
            this.grdDetalle2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // dsCotizacion2
            // 
            this.dsCotizacion2.DataSetName = "dsCotizacion";
            this.dsCotizacion2.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsCotizacion2.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // grdDetalle1
            // 
            this.grdDetalle1.DataMember = "cotizacionesdetalle";
            this.grdDetalle1.DataSource = this.dsCotizacion1;
            appearance28.BackColor = System.Drawing.Color.White;
            appearance28.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdDetalle1.DisplayLayout.Appearance = appearance28;
            this.grdDetalle1.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn59,
            ultraGridColumn60,
            ultraGridColumn61,
            ultraGridColumn62,
            ultraGridColumn63,
            ultraGridColumn64,
            ultraGridColumn65,
            ultraGridColumn66,
            ultraGridColumn19,
            ultraGridColumn67});
            ultraGridColumn12.Header.VisiblePosition = 0;
            ultraGridColumn12.Hidden = true;
            ultraGridColumn13.Header.VisiblePosition = 1;
            ultraGridColumn13.Hidden = true;
            ultraGridColumn14.Header.VisiblePosition = 2;
            ultraGridColumn14.Hidden = true;
            ultraGridColumn15.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            ultraGridColumn15.Header.Caption = "Codigo Producto";
            ultraGridColumn15.Header.VisiblePosition = 3;
            ultraGridColumn15.RowLayoutColumnInfo.OriginX = 0;
            ultraGridColumn15.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn15.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(109, 0);
            ultraGridColumn15.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn15.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn15.Width = 125;
            appearance43.TextHAlignAsString = "Right";
            ultraGridColumn16.CellAppearance = appearance43;
            ultraGridColumn16.Format = "#,##0";
            ultraGridColumn16.Header.Caption = "Cantidad";
            ultraGridColumn16.Header.VisiblePosition = 4;
            ultraGridColumn16.RowLayoutColumnInfo.OriginX = 2;
            ultraGridColumn16.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn16.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(38, 0);
            ultraGridColumn16.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn16.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn16.Width = 56;
            appearance44.TextHAlignAsString = "Right";
            ultraGridColumn17.CellAppearance = appearance44;
            ultraGridColumn17.Format = "#,##0.00";
            ultraGridColumn17.Header.Caption = "Descuento";
            ultraGridColumn17.Header.VisiblePosition = 5;
            ultraGridColumn17.RowLayoutColumnInfo.OriginX = 6;
            ultraGridColumn17.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn17.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(62, 0);
            ultraGridColumn17.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn17.RowLayoutColumnInfo.SpanY = 2;
            appearance45.TextHAlignAsString = "Right";
            ultraGridColumn18.CellAppearance = appearance45;
            ultraGridColumn18.Format = "#,##0.00";
            ultraGridColumn18.Header.Caption = "Precio";
            ultraGridColumn18.Header.VisiblePosition = 6;
            ultraGridColumn18.RowLayoutColumnInfo.OriginX = 4;
            ultraGridColumn18.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn18.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(77, 0);
            ultraGridColumn18.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn18.RowLayoutColumnInfo.SpanY = 2;
            appearance46.TextHAlignAsString = "Right";
            ultraGridColumn20.CellAppearance = appearance46;
            ultraGridColumn20.Format = "#,##0.00";
            ultraGridColumn20.Header.Caption = "Subtotal";
            ultraGridColumn20.Header.VisiblePosition = 9;
            ultraGridColumn20.RowLayoutColumnInfo.OriginX = 8;
            ultraGridColumn20.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn20.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(77, 0);
            ultraGridColumn20.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn20.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn21.Header.VisiblePosition = 7;
            ultraGridColumn21.Hidden = true;
            ultraGridColumn22.Header.VisiblePosition = 8;
            ultraGridColumn22.Hidden = true;
            ultraGridColumn23.Header.VisiblePosition = 10;
            ultraGridColumn23.Hidden = true;
            ultraGridColumn24.Header.VisiblePosition = 12;
            ultraGridColumn24.Hidden = true;
            ultraGridColumn59.Header.VisiblePosition = 14;
            ultraGridColumn59.Hidden = true;
            ultraGridColumn60.Header.VisiblePosition = 16;
            ultraGridColumn60.Hidden = true;
            ultraGridColumn61.Header.VisiblePosition = 18;
            ultraGridColumn61.Hidden = true;
            ultraGridColumn62.Header.VisiblePosition = 19;
            ultraGridColumn62.Hidden = true;
            ultraGridColumn63.Header.VisiblePosition = 20;
            ultraGridColumn63.Hidden = true;
            ultraGridColumn64.Header.VisiblePosition = 11;
            ultraGridColumn64.Hidden = true;
            ultraGridColumn65.Header.VisiblePosition = 13;
            ultraGridColumn65.Hidden = true;
            ultraGridColumn66.Header.VisiblePosition = 15;
            ultraGridColumn66.Hidden = true;
            ultraGridColumn19.Header.VisiblePosition = 17;
            ultraGridColumn19.Hidden = true;
            ultraGridColumn67.Header.VisiblePosition = 21;
            ultraGridColumn67.Hidden = true;
            ultraGridBand2.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            this.grdDetalle1.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.grdDetalle1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance47.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance47.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance47.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance47.BorderColor = System.Drawing.SystemColors.Window;
            this.grdDetalle1.DisplayLayout.GroupByBox.Appearance = appearance47;
            appearance29.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdDetalle1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance29;
            this.grdDetalle1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance30.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance30.BackColor2 = System.Drawing.SystemColors.Control;
            appearance30.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance30.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdDetalle1.DisplayLayout.GroupByBox.PromptAppearance = appearance30;
            this.grdDetalle1.DisplayLayout.MaxColScrollRegions = 1;
            this.grdDetalle1.DisplayLayout.MaxRowScrollRegions = 1;
            appearance31.BackColor = System.Drawing.SystemColors.Window;
            appearance31.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdDetalle1.DisplayLayout.Override.ActiveCellAppearance = appearance31;
            appearance32.BackColor = System.Drawing.SystemColors.Highlight;
            appearance32.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdDetalle1.DisplayLayout.Override.ActiveRowAppearance = appearance32;
            this.grdDetalle1.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdDetalle1.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdDetalle1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdDetalle1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdDetalle1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance33.BackColor = System.Drawing.SystemColors.Window;
            this.grdDetalle1.DisplayLayout.Override.CardAreaAppearance = appearance33;
            appearance34.BorderColor = System.Drawing.Color.Silver;
            appearance34.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdDetalle1.DisplayLayout.Override.CellAppearance = appearance34;
            this.grdDetalle1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdDetalle1.DisplayLayout.Override.CellPadding = 0;
            this.grdDetalle1.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            appearance35.BackColor = System.Drawing.SystemColors.Control;
            appearance35.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance35.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance35.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance35.BorderColor = System.Drawing.SystemColors.Window;
            this.grdDetalle1.DisplayLayout.Override.GroupByRowAppearance = appearance35;
            appearance36.TextHAlignAsString = "Left";
            this.grdDetalle1.DisplayLayout.Override.HeaderAppearance = appearance36;
            this.grdDetalle1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdDetalle1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance37.BackColor = System.Drawing.SystemColors.Window;
            appearance37.BorderColor = System.Drawing.Color.Silver;
            this.grdDetalle1.DisplayLayout.Override.RowAppearance = appearance37;
            this.grdDetalle1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdDetalle1.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdDetalle1.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdDetalle1.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance38.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdDetalle1.DisplayLayout.Override.TemplateAddRowAppearance = appearance38;
            this.grdDetalle1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdDetalle1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdDetalle1.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.grdDetalle1.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.grdDetalle1.Dock = System.Windows.Forms.DockStyle.Left;
            this.grdDetalle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.grdDetalle1.Location = new System.Drawing.Point(0, 0);
            this.grdDetalle1.Name = "grdDetalle1";
            this.grdDetalle1.Size = new System.Drawing.Size(365, 235);
            this.grdDetalle1.TabIndex = 5;
            this.grdDetalle1.Text = "Factura en Efectivo";
            this.grdDetalle1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);
            // 
            // dsCotizacion1
            // 
            this.dsCotizacion1.DataSetName = "dsCotizacion";
            this.dsCotizacion1.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsCotizacion1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // frmConfirmacionFacturaMostrador
            // 

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(743, 469);
            this.Controls.Add(this.cmdFacturaNueva);
            this.Controls.Add(this.cmdFacturaOriginal);
            this.Controls.Add(this.PANELSUBTOTAL2);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "frmConfirmacionFacturaMostrador";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Confirmación Factura Mostrador";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfirmacionFacturaMostrador_KeyDown);

            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRTNCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTipoFacturacion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFormaPago)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIdentificacion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFecha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombre)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PANELSUBTOTAL2)).EndInit();
            this.PANELSUBTOTAL2.ResumeLayout(false);
            this.PANELSUBTOTAL2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuesto2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescuento2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubTotal2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuesto1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescuento1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubTotal1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalle2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacion2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalle1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacion1)).EndInit();

            this.ResumeLayout(false);
        }
    }
}
