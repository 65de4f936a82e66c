/*
 * Drives the classic billing screen and checks the result in the database, in the printed text
 * files and in the screen's messages. Each test opens the screen with Abrir and fills the header
 * through Combo, which sets a combo's text and raises its Leave. It fills the detail through Linea
 * and Celda, then presses a function key inside Responder, passing DialogResult answers for the
 * questions that follow. Rows a test depends on are upserted first, and tests that change shared
 * rows restore them in a finally block. Being in the Pantallas collection, these tests run one
 * after another with the other classes of that collection, not in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	[Collection("Pantallas")]
	public class FacturacionClasicaTest
	{
		/// <summary>
		/// Opens the screen from the Facturación menu under the entry given, Venta Detallista
		/// unless the test passes another. The form is captured by the action handed to Responder
		/// and returned once that call ends.
		/// </summary>
		private static frmFacturacion Abrir(Pantallas p, string psEntrada = "Venta Detallista")
		{
			frmFacturacion f = null;
			p.Responder(() => f = p.Abrir<frmFacturacion>("Facturación", psEntrada));
			return f;
		}

		private static T Control<T>(Form f, string psNombre)
		{
			return Pantallas.Control<T>(f, psNombre);
		}

		/// <summary>
		/// Types the text in the cell of the row and tabs out of it.
		/// </summary>
		private static void Celda(UltraGrid grd, int piFila, string psColumna, string psTexto)
		{
			// Activating the cell first makes EnterEditMode act on it and EditingControl its
			// editor; tabbing out ends the edit so the value is committed as when the clerk tabs.
			grd.ActiveCell = grd.Rows[piFila].Cells[psColumna];
			grd.PerformAction(UltraGridAction.EnterEditMode);
			grd.EditingControl.Text = psTexto;
			grd.PerformAction(UltraGridAction.NextCellByTab);
		}

		/// <summary>
		/// Enters a line in the detail as the clerk does: the code, the quantity, the discount where given, then Enter
		/// on the discount for the next line (the first line is opened from the work-order box).
		/// </summary>
		private static void Linea(Pantallas p, frmFacturacion f, string psCodigo, int piCantidad, string psDescuento = "0", params DialogResult[] pRespuestas)
		{
			UltraGrid grd = Control<UltraGrid>(f, "grdDetalle");
			// An empty grid has no row to type into, so Enter on the work-order box is sent first,
			// the way the clerk opens the first line.
			if (grd.Rows.Count == 0)
			{
				Pantallas.Evento(Control<UltraMaskedEdit>(f, "txtNumeroOrdenTrabajo"), "KeyDown", new KeyEventArgs(Keys.Return));
			}
			// The last row is the one being filled: the row opened by the Return above, or the one
			// opened by the previous call's Enter on the grid.
			int iFila = grd.Rows.Count - 1;
			// The three cells and the closing Enter run inside one Responder call, with
			// pRespuestas as its answers. The discount test passes OK and No here for the warning
			// and the question that follow a discount over the limit.
			p.Responder(() =>
			{
				Celda(grd, iFila, "codigoproducto", psCodigo);
				Celda(grd, iFila, "cantidad", piCantidad.ToString());
				Celda(grd, iFila, "descuento", psDescuento);
				Pantallas.Evento(grd, "KeyDown", new KeyEventArgs(Keys.Return));
			}, pRespuestas);
		}

		/// <summary>
		/// Sets the text and raises Leave, where the screen looks up the choice. The Leave runs
		/// inside Responder, so messages raised by the lookup can be checked afterwards in
		/// p.Mensajes.
		/// </summary>
		private static void Combo(Pantallas p, frmFacturacion f, string psCombo, string psTexto)
		{
			UltraCombo cbx = Control<UltraCombo>(f, psCombo);
			cbx.Text = psTexto;
			p.Responder(() => Pantallas.Evento(cbx, "Leave"));
		}

		private static void Firmar(Form pDialogo, string psUsuario, string psClave)
		{
			// Takes the first TextBox in the dialog's control order as the user and the second as
			// the password; a dialog with fewer than two text boxes throws
			// IndexOutOfRangeException.
			TextBox[] txt = pDialogo.Controls.OfType<TextBox>().ToArray();
			txt[0].Text = psUsuario;
			txt[1].Text = psClave;
			((Button)pDialogo.AcceptButton).PerformClick();
		}

		internal static string Impresion(string psDocumento)
		{
			// Printouts are text files in the impresiones folder, with the document name between
			// dashes. The newest by write time is read, so an older printout of the same document
			// cannot mask this one. Last throws when no file matches, which fails the test.
			// FacturacionNuevoCotizacionTest reads its printouts through this method too.
			string sArchivo = Directory.GetFiles("impresiones", "*-" + psDocumento + "-*.txt").OrderBy(a => File.GetLastWriteTime(a)).Last();
			return File.ReadAllText(sArchivo);
		}

		private static string Ultima(string psTabla, string psColumna)
		{
			// Reads the column from the newest row by fechaemision, taken to be the document the
			// test just saved. The table and column are pasted into the SQL as given.
			return Convert.ToString(Pantallas.Escalar("select " + psColumna + " from " + psTabla + " order by fechaemision desc limit 1"));
		}

		/// <summary>
		/// A supervisor with the billing permissions and the authorization level 15.
		/// </summary>
		private static void Supervisor()
		{
			// The user is upserted, so a rerun resets its password and permissions. The
			// authorization row is only inserted when missing, so an existing row keeps its level.
			// Both tests that sign as S601 call this first.
			Pantallas.Escalar("insert into usuarios_sistema (username, password, permisos) values ('S601', 'c3VwZXI=', '11100000') on conflict (username) " +
				"do update set password = excluded.password, permisos = excluded.permisos; insert into autorizaciones_sistema (username, sucursal, " +
				"nivelautorizacion) values ('S601', '01', 15) on conflict do nothing");
		}

		[Fact]
		public void CotizacionGuardaLasLineasConSusTotalesYLaImprime()
		{
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion f = Abrir(p);
				Combo(p, f, "cbxCodigoCliente", "2000");
				Assert.Equal("Transportes", Control<UltraTextEditor>(f, "txtNombreCliente").Text.Trim());
				Linea(p, f, "FIL-001", 2, "10%");
				Linea(p, f, "BUJ-002", 4);
				Combo(p, f, "cbxCodigoVendedor", "01-01");
				// FIL-001: 2 at 150 with 10% off is 300 less 30. BUJ-002: 4 at 95 is 380. That
				// makes a subtotal of 680, a discount of 30, tax of 97.50 (15% of 650) and a total
				// of 747.50.
				Assert.Equal("680.00|30.00|97.50|747.50", string.Join("|", new[] { "txtSubTotal", "txtDescuento", "txtImpuesto", "txtTotal" }
					.Select(c => Control<UltraCurrencyEditor>(f, c).Value.ToString("0.00"))));
				// Respuesta is set to Yes before F5 so the confirmation the save asks for is
				// accepted.
				p.Respuesta = DialogResult.Yes;
				p.Responder(() => Pantallas.Tecla(f, Keys.F5));

				string sNumero = Ultima("cotizaciones", "numerocotizacion");
				Assert.StartsWith("C01-", sNumero);
				Assert.Equal("2000|Transportes Rápidos|01-01|680.00|30.00|97.50|747.50|Detallista|false", Pantallas.Escalar("select codigocliente || '|' || " +
					"nombrecliente || '|' || codigovendedor || '|' || subtotal || '|' || descuento || '|' || impuesto || '|' || total || '|' || " +
					"tipofacturacion || '|' || facturada from cotizaciones where numerocotizacion = :p0", sNumero));
				// The quote detail keeps the discount per unit, 15.00 for each filter, while the
				// invoice test below expects 30.00 for the same line.
				Assert.Equal("FIL-001 2.00 150.00 15.00;BUJ-002 4.00 95.00 0.00", Pantallas.Escalar("select string_agg(codigoproducto || ' ' || cantidad || ' ' " +
					"|| precioventa || ' ' || descuento, ';' order by numerotransaccion) from cotizacionesdetalle where numerocotizacion = :p0", sNumero));
				Assert.Contains("Se ha creado la Cotización No. " + sNumero, p.Mensajes.Last());
				Assert.Contains("BUJIA DE IRIDIO", Impresion("cotizacion-" + sNumero));
				// A successful save leaves the detail grid empty, ready for the next document.
				Assert.Equal(0, Control<UltraGrid>(f, "grdDetalle").Rows.Count);
			}
		}

		[Fact]
		public void FacturaDeDosLineasYUnaBorradaConMecanicoGuardaComisionesYExistenciasEImprime()
		{
			// The mechanic is upserted with a 5% commission, so a row left by an earlier run
			// cannot change the expected 29.25.
			Pantallas.Escalar("insert into mecanicos (codigomecanico, nombre, fechaingreso, fechanacimiento, codigociudad, comision) values " +
				"('T601', 'Mario Taller', now(), '1980-01-01', '01', 5) on conflict (codigomecanico) do update set comision = 5");
			// Stock is read before the sale so the check below is relative to whatever earlier
			// tests left, not to a fixed number.
			decimal dExistencia = Convert.ToDecimal(Pantallas.Escalar("select existencia from inventarios where codigoproducto = 'FIL-001'"));
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion f = Abrir(p);
				Combo(p, f, "cbxCodigoCliente", "2000");
				Linea(p, f, "ACE-003", 1);
				Linea(p, f, "FIL-001", 2, "10%");
				Linea(p, f, "BUJ-002", 4);
				// Removes row 0, the ACE-003 line, answering Yes to the question. After that the
				// totals match the quote test: 680 subtotal, 30 discount.
				FacturacionNuevoTest.Borrar(p, Control<UltraGrid>(f, "grdDetalle"), 0, DialogResult.Yes);
				Assert.Equal("680.00|30.00", Control<UltraCurrencyEditor>(f, "txtSubTotal").Value.ToString("0.00") + "|" + Control<UltraCurrencyEditor>(f, "txtDescuento").Value.ToString("0.00"));
				Combo(p, f, "cbxCodigoVendedor", "01-01");
				Combo(p, f, "cbxCodigoMecanico", "T601");
				p.Respuesta = DialogResult.Yes;
				// F9 invoices; the Yes in Respuesta confirms it.
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));

				string sNumero = Ultima("facturas", "numerofactura");
				Assert.StartsWith("01-", sNumero);
				Assert.Equal("1|2000|Transportes Rápidos|680.00|30.00|97.50|747.50|Detallista", Pantallas.Escalar("select tipofactura || '|' || codigocliente " +
					"|| '|' || nombrecliente || '|' || subtotal || '|' || descuento || '|' || impuesto || '|' || total || '|' || tipofacturacion from facturas " +
					"where numerofactura = :p0", sNumero));
				// Unlike the quote detail, the invoice detail stores 30.00 as the discount of the
				// two filters.
				Assert.Equal("FIL-001 2.00 150.00 30.00;BUJ-002 4.00 95.00 0.00", Pantallas.Escalar("select string_agg(codigoproducto || ' ' || cantidad || ' ' " +
					"|| precioventa || ' ' || descuento, ';' order by numerotransaccion) from facturasdetalle where numerofactura = :p0", sNumero));
				Assert.Equal("01-01 11.70", Pantallas.Escalar("select codigovendedor || ' ' || comision from comisionvendedores where numerofactura = :p0", sNumero));
				Assert.Equal("T601 29.25", Pantallas.Escalar("select codigomecanico || ' ' || comision from comisionmecanicos where numerofactura = :p0", sNumero));
				// Only the two filters come off FIL-001's stock.
				Assert.Equal(dExistencia - 2, Convert.ToDecimal(Pantallas.Escalar("select existencia from inventarios where codigoproducto = 'FIL-001'")));
				// -6 is the 2 filters plus the 4 plugs; the deleted ACE-003 line leaves no
				// movement.
				Assert.Equal(-6m, Convert.ToDecimal(Pantallas.Escalar("select sum(cantidad) from movimientosinventario where numerodocumento = :p0", sNumero)));
				Assert.Contains("FACTURA DE CONTADO", Impresion("factura-" + sNumero));
				// A commission slip is printed for the invoice as well, carrying the mechanic's
				// name.
				Assert.Contains("Mario Taller", Impresion("comision-" + sNumero));
				Assert.Equal(0, Control<UltraGrid>(f, "grdDetalle").Rows.Count);
			}
		}

		/// <summary>
		/// A quote of the branch for the credit account CR-2000: one line of ACE-003, 2 at 520 less 20 each.
		/// </summary>
		private static void Cotizacion(string psNumero)
		{
			// Deletes the detail, then the header, and inserts both again, so the test can rerun
			// on the same number even after a run has invoiced it. The figures are fixed: 2 at 520
			// is 1040, 2 at 20 off is 40, tax is 150 (15% of 1000) and the total is 1150.
			Pantallas.Escalar("delete from cotizacionesdetalle where numerocotizacion = :p0; delete from cotizaciones where numerocotizacion = :p0; " +
				"insert into cotizaciones (numerocotizacion, sucursal, codigocliente, cuentacredito, nombrecliente, tipofactura, subtotal, descuento, " +
				"impuesto, total, codigovendedor, atencion) values (:p0, '01', '2000', 'CR-2000', 'TRANSPORTES RAPIDOS S.A.', 2, 1040, 40, 150, 1150, " +
				"'01-01', 'Compras'); insert into cotizacionesdetalle (numerocotizacion, sucursal, codigoproducto, descripcion, cantidad, precioventa, " +
				"descuento) values (:p0, '01', 'ACE-003', 'ACEITE 20W50 GALON', 2, 520, 20)", psNumero);
		}

		private static void Credito(Pantallas p, frmFacturacion f, string psCuenta)
		{
			// Switches the invoice type to Crédito and raises Leave before the account is typed
			// into the customer combo, as the combo expects an account once the type is credit.
			UltraCombo cbxTipoFactura = Control<UltraCombo>(f, "cbxTipoFactura");
			cbxTipoFactura.Text = "Crédito";
			p.Responder(() => Pantallas.Evento(cbxTipoFactura, "Leave"));
			Combo(p, f, "cbxCodigoCliente", psCuenta);
		}

		[Fact]
		public void CotizacionRecuperadaSeFacturaAlCreditoConElCargoALaCuenta()
		{
			Cotizacion("CT601");
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion f = Abrir(p);
				Credito(p, f, "CR-2000");
				UltraMaskedEdit txtDiasCredito = Control<UltraMaskedEdit>(f, "txtDiasCredito");
				// Fifteen days of credit; Leave is raised so the screen takes the value.
				txtDiasCredito.Text = "15";
				p.Responder(() => Pantallas.Evento(txtDiasCredito, "Leave"));
				// F3 opens the document search. The dialog is filtered by number, searched with F4
				// and accepted with F9.
				Pantallas.EnDialogo<frmBuscarDocumento>(() => Pantallas.Tecla(f, Keys.F3), d =>
				{
					Pantallas.Control<UltraCheckEditor>(d, "chkNumeroDoc").Checked = true;
					Pantallas.Control<UltraTextEditor>(d, "txtNumeroDoc").Text = "CT601";
					Pantallas.Tecla(d, Keys.F4);
					Pantallas.Tecla(d, Keys.F9);
				});
				// The recovered quote fills the header note and totals without any line being
				// typed.
				Assert.Equal("Compras", Control<UltraTextEditor>(f, "txtAtencion").Text);
				Assert.Equal("1040.00|40.00|150.00|1150.00", string.Join("|", new[] { "txtSubTotal", "txtDescuento", "txtImpuesto", "txtTotal" }
					.Select(c => Control<UltraCurrencyEditor>(f, c).Value.ToString("0.00"))));
				Combo(p, f, "cbxCodigoVendedor", "01-01");
				p.Respuesta = DialogResult.Yes;
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));

				// The invoice is found through the quote it came from rather than through Ultima.
				string sNumero = Convert.ToString(Pantallas.Escalar("select numerofactura from facturas where numerocotizacion = 'CT601'"));
				Assert.Equal("2|2000|CR-2000|15|1150.00", Pantallas.Escalar("select tipofactura || '|' || codigocliente || '|' || cuentacredito || '|' || " +
					"diascredito || '|' || total from facturas where numerofactura = :p0", sNumero));
				// The account is charged the full 1150.00, falling due 15 days after the document
				// date.
				Assert.Equal("1150.00|15", Pantallas.Escalar("select cargo || '|' || (fechavencimiento - fecha::date) from movimientosclientes " +
					"where numerodocumento = :p0 and cuentacredito = 'CR-2000'", sNumero));
				Assert.Equal(true, Pantallas.Escalar("select facturada from cotizaciones where numerocotizacion = 'CT601'"));
				// For a credit invoice the seller's commission row is expected to be marked
				// credito, with its due year 1000 years after the invoice's.
				Assert.Equal("true|1000", Pantallas.Escalar("select credito || '|' || (extract(year from fechavencimiento) - extract(year from fecha)) " +
					"from comisionvendedores where numerofactura = :p0", sNumero));
				Assert.Contains("CR-2000", Impresion("factura-" + sNumero));
			}
		}

		[Fact]
		public void CancelarLimpiaLaPantallaYCerrarPideConfirmacion()
		{
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion f = Abrir(p);
				Combo(p, f, "cbxCodigoCliente", "2000");
				Linea(p, f, "FIL-001", 1);
				// F8 cancels: grid, customer name and total go back to empty.
				p.Responder(() => Pantallas.Tecla(f, Keys.F8));
				Assert.Equal(0, Control<UltraGrid>(f, "grdDetalle").Rows.Count);
				Assert.Equal("", Control<UltraTextEditor>(f, "txtNombreCliente").Text);
				Assert.Equal(0m, Control<UltraCurrencyEditor>(f, "txtTotal").Value);

				// F12 asks before closing; No keeps the form open, Yes disposes it.
				p.Responder(() => Pantallas.Tecla(f, Keys.F12), DialogResult.No);
				Assert.False(f.IsDisposed);
				p.Responder(() => Pantallas.Tecla(f, Keys.F12), DialogResult.Yes);
				Assert.True(f.IsDisposed);
			}
		}

		[Fact]
		public void BusquedaDeProductoDaElPrecioDelTipoDeFacturacionEnLaMonedaDeLaSucursal()
		{
			// Sets exchange rate 2 for currency 1 so the looked-up price shows the conversion. The
			// finally block sets it back to 1 even when an assertion fails.
			Pantallas.Escalar("update monedas set tasacambio = 2 where codigomoneda = 1");
			try
			{
				using (Pantallas p = new Pantallas())
				{
					frmFacturacion f = Abrir(p, "Venta Mayorista");
					// Return on the work-order box opens the first line, so F2 in the grid has a
					// row to fill.
					Pantallas.Evento(Control<UltraMaskedEdit>(f, "txtNumeroOrdenTrabajo"), "KeyDown", new KeyEventArgs(Keys.Return));
					UltraGrid grd = Control<UltraGrid>(f, "grdDetalle");
					// F2 on the grid opens the product search. It is filled with 20W50 and a
					// quantity of 3, then accepted.
					Pantallas.EnDialogo<Galnelin.Bodega.V2.Busqueda.frmConsultaProducto>(() => Pantallas.Evento(grd, "KeyDown", new KeyEventArgs(Keys.F2)), d =>
					{
						d.Controls.OfType<TextBox>().Single().Text = "20W50";
						d.Controls.OfType<Panel>().Single().Controls.OfType<NumericUpDown>().Single().Value = 3;
						((Button)d.AcceptButton).PerformClick();
					});
					// The wholesale price comes back as 960 and the line total as 2880, 3 times
					// 960.
					Assert.Equal("ACE-003|3|960|2880", string.Join("|", new[] { "codigoproducto", "cantidad", "precioventa", "total" }
						.Select(c => grd.Rows[0].Cells[c].Value)));
				}
			}
			finally
			{
				Pantallas.Escalar("update monedas set tasacambio = 1 where codigomoneda = 1");
			}
		}

		[Fact]
		public void DescuentoMayorAlPermitidoSinClaveVuelveACeroYPrecioMenorPasaConLaClaveDelSupervisor()
		{
			Supervisor();
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion f = Abrir(p);
				UltraGrid grd = Control<UltraGrid>(f, "grdDetalle");
				// 20% of a 150 filter is 30, over the 10% limit of 15.00. The answers are OK to
				// the warning and No to the offer of a password, so the discount falls back to 0.
				Linea(p, f, "FIL-001", 1, "20%", DialogResult.OK, DialogResult.No);
				Assert.Contains("El descuento máximo es 10% del precio (15.00).", p.Mensajes[0]);
				Assert.Contains("Desea ingresar clave?", p.Mensajes[1]);
				Assert.Equal(0m, Convert.ToDecimal(grd.Rows[0].Cells["descuento"].Value));
				Assert.Equal(0m, Control<UltraCurrencyEditor>(f, "txtDescuento").Value);

				// A price of 100, below the normal one, is answered OK then Yes. The password
				// dialog that follows is signed by S601, so the price stays.
				Pantallas.EnDialogo<frmValidarUsuario>(() => p.Responder(() => Celda(grd, 0, "precioventa", "100"), DialogResult.OK, DialogResult.Yes),
					d => Firmar(d, "S601", "super"));
				Assert.Contains("El precio ingresado es menor que el precio de venta normal.", p.Mensajes[2]);
				Assert.Equal(100m, Convert.ToDecimal(grd.Rows[0].Cells["precioventa"].Value));
				// One filter at 100 gives a subtotal of 100.
				Assert.Equal(100m, Control<UltraCurrencyEditor>(f, "txtSubTotal").Value);
			}
		}

		[Fact]
		public void CuentaDeOtraCiudadPasaConLaClaveDelSupervisorYLaVencidaSinEllaNo()
		{
			Supervisor();
			// CR-T602 is an account in city T6, not in 01. CR-T603 is in 01 and has a single
			// charge of 500 that fell due 10 days ago; its earlier movements are deleted first so
			// no other charge counts.
			Pantallas.Escalar("insert into ciudades (codigociudad, descripcion) values ('T6', 'Tegucigalpa') on conflict do nothing; " +
				"insert into clientescredito (cuentacredito, codigocliente, nombre, codigociudad) values ('CR-T602', '2000', 'RAPIDOS CAPITAL', 'T6'), " +
				"('CR-T603', '2000', 'RAPIDOS MOROSO', '01') on conflict do nothing; delete from movimientosclientes where cuentacredito = 'CR-T603'; " +
				"insert into movimientosclientes (sucursal, numerodocumento, tipodocumento, cuentacredito, cargo, fechavencimiento) " +
				"values ('01', 'T603', 'FACT', 'CR-T603', 500, current_date - 10)");
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion f = Abrir(p);
				UltraTextEditor txtNombreCliente = Control<UltraTextEditor>(f, "txtNombreCliente");
				p.Respuesta = DialogResult.Yes;
				// Yes lets the clerk sign for the account from another city; once S601 signs, the
				// account's name is taken.
				Pantallas.EnDialogo<frmValidacionUsuario>(() => Credito(p, f, "CR-T602"), d => Firmar(d, "S601", "super"));
				Assert.Contains("otra ciudad", p.Mensajes.Last());
				Assert.Equal("RAPIDOS CAPITAL", txtNombreCliente.Text);

				p.Respuesta = DialogResult.No;
				// With No, no password is given for the overdue account. The search dialog that
				// opens is closed, and the name is not taken.
				Pantallas.EnDialogo<Galnelin.Reportes.frmBusquedaCadena>(() => Combo(p, f, "cbxCodigoCliente", "CR-T603"), d => d.Close());
				Assert.Contains("saldo vencido", p.Mensajes.Last());
				Assert.NotEqual("RAPIDOS MOROSO", txtNombreCliente.Text);
			}
		}

		[Fact]
		public void ErroresDeProductoVendedorYFormaDePagoSeMuestran()
		{
			// Branch T6 and a seller belonging to it; the seller is valid in the database but not
			// for branch 01.
			Pantallas.Escalar("insert into sucursales (numsucursal, descripcion, codigociudad) values ('T6', 'Sucursal Prueba', '01') on conflict do nothing; " +
				"insert into vendedores (codigovendedor, nombre, sucursal, fechaingreso) values ('T6-01', 'Vendedor Otra', 'T6', now()) on conflict do nothing");
			try
			{
				using (Pantallas p = new Pantallas())
				{
					frmFacturacion f = Abrir(p);
					Pantallas.Evento(Control<UltraMaskedEdit>(f, "txtNumeroOrdenTrabajo"), "KeyDown", new KeyEventArgs(Keys.Return));
					UltraGrid grd = Control<UltraGrid>(f, "grdDetalle");
					// The unknown code is typed straight into the active cell, and edit mode is
					// left inside Responder so the lookup's message is recorded.
					grd.PerformAction(UltraGridAction.EnterEditMode);
					grd.EditingControl.Text = "NO-EXISTE";
					p.Responder(() => grd.PerformAction(UltraGridAction.ExitEditMode));
					Assert.Contains("El código de producto ingresado no existe.", p.Mensajes[0]);
					Combo(p, f, "cbxCodigoVendedor", "T6-01");
					Assert.Contains("Debe seleccionar un código de vendedor válido.", p.Mensajes.Last());
					// The rejected seller leaves the invoice button disabled.
					Assert.False(Control<Infragistics.Win.Misc.UltraButton>(f, "cmdFacturar").Enabled);

					// With card payment chosen first, changing the type to Crédito is refused and
					// the type stays Contado.
					Control<UltraCombo>(f, "cbxFormaPago").Value = "Tarj. Crédito";
					UltraCombo cbxTipoFactura = Control<UltraCombo>(f, "cbxTipoFactura");
					p.Responder(() => cbxTipoFactura.Value = "Crédito");
					Assert.Contains("No puede seleccionar 'Crédito'", p.Mensajes.Last());
					Assert.Equal("Contado", cbxTipoFactura.Text);
				}
			}
			finally
			{
				// Removes the seller before the branch it names.
				Pantallas.Escalar("delete from vendedores where codigovendedor = 'T6-01'; delete from sucursales where numsucursal = 'T6'");
			}
		}
	}
}
