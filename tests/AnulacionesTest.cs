/*
 * Drives the invoice annulment form and the exchange/return annulment form from start to finish.
 * Each test seeds rows through Pantallas.Escalar and opens a form from the Anulaciones menu inside
 * a Pantallas session. It then loads a document number with Return, presses F9 or clicks
 * cmdAnular, and checks the recorded messages and the resulting database rows. Calls that can show
 * message boxes run inside p.Responder with the DialogResult the test wants as the answer.
 * Expectations compare only the text before the first '|' of each entry in p.Mensajes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Core.Users_Login;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	/// <summary>
	/// Shares the xUnit collection "Pantallas" with CambioDevolucionTest, so xUnit runs these
	/// classes one after another rather than in parallel; both work against the same database rows
	/// and main window setup.
	/// </summary>
	[Collection("Pantallas")]
	public class AnulacionesTest
	{
		/// <summary>
		/// Raises KeyDown with Keys.Return on the control, which is how these tests ask a form to
		/// load the number typed into its lookup box.
		/// </summary>
		private static void Enter(Control pControl)
		{
			Pantallas.Evento(pControl, "KeyDown", new KeyEventArgs(Keys.Return));
		}

		/// <summary>
		/// Opens a new form on every call, even if earlier ones are still open. The load runs under
		/// Responder because loading can show a message, as the rejection test shows for dependent,
		/// commissioned, missing and annulled invoices.
		/// </summary>
		private static frmAnulacionFacturas AbrirFactura(Pantallas p, string psNumero)
		{
			frmAnulacionFacturas f = p.Abrir<frmAnulacionFacturas>("Anulaciones", "Anulación de Facturas");
			UltraMaskedEdit txtNumeroFactura = Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroFactura");
			txtNumeroFactura.Text = psNumero;
			p.Responder(() => Enter(txtNumeroFactura));
			return f;
		}

		/// <summary>
		/// Leaves the document with exactly one commission, for mechanic '755' in branch '01'. The
		/// delete keeps reruns from stacking rows, and the mechanic insert skips on conflict so it
		/// can run every time. In these tests a commission dated 1800-01-01 lets the annulment go
		/// ahead, while one dated 2026-12-01 blocks it.
		/// </summary>
		internal static void Comision(string psNumero, decimal pnComision, DateTime pdFecha)
		{
			Pantallas.Escalar("delete from comisionmecanicos where numerofactura = :p0", psNumero);
			Pantallas.Escalar("insert into mecanicos (codigomecanico, nombre, fechaingreso, fechanacimiento, codigociudad) values ('755', 'Mecánico', now(), '1990-01-01', '01') " +
				"on conflict do nothing");
			Pantallas.Escalar("insert into comisionmecanicos (numerofactura, codigomecanico, fecha, comision, sucursal) values (:p0, '755', :p1, :p2, '01')",
				psNumero, pdFecha, pnComision);
		}

		[Fact]
		public void AnulacionDeFacturaLaMarcaNulaAnulaSusBoletosYLeQuitaLosPuntosAlCliente()
		{
			// Invoice T5501 for loyalty customer 900, paid at the cashier. Its detail line of 2 ×
			// 50 = 100 matches the -100 points expected after annulment.
			DocumentosTest.Factura("T5501", ", correlativo_generado, cliente_exclusivo_id, pagadaencaja", true, 900, true);
			Pantallas.Escalar("insert into facturasdetalle (numerofactura, sucursal, codigoproducto, descripcion, cantidad, precioventa) values ('T5501', '01', 'P-1', 'Filtro', 2, 50)");
			Pantallas.Escalar("insert into lealtad.boletos (numerofactura, clienteid) values ('T5501', 900)");
			// Clears earlier point movements of the invoice so the join below can only find the
			// movement the annulment writes.
			Pantallas.Escalar("delete from lealtad.movimientos_puntos where numerodocumento = 'T5501'");
			using (Pantallas p = new Pantallas())
			{
				frmAnulacionFacturas f = AbrirFactura(p, "T5501");
				Assert.Equal("Ferretería Rojas", Pantallas.Control<UltraTextEditor>(f, "txtNombreCliente").Text);
				Assert.Equal("Contado", Pantallas.Control<UltraTextEditor>(f, "txtTipoFactura").Text);
				Assert.Equal("P-1", Pantallas.Control<UltraGrid>(f, "grdDetalle").Rows.Single().Cells["codigoproducto"].Value);

				// F9 asks for confirmation, which is answered Yes; exactly two messages are
				// expected from the whole run.
				p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes);
				Assert.Equal(2, p.Mensajes.Count);
				// One string joins the invoice's nula flag, its boleto's anulado flag and its
				// point movement. The expected values are points -100 for customer 900 with
				// concept ANULACION_DOCUMENTO.
				Assert.Equal("true|true|-100 900 ANULACION_DOCUMENTO", Pantallas.Escalar("select f.nula || '|' || b.anulado || '|' || m.puntos || ' ' || m.clienteid || ' ' || m.concepto " +
					"from facturas f, lealtad.boletos b, lealtad.movimientos_puntos m where f.numerofactura = 'T5501' and b.numerofactura = f.numerofactura and m.numerodocumento = f.numerofactura"));
				// After a successful annulment the number box is empty, ready for the next
				// invoice.
				Assert.Equal("", Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroFactura").Text);
			}
		}

		[Fact]
		public void AnulacionDeFacturaDeCreditoDevuelveSuExistenciaYCancelaSuCargo()
		{
			FacturacionNuevoFacturaTest.Cuenta("2151", "TALLER ANULADO", 600);
			// Stock of both invoiced products in branch 01 as one space-joined string. It is read
			// before invoicing, so equality afterwards shows the annulment put back exactly what
			// the invoice took.
			string sExistencias = "select string_agg(existencia::text, ' ' order by codigoproducto) from inventarios where codigoproducto in ('BUJ-002', 'FIL-001') and sucursal = '01'";
			object oExistencias = Pantallas.Escalar(sExistencias);
			using (Pantallas p = new Pantallas())
			{
				string sFactura = FacturacionNuevoFacturaTest.FacturarCredito(p, "TALLER ANULADO", "OC-153", "FIL-001", 2, "BUJ-002", 1);
				p.Responder(() => Pantallas.Tecla(AbrirFactura(p, sFactura), Keys.F9), DialogResult.Yes);
				Assert.Equal(oExistencias, Pantallas.Escalar(sExistencias));
				// The same lines must still invoice on credit after the annulment.
				Assert.NotNull(FacturacionNuevoFacturaTest.FacturarCredito(p, "TALLER ANULADO", "OC-154", "FIL-001", 2, "BUJ-002", 1));
				// The annulled invoice's cargo is offset on the account. The balance over all
				// movements is therefore 454.25, one invoice's worth rather than two.
				Assert.Equal(454.25m, Pantallas.Escalar("select sum(cargo - credito) from movimientosclientes where cuentacredito = 'CR-2151'"));
			}
		}

		[Fact]
		public void AnulacionDeFacturaDeExpertoConComisionAnuladaDescuentaLaComisionDeLosPuntos()
		{
			// Invoice T5502 for expert customer 901, with a commission of 20 dated so that it does
			// not block the annulment.
			DocumentosTest.Factura("T5502", ", correlativo_generado, cliente_experto_id, pagadaencaja", true, 901, true);
			Comision("T5502", 20, new DateTime(1800, 1, 1));
			Pantallas.Escalar("delete from lealtad.movimientos_puntos where numerodocumento = 'T5502'");
			using (Pantallas p = new Pantallas())
			{
				frmAnulacionFacturas f = AbrirFactura(p, "T5502");
				// Loading shows no message despite the commission row.
				Assert.Empty(p.Mensajes);
				p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes);
				// The points reversal for customer 901 is -80, with the commission taken into
				// account as the test name states.
				Assert.Equal(-80, Pantallas.Escalar("select puntos from lealtad.movimientos_puntos where numerodocumento = 'T5502' and clienteid = 901"));
			}
		}

		[Fact]
		public void AnulacionEnLaSucursalDeMayoreoLaQuitaDeMayoreo()
		{
			// Wholesale branch 80, plus the level-15 authorization row for user '0001' in that
			// branch.
			Pantallas.Escalar("insert into sucursales (numsucursal, descripcion, codigociudad) values ('80', 'Mayoreo', '01') on conflict do nothing");
			Pantallas.Escalar("insert into autorizaciones_sistema (username, sucursal, nivelautorizacion) values ('0001', '80', 15) on conflict do nothing");
			Pantallas.Escalar("delete from facturas where numerofactura = 'T5503'");
			Pantallas.Escalar("insert into facturas (numerofactura, sucursal, nombrecliente) values ('T5503', '80', 'Repuestos del Norte')");
			// The invoice is listed in mayoreo.facturas under both branch 80 and branch 01; only
			// the branch-80 row may disappear.
			Pantallas.Escalar("insert into mayoreo.facturas (numerofactura, sucursal) values ('T5503', '80'), ('T5503', '01') on conflict do nothing");
			using (Pantallas p = new Pantallas())
			{
				// Writes "80" into the main window's private sSucursal field through reflection,
				// so the form acts as the wholesale branch.
				typeof(frmPrincipal).GetField("sSucursal", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(p.Principal, "80");
				frmAnulacionFacturas f = AbrirFactura(p, "T5503");
				p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes);
				Assert.Equal("01", Pantallas.Escalar("select string_agg(sucursal, ',') from mayoreo.facturas where numerofactura = 'T5503'"));
				Assert.Equal(true, Pantallas.Escalar("select nula from facturas where numerofactura = 'T5503'"));
			}
			// Removes the branch-80 invoice, authorization and branch once the test has run.
			Pantallas.Escalar("delete from facturas where sucursal = '80'; delete from autorizaciones_sistema where sucursal = '80'; delete from sucursales where numsucursal = '80'");
		}

		[Fact]
		public void AnulacionDeFacturaRechazaLaQueTieneDocumentosQueDependenDeEllaOComisionONoExisteOYaEsNula()
		{
			// T5504 has exchange/return C5504 with a detail line referencing it, T5505 a
			// commission dated 2026-12-01, T5599 does not exist and T5506 is already nula.
			DocumentosTest.Factura("T5504");
			DocumentosTest.CambioDevolucion("C5504", ", numerodocumentoref", "T5504");
			Pantallas.Escalar("insert into cambiosdevolucionesdetalle (numerodocumento, sucursal, codigoproducto, cantidad, precioventa, tipotransaccion) " +
				"values ('C5504', '01', 'P-1', 1, 50, 'D')");
			DocumentosTest.Factura("T5505");
			Comision("T5505", 35, new DateTime(2026, 12, 1));
			DocumentosTest.Factura("T5506", ", nula", true);
			Pantallas.Escalar("delete from facturas where numerofactura = 'T5599'");
			using (Pantallas p = new Pantallas())
			{
				// Each number is loaded in its own form and its box then cleared; the array order
				// is the order of the expected messages.
				foreach (string sNumero in new[] { "T5504", "T5505", "T5599", "T5506" })
				{
					Pantallas.Control<UltraMaskedEdit>(AbrirFactura(p, sNumero), "txtNumeroFactura").Text = "";
				}
				Assert.Equal(new[] { "El numero de Cambio/Devolución C5504  dependen de él", "Este numero de factura tiene una comision, debe anular la comision primero",
					"Error: El número de factura ingresado no existe.", "Error: El número de factura ingresado pertenece a una factura que ha sido anulada anteriormente." },
					p.Mensajes.Select(m => m.Split('|')[0]));
				// No form that rejected its invoice enables cmdAnular.
				Assert.All(p.Principal.MdiChildren.OfType<frmAnulacionFacturas>(), f => Assert.False(Pantallas.Control<UltraButton>(f, "cmdAnular").Enabled));
			}
		}

		[Fact]
		public void AnularFacturaContabilizadaEnOrdenDeTrabajoOSinAutorizacionNoLaAnula()
		{
			// T5507 is processed by accounting, T5508 still has a detail row on work order 44, and
			// T5509 has neither.
			DocumentosTest.Factura("T5507", ", procesadocontablemente", true);
			DocumentosTest.Factura("T5508", ", ordentrabajoid", 44);
			Pantallas.Escalar("delete from taller.ordentrabajodetalle where ordentrabajoid = 44");
			Pantallas.Escalar("insert into taller.ordentrabajodetalle (ordentrabajoid, codigoproducto, cantidad, numerofactura, sucursal) values (44, 'P-1', 1, 'T5508', '01')");
			DocumentosTest.Factura("T5509");
			using (Pantallas p = new Pantallas())
			{
				p.Responder(() => Pantallas.Tecla(AbrirFactura(p, "T5507"), Keys.F9));
				p.Responder(() => Pantallas.Tecla(AbrirFactura(p, "T5508"), Keys.F9));
				frmAnulacionFacturas f = AbrirFactura(p, "T5509");
				// Answering No to the confirmation must leave T5509 as it is.
				p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.No);
				// Logs in employee 0009, who gets the no-authorization message, and only after the
				// confirmation has been answered Yes again.
				Pantallas.Control<UsersLogin>(p.Principal, "ulUsuario").CodigoEmpleado = "0009";
				p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes);

				// Only the first line of each message is compared, since some messages continue
				// past a newline.
				Assert.Equal(new[] { "La factura no.T5507 fue procesada por Contabilidad.", "No se puede anular esta factura, porque uno o mas de los productos siguen asociados a la orden de trabajo No.44!!!",
					"¿Está seguro que desea anular la factura No. T5509?", "¿Está seguro que desea anular la factura No. T5509?", "¡Usted no tiene autorización para Anular Facturas!" },
					p.Mensajes.Select(m => m.Split('|')[0].Split('\n')[0]));
				// None of the three invoices may end up nula.
				Assert.Equal(0L, Pantallas.Escalar("select count(*) from facturas where numerofactura in ('T5507', 'T5508', 'T5509') and nula"));
			}
		}

		[Fact]
		public void AnulacionDeCambioDevolucionMuestraSusLineasYLaAnula()
		{
			DocumentosTest.Factura("T5701");
			// Exchange/return C5701 on T5701, with header totals 100, 10, 13.5 and 103.5 that the
			// form must show.
			DocumentosTest.CambioDevolucion("C5701", ", numerodocumentoref, subtotal, descuento, impuesto, total", "T5701", 100m, 10m, 13.5m, 103.5m);
			Pantallas.Escalar("insert into cambiosdevolucionesdetalle (numerodocumento, sucursal, codigoproducto, cantidad, precioventa, tipotransaccion) " +
				"values ('C5701', '01', 'P-1', 1, 50, 'D'), ('C5701', '01', 'P-2', 1, 150, 'S')");
			using (Pantallas p = new Pantallas())
			{
				frmAnulacionCambioDevolucion f = p.Abrir<frmAnulacionCambioDevolucion>("Anulaciones", "Anulación de Cambio Devolución");
				UltraMaskedEdit txtNumeroDocumentoRef = Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroDocumentoRef");
				txtNumeroDocumentoRef.Text = "C5701";
				Enter(txtNumeroDocumentoRef);
				// Customer code, name, tax and total appear in the header boxes, with the tax and
				// total taken from the C5701 header.
				Assert.Equal("C-10|Ferretería Rojas|13.50|103.50", Pantallas.Control<UltraMaskedEdit>(f, "txtCodigoCliente").Text + "|" +
					Pantallas.Control<UltraTextEditor>(f, "txtNombreCliente").Text + "|" + Pantallas.Control<UltraTextEditor>(f, "txtImpuesto").Text + "|" +
					Pantallas.Control<UltraTextEditor>(f, "txtTotal").Text);
				// The 'D' detail line shows in the return grid and the 'S' line in the exchange
				// grid.
				Assert.Equal("P-1", Pantallas.Control<UltraGrid>(f, "grdDetalleDevolucion").Rows.Single().Cells["codigoproducto"].Value);
				Assert.Equal("P-2", Pantallas.Control<UltraGrid>(f, "grdDetalleCambio").Rows.Single().Cells["codigoproducto"].Value);

				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdAnular").PerformClick(), DialogResult.Yes);
				Assert.Contains("Cambio Devolución Fue Anulado", p.Mensajes.Last());
				Assert.Equal(true, Pantallas.Escalar("select nula from cambiosdevoluciones where numerodocumento = 'C5701'"));
			}
		}

		[Fact]
		public void AnulacionDeCambioDevolucionRechazaLaDependidaConComisionInexistenteContabilizadaYaNulaOSinAutorizacion()
		{
			DocumentosTest.Factura("T5701");
			DocumentosTest.CambioDevolucion("C5702", ", numerodocumentoref", "T5701");
			DocumentosTest.CambioDevolucion("C5703", ", numerodocumentoref", "C5702");
			Pantallas.Escalar("insert into cambiosdevolucionesdetalle (numerodocumento, sucursal, codigoproducto, cantidad, precioventa, tipotransaccion) " +
				"values ('C5703', '01', 'P-1', 1, 50, 'D')");
			DocumentosTest.CambioDevolucion("C5704", ", numerodocumentoref", "T5701");
			// Commission rows of an exchange/return use its number prefixed with "CD".
			Comision("CDC5704", 12, new DateTime(2026, 12, 1));
			Pantallas.Escalar("delete from cambiosdevoluciones where numerodocumento = 'C5799'");
			// C5705 is processed by accounting and C5706 is already nula, both referencing T5701.
			DocumentosTest.CambioDevolucion("C5705", ", numerodocumentoref, procesadocontablemente", "T5701", true);
			DocumentosTest.CambioDevolucion("C5706", ", numerodocumentoref, nula", "T5701", true);
			using (Pantallas p = new Pantallas())
			{
				frmAnulacionCambioDevolucion f = p.Abrir<frmAnulacionCambioDevolucion>("Anulaciones", "Anulación de Cambio Devolución");
				UltraMaskedEdit txtNumeroDocumentoRef = Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroDocumentoRef");
				UltraButton cmdAnular = Pantallas.Control<UltraButton>(f, "cmdAnular");
				// Every load goes through the same form, so cmdCancelar is clicked first to reset
				// it before the next number.
				Action<string> Cargar = psNumero =>
				{
					Pantallas.Evento(Pantallas.Control<UltraButton>(f, "cmdCancelar"), "Click");
					txtNumeroDocumentoRef.Text = psNumero;
					p.Responder(() => Enter(txtNumeroDocumentoRef));
				};
				// C5702 has C5703 depending on it, C5704 has a commission, and C5799 does not
				// exist.
				Cargar("C5702");
				Cargar("C5704");
				Cargar("C5799");
				Cargar("C5705");
				// Anular is clicked on C5705; the accounting message appears once in the
				// expectations.
				p.Responder(() => cmdAnular.PerformClick());
				Cargar("C5706");
				// Already-nula C5706 loads without a message, but confirming its annulment reports
				// that it was not annulled.
				p.Responder(() => cmdAnular.PerformClick(), DialogResult.Yes);
				Pantallas.Control<UsersLogin>(p.Principal, "ulUsuario").CodigoEmpleado = "0009";
				// With employee 0009 the confirmation is followed by the no-authorization message.
				Cargar("C5706");
				p.Responder(() => cmdAnular.PerformClick(), DialogResult.Yes);

				Assert.Equal(new[] { "Este numero de Cambio/Devolucion C5703 depende de él", "Este numero de Cambio/Devolución tiene una comision, debe anular la comision primero",
					"Error: El número de factura ingresado no existe.", "La CD no.C5705 fue procesado por Contabilidad.", "¿Está seguro que desea anular el  Cambio/Devolucion No. C5706?",
					"Cambio Devolución No Fue Anulado", "¿Está seguro que desea anular el  Cambio/Devolucion No. C5706?", "¡Usted no tiene autorización para Anular Cambios/Devoluciones!" },
					p.Mensajes.Select(m => m.Split('|')[0].Split('\n')[0]));
			}
		}
	}
}
