/*
 * Builds a telesales invoicing form in one of six ways. The constructors differ in whether a
 * PostgreSQL connection is handed in or opened from a pool by connection string, and in whether
 * the invoice comes from a work order or is a barcode-driven sale. Every constructor follows the
 * same order: create the designer controls, load the branch, store user and billing type, read tax
 * and commission rates, create the product lookup form, bind the shared state into the header,
 * detail and options controls, start a new invoice and set the title. The shared state is
 * pscConnection, soSucursal and dsCotizacion1, so BindControls runs only after those are set. Near
 * the end, the RTN box in the options control is filled from the credit client or from a telesales
 * ticket's client.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Devart.Data.PostgreSql;
using Galnelin.Core;
using Galnelin.Bodega.V2.Catalogos;
using Galnelin.Bodega.V2.Facturacion.Components;
using static Galnelin.Core.Tools;
using Galnelin.Bodega.V2.Busqueda;
using Galnelin.Bodega.V2.Facturacion.Methods;
using Galnelin.Core.Contabilidad;
using Galnelin.Core.Users_Login;
using Galnelin.Core.Taller;
using Galnelin.Core.Interfaz;
using Galnelin.Core.logs;
using Galnelin.Core.CertificacionAlcaldias;
using Galnelin.Core.Bancos;
using Galnelin.Core.Televentas;

using System.Data.Common;
using Infragistics.Win.Misc;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmFacturacion_Nuevo_Televendedores : Form
    {
        /// <summary>
        /// Work-order constructor that opens its own connection from a pool. pFactura 2 is the
        /// fleet case: the credit account stands in as the client name, and pDias becomes the
        /// credit days.
        /// </summary>
        public frmFacturacion_Nuevo_Televendedores(String pConnectionString, String sSucursal, String pUser,
            TipoFacturacion pFacturacion, int pFactura, string sCliente, int pOrdenTrabajoId, String pConito, string pOrdenCompra, int pDias, String pCuentaCredito, Galnelin.Core.Users_Login.UsersLogin pUserActual)
        {
            // Runs before anything else because every later line writes to the header, detail and
            // options controls.
            InitializeComponent();

            cEncabezadoFactura2.PGConexion = pscConnection;
            cEncabezadoFactura2.Sucursal = sSucursal;
            cEncabezadoFactura2.TipoFacturacion = pFacturacion;
            UserActual = pUserActual;

            CodB = false;
            orden = true;

            // Gets the pool for this connection string and opens one connection from it. The form
            // and all its child controls then share that connection.
            this.cpPool = ConnectionPool.InstanceOf(pConnectionString);
            pscConnection = cpPool.Open();
            this.cEncabezadoFactura2.PGConexion = this.pscConnection;

            this.soSucursal = new Sucursal(pscConnection);
            // A failed branch lookup only shows an error. Construction continues with that
            // Sucursal object.
            if (!this.soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }
            this.sUser = pUser;
            this.tFacturacion = pFacturacion;

            // For pFactura 2 the name is pCuentaCredito. For any other value, such as 1, it is
            // sCliente.
            sNombreCliente = pFactura == 2 ? pCuentaCredito : sCliente;

            this.iTipoFactura = pFactura;

            // Marks work-order billing. The barcode constructors set this to false instead.
            this.esOrdenTrabajo = true;
            this.sNumeroCotizacion = "";

            // The sales tax, commission tax and credit card commission rates are read once here
            // and copied into fields for the life of the form.
            Utilitarios utilitarios = new Utilitarios(pscConnection);
            utilitarios.RecuperarRegistro();
            this.dISV = utilitarios.ImpuestoSobreVentas;
            this.dISC = utilitarios.ImpuestoSobreComisiones;
            this.dCTC = utilitarios.ComisionTarjetasCredito;

            // The product lookup form is built up front with the same connection, branch, billing
            // type and user as this form.
            this.frmConsulta = new Galnelin.Bodega.V2.Busqueda.frmConsultaProducto(pscConnection, sSucursal, pFacturacion, UserActual);
            // BindControls must come after soSucursal and sUser are set, because it reads both
            // into the child controls.
            this.BindControls();
            cDetalleFactura1.EsOrdenTrabajo = true;

            // BindControls has already run, so the controls hold connection, branch and quotation
            // dataset by the time NewFactura runs. TipoFactura then only changes the title label.
            this.NewFactura();
            this.TipoFactura(pFacturacion);

            // The invoice button is hidden in every work-order constructor. The barcode
            // constructors leave it as designed.
            cmdFacturar.Visible = false;

            if (pFactura == 2)// si es cliente flota
            {
                // Chained assignment: pDias goes into both iDias and the options control's
                // DiasPlazo. For any other pFactura both keep their prior values.
                this.cOpcionesFactura1.DiasPlazo = iDias = pDias;
            }

            this.iOrdenTrabajoId = pOrdenTrabajoId;
            // The user validation dialog is created once and reuses the shared connection.
            fForm = new frmValidarUsuario(pscConnection);

            cEncabezadoFactura2.PGConexion = pscConnection;
            cEncabezadoFactura2.Sucursal = sSucursal;
            cEncabezadoFactura2.TipoFacturacion = pFacturacion;

            // Copies the credit client's RTN into the options control when the header already
            // holds a credit client.
            if (cEncabezadoFactura2.ClienteCredito != null)
            {
                this.cOpcionesFactura1.rtnCliente.Text = cEncabezadoFactura2.ClienteCredito.Rtn;
            }
            // A telesales ticket's expert client overrides the RTN set above with its BBPIN.
            if (ticket_televentas != null && ticket_televentas.ClienteExperto != null)
            {
                cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExperto.BBPIN;
            }
        }


        /// <summary>
        /// Same work-order flow, but it uses the caller's open connection and leaves cpPool
        /// untouched. It also passes the current user to the detail control.
        /// </summary>
        public frmFacturacion_Nuevo_Televendedores(PgSqlConnection pConnection, String sSucursal, string pUser,
            TipoFacturacion pFacturacion, int pFactura, string sCliente, int pOrdenTrabajoId, String pConito, string pOrdenCompra, int pDias, String pCuentaCredito, Galnelin.Core.Users_Login.UsersLogin pUserActual)
        {
            InitializeComponent();

            cEncabezadoFactura2.PGConexion = pscConnection;
            cEncabezadoFactura2.Sucursal = sSucursal;
            cEncabezadoFactura2.TipoFacturacion = pFacturacion;
            UserActual = pUserActual;
            cDetalleFactura1.UserActual = pUserActual;

            CodB = false;
            orden = true;

            // From here on, the header, detail, options and lookup form all use this
            // caller-supplied connection.
            this.pscConnection = pConnection;

            this.soSucursal = new Sucursal(pscConnection);
            if (!this.soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }
            this.sUser = pUser;
            this.tFacturacion = pFacturacion;

            sNombreCliente = pFactura == 2 ? pCuentaCredito : sCliente;

            this.iTipoFactura = pFactura;

            this.esOrdenTrabajo = true;
            this.sNumeroCotizacion = "";

            Utilitarios utilitarios = new Utilitarios(pscConnection);
            utilitarios.RecuperarRegistro();
            this.dISV = utilitarios.ImpuestoSobreVentas;
            this.dISC = utilitarios.ImpuestoSobreComisiones;
            this.dCTC = utilitarios.ComisionTarjetasCredito;

            this.frmConsulta = new Galnelin.Bodega.V2.Busqueda.frmConsultaProducto(pscConnection, sSucursal, pFacturacion, UserActual);
            this.BindControls();
            cDetalleFactura1.EsOrdenTrabajo = true;
            this.NewFactura();
            this.TipoFactura(pFacturacion);

            cmdFacturar.Visible = false;

            if (pFactura == 2)// si es cliente flota
            {
                this.cOpcionesFactura1.DiasPlazo = iDias = pDias;
            }

            if (cEncabezadoFactura2.ClienteCredito != null)
            {
                this.cOpcionesFactura1.rtnCliente.Text = cEncabezadoFactura2.ClienteCredito.Rtn;
            }
            if (ticket_televentas != null && ticket_televentas.ClienteExperto != null)
            {
                cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExperto.BBPIN;
            }
            // The exclusive client is checked after the expert client, so when a ticket has both,
            // the exclusive client's BBPIN is what remains.
            if (ticket_televentas != null && ticket_televentas.ClienteExclusivo != null)
            {
                cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExclusivo.BBPIN;
            }
            this.iOrdenTrabajoId = pOrdenTrabajoId;
            fForm = new frmValidarUsuario(pscConnection);
        }

        /// <summary>
        /// Pool-based work-order constructor with a price type. CodigoTipoPrecio and sUser go to
        /// the product lookup form in place of UserActual.
        /// </summary>
        public frmFacturacion_Nuevo_Televendedores(String pConnectionString, String sSucursal, String pUser,
             TipoFacturacion pFacturacion, int pFactura, string sCliente, int pOrdenTrabajoId, String pConito, string pOrdenCompra, int pDias, String pCuentaCredito,
             int CodigoTipoPrecio, Galnelin.Core.Users_Login.UsersLogin pUserActual)
        {
            InitializeComponent();

            cEncabezadoFactura2.PGConexion = pscConnection;
            cEncabezadoFactura2.Sucursal = sSucursal;
            cEncabezadoFactura2.TipoFacturacion = pFacturacion;
            UserActual = pUserActual;

            CodB = false;
            orden = true;

            this.cpPool = ConnectionPool.InstanceOf(pConnectionString);
            pscConnection = cpPool.Open();
            this.cEncabezadoFactura2.PGConexion = this.pscConnection;

            this.soSucursal = new Sucursal(pscConnection);
            if (!this.soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }
            this.sUser = pUser;
            this.tFacturacion = pFacturacion;

            sNombreCliente = pFactura == 2 ? pCuentaCredito : sCliente;

            this.iTipoFactura = pFactura;

            this.esOrdenTrabajo = true;
            this.sNumeroCotizacion = "";

            Utilitarios utilitarios = new Utilitarios(pscConnection);
            utilitarios.RecuperarRegistro();
            this.dISV = utilitarios.ImpuestoSobreVentas;
            this.dISC = utilitarios.ImpuestoSobreComisiones;
            this.dCTC = utilitarios.ComisionTarjetasCredito;

            // This lookup overload takes the user name string and the price type code rather than
            // the UsersLogin object.
            this.frmConsulta = new Galnelin.Bodega.V2.Busqueda.frmConsultaProducto(pscConnection, sSucursal, pFacturacion, sUser, CodigoTipoPrecio);
            this.BindControls();
            cDetalleFactura1.EsOrdenTrabajo = true;

            this.NewFactura();
            this.TipoFactura(pFacturacion);

            cmdFacturar.Visible = false;

            if (pFactura == 2)// si es cliente flota
            {
                this.cOpcionesFactura1.DiasPlazo = iDias = pDias;
            }

            if (cEncabezadoFactura2.ClienteCredito != null)
            {
                this.cOpcionesFactura1.rtnCliente.Text = cEncabezadoFactura2.ClienteCredito.Rtn;
            }
            if (ticket_televentas != null && ticket_televentas.ClienteExperto != null)
            {
                cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExperto.BBPIN;
            }
            if (ticket_televentas != null && ticket_televentas.ClienteExclusivo != null)
            {
                cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExclusivo.BBPIN;
            }

            this.iOrdenTrabajoId = pOrdenTrabajoId;
            fForm = new frmValidarUsuario(pscConnection);
        }

        /// <summary>
        /// The fullest work-order constructor. It also passes the purchase order number, flags all
        /// three controls as work orders, and binds through the overload that fills the client from
        /// the credit account or the work order.
        /// </summary>
        public frmFacturacion_Nuevo_Televendedores(PgSqlConnection pConnection, String sSucursal, string pUser,
            TipoFacturacion pFacturacion, int pFactura, string sCliente, int pOrdenTrabajoId, String pConito, string pOrdenCompra, int pDias, String pCuentaCredito,
             int CodigoTipoPrecio, Galnelin.Core.Users_Login.UsersLogin pUserActual)
        {
            InitializeComponent();

            // The purchase order number reaches the header only in this constructor.
            cEncabezadoFactura2.OrdenCompra = pOrdenCompra;
            cEncabezadoFactura2.PGConexion = pscConnection;
            cEncabezadoFactura2.Sucursal = sSucursal;
            cEncabezadoFactura2.TipoFacturacion = pFacturacion;

            // Chained assignment: the detail control and the form field receive the same user
            // object.
            cDetalleFactura1.UserActual = UserActual = pUserActual;
            cEncabezadoFactura2.EsOrdenTrabajo = true;
            cDetalleFactura1.EsOrdenTrabajo = true;
            cOpcionesFactura1.EsOrdenTrabajo = true;

            CodB = false;
            orden = true;

            this.pscConnection = pConnection;

            this.soSucursal = new Sucursal(pscConnection);
            if (!this.soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }
            this.sUser = pUser;
            this.tFacturacion = pFacturacion;

            sNombreCliente = pFactura == 2 ? pCuentaCredito : sCliente;

            this.iTipoFactura = pFactura;

            this.esOrdenTrabajo = true;
            this.sNumeroCotizacion = "";

            Utilitarios utilitarios = new Utilitarios(pscConnection);
            utilitarios.RecuperarRegistro();
            this.dISV = utilitarios.ImpuestoSobreVentas;
            this.dISC = utilitarios.ImpuestoSobreComisiones;
            this.dCTC = utilitarios.ComisionTarjetasCredito;

            this.frmConsulta = new Galnelin.Bodega.V2.Busqueda.frmConsultaProducto(pscConnection, sSucursal, pFacturacion, sUser, CodigoTipoPrecio);
            // The lookup form receives the credit account so it can work against the same account
            // the header will show.
            this.frmConsulta.CuentaCredito = pCuentaCredito;
            // Must precede BindControls, which copies codigotipoprecio into the detail control's
            // CodigoTipoPrecio.
            codigotipoprecio = CodigoTipoPrecio;
            // The two-argument overload decides between a credit client and a cash client built
            // from the work order.
            this.BindControls(pCuentaCredito, pOrdenTrabajoId);
            cDetalleFactura1.EsOrdenTrabajo = true;
            this.NewFactura();
            this.TipoFactura(pFacturacion);

            cmdFacturar.Visible = false;

            if (pFactura == 2)// si es cliente flota
            {
                this.cOpcionesFactura1.DiasPlazo = iDias = pDias;
            }

            if (cEncabezadoFactura2.ClienteCredito != null)
            {
                this.cOpcionesFactura1.rtnCliente.Text = cEncabezadoFactura2.ClienteCredito.Rtn;
            }
            if (ticket_televentas != null && ticket_televentas.ClienteExperto != null)
            {
                cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExperto.BBPIN;
            }
            if (ticket_televentas != null && ticket_televentas.ClienteExclusivo != null)
            {
                cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExclusivo.BBPIN;
            }
            this.iOrdenTrabajoId = pOrdenTrabajoId;
            fForm = new frmValidarUsuario(pscConnection);
        }

        /// <summary>
        /// Barcode sale constructor that opens its connection from the pool. It does not set
        /// esOrdenTrabajo to true and takes no client data.
        /// </summary>
        public frmFacturacion_Nuevo_Televendedores(String pConnectionString, String sSucursal, String pUser,
            TipoFacturacion pFacturacion, bool codigobarra, Galnelin.Core.Users_Login.UsersLogin pUserActual)
        {
            InitializeComponent();

            cEncabezadoFactura2.PGConexion = pscConnection;
            cEncabezadoFactura2.Sucursal = sSucursal;
            cEncabezadoFactura2.TipoFacturacion = pFacturacion;
            UserActual = pUserActual;

            // CodB is read by BindControls. When true, the detail control switches to barcode mode
            // and uExplorer is disabled.
            CodB = codigobarra;

            this.cpPool = ConnectionPool.InstanceOf(pConnectionString);
            pscConnection = cpPool.Open();
            this.cEncabezadoFactura2.PGConexion = this.pscConnection;

            this.soSucursal = new Sucursal(pscConnection);
            if (!this.soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }
            // The currency exchange helper is created only in the two barcode constructors. It
            // needs the branch loaded just above.
            this.mcCambio = new MonedaCambio(pscConnection, soSucursal);
            this.sUser = pUser;
            this.tFacturacion = pFacturacion;

            this.esOrdenTrabajo = false;

            this.sNumeroCotizacion = "";

            Utilitarios utilitarios = new Utilitarios(pscConnection);
            utilitarios.RecuperarRegistro();
            this.dISV = utilitarios.ImpuestoSobreVentas;
            this.dISC = utilitarios.ImpuestoSobreComisiones;
            this.dCTC = utilitarios.ComisionTarjetasCredito;

            this.frmConsulta = new Galnelin.Bodega.V2.Busqueda.frmConsultaProducto(pscConnection, sSucursal, pFacturacion, UserActual);
            this.BindControls();
            this.NewFactura();
            this.TipoFactura(pFacturacion);

            // The bottom panel is reduced to 70 because the credit days, vendor and mechanic
            // fields below are hidden in this mode.
            this.pBottom.Height = 70;

            this.cOpcionesFactura1.ultraLabel1.Visible = false;
            this.cOpcionesFactura1.ultraLabel2.Visible = false;
            this.cOpcionesFactura1.ultraLabel3.Visible = false;
            this.cOpcionesFactura1.txtDias.Visible = false;
            this.cOpcionesFactura1.txtCodigoVendedor.Visible = false;
            this.cOpcionesFactura1.txtCodigoMecanico.Visible = false;

            // Puts keyboard focus on the detail grid so scanning can start right away.
            cDetalleFactura1.Focus();

            fForm = new frmValidarUsuario(pscConnection);

            if (cEncabezadoFactura2.ClienteCredito != null)
            {
                this.cOpcionesFactura1.rtnCliente.Text = cEncabezadoFactura2.ClienteCredito.Rtn;
            }

            if (ticket_televentas != null && ticket_televentas.ClienteExperto != null)
            {
                cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExperto.BBPIN;
            }

            if (ticket_televentas != null && ticket_televentas.ClienteExclusivo != null)
            {
                cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExclusivo.BBPIN;
            }
        }

        /// <summary>
        /// Barcode sale constructor using the caller's connection. Unlike the others, it assigns
        /// the header's connection and branch only after binding.
        /// </summary>
        public frmFacturacion_Nuevo_Televendedores(PgSqlConnection pConnection, String sSucursal, string pUser,
            TipoFacturacion pFacturacion, bool codigobarra, Galnelin.Core.Users_Login.UsersLogin pUserActual)
        {
            InitializeComponent();

            CodB = codigobarra;
            this.pscConnection = pConnection;

            this.soSucursal = new Sucursal(pscConnection);
            if (!this.soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }
            this.mcCambio = new MonedaCambio(pscConnection, soSucursal);
            this.sUser = pUser;
            this.tFacturacion = pFacturacion;

            this.esOrdenTrabajo = false;

            this.sNumeroCotizacion = "";
            // Chained assignment: the form and the detail control share one UsersLogin object.
            UserActual = cDetalleFactura1.UserActual = pUserActual;

            Utilitarios utilitarios = new Utilitarios(pscConnection);
            utilitarios.RecuperarRegistro();
            this.dISV = utilitarios.ImpuestoSobreVentas;
            this.dISC = utilitarios.ImpuestoSobreComisiones;
            this.dCTC = utilitarios.ComisionTarjetasCredito;

            this.frmConsulta = new Galnelin.Bodega.V2.Busqueda.frmConsultaProducto(pscConnection, sSucursal, pFacturacion, UserActual);
            this.BindControls();
            this.NewFactura();
            this.TipoFactura(pFacturacion);

            this.pBottom.Height = 70;

            this.cOpcionesFactura1.ultraLabel1.Visible = false;
            this.cOpcionesFactura1.ultraLabel2.Visible = false;
            this.cOpcionesFactura1.ultraLabel3.Visible = false;
            this.cOpcionesFactura1.txtDias.Visible = false;
            this.cOpcionesFactura1.txtCodigoVendedor.Visible = false;
            this.cOpcionesFactura1.txtCodigoMecanico.Visible = false;

            cDetalleFactura1.Focus();

            // These assignments run after BindControls, so the header ends with sSucursal as given
            // rather than soSucursal.NumSucursal.
            cEncabezadoFactura2.PGConexion = pscConnection;
            cEncabezadoFactura2.Sucursal = sSucursal;

            if (cEncabezadoFactura2.ClienteCredito != null)
            {
                this.cOpcionesFactura1.rtnCliente.Text = cEncabezadoFactura2.ClienteCredito.Rtn;
            }

            if (ticket_televentas != null && ticket_televentas.ClienteExperto != null)
            {
                cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExperto.BBPIN;
            }
            if (ticket_televentas != null && ticket_televentas.ClienteExclusivo != null)
            {
                cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExclusivo.BBPIN;
            }
        }

        /// <summary>
        /// Sets the title text and the label's second background color for fleet, wholesale and
        /// retail billing. Any other TipoFacturacion value leaves the title as designed.
        /// </summary>
        private void TipoFactura(TipoFacturacion pFacturacion)
        {
            switch (pFacturacion)
            {
                case TipoFacturacion.Flota:

                    this.lblTitulo.Text = "FACTURACION FLOTA";
                    this.lblTitulo.Appearance.BackColor2 = Color.Yellow;
                    break;

                case TipoFacturacion.Mayorista:
                    this.lblTitulo.Text = "FACTURACION MAYORISTA";
                    this.lblTitulo.Appearance.BackColor2 = Color.Red;
                    break;

                case TipoFacturacion.Detallista:
                    this.lblTitulo.Text = "FACTURACION DETALLE";
                    this.lblTitulo.Appearance.BackColor2 = Color.Green;
                    break;

                default:

                    break;
            }

        }

        /// <summary>
        /// Copies the shared connection, user, branch, billing type and quotation dataset into the
        /// header, detail and options controls. Those controls read these values rather than asking
        /// the form for them.
        /// </summary>
        public void BindControls()
        {
            cEncabezadoFactura2.PGConexion = pscConnection;
            // The header receives only the branch number, while the detail and options controls
            // receive the whole Sucursal object.
            cEncabezadoFactura2.Sucursal = soSucursal.NumSucursal;
            cEncabezadoFactura2.User = sUser;

            cDetalleFactura1.Connection = pscConnection;
            cDetalleFactura1.User = sUser;
            cDetalleFactura1.Sucursal = soSucursal;
            // Detail and options get the same dsCotizacion1 instance, so lines added in one are
            // seen by the other.
            cDetalleFactura1.Cotizacion = this.dsCotizacion1;
            cDetalleFactura1.TipoFacturacion = tFacturacion;
            // Takes whatever codigotipoprecio holds at call time. Only the price-type constructor
            // with a connection sets it before calling.
            cDetalleFactura1.CodigoTipoPrecio = this.codigotipoprecio;

            cOpcionesFactura1.Connection = pscConnection;
            cOpcionesFactura1.User = sUser;
            cOpcionesFactura1.Sucursal = soSucursal;
            cOpcionesFactura1.Cotizacion = this.dsCotizacion1;
            cOpcionesFactura1.TipoFacturacion = tFacturacion;

            // Barcode mode is pushed into the detail control, and the uExplorer panel is disabled
            // so input comes from the scanner path.
            if (CodB)
            {
                cDetalleFactura1.CodB = true;

                this.uExplorer.Enabled = false;
            }
        }

        /// <summary>
        /// Work-order binding that also prefills the header's client. A non-empty credit account
        /// makes a credit invoice; otherwise a cash invoice is named from the work order.
        /// </summary>
        public void BindControls(String psCuentaCredito, int pOrdenTrabajoid)
        {
            cEncabezadoFactura2.PGConexion = pscConnection;
            cEncabezadoFactura2.Sucursal = soSucursal.NumSucursal;
            cEncabezadoFactura2.User = sUser;
            // The branch is chosen only by comparison with the empty string.
            if (psCuentaCredito != "")
            {
                // Loads the credit account first, because its CodigoCliente is needed to load the
                // matching Cliente.
                ClienteCredito cliente = new ClienteCredito(pscConnection);
                cliente.RecuperarRegistro(psCuentaCredito);

                this.cEncabezadoFactura2.Cliente = new Cliente(pscConnection);
                this.cEncabezadoFactura2.Cliente.RecuperarRegistro(cliente.CodigoCliente);

                // The flag is raised while the header is filled in code and lowered once all
                // fields are set.
                this.cEncabezadoFactura2.bTeclaF8Presionada = true;
                // The client name is made read-only, so the name taken from the credit account
                // cannot be edited in the header.
                this.cEncabezadoFactura2.txtNombreCliente.ReadOnly = true;
                this.cEncabezadoFactura2.txtCuentaCredito.Value = cliente.CuentaCredito;
                this.cEncabezadoFactura2.NombreCliente = cliente.Nombre;
                this.cEncabezadoFactura2.ClienteCredito = cliente;
                // Both the payment type and the payment form are set to credit, and the detail
                // control gets the same account number.
                this.cEncabezadoFactura2.TipoPago = TiposPago.Credito;
                this.cEncabezadoFactura2.TipoFacturacion = tFacturacion;
                this.cEncabezadoFactura2.FormaPago = TiposPago.Credito;
                this.cEncabezadoFactura2.bTeclaF8Presionada = false;
                this.cDetalleFactura1.CuentaCredito = cliente.CuentaCredito;
            }
            else
            {
                // Cash path: an empty Cliente, the fixed code "99X-99", an empty ClienteCredito
                // and an empty account, with the name taken from the work order.
                this.cEncabezadoFactura2.Cliente = new Cliente(pscConnection);

                this.cEncabezadoFactura2.bTeclaF8Presionada = true;

                this.cEncabezadoFactura2.txtCuentaCredito.Value = "";
                this.cEncabezadoFactura2.CodigoCliente = "99X-99";
                this.cEncabezadoFactura2.ClienteCredito = new ClienteCredito(pscConnection);

                this.cEncabezadoFactura2.txtNombreCliente.ReadOnly = true;

                // The work order is loaded by pOrdenTrabajoid only to get the name printed on the
                // invoice.
                OrdenTrabajo ordenTrabajo = new OrdenTrabajo(pscConnection);
                ordenTrabajo.RecuperarRegistro(pOrdenTrabajoid);

                this.cEncabezadoFactura2.NombreCliente = ordenTrabajo.NombreClienteEnFactura;
                this.cEncabezadoFactura2.TipoPago = TiposPago.Efectivo;
                this.cEncabezadoFactura2.TipoFacturacion = tFacturacion;

                this.cEncabezadoFactura2.FormaPago = TiposPago.Efectivo;

                this.cEncabezadoFactura2.bTeclaF8Presionada = false;

                // The detail control's account is cleared so it matches the header's empty account
                // field.
                this.cDetalleFactura1.CuentaCredito = "";
            }

            // Detail and options binding is the same as in the parameterless overload, except that
            // the payment settings below come from the header.
            cDetalleFactura1.Connection = pscConnection;
            cDetalleFactura1.User = sUser;
            cDetalleFactura1.Sucursal = soSucursal;
            cDetalleFactura1.Cotizacion = this.dsCotizacion1;
            cDetalleFactura1.TipoFacturacion = tFacturacion;
            cDetalleFactura1.CodigoTipoPrecio = this.codigotipoprecio;

            // The detail control copies the header's billing type, which was just set from
            // tFacturacion.
            cDetalleFactura1.tTipoFacturacion = cEncabezadoFactura2.TipoFacturacion;
            cDetalleFactura1.TipoPago = (TiposPago)cEncabezadoFactura2.FormaPago;
            // Both casts convert by underlying numeric value. TipoFactura receives the
            // TiposFactura member whose number equals the header's TipoPago.
            cDetalleFactura1.TipoFactura = (TiposFactura)cEncabezadoFactura2.TipoPago;

            cOpcionesFactura1.Connection = pscConnection;
            cOpcionesFactura1.User = sUser;
            cOpcionesFactura1.Sucursal = soSucursal;
            cOpcionesFactura1.Cotizacion = this.dsCotizacion1;
            cOpcionesFactura1.TipoFacturacion = tFacturacion;

            // Same barcode handling as the other overload. The work-order constructors that call
            // this overload set CodB to false, so this branch is skipped for them.
            if (CodB)
            {
                cDetalleFactura1.CodB = true;

                this.uExplorer.Enabled = false;
            }
        }

        /// <summary>
        /// Disposes the designer component container, then lets the base Form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
