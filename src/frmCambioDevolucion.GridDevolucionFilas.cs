/*
 * Drives the return-detail grid of an exchange and return form and sets up the layout of the
 * exchange-detail grid. Each grid row is matched by its row index to an entry in cddcDevoluciones
 * or cddcCambios, so inserts, deletes and cancelled edits have to change the collection and the
 * grid together. The quantity cell can only be entered once the row's transaction number resolves
 * to a detail, and totals are always taken as exchanges minus returns. A PostgreSQL function gives
 * the agreed price type for a product and credit account.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galnelin.Core;

using Galnelin.Recursos.Windows.Areas;
using Galnelin.Recursos.Windows.Areas.Security;

using System.Data.OleDb;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared;
using Infragistics.Win;
using Galnelin.Mensaje;
using AccesoDatos.Class;
using AccesoDatos;

using Register;
using SistemaLealtad;
using System.Linq;
using Capa_de_Datos;
using Galnelin.Bodega.Vistas;
using Devart.Data.PostgreSql;
using Reportes.Clases;
using GrapeCity.ActiveReports.Export.Pdf;
using System.Collections;
using Galnelin.Bodega.Clases;
using Galnelin.Mensaje.Clases;
using Galnelin.Reportes.Clases;

namespace Galnelin.Bodega
{
	public partial class frmCambioDevolucion : System.Windows.Forms.Form
	{
        /// <summary>
        /// Only the "cantidad" column is checked. The quantity cell can only be entered once the
        /// row's numerotransaccion is found in fdcDetalle when the reference type text is
        /// "Factura", or otherwise in cddcDetalle with TipoTransaccion "S". In every other case
        /// activation is cancelled and focus returns to numerotransaccion in edit mode.
        /// </summary>
        private void grdDetalleDevolucion_BeforeCellActivate(object sender, Infragistics.Win.UltraWinGrid.CancelableCellEventArgs e)
        {
            if (e.Cell.Column.Key == "cantidad")
            {
                if (cbxTipoDocumentoRef.Text == "Factura")
                {
                    // The cast unboxes the cell value, so the cell must hold a boxed int; null or
                    // DBNull throws here.
                    if (fdcDetalle.BuscarDetalle((int)grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["numerotransaccion"].Value) == null)
                    {
                        // Cancelling stops the quantity cell from activating, and the two lines
                        // that follow send the user back to enter a valid transaction number.
                        e.Cancel = true;
                        grdDetalleDevolucion.ActiveCell = grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["numerotransaccion"];
                        grdDetalleDevolucion.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode, false, false);
                    }
                }
                else
                {
                    CambioDevolucionDetalle cddDevolucion = cddcDetalle.BuscarDetalle((int)grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["numerotransaccion"].Value);
                    
                    if (cddDevolucion != null)
                    {
                        // A found detail whose type is not "S" is rejected, and the row's data is
                        // wiped as well as refocused.
                        if (cddDevolucion.TipoTransaccion != "S")
                        {
                            e.Cancel = true;
                            grdDetalleDevolucion.ActiveCell = grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["numerotransaccion"];
                            grdDetalleDevolucion.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode, false, false);

                            // The grid row index is used directly as the position in
                            // cddcDevoluciones, which only holds while the two stay parallel.
                            CambioDevolucionDetalle cddDetalleDevolucion = (CambioDevolucionDetalle)(cddcDevoluciones[e.Cell.Row.Index]);

                            // Resetting the entry to zeros and empty values keeps it from adding
                            // to CalcularSubTotal or CalcularDescuento.
                            cddDetalleDevolucion.NumeroTransaccion = 0;
                            cddDetalleDevolucion.Producto = null;
                            cddDetalleDevolucion.Cantidad = 0;
                            cddDetalleDevolucion.PrecioVenta = 0.00M;
                            cddDetalleDevolucion.Descuento = 0.00M;
                            cddDetalleDevolucion.TipoTransaccion = "";

                            // The visible cells are cleared to match the reset entry so that the
                            // grid and the collection show the same values.
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["codigoproducto"].Value = "";
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["descripcion"].Value = "";
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["cantidad"].Value = 0;
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["precioventa"].Value = 0;
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["descuento"].Value = 0;
                        }
                    }
                    else
                    {
                        // No detail was found for the transaction number, so the quantity cell
                        // stays locked.
                        e.Cancel = true;
                        grdDetalleDevolucion.ActiveCell = grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["numerotransaccion"];
                        grdDetalleDevolucion.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode, false, false);
                    }
                }
            }
        }

        private void grdDetalleDevolucion_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
        {

            // The indexes are read before the grid removes the rows, so the same positions are
            // removed from cddcDevoluciones, highest index first so the lower ones stay valid.
            foreach (UltraGridRow uRow in e.Rows.Cast<UltraGridRow>().OrderByDescending(r => r.Index))
                cddcDevoluciones.RemoveDetalle(uRow.Index);

            CalcularTotales();

            // With no rows left there is nothing to register or cancel, so both buttons are turned
            // off.
            if (grdDetalleDevolucion.Rows.Count <= 0)
            {
                cmdRegistrar.Enabled = false;
                cmdCancelar.Enabled = false;
            }

            CalcularTotales();
        }

        /// <summary>
        /// Recomputes the displayed subtotal and discount as the exchange total minus the return
        /// total, each rounded to two places. For example, 150.456 minus 100.2 gives 50.256, which
        /// shows as 50.26. Math.Round uses banker's rounding by default, so 0.125 becomes 0.12. The
        /// result is negative when returns are worth more than exchanges.
        /// </summary>
        private void CalcularTotales()
        {
            decimal SubTotal = Math.Round((cddcCambios.CalcularSubTotal() - cddcDevoluciones.CalcularSubTotal()), 2);

            txtSubTotal.Text = SubTotal.ToString();

            decimal Descuento = Math.Round((cddcCambios.CalcularDescuento() - cddcDevoluciones.CalcularDescuento()), 2);

            txtDescuento.Text = Descuento.ToString();
        }

        /// <summary>
        /// Runs when the user abandons edits to a row. The matching entry at the same index is
        /// dropped from cddcDevoluciones so that the collection stays aligned with the grid, and
        /// then the totals are refreshed.
        /// </summary>
        private void grdDetalleDevolucion_BeforeRowCancelUpdate(object sender, Infragistics.Win.UltraWinGrid.CancelableRowEventArgs e)
        {
            cddcDevoluciones.RemoveDetalle(e.Row.Index);

            decimal SubTotal = Math.Round((cddcCambios.CalcularSubTotal() - cddcDevoluciones.CalcularSubTotal()), 2);

            txtSubTotal.Text = SubTotal.ToString();

            // A blank credit account gets the computed discount difference, while any credit
            // account text sets the discount box to 0.
            if (txtCuentaCredito.Text.Trim() == "")
            {
                decimal Descuento = Math.Round((cddcCambios.CalcularDescuento() - cddcDevoluciones.CalcularDescuento()), 2);

                txtDescuento.Text = Descuento.ToString();
            }
            else
            {
                txtDescuento.Text = 0.ToString();
            }

            if (grdDetalleDevolucion.Rows.Count <= 0)
            {
                cmdRegistrar.Enabled = false;
                cmdCancelar.Enabled = false;
            }

            CalcularTotales();
        }

        /// <summary>
        /// After a cancelled row edit, focus goes to the transaction-number cell of the last row.
        /// An empty grid is left alone, since Rows[Count - 1] would be out of range.
        /// </summary>
        private void grdDetalleDevolucion_AfterRowCancelUpdate(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
        {
            if (grdDetalleDevolucion.Rows.Count > 0)
            {
                grdDetalleDevolucion.ActiveRow = grdDetalleDevolucion.Rows[grdDetalleDevolucion.Rows.Count - 1];
                grdDetalleDevolucion.ActiveCell = grdDetalleDevolucion.Rows[grdDetalleDevolucion.Rows.Count - 1].Cells["numerotransaccion"];
            }
        }

        /// <summary>
        /// Same focus rule as after a cancelled edit: the last remaining row gets its
        /// transaction-number cell activated, and nothing happens if no rows remain.
        /// </summary>
        private void grdDetalleDevolucion_AfterRowsDeleted(object sender, EventArgs e)
        {
            if (grdDetalleDevolucion.Rows.Count > 0)
            {
                grdDetalleDevolucion.ActiveRow = grdDetalleDevolucion.Rows[grdDetalleDevolucion.Rows.Count - 1];
                grdDetalleDevolucion.ActiveCell = grdDetalleDevolucion.Rows[grdDetalleDevolucion.Rows.Count - 1].Cells["numerotransaccion"];
            }
        }

        /// <summary>
        /// Sets captions, order, width, edit mode and number formats for the exchange grid. Hidden
        /// columns still hold their data and are only kept out of view and out of the tab order.
        /// </summary>
        private void grdDetalleCambio_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            e.Layout.Bands[0].Columns["numerotransaccion"].Header.Caption = "No. Trans.";
            e.Layout.Bands[0].Columns["numerotransaccion"].Header.VisiblePosition = 0;
            e.Layout.Bands[0].Columns["numerotransaccion"].Hidden = true;
            e.Layout.Bands[0].Columns["numerotransaccion"].TabStop = false;

            e.Layout.Bands[0].Columns["numerodocumento"].Header.Caption = "No. Documento";
            e.Layout.Bands[0].Columns["numerodocumento"].Header.VisiblePosition = 1;
            e.Layout.Bands[0].Columns["numerodocumento"].Hidden = true;
            e.Layout.Bands[0].Columns["numerodocumento"].TabStop = false;

            e.Layout.Bands[0].Columns["sucursal"].Header.Caption = "Sucursal";
            e.Layout.Bands[0].Columns["sucursal"].Header.VisiblePosition = 2;
            e.Layout.Bands[0].Columns["sucursal"].Hidden = true;
            e.Layout.Bands[0].Columns["sucursal"].TabStop = false;

            e.Layout.Bands[0].Columns["codigoproducto"].Header.Caption = "Código";
            e.Layout.Bands[0].Columns["codigoproducto"].Header.VisiblePosition = 3;
            e.Layout.Bands[0].Columns["codigoproducto"].Width = 110;

            e.Layout.Bands[0].Columns["descripcion"].Header.Caption = "Descripción";
            e.Layout.Bands[0].Columns["descripcion"].Header.VisiblePosition = 4;
            // The description is filled from the product and is read-only, so it is also skipped
            // when tabbing.
            e.Layout.Bands[0].Columns["descripcion"].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns["descripcion"].TabStop = false;
            e.Layout.Bands[0].Columns["descripcion"].Width = 300;

            e.Layout.Bands[0].Columns["cantidad"].Header.Caption = "Cantidad";
            e.Layout.Bands[0].Columns["cantidad"].Header.VisiblePosition = 5;
            // "#,##0" shows a quantity of 1234 as "1,234", and "#,##0.00" shows 1234.5 as
            // "1,234.50"; the separators follow the current culture.
            e.Layout.Bands[0].Columns["cantidad"].Format = "#,##0";

            e.Layout.Bands[0].Columns["precioventa"].Header.Caption = "Precio";
            e.Layout.Bands[0].Columns["precioventa"].Header.VisiblePosition = 6;
            e.Layout.Bands[0].Columns["precioventa"].Format = "#,##0.00";

            e.Layout.Bands[0].Columns["descuento"].Header.Caption = "Descuento";
            e.Layout.Bands[0].Columns["descuento"].Header.VisiblePosition = 7;
            e.Layout.Bands[0].Columns["descuento"].Format = "#,##0.00";

            e.Layout.Bands[0].Columns["total"].Header.Caption = "Total";
            e.Layout.Bands[0].Columns["total"].Header.VisiblePosition = 8;
            e.Layout.Bands[0].Columns["total"].TabStop = false;
            // The total is shown but cannot be edited, and tabbing skips it.
            e.Layout.Bands[0].Columns["total"].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns["total"].Format = "#,##0.00";

            e.Layout.Bands[0].Columns["tipotransaccion"].Header.Caption = "Tipo";
            e.Layout.Bands[0].Columns["tipotransaccion"].Header.VisiblePosition = 9;
            e.Layout.Bands[0].Columns["tipotransaccion"].Hidden = true;
            e.Layout.Bands[0].Columns["tipotransaccion"].TabStop = false;

            e.Layout.Bands[0].Columns["unidad_venta"].Header.Caption = "UV";
            e.Layout.Bands[0].Columns["unidad_venta"].Header.VisiblePosition = 9;
            e.Layout.Bands[0].Columns["unidad_venta"].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns["unidad_venta"].Hidden = false;
            e.Layout.Bands[0].Columns["unidad_venta"].TabStop = false;

            e.Layout.Bands[0].Columns["promo_liquidacion"].Hidden = true;
            e.Layout.Bands[0].Columns["costo_producto_especial"].Hidden = true;

            // AutoFitColumns stretches the columns to fill the grid width, so the widths set above
            // act as relative proportions rather than fixed sizes.
            e.Layout.AutoFitColumns = true;
        }

        /// <summary>
        /// Every row inserted into the exchange grid adds a new detail to cddcCambios at the same
        /// position, stamped with the branch number in sSucursal.NumSucursal. The cursor is then
        /// placed in the product-code cell in edit mode.
        /// </summary>
        private void grdDetalleCambio_AfterRowInsert(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
        {
            cddcCambios.NewDetalle().Sucursal = sSucursal.NumSucursal;

            grdDetalleCambio.ActiveCell = e.Row.Cells["codigoproducto"];
            grdDetalleCambio.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode, false, false);
        }
        /// <summary>
        /// Returns the agreed price type for a product and credit account. It runs the database
        /// function on pscConnection, passing the caller's default as a parameter, and converts the
        /// scalar result to int.
        /// </summary>
        private int ObtenerTipoPrecioAcordado(string pCodigoProducto, string pCuentaCredito, int pTipoPrecioAcordadoDefault)
        {
            // The named placeholders are bound to the parameters added below by name, so no values
            // are concatenated into the SQL text.
            PgSqlCommand psCommandTipoPrecioAcordado = new PgSqlCommand("select tipoprecioacordado from autorizaciones_precio.sp_consulta_tipo_precio_acordado(:codigoproducto,:cuentacredito,:tipo_precio_acordado);", pscConnection);

            psCommandTipoPrecioAcordado.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = pCodigoProducto;
            psCommandTipoPrecioAcordado.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = pCuentaCredito;
            psCommandTipoPrecioAcordado.Parameters.Add("tipo_precio_acordado", PgSqlType.VarChar).Value = pTipoPrecioAcordadoDefault;

            // ExecuteScalar reads the first column of the first row. If there are no rows it
            // returns null, which Convert.ToInt32 turns into 0, while a DBNull result makes the
            // conversion throw.
            return Convert.ToInt32(psCommandTipoPrecioAcordado.ExecuteScalar());
        }
    }
}
