/*
 * Searches quotes or invoices in PostgreSQL with optional filters and hands the chosen document
 * number back to the caller through NumeroSeleccionado. Each search handler starts a SELECT from a
 * fixed base condition, appends one AND clause for each checked filter box, binds the matching
 * named parameters, fills the shared dsData and binds it to a grid. Activating a grid row stores
 * that row's doc value in sNumeroDocumento. When the inner tab changes to "resumen", the header
 * and detail rows of that document are loaded into dsHeader and dsDetalle. Every query runs on the
 * one pscConnection. bEsFactura chooses the invoice or quote tables for the first tab.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galnelin.Core;
using Core;
using Core.Clases.CajaDialogo;
using Devart.Data.PostgreSql;
namespace Galnelin.Bodega
{
    public partial class frmBuscarDocumento : Form
    {
        /// <summary>
        /// The single connection used by every query in the form. It is either handed in by the
        /// caller or opened from cpPool, depending on the constructor.
        /// </summary>
        private PgSqlConnection pscConnection;
        /// <summary>
        /// Branch record loaded by number in the constructors. Only the older summary handler reads
        /// it, as the sucursal parameter.
        /// </summary>
        private Galnelin.Core.Sucursal sSucursal;
        /// <summary>
        /// True only when the connection came from cpPool. The Dispose override checks it so it
        /// closes the connection through the pool, and leaves a caller-owned connection open.
        /// </summary>
        private bool usandoPool;
        /// <summary>
        /// Builds the dialog on a connection the caller already owns. This form never closes that
        /// connection.
        /// </summary>
        public frmBuscarDocumento(PgSqlConnection ppscConnection, string psSucursal, bool pbEsFactura)
        {
            // Llama al método InitializeComponent requerido por el diseñador de Windows Forms.
            InitializeComponent();
            // Starts in quote mode to match tab 0. tabControl1_SelectedIndexChanged updates it
            // later.
            this.ComportamientoActual = frmBuscarDocumento.Comportamiento_Actual.Cotizacion;
            pscConnection = ppscConnection;
            usandoPool = false;

            // pscConnection has to be assigned before this point, because Sucursal loads its
            // record through it.
            sSucursal = new Core.Sucursal(pscConnection);
            sSucursal.RecuperarRegistro(psSucursal);

            bEsFactura = pbEsFactura;

            // Creating the datasets here guarantees that the search and summary handlers never see
            // them as null.
            dsData = new DataSet();
            dsHeader = new DataSet();
            dsDetalle = new DataSet();

            // Seeds both dates from Tools.Now over the connection. The Load handler runs after the
            // constructor and replaces them with DateTime.Now.
            txtFechaInicio.Value = Galnelin.Core.Tools.Now(pscConnection);
            txtFechaFin.Value = Galnelin.Core.Tools.Now(pscConnection);
            // Amount filters start at 0, so Convert.ToDecimal in the search gets a number even if
            // the user never types one.
            txtMontoInicial.Value = 0;
            txtMontoFinal.Value = 0;
            // Only this constructor removes the Facturas tab. After that tabControl1 has a single
            // page, and SelectedIndexChanged can only reach case 0.
            this.tabControl1.TabPages.Remove( this.tabPage2) ;

        }
        /// <summary>
        /// The two search modes, matching the two outer tabs.
        /// </summary>
        public enum Comportamiento_Actual
        {
            Cotizacion,
            Factura
        }
        /// <summary>
        /// Set by the constructors and by tabControl1_SelectedIndexChanged.
        /// </summary>
        public Comportamiento_Actual ComportamientoActual { get; set; }
        /// <summary>
        /// Builds the dialog on a pooled connection taken from a connection string. Unlike the
        /// other constructor, it keeps the Facturas tab.
        /// </summary>
        public frmBuscarDocumento(string sConnectionString, string psSucursal, bool pbEsFactura)
        {
            // Llama al método InitializeComponent requerido por el diseñador de Windows Forms.
            InitializeComponent();
            ComportamientoActual = frmBuscarDocumento.Comportamiento_Actual.Cotizacion;
            // InstanceOf gives the pool for this connection string. Open takes the connection that
            // Dispose hands back through cpPool.Close, because usandoPool is set to true.
            cpPool = Galnelin.Core.ConnectionPool.InstanceOf(sConnectionString);
            pscConnection = cpPool.Open();
            usandoPool = true;

            sSucursal = new Core.Sucursal(pscConnection);
            sSucursal.RecuperarRegistro(psSucursal);

            bEsFactura = pbEsFactura;

            dsData = new DataSet();
            dsHeader = new DataSet();
            dsDetalle = new DataSet();

            txtFechaInicio.Value = Galnelin.Core.Tools.Now(pscConnection);
            txtFechaFin.Value = Galnelin.Core.Tools.Now(pscConnection);
            txtMontoInicial.Value = 0;
            txtMontoFinal.Value = 0;
        }
        /// <summary>
        /// Runs the first tab's search. It works on the facturas or the cotizaciones table, as
        /// bEsFactura decides. It is reached from cmdBuscar_Click_1 and from the F4 key.
        /// </summary>
        private void cmdBuscar_Click(object sender, EventArgs e)
        {

            // Clearing the box for blank text drops that filter, so it never turns into a
            // match-all "%%" pattern.
            if (txtNumeroDoc.Text.Trim() == "")
            {
                chkNumeroDoc.Checked = false;
            }
            // Clearing chkCliente for blank text keeps " AND " from being appended with an empty
            // CadenaFiltro result, which would leave the WHERE clause with nothing after AND.
            if (txtCliente.Text.Trim() == "")
            {
                chkCliente.Checked = false;
            }
            // Fill adds rows to any table that already exists, so the old results are removed
            // first.
            dsData.Clear();
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            List<string> lstPalabras = new List<string>();
            // Called before the SQL is assembled. The call fills lstPalabras with the customer
            // words whose parameters are bound further down.
            string stCadenaFiltro = CadenaFiltro(lstPalabras);
            string stOrden = "";
            string stNumDoc = "";
            if (bEsFactura)
            {
                sql.Append("SELECT fact.numerofactura as doc, fact.codigocliente, fact.cuentacredito, fact.nombrecliente, fact.fechaemision, fact.total ");
                sql.Append("FROM facturas as fact ");
                // The always-true base condition lets every optional filter begin with " AND "
                // whatever its position. Rows from every branch are included.
                sql.Append("WHERE sucursal is not null ");
                stNumDoc = " numerofactura LIKE :numerofactura";
                stOrden = "ORDER BY fact.numerofactura";
            }
            else
            {
                sql.Append("SELECT cot.numerocotizacion as doc, cot.codigocliente, cot.cuentacredito, cot.nombrecliente, cot.fechaemision, cot.total ");
                sql.Append("FROM cotizaciones as cot ");
                sql.Append("WHERE sucursal is not null  ");
                // The quote column is still bound to a parameter named numerofactura, so the same
                // binding code below serves both tables.
                stNumDoc = " numerocotizacion LIKE :numerofactura";
                // Quotes are listed newest first. Invoices are ordered by number.
                stOrden = "ORDER BY cot.fechaemision desc";
            }

            // Each checked box adds its clause here, and the same box has to add its parameter
            // below. A clause without a parameter, or a parameter without a clause, breaks the
            // command.
            if (chkNumeroDoc.Checked)
            {
                sql.Append(" AND ");
                sql.Append(stNumDoc);
            }

            if (chkCliente.Checked)
            {
                sql.Append(" AND ");
                sql.Append(stCadenaFiltro);
            }

            if (chkFecha.Checked)
            {
                // BETWEEN includes both ends, so a range from a day to the same day matches that
                // one day.
                sql.Append(" AND fechaemision BETWEEN :fechainicio AND :fechafin");
            }

            if (chkMonto.Checked)
            {
                // Both amount bounds are inclusive. For example, 100 to 500 matches totals of
                // exactly 100 and exactly 500.
                sql.Append(" AND (total >= :montoinicio AND total <= :montofin) ");
            }

            if (chkTicketiD.Checked)
            {
                sql.Append(" and  ( ticketid = :ticketid ) ");
            }

            sql.Append(" ");
            sql.Append(stOrden);
            PgSqlCommand psqlCommand = new PgSqlCommand(sql.ToString(), pscConnection);

            if (chkNumeroDoc.Checked)
            {
                // Wraps the untrimmed text in wildcards for a substring match. For example, "12"
                // becomes "%12%" and also matches "A-120".
                psqlCommand.Parameters.Add("numerofactura", PgSqlType.Char).Value = "%" + txtNumeroDoc.Text + "%";
            }
            if (chkCliente.Checked)
            {
                // Index i lines up with :cliente{i} because CadenaFiltro numbers its placeholders
                // from the count of a list that starts out empty.
                for (int i = 0; i < lstPalabras.Count; i++)
                {
                    psqlCommand.Parameters.Add("cliente" + i, PgSqlType.VarChar).Value = "%" + lstPalabras[i] + "%";
                }
            }
            if (chkFecha.Checked)
            {
                psqlCommand.Parameters.Add("fechainicio", PgSqlType.Date).Value = txtFechaInicio.Value;
                psqlCommand.Parameters.Add("fechafin", PgSqlType.Date).Value = txtFechaFin.Value;
            }

            if (chkMonto.Checked)
            {
                // Convert.ToDecimal reads the editor values. The constructors set them to 0 so
                // they start numeric.
                psqlCommand.Parameters.Add("montoinicio", PgSqlType.Numeric).Value = Convert.ToDecimal(txtMontoInicial.Value);
                psqlCommand.Parameters.Add("montofin", PgSqlType.Numeric).Value = Convert.ToDecimal(txtMontoFinal.Value);
            }
            if (chkTicketiD.Checked)
            {
                psqlCommand.Parameters.Add("ticketid", PgSqlType.Int).Value = Convert.ToInt32(txtTicketID.Value);
            }
            // The check runs after the SQL is built. With no box checked nothing is queried, and
            // dsData has already been emptied.
            if (chkNumeroDoc.Checked == false && chkCliente.Checked == false && chkFecha.Checked == false && chkMonto.Checked == false && chkTicketiD.Checked == false)
            {
                MessageBox.Show("Seleccione un filtro para realizar la búsqueda.", "GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                PgSqlDataAdapter psdaAdapter = new PgSqlDataAdapter(psqlCommand);
                try
                {
                    // Reopens the connection when it is not open, so a connection that was closed
                    // still works for Fill.
                    if (pscConnection.State != ConnectionState.Open) pscConnection.Open();

                    // Forces a collection and waits for finalizers before every search query.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    psdaAdapter.Fill(dsData);
                }
                catch (Exception exc)
                {
                    // The exception is rethrown as GalnelinException, and only its message is
                    // carried over.
                    throw new Core.GalnelinException(exc.Message);
                }

                grdDetalle.DataSource = dsData;
                grdDetalle.Focus();

                // Activating the first row raises the grid's BeforeRowActivate handler. That
                // stores the row's doc number, so OK or F9 return a document without a click.
                if (grdDetalle.Rows.Count > 0) grdDetalle.ActiveRow = grdDetalle.Rows[0];

            }

           

        }



        #region Métodos Privados
        /// <summary>
        /// Turns the space-separated words from txtCliente into ANDed clauses. For each word, a
        /// group matches codigocliente, cuentacredito or nombrecliente against :clienteN, and the
        /// word is added to plPalabras at index N. For example, "JUAN PEREZ" gives a :cliente0
        /// group AND a :cliente1 group, with the list holding "JUAN","PEREZ". Inner double spaces
        /// produce an empty word. Blank text returns an empty string.
        /// </summary>
        private string CadenaFiltro(List<string> plPalabras)
        {
            string stFiltroCliente = txtCliente.Text.Trim();
            System.Text.StringBuilder sql = new System.Text.StringBuilder();

            string stCodigo = "";

            int icountwords = 0;
            for (int i = 0; i < stFiltroCliente.Length; i++)
            {
                // Characters build up in stCodigo until a space closes the current word.
                if (stFiltroCliente[i] != ' ')
                {
                    stCodigo += stFiltroCliente[i].ToString();
                }
                else
                {
                    if (icountwords > 0) sql.Append(" AND ");
                    // The placeholder number comes from plPalabras.Count taken before the Add, so
                    // the clause and its list entry share the same index.
                    string stParametro = ":cliente" + plPalabras.Count;
                    sql.Append("( codigocliente LIKE " + stParametro + " OR cuentacredito LIKE " + stParametro + " OR nombrecliente LIKE " + stParametro + "  OR nombrecliente LIKE " + stParametro + " )");
                    plPalabras.Add(stCodigo);
                    stCodigo = "";
                    ++icountwords;
                }


            }

            // The last word has no space after it, so it is flushed here after the loop.
            if (stCodigo != "")
            {
                if (icountwords > 0) sql.Append(" AND ");
                string stParametro = ":cliente" + plPalabras.Count;
                sql.Append("( codigocliente LIKE " + stParametro + " OR cuentacredito LIKE " + stParametro + " OR nombrecliente LIKE " + stParametro + " )");
                plPalabras.Add(stCodigo);
            }

            return sql.ToString();

        }

        #endregion

        /// <summary>
        /// Enables the customer editor only while its box is checked. The designer wires this
        /// handler to chkCliente.
        /// </summary>
        private void chkCliente_CheckedChanged_1(object sender, EventArgs e)
        {
            txtCliente.Enabled = chkCliente.Checked;
            txtCliente.Focus();
        }

        /// <summary>
        /// Enables or disables both date pickers together and moves focus to the start date.
        /// </summary>
        private void chkFecha_CheckedChanged_1(object sender, EventArgs e)
        {
            txtFechaFin.Enabled = txtFechaInicio.Enabled = chkFecha.Checked;
            txtFechaInicio.Focus();
        }

        /// <summary>
        /// Enables or disables both amount editors together. The designer starts them disabled.
        /// </summary>
        private void chkMonto_CheckedChanged_1(object sender, EventArgs e)
        {
            txtMontoFinal.Enabled = txtMontoInicial.Enabled = chkMonto.Checked;
            txtMontoInicial.Focus();
        }

        /// <summary>
        /// Enables the document number editor only while its box is checked.
        /// </summary>
        private void chkNumeroDoc_CheckedChanged_1(object sender, EventArgs e)
        {
            txtNumeroDoc.Enabled = chkNumeroDoc.Checked;
            txtNumeroDoc.Focus();
        }

        /// <summary>
        /// Enter on the start date moves focus to the end date.
        /// </summary>
        private void txtFechaInicio_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) txtFechaFin.Focus();
        }

        /// <summary>
        /// Enter on the starting amount moves focus to the final amount.
        /// </summary>
        private void txtMontoInicial_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) txtMontoFinal.Focus();
        }

        /// <summary>
        /// Shows an error and returns focus to the editor when Convert.ToDateTime throws on its
        /// value.
        /// </summary>
        private void txtFechaInicio_Validated_1(object sender, EventArgs e)
        {
            try
            {
                Convert.ToDateTime(txtFechaInicio.Value);
            }
            catch (Exception)
            {
                AlertasSistema.Error("Debe Ingresar una fecha correcta.");
                txtFechaInicio.Focus();
            }
        }

        /// <summary>
        /// Checks that the end date converts, then only warns when it is before the start date. The
        /// search is not blocked.
        /// </summary>
        private void txtFechaFin_Validated_1(object sender, EventArgs e)
        {

            try
            {
                Convert.ToDateTime(txtFechaFin.Value);
                // The explicit casts throw if either value is not a DateTime. The catch below
                // reports that as an invalid date.
                if ((DateTime)txtFechaFin.Value < (DateTime)txtFechaInicio.Value)
                {
                    AlertasSistema.Warning("La fecha de Inicio debe ser Menor a la Final.");
                }
            }
            catch (Exception)
            {
                AlertasSistema.Error("Debe Ingresar una fecha correcta.");
                txtFechaFin.Focus();
            }

        }

        /// <summary>
        /// Warns when the starting amount is larger than the final one. It does not change the
        /// values or stop the search.
        /// </summary>
        private void txtMontoFinal_Validated_1(object sender, EventArgs e)
        {
            if (Convert.ToDecimal(txtMontoInicial.Value) > Convert.ToDecimal(txtMontoFinal.Value))
            {
                AlertasSistema.Warning("El Monto Inicial debe ser Mayor que el Final.");
            }
        }

        /// <summary>
        /// Sets the headers, order and formats of the search grid. The column keys are the aliases
        /// selected in cmdBuscar_Click (doc, codigocliente, cuentacredito, nombrecliente,
        /// fechaemision, total).
        /// </summary>
        private void grdDetalle_InitializeLayout_1(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            e.Layout.Bands[0].Columns["doc"].Header.Caption = "Numero Documento";
            e.Layout.Bands[0].Columns["doc"].Header.VisiblePosition = 0;
            e.Layout.Bands[0].Columns["codigocliente"].Header.Caption = "Cod. Cli.";
            e.Layout.Bands[0].Columns["codigocliente"].Header.VisiblePosition = 1;
            e.Layout.Bands[0].Columns["cuentacredito"].Header.Caption = "Cta. Cred.";
            e.Layout.Bands[0].Columns["cuentacredito"].Header.VisiblePosition = 2;
            e.Layout.Bands[0].Columns["nombrecliente"].Header.Caption = "Nombre";
            e.Layout.Bands[0].Columns["nombrecliente"].Header.VisiblePosition = 3;
            e.Layout.Bands[0].Columns["fechaemision"].Header.Caption = "Fecha";
            e.Layout.Bands[0].Columns["fechaemision"].Header.VisiblePosition = 4;
            e.Layout.Bands[0].Columns["fechaemision"].Format = "dd/MM/yyyy";
            e.Layout.Bands[0].Columns["total"].Header.Caption = "Total";
            e.Layout.Bands[0].Columns["total"].Header.VisiblePosition = 5;
            e.Layout.Bands[0].Columns["total"].Format = "#,##0.00";

            e.Layout.AutoFitColumns = true;
        }

        /// <summary>
        /// Records the doc value of the row being activated, trimmed, as the current selection.
        /// </summary>
        private void grdDetalle_BeforeRowActivate_1(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
        {
            sNumeroDocumento = e.Row.Cells["doc"].Text.Trim();
        }

        /// <summary>
        /// Loads the summary for sNumeroDocumento, filtered by the branch loaded in the constructor
        /// (sSucursal.NumSucursal). Errors from Fill are not caught here.
        /// </summary>
        private void ultraTabControl1_SelectedTabChanged_1(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            if (e.Tab.Key == "resumen")
            {
                // Clearing first keeps a previous document's rows from being added to by Fill.
                dsHeader.Clear();
                dsDetalle.Clear();
                string stSQLHeader, stSQLDetalle;

                if (bEsFactura)
                {
                    stSQLHeader = "SELECT * FROM facturas WHERE numerofactura = :numerodoc AND sucursal = :sucursal;";
                    stSQLDetalle = "SELECT * FROM facturasdetalle WHERE numerofactura = :numerodoc AND sucursal = :sucursal;";
                }
                else
                {
                    stSQLHeader = "SELECT * FROM cotizaciones WHERE numerocotizacion = :numerodoc AND sucursal = :sucursal;";
                    stSQLDetalle = "SELECT * FROM cotizacionesdetalle WHERE numerocotizacion = :numerodoc AND sucursal = :sucursal;";
                }

                PgSqlCommand psqlCommandHeader = new PgSqlCommand(stSQLHeader, pscConnection);
                PgSqlCommand psqlCommandDetalle = new PgSqlCommand(stSQLDetalle, pscConnection);


                psqlCommandHeader.Parameters.Add("numerodoc", PgSqlType.Char).Value = sNumeroDocumento;
                psqlCommandHeader.Parameters.Add("sucursal", PgSqlType.Char).Value = sSucursal.NumSucursal;

                psqlCommandDetalle.Parameters.Add("numerodoc", PgSqlType.Char).Value = sNumeroDocumento;
                psqlCommandDetalle.Parameters.Add("sucursal", PgSqlType.Char).Value = sSucursal.NumSucursal;

                PgSqlDataAdapter psdaHeader = new PgSqlDataAdapter(psqlCommandHeader);
                PgSqlDataAdapter psdaDetalle = new PgSqlDataAdapter(psqlCommandDetalle);

                psdaHeader.Fill(dsHeader);
                psdaDetalle.Fill(dsDetalle);

                grdHeader.DataSource = dsHeader;
                grdRDetalle.DataSource = dsDetalle;
            }
        }

        /// <summary>
        /// Sets up the summary header grid, which the designer shows as a card view. Every column
        /// is looked up by key, so the SELECT * result for the active document type must contain
        /// each name used.
        /// </summary>
        private void grdHeader_InitializeLayout_1(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            e.Layout.AutoFitColumns = true;

            // Sets visible columns explicitly and hides the contact and administrative fields
            // further down.
            e.Layout.Bands[0].Columns["fechaemision"].Hidden = false;
            e.Layout.Bands[0].Columns["fechaemision"].Header.Caption = "Fecha";
            e.Layout.Bands[0].Columns["fechaemision"].Header.VisiblePosition = 0;
            e.Layout.Bands[0].Columns["fechaemision"].Width = 80;
            e.Layout.Bands[0].Columns["fechaemision"].Format = "dd/MM/yyyy";

            e.Layout.Bands[0].Columns["codigocliente"].Hidden = false;
            e.Layout.Bands[0].Columns["codigocliente"].Header.Caption = "Cod. Cliente";
            e.Layout.Bands[0].Columns["codigocliente"].Header.VisiblePosition = 1;
            e.Layout.Bands[0].Columns["codigocliente"].Width = 60;

            e.Layout.Bands[0].Columns["cuentacredito"].Hidden = false;
            e.Layout.Bands[0].Columns["cuentacredito"].Header.Caption = "Cta. Credito";
            e.Layout.Bands[0].Columns["cuentacredito"].Header.VisiblePosition = 2;
            e.Layout.Bands[0].Columns["cuentacredito"].Width = 60;

            e.Layout.Bands[0].Columns["nombrecliente"].Hidden = false;
            e.Layout.Bands[0].Columns["nombrecliente"].Header.Caption = "Nombre";
            e.Layout.Bands[0].Columns["nombrecliente"].Header.VisiblePosition = 3;
            e.Layout.Bands[0].Columns["nombrecliente"].Width = 160;

            e.Layout.Bands[0].Columns["subtotal"].Hidden = false;
            e.Layout.Bands[0].Columns["subtotal"].Header.Caption = "Sub Total";
            e.Layout.Bands[0].Columns["subtotal"].Header.VisiblePosition = 4;
            e.Layout.Bands[0].Columns["subtotal"].Width = 60;
            e.Layout.Bands[0].Columns["subtotal"].Format = "#,##0.00";

            e.Layout.Bands[0].Columns["descuento"].Hidden = false;
            e.Layout.Bands[0].Columns["descuento"].Header.Caption = "Descuento";
            e.Layout.Bands[0].Columns["descuento"].Header.VisiblePosition = 5;
            e.Layout.Bands[0].Columns["descuento"].Width = 60;
            e.Layout.Bands[0].Columns["descuento"].Format = "#,##0.00";

            e.Layout.Bands[0].Columns["impuesto"].Hidden = false;
            e.Layout.Bands[0].Columns["impuesto"].Header.Caption = "Impuesto";
            e.Layout.Bands[0].Columns["impuesto"].Header.VisiblePosition = 6;
            e.Layout.Bands[0].Columns["impuesto"].Width = 60;
            e.Layout.Bands[0].Columns["impuesto"].Format = "#,##0.00";

            e.Layout.Bands[0].Columns["total"].Hidden = false;
            e.Layout.Bands[0].Columns["total"].Header.Caption = "Total";
            e.Layout.Bands[0].Columns["total"].Header.VisiblePosition = 7;
            e.Layout.Bands[0].Columns["total"].Width = 60;
            e.Layout.Bands[0].Columns["total"].Format = "#,##0.00";

            e.Layout.Bands[0].Columns["observaciones"].Hidden = true;
            e.Layout.Bands[0].Columns["sucursal"].Hidden = true;
            e.Layout.Bands[0].Columns["carnetexoneracionimpuesto"].Hidden = true;
            e.Layout.Bands[0].Columns["atencion"].Hidden = true;
            e.Layout.Bands[0].Columns["formapago"].Hidden = true;
            e.Layout.Bands[0].Columns["telefono1"].Hidden = true;
            e.Layout.Bands[0].Columns["telefono2"].Hidden = true;
            e.Layout.Bands[0].Columns["fax"].Hidden = true;
            e.Layout.Bands[0].Columns["celular"].Hidden = true;
            e.Layout.Bands[0].Columns["correoelectronico"].Hidden = true;

            // Quote and invoice tables have different columns, so the column set is chosen by
            // bEsFactura.
            if (bEsFactura == false)
            {
                // Both fechaemision and this number column get position 0. This column is assigned
                // last.
                e.Layout.Bands[0].Columns["numerocotizacion"].Hidden = false;
                e.Layout.Bands[0].Columns["numerocotizacion"].Header.Caption = "# Cotización";
                e.Layout.Bands[0].Columns["numerocotizacion"].Header.VisiblePosition = 0;
                e.Layout.Bands[0].Columns["numerocotizacion"].Width = 80;

                e.Layout.Bands[0].Columns["codigovendedor"].Hidden = false;
                e.Layout.Bands[0].Columns["codigovendedor"].Header.Caption = "Cod. Vendedor";
                e.Layout.Bands[0].Columns["codigovendedor"].Header.VisiblePosition = 9;
                e.Layout.Bands[0].Columns["codigovendedor"].Width = 40;

                e.Layout.Bands[0].Columns["facturada"].Hidden = true;
                e.Layout.Bands[0].Columns["tipocotizacion"].Hidden = true;
                e.Layout.Bands[0].Columns["fechavencimiento"].Hidden = true;

            }
            else
            {
                e.Layout.Bands[0].Columns["numerofactura"].Hidden = false;
                e.Layout.Bands[0].Columns["numerofactura"].Header.Caption = "# Facturación";
                e.Layout.Bands[0].Columns["numerofactura"].Header.VisiblePosition = 0;
                e.Layout.Bands[0].Columns["numerofactura"].Width = 60;

                e.Layout.Bands[0].Columns["tipofactura"].Hidden = true;
                e.Layout.Bands[0].Columns["numeroordencompra"].Hidden = true;
                e.Layout.Bands[0].Columns["numeroordentrabajo"].Hidden = true;
                e.Layout.Bands[0].Columns["numerocotizacion"].Hidden = true;

                e.Layout.Bands[0].Columns["nula"].Hidden = false;
                e.Layout.Bands[0].Columns["nula"].Header.Caption = "Nula";
                e.Layout.Bands[0].Columns["nula"].Header.VisiblePosition = 9;
                e.Layout.Bands[0].Columns["nula"].Width = 20;

                e.Layout.Bands[0].Columns["tipofacturacion"].Hidden = true;
            }
        }

        /// <summary>
        /// Enter moves focus along the filter boxes in order: number, customer, date, amount, then
        /// the search button.
        /// </summary>
        private void chkNumeroDoc_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) chkCliente.Focus();
        }

        /// <summary>
        /// Enter on the customer box moves focus to the date box.
        /// </summary>
        private void chkCliente_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) chkFecha.Focus();
        }

        /// <summary>
        /// Enter on the date box moves focus to the amount box.
        /// </summary>
        private void chkFecha_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) chkMonto.Focus();
        }

        /// <summary>
        /// Enter on the amount box moves focus to the search button.
        /// </summary>
        private void chkMonto_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) cmdBuscar.Focus();
        }

        /// <summary>
        /// Enter in the number text goes to the customer box, the same as Enter on its check box.
        /// </summary>
        private void txtNumeroDoc_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) chkCliente.Focus();
        }

        /// <summary>
        /// Enter in the customer text goes to the date box.
        /// </summary>
        private void txtCliente_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) chkFecha.Focus();
        }

        /// <summary>
        /// Enter after the end date goes to the amount box.
        /// </summary>
        private void txtFechaFin_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) chkMonto.Focus();
        }

        /// <summary>
        /// Enter after the final amount goes to the search button.
        /// </summary>
        private void txtMontoFinal_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) cmdBuscar.Focus();
        }

        /// <summary>
        /// Sets up the summary detail grid. It hides the key columns, shows product, quantity,
        /// discount and price, and hides the number and commission columns that belong only to the
        /// active document type.
        /// </summary>
        private void grdRDetalle_InitializeLayout_1(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            e.Layout.AutoFitColumns = true;
            e.Layout.Bands[0].Columns["numerotransaccion"].Hidden = true;
            e.Layout.Bands[0].Columns["sucursal"].Hidden = true;

            e.Layout.Bands[0].Columns["codigoproducto"].Hidden = false;
            e.Layout.Bands[0].Columns["codigoproducto"].Header.Caption = "Codigo Producto";
            e.Layout.Bands[0].Columns["codigoproducto"].Header.VisiblePosition = 0;
            e.Layout.Bands[0].Columns["codigoproducto"].Width = 140;

            e.Layout.Bands[0].Columns["cantidad"].Hidden = false;
            e.Layout.Bands[0].Columns["cantidad"].Header.Caption = "Cantidad";
            e.Layout.Bands[0].Columns["cantidad"].Header.VisiblePosition = 1;
            e.Layout.Bands[0].Columns["cantidad"].Width = 80;
            e.Layout.Bands[0].Columns["cantidad"].Format = "#,##0";

            e.Layout.Bands[0].Columns["descuento"].Hidden = false;
            e.Layout.Bands[0].Columns["descuento"].Header.Caption = "Descuento";
            e.Layout.Bands[0].Columns["descuento"].Header.VisiblePosition = 2;
            e.Layout.Bands[0].Columns["descuento"].Width = 80;
            e.Layout.Bands[0].Columns["descuento"].Format = "#,##0.00";

            e.Layout.Bands[0].Columns["precioventa"].Hidden = false;
            e.Layout.Bands[0].Columns["precioventa"].Header.Caption = "Precio VEnta";
            e.Layout.Bands[0].Columns["precioventa"].Header.VisiblePosition = 3;
            e.Layout.Bands[0].Columns["precioventa"].Width = 80;
            e.Layout.Bands[0].Columns["precioventa"].Format = "#,##0.00";

            if (bEsFactura == false)
                e.Layout.Bands[0].Columns["numerocotizacion"].Hidden = true;
            else
            {
                e.Layout.Bands[0].Columns["numerofactura"].Hidden = true;
                e.Layout.Bands[0].Columns["comisionvendedor"].Hidden = true;
                e.Layout.Bands[0].Columns["comisionmecanico"].Hidden = true;
            }
        }

        /// <summary>
        /// Enter in the grid accepts the dialog with whatever sNumeroDocumento holds.
        /// </summary>
        private void grdDetalle_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Closes with OK. The caller then reads NumeroSeleccionado.
        /// </summary>
        private void cmdOk_Click_1(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closes with Cancel.
        /// </summary>
        private void cmdCancelar_Click_1(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// KeyPreview is on in the designer, so these keys reach the form while any control has
        /// focus. F9 accepts, F12 cancels and F4 searches. F4 always runs the first tab's search,
        /// cmdBuscar_Click, whichever tab is showing.
        /// </summary>
        private void frmBuscarDocumento_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F9)
            {
                cmdOk_Click_1(sender, EventArgs.Empty);

            }
            else if (e.KeyCode == Keys.F12)
            {
                cmdCancelar_Click_1(sender, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.F4)
            {
                cmdBuscar_Click(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The doc number of the last activated row in either search grid. It stays null until a
        /// row has been activated.
        /// </summary>
        public string NumeroSeleccionado
        {
            get { return sNumeroDocumento; }
        }

        #region Variables Globales
        /// <summary>
        /// Declarations of the controls that the designer's InitializeComponent creates and lays
        /// out.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdDetalle;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.Misc.UltraButton cmdBuscar;
        private Infragistics.Win.Misc.UltraButton cmdCancelar;
        private Infragistics.Win.Misc.UltraButton cmdOk;
        private System.Windows.Forms.GroupBox groupBox2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkNumeroDoc;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNumeroDoc;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCliente;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCliente;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFecha;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtMontoFinal;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtMontoInicial;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMonto;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo txtFechaInicio;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo txtFechaFin;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdRDetalle;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdHeader;
        /// <summary>
        /// Written by the BeforeRowActivate handlers. NumeroSeleccionado and both summary handlers
        /// read it.
        /// </summary>
        private string sNumeroDocumento;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox1;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox2;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinGrid.UltraGrid grDetalleFacturas;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid2;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid3;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        // Factura - Buscar Documento
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.Misc.UltraButton ultraButton2;
        private Infragistics.Win.Misc.UltraButton ultraButton3;
        private System.Windows.Forms.GroupBox groupBox4;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor Factura_ck_NumeroDoc;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor facturas_numero_documento;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor Factura_ck_Cliente;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor facturas_cliente;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor Factura_ck_Fecha;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor factura_monto_hasta;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor factura_monto_desde;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor Factura_ck_Monto;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo facturas_dt_hasta;
        private Infragistics.Win.Misc.UltraButton facturas_cmdBuscarFacturas;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo facturas_dt_desde;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtTicketID;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkTicketiD;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor facturas_ticket;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor Factura_ck_NumeroTicket;
        /// <summary>
        /// Set once from the constructor argument. It picks the tables for the first tab's search
        /// and summary, and the columns shown in the summary grids.
        /// </summary>
        private bool bEsFactura;
        #endregion

        /// <summary>
        /// Runs after the constructor, so both dates end up at the client clock's DateTime.Now
        /// instead of Tools.Now.
        /// </summary>
        private void frmBuscarDocumento_Load(object sender, EventArgs e)
        {
            this.txtFechaInicio.Value = this.txtFechaFin.Value = DateTime.Now;

        }

        /// <summary>
        /// Keeps ComportamientoActual in step with the outer tab: index 0 is quotes, index 1 is
        /// invoices.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.tabControl1.SelectedIndex)
            {
                case 0:
                    this.ComportamientoActual = frmBuscarDocumento.Comportamiento_Actual.Cotizacion;
                    break;
                case 1:
                    this.ComportamientoActual = frmBuscarDocumento.Comportamiento_Actual.Factura;
                    break;

            }
        }

        /// <summary>
        /// The search button's click handler in the designer. It forwards to cmdBuscar_Click.
        /// </summary>
        private void cmdBuscar_Click_1(object sender, EventArgs e)
        {
            this.cmdBuscar_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Invoice search for the Facturas tab. It builds the same kind of query as
        /// cmdBuscar_Click, but always against facturas and from this tab's own controls. Unlike
        /// that method, it does not check for an empty filter set: with every box unchecked, it
        /// lists all invoices that have a branch.
        /// </summary>
        private void facturas_cmdBuscarFacturas_Click(object sender, EventArgs e)
        {

            if (facturas_numero_documento.Text.Trim() == "")
            {
                Factura_ck_NumeroDoc.Checked = false;
            }
            if (facturas_cliente.Text.Trim() == "")
            {
                Factura_ck_Cliente.Checked = false;
            }
            // dsData is shared with grdDetalle. Clearing and filling it here also changes the rows
            // that grid shows.
            dsData.Clear();
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            List<string> lstPalabras = new List<string>();
            // Fills lstPalabras from facturas_cliente. The :clienteN placeholders line up with the
            // binding loop below.
            string stCadenaFiltro = CadenaFiltroFactura(lstPalabras);
            string stOrden = "";
            string stNumDoc = "";
            sql.Append("SELECT fact.numerofactura as doc, fact.codigocliente, fact.cuentacredito, fact.nombrecliente, fact.fechaemision, fact.total ");
            sql.Append("FROM facturas as fact ");
            // The base condition lets each optional clause start with " AND ".
            sql.Append("WHERE sucursal is not null ");
            stNumDoc = " numerofactura LIKE :numerofactura";
            stOrden = "ORDER BY fact.numerofactura";

            if (Factura_ck_NumeroDoc.Checked)
            {
                sql.Append(" AND ");
                sql.Append(stNumDoc);
            }

            if (Factura_ck_Cliente.Checked)
            {
                sql.Append(" AND ");
                sql.Append(stCadenaFiltro);
            }

            if (Factura_ck_Fecha.Checked)
            {
                sql.Append(" AND fechaemision BETWEEN :fechainicio AND :fechafin");
            }

            if (Factura_ck_Monto.Checked)
            {
                sql.Append(" AND (total >= :montoinicio AND total <= :montofin) ");
            }

            if (Factura_ck_NumeroTicket.Checked)
            {
                sql.Append(" and  ( ticketid = :ticketid ) ");
            }

            sql.Append(" ");
            sql.Append(stOrden);
            PgSqlCommand psqlCommand = new PgSqlCommand(sql.ToString(), pscConnection);

            if (Factura_ck_NumeroDoc.Checked)
            {
                psqlCommand.Parameters.Add("numerofactura", PgSqlType.Char).Value = "%" + facturas_numero_documento.Text + "%";
            }
            if (Factura_ck_Cliente.Checked)
            {
                for (int i = 0; i < lstPalabras.Count; i++)
                {
                    psqlCommand.Parameters.Add("cliente" + i, PgSqlType.VarChar).Value = "%" + lstPalabras[i] + "%";
                }
            }
            if (Factura_ck_Fecha.Checked)
            {
                // Here the dates go through Convert.ToDateTime before binding, while the quote
                // search binds the raw values.
                psqlCommand.Parameters.Add("fechainicio", PgSqlType.Date).Value = Convert.ToDateTime(facturas_dt_desde.Value);
                psqlCommand.Parameters.Add("fechafin", PgSqlType.Date).Value = Convert.ToDateTime(facturas_dt_hasta.Value);
            }

            if (Factura_ck_Monto.Checked)
            {
                psqlCommand.Parameters.Add("montoinicio", PgSqlType.Numeric).Value = Convert.ToDecimal(factura_monto_desde.Value);
                psqlCommand.Parameters.Add("montofin", PgSqlType.Numeric).Value = Convert.ToDecimal(factura_monto_hasta.Value);
            }
            if (Factura_ck_NumeroTicket.Checked)
            {
                psqlCommand.Parameters.Add("ticketid", PgSqlType.Int).Value = Convert.ToInt32(this.facturas_ticket.Value);
            }
            // The connection is reopened if needed, and failures are rethrown as GalnelinException
            // carrying only the message.
            PgSqlDataAdapter psdaAdapter = new PgSqlDataAdapter(psqlCommand);
            try
            {
                if (pscConnection.State != ConnectionState.Open) pscConnection.Open();
                psdaAdapter.Fill(dsData);
            }
            catch (Exception exc)
            {
                throw new Core.GalnelinException(exc.Message);
            }

            grDetalleFacturas.DataSource = dsData;
            grDetalleFacturas.Focus();

            // Activating row 0 raises grDetalleFacturas_BeforeRowActivate, so a result is selected
            // right away.
            if (grDetalleFacturas.Rows.Count > 0) grDetalleFacturas.ActiveRow = grDetalleFacturas.Rows[0];



        }

        #region Métodos Privados
        /// <summary>
        /// Same word splitting and :clienteN numbering as CadenaFiltro, but the input is read from
        /// facturas_cliente. Unlike txtCliente, that editor is not set to upper case in the
        /// designer, and PostgreSQL LIKE compares with case.
        /// </summary>
        private string CadenaFiltroFactura(List<string> plPalabras)
        {
            string stFiltroCliente = this.facturas_cliente.Text.Trim();
            System.Text.StringBuilder sql = new System.Text.StringBuilder();

            string stCodigo = "";

            int icountwords = 0;
            for (int i = 0; i < stFiltroCliente.Length; i++)
            {
                if (stFiltroCliente[i] != ' ')
                {
                    stCodigo += stFiltroCliente[i].ToString();
                }
                else
                {
                    if (icountwords > 0) sql.Append(" AND ");
                    string stParametro = ":cliente" + plPalabras.Count;
                    sql.Append("( codigocliente LIKE " + stParametro + " OR cuentacredito LIKE " + stParametro + " OR nombrecliente LIKE " + stParametro + "  OR nombrecliente LIKE " + stParametro + " )");
                    plPalabras.Add(stCodigo);
                    stCodigo = "";
                    ++icountwords;
                }


            }

            if (stCodigo != "")
            {
                if (icountwords > 0) sql.Append(" AND ");
                string stParametro = ":cliente" + plPalabras.Count;
                sql.Append("( codigocliente LIKE " + stParametro + " OR cuentacredito LIKE " + stParametro + " OR nombrecliente LIKE " + stParametro + " )");
                plPalabras.Add(stCodigo);
            }

            return sql.ToString();

        }

        #endregion

        /// <summary>
        /// The designer's Cancel click handler. It forwards to cmdCancelar_Click_1.
        /// </summary>
        private void cmdCancelar_Click(object sender, EventArgs e)
        {
            this.cmdCancelar_Click_1(sender, e);
        }

        /// <summary>
        /// The designer's OK click handler. It forwards to cmdOk_Click_1.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            this.cmdOk_Click_1(sender, e);
        }

        /// <summary>
        /// The OK button on the Facturas tab. It returns the current sNumeroDocumento the same way
        /// as the first tab.
        /// </summary>
        private void ultraButton3_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The Cancel button on the Facturas tab.
        /// </summary>
        private void ultraButton2_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Stores the trimmed doc value of the invoice row being activated.
        /// </summary>
        private void grDetalleFacturas_BeforeRowActivate(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
        {
            this.sNumeroDocumento = e.Row.Cells["doc"].Text.Trim();
        }

        /// <summary>
        /// Enter in the invoice grid accepts the dialog.
        /// </summary>
        private void grDetalleFacturas_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// The designer wires this handler to grdDetalle. It records the activated row's document
        /// number.
        /// </summary>
        private void grdDetalle_BeforeRowActivate(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
        {
            this.sNumeroDocumento = e.Row.Cells["doc"].Text.Trim();
        }

        /// <summary>
        /// The designer wires this handler to grdDetalle. Enter closes the dialog with OK.
        /// </summary>
        private void grdDetalle_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// The designer wires this handler to ultraTabControl1. On the "resumen" tab it loads the
        /// header and detail of sNumeroDocumento. The search lists every branch, so the branch is
        /// taken from the document record found by RecuperarRegistro, not from sSucursal. Errors
        /// are shown with CajaDialogo.Error instead of being thrown.
        /// </summary>
        private void ultraTabControl1_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            if (e.Tab.Key == "resumen")
            {
                // Clearing both datasets keeps a previous document's rows from mixing into the new
                // ones.
                dsHeader.Clear();
                dsDetalle.Clear();
                string stSQLHeader, stSQLDetalle;

                if (bEsFactura)
                {
                    stSQLHeader = "SELECT * FROM facturas WHERE numerofactura = :numerodoc AND sucursal = :sucursal;";
                    stSQLDetalle = "SELECT * FROM facturasdetalle WHERE numerofactura = :numerodoc AND sucursal = :sucursal;";
                    try
                    {
                        Galnelin.Core.Factura factura = new Core.Factura(ref pscConnection);
                        string stSucursal = "";
                        // When RecuperarRegistro returns false, stSucursal keeps its initial value
                        // and is bound unchanged.
                        if (factura.RecuperarRegistro(this.sNumeroDocumento))
                        {
                            stSucursal = factura.Sucursal;
                        }
                        PgSqlCommand psqlCommandHeader = new PgSqlCommand(stSQLHeader, pscConnection);
                        PgSqlCommand psqlCommandDetalle = new PgSqlCommand(stSQLDetalle, pscConnection);


                        psqlCommandHeader.Parameters.Add("numerodoc", PgSqlType.Char).Value = sNumeroDocumento;
                        psqlCommandHeader.Parameters.Add("sucursal", PgSqlType.Char).Value = stSucursal;

                        psqlCommandDetalle.Parameters.Add("numerodoc", PgSqlType.Char).Value = sNumeroDocumento;
                        psqlCommandDetalle.Parameters.Add("sucursal", PgSqlType.Char).Value = stSucursal;

                        PgSqlDataAdapter psdaHeader = new PgSqlDataAdapter(psqlCommandHeader);
                        PgSqlDataAdapter psdaDetalle = new PgSqlDataAdapter(psqlCommandDetalle);

                        psdaHeader.Fill(dsHeader);
                        psdaDetalle.Fill(dsDetalle);

                        grdHeader.DataSource = dsHeader;
                        grdRDetalle.DataSource = dsDetalle;

                    }
                    catch (Exception ex)
                    {
                        CajaDialogo.Error(ex.Message);
                    }
                }
                else
                {
                    stSQLHeader = "SELECT * FROM cotizaciones WHERE numerocotizacion = :numerodoc AND sucursal = :sucursal;";
                    stSQLDetalle = "SELECT * FROM cotizacionesdetalle WHERE numerocotizacion = :numerodoc AND sucursal = :sucursal;";
                    try
                    {
                        // Same lookup as the invoice branch, but through Cotizacion, for the quote
                        // tables.
                        Galnelin.Core.Cotizacion cotizacion = new Core.Cotizacion(ref pscConnection);
                        string stSucursal = "";
                        if (cotizacion.RecuperarRegistro(this.sNumeroDocumento))
                        {
                            stSucursal = cotizacion.Sucursal;
                        }
                        PgSqlCommand psqlCommandHeader = new PgSqlCommand(stSQLHeader, pscConnection);
                        PgSqlCommand psqlCommandDetalle = new PgSqlCommand(stSQLDetalle, pscConnection);


                        psqlCommandHeader.Parameters.Add("numerodoc", PgSqlType.Char).Value = sNumeroDocumento;
                        psqlCommandHeader.Parameters.Add("sucursal", PgSqlType.Char).Value = stSucursal;

                        psqlCommandDetalle.Parameters.Add("numerodoc", PgSqlType.Char).Value = sNumeroDocumento;
                        psqlCommandDetalle.Parameters.Add("sucursal", PgSqlType.Char).Value = stSucursal;

                        PgSqlDataAdapter psdaHeader = new PgSqlDataAdapter(psqlCommandHeader);
                        PgSqlDataAdapter psdaDetalle = new PgSqlDataAdapter(psqlCommandDetalle);

                        psdaHeader.Fill(dsHeader);
                        psdaDetalle.Fill(dsDetalle);

                        grdHeader.DataSource = dsHeader;
                        grdRDetalle.DataSource = dsDetalle;

                    }
                    catch (Exception ex)
                    {
                        CajaDialogo.Error(ex.Message);
                    }
                }
                


            }
        }


    }
}
