/*
 * Lists the paid, non-voided mechanic commissions of one branch whose payment moment falls between
 * the two bounds, both ends included. The rows are ordered by payment moment and then document,
 * with a grand total in the footer.
 */
using System;
using Devart.Data.PostgreSql;
using GrapeCity.ActiveReports.SectionReportModel;

namespace Galnelin.Reportes
{
	/// <summary>
	/// The mechanic commissions of the branch paid between two moments, with their total.
	/// </summary>
	public class rptComisionesPagadas : ReporteBase
	{
		public rptComisionesPagadas(PgSqlConnection pConnection, string psSucursal, DateTime pdDesde, DateTime pdHasta)
		{
			this.Document.Name = "comisiones-pagadas";
			// pdDesde and pdHasta are passed as full DateTime values, so their time of day counts
			// in the between.
			this.Consultar(pConnection, "select cm.numerodocumento, cm.numerofactura, cm.codigomecanico, m.nombre, cm.fechapagado, cm.comision " +
				"from comisionmecanicos cm left join mecanicos m on m.codigomecanico = cm.codigomecanico where cm.sucursal = :sucursal " +
				"and cm.pagado and not cm.nula and cm.fechapagado between :desde and :hasta order by cm.fechapagado, cm.numerofactura",
				"sucursal", psSucursal.Trim(), "desde", pdDesde, "hasta", pdHasta);
			this.Linea(SectionType.ReportHeader, Texto("COMISIONES DE MECÁNICOS PAGADAS", 40));
			this.Linea(SectionType.ReportHeader, Texto("Sucursal " + psSucursal.Trim() + ", del " + pdDesde.ToString("dd/MM/yyyy") + " al " +
				pdHasta.ToString("dd/MM/yyyy"), 60));
			// The column headings form a page header, so they repeat on each page; the 34-wide
			// Mecánico heading spans the 6-wide code field and the 28-wide name field.
			this.Linea(SectionType.PageHeader, Texto("Comprobante", 12), Texto("Documento", 12), Texto("Mecánico", 34), Texto("Pagada", 12), Texto("Comisión"));
			this.Linea(SectionType.Detail, Campo("numerodocumento", 12), Campo("numerofactura", 12), Campo("codigomecanico", 6), Campo("nombre", 28),
				Campo("fechapagado", 12, "dd/MM/yyyy"), Campo("comision", 16, "#,##0.00"));
			// GrandTotal sums comision over every row the query returned.
			this.Linea(SectionType.ReportFooter, Texto("Total pagado:", 74), Total("comision"));
		}
	}
}
