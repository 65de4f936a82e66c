/*
 * Drives the televentas billing form's reactions to header, detail and options controls. Picking a
 * credit customer copies that customer's RTN, term days, loyalty card and salesperson into the
 * detail and options controls, and sets the special price list. Leaving the header pushes the
 * invoice type and payment method into the detail grid and locks both combos. A background worker
 * renders, exports, prints and emails a quotation on its own database connection. Timers make the
 * title blink while re-invoicing and poll the count of the catalog cart tied to Pro_userToken,
 * which the closing handler ends.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Galnelin.Core;
using static Galnelin.Core.Tools;
using Devart.Data.PostgreSql;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Export.Pdf.Section;
using SistemaLealtad.Catalogo;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Clases;
using Core.Lealtad.Operaciones;
using Core.Lealtad.Clases;
using Galnelin.Reportes;
using Galnelin.Core.Utilidades;
using Galnelin.Core.Credito_Corto_Plazo;
using Newtonsoft.Json;
using System.Data;
using System.Data.Common;
using Core.CalculadorPreciosExpocentro;
using Galnelin.Bodega.V2.Facturacion.DataSets;
using Galnelin.Bodega.V2.Facturacion.Forms_CCP;
using Galnelin.Bodega.V2.Facturacion.StoreProcedures_Funciones;
using Galnelin.Core.Credito_Corto_Plazo.ProcesosApi;
using DevExpress.XtraDialogs.Native;
using System.Net.NetworkInformation;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmFacturacion_Nuevo_Televendedores : System.Windows.Forms.Form
    {
        #region  Inicialización

        private void cEncabezadoFactura2_ClienteCreditoSeleccionado(Galnelin.Core.ClienteCredito pClienteCreditoSeleccionado)
        {
            // Everything in this block is skipped for the customer code equal to this literal, so
            // such an invoice keeps the previous price list, RTN, days and strCodigoCliente.
            if (cEncabezadoFactura2.CodigoCliente != "99X-99")
            {
                cDetalleFactura1.CuentaCredito = cEncabezadoFactura2.ClienteCredito.CuentaCredito;
                cOpcionesFactura1.ccClienteCredito = cEncabezadoFactura2.ClienteCredito;

                cOpcionesFactura1.rtnCliente.Text = this.cEncabezadoFactura2.ClienteCredito.Rtn;
                cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Galnelin.Core.Factura.TipoIdentificacionCliente.RTN);

                cOpcionesFactura1.txtDias.Value = this.cEncabezadoFactura2.ClienteCredito.DiasPlazo;
                cOpcionesFactura1.txtDias.Value = this.cEncabezadoFactura2.ClienteCredito.DiasPlazo;

                // Loyalty card data is loaded only when the credit record was actually recovered
                // and the detail bills at retail.
                if (cEncabezadoFactura2.ClienteCredito != null && cEncabezadoFactura2.ClienteCredito.Recuperado)
                {
                    if (cDetalleFactura1.tTipoFacturacion == TipoFacturacion.Detallista)
                    {
                        this.CargarDatos_TarjetaLealtadParaCuentaCredito(this.cEncabezadoFactura2.ClienteCredito);
                    }
                }

                // Counts the customer's rows in tipo_precio. With 0 the price list is reset to 0,
                // with 1 it is read directly, and with 2 or more the user picks one. For example,
                // a count of 3 opens the dialog, and cancelling it leaves codigotipoprecio at 0.
                int conteo = this.ConteoListasDePrecioEspecial(this.cEncabezadoFactura2.ClienteCredito.CodigoCliente);

                if (conteo > 0)
                {
                    // Inside the conteo > 0 branch this test holds only for exactly one row.
                    if (conteo <= 1)
                    {
                        // The form field and the detail control are kept equal so later pricing
                        // reads the same list.
                        this.codigotipoprecio = this.SeleccionarUnicaListaPrecio(this.cEncabezadoFactura2.ClienteCredito.CodigoCliente);
                        this.cDetalleFactura1.CodigoTipoPrecio = this.codigotipoprecio;
                    }
                    else
                    {
                        frmSeleccionarListaPreciosEspeciales frm = new frmSeleccionarListaPreciosEspeciales(this.pscConnection, this.cEncabezadoFactura2.ClienteCredito.CodigoCliente);
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            this.codigotipoprecio = Convert.ToInt32(frm.cmblista.Value);
                            this.cDetalleFactura1.CodigoTipoPrecio = Convert.ToInt32(frm.cmblista.Value);
                        }
                        else
                        {
                            this.codigotipoprecio = 0;
                            this.cDetalleFactura1.CodigoTipoPrecio = 0;
                        }
                    }
                }
                else
                {
                    this.codigotipoprecio = 0;
                    this.cDetalleFactura1.CodigoTipoPrecio = 0;
                }

                // Recorded last, after the price list is settled, and only for customers that pass
                // the check above.
                this.strCodigoCliente = this.cEncabezadoFactura2.ClienteCredito.CodigoCliente;

            }

            // The salesperson code comes from the credit record. An empty code unlocks the field
            // for manual entry, unless this is a CCP invoice, which takes Pro_CodigoVendedor
            // instead. A filled code locks the field.
            this.cOpcionesFactura1.txtCodigoVendedor.Text = this.cEncabezadoFactura2.ClienteCredito.CodigoVendedor;
            if (String.IsNullOrEmpty(this.cOpcionesFactura1.txtCodigoVendedor.Text))
            {
                if (Pro_Es_Factura_CCP)
                {
                    this.cOpcionesFactura1.txtCodigoVendedor.Value = this.Pro_CodigoVendedor;
                }
                else
                {
                    this.cOpcionesFactura1.txtCodigoVendedor.Enabled = true;
                }
            }
            else
            {
                this.cOpcionesFactura1.txtCodigoVendedor.Enabled = false;

                this.cOpcionesFactura1.txtDias.Value = this.cEncabezadoFactura2.ClienteCredito.DiasPlazo;
            }
            // CCP invoices always get the customer's term days, whichever salesperson branch ran
            // above.
            if (Pro_Es_Factura_CCP)
            {
                this.cOpcionesFactura1.txtDias.Value = this.cEncabezadoFactura2.ClienteCredito.DiasPlazo;
            }
        }

        /// <summary>
        /// Called only when ConteoListasDePrecioEspecial returned 1, so the single scalar read is
        /// the customer's only list.
        /// </summary>
        int SeleccionarUnicaListaPrecio(String pCodigoCliente)
        {
            PgSqlCommand command = new PgSqlCommand("select codigotipoprecio from public.tipo_precio where cliente = :codigo", pscConnection);
            command.Parameters.Add("codigo", PgSqlType.Char).Value = pCodigoCliente;

            return Convert.ToInt32(command.ExecuteScalar());
        }
        /// <summary>
        /// The customer code is bound as a Char parameter rather than concatenated into the SQL.
        /// The count is converted through its string form to an int.
        /// </summary>
        int ConteoListasDePrecioEspecial(String pCodigoCliente)
        {
            PgSqlCommand command = new PgSqlCommand("select count(*) as conteo from public.tipo_precio where cliente = :codigo", pscConnection);
            command.Parameters.Add("codigo", PgSqlType.Char).Value = pCodigoCliente;

            return Convert.ToInt32(command.ExecuteScalar().ToString());
        }

        private void pTop_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }
        #endregion
        #region  Cierre

        /// <summary>
        /// The token is sent to AuthorizationApi before it is cleared, because the call needs its
        /// value. Afterwards tmCountCarrito_Tick sees an empty token and shows "Extraer (0)"
        /// without querying. Errors from stopping the clock or disposing are swallowed so closing
        /// is not blocked.
        /// </summary>
        void frmFacturacion_Nuevo_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            AuthorizationApi.FinalizarToken(Pro_userToken, pscConnection);
            Pro_userToken = null;
            e.Cancel = false;
            try
            {
                this.cBarraRuterosDisponiblesCore1.Reloj.Stop();
                this.Dispose();
            }
            catch { }
        }
        #endregion

        #region  Eventos de Controles

        /// <summary>
        /// Runs when focus leaves the header. Each value is copied into the detail only when it is
        /// neither null nor DBNull, and its combo is then made read-only so it cannot change under
        /// lines already entered.
        /// </summary>
        private void cEncabezadoFactura2_Leave(object sender, System.EventArgs e)
        {
            if (this.cEncabezadoFactura2.TipoPago != null && this.cEncabezadoFactura2.TipoPago != DBNull.Value)
            {
                this.cDetalleFactura1.TipoFactura = (TiposFactura)this.cEncabezadoFactura2.TipoPago;
                this.cEncabezadoFactura2.cmbTipoPago.ReadOnly = true;
                // A payment type of 1 is the only case that offers the change-customer-name
                // button.
                if ((int)this.cEncabezadoFactura2.cmbTipoPago.Value == 1)
                {
                    this.cEncabezadoFactura2.cmdCambiarNombreCliente.Visible = true;
                }
                else
                {
                    this.cEncabezadoFactura2.cmdCambiarNombreCliente.Visible = false;
                }
            }
            else
            {
                this.cEncabezadoFactura2.cmdCambiarNombreCliente.Visible = false;
            }

            if (this.cEncabezadoFactura2.FormaPago != null && this.cEncabezadoFactura2.FormaPago != DBNull.Value)
            {
                this.cDetalleFactura1.TipoPago = (TiposPago)this.cEncabezadoFactura2.FormaPago;
                // For extra-financing cards the issuer, interest rate and month count also go to
                // the detail, which needs them to price the lines.
                if ((TiposPago)this.cEncabezadoFactura2.FormaPago == TiposPago.TarjetaExtraFinanciamiento)
                {
                    this.cDetalleFactura1.CodigoEmisorExtraF = this.cEncabezadoFactura2.CodigoEmisorExtraF;
                    this.cDetalleFactura1.TasaInteresExtraF = this.cEncabezadoFactura2.TasaInteresExtraF;
                    this.cDetalleFactura1.NumMesesExtraF = cEncabezadoFactura2.NumMeses;
                }
                this.cEncabezadoFactura2.cmbFormaPago.ReadOnly = true;
                // The change-payment-method button shows for payment type 1 or for a CCP header.
                // If the payment type is still empty, focus is sent back to its combo so it gets
                // filled.
                if (this.cEncabezadoFactura2.cmbTipoPago.Value != null && this.cEncabezadoFactura2.cmbTipoPago.Value != DBNull.Value)
                {
                    if ((int)this.cEncabezadoFactura2.cmbTipoPago.Value == 1)
                    {
                        this.cEncabezadoFactura2.cmdCambiarFormaPago.Visible = true;
                    }
                    else
                    {
                        if (cEncabezadoFactura2.Es_CCP)
                        {
                            this.cEncabezadoFactura2.cmdCambiarFormaPago.Visible = true;
                        }
                        else
                        {
                            this.cEncabezadoFactura2.cmdCambiarFormaPago.Visible = false;
                        }
                    }
                }
                else
                {
                    this.cEncabezadoFactura2.cmbTipoPago.Focus();
                }
            }
            else
            {
                this.cEncabezadoFactura2.cmdCambiarFormaPago.Visible = false;
            }
        }

        /// <summary>
        /// F7 in the detail grid runs the header's change-customer-name action without leaving the
        /// grid.
        /// </summary>
        private void cDetalleFactura1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F7)
            {
                this.cEncabezadoFactura2.cmdCambiarNombreCliente_Click(sender, e);
            }
        }

        /// <summary>
        /// After CambiarTipoFactura, editing resumes in the product code cell. It uses the active
        /// row when there is one, otherwise the grid's template add row, so the user can keep
        /// typing codes.
        /// </summary>
        private void cEncabezadoFactura2_OnCambioFormaPago()
        {
            CambiarTipoFactura();
            this.cDetalleFactura1.grdDetalle.Focus();
            if (this.cDetalleFactura1.grdDetalle.ActiveRow != null)
            {
                this.cDetalleFactura1.grdDetalle.ActiveCell = this.cDetalleFactura1.grdDetalle.ActiveRow.Cells["codigoproducto"];
                this.cDetalleFactura1.grdDetalle.PerformAction(UltraGridAction.EnterEditMode);
            }
            else
            {
                this.cDetalleFactura1.grdDetalle.ActiveCell = this.cDetalleFactura1.grdDetalle.Rows.TemplateAddRow.Cells["codigoproducto"];
                this.cDetalleFactura1.grdDetalle.PerformAction(UltraGridAction.EnterEditMode);
            }
        }
        private void cDetalleFactura1_AbrirCotizadorRapido(object sender, EventArgs e)
        {
            AbrirCotizadorRapido();
        }

        /// <summary>
        /// The form-level conteo works as a one-shot guard. On the first visibility change a retail
        /// form asks the header to assign the workshop. It is then incremented, so later show/hide
        /// changes do nothing.
        /// </summary>
        private void frmFacturacion_Nuevo_VisibleChanged(object sender, EventArgs e)
        {
            if (conteo == 0)
            {
                if (this.tFacturacion == TipoFacturacion.Detallista)
                {
                    this.cEncabezadoFactura2.AsignarTallerAFacturacion();
                }
                conteo++;
            }
        }

        #endregion

        #region  Eventos de Controles Lealtad

        private void bkgWorkExplorador1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

        }

        private void cmdPostearPuntos_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region  Lealtad

        /// <summary>
        /// The sender is the loyalty client. With no ID yet, the ID goes to both the options field
        /// and the detail. When a different client is picked, only the options field is replaced.
        /// The same ID does nothing. The summary window opens only when ticket_televentas is null.
        /// </summary>
        private void cEncabezadoFactura2_OnClienteExpertoSeleccionado(object sender, EventArgs e)
        {
            global::Core.Lealtad.Clases.ClienteLealtad ClienteLealtad_ = (global::Core.Lealtad.Clases.ClienteLealtad)sender;
            if (this.cOpcionesFactura1.txtClienteExpertoID.Value == null || this.cOpcionesFactura1.txtClienteExpertoID.Value == System.DBNull.Value)
            {
                this.cOpcionesFactura1.txtClienteExpertoID.Value = ClienteLealtad_.ClienteID;
                this.cDetalleFactura1.ClienteExperto = ClienteLealtad_.ClienteID;
                if (ticket_televentas == null)
                {
                    frmResumenDatosClienteLealtad frm = new frmResumenDatosClienteLealtad(this.pscConnection, ClienteLealtad_, this.soSucursal.NumSucursal);
                    frm.Show();
                }
            }
            else if (Convert.ToInt32(this.cOpcionesFactura1.txtClienteExpertoID.Value) != ClienteLealtad_.ClienteID)
            {
                this.cOpcionesFactura1.txtClienteExpertoID.Value = ClienteLealtad_.ClienteID;
                if (ticket_televentas == null)
                {
                    frmResumenDatosClienteLealtad frm = new frmResumenDatosClienteLealtad(this.pscConnection, ClienteLealtad_, this.soSucursal.NumSucursal);
                    frm.Show();
                }
            }
        }

        private void cEncabezadoFactura2_OnTallerClienteLealtadSeleccionado(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(global::Core.Lealtad.Clases.TallerClienteExperto))
            {
            }
            else if (sender.GetType() == typeof(Galnelin.Core.Televentas.Ticket))
            {
                Galnelin.Core.Televentas.Ticket TallerClienteExperto_ = (Galnelin.Core.Televentas.Ticket)sender;
                if (TallerClienteExperto_.ClienteNoRegistrado)
                {
                }
            }
        }

        #endregion

        #region  Hilos

        /// <summary>
        /// Uses its own connection built from the form's connection string, with the password
        /// copied separately. e.Argument must be a Galnelin.Core.Cotizacion. For work orders only
        /// the printer configuration is read.
        /// </summary>
        private void backgroundWorker1_DoWork(object cCotizacion, DoWorkEventArgs e)
        {
            String sCorreo = this.cEncabezadoFactura2.CorreoElectronico;
            // A separate connection is opened from the form's connection string so the worker does
            // not share pscConnection. The password is set explicitly from the form connection.
            PgSqlConnection psConnection = new PgSqlConnection(pscConnection.ConnectionString);
            psConnection.Password = this.pscConnection.Password;
            psConnection.Open();
            Galnelin.Core.Televentas.ConfiguracionImpresorasPorSucursal configuracionImpresorasPorSucursal = new Galnelin.Core.Televentas.ConfiguracionImpresorasPorSucursal(psConnection);
            // Loaded for the current branch. Its Recuperado flag decides the print printer further
            // down.
            configuracionImpresorasPorSucursal.RecuperarRegistro(this.soSucursal.NumSucursal);

            if (!this.esOrdenTrabajo)
            {
                // The report is built for the quotation number carried in e.Argument. Copies and
                // printer come from the app settings numero_copias_cotizaciones and
                // impresora_cotizaciones, and Run renders the document before it is printed or
                // exported.
                rptCotizacion rCotizacion = new rptCotizacion(psConnection, ((Galnelin.Core.Cotizacion)e.Argument).NumeroCotizacion, this.soSucursal.NumSucursal);
                rCotizacion.PageSettings.DefaultPaperSize = true;
                rCotizacion.Document.Printer.PrinterSettings.Copies = Convert.ToInt16(System.Configuration.ConfigurationSettings.AppSettings["numero_copias_cotizaciones"]); //Para definir el número de copias a imprimir
                rCotizacion.Document.Printer.PrinterName = System.Configuration.ConfigurationSettings.AppSettings["impresora_cotizaciones"]; //Definir impresora
                rCotizacion.Run();

                if (((Galnelin.Core.Cotizacion)e.Argument).ImprimirReporteCotizacion == DialogResult.Yes)
                {
                    try
                    {
                        // The branch's laser printer wins when its configuration was found.
                        // Otherwise, or on any exception, the impresora_cotizaciones setting is
                        // used.
                        if (configuracionImpresorasPorSucursal.Recuperado)
                        {
                            rCotizacion.Document.Printer.PrinterName = configuracionImpresorasPorSucursal.ImpresoraLaser;
                        }
                        else
                        {
                            rCotizacion.Document.Printer.PrinterName = System.Configuration.ConfigurationSettings.AppSettings["impresora_cotizaciones"];
                        }
                    }
                    catch (System.Exception)
                    {
                        rCotizacion.Document.Printer.PrinterName = System.Configuration.ConfigurationSettings.AppSettings["impresora_cotizaciones"];
                    }

                    GrapeCity.ActiveReports.PrintExtension.Print(rCotizacion.Document, false, false, true);
                }

                PdfExport ExportarPDF = new PdfExport();
                // The PDF goes to the application folder and is named by the quotation number. For
                // example, quotation 1520 is written as StartupPath\1520.pdf.
                string ruta_de_archivo = System.Windows.Forms.Application.StartupPath + @"\" + ((Galnelin.Core.Cotizacion)e.Argument).NumeroCotizacion + ".pdf";
                ExportarPDF.Export(rCotizacion.Document, ruta_de_archivo);

                //copiar en el portapapeles pdf de la cotizacion para poderlo pegar
                Thread thread = new Thread(
                    delegate ()
                    {
                        try
                        {
                            System.Windows.Forms.Clipboard.SetText(ruta_de_archivo);
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                );
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();

                //enviar el pdf por email
                if (sCorreo != "" && sCorreo != null)
                {
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        // The salesperson's name goes into the body, and the branch's outgoing
                        // mail configuration supplies the sender address and settings.
                        Galnelin.Core.Vendedor cVendedor = new Galnelin.Core.Vendedor(ref psConnection);
                        cVendedor.RecuperarRegistro(((Galnelin.Core.Cotizacion)e.Argument).CodigoVendedor.Trim());
                        MailUserConfiguration _mailUserConfiguration = new MailUserConfiguration(ref psConnection);
                        _mailUserConfiguration.Recuperar(_mailUserConfiguration.ObtenerCorreoSalida(this.soSucursal.NumSucursal));

                        string body = CorreoElectronico.GetMailBodyV2(ref psConnection, ((Galnelin.Core.Cotizacion)e.Argument).NombreCliente.ToUpper(), cVendedor.Nombre.ToUpper(), soSucursal.Descripcion, Galnelin.Core.CorreoElectronico.TipoDocumento_Correo.Cotizacion, _mailUserConfiguration.Email);
                        // The subject is the fixed prefix, the branch description in upper case
                        // and the quotation number. For example, branch "Centro" and quotation
                        // 1520 give "Cotización GALNELIN - CENTRO No.1520". The PDF from above is
                        // attached.
                        Galnelin.Core.CorreoElectronico cCorreoElectronico = new Galnelin.Core.CorreoElectronico(_mailUserConfiguration.Email, sCorreo, "", "Cotización GALNELIN - " + this.soSucursal.Descripcion.ToUpper().Trim() + " No." + ((Galnelin.Core.Cotizacion)e.Argument).NumeroCotizacion, body, _mailUserConfiguration);
                        cCorreoElectronico.Adjuntararchivo(ruta_de_archivo);
                        cCorreoElectronico.EnviarMensaje();
                        this.Cursor = Cursors.Arrow;
                    }
                    catch (System.Exception ex)
                    {
                        // The cursor is restored before the alert so the message is not shown
                        // under a wait cursor.
                        this.Cursor = Cursors.Arrow;
                        AlertasSistema.Error("No se pudo enviar la cotización por email! " + ex.Message);
                    }
                }
            }

            // Closes the worker's own connection. For work orders it was opened only to read the
            // printer configuration.
            psConnection.Close();
        }
        #endregion

        private void ultraDockManager1_BeforeDockChange(object sender, Infragistics.Win.UltraWinDock.BeforeDockChangeEventArgs e)
        {

        }

        /// <summary>
        /// While EsRefacturacion is true, each tick flips the title's second background color. From
        /// Normal it paints blue and moves to Refacturacion, and the next tick paints green and
        /// moves back, so the title blinks blue and green.
        /// </summary>
        private void Timer_lblTitulo_Tick(object sender, EventArgs e)
        {
            if (EsRefacturacion)
            {
                switch (LabelRefacturacionEstado)
                {
                    case EstadoLabelRefacturacion.Normal:

                        this.lblTitulo.Appearance.BackColor2 = System.Drawing.Color.Blue;
                        this.LabelRefacturacionEstado = EstadoLabelRefacturacion.Refacturacion;
                        break;
                    case EstadoLabelRefacturacion.Refacturacion:
                        this.lblTitulo.Appearance.BackColor2 = System.Drawing.Color.Green;
                        this.LabelRefacturacionEstado = EstadoLabelRefacturacion.Normal;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Holds which color the next tick of Timer_lblTitulo_Tick paints.
        /// </summary>
        private enum EstadoLabelRefacturacion
        {
            Normal = 0,
            Refacturacion = 1
        }
        /// <summary>
        /// Shows the credit details popup and fills it with the CCP balances of Pro_CodigoVendedor
        /// over the form's connection.
        /// </summary>
        private void lblNombreVendedor_Click(object sender, EventArgs e)
        {
            popupDetallesCredito.ShowPopup();
            ctl_contenedor_visualizacion_saldos_ccp1.ConstruirControl(pscConnection, Pro_CodigoVendedor);
        }

        /// <summary>
        /// Without a token the label shows zero without touching the database. Otherwise the shared
        /// connection is reopened if needed and ft_proc_get_count_carrito is asked for the cart
        /// size, so a result of 3 shows "Extraer (3)". Query errors leave the previous text.
        /// </summary>
        private void tmCountCarrito_Tick(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(Pro_userToken))
            {
                this.lblExtraerCarrito.Text = "Extraer (0)";
                return;
            }
            if (pscConnection.State != ConnectionState.Open)
            {
                pscConnection.Open();
            }
            PgSqlCommand pgSqlCommand = new PgSqlCommand(@"SELECT * FROM api_catalogo.ft_proc_get_count_carrito(:p_token);", pscConnection);
            pgSqlCommand.Parameters.Add("p_token", PgSqlType.VarChar).Value = Pro_userToken;
            try
            {
                this.lblExtraerCarrito.Text = String.Format("Extraer ({0})", pgSqlCommand.ExecuteScalar().ToString());
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Clicking the logo moves the cart tied to Pro_userToken into the detail grid, the same
        /// token whose count tmCountCarrito_Tick shows.
        /// </summary>
        private void imgLogo_Click(object sender, EventArgs e)
        {
            cDetalleFactura1.ExtraerCarrito(this.Pro_userToken);
        }
    }
}
