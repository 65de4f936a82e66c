/*
 * Builds the exchange/return voucher from one query that joins header and detail, so every row
 * carries the header columns that the header and footer lines bind to. The protected constructor
 * takes the title and a base column width, so a narrower layout can reuse the same query and
 * lines.
 */
using Devart.Data.PostgreSql;
using GrapeCity.ActiveReports.SectionReportModel;

namespace Galnelin.Reportes
{
	/// <summary>
	/// The voucher of an exchange/return: the invoice it refers to, each line returned or taken in exchange, and the
	/// totals.
	/// </summary>
	public class rptCambioDevolucion : ReporteBase
	{
		public rptCambioDevolucion(PgSqlConnection pConnection, string psNumero, string psSucursal)
			: this(pConnection, psNumero, psSucursal, "CAMBIO / DEVOLUCIÓN", 16)
		{
		}

		protected rptCambioDevolucion(PgSqlConnection pConnection, string psNumero, string psSucursal, string psTitulo, int piAncho)
		{
			// The trimmed number names the document, for example cambio-devolucion-123.
			this.Document.Name = "cambio-devolucion-" + psNumero.Trim();
			// Ordering by tipotransaccion keeps returned lines and exchanged lines in separate
			// runs, each run in entry order by numerotransaccion.
			this.Consultar(pConnection, "select c.numerodocumento, c.numerodocumentoref, c.fechaemision, c.nombrecliente, c.subtotal, c.descuento, " +
				"c.impuesto, c.total, d.tipotransaccion, d.codigoproducto, d.descripcion, d.cantidad, d.precioventa from cambiosdevoluciones c " +
				"join cambiosdevolucionesdetalle d on d.numerodocumento = c.numerodocumento and d.sucursal = c.sucursal " +
				"where c.numerodocumento = :numero and c.sucursal = :sucursal order by d.tipotransaccion, d.numerotransaccion",
				"numero", psNumero.Trim(), "sucursal", psSucursal.Trim());
			this.Linea(SectionType.ReportHeader, Texto(psTitulo, 40));
			this.Linea(SectionType.ReportHeader, Texto("No.:", 12), Campo("numerodocumento", piAncho), Texto("Factura:", 12), Campo("numerodocumentoref", piAncho));
			this.Linea(SectionType.ReportHeader, Texto("Fecha:", 12), Campo("fechaemision", piAncho, "dd/MM/yyyy"));
			this.Linea(SectionType.ReportHeader, Texto("Cliente:", 12), Campo("nombrecliente", 40));
			// Widths follow piAncho: at 16 the code and price columns are 16 wide and the
			// description 32, and at 8 they are 8 and 16; the type and quantity columns stay
			// fixed.
			this.Linea(SectionType.Detail, Campo("tipotransaccion", 2), Campo("codigoproducto", piAncho), Campo("descripcion", 2 * piAncho),
				Campo("cantidad", 8, "#,##0.##"), Campo("precioventa", piAncho, "#,##0.00"));
			this.Linea(SectionType.ReportFooter, Texto("Subtotal:", 12), Campo("subtotal", piAncho, "#,##0.00"), Texto("Descuento:", 12), Campo("descuento", piAncho, "#,##0.00"));
			this.Linea(SectionType.ReportFooter, Texto("Impuesto:", 12), Campo("impuesto", piAncho, "#,##0.00"), Texto("Total:", 12), Campo("total", piAncho, "#,##0.00"));
		}
	}
}
