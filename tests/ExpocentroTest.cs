/*
 * Tests the quick-sale screen, its promotions, reprint and errors: helpers scan codes into the
 * sale or promotion dialog, raise key events on the bar-code box, and read the grid and totals
 * back as text. Promocion replaces every promotion with one buy-1-take-2 offer at given hours, so
 * each test sets the promotion state it needs before opening the screen. Numero and Impresion pull
 * the invoice number from the last message and then the newest printed file for that document,
 * linking the screen to the database and the print folder.
 */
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
		/// Scans the code into the bar-code box of the sale or of the promotion dialog (or types it into the box named).
		/// </summary>
		private static void Leer(Form f, string psCodigo, string psCaja = "txtCodigoBarra")
		{
			UltraTextEditor txtCodigoBarra = Pantallas.Control<UltraTextEditor>(f, psCaja);
			txtCodigoBarra.Text = psCodigo;
			Pantallas.Evento(txtCodigoBarra, "KeyDown", new KeyEventArgs(Keys.Enter));
		}

		private static void Tecla(Form f, Keys pTecla)
		{
			Pantallas.Evento(Pantallas.Control<UltraTextEditor>(f, "txtCodigoBarra"), "KeyDown", new KeyEventArgs(pTecla));
		}

		private static string Filas(Form f)
		{
			// Each grid row becomes "code type price discount subtotal" and rows are joined by
			// ';', so an empty grid gives "".
			return string.Join(";", Pantallas.Control<UltraGrid>(f, "grDetalleFactura").Rows.Cast<UltraGridRow>().Select(r => string.Join(" ",
				new[] { "codigoproducto", "tipo", "precio", "descuento", "subtotal" }.Select(c => Convert.ToString(r.Cells[c].Value)))));
		}

		private static string Totales(Form f)
		{
			// Subtotal, tax and total joined by '|'; a cleared form gives "||".
			return string.Join("|", new[] { "txtSubTotal", "txtImpuesto", "txtTotal" }.Select(c => Pantallas.Control<UltraTextEditor>(f, c).Text));
		}

		/// <summary>
		/// A buy-one-take-two promotion on the products, for every customer, in force today at the hours given, in place of
		/// any other.
		/// </summary>
		private static void Promocion(string psHoras, params string[] psProductos)
		{
			Pantallas.Escalar("delete from lealtad.promociones_productos; delete from lealtad.promociones");
			// Type 4, buy 1 take 2 with 40% off the unit taken; "HH:MM-HH:MM" is split on '-' into
			// start and end time, and the new id is returned for the product links.
			int iPromocion = Convert.ToInt32(Pantallas.Escalar("insert into lealtad.promociones (descripcion, tipo_promocion, compre_x_unidades, " +
				"lleve_y_unidades, porcentaje_descuento_unidades_lleva, hora_inicio, hora_fin) values ('EXPO TRAE 1 LLEVA 2', 4, 1, 2, 40, " +
				"split_part(:p0, '-', 1)::time, split_part(:p0, '-', 2)::time) returning promocionid", psHoras));
			foreach (string sProducto in psProductos)
			{
				Pantallas.Escalar("insert into lealtad.promociones_productos values (:p0, :p1)", iPromocion, sProducto);
			}
		}

		/// <summary>
		/// Clicks the delete button of the grid row.
		/// </summary>
		private static void Eliminar(Form f, int piFila)
		{
			UltraGrid grd = Pantallas.Control<UltraGrid>(f, "grDetalleFactura");
			// Makes the delete cell current and then raises the grid's non-public DataGridView
			// OnCellClick through reflection for that cell, as a mouse click would.
			grd.ActiveCell = grd.Rows[piFila].Cells["eliminar"];
			typeof(DataGridView).GetMethod("OnCellClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(grd, new object[] { new DataGridViewCellEventArgs(grd.CurrentCell.ColumnIndex, grd.CurrentCell.RowIndex) });
		}

		/// <summary>
		/// The number of the invoice the last message says was made.
		/// </summary>
		private static string Numero(Pantallas p)
		{
			// Captures the text after "Se ha creado la Factura No. " up to the next '|' or blank;
			// an empty string if the last message has no such text.
			return System.Text.RegularExpressions.Regex.Match(p.Mensajes.Last(), @"Se ha creado la Factura No\. ([^|\s]+)").Groups[1].Value;
		}

		private static string Impresion(string psDocumento)
		{
			return File.ReadAllText(Directory.GetFiles("impresiones", "*-" + psDocumento + "-*.txt").OrderBy(a => File.GetLastWriteTime(a)).Last());
		}

		[Fact]
		public void VentaRapidaFacturaCadaUnidadCobraEnCajaEImprimeDosCopias()
		{
			// The 00:00-00:00 window leaves no promotion in force, so every scan is a plain sale.
			Promocion("00:00-00:00");
			// Maps this bar code to BUJ-002, so the second scan must add the spark plug.
			Pantallas.Escalar("insert into productos_codigos_alternos values ('7501031311309', 'BUJ-002') on conflict do nothing");
			using (Pantallas p = new Pantallas())
			{
				frmFacturacionExpocentro f = Abrir(p);
				Leer(f, "FIL-001");
				Leer(f, "7501031311309");
				Leer(f, "FIL-001");
				Assert.Equal("FIL-001 B 150.00 0.00 150.00;BUJ-002 B 95.00 0.00 95.00;FIL-001 B 150.00 0.00 150.00", Filas(f));
				// 150 + 95 + 150 = 395; tax at 15% is 59.25; total 454.25.
				Assert.Equal("395.00|59.25|454.25", Totales(f));
				// F9 answered Yes makes the invoice.
				p.Responder(() => Tecla(f, Keys.F9), DialogResult.Yes);

				string sNumero = Numero(p);
				Assert.Equal("1|99X-99|CONSUMIDOR FINAL|395.00|0.00|59.25|454.25|FAC|true", Pantallas.Escalar("select tipofactura || '|' || codigocliente || " +
					"'|' || nombrecliente || '|' || subtotal || '|' || descuento || '|' || impuesto || '|' || total || '|' || tipofacturacion || '|' || " +
					"pagadaencaja from facturas where numerofactura = :p0", sNumero));
				Assert.Equal("FIL-001 1.00 150.00;BUJ-002 1.00 95.00;FIL-001 1.00 150.00", Pantallas.Escalar("select string_agg(codigoproducto || ' ' || " +
					"cantidad || ' ' || precioventa, ';' order by numerotransaccion) from facturasdetalle where numerofactura = :p0", sNumero));
				// The payment header and the sum of its details must both equal the invoice total,
				// marked as paid in the cashbox.
				Assert.Equal("454.25|454.25|FACT", Pantallas.Escalar("select p.montototal || '|' || sum(d.monto) || '|' || max(x.tipodocumento) from pagos p " +
					"join pagosdetalle d on d.numerotransaccion = p.numerotransaccion join pagodetalledocumentos x on x.numerotransaccion = p.numerotransaccion " +
					"where p.numerodocumento = :p0 group by p.montototal", sNumero));
				string sImpresion = Impresion("factura-rapida-" + sNumero);
				// One form feed splits the print into two pieces, the two copies.
				Assert.Equal(2, sImpresion.Split('\f').Length);
				Assert.Contains("BUJIA DE IRIDIO", sImpresion);
				Assert.Equal("", Filas(f));
				Assert.Equal("||", Totales(f));

				// Puts ACE-003 on offer at 500 with discount and retention percentages; the
				// finally resets the offer price so other tests see the usual 520.
				Pantallas.Escalar("update inventarios set preciooferta = 500 where codigoproducto = 'ACE-003'; update productos set " +
					"porcentaje_maximo_descuento_oferta = 10, porcentaje_retencion_tarjeta = 5 where codigoproducto = 'ACE-003'");
				try
				{
					Leer(f, "ACE-003");
					// The 25.00 discount on 500 leaves 475; 15% tax gives 71.25 and total 546.25,
					// and the stored invoice keeps subtotal 500 with discount 25.
					Assert.Equal("ACE-003 B 500.00 25.00 475.00", Filas(f));
					Assert.Equal("475.00|71.25|546.25", Totales(f));
					p.Responder(() => Tecla(f, Keys.F9), DialogResult.Yes);
					Assert.Equal("500.00|25.00|546.25|25.00", Pantallas.Escalar("select f.subtotal || '|' || f.descuento || '|' || f.total || '|' || d.descuento " +
						"from facturas f join facturasdetalle d using (numerofactura) where f.numerofactura = :p0", Numero(p)));
				}
				finally
				{
					Pantallas.Escalar("update inventarios set preciooferta = 0 where codigoproducto = 'ACE-003'");
				}
			}
		}

		[Fact]
		public void PromocionTrae1Lleva2AgregaElSegundoArticuloConSuDescuentoYSeBorraConElPrimero()
		{
			// 00:00-24:00 covers the whole day, so the promotion is in force for FIL-001 and
			// BUJ-002.
			Promocion("00:00-24:00", "FIL-001", "BUJ-002");
			using (Pantallas p = new Pantallas())
			{
				frmFacturacionExpocentro f = Abrir(p);
				// Scanning FIL-001 opens the promotion dialog; ACE-003 is refused as not in the
				// promotion and BUJ-002 is taken as the second item.
				p.Responder(() => Pantallas.EnDialogo<frmLeerProductoPromocionalExpocentro>(() => Leer(f, "FIL-001"), d =>
				{
					Leer(d, "ACE-003");
					Leer(d, "BUJ-002");
				}));
				Assert.Contains("El producto escaneado No esta en la Promoción para el Primer Articulo.", p.Mensajes.Single());
				Leer(f, "ACE-003");
				// BUJ-002 enters as type P with 40% of 95 = 38 off, leaving 57; 150 + 57 + 520 =
				// 727, tax 109.05, total 836.05.
				Assert.Equal("FIL-001 B 150.00 0.00 150.00;BUJ-002 P 95.00 38.00 57.00;ACE-003 B 520.00 0.00 520.00", Filas(f));
				Assert.Equal("727.00|109.05|836.05", Totales(f));

				// Deleting the first item also removes the promotional row it brought, leaving
				// only ACE-003: 520, tax 78, total 598.
				Eliminar(f, 0);
				Assert.Equal("ACE-003 B 520.00 0.00 520.00", Filas(f));
				Assert.Equal("520.00|78.00|598.00", Totales(f));
			}

			// With the window at 00:00-00:00 the same product scans as a plain sale and no dialog
			// opens.
			Promocion("00:00-00:00", "FIL-001", "BUJ-002");
			using (Pantallas p = new Pantallas())
			{
				frmFacturacionExpocentro f = Abrir(p);
				Leer(f, "FIL-001");
				Assert.Equal("FIL-001 B 150.00 0.00 150.00", Filas(f));
			}
		}

		[Fact]
		public void ReimprimirFacturaExpocentroMuestraLaFacturaEnCuatroOTresPulgadas()
		{
			Pantallas.Escalar("delete from facturasdetalle where numerofactura = 'EX-900'; delete from facturas where numerofactura = 'EX-900'; " +
				"insert into facturas (numerofactura, sucursal, nombrecliente, subtotal, impuesto, total) values ('EX-900', '01', 'CONSUMIDOR FINAL', 95, 14.25, 109.25); " +
				"insert into facturasdetalle (numerofactura, sucursal, codigoproducto, descripcion, cantidad, precioventa) values ('EX-900', '01', 'BUJ-002', " +
				"'BUJIA DE IRIDIO', 1, 95)");
			using (Pantallas p = new Pantallas())
			{
				frmReimprimirFacturaExpocentro f = p.Abrir<frmReimprimirFacturaExpocentro>("Facturación", "Reimprimir Factura Expocentro");
				Pantallas.Control<RadioButton>(f, "rd4plg").Checked = true;
				// The two size options are exclusive: choosing four inches clears three.
				Assert.False(Pantallas.Control<RadioButton>(f, "rd3plg").Checked);
				// The number is typed with blanks around it and must still be found.
				Leer(f, " EX-900 ", "txtnumerofactura");
				string sCuatro = ComisionesTest.Paginas(p.Principal.MdiChildren.OfType<Galnelin.Reportes.frmReporteador>().Last());
				Assert.Contains("FACTURA No. EX-900", sCuatro);
				Assert.Contains("BUJIA DE IRIDIO", sCuatro);
				Assert.Contains("109.25", sCuatro);

				Pantallas.Control<RadioButton>(f, "rd3plg").Checked = true;
				Leer(f, "EX-900", "txtnumerofactura");
				string sTres = ComisionesTest.Paginas(p.Principal.MdiChildren.OfType<Galnelin.Reportes.frmReporteador>().Last());
				Assert.Contains("FACTURA No.EX-900", sTres);
				// The three-inch print has no blank after "No." and its longest line is shorter
				// than the four-inch one's.
				Assert.True(sTres.Split('\n').Max(l => l.Length) < sCuatro.Split('\n').Max(l => l.Length));
			}
		}

		[Fact]
		public void CadaErrorDeLaVentaMuestraSuMensajeYNoFactura()
		{
			Promocion("00:00-00:00");
			Pantallas.Escalar("insert into productos (codigoproducto, descripcion) values ('SIN-INV', 'SIN INVENTARIO') on conflict do nothing");
			// The invoice count is taken first; the last assert requires no error below to have
			// created an invoice.
			object oFacturas = Pantallas.Escalar("select count(*) from facturas");
			using (Pantallas p = new Pantallas())
			{
				frmFacturacionExpocentro f = Abrir(p);
				// An empty scan shows its error on the bar-code box through the error provider,
				// not as a message.
				Leer(f, "");
				Assert.Equal("No se pudo leer el codigo, intente de nuevo.", Pantallas.Control<ErrorProvider>(f, "errorProvider1")
					.GetError(Pantallas.Control<UltraTextEditor>(f, "txtCodigoBarra")));
				// F9 with an empty grid is refused because the subtotal is zero.
				p.Responder(() => Tecla(f, Keys.F9));
				Assert.Contains("El Subtotal debe ser mayor a Cero", p.Mensajes.Last());

				Leer(f, "BUJ-002");
				// Answering No to the confirmation leaves the sale open; F8 then clears the grid.
				p.Responder(() => Tecla(f, Keys.F9), DialogResult.No);
				Assert.Contains("¿Esta seguro que desea facturar", p.Mensajes.Last());
				Tecla(f, Keys.F8);
				Assert.Equal("", Filas(f));

				// Cleared so that First below is the inventory message of this scan.
				p.Mensajes.Clear();
				p.Responder(() => Leer(f, "SIN-INV"));
				Assert.Contains("No se pudo recuperar el inventario.", p.Mensajes.First());
				// A product without inventory still gets a row, at price 0, and F9 then refuses a
				// zero total.
				Assert.Equal("SIN-INV B 0 0.00 0", Filas(f));
				p.Responder(() => Tecla(f, Keys.F9), DialogResult.Yes);
				Assert.Contains("No se puede facturar si el total de la factura es igual a 0", p.Mensajes.Last());
			}
			Assert.Equal(oFacturas, Pantallas.Escalar("select count(*) from facturas"));
		}
	}
}
