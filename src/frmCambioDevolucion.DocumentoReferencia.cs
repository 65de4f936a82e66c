/*
 * Loads a reference document typed by the user, either an invoice or an earlier exchange/return,
 * and fills the header fields and a read-only detail grid from it. It then locks the reference
 * inputs and prepares the invoicing child controls for the new exchange. ValidarNumeroDocumento is
 * the entry point: it sets shared fields (tFactura, tPago, codigotipoprecio, ClienteExclusivo,
 * ClienteExperto), pushes them into cDetalleFactura1 and cOpcionesFactura1, and then calls
 * NewFactura. ObtenerFormaDePagoDocumentoReferencia shows the original payment method. Key
 * handlers move focus on Enter, the GetCurrentDate overloads read the billing date from the
 * database, and a grid handler keeps the user in a cell until its value is acceptable.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Galnelin.Core;
using Devart.Data.PostgreSql;
using Infragistics.Win;
using Galnelin.Bodega.V2.Facturacion.Models;
using static Galnelin.Core.Tools;
using Devart.Data;
using static Galnelin.Core.Tools.Consts;
using Core.Clases.Miscelaneos;
using Core.Clases.CajaDialogo;
using Galnelin.Core.Boundaries.DataAccess;
using Core.Clases.Repositorios.Productos;
using Galnelin.Bodega.GenericComponents.Repository;
using Galnelin.Core.Boundaries.DataAccess.IInventarioDb;
using Galnelin.Core.Boundaries.DataAccess.ILoteDb;
using Galnelin.Core.Boundaries.DataAccess.IOrdenProduccionDb;
using Galnelin.Core.Boundaries.DataAccess.ISalidaDb;
using Galnelin.Core.Boundaries.DataAccess.Components;
using Galnelin.Core.Entities.Bodega;
using Galnelin.Core.Entities.Bodega.Components;
using Galnelin.Core.Entities.Bodega.Inventario;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Core.Clases.Facturacion;

namespace Galnelin.Bodega
{
    /// <summary>
    /// Summary description for frmCambioDevolucion.
    /// </summary>
    public partial class frmCambioDevolucion : System.Windows.Forms.Form
    {
        /// <summary>
        /// Chooses the lookup by the literal combo text: "Factura" searches invoices, and any other
        /// text, including an empty one, searches exchange/return records for the current branch.
        /// </summary>
        private void ValidarNumeroDocumento()
        {
            if (cbxTipoDocumentoRef.Text == "Factura")
            {
                // verificar que el número de factura exista y no haya sido anulada
                if (fFactura.RecuperarRegistro(this.txtNumeroDocumentoRef.Text))
                {
                    // An annulled invoice only shows an error, so the reference inputs stay
                    // enabled and the preparation block at the end of the method is skipped.
                    if (!fFactura.Nula)
                    {
                        this.txtFechaEmision.Value = fFactura.FechaEmision;
                        this.txtCodigoCliente.Text = fFactura.Cliente.CodigoCliente;
                        this.txtCuentaCredito.Text = fFactura.CuentaCredito.CuentaCredito;
                        this.txtNombreCliente.Text = fFactura.NombreCliente;
                        this.txtMonto.Value = fFactura.Total;
                        // The chained assignment stores each ID in the detail control and in the
                        // form's own field in one step.
                        cDetalleFactura1.ClienteExclusivo = ClienteExclusivo = fFactura.Cliente_Exclusivo_ID;
                        cDetalleFactura1.ClienteExperto = ClienteExperto = fFactura.Cliente_Experto_ID;
                        this.txtRTNCliente.Text = fFactura.RTN_Cliente;

                        // The detail is reloaded for this invoice number and branch, and
                        // fdcDetalle keeps a reference to that same collection.
                        fFactura.Detalle = new FacturaDetalleCollection(pscConnection);
                        fFactura.Detalle.RecuperarDetalle(fFactura.NumeroFactura, sSucursal.NumSucursal);
                        fdcDetalle = fFactura.Detalle;

                        // Clearing DataSource first drops the previous binding before the new
                        // table is attached.
                        this.grdDetalleDocumento.DataSource = null;
                        this.grdDetalleDocumento.DataSource = fdcDetalle.GetTable();

                        // Every column of the bound table is made read-only, so the reference
                        // lines can be viewed but not edited.
                        foreach (DataColumn c in ((DataTable)this.grdDetalleDocumento.DataSource).Columns)
                        {
                            c.ReadOnly = true;
                        }

                        this.cmdRegistrar.Enabled = true;
                        this.cmdCancelar.Enabled = true;


                        this.txtRTNCliente.Enabled = true;
                        this.txtRTNCliente.ReadOnly = false;

                        this.grdDetalleDevolucion.Focus();
                        // Starts an empty row in the return grid so the user can begin entering
                        // the first returned item.
                        this.grdDetalleDevolucion.DisplayLayout.Bands[0].AddNew();

                        // Disabling the number field here is what lets the preparation block at
                        // the end of this method run.
                        this.txtNumeroDocumentoRef.Enabled = false;
                        this.cbxTipoDocumentoRef.Enabled = false;

                        // Only Contado and Exempt are mapped. Any other type leaves tFactura with
                        // its previous value and leaves descuento activation unchanged.
                        switch (fFactura.TipoFactura)
                        {
                            case (int)TiposFactura.Contado:
                                this.tFactura = TiposFactura.Contado;
                                this.grdDetalleCambio.DisplayLayout.Bands[0].Columns["descuento"].CellActivation = Activation.AllowEdit;
                                this.grdDetalleDocumento.DisplayLayout.Bands[0].Columns["descuento"].CellActivation = Activation.AllowEdit;
                                break;
                            case (int)TiposFactura.Exempt:
                                this.tFactura = TiposFactura.Exempt;
                                this.grdDetalleCambio.DisplayLayout.Bands[0].Columns["descuento"].CellActivation = Activation.Disabled;
                                this.grdDetalleDocumento.DisplayLayout.Bands[0].Columns["descuento"].CellActivation = Activation.Disabled;
                                break;
                        }

                        // Maps the payment form as Contado to Efectivo, Zeta to Zeta and Plazo to
                        // Factura. Other values leave tPago unchanged.
                        switch (fFactura.FormaPago)
                        {
                            case (int)Consts.FormaFactura.Contado:
                                this.tPago = TiposPago.Efectivo;
                                break;
                            case (int)Consts.FormaFactura.Zeta:
                                this.tPago = TiposPago.Zeta;
                                break;
                            case (int)Consts.FormaFactura.Plazo:
                                this.tPago = TiposPago.Factura;
                                break;
                        }

                        // Checks whether the customer has a row in tipo_precio, which this code
                        // treats as having a special price list; the trimmed code is sent as a
                        // Char parameter.
                        const string qry = @"select cliente from public.tipo_precio where cliente = :codigo";
                        var cmd = new PgSqlCommand(qry, pscConnection);
                        cmd.Parameters.Add("codigo", PgSqlType.Char).Value = txtCodigoCliente.Text.Trim();

                        // A non-null scalar means a row matched. When nothing matches,
                        // codigotipoprecio is left as it already was.
                        if (cmd.ExecuteScalar() != null)
                        {
                            var rsp = AlertasSistema.Question("Este Cliente tiene una lista de precios especiales !!!!" +
                                    "\nUsted no tiene permisos para dar precios especiales!!!\n Desea ingresar clave?");

                            // The chosen list is kept only if the user answers Yes, the user
                            // validation dialog returns OK and a list is picked; every other path
                            // sets codigotipoprecio to 0.
                            if (rsp == DialogResult.Yes)
                            {
                                fForm = new frmValidarUsuario(ref pscConnection);
                                if (fForm.ShowDialog() == DialogResult.OK)
                                {
                                    var lst = new frmSeleccionarListaPreciosEspeciales(ref pscConnection, txtCodigoCliente.Text.Trim());
                                    if (lst.ShowDialog() == DialogResult.OK)
                                    {
                                        // Convert.ToInt32 turns a null combo value into 0 and
                                        // throws for a value it cannot convert.
                                        codigotipoprecio = Convert.ToInt32(lst.cmblista.Value);
                                    }
                                    else
                                    {
                                        codigotipoprecio = 0;
                                    }
                                }
                                else
                                {
                                    codigotipoprecio = 0;
                                }
                            }
                            else
                            {
                                codigotipoprecio = 0;
                            }
                        }

                        ObtenerFormaDePagoDocumentoReferencia();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Error: El número de factura ingresado pertenece a una factura que ha sido anulada anteriormente.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Error: El número de factura ingresado no existe.",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Validar que el numero de documento exista.
                if (cdCambioDevolucion.RecuperarRegistro(this.txtNumeroDocumentoRef.Text, sSucursal.NumSucursal))
                {

                    // In the exchange/return branch, descuento is disabled only for exempt
                    // documents and editable for every other type; tFactura and tPago are not set
                    // here, so they keep their earlier values.
                    if (cdCambioDevolucion.TipoFactura == (int)TiposFactura.Exempt)
                    {
                        this.grdDetalleCambio.DisplayLayout.Bands[0].Columns["descuento"].CellActivation = Activation.Disabled;
                        this.grdDetalleDocumento.DisplayLayout.Bands[0].Columns["descuento"].CellActivation = Activation.Disabled;
                    }
                    else
                    {
                        this.grdDetalleCambio.DisplayLayout.Bands[0].Columns["descuento"].CellActivation = Activation.AllowEdit;
                        this.grdDetalleDocumento.DisplayLayout.Bands[0].Columns["descuento"].CellActivation = Activation.AllowEdit;
                    }

                    ClienteExclusivo = cdCambioDevolucion.ClienteExclusivo;
                    ClienteExperto = cdCambioDevolucion.ClienteExperto;
                    this.txtFechaEmision.Value = cdCambioDevolucion.FechaEmision;
                    this.txtMonto.Value = cdCambioDevolucion.Total;
                    this.txtRTNCliente.Text = cdCambioDevolucion.rtn_cliente;

                    // Obtener la factura de origen para recuperar el código del cliente.
                    string sNumeroFactura = cdCambioDevolucion.NumeroDocumentoRef;
                    // Follows the reference chain back to an invoice. Example: a return
                    // referencing return R1, which references invoice F100, loads R1, finds F100
                    // with type Factura, and stops. If a link cannot be loaded, the loop stops at
                    // the last number it reached.
                    int iTipoDocumento = cdCambioDevolucion.TipoDocumentoRef;
                    while (iTipoDocumento != (int)TipoDocumento.Factura)
                    {
                        var cambioDevolucionAux = new CambioDevolucion(ref pscConnection);
                        if (!cambioDevolucionAux.RecuperarRegistro(sNumeroFactura, sSucursal.NumSucursal)) break;
                        sNumeroFactura = cambioDevolucionAux.NumeroDocumentoRef;
                        iTipoDocumento = cambioDevolucionAux.TipoDocumentoRef;
                    }

                    // Recuperar información de la factura
                    if (fFactura.RecuperarRegistro(sNumeroFactura, sSucursal.NumSucursal))
                    {
                        this.txtCodigoCliente.Text = fFactura.Cliente.CodigoCliente;
                        this.txtCuentaCredito.Text = fFactura.CuentaCredito.CuentaCredito;
                        this.txtNombreCliente.Text = fFactura.NombreCliente;
                    }
                    else
                    {
                        this.txtCodigoCliente.Text = "";
                        this.txtCuentaCredito.Text = "";
                        this.txtNombreCliente.Text = "";
                    }

                    // The detail comes from the already-loaded exchange record, and unlike the
                    // invoice branch the DataSource is not cleared first.
                    cddcDetalle = cdCambioDevolucion.Detalle;
                    this.grdDetalleDocumento.DataSource = cddcDetalle.GetTable();

                    foreach (DataColumn c in ((DataTable)this.grdDetalleDocumento.DataSource).Columns)
                    {
                        c.ReadOnly = true;
                    }

                    this.cmdRegistrar.Enabled = true;
                    this.cmdCancelar.Enabled = true;

                    // Focus goes to grDevuelve2, while the new row is still added to
                    // grdDetalleDevolucion.
                    this.grDevuelve2.Focus();
                    this.grdDetalleDevolucion.DisplayLayout.Bands[0].AddNew();

                    // When the new row is the only row, the transaction number cell is made
                    // editable and activated so entry starts there, and the grid then leaves edit
                    // mode.
                    if (this.grdDetalleDevolucion.Rows.Count == 1)
                    {
                        this.grdDetalleDevolucion.DisplayLayout.Bands[0].Columns["numerotransaccion"].CellActivation
                            = Activation.AllowEdit;
                        this.grdDetalleDevolucion.Rows[0].Cells["numerotransaccion"].Activate();
                        this.grdDetalleDevolucion.PerformAction(UltraGridAction.ExitEditMode);
                    }

                    this.txtNumeroDocumentoRef.Enabled = false;
                    this.cbxTipoDocumentoRef.Enabled = false;

                    // Repeats the special price list check, using the customer code recovered from
                    // the origin invoice.
                    string qry = @"select cliente from public.tipo_precio where cliente = :codigo";
                    var cmd = new PgSqlCommand(qry, pscConnection);
                    cmd.Parameters.Add("codigo", PgSqlType.Char).Value = txtCodigoCliente.Text.Trim();

                    if (cmd.ExecuteScalar() != null)
                    {
                        var rsp = AlertasSistema.Question("Este Cliente tiene una lista de precios especiales !!!!" +
                                    "\nUsted no tiene permisos para dar precios especiales!!!\n Desea ingresar clave?");

                        if (rsp == DialogResult.Yes)
                        {
                            fForm = new frmValidarUsuario(ref pscConnection);
                            if (fForm.ShowDialog() == DialogResult.OK)
                            {
                                var lst = new frmSeleccionarListaPreciosEspeciales(ref pscConnection, txtCodigoCliente.Text.Trim());
                                if (lst.ShowDialog() == DialogResult.OK)
                                {
                                    codigotipoprecio = Convert.ToInt32(lst.cmblista.Value);
                                }
                                else
                                {
                                    codigotipoprecio = 0;
                                }
                            }
                            else
                            {
                                codigotipoprecio = 0;
                            }
                        }
                        else
                        {
                            codigotipoprecio = 0;
                        }
                    }

                    ObtenerFormaDePagoDocumentoReferencia();
                }
                else
                {
                    // This branch shows the same invoice-not-found message even though it searched
                    // exchange/return records.
                    System.Windows.Forms.MessageBox.Show("Error: El número de factura ingresado no existe.",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Runs after a successful lookup, because both success branches disable the number
            // field. Every property is set before NewFactura, so the detail and options controls
            // already hold the connection, branch, price list, payment type and invoice type when
            // it runs.
            if (!txtNumeroDocumentoRef.Enabled)
            {
                cDetalleFactura1.Connection = pscConnection;
                cDetalleFactura1.User = pscConnection.UserId;
                cDetalleFactura1.UserActual = UserActual;
                cDetalleFactura1.Sucursal = sSucursal;
                cDetalleFactura1.Cotizacion = dsCotizacion1;
                cDetalleFactura1.TipoFacturacion = tfTipo;
                cDetalleFactura1.CodigoTipoPrecio = codigotipoprecio;
                cDetalleFactura1.CuentaCredito = txtCuentaCredito.Text.Trim();
                cDetalleFactura1.TipoPago = tPago;
                cDetalleFactura1.TipoFactura = tFactura;
                cOpcionesFactura1.Connection = pscConnection;
                cOpcionesFactura1.User = pscConnection.UserId;
                cOpcionesFactura1.UserActual = UserActual;
                cOpcionesFactura1.Sucursal = sSucursal;

                NewFactura();

                var factura = new Factura(ref pscConnection);
                var cliente = new Cliente(ref pscConnection);
                cliente.RecuperarRegistro(txtCodigoCliente.Text.Trim());

                // aux supplies the RTN, salesperson, mechanic and credit days for the options
                // control. For an exchange document it loads NumeroFacturaOrigen directly instead
                // of walking the chain used above.
                var aux = new Factura(ref pscConnection);
                if (cbxTipoDocumentoRef.Text == "Factura")
                {
                    aux.RecuperarRegistro(txtNumeroDocumentoRef.Text.Trim());
                }
                else
                {
                    var auxdevolucion = new CambioDevolucion(ref pscConnection);
                    auxdevolucion.RecuperarRegistro(txtNumeroDocumentoRef.Text.Trim(), sSucursal.NumSucursal);
                    aux.RecuperarRegistro(auxdevolucion.NumeroFacturaOrigen);
                }

                cOpcionesFactura1.rtnCliente.Text = aux.RTN_Cliente;
                cOpcionesFactura1.CodigoVendedor = aux.sCodigoVendedor;
                cOpcionesFactura1.txtCodigoMecanico.Text = aux.CodigoMecanico_Comision.ToString();
                cOpcionesFactura1.CodigoMecanico = aux.CodigoMecanico_Comision.ToString();
               
                // Credit days are copied only when the invoice has a credit account.
                if (aux.CuentaCredito != null)
                {
                    cOpcionesFactura1.txtDias.Value = aux.CuentaCredito.DiasPlazo;
                }
            }
        }

        /// <summary>
        /// Calls a database function with the document number and branch and shows the returned
        /// payment method in a label. A blank number skips the call. Any exception, including the
        /// one ToString raises on a null result, is reported through CajaDialogo.Error and leaves
        /// the label as it was.
        /// </summary>
        private void ObtenerFormaDePagoDocumentoReferencia()
        {
            if (txtNumeroDocumentoRef.Text.Trim() != "")
            {
                try
                {
                    const string qry = @"select * from public.ft_devuelve_la_forma_de_pago_original_en_cd (:p_num_doc, :p_sucursal);";

                    PgSqlCommand cmd = new PgSqlCommand(qry, pscConnection);
                    // The untrimmed text is sent here, although the emptiness check above trims
                    // it.
                    cmd.Parameters.Add("p_num_doc", PgSqlType.VarChar).Value = txtNumeroDocumentoRef.Text;
                    cmd.Parameters.Add("p_sucursal", PgSqlType.VarChar).Value = sSucursal.NumSucursal;

                    lblFormaDePago.Text = "El Pago se Efectuó en: " + cmd.ExecuteScalar().ToString();
                    lblFormaDePago.Visible = true;
                }
                catch (Exception ex)
                {
                    CajaDialogo.Error("No se pudo recuperar la forma de pago del Documento Ingresado! ", ex);
                }
            }
        }

        /// <summary>
        /// Enter-key focus chain: chkManual goes to txtNumeroDocumento when checked and otherwise
        /// skips to cbxCodigoVendedor; txtNumeroDocumento goes to txtFecha, txtFecha goes to
        /// cbxCodigoVendedor, and cbxCodigoVendedor goes to cmdRegistrar.
        /// </summary>
        private void chkManual_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (chkManual.Checked)
                {
                    this.txtNumeroDocumento.Focus();
                }
                else
                {
                    this.cbxCodigoVendedor.Focus();
                }
            }
        }

        private void txtNumeroDocumento_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.txtFecha.Focus();
            }
        }

        private void txtFecha_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.cbxCodigoVendedor.Focus();
            }
        }

        private void cbxCodigoVendedor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Focus moves to the register button only while it is enabled; otherwise it stays
                // on the salesperson field.
                if (this.cmdRegistrar.Enabled == true)
                {
                    this.cmdRegistrar.Focus();
                }
            }
        }

        


        #region Recupera la fecha del sistema

        /// <summary>
        /// Recupera la fecha del sistema
        /// </summary>
        private DateTime GetCurrentDate()
        {
            // The local clock is the fallback value that is returned when the query fails.
            DateTime fecha = DateTime.Now;

            PgSqlCommand cmd = new PgSqlCommand(@"SELECT * FROM fecha_facturacion_function();", this.pscConnection);

            try
            {
                // Reads the first column of the first row. If there is no row, GetDateTime throws,
                // so the error message is shown and the local time is returned.
                PgSqlDataReader dr = cmd.ExecuteReader();
                dr.Read();
                fecha = dr.GetDateTime(0);
                dr.Close();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Error: No se pudo recuperar la fecha del sistema.\n" + e.Message,
                                                     "Error",
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Error);
            }

            return fecha;
        }

        /// <summary>
        /// Recupera la fecha del sistema
        /// </summary>
        /// <param name="pSucursal">Sucursal para obtener la fecha</param>
        private DateTime GetCurrentDate(string pSucursal)
        {
            // Same flow as the overload above, except that the billing date comes from a function
            // that takes the branch.
            DateTime fecha = DateTime.Now;

            PgSqlCommand cmd = new PgSqlCommand(@"SELECT * FROM v2_fecha_facturacion_function(:sucursal);", this.pscConnection);

            cmd.Parameters.Add("sucursal", PgSqlType.VarChar).Value = pSucursal;

            try
            {
                PgSqlDataReader dr = cmd.ExecuteReader();
                dr.Read();
                fecha = dr.GetDateTime(0);
                dr.Close();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Error: No se pudo recuperar la fecha del sistema.\n" + e.Message,
                                                     "Error",
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Error);
            }

            return fecha;
        }

        #endregion


        /// <summary>
        /// Cancels leaving the active return-grid cell while its value is unacceptable, so the user
        /// stays in the cell until it is fixed; the handler reads ActiveCell without a null check.
        /// </summary>
        private void grdDetalleDevolucion_BeforeCellDeactivate(object sender, CancelEventArgs e)
        {
            if (this.grdDetalleDevolucion.ActiveCell.Column.Key == "numerotransaccion")
            {
                // An empty transaction number always blocks leaving the cell. When t_usada is set,
                // it blocks one attempt and is then reset, so the next attempt succeeds if the
                // cell is not empty.
                if (this.grdDetalleDevolucion.ActiveCell.Text.Trim() == "" || this.t_usada)
                {
                    e.Cancel = true;
                    this.grdDetalleDevolucion.PerformAction(UltraGridAction.ExitEditMode);
                    this.t_usada = false;
                }
            }
            else
            {
                if (this.grdDetalleDevolucion.ActiveCell.Column.Key == "cantidad")
                {
                    // While activado is set, leaving the quantity cell is cancelled whatever its
                    // value, and the checks below still run.
                    if (activado)
                    {
                        e.Cancel = true;
                        this.grdDetalleDevolucion.PerformAction(UltraGridAction.ExitEditMode);
                    }

                    int cantidad;
                    // The quantity must parse as a nonzero integer: "2" passes, while "0", "" and
                    // "1.5" block leaving the cell for both document types. Any other combo text
                    // blocks nothing.
                    if (!int.TryParse(this.grdDetalleDevolucion.ActiveCell.Text, out cantidad) || cantidad == 0)
                    {
                        if (this.cbxTipoDocumentoRef.Text == "Factura")
                        {
                            e.Cancel = true;
                            this.grdDetalleDevolucion.PerformAction(UltraGridAction.ExitEditMode);
                            return;
                        }
                        else if (this.cbxTipoDocumentoRef.Text == "Cambio/Devolución")
                        {
                            e.Cancel = true;
                            this.grdDetalleDevolucion.PerformAction(UltraGridAction.ExitEditMode);
                        }
                    }
                }
            }
        }
    }
}
