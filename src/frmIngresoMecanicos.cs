/*
 * A Windows Forms entry window that adds one new mechanic record, tagged with the city of the
 * branch loaded at construction. The database connection is either borrowed from a pool built from
 * a connection string or supplied by the caller. The usandoPool flag set at construction tells
 * Dispose whether to hand the connection back to the pool. Save and Cancel are enabled only after
 * leaving the code field runs a lookup that returns false. Editing the code disables Save again.
 * Save fills a Mecanico entity, writes it inside a transaction and clears the form on success,
 * while Enter and F9, F8 and F12 move focus or stand in for the buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Galnelin.Core;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega
{
	public class frmIngresoMecanicos : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		private Infragistics.Win.Misc.UltraLabel ultraLabel9;
		private Infragistics.Win.Misc.UltraLabel ultraLabel10;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombreTaller;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDireccion;
		private Infragistics.Win.Misc.UltraButton cmdCerrar;
		private Infragistics.Win.Misc.UltraButton cmdCancelar;
		private Infragistics.Win.Misc.UltraButton cmdAdicionar;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombre;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtIdentidad;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRtn;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtTelefono;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCelular;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCodigo;
		private System.Windows.Forms.ImageList ilImagenes;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaNacimiento;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaIngreso;
		private System.ComponentModel.IContainer components;

		////////////////////////////////////////////////////////////////////////////
		//	Declaracion local de datos
		////////////////////////////////////////////////////////////////////////////
		private bool usandoPool;
		/// <summary>
		/// Set only by the connection-string constructor and null otherwise, so Dispose reaches it
		/// only when usandoPool is true.
		/// </summary>
		private Galnelin.Core.ConnectionPool			cpPool;
		/// <summary>
		/// Shared by the branch load, every Mecanico lookup and save, and each Tools.Now call; the
		/// Mecanico constructors receive it by ref.
		/// </summary>
		private Devart.Data.PostgreSql.PgSqlConnection	pscConnection;
		/// <summary>
		/// Loaded once at construction; its city code is the last value passed to AgregarRegistro
		/// for every new mechanic.
		/// </summary>
		private Galnelin.Core.Sucursal					sSucursal;

		////////////////////////////////////////////////////////////////////////////
		//	Constructores y Destructores
		////////////////////////////////////////////////////////////////////////////
		public frmIngresoMecanicos(string psConnectionString, string psSucursal)
		{
			InitializeComponent();
			this.cpPool = ConnectionPool.InstanceOf( psConnectionString );
			// The connection borrowed here is returned through cpPool.Close in Dispose.
			this.pscConnection = this.cpPool.Open();
			this.usandoPool = true;
			// Sucursal needs an open connection, so it must come after pscConnection is assigned
			// in both constructors.
			this.sSucursal = new Sucursal( this.pscConnection );
			this.sSucursal.RecuperarRegistro( psSucursal );
			// The entry date comes from Tools.Now on the connection; the editor is disabled, so
			// the user cannot change it.
			this.txtFechaIngreso.Value = Tools.Now( this.pscConnection );
		}
		public frmIngresoMecanicos(PgSqlConnection pConnection, string psSucursal )
		{
			InitializeComponent();
			// This form never closes a connection supplied by the caller; with usandoPool false,
			// Dispose leaves it open for its owner.
			this.pscConnection = pConnection;
			this.usandoPool = false;
			this.sSucursal = new Sucursal( this.pscConnection );
			this.sSucursal.RecuperarRegistro( psSucursal );
			this.txtFechaIngreso.Value = Tools.Now( this.pscConnection );
		}

		////////////////////////////////////////////////////////////////////////////
		//	"Destructor" de la clase
		////////////////////////////////////////////////////////////////////////////
		protected override void Dispose( bool disposing )
		{
			// The pool return runs whether disposing is true or false, before the component
			// cleanup.
			if( this.usandoPool )
			{
				this.cpPool.Close( this.pscConnection );
				// After this, the Connection property returns null.
				this.pscConnection = null;
			}
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmIngresoMecanicos));
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtFechaIngreso = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.txtFechaNacimiento = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.txtCodigo = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.txtCelular = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.txtTelefono = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.txtIdentidad = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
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
			this.cmdAdicionar = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.txtNombre = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFechaIngreso)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFechaNacimiento)).BeginInit();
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
			this.groupBox1.Controls.Add(this.txtCodigo);
			this.groupBox1.Controls.Add(this.txtCelular);
			this.groupBox1.Controls.Add(this.txtTelefono);
			this.groupBox1.Controls.Add(this.txtIdentidad);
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
			this.groupBox1.Controls.Add(this.cmdAdicionar);
			this.groupBox1.Controls.Add(this.ultraLabel3);
			this.groupBox1.Controls.Add(this.txtNombre);
			this.groupBox1.Controls.Add(this.ultraLabel2);
			this.groupBox1.Controls.Add(this.ultraLabel1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.ForeColor = System.Drawing.Color.Black;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(370, 448);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Datos del Mecánico";
			// 
			// txtFechaIngreso
			// 
			appearance1.ForeColorDisabled = System.Drawing.Color.Black;
			this.txtFechaIngreso.Appearance = appearance1;
			this.txtFechaIngreso.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtFechaIngreso.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
			this.txtFechaIngreso.Enabled = false;
			this.txtFechaIngreso.FormatProvider = new System.Globalization.CultureInfo("es-HN");
			this.txtFechaIngreso.FormatString = "dd/MM/yyyy hh:mm:ss tt";
			this.txtFechaIngreso.Location = new System.Drawing.Point(136, 360);
			this.txtFechaIngreso.MaskInput = "dd/mm/yyyy";
			this.txtFechaIngreso.Name = "txtFechaIngreso";
			this.txtFechaIngreso.Size = new System.Drawing.Size(216, 22);
			this.txtFechaIngreso.TabIndex = 28;
			// 
			// txtFechaNacimiento
			// 
			this.txtFechaNacimiento.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtFechaNacimiento.FormatProvider = new System.Globalization.CultureInfo("es-HN");
			this.txtFechaNacimiento.FormatString = "dd/MM/yyyy";
			this.txtFechaNacimiento.Location = new System.Drawing.Point(136, 328);
			this.txtFechaNacimiento.MaskInput = "dd/mm/yyyy";
			this.txtFechaNacimiento.Name = "txtFechaNacimiento";
			this.txtFechaNacimiento.Size = new System.Drawing.Size(112, 22);
			this.txtFechaNacimiento.TabIndex = 8;
			this.txtFechaNacimiento.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFechaNacimiento_KeyDown);
			this.txtFechaNacimiento.Enter += new System.EventHandler(this.txtFechaNacimiento_Enter);
			// 
			// txtCodigo
			// 
			this.txtCodigo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtCodigo.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Int16;
			this.txtCodigo.Location = new System.Drawing.Point(136, 24);
			this.txtCodigo.Name = "txtCodigo";
			this.txtCodigo.Size = new System.Drawing.Size(112, 21);
			this.txtCodigo.TabIndex = 0;
			this.txtCodigo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodigo_KeyDown);
			this.txtCodigo.TextChanged += new System.EventHandler(this.txtCodigo_TextChanged);
			this.txtCodigo.Leave += new System.EventHandler(this.txtCodigo_Leave);
			// 
			// txtCelular
			// 
			this.txtCelular.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtCelular.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
			this.txtCelular.InputMask = "(999) 999-9999";
			this.txtCelular.Location = new System.Drawing.Point(136, 296);
			this.txtCelular.Name = "txtCelular";
			this.txtCelular.Size = new System.Drawing.Size(112, 21);
			this.txtCelular.TabIndex = 7;
			this.txtCelular.Text = "(504) -";
			this.txtCelular.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCelular_KeyDown);
			// 
			// txtTelefono
			// 
			this.txtTelefono.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtTelefono.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
			this.txtTelefono.InputMask = "(999) 999-9999";
			this.txtTelefono.Location = new System.Drawing.Point(136, 264);
			this.txtTelefono.Name = "txtTelefono";
			this.txtTelefono.Size = new System.Drawing.Size(112, 21);
			this.txtTelefono.TabIndex = 6;
			this.txtTelefono.Text = "(504) -";
			this.txtTelefono.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTelefono_KeyDown);
			// 
			// txtIdentidad
			// 
			this.txtIdentidad.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtIdentidad.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
			this.txtIdentidad.InputMask = "9999-9999-99999";
			this.txtIdentidad.Location = new System.Drawing.Point(136, 88);
			this.txtIdentidad.Name = "txtIdentidad";
			this.txtIdentidad.Size = new System.Drawing.Size(112, 21);
			this.txtIdentidad.TabIndex = 2;
			this.txtIdentidad.Text = "--";
			this.txtIdentidad.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdentidad_KeyDown);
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
			this.txtNombreTaller.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtNombreTaller.Location = new System.Drawing.Point(136, 120);
			this.txtNombreTaller.Name = "txtNombreTaller";
			this.txtNombreTaller.Size = new System.Drawing.Size(216, 22);
			this.txtNombreTaller.TabIndex = 3;
			this.txtNombreTaller.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNombreTaller_KeyDown);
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
			this.txtDireccion.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtDireccion.Location = new System.Drawing.Point(136, 152);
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
			this.ultraLabel6.Location = new System.Drawing.Point(16, 152);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(60, 15);
			this.ultraLabel6.TabIndex = 17;
			this.ultraLabel6.Text = "Dirección:";
			// 
			// txtRtn
			// 
			appearance2.FontData.BoldAsString = "True";
			appearance2.FontData.ItalicAsString = "False";
			appearance2.FontData.Name = "Microsoft Sans Serif";
			appearance2.FontData.SizeInPoints = 8.25F;
			appearance2.FontData.StrikeoutAsString = "False";
			appearance2.FontData.UnderlineAsString = "False";
			appearance2.ForeColor = System.Drawing.SystemColors.Highlight;
			this.txtRtn.Appearance = appearance2;
			this.txtRtn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtRtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.txtRtn.ForeColor = System.Drawing.SystemColors.Highlight;
			this.txtRtn.Location = new System.Drawing.Point(136, 232);
			this.txtRtn.Name = "txtRtn";
			this.txtRtn.Size = new System.Drawing.Size(112, 21);
			this.txtRtn.TabIndex = 5;
			this.txtRtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRtn_KeyDown);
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
			this.pictureBox1.Location = new System.Drawing.Point(296, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 24);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 12;
			this.pictureBox1.TabStop = false;
			// 
			// cmdCerrar
			// 
			appearance3.Image = 1;
			appearance3.ImageHAlign = Infragistics.Win.HAlign.Right;
			appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdCerrar.Appearance = appearance3;
			this.cmdCerrar.ImageList = this.ilImagenes;
			this.cmdCerrar.Location = new System.Drawing.Point(240, 400);
			this.cmdCerrar.Name = "cmdCerrar";
			this.cmdCerrar.Size = new System.Drawing.Size(96, 40);
			this.cmdCerrar.TabIndex = 12;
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
			appearance4.ImageHAlign = Infragistics.Win.HAlign.Right;
			appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdCancelar.Appearance = appearance4;
			this.cmdCancelar.ImageList = this.ilImagenes;
			this.cmdCancelar.Location = new System.Drawing.Point(136, 400);
			this.cmdCancelar.Name = "cmdCancelar";
			this.cmdCancelar.Size = new System.Drawing.Size(96, 40);
			this.cmdCancelar.TabIndex = 11;
			this.cmdCancelar.Text = "Cancelar (F8)";
			this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
			// 
			// cmdAdicionar
			// 
			appearance5.Image = 0;
			appearance5.ImageHAlign = Infragistics.Win.HAlign.Right;
			appearance5.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdAdicionar.Appearance = appearance5;
			this.cmdAdicionar.ImageList = this.ilImagenes;
			this.cmdAdicionar.Location = new System.Drawing.Point(32, 400);
			this.cmdAdicionar.Name = "cmdAdicionar";
			this.cmdAdicionar.Size = new System.Drawing.Size(96, 40);
			this.cmdAdicionar.TabIndex = 10;
			this.cmdAdicionar.Text = "Adicionar (F9)";
			this.cmdAdicionar.Click += new System.EventHandler(this.cmdAdicionar_Click);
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
			this.txtNombre.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtNombre.Location = new System.Drawing.Point(136, 56);
			this.txtNombre.Name = "txtNombre";
			this.txtNombre.Size = new System.Drawing.Size(216, 22);
			this.txtNombre.TabIndex = 1;
			this.txtNombre.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNombre_KeyDown);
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
			// frmIngresoMecanicos
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(370, 448);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "frmIngresoMecanicos";
			this.Text = "Ingreso de Mecánicos";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmIngresoMecanicos_KeyDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmIngresoMecanicos_Closing);
			this.Load += new System.EventHandler(this.frmIngresoMecanicos_Load);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtFechaIngreso)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFechaNacimiento)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombreTaller)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDireccion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombre)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		////////////////////////////////////////////////////////////////////////////
		//	Declaracion de propiedades
		////////////////////////////////////////////////////////////////////////////
	
		public PgSqlConnection	Connection
		{
			get
			{
				// For a pooled form this is null once the form has been disposed.
				return this.pscConnection;
			}
		}
	
		////////////////////////////////////////////////////////////////////////////
		//	Declaracion de eventos y metodos privados disparados por eventos 
		////////////////////////////////////////////////////////////////////////////
		private void frmIngresoMecanicos_Load(object sender, System.EventArgs e)
		{
			// Both buttons stay disabled until txtCodigo_Leave finds the typed code unused.
			this.cmdAdicionar.Enabled = false;
			this.cmdCancelar.Enabled = false;
		}

		private void frmIngresoMecanicos_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The connection is not closed here: a pooled one goes back to the pool in Dispose,
			// and a caller-supplied one stays open for its owner.
		}

		/// <summary>
		/// KeyPreview is true, so the form sees these keys before the focused editor. F9 and F8
		/// respect the buttons' Enabled state, but F12 always closes.
		/// </summary>
		private void frmIngresoMecanicos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F9)
			{//	Grabar
				if (this.cmdAdicionar.Enabled )
					cmdAdicionar_Click(sender, e);
			}
			else if (e.KeyCode == Keys.F8)
			{//	Cancelar
				if (this.cmdCancelar.Enabled )
					cmdCancelar_Click(sender, e);
			}
			else if (e.KeyCode == Keys.F12)
			{//	Cerrar formulario
				cmdCerrar_Click(sender, e);
			}
		}

		private void frmIngresoMecanicos_Enter(object sender, System.EventArgs e)
		{
		}

		private void cmdAdicionar_Click(object sender, System.EventArgs e)
		{
			// Only the code is checked for emptiness; all other fields are stored as typed,
			// including the mask placeholders.
			if (this.txtCodigo.Text.Trim() != "")
			{
				Mecanico mecaniEntidad = new Mecanico( ref this.pscConnection );
				PgSqlTransaction transaccion;

				try
				{
					// The values are loaded into the entity before any transaction exists. If
					// either date editor's Value is not a DateTime, the cast throws and the catch
					// below shows the message.
					mecaniEntidad.AgregarRegistro( this.txtCodigo.Text, 
												   this.txtNombre.Text,
												   (DateTime)this.txtFechaIngreso.Value,
												   this.txtIdentidad.Text,
												   this.txtRtn.Text,
												   this.txtDireccion.Text,
												   this.txtTelefono.Value.ToString(),
												   this.txtCelular.Value.ToString(),
												   this.txtNombreTaller.Text,
												   (DateTime)this.txtFechaNacimiento.Value,
												   this.sSucursal.CCiudad.CodigoCiudad );
					// The transaction starts only after AgregarRegistro succeeds, so a failure
					// while filling the entity leaves no transaction open.
					transaccion = this.pscConnection.BeginTransaction();
					if (mecaniEntidad.SalvarBaseDatos( transaccion ))
					{
						// The database commit comes before the entity's own Commit. The form is
						// cleared only on this success path, so a failed save keeps the user's
						// input.
						transaccion.Commit();
						mecaniEntidad.Commit();
						cmdCancelar_Click(sender, e);
					}
					else
					{
						transaccion.Rollback();
						mecaniEntidad.Rollback();
						MessageBox.Show( "No se pudo salvar el registro en la base de datos.", "Error",
							MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
				}
				catch (Exception eError)
				{
					MessageBox.Show( eError.Message, "Error", MessageBoxButtons.OK,
						MessageBoxIcon.Error );
					this.pscConnection.Rollback();
				}
			}
			else
			{
				MessageBox.Show( "Error: Falta ingresar algunos datos requeridos por el sistema.", "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Setting txtCodigo.Text fires txtCodigo_TextChanged, which also disables the buttons. The
		/// phone fields go back to their starting mask text, not to empty. The entry date is read
		/// again through Tools.Now, but the birth date gets the local DateTime.Now.
		/// </summary>
		private void cmdCancelar_Click(object sender, System.EventArgs e)
		{
			this.txtCodigo.Text = "";
			this.txtNombre.Text = "";
			this.txtIdentidad.Text = "";
			this.txtNombreTaller.Text = "";
			this.txtDireccion.Text = "";
			this.txtRtn.Text = "";
			this.txtTelefono.Text = "(504) -";
			this.txtCelular.Text = "(504) -";
			this.txtFechaIngreso.Value = Galnelin.Core.Tools.Now(this.pscConnection);
			this.txtFechaNacimiento.Value = DateTime.Now;
			this.cmdAdicionar.Enabled = false;
			this.cmdCancelar.Enabled = false;
			this.txtCodigo.Focus();
		}

		private void cmdCerrar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Runs on every focus loss from the code field, including when Enter moves focus to
		/// txtNombre.
		/// </summary>
		private void txtCodigo_Leave(object sender, System.EventArgs e)
		{
			Mecanico mecaniEntidad = new Mecanico( ref this.pscConnection );

			// A false result is taken to mean no mechanic holds the code, so both buttons are
			// enabled. For example, if the typed code already belongs to a record, the message is
			// shown, focus returns here and both buttons stay disabled.
			if (mecaniEntidad.RecuperarRegistro( this.txtCodigo.Text.Trim() ) == false)
			{
				this.cmdAdicionar.Enabled = true;
				this.cmdCancelar.Enabled = true;
			}
			else
			{
				MessageBox.Show( "Error: El código de mecánico ya fue asignado a otro registro. Ingrese otro código.", "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error );
				this.txtCodigo.Focus();
				this.cmdAdicionar.Enabled = false;
				this.cmdCancelar.Enabled = false;
			}
		}
 
		private void txtCodigo_TextChanged(object sender, System.EventArgs e)
		{
			// Any change disables Save until the code is checked again when the field loses
			// focus. Only an empty code also disables Cancel.
			this.cmdAdicionar.Enabled = false;
			if (this.txtCodigo.Text.Trim() == "")
			{
				this.cmdAdicionar.Enabled = false;
				this.cmdCancelar.Enabled = false;
			}
		}

		/// <summary>
		/// Enter moves focus in this fixed order: code, name, identity, workshop name, address,
		/// RTN, phone, mobile, then birth date.
		/// </summary>
		private void txtCodigo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter )
			{
				this.txtNombre.Focus();
			}
		}

		private void txtNombre_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter )
			{
				this.txtIdentidad.Focus();
			}
		}

		private void txtIdentidad_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter )
			{
				this.txtNombreTaller.Focus();
			}
		}

		private void txtNombreTaller_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter )
			{
				this.txtDireccion.Focus();
			}
		}

		private void txtDireccion_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter )
			{
				this.txtRtn.Focus();
			}
		}

		private void txtRtn_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter )
			{
				this.txtTelefono.Focus();
			}
		}

		private void txtTelefono_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter )
			{
				this.txtCelular.Focus();
			}
		}

		private void txtCelular_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter )
			{
				this.txtFechaNacimiento.Focus();
			}
		}

		private void txtFechaNacimiento_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// Focus reaches Save only if the code has already passed the lookup; otherwise
				// Enter does nothing here.
				if (this.cmdAdicionar.Enabled)
					this.cmdAdicionar.Focus();
			}
		}

		private void txtFechaNacimiento_Enter(object sender, System.EventArgs e)
		{
			// The whole date is selected on entry, so typing replaces it instead of editing inside
			// it.
			this.txtFechaNacimiento.SelectAll();
		}
	}
}
