/*
 * Registers a product exchange or return against a previously issued document, and may also issue
 * a credit note and a replacement invoice. It checks the form's inputs and compares the amount
 * returned with the value of any new merchandise. From that comparison it chooses one of three
 * outcomes: exchange only, exchange plus credit note, or exchange plus credit note plus new
 * invoice. After a confirmation, a supervisor authorization and, when a credit note is involved, a
 * recipient-data dialog, it saves everything with one database transaction. That transaction is
 * committed at the end or rolled back on any exception. The form-level fields ndv_AccionActual,
 * ndv_RetenerImpuesto, NumeroCD_NuevoCreado and ComisionCreada carry the decisions between steps.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Galnelin.Core;
using Galnelin.Core.Clases;
using Galnelin.Core.CambiosFiscales;
using Core.Clases.CajaDialogo;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega
{
    public partial class frmCambioDevolucion : Form
    {
        private void cmdRegistrar_Click(object sender, EventArgs e)
        {
            // The connection is opened on demand. It is checked again after the modal dialogs
            // below, which receive the same connection by ref.
            if (pscConnection.State != ConnectionState.Open) { pscConnection.Open(); }

            string sMensaje = "";

            // This guard stops the handler before any calculation when the return grid is empty.
            if (grdDetalleDevolucion.Rows.Count < 1)
            {
                CajaDialogo.Error("Debe devolver al menos un producto para realizar una accion en esta Ventana!\n Hay 0 Registros en el detalle devuelve");
                return;
            }

            // Absolute values are taken so that the sign shown in the controls does not affect the
            // comparisons below. For example, a returned total of -500 and an amount of 500 both
            // become 500.
            decimal nMonto = Convert.ToDecimal(Math.Abs(this.txtMonto.Value));
            decimal nTotalDevuelto = Math.Abs(Convert.ToDecimal(txtTotal.Value));
            string idGeneradoNotaCredito = "";

            // With no reference invoice loaded, the handler exits silently without a message.
            if (fFactura == null)
                return;

            if (string.IsNullOrEmpty(fFactura.DEI_CAI))
            {
                CajaDialogo.Error($"La factura {txtNumeroDocumentoRef.Text.Trim()} no tiene un CAI definido.");
                return;
            }

            var periodoOriginal = Tools.FacturacionDate(ref pscConnection, sSucursal.NumSucursal).Month;
            var periodoActual = fFactura.FechaEmision.Month;

            // The tax-retention flag is based on the invoice's emission date. An equal-value
            // exchange later forces it back to false.
            ndv_RetenerImpuesto = verificarRetencionDelImpuesto(fFactura.FechaEmision);

            // A return is Total when the grid total equals the full amount, and Parcial otherwise.
            // For example, 500 returned of 500 gives Total, and 200 of 500 gives Parcial.
            if (nTotalDevuelto == nMonto)
            {
                ndv_TipoDevolucionActual = NDV_TipoDevolucion.Total;
            }

            else
                ndv_TipoDevolucionActual = NDV_TipoDevolucion.Parcial;

            // This step compares the new merchandise total in cDetalleFactura1 with the returned
            // total, rounded to two decimals. For example, new 300 against returned 500 gives
            // MenorValor, and new 0 gives Ninguna.
            if (cDetalleFactura1.Total > 0)
            {
                if (Math.Round(cDetalleFactura1.Total, 2) == Math.Round(nTotalDevuelto, 2))
                {
                    ndv_TipoVentaActual = NDV_TipoVenta.IgualValor;
                    // An exchange of equal value generates no fiscal documents, so no tax is
                    // retained.
                    ndv_RetenerImpuesto = false;
                    ndv_AccionActual = NDV_Acciones.SoloCambioDevolucion;
                }
                else if (cDetalleFactura1.Total > nTotalDevuelto)
                    ndv_TipoVentaActual = NDV_TipoVenta.MayorValor;
                else
                    ndv_TipoVentaActual = NDV_TipoVenta.MenorValor;
            }
            else
                ndv_TipoVentaActual = NDV_TipoVenta.Ninguna;

            if (ndv_RetenerImpuesto)
            {
                // When tax is retained, the tax shown in txtImpuesto is taken out of the local
                // returned total.
                nTotalDevuelto -= Convert.ToDecimal(txtImpuesto.Text);
            }

            // Both return types map the sale type to the same action. Ninguna gives exchange plus
            // credit note. IgualValor gives exchange only. MenorValor or MayorValor gives exchange
            // plus credit note plus new invoice. The default branch leaves the action unchanged.
            switch (ndv_TipoDevolucionActual)
            {
                case NDV_TipoDevolucion.Total:
                case NDV_TipoDevolucion.Parcial:
                    {
                        switch (ndv_TipoVentaActual)
                        {
                            case NDV_TipoVenta.Ninguna:
                                {
                                    ndv_AccionActual = NDV_Acciones.CD_y_NotaDeCredito;
                                }
                                break;
                            case NDV_TipoVenta.IgualValor:
                                {
                                    ndv_AccionActual = NDV_Acciones.SoloCambioDevolucion;
                                }
                                break;
                            case NDV_TipoVenta.MenorValor:
                            case NDV_TipoVenta.MayorValor:
                                {
                                    ndv_AccionActual = NDV_Acciones.CD_Nota_Credito_y_Factura;
                                }
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }

            // The confirmation defaults to No, so pressing Enter cancels. Nothing has been written
            // yet at this point.
            if (MessageBox.Show("¿Está seguro de realizar éste Procedimiento?", "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;

            if (pscConnection.State != ConnectionState.Open) { pscConnection.Open(); }

            bool val = false;
            // This detail instance is used only to validate quantities when the reference document
            // is not an invoice.
            CambioDevolucionDetalle cambioDevolucionDetalle = new CambioDevolucionDetalle(ref pscConnection);
            // The nested checks require a reference number, at least one grid row and a seller
            // code. Each failure shows the same generic error and returns.
            if (txtNumeroDocumentoRef.Text.Trim() != "")
            {
                if (grdDetalleDevolucion.Rows.Count > 0)
                {
                    if (cbxCodigoVendedor.Text.Trim() != "")
                    {
                        // A trailing row with a blank transaction number is treated as an
                        // unfinished add row. It is removed from the collection, from the bound
                        // DataTable and from the grid's template row, and any errors along the way
                        // are swallowed. If it was the only row, the loop below does not run, val
                        // stays false, and the quantity error is shown.
                        if (grdDetalleDevolucion.Rows[grdDetalleDevolucion.Rows.Count - 1].Cells["numerotransaccion"].Value.ToString().Trim() == "")
                        {
                            cmdRegistrar.Focus();
                            this.cddcDevoluciones.RemoveDetalle(this.grdDetalleDevolucion.Rows.Count - 1);
                            try { (this.grdDetalleDevolucion.DataSource as DataTable).Rows.RemoveAt(this.grdDetalleDevolucion.Rows.Count - 1); } catch { }
                            try
                            {
                                this.grdDetalleDevolucion.Rows.TemplateAddRow.CancelUpdate();
                                this.grdDetalleDevolucion.UpdateData();
                            }
                            catch { }
                        }
                        FacturaDetalle facturaDetalle = new FacturaDetalle(ref this.pscConnection);
                        // Each returned row is checked against the quantities still available on
                        // its source document. An invoice reference also rejects a quantity of
                        // zero. The loop stops at the first failing row, so val ends true only if
                        // every row passed.
                        foreach (UltraGridRow oRow in grdDetalleDevolucion.Rows)
                        {
                            if (cbxTipoDocumentoRef.Text == "Factura")
                            {
                                if (facturaDetalle.VerificarCantidades(Convert.ToInt32(oRow.Cells["numerotransaccion"].Value), Convert.ToInt32(oRow.Cells["cantidad"].Value), ref pscConnection, sSucursal.NumSucursal) &&
                                    (Convert.ToInt32(oRow.Cells["cantidad"].Value) != 0))
                                    val = true;

                                else
                                    val = false;
                            }
                            else if(cambioDevolucionDetalle.VerificarCantidades(Convert.ToInt32(oRow.Cells["numerotransaccion"].Value), Convert.ToInt32(oRow.Cells["cantidad"].Value), ref pscConnection, sSucursal.NumSucursal))
                                val = true;

                            else
                                val = false;

                            if (!val)
                                break;
                        }

                        if (val)
                        {
                            VerificarGrdDetalleCambio();

                            // For an exchange-only action, cddcCambios is rebuilt from the
                            // new-merchandise grid. Each line gets its price, discount and
                            // quantity with transaction type "S" only when its product code is
                            // found.
                            if (ndv_AccionActual == NDV_Acciones.SoloCambioDevolucion && cDetalleFactura1.grdDetalle.Rows != null && cDetalleFactura1.grdDetalle.Rows.Count > 0)
                            {
                                cddcCambios = new CambioDevolucionDetalleCollection(ref this.pscConnection);
                                foreach (UltraGridRow oRowCambio in cDetalleFactura1.grdDetalle.Rows)
                                {
                                    CambioDevolucionDetalle cddCambio = cddcCambios.NewDetalle();
                                    cddCambio.Sucursal = sSucursal.NumSucursal;
                                    cddCambio.Producto = new Producto(ref this.pscConnection);
                                    if (cddCambio.Producto.RecuperarRegistro(oRowCambio.Cells["codigoproducto"].Value.ToString()))
                                    {
                                        cddCambio.PrecioVenta = Convert.ToDecimal(oRowCambio.Cells["precioventa"].Value);
                                        cddCambio.Descuento = Convert.ToDecimal(oRowCambio.Cells["descuento"].Value);
                                        cddCambio.Cantidad = Convert.ToInt32(oRowCambio.Cells["cantidad"].Value);
                                        cddCambio.TipoTransaccion = "S";
                                    }
                                }
                            }

                            #region VARIABLES A UTILIZAR
                            CambioDevolucion cambioDevolucion = new CambioDevolucion(ref this.pscConnection);
                            CambioDevolucionDetalleCollection cumulativo = new CambioDevolucionDetalleCollection(ref this.pscConnection);

                            // cumulativo collects the returned lines first and then the exchange
                            // lines. Lines without a product or product code are skipped, and the
                            // result is the single detail set passed to AgregarRegistro.
                            Iterator iterator = new Iterator(cddcDevoluciones);
                            CambioDevolucionDetalle cddDetalle = (CambioDevolucionDetalle)iterator.First();
                            while (cddDetalle != null)
                            {
                                if (cddDetalle.Producto != null && cddDetalle.Producto.CodigoProducto != null && cddDetalle.Producto.CodigoProducto != "")
                                    cumulativo.Add(cddDetalle);
                                cddDetalle = (CambioDevolucionDetalle)iterator.Next();
                            }

                            Iterator iteratorCambios = new Iterator(cddcCambios);
                            cddDetalle = (CambioDevolucionDetalle)iteratorCambios.First();
                            while (cddDetalle != null)
                            {
                                if (cddDetalle.Producto != null && cddDetalle.Producto.CodigoProducto != null && cddDetalle.Producto.CodigoProducto != "")
                                    cumulativo.Add(cddDetalle);

                                cddDetalle = (CambioDevolucionDetalle)iteratorCambios.Next();
                            }
                            
                            int wOpcion = 1;
                            DateTime sFecha = DateTime.Today;
                            bool bCertificado = false;
                            string sTipo = "";
                            int iTipo = 0;
                            string nombre_h = "";
                            string sRTNCliente = "";
                            #endregion

                            // A checked chkManual uses the date typed by the user; otherwise the
                            // branch's billing date is used. The date is worked out again inside
                            // the transaction block.
                            if (chkManual.Checked)
                                sFecha = (DateTime)txtFecha.Value;
                            else
                                sFecha = Tools.FacturacionDate(ref pscConnection, sSucursal.NumSucursal);

                            // A non-blank exemption card on the invoice marks the return as
                            // certified.
                            if (fFactura.CarnetExoneracionImpuesto.Trim() == "")
                                bCertificado = false;
                            else
                                bCertificado = true;

                            // Only DETALLE, FLOTA and MAYORISTA are carried over. Any other
                            // billing type leaves sTipo empty.
                            if (fFactura.TipoFacturacion.Trim() == "DETALLE")
                                sTipo = "DETALLE";
                            if (fFactura.TipoFacturacion.Trim() == "FLOTA")
                                sTipo = "FLOTA";
                            if (fFactura.TipoFacturacion.Trim() == "MAYORISTA")
                                sTipo = "MAYORISTA";

                            // Invoice type 1 maps to 1. Every other value maps to 2.
                            if (fFactura.TipoFactura == 1)
                                iTipo = 1; //Credito
                            else
                                iTipo = 2; //Contado

                            nombre_h = fFactura.NombreCliente;
                            sRTNCliente = txtCuentaCredito.Text.Trim();

                            // A supervisor must authorize the operation. Cancelling this dialog
                            // ends the handler before any database write, and on OK the
                            // authorizing employee, reason and notes are stored in form fields.
                            Galnelin.Bodega.V2.Facturacion.Forms.frmAutorizarCambioDevolucion frmAutorizar = new Galnelin.Bodega.V2.Facturacion.Forms.frmAutorizarCambioDevolucion(ref this.pscConnection, sSucursal.NumSucursal.Trim(), UserActual);
                            if (frmAutorizar.ShowDialog() == DialogResult.OK)
                            {
                                pCodigoEmpleadoAutorizaCD = frmAutorizar.pCodigoEmpleado.Trim();
                                pMotivoAutorizaCD = frmAutorizar.MotivoID;
                                pObservacionesAutorizaCD = frmAutorizar.Observaciones;
                            }
                            else
                                return;

                            if (pscConnection.State != ConnectionState.Open)
                                pscConnection.Open();

                            Galnelin.Core.CambiosFiscales.frmDatosAdicionalesCliente frmCliente = null;
                            decimal subtotal, descuento, IVA, total;
                            // The amounts are parsed from the text boxes, so non-numeric text
                            // there throws here, outside the try block.
                            subtotal = decimal.Parse(txtSubTotal.Text);
                            descuento = decimal.Parse(txtDescuento.Text);
                            IVA = decimal.Parse(txtImpuesto.Text);
                            total = decimal.Parse(txtTotal.Text);

                            // An exchange-only action is recorded with all amounts set to zero.
                            // Both credit-note actions first need the recipient's identification
                            // and name, and cancelling that dialog aborts before the transaction
                            // starts. frmCliente is therefore non-null in every branch that reads
                            // it later.
                            switch (ndv_AccionActual)
                            {
                                case NDV_Acciones.SoloCambioDevolucion:
                                    subtotal = 0;
                                    descuento = 0;
                                    IVA = 0;
                                    total = 0;
                                    break;
                                case NDV_Acciones.CD_y_NotaDeCredito:
                                case NDV_Acciones.CD_Nota_Credito_y_Factura:
                                    frmCliente = new Galnelin.Core.CambiosFiscales.frmDatosAdicionalesCliente(ref this.pscConnection, Core.Factura.TipoIdentificacionCliente.RTN, "Es necesario ingresar el numero de identidad y el nombre de la persona que recibe la Nota de Crédito.");

                                    if (frmCliente.ShowDialog() != DialogResult.OK)
                                        return;
                                    break;
                            }

                            if (pscConnection.State != ConnectionState.Open) pscConnection.Open();

                            exception = false;
                            string IDFacturaGenerada = "";

                            // The transaction is explicitly passed to SalvarBaseDatos. The outcome
                            // of the whole block is settled by the Commit at its end or the
                            // Rollback in the catch.
                            PgSqlTransaction transaccion = pscConnection.BeginTransaction();

                            #region Pasar objetos como parametros

                            cambioDevolucion.Connection = this.pscConnection;
                            cumulativo.pscConnection = this.pscConnection;
                            cddcCambios.pscConnection = this.pscConnection;

                            #endregion Pasar objetos como parametros

                            try
                            {
                                
                                // The RTN is set both on the form-level record and on the local
                                // record that is saved.
                                cdCambioDevolucion.rtn_cliente = txtRTNCliente.Text;
                                cambioDevolucion.rtn_cliente = txtRTNCliente.Text;

                                #region Insertar Tabla de Cambio Devolucion

                                if (chkManual.Checked)
                                    sFecha = (DateTime)txtFecha.Value;
                                else
                                    sFecha = Tools.FacturacionDate(ref pscConnection, sSucursal.NumSucursal);

                                // This step fills the header with option 1, the chosen date and
                                // amounts, the merged detail set and the authorization data. The
                                // customer-type IDs copied next are taken from the returned
                                // invoice before the save.
                                cambioDevolucion.AgregarRegistro(txtNumeroDocumento.Text, sSucursal.NumSucursal, txtNumeroDocumentoRef.Text, wOpcion, sFecha, subtotal, descuento, IVA, total, cbxCodigoVendedor.Text, cumulativo, bCertificado, sTipo, iTipo, nombre_h, sRTNCliente, pCodigoEmpleadoAutorizaCD, pMotivoAutorizaCD, pObservacionesAutorizaCD);

                                /*20/03/13 Se agrega la validacion de tipo de cliente tomando el de la factura devuelta*/
                                cambioDevolucion.ClienteExperto = fFactura.Cliente_Experto_ID;
                                cambioDevolucion.ClienteExclusivo = fFactura.Cliente_Exclusivo_ID;

                                #region Comisión
                                // VerificarComisionMecanico may update ComisionCreada through ref.
                                // The parameter bound below is assigned after this call, so it
                                // takes the updated value.
                                bool _ComisionMecanicos = VerificarComisionMecanico(cambioDevolucion, ref ComisionCreada);

                                // The commission command is prepared here, but its document number
                                // parameter is added only after the save, once NumeroDocumento is
                                // known. The command runs only when the mechanic-commission check
                                // returned true.
                                var sqlComision = new PgSqlCommand("SELECT * FROM funciones.cambios_devoluciones_sp_calcular_comisiones(:numerodocumento, :sucursal, :comision_creada );", pscConnection);
                                sqlComision.Parameters.Add("sucursal", PgSqlType.VarChar).Value = sSucursal.NumSucursal;
                                sqlComision.Parameters.Add("comision_creada", PgSqlType.Numeric).Value = ComisionCreada;
                                #endregion
                                #endregion

                                bool CambioDevolucionSalvado = cambioDevolucion.SalvarBaseDatos(transaccion);

                                // The credit note total comes from txtTotal, so it still includes
                                // tax until the retention branches below subtract it.
                                decimal nTotalNotaCredito = Convert.ToDecimal(txtTotal.Text);

                                if (CambioDevolucionSalvado)
                                {
                                    sqlComision.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = cambioDevolucion.NumeroDocumento;

                                    // Stock quantities are updated only after the header and
                                    // details have been saved.
                                    ActualizarCantidades();

                                    #region Guardar Comision
                                    if (_ComisionMecanicos == true)
                                    {
                                        Convert.ToInt32(sqlComision.ExecuteScalar());
                                    }
                                    #endregion

                                    // A save without detail lines throws, so the catch rolls back
                                    // the transaction.
                                    if ((object)cumulativo != null)
                                    {
                                        if (cumulativo.Count > 0)
                                        {
                                            // NumeroCD_NuevoCreado keeps the new document number
                                            // for the credit note reference and the success
                                            // messages.
                                            NumeroCD_NuevoCreado = cambioDevolucion.NumeroDocumento;
                                            EvaluarCambioDevolucion(cambioDevolucion.NumeroDocumento, sSucursal.NumSucursal);
                                        }
                                        else
                                            throw new Exception("No se puede guardar esta Devolución!\n No hay ningun item que grabar en el detalle de la Devolucion.");
                                    }
                                    else
                                        throw new Exception("No se puede guardar esta Devolución!\n No hay ningun item que grabar en el detalle de la Devolucion.");
                                }
                                else
                                    throw new Exception("No se pudo salvar el registro en la base de datos.\n" + cambioDevolucion.Message);

                                Factura facture = null;

                                switch (ndv_AccionActual)
                                {
                                    case NDV_Acciones.CD_y_NotaDeCredito:
                                        {
                                            if (cbxTipoDocumentoRef.Text == "Factura")
                                            {
                                                // With retention, the note total excludes tax and
                                                // the recorded tax stays 0. Without retention, both
                                                // are recorded in full. For example, total 1150 and
                                                // tax 150 give 1000 and 0 with retention, or 1150
                                                // and 150 without it.
                                                decimal nTotal = 0, nImpuesto = 0;

                                                if (ndv_RetenerImpuesto)
                                                {
                                                    nTotal = Math.Abs(nTotalNotaCredito) - Math.Abs(Convert.ToDecimal(txtImpuesto.Value));
                                                }
                                                else
                                                {
                                                    nTotal = Math.Abs(nTotalNotaCredito);
                                                    nImpuesto = Math.Abs(Convert.ToDecimal(txtImpuesto.Value));
                                                }

                                                NotaCredito NotaCredito = new NotaCredito(ref this.pscConnection);

                                                // The next correlative is drawn from the branch's
                                                // credit-note book. Its CAI, authorization deadline
                                                // and authorized range are stored with the note.
                                                CambiosFiscales CF_NotaCredito = new CambiosFiscales(ref this.pscConnection, sSucursal.NumSucursal, CambiosFiscales.Talonarios.NotaCredito, null);
                                                CF_NotaCredito.GenerarCorrelativo();

                                                idGeneradoNotaCredito = NotaCredito.GuardarNotaCredito(
                                                    CF_NotaCredito.Correlativo_Generado.Correlativo, sSucursal.NumSucursal, sRTNCliente, sFecha, nTotal, 1, txtNumeroDocumentoRef.Text, frmCliente.NombreCliente, frmCliente.NumeroDocumento, 1, nImpuesto, 
                                                    txtNumeroDocumentoRef.Text, NumeroCD_NuevoCreado,
                                                    CF_NotaCredito.Correlativo_Generado.CAI, CF_NotaCredito.Correlativo_Generado.Fecha_Limite_Autorizacion, CF_NotaCredito.Correlativo_Generado.Rango_Autorizado_Inicio, CF_NotaCredito.Correlativo_Generado.Rango_Autorizado_Fin);
                                                
                                                NotaCredito.CodigoBarra = CF_NotaCredito.Correlativo_Generado.CodigoBarraDocumento;

                                                NotaCreditoDetalle notaCreditoDetalle = new NotaCreditoDetalle(ref this.pscConnection);
                                                // One credit-note line is written for each returned
                                                // grid row, using that row's code, quantity,
                                                // discount and price.
                                                foreach (UltraGridRow oRow in this.grdDetalleDevolucion.Rows)
                                                    notaCreditoDetalle.InsertDetalleNotaCredito(CF_NotaCredito.Correlativo_Generado.Correlativo, oRow.Cells["codigoproducto"].Value.ToString(), Convert.ToInt32(oRow.Cells["cantidad"].Value), Convert.ToDecimal(oRow.Cells["descuento"].Value), Convert.ToDecimal(oRow.Cells["precioventa"].Value));

                                                if (txtCuentaCredito.Text == null)
                                                    txtCuentaCredito.Text = "";

                                                // The customer movement and loyalty-point update run
                                                // only when a credit account is present in
                                                // txtCuentaCredito.
                                                if (txtCuentaCredito.Text.Trim() != "")
                                                {
                                                    GuardarMovimientoClientesND(idGeneradoNotaCredito, nTotal);

                                                    cambioDevolucion.Revisar_Actualiza_Puntos_Lealtad_Factura_Credito_Cuenta_Acumula_Puntos(Convert.ToInt32(ComisionCreada));
                                                }
                                            }
                                        }
                                        break;
                                    case NDV_Acciones.CD_Nota_Credito_y_Factura:
                                        {
                                            // The new invoice is registered when the new
                                            // merchandise total is above zero, which is the same
                                            // check that selects this action. It inherits the
                                            // fiscal destination, invoice type and any work order
                                            // from the returned invoice.
                                            facture = BuildFactura();

                                            if (cDetalleFactura1.Total > 0)
                                            {
                                                Factura facturaDevuelta = new Factura(ref this.pscConnection);

                                                facturaDevuelta.RecuperarRegistro(this.txtNumeroDocumentoRef.Text.Trim());

                                                facture.DestinoFiscal = facturaDevuelta.DestinoFiscal;
                                                facture.Tipo_Factura = facturaDevuelta.Tipo_Factura;

                                                if (facturaDevuelta.OrdenTrabajoId > 0)
                                                    facture.OrdenTrabajoId = facturaDevuelta.OrdenTrabajoId;

                                                RegistrarNuevaFactura(facture);
                                                IDFacturaGenerada = facture.NumeroFactura;
                                            }

                                            // The credit note here follows the same steps as in
                                            // the branch above. The new invoice is then linked to
                                            // the note's number.
                                            if (cbxTipoDocumentoRef.Text == "Factura")
                                            {
                                                decimal nTotal = 0, nImpuesto = 0;

                                                if (ndv_RetenerImpuesto)
                                                {
                                                    nTotal = Math.Abs(nTotalNotaCredito) - Math.Abs(Convert.ToDecimal(txtImpuesto.Value));
                                                }
                                                else
                                                {
                                                    nTotal = Math.Abs(nTotalNotaCredito);
                                                    nImpuesto = Math.Abs(Convert.ToDecimal(txtImpuesto.Value));
                                                }

                                                NotaCredito NotaCredito = new NotaCredito(ref this.pscConnection);

                                                CambiosFiscales CF_NotaCredito = new CambiosFiscales(ref this.pscConnection, sSucursal.NumSucursal, CambiosFiscales.Talonarios.NotaCredito, null);
                                                CF_NotaCredito.GenerarCorrelativo();

                                                idGeneradoNotaCredito = NotaCredito.GuardarNotaCredito(CF_NotaCredito.Correlativo_Generado.Correlativo, sSucursal.NumSucursal, sRTNCliente, sFecha, nTotal, 1, 
                                                    txtNumeroDocumentoRef.Text, frmCliente.NombreCliente, frmCliente.NumeroDocumento, 1, nImpuesto, txtNumeroDocumentoRef.Text, NumeroCD_NuevoCreado,
                                                    CF_NotaCredito.Correlativo_Generado.CAI, CF_NotaCredito.Correlativo_Generado.Fecha_Limite_Autorizacion, CF_NotaCredito.Correlativo_Generado.Rango_Autorizado_Inicio, CF_NotaCredito.Correlativo_Generado.Rango_Autorizado_Fin);
                                                facture.NumeroNotaCreditoAsociada = idGeneradoNotaCredito;
                                                facture.UpdateFactura_NotaCreditoAsociada();

                                                NotaCredito.CodigoBarra = CF_NotaCredito.Correlativo_Generado.CodigoBarraDocumento;

                                                NotaCreditoDetalle notaCreditoDetalle = new NotaCreditoDetalle(ref this.pscConnection);
                                                foreach (UltraGridRow oRow in this.grdDetalleDevolucion.Rows)
                                                    notaCreditoDetalle.InsertDetalleNotaCredito(CF_NotaCredito.Correlativo_Generado.Correlativo, oRow.Cells["codigoproducto"].Value.ToString(), Convert.ToInt32(oRow.Cells["cantidad"].Value), Convert.ToDecimal(oRow.Cells["descuento"].Value), Convert.ToDecimal(oRow.Cells["precioventa"].Value));

                                                if (txtCuentaCredito.Text == null)
                                                    txtCuentaCredito.Text = "";

                                                if (txtCuentaCredito.Text.Trim() != "")
                                                {
                                                    GuardarMovimientoClientesND(idGeneradoNotaCredito, nTotal);

                                                    cambioDevolucion.Revisar_Actualiza_Puntos_Lealtad_Factura_Credito_Cuenta_Acumula_Puntos(Convert.ToInt32(ComisionCreada));
                                                }

                                            }

                                        }
                                        break;
                                    case NDV_Acciones.SoloCambioDevolucion:
                                        break;
                                }

                                // Commit is reached only when no step above threw.
                                transaccion.Commit();
                            }
                            catch (Exception ex)
                            {
                                // The error is shown immediately with its stack trace. It is also
                                // kept in sMensaje with the Error type, so the closing switch
                                // shows it again.
                                exception = true;
                                sMensaje = ex.Message;
                                transaccion.Rollback();

                                TipoMensajeAMostrar = TipoAlerta.Error;
                                CajaDialogo.Error(ex.Message + " " + ex.StackTrace);
                            }

                            // The success message depends on the action taken. Any action other
                            // than SoloFacturaNoCambio that is not covered above reports a return
                            // with a credit note.
                            if (!exception)
                            {
                                if (ndv_AccionActual == NDV_Acciones.SoloCambioDevolucion)
                                {
                                    sMensaje = "¡Se Generó el Cambio/Devolución No: " + NumeroCD_NuevoCreado;
                                    TipoMensajeAMostrar = TipoAlerta.Confirmacion;
                                }
                                else if (ndv_AccionActual == NDV_Acciones.CD_Nota_Credito_y_Factura)
                                {
                                    sMensaje = "¡Se Generó el Cambio/Devolución No: " + NumeroCD_NuevoCreado + " y Factura No. " + IDFacturaGenerada + "\nSe Generó la Nota de Crédito#: " + idGeneradoNotaCredito;
                                    TipoMensajeAMostrar = TipoAlerta.Confirmacion;
                                }
                                else if (ndv_AccionActual != NDV_Acciones.SoloFacturaNoCambio)
                                {
                                    sMensaje = "¡Se Generó la Devolución No: " + NumeroCD_NuevoCreado + "!\nSe Generó la Nota de Crédito#: " + idGeneradoNotaCredito;
                                    TipoMensajeAMostrar = TipoAlerta.Confirmacion;
                                }

                                // When the form is opened as a dialog, the caller gets the new
                                // document number and an OK result before the form closes.
                                // cmdCancelar_Click is still called afterward.
                                if (bDialog)
                                {
                                    sNumeroDocumento = cambioDevolucion.NumeroDocumento;
                                    
                                    this.DialogResult = DialogResult.OK;
                                    Close();
                                }

                                cmdCancelar_Click(sender, e);
                            }
                        }
                        else
                        {
                            // This error covers any row that failed the quantity check, and also a
                            // grid left empty after removing the unfinished row.
                            sMensaje = "Verifique las cantidades devueltas por el cliente, hay un ERROR";
                            TipoMensajeAMostrar = TipoAlerta.Error;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A queued message is shown as an error or as an information box, depending on
            // TipoMensajeAMostrar.
            if (!string.IsNullOrEmpty(sMensaje))
            {
                switch (TipoMensajeAMostrar)
                {
                    case TipoAlerta.Error:
                        CajaDialogo.Error(sMensaje);
                        break;
                    case TipoAlerta.Confirmacion:
                        CajaDialogo.Information(sMensaje);
                        break;
                }
            }
        }
    }
}
