using System;
using Galnelin.Bodega.V2.Busqueda;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Galnelin.Core;
using static Galnelin.Core.Tools;
using Core.Lealtad.Clases;
using Devart.Data.PostgreSql;
using Infragistics.Win;
using Infragistics.Win.Misc;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinEditors;
using System.Data;
using Core.Clases.CajaDialogo;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public class cOpcionesFactura_Televendedores : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public UltraCheckEditor chkExento;
        public string proNombreDelClienteEncabezado { get; set; }
        public UltraTextEditor txtExento;
        public UltraLabel ultraLabel1;
        public UltraLabel ultraLabel2;
        public UltraLabel ultraLabel3;
        private UltraLabel ultraLabel4;
        public UltraTextEditor txtObservaciones;
        public UltraNumericEditor txtDias;
        public UltraTextEditor txtCodigoVendedor;
        private Panel pTop;
        private Panel pFill;
        public UltraTextEditor txtCodigoMecanico;
        private dsCotizacion dsCotizacion1;
        PgSqlConnection pscConnection;
        Sucursal soSucursal;
        string sUser;
        TipoFacturacion tTipoFacturacion;
        TiposFactura tFactura;
        TiposPago tPago;
        private bool esCredito;
        public ClienteCredito ccClienteCredito;
        string CuentaCredito;
        public event EventHandler onClickRtnIdentidad;
        public UltraTextEditor txtClienteExpertoID;
        public UltraTextEditor txtNombreClienteExperto;
        private UltraButton cmdGenerarComision;
        public cDetalleFactura cdFactura = new cDetalleFactura();
        public bool proTieneTicketAsociado { get; set; }
        public UltraOptionSet opcionGenerarComision;
        readonly int iMaxDias = 30;
        public UltraTextEditor rtnCliente;
        public UltraComboEditor cmbIdentificacion;
        public UltraLabel ultraLabel6;
        private Label lblExento;
        private Label lblTipo;
        public Button cmdSeleccionarRtn;


        public cOpcionesFactura_Televendedores()
        {
            InitializeComponent();

            rtnCliente.GotFocus += RtnCliente_GotFocus;
        }

        private void RtnCliente_GotFocus(object sender, EventArgs e)
        {
            onClickRtnIdentidad?.Invoke(sender, e);
        }

        public event cHeaderFactura.LastControlHandler LastControl;
        public event cHeaderFactura.ChainHandler Chain;

        public event ExentoImpuestoChangedHandler ExentoImpuestoChanged;
        public delegate void ExentoImpuestoChangedHandler();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            this.pTop = new System.Windows.Forms.Panel();
            this.lblTipo = new System.Windows.Forms.Label();
            this.lblExento = new System.Windows.Forms.Label();
            this.txtNombreClienteExperto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtClienteExpertoID = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCodigoVendedor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDias = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtExento = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkExento = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtCodigoMecanico = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.pFill = new System.Windows.Forms.Panel();
            this.cmdSeleccionarRtn = new System.Windows.Forms.Button();
            this.cmbIdentificacion = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.txtObservaciones = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.rtnCliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.opcionGenerarComision = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.cmdGenerarComision = new Infragistics.Win.Misc.UltraButton();
            this.dsCotizacion1 = new Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion();
            this.pTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreClienteExperto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClienteExpertoID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoVendedor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDias)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExento)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExento)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoMecanico)).BeginInit();
            this.pFill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIdentificacion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtObservaciones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtnCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opcionGenerarComision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacion1)).BeginInit();
            this.SuspendLayout();
            // 
            // pTop
            // 
            this.pTop.Controls.Add(this.lblTipo);
            this.pTop.Controls.Add(this.lblExento);
            this.pTop.Controls.Add(this.txtNombreClienteExperto);
            this.pTop.Controls.Add(this.txtClienteExpertoID);
            this.pTop.Controls.Add(this.txtCodigoVendedor);
            this.pTop.Controls.Add(this.txtDias);
            this.pTop.Controls.Add(this.txtExento);
            this.pTop.Controls.Add(this.chkExento);
            this.pTop.Controls.Add(this.ultraLabel1);
            this.pTop.Controls.Add(this.ultraLabel2);
            this.pTop.Controls.Add(this.ultraLabel3);
            this.pTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTop.Location = new System.Drawing.Point(0, 0);
            this.pTop.Name = "pTop";
            this.pTop.Size = new System.Drawing.Size(799, 41);
            this.pTop.TabIndex = 0;
            // 
            // lblTipo
            // 
            this.lblTipo.AutoSize = true;
            this.lblTipo.Location = new System.Drawing.Point(3, 25);
            this.lblTipo.Name = "lblTipo";
            this.lblTipo.Size = new System.Drawing.Size(38, 13);
            this.lblTipo.TabIndex = 17;
            this.lblTipo.Text = "lblTipo";
            this.lblTipo.Visible = false;
            // 
            // lblExento
            // 
            this.lblExento.AutoSize = true;
            this.lblExento.Location = new System.Drawing.Point(68, 25);
            this.lblExento.Name = "lblExento";
            this.lblExento.Size = new System.Drawing.Size(35, 13);
            this.lblExento.TabIndex = 9;
            this.lblExento.Text = "label5";
            this.lblExento.Visible = false;
            // 
            // txtNombreClienteExperto
            // 
            this.txtNombreClienteExperto.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtNombreClienteExperto.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtNombreClienteExperto.Location = new System.Drawing.Point(617, 1);
            this.txtNombreClienteExperto.MaxLength = 8;
            this.txtNombreClienteExperto.Name = "txtNombreClienteExperto";
            this.txtNombreClienteExperto.ReadOnly = true;
            this.txtNombreClienteExperto.Size = new System.Drawing.Size(178, 21);
            this.txtNombreClienteExperto.TabIndex = 8;
            // 
            // txtClienteExpertoID
            // 
            this.txtClienteExpertoID.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtClienteExpertoID.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtClienteExpertoID.Location = new System.Drawing.Point(617, 1);
            this.txtClienteExpertoID.MaxLength = 8;
            this.txtClienteExpertoID.Name = "txtClienteExpertoID";
            this.txtClienteExpertoID.ReadOnly = true;
            this.txtClienteExpertoID.Size = new System.Drawing.Size(44, 21);
            this.txtClienteExpertoID.TabIndex = 7;
            this.txtClienteExpertoID.Visible = false;
            this.txtClienteExpertoID.ValueChanged += new System.EventHandler(this.txtClienteExpertoID_ValueChanged);
            // 
            // txtCodigoVendedor
            // 
            this.txtCodigoVendedor.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtCodigoVendedor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtCodigoVendedor.Location = new System.Drawing.Point(463, 0);
            this.txtCodigoVendedor.MaxLength = 8;
            this.txtCodigoVendedor.Name = "txtCodigoVendedor";
            this.txtCodigoVendedor.Size = new System.Drawing.Size(105, 21);
            this.txtCodigoVendedor.TabIndex = 3;
            this.txtCodigoVendedor.ValueChanged += new System.EventHandler(this.txtCodigoVendedor_ValueChanged);
            this.txtCodigoVendedor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodigoVendedor_KeyDown);
            this.txtCodigoVendedor.Validated += new System.EventHandler(this.txtCodigoVendedor_Validated);
            // 
            // txtDias
            // 
            this.txtDias.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtDias.Appearance.TextHAlignAsString = "Left";
            this.txtDias.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtDias.Location = new System.Drawing.Point(260, 0);
            this.txtDias.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.txtDias.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.txtDias.MaxValue = 999;
            this.txtDias.MinValue = 0;
            this.txtDias.Name = "txtDias";
            this.txtDias.PromptChar = ' ';
            this.txtDias.ReadOnly = true;
            this.txtDias.Size = new System.Drawing.Size(108, 21);
            this.txtDias.TabIndex = 2;
            this.txtDias.Enter += new System.EventHandler(this.txtDias_Enter);
            this.txtDias.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDias_KeyDown);
            this.txtDias.Validated += new System.EventHandler(this.txtDias_Validated);
            // 
            // txtExento
            // 
            this.txtExento.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtExento.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtExento.Enabled = false;
            this.txtExento.Location = new System.Drawing.Point(109, 0);
            this.txtExento.MaxLength = 20;
            this.txtExento.Name = "txtExento";
            this.txtExento.Size = new System.Drawing.Size(89, 21);
            this.txtExento.TabIndex = 1;
            this.txtExento.Enter += new System.EventHandler(this.txtExento_Enter);
            this.txtExento.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtExento_KeyDown);
            this.txtExento.Validated += new System.EventHandler(this.txtExento_Validated);
            // 
            // chkExento
            // 
            this.chkExento.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.chkExento.Location = new System.Drawing.Point(4, 0);
            this.chkExento.Name = "chkExento";
            this.chkExento.Size = new System.Drawing.Size(112, 24);
            this.chkExento.TabIndex = 0;
            this.chkExento.Text = "Exento Impuesto:";
            this.chkExento.CheckedChanged += new System.EventHandler(this.chkExento_CheckedChanged);
            this.chkExento.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkExento_KeyDown);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ultraLabel1.Appearance.TextHAlignAsString = "Right";
            this.ultraLabel1.Appearance.TextVAlignAsString = "Middle";
            this.ultraLabel1.Location = new System.Drawing.Point(183, 0);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(76, 24);
            this.ultraLabel1.TabIndex = 2;
            this.ultraLabel1.Text = "Dias Plazo:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ultraLabel2.Appearance.TextHAlignAsString = "Right";
            this.ultraLabel2.Appearance.TextVAlignAsString = "Middle";
            this.ultraLabel2.Location = new System.Drawing.Point(363, -1);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(98, 24);
            this.ultraLabel2.TabIndex = 4;
            this.ultraLabel2.Text = "Código Vendedor:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ultraLabel3.Appearance.TextHAlignAsString = "Right";
            this.ultraLabel3.Appearance.TextVAlignAsString = "Middle";
            this.ultraLabel3.Location = new System.Drawing.Point(561, 0);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(54, 24);
            this.ultraLabel3.TabIndex = 6;
            this.ultraLabel3.Text = "Experto:";
            // 
            // txtCodigoMecanico
            // 
            this.txtCodigoMecanico.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtCodigoMecanico.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtCodigoMecanico.Location = new System.Drawing.Point(4, 31);
            this.txtCodigoMecanico.MaxLength = 8;
            this.txtCodigoMecanico.Name = "txtCodigoMecanico";
            this.txtCodigoMecanico.ReadOnly = true;
            this.txtCodigoMecanico.Size = new System.Drawing.Size(74, 21);
            this.txtCodigoMecanico.TabIndex = 4;
            this.txtCodigoMecanico.Visible = false;
            this.txtCodigoMecanico.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodigoMecanico_KeyDown);
            this.txtCodigoMecanico.Validated += new System.EventHandler(this.txtCodigoMecanico_Validated);
            // 
            // pFill
            // 
            this.pFill.Controls.Add(this.cmdSeleccionarRtn);
            this.pFill.Controls.Add(this.cmbIdentificacion);
            this.pFill.Controls.Add(this.txtObservaciones);
            this.pFill.Controls.Add(this.rtnCliente);
            this.pFill.Controls.Add(this.ultraLabel6);
            this.pFill.Controls.Add(this.ultraLabel4);
            this.pFill.Controls.Add(this.opcionGenerarComision);
            this.pFill.Controls.Add(this.cmdGenerarComision);
            this.pFill.Controls.Add(this.txtCodigoMecanico);
            this.pFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pFill.Location = new System.Drawing.Point(0, 41);
            this.pFill.Name = "pFill";
            this.pFill.Size = new System.Drawing.Size(799, 56);
            this.pFill.TabIndex = 1;
            // 
            // cmdSeleccionarRtn
            // 
            this.cmdSeleccionarRtn.BackColor = System.Drawing.Color.White;
            this.cmdSeleccionarRtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cmdSeleccionarRtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdSeleccionarRtn.Image = Resource1.identidad_16;
            this.cmdSeleccionarRtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdSeleccionarRtn.Location = new System.Drawing.Point(164, 1);
            this.cmdSeleccionarRtn.Name = "cmdSeleccionarRtn";
            this.cmdSeleccionarRtn.Size = new System.Drawing.Size(67, 21);
            this.cmdSeleccionarRtn.TabIndex = 15;
            this.cmdSeleccionarRtn.Text = "RTN";
            this.cmdSeleccionarRtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdSeleccionarRtn.UseVisualStyleBackColor = false;
            this.cmdSeleccionarRtn.Visible = false;
            this.cmdSeleccionarRtn.Click += new System.EventHandler(this.cmdSeleccionarRtn_Click);
            // 
            // cmbIdentificacion
            // 
            this.cmbIdentificacion.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbIdentificacion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbIdentificacion.Location = new System.Drawing.Point(470, 0);
            this.cmbIdentificacion.Name = "cmbIdentificacion";
            this.cmbIdentificacion.Size = new System.Drawing.Size(98, 21);
            this.cmbIdentificacion.TabIndex = 14;
            this.cmbIdentificacion.Enter += new System.EventHandler(this.cmbIdentificacion_Enter);
            this.cmbIdentificacion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbIdentificacion_KeyDown);
            // 
            // txtObservaciones
            // 
            this.txtObservaciones.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtObservaciones.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtObservaciones.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtObservaciones.Location = new System.Drawing.Point(84, 23);
            this.txtObservaciones.Multiline = true;
            this.txtObservaciones.Name = "txtObservaciones";
            this.txtObservaciones.Size = new System.Drawing.Size(484, 29);
            this.txtObservaciones.TabIndex = 5;
            this.txtObservaciones.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtObservaciones_KeyDown);
            // 
            // rtnCliente
            // 
            this.rtnCliente.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.rtnCliente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.rtnCliente.Location = new System.Drawing.Point(320, 0);
            this.rtnCliente.MaxLength = 25;
            this.rtnCliente.Name = "rtnCliente";
            this.rtnCliente.Size = new System.Drawing.Size(148, 21);
            this.rtnCliente.TabIndex = 10;
            this.rtnCliente.Click += new System.EventHandler(this.rtnCliente_Click);
            this.rtnCliente.DoubleClick += new System.EventHandler(this.rtnCliente_DoubleClick);
            this.rtnCliente.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRTNCLIente_KeyDown);
            this.rtnCliente.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rtnCliente_MouseClick);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ultraLabel6.Appearance.TextHAlignAsString = "Left";
            this.ultraLabel6.Appearance.TextVAlignAsString = "Middle";
            this.ultraLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel6.Location = new System.Drawing.Point(238, -1);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(94, 24);
            this.ultraLabel6.TabIndex = 13;
            this.ultraLabel6.Text = "Identificación:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Appearance.TextVAlignAsString = "Top";
            this.ultraLabel4.Location = new System.Drawing.Point(3, 23);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(90, 14);
            this.ultraLabel4.TabIndex = 3;
            this.ultraLabel4.Text = "Observaciones:";
            this.ultraLabel4.Click += new System.EventHandler(this.ultraLabel4_Click);
            // 
            // opcionGenerarComision
            // 
            this.opcionGenerarComision.CheckedIndex = 1;
            valueListItem1.DataValue = false;
            valueListItem1.DisplayText = "No generar la comisión";
            valueListItem2.DataValue = true;
            valueListItem2.DisplayText = "Generar la comisión";
            this.opcionGenerarComision.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.opcionGenerarComision.Location = new System.Drawing.Point(6, 5);
            this.opcionGenerarComision.Name = "opcionGenerarComision";
            this.opcionGenerarComision.Size = new System.Drawing.Size(43, 16);
            this.opcionGenerarComision.TabIndex = 7;
            this.opcionGenerarComision.Text = "Generar la comisión";
            this.opcionGenerarComision.Visible = false;
            this.opcionGenerarComision.ValueChanged += new System.EventHandler(this.opcionGenerarComision_ValueChanged);
            // 
            // cmdGenerarComision
            // 
            this.cmdGenerarComision.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdGenerarComision.Appearance.BackColor = System.Drawing.Color.LightGreen;
            this.cmdGenerarComision.Appearance.ForeColor = System.Drawing.Color.Black;
            this.cmdGenerarComision.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdGenerarComision.Location = new System.Drawing.Point(574, 6);
            this.cmdGenerarComision.Name = "cmdGenerarComision";
            this.cmdGenerarComision.Size = new System.Drawing.Size(221, 46);
            this.cmdGenerarComision.TabIndex = 6;
            this.cmdGenerarComision.Text = "Se genera la comisión de mecánico";
            this.cmdGenerarComision.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdGenerarComision.Visible = false;
            this.cmdGenerarComision.Click += new System.EventHandler(this.cmdGenerarComision_Click);
            // 
            // dsCotizacion1
            // 
            this.dsCotizacion1.DataSetName = "dsCotizacion";
            this.dsCotizacion1.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsCotizacion1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // cOpcionesFactura_Televendedores
            // 
            this.Controls.Add(this.pFill);
            this.Controls.Add(this.pTop);
            this.Name = "cOpcionesFactura_Televendedores";
            this.Size = new System.Drawing.Size(799, 97);
            this.pTop.ResumeLayout(false);
            this.pTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreClienteExperto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClienteExpertoID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoVendedor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDias)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExento)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExento)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoMecanico)).EndInit();
            this.pFill.ResumeLayout(false);
            this.pFill.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIdentificacion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtObservaciones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtnCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opcionGenerarComision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacion1)).EndInit();
            this.ResumeLayout(false);

        }

        #region EventArge
        protected virtual void OnLastControl()
        {
            if (LastControl != null)
                LastControl();
        }

        protected virtual void OnExentoImpuestoChanged()
        {
            if (ExentoImpuestoChanged != null)
                ExentoImpuestoChanged();
        }

        protected virtual void OnF4()
        {
            if (Chain != null)
                Chain();
        }

        #endregion
        #region Eventos de Control
        private void chkExento_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (chkExento.Checked)
                    txtExento.Focus();
                else if (txtDias.Enabled)
                    txtDias.Focus();
                else
                    txtCodigoVendedor.Focus();
            }
            else if (e.KeyCode == Keys.F4)
                OnF4();


        }

        private void chkExento_CheckedChanged(object sender, EventArgs e)
        {
            if (chkExento.Checked == false)
            {
                lblExento.Hide();
            }
            else
            {
                aceptar();
            }

            txtExento.Enabled = chkExento.Checked;
            OnExentoImpuestoChanged();
        }

        private void txtExento_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (esCredito || txtDias.Enabled)
                    txtDias.Focus();
                else
                    txtCodigoVendedor.Focus();
            }
            else if (e.KeyCode == Keys.F4)
                OnF4();
        }
        private void txtExento_Validated(object sender, EventArgs e)
        {
            if (chkExento.Checked && txtExento.Text.Trim() == "")
            {
                AlertasSistema.Error("Debe ingresar el numero de Carnet u Orden de Exención de Impuesto.");
                txtExento.Focus();
            }
        }
        private void txtDias_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                txtCodigoVendedor.Focus();
            else if (e.KeyCode == Keys.F4)
                OnF4();
        }

        private void txtDias_Validated(object sender, EventArgs e)
        {

            if (ccClienteCredito != null && ccClienteCredito.CuentaCredito != "" && ccClienteCredito.CuentaCredito != null)
            {
                if (ccClienteCredito.DiasPlazo > 0)
                {

                    if (Convert.ToInt32(txtDias.Value) > ccClienteCredito.DiasPlazo)
                    {
                        AlertasSistema.Warning("Se está solicitando ingresar una cantidad de días de crédito mayor a la autorizada.\nCantidad Autorizada por Gerencia " + ccClienteCredito.DiasPlazo + " dias!!");

                        try
                        {
                            ValidacionFormulario.ValidarPermisos(pscConnection, sUser, ValidacionFormulario.Permisos(true, true, true, false, false, false, false, false));
                        }
                        catch (GalnelinException)
                        {
                            if (AlertasSistema.Question("Usted no tiene los permisos necesarios para llevar a cabo esta tarea.\nDesea ingresar clave de administrador?") == DialogResult.Yes)
                            {
                                frmValidarUsuario frm = new frmValidarUsuario(pscConnection);

                                if (frm.ShowDialog(this) == DialogResult.OK)
                                {
                                    try
                                    {
                                        ValidacionFormulario.ValidarPermisos(pscConnection, frm.User, ValidacionFormulario.Permisos(true, true, true, false, false, false, false, false));
                                    }
                                    catch (GalnelinException)
                                    {
                                        AlertasSistema.Error("La operación no pudo ser completada con exito, Corrija el error y prosiga.");
                                        txtDias.Value = ccClienteCredito.DiasPlazo;
                                        txtDias.Focus();
                                    }
                                }
                                else
                                {
                                    AlertasSistema.Error("La operación no pudo ser completada con exito, Corrija el error y prosiga.");
                                    txtDias.Value = ccClienteCredito.DiasPlazo;
                                    txtDias.Focus();
                                }
                            }
                            else
                            {
                                AlertasSistema.Error("La operación no pudo ser completada con exito, Corrija el error y prosiga.");
                                txtDias.Value = ccClienteCredito.DiasPlazo;
                                txtDias.Focus();
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("No se puede continuar la facturacion!! \nEste cliente tiene asignado por defecto " + ccClienteCredito.DiasPlazo + " dias de plazo\nY debe ser un valor mayor a cero dias\nContacte a Sistemas por Informacion!! ", "GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtDias.Focus();
                }
            }
        }


        public void txtCodigoVendedor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                rtnCliente.Focus();
            else if (e.KeyCode == Keys.F2)
            {

            }
            else if (e.KeyCode == Keys.F4)
                OnF4();
        }

        public void txtCodigoVendedor_Validated(object sender, EventArgs e)
        {
            if (txtCodigoVendedor.Text != "")
            {
                Vendedor vVendedor = new Vendedor(ref pscConnection);

                if (vVendedor.RecuperarRegistro(txtCodigoVendedor.Text) != true)
                {
                    AlertasSistema.Error("El código de vendedor ingresado, no ha podido ser verificado. Revise el mismo en busca de un posible Error.");
                    txtCodigoVendedor.Focus();
                }
                else
                {
                    if (vVendedor.Es_Vendedor_virtual != true)
                    {
                        AlertasSistema.Error("Este vendedor NO esta configurado para vender por este canal 'ventas a domicilio'");
                        txtCodigoVendedor.Value = DBNull.Value;
                        txtCodigoVendedor.Focus();
                    }
                }
            }
            else
            {
                AlertasSistema.Error("El codigo de vendedor no ha sido ingresado.");
                txtCodigoVendedor.Focus();
            }

        }

        private void txtCodigoMecanico_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                txtObservaciones.Focus();
            else if (e.KeyCode == Keys.F2)
            {
                frmBusquedaCodigo frm = new frmBusquedaCodigo(pscConnection, soSucursal, 2, sUser);

                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    txtCodigoMecanico.Text = frm.Codigo;
                }
            }
            else if (e.KeyCode == Keys.F4)
                OnF4();
        }
        private void txtCodigoMecanico_Validated(object sender, EventArgs e)
        {
            cmdGenerarComision.Visible = false;
            if (txtCodigoMecanico.Text.Trim() != "")
            {
                Mecanico mMecanico = new Mecanico(ref pscConnection);

                if (mMecanico.RecuperarRegistro(txtCodigoMecanico.Text) != true)
                {
                    cmdGenerarComision.Visible = false;
                    AlertasSistema.Error("El código de mecanico ingresado, no ha podido ser verificado. Revise el mismo en busca de un posible Error.");
                    txtCodigoMecanico.Focus();
                }
                else
                {
                    cmdGenerarComision.Visible = true;
                }
            }
        }


        private void txtObservaciones_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                OnLastControl();
            else if (e.KeyCode == Keys.F4)
                OnF4();
        }
        #endregion
        #region Propiedades Externas


        [System.ComponentModel.Category("Data"),
        System.ComponentModel.Description("Determina si la factura o cotizacion viene de una orden de trabajo")]
        public bool EsOrdenTrabajo { get => bEsOrdenTrabajo; set => bEsOrdenTrabajo = value; }
        public bool EsExenta
        {
            get
            {
                return chkExento.Checked;
            }
            set
            {
                chkExento.Checked = value;
            }
        }

        bool bEsOrdenTrabajo;
        public string CarnetExoneracion
        {
            get
            {
                return txtExento.Text;
            }
            set
            {
                txtExento.Text = value;
            }
        }

        public TipoDocumentosExonerados TipoDocumentoExoneracion { get; set; }
        public int DiasPlazo
        {
            get
            {
                return Convert.ToInt32(txtDias.Value);
            }
            set
            {
                txtDias.Value = value;
            }
        }
        public string CodigoVendedor
        {
            get
            {
                return txtCodigoVendedor.Text;
            }
            set
            {
                txtCodigoVendedor.Text = value;
            }
        }
        public string CodigoMecanico
        {
            get
            {
                return txtCodigoMecanico.Text;
            }
            set
            {
                txtCodigoMecanico.Text = value;
            }
        }
        public string Observaciones
        {
            get
            {
                return txtObservaciones.Text;
            }
            set
            {
                txtObservaciones.Text = value;
            }
        }
        public bool EsCredito
        {
            get
            {
                return esCredito;
            }
            set
            {
                esCredito = value;
            }
        }
        public PgSqlConnection Connection { set { pscConnection = value; if (pscConnection != null && pscConnection.State == ConnectionState.Open) CargarTiposDocumentos(); } }
        private void CargarTiposDocumentos()
        {
            PgSqlDataAdapter da = new PgSqlDataAdapter(new PgSqlCommand($@"SELECT 
                              x.tipo_documento_id as id,
                              x.descripcion
                            FROM 
                              public.tipo_documento_cliente x
                            where not x.nulo 
                            order by x.tipo_documento_id", pscConnection));

            DataTable dt = new DataTable("dt1");

            da.Fill(dt);

            cmbIdentificacion.DataSource = dt;

            cmbIdentificacion.ValueMember = "id";
            cmbIdentificacion.DisplayMember = "descripcion";
        }
        public Sucursal Sucursal { set { soSucursal = value; } }
        public string User { set { sUser = value; } }
        public TipoFacturacion TipoFacturacion { set { tTipoFacturacion = value; } }
        public TiposPago TipoPago { set { tPago = value; } }
        public TiposFactura TipoFactura { set { tFactura = value; } }
        public dsCotizacion Cotizacion { set { dsCotizacion1 = value; } }
        public void Clear()
        {
            if (!bEsOrdenTrabajo)
            {
                ccClienteCredito = new ClienteCredito(pscConnection);
                txtDias.Value = 0;
            }

            cmbIdentificacion.Value = DBNull.Value;

            txtNombreClienteExperto.Value = DBNull.Value;
            txtClienteExpertoID.Value = DBNull.Value;

            chkExento.Checked = false;
            txtCodigoVendedor.Enabled = true;
            txtExento.Text = "";
            TipoDocumentoExoneracion = TipoDocumentosExonerados.NoAplica;
            txtCodigoVendedor.Text = "";
            txtCodigoMecanico.Text = "";

            opcionGenerarComision.Value = true;
            cmdGenerarComision.Visible = false;
            txtObservaciones.Text = "";

            rtnCliente.Text = "";
            rtnCliente.Value = DBNull.Value;
        }

        public bool IsOk(ref string sMessage)
        {
            if (((chkExento.Checked) && (txtExento.Text.Trim() == "")) ||
                    (txtCodigoVendedor.Text.Trim() == "") ||
                    ((esCredito) && (Convert.ToInt32(txtDias.Value) == 0)))
            {
                sMessage += "Error en las opciones de la factura.\nRevise si esta seleccionado Exento y no ha ingresado el Carner u Orden de Exencion.\nRevise si el Codigo de Vendedor ha sido ingresado o si la factura es al credito el numero de dias de credito es mayor que cero.";
                return false;
            }
            return true;
        }
        public void HabilitarDias()
        {
            txtDias.Enabled = true;
        }
        #endregion

        public string RTN_Cliente
        {
            get
            {
                return rtnCliente.Text;
            }
            set
            {
                rtnCliente.Text = value;
            }
        }

        public void RecuperarCotizacion(dsCotizacion dCotizacion)
        {
            dsCotizacion.cotizacionesRow cotizacion = (dsCotizacion.cotizacionesRow)dCotizacion.cotizaciones.Rows[0];

            if (!cotizacion.IscarnetexoneracoinimpuestoNull())
            {
                if (cotizacion.carnetexoneracoinimpuesto.Trim() != "")
                {
                    chkExento.Checked = true;
                    txtExento.Text = cotizacion.carnetexoneracoinimpuesto;
                }
            }
            txtCodigoVendedor.Text = cotizacion.codigovendedor;
            txtObservaciones.Text = cotizacion.observaciones;

            try
            {
                txtClienteExpertoID.Value = cotizacion.cliente_experto_id;
            }
            catch (Exception)
            {
                // ignored
            }
        }
        private void txtExento_Enter(object sender, EventArgs e)
        {
            txtExento.SelectAll();
        }
        private void txtDias_Enter(object sender, EventArgs e)
        {
            txtDias.SelectAll();
        }

        private void ultraLabel4_Click(object sender, EventArgs e)
        {

        }

        private void txtClienteExpertoID_ValueChanged(object sender, EventArgs e)
        {
            if (txtClienteExpertoID.Value != null && txtClienteExpertoID.Value != DBNull.Value)
            {
                ClienteLealtad cl = new ClienteLealtad(pscConnection);

                if (cl.RecuperarRegistro(Convert.ToInt32(txtClienteExpertoID.Value)))
                {
                    if (cl.Cliente_Activo)
                    {
                        if (cl.Tipo_Cliente == ClienteLealtad.TipoCliente_Lealtad.Cliente_Experto)
                        {
                            txtNombreClienteExperto.Value = cl.Nombres + " " + cl.Apellido1;
                            txtCodigoMecanico.Value = cl.ClienteID;

                            txtCodigoMecanico_Validated(sender, e);
                        }
                        else
                        {
                            CajaDialogo.Error("Solo se pueden adicionar clientes expertos.");
                            return;
                        }
                    }
                    else
                    {
                        CajaDialogo.Error("El cliente " + cl.Nombres + " " + cl.Apellido1 + " no esta activo en el sistema.");
                        return;
                    }
                }
                else
                {
                    CajaDialogo.Error("No se pudo recuperar el cliente experto.");
                }
            }

        }

        private void opcionGenerarComision_ValueChanged(object sender, EventArgs e)
        {
            if ((bool)opcionGenerarComision.Value)
            {
                cmdGenerarComision.Appearance.BackColor = System.Drawing.Color.LightGreen;
                cmdGenerarComision.Appearance.ForeColor = System.Drawing.Color.Black;
                cmdGenerarComision.Text = "Se genera la comisión de mecánico";
            }
            else
            {
                cmdGenerarComision.Appearance.BackColor = System.Drawing.Color.Red;
                cmdGenerarComision.Appearance.ForeColor = System.Drawing.Color.White;
                cmdGenerarComision.Text = "No se genera comisión de mecánico";
            }
        }

        private void cmdGenerarComision_Click(object sender, EventArgs e)
        {
            opcionGenerarComision.Value = !(bool)opcionGenerarComision.Value;
        }

        private void ultraLabel5_Click(object sender, EventArgs e)
        {

        }

        private void txtRTNCLIente_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                cmbIdentificacion.Focus();
                cmbIdentificacion.DropDown();
            }
        }

        private void cmbIdentificacion_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtObservaciones.Focus();
            }
        }

        private void cmbIdentificacion_Enter(object sender, EventArgs e)
        {

        }
        void aceptar()
        {
            TipoDocumentoExoneracion = TipoDocumentosExonerados.NoAplica;

            lblExento.Show();

            frmDatosExonerados frmDE = new frmDatosExonerados();

            if (frmDE.ShowDialog(this) == DialogResult.OK)
            {
                if (((frmDE.txtOrden.Text.Trim() == ""
                        && frmDE.txtRegistro.Text.Trim() == "")
                        && frmDE.txtConstancia.Text.Trim() == ""))
                {
                    MessageBox.Show("El campo esta vacio, revisar nuevamente!", "Verificar", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (frmDE.txtOrden.Text.Trim() == "" && frmDE.txtRegistro.Text.Trim() == "")
                {
                    txtExento.Value = frmDE.txtConstancia.Value;

                    lblExento.Text = "Constancia de Registro";
                    TipoDocumentoExoneracion = TipoDocumentosExonerados.Constancia;
                }
                else if (frmDE.txtRegistro.Text.Trim() == "" && frmDE.txtConstancia.Text.Trim() == "")
                {
                    txtExento.Value = frmDE.txtOrden.Value;

                    lblExento.Text = "Orden de Compra Exenta";
                    TipoDocumentoExoneracion = TipoDocumentosExonerados.Orden;

                }
                else if (frmDE.txtOrden.Text.Trim() == "" && frmDE.txtConstancia.Text.Trim() == "")
                {

                    txtExento.Value = frmDE.txtRegistro.Value;

                    lblExento.Text = "Registro de SAG";
                    TipoDocumentoExoneracion = TipoDocumentosExonerados.Registro;

                }
                else
                    MessageBox.Show("Debe ingresar solamente un dato del exonerado", "Verificar", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }

        }
        private void rtnCliente_Click(object sender, EventArgs e)
        {

        }

        private void rtnCliente_MouseClick(object sender, MouseEventArgs e)
        {

        }

        private void rtnCliente_DoubleClick(object sender, EventArgs e)
        {

        }

        private void cmdSeleccionarRtn_Click(object sender, EventArgs e)
        {
            onClickRtnIdentidad?.Invoke(sender, e);
        }

        private void txtCodigoVendedor_ValueChanged(object sender, EventArgs e)
        {

        }
    }
}
