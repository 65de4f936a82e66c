/*
 * A WinForms user control that gathers the invoice options: tax-exemption document, credit days,
 * seller code, mechanic or expert customer, customer identification and observations. The host
 * form must set Connection, Sucursal and User before the validation handlers run, because seller,
 * mechanic, expert and permission checks read the shared pscConnection, soSucursal and sUser
 * fields. Enter on each field moves focus to the next one. F4 raises Chain, and Enter in the
 * observations box raises LastControl so the host can move on. Before saving, the host reads the
 * values through the properties and calls IsOk; Clear resets the control for the next document.
 */
using Infragistics.Win.UltraWinEditors;
using Galnelin.Core;
using Core.Clases;
using Core.Clases.CajaDialogo;
using Core.Clases.Lealtad;
using Core.Lealtad.Clases;
using Devart.Data.PostgreSql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NewGalnelinLibrary.Libreria;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
	/// <summary>
	/// Holds no invoice data of its own beyond these editors; every value property below reads or
	/// writes a control directly, so a value is only as current as the editor's Text or Value.
	/// </summary>
	public class cOpcionesFactura : UserControl
	{

		public UltraCheckEditor chkExento;

		public UltraTextEditor txtExento;

		public Infragistics.Win.Misc.UltraLabel ultraLabel1;

		public Infragistics.Win.Misc.UltraLabel ultraLabel2;

		public Infragistics.Win.Misc.UltraLabel ultraLabel3;

		private Infragistics.Win.Misc.UltraLabel ultraLabel4;

		public UltraTextEditor txtObservaciones;

		public UltraNumericEditor txtDias;

		public UltraTextEditor txtCodigoVendedor;

		private Panel pTop;

		private Panel pFill;

		public UltraTextEditor txtCodigoMecanico;

		private Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion dsCotizacion1;

		private System.ComponentModel.Container components;

		public cDetalleFactura cdFactura = new cDetalleFactura();

		private PgSqlConnection pscConnection;

		private Sucursal soSucursal;

		private string sUser;

		private Galnelin.Core.Tools.TipoFacturacion tTipoFacturacion;

		private Galnelin.Core.Tools.TiposFactura tFactura;

		private Galnelin.Core.Tools.TiposPago tPago;

		private bool esCredito;

		/// <summary>
		/// Client credit terms that txtDias_Validated checks the entered days against; Clear
		/// replaces it with a fresh instance unless the document comes from a work order.
		/// </summary>
		public Galnelin.Core.ClienteCredito ccClienteCredito;
		
		private string CuentaCredito;

		public UltraTextEditor txtClienteExpertoID;

		public UltraTextEditor txtNombreClienteExperto;

		private Infragistics.Win.Misc.UltraButton frmFacturacion_Nuevo;

		public Infragistics.Win.UltraWinEditors.UltraOptionSet opcionGenerarComision;

		private Infragistics.Win.Misc.UltraButton cmdEditDiasCredito;

		public UltraTextEditor rtnCliente;

		public Infragistics.Win.Misc.UltraLabel ultraLabel5;

		public UltraComboEditor cmbIdentificacion;

		private Label lblExento;

		/// <summary>
		/// When true, Clear keeps ccClienteCredito and the credit days, so a work-order document
		/// keeps its credit terms across a reset.
		/// </summary>
		private bool bEsOrdenTrabajo;

		private Label lblTipo;

        public Galnelin.Core.Users_Login.UsersLogin UserActual;

        private readonly int iMaxDias = 30;

		public cOpcionesFactura()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Raised when Enter is pressed in the observations box, the last field of the keyboard
		/// chain.
		/// </summary>
		public event cHeaderFactura.LastControlHandler LastControl;

		/// <summary>
		/// Raised by OnF4 when F4 is pressed in most editors of this control.
		/// </summary>
		public event cHeaderFactura.ChainHandler Chain;

		/// <summary>
		/// Raised after every change of the exemption checkbox, so the host can recompute taxes.
		/// </summary>
		public event cOpcionesFactura.ExentoImpuestoChangedHandler ExentoImpuestoChanged;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: pTop is docked at the top and holds the exemption, days, seller and
		/// expert editors, and pFill fills the rest. The days editor starts read-only with a range
		/// of 0 to 999, the exemption box starts disabled, and the commission toggle and mechanic
		/// code start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			this.pTop = new Panel();
			this.lblTipo = new Label();
			this.lblExento = new Label();
			this.cmdEditDiasCredito = new Infragistics.Win.Misc.UltraButton();
			this.txtNombreClienteExperto = new UltraTextEditor();
			this.txtClienteExpertoID = new UltraTextEditor();
			this.txtCodigoVendedor = new UltraTextEditor();
			this.txtDias = new UltraNumericEditor();
			this.txtExento = new UltraTextEditor();
			this.chkExento = new UltraCheckEditor();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.txtCodigoMecanico = new UltraTextEditor();
			this.pFill = new Panel();
			this.cmbIdentificacion = new UltraComboEditor();
			this.rtnCliente = new UltraTextEditor();
			this.txtObservaciones = new UltraTextEditor();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this.opcionGenerarComision = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.frmFacturacion_Nuevo = new Infragistics.Win.Misc.UltraButton();
			this.dsCotizacion1 = new Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion();
			this.pTop.SuspendLayout();
			this.txtNombreClienteExperto.BeginInit();
			this.txtClienteExpertoID.BeginInit();
			this.txtCodigoVendedor.BeginInit();
			this.txtDias.BeginInit();
			this.txtExento.BeginInit();
			this.chkExento.BeginInit();
			this.txtCodigoMecanico.BeginInit();
			this.pFill.SuspendLayout();
			this.cmbIdentificacion.BeginInit();
			this.rtnCliente.BeginInit();
			this.txtObservaciones.BeginInit();
			this.opcionGenerarComision.BeginInit();
			this.dsCotizacion1.BeginInit();
			base.SuspendLayout();
			this.pTop.Controls.Add(this.lblTipo);
			this.pTop.Controls.Add(this.lblExento);
			this.pTop.Controls.Add(this.cmdEditDiasCredito);
			this.pTop.Controls.Add(this.txtNombreClienteExperto);
			this.pTop.Controls.Add(this.txtClienteExpertoID);
			this.pTop.Controls.Add(this.txtCodigoVendedor);
			this.pTop.Controls.Add(this.txtDias);
			this.pTop.Controls.Add(this.txtExento);
			this.pTop.Controls.Add(this.chkExento);
			this.pTop.Controls.Add(this.ultraLabel1);
			this.pTop.Controls.Add(this.ultraLabel2);
			this.pTop.Controls.Add(this.ultraLabel3);
			this.pTop.Dock = DockStyle.Top;
			this.pTop.Location = new System.Drawing.Point(0, 0);
			this.pTop.Name = "pTop";
			this.pTop.Size = new Size(799, 37);
			this.pTop.TabIndex = 0;
			this.pTop.Paint += new PaintEventHandler(this.pTop_Paint);
			this.lblTipo.AutoSize = true;
			this.lblTipo.Location = new System.Drawing.Point(3, 20);
			this.lblTipo.Name = "lblTipo";
			this.lblTipo.Size = new Size(38, 13);
			this.lblTipo.TabIndex = 16;
			this.lblTipo.Text = "lblTipo";
			this.lblTipo.Visible = false;
			this.lblExento.AutoSize = true;
			this.lblExento.Location = new System.Drawing.Point(44, 22);
			this.lblExento.Name = "lblExento";
			this.lblExento.Size = new Size(125, 13);
			this.lblExento.TabIndex = 15;
			this.lblExento.Text = "documento que presenta";
			this.lblExento.Visible = false;
			this.cmdEditDiasCredito.Anchor = AnchorStyles.Top;
			appearance.Image = Resource1.application_edit;
			appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdEditDiasCredito.Appearance = appearance;
			this.cmdEditDiasCredito.Location = new System.Drawing.Point(374, -1);
			this.cmdEditDiasCredito.Name = "cmdEditDiasCredito";
			this.cmdEditDiasCredito.Size = new Size(31, 24);
			this.cmdEditDiasCredito.TabIndex = 9;
			this.cmdEditDiasCredito.Click += new EventHandler(this.cmdEditDiasCredito_Click);
			this.txtNombreClienteExperto.Anchor = AnchorStyles.Top;
			this.txtNombreClienteExperto.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtNombreClienteExperto.Location = new System.Drawing.Point(625, 1);
			this.txtNombreClienteExperto.MaxLength = 8;
			this.txtNombreClienteExperto.Name = "txtNombreClienteExperto";
			this.txtNombreClienteExperto.ReadOnly = true;
			this.txtNombreClienteExperto.Size = new Size(170, 21);
			this.txtNombreClienteExperto.TabIndex = 8;
			this.txtNombreClienteExperto.ValueChanged += new EventHandler(this.txtNombreClienteExperto_ValueChanged);
			this.txtClienteExpertoID.Anchor = AnchorStyles.Top;
			this.txtClienteExpertoID.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtClienteExpertoID.Location = new System.Drawing.Point(667, 1);
			this.txtClienteExpertoID.MaxLength = 8;
			this.txtClienteExpertoID.Name = "txtClienteExpertoID";
			this.txtClienteExpertoID.ReadOnly = true;
			this.txtClienteExpertoID.Size = new Size(44, 21);
			this.txtClienteExpertoID.TabIndex = 7;
			this.txtClienteExpertoID.Visible = false;
			this.txtClienteExpertoID.ValueChanged += new EventHandler(this.txtClienteExpertoID_ValueChanged);
			this.txtCodigoVendedor.Anchor = AnchorStyles.Top;
			this.txtCodigoVendedor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtCodigoVendedor.Location = new System.Drawing.Point(504, 2);
			this.txtCodigoVendedor.MaxLength = 8;
			this.txtCodigoVendedor.Name = "txtCodigoVendedor";
			this.txtCodigoVendedor.Size = new Size(65, 21);
			this.txtCodigoVendedor.TabIndex = 3;
			this.txtCodigoVendedor.ValueChanged += new EventHandler(this.txtCodigoVendedor_ValueChanged);
			this.txtCodigoVendedor.KeyDown += new KeyEventHandler(this.txtCodigoVendedor_KeyDown);
			this.txtCodigoVendedor.Validated += new EventHandler(this.txtCodigoVendedor_Validated);
			this.txtDias.Anchor = AnchorStyles.Top;
			appearance2.TextHAlignAsString = "Left";
			this.txtDias.Appearance = appearance2;
			this.txtDias.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtDias.Location = new System.Drawing.Point(277, 0);
			this.txtDias.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			this.txtDias.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			this.txtDias.MaxValue = 999;
			this.txtDias.MinValue = 0;
			this.txtDias.Name = "txtDias";
			this.txtDias.PromptChar = ' ';
			this.txtDias.ReadOnly = true;
			this.txtDias.Size = new Size(95, 21);
			this.txtDias.TabIndex = 2;
			this.txtDias.ValueChanged += new EventHandler(this.txtDias_ValueChanged);
			this.txtDias.Enter += new EventHandler(this.txtDias_Enter);
			this.txtDias.KeyDown += new KeyEventHandler(this.txtDias_KeyDown);
			this.txtDias.Validated += new EventHandler(this.txtDias_Validated);
			this.txtExento.Anchor = AnchorStyles.Top;
			this.txtExento.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtExento.Enabled = false;
			this.txtExento.Location = new System.Drawing.Point(112, 0);
			this.txtExento.MaxLength = 20;
			this.txtExento.Name = "txtExento";
			this.txtExento.Size = new Size(95, 21);
			this.txtExento.TabIndex = 1;
			this.txtExento.ValueChanged += new EventHandler(this.txtExento_ValueChanged);
			this.txtExento.Enter += new EventHandler(this.txtExento_Enter);
			this.txtExento.KeyDown += new KeyEventHandler(this.txtExento_KeyDown);
			this.txtExento.Validated += new EventHandler(this.txtExento_Validated);
			this.chkExento.Anchor = AnchorStyles.Top;
			this.chkExento.Location = new System.Drawing.Point(4, 0);
			this.chkExento.Name = "chkExento";
			this.chkExento.Size = new Size(112, 24);
			this.chkExento.TabIndex = 0;
			this.chkExento.Text = "Exento Impuesto:";
			this.chkExento.CheckedChanged += new EventHandler(this.chkExento_CheckedChanged);
			this.chkExento.KeyDown += new KeyEventHandler(this.chkExento_KeyDown);
			this.ultraLabel1.Anchor = AnchorStyles.Top;
			appearance3.TextHAlignAsString = "Right";
			appearance3.TextVAlignAsString = "Middle";
			this.ultraLabel1.Appearance = appearance3;
			this.ultraLabel1.Location = new System.Drawing.Point(195, 1);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new Size(76, 24);
			this.ultraLabel1.TabIndex = 2;
			this.ultraLabel1.Text = "Dias Plazo:";
			this.ultraLabel1.Click += new EventHandler(this.ultraLabel1_Click);
			this.ultraLabel2.Anchor = AnchorStyles.Top;
			appearance4.TextHAlignAsString = "Right";
			appearance4.TextVAlignAsString = "Middle";
			this.ultraLabel2.Appearance = appearance4;
			this.ultraLabel2.Location = new System.Drawing.Point(404, -1);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new Size(98, 24);
			this.ultraLabel2.TabIndex = 4;
			this.ultraLabel2.Text = "Código Vendedor:";
			this.ultraLabel2.Click += new EventHandler(this.ultraLabel2_Click);
			this.ultraLabel3.Anchor = AnchorStyles.Top;
			appearance5.TextHAlignAsString = "Right";
			appearance5.TextVAlignAsString = "Middle";
			this.ultraLabel3.Appearance = appearance5;
			this.ultraLabel3.Location = new System.Drawing.Point(571, 0);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new Size(54, 24);
			this.ultraLabel3.TabIndex = 6;
			this.ultraLabel3.Text = "Experto:";
			this.txtCodigoMecanico.Anchor = AnchorStyles.Top;
			this.txtCodigoMecanico.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtCodigoMecanico.Location = new System.Drawing.Point(4, 31);
			this.txtCodigoMecanico.MaxLength = 8;
			this.txtCodigoMecanico.Name = "txtCodigoMecanico";
			this.txtCodigoMecanico.ReadOnly = true;
			this.txtCodigoMecanico.Size = new Size(74, 21);
			this.txtCodigoMecanico.TabIndex = 4;
			this.txtCodigoMecanico.Visible = false;
			this.txtCodigoMecanico.KeyDown += new KeyEventHandler(this.txtCodigoMecanico_KeyDown);
			this.txtCodigoMecanico.Validated += new EventHandler(this.txtCodigoMecanico_Validated);
			this.pFill.Controls.Add(this.cmbIdentificacion);
			this.pFill.Controls.Add(this.rtnCliente);
			this.pFill.Controls.Add(this.txtObservaciones);
			this.pFill.Controls.Add(this.ultraLabel4);
			this.pFill.Controls.Add(this.ultraLabel5);
			this.pFill.Controls.Add(this.opcionGenerarComision);
			this.pFill.Controls.Add(this.frmFacturacion_Nuevo);
			this.pFill.Controls.Add(this.txtCodigoMecanico);
			this.pFill.Dock = DockStyle.Fill;
			this.pFill.Location = new System.Drawing.Point(0, 37);
			this.pFill.Name = "pFill";
			this.pFill.Size = new Size(799, 60);
			this.pFill.TabIndex = 1;
			this.cmbIdentificacion.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbIdentificacion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.cmbIdentificacion.Location = new System.Drawing.Point(470, 3);
			this.cmbIdentificacion.Name = "cmbIdentificacion";
			this.cmbIdentificacion.Size = new Size(98, 21);
			this.cmbIdentificacion.TabIndex = 12;
			this.cmbIdentificacion.KeyDown += new KeyEventHandler(this.cmbIdentificacion_KeyDown);
			this.rtnCliente.CharacterCasing = CharacterCasing.Upper;
			this.rtnCliente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.rtnCliente.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.rtnCliente.Location = new System.Drawing.Point(333, 3);
			this.rtnCliente.MaxLength = 25;
			this.rtnCliente.Name = "rtnCliente";
			this.rtnCliente.Size = new Size(135, 21);
			this.rtnCliente.TabIndex = 10;
			this.rtnCliente.KeyDown += new KeyEventHandler(this.rtnCliente_KeyDown);
			this.txtObservaciones.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.txtObservaciones.CharacterCasing = CharacterCasing.Upper;
			this.txtObservaciones.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtObservaciones.Location = new System.Drawing.Point(85, 25);
			this.txtObservaciones.Multiline = true;
			this.txtObservaciones.Name = "txtObservaciones";
			this.txtObservaciones.Size = new Size(484, 30);
			this.txtObservaciones.TabIndex = 5;
			this.txtObservaciones.KeyDown += new KeyEventHandler(this.txtObservaciones_KeyDown);
			appearance6.TextVAlignAsString = "Top";
			this.ultraLabel4.Appearance = appearance6;
			this.ultraLabel4.Location = new System.Drawing.Point(3, 28);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new Size(90, 21);
			this.ultraLabel4.TabIndex = 3;
			this.ultraLabel4.Text = "Observaciones:";
			this.ultraLabel4.Click += new EventHandler(this.ultraLabel4_Click);
			this.ultraLabel5.Anchor = AnchorStyles.Top;
			appearance7.TextHAlignAsString = "Left";
			appearance7.TextVAlignAsString = "Middle";
			this.ultraLabel5.Appearance = appearance7;
			this.ultraLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.ultraLabel5.Location = new System.Drawing.Point(251, 2);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new Size(94, 24);
			this.ultraLabel5.TabIndex = 11;
			this.ultraLabel5.Text = "Identificación:";
			this.opcionGenerarComision.CheckedIndex = 1;
			valueListItem.DataValue = false;
			valueListItem.DisplayText = "No generar la comisión";
			valueListItem2.DataValue = true;
			valueListItem2.DisplayText = "Generar la comisión";
			this.opcionGenerarComision.Items.AddRange(new Infragistics.Win.ValueListItem[]
			{
				valueListItem,
				valueListItem2
			});
			this.opcionGenerarComision.Location = new System.Drawing.Point(6, 6);
			this.opcionGenerarComision.Name = "opcionGenerarComision";
			this.opcionGenerarComision.Size = new Size(35, 19);
			this.opcionGenerarComision.TabIndex = 7;
			this.opcionGenerarComision.Text = "Generar la comisión";
			this.opcionGenerarComision.Visible = false;
			this.opcionGenerarComision.ValueChanged += new EventHandler(this.opcionGenerarComision_ValueChanged);
			this.frmFacturacion_Nuevo.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			appearance8.BackColor = Color.LightGreen;
			appearance8.ForeColor = Color.Black;
			this.frmFacturacion_Nuevo.Appearance = appearance8;
			this.frmFacturacion_Nuevo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.frmFacturacion_Nuevo.Location = new System.Drawing.Point(574, 6);
			this.frmFacturacion_Nuevo.Name = "frmFacturacion_Nuevo";
			this.frmFacturacion_Nuevo.Size = new Size(221, 46);
			this.frmFacturacion_Nuevo.TabIndex = 6;
			this.frmFacturacion_Nuevo.Text = "Se genera la comisión de mecánico";
			this.frmFacturacion_Nuevo.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.frmFacturacion_Nuevo.Visible = false;
			this.frmFacturacion_Nuevo.Click += new EventHandler(this.cmdGenerarComision_Click);
			this.dsCotizacion1.DataSetName = "dsCotizacion";
			this.dsCotizacion1.Locale = new System.Globalization.CultureInfo("en-US");
			this.dsCotizacion1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			base.Controls.Add(this.pFill);
			base.Controls.Add(this.pTop);
			base.Name = "cOpcionesFactura";
			base.Size = new Size(799, 97);
			this.pTop.ResumeLayout(false);
			this.pTop.PerformLayout();
			this.txtNombreClienteExperto.EndInit();
			this.txtClienteExpertoID.EndInit();
			this.txtCodigoVendedor.EndInit();
			this.txtDias.EndInit();
			this.txtExento.EndInit();
			this.chkExento.EndInit();
			this.txtCodigoMecanico.EndInit();
			this.pFill.ResumeLayout(false);
			this.pFill.PerformLayout();
			this.cmbIdentificacion.EndInit();
			this.rtnCliente.EndInit();
			this.txtObservaciones.EndInit();
			this.opcionGenerarComision.EndInit();
			this.dsCotizacion1.EndInit();
			base.ResumeLayout(false);
		}

		protected virtual void OnLastControl()
		{
			// With no subscribers the event field is null, so it is checked before invoking.
			if (this.LastControl != null)
			{
				this.LastControl();
			}
		}

		protected virtual void OnExentoImpuestoChanged()
		{
			if (this.ExentoImpuestoChanged != null)
			{
				this.ExentoImpuestoChanged();
			}
		}

		protected virtual void OnF4()
		{
			if (this.Chain != null)
			{
				this.Chain();
			}
		}

		private void chkExento_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter skips the exemption box when the checkbox is off, and skips the days when that
			// editor is disabled, landing on the seller code.
			if (e.KeyCode == Keys.Return)
			{
				if (this.chkExento.Checked)
				{
					this.txtExento.Focus();
				}
				else if (this.txtDias.Enabled)
				{
					this.txtDias.Focus();
				}
				else
				{
					this.txtCodigoVendedor.Focus();
				}
			}
			else if (e.KeyCode == Keys.F4)
			{
				this.OnF4();
			}
		}

		private void chkExento_CheckedChanged(object sender, EventArgs e)
		{
			// Checking the box opens the exemption dialog through aceptar. If that dialog is
			// cancelled, aceptar unchecks the box, which re-enters this handler with Checked
			// false, so the event fires once from the inner call and again here.
			if (this.chkExento.Checked)
			{
				this.aceptar();
			}
			else
			{
				this.lblExento.Hide();
				this.txtExento.Text = "";
			}
			// Runs after aceptar, so this line has the final say on whether the exemption box is
			// enabled; after a cancelled dialog it ends up disabled.
			this.txtExento.Enabled = this.chkExento.Checked;
			this.OnExentoImpuestoChanged();
		}

		private void txtExento_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// On credit sales focus goes to the days even when that editor is disabled.
				if (this.esCredito || this.txtDias.Enabled)
				{
					this.txtDias.Focus();
				}
				else
				{
					this.txtCodigoVendedor.Focus();
				}
			}
			else if (e.KeyCode == Keys.F4)
			{
				this.OnF4();
			}
		}

		private void txtExento_Validated(object sender, EventArgs e)
		{
			// Focus is pulled back until a document number is entered, but only while the
			// exemption checkbox is on.
			if (this.chkExento.Checked && this.txtExento.Text.Trim() == "")
			{
				AlertasSistema.Error("Debe ingresar el numero de Carnet u Orden de Exención de Impuesto.");
				this.txtExento.Focus();
			}
		}

		private void txtDias_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.txtCodigoVendedor.Focus();
			}
			else if (e.KeyCode == Keys.F4)
			{
				this.OnF4();
			}
		}
		
		private void txtDias_Validated(object sender, EventArgs e)
		{
            // The limit check only applies to clients with a credit account; for others any value
            // in the editor's range is accepted here.
            if (((ccClienteCredito != null) && !string.IsNullOrEmpty(ccClienteCredito.CuentaCredito)))
			{
				if (this.ccClienteCredito.DiasPlazo > 0)
				{
					// Example: authorized DiasPlazo 30 and 45 entered gives a warning, then a
					// permission check for the current user; 30 or fewer passes silently.
					if ((int)this.txtDias.Value > this.ccClienteCredito.DiasPlazo)
					{
						AlertasSistema.Warning("Se está solicitando ingresar una cantidad de días de crédito mayor a la autorizada.\nCantidad Autorizada por Gerencia " + this.ccClienteCredito.DiasPlazo + " dias!!" );
						try
						{
							// ValidarPermisos signals refusal by throwing GalnelinException, so
							// the catch block is the not-permitted path.
							ValidacionFormulario.ValidarPermisos(this.pscConnection, this.sUser, ValidacionFormulario.Permisos(true, true, true, false, false, false, false, false));
						}
						catch (GalnelinException)
						{
							// Stays false unless an administrator logs in through
							// frmValidarUsuario and that user also passes the same permission
							// check.
							bool autorizado = false;
							if (AlertasSistema.Question("Usted no tiene los permisos necesarios para llevar a cabo esta tarea.\nDesea ingresar clave de administrador?") == DialogResult.Yes)
							{
								frmValidarUsuario frmValidarUsuario = new frmValidarUsuario(this.pscConnection);
								if (frmValidarUsuario.ShowDialog(this) == DialogResult.OK)
								{
									try
									{
										ValidacionFormulario.ValidarPermisos(this.pscConnection, frmValidarUsuario.User, ValidacionFormulario.Permisos(true, true, true, false, false, false, false, false));
										autorizado = true;
									}
									catch (GalnelinException)
									{
										autorizado = false;
									}
								}
							}
							if (!autorizado)
							{
								AlertasSistema.Error("La operación no pudo ser completada con exito, Corrija el error y prosiga.");
								// On refusal the days fall back to the authorized limit, for
								// example from 45 back to 30.
								this.txtDias.Value = this.ccClienteCredito.DiasPlazo;
								this.txtDias.Focus();
							}
						}
					}
				}
				else 
				{
					// A credit client with zero or negative authorized days blocks the entry, and
					// focus returns to the days editor.
					MessageBox.Show("No se puede continuar la facturacion!! \nEste cliente tiene asignado por defecto " + ccClienteCredito.DiasPlazo + " dias de plazo\nY debe ser un valor mayor a cero dias\nContacte a Sistemas por Informacion!! ","GALNELIN",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					this.txtDias.Focus();
				}
			}
		}

		public void txtCodigoVendedor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Enter moves to the customer identification number, the next field in the
				// keyboard chain.
				this.rtnCliente.Focus();
				return;
			}
			if (e.KeyCode != Keys.F2)
			{
				if (e.KeyCode == Keys.F4)
				{
					this.OnF4();
				}
				return;
			}

		}

		public void txtCodigoVendedor_Validated(object sender, EventArgs e)
		{
			// An empty code is reported as an error and focus is sent back, so the user cannot
			// leave the field blank without a message.
			if (this.txtCodigoVendedor.Text != "")
			{
                Vendedor vendedor = new Vendedor(ref this.pscConnection);
				if (!vendedor.RecuperarRegistro(this.txtCodigoVendedor.Text))
				{
					AlertasSistema.Error("El código de vendedor ingresado, no ha podido ser verificado. Revise el mismo en busca de un posible Error.");
					this.txtCodigoVendedor.Focus();
					return;
				}
				// Needs soSucursal to have been set through the Sucursal property; the seller must
				// be allowed to invoice in that branch.
				if (!vendedor.PuedeFacturarEnSucursalMayoreo(vendedor.CodigoVendedor.Trim(), this.soSucursal.NumSucursal))
				{
					AlertasSistema.Error("¡No puede Facturar en ésta Sucursal!\nEl código de vendedor ingresado no pertenece a la sucursal: " + this.soSucursal.NumSucursal + "\nNo es un televendedor y No tiene permiso para realizar esta Operación.");
					this.txtCodigoVendedor.Focus();
					return;
				}
			}
			else
			{
				AlertasSistema.Error("El codigo de vendedor no ha sido ingresado.");
				this.txtCodigoVendedor.Focus();
			}
		}
		private void txtCodigoMecanico_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.txtObservaciones.Focus();
				return;
			}
			if (e.KeyCode == Keys.F2)
			{
				// F2 opens a code search dialog; a confirmed pick fills the mechanic code, which
				// is then checked when the field is validated.
				Galnelin.Bodega.V2.Busqueda.frmBusquedaCodigo frmBusquedaCodigo = new Galnelin.Bodega.V2.Busqueda.frmBusquedaCodigo(this.pscConnection, this.soSucursal, 2, this.sUser);
				if (frmBusquedaCodigo.ShowDialog(this) == DialogResult.OK)
				{
					this.txtCodigoMecanico.Text = frmBusquedaCodigo.Codigo;
					return;
				}
			}
			else if (e.KeyCode == Keys.F4)
			{
				this.OnF4();
			}
		}

		private void txtCodigoMecanico_Validated(object sender, EventArgs e)
		{
			// The commission toggle button is hidden first and only shown again when a non-empty
			// code is found, so a blank or unknown code leaves it hidden.
			this.frmFacturacion_Nuevo.Visible = false;
			if (this.txtCodigoMecanico.Text.Trim() != "")
			{
                Mecanico mecanico = new Mecanico(ref this.pscConnection);
				if (!mecanico.RecuperarRegistro(this.txtCodigoMecanico.Text))
				{
					this.frmFacturacion_Nuevo.Visible = false;
					AlertasSistema.Error("El código de mecanico ingresado, no ha podido ser verificado. Revise el mismo en busca de un posible Error.");
					this.txtCodigoMecanico.Focus();
					return;
				}
				this.frmFacturacion_Nuevo.Visible = true;
			}
		}

		private void txtObservaciones_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.OnLastControl();
				return;
			}
			if (e.KeyCode == Keys.F4)
			{
				this.OnF4();
			}
		}

		/// <summary>
		/// Read by Clear to decide whether credit data survives a reset.
		/// </summary>
		[System.ComponentModel.Category("Data")]
		[System.ComponentModel.Description("Determina si la factura o cotizacion viene de una orden de trabajo")]
		public bool EsOrdenTrabajo
		{
			get
			{
				return this.bEsOrdenTrabajo;
			}
			set
			{
				this.bEsOrdenTrabajo = value;
			}
		}

		/// <summary>
		/// Setting this to true fires chkExento_CheckedChanged and so opens the exemption dialog.
		/// </summary>
		public bool EsExenta
		{
			get
			{
				return this.chkExento.Checked;
			}
			set
			{
				this.chkExento.Checked = value;
			}
		}

		public string CarnetExoneracion
		{
			get
			{
				return this.txtExento.Text;
			}
			set
			{
				this.txtExento.Text = value;
			}
		}

		public Galnelin.Core.Tools.TipoDocumentosExonerados TipoDocumentoExoneracion
		{
			get;
			set;
		}

		public int DiasPlazo
		{
			get
			{
				// Casts the editor value directly, so the editor must hold a number when this is
				// read.
				return (int)this.txtDias.Value;
			}
			set
			{
				this.txtDias.Value = value;
			}
		}

		public string CodigoVendedor
		{
			get
			{
				return this.txtCodigoVendedor.Text;
			}
			set
			{
				this.txtCodigoVendedor.Text = value;
			}
		}

		public string CodigoMecanico
		{
			get
			{
				return this.txtCodigoMecanico.Text;
			}
			set
			{
				this.txtCodigoMecanico.Text = value;
			}
		}

		public string Observaciones
		{
			get
			{
				return this.txtObservaciones.Text;
			}
			set
			{
				this.txtObservaciones.Text = value;
			}
		}

		public bool EsCredito
		{
			get
			{
				return this.esCredito;
			}
			set
			{
				this.esCredito = value;
			}
		}

		/// <summary>
		/// Write-only; the identification list is loaded only if the connection is already open
		/// when assigned, and a closed connection leaves the list as it was.
		/// </summary>
		public PgSqlConnection Connection
		{
			set
			{
                this.pscConnection = value;
				if (this.pscConnection != null && this.pscConnection.State == ConnectionState.Open)
				{
					this.CargarTiposDocumentos();
				}
			}
		}

		private void CargarTiposDocumentos()
        {
            // Loads the document types not flagged as nulo, ordered by id; the id becomes the
            // combo value and the description is what the user sees.
            PgSqlDataAdapter da = new PgSqlDataAdapter(@"SELECT 
                              x.tipo_documento_id as id,
                              x.descripcion
                            FROM 
                              public.tipo_documento_cliente x
                            where not x.nulo 
                            order by x.tipo_documento_id", this.pscConnection);
			DataTable dataTable = new DataTable("dt1");
			da.Fill(dataTable);
			this.cmbIdentificacion.DataSource = dataTable;
			this.cmbIdentificacion.ValueMember = "id";
			this.cmbIdentificacion.DisplayMember = "descripcion";
		}

		public Sucursal Sucursal
		{
			set
			{
				this.soSucursal = value;
			}
		}

        public Galnelin.Core.Users_Login.UsersLogin UsuarioNewUserLogin
        {
            set
            {
                this.UserActual = value;
            }
        }

        public string User
		{
			set
			{
				this.sUser = value;
			}
		}

		public Galnelin.Core.Tools.TipoFacturacion TipoFacturacion
		{
			set
			{
				this.tTipoFacturacion = value;
				// The edit-days button is shown only for Detallista billing and hidden for every
				// other type.
				if (this.tTipoFacturacion == Galnelin.Core.Tools.TipoFacturacion.Detallista)
				{
					this.cmdEditDiasCredito.Visible = true;
				}
				else
				{
					this.cmdEditDiasCredito.Visible = false;
				}
			}
		}

		public Galnelin.Core.Tools.TiposPago TipoPago
		{
			set
			{
				this.tPago = value;
			}
		}

		public Galnelin.Core.Tools.TiposFactura TipoFactura
		{
			set
			{
				this.tFactura = value;
			}
		}

		public Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion Cotizacion
		{
			set
			{
				this.dsCotizacion1 = value;
			}
		}

		public void Clear()
		{
			// Example: for a work order with 15 credit days, the days and credit terms stay as
			// they were while every other field below is reset.
			if (!this.bEsOrdenTrabajo)
			{
                ccClienteCredito = new ClienteCredito(pscConnection);
				this.txtDias.Value = 0;
			}
			
			this.rtnCliente.Text = "";
			this.rtnCliente.Value = DBNull.Value;
			this.txtNombreClienteExperto.Value = DBNull.Value;
			this.txtClienteExpertoID.Value = DBNull.Value;
			this.chkExento.Checked = false;
			this.txtCodigoVendedor.Enabled = true;
			this.cmbIdentificacion.Value = DBNull.Value;
			this.txtExento.Text = "";
			this.TipoDocumentoExoneracion = Tools.TipoDocumentosExonerados.NoAplica;
			this.txtCodigoMecanico.Text = "";
			// Resets the commission toggle to generate the commission, matching the designer
			// default item whose value is true.
			this.opcionGenerarComision.Value = true;
			this.frmFacturacion_Nuevo.Visible = false;
			this.txtObservaciones.Text = "";
		}

		public bool IsOk(ref string sMessage)
		{
			// Fails if the exemption is checked without a document number, if the seller code is
			// blank, or if a credit sale has 0 days.
			if ((this.chkExento.Checked && this.txtExento.Text.Trim() == "") || (this.txtCodigoVendedor.Text.Trim() == "" || (this.esCredito && (int)this.txtDias.Value == 0)))
			{
				// Appends to sMessage with += so the caller can collect messages from several
				// controls in one string.
				sMessage += "Error en las opciones de la factura.\nRevise si esta seleccionado Exento y no ha ingresado el Carner u Orden de Exencion.\nRevise si el Codigo de Vendedor ha sido ingresado o si la factura es al credito el numero de dias de credito es mayor que cero.";
				return false;
			}
			return true;
		}

		public void HabilitarDias()
		{
			this.txtDias.Enabled = true;
		}

		public string RTN_Cliente
		{
			get
			{
				return this.rtnCliente.Text;
			}
			set
			{
				this.rtnCliente.Text = value;
			}
		}

		#region Recuperacion

		public void RecuperarCotizacion(Galnelin.Core.Cotizacion dCotizacion)
		{
			if (!String.IsNullOrEmpty(dCotizacion.CarnetExoneracionImpuesto))
			{
				// Setting the box to true opens the exemption dialog through CheckedChanged, and
				// the quote's document number then overwrites whatever that dialog put in the box.
				this.chkExento.Checked = true;
				this.txtExento.Text = dCotizacion.CarnetExoneracionImpuesto;			
			}

            // The seller code comes from the logged-in user's employee record, not from the quote,
            // and is left unchanged when no such code exists.
            if ((null != this.UserActual) && (null != this.UserActual.EmpleadoObj) && (!String.IsNullOrEmpty(this.UserActual.EmpleadoObj.CodigoVendedor)))
            {
                this.txtCodigoVendedor.Text = this.UserActual.EmpleadoObj.CodigoVendedor;
            }

			this.txtObservaciones.Text = dCotizacion.Observaciones;
		}

		#endregion

		private void txtExento_Enter(object sender, EventArgs e)
		{
			this.txtExento.SelectAll();
		}

		private void txtDias_Enter(object sender, EventArgs e)
		{
			this.txtDias.SelectAll();
		}

		private void ultraLabel4_Click(object sender, EventArgs e)
		{

		}

		private void txtClienteExpertoID_ValueChanged(object sender, EventArgs e)
		{
			// The value is reset to DBNull by Clear, so that case is skipped rather than
			// converted.
			if (this.txtClienteExpertoID.Value != null && this.txtClienteExpertoID.Value != System.DBNull.Value)
			{
				ClienteLealtad clienteLealtad = new ClienteLealtad(this.pscConnection);
				if (clienteLealtad.RecuperarRegistro(Convert.ToInt32(this.txtClienteExpertoID.Value)))
				{
					// Inactive and non-expert customers are rejected before any field is filled
					// in.
					if (!clienteLealtad.Cliente_Activo)
					{
						CajaDialogo.Error("El cliente " + clienteLealtad.Nombres + " " + clienteLealtad.Apellido1 + " no esta activo en el sistema.");
						return;
					}
					if (clienteLealtad.Tipo_Cliente != ClienteLealtad.TipoCliente_Lealtad.ClienteExperto)
					{
						CajaDialogo.Error("Solo se pueden adicionar clientes expertos.");
						return;
					}
					this.txtNombreClienteExperto.Value = clienteLealtad.Nombres + " " + clienteLealtad.Apellido1;
					// The expert's customer id becomes the mechanic code, and the mechanic
					// validation is called directly so the commission button is shown when that
					// code is found.
					this.txtCodigoMecanico.Value = clienteLealtad.ClienteID;
					this.txtCodigoMecanico_Validated(sender, e);
					return;
				}
				else
				{
					CajaDialogo.Error("No se pudo recuperar el cliente experto.");
				}
			}
		}

		private void opcionGenerarComision_ValueChanged(object sender, EventArgs e)
		{
			// Restyles the button to match the option: green with black text when the commission
			// is generated, red with white text when it is not.
			if ((bool)this.opcionGenerarComision.Value)
			{
				this.frmFacturacion_Nuevo.Appearance.BackColor = Color.LightGreen;
				this.frmFacturacion_Nuevo.Appearance.ForeColor = Color.Black;
				this.frmFacturacion_Nuevo.Text = "Se genera la comisión de mecánico";
				return;
			}
			this.frmFacturacion_Nuevo.Appearance.BackColor = Color.Red;
			this.frmFacturacion_Nuevo.Appearance.ForeColor = Color.White;
			this.frmFacturacion_Nuevo.Text = "No se genera comisión de mecánico";
		}

		private void cmdGenerarComision_Click(object sender, EventArgs e)
		{
			// Flipping the value raises opcionGenerarComision_ValueChanged, which restyles the
			// button.
			this.opcionGenerarComision.Value = !(bool)this.opcionGenerarComision.Value;
		}

		/// <summary>
		/// Any user who passes the login dialog may edit days here; the approved-limit check of
		/// txtDias_Validated then runs on the new value.
		/// </summary>
		private void cmdEditDiasCredito_Click(object sender, EventArgs e)
		{
			frmValidarUsuario frmValidarUsuario = new frmValidarUsuario(this.pscConnection);
			if (frmValidarUsuario.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// The change dialog opens only when the days editor holds a value, since that value is
			// passed in as the starting number.
			if (this.txtDias.Value != null && this.txtDias.Value != System.DBNull.Value)
			{
				Galnelin.Bodega.V2.Facturacion.Forms.frmCambiarDiasCreditoMayoreo frmCambiarDiasCreditoMayoreo = new Galnelin.Bodega.V2.Facturacion.Forms.frmCambiarDiasCreditoMayoreo(Convert.ToInt32(this.txtDias.Value));
				if (frmCambiarDiasCreditoMayoreo.ShowDialog() == DialogResult.OK)
				{
					this.txtDias.Value = frmCambiarDiasCreditoMayoreo.DiasCreditoIngresado;
					// Assigning the value in code does not fire the Validated event, so the
					// handler is called here directly.
					this.txtDias_Validated(this.txtDias, e);
				}			
			}
		}

		private void txtExento_ValueChanged(object sender, EventArgs e)
		{
		}

		private void pTop_Paint(object sender, PaintEventArgs e)
		{
		}

		private void txtCodigoVendedor_ValueChanged(object sender, EventArgs e)
		{
		}

		private void ultraLabel2_Click(object sender, EventArgs e)
		{
		}

		private void txtNombreClienteExperto_ValueChanged(object sender, EventArgs e)
		{
		}

		private void ultraLabel1_Click(object sender, EventArgs e)
		{
		}

		private void txtDias_ValueChanged(object sender, EventArgs e)

		{
		}

		private void rtnCliente_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Enter opens the identification type list right away so the user can choose a
				// type with the keyboard.
				this.cmbIdentificacion.Focus();
				this.cmbIdentificacion.DropDown();
			}
		}

		private void cmbIdentificacion_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.txtObservaciones.Focus();
			}
		}

		private void aceptar()
		{
			// Reset first, so a cancelled dialog leaves the document type as NoAplica.
			this.TipoDocumentoExoneracion = Galnelin.Core.Tools.TipoDocumentosExonerados.NoAplica;
			frmDatosExonerados frmDatosExonerados = new frmDatosExonerados();
			if (frmDatosExonerados.ShowDialog(this) == DialogResult.OK)
			{
				this.lblExento.Show();
				// The document type is decided by which dialog fields are blank: order and
				// registration blank means a constancia, and registration and constancia blank
				// means an order.
				if (frmDatosExonerados.txtOrden.Text.Trim() == "" && frmDatosExonerados.txtRegistro.Text.Trim() == "")
				{
					this.txtExento.Value = frmDatosExonerados.txtConstancia.Value;
					this.lblExento.Text = "Constancia de Registro";
					this.TipoDocumentoExoneracion = Galnelin.Core.Tools.TipoDocumentosExonerados.Constancia;
					return;
				}
				if (frmDatosExonerados.txtRegistro.Text.Trim() == "" && frmDatosExonerados.txtConstancia.Text.Trim() == "")
				{
					this.txtExento.Value = frmDatosExonerados.txtOrden.Value;
					this.lblExento.Text = "Orden de Compra Exenta";
					this.TipoDocumentoExoneracion = Galnelin.Core.Tools.TipoDocumentosExonerados.Orden;
					return;
				}
				// Every other combination, for example order and constancia both filled, falls
				// through to the registration value.
				this.txtExento.Value = frmDatosExonerados.txtRegistro.Value;
				this.lblExento.Text = "Registro de SAG";
				this.lblTipo.Text = "3";
				this.TipoDocumentoExoneracion = Galnelin.Core.Tools.TipoDocumentosExonerados.Registro;
				return;
			}
			else
			{
				// Unchecking here fires chkExento_CheckedChanged again, which clears the number
				// and hides the label.
				this.txtExento.Enabled = true;
				this.chkExento.Checked = false;
			}
		}

		/// <summary>
		/// Parameterless signature used by ExentoImpuestoChanged; subscribers read EsExenta
		/// themselves.
		/// </summary>
		public delegate void ExentoImpuestoChangedHandler();
    }
}
