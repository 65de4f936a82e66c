// Stand-in for GrapeCity.ActiveReports.Viewer.Win: the preview control, showing a document's text pages with a print button.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;

namespace GrapeCity.ActiveReports.Viewer.Win
{
	public class Viewer : UserControl
	{
		private readonly ToolStrip tsToolbar = new ToolStrip();
		private readonly TextBox txtPaginas = new TextBox();
		private readonly ReportViewerSettings rvReportViewer = new ReportViewerSettings();
		private readonly TableOfContentsSettings tcTableOfContents = new TableOfContentsSettings();
		private SectionDocument sdDocument;

		public Viewer()
		{
			this.txtPaginas.Multiline = true;
			this.txtPaginas.ReadOnly = true;
			this.txtPaginas.ScrollBars = ScrollBars.Both;
			this.txtPaginas.WordWrap = false;
			this.txtPaginas.Font = new Font(FontFamily.GenericMonospace, 9F);
			this.txtPaginas.Dock = DockStyle.Fill;
			this.txtPaginas.GotFocus += (sender, e) => this.txtPaginas.Select(0, 0);
			this.tsToolbar.Items.Add("Imprimir", null, (sender, e) => this.Imprimir());
			this.Controls.Add(this.txtPaginas);
			this.Controls.Add(this.tsToolbar);
		}

		public SectionDocument Document
		{
			get { return this.sdDocument; }
			set
			{
				this.sdDocument = value;
				this.txtPaginas.Text = value == null ? "" : string.Join(Environment.NewLine,
					value.Pages.Select((p, i) => "--- Página " + (i + 1) + " de " + value.Pages.Count + " ---" + Environment.NewLine + p.Text));
			}
		}

		public ReportViewerSettings ReportViewer
		{
			get { return this.rvReportViewer; }
		}

		public TableOfContentsSettings TableOfContents
		{
			get { return this.tcTableOfContents; }
		}

		public ToolStrip Toolbar
		{
			get { return this.tsToolbar; }
		}

		private void Imprimir()
		{
			if (this.sdDocument != null)
			{
				this.sdDocument.Print(true, false);
			}
		}

		/// <summary>
		/// These settings are only held and the stub shows every page as one text, unlike
		/// ActiveReports, whose viewer goes to CurrentPage and shows MultiplePageRows by
		/// MultiplePageCols pages.
		/// </summary>
		public class ReportViewerSettings
		{
			public int CurrentPage { get; set; }
			public int MultiplePageCols { get; set; }
			public int MultiplePageRows { get; set; }
		}

		public class TableOfContentsSettings
		{
			public string Text { get; set; }
			public int Width { get; set; }
		}
	}
}
