/*
 * Builds the main MDI window from configuration. The constructor reads the "Galnelin" connection
 * string and the "sucursal" and "usuario" settings, opens one pooled PostgreSQL connection with a
 * UsersLogin on it, then registers every menu entry through Agregar. Each entry holds a factory
 * lambda, so no screen is built until its item is clicked, and each click builds a new instance
 * from the field values at that moment. Some screens get the connection string, while others share
 * the open pscConnection and ulUsuario. Dispose hands that connection back to the pool.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

using Galnelin.Core;
using Galnelin.Core.Users_Login;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega
{
	/// <summary>
	/// The main window: one menu entry for each screen, opened as an MDI child with the branch, the connection
	/// and the user of the settings.
	/// </summary>
	public class frmPrincipal : System.Windows.Forms.Form
	{
		private readonly MenuStrip msMenu = new MenuStrip();
		private readonly string sConnectionString;
		private readonly string sSucursal;
		private readonly PgSqlConnection pscConnection;
		private readonly UsersLogin ulUsuario;

		public frmPrincipal()
		{
			// ConnectionStrings["Galnelin"] must exist; otherwise the indexer returns null and
			// reading ConnectionString throws before the window is built.
			this.sConnectionString = ConfigurationManager.ConnectionStrings["Galnelin"].ConnectionString;
			this.sSucursal = ConfigurationManager.AppSettings["sucursal"];
			// The connection is opened before UsersLogin is built on it and stays open for the
			// life of the window. It is the same object the menu lambdas pass on and Dispose
			// returns.
			this.pscConnection = ConnectionPool.InstanceOf(this.sConnectionString).Open();
			this.ulUsuario = new UsersLogin(ref this.pscConnection);
			// CodigoEmpleado comes from the "usuario" setting, not from a login step; the
			// invoicing entries read it again each time one is clicked.
			this.ulUsuario.CodigoEmpleado = ConfigurationManager.AppSettings["usuario"];

			// Required for the MdiParent assignment in Agregar, because setting MdiParent to a
			// form that is not an MDI container throws.
			this.IsMdiContainer = true;
			this.Text = "Galnelin Bodega - Facturación";
			this.Size = new System.Drawing.Size(1024, 768);
			this.WindowState = FormWindowState.Maximized;
			this.MainMenuStrip = this.msMenu;
			this.Controls.Add(this.msMenu);

			// Groups appear on the menu bar in the order of their first Agregar call: Mecánicos,
			// Vendedores, Comisiones, Reportes, Documentos, Anulaciones, Facturación,
			// Devoluciones.
			this.Agregar("Mecánicos", "Ingreso de Mecánicos", () => new frmIngresoMecanicos(this.sConnectionString, this.sSucursal));
			this.Agregar("Mecánicos", "Modificación de Mecánicos", () => new frmModificacionMecanicos(this.sConnectionString, this.sSucursal));
			this.Agregar("Mecánicos", "Inhabilitación de Mecánicos", () => new frmInhabilitacionMecanicos(this.sConnectionString, this.sSucursal));
			this.Agregar("Mecánicos", "Mecánicos por Tipo de Cliente", () => new ModuloMecanicos.frmMantenimientoMecanicosTipoCliente());
			this.Agregar("Vendedores", "Ingreso de Vendedores", () => new frmIngresoVendedores(this.sConnectionString, this.sSucursal));
			this.Agregar("Vendedores", "Modificación de Vendedores", () => new frmModificacionVendedores(this.pscConnection, this.sSucursal));
			this.Agregar("Vendedores", "Inhabilitación de Vendedores", () => new frmInhabilitacionVendedores(this.sConnectionString, this.sSucursal));
			this.Agregar("Vendedores", "Reasignar Conos a Vendedor", () => new V2.Facturacion.Forms.frmReasignarConoAVendedor(this.pscConnection, this.ulUsuario,
				this.sSucursal));
			this.Agregar("Comisiones", "Generar o Modificar Comisión", () => new frmGenerarComision(this.sConnectionString, this.sSucursal));
			this.Agregar("Comisiones", "Regenerar Comisión", () => new frmregenerarcomision(this.sConnectionString, this.sSucursal));
			this.Agregar("Comisiones", "Anular Comisión", () => new frmAnulacionComision(this.sConnectionString, this.sSucursal, this.ulUsuario));
			this.Agregar("Comisiones", "Pagar Comisión de Mecánicos", () => new frmPagarComisionMecanicos(this.sConnectionString, this.sSucursal));
			this.Agregar("Comisiones", "Repetir Comprobante de Comisión", () => new frmRepeticionComprobantes(this.sConnectionString, this.sSucursal));
			this.Agregar("Reportes", "Comisiones de Mecánicos Pagadas", () => new frmRptComisionMecanicosPagadas(this.sConnectionString, this.sSucursal));
			this.Agregar("Reportes", "Ventas por Tipo", () => new frmRptVentasXTipo(this.sConnectionString, this.sSucursal));
			this.Agregar("Reportes", "Repetir Cambio/Devolución", () => new frmRptRepeticionDevolucion(this.sConnectionString, this.sSucursal));
			this.Agregar("Reportes", "Repetir Factura", () => new frmRepeticionFacturas(this.sConnectionString, this.sSucursal));
			this.Agregar("Reportes", "Repetir Factura (Impresión Directa)", () => new frmRepeticionFacturasD(this.pscConnection, this.sSucursal, this.ulUsuario));
			this.Agregar("Reportes", "Repetir Nota de Crédito", () => new Core.CambiosFiscales.Reportes.Facturacion.Reportes.Repetir_Nota_Credito.frmRepetirNotaCredito(
				this.pscConnection, this.ulUsuario));
			this.Agregar("Documentos", "Mantenimiento de Facturas", () => new frmMantenimientoFacturas(this.sConnectionString));
			this.Agregar("Documentos", "Número de Orden de Compra", () => new frmModificarNumeroOrdenCompra(this.pscConnection, this.sSucursal));
			// These two entries build the same form and differ only in the third argument: true
			// for the invoice entry, false for the quote entry.
			this.Agregar("Documentos", "Recuperación de Facturas", () => new frmRecuperacionDocumento(this.sConnectionString, this.sSucursal, true));
			this.Agregar("Documentos", "Recuperación de Cotizaciones", () => new frmRecuperacionDocumento(this.sConnectionString, this.sSucursal, false));
			// DateTime.Today is read when the item is clicked, so a window left open past midnight
			// passes the new day.
			this.Agregar("Documentos", "Facturas Pendientes", () => new frmFacturasPendientes(this.pscConnection, this.sSucursal, DateTime.Today));
			this.Agregar("Documentos", "Descontabilizar Partida", () => new frmDescontabilizarPartida(this.sConnectionString));
			this.Agregar("Anulaciones", "Anulación de Facturas", () => new frmAnulacionFacturas(this.sConnectionString, this.sSucursal, this.ulUsuario));
			this.Agregar("Anulaciones", "Pre Anulación de Facturas", () => new frmPreAnularFacturas(this.pscConnection, this.sSucursal, this.ulUsuario));
			this.Agregar("Anulaciones", "Anulación de Cambio Devolución", () => new frmAnulacionCambioDevolucion(this.sConnectionString, this.sSucursal, this.ulUsuario));
			this.Agregar("Facturación", "Venta Detallista", () => new frmFacturacion(this.sConnectionString, this.sSucursal, Tools.TipoFacturacion.Detallista,
				this.ulUsuario.CodigoEmpleado, this.ulUsuario));
			this.Agregar("Facturación", "Venta Flota", () => new frmFacturacion(this.sConnectionString, this.sSucursal, Tools.TipoFacturacion.Flota,
				this.ulUsuario.CodigoEmpleado, this.ulUsuario));
			this.Agregar("Facturación", "Venta Mayorista", () => new frmFacturacion(this.sConnectionString, this.sSucursal, Tools.TipoFacturacion.Mayorista,
				this.ulUsuario.CodigoEmpleado, this.ulUsuario));
			this.Agregar("Facturación", "Facturación Detalle (Nueva)", () => new V2.Facturacion.Forms.frmFacturacion_Nuevo(this.pscConnection, this.sSucursal,
				this.ulUsuario.CodigoEmpleado, Tools.TipoFacturacion.Detallista, this.ulUsuario));
			this.Agregar("Facturación", "Facturación Flota (Nueva)", () => new V2.Facturacion.Forms.frmFacturacion_Nuevo(this.pscConnection, this.sSucursal,
				this.ulUsuario.CodigoEmpleado, Tools.TipoFacturacion.Flota, this.ulUsuario));
			this.Agregar("Facturación", "Facturación Mayorista (Nueva)", () => new V2.Facturacion.Forms.frmFacturacion_Nuevo(this.pscConnection, this.sSucursal,
				this.ulUsuario.CodigoEmpleado, Tools.TipoFacturacion.Mayorista, this.ulUsuario));
			this.Agregar("Facturación", "Facturación con Cliente (Nueva)", () => new V2.Facturacion.Forms.frmFacturacion_Nuevo(this.pscConnection, this.sSucursal,
				this.ulUsuario.CodigoEmpleado, Tools.TipoFacturacion.ConCliente, this.ulUsuario));
			this.Agregar("Devoluciones", "Cambio/Devolución", () => new frmCambioDevolucion(this.pscConnection, this.sSucursal, Tools.TipoFacturacion.Detallista,
				this.ulUsuario.CodigoEmpleado, this.ulUsuario));
			// Although added after Devoluciones, these entries go into the existing Facturación
			// group, because Agregar looks groups up by text. This entry passes a null ticket; the
			// ticket entry below passes one it has loaded.
			this.Agregar("Facturación", "Televentas", () => new V2.Facturacion.Forms.frmFacturacion_Nuevo_Televendedores(this.pscConnection, this.sSucursal,
				this.ulUsuario.CodigoEmpleado, Tools.TipoFacturacion.Detallista, null, this.ulUsuario));
			// The factory may return null, and then Agregar opens nothing.
			this.Agregar("Facturación", "Televentas por Ticket", () => this.AbrirTicketTeleventas());
			this.Agregar("Facturación", "Venta Rápida Expocentro", () => new V2.Facturacion.Forms.frmFacturacionExpocentro(this.pscConnection,
				this.ulUsuario.CodigoEmpleado, this.sSucursal));
			this.Agregar("Facturación", "Reimprimir Factura Expocentro", () => new V2.Facturacion.Forms.frmReimprimirFacturaExpocentro(this.pscConnection,
				this.sSucursal));
		}

		/// <summary>
		/// The telesales screen on the ticket whose number is asked; null where none is given or found.
		/// </summary>
		private Form AbrirTicketTeleventas()
		{
			Core.InputBoxD.frmInputBoxD fTicket = new Core.InputBoxD.frmInputBoxD("Televentas", "Número de ticket", 9, 9);
			// Any result other than OK, such as closing the box, ends here with no screen.
			if (fTicket.ShowDialog(this) != DialogResult.OK)
			{
				return null;
			}
			Core.Televentas.Ticket tTicket = new Core.Televentas.Ticket(this.pscConnection);
			// The typed value is converted to int to load the ticket. When RecuperarRegistro
			// returns false, the user gets an error naming the typed value and nothing opens.
			if (!tTicket.RecuperarRegistro(Convert.ToInt32(fTicket.ValorDigitado)))
			{
				AlertasSistema.Error("No existe el ticket " + fTicket.ValorDigitado + ".");
				return null;
			}
			return new V2.Facturacion.Forms.frmFacturacion_Nuevo_Televendedores(this.pscConnection, this.sSucursal, this.ulUsuario.CodigoEmpleado,
				Tools.TipoFacturacion.Detallista, tTicket, this.ulUsuario);
		}

		/// <summary>
		/// Adds an entry under its group; choosing it opens the screen as an MDI child.
		/// </summary>
		private void Agregar(string psGrupo, string psTexto, Func<Form> pfPantalla)
		{
			// Groups are matched by exact Text over the top-level items. Agregar itself creates
			// only one group per text.
			ToolStripMenuItem tsiGrupo = null;
			foreach (ToolStripMenuItem tsiItem in this.msMenu.Items)
			{
				if (tsiItem.Text == psGrupo)
				{
					tsiGrupo = tsiItem;
				}
			}
			// The first entry for a group creates that group at the end of the menu bar.
			if (tsiGrupo == null)
			{
				tsiGrupo = new ToolStripMenuItem(psGrupo);
				this.msMenu.Items.Add(tsiGrupo);
			}
			// Each item gets no image and a click handler that calls the factory on every click,
			// so opening an entry twice gives two separate windows.
			tsiGrupo.DropDownItems.Add(psTexto, null, (sender, e) =>
			{
				Form fPantalla = pfPantalla();
				if (fPantalla != null)
				{
					// MdiParent is set before Show so the screen opens inside the main window.
					fPantalla.MdiParent = this;
					fPantalla.Show();
				}
			});
		}

		protected override void Dispose(bool disposing)
		{
			// Returns the shared connection to the pool under the same connection string it was
			// taken with. This runs on every Dispose call and before the base class disposes the
			// menu and the children.
			ConnectionPool.InstanceOf(this.sConnectionString).Close(this.pscConnection);
			base.Dispose(disposing);
		}
	}
}
