namespace Galnelin.Bodega

{partial class frmPreAnularFacturas

	
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
		
			
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance Appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand Band1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("motivos_preanulacion", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
			Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
			Infragistics.Win.Appearance Appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance22 = new Infragistics.Win.Appearance();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFactura = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.cmdBuscar = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.cbxMotivo = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.dsMotivosPreAnulacionFacturas1 = new Galnelin.Bodega.DataSets.dsMotivosPreAnulacionFacturas();
			this.ucSuccessLabel = new Infragistics.Win.Misc.UltraLabel();
			this.ncCancelPicture = new System.Windows.Forms.PictureBox();
			this.ucSuccessPicture = new System.Windows.Forms.PictureBox();
			this.ncCancelLabel = new Infragistics.Win.Misc.UltraLabel();
			this.cmdAnular = new Infragistics.Win.Misc.UltraButton();
			this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.txtObservaciones = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this.txtNombreEnLaFactura = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			this.txtValorTotalFactura = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.cmdNuevo = new Infragistics.Win.Misc.UltraButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtFactura)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxMotivo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsMotivosPreAnulacionFacturas1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ncCancelPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ucSuccessPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtObservaciones)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombreEnLaFactura)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtValorTotalFactura)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Font = new System.Drawing.Font("Calibri Light", 11F);
			this.ultraLabel1.Location = new System.Drawing.Point(14, 51);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(70, 23);
			this.ultraLabel1.TabIndex = 11;
			this.ultraLabel1.Text = "Factura #:";
			// 
			// txtFactura
			// 
			this.txtFactura.Font = new System.Drawing.Font("Calibri Light", 10F);
			this.txtFactura.Location = new System.Drawing.Point(79, 49);
			this.txtFactura.Name = "txtFactura";
			this.txtFactura.Size = new System.Drawing.Size(310, 25);
			this.txtFactura.TabIndex = 0;
			this.txtFactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxMotivo_KeyDown);
			// 
			// cmdBuscar
			// 
			Appearance5.Image = global::Galnelin.Bodega.Resource1.search_icon__2_;
			this.cmdBuscar.Appearance = Appearance5;
			this.cmdBuscar.Location = new System.Drawing.Point(395, 42);
			this.cmdBuscar.Name = "cmdBuscar";
			this.cmdBuscar.Size = new System.Drawing.Size(80, 38);
			this.cmdBuscar.TabIndex = 1;
			this.cmdBuscar.Text = "Buscar [F6]";
			this.cmdBuscar.Click += new System.EventHandler(this.cmdBuscar_Click);
			this.cmdBuscar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraTextEditor1_KeyDown);
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Font = new System.Drawing.Font("Calibri", 20F, System.Drawing.FontStyle.Bold);
			this.ultraLabel2.Location = new System.Drawing.Point(138, 12);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(228, 31);
			this.ultraLabel2.TabIndex = 12;
			this.ultraLabel2.Text = "Pre Anular Factura";
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Font = new System.Drawing.Font("Calibri Light", 11F);
			this.ultraLabel3.Location = new System.Drawing.Point(13, 187);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(70, 23);
			this.ultraLabel3.TabIndex = 8;
			this.ultraLabel3.Text = "Motivo:";
			// 
			// cbxMotivo
			// 
			this.cbxMotivo.CheckedListSettings.CheckStateMember = "";
			this.cbxMotivo.DataMember = "motivos_preanulacion";
			this.cbxMotivo.DataSource = this.dsMotivosPreAnulacionFacturas1;
			Appearance6.BackColor = System.Drawing.SystemColors.Window;
			Appearance6.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.cbxMotivo.DisplayLayout.Appearance = Appearance6;
			UltraGridColumn1.Header.VisiblePosition = 0;
			UltraGridColumn1.Hidden = true;
			UltraGridColumn2.Header.Caption = "Motivo";
			UltraGridColumn2.Header.VisiblePosition = 1;
			UltraGridColumn2.Width = 210;
			Band1.Columns.AddRange(new object[] {
            UltraGridColumn1,
            UltraGridColumn2});
			this.cbxMotivo.DisplayLayout.BandsSerializer.Add(Band1);
			this.cbxMotivo.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.cbxMotivo.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			Appearance7.BackColor = System.Drawing.SystemColors.ActiveBorder;
			Appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
			Appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			Appearance7.BorderColor = System.Drawing.SystemColors.Window;
			this.cbxMotivo.DisplayLayout.GroupByBox.Appearance = Appearance7;
			Appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
			this.cbxMotivo.DisplayLayout.GroupByBox.BandLabelAppearance = Appearance8;
			this.cbxMotivo.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			Appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
			Appearance9.BackColor2 = System.Drawing.SystemColors.Control;
			Appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			Appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
			this.cbxMotivo.DisplayLayout.GroupByBox.PromptAppearance = Appearance9;
			this.cbxMotivo.DisplayLayout.MaxColScrollRegions = 1;
			this.cbxMotivo.DisplayLayout.MaxRowScrollRegions = 1;
			Appearance10.BackColor = System.Drawing.SystemColors.Window;
			Appearance10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbxMotivo.DisplayLayout.Override.ActiveCellAppearance = Appearance10;
			Appearance11.BackColor = System.Drawing.SystemColors.Highlight;
			Appearance11.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.cbxMotivo.DisplayLayout.Override.ActiveRowAppearance = Appearance11;
			this.cbxMotivo.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.cbxMotivo.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			Appearance12.BackColor = System.Drawing.SystemColors.Window;
			this.cbxMotivo.DisplayLayout.Override.CardAreaAppearance = Appearance12;
			Appearance13.BorderColor = System.Drawing.Color.Silver;
			Appearance13.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.cbxMotivo.DisplayLayout.Override.CellAppearance = Appearance13;
			this.cbxMotivo.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.cbxMotivo.DisplayLayout.Override.CellPadding = 0;
			Appearance14.BackColor = System.Drawing.SystemColors.Control;
			Appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
			Appearance14.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			Appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			Appearance14.BorderColor = System.Drawing.SystemColors.Window;
			this.cbxMotivo.DisplayLayout.Override.GroupByRowAppearance = Appearance14;
			Appearance15.TextHAlignAsString = "Left";
			this.cbxMotivo.DisplayLayout.Override.HeaderAppearance = Appearance15;
			this.cbxMotivo.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.cbxMotivo.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			Appearance16.BackColor = System.Drawing.SystemColors.Window;
			Appearance16.BorderColor = System.Drawing.Color.Silver;
			this.cbxMotivo.DisplayLayout.Override.RowAppearance = Appearance16;
			this.cbxMotivo.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			Appearance17.BackColor = System.Drawing.SystemColors.ControlLight;
			this.cbxMotivo.DisplayLayout.Override.TemplateAddRowAppearance = Appearance17;
			this.cbxMotivo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.cbxMotivo.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.cbxMotivo.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.cbxMotivo.DisplayMember = "descripcion";
			this.cbxMotivo.Font = new System.Drawing.Font("Calibri Light", 11F);
			this.cbxMotivo.Location = new System.Drawing.Point(78, 182);
			this.cbxMotivo.Name = "cbxMotivo";
			this.cbxMotivo.PreferredDropDownSize = new System.Drawing.Size(0, 0);
			this.cbxMotivo.Size = new System.Drawing.Size(310, 28);
			this.cbxMotivo.TabIndex = 3;
			this.cbxMotivo.ValueMember = "id";
			this.cbxMotivo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxMotivo_KeyDown);
			// 
			// dsMotivosPreAnulacionFacturas1
			// 
			this.dsMotivosPreAnulacionFacturas1.DataSetName = "dsMotivosPreAnulacionFacturas";
			this.dsMotivosPreAnulacionFacturas1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// ucSuccessLabel
			// 
			Appearance18.ForeColor = System.Drawing.Color.ForestGreen;
			this.ucSuccessLabel.Appearance = Appearance18;
			this.ucSuccessLabel.Font = new System.Drawing.Font("Arial Rounded MT Bold", 15.75F, System.Drawing.FontStyle.Italic);
			this.ucSuccessLabel.Location = new System.Drawing.Point(113, 84);
			this.ucSuccessLabel.Name = "ucSuccessLabel";
			this.ucSuccessLabel.Size = new System.Drawing.Size(236, 26);
			this.ucSuccessLabel.TabIndex = 6;
			this.ucSuccessLabel.Text = "Factura Encontrada!";
			this.ucSuccessLabel.Visible = false;
			// 
			// ncCancelPicture
			// 
			this.ncCancelPicture.Image = global::Galnelin.Bodega.Resource1.cancel_icon32px;
			this.ncCancelPicture.Location = new System.Drawing.Point(77, 74);
			this.ncCancelPicture.Name = "ncCancelPicture";
			this.ncCancelPicture.Size = new System.Drawing.Size(35, 36);
			this.ncCancelPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.ncCancelPicture.TabIndex = 8;
			this.ncCancelPicture.TabStop = false;
			this.ncCancelPicture.Visible = false;
			// 
			// ucSuccessPicture
			// 
			this.ucSuccessPicture.Image = global::Galnelin.Bodega.Resource1.Accept_icon32px;
			this.ucSuccessPicture.Location = new System.Drawing.Point(78, 74);
			this.ucSuccessPicture.Name = "ucSuccessPicture";
			this.ucSuccessPicture.Size = new System.Drawing.Size(35, 36);
			this.ucSuccessPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.ucSuccessPicture.TabIndex = 7;
			this.ucSuccessPicture.TabStop = false;
			this.ucSuccessPicture.Visible = false;
			// 
			// ncCancelLabel
			// 
			Appearance19.ForeColor = System.Drawing.Color.Crimson;
			this.ncCancelLabel.Appearance = Appearance19;
			this.ncCancelLabel.Font = new System.Drawing.Font("Arial Rounded MT Bold", 15.75F, System.Drawing.FontStyle.Italic);
			this.ncCancelLabel.Location = new System.Drawing.Point(113, 84);
			this.ncCancelLabel.Name = "ncCancelLabel";
			this.ncCancelLabel.Size = new System.Drawing.Size(362, 26);
			this.ncCancelLabel.TabIndex = 9;
			this.ncCancelLabel.Text = "No encontrada!";
			this.ncCancelLabel.Visible = false;
			// 
			// cmdAnular
			// 
			Appearance20.Image = global::Galnelin.Bodega.Resource1.accept;
			this.cmdAnular.Appearance = Appearance20;
			this.cmdAnular.Location = new System.Drawing.Point(77, 318);
			this.cmdAnular.Name = "cmdAnular";
			this.cmdAnular.Size = new System.Drawing.Size(100, 37);
			this.cmdAnular.TabIndex = 5;
			this.cmdAnular.Text = "Pre Anular [F7]";
			this.cmdAnular.Click += new System.EventHandler(this.cmdAnular_Click);
			this.cmdAnular.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxMotivo_KeyDown);
			// 
			// cmdCancelar
			// 
			Appearance21.Image = global::Galnelin.Bodega.Resource1.cancel;
			this.cmdCancelar.Appearance = Appearance21;
			this.cmdCancelar.Location = new System.Drawing.Point(289, 318);
			this.cmdCancelar.Name = "cmdCancelar";
			this.cmdCancelar.Size = new System.Drawing.Size(100, 37);
			this.cmdCancelar.TabIndex = 6;
			this.cmdCancelar.Text = "Cancelar [12]";
			this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
			this.cmdCancelar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxMotivo_KeyDown);
			// 
			// ultraLabel4
			// 
			this.ultraLabel4.Font = new System.Drawing.Font("Calibri Light", 11F);
			this.ultraLabel4.Location = new System.Drawing.Point(13, 227);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(99, 23);
			this.ultraLabel4.TabIndex = 7;
			this.ultraLabel4.Text = "Observaciones:";
			// 
			// txtObservaciones
			// 
			this.txtObservaciones.Location = new System.Drawing.Point(79, 246);
			this.txtObservaciones.Multiline = true;
			this.txtObservaciones.Name = "txtObservaciones";
			this.txtObservaciones.Size = new System.Drawing.Size(309, 59);
			this.txtObservaciones.TabIndex = 4;
			this.txtObservaciones.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxMotivo_KeyDown);
			// 
			// ultraLabel5
			// 
			this.ultraLabel5.Font = new System.Drawing.Font("Calibri Light", 11F);
			this.ultraLabel5.Location = new System.Drawing.Point(14, 116);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(98, 23);
			this.ultraLabel5.TabIndex = 10;
			this.ultraLabel5.Text = "Nombre:";
			// 
			// txtNombreEnLaFactura
			// 
			this.txtNombreEnLaFactura.Font = new System.Drawing.Font("Calibri Light", 10F);
			this.txtNombreEnLaFactura.Location = new System.Drawing.Point(79, 114);
			this.txtNombreEnLaFactura.Name = "txtNombreEnLaFactura";
			this.txtNombreEnLaFactura.ReadOnly = true;
			this.txtNombreEnLaFactura.Size = new System.Drawing.Size(310, 25);
			this.txtNombreEnLaFactura.TabIndex = 2;
			// 
			// ultraLabel6
			// 
			this.ultraLabel6.Font = new System.Drawing.Font("Calibri Light", 11F);
			this.ultraLabel6.Location = new System.Drawing.Point(14, 150);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(98, 23);
			this.ultraLabel6.TabIndex = 9;
			this.ultraLabel6.Text = "Valor L:";
			// 
			// txtValorTotalFactura
			// 
			this.txtValorTotalFactura.Font = new System.Drawing.Font("Calibri Light", 10F);
			this.txtValorTotalFactura.Location = new System.Drawing.Point(78, 147);
			this.txtValorTotalFactura.Name = "txtValorTotalFactura";
			this.txtValorTotalFactura.ReadOnly = true;
			this.txtValorTotalFactura.Size = new System.Drawing.Size(311, 25);
			this.txtValorTotalFactura.TabIndex = 17;
			// 
			// cmdNuevo
			// 
			Appearance22.Image = global::Galnelin.Bodega.Resource1.page_white;
			this.cmdNuevo.Appearance = Appearance22;
			this.cmdNuevo.Location = new System.Drawing.Point(183, 318);
			this.cmdNuevo.Name = "cmdNuevo";
			this.cmdNuevo.Size = new System.Drawing.Size(100, 37);
			this.cmdNuevo.TabIndex = 18;
			this.cmdNuevo.Text = "Nuevo [F8]";
			this.cmdNuevo.Click += new System.EventHandler(this.cmdNuevo_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(3, -3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(481, 369);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			// 
			// frmPreAnularFacturas
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(487, 368);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxMotivo_KeyDown);
			this.Controls.Add(this.cmdNuevo);
			this.Controls.Add(this.txtValorTotalFactura);
			this.Controls.Add(this.ultraLabel6);
			this.Controls.Add(this.txtNombreEnLaFactura);
			this.Controls.Add(this.ultraLabel5);
			this.Controls.Add(this.txtObservaciones);
			this.Controls.Add(this.ultraLabel4);
			this.Controls.Add(this.cmdCancelar);
			this.Controls.Add(this.cmdAnular);
			this.Controls.Add(this.ncCancelLabel);
			this.Controls.Add(this.ncCancelPicture);
			this.Controls.Add(this.ucSuccessPicture);
			this.Controls.Add(this.ucSuccessLabel);
			this.Controls.Add(this.cbxMotivo);
			this.Controls.Add(this.ultraLabel3);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.cmdBuscar);
			this.Controls.Add(this.txtFactura);
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this.groupBox1);
			this.Name = "frmPreAnularFacturas";
			this.Text = "Pre Anulación de Facturas";
			((System.ComponentModel.ISupportInitialize)(this.txtFactura)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxMotivo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsMotivosPreAnulacionFacturas1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ncCancelPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ucSuccessPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtObservaciones)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombreEnLaFactura)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtValorTotalFactura)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFactura;
		private Infragistics.Win.Misc.UltraButton cmdBuscar;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinGrid.UltraCombo cbxMotivo;
		private Infragistics.Win.Misc.UltraLabel ucSuccessLabel;
		private System.Windows.Forms.PictureBox ucSuccessPicture;
		private System.Windows.Forms.PictureBox ncCancelPicture;
		private Infragistics.Win.Misc.UltraLabel ncCancelLabel;
		private Infragistics.Win.Misc.UltraButton cmdAnular;
		private Infragistics.Win.Misc.UltraButton cmdCancelar;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtObservaciones;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombreEnLaFactura;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtValorTotalFactura;
		private Galnelin.Bodega.DataSets.dsMotivosPreAnulacionFacturas dsMotivosPreAnulacionFacturas1;
		private Infragistics.Win.Misc.UltraButton cmdNuevo;
		private System.Windows.Forms.GroupBox groupBox1;



	}
}
