/*
 * Invoice-entry form for telesales that combines a header control, a detail grid and an options
 * control, each bound to one PostgreSQL connection. The first constructor opens that connection
 * from a pool. The ticket constructor receives an open connection instead and prefills the
 * controls from the ticket. Both constructors load the branch, exchange rate, tax rates and a
 * product lookup form, then start a new invoice. Before the controls are wired, the ticket
 * constructor runs a chain of stored functions to decide whether short-term credit (CCP) applies.
 * The branch is checked first, then whether the vendor is a guarantor, then the vendor's available
 * credit, then whether the expert client qualifies. Event handlers copy the RTN from the header
 * into the options control and show or close a CCP balance popup.
 */
using Galnelin.Bodega.V2.Busqueda;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Core;
using Galnelin.Core.Users_Login;
using Galnelin.Core.Version;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinExplorerBar;
using static Galnelin.Core.Tools;
using Galnelin.Core.Taller;
using Galnelin.Core.Organigrama;
using Galnelin.Core.Preferencias;
using static Galnelin.Core.Cotizacion;
using static Galnelin.Core.Factura;
using Galnelin.Core.BNGEmpleados;
using Galnelin.Bodega.V2.Busqueda.Forms;
using Bodega;
using Galnelin.Bodega.V2.Facturacion.Controls;
using System.Drawing.Imaging;
using System.Net.Mail;
using System.Drawing;
using Devart.Data.PostgreSql;
using Galnelin.Core.Televentas;
using Galnelin.Core.AdministracionRuteros;
using Infragistics.Win.UltraWinDock;
using Galnelin.Core.InventariosReservados;
using Bodega.BI;
using Galnelin.Core.Televentas.Entidad;
using Newtonsoft.Json;
using System.Net.Sockets;
using Galnelin.Core.Sockets;
using static Galnelin.Core.Televentas.PagosOnLine.CLSPaymentFactibility;
using Galnelin.Bodega.V2.PuntoVenta.Forms;
using System.IO.Compression;
using Galnelin.Core.Entidades_CRM;
using DevExpress.XtraEditors;
using static Galnelin.Core.Credito_Corto_Plazo.clsCCP;
using Galnelin.Core.Credito_Corto_Plazo;
using static Galnelin.Core.Configuraciones_Arquitecturas.Arquitecturas_Core;
using Galnelin.Core.Configuraciones_Arquitecturas;
using Galnelin.Core.Factura_Papalote;
using Galnelin.Core.Clases.Gestion_Entidades_Out;
using Galnelin.Core.Clases.Gestion_ClienteExclusivoLealtad;
using System.Data.Common;
using Galnelin.Core.TallerWS;
using System.ComponentModel;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmFacturacion_Nuevo_Televendedores : Form
    {
        private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;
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
        private Panel pBottom_Bottom;
        private cOpcionesFactura_Televendedores cOpcionesFactura1;
        private PictureBox pictureBox1;
        public Infragistics.Win.Misc.UltraButton cmdCotizar;
        private Infragistics.Win.Misc.UltraButton cmdFacturar;
        private Infragistics.Win.Misc.UltraButton cmdCerrar;
        private Infragistics.Win.Misc.UltraButton cmdNuevo;
        private ImageList ilImages;
        private bool CodB, orden;
        private bool ModificarCotizacion;//indica que la factura es una modificacion de una cotizacion        
        private UsersLogin UserActual;
        private TipoFacturacion tFacturacion;
        private PgSqlConnection pscConnection;
        private ConnectionPool cpPool;
        private Sucursal soSucursal;
        private string sUser;
        private bool esOrdenTrabajo;
        private string sNumeroCotizacion;
        private frmConsultaProducto frmConsulta;
        /// <summary>
        /// Rates copied once, in each constructor, from the Utilitarios record:
        /// ImpuestoSobreVentas, ImpuestoSobreComisiones and ComisionTarjetasCredito, in that order.
        /// </summary>
        private decimal dISV, dISC, dCTC;
        private Infragistics.Win.Misc.UltraLabel lblTitulo;
        private ImageList ilImages32;
        private MonedaCambio mcCambio;
        private string sNombreCliente, sOrdenCompra;
        public Infragistics.Win.Misc.UltraButton cmdModificar;
        private int iDias;		//Dias de Credito
        public bool bModificar;
        private int iVehiculoID, iOrdenTrabajoId; //Datos automotrices.
        private frmValidarUsuario fForm;
        private int codigotipoprecio; //Para el tipo de precio de cualquier vendedor.

        private cEncabezadoFactura_Televendedores cEncabezadoFactura2;

        //---------------Propiedades-----------------
        public int VehiculoID
        {
            get { return iVehiculoID; }
            // The detail control gets the vehicle only once pscConnection has been assigned, which
            // happens in the constructors. Before that, the value is only stored in iVehiculoID.
            set
            {
                iVehiculoID = value;

                if (pscConnection != null)
                {
                    cDetalleFactura1.VehiculoID = iVehiculoID;
                }
            }
        }
        //-------------------------------------------

        private int iTipoFactura;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox imgLogo;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private BackgroundWorker bkgWorkExplorador1;
        public Ticket ticket_televentas;
        public Cliente_No_Registrado Cliente_No_Reg;
        private Infragistics.Win.Misc.UltraLabel lblNotificacion;
        private BackgroundWorker backgroundWorker1;
        private cBarraRuterosDisponiblesCore cBarraRuterosDisponiblesCore1;
        private WindowDockingArea windowDockingArea1;
        private DockableWindow dockableWindow1;
        private bool pasar = true;
        private bool EsRefacturacion;
        private Timer Timer_lblTitulo;
        private Panel panel1;
        private DevExpress.XtraEditors.LabelControl lblNombreVendedor;
        private DevExpress.XtraEditors.LabelControl lblCreditoAsesor;
        private Panel pnlAplicaCCP;
        private DevExpress.XtraEditors.PictureEdit picNoAPlicaCCP;
        private DevExpress.XtraEditors.PictureEdit picAplicaCCP;
        private Infragistics.Win.Misc.UltraLabel lblAplicaCCP;
        private EstadoLabelRefacturacion LabelRefacturacionEstado;

        //propiedades privadas

        private string NumeroFacturaReferenciaRefactura
        {
            get;
            set;
        }

        //propiedades públicas
        public string proConexionString { get; set; }
        /// <summary>
        /// Together with proConexionString, this is filled by the ticket constructor from the
        /// received connection. verificarConexion uses both to reopen the connection when its
        /// string is empty or it is not open.
        /// </summary>
        public string proPasswordConexion { get; set; }
        public PgSqlConnection proConexion { get; set; }
        /// <summary>
        /// Holds the untrimmed string returned by
        /// ft_proc_validacion_creacion_cuenta_credito_experto. Convert.ToString turns a null or DB
        /// null result into an empty string.
        /// </summary>
        public string Pro_CuentaCredito_CCP { get; set; }
        /// <summary>
        /// Set only by ObtenerMontoCreditoCCPVendedor in its checking mode. It is false when the
        /// vendor's available credit is lower than the detail total, and true otherwise.
        /// </summary>
        public bool Pro_VendedorAvalAplicaCCP { get; set; }
        public bool Pro_HayClienteExclusivo { get; set; }
        public string Pro_JefeComercial_Autorizo { get; set; }
        public string Pro_VendedorAval { get; set; }
        public bool Pro_Es_Factura_CCP { get; set; }
        /// <summary>
        /// Propiedad del cliente experto
        /// </summary>
        public int Pro_ClienteExperto { get; set; }
        /// <summary>
        /// Filled from the logged-in user's employee record, not from the ticket. The ticket's
        /// vendor code goes only into the options text box.
        /// </summary>
        public string Pro_CodigoVendedor { get; set; }
        /// <summary>
        /// Written only by ValidarClienteTieneSaldosVencidos, together with Pro_Monto_Vencido.
        /// </summary>
        public bool Pro_TieneSaldoVencido { get; set; }
        public decimal Pro_Monto_Vencido { get; set; }
        private bool v_es_aval = false;
        /// <summary>
        /// The setter also writes the user's full name and the formatted credit into the two
        /// labels, so UserActual and its EmpleadoObj must be set before assigning. The {0:C} format
        /// uses the current culture's currency. For example, 1500.5 shows as that currency symbol
        /// followed by 1,500.50.
        /// </summary>
        public decimal Pro_Monto_Disponible_Vendedor
        {
            get { return v_valor_ccp_disponible; }
            set
            {
                this.v_valor_ccp_disponible = value;
                this.lblNombreVendedor.Text = this.UserActual.EmpleadoObj.NombreCompleto;
                this.lblCreditoAsesor.Text = "CREDITO CCP ASESOR: " + String.Format("{0:C}", v_valor_ccp_disponible);
            }
        }
        public bool Pro_SucursalFacturaCCP { get; set; }
        public bool Pro_Vendedor_EsAval
        {
            get
            {
                return v_es_aval;
            }
            // Showing or hiding the vendor-name and credit labels follows the flag, so these
            // labels are visible only while the current vendor is a guarantor.
            set
            {
                v_es_aval = value;

                if (v_es_aval)
                {
                    this.lblCreditoAsesor.Visible = true;
                    this.lblNombreVendedor.Visible = true;
                }
                else
                {
                    this.lblCreditoAsesor.Visible = false;
                    this.lblNombreVendedor.Visible = false;
                }
            }
        }
        /// <summary>
        /// Asks the database whether the branch may invoice on CCP and stores the answer in
        /// Pro_SucursalFacturaCCP. If the call fails, the property keeps its earlier value, which
        /// is false on a new form.
        /// </summary>
        private void ValidarSiSucursalFacturaCCP(String pSucursal)
        {
            if (this.pscConnection.State != System.Data.ConnectionState.Open)
            {
                this.pscConnection.Open();
            }

            PgSqlCommand pgsqlcmdValidarCCPSucursal = new PgSqlCommand(@"SELECT * FROM public.ft_proc_validar_facturacion_ccp_activa (
                                                                                          :p_sucursal
                                                                                        )", this.pscConnection);

            pgsqlcmdValidarCCPSucursal.Parameters.Add("p_sucursal", PgSqlType.VarChar).Value = pSucursal;

            try
            {
                // ExecuteScalar returns the first column of the first row. Convert.ToBoolean gives
                // false for null, but throws for DB null; the catch below absorbs that.
                this.Pro_SucursalFacturaCCP = Convert.ToBoolean(pgsqlcmdValidarCCPSucursal.ExecuteScalar());
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sends the expert client ID and the current user's employee code to the database and
        /// stores the returned credit-account code. It then asks the header to load that account
        /// with the given payment form. A failure at any step skips the remaining steps.
        /// </summary>
        private void ValidacionCreacionCuentaCreditoExperto(int pFormaPago)
        {
            if (this.pscConnection.State != System.Data.ConnectionState.Open)
            {
                this.pscConnection.Open();
            }

            // Starts empty so that the header load receives an empty code if the scalar comes back
            // empty.
            String st_valor = "";

            PgSqlCommand pgsqlcmdValidarCCPSucursal = new PgSqlCommand(@"SELECT * FROM public.ft_proc_validacion_creacion_cuenta_credito_experto (
                                                                                                      :p_id_cliente,
                                                                                                      :p_codigo_empleado
                                                                                                    )", this.pscConnection);

            pgsqlcmdValidarCCPSucursal.Parameters.Add("p_id_cliente", PgSqlType.Int).Value = this.Pro_ClienteExperto;
            pgsqlcmdValidarCCPSucursal.Parameters.Add("p_codigo_empleado", PgSqlType.VarChar).Value = this.UserActual.CodigoEmpleado;

            try
            {
                st_valor = Convert.ToString(pgsqlcmdValidarCCPSucursal.ExecuteScalar());

                Pro_CuentaCredito_CCP = st_valor;

                // Only this call trims the code; Pro_CuentaCredito_CCP keeps the value as
                // returned.
                cEncabezadoFactura2.CargarCuenta_Credito_ClienteExpertoCCP(st_valor.Trim(), pFormaPago);

            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Looks up overdue balances for a credit account. It reads the columns saldo_vencido and
        /// tiene_saldo_vencido into Pro_Monto_Vencido and Pro_TieneSaldoVencido.
        /// </summary>
        private void ValidarClienteTieneSaldosVencidos(String pCuentaCredito)
        {
            if (this.pscConnection.State != System.Data.ConnectionState.Open)
            {
                this.pscConnection.Open();
            }

            // Both values are reset before the query. This way, an account with no result row, or
            // a failed query, never keeps the figures of a previously checked account.
            Pro_TieneSaldoVencido = false;
            Pro_Monto_Vencido = 0;

            PgSqlCommand pgsqlcmdValidarCCPSucursal = new PgSqlCommand(@"SELECT * FROM public.ft_proc_validar_cliente_tiene_saldo_vencido(:p_cuenta_credito);", this.pscConnection);

            pgsqlcmdValidarCCPSucursal.Parameters.Add("p_cuenta_credito", PgSqlType.VarChar).Value = pCuentaCredito.Trim();

            try
            {
                PgSqlDataReader pgsqlreadSaldoVencido = pgsqlcmdValidarCCPSucursal.ExecuteReader();

                // Only the first row is read; any further rows are ignored.
                if (pgsqlreadSaldoVencido.Read())
                {
                    Pro_Monto_Vencido = pgsqlreadSaldoVencido.GetDecimal("saldo_vencido");
                    Pro_TieneSaldoVencido = pgsqlreadSaldoVencido.GetBoolean("tiene_saldo_vencido");
                }

                pgsqlreadSaldoVencido.Close();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns whether the expert client in Pro_ClienteExperto qualifies for CCP. If the call
        /// or the conversion fails, it returns false. If no expert was taken from the ticket, the
        /// ID sent is 0.
        /// </summary>
        private bool ValidarClienteExpertoAplicaCCP()
        {
            if (this.pscConnection.State != System.Data.ConnectionState.Open)
            {
                this.pscConnection.Open();
            }

            bool ll_aplica = false;

            PgSqlCommand pgsqlcmdValidarCCPExperto = new PgSqlCommand(@"SELECT * FROM public.ft_proc_validar_experto_aplica_ccp (
                                                                                        :p_id_cliente_experto
                                                                                    )", this.pscConnection);

            pgsqlcmdValidarCCPExperto.Parameters.Add("p_id_cliente_experto", PgSqlType.VarChar).Value = this.Pro_ClienteExperto;

            try
            {
                ll_aplica = Convert.ToBoolean(pgsqlcmdValidarCCPExperto.ExecuteScalar());
                return ll_aplica;
            }
            catch (Exception)
            {
                return ll_aplica;
            }
        }

        /// <summary>
        /// Metodo que valida si un Vendedor es aval y puede realizar facturas por Credito Corto Plazo
        /// </summary>
        /// <param name="pCodigoVendedor"></param>
        private void ValidarVendedorEsAval(String pCodigoVendedor, bool pMandarExcepcion = false)
        {
            if (this.pscConnection.State != System.Data.ConnectionState.Open)
            {
                this.pscConnection.Open();
            }

            PgSqlCommand pgsqlcmdValidarVendedorCCP = new PgSqlCommand(@"SELECT * FROM public.ft_validacion_vendedor_es_aval (
                                                                                  :p_codigo_vendedor
                                                                                )", this.pscConnection);

            pgsqlcmdValidarVendedorCCP.Parameters.Add("p_codigo_vendedor", PgSqlType.VarChar).Value = pCodigoVendedor;

            try
            {
                // In checking mode, the guarantor flag and its labels are left untouched and the
                // vendor's credit is compared against the invoice total. In the default mode, the
                // flag is stored and, when true, the available credit is loaded for display.
                if (pMandarExcepcion)
                {
                    if (Convert.ToBoolean(pgsqlcmdValidarVendedorCCP.ExecuteScalar()))
                    {
                        ObtenerMontoCreditoCCPVendedor(pCodigoVendedor, pMandarExcepcion);
                    }
                }
                else
                {
                    this.Pro_Vendedor_EsAval = Convert.ToBoolean(pgsqlcmdValidarVendedorCCP.ExecuteScalar());

                    if (this.Pro_Vendedor_EsAval)
                    {
                        ObtenerMontoCreditoCCPVendedor(pCodigoVendedor);
                    }
                }

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Fetches the vendor's available CCP credit. With pMostrarExcepcion, it validates the
        /// credit against the current detail total. Without it, it assigns the amount to
        /// Pro_Monto_Disponible_Vendedor, whose setter refreshes the labels.
        /// </summary>
        private void ObtenerMontoCreditoCCPVendedor(String pCodigoVendedor, bool pMostrarExcepcion = false)
        {
            if (this.pscConnection.State != System.Data.ConnectionState.Open)
            {
                this.pscConnection.Open();
            }

            PgSqlCommand pgsqlcmdValidarVendedorCCP = new PgSqlCommand(@"SELECT * FROM public.ft_proc_obtener_monto_credito_ccp_vendedor (
                                                                                              :p_codigovendedor                                                                                     
                                                                                            )", this.pscConnection);

            pgsqlcmdValidarVendedorCCP.Parameters.Add("p_codigovendedor", PgSqlType.VarChar).Value = pCodigoVendedor;

            try
            {
                if (pMostrarExcepcion)
                {
                    // Example: available 800 and total 1000 fail the check, because 800 < 1000.
                    // Available 1000 and total 1000 pass, because an equal amount is enough.
                    if (Convert.ToDecimal(pgsqlcmdValidarVendedorCCP.ExecuteScalar()) < cDetalleFactura1.Total)
                    {
                        Pro_VendedorAvalAplicaCCP = false;

                        global::Core.Clases.CajaDialogo.CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "No se puede facturar por Credito Corto Plazo. El aval no tiene el suficiente crédito para realizar la transacción, intente con otra forma de pago. ", global::Core.Clases.CajaDialogo.CajaDialogo.BotonesDialogo.Error);

                        // After the error dialog, the header's TipoPago and FormaPago are
                        // overwritten with 1 and 5 before returning. The dialog itself asks the
                        // user to try another payment method.
                        cEncabezadoFactura2.TipoPago = 1;
                        cEncabezadoFactura2.FormaPago = 5;

                        return;
                    }
                    else
                    {
                        this.Pro_VendedorAvalAplicaCCP = true;
                    }
                }
                else
                {
                    this.Pro_Monto_Disponible_Vendedor = Convert.ToDecimal(pgsqlcmdValidarVendedorCCP.ExecuteScalar());
                }

            }
            catch (Exception)
            {
            }

        }

        public frmFacturacion_Nuevo_Televendedores(string pConnectionString, string sSucursal, string pUser, TipoFacturacion pFacturacion, UsersLogin pUserActual)
        {
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();

            // Control.CheckForIllegalCrossThreadCalls is static. Setting it to false turns off,
            // for the whole process, the exception normally raised when a control is accessed from
            // a thread other than its creator.
            CheckForIllegalCrossThreadCalls = false;

            //Debo recibir por parametro el pool de conexiones.
            this.UserActual = pUserActual;
            this.cEncabezadoFactura2.PGConexion = this.pscConnection;
            this.cEncabezadoFactura2.Sucursal = sSucursal;
            this.cEncabezadoFactura2.TipoFacturacion = pFacturacion;
            this.cDetalleFactura1.UserActual = pUserActual;
            this.CodB = false;
            this.cpPool = ConnectionPool.InstanceOf(pConnectionString);

            //Creo una nueva conexion.
            this.pscConnection = this.cpPool.Open();
            // The header is assigned the connection again here because the earlier assignment ran
            // before the pool had opened one.
            this.cEncabezadoFactura2.PGConexion = this.pscConnection;

            this.soSucursal = new Sucursal(this.pscConnection);
            // A branch that cannot be loaded only raises an alert; construction continues with the
            // unloaded Sucursal object.
            if (!this.soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + this.soSucursal.Message);
            }

            this.mcCambio = new MonedaCambio(this.pscConnection, this.soSucursal);

            this.sUser = pUser;
            this.tFacturacion = pFacturacion;
            this.esOrdenTrabajo = false;
            this.sNumeroCotizacion = "";

            Utilitarios soUtilitarios = new Utilitarios(this.pscConnection);
            soUtilitarios.RecuperarRegistro();
            this.dISV = soUtilitarios.ImpuestoSobreVentas;
            this.dISC = soUtilitarios.ImpuestoSobreComisiones;
            this.dCTC = soUtilitarios.ComisionTarjetasCredito;

            // One product lookup form is created per invoice form and kept in frmConsulta, bound
            // to the same connection and branch.
            this.frmConsulta = new frmConsultaProducto(this.pscConnection, sSucursal, pFacturacion, UserActual);

            this.BindControls();
            this.NewFactura();
            this.TipoFactura(pFacturacion);

            fForm = new frmValidarUsuario(pscConnection);
        }

        /// <summary>
        /// Constructor para el formulario de Televendedores
        /// </summary>
        public frmFacturacion_Nuevo_Televendedores(PgSqlConnection pConnection, string sSucursal, string pUser, TipoFacturacion pFacturacion, Ticket pTicket, UsersLogin pUserActual)
        {
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();

            CheckForIllegalCrossThreadCalls = false;

            // The popup events from the CCP balance control move the flyout to the mouse position
            // or close it, through the handlers further down.
            ctl_contenedor_visualizacion_saldos_ccp1.OnCerrarPopup += Ctl_contenedor_visualizacion_saldos_ccp1_OnCerrarPopup;
            ctl_contenedor_visualizacion_saldos_ccp1.OnMoverPopup += Ctl_contenedor_visualizacion_saldos_ccp1_OnMoverPopup;

            //Debo recibir por parametro el pool de conexiones.
            ticket_televentas = pTicket;
            this.UserActual = pUserActual;
            // The ticket constructor shares the caller's connection rather than opening one from a
            // pool. Its string and password are saved for verificarConexion.
            this.pscConnection = pConnection;
            proConexion = pConnection;
            proConexionString = pConnection.ConnectionString;
            proPasswordConexion = pConnection.Password;

            // The CCP panel stays hidden unless the branch allows CCP and the current vendor is a
            // guarantor.
            this.pnlAplicaCCP.Visible = false;

            this.Pro_CodigoVendedor = this.UserActual.EmpleadoObj.CodigoVendedor;

            // The chain runs in order. The vendor check runs only if the branch answered true. The
            // expert client check runs only if the vendor turned out to be a guarantor.
            ValidarSiSucursalFacturaCCP(sSucursal);

            if (this.Pro_SucursalFacturaCCP)
            {
                ValidarVendedorEsAval(this.Pro_CodigoVendedor);

                if (this.Pro_Vendedor_EsAval)
                {
                    this.pnlAplicaCCP.Visible = true;

                    // Without a ticket expert client, Pro_ClienteExperto stays 0 for the CCP check
                    // that follows.
                    if (pTicket != null && pTicket.ClienteExperto != null)
                    {
                        this.Pro_ClienteExperto = pTicket.ClienteExperto.ClienteID;
                    }

                    if (ValidarClienteExpertoAplicaCCP())
                    {
                        this.lblAplicaCCP.Text = "APLICA CCP";
                        this.picNoAPlicaCCP.Visible = false;
                        this.picAplicaCCP.Visible = true;
                    }
                    else
                    {
                        this.lblAplicaCCP.Text = "NO APLICA CCP";
                        this.picAplicaCCP.Visible = false;
                        this.picNoAPlicaCCP.Visible = true;
                    }

                }
            }



            // Both RTN events end in CEncabezadoFactura2_onCargarRtnCliente, either directly or
            // through the search dialog.
            this.cEncabezadoFactura2.onCargarRtnCliente += CEncabezadoFactura2_onCargarRtnCliente;
            this.cOpcionesFactura1.onClickRtnIdentidad += COpcionesFactura1_onClickRtnIdentidad;

            this.cEncabezadoFactura2.PGConexion = this.pscConnection;
            this.cEncabezadoFactura2.Sucursal = sSucursal;
            this.cEncabezadoFactura2.TipoFacturacion = pFacturacion;
            this.cEncabezadoFactura2.TicketAsignado = pTicket;
            // The header ends up with Consumidor_Final whatever pFacturacion was. tFacturacion and
            // the TipoFactura call below still use pFacturacion.
            this.cEncabezadoFactura2.TipoFacturacion = TipoFacturacion.Consumidor_Final;
            this.cEncabezadoFactura2.FormaPago = 1;
            this.cEncabezadoFactura2.TipoPago = 1;
            // The header receives new, empty Cliente and ClienteCredito objects bound to the
            // shared connection. The ticket's credit code can fill them further down.
            this.cEncabezadoFactura2.Cliente = new Cliente(this.pscConnection);
            this.cEncabezadoFactura2.ClienteCredito = new ClienteCredito(pscConnection);
            this.cDetalleFactura1.UserActual = pUserActual;
            // A ticket fixes the vendor code, and the field becomes read-only so it cannot be
            // changed.
            if (pTicket != null)
            {
                this.cOpcionesFactura1.txtCodigoVendedor.Value = pTicket.CodigoVendedor.Trim();
                this.cOpcionesFactura1.txtCodigoVendedor.ReadOnly = true;
            }

            this.CodB = false;

            Cliente_No_Reg = new Cliente_No_Registrado(pConnection);

            this.soSucursal = new Sucursal(this.pscConnection);
            if (!this.soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + this.soSucursal.Message);
            }

            this.mcCambio = new MonedaCambio(this.pscConnection, this.soSucursal);

            this.sUser = pUser;
            this.tFacturacion = pFacturacion;
            this.esOrdenTrabajo = false;
            this.sNumeroCotizacion = "";

            Utilitarios soUtilitarios = new Utilitarios(this.pscConnection);
            soUtilitarios.RecuperarRegistro();
            this.dISV = soUtilitarios.ImpuestoSobreVentas;
            this.dISC = soUtilitarios.ImpuestoSobreComisiones;
            this.dCTC = soUtilitarios.ComisionTarjetasCredito;

            this.frmConsulta = new frmConsultaProducto(this.pscConnection, sSucursal, pFacturacion, UserActual);

            this.BindControls();
            this.NewFactura();
            this.TipoFactura(pFacturacion);

            fForm = new frmValidarUsuario(pscConnection);
            lblTitulo.Appearance.BackColor = System.Drawing.Color.White;
            lblTitulo.Appearance.BackColor2 = System.Drawing.Color.RoyalBlue;

            // With a ticket, the New button is hidden and disabled, and both controls are told a
            // ticket is associated. That flag later gates the RTN search and the name copy.
            if (ticket_televentas != null)
            {
                this.cmdNuevo.Visible = false;
                this.cmdNuevo.Enabled = false;
                this.cEncabezadoFactura2.proTieneTicketAsociado = true;
                this.cOpcionesFactura1.proTieneTicketAsociado = true;
                this.cOpcionesFactura1.cmdSeleccionarRtn.Visible = true;

                // Only tickets carrying a credit-client code load the credit configuration. The
                // RTN taken from the credit client can still be replaced by an expert or exclusive
                // client's BBPIN below.
                if (!String.IsNullOrEmpty(ticket_televentas.cliente_credito_codigo))
                {
                    cEncabezadoFactura2.ClienteCredito.Connection = this.pscConnection;
                    this.cEncabezadoFactura2.Cargar_configuracion_cliente_Credito(ticket_televentas.cliente_credito_codigo);

                    this.cOpcionesFactura1.txtCodigoVendedor.Text = ticket_televentas.CodigoVendedor.Trim();
                    this.cOpcionesFactura1.txtCodigoVendedor.ReadOnly = true;

                    // Es_CCP is evaluated only after the credit configuration has been loaded from
                    // the ticket's code.
                    if (cEncabezadoFactura2.Es_CCP)
                    {
                        this.Pro_ClienteExperto = ticket_televentas.ClienteExperto.ClienteID;
                    }

                    if(cEncabezadoFactura2.ClienteCredito != null)
                    {
                        this.cOpcionesFactura1.rtnCliente.Text = cEncabezadoFactura2.ClienteCredito.Rtn;
                    }
                }

                if (ticket_televentas != null)
                {
                    // An expert client takes precedence: the exclusive client is used only when
                    // the ticket has no expert client.
                    if (ticket_televentas.ClienteExperto != null)
                    {
                        this.cDetalleFactura1.ClienteExperto = ticket_televentas.ClienteExperto.ClienteID;
                        this.cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExperto.BBPIN;
                        this.cOpcionesFactura1.txtClienteExpertoID.Value = ticket_televentas.ClienteExperto.ClienteID;
                        this.cOpcionesFactura1.txtNombreClienteExperto.Value = ticket_televentas.ClienteExperto.DevuelveNombre();
                        this.cEncabezadoFactura2.TallerClienteExpertoLealtad = ticket_televentas.Taller;
                    }
                    else if (ticket_televentas.ClienteExclusivo != null)
                    {
                        this.cDetalleFactura1.ClienteExclusivo = ticket_televentas.ClienteExclusivo.ClienteID;
                        this.cOpcionesFactura1.rtnCliente.Text = ticket_televentas.ClienteExclusivo.BBPIN;
                        this.cEncabezadoFactura2.ClienteLealtadExlusivo = ticket_televentas.ClienteExclusivo;
                        this.cEncabezadoFactura2.txtClienteExclusivo.Value = ticket_televentas.ClienteExclusivo.ClienteID;
                    }
                }


                // A positive ClienteIDExclusivo overwrites the detail's exclusive client, even
                // after the expert branch ran.
                if (ticket_televentas.ClienteIDExclusivo > 0)
                {
                    this.cDetalleFactura1.ClienteExclusivo = ticket_televentas.ClienteIDExclusivo;
                }

                // Invoicing is enabled when the ticket has both a non-zero expert ID and a
                // non-zero workshop ID, or has a credit-client code. Example: expert 25, workshop
                // 0 and no credit code leave the Facturar button disabled.
                if ((ticket_televentas.ClienteIDExperto != 0 && ticket_televentas.TallerID != 0) || !String.IsNullOrEmpty(ticket_televentas.cliente_credito_codigo))
                {
                    this.cmdFacturar.Enabled = true;
                    lblNotificacion.Text = "Cliente Apto para Entregas a Domicilio";
                    lblNotificacion.Appearance.ForeColor = System.Drawing.Color.Blue;

                }
                else if ((ticket_televentas.ClienteIDExperto != 0 && ticket_televentas.TallerID != 0) || !String.IsNullOrEmpty(ticket_televentas.cliente_credito_codigo))
                {
                    this.cmdFacturar.Enabled = true;
                    lblNotificacion.Text = "Cliente Apto para Entregas a Domicilio";
                    lblNotificacion.Appearance.ForeColor = System.Drawing.Color.Blue;

                }
                else
                {
                    this.cmdFacturar.Enabled = false;
                }
            }

        }

        private DevExpress.Utils.FlyoutPanel popupDetallesCredito;
        private DevExpress.Utils.FlyoutPanelControl flyoutPanelControl1;
        private Galnelin.Core.Credito_Corto_Plazo.ctl_contenedor_visualizacion_saldos_ccp ctl_contenedor_visualizacion_saldos_ccp1;
        private Panel panel2;

        /// <summary>
        /// Backing field of Pro_Monto_Disponible_Vendedor.
        /// </summary>
        private decimal v_valor_ccp_disponible;

        private Panel panel3;
        private Label lblExtraerCarrito;
        private Timer tmCountCarrito;

        /// <summary>
        /// Moves the flyout's host form, and the flyout's own location option, to the current mouse
        /// position, anchored top-left. If the flyout has no host form open, nothing changes.
        /// </summary>
        private void MoverPopup(DevExpress.Utils.FlyoutPanel p_popup)
        {
            var xx = p_popup.GetCurrentObjectInfo();
            if (xx.Form != null)
            {
                var test = xx.Form.Location;
                xx.Form.Location = Control.MousePosition;

                p_popup.Options.Location = System.Windows.Forms.Control.MousePosition;
                p_popup.Options.AnchorType = DevExpress.Utils.Win.PopupToolWindowAnchor.TopLeft;
            }
        }

        private void Ctl_contenedor_visualizacion_saldos_ccp1_OnMoverPopup(object sender, EventArgs e)
        {
            MoverPopup(popupDetallesCredito);
        }

        /// <summary>
        /// Hides the balance popup, then brings this form to the front and gives it focus, so the
        /// user returns to the invoice.
        /// </summary>
        private void Ctl_contenedor_visualizacion_saldos_ccp1_OnCerrarPopup(object sender, EventArgs e)
        {
            popupDetallesCredito.HidePopup();
            this.BringToFront();
            this.Focus();
        }

        /// <summary>
        /// Returns the same connection object. It is reconfigured from the saved string and
        /// password, and opened, when its connection string is empty or its state is anything but
        /// Open.
        /// </summary>
        private PgSqlConnection verificarConexion(PgSqlConnection pConexion)
        {
            PgSqlConnection conexion = pConexion;
            if (string.IsNullOrEmpty(conexion.ConnectionString) || conexion.State != ConnectionState.Open)
            {
                conexion.ConnectionString = proConexionString;
                conexion.Password = proPasswordConexion;
                conexion.Open();

            }
            return conexion;
        }

        /// <summary>
        /// The RTN search runs only for forms tied to a ticket. It searches by the client name
        /// currently in the header.
        /// </summary>
        private void COpcionesFactura1_onClickRtnIdentidad(object sender, EventArgs e)
        {

            if (this.cEncabezadoFactura2.proTieneTicketAsociado)
            {
                pscConnection = verificarConexion(pscConnection);
                frmConsultaRtnCliente frm = new frmConsultaRtnCliente(this.cEncabezadoFactura2.txtNombreCliente.Text.Trim(), pscConnection);

                // The && short-circuits, so the dialog is not shown at all when the search found
                // no RTN rows. Only an OK result copies the chosen RTN and name.
                if (frm.dsRtnClientes1.rtn_clientes.Rows.Count > 0 && frm.ShowDialog() == DialogResult.OK)
                {
                    this.cEncabezadoFactura2.rtnCliente = frm.rtn;
                    this.cEncabezadoFactura2.proNombreDeCliente = frm.proNombre;
                    // The load handler is reused so that the chosen values reach the options
                    // control the same way as a header-driven load.
                    CEncabezadoFactura2_onCargarRtnCliente(sender, e);
                }
            }
        }
        private string Pro_userToken;
        /// <summary>
        /// Both branches copy the header's RTN into the options control and set the identification
        /// type to 2. Only with a ticket is the client name also written to the header's name box.
        /// </summary>
        private void CEncabezadoFactura2_onCargarRtnCliente(object sender, EventArgs e)
        {
            if (this.cEncabezadoFactura2.proTieneTicketAsociado)
            {
                this.cEncabezadoFactura2.txtNombreCliente.Text = this.cEncabezadoFactura2.proNombreDeCliente;
                this.cOpcionesFactura1.rtnCliente.Value = this.cEncabezadoFactura2.rtnCliente;
                this.cOpcionesFactura1.cmbIdentificacion.Value = 2;
            }
            else
            {
                this.cOpcionesFactura1.rtnCliente.Value = this.cEncabezadoFactura2.rtnCliente;
                this.cOpcionesFactura1.cmbIdentificacion.Value = 2;
            }
        }

        public bool cotizacion = true;
        public string strCodigoCliente = "";
        public bool EsFacturado, EsCotizado;
        private int conteo = 0;
        private DestinoFactura DestinoFactura;
    }
}
