// Stand-in for GrapeCity ActiveReports (section reports; the PDF export namespace is only named in usings): lays a report's rows out as text pages and prints them to files.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// A report: Run() lays out its sections as text lines in the pages of Document: the report header once, the page
	/// header atop each page, the detail once for each row of DataSource, then the report footer.
	/// </summary>
	public class SectionReport : IDisposable
	{
		private readonly SectionDocument sdDocument = new SectionDocument();
		private readonly PageSettings psPageSettings = new PageSettings();
		private readonly SectionCollection scSections = new SectionCollection();

		public object DataSource { get; set; }

		public SectionDocument Document
		{
			get { return this.sdDocument; }
		}

		public PageSettings PageSettings
		{
			get { return this.psPageSettings; }
		}

		public SectionCollection Sections
		{
			get { return this.scSections; }
		}

		public void Run()
		{
			DataTable dtFilas = this.DataSource as DataTable ?? new DataTable();
			DataRow drPrimera = dtFilas.Rows.Count > 0 ? dtFilas.Rows[0] : null;
			List<string> lsInicio = this.scSections.Where(s => s.Type == SectionType.ReportHeader).Select(s => s.Linea(drPrimera, dtFilas)).ToList();
			List<string> lsEncabezado = this.scSections.Where(s => s.Type == SectionType.PageHeader).Select(s => s.Linea(drPrimera, dtFilas)).ToList();
			List<string> lsCuerpo = new List<string>();
			foreach (DataRow drFila in dtFilas.Rows)
			{
				foreach (Section sSeccion in this.scSections.Where(s => s.Type == SectionType.Detail))
				{
					lsCuerpo.Add(sSeccion.Linea(drFila, dtFilas));
				}
			}
			foreach (Section sSeccion in this.scSections.Where(s => s.Type == SectionType.ReportFooter))
			{
				lsCuerpo.Add(sSeccion.Linea(drPrimera, dtFilas));
			}
			this.sdDocument.Pages.Clear();
			int i = 0;
			do
			{
				Page pPagina = new Page();
				if (this.sdDocument.Pages.Count == 0)
				{
					pPagina.Lines.AddRange(lsInicio);
				}
				pPagina.Lines.AddRange(lsEncabezado);
				int iCaben = Math.Max(1, this.psPageSettings.LinesPerPage - pPagina.Lines.Count);
				pPagina.Lines.AddRange(lsCuerpo.Skip(i).Take(iCaben));
				i += iCaben;
				this.sdDocument.Pages.Add(pPagina);
			}
			while (i < lsCuerpo.Count);
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// Printing: the printer is a device, so each print writes the document's pages, once for each copy, to a new text
	/// file in the folder that the setting carpeta_impresiones names.
	/// </summary>
	public static class PrintExtension
	{
		private static int iImpresiones;

		public static bool Print(this SectionDocument pDocument, bool pbShowPrintDialog, bool pbShowPrintProgressDialog, bool pbUsePrintingThread = true)
		{
			string sCarpeta = ConfigurationManager.AppSettings["carpeta_impresiones"];
			if (string.IsNullOrEmpty(sCarpeta))
			{
				sCarpeta = Path.Combine(Path.GetTempPath(), "impresiones");
			}
			Directory.CreateDirectory(sCarpeta);
			string sImpresora = string.IsNullOrEmpty(pDocument.Printer.PrinterName) ? "predeterminada" : pDocument.Printer.PrinterName;
			string sArchivo = string.Format("{0:yyyyMMdd-HHmmss}-{1}-{2}-{3}.txt", DateTime.Now,
				System.Threading.Interlocked.Increment(ref iImpresiones), pDocument.Name, sImpresora);
			foreach (char c in Path.GetInvalidFileNameChars())
			{
				sArchivo = sArchivo.Replace(c, '_');
			}
			File.WriteAllText(Path.Combine(sCarpeta, sArchivo), string.Join("\f", Enumerable.Repeat(pDocument.Texto(), Math.Max((int)pDocument.Printer.PrinterSettings.Copies, 1))),
				new UTF8Encoding(false));
			return true;
		}
	}
}

namespace GrapeCity.ActiveReports.Document
{
	/// <summary>
	/// The pages a report's Run() laid out.
	/// </summary>
	public class SectionDocument
	{
		private readonly List<Page> lpPages = new List<Page>();
		private readonly Printer pPrinter = new Printer();

		public string Name { get; set; } = "reporte";

		public List<Page> Pages
		{
			get { return this.lpPages; }
		}

		public Printer Printer
		{
			get { return this.pPrinter; }
		}

		internal string Texto()
		{
			return string.Join("\f", this.lpPages.Select(p => p.Text));
		}
	}

	public class Page
	{
		private readonly List<string> lsLines = new List<string>();

		public List<string> Lines
		{
			get { return this.lsLines; }
		}

		public string Text
		{
			get { return string.Join(Environment.NewLine, this.lsLines) + Environment.NewLine; }
		}
	}

	public class Printer
	{
		public string PrinterName { get; set; }
		public System.Drawing.Printing.PrinterSettings PrinterSettings { get; } = new System.Drawing.Printing.PrinterSettings();
	}
}

namespace GrapeCity.ActiveReports.SectionReportModel
{
	public enum SectionType
	{
		ReportHeader,
		PageHeader,
		Detail,
		ReportFooter
	}

	public enum SummaryType
	{
		None,
		GrandTotal
	}

	public class PageSettings
	{
		public bool DefaultPaperSize { get; set; }
		public int LinesPerPage { get; set; } = 60;
	}

	public class SectionCollection : List<Section>
	{
		public Section Add(SectionType pType, string psName)
		{
			Section sSeccion = new Section { Type = pType, Name = psName };
			this.Add(sSeccion);
			return sSeccion;
		}
	}

	/// <summary>
	/// One line of the report: its text boxes side by side, each padded to its width in characters.
	/// </summary>
	public class Section
	{
		private readonly List<TextBox> ltControls = new List<TextBox>();

		public string Name { get; set; }
		public SectionType Type { get; set; }

		public List<TextBox> Controls
		{
			get { return this.ltControls; }
		}

		internal string Linea(DataRow pFila, DataTable pFilas)
		{
			StringBuilder sbLinea = new StringBuilder();
			foreach (TextBox tbControl in this.ltControls)
			{
				sbLinea.Append(tbControl.Valor(pFila, pFilas).PadRight(tbControl.Width));
			}
			return sbLinea.ToString().TrimEnd();
		}
	}

	/// <summary>
	/// Shows its Text, or the DataField of the row (the column's sum over all rows for a GrandTotal) in OutputFormat.
	/// </summary>
	public class TextBox
	{
		public string Text { get; set; } = "";
		public string DataField { get; set; }
		public string OutputFormat { get; set; }
		public SummaryType SummaryType { get; set; }
		public int Width { get; set; } = 16;

		internal string Valor(DataRow pFila, DataTable pFilas)
		{
			if (string.IsNullOrEmpty(this.DataField))
			{
				return this.Text;
			}
			object oValor;
			if (this.SummaryType == SummaryType.GrandTotal)
			{
				oValor = pFilas.Rows.Cast<DataRow>().Where(r => r[this.DataField] != DBNull.Value).Sum(r => Convert.ToDecimal(r[this.DataField]));
			}
			else
			{
				oValor = pFila == null ? null : pFila[this.DataField];
			}
			if (oValor == null || oValor == DBNull.Value)
			{
				return "";
			}
			return string.IsNullOrEmpty(this.OutputFormat) ? Convert.ToString(oValor) : string.Format("{0:" + this.OutputFormat + "}", oValor);
		}
	}
}

namespace GrapeCity.ActiveReports.Export.Pdf
{
	internal class Vacio
	{
	}
}

namespace GrapeCity.ActiveReports.Export.Pdf.Page
{
	internal class Vacio
	{
	}
}

namespace GrapeCity.ActiveReports.Export.Pdf.Section
{
	/// <summary>
	/// Writes a report's pages to a file: the pages' text, as the renderer lays them out.
	/// </summary>
	public class PdfExport
	{
		public void Export(GrapeCity.ActiveReports.Document.SectionDocument pDocumento, string psArchivo)
		{
			System.IO.File.WriteAllText(psArchivo, pDocumento.Texto());
		}
	}
}

namespace GrapeCity.ActiveReports.Viewer.Win.WinForms
{
	internal class Vacio
	{
	}
}
