/*
 * Builds the new-invoice form and runs the short-term credit (CCP) checks it needs, each through a
 * PostgreSQL function. The constructor stores the shared connection and user, asks whether the
 * branch offers CCP and, if so, whether the logged-in seller is an aval. It then loads the branch,
 * tax rates and lookup form before BindControls wires the header, detail and options controls.
 * Each check method opens the shared connection when it is not open and runs one parameterised
 * call. It stores the result in form properties such as Pro_SucursalFacturaCCP or
 * Pro_Monto_Disponible_Vendedor, and shows exceptions from the query in a message box. The second
 * BindControls overload preloads the header with a credit customer or a work-order cash sale, then
 * copies its payment settings into the detail control.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Galnelin.Core;
using Galnelin.Core.Taller;
using Galnelin.Bodega.V2.Busqueda;
using Galnelin.Core.Vins;
using Devart.Data.PostgreSql;


namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmFacturacion_Nuevo : System.Windows.Forms.Form
    {
        public frmFacturacion_Nuevo(PgSqlConnection pConnection, string sSucursal, string pUser, Galnelin.Core.Tools.TipoFacturacion pFacturacion, bool codigobarra, Galnelin.Core.Users_Login.UsersLogin pUserActual)
        {
            InitializeComponent();
            // pscConnection must be assigned before the CCP checks below, because every one of
            // them runs on this connection.
            this.pscConnection = pConnection;
            this.UserActual = pUserActual;
            pnlAplicaCCP.Visible = false;
            // The seller code is taken from the logged-in employee record, so the aval check
            // during construction always uses the current user's seller code.
            this.Pro_CodigoVendedor = pUserActual.EmpleadoObj.CodigoVendedor;
            this.ValidarSiSucursalFacturaCCP(sSucursal);
            if (Pro_SucursalFacturaCCP == true)
            {
                // Called with the default flag, so it only records Pro_Vendedor_EsAval and, for an
                // aval, the seller's available CCP amount; nothing is compared against an invoice
                // total yet.
                ValidarVendedorEsAval(Pro_CodigoVendedor);
            }

            // CodB is stored before BindControls runs, since BindControls reads it to set
            // cDetalleFactura1.CodB and disable uExplorer.
            CodB = codigobarra;
            soSucursal = new Galnelin.Core.Sucursal(pscConnection);
           
            cDetalleFactura1.UserActual = pUserActual;
            // A failed lookup only shows an error; construction continues with the same soSucursal
            // object, which MonedaCambio and BindControls still use.
            if (!soSucursal.RecuperarRegistro(sSucursal))
            {
                AlertasSistema.Error("Error al recuperar la sucursal:" + soSucursal.Message);
            }
            mcCambio = new Galnelin.Core.MonedaCambio(pscConnection, soSucursal);
            
            sUser = pUser;
            tFacturacion = pFacturacion;
            esOrdenTrabajo = false;
            sNumeroCotizacion = "";
            // The ImpuestoSobreVentas, ImpuestoSobreComisiones and ComisionTarjetasCredito rates
            // are read once here and held in dISV, dISC and dCTC for the life of the form.
            var objUtilitarios = new Utilitarios(pscConnection);
            objUtilitarios.RecuperarRegistro();
            dISV = objUtilitarios.ImpuestoSobreVentas;
            dISC = objUtilitarios.ImpuestoSobreComisiones;
            dCTC = objUtilitarios.ComisionTarjetasCredito;
            frmConsulta = new frmConsultaProducto(pscConnection, sSucursal, pFacturacion, this.UserActual);

            BindControls();
            NewFactura();
            TipoFactura(pFacturacion);
            pBottom.Height = 70;
            // Hides the days, seller and mechanic inputs of the options control; the seller code
            // is filled from the logged-in employee instead.
            cOpcionesFactura1.ultraLabel1.Visible = false;
            cOpcionesFactura1.ultraLabel2.Visible = false;
            cOpcionesFactura1.ultraLabel3.Visible = false;
            cOpcionesFactura1.txtDias.Visible = false;
            cOpcionesFactura1.txtCodigoVendedor.Visible = false;
            cOpcionesFactura1.txtCodigoMecanico.Visible = false;
            // Only a non-empty seller code is copied, and it is trimmed first.
            if (!string.IsNullOrEmpty(pUserActual.EmpleadoObj.CodigoVendedor))
            {
                cOpcionesFactura1.CodigoVendedor = pUserActual.EmpleadoObj.CodigoVendedor.Trim();
            }

            cOpcionesFactura1.UsuarioNewUserLogin = pUserActual;
            cDetalleFactura1.Focus();

            // PGConexion and Sucursal are set again after BindControls; here Sucursal is the raw
            // sSucursal argument rather than soSucursal.NumSucursal.
            cEncabezadoFactura2.PGConexion = pscConnection;
            cEncabezadoFactura2.Sucursal = sSucursal;
        }

        private void TipoFactura(Core.Tools.TipoFacturacion pFacturacion)
        {
            // Only Flota, Mayorista and Detallista change the title and its colour; any other
            // value leaves lblTitulo as designed.
            switch (pFacturacion)
            {
                case Galnelin.Core.Tools.TipoFacturacion.Flota:
                    lblTitulo.Text = "FACTURACION FLOTA";
                    lblTitulo.Appearance.BackColor2 = Color.Yellow;
                    break;
                case Galnelin.Core.Tools.TipoFacturacion.Mayorista:
                    lblTitulo.Text = "FACTURACION MAYORISTA";
                    lblTitulo.Appearance.BackColor2 = Color.Red;
                    break;
                case Galnelin.Core.Tools.TipoFacturacion.Detallista:
                    lblTitulo.Text = "FACTURACION DETALLE";
                    lblTitulo.Appearance.BackColor2 = Color.Green;
                    break;
            }
            return;
        }

        /// <summary>
        /// Wires the shared connection, user, branch, quotation dataset and billing type into the
        /// header, detail and options controls. Unlike the two-argument overload, it sets no
        /// customer or payment type.
        /// </summary>
        public void BindControls()
        {
            cEncabezadoFactura2.PGConexion = pscConnection;
            cEncabezadoFactura2.Sucursal = soSucursal.NumSucursal;
            cEncabezadoFactura2.User = sUser;

            cDetalleFactura1.Connection = pscConnection;
            cDetalleFactura1.User = sUser;
            cDetalleFactura1.Sucursal = soSucursal;

            cDetalleFactura1.Cotizacion = dsCotizacion1;
            cDetalleFactura1.TipoFacturacion = tFacturacion;
            cDetalleFactura1.CodigoTipoPrecio = codigotipoprecio;

            cOpcionesFactura1.Connection = pscConnection;
            cOpcionesFactura1.User = sUser;
            cOpcionesFactura1.Sucursal = soSucursal;
            cOpcionesFactura1.Cotizacion = dsCotizacion1;
            cOpcionesFactura1.TipoFacturacion = tFacturacion;
            // When CodB is set the detail control receives the same flag and uExplorer is disabled
            // for the whole form.
            if (CodB == true)
            {
                cDetalleFactura1.CodB = true;
                uExplorer.Enabled = false;
            }
        }

        /// <summary>
        /// Sets Pro_SucursalFacturaCCP from the database answer for the given branch code. If the
        /// query throws, a message is shown and the property keeps its previous value, which the
        /// constructor then tests.
        /// </summary>
        private void ValidarSiSucursalFacturaCCP(string pSucursal)
        {
            if (pscConnection.State != ConnectionState.Open)
            {
                this.pscConnection.Open();
            }

            string sSql = @"SELECT * FROM public.ft_proc_validar_facturacion_ccp_activa (
                                                                                          :p_sucursal
                                                                                        )";
            PgSqlCommand psc = new PgSqlCommand(sSql, this.pscConnection);
            var param = psc.Parameters.Add("p_sucursal", PgSqlType.VarChar);
            param.Value = pSucursal;

            try
            {
                this.Pro_SucursalFacturaCCP = Convert.ToBoolean(psc.ExecuteScalar());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// With pMandarExcepcion false it stores Pro_Vendedor_EsAval and, for an aval, caches the
        /// available amount. With true it leaves Pro_Vendedor_EsAval unchanged and, for an aval,
        /// runs the check against the invoice total, which can reset the header's payment fields.
        /// </summary>
        private void ValidarVendedorEsAval(string pCodigoVendedor, bool pMandarExcepcion = false)
        {
            if (pscConnection.State != ConnectionState.Open)
            {
                this.pscConnection.Open();
            }
            string sSql = @"SELECT * FROM public.ft_validacion_vendedor_es_aval (
                                                                                  :p_codigo_vendedor
                                                                                )";
            PgSqlCommand psc = new PgSqlCommand(sSql, this.pscConnection);
            psc.Parameters.Add("p_codigo_vendedor", PgSqlType.VarChar).Value = pCodigoVendedor;

            try
            {
                if (pMandarExcepcion)
                {
                    if (Convert.ToBoolean(psc.ExecuteScalar()) == true)
                    {
                        ObtenerMontoCreditoCCPVendedor(pCodigoVendedor, pMandarExcepcion);
                    }
                }
                else
                {
                    this.Pro_Vendedor_EsAval = Convert.ToBoolean(psc.ExecuteScalar());
                    if (this.Pro_Vendedor_EsAval == true)
                    {
                        ObtenerMontoCreditoCCPVendedor(pCodigoVendedor, false);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Asks the database for the CCP credit account of Pro_ClienteExperto on behalf of the
        /// current employee. It stores the account in Pro_CuentaCredito_CCP and loads it, trimmed,
        /// into the header with the given payment form. The header call sits inside the try, so a
        /// failure there is also shown as a message.
        /// </summary>
        private void ValidacionCreacionCuentaCreditoExperto(int pFormaPago)
        {

            if (pscConnection.State != ConnectionState.Open)
            {
                this.pscConnection.Open();
            }
            string cuentaCredito = "";
            string sSql = @"SELECT * FROM public.ft_proc_validacion_creacion_cuenta_credito_experto (
                                                                                                      :p_id_cliente,
                                                                                                      :p_codigo_empleado
                                                                                                    )";
            PgSqlCommand psc = new PgSqlCommand(sSql, this.pscConnection);
            psc.Parameters.Add("p_id_cliente", PgSqlType.Int).Value = this.Pro_ClienteExperto;
            psc.Parameters.Add("p_codigo_empleado", PgSqlType.VarChar).Value = UserActual.CodigoEmpleado;

            try
            {
                cuentaCredito = Convert.ToString(psc.ExecuteScalar());

                this.Pro_CuentaCredito_CCP = cuentaCredito;
                cEncabezadoFactura2.CargarCuenta_Credito_ClienteExpertoCCP(cuentaCredito.Trim(), pFormaPago);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void ValidarClienteTieneSaldosVencidos(string pCuentaCredito)
        {
            if (pscConnection.State != ConnectionState.Open)
            {
                this.pscConnection.Open();
            }
            // The flags are reset before the query, so a failed call or an empty result reads as
            // no overdue balance and a zero amount.
            this.Pro_TieneSaldoVencido = false;
            this.Pro_Monto_Vencido = 0;
            string sSql = @"SELECT * FROM public.ft_proc_validar_cliente_tiene_saldo_vencido(:p_cuenta_credito);";
            PgSqlCommand psc = new PgSqlCommand(sSql, this.pscConnection);
            // pCuentaCredito must not be null: Trim runs before the try block, so a null would
            // throw to the caller instead of showing a message.
            psc.Parameters.Add("p_cuenta_credito", PgSqlType.VarChar).Value = pCuentaCredito.Trim();

            try
            {
                PgSqlDataReader dr_reader = psc.ExecuteReader();
                // Only the first row is read; its saldo_vencido and tiene_saldo_vencido columns
                // fill the two properties.
                if (dr_reader.Read())
                {
                    Pro_Monto_Vencido = dr_reader.GetDecimal("saldo_vencido");
                    Pro_TieneSaldoVencido = dr_reader.GetBoolean("tiene_saldo_vencido");
                }
                dr_reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// In check mode it decides Pro_VendedorAvalAplicaCCP by comparing the aval's available
        /// amount with the detail total; otherwise it only caches that amount in
        /// Pro_Monto_Disponible_Vendedor.
        /// </summary>
        private void ObtenerMontoCreditoCCPVendedor(string pCodigoVendedor, bool pMostrarExcepcion = false)
        {
            if (pscConnection.State != ConnectionState.Open)
            {
                this.pscConnection.Open();
            }

            string sSql = @"SELECT * FROM public.ft_proc_obtener_monto_credito_ccp_vendedor (
                                                                                              :p_codigovendedor                                                                                     
                                                                                            )";
            PgSqlCommand psc = new PgSqlCommand(sSql, this.pscConnection);
            psc.Parameters.Add("p_codigovendedor", PgSqlType.VarChar).Value = pCodigoVendedor;

            try
            {
                if (pMostrarExcepcion)
                {
                    decimal montoDisponible = Convert.ToDecimal(psc.ExecuteScalar());

                    // Strict comparison: with 500 available and a detail total of 750, CCP is
                    // refused, a warning is shown, and the header falls back to Credito_Normal
                    // with Efectivo. A total of exactly 500 is allowed.
                    if (montoDisponible < cDetalleFactura1.Total)
                    {
                        this.Pro_VendedorAvalAplicaCCP = false;
                        global::Core.Clases.CajaDialogo.CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "No se puede facturar por Credito Corto Plazo. El aval no tiene el suficiente crédito para realizar la transacción, intente con otra forma de pago. ", global::Core.Clases.CajaDialogo.CajaDialogo.BotonesDialogo.Warning);
                        cEncabezadoFactura2.TipoPago = Tools.TipoPago.Credito_Normal;
                        cEncabezadoFactura2.FormaPago = Tools.TiposPago.Efectivo;
                    }
                    else
                    {
                        this.Pro_VendedorAvalAplicaCCP = true;
                    }
                }
                else
                {
                    // Outside check mode nothing is compared and the header is not touched.
                    Pro_Monto_Disponible_Vendedor = Convert.ToDecimal(psc.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns the database's answer on whether Pro_ClienteExperto may use CCP. On an exception
        /// it shows the message and returns false, the initial value.
        /// </summary>
        private bool ValidarClienteExpertoAplicaCCP()
        {
            if (pscConnection.State != ConnectionState.Open)
            {
                this.pscConnection.Open();
            }
            bool ClienteExpertoAplicaCCP = false;
            string sSql = @"SELECT * FROM public.ft_proc_validar_experto_aplica_ccp (
                                                                                        :p_id_cliente_experto
                                                                                    )";
            PgSqlCommand psc = new PgSqlCommand(sSql, this.pscConnection);
            psc.Parameters.Add("p_id_cliente_experto", PgSqlType.VarChar).Value = this.Pro_ClienteExperto;

            try
            {
                ClienteExpertoAplicaCCP = Convert.ToBoolean(psc.ExecuteScalar());
                return ClienteExpertoAplicaCCP;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return ClienteExpertoAplicaCCP;
            }
        }



        /// <summary>
        /// Prepares the header for a known sale. A non-empty psCuentaCredito loads that credit
        /// client and its Cliente and sets a normal-credit sale. Otherwise it sets a cash sale for
        /// customer code 99X-99, named after work order pOrdenTrabajoid. A null psCuentaCredito is
        /// not equal to "" and so takes the credit branch.
        /// </summary>
        public void BindControls(string psCuentaCredito, int pOrdenTrabajoid)
        {
            cEncabezadoFactura2.PGConexion = pscConnection;
            cEncabezadoFactura2.Sucursal = soSucursal.NumSucursal;
            cEncabezadoFactura2.User = sUser;

            if (psCuentaCredito != "")
            {
                ClienteCredito ClienteCredito = new ClienteCredito(pscConnection);
                ClienteCredito.RecuperarRegistro(psCuentaCredito);
                cEncabezadoFactura2.Cliente = new Cliente(pscConnection);
                cEncabezadoFactura2.Cliente.RecuperarRegistro(ClienteCredito.CodigoCliente);
                // bTeclaF8Presionada is raised while the header fields are filled and lowered
                // again at the end of each branch.
                cEncabezadoFactura2.bTeclaF8Presionada = true;
                cEncabezadoFactura2.txtNombreCliente.ReadOnly = true;
                cEncabezadoFactura2.txtCuentaCredito.Value = ClienteCredito.CuentaCredito;
                cEncabezadoFactura2.NombreCliente = ClienteCredito.Nombre;
                cEncabezadoFactura2.ClienteCredito = ClienteCredito;
                cEncabezadoFactura2.TipoPago = Galnelin.Core.Tools.TipoPago.Credito_Normal;
                cEncabezadoFactura2.TipoFacturacion = tFacturacion;
                cEncabezadoFactura2.FormaPago = Galnelin.Core.Tools.TiposPago.Credito;
                cEncabezadoFactura2.bTeclaF8Presionada = false;

                cDetalleFactura1.CuentaCredito = ClienteCredito.CuentaCredito;
            }
            else
            {
                cEncabezadoFactura2.Cliente = new Cliente(pscConnection);
                cEncabezadoFactura2.bTeclaF8Presionada = true;
                cEncabezadoFactura2.txtCuentaCredito.Value = "";
                // In the cash branch the work order supplies only the name shown on the invoice;
                // the credit client is a new, unloaded ClienteCredito.
                cEncabezadoFactura2.CodigoCliente = "99X-99";
                cEncabezadoFactura2.ClienteCredito = new ClienteCredito(pscConnection);
                cEncabezadoFactura2.txtNombreCliente.ReadOnly = true;
                OrdenTrabajo OrdenTrabajo = new OrdenTrabajo(pscConnection);
                OrdenTrabajo.RecuperarRegistro(pOrdenTrabajoid);
                cEncabezadoFactura2.NombreCliente = OrdenTrabajo.NombreClienteEnFactura;
                cEncabezadoFactura2.TipoPago = Galnelin.Core.Tools.TipoPago.Efectivo;
                cEncabezadoFactura2.TipoFacturacion = tFacturacion;
                cEncabezadoFactura2.FormaPago = Galnelin.Core.Tools.TiposPago.Efectivo;
                cEncabezadoFactura2.bTeclaF8Presionada = false;
                cDetalleFactura1.CuentaCredito = "";


            }

            cDetalleFactura1.Connection = pscConnection;
            cDetalleFactura1.User = sUser;
            cDetalleFactura1.Sucursal = soSucursal;
            cDetalleFactura1.Cotizacion = dsCotizacion1;
            cDetalleFactura1.TipoFacturacion = tFacturacion;
            cDetalleFactura1.CodigoTipoPrecio = codigotipoprecio;
            cDetalleFactura1.tTipoFacturacion = cEncabezadoFactura2.TipoFacturacion;
            // These lines run after the branch, so the detail control copies whichever FormaPago
            // and TipoPago the header was given above.
            cDetalleFactura1.TipoPago = (Galnelin.Core.Tools.TiposPago)cEncabezadoFactura2.FormaPago;
            cDetalleFactura1.TipoFactura = (Galnelin.Core.Tools.TiposFactura)cEncabezadoFactura2.TipoPago;
            cOpcionesFactura1.Connection = pscConnection;
            cOpcionesFactura1.User = sUser;
            cOpcionesFactura1.Sucursal = soSucursal;
            cOpcionesFactura1.Cotizacion = dsCotizacion1;
            cOpcionesFactura1.TipoFacturacion = tFacturacion;
            if (CodB == true)
            {
                cDetalleFactura1.CodB = true;
                uExplorer.Enabled = false;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is non-null only when the designer created container components, and it
            // is disposed only on an explicit Dispose call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
