/*
 * Drives the new billing screen and checks quotes saved with F5, quotes recovered from the
 * explorer, call-center quotes offered through loyalty cards or credit accounts, and the reissue
 * of pre-voided invoices. It also covers the quick quoter, suggested work from a work order,
 * printing and mailing quotes, and the messages for missing data. Most tests seed rows with
 * Cotizacion or Factura, which delete any earlier copy first so reruns start the same. They then
 * call EnPantalla, which opens the screen through Abrir with a customer name, payment form 1 and
 * seller 01-01, runs the steps, and closes it. Dialogs are worked through the EnDialogo and
 * Dialogos helpers, one handler per dialog.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	[Collection("Pantallas")]
	public class FacturacionNuevoCotizacionTest
	{
		/// <summary>
		/// Opens the new billing screen from the menu with the cash customer named (none, null) and the seller 01-01;
		/// pbLineas, with two BUJ-002 and a FIL-001 in its lines.
		/// </summary>
		private static frmFacturacion_Nuevo Abrir(Pantallas p, string psNombre, bool pbLineas = false)
		{
			frmFacturacion_Nuevo f = null;
			// The opening runs inside FacturacionNuevoTest.SinTarjeta, as every call here that can
			// open the screen's card prompt does.
			FacturacionNuevoTest.SinTarjeta(() => p.Responder(() => f = p.Abrir<frmFacturacion_Nuevo>("Facturación", "Facturación Detalle (Nueva)")));
			// A null name returns the screen bare, for tests that fill the header themselves.
			if (psNombre == null)
			{
				return f;
			}
			cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
			FacturacionNuevoTest.Nombre(p, cEncabezado, psNombre);
			p.Responder(() => cEncabezado.cmbFormaPago.Value = 1);
			cOpcionesFactura cOpciones = Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1");
			cOpciones.txtCodigoVendedor.Text = "01-01";
			// Setting Text alone raises no Validated event, so the handler is called directly to
			// have the seller checked.
			p.Responder(() => cOpciones.txtCodigoVendedor_Validated(cOpciones.txtCodigoVendedor, EventArgs.Empty));
			if (pbLineas)
			{
				// Two BUJ-002 at 95 and one FIL-001 at 150, a subtotal of 340.
				Linea(p, f, "BUJ-002", 2);
				Linea(p, f, "FIL-001", 1);
			}
			return f;
		}

		/// <summary>
		/// Opens the screen as Abrir does, works it with the steps and closes it with F12.
		/// </summary>
		private static void EnPantalla(string psNombre, Action<Pantallas, frmFacturacion_Nuevo> pPasos, bool pbLineas = false)
		{
			using (Pantallas p = new Pantallas())
			{
				pPasos(p, Abrir(p, psNombre, pbLineas));
				// Closing with F12 happens inside the using block, after the steps, so each test
				// leaves no screen open for the next one.
				FacturacionNuevoTest.Cerrar(p);
			}
		}

		/// <summary>
		/// Types a line into the invoice-line grid: the product, then its quantity.
		/// </summary>
		private static void Linea(Pantallas p, frmFacturacion_Nuevo f, string psProducto, int piCantidad)
		{
			FacturacionNuevoTest.Linea(p, f.cDetalleFactura1.grdDetalle, psProducto, piCantidad);
		}

		/// <summary>
		/// F5 with the customer's mobile number, answering Yes to each question and closing the preview.
		/// </summary>
		private static void Cotizar(Pantallas p, frmFacturacion_Nuevo f)
		{
			// The first handler types the mobile number into the phone dialog and accepts it; the
			// second closes the print preview.
			CambioDevolucionTest.Dialogos(p, () => Pantallas.Tecla(f, Keys.F5), d =>
			{
				((frmIngresarTelefono)d).txtTelefono.Text = "9988-7766";
				d.AcceptButton.PerformClick();
			}, d => d.Close());
		}

		/// <summary>
		/// A cash quote for "Cliente" and its number with three ACE-003 (in no promotion) and the call center's note.
		/// </summary>
		private static void Cotizacion(string psNumero)
		{
			// Three ACE-003 at 520 make 1560, plus 234 of tax (15%), for a total of 1794. The
			// customer name is Cliente followed by the number, so each test can find its own quote
			// by name.
			Pantallas.Escalar("delete from cotizacionesdetalle where numerocotizacion = :p0; delete from cotizaciones where numerocotizacion = :p0; " +
				"insert into cotizaciones (numerocotizacion, sucursal, codigocliente, nombrecliente, tipofactura, formapago, subtotal, impuesto, total, " +
				"codigovendedor, call_center, nota_adicional) values (:p0, '01', '99X-99', 'Cliente ' || :p0, 1, 1, 1560, 234, 1794, '01-01', true, " +
				"'Entregar por la tarde'); insert into cotizacionesdetalle (numerocotizacion, sucursal, codigoproducto, descripcion, cantidad, precioventa) " +
				"values (:p0, '01', 'ACE-003', 'ACEITE 20W50 GALON', 3, 520)", psNumero);
		}

		/// <summary>
		/// Recovers the quote through the explorer's document search, by its number.
		/// </summary>
		private static void Recuperar(Pantallas p, frmFacturacion_Nuevo f, string psNumero)
		{
			// The explorer item is worked inside SinTarjeta and Responder. The search dialog is
			// filtered by number, searched with F4 and accepted with F9.
			Pantallas.EnDialogo<frmBuscarDocumento>(() => FacturacionNuevoTest.SinTarjeta(() => p.Responder(() => Opcion(f, "recuperarcotizacion"))), d =>
			{
				Pantallas.Control<UltraCheckEditor>(d, "chkNumeroDoc").Checked = true;
				Pantallas.Control<UltraTextEditor>(d, "txtNumeroDoc").Text = psNumero;
				Pantallas.Tecla(d, Keys.F4);
				Pantallas.Tecla(d, Keys.F9);
			});
		}

		private static void Opcion(frmFacturacion_Nuevo f, string psItem)
		{
			Pantallas.Elemento(f, psItem);
		}

		[Fact]
		public void CotizacionConDosLineasSeGuardaConF5()
		{
			EnPantalla("Ana Cotiza", (p, f) =>
			{
				Assert.Empty(p.Mensajes);
				Cotizar(p, f);
				object oNumero = Pantallas.Escalar("select numerocotizacion from cotizaciones where nombrecliente = 'Ana Cotiza'");
				// Only the part before the first '|' of each message is compared. The phone is
				// expected to be stored without its dash.
				Assert.Equal("Desea crear la cotizacion?|Se ha creado la Cotización No. " + oNumero + "\n¿Desea Imprimirla?", string.Join("|", p.Mensajes.Select(m => m.Split('|')[0])));
				Assert.Contains("BUJIA DE IRIDIO", FacturacionClasicaTest.Impresion("Cotizacion No " + oNumero));
				Assert.Equal("Ana Cotiza|99887766|340.00|BUJ-002 2.00 95.00,FIL-001 1.00 150.00", Pantallas.Escalar("select c.nombrecliente || '|' || " +
					"c.celular || '|' || c.subtotal || '|' || string_agg(d.codigoproducto || ' ' || d.cantidad || ' ' || d.precioventa, ',' order by d.codigoproducto) " +
					"from cotizaciones c join cotizacionesdetalle d using (numerocotizacion, sucursal) where c.nombrecliente = 'Ana Cotiza' group by c.numerocotizacion, c.sucursal"));
			}, true);
		}

		[Fact]
		public void CotizacionRecuperadaMuestraSusLineasYLaNotaYSeGuardaDeNuevo()
		{
			Cotizacion("CT801");
			// A televentas ticket is linked to the quote so the test can check that saving again
			// carries it over.
			object oTicket = Pantallas.Escalar("insert into televentas.ticket (sucursal, codigovendedor) values ('01', '01-01') returning ticketid");
			Pantallas.Escalar("update cotizaciones set ticketid = :p0 where numerocotizacion = 'CT801'", oTicket);
			EnPantalla("Luis Call", (p, f) =>
			{
				Recuperar(p, f, "CT801");
				// The call-center note opens as a form of its own; it is found among the
				// application's open forms and closed before the lines are checked.
				frmNotaAdicionalCallCenter fNota = Application.OpenForms.OfType<frmNotaAdicionalCallCenter>().Single();
				Assert.Equal("Entregar por la tarde", Pantallas.Control<Control>(fNota, "lblMensaje").Text);
				fNota.Close();
				UltraGridRow r = f.cDetalleFactura1.grdDetalle.Rows[0];
				Assert.Equal("ACE-003 3 520.00", r.Cells["codigoproducto"].Value + " " + r.Cells["cantidad"].Value + " " + r.Cells["precioventa"].Value);
				// The cell is activated before its value changes, inside Responder, so the grid
				// recalculates the line.
				p.Responder(() => { r.Cells["cantidad"].Activate(); r.Cells["cantidad"].Value = 4; });
				Cotizar(p, f);
				// Saving again creates a quote with a new number rather than updating CT801: 4 at
				// 520 is 2080.
				Assert.Equal("ACE-003 4.00 2080.00", Pantallas.Escalar("select string_agg(d.codigoproducto || ' ' || d.cantidad || ' ' || c.subtotal, '|') " +
					"from cotizaciones c join cotizacionesdetalle d using (numerocotizacion, sucursal) where c.nombrecliente = 'Cliente CT801' and c.numerocotizacion <> 'CT801'"));
				Assert.Equal(oTicket, Pantallas.Escalar("select ticketid from cotizaciones where nombrecliente = 'Cliente CT801' and numerocotizacion <> 'CT801'"));
			});
		}

		/// <summary>
		/// Runs the action, typing the card in the exclusive card dialog it opens, closing the expert one and taking the
		/// call-center quote listed, the only one and the one given.
		/// </summary>
		private static void TarjetaYCotizacion(Pantallas p, Action pAccion, string psTarjeta, string psCotizacion)
		{
			// Three handlers, in the order the dialogs open. The card dialog gets the number and
			// Enter, the second dialog is closed, and the call-center list must hold exactly one
			// row, the quote given, which is taken with Return.
			CambioDevolucionTest.Dialogos(p, pAccion, d =>
			{
				UltraTextEditor txtNumeroTarjeta = Pantallas.Control<UltraTextEditor>(d, "txtNumeroTarjeta");
				txtNumeroTarjeta.Value = psTarjeta;
				Pantallas.Evento(txtNumeroTarjeta, "KeyDown", new KeyEventArgs(Keys.Return));
			}, d => d.Close(), d =>
			{
				UltraGrid grDetalleCotizaciones = Pantallas.Control<UltraGrid>(d, "grDetalleCotizaciones");
				Assert.Equal(psCotizacion, grDetalleCotizaciones.Rows.Cast<UltraGridRow>().Single().Cells["numero"].Value);
				grDetalleCotizaciones.Rows[0].Activate();
				Pantallas.Tecla(d, Keys.Return);
			});
		}

		[Fact]
		public void TarjetaExclusivaOfreceLasCotizacionesDelCallCenterYSuNota()
		{
			object oCliente = Pantallas.Escalar("insert into lealtad.clientes (nombres, apellido1, tipo_cliente) values ('MARIA', 'CALLCENTER', 1) returning clienteid");
			// The card is deleted and inserted again so it points at the customer created just
			// above.
			Pantallas.Escalar("delete from lealtad.tarjetas where numerotarjeta = 80201; insert into lealtad.tarjetas values (80201, :p0)", oCliente);
			Cotizacion("CT802");
			Pantallas.Escalar("update cotizaciones set cliente_exclusivo_id = :p0 where numerocotizacion = 'CT802'", oCliente);
			EnPantalla("Maria Callcenter", (p, f) =>
			{
				TarjetaYCotizacion(p, () => Opcion(f, "asignar_cliente_exclusivo"), "80201", "CT802");
				Assert.Empty(p.Mensajes);
				Assert.Equal("ACE-003 3", f.cDetalleFactura1.grdDetalle.Rows[0].Cells["codigoproducto"].Value + " " + f.cDetalleFactura1.grdDetalle.Rows[0].Cells["cantidad"].Value);
				// Here the note is looked for among the main window's MDI children.
				Assert.Equal("Entregar por la tarde", Pantallas.Control<Control>(p.Principal.MdiChildren.OfType<frmNotaAdicionalCallCenter>().Single(), "lblMensaje").Text);
			});
		}

		[Fact]
		public void FacturacionConClientePideLaTarjetaYOfreceLasCotizacionesDelCallCenterDelMiembro()
		{
			int iCliente = FacturacionNuevoFacturaTest.Exclusivo(80207, "SOFIA");
			Cotizacion("CT807");
			Pantallas.Escalar("update cotizaciones set cliente_exclusivo_id = :p0 where numerocotizacion = 'CT807'", iCliente);
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = null;
				// Opening the screen with a customer raises the card prompt itself, so the opening
				// is the action given to TarjetaYCotizacion.
				TarjetaYCotizacion(p, () => f = p.Abrir<frmFacturacion_Nuevo>("Facturación", "Facturación con Cliente (Nueva)"), "80207", "CT807");
				Assert.Empty(p.Mensajes);
				Assert.Equal("ACE-003 3", f.cDetalleFactura1.grdDetalle.Rows[0].Cells["codigoproducto"].Value + " " + f.cDetalleFactura1.grdDetalle.Rows[0].Cells["cantidad"].Value);
				FacturacionNuevoTest.Cerrar(p);
			}
		}

		/// <summary>
		/// An invoice of two FIL-001 and an ACE-003, pre-voided or not.
		/// </summary>
		internal static void Factura(string psNumero, bool pbPreAnulada)
		{
			// Removes any pre-void of this number and any invoice referring to it, so a rerun can
			// void and reissue it again.
			Pantallas.Escalar("delete from facturas_preanuladas where numerofactura = :p0; update facturas set numero_factura_referencia = null " +
				"where numero_factura_referencia = :p0", psNumero);
			// The header comes from DocumentosTest.Factura; the two detail lines are added here: 2
			// FIL-001 at 150 and 1 ACE-003 at 520.
			DocumentosTest.Factura(psNumero);
			Pantallas.Escalar("insert into facturasdetalle (numerofactura, sucursal, codigoproducto, descripcion, cantidad, precioventa) values " +
				"(:p0, '01', 'FIL-001', 'FILTRO DE ACEITE', 2, 150), (:p0, '01', 'ACE-003', 'ACEITE 20W50 GALON', 1, 520)", psNumero);
			if (pbPreAnulada)
			{
				Pantallas.Escalar("insert into facturas_preanuladas (numerofactura, sucursal, motivoid, codigoempleadoautoriza) values (:p0, '01', 1, '0001')", psNumero);
			}
		}

		private static void Refacturar(Pantallas p, frmFacturacion_Nuevo f, string psNumero)
		{
			// The explorer item asks for the number in an input box, which is filled and accepted.
			Pantallas.EnDialogo<Galnelin.Core.InputBoxD.frmInputBoxD>(() => p.Responder(() => Opcion(f, "recuperar_factura")),
				d => { d.txtValor.Text = psNumero; ((Button)d.AcceptButton).PerformClick(); });
		}

		[Fact]
		public void FacturaPreAnuladaVuelveConSusLineasParaRefacturarse()
		{
			Factura("T8301", true);
			// The customer's RTN is set on the voided invoice so the test can check that the
			// reissue copies it.
			Pantallas.Escalar("update facturas set rtn_cliente = '08011990000111' where numerofactura = 'T8301'");
			EnPantalla("Ferretería Rojas", (p, f) =>
			{
				Refacturar(p, f, "T8301");
				Assert.Empty(p.Mensajes);
				// The lines come back ACE-003 first, then FIL-001.
				Assert.Equal("ACE-003 1 520.00|FIL-001 2 150.00", string.Join("|", f.cDetalleFactura1.grdDetalle.Rows.Cast<UltraGridRow>()
					.Select(r => r.Cells["codigoproducto"].Value + " " + r.Cells["cantidad"].Value + " " + r.Cells["precioventa"].Value)));
				Assert.Equal("REFACTURACION - FACTURACION DETALLE", Pantallas.Control<Control>(f, "lblTitulo").Text);
				// Seller and payment form are set directly, as the screen was opened before the
				// reissue.
				Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1").txtCodigoVendedor.Text = "01-01";
				Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").cmbFormaPago.Value = 1;
				string sFactura = FacturacionNuevoFacturaTest.FacturarContado(p, f);
				// The new invoice keeps the name typed on the screen, the RTN of the old invoice,
				// and a reference to T8301.
				Assert.Equal("Ferretería Rojas|08011990000111|T8301", Pantallas.Escalar("select nombrecliente || '|' || rtn_cliente || '|' || numero_factura_referencia " +
					"from facturas where numerofactura = :p0", sFactura));
			});
		}

		[Fact]
		public void RefacturarRechazaLaFacturaDesconocidaLaNoPreAnuladaYLaYaRefacturada()
		{
			Factura("T8302", false);
			Factura("T8303", true);
			// T8302 now refers to T8303, so T8303 counts as already reissued.
			Pantallas.Escalar("update facturas set numero_factura_referencia = 'T8303' where numerofactura = 'T8302'");
			EnPantalla("Ferretería Rojas", (p, f) =>
			{
				// T8399 does not exist, T8302 was never pre-voided and T8303 is already
				// referenced; each is refused in turn with its own message.
				Refacturar(p, f, "T8399");
				Refacturar(p, f, "T8302");
				Refacturar(p, f, "T8303");
				Assert.Equal(new[] { "El numero de factura ingresado no es correcto!",
					"Esta factura aun no ha sido pre anulada! Se requiere que la factura se pre-anule para poder efectuar la refactura!",
					"Esta factura ya fue Refacturada ó tiene una Orden de Trabajo vinculada!" }, p.Mensajes.Select(m => m.Split('|')[0]));
				// No refused reissue leaves a line in the grid.
				Assert.Empty(f.cDetalleFactura1.grdDetalle.Rows.Cast<UltraGridRow>());
			});
		}

		[Fact]
		public void CotizadorRapidoCambiaLaCantidadDeUnaLinea()
		{
			EnPantalla("Rosa Rapida", (p, f) =>
			{
				Pantallas.EnDialogo<V2.Busqueda.CotizadorRapido.frmCotizadorRapidoProductos>(() => p.Responder(() => Opcion(f, "cotizador_rapido")), d =>
				{
					DataGridViewCell dgvcCantidad = d.grdLineas.Rows[1].Cells["cantidad"];
					dgvcCantidad.Value = 3;
					// Setting Value from code does not end an edit, so the grid's protected
					// OnCellEndEdit is called through reflection for row 1 to make the quoter take
					// the new quantity.
					typeof(DataGridView).GetMethod("OnCellEndEdit", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
						.Invoke(d.grdLineas, new object[] { new DataGridViewCellEventArgs(dgvcCantidad.ColumnIndex, 1) });
					((Button)d.Controls.OfType<Button>().Single(b => b.Text == "Aceptar")).PerformClick();
				});
				Assert.Empty(p.Mensajes);
				// The FIL-001 quantity goes from 1 to 3: 2 BUJ-002 at 95 is 190 and 3 FIL-001 at
				// 150 is 450, a subtotal of 640.
				Assert.Equal("BUJ-002 2 190.00|FIL-001 3 450.00", string.Join("|", f.cDetalleFactura1.grdDetalle.Rows.Cast<UltraGridRow>()
					.Select(r => r.Cells["codigoproducto"].Value + " " + r.Cells["cantidad"].Value + " " + r.Cells["subtotal"].Value)));
				Assert.Equal(640m, f.cDetalleFactura1.SubTotal);
			}, true);
		}

		/// <summary>
		/// With one line and the add row under it activated, as the clerk leaves it for the next line, the quick quoter
		/// opens (the grid counts the add row it wrote into) and a price changed there goes to the line.
		/// </summary>
		[Fact]
		public void CotizadorRapidoConUnaLineaCambiaSuPrecio()
		{
			EnPantalla("Rita Precio", (p, f) =>
			{
				Linea(p, f, "FIL-001", 2);
				// The add row is activated, as when the clerk leaves the line, before the quoter
				// opens.
				p.Responder(() => f.cDetalleFactura1.grdDetalle.Rows.TemplateAddRow.Activate());
				Pantallas.EnDialogo<V2.Busqueda.CotizadorRapido.frmCotizadorRapidoProductos>(() => p.Responder(() => Opcion(f, "cotizador_rapido")), d =>
				{
					d.grdLineas.CurrentCell = d.grdLineas.Rows[0].Cells["precio"];
					d.grdLineas.BeginEdit(true);
					d.grdLineas.EditingControl.Text = "140";
					d.Controls.OfType<Button>().Single(b => b.Text == "Aceptar").PerformClick();
				});
				Assert.Empty(p.Mensajes);
				// Rows with no product code, such as the add row, are left out so only the real
				// line is compared: 2 at 140 is 280.
				Assert.Equal("FIL-001 2 140 280", string.Join("|", f.cDetalleFactura1.grdDetalle.Rows.Cast<UltraGridRow>().Where(r => r.Cells["codigoproducto"].Value != DBNull.Value)
					.Select(r => r.Cells["codigoproducto"].Value + " " + r.Cells["cantidad"].Value + " " + r.Cells["precioventa"].Value + " " + r.Cells["subtotal"].Value)));
			});
		}

		[Fact]
		public void TrabajoSugeridoDeUnaOrdenPasaALasLineas()
		{
			// Deletes all suggested work and closes all work orders so the one created below is
			// the only open order.
			Pantallas.Escalar("delete from taller.trabajosugerido; update taller.ordentrabajo set cerrada = true");
			object oOrden = Pantallas.Escalar("insert into taller.ordentrabajo (sucursal, cono, codigovendedor) values ('01', 'C-83', '01-01') returning ordentrabajoid");
			Pantallas.Escalar("insert into taller.trabajosugerido (ordentrabajoid, codigoproducto, descripcion, cantidadsugerida, precio, en_ordentrabajo) values " +
				"(:p0, 'ACE-003', 'ACEITE 20W50 GALON', 2, 520, false), (:p0, 'FIL-001', 'FILTRO DE ACEITE', 1, 150, true)", oOrden);
			EnPantalla("Pedro Taller", (p, f) =>
			{
				Linea(p, f, "BUJ-002", 3);
				p.Responder(() => f.cDetalleFactura1.grdDetalle.Rows[0].Cells["precioventa"].Activate());
				Pantallas.EnDialogo<frmBuscarVehiculoTrabajoSugerido>(() => p.Responder(() => Opcion(f, "trabajosugerido")), d => d.AcceptButton.PerformClick());
				Assert.Empty(p.Mensajes);
				// Of the two suggestions, only ACE-003, not yet in a work order, is expected to
				// join the lines; FIL-001, marked en_ordentrabajo, is not. The lines are sorted
				// because their order is not checked.
				Assert.Equal("ACE-003 2 520.00|BUJ-002 3 95.00", string.Join("|", f.cDetalleFactura1.grdDetalle.Rows.Cast<UltraGridRow>().Where(r => !r.IsAddRow)
					.Select(r => r.Cells["codigoproducto"].Value + " " + r.Cells["cantidad"].Value + " " + r.Cells["precioventa"].Value).OrderBy(r => r)));
			});
		}

		/// <summary>
		/// Works the explorer's print or mail item on the quote number and address given, pressing the button named.
		/// </summary>
		private static void Enviar(Pantallas p, frmFacturacion_Nuevo f, string psItem, string psNumero, string psCorreo, string psBoton)
		{
			Pantallas.EnDialogo<frmEnviarCotizacion>(() => p.Responder(() => Opcion(f, psItem)), d =>
			{
				d.txtNumeroCotizacion.Text = psNumero;
				d.txtCorreo.Text = psCorreo;
				// The button is pressed inside Responder so its messages are recorded; the dialog
				// is then closed.
				p.Responder(() => (psBoton == "Imprimir" ? d.cmdImprimir : d.cmdEnviar).PerformClick());
				d.Close();
			});
		}

		[Fact]
		public void CotizacionSeImprimeDesdeElExplorador()
		{
			Cotizacion("CT803");
			EnPantalla("Luis Call", (p, f) =>
			{
				Enviar(p, f, "imprimir", "CT803", "", "Imprimir");
				Assert.Empty(p.Mensajes);
				Assert.Contains("ACEITE 20W50 GALON", FacturacionClasicaTest.Impresion("cotizacion-CT803"));
			});
		}

		[Fact]
		public void CotizacionDesconocidaOSinServidorDeCorreoSeAvisa()
		{
			Cotizacion("CT804");
			EnPantalla("Luis Call", (p, f) =>
			{
				// CT899 does not exist. No correos_salida row is inserted in this test, so the
				// mailing of CT804 is expected to fail.
				Enviar(p, f, "imprimir", "CT899", "", "Imprimir");
				Enviar(p, f, "enviarcorreo", "CT804", "luis@correo.hn", "Enviar");
				Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").txtCorreoElectronico.Text = "luis@correo.hn";
				Linea(p, f, "ACE-003", 1);
				// Saving a quote with an address in the header also tries to mail it, producing
				// the fifth message.
				Cotizar(p, f);
				Assert.Equal("No existe la cotización CT899.", p.Mensajes[0].Split('|')[0]);
				Assert.StartsWith("No se pudo enviar la cotización.\n", p.Mensajes[1]);
				Assert.StartsWith("No se pudo enviar la cotización por email! ", p.Mensajes[4]);
				Assert.Equal(5, p.Mensajes.Count);
				// The PDF is still written to the startup folder even though the mailing failed.
				Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.StartupPath, "CT804.pdf")));
			});
		}

		[Fact]
		public void CotizacionEnviadaDosVecesLlegaAlServidorDeCorreoLocalConSuAdjunto()
		{
			Cotizacion("CT808");
			string sBuzon = Path.Combine(Path.GetTempPath(), "buzon-" + Guid.NewGuid().ToString("N"));
			// Binding to port 0 lets the system pick a free port; the listener is stopped at once
			// so the mail server can take that port.
			TcpListener tlPuerto = new TcpListener(IPAddress.Loopback, 0);
			tlPuerto.Start();
			int iPuerto = ((IPEndPoint)tlPuerto.LocalEndpoint).Port;
			tlPuerto.Stop();
			// Starts the aiosmtpd mail server with its Mailbox handler, which stores each received
			// message as a file under sBuzon.
			Process pServidor = Process.Start(new ProcessStartInfo("/usr/bin/python3",
				"-m aiosmtpd -n -l 127.0.0.1:" + iPuerto + " -c aiosmtpd.handlers.Mailbox " + sBuzon) { UseShellExecute = false });
			try
			{
				// The outgoing mail row for branch 01 points at the local server and its port.
				Pantallas.Escalar("insert into correos_salida values ('01', 'cotizaciones@galnelin.hn', '127.0.0.1', :p0)", iPuerto);
				Func<bool> fEscucha = () =>
				{
					try
					{
						new TcpClient("127.0.0.1", iPuerto).Close();
						return true;
					}
					catch (SocketException)
					{
						return false;
					}
				};
				// Tries to connect every 100 ms, for at most 10 seconds, until the server accepts,
				// so the first send does not reach a closed port.
				for (int i = 0; i < 100 && !fEscucha(); i++)
				{
					System.Threading.Thread.Sleep(100);
				}
				EnPantalla("Luis Call", (p, f) =>
				{
					Enviar(p, f, "enviarcorreo", "CT808", "luis@correo.hn", "Enviar");
					Enviar(p, f, "enviarcorreo", "CT808", "ana@correo.hn", "Enviar");
					Assert.Empty(p.Mensajes);
				});
				// The Mailbox handler writes new messages into the new folder; one file is
				// expected for each send.
				string[] sMensajes = Directory.GetFiles(Path.Combine(sBuzon, "new")).Select(File.ReadAllText).ToArray();
				Assert.Equal(2, sMensajes.Length);
				Assert.Equal("ana@correo.hn luis@correo.hn", string.Join(" ", sMensajes.Select(m => Regex.Match(m, "^To: (.*)$", RegexOptions.Multiline).Groups[1].Value.Trim()).OrderBy(m => m)));
				foreach (string sMensaje in sMensajes)
				{
					// The subject is Q-encoded UTF-8; turning '=' into '%' lets UnescapeDataString
					// decode it.
					Assert.Equal("Cotización No.CT808", Uri.UnescapeDataString(Regex.Match(sMensaje, @"^Subject: =\?utf-8\?Q\?(.*)\?=", RegexOptions.Multiline).Groups[1].Value.Replace('=', '%')));
					// The attachment is the base64 text after the part's filename header, up to
					// the next boundary line.
					string sAdjunto = Regex.Match(sMensaje, @"filename=CT808\.pdf\s+([A-Za-z0-9+/=\s]+?)\s+--").Groups[1].Value;
					Assert.Contains("ACEITE 20W50 GALON", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(sAdjunto)));
				}
			}
			finally
			{
				Pantallas.Escalar("delete from correos_salida");
				// Outgoing mail rows are removed and the server is killed even when an assertion
				// fails.
				pServidor.Kill();
			}
		}

		[Fact]
		public void CotizarSinSubtotalSinVendedorOSinCelularNoGuardaYElCotizadorPideLineas()
		{
			EnPantalla("Eva Errores", (p, f) =>
			{
				// F5 typed in a header field: the form previews it and the field hands it on; it acts once.
				cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
				// F5 is raised on the form and in a header field with no lines typed; per the
				// assertion below it yields only one subtotal message.
				p.Responder(() =>
				{
					Pantallas.Tecla(f, Keys.F5);
					Pantallas.Evento(cEncabezado.txtCelular, "KeyDown", new KeyEventArgs(Keys.F5));
				});
				Linea(p, f, "ACE-003", 1);
				// The quoter is opened with the typed line and per the assertion below answers
				// that there are no products.
				p.Responder(() => Opcion(f, "cotizador_rapido"));
				cOpcionesFactura cOpciones = Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1");
				// With no seller, F5 is refused for missing data.
				cOpciones.txtCodigoVendedor.Text = "";
				Cotizar(p, f);
				cOpciones.txtCodigoVendedor.Text = "01-01";
				// A four-digit number is refused, as the phone must have 8 digits; the dialog is
				// then cancelled.
				CambioDevolucionTest.Dialogos(p, () => Pantallas.Tecla(f, Keys.F5), d =>
				{
					((frmIngresarTelefono)d).txtTelefono.Text = "9988";
					p.Responder(() => d.AcceptButton.PerformClick());
					d.CancelButton.PerformClick();
				});
				Assert.Equal(new[] { "El Subtotal debe ser mayor a Cero",
					"¡No hay productos que operar en el cotizador rapido. Agregue por lo menos 1 producto!",
					"En este momento no puede Cotizar o Facturar hacen falta algunos datos importantes:",
					"Ingrese el número celular del cliente (8 dígitos)." }, p.Mensajes.Select(m => m.Split('|', '\n')[0]));
				// count(*) comes back as a 64-bit number, hence 0L; nothing was saved for this
				// customer.
				Assert.Equal(0L, Pantallas.Escalar("select count(*) from cotizaciones where nombrecliente = 'Eva Errores'"));
			});
		}

		[Fact]
		public void CuentaDeCreditoOfreceSusCotizacionesDelCallCenter()
		{
			Cotizacion("CT805");
			// Moves the seeded quote to credit account CR-2000.
			Pantallas.Escalar("update cotizaciones set codigocliente = '2000', cuentacredito = 'CR-2000', nombrecliente = 'TRANSPORTES RAPIDOS S.A.' " +
				"where numerocotizacion = 'CT805'");
			try
			{
				using (Pantallas p = new Pantallas())
				{
					frmFacturacion_Nuevo f = Abrir(p, null);
					cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
					cEncabezado.txtNombreCliente.Text = "TRANSPORTES";
					cEncabezado.txtNombreCliente.Focus();
					// Typing the account's name and moving the focus to the mobile field opens the
					// call-center quote list, and its first row is taken.
					Pantallas.EnDialogo<frmRecuperarCotizacionesDeCallCenter>(() => FacturacionNuevoTest.SinTarjeta(() => p.Responder(() => cEncabezado.txtCelular.Focus())),
						d =>
					{
						Pantallas.Control<UltraGrid>(d, "grDetalleCotizaciones").Rows[0].Activate();
						Pantallas.Tecla(d, Keys.Return);
					});
					Assert.Empty(p.Mensajes);
					Assert.Equal("CR-2000|ACE-003 3", cEncabezado.txtCuentaCredito.Text + "|" + f.cDetalleFactura1.grdDetalle.Rows[0].Cells["codigoproducto"].Value + " " +
						f.cDetalleFactura1.grdDetalle.Rows[0].Cells["cantidad"].Value);
					Assert.Single(p.Principal.MdiChildren.OfType<frmNotaAdicionalCallCenter>());
					FacturacionNuevoTest.Cerrar(p);
				}
			}
			finally
			{
				// Marks CT805 as invoiced whatever the outcome.
				Pantallas.Escalar("update cotizaciones set facturada = true where numerocotizacion = 'CT805'");
			}
		}

		[Fact]
		public void CotizacionConDescuentoPideLaTarjetaDelCliente()
		{
			Cotizacion("CT806");
			// Three units at 20 off each make the 60 discount. The note is emptied, so the only
			// message left is the one about the discount.
			Pantallas.Escalar("update cotizaciones set descuento = 60, nota_adicional = '' where numerocotizacion = 'CT806'; update cotizacionesdetalle set descuento = 20 " +
				"where numerocotizacion = 'CT806'");
			EnPantalla("Luis Call", (p, f) =>
			{
				Recuperar(p, f, "CT806");
				// The screen asks for the customer's card to approve the discounts but still loads
				// the lines.
				Assert.Equal("Esta cotizacion tiene descuentos.Para aprobarlos, favor pasar la tarjeta exclusivo o experto del cliente.", p.Mensajes.Single().Split('|')[0]);
				Assert.Equal("ACE-003 3", string.Join("|", f.cDetalleFactura1.grdDetalle.Rows.Cast<UltraGridRow>().Where(r => !r.IsAddRow)
					.Select(r => r.Cells["codigoproducto"].Value + " " + r.Cells["cantidad"].Value)));
			});
		}
	}
}
