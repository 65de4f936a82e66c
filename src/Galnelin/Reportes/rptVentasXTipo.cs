/*
 * Builds a sales report for one branch and date range. The constructor turns the four level flags
 * into a list of product columns. That one list then drives the query's select, group by and order
 * by, and also the column titles, detail fields and footer widths. The query sums quantity and net
 * sale over invoice lines of non-void invoices. With no level chosen there is no group by, so a
 * single row totals the whole range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Data.PostgreSql;
using GrapeCity.ActiveReports.SectionReportModel;

namespace Galnelin.Reportes
{
	/// <summary>
	/// The branch's invoiced sales between two moments, grouped by the product levels chosen (family, category,
	/// class, subclass), of one product or of all when the code is blank.
	/// </summary>
	public class rptVentasXTipo : ReporteBase
	{
		public rptVentasXTipo(PgSqlConnection pConnection, string psSucursal, DateTime pdInicio, DateTime pdFin, bool pbFamilia,
			bool pbCategoria, bool pbClase, bool pbSubClase, string psCodigoProducto)
		{
			this.Document.Name = "ventas-por-tipo";
			List<string> lsNiveles = new List<string>();
			if (pbFamilia)
			{
				lsNiveles.Add("codigofamilia");
			}
			if (pbCategoria)
			{
				lsNiveles.Add("codigocategoria");
			}
			if (pbClase)
			{
				lsNiveles.Add("codigoclase");
			}
			if (pbSubClase)
			{
				lsNiveles.Add("codigosubclase");
			}
			// Choosing family and class gives "p.codigofamilia, p.codigoclase". The same string is
			// used in select, group by and order by, so every level selected is also grouped.
			string sNiveles = string.Join(", ", lsNiveles.Select(n => "p." + n));
			// Each line's sale is quantity times price minus the line discount. A blank product
			// code matches every product because the comparison with '' is then true. The group by
			// and order by are added only when at least one level is chosen.
			this.Consultar(pConnection, "select " + (lsNiveles.Count > 0 ? sNiveles + ", " : "") + "sum(d.cantidad) as cantidad, " +
				"sum(d.cantidad * d.precioventa - d.descuento) as venta from facturas f join facturasdetalle d on d.numerofactura = f.numerofactura " +
				"and d.sucursal = f.sucursal join productos p on p.codigoproducto = d.codigoproducto where f.sucursal = :sucursal and not f.nula " +
				"and f.fechaemision between :inicio and :fin and (:codigoproducto = '' or d.codigoproducto = :codigoproducto)" +
				(lsNiveles.Count > 0 ? " group by " + sNiveles + " order by " + sNiveles : ""),
				"sucursal", psSucursal.Trim(), "inicio", pdInicio, "fin", pdFin, "codigoproducto", psCodigoProducto.Trim());
			this.Linea(SectionType.ReportHeader, Texto("VENTAS POR TIPO", 40));
			this.Linea(SectionType.ReportHeader, Texto("Sucursal " + psSucursal.Trim() + ", del " + pdInicio.ToString("dd/MM/yyyy") + " al " +
				pdFin.ToString("dd/MM/yyyy") + (psCodigoProducto.Trim() == "" ? "" : ", producto " + psCodigoProducto.Trim()), 70));
			// The title comes from the column name: it drops the six letters of "codigo" and
			// uppercases the next letter, so "codigofamilia" becomes "Familia" and
			// "codigosubclase" becomes "Subclase".
			this.Linea(SectionType.PageHeader, lsNiveles.Select(n => Texto(char.ToUpper(n[6]) + n.Substring(7), 12)).Concat(new[] { Texto("Cantidad"), Texto("Venta") }).ToArray());
			this.Linea(SectionType.Detail, lsNiveles.Select(n => Campo(n, 12)).Concat(new[] { Campo("cantidad", 16, "#,##0.##"), Campo("venta", 16, "#,##0.00") }).ToArray());
			// The label spans 12 per level plus the 16 of Cantidad, which puts the total under the
			// Venta column. With two levels the label is 40 wide.
			this.Linea(SectionType.ReportFooter, Texto("Total:", 12 * lsNiveles.Count + 16), Total("venta"));
		}
	}
}
