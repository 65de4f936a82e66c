/*
 * Builds a Windows Forms screen that records returns in grdDetalleDevolucion and exchanges in
 * grdDetalleCambio against a referenced document. It works over a PostgreSQL connection that is
 * either borrowed from a ConnectionPool or handed in by the caller. The constructors run
 * InitializeComponent, set the connection, then call LoadLegacyData, which loads the branch and
 * its tax rate, creates the data objects and binds the two detail grids. LoadLegacyData also opens
 * a first product lookup form on its own connection; the constructors later release it through
 * LiberarConsultaInicial and open a replacement that receives codigotipoprecio. The dialog
 * constructors also preload a referenced document and one returned line, optionally with an
 * exchange line, and Dispose gives the connection back to the pool only when the form took it from
 * there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using Devart.Data.PostgreSql;

using Galnelin.Core;
using static Galnelin.Core.Tools;

using Galnelin.Bodega.Busqueda;
using Galnelin.Bodega.V2.Busqueda;
using Galnelin.Bodega.V2.Facturacion;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Galnelin.Core.Users_Login;
using System.Web.Script.Serialization;
using System.Collections;
using Galnelin.Bodega.V2.Reportes;

namespace Galnelin.Bodega
{
	public partial class frmCambioDevolucion : Form
	{
		private GroupBox groupBox5;

		private Infragistics.Win.Misc.UltraLabel ultraLabel15;

		private Infragistics.Win.Misc.UltraLabel ultraLabel14;

		private Infragistics.Win.Misc.UltraLabel ultraLabel13;

		private Infragistics.Win.Misc.UltraLabel ultraLabel12;

		private Infragistics.Win.Misc.UltraButton cmdRegistrar;

		private Infragistics.Win.Misc.UltraButton cmdCancelar;

		private Infragistics.Win.Misc.UltraButton cmdCerrar;

		private ImageList ilImagenes;

		private UltraGrid grdDetalleDevolucion;

		private UltraGrid grdDetalleCambio;

		private GroupBox groupBox1;

		private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtMonto;

		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombreCliente;

		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCodigoCliente;

		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCuentaCredito;

		private PictureBox pictureBox1;

		private Infragistics.Win.Misc.UltraLabel ultraLabel7;

		private Infragistics.Win.Misc.UltraLabel ultraLabel4;

		private Infragistics.Win.Misc.UltraLabel ultraLabel5;

		private Infragistics.Win.Misc.UltraLabel ultraLabel6;

		private Infragistics.Win.Misc.UltraLabel ultraLabel3;

		private Infragistics.Win.Misc.UltraLabel ultraLabel2;

		private Infragistics.Win.Misc.UltraLabel ultraLabel1;

		private GroupBox groupBox2;

		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkManual;

		private Infragistics.Win.Misc.UltraLabel ultraLabel8;

		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroDocumento;

		private UltraCombo cbxCodigoVendedor;

		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroDocumentoRef;

		private UltraCombo cbxTipoDocumentoRef;

		private UltraGrid grdDetalleDocumento;

		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSubTotal;

		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDescuento;

		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtImpuesto;

		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTotal;

		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtFecha;

		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaEmision;

		private IContainer components;

		private TiposPago tPago;

		private TiposFactura tFactura;

		private bool activado;

		private bool t_usada;

		/// <summary>
		/// Set only by the constructors that take a connection string; Dispose uses it to return
		/// pscConnection while usandoPool is true.
		/// </summary>
		private ConnectionPool cpPool;

		/// <summary>
		/// True for the constructors that open with a referenced document preloaded; those also
		/// center on the parent and use a fixed dialog border.
		/// </summary>
		private bool bDialog;

		private string sNumeroDocumento;

		private double preciov1;

		private double descuento1;

		private Panel panel1;

		private Panel panel3;

		private ValidarFacturacion vFacturacion;

		private decimal dImpuesto;

		private decimal dTotal;

		private ValidarCambioDevolucion vCambioDevolucion;

		private ValidarCambioDevolucion vcDevol;

		private Producto pProducto;

		private frmValidarUsuario fForm;

		private bool exception;

		private decimal ComisionCreada;

		/// <summary>
		/// Records who owns pscConnection: true when it came from cpPool and must go back there in
		/// Dispose, false when the caller passed it in and keeps it.
		/// </summary>
		private bool usandoPool;

		private PictureBox pictureBox2;

		private UltraGrid grDevuelve2;

		/// <summary>
		/// Price type handed to the product lookup forms that the constructors create after
		/// releasing the initial one.
		/// </summary>
		private int codigotipoprecio;

		private string NumeroCD_NuevoCreado;

		private string pCodigoEmpleadoAutorizaCD;

		private int pMotivoAutorizaCD;

		private string pObservacionesAutorizaCD;

		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRTNCliente;

		private Infragistics.Win.Misc.UltraLabel ultraLabel9;

		private Galnelin.Core.Users_Login.UsersLogin UserActual;

		private Panel panel8;

		private Infragistics.Win.Misc.UltraLabel lblFormaDePago;

		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;

		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;

		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;

		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;

		private dsCotizacion dsCotizacion1;

		private string Var_NumeroNotaCorrelativa;

		private cOpcionesFactura cOpcionesFactura1;

		private frmConsultaProducto frmConsulta;

		private NDV_TipoDevolucion ndv_TipoDevolucionActual;

		private NDV_TipoVenta ndv_TipoVentaActual;

		private bool ndv_RetenerImpuesto;

		private cDetalleFactura cDetalleFactura1;

		private GroupBox groupBox3;

		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTotalDiferencia;

		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtImpuestoDiferencia;

		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDescuentoDiferencia;

		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSubTotalDiferencia;

		private Infragistics.Win.Misc.UltraLabel ultraLabel10;

		private Infragistics.Win.Misc.UltraLabel ultraLabel11;

		private Infragistics.Win.Misc.UltraLabel ultraLabel16;

		private Infragistics.Win.Misc.UltraLabel ultraLabel17;

		private NDV_Acciones ndv_AccionActual;

		/// <summary>
		/// Main connection shared by Sucursal, Producto and the document collections; the lookup
		/// forms get separate connections built from its connection string and password.
		/// </summary>
		private PgSqlConnection pscConnection;

		private MonedaCambio mcCambio;

		private FacturaDetalleCollection fdcDetalle;

		private Factura fFactura;

		private CambioDevolucionDetalleCollection cddcDetalle;

		private CambioDevolucion cdCambioDevolucion;

		/// <summary>
		/// The table of this collection is what grdDetalleCambio shows and edits.
		/// </summary>
		private CambioDevolucionDetalleCollection cddcCambios;

		/// <summary>
		/// The table of this collection is what grdDetalleDevolucion shows and edits.
		/// </summary>
		private CambioDevolucionDetalleCollection cddcDevoluciones;

		/// <summary>
		/// Branch tax as a fraction: a Sucursal.Impuesto of 15 gives 0.15.
		/// </summary>
		private decimal dISV;

		private Sucursal sSucursal;

		private TipoFacturacion tfTipo;

		private frmConsultaProducto frmConsultaProductos;

		/// <summary>
		/// Lookup form created by LoadLegacyData, kept apart from frmConsultaProductos so
		/// LiberarConsultaInicial can still dispose it after that field is replaced.
		/// </summary>
		private frmConsultaProducto frmConsultaInicial;

		/// <summary>
		/// Connection behind frmConsultaInicial, closed together with it in LiberarConsultaInicial.
		/// </summary>
		private PgSqlConnection pscConexionConsultaInicial;

		private string sUsuario;

		private TipoAlerta TipoMensajeAMostrar;

		private MovimientoClienteCollection mccSaldos;

		private int vExclusivo;

		private int vExperto;

		private string sPermisos = "11100000";

		/// <summary>
		/// Standalone entry that borrows a connection from the pool for this connection string, so
		/// usandoPool makes Dispose hand it back. Registrar and Cancelar start disabled.
		/// </summary>
		public frmCambioDevolucion(string psConnectionString, string psSucursal, TipoFacturacion ptfTipo, string psUsuario)
		{
		    this.InitializeComponent();
		    this.cpPool = ConnectionPool.InstanceOf(psConnectionString);
		    this.pscConnection = this.cpPool.Open();
		    this.usandoPool = true;
		    this.LoadLegacyData(psSucursal, ptfTipo, psUsuario);
		    this.cmdRegistrar.Enabled = false;
		    this.cmdCancelar.Enabled = false;
		    this.pProducto = new Producto(this.pscConnection);
		    // Releases the lookup form that LoadLegacyData opened, then builds a replacement on a
		    // fresh connection; the replacement also receives codigotipoprecio, which the initial
		    // one did not.
		    this.LiberarConsultaInicial();
		    PgSqlConnection pscConexionConsulta = new PgSqlConnection(this.pscConnection.ConnectionString);
		    // Copies the password explicitly alongside the connection string before opening, so
		    // the lookup connection logs in like the main one.
		    pscConexionConsulta.Password = this.pscConnection.Password;
		    pscConexionConsulta.Open();
		    this.frmConsultaProductos = new frmConsultaProducto(pscConexionConsulta, psSucursal, ptfTipo, psUsuario, this.codigotipoprecio);
		}

		/// <summary>
		/// Variant on a caller-owned connection with a logged-in user; with usandoPool false,
		/// Dispose leaves the connection open for the caller.
		/// </summary>
		public frmCambioDevolucion(PgSqlConnection pConnection, string psSucursal, TipoFacturacion ptfTipo, string psUsuario, UsersLogin pUserLogin)
		{
		    // Without a user or its employee object the form shows a retry message and disposes
		    // itself before any controls or data are set up.
		    if (pUserLogin == null || pUserLogin.EmpleadoObj == null)
		    {
		        MessageBox.Show("Intente nuevamente");
		        base.Dispose();
		    }
		    else
		    {
		        this.InitializeComponent();
		        this.pscConnection = pConnection;
		        this.usandoPool = false;
		        // UserActual is set before LoadLegacyData because the initial lookup form is built
		        // with it.
		        this.UserActual = pUserLogin;
		        this.LoadLegacyData(psSucursal, ptfTipo, psUsuario);
		        this.cmdRegistrar.Enabled = false;
		        this.cmdCancelar.Enabled = false;
		        this.pProducto = new Producto(this.pscConnection);
		        this.LiberarConsultaInicial();
		        PgSqlConnection pscConexionConsulta = new PgSqlConnection(this.pscConnection.ConnectionString);
		        pscConexionConsulta.Password = this.pscConnection.Password;
		        pscConexionConsulta.Open();
		        this.frmConsultaProductos = new frmConsultaProducto(pscConexionConsulta, psSucursal, ptfTipo, psUsuario, this.codigotipoprecio);
		    }
		}

		/// <summary>
		/// Dialog entry that opens on a referenced document and preloads one returned line plus one
		/// exchange line. iTipoDoc 1 selects Factura; any other value selects Cambio/Devolución.
		/// </summary>
		public frmCambioDevolucion(string psConnectionString, string psSucursal, TipoFacturacion ptfTipo, string psUsuario, int iTipoDoc, string sNumeroDocumento, string pCodigoProducto, int iCantidad, string pCodigoProductoC, int iCantidadC)
		{
		    this.InitializeComponent();
		    this.bDialog = true;
		    base.StartPosition = FormStartPosition.CenterParent;
		    base.FormBorderStyle = FormBorderStyle.FixedDialog;
		    this.cpPool = ConnectionPool.InstanceOf(psConnectionString);
		    this.pscConnection = this.cpPool.Open();
		    this.usandoPool = true;
		    this.LoadLegacyData(psSucursal, ptfTipo, psUsuario);
		    if (iTipoDoc == 1)
		    {
		        this.cbxTipoDocumentoRef.Text = "Factura";
		    }
		    else
		    {
		        this.cbxTipoDocumentoRef.Text = "Cambio/Devolución";
		    }
		    this.txtNumeroDocumentoRef.Text = sNumeroDocumento;
		    // The search below reads grdDetalleDocumento right after this call, so it relies on
		    // this validation filling that grid for the referenced document.
		    this.ValidarNumeroDocumento();
		    int numerotransaccion = -1;
		    // Finds the transaction number of the line whose product code matches after trimming;
		    // the loop does not stop at a match, so with two lines of product A numbered 3 and 7,
		    // numerotransaccion ends as 7.
		    using (IEnumerator<UltraGridRow> enumerator = this.grdDetalleDocumento.Rows.GetEnumerator())
		    {
		        while (enumerator.MoveNext())
		        {
		            UltraGridRow fila = enumerator.Current;
		            if (fila.Cells["codigoproducto"].Value.ToString().Trim() == pCodigoProducto.Trim())
		            {
		                numerotransaccion = (int)fila.Cells["numerotransaccion"].Value;
		            }
		        }
		    }
		    // A remaining -1 means no line of the document carries the requested product code.
		    if (numerotransaccion == -1)
		    {
		        AlertasSistema.Error("No se ha encontrado el producto buscado. (No tengo idea de como pudo pasar esto....)");
		    }
		    // Fills the return row and adds the exchange row; that overload also enables
		    // Registrar, while Cancelar is kept disabled.
		    this.AgregarDevolucion(numerotransaccion, iCantidad, pCodigoProductoC, iCantidadC);
		    this.cmdCancelar.Enabled = false;
		    this.LiberarConsultaInicial();
		    PgSqlConnection pscConexionConsulta = new PgSqlConnection(this.pscConnection.ConnectionString);
		    pscConexionConsulta.Password = this.pscConnection.Password;
		    pscConexionConsulta.Open();
		    this.frmConsultaProductos = new frmConsultaProducto(pscConexionConsulta, psSucursal, ptfTipo, psUsuario, this.codigotipoprecio);
		}

		/// <summary>
		/// Same flow as the pooled dialog variant with an exchange line, but on the caller's
		/// connection with usandoPool false; UserActual is set before LoadLegacyData so the initial
		/// lookup form receives this user.
		/// </summary>
		public frmCambioDevolucion(PgSqlConnection pConnection, string psSucursal, TipoFacturacion ptfTipo, string psUsuario, int iTipoDoc, string sNumeroDocumento, string pCodigoProducto, int iCantidad, string pCodigoProductoC, int iCantidadC, UsersLogin pUserLoginActual)
		{
		    this.InitializeComponent();
		    this.UserActual = pUserLoginActual;
		    this.bDialog = true;
		    base.StartPosition = FormStartPosition.CenterParent;
		    base.FormBorderStyle = FormBorderStyle.FixedDialog;
		    this.pscConnection = pConnection;
		    this.usandoPool = false;
		    this.LoadLegacyData(psSucursal, ptfTipo, psUsuario);
		    if (iTipoDoc == 1)
		    {
		        this.cbxTipoDocumentoRef.Text = "Factura";
		    }
		    else
		    {
		        this.cbxTipoDocumentoRef.Text = "Cambio/Devolución";
		    }
		    this.txtNumeroDocumentoRef.Text = sNumeroDocumento;
		    this.ValidarNumeroDocumento();
		    int numerotransaccion = -1;
		    using (IEnumerator<UltraGridRow> enumerator = this.grdDetalleDocumento.Rows.GetEnumerator())
		    {
		        while (enumerator.MoveNext())
		        {
		            UltraGridRow fila = enumerator.Current;
		            if (fila.Cells["codigoproducto"].Value.ToString().Trim() == pCodigoProducto.Trim())
		            {
		                numerotransaccion = (int)fila.Cells["numerotransaccion"].Value;
		            }
		        }
		    }
		    if (numerotransaccion == -1)
		    {
		        AlertasSistema.Error("No se ha encontrado el producto buscado. (No tengo idea de como pudo pasar esto....)");
		    }
		    this.AgregarDevolucion(numerotransaccion, iCantidad, pCodigoProductoC, iCantidadC);
		    this.cmdCancelar.Enabled = false;
		    this.LiberarConsultaInicial();
		    PgSqlConnection pscConexionConsulta = new PgSqlConnection(this.pscConnection.ConnectionString);
		    pscConexionConsulta.Password = this.pscConnection.Password;
		    pscConexionConsulta.Open();
		    this.frmConsultaProductos = new frmConsultaProducto(pscConexionConsulta, psSucursal, ptfTipo, psUsuario, this.codigotipoprecio);
		}

		/// <summary>
		/// Pooled dialog entry for a return without an exchange line.
		/// </summary>
		public frmCambioDevolucion(string psConnectionString, string psSucursal, TipoFacturacion ptfTipo, string psUsuario, int iTipoDoc, string sNumeroDocumento, string pCodigoProducto, int iCantidad)
		{
		    this.InitializeComponent();
		    this.bDialog = true;
		    base.StartPosition = FormStartPosition.CenterParent;
		    base.FormBorderStyle = FormBorderStyle.FixedDialog;
		    this.cpPool = ConnectionPool.InstanceOf(psConnectionString);
		    this.pscConnection = this.cpPool.Open();
		    this.usandoPool = true;
		    this.LoadLegacyData(psSucursal, ptfTipo, psUsuario);
		    if (iTipoDoc == 1)
		    {
		        this.cbxTipoDocumentoRef.Text = "Factura";
		    }
		    else
		    {
		        this.cbxTipoDocumentoRef.Text = "Cambio/Devolución";
		    }
		    this.txtNumeroDocumentoRef.Text = sNumeroDocumento;
		    this.ValidarNumeroDocumento();
		    int numerotransaccion = -1;
		    using (IEnumerator<UltraGridRow> enumerator = this.grdDetalleDocumento.Rows.GetEnumerator())
		    {
		        while (enumerator.MoveNext())
		        {
		            UltraGridRow fila = enumerator.Current;
		            if (fila.Cells["codigoproducto"].Value.ToString().Trim() == pCodigoProducto.Trim())
		            {
		                numerotransaccion = (int)fila.Cells["numerotransaccion"].Value;
		            }
		        }
		    }
		    if (numerotransaccion == -1)
		    {
		        AlertasSistema.Error("No se ha encontrado el producto buscado. (No tengo idea de como pudo pasar esto....)");
		    }
		    // Only the return row is filled here; this overload does not enable Registrar.
		    this.AgregarDevolucion(numerotransaccion, iCantidad);
		    this.cmdCancelar.Enabled = false;
		    // The replacement lookup form is created before LiberarConsultaInicial here; the
		    // release still targets the first form, because frmConsultaInicial keeps pointing at
		    // it after frmConsultaProductos is replaced.
		    PgSqlConnection pscConexionConsulta = new PgSqlConnection(this.pscConnection.ConnectionString);
		    pscConexionConsulta.Password = this.pscConnection.Password;
		    pscConexionConsulta.Open();
		    this.frmConsultaProductos = new frmConsultaProducto(pscConexionConsulta, psSucursal, ptfTipo, psUsuario, this.codigotipoprecio);
		    // Removing the normal handler first means only the special handler reacts to keys in
		    // the return grid of this preloaded return-only dialog.
		    this.grdDetalleDevolucion.KeyDown -= new KeyEventHandler(this.grdDetalleDevolucion_KeyDown);
		    this.grdDetalleDevolucion.KeyDown += new KeyEventHandler(this.grdDetalleDevolucion_KeyDownSpecial);
		    this.LiberarConsultaInicial();
		}

		/// <summary>
		/// Caller-owned connection variant of the return-only dialog, with the same order of steps
		/// as the pooled one.
		/// </summary>
		public frmCambioDevolucion(PgSqlConnection pConnection, string psSucursal, TipoFacturacion ptfTipo, string psUsuario, int iTipoDoc, string sNumeroDocumento, string pCodigoProducto, int iCantidad, UsersLogin pUserLoginActual)
		{
		    this.InitializeComponent();
		    this.UserActual = pUserLoginActual;
		    this.bDialog = true;
		    base.StartPosition = FormStartPosition.CenterParent;
		    base.FormBorderStyle = FormBorderStyle.FixedDialog;
		    this.pscConnection = pConnection;
		    this.usandoPool = false;
		    this.LoadLegacyData(psSucursal, ptfTipo, psUsuario);
		    if (iTipoDoc == 1)
		    {
		        this.cbxTipoDocumentoRef.Text = "Factura";
		    }
		    else
		    {
		        this.cbxTipoDocumentoRef.Text = "Cambio/Devolución";
		    }
		    this.txtNumeroDocumentoRef.Text = sNumeroDocumento;
		    this.ValidarNumeroDocumento();
		    int numerotransaccion = -1;
		    using (IEnumerator<UltraGridRow> enumerator = this.grdDetalleDocumento.Rows.GetEnumerator())
		    {
		        while (enumerator.MoveNext())
		        {
		            UltraGridRow fila = enumerator.Current;
		            if (fila.Cells["codigoproducto"].Value.ToString().Trim() == pCodigoProducto.Trim())
		            {
		                numerotransaccion = (int)fila.Cells["numerotransaccion"].Value;
		            }
		        }
		    }
		    if (numerotransaccion == -1)
		    {
		        AlertasSistema.Error("No se ha encontrado el producto buscado. (No tengo idea de como pudo pasar esto....)");
		    }
		    this.AgregarDevolucion(numerotransaccion, iCantidad);
		    this.cmdCancelar.Enabled = false;
		    PgSqlConnection pscConexionConsulta = new PgSqlConnection(this.pscConnection.ConnectionString);
		    pscConexionConsulta.Password = this.pscConnection.Password;
		    pscConexionConsulta.Open();
		    this.frmConsultaProductos = new frmConsultaProducto(pscConexionConsulta, psSucursal, ptfTipo, psUsuario, this.codigotipoprecio);
		    this.grdDetalleDevolucion.KeyDown -= new KeyEventHandler(this.grdDetalleDevolucion_KeyDown);
		    this.grdDetalleDevolucion.KeyDown += new KeyEventHandler(this.grdDetalleDevolucion_KeyDownSpecial);
		    this.LiberarConsultaInicial();
		}

		/// <summary>
		/// Writes the transaction number and quantity into the first row of grdDetalleDevolucion,
		/// so that grid must already hold a row; Update commits the cell edits to the table bound
		/// from cddcDevoluciones.
		/// </summary>
		private void AgregarDevolucion(int iNumeroTransaccion, int iCantidad)
		{
		    UltraGridRow uRow = this.grdDetalleDevolucion.Rows[0];
		    uRow.Cells["numerotransaccion"].Value = iNumeroTransaccion;
		    uRow.Cells["cantidad"].Value = iCantidad;
		    uRow.Update();
		}

		/// <summary>
		/// Sets the return line first, then adds the exchange line as a new row in band 0 of
		/// grdDetalleCambio and leaves its quantity cell in edit mode so the user can adjust it at
		/// once.
		/// </summary>
		private void AgregarDevolucion(int iNumeroTransaccion, int iCantidad, string pCodigoProductoC, int iCantidadC)
		{
		    this.AgregarDevolucion(iNumeroTransaccion, iCantidad);
		    UltraGridRow uRow = this.grdDetalleCambio.DisplayLayout.Bands[0].AddNew();
		    uRow.Cells["codigoproducto"].Value = pCodigoProductoC;
		    uRow.Cells["cantidad"].Value = iCantidadC;
		    uRow.Update();
		    this.grdDetalleCambio.ActiveRow = uRow;
		    this.grdDetalleCambio.ActiveCell = uRow.Cells["cantidad"];
		    this.grdDetalleCambio.PerformAction(UltraGridAction.EnterEditMode, false, false);
		    // Registrar becomes usable once both a return line and an exchange line are present.
		    this.cmdRegistrar.Enabled = true;
		}

		/// <summary>
		/// Loads the branch and its tax, creates the data objects on pscConnection, binds the
		/// combos and both detail grids, and opens the initial lookup form. It reads pscConnection
		/// and UserActual, so the constructors set those before calling it.
		/// </summary>
		private void LoadLegacyData(string psSucursal, TipoFacturacion ptfTipo, string psUsuario)
		{
			sSucursal = new Sucursal(pscConnection);
			sSucursal.RecuperarRegistro(psSucursal);
			new Utilitarios(pscConnection).RecuperarRegistro();
			dISV = sSucursal.Impuesto / 100m;
			tfTipo = ptfTipo;


			// The exchange rate, invoice, document and detail collections all receive the same
			// connection field, passed by reference.
			mcCambio = new MonedaCambio(ref pscConnection, sSucursal);
			fFactura = new Factura(ref pscConnection);
			cdCambioDevolucion = new CambioDevolucion(ref pscConnection);
			fdcDetalle = new FacturaDetalleCollection(ref pscConnection);
			cddcDetalle = new CambioDevolucionDetalleCollection(ref pscConnection);
			cddcDevoluciones = new CambioDevolucionDetalleCollection(ref pscConnection);
			cddcCambios = new CambioDevolucionDetalleCollection(ref pscConnection);
			sUsuario = psUsuario;
			// The reference type list is built as a one-column table holding only Factura; the
			// combo is then rebound to that table itself instead of the DataSet.
			cbxTipoDocumentoRef.DataSource = new DataSet("TipoDocumento");
			DataTable dtTabla = ((DataSet)cbxTipoDocumentoRef.DataSource).Tables.Add("Tipos");
			dtTabla.Columns.Add("Tipo");
			dtTabla.Rows.Add("Factura");
			cbxTipoDocumentoRef.DataSource = dtTabla;
			cbxTipoDocumentoRef.Value = "Factura";
			// The vendor table is given its Código and Nombre columns but no rows here.
			cbxCodigoVendedor.DataSource = new DataSet("DatosVendedores");
			dtTabla = ((DataSet)cbxCodigoVendedor.DataSource).Tables.Add("Vendedores");
			dtTabla.Columns.Add("Código", typeof(string));
			dtTabla.Columns.Add("Nombre", typeof(string));
			cbxCodigoVendedor.DataMember = "Vendedores";
			// Each grid edits the table of its own collection, so rows entered in the grids land
			// in cddcDevoluciones and cddcCambios.
			grdDetalleDevolucion.DataSource = cddcDevoluciones.GetTable();
			grdDetalleCambio.DataSource = cddcCambios.GetTable();
			// A separate connection serves the initial lookup form; it is remembered in
			// pscConexionConsultaInicial so LiberarConsultaInicial can close it.
			PgSqlConnection pscConexionConsulta = new PgSqlConnection(this.pscConnection.ConnectionString);
			pscConexionConsulta.Password = this.pscConnection.Password;
			pscConexionConsulta.Open();
			frmConsultaProductos = new frmConsultaProducto(pscConexionConsulta, sSucursal.NumSucursal, tfTipo, this.UserActual);
			this.frmConsultaInicial = frmConsultaProductos;
			this.pscConexionConsultaInicial = pscConexionConsulta;
		}

		/// <summary>
		/// Disposes the lookup form and closes the connection opened in LoadLegacyData, then clears
		/// both fields; it must run after LoadLegacyData and only once, since a second call would
		/// find both fields null.
		/// </summary>
		private void LiberarConsultaInicial()
		{
			this.frmConsultaInicial.Dispose();
			this.pscConexionConsultaInicial.Close();
			this.frmConsultaInicial = null;
			this.pscConexionConsultaInicial = null;
		}

		/// <summary>
		/// Returns a pooled connection to cpPool before disposing components; a connection passed
		/// in by the caller is left untouched.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
		    if (this.usandoPool)
		    {
		        this.cpPool.Close(this.pscConnection);
		        this.pscConnection = null;
		    }		   
		    if (disposing && this.components != null)
		    {
		        this.components.Dispose();
		    }
		    base.Dispose(disposing);
		}
	}
}
