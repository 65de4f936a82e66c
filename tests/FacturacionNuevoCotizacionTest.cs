using System;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Infragistics.Win.UltraWinEditors;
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

		/// <summary>
		/// A cash quote for Luis Call with three ACE-003 (in no promotion) and the call center's note.
		/// </summary>
		private static void Cotizacion(string psNumero)
		{
			Pantallas.Escalar("delete from cotizacionesdetalle where numerocotizacion = :p0; delete from cotizaciones where numerocotizacion = :p0; " +
				"insert into cotizaciones (numerocotizacion, sucursal, codigocliente, nombrecliente, tipofactura, formapago, subtotal, impuesto, total, " +
				"codigovendedor, call_center, nota_adicional) values (:p0, '01', '99X-99', 'Luis Call', 1, 1, 1560, 234, 1794, '01-01', true, " +
				"'Entregar por la tarde'); insert into cotizacionesdetalle (numerocotizacion, sucursal, codigoproducto, descripcion, cantidad, precioventa) " +
				"values (:p0, '01', 'ACE-003', 'ACEITE 20W50 GALON', 3, 520)", psNumero);
		}

		private static void Opcion(frmFacturacion_Nuevo f, string psItem)
		{
			((Button)Pantallas.Control<Control>(f, "uExplorer").Controls[psItem]).PerformClick();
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

		[Fact]
		public void CotizacionRecuperadaMuestraSusLineasYLaNotaYSeGuardaDeNuevo()
		{
			Cotizacion("CT801");
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Luis Call");
				Pantallas.EnDialogo<frmBuscarDocumento>(() => FacturacionNuevoTest.SinTarjeta(() => p.Responder(() => Opcion(f, "recuperarcotizacion"))), d =>
				{
					Pantallas.Control<UltraCheckEditor>(d, "chkNumeroDoc").Checked = true;
					Pantallas.Control<UltraTextEditor>(d, "txtNumeroDoc").Text = "CT801";
					Pantallas.Tecla(d, Keys.F4);
					Pantallas.Tecla(d, Keys.F9);
				});
				frmNotaAdicionalCallCenter fNota = Application.OpenForms.OfType<frmNotaAdicionalCallCenter>().Single();
				Assert.Equal("Entregar por la tarde", Pantallas.Control<Control>(fNota, "lblMensaje").Text);
				fNota.Close();
				UltraGridRow r = f.cDetalleFactura1.grdDetalle.Rows[0];
				Assert.Equal("ACE-003 3 520.00", r.Cells["codigoproducto"].Value + " " + r.Cells["cantidad"].Value + " " + r.Cells["precioventa"].Value);
				p.Responder(() => { r.Cells["cantidad"].Activate(); r.Cells["cantidad"].Value = 4; });
				Cotizar(p, f);
				Assert.Equal("ACE-003 4.00 2080.00", Pantallas.Escalar("select d.codigoproducto || ' ' || d.cantidad || ' ' || c.subtotal from cotizaciones c " +
					"join cotizacionesdetalle d using (numerocotizacion, sucursal) where c.nombrecliente = 'Luis Call' and c.numerocotizacion <> 'CT801'"));
				FacturacionNuevoTest.Cerrar(p);
			}
		}

		[Fact]
		public void TarjetaExclusivaOfreceLasCotizacionesDelCallCenterYSuNota()
		{
			object oCliente = Pantallas.Escalar("insert into lealtad.clientes (nombres, apellido1, tipo_cliente) values ('MARIA', 'CALLCENTER', 1) returning clienteid");
			Pantallas.Escalar("delete from lealtad.tarjetas where numerotarjeta = 80201; insert into lealtad.tarjetas values (80201, :p0)", oCliente);
			Cotizacion("CT802");
			Pantallas.Escalar("update cotizaciones set cliente_exclusivo_id = :p0 where numerocotizacion = 'CT802'", oCliente);
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Maria Callcenter");
				CambioDevolucionTest.Dialogos(p, () => Opcion(f, "asignar_cliente_exclusivo"), d =>
				{
					UltraTextEditor txtNumeroTarjeta = Pantallas.Control<UltraTextEditor>(d, "txtNumeroTarjeta");
					txtNumeroTarjeta.Value = "80201";
					Pantallas.Evento(txtNumeroTarjeta, "KeyDown", new KeyEventArgs(Keys.Return));
				}, d => d.Close(), d =>
				{
					UltraGrid grDetalleCotizaciones = Pantallas.Control<UltraGrid>(d, "grDetalleCotizaciones");
					Assert.Equal("CT802", grDetalleCotizaciones.Rows.Cast<UltraGridRow>().Single().Cells["numero"].Value);
					grDetalleCotizaciones.Rows[0].Activate();
					Pantallas.Tecla(d, Keys.Return);
				});
				Assert.Empty(p.Mensajes);
				Assert.Equal("ACE-003 3", f.cDetalleFactura1.grdDetalle.Rows[0].Cells["codigoproducto"].Value + " " + f.cDetalleFactura1.grdDetalle.Rows[0].Cells["cantidad"].Value);
				Assert.Equal("Entregar por la tarde", Pantallas.Control<Control>(p.Principal.MdiChildren.OfType<frmNotaAdicionalCallCenter>().Single(), "lblMensaje").Text);
				FacturacionNuevoTest.Cerrar(p);
			}
		}

		/// <summary>
		/// An invoice of two FIL-001 and an ACE-003, pre-voided or not.
		/// </summary>
		internal static void Factura(string psNumero, bool pbPreAnulada)
		{
			Pantallas.Escalar("delete from facturas_preanuladas where numerofactura = :p0; update facturas set numero_factura_referencia = null " +
				"where numero_factura_referencia = :p0", psNumero);
			DocumentosTest.Factura(psNumero);
			Pantallas.Escalar("insert into facturasdetalle (numerofactura, sucursal, codigoproducto, descripcion, cantidad, precioventa) values " +
				"(:p0, '01', 'FIL-001', 'FILTRO DE ACEITE', 2, 150), (:p0, '01', 'ACE-003', 'ACEITE 20W50 GALON', 1, 520)", psNumero);
			if (pbPreAnulada)
			{
				Pantallas.Escalar("insert into facturas_preanuladas (numerofactura, sucursal, motivoid, codigoempleadoautoriza) values (:p0, '01', 1, '0001')", psNumero);
			}
		}

		private static void Refacturar(Pantallas p, frmFacturacion_Nuevo f, string psNumero)
		{
			Pantallas.EnDialogo<Galnelin.Core.InputBoxD.frmInputBoxD>(() => p.Responder(() => Opcion(f, "recuperar_factura")),
				d => { d.txtValor.Text = psNumero; ((Button)d.AcceptButton).PerformClick(); });
		}

		[Fact]
		public void FacturaPreAnuladaVuelveConSusLineasParaRefacturarse()
		{
			Factura("T8301", true);
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Ferretería Rojas");
				Refacturar(p, f, "T8301");
				Assert.Empty(p.Mensajes);
				Assert.Equal("ACE-003 1 520.00|FIL-001 2 150.00", string.Join("|", f.cDetalleFactura1.grdDetalle.Rows.Cast<UltraGridRow>()
					.Select(r => r.Cells["codigoproducto"].Value + " " + r.Cells["cantidad"].Value + " " + r.Cells["precioventa"].Value)));
				Assert.Equal("REFACTURACION - FACTURACION DETALLE", Pantallas.Control<Control>(f, "lblTitulo").Text);
				FacturacionNuevoTest.Cerrar(p);
			}
		}
	}
}
