/*
 * Shows a call-center agent's extra note in a centered, always-on-top window whose background
 * flashes until the user closes it. The constructor puts the message into the label and starts a
 * 300 ms timer. Each tick swaps the form's background between white and light sky blue. Closing
 * the form stops the timer, and the Cerrar button closes it with a Cancel result.
 */
namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Infragistics.Win.Misc;

    public class frmNotaAdicionalCallCenter : System.Windows.Forms.Form
    {
        private UltraLabel ultraLabel1;
        private UltraLabel lblMensaje;
        private System.Windows.Forms.Timer Reloj;
        private Button cmdCerrar;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The label exists only after InitializeComponent, so the text is set after it. The timer
        /// starts here, so flashing begins as soon as the form is built.
        /// </summary>
        public frmNotaAdicionalCallCenter(string pMensaje)
        {
            this.InitializeComponent();
            this.lblMensaje.Text = pMensaje;
            this.Reloj.Start();
        }

        private void lblMensaje_Click(object sender, EventArgs e)
        {
        }

        private void ultraLabel1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stopping the timer here keeps ticks from reaching a form that is closing.
        /// </summary>
        private void frmNotaAdicionalCallCenter_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Reloj.Stop();
        }

        /// <summary>
        /// Any color other than white goes back to white. With the 300 ms interval, one full
        /// white-to-blue-to-white cycle takes 600 ms.
        /// </summary>
        private void Reloj_Tick(object sender, EventArgs e)
        {
            if (this.BackColor == System.Drawing.Color.White)
            {
                this.BackColor = System.Drawing.Color.LightSkyBlue;
            }
            else
            {
                this.BackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// A ShowDialog caller sees Cancel however the note was read.
        /// </summary>
        private void cmdCerrar_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ultraLabel1 = new UltraLabel();
            this.lblMensaje = new UltraLabel();
            this.Reloj = new System.Windows.Forms.Timer(this.components);
            this.cmdCerrar = new Button();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.ultraLabel1.Appearance = appearance1;
            this.ultraLabel1.Dock = DockStyle.Top;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            this.ultraLabel1.Location = new System.Drawing.Point(0, 0);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(641, 28);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "El agente de call center escribió una nota adicional";
            this.ultraLabel1.UseWaitCursor = true;
            this.ultraLabel1.Click += new System.EventHandler(this.ultraLabel1_Click);
            // 
            // lblMensaje
            // 
            this.lblMensaje.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMensaje.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblMensaje.Location = new System.Drawing.Point(3, 36);
            this.lblMensaje.Name = "lblMensaje";
            this.lblMensaje.Size = new System.Drawing.Size(637, 112);
            this.lblMensaje.TabIndex = 0;
            this.lblMensaje.UseWaitCursor = true;
            this.lblMensaje.Click += new System.EventHandler(this.lblMensaje_Click);
            // 
            // Reloj
            // 
            this.Reloj.Interval = 300;
            this.Reloj.Tick += new System.EventHandler(this.Reloj_Tick);
            // 
            // cmdCerrar
            // 
            this.cmdCerrar.BackColor = System.Drawing.Color.LightCoral;
            this.cmdCerrar.Dock = DockStyle.Bottom;
            this.cmdCerrar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.cmdCerrar.Location = new System.Drawing.Point(0, 151);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(641, 29);
            this.cmdCerrar.TabIndex = 2;
            this.cmdCerrar.Text = "Cerrar";
            this.cmdCerrar.UseVisualStyleBackColor = false;
            this.cmdCerrar.UseWaitCursor = true;
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // frmNotaAdicionalCallCenter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(641, 180);
            this.Controls.Add(this.cmdCerrar);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.lblMensaje);
            this.Name = "frmNotaAdicionalCallCenter";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Nota Adicional Call Center";
            this.TopMost = true;
            this.UseWaitCursor = true;
            this.FormClosing += new FormClosingEventHandler(this.frmNotaAdicionalCallCenter_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
