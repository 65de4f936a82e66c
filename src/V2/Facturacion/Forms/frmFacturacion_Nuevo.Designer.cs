namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    partial class frmFacturacion_Nuevo
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this.uExplorer = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.dsCotizacion1 = new Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion();
            this._frmFacturacionUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._frmFacturacionUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._frmFacturacionUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._frmFacturacionUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._frmFacturacionAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pTop = new System.Windows.Forms.Panel();
            this.pTop_Top = new System.Windows.Forms.Panel();
            this.pBottom = new System.Windows.Forms.Panel();
            this.cDetalleFactura1 = new Galnelin.Bodega.V2.Facturacion.Components.cDetalleFactura();
            this.cOpcionesFactura1 = new Galnelin.Bodega.V2.Facturacion.Components.cOpcionesFactura();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.Timer_lblTitulo = new System.Windows.Forms.Timer(this.components);
            this.img_tarjeta_magnetica = new System.Windows.Forms.PictureBox();
            this.pBottom_Bottom = new System.Windows.Forms.Panel();
            this.pnlAplicaCCP = new System.Windows.Forms.Panel();
            this.picAplicaCCP = new DevExpress.XtraEditors.PictureEdit();
            this.lblAplicaCCP = new Infragistics.Win.Misc.UltraLabel();
            this.chkEntregaSucursal = new DevExpress.XtraEditors.CheckEdit();
            this.cmdModificar = new Infragistics.Win.Misc.UltraButton();
            this.cmdNuevo = new Infragistics.Win.Misc.UltraButton();
            this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
            this.cmdFacturar = new Infragistics.Win.Misc.UltraButton();
            this.cmdCotizar = new Infragistics.Win.Misc.UltraButton();
            this.lblCreditoAsesor = new DevExpress.XtraEditors.LabelControl();
            this.picNoAPlicaCCP = new DevExpress.XtraEditors.PictureEdit();
            this.popupDetallesCredito = new DevExpress.Utils.FlyoutPanel();
            this.flyoutPanelControl1 = new DevExpress.Utils.FlyoutPanelControl();
            this.ctl_contenedor_visualizacion_saldos_ccp1 = new Galnelin.Core.Credito_Corto_Plazo.ctl_contenedor_visualizacion_saldos_ccp();
            this.lblNombreVendedor = new DevExpress.XtraEditors.LabelControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblExtraerCarrito = new System.Windows.Forms.Label();
            this.tmCountCarrito = new System.Windows.Forms.Timer(this.components);
            this.lblTitulo = new Infragistics.Win.Misc.UltraLabel();
            this.ilImages32 = new System.Windows.Forms.ImageList(this.components);
            this.cEncabezadoFactura2 = new Galnelin.Bodega.V2.Facturacion.Components.cEncabezadoFactura();
            this.imgLogo = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.bkgWorkExplorador1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacion1)).BeginInit();
            this.SuspendLayout();
            // 
            // dock manager areas: kept empty along the edges
            // 
            this._frmFacturacionUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._frmFacturacionUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 0);
            this._frmFacturacionUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._frmFacturacionUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 0);
            this._frmFacturacionUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._frmFacturacionUnpinnedTabAreaTop.Size = new System.Drawing.Size(0, 0);
            this._frmFacturacionUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._frmFacturacionUnpinnedTabAreaBottom.Size = new System.Drawing.Size(0, 0);
            this._frmFacturacionAutoHideControl.Visible = false;
            // 
            // uExplorer
            // 
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup uebgOpciones = this.uExplorer.Groups.Add("opciones", "Opciones");
            uebgOpciones.Items.Add("recuperarcotizacion", "Recuperar Cotización");
            uebgOpciones.Items.Add("cotizador_rapido", "Cotizador Rápido");
            uebgOpciones.Items.Add("trabajosugerido", "Trabajo Sugerido");
            uebgOpciones.Items.Add("recuperar_factura", "Refacturar");
            uebgOpciones.Items.Add("cambiar_tipo_factura", "Cambiar Tipo de Factura");
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup uebgClientes = this.uExplorer.Groups.Add("clientes", "Clientes Lealtad");
            uebgClientes.Items.Add("asignar_cliente_exclusivo", "Cliente Exclusivo");
            uebgClientes.Items.Add("asignar_cliente_experto", "Cliente Experto");
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup uebgCotizacion = this.uExplorer.Groups.Add("cotizacion", "Cotización");
            uebgCotizacion.Items.Add("imprimir", "Imprimir Cotización");
            uebgCotizacion.Items.Add("enviarcorreo", "Enviar por Correo");
            this.uExplorer.Dock = System.Windows.Forms.DockStyle.Left;
            this.uExplorer.Name = "uExplorer";
            this.uExplorer.Size = new System.Drawing.Size(170, 600);
            this.uExplorer.TabIndex = 5;
            this.uExplorer.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.uExplorer_ItemClick);
            // 
            // lblTitulo, the web cart, the card reader and the logo
            // 
            this.lblTitulo.Appearance.BackColor = System.Drawing.Color.White;
            this.lblTitulo.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            this.lblTitulo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Text = "FACTURACION";
            this.lblExtraerCarrito.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblExtraerCarrito.Name = "lblExtraerCarrito";
            this.lblExtraerCarrito.Size = new System.Drawing.Size(80, 36);
            this.lblExtraerCarrito.Text = "Extraer (0)";
            this.imgLogo.Dock = System.Windows.Forms.DockStyle.Right;
            this.imgLogo.Name = "imgLogo";
            this.imgLogo.Size = new System.Drawing.Size(40, 36);
            this.imgLogo.Click += new System.EventHandler(this.imgLogo_Click);
            this.img_tarjeta_magnetica.Dock = System.Windows.Forms.DockStyle.Left;
            this.img_tarjeta_magnetica.Name = "img_tarjeta_magnetica";
            this.img_tarjeta_magnetica.Size = new System.Drawing.Size(40, 36);
            this.img_tarjeta_magnetica.Click += new System.EventHandler(this.pictureBox2_Click);
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(0, 36);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Size = new System.Drawing.Size(4, 36);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Size = new System.Drawing.Size(4, 36);
            this.pTop_Top.Controls.Add(this.lblTitulo);
            this.pTop_Top.Controls.Add(this.lblExtraerCarrito);
            this.pTop_Top.Controls.Add(this.imgLogo);
            this.pTop_Top.Controls.Add(this.panel2);
            this.pTop_Top.Controls.Add(this.img_tarjeta_magnetica);
            this.pTop_Top.Controls.Add(this.pictureBox1);
            this.pTop_Top.Controls.Add(this.panel1);
            this.pTop_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTop_Top.Name = "pTop_Top";
            this.pTop_Top.Size = new System.Drawing.Size(830, 36);
            // 
            // pTop: the header control
            // 
            this.cEncabezadoFactura2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cEncabezadoFactura2.Name = "cEncabezadoFactura2";
            this.cEncabezadoFactura2.TabIndex = 0;
            this.cEncabezadoFactura2.ClienteCreditoSeleccionado += new Galnelin.Bodega.V2.Facturacion.Components.cEncabezadoFactura.ClienteCreditoSeleccionado_(this.cEncabezadoFactura2_ClienteCreditoSeleccionado);
            this.cEncabezadoFactura2.FinEdicion += new Galnelin.Bodega.V2.Facturacion.Components.cEncabezadoFactura.EdicionFinalizada(this.cEncabezadoFactura1_FinEdicion);
            this.cEncabezadoFactura2.OnCambioFormaPago += new Galnelin.Bodega.V2.Facturacion.Components.cEncabezadoFactura.CambioFormaPago(this.cEncabezadoFactura2_OnCambioFormaPago);
            this.cEncabezadoFactura2.TeclaPresionada += new Galnelin.Bodega.V2.Facturacion.Components.cEncabezadoFactura.TeclaPresionada_(this.cEncabezadoFactura2_TeclaPresionada);
            this.cEncabezadoFactura2.OnCargarClienteTiendaDefault += new System.EventHandler(this.cEncabezadoFactura2_OnCargarClienteTiendaDefault);
            this.cEncabezadoFactura2.cargarRtnCliente += new System.EventHandler(this.cargarRtnCliente);
            this.cEncabezadoFactura2.Leave += new System.EventHandler(this.cEncabezadoFactura2_Leave);
            this.cEncabezadoFactura2.Load += new System.EventHandler(this.cEncabezadoFactura1_Load);
            this.pTop.Controls.Add(this.cEncabezadoFactura2);
            this.pTop.Controls.Add(this.pTop_Top);
            this.pTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTop.Name = "pTop";
            this.pTop.Size = new System.Drawing.Size(830, 190);
            this.pTop.Paint += new System.Windows.Forms.PaintEventHandler(this.pTop_Paint);
            // 
            // groupBox1: the invoice lines
            // 
            this.cDetalleFactura1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cDetalleFactura1.Name = "cDetalleFactura1";
            this.cDetalleFactura1.TabIndex = 1;
            this.cDetalleFactura1.LastControl += new Galnelin.Bodega.V2.Facturacion.Components.cHeaderFactura.LastControlHandler(this.cDetalleFactura1_LastControl);
            this.cDetalleFactura1.Chain += new Galnelin.Bodega.V2.Facturacion.Components.cHeaderFactura.ChainHandler(this.cDetalleFactura1_Chain);
            this.cDetalleFactura1.InputError += new Galnelin.Bodega.V2.Facturacion.Components.cHeaderFactura.InputErrorHandler(this.cDetalleFactura1_InputError);
            this.cDetalleFactura1.AbrirCotizadorRapido += new System.EventHandler(this.cDetalleFactura1_AbrirCotizadorRapido);
            this.cDetalleFactura1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cDetalleFactura1_KeyDown);
            this.cDetalleFactura1.Enter += new System.EventHandler(this.cDetalleFactura1_Enter);
            this.cDetalleFactura1.Leave += new System.EventHandler(this.cDetalleFactura1_Leave);
            this.cDetalleFactura1.Load += new System.EventHandler(this.cDetalleFactura1_Load);
            this.groupBox1.Controls.Add(this.cDetalleFactura1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "Detalle";
            // 
            // pBottom: the options control and the buttons
            // 
            this.cOpcionesFactura1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cOpcionesFactura1.Name = "cOpcionesFactura1";
            this.cOpcionesFactura1.TabIndex = 2;
            this.cOpcionesFactura1.LastControl += new Galnelin.Bodega.V2.Facturacion.Components.cHeaderFactura.LastControlHandler(this.cOpcionesFactura1_LastControl);
            this.cOpcionesFactura1.Chain += new Galnelin.Bodega.V2.Facturacion.Components.cHeaderFactura.ChainHandler(this.cOpcionesFactura1_Chain);
            this.cOpcionesFactura1.ExentoImpuestoChanged += new Galnelin.Bodega.V2.Facturacion.Components.cOpcionesFactura.ExentoImpuestoChangedHandler(this.cOpcionesFactura1_ExentoImpuestoChanged);
            this.cOpcionesFactura1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cOpcionesFactura1_KeyDown);
            this.cmdNuevo.Name = "cmdNuevo";
            this.cmdNuevo.Text = "Nuevo (F8)";
            this.cmdNuevo.SetBounds(4, 6, 100, 30);
            this.cmdNuevo.Click += new System.EventHandler(this.cmdNuevo_Click);
            this.cmdCotizar.Name = "cmdCotizar";
            this.cmdCotizar.Text = "Cotizar (F5)";
            this.cmdCotizar.SetBounds(108, 6, 100, 30);
            this.cmdCotizar.Click += new System.EventHandler(this.cmdCotizar_Click);
            this.cmdModificar.Name = "cmdModificar";
            this.cmdModificar.Text = "Modificar (F5)";
            this.cmdModificar.Visible = false;
            this.cmdModificar.SetBounds(108, 6, 100, 30);
            this.cmdModificar.Click += new System.EventHandler(this.cmdModificar_Click);
            this.cmdFacturar.Name = "cmdFacturar";
            this.cmdFacturar.Text = "Facturar (F9)";
            this.cmdFacturar.SetBounds(212, 6, 100, 30);
            this.cmdFacturar.Click += new System.EventHandler(this.cmdFacturar_Click);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Text = "Cerrar (F12)";
            this.cmdCerrar.SetBounds(316, 6, 100, 30);
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            this.chkEntregaSucursal.Name = "chkEntregaSucursal";
            this.chkEntregaSucursal.Text = "Entrega Sucursal (F3)";
            this.chkEntregaSucursal.SetBounds(424, 10, 150, 22);
            this.picAplicaCCP.Name = "picAplicaCCP";
            this.picAplicaCCP.SetBounds(0, 0, 24, 28);
            this.picAplicaCCP.Visible = false;
            this.picNoAPlicaCCP.Name = "picNoAPlicaCCP";
            this.picNoAPlicaCCP.SetBounds(0, 0, 24, 28);
            this.picNoAPlicaCCP.Visible = false;
            this.lblAplicaCCP.Name = "lblAplicaCCP";
            this.lblAplicaCCP.SetBounds(28, 4, 120, 22);
            this.pnlAplicaCCP.Controls.Add(this.picAplicaCCP);
            this.pnlAplicaCCP.Controls.Add(this.picNoAPlicaCCP);
            this.pnlAplicaCCP.Controls.Add(this.lblAplicaCCP);
            this.pnlAplicaCCP.Name = "pnlAplicaCCP";
            this.pnlAplicaCCP.SetBounds(580, 6, 150, 30);
            this.pnlAplicaCCP.Visible = false;
            this.lblCreditoAsesor.Name = "lblCreditoAsesor";
            this.lblCreditoAsesor.Text = "Crédito Asesor";
            this.lblCreditoAsesor.SetBounds(736, 4, 120, 16);
            this.lblCreditoAsesor.Visible = false;
            this.lblCreditoAsesor.Click += new System.EventHandler(this.lblCreditoAsesor_Click);
            this.lblNombreVendedor.Name = "lblNombreVendedor";
            this.lblNombreVendedor.SetBounds(736, 22, 200, 16);
            this.lblNombreVendedor.Visible = false;
            this.pBottom_Bottom.Controls.Add(this.cmdNuevo);
            this.pBottom_Bottom.Controls.Add(this.cmdCotizar);
            this.pBottom_Bottom.Controls.Add(this.cmdModificar);
            this.pBottom_Bottom.Controls.Add(this.cmdFacturar);
            this.pBottom_Bottom.Controls.Add(this.cmdCerrar);
            this.pBottom_Bottom.Controls.Add(this.chkEntregaSucursal);
            this.pBottom_Bottom.Controls.Add(this.pnlAplicaCCP);
            this.pBottom_Bottom.Controls.Add(this.lblCreditoAsesor);
            this.pBottom_Bottom.Controls.Add(this.lblNombreVendedor);
            this.pBottom_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom_Bottom.Name = "pBottom_Bottom";
            this.pBottom_Bottom.Size = new System.Drawing.Size(830, 42);
            this.pBottom_Bottom.Paint += new System.Windows.Forms.PaintEventHandler(this.pBottom_Bottom_Paint);
            this.pBottom.Controls.Add(this.cOpcionesFactura1);
            this.pBottom.Controls.Add(this.pBottom_Bottom);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(830, 200);
            // 
            // popupDetallesCredito: the seller's short-term credit
            // 
            this.ctl_contenedor_visualizacion_saldos_ccp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flyoutPanelControl1.Controls.Add(this.ctl_contenedor_visualizacion_saldos_ccp1);
            this.flyoutPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.popupDetallesCredito.Controls.Add(this.flyoutPanelControl1);
            this.popupDetallesCredito.Size = new System.Drawing.Size(300, 80);
            this.popupDetallesCredito.Visible = false;
            // 
            // timers
            // 
            this.Timer_lblTitulo.Interval = 500;
            this.Timer_lblTitulo.Tick += new System.EventHandler(this.Timer_lblTitulo_Tick);
            this.tmCountCarrito.Interval = 10000;
            this.tmCountCarrito.Tick += new System.EventHandler(this.tmCountCarrito_Tick);
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacion1)).EndInit();
            // 
            // frmFacturacion_Nuevo
            // 
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.pTop);
            this.Controls.Add(this.uExplorer);
            this.Controls.Add(this.popupDetallesCredito);
            this.Controls.Add(this._frmFacturacionAutoHideControl);
            this.Controls.Add(this._frmFacturacionUnpinnedTabAreaLeft);
            this.Controls.Add(this._frmFacturacionUnpinnedTabAreaRight);
            this.Controls.Add(this._frmFacturacionUnpinnedTabAreaTop);
            this.Controls.Add(this._frmFacturacionUnpinnedTabAreaBottom);
            this.KeyPreview = true;
            this.Name = "frmFacturacion_Nuevo";
            this.Text = "Facturación";
            this.Activated += new System.EventHandler(this.frmFacturacion_Nuevo_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFacturacion_Nuevo_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmFacturacion_KeyDown);
            this.Load += new System.EventHandler(this.frmFacturacion_Load);
            this.VisibleChanged += new System.EventHandler(this.frmFacturacion_Nuevo_VisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
