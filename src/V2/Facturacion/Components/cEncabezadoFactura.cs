/*
 * Holds the client and payment header of an invoice or quote screen. The user types a client name,
 * and validating that name either finds a matching credit account through a search dialog and
 * fills and locks the header from it, or falls back to a cash sale under the code '99X-99'. Enter
 * moves focus along a fixed chain of fields that ends in ClienteEditadoCompletamente, which locks
 * the fields and raises FinEdicion, while F5, F8, F9 and F12 are passed to the host through
 * TeclaPresionada. The F8 and F12 flags also switch off the validating and value-changed logic
 * while code fills fields, and LimpiarControl clears them again. PGConexion and Sucursal must be
 * assigned before any lookup, and payment type 1 is Contado and 2 Crédito, as in the combo items.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Core.Lealtad.Clases;
using Galnelin.Core;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public partial class cEncabezadoFactura : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Billing kind set through TipoFacturacion; it is also handed to the payment-method
        /// dialogs as pro_TipoFacturacion.
        /// </summary>
        Galnelin.Core.Tools.TipoFacturacion tfTipoFacturacion;        
        /// <summary>
        /// Signature of TeclaPresionada: the host receives the raw key event of F5, F8, F9 or F12
        /// from whichever field had focus.
        /// </summary>
        public delegate void TeclaPresionada_(System.Windows.Forms.KeyEventArgs Tecla);
        public delegate void EdicionFinalizada();       
        public delegate void CambioFormaPago();
        public delegate void ClienteCreditoSeleccionado_(Galnelin.Core.ClienteCredito pClienteCreditoSeleccionado);
        /// <summary>
        /// Set once a loyalty client is loaded in txtClienteExclusivo_ValueChanged; while true,
        /// entering the control puts focus on the landline instead of the name. LimpiarControl does
        /// not reset it.
        /// </summary>
        bool bClienteSeleccionado = false;
        /// <summary>
        /// Connection for every lookup here. The Cliente and ClienteCredito records are built on
        /// it, and the name validation passes it by ref to CargarConexion, so it may be replaced
        /// there.
        /// </summary>
        Devart.Data.PostgreSql.PgSqlConnection psConnection;
        /// <summary>
        /// Branch code used for the credit-client search, the payment-method dialogs and reading
        /// the branch's loyalty-discount setting.
        /// </summary>
        string sSucursal;
        /// <summary>
        /// Credit account currently in the header; it is replaced by a fresh empty object on clear
        /// and on the cash fallback.
        /// </summary>
        Galnelin.Core.ClienteCredito clientecredito;
        Galnelin.Core.Cliente cliente;                
        string sUser;
        /// <summary>
        /// Raised from cmbTipoPago_ValueChanged with a boxed bool as sender: true when the type
        /// becomes 1, false when it is emptied; nothing is raised for type 2.
        /// </summary>
        public event EventHandler onCambioTipoPago;

        /// <summary>
        /// RTN picked in frmConsultaRtnCliente after a cash fallback or a name change; it is set
        /// just before cargarRtnCliente is raised.
        /// </summary>
        public string rtnCliente { get; set; }
        /// <summary>
        /// Key flags. F8 or F12 being true turns off the Validating handlers and most of
        /// cmbTipoPago_ValueChanged, and code that writes several fields sets F8 around the writes.
        /// Once a key press sets them they stay set until LimpiarControl clears them; F5 and F9 are
        /// only set and cleared here.
        /// </summary>
        public bool bTeclaF5Presionada = false;
        public bool bTeclaF8Presionada = false;
        public bool bTeclaF9Presionada = false;
        public bool bTeclaF12Presionada = false;
        private int iCodigoTipoPrecio = 0;
        /// <summary>
        /// Name copied into txtNombreCliente when the owner checkbox is ticked.
        /// </summary>
        string nombreClienteParaOT = "";
        bool bEsOrdenTrabajo = false;
        /// <summary>
        /// Extra-financing issuer, rate and months, filled from frmCambiarFormaPago; an issuer of 0
        /// makes choosing payment method 4 open that dialog.
        /// </summary>
        int vCodigoEmisorExtraF = 0;
        decimal vTasaInteresExtraF = 0;
        int nMeses = 0;

        /// <summary>
        /// Raised after an RTN lookup so the host can read rtnCliente; the sender is the object
        /// that started the lookup.
        /// </summary>
        public event EventHandler cargarRtnCliente;

        public cEncabezadoFactura()
        {
            InitializeComponent();            
        }

        #region Propiedades
        /// <summary>
        /// When true, LimpiarControl only clears the loyalty id and the error marks and keeps the
        /// rest of the header.
        /// </summary>
        [CategoryAttribute("Data"),
         DescriptionAttribute("Determina si la factura o cotizacion viene de una orden de trabajo")]
        public bool EsOrdenTrabajo
        {
            get { return bEsOrdenTrabajo; }
            set { bEsOrdenTrabajo = value; }
        }
        [CategoryAttribute("Data"),
        DescriptionAttribute("Usuario Actual del Sistema")]
        public string User
        {
            get
            {
                return sUser;
            }
            set
            {
                sUser = value;
            }
        }

        [CategoryAttribute("Data"),
        DescriptionAttribute("Conexion con la Base de Datos")]
        public Devart.Data.PostgreSql.PgSqlConnection PGConexion
        {
            get
            {
                return psConnection;
            }
            set
            {
                psConnection = value;
            }
        }

        [CategoryAttribute("Data"),
        DescriptionAttribute("Sucursal en la que se factura")]
        public string Sucursal
        {
            get
            {
                return sSucursal;
            }
            set
            {
                sSucursal = value;
            }
        }

        /// <summary>
        /// Both accessors trim, so the setter needs a non-null value.
        /// </summary>
        [CategoryAttribute("Data"),
        DescriptionAttribute("Codigo de Cliente asignado a la Factura")]
        public string CodigoCliente
        {
            set
            {
                txtCodigoCliente.Text = value.Trim();
            }
            get
            {
                return txtCodigoCliente.Text.Trim();
            }
        }

        /// <summary>
        /// Trimmed both ways; RecuperarCotizacion uses it to hold and test the quote's account
        /// number.
        /// </summary>
        [CategoryAttribute("Data"),
        DescriptionAttribute("Cuenta Credito del Cliente asignado a la Factura")]
        public string CuentaCredito
        {
            set
            {
                txtCuentaCredito.Text = value.Trim();
            }
            get
            {
                return txtCuentaCredito.Text.Trim();
            }
        }

        [CategoryAttribute("Data"),
        DescriptionAttribute("Nombre del Cliente de la Factura")]
        public string NombreCliente
        {
            set
            {
                txtNombreCliente.Text = value.Trim();
            }
            get
            {
                return txtNombreCliente.Text.Trim();
            }
        }

        /// <summary>
        /// The field's mask takes eight digits; the getter returns the editor value converted to
        /// text.
        /// </summary>
        [CategoryAttribute("Data"),
        DescriptionAttribute("Telefono Fijo del Cliente")]
        public string Telefono
        {
            set
            {
                txtTelefono.Value = value;
            }
            get
            {
                return txtTelefono.Value.ToString();
            }
        }

        [CategoryAttribute("Data"),
        DescriptionAttribute("Telefono Celular del Cliente")]
        public string Celular
        {
            set
            {
                txtCelular.Value = value;
            }
            get
            {
                return txtCelular.Value.ToString();
            }
        }

        /// <summary>
        /// The setter trims but the getter returns the text unchanged; the field forces lower case
        /// as it is typed.
        /// </summary>
        [CategoryAttribute("Data"),
        DescriptionAttribute("Correo Electronico del Cliente")]
        public string CorreoElectronico
        {
            set
            {
                txtCorreoElectronico.Text = value.Trim();
            }
            get
            {
                return txtCorreoElectronico.Text;
            }
        }

        /// <summary>
        /// Writes go straight to the combo and so fire cmbFormaPago_ValueChanged, which may open
        /// the extra-financing dialog when the value is 4.
        /// </summary>
        [CategoryAttribute("Data"),
        DescriptionAttribute("Forma de Pago de la Factura")]
        public object FormaPago
        {
            set
            {
                cmbFormaPago.Value = value;
            }
            get
            {
                return cmbFormaPago.Value;
            }
        }

        /// <summary>
        /// Setting this fires cmbTipoPago_ValueChanged; callers that want no focus moves or locking
        /// set bTeclaF8Presionada first, as RecuperarCotizacion does.
        /// </summary>
        [CategoryAttribute("Data"),
        DescriptionAttribute("Tipo de Pago de la Factura")]
        public object TipoPago
        {
            set
            {
                cmbTipoPago.Value = value;
            }
            get
            {
                return cmbTipoPago.Value;
            }
        }

        [CategoryAttribute("Data"),
        DescriptionAttribute("Tipo de Facturacion")]
        public Galnelin.Core.Tools.TipoFacturacion TipoFacturacion
        {
            set
            {
                tfTipoFacturacion = value;
                // For warehouse transfers and delivery notes the card options are taken off the
                // payment-method list.
                if (tfTipoFacturacion == Galnelin.Core.Tools.TipoFacturacion.TFTransferenciaAlmacenes || tfTipoFacturacion == Galnelin.Core.Tools.TipoFacturacion.TFConduceAlmacenes)
                {
                    // Removal goes from the highest index down so earlier removals don't shift the
                    // positions still to be removed: in the designer order, index 4 is CCP
                    // (Tarjeta), 1 Tarjeta Débito and 0 Tarjeta Crédito. Any exception is
                    // swallowed, and the items are not put back if the type later changes.
                    try
                    {
                        //Quitamos opciones de la forma de pago
                        cmbFormaPago.Items.RemoveAt(4); //Eliminamos la opcion CCP (Tarjeta)
                        cmbFormaPago.Items.RemoveAt(1);//Eliminamos la opcion de Tarjeta de debito;                                
                        cmbFormaPago.Items.RemoveAt(0);//Eliminamos la opcion de Tarjeta de credito;                                                
                    }
                    catch (Exception) { }
                }
            }
            get
            {
                return tfTipoFacturacion;
            }
        }

        /// <summary>
        /// Raised only after the user confirms a new method in cmdCambiarFormaPago_Click.
        /// </summary>
        [DescriptionAttribute("Evento que se dispara cuando se cambia la forma de pago")]
        [CategoryAttribute("Data")]
        public event CambioFormaPago OnCambioFormaPago;

        /// <summary>
        /// Raised by ClienteEditadoCompletamente, after the fields have been locked.
        /// </summary>
        [DescriptionAttribute("Evento que se dispara cuando se termina la edicion de este control")]
        [CategoryAttribute("Data")]
        public event EdicionFinalizada FinEdicion;        

        [DescriptionAttribute("Evento que se dispara se presiona la tecla F8, F9, F12 o F5")]
        [CategoryAttribute("Keys")]
        public event TeclaPresionada_ TeclaPresionada;
        
        /// <summary>
        /// Reads Text but writes Value.
        /// </summary>
        [CategoryAttribute("Data"),
        DescriptionAttribute("Orden de Compra si es al credito")]
        public string OrdenCompra
        {
            get
            {
                return txtOrdenCompra.Text;
            }
            set
            {
                txtOrdenCompra.Value = value;
            }
        }

        [CategoryAttribute("Data"),
        DescriptionAttribute("Objeto de Cliente")]
        public Galnelin.Core.Cliente Cliente
        {
            set
            {
                cliente = value;
            }
            get
            {
                return cliente;
            }
        }

        [CategoryAttribute("Data"),
        DescriptionAttribute("Evento que se dispara cuando se selecciona el cliente credito")]
        public event ClienteCreditoSeleccionado_ ClienteCreditoSeleccionado;
        
        /// <summary>
        /// Each lookup or clear replaces this with a new object, so a reference taken earlier keeps
        /// pointing at the old record.
        /// </summary>
        [CategoryAttribute("Data"),
        DescriptionAttribute("Devuelve objeto Tipo Cliente Credito")]
        public Galnelin.Core.ClienteCredito ClienteCredito
        {
            set
            {
                clientecredito = value;
            }
            get
            {
                return clientecredito;
            }
        }

        [CategoryAttribute("Data"),
        DescriptionAttribute("Devuelve la persona representante de la cuenta credito")]
        public string Atencion
        {
            set
            {
                txtAtencion.Value = value;
            }
            get
            {
                return txtAtencion.Text;
            }
        }

        [CategoryAttribute("Data"),
         DescriptionAttribute("Devuelve el codigo de la Lista de Precios Especiales")]
        public int CodigoTipoPrecio
        {
            get
            {
                return iCodigoTipoPrecio;
            }
        }

        [CategoryAttribute("Data"),
        DescriptionAttribute("Establece y devuelve el cliente de la orden de trabajo")]
        public string NombreClienteParaOT
        {
            get { return nombreClienteParaOT; }
            set { nombreClienteParaOT = value; }
        }
        #endregion

        public int TipOCliente { get; set; }

        /// <summary>
        /// Ends header editing: it locks the fields through DesHabilitarControles and then tells
        /// the host through FinEdicion. It is reached from the last Enter in the key chain, from
        /// choosing Contado, from loading a quote and from both change dialogs.
        /// </summary>
        protected virtual void ClienteEditadoCompletamente()
        {
            DesHabilitarControles(true);
            if (FinEdicion != null)
                FinEdicion();
            
        }
        
        /// <summary>
        /// Every caller here passes true. It locks the payment method and the name, and the order
        /// field becomes editable only for type 2 (Crédito); with no type chosen yet, focus goes to
        /// the type combo instead.
        /// </summary>
        private void DesHabilitarControles(bool DesHabilitar)
        {
            cmbFormaPago.ReadOnly = DesHabilitar;
            cmbFormaPago.ReadOnly = DesHabilitar;
            txtNombreCliente.ReadOnly = DesHabilitar;

            // The (int) casts in this file unbox, so the combo values must be boxed ints, as the
            // designer items and the callers here supply.
            if (cmbTipoPago.Value != null && cmbTipoPago.Value != DBNull.Value)
                if ((int)cmbTipoPago.Value == 2)
                    txtOrdenCompra.ReadOnly = false;
                else
                    txtOrdenCompra.ReadOnly = true;
            else
                cmbTipoPago.Focus();
        }
        protected virtual void ClienteTeclaPresionada(KeyEventArgs tecla)
        {
            if (TeclaPresionada != null)
            {
                TeclaPresionada(tecla);
            }
        }

        /// <summary>
        /// Raise helpers: each does nothing when no handler is attached.
        /// </summary>
        protected virtual void CambioFormaPagoTrigger()
        {
            if (OnCambioFormaPago != null)
                OnCambioFormaPago();
        }

        protected virtual void TriggerClienteCreditoSeleccionado(Galnelin.Core.ClienteCredito pClienteCredito)
        {
            if (ClienteCreditoSeleccionado != null)
                ClienteCreditoSeleccionado(pClienteCredito);
        }

        /// <summary>
        /// Enter after the name jumps to the purchase order for a credit sale (type 2) and
        /// otherwise to the mobile field, skipping the landline. F5, F8, F9 and F12 set their flag
        /// before they are forwarded, so validation is already off for F8 and F12 when the host
        /// reacts.
        /// </summary>
        public void txtNombreCliente_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    if (cmbTipoPago.Value != null && cmbTipoPago.Value != DBNull.Value)
                    {
                        if ((int)cmbTipoPago.Value == 2)
                            txtOrdenCompra.Focus();
                        else
                            txtCelular.Focus();
                    }
                    else
                        txtCelular.Focus();
                    break;
                case Keys.F12:                    
                    bTeclaF12Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:                    
                    bTeclaF5Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:                    
                    bTeclaF8Presionada = true;
                    ClienteTeclaPresionada(e);                    
                    break;
                case Keys.F9:                    
                    bTeclaF9Presionada = true;
                    ClienteTeclaPresionada(e);                    
                    break;
                // F6 and F7 are caught but do nothing in this field.
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }
        }

        /// <summary>
        /// Same key handling as the name field, with Enter going on to the mobile number.
        /// </summary>
        private void txtTelefono_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    txtCelular.Focus();
                    break;
                case Keys.F12:                    
                    bTeclaF12Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:                    
                    bTeclaF5Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:                    
                    bTeclaF8Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:                    
                    bTeclaF9Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }
        }

        /// <summary>
        /// Enter moves to the e-mail field.
        /// </summary>
        private void txtCelular_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    txtCorreoElectronico.Focus();
                    break;
                case Keys.F12:                    
                    bTeclaF12Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:                    
                    bTeclaF5Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:                    
                    bTeclaF8Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:                    
                    bTeclaF9Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }

        }

        /// <summary>
        /// Enter moves to the payment-method combo.
        /// </summary>
        private void txtCorreoElectronico_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    cmbFormaPago.Focus();
                    break;
                case Keys.F12:                    
                    bTeclaF12Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    
                    bTeclaF5Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:                    
                    bTeclaF8Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:                    
                    bTeclaF9Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }

        }

        /// <summary>
        /// Enter moves on to the type combo, whose own Enter handler either ends the edit or goes
        /// to the purchase order.
        /// </summary>
        private void cmbFormaPago_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    cmbTipoPago.Focus();
                    break;
                case Keys.F12:                    
                    bTeclaF12Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    bTeclaF5Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:                    
                    bTeclaF8Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:                    
                    bTeclaF9Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }

        }

        /// <summary>
        /// Focus lands on the name until a loyalty client has been loaded, and on the landline
        /// after that.
        /// </summary>
        private void cEncabezadoFactura_Enter(object sender, EventArgs e)
        {
            if (!bClienteSeleccionado)
                this.txtNombreCliente.Focus();
            else
                this.txtTelefono.Focus();
        }

        /// <summary>
        /// Each Enter handler selects the whole content, so typing replaces it.
        /// </summary>
        private void txtCodigoCliente_Enter(object sender, EventArgs e)
        {
            ((UltraTextEditor)sender).SelectAll();
        }

        private void txtCuentaCredito_Enter(object sender, EventArgs e)
        {
            ((UltraTextEditor)sender).SelectAll();
        }

        private void txtNombreCliente_Enter(object sender, EventArgs e)
        {
            ((UltraTextEditor)sender).SelectAll();
        }

        private void txtTelefono_Enter(object sender, EventArgs e)
        {
            ((Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit)sender).SelectAll();
        }

        private void txtCelular_Enter(object sender, EventArgs e)
        {
            ((Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit)sender).SelectAll();
        }

        private void txtCorreoElectronico_Enter(object sender, EventArgs e)
        {
            ((UltraTextEditor)sender).SelectAll();
        }

        private void cmbFormaPago_Enter(object sender, EventArgs e)
        {
            ((UltraComboEditor)sender).SelectAll();
        }

        private void cmbTipoPago_Enter(object sender, EventArgs e)
        {
            ((UltraComboEditor)sender).SelectAll();
        }

        /// <summary>
        /// Resets the header for a new document. bTeclaF8Presionada is set first so that emptying
        /// the combos skips the value-changed logic, and all four flags are cleared at the end,
        /// which turns validation back on. The records are rebuilt on the current connection, so
        /// PGConexion has to be assigned before this is called.
        /// </summary>
        public void LimpiarControl()
        {
            // The loyalty id is cleared in both branches; its value-changed handler ignores empty
            // values.
            txtClienteExclusivo.Value = DBNull.Value;
            if (!bEsOrdenTrabajo)
            {

                bTeclaF8Presionada = true;
                ErrorProveedor.Clear();
                // The code field gets '99X-99', the same code the cash fallback and quote loading
                // use.
                txtCodigoCliente.Value = "99X-99";
                txtCuentaCredito.Value = DBNull.Value;
                txtNombreCliente.Value = DBNull.Value;
                txtTelefono.Value = DBNull.Value;
                txtCelular.Value = DBNull.Value;
                txtCorreoElectronico.Value = DBNull.Value;
                txtOrdenCompra.Value = DBNull.Value;
                txtAtencion.Value = DBNull.Value;
                cmbFormaPago.Value = DBNull.Value;
                cmbTipoPago.Value = DBNull.Value;
                txtClienteExclusivo.Value = DBNull.Value;
                // Text is also emptied, since in DropDown style the combos take typed text as well
                // as items.
                cmbFormaPago.Text = "";
                cmbTipoPago.Text = "";
                chkFacturarANombreDelDueño.Checked = false;
                // Extra-financing data is reset, so the next choice of method 4 opens the
                // financing dialog again.
                CodigoEmisorExtraF = 0;
                TasaInteresExtraF = 0;
                NumMeses = 0;
                // Fresh empty records, so nothing of the previous client carries over into the
                // next document.
                cliente = new Galnelin.Core.Cliente(psConnection);
                clientecredito = new Galnelin.Core.ClienteCredito(psConnection);
                txtNombreCliente.ReadOnly = false;
                this.txtNombreCliente.Focus();
                cmbTipoPago.ReadOnly = true;
                cmbFormaPago.ReadOnly = true;
                txtOrdenCompra.ReadOnly = true;
                cmdCambiarNombreCliente.Visible = false;
                cmdCambiarFormaPago.Visible = false;
                bTeclaF12Presionada = false;
                bTeclaF8Presionada = false;
                bTeclaF5Presionada = false;
                bTeclaF9Presionada = false; 
            }
            else
                ErrorProveedor.Clear();


        }

        /// <summary>
        /// Runs on every change of payment type, including changes made by code. It first tells the
        /// host through onCambioTipoPago, and the rest is skipped while F8 or F12 is set. With a
        /// method already chosen, type 1 shows the change-name button, clears and locks the
        /// purchase order and ends the edit, while type 2 unlocks the purchase order and focuses
        /// it. With no method, focus goes back to the name if that is empty and to the method combo
        /// otherwise.
        /// </summary>
        private void cmbTipoPago_ValueChanged(object sender, EventArgs e)
        {
            if (cmbTipoPago.Value != DBNull.Value && cmbTipoPago.Value != null)
            {
                // Compared as text here, unlike the int cast below.
                if (cmbTipoPago.Value.ToString() == "1")
                {
                    if (onCambioTipoPago != null)
                        onCambioTipoPago(true, new EventArgs());
                }
            }
            else
            {
                if (onCambioTipoPago != null)
                    onCambioTipoPago(false, new EventArgs());
            }

                if (!bTeclaF8Presionada && !bTeclaF12Presionada)
            {                
                if (cmbFormaPago.Value != null && cmbFormaPago.Value != DBNull.Value)
                {
                    if (((UltraComboEditor)sender).Value == DBNull.Value || ((UltraComboEditor)sender).Value == null)
                    {
                        this.cmdCambiarNombreCliente.Visible = false;
                        return;
                    }

                    switch ((int)((UltraComboEditor)sender).Value)
                    {
                        case 1:
                            this.cmdCambiarNombreCliente.Visible = true;
                            this.txtOrdenCompra.Value = DBNull.Value;
                            this.txtOrdenCompra.ReadOnly = true;
                            ClienteEditadoCompletamente();
                            break;
                        case 2:
                            txtOrdenCompra.ReadOnly = false;
                            txtOrdenCompra.Focus();
                            break;                        
                    }
                }
                else                
                    if (txtNombreCliente.Value == DBNull.Value || txtNombreCliente.Value == null)
                        txtNombreCliente.Focus();
                    else
                        cmbFormaPago.Focus();
            }
        }

        private void txtOrdenCompra_ValueChanged(object sender, EventArgs e)
        {
            

        }

        /// <summary>
        /// Loads a credit account by number. For a CCP account only the method (pFormaPago) and
        /// type 1 are set and the client fields are left as they are; any other account fills the
        /// header from the account and client records and locks it, as the name search does. In
        /// both cases the purchase order is locked, Es_CCP copies the account and
        /// ClienteCreditoSeleccionado is raised. If the account is not found nothing is shown,
        /// though both record fields have already been replaced.
        /// </summary>
        public void CargarCuenta_Credito_ClienteExpertoCCP(string pCuentaCredito, int pFormaPago)
        {            

            clientecredito = new Galnelin.Core.ClienteCredito(psConnection);
            clientecredito.RecuperarRegistro(pCuentaCredito);
            cliente = new Galnelin.Core.Cliente(psConnection);
            cliente.RecuperarRegistro(clientecredito.CodigoCliente);            

            if (clientecredito.Recuperado)
            {
                if(clientecredito.Es_CCP)
                {
                    cmbFormaPago.Value = pFormaPago;
                    cmbTipoPago.Value = 1;
                }
                else
                {
                    cmbFormaPago.Value = clientecredito.FormaPago;
                    cmbTipoPago.Value = clientecredito.TipoPago;
                    txtCodigoCliente.Value = clientecredito.CodigoCliente;
                    txtCuentaCredito.Value = clientecredito.CuentaCredito;
                    txtNombreCliente.Value = clientecredito.NombreLegal;
                    // Brackets, dashes, spaces and underscores are stripped so the number fits the
                    // eight-digit mask; for example '2234-5678' becomes '22345678'.
                    txtTelefono.Value = cliente.Telefono1.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "");
                    txtCelular.Value = cliente.Celular.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "");
                    txtCorreoElectronico.Value = cliente.CorreoElectronico;
                    txtNombreCliente.ReadOnly = true;
                    cmbTipoPago.ReadOnly = true;
                    cmbFormaPago.ReadOnly = true;
                }                
                txtOrdenCompra.ReadOnly = true;
                                
                Es_CCP = clientecredito.Es_CCP;

                TriggerClienteCreditoSeleccionado(clientecredito);
            }
            
            
        }

        /// <summary>
        /// Set from the loaded credit account; LimpiarControl does not reset it.
        /// </summary>
        public bool Es_CCP { get; set; }

        /// <summary>
        /// Runs when focus leaves the name while it is editable and neither F8 nor F12 is set. An
        /// empty name cancels the move and shows an error mark. Otherwise the name is searched
        /// among the branch's credit clients: picking one fills and locks the header and unlocks
        /// the purchase order, while no matches or a cancelled dialog lead to the cash fallback. If
        /// CargarConexion returns false, neither happens and the name is accepted as typed.
        /// </summary>
        public void txtNombreCliente_Validating(object sender, CancelEventArgs e)
        {            
            Boolean bLimpiar = false;

            if (!bTeclaF8Presionada && !bTeclaF12Presionada && !((UltraTextEditor)sender).ReadOnly)
            {
                if (((UltraTextEditor)sender).Value == null || ((UltraTextEditor)sender).Value == DBNull.Value || ((UltraTextEditor)sender).Text.Trim() == "")
                {
                    ErrorProveedor.SetError(((UltraTextEditor)sender), "No se puede continuar!, Debe solicitar el nombre del cliente!!");
                    e.Cancel = true;
                }
                else
                {
                    ErrorProveedor.Clear();

                    // psConnection is passed by ref, so it may be replaced here before the search
                    // form receives it.
                    if (global::Core.BarcodeReader.Conexion.CargarConexion(ref psConnection))
                    {
                        frmBuscarClientesCredito frmFormularioClienteCredito = new frmBuscarClientesCredito(psConnection, sSucursal, ((UltraTextEditor)sender).Text.Trim());
                        // The dialog opens only when the search found rows; zero rows go straight
                        // to the cash fallback.
                        if (frmFormularioClienteCredito.ConteoFilas > 0)
                        {
                            if (frmFormularioClienteCredito.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {

                                clientecredito = new Galnelin.Core.ClienteCredito(psConnection);
                                clientecredito.RecuperarRegistro(frmFormularioClienteCredito.CuentaCreditoSeleccionada);
                                cliente = new Galnelin.Core.Cliente(psConnection);
                                cliente.RecuperarRegistro(clientecredito.CodigoCliente);

                                if (clientecredito.Recuperado)
                                {
                                    txtCodigoCliente.Value = clientecredito.CodigoCliente;
                                    txtCuentaCredito.Value = clientecredito.CuentaCredito;
                                    txtNombreCliente.Value = clientecredito.NombreLegal;
                                    txtTelefono.Value = cliente.Telefono1.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "");
                                    txtCelular.Value = cliente.Celular.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "");
                                    txtCorreoElectronico.Value = cliente.CorreoElectronico;
                                    cmbFormaPago.Value = clientecredito.FormaPago;
                                    // Setting the type fires cmbTipoPago_ValueChanged with the
                                    // flags off. The method is already set, so a type 1 account
                                    // ends the edit there and a type 2 account focuses the
                                    // purchase order; a few lines below, the purchase order is
                                    // unlocked whatever the type.
                                    cmbTipoPago.Value = clientecredito.TipoPago;
                                    txtNombreCliente.ReadOnly = true;
                                    cmbTipoPago.ReadOnly = true;
                                    cmbFormaPago.ReadOnly = true;
                                    txtOrdenCompra.ReadOnly = false;
                                    // This path only ever sets Es_CCP to true.
                                    if (clientecredito.Es_CCP)
                                        Es_CCP = clientecredito.Es_CCP;

                                    TriggerClienteCreditoSeleccionado(clientecredito);
                                }
                                else
                                {
                                    e.Cancel = false;
                                    // The exception is not caught in this handler, so it leaves
                                    // the Validating event.
                                    throw new Exception("No se pudo recuperar el cliente credito!");
                                }                                
                            }
                            else
                                bLimpiar = true;
                        }
                        else
                            bLimpiar = true;
                    }
                        
                }
            }
            // Cash fallback: the header becomes a client with no credit account, type 1 and
            // locked, and the method is left open for the user.
            if (bLimpiar)
            {

                txtCodigoCliente.Value = "99X-99";
                clientecredito = new Galnelin.Core.ClienteCredito(psConnection);
                cliente = new Galnelin.Core.Cliente(psConnection);
                // Loads the client record for the code '99X-99' just placed in the code field.
                cliente.RecuperarRegistro(txtCodigoCliente.Text.Trim());

                txtCuentaCredito.Value = DBNull.Value;                
                txtTelefono.Value = DBNull.Value;
                txtCelular.Value = DBNull.Value;
                txtCorreoElectronico.Value = DBNull.Value;
                cmbFormaPago.Value = DBNull.Value;
                // The method is emptied before the type is set to 1. If the type actually changes,
                // its handler finds no method and sends focus to the method combo, or back to the
                // name if that is empty.
                cmbTipoPago.Value = 1;
                cmbTipoPago.ReadOnly = true;
                txtNombreCliente.ReadOnly = true;
                cmbFormaPago.ReadOnly = false;
                txtOrdenCompra.ReadOnly = true;
                e.Cancel = false;

                #region codigo de mandar a tienda default del sistema
                // The branch setting picks the next step. Without discounts for clients who lack a
                // loyalty card, the RTN lookup runs for the typed name, showing its dialog only
                // when it has rows, and the host gets cargarRtnCliente; otherwise
                // OnCargarClienteTiendaDefault asks the host to load its default client.
                Galnelin.Core.Sucursal sucursal = new Galnelin.Core.Sucursal(psConnection);
                sucursal.RecuperarRegistro(sSucursal);

                if (!sucursal.habilitar_descuentos_sin_tarjeta_lealtad)
                {
                    frmConsultaRtnCliente formulario = new frmConsultaRtnCliente(txtNombreCliente.Text, psConnection);
                    if (formulario.dsRtnClientes1.rtn_clientes.Rows.Count > 0)
                        formulario.ShowDialog();
                    // rtnCliente takes the form's rtn even when the dialog was never shown.
                    rtnCliente = formulario.rtn;
                    if (cargarRtnCliente != null)
                        cargarRtnCliente(sender, (EventArgs)e);
                }
                else
                    OnCargarClienteTiendaDefault?.Invoke(this, new EventArgs());
                #endregion
            }
        }

        public event EventHandler OnCargarClienteTiendaDefault;

        /// <summary>
        /// When focus leaves the purchase order, it is kept in line with the type: type 1 empties
        /// and locks it, type 2 keeps it editable. A missing method or type moves focus there
        /// without cancelling.
        /// </summary>
        private void txtOrdenCompra_Validating(object sender, CancelEventArgs e)
        {
            if (!bTeclaF8Presionada && !bTeclaF12Presionada)
            {
                if (cmbFormaPago.Value == null || cmbFormaPago.Value == DBNull.Value)
                {
                    cmbFormaPago.Focus();
                    return;
                }

                if (cmbTipoPago.Value == null || cmbTipoPago.Value == DBNull.Value)
                {
                    cmbTipoPago.Focus();
                    return;
                }

                switch ((int)cmbTipoPago.Value)
                {
                    case 1:
                        txtOrdenCompra.Value = DBNull.Value;
                        txtOrdenCompra.ReadOnly = true;
                        break;
                    case 2:
                        txtOrdenCompra.ReadOnly = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Last check when focus leaves the whole control: name, then method, then type must be
        /// set. The first one missing cancels the move, and every message is shown on the name
        /// field.
        /// </summary>
        private void cEncabezadoFactura_Validating(object sender, CancelEventArgs e)
        {
            if (!bTeclaF8Presionada && !bTeclaF12Presionada)
            {
                if (txtNombreCliente.Value == DBNull.Value || txtNombreCliente.Value == null)
                {
                    ErrorProveedor.SetError(txtNombreCliente, "No se puede continuar!, Debe solicitar el nombre del cliente!");
                    e.Cancel = true;
                    return;
                }
                else if (cmbFormaPago.Value == DBNull.Value || cmbFormaPago.Value == null)
                {
                    ErrorProveedor.SetError(txtNombreCliente, "Seleccione la Forma de Pago!");
                    e.Cancel = true;
                    return;
                }
                else if (cmbTipoPago.Value == DBNull.Value || cmbTipoPago.Value == null)
                {
                    ErrorProveedor.SetError(txtNombreCliente, "Seleccione el Tipo de Pago!");
                    e.Cancel = true;
                    return;
                }
                else
                {
                    switch ((int)cmbTipoPago.Value)
                    {
                        case 1:
                            break;
                        case 2:
                            break;
                    }
                }
                ErrorProveedor.Clear();
            }
        }

        /// <summary>
        /// An empty name sends focus back to it without cancelling; an empty method cancels and
        /// marks the combo.
        /// </summary>
        private void cmbFormaPago_Validating(object sender, CancelEventArgs e)
        {
            if (!bTeclaF8Presionada && !bTeclaF12Presionada)
            {
                if (txtNombreCliente.Value == DBNull.Value || txtNombreCliente.Value == null)
                {
                    txtNombreCliente.Focus();
                    return;
                }

                if (cmbFormaPago.Value == DBNull.Value || cmbFormaPago.Value == null)
                {
                    ErrorProveedor.SetError(cmbFormaPago, "Seleccione la Forma de Pago!");
                    e.Cancel = true;
                }
                else
                {
                    ErrorProveedor.Clear();
                }
            }
        }

        /// <summary>
        /// Checks name, method and type in that order: a missing method moves focus there, a
        /// missing type cancels. Both error marks go on the method combo.
        /// </summary>
        private void cmbTipoPago_Validating(object sender, CancelEventArgs e)
        {
            if (!bTeclaF8Presionada && !bTeclaF12Presionada)
            {
                if (txtNombreCliente.Value == DBNull.Value || txtNombreCliente.Value == null)
                {
                    txtNombreCliente.Focus();
                    return;
                }

                if (cmbFormaPago.Value == DBNull.Value || cmbFormaPago.Value == null)
                {
                    ErrorProveedor.SetError(cmbFormaPago, "Seleccione la Forma de Pago!");
                    cmbFormaPago.Focus();
                    return;
                }

                if (cmbTipoPago.Value == DBNull.Value || cmbTipoPago.Value == null)
                {
                    ErrorProveedor.SetError(cmbFormaPago, "Seleccione el Tipo de Pago!");
                    e.Cancel = true;
                }
                else
                    ErrorProveedor.Clear();
            }
        }

        /// <summary>
        /// Enter ends the edit unless the type is 2, in which case the purchase order comes next;
        /// other keys are ignored here.
        /// </summary>
        private void cmbTipoPago_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                    if (cmbTipoPago.Value != null && cmbTipoPago.Value != DBNull.Value)
                    {
                        if ((int)cmbTipoPago.Value == 2)
                        {
                            txtOrdenCompra.Focus();
                        }
                        else
                            ClienteEditadoCompletamente();
                    }
                    else ClienteEditadoCompletamente();
            }
        }

        /// <summary>
        /// Enter ends the edit whether or not an order number was typed, and does nothing when no
        /// type is set. Function keys set their flags but, unlike in the other fields, are not
        /// forwarded to the host.
        /// </summary>
        private void txtOrdenCompra_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                    if (cmbTipoPago.Value != null && cmbTipoPago.Value != DBNull.Value)
                    {
                        if ((int)cmbTipoPago.Value == 2)
                        {
                            if (txtOrdenCompra.Value != DBNull.Value && txtOrdenCompra.Value != null)
                            {
                                ClienteEditadoCompletamente();
                            }
                            else
                            {
                                ClienteEditadoCompletamente();
                            }
                        }
                        else
                        {
                            ClienteEditadoCompletamente();
                        }
                    }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.F12:
                        bTeclaF12Presionada = true;
                        break;
                    case Keys.F8:
                        bTeclaF8Presionada = true;
                        break;
                    case Keys.F5:
                        bTeclaF5Presionada = true;
                        break;
                    case Keys.F9:
                        bTeclaF9Presionada = true;
                        break;
                    default:                        
                        break;
                }
            }
        }

        /// <summary>
        /// In the code, account and attention fields only F12 sets its flag; F5, F8 and F9 are
        /// forwarded without touching the flags, so validation stays on after them.
        /// </summary>
        private void txtCodigoCliente_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F12:
                    bTeclaF12Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Enter goes to the name field.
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
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }

        }

        /// <summary>
        /// Enter goes to the landline.
        /// </summary>
        private void txtAtencion_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    txtTelefono.Focus();
                    break;
                case Keys.F12:
                    bTeclaF12Presionada = true;
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F5:
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F8:
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F9:
                    ClienteTeclaPresionada(e);
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }
        }

        /// <summary>
        /// Runs the same checks as the control's Validating handler, ignoring the key flags and
        /// returning the reason through message instead of an error mark. Returns true once name,
        /// method and type are all set; the type must hold a boxed int or the cast throws.
        /// </summary>
        public bool IsOk(ref string message)
        {
            if (txtNombreCliente.Value == DBNull.Value || txtNombreCliente.Value == null)
            {
                message = "No ha ingresado el nombre del cliente!";
                return false;
            }
            else if (cmbFormaPago.Value == DBNull.Value || cmbFormaPago.Value == null)
            {
                message = "Debe seleccionar la forma de pago!";
                return false;
            }
            else if (cmbTipoPago.Value == DBNull.Value || cmbTipoPago.Value == null)
            {
                message = "Debe seleccionar el Tipo de Pago!";
                return false;
            }
            else
            {
                int iTipoPago = (int)cmbTipoPago.Value;
                switch (iTipoPago)
                {
                    case 1:
                        break;
                }
            }
            return true;
        }

        //Limpia los campos y recupera los datos de la cotización.
        public void RecuperarCotizacion(Galnelin.Core.Cotizacion dCotizacion)
        {
            // The account is reset first, and the try leaves it empty when the quote has no
            // account object to read.
            CuentaCredito = "";
            try
            {
                CuentaCredito = dCotizacion.CuentaCredito.CuentaCredito;
            }
            catch { }
            //Si la cotización tiene una cuenta de credito
            if (CuentaCredito != "" && CuentaCredito != null && CuentaCredito != DBNull.Value.ToString())
            {
                // Quote with a credit account: the name and account come from the account record,
                // and type and method are both set to 2. F8 is held while they are set, so the
                // value-changed handlers neither move focus nor lock fields.
                Galnelin.Core.ClienteCredito clientecreditoCotizacion = new Galnelin.Core.ClienteCredito(psConnection);
                clientecreditoCotizacion.RecuperarRegistro(CuentaCredito);

                try
                {                                        
                    bTeclaF8Presionada = true;
                    
                    txtNombreCliente.ReadOnly = true;                                       
                    txtCuentaCredito.Value = clientecreditoCotizacion.CuentaCredito;
                    NombreCliente = clientecreditoCotizacion.Nombre;
                    ClienteCredito = clientecreditoCotizacion;
                    TipoPago = 2;
                    // Setting TFFactura goes through the setter but removes no payment options,
                    // since only transfers and delivery notes do.
                    TipoFacturacion = Galnelin.Core.Tools.TipoFacturacion.TFFactura;
                    FormaPago = 2;
                    bTeclaF8Presionada = false;
                    CuentaCredito = clientecreditoCotizacion.CuentaCredito;
                }
                catch (Exception) { }
            }
            else //si no tiene una cuenta de credito
            {
                // Quote without an account: name, type and method come from the quote and the code
                // becomes '99X-99'; an error here is shown in a warning box instead of being
                // thrown.
                try
                {
                    bTeclaF8Presionada = true;
                    txtCuentaCredito.Value = "";                     
                    CodigoCliente = "99X-99";
                    NombreCliente = dCotizacion.NombreCliente;
                    txtNombreCliente.ReadOnly = true;
                    TipoPago = dCotizacion.TipoCotizacion;
                    TipoFacturacion = Galnelin.Core.Tools.TipoFacturacion.TFFactura;
                    FormaPago = dCotizacion.FormaPago;
                    bTeclaF8Presionada = false;
                    CuentaCredito = "";
                }
                catch (Exception ex)
                {
                    global::Core.BarcodeReader.CajasdeMensajes.AvisoPrecaucion("Opcion 2 " + ex.Message);
                }
            }

            if (dCotizacion.Celular != null )
            {
                this.txtCelular.Text = dCotizacion.Celular;
            }
            try
            {
                if (dCotizacion.CorreoElectronico != null)
                {
                    txtCorreoElectronico.Value = dCotizacion.CorreoElectronico;
                }
                else
                {
                    txtCorreoElectronico.Value = DBNull.Value;
                }
            }
            catch (Exception ex)
            {
                global::Core.BarcodeReader.CajasdeMensajes.AvisoPrecaucion("QUe ondas " + ex.Message);
            }

            try
            {
                // Assigning the loyalty id fires txtClienteExclusivo_ValueChanged, which may
                // reload the name and contacts from the loyalty record and set the type to 1.
                txtClienteExclusivo.Value = dCotizacion.Cliente_Exclusivo_ID;
            }
            catch (Exception)
            {                
            }

            // The quote header always ends locked, with FinEdicion raised.
            ClienteEditadoCompletamente();

            
        }

        /// <summary>
        /// Sets the method first and then the type; both go through their value-changed handlers,
        /// so method 4 may open the financing dialog.
        /// </summary>
        public void CambiarTipoFactura(int pFormaPago, int pTipoFactura)
        {
            cmbFormaPago.Value = pFormaPago;
            cmbTipoPago.Value = pTipoFactura;
        }

        /// <summary>
        /// Ticking copies the work-order name into the name field and hides the box; unticking does
        /// nothing.
        /// </summary>
        private void chkFacturarANombreDelDueño_CheckedChanged(object sender, EventArgs e)
        {
            if(chkFacturarANombreDelDueño.Checked)
            {
                txtNombreCliente.Value = nombreClienteParaOT;
                chkFacturarANombreDelDueño.Visible = false;
                txtNombreCliente.Focus();
            }
        }

        /// <summary>
        /// F8 is held while the pointer is over the box, so clicking it, which takes focus from the
        /// name field, does not run the name validation.
        /// </summary>
        private void chkFacturarANombreDelDueño_MouseEnter(object sender, EventArgs e)
        {
            bTeclaF8Presionada = true;
        }

        private void chkFacturarANombreDelDueño_MouseLeave(object sender, EventArgs e)
        {
            bTeclaF8Presionada = false;
        }

        /// <summary>
        /// Works only while the button is visible and the type is 1; other types get a warning. A
        /// confirmed new name ends the edit and then runs the same RTN lookup as the cash fallback.
        /// </summary>
        public void cmdCambiarNombreCliente_Click(object sender, EventArgs e)
        {
            if (cmdCambiarNombreCliente.Visible)
                if (cmbTipoPago.Value != DBNull.Value && cmbTipoPago.Value != null)
                {
                    if ((int)cmbTipoPago.Value == 1)
                    {
                        Forms.frmCambioNombreCliente frmCambioCliente = new frmCambioNombreCliente();
                        if (frmCambioCliente.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            this.txtNombreCliente.Value = frmCambioCliente.txtNombreCliente.Value;
                            ClienteEditadoCompletamente();

                            frmConsultaRtnCliente formulario = new frmConsultaRtnCliente(txtNombreCliente.Text, psConnection);
                            if (formulario.dsRtnClientes1.rtn_clientes.Rows.Count > 0)
                                formulario.ShowDialog();
                            rtnCliente = formulario.rtn;
                            if (cargarRtnCliente != null)
                                cargarRtnCliente(sender, e);
                        }
                    }
                    else
                        AlertasSistema.Exclamation("Esta opcion solo es valida para Clientes de Contado!!");
                }
        }

        /// <summary>
        /// Works only once the method is locked and both combos hold values, and only for type 1.
        /// The financing fields are copied before the new method is set, so if it is 4 its
        /// value-changed handler sees the issuer from the dialog and, when that is non-zero, opens
        /// no second dialog.
        /// </summary>
        public void cmdCambiarFormaPago_Click(object sender, EventArgs e)
        {
            if (cmbFormaPago.ReadOnly)
            {
                if (cmbFormaPago.Value != null && cmbFormaPago.Value != DBNull.Value)
                    if (cmbTipoPago.Value != null && cmbTipoPago.Value != DBNull.Value)
                    {
                        if ((int)cmbTipoPago.Value == 1)
                        {
                            Forms.frmCambiarFormaPago frmformapago = new frmCambiarFormaPago((int)cmbFormaPago.Value, psConnection, sSucursal);
                            frmformapago.pro_TipoFacturacion = this.TipoFacturacion;
                            if (frmformapago.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                            {
                                //Elegi otra forma de pago (Extra Financiamiento)
                                CodigoEmisorExtraF = frmformapago.CodigoEmisorExtraF;
                                TasaInteresExtraF = frmformapago.TasaInteresExtraF;
                                NumMeses = frmformapago.NumMesesExtraF;
                                this.cmbFormaPago.Value = frmformapago.cmbFormaPagoNueva.Value;
                                ClienteEditadoCompletamente();
                                CambioFormaPagoTrigger();
                            }
                        }
                    }
            }
        }

        //Obtiene o establece el codigo del emisor extra financiamiento
        public int CodigoEmisorExtraF
        {
            get { return vCodigoEmisorExtraF; }
            set { vCodigoEmisorExtraF = value; }
        }

        //Obtiene o establece la tasa de interes extra financiamiento
        public decimal TasaInteresExtraF
        {
            get { return vTasaInteresExtraF; }
            set { vTasaInteresExtraF = value; }
        }

        public int NumMeses
        {
            get { return nMeses; }
            set { nMeses = value; }
        }
      

        /// <summary>
        /// Loads the loyalty client whose numeric id was placed in the hidden field, so the value
        /// must convert to int. Validation on five fields is switched off while focus moves, so no
        /// Validating handler can cancel the moves, and is switched back on afterwards.
        /// bClienteSeleccionado is set so that later entries into the control start at the
        /// landline.
        /// </summary>
        private void txtClienteExclusivo_ValueChanged(object sender, EventArgs e)
        {
            if (txtClienteExclusivo.Value != null && txtClienteExclusivo.Value != DBNull.Value) //si el valor del control es diferente de vacio
            {
                ClienteLealtad LealtadCliente = new ClienteLealtad(psConnection); //recueraemos el cliente exclusivo de la base de datos
                LealtadCliente.RecuperarRegistro(Convert.ToInt32(txtClienteExclusivo.Value));
                if (LealtadCliente.Recuperado)
                {
                    txtCuentaCredito.CausesValidation = txtNombreCliente.CausesValidation = txtTelefono.CausesValidation = txtCelular.CausesValidation = txtCorreoElectronico.CausesValidation = false; //deshabilitamos la validacion de estos campos para que se pueda ingresar el telefono.
                    txtClienteExclusivo.Focus();
                    bClienteSeleccionado = true;

                    #region codigo de la tienda default del sistema
                    Galnelin.Core.Sucursal sucursal = new Galnelin.Core.Sucursal(psConnection);
                    sucursal.RecuperarRegistro(sSucursal);

                    // When the branch does not allow discounts without a loyalty card, the name
                    // becomes first name plus first surname, phones are copied when not empty, and
                    // the e-mail is lower-cased and trimmed.
                    if (!sucursal.habilitar_descuentos_sin_tarjeta_lealtad)
                    {
                        txtNombreCliente.Value = LealtadCliente.Nombres + " " + LealtadCliente.Apellido1; //establecemos  el nombre del cliente
                        // Both branches assign the same value, so any non-empty phone is copied
                        // and an empty one leaves the field unchanged.
                        if (LealtadCliente.Telefono_Fijo.Length == 8) //si el telefono fijo tiene la cantidad correcta 
                        {
                            txtTelefono.Value = LealtadCliente.Telefono_Fijo; //establecemos el telefono fijo
                        }
                        else if (LealtadCliente.Telefono_Fijo.Length > 0) //caso contrario pero la cantidad sea mayor a cero
                        {
                            txtTelefono.Value = LealtadCliente.Telefono_Fijo;//establecemos el telefono fijo
                        }

                        if (LealtadCliente.Celular.Length == 8) //si  el celular tiene la cantidad de digitos correcto
                        {
                            txtCelular.Value = LealtadCliente.Celular; //establecemos el celular
                        }
                        else if (LealtadCliente.Celular.Length > 0) //caso contrario pero la cantidad sea mayor a cero
                        {
                            txtCelular.Value = LealtadCliente.Celular;//establecemos el celular
                        }
                        txtCorreoElectronico.Value = LealtadCliente.Correo_Electronico.ToLower().Trim(); //establecemos el correo electronico 
                    }
                    #endregion

                    // Whatever the branch setting, the sale becomes type 1 with the method left
                    // open and the name locked.
                    cmbFormaPago.ReadOnly = false;
                    cmbTipoPago.ReadOnly = true;
                    cmbTipoPago.Value = 1;                    
                    txtNombreCliente.ReadOnly = true;
                    txtCuentaCredito.CausesValidation = txtNombreCliente.CausesValidation = txtTelefono.CausesValidation = txtCelular.CausesValidation = txtCorreoElectronico.CausesValidation = true; //vovler a habilitar la validacion de los campos.
                    txtCelular.Focus();
                }
            }
        }

        /// <summary>
        /// Choosing method 4 while the issuer is still 0 opens the financing dialog with 4 preset
        /// and locked. On OK the financing data is stored and the name text is emptied; on cancel
        /// the issuer and rate go back to 0 while the method stays at 4.
        /// </summary>
        private void cmbFormaPago_ValueChanged(object sender, EventArgs e)
        {
            if (cmbFormaPago.Value != null && cmbFormaPago.Value != DBNull.Value && (int)cmbFormaPago.Value == 4)
            {
                if (CodigoEmisorExtraF == 0)
                {
                    frmCambiarFormaPago FrmFormaPago = new frmCambiarFormaPago(1, psConnection, sSucursal);
                    FrmFormaPago.cmbFormaPagoNueva.Value = 4;
                    FrmFormaPago.cmbFormaPagoNueva.Enabled = false;
                    FrmFormaPago.cmbFormaPagoNueva.ReadOnly = true;
                    FrmFormaPago.pro_TipoFacturacion = this.TipoFacturacion;
                    if (FrmFormaPago.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        CodigoEmisorExtraF = FrmFormaPago.CodigoEmisorExtraF;
                        TasaInteresExtraF = FrmFormaPago.TasaInteresExtraF;
                        NumMeses = FrmFormaPago.NumMesesExtraF;
                        txtNombreCliente.Text = "";
                    }
                    else
                    {
                        this.CodigoEmisorExtraF = 0;
                        this.TasaInteresExtraF = 0;
                    }
                }
            }
        }

        private void txtNombreCliente_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The customer's web order the invoice comes from, and its internal reference; empty at the counter.
        /// </summary>
        public string NumeroPedido = "";
        public string NumeroPedidoReferenciaInterna = "";
        public string nombreUsuarioCliente = "";
        public string passwordUsuarioCliente = "";

        /// <summary>
        /// The extra-financing term (months) and issuer chosen in the header.
        /// </summary>
        public int NumFinanciamiento
        {
            get { return this.NumMeses; }
        }

        /// <summary>
        /// Read-only alias of CodigoEmisorExtraF.
        /// </summary>
        public int CodEmisor
        {
            get { return this.CodigoEmisorExtraF; }
        }
    }
}
