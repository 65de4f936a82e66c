/*
 * Prints one quote from a query that joins its header with its lines, so each row carries the
 * header columns that the header and footer lines bind to. The lines appear in entry order under a
 * column heading that repeats on each page.
 */
using Devart.Data.PostgreSql;
using GrapeCity.ActiveReports.SectionReportModel;

namespace Galnelin.Reportes
{
	/// <summary>
	/// A quote: its header, its lines (discount per unit) and its totals.
	/// </summary>
	public class rptCotizacion : ReporteBase
	{
		public rptCotizacion(PgSqlConnection pConnection, string psNumeroCotizacion, string psSucursal)
		{
			// The trimmed quote number names the document.
			this.Document.Name = "cotizacion-" + psNumeroCotizacion.Trim();
			// importe subtracts the discount per unit: 3 units at 100.00 with descuento 5.00 give
			// 3 × 95.00 = 285.00, not the 295.00 an invoice line would show.
			this.Consultar(pConnection, "select c.numerocotizacion, c.fechaemision, c.fechavencimiento, c.codigocliente, c.nombrecliente, c.atencion, " +
				"c.codigovendedor, c.subtotal, c.descuento, c.impuesto, c.total, d.codigoproducto, d.descripcion, d.cantidad, d.precioventa, " +
				"d.cantidad * (d.precioventa - d.descuento) as importe from cotizaciones c join cotizacionesdetalle d " +
				"on d.numerocotizacion = c.numerocotizacion and d.sucursal = c.sucursal where c.numerocotizacion = :numerocotizacion " +
				"and c.sucursal = :sucursal order by d.numerotransaccion", "numerocotizacion", psNumeroCotizacion.Trim(), "sucursal", psSucursal.Trim());
			this.Linea(SectionType.ReportHeader, Texto("COTIZACIÓN", 40));
			this.Linea(SectionType.ReportHeader, Texto("Cotización No.:"), Campo("numerocotizacion"), Texto("Fecha:"), Campo("fechaemision", 16, "dd/MM/yyyy"),
				Texto("Válida hasta:"), Campo("fechavencimiento", 16, "dd/MM/yyyy"));
			this.Linea(SectionType.ReportHeader, Texto("Cliente:"), Campo("codigocliente"), Campo("nombrecliente", 40));
			this.Linea(SectionType.ReportHeader, Texto("Atención:"), Campo("atencion", 40), Texto("Vendedor:"), Campo("codigovendedor"));
			// Code 16, description 32, quantity 10 and price 16 add up to 74, so the 74-wide
			// footer labels place each total under the Importe column.
			this.Linea(SectionType.PageHeader, Texto("Código"), Texto("Descripción", 32), Texto("Cantidad", 10), Texto("Precio"), Texto("Importe"));
			this.Linea(SectionType.Detail, Campo("codigoproducto"), Campo("descripcion", 32), Campo("cantidad", 10, "#,##0.##"),
				Campo("precioventa", 16, "#,##0.00"), Campo("importe", 16, "#,##0.00"));
			this.Linea(SectionType.ReportFooter, Texto("Subtotal:", 74), Campo("subtotal", 16, "#,##0.00"));
			this.Linea(SectionType.ReportFooter, Texto("Descuento:", 74), Campo("descuento", 16, "#,##0.00"));
			this.Linea(SectionType.ReportFooter, Texto("Impuesto:", 74), Campo("impuesto", 16, "#,##0.00"));
			this.Linea(SectionType.ReportFooter, Texto("Total:", 74), Campo("total", 16, "#,##0.00"));
		}
	}
}
