namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    partial class frmAdicionarCombos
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdicionarCombos));
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("detalle_productos", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("item_id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("combo_id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigo_producto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("query_productos_intercambiables");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cantidad_producto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("precio");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("intercambiable");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("activo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cantidad_minima_item");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("inter", 0);
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("combos", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("combo_id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("combo_nombre");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("total_items");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("precio_combo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("impuesto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("activo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("fecha_inicio");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("fecha_fin");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("aplica_experto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("aplica_exclusivo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("query_cliente_aplica_combo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("imagen");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("es_excluyente");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("precioventa", 0);
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("lista_de_productoB", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigoproducto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("precio");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("seleccionar");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cantidad");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("lista_de_productoA", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigoproducto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("precio");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("seleccionar");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cantidad");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand5 = new Infragistics.Win.UltraWinGrid.UltraGridBand("lista_a_facturar", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigoproducto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("precio");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn39 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("seleccionar");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cantidad");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn41 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descuento");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn42 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("spromoid");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn43 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("lista");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand6 = new Infragistics.Win.UltraWinGrid.UltraGridBand("promociones_especiales", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("promocion_id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn45 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmdConfigurarListaB = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.nCantidadProductoY = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmdConfigurarListaA = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.nCantidadProductoX = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nPorcentajeDescuento = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ImagenComboPictureBox = new System.Windows.Forms.PictureBox();
            this.button2 = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.grDetalleProductoCombo = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsCombos1 = new dsCombos();
            this.grCombosActivos = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultragridB = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.UltragridA = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grProductoAgregarFactura = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nCantidadProductoY)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nCantidadProductoX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nPorcentajeDescuento)).BeginInit();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImagenComboPictureBox)).BeginInit();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grDetalleProductoCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCombos1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grCombosActivos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultragridB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UltragridA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grProductoAgregarFactura)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.pictureBox1);
            this.tabPage2.Controls.Add(this.button3);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.nPorcentajeDescuento);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.grProductoAgregarFactura);
            this.tabPage2.Controls.Add(this.ultraGrid1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(907, 537);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Promociones Especiales";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(859, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(41, 29);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // button3
            // 
            this.button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.Image = ((System.Drawing.Image)(resources.GetObject("button3.Image")));
            this.button3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button3.Location = new System.Drawing.Point(358, 501);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(84, 33);
            this.button3.TabIndex = 25;
            this.button3.Text = "Aplicar";
            this.button3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button5
            // 
            this.button5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button5.Image = ((System.Drawing.Image)(resources.GetObject("button5.Image")));
            this.button5.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button5.Location = new System.Drawing.Point(448, 501);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(84, 33);
            this.button5.TabIndex = 24;
            this.button5.Text = "Salir";
            this.button5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmdConfigurarListaB);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.nCantidadProductoY);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.ultragridB);
            this.groupBox2.Location = new System.Drawing.Point(393, 187);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(511, 163);
            this.groupBox2.TabIndex = 23;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Lista B";
            // 
            // cmdConfigurarListaB
            // 
            this.cmdConfigurarListaB.Image = ((System.Drawing.Image)(resources.GetObject("cmdConfigurarListaB.Image")));
            this.cmdConfigurarListaB.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdConfigurarListaB.Location = new System.Drawing.Point(415, 11);
            this.cmdConfigurarListaB.Name = "cmdConfigurarListaB";
            this.cmdConfigurarListaB.Size = new System.Drawing.Size(80, 25);
            this.cmdConfigurarListaB.TabIndex = 21;
            this.cmdConfigurarListaB.Text = "Configurar";
            this.cmdConfigurarListaB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdConfigurarListaB.UseVisualStyleBackColor = true;
            this.cmdConfigurarListaB.Click += new System.EventHandler(this.cmdConfigurarListaB_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(181, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(129, 15);
            this.label4.TabIndex = 19;
            this.label4.Text = "productos de ésta lista";
            // 
            // nCantidadProductoY
            // 
            this.nCantidadProductoY.Enabled = false;
            this.nCantidadProductoY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nCantidadProductoY.Location = new System.Drawing.Point(112, 14);
            this.nCantidadProductoY.Name = "nCantidadProductoY";
            this.nCantidadProductoY.ReadOnly = true;
            this.nCantidadProductoY.Size = new System.Drawing.Size(63, 21);
            this.nCantidadProductoY.TabIndex = 18;
            this.nCantidadProductoY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(6, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(103, 15);
            this.label5.TabIndex = 17;
            this.label5.Text = "Debe seleccionar";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmdConfigurarListaA);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.nCantidadProductoX);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.UltragridA);
            this.groupBox1.Location = new System.Drawing.Point(393, 25);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(511, 161);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Lista A";
            // 
            // cmdConfigurarListaA
            // 
            this.cmdConfigurarListaA.Image = ((System.Drawing.Image)(resources.GetObject("cmdConfigurarListaA.Image")));
            this.cmdConfigurarListaA.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdConfigurarListaA.Location = new System.Drawing.Point(415, 10);
            this.cmdConfigurarListaA.Name = "cmdConfigurarListaA";
            this.cmdConfigurarListaA.Size = new System.Drawing.Size(80, 25);
            this.cmdConfigurarListaA.TabIndex = 20;
            this.cmdConfigurarListaA.Text = "Configurar";
            this.cmdConfigurarListaA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdConfigurarListaA.UseVisualStyleBackColor = true;
            this.cmdConfigurarListaA.Click += new System.EventHandler(this.cmdConfigurarListaA_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(181, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(129, 15);
            this.label3.TabIndex = 19;
            this.label3.Text = "productos de ésta lista";
            // 
            // nCantidadProductoX
            // 
            this.nCantidadProductoX.Enabled = false;
            this.nCantidadProductoX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nCantidadProductoX.Location = new System.Drawing.Point(112, 14);
            this.nCantidadProductoX.Name = "nCantidadProductoX";
            this.nCantidadProductoX.ReadOnly = true;
            this.nCantidadProductoX.Size = new System.Drawing.Size(63, 21);
            this.nCantidadProductoX.TabIndex = 18;
            this.nCantidadProductoX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 15);
            this.label2.TabIndex = 17;
            this.label2.Text = "Debe seleccionar";
            // 
            // nPorcentajeDescuento
            // 
            this.nPorcentajeDescuento.DecimalPlaces = 2;
            this.nPorcentajeDescuento.Enabled = false;
            this.nPorcentajeDescuento.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nPorcentajeDescuento.Location = new System.Drawing.Point(549, 350);
            this.nPorcentajeDescuento.Name = "nPorcentajeDescuento";
            this.nPorcentajeDescuento.ReadOnly = true;
            this.nPorcentajeDescuento.Size = new System.Drawing.Size(63, 20);
            this.nPorcentajeDescuento.TabIndex = 20;
            this.nPorcentajeDescuento.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(398, 352);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(148, 15);
            this.label7.TabIndex = 19;
            this.label7.Text = "Porcentaje de Descuento:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(205, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(465, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Seleccione la Promoción especial que desea Facturar";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Controls.Add(this.grDetalleProductoCombo);
            this.tabPage1.Controls.Add(this.ultraLabel1);
            this.tabPage1.Controls.Add(this.ImagenComboPictureBox);
            this.tabPage1.Controls.Add(this.grCombosActivos);
            this.tabPage1.Controls.Add(this.button2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(907, 537);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Combos";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(456, 498);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(86, 34);
            this.button1.TabIndex = 4;
            this.button1.Text = "Salir";
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(722, 15);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 3;
            this.textBox1.Visible = false;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(233, 6);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(462, 31);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "Seleccione el Combo que desea Facturar";
            // 
            // ImagenComboPictureBox
            // 
            this.ImagenComboPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("ImagenComboPictureBox.Image")));
            this.ImagenComboPictureBox.Location = new System.Drawing.Point(628, 43);
            this.ImagenComboPictureBox.Name = "ImagenComboPictureBox";
            this.ImagenComboPictureBox.Size = new System.Drawing.Size(271, 268);
            this.ImagenComboPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ImagenComboPictureBox.TabIndex = 2;
            this.ImagenComboPictureBox.TabStop = false;
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button2.Location = new System.Drawing.Point(364, 498);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(86, 34);
            this.button2.TabIndex = 6;
            this.button2.Text = "Aplicar";
            this.button2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(915, 563);
            this.tabControl1.TabIndex = 7;
            // 
            // grDetalleProductoCombo
            // 
            this.grDetalleProductoCombo.DataMember = "detalle_productos";
            this.grDetalleProductoCombo.DataSource = this.dsCombos1;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Hidden = true;
            ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn3.Header.Caption = "Codigo Producto";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 131;
            ultraGridColumn4.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn4.Header.Caption = "Descripción";
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 400;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn6.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn6.Header.Caption = "Cant.";
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Width = 67;
            ultraGridColumn7.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn7.Header.Caption = "Precio";
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Width = 109;
            ultraGridColumn8.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance15.Image = resources.GetObject("appearance15.Image");
            appearance15.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance15.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn8.CellAppearance = appearance15;
            appearance16.Image = resources.GetObject("appearance16.Image");
            appearance16.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance16.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn8.CellButtonAppearance = appearance16;
            ultraGridColumn8.Header.Caption = "Intercambiable";
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.Hidden = true;
            ultraGridColumn8.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            ultraGridColumn9.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn9.Header.Caption = "Activo";
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridColumn10.Header.VisiblePosition = 9;
            ultraGridColumn10.Hidden = true;
            appearance17.Image = resources.GetObject("appearance17.Image");
            appearance17.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance17.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn11.CellAppearance = appearance17;
            appearance18.Image = resources.GetObject("appearance18.Image");
            appearance18.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance18.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn11.CellButtonAppearance = appearance18;
            ultraGridColumn11.Header.Caption = "Inter";
            ultraGridColumn11.Header.VisiblePosition = 10;
            ultraGridColumn11.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            ultraGridColumn11.Width = 32;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11});
            this.grDetalleProductoCombo.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grDetalleProductoCombo.Location = new System.Drawing.Point(3, 317);
            this.grDetalleProductoCombo.Name = "grDetalleProductoCombo";
            this.grDetalleProductoCombo.Size = new System.Drawing.Size(898, 178);
            this.grDetalleProductoCombo.TabIndex = 5;
            this.grDetalleProductoCombo.Text = "Detalle Productos Combo";
            this.grDetalleProductoCombo.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGrid1_ClickCellButton);
            // 
            // dsCombos1
            // 
            this.dsCombos1.DataSetName = "dsCombos";
            this.dsCombos1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // grCombosActivos
            // 
            this.grCombosActivos.DataMember = "combos";
            this.grCombosActivos.DataSource = this.dsCombos1;
            ultraGridColumn12.Header.VisiblePosition = 0;
            ultraGridColumn12.Hidden = true;
            ultraGridColumn13.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn13.Header.Caption = "Combo";
            ultraGridColumn13.Header.VisiblePosition = 1;
            ultraGridColumn14.Header.VisiblePosition = 2;
            ultraGridColumn14.Hidden = true;
            ultraGridColumn15.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn15.Header.Caption = "Precio";
            ultraGridColumn15.Header.VisiblePosition = 3;
            ultraGridColumn16.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn16.Header.Caption = "Imp.";
            ultraGridColumn16.Header.VisiblePosition = 4;
            ultraGridColumn17.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn17.Header.Caption = "Activo";
            ultraGridColumn17.Header.VisiblePosition = 5;
            ultraGridColumn18.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn18.Header.Caption = "Fecha Inicio";
            ultraGridColumn18.Header.VisiblePosition = 6;
            ultraGridColumn19.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn19.Header.Caption = "Fecha Fin";
            ultraGridColumn19.Header.VisiblePosition = 7;
            ultraGridColumn20.Header.Caption = "Aplica Experto";
            ultraGridColumn20.Header.VisiblePosition = 8;
            ultraGridColumn20.Hidden = true;
            ultraGridColumn21.Header.Caption = "Aplica Exclusivo";
            ultraGridColumn21.Header.VisiblePosition = 9;
            ultraGridColumn21.Hidden = true;
            ultraGridColumn22.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn22.Header.VisiblePosition = 10;
            ultraGridColumn22.Hidden = true;
            ultraGridColumn23.Header.VisiblePosition = 11;
            ultraGridColumn23.Hidden = true;
            ultraGridColumn24.Header.VisiblePosition = 12;
            ultraGridColumn24.Hidden = true;
            ultraGridColumn25.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn25.DataType = typeof(decimal);
            ultraGridColumn25.Header.Caption = "Precio Venta";
            ultraGridColumn25.Header.VisiblePosition = 13;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn25});
            this.grCombosActivos.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.grCombosActivos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grCombosActivos.Location = new System.Drawing.Point(6, 43);
            this.grCombosActivos.Name = "grCombosActivos";
            this.grCombosActivos.Size = new System.Drawing.Size(616, 268);
            this.grCombosActivos.TabIndex = 0;
            this.grCombosActivos.Text = "Combos Activos";
            this.grCombosActivos.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.grCombosActivos_ClickCell);
            // 
            // ultragridB
            // 
            this.ultragridB.DataMember = "lista_de_productoB";
            this.ultragridB.DataSource = this.dsCombos1;
            ultraGridColumn26.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn26.Header.Caption = "Código Producto";
            ultraGridColumn26.Header.VisiblePosition = 0;
            ultraGridColumn26.Width = 126;
            ultraGridColumn27.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn27.Header.Caption = "Descripción";
            ultraGridColumn27.Header.VisiblePosition = 1;
            ultraGridColumn27.Width = 193;
            ultraGridColumn28.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance1.TextHAlignAsString = "Right";
            ultraGridColumn28.CellAppearance = appearance1;
            ultraGridColumn28.Format = "##,##0.00";
            ultraGridColumn28.Header.Caption = "Precio";
            ultraGridColumn28.Header.VisiblePosition = 3;
            ultraGridColumn29.Header.Caption = "Seleccionar";
            ultraGridColumn29.Header.VisiblePosition = 4;
            ultraGridColumn29.Hidden = true;
            ultraGridColumn29.Width = 67;
            appearance2.TextHAlignAsString = "Right";
            ultraGridColumn30.CellAppearance = appearance2;
            ultraGridColumn30.Header.Caption = "Cant.";
            ultraGridColumn30.Header.VisiblePosition = 2;
            ultraGridColumn30.Width = 44;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn26,
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29,
            ultraGridColumn30});
            this.ultragridB.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.ultragridB.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultragridB.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultragridB.Location = new System.Drawing.Point(4, 41);
            this.ultragridB.Name = "ultragridB";
            this.ultragridB.Size = new System.Drawing.Size(503, 116);
            this.ultragridB.TabIndex = 2;
            this.ultragridB.Text = "Detalle de Productos";
            // 
            // UltragridA
            // 
            this.UltragridA.DataMember = "lista_de_productoA";
            this.UltragridA.DataSource = this.dsCombos1;
            ultraGridColumn31.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn31.Header.Caption = "Código Producto";
            ultraGridColumn31.Header.VisiblePosition = 0;
            ultraGridColumn31.Width = 126;
            ultraGridColumn32.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn32.Header.Caption = "Descripción";
            ultraGridColumn32.Header.VisiblePosition = 1;
            ultraGridColumn32.Width = 193;
            ultraGridColumn33.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance3.TextHAlignAsString = "Right";
            ultraGridColumn33.CellAppearance = appearance3;
            ultraGridColumn33.Format = "##,##0.00";
            ultraGridColumn33.Header.Caption = "Precio";
            ultraGridColumn33.Header.VisiblePosition = 3;
            ultraGridColumn34.Header.Caption = "Seleccionar";
            ultraGridColumn34.Header.VisiblePosition = 4;
            ultraGridColumn34.Hidden = true;
            ultraGridColumn34.Width = 67;
            appearance4.TextHAlignAsString = "Right";
            ultraGridColumn35.CellAppearance = appearance4;
            ultraGridColumn35.Header.Caption = "Cant.";
            ultraGridColumn35.Header.VisiblePosition = 2;
            ultraGridColumn35.Width = 44;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn31,
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn34,
            ultraGridColumn35});
            ultraGridBand4.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.UltragridA.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.UltragridA.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.UltragridA.Location = new System.Drawing.Point(4, 38);
            this.UltragridA.Name = "UltragridA";
            this.UltragridA.Size = new System.Drawing.Size(503, 116);
            this.UltragridA.TabIndex = 2;
            this.UltragridA.Text = "Detalle de Productos";
            // 
            // grProductoAgregarFactura
            // 
            this.grProductoAgregarFactura.DataMember = "lista_a_facturar";
            this.grProductoAgregarFactura.DataSource = this.dsCombos1;
            ultraGridColumn36.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn36.Header.Caption = "Código";
            ultraGridColumn36.Header.VisiblePosition = 0;
            ultraGridColumn36.Width = 123;
            ultraGridColumn37.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn37.Header.Caption = "Descripción";
            ultraGridColumn37.Header.VisiblePosition = 2;
            ultraGridColumn37.Width = 378;
            ultraGridColumn38.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance5.TextHAlignAsString = "Right";
            ultraGridColumn38.CellAppearance = appearance5;
            ultraGridColumn38.Format = "###,##0.00";
            ultraGridColumn38.Header.Caption = "Precio";
            ultraGridColumn38.Header.VisiblePosition = 3;
            ultraGridColumn39.Header.VisiblePosition = 4;
            ultraGridColumn39.Hidden = true;
            ultraGridColumn40.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance6.TextHAlignAsString = "Right";
            ultraGridColumn40.CellAppearance = appearance6;
            ultraGridColumn40.Format = "###,##0.00";
            ultraGridColumn40.Header.Caption = "Cantidad";
            ultraGridColumn40.Header.VisiblePosition = 1;
            ultraGridColumn41.Header.VisiblePosition = 5;
            ultraGridColumn41.Hidden = true;
            ultraGridColumn42.Header.VisiblePosition = 6;
            ultraGridColumn42.Hidden = true;
            ultraGridColumn43.Header.Caption = "Proviene de Lista";
            ultraGridColumn43.Header.VisiblePosition = 7;
            ultraGridBand5.Columns.AddRange(new object[] {
            ultraGridColumn36,
            ultraGridColumn37,
            ultraGridColumn38,
            ultraGridColumn39,
            ultraGridColumn40,
            ultraGridColumn41,
            ultraGridColumn42,
            ultraGridColumn43});
            this.grProductoAgregarFactura.DisplayLayout.BandsSerializer.Add(ultraGridBand5);
            this.grProductoAgregarFactura.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.grProductoAgregarFactura.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grProductoAgregarFactura.Location = new System.Drawing.Point(4, 375);
            this.grProductoAgregarFactura.Name = "grProductoAgregarFactura";
            this.grProductoAgregarFactura.Size = new System.Drawing.Size(896, 124);
            this.grProductoAgregarFactura.TabIndex = 26;
            this.grProductoAgregarFactura.Text = "Detalle de Produtos que se Agregarán a la Factura";
            // 
            // ultraGrid1
            // 
            this.ultraGrid1.DataMember = "promociones_especiales";
            this.ultraGrid1.DataSource = this.dsCombos1;
            ultraGridColumn44.Header.VisiblePosition = 0;
            ultraGridColumn44.Hidden = true;
            ultraGridColumn45.Header.Caption = "Descripción";
            ultraGridColumn45.Header.VisiblePosition = 1;
            ultraGridColumn45.Width = 333;
            ultraGridBand6.Columns.AddRange(new object[] {
            ultraGridColumn44,
            ultraGridColumn45});
            ultraGridBand6.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand6);
            this.ultraGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraGrid1.Location = new System.Drawing.Point(4, 31);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(387, 338);
            this.ultraGrid1.TabIndex = 1;
            this.ultraGrid1.Text = "Promociones Activas";
            this.ultraGrid1.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.ultraGrid1_ClickCell);
            // 
            // frmAdicionarCombos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(915, 563);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAdicionarCombos";
            this.Text = "Adicionar Combos / Promociones Especiales";
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nCantidadProductoY)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nCantidadProductoX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nPorcentajeDescuento)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImagenComboPictureBox)).EndInit();
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grDetalleProductoCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCombos1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grCombosActivos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultragridB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UltragridA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grProductoAgregarFactura)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private dsCombos dsCombos1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Infragistics.Win.UltraWinGrid.UltraGrid grProductoAgregarFactura;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button cmdConfigurarListaB;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nCantidadProductoY;
        private System.Windows.Forms.Label label5;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultragridB;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button cmdConfigurarListaA;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nCantidadProductoX;
        private System.Windows.Forms.Label label2;
        private Infragistics.Win.UltraWinGrid.UltraGrid UltragridA;
        private System.Windows.Forms.NumericUpDown nPorcentajeDescuento;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        private Infragistics.Win.UltraWinGrid.UltraGrid grDetalleProductoCombo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.PictureBox ImagenComboPictureBox;
        private Infragistics.Win.UltraWinGrid.UltraGrid grCombosActivos;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TabControl tabControl1;
    }
}
