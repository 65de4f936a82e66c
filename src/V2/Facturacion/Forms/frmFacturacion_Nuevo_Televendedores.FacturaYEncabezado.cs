/*
 * Builds, checks and saves an invoice from three child controls: the header (cEncabezadoFactura2),
 * the detail grid (cDetalleFactura1) and the options panel (cOpcionesFactura1), all reading and
 * writing through the shared pscConnection for the branch in soSucursal. IsOk validates the three
 * controls, BuildFactura copies their values into a Factura, and FacturaCommit saves it with its
 * commissions and quotation, then rewrites descriptions of special lines. Header events keep the
 * detail control's payment fields and the customer's price list in step, and compare the
 * customer's stored billing type with tFacturacion. RecuperarCotizacion loads a quotation into all
 * three controls and sets sNumeroCotizacion, which BuildFactura later passes on. The explorer-bar
 * handler dispatches menu items, including the re-invoicing path that sets EsRefacturacion, which
 * shifts the invoice date in BuildFactura by one second.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Galnelin.Bodega;
using Galnelin.Core;
using static Galnelin.Core.Tools;
using Infragistics.Win.UltraWinTabControl;
using Ventas;
using AlertasSistema = Galnelin.Core.AlertasSistema;
using Devart.Data.PostgreSql;
using System.Drawing.Imaging;
using Infragistics.Win;
using System.Data.OleDb;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Excel;
using Galnelin.BaseDatos.OCA;
using Galnelin.Core.Conexion;
using Core.Lealtad.Clases;
using Reportes.Facturacion;
using Galnelin.Core.Televentas;
using DialogoCore = Galnelin.Core.Dialogos;
using CajaDialogo = Core.Clases.CajaDialogo.CajaDialogo;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmFacturacion_Nuevo_Televendedores : Form
    {
        /// <summary>
        /// Saves in a fixed order: the invoice header, then its detail collection, the vendor
        /// commission, the mechanic commission and the quotation. After that, every grid row whose
        /// product code EsEspecial accepts has its stored description overwritten with the text
        /// typed in the grid. Each update is keyed on fFactura.NumeroFactura, the product code and
        /// the branch. If two grid rows share a special code, each update hits every stored line
        /// with that code, so the description of the last such row is the one that remains.
        /// </summary>
        private void FacturaCommit(Factura fFactura, ComisionVendedor cvComision, ComisionMecanico cmComision, Cotizacion cCotizacion, bool bComisionMecanico)
        {
            fFactura.Commit();
            fFactura.Detalle.Commit();
            cvComision.Commit();
            cmComision.Commit();
            cCotizacion.Commit();

            foreach ( UltraGridRow Fila in ( cDetalleFactura1.grdDetalle ).Rows )
            {
                PgSqlCommand scmCommand = new PgSqlCommand("UPDATE facturasdetalle set descripcion = :description where numerofactura = :numerofact and codigoproducto = :codigoproducto and sucursal = :sucursal;", pscConnection);
                // Rows whose code EsEspecial rejects are skipped, and the command built for them
                // is never run.
                if(cDetalleFactura1.EsEspecial(Fila.Cells["codigoproducto"].Value.ToString()) && Fila.Cells["codigoproducto"].Value != DBNull.Value)
                {
                    scmCommand.Parameters.Add("description", PgSqlType.VarChar).Value = Fila.Cells["descripcion"].Value;
                    scmCommand.Parameters.Add("numerofact", PgSqlType.VarChar).Value = fFactura.NumeroFactura;
                    scmCommand.Parameters.Add("codigoproducto", PgSqlType.Char).Value = Fila.Cells["codigoproducto"].Value;
                    scmCommand.Parameters.Add("sucursal", PgSqlType.Char).Value = soSucursal.NumSucursal;
                    scmCommand.ExecuteNonQuery();
                } 
            }
            // The success message is shown only after all commits and updates have finished; any
            // exception thrown above prevents it.
            AlertasSistema.Exclamation("Se ha creado la Factura No. " + fFactura.NumeroFactura);
        }

        /// <summary>
        /// Builds an uncommitted Factura from the current contents of the header, detail and
        /// options controls. Nothing is saved here; the caller passes the result to FacturaCommit.
        /// The required data goes positionally into AgregarRegistro. The loyalty, exclusive-client
        /// and ticket fields are then set only when their sources hold a value. The billing type is
        /// set last.
        /// </summary>
        private Factura BuildFactura(  )
        {
            string sCodigoVendedor = "";
            sCodigoVendedor = "";
            // One date, read through Tools.FacturacionDate for this branch, is used for both the
            // header and the detail lines, so the two always carry the same timestamp.
            DateTime dtFecha = Tools.FacturacionDate(ref pscConnection, soSucursal.NumSucursal);
            Factura fFactura = new Factura(ref pscConnection);
            try
            {
                // The payment-type argument is forced to 2 whenever Pro_Es_Factura_CCP is true,
                // regardless of the header's choice. When EsRefacturacion is set, both the header
                // date and the detail date become dtFecha plus one second, for example 10:00:00
                // becomes 10:00:01. The detail collection comes from BuildCotizacionDetalle and is
                // converted with that same date.
                fFactura.AgregarRegistro(
                    sCodigoVendedor,
                    soSucursal.NumSucursal,
                    this.cEncabezadoFactura2.Cliente,
                    this.cEncabezadoFactura2.ClienteCredito,
                    this.cEncabezadoFactura2.NombreCliente,
                    Pro_Es_Factura_CCP ? 2 :  Convert.ToInt32( this.cEncabezadoFactura2.TipoPago ),
                    this.cEncabezadoFactura2.OrdenCompra,
                    "",
                    this.cOpcionesFactura1.CarnetExoneracion,
                    this.cOpcionesFactura1.TipoDocumentoExoneracion,
                    (this.EsRefacturacion) ? dtFecha.AddSeconds(1) : dtFecha,
                    this.cOpcionesFactura1.DiasPlazo,
                    this.cDetalleFactura1.SubTotal,
                    this.cDetalleFactura1.Descuento,
                    this.cDetalleFactura1.Impuesto,
                    this.cDetalleFactura1.Total,
                    this.sNumeroCotizacion,
                    this.cOpcionesFactura1.Observaciones,
                    false,
                    this.cEncabezadoFactura2.Atencion,
                    Convert.ToInt32( this.cEncabezadoFactura2.FormaPago ),
                    this.cEncabezadoFactura2.Telefono,
                    this.cEncabezadoFactura2.Cliente.Telefono2,
                    this.cEncabezadoFactura2.Cliente.Fax,
                    this.cEncabezadoFactura2.Celular,
                    this.cEncabezadoFactura2.CorreoElectronico,
                    this.BuildCotizacionDetalle().CrearFacturaDetalleCollection((this.EsRefacturacion) ? dtFecha.AddSeconds(1) : dtFecha, ref pscConnection)
                    );

                // The expert-client id is copied only when the text box holds something other than
                // null or DBNull. Convert.ToInt32 throws if that value is not numeric.
                if ( cOpcionesFactura1.txtClienteExpertoID.Value != null &&
                    cOpcionesFactura1.txtClienteExpertoID.Value != DBNull.Value )
                {
                    fFactura.Cliente_Experto_ID = Convert.ToInt32(cOpcionesFactura1.txtClienteExpertoID.Value);
                }

                // The header's loyalty object is cast to TallerClienteExperto. Both the object
                // itself and its TallerID are stored on the invoice.
                if ( cEncabezadoFactura2.TallerClienteExpertoLealtad != null )
                {
                    fFactura.TallerClienteExpertoLealtad = (TallerClienteExperto) cEncabezadoFactura2.TallerClienteExpertoLealtad;
                    fFactura.TallerID_Experto = ( ( TallerClienteExperto ) cEncabezadoFactura2.TallerClienteExpertoLealtad ).TallerID;
                }

                // Only a positive exclusive-client id is copied. Zero or a negative value leaves
                // Cliente_Exclusivo_ID untouched.
                if ( cDetalleFactura1.ClienteExclusivo > 0 )
                {                    
                    fFactura.Cliente_Exclusivo_ID = Convert.ToInt32( cDetalleFactura1.ClienteExclusivo );
                }

                //  Asociamos informacion del Ticket.
                if ( ticket_televentas != null )
                {
                    fFactura.TicketTeleventasAsociado = this.ticket_televentas;
                }

            }
            catch (NullReferenceException nre)
            {
                throw nre;
            }

            // Set outside the try, so it runs on every successful build. Enum ToString stores the
            // member name, for example "Flota".
            fFactura.TipoFacturacion = tFacturacion.ToString();

            return fFactura;
        }

        /// <summary>
        /// Validates the header, then the detail, then the options, and stops at the first control
        /// that fails, showing the text that control reported. The same strErrores string is passed
        /// by ref to each control, so a later message also carries whatever text an earlier check
        /// left in it.
        /// </summary>
        private bool IsOk()
        {
            string strErrores = "";

            if (!cEncabezadoFactura2.IsOk(ref strErrores))
            {
                AlertasSistema.Error("En este momento no puede Cotizar o Facturar hacen falta algunos datos importantes:\n" + strErrores);
                return (false);
            }
            if (!cDetalleFactura1.IsOk(ref strErrores))
            {
                AlertasSistema.Error("En este momento no puede Cotizar o Facturar hacen falta algunos datos importantes:\n" + strErrores);
                return (false);
            }

            if (!cOpcionesFactura1.IsOk(ref strErrores))
            {
                AlertasSistema.Error("En este momento no puede Cotizar o Facturar hacen falta algunos datos importantes:\n" + strErrores);
                return (false);
            }



            return (true);
        }


        /// <summary>
        /// Copies the header's FormaPago value, cast to TiposFactura, into the detail control's
        /// TipoFactura.
        /// </summary>
        private void cHeaderFactura1_TipoFacturaChanged()
        {
            cDetalleFactura1.TipoFactura = (TiposFactura)cEncabezadoFactura2.FormaPago;
        }

        /// <summary>
        /// Copies the header's TipoPago value, cast to TiposPago, into the detail control's
        /// TipoPago.
        /// </summary>
        private void cHeaderFactura1_FormaPagoChanged()
        {
            cDetalleFactura1.TipoPago = (TiposPago)cEncabezadoFactura2.TipoPago;
        }

        /// <summary>
        /// Runs when the header selects a customer. For any code other than "99X-99", it passes the
        /// credit account to the detail and options controls and resolves the customer code from
        /// clientescredito. It then offers a special price list if one exists and checks the
        /// billing type with VerificarTipoFacturacion0. The vendor-code handling at the end runs
        /// for every customer, including "99X-99".
        /// </summary>
        private void cHeaderFactura1_ClienteSeleccionado()
        {
            if (cEncabezadoFactura2.CodigoCliente != "99X-99")
            {
                cDetalleFactura1.CuentaCredito = cEncabezadoFactura2.ClienteCredito.CuentaCredito;
                cOpcionesFactura1.ccClienteCredito = cEncabezadoFactura2.ClienteCredito;

                // The header code is looked up as a credit account to find the customer code.
                // ExecuteScalar returns null when no row matches, which becomes an empty code.
                PgSqlCommand pcNuevo = new PgSqlCommand("select codigocliente from public.clientescredito where cuentacredito = :codigo", pscConnection);
                pcNuevo.Parameters.Add("codigo", PgSqlType.Char).Value = cEncabezadoFactura2.CodigoCliente;
                string novo = Convert.ToString(pcNuevo.ExecuteScalar());

                // Any row in tipo_precio for the resolved code means a special price list exists.
                // Both price-list codes are reset to 0 first, so a list chosen for a previous
                // customer does not carry over.
                PgSqlCommand pcCliente = new PgSqlCommand("select cliente from public.tipo_precio where cliente = :codigo", pscConnection);
                pcCliente.Parameters.Add("codigo", PgSqlType.Char).Value = novo;
                this.codigotipoprecio = 0;
                cDetalleFactura1.CodigoTipoPrecio = 0;
                if (pcCliente.ExecuteScalar() != null)
                {
                   // Three confirmations must all succeed before a list is applied: the question
                   // must be answered Yes, the fForm dialog must return OK, and a list must be
                   // chosen and confirmed. Every other outcome leaves codigotipoprecio at 0.
                   if(AlertasSistema.Question("Este Cliente tiene una lista de precios especiales !!!!\nUsted no tiene permisos para dar precios especiales!!!\n Desea ingresar clave?") == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (fForm.ShowDialog() == DialogResult.OK)
                        {
                            // The selection form receives the resolved customer code novo, not the
                            // header code.
                            frmSeleccionarListaPreciosEspeciales f = new frmSeleccionarListaPreciosEspeciales(pscConnection, novo);
                            if (f.ShowDialog() == DialogResult.OK)
                            {
                                // If the combo holds no value, Convert.ToInt32 of null gives 0,
                                // which is the same as having no list.
                                codigotipoprecio = Convert.ToInt32(f.cmblista.Value);
                                // Only the OK branch sets the detail's CodigoTipoPrecio. The
                                // cancel paths leave it at the 0 set before the check.
                                cDetalleFactura1.CodigoTipoPrecio = Convert.ToInt32(f.cmblista.Value);//id de producto precio asociado al tipo de precio
                            } else {
                                this.codigotipoprecio = 0;
                            }
                        }
                        else
                        {
                             this.codigotipoprecio = 0 ;
                        }
                    }//fin de si desea ingresar
                    else
                    {
                         this.codigotipoprecio = 0;
                    }
                }//fin de if pcCliente!= null
                // strCodigoCliente takes the resolved code, which is empty when no credit account
                // matched the header code.
                this.strCodigoCliente = novo;
                // VerificarTipoFacturacion0 receives the resolved code, so an empty code finds no
                // customer and skips the billing-type check.
                VerificarTipoFacturacion0(novo);
            }//FIN DE SI NO ES CF
           
            // When the customer has a vendor code, it is shown and the field is locked, and the
            // credit terms' DiasPlazo is copied into the options panel. An empty vendor code
            // unlocks the field so the operator can type one.
            cOpcionesFactura1.txtCodigoVendedor.Text = cEncabezadoFactura2.ClienteCredito.CodigoVendedor;

            if (cOpcionesFactura1.txtCodigoVendedor.Text == "")
            {
                cOpcionesFactura1.txtCodigoVendedor.Enabled = true;
            }
            else
            {
                cOpcionesFactura1.txtCodigoVendedor.Enabled = false;
                cOpcionesFactura1.txtDias.Value = cEncabezadoFactura2.ClienteCredito.DiasPlazo;
            }           
        }

        /// <summary>
        /// Compares the customer's tipofacturacion against tFacturacion. A stored value of 1 pairs
        /// with Detallista, 2 with Flota and 3 with Mayorista. On a match nothing happens. On a
        /// mismatch the user is asked whether to enter a password: Yes calls PedirAutorizacion, and
        /// No shows a suggestion and calls borrado.
        /// </summary>
        private void VerificarTipoFacturacion1(string CodigoCliente)
        {
            PgSqlCommand pcCliente = new PgSqlCommand("select tipofacturacion from public.clientes where codigocliente = :codigocliente", pscConnection);
            pcCliente.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = CodigoCliente;
            int tcliente=0;
            try
            {
                // A null scalar converts to 0. A DBNull or non-numeric value throws and the
                // exception is swallowed, which also leaves 0. Either way the switch falls to
                // default and no check is made.
                tcliente = Convert.ToInt32(pcCliente.ExecuteScalar());

            }
            catch (Exception)
            {

            }
            switch (tcliente)
            {
                case 1:
                    if (tFacturacion == TipoFacturacion.Detallista)
                    {
                        goto default;
                    }
                    else
                    {
                        // The else branch is reached for any tFacturacion other than Detallista or
                        // Flota, and its message names Mayorista.
                        if (tFacturacion == TipoFacturacion.Flota)
                        {
                            DialogResult result = MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente DETALLE y usted esta facturando como FLOTA\n" +
                            "Para continuar debe ingresar clave!!!\n" +
                            "Ingresar clave?",
                            "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                            // A Yes/No message box can only return Yes or No, so these two cases
                            // cover every result.
                            switch (result)
                            {
                                case DialogResult.Yes:
                                    PedirAutorizacion();
                                    break;
                                case DialogResult.No:
                                    MessageBox.Show("Sugerencia:\nCambie el tipo de facturacion");
                                    this.borrado();
                                    break;
                            }

                        }
                        else
                        {
                            DialogResult result = MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente DETALLE y usted esta facturando como Mayorista\n" +
                           "Para continuar debe ingresar clave!!!\n" +
                           "Ingresar clave?",
                           "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                            switch (result)
                            {
                                case DialogResult.Yes:
                                    PedirAutorizacion();
                                    break;
                                case DialogResult.No:
                                    MessageBox.Show("Sugerencia:\nCambie el tipo de facturacion");
                                    this.borrado();
                                    break;
                            }
                        }

                    }
                    break;
                case 2:
                    if (tFacturacion == TipoFacturacion.Flota)
                    {
                        goto default;
                    }
                    else
                    {
                        // For a Flota customer, any mode other than Flota or Detallista reaches
                        // the else branch, whose message names Mayorista.
                        if (tFacturacion == TipoFacturacion.Detallista)
                        {


                            DialogResult result = MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente FLOTA y usted esta facturando como DETALLE\n" +
                                "Para continuar debe ingresar clave!!!\n" +
                                "Ingresar clave?",
                                "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                            switch (result)
                            {
                                case DialogResult.Yes:
                                    PedirAutorizacion();
                                    break;
                                case DialogResult.No:
                                    MessageBox.Show("Sugerencia:\nCambie el tipo de facturacion");
                                    this.borrado();
                                    break;
                            }

                        }
                        else
                        {

                            DialogResult result = MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente FLOTA y usted esta facturando como MAYORISTA\n" +
                                "Para continuar debe ingresar clave!!!\n" +
                                "Ingresar clave?",
                                "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                            switch (result)
                            {
                                case DialogResult.Yes:
                                    PedirAutorizacion();
                                    break;
                                case DialogResult.No:
                                    MessageBox.Show("Sugerencia:\nCambie el tipo de facturacion");
                                    this.borrado();
                                    break;
                            }
                        }

                    }
                    break;
                case 3:
                    if (tFacturacion == TipoFacturacion.Mayorista)
                    {
                        goto default;
                    }
                    else
                    {
                        // For a Mayorista customer, any mode other than Mayorista or Detallista
                        // reaches the else branch, whose message names Flota.
                        if (tFacturacion == TipoFacturacion.Detallista)
                        {
                            DialogResult result = MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente MAYORISTA y usted esta facturando como DETALLE\n" +
                             "Para continuar debe ingresar clave!!!\n" +
                             "Ingresar clave?",
                             "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                            switch (result)
                            {
                                case DialogResult.Yes:
                                    PedirAutorizacion();
                                    break;
                                case DialogResult.No:
                                    MessageBox.Show("Sugerencia:\nCambie el tipo de facturacion");
                                    this.borrado();
                                    break;
                            }

                        }
                        else
                        {
                            DialogResult result = MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente MAYORISTA y usted esta facturando como FLOTA\n" +
                                "Para continuar debe ingresar clave!!!\n" +
                                "Ingresar clave?",
                                "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                            switch (result)
                            {
                                case DialogResult.Yes:
                                    PedirAutorizacion();
                                    break;
                                case DialogResult.No:
                                    MessageBox.Show("Sugerencia:\nCambie el tipo de facturacion");
                                    this.borrado();
                                    break;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Uses the same lookup and the same 1/2/3 pairing as VerificarTipoFacturacion1. On a
        /// mismatch it asks only whether to continue and does not ask for a password: Yes leaves
        /// everything as it is, and No calls borrado. This is the variant called when a customer is
        /// selected.
        /// </summary>
        private void VerificarTipoFacturacion0(string CodigoCliente)
        {
            PgSqlCommand pcCliente = new PgSqlCommand("select tipofacturacion from public.clientes where codigocliente = :codigocliente", pscConnection);
            pcCliente.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = CodigoCliente;
            int tcliente = 0;
            try
            {
                // As in the other variant, a missing, DBNull or non-numeric value ends up as 0 and
                // skips the check.
                tcliente = Convert.ToInt32(pcCliente.ExecuteScalar());

            }
            catch (Exception)
            {

            }
            switch (tcliente)
            {
                case 1:
                    if (tFacturacion == TipoFacturacion.Detallista)
                    {
                        goto default;
                    }
                    else
                    {
                        if (tFacturacion == TipoFacturacion.Flota)
                        {
                            // MessageBoxDefaultButton.Button2 makes No the default, so pressing
                            // Enter calls borrado.
                            DialogResult result = MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente DETALLE y usted esta facturando como FLOTA!!\n" +                         
                               "Continuar?",
                               "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                            if (result == DialogResult.Yes)
                            {
                                // The default label only breaks, so jumping there ends the method
                                // with no change.
                                goto default;
                            }
                            if (result == DialogResult.No)
                            {
                                this.borrado();
                            }

                        }
                        else
                        {
                            DialogResult result = MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente DETALLE y usted esta facturando como Mayorista\n" +                          
                          "Continuar?",
                          "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                            if (result == DialogResult.Yes)
                            {
                                goto default;
                            }
                            if (result == DialogResult.No)
                            {
                                this.borrado();
                            }
                        }

                    }
                    break;
                case 2:
                    if (tFacturacion == TipoFacturacion.Flota)
                    {
                        goto default;
                    }
                    else
                    {
                        // For a Flota customer, any mode other than Flota or Detallista falls to
                        // the else branch, which names Mayorista.
                        if (tFacturacion == TipoFacturacion.Detallista)
                        {


                            DialogResult result = MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente FLOTA y usted esta facturando como DETALLE\n" +                              
                               "Continuar?",
                               "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                            if (result == DialogResult.Yes)
                            {
                                goto default;
                            }
                            if (result == DialogResult.No)
                            {
                                this.borrado();
                            }

                        }
                        else
                        {

                            DialogResult result = MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente FLOTA y usted esta facturando como MAYORISTA\n" +
                               "Continuar?",
                               "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                            if (result == DialogResult.Yes)
                            {
                                goto default;
                            }
                            if (result == DialogResult.No)
                            {
                                this.borrado();
                            }
                        }

                    }
                    break;
                case 3:
                    if (tFacturacion == TipoFacturacion.Mayorista)
                    {
                        goto default;
                    }
                    else
                    {
                        if (tFacturacion == TipoFacturacion.Detallista)
                        {


                            DialogResult result = MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente MAYORISTA y usted esta facturando como DETALLE\n" +
                             "Continuar?",
                             "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                            if (result == DialogResult.Yes)
                            {
                                goto default;
                            }
                            if (result == DialogResult.No)
                            {
                                this.borrado();
                            }

                        }
                        else
                        {
                            DialogResult result = MessageBox.Show(cEncabezadoFactura2.NombreCliente + " es un cliente MAYORISTA y usted esta facturando como FLOTA\n" +
                                "Continuar?",
                                "GALNELIN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                            if (result == DialogResult.Yes)
                            {
                                goto default;
                            }
                            if (result == DialogResult.No)
                            {
                                this.borrado();
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows fForm. An OK result returns with nothing changed. Any other result shows a
        /// suggestion and runs cmdNuevo_Click to start a new document.
        /// </summary>
        private void PedirAutorizacion()
        {
            if (fForm.ShowDialog() != DialogResult.OK)
            {
                MessageBox.Show("Sugerencia cambie el tipo de facturacion");
                cmdNuevo_Click(this, EventArgs.Empty);

            }
        }

        /// <summary>
        /// Sets both detail fields at once when header editing ends, using the same mappings as the
        /// two change handlers above.
        /// </summary>
        private void cHeaderFactura1_EdicionFinalizada()
        {
            cDetalleFactura1.TipoFactura = (TiposFactura)cEncabezadoFactura2.FormaPago;
            cDetalleFactura1.TipoPago = (TiposPago)cEncabezadoFactura2.TipoPago;
        }


        /// <summary>
        /// Loads a stored quotation into all three controls and keeps its number in
        /// sNumeroCotizacion, which BuildFactura later passes into the invoice. With a sales
        /// ticket, the quotation is read from any branch and the Modify button is enabled. Without
        /// one, the quotation must belong to the current branch. Detail rows flagged
        /// es_producto_promocional = true are left out, while rows with a null flag are kept.
        /// </summary>
        public void RecuperarCotizacion(string pNumeroCotizacion)
        {
            sNumeroCotizacion = pNumeroCotizacion;

            dsCotizacion dsDatosCotizacion = new dsCotizacion();
            cEncabezadoFactura2.AsignarTallerAFacturacion();

            string Consulta;
            string ConsultaDetalle;


            if (ticket_televentas != null)
            {
                Consulta = "SELECT * FROM cotizaciones WHERE numerocotizacion = :numerocotizacion";
                ConsultaDetalle = "SELECT * FROM cotizacionesdetalle WHERE numerocotizacion = :numerocotizacion and ( not es_producto_promocional or es_producto_promocional is null );";

                this.ModificarCotizacion = true;
                this.cmdModificar.Visible = true;
                this.cmdModificar.Enabled = true;
            }
            else
            {
                Consulta = "SELECT * FROM cotizaciones WHERE numerocotizacion = :numerocotizacion AND sucursal = :sucursal;";
                ConsultaDetalle = "SELECT * FROM cotizacionesdetalle WHERE numerocotizacion = :numerocotizacion AND sucursal = :sucursal and ( not es_producto_promocional or es_producto_promocional is null );";
            }
            

            PgSqlDataAdapter pdaCotizacion = new PgSqlDataAdapter(
                Consulta,
                this.pscConnection);
            pdaCotizacion.SelectCommand.Parameters.Add("numerocotizacion", PgSqlType.VarChar).Value = this.sNumeroCotizacion;
            // The branch parameter is added only for the queries that contain :sucursal.
            if (ticket_televentas == null)
            {
                pdaCotizacion.SelectCommand.Parameters.Add("sucursal", PgSqlType.Char).Value = this.soSucursal.NumSucursal;
            }
            pdaCotizacion.Fill(dsDatosCotizacion, "cotizaciones");

            // The adapter is reused: changing only CommandText keeps the parameters already added,
            // so the detail query binds the same quotation number, and the same branch when one
            // was added.
            pdaCotizacion.SelectCommand.CommandText = ConsultaDetalle;
            pdaCotizacion.Fill(dsDatosCotizacion, "cotizacionesdetalle");
            this.cEncabezadoFactura2.RecuperarCotizacion(dsDatosCotizacion);
            // The detail control receives the credit account from the header after the header has
            // loaded the quotation and before the detail loads its own rows.
            this.cDetalleFactura1.CuentaCredito = this.cEncabezadoFactura2.CuentaCredito;
            this.cDetalleFactura1.RecuperarCotizacion(dsDatosCotizacion);
            this.cOpcionesFactura1.RecuperarCotizacion(dsDatosCotizacion);
            string cuenta = "";
            // DiasPlazo is reset to 0 and replaced only when the quotation has a credit account.
            // The try swallows the error raised when there is no quotation row or the account
            // field is null, which leaves cuenta empty.
            cOpcionesFactura1.DiasPlazo = 0;
            try
            {
                cuenta = dsDatosCotizacion.cotizaciones[0].cuentacredito.Trim();               
            }
            catch 
            {
                
            }
            if (cuenta != "" && cuenta != null && cuenta != DBNull.Value.ToString())
            {
                ClienteCredito clicre = new ClienteCredito(pscConnection);
                // The credit record is looked up with the untrimmed account value from the
                // dataset, and its DiasPlazo is applied.
                clicre.RecuperarRegistro(dsDatosCotizacion.cotizaciones[0].cuentacredito);
                cOpcionesFactura1.DiasPlazo = clicre.DiasPlazo;
            }

            try
            {
                // After loading, focus moves to the product-code cell of the grid's add row in
                // edit mode. Any exception here is swallowed, so the load still completes if that
                // cell cannot be reached.
                cDetalleFactura1.grdDetalle.ActiveCell = this.cDetalleFactura1.grdDetalle.Rows.TemplateAddRow.Cells["codigoproducto"];
                cDetalleFactura1.grdDetalle.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode);
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Opens the shared connection if needed and then dispatches on the explorer item key.
        /// "cambiartipo" does nothing, and "imprimir" and "enviarcorreo" open the same send form.
        /// Keys not listed are ignored.
        /// </summary>
        private void uExplorer_ItemClick(object sender, Infragistics.Win.UltraWinExplorerBar.ItemEventArgs e)
        {
            if (this.pscConnection.State != System.Data.ConnectionState.Open)
            {
                this.pscConnection.Open();
            }

            switch (e.Item.Key)
            {
                case "cotizador_rapido":

                    AbrirCotizadorRapido();

                    break;

                case "recuperarcotizacion":

                    frmBuscarDocumento fcBuscar = new frmBuscarDocumento(this.pscConnection, this.soSucursal.NumSucursal, false);
                    // Only an OK result with a non-blank number loads the quotation. Any other
                    // result returns focus to the header.
                    if (fcBuscar.ShowDialog(this) == DialogResult.OK && fcBuscar.NumeroSeleccionado != null && fcBuscar.NumeroSeleccionado.Trim() != "")
                    {
                        RecuperarCotizacion(fcBuscar.NumeroSeleccionado);
                    }
                    else
                    {
                        this.cEncabezadoFactura2.Focus();
                    }

                    break;

                case "cambiartipo":

                    break;

                case "imprimir":
                case "enviarcorreo":
                    frmEnviarCotizacion fEnviarCotizacion = new frmEnviarCotizacion(this.pscConnection.ConnectionString, this.soSucursal.NumSucursal);
                    fEnviarCotizacion.ShowDialog(this);

                    break;

                case "recuperar_factura":

                    Galnelin.Core.InputBoxD.frmInputBoxD frmValorSolicitado = new Galnelin.Core.InputBoxD.frmInputBoxD("Recuperar Factura", "Ingrese el numero de Factura", 12, 12);
                    frmValorSolicitado.ValidarEntero = false;
                    if ( frmValorSolicitado.ShowDialog() == DialogResult.OK )
                    {
                        string numfact = frmValorSolicitado.ValorDigitado;// numero de factura ingresado
                        Factura facturaEncontrada = new Factura(ref pscConnection);

                        // Re-invoicing requires three checks to pass: the invoice must exist,
                        // PermitirRefacturacion must be true, and FacturaPreAnulada must be true.
                        // Only then is the number stored as the reference, the old lines loaded
                        // into the grid, and EsRefacturacion set, which makes BuildFactura date
                        // the new invoice one second later.
                        if ( facturaEncontrada.RecuperarRegistro( numfact ) )
                        {
                            if ( facturaEncontrada.PermitirRefacturacion() )
                            {
                                if ( !facturaEncontrada.FacturaPreAnulada )
                                {
                                    CajaDialogo.Error( "Esta factura aun no ha sido pre anulada! Se requiere que la factura se pre-anule para poder efectuar la refactura!" );
                                    // The return leaves the whole handler, so the form is not
                                    // changed when the invoice has not been pre-voided.
                                    return;
                                }

                                this.NumeroFacturaReferenciaRefactura = facturaEncontrada.NumeroFactura;

                                cDetalleFactura1.RecuperarFactura( facturaEncontrada.NumeroFactura );

                                EsRefacturacion = true;
                                // A tFacturacion value outside the three cases keeps the current
                                // title text, but the label state and the timer are still set
                                // below.
                                switch (this.tFacturacion)//establece como se mostrara el titulo dependiendo del tipo de facturacion
                                {
                                    case TipoFacturacion.Flota:
                                        this.lblTitulo.Text = "REFACTURACION - FACTURACION FLOTA";
                                        this.lblTitulo.Appearance.BackColor2 = Color.Blue;
                                        break;
                                    case TipoFacturacion.Mayorista:
                                        this.lblTitulo.Text = "REFACTURACION - FACTURACION MAYORISTA";
                                        this.lblTitulo.Appearance.BackColor2 = Color.Blue;
                                        break;
                                    case TipoFacturacion.Detallista:
                                        this.lblTitulo.Text = "REFACTURACION - FACTURACION DETALLE";
                                        this.lblTitulo.Appearance.BackColor2 = Color.Blue;
                                        break;
                                }//termina switch

                                this.LabelRefacturacionEstado = EstadoLabelRefacturacion.Refacturacion;
                                this.Timer_lblTitulo.Start();
                            }
                            else
                            {
                                CajaDialogo.Error( "Esta factura ya fue Refacturada ó tiene una Orden de Trabajo vinculada!");
                            }
                        }
                        else
                        {
                            CajaDialogo.Error( "El numero de factura ingresado no es correcto!" );
                        }                        
                    } // termina cuando se presiona el boton ok del cuadro de dialogo de del no. de factura
                    break;

                case "asignar_cliente_exclusivo":
                    
                    // Both loyalty assignments run only in Detallista mode. In any other mode they
                    // show an error and change nothing.
                    if ( this.tFacturacion == TipoFacturacion.Detallista )
                    {
                        this.LlamarFuncionAsignarCliente( ClienteLealtad.TipoCliente_Lealtad.EXCLUSIVO );
                    }
                    else
                    {
                        AlertasSistema.Error( "Esta función solo esta habilitada para clientes de detalle." );
                    }
                    
                    break;

                case "asignar_cliente_experto":
                    
                    if ( this.tFacturacion == TipoFacturacion.Detallista )
                    {
                        this.LlamarFuncionAsignarCliente( ClienteLealtad.TipoCliente_Lealtad.EXPERTO );
                    }
                    else
                    {
                        AlertasSistema.Error( "Esta función solo esta habilitada para clientes de detalle." );
                    }
                    
                    break;


                case "trabajosugerido":

                    frmBuscarVehiculoTrabajoSugerido frmSearch = new frmBuscarVehiculoTrabajoSugerido( pscConnection, soSucursal.NumSucursal );
                    // ReplacePreFactura is read right after construction. The search dialog is
                    // shown only when it is false, and the order id chosen there is passed to
                    // RecuperarCotizacionTrabajoSugerido.
                    if ( frmSearch.ReplacePreFactura == false )
                    {
                        if ( frmSearch.ShowDialog() == DialogResult.OK )
                        {
                            // Id que se usa para recuperar la orden de trabajo
                            int orden_de_trabajo_id = frmSearch.OrdenTrabajoID_Seleccionado;
                            RecuperarCotizacionTrabajoSugerido( orden_de_trabajo_id );
                        }
                    }

                    break;
            }
        }
    }
}
