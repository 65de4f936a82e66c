/*
 * Modal dialog for changing an invoice's payment form and type. It shows the current values in
 * read-only combos and the new choices in editable ones. The constructor loads the current values.
 * Aceptar closes with OK only when the new pair differs from the current one, and it stores the
 * pair for FormaPago and TipoFactura. Picking payment form 3 cuts the Tipo list down to its first
 * item. Enter moves focus from Forma to Tipo to Aceptar.
 */
namespace Galnelin.Bodega.V2.Facturacion.Forms
{

    using System;

    using System.Drawing;

    using System.ComponentModel;

    using System.Windows.Forms;

    using Infragistics.Win.Misc;

    using Infragistics.Win;

    using Infragistics.Win.UltraWinEditors;
    using Appearance = Infragistics.Win.Appearance;
    using Galnelin.Core;

    public class frmCambiarTipoFactura : Form

    {

        // Methods

        public frmCambiarTipoFactura(int pForma, int pTipo)

        {

            this.InitializeComponent();
            // This runs after InitializeComponent because the combos exist only from then on. Each
            // value must match an item's DataValue (1–3 for forma, 1–2 for tipo) for the combo to
            // show its text.
            this.cbxFormaPago_Actual.Value = pForma;

            this.cbxTipo_Actual.Value = pTipo;

        }



        protected override void Dispose(bool disposing)

        {

            if (disposing && (this.components != null))

            {

                this.components.Dispose();

            }

            base.Dispose(disposing);

        }



        private void InitializeComponent()

        {

            this.components = new Container();

            Appearance appearance = new Appearance();

            Appearance appearance2 = new Appearance();

            Appearance appearance4 = new Appearance();

            ValueListItem item = new ValueListItem();

            ValueListItem item2 = new ValueListItem();

            Appearance appearance5 = new Appearance();

            ValueListItem item3 = new ValueListItem();

            ValueListItem item4 = new ValueListItem();

            ValueListItem item5 = new ValueListItem();

            Appearance appearance6 = new Appearance();

            ValueListItem item6 = new ValueListItem();

            ValueListItem item7 = new ValueListItem();

            Appearance appearance7 = new Appearance();

            ValueListItem item8 = new ValueListItem();

            ValueListItem item9 = new ValueListItem();

            ValueListItem item10 = new ValueListItem();

            Appearance appearance8 = new Appearance();

            Appearance appearance9 = new Appearance();

            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmCambiarTipoFactura));

            Appearance appearance10 = new Appearance();

            this.ultraLabel1 = new UltraLabel();

            this.ultraLabel2 = new UltraLabel();

            this.ultraLabel3 = new UltraLabel();

            this.panel1 = new Panel();

            this.cbxTipo_Actual = new UltraComboEditor();

            this.ultraLabel5 = new UltraLabel();

            this.cbxFormaPago_Actual = new UltraComboEditor();

            this.ultraLabel4 = new UltraLabel();

            this.panel2 = new Panel();

            this.cbxTipo = new UltraComboEditor();

            this.ultraLabel6 = new UltraLabel();

            this.cbxForma = new UltraComboEditor();

            this.ultraLabel7 = new UltraLabel();

            this.panel3 = new Panel();

            this.cmdCancelar = new UltraButton();

            this.ilImages = new ImageList(this.components);

            this.cmdAceptar = new UltraButton();

            this.panel1.SuspendLayout();

            this.cbxTipo_Actual.BeginInit();

            this.cbxFormaPago_Actual.BeginInit();

            this.panel2.SuspendLayout();

            this.cbxTipo.BeginInit();

            this.cbxForma.BeginInit();

            this.panel3.SuspendLayout();

            base.SuspendLayout();

            appearance.FontData.Bold = DefaultableBoolean.True;

            appearance.TextHAlign = HAlign.Center;

            this.ultraLabel1.Appearance = appearance;

            this.ultraLabel1.BorderStyleOuter = UIElementBorderStyle.Etched;

            this.ultraLabel1.Dock = DockStyle.Top;

            this.ultraLabel1.Location = new Point(0, 0);

            this.ultraLabel1.Name = "ultraLabel1";

            this.ultraLabel1.Size = new Size(0x19e, 20);

