namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    partial class frmConsultaSaldosClientesCreditoParaAutorizacion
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cuentacredito", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("limitecredito", 1);
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("saldocuenta", 2);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("saldovencido", 3);
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("verestadocuenta", 4);
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConsultaSaldosClientesCreditoParaAutorizacion));
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            this.grdDetalle = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmdAutorizar = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtTotalAFacturar = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblTotalAFacturar = new Infragistics.Win.Misc.UltraLabel();
            this.lblExcedeLimiteCredito = new Infragistics.Win.Misc.UltraLabel();
            this.lblSaldosVencidos = new Infragistics.Win.Misc.UltraLabel();
            this.lblSaldosVencidosExcedeLimiteCredito = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalle)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotalAFacturar)).BeginInit();
            this.SuspendLayout();
            // 
            // grdDetalle
            // 
            this.grdDetalle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdDetalle.DisplayLayout.AutoFitColumns = true;
            ultraGridColumn1.Header.Caption = "Cuenta Credito";
            ultraGridColumn1.Width = 69;
            appearance1.TextHAlign = Infragistics.Win.HAlign.Right;
            ultraGridColumn2.CellAppearance = appearance1;
            ultraGridColumn2.DataType = typeof(decimal);
            ultraGridColumn2.Format = "#,##0.00";
            ultraGridColumn2.Header.Caption = "Limite Credito";
            ultraGridColumn2.Width = 95;
            appearance2.TextHAlign = Infragistics.Win.HAlign.Right;
            ultraGridColumn3.CellAppearance = appearance2;
            ultraGridColumn3.DataType = typeof(decimal);
            ultraGridColumn3.Format = "#,##0.00";
            ultraGridColumn3.Header.Caption = "Saldo Cuenta";
            ultraGridColumn3.Width = 91;
            appearance3.ForeColor = System.Drawing.Color.Red;
            appearance3.TextHAlign = Infragistics.Win.HAlign.Right;
            ultraGridColumn4.CellAppearance = appearance3;
            ultraGridColumn4.DataType = typeof(decimal);
            ultraGridColumn4.Format = "#,##0.00";
            ultraGridColumn4.Header.Caption = "Saldo Vencido";
            ultraGridColumn4.Width = 97;
            appearance4.TextHAlign = Infragistics.Win.HAlign.Center;
            ultraGridColumn5.CellAppearance = appearance4;
            ultraGridColumn5.DefaultCellValue = "Ver Estado Cuenta";
            ultraGridColumn5.Header.Caption = "Ver Estado Cuenta";
            ultraGridColumn5.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            ultraGridColumn5.Width = 76;
            ultraGridBand1.Columns.Add(ultraGridColumn1);
            ultraGridBand1.Columns.Add(ultraGridColumn2);
            ultraGridBand1.Columns.Add(ultraGridColumn3);
            ultraGridBand1.Columns.Add(ultraGridColumn4);
            ultraGridBand1.Columns.Add(ultraGridColumn5);
            this.grdDetalle.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance5.BackColor = System.Drawing.Color.White;
            appearance5.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.FontData.BoldAsString = "True";
            appearance5.ForeColor = System.Drawing.Color.Black;
            this.grdDetalle.DisplayLayout.Override.ActiveRowAppearance = appearance5;
            this.grdDetalle.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdDetalle.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdDetalle.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdDetalle.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            appearance6.BackColor = System.Drawing.Color.White;
            appearance6.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.grdDetalle.DisplayLayout.Override.SummaryFooterAppearance = appearance6;
            appearance7.BackColor = System.Drawing.Color.White;
            appearance7.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.grdDetalle.DisplayLayout.Override.SummaryValueAppearance = appearance7;
            this.grdDetalle.Location = new System.Drawing.Point(6, 44);
            this.grdDetalle.Name = "grdDetalle";
            this.grdDetalle.Size = new System.Drawing.Size(449, 195);
            this.grdDetalle.TabIndex = 0;
            this.grdDetalle.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdDetalle_ClickCellButton);
            this.grdDetalle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdDetalle_KeyDown_1);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmdAutorizar);
            this.panel1.Controls.Add(this.cmdCancelar);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 278);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(471, 38);
            this.panel1.TabIndex = 0;
            // 
            // cmdAutorizar
            // 
            this.cmdAutorizar.Anchor = System.Windows.Forms.AnchorStyles.Right;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.Color.White;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance8.Image = resources.GetObject("appearance8.Image");
            this.cmdAutorizar.Appearance = appearance8;
            this.cmdAutorizar.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003ToolbarButton;
            this.cmdAutorizar.FlatMode = true;
            this.cmdAutorizar.Location = new System.Drawing.Point(237, 3);
            this.cmdAutorizar.Name = "cmdAutorizar";
            this.cmdAutorizar.Size = new System.Drawing.Size(110, 33);
            this.cmdAutorizar.SupportThemes = false;
            this.cmdAutorizar.TabIndex = 0;
            this.cmdAutorizar.Text = "Autorizar [F5]";
            this.cmdAutorizar.Click += new System.EventHandler(this.cmdAutorizar_Click);
            this.cmdAutorizar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdDetalle_KeyDown_1);
            // 
            // cmdCancelar
            // 
            this.cmdCancelar.Anchor = System.Windows.Forms.AnchorStyles.Right;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.Color.White;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance9.Image = resources.GetObject("appearance9.Image");
            this.cmdCancelar.Appearance = appearance9;
            this.cmdCancelar.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003ToolbarButton;
            this.cmdCancelar.FlatMode = true;
            this.cmdCancelar.Location = new System.Drawing.Point(350, 3);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new System.Drawing.Size(110, 33);
            this.cmdCancelar.SupportThemes = false;
            this.cmdCancelar.TabIndex = 1;
            this.cmdCancelar.Text = "Cancelar [ F12 ]";
            this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
            this.cmdCancelar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdDetalle_KeyDown_1);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lblSaldosVencidosExcedeLimiteCredito);
            this.groupBox1.Controls.Add(this.lblSaldosVencidos);
            this.groupBox1.Controls.Add(this.lblExcedeLimiteCredito);
            this.groupBox1.Controls.Add(this.txtTotalAFacturar);
            this.groupBox1.Controls.Add(this.lblTotalAFacturar);
            this.groupBox1.Controls.Add(this.grdDetalle);
            this.groupBox1.Location = new System.Drawing.Point(5, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(461, 274);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Cuentas Asociadas al Cliente";
            // 
            // txtTotalAFacturar
            // 
            this.txtTotalAFacturar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance10.BackColor2 = System.Drawing.Color.White;
            appearance10.BackColorDisabled2 = System.Drawing.Color.White;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance10.ForeColor = System.Drawing.Color.Black;
            appearance10.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtTotalAFacturar.Appearance = appearance10;
            this.txtTotalAFacturar.Enabled = false;
            this.txtTotalAFacturar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTotalAFacturar.Location = new System.Drawing.Point(304, 243);
            this.txtTotalAFacturar.Name = "txtTotalAFacturar";
            this.txtTotalAFacturar.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtTotalAFacturar.Size = new System.Drawing.Size(151, 26);
            this.txtTotalAFacturar.TabIndex = 1;
            this.txtTotalAFacturar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdDetalle_KeyDown_1);
            // 
            // lblTotalAFacturar
            // 
            this.lblTotalAFacturar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTotalAFacturar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalAFacturar.Location = new System.Drawing.Point(134, 249);
            this.lblTotalAFacturar.Name = "lblTotalAFacturar";
            this.lblTotalAFacturar.Size = new System.Drawing.Size(270, 20);
            this.lblTotalAFacturar.TabIndex = 1;
            this.lblTotalAFacturar.Text = "TOTAL A FACTURAR:";
            // 
            // lblExcedeLimiteCredito
            // 
            appearance11.FontData.BoldAsString = "True";
            appearance11.ForeColor = System.Drawing.Color.Green;
            appearance11.TextHAlign = Infragistics.Win.HAlign.Center;
            this.lblExcedeLimiteCredito.Appearance = appearance11;
            this.lblExcedeLimiteCredito.Location = new System.Drawing.Point(3, 21);
            this.lblExcedeLimiteCredito.Name = "lblExcedeLimiteCredito";
            this.lblExcedeLimiteCredito.Size = new System.Drawing.Size(454, 19);
            this.lblExcedeLimiteCredito.TabIndex = 3;
            this.lblExcedeLimiteCredito.Text = "CLIENTE EXCEDE EL LIMITE DE CREDITO";
            this.lblExcedeLimiteCredito.Visible = false;
            // 
            // lblSaldosVencidos
            // 
            appearance12.FontData.BoldAsString = "True";
            appearance12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            appearance12.TextHAlign = Infragistics.Win.HAlign.Center;
            this.lblSaldosVencidos.Appearance = appearance12;
            this.lblSaldosVencidos.Location = new System.Drawing.Point(3, 21);
            this.lblSaldosVencidos.Name = "lblSaldosVencidos";
            this.lblSaldosVencidos.Size = new System.Drawing.Size(454, 19);
            this.lblSaldosVencidos.TabIndex = 4;
            this.lblSaldosVencidos.Text = "CLIENTE TIENE SALDOS VENCIDOS";
            this.lblSaldosVencidos.Visible = false;
            // 
            // lblSaldosVencidosExcedeLimiteCredito
            // 
            appearance13.FontData.BoldAsString = "True";
            appearance13.ForeColor = System.Drawing.Color.Red;
            appearance13.TextHAlign = Infragistics.Win.HAlign.Center;
            this.lblSaldosVencidosExcedeLimiteCredito.Appearance = appearance13;
            this.lblSaldosVencidosExcedeLimiteCredito.Location = new System.Drawing.Point(3, 21);
            this.lblSaldosVencidosExcedeLimiteCredito.Name = "lblSaldosVencidosExcedeLimiteCredito";
            this.lblSaldosVencidosExcedeLimiteCredito.Size = new System.Drawing.Size(454, 19);
            this.lblSaldosVencidosExcedeLimiteCredito.TabIndex = 5;
            this.lblSaldosVencidosExcedeLimiteCredito.Text = "CLIENTE TIENE SALDOS VENCIDOS Y EXCEDE EL LIMITE DE CREDITO";
            this.lblSaldosVencidosExcedeLimiteCredito.Visible = false;
            // 
            // frmConsultaSaldosClientesCreditoParaAutorizacion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(471, 316);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Name = "frmConsultaSaldosClientesCreditoParaAutorizacion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Resumen Estados de Cuenta para Clientes Credito";
            this.Activated += new System.EventHandler(this.frmConsultaSaldosClientesCreditoParaAutorizacion_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalle)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtTotalAFacturar)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.UltraWinGrid.UltraGrid grdDetalle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.Misc.UltraButton cmdCancelar;
        private Infragistics.Win.Misc.UltraButton cmdAutorizar;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtTotalAFacturar;
        private Infragistics.Win.Misc.UltraLabel lblTotalAFacturar;
        private Infragistics.Win.Misc.UltraLabel lblSaldosVencidos;
        private Infragistics.Win.Misc.UltraLabel lblExcedeLimiteCredito;
        private Infragistics.Win.Misc.UltraLabel lblSaldosVencidosExcedeLimiteCredito;
    }
}
