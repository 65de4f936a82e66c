/*
 * Helpers and UI tests for the billing screens, driven through Pantallas. SinTarjeta wraps
 * Responder so that, while an action blocks in a dialog or box, timer ticks pick the first credit
 * account a customer search lists, close the loyalty-card dialog and close message boxes,
 * recording their text. Linea, Teclear and Borrar work the invoice-line grid through Infragistics
 * edit actions and raised events, and Cerrar closes each billing screen with F12. The tests then
 * check header fields and database rows read back with Pantallas.Escalar.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	/// <summary>
	/// Sharing the collection with the other screen tests makes xUnit run them one after another,
	/// since they share one database and the application's open forms.
	/// </summary>
	[Collection("Pantallas")]
	public class FacturacionNuevoTest
	{
		/// <summary>
		/// Runs the action, closing each loyalty-card dialog it opens with no card passed and taking the first credit
		/// account each customer search lists.
		/// </summary>
		internal static void SinTarjeta(Action pAccion)
		{
			// A WinForms timer ticks only while a message loop runs, as it does inside the modal
			// loop of a dialog pAccion opens; 50 ms is the polling period.
			Timer tTimer = new Timer { Interval = 50 };
			tTimer.Tick += (sender, e) =>
			{
				// ToList copies the open forms first, because selecting or closing changes
				// Application.OpenForms during the loop; the Modal filter leaves forms not shown
				// as dialogs alone.
				foreach (frmBuscarClientesCredito d in Application.OpenForms.OfType<frmBuscarClientesCredito>().Where(d => d.Modal).ToList())
				{
					d.Seleccionar(0);
				}
				foreach (frmDeslizarTarjeta d in Application.OpenForms.OfType<frmDeslizarTarjeta>().Where(d => d.Modal).ToList())
				{
					d.Close();
				}
			};
			tTimer.Start();
			try
			{
				pAccion();
			}
			finally
			{
				// Disposing in finally keeps the timer from working dialogs opened after pAccion
				// returns, even when pAccion throws.
				tTimer.Dispose();
			}
		}

		/// <summary>
		/// Types a line into the invoice-line grid: the product (closing a loyalty-card dialog it opens), then its quantity.
		/// </summary>
		internal static UltraGridRow Linea(Pantallas p, UltraGrid grdDetalle, string psProducto, int piCantidad)
		{
			Teclear(p, grdDetalle.Rows.TemplateAddRow.Cells["codigoproducto"], psProducto);
			// Last picks the newest row with that code, so a product already on an earlier line
			// still returns the line just typed.
			UltraGridRow r = grdDetalle.Rows.Cast<UltraGridRow>().Last(x => Convert.ToString(x.Cells["codigoproducto"].Value) == psProducto);
			Teclear(p, r.Cells["cantidad"], piCantidad.ToString());
			return r;
		}

		/// <summary>
		/// Selects the line by its row selector and presses Delete, answering the boxes it shows.
		/// </summary>
		internal static void Borrar(Pantallas p, UltraGrid grdDetalle, int piFila, params DialogResult[] pRespuestas)
		{
			// x = 2 and 2 pixels below the row's top fall inside the row selector of row piFila;
			// the same args serve MouseDown and MouseUp.
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 2, grdDetalle.GetRowDisplayRectangle(piFila, false).Top + 2, 0);
			p.Responder(() =>
			{
				Pantallas.Evento(grdDetalle, "MouseDown", e);
				Pantallas.Evento(grdDetalle, "MouseUp", e);
				Pantallas.Evento(grdDetalle, "KeyDown", new KeyEventArgs(Keys.Delete));
			}, pRespuestas);
		}

		/// <summary>
		/// Types the text into the cell and leaves its edit, closing a loyalty-card dialog it opens.
		/// </summary>
		internal static void Teclear(Pantallas p, UltraGridCell c, string psTexto)
		{
			UltraGrid g = c.Row.Grid;
			SinTarjeta(() => p.Responder(() =>
			{
				c.Activate();
				// Leaving edit mode commits the text, and that commit runs the grid's own handlers
				// for the cell, which is why the whole edit sits inside SinTarjeta and Responder.
				g.PerformAction(UltraGridAction.EnterEditMode);
				g.EditingControl.Text = psTexto;
				g.PerformAction(UltraGridAction.ExitEditMode);
			}));
		}

		/// <summary>
		/// Closes the billing screens with F12, as the user does.
		/// </summary>
		internal static void Cerrar(Pantallas p)
		{
			foreach (frmFacturacion_Nuevo f in p.Principal.MdiChildren.OfType<frmFacturacion_Nuevo>().ToList())
			{
				p.Responder(() => Pantallas.Tecla(f, Keys.F12));
			}
			Assert.Empty(p.Principal.MdiChildren.OfType<frmFacturacion_Nuevo>());
		}

		/// <summary>
		/// Sets the customer name and calls the header's Validating handler directly with a fresh
		/// CancelEventArgs in place of a focus change; the search or card dialog it may open is
		/// worked by SinTarjeta.
		/// </summary>
		internal static void Nombre(Pantallas p, cEncabezadoFactura cEncabezado, string psNombre)
		{
			cEncabezado.txtNombreCliente.Text = psNombre;
			SinTarjeta(() => p.Responder(() => cEncabezado.txtNombreCliente_Validating(cEncabezado.txtNombreCliente,
				new System.ComponentModel.CancelEventArgs())));
		}

		[Fact]
		public void EncabezadoIdentificaAlClienteDeContadoYAlDeCredito()
		{
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = null;
				SinTarjeta(() => p.Responder(() => f = p.Abrir<frmFacturacion_Nuevo>("Facturación", "Facturación Detalle (Nueva)")));
				cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
				Nombre(p, cEncabezado, "Juan Pérez");
				// A name with no credit account keeps cash customer 99X-99, payment type 1 and a
				// read-only name field.
				Assert.Equal("99X-99|Juan Pérez|1|True", cEncabezado.CodigoCliente + "|" + cEncabezado.txtNombreCliente.Text + "|" +
					cEncabezado.cmbTipoPago.Value + "|" + cEncabezado.txtNombreCliente.ReadOnly);

				SinTarjeta(() => p.Responder(() => f = p.Abrir<frmFacturacion_Nuevo>("Facturación", "Facturación Detalle (Nueva)")));
				cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
				// A partial name matching a credit account: the search's first account is taken,
				// and the header shows CR-2000, its full name and payment type 2, which also
				// reaches the detail grid.
				Nombre(p, cEncabezado, "TRANSPORTES");
				Assert.Equal("CR-2000|TRANSPORTES RAPIDOS S.A.|2", cEncabezado.txtCuentaCredito.Text + "|" + cEncabezado.txtNombreCliente.Text + "|" +
					cEncabezado.cmbTipoPago.Value);
				Assert.Equal("CR-2000", f.cDetalleFactura1.CuentaCredito);
				Cerrar(p);
			}
		}

		[Fact]
		public void ConosMarcadosPasanAlVendedorElegidoYSinMarcarNingunoSeAvisa()
		{
			// on conflict do nothing lets the seed run again when the seller already exists.
			Pantallas.Escalar("insert into vendedores (codigovendedor, nombre, sucursal, fechaingreso) values ('01-08', 'Marta Taller', '01', now()) " +
				"on conflict do nothing");
			// Deleting and reinserting both cones gives every run the same start, both assigned to
			// seller 01-01.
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

				// Each recorded box is its string fields joined with '|', so Split keeps the first
				// one; the first save, with nothing checked, only warns.
				Assert.Equal(new[] { "¡Debe seleccionar al menos un cono para guardar!", "¡Cono(s) Reasignado(s) con exito!" },
					p.Mensajes.Select(m => m.Split('|')[0]));
				// Only the checked cone C-81 moves to 01-08; C-82 keeps 01-01.
				Assert.Equal("C-81:01-08 C-82:01-01", Pantallas.Escalar("select string_agg(cono || ':' || codigovendedor, ' ' order by cono) " +
					"from taller.ordentrabajo where cono in ('C-81', 'C-82')"));
			}
		}
	}
}
