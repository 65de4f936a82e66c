/*
 * Drives the quote side of a telesales billing form. It resets the in-memory quote dataset and the
 * header, detail and options controls. It moves focus from control to control as each one reports
 * its last field. On request it builds a Cotizacion from those controls and saves it. Cotizar
 * checks the subtotal, the optional quick-mode seller, the grid rows and whether short-term credit
 * is allowed, then saves inside a PostgreSQL transaction and passes the saved quote to a
 * background worker. The methods share the connection, the pasar flag, Pro_userToken and the mode
 * fields esOrdenTrabajo, iTipoFactura and iDias.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Galnelin.Core;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Clases;
using static Galnelin.Core.Tools;
using Devart.Data.PostgreSql;
using Galnelin.Core.Televentas;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    /// <summary>
    /// Facturacion: inicio
    /// </summary>
    public partial class frmFacturacion_Nuevo_Televendedores : Form
    {
        /// <summary>
        /// Leaves dsCotizacion1 holding one placeholder cotizaciones row: quote number "1", the
        /// current branch, empty name and observations, and all four amounts at zero. An
        /// InvalidCastException while adding the row is caught and ignored, and the table then
        /// stays empty.
        /// </summary>
        private void NewFactura()
        {
            dsCotizacion1.Clear();
            dsCotizacion.cotizacionesRow cr = (dsCotizacion.cotizacionesRow)dsCotizacion1.cotizaciones.NewRow();
            
            cr.numerocotizacion = "1";
            cr.sucursal = soSucursal.NumSucursal;
            cr.nombrecliente = "";
			cr.observaciones = "";
            cr.total = System.Decimal.Zero;
            cr.subtotal = System.Decimal.Zero;
            cr.impuesto = System.Decimal.Zero;
            cr.descuento = System.Decimal.Zero;

            try
            {
                dsCotizacion1.cotizaciones.AddcotizacionesRow(cr);
            }
            catch (InvalidCastException)
            {
            }
		}

        /// <summary>
        /// The focus chain runs header, then detail, then options, then cmdCotizar. The explorer
        /// bar is disabled while the detail grid has focus and is enabled again when the detail
        /// control reports its last field.
        /// </summary>
        private void cHeaderFactura1_LastControl()
        {
            uExplorer.Enabled = false;
            cDetalleFactura1.Focus();
        }

        private void cDetalleFactura1_LastControl()
        {
            uExplorer.Enabled = true;
            cOpcionesFactura1.Focus();
        }

        private void cOpcionesFactura1_LastControl()
        {
            cmdCotizar.Focus();
        }

        //Encabezado
        private void cClienteFactura1_LastControl()
        {
            cmdCotizar.Focus();
        }

        /// <summary>
        /// All four Chain handlers open the same modal frmDatosReales, owned by this form. Each one
        /// is seeded with the detail control's hidden subtotal, discount, tax and total values.
        /// </summary>
        private void cClienteFactura1_Chain()
        {
            Galnelin.Bodega.V2.Facturacion.Forms.frmDatosReales fdr = new Galnelin.Bodega.V2.Facturacion.Forms.frmDatosReales(cDetalleFactura1.txtSubtotalHidden.Value, cDetalleFactura1.txtDescuentoHidden.Value, cDetalleFactura1.txtImpuestoHidden.Value, cDetalleFactura1.txtTotalHidden.Value);
            fdr.ShowDialog(this);
        }

        private void cDetalleFactura1_Chain()
        {
            Galnelin.Bodega.V2.Facturacion.Forms.frmDatosReales fdr = new Galnelin.Bodega.V2.Facturacion.Forms.frmDatosReales(cDetalleFactura1.txtSubtotalHidden.Value, cDetalleFactura1.txtDescuentoHidden.Value, cDetalleFactura1.txtImpuestoHidden.Value, cDetalleFactura1.txtTotalHidden.Value);
            fdr.ShowDialog(this);
        }

        private void cOpcionesFactura1_Chain()
        {
            Galnelin.Bodega.V2.Facturacion.Forms.frmDatosReales fdr = new Galnelin.Bodega.V2.Facturacion.Forms.frmDatosReales(cDetalleFactura1.txtSubtotalHidden.Value, cDetalleFactura1.txtDescuentoHidden.Value, cDetalleFactura1.txtImpuestoHidden.Value, cDetalleFactura1.txtTotalHidden.Value);
            fdr.ShowDialog(this);
        }

        private void cHeaderFactura1_Chain()
        {
            Galnelin.Bodega.V2.Facturacion.Forms.frmDatosReales fdr = new Galnelin.Bodega.V2.Facturacion.Forms.frmDatosReales(cDetalleFactura1.txtSubtotalHidden.Value, cDetalleFactura1.txtDescuentoHidden.Value, cDetalleFactura1.txtImpuestoHidden.Value, cDetalleFactura1.txtTotalHidden.Value);
            fdr.ShowDialog(this);
        }

        /// <summary>
        /// Copies the exemption flag from the options control to the detail control each time it
        /// changes, so the two never disagree.
        /// </summary>
        private void cOpcionesFactura1_ExentoImpuestoChanged()
        {
            cDetalleFactura1.EsExenta = cOpcionesFactura1.EsExenta;
        }

        /// <summary>
        /// Header errors are shown as a message made of the control name and the text. Detail
        /// errors below only return focus to the detail control, with no message.
        /// </summary>
        private void cHeaderFactura1_InputError(string sControl, string sMessage)
        {
            MessageBox.Show(sControl + " " + sMessage);
        }

        private void cDetalleFactura1_InputError(string sControl, string sMessage)
        {
            cDetalleFactura1.Focus();
        }

        /// <summary>
        /// Resetting refacturación mode, stopping the title timer and enabling the explorer all
        /// happen before the confirmation question, so they take effect even when the user answers
        /// No. This body repeats the two branches of Clear, so a change to one must be copied to
        /// the other.
        /// </summary>
        private void cmdNuevo_Click(object sender, EventArgs e)
        {
            if (this.cmdNuevo.Enabled)
            {
                EsRefacturacion = false;
                NumeroFacturaReferenciaRefactura = "";
                LabelRefacturacionEstado = EstadoLabelRefacturacion.Normal;
                this.Timer_lblTitulo.Stop();

                uExplorer.Enabled = true;
                if (AlertasSistema.Question("Esta seguro que desea borrar el contenido actual y crear una cotización/factura nueva?.") == DialogResult.Yes)
                {
                    // In order-of-work mode the header is kept and only the lines and options are
                    // cleared. For credit orders the stored plazo days are put back, because
                    // clearing the options resets them.
                    if (esOrdenTrabajo)
                    {
                        cmdFacturar.Visible = false;
                        cDetalleFactura1.Clear();
                        cOpcionesFactura1.Clear();

                        if (iTipoFactura == (int)TipoFormaPago.Credito)
                            cOpcionesFactura1.DiasPlazo = iDias;
                    }
                    else
                    {
                        dsCotizacion1.Clear();
                        NewFactura();
                        codigotipoprecio = 0;
                        cDetalleFactura1.CodigoTipoPrecio = 0;
                        cDetalleFactura1.Clear();
                        cDetalleFactura1.CuentaCredito = "";
                        cOpcionesFactura1.Clear();

                        cEncabezadoFactura2.LimpiarControl();
                        cEncabezadoFactura2.AsignarTallerAFacturacion();
                    }//fin if

                    // On Yes the current authorization token is finalized against the connection
                    // and dropped, so the next quote needs a new one.
                    AuthorizationApi.FinalizarToken(this.Pro_userToken, this.pscConnection);
                    Pro_userToken = null;

                    cEncabezadoFactura2.Focus();
                }//fin if
            }
        }

        /// <summary>
        /// Runs Clear, then resets the price type. In order-of-work mode it also rebuilds the
        /// dataset, which Clear skips in that mode, and restores the header's payment type 1, the
        /// form of payment iTipoFactura and the purchase order sOrdenCompra.
        /// </summary>
        private void borrado()
        {
            uExplorer.Enabled = true;           
            Clear();           
            codigotipoprecio = 0;
            cDetalleFactura1.CodigoTipoPrecio = 0;

            if (esOrdenTrabajo)
            {
                this.cmdFacturar.Visible = false;
                NewFactura();

                cEncabezadoFactura2.TipoPago = 1;
                cEncabezadoFactura2.FormaPago = iTipoFactura;
                cEncabezadoFactura2.OrdenCompra = sOrdenCompra;

                if (iTipoFactura == (int)TipoFormaPago.Credito)
                    cOpcionesFactura1.DiasPlazo = iDias;
            }//fin if
        }

        /// <summary>
        /// Same two branches as the confirmed part of cmdNuevo_Click, without the question and
        /// without finalizing the token. Called after a quote is saved without a televentas ticket.
        /// </summary>
        private void Clear()
        {
            if (esOrdenTrabajo)
            {
                this.cmdFacturar.Visible = false;
                cDetalleFactura1.Clear();
                cOpcionesFactura1.Clear();
                if (iTipoFactura == (int)TipoFormaPago.Credito)
                    cOpcionesFactura1.DiasPlazo = iDias;
            }
            else
            {
                dsCotizacion1.Clear();
                NewFactura();
                codigotipoprecio = 0;
                cDetalleFactura1.CodigoTipoPrecio = 0;
                cDetalleFactura1.Clear();
                cDetalleFactura1.CuentaCredito = "";
                cOpcionesFactura1.Clear();

                cEncabezadoFactura2.LimpiarControl();
                cEncabezadoFactura2.AsignarTallerAFacturacion();
            }//fin if            

            cEncabezadoFactura2.Focus();
        }
        /// <summary>
        /// The header flag is raised before Close, so it is already set while the closing events
        /// run.
        /// </summary>
        private void cmdCerrar_Click(object sender, EventArgs e)
        {
            cEncabezadoFactura2.bTeclaF12Presionada = true;
            this.Close();
        }

        /// <summary>
        /// The phone dialog opens with the header's current cell number. Only OK copies the number
        /// it returns back into the header and continues to Cotizar. Any other result drops the
        /// quote without a message.
        /// </summary>
        private void cmdCotizar_Click(object sender, EventArgs e)
        {
            frmIngresarTelefono frmIngresarTelefono = new frmIngresarTelefono(cEncabezadoFactura2.txtCelular.Text);
            if (frmIngresarTelefono.ShowDialog() == DialogResult.OK)
            {
                cEncabezadoFactura2.txtCelular.Text = frmIngresarTelefono.Telefono;
                Cotizar();
            }            

        }

        /// <summary>
        /// The connection is opened here if needed, because BuildCotizacion reads the database time
        /// and the save needs an open connection to begin a transaction.
        /// </summary>
        private void Cotizar()
        {
            if (pscConnection.State != ConnectionState.Open)
                pscConnection.Open();

            // A zero or negative subtotal stops the method before anything else runs, including
            // the quick-mode dialog.
            if (cDetalleFactura1.SubTotal <= decimal.Zero)
            {
                MessageBox.Show("El Subtotal debe ser mayor a Cero", "GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }//fin if

            bool bComprobarRepetido = false;//verificar si una factura tiene codigos troncales repetidos

            // In quick mode the seller code comes from a dialog whose main button is relabelled
            // Cotizar. Cancelling sets pasar to false, which skips the save. The reset at the end
            // of the method lets the next call proceed normally.
            if (CodB == true)//si estoy en modo rapido de impresora 
            {
                frmOpcionesFacturacionRapida forf = new frmOpcionesFacturacionRapida();
                forf.cmdEfectivo.Text = "Cotizar";
                forf.ShowDialog();
                if (forf.DialogResult == DialogResult.OK)
                {
                    cOpcionesFactura1.txtCodigoVendedor.Text = forf.txtven.Text;
                    //Esto es necesario, debido a que en el evento txtcodigoVendedor_Validated
                    //se utiliza el object sender, y el evento es llamado dentro de este 
                    //metodo con el this, quedando al enviar como parametros this en vez de la clase donde esta este evento
                    cOpcionesFactura1.txtCodigoVendedor_Validated(this, new EventArgs());
                }
                else
                {
                    pasar = false;
                }//fin if
            }//fin if

            if (this.pasar == true)
            {
                if (IsOk() == true)
                {
                    // Each grid row's product code and quantity go to VerificarGrid, and the first
                    // true result stops the loop. The else branch only runs when no earlier row
                    // matched, so the flag ends true exactly when some row matched. An empty grid
                    // leaves it false.
                    foreach (Infragistics.Win.UltraWinGrid.UltraGridRow ur in this.cDetalleFactura1.grdDetalle.Rows)
                    {
                        //verifico igualdad de codigos troncales
                        if (cDetalleFactura1.VerificarGrid(Convert.ToString(ur.Cells["codigoproducto"].Value), System.Convert.ToInt32(ur.Cells["cantidad"].Value)))
                        {
                            bComprobarRepetido = true;
                            break;
                        }//fin if
                        else
                            bComprobarRepetido = false;
                    }//fin foreach                    
                               
                    if (bComprobarRepetido == false) //siempre y cuando no tenga codigos troncales repetidos
                    {
                        int iFormaPago = (int)cEncabezadoFactura2.cmbFormaPago.Value;
                        // When this branch has short-term credit billing turned off, both
                        // short-term credit forms of payment are refused here, before the
                        // confirmation question.
                        if (!Pro_SucursalFacturaCCP)
                        {
                            if ((iFormaPago == (int)TipoFormaPago.CreditoCortoPlazoAnticipado)
                                || (iFormaPago == (int)TipoFormaPago.CreditoCortoPlazoPlazo))
                            {
                                global::Core.Clases.CajaDialogo.CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "Esta sucursal no tiene habilitado la facturacion por Credito a Corto Plazo. Por favor cambie la forma de pago.", global::Core.Clases.CajaDialogo.CajaDialogo.BotonesDialogo.Ok);
                                return;
                            }
                        }

                        // No is the default button, so pressing Enter does not create the quote.
                        if (MessageBox.Show("Desea crear la cotizacion?", "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            Cotizacion cot = null;

                            // BuildCotizacion passes NullReferenceException on, for example when
                            // the header has no ClienteCredito. The user sees an error and nothing
                            // has touched the database, because the transaction has not begun yet.
                            try
                            {
                                cot = BuildCotizacion();
                                //con esto hago el backup de la cotizacion n antes del salvado
                                cot.CrearBackup();
                            }
                            catch (NullReferenceException nre)
                            {
                                AlertasSistema.Error("Existe uno o mas errores en los datos ingresados, en este momento no se puede cotizar.\n" + nre.Message);
                                return;
                            }

                            // The billing type is set only after building succeeded, because a
                            // failed build returns above.
                            cot.TipoFacturacion = tFacturacion.ToString();

                            // Iniciamos la transaccion en la BD
                            PgSqlTransaction txn = this.pscConnection.BeginTransaction();

                            // Intentamos guardar
                            try
                            {
                                // On success the database transaction is committed first, then the
                                // quote object, then its detail. On a false result all three are
                                // rolled back and cot.Message is shown. A GalnelinException rolls
                                // back only the database transaction.
                                if (cot.SalvarBaseDatos())
                                {
                                    txn.Commit();                                    
                                    cot.Commit();
                                    cot.Detalle.Commit();
                                    // The print answer is stored on cot before the worker starts,
                                    // and the worker receives cot as its argument.
                                    cot.ImprimirReporteCotizacion = global::Core.Clases.CajaDialogo.CajaDialogo.Question("Se ha creado la Cotización No. " + cot.NumeroCotizacion + "\n¿Desea Imprimirla?");
                                    AuthorizationApi.FinalizarToken(Pro_userToken, pscConnection);
                                    Pro_userToken = null;

                                    /// lanzar el hilo
                                    this.backgroundWorker1.RunWorkerAsync(cot);
                                    // In order-of-work or order-of-sale modes the form keeps the
                                    // quote number for its caller and closes with OK. Close does
                                    // not end this method, so the ticket check below still runs.
                                    if (tFacturacion == TipoFacturacion.Orden_de_Trabajo || tFacturacion == TipoFacturacion.OrdenDeVenta || esOrdenTrabajo)
                                    {
                                        sNumeroCotizacion = cot.NumeroCotizacion;
                                        this.DialogResult = DialogResult.OK;
                                        this.Close();
                                    }

                                    // Without a televentas ticket the form is cleared for another
                                    // quote. With a ticket it marks itself as quoted, not billed,
                                    // and sets DialogResult to OK, which closes the form when it
                                    // was shown modally.
                                    if(this.ticket_televentas == null)
                                        Clear();
                                    else
                                    {
                                        this.EsFacturado = false;
                                        this.EsCotizado = true;
                                        this.DialogResult = DialogResult.OK;

                                    }

                                }
                                else
                                {
                                    txn.Rollback();
                                    cot.Rollback();
                                    cot.Detalle.Rollback();
                                    AlertasSistema.Error("Error al crear la cotización.\n" + cot.Message);
                                }//fin if
                            }
                            catch (GalnelinException ae)
                            {
                                txn.Rollback();
                                AlertasSistema.Error("Error en la operación.\n"+ae.Message);
                            }//fin try                            
                        }//fin if
                    }
                    else
                    {
                        AlertasSistema.Error("Verifique los siguientes datos en la factura:\n1. Que no existan codigos troncales repetidos.\n2. Que no existan cantidades en cero.");
                    }//fin if
                }//fin if
            }
            // Runs after every path that does not return early.
            this.pasar = true;
        }


        #region Private Members
        /// <summary>
        /// Genera la cotización a partir de la información de las tablas de Cotización y Detalle.
        /// </summary>
        private Cotizacion BuildCotizacion()
        {
            // The Cotizacion shares this form's connection, so saving it belongs to the
            // transaction Cotizar begins.
            Cotizacion cot = new Cotizacion(ref this.pscConnection);
            String observaciones = "";
            if (this.cEncabezadoFactura2.ClienteCredito != null)
            {
                // For a customer with a non-empty credit account, the overdue-balance text is
                // added to the typed observations. For example, "Entregar lunes" becomes "Entregar
                // lunes", a newline, then that text. Empty or null observations give the balance
                // text alone. Convert.ToString(DBNull.Value) is the empty string, so that test is
                // the same as the "" test.
                if (this.cEncabezadoFactura2.ClienteCredito.CuentaCredito != null && this.cEncabezadoFactura2.ClienteCredito.CuentaCredito != "")
                {
                    if (this.cOpcionesFactura1.Observaciones == "" || this.cOpcionesFactura1.Observaciones == Convert.ToString(System.DBNull.Value) || this.cOpcionesFactura1.Observaciones == null)
                    {
                        observaciones = VerificaSaldosVencidosCuentaCredito(this.cEncabezadoFactura2.ClienteCredito);
                    }
                    else
                    {
                        observaciones = this.cOpcionesFactura1.Observaciones + "\n" + VerificaSaldosVencidosCuentaCredito(this.cEncabezadoFactura2.ClienteCredito);
                    }
                }
                else
                {
                    observaciones = this.cOpcionesFactura1.Observaciones;
                }
            }
            else
            {
                observaciones = this.cOpcionesFactura1.Observaciones;
            }
            try
            {
                // Modifying an existing quote reuses NumeroCotizacion. A new quote passes an empty
                // number. The last argument also differs between the two calls (true versus false).
                if (this.bModificar == true)
                {
                    // The header's ClienteCredito is cloned here even though the code above allows
                    // it to be null. A null value throws NullReferenceException, which the catch
                    // below passes on to Cotizar. Both date arguments call Tools.Now separately,
                    // and the detail collection is built while the arguments are evaluated.
                    cot.AgregarRegistro(this.NumeroCotizacion, soSucursal.NumSucursal, cEncabezadoFactura2.Cliente.Clone(), this.cEncabezadoFactura2.ClienteCredito.Clone(),
                        cEncabezadoFactura2.NombreCliente, Convert.ToInt32(cEncabezadoFactura2.TipoPago), cOpcionesFactura1.CarnetExoneracion,
                        Galnelin.Core.Tools.Now(pscConnection), Galnelin.Core.Tools.Now(pscConnection), cDetalleFactura1.SubTotal, cDetalleFactura1.Descuento,
                        cDetalleFactura1.Impuesto, cDetalleFactura1.Total, observaciones, cEncabezadoFactura2.Atencion,
                        cOpcionesFactura1.CodigoVendedor, this.BuildCotizacionDetalle(), false, Convert.ToInt32(cEncabezadoFactura2.FormaPago),
                        cEncabezadoFactura2.Telefono, cEncabezadoFactura2.Cliente.Telefono2, cEncabezadoFactura2.Cliente.Fax, cEncabezadoFactura2.Celular,
                        cEncabezadoFactura2.CorreoElectronico, true);
                }
                else
                {
                    cot.AgregarRegistro("", soSucursal.NumSucursal, cEncabezadoFactura2.Cliente.Clone(), this.cEncabezadoFactura2.ClienteCredito.Clone(),
                        cEncabezadoFactura2.NombreCliente, Convert.ToInt32(cEncabezadoFactura2.TipoPago), cOpcionesFactura1.CarnetExoneracion,
                        Galnelin.Core.Tools.Now(pscConnection), Galnelin.Core.Tools.Now(pscConnection), cDetalleFactura1.SubTotal, cDetalleFactura1.Descuento,
                        cDetalleFactura1.Impuesto, cDetalleFactura1.Total, observaciones, cEncabezadoFactura2.Atencion,
                        cOpcionesFactura1.CodigoVendedor, this.BuildCotizacionDetalle(), false, Convert.ToInt32(cEncabezadoFactura2.FormaPago),
                        cEncabezadoFactura2.Telefono, cEncabezadoFactura2.Cliente.Telefono2, cEncabezadoFactura2.Cliente.Fax,
                        cEncabezadoFactura2.Celular, cEncabezadoFactura2.CorreoElectronico, false);
                }

                // The optional IDs are set only when their controls hold a real value, because
                // neither null nor DBNull can be converted to int.
                if (this.cOpcionesFactura1.txtClienteExpertoID.Value != null && this.cOpcionesFactura1.txtClienteExpertoID.Value != System.DBNull.Value)
                {
                    cot.Cliente_Experto_ID = System.Convert.ToInt32(this.cOpcionesFactura1.txtClienteExpertoID.Value);
                }

                if (this.cEncabezadoFactura2.TallerClienteExpertoLealtad != null)
                {
                    cot.TallerClienteExpertoLealtad = this.cEncabezadoFactura2.TallerClienteExpertoLealtad;
                }

                if (this.cEncabezadoFactura2.txtClienteExclusivo.Value != null && this.cEncabezadoFactura2.txtClienteExclusivo.Value != System.DBNull.Value)
                {
                    cot.Cliente_Exclusivo_ID = Convert.ToInt32(this.cEncabezadoFactura2.txtClienteExclusivo.Value);
                }

                // Linking the ticket here means a quote saved from a telesales ticket carries that
                // ticket with it.
                if (this.ticket_televentas != null)
                {
                    cot.TicketTeleventasAsociado = this.ticket_televentas;
                }
            }
            catch (NullReferenceException nre)
            {
                // Rethrowing with throw nre starts the exception's stack trace at this line.
                // Cotizar catches it and shows the message.
                throw nre;
            }

            return cot;
        }

        /// <summary>
        /// Genera el detalle de la cotización respectiva
        /// </summary>
        private CotizacionDetalleCollection BuildCotizacionDetalle()
        {
            // Every detail entry gets the same connection as the quote. The entries follow the
            // order of rows in dsCotizacion1.cotizacionesdetalle, not the order shown in the grid.
            CotizacionDetalleCollection det = new CotizacionDetalleCollection(this.pscConnection);
            CotizacionDetalle di;

            foreach (dsCotizacion.cotizacionesdetalleRow rw in dsCotizacion1.cotizacionesdetalle.Rows)
            {
                di = new CotizacionDetalle(this.pscConnection);
                // Each entry gets an empty quote number and its product is taken from the detail
                // control's cache by product code. An empty table gives an empty collection.
                di.AgregarRegistro("", soSucursal.NumSucursal, cDetalleFactura1.ProductosCache.Get(rw.codigoproducto, true), rw.cantidad,
                    rw.descuento, rw.precioventa, rw.descripcion, rw.tipoprecioacordado, rw.costo_producto_especial);
                try
                {
                    // Reading a null column from a typed DataSet row throws. When that happens the
                    // entry keeps whatever promotional flag AgregarRegistro gave it, and the entry
                    // is still added below.
                    di.EsProductoPromocional = rw.es_producto_promocional;
                }
                catch (Exception)
                {
                    //esta pasando cuando los registros son viejos y no reciben este string, por tanto manda null y no hay conversion  
                }
                det.Add(di);
            }

            return det;
        }
        #endregion
    }
}
