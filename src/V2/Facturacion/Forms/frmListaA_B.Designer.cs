namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    partial class frmListaA_B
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListaA_B));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("lista_de_producto", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigoproducto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("precio");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("seleccionar");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cantidad");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("eliminar");
            this.lblDescripcion = new Infragistics.Win.Misc.UltraLabel();
            this.cmdCancelar = new System.Windows.Forms.Button();
            this.cmdFinalizar = new System.Windows.Forms.Button();
            this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.rdOEM = new System.Windows.Forms.RadioButton();
            this.rdCodigoProducto = new System.Windows.Forms.RadioButton();
            this.button3 = new System.Windows.Forms.Button();
            this.lblCantidadPermitida = new Infragistics.Win.Misc.UltraLabel();
            this.grDetalle = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsCombos1 = new dsCombos();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grDetalle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCombos1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescripcion
            // 
            this.lblDescripcion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescripcion.Location = new System.Drawing.Point(1, 3);
            this.lblDescripcion.Name = "lblDescripcion";
            this.lblDescripcion.Size = new System.Drawing.Size(494, 23);
            this.lblDescripcion.TabIndex = 0;
            this.lblDescripcion.Text = "etiqueta instruccion";
            this.lblDescripcion.Visible = false;
            // 
            // cmdCancelar
            // 
            this.cmdCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdCancelar.Image = ((System.Drawing.Image)(resources.GetObject("cmdCancelar.Image")));
            this.cmdCancelar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancelar.Location = new System.Drawing.Point(305, 324);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new System.Drawing.Size(117, 32);
            this.cmdCancelar.TabIndex = 3;
            this.cmdCancelar.Text = "Cerrar [ESC]";
            this.cmdCancelar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdCancelar.UseVisualStyleBackColor = true;
            this.cmdCancelar.Click += new System.EventHandler(this.button2_Click);
            // 
            // cmdFinalizar
            // 
            this.cmdFinalizar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdFinalizar.Image = ((System.Drawing.Image)(resources.GetObject("cmdFinalizar.Image")));
            this.cmdFinalizar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdFinalizar.Location = new System.Drawing.Point(182, 324);
            this.cmdFinalizar.Name = "cmdFinalizar";
            this.cmdFinalizar.Size = new System.Drawing.Size(117, 32);
            this.cmdFinalizar.TabIndex = 2;
            this.cmdFinalizar.Text = "Finalizar [F9]";
            this.cmdFinalizar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdFinalizar.UseVisualStyleBackColor = true;
            this.cmdFinalizar.Click += new System.EventHandler(this.button1_Click);
            // 
            // ultraTextEditor1
            // 
            this.ultraTextEditor1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraTextEditor1.Location = new System.Drawing.Point(177, 26);
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraTextEditor1.NullText = "Ingrese el Código de Producto";
            appearance1.FontData.BoldAsString = "False";
            appearance1.FontData.ItalicAsString = "True";
            appearance1.ForeColor = System.Drawing.Color.DarkGray;
            this.ultraTextEditor1.NullTextAppearance = appearance1;
            this.ultraTextEditor1.Size = new System.Drawing.Size(245, 24);
            this.ultraTextEditor1.TabIndex = 4;
            this.ultraTextEditor1.ValueChanged += new System.EventHandler(this.ultraTextEditor1_ValueChanged);
            this.ultraTextEditor1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grDetalle_KeyDown_1);
            // 
            // rdOEM
            // 
            this.rdOEM.AutoSize = true;
            this.rdOEM.Location = new System.Drawing.Point(1, 29);
            this.rdOEM.Name = "rdOEM";
            this.rdOEM.Size = new System.Drawing.Size(49, 17);
            this.rdOEM.TabIndex = 5;
            this.rdOEM.Text = "OEM";
            this.rdOEM.UseVisualStyleBackColor = true;
            this.rdOEM.Visible = false;
            this.rdOEM.CheckedChanged += new System.EventHandler(this.rdOEM_CheckedChanged);
            // 
            // rdCodigoProducto
            // 
            this.rdCodigoProducto.AutoSize = true;
            this.rdCodigoProducto.Checked = true;
            this.rdCodigoProducto.Location = new System.Drawing.Point(55, 29);
            this.rdCodigoProducto.Name = "rdCodigoProducto";
            this.rdCodigoProducto.Size = new System.Drawing.Size(104, 17);
            this.rdCodigoProducto.TabIndex = 6;
            this.rdCodigoProducto.TabStop = true;
            this.rdCodigoProducto.Text = "Código Producto";
            this.rdCodigoProducto.UseVisualStyleBackColor = true;
            this.rdCodigoProducto.Visible = false;
            this.rdCodigoProducto.CheckedChanged += new System.EventHandler(this.rdCodigoProducto_CheckedChanged);
            // 
            // button3
            // 
            this.button3.Image = ((System.Drawing.Image)(resources.GetObject("button3.Image")));
            this.button3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button3.Location = new System.Drawing.Point(428, 17);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 39);
            this.button3.TabIndex = 7;
            this.button3.Text = "Buscar";
            this.button3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.button3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grDetalle_KeyDown_1);
            // 
            // lblCantidadPermitida
            // 
            this.lblCantidadPermitida.Location = new System.Drawing.Point(21, 57);
            this.lblCantidadPermitida.Name = "lblCantidadPermitida";
            this.lblCantidadPermitida.Size = new System.Drawing.Size(358, 16);
            this.lblCantidadPermitida.TabIndex = 8;
            this.lblCantidadPermitida.Text = "La Cantidad que debe seleccionar es de: ";
            // 
            // grDetalle
            // 
            this.grDetalle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grDetalle.DataMember = "lista_de_producto";
            this.grDetalle.DataSource = this.dsCombos1;
            ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn1.Header.Caption = "Código Producto";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 126;
            ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn2.Header.Caption = "Descripción";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 239;
            ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance2.TextHAlignAsString = "Right";
            ultraGridColumn3.CellAppearance = appearance2;
            ultraGridColumn3.Format = "##,##0.00";
            ultraGridColumn3.Header.Caption = "Precio";
            ultraGridColumn3.Header.VisiblePosition = 3;
            ultraGridColumn4.Header.Caption = "Seleccionar";
            ultraGridColumn4.Header.VisiblePosition = 4;
            ultraGridColumn4.Width = 67;
            appearance3.TextHAlignAsString = "Right";
            ultraGridColumn5.CellAppearance = appearance3;
            ultraGridColumn5.Header.Caption = "Cant.";
            ultraGridColumn5.Header.VisiblePosition = 2;
            ultraGridColumn5.Width = 44;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Hidden = true;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6});
            this.grDetalle.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grDetalle.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.grDetalle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grDetalle.Location = new System.Drawing.Point(1, 73);
            this.grDetalle.Name = "grDetalle";
            this.grDetalle.Size = new System.Drawing.Size(605, 248);
            this.grDetalle.TabIndex = 1;
            this.grDetalle.Text = "Listado de Productos";
            this.grDetalle.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGrid1_AfterCellUpdate);
            this.grDetalle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grDetalle_KeyDown_1);
            this.grDetalle.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGrid1_CellChange);
            // 
            // dsCombos1
            // 
            this.dsCombos1.DataSetName = "dsCombos";
            this.dsCombos1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // frmListaA_B
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(607, 359);
            this.Controls.Add(this.lblCantidadPermitida);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.ultraTextEditor1);
            this.Controls.Add(this.rdCodigoProducto);
            this.Controls.Add(this.rdOEM);
            this.Controls.Add(this.cmdCancelar);
            this.Controls.Add(this.cmdFinalizar);
            this.Controls.Add(this.grDetalle);
            this.Controls.Add(this.lblDescripcion);
            this.MinimumSize = new System.Drawing.Size(623, 397);
            this.Name = "frmListaA_B";
            this.Text = "Lista de Productos";
            this.Load += new System.EventHandler(this.frmListaA_B_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grDetalle_KeyDown_1);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grDetalle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCombos1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Infragistics.Win.Misc.UltraLabel lblDescripcion;
        private Infragistics.Win.UltraWinGrid.UltraGrid grDetalle;
        private System.Windows.Forms.Button cmdFinalizar;
        private System.Windows.Forms.Button cmdCancelar;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
        private System.Windows.Forms.RadioButton rdOEM;
        private System.Windows.Forms.RadioButton rdCodigoProducto;
        private System.Windows.Forms.Button button3;
        private dsCombos dsCombos1;
        private Infragistics.Win.Misc.UltraLabel lblCantidadPermitida;
    }
}