            this.ultraLabel1.TabIndex = 0;

            this.ultraLabel1.Text = "Cambiar el tipo de la Factura/Cotización";

            appearance2.FontData.Bold = DefaultableBoolean.True;

            this.ultraLabel2.Appearance = appearance2;

            this.ultraLabel2.Dock = DockStyle.Top;

            this.ultraLabel2.Location = new Point(0, 20);

            this.ultraLabel2.Name = "ultraLabel2";

            this.ultraLabel2.Size = new Size(0x19e, 0x10);

            this.ultraLabel2.TabIndex = 1;

            this.ultraLabel2.Text = "Actual";

            appearance4.TextHAlign = HAlign.Right;

            appearance4.TextVAlign = VAlign.Middle;

            this.ultraLabel3.Appearance = appearance4;

            this.ultraLabel3.Dock = DockStyle.Left;

            this.ultraLabel3.Location = new Point(0, 0);

            this.ultraLabel3.Name = "ultraLabel3";

            this.ultraLabel3.Size = new Size(80, 0x18);

            this.ultraLabel3.TabIndex = 2;

            this.ultraLabel3.Text = "Forma Pago:";

            this.panel1.Controls.Add(this.cbxTipo_Actual);

            this.panel1.Controls.Add(this.ultraLabel5);

            this.panel1.Controls.Add(this.cbxFormaPago_Actual);

            this.panel1.Controls.Add(this.ultraLabel3);

            this.panel1.Dock = DockStyle.Top;

            this.panel1.Location = new Point(0, 0x24);

            this.panel1.Name = "panel1";

            this.panel1.Size = new Size(0x19e, 0x18);

            this.panel1.TabIndex = 3;

            this.cbxTipo_Actual.AutoSize = true;

            this.cbxTipo_Actual.DisplayStyle = EmbeddableElementDisplayStyle.OfficeXP;

            this.cbxTipo_Actual.Dock = DockStyle.Left;

            this.cbxTipo_Actual.DropDownButtonDisplayStyle = ButtonDisplayStyle.Always;

            item.DataValue = 1;

            item.DisplayText = "Contado";

            item2.DataValue = 2;

            item2.DisplayText = "Crédito";

            this.cbxTipo_Actual.Items.Add(item);

            this.cbxTipo_Actual.Items.Add(item2);

            this.cbxTipo_Actual.Location = new Point(0x114, 0);

            this.cbxTipo_Actual.Name = "cbxTipo_Actual";

            this.cbxTipo_Actual.ReadOnly = true;

            this.cbxTipo_Actual.Size = new Size(0x84, 0x16);

            this.cbxTipo_Actual.TabIndex = 5;

            this.cbxTipo_Actual.TabStop = false;

            this.cbxTipo_Actual.Text = null;

            appearance5.TextHAlign = HAlign.Right;

            appearance5.TextVAlign = VAlign.Middle;

            this.ultraLabel5.Appearance = appearance5;

            this.ultraLabel5.Dock = DockStyle.Left;

            this.ultraLabel5.Location = new Point(0xd4, 0);

            this.ultraLabel5.Name = "ultraLabel5";

            this.ultraLabel5.Size = new Size(0x40, 0x18);

            this.ultraLabel5.TabIndex = 4;

            this.ultraLabel5.Text = "Tipo:";

            this.cbxFormaPago_Actual.AutoSize = true;

            this.cbxFormaPago_Actual.DisplayStyle = EmbeddableElementDisplayStyle.OfficeXP;

            this.cbxFormaPago_Actual.Dock = DockStyle.Left;

            this.cbxFormaPago_Actual.DropDownButtonDisplayStyle = ButtonDisplayStyle.Always;

            item3.DataValue = 1;

            item3.DisplayText = "Efectivo";

            item4.DataValue = 2;

            item4.DisplayText = "Cheque";

            item5.DataValue = 3;

            item5.DisplayText = "Tarjeta Credito";

            this.cbxFormaPago_Actual.Items.Add(item3);

            this.cbxFormaPago_Actual.Items.Add(item4);

            this.cbxFormaPago_Actual.Items.Add(item5);

            this.cbxFormaPago_Actual.Location = new Point(80, 0);

            this.cbxFormaPago_Actual.Name = "cbxFormaPago_Actual";

