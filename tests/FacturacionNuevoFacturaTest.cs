/*
 * Drives the new-invoice screen through its menu entries, keys, explorer items and dialogs, and
 * checks what it shows and the invoice rows it writes to the database. Every UI step runs inside
 * Dialogos, which polls for modal dialogs and answers each with the handler registered for its
 * exact type, while static helpers insert the customers, cards, issuers and accounts a test needs
 * through Pantallas.Escalar. A test calls Abrir first to open the screen with a customer and
 * salesperson, then adds lines with Linea, bills with F9 directly or through FacturarContado or
 * FacturarCredito, and ends with Cerrar. Tests that switch on branch or salesperson flags switch
 * them back off in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Galnelin.Core.Facturacion.Formas;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	/// <summary>
	/// Tests in one xUnit collection never run in parallel, which these need because they share the
	/// same open application forms and reuse the same accounts, cards and salesperson rows.
	/// </summary>
	[Collection("Pantallas")]
	public class FacturacionNuevoFacturaTest
	{
		/// <summary>
		/// Runs the action, working each modal dialog it opens with the handler given for its type, once; the
		/// loyalty-card dialog the screen opens by itself is closed with no card passed.
		/// </summary>
		private static void Dialogos(Action pAccion, params KeyValuePair<Type, Action<Form>>[] pManejadores)
		{
			// Each dialog instance is added here once it has been dispatched, so the Where clause
			// below lets it through on only one tick.
			HashSet<Form> hVistos = new HashSet<Form>();
			// A WinForms timer ticks on the UI thread's message loop. A modal dialog's own loop
			// keeps pumping those messages, so the tick still runs while pAccion is blocked inside
			// a dialog's ShowDialog.
			Timer tTimer = new Timer { Interval = 50 };
			tTimer.Tick += (sender, e) =>
			{
				// ToList evaluates the whole query, including every hVistos.Add, before any
				// handler runs, because a handler that closes a dialog changes
				// Application.OpenForms.
				foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal && hVistos.Add(d)).ToList())
				{
					// The match is on the exact runtime type, so a subclass of a registered form
					// gets no handler. With no match, FirstOrDefault returns a default pair whose
					// Value is null.
					KeyValuePair<Type, Action<Form>> kvManejador = pManejadores.FirstOrDefault(m => m.Key == d.GetType());
					// The timer is stopped while a handler runs, so a handler that pumps messages
					// cannot trigger a tick that dispatches dialogs on top of it. It restarts once
					// the handler returns.
					tTimer.Stop();
					if (kvManejador.Value != null)
					{
						kvManejador.Value(d);
					}
					else if (d is frmDeslizarTarjeta)
					{
						d.Close();
					}
					else
					{
						// An unmatched dialog of another type is taken out of the seen set, so
						// each later tick looks at it again while it stays open.
						hVistos.Remove(d);
					}
					tTimer.Start();
				}
			};
			// Polling starts before the action, because the dialogs only appear while the action
			// runs.
			tTimer.Start();
			try
			{
				pAccion();
			}
			finally
			{
				// Disposing in finally stops the polling even when the action throws, so no tick
				// outlives this call.
				tTimer.Dispose();
			}
		}

		/// <summary>
		/// Keys the handler by typeof(T) and casts the dialog back to T when it is called. This
		/// lets the typed lambdas in the tests share one array of Action&lt;Form&gt;.
		/// </summary>
		private static KeyValuePair<Type, Action<Form>> En<T>(Action<T> pAccion) where T : Form
		{
			return new KeyValuePair<Type, Action<Form>>(typeof(T), d => pAccion((T)d));
		}

		/// <summary>
		/// Opens the screen from the main menu's entry (retail unless named) and identifies the customer by name in the header.
		/// </summary>
		private static frmFacturacion_Nuevo Abrir(Pantallas p, string psNombre, int piFormaPago = 0, string psEntrada = "Facturación Detalle (Nueva)")
		{
			frmFacturacion_Nuevo f = null;
			// The screen opens the loyalty-card dialog by itself when it starts. Dialogos with no
			// handlers closes it through its default case.
			Dialogos(() => p.Responder(() => f = p.Abrir<frmFacturacion_Nuevo>("Facturación", psEntrada)));
			// The header control is found by its designer name, so renaming it on the form breaks
			// every test here.
			cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
			cEncabezado.txtNombreCliente.Text = psNombre;
			// Calls the name box's Validating handler directly, the same lookup that leaving the
			// box would start. When a credit-customer search dialog comes up for the name, its
			// first row is chosen, which makes credit customers billable by name.
			Dialogos(() => p.Responder(() => cEncabezado.txtNombreCliente_Validating(cEncabezado.txtNombreCliente,
				new System.ComponentModel.CancelEventArgs())), En<frmBuscarClientesCredito>(d => d.Seleccionar(0)));
			// Every invoice here is booked to salesperson 01-01. The commission, aval and CCP
			// credit checks further down all read this salesperson's rows.
			Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1").txtCodigoVendedor.Text = "01-01";
			// With the default of zero, the form of payment is left as the screen set it after the
			// customer lookup. Credit customers are opened this way.
			if (piFormaPago > 0)
			{
				cEncabezado.cmbFormaPago.Value = piFormaPago;
			}
			return f;
		}

		private static void Linea(Pantallas p, frmFacturacion_Nuevo f, string psCodigo, int piCantidad)
		{
			// Delegates to the line helper shared with FacturacionNuevoTest and passes this
			// screen's detail grid.
			FacturacionNuevoTest.Linea(p, f.cDetalleFactura1.grdDetalle, psCodigo, piCantidad);
		}

		/// <summary>
		/// Cash invoice of two lines: F9, Yes, Efectivo in the payment choice, F5 (cash side) in the counter
		/// confirmation and Yes.
		/// </summary>
		internal static string FacturarContado(Pantallas p, frmFacturacion_Nuevo f)
		{
			// The two Yes results belong to the F9 question and the final confirmation. The two
			// handlers choose Efectivo and the counter confirmation's F5 side.
			Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes, DialogResult.Yes),
				En<frmOpcionesPreviasFormaPagoFacturacion>(d => Pantallas.Control<Button>(d, "cmdEfectivo").PerformClick()),
				En<frmConfirmacionFacturaMostrador>(d => Pantallas.Tecla(d, Keys.F5)));
			// Takes the last creation message so an earlier invoice's message is ignored. The part
			// before the first '|' holds the text. When no such message exists, ?. makes the
			// result null, so the caller sees that nothing was billed.
			return p.Mensajes.LastOrDefault(m => m.StartsWith("Se ha creado la Factura No. "))?.Split('|')[0].Replace("Se ha creado la Factura No. ", "");
		}

		/// <summary>
		/// An extra-financing issuer with its plan of the branch.
		/// </summary>
		private static void Emisor(int piCodigo, string psNombre, int piMeses, decimal pdTasa)
		{
			// Both inserts skip conflicts, so a rerun keeps an issuer or plan that already exists.
			// The plan belongs to branch 01, the branch this suite bills from.
			Pantallas.Escalar("insert into emisores_extra_financiamiento values (:p0, :p1) on conflict do nothing; " +
				"insert into extrafinanciamiento_planes values ('01', :p1, :p2, :p3) on conflict do nothing", piCodigo, psNombre, piMeses, pdTasa);
		}

		/// <summary>
		/// Clicks the item of the screen's explorer bar.
		/// </summary>
		private static void Explorador(frmFacturacion_Nuevo f, string psClave)
		{
			Pantallas.Elemento(f, psClave);
		}

		/// <summary>
		/// An exclusive member of the loyalty club with his card.
		/// </summary>
		internal static int Exclusivo(int piTarjeta, string psNombre)
		{
			// The card is deleted first so it can be inserted again. Each call still creates a new
			// loyalty client, and the id returned by the insert links the card to that client.
			int iCliente = Convert.ToInt32(Pantallas.Escalar("delete from lealtad.tarjetas where numerotarjeta = :p0; " +
				"insert into lealtad.clientes (nombres, apellido1, tipo_cliente) values (:p1, 'MARTINEZ', 1) returning clienteid", piTarjeta, psNombre));
			Pantallas.Escalar("insert into lealtad.tarjetas values (:p0, :p1)", piTarjeta, iCliente);
			return iCliente;
		}

		/// <summary>
		/// Types the exclusive card in the card dialog the explorer's Cliente Exclusivo opens and closes the expert one that
		/// follows; the dialogs' titles.
		/// </summary>
		private static List<string> Tarjeta(Pantallas p, frmFacturacion_Nuevo f, int piTarjeta)
		{
			List<string> lTarjetas = new List<string>();
			// The explorer's exclusive-client item opens the card dialog, and a second card dialog
			// follows after the card is accepted.
			Dialogos(() => p.Responder(() => Explorador(f, "asignar_cliente_exclusivo")),
				En<frmDeslizarTarjeta>(d =>
				{
					lTarjetas.Add(d.Text);
					// The handler runs once per dialog instance. The second instance is only
					// recorded and closed, and its title is kept for the caller's check.
					if (lTarjetas.Count > 1)
					{
						d.Close();
						return;
					}
					UltraTextEditor txtNumeroTarjeta = Pantallas.Control<UltraTextEditor>(d, "txtNumeroTarjeta");
					txtNumeroTarjeta.Text = piTarjeta.ToString();
					// Return is sent as a KeyDown event on the text box, because the dialog reads
					// the card number from that key handler.
					Pantallas.Evento(txtNumeroTarjeta, "KeyDown", new KeyEventArgs(Keys.Return));
				}));
			return lTarjetas;
		}

		private static void Cerrar(Pantallas p, frmFacturacion_Nuevo f)
		{
			// F12 closes the screen. The assertion proves that no question or validation kept it
			// open.
			p.Responder(() => Pantallas.Tecla(f, Keys.F12));
			Assert.True(f.IsDisposed);
		}

		/// <summary>
		/// A credit account CR-code of a new customer, with its limit and no movements.
		/// </summary>
		internal static void Cuenta(string psCodigo, string psNombre, decimal pdLimite)
		{
			// The credit account is named 'CR-' plus the customer code, on city 01. Conflicting
			// inserts are skipped, so a limit is only set the first time. Deleting the movements
			// gives the account a zero balance on every run.
			Pantallas.Escalar("insert into clientes (codigocliente, primernombre, primerapellido) values (:p0, :p1, '') on conflict do nothing; insert into " +
				"clientescredito (cuentacredito, codigocliente, nombre, codigociudad, limitecredito) values ('CR-' || :p0, :p0, :p1, '01', :p2) on conflict do nothing; " +
				"delete from movimientosclientes where cuentacredito = 'CR-' || :p0", psCodigo, psNombre, pdLimite);
		}

		/// <summary>
		/// A credit invoice of the account named under the purchase order, of the lines given (code, quantity); its
		/// number, or null where it was not billed (the manager's authorization, if asked, is cancelled).
		/// </summary>
		internal static string FacturarCredito(Pantallas p, string psNombre, string psOrden, params object[] pLineas)
		{
			// Clears the collected messages first, so the creation message read at the end can
			// only come from this invoice.
			p.Mensajes.Clear();
			frmFacturacion_Nuevo f = Abrir(p, psNombre);
			Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").txtOrdenCompra.Text = psOrden;
			// pLineas alternates code and quantity. An odd count throws on the missing quantity,
			// and a non-int quantity fails the cast.
			for (int i = 0; i < pLineas.Length; i += 2)
			{
				Linea(p, f, (string)pLineas[i], (int)pLineas[i + 1]);
			}
			// When the balance check opens the authorization dialog, it is cancelled, so an
			// over-limit invoice is not billed and the method returns null.
			Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes),
				En<frmConsultaSaldosClientesCreditoParaAutorizacion>(d => Pantallas.Control<UltraButton>(d, "cmdCancelar").PerformClick()));
			Cerrar(p, f);
			return p.Mensajes.LastOrDefault(m => m.StartsWith("Se ha creado la Factura No. "))?.Split('|')[0].Replace("Se ha creado la Factura No. ", "");
		}

		[Fact]
		public void FacturaDeContadoDeDosLineasPorLaConfirmacionDelMostradorSinLaLineaBorrada()
		{
			using (Pantallas p = new Pantallas())
			{
				// FIL-001 costs 150.00 at this level: two units give 300.00, and with a 15% tax
				// the total is 345.00.
				frmFacturacion_Nuevo f = Abrir(p, "Juan Pérez", 1);
				Assert.Equal("FACTURACION DETALLE", Pantallas.Control<Control>(f, "lblTitulo").Text);
				Linea(p, f, "FIL-001", 2);
				Linea(p, f, "ACE-003", 1);
				// Deletes the second row (ACE-003). The following assertion checks that neither
				// the grid nor the subtotal and total still carry it.
				FacturacionNuevoTest.Borrar(p, f.cDetalleFactura1.grdDetalle, 1);
				Assert.Equal("FIL-001 300.00 345.00", string.Join(";", f.cDetalleFactura1.grdDetalle.Rows.Cast<UltraGridRow>().Where(r => !r.IsAddRow)
					.Select(r => r.Cells["codigoproducto"].Value)) + " " + f.cDetalleFactura1.SubTotal + " " + f.cDetalleFactura1.Total);
				Linea(p, f, "BUJ-002", 1);
				string sFactura = FacturarContado(p, f);

				// The first two messages are the F9 question and the confirmation's question, in
				// that order.
				Assert.Equal(new[] { "¿Esta seguro que desea facturar los productos actuales?", "Desea generar la factura?" },
					p.Mensajes.Take(2).Select(m => m.Split('|')[0]));
				// Subtotal 395.00 is 2 × 150.00 for FIL-001 plus 95.00 for BUJ-002, tax 59.25 is
				// 15% of it, and the total is 454.25. The deleted ACE-003 line is absent.
				Assert.Equal("1|1|99X-99|Juan Pérez|01-01|Detallista|395.00|59.25|454.25", Pantallas.Escalar("select tipofactura || '|' || formapago || '|' || " +
					"codigocliente || '|' || nombrecliente || '|' || codigovendedor || '|' || tipofacturacion || '|' || subtotal || '|' || impuesto || '|' || total " +
					"from facturas where numerofactura = :p0", sFactura));
				Assert.Equal("BUJ-002 1.00 95.00, FIL-001 2.00 150.00", Pantallas.Escalar("select string_agg(codigoproducto || ' ' || cantidad || ' ' || precioventa, ', ' " +
					"order by codigoproducto) from facturasdetalle where numerofactura = :p0", sFactura));
				Assert.Equal("01-01 7.11", Pantallas.Escalar("select codigovendedor || ' ' || comision from comisionvendedores where numerofactura = :p0", sFactura));
				// A completed invoice empties the detail grid, ready for the next sale.
				Assert.Equal(0, f.cDetalleFactura1.grdDetalle.Rows.Count);
				Cerrar(p, f);

				string sCarpeta = System.Configuration.ConfigurationManager.AppSettings["carpeta_impresiones"];
				System.IO.Directory.CreateDirectory(sCarpeta);
				// The folder's files are listed before the reprint. The new file is then the only
				// one missing from this snapshot, and Single fails when F11 writes none or more
				// than one.
				string[] sAntes = System.IO.Directory.GetFiles(sCarpeta);
				frmRepeticionFacturasD fRepeticion = p.Abrir<frmRepeticionFacturasD>("Reportes", "Repetir Factura (Impresión Directa)");
				Pantallas.Control<Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit>(fRepeticion, "txtNumeroFactura").Text = sFactura;
				Pantallas.Tecla(fRepeticion, Keys.F11);
				string sImpresion = System.IO.File.ReadAllText(System.IO.Directory.GetFiles(sCarpeta).Except(sAntes).Single());
				Assert.True(sImpresion.Contains("FACTURA DE CONTADO") && sImpresion.Contains("Juan Pérez") && sImpresion.Contains("BUJIA DE IRIDIO"), sImpresion);
			}
		}

		[Fact]
		public void FacturasDeFlotaYMayoristaAlPrecioDeSuNivelDesdeSusEntradas()
		{
			using (Pantallas p = new Pantallas())
			{
				// Each level is opened from its own menu entry and billed the same single line.
				foreach (string sTipo in new[] { "Flota", "Mayorista" })
				{
					frmFacturacion_Nuevo f = Abrir(p, "Cliente " + sTipo, 1, "Facturación " + sTipo + " (Nueva)");
					Linea(p, f, "FIL-001", 2);
					string sFactura = FacturarContado(p, f);
					// The price, total and commission come from the entry's level. Flota bills 2 ×
					// 140.00 = 280.00 with a total of 322.00, and Mayorista bills 2 × 130.00 =
					// 260.00 with a total of 299.00. Both totals are the subtotal plus 15%.
					Assert.Equal("FACTURACION " + sTipo.ToUpper() + "|" + sTipo + (sTipo == "Flota" ? " 140.00 322.00 3.78" : " 130.00 299.00 2.34"),
						Pantallas.Control<Control>(f, "lblTitulo").Text + "|" + Pantallas.Escalar("select f.tipofacturacion || ' ' || d.precioventa || ' ' || f.total || ' ' || " +
						"c.comision from facturas f join facturasdetalle d using (numerofactura, sucursal) join comisionvendedores c using (numerofactura) " +
						"where f.numerofactura = :p0", sFactura));
					Cerrar(p, f);
				}
			}
		}

		[Fact]
		public void FacturaConExtraFinanciamientoPorElLadoDeTarjetaDeLaConfirmacion()
		{
			// Issuer 71 gets a 12-month plan at rate 3.5. The payment dialog below picks the plan
			// by that rate, and the invoice stores the months.
			Emisor(71, "BANCO DEL NORTE", 12, 3.5m);
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Ana López", 1);
				Linea(p, f, "ACE-003", 1);
				UltraGridRow r = f.cDetalleFactura1.grdDetalle.Rows.TemplateAddRow;
				p.Responder(() => { r.Activate(); r.Cells["codigoproducto"].Activate(); });
				frmConfirmacionFacturaMostrador fConfirmacion = null;
				// Extra financing is chosen in the options dialog, then issuer and plan in the
				// payment dialog. In the confirmation, F8 takes the side whose button reads
				// "Factura Extra Financiamiento".
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes, DialogResult.Yes),
					En<frmOpcionesPreviasFormaPagoFacturacion>(d => Pantallas.Control<Button>(d, "cmdExtraFinanciamiento").PerformClick()),
					En<frmCambiarFormaPago>(d =>
					{
						Pantallas.Control<UltraCombo>(d, "cbxEmisorExtraF").Value = 71;
						Pantallas.Control<UltraCombo>(d, "cbxPlazos").Value = 3.5m;
						Pantallas.Control<UltraButton>(d, "cmdAceptar").PerformClick();
					}),
					En<frmConfirmacionFacturaMostrador>(d =>
					{
						fConfirmacion = d;
						Pantallas.Tecla(d, Keys.F8);
					}));

				// The extra-financing side of the confirmation carries one detail row, the single
				// ACE-003 line.
				Assert.Equal("Factura Extra Financiamiento [ F8 ]|1", Pantallas.Control<UltraButton>(fConfirmacion, "cmdFacturaNueva").Text + "|" +
					fConfirmacion.dsCotizacion2.cotizacionesdetalle.Rows.Count);
				string sFactura = p.Mensajes.Last().Split('|')[0].Replace("Se ha creado la Factura No. ", "");
				Assert.Equal("1|4|71|12|Ana López|598.00", Pantallas.Escalar("select tipofactura || '|' || formapago || '|' || codigoemisor_extrafinanciamiento || " +
					"'|' || meses_extrafinanciamiento || '|' || nombrecliente || '|' || total from facturas where numerofactura = :p0", sFactura));

				cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
				// After an invoice the header no longer holds the customer, so the customer is
				// identified again and the form of payment set back before the second sale.
				FacturacionNuevoTest.Nombre(p, cEncabezado, "Ana López");
				cEncabezado.cmbFormaPago.Value = 1;
				Linea(p, f, "ACE-003", 1);
				sFactura = FacturarContado(p, f);
				// The cash invoice that follows stores zero issuer and months, showing the
				// extra-financing choice does not carry over to the next invoice.
				Assert.Equal("1|0|0", Pantallas.Escalar("select formapago || '|' || codigoemisor_extrafinanciamiento || '|' || meses_extrafinanciamiento " +
					"from facturas where numerofactura = :p0", sFactura));
				Cerrar(p, f);
			}
		}

		[Fact]
		public void FacturaDeCreditoSobreElLimiteAutorizadaEnLaConsultaDeSaldos()
		{
			// CR-2081 has a limit of 100 and an open charge of 50, so one FIL-001 at 172.50 puts
			// it over the limit.
			Pantallas.Escalar("insert into clientes (codigocliente, primernombre, primerapellido) values ('2081', 'Ferreteria', 'El Pino') on conflict do nothing; " +
				"insert into clientescredito (cuentacredito, codigocliente, nombre, codigociudad, limitecredito, diasplazo) " +
				"values ('CR-2081', '2081', 'FERRETERIA EL PINO', '01', 100, 30) on conflict do nothing; " +
				"delete from movimientosclientes where cuentacredito = 'CR-2081'; insert into movimientosclientes (sucursal, numerodocumento, " +
				"numerodocumentoref, tipodocumento, cuentacredito, cargo, numeroorden, fecha, fechavencimiento) values ('01', 'T81', 'T81', 'FACT', 'CR-2081', 50, " +
				"'OC-80', now(), now() + interval '30 days')");
			Cuenta("2091", "TALLER SIN MOVIMIENTOS", 100);
			using (Pantallas p = new Pantallas())
			{
				// Account 2091 has no movements, yet 172.50 still exceeds its limit of 100.
				// Cancelling the authorization leaves no invoice and no creation message.
				Assert.Null(FacturarCredito(p, "TALLER SIN MOVIMIENTOS", "OC-91", "FIL-001", 1));
				Assert.Equal(0L, Pantallas.Escalar("select count(*) from facturas where cuentacredito = 'CR-2091'"));

				frmFacturacion_Nuevo f = Abrir(p, "FERRETERIA EL PINO");
				Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").txtOrdenCompra.Text = "OC-81";
				Linea(p, f, "FIL-001", 1);
				// Cancelling the balance query at F9 must not post a new FACT movement. The only
				// FACT movement left is the seeded T81.
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes),
					En<frmConsultaSaldosClientesCreditoParaAutorizacion>(d => Pantallas.Control<UltraButton>(d, "cmdCancelar").PerformClick()));
				Assert.Equal(0L, Pantallas.Escalar("select count(*) from movimientosclientes where cuentacredito = 'CR-2081' and tipodocumento = 'FACT' " +
					"and numerodocumento <> 'T81'"));
				string sSaldos = null;
				// The second F9 authorizes from the balance query. The grid's first row shows the
				// account and its limit as the screen loaded them.
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes),
					En<frmConsultaSaldosClientesCreditoParaAutorizacion>(d =>
					{
						UltraGridRow r = Pantallas.Control<UltraGrid>(d, "grdDetalle").Rows[0];
						sSaldos = r.Cells["cuentacredito"].Value + " " + r.Cells["limitecredito"].Value;
						Pantallas.Control<UltraButton>(d, "cmdAutorizar").PerformClick();
					}));

				Assert.Equal("CR-2081 100.00", sSaldos);
				string sFactura = p.Mensajes.Last().Split('|')[0].Replace("Se ha creado la Factura No. ", "");
				// The invoice is type 2 on account CR-2081 and carries purchase order OC-81. Its
				// FACT movement charges the full 172.50 against the same order.
				Assert.Equal("2|2081|CR-2081|OC-81|172.50|FACT 172.50 OC-81", Pantallas.Escalar("select f.tipofactura || '|' || f.codigocliente || '|' || " +
					"f.cuentacredito || '|' || f.ordencompra || '|' || f.total || '|' || m.tipodocumento || ' ' || m.cargo || ' ' || m.numeroorden " +
					"from facturas f join movimientosclientes m on m.numerodocumento = f.numerofactura where f.numerofactura = :p0", sFactura));
				Cerrar(p, f);
			}
		}

		[Fact]
		public void FacturaDeCreditoDeClienteConListaDePreciosEspecialSePreciaAlTipoDeLaPantalla()
		{
			Cuenta("2084", "TALLER LISTA ESPECIAL", 1000);
			// Gives customer 2084 a price list of its own. The assertion below expects the retail
			// prices anyway.
			Pantallas.Escalar("insert into tipo_precio (codigotipoprecio, descripcion, cliente) values (2, 'LISTA TALLER', '2084') on conflict do nothing");
			using (Pantallas p = new Pantallas())
			{
				string sFactura = FacturarCredito(p, "TALLER LISTA ESPECIAL", "OC-84", "FIL-001", 1, "BUJ-002", 1);

				// FIL-001 at 150.00 plus BUJ-002 at 95.00 makes 245.00, and 245.00 plus 15% is
				// 281.75. These are the same prices the retail screen uses in the first test.
				Assert.Equal("150.00|95.00|281.75", Pantallas.Escalar("select string_agg(d.precioventa::text, '|' order by d.precioventa desc) || '|' || " +
					"max(f.total) from facturas f join facturasdetalle d on d.numerofactura = f.numerofactura where f.numerofactura = :p0", sFactura));
			}
		}

		[Fact]
		public void TarjetaDeClienteExclusivoTecleadaMuestraSuResumenYLaFacturaLoLleva()
		{
			int iCliente = Exclusivo(8101, "PEDRO");
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Pedro Martínez", 1);
				List<string> lTarjetas = Tarjeta(p, f, 8101);

				// The text after the last '-' and its following character is compared. The first
				// dialog asks for an exclusive card and the second for an expert card.
				Assert.Equal(new[] { "Cliente Exclusivo.", "Cliente Experto." }, lTarjetas.Select(t => t.Substring(t.LastIndexOf('-') + 2)));
				// Accepting the card opens the loyalty summary as an MDI child of the main window.
				// Single asserts there is exactly one.
				frmResumenDatosClienteLealtad fResumen = p.Principal.MdiChildren.OfType<frmResumenDatosClienteLealtad>().Single();
				Assert.Equal("PEDRO MARTINEZ|Exclusivos Club", Pantallas.Control<Control>(fResumen, "lblNombreClienteTipoCliente").Text + "|" +
					Pantallas.Control<Control>(fResumen, "lblTipoCliente").Text);
				Assert.Equal(iCliente, Convert.ToInt32(Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").txtClienteExclusivo.Value));
				Linea(p, f, "BUJ-002", 2);
				string sFactura = FacturarContado(p, f);
				// The loyalty client id placed in the header is stored on the invoice.
				Assert.Equal(iCliente, Pantallas.Escalar("select cliente_exclusivo_id from facturas where numerofactura = :p0", sFactura));
				Cerrar(p, f);
			}
		}

		[Fact]
		public void F4MuestraLosDatosRealesF8EmpiezaDeNuevoYF12Cierra()
		{
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Luis Reyes", 1);
				Linea(p, f, "FIL-001", 1);
				string sDatos = null;
				// F4 is raised as a KeyDown on the detail grid, not on the form.
				Dialogos(() => p.Responder(() => Pantallas.Evento(f.cDetalleFactura1.grdDetalle, "KeyDown", new KeyEventArgs(Keys.F4))),
					En<frmDatosReales>(d =>
					{
						sDatos = string.Join(" ", new[] { "txtSubtotal", "txtDescuento", "txtImpuesto", "txtTotal" }.Select(c => Pantallas.Control<UltraCurrencyEditor>(d, c).Value));
						Pantallas.Control<UltraButton>(d, "cmdCerrar").PerformClick();
					}));
				// For one FIL-001: subtotal 150.00, no discount, tax 22.50 (15%), total 172.50.
				Assert.Equal("150.00 0.00 22.50 172.50", sDatos);

				// F8 asks whether to discard the current content. The Yes answer clears the grid,
				// the customer name and the total, as asserted below.
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F8), DialogResult.Yes));
				cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
				Assert.Equal("Esta seguro que desea borrar el contenido actual y crear una cotización/factura nueva?.", p.Mensajes.Last().Split('|')[0]);
				Assert.Equal("0||0.00", f.cDetalleFactura1.grdDetalle.Rows.Count + "|" + cEncabezado.txtNombreCliente.Text + "|" + f.cDetalleFactura1.Total);
				Cerrar(p, f);
			}
		}

		[Fact]
		public void CambiarTipoDeFacturaDelExploradorYCambiarNombreConF7()
		{
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Rosa Díaz", 1);
				cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
				Dialogos(() => p.Responder(() => Explorador(f, "cambiar_tipo_factura")),
					En<frmCambiarTipoFactura>(d =>
					{
						// The first Aceptar has nothing chosen yet and only produces the warning
						// checked below. The second applies form 3 and type 1 to the header.
						Pantallas.Control<UltraButton>(d, "cmdAceptar").PerformClick();
						d.cbxForma.Value = 3;
						Pantallas.Control<UltraComboEditor>(d, "cbxTipo").Value = 1;
						Pantallas.Control<UltraButton>(d, "cmdAceptar").PerformClick();
					}));
				Assert.Equal("Debe selecciona la nueva forma de pago y tipo de factura.", p.Mensajes.Single().Split('|')[0]);
				Assert.Equal("3|1", cEncabezado.FormaPago + "|" + cEncabezado.TipoPago);

				// Raises the header's Leave event before F7, the same step taken before F11 in the
				// extra-financing header test.
				Pantallas.Evento(cEncabezado, "Leave");
				// F7 first asks which name to change, then the name dialog writes the new name
				// back into the header's name box.
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F7)),
					En<frmOpcionSeleccionCambiarNombre>(d => Pantallas.Control<UltraButton>(d, "cmdCambiarNombreFactura").PerformClick()),
					En<frmCambioNombreCliente>(d =>
					{
						d.txtNombreCliente.Text = "Rosa María Díaz";
						Pantallas.Control<Button>(d, "cmdAceptar").PerformClick();
					}));
				Assert.Equal("Rosa María Díaz", cEncabezado.txtNombreCliente.Text);
				Cerrar(p, f);
			}
		}

		private static string[] Mensajes(Pantallas p)
		{
			// Keeps only the text before the first '|' of each message. Clearing afterwards means
			// each call returns only what arrived since the previous call.
			string[] sMensajes = p.Mensajes.Select(m => m.Split('|')[0]).ToArray();
			p.Mensajes.Clear();
			return sMensajes;
		}

		[Fact]
		public void FacturarDeContadoAvisaSinLineasSinVendedorConCCPYSobreElMontoSinIdentificacion()
		{
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Marco Paz", 1);
				cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
				// With no lines the subtotal is zero, which is the first check F9 makes.
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));
				Assert.Equal(new[] { "El subtotal debe ser mayor a Cero" }, Mensajes(p));

				// Twenty ACE-003 units push the sale over the 10,000.00 threshold checked further
				// down.
				Linea(p, f, "ACE-003", 20);
				// This branch starts with factura_ccp off, so form 5 is refused with the branch
				// message.
				cEncabezado.cmbFormaPago.Value = 5;
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));
				Assert.Equal(new[] { "Esta sucursal no tiene habilitada la facturación por Credito a Corto Plazo. Por favor cambie la forma de pago." }, Mensajes(p));

				cEncabezado.cmbFormaPago.Value = 1;
				Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1").txtCodigoVendedor.Text = "";
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));
				// An empty salesperson code makes F9 list the missing data.
				Assert.StartsWith("En este momento no puede Cotizar o Facturar hacen falta algunos datos importantes:", Mensajes(p).Single());

				Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1").txtCodigoVendedor.Text = "01-01";
				FacturarContado(p, f);
				Assert.Equal("Una factura de más de 10,000.00 necesita el nombre y la identificación del cliente.", Mensajes(p).Last());

				// Only the code is typed into the add row, so this FIL-001 line keeps a quantity
				// of zero and blocks billing before the amount check.
				FacturacionNuevoTest.Teclear(p, f.cDetalleFactura1.grdDetalle.Rows.TemplateAddRow.Cells["codigoproducto"], "FIL-001");
				Linea(p, f, "BUJ-002", 1);
				FacturarContado(p, f);
				Assert.Equal("En este momento no puede Cotizar o Facturar hacen falta algunos datos importantes:\nLa cantidad de un producto en el detalle de la factura " +
					"no puede estar en cero.\n", Mensajes(p).Last());
				UltraGridRow rCero = f.cDetalleFactura1.grdDetalle.Rows.Cast<UltraGridRow>().First(x => Convert.ToString(x.Cells["codigoproducto"].Value) == "FIL-001");
				// With the quantity at 1 the amount check is reached again. Without the customer's
				// identification nothing is billed under this name.
				FacturacionNuevoTest.Teclear(p, rCero.Cells["cantidad"], "1");
				FacturarContado(p, f);
				Assert.Equal("Una factura de más de 10,000.00 necesita el nombre y la identificación del cliente.", Mensajes(p).Last());
				Assert.Equal(0L, Pantallas.Escalar("select count(*) from facturas where nombrecliente = 'Marco Paz'"));
				Cerrar(p, f);
			}
		}

		[Fact]
		public void FacturaDeCreditoRechazaCuentaIncobrableSinOrdenSinDiasYLaQueAcumulaPuntosSobreSuLimite()
		{
			// CR-2082 is flagged uncollectible. CR-2083 has a limit of 100, already holds a 50
			// charge, and accumulates points.
			Pantallas.Escalar("insert into clientes (codigocliente, primernombre, primerapellido) values ('2082', 'Taller', 'La Ceiba'), ('2083', 'Repuestos', 'Sula') " +
				"on conflict do nothing; insert into clientescredito (cuentacredito, codigocliente, nombre, codigociudad, incobrable, limitecredito, acumula_puntos) " +
				"values ('CR-2082', '2082', 'TALLER LA CEIBA', '01', true, 0, false), ('CR-2083', '2083', 'REPUESTOS SULA', '01', false, 100, true) on conflict do nothing; " +
				"delete from movimientosclientes where cuentacredito = 'CR-2083'; insert into movimientosclientes (sucursal, numerodocumento, numerodocumentoref, " +
				"tipodocumento, cuentacredito, cargo, numeroorden, fecha, fechavencimiento) values ('01', 'T83', 'T83', 'FACT', 'CR-2083', 50, 'OC-1', now(), now() + interval '30 days')");
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "TALLER LA CEIBA");
				Linea(p, f, "FIL-001", 1);
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));
				Assert.StartsWith("Esta es una cuenta incobrable y como tiene saldos vencidos no se le puede facturar.", Mensajes(p).Single());
				Cerrar(p, f);

				f = Abrir(p, "REPUESTOS SULA");
				Linea(p, f, "FIL-001", 1);
				// The first F9 for CR-2083 has no purchase order. The next has a zero-day term,
				// and the third, with 30 days, reaches the limit check: 50 + 172.50 exceeds 100.
				// The three messages come back in that order.
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));
				Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").txtOrdenCompra.Text = "OC-83";
				cOpcionesFactura cOpciones = Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1");
				cOpciones.txtDias.Value = 0;
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));
				cOpciones.txtDias.Value = 30;
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));
				Assert.Equal(new[] { "Esta compra es al credito, Favor ingrese el Numero de Orden de Compra!",
					"Esta cuenta no tiene configurado los dias credito...Consulte departamento de credito.",
					"Este cliente tiene Saldos Vencidos o Excede el limite de credito, no tiene autorizado facturar, debe primero saldar sus cuentas. Avocar con departamento cobros." },
					Mensajes(p));
				Assert.Equal(0L, Pantallas.Escalar("select count(*) from facturas where cuentacredito in ('CR-2082', 'CR-2083')"));
				Cerrar(p, f);
			}
		}

		[Fact]
		public void ExtraFinanciamientoPideBancoYPlazoYCancelarLaConfirmacionNoFactura()
		{
			Emisor(72, "BANCO DEL SUR", 6, 2m);
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Elena Cruz", 1);
				Linea(p, f, "BUJ-002", 3);
				string[] sAvisos = null;
				// Inside one payment dialog, Aceptar is pressed with nothing chosen, then with
				// only the issuer. Each press adds one warning before issuer 72's 6-month plan
				// (rate 2) is accepted.
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes),
					En<frmOpcionesPreviasFormaPagoFacturacion>(d => Pantallas.Control<Button>(d, "cmdExtraFinanciamiento").PerformClick()),
					En<frmCambiarFormaPago>(d =>
					{
						UltraButton cmdAceptar = Pantallas.Control<UltraButton>(d, "cmdAceptar");
						p.Responder(() => cmdAceptar.PerformClick());
						Pantallas.Control<UltraCombo>(d, "cbxEmisorExtraF").Value = 72;
						p.Responder(() => cmdAceptar.PerformClick());
						// Skip(1) leaves out the first message collected, so only the two warnings
						// from this dialog are kept.
						sAvisos = Mensajes(p).Skip(1).ToArray();
						Pantallas.Control<UltraCombo>(d, "cbxPlazos").Value = 2m;
						cmdAceptar.PerformClick();
					}),
					En<frmConfirmacionFacturaMostrador>(d => Pantallas.Tecla(d, Keys.Escape)));

				Assert.Equal(new[] { "¡Debe seleccionar un Emisor!", "¡Debe seleccionar los plazos en Meses!" }, sAvisos);
				Assert.Empty(p.Mensajes);
				Assert.Equal(0L, Pantallas.Escalar("select count(*) from facturas where nombrecliente = 'Elena Cruz'"));
				Assert.Equal(1, f.cDetalleFactura1.grdDetalle.Rows.Count);

				// Closing the payment dialog without choosing anything still reaches the
				// confirmation. The invoice keeps the form of payment already in the header.
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes, DialogResult.Yes),
					En<frmOpcionesPreviasFormaPagoFacturacion>(d => Pantallas.Control<Button>(d, "cmdExtraFinanciamiento").PerformClick()),
					En<frmCambiarFormaPago>(d => d.Close()),
					En<frmConfirmacionFacturaMostrador>(d => Pantallas.Tecla(d, Keys.F8)));
				Assert.Equal("1|BUJ-002 3.00", Pantallas.Escalar("select f.formapago || '|' || d.codigoproducto || ' ' || d.cantidad from facturas f " +
					"join facturasdetalle d using (numerofactura, sucursal) where f.nombrecliente = 'Elena Cruz'"));
				Cerrar(p, f);
			}
		}

		[Fact]
		public void ComboElegidoConF3QuedaEnLasPromocionesAplicadasDeLaFactura()
		{
			Exclusivo(8102, "CARLA");
			// Deleting all loyalty promotions leaves only the combo created below.
			Pantallas.Escalar("delete from lealtad.promociones_productos; delete from lealtad.promociones");
			int iCombo = Convert.ToInt32(Pantallas.Escalar("insert into lealtad.combos (combo_nombre, precio_combo) values ('COMBO AFINADO', 260) returning combo_id"));
			// The combo's items total 4 × 40 + 1 × 100 = 260, its price_combo.
			Pantallas.Escalar("insert into lealtad.combo_items (combo_id, codigo_producto, cantidad_producto, precio) values (:p0, 'BUJ-002', 4, 40), " +
				"(:p0, 'FIL-001', 1, 100)", iCombo);
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Carla Martínez", 1);
				Tarjeta(p, f, 8102);
				UltraGrid grdDetalle = f.cDetalleFactura1.grdDetalle;
				UltraGridRow r = grdDetalle.Rows.TemplateAddRow;
				p.Responder(() => { r.Activate(); r.Cells["codigoproducto"].Activate(); });
				Dialogos(() => p.Responder(() => Pantallas.Evento(grdDetalle, "KeyDown", new KeyEventArgs(Keys.F3))),
					En<frmAdicionarCombos>(d =>
					{
						UltraGrid grCombos = Pantallas.Control<UltraGrid>(d, "grCombosActivos");
						int iFila = grCombos.Rows.Cast<UltraGridRow>().First(c => Convert.ToInt32(c.Cells["combo_id"].Value) == iCombo).Index;
						typeof(DataGridView).GetMethod("OnCellClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
							.Invoke(grCombos, new object[] { new DataGridViewCellEventArgs(grCombos.Columns["combo_id"].Index, iFila) });
						// Adds the chosen combo's items to the grid at the combo prices, as
						// asserted next.
						Pantallas.Control<Button>(d, "button2").PerformClick();
					}));
				Assert.Equal("BUJ-002 4 40, FIL-001 1 100", string.Join(", ", grdDetalle.Rows.Cast<UltraGridRow>().Select(l => l.Cells["codigoproducto"].Value + " " +
					l.Cells["cantidad"].Value + " " + Convert.ToDecimal(l.Cells["precioventa"].Value).ToString("0")).OrderBy(l => l)));

				string sFactura = FacturarContado(p, f);
				// The invoice records the combo id as an applied promotion of type 2, and the
				// lines keep the combo prices.
				Assert.Equal(iCombo + " 2|BUJ-002 4.00 40.00, FIL-001 1.00 100.00", Pantallas.Escalar("select (select promocion_id || ' ' || tipo_promocion " +
					"from facturas_promos_aplicadas where numerofactura = :p0) || '|' || string_agg(codigoproducto || ' ' || cantidad || ' ' || precioventa, ', ' " +
					"order by codigoproducto) from facturasdetalle where numerofactura = :p0", sFactura));
				Cerrar(p, f);
			}
		}

		[Fact]
		public void TarjetaDesconocidaODeOtroTipoNoAsignaCliente()
		{
			// Card 8103 belongs to a type 2 client, and card 8199 is deleted, so neither can
			// assign an exclusive client.
			int iExperto = Convert.ToInt32(Pantallas.Escalar("delete from lealtad.tarjetas where numerotarjeta = 8103; " +
				"insert into lealtad.clientes (nombres, apellido1, tipo_cliente) values ('TOMAS', 'REYES', 2) returning clienteid"));
			Pantallas.Escalar("insert into lealtad.tarjetas values (8103, :p0); delete from lealtad.tarjetas where numerotarjeta = 8199", iExperto);
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Tomás Reyes", 1);
				string sAvisos = null;
				Dialogos(() => p.Responder(() => Explorador(f, "asignar_cliente_exclusivo")),
					En<frmDeslizarTarjeta>(d =>
					{
						// Runs the full sequence on the first dialog only, and closes any later
						// card dialog.
						if (sAvisos != null)
						{
							d.Close();
							return;
						}
						UltraTextEditor txtNumeroTarjeta = Pantallas.Control<UltraTextEditor>(d, "txtNumeroTarjeta");
						Control lblError = Pantallas.Control<Control>(d, "lblError");
						// A 14-digit number comes first, then the unknown 8199. The loop waits up
						// to 40 × 25 ms = 1 second for the lookup error.
						txtNumeroTarjeta.Text = "12345678901234";
						Pantallas.Evento(txtNumeroTarjeta, "KeyDown", new KeyEventArgs(Keys.Return));
						txtNumeroTarjeta.Text = "8199";
						Pantallas.Evento(txtNumeroTarjeta, "KeyDown", new KeyEventArgs(Keys.Return));
						for (int i = 0; i < 40 && lblError.Text != "No pudo ser recuperado el cliente de la tarjeta."; i++)
						{
							System.Threading.Thread.Sleep(25);
						}
						sAvisos = lblError.Text;
						txtNumeroTarjeta.Text = "8103";
						Pantallas.Evento(txtNumeroTarjeta, "KeyDown", new KeyEventArgs(Keys.Return));
						// Card 8103 is found but of the wrong type. The error provider names the
						// client, and the dialog result stays None.
						sAvisos += "|" + Pantallas.Control<ErrorProvider>(d, "errorProvider1").GetError(txtNumeroTarjeta) + "|" + d.DialogResult;
						Pantallas.Evento(txtNumeroTarjeta, "KeyDown", new KeyEventArgs(Keys.Escape));
					}));

				Assert.Equal("No pudo ser recuperado el cliente de la tarjeta.|Debe pasar una tarjeta de cliente exclusivo.Cliente Encontrado: TOMAS REYES , " +
					"Tipo: Cliente Experto|None", sAvisos);
				// txtClienteExclusivo's value is not an int, so no loyalty client reached the
				// header.
				Assert.Null(Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").txtClienteExclusivo.Value as int?);
				Assert.Empty(p.Principal.MdiChildren.OfType<frmResumenDatosClienteLealtad>());
				Cerrar(p, f);
			}
		}

		[Fact]
		public void FacturaConTarjetaLlevaLosDescuentosDelLadoDeTarjeta()
		{
			Exclusivo(8104, "SARA");
			Pantallas.Escalar("delete from lealtad.promociones_productos; delete from lealtad.promociones");
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Sara Martínez", 1);
				Tarjeta(p, f, 8104);
				Linea(p, f, "FIL-001", 1);
				UltraGridRow r = f.cDetalleFactura1.grdDetalle.Rows[0];
				// A 15 discount is typed into the line's discount cell.
				p.Responder(() => { r.Cells["descuento"].Activate(); r.Cells["descuento"].Value = 15m; });
				string sLados = null;
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes, DialogResult.Yes),
					En<frmOpcionesPreviasFormaPagoFacturacion>(d => Pantallas.Control<Button>(d, "cmdTarjetaCredito").PerformClick()),
					En<frmConfirmacionFacturaMostrador>(d =>
					{
						// The first confirmation side keeps the 15 discount and the second shows
						// 0.000.
						sLados = d.dsCotizacion1.cotizacionesdetalle[0].descuento + " " + d.dsCotizacion2.cotizacionesdetalle[0].descuento;
						Pantallas.Tecla(d, Keys.F8);
					}));

				// F8 takes the second side, so the invoice stores no discount and a total of
				// 172.50, the undiscounted FIL-001.
				Assert.Equal("15 0.000", sLados);
				string sFactura = p.Mensajes.Last(m => m.StartsWith("Se ha creado la Factura No. ")).Split('|')[0].Replace("Se ha creado la Factura No. ", "");
				Assert.Equal("3|172.50|0.00", Pantallas.Escalar("select f.formapago || '|' || f.total || '|' || d.descuento from facturas f " +
					"join facturasdetalle d using (numerofactura, sucursal) where f.numerofactura = :p0", sFactura));
				Cerrar(p, f);
			}
		}

		[Fact]
		public void ExtraFinanciamientoElegidoConF11EnElEncabezadoNoSeVuelveAPedir()
		{
			Emisor(73, "BANCO DEL ESTE", 18, 4m);
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Iris Mejía", 1);
				cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
				Pantallas.Evento(cEncabezado, "Leave");
				int iDialogos = 0;
				// F11 opens the payment dialog from the header. Form 4 with issuer 73 and rate 4
				// sets 18 months in the header.
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F11)),
					En<frmCambiarFormaPago>(d =>
					{
						iDialogos++;
						d.cmbFormaPagoNueva.Value = 4;
						Pantallas.Control<UltraCombo>(d, "cbxEmisorExtraF").Value = 73;
						Pantallas.Control<UltraCombo>(d, "cbxPlazos").Value = 4m;
						Pantallas.Control<UltraButton>(d, "cmdAceptar").PerformClick();
					}));
				Assert.Equal("4|73|18", cEncabezado.FormaPago + "|" + cEncabezado.CodigoEmisorExtraF + "|" + cEncabezado.NumMeses);

				Linea(p, f, "BUJ-002", 1);
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes, DialogResult.Yes),
					En<frmOpcionesPreviasFormaPagoFacturacion>(d => Pantallas.Control<Button>(d, "cmdExtraFinanciamiento").PerformClick()),
					En<frmCambiarFormaPago>(d =>
					{
						iDialogos++;
						d.Close();
					}),
					En<frmConfirmacionFacturaMostrador>(d => Pantallas.Tecla(d, Keys.F8)));

				// When the options dialog is answered with extra financing again, the payment
				// dialog is not opened a second time. The counter therefore stays at the one F11
				// opening.
				Assert.Equal(1, iDialogos);
				string sFactura = p.Mensajes.Last(m => m.StartsWith("Se ha creado la Factura No. ")).Split('|')[0].Replace("Se ha creado la Factura No. ", "");
				Assert.Equal("4|73|18", Pantallas.Escalar("select formapago || '|' || codigoemisor_extrafinanciamiento || '|' || meses_extrafinanciamiento " +
					"from facturas where numerofactura = :p0", sFactura));
				Cerrar(p, f);
			}
		}

		[Fact]
		public void CreditoACortoPlazoPideVendedorAvalYTarjetaDeExperto()
		{
			// Enables CCP billing for branch 01. The finally block turns it off again even when an
			// assertion fails.
			Pantallas.Escalar("update sucursales set factura_ccp = true where numsucursal = '01'");
			try
			{
				using (Pantallas p = new Pantallas())
				{
					frmFacturacion_Nuevo f = Abrir(p, "Olga Ruiz", 5);
					Linea(p, f, "FIL-001", 1);
					// The first attempt runs before salesperson 01-01 is made an aval. Only the
					// second attempt's messages are checked.
					p.Responder(() => Pantallas.Tecla(f, Keys.F9));
					Cerrar(p, f);

					// Makes 01-01 an aval and links it to employee 0001. No expert card is
					// assigned, so billing still stops at F9.
					Pantallas.Escalar("update vendedores set es_aval = true where codigovendedor = '01-01'; " +
						"update planilla.empleados set codigovendedor = '01-01' where codigoempleado = '0001'");
					f = Abrir(p, "Olga Ruiz", 5);
					Linea(p, f, "FIL-001", 1);
					p.Responder(() => Pantallas.Tecla(f, Keys.F9));
					cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
					// The header keeps type 1 and form 5 after the refusal.
					Assert.Equal("1|5", cEncabezado.TipoPago + "|" + cEncabezado.FormaPago);
					Assert.Equal(new[] { "Usted no está habilitado como aval para otorgar creditos a corto plazo. Por favor comuníquelo a su jefe inmediato. ",
						"Es necesario que deslice la tarjeta de un cliente experto para poder facturar con Credito a Corto Plazo. " },
						Mensajes(p).Where(m => m.StartsWith("Usted") || m.StartsWith("Es necesario")));
					Cerrar(p, f);
				}
			}
			finally
			{
				Pantallas.Escalar("update sucursales set factura_ccp = false where numsucursal = '01'; update vendedores set es_aval = false where codigovendedor = '01-01'; " +
					"update planilla.empleados set codigovendedor = null where codigoempleado = '0001'");
			}
		}

		[Fact]
		public void VentaCCPBajaElCreditoDeSuAvalYUnaMayorQueLoQueLeQuedaSeRechaza()
		{
			// Gives aval 01-01 CCP credit of 500 and sets up J903's user and authorization level.
			// The returned id is an expert client with aplica_ccp, whose id is also used as a
			// mechanic code.
			int iExperto = Convert.ToInt32(Pantallas.Escalar("update sucursales set factura_ccp = true where numsucursal = '01'; " +
				"update vendedores set es_aval = true, monto_credito_ccp = 500 where codigovendedor = '01-01'; " +
				"update planilla.empleados set codigovendedor = '01-01' where codigoempleado = '0001'; " +
				"insert into usuarios_sistema (username, password, permisos) values ('J903', 'c3VwZXI=', '11100000') on conflict do nothing; " +
				"insert into autorizaciones_sistema (username, sucursal, nivelautorizacion) values ('J903', '01', 31) on conflict do nothing; " +
				"delete from lealtad.tarjetas where numerotarjeta = 8103; " +
				"insert into lealtad.clientes (nombres, apellido1, tipo_cliente, aplica_ccp) values ('TOMAS', 'REYES', 2, true) returning clienteid"));
			Pantallas.Escalar("insert into lealtad.tarjetas values (8103, :p0); insert into mecanicos (codigomecanico, nombre, fechaingreso, fechanacimiento, " +
				"codigociudad, comision) values (:p0::text, 'TOMAS REYES', now(), '1980-01-01', '01', 5)", iExperto);
			try
			{
				using (Pantallas p = new Pantallas())
				{
					// Each call opens a new screen, swipes expert card 8103, bills the given
					// FIL-001 quantity and closes the screen. It returns the invoice number, or
					// null when no creation message appeared.
					Func<int, string> Vender = piCantidad =>
					{
						p.Mensajes.Clear();
						frmFacturacion_Nuevo f = Abrir(p, "Tomas Reyes", 6);
						Dialogos(() => p.Responder(() => Explorador(f, "asignar_cliente_experto")), En<frmDeslizarTarjeta>(d =>
						{
							UltraTextEditor txtNumeroTarjeta = Pantallas.Control<UltraTextEditor>(d, "txtNumeroTarjeta");
							txtNumeroTarjeta.Text = "8103";
							Pantallas.Evento(txtNumeroTarjeta, "KeyDown", new KeyEventArgs(Keys.Return));
						}));
						Linea(p, f, "FIL-001", piCantidad);
						Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes, DialogResult.Yes),
							En<frmValidarNivelAutorizacion>(d =>
							{
								// The authorization dialog's first two TextBoxes, in Controls
								// order, receive the user and password.
								TextBox[] txt = d.Controls.OfType<TextBox>().ToArray();
								txt[0].Text = "J903";
								txt[1].Text = "super";
								d.txtVendedorAval.Text = "01-01";
								((Button)d.AcceptButton).PerformClick();
							}),
							En<frmOpcionesPreviasFormaPagoFacturacion>(d => Pantallas.Control<Button>(d, "cmdEfectivo").PerformClick()),
							En<frmConfirmacionFacturaMostrador>(d => Pantallas.Tecla(d, Keys.F5)));
						Cerrar(p, f);
						return p.Mensajes.LastOrDefault(m => m.StartsWith("Se ha creado la Factura No. "))?.Split('|')[0].Replace("Se ha creado la Factura No. ", "");
					};
					// One unit bills 172.50, leaving the aval 500 − 172.50 = 327.50 of CCP credit,
					// which the database function reports.
					string sFactura = Vender(1);
					Assert.Equal("true|01-01|J903|172.50|327.50", Pantallas.Escalar("select es_ccp || '|' || codigovendedor_aval || '|' || ccp_codigojefecomercial || '|' || " +
						"total || '|' || ft_proc_obtener_monto_credito_ccp_vendedor('01-01') from facturas where numerofactura = :p0", sFactura));
					// Two units come to 345.00, more than the 327.50 left, so the sale is refused
					// with the aval-credit message.
					Assert.Null(Vender(2));
					Assert.Contains(p.Mensajes, m => m.Contains("El aval no tiene el suficiente crédito"));
				}
			}
			finally
			{
				// Restores the branch, aval and employee settings so other tests start with CCP
				// off.
				Pantallas.Escalar("update sucursales set factura_ccp = false where numsucursal = '01'; " +
					"update vendedores set es_aval = false, monto_credito_ccp = 0 where codigovendedor = '01-01'; " +
					"update planilla.empleados set codigovendedor = null where codigoempleado = '0001'");
			}
		}
	}
}
