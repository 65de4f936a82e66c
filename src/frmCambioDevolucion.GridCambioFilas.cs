/*
 * Handles keyboard, cell-activation and row-deletion events for the exchange-detail grid
 * grdDetalleCambio in the exchange/return form. Grid rows are mirrored by detail entries in
 * cddcCambios, addressed by the same row index, so any removed row also has its index passed to
 * cddcCambios.RemoveDetalle. After a removal, the subtotal and discount boxes are refilled as the
 * exchange figures minus the return figures in cddcDevoluciones, and then CalcularTotales runs.
 * Cell activation enforces the entry order code, quantity, price, discount by sending focus back
 * to the earlier cell when a later one is reached too soon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using Galnelin.Core;
using static Galnelin.Core.Tools;

using Devart.Data.PostgreSql;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.Misc;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace Galnelin.Bodega
{
    public partial class frmCambioDevolucion : Form
    {
        /// <summary>
        /// Delete asks for confirmation before removing selected rows, Ctrl+Enter trims an
        /// unfinished last row, and plain Enter and F2 drive row entry and product lookup.
        /// </summary>
        private void grdDetalleCambio_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (MessageBox.Show("¿Realmente desea Eliminar éste Producto?", "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                // Passing false skips the grid's own delete prompt, since the MessageBox above
                // already asked; removal still raises BeforeRowsDeleted, which keeps cddcCambios
                // in step.
                grdDetalleCambio.DeleteSelectedRows(false);
            }
            else if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                // Ctrl+Enter only acts while registering is enabled; focus moves off the grid
                // first, so a pending cell edit is left before the last row is inspected.
                if (e.KeyCode == Keys.Enter && this.cmdRegistrar.Enabled == true)
                {
                    this.chkManual.Focus();
                    if (grdDetalleCambio.Rows.Count > 0)
                    {
                        // A last row with an empty code or description, or a quantity of zero or
                        // less, is treated as abandoned; the cantidad cell is cast straight to
                        // int, so it must hold an int value.
                        if (grdDetalleCambio.Rows[grdDetalleCambio.Rows.Count - 1].Cells["codigoproducto"].Value.ToString().Trim() == "" ||
                            grdDetalleCambio.Rows[grdDetalleCambio.Rows.Count - 1].Cells["descripcion"].Value.ToString().Trim() == "" ||
                            (int)grdDetalleCambio.Rows[grdDetalleCambio.Rows.Count - 1].Cells["cantidad"].Value <= 0)
                        {
                            // The detail entry and the DataTable row are removed by the same
                            // index; the grid's row count is unchanged between the two calls, so
                            // both use the same last index.
                            cddcCambios.RemoveDetalle(grdDetalleCambio.Rows.Count - 1);
                            ((DataTable)grdDetalleCambio.DataSource).Rows.RemoveAt(grdDetalleCambio.Rows.Count - 1);
                            return;
                        }
                    }
                }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.Return:
                        {
                            // Enter in the discount cell of the last row appends a new row only
                            // when that row has a code, a description and a positive quantity; an
                            // incomplete last row gets no new row and no cursor move.
                            if (grdDetalleCambio.ActiveCell.Column.Key == "descuento" && grdDetalleCambio.Rows.Count - 1 == grdDetalleCambio.ActiveCell.Row.Index)
                            {
                                if (grdDetalleCambio.Rows[grdDetalleCambio.ActiveCell.Row.Index].Cells["codigoproducto"].Value.ToString().Trim() != "" &&
                                    grdDetalleCambio.Rows[grdDetalleCambio.ActiveCell.Row.Index].Cells["descripcion"].Value.ToString().Trim() != "" &&
                                    (int)grdDetalleCambio.Rows[grdDetalleCambio.ActiveCell.Row.Index].Cells["cantidad"].Value > 0)
                                {
                                    grdDetalleCambio.DisplayLayout.Bands[0].AddNew();
                                }

                            }
                            else
                            {
                                // Anywhere else, Enter moves to the cell below, and
                                // SuppressKeyPress stops the grid from also handling the Enter
                                // itself.
                                grdDetalleCambio.PerformAction(UltraGridAction.BelowCell, false, false);
                                e.SuppressKeyPress = true;
                            }
                            break;
                        }
                    case Keys.F2:
                        {
                            if (grdDetalleCambio.ActiveCell.Column.Key == "codigoproducto")
                            {
                                // The lookup form gets its own connection built from the form's
                                // connection string, with the password copied across separately.
                                PgSqlConnection psTemp = new PgSqlConnection(pscConnection.ConnectionString);
                                psTemp.Password = pscConnection.Password;
                                psTemp.Open();
                                frmConsultaProductos = new Galnelin.Bodega.V2.Busqueda.frmConsultaProducto(psTemp, sSucursal.NumSucursal, tfTipo, sUsuario, codigotipoprecio);
                                this.frmConsultaProductos.ClienteExclusivo = ClienteExclusivo;
                                this.frmConsultaProductos.ClienteExperto = ClienteExperto;
                                //en caso de que se seleccione un producto de otra cuenta
                                if ((txtCuentaCredito.Value != DBNull.Value) && (txtCuentaCredito.Value != null))
                                {
                                    // When the lookup form holds a different credit account than
                                    // the one in txtCuentaCredito, its cmdNuevo_Click handler runs
                                    // before the new account is assigned, so its earlier search is
                                    // not carried over to the other account.
                                    if (frmConsultaProductos.CuentaCredito != (string)txtCuentaCredito.Value)
                                    {
                                        frmConsultaProductos.cmdNuevo_Click(sender, e);
                                        frmConsultaProductos.CuentaCredito = (string)txtCuentaCredito.Value;
                                    }
                                }
                                frmConsultaProductos.ShowDialog();
                                // The active cell is saved and set again after assigning the
                                // chosen code, so focus stays on the code cell of the same row.
                                UltraGridCell utgTemp = grdDetalleCambio.ActiveCell;
                                grdDetalleCambio.ActiveCell.Value = frmConsultaProductos.CodigoProducto;
                                grdDetalleCambio.ActiveCell = utgTemp;
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Returns the especial flag of the product with the given code from a scalar query; if no
        /// row matches, ExecuteScalar gives null and Convert.ToBoolean turns that into false.
        /// </summary>
        public bool EsEspecial(string codigoproduct)
        {
            PgSqlCommand pscCommand = new PgSqlCommand("SELECT especial FROM producto WHERE codigoproducto = :codigoproducto;", this.pscConnection);
            pscCommand.Parameters.Add("codigoproducto", PgSqlType.Char).Value = codigoproduct;
            return Convert.ToBoolean(pscCommand.ExecuteScalar());
        }

        /// <summary>
        /// Each gated cell requires the cell before it in the chain codigoproducto, cantidad,
        /// precioventa, descuento; when the requirement fails, activation is cancelled and the
        /// earlier cell is activated in edit mode.
        /// </summary>
        private void grdDetalleCambio_BeforeCellActivate(object sender, CancelableCellEventArgs e)
        {
            if (this.grdDetalleCambio.Rows.Count > 0)
            {
                if (e.Cell.Column.Key == "cantidad")
                {
                    Producto prod= new Producto(this.pscConnection);
                
                    // The product is looked up from the active row's code; if RecuperarRegistro
                    // returns false, quantity cannot be entered and the user is sent back to the
                    // code cell.
                    if (!prod.RecuperarRegistro(this.grdDetalleCambio.Rows[grdDetalleCambio.ActiveRow.Index].Cells["codigoproducto"].Value.ToString()))
                    {
                        e.Cancel = true;
                        this.grdDetalleCambio.ActiveCell = this.grdDetalleCambio.ActiveRow.Cells["codigoproducto"];
                        this.grdDetalleCambio.PerformAction(UltraGridAction.EnterEditMode, false, false);
                        return;
                    }
                    this.grdDetalleCambio.PerformAction(UltraGridAction.EnterEditMode, false, false);
                }
                else if (e.Cell.Column.Key == "precioventa")
                {
                    // IgnoreRowColActivation lets this cell's own Activation take precedence over
                    // the row and column settings, so the price becomes editable here even where
                    // the column is not.
                    e.Cell.IgnoreRowColActivation = true;
                    e.Cell.Activation = Activation.AllowEdit;
                    this.grdDetalleCambio.PerformAction(UltraGridAction.EnterEditMode);
                    // The price cell is reachable only when it already has a value and the
                    // quantity is above zero; otherwise focus returns to cantidad.
                    if (e.Cell.Value != DBNull.Value)
                    {
                        if ((int)this.grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["cantidad"].Value <= 0)
                        {
                            e.Cancel = true;
                            this.grdDetalleCambio.ActiveCell = this.grdDetalleCambio.ActiveRow.Cells["cantidad"];
                            this.grdDetalleCambio.PerformAction(UltraGridAction.EnterEditMode, false, false);
                            return;
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                        this.grdDetalleCambio.ActiveCell = this.grdDetalleCambio.ActiveRow.Cells["cantidad"];
                        this.grdDetalleCambio.PerformAction(UltraGridAction.EnterEditMode, false, false);
                        return;
                    }
                }
                else if (e.Cell.Column.Key == "descuento" && e.Cell.Row.Cells["codigoproducto"].Style != ColumnStyle.Button)
                {
                    e.Cell.IgnoreRowColActivation = true;
                    //si no esta en precio liquidacion habilitar
                    if (!(bool)e.Cell.Row.Cells["promo_liquidacion"].Value)
                    {
                        e.Cell.Activation = Activation.AllowEdit;
                        this.grdDetalleCambio.PerformAction(UltraGridAction.EnterEditMode);
                        if (e.Cell.Value != DBNull.Value)
                        {
                            // Discount needs a set discount value and a price above 0.00; a price
                            // of 0.00 or a null discount sends focus back to precioventa.
                            if ((decimal)this.grdDetalleCambio.Rows[e.Cell.Row.Index].Cells["precioventa"].Value <= 0.00m)
                            {
                                e.Cancel = true;
                                this.grdDetalleCambio.ActiveCell =
                                    this.grdDetalleCambio.ActiveRow.Cells["precioventa"];
                                this.grdDetalleCambio.PerformAction(UltraGridAction.EnterEditMode, false, false);
                                return;
                            }
                        }
                        else
                        {
                            e.Cancel = true;
                            this.grdDetalleCambio.ActiveCell =
                                this.grdDetalleCambio.ActiveRow.Cells["precioventa"];
                            this.grdDetalleCambio.PerformAction(UltraGridAction.EnterEditMode, false, false);
                            return;
                        }
                    }
                    else//si esta en precio liquidacion deshabilitar
                    {
                        e.Cell.Activation = Activation.Disabled;
                    }
                }
            }
        }

        private void grdDetalleCambio_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            // Every row in e.Rows is read, and their indexes key the detail removals in
            // cddcCambios, highest index first, as in grdDetalleDevolucion_BeforeRowsDeleted.
            foreach (UltraGridRow urg in e.Rows.Cast<UltraGridRow>().OrderByDescending(r => r.Index))
                this.cddcCambios.RemoveDetalle(urg.Index);
            // The subtotal is the exchange subtotal minus the return subtotal, rounded to two
            // places; for example 150.456 minus 40.10 gives 110.356, shown as 110.36.
            decimal sub = Math.Round((this.cddcCambios.CalcularSubTotal() - this.cddcDevoluciones.CalcularSubTotal()), 2);
            this.txtSubTotal.Text = sub.ToString();
            // The discount is recomputed the same way only when no credit account is entered; with
            // an account it is forced to 0.
            if (this.txtCuentaCredito.Text.Trim() == "")
            {
                decimal desc = Math.Round((this.cddcCambios.CalcularDescuento() - this.cddcDevoluciones.CalcularDescuento()), 2);
                this.txtDescuento.Text = desc.ToString();
            }
            else
            {
                this.txtDescuento.Text = 0.ToString();
            }
            if (this.grdDetalleCambio.Rows.Count <= 0)
            {
                cmdRegistrar.Enabled = false;
                cmdCancelar.Enabled = false;
            }
            CalcularTotales();
        }

        /// <summary>
        /// Runs when a pending row edit is cancelled; a row with no product code is skipped and
        /// leaves the totals as they are.
        /// </summary>
        private void grdDetalleCambio_BeforeRowCancelUpdate(object sender, CancelableRowEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Row.Cells["codigoproducto"].Value.ToString()))
            {
                return;
            }
            
            // A row with a code has its detail removed at its own index, then the subtotal,
            // discount and totals are recomputed the same way as after a deletion.
            this.cddcCambios.RemoveDetalle(e.Row.Index);
            decimal sub = Math.Round((this.cddcCambios.CalcularSubTotal() - this.cddcDevoluciones.CalcularSubTotal()), 2);
            this.txtSubTotal.Text = sub.ToString();
            if (this.txtCuentaCredito.Text.Trim() == "")
            {
                decimal desc = Math.Round((this.cddcCambios.CalcularDescuento() - this.cddcDevoluciones.CalcularDescuento()), 2);
                this.txtDescuento.Text = desc.ToString();
            }
            else
            {
                this.txtDescuento.Text = 0.ToString();
            }
            CalcularTotales();
        }

        /// <summary>
        /// After a cancelled edit, focus moves to the numerotransaccion cell of the last return
        /// row, if the return grid has any rows.
        /// </summary>
        private void grdDetalleCambio_AfterRowCancelUpdate(object sender, RowEventArgs e)
        {
            if (this.grdDetalleDevolucion.Rows.Count > 0)
            {
                this.grdDetalleDevolucion.ActiveRow = this.grdDetalleDevolucion.Rows[this.grdDetalleDevolucion.Rows.Count - 1];
                this.grdDetalleDevolucion.ActiveCell = this.grdDetalleDevolucion.Rows[this.grdDetalleDevolucion.Rows.Count - 1].Cells["numerotransaccion"];
            }
        }

        private void grdDetalleCambio_AfterRowsDeleted(object sender, EventArgs e)
        {

        }
    }
}
