using System;
using Devart.Data.PostgreSql;
using GrapeCity.ActiveReports.SectionReportModel;

namespace Galnelin.Reportes
{
	/// <summary>
	/// The statement of a credit account: its charges and payments up to a date, and the balance.
	/// </summary>
	public class rptEstadoCuentaCliente : ReporteBase
	{
		public rptEstadoCuentaCliente(PgSqlConnection pConnection, string psSucursal, string psCuentaCredito, DateTime pdFecha)
		{
			this.Document.Name = "estadocuenta-" + psCuentaCredito.Trim();
			this.Consultar(pConnection, "select c.cuentacredito, c.nombre, m.fecha, m.numerodocumentoref, m.fechavencimiento, m.cargo, m.credito, " +
				"sum(m.cargo - m.credito) over () as saldo from clientescredito c join movimientosclientes m on m.cuentacredito = c.cuentacredito " +
				"where c.cuentacredito = :cuentacredito and m.fecha <= :fecha order by m.fecha, m.numerotransaccion",
				"cuentacredito", psCuentaCredito.Trim(), "fecha", pdFecha);
			this.Linea(SectionType.ReportHeader, Texto("ESTADO DE CUENTA", 40), Texto("Sucursal:"), Texto(psSucursal));
			this.Linea(SectionType.ReportHeader, Texto("Cuenta:"), Campo("cuentacredito"), Campo("nombre", 40));
			this.Linea(SectionType.PageHeader, Texto("Fecha"), Texto("Documento"), Texto("Vence"), Texto("Cargo"), Texto("Abono"));
			this.Linea(SectionType.Detail, Campo("fecha", 16, "dd/MM/yyyy"), Campo("numerodocumentoref"), Campo("fechavencimiento", 16, "dd/MM/yyyy"),
				Campo("cargo", 16, "#,##0.00"), Campo("credito", 16, "#,##0.00"));
			this.Linea(SectionType.ReportFooter, Texto("Saldo:", 48), Campo("saldo", 16, "#,##0.00"));
		}
	}
}
