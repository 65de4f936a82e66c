/*
 * Shows a small top-most dialog that reads a loyalty card, either from a USB magnetic-stripe
 * reader control or typed into a masked field in keyboard mode, and checks that the card belongs
 * to an active client of the requested loyalty type. Card data from either source lands in
 * txtNumeroTarjeta, and ValidarTarjeta strips it to digits, parses it as an int and looks up the
 * card record through the shared connection. On a match it stores the client ID and card record in
 * public fields and sets DialogResult to OK, which the caller reads afterwards. Each failure runs
 * a background worker that flashes a message for about three seconds. For exclusive clients, a
 * branch setting can allow Enter on an empty field to apply the branch's linked client without a
 * card.
 */
using System;
using Infragistics.Win.UltraWinEditors;
using Core.Lealtad.Clases;
using System.Windows.Forms;

using AxctlUSBHID;
using System.Threading;

using System.Drawing;
using Core.Clases;
using Core.Clases.CajaDialogo;
using System.ComponentModel;
using Galnelin.Core;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public class frmDeslizarTarjeta : Form
    {

        /// <summary>
        /// Database connection supplied by the caller and reused for the branch lookup and every
        /// card lookup.
        /// </summary>
        Devart.Data.PostgreSql.PgSqlConnection psConnection;
        /// <summary>
        /// Loyalty type the card must match; it also selects the title text and which type label is
        /// shown.
        /// </summary>
        ClienteLealtad.TipoCliente_Lealtad iTipoCliente;
        /// <summary>
        /// True when cards are typed instead of read from the USB control; it decides in Load and
        /// FormClosing whether the reader port is opened and closed.
        /// </summary>
        bool Lector_En_Modo_Teclado = false;

        /// <summary>
        /// Set only for exclusive clients, so the Enter shortcut reads it only after checking the
        /// type.
        /// </summary>
        Galnelin.Core.Sucursal soSucursal;

        /// <summary>
        /// Stays -1 until a card matches or the no-card shortcut is confirmed.
        /// </summary>
        public int ClienteID_Encontrado = -1;

        /// <summary>
        /// Left null by the no-card shortcut, which sets only ClienteID_Encontrado.
        /// </summary>
        public SistemaLealtad.Clases.LectorTarjetasClientesLealtad Cliente_Lealtad_Encontrado;

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNumeroTarjeta;
        private Infragistics.Win.Misc.UltraLabel lblTitulo;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCodigoCliente;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombreCliente;
        private Infragistics.Win.Misc.UltraButton cmdCancelar;
        private System.Windows.Forms.Timer timerColorTexto;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private Infragistics.Win.Misc.UltraLabel lblClienteExclusivo;
        private Infragistics.Win.Misc.UltraLabel lblClienteExperto;
        private AxctlUSBHID.AxUSBHID axUSBHID1;
        private System.ComponentModel.BackgroundWorker bgwErrorLectura;
        private Infragistics.Win.Misc.UltraLabel lblError;

        /// <summary>
        /// A failure in InitializeComponent is caught, so the form is still built and falls back to
        /// keyboard mode.
        /// </summary>
        public frmDeslizarTarjeta(Devart.Data.PostgreSql.PgSqlConnection pConnection, ClienteLealtad.TipoCliente_Lealtad pTipoCliente)
        {

            bool InitializeComponentCargada = false;
            try
            {
                InitializeComponent();
                InitializeComponentCargada = true;
            }
            catch (Exception)
            {
                CajaDialogo.Warning("No se cargo la libreria del Lector de Huella. Favor instalar Magtek SDK.");
            }

            // Turns off the WinForms cross-thread check so bgwErrorLectura_DoWork can change
            // lblError from its worker thread without that check throwing.
            Control.CheckForIllegalCrossThreadCalls = false;
            // Boolean.Parse accepts only "true" or "false" in any letter case and throws
            // FormatException for any other non-empty value.
            string str_LectorTarjetasModoTeclado = System.Configuration.ConfigurationSettings.AppSettings.Get("LectorTarjetasModoTeclado");
            if (str_LectorTarjetasModoTeclado != "" && str_LectorTarjetasModoTeclado != null)
            {
                // The field becomes editable when the setting is true or when InitializeComponent
                // threw. The flag takes the setting's value here.
                if (Boolean.Parse(str_LectorTarjetasModoTeclado) || !InitializeComponentCargada)
                {
                    Lector_En_Modo_Teclado = Boolean.Parse(str_LectorTarjetasModoTeclado);
                    txtNumeroTarjeta.ReadOnly = false;
                }
            }
            // Keyboard mode results from either source: with the setting "false" and a working
            // InitializeComponent it stays false and the reader is used; a failed
            // InitializeComponent forces it true even when the setting is absent.
            Lector_En_Modo_Teclado = Lector_En_Modo_Teclado || !InitializeComponentCargada;
            // Masks the card digits in both modes.
            txtNumeroTarjeta.PasswordChar = '*';

            psConnection = pConnection;
            iTipoCliente = pTipoCliente;
            switch (pTipoCliente)
            {
                case ClienteLealtad.TipoCliente_Lealtad.ClienteExclusivo:
                    this.Text = this.Text + " - Cliente Exclusivo.";


                    string sucursal = System.Configuration.ConfigurationSettings.AppSettings.Get("sucursal");

                    // Loads the branch named by the "sucursal" setting to learn whether card-less
                    // discounts are allowed and which client ID is linked to the branch.
                    soSucursal = new Galnelin.Core.Sucursal(psConnection);
                    soSucursal.RecuperarRegistro(sucursal);

                    if (soSucursal.habilitar_descuentos_sin_tarjeta_lealtad)
                    {
                        this.Text = "EXCLUSIVO - PRESIONE TECLA ENTER PARA ACTIVAR DESCUENTOS SIN TARJETA";
                        lblError.Text = "PRESIONE TECLA ENTER PARA ACTIVAR DESCUENTOS SIN TARJETA";
                    }

                    lblClienteExclusivo.Visible = true;
                    break;

                case ClienteLealtad.TipoCliente_Lealtad.ClienteExperto:
                    this.Text = this.Text + " - Cliente Experto.";
                    lblClienteExperto.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Alternates the title between red and black on each tick, 1000 ms apart as set in
        /// InitializeComponent.
        /// </summary>
        private void timerColorTexto_Tick(object sender, EventArgs e)
        {
            Color[] cColores = { Color.Red, Color.Black };
            if (lblTitulo.Appearance.ForeColor == Color.Red)
            {
                lblTitulo.Appearance.ForeColor = Color.Black;
            }
            else
            {
                lblTitulo.Appearance.ForeColor = Color.Red;
            }
        }

        private void cmdCancelar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdAceptar_Click(object sender, EventArgs e)
        {

        }

        private void txtNumeroTarjeta_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// KeyDown fires even while the field is read-only, so Enter and Escape work in reader mode
        /// too.
        /// </summary>
        private void txtNumeroTarjeta_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:

                    // An empty field never reaches ValidarTarjeta; the method returns here whether
                    // or not the shortcut is taken.
                    if (this.txtNumeroTarjeta.Text == "")
                    {
                        if (iTipoCliente == ClienteLealtad.TipoCliente_Lealtad.ClienteExclusivo)
                        {
                            if (soSucursal.habilitar_descuentos_sin_tarjeta_lealtad)
                            {
                                if (CajaDialogo.Question("¿Confirme si desea activar los descuentos sin pasar el plastico?") == DialogResult.Yes)
                                {
                                    ClienteID_Encontrado = soSucursal.cliente_lealtad_id_vinculado_a_la_sucursal;
                                    // When the form is shown with ShowDialog, setting DialogResult
                                    // closes it and hands that result back to the caller.
                                    this.DialogResult = DialogResult.OK;
                                }
                            }
                        }
                        return;
                    }

                    ValidarTarjeta();
                    break;
                case Keys.Escape:
                    // Closing a modal dialog this way leaves the caller with DialogResult.Cancel.
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Every path ends by clearing and refocusing the field, even after a match, so the next
        /// swipe starts empty.
        /// </summary>
        private bool ValidarTarjeta()
        {
            errorProvider1.Clear();

            // The field holds DBNull after each reset, so a check with no input does nothing
            // before the reset.
            if (((object)this.txtNumeroTarjeta.Value != System.DBNull.Value) &&
                ((object)this.txtNumeroTarjeta.Value != null))
            {
                SistemaLealtad.Clases.LectorTarjetasClientesLealtad Codigo = new SistemaLealtad.Clases.LectorTarjetasClientesLealtad(psConnection);

                string str_Codigo_Lealtad = this.txtNumeroTarjeta.Value.ToString().Trim();

                // Track sentinels and other non-digit characters from the reader are dropped, e.g.
                // ";1234?" becomes "1234".
                str_Codigo_Lealtad = QuitarCaracterEspeciales(str_Codigo_Lealtad);

                if (str_Codigo_Lealtad != "")
                {
                    // Only digits reach this call. A number above int.MaxValue (2,147,483,647),
                    // for example an 11-digit card number, is no card and is not found.
                    int iNumeroTarjeta;
                    if (int.TryParse(str_Codigo_Lealtad, out iNumeroTarjeta))
                        Codigo.RecuperarRegistro(iNumeroTarjeta);
                    if (Codigo.Recuperado)
                    {
                        if (Codigo.Cliente_Lealtad_Asociado.Cliente_Activo)
                        {

                            // A card of the other loyalty type is rejected even when its client is
                            // active.
                            if (Codigo.Cliente_Lealtad_Asociado.Tipo_Cliente == iTipoCliente)
                            {
                                ClienteID_Encontrado = Codigo.Cliente_Lealtad_Asociado.ClienteID;
                                (this.txtCodigoCliente.Value) = Codigo.Cliente_Lealtad_Asociado.ClienteID;
                                (this.txtNombreCliente.Value) =
                                   Codigo.Cliente_Lealtad_Asociado.Nombres + " " +
                                   Codigo.Cliente_Lealtad_Asociado.Apellido1 + " " +
                                   Codigo.Cliente_Lealtad_Asociado.Apellido2;
                                Cliente_Lealtad_Encontrado = Codigo;
                                this.DialogResult = DialogResult.OK;

                            }
                            else
                            {
                                // Stays empty for a type not listed below, so the message then
                                // shows a blank type.
                                string sTipoCliente = "";
                                switch (Codigo.Cliente_Lealtad_Asociado.Tipo_Cliente)
                                {
                                    case ClienteLealtad.TipoCliente_Lealtad.ClienteExclusivo:
                                        sTipoCliente = "Cliente Exclusivo";
                                        break;
                                    case ClienteLealtad.TipoCliente_Lealtad.ClienteExperto:
                                        sTipoCliente = "Cliente Experto";
                                        break;
                                }

                                string strMensajeEncontraro = "Cliente Encontrado: " + Codigo.Cliente_Lealtad_Asociado.Nombres + " " + Codigo.Cliente_Lealtad_Asociado.Apellido1 +
                                            " , Tipo: " + sTipoCliente;

                                switch (iTipoCliente)
                                {

                                    case ClienteLealtad.TipoCliente_Lealtad.ClienteExclusivo:
                                        errorProvider1.SetError(txtNumeroTarjeta, "Debe pasar una tarjeta de cliente exclusivo." + strMensajeEncontraro);
                                        // RunWorkerAsync throws InvalidOperationException while
                                        // the worker is busy, so a message raised during a running
                                        // flash is dropped.
                                        if (!bgwErrorLectura.IsBusy)
                                        {
                                            bgwErrorLectura.RunWorkerAsync("Debe pasar una tarjeta de cliente exclusivo.");
                                        }
                                        break;
                                    case ClienteLealtad.TipoCliente_Lealtad.ClienteExperto:
                                        errorProvider1.SetError(txtNumeroTarjeta, "Debe pasar una tarjeta de cliente experto." + strMensajeEncontraro);
                                        if (!bgwErrorLectura.IsBusy)
                                        {
                                            bgwErrorLectura.RunWorkerAsync("Debe pasar una tarjeta de cliente experto.");
                                        }
                                        break;
                                }

                            }
                        }
                        else
                        {
                            if (!bgwErrorLectura.IsBusy)
                            {
                                bgwErrorLectura.RunWorkerAsync("¡El cliente fue recuperado pero esta inhabilitado!\n" +
                                                Codigo.Cliente_Lealtad_Asociado.Nombres + " " +
                                                Codigo.Cliente_Lealtad_Asociado.Apellido1);
                            }

                        }
                    }
                    else
                    {
                        if (!bgwErrorLectura.IsBusy)
                        {
                            bgwErrorLectura.RunWorkerAsync("No pudo ser recuperado el cliente de la tarjeta.");
                        }
                    }
                }
            }

            this.txtNumeroTarjeta.Value = DBNull.Value;
            this.txtNumeroTarjeta.SelectAll();
            this.txtNumeroTarjeta.Focus();
            return false;
        }

        /// <summary>
        /// Keeps only ASCII digits 0 through 9 in their original order; an input with no digits
        /// gives an empty string.
        /// </summary>
        private string QuitarCaracterEspeciales(string p)
        {
            string strNewCadena = "";
            foreach (char oneChar in p)
            {
                switch (oneChar)
                {
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        strNewCadena = strNewCadena + oneChar;
                        break;

                }
            }
            return strNewCadena;
        }

        private void frmDeslizarTarjeta_Load(object sender, EventArgs e)
        {
            // The reader port and its events are set up only outside keyboard mode; otherwise the
            // field is made editable so it can be typed into.
            if (!Lector_En_Modo_Teclado)
            {
                axUSBHID1.PortOpen = true;
                axUSBHID1.CardDataError += new System.EventHandler(this.axUSBHID1_CardDataError);
                axUSBHID1.CardDataChanged += new System.EventHandler(this.axUSBHID1_CardDataChanged);
            }
            else
            {
                this.txtNumeroTarjeta.ReadOnly = false;
            }
        }

        /// <summary>
        /// Replaces the field's content with the data from the reader, then validates at once
        /// without waiting for Enter.
        /// </summary>
        private void axUSBHID1_CardDataChanged(object sender, System.EventArgs e)
        {
            this.txtNumeroTarjeta.Value = DBNull.Value;
            this.txtNumeroTarjeta.Value = axUSBHID1.CardData;
            ValidarTarjeta();
        }

        /// <summary>
        /// Raised by the reader control on a bad read; the error icon and the flashing message both
        /// ask for a retry.
        /// </summary>
        private void axUSBHID1_CardDataError(object sender, System.EventArgs e)
        {
            errorProvider1.Clear();
            errorProvider1.SetError(txtNumeroTarjeta, "Error al leer la tarjeta, vuelva a intentarlo.");

            if (!bgwErrorLectura.IsBusy)
            {
                bgwErrorLectura.RunWorkerAsync("Error al leer la tarjeta, vuelva a intentarlo.");
            }
        }

        /// <summary>
        /// Releases the reader port on close, but only if this form opened it.
        /// </summary>
        private void frmDeslizarTarjeta_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Lector_En_Modo_Teclado)
            {
                if (axUSBHID1.PortOpen == true)
                {
                    axUSBHID1.PortOpen = false;
                }
            }
        }

        /// <summary>
        /// Flashes for 10 steps of 300 ms, about 3 seconds: even steps show white on red and odd
        /// steps red on white. lblError has the same bounds as the type labels and was added to
        /// Controls first, so it sits in front of them while visible.
        /// </summary>
        private void bgwErrorLectura_DoWork(object sender, DoWorkEventArgs e)
        {
            lblError.Visible = true;
            lblError.Text = e.Argument.ToString();
            for (int i = 0; i < 10; i++)
            {
                if (i % 2 == 0)
                {
                    lblError.Appearance.BackColor = Color.Red;
                    lblError.Appearance.ForeColor = Color.White;
                }
                else
                {
                    lblError.Appearance.BackColor = Color.White;
                    lblError.Appearance.ForeColor = Color.Red;
                }
                System.Threading.Thread.Sleep(300);
            }
            lblError.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout; the card field starts read-only so that in reader mode it only
        /// receives data from the reader control, whose saved state comes from the form's
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDeslizarTarjeta));
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.txtNumeroTarjeta = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblTitulo = new Infragistics.Win.Misc.UltraLabel();
            this.txtCodigoCliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtNombreCliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
            this.timerColorTexto = new System.Windows.Forms.Timer(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblClienteExclusivo = new Infragistics.Win.Misc.UltraLabel();
            this.lblClienteExperto = new Infragistics.Win.Misc.UltraLabel();
            this.axUSBHID1 = new AxctlUSBHID.AxUSBHID();
            this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.bgwErrorLectura = new System.ComponentModel.BackgroundWorker();
            this.lblError = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumeroTarjeta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axUSBHID1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtNumeroTarjeta
            // 
            this.txtNumeroTarjeta.Location = new System.Drawing.Point(102, 30);
            this.txtNumeroTarjeta.Name = "txtNumeroTarjeta";
            this.txtNumeroTarjeta.PasswordChar = '*';
            this.txtNumeroTarjeta.ReadOnly = true;
            this.txtNumeroTarjeta.Size = new System.Drawing.Size(411, 21);
            this.txtNumeroTarjeta.TabIndex = 0;
            this.txtNumeroTarjeta.ValueChanged += new System.EventHandler(this.txtNumeroTarjeta_ValueChanged);
            this.txtNumeroTarjeta.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroTarjeta_KeyDown);
            // 
            // lblTitulo
            // 
            appearance1.FontData.BoldAsString = "True";
            appearance1.FontData.SizeInPoints = 12F;
            appearance1.ForeColor = System.Drawing.Color.Red;
            this.lblTitulo.Appearance = appearance1;
            this.lblTitulo.Location = new System.Drawing.Point(102, 7);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(411, 23);
            this.lblTitulo.TabIndex = 2;
            this.lblTitulo.Text = "Por favor deslice la tarjeta por el Lector magnetico...";
            // 
            // txtCodigoCliente
            // 
            appearance2.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtCodigoCliente.Appearance = appearance2;
            this.txtCodigoCliente.Enabled = false;
            this.txtCodigoCliente.Location = new System.Drawing.Point(316, 5);
            this.txtCodigoCliente.Name = "txtCodigoCliente";
            this.txtCodigoCliente.ReadOnly = true;
            this.txtCodigoCliente.Size = new System.Drawing.Size(57, 21);
            this.txtCodigoCliente.TabIndex = 1;
            this.txtCodigoCliente.Visible = false;
            // 
            // txtNombreCliente
            // 
            appearance3.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtNombreCliente.Appearance = appearance3;
            this.txtNombreCliente.Enabled = false;
            this.txtNombreCliente.Location = new System.Drawing.Point(379, 5);
            this.txtNombreCliente.Name = "txtNombreCliente";
            this.txtNombreCliente.ReadOnly = true;
            this.txtNombreCliente.Size = new System.Drawing.Size(107, 21);
            this.txtNombreCliente.TabIndex = 2;
            this.txtNombreCliente.Visible = false;
            // 
            // cmdCancelar
            // 
            appearance4.Image = Resource1.cancel;
            this.cmdCancelar.Appearance = appearance4;
            this.cmdCancelar.Location = new System.Drawing.Point(519, 30);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new System.Drawing.Size(83, 64);
            this.cmdCancelar.TabIndex = 4;
            this.cmdCancelar.Text = "Cancelar [ ESC ]";
            this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
            // 
            // timerColorTexto
            // 
            this.timerColorTexto.Interval = 1000;
            this.timerColorTexto.Tick += new System.EventHandler(this.timerColorTexto_Tick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // lblClienteExclusivo
            // 
            appearance5.BackColor = System.Drawing.Color.Blue;
            appearance5.FontData.BoldAsString = "True";
            appearance5.FontData.SizeInPoints = 12F;
            appearance5.ForeColor = System.Drawing.Color.White;
            appearance5.TextHAlignAsString = "Center";
            appearance5.TextVAlignAsString = "Middle";
            this.lblClienteExclusivo.Appearance = appearance5;
            this.lblClienteExclusivo.Location = new System.Drawing.Point(102, 54);
            this.lblClienteExclusivo.Name = "lblClienteExclusivo";
            this.lblClienteExclusivo.Size = new System.Drawing.Size(411, 40);
            this.lblClienteExclusivo.TabIndex = 8;
            this.lblClienteExclusivo.Text = "Cliente Exclusivo";
            this.lblClienteExclusivo.Visible = false;
            // 
            // lblClienteExperto
            // 
            appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            appearance6.FontData.BoldAsString = "True";
            appearance6.FontData.SizeInPoints = 12F;
            appearance6.ForeColor = System.Drawing.Color.White;
            appearance6.TextHAlignAsString = "Center";
            appearance6.TextVAlignAsString = "Middle";
            this.lblClienteExperto.Appearance = appearance6;
            this.lblClienteExperto.Location = new System.Drawing.Point(102, 54);
            this.lblClienteExperto.Name = "lblClienteExperto";
            this.lblClienteExperto.Size = new System.Drawing.Size(411, 40);
            this.lblClienteExperto.TabIndex = 9;
            this.lblClienteExperto.Text = "Cliente Experto";
            this.lblClienteExperto.Visible = false;
            // 
            // axUSBHID1
            // 
            this.axUSBHID1.Enabled = true;
            this.axUSBHID1.Location = new System.Drawing.Point(38, 242);
            this.axUSBHID1.Name = "axUSBHID1";
            this.axUSBHID1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axUSBHID1.OcxState")));
            this.axUSBHID1.Size = new System.Drawing.Size(56, 54);
            this.axUSBHID1.TabIndex = 84;
            // 
            // ultraPictureBox1
            // 
            appearance7.BackColor = System.Drawing.Color.White;
            this.ultraPictureBox1.Appearance = appearance7;
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox1.BorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.ultraPictureBox1.Image = resources.GetObject("ultraPictureBox1.Image");
            this.ultraPictureBox1.Location = new System.Drawing.Point(6, 7);
            this.ultraPictureBox1.Name = "ultraPictureBox1";
            this.ultraPictureBox1.Size = new System.Drawing.Size(90, 87);
            this.ultraPictureBox1.TabIndex = 0;
            // 
            // bgwErrorLectura
            // 
            this.bgwErrorLectura.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwErrorLectura_DoWork);
            // 
            // lblError
            // 
            appearance8.FontData.BoldAsString = "True";
            appearance8.FontData.SizeInPoints = 12F;
            appearance8.TextHAlignAsString = "Center";
            appearance8.TextVAlignAsString = "Middle";
            this.lblError.Appearance = appearance8;
            this.lblError.Location = new System.Drawing.Point(102, 54);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(411, 40);
            this.lblError.TabIndex = 85;
            this.lblError.Text = "Mensaje con error";
            this.lblError.Visible = false;
            // 
            // frmDeslizarTarjeta
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(607, 101);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.axUSBHID1);
            this.Controls.Add(this.lblClienteExperto);
            this.Controls.Add(this.lblClienteExclusivo);
            this.Controls.Add(this.cmdCancelar);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.txtNumeroTarjeta);
            this.Controls.Add(this.ultraPictureBox1);
            this.Controls.Add(this.txtNombreCliente);
            this.Controls.Add(this.txtCodigoCliente);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDeslizarTarjeta";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pase la tarjeta de cliente";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDeslizarTarjeta_FormClosing);
            this.Load += new System.EventHandler(this.frmDeslizarTarjeta_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtNumeroTarjeta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axUSBHID1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