            this.cbxFormaPago_Actual.ReadOnly = true;

            this.cbxFormaPago_Actual.Size = new Size(0x84, 0x16);

            this.cbxFormaPago_Actual.TabIndex = 3;

            this.cbxFormaPago_Actual.TabStop = false;

            this.cbxFormaPago_Actual.Text = null;

            appearance6.FontData.Bold = DefaultableBoolean.True;

            this.ultraLabel4.Appearance = appearance6;

            this.ultraLabel4.Dock = DockStyle.Top;

            this.ultraLabel4.Location = new Point(0, 60);

            this.ultraLabel4.Name = "ultraLabel4";

            this.ultraLabel4.Size = new Size(0x19e, 0x10);

            this.ultraLabel4.TabIndex = 4;

            this.ultraLabel4.Text = "Nuevo";

            this.panel2.Controls.Add(this.cbxTipo);

            this.panel2.Controls.Add(this.ultraLabel6);

            this.panel2.Controls.Add(this.cbxForma);

            this.panel2.Controls.Add(this.ultraLabel7);

            this.panel2.Dock = DockStyle.Top;

            this.panel2.Location = new Point(0, 0x4c);

            this.panel2.Name = "panel2";

            this.panel2.Size = new Size(0x19e, 0x18);

            this.panel2.TabIndex = 0;

            this.cbxTipo.AutoSize = true;

            this.cbxTipo.DisplayStyle = EmbeddableElementDisplayStyle.OfficeXP;

            this.cbxTipo.Dock = DockStyle.Left;

            item6.DataValue = 1;

            item6.DisplayText = "Contado";

            item7.DataValue = 2;

            item7.DisplayText = "Crédito";

            this.cbxTipo.Items.Add(item6);

            this.cbxTipo.Items.Add(item7);

            this.cbxTipo.Location = new Point(0x114, 0);

            this.cbxTipo.Name = "cbxTipo";

            this.cbxTipo.Size = new Size(0x84, 0x16);

            this.cbxTipo.TabIndex = 9;

            this.cbxTipo.Text = null;

            this.cbxTipo.KeyDown += new KeyEventHandler(this.cbxTipo_KeyDown);

            appearance7.TextHAlign = HAlign.Right;

            appearance7.TextVAlign = VAlign.Middle;

            this.ultraLabel6.Appearance = appearance7;

            this.ultraLabel6.Dock = DockStyle.Left;

            this.ultraLabel6.Location = new Point(0xd4, 0);

            this.ultraLabel6.Name = "ultraLabel6";

            this.ultraLabel6.Size = new Size(0x40, 0x18);

            this.ultraLabel6.TabIndex = 8;

            this.ultraLabel6.Text = "Tipo:";

            this.cbxForma.AutoSize = true;

            this.cbxForma.DisplayStyle = EmbeddableElementDisplayStyle.OfficeXP;

            this.cbxForma.Dock = DockStyle.Left;

            item8.DataValue = 1;

            item8.DisplayText = "Efectivo";

            item9.DataValue = 2;

            item9.DisplayText = "Cheque";

            item10.DataValue = 3;

            item10.DisplayText = "Tarjeta Credito";

            this.cbxForma.Items.Add(item8);

            this.cbxForma.Items.Add(item9);

            this.cbxForma.Items.Add(item10);

            this.cbxForma.Location = new Point(80, 0);

            this.cbxForma.Name = "cbxForma";

            this.cbxForma.Size = new Size(0x84, 0x16);

            this.cbxForma.TabIndex = 7;

            this.cbxForma.Text = null;

            this.cbxForma.Validated += new EventHandler(this.cbxForma_Validated);

            this.cbxForma.KeyDown += new KeyEventHandler(this.cbxForma_KeyDown);

            appearance8.TextHAlign = HAlign.Right;

            appearance8.TextVAlign = VAlign.Middle;

            this.ultraLabel7.Appearance = appearance8;

            this.ultraLabel7.Dock = DockStyle.Left;

            this.ultraLabel7.Location = new Point(0, 0);

            this.ultraLabel7.Name = "ultraLabel7";

            this.ultraLabel7.Size = new Size(80, 0x18);

            this.ultraLabel7.TabIndex = 6;

