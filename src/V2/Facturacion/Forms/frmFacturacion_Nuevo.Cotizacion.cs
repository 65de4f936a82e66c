/*
 * Handles the quotation side of the invoicing form: resetting it to a blank quote, moving focus
 * between the header, detail, options and client sub-controls, and creating a quote from what the
 * user entered. Cotizar checks the seller, line items and form of payment. It builds a Cotizacion
 * through BuildCotizacion and BuildCotizacionDetalle from the sub-controls and the dsCotizacion1
 * detail rows, and saves it inside a PgSql transaction. For forms that are not work orders it then
 * previews the quote, can print it and emails it as a PDF. The reset paths (cmdNuevo_Click, Clear,
 * borrado, ClearWindowAndControls) share form state: the authorization token, the televentas
 * ticket, the refactura flags and codigotipoprecio. Outside work orders they may look up a loyalty
 * client and offer to reload one of that client's recent call-center quotes.
 */
using System;
using System.Data;

using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using System.Data.Common;
using System.IO;

using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Clases;
using Galnelin.Core;
using Galnelin.Core.Voucher;
using Galnelin.Core.Combos;
using Galnelin.Core.Televentas;
using Galnelin.Core.Utilidades;
using Galnelin.Reportes;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

using GrapeCity.ActiveReports.Export.Pdf.Section;
using System.Web.UI;
using Core.Lealtad.Clases;
using Galnelin.Bodega.V2.Facturacion.Controles;
using Core.Clases.CajaDialogo;
using Newtonsoft.Json.Linq;


namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	public partial  class frmFacturacion_Nuevo : System.Windows.Forms.Form
	{

        #region Inicializar
        /// <summary>
        /// Empties the whole dsCotizacion1 dataset and adds one header row with the placeholder
        /// number "1", the current branch, empty client name and observations, and zero totals.
        /// Every reset calls this after clearing the dataset, so bound controls always have a
        /// header row to edit. An InvalidCastException while adding the row is caught with no
        /// further action, which leaves the dataset without a header row.
        /// </summary>
        private void NewFactura()
        {
            dsCotizacion1.Clear();
            dsCotizacion.cotizacionesRow dr = (dsCotizacion.cotizacionesRow)dsCotizacion1.cotizaciones.NewRow();
            dr.numerocotizacion = "1";
            dr.sucursal = soSucursal.NumSucursal;
            dr.nombrecliente = "";
            dr.observaciones = "";
            dr.total = 0;
            dr.subtotal = 0;
            dr.impuesto = 0;
            dr.descuento = 0;
            try
            {
                dsCotizacion1.cotizaciones.AddcotizacionesRow(dr);
            }
            catch (System.InvalidCastException)
            {
            }
        }

        #endregion
        #region Metodos

        /// <summary>
        /// When the header reports its last control, uExplorer is disabled while the user works in
        /// the detail grid. cDetalleFactura1_LastControl enables it again, so these two handlers
        /// have to stay paired.
        /// </summary>
        private void cHeaderFactura1_LastControl()
        {
            this.uExplorer.Enabled = false;
            cDetalleFactura1.Focus();
        }

        /// <summary>
        /// Leaving the detail grid re-enables uExplorer and moves on to the options control. From
        /// there, and from the client control, focus goes to cmdCotizar.
        /// </summary>
        private void cDetalleFactura1_LastControl()
        {
            this.uExplorer.Enabled = true;
            cOpcionesFactura1.Focus();
        }

        private void cOpcionesFactura1_LastControl()
        {
            this.cmdCotizar.Focus();
        }

        private void cClienteFactura1_LastControl()
        {
            this.cmdCotizar.Focus();
        }

        /// <summary>
        /// All four Chain handlers open the same modal frmDatosReales. Each passes the detail
        /// control's hidden subtotal, discount, tax and total values, whichever sub-control raised
        /// the event.
        /// </summary>
        private void cClienteFactura1_Chain()
        {
            frmDatosReales frmDatosReales = new frmDatosReales(this.cDetalleFactura1.txtSubtotalHidden.Value,
                this.cDetalleFactura1.txtDescuentoHidden.Value, this.cDetalleFactura1.txtImpuestoHidden.Value,
                this.cDetalleFactura1.txtTotalHidden.Value);

            frmDatosReales.ShowDialog(this);
        }

        private void cDetalleFactura1_Chain()
        {
            frmDatosReales frmDatosReales = new frmDatosReales(this.cDetalleFactura1.txtSubtotalHidden.Value,
                this.cDetalleFactura1.txtDescuentoHidden.Value, this.cDetalleFactura1.txtImpuestoHidden.Value,
                this.cDetalleFactura1.txtTotalHidden.Value);

            frmDatosReales.ShowDialog(this);
        }
        private void cOpcionesFactura1_Chain()
        {
            frmDatosReales frmDatosReales = new frmDatosReales(this.cDetalleFactura1.txtSubtotalHidden.Value,
                this.cDetalleFactura1.txtDescuentoHidden.Value, this.cDetalleFactura1.txtImpuestoHidden.Value,
                this.cDetalleFactura1.txtTotalHidden.Value);
            frmDatosReales.ShowDialog(this);
        }

        private void cHeaderFactura1_Chain()
        {
            frmDatosReales frmDatosReales = new frmDatosReales(this.cDetalleFactura1.txtSubtotalHidden.Value,
                this.cDetalleFactura1.txtDescuentoHidden.Value, this.cDetalleFactura1.txtImpuestoHidden.Value,
                this.cDetalleFactura1.txtTotalHidden.Value);

            frmDatosReales.ShowDialog(this);
        }

        /// <summary>
        /// Copies the exemption flag from the options control to the detail control whenever the
        /// exemption option changes, so both controls hold the same EsExenta value.
        /// </summary>
        private void cOpcionesFactura1_ExentoImpuestoChanged()
        {
            this.cDetalleFactura1.EsExenta = this.cOpcionesFactura1.EsExenta;
        }

        /// <summary>
        /// Header input errors are shown as the control name and the message joined by a single
        /// space.
        /// </summary>
        private void cHeaderFactura1_InputError(string sControl, string sMessage)
        {

            MessageBox.Show(sControl + " " + sMessage);
        }

        /// <summary>
        /// Detail input errors show no message; focus simply returns to the detail control.
        /// </summary>
        private void cDetalleFactura1_InputError(string sControl, string sMessage)
        {
            cDetalleFactura1.Focus();
        }

        /// <summary>
        /// Full reset used by Clear. Unlike the other reset paths, it gives ticket_televentas a new
        /// Ticket bound to pscConnection instead of null. It sets the price type to zero on both
        /// the form and the detail control and gives the options control a fresh ClienteCredito. It
        /// also empties the combos and promotions applied to the invoice, then returns focus to the
        /// header.
        /// </summary>
        public void ClearWindowAndControls()
        {
            ClienteLealtadIDEncontradoEnTarjeta = 0;
            uExplorer.Enabled = true;
            ticket_televentas = new Ticket(pscConnection);
            sNumeroCotizacion = "";
            dsCotizacion1.Clear();
            NewFactura();
            codigotipoprecio = 0;

            this.cOpcionesFactura1.Clear();
            this.cOpcionesFactura1.ccClienteCredito = new Galnelin.Core.ClienteCredito(pscConnection);
            cDetalleFactura1.CodigoTipoPrecio = 0;
            this.cDetalleFactura1.Clear();
            this.cDetalleFactura1.CuentaCredito = "";
            this.cDetalleFactura1.CombosPromosAplicadosAFactura.Clear();
            this.cEncabezadoFactura2.LimpiarControl();
            cEncabezadoFactura2.Focus();
        }

        private void cmdNuevo_Click(object sender, System.EventArgs e)
        {
            // The CCP panel, the loyalty client id and uExplorer are reset before the question is
            // asked, so they stay reset even when the user answers No.
            this.pnlAplicaCCP.Visible = false;
            ClienteLealtadIDEncontradoEnTarjeta = 0;
            uExplorer.Enabled = true;
            if (AlertasSistema.Question("Esta seguro que desea borrar el contenido actual y crear una cotización/factura nueva?.") == DialogResult.Yes)
            {
                // The current token is passed to FinalizarToken before the reference is dropped on
                // both the form and the detail control.
                AuthorizationApi.FinalizarToken(Pro_userToken, pscConnection);

                Pro_userToken = null;

                this.cDetalleFactura1.Pro_userToken = null;
                ticket_televentas = null;

                // In work-order mode the header and dataset are kept. Only the detail and options
                // controls are cleared, cmdFacturar stays hidden and the refactura state goes back
                // to normal.
                if (esOrdenTrabajo)
                {
                    cmdFacturar.Visible = false;
                    cDetalleFactura1.Clear();
                    cOpcionesFactura1.Clear();
                    EsRefacturacion = false;
                    NumeroFacturaReferenciaRefactura = "";
                    LabelRefacturacionEstado = EstadoLabelRefacturacion.Normal;
                    Timer_lblTitulo.Stop();

                    // The options Clear just above resets the payment days, so when iTipoFactura
                    // is 2 DiasPlazo is restored from iDias.
                    if (iTipoFactura == 2)
                    {
                        cOpcionesFactura1.DiasPlazo = iDias;
                    }
                }
                else
                {
                    EsRefacturacion = false;
                    NumeroFacturaReferenciaRefactura = "";
                    LabelRefacturacionEstado = EstadoLabelRefacturacion.Normal;
                    Timer_lblTitulo.Stop();

                    dsCotizacion1.Clear();
                    NewFactura();
                    codigotipoprecio = 0;
                    cDetalleFactura1.CodigoTipoPrecio = 0;
                    cDetalleFactura1.Clear();
                    cDetalleFactura1.CuentaCredito = "";
                    cDetalleFactura1.CombosPromosAplicadosAFactura.Clear();
                    cOpcionesFactura1.Clear();
                    this.cEncabezadoFactura2.LimpiarControl();

                    // The loyalty-card lookup runs only when the branch does not allow discounts
                    // without a loyalty card.
                    if (( this.soSucursal.habilitar_descuentos_sin_tarjeta_lealtad == false ))
                    {
                        // ClienteLealtadIDEncontradoEnTarjeta is checked right after this call,
                        // and a nonzero value is taken to mean a loyalty client was found.
                        LlamarFuncionAsignarCliente(global::Core.Lealtad.Clases.ClienteLealtad.TipoCliente_Lealtad.ClienteLealtad);

                        if (ClienteLealtadIDEncontradoEnTarjeta != 0)
                        {
                            // If the count query fails, TotalCotizacionesCliente returns 0, so the
                            // recovery dialog is skipped rather than opened.
                            if (TotalCotizacionesCliente((int)frmRecuperarCotizacionesDeCallCenter.TipoClienteSolicitado.ClienteLealtad, ClienteLealtadIDEncontradoEnTarjeta.ToString()) > 0)
                            {
                                object idcliente = new object();
                                idcliente = ClienteLealtadIDEncontradoEnTarjeta;

                                frmRecuperarCotizacionesDeCallCenter frm = new frmRecuperarCotizacionesDeCallCenter(pscConnection,
                                    idcliente, frmRecuperarCotizacionesDeCallCenter.TipoClienteSolicitado.ClienteLealtad);

                                // On OK the selected quote is loaded first and then its additional
                                // note is read. A non-empty note opens in a non-modal window that
                                // shares this form's MDI parent, so it stays open while the user
                                // edits the recovered quote.
                                if (frm.ShowDialog(this) == DialogResult.OK)
                                {
                                    this.RecuperarCotizacion(frm.NumeroCotizacionSeleccionada);
                                    string NotaAdicional = RecueperarNotaAdicional(frm.NumeroCotizacionSeleccionada);

                                    if (!string.IsNullOrEmpty(NotaAdicional))
                                    {
                                        frmNotaAdicionalCallCenter frmNotaAdicional = new frmNotaAdicionalCallCenter(NotaAdicional);
                                        frmNotaAdicional.MdiParent = this.MdiParent;
                                        frmNotaAdicional.Show();
                                    }
                                }
                            }

                            // The found id goes back to zero after handling so a later reset does
                            // not reuse a stale card client.
                            ClienteLealtadIDEncontradoEnTarjeta = 0;
                        }
                    }
                }

                cEncabezadoFactura2.Focus();
            }
        }

        /// <summary>
        /// Runs the PostgreSQL function that counts a client's recent call-center quotes, passing
        /// the client type as an int and the client code as a varchar. Any exception shows an error
        /// dialog and returns 0, so callers treat a failed query the same as a client with no
        /// quotes.
        /// </summary>
        private int TotalCotizacionesCliente(int pTipoCliente, string pCodigoCliente)
        {
            int lTotal = 0;
            try
            {
                PgSqlCommand pdComando = new PgSqlCommand("select * from public.ft_retorna_total_cotizaciones_cliente_resiente_call_center (:p_tipo_cliente, :p_codigo_cliente);", this.pscConnection);
                pdComando.Parameters.Add("p_tipo_cliente", PgSqlType.Int).Value = pTipoCliente;
                pdComando.Parameters.Add("p_codigo_cliente", PgSqlType.VarChar).Value = pCodigoCliente;
                lTotal = Convert.ToInt32(pdComando.ExecuteScalar());
            }
            catch (Exception ex)
            {
                CajaDialogo.Error("¡No se pudo contar el total de cotizaciones!", ex);
            }

            return lTotal;
        }

        /// <summary>
        /// Calls Clear and then sets the price type to zero again on the form and the detail
        /// control. For work orders it also recreates the header row and restores the header:
        /// payment type 1, form of payment from iTipoFactura and the purchase order from
        /// sOrdenCompra. Outside work orders, the Clear call can open the loyalty lookup.
        /// </summary>
        private void borrado()
        {
            uExplorer.Enabled = true;
            this.Clear();
            codigotipoprecio = 0;
            cDetalleFactura1.CodigoTipoPrecio = 0;

            ticket_televentas = null;

            if (esOrdenTrabajo)
            {
                cmdFacturar.Visible = false;
                NewFactura();
                cEncabezadoFactura2.TipoPago = 1;
                cEncabezadoFactura2.FormaPago = iTipoFactura;
                cEncabezadoFactura2.OrdenCompra = sOrdenCompra;

                if (iTipoFactura == 2)
                {
                    cOpcionesFactura1.DiasPlazo = iDias;
                }
            }
        }

        /// <summary>
        /// Re-applies TipoFactura for the current tFacturacion and then clears every refactura
        /// marker: the reference number, the label state, the title timer and the EsRefacturacion
        /// flag.
        /// </summary>
        private void ResetRefactura()
        {
            TipoFactura(this.tFacturacion);
            NumeroFacturaReferenciaRefactura = "";
            LabelRefacturacionEstado = EstadoLabelRefacturacion.Normal;
            Timer_lblTitulo.Stop();
            EsRefacturacion = false;
        }

        /// <summary>
        /// Used after a quote is saved and by borrado. It always drops the televentas ticket,
        /// unchecks branch delivery and resets refactura state. Work orders keep their header and
        /// dataset, and only the detail and options controls are cleared.
        /// </summary>
        private void Clear()
        {
            ticket_televentas = null;
            chkEntregaSucursal.Checked = false;

            ResetRefactura();
            if (esOrdenTrabajo)
            {
                cmdFacturar.Visible = false;
                cDetalleFactura1.Clear();
                cOpcionesFactura1.Clear();

                if (iTipoFactura == 2)
                {
                    cOpcionesFactura1.DiasPlazo = iDias;
                }
            }
            else
            {
                // ClearWindowAndControls assigns a new Ticket after the null set above, so on this
                // branch ticket_televentas ends non-null and BuildCotizacion attaches it to the
                // next quote.
                this.ClearWindowAndControls();
                dsCotizacion1.Clear();
                NewFactura();
                codigotipoprecio = 0;
                cDetalleFactura1.CodigoTipoPrecio = 0;
                cDetalleFactura1.Clear();
                cDetalleFactura1.CuentaCredito = "";
                cOpcionesFactura1.Clear();
                this.cEncabezadoFactura2.LimpiarControl();

                // Unlike cmdNuevo_Click, this path runs the loyalty lookup whatever the branch's
                // habilitar_descuentos_sin_tarjeta_lealtad setting is.
                this.LlamarFuncionAsignarCliente(global::Core.Lealtad.Clases.ClienteLealtad.TipoCliente_Lealtad.ClienteLealtad);

                if (ClienteLealtadIDEncontradoEnTarjeta != 0)
                {
                    if (TotalCotizacionesCliente((int)frmRecuperarCotizacionesDeCallCenter.TipoClienteSolicitado.ClienteLealtad, ClienteLealtadIDEncontradoEnTarjeta.ToString()) > 0)
                    {
                        object idcliente = new object();
                        idcliente = ClienteLealtadIDEncontradoEnTarjeta;

                        frmRecuperarCotizacionesDeCallCenter frm = new frmRecuperarCotizacionesDeCallCenter(pscConnection,
                            idcliente, frmRecuperarCotizacionesDeCallCenter.TipoClienteSolicitado.ClienteLealtad);

                        if (frm.ShowDialog(this) == DialogResult.OK)
                        {
                            this.RecuperarCotizacion(frm.NumeroCotizacionSeleccionada);
                            string NotaAdicional = RecueperarNotaAdicional(frm.NumeroCotizacionSeleccionada);
                            if (!string.IsNullOrEmpty(NotaAdicional))
                            {
                                frmNotaAdicionalCallCenter frmNotaAdicional = new frmNotaAdicionalCallCenter(NotaAdicional);
                                frmNotaAdicional.MdiParent = this.MdiParent;
                                frmNotaAdicional.Show();
                            }
                        }
                    }
                }
            }
            cEncabezadoFactura2.Focus();
        }

        /// <summary>
        /// The header flag is set before Close, so it is already true while the closing events run.
        /// </summary>
        private void cmdCerrar_Click(object sender, System.EventArgs e)
        {
            this.cEncabezadoFactura2.bTeclaF12Presionada = true;
            this.Close();
        }

        /// <summary>
        /// A quote needs a positive subtotal. The phone dialog is pre-filled with the header's cell
        /// number, and only on OK is the edited number written back and Cotizar run; cancelling
        /// leaves the phone unchanged and creates nothing.
        /// </summary>
        private void cmdCotizar_Click(object sender, System.EventArgs e)
        {
            if (cDetalleFactura1.SubTotal <= 0)
            {
                MessageBox.Show("El Subtotal debe ser mayor a Cero", "GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            frmIngresarTelefono f = new frmIngresarTelefono(cEncabezadoFactura2.txtCelular.Text);
            if (f.ShowDialog() == DialogResult.OK)
            {
                cEncabezadoFactura2.txtCelular.Text = f.Telefono;
                Cotizar();
            }
        }

        private void Cotizar()
        {
            // The connection is opened here when needed because the save below begins its
            // transaction on it.
            if (pscConnection.State != ConnectionState.Open)
            {
                pscConnection.Open();
            }
            bool oka = false;

            AuthorizationApi.FinalizarToken(Pro_userToken, pscConnection);

            Pro_userToken = null;
            this.cDetalleFactura1.Pro_userToken = null;

            // With CodB set, a quick-options dialog asks for the seller. Its code is copied into
            // the options control and that control's Validated handler is run as if the user had
            // left the field. Cancelling sets pasar to false, which skips the whole quote.
            if (CodB)
            {
                frmOpcionesFacturacionRapida f = new frmOpcionesFacturacionRapida();
                f.cmdEfectivo.Text = "Cotizar";
                f.ShowDialog();
                if (f.DialogResult == DialogResult.OK)
                {
                    KeyEventArgs k = new KeyEventArgs(Keys.Return);
                    cOpcionesFactura1.txtCodigoVendedor.Text = f.txtven.Text;
                    cOpcionesFactura1.txtCodigoVendedor_Validated(this, new EventArgs());

                }
                else
                {
                    pasar = false;
                }
            }
            if (pasar)
            {
                if (IsOk() == true)
                {
                    // A row for which VerificarGrid returns true sets oka and stops the loop; oka
                    // is true only when some row was flagged. For rows A and B where only B is
                    // flagged, oka is false after A and true at B, so the error message is shown.
                    // An empty grid leaves oka false and passes the check.
                    foreach (Infragistics.Win.UltraWinGrid.UltraGridRow dr2 in cDetalleFactura1.grdDetalle.Rows)
                    {
                        if (cDetalleFactura1.VerificarGrid(Convert.ToString(dr2.Cells["codigoproducto"].Value), Convert.ToInt32(dr2.Cells["cantidad"].Value)) == true)
                        {
                            oka = true;
                            break;
                        }
                        else
                        {
                            oka = false;
                        }
                    }

                    if (oka == false)
                    {
                        // A branch without short-term credit rejects form-of-payment values 5 and
                        // 6 and returns before anything is built.
                        if (this.Pro_SucursalFacturaCCP == false)
                        {
                            int lFormaPago = (int)cEncabezadoFactura2.cmbFormaPago.Value;

                            if (lFormaPago == 5 || lFormaPago == 6)
                            {
                                CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "Esta sucursal no tiene habilitado la facturacion por Credito a Corto Plazo. Por favor cambie la forma de pago.", CajaDialogo.BotonesDialogo.OK);
                                return;
                            }
                        }

                        // The default button is No, so pressing Enter on this question does not
                        // create a quote.
                        if (MessageBox.Show("Desea crear la cotizacion?", "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            Cotizacion COTIZACION = new Cotizacion(ref pscConnection);

                            try
                            {
                                // If building the quote throws a NullReferenceException, the error
                                // is shown and the method returns before any transaction is
                                // started. CrearBackup runs before SalvarBaseDatos; the object's
                                // own Commit or Rollback is called after the database outcome is
                                // known.
                                COTIZACION = BuildCotizacion(ref pscConnection);
                                COTIZACION.CrearBackup();
                            }
                            catch (NullReferenceException nreE)
                            {
                                AlertasSistema.Error("Existe uno o mas errores en los datos ingresados, en este momento no se puede cotizar." + "\n" + nreE.Message);
                                return;
                            }
                            COTIZACION.TipoFacturacion = tFacturacion.ToString();

                            // The database transaction and the in-memory objects are finished
                            // together. On success the transaction is committed, then the quote
                            // and its detail collection. On a false result all three are rolled
                            // back and COTIZACION.Message is shown. On a GalnelinException only
                            // the database transaction is rolled back.
                            PgSqlTransaction ptrTransaccion = pscConnection.BeginTransaction();
                            try
                            {
                                if (COTIZACION.SalvarBaseDatos() == true)
                                {
                                    ptrTransaccion.Commit();
                                    COTIZACION.Commit();
                                    COTIZACION.Detalle.Commit();

                                    AuthorizationApi.FinalizarToken(Pro_userToken, pscConnection);

                                    Pro_userToken = null;


                                    // The email address is read from the header before the form
                                    // might be cleared or closed further down.
                                    string correoelectronico = cEncabezadoFactura2.CorreoElectronico;
                                    // Work-order quotes skip the report, printing and email and go
                                    // straight to the close-or-clear step.
                                    if (!esOrdenTrabajo)
                                    {
                                        // The report is built from the saved quote number and
                                        // branch. Its printer and copy count come from the
                                        // impresora_cotizaciones and numero_copias_cotizaciones
                                        // app settings, and it is run before the modal preview
                                        // opens.
                                        rptCotizacion1_copia1 rpt = new rptCotizacion1_copia1(pscConnection, COTIZACION.NumeroCotizacion, soSucursal.NumSucursal);
                                        rpt.PageSettings.DefaultPaperSize = true;
                                        rpt.Document.Printer.PrinterName = ConfigurationSettings.AppSettings["impresora_cotizaciones"];
                                        rpt.Document.Printer.PrinterSettings.Copies = Convert.ToInt16(ConfigurationSettings.AppSettings["numero_copias_cotizaciones"]);
                                        rpt.Document.Name = "Cotizacion No " + COTIZACION.NumeroCotizacion;
                                        rpt.Run();
                                        frmReporteador frm = new frmReporteador(rpt, rpt.Document.Printer.PrinterName);
                                        frm.toPdf(COTIZACION.NumeroCotizacion + " " + COTIZACION.NombreCliente);
                                        frm.ShowDialog();

                                        // The print question comes after the preview. A printing
                                        // failure only shows a warning, because the quote is
                                        // already committed.
                                        if (CajaDialogo.Question("Se ha creado la Cotización No. " + COTIZACION.NumeroCotizacion + "\n¿Desea Imprimirla?") == System.Windows.Forms.DialogResult.Yes)
                                        {
                                            try
                                            {
                                                GrapeCity.ActiveReports.PrintExtension.Print(rpt.Document, false, false, true);
                                            }
                                            catch (Exception ex)
                                            {
                                                CajaDialogo.Warning("No se pudo enviar orden de impresión." + ex.Message);
                                            }
                                        }
                                        // An email is sent only when the header has a non-empty
                                        // address. The PDF goes to the application's startup
                                        // folder as the quote number plus ".pdf", and the same
                                        // path is attached.
                                        if (correoelectronico != "" && correoelectronico != null)
                                        {
                                            try
                                            {
                                                this.Cursor = Cursors.WaitCursor;
                                                PdfExport pdf = new PdfExport();
                                                pdf.Export(rpt.Document, Application.StartupPath + "\\" + COTIZACION.NumeroCotizacion + ".pdf");
                                                // The sender account is the branch's outgoing mail
                                                // configuration. The body is built from the
                                                // upper-cased client, seller and branch names, and
                                                // the subject holds the trimmed branch description
                                                // and the quote number.
                                                Vendedor vendedorCorreo = new Vendedor(ref pscConnection);
                                                vendedorCorreo.RecuperarRegistro(COTIZACION.CodigoVendedor.Trim());
                                                MailUserConfiguration mailconf = new MailUserConfiguration(ref pscConnection);
                                                mailconf.Recuperar(mailconf.ObtenerCorreoSalida(soSucursal.NumSucursal));
                                                string cuerpo = CorreoElectronico.GetMailBodyV2(ref pscConnection, COTIZACION.NombreCliente.ToUpper().ToString(),
                                                    vendedorCorreo.Nombre.ToUpper().ToString(), soSucursal.Descripcion.ToUpper().ToString(), CorreoElectronico.TipoDocumento_Correo.Cotizacion, mailconf.Email);
                                                CorreoElectronico mimail = new CorreoElectronico(mailconf.Email, correoelectronico,
                                                     "", "Cotización GALNELIN - " + soSucursal.Descripcion.ToUpper().Trim() + " No." + COTIZACION.NumeroCotizacion,
                                                     cuerpo, mailconf);
                                                mimail.Adjuntararchivo(Application.StartupPath + "\\" + COTIZACION.NumeroCotizacion + ".pdf");
                                                mimail.EnviarMensaje();
                                                this.Cursor = Cursors.Arrow;
                                            }
                                            catch (Exception ex)
                                            {
                                                // The cursor is restored on both the success and
                                                // failure paths. A send failure only shows an error
                                                // and does not undo the saved quote.
                                                this.Cursor = Cursors.Arrow;
                                                AlertasSistema.Error("No se pudo enviar la cotización por email! " + ex.Message);
                                            }
                                        }
                                    }
                                    // The quote number is stored and the dialog result is set
                                    // before Close, so the caller can read which quote was
                                    // created. Clear runs only when the form stays open.
                                    if (tFacturacion == Tools.TipoFacturacion.Preparar || this.tFacturacion == Tools.TipoFacturacion.Orden_de_Trabajo || esOrdenTrabajo)
                                    {
                                        this.sNumeroCotizacion = COTIZACION.NumeroCotizacion;
                                        DialogResult = System.Windows.Forms.DialogResult.OK;
                                        Close();
                                    }
                                    else
                                    {
                                        // Clearing here leaves the form ready for the next quote.
                                        // Outside work orders it can also open the loyalty lookup
                                        // and quote recovery again.
                                        this.Clear();
                                    }
                                }
                                else
                                {
                                    ptrTransaccion.Rollback();
                                    COTIZACION.Rollback();
                                    COTIZACION.Detalle.Rollback();
                                    AlertasSistema.Error("Error al crear la cotización." + "\n" + COTIZACION.Message);
                                }
                            }
                            catch (GalnelinException err)
                            {
                                ptrTransaccion.Rollback();
                                AlertasSistema.Error("Error en la operación." + "\n" + err.Message);
                            }
                        }
                    }
                    else
                    {
                        AlertasSistema.Error("Verifique los siguientes datos en la factura:" + "\n" + "1. Que no existan codigos troncales repetidos." + "\n" + "2. Que no existan cantidades en cero.");
                    }
                }
            }
            // pasar goes back to true at the end, so a cancelled seller dialog blocks only this
            // one attempt.
            pasar = true;
        }

        /// <summary>
        /// Draws the given form, not the screen, into a bitmap of the form's size and saves it as a
        /// JPEG in a printscreen folder under the user's Pictures folder. The folder is created if
        /// it is missing. The file name is the current time in the MMddyyHmmss format; H is not
        /// zero-padded, so names for hours below ten are one character shorter. The saved path is
        /// placed on the clipboard as text. Any exception ends the method without a message.
        /// </summary>
        private void tomarPrintPantalla(Form pForumulario)
        {
            try
            {
                Rectangle bounds = Screen.GetBounds(Point.Empty);
                string FechayHora = System.DateTime.Now.ToString("MMddyyHmmss");
                string file = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + @"\printscreen";
                Form formulario = pForumulario;

                if (!Directory.Exists(file))
                {
                    Directory.CreateDirectory(file);
                }
                file = file + @"\" + FechayHora + ".jpg";

                using (Bitmap bitmap = new Bitmap(formulario.Width, formulario.Height))
                {
                    formulario.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                    bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
                    Clipboard.SetText(file);
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
        #region Cotizacion
        /// <summary>
        /// Gathers the header, options and detail controls into a new Cotizacion on the given
        /// connection, with its lines from BuildCotizacionDetalle. A credit client with a non-empty
        /// account gets the VerificaSaldosVencidosCuentaCredito text in the observations. It goes
        /// alone when the options observations are empty, otherwise after them on a new line.
        /// Without such a client, the options observations are used as they are.
        /// </summary>
        Galnelin.Core.Cotizacion BuildCotizacion(ref PgSqlConnection psConnTMP)
        {
            Galnelin.Core.Cotizacion COTIZACION = new Cotizacion(ref psConnTMP);
            string cObservaciones = "";
            if (cEncabezadoFactura2.ClienteCredito != null && cEncabezadoFactura2.ClienteCredito.CuentaCredito != null && cEncabezadoFactura2.ClienteCredito.CuentaCredito != "")
            {
                if (cOpcionesFactura1.Observaciones == "" || cOpcionesFactura1.Observaciones == DBNull.Value.ToString() || cOpcionesFactura1.Observaciones == null)
                {
                    cObservaciones = VerificaSaldosVencidosCuentaCredito(cEncabezadoFactura2.ClienteCredito, ref psConnTMP);
                }
                else
                {
                    cObservaciones = cOpcionesFactura1.Observaciones + "\n" + VerificaSaldosVencidosCuentaCredito(cEncabezadoFactura2.ClienteCredito, ref psConnTMP);
                }
            }
            else
            {
                cObservaciones = cOpcionesFactura1.Observaciones;
                // The header's credit client is replaced by a clone of a freshly recovered
                // ClienteCredito, so the ClienteCredito.Clone calls below have an object to clone.
                ClienteCredito clienteCreditoGenerico = new ClienteCredito(psConnTMP);
                clienteCreditoGenerico.RecuperarRegistro("");
                cEncabezadoFactura2.ClienteCredito = clienteCreditoGenerico.Clone();
            }
            try
            {
                // When modifying, the existing NumeroCotizacion is passed and the last argument is
                // true. A new quote passes an empty number and false. Both calls take their two
                // date values from Tools.Now on the same connection and their totals from the
                // detail control.
                if (bModificar == true)
                {
                    COTIZACION.AgregarRegistro(NumeroCotizacion, soSucursal.NumSucursal, cEncabezadoFactura2.Cliente.Clone(), cEncabezadoFactura2.ClienteCredito.Clone(),
                        cEncabezadoFactura2.NombreCliente, System.Convert.ToInt32(cEncabezadoFactura2.TipoPago), this.cOpcionesFactura1.CarnetExoneracion,
                            Tools.Now(psConnTMP), Tools.Now(psConnTMP), this.cDetalleFactura1.SubTotal, this.cDetalleFactura1.Descuento, this.cDetalleFactura1.Impuesto,
                                this.cDetalleFactura1.Total, cObservaciones, cEncabezadoFactura2.Atencion, cOpcionesFactura1.CodigoVendedor, BuildCotizacionDetalle(ref psConnTMP), false,
                                    System.Convert.ToInt32(cEncabezadoFactura2.FormaPago), cEncabezadoFactura2.Telefono,
                                        cEncabezadoFactura2.Cliente.Telefono2, cEncabezadoFactura2.Cliente.Fax,
                                        cEncabezadoFactura2.Celular, cEncabezadoFactura2.CorreoElectronico, true);
                }
                else
                {
                    COTIZACION.AgregarRegistro("", soSucursal.NumSucursal, cEncabezadoFactura2.Cliente.Clone(), cEncabezadoFactura2.ClienteCredito.Clone(), cEncabezadoFactura2.NombreCliente, System.Convert.ToInt32(cEncabezadoFactura2.TipoPago), this.cOpcionesFactura1.CarnetExoneracion,
                            Tools.Now(psConnTMP), Tools.Now(psConnTMP), this.cDetalleFactura1.SubTotal, this.cDetalleFactura1.Descuento, this.cDetalleFactura1.Impuesto,
                                this.cDetalleFactura1.Total, cObservaciones, cEncabezadoFactura2.Atencion, cOpcionesFactura1.CodigoVendedor, BuildCotizacionDetalle(ref psConnTMP), false, System.Convert.ToInt32(cEncabezadoFactura2.FormaPago), cEncabezadoFactura2.Telefono, cEncabezadoFactura2.Cliente.Telefono2, cEncabezadoFactura2.Cliente.Fax, cEncabezadoFactura2.Celular, cEncabezadoFactura2.CorreoElectronico, false);
                }

                // The expert and exclusive client ids are set only when their editors hold a value
                // that is neither null nor DBNull.
                if (this.cOpcionesFactura1.txtClienteExpertoID.Value != null && this.cOpcionesFactura1.txtClienteExpertoID.Value != DBNull.Value)
                {
                    COTIZACION.Cliente_Experto_ID = System.Convert.ToInt32(this.cOpcionesFactura1.txtClienteExpertoID.Value);
                }
                if (this.cEncabezadoFactura2.txtClienteExclusivo.Value != null && this.cEncabezadoFactura2.txtClienteExclusivo.Value != DBNull.Value)
                {
                    COTIZACION.Cliente_Exclusivo_ID = System.Convert.ToInt32(this.cEncabezadoFactura2.txtClienteExclusivo.Value);
                }
                // The televentas ticket is attached only when one exists. After a full Clear
                // outside work orders it is a fresh Ticket, and after cmdNuevo_Click it is null.
                if (ticket_televentas != null)
                {
                    COTIZACION.TicketTeleventasAsociado = ticket_televentas;
                }
            }
            catch (NullReferenceException b)
            {
                // The NullReferenceException is rethrown to Cotizar, whose catch shows the message
                // and cancels the quote.
                throw b;
            }
            return COTIZACION;
        }

        /// <summary>
        /// Builds one CotizacionDetalle per row of dsCotizacion1.cotizacionesdetalle, in row order.
        /// Each product comes from the detail control's ProductosCache for the row's code. An empty
        /// detail table gives an empty collection.
        /// </summary>
        Galnelin.Core.CotizacionDetalleCollection BuildCotizacionDetalle(ref PgSqlConnection psConnTMP)
        {
            Galnelin.Core.CotizacionDetalleCollection COTIZACIONDETALLE = new CotizacionDetalleCollection(psConnTMP);

            foreach (dsCotizacion.cotizacionesdetalleRow drCOTIZACION in dsCotizacion1.cotizacionesdetalle.Rows)
            {
                Galnelin.Core.CotizacionDetalle COTIZACIONITEM = new CotizacionDetalle(psConnTMP);

                decimal lCostoProducto;
                // A row whose special product cost cannot be read or converted gets a cost of 0
                // instead of stopping the build.
                try
                {
                    lCostoProducto = Convert.ToDecimal(drCOTIZACION.costo_producto_especial);

                }
                catch (Exception)
                {
                    lCostoProducto = 0;
                }
                COTIZACIONITEM.AgregarRegistro("", soSucursal.NumSucursal,
                    cDetalleFactura1.ProductosCache.Get(drCOTIZACION.codigoproducto, true), drCOTIZACION.cantidad, drCOTIZACION.descuento, drCOTIZACION.precioventa, drCOTIZACION.descripcion, drCOTIZACION.tipoprecioacordado, drCOTIZACION.objeto_detalle_promo, lCostoProducto);

                // If the promotional flag cannot be read from the row, the item keeps whatever
                // EsProductoPromocional value AgregarRegistro left it with, and the item is still
                // added.
                try
                {
                    COTIZACIONITEM.EsProductoPromocional = drCOTIZACION.es_producto_promocional;
                }
                catch (Exception)
                {
                }

                COTIZACIONDETALLE.Add(COTIZACIONITEM);
            }

            return COTIZACIONDETALLE;
        }
        #endregion
	}
}
