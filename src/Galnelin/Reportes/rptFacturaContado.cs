/*
 * Prints one invoice from a query that joins its header with its lines, so each row carries the
 * header columns that the header and footer lines bind to. The protected constructor takes the
 * title, which is how the credit invoice reuses this layout.
 */
using Devart.Data.PostgreSql;
using GrapeCity.ActiveReports.SectionReportModel;

namespace Galnelin.Reportes
{
	/// <summary>
	/// A cash invoice: its header, its lines and its totals.
	/// </summary>
	public class rptFacturaContado : ReporteBase
	{
		public rptFacturaContado(PgSqlConnection pConnection, string psNumeroFactura, string psSucursal)
			: this(pConnection, psNumeroFactura, psSucursal, "FACTURA DE CONTADO")
		{
		}

		protected rptFacturaContado(PgSqlConnection pConnection, string psNumeroFactura, string psSucursal, string psTitulo)
		{
			// The trimmed invoice number names the document.
			this.Document.Name = "factura-" + psNumeroFactura.Trim();
			// importe subtracts the line's discount once: 3 units at 100.00 with descuento 5.00
			// give 300.00 − 5.00 = 295.00.
			this.Consultar(pConnection, "select f.numerofactura, f.fechaemision, f.codigocliente, f.cuentacredito, f.nombrecliente, f.subtotal, " +
				"f.descuento, f.impuesto, f.total, d.codigoproducto, d.descripcion, d.cantidad, d.precioventa, " +
				"d.cantidad * d.precioventa - d.descuento as importe from facturas f join facturasdetalle d on d.numerofactura = f.numerofactura " +
				"and d.sucursal = f.sucursal where f.numerofactura = :numerofactura and f.sucursal = :sucursal order by d.numerotransaccion",
				"numerofactura", psNumeroFactura.Trim(), "sucursal", psSucursal.Trim());
			this.Linea(SectionType.ReportHeader, Texto(psTitulo, 40));
			this.Linea(SectionType.ReportHeader, Texto("Factura No.:"), Campo("numerofactura"), Texto("Fecha:"), Campo("fechaemision", 16, "dd/MM/yyyy"));
			this.Linea(SectionType.ReportHeader, Texto("Cliente:"), Campo("codigocliente"), Campo("nombrecliente", 40));
			this.Linea(SectionType.ReportHeader, Texto("Cuenta crédito:"), Campo("cuentacredito"));
			// Code 16, description 32, quantity 10 and price 16 add up to 74, matching the 74-wide
			// footer labels, so each total sits under the Importe column.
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
