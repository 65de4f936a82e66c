using System.Windows.Forms;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Viewer.Win;

namespace Galnelin.Reportes
{
	/// <summary>
	/// The preview of a report: runs it and shows its pages in the viewer, whose toolbar prints them; Esc closes it.
	/// </summary>
	public class frmReporteador : Form
	{
		private readonly Viewer vReporte = new Viewer();

		public frmReporteador(SectionReport pReporte)
		{
			pReporte.Run();
			this.vReporte.Dock = DockStyle.Fill;
			this.vReporte.Document = pReporte.Document;
			this.Controls.Add(this.vReporte);
			this.Text = "Vista Previa";
			this.Size = new System.Drawing.Size(800, 600);
			this.KeyPreview = true;
			this.KeyDown += (sender, e) =>
			{
				if (e.KeyCode == Keys.Escape)
				{
					this.Close();
				}
			};
		}

		public frmReporteador(SectionReport pReporte, string psImpresora) : this(pReporte)
		{
			pReporte.Document.Printer.PrinterName = psImpresora;
		}

		/// <summary>
		/// Writes the report's pages to a PDF file of that name beside the program.
		/// </summary>
		public void toPdf(string psNombre)
		{
			new GrapeCity.ActiveReports.Export.Pdf.Section.PdfExport().Export(this.vReporte.Document,
				System.IO.Path.Combine(Application.StartupPath, psNombre.Trim() + ".pdf"));
		}
	}
}
