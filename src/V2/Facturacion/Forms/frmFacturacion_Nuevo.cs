#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Galnelin.Bodega.App;
using Galnelin.Bodega.App.Objetos;
using Galnelin.Bodega.V2.Busqueda;
using Galnelin.Bodega.V2.Busqueda.Forms;
using Galnelin.Bodega.V2.Facturacion.Clases;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Galnelin.Bodega.V2.Reportes;
using Galnelin.Core;
using Galnelin.Core.Componentes.Notificacion;
using Galnelin.Core.Credito_Corto_Plazo;
using Galnelin.Core.Televentas;
using Galnelin.Core.Users_Login;
using Devart.Data.PostgreSql;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Galnelin.Core.Tools;

#endregion

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmFacturacion_Nuevo : Form
    {
        #region Controls

        private UltraDockManager ultraDockManager1;
        private UltraExplorerBar uExplorer;
        private IContainer components;
        private dsCotizacion dsCotizacion1;
        private UnpinnedTabArea _frmFacturacionUnpinnedTabAreaLeft;
        private UnpinnedTabArea _frmFacturacionUnpinnedTabAreaRight;
        private UnpinnedTabArea _frmFacturacionUnpinnedTabAreaTop;
        private UnpinnedTabArea _frmFacturacionUnpinnedTabAreaBottom;
        private AutoHideControl _frmFacturacionAutoHideControl;
        private GroupBox groupBox1;
        private Panel pTop;
        private Panel pTop_Top;
        private Panel pBottom;
        public cDetalleFactura cDetalleFactura1;
        private cOpcionesFactura cOpcionesFactura1;
        private PictureBox pictureBox1;
        private ImageList ilImages;
        private System.Windows.Forms.Timer Timer_lblTitulo;
        private PictureBox img_tarjeta_magnetica;
        private Panel pBottom_Bottom;
        private Panel pnlAplicaCCP;
        private PictureEdit picAplicaCCP;
        private UltraLabel lblAplicaCCP;
        private CheckEdit chkEntregaSucursal;
        public UltraButton cmdModificar;
        private UltraButton cmdNuevo;
        private UltraButton cmdCerrar;
        private UltraButton cmdFacturar;
        public UltraButton cmdCotizar;
        private LabelControl lblCreditoAsesor;
        private PictureEdit picNoAPlicaCCP;
        private FlyoutPanel popupDetallesCredito;
        private FlyoutPanelControl flyoutPanelControl1;
        private ctl_contenedor_visualizacion_saldos_ccp ctl_contenedor_visualizacion_saldos_ccp1;
        private LabelControl lblNombreVendedor;
        private Panel panel1;
        private Panel panel2;
        private System.Windows.Forms.Label lblExtraerCarrito;
        private System.Windows.Forms.Timer tmCountCarrito;
        private UltraLabel lblTitulo;
        private ImageList ilImages32;
        private cEncabezadoFactura cEncabezadoFactura2;
        private UltraPictureBox imgLogo;
        private BackgroundWorker bkgWorkExplorador1;

        #endregion

        #region Variables where boolean

        /// <summary>
        /// Barcode mode flag. Every constructor sets it to false except the barcode overload, which
        /// copies its codigobarra argument into it.
        /// </summary>
        private bool CodB;
        private bool pasar = true;
        public bool cotizacion = true;
        private bool v_es_aval;
        private bool EsRefacturacion;
        #endregion

        #region References declares

        /// <summary>
        /// Billing kind passed to every constructor and handed on to the header control and to the
        /// product lookup form.
        /// </summary>
        private TipoFacturacion tFacturacion;

        /// <summary>
        /// Connection shared by the helper objects and child controls built in the constructors. It
        /// is null until a constructor assigns it, so anything that reads it before that point gets
        /// null.
        /// </summary>
        private PgSqlConnection pscConnection;
        /// <summary>
        /// Set only by the connection-string overloads. A non-null pool is what tells the finalizer
        /// that this form opened pscConnection itself.
        /// </summary>
        private ConnectionPool cpPool;

        private Sucursal soSucursal;

        private string sUser;

        /// <summary>
        /// Set to true by the four work-order overloads; the other constructors leave it at its
        /// default of false.
        /// </summary>
        private bool orden;

        /// <summary>
        /// The plain and barcode overloads set this to false, and the work-order overloads set it
        /// to true.
        /// </summary>
        private bool esOrdenTrabajo;

        /// <summary>
        /// Every constructor starts this as an empty string, not null.
        /// </summary>
        private string sNumeroCotizacion;

        private frmValidarUsuario fForm;
        private frmConsultaProducto frmConsulta;
        private Ticket ticket_televentas;
        /// <summary>
        /// Exchange-rate helper built from the connection and the loaded branch. Only the two plain
        /// overloads and the barcode overload create it, so it stays null after a work-order
        /// constructor.
        /// </summary>
        private MonedaCambio mcCambio;
        public UsersLogin UserActual;
        private EstadoLabelRefacturacion LabelRefacturacionEstado;

        #endregion

        #region Numeric

        /// <summary>
        /// Copied from pOrdenTrabajoId near the end of each work-order constructor, after
        /// BindControls and NewFactura have already run.
        /// </summary>
        private int iOrdenTrabajoId;
        private int iVehiculoID;
        private int ClienteLealtadIDEncontradoEnTarjeta;
        /// <summary>
        /// Only the last work-order overload assigns this, from its CodigoTipoPrecio argument.
        /// </summary>
        private int codigotipoprecio;
        private int conteo;
        /// <summary>
        /// The setter always updates iVehiculoID, but it forwards the value to the detail control
        /// only once pscConnection has been assigned. A value set before that point stays in the
        /// field alone.
        /// </summary>
        public int VehiculoID
        {
            get { return iVehiculoID; }
            set
            {
                iVehiculoID = value;
                if (pscConnection != null)
                {
                    cDetalleFactura1.VehiculoID = iVehiculoID;
                }
            }
        }

        #endregion

        #region String

        private string Pro_userToken;

        private string NumeroFacturaReferenciaRefactura { get; set; }
        public string Pro_CuentaCredito_CCP { get; set; }
        public bool Pro_VendedorAvalAplicaCCP { get; set; }
        public bool Pro_HayClienteExclusivo { get; set; }
        public string Pro_JefeComercial_Autorizo { get; set; }
        public string Pro_VendedorAval { get; set; }
        public bool Pro_Es_Factura_CCP { get; set; }

        public int Pro_ClienteExperto { get; set; }

        public string Pro_CodigoVendedor { get; set; }
        public bool Pro_TieneSaldoVencido { get; set; }

        public decimal Pro_Monto_Vencido { get; set; }

        /// <summary>
        /// The setter stores the amount and refreshes both advisor labels. It reads
        /// UserActual.EmpleadoObj, so UserActual must already be set. For example, with 1500 under
        /// an en-US culture the label reads "CREDITO CCP ASESOR: $1,500.00", because {0:C} follows
        /// the current culture.
        /// </summary>
        public decimal Pro_Monto_Disponible_Vendedor
        {
            get { return this.v_valor_ccp_disponible; }
            set
            {
                this.v_valor_ccp_disponible = value;
                lblNombreVendedor.Text = UserActual.EmpleadoObj.NombreCompleto;
                lblCreditoAsesor.Text = "CREDITO CCP ASESOR: " +
                                        string.Format("{0:C}", v_valor_ccp_disponible);
            }
        }



        public bool Pro_SucursalFacturaCCP { get; set; }

        /// <summary>
        /// The setter shows both advisor labels when the value is true and hides both when it is
        /// false, so through this property the two labels are always visible together.
        /// </summary>
        public bool Pro_Vendedor_EsAval
        {
            get
            {
                return v_es_aval;
            }
            set
            {
                v_es_aval = value;
                if (v_es_aval)
                {
                    lblCreditoAsesor.Visible = true;
                    lblNombreVendedor.Visible = true;
                }
                else
                {
                    lblCreditoAsesor.Visible = false;
                    lblNombreVendedor.Visible = false;
                }
            }
        }

        /// <summary>
        /// Backing field for Pro_Monto_Disponible_Vendedor. Writing to it directly skips the label
        /// refresh that the property setter performs.
        /// </summary>
        private decimal v_valor_ccp_disponible;

        /// <summary>
        /// Rebuilds the list of active banners from facturas_banners in ascending id order. Both
        /// banner lists are emptied first, so repeated calls do not pile up entries, but only
        /// ListaDeBannerActivosConClientes is refilled here. A banner is added only when its
        /// CargarListaClientesBanner call returns true; the others are left out without notice.
        /// </summary>
        private void CargarListaClientesBanners(PgSqlConnection pConnection)
        {
            this.ListaDeBannerActivosConClientes.Clear();
            this.ListaBannerAplicarACliente.Clear();
            PgSqlCommand cmd = new PgSqlCommand(@"SELECT id_banner
                           FROM public.facturas_banners
                           order by id_banner asc;", pConnection);
            // The reader stays open while each banner loads its clients and is closed only after
            // the loop ends.
            PgSqlDataReader result = cmd.ExecuteReader();

            while (result.Read())
            {
                // Each banner is built on the form's own connection field, while the id query runs
                // on the pConnection argument.
                BannerClientes banner = new BannerClientes(this.pscConnection);
                if (banner.CargarListaClientesBanner(result.GetInt32(0)))
                {
                    ListaDeBannerActivosConClientes.Add(banner);
                }
            }
            result.Close();
            cmd.Dispose();
        }

        private string sNombreCliente;

        #endregion

        #region Int

        /// <summary>
        /// Invoice type passed in by the work-order overloads. The value 2 makes the client come
        /// from the credit account and sets the term days.
        /// </summary>
        private int iTipoFactura;
        public string strCodigoCliente = "";
        /// <summary>
        /// Term days. They are assigned only when the invoice type is 2.
        /// </summary>
        private int iDias;

        public bool bModificar;
        private string sOrdenCompra;
        /// <summary>
        /// Sales tax, commission tax and card commission rates, copied from Utilitarios in every
        /// constructor.
        /// </summary>
        private decimal dISV;
        private decimal dISC;
        private decimal dCTC;

        #endregion

        #region Array list

        /// <summary>
        /// CargarListaClientesBanners clears this list but does not refill it.
        /// </summary>
        private ArrayList ListaBannerAplicarACliente = new ArrayList();
        private ArrayList ListaDeBannerActivosConClientes = new ArrayList();

        #endregion

        /// <summary>
        /// Connection-string overload. It opens a pooled connection that this form then owns, and
        /// it runs no CCP checks.
        /// </summary>
        public frmFacturacion_Nuevo(string pConnectionString, string sSucursal, string pUser, TipoFacturacion pFacturacion,
            UsersLogin pUserActual)
        {
            InitializeComponent();
            // CheckForIllegalCrossThreadCalls is a static Control property, so turning it off here
            // affects every control in the process, not just this form.
            CheckForIllegalCrossThreadCalls = false;
            ctl_contenedor_visualizacion_saldos_ccp1.OnCerrarPopup += ctl_contenedor_visualizacion_saldos_ccp1_OnCerrarPopup;
            ctl_contenedor_visualizacion_saldos_ccp1.OnMoverPopup += ctl_contenedor_visualizacion_saldos_ccp1_OnMoverPopup;

            cEncabezadoFactura2.onCambioTipoPago += CEncabezadoFactura2_onCambioTipoPago;
            // pscConnection is still null at this point. The header receives the open connection
            // from the later assignment, after the pool has been opened.
            cEncabezadoFactura2.PGConexion = this.pscConnection;
            cEncabezadoFactura2.Sucursal = sSucursal;
            cEncabezadoFactura2.TipoFacturacion = pFacturacion;
            
            cDetalleFactura1.UserActual = pUserActual;
            // The vendor code is trimmed and passed to the options control only when it is
            // non-empty; otherwise this constructor does not set it.
            if (!string.IsNullOrEmpty(pUserActual.EmpleadoObj.CodigoVendedor))
            {                
                cOpcionesFactura1.CodigoVendedor = pUserActual.EmpleadoObj.CodigoVendedor.Trim();
            }
            cOpcionesFactura1.UsuarioNewUserLogin = pUserActual;
            CodB = false;
            // The pool is kept in cpPool, which is what marks the connection as owned by this
            // form.
            cpPool = ConnectionPool.InstanceOf(pConnectionString);
            pscConnection = cpPool.Open();
            cEncabezadoFactura2.PGConexion = this.pscConnection;
            UserActual = pUserActual;

            soSucursal = new Sucursal(pscConnection);
            // A branch that fails to load only raises an alert. Construction continues with
            // soSucursal not loaded, and MonedaCambio below is still built from it.
            if (!soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }
            mcCambio = new MonedaCambio(pscConnection, soSucursal);


            sUser = pUser;
            tFacturacion = pFacturacion;
            esOrdenTrabajo = false;
            sNumeroCotizacion = "";

            Utilitarios soUtilitarios;
            soUtilitarios = new Utilitarios(pscConnection);
            // The rates are copied into fields right here; the Utilitarios helper itself is not
            // kept after the constructor.
            soUtilitarios.RecuperarRegistro();
            dISV = soUtilitarios.ImpuestoSobreVentas;
            dISC = soUtilitarios.ImpuestoSobreComisiones;
            dCTC = soUtilitarios.ComisionTarjetasCredito;

            frmConsulta = new frmConsultaProducto(pscConnection, sSucursal, pFacturacion, UserActual);

            // BindControls, NewFactura and TipoFactura are called only after the connection,
            // branch, user and rates above have been set.
            BindControls();
            NewFactura();
            TipoFactura(pFacturacion);
            fForm = new frmValidarUsuario(pscConnection);
        }

        /// <summary>
        /// Caller-connection overload that also runs the CCP checks. The branch is checked first,
        /// and the advisor's aval status is checked only when the branch invoices CCP.
        /// </summary>
        public frmFacturacion_Nuevo(PgSqlConnection pConnection, string sSucursal, string pUser,
            TipoFacturacion pFacturacion, UsersLogin pUserActual)
        {
            InitializeComponent();
            ctl_contenedor_visualizacion_saldos_ccp1.OnCerrarPopup += ctl_contenedor_visualizacion_saldos_ccp1_OnCerrarPopup;
            ctl_contenedor_visualizacion_saldos_ccp1.OnMoverPopup += ctl_contenedor_visualizacion_saldos_ccp1_OnMoverPopup;
            CheckForIllegalCrossThreadCalls = false;
            pscConnection = pConnection;
            UserActual = pUserActual;

            pnlAplicaCCP.Visible = false;
            // Stored as given, without trimming, unlike the copy passed to the options control
            // below.
            Pro_CodigoVendedor = pUserActual.EmpleadoObj.CodigoVendedor;
            this.ValidarSiSucursalFacturaCCP(sSucursal);

            // ValidarVendedorEsAval runs only when Pro_SucursalFacturaCCP is true at this point,
            // which is right after ValidarSiSucursalFacturaCCP has run.
            if (Pro_SucursalFacturaCCP)
            {
                this.ValidarVendedorEsAval(Pro_CodigoVendedor, false);
            }

            cEncabezadoFactura2.onCambioTipoPago += CEncabezadoFactura2_onCambioTipoPago;
            cEncabezadoFactura2.PGConexion = this.pscConnection;
            cEncabezadoFactura2.Sucursal = sSucursal;
            cEncabezadoFactura2.TipoFacturacion = pFacturacion;
            
            cDetalleFactura1.UserActual = pUserActual;
            if (!string.IsNullOrEmpty(pUserActual.EmpleadoObj.CodigoVendedor))
            {                
                cOpcionesFactura1.CodigoVendedor = pUserActual.EmpleadoObj.CodigoVendedor.Trim();
            }
            cOpcionesFactura1.UsuarioNewUserLogin = pUserActual;
            CodB = false;
            soSucursal = new Sucursal(pscConnection);
            if (!soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }
            mcCambio = new MonedaCambio(pscConnection, soSucursal);
            sUser = pUser;
            tFacturacion = pFacturacion;
            esOrdenTrabajo = false;
            sNumeroCotizacion = "";

            Utilitarios soUtilitarios;
            soUtilitarios = new Utilitarios(pscConnection);
            soUtilitarios.RecuperarRegistro();
            dISV = soUtilitarios.ImpuestoSobreVentas;
            dISC = soUtilitarios.ImpuestoSobreComisiones;
            dCTC = soUtilitarios.ComisionTarjetasCredito;

            frmConsulta = new frmConsultaProducto(pscConnection, sSucursal, pFacturacion, UserActual);

            BindControls();
            NewFactura();
            TipoFactura(pFacturacion);
            fForm = new frmValidarUsuario(pscConnection);
        }

        private void ctl_contenedor_visualizacion_saldos_ccp1_OnMoverPopup(object sender, EventArgs e)
        {
            MoverPopup(this.popupDetallesCredito);
        }

        /// <summary>
        /// Hiding the popup alone would leave focus elsewhere, so the form is also brought to the
        /// front and refocused, returning keyboard input to the invoice.
        /// </summary>
        private void ctl_contenedor_visualizacion_saldos_ccp1_OnCerrarPopup(object sender, EventArgs e)
        {
            this.popupDetallesCredito.HidePopup();
            this.BringToFront();
            this.Focus();

        }

        /// <summary>
        /// The finalizer closes and disposes the connection only when this form opened it from the
        /// pool. A connection handed in by a caller through the PgSqlConnection overloads is left
        /// open for that caller.
        /// </summary>
        ~frmFacturacion_Nuevo()
        {
            if (cpPool != null && pscConnection != null)
            {
                pscConnection.Close();
                pscConnection.Dispose();
                pscConnection = null;
            }
        }

        /// <summary>
        /// Work-order overload on a connection string. It opens its own pooled connection, takes
        /// the client from pCuentaCredito when pFactura is 2 and from sCliente otherwise, and hides
        /// the invoice button.
        /// </summary>
        public frmFacturacion_Nuevo(string pConnectionString, string sSucursal, string pUser,
            TipoFacturacion pFacturacion, int pFactura, string sCliente, int pOrdenTrabajoId, string pConito,
            string pOrdenCompra, int pDias, string pCuentaCredito, UsersLogin pUserActual)
        {
            InitializeComponent();

            UserActual = pUserActual;

            // This runs before pscConnection is assigned, so the header first gets null. It
            // receives the real connection once the pool has been opened further down.
            this.cEncabezadoFactura2.PGConexion = this.pscConnection;
            this.cEncabezadoFactura2.Sucursal = sSucursal;
            this.cEncabezadoFactura2.TipoFacturacion = pFacturacion;

            if (!string.IsNullOrEmpty(pUserActual.EmpleadoObj.CodigoVendedor))
            {                
                cOpcionesFactura1.CodigoVendedor = pUserActual.EmpleadoObj.CodigoVendedor.Trim();
            }
            cOpcionesFactura1.UsuarioNewUserLogin = pUserActual;
            CodB = false;
            orden = true;
            cpPool = ConnectionPool.InstanceOf(pConnectionString);
            pscConnection = cpPool.Open();
            this.cEncabezadoFactura2.PGConexion = this.pscConnection;
            soSucursal = new Sucursal(pscConnection);
            if (!soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }

            

            this.sUser = pUser;
            this.tFacturacion = pFacturacion;
            // For example, pFactura 2 with pCuentaCredito "C-1" stores "C-1", while pFactura 1
            // stores sCliente whatever the credit account is.
            this.sNombreCliente = pFactura == 2 ? pCuentaCredito : sCliente;
            this.iTipoFactura = pFactura;
            this.esOrdenTrabajo = true;
            this.sNumeroCotizacion = "";
            Utilitarios soUtilitarios;
            soUtilitarios = new Utilitarios(pscConnection);
            soUtilitarios.RecuperarRegistro();
            dISV = soUtilitarios.ImpuestoSobreVentas;
            dISC = soUtilitarios.ImpuestoSobreComisiones;
            dCTC = soUtilitarios.ComisionTarjetasCredito;
            frmConsulta = new frmConsultaProducto(pscConnection, sSucursal, pFacturacion, UserActual);

            BindControls();

          
            
            // The work-order flag is set after BindControls and before NewFactura, so NewFactura
            // runs with the flag already in place.
            this.cDetalleFactura1.EsOrdenTrabajo = true;
            this.cDetalleFactura1.UserActual = UserActual;
            NewFactura();
            TipoFactura(pFacturacion);
            // The invoice button is hidden for work orders; the other command buttons stay
            // visible.
            cmdFacturar.Visible = false;
            if (pFactura == 2)
            {
                // This is a chained assignment: pDias goes into iDias and the same value into
                // DiasPlazo. For any other pFactura, both keep the values they already had.
                cOpcionesFactura1.DiasPlazo =
                    iDias = pDias;
            }
            iOrdenTrabajoId = pOrdenTrabajoId;
            fForm = new frmValidarUsuario(pscConnection);
            // The header settings are applied one more time at the very end of this overload,
            // after fForm has been created.
            this.cEncabezadoFactura2.PGConexion = this.pscConnection;
            this.cEncabezadoFactura2.Sucursal = sSucursal;
            this.cEncabezadoFactura2.TipoFacturacion = pFacturacion;
        }

        /// <summary>
        /// Same work-order flow as the connection-string version, but on a connection owned by the
        /// caller and without an exchange-rate helper.
        /// </summary>
        public frmFacturacion_Nuevo(PgSqlConnection pConnection, string sSucursal, string pUser,
            TipoFacturacion pFacturacion, int pFactura, string sCliente, int pOrdenTrabajoId, string pConito,
            string pOrdenCompra, int pDias, string pCuentaCredito, UsersLogin pUserActual)
        {
            InitializeComponent();

            UserActual = pUserActual;

            // pscConnection has not been stored yet, so the header gets the caller's connection
            // only from the assignment after pConnection is copied.
            this.cEncabezadoFactura2.PGConexion = this.pscConnection;
            this.cEncabezadoFactura2.Sucursal = sSucursal;
            this.cEncabezadoFactura2.TipoFacturacion = pFacturacion;

            if (!string.IsNullOrEmpty(pUserActual.EmpleadoObj.CodigoVendedor))
            {                
                cOpcionesFactura1.CodigoVendedor = pUserActual.EmpleadoObj.CodigoVendedor.Trim();
            }
            cOpcionesFactura1.UsuarioNewUserLogin = UserActual;
            CodB = false;
            orden = true;
            pscConnection = pConnection;
            this.cEncabezadoFactura2.PGConexion = this.pscConnection;
            soSucursal = new Sucursal(pscConnection);
            if (!soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }

            this.sUser = pUser;
            this.tFacturacion = pFacturacion;
            this.sNombreCliente = pFactura == 2 ? pCuentaCredito : sCliente;
            this.iTipoFactura = pFactura;
            esOrdenTrabajo = true;
            sNumeroCotizacion = "";
            Utilitarios soUtilitarios;
            soUtilitarios = new Utilitarios(pscConnection);
            soUtilitarios.RecuperarRegistro();
            dISV = soUtilitarios.ImpuestoSobreVentas;
            dISC = soUtilitarios.ImpuestoSobreComisiones;
            dCTC = soUtilitarios.ComisionTarjetasCredito;
            frmConsulta = new frmConsultaProducto(pscConnection, sSucursal, pFacturacion, UserActual);

            BindControls();
            
            this.cDetalleFactura1.EsOrdenTrabajo = true;
            
            this.cDetalleFactura1.UserActual = UserActual;
            NewFactura();
            TipoFactura(pFacturacion);
            cmdFacturar.Visible = false;
            if (pFactura == 2)
            {
              cOpcionesFactura1.DiasPlazo=  iDias = pDias;
            }
            iOrdenTrabajoId = pOrdenTrabajoId;
            fForm = new frmValidarUsuario(pscConnection);
        }

        /// <summary>
        /// Connection-string work-order overload with a price-type argument. It follows the same
        /// steps as the work-order overload without a price type.
        /// </summary>
        public frmFacturacion_Nuevo(string pConnectionString, string sSucursal, string pUser,
            TipoFacturacion pFacturacion, int pFactura, string sCliente, int pOrdenTrabajoId, string pConito,
            string pOrdenCompra, int pDias, string pCuentaCredito, int CodigoTipoPrecio, UsersLogin pUserActual)
        {
            InitializeComponent();
            UserActual = pUserActual;

            this.cEncabezadoFactura2.PGConexion = this.pscConnection;
            this.cEncabezadoFactura2.Sucursal = sSucursal;
            this.cEncabezadoFactura2.TipoFacturacion = pFacturacion;

            if (!string.IsNullOrEmpty(pUserActual.EmpleadoObj.CodigoVendedor))
            {                
                cOpcionesFactura1.CodigoVendedor = pUserActual.EmpleadoObj.CodigoVendedor.Trim();
            }
            cOpcionesFactura1.UsuarioNewUserLogin = UserActual;
            CodB = false;
            orden = true;
            cpPool = ConnectionPool.InstanceOf(pConnectionString);
            pscConnection = cpPool.Open();
            this.cEncabezadoFactura2.PGConexion = this.pscConnection;
            soSucursal = new Sucursal(pscConnection);
            if (!soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }
            this.sUser = pUser;
            this.tFacturacion = pFacturacion;
            this.sNombreCliente = pFactura == 2 ? pCuentaCredito : sCliente;
            this.iTipoFactura = pFactura;
            esOrdenTrabajo = true;
            sNumeroCotizacion = "";
            Utilitarios soUtilitarios;
            soUtilitarios = new Utilitarios(pscConnection);
            soUtilitarios.RecuperarRegistro();
            dISV = soUtilitarios.ImpuestoSobreVentas;
            dISC = soUtilitarios.ImpuestoSobreComisiones;
            dCTC = soUtilitarios.ComisionTarjetasCredito;
            frmConsulta =
                new frmConsultaProducto(pscConnection, sSucursal, pFacturacion, UserActual);

            BindControls();
            
            this.cDetalleFactura1.EsOrdenTrabajo = true;
            this.cDetalleFactura1.UserActual = UserActual;
            
            NewFactura();
            TipoFactura(pFacturacion);
            cmdFacturar.Visible = false;
            if (pFactura == 2)
            {
                cOpcionesFactura1.DiasPlazo =
                    iDias = pDias;
            }
            iOrdenTrabajoId = pOrdenTrabajoId;
            fForm = new frmValidarUsuario(pscConnection);
        }

        /// <summary>
        /// Caller-connection work-order overload that also handles CCP and the purchase order. It
        /// sets the purchase order, flags all three child controls as work orders before binding,
        /// runs the branch and aval CCP checks, stores the price type, and binds with the credit
        /// account and the work-order id.
        /// </summary>
        public frmFacturacion_Nuevo(PgSqlConnection pConnection, string sSucursal, string pUser,
            TipoFacturacion pFacturacion, int pFactura, string sCliente, int pOrdenTrabajoId, string pConito,
            string pOrdenCompra, int pDias, string pCuentaCredito, int CodigoTipoPrecio, UsersLogin pUserActual)
        {
            InitializeComponent();

            ctl_contenedor_visualizacion_saldos_ccp1.OnCerrarPopup += ctl_contenedor_visualizacion_saldos_ccp1_OnCerrarPopup;
            ctl_contenedor_visualizacion_saldos_ccp1.OnMoverPopup += ctl_contenedor_visualizacion_saldos_ccp1_OnMoverPopup;                       


            pscConnection = pConnection;
            UserActual = pUserActual;

            // The purchase order is handed to the header before the header's connection, branch
            // and billing kind are set.
            this.cEncabezadoFactura2.OrdenCompra = pOrdenCompra;

            this.cEncabezadoFactura2.PGConexion = this.pscConnection;
            this.cEncabezadoFactura2.Sucursal = sSucursal;
            this.cEncabezadoFactura2.TipoFacturacion = pFacturacion;
            this.cEncabezadoFactura2.EsOrdenTrabajo = true;

            this.cDetalleFactura1.EsOrdenTrabajo = true;
            // Only this overload also flags the options control as a work order.
            this.cOpcionesFactura1.EsOrdenTrabajo = true;
            this.cDetalleFactura1.UserActual = UserActual;

            pnlAplicaCCP.Visible = false;
            Pro_CodigoVendedor = UserActual.EmpleadoObj.CodigoVendedor;
            this.ValidarSiSucursalFacturaCCP(sSucursal);

            if (Pro_SucursalFacturaCCP)
            {
                this.ValidarVendedorEsAval(Pro_CodigoVendedor, false);
            }


            if (!string.IsNullOrEmpty(pUserActual.EmpleadoObj.CodigoVendedor))
            {
                cOpcionesFactura1.CodigoVendedor = pUserActual.EmpleadoObj.CodigoVendedor.Trim();
            }
            cOpcionesFactura1.UsuarioNewUserLogin = pUserActual;
            CodB = false;
            orden = true;
            soSucursal = new Sucursal(pscConnection);
            if (!soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }
            sUser = pUser;
            tFacturacion = pFacturacion;
            sNombreCliente = pFactura == 2 ? pCuentaCredito : sCliente;
            iTipoFactura = pFactura;
            esOrdenTrabajo = true;
            sNumeroCotizacion = "";
            Utilitarios soUtilitarios;
            soUtilitarios = new Utilitarios(pscConnection);
            soUtilitarios.RecuperarRegistro();
            dISV = soUtilitarios.ImpuestoSobreVentas;
            dISC = soUtilitarios.ImpuestoSobreComisiones;
            dCTC = soUtilitarios.ComisionTarjetasCredito;
            frmConsulta =
                new frmConsultaProducto(pscConnection, sSucursal, pFacturacion, UserActual);
            // The lookup form receives the credit account before BindControls runs.
            frmConsulta.CuentaCredito = pCuentaCredito;
            this.codigotipoprecio = CodigoTipoPrecio;
            // This BindControls overload receives the credit account and the work-order id
            // directly, because iOrdenTrabajoId itself is assigned only further down.
            BindControls(pCuentaCredito, pOrdenTrabajoId);
            
            this.cDetalleFactura1.EsOrdenTrabajo = true;
            
            this.cDetalleFactura1.UserActual = UserActual;

            NewFactura();
            TipoFactura(pFacturacion);
            cmdFacturar.Visible = false;
            if (pFactura == 2)
            {
              cOpcionesFactura1.DiasPlazo =  iDias = pDias;
            }
            iOrdenTrabajoId = pOrdenTrabajoId;
            fForm = new frmValidarUsuario(pscConnection);
        }

        /// <summary>
        /// Barcode overload. It copies codigobarra into CodB, shrinks the bottom panel to 70
        /// pixels, hides three labels and the term-days, vendor and mechanic inputs of the options
        /// control, and moves focus to the detail grid.
        /// </summary>
        public frmFacturacion_Nuevo(string pConnectionString, string sSucursal, string pUser,
            TipoFacturacion pFacturacion, bool codigobarra, UsersLogin pUserActual)
        {
            InitializeComponent();

            ctl_contenedor_visualizacion_saldos_ccp1.OnCerrarPopup += ctl_contenedor_visualizacion_saldos_ccp1_OnCerrarPopup;
            ctl_contenedor_visualizacion_saldos_ccp1.OnMoverPopup += ctl_contenedor_visualizacion_saldos_ccp1_OnMoverPopup;

            UserActual = pUserActual;

            cEncabezadoFactura2.PGConexion = this.pscConnection;
            cEncabezadoFactura2.Sucursal = sSucursal;
            cEncabezadoFactura2.TipoFacturacion = pFacturacion;

            cDetalleFactura1.UserActual = pUserActual;
            if (!string.IsNullOrEmpty(pUserActual.EmpleadoObj.CodigoVendedor))
            {
                cOpcionesFactura1.CodigoVendedor = pUserActual.EmpleadoObj.CodigoVendedor.Trim();
            }
            cOpcionesFactura1.UsuarioNewUserLogin = pUserActual;
            CodB = codigobarra;
            cpPool = ConnectionPool.InstanceOf(pConnectionString);
            pscConnection = cpPool.Open();
            cEncabezadoFactura2.PGConexion = this.pscConnection;
            soSucursal = new Sucursal(pscConnection);
            if (!soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }
            mcCambio = new MonedaCambio(pscConnection, soSucursal);

            
            sUser = pUser;
            
            tFacturacion = pFacturacion;
            esOrdenTrabajo = false;
            sNumeroCotizacion = "";
            Utilitarios soUtilitarios;
            soUtilitarios = new Utilitarios(pscConnection);
            soUtilitarios.RecuperarRegistro();
            dISV = soUtilitarios.ImpuestoSobreVentas;
            dISC = soUtilitarios.ImpuestoSobreComisiones;
            dCTC = soUtilitarios.ComisionTarjetasCredito;
            frmConsulta =
                new frmConsultaProducto(pscConnection, sSucursal, pFacturacion, UserActual);

            BindControls();
            NewFactura();
            TipoFactura(pFacturacion);
            pBottom.Height = 70;
            cOpcionesFactura1.ultraLabel1.Visible = false;
            cOpcionesFactura1.ultraLabel2.Visible = false;
            cOpcionesFactura1.ultraLabel3.Visible = false;
            cOpcionesFactura1.txtDias.Visible = false;
            cOpcionesFactura1.txtCodigoVendedor.Visible = false;
            cOpcionesFactura1.txtCodigoMecanico.Visible = false;
            // Focus moves to the detail control only after the option inputs have been hidden.
            cDetalleFactura1.Focus();
            fForm = new frmValidarUsuario(pscConnection);
        }

        /// <summary>
        /// The header raises this event with the credit flag passed as sender, so sender must be a
        /// boxed bool or the cast throws InvalidCastException. The card image shows only for Taller
        /// billing on credit. For example, Taller paid in cash hides it, and so does any other
        /// billing kind on credit.
        /// </summary>
        private void CEncabezadoFactura2_onCambioTipoPago(object sender, EventArgs e)
        {
            bool isCredito = (bool)sender;
            if(cEncabezadoFactura2.TipoFacturacion == TipoFacturacion.Taller && isCredito)
            {
                this.img_tarjeta_magnetica.Visible = true;
            }else
                this.img_tarjeta_magnetica.Visible = false;
        }
    }
}
