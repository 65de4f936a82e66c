using System;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	[Collection("Pantallas")]
	public class FacturacionNuevoTest
	{
		[Fact]
		public void ConosMarcadosPasanAlVendedorElegidoYSinMarcarNingunoSeAvisa()
		{
			Pantallas.Escalar("insert into vendedores (codigovendedor, nombre, sucursal, fechaingreso) values ('01-08', 'Marta Taller', '01', now()) " +
				"on conflict do nothing");
			Pantallas.Escalar("delete from taller.ordentrabajo where cono in ('C-81', 'C-82')");
			Pantallas.Escalar("insert into taller.ordentrabajo (sucursal, cono, codigovendedor) values ('01', 'C-81', '01-01'), ('01', 'C-82', '01-01')");
			using (Pantallas p = new Pantallas())
			{
				frmReasignarConoAVendedor f = p.Abrir<frmReasignarConoAVendedor>("Vendedores", "Reasignar Conos a Vendedor");
				UltraGrid grDetalle = Pantallas.Control<UltraGrid>(f, "grDetalle");
				UltraButton cmdGuardar = Pantallas.Control<UltraButton>(f, "cmdGuardar");
				p.Responder(() => cmdGuardar.PerformClick());
				UltraGridRow ugrC81 = grDetalle.Rows.Cast<UltraGridRow>().Single(r => r.Cells["cono"].Text == "C-81");
				ugrC81.Cells["seleccionado"].Value = true;
				Pantallas.Control<UltraCombo>(f, "cbxVendedor").Value = "01-08";
				p.Responder(() => cmdGuardar.PerformClick());

				Assert.Equal(new[] { "¡Debe seleccionar al menos un cono para guardar!", "¡Cono(s) Reasignado(s) con exito!" },
					p.Mensajes.Select(m => m.Split('|')[0]));
				Assert.Equal("C-81:01-08 C-82:01-01", Pantallas.Escalar("select string_agg(cono || ':' || codigovendedor, ' ' order by cono) " +
					"from taller.ordentrabajo where cono in ('C-81', 'C-82')"));
			}
		}
	}
}
