namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    partial class frmRecuperarCotizacionesDeCallCenter
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("cotizaciones", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numero");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("fecha", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("vendedor");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sucursal");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("subtotal");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("total");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("recuperar", 0);
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRecuperarCotizacionesDeCallCenter));
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("producto", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigo");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cantidad");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grDetalleCotizaciones = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsCotizacionesRecientes1 = new dsCotizacionesRecientes();
            this.grDetalleProducto = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grDetalleCotizaciones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacionesRecientes1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grDetalleProducto)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 54);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.grDetalleCotizaciones);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grDetalleProducto);
            this.splitContainer1.Size = new System.Drawing.Size(830, 255);
            this.splitContainer1.SplitterDistance = 500;
            this.splitContainer1.SplitterWidth = 8;
            this.splitContainer1.TabIndex = 1;
            // 
            // grDetalleCotizaciones
            // 
            this.grDetalleCotizaciones.DataMember = "cotizaciones";
            this.grDetalleCotizaciones.DataSource = this.dsCotizacionesRecientes1;
            this.grDetalleCotizaciones.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance1.FontData.BoldAsString = "True";
            appearance1.FontData.SizeInPoints = 10F;
            appearance1.TextVAlignAsString = "Middle";
            ultraGridColumn1.CellAppearance = appearance1;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(81, 32);
            ultraGridColumn1.Width = 72;
            ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance2.FontData.SizeInPoints = 10F;
            appearance2.TextVAlignAsString = "Middle";
            ultraGridColumn2.CellAppearance = appearance2;
            ultraGridColumn2.Format = "dd/MM/yyyy hh:mm:ss tt";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(104, 32);
            ultraGridColumn2.Width = 121;
            ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance3.FontData.SizeInPoints = 10F;
            appearance3.TextVAlignAsString = "Middle";
            ultraGridColumn3.CellAppearance = appearance3;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(104, 32);
            ultraGridColumn3.Width = 114;
            ultraGridColumn4.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance4.FontData.SizeInPoints = 10F;
            appearance4.TextVAlignAsString = "Middle";
            ultraGridColumn4.CellAppearance = appearance4;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(27, 32);
            ultraGridColumn4.Width = 32;
            ultraGridColumn5.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance5.FontData.SizeInPoints = 10F;
            appearance5.TextHAlignAsString = "Right";
            appearance5.TextVAlignAsString = "Middle";
            ultraGridColumn5.CellAppearance = appearance5;
            ultraGridColumn5.Format = "###,##0.00";
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(71, 32);
            ultraGridColumn5.Width = 60;
            ultraGridColumn6.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance6.FontData.SizeInPoints = 10F;
            appearance6.TextHAlignAsString = "Right";
            appearance6.TextVAlignAsString = "Middle";
            ultraGridColumn6.CellAppearance = appearance6;
            ultraGridColumn6.Format = "###,##0.00";
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(87, 32);
            ultraGridColumn6.Width = 58;
            appearance19.FontData.SizeInPoints = 10F;
            appearance19.Image = resources.GetObject("appearance19.Image");
            appearance19.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance19.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appearance19.TextVAlignAsString = "Middle";
            ultraGridColumn7.CellAppearance = appearance19;
            appearance20.Image = resources.GetObject("appearance20.Image");
            appearance20.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance20.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn7.CellButtonAppearance = appearance20;
            ultraGridColumn7.Header.Caption = "Recuperar";
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(47, 32);
            ultraGridColumn7.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            ultraGridColumn7.Width = 35;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7});
            ultraGridBand1.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            this.grDetalleCotizaciones.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.BackColor2 = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.Color.White;
            this.grDetalleCotizaciones.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.grDetalleCotizaciones.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grDetalleCotizaciones.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.grDetalleCotizaciones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grDetalleCotizaciones.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grDetalleCotizaciones.Location = new System.Drawing.Point(0, 0);
            this.grDetalleCotizaciones.Name = "grDetalleCotizaciones";
            this.grDetalleCotizaciones.Size = new System.Drawing.Size(500, 255);
            this.grDetalleCotizaciones.TabIndex = 0;
            this.grDetalleCotizaciones.AfterRowActivate += new System.EventHandler(this.grDetalleCotizaciones_AfterRowActivate);
            this.grDetalleCotizaciones.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grDetalleCotizaciones_ClickCellButton);
            this.grDetalleCotizaciones.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraLabel1_KeyDown);
            // 
            // dsCotizacionesRecientes1
            // 
            this.dsCotizacionesRecientes1.DataSetName = "dsCotizacionesRecientes";
            this.dsCotizacionesRecientes1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // grDetalleProducto
            // 
            this.grDetalleProducto.DataMember = "producto";
            this.grDetalleProducto.DataSource = this.dsCotizacionesRecientes1;
            this.grDetalleProducto.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn8.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance8.FontData.SizeInPoints = 11F;
            ultraGridColumn8.CellAppearance = appearance8;
            ultraGridColumn8.Header.VisiblePosition = 0;
            ultraGridColumn8.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(0, 24);
            ultraGridColumn8.Width = 125;
            ultraGridColumn9.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance9.FontData.SizeInPoints = 11F;
            ultraGridColumn9.CellAppearance = appearance9;
            ultraGridColumn9.Header.VisiblePosition = 1;
            ultraGridColumn9.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(0, 24);
            ultraGridColumn9.Width = 158;
            ultraGridColumn10.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance10.FontData.SizeInPoints = 11F;
            appearance10.TextHAlignAsString = "Right";
            appearance10.TextVAlignAsString = "Middle";
            ultraGridColumn10.CellAppearance = appearance10;
            ultraGridColumn10.Header.VisiblePosition = 2;
            ultraGridColumn10.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(0, 24);
            ultraGridColumn10.Width = 46;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10});
            ultraGridBand2.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridBand2.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            this.grDetalleProducto.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.grDetalleProducto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grDetalleProducto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grDetalleProducto.Location = new System.Drawing.Point(0, 0);
            this.grDetalleProducto.Name = "grDetalleProducto";
            this.grDetalleProducto.Size = new System.Drawing.Size(322, 255);
            this.grDetalleProducto.TabIndex = 0;
            this.grDetalleProducto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraLabel1_KeyDown);
            // 
            // ultraLabel1
            // 
            appearance11.FontData.SizeInPoints = 14F;
            this.ultraLabel1.Appearance = appearance11;
            this.ultraLabel1.Location = new System.Drawing.Point(196, 16);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(449, 23);
            this.ultraLabel1.TabIndex = 2;
            this.ultraLabel1.Text = "Cotizaciones creadas en el Call Center (Recientes)";
            this.ultraLabel1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraLabel1_KeyDown);
            // 
            // frmRecuperarCotizacionesDeCallCenter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(831, 309);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRecuperarCotizacionesDeCallCenter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Recuperar Cotizaciones De Call Center";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraLabel1_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grDetalleCotizaciones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacionesRecientes1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grDetalleProducto)).EndInit();
            this.ResumeLayout(false);

        }

        private Infragistics.Win.UltraWinGrid.UltraGrid grDetalleCotizaciones;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Infragistics.Win.UltraWinGrid.UltraGrid grDetalleProducto;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private dsCotizacionesRecientes dsCotizacionesRecientes1;
    }
}
