/*
 * Shows a dialog that authorizes a change or return of goods and hands the result back to the
 * caller through its public fields and DialogResult. Each constructor fills two combos from
 * PostgreSQL functions: the employees allowed to authorize for the branch, and the list of
 * reasons. If the logged-in user holds level 12 for the branch, the user's own code is fixed and
 * the password is skipped; otherwise an employee must be picked and that employee's password
 * typed. cmdAceptar_Click validates the inputs, copies them into MotivoID, pCodigoEmpleado and
 * Observaciones, then checks the password when needed before returning OK or Abort.
 */
using System;
using System.Windows.Forms;
using Galnelin.Core.Conexion;
using Devart.Data.PostgreSql;
using Galnelin.Core.Users_Login;
using Galnelin.Core.Controladores;
using Planillass.Clases;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public class frmAutorizarCambioDevolucion : Form
    {
        /// <summary>
        /// Shared connection that both loaders open when it is not already open; nothing in this
        /// form closes it, so the caller keeps ownership.
        /// </summary>
        private PgSqlConnection psConnection;
        private string sSucursal;
        /// <summary>
        /// Results the caller reads after the dialog ends. cmdAceptar_Click fills them before the
        /// password check, so they can be set even when the result is not OK.
        /// </summary>
        public string pCodigoEmpleado;
        public int MotivoID;
        public string Observaciones;

        UsersLogin UserLoginActual;
        /// <summary>
        /// True when the logged-in user authorizes themselves; the empty-employee check, the
        /// empty-password check and the password comparison are all skipped.
        /// </summary>
        bool ValidacionAutomatica=false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        public Infragistics.Win.UltraWinGrid.UltraCombo cmbCodigoEmpleado;
        private Infragistics.Win.Misc.UltraButton cmdCancelar;
        private Infragistics.Win.Misc.UltraButton cmdAceptar;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        public Infragistics.Win.UltraWinGrid.UltraCombo cbxMotivo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtObservaciones;
        private Galnelin.Bodega.V2.Facturacion.DataSets.dsAutorizarCD dsAutorizarCD1;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtPass;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;


        /// <summary>
        /// Both lists are loaded before the level check, so that setting cmbCodigoEmpleado.Value
        /// can match a row already in the employees table.
        /// </summary>
        public frmAutorizarCambioDevolucion(PgSqlConnection pConnection, string pSucursal, UsersLogin pUserLogin)
        {
            InitializeComponent();
            psConnection = pConnection;
            UserLoginActual = pUserLogin;
            sSucursal = pSucursal;   
            CargarEmpleados();
            CargarMotivos();

             //Si el empleado tiene Autorización en este nivel(12), de utorizar cambios/devoluciones entonces Cargo Automaticamente su codigo de empleado. 
             //y NO tiene que Escribir su Contraseña.
            if (UserLoginActual.TieneAutorizacionEnEsteNivel(UserLoginActual.CodigoEmpleado.Trim(), 12, pSucursal.Trim()))
            {
                ValidacionAutomatica = true;
                this.cmbCodigoEmpleado.Value = UserLoginActual.CodigoEmpleado.Trim();           
                cmbCodigoEmpleado.Enabled = false;
                txtPass.Enabled = false;
            }
            else
            {
                ValidacionAutomatica = false;
                cmbCodigoEmpleado.Enabled = true;
                txtPass.Enabled = true;
            }      
        }


        /// <summary>
        /// Same setup as the first constructor, taking the connection by reference; it stores the
        /// value it receives into psConnection.
        /// </summary>
        public frmAutorizarCambioDevolucion(ref PgSqlConnection pConnection, string pSucursal, UsersLogin pUserLogin)
        {
            InitializeComponent();
            psConnection = pConnection;
            UserLoginActual = pUserLogin;
            sSucursal = pSucursal;
            CargarEmpleados();
            CargarMotivos();

            //Si el empleado tiene Autorización en este nivel(12), de utorizar cambios/devoluciones entonces Cargo Automaticamente su codigo de empleado. 
            //y NO tiene que Escribir su Contraseña.
            if (UserLoginActual.TieneAutorizacionEnEsteNivel(UserLoginActual.CodigoEmpleado.Trim(), 12, pSucursal.Trim()))
            {
                ValidacionAutomatica = true;
                this.cmbCodigoEmpleado.Value = UserLoginActual.CodigoEmpleado.Trim();  
                cmbCodigoEmpleado.Enabled = false;
                txtPass.Enabled = false;
            }
            else
            {
                ValidacionAutomatica = false;
                cmbCodigoEmpleado.Enabled = true;
                txtPass.Enabled = true;
            }
        }

        /// <summary>
        /// Like the first constructor, but it prefills the observations and the reason.
        /// CargarMotivos must run first, because cbxMotivo.Value is matched against the id column
        /// of the loaded motivos table.
        /// </summary>
        public frmAutorizarCambioDevolucion(PgSqlConnection pConnection, string pSucursal, UsersLogin pUserLogin, string pNumFactura, string pObservaciones, int pMotivoId)
        {
            InitializeComponent();
            psConnection = pConnection;
            UserLoginActual = pUserLogin;
            sSucursal = pSucursal;
            CargarEmpleados();
            CargarMotivos();
            this.txtObservaciones.Text = pObservaciones;
            cbxMotivo.Value = pMotivoId;
            

            //Si el empleado tiene Autorización en este nivel(12), de utorizar cambios/devoluciones entonces Cargo Automaticamente su codigo de empleado. 
            //y NO tiene que Escribir su Contraseña.
            if (UserLoginActual.TieneAutorizacionEnEsteNivel(UserLoginActual.CodigoEmpleado.Trim(), 12, pSucursal.Trim()))
            {
                ValidacionAutomatica = true;
                this.cmbCodigoEmpleado.Value = UserLoginActual.CodigoEmpleado.Trim();
                cmbCodigoEmpleado.Enabled = false;
                txtPass.Enabled = false;
            }
            else
            {
                ValidacionAutomatica = false;
                cmbCodigoEmpleado.Enabled = true;
                txtPass.Enabled = true;
            }
        }

        /// <summary>
        /// Fills dsAutorizarCD1.empleados from ft_carga_empleados_autoriza_cd, filtered by
        /// sSucursal. Opening the connection sits outside the try, so a failure to open reaches the
        /// constructor's caller. A query failure only shows a message and leaves the list as it
        /// was.
        /// </summary>
        private void CargarEmpleados()
        {
            if (psConnection.State != System.Data.ConnectionState.Open)
            {
                psConnection.Open();   
            }

            try
            {
                
                PgSqlCommand comando = new PgSqlCommand("select * from public.ft_carga_empleados_autoriza_cd (:sucursal);", this.psConnection);

                comando.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.sSucursal;
                PgSqlDataAdapter adapter = new PgSqlDataAdapter(comando);
                // The table is not cleared first, unlike motivos, so rows from the query are added
                // to any rows already there.
                adapter.Fill(dsAutorizarCD1.empleados);
            }
            catch (Exception e)
            {
                MessageBox.Show("¡No se pudo Cargar la Lista de Empleados autorizados para ésta Sucursal: " + this.sSucursal + "!\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on every activation, not just the first show, so returning to the dialog always
        /// puts focus back on the reason combo.
        /// </summary>
        private void frmAutorizarCambioDevolucion_Activated(object sender, EventArgs e)
        {
            cbxMotivo.Focus();
        }

        private void cmdCancelar_Click(object sender, EventArgs e)
        {
            // The form has no control box, so this button and the outcomes of Aceptar are the only
            // ways the dialog closes itself.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Clears and refills dsAutorizarCD1.motivos from ft_cargar_motivos_cd. The combo shows
        /// descripcion and uses id as its Value. On error it shows a message and the combo is left
        /// empty.
        /// </summary>
        private void CargarMotivos()
        {
            if (psConnection.State != System.Data.ConnectionState.Open)
            {
                psConnection.Open();
            }
            try
            {

                PgSqlCommand Comando = new PgSqlCommand("select * from public.ft_cargar_motivos_cd();", this.psConnection);
                PgSqlDataAdapter Adapter = new PgSqlDataAdapter(Comando);
                dsAutorizarCD1.motivos.Clear();
                Adapter.Fill(dsAutorizarCD1.motivos);
            }
            catch (Exception x)
            {
                MessageBox.Show("¡No se pudo cargar la lista de motivos para autorizar un Cambio Devolución!\n" + x.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmbCodigoEmpleado_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {

        }

        private void cmdAceptar_Click(object sender, EventArgs e)
        {

            // Checks run in order and the first failure returns, focusing the offending control.
            // Employee and password are only required in manual mode. The reason is always
            // required.
            if (ValidacionAutomatica==false && string.IsNullOrEmpty(this.cmbCodigoEmpleado.Text))
            {
                MessageBox.Show("¡No puede dejar el código de Empleado en Blanco!",
                "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                cmbCodigoEmpleado.Focus();
                return;
            }
            else if (string.IsNullOrEmpty(this.cbxMotivo.Text))
            {
                MessageBox.Show("¡Debe seleccionar un motivo!",
                "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                cbxMotivo.Focus();
                return;
            }
            else if (ValidacionAutomatica==false && string.IsNullOrEmpty(this.txtPass.Text))
            {
                MessageBox.Show("¡Debe ingresar su Contraseña!",
                "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                txtPass.Focus();
                return;
            }
            else if (this.cbxMotivo.Text.Trim().ToUpper() == "OTROS" && string.IsNullOrEmpty(this.txtObservaciones.Text))
            {
                MessageBox.Show("¡Debe especificar en las observaciones el motivo por el cual efectua el cambio o devolución!",
                "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                txtObservaciones.Focus();
                return;
            }
            else if (!string.IsNullOrEmpty(this.txtObservaciones.Text) &&  ValidarTextoSpam() == false)
            {
                MessageBox.Show("¡Debe escribir una observacion valida!",
                "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                txtObservaciones.Focus();
                return;
            }

            // cbxMotivo.Value is the hidden id column, and cmbCodigoEmpleado.Value is the hidden
            // codigoempleado column, not the displayed name.
            MotivoID = Convert.ToInt32(cbxMotivo.Value);
            pCodigoEmpleado = (cmbCodigoEmpleado.Value).ToString().Trim();
            // Observaciones is only assigned when text exists, so otherwise it keeps its earlier
            // value, null on a new form.
            if (!string.IsNullOrEmpty(this.txtObservaciones.Text))
            {
                Observaciones = txtObservaciones.Text.Trim();
            }
            
            if (ValidacionAutomatica == false)
            {
                 // Manual mode: load the selected employee, fetch the stored password, decrypt it
                 // and compare it with the typed text. Both sides are trimmed on the typed side
                 // and lower-cased, so the match ignores case.
                 Planillass.Clases.Empleado oEmpl = new Planillass.Clases.Empleado(psConnection);
                 oEmpl.CargarDatosEmpleado((cmbCodigoEmpleado.Value).ToString().Trim());

                    if (oEmpl.Recuperado)
                    {
                        UsersLogin Validador = new UsersLogin(ref psConnection);
                        string variable = Validador.BuscarPass(oEmpl.Codigoempleado.Trim());
                        if (string.IsNullOrEmpty(variable) == false)
                        {
                            if (UserLoginActual.DecryptPassword(Validador.BuscarPass(oEmpl.Codigoempleado.Trim())).ToLower() == txtPass.Text.Trim().ToLower())
                            {
                                DialogResult = DialogResult.OK;
                                this.Close();
                            }
                            else
                            {
                                // A wrong password leaves the dialog open with the text selected,
                                // so the user can retype it.
                                MessageBox.Show("¡Clave Incorrecta! \nInténtelo Nuevamente.",
                                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                this.txtPass.Focus();
                                this.txtPass.SelectAll();
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("¡No tiene una Contraseña (clave) Configurada!\nContacte al Depto de Recursos Humanos.",
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // With no stored password, or with an unknown employee, the dialog
                            // ends with Abort instead of OK. When it is shown with ShowDialog,
                            // setting DialogResult is enough to end it.
                            DialogResult = DialogResult.Abort;
                        }
                    }
                    else
                    {
                        MessageBox.Show("¡No se pudo obtener la Configuración del Empleado! \nEl Codigo de Empleado No Fue Encontrado.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        DialogResult = DialogResult.Abort;
                    }
            }
            else
            {
                DialogResult = DialogResult.OK;
                this.Close();
            }

        }

        /// <summary>
        /// Rejects weak observations. The text is trimmed and upper-cased, then rejected if it is
        /// shorter than 5 characters, contains "ASDF" or "ZXC", or has any character three times in
        /// a row, spaces included.
        /// </summary>
        private bool ValidarTextoSpam()
        {
            String texto = txtObservaciones.Text.ToUpper().Trim();
             if (texto.Length < 5)
                 return false;

             if (texto.ToUpper().Contains("ASDF") || texto.ToUpper().Contains("ZXC"))
                 return false;

             String previo = "";
            bool primero = true;
            // Counts repeats of the current character beyond its first occurrence. For "HOLAAA",
            // the second A sets show to 1 and the third returns false. For "LLAVE", the pair LL
            // sets show to 1, the A resets it, and the text passes.
            int show = 0;
            foreach (char caracter in texto)
            {
                if (primero)
                {
                    previo = caracter.ToString().ToUpper();
                    primero = false;
                    continue;
                }
                else
                {
                    if (previo == caracter.ToString().ToUpper() && show == 0)
                    {
                        show++;
                    }
                    else if (previo == caracter.ToString().ToUpper() && show > 0)
                    {
                        return false;
                    }
                    else
                    {
                        previo = caracter.ToString().ToUpper();
                        show = 0;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Enter moves through the fields: reason, then observations, then employee (or Aceptar
        /// when the employee is fixed), then password, then Aceptar. This follows tab order 0 to 4.
        /// </summary>
        private void cmbCodigoEmpleado_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Enter)
            {
                txtPass.Focus();
            }
        }

        private void cmbCodigoEmpleado_ValueChanged(object sender, EventArgs e)
        {

        }

        private void cbxMotivo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                txtObservaciones.Focus();
            }
            
        }

        private void txtObservaciones_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // In automatic mode the employee combo and the password box are disabled, so focus
                // jumps straight to Aceptar.
                if (cmbCodigoEmpleado.Enabled == true)
                {
                    cmbCodigoEmpleado.Focus();
                }
                else
                {
                    cmdAceptar.Focus();
                }
            }
        }

        private void frmAutorizarCambioDevolucion_Load(object sender, EventArgs e)
        {

        }

        private void txtPass_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                cmdAceptar.Focus();
            }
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
        /// Binds both combos to dsAutorizarCD1. cbxMotivo uses the "motivos" table and shows
        /// descripcion with id hidden. cmbCodigoEmpleado uses "empleados" and shows nombre with
        /// codigoempleado hidden. DropDownList allows only listed values. The password box masks
        /// input with '*'. The window has a fixed size and no control box.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("motivos", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("empleados", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigoempleado");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("nombre");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAutorizarCambioDevolucion));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtPass = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.txtObservaciones = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.cbxMotivo = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.dsAutorizarCD1 = new Galnelin.Bodega.V2.Facturacion.DataSets.dsAutorizarCD();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbCodigoEmpleado = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
            this.cmdAceptar = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtObservaciones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxMotivo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsAutorizarCD1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCodigoEmpleado)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtPass);
            this.groupBox1.Controls.Add(this.ultraLabel5);
            this.groupBox1.Controls.Add(this.txtObservaciones);
            this.groupBox1.Controls.Add(this.ultraLabel4);
            this.groupBox1.Controls.Add(this.cbxMotivo);
            this.groupBox1.Controls.Add(this.ultraLabel3);
            this.groupBox1.Controls.Add(this.cmbCodigoEmpleado);
            this.groupBox1.Controls.Add(this.cmdCancelar);
            this.groupBox1.Controls.Add(this.cmdAceptar);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Location = new System.Drawing.Point(4, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(417, 227);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Autorización de Devolución";
            // 
            // txtPass
            // 
            this.txtPass.Location = new System.Drawing.Point(111, 160);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(294, 21);
            this.txtPass.TabIndex = 3;
            this.txtPass.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPass_KeyDown);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(8, 166);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(80, 15);
            this.ultraLabel5.TabIndex = 42;
            this.ultraLabel5.Text = "Contraseña:";
            // 
            // txtObservaciones
            // 
            this.txtObservaciones.Location = new System.Drawing.Point(111, 47);
            this.txtObservaciones.Multiline = true;
            this.txtObservaciones.Name = "txtObservaciones";
            this.txtObservaciones.Size = new System.Drawing.Size(294, 73);
            this.txtObservaciones.TabIndex = 1;
            this.txtObservaciones.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtObservaciones_KeyDown);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(8, 50);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(145, 16);
            this.ultraLabel4.TabIndex = 91;
            this.ultraLabel4.Text = "Observaciones:";
            // 
            // cbxMotivo
            // 
            this.cbxMotivo.CheckedListSettings.CheckStateMember = "";
            this.cbxMotivo.DataMember = "motivos";
            this.cbxMotivo.DataSource = this.dsAutorizarCD1;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.Header.Caption = "Descripción";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 351;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cbxMotivo.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cbxMotivo.DisplayMember = "descripcion";
            this.cbxMotivo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cbxMotivo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxMotivo.Location = new System.Drawing.Point(111, 19);
            this.cbxMotivo.Name = "cbxMotivo";
            this.cbxMotivo.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cbxMotivo.Size = new System.Drawing.Size(294, 22);
            this.cbxMotivo.TabIndex = 0;
            this.cbxMotivo.ValueMember = "id";
            this.cbxMotivo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxMotivo_KeyDown);
            // 
            // dsAutorizarCD1
            // 
            this.dsAutorizarCD1.DataSetName = "dsAutorizarCD";
            this.dsAutorizarCD1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(8, 22);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(145, 16);
            this.ultraLabel3.TabIndex = 71;
            this.ultraLabel3.Text = "Motivo:";
            // 
            // cmbCodigoEmpleado
            // 
            this.cmbCodigoEmpleado.CheckedListSettings.CheckStateMember = "";
            this.cmbCodigoEmpleado.DataMember = "empleados";
            this.cmbCodigoEmpleado.DataSource = this.dsAutorizarCD1;
            ultraGridColumn3.Header.Caption = "Codigo Empleado";
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn3.Width = 91;
            ultraGridColumn4.Header.Caption = "Nombre";
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridColumn4.Width = 269;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
            this.cmbCodigoEmpleado.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cmbCodigoEmpleado.DisplayMember = "nombre";
            this.cmbCodigoEmpleado.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbCodigoEmpleado.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbCodigoEmpleado.Location = new System.Drawing.Point(111, 130);
            this.cmbCodigoEmpleado.Name = "cmbCodigoEmpleado";
            this.cmbCodigoEmpleado.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cmbCodigoEmpleado.Size = new System.Drawing.Size(294, 22);
            this.cmbCodigoEmpleado.TabIndex = 2;
            this.cmbCodigoEmpleado.ValueMember = "codigoempleado";
            this.cmbCodigoEmpleado.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.cmbCodigoEmpleado_InitializeLayout);
            this.cmbCodigoEmpleado.ValueChanged += new System.EventHandler(this.cmbCodigoEmpleado_ValueChanged);
            this.cmbCodigoEmpleado.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbCodigoEmpleado_KeyDown);
            // 
            // cmdCancelar
            // 
            this.cmdCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColor2 = System.Drawing.SystemColors.Control;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.Image = resources.GetObject("appearance1.Image");
            this.cmdCancelar.Appearance = appearance1;
            this.cmdCancelar.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)11;
            this.cmdCancelar.Location = new System.Drawing.Point(261, 188);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new System.Drawing.Size(144, 30);
            this.cmdCancelar.TabIndex = 5;
            this.cmdCancelar.Text = "Cancelar";
            this.cmdCancelar.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdCancelar.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
            // 
            // cmdAceptar
            // 
            this.cmdAceptar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackColor2 = System.Drawing.SystemColors.Control;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.Image = resources.GetObject("appearance2.Image");
            this.cmdAceptar.Appearance = appearance2;
            this.cmdAceptar.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)11;
            this.cmdAceptar.Location = new System.Drawing.Point(111, 188);
            this.cmdAceptar.Name = "cmdAceptar";
            this.cmdAceptar.Size = new System.Drawing.Size(144, 30);
            this.cmdAceptar.TabIndex = 4;
            this.cmdAceptar.Text = "Aceptar";
            this.cmdAceptar.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdAceptar.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdAceptar.Click += new System.EventHandler(this.cmdAceptar_Click);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(8, 133);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(254, 16);
            this.ultraLabel1.TabIndex = 35;
            this.ultraLabel1.Text = "Codigo Empleado:";
            // 
            // frmAutorizarCambioDevolucion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 221);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximumSize = new System.Drawing.Size(430, 259);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(430, 259);
            this.Name = "frmAutorizarCambioDevolucion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Autorizar Devolución";
            this.Activated += new System.EventHandler(this.frmAutorizarCambioDevolucion_Activated);
            this.Load += new System.EventHandler(this.frmAutorizarCambioDevolucion_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtObservaciones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxMotivo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsAutorizarCD1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCodigoEmpleado)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
