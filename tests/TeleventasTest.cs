/*
 * UI tests of the telesales billing screen, opened from the menu with or without a ticket. The
 * helpers seed tickets and sellers with single SQL calls, open the screen through nested EnDialogo
 * and Responder so that the input box, the loyalty searches and the message boxes it shows are
 * worked by timers while the test blocks, and drive the explorer bar, function keys and header
 * validation handlers. The tests then compare recorded box texts and the saved quote and invoice
 * rows read back with Pantallas.Escalar.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Galnelin.Core.InputBoxD;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	[Collection("Pantallas")]
	public class TeleventasTest
	{
		/// <summary>
		/// Runs the test on the main window; the boxes its screens show while closing are closed too.
		/// </summary>
		private static void Probar(Action<Pantallas> pPrueba)
		{
			// Created outside the try so finally always has a screen to close.
			Pantallas p = new Pantallas();
			try
			{
				pPrueba(p);
			}
			finally
			{
				// Dispose wraps closing the MDI children in Responder but closes the main window
				// outside it; this outer Responder also handles boxes from that close, and runs
				// when the test fails.
				p.Responder(p.Dispose);
			}
		}

		private static cEncabezadoFactura_Televendedores Encabezado(Form f)
		{
			// The header is read by reflection from the form field cEncabezadoFactura2.
			return Pantallas.Control<cEncabezadoFactura_Televendedores>(f, "cEncabezadoFactura2");
		}

		private static cOpcionesFactura_Televendedores Opciones(Form f)
		{
			return Pantallas.Control<cOpcionesFactura_Televendedores>(f, "cOpcionesFactura1");
		}

		/// <summary>
		/// Opens the telesales screen on the ticket typed in the box the menu entry asks.
		/// </summary>
		private static frmFacturacion_Nuevo_Televendedores AbrirTicket(Pantallas p, object pTicket)
		{
			frmFacturacion_Nuevo_Televendedores f = null;
			// The input box blocks inside the menu click, so the outer EnDialogo types the ticket
			// and accepts; it stops its timer at the first box found, so only one input box is
			// answered. ToString because the ticket id comes back from Escalar as an object.
			Pantallas.EnDialogo<frmInputBoxD>(() => p.Responder(() => f = p.Abrir<frmFacturacion_Nuevo_Televendedores>("Facturación", "Televentas por Ticket")),
				d => { d.txtValor.Text = pTicket.ToString(); ((Button)d.AcceptButton).PerformClick(); });
			return f;
		}

		/// <summary>
		/// Opens the telesales screen without a ticket; the loyalty workshop and member searches it opens first are closed.
		/// </summary>
		private static frmFacturacion_Nuevo_Televendedores AbrirSinTicket(Pantallas p)
		{
			frmFacturacion_Nuevo_Televendedores f = null;
			// The workshop search opens before the member search; each EnDialogo closes the one it
			// waits for, and f is set once the menu click returns.
			Pantallas.EnDialogo<SistemaLealtad.Formas.frmConsultaTaller>(() => Pantallas.EnDialogo<SistemaLealtad.Formas.frmConsultaMiembroTaller>(
				() => f = p.Abrir<frmFacturacion_Nuevo_Televendedores>("Facturación", "Televentas"), d => d.Close()), d => d.Close());
			return f;
		}

		/// <summary>
		/// The number of a new ticket of the seller for a customer without an account.
		/// </summary>
		private static object TicketSinCuenta(string psVendedor, string psNombre, string psCorreo, string psMovil)
		{
			// A CTE inserts the unregistered customer and feeds its id to the ticket insert for
			// branch 01. :p0 to :p3 bind to the arguments in order, since Escalar names them p0,
			// p1 and so on, and the scalar returned is the new ticketid.
			return Pantallas.Escalar("with c as (insert into televentas.cliente_no_registrado (nombre, correo, telefono_movil) values (:p0, :p1, :p2) returning " +
				"cliente_no_registrado_id) insert into televentas.ticket (sucursal, codigovendedor, cliente_no_registrado_id) select '01', :p3, " +
				"cliente_no_registrado_id from c returning ticketid", psNombre, psCorreo, psMovil, psVendedor);
		}

		/// <summary>
		/// Clicks the action of the explorer bar on the left.
		/// </summary>
		private static void Accion(Pantallas p, Form f, string psClave)
		{
			p.Responder(() => Pantallas.Elemento(f, psClave));
		}

		/// <summary>
		/// Opens the telesales screen without a ticket with the customer named, paid cash, and the telesales seller 01-07.
		/// </summary>
		private static frmFacturacion_Nuevo_Televendedores Abrir(Pantallas p, string psNombre)
		{
			// Seeded with es_vendedor_virtual true, so the seller check at the end of Abrir
			// accepts 01-07; 01-01 is refused, as SoloUnVendedorDeTeleventasVende shows.
			Pantallas.Escalar("insert into vendedores (codigovendedor, nombre, sucursal, fechaingreso, es_vendedor_virtual) values ('01-07', 'Tele Venta', '01', " +
				"now(), true) on conflict do nothing");
			frmFacturacion_Nuevo_Televendedores f = AbrirSinTicket(p);
			cEncabezadoFactura_Televendedores cEncabezado = Encabezado(f);
			cEncabezado.txtNombreCliente.Text = psNombre;
			// Validating is called directly; a customer search or card dialog is worked by
			// SinTarjeta and boxes by Responder.
			FacturacionNuevoTest.SinTarjeta(() => p.Responder(() => cEncabezado.txtNombreCliente_Validating(cEncabezado.txtNombreCliente, new CancelEventArgs())));
			// Set inside Responder so any box the change shows is closed.
			p.Responder(() => cEncabezado.cmbFormaPago.Value = 1);
			Opciones(f).txtCodigoVendedor.Text = "01-07";
			// The Validated handler, called directly, checks the seller code for this channel.
			p.Responder(() => Opciones(f).txtCodigoVendedor_Validated(Opciones(f).txtCodigoVendedor, EventArgs.Empty));
			return f;
		}

		/// <summary>
		/// Types a line into the invoice-line grid: the product, then its quantity.
		/// </summary>
		private static void Linea(Pantallas p, frmFacturacion_Nuevo_Televendedores f, string psProducto, int piCantidad)
		{
			FacturacionNuevoTest.Linea(p, f.cDetalleFactura1.grdDetalle, psProducto, piCantidad);
		}

		/// <summary>
		/// Quote F5 with the customer's mobile number; the dialogs that follow are closed.
		/// </summary>
		private static void Cotizar(Pantallas p, Form f, string psTelefono)
		{
			// The first handler gets the phone dialog, so its cast holds; the two dialogs after it
			// are closed.
			CambioDevolucionTest.Dialogos(p, () => Pantallas.Tecla(f, Keys.F5), d =>
			{
				((frmIngresarTelefono)d).txtTelefono.Text = psTelefono;
				d.AcceptButton.PerformClick();
			}, d => d.Close(), d => d.Close());
		}

		/// <summary>
		/// Recovers the quote of the number with the explorer's Recuperar Cotización; the dialogs that follow are closed.
		/// </summary>
		private static void Recuperar(Pantallas p, Form f, object pNumero)
		{
			CambioDevolucionTest.Dialogos(p, () => Accion(p, f, "recuperarcotizacion"), d =>
			{
				// In the document search: search by number, F4 runs the search, F9 takes the found
				// quote.
				Pantallas.Control<UltraCheckEditor>(d, "chkNumeroDoc").Checked = true;
				Pantallas.Control<UltraTextEditor>(d, "txtNumeroDoc").Text = pNumero.ToString();
				Pantallas.Tecla(d, Keys.F4);
				Pantallas.Tecla(d, Keys.F9);
			}, d => d.Close(), d => d.Close());
		}

		[Fact]
		public void CotizacionSinTicketSeGuardaConF5()
		{
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = Abrir(p, "Rosa Televenta");
				Linea(p, f, "BUJ-002", 3);
				Assert.Empty(p.Mensajes);
				// Typed with a dash; the saved quote keeps only the digits, 99112233.
				Cotizar(p, f, "9911-2233");
				object oNumero = Pantallas.Escalar("select numerocotizacion from cotizaciones where nombrecliente = 'Rosa Televenta'");
				Assert.Equal("Desea crear la cotizacion?|Se ha creado la Cotización No. " + oNumero + "\n¿Desea Imprimirla?", string.Join("|", p.Mensajes.Select(m => m.Split('|')[0])));
				// Worked number: 3 × 95.00 gives the subtotal 285.00.
				Assert.Equal("Rosa Televenta|99112233|285.00|BUJ-002 3.00", Pantallas.Escalar("select c.nombrecliente || '|' || c.celular || '|' || c.subtotal || '|' || " +
					"string_agg(d.codigoproducto || ' ' || d.cantidad, ',') from cotizaciones c join cotizacionesdetalle d using (numerocotizacion, sucursal) " +
					"where c.nombrecliente = 'Rosa Televenta' group by c.numerocotizacion, c.sucursal"));
				// Saving the quote clears the screen, name included.
				Assert.Equal("", Encabezado(f).txtNombreCliente.Text);
			});
		}

		[Fact]
		public void FacturaSinTicketSeGuardaConF9()
		{
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = Abrir(p, "Luis Televenta");
				Linea(p, f, "FIL-001", 2);
				Assert.Empty(p.Mensajes);
				CambioDevolucionTest.Dialogos(p, () => Pantallas.Tecla(f, Keys.F9), d => d.Close(), d => d.Close());
				object oNumero = Pantallas.Escalar("select numerofactura from facturas where nombrecliente = 'Luis Televenta'");
				Assert.Equal("¿Esta seguro que desea facturar los productos actuales?|Se ha creado la Factura No. " + oNumero,
					string.Join("|", p.Mensajes.Select(m => m.Split('|')[0])));
				// Subtotal 2 × 150.00 = 300.00; the total 345.00 adds 45.00, 15 % of it. The cash
				// customer code 99X-99 and the seller typed by Abrir are kept.
				Assert.Equal("99X-99|01-07|300.00|345.00|FIL-001 2.00", Pantallas.Escalar("select f.codigocliente || '|' || f.codigovendedor || '|' || f.subtotal || '|' || " +
					"f.total || '|' || string_agg(d.codigoproducto || ' ' || d.cantidad, ',') from facturas f join facturasdetalle d using (numerofactura, sucursal) " +
					"where f.numerofactura = :p0 group by f.numerofactura, f.sucursal", oNumero));
			});
		}

		[Fact]
		public void CotizacionRecuperadaSeFactura()
		{
			// CT901 is deleted and reseeded each run: 2 × 95 = 190 subtotal, 28.50 tax, 218.50
			// total.
			Pantallas.Escalar("delete from cotizacionesdetalle where numerocotizacion = 'CT901'; delete from cotizaciones where numerocotizacion = 'CT901'; " +
				"insert into cotizaciones (numerocotizacion, sucursal, codigocliente, nombrecliente, tipofactura, formapago, subtotal, impuesto, total, " +
				"codigovendedor) values ('CT901', '01', '99X-99', 'Marta Recupera', 1, 1, 190, 28.50, 218.50, '01-07'); insert into cotizacionesdetalle " +
				"(numerocotizacion, sucursal, codigoproducto, descripcion, cantidad, precioventa) values ('CT901', '01', 'BUJ-002', 'BUJIA', 2, 95)");
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = Abrir(p, "Otro Cliente");
				Recuperar(p, f, "CT901");
				// Recovering replaces the name typed by Abrir with the quote's.
				Assert.Equal("Marta Recupera", Encabezado(f).txtNombreCliente.Text);
				// The template add row is left out of the lines compared.
				Assert.Equal("BUJ-002 2", string.Join(",", f.cDetalleFactura1.grdDetalle.Rows.Cast<UltraGridRow>().Where(r => !r.IsAddRow).Select(r => r.Cells["codigoproducto"].Value + " " +
					r.Cells["cantidad"].Value)));
				Assert.Empty(p.Mensajes);
				CambioDevolucionTest.Dialogos(p, () => Pantallas.Tecla(f, Keys.F9), d => d.Close(), d => d.Close());
				Assert.Equal("Se ha creado la Factura No. " + Pantallas.Escalar("select numerofactura from facturas where numerocotizacion = 'CT901'"), p.Mensajes.Last().Split('|')[0]);
				// The invoice carries the quote's number and total, and the quote is marked
				// facturada.
				Assert.Equal("Marta Recupera|218.50|true", Pantallas.Escalar("select f.nombrecliente || '|' || f.total || '|' || c.facturada from facturas f " +
					"join cotizaciones c using (numerocotizacion, sucursal) where c.numerocotizacion = 'CT901'"));
			});
		}

		[Fact]
		public void CotizacionDelTicketSeModifica()
		{
			// Several statements in one call; the value kept is the ticketid of the final insert,
			// a ticket for credit account CR-2000.
			object oTicket = Pantallas.Escalar("delete from cotizacionesdetalle where numerocotizacion = 'CT902'; delete from cotizaciones where numerocotizacion = " +
				"'CT902'; insert into cotizaciones (numerocotizacion, sucursal, codigocliente, cuentacredito, nombrecliente, tipofactura, formapago, subtotal, total, " +
				"codigovendedor) values ('CT902', '01', '2000', 'CR-2000', 'TRANSPORTES RAPIDOS S.A.', 2, 2, 190, 218.50, '01-07'); insert into cotizacionesdetalle " +
				"(numerocotizacion, sucursal, codigoproducto, descripcion, cantidad, precioventa) values ('CT902', '01', 'BUJ-002', 'BUJIA', 2, 95); " +
				"insert into vendedores (codigovendedor, nombre, sucursal, fechaingreso, es_vendedor_virtual) values ('01-07', 'Tele Venta', '01', now(), true) " +
				"on conflict do nothing; insert into televentas.ticket (sucursal, codigovendedor, cliente_credito_codigo) values ('01', '01-07', 'CR-2000') returning ticketid");
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = AbrirTicket(p, oTicket);
				// Recovered without Recuperar's trailing dialogs; only the document search is
				// worked.
				Pantallas.EnDialogo<frmBuscarDocumento>(() => Accion(p, f, "recuperarcotizacion"), d =>
				{
					Pantallas.Control<UltraCheckEditor>(d, "chkNumeroDoc").Checked = true;
					Pantallas.Control<UltraTextEditor>(d, "txtNumeroDoc").Text = "CT902";
					Pantallas.Tecla(d, Keys.F4);
					Pantallas.Tecla(d, Keys.F9);
				});
				Assert.True(f.cmdModificar.Visible);
				UltraGridRow r = f.cDetalleFactura1.grdDetalle.Rows[0];
				// Quantity 5 × 95.00 gives the saved subtotal 475.00.
				p.Responder(() => { r.Cells["cantidad"].Activate(); r.Cells["cantidad"].Value = 5; });
				// No answers the print question; the success box after it is closed with
				// Respuesta's None.
				p.Responder(() => f.cmdModificar.PerformClick(), DialogResult.No);
				Assert.Equal("Se ha Modificado la cotizacion No. CT902, Desea imprimirla ahora?|Se Han Realizado Las Modificaciones con Exito",
					string.Join("|", p.Mensajes.Select(m => m.Split('|')[0])));
				Assert.Equal("CR-2000|475.00|BUJ-002 5.00", Pantallas.Escalar("select c.cuentacredito || '|' || c.subtotal || '|' || string_agg(d.codigoproducto || ' ' || " +
					"d.cantidad, ',') from cotizaciones c join cotizacionesdetalle d using (numerocotizacion, sucursal) where c.numerocotizacion = 'CT902' group by c.numerocotizacion, c.sucursal"));
				// Saving the change closes the screen.
				Assert.Empty(p.Principal.MdiChildren);
			});
		}

		private static void Refacturar(Pantallas p, Form f, string psNumero)
		{
			// The recuperar_factura item asks the invoice number in an input box.
			Pantallas.EnDialogo<Galnelin.Core.InputBoxD.frmInputBoxD>(() => Accion(p, f, "recuperar_factura"),
				d => { d.txtValor.Text = psNumero; ((Button)d.AcceptButton).PerformClick(); });
		}

		[Fact]
		public void FacturaPreAnuladaSeRefactura()
		{
			// Called with true here; SoloUnaFacturaPreAnuladaSeRefactura passes false and gets the
			// not-pre-annulled box instead.
			FacturacionNuevoCotizacionTest.Factura("T9301", true);
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = Abrir(p, "Ferreteria Televenta");
				Refacturar(p, f, "T9301");
				// The loaded invoice switches the screen's title to refacturation.
				Assert.Equal("REFACTURACION - FACTURACION DETALLE", Pantallas.Control<Control>(f, "lblTitulo").Text);
				CambioDevolucionTest.Dialogos(p, () => Pantallas.Tecla(f, Keys.F9), d => d.Close(), d => d.Close());
				object oNumero = Pantallas.Escalar("select numerofactura from facturas where nombrecliente = 'Ferreteria Televenta'");
				Assert.Equal("Se ha creado la Factura No. " + oNumero, p.Mensajes.Last().Split('|')[0]);
				// The new invoice must hold ACE-003 × 1 and FIL-001 × 2, sorted by code in the
				// query.
				Assert.Equal("ACE-003 1.00,FIL-001 2.00", Pantallas.Escalar("select string_agg(codigoproducto || ' ' || cantidad, ',' order by codigoproducto) " +
					"from facturasdetalle where numerofactura = :p0", oNumero));
			});
		}

		[Fact]
		public void SoloUnaFacturaPreAnuladaSeRefactura()
		{
			FacturacionNuevoCotizacionTest.Factura("T9302", false);
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = Abrir(p, "Otro Cliente");
				Refacturar(p, f, "T9302");
				// T9399 is never seeded, so it gives the wrong-number box; neither attempt loads a
				// line.
				Refacturar(p, f, "T9399");
				Assert.Equal(new[] { "Esta factura aun no ha sido pre anulada! Se requiere que la factura se pre-anule para poder efectuar la refactura!",
					"El numero de factura ingresado no es correcto!" }, p.Mensajes.Select(m => m.Split('|')[0]));
				Assert.Equal(0, f.cDetalleFactura1.grdDetalle.Rows.Count);
			});
		}

		[Fact]
		public void CotizadorRapidoCambiaLaCantidadDeUnaLinea()
		{
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = Abrir(p, "Rapido Cliente");
				Linea(p, f, "BUJ-002", 1);
				Linea(p, f, "FIL-001", 1);
				Pantallas.EnDialogo<Galnelin.Bodega.V2.Busqueda.CotizadorRapido.frmCotizadorRapidoProductos>(() => Accion(p, f, "cotizador_rapido"), d =>
				{
					// Row 1 is FIL-001, the second line typed; its quantity goes from 1 to 4
					// through the dialog's own edit.
					d.grdLineas.CurrentCell = d.grdLineas.Rows[1].Cells["cantidad"];
					d.grdLineas.BeginEdit(true);
					d.grdLineas.EditingControl.Text = "4";
					d.grdLineas.EndEdit();
					d.Controls.OfType<Button>().Single(b => b.Text == "Aceptar").PerformClick();
				});
				// Worked numbers: 1 × 95.00 and 4 × 150.00 = 600.00, so the subtotal is 95 + 600 =
				// 695.
				Assert.Equal("BUJ-002 1 95.00,FIL-001 4 600.00", string.Join(",", f.cDetalleFactura1.grdDetalle.Rows.Cast<UltraGridRow>().Select(r =>
					r.Cells["codigoproducto"].Value + " " + r.Cells["cantidad"].Value + " " + r.Cells["subtotal"].Value)));
				Assert.Equal(695m, f.cDetalleFactura1.SubTotal);
			});
		}

		[Fact]
		public void CotizacionSeImprimeDesdeElExplorador()
		{
			// CT903 holds one FIL-001 at 150, tax 22.50 and total 172.50, which the printed text
			// must show.
			Pantallas.Escalar("delete from cotizacionesdetalle where numerocotizacion = 'CT903'; delete from cotizaciones where numerocotizacion = 'CT903'; " +
				"insert into cotizaciones (numerocotizacion, sucursal, codigocliente, nombrecliente, tipofactura, formapago, subtotal, impuesto, total, " +
				"codigovendedor) values ('CT903', '01', '99X-99', 'Imprime Cliente', 1, 1, 150, 22.50, 172.50, '01-07'); insert into cotizacionesdetalle " +
				"(numerocotizacion, sucursal, codigoproducto, descripcion, cantidad, precioventa) values ('CT903', '01', 'FIL-001', 'FILTRO DE ACEITE', 1, 150)");
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = AbrirSinTicket(p);
				Pantallas.EnDialogo<frmEnviarCotizacion>(() => Accion(p, f, "imprimir"), d =>
				{
					d.txtNumeroCotizacion.Text = "CT903";
					d.cmdImprimir.PerformClick();
				});
				string sImpresion = FacturacionClasicaTest.Impresion("CT903");
				Assert.Contains("Imprime Cliente", sImpresion);
				// \s+ allows any spacing between the printed columns.
				Assert.Matches(@"FIL-001\s+FILTRO DE ACEITE\s+1\s+150.00\s+150.00", sImpresion);
				Assert.Matches(@"Total:\s+172.50", sImpresion);
				Assert.Empty(p.Mensajes);
			});
		}

		[Fact]
		public void ClienteCreditoSeEligePorSuNombre()
		{
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = AbrirSinTicket(p);
				cEncabezadoFactura_Televendedores cEncabezado = Encabezado(f);
				cEncabezado.txtNombreCliente.Text = "TRANSPORTES";
				FacturacionNuevoTest.SinTarjeta(() => p.Responder(() => cEncabezado.txtNombreCliente_Validating(cEncabezado.txtNombreCliente, new CancelEventArgs())));
				// Choosing the credit account by name sets payment type and form to 2, passes the
				// account to the detail grid and fills 30 days.
				Assert.Equal("CR-2000|TRANSPORTES RAPIDOS S.A.|2|2|CR-2000|30", cEncabezado.txtCuentaCredito.Text + "|" + cEncabezado.txtNombreCliente.Text + "|" +
					cEncabezado.cmbTipoPago.Value + "|" + cEncabezado.cmbFormaPago.Value + "|" + f.cDetalleFactura1.CuentaCredito + "|" + Opciones(f).txtDias.Value);
				Assert.Empty(p.Mensajes);
			});
		}

		[Fact]
		public void TrabajoSugeridoDeUnaOrdenPasaALasLineas()
		{
			// One statement creates an order for cone C-91 with a suggested FIL-001 × 3 at 150 and
			// returns the order id.
			object oOrden = Pantallas.Escalar("with o as (insert into taller.ordentrabajo (sucursal, cono, codigovendedor, nombrecliente_enfactura) values ('01', 'C-91', " +
				"'01-07', 'Taller Sugerido') returning ordentrabajoid) insert into taller.trabajosugerido (ordentrabajoid, codigoproducto, descripcion, " +
				"cantidadsugerida, precio) select ordentrabajoid, 'FIL-001', 'FILTRO DE ACEITE', 3, 150 from o returning ordentrabajoid");
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = Abrir(p, "Taller Sugerido");
				Pantallas.EnDialogo<frmBuscarVehiculoTrabajoSugerido>(() => Accion(p, f, "trabajosugerido"), d =>
				{
					DataGridView grdOrdenes = Pantallas.Control<DataGridView>(d, "grdOrdenes");
					// Selects the row of the new order; cell 0 only serves to set the current row.
					grdOrdenes.CurrentCell = grdOrdenes.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["ordentrabajoid"].Value.Equals(oOrden)).Cells[0];
					d.AcceptButton.PerformClick();
				});
				Assert.Equal("FIL-001 3 450.00", string.Join(",", f.cDetalleFactura1.grdDetalle.Rows.Cast<UltraGridRow>().Where(r => !r.IsAddRow).Select(r => r.Cells["codigoproducto"].Value + " " +
					r.Cells["cantidad"].Value + " " + r.Cells["subtotal"].Value)));
				// 3 × 150 = 450, and that line is the whole subtotal.
				Assert.Equal(450m, f.cDetalleFactura1.SubTotal);
				Assert.Empty(p.Mensajes);
			});
		}

		[Fact]
		public void SinLineasNiSeCotizaNiSeFactura()
		{
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = Abrir(p, "Sin Lineas");
				// Only the phone handler is passed, as the empty quote stops after it.
				CambioDevolucionTest.Dialogos(p, () => Pantallas.Tecla(f, Keys.F5), d =>
				{
					((frmIngresarTelefono)d).txtTelefono.Text = "99001122";
					d.AcceptButton.PerformClick();
				});
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));
				// F5 and F9 both stop at the zero subtotal.
				Assert.Equal(new[] { "El Subtotal debe ser mayor a Cero", "El Subtotal debe ser mayor a Cero" }, p.Mensajes.Select(m => m.Split('|')[0]));
				Assert.Equal(0L, Pantallas.Escalar("select count(*) from cotizaciones where nombrecliente = 'Sin Lineas'"));
			});
		}

		[Fact]
		public void SoloUnVendedorDeTeleventasVende()
		{
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = Abrir(p, "Otro Cliente");
				// 01-01 is not a telesales seller and is refused and cleared; 99-99 gets the
				// verification box instead.
				Opciones(f).txtCodigoVendedor.Text = "01-01";
				p.Responder(() => Opciones(f).txtCodigoVendedor_Validated(Opciones(f).txtCodigoVendedor, EventArgs.Empty));
				Assert.Equal("", Opciones(f).txtCodigoVendedor.Text);
				Opciones(f).txtCodigoVendedor.Text = "99-99";
				p.Responder(() => Opciones(f).txtCodigoVendedor_Validated(Opciones(f).txtCodigoVendedor, EventArgs.Empty));
				Assert.Equal(new[] { "Este vendedor NO esta configurado para vender por este canal 'ventas a domicilio'",
					"El código de vendedor ingresado, no ha podido ser verificado. Revise el mismo en busca de un posible Error." }, p.Mensajes.Select(m => m.Split('|')[0]));
			});
		}

		[Fact]
		public void CreditoPideOrdenDeCompraYElCortoPlazoLaSucursal()
		{
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = Abrir(p, "TRANSPORTES");
				Linea(p, f, "FIL-001", 1);
				// F9 on a credit sale without a purchase order only shows the box, so no dialog
				// handler is passed.
				CambioDevolucionTest.Dialogos(p, () => Pantallas.Tecla(f, Keys.F9));
				// A second screen opens while the first is still open; boxes from both go to the
				// same Mensajes.
				f = Abrir(p, "Corto Plazo");
				Linea(p, f, "FIL-001", 1);
				// Payment form 6 is the short-term credit the branch refuses at F9.
				p.Responder(() => Encabezado(f).cmbFormaPago.Value = 6);
				CambioDevolucionTest.Dialogos(p, () => Pantallas.Tecla(f, Keys.F9));
				Assert.Equal(new[] { "Esta compra es al credito, Favor ingrese el Numero de Orden de Compra!", "Esta sucursal no tiene habilitada la facturación por " +
					"Credito a Corto Plazo. Por favor cambie la forma de pago." }, p.Mensajes.Select(m => m.Split('|')[0]));
				// Neither sale is saved, under the account's full name or the typed one.
				Assert.Equal(0L, Pantallas.Escalar("select count(*) from facturas where nombrecliente in ('TRANSPORTES RAPIDOS S.A.', 'Corto Plazo')"));
			});
		}

		[Fact]
		public void NuevoAsignaElTallerYSuClienteExperto()
		{
			object oCliente = Miembro("TALLER SUR");
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = AbrirSinTicket(p);
				ElegirMiembro(p, f, oCliente);
				// The workshop's name fills the header, and the member becomes the expert customer
				// on the options and on the detail grid.
				Assert.Equal("TALLER SUR|" + oCliente + "|PEDRO EXPERTO|" + oCliente, Encabezado(f).txtNombreCliente.Text + "|" + Opciones(f).txtClienteExpertoID.Value + "|" +
					Opciones(f).txtNombreClienteExperto.Text + "|" + f.cDetalleFactura1.ClienteExperto);
				// The only box expected is the F8 confirmation answered Yes.
				Assert.Single(p.Mensajes);
			});
		}

		/// <summary>
		/// A new loyalty workshop with an expert member, who is also a mechanic; the member's id.
		/// </summary>
		private static object Miembro(string psTaller)
		{
			// A CTE inserts the workshop and a member of type 2 in it, returning the member's
			// clienteid.
			object oCliente = Pantallas.Escalar("with t as (insert into lealtad.talleres (nombre_taller) values (:p0) returning tallerid) insert into " +
				"lealtad.clientes (nombres, apellido1, tipo_cliente, tallerid) select 'PEDRO', 'EXPERTO', 2, tallerid from t returning clienteid", psTaller);
			// A mechanic is added under the member's id as text, with the lowest city code, so the
			// id also serves as a mechanic code.
			Pantallas.Escalar("insert into mecanicos (codigomecanico, nombre, fechaingreso, fechanacimiento, codigociudad) select :p0, 'PEDRO EXPERTO', now(), " +
				"'1980-01-01', min(codigociudad) from ciudades", oCliente.ToString());
			return oCliente;
		}

		/// <summary>
		/// New (F8, Yes), picking the member's workshop and then the member in the searches it opens; his summary is closed.
		/// </summary>
		private static void ElegirMiembro(Pantallas p, Form f, object pCliente)
		{
			// The member's workshop, used to pick its row in the workshop search.
			object oTaller = Pantallas.Escalar("select tallerid from lealtad.clientes where clienteid = :p0", pCliente);
			Action<SistemaLealtad.Formas.frmConsultaTaller> aElegir = d =>
			{
				UltraGrid grdDetalle = d.grdDetalle;
				// In the member search the first row is taken; in the workshop search, the row of
				// the member's workshop.
				grdDetalle.ActiveRow = grdDetalle.Rows.Cast<UltraGridRow>().First(r => d is SistemaLealtad.Formas.frmConsultaMiembroTaller || r.Cells["tallerid"].Value.Equals(oTaller));
				d.Controls.OfType<Button>().Single(b => b.Text == "Aceptar").PerformClick();
			};
			// The same action serves both searches, so the member search is a frmConsultaTaller
			// too; the outer EnDialogo stops at the workshop search, which appears first, leaving
			// the inner one for the member search. Yes answers the F8 confirmation.
			Pantallas.EnDialogo<SistemaLealtad.Formas.frmConsultaTaller>(() => Pantallas.EnDialogo<SistemaLealtad.Formas.frmConsultaMiembroTaller>(
				() => p.Responder(() => Pantallas.Tecla(f, Keys.F8), DialogResult.Yes), aElegir), aElegir);
			// The customer summary is still open after these calls return, so it is not modal and
			// is closed here.
			Application.OpenForms.OfType<frmResumenDatosClienteLealtad>().Single().Close();
		}

		[Fact]
		public void CotizacionDelMiembroDeUnTallerRecuperadaLoConserva()
		{
			object oCliente = Miembro("TALLER NORTE");
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = Abrir(p, "Otro Cliente");
				ElegirMiembro(p, f, oCliente);
				// Abrir typed the seller before New; it is typed and checked again here.
				Opciones(f).txtCodigoVendedor.Text = "01-07";
				p.Responder(() => Opciones(f).txtCodigoVendedor_Validated(Opciones(f).txtCodigoVendedor, EventArgs.Empty));
				Linea(p, f, "FIL-001", 1);
				Cotizar(p, f, "99112233");
				// The quote is found by the member saved as its expert customer.
				Recuperar(p, f, Pantallas.Escalar("select numerocotizacion from cotizaciones where cliente_experto_id = :p0", oCliente));
				Assert.Equal(oCliente + "|PEDRO EXPERTO", Opciones(f).txtClienteExpertoID.Value + "|" + Opciones(f).txtNombreClienteExperto.Text);
			});
		}

		[Fact]
		public void TarjetaExclusivaAsignadaDesdeElExplorador()
		{
			// The returned id is the customer the screen must show for card 8201.
			int iCliente = FacturacionNuevoFacturaTest.Exclusivo(8201, "ROSA");
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = Abrir(p, "Rosa Martinez");
				CambioDevolucionTest.Dialogos(p, () => Pantallas.Elemento(f, "asignar_cliente_exclusivo"), d =>
				{
					UltraTextEditor txtNumeroTarjeta = Pantallas.Control<UltraTextEditor>(d, "txtNumeroTarjeta");
					txtNumeroTarjeta.Text = "8201";
					// Return in the card field runs the lookup.
					Pantallas.Evento(txtNumeroTarjeta, "KeyDown", new KeyEventArgs(Keys.Return));
				}, d => d.Close());
				Assert.Equal(iCliente + "|" + iCliente, Encabezado(f).txtClienteExclusivo.Value + "|" + f.cDetalleFactura1.ClienteExclusivo);
				// Assigning the card leaves one frmBrowser_facturacion open as an MDI child.
				Assert.Single(p.Principal.MdiChildren.OfType<frmBrowser_facturacion>());
			});
		}

		[Fact]
		public void SinTicketNuevoYCerrar()
		{
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = AbrirSinTicket(p);
				Encabezado(f).txtNombreCliente.Text = "Pedro Perez";
				Pantallas.EnDialogo<SistemaLealtad.Formas.frmConsultaTaller>(() => Pantallas.EnDialogo<SistemaLealtad.Formas.frmConsultaMiembroTaller>(
					() => p.Responder(() => Pantallas.Tecla(f, Keys.F8), DialogResult.Yes), d => d.Close()), d => d.Close());
				Assert.Equal("", Encabezado(f).txtNombreCliente.Text);
				Assert.StartsWith("Esta seguro que desea borrar", p.Mensajes.Single());
				// Without a ticket the New button is shown; a ticket screen hides it.
				Assert.True(Pantallas.Control<UltraButton>(f, "cmdNuevo").Visible);
				p.Responder(() => Pantallas.Tecla(f, Keys.F12));
				Assert.Empty(p.Principal.MdiChildren);
			});
		}

		[Fact]
		public void CotizadorRapidoSinProductosSeAvisa()
		{
			// A ticket with seller 01-01 and no customer is enough to open the screen.
			object oTicket = Pantallas.Escalar("insert into televentas.ticket (sucursal, codigovendedor) values ('01', '01-01') returning ticketid");
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = AbrirTicket(p, oTicket);
				Accion(p, f, "cotizador_rapido");
				Assert.Equal("¡No hay productos que operar en el cotizador rapido. Agregue por lo menos 1 producto!", p.Mensajes.Single().Split('|')[0]);
			});
		}

		[Fact]
		public void LineaDelTicketTomaElPrecioDeDetalleYSeCotiza()
		{
			Pantallas.Escalar("insert into vendedores (codigovendedor, nombre, sucursal, fechaingreso, es_vendedor_virtual) values ('01-07', 'Tele Venta', '01', " +
				"now(), true) on conflict do nothing");
			object oTicket = TicketSinCuenta("01-07", "Juan Ticket", "", "99887766");
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = AbrirTicket(p, oTicket);
				Linea(p, f, "BUJ-002", 3);
				Assert.Equal(95m, Convert.ToDecimal(f.cDetalleFactura1.grdDetalle.Rows[0].Cells["precioventa"].Value));
				Cotizar(p, f, "99887766");
				// Worked number: 3 × 95.00 = 285.00, the subtotal saved with the detail price per
				// line.
				Assert.Equal("Juan Ticket|285.00|BUJ-002 3.00 95.00", Pantallas.Escalar("select c.nombrecliente || '|' || c.subtotal || '|' || string_agg(d.codigoproducto " +
					"|| ' ' || d.cantidad || ' ' || d.precioventa, ',') from cotizaciones c join cotizacionesdetalle d using (numerocotizacion, sucursal) " +
					"where c.nombrecliente = 'Juan Ticket' group by c.numerocotizacion, c.sucursal"));
			});
		}

		/// <summary>
		/// The documents of the ticket listed by the document search the action opens.
		/// </summary>
		private static string Buscar(Action pAccion, object pTicket)
		{
			string sDocumentos = null;
			Pantallas.EnDialogo<frmBuscarDocumento>(pAccion, d =>
			{
				Pantallas.Control<UltraCheckEditor>(d, "chkTicketiD").Checked = true;
				// Searches by ticket id; F4 runs it, and the doc column of each found row is
				// joined with commas.
				Pantallas.Control<UltraNumericEditor>(d, "txtTicketID").Value = pTicket;
				Pantallas.Tecla(d, Keys.F4);
				sDocumentos = string.Join(",", Pantallas.Control<UltraGrid>(d, "grdDetalle").Rows.Cast<UltraGridRow>().Select(r => r.Cells["doc"].Value));
				// Closed by hand, since nothing is picked.
				d.Close();
			});
			return sDocumentos;
		}

		[Fact]
		public void CotizacionYFacturaDelTicketSeHallanPorSuNumero()
		{
			FacturacionNuevoFacturaTest.Cuenta("2153", "TALLER TICKET", 0);
			object oTicket = Pantallas.Escalar("insert into vendedores (codigovendedor, nombre, sucursal, fechaingreso, es_vendedor_virtual) values ('01-07', 'Tele Venta', " +
				"'01', now(), true) on conflict do nothing; insert into televentas.ticket (sucursal, codigovendedor, cliente_credito_codigo) values ('01', '01-07', 'CR-2153') " +
				"returning ticketid");
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = AbrirTicket(p, oTicket);
				Linea(p, f, "BUJ-002", 1);
				Cotizar(p, f, "99112233");
				// A credit sale needs a purchase order before F9 will invoice it.
				Encabezado(f).txtOrdenCompra.Text = "OC-155";
				CambioDevolucionTest.Dialogos(p, () => Pantallas.Tecla(f, Keys.F9), d => d.Close(), d => d.Close());
				// Each search must list only the one document of its kind, so the joined string
				// equals that number.
				Assert.Equal(Pantallas.Escalar("select numerocotizacion from cotizaciones where cuentacredito = 'CR-2153'"), Buscar(() => Accion(p, f, "recuperarcotizacion"), oTicket));
				frmRepeticionFacturas r = p.Abrir<frmRepeticionFacturas>("Reportes", "Repetir Factura");
				// The repeat-invoice report opens its document search with F2.
				Assert.Equal(Pantallas.Escalar("select numerofactura from facturas where cuentacredito = 'CR-2153'"), Buscar(() => Pantallas.Tecla(r, Keys.F2), oTicket));
			});
		}

		[Fact]
		public void TicketDeClienteSinCuentaConSuRtn()
		{
			// The RTN record is replaced each run so the RTN dialog finds one known record.
			Pantallas.Escalar("delete from rtn_clientes where rtn = '08011990123456'; insert into rtn_clientes values ('08011990123456', 'ANA MARIA LOPEZ')");
			object oTicket = TicketSinCuenta("01-01", "Ana Maria Lopez", "ana@correo.hn", "99001122");
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = AbrirTicket(p, oTicket);
				Assert.Equal("Ana Maria Lopez", Encabezado(f).txtNombreCliente.Text);
				Assert.Equal("01-01", Opciones(f).txtCodigoVendedor.Text);
				// A ticket screen hides New.
				Assert.False(Pantallas.Control<UltraButton>(f, "cmdNuevo").Visible);
				Pantallas.EnDialogo<frmConsultaRtnCliente>(() => p.Responder(() => Opciones(f).cmdSeleccionarRtn.PerformClick()),
					d => ((Button)d.AcceptButton).PerformClick());
				Assert.Equal("08011990123456", Opciones(f).rtnCliente.Text);
				Assert.Equal("ANA MARIA LOPEZ", Encabezado(f).txtNombreCliente.Text);
				Assert.Empty(p.Mensajes);
			});
		}

		[Fact]
		public void TicketDeCuentaCreditoLaCargaYPermiteFacturar()
		{
			// Gives CR-2000 an RTN, then returns the id of a ticket for that account.
			object oTicket = Pantallas.Escalar("update clientescredito set rtn = '05019001234567' where cuentacredito = 'CR-2000'; insert into televentas.ticket " +
				"(sucursal, codigovendedor, cliente_credito_codigo) values ('01', '01-01', 'CR-2000') returning ticketid");
			Probar(p =>
			{
				frmFacturacion_Nuevo_Televendedores f = AbrirTicket(p, oTicket);
				Assert.Equal("CR-2000", Encabezado(f).txtCuentaCredito.Text);
				Assert.Equal("05019001234567", Opciones(f).rtnCliente.Text);
				Assert.True(Pantallas.Control<UltraButton>(f, "cmdFacturar").Enabled);
				Assert.Equal("Cliente Apto para Entregas a Domicilio", Pantallas.Control<UltraLabel>(f, "lblNotificacion").Text);
			});
		}

		[Fact]
		public void TicketQueNoExisteSeAvisa()
		{
			Probar(p =>
			{
				// The menu is clicked directly: p.Abrir ends with Last() on the MDI children,
				// which throws when no screen opens.
				Pantallas.EnDialogo<frmInputBoxD>(() => p.Responder(() => p.Principal.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(i => i.Text == "Facturación")
					.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Televentas por Ticket").PerformClick()),
					d => { d.txtValor.Text = "999999"; ((Button)d.AcceptButton).PerformClick(); });
				Assert.Equal("No existe el ticket 999999.", p.Mensajes.Single().Split('|')[0]);
				// The unknown ticket opens no screen.
				Assert.Empty(p.Principal.MdiChildren);
			});
		}
	}
}
