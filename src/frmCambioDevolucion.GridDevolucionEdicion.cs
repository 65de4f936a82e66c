/*
 * Handles edits and keys in the returns grid of the exchange/return form. When a transaction
 * number is chosen, the row and its detail in cddcDevoluciones are filled. The data comes from the
 * referenced invoice detail or from an earlier exchange/return exit ("S") detail, and the cost
 * comes from Kardex. When a quantity is edited, it is rounded up to the sales unit, checked
 * against the allowed quantity, copied into the detail, and the displayed totals are recalculated.
 * The key handlers delete rows, add rows, trim an incomplete last row and move focus to the
 * exchange grid. Grid row indexes are used directly as indexes into cddcDevoluciones, so both must
 * stay in the same order.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Galnelin.Core;
namespace Galnelin.Bodega
{
	public partial class frmCambioDevolucion : System.Windows.Forms.Form
	{
        /// <summary>
        /// Only two columns get special handling: numerotransaccion (fill the row from the source
        /// document) and cantidad (validate and store the quantity). Every other column falls
        /// through to CalcularTotales at the end. The cell value is cast with (int), so it must
        /// hold a boxed int. The flag activado carries the result of the quantity checks out of
        /// this handler, and t_usada marks a duplicate selection.
        /// </summary>
        private void grdDetalleDevolucion_AfterCellUpdate(object sender,Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            //Seleccionó un código de documento
            if(e.Cell.Column.Key=="numerotransaccion")
            {
                //Validar que el documento no haya sido utilizado en otra selección
                if(cddcDevoluciones.BuscarDetalle((int)e.Cell.Value)==null)
                {
                    // The reference type is chosen by the combo text. Exactly "Factura" reads from
                    // the invoice details in fdcDetalle. Any other text reads from the
                    // exchange/return details in cddcDetalle.
                    if(cbxTipoDocumentoRef.Text=="Factura")
                    {
                        //Verificar en factura
                        FacturaDetalle _fd=fdcDetalle.BuscarDetalle((int)e.Cell.Value);

                        if(_fd!=null)
                        {
                            // The row index doubles as the index into cddcDevoluciones, so the
                            // detail edited here is the one paired with this grid row.
                            CambioDevolucionDetalle _cdd=(CambioDevolucionDetalle)cddcDevoluciones[e.Cell.Row.Index];
                            
                            _cdd.NumeroTransaccion=_fd.NumeroTransaccion;
                            _cdd.Producto=_fd.Producto;
                            _cdd.Cantidad=_fd.Cantidad;
                            _cdd.PrecioVenta=_fd.PrecioVenta;
                            _cdd.Descuento=_fd.Descuento;
                            // "D" marks the copied detail as a return, whatever type the source
                            // line had.
                            _cdd.TipoTransaccion="D";

                            //Poner valores en el grid
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["codigoproducto"].Value=_fd.Producto.CodigoProducto;
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["unidad_venta"].Value=_fd.Producto.UnidadVenta;
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["descripcion"].Value=_fd.Producto.Descripcion;
                            // Quantity starts at 0 in the invoice path, so the user must type the
                            // amount to return. The exchange/return path below starts at 1.
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["cantidad"].Value=0;
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["precioventa"].Value=_fd.PrecioVenta;
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["descuento"].Value=_fd.Descuento;
                            //Recuperar costo del producto de factura
                            Kardex _kardex = new Kardex(pscConnection);
                            // The special cost is looked up by the source transaction number and
                            // this branch's number. It is stored on both the detail and the grid
                            // cell.
                            _kardex.RecuperarKardex(_fd.NumeroTransaccion,sSucursal.NumSucursal);
                            _cdd.Costo_Producto_Especial = _kardex.Costo_Producto_Especial;
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["costo_producto_especial"].Value=_kardex.Costo_Producto_Especial;
                        }
                        else
                        {
                            // This reads the active row rather than e.Cell.Row. A value of 0 there
                            // is taken as "no transaction chosen", so the row is cleared without a
                            // message. Any other unmatched number shows the error first.
                            if(Convert.ToInt32(grdDetalleDevolucion.ActiveRow.Cells["numerotransaccion"].Value)==0)
                            {
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["codigoproducto"].Value="";
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["unidad_venta"].Value=0;
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["descripcion"].Value="";
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["cantidad"].Value=0;
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["precioventa"].Value=0;
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["descuento"].Value=0;
                            }
                            else
                            {   MessageBox.Show("Error: La transacción seleccionada no existe en el documento.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                                // Clearing resets the display columns only. The detail in
                                // cddcDevoluciones and the costo_producto_especial cell keep
                                // whatever they held before.
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["codigoproducto"].Value="";
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["unidad_venta"].Value=0;
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["descripcion"].Value="";
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["cantidad"].Value=0;
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["precioventa"].Value=0;
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["descuento"].Value=0;
                            }
                        }
                    }
                    else
                    {
                        //Verificar en devoluciones
                        CambioDevolucionDetalle _cdd=cddcDetalle.BuscarDetalle((int)e.Cell.Value);

                        // A return may only point to an exit line of an earlier exchange/return.
                        // Lines of any other type are rejected with a message and the row is left
                        // as it was.
                        if(_cdd!=null)
                        {
                            //Solo Salidas
                            if(_cdd.TipoTransaccion=="S")
                            {
                                CambioDevolucionDetalle _cdd2=(CambioDevolucionDetalle)cddcDevoluciones[e.Cell.Row.Index];
                                
                                _cdd2.NumeroTransaccion=_cdd.NumeroTransaccion;
                                _cdd2.Producto=_cdd.Producto;
                                _cdd2.Cantidad=_cdd.Cantidad;
                                _cdd2.PrecioVenta=_cdd.PrecioVenta;
                                _cdd2.Descuento=_cdd.Descuento;
                                _cdd2.TipoTransaccion="D";

                                //Poner valores en el grid
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["codigoproducto"].Value=_cdd.Producto.CodigoProducto;
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["unidad_venta"].Value=_cdd.Producto.UnidadVenta;
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["descripcion"].Value=_cdd.Producto.Descripcion;
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["cantidad"].Value=1;
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["precioventa"].Value=_cdd.PrecioVenta;
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["descuento"].Value=_cdd.Descuento;
                                // The source detail's own cost is written first. The Kardex lookup
                                // below then overwrites both this cell and the new detail's cost.
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["costo_producto_especial"].Value=_cdd.Costo_Producto_Especial;
                                
                                //Recuperar costo del producto de devfact
                                Kardex _kardex=new Kardex(pscConnection);
                                _kardex.RecuperarKardex(_cdd.NumeroTransaccion,sSucursal.NumSucursal);
                                _cdd2.Costo_Producto_Especial=_kardex.Costo_Producto_Especial;
                                grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["costo_producto_especial"].Value=_kardex.Costo_Producto_Especial;
                            }
                            else
                            {
                                MessageBox.Show("Error: La transacción seleccionada no corresponde a una Salida.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Error: La transacción seleccionada no existe en el documento.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["codigoproducto"].Value="";
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["unidad_venta"].Value=0;
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["descripcion"].Value="";
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["cantidad"].Value=0;
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["precioventa"].Value=0;
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["descuento"].Value=0;
                        }
                    }
                }
                else
                {
                    // The number is already used by another returns row, so the row is not
                    // refilled. Only t_usada and the message record the attempt.
                    t_usada=true;
                    MessageBox.Show("Error: El registro del detalle ya fue seleccionado para una devolución.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                }
            }
            else if(e.Cell.Column.Key=="cantidad")
            {
                // Rounding needs a positive quantity and a positive sales unit. Zero, negative or
                // empty-unit rows skip straight to the checks below.
                if(Convert.ToInt32(e.Cell.Value)>0 && Convert.ToDecimal(e.Cell.Row.Cells["unidad_venta"].Value)>0)
                {
                    // Rounds up to the next whole multiple of the sales unit. Example: unit 12,
                    // quantity 13: 13/12 = 1.083, ceiling 2, so the cell becomes 24. A quantity of
                    // 24 gives exactly 2 and stays as typed.
                    int _resultado=Convert.ToInt32(Math.Ceiling((Convert.ToDecimal(e.Cell.Value)/Convert.ToDecimal(e.Cell.Row.Cells["unidad_venta"].Value))));
                
                    if(((int)e.Cell.Row.Cells["unidad_venta"].Value*_resultado)!=(int)e.Cell.Value)
                    {
                        e.Cell.Value = (int)e.Cell.Row.Cells["unidad_venta"].Value*_resultado;
                        // The return leaves the old value unchecked and also skips CalcularTotales
                        // for it.
                        return;
                    }
                }
                

                // These two objects are only used to load and check the source line. They are not
                // the details held in the collections.
                FacturaDetalle _fd=new FacturaDetalle(pscConnection);
                CambioDevolucionDetalle _cdd=new CambioDevolucionDetalle(pscConnection);

                // The check runs only when the source line is found by transaction number,
                // reference document number and branch. If it is not found, activado keeps the
                // value from the previous edit.
                if(cbxTipoDocumentoRef.Text=="Factura" && _fd.RecuperarRegistro(Convert.ToInt32(grdDetalleDevolucion.ActiveRow.Cells["numerotransaccion"].Value),txtNumeroDocumentoRef.Text,sSucursal.NumSucursal))
                {
                    // The quantity is taken from the cell's text, not its value. activado becomes
                    // true when the amount exceeds what may still be returned for that line.
                    if(!_fd.VerificarCantidades(Convert.ToInt32(grdDetalleDevolucion.ActiveRow.Cells["numerotransaccion"].Value),Convert.ToInt32(e.Cell.Text), ref pscConnection, sSucursal.NumSucursal))
                    {
                        activado=true;
                        AlertasSistema.Error("La cantidad es mayor a la permitida");
                    }
                    else
                    {
                        activado=false;
                    }
                }
                else if(cbxTipoDocumentoRef.Text=="Cambio/Devolución" && _cdd.RecuperarRegistro(Convert.ToInt32(grdDetalleDevolucion.ActiveRow.Cells["numerotransaccion"].Value),txtNumeroDocumentoRef.Text,sSucursal.NumSucursal))
                {
                    // Same check as for invoices, but against an earlier exchange/return line. It
                    // runs only when the combo reads exactly "Cambio/Devolución".
                    if(!_cdd.VerificarCantidades(Convert.ToInt32(grdDetalleDevolucion.ActiveRow.Cells["numerotransaccion"].Value),Convert.ToInt32(e.Cell.Text), ref pscConnection, sSucursal.NumSucursal))
                    {
                        activado=true;
                        AlertasSistema.Error("La cantidad es mayor a la permitida");
                    }
                    else
                    {
                        activado=false;
                    }
                }
                
                //Verificacion de multiplos de la unidad de venta
                if(activado == false && e.Cell.Row.Cells["unidad_venta"].Value!=DBNull.Value && (int)e.Cell.Row.Cells["unidad_venta"].Value>0 && (Convert.ToInt32(e.Cell.Text.Trim())%(int)e.Cell.Row.Cells["unidad_venta"].Value) > 0)
                {
                    // This runs only when the allowed-quantity check passed. Example: unit 6,
                    // typed 8: 8 % 6 = 2, so the row is flagged and the user is alerted.
                    activado = true;
                    AlertasSistema.Error("La cantidad no es un multiplo de la unidad de venta....");
                }
                
                if(cbxTipoDocumentoRef.Text=="Factura")
                {
                    // The invoice line is found again by the row's transaction number, so a row
                    // with no valid number skips the quantity update.
                    int _numerotransaccion=(int)grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["numerotransaccion"].Value;
                    FacturaDetalle _fd2=fdcDetalle.BuscarDetalle(_numerotransaccion);

                    if(_fd2!=null)
                    {
                        // Only a quantity from 0 up to the sold quantity is copied into the
                        // detail. Anything else is rewritten in the cell as the full sold
                        // quantity, whose pass through this handler stores it on the detail.
                        if((int)e.Cell.Value<=_fd2.Cantidad && (int)e.Cell.Value>=0)
                        {
                            //Editar valores del detalle
                            CambioDevolucionDetalle _cdd2=(CambioDevolucionDetalle)cddcDevoluciones[e.Cell.Row.Index];
                            // Storing the quantity on the paired detail is what makes its
                            // CalcularTotal and the collection sums reflect the edit.
                            _cdd2.Cantidad=(int)e.Cell.Value;
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["total"].Value=_cdd2.CalcularTotal();
                            
                            //Mostar totales
                            decimal _subtotal=Math.Round(cddcCambios.CalcularSubTotal()-cddcDevoluciones.CalcularSubTotal(),2);
                            // The subtotal shown is exchanges minus returns, rounded to 2 places
                            // with the default banker's rounding. Example: 150.00 - 120.455 =
                            // 29.545, shown as 29.54.
                            txtSubTotal.Text=_subtotal.ToString();

                            decimal _descuento=Math.Round(cddcCambios.CalcularDescuento()-cddcDevoluciones.CalcularDescuento(),2);
                            txtDescuento.Text=_descuento.ToString();
                        }
                        else
                        {
                            // Out-of-range quantities, including negatives, are replaced by the
                            // full quantity on the source invoice line.
                            e.Cell.Value=_fd2.Cantidad;
                        }
                    }
                }
                else
                {
                    // This path is taken for any reference type other than "Factura". The quantity
                    // is read from the cell text.
                    int _numerotransaccion=(int)grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["numerotransaccion"].Value;
                    CambioDevolucionDetalle _cdd2=cddcDetalle.BuscarDetalle(_numerotransaccion);
                    
                    if(_cdd2!=null)
                    {
                        // The allowed range is 0 up to the quantity on the earlier exchange/return
                        // line. Both ends are included.
                        if(Convert.ToInt32(e.Cell.Text)<=_cdd2.Cantidad && Convert.ToInt32(e.Cell.Text)>=0)
                        {
                            //Editar valores del detalle
                            CambioDevolucionDetalle _cdd3 = (CambioDevolucionDetalle)cddcDevoluciones[e.Cell.Row.Index];
                            _cdd3.Cantidad=Convert.ToInt32(e.Cell.Text);
                            grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["total"].Value=_cdd3.CalcularTotal();

                            //Mostar totales
                            decimal _subtotal = Math.Round(cddcCambios.CalcularSubTotal()-cddcDevoluciones.CalcularSubTotal(),2);
                            txtSubTotal.Text=_subtotal.ToString();

                            // The discount difference is shown only when no credit account is
                            // entered. With a credit account, the discount shown is 0.
                            if (txtCuentaCredito.Text.Trim() == "")
                            {
                                decimal _descuento = Math.Round(cddcCambios.CalcularDescuento()-cddcDevoluciones.CalcularDescuento(),2);
                                txtDescuento.Text=_descuento.ToString();
                            }
                            else
                            {
                                txtDescuento.Text=0.ToString();
                            }
                        }
                        else
                        {
                            // The cell is reset to the source line's quantity, as in the invoice
                            // path.
                            e.Cell.Value=_cdd2.Cantidad;
                        }
                    }
                    else
                    {
                        // The transaction number matches no exchange/return line, so the quantity
                        // is forced back to 0.
                        grdDetalleDevolucion.Rows[e.Cell.Row.Index].Cells["cantidad"].Value=0;

                    }
                }
            }

            // This runs after every cell update, whichever column changed, unless the rounding
            // step returned early.
            CalcularTotales();
        }

        /// <summary>
        /// This handler marks every key as handled before it looks at it.
        /// </summary>
        private void grdDetalleDevolucion_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            e.Handled=true;
            // Delete removes the active row without asking the user.
            if(e.KeyCode==Keys.Delete && ((UltraGrid)sender).ActiveRow!=null)
            {
                ((UltraGrid)sender).ActiveRow.Delete(false);
            }
            else if(e.KeyCode==Keys.Escape)
            {
                //Cancelar edición
                if(((UltraGrid)sender).ActiveRow != null)
                {
                    ((UltraGrid)sender).ActiveRow.CancelUpdate();
                }
                // On Escape the pending edit is cancelled first, and then the incomplete rows are
                // gathered into this list.
                ArrayList _renglones=new ArrayList();
                
                foreach(UltraGridRow _row in grdDetalleDevolucion.Rows)
                {
                    // A row counts as incomplete when its product code or quantity is null or
                    // DBNull, or its quantity is 0. The quantity must hold a boxed int for the
                    // cast.
                    if(_row.Cells["codigoproducto"].Value==DBNull.Value || _row.Cells["codigoproducto"].Value==null || _row.Cells["cantidad"].Value==DBNull.Value || _row.Cells["cantidad"].Value==null || (int)_row.Cells["cantidad"].Value==0)
                    {
                        _renglones.Add(_row);
                    }
                }
            }
            else if((ModifierKeys&Keys.Control)==Keys.Control)
            {
                // Ctrl+Enter ends the returns entry. The second tab is selected and the sale
                // specification checks run before focus moves on.
                if(e.KeyCode==Keys.Return)
                {
                    ultraTabControl1.SelectedTab=ultraTabControl1.Tabs[1];

                    //Validaciones antes de seleccionar el móvimiento
                    vcDevol = GetValidarCambioDevolucion();

                    vcDevol.EspecificacionVenta();

                    // Continues only if the grid has at least one row and its first row
                    // has a transaction number.
                    if(grdDetalleDevolucion.Rows.Count > 0 && grdDetalleDevolucion.Rows[0].Cells["numerotransaccion"].Value.ToString().Trim()!="")
                    {
                        grdDetalleCambio.Focus();
                        
                        // The last row is dropped when its code or description is blank or its
                        // quantity is 0 or less. It is removed from both cddcDevoluciones and the
                        // DataTable at the same index to keep them aligned. These cells must hold
                        // non-null values, since ToString is called on them.
                        if(grdDetalleDevolucion.Rows.Count > 0 && (grdDetalleDevolucion.Rows[grdDetalleDevolucion.Rows.Count-1].Cells["codigoproducto"].Value.ToString().Trim()=="" || grdDetalleDevolucion.Rows[grdDetalleDevolucion.Rows.Count-1].Cells["descripcion"].Value.ToString().Trim()=="" || (int)grdDetalleDevolucion.Rows[grdDetalleDevolucion.Rows.Count-1].Cells["cantidad"].Value<=0))
                        {
                            //eliminar renglon
                            cddcDevoluciones.RemoveDetalle(Convert.ToInt32(grdDetalleDevolucion.Rows.Count-1));
                            (grdDetalleDevolucion.DataSource as DataTable).Rows.RemoveAt(Convert.ToInt32(grdDetalleDevolucion.Rows.Count-1));
                        }

                        // An empty exchange grid gets a new row. Otherwise editing starts on the
                        // first row's product code.
                        if(grdDetalleCambio.Rows.Count==0)
                        {
                            grdDetalleCambio.DisplayLayout.Bands[0].AddNew();
                        }
                        else
                        {
                            grdDetalleCambio.ActiveCell=grdDetalleCambio.Rows[0].Cells["codigoproducto"];
                            grdDetalleCambio.PerformAction(UltraGridAction.EnterEditMode,false,false);
                        }
                    }
                }
            }
            else if(e.KeyCode==Keys.Return && grdDetalleDevolucion.ActiveCell!=null)
            {
                // Enter on the quantity of the last row tries to add a row. Enter anywhere else
                // moves down one cell.
                if(grdDetalleDevolucion.ActiveCell.Column.Key=="cantidad" && grdDetalleDevolucion.Rows.Count-1==grdDetalleDevolucion.ActiveCell.Row.Index)
                {
                    //Agregar renglon
                    if(cbxTipoDocumentoRef.Text=="Factura")
                    {
                        //Verificar campos llenos
                        if(grdDetalleDevolucion.Rows[grdDetalleDevolucion.ActiveCell.Row.Index].Cells["codigoproducto"].Value.ToString().Trim()!="" && grdDetalleDevolucion.Rows[grdDetalleDevolucion.ActiveCell.Row.Index].Cells["descripcion"].Value.ToString().Trim()!="" && int.TryParse(grdDetalleDevolucion.ActiveCell.Text, out int iCantidadTecleada) && iCantidadTecleada!=0 && VerificarCantidad() == true)
                        {
                            // A new row is added only when code and description are filled, the
                            // typed text is a non-zero integer and VerificarCantidad returns true.
                            grdDetalleDevolucion.DisplayLayout.Bands[0].AddNew();
                        }
                        else
                        {
                            // When the row is not complete, the quantity handler is run again on
                            // the current cell and the deactivate check is run with a fresh cancel
                            // argument. This is done so that the user's entry is validated again.
                            grdDetalleDevolucion_AfterCellUpdate(this, new CellEventArgs(grdDetalleDevolucion.ActiveRow.Cells["cantidad"]));
                            grdDetalleDevolucion_BeforeCellDeactivate(this, new System.ComponentModel.CancelEventArgs());
                        }
                        
                        // The register and cancel buttons are enabled whenever the grid has any
                        // rows, whether or not a row was added.
                        if(grdDetalleDevolucion.Rows.Count > 0)
                        {
                            cmdRegistrar.Enabled=true;
                            cmdCancelar.Enabled=true;
                        }
                    }
                    else
                    {
                        //Verificar campos llenos
                        if(grdDetalleDevolucion.Rows[grdDetalleDevolucion.ActiveCell.Row.Index].Cells["codigoproducto"].Value.ToString().Trim()!="" && grdDetalleDevolucion.Rows[grdDetalleDevolucion.ActiveCell.Row.Index].Cells["descripcion"].Value.ToString().Trim()!="" && int.TryParse(grdDetalleDevolucion.ActiveCell.Text, out int iCantidadTecleada) && iCantidadTecleada!=0 && VerificarCantidad() == true)
                        {
                            grdDetalleDevolucion.DisplayLayout.Bands[0].AddNew();
                        }
                        else
                        {
                            // The exchange/return path does not run the quantity handler again. It
                            // only runs the deactivate check.
                            grdDetalleDevolucion_BeforeCellDeactivate(this, new System.ComponentModel.CancelEventArgs());
                        }
                        
                        if(grdDetalleDevolucion.Rows.Count > 0)
                        {
                            cmdRegistrar.Enabled=true;
                            cmdCancelar.Enabled=true;
                        }
                    }
                }
                else
                {
                    // Editing continues in the cell directly below.
                    grdDetalleDevolucion.PerformAction(UltraGridAction.BelowCell,false,false);
                    grdDetalleDevolucion.PerformAction(UltraGridAction.EnterEditMode);
                }
            }
        }

        //Control +Enter
        private void grdDetalleDevolucion_KeyDownSpecial(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Unlike the handler above, this one does not mark keys as handled, and it runs no
            // checks before moving on.
            if((ModifierKeys&Keys.Control)==Keys.Control)
            {
                if (e.KeyCode == Keys.Return && grdDetalleDevolucion.Rows.Count > 0 && grdDetalleDevolucion.Rows[0].Cells["numerotransaccion"].Value.ToString().Trim() != "")
                {
                    grdDetalleCambio.Focus();
                    
                    // Here the last row is dropped only for a negative quantity. Example: a
                    // quantity of 0 keeps the row, while -1 removes it from both the collection
                    // and the DataTable.
                    if(grdDetalleDevolucion.Rows[grdDetalleDevolucion.Rows.Count-1].Cells["codigoproducto"].Value.ToString().Trim()=="" || grdDetalleDevolucion.Rows[grdDetalleDevolucion.Rows.Count-1].Cells["descripcion"].Value.ToString().Trim()=="" || (int)grdDetalleDevolucion.Rows[grdDetalleDevolucion.Rows.Count-1].Cells["cantidad"].Value<0)
                    {
                        //eliminar renglon
                        cddcDevoluciones.RemoveDetalle(Convert.ToInt32(grdDetalleDevolucion.Rows.Count-1));
                        (grdDetalleDevolucion.DataSource as DataTable).Rows.RemoveAt(Convert.ToInt32(grdDetalleDevolucion.Rows.Count-1));
                    }

                    // Focus goes to the exchange grid first and then ends on the manual checkbox.
                    chkManual.Focus();
                    
                }
            }
            else if(e.KeyCode==Keys.Return && grdDetalleDevolucion.ActiveCell!=null)
            {
                if(grdDetalleDevolucion.ActiveCell.Column.Key=="cantidad" && grdDetalleDevolucion.Rows.Count-1==grdDetalleDevolucion.ActiveCell.Row.Index)
                {
                    //Verificar campos llenos
                    if(grdDetalleDevolucion.Rows[grdDetalleDevolucion.ActiveCell.Row.Index].Cells["codigoproducto"].Value.ToString().Trim()!="" && grdDetalleDevolucion.Rows[grdDetalleDevolucion.ActiveCell.Row.Index].Cells["descripcion"].Value.ToString().Trim()!="" && Convert.ToInt32(grdDetalleDevolucion.Rows[grdDetalleDevolucion.ActiveCell.Row.Index].Cells["cantidad"].Value)!=0)
                    {
                        grdDetalleDevolucion.DisplayLayout.Bands[0].AddNew();


                        //Agregar renglon
                        if(grdDetalleDevolucion.Rows.Count>0)
                        {
                            cmdRegistrar.Enabled=true;
                            cmdCancelar.Enabled=true;
                        }
                    }
                }
                else
                {
                    // The cell below is selected without entering edit mode.
                    grdDetalleDevolucion.PerformAction(UltraGridAction.BelowCell,false,false);
                }
            }
        }
    }
}
