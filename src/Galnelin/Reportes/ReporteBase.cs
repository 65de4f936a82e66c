using System.Data;
using Devart.Data.PostgreSql;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;

namespace Galnelin.Reportes
{
	/// <summary>
	/// A report of the program: it runs its query with parameters, hands the rows to the SectionReport and
	/// lays out its lines.
	/// </summary>
	public abstract class ReporteBase : SectionReport
	{
		/// <summary>
		/// Fills the rows from the query; pParametros holds name and value pairs.
		/// </summary>
		protected void Consultar(PgSqlConnection pConnection, string psSql, params object[] pParametros)
		{
			PgSqlCommand pscCommand = new PgSqlCommand(psSql, pConnection);
			for (int i = 0; i < pParametros.Length; i += 2)
			{
				pscCommand.Parameters.AddWithValue((string)pParametros[i], pParametros[i + 1]);
			}
			DataTable dtFilas = new DataTable();
			new PgSqlDataAdapter(pscCommand).Fill(dtFilas);
			this.DataSource = dtFilas;
		}

		protected void Linea(SectionType pTipo, params TextBox[] pControles)
		{
			this.Sections.Add(pTipo, pTipo.ToString() + this.Sections.Count).Controls.AddRange(pControles);
		}

		protected static TextBox Texto(string psTexto, int piAncho = 16)
		{
			return new TextBox { Text = psTexto, Width = piAncho };
		}

		protected static TextBox Campo(string psCampo, int piAncho = 16, string psFormato = null)
		{
			return new TextBox { DataField = psCampo, Width = piAncho, OutputFormat = psFormato };
		}

		protected static TextBox Total(string psCampo, int piAncho = 16)
		{
			return new TextBox { DataField = psCampo, Width = piAncho, OutputFormat = "#,##0.00", SummaryType = SummaryType.GrandTotal };
		}
	}
}
