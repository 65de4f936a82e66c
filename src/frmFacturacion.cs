/*
 * Runs the branch sales screen that builds a quote or an invoice from a grid of product lines. A
 * constructor opens a pooled PostgreSQL connection or takes the caller's, loads the branch and its
 * tax rates, and binds the combos and the grid to cdcDetalle, whose entries are matched to grid
 * rows by index. Grid and control events look up products, prices and clients, and keep the
 * subtotal, tax and total boxes in step. cmdCotizar_Click saves a quote; cmdFacturar_Click saves
 * the invoice, the seller and mechanic commissions and any recovered quote inside one transaction.
 * The pay method and invoice type given to the validator are set only when the invoice type combo
 * is left.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core;
using System.Configuration;
using System.Data;
using static Galnelin.Core.Tools;
using Infragistics.Win.UltraWinGrid;
using Galnelin.Bodega.V2.Busqueda;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Globalization;
using Galnelin.Core.Users_Login;
using GrapeCity.ActiveReports;
namespace Galnelin.Bodega
{
	/// <summary>
	/// Formulario de cotización y facturación.
	/// </summary>
	public class frmFacturacion : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private Infragistics.Win.Misc.UltraLabel ultraLabel17;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.GroupBox groupBox4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel18;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtObservaciones;
        private Infragistics.Win.UltraWinGrid.UltraCombo cbxCodigoMecanico;
        private Infragistics.Win.UltraWinGrid.UltraCombo cbxCodigoVendedor;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkManual;
        private Infragistics.Win.UltraWinGrid.UltraCombo cbxTipoFactura;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkExentoImpuesto;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdDetalle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCorreoElectronico;
        private Infragistics.Win.UltraWinGrid.UltraCombo cbxCodigoCliente;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroFactura;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroOrdenTrabajo;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroOrdenCompra;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtDiasCredito;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtSubTotal;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtDescuento;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtTotal;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtImpuesto;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtTelefono1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAtencion;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtTelefono2;
        private System.Windows.Forms.ImageList ilImagenes;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCarnetExoneracion;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtFax;
        private Infragistics.Win.Misc.UltraButton cmdRecuperarCotizacion;
        private Infragistics.Win.Misc.UltraButton cmdCancelar;
        private Infragistics.Win.Misc.UltraButton cmdFacturar;
        private Infragistics.Win.Misc.UltraButton cmdCotizar;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombreCliente;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtApellidoCliente;
        private Infragistics.Win.Misc.UltraButton cmdCerrar;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCelular;
        private Infragistics.Win.Misc.UltraLabel ultraLabel19;
        private Infragistics.Win.UltraWinGrid.UltraCombo cbxFormaPago;
        private Infragistics.Win.Misc.UltraLabel ultraLabel20;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAyuda;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaEmision;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set only by the two constructors that take a connection string; Dispose hands
        /// pscConnection back through it when usandoPool is true.
        /// </summary>
        private ConnectionPool cpPool;
        /// <summary>
        /// Pay method and invoice type given to ValidarFacturacion. Both are assigned only in
        /// cbxTipoFactura_Leave from the combo texts, so until that handler runs they hold the
        /// enum's default value.
        /// </summary>
        private Galnelin.Core.Tools.TiposPago tPago;
        private Galnelin.Core.Tools.TiposFactura tFactura;
        private ValidarFacturacion vFact;
        /// <summary>
        /// Number of the last quote saved by cmdCotizar_Click. Callers read it through
        /// NumeroCotizacion, and it stays null until a quote is saved.
        /// </summary>
        private string sCotizacion;
        /// <summary>
        /// Assigned only by the constructors that take bDialog. When true, a saved quote closes the
        /// form with DialogResult.OK even in Detallista mode.
        /// </summary>
        private bool bDialog;
        /// <summary>
        /// True when pscConnection came from cpPool; tells Dispose whether to return the connection
        /// to the pool.
        /// </summary>
        private bool usandoPool;
        /// <summary>
        /// Created on first need, by quote recovery or by the price and discount checks, and then
        /// reused. It keeps the tPago and tFactura values current when it was built.
        /// </summary>
        private ValidarFacturacion vFacturacion;
        private UsersLogin UserActual;
        /// <summary>
        /// Single connection shared by every business object, command and report the form creates.
        /// </summary>
        private Devart.Data.PostgreSql.PgSqlConnection pscConnection;
        /// <summary>
        /// Converts computed product prices with CambioBaseLocal before they are rounded into the
        /// grid; rebuilt by cmdCancelar_Click.
        /// </summary>
        private MonedaCambio mcCambio;
        /// <summary>
        /// Detail lines behind grdDetalle. Every handler reads entry i for grid row i, so lines
        /// must be added to and removed from both together. A recovered quote's detail replaces it,
        /// and cancel replaces it with an empty collection.
        /// </summary>
        private CotizacionDetalleCollection cdcDetalle;
        private Cliente cCliente;
        private ClienteCredito ccCuentaCredito;
        /// <summary>
        /// Sales tax rate applied to subtotal minus discount in txtSubTotal_ValueChanged.
        /// </summary>
        private decimal dISV;
        /// <summary>
        /// Rate passed to both commission calculations when invoicing.
        /// </summary>
        private decimal dISC;
        /// <summary>
        /// Surcharge passed to the commission calculations only when the pay method is 'Tarj.
        /// Crédito'; any other pay method passes zero.
        /// </summary>
        private decimal dCTC;
        /// <summary>
        /// Number of the quote loaded by cmdRecuperarCotizacion_Click. It is passed to the invoice
        /// and used to mark that quote as invoiced. Cancel and an aborted search reset it.
        /// </summary>
        private string sNumeroCotizacion;
        private Sucursal sSucursal;
        /// <summary>
        /// Code and description table filled by RecuperarListaProductos.
        /// </summary>
        private DataTable dtProductos;
        /// <summary>
        /// Decides the window title, the price routine in grdDetalle_AfterCellUpdate, the seller
        /// commission and whether the form closes after a save.
        /// </summary>
        private TipoFacturacion tfTipo;
        /// <summary>
        /// Product search dialog built once in the constructor and reused each time F2 is pressed
        /// in the code column.
        /// </summary>
        private frmConsultaProducto frmProductos;
        /// <summary>
        /// User name handed to the authorization dialogs and to the validator.
        /// </summary>
        private string sUsuario;

        /// <summary>
        /// Constructor de la forma (utilizando el pool de conexiones, retorna 'DialogResult.OK' cuando termina exitosamente).
        /// </summary>
        /// <param name="psConnectionString">Cadena de conexión que se utilizará.</param>
        /// <param name="psSucursal">Número de sucursal.</param>
        /// <param name="ptfTipo">Tipo de facturación.</param>
        /// <param name="psUsuario">Nombre de Usuario.</param>        
        public frmFacturacion(string psConnectionString, string psSucursal, TipoFacturacion ptfTipo, string psUsuario, UsersLogin pUserActual)
        {            
            // Controls must exist before the constructor binds data sources and changes the title
            // below.
            InitializeComponent();
            UserActual = pUserActual;
            // The designer title gets the enum name appended here and a sale label prefixed below.
            // For Detallista the result is 'Venta Detallista - Cotización / Facturación
            // Detallista'.
            this.Text = this.Text + " " + ptfTipo.ToString();

            // Gets the pool for this connection string and takes one connection from it.
            // usandoPool records that Dispose must close it through the same pool.
            cpPool = ConnectionPool.InstanceOf(psConnectionString);
            pscConnection = cpPool.Open();
            usandoPool = true;
            // Recuperando los datos de la sucursal.
            sSucursal = new Sucursal(pscConnection);
            // The branch is loaded first because NumSucursal and CCiudad feed the combo queries,
            // the price lookup and MonedaCambio.
            sSucursal.RecuperarRegistro(psSucursal);
            // Recuperando los impuestos desde la base de datos.
            Utilitarios utilitarios = new Utilitarios(pscConnection);
            // Reads the tax and commission rates that are copied into dISV, dISC and dCTC below.
            utilitarios.RecuperarRegistro();

            // These objects all share pscConnection; cmdCancelar_Click recreates the same four to
            // start a new sale.
            cCliente = new Cliente(pscConnection);
            ccCuentaCredito = new ClienteCredito(pscConnection);
            cdcDetalle = new CotizacionDetalleCollection(pscConnection);
            mcCambio = new MonedaCambio(pscConnection, sSucursal);

            dISV = utilitarios.ImpuestoSobreVentas;
            dISC = utilitarios.ImpuestoSobreComisiones;
            dCTC = utilitarios.ComisionTarjetasCredito;

            tfTipo = ptfTipo;
            sNumeroCotizacion = "";
            sUsuario = psUsuario;

            // Estableciendo el título de la ventana.
            if (tfTipo == TipoFacturacion.Detallista)
            {
                this.Text = "Venta Detallista" + " - " + this.Text;
            }
            else if (tfTipo == TipoFacturacion.Flota)
            {
                this.Text = "Venta Flota" + " - " + this.Text;
            }
            else
            {
                this.Text = "Venta Mayorista" + " - " + this.Text;
            }

            // Estableciendo el comboBox del objeto FormaPago (de tipo UltraCombo) para la forma de pago
            cbxFormaPago.DataSource = new DataSet("FormaPago");
            // Each combo gets its own DataSet with one named table. LlenarComboBox and the F2
            // search dialogs find those tables by the same names, so the names must match.
            DataTable dtTemporal = ((DataSet)cbxFormaPago.DataSource).Tables.Add("Formas");
            dtTemporal.Columns.Add("Forma", System.Type.GetType("System.String"));
            // These three texts are compared literally when the pay method is mapped to 1, 2 or 3,
            // when the card surcharge is chosen and when credit is refused for card payments.
            dtTemporal.Rows.Add(new object[] { "Efectivo" });
            dtTemporal.Rows.Add(new object[] { "Cheque" });
            dtTemporal.Rows.Add(new object[] { "Tarj. Crédito" });
            cbxFormaPago.DataMember = "Formas";
            // Both Value and Text are set so the combo starts on the cash option.
            cbxFormaPago.Value = "Efectivo";
            cbxFormaPago.Text = "Efectivo";

            // Estableciendo el comboBox del objeto Vendedores (de tipo UltraCombo) para la forma de pago
            cbxCodigoVendedor.DataSource = new DataSet("DatosVendedores");
            dtTemporal = ((DataSet)cbxCodigoVendedor.DataSource).Tables.Add("Vendedores");
            // Código and Nombre are the column names LlenarComboBox fills. The rows arrive from
            // the database in frmFacturacion_Load.
            dtTemporal.Columns.Add("Código", System.Type.GetType("System.String"));
            dtTemporal.Columns.Add("Nombre", System.Type.GetType("System.String"));
            cbxCodigoVendedor.DataMember = "Vendedores";

            // Estableciendo el comboBox del objeto Mecanico (de tipo UltraCombo) para la forma de pago
            cbxCodigoMecanico.DataSource = new DataSet("DatosMecanicos");
            dtTemporal = ((DataSet)cbxCodigoMecanico.DataSource).Tables.Add("Mecanicos");
            dtTemporal.Columns.Add("Código", System.Type.GetType("System.String"));
            dtTemporal.Columns.Add("Nombre", System.Type.GetType("System.String"));
            cbxCodigoMecanico.DataMember = "Mecanicos";

            // Estableciendo el comboBox del objeto Cliente (de tipo UltraCombo) para la forma de pago
            cbxCodigoCliente.DataSource = new DataSet("DatosClientes");
            dtTemporal = ((DataSet)cbxCodigoCliente.DataSource).Tables.Add("Clientes");
            // Filled with active clients for cash sales, or with the credit accounts of the
            // branch's city, depending on the invoice type.
            dtTemporal.Columns.Add("Código", System.Type.GetType("System.String"));
            dtTemporal.Columns.Add("Nombre", System.Type.GetType("System.String"));
            cbxCodigoCliente.DataMember = "Clientes";
            
            // Estableciendo el comboBox del objeto TipoFactura (de tipo UltraCombo) para la forma de pago
            cbxTipoFactura.DataSource = new DataSet("TipoFactura");
            dtTemporal = ((DataSet)cbxTipoFactura.DataSource).Tables.Add("Tipos");
            dtTemporal.Columns.Add("Tipo", System.Type.GetType("System.String"));
            // 'Contado' and 'Crédito' are matched literally in the save handlers, the client
            // lookup, the Enter navigation and the tFactura mapping.
            dtTemporal.Rows.Add(new object[] { "Contado" });
            dtTemporal.Rows.Add(new object[] { "Crédito" });
            cbxTipoFactura.DataMember = "Tipos";
            cbxTipoFactura.Value = "Contado";

            // Estableciendo el grid de detalle de cotización con el detalle respectivo.
            grdDetalle.DataSource = cdcDetalle.GetTable();

            // The search dialog receives the connection string and branch number, not this
            // connection object.
            frmProductos = new frmConsultaProducto(pscConnection.ConnectionString, sSucursal.NumSucursal, tfTipo, sUsuario);            
        }
        
        /// <summary>
        /// Constructor de la forma (utilizando una conexión existente, retorna 'DialogResult.OK' cuando termina exitosamente).
        /// </summary>
        /// <param name="pConnection">Conexión que se utilizará.</param>
        /// <param name="psSucursal">Número de sucursal.</param>
        /// <param name="ptfTipo">Tipo de facturación.</param>
        /// <param name="psUsuario">Nombre de Usuario.</param>        
        public frmFacturacion(Devart.Data.PostgreSql.PgSqlConnection pConnection, string psSucursal, TipoFacturacion ptfTipo, string psUsuario, UsersLogin pUserActual)
        {
            // Same setup as the pool constructor, but it uses a connection supplied by the caller.
            InitializeComponent();
            UserActual = pUserActual;
            this.Text = this.Text + " " + ptfTipo.ToString();

            // usandoPool stays false, so Dispose leaves this connection alone;
            // frmFacturacion_Closing still calls Close on it.
            pscConnection = pConnection;
            usandoPool = false;
            // Recuperando los datos de la sucursal.
            sSucursal = new Sucursal(pscConnection);
            sSucursal.RecuperarRegistro(psSucursal);
            // Recuperando los impuestos desde la base de datos.
            Utilitarios utilitarios = new Utilitarios(pscConnection);
            utilitarios.RecuperarRegistro();

            cCliente = new Cliente(pscConnection);
            ccCuentaCredito = new ClienteCredito(pscConnection);
            cdcDetalle = new CotizacionDetalleCollection(pscConnection);
            // MonedaCambio needs the loaded branch, so it is built after RecuperarRegistro.
            mcCambio = new MonedaCambio(pscConnection, sSucursal);

            dISV = utilitarios.ImpuestoSobreVentas;
            dISC = utilitarios.ImpuestoSobreComisiones;
            dCTC = utilitarios.ComisionTarjetasCredito;

            tfTipo = ptfTipo;
            sNumeroCotizacion = "";
            sUsuario = psUsuario;
            
            // Estableciendo el título de la ventana.
            if (tfTipo == TipoFacturacion.Detallista)
            {
                this.Text = "Venta Detallista" + " - " + this.Text;
            }
            else if (tfTipo == TipoFacturacion.Flota)
            {
                this.Text = "Venta Flota" + " - " + this.Text;
            }
            else
            {
                this.Text = "Venta Mayorista" + " - " + this.Text;
            }
            
            // Estableciendo el comboBox del objeto FormaPago (de tipo UltraCombo) para la forma de pago
            cbxFormaPago.DataSource = new DataSet("FormaPago");
            DataTable dtTemporal = ((DataSet)cbxFormaPago.DataSource).Tables.Add("Formas");
            dtTemporal.Columns.Add("Forma", System.Type.GetType("System.String"));
            dtTemporal.Rows.Add(new object[] { "Efectivo" });
            dtTemporal.Rows.Add(new object[] { "Cheque" });
            dtTemporal.Rows.Add(new object[] { "Tarj. Crédito" });
            cbxFormaPago.DataMember = "Formas";
            cbxFormaPago.Value = "Efectivo";
            cbxFormaPago.Text = "Efectivo";

            // Estableciendo el comboBox del objeto Vendedores (de tipo UltraCombo) para la forma de pago
            cbxCodigoVendedor.DataSource = new DataSet("DatosVendedores");
            dtTemporal = ((DataSet)cbxCodigoVendedor.DataSource).Tables.Add("Vendedores");
            dtTemporal.Columns.Add("Código", System.Type.GetType("System.String"));
            dtTemporal.Columns.Add("Nombre", System.Type.GetType("System.String"));
            cbxCodigoVendedor.DataMember = "Vendedores";

            // Estableciendo el comboBox del objeto Mecanico (de tipo UltraCombo) para la forma de pago
            cbxCodigoMecanico.DataSource = new DataSet("DatosMecanicos");
            dtTemporal = ((DataSet)cbxCodigoMecanico.DataSource).Tables.Add("Mecanicos");
            dtTemporal.Columns.Add("Código", System.Type.GetType("System.String"));
            dtTemporal.Columns.Add("Nombre", System.Type.GetType("System.String"));
            cbxCodigoMecanico.DataMember = "Mecanicos";

            // Estableciendo el comboBox del objeto Cliente (de tipo UltraCombo) para la forma de pago
            cbxCodigoCliente.DataSource = new DataSet("DatosClientes");
            dtTemporal = ((DataSet)cbxCodigoCliente.DataSource).Tables.Add("Clientes");
            dtTemporal.Columns.Add("Código", System.Type.GetType("System.String"));
            dtTemporal.Columns.Add("Nombre", System.Type.GetType("System.String"));
            cbxCodigoCliente.DataMember = "Clientes";

            // Estableciendo el comboBox del objeto TipoFactura (de tipo UltraCombo) para la forma de pago
            cbxTipoFactura.DataSource = new DataSet("TipoFactura");
            dtTemporal = ((DataSet)cbxTipoFactura.DataSource).Tables.Add("Tipos");
            dtTemporal.Columns.Add("Tipo", System.Type.GetType("System.String"));
            dtTemporal.Rows.Add(new object[] { "Contado" });
            dtTemporal.Rows.Add(new object[] { "Crédito" });
            cbxTipoFactura.DataMember = "Tipos";
            cbxTipoFactura.Value = "Contado";

            // Estableciendo el grid de detalle de cotización con el detalle respectivo.
            grdDetalle.DataSource = cdcDetalle.GetTable();

            // Built last, once sSucursal holds its number.
            frmProductos = new frmConsultaProducto(pscConnection.ConnectionString, sSucursal.NumSucursal, tfTipo, sUsuario);
        }
        
        /// <summary>
        /// Constructor de la forma (utilizando el pool de conexiones y retorna 'DialogResult.OK' cuando termina exitosamente).
        /// </summary>
        /// <param name="psConnectionString">Cadena de conexión que se utilizará.</param>
        /// <param name="psSucursal">Número de sucursal.</param>
        /// <param name="ptfTipo">Tipo de facturación.</param>
        /// <param name="psUsuario">Nombre de Usuario.</param>
        /// <param name="bDialog">Verdadero si la fromulario es abierto para mostrarlo como formula moda.</param>
        public frmFacturacion(string psConnectionString, string psSucursal, TipoFacturacion ptfTipo, string psUsuario, bool bDialog, UsersLogin pUserActual)
        {
            // Pool-based setup identical to the first constructor, plus the bDialog flag stored at
            // the end.
            InitializeComponent();
            UserActual = pUserActual;
            this.Text = this.Text + " " + ptfTipo.ToString();
            
            cpPool = ConnectionPool.InstanceOf(psConnectionString);
            pscConnection = cpPool.Open();
            usandoPool = true;
            // Recuperando los datos de la sucursal.
            sSucursal = new Sucursal(pscConnection);
            sSucursal.RecuperarRegistro(psSucursal);
            // Recuperando los impuestos desde la base de datos.
            Utilitarios utilitarios = new Utilitarios(pscConnection);
            utilitarios.RecuperarRegistro();

            cCliente = new Cliente(pscConnection);
            ccCuentaCredito = new ClienteCredito(pscConnection);
            cdcDetalle = new CotizacionDetalleCollection(pscConnection);
            mcCambio = new MonedaCambio(pscConnection, sSucursal);

            dISV = utilitarios.ImpuestoSobreVentas;
            dISC = utilitarios.ImpuestoSobreComisiones;
            dCTC = utilitarios.ComisionTarjetasCredito;

            tfTipo = ptfTipo;
            sNumeroCotizacion = "";
            sUsuario = psUsuario;

            // Estableciendo el título de la ventana.
            if (tfTipo == TipoFacturacion.Detallista)
            {
                this.Text = "Venta Detallista" + " - " + this.Text;
            }
            else if (tfTipo == TipoFacturacion.Flota)
            {
                this.Text = "Venta Flota" + " - " + this.Text;
            }
            else
            {
                this.Text = "Venta Mayorista" + " - " + this.Text;
            }
            
            // Estableciendo el comboBox del objeto FormaPago (de tipo UltraCombo) para la forma de pago
            cbxFormaPago.DataSource = new DataSet("FormaPago");
            DataTable dtTemporal = ((DataSet)cbxFormaPago.DataSource).Tables.Add("Formas");
            dtTemporal.Columns.Add("Forma", System.Type.GetType("System.String"));
            dtTemporal.Rows.Add(new object[] { "Efectivo" });
            dtTemporal.Rows.Add(new object[] { "Cheque" });
            dtTemporal.Rows.Add(new object[] { "Tarj. Crédito" });
            cbxFormaPago.DataMember = "Formas";
            cbxFormaPago.Value = "Efectivo";
            cbxFormaPago.Text = "Efectivo";

            // Estableciendo el comboBox del objeto Vendedores (de tipo UltraCombo) para la forma de pago
            cbxCodigoVendedor.DataSource = new DataSet("DatosVendedores");
            dtTemporal = ((DataSet)cbxCodigoVendedor.DataSource).Tables.Add("Vendedores");
            dtTemporal.Columns.Add("Código", System.Type.GetType("System.String"));
            dtTemporal.Columns.Add("Nombre", System.Type.GetType("System.String"));
            cbxCodigoVendedor.DataMember = "Vendedores";

            // Estableciendo el comboBox del objeto Mecanico (de tipo UltraCombo) para la forma de pago
            cbxCodigoMecanico.DataSource = new DataSet("DatosMecanicos");
            dtTemporal = ((DataSet)cbxCodigoMecanico.DataSource).Tables.Add("Mecanicos");
            dtTemporal.Columns.Add("Código", System.Type.GetType("System.String"));
            dtTemporal.Columns.Add("Nombre", System.Type.GetType("System.String"));
            cbxCodigoMecanico.DataMember = "Mecanicos";

            // Estableciendo el comboBox del objeto Cliente (de tipo UltraCombo) para la forma de pago
            cbxCodigoCliente.DataSource = new DataSet("DatosClientes");
            dtTemporal = ((DataSet)cbxCodigoCliente.DataSource).Tables.Add("Clientes");
            dtTemporal.Columns.Add("Código", System.Type.GetType("System.String"));
            dtTemporal.Columns.Add("Nombre", System.Type.GetType("System.String"));
            cbxCodigoCliente.DataMember = "Clientes";

            // Estableciendo el comboBox del objeto TipoFactura (de tipo UltraCombo) para la forma de pago
            cbxTipoFactura.DataSource = new DataSet("TipoFactura");
            dtTemporal = ((DataSet)cbxTipoFactura.DataSource).Tables.Add("Tipos");
            dtTemporal.Columns.Add("Tipo", System.Type.GetType("System.String"));
            dtTemporal.Rows.Add(new object[] { "Contado" });
            dtTemporal.Rows.Add(new object[] { "Crédito" });
            cbxTipoFactura.DataMember = "Tipos";
            cbxTipoFactura.Value = "Contado";

            // Estableciendo el grid de detalle de cotización con el detalle respectivo.
            grdDetalle.DataSource = cdcDetalle.GetTable();

            frmProductos = new frmConsultaProducto(pscConnection.ConnectionString, sSucursal.NumSucursal, tfTipo, sUsuario);

            // Stored last. Only cmdCotizar_Click reads it, to close with DialogResult.OK after a
            // quote in Detallista mode too.
            this.bDialog = bDialog;
        }

        /// <summary>
        /// Constructor de la forma (utilizando una conexión existente de tipo PgSqlConnection, retorna 'DialogResult.OK' cuando termina exitosamente).
        /// </summary>
        /// <param name="pConnection">Conexión que se utilizará.</param>
        /// <param name="psSucursal">Número de sucursal.</param>
        /// <param name="ptfTipo">Tipo de facturación.</param>
        /// <param name="psUsuario">Nombre de Usuario.</param>
        /// <param name="bDialog">Verdadero si la fromulario es abierto para mostrarlo como formula moda.</param>        
        public frmFacturacion(Devart.Data.PostgreSql.PgSqlConnection pConnection, string psSucursal, TipoFacturacion ptfTipo, string psUsuario, bool bDialog, UsersLogin pUserActual)
        {
            // Caller-supplied connection variant that also records bDialog.
            InitializeComponent();
            UserActual = pUserActual;
            this.Text = this.Text + " " + ptfTipo.ToString();

            pscConnection = pConnection;
            usandoPool = false;
            // Recuperando los datos de la sucursal.
            sSucursal = new Sucursal(pscConnection);
            sSucursal.RecuperarRegistro(psSucursal);
            // Recuperando los impuestos desde la base de datos.
            Utilitarios utilitarios = new Utilitarios(pscConnection);
            utilitarios.RecuperarRegistro();

            cCliente = new Cliente(pscConnection);
            ccCuentaCredito = new ClienteCredito(pscConnection);
            cdcDetalle = new CotizacionDetalleCollection(pscConnection);
            mcCambio = new MonedaCambio(pscConnection, sSucursal);

            dISV = utilitarios.ImpuestoSobreVentas;
            dISC = utilitarios.ImpuestoSobreComisiones;
            dCTC = utilitarios.ComisionTarjetasCredito;

            tfTipo = ptfTipo;
            sNumeroCotizacion = "";
            sUsuario = psUsuario;
            
            // Estableciendo el título de la ventana.
            if (tfTipo == TipoFacturacion.Detallista)
            {
                this.Text = "Venta Detallista" + " - " + this.Text;
            }
            else if (tfTipo == TipoFacturacion.Flota)
            {
                this.Text = "Venta Flota" + " - " + this.Text;
            }
            else
            {
                this.Text = "Venta Mayorista" + " - " + this.Text;
            }
            
            // Estableciendo el comboBox del objeto FormaPago (de tipo UltraCombo) para la forma de pago
            cbxFormaPago.DataSource = new DataSet("FormaPago");
            DataTable dtTemporal = ((DataSet)cbxFormaPago.DataSource).Tables.Add("Formas");
            dtTemporal.Columns.Add("Forma", System.Type.GetType("System.String"));
            dtTemporal.Rows.Add(new object[] { "Efectivo" });
            dtTemporal.Rows.Add(new object[] { "Cheque" });
            dtTemporal.Rows.Add(new object[] { "Tarj. Crédito" });
            cbxFormaPago.DataMember = "Formas";
            cbxFormaPago.Value = "Efectivo";
            cbxFormaPago.Text = "Efectivo";

            // Estableciendo el comboBox del objeto Vendedores (de tipo UltraCombo) para la forma de pago
            cbxCodigoVendedor.DataSource = new DataSet("DatosVendedores");
            dtTemporal = ((DataSet)cbxCodigoVendedor.DataSource).Tables.Add("Vendedores");
            dtTemporal.Columns.Add("Código", System.Type.GetType("System.String"));
            dtTemporal.Columns.Add("Nombre", System.Type.GetType("System.String"));
            cbxCodigoVendedor.DataMember = "Vendedores";

            // Estableciendo el comboBox del objeto Mecanico (de tipo UltraCombo) para la forma de pago
            cbxCodigoMecanico.DataSource = new DataSet("DatosMecanicos");
            dtTemporal = ((DataSet)cbxCodigoMecanico.DataSource).Tables.Add("Mecanicos");
            dtTemporal.Columns.Add("Código", System.Type.GetType("System.String"));
            dtTemporal.Columns.Add("Nombre", System.Type.GetType("System.String"));
            cbxCodigoMecanico.DataMember = "Mecanicos";

            // Estableciendo el comboBox del objeto Cliente (de tipo UltraCombo) para la forma de pago
            cbxCodigoCliente.DataSource = new DataSet("DatosClientes");
            dtTemporal = ((DataSet)cbxCodigoCliente.DataSource).Tables.Add("Clientes");
            dtTemporal.Columns.Add("Código", System.Type.GetType("System.String"));
            dtTemporal.Columns.Add("Nombre", System.Type.GetType("System.String"));
            cbxCodigoCliente.DataMember = "Clientes";

            // Estableciendo el comboBox del objeto TipoFactura (de tipo UltraCombo) para la forma de pago
            cbxTipoFactura.DataSource = new DataSet("TipoFactura");
            dtTemporal = ((DataSet)cbxTipoFactura.DataSource).Tables.Add("Tipos");
            dtTemporal.Columns.Add("Tipo", System.Type.GetType("System.String"));
            dtTemporal.Rows.Add(new object[] { "Contado" });
            dtTemporal.Rows.Add(new object[] { "Crédito" });
            cbxTipoFactura.DataMember = "Tipos";
            cbxTipoFactura.Value = "Contado";

            // Estableciendo el grid de detalle de cotización con el detalle respectivo.
            grdDetalle.DataSource = cdcDetalle.GetTable();

            frmProductos = new frmConsultaProducto(pscConnection.ConnectionString, sSucursal.NumSucursal, tfTipo, sUsuario);

            // Same role as in the pool constructor with bDialog.
            this.bDialog = bDialog;
        }

        /// <summary>
        /// Libera los recursos en uso.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
            // Only a pooled connection is closed here; a connection supplied to the constructor is
            // left to its owner. The field is cleared, so the Connection property then returns
            // null.
            if (usandoPool)
            {
                cpPool.Close(pscConnection);
                pscConnection = null;
            }
            // Designer components are released only on explicit disposal, not on the finalizer
            // path.
            if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmFacturacion));
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtFechaEmision = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cbxFormaPago = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
            this.txtAyuda = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.txtDiasCredito = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.txtCarnetExoneracion = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.txtNumeroOrdenCompra = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.txtNumeroOrdenTrabajo = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.txtNumeroFactura = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.txtObservaciones = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtImpuesto = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtTotal = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtDescuento = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtSubTotal = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.cbxCodigoMecanico = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cbxCodigoVendedor = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.chkManual = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.cbxTipoFactura = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.chkExentoImpuesto = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grdDetalle = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtCelular = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
            this.txtApellidoCliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtNombreCliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtFax = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.txtTelefono2 = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.txtTelefono1 = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.txtCorreoElectronico = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.cbxCodigoCliente = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.txtAtencion = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ilImagenes = new System.Windows.Forms.ImageList(this.components);
            this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
            this.cmdRecuperarCotizacion = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
            this.cmdFacturar = new Infragistics.Win.Misc.UltraButton();
            this.cmdCotizar = new Infragistics.Win.Misc.UltraButton();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaEmision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFormaPago)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAyuda)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtObservaciones)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuesto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescuento)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCodigoMecanico)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCodigoVendedor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxTipoFactura)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalle)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtApellidoCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCorreoElectronico)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCodigoCliente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAtencion)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtFechaEmision);
            this.groupBox2.Controls.Add(this.cbxFormaPago);
            this.groupBox2.Controls.Add(this.ultraLabel20);
            this.groupBox2.Controls.Add(this.txtAyuda);
            this.groupBox2.Controls.Add(this.pictureBox1);
            this.groupBox2.Controls.Add(this.txtDiasCredito);
            this.groupBox2.Controls.Add(this.txtCarnetExoneracion);
            this.groupBox2.Controls.Add(this.txtNumeroOrdenCompra);
            this.groupBox2.Controls.Add(this.txtNumeroOrdenTrabajo);
            this.groupBox2.Controls.Add(this.txtNumeroFactura);
            this.groupBox2.Controls.Add(this.ultraLabel7);
            this.groupBox2.Controls.Add(this.txtObservaciones);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.cbxCodigoMecanico);
            this.groupBox2.Controls.Add(this.cbxCodigoVendedor);
            this.groupBox2.Controls.Add(this.chkManual);
            this.groupBox2.Controls.Add(this.ultraLabel3);
            this.groupBox2.Controls.Add(this.cbxTipoFactura);
            this.groupBox2.Controls.Add(this.ultraLabel16);
            this.groupBox2.Controls.Add(this.ultraLabel17);
            this.groupBox2.Controls.Add(this.ultraLabel11);
            this.groupBox2.Controls.Add(this.chkExentoImpuesto);
            this.groupBox2.Controls.Add(this.grdDetalle);
            this.groupBox2.Controls.Add(this.ultraLabel10);
            this.groupBox2.Controls.Add(this.ultraLabel9);
            this.groupBox2.Font = new System.Drawing.Font("SansSerif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.groupBox2.ForeColor = System.Drawing.Color.Black;
            this.groupBox2.Location = new System.Drawing.Point(4, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(776, 432);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Datos de la Cotización / Factura";
            // 
            // txtFechaEmision
            // 
            appearance1.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtFechaEmision.Appearance = appearance1;
            this.txtFechaEmision.AutoSize = false;
            this.txtFechaEmision.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtFechaEmision.Enabled = false;
            this.txtFechaEmision.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtFechaEmision.FormatString = "dd/MM/yyyy";
            this.txtFechaEmision.Location = new System.Drawing.Point(280, 80);
            this.txtFechaEmision.MaskInput = "dd/mm/yyyy";
            this.txtFechaEmision.Name = "txtFechaEmision";
            this.txtFechaEmision.Size = new System.Drawing.Size(84, 20);
            this.txtFechaEmision.TabIndex = 4;
            this.txtFechaEmision.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFechaEmision_KeyDown);
            this.txtFechaEmision.Enter += new System.EventHandler(this.txtFechaEmision_Enter);
            // 
            // cbxFormaPago
            // 
            appearance2.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            appearance2.FontData.Name = "SansSerif";
            this.cbxFormaPago.Appearance = appearance2;
            this.cbxFormaPago.AutoSize = false;
            this.cbxFormaPago.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbxFormaPago.DisplayMember = "";
            this.cbxFormaPago.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.cbxFormaPago.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cbxFormaPago.Location = new System.Drawing.Point(12, 36);
            this.cbxFormaPago.Name = "cbxFormaPago";
            this.cbxFormaPago.Size = new System.Drawing.Size(88, 20);
            this.cbxFormaPago.TabIndex = 0;
            this.cbxFormaPago.ValueMember = "";
            this.cbxFormaPago.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxFormaPago_KeyDown);
            this.cbxFormaPago.Leave += new System.EventHandler(this.cbxFormaPago_Leave);
            // 
            // ultraLabel20
            // 
            this.ultraLabel20.AutoSize = true;
            this.ultraLabel20.Font = new System.Drawing.Font("SansSerif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.ultraLabel20.Location = new System.Drawing.Point(12, 20);
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Size = new System.Drawing.Size(73, 15);
            this.ultraLabel20.TabIndex = 53;
            this.ultraLabel20.Text = "Forma Pago:";
            // 
            // txtAyuda
            // 
            appearance47.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            appearance47.FontData.Name = "SansSerif";
            appearance47.ForeColor = System.Drawing.SystemColors.HotTrack;
            appearance47.ForeColorDisabled = System.Drawing.Color.DarkBlue;
            this.txtAyuda.Appearance = appearance47;
            this.txtAyuda.Enabled = false;
            this.txtAyuda.Location = new System.Drawing.Point(104, 16);
            this.txtAyuda.Multiline = true;
            this.txtAyuda.Name = "txtAyuda";
            this.txtAyuda.ReadOnly = true;
            this.txtAyuda.Size = new System.Drawing.Size(568, 60);
            this.txtAyuda.TabIndex = 52;
            this.txtAyuda.TabStop = false;
            this.txtAyuda.Text = "Teclas de Acceso Rápido:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(680, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(88, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 51;
            this.pictureBox1.TabStop = false;
            // 
            // txtDiasCredito
            // 
            this.txtDiasCredito.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtDiasCredito.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.txtDiasCredito.Enabled = false;
            this.txtDiasCredito.Location = new System.Drawing.Point(360, 312);
            this.txtDiasCredito.Name = "txtDiasCredito";
            this.txtDiasCredito.Size = new System.Drawing.Size(40, 20);
            this.txtDiasCredito.TabIndex = 10;
            this.txtDiasCredito.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDiasCredito_KeyDown);
            this.txtDiasCredito.Leave += new System.EventHandler(this.txtDiasCredito_Leave);
            // 
            // txtCarnetExoneracion
            // 
            this.txtCarnetExoneracion.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtCarnetExoneracion.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.PositiveInteger;
            this.txtCarnetExoneracion.Enabled = false;
            this.txtCarnetExoneracion.Location = new System.Drawing.Point(136, 312);
            this.txtCarnetExoneracion.Name = "txtCarnetExoneracion";
            this.txtCarnetExoneracion.Size = new System.Drawing.Size(96, 20);
            this.txtCarnetExoneracion.TabIndex = 9;
            this.txtCarnetExoneracion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCarnetExoneracion_KeyDown);
            this.txtCarnetExoneracion.TextChanged += new System.EventHandler(this.txtCarnetExoneracion_TextChanged);
            this.txtCarnetExoneracion.Leave += new System.EventHandler(this.txtCarnetExoneracion_Leave);
            // 
            // txtNumeroOrdenCompra
            // 
            this.txtNumeroOrdenCompra.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtNumeroOrdenCompra.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.PositiveInteger;
            this.txtNumeroOrdenCompra.Location = new System.Drawing.Point(476, 80);
            this.txtNumeroOrdenCompra.Name = "txtNumeroOrdenCompra";
            this.txtNumeroOrdenCompra.Size = new System.Drawing.Size(80, 20);
            this.txtNumeroOrdenCompra.TabIndex = 5;
            this.txtNumeroOrdenCompra.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroOrdenCompra_KeyDown);
            // 
            // txtNumeroOrdenTrabajo
            // 
            this.txtNumeroOrdenTrabajo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtNumeroOrdenTrabajo.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.PositiveInteger;
            this.txtNumeroOrdenTrabajo.Location = new System.Drawing.Point(668, 80);
            this.txtNumeroOrdenTrabajo.Name = "txtNumeroOrdenTrabajo";
            this.txtNumeroOrdenTrabajo.Size = new System.Drawing.Size(80, 20);
            this.txtNumeroOrdenTrabajo.TabIndex = 6;
            this.txtNumeroOrdenTrabajo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroOrdenTrabajo_KeyDown);
            // 
            // txtNumeroFactura
            // 
            this.txtNumeroFactura.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtNumeroFactura.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.PositiveInteger;
            this.txtNumeroFactura.Enabled = false;
            this.txtNumeroFactura.Location = new System.Drawing.Point(196, 80);
            this.txtNumeroFactura.Name = "txtNumeroFactura";
            this.txtNumeroFactura.Size = new System.Drawing.Size(80, 20);
            this.txtNumeroFactura.TabIndex = 3;
            this.txtNumeroFactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroFactura_KeyDown);
            this.txtNumeroFactura.Leave += new System.EventHandler(this.txtNumeroFactura_Leave);
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(16, 336);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(89, 15);
            this.ultraLabel7.TabIndex = 49;
            this.ultraLabel7.Text = "Observaciones:";
            // 
            // txtObservaciones
            // 
            this.txtObservaciones.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtObservaciones.Location = new System.Drawing.Point(136, 336);
            this.txtObservaciones.Multiline = true;
            this.txtObservaciones.Name = "txtObservaciones";
            this.txtObservaciones.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtObservaciones.Size = new System.Drawing.Size(632, 40);
            this.txtObservaciones.TabIndex = 13;
            this.txtObservaciones.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtObservaciones_KeyDown);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.txtImpuesto);
            this.groupBox4.Controls.Add(this.txtTotal);
            this.groupBox4.Controls.Add(this.txtDescuento);
            this.groupBox4.Controls.Add(this.txtSubTotal);
            this.groupBox4.Controls.Add(this.ultraLabel15);
            this.groupBox4.Controls.Add(this.ultraLabel14);
            this.groupBox4.Controls.Add(this.ultraLabel13);
            this.groupBox4.Controls.Add(this.ultraLabel12);
            this.groupBox4.Location = new System.Drawing.Point(8, 376);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(760, 48);
            this.groupBox4.TabIndex = 47;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Totales Factura";
            // 
            // txtImpuesto
            // 
            appearance48.FontData.Name = "Arial";
            appearance48.FontData.SizeInPoints = 9F;
            appearance48.ForeColor = System.Drawing.Color.Maroon;
            this.txtImpuesto.Appearance = appearance48;
            this.txtImpuesto.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtImpuesto.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtImpuesto.Location = new System.Drawing.Point(428, 17);
            this.txtImpuesto.Name = "txtImpuesto";
            this.txtImpuesto.ReadOnly = true;
            this.txtImpuesto.Size = new System.Drawing.Size(104, 22);
            this.txtImpuesto.TabIndex = 16;
            this.txtImpuesto.TabStop = false;
            // 
            // txtTotal
            // 
            appearance49.FontData.Name = "Arial";
            appearance49.FontData.SizeInPoints = 10F;
            appearance49.ForeColor = System.Drawing.Color.Maroon;
            this.txtTotal.Appearance = appearance49;
            this.txtTotal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtTotal.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtTotal.FormatString = "";
            this.txtTotal.Location = new System.Drawing.Point(604, 16);
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.ReadOnly = true;
            this.txtTotal.Size = new System.Drawing.Size(136, 24);
            this.txtTotal.TabIndex = 17;
            this.txtTotal.TabStop = false;
            // 
            // txtDescuento
            // 
            appearance50.FontData.Name = "Arial";
            appearance50.FontData.SizeInPoints = 9F;
            appearance50.ForeColor = System.Drawing.Color.Maroon;
            this.txtDescuento.Appearance = appearance50;
            this.txtDescuento.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtDescuento.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtDescuento.Location = new System.Drawing.Point(268, 17);
            this.txtDescuento.Name = "txtDescuento";
            this.txtDescuento.ReadOnly = true;
            this.txtDescuento.Size = new System.Drawing.Size(104, 22);
            this.txtDescuento.TabIndex = 15;
            this.txtDescuento.TabStop = false;
            this.txtDescuento.ValueChanged += new System.EventHandler(this.txtDescuento_ValueChanged);
            // 
            // txtSubTotal
            // 
            appearance51.FontData.Name = "Arial";
            appearance51.FontData.SizeInPoints = 9F;
            appearance51.ForeColor = System.Drawing.Color.Maroon;
            this.txtSubTotal.Appearance = appearance51;
            this.txtSubTotal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtSubTotal.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtSubTotal.Location = new System.Drawing.Point(84, 17);
            this.txtSubTotal.Name = "txtSubTotal";
            this.txtSubTotal.ReadOnly = true;
            this.txtSubTotal.Size = new System.Drawing.Size(104, 22);
            this.txtSubTotal.TabIndex = 14;
            this.txtSubTotal.TabStop = false;
            this.txtSubTotal.ValueChanged += new System.EventHandler(this.txtSubTotal_ValueChanged);
            // 
            // ultraLabel15
            // 
            appearance52.FontData.SizeInPoints = 10F;
            this.ultraLabel15.Appearance = appearance52;
            this.ultraLabel15.AutoSize = true;
            this.ultraLabel15.Location = new System.Drawing.Point(556, 19);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(42, 18);
            this.ultraLabel15.TabIndex = 39;
            this.ultraLabel15.Text = "Total:";
            // 
            // ultraLabel14
            // 
            appearance53.FontData.SizeInPoints = 9F;
            this.ultraLabel14.Appearance = appearance53;
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(388, 20);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(39, 16);
            this.ultraLabel14.TabIndex = 37;
            this.ultraLabel14.Text = "I.S.V.:";
            // 
            // ultraLabel13
            // 
            appearance55.FontData.SizeInPoints = 9F;
            this.ultraLabel13.Appearance = appearance55;
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.Location = new System.Drawing.Point(196, 20);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(72, 16);
            this.ultraLabel13.TabIndex = 35;
            this.ultraLabel13.Text = "Descuento:";
            // 
            // ultraLabel12
            // 
            appearance56.FontData.SizeInPoints = 9F;
            this.ultraLabel12.Appearance = appearance56;
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.Location = new System.Drawing.Point(12, 20);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(66, 16);
            this.ultraLabel12.TabIndex = 33;
            this.ultraLabel12.Text = "Sub-Total:";
            // 
            // cbxCodigoMecanico
            // 
            this.cbxCodigoMecanico.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbxCodigoMecanico.DisplayMember = "";
            this.cbxCodigoMecanico.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.cbxCodigoMecanico.Location = new System.Drawing.Point(696, 311);
            this.cbxCodigoMecanico.Name = "cbxCodigoMecanico";
            this.cbxCodigoMecanico.Size = new System.Drawing.Size(72, 22);
            this.cbxCodigoMecanico.TabIndex = 12;
            this.cbxCodigoMecanico.ValueMember = "";
            this.cbxCodigoMecanico.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCodigoMecanico_KeyDown);
            this.cbxCodigoMecanico.Leave += new System.EventHandler(this.cbxCodigoMecanico_Leave);
            // 
            // cbxCodigoVendedor
            // 
            this.cbxCodigoVendedor.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbxCodigoVendedor.DisplayMember = "";
            this.cbxCodigoVendedor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.cbxCodigoVendedor.Location = new System.Drawing.Point(512, 311);
            this.cbxCodigoVendedor.Name = "cbxCodigoVendedor";
            this.cbxCodigoVendedor.Size = new System.Drawing.Size(72, 22);
            this.cbxCodigoVendedor.TabIndex = 11;
            this.cbxCodigoVendedor.ValueMember = "";
            this.cbxCodigoVendedor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCodigoVendedor_KeyDown);
            this.cbxCodigoVendedor.Leave += new System.EventHandler(this.cbxCodigoVendedor_Leave);
            // 
            // chkManual
            // 
            this.chkManual.Location = new System.Drawing.Point(108, 80);
            this.chkManual.Name = "chkManual";
            this.chkManual.Size = new System.Drawing.Size(88, 20);
            this.chkManual.TabIndex = 2;
            this.chkManual.Text = "No. Manual:";
            this.chkManual.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkManual_KeyDown);
            this.chkManual.CheckedChanged += new System.EventHandler(this.chkManual_CheckedChanged);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(16, 64);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(32, 15);
            this.ultraLabel3.TabIndex = 42;
            this.ultraLabel3.Text = "Tipo:";
            // 
            // cbxTipoFactura
            // 
            this.cbxTipoFactura.AutoSize = false;
            this.cbxTipoFactura.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbxTipoFactura.DisplayMember = "";
            this.cbxTipoFactura.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.cbxTipoFactura.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cbxTipoFactura.Location = new System.Drawing.Point(12, 80);
            this.cbxTipoFactura.Name = "cbxTipoFactura";
            this.cbxTipoFactura.Size = new System.Drawing.Size(88, 20);
            this.cbxTipoFactura.TabIndex = 1;
            this.cbxTipoFactura.ValueMember = "";
            this.cbxTipoFactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxTipoFactura_KeyDown);
            this.cbxTipoFactura.Leave += new System.EventHandler(this.cbxTipoFactura_Leave);
            this.cbxTipoFactura.TextChanged += new System.EventHandler(this.cbxTipoFactura_TextChanged);
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(608, 315);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(88, 15);
            this.ultraLabel16.TabIndex = 35;
            this.ultraLabel16.Text = "Cód. Mecánico:";
            // 
            // ultraLabel17
            // 
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(424, 315);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(89, 15);
            this.ultraLabel17.TabIndex = 33;
            this.ultraLabel17.Text = "Cód. Vendedor:";
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(256, 315);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(97, 15);
            this.ultraLabel11.TabIndex = 23;
            this.ultraLabel11.Text = "Días Plazo Créd.:";
            // 
            // chkExentoImpuesto
            // 
            this.chkExentoImpuesto.Location = new System.Drawing.Point(16, 312);
            this.chkExentoImpuesto.Name = "chkExentoImpuesto";
            this.chkExentoImpuesto.TabIndex = 8;
            this.chkExentoImpuesto.Text = "Exento Impuesto:";
            this.chkExentoImpuesto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkExentoImpuesto_KeyDown);
            this.chkExentoImpuesto.CheckedChanged += new System.EventHandler(this.chkExentoImpuesto_CheckedChanged);
            // 
            // grdDetalle
            // 
            this.grdDetalle.DisplayLayout.AddNewBox.Prompt = "Add ...";
            this.grdDetalle.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.grdDetalle.DisplayLayout.Override.NullText = "";
            this.grdDetalle.Location = new System.Drawing.Point(8, 104);
            this.grdDetalle.Name = "grdDetalle";
            this.grdDetalle.Size = new System.Drawing.Size(760, 200);
            this.grdDetalle.TabIndex = 7;
            this.grdDetalle.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnRowChangeOrLostFocus;
            this.grdDetalle.AfterRowsDeleted += new System.EventHandler(this.grdDetalle_AfterRowsDeleted);
            this.grdDetalle.Leave += new System.EventHandler(this.grdDetalle_Leave);
            this.grdDetalle.AfterRowInsert += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.grdDetalle_AfterRowInsert);
            this.grdDetalle.BeforeCellActivate += new Infragistics.Win.UltraWinGrid.CancelableCellEventHandler(this.grdDetalle_BeforeCellActivate);
            this.grdDetalle.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.grdDetalle_BeforeRowsDeleted);
            this.grdDetalle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdDetalle_KeyDown);
            this.grdDetalle.BeforeRowCancelUpdate += new Infragistics.Win.UltraWinGrid.CancelableRowEventHandler(this.grdDetalle_BeforeRowCancelUpdate);
            this.grdDetalle.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdDetalle_AfterCellUpdate);
            this.grdDetalle.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdDetalle_InitializeLayout);
            this.grdDetalle.BeforeCellDeactivate += new System.ComponentModel.CancelEventHandler(this.grdDetalle_BeforeCellDeactivate);
            this.grdDetalle.AfterRowCancelUpdate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.grdDetalle_AfterRowCancelUpdate);
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(564, 84);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(107, 15);
            this.ultraLabel10.TabIndex = 15;
            this.ultraLabel10.Text = "No. Orden Trabajo:";
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(368, 84);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(109, 15);
            this.ultraLabel9.TabIndex = 13;
            this.ultraLabel9.Text = "No. Orden Compra:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtCelular);
            this.groupBox1.Controls.Add(this.ultraLabel19);
            this.groupBox1.Controls.Add(this.txtApellidoCliente);
            this.groupBox1.Controls.Add(this.txtNombreCliente);
            this.groupBox1.Controls.Add(this.txtFax);
            this.groupBox1.Controls.Add(this.txtTelefono2);
            this.groupBox1.Controls.Add(this.txtTelefono1);
            this.groupBox1.Controls.Add(this.ultraLabel18);
            this.groupBox1.Controls.Add(this.ultraLabel8);
            this.groupBox1.Controls.Add(this.txtCorreoElectronico);
            this.groupBox1.Controls.Add(this.ultraLabel6);
            this.groupBox1.Controls.Add(this.cbxCodigoCliente);
            this.groupBox1.Controls.Add(this.ultraLabel5);
            this.groupBox1.Controls.Add(this.txtAtencion);
            this.groupBox1.Controls.Add(this.ultraLabel4);
            this.groupBox1.Controls.Add(this.ultraLabel2);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Font = new System.Drawing.Font("SansSerif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(4, 432);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(776, 80);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Datos del Cliente";
            // 
            // txtCelular
            // 
            this.txtCelular.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtCelular.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.txtCelular.InputMask = "(504) 999-9999";
            this.txtCelular.Location = new System.Drawing.Point(448, 49);
            this.txtCelular.Name = "txtCelular";
            this.txtCelular.Size = new System.Drawing.Size(88, 20);
            this.txtCelular.TabIndex = 25;
            this.txtCelular.Text = "(504) -";
            this.txtCelular.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCelular_KeyDown);
            // 
            // ultraLabel19
            // 
            this.ultraLabel19.AutoSize = true;
            this.ultraLabel19.Location = new System.Drawing.Point(400, 52);
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Size = new System.Drawing.Size(46, 15);
            this.ultraLabel19.TabIndex = 25;
            this.ultraLabel19.Text = "Celular:";
            // 
            // txtApellidoCliente
            // 
            this.txtApellidoCliente.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtApellidoCliente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtApellidoCliente.Location = new System.Drawing.Point(432, 16);
            this.txtApellidoCliente.Name = "txtApellidoCliente";
            this.txtApellidoCliente.Size = new System.Drawing.Size(144, 22);
            this.txtApellidoCliente.TabIndex = 20;
            this.txtApellidoCliente.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtApellidoCliente_KeyDown);
            // 
            // txtNombreCliente
            // 
            this.txtNombreCliente.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtNombreCliente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtNombreCliente.Location = new System.Drawing.Point(184, 16);
            this.txtNombreCliente.Name = "txtNombreCliente";
            this.txtNombreCliente.Size = new System.Drawing.Size(192, 22);
            this.txtNombreCliente.TabIndex = 19;
            this.txtNombreCliente.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNombreCliente_KeyDown);
            this.txtNombreCliente.ValueChanged += new System.EventHandler(this.txtNombreCliente_ValueChanged);
            // 
            // txtFax
            // 
            this.txtFax.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtFax.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.txtFax.InputMask = "(504) 999-9999";
            this.txtFax.Location = new System.Drawing.Point(304, 49);
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(88, 20);
            this.txtFax.TabIndex = 24;
            this.txtFax.Text = "(504) -";
            this.txtFax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFax_KeyDown);
            // 
            // txtTelefono2
            // 
            this.txtTelefono2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtTelefono2.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.txtTelefono2.InputMask = "(504) 999-9999";
            this.txtTelefono2.Location = new System.Drawing.Point(168, 49);
            this.txtTelefono2.Name = "txtTelefono2";
            this.txtTelefono2.Size = new System.Drawing.Size(88, 20);
            this.txtTelefono2.TabIndex = 23;
            this.txtTelefono2.Text = "(504) -";
            this.txtTelefono2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTelefono2_KeyDown);
            // 
            // txtTelefono1
            // 
            this.txtTelefono1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtTelefono1.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.txtTelefono1.InputMask = "(504) 999-9999";
            this.txtTelefono1.Location = new System.Drawing.Point(72, 49);
            this.txtTelefono1.Name = "txtTelefono1";
            this.txtTelefono1.Size = new System.Drawing.Size(88, 20);
            this.txtTelefono1.TabIndex = 22;
            this.txtTelefono1.Text = "(504) -";
            this.txtTelefono1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTelefono1_KeyDown);
            // 
            // ultraLabel18
            // 
            this.ultraLabel18.AutoSize = true;
            this.ultraLabel18.Location = new System.Drawing.Point(384, 20);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(53, 15);
            this.ultraLabel18.TabIndex = 24;
            this.ultraLabel18.Text = "Apellido:";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(272, 52);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(27, 15);
            this.ultraLabel8.TabIndex = 13;
            this.ultraLabel8.Text = "Fax:";
            // 
            // txtCorreoElectronico
            // 
            this.txtCorreoElectronico.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtCorreoElectronico.Location = new System.Drawing.Point(600, 48);
            this.txtCorreoElectronico.Name = "txtCorreoElectronico";
            this.txtCorreoElectronico.Size = new System.Drawing.Size(168, 22);
            this.txtCorreoElectronico.TabIndex = 26;
            this.txtCorreoElectronico.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCorreoElectronico_KeyDown);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(552, 52);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(42, 15);
            this.ultraLabel6.TabIndex = 11;
            this.ultraLabel6.Text = "E-mail:";
            // 
            // cbxCodigoCliente
            // 
            this.cbxCodigoCliente.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbxCodigoCliente.DisplayMember = "";
            this.cbxCodigoCliente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.cbxCodigoCliente.Location = new System.Drawing.Point(56, 16);
            this.cbxCodigoCliente.Name = "cbxCodigoCliente";
            this.cbxCodigoCliente.Size = new System.Drawing.Size(72, 22);
            this.cbxCodigoCliente.TabIndex = 18;
            this.cbxCodigoCliente.ValueMember = "";
            this.cbxCodigoCliente.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCodigoCliente_KeyDown);
            this.cbxCodigoCliente.Leave += new System.EventHandler(this.cbxCodigoCliente_Leave);
            this.cbxCodigoCliente.TextChanged += new System.EventHandler(this.cbxCodigoCliente_TextChanged);
            this.cbxCodigoCliente.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.cbxCodigoCliente_InitializeLayout);
            this.cbxCodigoCliente.Enter += new System.EventHandler(this.cbxCodigoCliente_Enter);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(8, 52);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(61, 15);
            this.ultraLabel5.TabIndex = 8;
            this.ultraLabel5.Text = "Teléfonos:";
            // 
            // txtAtencion
            // 
            this.txtAtencion.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtAtencion.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtAtencion.Location = new System.Drawing.Point(640, 16);
            this.txtAtencion.Name = "txtAtencion";
            this.txtAtencion.Size = new System.Drawing.Size(128, 22);
            this.txtAtencion.TabIndex = 21;
            this.txtAtencion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAtencion_KeyDown);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(584, 20);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(56, 15);
            this.ultraLabel4.TabIndex = 6;
            this.ultraLabel4.Text = "Atención:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(136, 20);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(51, 15);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Nombre:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(8, 20);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(47, 15);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Código:";
            // 
            // ilImagenes
            // 
            this.ilImagenes.ImageSize = new System.Drawing.Size(16, 16);
            this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
            this.ilImagenes.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cmdCerrar
            // 
            appearance54.Image = 1;
            appearance54.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance54.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdCerrar.Appearance = appearance54;
            this.cmdCerrar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCerrar.Font = new System.Drawing.Font("SansSerif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.cmdCerrar.ImageList = this.ilImagenes;
            this.cmdCerrar.Location = new System.Drawing.Point(640, 520);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(128, 40);
            this.cmdCerrar.TabIndex = 31;
            this.cmdCerrar.Text = "Cerrar (F12)";
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // cmdRecuperarCotizacion
            // 
            this.cmdRecuperarCotizacion.AcceptsFocus = false;
            appearance57.Image = 5;
            appearance57.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance57.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdRecuperarCotizacion.Appearance = appearance57;
            this.cmdRecuperarCotizacion.Font = new System.Drawing.Font("SansSerif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.cmdRecuperarCotizacion.ImageList = this.ilImagenes;
            this.cmdRecuperarCotizacion.Location = new System.Drawing.Point(24, 520);
            this.cmdRecuperarCotizacion.Name = "cmdRecuperarCotizacion";
            this.cmdRecuperarCotizacion.Size = new System.Drawing.Size(168, 40);
            this.cmdRecuperarCotizacion.TabIndex = 27;
            this.cmdRecuperarCotizacion.TabStop = false;
            this.cmdRecuperarCotizacion.Text = "Recuperar Cotización... (F3)";
            this.cmdRecuperarCotizacion.Click += new System.EventHandler(this.cmdRecuperarCotizacion_Click);
            // 
            // cmdCancelar
            // 
            appearance58.Image = 2;
            appearance58.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance58.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdCancelar.Appearance = appearance58;
            this.cmdCancelar.Font = new System.Drawing.Font("SansSerif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.cmdCancelar.ImageList = this.ilImagenes;
            this.cmdCancelar.Location = new System.Drawing.Point(504, 520);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new System.Drawing.Size(128, 40);
            this.cmdCancelar.TabIndex = 30;
            this.cmdCancelar.Text = "Cancelar (F8)";
            this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
            // 
            // cmdFacturar
            // 
            appearance59.Image = 4;
            appearance59.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance59.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdFacturar.Appearance = appearance59;
            this.cmdFacturar.Font = new System.Drawing.Font("SansSerif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.cmdFacturar.ImageList = this.ilImagenes;
            this.cmdFacturar.Location = new System.Drawing.Point(368, 520);
            this.cmdFacturar.Name = "cmdFacturar";
            this.cmdFacturar.Size = new System.Drawing.Size(128, 40);
            this.cmdFacturar.TabIndex = 29;
            this.cmdFacturar.Text = "Facturar (F9)";
            this.cmdFacturar.Click += new System.EventHandler(this.cmdFacturar_Click);
            // 
            // cmdCotizar
            // 
            appearance60.Image = 4;
            appearance60.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance60.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdCotizar.Appearance = appearance60;
            this.cmdCotizar.Font = new System.Drawing.Font("SansSerif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.cmdCotizar.ImageList = this.ilImagenes;
            this.cmdCotizar.Location = new System.Drawing.Point(232, 520);
            this.cmdCotizar.Name = "cmdCotizar";
            this.cmdCotizar.Size = new System.Drawing.Size(128, 40);
            this.cmdCotizar.TabIndex = 28;
            this.cmdCotizar.Text = "Cotizar (F5)";
            this.cmdCotizar.Click += new System.EventHandler(this.cmdCotizar_Click);
            // 
            // frmFacturacion
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(782, 566);
            this.Controls.Add(this.cmdCerrar);
            this.Controls.Add(this.cmdRecuperarCotizacion);
            this.Controls.Add(this.cmdCancelar);
            this.Controls.Add(this.cmdFacturar);
            this.Controls.Add(this.cmdCotizar);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmFacturacion";
            this.Text = "Cotización / Facturación";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmFacturacion_KeyDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmFacturacion_Closing);
            this.Load += new System.EventHandler(this.frmFacturacion_Load);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaEmision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFormaPago)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAyuda)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtObservaciones)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuesto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescuento)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCodigoMecanico)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCodigoVendedor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxTipoFactura)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalle)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtApellidoCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCorreoElectronico)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCodigoCliente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAtencion)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Returns the connection the form is using. After Dispose has returned a pooled connection
        /// this is null.
        /// </summary>
        public Devart.Data.PostgreSql.PgSqlConnection Connection
        {
            get { return pscConnection; }
        }


        /// <summary>
        /// Procedimiento que recupera la tabla de productos para autocompletar la columna de códigos del detalle.
        /// </summary>
        private void RecuperarListaProductos()
        {
            // Reads every product into a dtProductos table that is rebuilt on each call.
            PgSqlCommand cmdCommand = new PgSqlCommand("SELECT codigoproducto, descripcion FROM producto;", pscConnection);
            dtProductos = new DataTable("Productos");
            dtProductos.Columns.Add("Código", System.Type.GetType("System.String"));
            dtProductos.Columns.Add("Descripción", System.Type.GetType("System.String"));
            try
            {
                PgSqlDataReader pdrDataReader = cmdCommand.ExecuteReader();
                while (pdrDataReader.Read())
                {
                    DataRow drRow = dtProductos.NewRow();
                    // Codes are trimmed so trailing spaces from the database do not break
                    // comparisons with typed codes.
                    drRow["Código"] = pdrDataReader.GetString(0).Trim();
                    drRow["Descripción"] = pdrDataReader.GetString(1);
                    dtProductos.Rows.Add(drRow);
                }
            }
            catch (Exception ex)
            {
                // On a query error the user is told, and dtProductos keeps whatever rows were read
                // before the failure.
                MessageBox.Show("Error: No se pudo recuperar la lista de productos, " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Procedimiento que asigna los datos a un combobox del formulario.
        /// </summary>
        /// <param name="psTabla">Tabla a llenarse.</param>
        private void LlenarComboBox(string psTabla)
        {
            // Picks the query and the target table by name. 'Clientes' and 'ClientesCredito' both
            // fill the client combo's Clientes table, so switching the invoice type swaps that
            // list in place. The callers shown pass only the four names in the switch.
            string sSelect = "";
            DataTable dtTemporal = null;
            switch (psTabla)
            {
                case "Vendedores":
                    // Active sellers of this branch, ordered by code.
                    sSelect = "SELECT codigovendedor, nombre FROM vendedores WHERE activo = true " + 
                              " AND sucursal = :sucursal" +  
                              " ORDER BY codigovendedor";
                    dtTemporal = ((DataSet)cbxCodigoVendedor.DataSource).Tables["Vendedores"];
                    break;
                case "Mecanicos":
                    // Active mechanics of the branch's city, ordered by code.
                    sSelect = "SELECT codigomecanico, nombre FROM mecanicos WHERE activo = true " + 
                              "AND codigociudad = :codigociudad ORDER BY codigomecanico";
                    dtTemporal = ((DataSet)cbxCodigoMecanico.DataSource).Tables["Mecanicos"];
                    break;
                case "Clientes":
                    sSelect = "SELECT * FROM public.ft_get_nombres_clientes_activos();";
                    dtTemporal = ((DataSet)cbxCodigoCliente.DataSource).Tables["Clientes"];
                    break;
                case "ClientesCredito":
                    sSelect = "SELECT * FROM public.ft_get_clientescredito_by_codigociudad( :codigociudad )";
                    dtTemporal = ((DataSet)cbxCodigoCliente.DataSource).Tables["Clientes"];
                    break;
            }
            PgSqlCommand cmdCommand = new PgSqlCommand(sSelect, pscConnection);
            // Sellers are filtered by branch number; mechanics and credit accounts are filtered by
            // the branch's city code. The cash client function takes no parameter.
            if (psTabla == "Vendedores")
                cmdCommand.Parameters.AddWithValue("sucursal", sSucursal.NumSucursal);
            else if (psTabla == "Mecanicos" || psTabla == "ClientesCredito")
                cmdCommand.Parameters.AddWithValue("codigociudad", sSucursal.CCiudad.CodigoCiudad);
            // Existing rows are cleared first, so a refill replaces the list instead of appending
            // to it.
            dtTemporal.Clear();
            try
            {
                // The loop is the body of the using statement, and the reader is disposed when the
                // loop ends. Column 0 becomes the code and column 1 the name, whatever each query
                // calls them.
                using (PgSqlDataReader pdrDataReader = cmdCommand.ExecuteReader())
                while (pdrDataReader.Read())
                {
                    DataRow drRow;
                    drRow = dtTemporal.NewRow();
                    drRow["Código"] = pdrDataReader.GetString(0).Trim();
                    drRow["Nombre"] = pdrDataReader.GetString(1);
                    dtTemporal.Rows.Add(drRow);
                }
            }
            catch (Exception ex)
            {
                // Errors are only shown; callers carry on with an empty or partly filled table.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
 
        /// <summary>
        /// Evento que abre la conexión a la base de datos y llena los comboBoxes.
        /// </summary>
        private void frmFacturacion_Load(object sender, System.EventArgs e)
        {

            // A caller-supplied connection may arrive closed, so it is opened before the combo
            // queries run.
            if (this.pscConnection.State != ConnectionState.Open)
                this.pscConnection.Open();
            // Sellers, mechanics and cash clients are loaded each time the form opens. Credit
            // accounts load only when the invoice type switches to 'Crédito'.
            LlenarComboBox("Vendedores");
            LlenarComboBox("Mecanicos");
            LlenarComboBox("Clientes");

            // Estableciendo los habilitadores correspondientes.
            cmdCotizar.Enabled = false;
            // Quote and invoice stay disabled until a client name, at least one detail line and a
            // seller are present. Several Leave and ValueChanged handlers re-evaluate that rule.
            cmdFacturar.Enabled = false;
            cmdCancelar.Enabled = true;

            // Teclas de acceso rápido
            txtAyuda.Text += "\nF2 - Ingreso de código de producto, código de vendedor, código de mecánico y código de cliente." + 
                             "\nF3 - Recuperación de Cotizaciones." + 
                             "  F5 - Cotizar.  F9 - Facturar.  F8 - Cancelar.  F12 - Cerrar Ventana.";
        }

        /// <summary>
        /// Evento que cierra la conexión a la base de datos.
        /// </summary>
        private void frmFacturacion_Closing(object sender, CancelEventArgs e)
        {
            // Closes the connection whichever constructor supplied it. Dispose, when called, hands
            // a pooled one back to cpPool.
            this.pscConnection.Close();    
        }

        /// <summary>
        /// Evento que ejecuta las teclas de acceso rápido del formulario.
        /// </summary>
        private void frmFacturacion_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is on, so these shortcuts arrive here before the focused control handles
            // the key. F3 opens quote recovery at any time.
            if (e.KeyCode == Keys.F3)
            {
                cmdRecuperarCotizacion_Click(sender, e);
                return;
            }
            // F5, F9 and F8 act only while their buttons are enabled. Focusing the button first
            // takes focus off the field being edited, so that field's Leave checks run before the
            // action.
            if (e.KeyCode == Keys.F5)
            {
                if (cmdCotizar.Enabled)
                {
                    cmdCotizar.Focus();
                    cmdCotizar_Click(sender, e);
                    return;
                }
            }
            else if (e.KeyCode == Keys.F9)
            {
                if (cmdFacturar.Enabled)
                {
                    cmdFacturar.Focus();
                    cmdFacturar_Click(sender, e);
                    return;
                }
            }
            else if (e.KeyCode == Keys.F8)
            {
                if (cmdCancelar.Enabled)
                {
                    cmdCancelar.Focus();
                    cmdCancelar_Click(sender, e);
                    return;
                }
            }
            else if (e.KeyCode == Keys.F12)
            {
                // F12 goes through cmdCerrar_Click, so the exit confirmation still appears. Keys
                // not handled here, such as F2, go on to the focused control's own handler.
                cmdCerrar.Focus();
                cmdCerrar_Click(sender, e);
            }
        }

        /// <summary>
        /// Procedimiento que realiza la recuperación de la cotización y puede llevarla a facturación directamente.
        /// </summary>
        private void cmdRecuperarCotizacion_Click(object sender, System.EventArgs e)
        {
            //Mostrando la forma de búsqueda de cotizaciones
            frmBuscarDocumento fbdBuscar = new frmBuscarDocumento(pscConnection, sSucursal.NumSucursal, false);
            // Goes on only when the search dialog is accepted with a non-empty number; any other
            // outcome clears sNumeroCotizacion in the else branch.
            if (fbdBuscar.ShowDialog() == DialogResult.OK && fbdBuscar.NumeroSeleccionado != "")
            {
                // The number is stored before the load, so it stays set even if RecuperarRegistro
                // returns false.
                sNumeroCotizacion = fbdBuscar.NumeroSeleccionado;
                //Recuperando la cotización
                Cotizacion cCotizacion = new Cotizacion(ref pscConnection);
                //Verificando si se logró recuperar la cotización
                if (cCotizacion.RecuperarRegistro(fbdBuscar.NumeroSeleccionado, sSucursal.NumSucursal))
                {
                    //Recuperando el carnet de exoneración (si lo tiene) y seleccionando
                    //la manera de exonerar la cotización.
                    if (cCotizacion.CarnetExoneracionImpuesto != "")
                    {
                        // Checking the box enables the carnet field. Writing the carnet fires
                        // txtCarnetExoneracion_TextChanged, which recomputes with zero tax.
                        chkExentoImpuesto.Checked = true;
                        txtCarnetExoneracion.Text = cCotizacion.CarnetExoneracionImpuesto;
                    }
                    //Rellenando el resto de los datos de la cotización.
                    cbxCodigoVendedor.Text = cCotizacion.CodigoVendedor;
                    txtObservaciones.Text = cCotizacion.Observaciones;
                    //Datos del Cliente
                    txtNombreCliente.Text = cCotizacion.NombreCliente;
                    txtAtencion.Text = cCotizacion.Atencion;
                    txtTelefono1.Text = cCotizacion.Telefono1;
                    txtTelefono2.Text = cCotizacion.Telefono2;
                    txtFax.Text = cCotizacion.Fax;
                    txtCelular.Text = cCotizacion.Celular;
                    txtCorreoElectronico.Text = cCotizacion.CorreoElectronico;
                    //Recuperando el detalle
                    cdcDetalle = cCotizacion.Detalle;
                    // Validamos si no es nulo la variable del tipo validarfacturacion
                    if (vFacturacion == null) {
                        // The validator is built once with the current tPago and tFactura; Validar
                        // receives them again explicitly.
                        vFacturacion = new ValidarFacturacion(pscConnection, sUsuario, tfTipo, tPago, tFactura, UserActual);                        
                    }
                    vFacturacion.Validar(tfTipo, tPago, tFactura, cdcDetalle);

                    //Calculando los totales
                    txtSubTotal.Value = cdcDetalle.CalcularSubTotal();
                    txtDescuento.Value = cdcDetalle.CalcularDescuento();
                    //Rellenando el grid drDetalle con el detalle recuperado
                    grdDetalle.DataSource = cdcDetalle.GetTable();
                    grdDetalle.Focus();
                    // Si no hay registros, agregando un registro, del contrario entrando en modo de edición.
                    if (grdDetalle.Rows.Count == 0)
                    {
                        // AddNew fires grdDetalle_AfterRowInsert, which adds the matching detail
                        // entry and starts editing the code.
                        grdDetalle.DisplayLayout.Bands[0].AddNew();
                    }
                    else
                    {
                        // When lines exist, the cursor goes to the first line's code cell in edit
                        // mode.
                        grdDetalle.ActiveCell = grdDetalle.Rows[0].Cells["codigoproducto"];
                        grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
                    }
                }
            }
            else
            {
                sNumeroCotizacion = "";
            }
        }

        /// <summary>
        /// Evento que realiza el proceso de atualización de la próxima cotización.
        /// </summary>
        private void cmdCotizar_Click(object sender, System.EventArgs e)
        {
            // Verificar que la información de la factura esté correcta.
            if (cbxFormaPago.Text.Trim() != "")
            {
                // Verificar que haya registros en el detalle.
                if (grdDetalle.Rows.Count > 0)
                {
                    // Verificar que se haya ingresado un cliente.
                    if (txtNombreCliente.Text.Trim() != "")
                    {
                        // Cash sales need a client code and credit sales an account code. Here
                        // only emptiness is checked; existence is checked after the trailing row
                        // is cleaned up. Every failed check in this chain shows the same generic
                        // message.
                        if (cbxCodigoCliente.Text.Trim() != "")
                        {
                            // Se verifica que se haya ingresado un vendedor
                            if (cbxCodigoVendedor.Text.Trim() != "")
                            {
                                // The last grid row is often the blank one added by Enter. If its
                                // code or description is empty, or its quantity is not positive,
                                // it is dropped from both the detail and the bound table so
                                // indexes stay aligned. Example: with three rows and a blank
                                // third, index 2 is removed from both, leaving two.
                                if (grdDetalle.Rows[grdDetalle.Rows.Count - 1].Cells["codigoproducto"].Value.ToString().Trim() == "" ||
                                    grdDetalle.Rows[grdDetalle.Rows.Count - 1].Cells["descripcion"].Value.ToString().Trim() == "" ||
                                    (int)grdDetalle.Rows[grdDetalle.Rows.Count - 1].Cells["cantidad"].Value <= 0)
                                {
                                    cdcDetalle.RemoveDetalle(grdDetalle.Rows.Count - 1);
                                    ((DataTable)grdDetalle.DataSource).Rows.RemoveAt(grdDetalle.Rows.Count - 1);
                                    // If the dropped row was the only one, nothing is left to
                                    // save.
                                    if (grdDetalle.Rows.Count == 0)
                                    {
                                        MessageBox.Show("Error: Debe ingresar registros válidos en el detalle.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                }

                                //Recuperando el cliente o la cuenta de crédito.
                                PgSqlTransaction pstTransaction = null;
                                // Cash sales load cCliente and credit sales load ccCuentaCredito.
                                // The other object keeps its earlier contents, and both are passed
                                // to AgregarRegistro.
                                if (cbxTipoFactura.Value.ToString() == "Contado")
                                {
                                    if (!cCliente.RecuperarRegistro(cbxCodigoCliente.Text.Trim()))
                                    {
                                        MessageBox.Show("Error: El código de cliente no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        cbxCodigoCliente.Focus();
                                        return;
                                    }
                                }
                                else
                                    if (!ccCuentaCredito.RecuperarRegistro(cbxCodigoCliente.Text.Trim()))
                                    {
                                        MessageBox.Show("Error: La cuenta de crédito no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        cbxCodigoCliente.Focus();
                                        return;
                                    }
                                int iTipoFactura;
                                // Invoice type code: 'Contado' gives 1 and anything else gives 2.
                                if (cbxTipoFactura.Text == "Contado")
                                {
                                    iTipoFactura = 1;
                                }
                                else iTipoFactura = 2;
                                int iFormaPago;
                                // Pay method code: 'Efectivo' gives 1, 'Cheque' gives 2, and any
                                // other text, which in this list is 'Tarj. Crédito', gives 3.
                                if (cbxFormaPago.Text == "Efectivo")
                                {
                                    iFormaPago = 1;
                                }
                                else
                                    if (cbxFormaPago.Text == "Cheque")
                                    {
                                        iFormaPago = 2;
                                    }
                                    else
                                        iFormaPago = 3;
                                Cotizacion cCotizacion = new Cotizacion(ref pscConnection);
                                try
                                {
                                    // Marks the detail for insertion before it is attached to the
                                    // new quote.
                                    cdcDetalle.EstablecerInsert();
                                    if (chkManual.Checked) // Si se introdujeron datos de factura manual.
                                    {
                                        // Manual mode takes the typed emission date and a second
                                        // date eight days later; the quote number argument is left
                                        // empty.
                                        cCotizacion.AgregarRegistro(
                                            "",
                                            sSucursal.NumSucursal,
                                            cCliente,
                                            ccCuentaCredito,
                                            txtNombreCliente.Text.Trim() + " " + txtApellidoCliente.Text.Trim(),
                                            iTipoFactura,
                                            txtCarnetExoneracion.Text,
                                            (DateTime)txtFechaEmision.Value,
                                            ((DateTime)txtFechaEmision.Value).AddDays(8),
                                            txtSubTotal.Value,
                                            txtDescuento.Value,
                                            txtImpuesto.Value,
                                            txtTotal.Value,
                                            txtObservaciones.Text,
                                            txtAtencion.Text,
                                            cbxCodigoVendedor.Text,
                                            cdcDetalle,
                                            false,
                                            iFormaPago,
                                            txtTelefono1.Text,
                                            txtTelefono2.Text,
                                            txtFax.Text,
                                            txtCelular.Text,
                                            txtCorreoElectronico.Text,
                                            false
                                            );
                                    }
                                    else
                                    {
                                        // Otherwise both dates come from FacturacionDate, called
                                        // once for each, with the second moved eight days ahead.
                                        cCotizacion.AgregarRegistro(
                                            "",
                                            sSucursal.NumSucursal,
                                            cCliente,
                                            ccCuentaCredito,
                                            txtNombreCliente.Text.Trim() + " " + txtApellidoCliente.Text.Trim(),
                                            iTipoFactura,
                                            txtCarnetExoneracion.Text,
                                            FacturacionDate(ref pscConnection, sSucursal.NumSucursal),
                                            FacturacionDate(ref pscConnection, sSucursal.NumSucursal).AddDays(8),
                                            txtSubTotal.Value,
                                            txtDescuento.Value,
                                            txtImpuesto.Value,
                                            txtTotal.Value,
                                            txtObservaciones.Text,
                                            txtAtencion.Text,
                                            cbxCodigoVendedor.Text,
                                            cdcDetalle,
                                            false,
                                            iFormaPago,
                                            txtTelefono1.Text,
                                            txtTelefono2.Text,
                                            txtFax.Text,
                                            txtCelular.Text,
                                            txtCorreoElectronico.Text,
                                            false
                                            );                                        
                                    }
                                    cCotizacion.TipoFacturacion = tfTipo.ToString();
                                    // The transaction starts after the quote object has been built
                                    // and covers SalvarBaseDatos.
                                    pstTransaction = pscConnection.BeginTransaction();
                                    // Guardando la Cotización en Base de Datos
                                    if (cCotizacion.SalvarBaseDatos())
                                    {
                                        // The database commit comes first, then the quote and its
                                        // detail are committed in memory with their own Commit
                                        // calls.
                                        pstTransaction.Commit();
                                        // Se guarda el No. de Cotización para impresión
                                        sCotizacion = cCotizacion.NumeroCotizacion;
                                        // These commits happen before the form is cleared. The
                                        // local cCotizacion survives the reset, so its number can
                                        // still be shown and printed.
                                        cCotizacion.Commit();
                                        cCotizacion.Detalle.Commit();
                                        // Limpiar el formulario
                                        cmdCancelar_Click(sender, e);
                                        // Imprimiendo la cotización
                                        if (MessageBox.Show("Se ha creado la Cotización No. " + cCotizacion.NumeroCotizacion + ".\n\n¿Desea imprimirla ahora?", "Cotización", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                        {
                                            // The quote report is run and printed without a
                                            // preview, on the printer named by the laser_printer1
                                            // setting.
                                            Galnelin.Reportes.rptCotizacion rCotizacion = new Galnelin.Reportes.rptCotizacion(pscConnection, cCotizacion.NumeroCotizacion, sSucursal.NumSucursal);
                                            rCotizacion.Document.Printer.PrinterName = ConfigurationSettings.AppSettings["laser_printer1"];
                                            rCotizacion.Run();
                                            rCotizacion.Document.Print(false, false);
                                        }
                                        // Outside Detallista mode, or when the form was opened as
                                        // a dialog, it closes with OK after a saved quote. A
                                        // Detallista form opened without bDialog stays open,
                                        // already cleared, for the next sale.
                                        if (tfTipo != TipoFacturacion.Detallista || this.bDialog)
                                        {
                                            this.DialogResult = DialogResult.OK;
                                            this.Close();
                                        }
                                    }
                                    else
                                    {
                                        // Failure undoes the transaction and the in-memory quote
                                        // and detail changes.
                                        pstTransaction.Rollback();
                                        cCotizacion.Rollback();
                                        cCotizacion.Detalle.Rollback();
                                        MessageBox.Show("No se pudo salvar el registro de la cotización en la base de datos.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An exception may come before BeginTransaction, so the
                                    // rollback is guarded.
                                    if (pstTransaction != null)
                                        pstTransaction.Rollback();
                                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            // No seleccionó un código de vendedor válido.
                            else
                            {
                                MessageBox.Show("Error: Falta ingresar algunos datos importantes para poder realizar la cotización.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Error: Falta ingresar algunos datos importantes para poder realizar la cotización.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // No seleccionó un cliente válido.
                    else
                    {
                        MessageBox.Show("Error: Falta ingresar algunos datos importantes para poder realizar la cotización.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Mostrar un Messagebox
                    MessageBox.Show("Error: Falta ingresar algunos datos importantes para poder realizar la cotización.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Error: Falta ingresar algunos datos importantes para poder realizar la cotización.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Evento que realiza el procedimiento de la facturación.
        /// </summary>
        private void cmdFacturar_Click(object sender, System.EventArgs e)
        {
            // Asks for confirmation before any validation; answering No leaves the form untouched.
            if (AlertasSistema.Question("Esta seguro que desea FACTURAR los productos ingresados?") == DialogResult.Yes)
            {
                // Verificar que la información de la factura esté correcta.
                if (cbxFormaPago.Text.Trim() != "")
                {
                    // Verificar que haya registros en el detalle.
                    if (grdDetalle.Rows.Count > 0)
                    {
                        // Verificar que se haya ingresado un cliente.
                        if (txtNombreCliente.Text.Trim() != "")
                        {
                            // Same checks in the same order as cmdCotizar_Click, with invoice
                            // wording in the messages.
                            if (cbxCodigoCliente.Text.Trim() != "")
                            {
                                // Se verifica que se haya ingresado un vendedor
                                if (cbxCodigoVendedor.Text.Trim() != "")
                                {
                                    // Drops an incomplete trailing line from the detail and the
                                    // table together, as in cmdCotizar_Click.
                                    if (grdDetalle.Rows[grdDetalle.Rows.Count - 1].Cells["codigoproducto"].Value.ToString().Trim() == "" ||
                                        grdDetalle.Rows[grdDetalle.Rows.Count - 1].Cells["descripcion"].Value.ToString().Trim() == "" ||
                                        (int)grdDetalle.Rows[grdDetalle.Rows.Count - 1].Cells["cantidad"].Value <= 0)
                                    {
                                        cdcDetalle.RemoveDetalle(grdDetalle.Rows.Count - 1);
                                        ((DataTable)grdDetalle.DataSource).Rows.RemoveAt(grdDetalle.Rows.Count - 1);
                                        if (grdDetalle.Rows.Count == 0)
                                        {
                                            MessageBox.Show("Error: Debe ingresar registros válidos en el detalle.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return;
                                        }
                                    }
                                    //Recuperando el cliente o la cuenta de crédito.
                                    PgSqlTransaction pstTransaction = null;
                                    if (cbxTipoFactura.Value.ToString() == "Contado")
                                    {
                                        if (!cCliente.RecuperarRegistro(cbxCodigoCliente.Text.Trim()))
                                        {
                                            MessageBox.Show("Error: El código de cliente no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            cbxCodigoCliente.Focus();
                                            return;
                                        }
                                    }
                                    else
                                        if (!ccCuentaCredito.RecuperarRegistro(cbxCodigoCliente.Text.Trim()))
                                        {
                                            MessageBox.Show("Error: La cuenta de crédito no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            cbxCodigoCliente.Focus();
                                            return;
                                        }
                                    // Se crea una nueva factura
                                    Factura fFactura = new Factura(ref pscConnection);
                                    // Type and pay codes use the same mappings as the quote:
                                    // Contado 1, Crédito 2; Efectivo 1, Cheque 2, card 3.
                                    int iTipoFactura;
                                    if (cbxTipoFactura.Text == "Contado")
                                    {
                                        iTipoFactura = 1;
                                    }
                                    else iTipoFactura = 2;
                                    int iFormaPago;
                                    if (cbxFormaPago.Text == "Efectivo")
                                    {
                                        iFormaPago = 1;
                                    }
                                    else
                                        if (cbxFormaPago.Text == "Cheque")
                                        {
                                            iFormaPago = 2;
                                        }
                                        else
                                            iFormaPago = 3;
                                    try
                                    {
                                        // For cash sales txtDiasCredito holds 0, because
                                        // cbxTipoFactura_TextChanged writes it whenever the type
                                        // is 'Contado'.
                                        if (chkManual.Checked) // Si se introdujeron datos de factura manual.
                                        {
                                            // A manual invoice number is built from 'M', the
                                            // branch number, a hyphen and the typed number; with
                                            // branch 01 and typed 1234 it becomes 'M01-1234'. The
                                            // detail lines take the typed emission date.
                                            fFactura.AgregarRegistro(
                                                "M" + sSucursal.NumSucursal + "-" + txtNumeroFactura.Text.Trim(),
                                                sSucursal.NumSucursal,
                                                cCliente,
                                                ccCuentaCredito,
                                                txtNombreCliente.Text.Trim() + " " + txtApellidoCliente.Text.Trim(),
                                                iTipoFactura,
                                                txtNumeroOrdenCompra.Text.Trim(),
                                                txtNumeroOrdenTrabajo.Text.Trim(),
                                                txtCarnetExoneracion.Text.Trim(),
                                                TipoDocumentosExonerados.NoAplica,
                                                (DateTime)txtFechaEmision.Value,
                                                (int)txtDiasCredito.Value,
                                                txtSubTotal.Value,
                                                txtDescuento.Value,
                                                txtImpuesto.Value,
                                                txtTotal.Value,
                                                sNumeroCotizacion,
                                                txtObservaciones.Text,
                                                false,
                                                txtAtencion.Text,
                                                iFormaPago,
                                                txtTelefono1.Text,
                                                txtTelefono2.Text,
                                                txtFax.Text,
                                                txtCelular.Text,
                                                txtCorreoElectronico.Text,                  
                                                cdcDetalle.CrearFacturaDetalleCollection((DateTime)txtFechaEmision.Value, ref pscConnection)
                                                );
                                        }
                                        else
                                        {
                                            // A non-manual invoice passes the number box as it
                                            // stands. It uses FacturacionDate for both the invoice
                                            // and its detail, each from its own call.
                                            fFactura.AgregarRegistro(
                                                txtNumeroFactura.Text.Trim(),
                                                sSucursal.NumSucursal,
                                                cCliente,
                                                ccCuentaCredito,
                                                txtNombreCliente.Text.Trim() + " " + txtApellidoCliente.Text.Trim(),
                                                iTipoFactura,
                                                txtNumeroOrdenCompra.Text.Trim(),
                                                txtNumeroOrdenTrabajo.Text.Trim(),
                                                txtCarnetExoneracion.Text.Trim(),
                                                TipoDocumentosExonerados.NoAplica,
                                                FacturacionDate(ref pscConnection, sSucursal.NumSucursal),
                                                (int)txtDiasCredito.Value,
                                                txtSubTotal.Value,
                                                txtDescuento.Value,
                                                txtImpuesto.Value,
                                                txtTotal.Value,
                                                sNumeroCotizacion,
                                                txtObservaciones.Text,
                                                false,
                                                txtAtencion.Text,
                                                iFormaPago,
                                                txtTelefono1.Text,
                                                txtTelefono2.Text,
                                                txtFax.Text,
                                                txtCelular.Text,
                                                txtCorreoElectronico.Text,
                                                cdcDetalle.CrearFacturaDetalleCollection(FacturacionDate(ref pscConnection,sSucursal.NumSucursal), ref pscConnection)
                                                );
                                        }
                                        fFactura.TipoFacturacion = tfTipo.ToString();
                                        bool bCredito = false;
                                        // The commission due date starts at the billing date. For
                                        // a credit invoice it is moved 1000 years ahead, and the
                                        // commissions are flagged as credit.
                                        DateTime dtVencimientoComision = FacturacionDate(ref pscConnection, sSucursal.NumSucursal);
                                        if (iTipoFactura == 2)
                                        {
                                            bCredito = true;
                                            dtVencimientoComision = dtVencimientoComision.AddYears(1000);
                                        }

                                        decimal dRecargo;
                                        // Cálculando el recargo por el pago con tarjeta de crédito.
                                        if (cbxFormaPago.Text == "Tarj. Crédito")
                                        {
                                            // The card surcharge rate goes to both commission
                                            // calculations; cash and cheque pass zero.
                                            dRecargo = dCTC;
                                        }
                                        else
                                        {
                                            dRecargo = 0;
                                        }
                                        // Creación de las comisiones del mecánico y del vendedor
                                        ComisionMecanico cMecanico = new ComisionMecanico(ref pscConnection);
                                        // cMecanico is created even when there is no mechanic, and
                                        // it is saved in the transaction below either way. A
                                        // record is added only for a mechanic code that exists.
                                        bool bImprimirComprobanteMecanico = false;
                                        if (cbxCodigoMecanico.Text.Trim() != "")
                                        {
                                            Mecanico mMecanico = new Mecanico(ref pscConnection);
                                            if (mMecanico.RecuperarRegistro(cbxCodigoMecanico.Text.Trim()))
                                            {
                                                // The mechanic commission comes from the invoice
                                                // detail, using the mechanic's rate, dISC and the
                                                // surcharge.
                                                decimal dComision = fFactura.Detalle.CalcularComisionMecanico(mMecanico.Comision, dISC, dRecargo);
                                                cMecanico.AgregarRegistro("", cbxCodigoMecanico.Text.Trim(), dtVencimientoComision, dComision, bCredito, sSucursal.NumSucursal);
                                                cMecanico.Sucursal = sSucursal.NumSucursal;
                                                // A cash invoice with a mechanic commission offers
                                                // the commission voucher for printing after the
                                                // save.
                                                if (!bCredito)
                                                {
                                                    bImprimirComprobanteMecanico = true;
                                                }
                                            }
                                        }
                                        // The seller commission uses the branch, the billing type,
                                        // dISC, the surcharge and the invoice type. Its invoice
                                        // number is filled in only after the invoice is saved.
                                        ComisionVendedor cVendedor = new ComisionVendedor(ref pscConnection);
                                        decimal dComisionVendedor = fFactura.Detalle.CalcularComisionVendedor(sSucursal.NumSucursal, tfTipo, dISC, dRecargo, fFactura.TipoFactura);
                                        cVendedor.AgregarRegistro("", cbxCodigoVendedor.Text.Trim(), dComisionVendedor, dtVencimientoComision, bCredito);

                                        // Se modifica el estado de la cotización a Facturada (si se ingresa número de cotización)
                                        Cotizacion cAux = new Cotizacion(ref pscConnection);
                                        // A linked quote is flagged as invoiced here, before the
                                        // transaction starts. cAux.SalvarBaseDatos is still called
                                        // below when no quote is linked.
                                        if (sNumeroCotizacion != "" && cAux.RecuperarRegistro(sNumeroCotizacion, sSucursal.NumSucursal))
                                        {
                                            cAux.Facturada = true;
                                            cAux.ModificarRegistro();
                                        }
                                        // Se guardan los valores en la base de datos.
                                        pstTransaction = this.pscConnection.BeginTransaction();
                                        // Se guarda la factura en base de datos
                                        if (fFactura.SalvarBaseDatos())
                                        {
                                            // Estableciendo el número de factura de la comisión del vendedor
                                            cVendedor.NumeroFactura = fFactura.NumeroFactura;
                                            // Guardando la comisión del vendedor
                                            if (cVendedor.SalvarBaseDatos())
                                            {
                                                // Estableciendo el número de factura de la comisión del mecánico
                                                cMecanico.NumeroFactura = fFactura.NumeroFactura;
                                                // Guardando la comisión del mecánico
                                                if (cMecanico.SalvarBaseDatos())
                                                {
                                                    // Guardando la cotización, si la factura estaba ligada a una.
                                                    if (cAux.SalvarBaseDatos())
                                                    {
                                                        // Saves run in this order: invoice, seller
                                                        // commission, mechanic commission, quote. The
                                                        // commissions come after the invoice because they
                                                        // take its NumeroFactura, read only once the invoice
                                                        // is saved. The transaction commits only when all
                                                        // four succeed, then each object commits in memory.
                                                        pstTransaction.Commit();
                                                        fFactura.Commit();
                                                        fFactura.Detalle.Commit();
                                                        cVendedor.Commit();
                                                        cMecanico.Commit();
                                                        cAux.Commit();
                                                        // A quote object that loaded nothing may have no
                                                        // detail, so its detail commit is guarded.
                                                        if (cAux.Detalle != null)
                                                            cAux.Detalle.Commit();
                                                        // Limpiar el formulario
                                                        cmdCancelar_Click(sender, e);
                                                        // Imprimiendo la factura
                                                        if (MessageBox.Show("Se ha creado la Factura No. " + fFactura.NumeroFactura + ".\n\n¿Desea imprimirla ahora?", "Facturación", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                                        {
                                                            // Type 1 prints the cash invoice report and any
                                                            // other type prints the credit report; no printer
                                                            // name is set here.
                                                            if (fFactura.TipoFactura == 1)
                                                            {
                                                                Galnelin.Reportes.rptFacturaContado rFactura = new Galnelin.Reportes.rptFacturaContado(pscConnection, fFactura.NumeroFactura, sSucursal.NumSucursal);
                                                                rFactura.Run();
                                                                rFactura.Document.Print(false, false);
                                                            }
                                                            else
                                                            {
                                                                Galnelin.Reportes.rptFacturaCredito rFactura = new Galnelin.Reportes.rptFacturaCredito(pscConnection, fFactura.NumeroFactura, sSucursal.NumSucursal);
                                                                rFactura.Run();
                                                                rFactura.Document.Print(false, false);
                                                            }
                                                        }
                                                        // Mandando a imprimir el comprobante de comisión
                                                        if (bImprimirComprobanteMecanico && MessageBox.Show("Se ha creado el Comprobante de Comisión No. " + cMecanico.NumeroDocumento + ".\n\n¿Desea imprimirla ahora?", "Facturación", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                                        {
                                                            // Reached only when bImprimirComprobanteMecanico was
                                                            // set and the user agreed. The report finds the
                                                            // voucher by invoice number.
                                                            Galnelin.Reportes.rptComisionMecanico rMecanico = new Galnelin.Reportes.rptComisionMecanico(pscConnection, fFactura.NumeroFactura, sSucursal.NumSucursal);
                                                            rMecanico.Run();
                                                            rMecanico.Document.Print(false, false);
                                                        }

                                                        // Focus returns to the first field for the next
                                                        // sale. Outside Detallista mode the form then
                                                        // closes, without setting DialogResult.
                                                        this.cbxFormaPago.Focus();
                                                        if (tfTipo != TipoFacturacion.Detallista)
                                                        {
                                                            this.Close();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Each failure branch rolls back the transaction and
                                                        // the in-memory state of every object saved up to
                                                        // that point, then names the step that failed.
                                                        pstTransaction.Rollback();
                                                        fFactura.Rollback();
                                                        fFactura.Detalle.Rollback();
                                                        cVendedor.Rollback();
                                                        cMecanico.Rollback();
                                                        cAux.Rollback();
                                                        cAux.Detalle.Rollback();
                                                        MessageBox.Show("No se pudo salvar el registro de la cotización en la base de datos.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                    }
                                                }
                                                else
                                                {
                                                    pstTransaction.Rollback();
                                                    fFactura.Rollback();
                                                    fFactura.Detalle.Rollback();
                                                    cVendedor.Rollback();
                                                    cMecanico.Rollback();
                                                    MessageBox.Show("No se pudo salvar el registro de la comisión del mecánico en la base de datos.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                }
                                            }
                                            else
                                            {
                                                pstTransaction.Rollback();
                                                fFactura.Rollback();
                                                fFactura.Detalle.Rollback();
                                                cVendedor.Rollback();
                                                MessageBox.Show("No se pudo salvar el registro de la comisión del vendedor en la base de datos.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            }
                                        }
                                        else
                                        {
                                            pstTransaction.Rollback();
                                            fFactura.Rollback();
                                            fFactura.Detalle.Rollback();
                                            MessageBox.Show("No se pudo salvar el registro de la factura en la base de datos.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Guarded because the exception may come while the invoice
                                        // or the commissions are being built, before
                                        // BeginTransaction.
                                        if (pstTransaction != null)
                                            pstTransaction.Rollback();
                                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                // No seleccionó un código de vendedor válido.
                                else
                                {
                                    MessageBox.Show("Error: Falta ingresar algunos datos importantes para poder realizar la factura.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else
                            {
                                MessageBox.Show("Error: Falta ingresar algunos datos importantes para poder realizar la factura.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        // No seleccionó un cliente válido.
                        else
                        {
                            MessageBox.Show("Error: Falta ingresar algunos datos importantes para poder realizar la factura.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // Mostrar un Messagebox
                        MessageBox.Show("Error: Falta ingresar algunos datos importantes para poder realizar la factura.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("Error: Falta ingresar algunos datos importantes para poder realizar la factura.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Limpiar los campos del formulario.
        /// </summary>
        private void cmdCancelar_Click(object sender, System.EventArgs e) // El evento Cancelar de la forma frmFacturacion
        {
            // Limpiando los controles de la cotización.
            cbxFormaPago.Value = "Efectivo";
            // Resets every input for a fresh sale; setting the seller and mechanic combo values to
            // empty strings clears them.
            cbxFormaPago.Text = "Efectivo";
            chkManual.Checked = false;
            txtNumeroOrdenCompra.Text = "";
            txtNumeroOrdenTrabajo.Text = "";
            chkExentoImpuesto.Checked = false;
            cbxCodigoVendedor.Value = "";
            cbxCodigoMecanico.Value = "";
            txtObservaciones.Text = "";
            // Zeroing the subtotal and the discount fires the tax handler again, which then zeroes
            // tax and total as well.
            txtSubTotal.Value = (decimal).0;
            txtDescuento.Value = (decimal).0;
            txtImpuesto.Value = (decimal).0;
            txtTotal.Value = (decimal).0;
            //Limpiando los datos del cliente.
            cbxCodigoCliente.Value = "";
            txtNombreCliente.Text = "";
            txtApellidoCliente.Text = "";
            txtAtencion.Text = "";
            txtTelefono1.Text = "";
            txtTelefono2.Text = "";
            txtFax.Text = "";
            txtCelular.Text = "";
            txtCorreoElectronico.Text = "";
            //Limpiando el detalle de la cotización.
            cbxTipoFactura.Text = "Contado";
            cbxTipoFactura.Value = "Contado";
            // Called directly so the client list reloads and the credit days reset even when the
            // text was already 'Contado' and no TextChanged fired.
            cbxTipoFactura_TextChanged(sender, e);
            // Limpiando el formulario que se usará para agregar o modificar cotizaciones.
            cCliente = new Cliente(pscConnection);
            ccCuentaCredito = new ClienteCredito(pscConnection);
            cdcDetalle = new CotizacionDetalleCollection(pscConnection);
            mcCambio = new MonedaCambio(pscConnection, sSucursal);
            // Clearing the quote number keeps the next invoice from marking the old quote as
            // invoiced.
            sNumeroCotizacion = "";
            grdDetalle.DataSource = cdcDetalle.GetTable();
            
            // Estableciendo los habilitadores correspondientes.
            cmdCotizar.Enabled = false;
            cmdFacturar.Enabled = false;
            cmdCancelar.Enabled = true;
            // Undoes the locks set by cbxFormaPago_Leave and cbxTipoFactura_Leave, and the
            // read-only names of credit mode.
            cbxFormaPago.Enabled = true;
            cbxTipoFactura.Enabled = true;
            txtApellidoCliente.ReadOnly = false;
            txtNombreCliente.ReadOnly = false;
            cbxFormaPago.Focus();
        }

        /// <summary>
        /// Evento que cierra la ventana previa confirmación del usuario.
        /// </summary>
        private void cmdCerrar_Click(object sender, System.EventArgs e)
        {
            // Closing the form fires frmFacturacion_Closing, which closes the connection.
            if (AlertasSistema.Question("Esta seguro que desea salir de facturación?") == DialogResult.Yes)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Procedimiento que inicializa el grid para poder validarlo.
        /// </summary>
        private void grdDetalle_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
            // Número de transacción.
			e.Layout.Bands[0].Columns["numerotransaccion"].Header.Caption = "No. Trans.";
			// Key columns are hidden and left out of the tab order. The column keys must match the
			// table from GetTable, or the indexer lookups here fail.
			e.Layout.Bands[0].Columns["numerotransaccion"].Header.VisiblePosition = 0;
            e.Layout.Bands[0].Columns["numerotransaccion"].Hidden = true;
            e.Layout.Bands[0].Columns["numerotransaccion"].TabStop = false;
            // Número de cotización.
			e.Layout.Bands[0].Columns["numerocotizacion"].Header.Caption = "No. Cotización";
			e.Layout.Bands[0].Columns["numerocotizacion"].Header.VisiblePosition = 1;
            e.Layout.Bands[0].Columns["numerocotizacion"].Hidden = true;
            e.Layout.Bands[0].Columns["numerocotizacion"].TabStop = false;
            // Sucursal.
			e.Layout.Bands[0].Columns["sucursal"].Header.Caption = "Sucursal";
			e.Layout.Bands[0].Columns["sucursal"].Header.VisiblePosition = 2;
            e.Layout.Bands[0].Columns["sucursal"].Hidden = true;
            e.Layout.Bands[0].Columns["sucursal"].TabStop = false;
            
            // Propiedades para código del producto.
			e.Layout.Bands[0].Columns["codigoproducto"].Header.Caption = "Código";
			// Visible order is Código, Descripción, Cantidad, Precio, Descuento, Total.
			e.Layout.Bands[0].Columns["codigoproducto"].Header.VisiblePosition = 3;
			e.Layout.Bands[0].Columns["descripcion"].Header.Caption = "Descripción";
			e.Layout.Bands[0].Columns["descripcion"].Header.VisiblePosition = 4;
            // The description comes from the product and Tab skips it, so NextCellByTab moves from
            // the code straight to the quantity.
            e.Layout.Bands[0].Columns["descripcion"].TabStop = false;
            e.Layout.Bands[0].Columns["descripcion"].Width = 300;

            // Propiedades para cantidad.
			e.Layout.Bands[0].Columns["cantidad"].Header.Caption = "Cantidad";
			e.Layout.Bands[0].Columns["cantidad"].Header.VisiblePosition = 5;
            // Quantity shows as a whole number with group separators; price, discount and total
            // show two decimals.
            e.Layout.Bands[0].Columns["cantidad"].Format = "#,##0";

            // Propiedades para precioventa.
			e.Layout.Bands[0].Columns["precioventa"].Header.Caption = "Precio";
			e.Layout.Bands[0].Columns["precioventa"].Header.VisiblePosition = 6;
            e.Layout.Bands[0].Columns["precioventa"].Format = "#,##0.00";

            // Propiedades para descuento.
			e.Layout.Bands[0].Columns["descuento"].Header.Caption = "Descuento";
			e.Layout.Bands[0].Columns["descuento"].Header.VisiblePosition = 7;
            e.Layout.Bands[0].Columns["descuento"].Format = "#,##0.00";
            e.Layout.Bands[0].Columns["descuento"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
            e.Layout.Bands[0].Columns["descuento"].Width = 80;
            
            // Propiedades para total (no-editable, pero visible).
			e.Layout.Bands[0].Columns["total"].Header.Caption = "Total";
			e.Layout.Bands[0].Columns["total"].Header.VisiblePosition = 8;
            // Total is computed by the handlers, so Tab skips it.
            e.Layout.Bands[0].Columns["total"].TabStop = false;
            e.Layout.Bands[0].Columns["total"].Format = "#,##0.00";

            // Propiedades especiales para el grid
            e.Layout.AutoFitColumns = true;
        }

        /// <summary>
        /// Evento que procede en dependencia de la tecla presionada.
        /// </summary>
        private void grdDetalle_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Con Ctrl + Enter se descarta el último registro incompleto y se habilitan los botones.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                // Ctrl+Enter ends line entry. Focus first moves out of the grid, which runs
                // grdDetalle_Leave; then an incomplete last line is discarded.
                if (e.KeyCode == Keys.Return)
                {
                    this.chkExentoImpuesto.Focus();
                    if (grdDetalle.Rows[grdDetalle.Rows.Count - 1].Cells["codigoproducto"].Value.ToString().Trim() == "" ||
                        grdDetalle.Rows[grdDetalle.Rows.Count - 1].Cells["descripcion"].Value.ToString().Trim() == "" ||
                        (int)grdDetalle.Rows[grdDetalle.Rows.Count - 1].Cells["cantidad"].Value <= 0)
                    {
                        cdcDetalle.RemoveDetalle(grdDetalle.Rows.Count - 1);
                        grdDetalle.Rows[grdDetalle.Rows.Count - 1].Update(); // Necesitado para los registros finales agregados automáticamente.
                        ((DataTable)grdDetalle.DataSource).Rows.RemoveAt(grdDetalle.Rows.Count - 1);
                    }

                    // After the cleanup the buttons follow the usual rule: a client name, at least
                    // one detail line and a seller.
                    if (txtNombreCliente.Text != "" && cdcDetalle.Count > 0 && cbxCodigoVendedor.Text.Trim() != "")
                    {
                        cmdCotizar.Enabled = true;
                        cmdFacturar.Enabled = true;
                        cmdCancelar.Enabled = true;
                    }
                    else
                    {
                        cmdCotizar.Enabled = false;
                        cmdFacturar.Enabled = false;
                        cmdCancelar.Enabled = true;
                    }
                }
                // Any key pressed with Ctrl stops here, so Ctrl combinations never reach the Enter
                // or F2 handling below.
                return;
            }
            // Si se presiona Enter, se etablecen reacciones dependiendo de la celda.
            if (e.KeyCode == Keys.Return)
            {
                // Si se presiona Enter en la columna descuento del último registro, se agrega un nuevo registro.
                if ((string)grdDetalle.ActiveCell.Column.Key == "descuento" && grdDetalle.Rows.Count - 1 == grdDetalle.ActiveCell.Row.Index)
                {
                    // Enter on the discount of the last line adds a new line only when the current
                    // one has a code, a description and a positive quantity; otherwise the key
                    // does nothing.
                    if (grdDetalle.Rows[grdDetalle.ActiveCell.Row.Index].Cells["codigoproducto"].Value.ToString().Trim() != "" &&
                        grdDetalle.Rows[grdDetalle.ActiveCell.Row.Index].Cells["descripcion"].Value.ToString().Trim() != "" &&
                        (int)grdDetalle.Rows[grdDetalle.ActiveCell.Row.Index].Cells["cantidad"].Value > 0)
                    {
                        this.grdDetalle.DisplayLayout.Bands[0].AddNew();
                    }
                    return;
                }
                else
                {
                    // Elsewhere Enter behaves like Tab and skips the cells that have TabStop off.
                    grdDetalle.PerformAction(UltraGridAction.NextCellByTab, false, false);
                    return;
                }
            }

            // [F2] Abriendo ventana de productos existentes
            if (e.KeyCode == Keys.F2 && (string)this.grdDetalle.ActiveCell.Column.Key == "codigoproducto")
            {
                // F2 in the code cell opens the shared product search. The dialog's quantity and
                // price are written after the code, so they are what remains in those cells, even
                // though the code branch of grdDetalle_AfterCellUpdate zeroes the quantity and
                // writes a computed price.
                if (this.frmProductos.ShowDialog() == DialogResult.OK)
                {
                    grdDetalle.ActiveCell.Value = this.frmProductos.CodigoProducto;
                    this.grdDetalle.ActiveRow.Cells["cantidad"].Value = this.frmProductos.Cantidad;
                    this.grdDetalle.ActiveRow.Cells["precioventa"].Value = this.frmProductos.Precio;
                }
            }
        }

        /// <summary>
        /// Evento que verifica la fila y columna activas y procede en dependencia de ellas, sucede cuando la celda va a ser activada.
        /// </summary>
        private void grdDetalle_BeforeCellActivate(object sender, Infragistics.Win.UltraWinGrid.CancelableCellEventArgs e)
        {
            // Blocks entering a cell until the cells before it are valid: quantity needs an
            // existing product code, price needs a positive quantity, discount needs a positive
            // price. A failed check cancels the move and puts the cursor back in edit mode on the
            // cell to fix.
            if (grdDetalle.Rows.Count > 0)
            {
                if ((string)e.Cell.Column.Key == "cantidad")
                {
                    // The product is looked up in the database each time the quantity cell is
                    // about to activate.
                    Producto pPro = new Producto(pscConnection);
                    if (!pPro.RecuperarRegistro(grdDetalle.Rows[grdDetalle.ActiveRow.Index].Cells["codigoproducto"].Value.ToString()))
                    {
                        // Anular la salida de la celda actual a la celda en cuestión.
                        e.Cancel = true;
                        grdDetalle.ActiveCell = grdDetalle.ActiveRow.Cells["codigoproducto"];
                        grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
                    }
                }
                else if ((string)e.Cell.Column.Key == "precioventa")
                {
                    // Example: a line with quantity 0 cannot reach its price cell; the cursor goes
                    // back to Cantidad.
                    if ((int)grdDetalle.Rows[e.Cell.Row.Index].Cells["cantidad"].Value <= 0)
                    {
                        e.Cancel = true;
                        grdDetalle.ActiveCell = grdDetalle.ActiveRow.Cells["cantidad"];
                        grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
                    }
                }
                else if ((string)e.Cell.Column.Key == "descuento")
                {
                    if ((decimal)grdDetalle.Rows[e.Cell.Row.Index].Cells["precioventa"].Value <= (decimal)0)
                    {
                        e.Cancel = true;
                        grdDetalle.ActiveCell = grdDetalle.ActiveRow.Cells["precioventa"];
                        grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
                    }
                }
                
            }
        }

        /// <summary>
        /// Evento que actualiza cuando la celda va ser actualizada (necesario para mantener el estado real en el sistema).
        /// </summary>
        private void grdDetalle_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
            // Si es la columna con código de producto.
            if ((string)e.Cell.Column.Key == "codigoproducto")
            {
                // Grid row index and detail index are the same, so the product lookup fills the
                // detail entry for this row.
                CotizacionDetalle drFila = (CotizacionDetalle)cdcDetalle[e.Cell.Row.Index];
                if (drFila.Producto.RecuperarRegistro((string)e.Cell.Text))
                {
                    grdDetalle.Rows[e.Cell.Row.Index].Cells["descripcion"].Value = drFila.Producto.Descripcion;
                    // A new code resets quantity and discount, so the quantity must be entered
                    // again.
                    grdDetalle.Rows[e.Cell.Row.Index].Cells["cantidad"].Value = 0;
                    grdDetalle.Rows[e.Cell.Row.Index].Cells["descuento"].Value = 0;
                    // Recuperando el precio del producto.
                    Inventario iInventario = new Inventario(pscConnection);
                    // With no inventory record for this branch the price stays 0, which then keeps
                    // the user out of the discount cell.
                    if (iInventario.RecuperarRegistro((string)e.Cell.Text, sSucursal.NumSucursal))
                    {
                        decimal dPrecio = 0m;
                        bool bOferta = false;
                        // Determinando el tipo de facturación (detallista - flota - mayorista).
                        if (tfTipo == TipoFacturacion.Detallista)
                        {
                            // Each sale type has its own price routine, and each can mark the
                            // product as on offer through bOferta.
                            dPrecio = drFila.Producto.CalcularPrecio(iInventario, ref bOferta);
                        }
                        else if (tfTipo == TipoFacturacion.Flota)
                        {
                            dPrecio = drFila.Producto.CalcularPrecioFlota(iInventario, ref bOferta);
                        }
                        else if (tfTipo == TipoFacturacion.Mayorista)
                        {
                            dPrecio = drFila.Producto.CalcularPrecioMayorista(iInventario, ref bOferta);
                        }
                        // The converted price is rounded to whole units, halves going to the even
                        // value: 123.6 becomes 124 and 122.5 becomes 122. The original is kept so
                        // a bad price entry can be reverted to it.
                        drFila.PrecioVentaOriginal = Math.Round(mcCambio.CambioBaseLocal(dPrecio), 0);
                        drFila.Oferta = bOferta;
                        grdDetalle.Rows[e.Cell.Row.Index].Cells["precioventa"].Value = Math.Round(mcCambio.CambioBaseLocal(dPrecio), 0);
                    }
                    else
                    {
                        grdDetalle.Rows[e.Cell.Row.Index].Cells["precioventa"].Value = 0;
                    }
                }
                else
                {
                    // Unknown code: the line's cells are cleared to empty and zero before the
                    // error is shown.
                    grdDetalle.Rows[e.Cell.Row.Index].Cells["descripcion"].Value = "";
                    grdDetalle.Rows[e.Cell.Row.Index].Cells["cantidad"].Value = 0;
                    grdDetalle.Rows[e.Cell.Row.Index].Cells["precioventa"].Value = 0;
                    grdDetalle.Rows[e.Cell.Row.Index].Cells["descuento"].Value = 0;
                    MessageBox.Show("Error: El código de producto ingresado no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Si es la columna con la cantidad de detalle.
            else if ((string)e.Cell.Column.Key == "cantidad")
            {
                // Only a positive quantity reaches the detail; for zero or a negative value the
                // detail keeps its previous quantity while the cell shows the typed value.
                if ((int)e.Cell.Value > 0)
                {
                    // Guardando el cambio en la columna de total, cantidad y descuento.
                    CotizacionDetalle cdDetalle = (CotizacionDetalle)cdcDetalle[e.Cell.Row.Index];
                    cdDetalle.Cantidad = (int)e.Cell.Value;
                    // The line total, subtotal and discount total are recomputed; writing the
                    // subtotal then refreshes tax and total.
                    grdDetalle.Rows[e.Cell.Row.Index].Cells["total"].Value = cdDetalle.CalcularTotal();
                    txtSubTotal.Value = cdcDetalle.CalcularSubTotal();
                    txtDescuento.Value = cdcDetalle.CalcularDescuento();
                }
            }
            // Si es la columna con el precio de detalle.
            else if ((string)e.Cell.Column.Key == "precioventa")
            {
                CotizacionDetalle cdDetalle = (CotizacionDetalle)cdcDetalle[e.Cell.Row.Index];
                // A positive price is stored and the line discount is reset to 0. A zero or
                // negative price is replaced by the rounded original price.
                if ((decimal)e.Cell.Value > (decimal)0)
                {
                    // Guardando el cambio en el detalle de cotización.
                    cdDetalle.PrecioVenta = Convert.ToDecimal(e.Cell.Value);
                    e.Cell.Row.Cells["descuento"].Value = 0;
                }
                else
                {
                    grdDetalle.Rows[e.Cell.Row.Index].Cells["precioventa"].Value = Math.Round(cdDetalle.PrecioVentaOriginal, 0);
                }
            }
            else if ((string)e.Cell.Column.Key == "descuento")
            {
                try
                {
                    // A discount typed with '%' is a percentage of the price and is turned into an
                    // amount. Without '%' the value is taken as an amount and stored on the
                    // detail.
                    string sTexto = (string)e.Cell.Text;
                    char[] caracterMedio = new[] { '%' };
                    // Example: '10%' splits into '10' and an empty piece; with price 250 the cell
                    // becomes 250 × 10 / 100 = 25. When several pieces hold digits, as in '5%10%',
                    // the last one, 10, is used.
                    string[] sMedios = sTexto.Split(caracterMedio);
                    string sDescuento = "0";
                    // Determinar si se ingresó porcentaje.
                    if (sMedios.Length > 1)
                    {
                        decimal dPrecio = (decimal)e.Cell.Row.Cells["precioventa"].Value;
                        foreach (string sValor in sMedios)
                        {
                            if (sValor != "%" && sValor != "")
                            {
                                sDescuento = sValor;
                            }
                        }
                        e.Cell.Value = (dPrecio * Convert.ToDecimal(sDescuento) / 100).ToString();
                    }
                    else ((DetalleVenta)(CotizacionDetalle)cdcDetalle[e.Cell.Row.Index]).Descuento = Convert.ToDecimal(e.Cell.Value);
                }
                catch (InvalidCastException)
                {
                    // Unparsable, null or overflowing input is reported and the cell is set back
                    // to zero; other exception types are not caught here.
                    MessageBox.Show("Error: Ingrese un numero correcto.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cell.Value = "0";
                }
                catch (ArgumentNullException)
                {
                    MessageBox.Show("Error: Ingrese un numero correcto.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cell.Value = "0";
                }
                catch (FormatException)
                {
                    MessageBox.Show("Error: Ingrese un numero correcto.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cell.Value = "0";
                }
                catch (OverflowException)
                {
                    MessageBox.Show("Error: Ingrese un numero correcto.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cell.Value = "0";
                }
            }
            
        } // fin de grdDetalle_AfterCellUpdate()

        /// <summary>
        /// Evento que realiza la eliminación de uno o varios registros del grid, y a la vez, lo elimina también del detalle.
        /// </summary>
        private void grdDetalle_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
        {
            // Al borrar en el grid, se borran en el detalle.
            // Se debe realizar en orden invertido, ya que sino, se crea un problema.
            Stack sIndices = new Stack();
            // Rows are pushed in the order e.Rows gives them and popped in reverse, so the last
            // one is removed from the detail first. Example: with rows 1 and 3 in that order, 3 is
            // removed and then 1; removing 1 first would shift the old row 3 to index 2.
            foreach (UltraGridRow grfRow in e.Rows)
            {
                // Poniendo los índices al borrar el registro en el detalle.
                sIndices.Push(grfRow);
            }
            // Se vacía el stack empezando del último borrado.
            try
            {
                UltraGridRow grfTemporal;
                // The loop ends when Pop on the empty stack throws InvalidOperationException,
                // which the catch below absorbs. The totals are refreshed after each removal.
                while ((grfTemporal = (UltraGridRow)sIndices.Pop()) != null)
                {
                    cdcDetalle.RemoveDetalle(grfTemporal.Index);
                    txtSubTotal.Value = cdcDetalle.CalcularSubTotal();
                    txtDescuento.Value = cdcDetalle.CalcularDescuento();
                }
            }
            catch (System.InvalidOperationException)
            {
                //No hay nada en el stack, entonces es vacío.
            }
        }

        /// <summary>
        /// Si se cancela el agregado de un registro a la tabla se elimina también del detalle.
        /// </summary>
        private void grdDetalle_BeforeRowCancelUpdate(object sender, Infragistics.Win.UltraWinGrid.CancelableRowEventArgs e)
        {
            // Removes the detail entry at the cancelled row's index and refreshes the totals, so
            // an abandoned new row leaves no detail entry behind.
            cdcDetalle.RemoveDetalle(e.Row.Index);
            txtSubTotal.Value = cdcDetalle.CalcularSubTotal();
            txtDescuento.Value = cdcDetalle.CalcularDescuento();
        }

        /// <summary>
        /// Activa la edición del registro una vez se han eliminado.
        /// </summary>
        private void grdDetalle_AfterRowsDeleted(object sender, System.EventArgs e)
        {
            // After a deletion the cursor lands on the code of the last remaining line, if any.
            if (grdDetalle.Rows.Count > 0)
            {
                grdDetalle.ActiveRow = grdDetalle.Rows[grdDetalle.Rows.Count - 1];
                grdDetalle.ActiveCell = grdDetalle.Rows[grdDetalle.Rows.Count - 1].Cells["codigoproducto"];
            }
        }

        /// <summary>
        /// Activa el último registro una vez se ha cancelado la edición.
        /// </summary>
        private void grdDetalle_AfterRowCancelUpdate(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
        {
            if (grdDetalle.Rows.Count > 0)
            {
                // Same placement after an edit is cancelled.
                grdDetalle.ActiveRow = grdDetalle.Rows[grdDetalle.Rows.Count - 1];
                grdDetalle.ActiveCell = grdDetalle.Rows[grdDetalle.Rows.Count - 1].Cells["codigoproducto"];
            }
        }

        /// <summary>
        /// Indica que se está añadiendo un nuevo detalle y lo manda a editar.
        /// </summary>
        private void grdDetalle_AfterRowInsert(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
        {
            ((DetalleVenta)cdcDetalle.NewDetalle()).Sucursal = sSucursal.NumSucursal;
            // Mandando la cursor a editar la celda de código de producto.
            grdDetalle.ActiveCell = e.Row.Cells["codigoproducto"];
            // Editing starts in the code cell. The detail entry added above, stamped with the
            // branch number, is the one paired with this row by index.
            grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
        }

        /// <summary>
        /// Inicializa la combo de clientes para poder validarla.
        /// </summary>
        private void cbxCodigoCliente_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // Propiedades para el código del cliente.
            foreach (UltraGridColumn ultraGridLayout_Temp in e.Layout.Bands[0].Columns)
            {
                // Narrows the code column and widens the name column of the drop-down; any other
                // column keeps its default width.
                if (ultraGridLayout_Temp.Key == "Código")
                {
                    ultraGridLayout_Temp.Width = 60;
                    continue;
                }
                // Propiedades para el nombre del cliente.
                if (ultraGridLayout_Temp.Key == "Nombre")
                {
                    ultraGridLayout_Temp.Width = 300;
                    continue;
                }
            }
        }

        /// <summary>
        /// Procedimiento que realiza la validación del código de cliente.
        /// </summary>
        private void cbxCodigoCliente_Leave(object sender, System.EventArgs e)
        {
            // Runs whenever focus leaves the client combo; an empty code is rejected and focus
            // sent back.
            if (cbxCodigoCliente.Text.Trim() != "")
            {
                try
                {
                    // bValido starts true for cash sales and false for credit, which chooses
                    // between the client lookup and the account lookup.
                    bool bValido = true;
                    // Se recupera el cliente o la cuenta de crédito correspondiente
                    if (cbxTipoFactura.Text == "Crédito")
                    {
                        bValido = false;
                    }

                    // Si el es un cliente normal, se recupera el cliente de la cotización
                    if (bValido)
                    {
                        if (cCliente.RecuperarRegistro(cbxCodigoCliente.Text.Trim()))
                        {
                            // Each name is built as the trimmed first part, a space and the
                            // trimmed second part, so a client with no second name ends with a
                            // trailing space.
                            txtNombreCliente.Text = cCliente.PrimerNombre.Trim() + " " + cCliente.SegundoNombre.Trim();
                            txtApellidoCliente.Text = cCliente.PrimerApellido.Trim() + " " + cCliente.SegundoApellido.Trim();
                            txtTelefono1.Text = cCliente.Telefono1;
                            txtTelefono2.Text = cCliente.Telefono2;
                            txtFax.Text = cCliente.Fax;
                            txtCelular.Text = cCliente.Celular;
                            txtCorreoElectronico.Text = cCliente.CorreoElectronico;
                        }
                        else
                        {
                            MessageBox.Show("Error: El código de cliente ingresado no existe. Ingrese el código de nuevo.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            cbxCodigoCliente.Focus();
                            return;
                        }
                    }
                    else
                    {
                        // si es un cliente de crédito, se recupera el cliente de la cotización
                        if (ccCuentaCredito.RecuperarRegistro(cbxCodigoCliente.Text.Trim()))
                        {
                            // A credit account must also resolve to its client, which cCliente
                            // then holds for the save.
                            if (!cCliente.RecuperarRegistro(ccCuentaCredito.CodigoCliente.Trim()))
                            {
                                MessageBox.Show("Error: No se pudo recuperar el cliente para la cuenta de crédito: " + cbxCodigoCliente.Text + ".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                cbxCodigoCliente.Focus();
                                return;
                            }
                            // Revisando si puede facturar en la ciudad actual.
                            bValido = false;
                            // An account from another city needs authorization. Accepting the
                            // prompt and getting through ValidarUsuario without an exception
                            // counts as authorized.
                            if (ccCuentaCredito.CodigoCiudad == sSucursal.CCiudad.CodigoCiudad)
                            {
                                bValido = true;
                            }
                            else
                            {
                                if (MessageBox.Show("Atención: La cuenta pertenece a otra ciudad diferente a la de la sucursal.\nNecesita autorización para poder facturar.\n\n¿Desea ingresar contraseña de autorización?", "Atención - Cuenta de crédito de otra ciudad", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                {
                                    try
                                    {
                                        frmValidacionUsuario fvUsuario = new frmValidacionUsuario(pscConnection);
                                        fvUsuario.ValidarUsuario(sUsuario);
                                        bValido = true;
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show("Ocurrió un error al tratar de validar el usuario:\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        cbxCodigoCliente.Focus();
                                    }
                                }
                                else cbxCodigoCliente.Focus();
                            }
                            // Validando si la cuenta está vencida
                            if (bValido)
                            {
                                // An account that passed is checked again for an overdue balance,
                                // with the same authorization path.
                                bValido = false;
                                // Verificar si posee un saldo vencido.
                                if (ccCuentaCredito.SaldoVencido())
                                {
                                    if (MessageBox.Show("Atención: El cliente tiene un saldo vencido. Necesita autorización para poder facturar.\n\n¿Desea ingresar contraseña de autorización?", "Atención - Cliente con saldo vencido", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                    {
                                        try
                                        {
                                            frmValidacionUsuario fvUsuario = new frmValidacionUsuario(pscConnection);
                                            fvUsuario.ValidarUsuario(sUsuario);
                                            bValido = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show("Ocurrió un error al tratar de validar el usuario:\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            cbxCodigoCliente.Focus();
                                        }
                                    }
                                    else cbxCodigoCliente.Focus();
                                }
                                else bValido = true;
                                // Rellenando los campos solo se pasó la validación, de lo contrario quedarán vacíos.
                                if (bValido)
                                {
                                    // Account fields replace the client fields; surname and e-mail
                                    // are emptied and the cell phone box is set back to its mask
                                    // text.
                                    txtNombreCliente.Text = ccCuentaCredito.Nombre;
                                    txtApellidoCliente.Text = "";
                                    txtTelefono1.Text = ccCuentaCredito.Telefono1;
                                    txtTelefono2.Text = ccCuentaCredito.Telefono2;
                                    txtFax.Text = ccCuentaCredito.Fax;
                                    txtCelular.Text = "(504) -";
                                    txtCorreoElectronico.Text = "";
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Error: La cuenta de cliente ingresado no existe. Ingrese el código de nuevo.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            cbxCodigoCliente.Focus();
                            return;
                        }
                    }
                    // Buttons are enabled here only when validation passed, a name is present and
                    // the detail has lines. This check does not look at the seller, and this
                    // handler never disables them.
                    if (bValido && txtNombreCliente.Text != "" && cdcDetalle.Count > 0)
                    {
                        // Se habilitan los botones de cotizar y facturar
                        cmdCotizar.Enabled = true;
                        cmdFacturar.Enabled = true;
                        cmdCancelar.Enabled = true;
                    }
                }
                catch(Exception ex) 
                {
                    // Any exception from the lookups is shown, without sending focus back to the
                    // combo.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Error: Debe ingresar un código o cuenta de cliente válido.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                cbxCodigoCliente.Focus();
            }
        } // Fin de cbxCodigoCliente_Leave()

        /// <summary>
        /// Procedimiento que limpia los datos del cliente cuando el código ingresado no existe.
        /// </summary>
        private void cbxCodigoCliente_TextChanged(object sender, System.EventArgs e)
        {
            // Clears the client block and disables saving when the text is empty or matches
            // neither a client nor a credit account. && binds tighter than ||, so the lookups run
            // only for non-empty text. Each change can run two queries, and a match leaves that
            // record loaded in cCliente or ccCuentaCredito.
            if (cbxCodigoCliente.Text == "" || !cCliente.RecuperarRegistro(cbxCodigoCliente.Text.Trim()) && !ccCuentaCredito.RecuperarRegistro(cbxCodigoCliente.Text.Trim()))
            {
                //Limpiando los datos del cliente.
                txtNombreCliente.Text = "";
                txtApellidoCliente.Text = "";
                txtAtencion.Text = "";
                // Phone fields are reset to their mask text instead of to empty.
                txtTelefono1.Text = "(504) -";
                txtTelefono2.Text = "(504) -";
                txtFax.Text = "(504) -";
                txtCelular.Text = "(504) -";
                txtCorreoElectronico.Text = "";
                //Desactivando envíos.
                cmdCotizar.Enabled = false;
                cmdFacturar.Enabled = false;
                cmdCancelar.Enabled = true;
            }
        }

        /// <summary>
        /// Evento que abre la forma de búsqueda al activar la selección del cliente.
        /// </summary>
        private void cbxCodigoCliente_Enter(object sender, System.EventArgs e)
        {
            // The search dialog opens each time the combo gains focus, over the current client
            // list. The code the dialog returns is written to the combo however the dialog was
            // closed.
            Galnelin.Reportes.frmBusquedaCadena fbcBuscar = new Galnelin.Reportes.frmBusquedaCadena();
            fbcBuscar.Tabla = ((DataSet)cbxCodigoCliente.DataSource).Tables["Clientes"];
            fbcBuscar.ShowDialog();
            cbxCodigoCliente.Value = fbcBuscar.CodigoSeleccionado;
        }

        /// <summary>
        /// Procedimiento que regulariza la tecla ingresada para la selección de la forma de pago.
        /// </summary>
        private void cbxFormaPago_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter moves along a fixed path: pay method, then invoice type, then the manual
            // checkbox.
            if (e.KeyCode == Keys.Return)
            {
                cbxTipoFactura.Focus();
            }
        }

        /// <summary>
        /// Procedimiento que regulariza la tecla ingresada para la selección del tipo de factura.
        /// </summary>
        private void cbxTipoFactura_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.chkManual.Focus();
            }
        }

        /// <summary>
        /// Evento que valida el botón de factura manual según la tecla.
        /// </summary>
        private void chkManual_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Without manual mode, Enter skips the number and date boxes and goes to the
                // purchase order.
                if (!chkManual.Checked) txtNumeroOrdenCompra.Focus();
                else txtNumeroFactura.Focus();
            }
        }

        /// <summary>
        /// Evento que valida automáticamente el checkbox para facturación manual.
        /// </summary>
        private void chkManual_CheckedChanged(object sender, System.EventArgs e)
        {
            // Manual mode unlocks the number and the date and seeds the date from FacturacionDate.
            // Turning it off clears the number, resets the date to the local clock and locks both
            // again.
            if (chkManual.Checked)
            {
                txtFechaEmision.Value = FacturacionDate(ref pscConnection, sSucursal.NumSucursal);
                txtNumeroFactura.Enabled = true;
                txtFechaEmision.Enabled = true;
            }
            else
            {
                txtNumeroFactura.Text = "";
                txtFechaEmision.Value = DateTime.Now;
                txtNumeroFactura.Enabled = false;
                txtFechaEmision.Enabled = false;
            }
        } // Fin de chkManual_CheckedChanged()

        /// <summary>
        /// Evento que habilita el carnet de exoneración cuando la factura es exenta de impuesto.
        /// </summary>
        private void chkExentoImpuesto_CheckedChanged(object sender, System.EventArgs e)
        {
            // Unchecking clears the carnet, which fires its TextChanged and restores the tax.
            if (chkExentoImpuesto.Checked)
            {
                txtCarnetExoneracion.Enabled = true;
            }
            else
            {
                txtCarnetExoneracion.Text = "";
                txtCarnetExoneracion.Enabled = false;
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtNumeroFactura_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtFechaEmision.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtFechaEmision_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtNumeroOrdenCompra.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtNumeroOrdenCompra_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtNumeroOrdenTrabajo.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al grid de detalle al presionar Enter.
        /// </summary>
        private void txtNumeroOrdenTrabajo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter from the work order moves into the grid and starts a line when the grid is
                // empty.
                grdDetalle.Focus();
                // Si no hay registros, agregando un registro, del contrario entrando en modo de edición.
                if (grdDetalle.Rows.Count == 0)
                {
                    // AddNew also adds the detail entry through grdDetalle_AfterRowInsert.
                    grdDetalle.DisplayLayout.Bands[0].AddNew();
                }
                else
                {
                    grdDetalle.ActiveCell = grdDetalle.Rows[0].Cells["codigoproducto"];
                    grdDetalle.PerformAction(UltraGridAction.EnterEditMode, false, false);
                }
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void chkExentoImpuesto_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Without exemption, credit sales go to the credit days and cash sales straight to
                // the seller; with exemption, the carnet comes first.
                if (!chkExentoImpuesto.Checked)
                {
                    if (cbxTipoFactura.Value.ToString() == "Crédito")
                    {
                        txtDiasCredito.Focus();
                        return;
                    }
                    cbxCodigoVendedor.Focus();
                }
                else
                {
                    txtCarnetExoneracion.Focus();
                }
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtCarnetExoneracion_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Same branching after the carnet: credit days for 'Crédito', the seller
                // otherwise.
                if (cbxTipoFactura.Value.ToString() == "Crédito")
                {
                    txtDiasCredito.Focus();
                    return;
                }
                cbxCodigoVendedor.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtDiasCredito_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                cbxCodigoVendedor.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter o abre la búsqueda con F2.
        /// </summary>
        private void cbxCodigoVendedor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                cbxCodigoMecanico.Focus();
            }
            else if (e.KeyCode == Keys.F2) // Buscar código de vendedor.
            {
                // F2 opens a text search over the loaded sellers and writes back the chosen code.
                Galnelin.Reportes.frmBusquedaCadena fbcBuscar = new Galnelin.Reportes.frmBusquedaCadena();
                fbcBuscar.Tabla = ((DataSet)cbxCodigoVendedor.DataSource).Tables["Vendedores"];
                fbcBuscar.ShowDialog();
                cbxCodigoVendedor.Value = fbcBuscar.CodigoSeleccionado;
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter o abre la búsqueda con F2.
        /// </summary>
        private void cbxCodigoMecanico_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtObservaciones.Focus();
            }
            else if (e.KeyCode == Keys.F2) // Buscar código de mecánico
            {
                // Same search, over the loaded mechanics.
                Galnelin.Reportes.frmBusquedaCadena fbcBuscar = new Galnelin.Reportes.frmBusquedaCadena();
                fbcBuscar.Tabla = ((DataSet)cbxCodigoMecanico.DataSource).Tables["Mecanicos"];
                fbcBuscar.ShowDialog();
                cbxCodigoMecanico.Value = fbcBuscar.CodigoSeleccionado;
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtObservaciones_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // From observations the path jumps back up to the client code, which opens the
                // client search through cbxCodigoCliente_Enter.
                cbxCodigoCliente.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter o abre la búsqueda con F2.
        /// </summary>
        private void cbxCodigoCliente_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtNombreCliente.Focus();
            }
            else if (e.KeyCode == Keys.F2)
            {
                // F2 repeats the client search without leaving the combo.
                Galnelin.Reportes.frmBusquedaCadena fbcBuscar = new Galnelin.Reportes.frmBusquedaCadena();
                fbcBuscar.Tabla = ((DataSet)cbxCodigoCliente.DataSource).Tables["Clientes"];
                fbcBuscar.ShowDialog();
                cbxCodigoCliente.Value = fbcBuscar.CodigoSeleccionado;
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtNombreCliente_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtApellidoCliente.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtApellidoCliente_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtAtencion.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtAtencion_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The client fields then follow in screen order up to the e-mail box.
                txtTelefono1.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtTelefono1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtTelefono2.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtTelefono2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtFax.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtFax_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtCelular.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al siguiente control al presionar Enter.
        /// </summary>
        private void txtCelular_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtCorreoElectronico.Focus();
            }
        }

        /// <summary>
        /// Evento que pasa el foco al botón de cotizar al presionar Enter.
        /// </summary>
        private void txtCorreoElectronico_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The path ends on the quote button, not the invoice button.
                this.cmdCotizar.Focus();
            }
        }

        /// <summary>
        /// Procedimiento que valida que se haya seleccionado una opción de pago.
        /// </summary>
        private void cbxFormaPago_Leave(object sender, System.EventArgs e)
        {
            // An empty pay method keeps focus here. A chosen one locks the combo until
            // cmdCancelar_Click, so the card checks in the invoice type handlers see a fixed
            // value.
            if (cbxFormaPago.Text.Trim() == "")
            {
                MessageBox.Show("Error: Debe seleccionar una forma de pago.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                cbxFormaPago.Focus();
            }
            else
                cbxFormaPago.Enabled = false;
        }

        /// <summary>
        /// Evento que recalcula el impuesto y el total cuando se modifica el subtotal.
        /// </summary>
        private void txtSubTotal_ValueChanged(object sender, System.EventArgs e)
        {
            // Tax applies to subtotal minus discount unless a carnet is entered. Example: subtotal
            // 1000, discount 100 and dISV 0.15 give tax 135 and total 1035; with a carnet, tax 0
            // and total 900.
            if (((string)txtCarnetExoneracion.Text) == "")
            {
                txtImpuesto.Value = (txtSubTotal.Value - txtDescuento.Value) * dISV;
            }
            else
            {
                txtImpuesto.Value = 0;
            }
            txtTotal.Value = txtSubTotal.Value - txtDescuento.Value + txtImpuesto.Value;
        }

        /// <summary>
        /// Evento que modifica al impuesto cuando se modifica el descuento.
        /// </summary>
        private void txtDescuento_ValueChanged(object sender, System.EventArgs e)
        {
            // Discount changes use the same recalculation.
            txtSubTotal_ValueChanged(sender, e);
        }

        /// <summary>
        /// Evento que recalcula el impuesto cuando se modifica el número de carnet de exoneración del impuesto.
        /// </summary>
        private void txtCarnetExoneracion_TextChanged(object sender, System.EventArgs e)
        {
            // Entering or clearing a carnet switches the tax between zero and the computed rate.
            txtSubTotal_ValueChanged(sender, e);
        }

        /// <summary>
        /// Procedimiento que valida que exista un número de carnet válido para exoneración del impuesto.
        /// </summary>
        private void txtCarnetExoneracion_Leave(object sender, System.EventArgs e)
        {
            // The carnet box can be focused only while exemption is checked, and then it may not
            // be left empty.
            if (txtCarnetExoneracion.Text.Trim() == "")
            {
                MessageBox.Show("Error: Debe ingresar un número de carnet para establecer la factura como exenta de impuesto.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtCarnetExoneracion.Focus();
            }
        }

        /// <summary>
        /// Procedimiento que realiza los cambios correspondientes cuando se está facturando de contado o crédito.
        /// </summary>
        private void cbxTipoFactura_TextChanged(object sender, System.EventArgs e)
        {
            // Credit is refused for card payments. Otherwise credit unlocks the credit days, loads
            // the city's credit accounts and clears the client code.
            if (cbxTipoFactura.Text == "Crédito")
            {
                if (cbxFormaPago.Text != "Tarj. Crédito")
                {
                    txtDiasCredito.Enabled = true;
                    LlenarComboBox("ClientesCredito");
                    cbxCodigoCliente.Value = "";
                }
                else
                {
                    MessageBox.Show("Error: No puede seleccionar 'Crédito' por la forma de pago seleccionada.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Going back to 'Contado' changes the text again, so this handler runs once
                    // more through the cash branch.
                    cbxTipoFactura.Value = "Contado";
                    cbxTipoFactura.Focus();
                }
            }
            else
            {
                // Cash sales carry 0 credit days, the value cmdFacturar_Click casts and sends.
                txtDiasCredito.Text = "0";
                txtDiasCredito.Enabled = false;
                LlenarComboBox("Clientes");
                // After cash clients are reloaded, the code in the last row of the list is
                // preselected.
                cbxCodigoCliente.Text = cbxCodigoCliente.Rows[cbxCodigoCliente.Rows.Count - 1].Cells[0].Value.ToString();
            }
        }

        /// <summary>
        /// Procedimiento que valida el tipo de facturación de contado o crédito.
        /// </summary>
        private void cbxTipoFactura_Leave(object sender, System.EventArgs e)
        {
            // Repeats the card check on leave. A valid choice locks the combo and fixes tPago and
            // tFactura for the validator.
            if (cbxTipoFactura.Text == "Crédito" && cbxFormaPago.Text == "Tarj. Crédito")
            {
                MessageBox.Show("Error: No puede seleccionar 'Crédito' por la forma de pago seleccionada.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                cbxTipoFactura.Value = "Contado";
                cbxTipoFactura.Focus();
            }
            else
            {
                cbxTipoFactura.Enabled = false;
                // Poniendo campos "Sólo Lectura" si es Venta a Crédito.
                if (cbxTipoFactura.Text == "Crédito")
                {
                    // Credit names come from the account, so they are locked against editing.
                    txtNombreCliente.ReadOnly = true;
                    txtApellidoCliente.ReadOnly = true;
                }
                // Estableciendo la forma de pago y el tipo de factura para las validaciones.
                switch (cbxFormaPago.Text)
                {
                    // Pay method text other than these three leaves tPago unchanged.
                    case "Efectivo":
                        tPago = TiposPago.Efectivo;
                        break;
                    case "Tarj. Crédito":
                        tPago = TiposPago.TarjetaCredito;
                        break;
                    case "Cheque":
                        tPago = TiposPago.Cheque;
                        break;
                }
                switch (cbxTipoFactura.Text)
                {
                    case "Contado":
                        tFactura = TiposFactura.Contado;
                        break;
                    case "Crédito":
                        tFactura = TiposFactura.Credito;
                        break;
                }
            }
        }

        /// <summary>
        /// Evento que habilita los botones de cotizar y facturar según los datos ingresados, cuando se modifica el nombre del cliente.
        /// </summary>
        private void txtNombreCliente_ValueChanged(object sender, System.EventArgs e)
        {
            // Shared enabling rule: a name, at least one detail line and a seller code. Cancelar
            // stays enabled either way.
            if (txtNombreCliente.Text != "" && cdcDetalle.Count > 0 && cbxCodigoVendedor.Text.Trim() != "")
            {
                cmdCotizar.Enabled = true;
                cmdFacturar.Enabled = true;
                cmdCancelar.Enabled = true;
            }
            else
            {
                cmdCotizar.Enabled = false;
                cmdFacturar.Enabled = false;
                cmdCancelar.Enabled = true;
            }
        }

        /// <summary>
        /// Procedimiento que valida los días crédito que se ingresan en la forma de pago.
        /// </summary>
        private void txtDiasCredito_Leave(object sender, System.EventArgs e)
        {
            // Si es mayor de 30 se necesita una autorización.
            if ((int)txtDiasCredito.Value > 30)
            {
                // Mostrar un mensaje de autorización.
                if (MessageBox.Show("Atención: Necesita autorización para poder facturar con esa cantidad de días de crédito.\n\n¿Desea ingresar contraseña de autorización?", "Atención - Validación de días de crédito", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Authorization succeeds when ValidarUsuario returns without an exception; an
                    // exception is shown and focus goes back to the days box.
                    try
                    {
                        frmValidacionUsuario fvUsuario = new frmValidacionUsuario(pscConnection);
                        fvUsuario.ValidarUsuario(sUsuario);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Ocurrió un error al tratar de validar el usuario:\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtDiasCredito.Focus();
                    }
                }
                else
                {
                    // Declining the prompt keeps the user in the days box.
                    txtDiasCredito.Focus();
                    return;
                }
            }
            // Si es menor o igual a 0, se cancela el registro, del contrario todo está bien.
            else if ((int)txtDiasCredito.Value <= 0)
            {
                // Example: 45 days asks for authorization, 30 passes with no prompt, and 0 is
                // rejected here.
                MessageBox.Show("Error: Debe ingresar un número válido de días de crédito.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtDiasCredito.Focus();
            }
        }

        /// <summary>
        /// Procedimiento que valida el código del vendedor ingresado.
        /// </summary>
        private void cbxCodigoVendedor_Leave(object sender, System.EventArgs e)
        {
            Vendedor vVendedor = new Vendedor(ref pscConnection);
            // The seller must exist and belong to this branch; either failure sends focus back and
            // disables saving.
            if (!vVendedor.RecuperarRegistro(cbxCodigoVendedor.Text.Trim()))
            {
                MessageBox.Show("Error: Debe seleccionar un código de vendedor válido.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                cbxCodigoVendedor.Focus();
                cmdCotizar.Enabled = false;
                cmdFacturar.Enabled = false;
                cmdCancelar.Enabled = true;
            }
            else
            {
                if (vVendedor.Sucursal != sSucursal.NumSucursal)
                {
                    MessageBox.Show("Error: Debe seleccionar un código de vendedor válido.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cbxCodigoVendedor.Focus();
                    cmdCotizar.Enabled = false;
                    cmdFacturar.Enabled = false;
                    cmdCancelar.Enabled = true;
                    return;
                }
                // A valid seller re-evaluates the shared enabling rule.
                if (txtNombreCliente.Text != "" && cdcDetalle.Count > 0 && cbxCodigoVendedor.Text.Trim() != "")
                {
                    cmdCotizar.Enabled = true;
                    cmdFacturar.Enabled = true;
                    cmdCancelar.Enabled = true;
                }
                else
                {
                    cmdCotizar.Enabled = false;
                    cmdFacturar.Enabled = false;
                    cmdCancelar.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Procedimiento que valida el código del mecánico ingresado.
        /// </summary>
        private void cbxCodigoMecanico_Leave(object sender, System.EventArgs e)
        {
            // The mechanic is optional. A code, when given, must exist and belong to the branch's
            // city.
            if (cbxCodigoMecanico.Text.Trim() != "")
            {
                Mecanico mMecanico = new Mecanico(ref pscConnection);
                if (!mMecanico.RecuperarRegistro(cbxCodigoMecanico.Text.Trim()))
                {
                    MessageBox.Show("Error: Debe seleccionar un código de mecánico válido.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cbxCodigoMecanico.Focus();
                    cmdCotizar.Enabled = false;
                    cmdFacturar.Enabled = false;
                    cmdCancelar.Enabled = true;
                }
                else if (mMecanico.CodigoCiudad != sSucursal.CCiudad.CodigoCiudad)
                {
                    MessageBox.Show("Error: Debe seleccionar un código de mecánico válido.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cbxCodigoMecanico.Focus();
                    cmdCotizar.Enabled = false;
                    cmdFacturar.Enabled = false;
                    cmdCancelar.Enabled = true;
                }
                else
                {
                    if (txtNombreCliente.Text != "" && cdcDetalle.Count > 0 && cbxCodigoVendedor.Text.Trim() != "")
                    {
                        cmdCotizar.Enabled = true;
                        cmdFacturar.Enabled = true;
                        cmdCancelar.Enabled = true;
                    }
                    else
                    {
                        cmdCotizar.Enabled = false;
                        cmdFacturar.Enabled = false;
                        cmdCancelar.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Antes de desactivar una celda en el grid se verifica que lo ingresado en la celda sea la correcta.
        /// </summary>
        private void grdDetalle_BeforeCellDeactivate(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs when the active cell is about to lose activation, and from grdDetalle_Leave;
            // with no active cell there is nothing to check.
            UltraGridCell ugcCelda = grdDetalle.ActiveCell;
            if (ugcCelda == null)
                return;
            if ((string)ugcCelda.Column.Key == "precioventa")
            {
                // Editing the price resets the discount cell to 0 before the detail gets the new
                // price.
                ugcCelda.Row.Cells["descuento"].Value = "0";
                CotizacionDetalle pdvVenta = (CotizacionDetalle)cdcDetalle[ugcCelda.Row.Index];
                pdvVenta.PrecioVenta = Convert.ToDecimal(ugcCelda.Text);
                if (vFacturacion == null) {
                    vFacturacion = new ValidarFacturacion(pscConnection, sUsuario, tfTipo, tPago, tFactura, UserActual);
                }
                // A price refused by ValidarPrecio cancels leaving the cell and reopens it for
                // editing. ValidarDescuento still runs, and the row total and subtotal are
                // refreshed with whatever price the detail now holds.
                if (!vFacturacion.ValidarPrecio(pdvVenta, null))
                {
                    e.Cancel = true;
                    grdDetalle.ActiveCell = ugcCelda.Row.Cells["precioventa"];
                    grdDetalle.ActiveCell = ugcCelda.Row.Cells["precioventa"];
                    grdDetalle.PerformAction(UltraGridAction.EnterEditMode);
                }
                vFacturacion.ValidarDescuento(pdvVenta, null);
                ugcCelda.Row.Cells["precioventa"].Value = pdvVenta.PrecioVenta;
                grdDetalle.Rows[ugcCelda.Row.Index].Cells["total"].Value = pdvVenta.CalcularTotal();
                this.txtSubTotal.Value = cdcDetalle.CalcularSubTotal();
            }
            else if ((string)ugcCelda.Column.Key == "descuento")
            {
                // The discount branch reads the line through ActiveRow, the row of the active
                // cell.
                CotizacionDetalle pdvVenta = (CotizacionDetalle)cdcDetalle[grdDetalle.ActiveRow.Index];
                ((DetalleVenta)pdvVenta).Descuento = Convert.ToDecimal(ugcCelda.Text);
                if (vFacturacion == null)
                {
                    vFacturacion = new ValidarFacturacion(pscConnection, sUsuario, tfTipo, tPago, tFactura, UserActual);
                }
                // A refused discount cancels leaving the cell, but the totals below are still
                // refreshed.
                if (!vFacturacion.ValidarDescuento(pdvVenta, null))
                {
                    e.Cancel = true;
                }
                txtDescuento.Value = cdcDetalle.CalcularDescuento();
                // The line total shown is CalcularTotal minus discount times quantity: with
                // CalcularTotal 500, discount 10 and quantity 3, the cell shows 470. The cell is
                // then rewritten with the discount the detail now holds.
                grdDetalle.ActiveRow.Cells["total"].Value = (pdvVenta.CalcularTotal() - ((DetalleVenta)pdvVenta).Descuento * (decimal)pdvVenta.Cantidad);
                ugcCelda.Value = ((DetalleVenta)pdvVenta).Descuento;
            }
        }

        /// <summary>
        /// Procedimiento que selecciona el contenido de la fecha de emisión al entrar al control.
        /// </summary>
        private void txtFechaEmision_Enter(object sender, System.EventArgs e)
        {
            // Selecting the whole date lets typing replace it outright.
            this.txtFechaEmision.SelectAll();
        }

        /// <summary>
        /// Procedimiento que valida la celda activa al salir del grid.
        /// </summary>
        private void grdDetalle_Leave(object sender, System.EventArgs e)
        {
            // Runs the cell check when focus leaves the grid. The CancelEventArgs is created here,
            // so a Cancel set by the check does not stop focus from leaving.
            grdDetalle_BeforeCellDeactivate(this, new System.ComponentModel.CancelEventArgs());
        }

        /// <summary>
        /// Procedimiento que valida si se ha introducido un valor al código de factura.
        /// </summary>
        private void txtNumeroFactura_Leave(object sender, System.EventArgs e)
        {
            // In manual mode an empty number keeps focus in the box; without manual mode the box
            // is disabled and this check lets focus go.
            if (txtNumeroFactura.Text == "" && chkManual.Checked)
            {
                txtNumeroFactura.Focus();
            }
        }

        // Propiedades públicas
        public string NumeroCotizacion
        {
            get
            {
                // Returns the number of the last quote saved in this form, or null if none was
                // saved.
                return sCotizacion;
            }
        }
    }
}
