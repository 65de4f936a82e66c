/*
 * Exercises the report screens end to end. Each test seeds rows through Pantallas.Escalar and
 * ComisionesTest.Factura, opens a screen by its menu text and fills its controls by field name. It
 * then runs the report with a button or F11 and checks the output as text. That text comes from
 * the newest report viewer among the MDI children, from a modal viewer caught by EnDialogo, or
 * from a new file in the print folder. Most tests also leave an input empty or give a missing
 * number inside Responder, then check the message box text it collected.
 */
using System;
using System.IO;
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
	/// <summary>
	/// xUnit runs tests of one collection one at a time. These tests share the database rows and
	/// the process-wide Application.OpenForms list, so they must not overlap.
	/// </summary>
	[Collection("Pantallas")]
	public class ReportesTest
	{
		/// <summary>
		/// Takes the last frmReporteador among the MDI children, which is the viewer opened most
		/// recently, and returns the text ComisionesTest.Paginas gives for it.
		/// </summary>
		private static string Reporte(Pantallas p)
		{
			return ComisionesTest.Paginas(p.Principal.MdiChildren.OfType<frmReporteador>().Last());
		}

		[Fact]
		public void ComisionesPagadasListaLasDelRangoConSuTotal()
		{
			ComisionesTest.Factura("4101", 1, "20");
			ComisionesTest.Factura("4102", 1, "12.50");
			ComisionesTest.Factura("4103", 1, "99");
			// Marks all three as paid, but 4103's paid date falls before the range chosen below.
			// The other two fall on the range's last day at 18:30, so the test also expects that
			// whole last day to count.
			Pantallas.Escalar("update comisionmecanicos set pagado = true, fechapagado = case numerofactura when '4103' then timestamp '2026-10-01' " +
				"else timestamp '2026-11-05 18:30' end where numerofactura in ('4101', '4102', '4103')");
			using (Pantallas p = new Pantallas())
			{
				frmRptComisionMecanicosPagadas f = p.Abrir<frmRptComisionMecanicosPagadas>("Reportes", "Comisiones de Mecánicos Pagadas");
				Pantallas.Control<UltraDateTimeEditor>(f, "cbxFechaInicio").Value = new DateTime(2026, 11, 1);
				Pantallas.Control<UltraDateTimeEditor>(f, "cbxFechaFin").Value = new DateTime(2026, 11, 5);
				Pantallas.Control<UltraButton>(f, "cmdPrint").PerformClick();

				string sReporte = Reporte(p);
				Assert.Contains("4101", sReporte);
				Assert.Contains("4102", sReporte);
				Assert.DoesNotContain("4103", sReporte);
				// The total label is expected on the last non-blank line.
				Assert.Contains("Total pagado:", sReporte.Split('\n').Last(l => l.Trim() != ""));
				// Only 4101 and 4102 are in range: 20 + 12.50 = 32.50.
				Assert.EndsWith("32.50", sReporte.Trim());

				// With the end date blank, printing must show exactly one message, and the Single
				// check below proves no second viewer opened.
				Pantallas.Control<UltraDateTimeEditor>(f, "cbxFechaFin").Text = "";
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdPrint").PerformClick());
				Assert.Contains("Debe ingresar las fechas del reporte.", p.Mensajes.Single());
				Assert.Single(p.Principal.MdiChildren.OfType<frmReporteador>());
			}
		}

		[Fact]
		public void VentasPorTipoAgrupaPorLosNivelesMarcadosYFiltraElProducto()
		{
			// on conflict do nothing keeps rows that already exist, so the insert does not fail
			// when the test runs again. P1 belongs to family FIL and P2 to ENC, and both belong to
			// category MOT.
			Pantallas.Escalar("insert into productos (codigoproducto, descripcion, codigofamilia, codigocategoria) values ('P1', 'Filtro de aceite', 'FIL', 'MOT'), " +
				"('P2', 'Bujía', 'ENC', 'MOT') on conflict do nothing");
			// Empties the invoices and the tables that point to them, so the report sees only
			// invoice 4201.
			Pantallas.Escalar("delete from facturasdetalle; delete from movimientosclientes; delete from comisionmecanicos; delete from facturas");
			ComisionesTest.Factura("4201");
			using (Pantallas p = new Pantallas())
			{
				frmRptVentasXTipo f = p.Abrir<frmRptVentasXTipo>("Reportes", "Ventas por Tipo");
				Pantallas.Control<UltraCheckEditor>(f, "chkFamilia").Checked = true;
				UltraButton cmdVistaPreliminar = Pantallas.Control<UltraButton>(f, "cmdVistaPreliminar");
				cmdVistaPreliminar.PerformClick();
				// Trims each line and collapses runs of spaces to one, so column-aligned output
				// compares as "FIL 2 200.00". The expected total is 100.00 + 200.00 = 300.00.
				string[] sLineas = Reporte(p).Split('\n').Select(l => System.Text.RegularExpressions.Regex.Replace(l.Trim(), " +", " ")).ToArray();
				Assert.Contains("ENC 1 100.00", sLineas);
				Assert.Contains("FIL 2 200.00", sLineas);
				Assert.Contains("Total: 300.00", sLineas);

				Pantallas.Control<UltraCheckEditor>(f, "chkFamilia").Checked = false;
				Pantallas.Control<UltraCheckEditor>(f, "chkCategoria").Checked = true;
				// Filtering to P2 grouped by category leaves one line, MOT, with P2's quantity and
				// amount.
				Pantallas.Control<UltraTextEditor>(f, "txtCodigoProducto").Text = "P2";
				cmdVistaPreliminar.PerformClick();
				sLineas = Reporte(p).Split('\n').Select(l => System.Text.RegularExpressions.Regex.Replace(l.Trim(), " +", " ")).ToArray();
				Assert.Contains("MOT 1 100.00", sLineas);

				Pantallas.Control<UltraDateTimeEditor>(f, "cbxFecha1").Text = "";
				p.Responder(() => cmdVistaPreliminar.PerformClick());
				Assert.Contains("Debe ingresar las fechas del reporte.", p.Mensajes.Single());
				// The two earlier previews left two viewers open. The failed third preview must
				// not add one.
				Assert.Equal(2, p.Principal.MdiChildren.OfType<frmReporteador>().Count());
			}
		}

		[Fact]
		public void RepetirCambioDevolucionMuestraSusLineas()
		{
			// Deleting document 4301 first makes the seed repeatable.
			Pantallas.Escalar("delete from cambiosdevolucionesdetalle where numerodocumento = '4301'; delete from cambiosdevoluciones where numerodocumento = '4301'; " +
				"insert into cambiosdevoluciones (numerodocumento, sucursal, numerodocumentoref, nombrecliente, subtotal, total) values ('4301', '01', '4001', 'Cliente Uno', 100, 115); " +
				"insert into cambiosdevolucionesdetalle (numerodocumento, sucursal, codigoproducto, descripcion, cantidad, precioventa, tipotransaccion) " +
				"values ('4301', '01', 'P2', 'Bujía', 1, 100, 'D')");
			using (Pantallas p = new Pantallas())
			{
				frmRptRepeticionDevolucion f = p.Abrir<frmRptRepeticionDevolucion>("Reportes", "Repetir Cambio/Devolución");
				Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroDoc").Text = "4301";
				string sReporte = null;
				// F11 opens the viewer modally here, so Tecla does not return until the dialog
				// closes. The timer in EnDialogo reads it during the modal loop and must close it.
				Pantallas.EnDialogo<frmReporteador>(() => Pantallas.Tecla(f, Keys.F11), d =>
				{
					sReporte = ComisionesTest.Paginas(d);
					d.Close();
				});
				Assert.Contains("CAMBIO / DEVOLUCIÓN", sReporte);
				Assert.Contains("Cliente Uno", sReporte);
				Assert.Contains("Bujía", sReporte);
				Assert.Contains("115.00", sReporte);
			}
		}

		[Fact]
		public void RepetirFacturaEligeElFormatoPorTipoYAvisaVacioONoExiste()
		{
			// The test expects type 1 to print the "FACTURA DE CONTADO" format and type 2 the
			// credit one.
			ComisionesTest.Factura("4401", 1);
			ComisionesTest.Factura("4402", 2);
			using (Pantallas p = new Pantallas())
			{
				frmRepeticionFacturas f = p.Abrir<frmRepeticionFacturas>("Reportes", "Repetir Factura");
				UltraMaskedEdit txtNumeroFactura = Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroFactura");
				txtNumeroFactura.Text = "4401";
				Pantallas.Tecla(f, Keys.F11);
				Assert.Contains("FACTURA DE CONTADO", Reporte(p));
				Assert.Contains("Filtro de aceite", Reporte(p));
				txtNumeroFactura.Text = "4402";
				Pantallas.Tecla(f, Keys.F11);
				Assert.Contains("FACTURA DE CRÉDITO", Reporte(p));
				Assert.Contains("345.00", Reporte(p));

				txtNumeroFactura.Text = "";
				// Messages accumulate in order: index 0 is from the empty number and index 1 from
				// 4499.
				p.Responder(() => Pantallas.Tecla(f, Keys.F11));
				txtNumeroFactura.Text = "4499";
				p.Responder(() => Pantallas.Tecla(f, Keys.F11));
				Assert.Contains("Debe ingresar un número de factura", p.Mensajes[0]);
				Assert.Contains("El número de factura no existe", p.Mensajes[1]);
			}
		}

		[Fact]
		public void RepetirFacturaDirectaLaImprimeEnUnArchivoNuevo()
		{
			ComisionesTest.Factura("4501", 2);
			Pantallas.Escalar("insert into facturas_banners (id_banner, query) values (1, 'select 7 union select 8'), (2, 'select 9') on conflict do nothing");
			string sCarpeta = System.Configuration.ConfigurationManager.AppSettings["carpeta_impresiones"];
			// The folder is created if absent. The snapshot of its files lets Except find the new
			// one, and Single fails if zero or several appeared.
			Directory.CreateDirectory(sCarpeta);
			string[] sAntes = Directory.GetFiles(sCarpeta);
			using (Pantallas p = new Pantallas())
			{
				frmRepeticionFacturasD f = p.Abrir<frmRepeticionFacturasD>("Reportes", "Repetir Factura (Impresión Directa)");
				UltraMaskedEdit txtNumeroFactura = Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroFactura");
				txtNumeroFactura.Text = "4501";
				Pantallas.Tecla(f, Keys.F11);
				string sArchivo = Directory.GetFiles(sCarpeta).Except(sAntes).Single();
				Assert.Contains("FACTURA DE CRÉDITO", File.ReadAllText(sArchivo));
				Assert.Contains("Cliente Uno", File.ReadAllText(sArchivo));
				txtNumeroFactura.Text = "4599";
				p.Responder(() => Pantallas.Tecla(f, Keys.F11));
				Assert.Contains("El número de factura no existe", p.Mensajes.Single());
			}
		}

		[Fact]
		public void BuscarDocumentoDevuelveLaFacturaHalladaOPideUnFiltro()
		{
			ComisionesTest.Factura("4601");
			using (Pantallas p = new Pantallas())
			{
				frmRepeticionFacturas f = p.Abrir<frmRepeticionFacturas>("Reportes", "Repetir Factura");
				// F2 opens the search dialog modally. Inside it, F4 with no filter checked must
				// show the "Seleccione un filtro" box. After that, searching "460" by document
				// number is expected to find 4601, and F9 to close the dialog and copy the number
				// back into txtNumeroFactura.
				Pantallas.EnDialogo<frmBuscarDocumento>(() => Pantallas.Tecla(f, Keys.F2), d =>
				{
					p.Responder(() => Pantallas.Tecla(d, Keys.F4));
					Pantallas.Control<UltraCheckEditor>(d, "chkNumeroDoc").Checked = true;
					Pantallas.Control<UltraTextEditor>(d, "txtNumeroDoc").Text = "460";
					Pantallas.Tecla(d, Keys.F4);
					Pantallas.Tecla(d, Keys.F9);
				});
				Assert.Equal("4601", Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroFactura").Text);
				Assert.Contains("Seleccione un filtro", p.Mensajes.Single());
			}
		}
	}
}
