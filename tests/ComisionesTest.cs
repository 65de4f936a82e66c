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
			Pantallas.Escalar("insert into mecanicos (codigomecanico, nombre, fechaingreso, fechanacimiento, codigociudad, nombretaller) " +
				"values ('801', 'Pedro Mecánico', now(), '1985-01-01', '01', 'Taller Pedro') on conflict do nothing");
			Pantallas.Escalar("delete from comisionmecanicos where numerofactura = :p0; delete from facturasdetalle where numerofactura = :p0; " +
				"delete from movimientosclientes where numerodocumentoref = :p0; delete from facturas where numerofactura = :p0", psNumero);
			Pantallas.Escalar("insert into facturas (numerofactura, sucursal, tipofactura, codigocliente, cuentacredito, nombrecliente, subtotal, total) " +
				"values (:p0, '01', :p1, 'C01', 'CR01', 'Cliente Uno', 300, 345); insert into facturasdetalle (numerofactura, sucursal, codigoproducto, " +
				"descripcion, cantidad, precioventa, comisionmecanico) values (:p0, '01', 'P1', 'Filtro de aceite', 2, 100, 5), " +
				"(:p0, '01', 'P2', 'Bujía', 1, 100, 10)", psNumero, piTipo);
			if (psComision != null)
			{
				Pantallas.Escalar("insert into comisionmecanicos (numerofactura, codigomecanico, comision, sucursal) values (:p0, '801', :p1, '01')",
					psNumero, Convert.ToDecimal(psComision));
			}
		}

		public static string Paginas(Form pForm, string psVisor = "vReporte")
		{
			return string.Join("", Pantallas.Control<Viewer>(pForm, psVisor).Document.Pages.Select(pp => pp.Text));
		}

		[Fact]
		public void GenerarComisionCalculaLaDeLasLineasYMuestraElComprobante()
		{
			Factura("4001");
			using (Pantallas p = new Pantallas())
			{
				frmGenerarComision f = p.Abrir<frmGenerarComision>("Comisiones", "Generar o Modificar Comisión");
				Pantallas.Control<UltraMaskedEdit>(f, "txtNumeroFactura").Text = "4001";
				UltraMaskedEdit txtCodigoMecanico = Pantallas.Control<UltraMaskedEdit>(f, "txtCodigoMecanico");
				txtCodigoMecanico.Text = "801";
				Pantallas.Evento(txtCodigoMecanico, "KeyDown", new KeyEventArgs(Keys.Return));
				p.Respuesta = DialogResult.Yes;
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdGenerar").PerformClick());

				Assert.Equal("801|20.00|false", Pantallas.Escalar("select codigomecanico || '|' || comision || '|' || pagado from comisionmecanicos where numerofactura = '4001'"));
				Assert.Contains("Desea Imprimir el Comprobante Ahora?", p.Mensajes.Single());
				string sPaginas = Paginas(p.Principal.MdiChildren.OfType<frmReporteador>().Single());
				Assert.Contains("COMPROBANTE DE COMISIÓN DE MECÁNICO", sPaginas);
				Assert.Contains("Pedro Mecánico", sPaginas);
				Assert.Contains("20.00", sPaginas);
			}
		}
	}
}
