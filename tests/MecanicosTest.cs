/*
 * UI tests of the mechanic entry screen: leaving the code field checks the code and enables or
 * disables the add button, and F9 saves the typed fields as a mecanicos row. Each test first
 * resets or seeds its own code so every run starts the same.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	[Collection("Pantallas")]
	public class MecanicosTest
	{
		[Fact]
		public void IngresoDeMecanicoGuardaLaFilaConLaCiudadDeLaSucursal()
		{
			Pantallas.Escalar("delete from mecanicos where codigomecanico = '701'");
			using (Pantallas p = new Pantallas())
			{
				frmIngresoMecanicos f = p.Abrir<frmIngresoMecanicos>("Mecánicos", "Ingreso de Mecánicos");
				UltraMaskedEdit txtCodigo = Pantallas.Control<UltraMaskedEdit>(f, "txtCodigo");
				txtCodigo.Text = "701";
				// Raised outside Responder, since a free code is expected to show no box.
				Pantallas.Evento(txtCodigo, "Leave");
				Assert.True(Pantallas.Control<UltraButton>(f, "cmdAdicionar").Enabled);
				Pantallas.Control<UltraTextEditor>(f, "txtNombre").Text = "Juan Pérez";
				Pantallas.Control<UltraMaskedEdit>(f, "txtIdentidad").Text = "0501-1980-00123";
				Pantallas.Control<UltraTextEditor>(f, "txtNombreTaller").Text = "Taller El Pistón";
				Pantallas.Control<UltraTextEditor>(f, "txtDireccion").Text = "Barrio Guamilito";
				Pantallas.Control<UltraTextEditor>(f, "txtRtn").Text = "05011980001231";
				Pantallas.Control<UltraMaskedEdit>(f, "txtTelefono").Text = "(504) 552-1234";
				Pantallas.Control<UltraMaskedEdit>(f, "txtCelular").Text = "(504) 9988-7766";
				// Typed day first; the row must hold 1980-03-15.
				Pantallas.Control<UltraDateTimeEditor>(f, "txtFechaNacimiento").Text = "15/03/1980";
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));

				Assert.Empty(p.Mensajes);
				// No city is typed, yet the saved row must carry city code 01.
				Assert.Equal("Juan Pérez|Taller El Pistón|(504) 552-1234|01|1980-03-15",
					Pantallas.Escalar("select nombre || '|' || nombretaller || '|' || telefono || '|' || codigociudad || '|' || fechanacimiento " +
						"from mecanicos where codigomecanico = '701'"));
				// A successful save clears the code and disables add again.
				Assert.Equal("", txtCodigo.Text);
				Assert.False(Pantallas.Control<UltraButton>(f, "cmdAdicionar").Enabled);
			}
		}

		[Fact]
		public void CodigoUsadoOVacioMuestraSuMensajeYNoGuarda()
		{
			// The test only needs code 702 to exist; on conflict do nothing keeps the seed from
			// failing when it already does.
			Pantallas.Escalar("insert into mecanicos (codigomecanico, nombre, fechaingreso, fechanacimiento, codigociudad) values ('702', 'Usado', now(), '1990-01-01', '01') " +
				"on conflict do nothing");
			using (Pantallas p = new Pantallas())
			{
				frmIngresoMecanicos f = p.Abrir<frmIngresoMecanicos>("Mecánicos", "Ingreso de Mecánicos");
				UltraMaskedEdit txtCodigo = Pantallas.Control<UltraMaskedEdit>(f, "txtCodigo");
				txtCodigo.Text = "702";
				// A used code shows a box, so this Leave is raised inside Responder.
				p.Responder(() => Pantallas.Evento(txtCodigo, "Leave"));
				Assert.Contains("El código de mecánico ya fue asignado", p.Mensajes.Single());
				Assert.False(Pantallas.Control<UltraButton>(f, "cmdAdicionar").Enabled);

				txtCodigo.Text = "";
				Pantallas.Evento(txtCodigo, "Leave");
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));
				// Last, because the used-code box is already first in Mensajes.
				Assert.Contains("Falta ingresar algunos datos requeridos", p.Mensajes.Last());
			}
		}
	}
}
