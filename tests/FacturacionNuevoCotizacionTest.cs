using System;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	[Collection("Pantallas")]
	public class FacturacionNuevoCotizacionTest
	{
		/// <summary>
		/// Opens the new billing screen from the menu with the cash customer named and the seller 01-01.
		/// </summary>
		private static frmFacturacion_Nuevo Abrir(Pantallas p, string psNombre)
		{
			frmFacturacion_Nuevo f = null;
			FacturacionNuevoTest.SinTarjeta(() => p.Responder(() => f = p.Abrir<frmFacturacion_Nuevo>("Facturación", "Facturación Detalle (Nueva)")));
			cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
			FacturacionNuevoTest.Nombre(p, cEncabezado, psNombre);
			p.Responder(() => cEncabezado.cmbFormaPago.Value = 1);
			cOpcionesFactura cOpciones = Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1");
			cOpciones.txtCodigoVendedor.Text = "01-01";
			p.Responder(() => cOpciones.txtCodigoVendedor_Validated(cOpciones.txtCodigoVendedor, EventArgs.Empty));
			return f;
		}

		/// <summary>
		/// Types a line into the invoice-line grid: the product, then its quantity.
		/// </summary>
		private static void Linea(Pantallas p, frmFacturacion_Nuevo f, string psProducto, int piCantidad)
		{
			UltraGrid grdDetalle = f.cDetalleFactura1.grdDetalle;
			UltraGridRow r = grdDetalle.Rows.TemplateAddRow;
			FacturacionNuevoTest.SinTarjeta(() => p.Responder(() => { r.Activate(); r.Cells["codigoproducto"].Value = psProducto; }));
			r = grdDetalle.Rows[grdDetalle.Rows.Count - 1];
			p.Responder(() => { r.Cells["cantidad"].Activate(); r.Cells["cantidad"].Value = piCantidad; });
		}

		/// <summary>
		/// F5 with the customer's mobile number, answering Yes to each question and closing the preview.
		/// </summary>
		private static void Cotizar(Pantallas p, frmFacturacion_Nuevo f)
		{
			CambioDevolucionTest.Dialogos(p, () => Pantallas.Tecla(f, Keys.F5), d =>
			{
				((frmIngresarTelefono)d).txtTelefono.Text = "9988-7766";
				d.AcceptButton.PerformClick();
			}, d => d.Close());
		}

		[Fact]
		public void CotizacionConDosLineasSeGuardaConF5()
		{
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Ana Cotiza");
				Linea(p, f, "BUJ-002", 2);
				Linea(p, f, "FIL-001", 1);
				Assert.Empty(p.Mensajes);
				Cotizar(p, f);
				object oNumero = Pantallas.Escalar("select numerocotizacion from cotizaciones where nombrecliente = 'Ana Cotiza'");
				Assert.Equal("Desea crear la cotizacion?|Se ha creado la Cotización No. " + oNumero + "\n¿Desea Imprimirla?", string.Join("|", p.Mensajes.Select(m => m.Split('|')[0])));
				Assert.Equal("Ana Cotiza|99887766|340.00|BUJ-002 2.00 95.00,FIL-001 1.00 150.00", Pantallas.Escalar("select c.nombrecliente || '|' || " +
					"c.celular || '|' || c.subtotal || '|' || string_agg(d.codigoproducto || ' ' || d.cantidad || ' ' || d.precioventa, ',' order by d.codigoproducto) " +
					"from cotizaciones c join cotizacionesdetalle d using (numerocotizacion, sucursal) where c.nombrecliente = 'Ana Cotiza' group by c.numerocotizacion, c.sucursal"));
				FacturacionNuevoTest.Cerrar(p);
			}
		}
	}
}
