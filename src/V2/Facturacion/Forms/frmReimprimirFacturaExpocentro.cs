/*
 * Reprints an invoice: the user types an invoice number, picks a 3-inch or 4-inch thermal printer,
 * and the form builds the matching report from the stored connection and branch. It then sets that
 * report's printer name from the application settings and shows it in a report viewer. Printing
 * starts from the button, or from Enter or F6 in the number box or either printer option. F12 or
 * Escape in those same controls closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using System.Configuration;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Reportes.V2.Facturacion.Reportes;
using Core;
using Galnelin.Reportes;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public class frmReimprimirFacturaExpocentro : Form
    {
        /// <summary>
        /// Connection supplied by the caller and handed to each report; this form never opens or
        /// closes it.
        /// </summary>
        private PgSqlConnection psConnection;
        /// <summary>
        /// Branch value passed, together with the invoice number, to whichever report is built.
        /// </summary>
        private string Sucursal;
        private IContainer components;
        private UltraLabel ultraLabel1;
        private UltraTextEditor txtnumerofactura;
        private UltraGroupBox ultraGroupBox1;
        private UltraGroupBox ultraGroupBox2;
        private Button cmdimprimir;
        private Button cmdCerrar;
        private RadioButton rd3plg;
        private RadioButton rd4plg;

        #region Constructores.
        /// <summary>
        /// Controls are built first, then the connection and branch are stored; imprimir is the
        /// only reader of both.
        /// </summary>
        public frmReimprimirFacturaExpocentro(PgSqlConnection pscConnnection, string sucursal)
        {
            InitializeComponent();
            psConnection = pscConnnection;
            Sucursal = sucursal;
        }
        #endregion

        #region Eventos.

        #region Eventos Modificados

        /// <summary>
        /// Clears the 4-inch option whenever the 3-inch one becomes checked; rd4plg_CheckedChanged
        /// does the reverse, so at most one stays checked.
        /// </summary>
        private void rd3plg_CheckedChanged(object sender, EventArgs e)
        {
            if (rd3plg.Checked)
            {
                rd4plg.Checked = false;
            }
        }

        private void rd4plg_CheckedChanged(object sender, EventArgs e)
        {
            if (rd4plg.Checked)
            {
                rd3plg.Checked = false;
            }
        }

        private void cmdFacturar_Click(object sender, System.EventArgs e)
        {
            imprimir();
        }

        /// <summary>
        /// Picks the report by printer width: 4-inch when rd4plg is checked, otherwise 3-inch, so
        /// the 3-inch layout also covers the case where neither is checked. The number is only
        /// trimmed, e.g. " 1050 " becomes "1050", and is passed on unchecked.
        /// </summary>
        private void imprimir()
        {
            if (rd4plg.Checked)
            {
                var documento = new rptFacturacionRapidaPortable(psConnection, txtnumerofactura.Text.Trim(), Sucursal);
                // The printer name is read from the portable printer's settings key, while the
                // 3-inch branch reads a different key.
                documento.Document.Printer.PrinterName = ConfigurationSettings.AppSettings["impresora_portatil_mayoreo"];
                // The viewer joins this form's MDI container and opens without blocking, so this
                // form stays open for another reprint.
                new frmReporteador(documento) { MdiParent = MdiParent }.Show();
            }
            else
            {
                var documento = new rptFacturacionRapidaPortable3plg(psConnection, txtnumerofactura.Text.Trim(), Sucursal);
                documento.Document.Printer.PrinterName = ConfigurationSettings.AppSettings["impresora_termica_caja"];
                new frmReporteador(documento) { MdiParent = MdiParent }.Show();
            }
        }

        /// <summary>
        /// Putting focus back in the number box each time the form becomes active lets the user
        /// type the next number without clicking.
        /// </summary>
        private void frmReimprimirFacturaExpocentro_Activated(object sender, EventArgs e)
        {
            txtnumerofactura.Focus();
        }

        /// <summary>
        /// Enter and F6 both print, matching the button caption; F12 and Escape close, matching the
        /// exit button.
        /// </summary>
        private void txtnumerofactura_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                imprimir();
            }

            if (e.KeyCode == Keys.F6)
            {
                imprimir();
            }

            if (e.KeyCode == Keys.F12 || e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void rd3plg_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F6)
            {
                imprimir();
            }

            if (e.KeyCode == Keys.F12 || e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void rd4plg_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F6)
            {
                imprimir();
            }

            if (e.KeyCode == Keys.F12 || e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void cmdCerrar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmReimprimirFacturaExpocentro_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12 || e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void frmReimprimirFacturaExpocentro_Load(object sender, EventArgs e)
        {
        }

        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 3-inch option starts checked, and equal minimum and maximum sizes fix the window
        /// size. With no control box, the form is closed through the exit button or the F12 and
        /// Escape keys.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraLabel1 = new UltraLabel();
            this.txtnumerofactura = new UltraTextEditor();
            this.ultraGroupBox1 = new UltraGroupBox();
            this.ultraGroupBox2 = new UltraGroupBox();
            this.rd4plg = new RadioButton();
            this.rd3plg = new RadioButton();
            this.cmdimprimir = new Button();
            this.cmdCerrar = new Button();
            ((ISupportInitialize)this.txtnumerofactura).BeginInit();
            ((ISupportInitialize)this.ultraGroupBox1).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((ISupportInitialize)this.ultraGroupBox2).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new Point(19, 24);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new Size(158, 19);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Número de Factura:";
            // 
            // txtnumerofactura
            // 
            this.txtnumerofactura.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtnumerofactura.Location = new Point(158, 20);
            this.txtnumerofactura.Name = "txtnumerofactura";
            this.txtnumerofactura.Size = new Size(150, 26);
            this.txtnumerofactura.TabIndex = 1;
            this.txtnumerofactura.KeyDown += new KeyEventHandler(this.txtnumerofactura_KeyDown);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.txtnumerofactura);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Location = new Point(12, 8);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new Size(340, 59);
            this.ultraGroupBox1.TabIndex = 2;
            this.ultraGroupBox1.Text = "Datos de Factura";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.rd4plg);
            this.ultraGroupBox2.Controls.Add(this.rd3plg);
            this.ultraGroupBox2.Location = new Point(12, 70);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new Size(340, 78);
            this.ultraGroupBox2.TabIndex = 3;
            this.ultraGroupBox2.Text = "Elija una Impresora";
            // 
            // rd4plg
            // 
            this.rd4plg.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rd4plg.Location = new Point(19, 44);
            this.rd4plg.Name = "rd4plg";
            this.rd4plg.Size = new Size(315, 24);
            this.rd4plg.TabIndex = 1;
            this.rd4plg.TabStop = true;
            this.rd4plg.Text = "Impresora Termica 4 Pulgadas";
            this.rd4plg.UseVisualStyleBackColor = true;
            this.rd4plg.CheckedChanged += new EventHandler(this.rd4plg_CheckedChanged);
            this.rd4plg.KeyDown += new KeyEventHandler(this.rd4plg_KeyDown);
            // 
            // rd3plg
            // 
            this.rd3plg.Checked = true;
            this.rd3plg.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rd3plg.Location = new Point(19, 19);
            this.rd3plg.Name = "rd3plg";
            this.rd3plg.Size = new Size(315, 24);
            this.rd3plg.TabIndex = 0;
            this.rd3plg.TabStop = true;
            this.rd3plg.Text = "Impresora Termica 3 Pulgadas";
            this.rd3plg.UseVisualStyleBackColor = true;
            this.rd3plg.CheckedChanged += new EventHandler(this.rd3plg_CheckedChanged);
            this.rd3plg.KeyDown += new KeyEventHandler(this.rd3plg_KeyDown);
            // 
            // cmdimprimir
            // 
            this.cmdimprimir.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmdimprimir.BackColor = Color.LightSkyBlue;
            this.cmdimprimir.FlatAppearance.BorderColor = Color.LightSkyBlue;
            this.cmdimprimir.FlatStyle = FlatStyle.Flat;
            this.cmdimprimir.Location = new Point(40, 155);
            this.cmdimprimir.Name = "cmdimprimir";
            this.cmdimprimir.Size = new Size(135, 43);
            this.cmdimprimir.TabIndex = 8;
            this.cmdimprimir.Text = "Imprimir (F6)";
            this.cmdimprimir.UseVisualStyleBackColor = false;
            this.cmdimprimir.Click += new EventHandler(this.cmdFacturar_Click);
            // 
            // cmdCerrar
            // 
            this.cmdCerrar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdCerrar.BackColor = Color.LightPink;
            this.cmdCerrar.FlatAppearance.BorderColor = Color.LightPink;
            this.cmdCerrar.FlatStyle = FlatStyle.Flat;
            this.cmdCerrar.Location = new Point(184, 155);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new Size(135, 43);
            this.cmdCerrar.TabIndex = 10;
            this.cmdCerrar.Text = "Salir (F12)";
            this.cmdCerrar.UseVisualStyleBackColor = false;
            this.cmdCerrar.Click += new EventHandler(this.cmdCerrar_Click);
            // 
            // frmReimprimirFacturaExpocentro
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ButtonHighlight;
            this.ClientSize = new Size(364, 206);
            this.ControlBox = false;
            this.Controls.Add(this.cmdCerrar);
            this.Controls.Add(this.cmdimprimir);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.ultraGroupBox1);
            this.MaximumSize = new Size(380, 244);
            this.MinimumSize = new Size(380, 244);
            this.Name = "frmReimprimirFacturaExpocentro";
            this.Text = "Reimprimir Factura";
            this.Load += new EventHandler(this.frmReimprimirFacturaExpocentro_Load);
            this.Activated += new EventHandler(this.frmReimprimirFacturaExpocentro_Activated);
            this.KeyDown += new KeyEventHandler(this.frmReimprimirFacturaExpocentro_KeyDown);
            ((ISupportInitialize)this.txtnumerofactura).EndInit();
            ((ISupportInitialize)this.ultraGroupBox1).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((ISupportInitialize)this.ultraGroupBox2).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
