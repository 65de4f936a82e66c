using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Galnelin.Core.Facturacion.Formas;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Galnelin.Bodega.Tests
{
	[Collection("Pantallas")]
	public class FacturacionNuevoFacturaTest
	{
		/// <summary>
		/// Runs the action, working each modal dialog it opens with the handler given for its type, once; the
		/// loyalty-card dialog the screen opens by itself is closed with no card passed.
		/// </summary>
		private static void Dialogos(Action pAccion, params KeyValuePair<Type, Action<Form>>[] pManejadores)
		{
			HashSet<Form> hVistos = new HashSet<Form>();
			Timer tTimer = new Timer { Interval = 50 };
			tTimer.Tick += (sender, e) =>
			{
				foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal && hVistos.Add(d)).ToList())
				{
					KeyValuePair<Type, Action<Form>> kvManejador = pManejadores.FirstOrDefault(m => m.Key == d.GetType());
					tTimer.Stop();
					if (kvManejador.Value != null)
					{
						kvManejador.Value(d);
					}
					else if (d is frmDeslizarTarjeta)
					{
						d.Close();
					}
					else
					{
						hVistos.Remove(d);
					}
					tTimer.Start();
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

		private static KeyValuePair<Type, Action<Form>> En<T>(Action<T> pAccion) where T : Form
		{
			return new KeyValuePair<Type, Action<Form>>(typeof(T), d => pAccion((T)d));
		}

		/// <summary>
		/// Opens the screen from the main menu and identifies the customer by name in the header.
		/// </summary>
		private static frmFacturacion_Nuevo Abrir(Pantallas p, string psNombre)
		{
			frmFacturacion_Nuevo f = null;
			Dialogos(() => p.Responder(() => f = p.Abrir<frmFacturacion_Nuevo>("Facturación", "Facturación Detalle (Nueva)")));
			cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
			cEncabezado.txtNombreCliente.Text = psNombre;
			Dialogos(() => p.Responder(() => cEncabezado.txtNombreCliente_Validating(cEncabezado.txtNombreCliente,
				new System.ComponentModel.CancelEventArgs())), En<frmBuscarClientesCredito>(d => d.Seleccionar(0)));
			Pantallas.Control<cOpcionesFactura>(f, "cOpcionesFactura1").txtCodigoVendedor.Text = "01-01";
			return f;
		}

		private static void Linea(Pantallas p, frmFacturacion_Nuevo f, string psCodigo, int piCantidad)
		{
			UltraGrid grdDetalle = f.cDetalleFactura1.grdDetalle;
			UltraGridRow r = grdDetalle.Rows.TemplateAddRow;
			p.Responder(() => { r.Activate(); r.Cells["codigoproducto"].Value = psCodigo; });
			r = grdDetalle.Rows[grdDetalle.Rows.Count - 1];
			p.Responder(() => { r.Cells["cantidad"].Activate(); r.Cells["cantidad"].Value = piCantidad; });
		}

		/// <summary>
		/// Cash invoice of two lines: F9, Yes, Efectivo in the payment choice, F5 (cash side) in the counter
		/// confirmation and Yes.
		/// </summary>
		private static string FacturarContado(Pantallas p, frmFacturacion_Nuevo f)
		{
			Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes, DialogResult.Yes),
				En<frmOpcionesPreviasFormaPagoFacturacion>(d => Pantallas.Control<Button>(d, "cmdEfectivo").PerformClick()),
				En<frmConfirmacionFacturaMostrador>(d => Pantallas.Tecla(d, Keys.F5)));
			return p.Mensajes.Last(m => m.StartsWith("Se ha creado la Factura No. ")).Split('|')[0].Replace("Se ha creado la Factura No. ", "");
		}

		private static void Cerrar(Pantallas p, frmFacturacion_Nuevo f)
		{
			p.Responder(() => Pantallas.Tecla(f, Keys.F12));
			Assert.True(f.IsDisposed);
		}

		[Fact]
		public void FacturaDeContadoDeDosLineasPorLaConfirmacionDelMostrador()
		{
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Juan Pérez");
				Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").cmbFormaPago.Value = 1;
				Linea(p, f, "FIL-001", 2);
				Linea(p, f, "BUJ-002", 1);
				string sFactura = FacturarContado(p, f);

				Assert.Equal(new[] { "¿Esta seguro que desea facturar los productos actuales?", "Desea generar la factura?" },
					p.Mensajes.Take(2).Select(m => m.Split('|')[0]));
				Assert.Equal("1|1|99X-99|Juan Pérez|01-01|Detallista|395.00|59.25|454.25", Pantallas.Escalar("select tipofactura || '|' || formapago || '|' || " +
					"codigocliente || '|' || nombrecliente || '|' || codigovendedor || '|' || tipofacturacion || '|' || subtotal || '|' || impuesto || '|' || total " +
					"from facturas where numerofactura = :p0", sFactura));
				Assert.Equal("BUJ-002 1.00 95.00, FIL-001 2.00 150.00", Pantallas.Escalar("select string_agg(codigoproducto || ' ' || cantidad || ' ' || precioventa, ', ' " +
					"order by codigoproducto) from facturasdetalle where numerofactura = :p0", sFactura));
				Assert.Equal("01-01 7.11", Pantallas.Escalar("select codigovendedor || ' ' || comision from comisionvendedores where numerofactura = :p0", sFactura));
				Assert.Equal(0, f.cDetalleFactura1.grdDetalle.Rows.Count);
				Cerrar(p, f);

				string sCarpeta = System.Configuration.ConfigurationManager.AppSettings["carpeta_impresiones"];
				System.IO.Directory.CreateDirectory(sCarpeta);
				string[] sAntes = System.IO.Directory.GetFiles(sCarpeta);
				frmRepeticionFacturasD fRepeticion = p.Abrir<frmRepeticionFacturasD>("Reportes", "Repetir Factura (Impresión Directa)");
				Pantallas.Control<Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit>(fRepeticion, "txtNumeroFactura").Text = sFactura;
				Pantallas.Tecla(fRepeticion, Keys.F11);
				string sImpresion = System.IO.File.ReadAllText(System.IO.Directory.GetFiles(sCarpeta).Except(sAntes).Single());
				Assert.True(sImpresion.Contains("FACTURA DE CONTADO") && sImpresion.Contains("Juan Pérez") && sImpresion.Contains("BUJIA DE IRIDIO"), sImpresion);
			}
		}

		[Fact]
		public void FacturaConExtraFinanciamientoPorElLadoDeTarjetaDeLaConfirmacion()
		{
			Pantallas.Escalar("insert into emisores_extra_financiamiento values (71, 'BANCO DEL NORTE') on conflict do nothing; " +
				"insert into extrafinanciamiento_planes values ('01', 'BANCO DEL NORTE', 12, 3.5) on conflict do nothing");
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Ana López");
				Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").cmbFormaPago.Value = 1;
				Linea(p, f, "ACE-003", 1);
				frmConfirmacionFacturaMostrador fConfirmacion = null;
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes, DialogResult.Yes),
					En<frmOpcionesPreviasFormaPagoFacturacion>(d => Pantallas.Control<Button>(d, "cmdExtraFinanciamiento").PerformClick()),
					En<frmCambiarFormaPago>(d =>
					{
						Pantallas.Control<UltraCombo>(d, "cbxEmisorExtraF").Value = 71;
						Pantallas.Control<UltraCombo>(d, "cbxPlazos").Value = 3.5m;
						Pantallas.Control<UltraButton>(d, "cmdAceptar").PerformClick();
					}),
					En<frmConfirmacionFacturaMostrador>(d =>
					{
						fConfirmacion = d;
						Pantallas.Tecla(d, Keys.F8);
					}));

				Assert.Equal("Factura Extra Financiamiento [ F8 ]|1", Pantallas.Control<UltraButton>(fConfirmacion, "cmdFacturaNueva").Text + "|" +
					fConfirmacion.dsCotizacion2.cotizacionesdetalle.Rows.Count);
				string sFactura = p.Mensajes.Last().Split('|')[0].Replace("Se ha creado la Factura No. ", "");
				Assert.Equal("1|4|71|12|Ana López|598.00", Pantallas.Escalar("select tipofactura || '|' || formapago || '|' || codigoemisor_extrafinanciamiento || " +
					"'|' || meses_extrafinanciamiento || '|' || nombrecliente || '|' || total from facturas where numerofactura = :p0", sFactura));
				Cerrar(p, f);
			}
		}

		[Fact]
		public void FacturaDeCreditoSobreElLimiteAutorizadaEnLaConsultaDeSaldos()
		{
			Pantallas.Escalar("insert into clientes (codigocliente, primernombre, primerapellido) values ('2081', 'Ferreteria', 'El Pino') on conflict do nothing; " +
				"insert into clientescredito (cuentacredito, codigocliente, nombre, codigociudad, limitecredito, diasplazo) " +
				"values ('CR-2081', '2081', 'FERRETERIA EL PINO', '01', 100, 30) on conflict do nothing; " +
				"delete from movimientosclientes where cuentacredito = 'CR-2081'; insert into movimientosclientes (sucursal, numerodocumento, " +
				"numerodocumentoref, tipodocumento, cuentacredito, cargo, numeroorden, fecha, fechavencimiento) values ('01', 'T81', 'T81', 'FAC', 'CR-2081', 50, " +
				"'OC-80', now(), now() + interval '30 days')");
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "FERRETERIA EL PINO");
				Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").txtOrdenCompra.Text = "OC-81";
				Linea(p, f, "FIL-001", 1);
				string sSaldos = null;
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F9), DialogResult.Yes),
					En<frmConsultaSaldosClientesCreditoParaAutorizacion>(d =>
					{
						UltraGridRow r = Pantallas.Control<UltraGrid>(d, "grdDetalle").Rows[0];
						sSaldos = r.Cells["cuentacredito"].Value + " " + r.Cells["limitecredito"].Value;
						Pantallas.Control<UltraButton>(d, "cmdAutorizar").PerformClick();
					}));

				Assert.Equal("CR-2081 100.00", sSaldos);
				string sFactura = p.Mensajes.Last().Split('|')[0].Replace("Se ha creado la Factura No. ", "");
				Assert.Equal("2|2081|CR-2081|OC-81|172.50|FAC 172.50 OC-81", Pantallas.Escalar("select f.tipofactura || '|' || f.codigocliente || '|' || " +
					"f.cuentacredito || '|' || f.ordencompra || '|' || f.total || '|' || m.tipodocumento || ' ' || m.cargo || ' ' || m.numeroorden " +
					"from facturas f join movimientosclientes m on m.numerodocumento = f.numerofactura where f.numerofactura = :p0", sFactura));
				Cerrar(p, f);
			}
		}

		[Fact]
		public void TarjetaDeClienteExclusivoTecleadaMuestraSuResumenYLaFacturaLoLleva()
		{
			int iCliente = Convert.ToInt32(Pantallas.Escalar("delete from lealtad.tarjetas where numerotarjeta = 8101; " +
				"insert into lealtad.clientes (nombres, apellido1, tipo_cliente) values ('PEDRO', 'MARTINEZ', 1) returning clienteid"));
			Pantallas.Escalar("insert into lealtad.tarjetas values (8101, :p0)", iCliente);
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Pedro Martínez");
				Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar uExplorer = Pantallas.Control<Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar>(f, "uExplorer");
				List<string> lTarjetas = new List<string>();
				Dialogos(() => p.Responder(() => uExplorer.Controls.OfType<Button>().Single(b => b.Name == "asignar_cliente_exclusivo").PerformClick()),
					En<frmDeslizarTarjeta>(d =>
					{
						lTarjetas.Add(d.Text);
						if (lTarjetas.Count > 1)
						{
							d.Close();
							return;
						}
						UltraTextEditor txtNumeroTarjeta = Pantallas.Control<UltraTextEditor>(d, "txtNumeroTarjeta");
						txtNumeroTarjeta.Text = "8101";
						Pantallas.Evento(txtNumeroTarjeta, "KeyDown", new KeyEventArgs(Keys.Return));
					}));

				Assert.Equal(new[] { "Cliente Exclusivo.", "Cliente Experto." }, lTarjetas.Select(t => t.Substring(t.LastIndexOf('-') + 2)));
				frmResumenDatosClienteLealtad fResumen = p.Principal.MdiChildren.OfType<frmResumenDatosClienteLealtad>().Single();
				Assert.Equal("PEDRO MARTINEZ|Exclusivos Club", Pantallas.Control<Control>(fResumen, "lblNombreClienteTipoCliente").Text + "|" +
					Pantallas.Control<Control>(fResumen, "lblTipoCliente").Text);
				Assert.Equal(iCliente, Convert.ToInt32(Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").txtClienteExclusivo.Value));
				Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").cmbFormaPago.Value = 1;
				Linea(p, f, "BUJ-002", 2);
				string sFactura = FacturarContado(p, f);
				Assert.Equal(iCliente, Pantallas.Escalar("select cliente_exclusivo_id from facturas where numerofactura = :p0", sFactura));
				Cerrar(p, f);
			}
		}

		[Fact]
		public void F4MuestraLosDatosRealesF8EmpiezaDeNuevoYF12Cierra()
		{
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Luis Reyes");
				Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2").cmbFormaPago.Value = 1;
				Linea(p, f, "FIL-001", 1);
				string sDatos = null;
				Dialogos(() => p.Responder(() => Pantallas.Evento(f.cDetalleFactura1.grdDetalle, "KeyDown", new KeyEventArgs(Keys.F4))),
					En<frmDatosReales>(d =>
					{
						sDatos = string.Join(" ", new[] { "txtSubtotal", "txtDescuento", "txtImpuesto", "txtTotal" }.Select(c => Pantallas.Control<UltraCurrencyEditor>(d, c).Value));
						Pantallas.Control<UltraButton>(d, "cmdCerrar").PerformClick();
					}));
				Assert.Equal("150.00 0.00 22.50 172.50", sDatos);

				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F8), DialogResult.Yes));
				cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
				Assert.Equal("Esta seguro que desea borrar el contenido actual y crear una cotización/factura nueva?.", p.Mensajes.Last().Split('|')[0]);
				Assert.Equal("0||0.00", f.cDetalleFactura1.grdDetalle.Rows.Count + "|" + cEncabezado.txtNombreCliente.Text + "|" + f.cDetalleFactura1.Total);
				Cerrar(p, f);
			}
		}

		[Fact]
		public void CambiarTipoDeFacturaDelExploradorYCambiarNombreConF7()
		{
			using (Pantallas p = new Pantallas())
			{
				frmFacturacion_Nuevo f = Abrir(p, "Rosa Díaz");
				cEncabezadoFactura cEncabezado = Pantallas.Control<cEncabezadoFactura>(f, "cEncabezadoFactura2");
				cEncabezado.cmbFormaPago.Value = 1;
				Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar uExplorer = Pantallas.Control<Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar>(f, "uExplorer");
				Dialogos(() => p.Responder(() => uExplorer.Controls.OfType<Button>().Single(b => b.Name == "cambiar_tipo_factura").PerformClick()),
					En<frmCambiarTipoFactura>(d =>
					{
						Pantallas.Control<UltraButton>(d, "cmdAceptar").PerformClick();
						d.cbxForma.Value = 3;
						Pantallas.Control<UltraComboEditor>(d, "cbxTipo").Value = 1;
						Pantallas.Control<UltraButton>(d, "cmdAceptar").PerformClick();
					}));
				Assert.Equal("Debe selecciona la nueva forma de pago y tipo de factura.", p.Mensajes.Single().Split('|')[0]);
				Assert.Equal("3|1", cEncabezado.FormaPago + "|" + cEncabezado.TipoPago);

				Pantallas.Evento(cEncabezado, "Leave");
				Dialogos(() => p.Responder(() => Pantallas.Tecla(f, Keys.F7)),
					En<frmOpcionSeleccionCambiarNombre>(d => Pantallas.Control<UltraButton>(d, "cmdCambiarNombreFactura").PerformClick()),
					En<frmCambioNombreCliente>(d =>
					{
						d.txtNombreCliente.Text = "Rosa María Díaz";
						Pantallas.Control<Button>(d, "cmdAceptar").PerformClick();
					}));
				Assert.Equal("Rosa María Díaz", cEncabezado.txtNombreCliente.Text);
				Cerrar(p, f);
			}
		}
	}
}
