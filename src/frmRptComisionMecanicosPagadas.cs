/*
 * Collects a date range and opens the paid-commissions report for a branch in the report viewer,
 * as an MDI sibling of this form. The database connection is either opened from a pool keyed by
 * connection string, and handed back to that pool on dispose, or supplied by the caller and left
 * open. Enter moves focus from the branch box to the start date, then to the end date, then to the
 * print button. Printing needs both dates and widens the end date to the last second of its day.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Galnelin.Reportes;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Infragistics.Win.Misc;

namespace Galnelin.Bodega
{
	/// <summary>
	/// Summary description for frmRptComisionMecanicosPagadas.
	/// </summary>
	public class frmRptComisionMecanicosPagadas : System.Windows.Forms.Form
	{
		/// <summary>
		/// Connection passed to every report this form opens; usaPool tells whether the form owns
		/// it.
		/// </summary>
		private Devart.Data.PostgreSql.PgSqlConnection pscConnection;
        private string sSucursal;
        private Galnelin.Core.ConnectionPool cpPool;
        /// <summary>
        /// True only when the form opened the connection from cpPool itself, so Dispose knows
        /// whether the connection must go back to the pool.
        /// </summary>
        private bool usaPool;
        private System.Windows.Forms.ImageList ilImages;
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraButton cmdPrint;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSucursal;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraButton cmdCerrar;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private UltraDateTimeEditor cbxFechaInicio;
        private UltraDateTimeEditor cbxFechaFin;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Opens a connection from the pool for this connection string; the form is then
		/// responsible for returning it.
		/// </summary>
		public frmRptComisionMecanicosPagadas( string sConnectionString, string pSucursal )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            cpPool = Core.ConnectionPool.InstanceOf(sConnectionString);
            pscConnection = cpPool.Open();
            usaPool = true;
            sSucursal = pSucursal;
		}

        /// <summary>
        /// Uses a connection owned by the caller; Dispose leaves it open.
        /// </summary>
        public frmRptComisionMecanicosPagadas(Devart.Data.PostgreSql.PgSqlConnection pConnection, string pSucursal)
        {
            InitializeComponent();
            pscConnection = pConnection;
            usaPool = false;
            sSucursal = pSucursal;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs on both dispose paths, not only when disposing is true, so a pooled connection
            // is returned even without an explicit Dispose call.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmRptComisionMecanicosPagadas));
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxFechaFin = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cbxFechaInicio = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cmdPrint = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtSucursal = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFechaFin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFechaInicio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSucursal)).BeginInit();
            this.SuspendLayout();
            // 
            // ilImages
            // 
            this.ilImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilImages.ImageSize = new System.Drawing.Size(16, 16);
            this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
            this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbxFechaFin);
            this.groupBox1.Controls.Add(this.cbxFechaInicio);
            this.groupBox1.Controls.Add(this.cmdPrint);
            this.groupBox1.Controls.Add(this.ultraLabel3);
            this.groupBox1.Controls.Add(this.txtSucursal);
            this.groupBox1.Controls.Add(this.ultraLabel2);
            this.groupBox1.Controls.Add(this.cmdCerrar);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(240, 154);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Reporte Comisiones Pagadas";
            // 
            // cbxFechaFin
            // 
            this.cbxFechaFin.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cbxFechaFin.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.cbxFechaFin.FormatString = "dd/MM/yyyy";
            this.cbxFechaFin.Location = new System.Drawing.Point(72, 76);
            this.cbxFechaFin.MaskInput = "dd/mm/yyyy";
            this.cbxFechaFin.Name = "cbxFechaFin";
            this.cbxFechaFin.Size = new System.Drawing.Size(128, 22);
            this.cbxFechaFin.TabIndex = 51;
            this.cbxFechaFin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxFechaFin_KeyDown);
            // 
            // cbxFechaInicio
            // 
            this.cbxFechaInicio.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cbxFechaInicio.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.cbxFechaInicio.FormatString = "dd/MM/yyyy";
            this.cbxFechaInicio.Location = new System.Drawing.Point(72, 48);
            this.cbxFechaInicio.MaskInput = "dd/mm/yyyy";
            this.cbxFechaInicio.Name = "cbxFechaInicio";
            this.cbxFechaInicio.Size = new System.Drawing.Size(128, 22);
            this.cbxFechaInicio.TabIndex = 50;
            this.cbxFechaInicio.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxFechaInicio_KeyDown);
            // 
            // cmdPrint
            // 
            appearance8.Image = 3;
            appearance8.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance8.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdPrint.Appearance = appearance8;
            this.cmdPrint.ImageList = this.ilImages;
            this.cmdPrint.Location = new System.Drawing.Point(8, 108);
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.Size = new System.Drawing.Size(112, 40);
            this.cmdPrint.TabIndex = 49;
            this.cmdPrint.Text = "Imprimir (F7)";
            this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(8, 80);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(60, 16);
            this.ultraLabel3.TabIndex = 46;
            this.ultraLabel3.Text = "Hasta:";
            // 
            // txtSucursal
            // 
            this.txtSucursal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSucursal.Location = new System.Drawing.Point(72, 20);
            this.txtSucursal.Name = "txtSucursal";
            this.txtSucursal.Size = new System.Drawing.Size(128, 22);
            this.txtSucursal.TabIndex = 1;
            this.txtSucursal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSucursal_KeyDown);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(8, 24);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(60, 16);
            this.ultraLabel2.TabIndex = 44;
            this.ultraLabel2.Text = "Sucursal:";
            // 
            // cmdCerrar
            // 
            appearance4.Image = 0;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdCerrar.Appearance = appearance4;
            this.cmdCerrar.ImageList = this.ilImages;
            this.cmdCerrar.Location = new System.Drawing.Point(124, 108);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(112, 40);
            this.cmdCerrar.TabIndex = 5;
            this.cmdCerrar.Text = "Cerrar (F12)";
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(8, 52);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(60, 16);
            this.ultraLabel1.TabIndex = 41;
            this.ultraLabel1.Text = "Desde:";
            // 
            // frmRptComisionMecanicosPagadas
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(240, 154);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "frmRptComisionMecanicosPagadas";
            this.Text = "Comisión Mecanicos";
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbxFechaFin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFechaInicio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSucursal)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private void cmdCerrar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Builds the report with the chosen range and opens it in a non-modal viewer that shares
		/// this form's MDI parent.
		/// </summary>
		private void cmdPrint_Click(object sender, System.EventArgs e)
		{
            // An empty date editor holds no DateTime, so the report needs both dates.
            if (cbxFechaInicio.Value == null || cbxFechaFin.Value == null)
            {
                MessageBox.Show("Error: Debe ingresar las fechas del reporte.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DateTime fechaFin = (DateTime)cbxFechaFin.Value;
            // fechaInicio is the report's end bound: an end date picked as day D at 00:00:00
            // becomes D 23:59:59, so rows from all of day D fall inside the range.
            DateTime fechaInicio = new DateTime(fechaFin.Year, fechaFin.Month, fechaFin.Day, 23, 59, 59);

            // The branch comes from the constructor's sSucursal; the text typed in txtSucursal is
            // not read here.
            frmReporteador fr = new frmReporteador(new rptComisionesPagadas(pscConnection, sSucursal, (DateTime)cbxFechaInicio.Value, fechaInicio));
            fr.MdiParent = this.MdiParent;
			fr.Show();
            // Returns focus to the first field so another report can be requested.
            txtSucursal.Focus();
		}

        /// <summary>
        /// Enter walks the fields in entry order: branch, start date, end date, print.
        /// </summary>
        private void txtSucursal_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                cbxFechaInicio.Focus();
            }
        }

        private void cbxFechaInicio_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                cbxFechaFin.Focus();
            }
        }

        private void cbxFechaFin_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                cmdPrint.Focus();
            }
        }
	}
}
