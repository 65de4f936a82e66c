/*
 * Asks the cashier to confirm one of five payment methods before invoicing: credit card, debit
 * card, cash, cheque or extra financing. The public FormaPagoSeleccionado starts as NoDefinido.
 * Each button writes its TiposPago value, sets DialogResult to OK and closes the form, so the
 * caller reads the field after ShowDialog returns. TiposPago is reached through the using static
 * import of Galnelin.Core.Tools.
 */
namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    using static Galnelin.Core.Tools;
    using Infragistics.Win.Misc;

    public class frmOpcionesPreviasFormaPagoFacturacion : Form
    {
        public TiposPago FormaPagoSeleccionado;

        private System.ComponentModel.IContainer components;
        private UltraLabel lblTitulo;
        private Button cmdEfectivo;
        private Button cmdTarjetaCredito;
        private Button cmdCheque;
        private Button cmdTarjetaDebito;
        private Button cmdExtraFinanciamiento;

        public frmOpcionesPreviasFormaPagoFacturacion()
        {
            this.InitializeComponent();
            // This runs after InitializeComponent. NoDefinido remains if the form closes without a
            // button, for example with Alt+F4, because ControlBox is false and the title bar has
            // no close button.
            this.FormaPagoSeleccionado = TiposPago.NoDefinido;
        }

        /// <summary>
        /// All five handlers follow the same three steps. Only the stored TiposPago value differs.
        /// </summary>
        private void cmdEfectivo_Click(object sender, System.EventArgs e)
        {
            this.FormaPagoSeleccionado = TiposPago.Efectivo;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cmdTarjetaCredito_Click(object sender, System.EventArgs e)
        {
            this.FormaPagoSeleccionado = TiposPago.TarjetaCredito;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cmdTarjetaDebito_Click(object sender, System.EventArgs e)
        {
            this.FormaPagoSeleccionado = TiposPago.TarjetaDebito;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cmdExtraFinanciamiento_Click(object sender, System.EventArgs e)
        {
            this.FormaPagoSeleccionado = TiposPago.TarjetaExtraFinanciamiento;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cmdCheque_Click(object sender, System.EventArgs e)
        {
            this.FormaPagoSeleccionado = TiposPago.Cheque;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Runs on every activation, not only the first, and asks focus to go to the title label
        /// instead of a payment button.
        /// </summary>
        private void frmOpcionesPreviasFormaPagoFacturacion_Activated(object sender, EventArgs e)
        {
            this.lblTitulo.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout has two 313-pixel columns: credit card over cash on the left, debit card over
        /// cheque on the right, and a 632-pixel extra financing button across the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.lblTitulo = new UltraLabel();
            this.cmdExtraFinanciamiento = new Button();
            this.cmdTarjetaDebito = new Button();
            this.cmdCheque = new Button();
            this.cmdTarjetaCredito = new Button();
            this.cmdEfectivo = new Button();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            appearance1.FontData.BoldAsString = "False";
            appearance1.TextHAlignAsString = "Center";
            appearance1.TextVAlignAsString = "Middle";
            this.lblTitulo.Appearance = appearance1;
            this.lblTitulo.Font = new Font("Arial", 18F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblTitulo.Location = new Point(2, 2);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(632, 29);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "CONFIRME LA FORMA DE PAGO";
            // 
            // cmdExtraFinanciamiento
            // 
            this.cmdExtraFinanciamiento.BackColor = Color.FromArgb(255, 255, 192);
            this.cmdExtraFinanciamiento.FlatStyle = FlatStyle.Flat;
            this.cmdExtraFinanciamiento.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdExtraFinanciamiento.Image = Resource1.extra_cash_72px;
            this.cmdExtraFinanciamiento.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdExtraFinanciamiento.Location = new Point(2, 209);
            this.cmdExtraFinanciamiento.Name = "cmdExtraFinanciamiento";
            this.cmdExtraFinanciamiento.Size = new Size(632, 83);
            this.cmdExtraFinanciamiento.TabIndex = 3;
            this.cmdExtraFinanciamiento.Text = "EXTRA FINANCIAMIENTO";
            this.cmdExtraFinanciamiento.UseVisualStyleBackColor = false;
            this.cmdExtraFinanciamiento.Click += new System.EventHandler(this.cmdExtraFinanciamiento_Click);
            // 
            // cmdTarjetaDebito
            // 
            this.cmdTarjetaDebito.BackColor = Color.FromArgb(118, 192, 241);
            this.cmdTarjetaDebito.FlatStyle = FlatStyle.Flat;
            this.cmdTarjetaDebito.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdTarjetaDebito.Image = Resource1.debit_card_icon72px;
            this.cmdTarjetaDebito.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdTarjetaDebito.Location = new Point(321, 31);
            this.cmdTarjetaDebito.Name = "cmdTarjetaDebito";
            this.cmdTarjetaDebito.Size = new Size(313, 83);
            this.cmdTarjetaDebito.TabIndex = 5;
            this.cmdTarjetaDebito.Text = "TARJETA DE DEBITO";
            this.cmdTarjetaDebito.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.cmdTarjetaDebito.UseVisualStyleBackColor = false;
            this.cmdTarjetaDebito.Click += new System.EventHandler(this.cmdTarjetaDebito_Click);
            // 
            // cmdCheque
            // 
            this.cmdCheque.BackColor = Color.FromArgb(192, 255, 192);
            this.cmdCheque.FlatStyle = FlatStyle.Flat;
            this.cmdCheque.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdCheque.Image = Resource1.Bank_Check_icon72px;
            this.cmdCheque.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdCheque.Location = new Point(321, 120);
            this.cmdCheque.Name = "cmdCheque";
            this.cmdCheque.Size = new Size(313, 83);
            this.cmdCheque.TabIndex = 4;
            this.cmdCheque.Text = "CHEQUE";
            this.cmdCheque.UseVisualStyleBackColor = false;
            this.cmdCheque.Click += new System.EventHandler(this.cmdCheque_Click);
            // 
            // cmdTarjetaCredito
            // 
            this.cmdTarjetaCredito.BackColor = Color.FromArgb(118, 192, 241);
            this.cmdTarjetaCredito.FlatStyle = FlatStyle.Flat;
            this.cmdTarjetaCredito.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdTarjetaCredito.Image = Resource1.Credit_Card_icon72px;
            this.cmdTarjetaCredito.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdTarjetaCredito.Location = new Point(2, 31);
            this.cmdTarjetaCredito.Name = "cmdTarjetaCredito";
            this.cmdTarjetaCredito.Size = new Size(313, 83);
            this.cmdTarjetaCredito.TabIndex = 1;
            this.cmdTarjetaCredito.Text = "TARJETA DE CREDITO";
            this.cmdTarjetaCredito.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.cmdTarjetaCredito.UseVisualStyleBackColor = false;
            this.cmdTarjetaCredito.Click += new System.EventHandler(this.cmdTarjetaCredito_Click);
            // 
            // cmdEfectivo
            // 
            this.cmdEfectivo.BackColor = Color.FromArgb(192, 255, 192);
            this.cmdEfectivo.FlatStyle = FlatStyle.Flat;
            this.cmdEfectivo.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdEfectivo.Image = Resource1.Cash_icon72px;
            this.cmdEfectivo.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdEfectivo.Location = new Point(2, 120);
            this.cmdEfectivo.Name = "cmdEfectivo";
            this.cmdEfectivo.Size = new Size(313, 83);
            this.cmdEfectivo.TabIndex = 2;
            this.cmdEfectivo.Text = "EFECTIVO";
            this.cmdEfectivo.UseVisualStyleBackColor = false;
            this.cmdEfectivo.Click += new System.EventHandler(this.cmdEfectivo_Click);
            // 
            // frmOpcionesPreviasFormaPagoFacturacion
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(636, 294);
            this.ControlBox = false;
            this.Controls.Add(this.cmdExtraFinanciamiento);
            this.Controls.Add(this.cmdTarjetaDebito);
            this.Controls.Add(this.cmdCheque);
            this.Controls.Add(this.cmdTarjetaCredito);
            this.Controls.Add(this.cmdEfectivo);
            this.Controls.Add(this.lblTitulo);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "frmOpcionesPreviasFormaPagoFacturacion";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Opciones de Forma de Pago";
            this.Activated += new System.EventHandler(this.frmOpcionesPreviasFormaPagoFacturacion_Activated);
            this.ResumeLayout(false);
        }
    }
}
