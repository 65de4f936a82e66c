/*
 * Lets a user pick an active mechanic from the branch's city, view that mechanic's data read-only,
 * and pass it to the shared Mecanico object for disabling in PostgreSQL. The constructors set up
 * the connection, the branch (Sucursal) and the Mecanico object, and build the in-memory table
 * that the code combo is bound to. The Load handler then fills that table through LlenarComboBox.
 * Typing in the combo or leaving it calls RecuperarRegistro, which fills the fields and turns on
 * the buttons. Inhabilitar then calls InhabilitarRegistro, saves inside a transaction, reloads the
 * list and clears the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Galnelin.Core;
using Galnelin.Reportes;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinGrid;

namespace Galnelin.Bodega
{
	public class frmInhabilitacionMecanicos : Form
	{
		private Infragistics.Win.Misc.UltraLabel ultraLabel11;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaIngreso;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaNacimiento;
		private System.Windows.Forms.GroupBox groupBox1;	
		//Variables para manejo de la conexión
		private bool usandoPool;
		/// <summary>
		/// Set only by the connection-string constructor, and read by Dispose only when usandoPool
		/// is true.
		/// </summary>
		private ConnectionPool cpPool;

		//Objeto para manejar lectura/escritura en tablas
		private Mecanico mMecanico;
		/// <summary>
		/// A single connection shared by Sucursal, Mecanico (passed by ref) and the list query in
		/// LlenarComboBox.
		/// </summary>
		private Devart.Data.PostgreSql.PgSqlConnection pscConnection;
		private Sucursal sSucursal;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		private Infragistics.Win.Misc.UltraLabel ultraLabel9;
		private Infragistics.Win.Misc.UltraLabel ultraLabel10;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombre;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombreTaller;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDireccion;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRtn;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCelular;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtTelefono;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtIdentidad;
		private Infragistics.Win.Misc.UltraButton cmdCerrar;
		private Infragistics.Win.Misc.UltraButton cmdCancelar;
		private Infragistics.Win.Misc.UltraButton cmdInhabilitar;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Infragistics.Win.UltraWinGrid.UltraCombo cbxCodigo;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList ilImagenes;
		/// <summary>
		/// Takes a connection from the pool for the given string, so this form owns it and hands it
		/// back in Dispose.
		/// </summary>
		public frmInhabilitacionMecanicos(string psConnectionString, string psSucursal)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			cpPool = ConnectionPool.InstanceOf(psConnectionString);
			pscConnection = cpPool.Open();
			usandoPool = true;

			// The branch must be loaded before the Load event, because LlenarComboBox filters
			// mechanics by this branch's city code.
			sSucursal = new Sucursal(pscConnection);
			sSucursal.RecuperarRegistro(psSucursal);

			mMecanico = new Mecanico(ref pscConnection);

			//Crea el dataset y adjunta las tablas
			cbxCodigo.DataSource = new System.Data.DataSet("DatosMecánicos");
			// The table name "Mecánicos" and the columns "Código"/"Nombre" must match the lookups
			// in LlenarComboBox and the F2 search handler.
			DataTable tmp = ((DataSet)cbxCodigo.DataSource).Tables.Add("Mecánicos");
			tmp.Columns.Add("Código", typeof(string));
			tmp.Columns.Add("Nombre",typeof(string));

			cbxCodigo.DataMember = "Mecánicos";
		}

		/// <summary>
		/// Uses a connection supplied by the caller; usandoPool stays false, so Dispose does not
		/// close it and the caller keeps ownership.
		/// </summary>
		public frmInhabilitacionMecanicos(Devart.Data.PostgreSql.PgSqlConnection pConnection, string psSucursal)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			pscConnection = pConnection;
			usandoPool = false;

			sSucursal = new Sucursal(pscConnection);
			sSucursal.RecuperarRegistro(psSucursal);

			mMecanico = new Mecanico(ref pscConnection);

			//Crea el dataset y adjunta las tablas
			cbxCodigo.DataSource = new System.Data.DataSet("DatosMecánicos");
			DataTable tmp = ((DataSet)cbxCodigo.DataSource).Tables.Add("Mecánicos");
			tmp.Columns.Add("Código", typeof(string));
			tmp.Columns.Add("Nombre",typeof(string));

			cbxCodigo.DataMember = "Mecánicos";			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The connection goes back to the pool before base disposal, whatever the value of
			// disposing.
			if (usandoPool)
			{
				cpPool.Close(pscConnection);
				pscConnection = null;
			}

			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmInhabilitacionMecanicos));
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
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
			this.ilImagenes = new System.Windows.Forms.ImageList(this.components);
			this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
			this.cmdInhabilitar = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.txtNombre = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFechaIngreso)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFechaNacimiento)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxCodigo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombreTaller)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDireccion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombre)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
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
			this.groupBox1.Controls.Add(this.cmdInhabilitar);
			this.groupBox1.Controls.Add(this.ultraLabel3);
			this.groupBox1.Controls.Add(this.txtNombre);
			this.groupBox1.Controls.Add(this.ultraLabel2);
			this.groupBox1.Controls.Add(this.ultraLabel1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.ForeColor = System.Drawing.Color.Black;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(394, 440);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Datos del Mecánico";
			// 
			// txtFechaIngreso
			// 
			appearance1.ForeColorDisabled = System.Drawing.Color.Black;
			this.txtFechaIngreso.Appearance = appearance1;
			this.txtFechaIngreso.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
			this.txtFechaIngreso.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
			this.txtFechaIngreso.Enabled = false;
			this.txtFechaIngreso.FormatProvider = new System.Globalization.CultureInfo("es-HN");
			this.txtFechaIngreso.FormatString = "dd/MM/yyyy hh:mm:ss tt";
			this.txtFechaIngreso.Location = new System.Drawing.Point(136, 360);
			this.txtFechaIngreso.MaskInput = "dd/mm/yyyy";
			this.txtFechaIngreso.Name = "txtFechaIngreso";
			this.txtFechaIngreso.Size = new System.Drawing.Size(216, 22);
			this.txtFechaIngreso.TabIndex = 35;
			// 
			// txtFechaNacimiento
			// 
			appearance2.ForeColorDisabled = System.Drawing.Color.Black;
			this.txtFechaNacimiento.Appearance = appearance2;
			this.txtFechaNacimiento.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
			this.txtFechaNacimiento.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
			this.txtFechaNacimiento.FormatProvider = new System.Globalization.CultureInfo("es-HN");
			this.txtFechaNacimiento.FormatString = "dd/MM/yyyy";
			this.txtFechaNacimiento.Location = new System.Drawing.Point(136, 328);
			this.txtFechaNacimiento.MaskInput = "dd/mm/yyyy";
			this.txtFechaNacimiento.Name = "txtFechaNacimiento";
			this.txtFechaNacimiento.Size = new System.Drawing.Size(112, 22);
			this.txtFechaNacimiento.TabIndex = 34;
			// 
			// ultraLabel11
			// 
			this.ultraLabel11.AutoSize = true;
			this.ultraLabel11.Location = new System.Drawing.Point(256, 24);
			this.ultraLabel11.Name = "ultraLabel11";
			this.ultraLabel11.Size = new System.Drawing.Size(67, 15);
			this.ultraLabel11.TabIndex = 33;
			this.ultraLabel11.Text = "Buscar (F2)";
			// 
			// cbxCodigo
			// 
			this.cbxCodigo.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.cbxCodigo.DisplayMember = "";
			this.cbxCodigo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
			this.cbxCodigo.Location = new System.Drawing.Point(136, 24);
			this.cbxCodigo.Name = "cbxCodigo";
			this.cbxCodigo.Size = new System.Drawing.Size(112, 22);
			this.cbxCodigo.TabIndex = 0;
			this.cbxCodigo.ValueMember = "";
			this.cbxCodigo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCodigo_KeyDown);
			this.cbxCodigo.Leave += new System.EventHandler(this.cbxCodigo_Leave);
			this.cbxCodigo.TextChanged += new System.EventHandler(this.cbxCodigo_TextChanged);
			// 
			// txtIdentidad
			// 
			this.txtIdentidad.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
			this.txtIdentidad.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.PromptedString;
			this.txtIdentidad.Enabled = false;
			this.txtIdentidad.InputMask = "9999-9999-99999";
			this.txtIdentidad.Location = new System.Drawing.Point(136, 88);
			this.txtIdentidad.Name = "txtIdentidad";
			this.txtIdentidad.Size = new System.Drawing.Size(112, 21);
			this.txtIdentidad.TabIndex = 32;
			this.txtIdentidad.Text = "--";
			// 
			// txtCelular
			// 
			this.txtCelular.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
			this.txtCelular.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.PromptedString;
			this.txtCelular.Enabled = false;
			this.txtCelular.InputMask = "(999) 999-9999";
			this.txtCelular.Location = new System.Drawing.Point(136, 296);
			this.txtCelular.Name = "txtCelular";
			this.txtCelular.Size = new System.Drawing.Size(112, 21);
			this.txtCelular.TabIndex = 31;
			this.txtCelular.Text = "(504) -";
			// 
			// txtTelefono
			// 
			this.txtTelefono.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
			this.txtTelefono.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.PromptedString;
			this.txtTelefono.Enabled = false;
			this.txtTelefono.InputMask = "(999) 999-9999";
			this.txtTelefono.Location = new System.Drawing.Point(136, 264);
			this.txtTelefono.Name = "txtTelefono";
			this.txtTelefono.Size = new System.Drawing.Size(112, 21);
			this.txtTelefono.TabIndex = 30;
			this.txtTelefono.Text = "(504) -";
			// 
			// ultraLabel10
			// 
			this.ultraLabel10.AutoSize = true;
			this.ultraLabel10.Location = new System.Drawing.Point(16, 328);
			this.ultraLabel10.Name = "ultraLabel10";
			this.ultraLabel10.Size = new System.Drawing.Size(121, 15);
			this.ultraLabel10.TabIndex = 27;
			this.ultraLabel10.Text = "Fecha de Nacimiento:";
			// 
			// txtNombreTaller
			// 
			this.txtNombreTaller.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
			this.txtNombreTaller.Enabled = false;
			this.txtNombreTaller.Location = new System.Drawing.Point(136, 120);
			this.txtNombreTaller.Name = "txtNombreTaller";
			this.txtNombreTaller.Size = new System.Drawing.Size(112, 22);
			this.txtNombreTaller.TabIndex = 26;
			// 
			// ultraLabel9
			// 
			this.ultraLabel9.AutoSize = true;
			this.ultraLabel9.Location = new System.Drawing.Point(16, 120);
			this.ultraLabel9.Name = "ultraLabel9";
			this.ultraLabel9.Size = new System.Drawing.Size(84, 15);
			this.ultraLabel9.TabIndex = 25;
			this.ultraLabel9.Text = "Nombre Taller:";
			// 
			// ultraLabel8
			// 
			this.ultraLabel8.AutoSize = true;
			this.ultraLabel8.Location = new System.Drawing.Point(16, 296);
			this.ultraLabel8.Name = "ultraLabel8";
			this.ultraLabel8.Size = new System.Drawing.Size(46, 15);
			this.ultraLabel8.TabIndex = 21;
			this.ultraLabel8.Text = "Celular:";
			// 
			// ultraLabel7
			// 
			this.ultraLabel7.AutoSize = true;
			this.ultraLabel7.Location = new System.Drawing.Point(16, 264);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new System.Drawing.Size(55, 15);
			this.ultraLabel7.TabIndex = 19;
			this.ultraLabel7.Text = "Teléfono:";
			// 
			// txtDireccion
			// 
			this.txtDireccion.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
			this.txtDireccion.Enabled = false;
			this.txtDireccion.Location = new System.Drawing.Point(136, 152);
			this.txtDireccion.Multiline = true;
			this.txtDireccion.Name = "txtDireccion";
			this.txtDireccion.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDireccion.Size = new System.Drawing.Size(216, 72);
			this.txtDireccion.TabIndex = 18;
			// 
			// ultraLabel6
			// 
			this.ultraLabel6.AutoSize = true;
			this.ultraLabel6.Location = new System.Drawing.Point(16, 152);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(60, 15);
			this.ultraLabel6.TabIndex = 17;
			this.ultraLabel6.Text = "Dirección:";
			// 
			// txtRtn
			// 
			this.txtRtn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
			this.txtRtn.Enabled = false;
			this.txtRtn.Location = new System.Drawing.Point(136, 232);
			this.txtRtn.Name = "txtRtn";
			this.txtRtn.Size = new System.Drawing.Size(112, 22);
			this.txtRtn.TabIndex = 16;
			// 
			// ultraLabel5
			// 
			this.ultraLabel5.AutoSize = true;
			this.ultraLabel5.Location = new System.Drawing.Point(16, 232);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(41, 15);
			this.ultraLabel5.TabIndex = 15;
			this.ultraLabel5.Text = "R.T.N.:";
			// 
			// ultraLabel4
			// 
			this.ultraLabel4.AutoSize = true;
			this.ultraLabel4.Location = new System.Drawing.Point(16, 360);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(101, 15);
			this.ultraLabel4.TabIndex = 13;
			this.ultraLabel4.Text = "Fecha de Ingreso:";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(336, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 24);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 12;
			this.pictureBox1.TabStop = false;
			// 
			// cmdCerrar
			// 
			appearance3.Image = 1;
			appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdCerrar.Appearance = appearance3;
			this.cmdCerrar.ImageList = this.ilImagenes;
			this.cmdCerrar.Location = new System.Drawing.Point(256, 392);
			this.cmdCerrar.Name = "cmdCerrar";
			this.cmdCerrar.Size = new System.Drawing.Size(96, 40);
			this.cmdCerrar.TabIndex = 10;
			this.cmdCerrar.Text = "Cerrar (F12)";
			this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
			// 
			// ilImagenes
			// 
			this.ilImagenes.ImageSize = new System.Drawing.Size(16, 16);
			this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
			this.ilImagenes.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// cmdCancelar
			// 
			appearance4.Image = 2;
			appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdCancelar.Appearance = appearance4;
			this.cmdCancelar.ImageList = this.ilImagenes;
			this.cmdCancelar.Location = new System.Drawing.Point(152, 392);
			this.cmdCancelar.Name = "cmdCancelar";
			this.cmdCancelar.Size = new System.Drawing.Size(96, 40);
			this.cmdCancelar.TabIndex = 9;
			this.cmdCancelar.Text = "Cancelar (F8)";
			this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
			// 
			// cmdInhabilitar
			// 
			appearance5.Image = 0;
			appearance5.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance5.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdInhabilitar.Appearance = appearance5;
			this.cmdInhabilitar.ImageList = this.ilImagenes;
			this.cmdInhabilitar.Location = new System.Drawing.Point(48, 392);
			this.cmdInhabilitar.Name = "cmdInhabilitar";
			this.cmdInhabilitar.Size = new System.Drawing.Size(96, 40);
			this.cmdInhabilitar.TabIndex = 8;
			this.cmdInhabilitar.Text = "Inhabilitar (F9)";
			this.cmdInhabilitar.Click += new System.EventHandler(this.cmdInhabilitar_Click);
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.AutoSize = true;
			this.ultraLabel3.Location = new System.Drawing.Point(16, 88);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(80, 15);
			this.ultraLabel3.TabIndex = 4;
			this.ultraLabel3.Text = "No. Identidad:";
			// 
			// txtNombre
			// 
			this.txtNombre.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAlternate;
			this.txtNombre.Enabled = false;
			this.txtNombre.Location = new System.Drawing.Point(136, 56);
			this.txtNombre.Name = "txtNombre";
			this.txtNombre.Size = new System.Drawing.Size(216, 22);
			this.txtNombre.TabIndex = 3;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(16, 56);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(51, 15);
			this.ultraLabel2.TabIndex = 2;
			this.ultraLabel2.Text = "Nombre:";
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(16, 24);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(47, 15);
			this.ultraLabel1.TabIndex = 0;
			this.ultraLabel1.Text = "Código:";
			// 
			// frmInhabilitacionMecanicos
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(394, 440);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "frmInhabilitacionMecanicos";
			this.Text = "Inhabilitación de Mecánicos";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmInhabilitacionMecanicos_KeyDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmInhabilitacionMecanicos_Closing);
			this.Load += new System.EventHandler(this.frmInhabilitacionMecanicos_Load);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtFechaIngreso)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFechaNacimiento)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxCodigo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombreTaller)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDireccion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombre)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns whichever connection this form is using, from the pool or from the caller.
		/// </summary>
		public PgSqlConnection Connection
		{
			get { return pscConnection; }
		}

		/// <summary>
		/// Buttons start disabled and are turned on only after a mechanic is retrieved successfully
		/// in cbxCodigo_Leave.
		/// </summary>
		private void frmInhabilitacionMecanicos_Load(object sender, System.EventArgs e)
		{
			LlenarComboBox();
	
			cmdInhabilitar.Enabled	= false;
			cmdCancelar.Enabled	= false;
		}

		private void frmInhabilitacionMecanicos_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}

		/// <summary>
		/// KeyPreview is true, so the form gets these function keys before the focused control.
		/// </summary>
		private void frmInhabilitacionMecanicos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2)
			{
				frmBusquedaCadena buscarclientes = new frmBusquedaCadena();
				
				// The search dialog works over the same table that feeds the combo, so it offers
				// only active mechanics of the branch's city.
				buscarclientes.Tabla =((DataSet)cbxCodigo.DataSource).Tables["Mecánicos"];
				buscarclientes.ShowDialog();
				this.cbxCodigo.Value = buscarclientes.CodigoSeleccionado;
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.F9)
			{
				// F9 and F8 check whether the button is enabled, so the shortcuts cannot act
				// before a mechanic is loaded; F12 always closes.
				if ( cmdInhabilitar.Enabled )
					cmdInhabilitar_Click(sender, e);
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.F8)
			{
				if ( cmdCancelar.Enabled )
					cmdCancelar_Click(sender, e);
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.F12)
			{
				cmdCerrar_Click(sender, e);
			}
		}

		private void cmdInhabilitar_Click(object sender, System.EventArgs e)
		{
			// An empty or whitespace-only code shows the missing-data error and touches nothing.
			if(cbxCodigo.Text.Trim() != "")
			{			
				if(MessageBox.Show("¿Está seguro que desea inhabilitar el registro?",
					"Inhabilitación de Registro",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// The change is made on the in-memory object first; the Commit or Rollback on
					// mMecanico below then settles it to match the database outcome.
					mMecanico.InhabilitarRegistro();

					try{
						// Salvar registros en la base de datos...
						PgSqlTransaction transaction = pscConnection.BeginTransaction(); // Iniciar una transacción en la db...

						// On success the database transaction is committed before the object's own
						// Commit, then the list is reloaded and the form is cleared through
						// cmdCancelar_Click.
						if(mMecanico.SalvarBaseDatos(transaction))
						{
							transaction.Commit();
							mMecanico.Commit();
						
							this.LlenarComboBox();
							
							//Limpia los campos y deja listo para mas busquedas
							cmdCancelar_Click(sender, e);
						}
						else
						{
							// A false result from SalvarBaseDatos undoes both the database
							// transaction and the object's pending change.
							transaction.Rollback();
							mMecanico.Rollback(); // Cancela los cambios realizados al objeto...						
							MessageBox.Show("No se pudo inhabilitar el registro en la base de datos.",
								"Error",
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
						}
					}
					catch(Exception ex){
						// Any exception, including one from BeginTransaction, shows its message
						// and then calls Rollback on the connection.
						MessageBox.Show(ex.Message, "Error", 
							System.Windows.Forms.MessageBoxButtons.OK, 
							System.Windows.Forms.MessageBoxIcon.Error);
						pscConnection.Rollback();
					}
				}
			}
			else
			{			
				MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.",
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Resets the form to its idle state: phone masks go back to the "(504) -" prefix, dates go
		/// to now, and both action buttons are disabled.
		/// </summary>
		private void cmdCancelar_Click(object sender, System.EventArgs e)
		{
			cbxCodigo.Text		= "";

			txtNombre.Text		= "";
			txtIdentidad.Text	= "";
			txtNombreTaller.Text= "";
			txtDireccion.Text	= "";
			txtRtn.Text			= "";

			txtTelefono.Text	= "(504) -";
			txtCelular.Text		= "(504) -";
			txtFechaNacimiento.Value = DateTime.Now;
			txtFechaIngreso.Value = DateTime.Now;

			cmdInhabilitar.Enabled	= false;
			cmdCancelar.Enabled		= false;

			this.cbxCodigo.Focus();
		}

		private void cmdCerrar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void LlenarComboBox()
		{
			// Lists only mechanics with activo = true in the branch's city, ordered by code, using
			// a bound :codigociudad parameter.
			PgSqlCommand tmpCommand = new PgSqlCommand("SELECT codigomecanico, nombre FROM mecanicos WHERE activo = true AND codigociudad = :codigociudad ORDER BY codigomecanico", this.pscConnection);
			tmpCommand.Parameters.AddWithValue("codigociudad", sSucursal.CCiudad.CodigoCiudad);
			DataTable dtMecanicos = ((DataSet)cbxCodigo.DataSource).Tables["Mecánicos"];
			// The table is cleared first, so a reload after disabling does not append duplicate
			// rows.
			dtMecanicos.Clear();

			try{
				PgSqlDataReader dReader = tmpCommand.ExecuteReader();
				
				while(dReader.Read())
				{
					DataRow rowPrendaReparar = dtMecanicos.NewRow();
					
					// The code is trimmed, so padded database values match the text the user types
					// in the combo.
					rowPrendaReparar["Código"] = dReader.GetString(0).Trim();
					rowPrendaReparar["Nombre"] = dReader.GetString(1);
					
					dtMecanicos.Rows.Add(rowPrendaReparar);
				}
				// The reader is closed only on the success path; a failure while reading just
				// shows the error message.
				dReader.Close();
			}
			catch(Exception ex){
				MessageBox.Show(ex.Message, "Error", 
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Looks up the typed code. On success it rewrites the combo with the stored code and fills
		/// every field. If the code is not found it leaves the fields as they are.
		/// </summary>
		private void cbxCodigo_Leave(object sender, System.EventArgs e)
		{
			if(cbxCodigo.Text.Trim() != "")
			{
				try{
					bool lbExito = mMecanico.RecuperarRegistro(cbxCodigo.Text);
					
					if(lbExito)
					{
						cbxCodigo.Text		= mMecanico.CodigoMecanico;

						txtNombre.Text		= mMecanico.Nombre;
						txtIdentidad.Text	= mMecanico.Identidad;
						txtNombreTaller.Text= mMecanico.NombreTaller;
						txtDireccion.Text	= mMecanico.Direccion;
						txtRtn.Text			= mMecanico.Rtn;

						txtTelefono.Value		= mMecanico.Telefono;
						txtCelular.Value		= mMecanico.Celular;
						txtFechaNacimiento.Value  = mMecanico.FechaNacimiento;
						txtFechaIngreso.Value = mMecanico.FechaIngreso;
						
						cmdInhabilitar.Enabled	= true;
						cmdCancelar.Enabled		= true;
					}
				}
				catch(Exception ex){
					MessageBox.Show(ex.Message, "Error", 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Runs a lookup on every text change. For example, typing "12" when only "12" exists
		/// clears the fields after "1" and fills them after "12". A match calls cbxCodigo_Leave,
		/// which looks the code up a second time.
		/// </summary>
		private void cbxCodigo_TextChanged(object sender, System.EventArgs e)
		{
			if(cbxCodigo.Text == "" || mMecanico.RecuperarRegistro(cbxCodigo.Text) == false)
			{
				txtNombre.Text			= "";
				txtIdentidad.Text		= "";
				txtNombreTaller.Text	= "";
				txtDireccion.Text		= "";
				txtRtn.Text				= "";

				txtTelefono.Text		= "(504) -";
				txtCelular.Text			= "";
				txtFechaNacimiento.Value= DateTime.Now;
				txtFechaIngreso.Value = DateTime.Now;

				cmdInhabilitar.Enabled	= false;
				cmdCancelar.Enabled		= false;
			}			
			else
			{
				cbxCodigo_Leave(sender, e);
			}
		}

		/// <summary>
		/// Enter moves focus to the Inhabilitar button only once a mechanic has been loaded.
		/// </summary>
		private void cbxCodigo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter && cmdInhabilitar.Enabled)
			{
				cmdInhabilitar.Focus();
			}
		}
	}
}
