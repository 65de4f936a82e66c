namespace Galnelin.Bodega
{
    partial class frmRepeticionFacturasD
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
            if (usaPool)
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRepeticionFacturasD));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraCheckEditor1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkImprimirPuntos = new System.Windows.Forms.CheckBox();
            this.rdImpresoraImpacto = new System.Windows.Forms.RadioButton();
            this.rd4plg = new System.Windows.Forms.RadioButton();
            this.rd3plg = new System.Windows.Forms.RadioButton();
            this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
            this.ilImagenes = new System.Windows.Forms.ImageList(this.components);
            this.cmdVistaPreliminar = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNumeroFactura = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditor1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ultraButton1);
            this.groupBox1.Controls.Add(this.ultraCheckEditor1);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.cmdCerrar);
            this.groupBox1.Controls.Add(this.cmdVistaPreliminar);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Controls.Add(this.txtNumeroFactura);
            this.groupBox1.Location = new System.Drawing.Point(114, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(343, 129);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Datos de la Factura";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // ultraButton1
            // 
            this.ultraButton1.Location = new System.Drawing.Point(19, 93);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(75, 23);
            this.ultraButton1.TabIndex = 10;
            this.ultraButton1.Text = "ultraButton1";
            this.ultraButton1.Visible = false;
            this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // ultraCheckEditor1
            // 
            this.ultraCheckEditor1.Location = new System.Drawing.Point(105, 51);
            this.ultraCheckEditor1.Name = "ultraCheckEditor1";
            this.ultraCheckEditor1.Size = new System.Drawing.Size(225, 20);
            this.ultraCheckEditor1.TabIndex = 9;
            this.ultraCheckEditor1.Text = "Mostrar solo Vista Previa del Reporte";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(6, 204);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(70, 40);
            this.button1.TabIndex = 8;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkImprimirPuntos);
            this.groupBox2.Controls.Add(this.rdImpresoraImpacto);
            this.groupBox2.Controls.Add(this.rd4plg);
            this.groupBox2.Controls.Add(this.rd3plg);
            this.groupBox2.Location = new System.Drawing.Point(12, 283);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(350, 111);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Elija una Impresora";
            this.groupBox2.Visible = false;
            // 
            // chkImprimirPuntos
            // 
            this.chkImprimirPuntos.AutoSize = true;
            this.chkImprimirPuntos.Location = new System.Drawing.Point(25, 61);
            this.chkImprimirPuntos.Name = "chkImprimirPuntos";
            this.chkImprimirPuntos.Size = new System.Drawing.Size(188, 17);
            this.chkImprimirPuntos.TabIndex = 7;
            this.chkImprimirPuntos.Text = "Imprimir detalle de Puntos Lealtad";
            this.chkImprimirPuntos.UseVisualStyleBackColor = true;
            // 
            // rdImpresoraImpacto
            // 
            this.rdImpresoraImpacto.Checked = true;
            this.rdImpresoraImpacto.Location = new System.Drawing.Point(7, 16);
            this.rdImpresoraImpacto.Name = "rdImpresoraImpacto";
            this.rdImpresoraImpacto.Size = new System.Drawing.Size(337, 25);
            this.rdImpresoraImpacto.TabIndex = 4;
            this.rdImpresoraImpacto.TabStop = true;
            this.rdImpresoraImpacto.Text = "Impresora Impacto (Predeterminado)";
            this.rdImpresoraImpacto.UseVisualStyleBackColor = true;
            this.rdImpresoraImpacto.CheckedChanged += new System.EventHandler(this.rdImpresoraImpacto_CheckedChanged);
            this.rdImpresoraImpacto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rdImpresoraImpacto_KeyDown);
            // 
            // rd4plg
            // 
            this.rd4plg.Location = new System.Drawing.Point(7, 78);
            this.rd4plg.Name = "rd4plg";
            this.rd4plg.Size = new System.Drawing.Size(337, 25);
            this.rd4plg.TabIndex = 6;
            this.rd4plg.TabStop = true;
            this.rd4plg.Text = "Impresora Termica 4 Pulgadas (Impresora Termica Mayoreo)";
            this.rd4plg.UseVisualStyleBackColor = true;
            this.rd4plg.CheckedChanged += new System.EventHandler(this.rd4plg_CheckedChanged);
            this.rd4plg.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rd4plg_KeyDown);
            // 
            // rd3plg
            // 
            this.rd3plg.Location = new System.Drawing.Point(7, 39);
            this.rd3plg.Name = "rd3plg";
            this.rd3plg.Size = new System.Drawing.Size(337, 25);
            this.rd3plg.TabIndex = 5;
            this.rd3plg.TabStop = true;
            this.rd3plg.Text = "Impresora Termica 3 Pulgadas (Impresora Termica de Caja)";
            this.rd3plg.UseVisualStyleBackColor = true;
            this.rd3plg.CheckedChanged += new System.EventHandler(this.rd3plg_CheckedChanged);
            this.rd3plg.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rd3plg_KeyDown);
            // 
            // cmdCerrar
            // 
            appearance2.Image = Resource1.door_out;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdCerrar.Appearance = appearance2;
            this.cmdCerrar.ImageList = this.ilImagenes;
            this.cmdCerrar.Location = new System.Drawing.Point(207, 77);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(96, 40);
            this.cmdCerrar.TabIndex = 3;
            this.cmdCerrar.Text = "Cerrar (F12)";
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // ilImagenes
            // 
            this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
            this.ilImagenes.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cmdVistaPreliminar
            // 
            appearance3.Image = Resource1.printer;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdVistaPreliminar.Appearance = appearance3;
            this.cmdVistaPreliminar.ImageList = this.ilImagenes;
            this.cmdVistaPreliminar.Location = new System.Drawing.Point(105, 77);
            this.cmdVistaPreliminar.Name = "cmdVistaPreliminar";
            this.cmdVistaPreliminar.Size = new System.Drawing.Size(96, 40);
            this.cmdVistaPreliminar.TabIndex = 2;
            this.cmdVistaPreliminar.Text = "Imprimir (F11)";
            this.cmdVistaPreliminar.Click += new System.EventHandler(this.cmdVistaPreliminar_Click);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(19, 24);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(80, 42);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "No. Factura (F2 - Buscar):";
            // 
            // txtNumeroFactura
            // 
            this.txtNumeroFactura.DataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth;
            this.txtNumeroFactura.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth;
            this.txtNumeroFactura.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007WithFullFocusRect;
            this.txtNumeroFactura.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.PositiveWholeNumber;
            this.txtNumeroFactura.Location = new System.Drawing.Point(105, 24);
            this.txtNumeroFactura.Name = "txtNumeroFactura";
            this.txtNumeroFactura.PromptChar = ' ';
            this.txtNumeroFactura.Size = new System.Drawing.Size(206, 21);
            this.txtNumeroFactura.TabIndex = 0;
            this.txtNumeroFactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroFactura_KeyDown);
            // 
            // ultraPictureBox1
            // 
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox1.Image = ((object)(resources.GetObject("ultraPictureBox1.Image")));
            this.ultraPictureBox1.Location = new System.Drawing.Point(8, 7);
            this.ultraPictureBox1.Name = "ultraPictureBox1";
            this.ultraPictureBox1.Size = new System.Drawing.Size(100, 134);
            this.ultraPictureBox1.TabIndex = 1;
            // 
            // frmRepeticionFacturasD
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(462, 150);
            this.Controls.Add(this.ultraPictureBox1);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRepeticionFacturasD";
            this.Text = "Repetición de Facturas";
            this.Activated += new System.EventHandler(this.frmRepeticionFacturasD_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRepeticionFacturas_Closing);
            this.Load += new System.EventHandler(this.frmRepeticionFacturas_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmRepeticionFacturas_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditor1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroFactura;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton cmdVistaPreliminar;
        private Infragistics.Win.Misc.UltraButton cmdCerrar;
        private System.Windows.Forms.ImageList ilImagenes;
        
        private System.Windows.Forms.RadioButton rd4plg;
        private System.Windows.Forms.RadioButton rd3plg;
        private System.Windows.Forms.RadioButton rdImpresoraImpacto;
        private System.Windows.Forms.GroupBox groupBox2;


        private System.Collections.ArrayList ListaBannerAplicarACliente;//lista que almacena los banners que deberan aplicarse a la factura actual
        private System.Collections.ArrayList ListaDeBannerActivosConClientes; //lista que guarda todos los banners activos con sus clientes
        private System.Windows.Forms.CheckBox chkImprimirPuntos;
        private System.Windows.Forms.Button button1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor1;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox1;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
    }
}
