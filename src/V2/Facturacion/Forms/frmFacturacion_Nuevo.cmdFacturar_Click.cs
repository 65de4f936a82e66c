/*
 * Handles the invoice button on the billing form. It turns the current header, options and detail
 * grid into a saved invoice with commissions, or stops at the first failed check with a message.
 * The checks run in order: subtotal, short-term credit (payment forms 5 and 6), billing type and
 * credit account, permission, quick-billing data, then the grid rows. After the user confirms, the
 * invoice is built and saved on a second connection inside one transaction, together with the
 * seller and mechanic commissions, promotion headers and the quote. Only after the commit do the
 * loyalty, requisition and home-service dialogs run and the form reset. The flags pasar and
 * Pro_Es_Factura_CCP, plus the Pro_ credit fields set by helper calls, carry state between these
 * steps.
 */
#region Using

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using Galnelin.Bodega.System_Tool.Formas;
using Galnelin.Bodega.V2.Facturacion.Clases;
using Galnelin.Bodega.V2.Facturacion.Formas;
using Galnelin.BusinessObject.Clases;
using Galnelin.Core;
using Galnelin.Core.AdministracionRuteros;
using Galnelin.Core.Clases;
using Galnelin.Core.Clases.ImpresoraTermica;
using Galnelin.Core.Clases.Importadores.VehiOem;
using Galnelin.Core.Convenios;
using Galnelin.Core.Convenios.Clases;
using Galnelin.Core.CouchDB_LealtadSistemNet;
using Galnelin.Core.EventosPromocionales;
using Galnelin.Core.ExpresSuplidos;
using Galnelin.Core.EXTERNOS.FACTURACION;
using Galnelin.Core.EXTERNOS.FACTURACION.MODELO;
using Galnelin.Core.Facturacion.Formas;
using Galnelin.Core.Facturacion_Eventos_Fidelizacion;
using Galnelin.Core.FormaPersonalizarPagos;
using Galnelin.Core.GestorPromocional.Modification;
using Galnelin.Core.GuiaRemision.Formas;
using Galnelin.Core.HOST_Externos;
using Galnelin.Core.Models.Kardex;
using Galnelin.Core.Models.Kardex.Executor;
using Galnelin.Core.Models.Kardex.Facturacion;
using Galnelin.Core.Models.Kardex.Formatter;
using Galnelin.Core.Models.Lealtad;
using Galnelin.Core.MODIFICAR_PRECIOS;
using Galnelin.Core.NotaDebito.Clases;
using Galnelin.Core.NotaDebito.Formas;
using Galnelin.Core.null_Galnelin_Imprimir_Comprobantes;
using Galnelin.Core.Requisicion;
using Galnelin.Core.Requisicion.RequisicionesAutomaticas;
using Galnelin.Core.System_Tool.Clases.Backups;
using Galnelin.Core.System_Tool.Clases.SqlQuerys;
using Galnelin.Core.System_Tool.Formas;
using Galnelin.Core.Taller;
using Galnelin.Core.Transacciones_de_Bodega;
using Galnelin.Core.Users_Login;
using Core.Galnelin_Impresion;
using Core.Clases;
using Core.Clases.CajaCobro;
using Core.Clases.CajaDialogo;
using Core.Clases.Importadores.Clases;
using Core.Clases.Kardex.Converter;
using Core.Clases.Kardex.Tools;
using Core.Credito_Corto_Plazo;
using Core.Credito_Corto_Plazo.Abonos;
using Core.Cxc;
using Core.Forms;
using Core.OrdenesTrabajoDiesel;
using Core.Promociones;
using Core.Promociones.PromocionTruequeLlantas;
using Core.ProveedoresExtranjeros.Factura;
using Core.Reportes;
using Core.UserControls;
using Core.UserControls.Cliente;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Newtonsoft.Json;
using TipoFacturacion = Galnelin.Core.Tools.TipoFacturacion;
using TiposPago = Galnelin.Core.Tools.TiposPago;

