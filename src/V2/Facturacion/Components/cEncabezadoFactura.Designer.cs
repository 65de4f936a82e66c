namespace Galnelin.Bodega.V2.Facturacion.Components
{
    partial class cEncabezadoFactura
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cEncabezadoFactura));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNombreCliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.txtTelefono = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.txtCelular = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtCorreoElectronico = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtClienteExclusivo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdCambiarNombreCliente = new Infragistics.Win.Misc.UltraButton();
            this.txtAtencion = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.txtCuentaCredito = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.txtCodigoCliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.chkFacturarANombreDelDueño = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmdCambiarFormaPago = new Infragistics.Win.Misc.UltraButton();
            this.txtOrdenCompra = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbTipoPago = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbFormaPago = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ErrorProveedor = new System.Windows.Forms.ErrorProvider(this.components);
            this.Tips = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreCliente)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCorreoElectronico)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClienteExclusivo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAtencion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCuentaCredito)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFacturarANombreDelDueño)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrdenCompra)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTipoPago)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFormaPago)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProveedor)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(13, 44);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(122, 12);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Nombre:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(215, 68);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(133, 12);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "E-mail:";
            // 
            // txtNombreCliente
            // 
            this.txtNombreCliente.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNombreCliente.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtNombreCliente.Location = new System.Drawing.Point(92, 39);
            this.txtNombreCliente.Name = "txtNombreCliente";
            this.txtNombreCliente.Size = new System.Drawing.Size(271, 21);
            this.txtNombreCliente.TabIndex = 1;
            this.Tips.SetToolTip(this.txtNombreCliente, "Nombre del Cliente");
            this.txtNombreCliente.ValueChanged += new System.EventHandler(this.txtNombreCliente_ValueChanged);
            this.txtNombreCliente.Enter += new System.EventHandler(this.txtNombreCliente_Enter);
            this.txtNombreCliente.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNombreCliente_KeyDown);
            this.txtNombreCliente.Validating += new System.ComponentModel.CancelEventHandler(this.txtNombreCliente_Validating);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraLabel4.Location = new System.Drawing.Point(387, 45);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(133, 12);
            this.ultraLabel4.TabIndex = 6;
            this.ultraLabel4.Text = "Telefono:";
            // 
            // txtTelefono
            // 
            this.txtTelefono.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTelefono.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.txtTelefono.InputMask = "99999999";
            this.txtTelefono.Location = new System.Drawing.Point(439, 40);
            this.txtTelefono.Name = "txtTelefono";
            this.txtTelefono.Size = new System.Drawing.Size(92, 20);
            this.txtTelefono.TabIndex = 4;
            this.Tips.SetToolTip(this.txtTelefono, "Telefono del Cliente...");
            this.txtTelefono.Enter += new System.EventHandler(this.txtTelefono_Enter);
            this.txtTelefono.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTelefono_KeyDown);
            // 
            // txtCelular
            // 
            this.txtCelular.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.txtCelular.InputMask = "99999999";
            this.txtCelular.Location = new System.Drawing.Point(92, 65);
            this.txtCelular.Name = "txtCelular";
            this.txtCelular.Size = new System.Drawing.Size(117, 20);
            this.txtCelular.TabIndex = 5;
            this.Tips.SetToolTip(this.txtCelular, "Celular el Cliente...");
            this.txtCelular.Enter += new System.EventHandler(this.txtCelular_Enter);
            this.txtCelular.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCelular_KeyDown);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(13, 68);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(76, 12);
            this.ultraLabel5.TabIndex = 8;
            this.ultraLabel5.Text = "Celular:";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.txtCorreoElectronico);
            this.groupBox1.Controls.Add(this.txtCelular);
            this.groupBox1.Controls.Add(this.ultraLabel2);
            this.groupBox1.Controls.Add(this.ultraLabel5);
            this.groupBox1.Controls.Add(this.txtClienteExclusivo);
            this.groupBox1.Controls.Add(this.cmdCambiarNombreCliente);
            this.groupBox1.Controls.Add(this.txtAtencion);
            this.groupBox1.Controls.Add(this.ultraLabel8);
            this.groupBox1.Controls.Add(this.txtCuentaCredito);
            this.groupBox1.Controls.Add(this.ultraLabel10);
            this.groupBox1.Controls.Add(this.txtCodigoCliente);
            this.groupBox1.Controls.Add(this.ultraLabel9);
            this.groupBox1.Controls.Add(this.txtTelefono);
            this.groupBox1.Controls.Add(this.txtNombreCliente);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Controls.Add(this.ultraLabel4);
            this.groupBox1.Controls.Add(this.chkFacturarANombreDelDueño);
            this.groupBox1.Location = new System.Drawing.Point(5, -1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(556, 94);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Cliente:";
            // 
            // txtCorreoElectronico
            // 
            this.txtCorreoElectronico.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.txtCorreoElectronico.Location = new System.Drawing.Point(257, 63);
            this.txtCorreoElectronico.Name = "txtCorreoElectronico";
            this.txtCorreoElectronico.Size = new System.Drawing.Size(274, 21);
            this.txtCorreoElectronico.TabIndex = 2;
            this.Tips.SetToolTip(this.txtCorreoElectronico, "Correo Electronico al cual se enviara Cotizacion...");
            this.txtCorreoElectronico.Enter += new System.EventHandler(this.txtCorreoElectronico_Enter);
            this.txtCorreoElectronico.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCorreoElectronico_KeyDown);
            // 
            // txtClienteExclusivo
            // 
            appearance2.BackColorDisabled = System.Drawing.Color.White;
            appearance2.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtClienteExclusivo.Appearance = appearance2;
            this.txtClienteExclusivo.Location = new System.Drawing.Point(290, 15);
            this.txtClienteExclusivo.Name = "txtClienteExclusivo";
            this.txtClienteExclusivo.ReadOnly = true;
            this.txtClienteExclusivo.Size = new System.Drawing.Size(73, 21);
            this.txtClienteExclusivo.TabIndex = 21;
            this.txtClienteExclusivo.Visible = false;
            this.txtClienteExclusivo.ValueChanged += new System.EventHandler(this.txtClienteExclusivo_ValueChanged);
            // 
            // cmdCambiarNombreCliente
            // 
            this.cmdCambiarNombreCliente.Anchor = System.Windows.Forms.AnchorStyles.Right;
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColor2 = System.Drawing.SystemColors.Control;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.Image = resources.GetObject("appearance1.Image");
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdCambiarNombreCliente.Appearance = appearance1;
            this.cmdCambiarNombreCliente.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            this.cmdCambiarNombreCliente.Location = new System.Drawing.Point(365, 39);
            this.cmdCambiarNombreCliente.Name = "cmdCambiarNombreCliente";
            this.cmdCambiarNombreCliente.Size = new System.Drawing.Size(16, 21);
            this.cmdCambiarNombreCliente.TabIndex = 20;
            this.Tips.SetToolTip(this.cmdCambiarNombreCliente, "Click aqui o Presione la Tecla [ F7 ] para Cambiar el Nombre del Cliente. Esta opcion solo es valida para los clientes de Contado...");
            this.cmdCambiarNombreCliente.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdCambiarNombreCliente.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdCambiarNombreCliente.Visible = false;
            this.cmdCambiarNombreCliente.Click += new System.EventHandler(this.cmdCambiarNombreCliente_Click);
            // 
            // txtAtencion
            // 
            this.txtAtencion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAtencion.Location = new System.Drawing.Point(439, 15);
            this.txtAtencion.Name = "txtAtencion";
            this.txtAtencion.Size = new System.Drawing.Size(92, 21);
            this.txtAtencion.TabIndex = 3;
            this.Tips.SetToolTip(this.txtAtencion, "Nombre de la Persona Responsable de la Orden de Trabajo cuando es una empresa la que se atiende...");
            this.txtAtencion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAtencion_KeyDown);
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraLabel8.Location = new System.Drawing.Point(387, 22);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(133, 12);
            this.ultraLabel8.TabIndex = 14;
            this.ultraLabel8.Text = "Atencion:";
            // 
            // txtCuentaCredito
            // 
            appearance5.BackColorDisabled = System.Drawing.Color.White;
            appearance5.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtCuentaCredito.Appearance = appearance5;
            this.txtCuentaCredito.Location = new System.Drawing.Point(92, 15);
            this.txtCuentaCredito.Name = "txtCuentaCredito";
            this.txtCuentaCredito.ReadOnly = true;
            this.txtCuentaCredito.Size = new System.Drawing.Size(59, 21);
            this.txtCuentaCredito.TabIndex = 0;
            this.txtCuentaCredito.Enter += new System.EventHandler(this.txtCuentaCredito_Enter);
            this.txtCuentaCredito.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCuentaCredito_KeyDown);
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.Location = new System.Drawing.Point(13, 22);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(97, 12);
            this.ultraLabel10.TabIndex = 13;
            this.ultraLabel10.Text = "Cuenta Credito:";
            // 
            // txtCodigoCliente
            // 
            this.txtCodigoCliente.Anchor = System.Windows.Forms.AnchorStyles.Top;
            appearance6.BackColorDisabled = System.Drawing.Color.White;
            appearance6.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtCodigoCliente.Appearance = appearance6;
            this.txtCodigoCliente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtCodigoCliente.Location = new System.Drawing.Point(75, 47);
            this.txtCodigoCliente.Name = "txtCodigoCliente";
            this.txtCodigoCliente.ReadOnly = true;
            this.txtCodigoCliente.Size = new System.Drawing.Size(1, 21);
            this.txtCodigoCliente.TabIndex = 0;
            this.txtCodigoCliente.Text = "99X-99";
            this.txtCodigoCliente.Visible = false;
            this.txtCodigoCliente.Enter += new System.EventHandler(this.txtCodigoCliente_Enter);
            this.txtCodigoCliente.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodigoCliente_KeyDown);
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ultraLabel9.Location = new System.Drawing.Point(44, 56);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(1, 12);
            this.ultraLabel9.TabIndex = 11;
            this.ultraLabel9.Text = "Codigo:";
            this.ultraLabel9.Visible = false;
            // 
            // chkFacturarANombreDelDueño
            // 
            this.chkFacturarANombreDelDueño.Location = new System.Drawing.Point(157, 11);
            this.chkFacturarANombreDelDueño.Name = "chkFacturarANombreDelDueño";
            this.chkFacturarANombreDelDueño.Size = new System.Drawing.Size(127, 25);
            this.chkFacturarANombreDelDueño.TabIndex = 19;
            this.chkFacturarANombreDelDueño.Text = "Facturar a Nombre del Dueño";
            this.chkFacturarANombreDelDueño.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.chkFacturarANombreDelDueño.Visible = false;
            this.chkFacturarANombreDelDueño.CheckedChanged += new System.EventHandler(this.chkFacturarANombreDelDueño_CheckedChanged);
            this.chkFacturarANombreDelDueño.MouseEnter += new System.EventHandler(this.chkFacturarANombreDelDueño_MouseEnter);
            this.chkFacturarANombreDelDueño.MouseLeave += new System.EventHandler(this.chkFacturarANombreDelDueño_MouseLeave);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.cmdCambiarFormaPago);
            this.groupBox2.Controls.Add(this.txtOrdenCompra);
            this.groupBox2.Controls.Add(this.ultraLabel7);
            this.groupBox2.Controls.Add(this.cmbTipoPago);
            this.groupBox2.Controls.Add(this.cmbFormaPago);
            this.groupBox2.Controls.Add(this.ultraLabel6);
            this.groupBox2.Controls.Add(this.ultraLabel3);
            this.groupBox2.Location = new System.Drawing.Point(567, -1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(209, 94);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Opciones de Facturacion:";
            // 
            // cmdCambiarFormaPago
            // 
            this.cmdCambiarFormaPago.Anchor = System.Windows.Forms.AnchorStyles.Right;
            appearance4.BackColor = System.Drawing.Color.White;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.Image = resources.GetObject("appearance4.Image");
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdCambiarFormaPago.Appearance = appearance4;
            this.cmdCambiarFormaPago.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            this.cmdCambiarFormaPago.Location = new System.Drawing.Point(191, 14);
            this.cmdCambiarFormaPago.Name = "cmdCambiarFormaPago";
            this.cmdCambiarFormaPago.Size = new System.Drawing.Size(16, 21);
            this.cmdCambiarFormaPago.TabIndex = 21;
            this.Tips.SetToolTip(this.cmdCambiarFormaPago, "Click aqui o Presione la Tecla [ F11 ] para Cambiar la Forma de Pago de la Factura. Esta opcion solo es valida para los clientes de Contado...");
            this.cmdCambiarFormaPago.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdCambiarFormaPago.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdCambiarFormaPago.Visible = false;
            this.cmdCambiarFormaPago.Click += new System.EventHandler(this.cmdCambiarFormaPago_Click);
            // 
            // txtOrdenCompra
            // 
            this.txtOrdenCompra.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtOrdenCompra.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtOrdenCompra.Location = new System.Drawing.Point(91, 63);
            this.txtOrdenCompra.Name = "txtOrdenCompra";
            this.txtOrdenCompra.ReadOnly = true;
            this.txtOrdenCompra.Size = new System.Drawing.Size(98, 21);
            this.txtOrdenCompra.TabIndex = 2;
            this.Tips.SetToolTip(this.txtOrdenCompra, "Orden de Compra.... Solo se requiere en Facturas de Credito.");
            this.txtOrdenCompra.ValueChanged += new System.EventHandler(this.txtOrdenCompra_ValueChanged);
            this.txtOrdenCompra.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtOrdenCompra_KeyDown);
            this.txtOrdenCompra.Validating += new System.ComponentModel.CancelEventHandler(this.txtOrdenCompra_Validating);
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ultraLabel7.Location = new System.Drawing.Point(9, 68);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(100, 14);
            this.ultraLabel7.TabIndex = 2;
            this.ultraLabel7.Text = "Orden Compra:";
            // 
            // cmbTipoPago
            // 
            this.cmbTipoPago.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmbTipoPago.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem1.DataValue = 1;
            valueListItem1.DisplayText = "Contado";
            valueListItem2.DataValue = 2;
            valueListItem2.DisplayText = "Crédito";
            this.cmbTipoPago.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.cmbTipoPago.Location = new System.Drawing.Point(91, 38);
            this.cmbTipoPago.Name = "cmbTipoPago";
            this.cmbTipoPago.ReadOnly = true;
            this.cmbTipoPago.Size = new System.Drawing.Size(98, 21);
            this.cmbTipoPago.TabIndex = 1;
            this.Tips.SetToolTip(this.cmbTipoPago, "Determina el Tipo de Pago [ Contado ó Credito]");
            this.cmbTipoPago.ValueChanged += new System.EventHandler(this.cmbTipoPago_ValueChanged);
            this.cmbTipoPago.Enter += new System.EventHandler(this.cmbTipoPago_Enter);
            this.cmbTipoPago.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbTipoPago_KeyDown);
            this.cmbTipoPago.Validating += new System.ComponentModel.CancelEventHandler(this.cmbTipoPago_Validating);
            // 
            // cmbFormaPago
            // 
            this.cmbFormaPago.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmbFormaPago.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem3.DataValue = 3;
            valueListItem3.DisplayText = "Tarjeta Crédito";
            valueListItem4.DataValue = 3;
            valueListItem4.DisplayText = "Tarjeta Débito";
            valueListItem5.DataValue = 1;
            valueListItem5.DisplayText = "Efectivo";
            valueListItem6.DataValue = 2;
            valueListItem6.DisplayText = "Cheque";
            valueListItem7.DataValue = 5;
            valueListItem7.DisplayText = "CCP (Tarjeta)";
            valueListItem8.DataValue = 6;
            valueListItem8.DisplayText = "CCP (Efectivo)";
            valueListItem9.DataValue = 4;
            valueListItem9.DisplayText = "Extra Financiamiento";
            this.cmbFormaPago.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6,
            valueListItem7,
            valueListItem8,
            valueListItem9});
            this.cmbFormaPago.Location = new System.Drawing.Point(91, 14);
            this.cmbFormaPago.Name = "cmbFormaPago";
            this.cmbFormaPago.ReadOnly = true;
            this.cmbFormaPago.Size = new System.Drawing.Size(98, 21);
            this.cmbFormaPago.TabIndex = 0;
            this.Tips.SetToolTip(this.cmbFormaPago, "Determina la Forma de Pago del Cliente [ Efectivo, Cheque ó Tarjeta de Credito ]");
            this.cmbFormaPago.ValueChanged += new System.EventHandler(this.cmbFormaPago_ValueChanged);
            this.cmbFormaPago.Enter += new System.EventHandler(this.cmbFormaPago_Enter);
            this.cmbFormaPago.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbFormaPago_KeyDown);
            this.cmbFormaPago.Validating += new System.ComponentModel.CancelEventHandler(this.cmbFormaPago_Validating);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ultraLabel6.Location = new System.Drawing.Point(9, 43);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(100, 14);
            this.ultraLabel6.TabIndex = 1;
            this.ultraLabel6.Text = "Tipo de Pago:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ultraLabel3.Location = new System.Drawing.Point(9, 19);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(100, 14);
            this.ultraLabel3.TabIndex = 0;
            this.ultraLabel3.Text = "Forma de Pago";
            // 
            // ErrorProveedor
            // 
            this.ErrorProveedor.ContainerControl = this;
            // 
            // Tips
            // 
            this.Tips.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.Tips.ToolTipTitle = "GALNELIN";
            // 
            // cEncabezadoFactura
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "cEncabezadoFactura";
            this.Size = new System.Drawing.Size(781, 98);
            this.Enter += new System.EventHandler(this.cEncabezadoFactura_Enter);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.cEncabezadoFactura_Validating);
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreCliente)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCorreoElectronico)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClienteExclusivo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAtencion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCuentaCredito)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFacturarANombreDelDueño)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrdenCompra)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTipoPago)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFormaPago)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProveedor)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombreCliente;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCodigoCliente;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private System.Windows.Forms.GroupBox groupBox2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        public Infragistics.Win.UltraWinEditors.UltraComboEditor cmbTipoPago;
        public Infragistics.Win.UltraWinEditors.UltraComboEditor cmbFormaPago;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtOrdenCompra;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private System.Windows.Forms.ErrorProvider ErrorProveedor;
        public Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFacturarANombreDelDueño;
        public Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtTelefono;
        public Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCelular;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtCorreoElectronico;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtCuentaCredito;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtAtencion;
        public Infragistics.Win.Misc.UltraButton cmdCambiarNombreCliente;
        private System.Windows.Forms.ToolTip Tips;
        public Infragistics.Win.Misc.UltraButton cmdCambiarFormaPago;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtClienteExclusivo;
    }
}
