/*
 * Drives the mechanic-commission screens end to end: each test seeds rows with Pantallas.Escalar,
 * opens a screen through the main menu with p.Abrir, fills controls and raises their key or click
 * events, and then checks both the database and the messages collected in p.Mensajes. Factura
 * builds the invoice fixture every test starts from, so its numbers (subtotal 300, total 345,
 * commission 20) recur in the asserts. Paginas reads back the text of a report viewer, which is
 * how the printed vouchers are checked. Every test uses its own invoice numbers and deletes that
 * number's rows first, so a rerun starts from the same state.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Viewer.Win;
using Galnelin.Reportes;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	[Collection("Pantallas")]
	public class ComisionesTest
	{
		/// <summary>
		/// An invoice of branch 01 with two lines (200 at 5% and 100 at 10% for the mechanic: 20 of commission), a
		/// mechanic, and the commission row when one is given.
		/// </summary>
		public static void Factura(string psNumero, int piTipo = 1, string psComision = null)
		{
			// The mechanic row is shared by all tests; "on conflict do nothing" lets every call
			// insert it again without failing.
			Pantallas.Escalar("insert into mecanicos (codigomecanico, nombre, fechaingreso, fechanacimiento, codigociudad, nombretaller) " +
				"values ('801', 'Pedro Mecánico', now(), '1985-01-01', '01', 'Taller Pedro') on conflict do nothing");
			// Clears any earlier run of the same invoice number, dependent tables first and
			// facturas last, so the inserts below don't collide.
			Pantallas.Escalar("delete from comisionmecanicos where numerofactura = :p0; delete from facturasdetalle where numerofactura = :p0; " +
				"delete from movimientosclientes where numerodocumentoref = :p0; delete from facturas where numerofactura = :p0", psNumero);
			// Line commission: 2 × 100 at 5% gives 10 and 1 × 100 at 10% gives 10, so 20 in all;
			// total 345 is subtotal 300 plus 15%.
			Pantallas.Escalar("insert into facturas (numerofactura, sucursal, tipofactura, codigocliente, cuentacredito, nombrecliente, subtotal, total) " +
				"values (:p0, '01', :p1, 'C01', 'CR01', 'Cliente Uno', 300, 345); insert into facturasdetalle (numerofactura, sucursal, codigoproducto, " +
				"descripcion, cantidad, precioventa, comisionmecanico) values (:p0, '01', 'P1', 'Filtro de aceite', 2, 100, 5), " +
				"(:p0, '01', 'P2', 'Bujía', 1, 100, 10)", psNumero, piTipo);
			// Without psComision the invoice has no commission row, which is the case Generar and
			// the "no commission" message need.
			if (psComision != null)
			{
				Pantallas.Escalar("insert into comisionmecanicos (numerofactura, codigomecanico, comision, sucursal) values (:p0, '801', :p1, '01')",
					psNumero, Convert.ToDecimal(psComision));
			}
		}

		/// <summary>
		/// Joins the text of every page of the named viewer's document; callers search it with
		/// Contains, so page breaks don't matter.
		/// </summary>
		public static string Paginas(Form pForm, string psVisor = "vReporte")
		{
			return string.Join("", Pantallas.Control<Viewer>(pForm, psVisor).Document.Pages.Select(pp => pp.Text));
		}

		[Fact]
		public void GenerarComisionCalculaLaDeLasLineasYMuestraElComprobante()
		{
			// 4001 has no commission row yet, so the value checked below can only come from the
			// lines.
			Factura("4001");
			using (Pantallas p = new Pantallas())
			{
				frmGenerarComision f = p.Abrir<frmGenerarComision>("Comisiones", "Generar o Modificar Comisión");
				Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroFactura").Text = "4001";
				UltraMaskedEdit txtCodigoMecanico = Pantallas.Control<UltraMaskedEdit>(f, "txtCodigoMecanico");
				// F2 on the mechanic code opens the code search dialog; searching the name "pedro"
				// and accepting must write back code 801.
				Pantallas.EnDialogo<V2.Busqueda.frmBusquedaCodigo>(() => Pantallas.Evento(txtCodigoMecanico, "KeyDown", new KeyEventArgs(Keys.F2)), d =>
				{
					Pantallas.Control<TextBox>(d, "txtNombre").Text = "pedro";
					((Button)d.AcceptButton).PerformClick();
				});
				Assert.Equal("801", txtCodigoMecanico.Text);
				Pantallas.Evento(txtCodigoMecanico, "KeyDown", new KeyEventArgs(Keys.Return));
				// Answers Yes to the print question, which makes the voucher open as a report
				// window inside the main form.
				p.Respuesta = DialogResult.Yes;
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdGenerar").PerformClick());

				// 20.00 is the sum traced in Factura; a new commission is stored unpaid.
				Assert.Equal("801|20.00|false", Pantallas.Escalar("select codigomecanico || '|' || comision || '|' || pagado from comisionmecanicos where numerofactura = '4001'"));
				Assert.Contains("Desea Imprimir el Comprobante Ahora?", p.Mensajes.Single());
				string sPaginas = Paginas(p.Principal.MdiChildren.OfType<frmReporteador>().Single());
				Assert.Contains("COMPROBANTE DE COMISIÓN DE MECÁNICO", sPaginas);
				Assert.Contains("Pedro Mecánico", sPaginas);
				Assert.Contains("20.00", sPaginas);
			}
		}

		[Fact]
		public void ModificarComisionLaReescribeSalvoVaciaSinComisionOPagada()
		{
			// 4002 carries a commission of 15 and 4003 none, and mechanic 802 exists so a change
			// of mechanic can be tried.
			Factura("4002", 1, "15");
			Factura("4003");
			Pantallas.Escalar("insert into mecanicos (codigomecanico, nombre, fechaingreso, fechanacimiento, codigociudad, nombretaller) " +
				"values ('802', 'Juan Mecánico', now(), '1985-01-01', '01', 'Taller Juan') on conflict do nothing");
			using (Pantallas p = new Pantallas())
			{
				frmGenerarComision f = p.Abrir<frmGenerarComision>("Comisiones", "Generar o Modificar Comisión");
				// Return and Generar with nothing typed give the first expected message, "No ha
				// Ingresado Datos".
				Pantallas.Evento(Pantallas.Control<UltraMaskedEdit>(f, "txtCodigoMecanico"), "KeyDown", new KeyEventArgs(Keys.Return));
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdGenerar").PerformClick());
				Pantallas.Control<RadioButton>(f, "rbxModificar").Checked = true;
				UltraMaskedEdit txtNumeroFactura2 = Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroFactura2");
				TextBox txtComision = Pantallas.Control<TextBox>(f, "txtComision");
				txtNumeroFactura2.Text = "4003";
				// 4003 has no commission row, which gives the second expected message.
				p.Responder(() => Pantallas.Evento(txtNumeroFactura2, "KeyDown", new KeyEventArgs(Keys.Return)));
				txtNumeroFactura2.Text = "4002";
				Pantallas.Evento(txtNumeroFactura2, "KeyDown", new KeyEventArgs(Keys.Return));
				Assert.Equal("801|15.00", Pantallas.Control<TextBox>(f, "txtCodMecanico").Text + "|" + txtComision.Text);
				// Changing 15 to 18 and saving must rewrite the stored value.
				txtComision.Text = "18";
				Pantallas.Evento(txtComision, "KeyDown", new KeyEventArgs(Keys.Return));
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdGenerar").PerformClick());
				Assert.Equal("18.00", Pantallas.Escalar("select comision::text from comisionmecanicos where numerofactura = '4002'"));

				// Once the row is marked paid, changing both mechanic and amount must leave 801
				// and 18.00 untouched.
				Pantallas.Escalar("update comisionmecanicos set pagado = true where numerofactura = '4002'");
				txtNumeroFactura2.Text = "4002";
				Pantallas.Evento(txtNumeroFactura2, "KeyDown", new KeyEventArgs(Keys.Return));
				Pantallas.Control<TextBox>(f, "txtCodMecanico").Text = "802";
				txtComision.Text = "30";
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdGenerar").PerformClick());
				Assert.Equal("801|18.00", Pantallas.Escalar("select codigomecanico || '|' || comision from comisionmecanicos where numerofactura = '4002'"));
				// Each message is split on '|' and the first piece longer than three characters is
				// compared, except the paid warning, which is matched by substring.
				Assert.Equal(new[] { "No ha Ingresado Datos", "Esta Factura No tiene Comisión", "Se ha Realizado la Modificación con Exito!", "ya fue pagada" },
					p.Mensajes.Select(m => m.Contains("ya fue pagada") ? "ya fue pagada" : m.Split('|').First(t => t.Length > 3)));
			}
		}

		[Fact]
		public void RegenerarComisionLaRecalculaDeLasLineasYAvisaSiNoHayFactura()
		{
			// The stored 5 differs from the 20 the lines give, so the 20.00 asserted below proves
			// the value was recalculated.
			Factura("4004", 1, "5");
			using (Pantallas p = new Pantallas())
			{
				frmregenerarcomision f = p.Abrir<frmregenerarcomision>("Comisiones", "Regenerar Comisión");
				UltraTextEditor txtNumero = Pantallas.Control<UltraTextEditor>(f, "ultraTextEditor1");
				txtNumero.Text = "4004";
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdNuevo").PerformClick());
				Assert.Equal("20.00", Pantallas.Escalar("select comision::text from comisionmecanicos where numerofactura = '4004'"));
				// 4999 has no invoice, so regeneration has to refuse it.
				txtNumero.Text = "4999";
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdNuevo").PerformClick());
				Assert.Contains("guardados", p.Mensajes[0]);
				Assert.Contains("No se Pudo Regenerar la Comision", p.Mensajes[1]);
			}
		}

		[Fact]
		public void AnularComisionMuestraElComprobanteYLaAnulaConAutorizacion()
		{
			Factura("4005", 1, "20");
			// Sets up an exchange/return document for 4005 whose commission row CD4005 holds -5,
			// for the second half of the test.
			Pantallas.Escalar("delete from comisionmecanicos where numerofactura = 'CD4005'; delete from cambiosdevoluciones where numerodocumento = '4005'; " +
				"insert into cambiosdevoluciones (numerodocumento, sucursal, numerodocumentoref) values ('4005', '01', '4005'); " +
				"insert into comisionmecanicos (numerofactura, codigomecanico, comision, sucursal) values ('CD4005', '801', -5, '01')");
			Factura("4009", 1, "20");
			using (Pantallas p = new Pantallas())
			{
				frmAnulacionComision f = p.Abrir<frmAnulacionComision>("Comisiones", "Anular Comisión");
				UltraMaskedEdit txtNumero = Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroFactura");
				// Return on the number shows the voucher in the vPreview viewer before anything is
				// annulled.
				txtNumero.Text = "4005";
				Pantallas.Evento(txtNumero, "KeyDown", new KeyEventArgs(Keys.Return));
				Assert.Contains("Pedro Mecánico", Paginas(f, "vPreview"));
				// The text changes to 4009 before Anular, yet the asserts expect 4005 annulled and
				// 4009 untouched: the annulment acts on the invoice loaded by Return.
				txtNumero.Text = "4009";
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdAnular").PerformClick());
				// An annulled row is expected with nula true, pagado false and a fecha in year
				// 1800.
				Assert.Equal("true|false|1800", Pantallas.Escalar("select nula || '|' || pagado || '|' || extract(year from fecha) from comisionmecanicos where numerofactura = '4005'"));
				Assert.Equal(false, Pantallas.Escalar("select nula from comisionmecanicos where numerofactura = '4009'"));
				txtNumero.Text = "4005";
				p.Responder(() => Pantallas.Evento(txtNumero, "KeyDown", new KeyEventArgs(Keys.Return)));
				Assert.Contains("Esta comision ya fue anulada!", p.Mensajes.Last());
				txtNumero.Text = "4998";
				p.Responder(() => Pantallas.Evento(txtNumero, "KeyDown", new KeyEventArgs(Keys.Return)));
				Assert.Contains("El número de factura no existe", p.Mensajes.Last());

				// With the exchange/return option the same number loads the CD4005 row, whose
				// -5.00 must show on the voucher.
				Pantallas.Control<RadioButton>(f, "rbxCambioDevolucion").Checked = true;
				txtNumero.Text = "4005";
				Pantallas.Evento(txtNumero, "KeyDown", new KeyEventArgs(Keys.Return));
				Assert.Contains("-5.00", Paginas(f, "vPreview"));
				// Removing authorization level 15 for user 0001 makes Anular refuse; the finally
				// puts it back so later tests keep that right even if this click throws.
				Pantallas.Escalar("delete from autorizaciones_sistema where username = '0001' and nivelautorizacion = 15");
				try
				{
					p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdAnular").PerformClick());
				}
				finally
				{
					Pantallas.Escalar("insert into autorizaciones_sistema (username, sucursal, nivelautorizacion) values ('0001', '01', 15)");
				}
				Assert.Contains("no tiene autorización para Anular Comisiones", p.Mensajes.Last());
				// The refusal leaves CD4005 not annulled.
				Assert.Equal(false, Pantallas.Escalar("select nula from comisionmecanicos where numerofactura = 'CD4005'"));
			}
		}

		[Fact]
		public void PagarComisionLaMarcaPagadaSiLaFacturaCreditoEstaSaldada()
		{
			// Type 2 with a customer account: a charge of 345 against a credit of 300 leaves 45
			// owed.
			Factura("4006", 2, "20");
			Pantallas.Escalar("insert into movimientosclientes (sucursal, numerodocumentoref, cuentacredito, cargo, credito) values ('01', '4006', 'CR01', 345, 300)");
			using (Pantallas p = new Pantallas())
			{
				frmPagarComisionMecanicos f = p.Abrir<frmPagarComisionMecanicos>("Comisiones", "Pagar Comisión de Mecánicos");
				UltraTextEditor txtNumero = Pantallas.Control<UltraTextEditor>(f, "txtNumeroFactura");
				// 4997 has no commission, which gives the first expected message.
				txtNumero.Text = "4997";
				p.Responder(() => Pantallas.Evento(txtNumero, "Validated"));
				txtNumero.Text = "4006";
				Pantallas.Evento(txtNumero, "Validated");
				Assert.Equal("801|Pedro Mecánico", Pantallas.Control<UltraTextEditor>(f, "txtCodigoMecanico").Text + "|" + Pantallas.Control<UltraTextEditor>(f, "txtNombreMecanico").Text);
				Pantallas.Control<UltraCheckEditor>(f, "chkPagado").Checked = true;
				UltraButton cmdGuardar = Pantallas.Control<UltraButton>(f, "cmdGuardar");
				// With 45 still owed, saving refuses and pagado stays false.
				p.Responder(() => cmdGuardar.PerformClick());
				Assert.Equal(false, Pantallas.Escalar("select pagado from comisionmecanicos where numerofactura = '4006'"));

				// A further credit of 45 brings credits to 345, equal to the charge, so the next
				// save marks the commission paid with today's date.
				Pantallas.Escalar("insert into movimientosclientes (sucursal, numerodocumentoref, cuentacredito, cargo, credito) values ('01', '4006', 'CR01', 0, 45)");
				p.Responder(() => cmdGuardar.PerformClick());
				Assert.Equal(true, Pantallas.Escalar("select pagado and fechapagado::date = current_date from comisionmecanicos where numerofactura = '4006'"));
				txtNumero.Text = "4006";
				// Loading the paid invoice again gives "Ya fue cancelado.".
				p.Responder(() => Pantallas.Evento(txtNumero, "Validated"));
				// Each message is reduced to the first of the four expected texts it contains, so
				// the order of all four is checked.
				Assert.Equal(new[] { "No se encuentra ninguna comision", "no se ha ternimado de pagar", "Se ha guardado la comision con exito.", "Ya fue cancelado." },
					p.Mensajes.Select(m => new[] { "No se encuentra ninguna comision", "no se ha ternimado de pagar", "Se ha guardado la comision con exito.", "Ya fue cancelado." }
						.First(m.Contains)));
				txtNumero.Text = "";
			}
		}

		[Fact]
		public void RepetirComprobanteMuestraElDeLaFacturaYLoImprimeEnUnArchivo()
		{
			Factura("4007", 1, "20");
			Factura("4010", 2, "20");
			// 4010 is a credit invoice with 0.40 still owed (345 − 344.60), and 4011 has a
			// customer movement but no invoice row.
			Pantallas.Escalar("insert into movimientosclientes (sucursal, numerodocumentoref, cuentacredito, cargo, credito) values ('01', '4010', 'CR01', 345, 344.60), " +
				"('01', '4011', 'CR01', 50, 0)");
			using (Pantallas p = new Pantallas())
			{
				frmRepeticionComprobantes f = p.Abrir<frmRepeticionComprobantes>("Comisiones", "Repetir Comprobante de Comisión");
				Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroFactura").Text = "4010";
				// F11 on the form repeats the voucher; for 4010 it must warn and open no report
				// window.
				p.Responder(() => Pantallas.Tecla(f, Keys.F11));
				Assert.Contains("La Factura Ingresada es al crédito y no ha sido cancelada", p.Mensajes.Single());
				Assert.Empty(p.Principal.MdiChildren.OfType<frmReporteador>());
				Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroFactura").Text = "4011";
				p.Responder(() => Pantallas.Tecla(f, Keys.F11));
				Assert.Contains("El número de factura no existe.", p.Mensajes.Last());
				Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroFactura").Text = "4007";
				Pantallas.Tecla(f, Keys.F11);
				frmReporteador fr = p.Principal.MdiChildren.OfType<frmReporteador>().Single();
				Assert.Contains("Documento:      4007", Paginas(fr));
				// Counts the files in the carpeta_impresiones folder before printing, so exactly
				// one new file can be expected after.
				string sCarpeta = System.Configuration.ConfigurationManager.AppSettings["carpeta_impresiones"];
				int iAntes = System.IO.Directory.Exists(sCarpeta) ? System.IO.Directory.GetFiles(sCarpeta).Length : 0;
				// The first toolbar item of the viewer prints; the newest file by write time is
				// taken as the one it wrote.
				Pantallas.Control<Viewer>(fr, "vReporte").Toolbar.Items[0].PerformClick();
				string sArchivo = System.IO.Directory.GetFiles(sCarpeta).OrderBy(a => System.IO.File.GetLastWriteTime(a)).Last();
				Assert.Equal(iAntes + 1, System.IO.Directory.GetFiles(sCarpeta).Length);
				Assert.Contains("COMPROBANTE DE COMISIÓN DE MECÁNICO", System.IO.File.ReadAllText(sArchivo));
			}
		}
	}
}
