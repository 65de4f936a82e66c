/*
 * A Windows Forms screen for looking up, editing, adding and disabling mechanic records in
 * PostgreSQL, limited to the city of the branch passed to the constructor. Both constructors set
 * up a shared connection, load the branch and build an in-memory table that feeds the code combo,
 * and Load then fills that table with the active mechanics of the branch's city. Leaving the code
 * combo looks up the typed code: a hit fills the fields into edit mode, and a miss clears them and
 * switches to add mode. Each save opens a transaction on the shared connection, calls
 * SalvarBaseDatos, and then commits or rolls back both the transaction and the Mecanico object
 * before reloading the combo and resetting the form.
 */
namespace Galnelin.Bodega
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Data;
	using System.Windows.Forms;
	using Infragistics.Win.Misc;
	using System.Data.SqlClient;
	using Galnelin.Reportes;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.UltraWinEditors;
	using System.Data.OleDb;
	using Infragistics.Win.UltraWinMaskedEdit;
	using Devart.Data.PostgreSql;

	/// <summary>
	/// Summary description for frmModificacionMecanicos.
	/// </summary>
	public class frmModificacionMecanicos : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel10;
		private Infragistics.Win.Misc.UltraLabel ultraLabel9;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCelular;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtTelefono;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombreTaller;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDireccion;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRtn;
		private Infragistics.Win.Misc.UltraButton cmdCerrar;
		private Infragistics.Win.Misc.UltraButton cmdCancelar;
		private Infragistics.Win.Misc.UltraButton cmdModificar;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombre;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtIdentidad;
		private Infragistics.Win.UltraWinGrid.UltraCombo cbxCodigo;
		private System.Windows.Forms.ImageList ilImagenes;
		private Infragistics.Win.Misc.UltraLabel ultraLabel11;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaIngreso;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaNacimiento;
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraButton cmdAdicionar;
		private Infragistics.Win.Misc.UltraButton cmdInhabilitar;
		/// <summary>
		/// Sits at the same spot as txtFechaIngreso (161,363) but is hidden by default; in add mode
		/// it replaces the disabled txtFechaIngreso so an entry date can be typed.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cbxFechaIngreso;
		/// <summary>
		/// Assigned only by the constructor that takes a connection string; the other constructor
		/// leaves it null.
		/// </summary>
		private Galnelin.Core.ConnectionPool cpPool; 
		/// <summary>
		/// True when the connection came from cpPool, so Dispose must hand it back; false when the
		/// caller owns the connection and must close it.
		/// </summary>
		private bool usandoPool;
		/// <summary>
		/// Holds the record loaded by cbxCodigo_Leave; Modificar and Inhabilitar act on this
		/// instance, while Adicionar uses a fresh one.
		/// </summary>
		private Galnelin.Core.Mecanico mMecanico;
		private Devart.Data.PostgreSql.PgSqlConnection pscConnection;
		/// <summary>
		/// Its city code filters the combo query and is stored with each new mechanic.
		/// </summary>
		private Galnelin.Core.Sucursal sSucursal;

		/// <summary>
		/// Takes a connection from the pool instance keyed by the connection string; Dispose
		/// returns it because usandoPool is set to true.
		/// </summary>
		public frmModificacionMecanicos(string psConnectionString, string psSucursal)
		{
			InitializeComponent();
			
			cpPool = Galnelin.Core.ConnectionPool.InstanceOf(psConnectionString);
			pscConnection = cpPool.Open();
			usandoPool = true;
			sSucursal = new Galnelin.Core.Sucursal(pscConnection);
			sSucursal.RecuperarRegistro(psSucursal);

			// The Mecanico object receives the connection by reference and shares it with every
			// command this form runs.
			mMecanico = new Galnelin.Core.Mecanico(ref pscConnection);
			//Asignamos el DataSet de Mecánicos como DataSource del UltraCombo
			cbxCodigo.DataSource = new DataSet("DatosMecánicos");
			// The table name "Mecánicos" must match DataMember below and the lookups in
			// LlenarComboBox and the F2 handler, which fetch the table by that name.
			DataTable dtClienteTabla = ((DataSet)cbxCodigo.DataSource).Tables.Add("Mecánicos");
			dtClienteTabla.Columns.Add("Código", typeof(System.String));
			dtClienteTabla.Columns.Add("Nombre", typeof(System.String));

			//Asociamos el DataSet como origen de datos del UltraCombo
			cbxCodigo.DataMember = "Mecánicos";									
		}


		/// <summary>
		/// Uses a connection the caller already opened; usandoPool is false, so Dispose leaves this
		/// connection open.
		/// </summary>
		public frmModificacionMecanicos(Devart.Data.PostgreSql.PgSqlConnection pConnection, string psSucursal)
		{
			InitializeComponent();
			
			pscConnection = pConnection;
			usandoPool = false;
			sSucursal = new Galnelin.Core.Sucursal(pscConnection);
			sSucursal.RecuperarRegistro(psSucursal);

			mMecanico = new Galnelin.Core.Mecanico(ref pscConnection);
			//Asignamos el DataSet de Mecánicos como DataSource del UltraCombo
			cbxCodigo.DataSource = new DataSet("DatosMecánicos");
			DataTable dtClienteTabla = ((DataSet)cbxCodigo.DataSource).Tables.Add("Mecánicos");
			dtClienteTabla.Columns.Add("Código", typeof(System.String));
			dtClienteTabla.Columns.Add("Nombre", typeof(System.String));

			//Asociamos el DataSet como origen de datos del UltraCombo
			cbxCodigo.DataMember = "Mecánicos";									
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Returns the pooled connection before the base disposal and clears the field, so
			// Connection reads null once a pooled form has been disposed.
			if(usandoPool)
			{
				cpPool.Close(pscConnection);
				pscConnection = null;
			}

			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmModificacionMecanicos));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxFechaIngreso = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cmdInhabilitar = new Infragistics.Win.Misc.UltraButton();
            this.ilImagenes = new System.Windows.Forms.ImageList(this.components);
            this.cmdAdicionar = new Infragistics.Win.Misc.UltraButton();
            this.txtFechaIngreso = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.txtFechaNacimiento = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.cbxCodigo = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.txtIdentidad = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.txtCelular = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.txtTelefono = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNombreTaller = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.txtDireccion = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.txtRtn = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
            this.cmdModificar = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNombre = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFechaIngreso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaIngreso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaNacimiento)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCodigo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreTaller)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDireccion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombre)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbxFechaIngreso);
            this.groupBox1.Controls.Add(this.cmdInhabilitar);
            this.groupBox1.Controls.Add(this.cmdAdicionar);
            this.groupBox1.Controls.Add(this.txtFechaIngreso);
            this.groupBox1.Controls.Add(this.txtFechaNacimiento);
            this.groupBox1.Controls.Add(this.ultraLabel11);
            this.groupBox1.Controls.Add(this.cbxCodigo);
            this.groupBox1.Controls.Add(this.txtIdentidad);
            this.groupBox1.Controls.Add(this.txtCelular);
            this.groupBox1.Controls.Add(this.txtTelefono);
            this.groupBox1.Controls.Add(this.ultraLabel10);
            this.groupBox1.Controls.Add(this.txtNombreTaller);
            this.groupBox1.Controls.Add(this.ultraLabel9);
            this.groupBox1.Controls.Add(this.ultraLabel8);
            this.groupBox1.Controls.Add(this.ultraLabel7);
            this.groupBox1.Controls.Add(this.txtDireccion);
            this.groupBox1.Controls.Add(this.ultraLabel6);
            this.groupBox1.Controls.Add(this.txtRtn);
            this.groupBox1.Controls.Add(this.ultraLabel5);
            this.groupBox1.Controls.Add(this.ultraLabel4);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.cmdCerrar);
            this.groupBox1.Controls.Add(this.cmdCancelar);
            this.groupBox1.Controls.Add(this.cmdModificar);
            this.groupBox1.Controls.Add(this.ultraLabel3);
            this.groupBox1.Controls.Add(this.txtNombre);
            this.groupBox1.Controls.Add(this.ultraLabel2);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(531, 462);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Datos del Mecánico";
            // 
            // cbxFechaIngreso
            // 
            this.cbxFechaIngreso.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cbxFechaIngreso.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.cbxFechaIngreso.FormatString = "dd/MM/yyyy";
            this.cbxFechaIngreso.Location = new System.Drawing.Point(161, 363);
            this.cbxFechaIngreso.MaskInput = "dd/mm/yyyy";
            this.cbxFechaIngreso.Name = "cbxFechaIngreso";
            this.cbxFechaIngreso.Size = new System.Drawing.Size(112, 22);
            this.cbxFechaIngreso.TabIndex = 33;
            this.cbxFechaIngreso.Visible = false;
            this.cbxFechaIngreso.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxFechaIngreso_KeyDown);
            // 
            // cmdInhabilitar
            // 
            appearance1.Image = 0;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdInhabilitar.Appearance = appearance1;
            this.cmdInhabilitar.ImageList = this.ilImagenes;
            this.cmdInhabilitar.Location = new System.Drawing.Point(25, 406);
            this.cmdInhabilitar.Name = "cmdInhabilitar";
            this.cmdInhabilitar.Size = new System.Drawing.Size(96, 40);
            this.cmdInhabilitar.TabIndex = 32;
            this.cmdInhabilitar.Text = "Inhabilitar (F6)";
            this.cmdInhabilitar.Click += new System.EventHandler(this.cmdInhabilitar_Click);
            // 
            // ilImagenes
            // 
            this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
            this.ilImagenes.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cmdAdicionar
            // 
            appearance5.Image = 0;
            appearance5.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance5.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdAdicionar.Appearance = appearance5;
            this.cmdAdicionar.ImageList = this.ilImagenes;
            this.cmdAdicionar.Location = new System.Drawing.Point(121, 406);
            this.cmdAdicionar.Name = "cmdAdicionar";
            this.cmdAdicionar.Size = new System.Drawing.Size(96, 40);
            this.cmdAdicionar.TabIndex = 31;
            this.cmdAdicionar.Text = "Adicionar (F7)";
            this.cmdAdicionar.Click += new System.EventHandler(this.cmdAdicionar_Click);
            // 
            // txtFechaIngreso
            // 
            appearance6.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtFechaIngreso.Appearance = appearance6;
            this.txtFechaIngreso.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFechaIngreso.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
            this.txtFechaIngreso.Enabled = false;
            this.txtFechaIngreso.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtFechaIngreso.FormatString = "dd/MM/yyyy hh:mm:ss tt";
            this.txtFechaIngreso.Location = new System.Drawing.Point(161, 363);
            this.txtFechaIngreso.MaskInput = "dd/mm/yyyy";
            this.txtFechaIngreso.Name = "txtFechaIngreso";
            this.txtFechaIngreso.Size = new System.Drawing.Size(216, 22);
            this.txtFechaIngreso.TabIndex = 30;
            // 
            // txtFechaNacimiento
            // 
            this.txtFechaNacimiento.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFechaNacimiento.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtFechaNacimiento.FormatString = "dd/MM/yyyy";
            this.txtFechaNacimiento.Location = new System.Drawing.Point(161, 331);
            this.txtFechaNacimiento.MaskInput = "dd/mm/yyyy";
            this.txtFechaNacimiento.Name = "txtFechaNacimiento";
            this.txtFechaNacimiento.Size = new System.Drawing.Size(112, 22);
            this.txtFechaNacimiento.TabIndex = 8;
            this.txtFechaNacimiento.Enter += new System.EventHandler(this.txtFechaNacimiento_Enter);
            this.txtFechaNacimiento.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFechaNacimiento_KeyDown);
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(281, 27);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(62, 15);
            this.ultraLabel11.TabIndex = 28;
            this.ultraLabel11.Text = "Buscar (F2)";
            // 
            // cbxCodigo
            // 
            this.cbxCodigo.CheckedListSettings.CheckStateMember = "";
            this.cbxCodigo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cbxCodigo.Location = new System.Drawing.Point(161, 27);
            this.cbxCodigo.Name = "cbxCodigo";
            this.cbxCodigo.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cbxCodigo.Size = new System.Drawing.Size(112, 23);
            this.cbxCodigo.TabIndex = 0;
            this.cbxCodigo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCodigo_KeyDown);
            this.cbxCodigo.Leave += new System.EventHandler(this.cbxCodigo_Leave);
            this.cbxCodigo.TextChanged += new System.EventHandler(this.cbxCodigo_TextChanged);
            // 
            // txtIdentidad
            // 
            this.txtIdentidad.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtIdentidad.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.UseSpecifiedMask;
            this.txtIdentidad.InputMask = "9999-9999-99999";
            this.txtIdentidad.Location = new System.Drawing.Point(161, 91);
            this.txtIdentidad.Name = "txtIdentidad";
            this.txtIdentidad.Size = new System.Drawing.Size(112, 21);
            this.txtIdentidad.TabIndex = 2;
            this.txtIdentidad.Text = "--";
            this.txtIdentidad.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdentidad_KeyDown);
            // 
            // txtCelular
            // 
            this.txtCelular.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCelular.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.UseSpecifiedMask;
            this.txtCelular.InputMask = "(999) 9999-9999";
            this.txtCelular.Location = new System.Drawing.Point(161, 299);
            this.txtCelular.Name = "txtCelular";
            this.txtCelular.Size = new System.Drawing.Size(112, 21);
            this.txtCelular.TabIndex = 7;
            this.txtCelular.Text = "(504) -";
            this.txtCelular.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCelular_KeyDown);
            // 
            // txtTelefono
            // 
            this.txtTelefono.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtTelefono.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.UseSpecifiedMask;
            this.txtTelefono.InputMask = "(999) 999-9999";
            this.txtTelefono.Location = new System.Drawing.Point(161, 267);
            this.txtTelefono.Name = "txtTelefono";
            this.txtTelefono.Size = new System.Drawing.Size(112, 21);
            this.txtTelefono.TabIndex = 6;
            this.txtTelefono.Text = "(504) -";
            this.txtTelefono.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTelefono_KeyDown);
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(41, 331);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(112, 15);
            this.ultraLabel10.TabIndex = 27;
            this.ultraLabel10.Text = "Fecha de Nacimiento:";
            // 
            // txtNombreTaller
            // 
            this.txtNombreTaller.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNombreTaller.Location = new System.Drawing.Point(161, 123);
            this.txtNombreTaller.Name = "txtNombreTaller";
            this.txtNombreTaller.Size = new System.Drawing.Size(216, 22);
            this.txtNombreTaller.TabIndex = 3;
            this.txtNombreTaller.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNombreTaller_KeyDown);
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(41, 123);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(79, 15);
            this.ultraLabel9.TabIndex = 25;
            this.ultraLabel9.Text = "Nombre Taller:";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(41, 299);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(42, 15);
            this.ultraLabel8.TabIndex = 21;
            this.ultraLabel8.Text = "Celular:";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(41, 267);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(52, 15);
            this.ultraLabel7.TabIndex = 19;
            this.ultraLabel7.Text = "Teléfono:";
            // 
            // txtDireccion
            // 
            this.txtDireccion.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDireccion.Location = new System.Drawing.Point(161, 155);
            this.txtDireccion.Multiline = true;
            this.txtDireccion.Name = "txtDireccion";
            this.txtDireccion.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDireccion.Size = new System.Drawing.Size(216, 72);
            this.txtDireccion.TabIndex = 4;
            this.txtDireccion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDireccion_KeyDown);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(41, 155);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(54, 15);
            this.ultraLabel6.TabIndex = 17;
            this.ultraLabel6.Text = "Dirección:";
            // 
            // txtRtn
            // 
            this.txtRtn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRtn.Location = new System.Drawing.Point(161, 235);
            this.txtRtn.Name = "txtRtn";
            this.txtRtn.Size = new System.Drawing.Size(112, 22);
            this.txtRtn.TabIndex = 5;
            this.txtRtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRtn_KeyDown);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(41, 235);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(40, 15);
            this.ultraLabel5.TabIndex = 15;
            this.ultraLabel5.Text = "R.T.N.:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(41, 363);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(95, 15);
            this.ultraLabel4.TabIndex = 13;
            this.ultraLabel4.Text = "Fecha de Ingreso:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(353, 27);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 24);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // cmdCerrar
            // 
            appearance7.Image = 1;
            appearance7.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance7.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdCerrar.Appearance = appearance7;
            this.cmdCerrar.ImageList = this.ilImagenes;
            this.cmdCerrar.Location = new System.Drawing.Point(409, 406);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(96, 40);
            this.cmdCerrar.TabIndex = 12;
            this.cmdCerrar.Text = "Cerrar (F12)";
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // cmdCancelar
            // 
            appearance8.Image = 2;
            appearance8.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance8.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdCancelar.Appearance = appearance8;
            this.cmdCancelar.ImageList = this.ilImagenes;
            this.cmdCancelar.Location = new System.Drawing.Point(313, 406);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new System.Drawing.Size(96, 40);
            this.cmdCancelar.TabIndex = 11;
            this.cmdCancelar.Text = "Cancelar (F8)";
            this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
            // 
            // cmdModificar
            // 
            appearance9.Image = 0;
            appearance9.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance9.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdModificar.Appearance = appearance9;
            this.cmdModificar.ImageList = this.ilImagenes;
            this.cmdModificar.Location = new System.Drawing.Point(217, 406);
            this.cmdModificar.Name = "cmdModificar";
            this.cmdModificar.Size = new System.Drawing.Size(96, 40);
            this.cmdModificar.TabIndex = 10;
            this.cmdModificar.Text = "Modificar (F9)";
            this.cmdModificar.Click += new System.EventHandler(this.cmdModificar_Click);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(41, 91);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(76, 15);
            this.ultraLabel3.TabIndex = 4;
            this.ultraLabel3.Text = "No. Identidad:";
            // 
            // txtNombre
            // 
            this.txtNombre.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNombre.Location = new System.Drawing.Point(161, 59);
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new System.Drawing.Size(216, 22);
            this.txtNombre.TabIndex = 1;
            this.txtNombre.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNombre_KeyDown);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(41, 59);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(48, 15);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Nombre:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(41, 27);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(42, 15);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Código:";
            // 
            // frmModificacionMecanicos
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(531, 462);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmModificacionMecanicos";
            this.Text = "Modificación de Mecánicos";
            this.Load += new System.EventHandler(this.frmModificacionMecanicos_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmModificacionMecanicos_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmModificacionMecanicos_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFechaIngreso)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaIngreso)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaNacimiento)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCodigo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreTaller)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDireccion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombre)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Exposes whichever connection the form is using, pooled or supplied.
		/// </summary>
		public Devart.Data.PostgreSql.PgSqlConnection Connection
		{
			get
			{
				return pscConnection;
			}
		}

		/// <summary>
		/// At start only Adicionar keeps its enabled state, because the other actions need a record
		/// that cbxCodigo_Leave has loaded first.
		/// </summary>
		private void frmModificacionMecanicos_Load(object sender, System.EventArgs e)
		{
			LlenarComboBox();
			cmdModificar.Enabled = false;
			cmdInhabilitar.Enabled = false;
			cmdCancelar.Enabled = false;
		}

		private void frmModificacionMecanicos_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// KeyPreview is on, so these shortcuts fire from any focused control. F9 and F8 act only
		/// when their buttons are enabled, while F12 always closes the form.
		/// </summary>
		private void frmModificacionMecanicos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F2)
			{
				// F2 opens the search dialog over the combo's own table and copies its selected
				// code into the combo.
				frmBusquedaCadena busquedacadena = new frmBusquedaCadena();
				busquedacadena.Tabla = ((DataSet)cbxCodigo.DataSource).Tables["Mecánicos"];
				busquedacadena.ShowDialog();
				cbxCodigo.Value = busquedacadena.CodigoSeleccionado;
			}
			else if(e.KeyCode == Keys.F9)
			{
				if(cmdModificar.Enabled)
				{
					cmdModificar_Click(sender, e);
				}
			}
			else if(e.KeyCode == Keys.F8)
			{
				if(cmdCancelar.Enabled)
				{
					cmdCancelar_Click(sender, e);
				}
			}
			else if(e.KeyCode == Keys.F12)
			{
				cmdCerrar_Click(sender, e);
			}
		}

		/// <summary>
		/// Requires the record loaded by cbxCodigo_Leave, since this copies the screen onto that
		/// same mMecanico. The DateTime casts and the Value.ToString calls throw on empty editors,
		/// and the catch below reports those errors.
		/// </summary>
		private void cmdModificar_Click(object sender, System.EventArgs e)
		{
            if (cbxCodigo.Text.Trim() != "")
            {
                try
                {
                    mMecanico.CodigoMecanico = cbxCodigo.Text;
                    mMecanico.Nombre = txtNombre.Text;
                    mMecanico.Identidad = txtIdentidad.Text;
                    mMecanico.NombreTaller = txtNombreTaller.Text;
                    mMecanico.Direccion = txtDireccion.Text;
                    mMecanico.Rtn = txtRtn.Text;
                    mMecanico.Telefono = txtTelefono.Value.ToString();
                    mMecanico.Celular = txtCelular.Value.ToString();
                    mMecanico.FechaNacimiento = (DateTime)txtFechaNacimiento.Value;
                    mMecanico.FechaIngreso = (DateTime)txtFechaIngreso.Value;
                    // ModificarRegistro only marks the change in memory; SalvarBaseDatos then
                    // writes it inside the transaction, and the object is committed or rolled back
                    // together with the database.
                    mMecanico.ModificarRegistro();
                    PgSqlTransaction mTransaccion = pscConnection.BeginTransaction();
                    if (mMecanico.SalvarBaseDatos(mTransaccion))
                    {
                        mTransaccion.Commit();
                        mMecanico.Commit();
                        LlenarComboBox();
                        cmdCancelar_Click(sender, e);
                    }
                    else
                    {
                        mTransaccion.Rollback();
                        mMecanico.Rollback();
                        MessageBox.Show("No se pudo modificar el registro en la base de datos.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (System.Exception exec)
                {
                    MessageBox.Show(exec.Message.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The local transaction is declared inside the try block and cannot be reached
                    // here, so the rollback goes through the connection.
                    pscConnection.Rollback();
                }
            }
            else
            {
                MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

		/// <summary>
		/// Resets the form to its idle state. The phone editors get back their mask literal "(504)
		/// -", both dates become now, and every action button is disabled, Adicionar included, so a
		/// new add needs another unknown code entered and left in the combo.
		/// </summary>
		private void cmdCancelar_Click(object sender, System.EventArgs e)
		{
			cbxCodigo.Text = "";
			txtNombre.Text = "";
			txtIdentidad.Text = "";
			txtNombreTaller.Text = "";
			txtDireccion.Text = "";
			txtRtn.Text = "";
			txtTelefono.Text = "(504) -";
			txtCelular.Text = "(504) -";
			txtFechaNacimiento.Value = System.DateTime.Now;
			txtFechaIngreso.Value = System.DateTime.Now;
			cmdModificar.Enabled = false;
			cmdInhabilitar.Enabled = false;
			cmdAdicionar.Enabled = false;
			cmdCancelar.Enabled = false;
			// Undoes the date-editor swap made by the add branch of cbxCodigo_Leave.
			txtFechaIngreso.Visible = true;
			cbxFechaIngreso.Visible = false;
			cbxCodigo.Focus();
		}

		private void cmdCerrar_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Reloads the combo with the active mechanics of the branch city, ordered by code. The
		/// table is cleared first, so repeated calls after each save do not duplicate rows.
		/// </summary>
		private void LlenarComboBox()
		{
			PgSqlCommand comando = new PgSqlCommand("SELECT codigomecanico, nombre FROM mecanicos WHERE activo = true AND codigociudad = :codigociudad ORDER BY codigomecanico", pscConnection);
			comando.Parameters.AddWithValue("codigociudad", sSucursal.CCiudad.CodigoCiudad);
			DataTable dtCliente = ((DataSet)cbxCodigo.DataSource).Tables["Mecánicos"];
			dtCliente.Clear();
			
			try
			{
				PgSqlDataReader dtrLector = comando.ExecuteReader();
				while (dtrLector.Read())
				{
					DataRow rFila = dtCliente.NewRow();
					// The code is trimmed so padded database values show and compare as the bare
					// code.
					rFila["Código"] = dtrLector.GetString(0).Trim();
					rFila["Nombre"] = dtrLector.GetString(1);
					dtCliente.Rows.Add(rFila);
				}
				dtrLector.Close();
			}
			catch (Exception exec)
			{
				MessageBox.Show(exec.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Runs when focus leaves the code combo; blank text does nothing. A code found by
		/// RecuperarRegistro loads the record into edit mode, and any other code puts the form into
		/// add mode for that code.
		/// </summary>
		private void cbxCodigo_Leave(object sender, System.EventArgs e)
		{
            if (cbxCodigo.Text.Trim() != "")
            {
                try
                {
                    if (mMecanico.RecuperarRegistro(cbxCodigo.Text))
                    {
                        // Writes back the code as the record stores it, replacing whatever form
                        // the user typed.
                        cbxCodigo.Text = mMecanico.CodigoMecanico;
                        txtNombre.Text = mMecanico.Nombre;
                        txtIdentidad.Text = mMecanico.Identidad;
                        txtNombreTaller.Text = mMecanico.NombreTaller;
                        txtDireccion.Text = mMecanico.Direccion;
                        txtRtn.Text = mMecanico.Rtn;
                        txtTelefono.Value = mMecanico.Telefono;
                        txtCelular.Value = mMecanico.Celular;
                        txtFechaNacimiento.Value = mMecanico.FechaNacimiento;
                        txtFechaIngreso.Value = mMecanico.FechaIngreso;
                        cmdModificar.Enabled = true;
                        cmdInhabilitar.Enabled = true;
                        cmdCancelar.Enabled = true;
                    }
                    else
                    {
                        txtNombre.Text = "";
                        txtIdentidad.Text = "";
                        txtNombreTaller.Text = "";
                        txtDireccion.Text = "";
                        txtRtn.Text = "";
                        txtTelefono.Value = "";
                        txtCelular.Value = "";
                        txtFechaNacimiento.Value = "";
                        // Shows the editable entry-date editor in place of the read-only one, so
                        // the new record can take its own entry date.
                        cbxFechaIngreso.Visible = true;
                        txtFechaIngreso.Visible = false;
                        txtFechaIngreso.Value = "";
                        // Cancelar stays as it was in this branch, so it is enabled only if an
                        // earlier hit enabled it.
                        cmdAdicionar.Enabled = true;
                        cmdInhabilitar.Enabled = false;
                        cmdModificar.Enabled = false;
                    }
                }
                catch (System.Exception exec)
                {
                    MessageBox.Show(exec.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

		private void cbxCodigo_TextChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Return moves focus along the fixed chain code → name → identity → workshop → address →
		/// RTN → phone → cell → birth date.
		/// </summary>
		private void cbxCodigo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				txtNombre.Focus();
			}
		}

		private void txtNombre_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				txtIdentidad.Focus();
			}
		}

		private void txtIdentidad_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				txtNombreTaller.Focus();
			}
		}

		private void txtNombreTaller_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				txtDireccion.Focus();
			}
		}

		private void txtDireccion_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				txtRtn.Focus();
			}
		}

		private void txtRtn_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				txtTelefono.Focus();
			}
		}

		private void txtTelefono_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				txtCelular.Focus();
			}
		}

		private void txtCelular_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				txtFechaNacimiento.Focus();
			}
		}

		/// <summary>
		/// In add mode the next stop is the entry date, and in edit mode it is Modificar. Both
		/// buttons can be enabled at once (for example after Load followed by a hit), and then the
		/// second check wins and focus ends on Modificar.
		/// </summary>
		private void txtFechaNacimiento_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				if(cmdAdicionar.Enabled)
				{
					cbxFechaIngreso.Focus();
				}
				if(cmdModificar.Enabled)
				{
					cmdModificar.Focus();
				}
			}
		}

		/// <summary>
		/// Selects the whole date so typing replaces it rather than inserting into the mask.
		/// </summary>
		private void txtFechaNacimiento_Enter(object sender, System.EventArgs e)
		{
			txtFechaNacimiento.SelectAll();
		}

		/// <summary>
		/// Asks for confirmation and then marks the loaded record inactive and saves it in a
		/// transaction. Afterwards LlenarComboBox reloads only active rows, so the code drops out
		/// of the combo.
		/// </summary>
		private void cmdInhabilitar_Click(object sender, System.EventArgs e)
		{
            if (cbxCodigo.Text.Trim() != "")
            {
                DialogResult respuesta = MessageBox.Show("¿Está seguro que desea inhabilitar el registro?", "Inhabilitación de Registro", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (respuesta == DialogResult.Yes)
                {
                    mMecanico.InhabilitarRegistro();
                    try
                    {
                        PgSqlTransaction mTransaccion = pscConnection.BeginTransaction();
                        if (mMecanico.SalvarBaseDatos(mTransaccion))
                        {
                            mTransaccion.Commit();
                            mMecanico.Commit();
                            LlenarComboBox();
                            cmdCancelar_Click(sender, e);
                        }
                        else
                        {
                            mTransaccion.Rollback();
                            mMecanico.Rollback();
                            MessageBox.Show("No se pudo inhabilitar el registro en la base de datos.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (System.Exception exec)
                    {
                        MessageBox.Show(exec.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        pscConnection.Rollback();
                    }
                }
            }
            else
            {
                MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


		/// <summary>
		/// Builds a new Mecanico instead of reusing mMecanico, so a record loaded earlier is left
		/// untouched. The entry date is taken from cbxFechaIngreso, the add-mode editor, and the
		/// city code comes from the branch.
		/// </summary>
		private void cmdAdicionar_Click(object sender, System.EventArgs e)
		{
            if (cbxCodigo.Text.Trim() != "")
            {
                Galnelin.Core.Mecanico mMecanicoNuevo = new Galnelin.Core.Mecanico(ref pscConnection);
                try
                {
                    // The DateTime casts throw if either date editor is empty, and the catch below
                    // reports that error.
                    mMecanicoNuevo.AgregarRegistro(cbxCodigo.Text, txtNombre.Text, (DateTime)cbxFechaIngreso.Value, txtIdentidad.Text, txtRtn.Text, txtDireccion.Text, txtTelefono.Value.ToString(), txtCelular.Value.ToString(), txtNombreTaller.Text, (DateTime)txtFechaNacimiento.Value, sSucursal.CCiudad.CodigoCiudad);
                    PgSqlTransaction mTransaccion = pscConnection.BeginTransaction();
                    if (mMecanicoNuevo.SalvarBaseDatos(mTransaccion))
                    {
                        mTransaccion.Commit();
                        mMecanicoNuevo.Commit();
                        LlenarComboBox();
                        cmdCancelar_Click(sender, e);
                    }
                    else
                    {
                        mTransaccion.Rollback();
                        mMecanicoNuevo.Rollback();
                        MessageBox.Show("No se pudo salvar el registro en la base de datos.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (System.Exception exec)
                {
                    MessageBox.Show(exec.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    pscConnection.Rollback();
                }
            }
            else
            {
                MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

		/// <summary>
		/// Return on the add-mode entry date finishes the chain on Adicionar.
		/// </summary>
		private void cbxFechaIngreso_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				cmdAdicionar.Focus();
			}
		}
	}
}
