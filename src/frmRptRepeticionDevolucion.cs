/*
 * Reprints a change or return document, identified by the voucher number typed by the user. The
 * report layout depends on the app setting Impresora_Cambio_Devolucion. The value "3 pulgadas -
 * impacto" selects the three-inch report, sent to the printer named in impresora_impacto_caja and
 * shown non-modally under the MDI parent. Any other value, including a missing setting, shows the
 * standard report in a modal viewer. Connection ownership follows the same pooled-or-borrowed rule
 * as the other report forms, and F11 and F12 act as the print and close buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Galnelin.Reportes;

namespace Galnelin.Bodega
{
	/// <summary>
	/// Summary description for frmRptRepeticionDevolucion.
	/// </summary>
	public class frmRptRepeticionDevolucion : System.Windows.Forms.Form
	{
		private Devart.Data.PostgreSql.PgSqlConnection              pscConnection;
        private Galnelin.Core.ConnectionPool cpPool;
        /// <summary>
        /// True only when the constructor opened the connection from cpPool; Dispose then returns
        /// it, otherwise the caller's connection stays open.
        /// </summary>
        private bool usaPool;
        private string sSucursal;
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroDoc;
		private System.Windows.Forms.ImageList ilImagenes;
		private Infragistics.Win.Misc.UltraButton cmdCerrar;
		private Infragistics.Win.Misc.UltraButton cmdVistaPreliminar;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmRptRepeticionDevolucion(string sConnectionString, string sSucursal )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            cpPool = Core.ConnectionPool.InstanceOf(sConnectionString);
            pscConnection = cpPool.Open();
            usaPool = true;
            this.sSucursal = sSucursal;
		}

        /// <summary>
        /// Borrows the caller's connection; the form never closes it.
        /// </summary>
        public frmRptRepeticionDevolucion(Devart.Data.PostgreSql.PgSqlConnection pConnection, string sSucursal)
        {
            InitializeComponent();
            pscConnection = pConnection;
            usaPool = false;
            this.sSucursal = sSucursal;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Hands the pooled connection back on either dispose path and clears the field so it
            // is not reused.
            if (usaPool)
            {
                cpPool.Close(pscConnection);
                pscConnection = null;
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmRptRepeticionDevolucion));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
            this.ilImagenes = new System.Windows.Forms.ImageList(this.components);
            this.cmdVistaPreliminar = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNumeroDoc = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmdCerrar);
            this.groupBox1.Controls.Add(this.cmdVistaPreliminar);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Controls.Add(this.txtNumeroDoc);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(260, 106);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Datos de la Factura";
            // 
            // cmdCerrar
            // 
            appearance4.Image = 1;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdCerrar.Appearance = appearance4;
            this.cmdCerrar.ImageList = this.ilImagenes;
            this.cmdCerrar.Location = new System.Drawing.Point(152, 60);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(96, 40);
            this.cmdCerrar.TabIndex = 5;
            this.cmdCerrar.Text = "Cerrar (F12)";
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // ilImagenes
            // 
            this.ilImagenes.ImageSize = new System.Drawing.Size(16, 16);
            this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
            this.ilImagenes.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cmdVistaPreliminar
            // 
            appearance3.Image = 2;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdVistaPreliminar.Appearance = appearance3;
            this.cmdVistaPreliminar.ImageList = this.ilImagenes;
            this.cmdVistaPreliminar.Location = new System.Drawing.Point(48, 60);
            this.cmdVistaPreliminar.Name = "cmdVistaPreliminar";
            this.cmdVistaPreliminar.Size = new System.Drawing.Size(96, 40);
            this.cmdVistaPreliminar.TabIndex = 4;
            this.cmdVistaPreliminar.Text = "Imprimir (F11)";
            this.cmdVistaPreliminar.Click += new System.EventHandler(this.cmdVistaPreliminar_Click);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(16, 24);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(84, 28);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "No. Comprobante:";
            // 
            // txtNumeroDoc
            // 
            this.txtNumeroDoc.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.txtNumeroDoc.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNumeroDoc.Location = new System.Drawing.Point(104, 28);
            this.txtNumeroDoc.Name = "txtNumeroDoc";
            this.txtNumeroDoc.Size = new System.Drawing.Size(148, 21);
            this.txtNumeroDoc.TabIndex = 0;
            this.txtNumeroDoc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroDoc_KeyDown);
            // 
            // frmRptRepeticionDevolucion
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(260, 106);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.Name = "frmRptRepeticionDevolucion";
            this.Text = "Repetir Cambio/Devolución";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmRptRepeticionDevolucion_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		
		private void cmdCerrar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void cmdVistaPreliminar_Click(object sender, System.EventArgs e)
		{
            // Defaults to empty, which selects the standard report.
            string impresora = "";
            try
            {
                // A missing key makes the indexer return null, so ToString throws and the catch
                // turns that into an empty string.
                impresora = System.Configuration.ConfigurationSettings.AppSettings["Impresora_Cambio_Devolucion"].ToString();
            }
            catch
            {
                impresora = "";
            }

            if (!string.IsNullOrEmpty(impresora))
            {
                // Exact, case-sensitive match; any other non-empty value falls through to the
                // standard report.
                if (impresora == "3 pulgadas - impacto")
                {
                    rptCambioDevolucion3PLG_nota_debito_credito repor = new rptCambioDevolucion3PLG_nota_debito_credito(pscConnection, txtNumeroDoc.Text.Trim(), sSucursal);
                    // The printer name is a separate setting, so the three-inch layout can target
                    // a specific printer.
                    repor.Document.Printer.PrinterName = System.Configuration.ConfigurationSettings.AppSettings["impresora_impacto_caja"];
                    frmReporteador fr = new frmReporteador(repor);
                    fr.MdiParent = this.MdiParent;
                    fr.Show();
                }
                else
                {
                    // ShowDialog blocks this form until the viewer closes, unlike the three-inch
                    // branch.
                    frmReporteador fr = new frmReporteador(new rptCambioDevolucion(pscConnection, txtNumeroDoc.Text.Trim(), sSucursal));
                    fr.ShowDialog();
                }
            }
            else
            {
                // Same path as an unrecognised setting value: the standard report, shown modally.
                frmReporteador fr = new frmReporteador(new rptCambioDevolucion(pscConnection, txtNumeroDoc.Text.Trim(), sSucursal));
                fr.ShowDialog();
            }
		}

        /// <summary>
        /// Enter moves focus to the print button so the next Enter prints.
        /// </summary>
        private void txtNumeroDoc_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                cmdVistaPreliminar.Focus();
            }
        }

        /// <summary>
        /// KeyPreview is on, so this handler sees F11 and F12 even while the number box has focus;
        /// F11 prints even if no number was typed.
        /// </summary>
        private void frmRptRepeticionDevolucion_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                cmdCerrar_Click(sender, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.F11)
            {
                cmdVistaPreliminar_Click(sender, EventArgs.Empty);
            }
        }
	}
}
