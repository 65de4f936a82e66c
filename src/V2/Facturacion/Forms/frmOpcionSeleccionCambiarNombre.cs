/*
 * Asks the user to choose between renaming the invoice and linking a workshop and/or mechanic to
 * it. Each button stores its choice in the public opSeleccionada field and sets DialogResult to
 * OK. Under ShowDialog, setting DialogResult closes the form, and the caller then reads the field.
 * If the window is closed any other way, the field keeps its enum default, No_hacer_nada.
 */
namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win.Misc;

    public class frmOpcionSeleccionCambiarNombre : Form
    {
        /// <summary>
        /// Para secleccionar la acción a realizar
        /// </summary>
        public OpcionSeleccionadaCambiarNOmbreFactura opSeleccionada;

        private System.ComponentModel.IContainer components;
        private UltraButton cmdCambiarNombreFactura;
        private UltraButton cmdAsociarTallerMecanico;

        public frmOpcionSeleccionCambiarNombre()
        {
            InitializeComponent();
        }

        /// <summary>
        /// No Close call follows because setting DialogResult ends a modal dialog.
        /// </summary>
        private void cmdCambiarNombreFactura_Click(object sender, EventArgs e)
        {
            this.opSeleccionada = OpcionSeleccionadaCambiarNOmbreFactura.Cambiar_Nombre_Factura;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void cmdAsociarTallerMecanico_Click(object sender, EventArgs e)
        {
            this.opSeleccionada = OpcionSeleccionadaCambiarNOmbreFactura.Seleccionar_Taller_Mecanico;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.cmdCambiarNombreFactura = new UltraButton();
            this.cmdAsociarTallerMecanico = new UltraButton();
            this.SuspendLayout();
            // 
            // cmdCambiarNombreFactura
            // 
            this.cmdCambiarNombreFactura.Anchor = AnchorStyles.Top;
            appearance1.FontData.SizeInPoints = 13F;
            appearance1.Image = Resource1.Document_write_icon;
            this.cmdCambiarNombreFactura.Appearance = appearance1;
            this.cmdCambiarNombreFactura.ImageSize = new Size(70, 70);
            this.cmdCambiarNombreFactura.Location = new Point(12, 12);
            this.cmdCambiarNombreFactura.Name = "cmdCambiarNombreFactura";
            this.cmdCambiarNombreFactura.Size = new Size(255, 81);
            this.cmdCambiarNombreFactura.TabIndex = 0;
            this.cmdCambiarNombreFactura.Text = "Cambiar Nombre a la Factura";
            this.cmdCambiarNombreFactura.Click += new System.EventHandler(this.cmdCambiarNombreFactura_Click);
            // 
            // cmdAsociarTallerMecanico
            // 
            this.cmdAsociarTallerMecanico.Anchor = AnchorStyles.Top;
            appearance2.FontData.SizeInPoints = 13F;
            appearance2.Image = Resource1.Utilities_icon;
            this.cmdAsociarTallerMecanico.Appearance = appearance2;
            this.cmdAsociarTallerMecanico.ImageSize = new Size(70, 70);
            this.cmdAsociarTallerMecanico.Location = new Point(273, 12);
            this.cmdAsociarTallerMecanico.Name = "cmdAsociarTallerMecanico";
            this.cmdAsociarTallerMecanico.Size = new Size(269, 81);
            this.cmdAsociarTallerMecanico.TabIndex = 1;
            this.cmdAsociarTallerMecanico.Text = "Asociar Taller y/o Mecánico a la Factura";
            this.cmdAsociarTallerMecanico.Click += new System.EventHandler(this.cmdAsociarTallerMecanico_Click);
            // 
            // frmOpcionSeleccionCambiarNombre
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(554, 110);
            this.Controls.Add(this.cmdAsociarTallerMecanico);
            this.Controls.Add(this.cmdCambiarNombreFactura);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(560, 138);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(560, 138);
            this.Name = "frmOpcionSeleccionCambiarNombre";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Seleccione una acción";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// No_hacer_nada must stay 0 because it is the value the field holds when no choice is
        /// made.
        /// </summary>
        public enum OpcionSeleccionadaCambiarNOmbreFactura
        {
            No_hacer_nada = 0,
            Cambiar_Nombre_Factura = 1,
            Seleccionar_Taller_Mecanico = 2
        }
    }
}
