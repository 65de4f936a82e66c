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
			grd.ActiveCell = grd.Rows[piFila].Cells[psColumna];
			grd.PerformAction(UltraGridAction.EnterEditMode);
			grd.EditingControl.Text = psTexto;
			grd.PerformAction(UltraGridAction.NextCellByTab);
		}

		/// <summary>
		/// Enters a line in the detail as the clerk does: the code, the quantity, the discount where given, then Enter
		/// on the discount for the next line (the first line is opened from the work-order box).
		/// </summary>
		private static void Linea(Pantallas p, frmFacturacion f, string psCodigo, int piCantidad, string psDescuento = "0")
		{
			UltraGrid grd = Control<UltraGrid>(f, "grdDetalle");
			if (grd.Rows.Count == 0)
			{
				Pantallas.Evento(Control<UltraMaskedEdit>(f, "txtNumeroOrdenTrabajo"), "KeyDown", new KeyEventArgs(Keys.Return));
			}
			int iFila = grd.Rows.Count - 1;
			p.Responder(() =>
			{
				Celda(grd, iFila, "codigoproducto", psCodigo);
				Celda(grd, iFila, "cantidad", piCantidad.ToString());
				Celda(grd, iFila, "descuento", psDescuento);
				Pantallas.Evento(grd, "KeyDown", new KeyEventArgs(Keys.Return));
			});
		}

		private static void Combo(Pantallas p, frmFacturacion f, string psCombo, string psTexto)
		{
			UltraCombo cbx = Control<UltraCombo>(f, psCombo);
			cbx.Text = psTexto;
			p.Responder(() => Pantallas.Evento(cbx, "Leave"));
		}

		/// <summary>
		/// Runs the action while the first dialog of the type it opens gets the action given.
		/// </summary>
		private static void Dialogo<T>(Action pAccion, Action<T> pDialogo) where T : Form
		{
			bool bHecho = false;
			Timer tTimer = new Timer { Interval = 50 };
			tTimer.Tick += (sender, e) =>
			{
				T fDialogo = Application.OpenForms.OfType<T>().FirstOrDefault(d => d.Visible);
				if (!bHecho && fDialogo != null)
				{
					bHecho = true;
					pDialogo(fDialogo);
				}
			};
			tTimer.Start();
			try
			{
				pAccion();
			}
			finally
			{
				tTimer.Dispose();
			}
		}

		private static void Firmar(Form pDialogo, string psUsuario, string psClave)
		{
			TextBox[] txt = pDialogo.Controls.OfType<TextBox>().ToArray();
			txt[0].Text = psUsuario;
			txt[1].Text = psClave;
			((Button)pDialogo.AcceptButton).PerformClick();
		}

		private static string Impresion(string psDocumento)
		{
			string sArchivo = Directory.GetFiles("impresiones", "*-" + psDocumento + "-*.txt").OrderBy(a => File.GetLastWriteTime(a)).Last();
			return File.ReadAllText(sArchivo);
		}

		private static string Ultima(string psTabla, string psColumna)
		{
			return Convert.ToString(Pantallas.Escalar("select " + psColumna + " from " + psTabla + " order by fechaemision desc limit 1"));
		}

		/// <summary>
		/// A supervisor with the billing permissions and the authorization level 15.
		/// </summary>
		private static void Supervisor()
		{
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
				Assert.Equal("680.00|30.00|97.50|747.50", string.Join("|", new[] { "txtSubTotal", "txtDescuento", "txtImpuesto", "txtTotal" }
					.Select(c => Control<UltraCurrencyEditor>(f, c).Text)));
				p.Respuesta = DialogResult.Yes;
				p.Responder(() => Pantallas.Tecla(f, Keys.F5));

				string sNumero = Ultima("cotizaciones", "numerocotizacion");
				Assert.StartsWith("C01-", sNumero);
				Assert.Equal("2000|Transportes Rápidos|01-01|680.00|30.00|97.50|747.50|Detallista|false", Pantallas.Escalar("select codigocliente || '|' || " +
					"nombrecliente || '|' || codigovendedor || '|' || subtotal || '|' || descuento || '|' || impuesto || '|' || total || '|' || " +
					"tipofacturacion || '|' || facturada from cotizaciones where numerocotizacion = :p0", sNumero));
				Assert.Equal("FIL-001 2.00 150.00 15.00;BUJ-002 4.00 95.00 0.00", Pantallas.Escalar("select string_agg(codigoproducto || ' ' || cantidad || ' ' " +
					"|| precioventa || ' ' || descuento, ';' order by numerotransaccion) from cotizacionesdetalle where numerocotizacion = :p0", sNumero));
				Assert.Contains("Se ha creado la Cotización No. " + sNumero, p.Mensajes.Last());
				Assert.Contains("BUJIA DE IRIDIO", Impresion("cotizacion-" + sNumero));
				Assert.Equal(0, Control<UltraGrid>(f, "grdDetalle").Rows.Count);
			}
		}
	}
}
