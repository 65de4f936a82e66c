/*
 * Looks up an invoice by number, checks whether it may be pre-annulled, and records a
 * pre-annulment with a motive, an observation and an authorizing employee. The constructor fills
 * the dataset table bound to the motive combo from a database function. The search handler checks
 * the invoice and sets PuedeAnular, which the pre-annul handler requires before it opens an
 * authorization dialog and calls the invoice's PreAnularFactura. The new handler clears the form
 * and PuedeAnular, and a shared key handler maps F6, F7, F8 and F12 to these actions.
 */
using System;
using System.Data.Common;
using Devart.Data.PostgreSql;
using Galnelin.Core;
using Infragistics.Win.UltraWinGrid;
using Core.Clases.CajaDialogo;
using Core.Clases.DatosSistema;
using Core.Clases.Productos;
using Core.Clases.RecibirProductoTransito;
using Core.Clases.Reportes;
using Core.Clases.Ventas;
using RaldeVan.Clases;

namespace Galnelin.Bodega {
    public partial class frmPreAnularFacturas : System.Windows.Forms.Form {
        #region Metodos

        /// <summary>
        /// Connection passed in by the caller; every query and each Factura object on this form
        /// uses it.
        /// </summary>
        PgSqlConnection psConnection;
        /// <summary>
        /// Branch passed in by the caller; it is only forwarded to the authorization dialog.
        /// </summary>
        string sSucursalActual;
        Galnelin.Core.Users_Login.UsersLogin UsuarioLogueado;
        /// <summary>
        /// Set to true only by a search that passes every check; false after construction, after
        /// any failed search and after the form is cleared.
        /// </summary>
        bool PuedeAnular;

        public frmPreAnularFacturas(PgSqlConnection pConnection, string pSucursalAcual,
            Galnelin.Core.Users_Login.UsersLogin pUsuarioLogin)
        {
            InitializeComponent();
            psConnection = pConnection;
            sSucursalActual = pSucursalAcual;
            UsuarioLogueado = pUsuarioLogin;
            PuedeAnular = false;
            // Runs after InitializeComponent so that the dataset bound to cbxMotivo already
            // exists.
            CargarMotivosPreanulacion();
        }

        private void CargarMotivosPreanulacion() {
            try {
                PgSqlDataAdapter psMotivos =
                    new PgSqlDataAdapter(new PgSqlCommand(
                        "select * from public.ft_cargar_detalle_motivos_pre_anular_factura();", psConnection));
                // Clearing first keeps rows from being duplicated if the list is loaded again.
                dsMotivosPreAnulacionFacturas1.motivos_preanulacion.Clear();
                psMotivos.Fill(dsMotivosPreAnulacionFacturas1.motivos_preanulacion);
            }
            catch (Exception ex) {
                // On failure the combo stays empty, so no motive can be picked and cmdAnular_Click
                // stops at its motive check.
                CajaDialogo.Error("No se pudo cargar el detalle de motivos para la preanulacion de Facturas! ", ex);
            }
        }

        #endregion

