/*
 * Collects the invoice header: payment form, invoice type, an optional manual invoice number and
 * date, and a purchase order number. The payment combo is validated first; that locks it, trims or
 * restores the Crédito entry in the type list and clears the type, so the type is always chosen
 * against the current payment form. Leaving the type combo on Crédito opens a client search and
 * checks the client's credit accounts in PostgreSQL through pscConnection. Results reach the host
 * through events, and the host must set Connection, Sucursal and User before a credit type is
 * picked, because the search and the permission checks use them.
 */
using System;
using System.Data;
using Devart.Data.PostgreSql;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galnelin.Core;
using Galnelin.Bodega.V2.Busqueda;
using Galnelin.Reportes;
using Galnelin.Bodega.V2.Facturacion.Forms;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public partial class cHeaderFactura : UserControl
    {
        /// <summary>
        /// All handlers take no arguments except InputErrorHandler, which carries a control name
        /// and a message.
        /// </summary>
        public delegate void ClienteSeleccionadoHandler();
        public delegate void EdicionFinalizadaHandler();
        public delegate void FormaPagoChangedHandler();
        public delegate void TipoFacturaChangedHandler();
        public delegate void LastControlHandler();
        public delegate void InputErrorHandler(string sControl, string sMessage);
        public delegate void ChainHandler();

        /// <summary>
        /// Each event is raised through its matching On... method below, which checks for null, so
        /// having no subscriber is fine.
        /// </summary>
        public event ClienteSeleccionadoHandler ClienteSeleccionado;
        public event EdicionFinalizadaHandler EdicionFinalizada;
        public event FormaPagoChangedHandler FormaPagoChanged;
        public event TipoFacturaChangedHandler TipoFacturaChanged;
        public event LastControlHandler LastControl;
        public event InputErrorHandler InputError;
        public event ChainHandler Chain;

        #region Variables
        /// <summary>
        /// sUser, pscConnection and soSucursal are filled only through the write-only properties
        /// User, Connection and Sucursal.
        /// </summary>
        private string sUser;
        private PgSqlConnection pscConnection;
        private Sucursal soSucursal;
        /// <summary>
        /// Set to the searched code when a credit client passes validation, or to "99X-99" by the
        /// non-credit path of CambiarTipoFactura; stays null until one of those runs.
        /// </summary>
        private string sCodigoCliente;
        #endregion
        #region Constructor

        public cHeaderFactura()
        {
            InitializeComponent();
        }
        #endregion
        #region Metodos
        public void BindControls()
        {
           
        }  
        #endregion

        #region Eventos
        /// <summary>
        /// Both editors start disabled in the designer, so the manual number and date can be edited
        /// only while the box is checked.
        /// </summary>
        private void chkManual_CheckedChanged(object sender, EventArgs e)
        {
            txtManual.Enabled = chkManual.Checked;
            cbxFechaManual.Enabled = chkManual.Checked;
        }

        /// <summary>
        /// Return moves through the header in order: into the manual number when it is checked,
        /// otherwise straight to the purchase order.
        /// </summary>
        public void chkManual_KeyDown(object sender,KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (chkManual.Checked == true)
                    txtManual.Focus();
                else
                    txtOrdenCompra.Focus();
            }
        }

        /// <summary>
        /// Unchecking here also disables both manual editors through chkManual_CheckedChanged. The
        /// text is not trimmed here, so a blank-only number gets past this check but is rejected
        /// later by IsOk.
        /// </summary>
        private void txtManual_Leave(object sender, EventArgs e)
        {
            if (chkManual.Checked && txtManual.Text == "")
            {
                AlertasSistema.Error("Debe ingresar el numero de factura para las facturas manuales.");
                chkManual.Checked = false;
            }
        }

        private void txtManual_KeyDown(object sender,KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                cbxFechaManual.Focus();
        }

        /// <summary>
        /// Only DataValue 2 (Crédito in the designer list) starts the client search. By C# rules
        /// the else belongs to the nearest if, so the type is cleared only when the credit client
        /// search fails, not when the type is Contado.
        /// </summary>
        public void cbxTipo_Leave(object sender, EventArgs e)
        {
            if (cbxTipo.Value!=null)
                if ((int)cbxTipo.Value == 2)
                      if (SeleccionarClienteCredito())
                    {
                        OnClienteSeleccionado();
                    }
              else
                        cbxTipo.Value = null;
        }
        /// <summary>
        /// Returns true only when the dialog ends with OK, the code is not blank and
        /// ValidarCuentaCredito accepts it. Cancel or a blank code falls through to the error
        /// below; a rejection by ValidarCuentaCredito returns false without it, since that method
        /// shows its own message.
        /// </summary>
        private bool SeleccionarClienteCredito()
        {
            frmBusquedaCodigo frmBusqueda = new frmBusquedaCodigo(pscConnection, soSucursal, 1, sUser);
            if (frmBusqueda.ShowDialog() == DialogResult.OK)
            {
                if (frmBusqueda.Codigo != null && frmBusqueda.Codigo.Trim() != "")
                {
                    if (ValidarCuentaCredito(frmBusqueda))
                    {
                        sCodigoCliente = frmBusqueda.Codigo;
                        return true;
                    }
                    else
                        return false;
                }
            }
            AlertasSistema.Error("Debe selecionar el cliente credito para poder facturar.");
            return false;
        }
        /// <summary>
        /// Rejects the account if its record can't be loaded or it is marked uncollectable with a
        /// non-empty account. It then checks every credit account of the same client for overdue
        /// balances. With none it returns true; otherwise it warns, can show a statement report for
        /// each overdue account, and passes only if a user with the required permissions confirms.
        /// </summary>
        private bool ValidarCuentaCredito(frmBusquedaCodigo frm)
        {
            ClienteCredito cCliente = new ClienteCredito(pscConnection);

            if (cCliente.RecuperarRegistro(frm.Codigo) == false)
            {
                AlertasSistema.Error("Error al recuperar la cuenta credito.");
                cbxTipo.Value=null;
                return false;
            } 
            if ((cCliente.CuentaCredito != "") && (cCliente.Es_Incobrable))
            {
                MessageBox.Show("Esta es una cuenta incobrable y como tiene saldos vencidos no se le puede facturar\n" +
                                "Para mayor informacion consulte a Cuentas x Cobrar!!!", "GALNELIN",
                                MessageBoxButtons.OK , MessageBoxIcon.Exclamation);
                cbxTipo.Value = null;
                return false;
            }
            
            // Maps the searched account to the code of the client that owns it.
            PgSqlCommand psc = new PgSqlCommand("select codigocliente from public.clientescredito where cuentacredito = :cuentacredito", pscConnection);
            psc.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = frm.Codigo;
            string sFactura = psc.ExecuteScalar().ToString();
            // Lists all of that client's accounts, so an overdue sibling also counts. Example: the
            // client has accounts A and B, A is searched and B is overdue; the loop gives i = 1
            // and dt holds B.
            PgSqlCommand pscCuentas = new PgSqlCommand("select cuentacredito from public.clientescredito where codigocliente = :codigocliente", pscConnection);
            pscCuentas.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = sFactura;
            PgSqlDataReader psdr = pscCuentas.ExecuteReader();
            string codigoCR = "";

            DataTable dt = new DataTable("dt");
            dt.Rows.Clear();
            dt.Columns.Clear();
            dt.Columns.Add("cuentacredito");
            int i = 0;
            // Each Rows.Add builds a separate DataRow from the array's current value, so the same
            // array is reused on every match.
            object[] row = { "" };

            while(psdr.Read()){
                codigoCR = psdr.GetString(0);
                if (cCliente.SaldoVencido(codigoCR))
	            {
                    i++;
                    row[0] = codigoCR;
                    dt.Rows.Add(row);
	            }
            }
            // Closed here, before the reports and permission checks run their own queries on
            // pscConnection.
            psdr.Close();
            if (i > 0)
            {
                AlertasSistema.Warning("El cliente tiene saldos vencidos.");

                if (AlertasSistema.Question("Desea ver los reportes de saldos del cliente?") == System.Windows.Forms.DialogResult.Yes)
                {
                    foreach (DataRow cta in dt.Rows)
                    {
                        // Opens one modal statement report per overdue account, in turn, using the
                        // branch number, the account and Tools.Now(pscConnection).
                        frmReporteador frm1 = new frmReporteador(new rptEstadoCuentaCliente(pscConnection, soSucursal.NumSucursal, cta["cuentacredito"].ToString(), Galnelin.Core.Tools.Now(pscConnection)));
                        frm1.ShowDialog(this);
                    }
                }

                // Answering No here returns false. ValidarPermisos signals refusal by throwing
                // GalnelinException, so the current user is tried first. If that is refused,
                // another user's credentials are requested and checked the same way. A second
                // refusal or a cancelled dialog returns false.
                if (AlertasSistema.Question("Desea ingresar clave de administrador para seguir adelante?") == DialogResult.Yes)
		        {
                    try{Core.ValidacionFormulario.ValidarPermisos(pscConnection, sUser, Core.ValidacionFormulario.Permisos(true, true, true, false, false, false, false, false));return true;}
                    catch (Core.GalnelinException )
                    {
                        frmValidarUsuario frmValidar = new frmValidarUsuario(pscConnection);
                        if (frmValidar.ShowDialog(this) == DialogResult.OK)
                        {
                            try{Core.ValidacionFormulario.ValidarPermisos(pscConnection, frmValidar.User, Core.ValidacionFormulario.Permisos(true, true, true, false, false, false, false, false));return true;}
                            catch (Core.GalnelinException) {AlertasSistema.Error("Usted no tiene los permisos necesarios para realizar esta tarea.");return false;}
                        }
                        else
                            return false;
                    }
		        }
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Return moves from the type to the manual check box.
        /// </summary>
        public void cbxTipo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                chkManual.Focus();
        }
        /// <summary>
        /// An empty type shows an error and refocuses. Tarjeta Crédito (3) with Crédito (2) is
        /// rejected and cleared. A valid type locks the combo until Clear and raises
        /// TipoFacturaChanged. The cast of cbxFormaPago.Value expects a payment form to be set;
        /// cbxTipo_Enter sends focus back to the payment combo while it is empty.
        /// </summary>
        public void cbxTipo_Validated(object sender, EventArgs e)
        {
            if (cbxTipo.Value == null)
            {
                AlertasSistema.Error("Debe seleccionar un tipo de Factura.");
                cbxTipo.Focus();
            }
            else
            {
                if ((int)cbxFormaPago.Value == 3 && (int)cbxTipo.Value == 2)
                    {
                        AlertasSistema.Error("No se puede facturar al Crédito con Tarjeta de Crédito.");
                        cbxTipo.Value = null;
                        cbxTipo.Focus();
                    }
                else
                {
                    cbxTipo.Enabled = false;
                    OnTipoFacturaChanged();
                }
            }
        }

        protected virtual void OnClienteSeleccionado()
        {
            if (ClienteSeleccionado != null)
                ClienteSeleccionado();
        }
        protected virtual void OnEdicionFinalizada()
        {
            if (EdicionFinalizada != null)
                EdicionFinalizada();
        }
        protected virtual void OnFormaPagoChanged()
        {
            if (FormaPagoChanged != null)
                FormaPagoChanged();
        }
        protected virtual void OnTipoFacturaChanged()
        {
            if (TipoFacturaChanged != null)
                TipoFacturaChanged();
        }
        /// <summary>
        /// Unlike the other raisers, this one is public, so code outside the control can also raise
        /// LastControl.
        /// </summary>
        public virtual  void OnLasControl()
        {
            if (LastControl != null)
                LastControl();
        }
        protected virtual void OnInputError(string sControl, string sMessage)
        {
            if (InputError != null)
                InputError(sControl, sMessage);
        }
        /// <summary>
        /// Raised from F4 in the purchase order box.
        /// </summary>
        protected virtual void OnF4()
        {
            if (Chain != null)
                Chain();
        }
        #endregion

        /// <summary>
        /// Return moves from the manual date to the purchase order.
        /// </summary>
        private void cbxFechaManual_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                txtOrdenCompra.Focus();
        }

        /// <summary>
        /// The purchase order is the last field: Return or Tab raises LastControl, and F4 raises
        /// Chain.
        /// </summary>
        public void txtOrdenCompra_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return ||  e.KeyCode == Keys.Tab )
            {
                OnLasControl();
            }
            if (e.KeyCode == Keys.F4)
            {
                OnF4();
            }
        }

        /// <summary>
        /// An empty payment form shows an error and refocuses. Otherwise the combo is locked, the
        /// type list is adjusted, and the type is cleared so it must be chosen again. Example: pick
        /// card, then Clear and pick cash; the list has one item, so Crédito is added back.
        /// </summary>
        public void cbxFormaPago_Validated(object sender, EventArgs e)
        {
            if (cbxFormaPago.Value == null)
            {
                    AlertasSistema.Error("Debe seleccionar una forma de pago.");
                    cbxFormaPago.Focus();
            }
            else
            {
                    cbxFormaPago.Enabled = false;
                    if ((int)cbxFormaPago.Value == 3)
                    {
                        // Index 1 is Crédito as long as the list order is Contado, Crédito, which
                        // is how the designer builds it and how the re-add below restores it.
                        if (cbxTipo.Items.Count > 1)
                            cbxTipo.Items.RemoveAt(1);
                    }
                    else 
                    {
                        if (cbxTipo.Items.Count == 1)
                            cbxTipo.Items.Add(2, "Crédito");
                    }
                    cbxTipo.Value = null;
                    OnFormaPagoChanged();
            }
        }

        /// <summary>
        /// Return moves from the payment form to the type.
        /// </summary>
        public void cbxFormaPago_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                cbxTipo.Focus();
        }

        #region Propiedades

        /// <summary>
        /// Returns 0 when nothing is selected. The setter only writes the value and runs no
        /// validation, so callers such as RecuperarCotizacion call cbxTipo_Validated themselves.
        /// </summary>
        public int ITipoFactura
        {
            get
            {
                if (cbxTipo.Value != null)
                    return (int)cbxTipo.Value;
                else
                    return 0;
            }
            set
            {
                cbxTipo.Value = value;
            }
        }
        /// <summary>
        /// Returns 0 when empty. Like ITipoFactura, the setter skips cbxFormaPago_Validated.
        /// </summary>
        public int ITipoPago
        {
            get
            {
                if (cbxFormaPago.Value != null)
                    return (int)cbxFormaPago.Value;
                else
                    return 0;
            }
            set
            {
                cbxFormaPago.Value = value;
            }
        }
        public string CodigoCliente { get { return sCodigoCliente; } }
        /// <summary>
        /// Replaces dsCotizacion1, then calls BindControls.
        /// </summary>
        public dsCotizacion Cotizacion { set { dsCotizacion1 = value; BindControls(); } }
        /// <summary>
        /// Unlike ITipoFactura, this unboxes cbxTipo.Value directly, so an empty combo throws
        /// instead of giving 0. Any value other than 2 maps to Contado.
        /// </summary>
        public Tools.TiposFactura TipoFactura { get { int i = (int)cbxTipo.Value;if (i == 2)return Tools.TiposFactura.Credito;else return Tools.TiposFactura.Contado;} }
        /// <summary>
        /// 2 maps to Cheque and 3 to TarjetaCredito; every other value, including 1, maps to
        /// Efectivo. An empty combo throws, as in TipoFactura.
        /// </summary>
        public Tools.TiposPago TipoPago { get { int i = (int)cbxFormaPago.Value;if (i == 2) return Tools.TiposPago.Cheque; else if (i == 3) return Tools.TiposPago.TarjetaCredito; else return Tools.TiposPago.Efectivo; } }
        public Boolean Manual { get { return chkManual.Checked; } }
        public String NumeroManual { get { return txtManual.Text; } }
        /// <summary>
        /// Convert.ToDateTime turns a null editor value into DateTime.MinValue.
        /// </summary>
        public DateTime FechaManual { get { return Convert.ToDateTime(cbxFechaManual.Value); } }
        public string OrdenCompra { get { return txtOrdenCompra.Text; } set { txtOrdenCompra.Text = value; } }
        /// <summary>
        /// These three write-only setters must run before any credit client search or permission
        /// check.
        /// </summary>
        public String User { set { sUser = value; } }
        public Sucursal Sucursal { set { soSucursal = value; } }
        public PgSqlConnection Connection { set { pscConnection = value; } }
       
        #endregion

        /// <summary>
        ///  Se limpian los controles del header.
        /// </summary>
        /// 
        /// <param name="esOT">
        /// Indica si se van a utilizar los controles del header
        /// en una Orden de Trabajo.
        /// </param>
        public void Clear(bool esOT)
        {
            // The combos are emptied, so IsOk and the validation ask for a type and a payment again.
            cbxTipo.Value = null;
            cbxFormaPago.Value = null;
            // Unchecking also disables the manual editors through chkManual_CheckedChanged.
            chkManual.Checked = false;
            txtManual.Text = "";
            txtOrdenCompra.Text = "";
            // Unlocks the combos that the two Validated handlers disabled. A removed Crédito entry
            // comes back only once a non-card payment is validated again.
            cbxTipo.Enabled = true;
            cbxFormaPago.Enabled = true;
            // Focus moves to the payment form only when the header is not used for a work order.
            if (!esOT)
                cbxFormaPago.Focus();
        }

        /// <summary>
        /// The text is appended to sMessage, not assigned, so a caller can gather messages from
        /// several checks. A manual invoice needs a number that is not blank after trimming.
        /// </summary>
        public bool IsOk(ref string sMessage)
        {
            if (cbxTipo.Value == null ||
                cbxFormaPago.Value == null ||
                (chkManual.Checked && txtManual.Text.Trim() == ""))
            {
                sMessage += "Error en el header de la factura, revise que el tipo de factura y la forma de pago esten bien seleccionadas." +
                            "\nSi la factura es manual revise que haya ingresado un numero de factura.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Asigna la forma de pago y el tipo de factura de una
        /// cotización. Si la cotización es a credito la busqueda del cliente
        /// no es válida
        /// </summary>
        public void RecuperarCotizacion(dsCotizacion dCotizacion)
        {
            // Payment goes first because cbxFormaPago_Validated clears the type; setting the type
            // earlier would be wiped. Only the first cotizaciones row is read. cbxTipo_Leave is
            // not called, so no client search runs.
            this.ITipoPago = dCotizacion.cotizaciones[0].formapago;
            cbxFormaPago_Validated(this, EventArgs.Empty);
            this.ITipoFactura = dCotizacion.cotizaciones[0].tipocotizacion;
            cbxTipo_Validated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Se va a facturar a un cliente credito y asigna los 
        /// datos necesarios a los controles de forma pago y tipo factura
        /// sin tener que interactuar con el usuario.
        /// </summary>
        public void CambiarTipoFactura(int pFormaPago, int pTipoFactura)
        {
            // On the credit path the client search runs first and ClienteSeleccionado is raised
            // before the combos are set. A failed search throws GalnelinException and leaves the
            // combos unchanged.
            if (pTipoFactura == 2)
            {
                if (SeleccionarClienteCredito() == true)
                {
                    OnClienteSeleccionado();
                    this.cbxFormaPago.Value = pFormaPago;
                    this.cbxFormaPago_Validated(this, EventArgs.Empty);
                    this.cbxTipo.Value = pTipoFactura;
                    this.cbxTipo_Validated(this, EventArgs.Empty);
                }
                else
                {
                    throw new GalnelinException("No puede cambiarse el tipo de la factura.\nNo se pudo validar el cliente credito.");
                } 
            }
            else
            {
                this.cbxFormaPago.Value = pFormaPago;
                this.cbxFormaPago_Validated(this, EventArgs.Empty);
                this.cbxTipo.Value = pTipoFactura;
                this.cbxTipo_Validated(this, EventArgs.Empty);
                // The non-credit path sets this fixed client code and raises ClienteSeleccionado
                // only after both combos are validated.
                sCodigoCliente = "99X-99";
                OnClienteSeleccionado();
            }
        }

        /// <summary>
        /// Choosing a type needs a payment form first, so focus is sent back to the payment combo
        /// while it is empty.
        /// </summary>
        private void cbxTipo_Enter(object sender, EventArgs e)
        {
            if (cbxFormaPago.Value == null)
                cbxFormaPago.Focus();
        }

        private void cHeaderFactura_KeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
