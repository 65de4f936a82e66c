/*
 * Builds and saves the replacement invoice produced by a product exchange or return, and holds the
 * helpers and UI handlers of the frmCambioDevolucion form. BuildFactura assembles an unsaved
 * Factura from the customer, the referenced invoice and the rows of dsCotizacion1, using
 * BuildCotizacionDetalle for the rows. The referenced invoice is found directly or through an
 * earlier exchange's NumeroFacturaOrigen. RegistrarNuevaFactura then prepares the commission
 * records, sets the billing origin, saves the invoice and its promotions, and runs the database
 * commission functions, throwing at the first step that fails. GuardarMovimientoClientesND writes
 * a credit-note movement and its concept row under one transaction number. All database work goes
 * through the shared pscConnection field, and the event handlers reset or sync grids, totals and
 * focus.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Clases;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Galnelin.Core;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinGrid;
using Newtonsoft.Json;
namespace Galnelin.Bodega
{
    public partial class frmCambioDevolucion : Form
    {
        /// <summary>
        /// Asks sp_verifica_retencion_impuesto_por_devolucion whether tax is retained for a return
        /// of a document issued on the given date at this branch. Convert.ToBoolean turns a null
        /// scalar into false and throws on a DBNull result.
        /// </summary>
        private bool verificarRetencionDelImpuesto(DateTime p_fechaEmisionDocumento)
        {
            PgSqlCommand pscArticulosTotales = new PgSqlCommand("select * from public.sp_verifica_retencion_impuesto_por_devolucion(:p_fecha_documento,:p_sucursal);", this.pscConnection);
            pscArticulosTotales.Parameters.Add("p_fecha_documento", PgSqlType.TimeStamp).Value = p_fechaEmisionDocumento;
            pscArticulosTotales.Parameters.Add("p_sucursal", PgSqlType.VarChar).Value = this.sSucursal.NumSucursal;
            if (Convert.ToBoolean(pscArticulosTotales.ExecuteScalar()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Saves fFactura_Nuevo and its related records in a fixed order: invoice, promotion
        /// headers, seller commission, quotation, then the database commission function. Each
        /// failed step throws an Exception whose Spanish message names that record. Saves that
        /// already succeeded are not undone by this method. On success it clears the applied
        /// promotions and returns.
        /// </summary>
        private void RegistrarNuevaFactura(Factura fFactura_Nuevo)
        {
            // Loads the settings record; the two commission rates are read from it just below.
            Utilitarios utils = new Utilitarios(ref this.pscConnection);
            utils.RecuperarRegistro();
            decimal dImpuestoSobreComisiones = utils.ImpuestoSobreComisiones;
            decimal dTCCComision = utils.ComisionTarjetasCredito;
            bool bCreditoArticulos = false;
            // The commission date is the branch billing date from Tools.FacturacionDate.
            DateTime dtmFecha = Tools.FacturacionDate(ref this.pscConnection, this.sSucursal.NumSucursal);
            // Credit invoices flag the commissions as credit and move their date forward by 1000
            // years, so a billing date in year N becomes year N+1000.
            if (this.tFactura == Tools.TiposFactura.Credito)
            {
                bCreditoArticulos = true;
                dtmFecha = dtmFecha.AddYears(1000);
            }
            // The card commission rate is passed to the calculations only for credit-card
            // payments. Every other payment type uses 0.
            decimal dTCC;
            if (this.tPago == Tools.TiposPago.TarjetaCredito)
            {
                dTCC = dTCCComision;
            }
            else
            {
                dTCC = 0;
            }
            // cm is created even without a mechanic. It gets a pending record only when the
            // trimmed mechanic code is non-blank and RecuperarRegistro finds it. Its invoice
            // number is filled in after the invoice is saved.
            ComisionMecanico cm = new ComisionMecanico(ref this.pscConnection);
            if (this.cOpcionesFactura1.CodigoMecanico.Trim() != "")
            {
                Mecanico mec = new Mecanico(ref this.pscConnection);
                if (mec.RecuperarRegistro(this.cOpcionesFactura1.CodigoMecanico.Trim()))
                {
                    // The commission is computed from the invoice detail using the mechanic's
                    // rate, the commission tax and the card rate. The record is added with an
                    // empty invoice number because the invoice does not exist yet.
                    decimal dComisionMecanico = fFactura_Nuevo.Detalle.CalcularComisionMecanico(mec.Comision, dImpuestoSobreComisiones, dTCC);
                    cm.AgregarRegistro("", this.cOpcionesFactura1.CodigoMecanico.Trim(), dtmFecha, dComisionMecanico, bCreditoArticulos, fFactura_Nuevo.Sucursal);
                }
            }
            // The seller commission is prepared on every call, even when CodigoVendedor is blank.
            // It is saved later, after NumeroFactura is known.
            ComisionVendedor cv = new ComisionVendedor(ref this.pscConnection);
            decimal dComisionVendedor = fFactura_Nuevo.Detalle.CalcularComisionVendedor(this.sSucursal.NumSucursal, this.tfTipo, dImpuestoSobreComisiones, dTCC, fFactura_Nuevo.TipoFactura);
            cv.AgregarRegistro("", this.cOpcionesFactura1.CodigoVendedor.Trim(), dComisionVendedor, dtmFecha, bCreditoArticulos);
            // cotizacion is a new Cotizacion, and the result of its SalvarBaseDatos gates the
            // commission step.
            Cotizacion cotizacion = new Cotizacion(ref this.pscConnection);
            string vCodigoMecanico = "";

            // This copy is not trimmed, and the check below compares it with "" directly. The
            // earlier mechanic lookup used the trimmed code.
            vCodigoMecanico = this.cOpcionesFactura1.CodigoMecanico;


            // The extra-financing issuer, interest rate and month count come from the detail
            // control.
            fFactura_Nuevo.CodigoEmisorExtraFinanciamiento = this.cDetalleFactura1.CodigoEmisorExtraF;
            fFactura_Nuevo.TasaInteresExtraFinanciamientoComision = this.cDetalleFactura1.TasaInteresExtraF;
            fFactura_Nuevo.NumMesesExtraF = this.cDetalleFactura1.NumMesesExtraF;

            fFactura_Nuevo.CodigoVendedor = cOpcionesFactura1.CodigoVendedor.Trim();
            // RTN_Cliente is overwritten only when the control holds a value; otherwise it is left
            // unchanged.
            if (this.cOpcionesFactura1.rtnCliente.Value != null)
            {
                fFactura_Nuevo.RTN_Cliente = cOpcionesFactura1.rtnCliente.Value.ToString();
            }
            // f is used only to look up the referenced invoice. The origin is written to the
            // form's fFactura field, not to f.
            Galnelin.Core.Factura f = new Factura(ref pscConnection);
            // The reference number is looked up as an invoice, or through the earlier exchange's
            // NumeroFacturaOrigen when cbxTipoDocumentoRef does not show "Factura". When no invoice
            // is found, fFactura.Origen_Facturacion keeps whatever
            // value it already held, and the assignment to fFactura_Nuevo below copies that value.
            string sNumeroFacturaRef = this.txtNumeroDocumentoRef.Text.ToString();
            if (this.cbxTipoDocumentoRef.Text != "Factura")
            {
                CambioDevolucion pCambio = new CambioDevolucion(ref this.pscConnection);
                pCambio.RecuperarRegistro(this.txtNumeroDocumentoRef.Text.Trim(), this.sSucursal.NumSucursal);
                sNumeroFacturaRef = pCambio.NumeroFacturaOrigen;
            }
            bool existFactura = f.RecuperarRegistro(sNumeroFacturaRef);
            // When the referenced invoice exists, a positive OrdenTrabajoId gives
            // POR_TALLER_INTERNO. Otherwise branch "80" gives AUTO_AVENIDA, and any other branch
            // chooses CORPORATIVO or NORMAL from fFactura.Tipo_Factura.
            if (existFactura)
            {
                if (f.OrdenTrabajoId > 0)
                {
                    fFactura.Origen_Facturacion = Factura.ORIGEN_FACTURACION.POR_TALLER_INTERNO;
                }
                else
                {
                    if (this.sSucursal.NumSucursal.Trim() != "80")
                    {
                        if (fFactura.Tipo_Factura == Factura.Tipo_Factura_.CORPORATIVO)
                        {
                            fFactura.Origen_Facturacion = Factura.ORIGEN_FACTURACION.CORPORATIVO;
                        }
                        else
                        {
                            fFactura.Origen_Facturacion = Factura.ORIGEN_FACTURACION.NORMAL;
                        }
                    }
                    else
                    {
                        fFactura.Origen_Facturacion = Factura.ORIGEN_FACTURACION.AUTO_AVENIDA;
                    }
                }
            }
            fFactura_Nuevo.Origen_Facturacion = fFactura.Origen_Facturacion;
            // This runs before the save call, which also receives this.mcCambio.
            fFactura_Nuevo.InicializarClaseMovimientoClienteCredito();
            // After a successful save, fFactura_Nuevo.NumeroFactura is copied to the seller
            // commission, the promotion headers and the mechanic commission.
            if (fFactura_Nuevo.SalvarBaseDatos(this.mcCambio))
            {
                cv.NumeroFactura = fFactura_Nuevo.NumeroFactura;
                //seccion de las promociones
                foreach (FacturaPromocionTipo fpc in cDetalleFactura1.CombosPromosAplicadosAFactura)
                {
                    // Each applied promotion combo gets the trimmed invoice number and writes its
                    // header row on the shared connection.
                    fpc.NumeroFactura = fFactura_Nuevo.NumeroFactura.Trim();
                    fpc.GrabarEncabezadoTablaIntermedia(ref this.pscConnection);
                }
                if (cv.SalvarBaseDatos())
                {
                    // cm receives the invoice number only after the seller commission has been
                    // saved.
                    cm.NumeroFactura = fFactura_Nuevo.NumeroFactura;
                    if (cotizacion.SalvarBaseDatos())
                    {
                        bool actualizacionExitosa = true;
                        // With a mechanic code, funciones.generar_comision_mecanico runs only when
                        // opcionGenerarComision is checked. Without one,
                        // funciones.generar_comisiones always runs. A PgSqlException in either
                        // call sets actualizacionExitosa to false, which leads to the exception
                        // after the loyalty-points update.
                        if (vCodigoMecanico != "")
                        {
                            decimal vComision = 0;

                            PgSqlCommand pscGenerarComisionMecanico = new PgSqlCommand(
                                 "SELECT * FROM funciones.generar_comision_mecanico(:numerofactura, :sucursal, :codigomecanico);",
                                 this.pscConnection
                             );

                            pscGenerarComisionMecanico.Parameters.Add("numerofactura", PgSqlType.Char).Value = fFactura_Nuevo.NumeroFactura;
                            pscGenerarComisionMecanico.Parameters.Add("sucursal", PgSqlType.Char).Value = fFactura_Nuevo.Sucursal;
                            pscGenerarComisionMecanico.Parameters.Add("codigomecanico", PgSqlType.Char).Value = vCodigoMecanico;

                            // The cast unboxes Value as bool, so a null Value throws
                            // NullReferenceException.
                            if ((bool)this.cOpcionesFactura1.opcionGenerarComision.Value)
                            {
                                try
                                {
                                    // A CommandTimeout of 0 lets the function run with no time
                                    // limit.
                                    pscGenerarComisionMecanico.CommandTimeout = 0;
                                    vComision = Convert.ToDecimal(pscGenerarComisionMecanico.ExecuteScalar());
                                }
                                catch (PgSqlException exSql)
                                {
                                    string Merror = exSql.Message;
                                    actualizacionExitosa = false;
                                    Console.WriteLine(exSql.Message);
                                }

                                // If the call failed, vComision is still 0, and that is the value
                                // cm.Comision receives.
                                cm.Comision = vComision;
                            }

                        }
                        else
                        {
                            decimal vComVend = 0;

                            PgSqlCommand pscGenerarComisionMecanico = new PgSqlCommand(
                                 "SELECT * FROM funciones.generar_comisiones(:numerofactura, :numerofactura, :sucursal);",
                                 this.pscConnection);

                                pscGenerarComisionMecanico.Parameters.Add("numerofactura", PgSqlType.Char).Value = fFactura_Nuevo.NumeroFactura;
                                pscGenerarComisionMecanico.Parameters.Add("sucursal", PgSqlType.Char).Value = fFactura_Nuevo.Sucursal;

                                try
                                {
                                    pscGenerarComisionMecanico.CommandTimeout = 0;
                                    vComVend = Convert.ToDecimal(pscGenerarComisionMecanico.ExecuteScalar());
                                }
                                catch (PgSqlException exSql)
                                {
                                    string Merror = exSql.Message;
                                    actualizacionExitosa = false;
                                    Console.WriteLine(exSql.Message);
                                }
                            // cv.Comision gets the function result, or 0 after a failure. The
                            // seller commission record was already saved above.
                            cv.Comision = vComVend;

                        }
                        // The loyalty-points update runs whether or not commission generation
                        // succeeded, because it comes before the success check.
                        fFactura_Nuevo.Revisar_Actualiza_Puntos_Lealtad_Factura_Credito_Cuenta_Acumula_Puntos(0, ref this.pscConnection);
                        if (actualizacionExitosa == true)
                        {
                            // On success, the applied promotions are emptied so the next invoice
                            // starts without them.
                            cDetalleFactura1.CombosPromosAplicadosAFactura.Clear();
                            return;
                        }
                        throw new Exception("No se pudo salvar el registro de la comisión del mecánico en la base de datos.");
                    }
                    throw new Exception("No se pudo salvar el registro de la cotización en la base de datos.");
                }
                throw new Exception("No se pudo salvar el registro de la comisión del vendedor en la base de datos.");
            }
            // This is reached when the invoice save fails. The message appends fFactura.Message
            // from the form's field.
            throw new Exception("No se pudo salvar el registro de la factura en la base de datos." + fFactura.Message);
        }
        /// <summary>
        /// Runs sp_validar_cambio_devolucion_productos_en_resurtido for the exchange number and
        /// branch and discards any rows it returns. A problem reaches the caller only if the
        /// procedure raises an error, which surfaces as an exception.
        /// </summary>
        private void EvaluarCambioDevolucion(string pCambioDevolucion, string sSucursal)
        {
            PgSqlCommand sqlCMD = new PgSqlCommand("select * from public.sp_validar_cambio_devolucion_productos_en_resurtido(:cd, :sucursal)", this.pscConnection);
            sqlCMD.Parameters.Add("cd", PgSqlType.VarChar).Value = pCambioDevolucion;
            sqlCMD.Parameters.Add("sucursal", PgSqlType.VarChar).Value = sSucursal;
            sqlCMD.ExecuteNonQuery();
        }
        /// <summary>
        /// Creates an unsaved Factura for the exchange. The customer comes from txtCodigoCliente,
        /// and contact, credit account, purchase order, payment form and billing type are copied
        /// from the referenced invoice. Totals come from cDetalleFactura1, and the lines are built
        /// from dsCotizacion1. If the reference lookup finds nothing, whatever a new Factura holds
        /// by default is copied instead.
        /// </summary>
        private Factura BuildFactura()
        {
            string Remarks = "".Trim();
            Remarks = "";

            // The billing date is read once and used both as the invoice date and for building the
            // detail collection.
            DateTime dtFechaFacturacion = Tools.FacturacionDate(ref this.pscConnection, this.sSucursal.NumSucursal);

            Factura nFactura = new Factura(ref this.pscConnection);
            Cliente cCliente = new Cliente(ref this.pscConnection);
            cCliente.RecuperarRegistro(this.txtCodigoCliente.Text.Trim());

            Factura pFacturaAplicada = new Factura(ref this.pscConnection);

            // A reference that is not "Factura" is an earlier exchange, and its
            // NumeroFacturaOrigen leads to the invoice, as in RegistrarNuevaFactura.
            if (this.cbxTipoDocumentoRef.Text == "Factura")
            {
                pFacturaAplicada.RecuperarRegistro(this.txtNumeroDocumentoRef.Text.Trim());
            }
            else
            {
                CambioDevolucion pCambio = new CambioDevolucion(ref this.pscConnection);
                pCambio.RecuperarRegistro(this.txtNumeroDocumentoRef.Text.Trim(), this.sSucursal.NumSucursal);
                pFacturaAplicada.RecuperarRegistro(pCambio.NumeroFacturaOrigen);
            }


            // The payment type comes from this.tPago, while Forma_Pago is copied from the
            // referenced invoice. OrdenTrabajoId is passed as text.
            nFactura.AgregarRegistro(Remarks, this.sSucursal.NumSucursal, cCliente, pFacturaAplicada.CuentaCredito, pFacturaAplicada.NombreCliente, Convert.ToInt32(this.tPago), pFacturaAplicada.NumeroOrdenCompra, pFacturaAplicada.OrdenTrabajoId.ToString(), this.cOpcionesFactura1.CarnetExoneracion, this.cOpcionesFactura1.TipoDocumentoExoneracion, dtFechaFacturacion, this.cOpcionesFactura1.DiasPlazo, this.cDetalleFactura1.SubTotal, this.cDetalleFactura1.Descuento, this.cDetalleFactura1.Impuesto, this.cDetalleFactura1.Total, "", this.cOpcionesFactura1.Observaciones, false, pFacturaAplicada.Atencion, Convert.ToInt32(pFacturaAplicada.Forma_Pago), pFacturaAplicada.Telefono1, pFacturaAplicada.Telefono2, pFacturaAplicada.Fax, pFacturaAplicada.Celular, pFacturaAplicada.CorreoElectronico, this.BuildCotizacionDetalle().CrearFacturaDetalleCollection(dtFechaFacturacion, ref this.pscConnection));

            // The expert-customer ID is set only when the control holds a real value, skipping
            // both null and DBNull.
            if (this.cOpcionesFactura1.txtClienteExpertoID.Value != null && this.cOpcionesFactura1.txtClienteExpertoID.Value != DBNull.Value)
            {
                nFactura.Cliente_Experto_ID = Convert.ToInt32(this.cOpcionesFactura1.txtClienteExpertoID.Value);
            }
            // The exclusive-customer ID and the televentas ticket carry over only when they are
            // set on the referenced invoice.
            if (pFacturaAplicada.Cliente_Exclusivo_ID > 0)
            {
                nFactura.Cliente_Exclusivo_ID = pFacturaAplicada.Cliente_Exclusivo_ID;
            }
            if (pFacturaAplicada.TicketTeleventasAsociado != null)
            {
                nFactura.TicketTeleventasAsociado = pFacturaAplicada.TicketTeleventasAsociado;
            }
            nFactura.TipoFacturacion = pFacturaAplicada.TipoFacturacion;
            return nFactura;
        }
        /// <summary>
        /// Turns each row of dsCotizacion1.cotizacionesdetalle into a CotizacionDetalle, getting
        /// the product through ProductosCache. An empty table gives an empty collection.
        /// BuildFactura converts the result into invoice details.
        /// </summary>
        private CotizacionDetalleCollection BuildCotizacionDetalle()
        {
            dsCotizacion.cotizacionesdetalleRow drDetalle;
            CotizacionDetalleCollection cdcDetalle = new CotizacionDetalleCollection(ref this.pscConnection);
            CotizacionDetalle cdDetalle;
            foreach (dsCotizacion.cotizacionesdetalleRow Row in dsCotizacion1.cotizacionesdetalle.Rows)
            {
                drDetalle = Row;
                cdDetalle = new CotizacionDetalle(ref this.pscConnection);
                cdDetalle.AgregarRegistro("", this.sSucursal.NumSucursal, this.cDetalleFactura1.ProductosCache.Get(drDetalle.codigoproducto, true), drDetalle.cantidad, drDetalle.descuento, drDetalle.precioventa, drDetalle.descripcion, drDetalle.tipoprecioacordado, drDetalle.objeto_detalle_promo, drDetalle.costo_producto_especial);
                // Reading es_producto_promocional from the typed row can throw, for example on a
                // DBNull column. The exception is swallowed, leaving EsProductoPromocional at its
                // default.
                try
                {
                    cdDetalle.EsProductoPromocional = drDetalle.es_producto_promocional;
                }
                catch (Exception)
                {

                }
                cdcDetalle.Add(cdDetalle);
            }
            return cdcDetalle;
        }
        /// <summary>
        /// Records a credit-note movement ("N/C") of ValorMovimiento for the account in
        /// txtCuentaCredito. It writes one movimientosclientes row with cargo 0 and credito equal
        /// to the amount, and one conceptos row. Both rows share a transaction number from
        /// GenerarNumeroTransaccion. The emission, due and last-payment dates all come from
        /// txtFechaEmision. The method returns true whenever both inserts run, and a database error
        /// surfaces as an exception.
        /// </summary>
        private bool GuardarMovimientoClientesND(string numeronotadebito, decimal ValorMovimiento)
        {
            string cmdMovimientosClientes = "INSERT INTO movimientosclientes ( numerotransaccion, cuentacredito, sucursal, numerodocumento, numerodocumentoref, fechaemision, fechavencimiento, fechaultimopago, cargo, credito, numeroorden, tipodocumento, tipodocumentoref ) VALUES ( :newnumerotransaccion, :newcuentacredito, :newsucursal, :newnumerodocumento, :newnumerodocumentoref, :newfechaemision, :newfechavencimiento, :newfechaultimopago, :newcargo, :newcredito, :newnumeroorden, :newtipodocumento, :newtipodocumentoref );";

            MovimientoCliente movimiento = new MovimientoCliente(ref pscConnection);
            movimiento.Sucursal = this.sSucursal.NumSucursal;
            // Sucursal is set on the movement before the number is generated. Both inserts then
            // reuse that number.
            int newTransactionNumber = movimiento.GenerarNumeroTransaccion();

            PgSqlCommand pscMovimientosClientes = new PgSqlCommand(cmdMovimientosClientes, this.pscConnection);
            pscMovimientosClientes.Parameters.Add("newnumerotransaccion", PgSqlType.Int).Value = newTransactionNumber;
            pscMovimientosClientes.Parameters.Add("newcuentacredito", PgSqlType.Char).Value = txtCuentaCredito.Text.Trim();
            pscMovimientosClientes.Parameters.Add("newsucursal", PgSqlType.Char).Value = this.sSucursal.NumSucursal;
            pscMovimientosClientes.Parameters.Add("newnumerodocumento", PgSqlType.VarChar).Value = numeronotadebito;
            // The movement row takes txtNumeroDocumentoRef.Value, while the concept row below uses
            // its trimmed Text.
            pscMovimientosClientes.Parameters.Add("newnumerodocumentoref", PgSqlType.VarChar).Value = this.txtNumeroDocumentoRef.Value;
            pscMovimientosClientes.Parameters.Add("newfechaemision", PgSqlType.TimeStamp).Value = this.txtFechaEmision.Value;
            pscMovimientosClientes.Parameters.Add("newfechavencimiento", PgSqlType.TimeStamp).Value = this.txtFechaEmision.Value;
            pscMovimientosClientes.Parameters.Add("newfechaultimopago", PgSqlType.TimeStamp).Value = this.txtFechaEmision.Value;
            pscMovimientosClientes.Parameters.Add("newcargo", PgSqlType.Numeric).Value = 0;
            pscMovimientosClientes.Parameters.Add("newcredito", PgSqlType.Numeric).Value = ValorMovimiento;
            pscMovimientosClientes.Parameters.Add("newnumeroorden", PgSqlType.VarChar).Value = DBNull.Value;
            pscMovimientosClientes.Parameters.Add("newtipodocumento", PgSqlType.VarChar).Value = "N/C";
            // The comparison ignores case and spaces: an invoice reference is stored as "FACT",
            // and anything else as "C/D".
            if (this.cbxTipoDocumentoRef.Text.ToUpper().Trim() == "FACTURA")
            {
                pscMovimientosClientes.Parameters.Add("newtipodocumentoref", PgSqlType.VarChar).Value = "FACT";
            }
            else
            {
                pscMovimientosClientes.Parameters.Add("newtipodocumentoref", PgSqlType.VarChar).Value = "C/D";
            }

            string cmdConceptos = "INSERT INTO conceptos ( numerotransaccion, numerodocumento, sucursal, numerodocumentoref, motivo, monto, tipotransaccion ) VALUES ( :newnumerotransaccion, :newnumerodocumento, :newsucursal, :newnumerodocumentoref, :newmotivo, :newmonto, :newtipotransaccion );";

            PgSqlCommand pscConceptos = new PgSqlCommand(cmdConceptos, this.pscConnection);
            pscConceptos.Parameters.Add("newnumerotransaccion", PgSqlType.Int).Value = newTransactionNumber;
            pscConceptos.Parameters.Add("newnumerodocumento", PgSqlType.VarChar).Value = numeronotadebito;
            pscConceptos.Parameters.Add("newsucursal", PgSqlType.Char).Value = this.sSucursal.NumSucursal;
            pscConceptos.Parameters.Add("newnumerodocumentoref", PgSqlType.VarChar).Value = this.txtNumeroDocumentoRef.Text.Trim();
            pscConceptos.Parameters.Add("newmotivo", PgSqlType.VarChar).Value = "Nota de Credito por Cambio Devolucion";
            pscConceptos.Parameters.Add("newmonto", PgSqlType.Numeric).Value = ValorMovimiento;
            pscConceptos.Parameters.Add("newtipotransaccion", PgSqlType.Char).Value = "";

            // The movement row is inserted before its concept row. If the second insert fails, the
            // first has already run on the connection.
            pscMovimientosClientes.ExecuteNonQuery();
            pscConceptos.ExecuteNonQuery();
            return true;
        }
        /// <summary>
        /// Gets the next note number of the given type for this branch from sp_obtener_numeronota
        /// and returns it trimmed. A null scalar would throw on ToString.
        /// </summary>
        private string ObtenerNumeroNota(int tiponota)
        {
            PgSqlCommand sqlCMD = new PgSqlCommand("select * from public.sp_obtener_numeronota(:sucursal,:tiponota)", this.pscConnection);
            sqlCMD.Parameters.Add("sucursal", PgSqlType.Char).Value = this.sSucursal.NumSucursal;
            sqlCMD.Parameters.Add("tiponota", PgSqlType.Int).Value = tiponota;
            return sqlCMD.ExecuteScalar().ToString().Trim();
        }
        /// <summary>
        /// Drops the last row of the exchange grid when its product code or description is blank or
        /// its quantity is zero or less. For example, a row with cantidad 0 is removed from
        /// cddcCambios and then from the bound DataTable. Only the last row is checked, and a
        /// DBNull quantity makes Convert.ToInt32 throw.
        /// </summary>
        private void VerificarGrdDetalleCambio()
        {

            if (this.grdDetalleCambio.Rows.Count > 0)
            {
                if (this.grdDetalleCambio.Rows[this.grdDetalleCambio.Rows.Count - 1].Cells["codigoproducto"].Value.ToString().Trim() == "" || this.grdDetalleCambio.Rows[this.grdDetalleCambio.Rows.Count - 1].Cells["descripcion"].Value.ToString().Trim() == "" || Convert.ToInt32(this.grdDetalleCambio.Rows[this.grdDetalleCambio.Rows.Count - 1].Cells["cantidad"].Value) <= 0)
                {
                    this.cmdRegistrar.Focus();
                    this.cddcCambios.RemoveDetalle(this.grdDetalleCambio.Rows.Count - 1);
                    // A failure removing the row from the DataTable is ignored; the row has
                    // already been removed from cddcCambios by then.
                    try
                    {
                        ((DataTable)this.grdDetalleCambio.DataSource).Rows.RemoveAt(this.grdDetalleCambio.Rows.Count - 1);
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Returns the form to its start state. It selects the first tab, clears the controls and
        /// totals, creates fresh Factura and detail collections bound to the grids, sets the
        /// reference type to Factura, and enables only the reference fields.
        /// </summary>
        private void cmdCancelar_Click(object sender, EventArgs e)
        {

            this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs[0];
            this.cDetalleFactura1.Clear();
            this.cOpcionesFactura1.Clear();
            this.NewFactura();

            this.txtRTNCliente.Text = "";
            this.txtNumeroDocumentoRef.Text = "";
            this.txtFechaEmision.Value = Tools.Now(this.pscConnection);
            this.txtCodigoCliente.Text = "";
            this.lblFormaDePago.Text = "";
            this.txtCuentaCredito.Text = "";
            // The text is blanked and Value is set to DBNull, so the control holds no account.
            this.txtCuentaCredito.Value = System.DBNull.Value;
            this.txtNombreCliente.Text = "";
            this.txtMonto.Value = 0.00M;
            this.txtSubTotal.Text = "0.00";
            this.txtDescuento.Text = "0.00";
            this.txtImpuesto.Text = "0.00";
            this.txtTotal.Text = "0.00";

            //--------------------------------------------
            this.txtSubTotalDiferencia.Value = 0;
            this.txtImpuestoDiferencia.Value = 0;
            this.txtDescuentoDiferencia.Value = 0;
            this.txtTotalDiferencia.Value = 0;
            //--------------------------------------------

            this.chkManual.Checked = false;
            this.txtNumeroDocumento.Text = "";
            this.txtFecha.Text = "";
            this.codigotipoprecio = 0;
            // New objects replace the previous ones, so the grids below are bound to empty tables.
            this.fFactura = new Factura(ref this.pscConnection);
            this.fdcDetalle = new FacturaDetalleCollection(ref this.pscConnection);
            this.cddcDetalle = new CambioDevolucionDetalleCollection(ref this.pscConnection);
            this.cddcDevoluciones = new CambioDevolucionDetalleCollection(ref this.pscConnection);
            this.cddcCambios = new CambioDevolucionDetalleCollection(ref this.pscConnection);
            this.cbxTipoDocumentoRef.Value = "Factura";
            this.grdDetalleDocumento.DataSource = this.fdcDetalle.GetTable();
            this.grdDetalleDevolucion.DataSource = this.cddcDevoluciones.GetTable();
            this.grdDetalleCambio.DataSource = this.cddcCambios.GetTable();
            this.grDevuelve2.DataSource = this.cddcDevoluciones.GetTable();
            this.cmdRegistrar.Enabled = false;
            this.cmdCancelar.Enabled = false;
            this.txtNumeroDocumentoRef.Enabled = true;
            this.cbxTipoDocumentoRef.Enabled = true;
            this.cbxTipoDocumentoRef.Focus();
        }
        private void cmdCerrar_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Recomputes tax and total from the text boxes. Without an exemption card, tax =
        /// round((subtotal − discount) × dISV, 2): 100.00 − 10.00 with dISV 0.15 gives 13.50 tax
        /// and a 103.50 total. With a card, tax is 0 and the total is 90.00. Text that is not a
        /// number makes decimal.Parse throw.
        /// </summary>
        private void txtSubTotal_ValueChanged(object sender, EventArgs e)
        {
            //evalua si tiene excento el impuesto la factura
            if (this.fFactura.CarnetExoneracionImpuesto == "")
            {
                this.dImpuesto = System.Math.Round((decimal.Parse(this.txtSubTotal.Text) - decimal.Parse(this.txtDescuento.Text)) * this.dISV, 2);
                this.txtImpuesto.Text = this.dImpuesto.ToString();
                this.dTotal = System.Math.Round(decimal.Parse(this.txtSubTotal.Text) - decimal.Parse(this.txtDescuento.Text) + decimal.Parse(this.txtImpuesto.Text), 2);
                this.txtTotal.Text = this.dTotal.ToString();
            }
            else
            {
                this.dImpuesto = 0.00M;
                this.txtImpuesto.Text = this.dImpuesto.ToString();
                this.dTotal = System.Math.Round(decimal.Parse(this.txtSubTotal.Text) - decimal.Parse(this.txtDescuento.Text) + decimal.Parse(this.txtImpuesto.Text), 2);
                this.txtTotal.Text = this.dTotal.ToString();
            }
        }
        /// <summary>
        /// A discount change reruns the same recalculation.
        /// </summary>
        private void txtDescuento_ValueChanged(object sender, EventArgs e)
        {
            this.txtSubTotal_ValueChanged(sender, e);
        }
        /// <summary>
        /// Checking enables manual entry of the number and date and presets the date to now.
        /// Unchecking clears the number and disables both fields.
        /// </summary>
        private void chkManual_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkManual.Checked == true)
            {
                this.txtFecha.Value = System.DateTime.Now;
                this.txtNumeroDocumento.Enabled = true;
                this.txtFecha.Enabled = true;
            }
            else
            {
                this.txtNumeroDocumento.Text = "";
                this.txtNumeroDocumento.Enabled = false;
                this.txtFecha.Enabled = false;
            }
        }
        /// <summary>
        /// Shows the invoice lines for a Factura reference and the earlier exchange's lines
        /// otherwise.
        /// </summary>
        private void cbxTipoDocumentoRef_TextChanged(object sender, EventArgs e)
        {
            if (this.cbxTipoDocumentoRef.Text == "Factura")
            {
                this.grdDetalleDocumento.DataSource = this.fdcDetalle.GetTable();
            }
            else
            {
                this.grdDetalleDocumento.DataSource = this.cddcDetalle.GetTable();
            }
        }
        /// <summary>
        /// A blank seller code is accepted. A non-blank code that RecuperarRegistro cannot find
        /// shows an error and puts focus back on the box.
        /// </summary>
        private void cbxCodigoVendedor_Leave(object sender, EventArgs e)
        {
            Vendedor pV = new Vendedor(ref pscConnection);
            if (!string.IsNullOrEmpty(this.cbxCodigoVendedor.Text.Trim()) && !pV.RecuperarRegistro(this.cbxCodigoVendedor.Text.Trim()))
            {
                MessageBox.Show("Error: Debe seleccionar un código de vendedor válido.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.cbxCodigoVendedor.Focus();
            }
        }
        private void cbxTipoDocumentoRef_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.txtNumeroDocumentoRef.Focus();
            }
        }
        /// <summary>
        /// Enter validates the typed number on the first tab. F2 opens frmBuscarDocumento and
        /// copies its NumeroSeleccionado into the box without validating it.
        /// </summary>
        private void txtNumeroDocumentoRef_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs[0];
                this.ValidarNumeroDocumento();
            }
            else if (e.KeyCode == Keys.F2)
            {
                this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs[0];
                frmBuscarDocumento fBuscarDocumento = new frmBuscarDocumento(this.pscConnection, this.sSucursal.NumSucursal, true);
                fBuscarDocumento.ShowDialog();

                this.txtNumeroDocumentoRef.Text = fBuscarDocumento.NumeroSeleccionado;

            }
        }

        /// <summary>
        /// These are plain accessors over the vExclusivo and vExperto fields.
        /// </summary>
        public int ClienteExclusivo
        {
            get { return vExclusivo; }
            set { vExclusivo = value; }
        }

        public int ClienteExperto
        {
            get { return vExperto; }
            set { vExperto = value; }
        }
    }
}
