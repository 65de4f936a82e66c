namespace Galnelin.Bodega
{
    partial class frmBuscarDocumento
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList ilImagenes;
        private System.Data.DataSet dsData;
        private System.Data.DataSet dsHeader;
        private System.Data.DataSet dsDetalle;

        private Galnelin.Core.ConnectionPool cpPool;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario, false.</param>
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

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBuscarDocumento));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton3 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton4 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grdDetalle = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grdRDetalle = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grdHeader = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grDetalleFacturas = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGrid2 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraGrid3 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ilImagenes = new System.Windows.Forms.ImageList();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtTicketID = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkTicketiD = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtFechaFin = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.cmdBuscar = new Infragistics.Win.Misc.UltraButton();
            this.txtFechaInicio = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.txtMontoFinal = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtMontoInicial = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.chkMonto = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.chkFecha = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtCliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkCliente = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtNumeroDoc = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkNumeroDoc = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
            this.cmdOk = new Infragistics.Win.Misc.UltraButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ultraPictureBox2 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.ultraTabControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.facturas_ticket = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.Factura_ck_NumeroTicket = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.facturas_dt_hasta = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.facturas_cmdBuscarFacturas = new Infragistics.Win.Misc.UltraButton();
            this.facturas_dt_desde = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.factura_monto_hasta = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.factura_monto_desde = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.Factura_ck_Monto = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.Factura_ck_Fecha = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.facturas_cliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.Factura_ck_Cliente = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.facturas_numero_documento = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.Factura_ck_NumeroDoc = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraButton3 = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalle)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdRDetalle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeader)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grDetalleFacturas)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid3)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTicketID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTicketiD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaFin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaInicio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMontoFinal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMontoInicial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFecha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumeroDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNumeroDoc)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl2)).BeginInit();
            this.ultraTabControl2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.facturas_ticket)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Factura_ck_NumeroTicket)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.facturas_dt_hasta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.facturas_dt_desde)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.factura_monto_hasta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.factura_monto_desde)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Factura_ck_Monto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Factura_ck_Fecha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.facturas_cliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Factura_ck_Cliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.facturas_numero_documento)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Factura_ck_NumeroDoc)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.grdDetalle);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 20);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(775, 258);
            // 
            // grdDetalle
            // 
            this.grdDetalle.DisplayLayout.AddNewBox.Prompt = "Add ...";
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.grdDetalle.DisplayLayout.Appearance = appearance1;
            this.grdDetalle.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.grdDetalle.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinGroup;
            this.grdDetalle.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdDetalle.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdDetalle.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grdDetalle.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdDetalle.DisplayLayout.Override.MaxSelectedRows = 1;
            this.grdDetalle.DisplayLayout.Override.NullText = "";
            this.grdDetalle.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.grdDetalle.DisplayLayout.Override.TipStyleRowConnector = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.grdDetalle.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.grdDetalle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDetalle.Location = new System.Drawing.Point(0, 0);
            this.grdDetalle.Name = "grdDetalle";
            this.grdDetalle.Size = new System.Drawing.Size(775, 258);
            this.grdDetalle.TabIndex = 0;
            this.grdDetalle.BeforeRowActivate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.grdDetalle_BeforeRowActivate);
            this.grdDetalle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdDetalle_KeyDown);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.grdRDetalle);
            this.ultraTabPageControl2.Controls.Add(this.grdHeader);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(775, 258);
            // 
            // grdRDetalle
            // 
            this.grdRDetalle.DisplayLayout.AddNewBox.Prompt = "Add ...";
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.grdRDetalle.DisplayLayout.Appearance = appearance2;
            this.grdRDetalle.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.grdRDetalle.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdRDetalle.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdRDetalle.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grdRDetalle.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdRDetalle.DisplayLayout.Override.MaxSelectedCells = 0;
            this.grdRDetalle.DisplayLayout.Override.NullText = "";
            this.grdRDetalle.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.grdRDetalle.DisplayLayout.Override.TipStyleRowConnector = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.grdRDetalle.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.grdRDetalle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdRDetalle.Location = new System.Drawing.Point(228, 0);
            this.grdRDetalle.Name = "grdRDetalle";
            this.grdRDetalle.Size = new System.Drawing.Size(547, 258);
            this.grdRDetalle.TabIndex = 1;
            this.grdRDetalle.Text = "Detalle";
            // 
            // grdHeader
            // 
            this.grdHeader.DisplayLayout.AddNewBox.Prompt = "Add ...";
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.grdHeader.DisplayLayout.Appearance = appearance3;
            ultraGridBand1.CardSettings.LabelWidth = 90;
            ultraGridBand1.CardSettings.Style = Infragistics.Win.UltraWinGrid.CardStyle.StandardLabels;
            ultraGridBand1.CardView = true;
            this.grdHeader.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grdHeader.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.grdHeader.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdHeader.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdHeader.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grdHeader.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdHeader.DisplayLayout.Override.MaxSelectedCells = 1;
            this.grdHeader.DisplayLayout.Override.NullText = "";
            this.grdHeader.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.grdHeader.DisplayLayout.Override.TipStyleRowConnector = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.grdHeader.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.grdHeader.Dock = System.Windows.Forms.DockStyle.Left;
            this.grdHeader.Location = new System.Drawing.Point(0, 0);
            this.grdHeader.Name = "grdHeader";
            this.grdHeader.Size = new System.Drawing.Size(228, 258);
            this.grdHeader.TabIndex = 0;
            this.grdHeader.Text = "Factura/Cotización";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.grDetalleFacturas);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(1, 20);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(768, 252);
            // 
            // grDetalleFacturas
            // 
            this.grDetalleFacturas.DisplayLayout.AddNewBox.Prompt = "Add ...";
            appearance4.BackColor = System.Drawing.Color.White;
            appearance4.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.grDetalleFacturas.DisplayLayout.Appearance = appearance4;
            this.grDetalleFacturas.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.grDetalleFacturas.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinGroup;
            this.grDetalleFacturas.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grDetalleFacturas.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grDetalleFacturas.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grDetalleFacturas.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grDetalleFacturas.DisplayLayout.Override.MaxSelectedRows = 1;
            this.grDetalleFacturas.DisplayLayout.Override.NullText = "";
            this.grDetalleFacturas.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.grDetalleFacturas.DisplayLayout.Override.TipStyleRowConnector = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.grDetalleFacturas.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.grDetalleFacturas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grDetalleFacturas.Location = new System.Drawing.Point(0, 0);
            this.grDetalleFacturas.Name = "grDetalleFacturas";
            this.grDetalleFacturas.Size = new System.Drawing.Size(768, 252);
            this.grDetalleFacturas.TabIndex = 0;
            this.grDetalleFacturas.BeforeRowActivate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.grDetalleFacturas_BeforeRowActivate);
            this.grDetalleFacturas.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grDetalleFacturas_KeyDown);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.ultraGrid2);
            this.ultraTabPageControl4.Controls.Add(this.ultraGrid3);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(768, 252);
            // 
            // ultraGrid2
            // 
            this.ultraGrid2.DisplayLayout.AddNewBox.Prompt = "Add ...";
            appearance5.BackColor = System.Drawing.Color.White;
            appearance5.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraGrid2.DisplayLayout.Appearance = appearance5;
            this.ultraGrid2.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.ultraGrid2.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid2.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid2.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGrid2.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid2.DisplayLayout.Override.MaxSelectedCells = 0;
            this.ultraGrid2.DisplayLayout.Override.NullText = "";
            this.ultraGrid2.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.ultraGrid2.DisplayLayout.Override.TipStyleRowConnector = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.ultraGrid2.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.ultraGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid2.Location = new System.Drawing.Point(228, 0);
            this.ultraGrid2.Name = "ultraGrid2";
            this.ultraGrid2.Size = new System.Drawing.Size(540, 252);
            this.ultraGrid2.TabIndex = 1;
            this.ultraGrid2.Text = "Detalle";
            // 
            // ultraGrid3
            // 
            this.ultraGrid3.DisplayLayout.AddNewBox.Prompt = "Add ...";
            appearance6.BackColor = System.Drawing.Color.White;
            appearance6.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraGrid3.DisplayLayout.Appearance = appearance6;
            ultraGridBand2.CardSettings.LabelWidth = 90;
            ultraGridBand2.CardSettings.Style = Infragistics.Win.UltraWinGrid.CardStyle.StandardLabels;
            ultraGridBand2.CardView = true;
            this.ultraGrid3.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.ultraGrid3.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.ultraGrid3.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid3.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid3.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGrid3.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid3.DisplayLayout.Override.MaxSelectedCells = 1;
            this.ultraGrid3.DisplayLayout.Override.NullText = "";
            this.ultraGrid3.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.ultraGrid3.DisplayLayout.Override.TipStyleRowConnector = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.ultraGrid3.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.ultraGrid3.Dock = System.Windows.Forms.DockStyle.Left;
            this.ultraGrid3.Location = new System.Drawing.Point(0, 0);
            this.ultraGrid3.Name = "ultraGrid3";
            this.ultraGrid3.Size = new System.Drawing.Size(228, 252);
            this.ultraGrid3.TabIndex = 0;
            this.ultraGrid3.Text = "Factura/Cotización";
            // 
            // ilImagenes
            // 
            this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
            this.ilImagenes.TransparentColor = System.Drawing.Color.White;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(800, 483);
            this.tabControl1.TabIndex = 17;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(792, 457);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Cotizaciones";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.ultraPictureBox1);
            this.groupBox1.Controls.Add(this.ultraTabControl1);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(793, 457);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // ultraPictureBox1
            // 
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox1.Image = ((object)(resources.GetObject("ultraPictureBox1.Image")));
            this.ultraPictureBox1.Location = new System.Drawing.Point(8, 14);
            this.ultraPictureBox1.Name = "ultraPictureBox1";
            this.ultraPictureBox1.Size = new System.Drawing.Size(102, 103);
            this.ultraPictureBox1.TabIndex = 10;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Location = new System.Drawing.Point(8, 123);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(777, 279);
            this.ultraTabControl1.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2003;
            this.ultraTabControl1.TabIndex = 7;
            ultraTab1.Key = "consulta";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Consulta";
            ultraTab2.Key = "resumen";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Resumen";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(775, 258);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.txtTicketID);
            this.groupBox2.Controls.Add(this.chkTicketiD);
            this.groupBox2.Controls.Add(this.txtFechaFin);
            this.groupBox2.Controls.Add(this.cmdBuscar);
            this.groupBox2.Controls.Add(this.txtFechaInicio);
            this.groupBox2.Controls.Add(this.ultraLabel2);
            this.groupBox2.Controls.Add(this.txtMontoFinal);
            this.groupBox2.Controls.Add(this.txtMontoInicial);
            this.groupBox2.Controls.Add(this.chkMonto);
            this.groupBox2.Controls.Add(this.ultraLabel1);
            this.groupBox2.Controls.Add(this.chkFecha);
            this.groupBox2.Controls.Add(this.txtCliente);
            this.groupBox2.Controls.Add(this.chkCliente);
            this.groupBox2.Controls.Add(this.txtNumeroDoc);
            this.groupBox2.Controls.Add(this.chkNumeroDoc);
            this.groupBox2.Location = new System.Drawing.Point(116, 14);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(669, 100);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Buscar Por:";
            // 
            // txtTicketID
            // 
            this.txtTicketID.Location = new System.Drawing.Point(111, 69);
            this.txtTicketID.Name = "txtTicketID";
            this.txtTicketID.Size = new System.Drawing.Size(100, 22);
            this.txtTicketID.TabIndex = 16;
            // 
            // chkTicketiD
            // 
            this.chkTicketiD.Location = new System.Drawing.Point(8, 71);
            this.chkTicketiD.Name = "chkTicketiD";
            this.chkTicketiD.Size = new System.Drawing.Size(124, 20);
            this.chkTicketiD.TabIndex = 15;
            this.chkTicketiD.Text = "Número Ticket:";
            // 
            // txtFechaFin
            // 
            this.txtFechaFin.DateButtons.Add(dateButton1);
            this.txtFechaFin.Location = new System.Drawing.Point(449, 19);
            this.txtFechaFin.Name = "txtFechaFin";
            this.txtFechaFin.NonAutoSizeHeight = 21;
            this.txtFechaFin.Size = new System.Drawing.Size(103, 21);
            this.txtFechaFin.TabIndex = 14;
            this.txtFechaFin.Value = new System.DateTime(2016, 5, 17, 0, 0, 0, 0);
            // 
            // cmdBuscar
            // 
            appearance7.Image = Resource1.zoom_in;
            appearance7.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdBuscar.Appearance = appearance7;
            this.cmdBuscar.ImageList = this.ilImagenes;
            this.cmdBuscar.Location = new System.Drawing.Point(558, 17);
            this.cmdBuscar.Name = "cmdBuscar";
            this.cmdBuscar.Size = new System.Drawing.Size(85, 47);
            this.cmdBuscar.TabIndex = 8;
            this.cmdBuscar.Text = "Buscar (F4)";
            this.cmdBuscar.Click += new System.EventHandler(this.cmdBuscar_Click_1);
            // 
            // txtFechaInicio
            // 
            this.txtFechaInicio.DateButtons.Add(dateButton2);
            this.txtFechaInicio.Location = new System.Drawing.Point(303, 20);
            this.txtFechaInicio.Name = "txtFechaInicio";
            this.txtFechaInicio.NonAutoSizeHeight = 21;
            this.txtFechaInicio.Size = new System.Drawing.Size(103, 21);
            this.txtFechaInicio.TabIndex = 13;
            this.txtFechaInicio.Value = new System.DateTime(2016, 5, 17, 0, 0, 0, 0);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(412, 48);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(36, 16);
            this.ultraLabel2.TabIndex = 12;
            this.ultraLabel2.Text = "hasta";
            // 
            // txtMontoFinal
            // 
            this.txtMontoFinal.Enabled = false;
            this.txtMontoFinal.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtMontoFinal.FormatString = "#,##0.00";
            this.txtMontoFinal.Location = new System.Drawing.Point(448, 44);
            this.txtMontoFinal.Name = "txtMontoFinal";
            this.txtMontoFinal.Size = new System.Drawing.Size(104, 22);
            this.txtMontoFinal.TabIndex = 11;
            // 
            // txtMontoInicial
            // 
            this.txtMontoInicial.Enabled = false;
            this.txtMontoInicial.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtMontoInicial.FormatString = "#,##0.00";
            this.txtMontoInicial.Location = new System.Drawing.Point(304, 44);
            this.txtMontoInicial.Name = "txtMontoInicial";
            this.txtMontoInicial.Size = new System.Drawing.Size(104, 22);
            this.txtMontoInicial.TabIndex = 10;
            // 
            // chkMonto
            // 
            this.chkMonto.Location = new System.Drawing.Point(244, 44);
            this.chkMonto.Name = "chkMonto";
            this.chkMonto.Size = new System.Drawing.Size(60, 20);
            this.chkMonto.TabIndex = 9;
            this.chkMonto.Text = "Monto:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(412, 22);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(36, 16);
            this.ultraLabel1.TabIndex = 6;
            this.ultraLabel1.Text = "hasta";
            // 
            // chkFecha
            // 
            this.chkFecha.Location = new System.Drawing.Point(244, 20);
            this.chkFecha.Name = "chkFecha";
            this.chkFecha.Size = new System.Drawing.Size(60, 20);
            this.chkFecha.TabIndex = 4;
            this.chkFecha.Text = "Fecha:";
            // 
            // txtCliente
            // 
            this.txtCliente.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCliente.Enabled = false;
            this.txtCliente.Location = new System.Drawing.Point(111, 44);
            this.txtCliente.Name = "txtCliente";
            this.txtCliente.Size = new System.Drawing.Size(129, 22);
            this.txtCliente.TabIndex = 3;
            // 
            // chkCliente
            // 
            this.chkCliente.Location = new System.Drawing.Point(8, 45);
            this.chkCliente.Name = "chkCliente";
            this.chkCliente.Size = new System.Drawing.Size(96, 20);
            this.chkCliente.TabIndex = 2;
            this.chkCliente.Text = "Cliente:";
            this.chkCliente.CheckedChanged += new System.EventHandler(this.chkCliente_CheckedChanged_1);
            // 
            // txtNumeroDoc
            // 
            this.txtNumeroDoc.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtNumeroDoc.Location = new System.Drawing.Point(111, 19);
            this.txtNumeroDoc.Name = "txtNumeroDoc";
            this.txtNumeroDoc.Size = new System.Drawing.Size(129, 22);
            this.txtNumeroDoc.TabIndex = 0;
            // 
            // chkNumeroDoc
            // 
            this.chkNumeroDoc.Checked = true;
            this.chkNumeroDoc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNumeroDoc.Location = new System.Drawing.Point(8, 20);
            this.chkNumeroDoc.Name = "chkNumeroDoc";
            this.chkNumeroDoc.Size = new System.Drawing.Size(96, 20);
            this.chkNumeroDoc.TabIndex = 1;
            this.chkNumeroDoc.Text = "Numero Doc.:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmdCancelar);
            this.panel1.Controls.Add(this.cmdOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 406);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(787, 48);
            this.panel1.TabIndex = 9;
            // 
            // cmdCancelar
            // 
            this.cmdCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance8.Image = Resource1.cancel;
            appearance8.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance8.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdCancelar.Appearance = appearance8;
            this.cmdCancelar.ImageList = this.ilImagenes;
            this.cmdCancelar.Location = new System.Drawing.Point(682, 5);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new System.Drawing.Size(96, 40);
            this.cmdCancelar.TabIndex = 6;
            this.cmdCancelar.Text = "Cancelar (Esc)";
            this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance9.Image = Resource1.accept;
            appearance9.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance9.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdOk.Appearance = appearance9;
            this.cmdOk.ImageList = this.ilImagenes;
            this.cmdOk.Location = new System.Drawing.Point(578, 5);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(96, 40);
            this.cmdOk.TabIndex = 5;
            this.cmdOk.Text = "Aceptar (F9)";
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(792, 457);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Facturas";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.LightSteelBlue;
            this.groupBox3.Controls.Add(this.ultraPictureBox2);
            this.groupBox3.Controls.Add(this.ultraTabControl2);
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Controls.Add(this.panel2);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.ForeColor = System.Drawing.Color.Black;
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(786, 451);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            // 
            // ultraPictureBox2
            // 
            this.ultraPictureBox2.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox2.Image = ((object)(resources.GetObject("ultraPictureBox2.Image")));
            this.ultraPictureBox2.Location = new System.Drawing.Point(8, 14);
            this.ultraPictureBox2.Name = "ultraPictureBox2";
            this.ultraPictureBox2.Size = new System.Drawing.Size(102, 103);
            this.ultraPictureBox2.TabIndex = 10;
            // 
            // ultraTabControl2
            // 
            this.ultraTabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTabControl2.Controls.Add(this.ultraTabSharedControlsPage2);
            this.ultraTabControl2.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl2.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl2.Location = new System.Drawing.Point(8, 123);
            this.ultraTabControl2.Name = "ultraTabControl2";
            this.ultraTabControl2.SharedControlsPage = this.ultraTabSharedControlsPage2;
            this.ultraTabControl2.Size = new System.Drawing.Size(770, 273);
            this.ultraTabControl2.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2003;
            this.ultraTabControl2.TabIndex = 7;
            ultraTab3.Key = "consulta";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "Consulta";
            ultraTab4.Key = "resumen";
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "Resumen";
            this.ultraTabControl2.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab3,
            ultraTab4});
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(768, 252);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.facturas_ticket);
            this.groupBox4.Controls.Add(this.Factura_ck_NumeroTicket);
            this.groupBox4.Controls.Add(this.facturas_dt_hasta);
            this.groupBox4.Controls.Add(this.facturas_cmdBuscarFacturas);
            this.groupBox4.Controls.Add(this.facturas_dt_desde);
            this.groupBox4.Controls.Add(this.ultraLabel3);
            this.groupBox4.Controls.Add(this.factura_monto_hasta);
            this.groupBox4.Controls.Add(this.factura_monto_desde);
            this.groupBox4.Controls.Add(this.Factura_ck_Monto);
            this.groupBox4.Controls.Add(this.ultraLabel4);
            this.groupBox4.Controls.Add(this.Factura_ck_Fecha);
            this.groupBox4.Controls.Add(this.facturas_cliente);
            this.groupBox4.Controls.Add(this.Factura_ck_Cliente);
            this.groupBox4.Controls.Add(this.facturas_numero_documento);
            this.groupBox4.Controls.Add(this.Factura_ck_NumeroDoc);
            this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox4.Location = new System.Drawing.Point(116, 14);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(662, 100);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Buscar Por:";
            // 
            // facturas_ticket
            // 
            this.facturas_ticket.Location = new System.Drawing.Point(111, 69);
            this.facturas_ticket.Name = "facturas_ticket";
            this.facturas_ticket.Size = new System.Drawing.Size(100, 22);
            this.facturas_ticket.TabIndex = 16;
            // 
            // Factura_ck_NumeroTicket
            // 
            this.Factura_ck_NumeroTicket.Location = new System.Drawing.Point(8, 71);
            this.Factura_ck_NumeroTicket.Name = "Factura_ck_NumeroTicket";
            this.Factura_ck_NumeroTicket.Size = new System.Drawing.Size(124, 20);
            this.Factura_ck_NumeroTicket.TabIndex = 15;
            this.Factura_ck_NumeroTicket.Text = "Número Ticket:";
            // 
            // facturas_dt_hasta
            // 
            this.facturas_dt_hasta.DateButtons.Add(dateButton3);
            this.facturas_dt_hasta.Location = new System.Drawing.Point(449, 19);
            this.facturas_dt_hasta.Name = "facturas_dt_hasta";
            this.facturas_dt_hasta.NonAutoSizeHeight = 21;
            this.facturas_dt_hasta.Size = new System.Drawing.Size(103, 21);
            this.facturas_dt_hasta.TabIndex = 14;
            this.facturas_dt_hasta.Value = new System.DateTime(2016, 5, 17, 0, 0, 0, 0);
            // 
            // facturas_cmdBuscarFacturas
            // 
            appearance10.Image = Resource1.zoom_in;
            appearance10.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.facturas_cmdBuscarFacturas.Appearance = appearance10;
            this.facturas_cmdBuscarFacturas.ImageList = this.ilImagenes;
            this.facturas_cmdBuscarFacturas.Location = new System.Drawing.Point(558, 17);
            this.facturas_cmdBuscarFacturas.Name = "facturas_cmdBuscarFacturas";
            this.facturas_cmdBuscarFacturas.Size = new System.Drawing.Size(85, 47);
            this.facturas_cmdBuscarFacturas.TabIndex = 8;
            this.facturas_cmdBuscarFacturas.Text = "Buscar (F4)";
            this.facturas_cmdBuscarFacturas.Click += new System.EventHandler(this.facturas_cmdBuscarFacturas_Click);
            // 
            // facturas_dt_desde
            // 
            this.facturas_dt_desde.DateButtons.Add(dateButton4);
            this.facturas_dt_desde.Location = new System.Drawing.Point(303, 20);
            this.facturas_dt_desde.Name = "facturas_dt_desde";
            this.facturas_dt_desde.NonAutoSizeHeight = 21;
            this.facturas_dt_desde.Size = new System.Drawing.Size(103, 21);
            this.facturas_dt_desde.TabIndex = 13;
            this.facturas_dt_desde.Value = new System.DateTime(2016, 5, 17, 0, 0, 0, 0);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(412, 48);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(36, 16);
            this.ultraLabel3.TabIndex = 12;
            this.ultraLabel3.Text = "hasta";
            // 
            // factura_monto_hasta
            // 
            this.factura_monto_hasta.Enabled = false;
            this.factura_monto_hasta.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.factura_monto_hasta.FormatString = "#,##0.00";
            this.factura_monto_hasta.Location = new System.Drawing.Point(448, 44);
            this.factura_monto_hasta.Name = "factura_monto_hasta";
            this.factura_monto_hasta.Size = new System.Drawing.Size(104, 22);
            this.factura_monto_hasta.TabIndex = 11;
            // 
            // factura_monto_desde
            // 
            this.factura_monto_desde.Enabled = false;
            this.factura_monto_desde.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.factura_monto_desde.FormatString = "#,##0.00";
            this.factura_monto_desde.Location = new System.Drawing.Point(304, 44);
            this.factura_monto_desde.Name = "factura_monto_desde";
            this.factura_monto_desde.Size = new System.Drawing.Size(104, 22);
            this.factura_monto_desde.TabIndex = 10;
            // 
            // Factura_ck_Monto
            // 
            this.Factura_ck_Monto.Location = new System.Drawing.Point(244, 44);
            this.Factura_ck_Monto.Name = "Factura_ck_Monto";
            this.Factura_ck_Monto.Size = new System.Drawing.Size(60, 20);
            this.Factura_ck_Monto.TabIndex = 9;
            this.Factura_ck_Monto.Text = "Monto:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(412, 22);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(36, 16);
            this.ultraLabel4.TabIndex = 6;
            this.ultraLabel4.Text = "hasta";
            // 
            // Factura_ck_Fecha
            // 
            this.Factura_ck_Fecha.Location = new System.Drawing.Point(244, 20);
            this.Factura_ck_Fecha.Name = "Factura_ck_Fecha";
            this.Factura_ck_Fecha.Size = new System.Drawing.Size(60, 20);
            this.Factura_ck_Fecha.TabIndex = 4;
            this.Factura_ck_Fecha.Text = "Fecha:";
            // 
            // facturas_cliente
            // 
            this.facturas_cliente.Enabled = false;
            this.facturas_cliente.Location = new System.Drawing.Point(111, 44);
            this.facturas_cliente.Name = "facturas_cliente";
            this.facturas_cliente.Size = new System.Drawing.Size(129, 22);
            this.facturas_cliente.TabIndex = 3;
            // 
            // Factura_ck_Cliente
            // 
            this.Factura_ck_Cliente.Location = new System.Drawing.Point(8, 45);
            this.Factura_ck_Cliente.Name = "Factura_ck_Cliente";
            this.Factura_ck_Cliente.Size = new System.Drawing.Size(96, 20);
            this.Factura_ck_Cliente.TabIndex = 2;
            this.Factura_ck_Cliente.Text = "Cliente:";
            // 
            // facturas_numero_documento
            // 
            this.facturas_numero_documento.Location = new System.Drawing.Point(111, 19);
            this.facturas_numero_documento.Name = "facturas_numero_documento";
            this.facturas_numero_documento.Size = new System.Drawing.Size(129, 22);
            this.facturas_numero_documento.TabIndex = 0;
            // 
            // Factura_ck_NumeroDoc
            // 
            this.Factura_ck_NumeroDoc.Checked = true;
            this.Factura_ck_NumeroDoc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Factura_ck_NumeroDoc.Location = new System.Drawing.Point(8, 20);
            this.Factura_ck_NumeroDoc.Name = "Factura_ck_NumeroDoc";
            this.Factura_ck_NumeroDoc.Size = new System.Drawing.Size(96, 20);
            this.Factura_ck_NumeroDoc.TabIndex = 1;
            this.Factura_ck_NumeroDoc.Text = "Numero Doc.:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ultraButton2);
            this.panel2.Controls.Add(this.ultraButton3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 400);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(780, 48);
            this.panel2.TabIndex = 9;
            // 
            // ultraButton2
            // 
            this.ultraButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance11.Image = Resource1.cancel;
            appearance11.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance11.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.ultraButton2.Appearance = appearance11;
            this.ultraButton2.ImageList = this.ilImagenes;
            this.ultraButton2.Location = new System.Drawing.Point(675, 5);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(96, 40);
            this.ultraButton2.TabIndex = 6;
            this.ultraButton2.Text = "Cancelar (Esc)";
            this.ultraButton2.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // ultraButton3
            // 
            this.ultraButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance12.Image = Resource1.accept;
            appearance12.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance12.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.ultraButton3.Appearance = appearance12;
            this.ultraButton3.ImageList = this.ilImagenes;
            this.ultraButton3.Location = new System.Drawing.Point(571, 5);
            this.ultraButton3.Name = "ultraButton3";
            this.ultraButton3.Size = new System.Drawing.Size(96, 40);
            this.ultraButton3.TabIndex = 5;
            this.ultraButton3.Text = "Aceptar (F9)";
            this.ultraButton3.Click += new System.EventHandler(this.ultraButton3_Click);
            // 
            // frmBuscarDocumento
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(800, 483);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "frmBuscarDocumento";
            this.ShowInTaskbar = false;
            this.Text = "Buscar Documento";
            this.Load += new System.EventHandler(this.frmBuscarDocumento_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmBuscarDocumento_KeyDown_1);
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalle)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdRDetalle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeader)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grDetalleFacturas)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid3)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTicketID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTicketiD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaFin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaInicio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMontoFinal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMontoInicial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFecha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumeroDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNumeroDoc)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl2)).EndInit();
            this.ultraTabControl2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.facturas_ticket)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Factura_ck_NumeroTicket)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.facturas_dt_hasta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.facturas_dt_desde)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.factura_monto_hasta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.factura_monto_desde)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Factura_ck_Monto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Factura_ck_Fecha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.facturas_cliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Factura_ck_Cliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.facturas_numero_documento)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Factura_ck_NumeroDoc)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
