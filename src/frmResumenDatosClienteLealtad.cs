/*
 * Shows a summary card for one loyalty customer. Loading the form fills the header with the
 * customer's name and colors it by tier. It then reads one row from
 * lealtad.sp_devuelve_resumen_cliente_lealtad into the labels and starts a background worker that
 * fills the points label using a connection of its own. The form holds a second connection, copied
 * from the caller's, which the summary query and the update window opened by button1 both use.
 * Pressing Escape in a handler wired to the form, a panel or a button closes the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Core.Lealtad.Clases;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinEditors;
using Galnelin.Bodega.V2.Facturacion.Forms;


namespace Galnelin.Bodega
{
    public partial class frmResumenDatosClienteLealtad : Form
    {
        /// <summary>
        /// Opened in the constructor and kept for the form's lifetime; the summary query runs on it
        /// and button1 passes it by ref to the update window.
        /// </summary>
        private PgSqlConnection psConnection;
        private ClienteLealtad clClienteLealtad;
        private string sSucursal;

        public frmResumenDatosClienteLealtad(PgSqlConnection pConnection, ClienteLealtad pCliente, string pSucursal)
        {
            Form.CheckForIllegalCrossThreadCalls = false;

            InitializeComponent();

            // A new connection is built from the caller's connection string, with Password copied
            // separately, so this form does not run its commands on the caller's connection
            // object.
            psConnection = new PgSqlConnection(pConnection.ConnectionString);
            psConnection.Password = pConnection.Password;
            psConnection.Open();

            clClienteLealtad = pCliente;
            sSucursal = pSucursal;
        }

        private void frmResumenDatosClienteLealtad_Load(object sender, EventArgs e)
        {
            CargarDatosClienteLealtad(clClienteLealtad);
        }

        /// <summary>
        /// The parameter has the same name as the field, so inside this method clClienteLealtad
        /// means the argument; Load passes the field itself.
        /// </summary>
        private void CargarDatosClienteLealtad(ClienteLealtad clClienteLealtad)
        {
            //Verificar que la conexion este abierta
            if (psConnection.State != ConnectionState.Open)
                psConnection.Open();

            //Nombre cliente
            lblNombreClienteTipoCliente.Text = clClienteLealtad.Nombres + " " + clClienteLealtad.Apellido1 + " " + clClienteLealtad.Apellido2;

            //Cambiar tarjeta
            switch (clClienteLealtad.Tipo_Cliente)
            {
                // Only EXCLUSIVO and EXPERTO are handled. Any other tier keeps the red gradient
                // from the designer and the "Tipo Cliente" text. The hidden lblExclusivo and
                // lblExperto labels serve only as color sources.
                case ClienteLealtad.TipoCliente_Lealtad.EXCLUSIVO:
                    lblNombreClienteTipoCliente.Appearance.BackColor = lblExclusivo.Appearance.BackColor;
                    lblNombreClienteTipoCliente.Appearance.BackColor2 = lblExclusivo.Appearance.BackColor2;
                    lblTipoCliente.Text = "Exclusivos Club";
                    break;

                case ClienteLealtad.TipoCliente_Lealtad.EXPERTO:
                    lblNombreClienteTipoCliente.Appearance.BackColor = lblExperto.Appearance.BackColor;
                    lblNombreClienteTipoCliente.Appearance.BackColor2 = lblExperto.Appearance.BackColor2;
                    lblTipoCliente.Text = "Expertos Club";
                    break;

            }

            //Cargar Resumen de cliente-lealtad
            PgSqlCommand cmd = new PgSqlCommand(
            "select nombre_cliente ,\r\n" +
            "                                  tarjetaid ,\r\n" +
            "                                  cumpleanios ,\r\n" +
            "                                  edad ,\r\n" +
            "                                  visita_cada ,\r\n" +
            "                                  ultima_visita ,\r\n" +
            "                                  compra_promedio ,\r\n" +
            "                                  compra_el_porciento_de_veces ,\r\n" +
            "                                  compra_tanto_de_total_compras ,\r\n" +
            "                                  tipo_cliente ,\r\n" +
            "                                  miembro_desde ,\r\n" +
            "                                  miembro_actualizado ,\r\n" +
            "                                  fecha_miembro_actualizado \r\n" +
            "                           from lealtad.sp_devuelve_resumen_cliente_lealtad( :clienteid )", psConnection);


            cmd.Parameters.Add("clienteid", PgSqlType.Int).Value = clClienteLealtad.ClienteID;

            PgSqlDataReader pdr = cmd.ExecuteReader();
            // Only the first row is read. With no row, every label keeps its designer text except
            // the header, which keeps the name joined above. Columns 1 (tarjetaid) and 9
            // (tipo_cliente) are not used.
            if (pdr.Read())
            {
                // This replaces the name joined from the customer object with the name the
                // database returns.
                lblNombreClienteTipoCliente.Text = pdr.GetString(0);
                // Hypothetical columns "12 Marzo" and "35" give "12 Marzo / 35 años".
                lblCumpleanios.Text = pdr.GetString(2) + " / " + pdr.GetString(3) + " años";
                lblVisitaCada.Text = pdr.GetString(4);
                lblUltimaVisita.Text = pdr.GetString(5);
                lblCompraPromedio.Text = pdr.GetString(6);
                lblCompraPorciento.Text = pdr.GetString(7);
                lblCompraTantodeTotalVisitas.Text = pdr.GetString(8);
                lblMiembroDesde.Text = pdr.GetString(10);

                // When miembro_actualizado is false, an EXCLUSIVO customer has the date and its
                // caption hidden. An EXPERTO customer has the date shown in white on red. Any
                // other tier keeps the placeholder date.
                if (pdr.GetBoolean(11) == true)
                {
                    imgClienteDataUpdated.Visible = true;
                    lblFechaUltimaActualizacion.Text = pdr.GetString(12);
                }
                else
                {
                    imgClienteDataUpdated.Visible = false;

                    if (clClienteLealtad.Tipo_Cliente == ClienteLealtad.TipoCliente_Lealtad.EXCLUSIVO)
                    {
                        lblFechaUltimaActualizacionLabel.Visible = false;
                        lblFechaUltimaActualizacion.Visible = false;
                    }
                    else if(clClienteLealtad.Tipo_Cliente == ClienteLealtad.TipoCliente_Lealtad.EXPERTO)
                    {
                        lblFechaUltimaActualizacion.Text = pdr.GetString(12);
                        lblFechaUltimaActualizacion.Appearance.BackColor = Color.Red;
                        lblFechaUltimaActualizacion.Appearance.ForeColor = Color.White;
                    }
                }
            }
            // Closing the reader frees psConnection for later commands, such as those run by the
            // update window.
            pdr.Close();

            //Cargar los puntos y el tipo de cliente
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// This runs on a worker thread with its own connection, built the same way as in the
        /// constructor, so the points query does not share psConnection.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                PgSqlConnection psConnectionBackground = new PgSqlConnection(psConnection.ConnectionString);
                psConnectionBackground.Password = psConnection.Password;
                psConnectionBackground.Open();

                //Consultar puntos
                var iPuntos = new MisPuntosProxy(psConnectionBackground, sSucursal).ConsultaPuntos(clClienteLealtad.ClienteID.ToString());
                // The "0,0" format pads to two digits and groups thousands. For example, 5 gives
                // "05 Puntos" and 1234 gives "1,234 Puntos", with the separator taken from the
                // current culture.
                lblPuntos.Text = iPuntos.ToString("0,0") + " Puntos";

                psConnectionBackground.Close();
                psConnectionBackground.Dispose();
            }
            catch
            {
                // If anything above fails, lblPuntos keeps its previous text, "0 Puntos" from the
                // designer.
                return;
            }
        }

        private void frmResumenDatosClienteLealtad_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void ultraPanel1_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void ultraButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ultraButton1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }

        /// <summary>
        /// The update window is shown without blocking, so this form stays open behind it. The
        /// connection is reopened first if it had been closed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //Verificar que la conexion este abierta
            if (psConnection.State != ConnectionState.Open)
                psConnection.Open();

            //Mostrar ventana de actualizar info-cliente
            frmActualizarDatosClienteLealtadBoletos fActualizarCliente = new frmActualizarDatosClienteLealtadBoletos(clClienteLealtad.ClienteID, ref psConnection);
            fActualizarCliente.Show();
        }

        /// <summary>
        /// The designer wires this handler to KeyDown on the form and on both panels.
        /// </summary>
        private void ultraPanel1_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }

        private void button1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }
}
