/*
 * Exercises the mechanic and salesperson maintenance screens end to end against a live database.
 * Each test first seeds or deletes rows with SQL through Pantallas.Escalar, then opens a form
 * through a Pantallas instance. It sets control values and raises events or keys, and finally
 * checks the captured messages in p.Mensajes and the stored rows. Actions that can show a message
 * box are wrapped in p.Responder. Tests that expect a confirmation set p.Respuesta to
 * DialogResult.Yes before acting. Fixed record codes (711–717, 71-xx, 72-xx, 73-01) keep the tests
 * from touching each other's rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.DataSets;
using Galnelin.Reportes;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Planillass.Clases;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	/// <summary>
	/// xUnit runs tests of one collection one after another, never in parallel with each other.
	/// These tests share one database and its screens, so they need that order.
	/// </summary>
	[Collection("Pantallas")]
	public class MecanicosVendedoresTest
	{
		/// <summary>
		/// Upserts a mechanic by code. City '02' is inserted first so a mechanic can be placed
		/// there. On conflict only name, active flag and city change, so phones and dates keep
		/// their first-insert values, and later asserts rely on those values.
		/// </summary>
		private static void Mecanico(string psCodigo, string psNombre, bool pbActivo, string psCiudad)
		{
			Pantallas.Escalar("insert into ciudades values ('02', 'Tegucigalpa') on conflict do nothing");
			// Parameters bind by argument position (:p0 code, :p1 name, :p2 active, :p3 city), so
			// :p3 appears before :p2 in the VALUES list.
			Pantallas.Escalar("insert into mecanicos (codigomecanico, nombre, fechaingreso, fechanacimiento, codigociudad, activo, telefono, celular) " +
				"values (:p0, :p1, '2020-05-04', '1985-02-01', :p3, :p2, '(504) 552-0000', '(504) 9999-0000') on conflict (codigomecanico) do update " +
				"set nombre = excluded.nombre, activo = excluded.activo, codigociudad = excluded.codigociudad", psCodigo, psNombre, pbActivo, psCiudad);
		}

		/// <summary>
		/// Upserts a salesperson by code, making sure branch '02' exists. On conflict, fecha de
		/// ingreso, identidad and sueldo base keep their first-insert values.
		/// </summary>
		private static void Vendedor(string psCodigo, string psNombre, bool pbActivo, string psSucursal, string psEmpleado)
		{
			Pantallas.Escalar("insert into sucursales values ('02', 'Sucursal Norte', '01') on conflict do nothing");
			// Clears the salesperson's vendedoresmecanicos rows, so a category set by an earlier
			// run is gone before a test sets or checks one.
			Pantallas.Escalar("delete from vendedoresmecanicos where codigovendedor = :p0", psCodigo);
			Pantallas.Escalar("insert into vendedores (codigovendedor, nombre, sucursal, fechaingreso, identidad, sueldobase, codigoempleado, activo) " +
				"values (:p0, :p1, :p3, '2021-03-02', '0501-1990-00456', 9000, :p4, :p2) on conflict (codigovendedor) do update set nombre = excluded.nombre, " +
				"activo = excluded.activo, sucursal = excluded.sucursal, codigoempleado = excluded.codigoempleado", psCodigo, psNombre, pbActivo, psSucursal, psEmpleado);
		}

		/// <summary>
		/// Prepares an employee for linking. Earlier authorization rows for that username are
		/// removed, and on conflict only codigovendedor is cleared, so the link written by a
		/// previous run is undone while names stay as first inserted.
		/// </summary>
		private static void Empleado(string psCodigo, string psNombre, string psApellido)
		{
			Pantallas.Escalar("delete from autorizaciones_sistema where username = :p0", psCodigo);
			Pantallas.Escalar("insert into planilla.empleados (codigoempleado, primernombre, primerapellido, sucursal) values (:p0, :p1, :p2, '01') " +
				"on conflict (codigoempleado) do update set codigovendedor = null", psCodigo, psNombre, psApellido);
		}

		/// <summary>
		/// The codes a combo lists: its table's first column.
		/// </summary>
		private static string[] Codigos(UltraCombo pCombo)
		{
			// Reads the combo's DataSource as a DataSet and its DataMember as the table name. It
			// then casts column 0 of each row to string, so a DBNull code would throw
			// InvalidCastException.
			return ((DataSet)pCombo.DataSource).Tables[pCombo.DataMember].Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();
		}

		/// <summary>
		/// Runs the action while a timer types the text into the search dialog it opens and accepts the first row.
		/// </summary>
		private static void Buscar(Action pAccion, string psTexto)
		{
			// A Windows Forms timer ticks on the UI thread only while a message loop runs. While
			// pAccion shows the modal search dialog, the dialog's own loop lets these 50 ms ticks
			// fire.
			Timer tTimer = new Timer { Interval = 50 };
			tTimer.Tick += (sender, e) =>
			{
				// Polls for the first visible search dialog. Until one appears, each tick does
				// nothing.
				frmBusquedaCadena fBusqueda = Application.OpenForms.OfType<frmBusquedaCadena>().FirstOrDefault(f => f.Visible);
				if (fBusqueda != null)
				{
					// Stopped before typing, so the text is entered and accepted just once even if
					// the dialog stays open for another tick.
					tTimer.Stop();
					// Single() needs exactly one TextBox directly on the dialog, or it throws
					// inside the tick handler.
					fBusqueda.Controls.OfType<TextBox>().Single().Text = psTexto;
					((Button)fBusqueda.AcceptButton).PerformClick();
				}
			};
			tTimer.Start();
			try
			{
				pAccion();
			}
			finally
			{
				// Runs even if the action throws or no dialog ever opened, so no timer outlives
				// the call.
				tTimer.Stop();
				tTimer.Dispose();
			}
		}

		[Fact]
		public void ModificacionDeMecanicoListaLosActivosDeLaCiudadYGuardaLosCambios()
		{
			// Three mechanics: active in city 01, inactive in 01, and active in 02. Only the first
			// one is expected in the combo.
			Mecanico("711", "Mario Activo", true, "01");
			Mecanico("712", "Mario Inactivo", false, "01");
			Mecanico("713", "Mario Capitalino", true, "02");
			using (Pantallas p = new Pantallas())
			{
				frmModificacionMecanicos f = p.Abrir<frmModificacionMecanicos>("Mecánicos", "Modificación de Mecánicos");
				UltraCombo cbxCodigo = Pantallas.Control<UltraCombo>(f, "cbxCodigo");
				string[] asCodigos = Codigos(cbxCodigo);
				Assert.Contains("711", asCodigos);
				Assert.DoesNotContain("712", asCodigos);
				Assert.DoesNotContain("713", asCodigos);

				cbxCodigo.Text = "711";
				// Leave is what loads the typed code's record into the fields. Setting Text alone
				// is not relied on here.
				Pantallas.Evento(cbxCodigo, "Leave");
				UltraTextEditor txtNombre = Pantallas.Control<UltraTextEditor>(f, "txtNombre");
				Assert.Equal("Mario Activo", txtNombre.Text);
				txtNombre.Text = "Mario Pineda";
				Pantallas.Control<UltraTextEditor>(f, "txtNombreTaller").Text = "Taller Pineda";
				// F9 saves the edits.
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));

				Assert.Empty(p.Mensajes);
				// Telephone and fecha de ingreso come from the seed helper, which its upsert never
				// changes. Only name and nombretaller reflect the edit.
				Assert.Equal("Mario Pineda|Taller Pineda|(504) 552-0000|2020-05-04 00:00:00|true",
					Pantallas.Escalar("select nombre || '|' || nombretaller || '|' || telefono || '|' || fechaingreso || '|' || activo from mecanicos where codigomecanico = '711'"));
				// After a save the code combo is expected to be empty again.
				Assert.Equal("", cbxCodigo.Text);
			}
		}

		[Fact]
		public void CodigoNuevoEnModificacionDeMecanicosLoAdiciona()
		{
			// Deletes the row so code 714 is new on every run and takes the add path.
			Pantallas.Escalar("delete from mecanicos where codigomecanico = '714'");
			using (Pantallas p = new Pantallas())
			{
				frmModificacionMecanicos f = p.Abrir<frmModificacionMecanicos>("Mecánicos", "Modificación de Mecánicos");
				UltraCombo cbxCodigo = Pantallas.Control<UltraCombo>(f, "cbxCodigo");
				cbxCodigo.Text = "714";
				Pantallas.Evento(cbxCodigo, "Leave");
				UltraDateTimeEditor cbxFechaIngreso = Pantallas.Control<UltraDateTimeEditor>(f, "cbxFechaIngreso");
				Assert.True(cbxFechaIngreso.Visible);
				Pantallas.Control<UltraTextEditor>(f, "txtNombre").Text = "Luis Nuevo";
				// Dates are typed day/month/year: "20/07/1992" is stored as 1992-07-20, and
				// "01/12/2026" as 2026-12-01.
				Pantallas.Control<UltraDateTimeEditor>(f, "txtFechaNacimiento").Text = "20/07/1992";
				cbxFechaIngreso.Text = "01/12/2026";
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdAdicionar").PerformClick());

				Assert.Empty(p.Mensajes);
				// City 01 and active=true are stored even though the test never entered them.
				Assert.Equal("Luis Nuevo|2026-12-01 00:00:00|1992-07-20|01|true",
					Pantallas.Escalar("select nombre || '|' || fechaingreso || '|' || fechanacimiento || '|' || codigociudad || '|' || activo from mecanicos where codigomecanico = '714'"));
				Assert.False(cbxFechaIngreso.Visible);
			}
		}

		[Fact]
		public void InhabilitarEnModificacionDeMecanicosLoQuitaDeLaLista()
		{
			Mecanico("715", "Pedro Baja", true, "01");
			using (Pantallas p = new Pantallas())
			{
				p.Respuesta = DialogResult.Yes;
				frmModificacionMecanicos f = p.Abrir<frmModificacionMecanicos>("Mecánicos", "Modificación de Mecánicos");
				UltraCombo cbxCodigo = Pantallas.Control<UltraCombo>(f, "cbxCodigo");
				cbxCodigo.Text = "715";
				Pantallas.Evento(cbxCodigo, "Leave");
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdInhabilitar").PerformClick());

				// Single() asserts the confirmation was the only message shown.
				Assert.Contains("¿Está seguro que desea inhabilitar el registro?", p.Mensajes.Single());
				Assert.Equal(false, Pantallas.Escalar("select activo from mecanicos where codigomecanico = '715'"));
				Assert.DoesNotContain("715", Codigos(cbxCodigo));
			}
		}

		[Fact]
		public void F2BuscaElMecanicoPorNombre()
		{
			Mecanico("716", "Ramiro Búsqueda", true, "01");
			using (Pantallas p = new Pantallas())
			{
				frmModificacionMecanicos f = p.Abrir<frmModificacionMecanicos>("Mecánicos", "Modificación de Mecánicos");
				// Lowercase partial text with its accent, "ramiro bús", is expected to find
				// "Ramiro Búsqueda" and put code 716 in the combo.
				Buscar(() => Pantallas.Tecla(f, Keys.F2), "ramiro bús");
				Assert.Equal("716", Pantallas.Control<UltraCombo>(f, "cbxCodigo").Text);
			}
		}

		[Fact]
		public void InhabilitacionDeMecanicosCargaAlEscribirYLoInhabilita()
		{
			Mecanico("717", "Jorge Retiro", true, "01");
			using (Pantallas p = new Pantallas())
			{
				p.Respuesta = DialogResult.Yes;
				frmInhabilitacionMecanicos f = p.Abrir<frmInhabilitacionMecanicos>("Mecánicos", "Inhabilitación de Mecánicos");
				UltraCombo cbxCodigo = Pantallas.Control<UltraCombo>(f, "cbxCodigo");
				// On the inhabilitation screen, setting Text alone fills the name, with no Leave
				// event raised.
				cbxCodigo.Text = "717";
				Assert.Equal("Jorge Retiro", Pantallas.Control<UltraTextEditor>(f, "txtNombre").Text);
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));

				Assert.Contains("¿Está seguro que desea inhabilitar el registro?", p.Mensajes.Single());
				Assert.Equal(false, Pantallas.Escalar("select activo from mecanicos where codigomecanico = '717'"));
				Assert.DoesNotContain("717", Codigos(cbxCodigo));
				// Once the record is inhabilitated, the inhabilitar button is expected to be
				// disabled.
				Assert.False(Pantallas.Control<UltraButton>(f, "cmdInhabilitar").Enabled);
			}
		}

		[Fact]
		public void IngresoDeVendedorConEmpleadoLoEnlazaYPosteaSusPermisos()
		{
			// The salesperson row is deleted and the employee link reset, so 71-01 enters as new
			// and 0702 is free to link.
			Pantallas.Escalar("delete from vendedores where codigovendedor = '71-01'");
			Empleado("0702", "Carlos", "Mejía");
			using (Pantallas p = new Pantallas())
			{
				frmIngresoVendedores f = p.Abrir<frmIngresoVendedores>("Vendedores", "Ingreso de Vendedores");
				UltraMaskedEdit txtCodigo = Pantallas.Control<UltraMaskedEdit>(f, "txtCodigo");
				txtCodigo.Text = "71-01";
				Pantallas.Evento(txtCodigo, "Leave");
				Pantallas.Control<UltraMaskedEdit>(f, "txtIdentidad").Text = "0501-1990-00456";
				Pantallas.Control<UltraCurrencyEditor>(f, "txtSueldoBase").Value = 8500m;
				Pantallas.Control<UltraCheckEditor>(f, "chkHabilitadoParaCallCenter").Checked = true;
				UltraTextEditor txtCodigoEmpleado = Pantallas.Control<UltraTextEditor>(f, "txtCodigoEmpleado");
				// F2 arrives through the employee field's KeyDown. The search dialog takes "mejía"
				// and accepts the first row, which is expected to be employee 0702.
				Buscar(() => Pantallas.Evento(txtCodigoEmpleado, "KeyDown", new KeyEventArgs(Keys.F2)), "mejía");
				// Validating copies the chosen employee's first name and surname into txtNombre.
				Pantallas.Evento(txtCodigoEmpleado, "Validating", new CancelEventArgs());
				Assert.Equal("Carlos Mejía", Pantallas.Control<UltraTextEditor>(f, "txtNombre").Text);
				Pantallas.Control<UltraCheckEditor>(f, "chkPermisoSolicitarRequisiciones").Checked = true;
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));

				Assert.Empty(p.Mensajes);
				// Expected values: sueldo base 8500 is stored as 8500.00, and es_vendedor_virtual
				// is true after the call-center box was checked.
				Assert.Equal("Carlos Mejía|01|8500.00|0702|true|true", Pantallas.Escalar("select nombre || '|' || sucursal || '|' || sueldobase || '|' || " +
					"codigoempleado || '|' || es_vendedor_virtual || '|' || activo from vendedores where codigovendedor = '71-01'"));
				Assert.Equal("71-01", Pantallas.Escalar("select codigovendedor from planilla.empleados where codigoempleado = '0702'"));
				// Checking the requisition-request permission is expected to post exactly one
				// authorization, level 2, for the employee in branch 01.
				Assert.Equal("2", Pantallas.Escalar("select string_agg(nivelautorizacion::text, ',') from autorizaciones_sistema where username = '0702' and sucursal = '01'"));
				// After the save, cmdAdicionar is expected to be disabled.
				Assert.False(Pantallas.Control<UltraButton>(f, "cmdAdicionar").Enabled);
			}
		}

		[Fact]
		public void ModificarEnIngresoDeVendedoresGuardaElNombre()
		{
			// The salesperson is seeded without an employee code, so no employee lookup is
			// involved.
			Vendedor("71-02", "Ana Previa", true, "01", "");
			using (Pantallas p = new Pantallas())
			{
				p.Respuesta = DialogResult.Yes;
				frmIngresoVendedores f = p.Abrir<frmIngresoVendedores>("Vendedores", "Ingreso de Vendedores");
				UltraMaskedEdit txtCodigo = Pantallas.Control<UltraMaskedEdit>(f, "txtCodigo");
				txtCodigo.Text = "71-02";
				Pantallas.Evento(txtCodigo, "Leave");
				// Loading an existing code disables cmdAdicionar, which leaves cmdModificar as the
				// save path.
				Assert.False(Pantallas.Control<UltraButton>(f, "cmdAdicionar").Enabled);
				Pantallas.Control<UltraTextEditor>(f, "txtNombre").Text = "Ana Cambiada";
				Pantallas.Control<UltraCurrencyEditor>(f, "txtSueldoBase").Value = 12500m;
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdModificar").PerformClick());

				Assert.Contains("¿Desea modificar perfil de vendedor?", p.Mensajes.Single());
				Assert.Equal("Ana Cambiada|01|true|12500.00", Pantallas.Escalar("select nombre || '|' || sucursal || '|' || activo || '|' || sueldobase " +
					"from vendedores where codigovendedor = '71-02'"));
			}
		}

		/// <summary>
		/// Three error cases run in sequence on one form. Each check uses Mensajes.Last(), since
		/// earlier messages stay in the list.
		/// </summary>
		[Fact]
		public void IngresoDeVendedoresMuestraCodigoVacioEmpleadoInvalidoYVendedorNoEncontrado()
		{
			// Both codes are removed so they are sure not to exist. 71-04 is seeded as an existing
			// record to load.
			Pantallas.Escalar("delete from vendedores where codigovendedor in ('71-03', '71-98')");
			Vendedor("71-04", "Otro", true, "01", "");
			using (Pantallas p = new Pantallas())
			{
				p.Respuesta = DialogResult.Yes;
				frmIngresoVendedores f = p.Abrir<frmIngresoVendedores>("Vendedores", "Ingreso de Vendedores");
				UltraMaskedEdit txtCodigo = Pantallas.Control<UltraMaskedEdit>(f, "txtCodigo");
				txtCodigo.Text = "";
				Pantallas.Evento(txtCodigo, "Leave");
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));
				Assert.Contains("Falta ingresar algunos datos requeridos", p.Mensajes.Last());

				txtCodigo.Text = "71-03";
				Pantallas.Evento(txtCodigo, "Leave");
				// Employee code 9999 is expected to be unknown. Saving must report it and write no
				// row for 71-03.
				Pantallas.Control<UltraTextEditor>(f, "txtCodigoEmpleado").Text = "9999";
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));
				Assert.Contains("El codigo de empleado que usted ingreso no es válido", p.Mensajes.Last());
				Assert.Null(Pantallas.Escalar("select nombre from vendedores where codigovendedor = '71-03'"));

				txtCodigo.Text = "71-04";
				Pantallas.Evento(txtCodigo, "Leave");
				// The code is changed without a Leave event after loading 71-04. Modificar then
				// works on 71-98, which doesn't exist.
				txtCodigo.Text = "71-98";
				p.Responder(() => Pantallas.Control<UltraButton>(f, "cmdModificar").PerformClick());
				Assert.Contains("No se pudo recuperar el vendedor", p.Mensajes.Last());
			}
		}

		[Fact]
		public void ModificacionDeVendedoresCargaSusListasYFiltraLosActivos()
		{
			// One salesperson is active in branch 01 and one inactive in branch 02. Only the
			// active one is expected in the code list at first.
			Vendedor("72-01", "Activo Lista", true, "01", "");
			Vendedor("72-02", "Inactivo Lista", false, "02", "");
			using (Pantallas p = new Pantallas())
			{
				frmModificacionVendedores f = p.Abrir<frmModificacionVendedores>("Vendedores", "Modificación de Vendedores");
				UltraCombo cbxCodigo = Pantallas.Control<UltraCombo>(f, "cbxCodigo");
				Assert.Contains("72-01", Codigos(cbxCodigo));
				Assert.DoesNotContain("72-02", Codigos(cbxCodigo));
				// The branch combo is expected to list exactly 01 and 02, in that order.
				Assert.Equal(new[] { "01", "02" }, Codigos(Pantallas.Control<UltraCombo>(f, "cbxSucursal")));
				// The category combo's dataset is expected to hold three categories.
				Assert.Equal(3, ((dsCategoriasVendedores)Pantallas.Control<UltraCombo>(f, "cmbCategoriaAsesor").DataSource).dtCategoriaVendedores.Rows.Count);

				// Unchecking chkMostrarInactivos is what brings inactive 72-02 into the list.
				Pantallas.Control<UltraCheckEditor>(f, "chkMostrarInactivos").Checked = false;
				Assert.Contains("72-02", Codigos(cbxCodigo));
			}
			// Builds the form directly from the "Galnelin" connection string and branch 01,
			// without Pantallas. This checks that the constructor by itself loads all three lists.
			using (frmModificacionVendedores f = new frmModificacionVendedores(System.Configuration.ConfigurationManager.ConnectionStrings["Galnelin"].ConnectionString, "01"))
			{
				Assert.Contains("72-01", Codigos(Pantallas.Control<UltraCombo>(f, "cbxCodigo")));
				// Codes from the dataset are trimmed before comparing, so trailing blanks in the
				// stored code don't break the match.
				Assert.Contains("72-01", Pantallas.Control<dsMantenientoVendedoresMecanicos>(f, "dsMantenientoVendedoresMecanicos1").vendedores
					.Rows.Cast<DataRow>().Select(r => ((string)r[0]).Trim()));
				Assert.Equal(new[] { "01", "02" }, Codigos(Pantallas.Control<UltraCombo>(f, "cbxSucursal")));
				Assert.Equal(3, ((dsCategoriasVendedores)Pantallas.Control<UltraCombo>(f, "cmbCategoriaAsesor").DataSource).dtCategoriaVendedores.Rows.Count);
			}
		}

		[Fact]
		public void ModificacionDeVendedoresGuardaSucursalCategoriaYPermisos()
		{
			// Seeds employee 0703 linked to salesperson 72-03, then category 1 and an
			// authorization at level 2 in branch 01, both through database functions.
			Empleado("0703", "Marta", "Rivera");
			Vendedor("72-03", "Marta Previa", true, "01", "0703");
			Pantallas.Escalar("select planilla.ft_mant_actualiza_categoria_vendedor('72-03', 1)");
			Pantallas.Escalar("select sp_postear_autorizacion_empleado('0703', '01', 2, true)");
			using (Pantallas p = new Pantallas())
			{
				frmModificacionVendedores f = p.Abrir<frmModificacionVendedores>("Vendedores", "Modificación de Vendedores");
				UltraCombo cbxCodigo = Pantallas.Control<UltraCombo>(f, "cbxCodigo");
				cbxCodigo.Text = "72-03";
				Pantallas.Evento(cbxCodigo, "Leave");
				// Leave and then Validating are both raised. Together they load the salesperson,
				// the linked employee's name, the category and the permissions.
				Pantallas.Evento(cbxCodigo, "Validating", new CancelEventArgs());
				UltraCombo cmbCategoriaAsesor = Pantallas.Control<UltraCombo>(f, "cmbCategoriaAsesor");
				Assert.Equal("Marta Previa|01|Marta Rivera|1", Pantallas.Control<UltraTextEditor>(f, "txtNombre").Text + "|" +
					Pantallas.Control<UltraCombo>(f, "cbxSucursal").Text + "|" + Pantallas.Control<UltraTextEditor>(f, "txtNombreEmpleado").Text + "|" +
					cmbCategoriaAsesor.Value);
				// The level-2 authorization seeded above shows as the requisition-request
				// permission.
				Assert.True(Pantallas.Control<UltraCheckEditor>(f, "chkPermisoSolicitarRequisiciones").Checked);

				Pantallas.Control<UltraTextEditor>(f, "txtNombre").Text = "Marta Rivera";
				Pantallas.Control<UltraCombo>(f, "cbxSucursal").Value = "02";
				cmbCategoriaAsesor.Value = 3;
				Pantallas.Control<UltraCheckEditor>(f, "chkPermisoAutorizarRequisiciones").Checked = true;
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));

				Assert.Contains("Vendedor Modificado Satisfactoriamente", p.Mensajes.Single());
				Assert.Equal("Marta Rivera|02|true|3", Pantallas.Escalar("select v.nombre || '|' || v.sucursal || '|' || v.activo || '|' || vm.id_categoria " +
					"from vendedores v join vendedoresmecanicos vm using (codigovendedor) where codigovendedor = '72-03'"));
				// After moving to branch 02 with the authorize permission checked, levels 1 and 2
				// are expected there. The order by makes the aggregate read "1,2".
				Assert.Equal("1,2", Pantallas.Escalar("select string_agg(nivelautorizacion::text, ',' order by nivelautorizacion) from autorizaciones_sistema " +
					"where username = '0703' and sucursal = '02'"));

				// Reloading the record shows the authorize permission read back from the database.
				cbxCodigo.Text = "72-03";
				Pantallas.Evento(cbxCodigo, "Leave");
				Pantallas.Evento(cbxCodigo, "Validating", new CancelEventArgs());
				Assert.True(Pantallas.Control<UltraCheckEditor>(f, "chkPermisoAutorizarRequisiciones").Checked);
			}
		}

		[Fact]
		public void ModificacionDeVendedoresInhabilitaConF6()
		{
			Vendedor("72-04", "Baja Vendedor", true, "01", "");
			using (Pantallas p = new Pantallas())
			{
				p.Respuesta = DialogResult.Yes;
				frmModificacionVendedores f = p.Abrir<frmModificacionVendedores>("Vendedores", "Modificación de Vendedores");
				UltraCombo cbxCodigo = Pantallas.Control<UltraCombo>(f, "cbxCodigo");
				cbxCodigo.Text = "72-04";
				Pantallas.Evento(cbxCodigo, "Leave");
				// F6 inactivates the salesperson. Last() is used because the success message
				// follows at least one earlier message.
				p.Responder(() => Pantallas.Tecla(f, Keys.F6));

				Assert.Contains("Vendedor Modificado Satisfactoriamente", p.Mensajes.Last());
				Assert.Equal(false, Pantallas.Escalar("select activo from vendedores where codigovendedor = '72-04'"));
				Assert.DoesNotContain("72-04", Codigos(cbxCodigo));
			}
		}

		[Fact]
		public void ModificacionDeVendedoresAdicionaEnLaSucursalElegidaYSinSucursalNoGuarda()
		{
			// Deletes 72-05 so it enters as a new salesperson.
			Pantallas.Escalar("delete from vendedores where codigovendedor = '72-05'");
			using (Pantallas p = new Pantallas())
			{
				frmModificacionVendedores f = p.Abrir<frmModificacionVendedores>("Vendedores", "Modificación de Vendedores");
				UltraCombo cbxCodigo = Pantallas.Control<UltraCombo>(f, "cbxCodigo");
				cbxCodigo.Text = "72-05";
				Pantallas.Evento(cbxCodigo, "Leave");
				Pantallas.Control<UltraTextEditor>(f, "txtNombre").Text = "Rosa Nueva";
				Pantallas.Control<UltraDateTimeEditor>(f, "cbxFechaIngreso").Text = "07/12/2026";
				// With no branch chosen, F7 is expected to fail and write nothing.
				p.Responder(() => Pantallas.Tecla(f, Keys.F7));
				Assert.Contains("No se pudo salvar el registro", p.Mensajes.Last());
				Assert.Null(Pantallas.Escalar("select nombre from vendedores where codigovendedor = '72-05'"));

				// After a branch is chosen, the same F7 succeeds. "07/12/2026" is stored as
				// 2026-12-07.
				Pantallas.Control<UltraCombo>(f, "cbxSucursal").Value = "02";
				p.Responder(() => Pantallas.Tecla(f, Keys.F7));
				Assert.Contains("Vendedor Registrado Satisfactoriamente", p.Mensajes.Last());
				Assert.Equal("Rosa Nueva|02|2026-12-07 00:00:00|true", Pantallas.Escalar("select nombre || '|' || sucursal || '|' || fechaingreso || '|' || activo " +
					"from vendedores where codigovendedor = '72-05'"));
			}
		}

		[Fact]
		public void InhabilitacionDeVendedoresCargaAlEscribirYLoInhabilita()
		{
			Vendedor("73-01", "Luis Salida", true, "01", "");
			using (Pantallas p = new Pantallas())
			{
				p.Respuesta = DialogResult.Yes;
				frmInhabilitacionVendedores f = p.Abrir<frmInhabilitacionVendedores>("Vendedores", "Inhabilitación de Vendedores");
				UltraCombo cbxCodigo = Pantallas.Control<UltraCombo>(f, "cbxCodigo");
				// The active salesperson is listed before inhabilitation and gone from the list
				// afterward.
				Assert.Contains("73-01", Codigos(cbxCodigo));
				cbxCodigo.Text = "73-01";
				Assert.Equal("Luis Salida", Pantallas.Control<UltraTextEditor>(f, "txtNombre").Text);
				p.Responder(() => Pantallas.Tecla(f, Keys.F9));

				Assert.Contains("¿Está seguro que desea inhabilitar el registro?", p.Mensajes.Single());
				Assert.Equal(false, Pantallas.Escalar("select activo from vendedores where codigovendedor = '73-01'"));
				Assert.DoesNotContain("73-01", Codigos(cbxCodigo));
			}
		}
	}
}