#endregion

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmFacturacion_Nuevo: Form
    {
        /// <summary>
        /// Every early return leaves the form as it was, so the user can correct the data and press
        /// the button again. The flag pasar is set back to true at the end of the try block, so a
        /// cancelled quick-billing dialog only blocks the current click.
        /// </summary>
        private void cmdFacturar_Click(object sender, EventArgs e)
        {
            // The payment form is read once at entry and kept in iFormaPago. The failure branches
            // below write it back into the combo, and the end of the method restores it after a
            // short-term credit invoice.
            int iFormaPago = (int)cEncabezadoFactura2.cmbFormaPago.Value;
            // The form's main connection must be open before the short-term credit helpers and the
            // authorization dialog run, because the dialog receives it directly.
            if (pscConnection.State != ConnectionState.Open)
                pscConnection.Open();
            // Cleared on every click so that a short-term credit approval from an earlier attempt
            // never carries over. It is set to true only once every short-term credit check for
            // this click has passed.
            Pro_Es_Factura_CCP = false;
            // The threshold is 0.01, not zero. A subtotal of exactly 0.01 is rejected, and 0.02
            // passes on to the next check.
            if (cDetalleFactura1.SubTotal <= Convert.ToDecimal(0.01))
            {
                MessageBox.Show("El subtotal debe ser mayor a Cero", "GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The grand total, not the subtotal, is compared with the guarantor's available credit
            // and is handed to the authorization dialog.
            var total = cDetalleFactura1.Total;
            // Payment forms 5 and 6 lead into the short-term credit checks. Any other value skips
            // this whole block and goes straight to the billing-type checks.
            if (iFormaPago == 5 || iFormaPago == 6)
            {
                // The checks are nested in a fixed order: the branch allows short-term credit,
                // then the current seller is a guarantor, then an expert-customer card has been
                // read. Each level that fails shows its own message and stops.
                if (Pro_SucursalFacturaCCP)
                {
                    if (Pro_Vendedor_EsAval)
                    {
                        // Pro_ClienteExperto holds a nonzero value only once an expert-customer
                        // card has been read. Zero sends the user to the else branch, which first
                        // rules out a swiped exclusive-customer card.
                        if (Pro_ClienteExperto != 0)
                        {
                            // Example: a total of 1,500.00 against 1,000.00 available is rejected
                            // here. The payment type is set back to 1 and the entry payment form
                            // is written back into the combo.
                            if (total > Pro_Monto_Disponible_Vendedor)
                            {
                                CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "No se puede facturar por Credito Corto Plazo. El aval no tiene el suficiente crédito para realizar la transacción, intente con otra forma de pago. ", CajaDialogo.BotonesDialogo.Aceptar);
                                cEncabezadoFactura2.cmbTipoPago.Value = 1;
                                cEncabezadoFactura2.cmbFormaPago.Value = iFormaPago;
                                return;
                            }
                            // The short-term credit flag is set before the remaining checks. The
                            // return paths below leave it true, but the next click clears it again
                            // at entry.
                            Pro_Es_Factura_CCP = true;
                            // The account-creation check runs before the overdue-balance check,
                            // because the next calls read Pro_CuentaCredito_CCP, trimmed.
                            ValidacionCreacionCuentaCreditoExperto(iFormaPago);
                            cOpcionesFactura1.txtCodigoVendedor.Text = Pro_CodigoVendedor;
                            // This helper fills Pro_TieneSaldoVencido and Pro_Monto_Vencido, which
                            // are read immediately afterwards. The overdue amount is formatted as
                            // currency for the current culture.
                            ValidarClienteTieneSaldosVencidos(Pro_CuentaCredito_CCP.Trim());
                            if (Pro_TieneSaldoVencido)
                            {
                                CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "No se puede facturar por Crédito Corto Plazo. El cliente tiene saldo de " + (Pro_Monto_Vencido.ToString("C")) + " intente con otra forma de pago. ", CajaDialogo.BotonesDialogo.Aceptar);
                                cEncabezadoFactura2.cmbTipoPago.Value = 1;
                                cEncabezadoFactura2.cmbFormaPago.Value = iFormaPago;
                                return;
                            }
                            // A supervisor must approve at authorization level 31 for this branch,
                            // the short-term credit account and the total. Any result other than
                            // OK cancels the invoice and resets the payment type.
                            frmValidarNivelAutorizacion frmValidarNivelAutorizacion = new frmValidarNivelAutorizacion(this.pscConnection, 31, soSucursal.NumSucursal, Pro_CuentaCredito_CCP.Trim(), total, UserActual);
                            frmValidarNivelAutorizacion.ShowDialog();
                            if (frmValidarNivelAutorizacion.DialogResult != DialogResult.OK)
                            {
                                cEncabezadoFactura2.cmbTipoPago.Value = 1;
                                cEncabezadoFactura2.cmbFormaPago.Value = iFormaPago;
                                return;
                            }
                            // The approving commercial manager and the guarantor seller chosen in
                            // the dialog are stored here. They are written onto the invoice only
                            // when it is flagged as a short-term credit invoice.
                            Pro_JefeComercial_Autorizo = frmValidarNivelAutorizacion.Pro_CodigoJefeComercialSeleccionado;
                            Pro_VendedorAval = frmValidarNivelAutorizacion.Pro_CodigoVendedorSeleccionado;
                            // The flag is cleared before the check so that it ends up true only if
                            // ValidarVendedorEsAval sets it for the guarantor who entered the
                            // credentials. A value left over from an earlier call cannot pass.
                            Pro_VendedorAvalAplicaCCP = false;
                            ValidarVendedorEsAval(Pro_VendedorAval, true);
                            if (!Pro_VendedorAvalAplicaCCP)
                            {
                                CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "El aval que ingresó claves no está habilitado para facturar con Credito a Corto Plazo.", CajaDialogo.BotonesDialogo.Aceptar);
                                return;
                            }
                        }
                        else
                        {
                            // The text "0" counts as an empty exclusive-customer field. Clearing
                            // it keeps the next check from treating a zero placeholder as a swiped
                            // card.
                            if (cEncabezadoFactura2.txtClienteExclusivo.Text == "0")
                            {
                                cEncabezadoFactura2.txtClienteExclusivo.Text = "";
                            }
                            // Any remaining text means an exclusive-customer card was read. That
                            // blocks short-term credit, because only an expert-customer card
                            // qualifies.
                            if (!string.IsNullOrEmpty(cEncabezadoFactura2.txtClienteExclusivo.Text) || cEncabezadoFactura2.txtClienteExclusivo.Text.Length == 1)
                            {
                                CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "No se puede facturar porque se deslizó la  tarjeta de un cliente exclusivo", CajaDialogo.BotonesDialogo.Aceptar);
                                cEncabezadoFactura2.cmbTipoPago.Value = 1;
                                cEncabezadoFactura2.cmbFormaPago.Value = iFormaPago;
                                return;
                            }

                            // The field is empty here and no expert card has been read, so the
                            // user is asked to swipe one and the invoice stops.
                            CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "Es necesario que deslice la tarjeta de un cliente experto para poder facturar con Credito a Corto Plazo. ", CajaDialogo.BotonesDialogo.Aceptar);
                            cEncabezadoFactura2.cmbTipoPago.Value = 1;
                            cEncabezadoFactura2.cmbFormaPago.Value = iFormaPago;
                            return;
                        }
                    }
                    else
                    {
                        // The logged-in seller is not registered as a guarantor, so short-term
                        // credit is refused before any customer data is looked at.
                        CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "Usted no está habilitado como aval para otorgar creditos a corto plazo. Por favor comuníquelo a su jefe inmediato. ", CajaDialogo.BotonesDialogo.Aceptar);
                        cEncabezadoFactura2.cmbTipoPago.Value = 1;
                        cEncabezadoFactura2.cmbFormaPago.Value = iFormaPago;
                        return;
                    }
                }
                else if (iFormaPago == 5 || iFormaPago == 6)
                {
                    // The branch does not allow short-term credit, so the invoice stops here. The
                    // payment combos are left as the user set them.
                    CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "Esta sucursal no tiene habilitada la facturación por Credito a Corto Plazo. Por favor cambie la forma de pago.", CajaDialogo.BotonesDialogo.Aceptar);
                    return;
                }
            }
            // A billing type of 0 means none was assigned, and invoicing is refused. Any other
            // value goes on to the credit-account checks.
            if (this.cEncabezadoFactura2.TipoFacturacion != 0)
            {
                // These checks apply only to a regular credit invoice: not flagged as short-term
                // credit, with a non-empty credit account on the customer.
                if ((iFormaPago != 5 || iFormaPago != 6) && !this.cEncabezadoFactura2.Es_CCP && this.cEncabezadoFactura2.ClienteCredito != null && this.cEncabezadoFactura2.ClienteCredito.CuentaCredito != null && this.cEncabezadoFactura2.ClienteCredito.CuentaCredito != "")
                {
                    // The order matters. An uncollectable account is refused first, then a missing
                    // purchase order, then credit days that are zero or negative.
                    if (this.cEncabezadoFactura2.ClienteCredito.Es_Incobrable)
                    {
                        MessageBox.Show("Esta es una cuenta incobrable y como tiene saldos vencidos no se le puede facturar.\nPara mayor informacion consulte al Departamento de Creditos!!!", "GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    else if (this.cEncabezadoFactura2.OrdenCompra == "" || this.cEncabezadoFactura2.OrdenCompra == null || this.cEncabezadoFactura2.OrdenCompra == DBNull.Value.ToString())
                    {
                        MessageBox.Show("Esta compra es al credito, Favor ingrese el Numero de Orden de Compra!", "GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.cEncabezadoFactura2.txtOrdenCompra.Focus();
                        return;
                    }
                    else if (Convert.ToInt32(this.cOpcionesFactura1.txtDias.Value) <= 0)
                    {
                        // The credit days come from the options control. A value of 0 or less
                        // means the account has no credit term configured, so the invoice stops
                        // with an error.
                        CajaDialogo.Error("Esta cuenta no tiene configurado los dias credito...Consulte departamento de credito.");
                        return;
                    }
                }
            }
            else
            {
                AlertasSistema.Error("No se ha asignado el tipo de facturacion!");
                return;
            }
            // Any customer with a credit account must also pass ValidarCuentaCredito. A false
            // result stops silently here, so any message comes from that method.
            if (this.cEncabezadoFactura2.ClienteCredito != null && this.cEncabezadoFactura2.ClienteCredito.CuentaCredito != null && this.cEncabezadoFactura2.ClienteCredito.CuentaCredito != "" && !this.ValidarCuentaCredito(this.cEncabezadoFactura2.ClienteCredito))
                return;
            try
            {
                // Reception and internal billing without a credit account need authorization level
                // 15. The user's own level is checked first, and only when it is missing is a
                // password dialog offered.
                if (this.tFacturacion == TipoFacturacion.Recepcion || this.tFacturacion == TipoFacturacion.Interna)
                {
                    if (this.cEncabezadoFactura2.ClienteCredito.CuentaCredito == null || this.cEncabezadoFactura2.ClienteCredito.CuentaCredito == "")
                    {
                        try
                        {
                            // Throwing here only turns the missing permission into the catch
                            // below. That catch handles nothing but GalnelinException, so other
                            // exceptions reach the outer handler.
                            if (!this.UserActual.TieneAutorizacionEnEsteNivel(this.UserActual.CodigoEmpleado.Trim(), 15, this.soSucursal.NumSucursal))
                                throw new GalnelinException("No posee permisos para efectuar esta acción");
                        }
                        catch (GalnelinException)
                        {
                            // Answering No, or closing the password dialog without OK, ends the
                            // click. Approval in the password dialog lets invoicing continue.
                            if (AlertasSistema.Question("Usted no tiene permisos para efectuar esta acción, ¿Desea ingresar clave?") != DialogResult.Yes || new frmValidarNivelAutorizacionConClave(this.pscConnection, 15, this.soSucursal.NumSucursal).ShowDialog() != DialogResult.OK)
                                return;
                        }
                    }
                }
                // The main connection is opened again because the authorization dialogs above may
                // have run on it.
                if (this.pscConnection.State != ConnectionState.Open)
                    this.pscConnection.Open();
                // In quick-billing mode, a dialog supplies the customer name and the seller code.
                if (this.CodB)
                {
                    frmOpcionesFacturacionRapida opcionesFacturacionRapida = new frmOpcionesFacturacionRapida();
                    opcionesFacturacionRapida.ShowDialog();
                    if (opcionesFacturacionRapida.DialogResult == DialogResult.OK)
                    {
                        // The validating and Enter-key handlers of the name box are called
                        // directly with a fresh CancelEventArgs and a Return KeyEventArgs. This
                        // runs the same customer lookup as typing the name and pressing Enter.
                        this.cEncabezadoFactura2.NombreCliente = opcionesFacturacionRapida.txtcli.Text;
                        CancelEventArgs e1 = new CancelEventArgs(false);
                        this.cEncabezadoFactura2.txtNombreCliente_Validating(sender, e1);
                        KeyEventArgs e2 = new KeyEventArgs(Keys.Return);
                        this.cEncabezadoFactura2.txtNombreCliente_KeyDown(sender, e2);
                        // The seller code is set in the same way, and its Validated handler is
                        // called so that the control loads that seller.
                        this.cOpcionesFactura1.txtCodigoVendedor.Text = opcionesFacturacionRapida.txtven.Text;
                        this.cOpcionesFactura1.txtCodigoVendedor_Validated(sender, e);
                    }
                    else
                        this.pasar = false;
                }
                // VerificarGrid returns true for a rejected row, and the loop stops at the first
                // one. The message shown on rejection asks for repeated product codes and zero
                // quantities to be checked.
                bool bFilaRechazada = false;
                // IsOk runs only while pasar is true, so a cancelled quick-billing dialog skips
                // both the grid validation and the invoice.
                if (this.pasar && this.IsOk())
                {
                    foreach (UltraGridRow row in this.cDetalleFactura1.grdDetalle.Rows)
                    {
                        bFilaRechazada = this.cDetalleFactura1.VerificarGrid(Convert.ToString(row.Cells["codigoproducto"].Value), Convert.ToInt32(row.Cells["cantidad"].Value));
                        if (bFilaRechazada)
                            break;
                        bFilaRechazada = false;
                    }
                    if (!bFilaRechazada)
                    {
                        // Nothing has been written to the database before this confirmation.
                        // Answering No skips straight to restoring the short-term credit payment
                        // settings.
                        if (AlertasSistema.Question("¿Esta seguro que desea facturar los productos actuales?") == DialogResult.Yes)
                        {
                            // The invoice gets its own connection, built from the main connection
                            // string with the password copied across. The transaction opened later
                            // on it covers only the objects attached to this connection.
                            PgSqlConnection pscConexionFactura = new PgSqlConnection(this.pscConnection.ConnectionString);
                            pscConexionFactura.Password = this.pscConnection.Password;
                            pscConexionFactura.Open();
                            // fFacturaFiscal serves only as a source of the customer's fiscal fields and
                            // for the DEI requirement check. It is never saved.
                            Galnelin.Core.Factura fFacturaFiscal = new Galnelin.Core.Factura(ref pscConexionFactura);
                            // Setting the credit account here lets the fiscal fields copied just
                            // below come from this customer's account.
                            fFacturaFiscal.CuentaCredito = this.cEncabezadoFactura2.ClienteCredito;
                            Galnelin.Core.Factura fFactura = null;
                            try
                            {
                                // BuildFactura reads the form controls. A NullReferenceException
                                // from it is treated as a missing required field: it is reported,
                                // the invoice connection is disposed and the click ends.
                                fFactura = this.BuildFactura(ref pscConexionFactura);
                                fFactura.NombreCliente = fFacturaFiscal.NombreCliente;
                                fFactura.RTN_Cliente = fFacturaFiscal.RTN_Cliente;
                                fFactura.CambiosFiscales_NombreyApellidoCliente = fFacturaFiscal.CambiosFiscales_NombreyApellidoCliente;
                                fFactura.CambiosFiscales_NumeroIdentificacionCliente = fFacturaFiscal.CambiosFiscales_NumeroIdentificacionCliente;
                                fFactura.CambiosFiscales_TipoDocumentoCliente = fFacturaFiscal.CambiosFiscales_TipoDocumentoCliente;
                                fFactura.DestinoFiscal = fFacturaFiscal.DestinoFiscal;
                            }
                            catch (NullReferenceException ex)
                            {
                                AlertasSistema.Error("No se puede facturar en este momento ya que faltan algunos campos indispensables, favor revise la factura y vuelva a intentar.\n" + ex.Message);
                                pscConexionFactura.Dispose();
                                return;
                            }
                            // The built invoice must have a positive total. Otherwise a fatal
                            // alert is shown and nothing is saved.
                            if (fFactura.Total > Decimal.Zero)
                            {
                                // For a normal credit payment, the date given to the commission
                                // records is moved 1000 years ahead and bCredito is set. For any
                                // other payment type the branch billing date is used unchanged.
                                bool bCredito = false;
                                DateTime fc = Galnelin.Core.Tools.FacturacionDate(ref pscConexionFactura, this.soSucursal.NumSucursal);
                                if ((int)this.cEncabezadoFactura2.TipoPago == (int)Tools.TipoPago.Credito_Normal)
                                {
                                    bCredito = true;
                                    fc = fc.AddYears(1000);
                                }
                                decimal dRecargo;
                                // The card surcharge dCTC is passed to the commission calculations
                                // only when the payment form is credit card. Otherwise the
                                // surcharge is zero.
                                if ((int)this.cEncabezadoFactura2.FormaPago == (int)Tools.FormaPago.TarjetaDeCredito)
                                    dRecargo = this.dCTC;
                                else
                                    dRecargo = Decimal.Zero;
                                // A mechanic commission record is added only when a mechanic code
                                // is entered and that mechanic is found. The amount comes from the
                                // invoice detail, the mechanic's rate, dISC and the surcharge.
                                ComisionMecanico comisionMecanico = new ComisionMecanico(ref pscConexionFactura);
                                bool bComisionMecanico = false;
                                if (this.cOpcionesFactura1.CodigoMecanico.Trim() != "")
                                {
                                    Mecanico mecanico = new Mecanico(ref pscConexionFactura);
                                    if (mecanico.RecuperarRegistro(this.cOpcionesFactura1.CodigoMecanico.Trim()))
                                    {
                                        decimal Comision = fFactura.Detalle.CalcularComisionMecanico(mecanico.Comision, this.dISC, dRecargo);
                                        comisionMecanico.AgregarRegistro("", this.cOpcionesFactura1.CodigoMecanico.Trim(), fc, Comision, bCredito, fFactura.Sucursal);
                                        // The mechanic commission is flagged only for non-credit
                                        // invoices. For example, with a normal credit payment
                                        // bCredito is true, so the flag stays false.
                                        bComisionMecanico = !bCredito;
                                    }
                                }
                                // The seller commission is computed from the invoice detail for
                                // this branch, billing type and invoice type, with the same dISC
                                // and surcharge as the mechanic commission.
                                ComisionVendedor comisionVendedor = new ComisionVendedor(ref pscConexionFactura);
                                decimal dComisionVendedor = fFactura.Detalle.CalcularComisionVendedor(this.soSucursal.NumSucursal, this.tFacturacion, this.dISC, dRecargo, fFactura.TipoFactura);
                                comisionVendedor.AgregarRegistro("", this.cOpcionesFactura1.CodigoVendedor.Trim(), dComisionVendedor, fc, bCredito);
                                Cotizacion cotizacion = new Cotizacion(ref pscConexionFactura);
                                // A quote is marked as invoiced only when the form holds a quote
                                // number and that quote is found for this branch. An empty number
                                // skips the lookup.
                                if (this.sNumeroCotizacion != "" && cotizacion.RecuperarRegistro(this.sNumeroCotizacion, this.soSucursal.NumSucursal))
                                {
                                    cotizacion.Facturada = true;
                                    cotizacion.ModificarRegistro();
                                }
                                try
                                {
                                    // CodigoComis starts as the untrimmed mechanic code. After the
                                    // invoice is saved, a non-empty code is replaced by its
                                    // trimmed form to choose which commission function runs.
                                    string CodigoComis = "";
                                    CodigoComis = this.cOpcionesFactura1.CodigoMecanico;
                                    fFactura.CodigoEmisorExtraFinanciamiento = this.cDetalleFactura1.CodigoEmisorExtraF;
                                    fFactura.TasaInteresExtraFinanciamientoComision = this.cDetalleFactura1.TasaInteresExtraF;
                                    fFactura.NumMesesExtraF = this.cDetalleFactura1.NumMesesExtraF;
                                    fFactura.CodigoVendedor = this.cOpcionesFactura1.CodigoVendedor.Trim();
                                    // Only final-consumer invoices with billing type N go through
                                    // the counter confirmation. There the fiscal ID, document type
                                    // and name come from the form controls, and the payment form
                                    // can change.
                                    if (fFactura.Tipo_Factura == Galnelin.Core.Factura.Tipo_Factura_.Consumidor_Final && fFactura.Tipo_Facturacion == Galnelin.Core.Factura.Tipo_Facturacion_.N)
                                    {
                                        fFactura.CambiosFiscales_NumeroIdentificacionCliente = this.cOpcionesFactura1.rtnCliente.Text;
                                        // If no identification type is selected, the document type
                                        // is stored as 0.
                                        int SerieR = 0;
                                        if (this.cOpcionesFactura1.cmbIdentificacion.Value != null)
                                            SerieR = (int)this.cOpcionesFactura1.cmbIdentificacion.Value;
                                        fFactura.CambiosFiscales_TipoDocumentoCliente = SerieR;
                                        fFactura.NombreCliente = this.cEncabezadoFactura2.txtNombreCliente.Text;
                                        frmOpcionesPreviasFormaPagoFacturacion pagoFacturacion = new frmOpcionesPreviasFormaPagoFacturacion();
                                        TiposPago tiposPago = TiposPago.NoDefinido;
                                        // Closing the pre-selection dialog without OK passes
                                        // TiposPago.NoDefinido to the confirmation.
                                        if (pagoFacturacion.ShowDialog() == DialogResult.OK)
                                            tiposPago = pagoFacturacion.FormaPagoSeleccionado;
                                        // The confirmation dialog receives the invoice, the
                                        // current quote detail rows, the branch, the
                                        // extra-financing header values and the detail control. It
                                        // returns the final payment form and the detail rows to
                                        // use.
                                        frmConfirmacionFacturaMostrador confirmacionFacturaMostrador = new frmConfirmacionFacturaMostrador(ref pscConexionFactura, tiposPago, fFactura, this.dsCotizacion1.cotizacionesdetalle, this.soSucursal.NumSucursal, this.cEncabezadoFactura2.CodigoEmisorExtraF, this.cEncabezadoFactura2.NumMeses, this.cDetalleFactura1);
                                        if (confirmacionFacturaMostrador.ShowDialog() != DialogResult.OK)
                                        {
                                            pscConexionFactura.Dispose();
                                            return;
                                        }
                                        // Each final payment form sets both the invoice's
                                        // Forma_Pago and the header combo, taking the values 1 to
                                        // 4. A value not covered by this switch leaves both
                                        // unchanged.
                                        this.cDetalleFactura1.TipoPago = confirmacionFacturaMostrador.FormaPagoDefinitiva;
                                        switch (confirmacionFacturaMostrador.FormaPagoDefinitiva)
                                        {
                                            case TiposPago.Efectivo:
                                                fFactura.Forma_Pago = Galnelin.Core.Factura.Forma_Pago_.Efectivo;
                                                this.cEncabezadoFactura2.cmbFormaPago.Value = 1;
                                                break;
                                            case TiposPago.Cheque:
                                                fFactura.Forma_Pago = Galnelin.Core.Factura.Forma_Pago_.Cheque;
                                                this.cEncabezadoFactura2.cmbFormaPago.Value = 2;
                                                break;
                                            case TiposPago.TarjetaCredito:
                                                fFactura.Forma_Pago = Galnelin.Core.Factura.Forma_Pago_.Tarjeta;
                                                this.cEncabezadoFactura2.cmbFormaPago.Value = 3;
                                                break;
                                            // For extra financing, the bank and term chosen in the
                                            // dialog go to both the header and the invoice. The
                                            // header values are read again when the invoice is
                                            // rebuilt below.
                                            case TiposPago.TarjetaExtraFinanciamiento:
                                                fFactura.Forma_Pago = Galnelin.Core.Factura.Forma_Pago_.ACREDITO;
                                                this.cEncabezadoFactura2.CodigoEmisorExtraF = fFactura.CodigoEmisorExtraFinanciamiento = confirmacionFacturaMostrador.ExtraFinanciamiento_CodigoBancoSeleccionado;
                                                this.cEncabezadoFactura2.NumMeses = fFactura.NumMesesExtraF = confirmacionFacturaMostrador.ExtraFinanciamiento_PlazoMeses;
                                                this.cEncabezadoFactura2.cmbFormaPago.Value = 4;
                                                break;
                                        }
                                        // The detail rows are replaced entirely. Cash takes the
                                        // dialog's first dataset and every other payment form
                                        // takes its second, so prices can differ by payment form.
                                        this.cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Clear();
                                        if (confirmacionFacturaMostrador.FormaPagoDefinitiva == TiposPago.Efectivo)
                                        {
                                            // The first sixteen values come straight from the
                                            // typed row. The promotion fields go through
                                            // AsignarColumn, which receives the matching column of
                                            // the source row's table.
                                            foreach (dsCotizacion.cotizacionesdetalleRow cotizacionesdetalleRow in confirmacionFacturaMostrador.dsCotizacion1.cotizacionesdetalle.Rows)
                                                this.cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows.Add(cotizacionesdetalleRow.numerotransaccion, cotizacionesdetalleRow.numerocotizacion, cotizacionesdetalleRow.sucursal, cotizacionesdetalleRow.codigoproducto, cotizacionesdetalleRow.cantidad, cotizacionesdetalleRow.descuento, cotizacionesdetalleRow.precioventa, cotizacionesdetalleRow.subtotal, cotizacionesdetalleRow.descripcion, cotizacionesdetalleRow.inventario, cotizacionesdetalleRow.tipo, cotizacionesdetalleRow.tipoprecioacordado, cotizacionesdetalleRow.permitir_cambio_precio, cotizacionesdetalleRow.permitir_cambio_descuento, cotizacionesdetalleRow.unidadventa, cotizacionesdetalleRow.porcentaje_descuento_obligatorio, this.AsignarColumn(cotizacionesdetalleRow.Table.Columns["objeto_promocion"]), this.AsignarColumn(cotizacionesdetalleRow.Table.Columns["celda_padre"]), this.AsignarColumn(cotizacionesdetalleRow.Table.Columns["fila_padre_detalle"]), this.AsignarColumn(cotizacionesdetalleRow.Table.Columns["es_producto_promocional"]), this.AsignarColumn(cotizacionesdetalleRow.Table.Columns["objeto_detalle_promo"]), this.AsignarColumn(cotizacionesdetalleRow.Table.Columns["costo_producto_especial"]));
                                        }
                                        else
                                        {
                                            foreach (dsCotizacion.cotizacionesdetalleRow cotizacionesdetalleRow in confirmacionFacturaMostrador.dsCotizacion2.cotizacionesdetalle.Rows)
                                                this.cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows.Add(cotizacionesdetalleRow.numerotransaccion, cotizacionesdetalleRow.numerocotizacion, cotizacionesdetalleRow.sucursal, cotizacionesdetalleRow.codigoproducto, cotizacionesdetalleRow.cantidad, cotizacionesdetalleRow.descuento, cotizacionesdetalleRow.precioventa, cotizacionesdetalleRow.subtotal, cotizacionesdetalleRow.descripcion, cotizacionesdetalleRow.inventario, cotizacionesdetalleRow.tipo, cotizacionesdetalleRow.tipoprecioacordado, cotizacionesdetalleRow.permitir_cambio_precio, cotizacionesdetalleRow.permitir_cambio_descuento, cotizacionesdetalleRow.unidadventa, cotizacionesdetalleRow.porcentaje_descuento_obligatorio, this.AsignarColumn(cotizacionesdetalleRow.Table.Columns["objeto_promocion"]), this.AsignarColumn(cotizacionesdetalleRow.Table.Columns["celda_padre"]), this.AsignarColumn(cotizacionesdetalleRow.Table.Columns["fila_padre_detalle"]), this.AsignarColumn(cotizacionesdetalleRow.Table.Columns["es_producto_promocional"]), this.AsignarColumn(cotizacionesdetalleRow.Table.Columns["objeto_detalle_promo"]), this.AsignarColumn(cotizacionesdetalleRow.Table.Columns["costo_producto_especial"]));
                                        }
                                        // Totals are recalculated so that the subtotal and
                                        // discount used by the DEI check reflect the replaced
                                        // rows.
                                        this.cDetalleFactura1.CalcularTotal();
                                    }
                                    // For a re-invoice, the DEI check uses the fiscal data of the
                                    // referenced invoice. If that invoice cannot be loaded, the
                                    // condition short-circuits and the check is skipped.
                                    if (this.EsRefacturacion)
                                    {
                                        Galnelin.Core.Factura fFacturaReferencia = new Galnelin.Core.Factura(ref pscConexionFactura);
                                        // The amount checked is the subtotal minus the discount. A
                                        // false result ends the click without saving, after
                                        // disposing the invoice connection.
                                        if (fFacturaReferencia.RecuperarRegistro(this.NumeroFacturaReferenciaRefactura) && !fFacturaFiscal.ValidarRequisitosDEI(this.cDetalleFactura1.SubTotal - this.cDetalleFactura1.Descuento, fFacturaReferencia.CambiosFiscales_NumeroIdentificacionCliente, fFacturaReferencia.CambiosFiscales_TipoDocumentoCliente, fFacturaReferencia.CambiosFiscales_NombreyApellidoCliente))
                                        {
                                            pscConexionFactura.Dispose();
                                            return;
                                        }
                                        fFactura.Es_Refactura = this.EsRefacturacion;
                                        fFactura.Numero_Factura_Referencia = this.NumeroFacturaReferenciaRefactura;
                                    }
                                    else if (!fFacturaFiscal.ValidarRequisitosDEI(this.cDetalleFactura1.SubTotal - this.cDetalleFactura1.Descuento, this.cOpcionesFactura1.rtnCliente.Text.Trim(), this.cOpcionesFactura1.cmbIdentificacion.Value, this.cEncabezadoFactura2.txtNombreCliente.Text.Trim()))
                                    {
                                        // A false result from the DEI check ends the click before
                                        // anything is saved.
                                        pscConexionFactura.Dispose();
                                        return;
                                    }
                                    try
                                    {
                                        // The invoice is built again from the controls, which may
                                        // have been updated by the counter confirmation. The
                                        // fiscal, seller, televentas and extra-financing fields
                                        // are then copied onto this new object.
                                        fFactura = this.BuildFactura(ref pscConexionFactura);
                                        fFactura.CodigoVendedor = this.cOpcionesFactura1.CodigoVendedor.Trim();
                                        fFactura.NombreCliente = fFacturaFiscal.NombreCliente;
                                        fFactura.RTN_Cliente = fFacturaFiscal.RTN_Cliente;
                                        fFactura.CambiosFiscales_NombreyApellidoCliente = fFacturaFiscal.CambiosFiscales_NombreyApellidoCliente;
                                        fFactura.CambiosFiscales_NumeroIdentificacionCliente = fFacturaFiscal.CambiosFiscales_NumeroIdentificacionCliente;
                                        fFactura.CambiosFiscales_TipoDocumentoCliente = fFacturaFiscal.CambiosFiscales_TipoDocumentoCliente;
                                        fFactura.DestinoFiscal = fFacturaFiscal.DestinoFiscal;
                                        fFactura.TicketTeleventasAsociado = this.ticket_televentas;
                                        // The months and issuer come from the header. For extra
                                        // financing, the header was updated from the confirmation
                                        // dialog above.
                                        fFactura.NumMesesExtraF = this.cEncabezadoFactura2.NumMeses;
                                        fFactura.CodigoEmisorExtraFinanciamiento = this.cEncabezadoFactura2.CodigoEmisorExtraF;
                                        // The short-term credit fields are written only when the
                                        // branch allows it and this click passed every short-term
                                        // credit check. Otherwise the invoice keeps its defaults.
                                        if (this.Pro_SucursalFacturaCCP && this.Pro_Es_Factura_CCP)
                                        {
                                            fFactura.Es_CCP = this.Pro_Es_Factura_CCP;
                                            fFactura.CodigoVendedor_Aval = this.Pro_VendedorAval;
                                            fFactura.CCP_CodigoJefeComercial = this.Pro_JefeComercial_Autorizo;
                                        }
                                        if (this.EsRefacturacion)
                                        {
                                            fFactura.Es_Refactura = this.EsRefacturacion;
                                            fFactura.Numero_Factura_Referencia = this.NumeroFacturaReferenciaRefactura;
                                        }
                                    }
                                    catch (NullReferenceException ex)
                                    {
                                        AlertasSistema.Error("No se puede facturar en este momento ya que faltan algunos campos indispensables, favor revise la factura y vuelva a intentar.\n" + ex.Message);
                                        pscConexionFactura.Dispose();
                                        return;
                                    }
                                    // The branch code is trimmed before comparison. For branch
                                    // "80" the origin is WEB. For any other branch, credit
                                    // invoices are Mostrador and all others EMAIL.
                                    if (this.soSucursal.NumSucursal.Trim() != "80")
                                    {
                                        if (fFactura.Tipo_Factura == Galnelin.Core.Factura.Tipo_Factura_.Credito)
                                            fFactura.Origen_Facturacion = Galnelin.Core.Factura.ORIGEN_FACTURACION.Mostrador;
                                        else
                                            fFactura.Origen_Facturacion = Galnelin.Core.Factura.ORIGEN_FACTURACION.EMAIL;
                                    }
                                    else
                                        fFactura.Origen_Facturacion = Galnelin.Core.Factura.ORIGEN_FACTURACION.WEB;
                                    // The credit flag, date, surcharge, commissions and quote are
                                    // prepared again from scratch, this time from the rebuilt
                                    // invoice, so the amounts match the final detail and payment
                                    // form.
                                    bCredito = false;
                                    fc = Galnelin.Core.Tools.FacturacionDate(ref pscConexionFactura, this.soSucursal.NumSucursal);
                                    if ((int)this.cEncabezadoFactura2.TipoPago == (int)Tools.TipoPago.Credito_Normal)
                                    {
                                        bCredito = true;
                                        fc = fc.AddYears(1000);
                                    }
                                    dRecargo = (int)this.cEncabezadoFactura2.FormaPago == (int)Tools.FormaPago.TarjetaDeCredito ? this.dCTC : Decimal.Zero;
                                    comisionMecanico = new ComisionMecanico(ref pscConexionFactura);
                                    bComisionMecanico = false;
                                    if (this.cOpcionesFactura1.CodigoMecanico.Trim() != "")
                                    {
                                        Mecanico mecanico = new Mecanico(ref pscConexionFactura);
                                        if (mecanico.RecuperarRegistro(this.cOpcionesFactura1.CodigoMecanico.Trim()))
                                        {
                                            decimal Comision = fFactura.Detalle.CalcularComisionMecanico(mecanico.Comision, this.dISC, dRecargo);
                                            comisionMecanico.AgregarRegistro("", this.cOpcionesFactura1.CodigoMecanico.Trim(), fc, Comision, bCredito, fFactura.Sucursal);
                                            bComisionMecanico = !bCredito;
                                        }
                                    }
                                    comisionVendedor = new ComisionVendedor(ref pscConexionFactura);
                                    dComisionVendedor = fFactura.Detalle.CalcularComisionVendedor(this.soSucursal.NumSucursal, this.tFacturacion, this.dISC, dRecargo, fFactura.TipoFactura);
                                    comisionVendedor.AgregarRegistro("", this.cOpcionesFactura1.CodigoVendedor.Trim(), dComisionVendedor, fc, bCredito);
                                    cotizacion = new Cotizacion(ref pscConexionFactura);
                                    if (this.sNumeroCotizacion != "" && cotizacion.RecuperarRegistro(this.sNumeroCotizacion, this.soSucursal.NumSucursal))
                                    {
                                        cotizacion.Facturada = true;
                                        cotizacion.ModificarRegistro();
                                    }
                                    // All four objects are switched to the invoice connection so
                                    // that their saves run inside the transaction opened next.
                                    fFactura.Connection = pscConexionFactura;
                                    comisionVendedor.Connection = pscConexionFactura;
                                    comisionMecanico.Connection = pscConexionFactura;
                                    cotizacion.Connection = pscConexionFactura;
                                    var transaction = pscConexionFactura.BeginTransaction();
                                    // commit becomes true only after Commit succeeds. The catch
                                    // below uses it to decide whether a rollback is still needed.
                                    bool commit = false;
                                    try
                                    {
                                        // Each save in the chain runs only if the previous one
                                        // succeeded. Every failure throws a specific message,
                                        // which the catch below rolls back and shows.
                                        if (fFactura.SalvarBaseDatos(this.mcCambio))
                                        {
                                            // The authorization token is closed on the form's main
                                            // connection, not the invoice connection, and the
                                            // token field is cleared.
                                            AuthorizationApi.FinalizarToken(this.Pro_userToken, this.pscConnection);
                                            this.Pro_userToken = null;
                                            comisionVendedor.NumeroFactura = fFactura.NumeroFactura;
                                            // The extra fiscal data held by the detail control is
                                            // reset so that the next invoice starts without it.
                                            this.cDetalleFactura1.CambiosFiscales_TipoDocumentoIdentificacionCliente = 0;
                                            this.cDetalleFactura1.CambiosFiscales_Numero_documento = "";
                                            this.cDetalleFactura1.CambiosFiscales_Nombre_y_Apellido = "";
                                            this.cDetalleFactura1.LlegoATopeParaPedirDatosExtras = false;
                                            // Each applied promotion combo is stamped with the
                                            // trimmed invoice number and saved through the invoice
                                            // connection.
                                            foreach (FacturaPromocionTipo promosAplicada in this.cDetalleFactura1.CombosPromosAplicadosAFactura)
                                            {
                                                promosAplicada.NumeroFactura = fFactura.NumeroFactura.Trim();
                                                promosAplicada.GrabarEncabezadoTablaIntermedia(ref pscConexionFactura);
                                            }
                                            if (comisionVendedor.SalvarBaseDatos())
                                            {
                                                comisionMecanico.NumeroFactura = fFactura.NumeroFactura;
                                                if (cotizacion.SalvarBaseDatos())
                                                {
                                                    // Here error is true when nothing went wrong. A
                                                    // PgSqlException from either commission function
                                                    // sets it to false, which leads to the throw and
                                                    // rollback.
                                                    bool error = true;
                                                    // Example: a mechanic code of only spaces is not
                                                    // null or empty, so it is trimmed to "". The seller
                                                    // commission function then runs instead of the
                                                    // mechanic one.
                                                    if (!string.IsNullOrEmpty(this.cOpcionesFactura1.CodigoMecanico))
                                                        CodigoComis = this.cOpcionesFactura1.CodigoMecanico.Trim();
                                                    if (CodigoComis != "")
                                                    {
                                                        decimal dComision = 0;
                                                        // The mechanic commission is generated only when the
                                                        // options control's generate-commission switch is
                                                        // on. With the switch off, no function is called and
                                                        // the mechanic flag stays false.
                                                        PgSqlCommand command = new PgSqlCommand("SELECT * FROM funciones.generar_comision_mecanico(:numerofactura, :sucursal, :codigomecanico);", pscConexionFactura);
                                                        command.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = fFactura.NumeroFactura;
                                                        command.Parameters.Add("sucursal", PgSqlType.Char).Value = fFactura.Sucursal;
                                                        command.Parameters.Add("codigomecanico", PgSqlType.VarChar).Value = CodigoComis;
                                                        bComisionMecanico = false;
                                                        if ((bool)this.cOpcionesFactura1.opcionGenerarComision.Value)
                                                        {
                                                            try
                                                            {
                                                                dComision = Convert.ToDecimal(command.ExecuteScalar());
                                                            }
                                                            catch (PgSqlException ex)
                                                            {
                                                                error = false;
                                                                Console.WriteLine(ex.Message);
                                                            }
                                                            // The mechanic flag is set again from the generated
                                                            // amount. It is true only for a nonzero result,
                                                            // whatever it was before the save.
                                                            if (dComision != Decimal.Zero)
                                                                bComisionMecanico = true;
                                                            comisionMecanico.Comision = dComision;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        decimal dComision = 0;
                                                        // The single numerofactura parameter fills both
                                                        // placeholders, so the invoice number is passed
                                                        // twice.
                                                        PgSqlCommand command = new PgSqlCommand("SELECT * FROM funciones.generar_comisiones(:numerofactura, :numerofactura, :sucursal);", pscConexionFactura);
                                                        command.Parameters.Add("numerofactura", PgSqlType.Char).Value = fFactura.NumeroFactura;
                                                        command.Parameters.Add("sucursal", PgSqlType.Char).Value = fFactura.Sucursal;
                                                        try
                                                        {
                                                            dComision = Convert.ToDecimal(command.ExecuteScalar());
                                                        }
                                                        catch (PgSqlException ex)
                                                        {
                                                            error = false;
                                                            Console.WriteLine(ex.Message);
                                                        }
                                                        comisionVendedor.Comision = dComision;
                                                    }
                                                    // Loyalty points for the invoice are reviewed with 0
                                                    // as the first argument, inside the transaction,
                                                    // before the final check.
                                                    fFactura.Revisar_Actualiza_Puntos_Lealtad_Factura_Credito_Cuenta_Acumula_Puntos(0, ref pscConexionFactura);
                                                    if (error)
                                                    {
                                                        // The commit happens only after the error flag is
                                                        // still true and ValidadFacturaGrabacion confirms
                                                        // the saved invoice. Either failure throws, and the
                                                        // catch rolls everything back.
                                                        if (fFactura.ValidadFacturaGrabacion(ref pscConexionFactura))
                                                        {
                                                            transaction.Commit();
                                                            commit = true;
                                                        }
                                                        else
                                                            throw new Exception("No se genero correctamente la factura, favor comunicarse con sistemas.");
                                                    }
                                                    else
                                                        throw new Exception("No se pudo salvar el registro de la comisión del mecánico en la base de datos.");
                                                }
                                                else
                                                    throw new Exception("No se pudo salvar la cotizacion.");
                                            }
                                            else
                                                throw new Exception("No se pudo salvar comision del vendedor.");
                                        }
                                        else
                                            throw new Exception("No se pudo salvar el registro de la factura y factura detalle en la base de datos.");
                                        // Follow-up work (commit handling, credit refresh,
                                        // customer update, requisitions, home service) runs only
                                        // after a real commit. A failure here lands in the catch
                                        // below, which skips the rollback because the transaction
                                        // was already committed.
                                        if (commit)
                                        {
                                            // FacturaCommit receives the committed objects and the
                                            // final mechanic-commission flag, on the same invoice
                                            // connection.
                                            this.FacturaCommit(fFactura, comisionVendedor, comisionMecanico, cotizacion, bComisionMecanico, ref pscConexionFactura);
                                            // For branches with short-term credit, the seller's
                                            // available credit is read again after the sale and
                                            // the short-term credit panel is hidden.
                                            if (this.Pro_SucursalFacturaCCP)
                                            {
                                                this.ObtenerMontoCreditoCCPVendedor(this.Pro_CodigoVendedor, false);
                                                if (this.pnlAplicaCCP.Visible)
                                                    this.pnlAplicaCCP.Visible = false;
                                            }
                                            // The applied combos are cleared so that the next
                                            // invoice does not save them again.
                                            this.cDetalleFactura1.CombosPromosAplicadosAFactura.Clear();
                                            // The update prompt defaults to No. If both customer
                                            // IDs are set, the exclusive customer is the one
                                            // updated.
                                            if(fFactura.Cliente_Exclusivo_ID > 0 || fFactura.Cliente_Experto_ID > 0)
                                            {
                                                var r = MessageBox.Show("¿Desea Actualizar los datos del Cliente?", "Confirmación",
                                                           MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                                                if (r== DialogResult.Yes)
                                                {
                                                    if (fFactura.Cliente_Exclusivo_ID > 0)
                                                    {
                                                        frmActualizarDatosClienteLealtadBoletos frmActualizarDatosClienteLealtad = new frmActualizarDatosClienteLealtadBoletos(fFactura.Cliente_Exclusivo_ID, ref pscConexionFactura);
                                                        frmActualizarDatosClienteLealtad.ShowDialog();
                                                    }
                                                    else
                                                    {
                                                        frmActualizarDatosClienteLealtadBoletos frmActualizarDatosClienteLealtad = new frmActualizarDatosClienteLealtadBoletos(fFactura.Cliente_Experto_ID, ref pscConexionFactura);
                                                        frmActualizarDatosClienteLealtad.ShowDialog();
                                                    }
                                                }
                                            }
                                            // Only counter billing can open an automatic
                                            // requisition. It opens when the invoice has products
                                            // without stock, or when branch delivery is checked.
                                            if (this.tFacturacion == TipoFacturacion.Mostrador)
                                            {
                                                if (this.verificarProductosSinInventarios(fFactura.NumeroFactura) || this.chkEntregaSucursal.Checked)
                                                {
                                                    FrmRequisicionAutomaticaPorVenta requisicionAutomaticaPorVenta = new FrmRequisicionAutomaticaPorVenta();
                                                    requisicionAutomaticaPorVenta.ConstruirControl(pscConexionFactura, this.soSucursal.NumSucursal, this.UserActual, this.cDetalleFactura1.grdDetalle, fFactura.NumeroFactura, false);
                                                    requisicionAutomaticaPorVenta.ShowDialog();
                                                }
                                            }
                                            // Home service is offered only for counter invoices
                                            // that carry an expert-customer ID.
                                            if (fFactura.Cliente_Experto_ID > 0 && this.tFacturacion == TipoFacturacion.Mostrador)
                                            {
                                                FrmServicioADomicilioFactura servicioAdomicilioFactura = new FrmServicioADomicilioFactura();
                                                servicioAdomicilioFactura.ConstruirControl(pscConexionFactura, fFactura.Sucursal, this.UserActual.CodigoEmpleado, fFactura.NumeroFactura);
                                                servicioAdomicilioFactura.ShowDialog();
                                            }
                                            // On the commit path, the invoice connection is closed
                                            // here.
                                            pscConexionFactura.Close();
                                            pscConexionFactura.Dispose();
                                            // Reception and internal billing close the form after
                                            // a successful invoice. In every case the form is
                                            // cleared for the next one.
                                            if (this.tFacturacion == TipoFacturacion.Recepcion || this.tFacturacion == TipoFacturacion.Interna)
                                                this.Close();
                                            this.Clear();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any exception before the commit rolls back the
                                        // invoice, commissions, promotion headers and quote
                                        // together, so none of them is left half-saved.
                                        if (!commit)
                                            transaction.Rollback();
                                        // Both save failures and post-commit errors are shown
                                        // here. After a commit, the invoice stays saved even if a
                                        // follow-up dialog fails.
                                        CajaDialogo.Error(ex.Message);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Errors raised before or outside the transaction are passed
                                    // to FacturaRollback with all four objects. Note that fFactura
                                    // may hold either the first or the rebuilt invoice at this
                                    // point.
                                    this.FacturaRollback(fFactura, comisionVendedor, comisionMecanico, cotizacion, "Error en la operación.\n" + ex.Message);
                                }
                            }
                            else
                                AlertasSistema.Fatal("No se puede facturar si el total de la factura es igual a 0, ingrese algun producto para poder crear la factura.");
                            // The invoice connection is disposed after both the positive-total
                            // path and the zero-total alert.
                            pscConexionFactura.Dispose();
                        }
                        // After a short-term credit attempt, the payment type returns to 1 and the
                        // payment form to its entry value. This happens whether the user confirmed
                        // the invoice or not.
                        if (this.Pro_SucursalFacturaCCP && this.Pro_Es_Factura_CCP)
                        {
                            this.cEncabezadoFactura2.TipoPago = 1;
                            this.cEncabezadoFactura2.FormaPago = iFormaPago;
                        }
                    }
                    else
                        AlertasSistema.Error("Verifique los siguientes datos en la factura:\n1. Que no existan codigos troncales repetidos.\n2. Que no existan cantidades en cero.");
                }
                // Reset so that the next click runs in full even if the quick-billing dialog was
                // cancelled this time.
                this.pasar = true;
            }
            catch (Exception ex)
            {
                // Exceptions not handled by the inner catches, including those from the permission
                // and quick-billing steps, end here as an error alert.
                AlertasSistema.Error(ex.Message);
            }
        }

    }
}
