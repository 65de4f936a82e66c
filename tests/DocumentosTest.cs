/*
 * UI tests for the document screens: invoice maintenance, purchase order number, document
 * recovery, pending documents and unposting. Factura and CambioDevolucion seed the database by
 * deleting and reinserting rows under a fixed number. Each test then opens a form with p.Abrir,
 * sets control values, and fires Leave, Click or key handling by hand. Any action that can show a
 * message goes through p.Responder, which can also be given the DialogResult to answer with.
 * Results are checked against p.Mensajes, which gathers the session's messages in order and is
 * compared only on the part before the first '|', and against the database through
 * Pantallas.Escalar.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	/// <summary>
	/// The tests reuse fixed numbers such as T5001 and 5401, and each one deletes and reinserts
	/// those rows. Running them alongside other screen tests would let one test's seeding overwrite
	/// another test's rows.
	/// </summary>
	[Collection("Pantallas")]
	public class DocumentosTest
	{
		/// <summary>
		/// A fresh invoice of branch 01 with the columns given (names, then values).
		/// </summary>
		public static void Factura(string psNumero, string psColumnas = "", params object[] pValores)
		{
			// Both statements bind the same :p0, and the detail rows go first. A rerun therefore
			// starts with no header and no detail under this number.
			Pantallas.Escalar("delete from facturasdetalle where numerofactura = :p0; delete from facturas where numerofactura = :p0", psNumero);
			// Builds one extra placeholder per extra value, starting at :p1 because :p0 is the
			// number. With two values this gives ", :p1, :p2"; with none, Range(1, 0) is empty and
			// the result is "".
			string sValores = string.Concat(Enumerable.Range(1, pValores.Length).Select(i => ", :p" + i));
			// psColumnas must begin with a comma and name the columns in the same order as
			// pValores. The number is placed first so that it binds :p0. The fixed client code
			// C-10 and credit account CR-10 are the values that the recovery test reads back.
			Pantallas.Escalar("insert into facturas (numerofactura, sucursal, nombrecliente, codigocliente, cuentacredito, subtotal, total" + psColumnas +
				") values (:p0, '01', 'Ferretería Rojas', 'C-10', 'CR-10', 100, 115" + sValores + ")", new object[] { psNumero }.Concat(pValores).ToArray());
		}

		/// <summary>
		/// Seeds a change/return document with the same scheme as Factura, but only the number,
		/// branch and client name are fixed.
		/// </summary>
		public static void CambioDevolucion(string psNumero, string psColumnas = "", params object[] pValores)
		{
			Pantallas.Escalar("delete from cambiosdevolucionesdetalle where numerodocumento = :p0; delete from cambiosdevoluciones where numerodocumento = :p0", psNumero);
			string sValores = string.Concat(Enumerable.Range(1, pValores.Length).Select(i => ", :p" + i));
			Pantallas.Escalar("insert into cambiosdevoluciones (numerodocumento, sucursal, nombrecliente" + psColumnas + ") values (:p0, '01', 'Ferretería Rojas'" +
				sValores + ")", new object[] { psNumero }.Concat(pValores).ToArray());
		}

		[Fact]
		public void MantenimientoCorrigeLasMarcasContablesDeUnaFacturaYDeUnCambioDevolucion()
		{
			// The invoice and the change/return share the number T5001, so the radio choice alone
			// decides which table a lookup reads. The invoice carries partida 77 and the
			// change/return carries 78.
			Factura("T5001", ", numeropartida", 77);
			CambioDevolucion("T5001", ", procesadocontablemente, numeropartida", true, 78);
			using (Pantallas p = new Pantallas())
			{
				frmMantenimientoFacturas f = p.Abrir<frmMantenimientoFacturas>("Documentos", "Mantenimiento de Facturas");
				UltraOptionSet Opciones = Pantallas.Control<UltraOptionSet>(f, "Opciones");
				UltraTextEditor txtnumerofactura = Pantallas.Control<UltraTextEditor>(f, "txtnumerofactura");
				// Index 0 works on invoices and index 1 on change/returns, as the save messages
				// asserted below show.
				Opciones.CheckedIndex = 0;
				txtnumerofactura.Text = "T5001";
				// Setting Text does not load anything; the document loads only when the Leave
				// handler runs.
				Pantallas.Evento(txtnumerofactura, "Leave");
				Assert.Equal("Ferretería Rojas", Pantallas.Control<UltraTextEditor>(f, "txtnombrecliente").Text);
				Assert.Equal("77", Pantallas.Control<UltraTextEditor>(f, "txtNumeroPartida").Text);
				Pantallas.Control<UltraCheckEditor>(f, "chkprocesado").Checked = true;
				Pantallas.Control<UltraCheckEditor>(f, "chknc").Checked = true;
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdmodificar").PerformClick());
				// Marking the invoice processed and nc keeps its partida 77.
				Assert.Equal("true|true|77", Pantallas.Escalar("select procesadocontablemente || '|' || nc || '|' || numeropartida from facturas where numerofactura = 'T5001'"));

				Opciones.CheckedIndex = 1;
				txtnumerofactura.Text = "T5001";
				Pantallas.Evento(txtnumerofactura, "Leave");
				// The change/return was seeded as already processed, so the box comes back
				// checked.
				Assert.True(Pantallas.Control<UltraCheckEditor>(f, "chkprocesado").Checked);
				Pantallas.Control<UltraCheckEditor>(f, "chkprocesado").Checked = false;
				// Unchecking processed together with chkSet2Null nulls the partida. The query
				// below turns that null into an empty string with coalesce, giving "false|".
				Pantallas.Control<UltraCheckEditor>(f, "chkSet2Null").Checked = true;
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdmodificar").PerformClick());
				// Messages pile up over the whole session, so this list holds the invoice save
				// message first and then the change/return save message.
				Assert.Equal(new[] { "Factura Actualizada Correctamente", "Cambio Devolucion Actualizado Correctamente" }, p.Mensajes.Select(m => m.Split('|')[0]));
				Assert.Equal("false|", Pantallas.Escalar("select procesadocontablemente || '|' || coalesce(numeropartida::text, '') from cambiosdevoluciones where numerodocumento = 'T5001'"));
				txtnumerofactura.Text = "T5001";
				Pantallas.Evento(txtnumerofactura, "Leave");
				// Reloading the document shows that the nulled partida reaches the form as an
				// empty text.
				Assert.Equal("", Pantallas.Control<UltraTextEditor>(f, "txtNumeroPartida").Text);
			}
		}

		[Fact]
		public void MantenimientoDeUnaFacturaSinPartidaLaMarcaProcesada()
		{
			// No extra columns are given, so numeropartida is left null. Marking the invoice
			// processed still succeeds without a partida.
			Factura("T5002");
			using (Pantallas p = new Pantallas())
			{
				frmMantenimientoFacturas f = p.Abrir<frmMantenimientoFacturas>("Documentos", "Mantenimiento de Facturas");
				UltraTextEditor txtnumerofactura = Pantallas.Control<UltraTextEditor>(f, "txtnumerofactura");
				UltraCheckEditor chkprocesado = Pantallas.Control<UltraCheckEditor>(f, "chkprocesado");
				Pantallas.Control<UltraOptionSet>(f, "Opciones").CheckedIndex = 0;
				txtnumerofactura.Text = "T5002";
				Pantallas.Evento(txtnumerofactura, "Leave");
				Assert.Equal("Ferretería Rojas", Pantallas.Control<UltraTextEditor>(f, "txtnombrecliente").Text);
				chkprocesado.Checked = true;
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdmodificar").PerformClick());
				Assert.Equal("Factura Actualizada Correctamente", p.Mensajes.Single().Split('|')[0]);
				Assert.Equal("true|", Pantallas.Escalar("select procesadocontablemente || '|' || coalesce(numeropartida::text, '') from facturas where numerofactura = 'T5002'"));
				txtnumerofactura.Text = "T5002";
				Pantallas.Evento(txtnumerofactura, "Leave");
				Assert.True(chkprocesado.Checked);
				Assert.Equal("", Pantallas.Control<UltraTextEditor>(f, "txtNumeroPartida").Text);
			}
		}

		[Fact]
		public void MantenimientoDeUnNumeroQueNoExisteLoDice()
		{
			// Only the header is removed, which is enough for the lookup to miss.
			Pantallas.Escalar("delete from facturas where numerofactura = 'T5099'");
			using (Pantallas p = new Pantallas())
			{
				frmMantenimientoFacturas f = p.Abrir<frmMantenimientoFacturas>("Documentos", "Mantenimiento de Facturas");
				UltraTextEditor txtnumerofactura = Pantallas.Control<UltraTextEditor>(f, "txtnumerofactura");
				Pantallas.Control<UltraOptionSet>(f, "Opciones").CheckedIndex = 0;
				txtnumerofactura.Text = "T5099";
				// The Leave handler runs inside Responder because an unknown number raises a
				// message. The modify button then stays disabled.
				p.Responder(() => Pantallas.Evento(txtnumerofactura, "Leave"));
				Assert.Contains(" no existe", p.Mensajes.Single());
				Assert.False(Pantallas.Control<UltraButton>(f, "cmdmodificar").Enabled);
			}
		}

		[Fact]
		public void OrdenDeCompraCambiaElNumeroEnElCargoDeLaFactura()
		{
			Pantallas.Escalar("delete from movimientosclientes where numerodocumento in ('T5101', 'T5102')");
			// T5101 gets two rows, a charge of 500 and one of 0, both with OC-1. T5102 gets no
			// rows.
			Pantallas.Escalar("insert into movimientosclientes (sucursal, numerodocumento, tipodocumento, cuentacredito, cargo, numeroorden) " +
				"values ('01', 'T5101', 'FACT', 'CR-10', 500, 'OC-1'), ('01', 'T5101', 'FACT', 'CR-10', 0, 'OC-1')");
			using (Pantallas p = new Pantallas())
			{
				frmModificarNumeroOrdenCompra f = p.Abrir<frmModificarNumeroOrdenCompra>("Documentos", "Número de Orden de Compra");
				UltraTextEditor txtNumeroFactura = Pantallas.Control<UltraTextEditor>(f, "txtNumeroFactura");
				UltraTextEditor txtNumeroOrdenCompra = Pantallas.Control<UltraTextEditor>(f, "txtNumeroOrdenCompra");
				txtNumeroFactura.Text = "T5102";
				Pantallas.Evento(txtNumeroFactura, "Leave");
				// An invoice with no movement rows clears the number box, and saving afterwards
				// raises no message at all.
				Assert.Equal("", txtNumeroFactura.Text);
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdGuardar").PerformClick());
				Assert.Empty(p.Mensajes);

				txtNumeroFactura.Text = "T5101";
				Pantallas.Evento(txtNumeroFactura, "Leave");
				Assert.Equal("OC-1", txtNumeroOrdenCompra.Text);
				txtNumeroOrdenCompra.Text = "OC-2";
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdGuardar").PerformClick());
				Assert.Contains("Guardado Satisfactorio!!", p.Mensajes.Single());
				// string_agg ordered by charge descending gives "OC-2|OC-1". Only the 500 row took
				// the new number, while the zero-charge row kept OC-1.
				Assert.Equal("OC-2|OC-1", Pantallas.Escalar("select string_agg(numeroorden, '|' order by cargo desc) from movimientosclientes where numerodocumento = 'T5101'"));
			}
		}

		[Fact]
		public void OrdenDeCompraDeUnaFacturaDeCreditoFacturadaSeCambia()
		{
			FacturacionNuevoFacturaTest.Cuenta("2152", "TALLER ORDEN", 0);
			using (Pantallas p = new Pantallas())
			{
				// The invoice number comes from FacturacionNuevoFacturaTest.FacturarCredito, run
				// in this same session p, instead of being seeded by Factura.
				string sFactura = FacturacionNuevoFacturaTest.FacturarCredito(p, "TALLER ORDEN", "OC-151", "FIL-001", 1);
				frmModificarNumeroOrdenCompra f = p.Abrir<frmModificarNumeroOrdenCompra>("Documentos", "Número de Orden de Compra");
				UltraTextEditor txtNumeroFactura = Pantallas.Control<UltraTextEditor>(f, "txtNumeroFactura");
				UltraTextEditor txtNumeroOrdenCompra = Pantallas.Control<UltraTextEditor>(f, "txtNumeroOrdenCompra");
				txtNumeroFactura.Text = sFactura;
				Pantallas.Evento(txtNumeroFactura, "Leave");
				Assert.Equal("OC-151", txtNumeroOrdenCompra.Text);
				txtNumeroOrdenCompra.Text = "OC-152";
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdGuardar").PerformClick());
				Assert.Equal("OC-152", Pantallas.Escalar("select numeroorden from movimientosclientes where numerodocumento = :p0", sFactura));
			}
		}

		[Fact]
		public void RecuperacionEligeUnaFacturaOUnaCotizacionPorPalabras()
		{
			// The two invoices differ only in month. The text "Rojas 2026-03" below therefore
			// matches T5201 and leaves out T5202.
			Factura("T5201", ", fechaemision", new DateTime(2026, 3, 5));
			Factura("T5202", ", fechaemision", new DateTime(2026, 4, 5));
			Pantallas.Escalar("delete from cotizaciones where numerocotizacion = 'Q5201'");
			// The quotation has the same date and a client name that also contains "Rojas". Even
			// so, the invoice search does not list it.
			Pantallas.Escalar("insert into cotizaciones (numerocotizacion, sucursal, nombrecliente, fechaemision) values ('Q5201', '01', 'Taller Rojas', '2026-03-05')");
			using (Pantallas p = new Pantallas())
			{
				frmRecuperacionDocumento f = p.Abrir<frmRecuperacionDocumento>("Documentos", "Recuperación de Facturas");
				ListView lvCotizaciones = Pantallas.Control<ListView>(f, "lvCotizaciones");
				Pantallas.Control<UltraTextEditor>(f, "txtCadena").Text = "Rojas 2026-03";
				// F4 runs the search.
				Pantallas.Tecla(f, Keys.F4);
				Assert.Equal(new[] { "T5201" }, lvCotizaciones.Items.Cast<ListViewItem>().Select(i => i.Text));
				// Return takes the listed document and closes the form. The number, client code
				// and credit account are then read from the disposed form's properties.
				Pantallas.Tecla(f, Keys.Return);
				Assert.Equal("T5201|C-10|CR-10", f.NumeroSeleccionado + "|" + f.CodigoCliente + "|" + f.CuentaCredito);
				Assert.True(f.IsDisposed);

				// The same form class, opened from the quotation menu entry, lists only Q5201 for
				// "Rojas", even though every invoice seeded here also has a Rojas client.
				f = p.Abrir<frmRecuperacionDocumento>("Documentos", "Recuperación de Cotizaciones");
				Pantallas.Control<UltraTextEditor>(f, "txtCadena").Text = "Rojas";
				Pantallas.Tecla(f, Keys.F4);
				Assert.Equal(new[] { "Q5201" }, Pantallas.Control<ListView>(f, "lvCotizaciones").Items.Cast<ListViewItem>().Select(i => i.Text));
			}
		}

		[Fact]
		public void PendientesMarcaUnaFacturaYUnCambioDevolucionYLosLibera()
		{
			Factura("T5301");
			CambioDevolucion("C5301");
			using (Pantallas p = new Pantallas())
			{
				frmFacturasPendientes f = p.Abrir<frmFacturasPendientes>("Documentos", "Facturas Pendientes");
				UltraCombo cbxFacturasPendientes = Pantallas.Control<UltraCombo>(f, "cbxFacturasPendientes");
				Pantallas.Control<UltraTextEditor>(f, "teNumeroFactura").Text = "T5301";
				// Posting marks the typed invoice as pending.
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdPostear").PerformClick());
				Assert.Equal(true, Pantallas.Escalar("select facturapendiente from facturas where numerofactura = 'T5301'"));

				cbxFacturasPendientes.Value = "T5301";
				// The read-back confirms that the combo accepted T5301 as its value.
				Assert.Equal("T5301", cbxFacturasPendientes.Value);
				Pantallas.Control<UltraCalendarCombo>(f, "cmdFecha").Value = new DateTime(2026, 12, 20);
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdLiberar").PerformClick());
				// One message comes from posting and one from releasing.
				Assert.Equal(new[] { "Factura Actualizada", "Factura Actualizada" }, p.Mensajes.Select(m => m.Split('|')[0]));
				// Releasing clears the flag and stores the calendar date as the release date, seen
				// here in its text form.
				Assert.Equal("false|2026-12-20 00:00:00", Pantallas.Escalar("select facturapendiente || '|' || fechafacturaliberada from facturas where numerofactura = 'T5301'"));

				// Index 1 moves both buttons to change/returns, which use cdpendiente and
				// fechacdliberado. The calendar still holds 2026-12-20 from the invoice step.
				Pantallas.Control<UltraOptionSet>(f, "ultraOptionSet1").CheckedIndex = 1;
				Pantallas.Control<UltraTextEditor>(f, "teNumeroFactura").Text = "C5301";
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdPostear").PerformClick());
				cbxFacturasPendientes.Value = "C5301";
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdLiberar").PerformClick());
				// Skip(2) drops the two invoice messages from the first half of the test.
				Assert.Equal(new[] { "Cambio/Devolucion Actualizado", "Cambio/Devolucion Actualizado" }, p.Mensajes.Skip(2).Select(m => m.Split('|')[0]));
				Assert.Equal("false|2026-12-20 00:00:00", Pantallas.Escalar("select cdpendiente || '|' || fechacdliberado from cambiosdevoluciones where numerodocumento = 'C5301'"));
			}
		}

		[Fact]
		public void PendientesSinNumeroValidoOSinElegirLoDice()
		{
			// The invoice is already processed, and posting it is answered with the "not a valid
			// number" message.
			Factura("T5302", ", procesadocontablemente", true);
			using (Pantallas p = new Pantallas())
			{
				frmFacturasPendientes f = p.Abrir<frmFacturasPendientes>("Documentos", "Facturas Pendientes");
				Pantallas.Control<UltraTextEditor>(f, "teNumeroFactura").Text = "T5302";
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdPostear").PerformClick());
				// An empty combo makes Liberar ask for a choice instead of releasing anything.
				Pantallas.Control<UltraCombo>(f, "cbxFacturasPendientes").Value = null;
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdLiberar").PerformClick());
				Assert.Contains("Favor Ingrese un numero de factura valido", p.Mensajes[0]);
				Assert.Contains("Favor Seleccione una factura de la Lista", p.Mensajes[1]);
				// The flag is still false, so neither refused action changed the invoice.
				Assert.Equal(false, Pantallas.Escalar("select facturapendiente from facturas where numerofactura = 'T5302'"));
			}
		}

		[Fact]
		public void DescontabilizarBuscaLaPartidaDeUnaFacturaYLaDescontabiliza()
		{
			// The invoice and the change/return share partida 5401.
			Factura("T5401", ", procesadocontablemente, numeropartida", true, 5401);
			CambioDevolucion("C5401", ", procesadocontablemente, numeropartida", true, 5401);
			using (Pantallas p = new Pantallas())
			{
				frmDescontabilizarPartida f = p.Abrir<frmDescontabilizarPartida>("Documentos", "Descontabilizar Partida");
				// chknumero searches by document number, and raising Click on chkfactura picks
				// invoices.
				Pantallas.Control<RadioButton>(f, "chknumero").PerformClick();
				Pantallas.Evento(Pantallas.Control<CheckBox>(f, "chkfactura"), "Click");
				UltraTextEditor txtnumeropartida = Pantallas.Control<UltraTextEditor>(f, "txtnumeropartida");
				txtnumeropartida.Text = "T5401";
				p.Responder(() => Pantallas.Evento(txtnumeropartida, "Leave"));
				Assert.Contains("Esta factura pertenece a la Partida No.5401", p.Mensajes.Single());
				// Looking up the invoice finds its partida. The grid then lists both documents of
				// partida 5401, which makes two rows.
				Assert.Equal("Numero de Filas: 2", Pantallas.Control<UltraLabel>(f, "lblnumerofilas").Text);

				// The confirmation is answered Yes, and the unposting covers both tables.
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdDesconta").PerformClick(), DialogResult.Yes);
				Assert.Contains("Partida Actualizada Satisfactoriamente!!", p.Mensajes.Last());
				// Counts the rows in either table under partida 5401 that are still processed; 0
				// means that both were unposted.
				Assert.Equal(0L, Pantallas.Escalar("select count(*) from (select procesadocontablemente p from facturas where numeropartida = 5401 " +
					"union all select procesadocontablemente from cambiosdevoluciones where numeropartida = 5401) d where p"));
			}
		}

		[Fact]
		public void DescontabilizarSinDocumentoONumeroOSinConfirmarNoCambiaNada()
		{
			Factura("T5402", ", procesadocontablemente, numeropartida", true, 5402);
			Pantallas.Escalar("delete from cambiosdevoluciones where numerodocumento = 'C5499'");
			using (Pantallas p = new Pantallas())
			{
				frmDescontabilizarPartida f = p.Abrir<frmDescontabilizarPartida>("Documentos", "Descontabilizar Partida");
				UltraTextEditor txtnumeropartida = Pantallas.Control<UltraTextEditor>(f, "txtnumeropartida");
				Pantallas.Control<RadioButton>(f, "chknumero").PerformClick();
				// chkcambiodevolucion switches the lookup to change/returns, and C5499 was just
				// deleted.
				Pantallas.Evento(Pantallas.Control<CheckBox>(f, "chkcambiodevolucion"), "Click");
				txtnumeropartida.Text = "C5499";
				p.Responder(() => Pantallas.Evento(txtnumeropartida, "Leave"));
				// chknumeropartida searches by partida number. A non-numeric entry such as
				// "partida" is cleared on Leave.
				Pantallas.Control<RadioButton>(f, "chknumeropartida").PerformClick();
				txtnumeropartida.Text = "partida";
				Pantallas.Evento(txtnumeropartida, "Leave");
				Assert.Equal("", txtnumeropartida.Text);
				txtnumeropartida.Text = "5402";
				Pantallas.Evento(txtnumeropartida, "Leave");
				// Answering No cancels the unposting.
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdDesconta").PerformClick(), DialogResult.No);

				// In order, these are the missing-document message, the confirmation question and
				// the cancel notice. Looking up the partida adds no message of its own.
				Assert.Equal(new[] { "Numero de cambio Devolucion C5499 no existe!!!", "Desea Descontabilizar estas facturas?", "Operacion Cancelada por el Usuario!!" },
					p.Mensajes.Select(m => m.Split('|')[0]));
				Assert.Equal(true, Pantallas.Escalar("select procesadocontablemente from facturas where numerofactura = 'T5402'"));
			}
		}
	}
}
