/*
 * Handles events and timers for the invoicing form and holds a small enum. While the form is in
 * re-invoicing mode, one timer switches the title label's second background color between blue and
 * green. Another timer asks PostgreSQL for the cart count linked to the current user token and
 * shows it on the extract label. Click handlers pull the cart into the detail grid, assign an
 * anonymous loyalty client and offer call-center quotations, open the automatic requisition
 * dialog, and show the seller's credit balances. The handlers share the form's connection, the
 * branch settings object `soSucursal` and the field `ClienteLealtadIDEncontradoEnTarjeta`.
 */
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Data;
using Galnelin.Core;
using Galnelin.Core.ClienteExclusivo.Data;
using Galnelin.Core.Comisionistas;
using Galnelin.Core.CommonClasses;
using Galnelin.Core.Compras.PedidosAutomaticos;
using Galnelin.Core.Configuracion;
using Galnelin.Core.Conta.Compras;
using Galnelin.Core.Contabilidad;
using Galnelin.Core.Contabilidad.TiposCambio;
using Galnelin.Core.Credito_Corto_Plazo;
using Galnelin.Core.Crm;
using Galnelin.Core.Descuentos;
using Galnelin.Core.Facturacion;
using Galnelin.Core.FacturacionElectronica;
using static Galnelin.Core.Inventario;
using Galnelin.Core.Lealtad;
using Galnelin.Core.Lealtad.OrdenesERP;
using Galnelin.Core.Prestamos;
using Galnelin.Core.Requisicion;
using Galnelin.Core.Requisicion.RequisicionesAutomaticas;
using Galnelin.Core.Requisicion.RequisicionesAutomaticas.Data;
using Galnelin.Core.Servicios.bb;
using Galnelin.Core.TarjetasCredito;
using Galnelin.Core.Tipo_Cambio;
using Galnelin.Core.Tipo_Cambio.Data;
using Galnelin.Core.TiposCambio;
using Galnelin.Core.Users_Login.DTOs;
using Galnelin.Core.Users_Login.Models;
using Galnelin.Core.WebServices;
using Galnelin.Core.WebServices.AST;
using Galnelin.Core.WebServices.OPOL;
using Galnelin.Lib;
using Galnelin.Lib.Secuencias_Documentos_Proyectada.Data;
using Galnelin.Lib.Secuencias_Documentos_Proyectada.DTOs;
using Core.Clases.CajaDialogo;
using Core.Lealtad.Clases;
using Core.Lealtad.Enumeradores;
using Core.Whatsapp.Clases.OutMessage;
using Devart.Data.PostgreSql;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using GrapeCity.ActiveReports.Export.Pdf.Page;
using GrapeCity.ActiveReports.Viewer.Win.WinForms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using static Galnelin.Core.Factura;
using Convert = System.Convert;
using Timer = System.Timers.Timer;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmFacturacion_Nuevo : Form
    {
        /// <summary>
        /// Records which color the title label shows now, so the next tick knows which color to
        /// paint.
        /// </summary>
        private enum EstadoLabelRefacturacion
        {
            Normal, Refacturacion
        }
        /// <summary>
        /// Each tick paints the other color and flips the state. From Normal it paints blue and
        /// moves to Refacturacion; the next tick paints green and moves back to Normal. When
        /// `EsRefacturacion` is false nothing changes, and the label keeps whatever color it had
        /// last.
        /// </summary>
        private void Timer_lblTitulo_Tick(Object sender, EventArgs e)
        {
            if (EsRefacturacion)
            {
                switch (LabelRefacturacionEstado)
                {
                    case EstadoLabelRefacturacion.Normal:
                        lblTitulo.Appearance.BackColor2 = Color.Blue;
                        LabelRefacturacionEstado = EstadoLabelRefacturacion.Refacturacion;
                        break;
                    case EstadoLabelRefacturacion.Refacturacion:
                        lblTitulo.Appearance.BackColor2 = Color.Green;
                        LabelRefacturacionEstado = EstadoLabelRefacturacion.Normal;
                        break;
                    default:

                        break;
                }
            }
        }

        private void imgLogo_Click(object sender, EventArgs e)
        {
            // The current user token identifies which cart the detail control extracts.
            cDetalleFactura1.ExtraerCarrito(Pro_userToken);
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            // When the branch allows discounts without a loyalty card, reading the card is blocked
            // with a warning. Only branches without that setting go on to the anonymous client and
            // the quotation lookup.
            if (!soSucursal.habilitar_descuentos_sin_tarjeta_lealtad)
            {
                LlamarFuncionAsignarCliente(ClienteLealtad.TipoCliente_Lealtad.Anonimos);

                // The quotation count and the recovery dialog both use
                // `ClienteLealtadIDEncontradoEnTarjeta` as it stands after the assignment call
                // above. A count of zero skips the dialog entirely.
                if (TotalCotizacionesCliente((int)Cotizaciones.TipoCotizaciones.cotizacionPorCallCenter,
                        ClienteLealtadIDEncontradoEnTarjeta.ToString()) > 0)
                {
                    object  ClienteACotizar = new object();
                    // The ID is passed as an object because that is what this constructor of the
                    // recovery dialog accepts.
                    ClienteACotizar =  ClienteLealtadIDEncontradoEnTarjeta;

                    frmRecuperarCotizacionesDeCallCenter recuperar = new frmRecuperarCotizacionesDeCallCenter(pscConnection, ClienteACotizar);
                    //El tipo de cliente que se está pasando es por defecto CLiente Lealtad, si se desea buscar cotizaciones de
                    //otro tipo de cliente, utilizar el constructor sobrecargado del frmRecuperarCotizacionesDeCallCenter
                    if (recuperar.ShowDialog(this) == DialogResult.OK)
                    {
                        // The quotation is recovered only when the dialog returns OK. Its
                        // additional note is then read by the same quotation number. A non-empty
                        // note opens as a non-modal MDI child, so invoicing can continue while the
                        // note stays visible.
                        RecuperarCotizacion(recuperar.NumeroCotizacionSeleccionada);
                        string NotificacionRecuperada = RecueperarNotaAdicional(recuperar.NumeroCotizacionSeleccionada);
                        if (!string.IsNullOrEmpty(NotificacionRecuperada))
                        {
                            frmNotaAdicionalCallCenter NotificacionOtrasPrioridades = new frmNotaAdicionalCallCenter(NotificacionRecuperada);
                            NotificacionOtrasPrioridades.MdiParent = this.MdiParent;
                            NotificacionOtrasPrioridades.Show();
                        }
                    }
                }
            }
            else
            {
                CajaDialogo.Warning("Pasar tarjeta temporalmente deshabilitado.");
            }
        }

        private void cmdFormaEntregarRepuestos_Click(object sender, EventArgs e)
        {
            var frmMenuPorVenta = new FrmRequisicionAutomaticaPorVenta();
            // The dialog gets the detail grid control itself, plus the branch number and the
            // current user, and runs modally.
            frmMenuPorVenta.ConstruirControl(pscConnection, soSucursal.NumSucursal, UserActual, cDetalleFactura1.grdDetalle);
            frmMenuPorVenta.ShowDialog();
        }

        private void lblCreditoAsesor_Click(object sender, EventArgs e)
        {
            // The popup is shown first; then the balances control inside it is built for the
            // current seller code.
            popupDetallesCredito.ShowPopup();

            ctl_contenedor_visualizacion_saldos_ccp1.ConstruirControl(pscConnection, Pro_CodigoVendedor);
        }

        private void MoverPopup(DevExpress.Utils.FlyoutPanel p_popup)
        {
            // When the popup has a current form, both that form and the popup's configured
            // location move to the mouse's screen position, and the popup is anchored to the
            // control.
            var param = p_popup.GetCurrentObjectInfo();
            if (param.Form != null)
            {
                var ubicacion = param.Form.Location;
                param.Form.Location = MousePosition;
                p_popup.Options.Location = MousePosition;
                p_popup.Options.AnchorType = DevExpress.Utils.Win.PopupToolWindowAnchor.Control;
            }
        }

        private void tmCountCarrito_Tick(object sender, EventArgs e)
        {
            // The query returns a single value: the number of items in the cart for the given
            // token.
            const string query = "SELECT * FROM api_catalogo.ft_proc_get_count_carrito(:p_token);";

            // With no token there is no query, and the label simply shows zero.
            if (String.IsNullOrEmpty(Pro_userToken))
            {
                lblExtraerCarrito.Text = "Extraer (0)";
            }
            else
            {
                // The shared form connection is opened on demand and left open after the tick.
                if (pscConnection.State != ConnectionState.Open)
                    pscConnection.Open();

                PgSqlCommand cmdBuscar = null;
                cmdBuscar = new PgSqlCommand(query, pscConnection);
                cmdBuscar.Parameters.Add("p_token", PgSqlType.VarChar).Value = Pro_userToken;

                // Any failure is swallowed, including a null scalar result, since calling
                // `ToString` on null throws. In that case the label keeps its previous text until
                // a later tick succeeds.
                try
                {
                    lblExtraerCarrito.Text = String.Format("Extraer ({0})", cmdBuscar.ExecuteScalar().ToString());
                }
                catch (Exception)
                {
                }
            }
        }

        private void cEncabezadoFactura2_OnCargarClienteTiendaDefault(object sender, EventArgs e)
        {
            //debido a que en el control Encabezados de factura asignar la cuenta de credito 
            //ya valida si se tiene que cargar la del cliente por defauld, solamente se ingresa
            //la validacion en este evento si esta en true el campo soSucursal.habilitar_descuentos_sin_tarjeta_lealtad
            if (soSucursal.habilitar_descuentos_sin_tarjeta_lealtad)
            {
                // The branch-linked client is installed only when no exclusive client is set (null
                // or DBNull). In that case the credit account, credit client and client are reset
                // first. An exclusive client that is already chosen is left untouched.
                if (cEncabezadoFactura2.txtClienteExclusivo.Value == System.DBNull.Value || 
                    cEncabezadoFactura2.txtClienteExclusivo.Value == null)
                {
                    cEncabezadoFactura2.ClienteCredito = new ClienteCredito(pscConnection);
                    cEncabezadoFactura2.Cliente = new Cliente(pscConnection);
                    cEncabezadoFactura2.txtCuentaCredito.Value = System.DBNull.Value;
                    cEncabezadoFactura2.txtClienteExclusivo.Value = soSucursal.cliente_lealtad_id_vinculado_a_la_sucursal;
                    cDetalleFactura1.ClienteExclusivo = soSucursal.cliente_lealtad_id_vinculado_a_la_sucursal;
                    // Detail prices are recalculated right after `ClienteExclusivo` changes, so
                    // the lines are priced for the branch client.
                    cDetalleFactura1.ClienteExclusivoRecalcularPrecios();
                    ClienteLealtad MiCliente = new ClienteLealtad(pscConnection);
                    if (MiCliente.RecuperarRegistro(cDetalleFactura1.ClienteExclusivo))
                    {
                        // The cédula is used first and the BB PIN second, each trimmed, and the
                        // identification type is set to match. If the record lacks both, or cannot
                        // be loaded, the RTN and identification type keep their current values.
                        if (MiCliente.Cedula != null && MiCliente.Cedula != "")
                        {
                            cOpcionesFactura1.rtnCliente.Text = MiCliente.Cedula.Trim();
                            cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(TipoIdentificacionCliente.Cedula);
                        }
                        else if(MiCliente.BBPIN != null && MiCliente.BBPIN != "")
                        {
                            cOpcionesFactura1.rtnCliente.Text = MiCliente.BBPIN.Trim();
                            cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(TipoIdentificacionCliente.PIN_BB);
                        }
                    }
                }

                // This part runs whether or not the exclusive client was replaced above. It shows
                // the branch client's summary as an MDI child, stores the branch client ID as the
                // found loyalty ID, and moves focus to the payment method.
                ClienteLealtad cliente = new ClienteLealtad(pscConnection);
                cliente.RecuperarRegistro(soSucursal.cliente_lealtad_id_vinculado_a_la_sucursal);
                frmResumenDatosClienteLealtad frmResumen = new frmResumenDatosClienteLealtad(pscConnection, cliente, soSucursal.NumSucursal);
                frmResumen.MdiParent = MdiParent;
                frmResumen.Show();
                ClienteLealtadIDEncontradoEnTarjeta = soSucursal.cliente_lealtad_id_vinculado_a_la_sucursal;

                cEncabezadoFactura2.cmbFormaPago.Focus();
            }
        }
    }
}
