/*
 * Registers and edits salespeople for a single branch in a Windows Forms screen backed by
 * PostgreSQL. The form runs every lookup and save over one connection, which it either takes from
 * a pool (and returns in Dispose) or receives from the caller. Leaving the code field looks the
 * code up and enables either the add path (Adicionar/Cancelar) or the edit path (Modificar).
 * Adding saves the salesperson in a transaction, then links or unlinks an employee row and posts
 * two authorization levels. Modifying only rewrites the salesperson record. Validating the
 * read-only employee code, filled through the F2 search, loads the employee's name and permission
 * checkboxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Galnelin.Core;
using Galnelin.Bodega;
using Devart.Data.PostgreSql;
using Core;
using Core.Clases.CajaDialogo;
using Planillass;
using Planillass.Clases;

namespace Galnelin.Bodega
{
	public class frmIngresoVendedores : System.Windows.Forms.Form
        {
        private System.Windows.Forms.ImageList ilImagenes;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// True only when the connection came from the pool, so Dispose returns it; false when the
        /// caller supplied it and still owns it.
        /// </summary>
        bool usandoPool;
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombre;
        private UltraLabel ultraLabel3;
        private UltraLabel ultraLabel4;
        private UltraButton cmdAdicionar;
        private UltraButton cmdCancelar;
        private UltraButton cmdCerrar;
        private PictureBox pictureBox1;
        private UltraLabel ultraLabel5;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtIdentidad;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtSueldoBase;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCodigo;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaIngreso;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCodigoEmpleado;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombreEmpleado;
        private UltraLabel ultraLabel7;
        private UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraButton cmdModificar;
        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPermisoAutorizarRequisiciones;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPermisoSolicitarRequisiciones;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkHabilitadoParaCallCenter;

        /// <summary>
        /// Pool the connection was taken from; it stays null when the caller passed in a
        /// connection.
        /// </summary>
        ConnectionPool cpPool = null;
        /// <summary>
        /// The one connection shared by every lookup, save, transaction and the employee search
        /// dialog; it is exposed through Connection.
        /// </summary>
        PgSqlConnection pscConnection=null;
        /// <summary>
        /// Branch loaded in the constructor; its NumSucursal is saved with new salespeople and
        /// scopes the employee search and the authorization queries and procedure calls.
        /// </summary>
        Sucursal sSucursal;
		/// <summary>
		/// Opens a pooled connection for the string and marks usandoPool so Dispose gives it back;
		/// then loads the branch and takes the entry date from Tools.Now over that connection.
		/// </summary>
		public frmIngresoVendedores(string psConnectionString,string psSucursal)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            cpPool = ConnectionPool.InstanceOf(psConnectionString);
            pscConnection = cpPool.Open();
            usandoPool = true;
            sSucursal = new Sucursal(pscConnection);
            sSucursal.RecuperarRegistro(psSucursal);
            txtFechaIngreso.Value = Tools.Now(pscConnection);
		}
		/// <summary>
		/// Uses the caller's connection as is; usandoPool stays false, so Dispose leaves it open
		/// for the caller.
		/// </summary>
		public frmIngresoVendedores(PgSqlConnection pConnection,string psSucursal)
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            pscConnection = pConnection;
            usandoPool = false;
            sSucursal = new Sucursal(pscConnection);
            sSucursal.RecuperarRegistro(psSucursal);
            txtFechaIngreso.Value = Tools.Now(pscConnection);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // The pooled connection is returned whether or not disposing is true, and the field is
            // nulled so Connection returns null afterwards.
            if (usandoPool)
            {
                cpPool.Close(pscConnection);
                pscConnection = null;
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmIngresoVendedores));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            this.ilImagenes = new System.Windows.Forms.ImageList(this.components);
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNombre = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.cmdAdicionar = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
            this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.txtIdentidad = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.txtSueldoBase = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtCodigo = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.txtFechaIngreso = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkPermisoAutorizarRequisiciones = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkPermisoSolicitarRequisiciones = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtCodigoEmpleado = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtNombreEmpleado = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.cmdModificar = new Infragistics.Win.Misc.UltraButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkHabilitadoParaCallCenter = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombre)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSueldoBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaIngreso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPermisoAutorizarRequisiciones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPermisoSolicitarRequisiciones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoEmpleado)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreEmpleado)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkHabilitadoParaCallCenter)).BeginInit();
            this.SuspendLayout();
            // 
            // ilImagenes
            // 
            this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
            this.ilImagenes.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(16, 24);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(42, 15);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Código:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(16, 51);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(48, 15);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Nombre:";
            // 
            // txtNombre
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.ForeColor = System.Drawing.Color.Black;
            this.txtNombre.Appearance = appearance1;
            this.txtNombre.BackColor = System.Drawing.SystemColors.Window;
            this.txtNombre.Location = new System.Drawing.Point(128, 49);
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new System.Drawing.Size(216, 22);
            this.txtNombre.TabIndex = 1;
            this.txtNombre.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNombre_KeyDown);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(16, 103);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(95, 15);
            this.ultraLabel3.TabIndex = 4;
            this.ultraLabel3.Text = "Fecha de Ingreso:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(16, 132);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(69, 15);
            this.ultraLabel4.TabIndex = 6;
            this.ultraLabel4.Text = "Sueldo Base:";
            // 
            // cmdAdicionar
            // 
            this.cmdAdicionar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance8.Image = 0;
            appearance8.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance8.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdAdicionar.Appearance = appearance8;
            this.cmdAdicionar.ImageList = this.ilImagenes;
            this.cmdAdicionar.Location = new System.Drawing.Point(17, 330);
            this.cmdAdicionar.Name = "cmdAdicionar";
            this.cmdAdicionar.Size = new System.Drawing.Size(96, 40);
            this.cmdAdicionar.TabIndex = 5;
            this.cmdAdicionar.Text = "Adicionar (F9)";
            this.cmdAdicionar.Click += new System.EventHandler(this.cmdAdicionar_Click);
            // 
            // cmdCancelar
            // 
            this.cmdCancelar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance9.Image = 2;
            appearance9.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance9.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdCancelar.Appearance = appearance9;
            this.cmdCancelar.ImageList = this.ilImagenes;
            this.cmdCancelar.Location = new System.Drawing.Point(212, 330);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new System.Drawing.Size(96, 40);
            this.cmdCancelar.TabIndex = 6;
            this.cmdCancelar.Text = "Cancelar(F8)";
            this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
            // 
            // cmdCerrar
            // 
            this.cmdCerrar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance10.Image = 1;
            appearance10.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance10.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdCerrar.Appearance = appearance10;
            this.cmdCerrar.ImageList = this.ilImagenes;
            this.cmdCerrar.Location = new System.Drawing.Point(310, 330);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(96, 40);
            this.cmdCerrar.TabIndex = 7;
            this.cmdCerrar.Text = "Cerrar (F12)";
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(296, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 24);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(16, 78);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(76, 15);
            this.ultraLabel5.TabIndex = 14;
            this.ultraLabel5.Text = "No. Identidad:";
            // 
            // txtIdentidad
            // 
            this.txtIdentidad.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.txtIdentidad.InputMask = "9999-9999-99999";
            this.txtIdentidad.Location = new System.Drawing.Point(128, 75);
            this.txtIdentidad.Name = "txtIdentidad";
            this.txtIdentidad.Size = new System.Drawing.Size(96, 21);
            this.txtIdentidad.TabIndex = 2;
            this.txtIdentidad.Text = "--";
            this.txtIdentidad.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdentidad_KeyDown);
            // 
            // txtSueldoBase
            // 
            this.txtSueldoBase.FormatString = "";
            this.txtSueldoBase.Location = new System.Drawing.Point(128, 126);
            this.txtSueldoBase.Name = "txtSueldoBase";
            this.txtSueldoBase.Size = new System.Drawing.Size(96, 22);
            this.txtSueldoBase.TabIndex = 4;
            this.txtSueldoBase.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSueldoBase_KeyDown);
            // 
            // txtCodigo
            // 
            this.txtCodigo.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.txtCodigo.InputMask = "99-99";
            this.txtCodigo.Location = new System.Drawing.Point(128, 24);
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new System.Drawing.Size(96, 21);
            this.txtCodigo.TabIndex = 0;
            this.txtCodigo.Text = "-";
            this.txtCodigo.TextChanged += new System.EventHandler(this.txtCodigo_TextChanged);
            this.txtCodigo.Leave += new System.EventHandler(this.txtCodigo_Leave);
            this.txtCodigo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodigo_KeyDown);
            // 
            // txtFechaIngreso
            // 
            appearance11.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtFechaIngreso.Appearance = appearance11;
            this.txtFechaIngreso.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.txtFechaIngreso.Enabled = false;
            this.txtFechaIngreso.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtFechaIngreso.FormatString = "dd/MM/yyyy hh:mm:ss tt";
            this.txtFechaIngreso.Location = new System.Drawing.Point(128, 100);
            this.txtFechaIngreso.MaskInput = "dd/mm/yyyy";
            this.txtFechaIngreso.Name = "txtFechaIngreso";
            this.txtFechaIngreso.Size = new System.Drawing.Size(216, 22);
            this.txtFechaIngreso.TabIndex = 29;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.chkHabilitadoParaCallCenter);
            this.ultraGroupBox1.Controls.Add(this.chkPermisoAutorizarRequisiciones);
            this.ultraGroupBox1.Controls.Add(this.chkPermisoSolicitarRequisiciones);
            this.ultraGroupBox1.Controls.Add(this.txtCodigoEmpleado);
            this.ultraGroupBox1.Controls.Add(this.txtNombreEmpleado);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel7);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox1.Location = new System.Drawing.Point(8, 165);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(403, 160);
            this.ultraGroupBox1.TabIndex = 30;
            this.ultraGroupBox1.Text = "Asociar este Vendedor con el Empleado:";
            // 
            // chkPermisoAutorizarRequisiciones
            // 
            this.chkPermisoAutorizarRequisiciones.Location = new System.Drawing.Point(122, 106);
            this.chkPermisoAutorizarRequisiciones.Name = "chkPermisoAutorizarRequisiciones";
            this.chkPermisoAutorizarRequisiciones.Size = new System.Drawing.Size(263, 20);
            this.chkPermisoAutorizarRequisiciones.TabIndex = 13;
            this.chkPermisoAutorizarRequisiciones.Text = "Permiso de Autorizar Requisiciones.";
            // 
            // chkPermisoSolicitarRequisiciones
            // 
            this.chkPermisoSolicitarRequisiciones.Location = new System.Drawing.Point(122, 86);
            this.chkPermisoSolicitarRequisiciones.Name = "chkPermisoSolicitarRequisiciones";
            this.chkPermisoSolicitarRequisiciones.Size = new System.Drawing.Size(263, 20);
            this.chkPermisoSolicitarRequisiciones.TabIndex = 12;
            this.chkPermisoSolicitarRequisiciones.Text = "Permiso de Solicitar Requisiciones.";
            // 
            // txtCodigoEmpleado
            // 
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.ForeColor = System.Drawing.Color.Black;
            this.txtCodigoEmpleado.Appearance = appearance12;
            this.txtCodigoEmpleado.BackColor = System.Drawing.SystemColors.Window;
            this.txtCodigoEmpleado.Location = new System.Drawing.Point(124, 29);
            this.txtCodigoEmpleado.Name = "txtCodigoEmpleado";
            this.txtCodigoEmpleado.NullText = "(F2 para Buscar)";
            appearance13.ForeColor = System.Drawing.Color.Red;
            this.txtCodigoEmpleado.NullTextAppearance = appearance13;
            this.txtCodigoEmpleado.ReadOnly = true;
            this.txtCodigoEmpleado.Size = new System.Drawing.Size(120, 22);
            this.txtCodigoEmpleado.TabIndex = 11;
            this.txtCodigoEmpleado.Validating += new System.ComponentModel.CancelEventHandler(this.txtCodigoEmpleado_Validating);
            this.txtCodigoEmpleado.ValueChanged += new System.EventHandler(this.txtCodigoEmpleado_ValueChanged);
            this.txtCodigoEmpleado.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodigoEmpleado_KeyDown);
            // 
            // txtNombreEmpleado
            // 
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.ForeColor = System.Drawing.Color.Black;
            this.txtNombreEmpleado.Appearance = appearance14;
            this.txtNombreEmpleado.BackColor = System.Drawing.SystemColors.Window;
            this.txtNombreEmpleado.Location = new System.Drawing.Point(122, 58);
            this.txtNombreEmpleado.Name = "txtNombreEmpleado";
            this.txtNombreEmpleado.ReadOnly = true;
            this.txtNombreEmpleado.Size = new System.Drawing.Size(263, 22);
            this.txtNombreEmpleado.TabIndex = 10;
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(12, 62);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(51, 15);
            this.ultraLabel7.TabIndex = 8;
            this.ultraLabel7.Text = "Nombre :";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(11, 33);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(111, 15);
            this.ultraLabel6.TabIndex = 7;
            this.ultraLabel6.Text = "Código de Empleado:";
            // 
            // cmdModificar
            // 
            this.cmdModificar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance15.Image = global::Galnelin.Bodega.Resource1.disk;
            appearance15.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance15.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdModificar.Appearance = appearance15;
            this.cmdModificar.Enabled = false;
            this.cmdModificar.ImageList = this.ilImagenes;
            this.cmdModificar.Location = new System.Drawing.Point(115, 329);
            this.cmdModificar.Name = "cmdModificar";
            this.cmdModificar.Size = new System.Drawing.Size(96, 40);
            this.cmdModificar.TabIndex = 31;
            this.cmdModificar.Text = "Modificar";
            this.cmdModificar.Click += new System.EventHandler(this.cmdModificar_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmdModificar);
            this.groupBox1.Controls.Add(this.ultraGroupBox1);
            this.groupBox1.Controls.Add(this.txtFechaIngreso);
            this.groupBox1.Controls.Add(this.txtCodigo);
            this.groupBox1.Controls.Add(this.txtSueldoBase);
            this.groupBox1.Controls.Add(this.txtIdentidad);
            this.groupBox1.Controls.Add(this.ultraLabel5);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.cmdCerrar);
            this.groupBox1.Controls.Add(this.cmdCancelar);
            this.groupBox1.Controls.Add(this.cmdAdicionar);
            this.groupBox1.Controls.Add(this.ultraLabel4);
            this.groupBox1.Controls.Add(this.ultraLabel3);
            this.groupBox1.Controls.Add(this.txtNombre);
            this.groupBox1.Controls.Add(this.ultraLabel2);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(422, 380);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Datos del Vendedor";
            // 
            // chkHabilitadoParaCallCenter
            // 
            this.chkHabilitadoParaCallCenter.Location = new System.Drawing.Point(122, 129);
            this.chkHabilitadoParaCallCenter.Name = "chkHabilitadoParaCallCenter";
            this.chkHabilitadoParaCallCenter.Size = new System.Drawing.Size(261, 20);
            this.chkHabilitadoParaCallCenter.TabIndex = 14;
            this.chkHabilitadoParaCallCenter.Text = "Habilitado para Ventas en Call Center";
            // 
            // frmIngresoVendedores
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(422, 380);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(51)))), ((int)(((byte)(133)))));
            this.KeyPreview = true;
            this.Name = "frmIngresoVendedores";
            this.Text = "Ingreso de Vendedores";
            this.Load += new System.EventHandler(this.frmIngresoVendedores_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmIngresoVendedores_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmIngresoVendedores_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.txtNombre)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSueldoBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaIngreso)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPermisoAutorizarRequisiciones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPermisoSolicitarRequisiciones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoEmpleado)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreEmpleado)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkHabilitadoParaCallCenter)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Returns the shared connection; on a pooled form it is null once the form has been
        /// disposed.
        /// </summary>
        public PgSqlConnection Connection
        {
            get
            {
                return pscConnection;
            }
        }
        
        /// <summary>
        /// Add and Cancel stay disabled until txtCodigo_Leave finds that the typed code does not
        /// exist yet.
        /// </summary>
        private void frmIngresoVendedores_Load(object sender, System.EventArgs e)
        {
            cmdAdicionar.Enabled = false;
            cmdCancelar.Enabled = false;
        }

        private void frmIngresoVendedores_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form before the focused control; F9 and F8 act
        /// only while their button is enabled, F12 always closes, and Modificar has no shortcut.
        /// </summary>
        private void frmIngresoVendedores_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F9)
            {
                if (cmdAdicionar.Enabled) 
                    cmdAdicionar_Click(sender,e);
            }
            else if (e.KeyCode == Keys.F8)
            {
                if (cmdCancelar.Enabled)
                    cmdCancelar_Click(sender,e);
            }
            else if (e.KeyCode == Keys.F12)
            {
                cmdCerrar_Click(sender,e);
            }
        }

        #region Procedimientos Principales
        /// <summary>
        /// Needs a non-empty salesperson code; an employee code is optional, but when given it must
        /// load through Empleado or nothing is saved.
        /// </summary>
        private void cmdAdicionar_Click(object sender, System.EventArgs e)
        {
            if (txtCodigo.Text.Trim() != "")
            {
                if (txtCodigoEmpleado.Text.Trim() != "")
                {
                    Empleado empl = new Empleado(pscConnection);
                    empl.CargarDatosEmpleado(txtCodigoEmpleado.Text.Trim());
                    if (!empl.Recuperado)
                    {
                        CajaDialogo.Error("El codigo de empleado que usted ingreso no es válido");
                        return;
                    }
                }
                Vendedor sCliente= new Vendedor(ref pscConnection);
                try
                {
                    // Stages the new record with the branch number and the database-derived entry
                    // date; an empty employee code is passed as an empty string.
                    sCliente.AgregarRegistro(txtCodigo.Text,txtNombre.Text,sSucursal.NumSucursal,(DateTime)txtFechaIngreso.Value,txtIdentidad.Text, txtSueldoBase.Value,txtCodigoEmpleado.Text.Trim(),chkHabilitadoParaCallCenter.Checked);

                    // The transaction starts only after staging, so every write below, including
                    // the employee update and procedure calls, belongs to it.
                    PgSqlTransaction pgTransac=pscConnection.BeginTransaction();

                    if (sCliente.SalvarBaseDatos(pgTransac))
                    {
                        // With an employee code, the employee row is pointed at this salesperson,
                        // then the procedure is called for level 1 with the Autorizar box and
                        // level 2 with the Solicitar box, the same mapping
                        // txtCodigoEmpleado_Validating reads back.
                        if (txtCodigoEmpleado.Text.Trim() != "")
                        {
                            PgSqlCommand cmd = new PgSqlCommand(@"update planilla.empleados 
                                           set codigovendedor = :codigovendedor
                                           where codigoempleado = :codigoempleado",pscConnection);
                            cmd.Parameters.Add("codigovendedor",PgSqlType.VarChar).Value=txtCodigo.Text.Trim();
                            cmd.Parameters.Add("codigoempleado",PgSqlType.VarChar).Value=txtCodigoEmpleado.Text.Trim();
                            cmd.ExecuteNonQuery();

                           	PgSqlCommand cmd2= new PgSqlCommand("select * from public.sp_postear_autorizacion_empleado ( :codigoempleado, :sucursal, :nivelautorizacion, :autorizado) "
                               																	, pscConnection);

							cmd2.Parameters.Add("codigoempleado",PgSqlType.VarChar).Value=txtCodigoEmpleado.Text.Trim();
                           	cmd2.Parameters.Add("sucursal",PgSqlType.VarChar).Value=sSucursal.NumSucursal;
                           	cmd2.Parameters.Add("nivelautorizacion",PgSqlType.Int).Value=1;
                           	cmd2.Parameters.Add("autorizado",PgSqlType.Boolean).Value=chkPermisoAutorizarRequisiciones.Checked;
                           	cmd2.ExecuteNonQuery();
                           	
                           	PgSqlCommand cmd3 = new PgSqlCommand("select * from "
           												+ " public.sp_postear_autorizacion_empleado"
           												+ " ( :codigoempleado, :sucursal, :nivelautorizacion, :autorizado) "
															, pscConnection);
                           	cmd3.Parameters.Add("codigoempleado",PgSqlType.VarChar).Value=txtCodigoEmpleado.Text.Trim();
                           	cmd3.Parameters.Add("sucursal",PgSqlType.VarChar).Value=sSucursal.NumSucursal;
                           	cmd3.Parameters.Add("nivelautorizacion",PgSqlType.Int).Value=2;
                           	cmd3.Parameters.Add("autorizado",PgSqlType.Boolean).Value=chkPermisoSolicitarRequisiciones.Checked;
                           	cmd3.ExecuteNonQuery();
                        }
                        else
                        {
                            // Without an employee code, any employee rows that referenced this
                            // salesperson code have the reference cleared.
                            PgSqlCommand cmd = new PgSqlCommand(@"update planilla.empleados 
                                           set codigovendedor = null 
                                           where codigovendedor = :codigovendedor",pscConnection);
                            cmd.Parameters.Add("codigovendedor",PgSqlType.VarChar).Value=txtCodigo.Text.Trim();
                            cmd.ExecuteNonQuery();
                        }
                        // The database transaction is committed before sCliente.Commit, and the
                        // form is then reset through cmdCancelar_Click for the next entry.
                        pgTransac.Commit();
                        sCliente.Commit();
                        cmdCancelar_Click(sender,e);
                    }
                    else 
                    {
                        // When SalvarBaseDatos reports failure, both the transaction and the
                        // object are rolled back and none of the employee or authorization writes
                        // run.
                        pgTransac.Rollback();
                        sCliente.Rollback();
                        MessageBox.Show("No se pudo salvar el registro en la base de datos.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    }
                }
                catch(Exception ex)
                {
                    // Any exception, including one from a procedure call, shows its message and
                    // then calls Rollback on the connection.
                    MessageBox.Show(ex.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    pscConnection.Rollback();
                }
            }
            else
            {
                MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resets the form after a save or on request: the text fields are cleared, the date is
        /// re-read from the database, all three action buttons are disabled and focus returns to
        /// the code. The permission and call-center checkboxes and the employee name box are not
        /// touched here.
        /// </summary>
        private void cmdCancelar_Click(object sender, System.EventArgs e)
        {
            txtCodigo.Text = "";
            txtNombre.Text = "";
            txtIdentidad.Text = "";
            txtFechaIngreso.Value=Tools.Now(pscConnection);
            txtSueldoBase.Value = 0m;
            txtCodigoEmpleado.Value = "";
            cmdAdicionar.Enabled = false;
            cmdCancelar.Enabled = false;
            cmdModificar.Enabled=false;
            txtCodigo.Focus();
        }

        /// <summary>
        /// Closing runs Dispose, which returns a pooled connection.
        /// </summary>
        private void cmdCerrar_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Procesamiento de eventos del teclado
        /// <summary>
        /// Decides between the add and edit paths: an unknown code enables Add and Cancel, while a
        /// known code enables only Modificar and moves to the name. The stored values are not
        /// copied into the fields, so Modificar saves whatever the fields currently hold.
        /// </summary>
        private void txtCodigo_Leave(object sender, System.EventArgs e)
        {
            Vendedor sCliente= new Vendedor(ref pscConnection);
            if (!sCliente.RecuperarRegistro(txtCodigo.Text.Trim()))
            {
                cmdAdicionar.Enabled = true;
                cmdCancelar.Enabled = true;
                cmdModificar.Enabled=false;
                return;
            }
            txtNombre.Focus();
            cmdAdicionar.Enabled = false;
            cmdModificar.Enabled=true;
            cmdCancelar.Enabled= false;

        }

        /// <summary>
        /// Emptying the code disables Add and Cancel; Modificar keeps its state until the code
        /// field is left again.
        /// </summary>
        private void txtCodigo_TextChanged(object sender, System.EventArgs e)
        {
            if (txtCodigo.Text.Trim() == "")
            {
                cmdAdicionar.Enabled = false;
                cmdCancelar.Enabled = false;
            }
        }

        /// <summary>
        /// Enter walks the fields in order: code, name, identity, salary, then Adicionar only when
        /// it is enabled.
        /// </summary>
        private void txtCodigo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtNombre.Focus();
            }
        }

        private void txtNombre_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtIdentidad.Focus();
            }
        }

        private void txtIdentidad_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtSueldoBase.Focus();
            }
        }

        private void txtSueldoBase_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (cmdAdicionar.Enabled)
                    cmdAdicionar.Focus();
            }
        }

        /// <summary>
        /// The employee code box is read-only, so F2 opens the search dialog over the same
        /// connection and branch; setting Text here does not fill the name, which happens in
        /// Validating when focus leaves.
        /// </summary>
        private void txtCodigoEmpleado_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                frmConsultaEmpleados frm = new frmConsultaEmpleados(pscConnection,sSucursal.NumSucursal);
                if (frm.ShowDialog(this) == DialogResult.OK)
                    txtCodigoEmpleado.Text=frm.sCodigoEmpleado;
            }
            else if (e.KeyCode == Keys.Return)
            {
                // Enter jumps to whichever save button the code lookup enabled, preferring Add.
                if (cmdAdicionar.Enabled)
                {
                    cmdAdicionar.Focus();
                }
                else if (cmdModificar.Enabled)
                {
                    cmdModificar.Focus();
                }
            }
        }

        private void txtCodigoEmpleado_ValueChanged(object sender, System.EventArgs e)
        {
        }

        private void txtCodigoEmpleado_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The employee name is cleared first, so an unresolved employee code leaves it
            // empty.
            txtNombreEmpleado.Value = "";
            // Only a non-null code is looked up. A found employee's first name and first surname
            // fill both the employee name and the salesperson name.
            if (txtCodigoEmpleado.Value != null && txtCodigoEmpleado.Value != DBNull.Value)
            {
                Empleado empl = new Empleado(pscConnection);
                empl.CargarDatosEmpleado(txtCodigoEmpleado.Value.ToString().Trim());
                if (empl.Recuperado)
                {
                    txtNombreEmpleado.Value = empl.Primernombre + " " + empl.Primerapellido;
                    txtNombre.Value = txtNombreEmpleado.Value;

                    // Reads which of levels 1 and 2 this employee holds as a username in this
                    // branch; distinct keeps each level to at most one row.
                    PgSqlCommand cmd = new PgSqlCommand(@"select distinct nivelautorizacion,
                                           username
                                    from public.autorizaciones_sistema aut
                                    where aut.username = :codigoempleado and
	                                      aut.sucursal = :sucursal and
                                          (nivelautorizacion = 1 or nivelautorizacion = 2 )
                                    order by aut.nivelautorizacion",pscConnection);
                    cmd.Parameters.Add("codigoempleado",PgSqlType.VarChar).Value=txtCodigoEmpleado.Value;
                    cmd.Parameters.Add("sucursal",PgSqlType.VarChar).Value=sSucursal.NumSucursal;
                    PgSqlDataReader dr =cmd.ExecuteReader();

                    // Both boxes are cleared before reading, so an employee with no rows ends with
                    // both unchecked. When the employee is not found they keep their previous
                    // values.
                    chkPermisoAutorizarRequisiciones.Checked=false;
                    chkPermisoSolicitarRequisiciones.Checked=false;
                    while(dr.Read())
                    {
                        switch (dr.GetInt32(0))
                        {
                            case 1: chkPermisoAutorizarRequisiciones.Checked=true; break;
                            case 2 : chkPermisoSolicitarRequisiciones.Checked=true; break;
                        }
                    }
                    // Closing the reader frees the shared connection for the next command.
                    dr.Close();
                }
            }
        }

        #endregion

        /// <summary>
        /// Asks for confirmation, requires a code, reloads the stored salesperson and overwrites it
        /// with the form's name, date, identity, salary, employee code and call-center flag. Unlike
        /// Adicionar it does not touch planilla.empleados or the authorization levels, and it does
        /// not change the branch.
        /// </summary>
        private void cmdModificar_Click(object sender, System.EventArgs e)
        {

            if (CajaDialogo.Question("¿Desea modificar perfil de vendedor?")== DialogResult.No)
            {
                return;
            }

            if (txtCodigo.Text.Trim() != "")
            {
                Vendedor sCliente= new Vendedor(ref pscConnection);
                try
                {
                    // The code is read through Value here, while the rest of the form uses Text.
                    sCliente.RecuperarRegistro(txtCodigo.Value.ToString().Trim());
                    if(!sCliente.Recuperado)
                    {
                        CajaDialogo.Error("No se pudo recuperar el vendedor");
                        return;
                    }
                    PgSqlTransaction pgTransac=pscConnection.BeginTransaction();
                    sCliente.Nombre=txtNombre.Value.ToString();
                    sCliente.FechaIngreso=(DateTime)txtFechaIngreso.Value;
                    sCliente.CodigoEmpleado=txtCodigoEmpleado.Value.ToString().Trim();
                    sCliente.Identidad=txtIdentidad.Value.ToString();
                    sCliente.SueldoBase=txtSueldoBase.Value;
                    sCliente.CodigoEmpleado=txtCodigoEmpleado.Text.Trim();
                    sCliente.Es_Vendedor_virtual=chkHabilitadoParaCallCenter.Checked;
                    sCliente.OperacionSql= Tools.OperacionSql.Update;

                    // The commit and rollback order matches Adicionar: transaction first, then the
                    // object, and a successful save resets the form.
                    if (sCliente.SalvarBaseDatos(pgTransac))
                    {
                        pgTransac.Commit();
                        sCliente.Commit();
                        cmdCancelar_Click(sender,e);
                    }
                    else 
                    {
                        pgTransac.Rollback();
                        sCliente.Rollback();
                        MessageBox.Show("No se pudo salvar el registro en la base de datos.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    }
                }
                catch(Exception ex)
                {
                    // As in Adicionar, an exception shows its message and then calls Rollback on
                    // the connection.
                    MessageBox.Show(ex.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    pscConnection.Rollback();
                }
            }
            else
            {
                MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }
	}
}
