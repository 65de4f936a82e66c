/*
 * Drives the exchange/return form from a loaded invoice through to the rows it writes. Factura
 * seeds an invoice with one FIL-001 line, and Abrir or Devolver load it, with Devolver also
 * marking one unit to return. Linea adds new lines on the second tab, and Registrar presses F9 and
 * works the modal dialogs that follow through Dialogos. Dialogos polls the open forms on a
 * WinForms timer so its steps run while a dialog blocks the call that opened it. Expected totals
 * are subtotals plus 15%, as in 150 → 172.50.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galnelin.Bodega.V2.Facturacion.Components;
using Infragistics.Win.UltraWinTabControl;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Galnelin.Core.CambiosFiscales;
using Galnelin.Core.CambiosFiscales.Reportes.Facturacion.Reportes.Repetir_Nota_Credito;
using Infragistics.Win.Misc;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	/// <summary>
	/// Same xUnit collection as AnulacionesTest, so the two classes do not run in parallel.
	/// </summary>
	[Collection("Pantallas")]
	public class CambioDevolucionTest
	{
		/// <summary>
		/// An invoice of Ferretería Rojas with its fiscal code: two FIL-001 at 150; its earlier exchanges/returns and credit
		/// notes are gone.
		/// </summary>
		private static void Factura(string psNumero)
		{
			// Detail rows are deleted through a subquery on the headers, so each detail delete
			// runs before its header delete; in the other order the subquery would find nothing.
			Pantallas.Escalar("delete from cambiosdevolucionesdetalle where numerodocumento in (select numerodocumento from cambiosdevoluciones where numerodocumentoref = :p0); " +
				"delete from cambiosdevoluciones where numerodocumentoref = :p0; delete from notascreditodetalle where numeronota in " +
				"(select numeronota from notascredito where numerodocumentoref = :p0); delete from notascredito where numerodocumentoref = :p0", psNumero);
			// DocumentosTest.Factura takes the extra column list followed by its values: fiscal
			// code, billing type, seller 01-01 and today's emission date.
			DocumentosTest.Factura(psNumero, ", cai, tipofacturacion, codigovendedor, fechaemision", "CAI-1", "Detallista", "01-01", DateTime.Now);
			// Two FIL-001 at 150; returning one unit is worth 150, or 172.50 with tax, which most
			// tests below start from.
			Pantallas.Escalar("insert into facturasdetalle (numerofactura, sucursal, codigoproducto, descripcion, cantidad, precioventa) values (:p0, '01', 'FIL-001', 'FILTRO DE ACEITE', 2, 150)", psNumero);
		}

		/// <summary>
		/// Opens a new form from the Devoluciones menu and loads the number with Return under
		/// Responder, so messages from the load land in p.Mensajes.
		/// </summary>
		private static frmCambioDevolucion Abrir(Pantallas p, string psNumero)
		{
			frmCambioDevolucion f = p.Abrir<frmCambioDevolucion>("Devoluciones", "Cambio/Devolución");
			UltraMaskedEdit txtNumeroDocumentoRef = Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroDocumentoRef");
			txtNumeroDocumentoRef.Text = psNumero;
			p.Responder(() => Pantallas.Evento(txtNumeroDocumentoRef, "KeyDown", new KeyEventArgs(Keys.Return)));
			return f;
		}

		/// <summary>
		/// Runs the action answering its message boxes Yes and working the dialogs it opens, in turn, with the steps.
		/// </summary>
		internal static void Dialogos(Pantallas p, Action pAccion, params Action<Form>[] pPasos)
		{
			// Index of the next step; dialogs found after the last step is used are only marked as
			// seen.
			int iPaso = 0;
			// A dialog stays open across several ticks, so each one is remembered to make sure it
			// gets only one step.
			HashSet<Form> hsVistos = new HashSet<Form>();
			// A WinForms timer ticks through the UI thread's message loop, which a modal dialog
			// keeps running, so the handler fires while ShowDialog is still blocking inside the
			// action.
			Timer tTimer = new Timer { Interval = 50 };
			tTimer.Tick += (sender, e) =>
			{
				// Picks modal forms other than message boxes, recognised by the type name
				// MessageBoxForm. ToList takes a snapshot because a step may close a dialog and
				// change OpenForms mid-loop.
				foreach (Form fDialogo in Application.OpenForms.Cast<Form>().Where(d => d.Modal && d.GetType().Name != "MessageBoxForm" && !hsVistos.Contains(d)).ToList())
				{
					hsVistos.Add(fDialogo);
					if (iPaso < pPasos.Length)
					{
						// Steps go to dialogs in order of appearance, so callers must pass them in
						// the order the action opens the dialogs.
						pPasos[iPaso++](fDialogo);
					}
				}
			};
			tTimer.Start();
			try
			{
				// Respuesta is set to Yes before Responder runs the action, since no answers are
				// passed to it here.
				p.Respuesta = DialogResult.Yes;
				p.Responder(pAccion);
			}
			finally
			{
				// Stopping and disposing in finally keeps the timer from reaching dialogs of later
				// tests when the action throws.
				tTimer.Stop();
				tTimer.Dispose();
			}
		}

		/// <summary>
		/// F9 with the seller 01-01: the supervisor's authorization with a reason and the observations, and the credit
		/// note's recipient.
		/// </summary>
		private static void Registrar(Pantallas p, frmCambioDevolucion f, string psObservaciones)
		{
			// Seller 01-01 is chosen before F9 so the document is registered under it.
			Pantallas.Control<UltraCombo>(f, "cbxCodigoVendedor").Value = "01-01";
			// If the action opens only one dialog, the second step is never used.
			Dialogos(p, () => Pantallas.Tecla(f, Keys.F9), d =>
			{
				Pantallas.Control<UltraCombo>(d, "cbxMotivo").Value = 1;
				Pantallas.Control<UltraTextEditor>(d, "txtObservaciones").Text = psObservaciones;
				Pantallas.Control<UltraButton>(d, "cmdAceptar").PerformClick();
			}, d =>
			{
				((frmDatosAdicionalesCliente)d).txtNumeroDocumento.Text = "0501-1980-00001";
				((frmDatosAdicionalesCliente)d).txtNombreCliente.Text = "Juan Pérez";
				((frmDatosAdicionalesCliente)d).AcceptButton.PerformClick();
			});
		}

		/// <summary>
		/// Selects the Cambio tab and enters a line of the product and quantity in the invoice-line grid.
		/// </summary>
		private static UltraGridRow Linea(Pantallas p, frmCambioDevolucion f, string psProducto, int piCantidad)
		{
			Pantallas.Control<UltraTabControl>(f, "ultraTabControl1").SelectedTab = Pantallas.Control<UltraTabControl>(f, "ultraTabControl1").Tabs[1];
			// Reuses the new-invoice tests' line helper on the grid embedded in cDetalleFactura1
			// and returns the row it fills.
			return FacturacionNuevoTest.Linea(p, Pantallas.Control<cDetalleFactura>(f, "cDetalleFactura1").grdDetalle, psProducto, piCantidad);
		}

		/// <summary>
		/// Types the text and then '%' in the line's discount cell.
		/// </summary>
		private static void Porcentaje(Pantallas p, UltraGridRow r, string psTexto, params DialogResult[] pRespuestas)
		{
			// Cleared first so p.Mensajes.First() in the tests is the first message of this
			// attempt.
			p.Mensajes.Clear();
			p.Responder(() =>
			{
				// Activating the cell and entering edit mode puts the text into the grid's editing
				// control, where the key events below are raised.
				r.Cells["descuento"].Activate();
				r.Grid.PerformAction(UltraGridAction.EnterEditMode);
				r.Grid.EditingControl.Text = psTexto;
				Pantallas.Evento(r.Grid.EditingControl, "KeyPress", new KeyPressEventArgs('%'));
				// Shift+D5 is the key that types '%' on a US layout, so the KeyUp on the grid
				// mirrors the KeyPress sent to the editor.
				Pantallas.Evento(r.Grid, "KeyUp", new KeyEventArgs(Keys.D5 | Keys.Shift));
			}, pRespuestas);
		}

		/// <summary>
		/// Returns one line of invoice T7xxx's FIL-001 (172.50 with tax), the invoice made out to the loyalty customer given.
		/// </summary>
		private static frmCambioDevolucion Devolver(Pantallas p, string psNumero, int piClienteExclusivo = 0)
		{
			// Factura removes earlier exchanges and notes of the invoice, so nothing has been
			// returned from it yet.
			Factura(psNumero);
			// 0 by default; the promotion, combo and lot tests pass 1 to give the invoice a
			// loyalty customer.
			Pantallas.Escalar("update facturas set cliente_exclusivo_id = :p1 where numerofactura = :p0", psNumero, piClienteExclusivo);
			frmCambioDevolucion f = Abrir(p, psNumero);
			// The invoice has a single detail line, so this reads its only transaction number.
			int iTransaccion = Convert.ToInt32(Pantallas.Escalar("select numerotransaccion from facturasdetalle where numerofactura = :p0", psNumero));
			UltraGrid grdDetalleDevolucion = Pantallas.Control<UltraGrid>(f, "grdDetalleDevolucion");
			// The invoice line is picked by transaction number first, and only then is the
			// quantity set to 1 of its 2.
			p.Responder(() => grdDetalleDevolucion.Rows[0].Cells["numerotransaccion"].Value = iTransaccion);
			p.Responder(() => grdDetalleDevolucion.Rows[0].Cells["cantidad"].Value = 1);
			return f;
		}

		[Fact]
		public void DescuentoEnPorcentajeSobreElDescuentoObligatorioConAutorizacion()
		{
			// T7-FRE at 200 with a mandatory discount of 0.10 in branch 01; on conflict lets
			// reruns keep the existing rows.
			Pantallas.Escalar("insert into productos (codigoproducto, descripcion) values ('T7-FRE', 'FRENO DE DISCO') on conflict do nothing; " +
				"insert into inventarios (codigoproducto, sucursal, existencia, precioventa, precioflota, preciomayorista) values ('T7-FRE', '01', 10, 200, 190, 180) on conflict do nothing; " +
				"insert into autorizaciones_precio.descuentos_obligatorios values ('T7-FRE', '01', 0.10, false, true) on conflict do nothing");
			using (Pantallas p = new Pantallas())
			{
				frmCambioDevolucion f = Devolver(p, "T7004");
				UltraGridRow r = Linea(p, f, "T7-FRE", 1);
				// The mandatory 10% of 200 shows as a 20.00 discount, with changes to it allowed.
				Assert.Equal("20.00 True 10.00", r.Cells["descuento"].Value + " " + r.Cells["permitir_cambio_descuento"].Value + " " + r.Cells["porcentaje_descuento_obligatorio"].Value);
				// 5% is below the mandatory 10% and is refused.
				Porcentaje(p, r, "5");
				Assert.Equal("No puede bajar el descuento.\nDebe dar por lo menos un 10.00% de Descuento.", p.Mensajes.First().Split('|')[0]);
				// Text before the '%' that is not a number is refused as well.
				Porcentaje(p, r, "abc");
				Assert.Equal("El dato ingresado antes del porcentaje debe ser un numero.", p.Mensajes.First().Split('|')[0]);
				// Without user 0001's level-15 row, 15% is over the allowed limit. The answers are
				// OK to that notice and No to the offer to enter a password, so the discount stays
				// 20.00.
				Pantallas.Escalar("delete from autorizaciones_sistema where username = '0001' and nivelautorizacion = 15");
				try
				{
					Porcentaje(p, r, "15", DialogResult.OK, DialogResult.No);
				}
				finally
				{
					// Restored in finally, in branch 01, so later tests keep the authorization
					// even when this step fails.
					Pantallas.Escalar("insert into autorizaciones_sistema (username, sucursal, nivelautorizacion) values ('0001', '01', 15)");
				}
				Assert.Equal("El descuento que desea ingresar es mayor al permitido por la gerencia.\n|Usted no tiene permisos para dar ese precio, ¿Desea ingresar clave?",
					string.Join("|", p.Mensajes.Take(2).Select(m => m.Split('|')[0])));
				Assert.Equal("20.00", Convert.ToString(r.Cells["descuento"].Value));
				// With the authorization back, 15% of 200 gives discount 30.00, subtotal 170.00
				// and total 170 × 1.15 = 195.50.
				Porcentaje(p, r, "15");
				Assert.Equal("30.00 170.00 195.50", Convert.ToDecimal(r.Cells["descuento"].Value).ToString("0.00") + " " + r.Cells["subtotal"].Value + " " + Pantallas.Control<cDetalleFactura>(f, "cDetalleFactura1").Total);
				// Back at 10%: 20.00, 180.00 and 180 × 1.15 = 207.00. Total covers only the new
				// lines, not the returned unit.
				Porcentaje(p, r, "10");
				Assert.Equal("20.00 180.00 207.00", Convert.ToDecimal(r.Cells["descuento"].Value).ToString("0.00") + " " + r.Cells["subtotal"].Value + " " + Pantallas.Control<cDetalleFactura>(f, "cDetalleFactura1").Total);
			}
		}

		[Fact]
		public void DevolucionDeUnaLineaDeFactura()
		{
			Factura("T7001");
			// Read before the return so the check can expect exactly one unit more.
			decimal dExistencia = Convert.ToDecimal(Pantallas.Escalar("select existencia from inventarios where codigoproducto = 'FIL-001' and sucursal = '01'"));
			using (Pantallas p = new Pantallas())
			{
				frmCambioDevolucion f = Abrir(p, "T7001");
				Assert.Empty(p.Mensajes);
				Assert.Equal("Ferretería Rojas", Pantallas.Control<UltraTextEditor>(f, "txtNombreCliente").Text);
				Assert.Equal("FIL-001", Pantallas.Control<UltraGrid>(f, "grdDetalleDocumento").Rows.Single().Cells["codigoproducto"].Value);
				int iTransaccion = Convert.ToInt32(Pantallas.Escalar("select numerotransaccion from facturasdetalle where numerofactura = 'T7001'"));
				UltraGrid grdDetalleDevolucion = Pantallas.Control<UltraGrid>(f, "grdDetalleDevolucion");
				p.Responder(() => grdDetalleDevolucion.Rows[0].Cells["numerotransaccion"].Value = iTransaccion);
				p.Responder(() => grdDetalleDevolucion.Rows[0].Cells["cantidad"].Value = 1);
				Assert.Empty(p.Mensajes);
				// One FIL-001 at 150 returned: subtotal -150.00 and total -150 × 1.15 = -172.50,
				// negative because only goods come back.
				Assert.Equal("-150.00|-172.50", Pantallas.Control<UltraTextEditor>(f, "txtSubTotal").Text + "|" + Pantallas.Control<UltraTextEditor>(f, "txtTotal").Text);
				Registrar(p, f, "Filtro defectuoso");
				Assert.StartsWith("¡Se Generó la Devolución No: CD01-", p.Mensajes.Last());
				// The header keeps the negative totals and a single 'D' line of one unit,
				// referencing the invoice.
				Assert.Equal("T7001|-150.00|-172.50|D FIL-001 1.00", Pantallas.Escalar("select c.numerodocumentoref || '|' || c.subtotal || '|' || c.total || '|' || " +
					"d.tipotransaccion || ' ' || d.codigoproducto || ' ' || d.cantidad from cambiosdevoluciones c join cambiosdevolucionesdetalle d using (numerodocumento, sucursal) " +
					"where c.numerodocumentoref = 'T7001'"));
				// The credit note holds 172.50 as a positive amount, for the recipient typed in
				// the second dialog.
				Assert.Equal("172.50|Juan Pérez|FIL-001 1 150.00", Pantallas.Escalar("select n.total || '|' || n.nombrecliente || '|' || d.codigoproducto || ' ' || " +
					"d.cantidad || ' ' || d.precioventa from notascredito n join notascreditodetalle d using (numeronota) where n.numerodocumentoref = 'T7001'"));
				// The returned unit goes back into branch 01 stock.
				Assert.Equal(dExistencia + 1, Convert.ToDecimal(Pantallas.Escalar("select existencia from inventarios where codigoproducto = 'FIL-001' and sucursal = '01'")));

				// Reprint of the credit note: first with no number, then with one that does not
				// exist, then with the real one.
				frmRepetirNotaCredito r = p.Abrir<frmRepetirNotaCredito>("Reportes", "Repetir Nota de Crédito");
				TextBox txtNumero = Pantallas.Control<TextBox>(r, "txtNumero");
				Button cmdImprimir = Pantallas.Control<Button>(r, "cmdImprimir");
				p.Mensajes.Clear();
				p.Responder(() => cmdImprimir.PerformClick());
				txtNumero.Text = "CD99-99999";
				p.Responder(() => cmdImprimir.PerformClick());
				Assert.Equal("Debe ingresar un número de cambio/devolución.|El número de cambio/devolución no existe.", string.Join("|", p.Mensajes.Select(m => m.Split('|')[0])));
				txtNumero.Text = Convert.ToString(Pantallas.Escalar("select numerodocumento from cambiosdevoluciones where numerodocumentoref = 'T7001'"));
				cmdImprimir.PerformClick();
				// Paginas reads the text of the last report window opened as an MDI child; it must
				// show the heading, the number, the product and -172.50.
				string sNota = ComisionesTest.Paginas(p.Principal.MdiChildren.OfType<Galnelin.Reportes.frmReporteador>().Last());
				Assert.True(sNota.Contains("NOTA DE DÉBITO / CRÉDITO") && sNota.Contains(txtNumero.Text) && sNota.Contains("FILTRO DE ACEITE") && sNota.Contains("-172.50"), sNota);
			}
		}
		[Fact]
		public void CambioDeUnaFacturaConMecanicoLoLlevaALasOpciones()
		{
			Factura("T7012");
			// A commission of mechanic 755 on the invoice, which loading for exchange carries into
			// both the options box and its CodigoMecanico property.
			AnulacionesTest.Comision("T7012", 20, DateTime.Now);
			using (Pantallas p = new Pantallas())
			{
				frmCambioDevolucion f = Abrir(p, "T7012");
				Assert.Equal("755|755", Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1").txtCodigoMecanico.Text + "|" +
					Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1").CodigoMecanico);
			}
		}

		[Fact]
		public void CambioDeIgualValorSinNotaNiFactura()
		{
			using (Pantallas p = new Pantallas())
			{
				frmCambioDevolucion f = Devolver(p, "T7005");
				// One FIL-001 taken for the one returned makes the difference 0.00 before and
				// after tax.
				Linea(p, f, "FIL-001", 1);
				Assert.Equal("0.00|0.00", Pantallas.Control<UltraTextEditor>(f, "txtSubTotalDiferencia").Text + "|" + Pantallas.Control<UltraTextEditor>(f, "txtTotalDiferencia").Text);
				Registrar(p, f, "Cambia filtro defectuoso");
				Assert.StartsWith("¡Se Generó el Cambio/Devolución No: CD01-", p.Mensajes.Last());
				Assert.Equal("0.00|D FIL-001 1.00;S FIL-001 1.00", Pantallas.Escalar("select c.total || '|' || string_agg(d.tipotransaccion || ' ' || d.codigoproducto || ' ' || d.cantidad, ';' " +
					"order by d.tipotransaccion) from cambiosdevoluciones c join cambiosdevolucionesdetalle d using (numerodocumento, sucursal) where c.numerodocumentoref = 'T7005' group by c.total"));
				// An even exchange writes no credit note.
				Assert.Equal(0L, Pantallas.Escalar("select count(*) from notascredito where numerodocumentoref = 'T7005'"));
				frmRptRepeticionDevolucion r = p.Abrir<frmRptRepeticionDevolucion>("Reportes", "Repetir Cambio/Devolución");
				Pantallas.Control<UltraMaskedEdit>(r, "txtNumeroDoc").Text = Convert.ToString(Pantallas.Escalar("select numerodocumento from cambiosdevoluciones where numerodocumentoref = 'T7005'"));
				string sComprobante = null;
				// The reprint opens the report viewer as a dialog; the step reads its pages and
				// closes it so the F11 call can return.
				Pantallas.EnDialogo<Galnelin.Reportes.frmReporteador>(() => Pantallas.Tecla(r, Keys.F11), d =>
				{
					sComprobante = ComisionesTest.Paginas(d);
					d.Close();
				});
				Assert.Contains("FILTRO DE ACEITE", sComprobante);
			}
		}

		[Fact]
		public void DevolucionDeLoQueSeLlevoEnUnCambioAnteriorHalladoConF2()
		{
			Factura("T7006");
			// Builds exchange T7C06 on T7006 by hand: one FIL-001 returned ('D') and two BUJ-002
			// taken ('S'). Any exchange with that number, or referencing it, is removed first.
			Pantallas.Escalar("delete from cambiosdevolucionesdetalle where numerodocumento in (select numerodocumento from cambiosdevoluciones where 'T7C06' in (numerodocumento, " +
				"numerodocumentoref)); delete from cambiosdevoluciones where 'T7C06' in (numerodocumento, numerodocumentoref); insert into cambiosdevoluciones (numerodocumento, sucursal, numerodocumentoref, nombrecliente, total) values ('T7C06', '01', 'T7006', " +
				"'Ferretería Rojas', 0); insert into cambiosdevolucionesdetalle (numerodocumento, sucursal, codigoproducto, descripcion, cantidad, precioventa, tipotransaccion) values " +
				"('T7C06', '01', 'FIL-001', 'FILTRO DE ACEITE', 1, 150, 'D'), ('T7C06', '01', 'BUJ-002', 'BUJIA DE IRIDIO', 2, 95, 'S')");
			using (Pantallas p = new Pantallas())
			{
				frmCambioDevolucion f = p.Abrir<frmCambioDevolucion>("Devoluciones", "Cambio/Devolución");
				UltraMaskedEdit txtNumeroDocumentoRef = Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroDocumentoRef");
				// F2 in the number box opens the document search. The step filters on number T7006
				// and presses F4 then F9 there, which must put T7006 back in the box.
				Pantallas.EnDialogo<frmBuscarDocumento>(() => Pantallas.Evento(txtNumeroDocumentoRef, "KeyDown", new KeyEventArgs(Keys.F2)), d =>
				{
					Pantallas.Control<UltraCheckEditor>(d, "chkNumeroDoc").Checked = true;
					Pantallas.Control<UltraTextEditor>(d, "txtNumeroDoc").Text = "T7006";
					Pantallas.Tecla(d, Keys.F4);
					Pantallas.Tecla(d, Keys.F9);
				});
				Assert.Equal("T7006", txtNumeroDocumentoRef.Text);
				// With the type switched to exchange/return, the same box loads T7C06 as the
				// referenced document and lists both its lines.
				Pantallas.Control<UltraCombo>(f, "cbxTipoDocumentoRef").Text = "Cambio/Devolución";
				txtNumeroDocumentoRef.Text = "T7C06";
				p.Responder(() => Pantallas.Evento(txtNumeroDocumentoRef, "KeyDown", new KeyEventArgs(Keys.Return)));
				Assert.Equal("Ferretería Rojas|FIL-001 D;BUJ-002 S", Pantallas.Control<UltraTextEditor>(f, "txtNombreCliente").Text + "|" + string.Join(";",
					Pantallas.Control<UltraGrid>(f, "grdDetalleDocumento").Rows.Cast<UltraGridRow>().Select(r => r.Cells["codigoproducto"].Value + " " + r.Cells["tipotransaccion"].Value)));
				UltraGrid grdDetalleDevolucion = Pantallas.Control<UltraGrid>(f, "grdDetalleDevolucion");
				int iDevuelta = Convert.ToInt32(Pantallas.Escalar("select numerotransaccion from cambiosdevolucionesdetalle where numerodocumento = 'T7C06' and tipotransaccion = 'D'"));
				// The 'D' line of the earlier exchange is refused, since only what it gave out can
				// be returned.
				p.Responder(() => grdDetalleDevolucion.Rows[0].Cells["numerotransaccion"].Value = iDevuelta);
				Assert.Equal("Error: La transacción seleccionada no corresponde a una Salida.", p.Mensajes.Single().Split('|')[0]);
				// Relies on the 'S' line's transaction number being one above the 'D' line's, as
				// both were inserted in one statement with 'D' first.
				p.Responder(() => grdDetalleDevolucion.Rows[0].Cells["numerotransaccion"].Value = iDevuelta + 1);
				p.Responder(() => grdDetalleDevolucion.Rows[0].Cells["cantidad"].Value = 1);
				// One BUJ-002 at 95: -95.00 and -95 × 1.15 = -109.25.
				Assert.Equal("-95.00|-109.25", Pantallas.Control<UltraTextEditor>(f, "txtSubTotal").Text + "|" + Pantallas.Control<UltraTextEditor>(f, "txtTotal").Text);
				Registrar(p, f, "Bujia sobrante");
				Assert.StartsWith("¡Se Generó la Devolución No: CD01-", p.Mensajes.Last());
				// The new return references T7C06, not the original invoice.
				Assert.Equal("T7C06|-109.25|D BUJ-002 1.00", Pantallas.Escalar("select c.numerodocumentoref || '|' || c.total || '|' || d.tipotransaccion || ' ' || d.codigoproducto || ' ' || " +
					"d.cantidad from cambiosdevoluciones c join cambiosdevolucionesdetalle d using (numerodocumento, sucursal) where c.numerodocumentoref = 'T7C06'"));
			}
		}

		[Fact]
		public void CambioDeMayorValorConLasOpcionesDeLaNuevaFactura()
		{
			Pantallas.Escalar("insert into mecanicos (codigomecanico, nombre, fechaingreso, fechanacimiento, codigociudad) values ('T7M', 'Mecánico Rojas', now(), '1990-01-01', '01') " +
				"on conflict do nothing");
			using (Pantallas p = new Pantallas())
			{
				frmCambioDevolucion f = Devolver(p, "T7007");
				// Two BUJ-002 at 95 = 190 against the 150 returned give a difference of 40.00, or
				// 40 × 1.15 = 46.00 with tax.
				Linea(p, f, "BUJ-002", 2);
				Assert.Equal("40.00|46.00", Pantallas.Control<UltraTextEditor>(f, "txtSubTotalDiferencia").Text + "|" + Pantallas.Control<UltraTextEditor>(f, "txtTotalDiferencia").Text);
				cOpcionesFactura o = Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1");
				// The options start with the original invoice's seller.
				Assert.Equal("01-01", o.CodigoVendedor);
				o.txtCodigoMecanico.Text = "T7M";
				// The mechanic code is checked on Validated, which is raised here by hand.
				p.Responder(() => Pantallas.Evento(o.txtCodigoMecanico, "Validated"));
				// Checking Exento opens the exoneration dialog, where constancia CONST-77 is
				// entered and accepted.
				Pantallas.EnDialogo<frmDatosExonerados>(() => o.chkExento.Checked = true, d =>
				{
					d.txtConstancia.Text = "CONST-77";
					d.AcceptButton.PerformClick();
				});
				o.txtDias.Value = 15;
				o.cmbIdentificacion.Value = 2;
				o.rtnCliente.Text = "08011990123456";
				o.txtObservaciones.Text = "Exenta por constancia";
				Assert.Empty(p.Mensajes);
				Registrar(p, f, "Cambia por bujias");
				Assert.StartsWith("¡Se Generó el Cambio/Devolución No: CD01-", p.Mensajes.Last());
				// The new invoice is linked through numeronotacreditoasociada to a credit note of
				// T7007. It keeps every option: total 190 × 1.15 = 218.50, the exoneration, 15
				// credit days, the observations, and the seller and mechanic commissions.
				Assert.Equal("218.50|CONST-77 Constancia 15|Exenta por constancia|01-01|T7M", Pantallas.Escalar("select f.total || '|' || f.carnetexoneracion || ' ' || " +
					"f.tipodocumentoexonerado || ' ' || f.diascredito || '|' || f.observaciones || '|' || v.codigovendedor || '|' || m.codigomecanico from facturas f " +
					"join notascredito n on n.numeronota = f.numeronotacreditoasociada join comisionvendedores v on v.numerofactura = f.numerofactura join comisionmecanicos m on m.numerofactura = f.numerofactura " +
					"where n.numerodocumentoref = 'T7007'"));
				Assert.Equal("-172.50|D FIL-001 1.00", Pantallas.Escalar("select c.total || '|' || d.tipotransaccion || ' ' || d.codigoproducto || ' ' || d.cantidad " +
					"from cambiosdevoluciones c join cambiosdevolucionesdetalle d using (numerodocumento, sucursal) where c.numerodocumentoref = 'T7007' and d.tipotransaccion = 'D'"));
				// Among the notes referencing T7007, the one for 172.50 is the note for the
				// returned filter, and the new invoice points to it.
				string sNota = Convert.ToString(Pantallas.Escalar("select numeronota from notascredito where numerodocumentoref = 'T7007' and total = 172.50"));
				Assert.Equal("BUJ-002 2.00 95.00", Pantallas.Escalar("select d.codigoproducto || ' ' || d.cantidad || ' ' || d.precioventa " +
					"from facturas f join facturasdetalle d using (numerofactura, sucursal) where f.numeronotacreditoasociada = :p0", sNota));
				// That note is booked in the customer's movements as an N/C credit of 172.50.
				Assert.Equal("N/C 172.50", Pantallas.Escalar("select tipodocumento || ' ' || credito from movimientosclientes where numerodocumento = :p0", sNota));
			}
		}

		[Fact]
		public void MensajesDeLasOpcionesDeLaFacturaYCancelarConF8()
		{
			// Branch 02 and seller T7-02 belonging to it, for the wrong-branch seller message.
			Pantallas.Escalar("insert into sucursales values ('02', 'Sucursal Norte', '01') on conflict do nothing; " +
				"insert into vendedores (codigovendedor, nombre, sucursal, fechaingreso) values ('T7-02', 'Vendedor de Otra', '02', now()) on conflict do nothing");
			using (Pantallas p = new Pantallas())
			{
				frmCambioDevolucion f = Devolver(p, "T7008");
				Pantallas.Control<UltraTabControl>(f, "ultraTabControl1").SelectedTab = Pantallas.Control<UltraTabControl>(f, "ultraTabControl1").Tabs[1];
				cOpcionesFactura o = Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1");
				// Sets a box's text and raises Validated under Responder, since these option boxes
				// report their errors on Validated.
				Action<Control, string> Validar = (c, t) => { c.Text = t; p.Responder(() => Pantallas.Evento(c, "Validated")); };
				// Unknown seller, then a seller of branch 02, then an empty seller.
				Validar(o.txtCodigoVendedor, "99-99");
				Validar(o.txtCodigoVendedor, "T7-02");
				Validar(o.txtCodigoVendedor, "");
				// A valid seller is restored without validating, so no message is added.
				o.txtCodigoVendedor.Text = "01-01";
				Validar(o.txtCodigoMecanico, "NO-EXISTE");
				o.txtCodigoMecanico.Text = "";
				// The exemption dialog is accepted with only an order number. Clearing txtExento
				// and validating then gives the missing-exemption message.
				p.Responder(() => Pantallas.EnDialogo<frmDatosExonerados>(() => o.chkExento.Checked = true, d =>
				{
					d.txtOrden.Text = "OC-9";
					d.AcceptButton.PerformClick();
				}));
				Validar(o.txtExento, "");
				// Distinct drops repeated messages so each expected text appears once.
				Assert.Equal(new[] { "El código de vendedor ingresado, no ha podido ser verificado. Revise el mismo en busca de un posible Error.",
					"¡No puede Facturar en ésta Sucursal!\nEl código de vendedor ingresado no pertenece a la sucursal: 01\nNo es un televendedor y No tiene permiso para realizar esta Operación.",
					"El codigo de vendedor no ha sido ingresado.",
					"El código de mecanico ingresado, no ha podido ser verificado. Revise el mismo en busca de un posible Error.",
					"Debe ingresar el numero de Carnet u Orden de Exención de Impuesto." }, p.Mensajes.Select(m => m.Split('|')[0]).Distinct());
				string sMensaje = "";
				// IsOk fails while the options hold errors, reporting the reason through the ref
				// string.
				Assert.False(o.IsOk(ref sMensaje));
				Assert.StartsWith("Error en las opciones de la factura.", sMensaje);
				o.txtExento.Text = "OC-9";
				// F8 cancels the document and enables the number box again for a new one.
				p.Responder(() => Pantallas.Tecla(f, Keys.F8));
				Assert.True(Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroDocumentoRef").Enabled);
			}
		}

		[Fact]
		public void PromocionesDeLasLineasYBorradoConElObsequio()
		{
			// Clears all promotions so only the two created below can apply to the new lines.
			Pantallas.Escalar("insert into productos (codigoproducto, descripcion) values ('T7-OFE', 'AMORTIGUADOR'), ('T7-DOS', 'LIMPIAPARABRISAS') on conflict do nothing; " +
				"insert into inventarios (codigoproducto, sucursal, existencia, precioventa, precioflota, preciomayorista) values ('T7-OFE', '01', 10, 200, 190, 180), " +
				"('T7-DOS', '01', 10, 50, 45, 40) on conflict do nothing; delete from lealtad.promociones_productos; delete from lealtad.promociones");
			// OFERTA 10 (type 2) goes on T7-OFE and COMPRE 1 LLEVE 1 (type 4) on T7-DOS; their ids
			// feed the expectations.
			int iOferta = Convert.ToInt32(Pantallas.Escalar("insert into lealtad.promociones (descripcion, tipo_promocion, porcentaje_sobre_precio_oferta) values ('OFERTA 10', 2, 10) returning promocionid"));
			int iDos = Convert.ToInt32(Pantallas.Escalar("insert into lealtad.promociones (descripcion, tipo_promocion, compre_x_unidades, lleve_y_unidades) values ('COMPRE 1 LLEVE 1', 4, 1, 1) returning promocionid"));
			Pantallas.Escalar("insert into lealtad.promociones_productos values (:p0, 'T7-OFE'), (:p1, 'T7-DOS')", iOferta, iDos);
			using (Pantallas p = new Pantallas())
			{
				frmCambioDevolucion f = Devolver(p, "T7009", 1);
				cDetalleFactura cDetalle = Pantallas.Control<cDetalleFactura>(f, "cDetalleFactura1");
				UltraGridRow r = Linea(p, f, "T7-OFE", 1);
				UltraGridRow rDos = Linea(p, f, "T7-DOS", 2);
				// Sorted as text, buying two T7-DOS adds a 'C' line of 2 next to the 'N' line of
				// 2. T7-OFE is priced at 180.00, not its 200, and no line allows a price change.
				Assert.Equal("T7-DOS C 2 50.00 False;T7-DOS N 2 50.00 False;T7-OFE N 1 180.00 False", string.Join(";", cDetalle.grdDetalle.Rows.Cast<UltraGridRow>().Select(x =>
					x.Cells["codigoproducto"].Value + " " + x.Cells["tipo"].Value + " " + x.Cells["cantidad"].Value + " " + x.Cells["precioventa"].Value + " " + x.Cells["permitir_cambio_precio"].Value).OrderBy(x => x)));
				// Deleting the T7-DOS row also removes its 'C' line, leaving T7-OFE alone at 180 ×
				// 1.15 = 207.00.
				p.Responder(() => rDos.Delete(false));
				Assert.Equal("T7-OFE 207.00", string.Join(";", cDetalle.grdDetalle.Rows.Cast<UltraGridRow>().Select(x => x.Cells["codigoproducto"].Value)) + " " + cDetalle.Total);
				Registrar(p, f, "Cambia por amortiguador");
				// The new invoice records T7-OFE at 180.00 and one applied-promotion row for
				// OFERTA 10 with tipo_promocion 1.
				Assert.Equal("207.00|T7-OFE 1.00 180.00|" + iOferta + " 1", Pantallas.Escalar("select f.total || '|' || d.codigoproducto || ' ' || d.cantidad || ' ' || d.precioventa || '|' || " +
					"a.promocion_id || ' ' || a.tipo_promocion from facturas f join notascredito n on n.numeronota = f.numeronotacreditoasociada join facturasdetalle d " +
					"on d.numerofactura = f.numerofactura join facturas_promos_aplicadas a on a.numerofactura = f.numerofactura where n.numerodocumentoref = 'T7009'"));
			}
		}

		[Fact]
		public void ComboConF3YBorradoDelComboEntero()
		{
			// Deactivates every existing combo and clears promotions, so the combo dialog shows
			// the new combo at row 0.
			Pantallas.Escalar("update lealtad.combos set activo = false; delete from lealtad.promociones_productos; delete from lealtad.promociones");
			int iCombo = Convert.ToInt32(Pantallas.Escalar("insert into lealtad.combos (combo_nombre, precio_combo) values ('COMBO AFINADO', 200) returning combo_id"));
			// One FIL-001 at 130 plus two BUJ-002 at 35 adds up to the combo price of 200.
			Pantallas.Escalar("insert into lealtad.combo_items (combo_id, codigo_producto, cantidad_producto, precio) values (:p0, 'FIL-001', 1, 130), (:p0, 'BUJ-002', 2, 35)", iCombo);
			using (Pantallas p = new Pantallas())
			{
				frmCambioDevolucion f = Devolver(p, "T7010", 1);
				Pantallas.Control<UltraTabControl>(f, "ultraTabControl1").SelectedTab = Pantallas.Control<UltraTabControl>(f, "ultraTabControl1").Tabs[1];
				cDetalleFactura cDetalle = Pantallas.Control<cDetalleFactura>(f, "cDetalleFactura1");
				// F3 is sent with the add row's product cell active.
				cDetalle.grdDetalle.Rows.TemplateAddRow.Cells["codigoproducto"].Activate();
				Pantallas.EnDialogo<frmAdicionarCombos>(() => Pantallas.Evento(cDetalle.grdDetalle, "KeyDown", new KeyEventArgs(Keys.F3)), d =>
				{
					UltraGrid grCombosActivos = Pantallas.Control<UltraGrid>(d, "grCombosActivos");
					// OnCellClick is protected, so reflection raises a click on row 0's combo_id
					// cell; button2 then adds the combo.
					typeof(DataGridView).GetMethod("OnCellClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
						.Invoke(grCombosActivos, new object[] { new DataGridViewCellEventArgs(grCombosActivos.Columns["combo_id"].Index, 0) });
					Pantallas.Control<Button>(d, "button2").PerformClick();
				});
				// Both items come in as 'C' lines tagged with the combo id, and the total is 200 ×
				// 1.15 = 230.00.
				Assert.Equal("BUJ-002 C 2 35.00 " + iCombo + ";FIL-001 C 1 130.00 " + iCombo + "|230.00", string.Join(";", cDetalle.grdDetalle.Rows.Cast<UltraGridRow>().Select(x =>
					x.Cells["codigoproducto"].Value + " " + x.Cells["tipo"].Value + " " + x.Cells["cantidad"].Value + " " + x.Cells["precioventa"].Value + " " + x.Cells["comboid"].Value).OrderBy(x => x)) + "|" + cDetalle.Total);
				cDetalle.grdDetalle.Rows[1].Activate();
				// Delete on one row of the combo removes the whole combo, leaving no lines and
				// 0.00.
				p.Responder(() => Pantallas.Evento(cDetalle.grdDetalle, "KeyDown", new KeyEventArgs(Keys.Delete)));
				Assert.Equal("0 0.00", cDetalle.grdDetalle.Rows.Cast<UltraGridRow>().Count(x => !x.IsAddRow) + " " + cDetalle.Total);
			}
		}

		[Fact]
		public void PromocionPorLoteSeparaLasUnidadesDelLote()
		{
			Pantallas.Escalar("insert into productos (codigoproducto, descripcion) values ('T7-LOT', 'ACEITE 1/4') on conflict do nothing; " +
				"insert into inventarios (codigoproducto, sucursal, existencia, precioventa, precioflota, preciomayorista) values ('T7-LOT', '01', 50, 50, 45, 40) on conflict do nothing; " +
				"delete from lealtad.promocion_lote_sucursales; delete from lealtad.promocion_compre_multiplo_x_a_y_descuento; " +
				"delete from lealtad.promociones_productos; delete from lealtad.promociones");
			// Lot promotion: multiples of 3 units at 10% off, exclusive, for the products its
			// stored query selects (only T7-LOT). It is enabled for branch 01 on the next line.
			int iLote = Convert.ToInt32(Pantallas.Escalar("insert into lealtad.promocion_compre_multiplo_x_a_y_descuento (descripcion, multiplo_x, porcentaje, query_productos, excluyente) " +
				"values ('LLEVE 3 CON 10%', 3, 10, 'select codigoproducto from productos where codigoproducto = ''T7-LOT''', true) returning promo_por_lote_id"));
			Pantallas.Escalar("insert into lealtad.promocion_lote_sucursales values (:p0, '01')", iLote);
			using (Pantallas p = new Pantallas())
			{
				frmCambioDevolucion f = Devolver(p, "T7011", 1);
				Pantallas.Control<UltraTabControl>(f, "ultraTabControl1").SelectedTab = Pantallas.Control<UltraTabControl>(f, "ultraTabControl1").Tabs[1];
				cDetalleFactura cDetalle = Pantallas.Control<cDetalleFactura>(f, "cDetalleFactura1");
				UltraGrid g = cDetalle.grdDetalle;
				// Types into a cell through its editor and commits with Return and ExitEditMode
				// under Responder, as a user would.
				Action<UltraGridCell, string> Teclear = (c, t) => p.Responder(() =>
				{
					c.Activate();
					g.PerformAction(UltraGridAction.EnterEditMode);
					g.EditingControl.Text = t;
					Pantallas.Evento(g.EditingControl, "KeyDown", new KeyEventArgs(Keys.Return));
					g.PerformAction(UltraGridAction.ExitEditMode);
				});
				// Sums up the lines with a product, sorted as text, followed by the Total; the
				// empty add row is skipped.
				Func<string> Lineas = () => string.Join(";", g.Rows.Cast<UltraGridRow>().Where(x => Convert.ToString(x.Cells["codigoproducto"].Value) != "").Select(x =>
					x.Cells["codigoproducto"].Value + " " + x.Cells["tipo"].Value + " " + x.Cells["cantidad"].Value + " " + Convert.ToDecimal(x.Cells["precioventa"].Value).ToString("0.00") + " " +
					x.Cells["promo_lote_id"].Value).OrderBy(x => x)) + "|" + cDetalle.Total;
				Teclear(g.Rows.TemplateAddRow.Cells["codigoproducto"], "T7-LOT");
				Teclear(g.Rows[0].Cells["cantidad"], "7");
				// Seven units split into 6 in the lot at 45.00 (50 less 10%) and 1 outside at
				// 50.00: (270 + 50) × 1.15 = 368.00.
				Assert.Equal("T7-LOT C 6 45.00 " + iLote + ";T7-LOT N 1 50.00 " + iLote + "|368.00", Lineas());
				g.Rows[0].Activate();
				// Deleting one row removes both parts of the lot.
				p.Responder(() => Pantallas.Evento(g, "KeyDown", new KeyEventArgs(Keys.Delete)));
				Assert.Equal("0 0.00", g.Rows.Cast<UltraGridRow>().Count(x => Convert.ToString(x.Cells["codigoproducto"].Value) != "") + " " + cDetalle.Total);
				Teclear(g.Rows.TemplateAddRow.Cells["codigoproducto"], "T7-LOT");
				Teclear(g.Rows[0].Cells["cantidad"], "1");
				Teclear(g.Rows.TemplateAddRow.Cells["codigoproducto"], "T7-LOT");
				Teclear(g.Rows[1].Cells["cantidad"], "3");
				// While the promotion is exclusive, a line of 1 and a separate line of 3 stay two
				// 'N' lines, with the 3 priced at 45.00: (50 + 135) × 1.15 = 212.75.
				Assert.Equal("T7-LOT N 1 50.00 " + iLote + ";T7-LOT N 3 45.00 " + iLote + "|212.75", Lineas());
				g.Rows[0].Activate();
				p.Responder(() => Pantallas.Evento(g, "KeyDown", new KeyEventArgs(Keys.Delete)));
				// Turns exclusivity off before repeating the split.
				Pantallas.Escalar("update lealtad.promocion_compre_multiplo_x_a_y_descuento set excluyente = false where promo_por_lote_id = :p0", iLote);
				Teclear(g.Rows.TemplateAddRow.Cells["codigoproducto"], "T7-LOT");
				Teclear(g.Rows[0].Cells["cantidad"], "7");
				// After the 'N' line's quantity is set to 8, the lines are 6 in the lot and 2
				// outside: (270 + 100) × 1.15 = 425.50.
				Teclear(g.Rows.Cast<UltraGridRow>().Single(x => Convert.ToString(x.Cells["tipo"].Value) == "N").Cells["cantidad"], "8");
				Assert.Equal("T7-LOT C 6 45.00 " + iLote + ";T7-LOT N 2 50.00 " + iLote + "|425.50", Lineas());
			}
		}

		[Fact]
		public void ReglasDeLineaDelDetalleYCierreConF12()
		{
			Factura("T7003");
			// T7-BUJ sells in units of 4 (unidadventa 4) at 20.
			Pantallas.Escalar("insert into productos (codigoproducto, descripcion, unidadventa) values ('T7-BUJ', 'BUJIA EN CAJA', 4) on conflict do nothing; " +
				"insert into inventarios (codigoproducto, sucursal, existencia, precioventa, precioflota, preciomayorista) values ('T7-BUJ', '01', 40, 20, 18, 16) on conflict do nothing");
			using (Pantallas p = new Pantallas())
			{
				frmCambioDevolucion f = Abrir(p, "T7003");
				cDetalleFactura cDetalle = Pantallas.Control<cDetalleFactura>(f, "cDetalleFactura1");
				Pantallas.Control<UltraTabControl>(f, "ultraTabControl1").SelectedTab = Pantallas.Control<UltraTabControl>(f, "ultraTabControl1").Tabs[1];
				UltraGridRow r = cDetalle.grdDetalle.Rows.TemplateAddRow;
				p.Responder(() => { r.Activate(); r.Cells["codigoproducto"].Value = "T7-BUJ"; });
				r = cDetalle.grdDetalle.Rows[0];
				// Quantity 3 is expected to end up as 4, the sale unit.
				p.Responder(() => { r.Cells["cantidad"].Activate(); r.Cells["cantidad"].Value = 3; });
				// A discount of 25 exceeds the unit price of 20 and is refused, leaving 0.
				p.Responder(() => { r.Cells["descuento"].Activate(); r.Cells["descuento"].Value = 25m; });
				Assert.Equal("El descuento no puede ser mayor que el precio unitario del producto!", p.Mensajes.Single().Split('|')[0]);
				// 4 × 20 = 80.00 subtotal and 80 × 1.15 = 92.00 total.
				Assert.Equal("4 0 80.00 92.00", r.Cells["cantidad"].Value + " " + r.Cells["descuento"].Value + " " + r.Cells["subtotal"].Value + " " + cDetalle.Total);
				// Deleting the only line leaves no rows and 0.00.
				p.Responder(() => r.Delete(false));
				Assert.Equal("0 0.00", cDetalle.grdDetalle.Rows.Count + " " + cDetalle.Total);
				// F12 closes the form, which the test detects as it being disposed.
				Pantallas.Tecla(f, Keys.F12);
				Assert.True(f.IsDisposed);
			}
		}
	}
}
