/*
 * Invoice header for phone sales: it collects the customer (name, credit account, phone, mobile,
 * e-mail, attention contact) and the payment form and type, and reports to the host through events
 * when editing ends, a function key is pressed, a credit customer is chosen or the payment form
 * changes. Enter keys walk focus through a fixed field order that ends in
 * ClienteEditadoCompletamente, which locks fields and raises FinEdicion. Customer data arrives
 * from the name lookup on validation, a saved quotation, a credit account, a ticket or a loyalty
 * customer, each writing the same editors and locking them by credit or cash rules. The public
 * flags bTeclaF8Presionada and bTeclaF12Presionada work as a shared switch: while either is true
 * the Validating handlers and cmbTipoPago_ValueChanged do nothing, so LimpiarControl and
 * RecuperarCotizacion raise F8 around their bulk writes.
 */
namespace Galnelin.Bodega.V2.Facturacion.Components
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Galnelin.Core;
    using Galnelin.Core.Televentas;
    public partial class cEncabezadoFactura_Televendedores : UserControl
    {
        /// <summary>
        /// Handler shapes for the control's events; TeclaPresionada_ hands over the raw
        /// KeyEventArgs and ClienteCreditoSeleccionado_ the credit customer just loaded.
        /// </summary>
        public delegate void CambioFormaPago();
        public delegate void EdicionFinalizada();
        public delegate void TeclaPresionada_(KeyEventArgs Tecla);
        public delegate void ClienteCreditoSeleccionado_(Galnelin.Core.ClienteCredito pClienteCreditoSeleccionado);

        #region Declaracion de Propiedades
        /// <summary>
        /// Backs the TipoFacturacion property, whose setter can also remove an item from the
        /// payment-form list.
        /// </summary>
        private Galnelin.Core.Tools.TipoFacturacion tfTipoFacturacion;
        /// <summary>
        /// Chooses where focus lands when the control is entered: the name box while false, the
        /// phone box once an exclusive loyalty customer has been loaded.
        /// </summary>
        private bool bClienteSeleccionado = false;
        /// <summary>
        /// Connection given to every Cliente, ClienteCredito, ticket and loyalty object built here
        /// and to the lookup dialogs; the name lookup passes it by ref to CargarConexion, which may
        /// replace it.
        /// </summary>
        private Devart.Data.PostgreSql.PgSqlConnection psConnection;
        private string sSucursal;
        /// <summary>
        /// Last loaded credit account and general customer; LimpiarControl and the cash fallback
        /// replace them with new empty instances bound to psConnection instead of setting them to
        /// null.
        /// </summary>
        private Galnelin.Core.ClienteCredito clientecredito;
        private Galnelin.Core.Cliente cliente;
        private string sUser;
        /// <summary>
        /// Public key flags. F8 or F12 being true makes the Validating handlers and
        /// cmbTipoPago_ValueChanged skip all their work; F5 and F9 are only recorded.
        /// LimpiarControl resets all four to false.
        /// </summary>
        public bool bTeclaF5Presionada;
        public bool bTeclaF8Presionada;
        public bool bTeclaF9Presionada;
        public bool bTeclaF12Presionada;
        private int iCodigoTipoPrecio = 0;
        /// <summary>
        /// Owner name copied into the name box when chkFacturarANombreDelDueño is ticked.
        /// </summary>
        private string nombreClienteParaOT;
        /// <summary>
        /// When true, LimpiarControl keeps the entered customer and payment data and only clears
        /// error marks.
        /// </summary>
        private bool bEsOrdenTrabajo = false;
        /// <summary>
        /// Ticket read by AsignarTallerAFacturacion; LimpiarControl drops it in both of its
        /// branches.
        /// </summary>
        public Galnelin.Core.Televentas.Ticket TicketAsignado = null;
        public global::Core.Lealtad.Clases.ClienteLealtad ClienteLealtadExlusivo;
        #endregion
        #region Propiedades de Usuario

        /// <summary>
        /// RTN and name chosen in frmConsultaRtnCliente after the cash fallback of the name lookup
        /// or a name change; onCargarRtnCliente tells the host they were refreshed.
        /// </summary>
        public string rtnCliente { get; set; }

        public bool proTieneTicketAsociado { get; set; }

        /// <summary>
        /// Set true when the name-change dialog is accepted and cleared only after an RTN is chosen
        /// in the follow-up dialog or by txtNombreCliente_TextChanged.
        /// </summary>
        public bool proCambioNombreCliente { get; set; }

        public string proNombreDeCliente { get; set; }
       
        [Category("Data")]
        [Description("Determina si la factura o cotizacion viene de una orden de trabajo")]
        public bool EsOrdenTrabajo
        {
            get { return this.bEsOrdenTrabajo; }
            set { this.bEsOrdenTrabajo = value; }
        }

        [Category("Data")]
        [Description("Usuario Actual del Sistema")]
        public String User
        {
            get {return this.sUser; }
            set { this.sUser = value; }
        }
        [Category("Data")]
        [Description("Conexion con la Base de Datos")]
        public Devart.Data.PostgreSql.PgSqlConnection PGConexion
        {
            get { return this.psConnection; }
            set { this.psConnection = value; }
        }

        /// <summary>
        /// Branch passed to the credit-account search and to the payment-form change dialog.
        /// </summary>
        [Category("Data")]
        [Description("Sucursal en la que se factura")]
        public String Sucursal
        {
            get { return this.sSucursal; }
            set { this.sSucursal = value; }
        }

        /// <summary>
        /// Backed by the hidden code box; 99X-99 is the code written whenever no credit account is
        /// in use. The setter calls Trim on the value, so assigning null throws
        /// NullReferenceException, and the same holds for the next two properties.
        /// </summary>
        [Category("Data")]
        [Description("Codigo de Cliente asignado a la Factura")]
        public String CodigoCliente
        {
            get { return this.txtCodigoCliente.Text.Trim(); }
            set { this.txtCodigoCliente.Text = value.Trim(); }
        }

        /// <summary>
        /// RecuperarCotizacion relies on this getter returning the trimmed text when it compares
        /// the account with an empty string.
        /// </summary>
        [Category("Data")]
        [Description("Cuenta Credito del Cliente asignado a la Factura")]
        public String CuentaCredito
        {
            get { return this.txtCuentaCredito.Text.Trim(); }
            set { this.txtCuentaCredito.Text = value.Trim(); }
        }

        [Category("Data")]
        [Description("Nombre del Cliente de la Factura")]
        public String NombreCliente
        {
            get { return this.txtNombreCliente.Text.Trim(); }
            set { this.txtNombreCliente.Text = value.Trim(); }
        }

        /// <summary>
        /// Goes through the mask editor's Value rather than Text, unlike the text-box properties,
        /// and neither trims nor strips separators.
        /// </summary>
        [Category("Data")]
        [Description("Telefono Fijo del Cliente")]
        public String Telefono
        {
            get { return this.txtTelefono.Value.ToString(); }
            set { this.txtTelefono.Value = value; }
        }

        [Category("Data")]
        [Description("Telefono Celular del Cliente")]
        public String Celular
        {
            get { return this.txtCelular.Value.ToString(); }
            set { this.txtCelular.Value = value; }
        }

        /// <summary>
        /// The getter returns Text without trimming while the setter trims; the box itself forces
        /// lowercase input.
        /// </summary>
        [Category("Data")]
        [Description("Correo Electronico del Cliente")]
        public String CorreoElectronico
        {
            get { return this.txtCorreoElectronico.Text; }
            set { this.txtCorreoElectronico.Text = value.Trim(); }
        }

        /// <summary>
        /// Assigning goes through cmbFormaPago.Value, so cmbFormaPago_ValueChanged runs on a
        /// change: 4 may open the financing dialog, 5 or 6 clear the credit account. Values follow
        /// the designer list: 1 Efectivo, 2 Cheque, 3 Tarjeta Crédito, 4 Extra Financiamiento, 5
        /// CCP(Tarjeta), 6 CCP(Efectivo).
        /// </summary>
        [Category("Data")]
        [Description("Forma de Pago de la Factura")]
        public object FormaPago
        {
            get { return this.cmbFormaPago.Value; }
            set { this.cmbFormaPago.Value = value; }
        }

        /// <summary>
        /// 1 is Contado and 2 is Crédito. Assigning runs cmbTipoPago_ValueChanged unless F8 or F12
        /// is set; with a payment form present, 1 ends editing and raises FinEdicion, 2 opens the
        /// purchase-order box. Handlers unbox the value with an int cast, so it must be stored as a
        /// boxed int.
        /// </summary>
        [Category("Data")]
        [Description("Tipo de Pago de la Factura")]
        public object TipoPago
        {
            get { return this.cmbTipoPago.Value; }
            set { this.cmbTipoPago.Value = value; }
        }

        [Category("Data")]
        [Description("Tipo de Facturacion")]
        public Galnelin.Core.Tools.TipoFacturacion TipoFacturacion
        {
            get { return this.tfTipoFacturacion; }
            set
            {
                this.tfTipoFacturacion = value;
                // For FacturaCliente and FacturaTaller the item at index 2 is removed, which in
                // the designer order is Tarjeta Crédito (value 3); an out-of-range index throws
                // and the empty catch ignores it.
                if (this.tfTipoFacturacion == Galnelin.Core.Tools.TipoFacturacion.FacturaCliente || this.tfTipoFacturacion == Galnelin.Core.Tools.TipoFacturacion.FacturaTaller)
                {
                    try { this.cmbFormaPago.Items.RemoveAt(2); }
                    catch (Exception) { };

                }

            }
        }

        [Category("Data")]
        [Description("Orden de Compra si es al credito")]
        public String OrdenCompra
        {
            // Reads Text but writes Value, without trimming; the box only accepts typing while the
            // payment type is 2.
            get { return this.txtOrdenCompra.Text; }
            set { this.txtOrdenCompra.Value = value; }
        }

        [Category("Data")]
        [Description("Objeto de Cliente")]
        public Galnelin.Core.Cliente Cliente
        {
            get { return this.cliente; }
            set { this.cliente = value; }
        }

        [Category("Data")]
        [Description("Devuelve objeto Tipo Cliente Credito")]
        public Galnelin.Core.ClienteCredito ClienteCredito
        {
            get { return this.clientecredito; }
            set { this.clientecredito = value; }
        }

        [Category("Data")]
        [Description("Devuelve la persona representante de la cuenta credito")]
        public String Atencion
        {
            get { return this.txtAtencion.Text; }
            set { this.txtAtencion.Value = value; }
        }
        
        [Category("Data")]
        [Description("Devuelve el codigo de la Lista de Precios Especiales")]
        public int CodigoTipoPrecio
        {
            get { return this.iCodigoTipoPrecio; }
        }

        [Category("Data")]
        [Description("Establece y devuelve el cliente de la orden de trabajo")]
        public string NombreClienteParaOT
        {
            get { return this.nombreClienteParaOT; }
            set { this.nombreClienteParaOT = value; }
        }

        /// <summary>
        /// Cliente Lealtad Asociado a Orden de Trabajo / Factura / Cotización
        /// </summary>
        [Category("Data")]
        [Description("Establece y devuelve el Taller Cliente Lealtad asociado a la Factura")]
        public global::Core.Lealtad.Clases.TallerClienteExperto TallerClienteExpertoLealtad { get; set; }
        #endregion

        /// <summary>
        /// Raised through CambioFormaPagoTrigger after cmdCambiarFormaPago_Click applies a new
        /// payment form.
        /// </summary>
        [Category("Data")]
        [Description("Evento que se dispara cuando se cambia la forma de pago")]
        public event CambioFormaPago OnCambioFormaPago;
        /// <summary>
        /// Raised at the end of ClienteEditadoCompletamente, after the name and payment form are
        /// locked.
        /// </summary>
        [Category("Data")]
        [Description("Evento que se dispara cuando se termina la edicion de este control")]
        public event EdicionFinalizada FinEdicion;
        /// <summary>
        /// Raised from the editors' KeyDown handlers for F5, F8, F9 and F12 with the original
        /// KeyEventArgs, so the host can read KeyCode; txtOrdenCompra_KeyDown records the flags but
        /// does not raise it.
        /// </summary>
        [Category("Keys")]
        [Description("Evento que se dispara se presiona la tecla F8, F9, F12 o F5")]
        public event TeclaPresionada_ TeclaPresionada;
        /// <summary>
        /// Raised with the loaded ClienteCredito by the name lookup and both account loaders, and
        /// only when the account was recovered.
        /// </summary>
        [Category("Data")]
        [Description("Evento que se dispara cuando se selecciona el cliente credito")]
        public event ClienteCreditoSeleccionado_ ClienteCreditoSeleccionado;
        /// <summary>
        /// Raised with the sender and event args of the handler that ran the RTN dialog.
        /// </summary>
        public event EventHandler onCargarRtnCliente;


        #region Constructor
        public cEncabezadoFactura_Televendedores()
        {
            InitializeComponent();
            // Setting the payment type before the payment form matters: at that moment the form is
            // still empty, so cmbTipoPago_ValueChanged only moves focus to the empty name box
            // instead of ending the edit and raising FinEdicion.
            this.cmbTipoPago.Value = 1;
            this.cmbFormaPago.Value = 1;
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Exit point of the edit flow: locks the name and payment form, makes the purchase order
        /// editable only for credit (type 2), then raises FinEdicion. Called from the Enter-key
        /// chain, the loaders and both change buttons.
        /// </summary>
        protected virtual void ClienteEditadoCompletamente()
        {
            this.DesHabilitarControles(true);
            if (this.FinEdicion != null)
            {
                this.FinEdicion();
            }
        }

        /// <summary>
        /// Callers here pass true. The payment-type combo is never locked by this method; when it
        /// is empty, focus is sent to it and the purchase-order box is left as it was.
        /// </summary>
        private void DesHabilitarControles(bool DesHabilitar)
        {
            this.cmbFormaPago.ReadOnly = DesHabilitar;
            this.txtNombreCliente.ReadOnly = DesHabilitar;
            if (this.cmbTipoPago.Value != null && this.cmbTipoPago.Value != System.DBNull.Value)
            {
                // The cast assumes a boxed int; 2 unlocks the purchase order, 1 or any other
                // number locks it.
                if ((int)this.cmbTipoPago.Value == 2)
                {
                    this.txtOrdenCompra.ReadOnly = false;
                }
                else
                {
                    this.txtOrdenCompra.ReadOnly = true;
                }
            }
            else
            {
                this.cmbTipoPago.Focus();
            }
        }

        /// <summary>
        /// The raise methods are protected virtual so a subclass can intercept them; each checks
        /// for subscribers first because invoking a null delegate throws.
        /// </summary>
        protected virtual void ClienteTeclaPresionada(KeyEventArgs tecla)
        {
            if (this.TeclaPresionada != null)
            {
                this.TeclaPresionada(tecla);
            }
        }

        protected virtual void CambioFormaPagoTrigger()
        {
            if (this.OnCambioFormaPago != null) { this.OnCambioFormaPago(); }
        }

        protected virtual void TriggerClienteCreditoSeleccionado(Galnelin.Core.ClienteCredito pClienteCredito)
        {
            if (this.ClienteCreditoSeleccionado != null) { this.ClienteCreditoSeleccionado(pClienteCredito); }
        }
        #endregion

        #region EVENTOS INICIALES
        /// <summary>
        /// Enter moves to the purchase order for credit sales and to the e-mail box otherwise,
        /// including when the type is empty. F5, F8, F9 and F12 set their flag and forward the key;
        /// a set F8 or F12 stays set until LimpiarControl, RecuperarCotizacion or the checkbox
        /// MouseLeave clears it, and until then the name lookup on leaving this box is skipped. F6
        /// and F7 are swallowed.
        /// </summary>
        public void txtNombreCliente_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    if (this.cmbTipoPago.Value != null && this.cmbTipoPago.Value != System.DBNull.Value)
                    {
                        if ((int)this.cmbTipoPago.Value == 2)
                        {
                            this.txtOrdenCompra.Focus();
                        }
                        else
                        {
                            this.txtCorreoElectronico.Focus();
                        }
                    }
                    else
                    {
                        this.txtCorreoElectronico.Focus();
                    }
                    break;
                case Keys.F12:
                    bTeclaF12Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    bTeclaF5Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:
                    bTeclaF8Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:
                    bTeclaF9Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }
        }

        /// <summary>
        /// Enter moves from phone to mobile; function keys behave as in txtNombreCliente_KeyDown.
        /// </summary>
        private void txtTelefono_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.txtCelular.Focus();
                    break;
                case Keys.F12:
                    bTeclaF12Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    bTeclaF5Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:
                    bTeclaF8Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:
                    bTeclaF9Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }
        }

        /// <summary>
        /// End of the contact section: with the payment form enabled Enter continues to it,
        /// otherwise editing ends here. Enabled is tested, not ReadOnly, so the read-only but
        /// enabled combo still receives focus.
        /// </summary>
        private void txtCelular_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    if (this.cmbFormaPago.Enabled)
                    {
                        this.cmbFormaPago.Focus();
                    }
                    else
                    {
                        this.ClienteEditadoCompletamente();
                    }
                    break;
                case Keys.F12:
                    bTeclaF12Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    bTeclaF5Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:
                    bTeclaF8Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:
                    bTeclaF9Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }
        }

        /// <summary>
        /// E-mail leads to the attention contact, which leads to the phone, giving the Enter order
        /// name, e-mail, attention, phone, mobile, payment form, payment type.
        /// </summary>
        private void txtCorreoElectronico_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.txtAtencion.Focus();
                    break;
                case Keys.F12:
                    bTeclaF12Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    bTeclaF5Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:
                    bTeclaF8Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:
                    bTeclaF9Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }
        }

        /// <summary>
        /// Enter moves from payment form to payment type; cmbTipoPago_KeyDown then chooses between
        /// the purchase order and finishing.
        /// </summary>
        private void cmbFormaPago_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.cmbTipoPago.Focus();
                    break;
                case Keys.F12:
                    bTeclaF12Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    bTeclaF5Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:
                    bTeclaF8Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:
                    bTeclaF9Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }
        }

        /// <summary>
        /// Entering the control redirects focus to its first useful field; once an exclusive
        /// customer has been loaded the name is already filled and locked, so the phone box is used
        /// instead.
        /// </summary>
        private void cEncabezadoFactura_Enter(object sender, EventArgs e)
        {
            if (!this.bClienteSeleccionado)
            {
                this.txtNombreCliente.Focus();
            }
            else
            {
                this.txtTelefono.Focus();
            }
        }

        /// <summary>
        /// Each Enter handler selects the whole content so typing replaces the old value; each
        /// as-cast matches the editor type the handler is wired to.
        /// </summary>
        private void txtCodigoCliente_Enter(object sender, EventArgs e)
        {
            (sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).SelectAll();
        }

        private void txtCuentaCredito_Enter(object sender, EventArgs e)
        {
            (sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).SelectAll();
        }

        private void txtNombreCliente_Enter(object sender, EventArgs e)
        {
            (sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).SelectAll();
        }

        private void txtTelefono_Enter(object sender, EventArgs e)
        {
            (sender as Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit).SelectAll();
        }

        private void txtCelular_Enter(object sender, EventArgs e)
        {
            (sender as Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit).SelectAll();
        }

        private void txtCorreoElectronico_Enter(object sender, EventArgs e)
        {
            (sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).SelectAll();
        }

        private void cmbFormaPago_Enter(object sender, EventArgs e)
        {
            (sender as Infragistics.Win.UltraWinEditors.UltraComboEditor).SelectAll();
        }

        private void cmbTipoPago_Enter(object sender, EventArgs e)
        {
            (sender as Infragistics.Win.UltraWinEditors.UltraComboEditor).SelectAll();
        }
        #endregion

        #region METODOS DE CONTROL DE USUARIO
        /// <summary>
        /// Resets the header for a new document. Outside work-order mode F8 is raised first so that
        /// writing empty values and defaults neither runs validation nor lets
        /// cmbTipoPago_ValueChanged end the edit on type 1; all four key flags are cleared at the
        /// end. In work-order mode only the error marks are removed, and the ticket and exclusive
        /// customer are dropped in both modes.
        /// </summary>
        public void LimpiarControl()
        {
            // DBNull makes txtClienteExclusivo_ValueChanged skip its customer load.
            this.txtClienteExclusivo.Value = DBNull.Value;
            TicketAsignado = null;
            if (!this.bEsOrdenTrabajo)
            {
                this.bTeclaF8Presionada = true;
                this.ErrorProveedor.Clear();
                TallerClienteExpertoLealtad = null;
                this.txtNombreCliente.Appearance.BackColor = System.Drawing.Color.White;
                this.txtNombreCliente.Appearance.ForeColor = System.Drawing.Color.Black;
                // The placeholder code written whenever no credit account is in use, matching the
                // cash fallback of the name lookup.
                this.txtCodigoCliente.Value = "99X-99";
                this.txtCuentaCredito.Value = System.DBNull.Value;
                this.txtNombreCliente.Value = System.DBNull.Value;
                this.txtTelefono.Value = System.DBNull.Value;
                this.txtCelular.Value = System.DBNull.Value;
                this.txtCorreoElectronico.Value = System.DBNull.Value;
                this.txtOrdenCompra.Value = System.DBNull.Value;
                this.txtAtencion.Value = System.DBNull.Value;
                this.cmbFormaPago.Value = System.DBNull.Value;
                this.cmbTipoPago.Value = System.DBNull.Value;
                this.txtClienteExclusivo.Value = DBNull.Value;
                // Both payment combos end on 1, which is Efectivo and Contado.
                this.cmbFormaPago.Value = 1;
                this.cmbTipoPago.Value = 1;
                this.chkFacturarANombreDelDueño.Checked = false;
                // Zeroing the financing issuer matters: cmbFormaPago_ValueChanged only opens the
                // financing dialog for form 4 while CodigoEmisorExtraF is 0.
                this.CodigoEmisorExtraF = 0;
                this.TasaInteresExtraF = 0;
                this.NumMeses = 0;
                // After a reset the Cliente and ClienteCredito getters return new empty records
                // bound to the current connection instead of the previous customer.
                this.cliente = new Galnelin.Core.Cliente(this.psConnection);
                this.clientecredito = new Galnelin.Core.ClienteCredito(this.psConnection);
                this.txtNombreCliente.ReadOnly = false;
                // Payment combos and purchase order start locked with only the name editable, so
                // the lookup in txtNombreCliente_Validating decides what opens next.
                this.cmbTipoPago.ReadOnly = true;
                this.cmbFormaPago.ReadOnly = true;
                this.txtOrdenCompra.ReadOnly = true;
                this.cmdCambiarNombreCliente.Visible = false;
                this.cmdCambiarFormaPago.Visible = false;
                this.bTeclaF12Presionada = false;
                this.bTeclaF8Presionada = false;
                this.bTeclaF5Presionada = false;
                this.bTeclaF9Presionada = false;
            }
            else
            {
                this.ErrorProveedor.Clear();
            }
        }
        #endregion

        #region METODOS DEL DESIGNER
        /// <summary>
        /// Reacts to a new payment type unless F8 or F12 is set. With a payment form present, 1
        /// shows the name-change button, clears and locks the purchase order and ends editing; 2
        /// unlocks the purchase order and focuses it; other numbers do nothing. Without a payment
        /// form it only steers focus, to the name when empty, else to the form.
        /// </summary>
        private void cmbTipoPago_ValueChanged(object sender, EventArgs e)
        {
            if (!this.bTeclaF8Presionada && !this.bTeclaF12Presionada)
            {
                if (this.cmbFormaPago.Value != null && this.cmbFormaPago.Value != System.DBNull.Value)
                {
                    if ((sender as Infragistics.Win.UltraWinEditors.UltraComboEditor).Value == System.DBNull.Value || (sender as Infragistics.Win.UltraWinEditors.UltraComboEditor).Value == null)
                    {
                        this.cmdCambiarNombreCliente.Visible = false;
                    }
                    else
                    {
                        // Unboxing cast: a value stored as any type other than int throws
                        // InvalidCastException.
                        switch ((int)(sender as Infragistics.Win.UltraWinEditors.UltraComboEditor).Value)
                        {
                            case 1:
                                this.cmdCambiarNombreCliente.Visible = true;
                                this.txtOrdenCompra.Value = System.DBNull.Value;
                                this.txtOrdenCompra.ReadOnly = true;
                                this.ClienteEditadoCompletamente();
                                break;
                            case 2:
                                this.txtOrdenCompra.ReadOnly = false;
                                this.txtOrdenCompra.Focus();
                                break;
                        }
                    }

                }
                else
                {
                    if (this.txtNombreCliente.Value == System.DBNull.Value || this.txtNombreCliente.Value == null)
                    {
                        this.txtNombreCliente.Focus();
                    }
                    else
                    {
                        this.cmbFormaPago.Focus();
                    }
                }
            }
        }

        private void txtOrdenCompra_ValueChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Name lookup run when focus leaves the editable name box. A blank name is flagged and
        /// keeps focus. Otherwise credit accounts matching the name are listed; choosing one loads
        /// the account and its customer, while cancelling the list or finding no match makes the
        /// document a cash sale under code 99X-99. Skipped while F8 or F12 is set or the box is
        /// read-only, so a filled, locked header is not looked up again.
        /// </summary>
        public void txtNombreCliente_Validating(object sender, CancelEventArgs e)
        {
            if (!this.bTeclaF8Presionada && !this.bTeclaF12Presionada)
            {
                if (!(sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).ReadOnly)
                {
                    // The Text.Trim test also catches a name of only spaces, which the Value tests
                    // would let through.
                    if ((sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).Value == null ||
                        (sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).Value == System.DBNull.Value ||
                        (sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).Text.Trim() == "")
                    {
                        this.ErrorProveedor.SetError((sender as Infragistics.Win.UltraWinEditors.UltraTextEditor), "No se puede continuar!, Debe solicitar el nombre del cliente!!");
                        e.Cancel = true;
                    }
                    else
                    {
                        this.ErrorProveedor.Clear();
                        // When the connection cannot be loaded the handler ends here with the
                        // error mark cleared and e.Cancel left false.
                        if (global::Core.BarcodeReader.Conexion.CargarConexion(ref this.psConnection))
                        {
                            // ConteoFilas is read before the form is shown, so a name with no
                            // matching accounts never opens the dialog.
                            Galnelin.Bodega.V2.Facturacion.Forms.frmBuscarClientesCredito BuscarCliente = new Galnelin.Bodega.V2.Facturacion.Forms.frmBuscarClientesCredito(this.psConnection, this.sSucursal, (sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).Text.Trim());
                            if (BuscarCliente.ConteoFilas > 0)
                            {
                                if (BuscarCliente.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                {
                                    // The account is loaded by the chosen number and the customer
                                    // by the account's code; Recuperado is checked on the account
                                    // only.
                                    this.clientecredito = new Galnelin.Core.ClienteCredito(this.psConnection);
                                    this.clientecredito.RecuperarRegistro(BuscarCliente.CuentaCreditoSeleccionada);
                                    this.cliente = new Galnelin.Core.Cliente(this.psConnection);
                                    this.cliente.RecuperarRegistro(this.clientecredito.CodigoCliente);
                                    if (this.clientecredito.Recuperado)
                                    {
                                        this.txtCodigoCliente.Value = this.clientecredito.CodigoCliente;
                                        this.txtCuentaCredito.Value = this.clientecredito.CuentaCredito;
                                        this.txtNombreCliente.Value = this.clientecredito.NombreLegal;
                                        // Parentheses, hyphens, spaces and underscores are removed
                                        // before the value reaches the ######## mask, e.g.
                                        // 2233-4455 becomes 22334455.
                                        this.txtTelefono.Value = cliente.Telefono1.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "");
                                        this.txtCelular.Value = cliente.Celular.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "");
                                        this.txtCorreoElectronico.Value = cliente.CorreoElectronico;

                                        // CCP accounts keep name and payment form editable and
                                        // leave the form empty for the user to pick; the form is
                                        // cleared before the type is set, so
                                        // cmbTipoPago_ValueChanged finds no form and only moves
                                        // focus.
                                        if (this.clientecredito.Es_CCP)
                                        {
                                            this.cmbFormaPago.Value = null;
                                            this.cmbTipoPago.Value = this.clientecredito.TipoPago;
                                            this.txtNombreCliente.ReadOnly = false;
                                            this.cmbTipoPago.ReadOnly = true;
                                            this.cmbFormaPago.ReadOnly = false;
                                            this.txtOrdenCompra.ReadOnly = true;
                                        }
                                        else
                                        {
                                            // Other accounts take their stored form and type and
                                            // lock all but the purchase order; setting the type
                                            // after the form lets cmbTipoPago_ValueChanged act
                                            // with the form present, ending editing for type 1 and
                                            // focusing the purchase order for type 2.
                                            this.cmbFormaPago.Value = this.clientecredito.FormaPago;
                                            this.cmbTipoPago.Value = this.clientecredito.TipoPago;
                                            this.txtNombreCliente.ReadOnly = true;
                                            this.cmbTipoPago.ReadOnly = true;
                                            this.cmbFormaPago.ReadOnly = true;
                                            this.txtOrdenCompra.ReadOnly = false;
                                        }

                                        this.TriggerClienteCreditoSeleccionado(this.clientecredito);

                                    }
                                    else
                                    {
                                        // Cancel is cleared and the failure is reported by
                                        // throwing, which propagates out of the Validating event.
                                        e.Cancel = false;
                                        throw new Exception("No se pudo recuperar el cliente credito!");
                                        
                                    }
                                }
                                else
                                {
                                    // Cash fallback after the list is cancelled: placeholder code,
                                    // an empty credit record and the customer stored under 99X-99
                                    // replace the previous data, contacts are cleared, the type
                                    // becomes 1 and only the payment form stays editable.
                                    this.txtCodigoCliente.Value = "99X-99";
                                    this.clientecredito = new Galnelin.Core.ClienteCredito(this.psConnection);
                                    this.cliente = new Galnelin.Core.Cliente(this.psConnection);
                                    this.cliente.RecuperarRegistro(this.txtCodigoCliente.Text.Trim());
                                    this.txtCuentaCredito.Value = System.DBNull.Value;
                                    this.txtTelefono.Value = System.DBNull.Value;
                                    this.txtCelular.Value = System.DBNull.Value;
                                    this.txtCorreoElectronico.Value = System.DBNull.Value;
                                    this.cmbFormaPago.Value = System.DBNull.Value;
                                    // The payment form is cleared before the type is set, so the
                                    // type handler, if it fires, finds no form and only moves
                                    // focus.
                                    this.cmbTipoPago.Value = 1;
                                    this.cmbTipoPago.ReadOnly = true;
                                    this.txtNombreCliente.ReadOnly = true;
                                    this.cmbFormaPago.ReadOnly = false;
                                    this.txtOrdenCompra.ReadOnly = true;
                                    e.Cancel = false;

                                    // RTN lookup by the typed name; the dialog opens only when
                                    // rows match, but rtn and proNombre are read in either case.
                                    Forms.frmConsultaRtnCliente Consulta_RTN = new Forms.frmConsultaRtnCliente(this.txtNombreCliente.Text, psConnection);

                                    if (Consulta_RTN.dsRtnClientes1.rtn_clientes.Rows.Count > 0)
                                    {
                                        Consulta_RTN.ShowDialog();
                                    }

                                    this.rtnCliente = Consulta_RTN.rtn;
                                    proNombreDeCliente = Consulta_RTN.proNombre;

                                    if (onCargarRtnCliente != null)
                                    {
                                        onCargarRtnCliente(sender, e);
                                    }
                                }
                            }
                            else
                            {
                                // Same cash fallback when no account matches the name, without the
                                // RTN lookup.
                                this.txtCodigoCliente.Value = "99X-99";
                                this.clientecredito = new Galnelin.Core.ClienteCredito(this.psConnection);
                                this.cliente = new Galnelin.Core.Cliente(this.psConnection);
                                this.cliente.RecuperarRegistro(this.txtCodigoCliente.Text.Trim());
                                this.txtCuentaCredito.Value = System.DBNull.Value;
                                this.txtTelefono.Value = System.DBNull.Value;
                                this.txtCelular.Value = System.DBNull.Value;
                                this.txtCorreoElectronico.Value = System.DBNull.Value;
                                this.cmbFormaPago.Value = System.DBNull.Value;
                                this.cmbTipoPago.Value = 1;
                                this.cmbTipoPago.ReadOnly = true;
                                this.txtNombreCliente.ReadOnly = true;
                                this.cmbFormaPago.ReadOnly = false;
                                this.txtOrdenCompra.ReadOnly = true;
                                e.Cancel = false;
                            }
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the purchase order in line with the payment type when it loses focus: type 1
        /// clears and locks it, type 2 keeps it open. It never cancels. The first test sends focus
        /// to the payment form when the form is null or the type holds DBNull.
        /// </summary>
        private void txtOrdenCompra_Validating(object sender, CancelEventArgs e)
        {
            if (!this.bTeclaF8Presionada && !this.bTeclaF12Presionada)
            {
                if (this.cmbFormaPago.Value == null || this.cmbTipoPago.Value == System.DBNull.Value)
                {
                    this.cmbFormaPago.Focus();
                }
                else
                {
                    if (this.cmbTipoPago.Value == null || this.cmbTipoPago.Value == System.DBNull.Value)
                    {
                        this.cmbTipoPago.Focus();
                    }
                    else
                    {
                        switch ((int)this.cmbTipoPago.Value)
                        {
                            case 1:
                                this.txtOrdenCompra.Value = System.DBNull.Value;
                                this.txtOrdenCompra.ReadOnly = true;
                                break;
                            case 2:
                                this.txtOrdenCompra.ReadOnly = false;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check run when focus leaves the whole header: name, then payment form, then payment
        /// type, and the first missing one wins. In this handler all three messages are placed on
        /// the name box, so the error icon shows there.
        /// </summary>
        private void cEncabezadoFactura_Validating(object sender, CancelEventArgs e)
        {
            if (!this.bTeclaF8Presionada && !this.bTeclaF12Presionada)
            {
                if (this.txtNombreCliente.Value == System.DBNull.Value || this.txtNombreCliente.Value == null)
                {
                    this.ErrorProveedor.SetError(this.txtNombreCliente, "No se puede continuar!, Debe solicitar el nombre del cliente!");
                    e.Cancel = true;
                }
                else if (this.cmbFormaPago.Value == System.DBNull.Value || this.cmbFormaPago.Value == null)
                {
                    this.ErrorProveedor.SetError(this.txtNombreCliente, "Seleccione la Forma de Pago!");
                    e.Cancel = true;
                }
                else if (this.cmbTipoPago.Value == System.DBNull.Value || this.cmbTipoPago.Value == null)
                {
                    this.ErrorProveedor.SetError(this.txtNombreCliente, "Seleccione el Tipo de Pago!");
                    e.Cancel = true;
                }
                else
                {
                    this.ErrorProveedor.Clear();
                }
            }
        }

        /// <summary>
        /// An empty name only sends focus back to it without cancelling; an empty payment form
        /// keeps focus here with an error.
        /// </summary>
        private void cmbFormaPago_Validating(object sender, CancelEventArgs e)
        {
            if (!this.bTeclaF8Presionada && !this.bTeclaF12Presionada)
            {
                if (this.txtNombreCliente.Value == System.DBNull.Value || this.txtNombreCliente.Value == null)
                {
                    this.txtNombreCliente.Focus();
                }
                else if (this.cmbFormaPago.Value == System.DBNull.Value || this.cmbFormaPago.Value == null)
                {
                    this.ErrorProveedor.SetError(this.cmbFormaPago, "Seleccione la Forma de Pago!");
                    e.Cancel = true;
                }
                else
                {
                    this.ErrorProveedor.Clear();
                }
            }
        }

        /// <summary>
        /// A missing payment form shows an error and moves focus but does not cancel; only a
        /// missing payment type cancels, with its message attached to the payment-form combo.
        /// </summary>
        private void cmbTipoPago_Validating(object sender, CancelEventArgs e)
        {
            if (!this.bTeclaF8Presionada && !this.bTeclaF12Presionada)
            {
                if (this.txtNombreCliente.Value == System.DBNull.Value || this.txtNombreCliente.Value == null)
                {
                    this.txtNombreCliente.Focus();
                }
                else
                {
                    if (this.cmbFormaPago.Value == System.DBNull.Value || this.cmbFormaPago.Value == null)
                    {
                        this.ErrorProveedor.SetError(this.cmbFormaPago, "Seleccione la Forma de Pago!");
                        this.cmbFormaPago.Focus();
                    }
                    else
                    {
                        if (this.cmbTipoPago.Value == System.DBNull.Value || this.cmbTipoPago.Value == null)
                        {
                            this.ErrorProveedor.SetError(this.cmbFormaPago, "Seleccione el Tipo de Pago!");
                            e.Cancel = true;
                        }
                        else
                        {
                            this.ErrorProveedor.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enter on the payment type: 2 goes on to the purchase order, while 1, any other number or
        /// an empty type ends editing. No function keys are handled on this combo.
        /// </summary>
        private void cmbTipoPago_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (this.cmbTipoPago.Value != null && this.cmbTipoPago.Value != System.DBNull.Value)
                {
                    if ((int)this.cmbTipoPago.Value == 2)
                    {
                        this.txtOrdenCompra.Focus();
                    }
                    else
                    {
                        this.ClienteEditadoCompletamente();
                    }
                }
                else
                {
                    this.ClienteEditadoCompletamente();
                }
            }
        }

        /// <summary>
        /// Enter ends editing whenever a payment type is set, whether or not a purchase order was
        /// typed; with an empty type nothing happens. Other keys only set the key flags, and
        /// TeclaPresionada is not raised from this box.
        /// </summary>
        private void txtOrdenCompra_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (this.cmbTipoPago.Value != null && this.cmbTipoPago.Value != System.DBNull.Value)
                {
                    if ((int)this.cmbTipoPago.Value == 2)
                    {
                        if (this.txtOrdenCompra.Value != System.DBNull.Value && this.txtOrdenCompra.Value != null)
                        {
                            this.ClienteEditadoCompletamente();
                        }
                        else
                        {
                            this.ClienteEditadoCompletamente();
                        }

                    }
                    else
                    {
                        this.ClienteEditadoCompletamente();
                    }
                }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.F12:
                        this.bTeclaF12Presionada = true;
                        break;
                    case Keys.F5:
                        this.bTeclaF5Presionada = true;
                        break;
                    case Keys.F8:
                        this.bTeclaF8Presionada = true;
                        break;
                    case Keys.F9:
                        this.bTeclaF9Presionada = true;
                        break;
                    case Keys.F6:
                        break;
                    case Keys.F7:
                        break;
                }
            }

        }

        /// <summary>
        /// Hidden code box: Enter does nothing and only F12 sets its flag; F5, F8 and F9 are
        /// forwarded without setting theirs, so validation stays active after them.
        /// </summary>
        private void txtCodigoCliente_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    break;
                case Keys.F12:
                    bTeclaF12Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }
        }

        /// <summary>
        /// Enter moves from the credit account to the name; function keys behave as in
        /// txtCodigoCliente_KeyDown, with only F12 setting its flag.
        /// </summary>
        private void txtCuentaCredito_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.txtNombreCliente.Focus();
                    break;
                case Keys.F12:
                    bTeclaF12Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }
        }

        /// <summary>
        /// Enter moves from the attention contact to the phone; only F12 sets its flag before
        /// forwarding.
        /// </summary>
        private void txtAtencion_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.txtTelefono.Focus();
                    break;
                case Keys.F12:
                    bTeclaF12Presionada = true;
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:
                    this.ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }
        }
        #endregion

        #region METODOS ADICIONALES
        /// <summary>
        /// Same three checks in the same order as cEncabezadoFactura_Validating, returned as a
        /// message the host can show at any time; it ignores the key flags, and a name of only
        /// spaces counts as present.
        /// </summary>
        public bool IsOk(ref string message)
        {
            if (this.txtNombreCliente.Value == System.DBNull.Value || this.txtNombreCliente.Value == null)
            {
                message = "No ha ingresado el nombre del cliente!";
                return false;
            }
            else if (this.cmbFormaPago.Value == System.DBNull.Value || this.cmbFormaPago.Value == null)
            {
                message = "Debe seleccionar la forma de pago!";
                return false;
            }
            else if (this.cmbTipoPago.Value == System.DBNull.Value || this.cmbTipoPago.Value == null)
            {
                message = "Debe seleccionar el Tipo de Pago!";
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Fills the header from the first row of a saved quotation. A stored credit account loads
        /// that account and forces credit with payment form 2 (Cheque); otherwise the quote's own
        /// name, type and form are used under code 99X-99. Both paths raise F8 while writing so the
        /// type handler does not end the edit midway, then ClienteEditadoCompletamente locks the
        /// fields and raises FinEdicion once at the end.
        /// </summary>
        public void RecuperarCotizacion(Forms.dsCotizacion dCotizacion)
        {
            this.CuentaCredito = "";
            // An exception while reading or trimming the account is ignored and leaves
            // CuentaCredito empty, which selects the cash path.
            try{ this.CuentaCredito = dCotizacion.cotizaciones[0].cuentacredito.Trim(); }
            catch {}
            if (this.CuentaCredito != "" && this.CuentaCredito != null && this.CuentaCredito != System.DBNull.Value.ToString())
            {
                Galnelin.Core.ClienteCredito ctCliente = new Galnelin.Core.ClienteCredito(this.psConnection);
                ctCliente.RecuperarRegistro(dCotizacion.cotizaciones[0].cuentacredito);
                this.bTeclaF8Presionada = true;
                this.txtNombreCliente.ReadOnly = true;
                this.txtCuentaCredito.Value = ctCliente.CuentaCredito;
                this.NombreCliente = ctCliente.Nombre;
                this.ClienteCredito = ctCliente;
                this.TipoPago = 2;
                // FacturaMostrador is not one of the two types that remove a list item in the
                // TipoFacturacion setter, so the payment-form list stays as it is.
                this.TipoFacturacion = Galnelin.Core.Tools.TipoFacturacion.FacturaMostrador;
                this.FormaPago = 2;
                this.bTeclaF8Presionada = false;
                this.CuentaCredito = ctCliente.CuentaCredito;
            }
            else
            {
                this.bTeclaF8Presionada = true;
                this.txtCuentaCredito.Value = "";
                this.CodigoCliente = "99X-99";
                this.NombreCliente = dCotizacion.cotizaciones[0].nombrecliente;
                this.txtNombreCliente.ReadOnly = true;
                this.TipoPago = dCotizacion.cotizaciones[0].tipocotizacion;
                this.TipoFacturacion = Galnelin.Core.Tools.TipoFacturacion.FacturaMostrador;
                // cmbFormaPago_ValueChanged has no key-flag test, so it still runs under F8; a
                // quote with form 4 can open the financing dialog here while the issuer is 0.
                this.FormaPago = dCotizacion.cotizaciones[0].formapago;
                this.bTeclaF8Presionada = false;
                this.CuentaCredito = "";
            }


            // The mobile is written only when present, while the e-mail is reset to DBNull when
            // the quote has none, so no earlier e-mail survives.
            if (dCotizacion.cotizaciones[0].celular != null)
            {
                this.txtCelular.Text = dCotizacion.cotizaciones[0].celular;
            }
            
            if (dCotizacion.cotizaciones[0].correoelectronico != null)
            {
                this.txtCorreoElectronico.Value = dCotizacion.cotizaciones[0].correoelectronico;
            }
            else
            {
                this.txtCorreoElectronico.Value = DBNull.Value;
            }
            try
            {
                // Assigning the exclusive id runs txtClienteExclusivo_ValueChanged, which loads
                // that loyalty customer and overwrites name, phones and e-mail; a failing read is
                // ignored.
                this.txtClienteExclusivo.Value = dCotizacion.cotizaciones[0].cliente_exclusivo_id;
            }
            catch (Exception)
            {
            }
            this.ClienteEditadoCompletamente();
        }

        public bool Es_CCP { get; set; }

        /// <summary>
        /// Loads a credit account for an expert-client CCP sale. A CCP account leaves the customer
        /// fields as they are, takes the given form with type 1 and keeps the form editable; any
        /// other account fills every field from the record and locks name and payment combos. The
        /// purchase order is locked either way, Es_CCP mirrors the account and
        /// ClienteCreditoSeleccionado is raised. If the account is not recovered, fields and Es_CCP
        /// stay unchanged, though both record fields were already replaced.
        /// </summary>
        public void CargarCuenta_Credito_ClienteExpertoCCP(string pCuentaCredito, int pFormaPago)
        {
            this.clientecredito = new Galnelin.Core.ClienteCredito(this.psConnection);
            this.clientecredito.RecuperarRegistro(pCuentaCredito);
            this.cliente = new Galnelin.Core.Cliente(this.psConnection);
            this.cliente.RecuperarRegistro(this.clientecredito.CodigoCliente);
            if (this.clientecredito.Recuperado)
            {
                if (clientecredito.Es_CCP == true)
                {
                    this.cmbFormaPago.Value = pFormaPago;
                    this.cmbTipoPago.Value = 1;
                    this.cmbFormaPago.ReadOnly = false;
                }
                else
                {
                    this.cmbFormaPago.Value = this.clientecredito.FormaPago;
                    this.cmbTipoPago.Value = this.clientecredito.TipoPago;
                    this.txtCodigoCliente.Value = this.clientecredito.CodigoCliente;
                    this.txtCuentaCredito.Value = this.clientecredito.CuentaCredito;
                    this.txtNombreCliente.Value = this.clientecredito.NombreLegal;
                    this.txtTelefono.Value = cliente.Telefono1.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "");
                    this.txtCelular.Value = cliente.Celular.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "");
                    this.txtCorreoElectronico.Value = cliente.CorreoElectronico;
                    this.txtNombreCliente.ReadOnly = true;
                    this.cmbTipoPago.ReadOnly = true;
                    this.cmbFormaPago.ReadOnly = true;
                }
                this.txtOrdenCompra.ReadOnly = true;
                Es_CCP = this.clientecredito.Es_CCP;
                this.TriggerClienteCreditoSeleccionado(this.clientecredito);
            }
        }

        public void CambiarTipoFactura(int pFormaPago, int pTipoFactura)
        {

        }

        /// <summary>
        /// Ticking copies NombreClienteParaOT into the name, hides the box so it cannot be used
        /// again and returns focus to the name; unticking does nothing.
        /// </summary>
        private void chkFacturarANombreDelDueño_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkFacturarANombreDelDueño.Checked)
            {
                this.txtNombreCliente.Value = this.nombreClienteParaOT;
                this.chkFacturarANombreDelDueño.Visible = false;
                this.txtNombreCliente.Focus();
            }
        }

        /// <summary>
        /// F8 is held while the pointer is over the checkbox so that clicking it, which pulls focus
        /// out of the name box, does not start the lookup in txtNombreCliente_Validating; leaving
        /// the box clears F8 again.
        /// </summary>
        private void chkFacturarANombreDelDueño_MouseEnter(object sender, EventArgs e)
        {
            this.bTeclaF8Presionada = true;
        }

        private void chkFacturarANombreDelDueño_MouseLeave(object sender, EventArgs e)
        {
            this.bTeclaF8Presionada = false;
        }

        /// <summary>
        /// Only for cash sales (type 1). An accepted new name is written and editing ends, which
        /// locks the name; then the RTN dialog is offered when rows match. Choosing an RTN stores
        /// it, raises onCargarRtnCliente and clears proCambioNombreCliente, which otherwise stays
        /// true.
        /// </summary>
        public void cmdCambiarNombreCliente_Click(object sender, EventArgs e)
        {
            if (this.cmbTipoPago.Value != System.DBNull.Value && this.cmbTipoPago.Value != null)
            {
                if ((int)this.cmbTipoPago.Value == 1)
                {
                    Forms.frmCambioNombreCliente ccNombre = new Forms.frmCambioNombreCliente();
                    if (ccNombre.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.proCambioNombreCliente = true;
                        this.txtNombreCliente.Value = ccNombre.txtNombreCliente.Value;
                        ClienteEditadoCompletamente();
                        Forms.frmConsultaRtnCliente Consulta_RTN = new Forms.frmConsultaRtnCliente(this.txtNombreCliente.Text, psConnection);

                        if (Consulta_RTN.dsRtnClientes1.rtn_clientes.Rows.Count > 0)
                        {
                            if (Consulta_RTN.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                this.rtnCliente = Consulta_RTN.rtn;
                                proNombreDeCliente = Consulta_RTN.proNombre;

                                if (onCargarRtnCliente != null)
                                {
                                    onCargarRtnCliente(sender, e);
                                }
                                this.proCambioNombreCliente = false;
                            }
                        }

                        
                    }
                }
            }
        }

        /// <summary>
        /// These events pass the selected workshop or customer object as sender with empty
        /// EventArgs, so subscribers cast sender to get it.
        /// </summary>
        public event EventHandler OnTallerClienteLealtadSeleccionado;
        public event EventHandler OnClienteExpertoSeleccionado;
        public event EventHandler OnClienteExclusivoSeleccionado;
        
        /// <summary>
        /// Links a workshop or customer to the document. With a ticket assigned, its workshop,
        /// unregistered customer or exclusive customer fills the header, editing ends and the
        /// ticket's expert client is announced. Without a ticket the user picks a workshop and then
        /// a workshop member, each through a lookup dialog.
        /// </summary>
        public void AsignarTallerAFacturacion()
        {
            if (this.TicketAsignado != null)
            {
                if (this.TicketAsignado.Taller != null)
                {
                    this.TallerClienteExpertoLealtad = this.TicketAsignado.Taller;
                }
                // The red background with white text marks a name that comes from a loyalty
                // workshop; LimpiarControl restores white on black.
                if (this.TicketAsignado.Taller != null)
                {
                    this.txtNombreCliente.Value = this.TicketAsignado.Taller.NombreTaller;
                    this.txtNombreCliente.Appearance.BackColor = System.Drawing.Color.Red;
                    this.txtNombreCliente.Appearance.ForeColor = System.Drawing.Color.White;

                    if (this.OnTallerClienteLealtadSeleccionado != null)
                    {
                        this.OnTallerClienteLealtadSeleccionado.Invoke(this.TicketAsignado.Taller, new EventArgs());
                    }
                }
                else
                {
                    // Only when the ticket has no workshop: an unregistered customer fills name
                    // and contacts from its own record, and a positive exclusive id makes
                    // cargar_cliente_exclusivo reread the ticket by TicketID and fill the header
                    // from that customer.
                    if (this.TicketAsignado.ClienteNoRegistrado == true)
                    {
                        Galnelin.Core.Televentas.Cliente_No_Registrado ctCliente_NR = new Galnelin.Core.Televentas.Cliente_No_Registrado(psConnection);
                        if (ctCliente_NR.Recuperar_Registro(this.TicketAsignado.cliente_no_registrado_id))
                        {
                            this.txtNombreCliente.Text = ctCliente_NR.Nombre;
                            this.txtCorreoElectronico.Text = ctCliente_NR.correo;
                            this.txtTelefono.Text = ctCliente_NR.Telefono_Fijo;
                            this.txtCelular.Text = ctCliente_NR.Telefono_Movil;
                        }
                    }
                    if (this.TicketAsignado.ClienteIDExclusivo > 0)
                    {
                        this.cargar_cliente_exclusivo(this.TicketAsignado.TicketID);
                    }
                }
                this.ClienteEditadoCompletamente();
                if (this.TicketAsignado.ClienteExperto != null)
                {
                    if (this.OnClienteExpertoSeleccionado != null)
                    {
                        this.OnClienteExpertoSeleccionado.Invoke(this.TicketAsignado.ClienteExperto, new EventArgs());
                    }
                }
            }
            else
            {
                // When a workshop is already linked, the user must confirm before choosing again;
                // any answer but Yes stops here.
                if (this.TallerClienteExpertoLealtad != null)
                {
                    if (global::Core.BarcodeReader.CajasdeMensajes.Pregunta("El "
                        + "Taller " + this.TallerClienteExpertoLealtad.NombreTaller + " esta asociado a esta factura / cotización. ¿Desea continuar?") != System.Windows.Forms.DialogResult.Yes)
                    {
                        return;
                    }
                }
                SistemaLealtad.Formas.frmConsultaTaller FrmTaller = new SistemaLealtad.Formas.frmConsultaTaller(this.psConnection);
                if (FrmTaller.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The workshop id comes from the tallerid cell of the grid's active row.
                    int iTallerID = System.Convert.ToInt32(FrmTaller.grdDetalle.ActiveRow.Cells["tallerid"].Value);
                    global::Core.Lealtad.Clases.TallerClienteExperto ctTallerLealtad = new global::Core.Lealtad.Clases.TallerClienteExperto(this.psConnection);
                    ctTallerLealtad.RecuperarRegistro(iTallerID);
                    if (ctTallerLealtad.Recuperado == true)
                    {
                        this.TallerClienteExpertoLealtad = ctTallerLealtad;
                        this.txtNombreCliente.Value = ctTallerLealtad.NombreTaller;
                        this.txtNombreCliente.Appearance.BackColor = System.Drawing.Color.Red;
                        this.txtNombreCliente.Appearance.ForeColor = System.Drawing.Color.White;
                        if (this.OnTallerClienteLealtadSeleccionado != null)
                        {
                            this.OnTallerClienteLealtadSeleccionado.Invoke(ctTallerLealtad, new EventArgs());
                        }
                        this.ClienteEditadoCompletamente();
                    }
                    else
                    {
                        global::Core.BarcodeReader.CajasdeMensajes.AvisoError("No se pudo recuperar el taller codigo ID: " + iTallerID);
                    }

                }
                // This part runs whether or not the workshop dialog was accepted: the active row,
                // if any, picks the workshop whose members are listed, and 0 is used when there is
                // none.
                int iTallerSeleccionado = 0;
                if (FrmTaller.grdDetalle.ActiveRow == null)
                {
                    iTallerSeleccionado = 0;
                }
                else
                {
                    iTallerSeleccionado  = System.Convert.ToInt32(FrmTaller.grdDetalle.ActiveRow.Cells["tallerid"].Value);
                }

                global::Core.Lealtad.Clases.TallerClienteExperto taller = new global::Core.Lealtad.Clases.TallerClienteExperto(this.psConnection);
                taller.RecuperarRegistro(iTallerSeleccionado);
                SistemaLealtad.Formas.frmConsultaMiembroTaller frmClienteExperto;
                // A recovered workshop limits the member search to it; otherwise the search opens
                // unfiltered.
                if (taller.Recuperado)
                {
                    frmClienteExperto = new SistemaLealtad.Formas.frmConsultaMiembroTaller(this.psConnection, taller.TallerID);
                }
                else
                {
                    frmClienteExperto = new SistemaLealtad.Formas.frmConsultaMiembroTaller(this.psConnection);
                }
                
                if (frmClienteExperto.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The chosen member is loaded by its clienteid cell and passed as the event's
                    // sender.
                    int iClienteID = System.Convert.ToInt32(frmClienteExperto.grdDetalle.ActiveRow.Cells["clienteid"].Value);
                    global::Core.Lealtad.Clases.ClienteLealtad ctColienteLealtad = new global::Core.Lealtad.Clases.ClienteLealtad(this.psConnection);
                    ctColienteLealtad.RecuperarRegistro(iClienteID);
                    if (this.OnClienteExpertoSeleccionado != null)
                    {
                        this.OnClienteExpertoSeleccionado.Invoke(ctColienteLealtad, new EventArgs());
                    }

                }
            }
        }

        /// <summary>
        /// Changes the payment form of a cash sale once the form is locked with a value. The dialog
        /// starts from the current form; on OK issuer, rate and months are copied before the new
        /// form is assigned, so for form 4 with a non-zero issuer cmbFormaPago_ValueChanged does
        /// not reopen the dialog. Then editing ends and OnCambioFormaPago is raised.
        /// </summary>
        public void cmdCambiarFormaPago_Click(object sender, EventArgs e)
        {
            if (this.cmbFormaPago.ReadOnly == true && this.cmbFormaPago.Value != System.DBNull.Value
                && this.cmbFormaPago.Value != null)
            {
                if (this.cmbTipoPago.Value != System.DBNull.Value && this.cmbTipoPago.Value != null)
                {
                    if ((int)this.cmbTipoPago.Value == 1)
                    {
                        Forms.frmCambiarFormaPago cambioFormaPago = new Forms.frmCambiarFormaPago((int)this.cmbFormaPago.Value, psConnection, sSucursal);
                        if (cambioFormaPago.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            this.CodigoEmisorExtraF = cambioFormaPago.CodigoEmisorExtraF;
                            this.TasaInteresExtraF = cambioFormaPago.TasaInteresExtraF;
                            this.NumMeses = cambioFormaPago.NumMesesExtraF;
                            // For new forms 5 or 6 the value handler clears the credit account and
                            // unlocks the name, and the following ClienteEditadoCompletamente
                            // locks the name again.
                            this.cmbFormaPago.Value = cambioFormaPago.cmbFormaPagoNueva.Value;
                            this.ClienteEditadoCompletamente();
                            CambioFormaPagoTrigger();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs when an exclusive loyalty customer id is written, as RecuperarCotizacion does; null
        /// or DBNull, as LimpiarControl writes, skips it. A recovered customer fills name, phones
        /// and e-mail, unlocks both payment combos and locks the name.
        /// </summary>
        private void txtClienteExclusivo_ValueChanged(object sender, EventArgs e)
        {
            if (this.txtClienteExclusivo.Value != null && this.txtClienteExclusivo.Value != System.DBNull.Value)
            {
                global::Core.Lealtad.Clases.ClienteLealtad ctCliente = new global::Core.Lealtad.Clases.ClienteLealtad(this.psConnection);
                ctCliente.RecuperarRegistro(Convert.ToInt32(this.txtClienteExclusivo.Value));
                if (ctCliente.Recuperado)
                {
                    // CausesValidation is switched off on the five customer editors while values
                    // are written and focus is moved, and switched back on at the end.
                    this.txtNombreCliente.CausesValidation =
                    this.txtCuentaCredito.CausesValidation =
                    this.txtTelefono.CausesValidation =
                    this.txtCelular.CausesValidation =
                    this.txtCorreoElectronico.CausesValidation = false;
                    this.txtClienteExclusivo.Focus();

                    
                    this.bClienteSeleccionado = true;
                    // The name is the given names and the first surname joined by one space.
                    this.txtNombreCliente.Value = ctCliente.Nombres + " " + ctCliente.Apellido1;
                    // Both branches add the same prefix, so any non-empty number is stored as
                    // (504) followed by it, e.g. 22334455 becomes (504)22334455; an empty number
                    // leaves the box as it was.
                    if (ctCliente.Telefono_Fijo.Length == 8)
                    {
                        this.txtTelefono.Value = "(504)" + ctCliente.Telefono_Fijo;
                    }
                    else if (ctCliente.Telefono_Fijo.Length > 0)
                    {
                        this.txtTelefono.Value = "(504)" + ctCliente.Telefono_Fijo;
                    }

                    if (ctCliente.Celular.Length == 8)
                    {
                        this.txtCelular.Value = "(504)" + ctCliente.Celular;
                    }
                    else if (ctCliente.Celular.Length > 0)
                    {
                        this.txtCelular.Value = "(504)" + ctCliente.Celular;
                    }
                    
                    this.txtCorreoElectronico.Value = ctCliente.Correo_Electronico.ToLower().Trim();
                    this.cmbFormaPago.Focus();
                    this.cmbFormaPago.ReadOnly = false;
                    this.cmbTipoPago.ReadOnly = false;
                    this.txtNombreCliente.ReadOnly = true;

                    this.cmbFormaPago.Focus();

                    this.txtNombreCliente.CausesValidation =
                    this.txtCuentaCredito.CausesValidation =
                    this.txtTelefono.CausesValidation =
                    this.txtCelular.CausesValidation =
                    this.txtCorreoElectronico.CausesValidation = true;

                }
            }
        }
        #endregion

        /// <summary>
        /// Loads the header from a credit account number, like the accepted path of the name
        /// lookup. CCP accounts get form 1 and type 1, show the payment-form change button and keep
        /// name and form editable; other accounts take their stored form and type, lock name and
        /// form and open the purchase order. In both cases the payment type is left editable and
        /// ClienteCreditoSeleccionado is raised.
        /// </summary>
        public void Cargar_configuracion_cliente_Credito(string cuenta_credito)
        {
            this.clientecredito = new Galnelin.Core.ClienteCredito(this.psConnection);
            this.clientecredito.RecuperarRegistro(cuenta_credito);
            this.cliente = new Galnelin.Core.Cliente(this.psConnection);
            this.cliente.RecuperarRegistro(this.clientecredito.CodigoCliente);
            if (this.clientecredito.Recuperado)
            {
                this.txtCodigoCliente.Value = this.clientecredito.CodigoCliente;
                this.txtCuentaCredito.Value = this.clientecredito.CuentaCredito;
                this.txtNombreCliente.Value = this.clientecredito.NombreLegal;
                this.txtTelefono.Value = cliente.Telefono1.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "");
                this.txtCelular.Value = cliente.Celular.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "");
                this.txtCorreoElectronico.Value = cliente.CorreoElectronico;

                if (this.clientecredito.Es_CCP)
                {
                    this.cmbFormaPago.Value = 1;
                    this.cmbTipoPago.Value = 1;
                    this.cmdCambiarFormaPago.Visible = true;
                    this.txtNombreCliente.ReadOnly = false;
                    this.cmbFormaPago.ReadOnly = false;
                    this.cmbFormaPago.Enabled = true;
                    this.txtOrdenCompra.ReadOnly = true;
                    // Es_CCP is set only in this branch; the other branch leaves its previous
                    // value.
                    this.Es_CCP = true;
                }
                else
                {
                    this.cmbFormaPago.Value = this.clientecredito.FormaPago;
                    this.cmbTipoPago.Value = this.clientecredito.TipoPago;
                    this.txtNombreCliente.ReadOnly = true;
                    this.cmbFormaPago.ReadOnly = true;
                    this.txtOrdenCompra.ReadOnly = false;
                }

                this.cmbTipoPago.ReadOnly = false;
                this.TriggerClienteCreditoSeleccionado(this.clientecredito);
            }
        }

        /// <summary>
        /// Fills the header from the exclusive loyalty customer of a ticket reread by id, with the
        /// same field and lock changes as txtClienteExclusivo_ValueChanged but different phone
        /// rules.
        /// </summary>
        public void cargar_cliente_exclusivo(int ticket_id)
        {
            int cliente_id = 0;
            Core.Televentas.Ticket ctTicket = new Ticket(this.psConnection);
            ctTicket.RecuperarRegistro(ticket_id);
            if (ctTicket.Recuperado)
            {
                cliente_id = ctTicket.ClienteIDExclusivo;
                global::Core.Lealtad.Clases.ClienteLealtad ctCliente = new global::Core.Lealtad.Clases.ClienteLealtad(this.psConnection);
                ctCliente.RecuperarRegistro(cliente_id);
                if (ctCliente.Recuperado)
                {
                    this.txtNombreCliente.CausesValidation =
                    this.txtCuentaCredito.CausesValidation =
                    this.txtTelefono.CausesValidation =
                    this.txtCelular.CausesValidation =
                    this.txtCorreoElectronico.CausesValidation = false;
                    this.txtClienteExclusivo.Focus();


                    this.bClienteSeleccionado = true;
                    this.txtNombreCliente.Value = ctCliente.Nombres + " " + ctCliente.Apellido1;
                    // Eight-character numbers get the (504) prefix, longer ones are kept as they
                    // are and shorter non-empty ones are not written: 22334455 becomes
                    // (504)22334455, (504)22334455 stays, 2233 leaves the box unchanged.
                    if (ctCliente.Telefono_Fijo.Length == 8)
                    {
                        this.txtTelefono.Value = "(504)" + ctCliente.Telefono_Fijo;
                    }
                    else if (ctCliente.Telefono_Fijo.Length > 8)
                    {
                        this.txtTelefono.Value = ctCliente.Telefono_Fijo;
                    }

                    if (ctCliente.Celular.Length == 8)
                    {
                        this.txtCelular.Value = "(504)" + ctCliente.Celular;
                    }
                    else if (ctCliente.Celular.Length > 8)
                    {
                        this.txtCelular.Value = ctCliente.Celular;
                    }
                    
                    this.txtCorreoElectronico.Value = ctCliente.Correo_Electronico.ToLower().Trim();
                    this.cmbFormaPago.Focus();
                    this.cmbFormaPago.ReadOnly = false;
                    this.cmbTipoPago.ReadOnly = false;
                    this.txtNombreCliente.ReadOnly = true;

                    this.cmbFormaPago.Focus();

                    this.txtNombreCliente.CausesValidation =
                        this.txtCuentaCredito.CausesValidation =
                        this.txtTelefono.CausesValidation =
                        this.txtCelular.CausesValidation =
                        this.txtCorreoElectronico.CausesValidation = true;
                }
            }
        }

        #region Instancia de Forma de Pago



        /// <summary>
        /// Financing data chosen in frmCambiarFormaPago: issuer code, interest rate and months.
        /// LimpiarControl zeroes them, and a zero issuer is what makes form 4 ask for financing.
        /// </summary>
        public int CodigoEmisorExtraF
        {
            get { return this.vCodigoEmisorExtraF; }
            set { this.vCodigoEmisorExtraF = value; }
        }
        public decimal TasaInteresExtraF
        {
            get { return this.vTasaInteresExtraF; }
            set { this.vTasaInteresExtraF = value; }
        }
        public int NumMeses
        {
            get { return this.nMeses; }
            set { this.nMeses = value; }
        }
        private int vCodigoEmisorExtraF = 0;
        private decimal vTasaInteresExtraF = 0;
        private int nMeses = 0;
        /// <summary>
        /// Reacts to every payment-form change, with no key-flag test. Form 4 opens the change
        /// dialog fixed on 4 when no issuer is stored yet, copying issuer and rate on OK and
        /// zeroing them on cancel; NumMeses is not taken here. Forms 5 and 6 drop the credit
        /// account and reopen the name box. Other forms do nothing.
        /// </summary>
        private void cmbFormaPago_ValueChanged(object sender, EventArgs e)
        {
            if (this.cmbFormaPago.Value != null && this.cmbFormaPago.Value != System.DBNull.Value)
            {
                switch ((int)this.cmbFormaPago.Value)
                {
                    case 4:
                        
                        if (this.CodigoEmisorExtraF == 0)
                        {
                            // The dialog starts from form 1 and is then forced and locked to 4, so
                            // the user can only fill in the financing details.
                            Forms.frmCambiarFormaPago cambioFormaPago = new Forms.frmCambiarFormaPago(1, psConnection, sSucursal);
                            cambioFormaPago.cmbFormaPagoNueva.Value = 4;
                            cambioFormaPago.cmbFormaPagoNueva.Enabled = false;
                            cambioFormaPago.cmbFormaPagoNueva.ReadOnly = true;
                            if (cambioFormaPago.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                this.CodigoEmisorExtraF = cambioFormaPago.CodigoEmisorExtraF;
                                this.TasaInteresExtraF = cambioFormaPago.TasaInteresExtraF;
                            }
                            else
                            {
                                this.CodigoEmisorExtraF = 0;
                                this.TasaInteresExtraF = 0;
                            }
                        }
                        break;
                    case 5:
                    case 6:
                        this.txtCuentaCredito.Value = null;
                        txtNombreCliente.ReadOnly = false;
                        break;
                }
            }
        }
        #endregion

        private void txtNombreCliente_TextChanged(object sender, EventArgs e)
        {
            if (this.proCambioNombreCliente)
            {
                this.proCambioNombreCliente = false;
            }
        }

        private void txtCuentaCredito_ValueChanged(object sender, EventArgs e)
        {

        }
    }
}
