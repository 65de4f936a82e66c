/*
 * Lets a user look up a change/return document by number and void it through a PostgreSQL
 * function. Each constructor loads the branch record, whose tax rate drives the totals. The first
 * constructor takes a connection from a ConnectionPool, which Dispose hands back, while the second
 * uses a caller's connection. Pressing Enter in the document box refuses documents that another
 * change/return references or that carry a commission; otherwise it fills the header, the totals
 * and two read-only grids. The void button, or F9, checks the accounting flag, asks for
 * confirmation and authorization level 15, calls the database function and then resets the form
 * through cmdCancelar_Click.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galnelin.Core;
using Users_Login = Galnelin.Core.Users_Login;
using Galnelin.Bodega.V2.Busqueda;


namespace Galnelin.Bodega
{
	/// <summary>
	/// Descripción breve de frmAnulacionCambioDevolucion.
	/// </summary>
	public class frmAnulacionCambioDevolucion : System.Windows.Forms.Form
	{
		#region Declaracion de variables
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaEmision;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombreCliente;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroDocumentoRef;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCodigoCliente;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCuentaCredito;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraButton cmdCancelar;
		private Infragistics.Win.Misc.UltraButton cmdCerrar;
		private System.Windows.Forms.GroupBox groupBox3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTotal;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtImpuesto;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDescuento;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSubTotal;
		private Infragistics.Win.Misc.UltraLabel ultraLabel15;
		private Infragistics.Win.Misc.UltraLabel ultraLabel14;
		private Infragistics.Win.Misc.UltraLabel ultraLabel13;
		private Infragistics.Win.Misc.UltraLabel ultraLabel12;
		private System.Windows.Forms.GroupBox groupBox4;
		private Infragistics.Win.UltraWinGrid.UltraGrid grdDetalleDevolucion;
		private Infragistics.Win.UltraWinGrid.UltraGrid grdDetalleCambio;
		private Infragistics.Win.Misc.UltraButton cmdAnular;
		private bool bDialog;

		private Galnelin.Core.Tools.TiposPago tPago;
		private Galnelin.Core.Tools.TiposFactura tFactura;
		private ConnectionPool cpPool;
		/// <summary>
		/// Date and amount from the last commission row read by RecuperarRegistroComision; they
		/// mean something only right after it returns true.
		/// </summary>
		private DateTime fecha;
		private decimal comis;
		/// <summary>
		/// True only when the connection came from cpPool, so Dispose returns it to the pool; a
		/// connection passed in by the caller is left open.
		/// </summary>
		private bool usandoPool = false;
		private Users_Login.UsersLogin UserActual;
		/// <summary>
		/// Variable del diseñador requerida.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Devart.Data.PostgreSql.PgSqlConnection pscConnection;
		private MonedaCambio	mcCambio;
		private FacturaDetalleCollection fdcDetalle;
		private Factura			fFactura;
		/// <summary>
		/// Detail collection bound to both grids; a lookup replaces it with the loaded record's
		/// Detalle, and a reset replaces it with an empty collection.
		/// </summary>
		private CambioDevolucionDetalleCollection cddcDetalle;

		private CambioDevolucion cdCambioDevolucion;
		private CambioDevolucionDetalleCollection cddcCambios;
		/// <summary>
		/// Used only by grdDetalleDevolucion_AfterRowInsert to create new detail objects.
		/// </summary>
		private CambioDevolucionDetalleCollection cddcDevoluciones;
		/// <summary>
		/// Branch tax rate as a fraction: a branch Impuesto of 15 gives 0.15, which
		/// txtSubTotal_ValueChanged uses to derive tax and total.
		/// </summary>
		private decimal dISV;
		private Sucursal sSucursal;
		private Galnelin.Core.Tools.TipoFacturacion tfTipo;
		#endregion

		private frmConsultaProducto frmProductos;
		private string sUsuario;

		/// <summary>
		/// Takes a connection from the pool for the given connection string and owns it until
		/// Dispose. The branch record must load before dISV is set and before the business objects
		/// that share this connection are built.
		/// </summary>
		public frmAnulacionCambioDevolucion(string psConnectionString, string psSucursal, Users_Login.UsersLogin pUserActual)
		{
			//
			// Requerido para admitir el Diseñador de Windows Forms
			//
			InitializeComponent();
			cpPool = Galnelin.Core.ConnectionPool.InstanceOf(psConnectionString);
			pscConnection = cpPool.Open();
			UserActual = pUserActual;
			this.usandoPool = true;
			this.sSucursal = new Sucursal(pscConnection);
			this.sSucursal.RecuperarRegistro(psSucursal);
			this.dISV = this.sSucursal.Impuesto / 100;
			this.fFactura = new Factura(ref this.pscConnection);
			this.cdCambioDevolucion = new CambioDevolucion(this.pscConnection);
			this.fdcDetalle = new FacturaDetalleCollection(this.pscConnection);
			this.cddcDetalle = new CambioDevolucionDetalleCollection(ref this.pscConnection);
			this.cddcDevoluciones = new CambioDevolucionDetalleCollection(ref this.pscConnection);
		}

		/// <summary>
		/// Works on the caller's connection without taking ownership, so Dispose does not close it.
		/// </summary>
		public frmAnulacionCambioDevolucion(Devart.Data.PostgreSql.PgSqlConnection pConnection, string psSucursal, Users_Login.UsersLogin pUserActual)
		{
			//
			// Requerido para admitir el Diseñador de Windows Forms
			//
			InitializeComponent();
			this.pscConnection = pConnection;
			this.usandoPool = false;
			UserActual = pUserActual;
			this.sSucursal = new Sucursal(pscConnection);
			this.sSucursal.RecuperarRegistro(psSucursal);
			this.dISV = this.sSucursal.Impuesto / 100;
			this.fFactura = new Factura(ref this.pscConnection);
			this.cdCambioDevolucion = new CambioDevolucion(ref this.pscConnection);
			this.fdcDetalle = new FacturaDetalleCollection(ref this.pscConnection);
			this.cddcDetalle = new CambioDevolucionDetalleCollection(ref this.pscConnection);
			this.cddcDevoluciones = new CambioDevolucionDetalleCollection(ref this.pscConnection);
		}

		/// <summary>
		/// Exposes the shared connection; after Dispose it is null when the form used the pool.
		/// </summary>
		public Devart.Data.PostgreSql.PgSqlConnection Connection
		{
			get { return(this.pscConnection); }
		}

		/// <summary>
		/// Limpiar los recursos que se estén utilizando.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The pooled connection is returned whether or not disposing is true, and the field is
			// cleared so the Connection property then yields null.
			if(this.usandoPool)
			{
				this.cpPool.Close(pscConnection);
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

		#region Código generado por el Diseñador de Windows Forms
		/// <summary> 
		/// Método necesario para admitir el Diseñador, no se puede modificar
		/// el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAnulacionCambioDevolucion));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			this.txtFechaEmision = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.txtNombreCliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtNumeroDocumentoRef = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.txtCodigoCliente = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.txtCuentaCredito = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
			this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
			this.cmdAnular = new Infragistics.Win.Misc.UltraButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.txtTotal = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtImpuesto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtDescuento = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtSubTotal = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.grdDetalleCambio = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.grdDetalleDevolucion = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.txtFechaEmision)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombreCliente)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtTotal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtImpuesto)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDescuento)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSubTotal)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdDetalleCambio)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDetalleDevolucion)).BeginInit();
			this.SuspendLayout();
			
			appearance2.ForeColorDisabled = System.Drawing.Color.Black;
			this.txtFechaEmision.Appearance = appearance2;
			this.txtFechaEmision.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
			this.txtFechaEmision.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
			this.txtFechaEmision.Enabled = false;
			this.txtFechaEmision.FormatProvider = new System.Globalization.CultureInfo("es-HN");
			this.txtFechaEmision.FormatString = "dd/MM/yyyy hh:mm:ss tt";
			this.txtFechaEmision.Location = new System.Drawing.Point(476, 32);
			this.txtFechaEmision.MaskInput = "dd/mm/yyyy";
			this.txtFechaEmision.Name = "txtFechaEmision";
			this.txtFechaEmision.Size = new System.Drawing.Size(112, 21);
			this.txtFechaEmision.TabIndex = 46;
			
			this.txtNombreCliente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
			this.txtNombreCliente.Enabled = false;
			this.txtNombreCliente.Location = new System.Drawing.Point(88, 76);
			this.txtNombreCliente.Name = "txtNombreCliente";
			this.txtNombreCliente.Size = new System.Drawing.Size(336, 21);
			this.txtNombreCliente.TabIndex = 36;
			
			this.txtNumeroDocumentoRef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
			this.txtNumeroDocumentoRef.Location = new System.Drawing.Point(312, 28);
			this.txtNumeroDocumentoRef.Name = "txtNumeroDocumentoRef";
			this.txtNumeroDocumentoRef.Size = new System.Drawing.Size(112, 20);
			this.txtNumeroDocumentoRef.TabIndex = 33;
			this.txtNumeroDocumentoRef.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroDocumentoRef_KeyDown);
			
			this.txtCodigoCliente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
			this.txtCodigoCliente.Enabled = false;
			this.txtCodigoCliente.Location = new System.Drawing.Point(88, 28);
			this.txtCodigoCliente.Name = "txtCodigoCliente";
			this.txtCodigoCliente.Size = new System.Drawing.Size(112, 20);
			this.txtCodigoCliente.TabIndex = 34;
			
			this.txtCuentaCredito.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
			this.txtCuentaCredito.Enabled = false;
			this.txtCuentaCredito.Location = new System.Drawing.Point(312, 52);
			this.txtCuentaCredito.Name = "txtCuentaCredito";
			this.txtCuentaCredito.Size = new System.Drawing.Size(112, 20);
			this.txtCuentaCredito.TabIndex = 35;
			
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(616, 28);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(112, 56);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 45;
			this.pictureBox1.TabStop = false;
			
			this.ultraLabel4.AutoSize = true;
			this.ultraLabel4.Location = new System.Drawing.Point(224, 52);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(82, 14);
			this.ultraLabel4.TabIndex = 43;
			this.ultraLabel4.Text = "Cuenta Cliente:";
			
			this.ultraLabel5.AutoSize = true;
			this.ultraLabel5.Location = new System.Drawing.Point(4, 76);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(48, 14);
			this.ultraLabel5.TabIndex = 42;
			this.ultraLabel5.Text = "Nombre:";
			
			this.ultraLabel6.AutoSize = true;
			this.ultraLabel6.Location = new System.Drawing.Point(4, 28);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(82, 14);
			this.ultraLabel6.TabIndex = 41;
			this.ultraLabel6.Text = "Código Cliente:";
			
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(436, 32);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(39, 14);
			this.ultraLabel2.TabIndex = 39;
			this.ultraLabel2.Text = "Fecha:";
			
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(224, 28);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(86, 14);
			this.ultraLabel1.TabIndex = 38;
			this.ultraLabel1.Text = "No. Documento:";
			
			this.groupBox1.Controls.Add(this.ultraLabel2);
			this.groupBox1.Controls.Add(this.ultraLabel1);
			this.groupBox1.Controls.Add(this.txtFechaEmision);
			this.groupBox1.Controls.Add(this.txtNombreCliente);
			this.groupBox1.Controls.Add(this.txtNumeroDocumentoRef);
			this.groupBox1.Controls.Add(this.txtCodigoCliente);
			this.groupBox1.Controls.Add(this.txtCuentaCredito);
			this.groupBox1.Controls.Add(this.pictureBox1);
			this.groupBox1.Controls.Add(this.ultraLabel4);
			this.groupBox1.Controls.Add(this.ultraLabel5);
			this.groupBox1.Controls.Add(this.ultraLabel6);
			this.groupBox1.Location = new System.Drawing.Point(-4, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(748, 104);
			this.groupBox1.TabIndex = 47;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Datos Del Documento De Referencia";
			
			appearance1.Image = ((object)(resources.GetObject("appearance2.Image")));
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance1.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdCancelar.Appearance = appearance1;
			this.cmdCancelar.Location = new System.Drawing.Point(328, 444);
			this.cmdCancelar.Name = "cmdCancelar";
			this.cmdCancelar.Size = new System.Drawing.Size(104, 40);
			this.cmdCancelar.TabIndex = 50;
			this.cmdCancelar.Text = "Cancelar (F8)";
			this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
			
			appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
			appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance3.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdCerrar.Appearance = appearance3;
			this.cmdCerrar.Location = new System.Drawing.Point(564, 444);
			this.cmdCerrar.Name = "cmdCerrar";
			this.cmdCerrar.Size = new System.Drawing.Size(104, 40);
			this.cmdCerrar.TabIndex = 51;
			this.cmdCerrar.Text = "Cerrar (F12)";
			this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
			
			appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
			appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance4.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdAnular.Appearance = appearance4;
			this.cmdAnular.Location = new System.Drawing.Point(92, 444);
			this.cmdAnular.Name = "cmdAnular";
			this.cmdAnular.Size = new System.Drawing.Size(104, 40);
			this.cmdAnular.TabIndex = 49;
			this.cmdAnular.Text = "Anular (F9)";
			this.cmdAnular.Click += new System.EventHandler(this.cmdAnular_Click);
			
			this.groupBox3.Controls.Add(this.txtTotal);
			this.groupBox3.Controls.Add(this.txtImpuesto);
			this.groupBox3.Controls.Add(this.txtDescuento);
			this.groupBox3.Controls.Add(this.txtSubTotal);
			this.groupBox3.Controls.Add(this.ultraLabel15);
			this.groupBox3.Controls.Add(this.ultraLabel14);
			this.groupBox3.Controls.Add(this.ultraLabel13);
			this.groupBox3.Controls.Add(this.ultraLabel12);
			this.groupBox3.Location = new System.Drawing.Point(0, 380);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(744, 56);
			this.groupBox3.TabIndex = 52;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Monto";
			
			appearance5.FontData.Name = "Arial";
			appearance5.ForeColor = System.Drawing.Color.Maroon;
			appearance5.TextHAlign = Infragistics.Win.HAlign.Right;
			this.txtTotal.Appearance = appearance5;
			this.txtTotal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
			this.txtTotal.Location = new System.Drawing.Point(628, 24);
			this.txtTotal.Name = "txtTotal";
			this.txtTotal.ReadOnly = true;
			this.txtTotal.Size = new System.Drawing.Size(96, 21);
			this.txtTotal.TabIndex = 43;
			this.txtTotal.TabStop = false;
			this.txtTotal.Text = "0.00";
			
			appearance6.FontData.Name = "Arial";
			appearance6.ForeColor = System.Drawing.Color.Maroon;
			appearance6.TextHAlign = Infragistics.Win.HAlign.Right;
			this.txtImpuesto.Appearance = appearance6;
			this.txtImpuesto.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
			this.txtImpuesto.Location = new System.Drawing.Point(444, 24);
			this.txtImpuesto.Name = "txtImpuesto";
			this.txtImpuesto.ReadOnly = true;
			this.txtImpuesto.Size = new System.Drawing.Size(96, 21);
			this.txtImpuesto.TabIndex = 42;
			this.txtImpuesto.TabStop = false;
			this.txtImpuesto.Text = "0.00";
			
			appearance7.FontData.Name = "Arial";
			appearance7.ForeColor = System.Drawing.Color.Maroon;
			appearance7.TextHAlign = Infragistics.Win.HAlign.Right;
			this.txtDescuento.Appearance = appearance7;
			this.txtDescuento.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
			this.txtDescuento.Location = new System.Drawing.Point(260, 24);
			this.txtDescuento.Name = "txtDescuento";
			this.txtDescuento.ReadOnly = true;
			this.txtDescuento.Size = new System.Drawing.Size(96, 21);
			this.txtDescuento.TabIndex = 41;
			this.txtDescuento.TabStop = false;
			this.txtDescuento.Text = "0.00";
			this.txtDescuento.ValueChanged += new System.EventHandler(this.txtDescuento_ValueChanged);
			
			appearance8.FontData.Name = "Arial";
			appearance8.ForeColor = System.Drawing.Color.Maroon;
			appearance8.TextHAlign = Infragistics.Win.HAlign.Right;
			this.txtSubTotal.Appearance = appearance8;
			this.txtSubTotal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
			this.txtSubTotal.Location = new System.Drawing.Point(76, 24);
			this.txtSubTotal.Name = "txtSubTotal";
			this.txtSubTotal.ReadOnly = true;
			this.txtSubTotal.Size = new System.Drawing.Size(96, 21);
			this.txtSubTotal.TabIndex = 40;
			this.txtSubTotal.TabStop = false;
			this.txtSubTotal.Text = "0.00";
			this.txtSubTotal.ValueChanged += new System.EventHandler(this.txtSubTotal_ValueChanged);
			
			this.ultraLabel15.AutoSize = true;
			this.ultraLabel15.Location = new System.Drawing.Point(564, 24);
			this.ultraLabel15.Name = "ultraLabel15";
			this.ultraLabel15.Size = new System.Drawing.Size(33, 14);
			this.ultraLabel15.TabIndex = 47;
			this.ultraLabel15.Text = "Total:";
			
			this.ultraLabel14.AutoSize = true;
			this.ultraLabel14.Location = new System.Drawing.Point(380, 24);
			this.ultraLabel14.Name = "ultraLabel14";
			this.ultraLabel14.Size = new System.Drawing.Size(54, 14);
			this.ultraLabel14.TabIndex = 46;
			this.ultraLabel14.Text = "Impuesto:";
			
			this.ultraLabel13.AutoSize = true;
			this.ultraLabel13.Location = new System.Drawing.Point(196, 24);
			this.ultraLabel13.Name = "ultraLabel13";
			this.ultraLabel13.Size = new System.Drawing.Size(61, 14);
			this.ultraLabel13.TabIndex = 45;
			this.ultraLabel13.Text = "Descuento:";
			
			this.ultraLabel12.AutoSize = true;
			this.ultraLabel12.Location = new System.Drawing.Point(12, 24);
			this.ultraLabel12.Name = "ultraLabel12";
			this.ultraLabel12.Size = new System.Drawing.Size(56, 14);
			this.ultraLabel12.TabIndex = 44;
			this.ultraLabel12.Text = "Sub-Total:";
			
			this.groupBox4.Controls.Add(this.grdDetalleCambio);
			this.groupBox4.Controls.Add(this.grdDetalleDevolucion);
			this.groupBox4.Location = new System.Drawing.Point(0, 112);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(744, 268);
			this.groupBox4.TabIndex = 53;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Detalle Anulación Cambio/Devolución";
			this.groupBox4.Enter += new System.EventHandler(this.groupBox4_Enter);
			
			this.grdDetalleCambio.Location = new System.Drawing.Point(4, 136);
			this.grdDetalleCambio.Name = "grdDetalleCambio";
			this.grdDetalleCambio.Size = new System.Drawing.Size(736, 124);
			this.grdDetalleCambio.TabIndex = 9;
			this.grdDetalleCambio.Text = "Cambio Por";
			this.grdDetalleCambio.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdDetalleCambio_InitializeLayout);
			
			this.grdDetalleDevolucion.Dock = System.Windows.Forms.DockStyle.Top;
			this.grdDetalleDevolucion.Location = new System.Drawing.Point(3, 16);
			this.grdDetalleDevolucion.Name = "grdDetalleDevolucion";
			this.grdDetalleDevolucion.Size = new System.Drawing.Size(738, 116);
			this.grdDetalleDevolucion.TabIndex = 8;
			this.grdDetalleDevolucion.Text = "Devuelve";
			this.grdDetalleDevolucion.AfterRowInsert += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.grdDetalleDevolucion_AfterRowInsert);
			this.grdDetalleDevolucion.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdDetalleDevolucion_InitializeLayout);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(748, 490);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.cmdCancelar);
			this.Controls.Add(this.cmdCerrar);
			this.Controls.Add(this.cmdAnular);
			this.Controls.Add(this.groupBox1);
			this.Name = "frmAnulacionCambioDevolucion";
			this.Text = "Anulación De Cambio Devolución";
			this.KeyPreview = true;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmAnulacionCambioDevolucion_KeyDown);
			this.Load += new System.EventHandler(this.frmAnulacionCambioDevolucion_Load);
			((System.ComponentModel.ISupportInitialize)(this.txtFechaEmision)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombreCliente)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtTotal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtImpuesto)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDescuento)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSubTotal)).EndInit();
			this.groupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdDetalleCambio)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDetalleDevolucion)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion


		/// <summary>
		/// Sets captions, order, visibility and formats for the first band each time a table is
		/// bound to the grid. Every key named here must exist as a column of that table, or the
		/// indexer throws.
		/// </summary>
		private void grdDetalleDevolucion_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			e.Layout.Bands[0].Columns["numerotransaccion"].Header.Caption = "No. Trans.";
			e.Layout.Bands[0].Columns["numerotransaccion"].Header.VisiblePosition = 0;
			e.Layout.Bands[0].Columns["numerodocumento"].Header.Caption = "No. Documento";
			e.Layout.Bands[0].Columns["numerodocumento"].Header.VisiblePosition = 1;
			e.Layout.Bands[0].Columns["numerodocumento"].Hidden = true;
			e.Layout.Bands[0].Columns["numerodocumento"].TabStop = false;
			e.Layout.Bands[0].Columns["sucursal"].Header.Caption = "Sucursal";
			e.Layout.Bands[0].Columns["sucursal"].Header.VisiblePosition = 2;
			e.Layout.Bands[0].Columns["sucursal"].Hidden = true;
			e.Layout.Bands[0].Columns["sucursal"].TabStop= false;
			e.Layout.Bands[0].Columns["codigoproducto"].Header.Caption = "Código";
			e.Layout.Bands[0].Columns["codigoproducto"].Header.VisiblePosition = 3;
			e.Layout.Bands[0].Columns["codigoproducto"].TabStop = false;
			e.Layout.Bands[0].Columns["codigoproducto"].Width = 110;
			e.Layout.Bands[0].Columns["descripcion"].Header.Caption = "Descripción";
			e.Layout.Bands[0].Columns["descripcion"].Header.VisiblePosition = 4;
			e.Layout.Bands[0].Columns["descripcion"].TabStop = false;
			e.Layout.Bands[0].Columns["descripcion"].Width = 300;
			e.Layout.Bands[0].Columns["cantidad"].Header.Caption = "Cantidad";
			e.Layout.Bands[0].Columns["cantidad"].Header.VisiblePosition = 5;
			e.Layout.Bands[0].Columns["cantidad"].Format = "#,##0";
			e.Layout.Bands[0].Columns["precioventa"].Header.Caption = "Precio";
			e.Layout.Bands[0].Columns["precioventa"].Header.VisiblePosition = 6;
			e.Layout.Bands[0].Columns["precioventa"].TabStop = false;
			e.Layout.Bands[0].Columns["precioventa"].Format = "#,##0.00";
			e.Layout.Bands[0].Columns["descuento"].Header.Caption = "Descuento";
			e.Layout.Bands[0].Columns["descuento"].Header.VisiblePosition = 7;
			e.Layout.Bands[0].Columns["descuento"].TabStop = false;
			e.Layout.Bands[0].Columns["descuento"].Format = "#,##0.00";
			e.Layout.Bands[0].Columns["total"].Header.Caption = "Total";
			e.Layout.Bands[0].Columns["total"].Header.VisiblePosition = 8;
			e.Layout.Bands[0].Columns["total"].TabStop = false;
			e.Layout.Bands[0].Columns["total"].Format = "#,##0.00";
			e.Layout.Bands[0].Columns["tipotransaccion"].Header.Caption = "Tipo";
			e.Layout.Bands[0].Columns["tipotransaccion"].Header.VisiblePosition = 9;
			e.Layout.Bands[0].Columns["tipotransaccion"].Hidden = true;
			e.Layout.Bands[0].Columns["tipotransaccion"].TabStop = false ;
			
			e.Layout.AutoFitColumns = true;
			
		}

		/// <summary>
		/// Creates a detail object from cddcDevoluciones stamped with the branch number, then puts
		/// the inserted row's numerotransaccion cell into edit mode.
		/// </summary>
		private void grdDetalleDevolucion_AfterRowInsert(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
		{
			DetalleVenta venta			= (DetalleVenta)this.cddcDevoluciones.NewDetalle();
			venta.Sucursal				= this.sSucursal.NumSucursal;
			this.grdDetalleDevolucion.ActiveCell = e.Row.Cells["numerotransaccion"];
			this.grdDetalleDevolucion.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode, false, false);
		}

		/// <summary>
		/// Same layout as the return grid, except that numerotransaccion is shown and skipped by
		/// Tab, while code, price and discount keep their tab stops.
		/// </summary>
		private void grdDetalleCambio_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			e.Layout.Bands[0].Columns["numerotransaccion"].Header.Caption = "No. Trans.";
			e.Layout.Bands[0].Columns["numerotransaccion"].Header.VisiblePosition = 0;
			e.Layout.Bands[0].Columns["numerotransaccion"].Hidden=false;
			e.Layout.Bands[0].Columns["numerotransaccion"].TabStop = false;
			e.Layout.Bands[0].Columns["numerodocumento"].Header.Caption = "No. Documento";
			e.Layout.Bands[0].Columns["numerodocumento"].Header.VisiblePosition = 1;
			e.Layout.Bands[0].Columns["numerodocumento"].Hidden = true;
			e.Layout.Bands[0].Columns["numerodocumento"].TabStop = false;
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
			e.Layout.Bands[0].Columns["cantidad"].Format = "#,##0";
			e.Layout.Bands[0].Columns["precioventa"].Header.Caption = "Precio";
			e.Layout.Bands[0].Columns["precioventa"].Header.VisiblePosition = 6;
			e.Layout.Bands[0].Columns["precioventa"].Format = "#,##0.00";
			e.Layout.Bands[0].Columns["descuento"].Header.Caption = "Descuento";
			e.Layout.Bands[0].Columns["descuento"].Header.VisiblePosition = 7;
			e.Layout.Bands[0].Columns["descuento"].Format = "#,##0.00";
			e.Layout.Bands[0].Columns["total"].Header.Caption = "Total";
			e.Layout.Bands[0].Columns["total"].Header.VisiblePosition = 8;
			e.Layout.Bands[0].Columns["total"].TabStop = false;
			e.Layout.Bands[0].Columns["total"].Format = "#,##0.00";
			e.Layout.Bands[0].Columns["tipotransaccion"].Header.Caption = "Tipo";
			e.Layout.Bands[0].Columns["tipotransaccion"].Header.VisiblePosition = 9;
			e.Layout.Bands[0].Columns["tipotransaccion"].Hidden = true;
			e.Layout.Bands[0].Columns["tipotransaccion"].TabStop = false ;
			
			e.Layout.AutoFitColumns = true;
		}

		/// <summary>
		/// The query is built on every key press but runs only on Enter. ExecuteScalar returns the
		/// first column of the first joined row whose header references the typed number and whose
		/// detail type is not 'N'. With no row, Convert.ToString gives an empty string, meaning no
		/// other change/return depends on this one.
		/// </summary>
		private void txtNumeroDocumentoRef_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			string sSQL = " SELECT * from cambiosdevoluciones c, cambiosdevolucionesdetalle d where c.numerodocumento = d.numerodocumento" +
				" and c.numerodocumentoref = :numerodocumentoref and d.tipotransaccion <> 'N' and c.sucursal = d.sucursal;";
			string sNumeroDoc = "";
			
			Devart.Data.PostgreSql.PgSqlCommand pscCommand = new Devart.Data.PostgreSql.PgSqlCommand(sSQL, pscConnection);
			pscCommand.Parameters.Add("numerodocumentoref", Devart.Data.PostgreSql.PgSqlType.VarChar).Value = txtNumeroDocumentoRef.Text;
			
				if(e.KeyCode == System.Windows.Forms.Keys.Enter)
				{
					sNumeroDoc = Convert.ToString(pscCommand.ExecuteScalar());
					
						if (sNumeroDoc=="")
						{
							// A recorded commission blocks voiding only when its amount is
							// non-zero and its date differs from 01/01/1800.
							if (RecuperarRegistroComision() && comis != 0 && fecha != new DateTime(1800, 1, 1))
							{
								// When a commission blocks the void, the form is reset through
								// cmdCancelar_Click and the number box is refocused with its text
								// selected for a new entry.
								MessageBox.Show("Este numero de Cambio/Devolución tiene una comision, debe anular la comision primero");							
								this.cmdAnular.Enabled = false;
								this.cmdCancelar_Click(sender , e);
								this.txtNumeroDocumentoRef.Focus();
								this.txtNumeroDocumentoRef.SelectAll();
							}
							else if(cdCambioDevolucion.RecuperarRegistro(txtNumeroDocumentoRef.Text, sSucursal.NumSucursal))
							{
								
								// Runs only after the record loaded for this branch. The function
								// returns a '*'-separated string, and its second piece is used as
								// the invoice number that supplies the customer data; a result
								// with no '*' makes the [1] index throw IndexOutOfRangeException.
								string sSQLNumeroFactura = "select * from funciones.nombre_cliente_sp(:numerodocumento, :sucursal)";
								char[] cSeparadores = "*".ToCharArray();
								Devart.Data.PostgreSql.PgSqlCommand pscCommandNumeroFactura = new Devart.Data.PostgreSql.PgSqlCommand(sSQLNumeroFactura, pscConnection);
								pscCommandNumeroFactura.Parameters.Add("numerodocumento", Devart.Data.PostgreSql.PgSqlType.VarChar).Value = txtNumeroDocumentoRef.Text;
								pscCommandNumeroFactura.Parameters.Add("sucursal", Devart.Data.PostgreSql.PgSqlType.Char).Value = sSucursal.NumSucursal;
								
								string sNumeroFactura =  Convert.ToString(pscCommandNumeroFactura.ExecuteScalar()).Split(cSeparadores)[1];

								this.fFactura.RecuperarRegistro(sNumeroFactura, sSucursal.NumSucursal);

								// Header fields come from the change/return record and customer
								// fields from the invoice. Setting txtSubTotal raises its handler;
								// when txtDescuento's value then changes, its handler overwrites
								// the stored tax and total just written with values recomputed
								// from dISV.
								this.txtFechaEmision.Value					= this.cdCambioDevolucion.FechaEmision;
								this.txtCodigoCliente.Text					= fFactura.Cliente.CodigoCliente;
								this.txtCuentaCredito.Text					= fFactura.CuentaCredito.CuentaCredito;
								this.txtNombreCliente.Text 					= fFactura.NombreCliente;
								this.txtSubTotal.Text						= this.cdCambioDevolucion.SubTotal.ToString();
								this.txtImpuesto.Text						= this.cdCambioDevolucion.Impuesto.ToString();
								this.txtTotal.Text							= this.cdCambioDevolucion.Total.ToString();
								this.txtDescuento.Text						= this.cdCambioDevolucion.Descuento.ToString();
                            
								// Both grids bind to tables from the same Detalle collection,
								// argument 1 for the return grid and 2 for the change grid. Every
								// column is then made read-only so the loaded document cannot be
								// edited in the grids.
								this.cddcDetalle = this.cdCambioDevolucion.Detalle;
								this.grdDetalleDevolucion.DataSource = this.cddcDetalle.GetTable(1);
							
								foreach(System.Data.DataColumn dccColumna in ((System.Data.DataTable)this.grdDetalleDevolucion.DataSource).Columns)
								{
									dccColumna.ReadOnly = true;
								}

								this.cddcDetalle = this.cdCambioDevolucion.Detalle;
								this.grdDetalleCambio.DataSource = this.cddcDetalle.GetTable(2);
							
								foreach(System.Data.DataColumn dccColumna in ((System.Data.DataTable)this.grdDetalleCambio.DataSource).Columns)
								{
									dccColumna.ReadOnly = true;
								}

							
								// Only a successful load enables voiding and cancel. It also locks
								// the number box until cmdCancelar_Click reopens it, so the box
								// keeps the loaded number.
								cmdAnular.Enabled		= true;
								cmdCancelar.Enabled		= true;
							
								cmdAnular.Focus();
							

								txtNumeroDocumentoRef.Enabled = false;
							
							}
							else
							{
								MessageBox.Show("Error: El número de factura ingresado no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							return;
						}
						else
						{
							// A non-empty value names a change/return that references this one,
							// and the lookup stops without loading anything.
							AlertasSistema.Error("Este numero de Cambio/Devolucion "+ sNumeroDoc + " depende de él");
							return;
						}
				}

		}

		/// <summary>
		/// Order matters. The accounting check runs before confirmation and throws if the document
		/// row cannot be found, and authorization is checked only after the user confirms.
		/// </summary>
		private void cmdAnular_Click(object sender, System.EventArgs e)
		{
			
			if (bCDProcesadaContablemente(cdCambioDevolucion.NumeroDocumento, this.sSucursal.NumSucursal))
			{
				MessageBox.Show("La CD no." + cdCambioDevolucion.NumeroDocumento + " fue procesado por Contabilidad.\nY no puede ser anulado!!!\nPara mayor informacion, Contacte el depto de Contabilidad.", "GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if(MessageBox.Show("¿Está seguro que desea anular el  Cambio/Devolucion No. " + cdCambioDevolucion.NumeroDocumento + "?", "Anulación de Cambio/Devolucion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				if (!this.UserActual.TieneAutorizacionEnEsteNivel(this.UserActual.CodigoEmpleado.Trim(), 15, this.sSucursal.NumSucursal))
				{
					MessageBox.Show("¡Usted no tiene autorización para Anular Cambios/Devoluciones!\nNivel de Autorización #15 Gerencia.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// The database function does the voiding and returns an integer; 0 is reported as
				// not voided and any other value as voided. The number is read from the locked
				// document box, which still holds the loaded number.
				Devart.Data.PostgreSql.PgSqlCommand pscCommand = new Devart.Data.PostgreSql.PgSqlCommand("SELECT * FROM public.anular_cambio_devolucion(:cnumerodocumento, :csucursal);", pscConnection);
				pscCommand.Parameters.Add("cnumerodocumento", Devart.Data.PostgreSql.PgSqlType.Char).Value = this.txtNumeroDocumentoRef.Text;
				pscCommand.Parameters.Add("csucursal", Devart.Data.PostgreSql.PgSqlType.Char).Value = this.sSucursal.NumSucursal;

				try
				{
					if(Convert.ToInt32(pscCommand.ExecuteScalar()) == 0)
					{
						MessageBox.Show("Cambio Devolución No Fue Anulado");
					}
					else
					{
						MessageBox.Show("Cambio Devolución Fue Anulado");
					}
				}
				catch(System.Data.ConstraintException)
				{
				}

				// Reached after success, after a reported failure, or after a swallowed
				// ConstraintException; any other exception skips the reset.
				this.cmdCancelar_Click(sender, e);
			}

		}

		/// <summary>
		/// Reads the procesadocontablemente flag of the change/return with this number and branch.
		/// ExecuteScalar is null only when no row matches, which raises an exception; otherwise the
		/// query runs a second time and that value is converted to bool.
		/// </summary>
		private bool bCDProcesadaContablemente(string factura, string sucursal)
		{
			Devart.Data.PostgreSql.PgSqlCommand CommandoSQLCambioDev = new Devart.Data.PostgreSql.PgSqlCommand("select f.procesadocontablemente " +
				" from public.cambiosdevoluciones f where numerodocumento = :numerofactura and sucursal = :sucursal", this.pscConnection);
			CommandoSQLCambioDev.Parameters.Add("numerofactura", Devart.Data.PostgreSql.PgSqlType.VarChar).Value = factura;
			CommandoSQLCambioDev.Parameters.Add("sucursal", Devart.Data.PostgreSql.PgSqlType.VarChar).Value = sucursal;

			if(CommandoSQLCambioDev.ExecuteScalar() == null)
				throw new System.Exception("No se encontro el cambio deovlucion!!!");
			else
				return Convert.ToBoolean(CommandoSQLCambioDev.ExecuteScalar());
		}

		/// <summary>
		/// Returns the form to its empty state. It clears the fields, sets the date from Tools.Now
		/// on the connection, replaces the record and detail with fresh empty objects, binds each
		/// grid to its own empty table and disables voiding until the next successful lookup.
		/// </summary>
		private void cmdCancelar_Click(object sender, System.EventArgs e)
		{
			this.txtNumeroDocumentoRef.Text	= "";
			this.txtFechaEmision.Value		= Galnelin.Core.Tools.Now(this.pscConnection);
			this.txtCodigoCliente.Text		= "";
			this.txtCuentaCredito.Text		= "";
			this.txtNombreCliente.Text		= "";
			this.cdCambioDevolucion			= new CambioDevolucion(pscConnection);
			this.cddcDetalle				= new CambioDevolucionDetalleCollection(ref this.pscConnection);
			this.grdDetalleDevolucion.DataSource			= this.cddcDetalle.GetTable();
			this.grdDetalleCambio.DataSource				= this.cddcDetalle.GetTable();
			this.cmdAnular.Enabled			= false;
			this.cmdCancelar.Enabled		= false;
			this.txtNumeroDocumentoRef.Enabled	= true;
			this.txtNumeroDocumentoRef.Focus();
		}

		private void cmdCerrar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Voiding and cancel start disabled, the same state that cmdCancelar_Click restores.
		/// </summary>
		private void frmAnulacionCambioDevolucion_Load(object sender, System.EventArgs e)
		{
			this.cmdAnular.Enabled		= false;
			this.cmdCancelar.Enabled	= false;
		}

		/// <summary>
		/// Tax is (subtotal − discount) × dISV rounded to two places, and the total adds it back:
		/// subtotal 100.00, discount 10.00 and dISV 0.15 give tax 13.50 and total 103.50. The texts
		/// are parsed with decimal.Parse under the current culture, so non-numeric text throws
		/// FormatException.
		/// </summary>
		private void txtSubTotal_ValueChanged(object sender, System.EventArgs e)
		{
			decimal dImpuesto				= decimal.Round(((decimal.Parse(this.txtSubTotal.Text) - decimal.Parse(this.txtDescuento.Text)) * this.dISV) , 2);
			this.txtImpuesto.Text			= dImpuesto.ToString();

			decimal dTotal					= decimal.Round(decimal.Parse(this.txtSubTotal.Text) - decimal.Parse(this.txtDescuento.Text) + decimal.Parse(this.txtImpuesto.Text) , 2);
			this.txtTotal.Text				= dTotal.ToString();
		}

		/// <summary>
		/// A discount change reuses the subtotal handler so that tax and total follow either field.
		/// </summary>
		private void txtDescuento_ValueChanged(object sender, System.EventArgs e)
		{
			this.txtSubTotal_ValueChanged(sender, e);
		}

		private void groupBox4_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// KeyPreview lets the form see these keys before the focused control does. F9 and F8 act
		/// only while their buttons are enabled, and F12 closes the form at any time.
		/// </summary>
		private void frmAnulacionCambioDevolucion_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F9)
			{
				if(this.cmdAnular.Enabled)
				{
					this.cmdAnular_Click(sender, e);
				}
			}
			else if(e.KeyCode == Keys.F8)
			{
				if(this.cmdCancelar.Enabled)
				{
					this.cmdCancelar_Click(sender, e);
				}
			}
			else if(e.KeyCode == Keys.F12)
			{
				this.cmdCerrar_Click(sender, e);
			}
		}

		/// <summary>
		/// Looks up a commission row keyed by "CD" plus the typed number, so 123 becomes CD123. On
		/// a match it stores the fourth column in fecha and the fifth in comis and returns true;
		/// with no row it returns false and leaves both fields unchanged. A PgSqlException is
		/// written to the console and treated as no commission.
		/// </summary>
		private bool RecuperarRegistroComision()
		{
			Devart.Data.PostgreSql.PgSqlCommand pscCommand = new Devart.Data.PostgreSql.PgSqlCommand("select * from comisionmecanicos where numerofactura = :numerofactura", this.pscConnection);

			pscCommand.Parameters.Add("numerofactura", Devart.Data.PostgreSql.PgSqlType.VarChar).Value = "CD" + txtNumeroDocumentoRef.Text;

			try
			{
				// The reader needs an open connection, so the connection is opened here if it is
				// in any other state.
				if(this.pscConnection.State != System.Data.ConnectionState.Open)
				{
					this.pscConnection.Open();
				}
				Devart.Data.PostgreSql.PgSqlDataReader pscDataReader	= pscCommand.ExecuteReader();
				
				
				if(pscDataReader.Read())
				{
					
					fecha = pscDataReader.GetDateTime(3);
					comis = pscDataReader.GetDecimal(4);
					pscDataReader.Close();
					return true;
				}
				else
				{
					pscDataReader.Close();
					return false;
				}
			}
			catch(Devart.Data.PostgreSql.PgSqlException e)
			{
				Console.WriteLine(e.Message);
				return false;
			}
		}
	}
}
