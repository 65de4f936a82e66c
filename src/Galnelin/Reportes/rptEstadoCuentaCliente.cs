/*
 * Prints a credit account's movements up to and including the given date, joined to the account's
 * name and ordered by date and then entry, with the balance in the footer.
 */
using System;
using Devart.Data.PostgreSql;
using GrapeCity.ActiveReports.SectionReportModel;

namespace Galnelin.Reportes
{
	/// <summary>
	/// The statement of a credit account up to a date: each charge and payment with its due date, and the balance.
	/// </summary>
	public class rptEstadoCuentaCliente : ReporteBase
	{
		public rptEstadoCuentaCliente(PgSqlConnection pConnection, string psSucursal, string psCuentaCredito, DateTime pdtFecha)
		{
			this.Document.Name = "estado-cuenta-" + psCuentaCredito.Trim();
			// sum(...) over () is taken across all selected rows, so every row carries the same
			// final balance rather than a running one; for example, charges of 500 and 200 with a
			// 300 payment give 400 on each row. The inner join returns no rows for an account
			// missing from clientescredito.
			this.Consultar(pConnection, "select m.cuentacredito, c.nombre, m.numerodocumento, m.tipodocumento, m.fecha, m.fechavencimiento, m.cargo, " +
				"m.credito, sum(m.cargo - m.credito) over () as saldo from movimientosclientes m join clientescredito c on c.cuentacredito = m.cuentacredito " +
				"where m.cuentacredito = :cuentacredito and m.fecha <= :fecha order by m.fecha, m.numerotransaccion",
				"cuentacredito", psCuentaCredito.Trim(), "fecha", pdtFecha);
			this.Linea(SectionType.ReportHeader, Texto("ESTADO DE CUENTA", 40));
			this.Linea(SectionType.ReportHeader, Texto("Cuenta:", 12), Campo("cuentacredito", 16), Campo("nombre", 40));
			this.Linea(SectionType.Detail, Campo("numerodocumento", 16), Campo("tipodocumento", 6), Campo("fecha", 12, "dd/MM/yyyy"),
				Campo("fechavencimiento", 12, "dd/MM/yyyy"), Campo("cargo", 14, "#,##0.00"), Campo("credito", 14, "#,##0.00"));
			this.Linea(SectionType.ReportFooter, Texto("Saldo:", 12), Campo("saldo", 14, "#,##0.00"));
		}
	}
}
