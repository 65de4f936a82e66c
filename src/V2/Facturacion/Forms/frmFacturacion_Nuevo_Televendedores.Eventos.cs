/*
 * Event handlers and helpers for the telesales invoicing form. They move data between the header
 * (cEncabezadoFactura2), the options panel (cOpcionesFactura1) and the detail grid
 * (cDetalleFactura1), all through the shared pscConnection. For retail sales without a work order,
 * loyalty card swipes assign an exclusive client and then an expert client. Both card dialogs run
 * in a fixed order, and each accepted card also opens the visit browser. Other handlers load
 * suggested work items as quote lines, send the lines through the quick quoter and back, and save
 * a modified quote inside a database transaction. Function keys are mapped to the form's commands,
 * and finishing the header edit passes the payment settings and an API session token to the detail
 * grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Core;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinExplorerBar;
using static Galnelin.Core.Tools;
using Galnelin.Bodega.V2.Facturacion.Clases;
using Galnelin.Bodega.V2.Facturacion.Clases.Asiento_Contable;
using Core.Sistemas.Companias;
using Infragistics.Win.UltraWinEditors;
using Core.FE.Clases.Utilidades;
using Infragistics.Win.UltraWinGrid.Money.API;
using SistemaLealtad;
using System.Data.Common;
using Core.Lealtad.Clases;
using Core.Lealtad;
using Core.Lealtad.Clases.Stp;
using Galnelin.Bodega.V2.Services;
using Galnelin.Core.Televentas;
using Galnelin.Bodega.V2.Facturacion.Clases.Models.API_Facturacion;
using Galnelin.Core.Extensions;
using Core.Funciones;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmFacturacion_Nuevo_Televendedores : Form
    {

        /// <summary>
        /// Runs the card-swipe flow for the given loyalty client type. A normal-client call always
        /// ends by calling itself for the expert type. The expert case never recurses, so one call
        /// from outside shows at most two dialogs in a row.
        /// </summary>
        private void LlamarFuncionAsignarCliente(ClienteLealtad.TipoCliente_Lealtad tipoCliente_Lealtad)
        {
            // Card assignment applies only to retail invoices that are not tied to a work order.
            // For any other combination the method does nothing.
            if (this.iOrdenTrabajoId <= 0 && tFacturacion == TipoFacturacion.Detallista)
            {
                switch (tipoCliente_Lealtad)
                {
                    case ClienteLealtad.TipoCliente_Lealtad.Cliente_Normal:


                        // Modal swipe dialog for the normal loyalty client. On OK it exposes
                        // ClienteID_Encontrado and the found loyalty record.
                        var form_Cliente_Normal = new frmDeslizarTarjeta(pscConnection, ClienteLealtad.TipoCliente_Lealtad.Cliente_Normal);

                        if (form_Cliente_Normal.ShowDialog() == DialogResult.OK)
                        {
                            // With no exclusive client yet, any credit client and plain client are
                            // reset and the credit account is cleared first, so the loyalty client
                            // replaces them.
                            if (cEncabezadoFactura2.txtClienteExclusivo.Value == DBNull.Value || cEncabezadoFactura2.txtClienteExclusivo.Value == null)
                            {
                                cEncabezadoFactura2.ClienteCredito = new ClienteCredito(this.pscConnection);
                                cEncabezadoFactura2.Cliente = new Cliente(this.pscConnection);
                                cEncabezadoFactura2.txtCuentaCredito.Value = DBNull.Value;

                                // The header field and the detail grid both hold the same client
                                // ID. The grid uses it when it prices lines.
                                cEncabezadoFactura2.txtClienteExclusivo.Value = form_Cliente_Normal.ClienteID_Encontrado;
                                this.cDetalleFactura1.ClienteExclusivo = form_Cliente_Normal.ClienteID_Encontrado;


                                var cliente_encontrado = new ClienteLealtad(this.pscConnection);

                                // RecuperarRegistro returns false when no record loads. In that
                                // case the identification fields keep their earlier values.
                                var consulta = cliente_encontrado.RecuperarRegistro(this.cDetalleFactura1.ClienteExclusivo);

                                if (consulta)
                                {
                                    // Cédula takes priority over BBPIN. If both are empty, the
                                    // identification text and type are left unchanged.
                                    if (cliente_encontrado.Cedula != null && cliente_encontrado.Cedula != "")
                                    {
                                        this.cOpcionesFactura1.rtnCliente.Text = cliente_encontrado.Cedula.Trim();
                                        this.cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.Cedula);
                                    }
                                    else if (cliente_encontrado.BBPIN != null && cliente_encontrado.BBPIN != "")
                                    {
                                        this.cOpcionesFactura1.rtnCliente.Text = cliente_encontrado.BBPIN.Trim();
                                        this.cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.BBPIN);
                                    }
                                }


                                // Opens the visit browser for the client's card as a non-modal MDI
                                // sibling of this form. The card flow carries on without waiting
                                // for it.
                                frmBrowser_facturacion browser = new frmBrowser_facturacion
                                {
                                    Sucursal = soSucursal.NumSucursal,
                                    Carnet = form_Cliente_Normal.ClienteID_Encontrado,
                                    Taller = false,
                                    NuevaVisita = true,
                                    NumeroCarnet = form_Cliente_Normal.Cliente_Lealtad_Encontrado.TarjetaID,

                                };
                                browser.MdiParent = this.MdiParent;
                                browser.Show();
                            }
                            else if (Convert.ToInt32(cEncabezadoFactura2.txtClienteExclusivo.Value) != form_Cliente_Normal.ClienteID_Encontrado)
                            {
                                cEncabezadoFactura2.txtClienteExclusivo.Value = form_Cliente_Normal.ClienteID_Encontrado;
                                this.cDetalleFactura1.ClienteExclusivo = form_Cliente_Normal.ClienteID_Encontrado;
                                var cliente_encontrado = new ClienteLealtad(this.pscConnection);

                                var consulta = cliente_encontrado.RecuperarRegistro(this.cDetalleFactura1.ClienteExclusivo);

                                if (consulta)
                                {
                                    if (cliente_encontrado.Cedula != null && cliente_encontrado.Cedula != "")
                                    {
                                        this.cOpcionesFactura1.rtnCliente.Text = cliente_encontrado.Cedula.Trim();
                                        this.cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.Cedula);
                                    }
                                    else if (cliente_encontrado.BBPIN != null && cliente_encontrado.BBPIN != "")
                                    {
                                        this.cOpcionesFactura1.rtnCliente.Text = cliente_encontrado.BBPIN.Trim();
                                        this.cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.BBPIN);
                                    }
                                }

                                // Here the credit client and account are reset only after the
                                // lookup, the reverse of the first-assignment branch. Either way
                                // they end up cleared.
                                cEncabezadoFactura2.ClienteCredito = new ClienteCredito(this.pscConnection);
                                cEncabezadoFactura2.Cliente = new Cliente(this.pscConnection);
                                cEncabezadoFactura2.txtCuentaCredito.Value = DBNull.Value;

                                // Prices already on the grid are recalculated for the new
                                // exclusive client. A first assignment does not do this.
                                cDetalleFactura1.ClienteExclusivoRecalcularPrecios();

                                frmBrowser_facturacion browser = new frmBrowser_facturacion
                                {
                                    Sucursal = soSucursal.NumSucursal,
                                    Carnet = form_Cliente_Normal.ClienteID_Encontrado,
                                    Taller = false,
                                    NuevaVisita = true,
                                    NumeroCarnet = form_Cliente_Normal.Cliente_Lealtad_Encontrado.TarjetaID,

                                };
                                browser.MdiParent = this.MdiParent;
                                browser.Show();
                            }
                        }
                        else
                        {
                            // Cancelling the swipe returns focus to the client-name box. The
                            // expert dialog below still follows.
                            cEncabezadoFactura2.txtNombreCliente.Focus();
                        }

                        // Chains straight into the expert-client swipe whether the normal swipe
                        // was accepted or cancelled.
                        this.LlamarFuncionAsignarCliente(ClienteLealtad.TipoCliente_Lealtad.Cliente_Experto);

                        break;
                    case ClienteLealtad.TipoCliente_Lealtad.Cliente_Experto:


                        // Same swipe dialog, this time for the expert client. Its ID goes to the
                        // options panel and the detail grid instead of the header.
                        var form_Cliente_Experto = new frmDeslizarTarjeta(pscConnection, ClienteLealtad.TipoCliente_Lealtad.Cliente_Experto);

                        if (form_Cliente_Experto.ShowDialog() == DialogResult.OK)
                        {
                            // When no expert is set, the expert's identification (if found)
                            // overwrites whatever the normal client just wrote to rtnCliente and
                            // cmbIdentificacion.
                            if (cOpcionesFactura1.txtClienteExpertoID.Value == null || cOpcionesFactura1.txtClienteExpertoID.Value == DBNull.Value)
                            {
                                cOpcionesFactura1.txtClienteExpertoID.Value = form_Cliente_Experto.ClienteID_Encontrado;
                                this.cDetalleFactura1.ClienteExperto = form_Cliente_Experto.ClienteID_Encontrado;
                                var cliente_encontrado = new ClienteLealtad(this.pscConnection);

                                // Looks up the ID just stored in ClienteExperto, which equals the
                                // dialog's ClienteID_Encontrado.
                                var consulta = cliente_encontrado.RecuperarRegistro(this.cDetalleFactura1.ClienteExperto);

                                if (consulta)
                                {
                                    if (cliente_encontrado.Cedula != null && cliente_encontrado.Cedula != "")
                                    {
                                        this.cOpcionesFactura1.rtnCliente.Text = cliente_encontrado.Cedula.Trim();
                                        this.cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.Cedula);
                                    }
                                    else if (cliente_encontrado.BBPIN != null && cliente_encontrado.BBPIN != "")
                                    {
                                        this.cOpcionesFactura1.rtnCliente.Text = cliente_encontrado.BBPIN.Trim();
                                        this.cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.BBPIN);
                                    }
                                }

                                frmBrowser_facturacion browser = new frmBrowser_facturacion
                                {
                                    Sucursal = soSucursal.NumSucursal,
                                    Carnet = form_Cliente_Experto.ClienteID_Encontrado,
                                    Taller = false,
                                    NuevaVisita = true,
                                    NumeroCarnet = form_Cliente_Experto.Cliente_Lealtad_Encontrado.TarjetaID,

                                };
                                browser.MdiParent = this.MdiParent;
                                browser.Show();

                            }
                            else if (Convert.ToInt32(cOpcionesFactura1.txtClienteExpertoID.Value) != form_Cliente_Experto.ClienteID_Encontrado)
                            {
                                cOpcionesFactura1.txtClienteExpertoID.Value = form_Cliente_Experto.ClienteID_Encontrado;
                                this.cDetalleFactura1.ClienteExperto = form_Cliente_Experto.ClienteID_Encontrado;
                                // The browser is built before the lookup but shown only after the
                                // identification fields are updated.
                                frmBrowser_facturacion browser = new frmBrowser_facturacion
                                {
                                    Sucursal = soSucursal.NumSucursal,
                                    Carnet = form_Cliente_Experto.ClienteID_Encontrado,
                                    Taller = false,
                                    NuevaVisita = true,
                                    NumeroCarnet = form_Cliente_Experto.Cliente_Lealtad_Encontrado.TarjetaID,

                                };

                                var cliente_encontrado = new ClienteLealtad(this.pscConnection);

                                var consulta = cliente_encontrado.RecuperarRegistro(form_Cliente_Experto.ClienteID_Encontrado);

                                if (consulta)
                                {
                                    if (cliente_encontrado.Cedula != null && cliente_encontrado.Cedula != "")
                                    {
                                        this.cOpcionesFactura1.rtnCliente.Text = cliente_encontrado.Cedula.Trim();
                                        this.cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.Cedula);
                                    }
                                    else if (cliente_encontrado.BBPIN != null && cliente_encontrado.BBPIN != "")
                                    {
                                        this.cOpcionesFactura1.rtnCliente.Text = cliente_encontrado.BBPIN.Trim();
                                        this.cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.BBPIN);
                                    }
                                }

                                browser.MdiParent = this.MdiParent;
                                browser.Show();
                            }
                        }

                        // Ends the expert case without recursion, which stops the chain begun by
                        // the normal case.
                        break;
                }


            }
        }

        /// <summary>
        /// Loads a work order's suggested items into the detail grid as if they were lines of a
        /// saved quote, then leaves the cursor ready for a new product code.
        /// </summary>
        public void RecuperarCotizacionTrabajoSugerido(Int32 OrdenTrabajoID)
        {
            dsCotizacion dsCotizacion1 = new dsCotizacion();
            // Columns are aliased to the cotizacionesdetalle names, and numerocotizacion is fixed
            // at 0. Only items not yet on the order with no parent detail row
            // (fila_padre_ordentrabajodetalleid null) are returned, so child lines are left out.
            String sqlcadena = @"select t.codigoproducto,
	                               t.descripcion,
	                               t.cantidadsugerida as cantidad,
	                               t.precio as precioventa,
	                               t.descuento,
	                               t.permitir_cambio_precio,
	                               t.permitir_cambio_descuento,
	                               ot.cliente_exclusivo_id,
	                               ot.nombrecliente_enfactura,
	                               0 as numerocotizacion,
	                               :sucursal as sucursal
                            from taller.trabajosugerido t join
	                             taller.ordentrabajo ot on t.ordentrabajoid = ot.ordentrabajoid
                            where t.ordentrabajoid = :ordentrabajoid and
	                              not t.en_ordentrabajo and
	                              (t.fila_padre_ordentrabajodetalleid is null )";

            PgSqlDataAdapter pgsqldataAdapter = new PgSqlDataAdapter(sqlcadena, pscConnection);
            pgsqldataAdapter.SelectCommand.CommandText = sqlcadena;
            // Both values are bound as named parameters. :sucursal is echoed back into every row
            // as a column value.
            pgsqldataAdapter.SelectCommand.Parameters.Add("ordentrabajoid", PgSqlType.Int).Value = OrdenTrabajoID;
            pgsqldataAdapter.SelectCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = soSucursal.NumSucursal;
            // The table name passed to Fill must match the typed DataSet table that
            // RecuperarCotizacion reads.
            pgsqldataAdapter.Fill(dsCotizacion1, "cotizacionesdetalle");

            cDetalleFactura1.RecuperarCotizacion(dsCotizacion1);
            // Activates the product-code cell of the template add row and enters edit mode, so the
            // user can type the next item straight away.
            cDetalleFactura1.grdDetalle.ActiveCell = cDetalleFactura1.grdDetalle.Rows.TemplateAddRow.Cells["codigoproducto"];
            cDetalleFactura1.grdDetalle.PerformAction(UltraGridAction.EnterEditMode);
        }

        /// <summary>
        /// Sends the current grid lines to the quick quoter dialog and, when the user accepts,
        /// writes the quoter's changes back into the quote detail table and recalculates totals.
        /// </summary>
        private void AbrirCotizadorRapido()
        {
            // Continues only when the grid has more than one row. Otherwise it shows the warning
            // in the else branch.
            if (cDetalleFactura1.grdDetalle.Rows.Count - 1 > 0)
            {
                Bodega.V2.Busqueda.CotizadorRapido.dsCotizadorRapido dsCotizadorRapido1 = new Bodega.V2.Busqueda.CotizadorRapido.dsCotizadorRapido();


                int iElemento = 0;
                foreach (UltraGridRow row in cDetalleFactura1.grdDetalle.Rows)
                {
                    iElemento += 1;
                    if (row.Cells["codigoproducto"].Value != DBNull.Value)
                    {
                        // Brand is the literal "Marca", and the last two fields are empty strings.
                        // Subtotal is integer quantity times price, e.g. 3 × 12.50 = 37.50. A
                        // fractional quantity is rounded by Convert.ToInt32 first.
                        dsCotizadorRapido1.cotizacionoriginal.AddcotizacionoriginalRow(
                            iElemento,
                            row.Cells["codigoproducto"].Value.ToString().Trim(),
                            row.Cells["descripcion"].Value.ToString().Trim(),
                            "Marca",
                            Convert.ToInt32(row.Cells["cantidad"].Value),
                            Convert.ToDecimal(row.Cells["precioventa"].Value),
                            Convert.ToInt32(row.Cells["cantidad"].Value) * Convert.ToDecimal(row.Cells["precioventa"].Value),
                            "",
                            ""
                        );
                    }
                }

                // The quoter gets an empty string instead of null when there is no credit account.
                var numero_cuenta = cEncabezadoFactura2.ClienteCredito.CuentaCredito != null ? cEncabezadoFactura2.ClienteCredito.CuentaCredito : "";
                Bodega.V2.Busqueda.CotizadorRapido.frmCotizadorRapidoProductos frm_cotizador = new Bodega.V2.Busqueda.CotizadorRapido.frmCotizadorRapidoProductos(pscConnection, dsCotizadorRapido1, Convert.ToInt32(tFacturacion), numero_cuenta, soSucursal.NumSucursal);
                if (frm_cotizador.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Each modified row overwrites code, description, quantity, price and
                    // subtotal, and resets the discount to 0. Rows the quoter did not return stay
                    // as they were.
                    foreach (Bodega.V2.Busqueda.CotizadorRapido.dsCotizadorRapido.cotizacionmodificacionRow item in frm_cotizador.dsCotizadorRapido1.cotizacionmodificacion.Rows)
                    {
                        ((dsCotizacion.cotizacionesdetalleRow)cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows[item.id - 1]).codigoproducto = item.codigoproducto;
                        ((dsCotizacion.cotizacionesdetalleRow)cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows[item.id - 1]).descripcion = item.descripcion;
                        ((dsCotizacion.cotizacionesdetalleRow)cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows[item.id - 1]).cantidad = item.cantidad;
                        ((dsCotizacion.cotizacionesdetalleRow)cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows[item.id - 1]).precioventa = item.precio;
                        ((dsCotizacion.cotizacionesdetalleRow)cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows[item.id - 1]).descuento = 0;
                        ((dsCotizacion.cotizacionesdetalleRow)cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows[item.id - 1]).subtotal = item.subtotal;
                    }

                    // Totals are recomputed once, after all lines are written, instead of once per
                    // row.
                    cDetalleFactura1.CalcularTotal();

                }
            }
            else
            {
                AlertasSistema.Exclamation("¡No hay productos que operar en el cotizador rapido. Agregue por lo menos 1 producto!");
            }
        }

        /// <summary>
        /// Applies the new invoice type to the grid and recalculates totals. Only GalnelinException
        /// is caught and shown; any other exception propagates to the caller.
        /// </summary>
        private void CambiarTipoFactura()
        {
            try
            {
                cDetalleFactura1.CambiarTipoFactura();
                cDetalleFactura1.CalcularTotal();
            }
            catch (GalnelinException aex)
            {
                AlertasSistema.Error(aex.Message);
            }
        }

        /// <summary>
        /// Form-level shortcuts. F5 saves or modifies a quote, F9 invoices, F8 starts a new
        /// invoice, F7 and F11 open the header's name and payment-form dialogs, and F12 closes.
        /// </summary>
        private void frmFacturacion_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    // With orden set, the cotizacion flag picks between creating a quote and
                    // modifying the loaded one. Without orden, F5 always creates a quote.
                    if (orden)
                    {
                        if (cotizacion)
                        {
                            cmdCotizar_Click(sender, EventArgs.Empty);
                        }
                        else
                        {
                            cmdModificar_Click(sender, EventArgs.Empty);
                        }

                    }
                    else
                    {
                        cmdCotizar_Click(sender, EventArgs.Empty);
                    }
                    break;
                case Keys.F9:
                    // Invoicing by key is blocked while the form works on a work order.
                    if (!esOrdenTrabajo)
                        cmdFacturar_Click(sender, EventArgs.Empty);
                    break;
                case Keys.F8:
                    // The header's key flag is set before the command runs.
                    // cEncabezadoFactura2_TeclaPresionada clears it again.
                    cEncabezadoFactura2.bTeclaF8Presionada = true;
                    cmdNuevo_Click(sender, EventArgs.Empty);
                    break;
                case Keys.F7:
                    // The KeyEventArgs itself is passed on as the event args.
                    cEncabezadoFactura2.cmdCambiarNombreCliente_Click(sender, e);
                    break;
                case Keys.F11:
                    cEncabezadoFactura2.cmdCambiarFormaPago_Click(sender, e);
                    break;
                case Keys.F12:
                    // Same flag pattern as F8, here for closing the form.
                    cEncabezadoFactura2.bTeclaF12Presionada = true;
                    cmdCerrar_Click(sender, EventArgs.Empty);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Entering the detail control enables the explorer bar.
        /// </summary>
        private void cDetalleFactura1_Enter(object sender, EventArgs e)
        {
            this.uExplorer.Enabled = true;
        }

        /// <summary>
        /// Leaving also enables it, so moving in or out of the detail control never disables the
        /// explorer bar.
        /// </summary>
        private void cDetalleFactura1_Leave(object sender, EventArgs e)
        {
            this.uExplorer.Enabled = true;
        }

        /// <summary>
        /// Saves the loaded quote again. In cotizador mode it deletes the ticket quote detail
        /// through a database function and rebuilds the quote. Otherwise it removes the quote
        /// detail and suggested work through another function, then saves. Both paths share one
        /// transaction on pscConnection.
        /// </summary>
        private void cmdModificar_Click(object sender, EventArgs e)
        {
            // The transaction needs an open connection, so a closed one is opened here.
            if (pscConnection.State != ConnectionState.Open)
            {
                pscConnection.Open();
            }
            #region "Para cotizadores"
            if (ModificarCotizacion)
            {

                Cotizacion oCotizacion = null;
                PgSqlTransaction pgTransaction = pscConnection.BeginTransaction();
                try
                {
                    // The existing quote detail is deleted inside the transaction, so a later
                    // Rollback restores it if the rebuild fails.
                    PgSqlCommand PgComando = new PgSqlCommand(@"select * from televentas.borrar_detalle_cotizacion_ticket(:p_num_cotizacion);", this.pscConnection);
                    PgComando.Parameters.Add("p_num_cotizacion", PgSqlType.VarChar).Value = this.NumeroCotizacion;
                    PgComando.ExecuteScalar();


                    try
                    {
                        // BuildCotizacion collects the form's data. CrearBackup is paired with the
                        // object-level Commit or Rollback done after saving.
                        oCotizacion = BuildCotizacion();
                        oCotizacion.CrearBackup();
                    }
                    catch (NullReferenceException ex)
                    {
                        // A NullReferenceException means incomplete form data: the deletion is
                        // undone and the method returns without saving.
                        pgTransaction.Rollback();
                        AlertasSistema.Error("Existe uno o mas errores en los datos ingresados, en este momento no se puede cotizar.\n" + ex.Message);
                        return;
                    }


                    // Keeps the existing quote number so the rebuilt quote is saved under the same
                    // number.
                    oCotizacion.TipoFacturacion = this.tFacturacion.ToString();
                    oCotizacion.NumeroCotizacion = this.NumeroCotizacion;

                    try
                    {
                        var observaciones_funcion = "";

                        // Observations of 200 characters or more are cut to their first 199, e.g.
                        // 250 characters become 199.
                        if (oCotizacion.Observaciones.Length >= 200)
                        {
                            observaciones_funcion = oCotizacion.Observaciones.Substring(0, 199);
                            oCotizacion.Observaciones = observaciones_funcion;
                        }

                        if (oCotizacion.SalvarBaseDatos())
                        {
                            // The database transaction is committed first, then the quote object
                            // and its detail commit their in-memory state.
                            pgTransaction.Commit();
                            oCotizacion.Commit();
                            oCotizacion.Detalle.Commit();

                            // For work orders the print question is skipped.
                            if (!esOrdenTrabajo)
                                if (AlertasSistema.Question("Se ha Modificado la cotizacion No. " + oCotizacion.NumeroCotizacion + ", Desea imprimirla ahora?") == DialogResult.Yes)
                                {
                                    Galnelin.Reportes.rptCotizacion rpt = new Galnelin.Reportes.rptCotizacion(this.pscConnection, oCotizacion.NumeroCotizacion, this.soSucursal.NumSucursal);
                                    rpt.Run();
                                    GrapeCity.ActiveReports.PrintExtension.Print(rpt.Document, true, false, true);
                                }

                            // For work orders and layaways (Apartado) the number is stored in
                            // sNumeroCotizacion, which backs NumeroCotizacion, so the caller can
                            // read it after the OK result.
                            if (tFacturacion == TipoFacturacion.Orden_de_Trabajo || tFacturacion == TipoFacturacion.Apartado || esOrdenTrabajo)
                            {
                                sNumeroCotizacion = oCotizacion.NumeroCotizacion;
                                DialogResult = DialogResult.OK;
                                Close();
                            }

                            MessageBox.Show("Se Han Realizado Las Modificaciones con Exito");

                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        else
                        {
                            // A false result from SalvarBaseDatos undoes the database changes and
                            // the object's own state. oCotizacion.Message holds the reason.
                            pgTransaction.Rollback();
                            oCotizacion.Rollback();
                            oCotizacion.Detalle.Rollback();

                            AlertasSistema.Error("Error al crear la cotización.\n" + oCotizacion.Message);
                        }
                    }
                    catch (GalnelinException ex)
                    {
                        pgTransaction.Rollback();
                        AlertasSistema.Error("Error en la operación.\n" + ex.Message);
                    }
                }
                catch (Exception error)
                {
                    // Any other exception from the delete call or the save is caught here. It
                    // rolls back and shows the message.
                    pgTransaction.Rollback();
                    MessageBox.Show("¡No se pudo Modificar la Cotización!" + error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            #endregion
            else
            {

                // bModificar marks the form as modifying while this branch runs. It is reset at
                // the end, and on the early return.
                bModificar = true;




                #region "CotizacionNoModificacion"
                // IsOk must pass before anything is deleted. If it fails, the branch only resets
                // bModificar.
                if (this.IsOk())
                {
                    Cotizacion oCotizacion = null;
                    // The command is prepared before the transaction starts and runs inside it.
                    // The function takes the work order ID, quote number and branch.
                    PgSqlCommand pscComando = new PgSqlCommand("SELECT * FROM funciones.borrar_sp_cotizaciondetalle_y_trabajosugerido(:iordentrabajoid, :cnumerocotizacion, :csucursal);", this.pscConnection);
                    pscComando.Parameters.Add("iordentrabajoid", PgSqlType.Int).Value = this.iOrdenTrabajoId;
                    pscComando.Parameters.Add("cnumerocotizacion", PgSqlType.VarChar).Value = this.NumeroCotizacion;
                    pscComando.Parameters.Add("csucursal", PgSqlType.Char).Value = this.soSucursal.NumSucursal;
                    PgSqlTransaction pgTransaccion = null;
                    try
                    {

                        pgTransaccion = pscConnection.BeginTransaction();
                        // A negative value from the delete function means failure: the transaction
                        // is rolled back and nothing is rebuilt.
                        if (Convert.ToInt32(pscComando.ExecuteScalar()) < 0)
                        {
                            pgTransaccion.Rollback();
                            MessageBox.Show("No Se Pudo Completar La Transacción con éxito");
                        }
                        else
                        {

                            //Aqui le Digo al Objeto oCotizacion lo que debe guardar
                            try
                            {
                                oCotizacion = BuildCotizacion();
                                oCotizacion.CrearBackup();
                            }
                            catch (NullReferenceException ex)
                            {
                                pgTransaccion.Rollback();
                                AlertasSistema.Error("Existe uno o mas errores en los datos ingresados, en este momento no se puede cotizar.\n" + ex.Message);
                                bModificar = false;
                                return;
                            }


                            // Unlike the cotizador path, this path neither reassigns the quote
                            // number nor truncates the observations.
                            oCotizacion.TipoFacturacion = this.tFacturacion.ToString();
                            try
                            {
                                if (oCotizacion.SalvarBaseDatos())
                                {
                                    pgTransaccion.Commit();
                                    oCotizacion.Commit();
                                    oCotizacion.Detalle.Commit();
                                    MessageBox.Show("Se Han Realizado Las Modificaciones con Exito");
                                    // The form is cleared before the print question. The number
                                    // shown and printed comes from oCotizacion, so it survives
                                    // Clear.
                                    Clear();
                                    if (!esOrdenTrabajo)
                                        if (AlertasSistema.Question("Se ha creado la cotizacion No. " + oCotizacion.NumeroCotizacion + ", Desea imprimirla ahora?") == DialogResult.Yes)
                                        {
                                            Galnelin.Reportes.rptCotizacion rpt = new Galnelin.Reportes.rptCotizacion(this.pscConnection, oCotizacion.NumeroCotizacion, this.soSucursal.NumSucursal);
                                            rpt.Run();
                                            GrapeCity.ActiveReports.PrintExtension.Print(rpt.Document, true, false, true);
                                        }

                                    // As in the cotizador path, work orders and layaways return
                                    // the quote number to the caller and close with OK.
                                    if (tFacturacion == TipoFacturacion.Orden_de_Trabajo || tFacturacion == TipoFacturacion.Apartado || esOrdenTrabajo)
                                    {
                                        sNumeroCotizacion = oCotizacion.NumeroCotizacion;
                                        DialogResult = DialogResult.OK;
                                        Close();
                                    }
                                }
                                else
                                {
                                    pgTransaccion.Rollback();
                                    oCotizacion.Rollback();
                                    oCotizacion.Detalle.Rollback();
                                    AlertasSistema.Error("Error al crear la cotización.\n" + oCotizacion.Message);
                                }
                            }
                            catch (GalnelinException ex)
                            {
                                pgTransaccion.Rollback();
                                AlertasSistema.Error("Error en la operación.\n" + ex.Message);
                            }
                        }
                    }
                    catch (ConstraintException EC)
                    {
                        // Rolls back only when the transaction was created and still reports a
                        // connection.
                        if (pgTransaccion != null && pgTransaccion.Connection != null)
                            pgTransaccion.Rollback();
                        AlertasSistema.Error("Error en la operación.\n" + EC.Message);
                    }
                }
                // Reached after the save paths and the handled exceptions. An unhandled exception
                // skips it and leaves bModificar set.
                bModificar = false;
                #endregion
            }

        }

        /// <summary>
        /// Key presses in the options control are not handled here. Form-level keys are processed
        /// in frmFacturacion_KeyDown.
        /// </summary>
        private void cOpcionesFactura1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Evento donde se Cargan o Inicializan los Datos
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmFacturacion_Load(object sender, EventArgs e)
        {
            // Without a telesales ticket the header is cleared and focused for manual entry. With
            // a ticket, the header is left as it is.
            if (ticket_televentas == null)
            {
                cEncabezadoFactura2.LimpiarControl();
                cEncabezadoFactura2.Focus();
            }
            // The cart-count timer starts on every load, ticket or not.
            tmCountCarrito.Start();
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void pBottom_Bottom_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Copies the header's price type to the detail grid and the form's codigotipoprecio field.
        /// Zero or negative values become 0 in both.
        /// </summary>
        private void cClienteFactura1_Leave(object sender, EventArgs e)
        {
            if (cEncabezadoFactura2.CodigoTipoPrecio > 0)
            {
                cDetalleFactura1.CodigoTipoPrecio = cEncabezadoFactura2.CodigoTipoPrecio;
                codigotipoprecio = cEncabezadoFactura2.CodigoTipoPrecio;
            }

            else
            {
                cDetalleFactura1.CodigoTipoPrecio = 0;
                codigotipoprecio = 0;
            }
        }

        private void cClienteFactura1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Read-only access to sNumeroCotizacion. The modify queries use it as their quote number,
        /// and callers read it after an OK close.
        /// </summary>
        public string NumeroCotizacion { get { return sNumeroCotizacion; } }

        private void cEncabezadoFactura1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Raised by the header when F12 is pressed inside it. It closes the form the same way the
        /// form-level F12 does.
        /// </summary>
        private void cEncabezadoFactura1_TeclaF12Presionada()
        {
            cmdCerrar_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs when the header edit ends. It pushes the invoice type and payment form to the
        /// detail grid, then creates or refreshes the API session token that the grid uses.
        /// </summary>
        private void cEncabezadoFactura1_FinEdicion()
        {
            if (cEncabezadoFactura2.TipoPago != DBNull.Value && cEncabezadoFactura2.TipoPago != null)
            {
                // The header's TipoPago is cast to TiposFactura (the invoice type), while
                // FormaPago below becomes TiposPago.
                cDetalleFactura1.TipoFactura = ((TiposFactura)cEncabezadoFactura2.TipoPago);
            }
            if (cEncabezadoFactura2.FormaPago != null && cEncabezadoFactura2.FormaPago != DBNull.Value)
            {
                cDetalleFactura1.TipoPago = (TiposPago)cEncabezadoFactura2.FormaPago;
                // Extra-financing card payments also need the issuer, interest rate and number of
                // months on the detail grid.
                if ((TiposPago)cEncabezadoFactura2.FormaPago == TiposPago.TarjetaExtraFinanciamiento)
                {
                    cDetalleFactura1.CodigoEmisorExtraF = cEncabezadoFactura2.CodigoEmisorExtraF;
                    cDetalleFactura1.TasaInteresExtraF = cEncabezadoFactura2.TasaInteresExtraF;
                    cDetalleFactura1.NumMesesExtraF = cEncabezadoFactura2.NumMeses;
                }
                // The grid gets focus only when a payment form was chosen.
                cDetalleFactura1.grdDetalle.Focus();
            }

            // With no token yet, a session is created from the client name, employee code, branch
            // and credit account. The branch comes from the telesales ticket when there is one,
            // otherwise from the form.
            if (String.IsNullOrEmpty(Pro_userToken))
            {

                Pro_userToken = AuthorizationApi
        .generarSession(cEncabezadoFactura2.txtNombreCliente.Text,
        UserActual.CodigoEmpleado,
        (ticket_televentas != null ? ticket_televentas.Sucursal : soSucursal).NumSucursal,
        cEncabezadoFactura2.txtCuentaCredito.Text, this.pscConnection);

            }
            else
            {

                // An existing token is updated with the current client name and credit account
                // instead of being replaced.
                AuthorizationApi.actualizarToken(
                Pro_userToken,
                cEncabezadoFactura2.txtNombreCliente.Text,
                cEncabezadoFactura2.txtCuentaCredito.Text, this.pscConnection);
            }

            // The detail grid always receives the current token, whether it was just created or
            // updated.
            cDetalleFactura1.Pro_userToken = Pro_userToken;

        }
        private void cDetalleFactura1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clears the header's key flags once the header reports the key. The flags are set in
        /// frmFacturacion_KeyDown before each command runs.
        /// </summary>
        private void cEncabezadoFactura2_TeclaPresionada(KeyEventArgs TeclaPresionada)
        {
            switch (TeclaPresionada.KeyCode)
            {
                case Keys.F8:
                    cEncabezadoFactura2.bTeclaF8Presionada = false;
                    break;
                case Keys.F12:
                    cEncabezadoFactura2.bTeclaF12Presionada = false;
                    break;
                case Keys.F9:
                    cEncabezadoFactura2.bTeclaF9Presionada = false;
                    break;
                case Keys.F5:
                    cEncabezadoFactura2.bTeclaF5Presionada = false;
                    break;
            }
        }

        /// <summary>
        /// On activation, focus goes back to the header while no client is loaded, otherwise to the
        /// detail grid.
        /// </summary>
        private void frmFacturacion_Nuevo_Activated(object sender, EventArgs e)
        {
            if (cEncabezadoFactura2.Cliente == null)
            {
                cEncabezadoFactura2.Focus();
            }
            else
            {
                cDetalleFactura1.Focus();
            }
        }

        /// <summary>
        /// Copies a credit client's expert ID into the options panel when it is non-zero and the
        /// field is empty or holds a different ID. A zero ID leaves the field unchanged. Unlike the
        /// swipe flow, cDetalleFactura1.ClienteExperto is not set here.
        /// </summary>
        private void CargarDatos_TarjetaLealtadParaCuentaCredito(ClienteCredito pclienteCredito)
        {
            if (pclienteCredito.ClienteExpertoID != 0)
            {
                if (cOpcionesFactura1.txtClienteExpertoID.Value == null || cOpcionesFactura1.txtClienteExpertoID.Value == DBNull.Value)
                {
                    this.cOpcionesFactura1.txtClienteExpertoID.Value = pclienteCredito.ClienteExpertoID;

                }
                else if (Convert.ToInt32(cOpcionesFactura1.txtClienteExpertoID.Value) != pclienteCredito.ClienteExpertoID)
                {
                    cOpcionesFactura1.txtClienteExpertoID.Value = pclienteCredito.ClienteExpertoID;
                }
            }
        }
    }
}