            this.ultraLabel7.Text = "Forma Pago:";

            this.panel3.Controls.Add(this.cmdCancelar);

            this.panel3.Controls.Add(this.cmdAceptar);

            this.panel3.Dock = DockStyle.Top;

            this.panel3.Location = new Point(0, 100);

            this.panel3.Name = "panel3";

            this.panel3.Size = new Size(0x19e, 0x34);

            this.panel3.TabIndex = 6;

            appearance9.BorderColor = SystemColors.Control;

            appearance9.Image = 0;

            appearance9.ImageHAlign = HAlign.Center;

            appearance9.ImageVAlign = VAlign.Top;

            this.cmdCancelar.Appearance = appearance9;

            this.cmdCancelar.DialogResult = DialogResult.Cancel;
            this.cmdCancelar.Dock = DockStyle.Left;
            this.cmdCancelar.FlatMode = true;
            this.cmdCancelar.ImageList = this.ilImages;
            this.cmdCancelar.ImageSize = new Size(0x20, 0x20);
            this.cmdCancelar.Location = new Point(0xcc, 0);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new Size(0xcc, 0x34);
            this.cmdCancelar.SupportThemes = false;
            this.cmdCancelar.TabIndex = 2;
            this.cmdCancelar.Text = "Cancelar";
            this.cmdCancelar.MouseLeave += new EventHandler(this.ultraButton1_MouseLeave);
            this.cmdCancelar.MouseEnter += new EventHandler(this.ultraButton1_MouseEnter);

            this.ilImages.ImageStream = ((ImageListStreamer)manager.GetObject("ilImages.ImageStream"));
            this.ilImages.TransparentColor = Color.Transparent;

            appearance10.BorderColor = SystemColors.Control;
            appearance10.Image = 1;
            appearance10.ImageHAlign = HAlign.Center;
            appearance10.ImageVAlign = VAlign.Top;
            this.cmdAceptar.Appearance = appearance10;
            this.cmdAceptar.DialogResult = DialogResult.None;
            this.cmdAceptar.Dock = DockStyle.Left;
            this.cmdAceptar.FlatMode = true;
            this.cmdAceptar.ImageList = this.ilImages;
            this.cmdAceptar.ImageSize = new Size(0x20, 0x20);
            this.cmdAceptar.Location = new Point(0, 0);
            this.cmdAceptar.Name = "cmdAceptar";
            this.cmdAceptar.Size = new Size(0xcc, 0x34);
            this.cmdAceptar.SupportThemes = false;
            this.cmdAceptar.TabIndex = 1;
            this.cmdAceptar.Text = "Aceptar";
            this.cmdAceptar.MouseLeave += new EventHandler(this.ultraButton1_MouseLeave);
            this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
            this.cmdAceptar.MouseEnter += new EventHandler(this.ultraButton1_MouseEnter);

            this.AutoScaleBaseSize = new Size(5, 14);

            this.CancelButton = this.cmdCancelar;

            this.ClientSize = new Size(0x19e, 0x98);

            base.Controls.Add(this.panel3);

            base.Controls.Add(this.panel2);

            base.Controls.Add(this.ultraLabel4);

            base.Controls.Add(this.panel1);

            base.Controls.Add(this.ultraLabel2);

            base.Controls.Add(this.ultraLabel1);

