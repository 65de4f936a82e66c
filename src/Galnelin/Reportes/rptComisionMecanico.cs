/*
 * Prints one mechanic commission voucher, found by document number and branch, as header lines
 * plus a signature footer with no detail section. The left join keeps a commission whose mechanic
 * is missing from mecanicos, which leaves the name and workshop blank.
 */
using Devart.Data.PostgreSql;
using GrapeCity.ActiveReports.SectionReportModel;

namespace Galnelin.Reportes
{
	/// <summary>
	/// The commission voucher of the mechanic on an invoice, or on an exchange/return ("CD" + number).
	/// </summary>
	public class rptComisionMecanico : ReporteBase
	{
		/// <summary>
		/// For an invoice, the same number is both printed and searched.
		/// </summary>
		public rptComisionMecanico(PgSqlConnection pConnection, string psNumeroFactura, string psSucursal)
			: this(pConnection, psNumeroFactura, psNumeroFactura, psSucursal)
		{
		}

		/// <summary>
		/// psNumero is only printed as the document, while psNumeroComision is matched against
		/// cm.numerofactura and names the document.
		/// </summary>
		public rptComisionMecanico(PgSqlConnection pConnection, string psNumero, string psNumeroComision, string psSucursal)
		{
			this.Document.Name = "comision-" + psNumeroComision;
			// The estado text is computed in SQL from pagado.
			this.Consultar(pConnection, "select cm.numerodocumento, cm.numerofactura, cm.codigomecanico, m.nombre, m.nombretaller, cm.fecha, " +
				"cm.comision, case when cm.pagado then 'PAGADA' else 'PENDIENTE' end as estado from comisionmecanicos cm " +
				"left join mecanicos m on m.codigomecanico = cm.codigomecanico where cm.numerofactura = :numero and cm.sucursal = :sucursal",
				"numero", psNumeroComision.Trim(), "sucursal", psSucursal.Trim());
			this.Linea(SectionType.ReportHeader, Texto("COMPROBANTE DE COMISIÓN DE MECÁNICO", 40));
			this.Linea(SectionType.ReportHeader, Texto("Comprobante No.:", 18), Campo("numerodocumento", 14), Texto("Documento:"), Texto(psNumero.Trim()));
			this.Linea(SectionType.ReportHeader, Texto("Fecha:"), Campo("fecha", 16, "dd/MM/yyyy"), Texto("Estado:"), Campo("estado"));
			this.Linea(SectionType.ReportHeader, Texto("Mecánico:"), Campo("codigomecanico", 8), Campo("nombre", 40));
			this.Linea(SectionType.ReportHeader, Texto("Taller:"), Campo("nombretaller", 40));
			this.Linea(SectionType.ReportHeader, Texto("Comisión:"), Campo("comision", 16, "#,##0.00"));
			this.Linea(SectionType.ReportFooter, Texto("Recibido: ______________________", 40));
		}
	}
}
