namespace Galnelin.Bodega.V2.Facturacion.Components
{
    partial class cHeaderFactura
    {
        /// <summary> 
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.cbxFormaPago = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cbxTipo = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.dsCotizacion1 = new Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.chkManual = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtManual = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cbxFechaManual = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtOrdenCompra = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFormaPago)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxTipo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacion1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtManual)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFechaManual)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrdenCompra)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            appearance7.TextHAlign = Infragistics.Win.HAlign.Right;
            appearance7.TextVAlign = Infragistics.Win.VAlign.Bottom;
            this.ultraLabel1.Appearance = appearance7;
            this.ultraLabel1.Location = new System.Drawing.Point(0, 4);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(76, 24);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Forma Pago:";
            // 
            // cbxFormaPago
            // 
            this.cbxFormaPago.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cbxFormaPago.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem1.DataValue = 1;
            valueListItem1.DisplayText = "Efectivo";
            valueListItem2.DataValue = 2;
            valueListItem2.DisplayText = "Cheque";
            valueListItem3.DataValue = 3;
            valueListItem3.DisplayText = "Tarjeta Crédito";
            this.cbxFormaPago.Items.Add(valueListItem1);
            this.cbxFormaPago.Items.Add(valueListItem2);
            this.cbxFormaPago.Items.Add(valueListItem3);
            this.cbxFormaPago.Location = new System.Drawing.Point(76, 4);
            this.cbxFormaPago.Name = "cbxFormaPago";
            this.cbxFormaPago.Size = new System.Drawing.Size(116, 22);
            this.cbxFormaPago.TabIndex = 0;
            this.cbxFormaPago.Text = null;
            this.cbxFormaPago.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxFormaPago_KeyDown);
            this.cbxFormaPago.Validated += new System.EventHandler(this.cbxFormaPago_Validated);
            // 
            // cbxTipo
            // 
            this.cbxTipo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cbxTipo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem4.DataValue = 1;
            valueListItem4.DisplayText = "Contado";
            valueListItem5.DataValue = 2;
            valueListItem5.DisplayText = "Crédito";
            this.cbxTipo.Items.Add(valueListItem4);
            this.cbxTipo.Items.Add(valueListItem5);
            this.cbxTipo.Location = new System.Drawing.Point(236, 4);
            this.cbxTipo.Name = "cbxTipo";
            this.cbxTipo.Size = new System.Drawing.Size(104, 22);
            this.cbxTipo.TabIndex = 1;
            this.cbxTipo.Text = null;
            this.cbxTipo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxTipo_KeyDown);
            this.cbxTipo.Validated += new System.EventHandler(this.cbxTipo_Validated);
            this.cbxTipo.Enter += new System.EventHandler(this.cbxTipo_Enter);
            this.cbxTipo.Leave += new System.EventHandler(this.cbxTipo_Leave);
            // 
            // dsCotizacion1
            // 
            this.dsCotizacion1.DataSetName = "dsCotizacion";
            this.dsCotizacion1.Locale = new System.Globalization.CultureInfo("en-US");
            // 
            // ultraLabel2
            // 
            appearance8.TextHAlign = Infragistics.Win.HAlign.Right;
            appearance8.TextVAlign = Infragistics.Win.VAlign.Bottom;
            this.ultraLabel2.Appearance = appearance8;
            this.ultraLabel2.Location = new System.Drawing.Point(192, 4);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(44, 24);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Tipo:";
            // 
            // chkManual
            // 
            appearance9.TextHAlign = Infragistics.Win.HAlign.Right;
            this.chkManual.Appearance = appearance9;
            this.chkManual.Location = new System.Drawing.Point(344, 4);
            this.chkManual.Name = "chkManual";
            this.chkManual.Size = new System.Drawing.Size(84, 24);
            this.chkManual.TabIndex = 2;
            this.chkManual.Text = "No. Manual:";
            this.chkManual.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkManual_KeyDown);
            this.chkManual.CheckedChanged += new System.EventHandler(this.chkManual_CheckedChanged);
            // 
            // txtManual
            // 
            this.txtManual.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtManual.Enabled = false;
            this.txtManual.Location = new System.Drawing.Point(428, 4);
            this.txtManual.MaxLength = 12;
            this.txtManual.Name = "txtManual";
            this.txtManual.Size = new System.Drawing.Size(84, 22);
            this.txtManual.TabIndex = 3;
            this.txtManual.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtManual_KeyDown);
            this.txtManual.Leave += new System.EventHandler(this.txtManual_Leave);
            // 
            // cbxFechaManual
            // 
            this.cbxFechaManual.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cbxFechaManual.Enabled = false;
            this.cbxFechaManual.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.cbxFechaManual.FormatString = "dd/MM/yyyy";
            this.cbxFechaManual.Location = new System.Drawing.Point(516, 4);
            this.cbxFechaManual.Name = "cbxFechaManual";
            this.cbxFechaManual.Size = new System.Drawing.Size(96, 22);
            this.cbxFechaManual.TabIndex = 4;
            this.cbxFechaManual.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxFechaManual_KeyDown);
            // 
            // ultraLabel3
            // 
            appearance10.TextHAlign = Infragistics.Win.HAlign.Right;
            appearance10.TextVAlign = Infragistics.Win.VAlign.Bottom;
            this.ultraLabel3.Appearance = appearance10;
            this.ultraLabel3.Location = new System.Drawing.Point(620, 4);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(104, 24);
            this.ultraLabel3.TabIndex = 7;
            this.ultraLabel3.Text = "No. Orden Compra:";
            // 
            // txtOrdenCompra
            // 
            this.txtOrdenCompra.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtOrdenCompra.Location = new System.Drawing.Point(724, 4);
            this.txtOrdenCompra.MaxLength = 12;
            this.txtOrdenCompra.Name = "txtOrdenCompra";
            this.txtOrdenCompra.Size = new System.Drawing.Size(72, 22);
            this.txtOrdenCompra.TabIndex = 5;
            this.txtOrdenCompra.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtOrdenCompra_KeyDown);
            // 
            // cHeaderFactura
            // 
            this.Controls.Add(this.txtOrdenCompra);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.cbxFechaManual);
            this.Controls.Add(this.txtManual);
            this.Controls.Add(this.chkManual);
            this.Controls.Add(this.cbxTipo);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.cbxFormaPago);
            this.Controls.Add(this.ultraLabel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "cHeaderFactura";
            this.Size = new System.Drawing.Size(800, 32);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cHeaderFactura_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.cbxFormaPago)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxTipo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacion1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtManual)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFechaManual)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrdenCompra)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        public Infragistics.Win.UltraWinEditors.UltraComboEditor cbxFormaPago;
        private Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion dsCotizacion1;
        public Infragistics.Win.UltraWinEditors.UltraComboEditor cbxTipo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkManual;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtManual;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cbxFechaManual;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtOrdenCompra;
    }
}
