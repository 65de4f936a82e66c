/*
 * Collects a date range, four section checkboxes and an optional product code, then opens a
 * sales-by-type report window with these values and the branch. The database connection is either
 * taken from a pool built from a connection string or handed in by the caller. The usaPool flag
 * records which of the two happened, so that Dispose returns only pooled connections. Pressing
 * Return moves focus through the date and checkbox fields toward the print button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule;
using Devart.Data.PostgreSql;
using Galnelin.Core;

namespace Galnelin.Bodega
{
	public class frmRptVentasXTipo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cbxFecha1;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cbxFecha2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ImageList ilImagenes;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFamilia;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCategoria;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkClase;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSubClase;
		private Infragistics.Win.Misc.UltraButton cmdCerrar;
		private Infragistics.Win.Misc.UltraButton cmdVistaPreliminar;
		private System.ComponentModel.IContainer components;
		PgSqlConnection pscConnection;
		string sSucursal;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private System.Windows.Forms.ToolTip toolTip1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCodigoProducto;
		ConnectionPool cpPool;
		/// <summary>
		/// True only when the connection came from cpPool, meaning this form must return it when
		/// disposed.
		/// </summary>
		bool usaPool;
		/// <summary>
		/// Opens a connection from the pool for this form's lifetime; Dispose hands it back to the
		/// same pool.
		/// </summary>
		public frmRptVentasXTipo(string sConnectionString, string pSucursal)
		{
			InitializeComponent();
			cpPool = ConnectionPool.InstanceOf(sConnectionString);
			pscConnection = cpPool.Open();
			usaPool = true;
			sSucursal = pSucursal;
		}
		/// <summary>
		/// Uses the caller's connection as is; the caller keeps ownership, and Dispose leaves it
		/// open.
		/// </summary>
		public frmRptVentasXTipo(PgSqlConnection pConnection, string pSucursal)
		{
			InitializeComponent();
			pscConnection = pConnection;
			usaPool = false;
			sSucursal = pSucursal;
		}
		protected override void Dispose( bool disposing )
		{
			// This check runs before the disposing test, so a pooled connection is returned on
			// either dispose path.
			if (usaPool)
			{
				cpPool.Close(pscConnection);
				pscConnection = null;
			}
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmRptVentasXTipo));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
			this.ilImagenes = new System.Windows.Forms.ImageList(this.components);
			this.cmdVistaPreliminar = new Infragistics.Win.Misc.UltraButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chkSubClase = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkClase = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkCategoria = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkFamilia = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.cbxFecha2 = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.cbxFecha1 = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.txtCodigoProducto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbxFecha2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxFecha1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCodigoProducto)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtCodigoProducto);
			this.groupBox1.Controls.Add(this.ultraLabel3);
			this.groupBox1.Controls.Add(this.cmdCerrar);
			this.groupBox1.Controls.Add(this.cmdVistaPreliminar);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.cbxFecha2);
			this.groupBox1.Controls.Add(this.cbxFecha1);
			this.groupBox1.Controls.Add(this.ultraLabel2);
			this.groupBox1.Controls.Add(this.ultraLabel1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(220, 234);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Reporte de Ventas Por Tipo";
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// cmdCerrar
			// 
			appearance1.Image = 1;
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Left;
			appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdCerrar.Appearance = appearance1;
			this.cmdCerrar.ImageList = this.ilImagenes;
			this.cmdCerrar.Location = new System.Drawing.Point(112, 192);
			this.cmdCerrar.Name = "cmdCerrar";
			this.cmdCerrar.Size = new System.Drawing.Size(96, 40);
			this.cmdCerrar.TabIndex = 7;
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
			appearance2.Image = 2;
			appearance2.ImageHAlign = Infragistics.Win.HAlign.Left;
			appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdVistaPreliminar.Appearance = appearance2;
			this.cmdVistaPreliminar.ImageList = this.ilImagenes;
			this.cmdVistaPreliminar.Location = new System.Drawing.Point(8, 192);
			this.cmdVistaPreliminar.Name = "cmdVistaPreliminar";
			this.cmdVistaPreliminar.Size = new System.Drawing.Size(96, 40);
			this.cmdVistaPreliminar.TabIndex = 6;
			this.cmdVistaPreliminar.Text = "Imprimir (F11)";
			this.cmdVistaPreliminar.Click += new System.EventHandler(this.cmdVistaPreliminar_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.chkSubClase);
			this.groupBox2.Controls.Add(this.chkClase);
			this.groupBox2.Controls.Add(this.chkCategoria);
			this.groupBox2.Controls.Add(this.chkFamilia);
			this.groupBox2.Location = new System.Drawing.Point(4, 88);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(212, 100);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Secciones";
			// 
			// chkSubClase
			// 
			this.chkSubClase.Location = new System.Drawing.Point(8, 76);
			this.chkSubClase.Name = "chkSubClase";
			this.chkSubClase.TabIndex = 3;
			this.chkSubClase.Text = "SubClase";
			this.chkSubClase.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkSubClase_KeyDown);
			// 
			// chkClase
			// 
			this.chkClase.Location = new System.Drawing.Point(8, 56);
			this.chkClase.Name = "chkClase";
			this.chkClase.TabIndex = 2;
			this.chkClase.Text = "Clase";
			this.chkClase.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkClase_KeyDown);
			// 
			// chkCategoria
			// 
			this.chkCategoria.Location = new System.Drawing.Point(8, 36);
			this.chkCategoria.Name = "chkCategoria";
			this.chkCategoria.TabIndex = 1;
			this.chkCategoria.Text = "Categoria";
			this.chkCategoria.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkCategoria_KeyDown);
			// 
			// chkFamilia
			// 
			this.chkFamilia.Location = new System.Drawing.Point(8, 16);
			this.chkFamilia.Name = "chkFamilia";
			this.chkFamilia.TabIndex = 0;
			this.chkFamilia.Text = "Familia";
			this.chkFamilia.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkFamilia_KeyDown);
			// 
			// cbxFecha2
			// 
			this.cbxFecha2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVistaCalendar;
			this.cbxFecha2.FormatProvider = new System.Globalization.CultureInfo("es-HN");
			this.cbxFecha2.FormatString = "dd/MM/yyyy";
			this.cbxFecha2.Location = new System.Drawing.Point(88, 40);
			this.cbxFecha2.MaskInput = "dd/mm/yyyy";
			this.cbxFecha2.Name = "cbxFecha2";
			this.cbxFecha2.Size = new System.Drawing.Size(124, 22);
			this.cbxFecha2.TabIndex = 3;
			this.cbxFecha2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxFecha2_KeyDown);
			// 
			// cbxFecha1
			// 
			this.cbxFecha1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVistaCalendar;
			this.cbxFecha1.FormatProvider = new System.Globalization.CultureInfo("es-HN");
			this.cbxFecha1.FormatString = "dd/MM/yyyy";
			this.cbxFecha1.Location = new System.Drawing.Point(88, 16);
			this.cbxFecha1.MaskInput = "dd/mm/yyyy";
			this.cbxFecha1.Name = "cbxFecha1";
			this.cbxFecha1.Size = new System.Drawing.Size(124, 22);
			this.cbxFecha1.TabIndex = 2;
			this.cbxFecha1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxFecha1_KeyDown);
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(8, 44);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(76, 16);
			this.ultraLabel2.TabIndex = 1;
			this.ultraLabel2.Text = "Fecha Fin:";
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(8, 20);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(76, 16);
			this.ultraLabel1.TabIndex = 0;
			this.ultraLabel1.Text = "Fecha Inicio:";
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Location = new System.Drawing.Point(8, 68);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(92, 16);
			this.ultraLabel3.TabIndex = 8;
			this.ultraLabel3.Text = "Código Producto:";
			// 
			// txtCodigoProducto
			// 
			this.txtCodigoProducto.Location = new System.Drawing.Point(104, 64);
			this.txtCodigoProducto.Name = "txtCodigoProducto";
			this.txtCodigoProducto.Size = new System.Drawing.Size(108, 22);
			this.txtCodigoProducto.TabIndex = 9;
			// 
			// frmRptVentasXTipo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(220, 234);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Name = "frmRptVentasXTipo";
			this.Text = "Ventas X Tipo";
			this.Load += new System.EventHandler(this.frmRptVentasXTipo_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbxFecha2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxFecha1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCodigoProducto)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds the report from the current control values and shows it in a separate window,
		/// leaving this form open for another run.
		/// </summary>
		private void cmdVistaPreliminar_Click(object sender, System.EventArgs e)
		{
			// An empty date editor holds no DateTime, so the report needs both dates.
			if (cbxFecha1.Value == null || cbxFecha2.Value == null)
			{
				MessageBox.Show("Error: Debe ingresar las fechas del reporte.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			var fecha = (System.DateTime)cbxFecha2.Value;
			// Moves the end date to 23:59:59 so sales made late on the final day fall in range.
			// For example, a Fecha Fin of 15/03/2024 00:00 becomes 15/03/2024 23:59:59. The start
			// date is passed with whatever time it holds.
			var fecha_fin = new System.DateTime(fecha.Year, fecha.Month, fecha.Day, 23, 59, 59);
			// The product code text is passed exactly as typed, with no trimming. The tooltip set
			// in the Load handler tells the user to leave it blank to include all products.
			Galnelin.Reportes.frmReporteador frmForma = new Galnelin.Reportes.frmReporteador(new Reportes.rptVentasXTipo(pscConnection, sSucursal, (System.DateTime)cbxFecha1.Value, fecha_fin, chkFamilia.Checked, chkCategoria.Checked, chkClase.Checked,chkSubClase.Checked, txtCodigoProducto.Text));
			// Giving the report the same MDI parent makes it open inside the same main window as
			// this form.
			frmForma.MdiParent = this.MdiParent;
			frmForma.Show();
		}

		private void cmdCerrar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Return moves focus in the order Fecha Inicio, Fecha Fin, Familia, Categoria, Clase,
		/// SubClase, print button. Other keys are left alone. The product code box has no handler,
		/// so it is outside this chain.
		/// </summary>
		private void cbxFecha1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (e.KeyCode == Keys.Return)
            {
                cbxFecha2.Focus();
            }
		}

        private void cbxFecha2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                chkFamilia.Focus();
            }
        }

        private void chkFamilia_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                chkCategoria.Focus();
            }
        }

        private void chkCategoria_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                chkClase.Focus();
            }
        }

        private void chkClase_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                chkSubClase.Focus();
            }
        }

        private void chkSubClase_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                cmdVistaPreliminar.Focus();
            }
        }

        private void groupBox1_Enter(object sender, System.EventArgs e)
        {
        }

        private void frmRptVentasXTipo_Load(object sender, System.EventArgs e)
        {
            toolTip1.SetToolTip(this.txtCodigoProducto, "Dejar en Blanco si desea todos los productos");
        }
	}//end class frmRptVentasXTipo
}//end namespace Galnelin.Bodega