            this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);

            base.FormBorderStyle = FormBorderStyle.None;

            base.Name = "frmCambiarTipoFactura";

            base.StartPosition = FormStartPosition.CenterParent;

            this.Text = "Cambiar Tipo de Factura";

            this.panel1.ResumeLayout(false);

            this.cbxTipo_Actual.EndInit();

            this.cbxFormaPago_Actual.EndInit();

            this.panel2.ResumeLayout(false);

            this.cbxTipo.EndInit();

            this.cbxForma.EndInit();

            this.panel3.ResumeLayout(false);

            base.ResumeLayout(false);

        }



        private void ultraButton1_MouseEnter(object sender, EventArgs e)

        {

            UltraButton button = (UltraButton)sender;

            // Hover highlight with a vertical gradient. MouseLeave turns the gradient off, so
            // BackColor2 has no effect after leaving.
            button.Appearance.BorderColor = Color.FromKnownColor(KnownColor.Highlight);

            button.Appearance.BackColor = Color.FromKnownColor(KnownColor.InactiveCaptionText);

            button.Appearance.BackColor2 = Color.White;

            button.Appearance.BackGradientStyle = GradientStyle.Vertical;

        }



        private void ultraButton1_MouseLeave(object sender, EventArgs e)

        {

            UltraButton button = (UltraButton)sender;

            button.Appearance.BorderColor = Color.FromKnownColor(KnownColor.Control);

            button.Appearance.BackColor = Color.FromKnownColor(KnownColor.Control);

            button.Appearance.BackGradientStyle = GradientStyle.None;

        }



        private void cmdAceptar_Click(object sender, EventArgs e)

        {

            // Both new selections are required. Otherwise an error is shown and the dialog stays
            // open.
            if ((this.cbxTipo.Value != null) && (this.cbxForma.Value != null)) {

                // Values are compared as integers. For example, current 1/1 and new 1/1 closes
                // with Cancel, so the caller sees no change and the properties keep 0.
                if ((Convert.ToInt32(this.cbxTipo_Actual.Value) == Convert.ToInt32(this.cbxTipo.Value)) && (Convert.ToInt32(this.cbxFormaPago_Actual.Value) == Convert.ToInt32(this.cbxForma.Value))) {

                    base.DialogResult = DialogResult.Cancel;

                    this.Close();

                } else {

                    // These fields are set only here, so FormaPago and TipoFactura read 0 unless
                    // the dialog returned OK.
                    this.iTipo = Convert.ToInt32(this.cbxTipo.Value);

                    this.iForma = Convert.ToInt32(this.cbxForma.Value);

                    base.DialogResult = DialogResult.OK;

                    this.Close();

                }

            } else {

                AlertasSistema.Error("Debe selecciona la nueva forma de pago y tipo de factura.");

                // cmdAceptar has DialogResult None, so the form closes only through the explicit
                // Close calls above.
                base.DialogResult = DialogResult.None;

                this.cbxForma.Focus();

            }

        }



        private void cbxForma_Validated(object sender, EventArgs e)

        {

            if (this.cbxForma.Value != null) {

                // Validated runs when focus leaves cbxForma. With form 3, the item at index 1
                // (initially Crédito, value 2) is removed, leaving only Contado.
                if (Convert.ToInt32(this.cbxForma.Value) == 3) {

                    if (this.cbxTipo.Items.Count > 1) {

                        this.cbxTipo.Items.RemoveAt(1);

                    }

                } else if (this.cbxTipo.Items.Count == 1) {

                    // Crédito is added back with value 2 once another form is chosen, so the list
                    // returns to its two items.
                    this.cbxTipo.Items.Add(2, "Crédito");

                }

            }

        }



        private void cbxForma_KeyDown(object sender, KeyEventArgs e)

        {

            if (e.KeyCode == Keys.Return) {

                this.cbxTipo.Focus();

            }

        }



        private void cbxTipo_KeyDown(object sender, KeyEventArgs e)

        {

            if (e.KeyCode == Keys.Return) {

                this.cmdAceptar.Focus();

            }

        }



        // Properties

        public int FormaPago {

            get {

                return this.iForma;
            }

        }



        public int TipoFactura {

            get {

                return this.iTipo;
            }

        }


        // Fields

        private IContainer components;

        public UltraComboEditor cbxForma;

        public UltraComboEditor cbxFormaPago_Actual;

        private UltraComboEditor cbxTipo;

        private UltraComboEditor cbxTipo_Actual;

        private UltraButton cmdAceptar;

        private UltraButton cmdCancelar;

        private ImageList ilImages;

        /// <summary>
        /// Hold the accepted tipo and forma, exposed read-only through the properties; both default
        /// to 0.
        /// </summary>
        private int iTipo,iForma;

        private Panel panel1;

        private Panel panel2;

        private Panel panel3;

        private UltraLabel ultraLabel1;

        private UltraLabel ultraLabel2;

        private UltraLabel ultraLabel3;

        private UltraLabel ultraLabel4;

        private UltraLabel ultraLabel5;

        private UltraLabel ultraLabel6;

        private UltraLabel ultraLabel7;

    }

}
