/*
 * UI tests of the invoice pre-annulment screen. Buscar reuses the open screen or opens it, resets
 * it with Nuevo and looks a number up; Motivo sets reason and remarks; Anular then asks for
 * confirmation and opens an authorization dialog. That dialog is worked by EnDialogo nested inside
 * Responder, so its timer and the box timer run together. Each test seeds its invoices, clears
 * their facturas_preanuladas rows, then checks box texts and the rows saved.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Galnelin.Core.Users_Login;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	[Collection("Pantallas")]
	public class PreAnulacionTest
	{
		private static frmPreAnularFacturas Buscar(Pantallas p, string psNumero)
		{
			// ?? reuses the last open screen, so the menu is clicked only for the first search of
			// a test.
			frmPreAnularFacturas f = p.Principal.MdiChildren.OfType<frmPreAnularFacturas>().LastOrDefault()
				?? p.Abrir<frmPreAnularFacturas>("Anulaciones", "Pre Anulación de Facturas");
			// Nuevo is raised through its Click event before each search, so every lookup starts
			// from the screen's new state.
			Pantallas.Evento(Pantallas.Control<UltraButton>(f, "cmdNuevo"), "Click");
			Pantallas.Control<UltraTextEditor>(f, "txtFactura").Text = psNumero;
			// Inside Responder because a search can show a box, as for an invoice with a paid
			// commission.
			p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdBuscar").PerformClick());
			return f;
		}

		private static void Motivo(frmPreAnularFacturas f, int piMotivo, string psObservaciones)
		{
			Pantallas.Control<UltraCombo>(f, "cbxMotivo").Value = piMotivo;
			Pantallas.Control<UltraTextEditor>(f, "txtObservaciones").Text = psObservaciones;
		}

		private static void Aceptar(frmAutorizarCambioDevolucion d, string psEmpleado, string psClave)
		{
			d.cmbCodigoEmpleado.Value = psEmpleado;
			d.txtPass.Text = psClave;
			Pantallas.Control<UltraButton>(d, "cmdAceptar").PerformClick();
		}

		[Fact]
		public void PreAnulacionAutorizadaPorElUsuarioQueTieneElNivelLaMarcaConSuMotivo()
		{
			DocumentosTest.Factura("T5601");
			// A total of 1150.5 must show as 1,150.5 in the total field.
			Pantallas.Escalar("update facturas set total = 1150.5 where numerofactura = 'T5601'");
			Pantallas.Escalar("delete from facturas_preanuladas where numerofactura = 'T5601'");
			using (Pantallas p = new Pantallas())
			{
				frmPreAnularFacturas f = Buscar(p, "T5601");
				Assert.Equal("Factura Encontrada!|Ferretería Rojas|1,150.5", Pantallas.Control<UltraLabel>(f, "ucSuccessLabel").Text + "|" +
					Pantallas.Control<UltraTextEditor>(f, "txtNombreEnLaFactura").Text + "|" + Pantallas.Control<UltraTextEditor>(f, "txtValorTotalFactura").Text);
				Motivo(f, 3, "Factura hecha a otro cliente");
				bool bSinClave = false;
				// The answer Yes goes to the first box, the confirmation; the authorization dialog
				// that follows is worked by EnDialogo's own timer.
				p.Responder(() => Pantallas.EnDialogo<frmAutorizarCambioDevolucion>(() => Pantallas.Control<UltraButton>(f, "cmdAnular").PerformClick(), d =>
				{
					// With the logged user holding the level, employee and password are expected
					// to be disabled and Aceptar passes as is; the saved row records employee
					// 0001.
					bSinClave = !d.cmbCodigoEmpleado.Enabled && !d.txtPass.Enabled;
					Pantallas.Control<UltraButton>(d, "cmdAceptar").PerformClick();
				}), DialogResult.Yes);

				Assert.True(bSinClave);
				Assert.Equal(new[] { "Desea Pre Anular ésta Factura?", "Factura Pre Anulada!" }, p.Mensajes.Select(m => m.Split('|')[0]));
				Assert.Equal("3|Factura hecha a otro cliente|0001", Pantallas.Escalar("select motivoid || '|' || observaciones || '|' || codigoempleadoautoriza " +
					"from facturas_preanuladas where numerofactura = 'T5601'"));
				Assert.Equal("", Pantallas.Control<UltraTextEditor>(f, "txtFactura").Text);
			}
		}

		[Fact]
		public void PreAnulacionDeUnCajeroPideElEmpleadoYLaClaveDelSupervisor()
		{
			DocumentosTest.Factura("T5602");
			DocumentosTest.Factura("T5603");
			Pantallas.Escalar("delete from facturas_preanuladas where numerofactura in ('T5602', 'T5603')");
			Pantallas.Escalar("insert into planilla.empleados (codigoempleado, primernombre, primerapellido, sucursal) values ('0002', 'Ana', 'Supervisora', '01'), " +
				"('0003', 'Luis', 'Sinclave', '01') on conflict do nothing");
			Pantallas.Escalar("insert into autorizaciones_sistema (username, sucursal, nivelautorizacion) values ('0002', '01', 12), ('0003', '01', 12) on conflict do nothing");
			Pantallas.Escalar("insert into usuarios_sistema (username, password) values ('0002', 'Y2xhdmU=') on conflict do nothing");
			using (Pantallas p = new Pantallas())
			{
				// Switching the logged user to 0009 makes the dialog ask for another employee's
				// code and password.
				Pantallas.Control<UsersLogin>(p.Principal, "ulUsuario").CodigoEmpleado = "0009";
				frmPreAnularFacturas f = Buscar(p, "T5602");
				Motivo(f, 4, "El cliente ya no quiere el filtro");
				p.Responder(() => Pantallas.EnDialogo<frmAutorizarCambioDevolucion>(() => Pantallas.Control<UltraButton>(f, "cmdAnular").PerformClick(), d =>
				{
					// Each attempt yields one message in the expected list: blank employee, then a
					// blank password, then remarks 'aaa' refused even with a password, then a
					// wrong password, and the last attempt passes.
					Pantallas.Control<UltraButton>(d, "cmdAceptar").PerformClick();
					Aceptar(d, "0002", "");
					// With 'aaa' the remarks box comes before any password box, so remarks are
					// judged first.
					Pantallas.Control<UltraTextEditor>(d, "txtObservaciones").Text = "aaa";
					Aceptar(d, "0002", "clave");
					Pantallas.Control<UltraTextEditor>(d, "txtObservaciones").Text = "Ya no quiere el filtro";
					Aceptar(d, "0002", "mala");
					Aceptar(d, "0002", "CLAVE");
				}), DialogResult.Yes);

				f = Buscar(p, "T5603");
				Motivo(f, 5, "Otro motivo");
				p.Responder(() => Pantallas.EnDialogo<frmAutorizarCambioDevolucion>(() => Pantallas.Control<UltraButton>(f, "cmdAnular").PerformClick(), d =>
				{
					// Employee 0003 has the level but no row in usuarios_sistema, so once the
					// remarks pass the dialog reports no password configured and T5603 is not
					// marked.
					Pantallas.Control<UltraTextEditor>(d, "txtObservaciones").Text = "";
					Aceptar(d, "0003", "x");
					Pantallas.Control<UltraTextEditor>(d, "txtObservaciones").Text = "Lo pidió el gerente";
					Aceptar(d, "0003", "x");
				}), DialogResult.Yes);

				// Split('\n') keeps each text's first line only.
				Assert.Equal(new[] { "Desea Pre Anular ésta Factura?", "¡No puede dejar el código de Empleado en Blanco!", "¡Debe ingresar su Contraseña!",
					"¡Debe escribir una observacion valida!", "¡Clave Incorrecta! ", "Factura Pre Anulada!", "Desea Pre Anular ésta Factura?",
					"¡Debe especificar en las observaciones el motivo por el cual efectua el cambio o devolución!", "¡No tiene una Contraseña (clave) Configurada!" },
					p.Mensajes.Select(m => m.Split('|')[0].Split('\n')[0]));
				// Only T5602 is saved, under the supervisor's employee code.
				Assert.Equal("T5602 4 Ya no quiere el filtro 0002", Pantallas.Escalar("select string_agg(numerofactura || ' ' || motivoid || ' ' || observaciones || ' ' || codigoempleadoautoriza, ',') " +
					"from facturas_preanuladas where numerofactura in ('T5602', 'T5603')"));
			}
		}

		[Fact]
		public void PreAnulacionRechazaLaFacturaQueNoSePuedeAnularYPideMotivoYObservacion()
		{
			foreach (string sNumero in new[] { "T5604", "T5605", "T5606", "T5607", "T5608" })
			{
				DocumentosTest.Factura(sNumero);
			}
			// Two statements in one call: T5604 becomes annulled and T5607 accounted.
			Pantallas.Escalar("update facturas set nula = true where numerofactura = 'T5604'; update facturas set procesadocontablemente = true where numerofactura = 'T5607'");
			Pantallas.Escalar("delete from facturas_preanuladas where numerofactura like 'T56%'");
			// T5605 is marked ahead of time; its row is the one the final count of 1 expects.
			Pantallas.Escalar("insert into facturas_preanuladas (numerofactura, sucursal, motivoid, codigoempleadoautoriza) values ('T5605', '01', 3, '0001')");
			Pantallas.Escalar("delete from comisionmecanicos where numerofactura in ('T5606', 'T5608')");
			Pantallas.Escalar("insert into mecanicos (codigomecanico, nombre, fechaingreso, fechanacimiento, codigociudad) values ('755', 'Mecánico', now(), '1990-01-01', '01') on conflict do nothing");
			// T5606 gets a paid commission; T5608's commission is only added after it has been
			// found.
			Pantallas.Escalar("insert into comisionmecanicos (numerofactura, codigomecanico, comision, pagado, sucursal) values ('T5606', '755', 10, true, '01')");
			// T5699 must not exist, for the not-found case.
			Pantallas.Escalar("delete from facturas where numerofactura = 'T5699'");
			using (Pantallas p = new Pantallas())
			{
				string sEtiquetas = "";
				// The empty number and the four blocked invoices are looked up in turn; each adds
				// its cancel label text, or '-' where the label stays hidden and a box is shown
				// instead.
				foreach (string sNumero in new[] { "", "T5699", "T5604", "T5605", "T5606", "T5607" })
				{
					UltraLabel ncCancelLabel = Pantallas.Control<UltraLabel>(Buscar(p, sNumero), "ncCancelLabel");
					sEtiquetas += (ncCancelLabel.Visible ? ncCancelLabel.Text : "-") + "|";
				}
				frmPreAnularFacturas f = Buscar(p, "T5608");
				UltraButton cmdAnular = Pantallas.Control<UltraButton>(f, "cmdAnular");
				// Anular with no reason, then with reason 3 and empty remarks, then with remarks
				// but answering No; none of these saves a row.
				p.Responder(() => cmdAnular.PerformClick());
				Motivo(f, 3, "");
				p.Responder(() => cmdAnular.PerformClick());
				Motivo(f, 3, "Error al facturar");
				p.Responder(() => cmdAnular.PerformClick(), DialogResult.No);
				// A commission paid after the search is still caught once Anular is confirmed, so
				// the last box refuses the mark.
				Pantallas.Escalar("insert into comisionmecanicos (numerofactura, codigomecanico, comision, pagado, sucursal) values ('T5608', '755', 10, true, '01')");
				p.Responder(() => cmdAnular.PerformClick(), DialogResult.Yes);

				Assert.Equal("Ingrese un número de Factura!|Factura No Encontrada!|Esta factura ya fue Anulada!|Esta factura ya fue Pre Anulada!|" +
					"-|-|", sEtiquetas);
				Assert.Equal(new[] { "Esta factura tiene una comisión pagada!", "Esta factura ya fue contabilizada!", "Debe seleccionar un Motivo Valido!",
					"Debe escribir una observacion!", "Desea Pre Anular ésta Factura?", "Desea Pre Anular ésta Factura?", "¡No se puede Marcar éste Documento para ser Anulado! " },
					p.Mensajes.Select(m => m.Split('|')[0].Split('\n')[0]));
				// 1 is the row seeded for T5605; T5608 was never marked.
				Assert.Equal(1L, Pantallas.Escalar("select count(*) from facturas_preanuladas where numerofactura like 'T56%'"));
			}
		}
	}
}
