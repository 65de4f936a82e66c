/*
 * Windows Forms screen that voids a single invoice of one branch over one PostgreSQL connection.
 * When Enter is pressed in the invoice-number box, the form first looks for dependent exchange or
 * return documents and a mechanic commission. If neither blocks, it loads the invoice and its
 * detail into read-only controls and enables the void button. The void button checks accounting
 * status and work-order links, asks for confirmation and checks the user's authorization level. It
 * then computes loyalty points to take back and runs raffle, points, wholesale and save steps
 * inside a database transaction. Cancel resets the shared fFactura and fdcDetalle so the next
 * invoice starts from empty objects.
 */
using System;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core;
using Users_Login = Galnelin.Core.Users_Login;
using Galnelin.Core.Util;
using Caja;
using Core.Lealtad.Clases;
using Galnelin.Core.Posteo_Puntos_Lealtad_Local;

namespace Galnelin.Bodega
{
	/// <summary>
	/// Form that holds the connection, branch, current invoice and its detail as shared state for
	/// all handlers; the void button stays disabled until an invoice has been loaded.
	/// </summary>
	public class frmAnulacionFacturas : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox3;
		private Infragistics.Win.UltraWinGrid.UltraGrid grdDetalle;
		private Infragistics.Win.Misc.UltraButton cmdAnular;
		private Infragistics.Win.Misc.UltraButton cmdCerrar;
		private Infragistics.Win.Misc.UltraButton cmdCancelar;
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCuentaCredito;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTipoFactura;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtMonto;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCodigoCliente;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroFactura;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombreCliente;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private System.Windows.Forms.ImageList ilImagenes;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaEmision;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Variables Globales

		/// <summary>
		/// Set only by the connection-string constructor; usandoPool tells Dispose whether this
		/// form must hand the connection back to this pool.
		/// </summary>
		private Galnelin.Core.ConnectionPool cpPool = null;
		/// <summary>
		/// Filled by RecuperarRegistroComision from the first matching commission row; of these
		/// fields only fecha and comis are read, by the Enter handler.
		/// </summary>
		private string numerodoc;
		private string numerofac;
		private string codmecanico;
		private DateTime fecha;
		private decimal comis;
		private bool usandoPool = false;
		private bool pendient;
		private bool pagado;
		private System.Windows.Forms.Button button1;
		private System.DateTime fpagado;
		/// <summary>
		/// Used in cmdAnular_Click to check authorization level 15 for the user's employee code at
		/// this branch.
		/// </summary>
		private Galnelin.Core.Users_Login.UsersLogin UserActual;
		
		/// <summary>
		/// Single connection used by every query, by the invoice object and by the detail
		/// collection; it is passed by ref to Factura.
		/// </summary>
		private Devart.Data.PostgreSql.PgSqlConnection pscConnection = null;
		private Galnelin.Core.FacturaDetalleCollection fdcDetalle;
		/// <summary>
		/// Replaced with a fresh object by cmdCancelar_Click, so after a reset it refers to no
		/// loaded invoice.
		/// </summary>
		private Galnelin.Core.Factura fFactura;
		private Galnelin.Core.Sucursal sSucursal;

		#endregion

		#region Constructores

		/// <summary>
		/// Opens a connection from the pool for this connection string; the form owns it and
		/// returns it in Dispose.
		/// </summary>
		public frmAnulacionFacturas(string psConnectionString, string psSucursal, Users_Login.UsersLogin pUserActual)
		{
			InitializeComponent();

			UserActual = pUserActual;
			cpPool = ConnectionPool.InstanceOf(psConnectionString);
			pscConnection = cpPool.Open();
			usandoPool = true;

			sSucursal = new Sucursal(pscConnection);
			sSucursal.RecuperarRegistro(psSucursal);

			fFactura = new Factura(ref pscConnection);
			fdcDetalle = new FacturaDetalleCollection(pscConnection);
			grdDetalle.DataSource = fdcDetalle.GetTable();
		}

		/// <summary>
		/// Uses a connection supplied by the caller; usandoPool is false, so Dispose leaves this
		/// connection open for the caller.
		/// </summary>
		public frmAnulacionFacturas(Devart.Data.PostgreSql.PgSqlConnection pConnection, string psSucursal, Users_Login.UsersLogin pUserLogin)
		{
			InitializeComponent();

			UserActual = pUserLogin;
			pscConnection = pConnection;
			usandoPool = false;

			sSucursal = new Sucursal(pscConnection);
			sSucursal.RecuperarRegistro(psSucursal);

			fFactura = new Factura(ref pscConnection);
			fdcDetalle = new FacturaDetalleCollection(pscConnection);

			grdDetalle.DataSource = fdcDetalle.GetTable();
		}

