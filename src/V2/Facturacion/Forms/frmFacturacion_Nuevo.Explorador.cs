/*
 * Loads saved quotations, suggested work-order lines and invoices marked for re-invoicing into the
 * invoicing form, and assigns loyalty customers by card swipe. RecuperarCotizacion spreads one
 * Cotizacion record across the header (cEncabezadoFactura2), detail grid (cDetalleFactura1) and
 * options panel (cOpcionesFactura1), then sets credit days and card data. uExplorer_ItemClick
 * dispatches explorer-bar keys to dialogs whose results feed RecuperarCotizacion,
 * RecuperarCotizacionTrabajoSugerido, the re-invoicing setup or LlamarFuncionAsignarCliente.
 * LlamarFuncionAsignarCliente and the click handler share ClienteLealtadIDEncontradoEnTarjeta: the
 * swipe sets it and the handler reads it, then puts it back to 0. Several paths write the customer
 * identification fields, so whichever runs last decides what is shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Core;
using Galnelin.Core.InputBoxD;
using static Galnelin.Core.Tools;
using Galnelin.Core.Televentas;
using Core.Clases.CajaDialogo;
using Core.Lealtad.Clases;
using Devart.Data.PostgreSql;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmFacturacion_Nuevo : Form
    {
        /// <summary>
        /// Fills the form from quotation pNumeroCotizacion. A load error is shown, but the method
        /// keeps going with whatever the Cotizacion object holds, so Recuperado can be false in
        /// later steps. Identification is written up to three times, in this order: from the
        /// tele-sales ticket customer, then by cOpcionesFactura1.RecuperarCotizacion, then from a
        /// non-CCP credit account. The last write that runs is the one shown.
        /// </summary>
        public void RecuperarCotizacion(string pNumeroCotizacion)
        {
            // Stored before the queries because this field, not the parameter, is bound to
            // :numerocotizacion below.
            sNumeroCotizacion = pNumeroCotizacion;

            dsCotizacion ds1 = new dsCotizacion();

            Cotizacion Recuperar_cotizacion = new Cotizacion(ref pscConnection);

            try
            {
                // Errors here are only reported, so the null checks further down still matter when
                // loading fails.
                Recuperar_cotizacion.RecuperarRegistro(pNumeroCotizacion);
            }
            catch (Exception ex)
            {
                CajaDialogo.Error("Error de carga de cotización " + ex.Message);
            }
            // Replaces any earlier ticket, even with null, so a quotation without a ticket clears
            // the one from a previous load.
            ticket_televentas = Recuperar_cotizacion.TicketTeleventasAsociado;
            // Only a ticket with a positive ClienteIDExperto fills identification. Cedula wins
            // over RTN_Cliente. If both are empty, the fields keep their earlier values.
            if (Recuperar_cotizacion.TicketTeleventasAsociado != null && Recuperar_cotizacion.TicketTeleventasAsociado.ClienteIDExperto > 0)
            {
                ClienteLealtad cl = new ClienteLealtad(pscConnection);
                cl.RecuperarRegistro(Recuperar_cotizacion.TicketTeleventasAsociado.ClienteIDExperto);
                if (cl.Recuperado)
                {
                    if (cl.Cedula != null && cl.Cedula != "")
                    {
                        cOpcionesFactura1.rtnCliente.Value = cl.Cedula;
                        cOpcionesFactura1.cmbIdentificacion.Value = Factura.TipoIdentificacionCliente.Cedula;
                    }
                    else if (cl.RTN_Cliente != null && cl.RTN_Cliente != "")
                    {
                        cOpcionesFactura1.rtnCliente.Value = cl.RTN_Cliente;
                        cOpcionesFactura1.cmbIdentificacion.Value = Factura.TipoIdentificacionCliente.RTN;
                    }
                }
            }

            string cotizaciones = "SELECT * FROM cotizaciones WHERE numerocotizacion = :numerocotizacion;";
            //se agrego la condicion para que no cargue productos promocionales guardados en cotizaciones
            string cotizacionesdetalle = "SELECT * FROM cotizacionesdetalle WHERE numerocotizacion = :numerocotizacion AND ( not es_producto_promocional or es_producto_promocional is null );";
            // One adapter runs both queries. Only CommandText is swapped later, so the single
            // :numerocotizacion parameter added here also binds the detail query.
            PgSqlDataAdapter da1 = new PgSqlDataAdapter(cotizaciones, pscConnection);
            da1.SelectCommand.Parameters.Add("numerocotizacion", PgSqlType.VarChar).Value = sNumeroCotizacion;

            try
            {
                // Both fills share one try, so if the header fill throws, the detail fill is
                // skipped and only one error message appears.
                da1.Fill(ds1, "cotizaciones");
                da1.SelectCommand.CommandText = cotizacionesdetalle;
                da1.Fill(ds1, "cotizacionesdetalle");
            }
            catch (Exception ex)
            {
                CajaDialogo.Error("Error al cargar detalle de cotización " + ex.Message);
            }

            // The header gets the quotation before the discount check, so the default-customer
            // handler in the else branch runs after the header is filled.
            cEncabezadoFactura2.RecuperarCotizacion(Recuperar_cotizacion);

            if (Recuperar_cotizacion.Recuperado)
            {
                // The check applies only to a loaded quotation that has a discount and no credit
                // account code. Credit-account quotations keep their discount without a card.
                if ((Recuperar_cotizacion.Descuento > 0) && (Recuperar_cotizacion.CuentaCredito.CuentaCredito == null))
                {
                    // When the branch requires a loyalty card, the cashier is asked for one. The
                    // EXCLUSIVO call also chains into an expert-card swipe, so up to two card
                    // dialogs can appear.
                    if (!soSucursal.habilitar_descuentos_sin_tarjeta_lealtad)
                    {
                        CajaDialogo.Information("Esta cotizacion tiene descuentos." +
                                                "Para aprobarlos, favor pasar la tarjeta exclusivo o experto del cliente.");
                        LlamarFuncionAsignarCliente(ClienteLealtad.TipoCliente_Lealtad.CLIENTE_EXCLUSIVO);
                        
                    }
                    else
                    {
                        // Branches that allow discounts without a card get the store's default
                        // customer instead of a swipe.
                        cEncabezadoFactura2_OnCargarClienteTiendaDefault(this, new EventArgs());
                    }
                }
            }

            //CARGANDO CLIENTE
            cEncabezadoFactura2.Cliente = Recuperar_cotizacion.Cliente;

            //carga de cuenta Credito
            cDetalleFactura1.CuentaCredito = cEncabezadoFactura2.CuentaCredito;

            // The detail and options components load after the header, so the detail grid already
            // has the header's credit account.
            cDetalleFactura1.RecuperarCotizacion(Recuperar_cotizacion);

            cOpcionesFactura1.RecuperarCotizacion(Recuperar_cotizacion);

            // The credit account's RTN overrides identification only when an account code exists
            // and the account is not CCP. It is written as Text with the raw code 2.
            if (Recuperar_cotizacion.CuentaCredito != null
                && Recuperar_cotizacion.CuentaCredito.CuentaCredito != null
                && !Recuperar_cotizacion.CuentaCredito.Es_CCP)
            {
                cOpcionesFactura1.rtnCliente.Text = Recuperar_cotizacion.CuentaCredito.Rtn;
                cOpcionesFactura1.cmbIdentificacion.Value = 2;
            }

            // Starts as an empty string and DiasPlazo is reset to 0, so a quotation without an
            // account leaves no credit days from an earlier load.
            var cuentaCreditoAux = "";
            cOpcionesFactura1.DiasPlazo = 0;
            // The empty catch covers a null CuentaCredito object; cuentaCreditoAux then stays ""
            // and the credit block is skipped.
            try
            {
                cuentaCreditoAux = Recuperar_cotizacion.CuentaCredito.CuentaCredito;
            }
            catch
            {
            }

            // DBNull.Value.ToString() returns an empty string, so the third test repeats the ""
            // test.
            if (cuentaCreditoAux != "" && cuentaCreditoAux != null && cuentaCreditoAux != System.DBNull.Value.ToString())
            {
                // Credit days come from the account record. DiasPlazo is set even when the record
                // is not found, while card data is loaded only for a found record in a branch that
                // requires a loyalty card.
                ClienteCredito cc1 = new ClienteCredito(pscConnection);
                cc1.RecuperarRegistro(Recuperar_cotizacion.CuentaCredito.CuentaCredito);
                cOpcionesFactura1.DiasPlazo = cc1.DiasPlazo;
                // Hacerlo solo si. El desccuento sale de una tarjeta de cliente
                if (!soSucursal.habilitar_descuentos_sin_tarjeta_lealtad && cc1.Recuperado)
                {
                    CargarDatos_TarjetaLealtadParaCuentaCredito(cc1);
                }
                
            }

            try
            {
                // Puts the cursor on the product-code cell of the add row in edit mode, ready for
                // the next item. Any failure is caught and ignored, so focus problems never
                // interrupt the load.
                this.cDetalleFactura1.grdDetalle.ActiveCell =
                    cDetalleFactura1.grdDetalle.Rows.TemplateAddRow.Cells["codigoproducto"];
                this.cDetalleFactura1.grdDetalle.PerformAction(UltraGridAction.EnterEditMode);
            }
            catch (Exception x)
            { string mensaje = x.Message; }
        }

        /// <summary>
        /// Opens the shared connection if it is not open, then acts on the clicked item's key. Keys
        /// that no case matches do nothing. Every branch ends with break, including the early exit
        /// when an invoice is not pre-annulled.
        /// </summary>
        private void uExplorer_ItemClick(object sender, Infragistics.Win.UltraWinExplorerBar.ItemEventArgs e)
        {
            if (pscConnection.State != System.Data.ConnectionState.Open) pscConnection.Open();

            switch (e.Item.Key)
            {

                    
                // Picks a work order for the current branch and loads its pending suggested lines
                // into the detail grid. Cancelling the dialog leaves the form unchanged.
                case "trabajosugerido":
                    frmBuscarVehiculoTrabajoSugerido frmbv = new frmBuscarVehiculoTrabajoSugerido(this.pscConnection, this.soSucursal.NumSucursal);

                    if (frmbv.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        int OrdenTrabajoID_Seleccionado = frmbv.OrdenTrabajoID_Seleccionado;
                        RecuperarCotizacionTrabajoSugerido(OrdenTrabajoID_Seleccionado);
                        
                    }
                    break;
                // Retail billing only. The swipe leaves the card customer's ID in
                // ClienteLealtadIDEncontradoEnTarjeta. If it stays 0 (cancelled, or swipes turned
                // off for the branch or billing type), nothing else happens. Otherwise the
                // customer's call-center quotations are offered when TotalCotizacionesCliente(1,
                // id) returns more than 0.
                case "asignar_cliente_exclusivo":
                    if (this.tFacturacion == TipoFacturacion.Detallista)
                    {
                        LlamarFuncionAsignarCliente(ClienteLealtad.TipoCliente_Lealtad.CLIENTE_EXCLUSIVO);
                        if (ClienteLealtadIDEncontradoEnTarjeta != 0)
                        {

                            if (TotalCotizacionesCliente(1, ClienteLealtadIDEncontradoEnTarjeta.ToString()) > 0)
                            {
                                // The ID is boxed into an object because the call-center dialog
                                // takes the identifier as object together with a customer-type
                                // flag.
                                object objIdentificacion = new object();

                                objIdentificacion = ClienteLealtadIDEncontradoEnTarjeta;
                                frmRecuperarCotizacionesDeCallCenter frmRecuperarCotizacionesDeCallCenter = new frmRecuperarCotizacionesDeCallCenter(pscConnection, objIdentificacion, frmRecuperarCotizacionesDeCallCenter.TipoClienteSolicitado.ClienteLealtad);
                                if (frmRecuperarCotizacionesDeCallCenter.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                                {
                                    RecuperarCotizacion(frmRecuperarCotizacionesDeCallCenter.NumeroCotizacionSeleccionada);

                                    // Any extra note saved with the chosen quotation opens as a
                                    // non-modal MDI child, so billing can continue while it is
                                    // visible.
                                    string mensaje = RecueperarNotaAdicional(frmRecuperarCotizacionesDeCallCenter.NumeroCotizacionSeleccionada);
                                    if (!string.IsNullOrEmpty(mensaje))
                                    {
                                        frmNotaAdicionalCallCenter frmNotaAdicionalCallCenter = new frmNotaAdicionalCallCenter(mensaje);
                                        frmNotaAdicionalCallCenter.MdiParent = this.MdiParent;
                                        frmNotaAdicionalCallCenter.Show();
                                    }
                                }
                            }

                            // Cleared so the next swipe starts from 0.
                            // LlamarFuncionAsignarCliente's expert path only records a card ID
                            // when this is 0.
                            ClienteLealtadIDEncontradoEnTarjeta = 0;
                        }
                    }
                    else
                    {
                        AlertasSistema.Error("Esta función solo esta habilitada para clientes de detalle.");
                    }
                    break;

                // Same flow as the exclusive case, but it starts with the expert card. Because
                // that path only records the ID while the field is 0, the ID checked here is the
                // expert card's.
                case "asignar_cliente_experto":
                    if (this.tFacturacion == TipoFacturacion.Detallista)
                    {
                        LlamarFuncionAsignarCliente(ClienteLealtad.TipoCliente_Lealtad.CLIENTE_EXPERTO);
                        if (ClienteLealtadIDEncontradoEnTarjeta != 0)
                        {
                            if (TotalCotizacionesCliente(1, ClienteLealtadIDEncontradoEnTarjeta.ToString()) > 0)
                            {
                                object objIdentificacion = new object();
                                objIdentificacion = ClienteLealtadIDEncontradoEnTarjeta;
                                frmRecuperarCotizacionesDeCallCenter frmRecuperarCotizacionesDeCallCenter = new frmRecuperarCotizacionesDeCallCenter(pscConnection, objIdentificacion, frmRecuperarCotizacionesDeCallCenter.TipoClienteSolicitado.ClienteLealtad);
                                if (frmRecuperarCotizacionesDeCallCenter.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                                {
                                    RecuperarCotizacion(frmRecuperarCotizacionesDeCallCenter.NumeroCotizacionSeleccionada);

                                    string mensj = RecueperarNotaAdicional(frmRecuperarCotizacionesDeCallCenter.NumeroCotizacionSeleccionada);

                                    if (!string.IsNullOrEmpty(mensj))
                                    {
                                        frmNotaAdicionalCallCenter frmNotaAdicionalCallCenter = new frmNotaAdicionalCallCenter(mensj);
                                        frmNotaAdicionalCallCenter.MdiParent = this.MdiParent;
                                        frmNotaAdicionalCallCenter.Show();
                                    }
                                }
                            }
                            ClienteLealtadIDEncontradoEnTarjeta = 0;
                        }
                    }
                    else
                    {
                        AlertasSistema.Error("Esta función solo esta habilitada para clientes de detalle.");
                    }
                    break;

                case "cotizador_rapido":
                    AbrirCotizadorRapido();
                    break;

                // The current payment form and type go to the dialog. `as int? ?? 0` turns a null
                // or non-int combo value into 0.
                case "cambiar_tipo_factura":
                    frmCambiarTipoFactura frmTipoFactura = new frmCambiarTipoFactura(cEncabezadoFactura2.cmbFormaPago.Value as int? ?? 0,
                        cEncabezadoFactura2.cmbTipoPago.Value as int? ?? 0);
                    if (frmTipoFactura.ShowDialog(this) == DialogResult.OK)
                    {
                        cEncabezadoFactura2.CambiarTipoFactura(frmTipoFactura.FormaPago, frmTipoFactura.TipoFactura);
                    }
                    break;

                case "recuperarcotizacion":
               
                    // The false argument is passed to the document search as given. An empty
                    // selection returns focus to the header instead of loading anything.
                    frmBuscarDocumento frmbd = new frmBuscarDocumento(this.pscConnection, this.soSucursal.NumSucursal, false);

                    if (frmbd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        if (!String.IsNullOrEmpty(frmbd.NumeroSeleccionado))
                        {
                            RecuperarCotizacion(frmbd.NumeroSeleccionado);

                            string mensj = RecueperarNotaAdicional(frmbd.NumeroSeleccionado);

                            if (!string.IsNullOrEmpty(mensj))
                            {
                                // Unlike the loyalty-card cases, this note window gets no
                                // MdiParent, so it opens as a top-level window.
                                frmNotaAdicionalCallCenter frmNotaAdicionalCallCenter = new frmNotaAdicionalCallCenter(mensj);

                                frmNotaAdicionalCallCenter.Show();
                            }
                        }
                        else
                        {
                            cEncabezadoFactura2.Focus();
                        }
                    }
                    break;

                case "imprimir":
                // Printing and sending by e-mail open the same dialog.
                case "enviarcorreo":
                    frmEnviarCotizacion frmEnviar = new frmEnviarCotizacion(this.pscConnection, this.soSucursal.NumSucursal);
                    frmEnviar.ShowDialog(this);
                    break;

                case "recuperar_factura":
                    frmInputBoxD inp = new frmInputBoxD("Recuperar Factura", "Ingrese el numero de Factura", 12, 12);
                    inp.ValidarEntero = false;

                    if (inp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        Factura factura_recuperar = new Factura(ref pscConnection);

                        // RecuperarRegistro returns false for an unknown number, which leads to
                        // the error at the end of this case.
                        if (factura_recuperar.RecuperarRegistro(inp.ValorDigitado))
                        {
                            // Re-invoicing needs PermitirRefacturacion to allow it and the invoice
                            // to be pre-annulled. The break on a non-pre-annulled invoice leaves
                            // the whole switch, so no re-invoicing state is set.
                            if (factura_recuperar.PermitirRefacturacion())
                            {
                                if (!factura_recuperar.FacturaPreAnulada)
                                {
                                    CajaDialogo.Error("Esta factura aun no ha sido pre anulada! Se requiere que la factura se pre-anule para poder efectuar la refactura!");
                                    break;
                                }

                                // Unlike RecuperarCotizacion, this keeps the current ticket when
                                // the invoice has none.
                                if (factura_recuperar.TicketTeleventasAsociado != null)
                                {
                                    ticket_televentas = factura_recuperar.TicketTeleventasAsociado;
                                }

                                // The reference number is stored, the old invoice's lines fill the
                                // grid, and EsRefacturacion marks the form as a re-invoice.
                                NumeroFacturaReferenciaRefactura = factura_recuperar.NumeroFactura;
                                cDetalleFactura1.RecuperarFactura(factura_recuperar.NumeroFactura);
                                EsRefacturacion = true;

                                // Only Flota, Mayorista and Detallista change the title. Other
                                // billing types keep their title but still get the re-invoicing
                                // label state and the timer.
                                switch (tFacturacion)
                                {
                                    case TipoFacturacion.Flota:

                                        lblTitulo.Text = "REFACTURACION - FACTURACION FLOTA";
                                        lblTitulo.Appearance.BackColor2 = System.Drawing.Color.Blue;

                                        break;

                                    case TipoFacturacion.Mayorista:

                                        lblTitulo.Text = "REFACTURACION - FACTURACION MAYORISTA";
                                        lblTitulo.Appearance.BackColor2 = System.Drawing.Color.Blue;

                                        break;

                                    case TipoFacturacion.Detallista:

                                        lblTitulo.Text = "REFACTURACION - FACTURACION DETALLE";
                                        lblTitulo.Appearance.BackColor2 = System.Drawing.Color.Blue;
                                        break;
                                }

                                // The label state is set just before Timer_lblTitulo starts.
                                LabelRefacturacionEstado = EstadoLabelRefacturacion.Refacturacion;
                                Timer_lblTitulo.Start();
                            }
                            else
                            {
                                CajaDialogo.Error("Esta factura ya fue Refacturada ó tiene una Orden de Trabajo vinculada!");
                            }
                        }
                        else
                        {
                            CajaDialogo.Error("El numero de factura ingresado no es correcto!");
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Only loads the invoice's lines into the detail grid. It sets none of the re-invoicing
        /// fields that the recuperar_factura case sets.
        /// </summary>
        private void RecuperarFacturaRefacturacion(String pNUMERO_FACTURA) {
            cDetalleFactura1.RecuperarFactura(pNUMERO_FACTURA);
        }

        /// <summary>
        /// Runs only when the branch requires a loyalty card for discounts. Swipes happen only with
        /// no work order (iOrdenTrabajoId &lt;= 0) and Detallista or ConCliente billing. After the
        /// swipes, identification is refreshed from the header's exclusive customer, or else from
        /// the expert field. The EXCLUSIVO path ends by calling this method again for EXPERTO.
        /// </summary>
        private void LlamarFuncionAsignarCliente(ClienteLealtad.TipoCliente_Lealtad tipoCliente_Lealtad)
        {
            if (!soSucursal.habilitar_descuentos_sin_tarjeta_lealtad)
            {
                if ((iOrdenTrabajoId <= 0) && (tFacturacion == TipoFacturacion.Detallista || tFacturacion == TipoFacturacion.ConCliente))
                {
                    // Cleared on every call that passes the gate. The expert path sets it again
                    // only when ClienteLealtadIDEncontradoEnTarjeta is 0.
                    Pro_ClienteExperto = 0;
                    switch (tipoCliente_Lealtad)
                    {
                        case ClienteLealtad.TipoCliente_Lealtad.CLIENTE_EXCLUSIVO:

                            // Reset before the swipe and set true only when the card's customer is
                            // assigned. A card for the customer already on the header matches
                            // neither branch, so the flag stays false.
                            Pro_HayClienteExclusivo = false;
                            frmDeslizarTarjeta deslizarTarjeta = new frmDeslizarTarjeta(pscConnection, ClienteLealtad.TipoCliente_Lealtad.CLIENTE_EXCLUSIVO);

                            if (deslizarTarjeta.ShowDialog() == DialogResult.OK)
                            {
                                    // With no exclusive customer on the header, the card's
                                    // customer replaces any credit account and general customer,
                                    // and prices are recalculated for that customer. In this path
                                    // ClienteLealtadIDEncontradoEnTarjeta is not set until after
                                    // this block.
                                    if (cEncabezadoFactura2.txtClienteExclusivo.Value == DBNull.Value || cEncabezadoFactura2.txtClienteExclusivo.Value == null)
                                    {
                                        cEncabezadoFactura2.ClienteCredito = new ClienteCredito(pscConnection);
                                        cEncabezadoFactura2.Cliente = new Cliente(pscConnection);
                                        cEncabezadoFactura2.txtCuentaCredito.Value = DBNull.Value;
                                        cEncabezadoFactura2.txtClienteExclusivo.Value = deslizarTarjeta.ClienteID_Encontrado;
                                        cDetalleFactura1.ClienteExclusivo = deslizarTarjeta.ClienteID_Encontrado;
                                        cDetalleFactura1.ClienteExclusivoRecalcularPrecios();
                                        Pro_HayClienteExclusivo = true;

                                        //Infocliente
                                        ClienteLealtad cl = new ClienteLealtad(pscConnection);
                                        // Identification comes from the card customer: Cedula
                                        // first, otherwise BBPIN with the RTN type.
                                        if (cl.RecuperarRegistro(cDetalleFactura1.ClienteExclusivo))
                                        {
                                            if (cl.Cedula != null && cl.Cedula != "")
                                            {
                                                cOpcionesFactura1.rtnCliente.Text = cl.Cedula.Trim();
                                                cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.Cedula);
                                            }
                                            else if (cl.BBPIN != null && cl.BBPIN != "")
                                            {
                                                cOpcionesFactura1.rtnCliente.Text = cl.BBPIN.Trim();
                                                cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.RTN);
                                            }
                                        }
                                    }
                                
                                  else 
                                        if (Convert.ToInt32(cEncabezadoFactura2.txtClienteExclusivo.Value) != deslizarTarjeta.ClienteID_Encontrado)
                                    {
                                        // A card for a different customer replaces the exclusive
                                        // customer, clears the credit account and general
                                        // customer, and recalculates prices. The ID is recorded
                                        // here at once and again after the block.
                                        cEncabezadoFactura2.txtClienteExclusivo.Value = deslizarTarjeta.ClienteID_Encontrado;
                                        cDetalleFactura1.ClienteExclusivo = deslizarTarjeta.ClienteID_Encontrado;
                                        cEncabezadoFactura2.ClienteCredito = new ClienteCredito(pscConnection);
                                        cEncabezadoFactura2.Cliente = new Cliente(pscConnection);
                                        cEncabezadoFactura2.txtCuentaCredito.Value = DBNull.Value;
                                        cDetalleFactura1.ClienteExclusivoRecalcularPrecios();
                                        ClienteLealtadIDEncontradoEnTarjeta = deslizarTarjeta.ClienteID_Encontrado;
                                        Pro_HayClienteExclusivo = true;

                                        //Infocliente
                                        ClienteLealtad cl = new ClienteLealtad(pscConnection);
                                        if (cl.RecuperarRegistro(cDetalleFactura1.ClienteExclusivo))
                                        {
                                            if (cl.Cedula != null && cl.Cedula != "")
                                            {
                                                cOpcionesFactura1.rtnCliente.Text = cl.Cedula.Trim();
                                                cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.Cedula);
                                            }
                                            else if (cl.BBPIN != null && cl.BBPIN != "")
                                            {
                                                cOpcionesFactura1.rtnCliente.Text = cl.BBPIN.Trim();
                                                cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.RTN);
                                            }
                                        }
                                    }


                                // The summary window opens for any accepted card, even when
                                // neither branch changed the header. It is a non-modal MDI child
                                // of the form's parent.
                                ClienteLealtad clNew = new ClienteLealtad(pscConnection);
                                clNew.RecuperarRegistro(deslizarTarjeta.ClienteID_Encontrado);
                                frmResumenDatosClienteLealtad frmResumenDatosClienteLealtad = new frmResumenDatosClienteLealtad(pscConnection, clNew, soSucursal.NumSucursal);
                                frmResumenDatosClienteLealtad.MdiParent = this.MdiParent;
                                frmResumenDatosClienteLealtad.Show();

                                // Set for every accepted exclusive card, so the chained expert
                                // swipe below will not replace it.
                                ClienteLealtadIDEncontradoEnTarjeta = deslizarTarjeta.ClienteID_Encontrado;
                            }
                            else
                            {
                                // A cancelled swipe moves focus to the customer name field, and
                                // the expert swipe still follows.
                                cEncabezadoFactura2.txtNombreCliente.Focus();
                            }

                            // Runs whether the exclusive swipe was accepted or cancelled, so the
                            // cashier is always offered the expert card next. The recursive call
                            // repeats the gate checks and the final identification refresh.
                            LlamarFuncionAsignarCliente(ClienteLealtad.TipoCliente_Lealtad.CLIENTE_EXPERTO);

                            break;

                        case ClienteLealtad.TipoCliente_Lealtad.CLIENTE_EXPERTO:

                            frmDeslizarTarjeta deslizarTarjeta1 = new frmDeslizarTarjeta(pscConnection, ClienteLealtad.TipoCliente_Lealtad.CLIENTE_EXPERTO);
                            if (deslizarTarjeta1.ShowDialog() == DialogResult.OK)
                            {
                                
                                    // With no expert yet, the card's customer becomes the expert
                                    // and prices are recalculated. Identification is written only
                                    // while there is no exclusive customer (ClienteExclusivo <=
                                    // 0), so an exclusive customer's data takes priority.
                                    if (cOpcionesFactura1.txtClienteExpertoID.Value == null || cOpcionesFactura1.txtClienteExpertoID.Value == DBNull.Value)
                                    {
                                        cOpcionesFactura1.txtClienteExpertoID.Value = deslizarTarjeta1.ClienteID_Encontrado;
                                        cDetalleFactura1.ClienteExperto = deslizarTarjeta1.ClienteID_Encontrado;
                                        cDetalleFactura1.ClienteExclusivoRecalcularPrecios();

                                        //Infocliente
                                        ClienteLealtad cl = new ClienteLealtad(pscConnection);
                                        if (cl.RecuperarRegistro(cDetalleFactura1.ClienteExperto) && cDetalleFactura1.ClienteExclusivo <= 0)
                                        {
                                            if (cl.Cedula != null && cl.Cedula != "")
                                            {
                                                cOpcionesFactura1.rtnCliente.Text = cl.Cedula.Trim();
                                                cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.Cedula);
                                            }
                                            else if (cl.BBPIN != null && cl.BBPIN != "")
                                            {
                                                cOpcionesFactura1.rtnCliente.Text = cl.BBPIN.Trim();
                                                cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.RTN);
                                            }
                                        }
                                    }
                                
                                else if (Convert.ToInt32(cOpcionesFactura1.txtClienteExpertoID.Value) != deslizarTarjeta1.ClienteID_Encontrado)
                                {
                                    // A different expert card replaces the current one. This
                                    // branch checks BBPIN before Cedula, the reverse of the other
                                    // branches, and writes the raw codes 2 and 1 instead of the
                                    // enum values.
                                    cOpcionesFactura1.txtClienteExpertoID.Value = deslizarTarjeta1.ClienteID_Encontrado;
                                    cDetalleFactura1.ClienteExperto = deslizarTarjeta1.ClienteID_Encontrado;
                                    cDetalleFactura1.ClienteExclusivoRecalcularPrecios();
                                    //Infocliente
                                    ClienteLealtad cl = new ClienteLealtad(pscConnection);
                                    if (cl.RecuperarRegistro(cDetalleFactura1.ClienteExperto) && cDetalleFactura1.ClienteExclusivo <= 0)
                                    {
                                        if (cl.BBPIN != null && cl.BBPIN != "")
                                        {
                                            cOpcionesFactura1.rtnCliente.Text = cl.BBPIN.Trim();
                                            cOpcionesFactura1.cmbIdentificacion.Value = 2;
                                        }
                                        else if (cl.Cedula != null && cl.Cedula != "")
                                        {
                                            cOpcionesFactura1.rtnCliente.Text = cl.Cedula.Trim();
                                            cOpcionesFactura1.cmbIdentificacion.Value = 1;
                                        }
                                    }
                                }

                                // In effect this runs when the field is 0 and the card ID is not
                                // 0. Example: a plain expert click with the field at 0 and card 57
                                // sets both the field and Pro_ClienteExperto to 57. When chained
                                // after an exclusive card (say 12), the field is 12, so the else
                                // branch runs.
                                if (ClienteLealtadIDEncontradoEnTarjeta == 0 &&
                                    ClienteLealtadIDEncontradoEnTarjeta != deslizarTarjeta1.ClienteID_Encontrado)
                                {
                                    ClienteLealtadIDEncontradoEnTarjeta = deslizarTarjeta1.ClienteID_Encontrado;

                                    // si se cargo un cliente que es experto
                                    // y no hay cliente exclusivo
                                    Pro_ClienteExperto = deslizarTarjeta1.ClienteID_Encontrado;

                                    // SI LA SUCURSAL DE FACTURACION ES CON CCP
                                    if (Pro_SucursalFacturaCCP && Pro_Vendedor_EsAval)
                                    { 
                                       
                                        
                                            // The CCP panel appears only when the branch bills
                                            // with CCP and the seller is an aval. It reads APLICA
                                            // only when ValidarClienteExpertoAplicaCCP passes and
                                            // this call did not assign an exclusive customer.
                                            pnlAplicaCCP.Visible = true;
                                            if (ValidarClienteExpertoAplicaCCP() && !Pro_HayClienteExclusivo)
                                            {
                                                lblAplicaCCP.Text = "APLICA CCP";
                                                picNoAPlicaCCP.Visible = false;
                                                picAplicaCCP.Visible = true;
                                            }
                                            else
                                            {
                                                lblAplicaCCP.Text = "NO APLICA CCP";
                                                picAplicaCCP.Visible = false;
                                                picNoAPlicaCCP.Visible = true;
                                            }
                                        
                                    }
                                }
                                else
                                {
                                    // When an expert card arrives after a card ID is already set,
                                    // a CCP branch shows NO APLICA whatever the seller's aval
                                    // status.
                                    if (Pro_SucursalFacturaCCP)
                                    {
                                        pnlAplicaCCP.Visible = true;
                                        lblAplicaCCP.Text = "NO APLICA CCP";
                                        picAplicaCCP.Visible = false;
                                        picNoAPlicaCCP.Visible = true;
                                    }
                                }



                                // A summary window opens for every accepted expert card, like the
                                // exclusive one.
                                ClienteLealtad clNew = new ClienteLealtad(pscConnection);
                                clNew.RecuperarRegistro(deslizarTarjeta1.ClienteID_Encontrado);
                                frmResumenDatosClienteLealtad frmResumenDatosClienteLealtad = new frmResumenDatosClienteLealtad(pscConnection, clNew, soSucursal.NumSucursal);
                                frmResumenDatosClienteLealtad.MdiParent = this.MdiParent;
                                frmResumenDatosClienteLealtad.Show();


                            }


                            break;
                    }
                }
                //Infocliente exclusivo
                if (cEncabezadoFactura2.txtClienteExclusivo.Value != null)
                {
                    try
                    {
                        ClienteLealtad cl = new ClienteLealtad(pscConnection);
                        if (cl.RecuperarRegistro(Convert.ToInt32(cEncabezadoFactura2.txtClienteExclusivo.Value)))
                        {

                            if (cl.Cedula != null && cl.Cedula != "")
                            {
                                cOpcionesFactura1.rtnCliente.Text = cl.Cedula.Trim();
                                cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.Cedula);
                            }
                            else if (cl.BBPIN != null && cl.BBPIN != "")
                            {
                                cOpcionesFactura1.rtnCliente.Text = cl.BBPIN.Trim();
                                cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.RTN);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                else if (cOpcionesFactura1.txtClienteExpertoID.Value != null)
                {
                    // The expert fallback uses the same Cedula-then-BBPIN order, and its errors
                    // are also ignored.
                    try
                    {
                        ClienteLealtad cl = new ClienteLealtad(pscConnection);
                        if (cl.RecuperarRegistro(Convert.ToInt32(cOpcionesFactura1.txtClienteExpertoID.Value)))
                        {

                            if (cl.Cedula != null && cl.Cedula != "")
                            {
                                cOpcionesFactura1.rtnCliente.Text = cl.Cedula.Trim();
                                cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.Cedula);
                            }
                            else if (cl.BBPIN != null && cl.BBPIN != "")
                            {
                                cOpcionesFactura1.rtnCliente.Text = cl.BBPIN.Trim();
                                cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.RTN);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Loads work order OrdenTrabajoID's suggested lines into the detail grid as if they were
        /// quotation lines. Header and options are left alone. No try is used, so query errors
        /// reach the caller.
        /// </summary>
        public void RecuperarCotizacionTrabajoSugerido(int OrdenTrabajoID)
        {

            dsCotizacion ds1 = new dsCotizacion();

            // Columns are renamed to cotizacionesdetalle names (cantidadsugerida as cantidad,
            // precio as precioventa). Lines already in the order and child rows (with a parent
            // detail ID) are excluded. numerocotizacion is the constant 0 and sucursal comes from
            // the :sucursal parameter.
            string cotizacionesdetalle = "select t.codigoproducto,\r\n" +
                               "t.descripcion,\r\n" +
                               "t.cantidadsugerida as cantidad,\r\n" +
                               "t.precio as precioventa,\r\n" +
                               "t.descuento,\r\n" +
	                           "t.permitir_cambio_precio,\r\n"+
				               "t.permitir_cambio_descuento,\r\n"+
                               "ot.cliente_exclusivo_id,\r\n"+
                               "ot.nombrecliente_enfactura,\r\n" +
                               "0 as numerocotizacion,\r\n"+
                               ":sucursal as sucursal\r\n" +
                            "from taller.trabajosugerido t join\r\n"+
	                              "taller.ordentrabajo ot on t.ordentrabajoid = ot.ordentrabajoid\r\n" +
                            "where t.ordentrabajoid = :ordentrabajoid and\r\n" +
	                             "not t.en_ordentrabajo and\r\n" +
	                             "(t.fila_padre_ordentrabajodetalleid is null )";

            PgSqlDataAdapter da1 = new PgSqlDataAdapter(cotizacionesdetalle, pscConnection);
            da1.SelectCommand.CommandText = cotizacionesdetalle;
            da1.SelectCommand.Parameters.Add("ordentrabajoid", PgSqlType.Int).Value = OrdenTrabajoID;
            // The branch number is bound as varchar and comes back as the sucursal column of every
            // row.
            da1.SelectCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.soSucursal.NumSucursal;
            da1.Fill(ds1, "cotizacionesdetalle");

            // This overload takes the filled typed dataset rather than a Cotizacion object.
            cDetalleFactura1.RecuperarCotizacion(ds1);

            // Same focus step as in RecuperarCotizacion, but without a try, so a failure here
            // propagates.
            this.cDetalleFactura1.grdDetalle.ActiveCell = this.cDetalleFactura1.grdDetalle.Rows.TemplateAddRow.Cells["codigoproducto"];
            this.cDetalleFactura1.grdDetalle.PerformAction(UltraGridAction.EnterEditMode);
        }
    }
}
