/*
 * Prints one invoice on a narrow roll from a single query that joins the invoice, its branch and
 * its lines, ordered by transaction number. The header and footer fields repeat on every row, so
 * the report sections print them once, while each invoice line prints as two detail lines. Every
 * width is a multiple of one unit: 12 here, and 9 in the 3-inch subclass.
 */
using Devart.Data.PostgreSql;
using Galnelin.Reportes;
using GrapeCity.ActiveReports.SectionReportModel;

namespace Reportes.V2.Facturacion.Reportes
{
	/// <summary>
	/// A quick-sale invoice on the portable (4-inch) printer: the branch, the invoice, a line per unit and the totals.
	/// </summary>
	public class rptFacturacionRapidaPortable : ReporteBase
	{
		/// <summary>
		/// The 4-inch layout uses a unit width of 12.
		/// </summary>
		public rptFacturacionRapidaPortable(PgSqlConnection pConnection, string psNumeroFactura, string psSucursal)
			: this(pConnection, psNumeroFactura, psSucursal, 12)
		{
		}

		/// <summary>
		/// All widths scale from piAncho. At 12 the branch name spans 36, and each label is 12 with
		/// its value 24. At 9 these become 27, 9 and 18.
		/// </summary>
		protected rptFacturacionRapidaPortable(PgSqlConnection pConnection, string psNumeroFactura, string psSucursal, int piAncho)
		{
			this.Document.Name = "factura-rapida-" + psNumeroFactura.Trim();
			// The line amount is quantity times price minus the line discount. The line discount
			// is aliased descuentolinea so it does not clash with the invoice's own descuento
			// column.
			this.Consultar(pConnection, "select s.descripcion as sucursal, f.numerofactura, f.fechaemision, f.nombrecliente, f.subtotal, f.descuento, " +
				"f.impuesto, f.total, d.codigoproducto, d.descripcion, d.cantidad, d.precioventa, d.descuento as descuentolinea, " +
				"d.cantidad * d.precioventa - d.descuento as importe from facturas f join sucursales s on s.numsucursal = f.sucursal " +
				"join facturasdetalle d on d.numerofactura = f.numerofactura and d.sucursal = f.sucursal " +
				"where f.numerofactura = :numerofactura and f.sucursal = :sucursal order by d.numerotransaccion",
				"numerofactura", psNumeroFactura.Trim(), "sucursal", psSucursal.Trim());
			this.Linea(SectionType.ReportHeader, Campo("sucursal", 3 * piAncho));
			this.Linea(SectionType.ReportHeader, Texto("FACTURA No.", piAncho), Campo("numerofactura", 2 * piAncho));
			this.Linea(SectionType.ReportHeader, Texto("Fecha:", piAncho), Campo("fechaemision", 2 * piAncho, "dd/MM/yyyy HH:mm"));
			this.Linea(SectionType.ReportHeader, Texto("Cliente:", piAncho), Campo("nombrecliente", 2 * piAncho));
			this.Linea(SectionType.Detail, Campo("codigoproducto", piAncho), Campo("descripcion", 2 * piAncho));
			// Quantity keeps a fixed width of 4 whatever the unit, so this line is 40 wide at 12
			// and 31 wide at 9.
			this.Linea(SectionType.Detail, Campo("cantidad", 4, "#,##0.##"), Campo("precioventa", piAncho, "#,##0.00"),
				Campo("descuentolinea", piAncho, "#,##0.00"), Campo("importe", piAncho, "#,##0.00"));
			// These footer values are the invoice's stored totals, read from the row, not sums of
			// the printed lines.
			this.Linea(SectionType.ReportFooter, Texto("Subtotal:", 2 * piAncho), Campo("subtotal", piAncho, "#,##0.00"));
			this.Linea(SectionType.ReportFooter, Texto("Descuento:", 2 * piAncho), Campo("descuento", piAncho, "#,##0.00"));
			this.Linea(SectionType.ReportFooter, Texto("Impuesto:", 2 * piAncho), Campo("impuesto", piAncho, "#,##0.00"));
			this.Linea(SectionType.ReportFooter, Texto("Total:", 2 * piAncho), Campo("total", piAncho, "#,##0.00"));
		}
	}
}