		#endregion

		#region Destructores

		/// <summary>
		/// Returns a pooled connection whatever the disposing flag is, then disposes the designer
		/// components only when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (usandoPool)
			{
				cpPool.Close(pscConnection);
				pscConnection = null;
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAnulacionFacturas));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.grdDetalle = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.cmdAnular = new Infragistics.Win.Misc.UltraButton();
			this.ilImagenes = new System.Windows.Forms.ImageList(this.components);
			this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
			this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.txtFechaEmision = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.txtCuentaCredito = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
			this.txtTipoFactura = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.txtMonto = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
			this.txtCodigoCliente = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.txtNumeroFactura = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.txtNombreCliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdDetalle)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFechaEmision)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTipoFactura)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMonto)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombreCliente)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.White;
			this.groupBox3.Controls.Add(this.grdDetalle);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.ForeColor = System.Drawing.Color.Black;
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(714, 296);
			this.groupBox3.TabIndex = 3;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Detalle de la Factura";
			// 
			// grdDetalle
			// 
			this.grdDetalle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdDetalle.Location = new System.Drawing.Point(3, 17);
			this.grdDetalle.Name = "grdDetalle";
			this.grdDetalle.Size = new System.Drawing.Size(708, 276);
			this.grdDetalle.TabIndex = 7;
			this.grdDetalle.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdDetalle_InitializeLayout);
			// 
			// cmdAnular
			// 
			appearance1.Image = 0;
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance1.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdAnular.Appearance = appearance1;
			this.cmdAnular.ImageList = this.ilImagenes;
			this.cmdAnular.Location = new System.Drawing.Point(368, 8);
			this.cmdAnular.Name = "cmdAnular";
			this.cmdAnular.Size = new System.Drawing.Size(96, 40);
			this.cmdAnular.TabIndex = 8;
			this.cmdAnular.Text = "Anular (F9)";
			this.cmdAnular.Click += new System.EventHandler(this.cmdAnular_Click);
			// 
			// ilImagenes
			// 
			this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
			this.ilImagenes.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// cmdCerrar
			// 
			appearance2.Image = 2;
			appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdCerrar.Appearance = appearance2;
			this.cmdCerrar.ImageList = this.ilImagenes;
			this.cmdCerrar.Location = new System.Drawing.Point(576, 8);
			this.cmdCerrar.Name = "cmdCerrar";
			this.cmdCerrar.Size = new System.Drawing.Size(96, 40);
			this.cmdCerrar.TabIndex = 10;
			this.cmdCerrar.Text = "Cerrar (F12)";
			this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
			// 
			// cmdCancelar
			// 
			appearance3.Image = 1;
			appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance3.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdCancelar.Appearance = appearance3;
			this.cmdCancelar.ImageList = this.ilImagenes;
			this.cmdCancelar.Location = new System.Drawing.Point(472, 8);
			this.cmdCancelar.Name = "cmdCancelar";
			this.cmdCancelar.Size = new System.Drawing.Size(96, 40);
			this.cmdCancelar.TabIndex = 9;
			this.cmdCancelar.Text = "Cancelar (F8)";
			this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.White;
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.txtFechaEmision);
			this.groupBox1.Controls.Add(this.txtCuentaCredito);
			this.groupBox1.Controls.Add(this.ultraLabel7);
			this.groupBox1.Controls.Add(this.txtTipoFactura);
			this.groupBox1.Controls.Add(this.ultraLabel4);
			this.groupBox1.Controls.Add(this.txtMonto);
			this.groupBox1.Controls.Add(this.txtCodigoCliente);
			this.groupBox1.Controls.Add(this.txtNumeroFactura);
			this.groupBox1.Controls.Add(this.pictureBox1);
			this.groupBox1.Controls.Add(this.txtNombreCliente);
			this.groupBox1.Controls.Add(this.ultraLabel5);
			this.groupBox1.Controls.Add(this.ultraLabel6);
			this.groupBox1.Controls.Add(this.ultraLabel3);
			this.groupBox1.Controls.Add(this.ultraLabel2);
			this.groupBox1.Controls.Add(this.ultraLabel1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(714, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Datos de la Factura";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(568, 24);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(24, 24);
			this.button1.TabIndex = 37;
			this.button1.Text = "button1";
			this.button1.Click += new System.EventHandler(this.button1_Click_1);
			// 
			// txtFechaEmision
			// 
			this.txtFechaEmision.DateTime = new System.DateTime(2006, 11, 1, 0, 0, 0, 0);
			this.txtFechaEmision.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtFechaEmision.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
			this.txtFechaEmision.Enabled = false;
			this.txtFechaEmision.FormatProvider = new System.Globalization.CultureInfo("es-HN");
			this.txtFechaEmision.FormatString = "dd/MM/yyyy hh:mm:ss tt";
			appearance4.ForeColorDisabled = System.Drawing.Color.Black;
			this.txtFechaEmision.Appearance = appearance4;
			this.txtFechaEmision.Location = new System.Drawing.Point(328, 24);
			this.txtFechaEmision.MaskInput = "dd/mm/yyyy";
			this.txtFechaEmision.Name = "txtFechaEmision";
			this.txtFechaEmision.Size = new System.Drawing.Size(112, 22);
			this.txtFechaEmision.TabIndex = 36;
			this.txtFechaEmision.Value = new System.DateTime(2006, 11, 1, 0, 0, 0, 0);
			// 
			// txtCuentaCredito
			// 
			this.txtCuentaCredito.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtCuentaCredito.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Int64;
			this.txtCuentaCredito.Enabled = false;
			appearance5.ForeColorDisabled = System.Drawing.Color.Black;
			this.txtCuentaCredito.Appearance = appearance5;
			this.txtCuentaCredito.Location = new System.Drawing.Point(328, 56);
			this.txtCuentaCredito.Name = "txtCuentaCredito";
			this.txtCuentaCredito.Size = new System.Drawing.Size(112, 21);
			this.txtCuentaCredito.TabIndex = 4;
			// 
			// ultraLabel7
			// 
			this.ultraLabel7.AutoSize = true;
			this.ultraLabel7.Location = new System.Drawing.Point(240, 59);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new System.Drawing.Size(81, 15);
			this.ultraLabel7.TabIndex = 35;
			this.ultraLabel7.Text = "Cuenta Cliente:";
			// 
			// txtTipoFactura
			// 
			this.txtTipoFactura.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtTipoFactura.Enabled = false;
			appearance6.ForeColorDisabled = System.Drawing.Color.Black;
			this.txtTipoFactura.Appearance = appearance6;
			this.txtTipoFactura.Location = new System.Drawing.Point(504, 24);
			this.txtTipoFactura.Name = "txtTipoFactura";
			this.txtTipoFactura.Size = new System.Drawing.Size(56, 22);
			this.txtTipoFactura.TabIndex = 2;
			// 
			// ultraLabel4
			// 
			this.ultraLabel4.AutoSize = true;
			this.ultraLabel4.Location = new System.Drawing.Point(464, 28);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(30, 15);
			this.ultraLabel4.TabIndex = 33;
			this.ultraLabel4.Text = "Tipo:";
			// 
			// txtMonto
			// 
			this.txtMonto.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtMonto.Enabled = false;
			appearance7.ForeColorDisabled = System.Drawing.Color.Black;
			this.txtMonto.Appearance = appearance7;
			this.txtMonto.Location = new System.Drawing.Point(504, 56);
			this.txtMonto.Name = "txtMonto";
			this.txtMonto.Size = new System.Drawing.Size(104, 22);
			this.txtMonto.TabIndex = 6;
			// 
			// txtCodigoCliente
			// 
			this.txtCodigoCliente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtCodigoCliente.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Int64;
			this.txtCodigoCliente.Enabled = false;
			appearance8.ForeColorDisabled = System.Drawing.Color.Black;
			this.txtCodigoCliente.Appearance = appearance8;
			this.txtCodigoCliente.Location = new System.Drawing.Point(104, 53);
			this.txtCodigoCliente.Name = "txtCodigoCliente";
			this.txtCodigoCliente.Size = new System.Drawing.Size(112, 21);
			this.txtCodigoCliente.TabIndex = 3;
			// 
			// txtNumeroFactura
			// 
			this.txtNumeroFactura.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtNumeroFactura.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Int64;
			this.txtNumeroFactura.Location = new System.Drawing.Point(104, 24);
			this.txtNumeroFactura.Name = "txtNumeroFactura";
			this.txtNumeroFactura.Size = new System.Drawing.Size(112, 21);
			this.txtNumeroFactura.TabIndex = 0;
			this.txtNumeroFactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroFactura_KeyDown);
			// 
			// txtNombreCliente
			// 
			this.txtNombreCliente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtNombreCliente.Enabled = false;
			appearance9.ForeColorDisabled = System.Drawing.Color.Black;
			this.txtNombreCliente.Appearance = appearance9;
			this.txtNombreCliente.Location = new System.Drawing.Point(104, 88);
			this.txtNombreCliente.Name = "txtNombreCliente";
			this.txtNombreCliente.Size = new System.Drawing.Size(336, 22);
			this.txtNombreCliente.TabIndex = 5;
			// 
			// ultraLabel5
			// 
			this.ultraLabel5.AutoSize = true;
			this.ultraLabel5.Location = new System.Drawing.Point(16, 92);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(48, 15);
			this.ultraLabel5.TabIndex = 26;
			this.ultraLabel5.Text = "Nombre:";
			// 
			// ultraLabel6
			// 
			this.ultraLabel6.AutoSize = true;
			this.ultraLabel6.Location = new System.Drawing.Point(16, 56);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(80, 15);
			this.ultraLabel6.TabIndex = 25;
			this.ultraLabel6.Text = "Código Cliente:";
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.AutoSize = true;
			this.ultraLabel3.Location = new System.Drawing.Point(464, 56);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(39, 15);
			this.ultraLabel3.TabIndex = 24;
			this.ultraLabel3.Text = "Monto:";
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(240, 27);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(80, 15);
			this.ultraLabel2.TabIndex = 23;
			this.ultraLabel2.Text = "Fecha Emisión:";
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(16, 27);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel1.TabIndex = 22;
			this.ultraLabel1.Text = "No. Factura:";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.cmdAnular);
			this.panel1.Controls.Add(this.cmdCerrar);
			this.panel1.Controls.Add(this.cmdCancelar);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 376);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(714, 56);
			this.panel1.TabIndex = 11;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.groupBox1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(714, 80);
			this.panel3.TabIndex = 13;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.groupBox3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 80);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(714, 296);
			this.panel2.TabIndex = 14;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::Galnelin.Bodega.Resource1.logo_galnelin;
			this.pictureBox1.Location = new System.Drawing.Point(625, 15);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(64, 65);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 28;
			this.pictureBox1.TabStop = false;
			// 
			// frmAnulacionFacturas
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(714, 432);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "frmAnulacionFacturas";
			this.Text = "Anulación de Facturas";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAnulacionFacturas_Closing);
			this.Load += new System.EventHandler(this.frmAnulacionFacturas_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmAnulacionFacturas_KeyDown);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdDetalle)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFechaEmision)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTipoFactura)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMonto)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombreCliente)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Exposes the connection the form works on, whether pooled or supplied by the caller.
		/// </summary>
		public PgSqlConnection Connection
		{
			get
			{
				return pscConnection;
			}
		}

		/// <summary>
		/// No invoice is loaded at start, so void and cancel stay disabled until the Enter handler
		/// succeeds.
		/// </summary>
		private void frmAnulacionFacturas_Load(object sender, System.EventArgs e)
		{
			cmdAnular.Enabled = false;
			cmdCancelar.Enabled = false;
		}

		private void frmAnulacionFacturas_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{			
		}

		/// <summary>
		/// Receives keys typed in child controls because KeyPreview is true; F9 and F8 act only
		/// while their buttons are enabled, while F12 always closes.
		/// </summary>
		private void frmAnulacionFacturas_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.F9) //Anular
				{
				if (cmdAnular.Enabled)
					cmdAnular_Click(sender, e);
				}
			else if (e.KeyCode == System.Windows.Forms.Keys.F8) //Cancelar
				{
				if (cmdCancelar.Enabled)
					cmdCancelar_Click(sender, e);
				}
			else if (e.KeyCode == System.Windows.Forms.Keys.F12) //Cerrar
				cmdCerrar_Click(sender, e);
		}
		
		/// <summary>
		/// The command is built on every key press but runs only on Return; the query matches
		/// exchange/return headers that reference the typed number with a detail whose
		/// tipotransaccion is not 'N', header and detail in the same branch.
		/// </summary>
		private void txtNumeroFactura_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			string strSql = "SELECT * from cambiosdevoluciones c, cambiosdevolucionesdetalle d where c.numerodocumento = d.numerodocumento and c.numerodocumentoref = :numerodocumentoref and d.tipotransaccion <> 'N' and c.sucursal = d.sucursal;";
			string numerodocu ="";
			PgSqlCommand cmNumeroDoc = new PgSqlCommand(strSql, pscConnection);
			cmNumeroDoc.Parameters.Add("numerodocumentoref", PgSqlType.VarChar).Value = txtNumeroFactura.Text;
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				// ExecuteScalar returns the first column of the first row; Convert.ToString turns
				// a null result into an empty string, so empty means no dependent document.
				numerodocu = Convert.ToString(cmNumeroDoc.ExecuteScalar());
				if (numerodocu == "")
				{
					// Runs before the invoice is loaded; a false result (no row, or a
					// PgSqlException) lets loading continue as if there were no commission.
					if (RecuperarRegistroComision())
					{
						// A commission blocks the void only when it is nonzero and its date
						// differs from the 01/01/1800 value.
						if (comis != 0.00m && fecha != new DateTime(1800, 1, 1))
						{
							System.Windows.Forms.MessageBox.Show("Este numero de factura tiene una comision, debe anular la comision primero");
							cmdAnular.Enabled = false;
							cmdCancelar_Click(sender, e);
							return;
						}
					}

					// Looks the invoice up by the typed number within this form's branch; false
					// means not found.
					if (fFactura.RecuperarRegistro(txtNumeroFactura.Text, sSucursal.NumSucursal))
					{
						if (!fFactura.Nula)
						{
							txtFechaEmision.Value = fFactura.FechaEmision;
							// A type of 1 is shown as cash ("Contado"); every other value is shown
							// as credit.
							if (fFactura.TipoFactura == 1)
								txtTipoFactura.Text = "Contado";
							else
								txtTipoFactura.Text = "Crédito";

							txtCodigoCliente.Text = fFactura.Cliente.CodigoCliente;
							txtCuentaCredito.Text = fFactura.CuentaCredito.CuentaCredito;
							txtNombreCliente.Text = fFactura.NombreCliente;
							txtMonto.Value = fFactura.Total;

							// The grid is rebound to the invoice's own detail, and every column is
							// made read-only so the lines are shown but cannot be edited.
							fdcDetalle = fFactura.Detalle;
							grdDetalle.DataSource = fdcDetalle.GetTable();

							foreach (System.Data.DataColumn dcCol in ((System.Data.DataTable)grdDetalle.DataSource).Columns)
								dcCol.ReadOnly = true;
						
							cmdAnular.Enabled = true;
							cmdCancelar.Enabled = true;
							cmdAnular.Focus();
							// Locks the number box so the loaded invoice cannot change until
							// Cancel resets the form.
							txtNumeroFactura.Enabled = false;
						}
						else
						{
							System.Windows.Forms.MessageBox.Show("Error: El número de factura ingresado pertenece a una factura que ha sido anulada anteriormente.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop); 
						}
					}
					else
					{
						System.Windows.Forms.MessageBox.Show("Error: El número de factura ingresado no existe.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop); 
					}
				}
				else
				{
					// Shows the first column of the first dependent row and leaves the form
					// unchanged.
					AlertasSistema.Error("El numero de Cambio/Devolución " + numerodocu + "  dependen de él");
					return;
				}

	
			}
		}

		/// <summary>
		/// Sets captions, order and widths for the detail columns; invoice, branch, transaction
		/// number and both commission columns stay hidden.
		/// </summary>
		private void grdDetalle_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			e.Layout.Bands[0].Columns["numerotransaccion"].Header.Caption = "No. Trans.";
			e.Layout.Bands[0].Columns["numerotransaccion"].Header.VisiblePosition = 0;
			e.Layout.Bands[0].Columns["numerotransaccion"].Hidden = true;
			e.Layout.Bands[0].Columns["numerotransaccion"].TabStop = false;

			e.Layout.Bands[0].Columns["numerofactura"].Header.Caption = "No. Factura";
			e.Layout.Bands[0].Columns["numerofactura"].Header.VisiblePosition = 1;
			e.Layout.Bands[0].Columns["numerofactura"].Hidden = true;
			e.Layout.Bands[0].Columns["numerofactura"].TabStop = false;

			e.Layout.Bands[0].Columns["sucursal"].Header.Caption = "Sucursal";
			e.Layout.Bands[0].Columns["sucursal"].Header.VisiblePosition = 2;
			e.Layout.Bands[0].Columns["sucursal"].Hidden = true;
			e.Layout.Bands[0].Columns["sucursal"].TabStop = false;

			e.Layout.Bands[0].Columns["codigoproducto"].Header.Caption = "Código";
			e.Layout.Bands[0].Columns["codigoproducto"].Header.VisiblePosition = 3;
			e.Layout.Bands[0].Columns["codigoproducto"].Width = 110;

			e.Layout.Bands[0].Columns["descripcion"].Header.Caption = "Descripción";
			e.Layout.Bands[0].Columns["descripcion"].Header.VisiblePosition = 4;
			e.Layout.Bands[0].Columns["descripcion"].TabStop = false;
			e.Layout.Bands[0].Columns["descripcion"].Width = 300;

			e.Layout.Bands[0].Columns["cantidad"].Header.Caption = "Cantidad";
			e.Layout.Bands[0].Columns["cantidad"].Header.VisiblePosition = 5;

			e.Layout.Bands[0].Columns["precioventa"].Header.Caption = "Precio";
			e.Layout.Bands[0].Columns["precioventa"].Header.VisiblePosition = 6;

			e.Layout.Bands[0].Columns["descuento"].Header.Caption = "Descuento";
			e.Layout.Bands[0].Columns["descuento"].Header.VisiblePosition = 7;

			e.Layout.Bands[0].Columns["total"].Header.Caption = "Total";
			e.Layout.Bands[0].Columns["total"].Header.VisiblePosition = 8;
			e.Layout.Bands[0].Columns["total"].TabStop = false;

			e.Layout.Bands[0].Columns["comisionvendedor"].Header.Caption = "Com. Vendedor";
			e.Layout.Bands[0].Columns["comisionvendedor"].Header.VisiblePosition = 9;
			e.Layout.Bands[0].Columns["comisionvendedor"].Hidden = true;
			e.Layout.Bands[0].Columns["comisionvendedor"].TabStop = false;

			e.Layout.Bands[0].Columns["comisionmecanico"].Header.Caption = "Com. Mecánico";
			e.Layout.Bands[0].Columns["comisionmecanico"].Header.VisiblePosition = 10;
			e.Layout.Bands[0].Columns["comisionmecanico"].Hidden = true;
			e.Layout.Bands[0].Columns["comisionmecanico"].TabStop = false;

			e.Layout.AutoFitColumns = true;
		}

		/// <summary>
		/// Checks run in order: accounting status, work-order link, confirmation, then
		/// authorization. Any failure returns before anything is changed.
		/// </summary>
		private void cmdAnular_Click(object sender, System.EventArgs e)
		{
			// Determinar si la factura fue procesada contablemente... si es asi no la puede anular
			if (bFacturaProcesadaContablemente(fFactura.NumeroFactura))
			{
				MessageBox.Show("La factura no."+ fFactura.NumeroFactura +" fue procesada por Contabilidad.\nY no puede ser anulada!!!\nPara mayor informacion, Contacte el depto de Contabilidad.", 
					"GALNELIN", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning);
				return;
			}

			// The work-order procedure is queried only when the invoice has a work-order id above
			// zero, because && short-circuits.
			if (fFactura.OrdenTrabajoId > 0 && FacturaEstaEnOTDetalle(fFactura.NumeroFactura, sSucursal, fFactura.OrdenTrabajoId))
			{
				MessageBox.Show("No se puede anular esta factura, porque uno o mas de los productos siguen asociados a la orden de trabajo No."+ fFactura.OrdenTrabajoId +"!!!\nPara mayor informacion, Contacte el depto de Sistemas.", 
					"GALNELIN", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning);
				return;
			}

			if (MessageBox.Show("¿Está seguro que desea anular la factura No. " + fFactura.NumeroFactura + "?", "Anulación de Factura", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				if (UserActual.TieneAutorizacionEnEsteNivel(UserActual.CodigoEmpleado.Trim(), 15, sSucursal.NumSucursal))
				{
					// Called before the transaction begins; the in-memory change is later kept by
					// fFactura.Commit or undone by fFactura.Rollback.
					fFactura.AnularFactura();
					ComisionMecanico cmec = new ComisionMecanico(ref pscConnection);
					cmec.RecuperarRegistro(fFactura.NumeroFactura);


					// Convert.ToInt32 of a decimal rounds to the nearest integer with ties to
					// even, so 900.50 gives 900 and 901.50 gives 902.
					Int32 puntosXFactura = Convert.ToInt32(fFactura.SubTotal - fFactura.Descuento);
					Int32 puntosPagadosXFactura = 0;
					// Uses the commission amount when it is positive; otherwise it uses the backup
					// amount, which may be zero.
					if (cmec.Comision > 0)
					{
						puntosPagadosXFactura = Convert.ToInt32(cmec.Comision);
					}else
					{
						puntosPagadosXFactura = Convert.ToInt32(cmec.ComisionBackup);
					}
					
					
					
					// A client code is chosen only for invoices with a generated correlative. The
					// exclusive id wins whenever it is set. Only when the exclusive id is 0 and
					// the expert id is set are the paid points subtracted: a subtotal of 1000 with
					// a discount of 100 and a commission of 50 gives 900 − 50 = 850 points.
					// Otherwise codigocliente stays null and no points are redeemed.
					string codigocliente = null;
					if(fFactura.Correlativo_Generado)
					{
						if (fFactura.Cliente_Experto_ID > 0 && fFactura.Cliente_Exclusivo_ID > 0)
						{
							codigocliente = fFactura.Cliente_Exclusivo_ID.ToString();	
						}
						else if (fFactura.Cliente_Exclusivo_ID > 0 && fFactura.Cliente_Experto_ID == 0)
						{
							codigocliente = fFactura.Cliente_Exclusivo_ID.ToString();					
						}
						else if (fFactura.Cliente_Experto_ID > 0 && fFactura.Cliente_Exclusivo_ID == 0)
						{
							codigocliente = fFactura.Cliente_Experto_ID.ToString();
							puntosXFactura -= puntosPagadosXFactura;
						}						
					}
					
					// Starts after AnularFactura, so raffle, points, wholesale and save work share
					// one transaction on the form's connection.
					PgSqlTransaction trans = pscConnection.BeginTransaction();
					try
					{
						// The boolean result is not checked here; an exception from the procedure
						// reaches the catch below.
						AnularBoletosDeRifa(fFactura.NumeroFactura);

						// Points are taken back only when a client code was chosen and the invoice
						// was paid at the cash desk.
						if (!string.IsNullOrEmpty(codigocliente) && fFactura.FuePagadaEnCaja())
						{
							var misPuntos = new MisPuntosProxy(pscConnection, sSucursal.NumSucursal) { sSucursal = sSucursal.NumSucursal };
							misPuntos.RedimirPuntos(fFactura.NumeroFactura, puntosXFactura.ToString(), "Caja sucursal " + sSucursal.NumSucursal, codigocliente, MisPuntosLocal.TipoDocumento.FACTURA, MisPuntosLocal.ConceptoAcreditacionPuntos.ANULACION_DOCUMENTO);
						}
						
						// For branch "80", a stored procedure in the mayoreo schema also runs with
						// the invoice number and branch.
						if (fFactura.Sucursal == "80")
						{
							PgSqlCommand pgsqlcommEliminarFacturaEnMayoreo = new PgSqlCommand("select * from " +
                                                                                              "mayoreo.sp_procedimiento_anulacion_factura (  " +
                                                                                              ":numerofactura,  " +
                                                                                              ":sucursal )", pscConnection);
                            pgsqlcommEliminarFacturaEnMayoreo.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = fFactura.NumeroFactura;
                            pgsqlcommEliminarFacturaEnMayoreo.Parameters.Add("sucursal", PgSqlType.VarChar).Value = fFactura.Sucursal;
                            pgsqlcommEliminarFacturaEnMayoreo.ExecuteNonQuery();
						}

						// The save result decides both the database transaction and the in-memory
						// state of the invoice and its detail: commit on true, roll back on false.
						if (fFactura.SalvarBaseDatos())
						{
							trans.Commit();
							fFactura.Commit();
							fFactura.Detalle.Commit();
							AlertasSistema.Saved();
							// On success the form is reset, ready for the next invoice number.
							cmdCancelar_Click(sender, e);
						}
						else
						{
							trans.Rollback();
							fFactura.Rollback();
							fFactura.Detalle.Rollback();

							System.Windows.Forms.MessageBox.Show("Error: No se pudo anular la factura.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
						}
					}
					catch(Exception ex)
					{
						// Any exception from the steps above is rolled back through the connection
						// and its message is shown.
						pscConnection.Rollback();
						System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("¡Usted no tiene autorización para Anular Facturas!\nNivel de Autorización #15 Gerencia.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					return;
				}
			}
		}

		/// <summary>
		/// Asks a stored procedure in the taller schema whether the invoice still has lines on the
		/// given work order; true blocks the void.
		/// </summary>
		private bool FacturaEstaEnOTDetalle(string factura, Sucursal sucursal, int OTid)
		{
			const string QRY = 	"select * from taller.sp_factura_anular_esta_en_ordentrabajodetalle(:numerofactura, :sucursal, :otid)";
			PgSqlCommand cmd = new PgSqlCommand(QRY, pscConnection);
			cmd.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = factura;
			cmd.Parameters.Add("sucursal", PgSqlType.VarChar).Value = sucursal.NumSucursal;
			cmd.Parameters.Add("otid", PgSqlType.Int).Value = OTid;

			return Convert.ToBoolean(cmd.ExecuteScalar());
		}

		/// <summary>
		/// The query runs once to detect a missing invoice, and runs again to read the
		/// procesadocontablemente flag.
		/// </summary>
		private bool bFacturaProcesadaContablemente(string factura)
		{
			const string QRY = "select f.procesadocontablemente " +
				" from public.facturas f where numerofactura = :numerofactura";
			PgSqlCommand cmd = new PgSqlCommand(QRY, pscConnection);
			cmd.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = factura;

			if (cmd.ExecuteScalar() == null)
				throw new Exception("No se encontro el numero de factura!!!");
			
			return Convert.ToBoolean(cmd.ExecuteScalar());
		}
		
		/// <summary>
		/// Clears every field, sets the date from Tools.Now on the connection and creates a fresh
		/// invoice and detail. It disables void and cancel so F9 and F8 do nothing until another
		/// invoice is loaded.
		/// </summary>
		private void cmdCancelar_Click(object sender, System.EventArgs e)
		{
			txtNumeroFactura.Text = "";
			txtFechaEmision.Value = Galnelin.Core.Tools.Now(pscConnection);
			txtTipoFactura.Text = "";
			txtCodigoCliente.Text = "";
			txtCuentaCredito.Text = "";
			txtNombreCliente.Text = "";
			txtMonto.Value = 0.00m;
			fFactura = new Factura(ref pscConnection);
			fdcDetalle = new FacturaDetalleCollection(pscConnection);
			grdDetalle.DataSource = fdcDetalle.GetTable();
			
			cmdAnular.Enabled = false;
			cmdCancelar.Enabled = false;
			txtNumeroFactura.Enabled = true;
			txtNumeroFactura.Focus();
		}

		private void cmdCerrar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Reads the first commission row for the typed invoice number into the form fields; it
		/// opens the connection first if it is not already open.
		/// </summary>
		private bool RecuperarRegistroComision()
		{
			PgSqlCommand cmNew;
			string strSql = "";


			strSql = "select * from comisionmecanicos where numerofactura = :numerofactura";
			cmNew = new PgSqlCommand(strSql,pscConnection);
			cmNew.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = txtNumeroFactura.Text;
			
			try
			{
				if (pscConnection.State != System.Data.ConnectionState.Open)
					pscConnection.Open();
				
				PgSqlDataReader drdReader = cmNew.ExecuteReader();

				if (drdReader.Read())
				{
					// Fields are read by position, so this relies on the column order of
					// comisionmecanicos. The reader is closed whether or not a row is found.
					numerodoc = drdReader.GetString(0);
					numerofac= drdReader.GetString(1);
					codmecanico = drdReader.GetString(2);
					fecha = drdReader.GetDateTime(3);
					comis = drdReader.GetDecimal(4);
					pendient = drdReader.GetBoolean(5);
					pagado = drdReader.GetBoolean(6);
					fpagado = drdReader.GetDateTime(7);
					drdReader.Close();
					return true;
				}

				else
				{
					drdReader.Close();
					return false;
				}
			}
			catch (PgSqlException ex)
			{
				// Only PgSqlException is caught; it is written to the console and treated like a
				// missing row, while other exceptions reach the caller.
				Console.WriteLine(ex.Message);
				return false;	
			}
		}
		/// <summary>
		/// Creates a PrintDocument, sets its document name and sends it to the printer.
		/// </summary>
		private void button1_Click_1(object sender, System.EventArgs e)
		{
			System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
			pd.DocumentName = "c:\texto.txt";
			pd.Print();
		}

		/// <summary>
		/// Runs the loyalty-schema procedure that voids the invoice's raffle tickets, passing the
		/// trimmed invoice number; it runs within the caller's transaction because it uses the same
		/// connection.
		/// </summary>
		private bool AnularBoletosDeRifa(string NumFactura_)
		{
			const string QRY = "select * from lealtad.sp_anular_boletos(:p_numero_factura)";
			PgSqlCommand cmd = new PgSqlCommand(QRY, pscConnection);
            cmd.Parameters.Add("p_numero_factura", PgSqlType.VarChar).Value = NumFactura_.Trim();

			return Convert.ToBoolean(cmd.ExecuteScalar());
		}
	}
}
