using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	[Collection("Pantallas")]
	public class ExpocentroTest
	{
		private static frmFacturacionExpocentro Abrir(Pantallas p)
		{
			return p.Abrir<frmFacturacionExpocentro>("Facturación", "Venta Rápida Expocentro");
		}

		/// <summary>
		/// Scans the code into the bar-code box of the sale or of the promotion dialog.
		/// </summary>
		private static void Leer(Form f, string psCodigo)
		{
			UltraTextEditor txtCodigoBarra = Pantallas.Control<UltraTextEditor>(f, "txtCodigoBarra");
			txtCodigoBarra.Text = psCodigo;
			Pantallas.Evento(txtCodigoBarra, "KeyDown", new KeyEventArgs(Keys.Enter));
		}

		private static void Tecla(Form f, Keys pTecla)
		{
			Pantallas.Evento(Pantallas.Control<UltraTextEditor>(f, "txtCodigoBarra"), "KeyDown", new KeyEventArgs(pTecla));
		}

		private static string Filas(Form f)
		{
			return string.Join(";", Pantallas.Control<UltraGrid>(f, "grDetalleFactura").Rows.Cast<UltraGridRow>().Select(r => string.Join(" ",
				new[] { "codigoproducto", "tipo", "precio", "descuento", "subtotal" }.Select(c => Convert.ToString(r.Cells[c].Value)))));
		}

		private static string Totales(Form f)
		{
			return string.Join("|", new[] { "txtSubTotal", "txtImpuesto", "txtTotal" }.Select(c => Pantallas.Control<UltraTextEditor>(f, c).Text));
		}

		private static string Impresion(string psDocumento)
		{
			return File.ReadAllText(Directory.GetFiles("impresiones", "*-" + psDocumento + "-*.txt").OrderBy(a => File.GetLastWriteTime(a)).Last());
		}

		[Fact]
		public void VentaRapidaFacturaCadaUnidadCobraEnCajaEImprimeDosCopias()
		{
			using (Pantallas p = new Pantallas())
			{
				frmFacturacionExpocentro f = Abrir(p);
				Leer(f, "FIL-001");
				Leer(f, "BUJ-002");
				Leer(f, "FIL-001");
				Assert.Equal("FIL-001 B 150.00 0.00 150.00;BUJ-002 B 95.00 0.00 95.00;FIL-001 B 150.00 0.00 150.00", Filas(f));
				Assert.Equal("395.00|59.25|454.25", Totales(f));
				p.Responder(() => Tecla(f, Keys.F9), DialogResult.Yes);

				string sNumero = Convert.ToString(Pantallas.Escalar("select numerofactura from facturas order by fechaemision desc limit 1"));
				Assert.Contains("Se ha creado la Factura No. " + sNumero, p.Mensajes.Last());
				Assert.Equal("1|99X-99|CONSUMIDOR FINAL|395.00|0.00|59.25|454.25|FAC|true", Pantallas.Escalar("select tipofactura || '|' || codigocliente || " +
					"'|' || nombrecliente || '|' || subtotal || '|' || descuento || '|' || impuesto || '|' || total || '|' || tipofacturacion || '|' || " +
					"pagadaencaja from facturas where numerofactura = :p0", sNumero));
				Assert.Equal("FIL-001 1.00 150.00;BUJ-002 1.00 95.00;FIL-001 1.00 150.00", Pantallas.Escalar("select string_agg(codigoproducto || ' ' || " +
					"cantidad || ' ' || precioventa, ';' order by numerotransaccion) from facturasdetalle where numerofactura = :p0", sNumero));
				Assert.Equal("454.25|454.25|FACT", Pantallas.Escalar("select p.montototal || '|' || sum(d.monto) || '|' || max(x.tipodocumento) from pagos p " +
					"join pagosdetalle d on d.numerotransaccion = p.numerotransaccion join pagodetalledocumentos x on x.numerotransaccion = p.numerotransaccion " +
					"where p.numerodocumento = :p0 group by p.montototal", sNumero));
				string sImpresion = Impresion("factura-rapida-" + sNumero);
				Assert.Equal(2, sImpresion.Split('\f').Length);
				Assert.Contains("BUJIA DE IRIDIO", sImpresion);
				Assert.Equal("", Filas(f));
				Assert.Equal("||", Totales(f));
			}
		}

	}
}
