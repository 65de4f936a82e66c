/*
 * A partial form class that defines the enums used by the change-and-return form and handles its
 * grid, text and control events. Pressing Enter in the return grid grDevuelve2 runs a two-step
 * entry: a transaction number fills the row from the sale line of the reference document and
 * branch, then the quantity typed for it is checked and written into cddcDevoluciones. The entry
 * at the same index in cddcDevoluciones and cddcCambios belongs to each grid row, so row positions
 * and collection positions must stay aligned. Other handlers refresh totals through
 * CalcularTotales, or refresh the difference fields through RecalcularSubTotales.
 */
using System;
using System.Windows.Forms;
using System.Data.Sql;
using System.Data.SqlClient;
using Galnelin.Core;
using System.Xml.XPath;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion;
using Infragistics.Win;
using Galnelin.Bodega.V2;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using DevExpress.XtraBars;
using Infragistics.Win.UltraWinMaskedEdit;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega
{
    public partial class frmCambioDevolucion : Form
    {
        /// <summary>
        /// Numbering starts at Ninguna = 0, so a field of this type that is never assigned reads as
        /// Ninguna.
        /// </summary>
        public enum NDV_Acciones
        {
            Ninguna = 0,
            SoloCambioDevolucion = 1,
            CD_y_NotaDeCredito = 2,
            CD_Nota_Credito_y_Factura = 3,
            SoloFacturaNoCambio = 4
        }
        /// <summary>
        /// No member has the value 0, so a default value of this type matches neither Total nor
        /// Parcial.
        /// </summary>
        public enum NDV_TipoDevolucion
        {
            Total = 1,
            Parcial = 2
        }
        public enum NDV_TipoVenta
        {
            Ninguna=0,
            IgualValor=1,
            MenorValor=2,
            MayorValor=3
        }
        public enum TipoAlerta
        {
            Error=1,
            Confirmacion=2
        }
       

        /// <summary>
        /// Only the Return key acts; the key of the active cell's column selects which step runs.
        /// </summary>
        private void grDevuelve2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                string nombrecolumna=grDevuelve2.ActiveCell.Column.Key.ToString();
                // nombrecolumna is read before this branch moves the active cell to cantidad, so
                // one Enter runs at most one of the two branches.
                if (nombrecolumna=="numerotransaccion")
                {
                    int fila = grDevuelve2.ActiveRow.Index;
                    CambioDevolucionDetalle adet= new CambioDevolucionDetalle(pscConnection);
                    int numerotransaccion=0;
                    try
                    {
                        // Text that is not an integer leaves numerotransaccion at 0, and the
                        // lookup below still runs with 0.
                        numerotransaccion=Convert.ToInt32(grDevuelve2.ActiveCell.Text);
                    }
                    catch
                    {
                    }

                    // The sale line is looked up by transaction number, trimmed reference document
                    // number and branch number.
                    adet.RecuperarRegistro(numerotransaccion, txtNumeroDocumentoRef.Text.Trim(), sSucursal.NumSucursal);
                    if(adet.Recuperado)
                    {
                        // Only lines of type "S" may be returned; any other type only shows the
                        // error message.
                        if (adet.TipoTransaccion=="S") //si es una salida o venta
                        {
                            //Asignando los datos a la clase
                            adet.NumeroTransaccion = adet.NumeroTransaccion;
                            adet.Producto = adet.Producto;
                            adet.Cantidad = adet.Cantidad;
                            adet.PrecioVenta = adet.PrecioVenta;
                            adet.Descuento = adet.Descuento;
                            adet.TipoTransaccion = "D"; //es una devolución
                            grDevuelve2.Rows[fila].Cells["codigoproducto"].Value = adet.Producto.CodigoProducto;
                            grDevuelve2.Rows[fila].Cells["unidad_venta"].Value = adet.Producto.UnidadVenta;
                            grDevuelve2.Rows[fila].Cells["descripcion"].Value = adet.Producto.Descripcion;
                            // The quantity starts at 0 so the user must type it, while price and
                            // discount are copied from the sale line.
                            grDevuelve2.Rows[fila].Cells["cantidad"].Value = 0;
                            grDevuelve2.Rows[fila].Cells["precioventa"].Value = adet.PrecioVenta;
                            grDevuelve2.Rows[fila].Cells["descuento"].Value = adet.Descuento;

                            // The column is opened for editing, its cell is activated and edit
                            // mode is entered, so the next Enter lands in the cantidad branch.
                            grDevuelve2.DisplayLayout.Bands[0].Columns["cantidad"].CellActivation = Activation.AllowEdit;
                            grDevuelve2.Rows[fila].Cells["cantidad"].Activate();
                            grDevuelve2.PerformAction(UltraGridAction.EnterEditMode);
                        }
                        else
                        {
                            MessageBox.Show("Error: La transacción seleccionada no corresponde a una Salida.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                        }
                    }
                }
                if (nombrecolumna=="cantidad")
                {
                    CambioDevolucionDetalle adet = new CambioDevolucionDetalle(pscConnection);
                    
                    int fila1 = grDevuelve2.ActiveCell.Row.Index;
                    int transaccion = Convert.ToInt32(grDevuelve2.Rows[fila1].Cells["numerotransaccion"].Value);
                    int cantidad;
                    // A quantity that is not an integer ends the handler without a message.
                    if (!int.TryParse(grDevuelve2.Rows[fila1].Cells["cantidad"].Text.Trim(), out cantidad))
                    {
                        return;
                    }
                    // The stored quantity limits are checked only when the sale line is found.
                    if(adet.RecuperarRegistro(transaccion, txtNumeroDocumentoRef.Text, sSucursal.NumSucursal))
                    {
                        if(!adet.VerificarCantidades(transaccion, cantidad,ref pscConnection, sSucursal.NumSucursal))
                        {
                            AlertasSistema.Error("La cantidad es mayor a la permitida");
                            return;
                        }
                    }
                    //Validando que la cantidad de devolución sea multiplo de la Unidad de venta
                    int unidadVenta = Convert.ToInt32( grDevuelve2.Rows[fila1].Cells["unidad_venta"].Value );
                    // For example, unit 12 and quantity 30 gives 30 % 12 = 6, so it is rejected;
                    // 24 passes. A unit of 0 or below skips the check.
                    if (unidadVenta > 0 && cantidad % unidadVenta > 0)
                    {
                        AlertasSistema.Error("La cantidad no es un multiplo de la unidad de venta....");
                        return;
                    }

                    //Buscando si la cantidad para la devolución es igual o no al detalle original
                    CambioDevolucionDetalleCollection adetc = new CambioDevolucionDetalleCollection(ref pscConnection);
                    // All detail lines of the reference document are loaded so that the original
                    // sale quantity can be found.
                    adetc.RecuperarDetalle(txtNumeroDocumentoRef.Text.Trim(), sSucursal.NumSucursal);
                    //buscando el registro actual en la coleccion
                    CambioDevolucionDetalle adet2 = new CambioDevolucionDetalle(pscConnection);
                    adet2.RecuperarRegistro(transaccion, txtNumeroDocumentoRef.Text.Trim(), sSucursal.NumSucursal);
                    // adet2 becomes the line whose transaction matches; null means the transaction
                    // is not in the document's detail.
                    adet2 = adetc.BuscarDetalle(transaccion);
                    if (adet2 != null) //si lo encuentra en la colección
                    {
                        //validando que la cantidad no sea mayor que la venta original
                        if (cantidad <= adet2.Cantidad && cantidad>=0)
                        {
                            // The return record is taken by grid row index, which relies on row
                            // fila1 and entry fila1 of cddcDevoluciones being the same line.
                            CambioDevolucionDetalle cddd = (CambioDevolucionDetalle)cddcDevoluciones[fila1];
                            cddd.Cantidad = cantidad;
                            cddd.PrecioVenta = Convert.ToDecimal( grDevuelve2.Rows[fila1].Cells["precioventa"].Value );
                            //actualizando el total
                            grDevuelve2.Rows[fila1].Cells["total"].Value = cddd.CalcularTotal();

                            // Subtotal is changes minus returns, rounded to 2 places; for example,
                            // changes 150.00 and returns 100.00 give 50.00.
                            decimal subtotal = Math.Round(cddcCambios.CalcularSubTotal() - cddcDevoluciones.CalcularSubTotal(), 2);
                            txtSubTotal.Text = subtotal.ToString();
                            // With a credit account entered the discount is shown as 0; otherwise
                            // it is the change discount minus the return discount.
                            if (txtCuentaCredito.Text.Trim()=="")
                            {
                                decimal descuento = Math.Round(cddcCambios.CalcularDescuento() - cddcDevoluciones.CalcularDescuento(), 2);
                                txtDescuento.Text = descuento.ToString();
                            }
                            else
                            {
                                txtDescuento.Text = (0).ToString();
                            }
                            //agregando una fila más al grid
                            grDevuelve2.DisplayLayout.Bands[0].AddNew();
                            grDevuelve2.DisplayLayout.Bands[0].Columns["numerotransaccion"].CellActivation = Activation.AllowEdit;
                            grDevuelve2.Rows[fila1+1].Cells["numerotransaccion"].Activate();
                            grDevuelve2.PerformAction(UltraGridAction.EnterEditMode);
                            return;
                        }
                        else //si es mayor eso dejará la cantidad de devolución 
                        {
                            // An out-of-range quantity sets the record and the grid to the original
                            // sale quantity, and the totals are recalculated.
                            CambioDevolucionDetalle cddd = (CambioDevolucionDetalle)cddcDevoluciones[fila1];
                            cddd.Cantidad = adet2.Cantidad;
                            cddd.PrecioVenta = Convert.ToDecimal( grDevuelve2.Rows[fila1].Cells["precioventa"].Value );
                            grDevuelve2.Rows[fila1].Cells["cantidad"].Value = cddd.Cantidad;
                            grDevuelve2.Rows[fila1].Cells["total"].Value = cddd.CalcularTotal();
                            // Unlike the in-range branch, this one recomputes through
                            // CalcularTotales and adds no new row.
                            CalcularTotales();
                        }
                    }
                    else
                    {
                        // When the transaction is not in the document's detail, only the grid cell
                        // is reset to 0 and the return record is left untouched.
                        grDevuelve2.Rows[fila1].Cells["cantidad"].Value = 0;
                    }

                }
            }
        }

        private void txtNumeroDocumentoRef_MaskChanged(object sender, MaskChangedEventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

       

        private void grdDetalleCambio_ClickCellButton(object sender, CellEventArgs e)
        {
            UltraGridRow urRow = e.Cell.Row;
            // The change record is taken by row index from cddcCambios, so grid order must match
            // the collection.
            CambioDevolucionDetalle ddest = (CambioDevolucionDetalle)cddcCambios[e.Cell.Row.Index];
            string columna = e.Cell.Column.Key;
            // Only these four columns open the calculator, passing it the row's record and the
            // grid row.
            if (columna=="codigoproducto" || columna=="descripcion" || columna=="precioventa" || columna=="cantidad")
            {
                AbrirCalculadora(ddest, e.Cell.Row);

            }
            
        }
        private void grdDetalleCambio_AfterRowFixedStateChanged(object sender, AfterRowFixedStateChangedEventArgs e)
        {
        }

       
        /// <summary>
        /// Committing a row in either detail grid recomputes totals, so edits show in the totals.
        /// </summary>
        private void grdDetalleDevolucion_AfterRowUpdate(object sender, RowEventArgs e)
        {
            CalcularTotales();

        }

        private void grdDetalleCambio_AfterRowUpdate(object sender, RowEventArgs e)
        {
            CalcularTotales();
        }

        /// <summary>
        /// Leaving the return grid also recomputes, which covers edits that were never committed as
        /// a row update.
        /// </summary>
        private void grdDetalleDevolucion_Leave(object sender, EventArgs e)
        {
            CalcularTotales();
        }

        /// <summary>
        /// Entering the seller box runs CalcularTotales too.
        /// </summary>
        private void cbxCodigoVendedor_Enter(object sender, EventArgs e)
        {
            CalcularTotales();
        }

        /// <summary>
        /// A subtotal change in the invoice detail control refreshes the four difference fields.
        /// </summary>
        private void cDetalleFactura1_SubTotalModificado(object sender, EventArgs e)
        {
            RecalcularSubTotales();
        }
        /// <summary>
        /// Each difference is this form's value plus the invoice control's matching value, rounded
        /// to 2 places; for example, subtotal -20.00 (returns above changes) plus an invoice
        /// subtotal of 35.50 gives 15.50. A null value converts to 0.
        /// </summary>
        private void RecalcularSubTotales()
        {
            txtSubTotalDiferencia.Value = Math.Round( Convert.ToDecimal( txtSubTotal.Value) + Convert.ToDecimal(cDetalleFactura1.SubTotal), 2);
            txtDescuentoDiferencia.Value = Math.Round( Convert.ToDecimal( txtDescuento.Value) + Convert.ToDecimal(cDetalleFactura1.Descuento), 2);
            txtImpuestoDiferencia.Value = Math.Round( Convert.ToDecimal( txtImpuesto.Value )+ Convert.ToDecimal(cDetalleFactura1.Impuesto), 2);
            txtTotalDiferencia.Value = Math.Round(Convert.ToDecimal( txtTotal.Value) + Convert.ToDecimal(cDetalleFactura1.Total),2);
        }

        private void frmCambioDevolucion_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// A change to txtTotal also refreshes the difference fields, so they follow the totals of
        /// the change and return grids.
        /// </summary>
        private void txtTotal_ValueChanged(object sender, EventArgs e)
        {
            RecalcularSubTotales();
        }
    }
}
