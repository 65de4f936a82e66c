/*
 * Shows a customer's recent call-center quotations and returns the one the user picks. The
 * constructor fills the cotizaciones table through a PostgreSQL function, and activating a
 * quotation row refills the producto table with that quotation's lines. Both tables live in
 * dsCotizacionesRecientes1, which the two grids are bound to. Picking a quotation, by its
 * Recuperar cell button or by Enter, stores its numero and closes with DialogResult.OK. Escape
 * closes with Abort.
 */
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Linq;
using System.Windows.Forms;
using Core.Clases.CajaDialogo;
using Core.Lealtad.Clases;
using Galnelin.Core;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmRecuperarCotizacionesDeCallCenter : Form
    {
        PgSqlConnection psConnection;
        TipoClienteSolicitado TipoCliente;
        ClienteLealtad pClienteLealtad;
        ClienteCredito pClienteCredito;
        String pNumeroCotizacionSeleccionada;
        /// <summary>
        /// Stays null unless a quotation was picked, so callers should read it only after an OK
        /// result.
        /// </summary>
        public String NumeroCotizacionSeleccionada { get { return pNumeroCotizacionSeleccionada; } }

        /// <summary>
        /// The values match the literals 1 and 2 sent as p_tipo_cliente in the load query.
        /// </summary>
        public enum TipoClienteSolicitado
        {
            ClienteLealtad = 1,
            ClienteCredito = 2
        }

        /// <summary>
        /// Defaults to a loyalty customer, so CodigoCliente must be convertible to Int32.
        /// </summary>
        public frmRecuperarCotizacionesDeCallCenter(PgSqlConnection pConnection, object CodigoCliente)
            : this(pConnection, CodigoCliente, TipoClienteSolicitado.ClienteLealtad)
        {
        }

        public frmRecuperarCotizacionesDeCallCenter(PgSqlConnection pConnection, object CodigoCliente, TipoClienteSolicitado pTipoCliente)
        {
            InitializeComponent();
            psConnection = pConnection;
            TipoCliente = pTipoCliente;

            // TipoCliente must be assigned before this call, because the switch reads the field,
            // not the parameter passed here.
            CargarCotizacionesCliente(CodigoCliente, pTipoCliente);
        }

        private void CargarCotizacionesCliente(object CodigoCliente, TipoClienteSolicitado pTipoCliente)
        {
            // An enum value outside the two cases loads nothing and leaves the quotation grid
            // empty.
            switch (TipoCliente)
            {
                case TipoClienteSolicitado.ClienteLealtad:
                    pClienteLealtad = new ClienteLealtad(psConnection);
                    // This runs outside the try, so a non-numeric code or a lookup failure throws
                    // out of the constructor instead of showing the error dialog.
                    pClienteLealtad.RecuperarRegistro(Convert.ToInt32(CodigoCliente));

                    try
                    {
                        // Fill appends rows, so the table is cleared first to avoid keeping rows
                        // from an earlier load.
                        dsCotizacionesRecientes1.cotizaciones.Clear();

                        PgSqlCommand cmCommand = new PgSqlCommand("select* from public.ft_carga_cotizaciones_recientes_cliente (:p_tipo_cliente, :p_codigo_cliente);", psConnection);

                        cmCommand.Parameters.Add("p_tipo_cliente", PgSqlType.Int).Value = 1;
                        // A loyalty customer is identified by ClienteID, sent as text because the
                        // parameter is VarChar.
                        cmCommand.Parameters.Add("p_codigo_cliente", PgSqlType.VarChar).Value = pClienteLealtad.ClienteID.ToString();

                        PgSqlDataAdapter daAdapter = new PgSqlDataAdapter(cmCommand);

                        daAdapter.Fill(dsCotizacionesRecientes1.cotizaciones);
                    }
                    catch (Exception ex)
                    {
                        global::Core.Clases.CajaDialogo.CajaDialogo.Error("¡No se pudo cargar el detalle de cotizaciones!", ex);
                    }
                    break;
                case TipoClienteSolicitado.ClienteCredito:

                    pClienteCredito = new ClienteCredito(psConnection);
                    // Like the loyalty lookup, this sits outside the try, so its failures also
                    // escape the constructor.
                    pClienteCredito.RecuperarRegistro(CodigoCliente.ToString());

                    try
                    {
                        dsCotizacionesRecientes1.cotizaciones.Clear();

                        PgSqlCommand cmCommand = new PgSqlCommand("select* from public.ft_carga_cotizaciones_recientes_cliente (:p_tipo_cliente, :p_codigo_cliente);", psConnection);

                        cmCommand.Parameters.Add("p_tipo_cliente", PgSqlType.Int).Value = 2;
                        // A credit customer is identified by CuentaCredito, not by the code that
                        // was passed in.
                        cmCommand.Parameters.Add("p_codigo_cliente", PgSqlType.VarChar).Value = pClienteCredito.CuentaCredito;

                        PgSqlDataAdapter daAdapter = new PgSqlDataAdapter(cmCommand);

                        daAdapter.Fill(dsCotizacionesRecientes1.cotizaciones);
                    }
                    catch (Exception ex)
                    {
                        global::Core.Clases.CajaDialogo.CajaDialogo.Error("¡No se pudo cargar el detalle de cotizaciones!", ex);
                    }
                    break;
            }
        }

        private void grDetalleCotizaciones_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                // With no active row, the producto table is not cleared and keeps the lines from
                // the previous quotation.
                if (grDetalleCotizaciones.ActiveRow != null)
                {
                    dsCotizacionesRecientes1.producto.Clear();

                    PgSqlCommand cmCommand = new PgSqlCommand("select * from public.ft_recupera_detalle_productos_cotizacion_reciente_call_center (:p_num_cotizacion);", psConnection);

                    cmCommand.Parameters.Add("p_num_cotizacion", PgSqlType.VarChar).Value = grDetalleCotizaciones.ActiveRow.Cells["numero"].Value.ToString();

                    PgSqlDataAdapter daAdapter = new PgSqlDataAdapter(cmCommand);

                    daAdapter.Fill(dsCotizacionesRecientes1.producto);
                }
            }
            catch (Exception ex)
            {
                global::Core.Clases.CajaDialogo.CajaDialogo.Error("¡No se pudo recuperar el detalle de productos de la cotizacion!", ex);
            }
        }

        /// <summary>
        /// Only the "recuperar" button column acts. The number comes from the clicked row, which
        /// need not be the active row.
        /// </summary>
        private void grDetalleCotizaciones_ClickCellButton(object sender, CellEventArgs e)
        {
            switch (e.Cell.Column.Key)
            {
                case "recuperar":
                    pNumeroCotizacionSeleccionada = e.Cell.Row.Cells["numero"].Value.ToString();
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Handles KeyDown for the form, the label and both grids. Enter picks the active quotation
        /// the same way the cell button does, and does nothing when no row is active.
        /// </summary>
        private void ultraLabel1_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Escape)
            {
                DialogResult = System.Windows.Forms.DialogResult.Abort;
                this.Close();
                return;
            }

            if (e.KeyCode ==  Keys.Return)
            {
                if (grDetalleCotizaciones.ActiveRow != null)
                {
                    pNumeroCotizacionSeleccionada = grDetalleCotizaciones.ActiveRow.Cells["numero"].Value.ToString();
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
            }
        }
    }
}
