/*
 * Validates, assembles and saves an invoice in the new-invoice form, keeping its header, detail
 * and options components in step. IsOk collects messages from the three components, and
 * ValidarCuentaCredito checks a credit customer for past-due accounts and, through
 * ExcedioLimiteCredito, for the credit limit, then either blocks the invoice or asks for
 * authorization. BuildFactura reads the components into a Factura bound to a caller's connection,
 * and FacturaCommit commits the invoice, its detail, the commissions and the quotation before
 * rewriting the descriptions of special lines. The header events copy payment and financing data
 * into the detail component, and customer selection sets the price list and compares the
 * customer's stored billing type with tFacturacion.
 */
using Devart.Data.PostgreSql;
using System;
using System.Data;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Core;
using Infragistics.Win.UltraWinGrid;
namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmFacturacion_Nuevo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true as soon as any grid row has less inventory than its quantity, for example
        /// inventario 3 against cantidad 5; a grid where every row has enough, or an empty grid,
        /// returns false.
        /// </summary>
        private bool verificarProductosSinInventarios(string p_numero_factura)
        {
            foreach (UltraGridRow rowEn in cDetalleFactura1.grdDetalle.Rows)
            {
                // Both cells go through Convert.ToInt32, so a null cell counts as 0, while a
                // DBNull or non-numeric value throws.
                if (Convert.ToInt32(rowEn.Cells["inventario"].Value) < Convert.ToInt32(rowEn.Cells["cantidad"].Value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the Value of an UltraGridCell; any argument whose cast or read throws, including
        /// null or a non-cell object, yields DBNull.Value instead.
        /// </summary>
        private object AsignarColumn(object a)
        {
            try { return ((UltraGridCell)a).Value; }
            catch { return DBNull.Value; }
        }

        private void ImprimirFactura(Factura fFactura)
        {
        }

        /// <summary>
        /// Returns whether invoicing may go ahead for a credit customer. An account flagged
        /// uncollectible with a non-empty account code is refused at once. Otherwise every credit
        /// account of the customer is checked with SaldoVencido_, and the current detail total is
        /// tested against the credit limit. If either check fails, a customer whose account
        /// accumulates points is refused with an error, while any other customer gets an
        /// authorization form whose OK result lets the invoice proceed.
        /// </summary>
        private bool ValidarCuentaCredito(ClienteCredito pclientecredito)
        {
            //Validar si la cuenta esta es una cuenta incobrable.

            if (pclientecredito.CuentaCredito != "" && pclientecredito.Es_Incobrable == true)
            {
                System.Windows.Forms.MessageBox.Show("Esta es una cuenta incobrable y como tiene saldos vencidos no se le puede facturar\nPara mayor informacion consulte a Cuentas x Cobrar!!!", "GALNELIN", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }


            // Reads every credit account linked to the customer code, on the form's shared
            // pscConnection.
            PgSqlCommand pgcomando = new PgSqlCommand("select cuentacredito from public.clientescredito where codigocliente = :codigocliente", pscConnection);
            pgcomando.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = pclientecredito.CodigoCliente;

            PgSqlDataReader pgreader = pgcomando.ExecuteReader();



            string strcuentacredito = "";

            System.Data.DataTable dtCuentaCredito = new System.Data.DataTable("dt");
            dtCuentaCredito.Rows.Clear();
            dtCuentaCredito.Columns.Clear();
            dtCuentaCredito.Columns.Add("cuentacredito");
            // Counts the accounts that SaldoVencido_ reports as past due; below, only whether the
            // count is above zero matters, so one past-due account is enough.
            int cuentacredito = 0;
            object[] row = new object[1];
            row[0] = "";

            while (pgreader.Read())
            {
                strcuentacredito = pgreader.GetString(0);
                if (pclientecredito.SaldoVencido_(strcuentacredito))
                {
                    cuentacredito = cuentacredito + 1;
                    row[0] = strcuentacredito;
                    dtCuentaCredito.Rows.Add(row);
                }
                //Verificar si existe saldos vencidos
            }
            // The reader is closed before the limit query below, which runs on the same
            // connection.
            pgreader.Close();

            bool excedio = false;
            bool saldoven = false;

            if (cuentacredito > 0)
            {
                saldoven = true;
            }

            // Uses the detail component's current Total, so the limit test covers the existing
            // balance plus this invoice.
            excedio = ExcedioLimiteCredito(pclientecredito, cDetalleFactura1.Total);


            if (saldoven || excedio)
            {
                // Accounts that accumulate points get no override path: the error is shown and
                // false is returned.
                if (pclientecredito.Cuenta_Credito_Acumula_Puntos)
                {
                    global::Core.Clases.CajaDialogo.CajaDialogo.Error("Este cliente tiene Saldos Vencidos o Excede el limite de credito, no tiene autorizado facturar, debe primero saldar sus cuentas. Avocar con departamento cobros.");
                    return false;
                }
                else
                {
                    // The authorization form receives both flags, the branch, the user and the
                    // invoice total; only DialogResult.OK lets the invoice go ahead, and any other
                    // result returns false.
                    frmConsultaSaldosClientesCreditoParaAutorizacion f = new frmConsultaSaldosClientesCreditoParaAutorizacion(pscConnection, pclientecredito, soSucursal.NumSucursal, this.sUser, cDetalleFactura1.Total, saldoven, excedio, UserActual);
                    if (f.ShowDialog(this) == DialogResult.OK)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the same past-due check as ValidarCuentaCredito, but on the caller's connection,
        /// and it reports instead of deciding. It returns a message with the customer's name when
        /// any credit account is past due, and an empty string otherwise. The credit limit is not
        /// checked here.
        /// </summary>
        private string VerificaSaldosVencidosCuentaCredito(ClienteCredito pclientecredito, ref PgSqlConnection psConnTMP)
        {
            PgSqlCommand pgcomando = new PgSqlCommand("select cuentacredito from public.clientescredito where codigocliente = :codigocliente", psConnTMP);
            pgcomando.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = pclientecredito.CodigoCliente;
            PgSqlDataReader pgreader = pgcomando.ExecuteReader();

            string strcuentacredito = "";

            System.Data.DataTable dtCuentaCredito = new System.Data.DataTable("dt");
            dtCuentaCredito.Rows.Clear();
            dtCuentaCredito.Columns.Clear();
            dtCuentaCredito.Columns.Add("cuentacredito");
            int cuentacredito = 0;
            object[] row = new object[1];
            row[0] = "";

            while (pgreader.Read())
            {
                strcuentacredito = pgreader.GetString(0);
                if (pclientecredito.SaldoVencido_(strcuentacredito))
                {
                    cuentacredito = cuentacredito + 1;
                    row[0] = strcuentacredito;
                    dtCuentaCredito.Rows.Add(row);
                }
                //Verificar si existe saldos vencidos
            }
            pgreader.Close();

            if (cuentacredito > 0)
            {
                return "El cliente " + pclientecredito.Nombre + " tiene Saldos Vencidos!";
            }
            return "";
        }

        /// <summary>
        /// Decides whether adding totalfactura to the account balance, which is charges minus
        /// credits over all its movements, would pass LimiteCredito. A limit of 0 means no limit
        /// and returns false before the query runs. Example: balance 800, invoice 300 and limit
        /// 1000 give 1100 &gt; 1000, so the result is true, while a total that lands exactly on the
        /// limit is still allowed. An exception from the query or the conversion returns false.
        /// </summary>
        private bool ExcedioLimiteCredito(ClienteCredito cuentacredito, decimal totalfactura)
        {
            // Movements are matched by the account code from CuentaCredito, not by the customer
            // code.
            PgSqlCommand pgcomando = new PgSqlCommand("select sum(movcli.cargo)- sum(movcli.credito) as saldo from public.movimientosclientes movcli where movcli.cuentacredito = :cuentacredito ", pscConnection);
            pgcomando.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = cuentacredito.CuentaCredito;

            try
            {
                if (cuentacredito.LimiteCredito == 0)
                {
                    return false;
                }
                else
                {
                    // An account with no movements makes sum() return NULL, which is taken as a
                    // zero balance.
                    object saldo = pgcomando.ExecuteScalar();
                    if ((saldo == null || saldo == DBNull.Value ? 0m : Convert.ToDecimal(saldo)) + totalfactura > cuentacredito.LimiteCredito)
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        //Metodos de la Factura...

        private void FacturaRollback(Factura fFactura, ComisionVendedor cvComision, ComisionMecanico cmComision, Cotizacion cCotizacion, string sMessage)
        {
            // Only shows sMessage as an error through AlertasSistema.
            AlertasSistema.Error(sMessage);
        }

        /// <summary>
        /// Commits, in order, the invoice, its detail, the seller and mechanic commissions and the
        /// quotation. It then writes the grid's description back onto each special product line and
        /// announces the invoice number. The UPDATE can only change detail rows that already exist,
        /// so it runs after Detalle.Commit. It also relies on fFactura.NumeroFactura being set by
        /// then.
        /// </summary>
        private void FacturaCommit(Factura fFactura, ComisionVendedor cvComision, ComisionMecanico cmComision, Cotizacion cCotizacion, bool bComisionMecanico, ref PgSqlConnection psConnTMP)
        {
            //Guardando datos...

            fFactura.Commit();
            fFactura.Detalle.Commit();
            cvComision.Commit();
            cmComision.Commit();
            cCotizacion.Commit();
            // Ahora nos queda por grabar nuestra facturadetalle.

            foreach (UltraGridRow rowEn in cDetalleFactura1.grdDetalle.Rows)
            {
                PgSqlCommand pgcommandfact = new PgSqlCommand("UPDATE facturasdetalle set descripcion = :description where numerofactura = :numerofact and codigoproducto = :codigoproducto and sucursal = :sucursal;", psConnTMP);
                // Only lines that the detail component reports as special get their free-text grid
                // description written back; other lines keep what the commit stored.
                if (cDetalleFactura1.EsEspecial(rowEn.Cells["codigoproducto"].Value.ToString()) && rowEn.Cells["codigoproducto"].Value != DBNull.Value)
                {
                    pgcommandfact.Parameters.Add("description", PgSqlType.VarChar).Value = rowEn.Cells["descripcion"].Value;
                    pgcommandfact.Parameters.Add("numerofact", PgSqlType.VarChar).Value = fFactura.NumeroFactura;
                    pgcommandfact.Parameters.Add("codigoproducto", PgSqlType.Char).Value = rowEn.Cells["codigoproducto"].Value;
                    pgcommandfact.Parameters.Add("sucursal", PgSqlType.Char).Value = soSucursal.NumSucursal;
                    // A CommandTimeout of 0 lets each update wait with no time limit.
                    pgcommandfact.CommandTimeout = 0;
                    pgcommandfact.ExecuteNonQuery();
                }

            }

            AlertasSistema.Info("Se ha creado la Factura No. " + fFactura.NumeroFactura);
        }


        /// <summary>
        /// Fills a new Factura on the caller's connection from the header, options and detail
        /// components and returns it without committing. The invoice date comes once from
        /// Tools.FacturacionDate for this branch and is used for both the header and the detail
        /// lines built by BuildCotizacionDetalle. The result also carries the expert and exclusive
        /// customer ids, the televentas ticket and the billing type when present.
        /// </summary>
        private Factura BuildFactura(ref PgSqlConnection psConnTMP)
        {
            // The exchange rate passed to the invoice is always an empty string.
            string sTasaCambio = "";
            DateTime dtFechaFactura;

            sTasaCambio = "";
            dtFechaFactura = Tools.FacturacionDate(ref psConnTMP, soSucursal.NumSucursal);

            // The Factura, the invoice date and the detail collection all work through the same
            // psConnTMP.
            Factura fFactura = new Factura(ref psConnTMP);
            try
            {
                int tipopago = 0;

                // A CCP invoice always records payment type 2 whatever the header shows; otherwise
                // the header's TipoPago is converted to an int.
                if (Pro_Es_Factura_CCP == true)
                {
                    tipopago = 2;
                }
                else
                {
                    tipopago = Convert.ToInt32(cEncabezadoFactura2.TipoPago);
                }


                // Arguments are positional and several neighbours share a type, so a reordering
                // would still compile but pass values into the wrong parameters. The empty string
                // after OrdenCompra and the false after Observaciones are fixed values.
                fFactura.AgregarRegistro
                (
                        sTasaCambio,
                        soSucursal.NumSucursal,
                        cEncabezadoFactura2.Cliente,
                        cEncabezadoFactura2.ClienteCredito,
                        cEncabezadoFactura2.NombreCliente,
                        tipopago,
                        cEncabezadoFactura2.OrdenCompra,
                        "",
                        cOpcionesFactura1.CarnetExoneracion,
                        cOpcionesFactura1.TipoDocumentoExoneracion,
                        dtFechaFactura,
                        cOpcionesFactura1.DiasPlazo,
                        cDetalleFactura1.SubTotal,
                        cDetalleFactura1.Descuento,
                        cDetalleFactura1.Impuesto,
                        cDetalleFactura1.Total,
                        sNumeroCotizacion,
                        cOpcionesFactura1.Observaciones,
                        false,
                        cEncabezadoFactura2.Atencion,
                        Convert.ToInt32(cEncabezadoFactura2.FormaPago),
                        cEncabezadoFactura2.Telefono,
                        cEncabezadoFactura2.Cliente.Telefono2,
                        cEncabezadoFactura2.Cliente.Fax,
                        cEncabezadoFactura2.Celular,
                        cEncabezadoFactura2.CorreoElectronico,
                        cEncabezadoFactura2.Cliente.Email,
                        cEncabezadoFactura2.NumeroPedido,
                        cEncabezadoFactura2.NumeroPedidoReferenciaInterna,
                        cEncabezadoFactura2.NumFinanciamiento,
                        cEncabezadoFactura2.CodEmisor,
                        cEncabezadoFactura2.nombreUsuarioCliente,
                        cEncabezadoFactura2.passwordUsuarioCliente
                 , BuildCotizacionDetalle(ref psConnTMP).CrearFacturaDetalleCollection(dtFechaFactura, ref psConnTMP)
                );



                //ACTUALIZ3O LOS DATOS DEL CLIENTE EXPERTO
                if (cOpcionesFactura1.txtClienteExpertoID.Value != null && cOpcionesFactura1.txtClienteExpertoID.Value != DBNull.Value)
                {
                    // Set only when the options box holds a value; null or DBNull leave the
                    // property as Factura initialised it.
                    fFactura.Cliente_Experto_ID = Convert.ToInt32(cOpcionesFactura1.txtClienteExpertoID.Value);
                }
                //ACTUALIZO LOS DATOS DEL CLIENTE EXCLUSIVO
                if (cDetalleFactura1.ClienteExclusivo > 0)
                {
                    // Set only for a positive exclusive-customer id; zero or negative leaves the
                    // property unchanged.
                    fFactura.Cliente_Exclusivo_ID = Convert.ToInt32(cDetalleFactura1.ClienteExclusivo);
                }



            }
            catch (System.NullReferenceException error)
            {
                throw error;
            }


            // A televentas ticket is attached only when one is held by the form.
            if (ticket_televentas != null)
            {
                fFactura.TicketTeleventasAsociado = ticket_televentas;
            }

            // Stores the enum member's name, for example Mayorista, as text rather than its
            // number.
            fFactura.TipoFacturacion = tFacturacion.ToString();

            return fFactura;
        }

        /// <summary>
        /// Asks the header, detail and options components in turn to validate, each able to append
        /// to the shared message. Because || short-circuits, once one component fails the later
        /// ones are not asked, so the error lists only the first failing component's reasons.
        /// </summary>
        private bool IsOk()
        {
            string sMessage = "";

            if (!cEncabezadoFactura2.IsOk(ref sMessage) || !cDetalleFactura1.IsOk(ref sMessage) || !cOpcionesFactura1.IsOk(ref sMessage))
            {
                AlertasSistema.Error("En este momento no puede Cotizar o Facturar hacen falta algunos datos importantes:\n" + sMessage);
                return false;
            }
            return true;
        }

        #region EVENTOS DE LOS COMPONENTES


        private void cHeaderFactura1_TipoFacturaChanged()
        {
            // The detail's invoice type is taken from the header's FormaPago through an enum cast,
            // so the numeric values of the two enums must line up.
            cDetalleFactura1.TipoFactura = (Tools.TiposFactura)this.cEncabezadoFactura2.FormaPago;
        }

        /// <summary>
        /// Copies the header's TipoPago into the detail. Only for TarjetaExtraFinanciamiento does
        /// it also copy the issuer code, interest rate and number of months; for other payment
        /// types the detail keeps the financing values it last received.
        /// </summary>
        private void cHeaderFactura1_FormaPagoChanged()
        {
            cDetalleFactura1.TipoPago = (Tools.TiposPago)cEncabezadoFactura2.TipoPago;
            if ((Tools.TiposPago)cEncabezadoFactura2.TipoPago == Tools.TiposPago.TarjetaExtraFinanciamiento)
            {
                cDetalleFactura1.CodigoEmisorExtraF = cEncabezadoFactura2.CodigoEmisorExtraF;
                cDetalleFactura1.TasaInteresExtraF = cEncabezadoFactura2.TasaInteresExtraF;
                cDetalleFactura1.NumMesesExtraF = cEncabezadoFactura2.NumMeses;
            }
        }

        /// <summary>
        /// Handles a customer pick in the header. For any code other than 99X-99, it passes the
        /// credit account to the detail and options components, resolves the customer code, asks
        /// about a special price list, stores strCodigoCliente and compares billing types through
        /// VerificarTipoFacturacion0. For every customer, 99X-99 included, the seller code comes
        /// from the credit data: an empty code leaves the seller field editable, otherwise the
        /// field is locked and the term days are filled in.
        /// </summary>
        private void cHeaderFactura1_ClienteSeleccionado()
        {
            if (cEncabezadoFactura2.CodigoCliente != "99X-99")
            {

                cDetalleFactura1.CuentaCredito = cEncabezadoFactura2.ClienteCredito.CuentaCredito;
                cOpcionesFactura1.ccClienteCredito = cEncabezadoFactura2.ClienteCredito;

                // The header's CodigoCliente is matched against cuentacredito, and the lookup
                // returns the customer code used for prices and billing type. A matching row is
                // required: with none, ExecuteScalar yields null and the ToString call throws.
                PgSqlCommand pgconsultacodigo = new PgSqlCommand("select codigocliente from public.clientescredito where cuentacredito = :codigo", pscConnection);
                pgconsultacodigo.Parameters.Add("codigo", PgSqlType.Char).Value = cEncabezadoFactura2.CodigoCliente;
                string codigocliente = pgconsultacodigo.ExecuteScalar().ToString();

                PgSqlCommand pgconsultacodigoenprecio = new PgSqlCommand("select cliente from public.tipo_precio where cliente = :codigo", pscConnection);
                pgconsultacodigoenprecio.Parameters.Add("codigo", PgSqlType.Char).Value = codigocliente;
                // Any row in tipo_precio for this customer means a special list exists; only
                // whether a result comes back is checked.
                var esta = pgconsultacodigoenprecio.ExecuteScalar();
                // A customer without a list, declining, failing the password form or cancelling
                // the list picker leaves both price types at 0.
                codigotipoprecio = 0;
                cDetalleFactura1.CodigoTipoPrecio = 0;
                if (esta != null)
                {
                    // Two dialogs gate a special list: fForm must return OK, and then the list
                    // picker must return OK, before codigotipoprecio and the detail's
                    // CodigoTipoPrecio take the chosen list.
                    if (AlertasSistema.Question("Este Cliente tiene una lista de precios especiales !!!!\nUsted no tiene permisos para dar precios especiales!!!\n Desea ingresar clave?") == DialogResult.Yes)
                    {
                        if (fForm.ShowDialog() == DialogResult.OK)
                        {
                            frmSeleccionarListaPreciosEspeciales f = new frmSeleccionarListaPreciosEspeciales(pscConnection, codigocliente);
                            if (f.ShowDialog() == DialogResult.OK)
                            {
                                codigotipoprecio = Convert.ToInt32(f.cmblista.Value);
                                cDetalleFactura1.CodigoTipoPrecio = Convert.ToInt32(f.cmblista.Value);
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

                // strCodigoCliente holds the resolved customer code, not the account code shown in
                // the header.
                strCodigoCliente = codigocliente;
                // Runs after the price-list step, on the resolved customer code; it may call
                // borrado if the user declines to continue.
                VerificarTipoFacturacion0(codigocliente);
            }

            cOpcionesFactura1.txtCodigoVendedor.Text = cEncabezadoFactura2.ClienteCredito.CodigoVendedor;
            if (cOpcionesFactura1.txtCodigoVendedor.Text == "")
            {
                cOpcionesFactura1.txtCodigoVendedor.Enabled = true;
            }
            else
            {
                cOpcionesFactura1.txtCodigoVendedor.Enabled = false;
                // Term days are filled only when a seller code exists; when the seller field is
                // editable, txtDias keeps its current value.
                cOpcionesFactura1.txtDias.Value = cEncabezadoFactura2.ClienteCredito.DiasPlazo;
            }
        }

       
        /// <summary>
        /// Compares the customer's stored tipofacturacion with tFacturacion and asks for a password
        /// on a mismatch. Answering Yes runs PedirAutorizacion, and answering No shows a suggestion
        /// and calls borrado. A matching pair, or any stored value other than 1, 2 or 3, does
        /// nothing.
        /// </summary>
        private void VerificarTipoFacturacion1(string CodigoCliente)
        {
            PgSqlCommand pgcomando = new PgSqlCommand("select tipofacturacion from public.clientes where codigocliente = :codigocliente", pscConnection);
            pgcomando.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = CodigoCliente;
            int tipoactual = 0;

            try
            {
                // A null scalar converts to 0, and a DBNull value or a failed query is caught,
                // leaving 0; either way the switch falls to default.
                tipoactual = Convert.ToInt32(pgcomando.ExecuteScalar());
            }
            catch (Exception ex)
            {

            }

            // Type 1 pairs with Detallista, 2 with Flota and 3 with Mayorista; a matching pair
            // breaks out without any prompt.
            switch (tipoactual)
            {
                case 1:
                    if (tFacturacion == Tools.TipoFacturacion.Detallista)
                    {
                        break;
                    }
                    if (tFacturacion == Tools.TipoFacturacion.Flota)
                    {
                        DialogResult dr1 = System.Windows.Forms.MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente DETALLE y usted esta facturando como FLOTA\nPara continuar debe ingresar clave!!!\nIngresar clave?", "GALNELIN", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        switch (dr1)
                        {
                            case System.Windows.Forms.DialogResult.Yes:
                                PedirAutorizacion();
                                break;
                            case System.Windows.Forms.DialogResult.No:
                                System.Windows.Forms.MessageBox.Show("Sugerencia:\nCambie el tipo de facturacion");
                                borrado();
                                break;
                        }
                    }
                    else
                    {
                        // Any billing type other than Detallista or Flota reaches this branch and
                        // is named Mayorista in the message.
                        DialogResult dr = System.Windows.Forms.MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente DETALLE y usted esta facturando como Mayorista\nPara continuar debe ingresar clave!!!\nIngresar clave?", "GALNELIN", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        switch (dr)
                        {
                            case System.Windows.Forms.DialogResult.Yes:
                                PedirAutorizacion();
                                break;
                            case System.Windows.Forms.DialogResult.No:
                                System.Windows.Forms.MessageBox.Show("Sugerencia:\nCambie el tipo de facturacion");
                                borrado();
                                break;
                        }
                    }

                    break;
                case 2:
                    {
                        if (tFacturacion == Tools.TipoFacturacion.Flota)
                        {
                            break;
                        }
                        if (tFacturacion == Tools.TipoFacturacion.Detallista)
                        {
                            DialogResult dr1 = System.Windows.Forms.MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente FLOTA y usted esta facturando como DETALLE\nPara continuar debe ingresar clave!!!\nIngresar clave?", "GALNELIN", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            switch (dr1)
                            {
                                case System.Windows.Forms.DialogResult.Yes:
                                    PedirAutorizacion();
                                    break;
                                case System.Windows.Forms.DialogResult.No:
                                    System.Windows.Forms.MessageBox.Show("Sugerencia:\nCambie el tipo de facturacion");
                                    borrado();
                                    break;
                            }

                        }
                        else
                        {
                            // Any billing type other than Flota or Detallista reaches this branch
                            // and is named MAYORISTA in the message.
                            DialogResult dr = System.Windows.Forms.MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente FLOTA y usted esta facturando como MAYORISTA\nPara continuar debe ingresar clave!!!\nIngresar clave?", "GALNELIN", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            switch (dr)
                            {
                                case System.Windows.Forms.DialogResult.Yes:
                                    PedirAutorizacion();
                                    break;
                                case System.Windows.Forms.DialogResult.No:
                                    System.Windows.Forms.MessageBox.Show("Sugerencia:\nCambie el tipo de facturacion");
                                    borrado();
                                    break;
                            }
                        }
                    }
                    break;

                case 3:
                    if (tFacturacion == Tools.TipoFacturacion.Mayorista)
                    {
                        break;
                    }
                    if (tFacturacion == Tools.TipoFacturacion.Detallista)
                    {
                        DialogResult dr1 = System.Windows.Forms.MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente MAYORISTA y usted esta facturando como DETALLE\nPara continuar debe ingresar clave!!!\nIngresar clave?", "GALNELIN", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        switch (dr1)
                        {
                            case System.Windows.Forms.DialogResult.Yes:
                                PedirAutorizacion();
                                break;
                            case System.Windows.Forms.DialogResult.No:
                                System.Windows.Forms.MessageBox.Show("Sugerencia:\nCambie el tipo de facturacion");
                                borrado();
                                break;
                        }
                    }
                    else
                    {
                        // Any billing type other than Mayorista or Detallista reaches this branch
                        // and is named FLOTA in the message.
                        DialogResult dr = System.Windows.Forms.MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente MAYORISTA y usted esta facturando como FLOTA\nPara continuar debe ingresar clave!!!\nIngresar clave?", "GALNELIN", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        switch (dr)
                        {
                            case System.Windows.Forms.DialogResult.Yes:
                                PedirAutorizacion();
                                break;
                            case System.Windows.Forms.DialogResult.No:
                                System.Windows.Forms.MessageBox.Show("Sugerencia:\nCambie el tipo de facturacion");
                                borrado();
                                break;
                        }
                    }
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Uses the same type pairing as VerificarTipoFacturacion1, but on a mismatch it only asks
        /// whether to continue, with No as the default button. Yes continues without a password,
        /// and No calls borrado.
        /// </summary>
        private void VerificarTipoFacturacion0(string CodigoCliente)
        {
            PgSqlCommand pgcomando = new PgSqlCommand("select tipofacturacion from public.clientes where codigocliente = :codigocliente", pscConnection);
            pgcomando.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = CodigoCliente;
            int tipoactual = 0;

            try
            {
                tipoactual = Convert.ToInt32(pgcomando.ExecuteScalar());
            }
            catch (Exception ex)
            {

            }

            switch (tipoactual)
            {

                case 1:
                    if (tFacturacion == Tools.TipoFacturacion.Detallista)
                    {
                        break;
                    }
                    if (tFacturacion == Tools.TipoFacturacion.Flota)
                    {
                        DialogResult dr1 = System.Windows.Forms.MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente DETALLE y usted esta facturando como FLOTA!!\nContinuar?", "GALNELIN", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                        // A Yes/No box returns only those two results, so this nesting reduces to
                        // calling borrado on No.
                        if (dr1 != DialogResult.Yes)
                        {
                            if (dr1 == DialogResult.No)
                            {
                                borrado();
                            }
                        }
                    }
                    else
                    {
                        DialogResult dr = System.Windows.Forms.MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente DETALLE y usted esta facturando como Mayorista\nContinuar?", "GALNELIN", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                        if (dr != DialogResult.Yes)
                        {
                            if (dr == DialogResult.No)
                            {
                                borrado();
                            }
                        }
                    }
                    break;
                case 2:
                    {
                        if (tFacturacion == Tools.TipoFacturacion.Flota)
                        {
                            break;
                        }
                        if (tFacturacion == Tools.TipoFacturacion.Detallista)
                        {
                            DialogResult dr1 = System.Windows.Forms.MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente FLOTA y usted esta facturando como DETALLE\nContinuar?", "GALNELIN", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                            if (dr1 != DialogResult.Yes)
                            {
                                if (dr1 == DialogResult.No)
                                {
                                    borrado();
                                }

                            }
                        }
                        else
                        {
                            DialogResult dr = System.Windows.Forms.MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente FLOTA y usted esta facturando como MAYORISTA\nContinuar?", "GALNELIN", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                            if (dr != DialogResult.Yes)
                            {
                                if (dr == DialogResult.No)
                                {
                                    borrado();
                                }
                            }
                        }
                    }
                    break;

                case 3:
                    {
                        if (tFacturacion == Tools.TipoFacturacion.Mayorista)
                        {
                            break;
                        }
                        if (tFacturacion == Tools.TipoFacturacion.Detallista)
                        {
                            DialogResult dr1 = System.Windows.Forms.MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente MAYORISTA y usted esta facturando como DETALLE\nContinuar?", "GALNELIN", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                            if (dr1 != DialogResult.Yes)
                            {
                                if (dr1 == DialogResult.No)
                                {
                                    borrado();
                                }
                            }
                        }
                        else
                        {
                            DialogResult dr = System.Windows.Forms.MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente MAYORISTA y usted esta facturando como FLOTA\nContinuar?", "GALNELIN", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                            if (dr != DialogResult.Yes)
                            {
                                if (dr == DialogResult.No)
                                {
                                    borrado();
                                }
                            }
                        }
                    }
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Shows fForm; any result other than OK shows a suggestion and runs the cmdNuevo_Click
        /// handler with empty event arguments. An OK result returns with nothing else changed.
        /// </summary>
        private void PedirAutorizacion()
        {
            if (fForm.ShowDialog() != DialogResult.OK)
            {
                System.Windows.Forms.MessageBox.Show("Sugerencia cambie el tipo de facturacion");
                cmdNuevo_Click(this, EventArgs.Empty);
                return;
            }
        }

        /// <summary>
        /// Repeats both header-to-detail copies in one step: the FormaPago-to-TipoFactura cast of
        /// cHeaderFactura1_TipoFacturaChanged and the payment and financing copy of
        /// cHeaderFactura1_FormaPagoChanged. After this event the detail matches the header,
        /// whichever change events ran before.
        /// </summary>
        private void cHeaderFactura1_EdicionFinalizada()
        {
            this.cDetalleFactura1.TipoFactura = (Tools.TiposFactura)this.cEncabezadoFactura2.FormaPago;
            this.cDetalleFactura1.TipoPago = (Tools.TiposPago)this.cEncabezadoFactura2.TipoPago;
            if ((Tools.TiposPago)cEncabezadoFactura2.TipoPago == Tools.TiposPago.TarjetaExtraFinanciamiento)
            {
                cDetalleFactura1.CodigoEmisorExtraF = cEncabezadoFactura2.CodigoEmisorExtraF;
                cDetalleFactura1.TasaInteresExtraF = cEncabezadoFactura2.TasaInteresExtraF;
                cDetalleFactura1.NumMesesExtraF = cEncabezadoFactura2.NumMeses;
            }
        }





        #endregion
    }

}