        /// <summary>
        /// Wired only to cmdBuscar's KeyDown, so F6 pressed while that button has focus runs a
        /// search.
        /// </summary>
        private void ultraTextEditor1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode == System.Windows.Forms.Keys.F6) {
                cmdBuscar_Click(sender, new System.EventArgs());
            }
        }

        private void cmdBuscar_Click(object sender, System.EventArgs e) {
            // Empty input shows the red "not found" indicators and blocks pre-annulment without
            // querying the database.
            if (string.IsNullOrEmpty(txtFactura.Text)) {
                ncCancelPicture.Visible = true;
                ncCancelLabel.Visible = true;
                ncCancelLabel.Text = "Ingrese un número de Factura!";
                ucSuccessLabel.Visible = false;
                ucSuccessPicture.Visible = false;
                PuedeAnular = false;
                return;
            }
            Galnelin.Core.Factura factura = new Galnelin.Core.Factura(ref psConnection);
            // The number is trimmed before lookup, so surrounding spaces do not cause a miss.
            if (factura.RecuperarRegistro(txtFactura.Text.Trim())) {
                if (factura.Nula) {
                    ncCancelPicture.Visible = true;
                    ncCancelLabel.Visible = true;
                    ncCancelLabel.Text = "Esta factura ya fue Anulada!";
                    ucSuccessLabel.Visible = false;
                    ucSuccessPicture.Visible = false;
                    PuedeAnular = false;
                    return;
                }
                if (factura.FacturaPreAnulada) {
                    ncCancelPicture.Visible = true;
                    ncCancelLabel.Visible = true;
                    ncCancelLabel.Text = "Esta factura ya fue Pre Anulada!";
                    ucSuccessLabel.Visible = false;
                    ucSuccessPicture.Visible = false;
                    PuedeAnular = false;
                    return;
                }
                // This check and the accounting check below only show a dialog and return, leaving
                // the indicators, the fields and PuedeAnular as they were before this search.
                if (TieneComisionPagada(factura.NumeroFactura)) {
                    CajaDialogo.Error("Esta factura tiene una comisión pagada!\nNo se puede Anular ni Pre Anular ésta Factura.\nDebe hacer una devolución");
                    return;
                }
                if (factura.ProcesadoContablemente) {
                    CajaDialogo.Error("Esta factura ya fue contabilizada!\nNo se puede Anular ni Pre Anular.\nDebe hacer una devolución");
                    return;
                }
                ncCancelPicture.Visible = false;
                ncCancelLabel.Visible = false;
                ucSuccessLabel.Visible = true;
                ucSuccessPicture.Visible = true;
                ucSuccessLabel.Text = "Factura Encontrada!";
                PuedeAnular = true;
                txtNombreEnLaFactura.Text = factura.NombreCliente;
                // Formats with grouping and at most two decimals, so 12345.6 becomes 12,345.6 and
                // 1000 becomes 1,000 under a culture that groups with commas.
                txtValorTotalFactura.Text = string.Format("{0:#,##0.##}", factura.Total);
                cbxMotivo.Focus();
                // Locks the number so the invoice that was checked is the one pre-annulled;
                // cmdNuevo_Click unlocks it.
                txtFactura.ReadOnly = true;
            }
            else {
                ncCancelPicture.Visible = true;
                ncCancelLabel.Visible = true;
                ncCancelLabel.Text = "Factura No Encontrada!";
                ucSuccessLabel.Visible = false;
                ucSuccessPicture.Visible = false;
                PuedeAnular = false;
            }
        }

        /// <summary>
        /// Asks a database function whether the invoice has a paid commission and converts its
        /// single result to a bool.
        /// </summary>
        private bool TieneComisionPagada(string pNumeroFactura) {
            bool retorno = false;
            try {
                PgSqlCommand psComando = new PgSqlCommand("select * from public.v2_dev_true_comision_pagada(:p_num_fact);", psConnection);
                psComando.Parameters.Add("p_num_fact", PgSqlType.VarChar).Value = pNumeroFactura;
                retorno = Convert.ToBoolean(psComando.ExecuteScalar());                
            }
            catch (Exception ex) {
                // On any error the alert is shown and the method returns false, so the search goes
                // on as if no commission were paid.
                AlertasSistema.Error("No se pudo recuperar los datos para éste procedimiento" + ex.Message + ex.Source + ex.StackTrace);
            }
            return retorno;
        }

        /// <summary>
        /// Shared by the form, txtFactura, cbxMotivo, txtObservaciones, cmdAnular and cmdCancelar,
        /// so the function keys work from any of them.
        /// </summary>
        private void cbxMotivo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            switch (e.KeyCode) {
                case System.Windows.Forms.Keys.Return:
                    // Enter is turned into Tab so it moves focus to the next control.
                    System.Windows.Forms.SendKeys.Send("{TAB}");
                    break;
                case System.Windows.Forms.Keys.F6:
                    cmdBuscar_Click(sender, new System.EventArgs());
                    break;
                case System.Windows.Forms.Keys.F7:
                    cmdAnular_Click(sender, new System.EventArgs());
                    break;
                case System.Windows.Forms.Keys.F8:
                    cmdNuevo_Click(sender, new System.EventArgs());
                    break;
                case System.Windows.Forms.Keys.F12:
                    cmdCancelar_Click(sender, new System.EventArgs());
                    break;
            }
        }

        /// <summary>
        /// Filled from the authorization dialog just before PreAnularFactura is called.
        /// </summary>
        string CodigoEmpleadoAutoriza;

        int pMotivo;
        string pObservaciones;

        private void cmdAnular_Click(object sender, System.EventArgs e) {
            // Value is a boxed int only when a row from the bound list is chosen; typed text that
            // matches no row fails here.
            if (string.IsNullOrEmpty(cbxMotivo.Text) || !(cbxMotivo.Value is int)) {
                    CajaDialogo.Error("Debe seleccionar un Motivo Valido!");
                return;
            }
            if (string.IsNullOrEmpty(txtObservaciones.Text)) {
                CajaDialogo.Error("Debe escribir una observacion!");
                txtObservaciones.Focus();
                return;
            }
            if (CajaDialogo.Question("Desea Pre Anular ésta Factura?") != System.Windows.Forms.DialogResult.Yes) {
                return;
            }
            try
            {
                // Repeats the paid-commission check at save time, using the untrimmed text of
                // txtFactura; any query error stops the action.
                PgSqlCommand psComando = new PgSqlCommand("select * from public.v2_dev_true_comision_pagada(:p_num_cambiodev);", psConnection);
                psComando.Parameters.Add("p_num_cambiodev", PgSqlType.VarChar).Value = txtFactura.Text;
                if (Convert.ToBoolean(psComando.ExecuteScalar()))
                {
                    AlertasSistema.Error("¡No se puede Marcar éste Documento para ser Anulado! \nHay una Comisión Pagada Asociada a él.");
                    return;
                }

            }
            catch (Exception ex)
            {
                AlertasSistema.Error(ex.Message);
                return;
            }
            // When no successful search came first, the confirmation and the query above have
            // already run and nothing further happens.
            if (PuedeAnular) {
                Galnelin.Core.Factura factura = new Galnelin.Core.Factura(ref psConnection);
                // The invoice is loaded again so PreAnularFactura is called on a fresh object.
                factura.RecuperarRegistro(txtFactura.Text.Trim());
                Galnelin.Bodega.V2.Facturacion.Forms.frmAutorizarCambioDevolucion frmAutorizar =
                    new V2.Facturacion.Forms.frmAutorizarCambioDevolucion(psConnection, sSucursalActual,
                        UsuarioLogueado, txtFactura.Text.Trim(), txtObservaciones.Text, (int)cbxMotivo.Value);
                if (frmAutorizar.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    CodigoEmpleadoAutoriza = frmAutorizar.pCodigoEmpleado.Trim();
                    // Motive and observations are taken from the dialog rather than from this
                    // form's controls, so whatever the dialog returns is what gets saved.
                    pMotivo = frmAutorizar.MotivoID;
                    pObservaciones = frmAutorizar.Observaciones;
                    if (factura.PreAnularFactura(txtFactura.Text, pObservaciones, pMotivo,
                        CodigoEmpleadoAutoriza))
                    {
                        CajaDialogo.Information("Factura Pre Anulada!");
                        // After a successful save the form is cleared for the next invoice; on
                        // failure the fields stay as they were.
                        cmdNuevo_Click(sender, new System.EventArgs());
                    }
                }
            }
        }

        private void cmdCancelar_Click(object sender, System.EventArgs e) {
            // Lets a caller that opened this form with ShowDialog see that it was closed through
            // Cancel.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Returns the form to its starting state: the number unlocked and empty, indicators
        /// hidden, fields cleared and PuedeAnular false.
        /// </summary>
        private void cmdNuevo_Click(object sender, System.EventArgs e) {
            txtFactura.ReadOnly = false;
            ncCancelPicture.Visible = false;
            ncCancelLabel.Visible = false;
            ucSuccessLabel.Visible = false;
            ucSuccessPicture.Visible = false;
            ucSuccessLabel.Text = "Factura Encontrada!";
            txtFactura.Text = "";
            txtNombreEnLaFactura.Text = "";
            txtValorTotalFactura.Text = "";
            txtObservaciones.Text = "";
            cbxMotivo.Text = "";
            PuedeAnular = false;
            txtFactura.Focus();
        }
    }
}
