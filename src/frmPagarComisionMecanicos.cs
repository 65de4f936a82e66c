/*
 * Marks a mechanic's commission as paid, looking it up by invoice number. When the invoice field
 * is validated, the commission is loaded into a ComisionMecanico object; unpaid records fill the
 * read-only fields and enable saving, while paid or missing ones are rejected. On save, the user's
 * edits are copied onto that same object. The invoice's customer balance is then checked, and the
 * record is written inside a database transaction. The connection comes either from a pool the
 * form opens and later returns, or from the caller, who keeps ownership of it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Security.Policy;
using System.Text;
using System.Windows.Forms;
using System.Xml.Schema;
using Galnelin.Core;
using Devart.Data.PostgreSql;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Galnelin.Bodega
{
	public class frmPagarComisionMecanicos : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private System.Windows.Forms.GroupBox groupBox2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private System.Windows.Forms.ImageList ilImages;
		private Infragistics.Win.Misc.UltraButton cmdNuevo;
		private Infragistics.Win.Misc.UltraButton cmdGuardar;
		private Infragistics.Win.Misc.UltraButton cmdCerrar;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNumeroFactura;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCodigoMecanico;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombreMecanico;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNumeroDocumento;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaEmision;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPagado;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cbxFechaPago;
		/// <summary>
		/// Branch code passed as the sucursal parameter to both movimientosclientes queries.
		/// </summary>
		private string sSucursal;
		/// <summary>
		/// Set by RecuperarCuentaCredito; stays null when the invoice has no customer movement
		/// rows.
		/// </summary>
		private string CuentaCredito;
		/// <summary>
		/// Holds the record loaded by txtNumeroFactura_Leave; cmdGuardar_Click saves this same
		/// instance, so a successful lookup must come first.
		/// </summary>
		private Galnelin.Core.ComisionMecanico cmMecanico;
		private Devart.Data.PostgreSql.PgSqlConnection pscConnection;
		private Galnelin.Core.Mecanico mMecanico;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtComision;
		private ConnectionPool cpPool;
		/// <summary>
		/// True only when this form opened the connection from the pool, so Dispose returns only
		/// connections it owns.
		/// </summary>
		private bool usaPool=false;

		/// <summary>
		/// Opens its own pooled connection, which both business objects receive by reference.
		/// </summary>
		public frmPagarComisionMecanicos(string sConnectionString, string pSucursal)
		{
			this.InitializeComponent();
			this.sSucursal = pSucursal;
			cpPool = ConnectionPool.InstanceOf(sConnectionString);
			pscConnection = cpPool.Open();
			usaPool = true;
			cmMecanico = new ComisionMecanico(ref pscConnection);
			this.mMecanico = new Galnelin.Core.Mecanico(ref pscConnection);
			// Saving stays disabled until a lookup succeeds.
			this.cmdGuardar.Enabled = false;
		}

		/// <summary>
		/// Uses the caller's connection; usaPool stays false, so Dispose leaves it open.
		/// </summary>
		public frmPagarComisionMecanicos(PgSqlConnection pConnection, string pSucursal)
		{
			this.InitializeComponent();
			pscConnection = pConnection;
			this.sSucursal = pSucursal;
			cmMecanico = new ComisionMecanico(ref pscConnection);
			this.mMecanico = new Galnelin.Core.Mecanico(ref pscConnection);
			this.cmdGuardar.Enabled = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The pooled connection goes back to the pool before the base class disposes the
			// controls.
			if (usaPool)
			{
				cpPool.Close(pscConnection);
				pscConnection = null;
			}

			if (disposing)
			{
			    components?.Dispose();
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
		    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmPagarComisionMecanicos));
		    Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
		    Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
		    this.groupBox1 = new System.Windows.Forms.GroupBox();
		    this.cmdNuevo = new Infragistics.Win.Misc.UltraButton();
		    this.ilImages = new System.Windows.Forms.ImageList(this.components);
		    this.cmdGuardar = new Infragistics.Win.Misc.UltraButton();
		    this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
		    this.groupBox2 = new System.Windows.Forms.GroupBox();
		    this.cbxFechaPago = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
		    this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
		    this.chkPagado = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
		    this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
		    this.txtFechaEmision = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
		    this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
		    this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
		    this.txtNumeroDocumento = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
		    this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
		    this.txtNombreMecanico = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
		    this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
		    this.txtCodigoMecanico = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
		    this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
		    this.txtNumeroFactura = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
		    this.txtComision = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
		    this.groupBox1.SuspendLayout();
		    this.groupBox2.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.cbxFechaPago)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.txtFechaEmision)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.txtNumeroDocumento)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.txtNombreMecanico)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.txtCodigoMecanico)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.txtNumeroFactura)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.txtComision)).BeginInit();
		    this.SuspendLayout();
		    // 
		    // groupBox1
		    // 
		    this.groupBox1.Controls.Add(this.txtComision);
		    this.groupBox1.Controls.Add(this.cmdNuevo);
		    this.groupBox1.Controls.Add(this.cmdGuardar);
		    this.groupBox1.Controls.Add(this.cmdCerrar);
		    this.groupBox1.Controls.Add(this.groupBox2);
		    this.groupBox1.Controls.Add(this.ultraLabel6);
		    this.groupBox1.Controls.Add(this.txtFechaEmision);
		    this.groupBox1.Controls.Add(this.ultraLabel5);
		    this.groupBox1.Controls.Add(this.ultraLabel4);
		    this.groupBox1.Controls.Add(this.txtNumeroDocumento);
		    this.groupBox1.Controls.Add(this.ultraLabel3);
		    this.groupBox1.Controls.Add(this.txtNombreMecanico);
		    this.groupBox1.Controls.Add(this.ultraLabel2);
		    this.groupBox1.Controls.Add(this.txtCodigoMecanico);
		    this.groupBox1.Controls.Add(this.ultraLabel1);
		    this.groupBox1.Controls.Add(this.txtNumeroFactura);
		    this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.groupBox1.Location = new System.Drawing.Point(0, 0);
		    this.groupBox1.Name = "groupBox1";
		    this.groupBox1.Size = new System.Drawing.Size(556, 278);
		    this.groupBox1.TabIndex = 0;
		    this.groupBox1.TabStop = false;
		    this.groupBox1.Text = "Pagar Comisiones de Mecanicos";
		    // 
		    // cmdNuevo
		    // 
		    appearance1.Image = 7;
		    appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
		    appearance1.ImageVAlign = Infragistics.Win.VAlign.Top;
		    this.cmdNuevo.Appearance = appearance1;
		    this.cmdNuevo.Cursor = System.Windows.Forms.Cursors.Hand;
		    this.cmdNuevo.ImageList = this.ilImages;
		    this.cmdNuevo.Location = new System.Drawing.Point(264, 232);
		    this.cmdNuevo.Name = "cmdNuevo";
		    this.cmdNuevo.Size = new System.Drawing.Size(92, 40);
		    this.cmdNuevo.TabIndex = 14;
		    this.cmdNuevo.Text = "Nuevo (F10)";
		    this.cmdNuevo.Click += new System.EventHandler(this.cmdNuevo_Click);
		    // 
		    // ilImages
		    // 
		    this.ilImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		    this.ilImages.ImageSize = new System.Drawing.Size(16, 16);
		    this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
		    this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
		    // 
		    // cmdGuardar
		    // 
		    appearance2.Image = 9;
		    appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
		    appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
		    this.cmdGuardar.Appearance = appearance2;
		    this.cmdGuardar.Cursor = System.Windows.Forms.Cursors.Hand;
		    this.cmdGuardar.ImageList = this.ilImages;
		    this.cmdGuardar.ImageTransparentColor = System.Drawing.Color.Red;
		    this.cmdGuardar.Location = new System.Drawing.Point(360, 232);
		    this.cmdGuardar.Name = "cmdGuardar";
		    this.cmdGuardar.Size = new System.Drawing.Size(92, 40);
		    this.cmdGuardar.TabIndex = 15;
		    this.cmdGuardar.Text = "Guardar (F9)";
		    this.cmdGuardar.Click += new System.EventHandler(this.cmdGuardar_Click);
		    // 
		    // cmdCerrar
		    // 
		    appearance3.Cursor = System.Windows.Forms.Cursors.Hand;
		    appearance3.Image = 6;
		    appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
		    appearance3.ImageVAlign = Infragistics.Win.VAlign.Top;
		    this.cmdCerrar.Appearance = appearance3;
		    this.cmdCerrar.ImageList = this.ilImages;
		    this.cmdCerrar.Location = new System.Drawing.Point(456, 232);
		    this.cmdCerrar.Name = "cmdCerrar";
		    this.cmdCerrar.Size = new System.Drawing.Size(88, 40);
		    this.cmdCerrar.TabIndex = 16;
		    this.cmdCerrar.Text = "Cerrar (F12)";
		    this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
		    // 
		    // groupBox2
		    // 
		    this.groupBox2.Controls.Add(this.cbxFechaPago);
		    this.groupBox2.Controls.Add(this.ultraLabel7);
		    this.groupBox2.Controls.Add(this.chkPagado);
		    this.groupBox2.Location = new System.Drawing.Point(4, 180);
		    this.groupBox2.Name = "groupBox2";
		    this.groupBox2.Size = new System.Drawing.Size(544, 48);
		    this.groupBox2.TabIndex = 13;
		    this.groupBox2.TabStop = false;
		    // 
		    // cbxFechaPago
		    // 
		    this.cbxFechaPago.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
		    this.cbxFechaPago.FormatProvider = new System.Globalization.CultureInfo("es-HN");
		    this.cbxFechaPago.FormatString = "dd/MM/yyyy";
		    this.cbxFechaPago.Location = new System.Drawing.Point(204, 19);
		    this.cbxFechaPago.MaskInput = "dd/mm/yyyy";
		    this.cbxFechaPago.Name = "cbxFechaPago";
		    this.cbxFechaPago.Size = new System.Drawing.Size(132, 22);
		    this.cbxFechaPago.TabIndex = 14;
		    this.cbxFechaPago.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxFechaPago_KeyDown);
		    this.cbxFechaPago.Enter += new System.EventHandler(this.cbxFechaPago_Enter);
		    // 
		    // ultraLabel7
		    // 
		    this.ultraLabel7.Location = new System.Drawing.Point(128, 22);
		    this.ultraLabel7.Name = "ultraLabel7";
		    this.ultraLabel7.Size = new System.Drawing.Size(72, 16);
		    this.ultraLabel7.TabIndex = 13;
		    this.ultraLabel7.Text = "Pagado en:";
		    // 
		    // chkPagado
		    // 
		    this.chkPagado.Location = new System.Drawing.Point(8, 20);
		    this.chkPagado.Name = "chkPagado";
		    this.chkPagado.Size = new System.Drawing.Size(80, 20);
		    this.chkPagado.TabIndex = 12;
		    this.chkPagado.Text = "Pagado";
		    this.chkPagado.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkPagado_KeyDown);
		    // 
		    // ultraLabel6
		    // 
		    appearance4.FontData.SizeInPoints = 9F;
		    this.ultraLabel6.Appearance = appearance4;
		    this.ultraLabel6.Location = new System.Drawing.Point(8, 145);
		    this.ultraLabel6.Name = "ultraLabel6";
		    this.ultraLabel6.Size = new System.Drawing.Size(80, 28);
		    this.ultraLabel6.TabIndex = 10;
		    this.ultraLabel6.Text = "Valor Cancelado:";
		    // 
		    // txtFechaEmision
		    // 
		    appearance5.ForeColorDisabled = System.Drawing.Color.Black;
		    this.txtFechaEmision.Appearance = appearance5;
		    this.txtFechaEmision.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
		    this.txtFechaEmision.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
		    this.txtFechaEmision.Enabled = false;
		    this.txtFechaEmision.FormatProvider = new System.Globalization.CultureInfo("es-HN");
		    this.txtFechaEmision.FormatString = "dd/MM/yyyy";
		    this.txtFechaEmision.Location = new System.Drawing.Point(92, 114);
		    this.txtFechaEmision.Name = "txtFechaEmision";
		    this.txtFechaEmision.ReadOnly = true;
		    this.txtFechaEmision.Size = new System.Drawing.Size(132, 22);
		    this.txtFechaEmision.TabIndex = 9;
		    // 
		    // ultraLabel5
		    // 
		    this.ultraLabel5.Location = new System.Drawing.Point(8, 112);
		    this.ultraLabel5.Name = "ultraLabel5";
		    this.ultraLabel5.Size = new System.Drawing.Size(80, 27);
		    this.ultraLabel5.TabIndex = 8;
		    this.ultraLabel5.Text = "Fecha Emisión:";
		    // 
		    // ultraLabel4
		    // 
		    this.ultraLabel4.Location = new System.Drawing.Point(8, 22);
		    this.ultraLabel4.Name = "ultraLabel4";
		    this.ultraLabel4.Size = new System.Drawing.Size(80, 26);
		    this.ultraLabel4.TabIndex = 7;
		    this.ultraLabel4.Text = "Numero Factura:";
		    // 
		    // txtNumeroDocumento
		    // 
		    appearance6.ForeColorDisabled = System.Drawing.Color.Black;
		    this.txtNumeroDocumento.Appearance = appearance6;
		    this.txtNumeroDocumento.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
		    this.txtNumeroDocumento.Enabled = false;
		    this.txtNumeroDocumento.Location = new System.Drawing.Point(92, 84);
		    this.txtNumeroDocumento.Name = "txtNumeroDocumento";
		    this.txtNumeroDocumento.ReadOnly = true;
		    this.txtNumeroDocumento.Size = new System.Drawing.Size(132, 22);
		    this.txtNumeroDocumento.TabIndex = 6;
		    // 
		    // ultraLabel3
		    // 
		    this.ultraLabel3.Location = new System.Drawing.Point(236, 52);
		    this.ultraLabel3.Name = "ultraLabel3";
		    this.ultraLabel3.Size = new System.Drawing.Size(80, 27);
		    this.ultraLabel3.TabIndex = 5;
		    this.ultraLabel3.Text = "Nombre Mecanico:";
		    // 
		    // txtNombreMecanico
		    // 
		    appearance7.ForeColorDisabled = System.Drawing.Color.Black;
		    this.txtNombreMecanico.Appearance = appearance7;
		    this.txtNombreMecanico.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
		    this.txtNombreMecanico.Enabled = false;
		    this.txtNombreMecanico.Location = new System.Drawing.Point(320, 54);
		    this.txtNombreMecanico.Name = "txtNombreMecanico";
		    this.txtNombreMecanico.ReadOnly = true;
		    this.txtNombreMecanico.Size = new System.Drawing.Size(224, 22);
		    this.txtNombreMecanico.TabIndex = 4;
		    // 
		    // ultraLabel2
		    // 
		    this.ultraLabel2.Location = new System.Drawing.Point(8, 52);
		    this.ultraLabel2.Name = "ultraLabel2";
		    this.ultraLabel2.Size = new System.Drawing.Size(80, 26);
		    this.ultraLabel2.TabIndex = 3;
		    this.ultraLabel2.Text = "Código Mecanico:";
		    // 
		    // txtCodigoMecanico
		    // 
		    appearance8.ForeColorDisabled = System.Drawing.Color.Black;
		    this.txtCodigoMecanico.Appearance = appearance8;
		    this.txtCodigoMecanico.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
		    this.txtCodigoMecanico.Enabled = false;
		    this.txtCodigoMecanico.Location = new System.Drawing.Point(92, 54);
		    this.txtCodigoMecanico.Name = "txtCodigoMecanico";
		    this.txtCodigoMecanico.ReadOnly = true;
		    this.txtCodigoMecanico.Size = new System.Drawing.Size(132, 22);
		    this.txtCodigoMecanico.TabIndex = 2;
		    // 
		    // ultraLabel1
		    // 
		    this.ultraLabel1.Location = new System.Drawing.Point(8, 82);
		    this.ultraLabel1.Name = "ultraLabel1";
		    this.ultraLabel1.Size = new System.Drawing.Size(80, 26);
		    this.ultraLabel1.TabIndex = 1;
		    this.ultraLabel1.Text = "Numero Documento:";
		    // 
		    // txtNumeroFactura
		    // 
		    appearance9.ForeColorDisabled = System.Drawing.Color.Black;
		    this.txtNumeroFactura.Appearance = appearance9;
		    this.txtNumeroFactura.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
		    this.txtNumeroFactura.Location = new System.Drawing.Point(92, 24);
		    this.txtNumeroFactura.Name = "txtNumeroFactura";
		    this.txtNumeroFactura.Size = new System.Drawing.Size(132, 22);
		    this.txtNumeroFactura.TabIndex = 0;
		    this.txtNumeroFactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroFactura_KeyDown);
		    this.txtNumeroFactura.Validated += new System.EventHandler(this.txtNumeroFactura_Leave);
		    // 
		    // txtComision
		    // 
		    this.txtComision.Location = new System.Drawing.Point(92, 148);
		    this.txtComision.Name = "txtComision";
		    this.txtComision.Size = new System.Drawing.Size(132, 22);
		    this.txtComision.TabIndex = 18;
		    this.txtComision.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtComision_KeyDown);
		    this.txtComision.Enter += new System.EventHandler(this.txtComision_Enter);
		    // 
		    // frmPagarComisionMecanicos
		    // 
		    this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
		    this.ClientSize = new System.Drawing.Size(556, 278);
		    this.Controls.Add(this.groupBox1);
		    this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.Name = "frmPagarComisionMecanicos";
		    this.Text = "Comisiones Mecanicos";
		    this.groupBox1.ResumeLayout(false);
		    this.groupBox2.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.cbxFechaPago)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.txtFechaEmision)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.txtNumeroDocumento)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.txtNombreMecanico)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.txtCodigoMecanico)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.txtNumeroFactura)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.txtComision)).EndInit();
		    this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Wired to Validated, not Leave, so it runs only after the field passes validation; an
		/// empty invoice number does nothing.
		/// </summary>
		private void txtNumeroFactura_Leave(object sender, System.EventArgs e)
		{
			if (this.txtNumeroFactura.Text != "")
			{
				if (cmMecanico.RecuperarRegistro(this.txtNumeroFactura.Text))
				{
					if (!cmMecanico.Pagado)
					{
						this.txtCodigoMecanico.Text = cmMecanico.CodigoMecanico;
						this.mMecanico.RecuperarRegistro(cmMecanico.CodigoMecanico);
						this.txtNumeroDocumento.Text = cmMecanico.NumeroDocumento;
						this.txtFechaEmision.Value = cmMecanico.Fecha;
						this.txtComision.Value = cmMecanico.Comision;
						this.txtNombreMecanico.Text = mMecanico.Nombre;
						// Locks the invoice number so the record being saved matches the one
						// shown; cmdNuevo_Click unlocks it.
						this.txtNumeroFactura.Enabled = false;
						this.cmdGuardar.Enabled = true;
					}
					else
					{
						// Already-paid commissions are not loaded, and the cursor returns to the
						// invoice field for another number.
						AlertasSistema.Warning("El comprobante de comision de la factura #: " + this.txtNumeroFactura.Text + ", Ya fue cancelado.");
						this.txtNumeroFactura.SelectAll();
						this.txtNumeroFactura.Focus();
					}
				}
				else
				{
					AlertasSistema.Error("No se encuentra ninguna comision con el numero de factura ingresado.");
					this.txtNumeroFactura.SelectAll();
					this.txtNumeroFactura.Focus();
				}
			}
		}

		private void cmdCerrar_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void cmdNuevo_Click(object sender, System.EventArgs e)
		{
			// Resets every field to defaults and disables saving, forcing a fresh lookup before
			// the next save.
			this.txtNumeroFactura.Enabled = true;
			this.txtNumeroFactura.Text = "";
			this.txtNombreMecanico.Text = "";
			this.txtNumeroDocumento.Text = "";
			this.txtCodigoMecanico.Text = "";
			this.txtFechaEmision.Value = DateTime.Now;
			this.txtComision.Value = 0;
			this.chkPagado.Checked = false;
			this.cbxFechaPago.Value = DateTime.Now;
			this.cmdGuardar.Enabled = false;
			this.txtNumeroFactura.Focus();
		}

		/// <summary>
		/// Paid flag, payment date and amount come from the form and overwrite the loaded values;
		/// the cast needs cbxFechaPago to hold a DateTime.
		/// </summary>
		private void cmdGuardar_Click(object sender, System.EventArgs e)
		{
			this.cmMecanico.ModificarRegistro();
			this.cmMecanico.Pagado = this.chkPagado.Checked;
			this.cmMecanico.FechaPagado=(DateTime)this.cbxFechaPago.Value;
			this.cmMecanico.Comision = Convert.ToDecimal(this.txtComision.Value);
			// Refreshes CuentaCredito for the current invoice before the balance query below uses
			// it.
			RecuperarCuentaCredito();
			
			PgSqlCommand pscBuscarMovimientos=new PgSqlCommand("select sum(cargo - credito) from movimientosclientes where sucursal = :sucursal and numerodocumentoref = :numerodocumentoref and cuentacredito = :cuentacredito;", pscConnection);
			pscBuscarMovimientos.Parameters.Add("sucursal", PgSqlType.Char).Value = sSucursal;
			pscBuscarMovimientos.Parameters.Add("numerodocumentoref", PgSqlType.Char).Value = this.txtNumeroFactura.Text;
			pscBuscarMovimientos.Parameters.Add("cuentacredito", PgSqlType.Char).Value = CuentaCredito;
			// A null CuentaCredito means the invoice has no customer movements (not a credit
			// sale), so the balance counts as zero and saving proceeds. The sum of cargo minus
			// credito is the outstanding balance; any nonzero result, e.g. 500 charged and 300
			// credited giving 200, blocks the save; the balance is compared exactly.
			decimal Pagado= CuentaCredito == null ? 0 : Convert.ToDecimal(pscBuscarMovimientos.ExecuteScalar());
			if (Pagado == 0)
			{
				// The transaction covers only SalvarBaseDatos. Success commits both the database
				// transaction and the object; failure rolls back both and shows the object's
				// Message.
				PgSqlTransaction pscTransaction=pscConnection.BeginTransaction();
				if (cmMecanico.SalvarBaseDatos())
				{
					pscTransaction.Commit();
					cmMecanico.Commit();
					AlertasSistema.Exclamation("Se ha guardado la comision con exito.");
					// Clears the form for the next invoice after a successful save.
					cmdNuevo_Click(sender, e);
				}
				else
				{
					pscTransaction.Rollback();
					cmMecanico.Rollback();
					AlertasSistema.Error("No se pudo guardar la comision: " + cmMecanico.Message);
				}
			}
			else
			{
				AlertasSistema.Error("El numero de factura es una factura al crédito que no se ha ternimado de pagar");
			}
		}

		private void txtNumeroFactura_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter moves focus in this order: invoice, commission, paid checkbox, payment date,
			// save button.
			if (e.KeyCode == Keys.Return)
				this.txtComision.Focus();
		}

		private void chkPagado_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				this.cbxFechaPago.Focus();

		}

		private void cbxFechaPago_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				this.cmdGuardar.Focus();
		}

		private void txtComision_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				this.chkPagado.Focus();
		}

		private void txtComision_Enter(object sender, System.EventArgs e)
		{
			// Selecting the whole value lets typing replace the amount instead of appending to it.
			this.txtComision.SelectAll();
		}

		private void cbxFechaPago_Enter(object sender, EventArgs e)
		{
			this.cbxFechaPago.SelectAll();
		}

		private void RecuperarCuentaCredito()
		{
			// Cleared first so an account found for a previous invoice cannot carry over when this
			// invoice has no movements.
			CuentaCredito = null;
			PgSqlCommand pscBuscarCuentasCredito=new PgSqlCommand("select cuentacredito from movimientosclientes where sucursal = :sucursal and numerodocumentoref = :numerodocumentoref;", pscConnection);
			pscBuscarCuentasCredito.Parameters.Add("sucursal", PgSqlType.Char).Value = this.sSucursal;
			pscBuscarCuentasCredito.Parameters.Add("numerodocumentoref", PgSqlType.Char).Value = this.txtNumeroFactura.Text;
			try
			{
				// Reopens the connection if it is not open, before the query runs.
				if (pscConnection.State != ConnectionState.Open)
					pscConnection.Open();
				PgSqlDataReader pgReader = pscBuscarCuentasCredito.ExecuteReader();
				// Only the first returned row is read; with no ORDER BY, which account is chosen
				// when several rows match depends on the database.
				if (pgReader.Read())
				{
					CuentaCredito = pgReader.GetString(0);
					pgReader.Close();
				}
				else
				{
					pgReader.Close();
				}
			}
			catch (Exception ex)
			{
				// Any failure is rethrown as GalnelinException carrying only the original message.
				throw new GalnelinException(ex.Message);
			}
		}
	}
}
