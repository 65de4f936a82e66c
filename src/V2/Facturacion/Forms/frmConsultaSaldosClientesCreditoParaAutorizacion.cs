/*
 * Shows a credit customer's accounts with their limit, balance and overdue totals, and lets the
 * user authorize a sale or cancel. Each constructor binds the grid to dtDetalle, adds sum
 * summaries for decimal columns, then fills the table from a PostgreSQL function keyed by the
 * customer code. Authorizing first checks the logged-in user's level 15 rights for the branch. If
 * that check fails, it falls back to a password dialog. On success it records the authorizing
 * employee in Pro_EmpleadoAutoriza and sets DialogResult to OK. F5 and F12 pressed on the grid,
 * the buttons or the total editor trigger authorize and cancel.
 */
#region

using System;
using System.Data;
using System.Windows.Forms;
using Galnelin.Core;
using Galnelin.Core.Users_Login;
using Galnelin.Reportes;
using Devart.Data.PostgreSql;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;

#endregion

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmConsultaSaldosClientesCreditoParaAutorizacion : Form
    {
        private PgSqlConnection psConnection;
        private string sSucursal;
        private string sUser;
        private ClienteCredito ccClienteCredito;
        private UsersLogin UserActual;
        /// <summary>
        /// Grid data source for the whole form lifetime; it is cleared and refilled in place, so
        /// the grid binding set in the constructors stays valid.
        /// </summary>
        private DataTable dtDetalle = new DataTable("dt1");

        /// <summary>
        /// Set to the authorizing employee's trimmed code just before DialogResult becomes OK; it
        /// stays null if the form closes any other way.
        /// </summary>
        public string Pro_EmpleadoAutoriza { get; set; }

        /// <summary>
        /// Constructor for a sale: shows the total to invoice but no warning banner.
        /// </summary>
        public frmConsultaSaldosClientesCreditoParaAutorizacion(PgSqlConnection pConnection, ClienteCredito pClienteCredito, string pSucursal, string pUser, decimal TotalAFacturar, UsersLogin pUserActual)
        {
            InitializeComponent();
            psConnection = pConnection;
            UserActual = pUserActual;
            sSucursal = pSucursal;
            txtTotalAFacturar.Value = TotalAFacturar;
            ccClienteCredito = pClienteCredito;
            sUser = pUser;
            grdDetalle.DataSource = dtDetalle;

            // Adds a sum summary for each band column whose DataType is decimal, so the footer
            // shows per-column totals formatted with two decimals.
            foreach (UltraGridColumn Ugc in grdDetalle.DisplayLayout.Bands[0].Columns)
            {
                if (Ugc.DataType == typeof(decimal))
                {
                    SummarySettings S3 = grdDetalle.DisplayLayout.Bands[0].Summaries.Add(SummaryType.Sum, Ugc); ;
                    S3.Appearance.TextHAlign = HAlign.Right;
                    S3.DisplayFormat = "{0:#,##0.00}";
                }
            }

            // Data is loaded last, after the summaries exist and ccClienteCredito is assigned,
            // because the customer code comes from that field.
            CargarDatosCuentaDelCliente(ccClienteCredito.CodigoCliente);
        }

        /// <summary>
        /// Variant that also receives the overdue and over-limit flags to choose a warning banner.
        /// </summary>
        public frmConsultaSaldosClientesCreditoParaAutorizacion(PgSqlConnection pConnection, ClienteCredito pClienteCredito, string pSucursal, string pUser, decimal TotalAFacturar, bool pSaldosVencidos, bool pExcedeLimiteCredito, UsersLogin pUserActual)
        {
            InitializeComponent();
            psConnection = pConnection;
            UserActual = pUserActual;
            sSucursal = pSucursal;
            txtTotalAFacturar.Value = TotalAFacturar;
            ccClienteCredito = pClienteCredito;
            sUser = pUser;
            grdDetalle.DataSource = dtDetalle;
            foreach (UltraGridColumn Ugc in grdDetalle.DisplayLayout.Bands[0].Columns)
            {
                if (Ugc.DataType == typeof(decimal))
                {
                    SummarySettings S3 = grdDetalle.DisplayLayout.Bands[0].Summaries.Add(SummaryType.Sum, Ugc); ;
                    S3.Appearance.TextHAlign = HAlign.Right;
                    S3.DisplayFormat = "{0:#,##0.00}";
                }
            }
            // All three labels share one location, so at most one is made visible and the combined
            // one takes priority; with both flags true only the combined label shows, with neither
            // none shows.
            if (pSaldosVencidos & pExcedeLimiteCredito)
            {
                lblSaldosVencidosExcedeLimiteCredito.Visible = true;
            }
            else if (pSaldosVencidos)
            {
                lblSaldosVencidos.Visible = true;
            }
            else if (pExcedeLimiteCredito)
            {
                lblExcedeLimiteCredito.Visible = true;
            }

            CargarDatosCuentaDelCliente(ccClienteCredito.CodigoCliente);
        }

        /// <summary>
        /// Variant for a plain lookup with no sale: the total is set to zero and hidden along with
        /// its label.
        /// </summary>
        public frmConsultaSaldosClientesCreditoParaAutorizacion(PgSqlConnection pConnection, ClienteCredito pClienteCredito, string pSucursal, string pUser, UsersLogin pUserActual)
        {
            InitializeComponent();
            psConnection = pConnection;
            UserActual = pUserActual;
            sSucursal = pSucursal;
            txtTotalAFacturar.Value = 0;
            txtTotalAFacturar.Visible = false;
            lblTotalAFacturar.Visible = false;
            ccClienteCredito = pClienteCredito;
            sUser = pUser;
            grdDetalle.DataSource = dtDetalle;
            foreach (UltraGridColumn ugc in grdDetalle.DisplayLayout.Bands[0].Columns)
            {
                if (ugc.DataType == typeof(decimal))
                {
                    SummarySettings summarySettings = grdDetalle.DisplayLayout.Bands[0].
                        Summaries.Add(SummaryType.Sum, ugc);
                    summarySettings.Appearance.TextHAlign = HAlign.Right;
                    summarySettings.DisplayFormat = "{0:#,##0.00}";
                }
            }
            CargarDatosCuentaDelCliente(ccClienteCredito.CodigoCliente);
        }

        /// <summary>
        /// Runs the stored function with the customer code as a VarChar parameter; Clear comes
        /// before Fill so a reload replaces rows instead of appending to them.
        /// </summary>
        private void CargarDatosCuentaDelCliente(string codigocliente)
        {
            var dtCuentasClientes = new PgSqlCommand("select * from autorizaciones_precio.sp_devuelve_saldos_clientes_credito_resumen_para_autorizacion (:codigocliente)", psConnection);
            dtCuentasClientes.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = codigocliente;
            var da = new PgSqlDataAdapter(dtCuentasClientes);
            dtDetalle.Clear();
            da.Fill(dtDetalle);
        }

        /// <summary>
        /// Only the verestadocuenta button column reacts; it opens the account statement for that
        /// row's cuentacredito, dated with Tools.Now(psConnection), in a non-modal viewer owned by
        /// this form.
        /// </summary>
        private void grdDetalle_ClickCellButton(object sender, CellEventArgs e)
        {
            if (e.Cell.Column.Key == "verestadocuenta")
            {
                var cuentaClienteObtenida = e.Cell.Row.Cells["cuentacredito"].Value.ToString();
                var rptDetalleEstadoCuenta = new rptEstadoCuentaCliente(psConnection, sSucursal, cuentaClienteObtenida, Tools.Now(psConnection));
                var frmVerEstadocuentaCliente = new frmReporteador(rptDetalleEstadoCuenta);
                frmVerEstadocuentaCliente.Show(this);
            }
        }

        private void cmdCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cmdAutorizar_Click(object sender, EventArgs e)
        {
            try
            {
                // The same level 15 and trimmed branch code are passed to the password dialog
                // below, so both paths check the same authorization level.
                if (UserActual.TieneAutorizacionEnEsteNivel(UserActual.CodigoEmpleado.Trim(), 15, sSucursal.Trim()))
                {
                    Pro_EmpleadoAutoriza = UserActual.CodigoEmpleado.Trim();
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    // Thrown only to reach the catch below, so a missing manager level falls
                    // through to the password prompt. Any GalnelinException raised by the
                    // permission check does the same; other exception types escape the handler.
                    throw new GalnelinException("El empleado actualmente logueado no tiene permisos de Gerencia, solicite autorizacion de Gerencia.");
                }
            }
            catch (GalnelinException)
            {
                var frmValidarNivelAutorizacionConClave =
                    new frmValidarNivelAutorizacionConClave(psConnection, 15, sSucursal.Trim());
                // If the dialog does not return OK, an error is shown and no DialogResult is set,
                // so this form stays open and the user can retry or cancel.
                if (frmValidarNivelAutorizacionConClave.ShowDialog(this) == DialogResult.OK)
                {
                    Pro_EmpleadoAutoriza = frmValidarNivelAutorizacionConClave.CodigoEmpleadoSeleccionado;
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    AlertasSistema.Error("Usted no tiene los permisos necesarios para realizar esta tarea. Debe solicitar Autorización.");
                }
            }
        }

        /// <summary>
        /// Activated fires each time the form regains focus, so the active row is reset to the
        /// first row whose cuentacredito matches the customer's CuentaCredito; if none matches, the
        /// active row is left unchanged.
        /// </summary>
        private void frmConsultaSaldosClientesCreditoParaAutorizacion_Activated(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in grdDetalle.Rows)
            {
                if (row.Cells["cuentacredito"].Value.ToString() == ccClienteCredito.CuentaCredito)
                {
                    grdDetalle.ActiveRow = row;
                    break;
                }
            }
        }

        /// <summary>
        /// Shared KeyDown handler wired to the grid, both buttons and the total editor; the
        /// KeyEventArgs are passed on as EventArgs, which both click handlers ignore.
        /// </summary>
        private void grdDetalle_KeyDown_1(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    cmdAutorizar_Click(sender, e);
                    break;
                case Keys.F12:
                    cmdCancelar_Click(sender, e);
                    break;
                default:
                    break;
            }
        }
    }
}
