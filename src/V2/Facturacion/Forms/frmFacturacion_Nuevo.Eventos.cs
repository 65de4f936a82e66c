/*
 * Event handlers of the invoicing form, which tie the header control (cEncabezadoFactura2), the
 * detail grid control (cDetalleFactura1) and the options control (cOpcionesFactura1) together.
 * Header events push the invoice type, the form of payment, the extra-financing terms and the
 * price-list code into the detail control. A session token from AuthorizationApi is created the
 * first time the detail is entered or the header edit ends. After that it is updated with the
 * current name and account, and it is finalized when the form closes. Selecting a credit customer
 * fills the RTN, offers pending call-center quotations, loyalty-card data and special price lists.
 * cmdModificar_Click deletes a quotation's stored detail and saves a rebuilt one inside one
 * database transaction.
 */
using Galnelin.Bodega.V2.Busqueda;
using Galnelin.Bodega.V2.Busqueda.CotizadorRapido;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Bodega.V2.Facturacion.Entidades;
using Galnelin.Core;
using static Galnelin.Core.Tools;
using Core.Lealtad.Clases;
using Devart.Data.PostgreSql;
using GrapeCity.ActiveReports;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Data;
using System.Windows.Forms;
using Galnelin.Bodega.V2.Facturacion.Clases;
using Galnelin.Reportes;
using Core.Clases;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	public partial class frmFacturacion_Nuevo : Form
	{
        /// <summary>
        /// Copies the product rows of the detail grid into a fresh dsCotizadorRapido and shows the
        /// quick quoter dialog. On OK it writes each modified row back into cotizacionesdetalle by
        /// its id, then recalculates the totals once.
        /// </summary>
        private void AbrirCotizadorRapido()
        {
            // The test is Count - 1 > 0, so the dialog opens only when the grid holds two or more
            // rows; with zero or one row the warning below is shown instead.
            if (cDetalleFactura1.grdDetalle.Rows.Count - 1 > 0)
            {
                dsCotizadorRapido dsCotizadorRapido1 = new dsCotizadorRapido();
                int i = 0;
                foreach (UltraGridRow dr in cDetalleFactura1.grdDetalle.Rows)
                {
                    i++;
                    if (dr.Cells["codigoproducto"].Value != System.DBNull.Value)
                    {
                        // The counter rises for every row, so ids follow the grid row order even
                        // when rows without a product code are skipped. They are written back later as id - 1 row positions
                        // in cotizacionesdetalle, so each id must match that row's position.
                        // The quantity goes through Convert.ToInt32, which rounds to the nearest
                        // even integer, so 2.5 becomes 2. The subtotal is quantity times price,
                        // for example 3 × 12.50 = 37.50.
                        dsCotizadorRapido1.cotizacionoriginal.AddcotizacionoriginalRow(i, dr.Cells["codigoproducto"].Value.ToString().Trim(), dr.Cells["descripcion"].Value.ToString().Trim(), "Marca", Convert.ToInt32(dr.Cells["cantidad"].Value), Convert.ToDecimal(dr.Cells["precioventa"].Value), Convert.ToInt32(dr.Cells["cantidad"].Value) * Convert.ToDecimal(dr.Cells["precioventa"].Value), "", "");
                    }

                }
                // When the customer has no credit account, an empty string is passed instead of
                // null.
                string numerocuenta = cEncabezadoFactura2.ClienteCredito.CuentaCredito != null ? cEncabezadoFactura2.ClienteCredito.CuentaCredito : "";
               
                // The billing type enum is passed to the dialog as its integer value, together
                // with the connection, the copied rows, the account and the branch.
                Busqueda.CotizadorRapido.frmCotizadorRapidoProductos form = new Busqueda.CotizadorRapido.frmCotizadorRapidoProductos(pscConnection, dsCotizadorRapido1, Convert.ToInt32(tFacturacion), numerocuenta, soSucursal.NumSucursal);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Each modification row keeps the id given when it was copied, so id - 1
                    // indexes cotizacionesdetalle directly; for example, id 3 overwrites the third
                    // detail row.
                    foreach (dsCotizadorRapido.cotizacionmodificacionRow item in form.dsCotizadorRapido1.cotizacionmodificacion.Rows)
                    {
                        cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows[item.id - 1]["codigoproducto"] = item.codigoproducto;
                        cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows[item.id - 1]["descripcion"] = item.descripcion;
                        cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows[item.id - 1]["cantidad"] = item.cantidad;
                        cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows[item.id - 1]["precioventa"] = item.precio;
                        // The discount is forced to 0 and the subtotal is taken exactly as the
                        // dialog computed it, so any discount previously on a replaced row is
                        // dropped.
                        cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows[item.id - 1]["descuento"] = 0;
                        cDetalleFactura1.dsCotizacion1.cotizacionesdetalle.Rows[item.id - 1]["subtotal"] = item.subtotal;
                    }
                    // Totals are recomputed only after every modified row is written, and only
                    // when the dialog returned OK.
                    cDetalleFactura1.CalcularTotal();
                }

            }
            else
            {
                AlertasSistema.Exclamation("¡No hay productos que operar en el cotizador rapido. Agregue por lo menos 1 producto!");
            }
        }


        /// <summary>
        /// Failures of the detail control come in as GalnelinException and are shown to the user
        /// instead of propagating.
        /// </summary>
        private void CambiarTipoFactura()
        {
            try
            {
                // The detail control switches its invoice type before the total is recalculated,
                // so the new total reflects the new type.
                cDetalleFactura1.CambiarTipoFactura();
                cDetalleFactura1.CalcularTotal();
            }
            catch (GalnelinException E)
            {
                AlertasSistema.Error(E.Message);
            }
        }

        /// <summary>
        /// Form-wide shortcut keys. F4, F6 and F10 are caught and deliberately do nothing, and keys
        /// not listed fall through untouched.
        /// </summary>
        private void frmFacturacion_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F3:
                    chkEntregaSucursal.Checked = !chkEntregaSucursal.Checked;
                    break;

                case Keys.F4:
                case Keys.F6:
                case Keys.F10:
                    break;

                case Keys.F5:
                    // With orden set, F5 either creates (cotizacion true) or modifies the
                    // quotation; without orden, F5 always creates one.
                    if (orden)
                    {
                        if (cotizacion)
                            cmdCotizar_Click(sender, EventArgs.Empty);
                        else
                            cmdModificar_Click(sender, EventArgs.Empty);
                    }
                    else
                        cmdCotizar_Click(sender, EventArgs.Empty);
                    break;

                case Keys.F9:
                    // F9 invoices only when the form is not handling a work order.
                    if (!esOrdenTrabajo)
                        cmdFacturar_Click(sender, EventArgs.Empty);
                    break;

                case Keys.F8:
                    // The header flag is raised before cmdNuevo_Click runs, so the header can tell
                    // the key started it; cEncabezadoFactura2_TeclaPresionada lowers it again.
                    cEncabezadoFactura2.bTeclaF8Presionada = true;
                    cmdNuevo_Click(sender, EventArgs.Empty);
                    break;

                case Keys.F7:
                    CambiarNombreOAsociarTaller(sender, e);
                    break;

                case Keys.F11:
                    cEncabezadoFactura2.cmdCambiarFormaPago_Click(sender, e);
                    break;

                case Keys.F12:
                    // Same pattern as F8: the flag is set first, then the close handler runs.
                    cEncabezadoFactura2.bTeclaF12Presionada = true;
                    cmdCerrar_Click(sender, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        /// The token is generated only once, from the customer name, employee, branch and credit
        /// account shown at that moment; later entries reuse it and just hand it to the detail
        /// control.
        /// </summary>
        private void cDetalleFactura1_Enter(object sender, EventArgs e)
        {



            if (String.IsNullOrEmpty(this.Pro_userToken))
            {
                this.Pro_userToken = AuthorizationApi.generarSession(cEncabezadoFactura2.txtNombreCliente.Text, UserActual.CodigoEmpleado
                   , this.soSucursal.NumSucursal, cEncabezadoFactura2.txtCuentaCredito.Text, pscConnection);
            }
            cDetalleFactura1.Pro_userToken = this.Pro_userToken;
          
            // uExplorer is enabled both when the detail gains focus and when it loses it.
            uExplorer.Enabled = true;

        }

        private void cDetalleFactura1_Leave(object sender, EventArgs e)
        {
            uExplorer.Enabled = true;
        }

        /// <summary>
        /// Rebuilds an existing quotation. A database function first deletes its detail, then the
        /// quotation is rebuilt from the form and saved, all inside one transaction. On success the
        /// quotation may be printed, and for some billing types the form closes returning its
        /// number.
        /// </summary>
        private void cmdModificar_Click(object sender, EventArgs e)
        {
            // The connection must be open before BeginTransaction below.
            if (pscConnection.State != ConnectionState.Open)
            {
                pscConnection.Open();
            }

            // bModificar stays true while IsOk and the save run; it is reset at the end, and also
            // on the early return when building fails.
            bModificar = true;
            if (IsOk())
            {
                Cotizacion Cotizacion1 = null;

                // The function removes the quotation detail and the suggested work for the given
                // work order, quotation number and branch. NumeroCotizacion reads
                // sNumeroCotizacion through the property below.
                PgSqlCommand cmd = new PgSqlCommand("SELECT * FROM funciones.borrar_sp_cotizaciondetalle_y_trabajosugerido(:iordentrabajoid, :cnumerocotizacion, :csucursal);"
                    , pscConnection);
                cmd.Parameters.Add("iordentrabajoid", PgSqlType.Int).Value = iOrdenTrabajoId;
                cmd.Parameters.Add("cnumerocotizacion", PgSqlType.VarChar).Value = NumeroCotizacion;
                cmd.Parameters.Add("csucursal", PgSqlType.Char).Value = soSucursal.NumSucursal;
                PgSqlTransaction Transaccion = null;
                try
                {
                    Transaccion = pscConnection.BeginTransaction();
                    // A negative scalar from the deletion function counts as failure and undoes
                    // the transaction; zero or more continues to the rebuild.
                    if (Convert.ToInt32(cmd.ExecuteScalar()) < 0)
                    {
                        
                        Transaccion.Rollback();
                        MessageBox.Show("No Se Pudo Completar La Transacción con éxito");
                    }
                    else
                    {
                        
                        try
                        {
                            // The quotation is built on the same connection after the deletion, so
                            // its save runs inside the open transaction. CrearBackup is paired
                            // with the Commit or Rollback calls on Cotizacion1 and its Detalle
                            // further down.
                            Cotizacion1 = BuildCotizacion(ref pscConnection);

                            Cotizacion1.CrearBackup();
                        }
                        catch (NullReferenceException e2)
                        {
                            // Rolling back here also restores the detail deleted by the function
                            // above, and the method leaves without touching the objects' backups.
                            Transaccion.Rollback();
                            AlertasSistema.Error("Existe uno o mas errores en los datos ingresados, en este momento no se puede cotizar.\n" + e2.Message);
                            bModificar = false;
                            return;
                        }
                        // The billing type is stored as the enum's name string, not its number.
                        Cotizacion1.TipoFacturacion = tFacturacion.ToString();
                     
                        try
                        {
                            if (Cotizacion1.SalvarBaseDatos() == true)
                            {
                                // The database transaction is committed first, then the in-memory
                                // quotation and its detail, in that order.
                                Transaccion.Commit();
                                Cotizacion1.Commit();
                                Cotizacion1.Detalle.Commit();
                                MessageBox.Show("Se Han Realizado Las Modificaciones con Exito");
                                // Clear runs before the print question, but Cotizacion1 still
                                // holds the number used for printing.
                                Clear();

                                if (!esOrdenTrabajo)
                                {
                                    if (AlertasSistema.Question("Se ha creado la cotizacion No. " + Cotizacion1.NumeroCotizacion + ", Desea imprimirla ahora?") == DialogResult.Yes)
                                    {
                                        rptCotizacion rptImpresion = new rptCotizacion(pscConnection, Cotizacion1.NumeroCotizacion, soSucursal.NumSucursal);
                                        rptImpresion.Run();
                                        GrapeCity.ActiveReports.PrintExtension.Print(rptImpresion.Document, true, false, true);
                                    }
                                }

                                // For customerless billing (cash or credit) and for work orders,
                                // the number is kept in sNumeroCotizacion, where the
                                // NumeroCotizacion property exposes it, and the form closes with
                                // OK.
                                if (tFacturacion == TipoFacturacion.SinCliente || tFacturacion == TipoFacturacion.SinClienteCredito || esOrdenTrabajo == true)
                                {
                                    sNumeroCotizacion = Cotizacion1.NumeroCotizacion;
                                    DialogResult = DialogResult.OK;
                                    Close();
                                }
                            }
                            else
                            {
                                // On a failed save all three levels are rolled back, and the
                                // quotation's own message is shown.
                                Transaccion.Rollback();
                                Cotizacion1.Rollback();
                                Cotizacion1.Detalle.Rollback();
                                AlertasSistema.Error("Error al crear la cotización.\n" + Cotizacion1.Message);
                            }
                        }
                        catch (GalnelinException E)
                        {
                            // For a GalnelinException only the database transaction is rolled back
                            // here.
                            Transaccion.Rollback();
                            AlertasSistema.Error("Error en la operación.\n" + E.Message);
                        }
                    }
                }
                catch (System.Data.ConstraintException EC)
                {
                    // This also covers a failure before or during BeginTransaction. In ADO.NET a
                    // finished transaction reports a null Connection, so one already committed or
                    // rolled back is not rolled back again.
                    if (Transaccion != null && Transaccion.Connection != null)
                        Transaccion.Rollback();
                    AlertasSistema.Error("Error en la operación.\n" + EC.Message);
                }


            }
            // Reached on every path except the early return, which resets the flag itself.
            bModificar = false;
            
            
        }

        private void cOpcionesFactura1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Copies the header's RTN into the options control and sets the identification combo to
        /// value 2.
        /// </summary>
        private void cargarRtnCliente (object sender, EventArgs e)
        {
            cOpcionesFactura1.rtnCliente.Value = cEncabezadoFactura2.rtnCliente;
            cOpcionesFactura1.cmbIdentificacion.Value = 2;
        }

        /// <summary>
        /// The header takes focus first, and the cart-count timer starts when the form loads.
        /// </summary>
        private void frmFacturacion_Load(object sender, EventArgs e)
        {
            cEncabezadoFactura2.Focus();
            tmCountCarrito.Start();
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void pBottom_Bottom_Paint(object sender, PaintEventArgs e)
        {

        }

        private void cClienteFactura1_Leave(object sender, EventArgs e)
        {
            // Any price-type code of zero or less is normalized to 0 in both the detail control
            // and the form field.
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
        /// Read-only access to sNumeroCotizacion, which cmdModificar_Click sets before closing with
        /// OK.
        /// </summary>
        public string NumeroCotizacion
        {
            get
            {
                return sNumeroCotizacion;
            }
        }

    

        private void cEncabezadoFactura1_Load(object sender, EventArgs e)
        {

        }

        private void cEncabezadoFactura1_TeclaF12Presionada()
        {
            // The header's F12 event closes the form the same way as the form-level F12.
            cmdCerrar_Click(this, EventArgs.Empty);
        }

        

        /// <summary>
        /// Runs when header editing ends. The invoice type and form of payment are pushed only when
        /// they hold a value. The extra-financing issuer, rate and months are copied only for
        /// TarjetaExtraFinanciamiento. Focus moves to the grid only once a form of payment exists.
        /// </summary>
        private void cEncabezadoFactura1_FinEdicion()
        {
            if (cEncabezadoFactura2.TipoPago != DBNull.Value && cEncabezadoFactura2.TipoPago != null)
            {
                cDetalleFactura1.TipoFactura = (Galnelin.Core.Tools.TiposFactura)cEncabezadoFactura2.TipoPago;
            }

            if (cEncabezadoFactura2.FormaPago != null && cEncabezadoFactura2.FormaPago != DBNull.Value)
            {
                cDetalleFactura1.TipoPago = (Galnelin.Core.Tools.TiposPago)cEncabezadoFactura2.FormaPago;
                if ((Galnelin.Core.Tools.TiposPago)cEncabezadoFactura2.FormaPago == Galnelin.Core.Tools.TiposPago.TarjetaExtraFinanciamiento)
                {
                    cDetalleFactura1.CodigoEmisorExtraF = cEncabezadoFactura2.CodigoEmisorExtraF;
                    cDetalleFactura1.TasaInteresExtraF = cEncabezadoFactura2.TasaInteresExtraF;
                    cDetalleFactura1.NumMesesExtraF = cEncabezadoFactura2.NumMeses;
                }
                cDetalleFactura1.grdDetalle.Focus();
            }

            // The first time, a session is created. After that, the existing token is updated with
            // the customer name and credit account as they are now.
            if (string.IsNullOrEmpty(this.Pro_userToken))
            {
                this.Pro_userToken = AuthorizationApi.generarSession(cEncabezadoFactura2.txtNombreCliente.Text, UserActual.CodigoEmpleado
                   , this.soSucursal.NumSucursal, cEncabezadoFactura2.txtCuentaCredito.Text, pscConnection);
            }
            else
            {
                AuthorizationApi.actualizarToken(this.Pro_userToken, cEncabezadoFactura2.txtNombreCliente.Text
                    , cEncabezadoFactura2.txtCuentaCredito.Text, this.pscConnection);
            }
        }

        private void cDetalleFactura1_Load(object sender, EventArgs e)
        {

        }

        private void cDetalleFactura1_AbrirCotizadorRapido(object sender, EventArgs e)
        {
            // The detail control raises this event, and the form runs the quoter because it owns
            // the header data the dialog needs.
            AbrirCotizadorRapido();
        }

       

        /// <summary>
        /// Lowers the header key flags (F5, F8, F9, F12) after the header has handled the key; F6
        /// and F7 are ignored.
        /// </summary>
        private void cEncabezadoFactura2_TeclaPresionada(KeyEventArgs TeclaPresionada)
        {
            switch (TeclaPresionada.KeyCode)
            {
                case Keys.F5:
                    cEncabezadoFactura2.bTeclaF5Presionada = false;
                    break;

                case Keys.F6:
                case Keys.F7:
                    break;

                case Keys.F8:
                    cEncabezadoFactura2.bTeclaF8Presionada = false;
                    break;

                case Keys.F12:
                    cEncabezadoFactura2.bTeclaF12Presionada = false;
                    break;

                case Keys.F9:
                    cEncabezadoFactura2.bTeclaF9Presionada = false;
                    break;
            }
        }

        private void frmFacturacion_Nuevo_Activated(object sender, EventArgs e)
        {
            // Focus goes to the header while no customer is chosen, and to the detail once one is.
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
        /// Runs after a credit customer is picked in the header. For any code other than "99X-99"
        /// it fills the RTN, offers the customer's pending call-center quotations, shows loyalty
        /// data and picks the special price list. The seller code and term days below are set for
        /// every code.
        /// </summary>
        private void cEncabezadoFactura2_ClienteCreditoSeleccionado(ClienteCredito pClienteCreditoSeleccionado)
        {

            if (cEncabezadoFactura2.CodigoCliente != "99X-99")
            {
                cDetalleFactura1.CuentaCredito = cEncabezadoFactura2.ClienteCredito.CuentaCredito.Trim();

                //Validando cuentas que aplican a ccp
                if (this.Pro_SucursalFacturaCCP)
                {
                    //provienen de sucursal ccp
                    if (Pro_Es_Factura_CCP)
                    {
                        // On a CCP branch billing a CCP invoice, the RTN box is cleared only when
                        // the account has no RTN; otherwise its current text is left as is.
                        if(string.IsNullOrEmpty(cEncabezadoFactura2.ClienteCredito.Rtn))
                        {
                            cOpcionesFactura1.rtnCliente.Text = "";
                        }
                    }
                    else
                    {
                        cOpcionesFactura1.rtnCliente.Text = cEncabezadoFactura2.ClienteCredito.Rtn.Trim();
                    }
                }
                else
                {
                    //No provien de sucursal ccp
                    cOpcionesFactura1.rtnCliente.Text = cEncabezadoFactura2.ClienteCredito.Rtn.Trim();
                    this.pnlAplicaCCP.Visible = true;
                    this.lblAplicaCCP.Text = "NO APLICA CCP";
                    this.picAplicaCCP.Visible = false;
                    this.picNoAPlicaCCP.Visible = true;
                }

                // Every credit account in this branch gets the RTN identification type, whatever
                // the CCP path.
                cOpcionesFactura1.cmbIdentificacion.Value = Convert.ToInt32(Factura.TipoIdentificacionCliente.RTN);

                // Type 2 queries pending quotations by credit account number; the picker dialog is
                // offered only when at least one exists.
                if (TotalCotizacionesCliente(2, cEncabezadoFactura2.ClienteCredito.CuentaCredito) > 0)
                {
                    object NumeroSolicitado = new object();
                    NumeroSolicitado = cEncabezadoFactura2.ClienteCredito.CuentaCredito;

                    frmRecuperarCotizacionesDeCallCenter frmRecuperarCotizaciones = new frmRecuperarCotizacionesDeCallCenter(pscConnection, NumeroSolicitado, frmRecuperarCotizacionesDeCallCenter.TipoClienteSolicitado.ClienteCredito);

                    if (frmRecuperarCotizaciones.ShowDialog(this) == DialogResult.OK)
                    {
                        try 
                        {
                            // A failure while recovering the quotation or its note is only shown
                            // as a warning, so the customer load below still runs.
                            RecuperarCotizacion(frmRecuperarCotizaciones.NumeroCotizacionSeleccionada);
                            string notaadic = RecueperarNotaAdicional(frmRecuperarCotizaciones.NumeroCotizacionSeleccionada);
                            if (!string.IsNullOrEmpty(notaadic))
                            {
                                // The call-center note opens as a non-modal MDI child next to the
                                // invoice.
                                frmNotaAdicionalCallCenter form = new frmNotaAdicionalCallCenter(notaadic);
                                form.MdiParent = this.MdiParent;
                                form.Show();
                            }
                        }
                        catch (Exception EEX)
                        {
                            global::Core.Clases.CajaDialogo.CajaDialogo.Warning("Se encontro un error pero se procederá con la carga de la información del cliente. Reporte este problema con sistemas inmediatamente.\n\n" + EEX.Message + "  " + EEX.Source + "  " + EEX.StackTrace);
                        }
                    }
                }

                cOpcionesFactura1.ccClienteCredito = cEncabezadoFactura2.ClienteCredito;
                // The term days are taken from the account here and may be set again further down.
                cOpcionesFactura1.txtDias.Value = cEncabezadoFactura2.ClienteCredito.DiasPlazo;

                // Loyalty-card data is loaded only for an account marked Recuperado when the
                // detail is billing with a customer (ConCliente).
                if (cEncabezadoFactura2.ClienteCredito != null && cEncabezadoFactura2.ClienteCredito.Recuperado && cDetalleFactura1.tTipoFacturacion == TipoFacturacion.ConCliente)
                {
                    CargarDatos_TarjetaLealtadParaCuentaCredito(cEncabezadoFactura2.ClienteCredito);
                }

                // A count of 0 resets the price list to 0, and exactly 1 takes that list's code
                // straight from the table. With more, the user picks one, and cancelling also
                // gives 0; for example, 3 lists and Cancel leave codigotipoprecio at 0.
                int conteo = ConteoListasDePrecioEspecial(cEncabezadoFactura2.ClienteCredito.CodigoCliente);
                if (conteo > 0)
                {
                    if (conteo <= 1)
                    {
                        codigotipoprecio = SeleccionarUnicaListaPrecio(cEncabezadoFactura2.ClienteCredito.CodigoCliente);
                        cDetalleFactura1.CodigoTipoPrecio = this.codigotipoprecio;
                    }

                    else


                    {
                        frmSeleccionarListaPreciosEspeciales form = new frmSeleccionarListaPreciosEspeciales(pscConnection, cEncabezadoFactura2.ClienteCredito.CodigoCliente);
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            this.codigotipoprecio = Convert.ToInt32(form.cmblista.Value);
                            cDetalleFactura1.CodigoTipoPrecio = Convert.ToInt32(form.cmblista.Value);

                        }
                        else
                        {
                            this.codigotipoprecio = 0;
                            cDetalleFactura1.CodigoTipoPrecio = 0;
                        }

                    }

                }
                else
                {
                    this.codigotipoprecio = 0;
                    cDetalleFactura1.CodigoTipoPrecio = 0;
                }

                // The customer code is stored only for accounts other than "99X-99".
                this.strCodigoCliente = cEncabezadoFactura2.ClienteCredito.CodigoCliente;
            }

            // The seller field stays editable only when the account has no seller code; when one
            // is set, the field is locked and the term days are reapplied.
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

            // On a CCP invoice the account's term days are applied once more, whether or not a
            // seller code exists.
            if (this.Pro_Es_Factura_CCP)
            {
                cOpcionesFactura1.txtDias.Value = cEncabezadoFactura2.ClienteCredito.DiasPlazo;
            }
        }

        /// <summary>
        /// Loads the loyalty (expert) card tied to a credit account. A ClienteExpertoID of 0 means
        /// no card, and then nothing happens. Otherwise the options field is set when it is empty
        /// or holds a different id, and the card's summary opens as a non-modal MDI child.
        /// </summary>
        private void CargarDatos_TarjetaLealtadParaCuentaCredito(ClienteCredito pclienteCredito)
        {
            if (pclienteCredito.ClienteExpertoID != 0)
            {
                if ((cOpcionesFactura1.txtClienteExpertoID.Value == null) || (cOpcionesFactura1.txtClienteExpertoID.Value == DBNull.Value))
                {
                    cOpcionesFactura1.txtClienteExpertoID.Value = pclienteCredito.ClienteExpertoID;
                }
                else if (Convert.ToInt32(cOpcionesFactura1.txtClienteExpertoID.Value) != pclienteCredito.ClienteExpertoID)
                {
                    cOpcionesFactura1.txtClienteExpertoID.Value = pclienteCredito.ClienteExpertoID;
                }

                // A card id already found is kept; the account's id is stored only when none has
                // been recorded yet.
                if (ClienteLealtadIDEncontradoEnTarjeta == 0 && ClienteLealtadIDEncontradoEnTarjeta != pclienteCredito.ClienteExpertoID)
                {
                    ClienteLealtadIDEncontradoEnTarjeta = pclienteCredito.ClienteExpertoID;
                }

                global::Core.Lealtad.Clases.ClienteLealtad clLealtad = new global::Core.Lealtad.Clases.ClienteLealtad(pscConnection);
                // The loyalty record is read on the form's connection before the summary window
                // gets it.
                clLealtad.RecuperarRegistro(pclienteCredito.ClienteExpertoID);
                frmResumenDatosClienteLealtad frmMostrarClienteLealtad = new frmResumenDatosClienteLealtad(pscConnection, clLealtad, this.soSucursal.NumSucursal);
                frmMostrarClienteLealtad.MdiParent = this.MdiParent;
                frmMostrarClienteLealtad.Show();
            }
        }

        /// <summary>
        /// Returns the price-type code of the customer's list. It is called only when the count
        /// below is 1, so ExecuteScalar's first row is the only row.
        /// </summary>
        private int SeleccionarUnicaListaPrecio(string pCodigoCliente)
        {
            int cantidad = 0;
            PgSqlCommand cmd = new PgSqlCommand("select codigotipoprecio from public.tipo_precio where cliente = :codigo", pscConnection);
            cmd.Parameters.Add("codigo", PgSqlType.Char).Value = pCodigoCliente;
            cantidad = Convert.ToInt32(cmd.ExecuteScalar());

            return cantidad;
        }

        private int ConteoListasDePrecioEspecial(string pCodigoCliente)
        {

            int cantidad = 0;
            // count(*) comes back as a 64-bit integer, and Convert.ToInt32 narrows it for the
            // caller's comparisons.
            PgSqlCommand cmd = new PgSqlCommand("select count(*) as conteo from public.tipo_precio where cliente = :codigo", pscConnection);
            cmd.Parameters.Add("codigo", PgSqlType.Char).Value = pCodigoCliente;
            cantidad = Convert.ToInt32(cmd.ExecuteScalar());

            return cantidad;
        }


        private void pTop_Paint(object sender, PaintEventArgs e)
        {

        }

        private void frmFacturacion_Nuevo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The session token is finalized on every close, and the close is never cancelled
            // here.
            AuthorizationApi.FinalizarToken(this.Pro_userToken, this.pscConnection);
            e.Cancel = false;
        }

        /// <summary>
        /// When the header loses focus, the chosen invoice type and form of payment are pushed to
        /// the detail and their combos are locked. The buttons to change the customer name or the
        /// form of payment appear only while cmbTipoPago holds 1.
        /// </summary>
        private void cEncabezadoFactura2_Leave(object sender, EventArgs e)
        {
            if (cEncabezadoFactura2.TipoPago != null && cEncabezadoFactura2.TipoPago != DBNull.Value)
            {
                cDetalleFactura1.TipoFactura = (Galnelin.Core.Tools.TiposFactura)cEncabezadoFactura2.TipoPago;
                cEncabezadoFactura2.cmbTipoPago.ReadOnly = true;
                if ((int)cEncabezadoFactura2.cmbTipoPago.Value == 1)
                {
                    cEncabezadoFactura2.cmdCambiarNombreCliente.Visible = true;
                }
                else
                {
                    cEncabezadoFactura2.cmdCambiarNombreCliente.Visible = false;
                }
            }
            else
            {
                cEncabezadoFactura2.cmdCambiarNombreCliente.Visible = false;
            }

            // The form-of-payment block copies the extra-financing terms only for
            // TarjetaExtraFinanciamiento, as FinEdicion does.
            if (cEncabezadoFactura2.FormaPago != null && cEncabezadoFactura2.FormaPago != DBNull.Value)
            {
                cDetalleFactura1.TipoPago = (Galnelin.Core.Tools.TiposPago)cEncabezadoFactura2.FormaPago;
                if ((Galnelin.Core.Tools.TiposPago)cEncabezadoFactura2.FormaPago == Galnelin.Core.Tools.TiposPago.TarjetaExtraFinanciamiento)
                {
                    cDetalleFactura1.CodigoEmisorExtraF = cEncabezadoFactura2.CodigoEmisorExtraF;
                    cDetalleFactura1.TasaInteresExtraF = cEncabezadoFactura2.TasaInteresExtraF;
                    cDetalleFactura1.NumMesesExtraF = cEncabezadoFactura2.NumMeses;
                }
                cEncabezadoFactura2.cmbFormaPago.ReadOnly = true;

                if (cEncabezadoFactura2.cmbTipoPago.Value != null && cEncabezadoFactura2.cmbTipoPago.Value != DBNull.Value)
                {
                    if ((int)cEncabezadoFactura2.cmbTipoPago.Value == 1)
                    {
                        cEncabezadoFactura2.cmdCambiarFormaPago.Visible = true;
                    }
                    else
                    {
                        cEncabezadoFactura2.cmdCambiarFormaPago.Visible = false;
                    }
                }
                else
                {
                    // If a form of payment is set but the payment-type combo is empty, focus goes
                    // back to that combo so it gets filled.
                    cEncabezadoFactura2.cmbTipoPago.Focus();
                }
            }
            else
            {
                cEncabezadoFactura2.cmdCambiarFormaPago.Visible = false;
            }
        }

        private void cDetalleFactura1_KeyDown(object sender, KeyEventArgs e)
        {
            // F7 pressed inside the detail opens the same name/workshop choice as the form-level
            // F7.
            if (e.KeyCode == Keys.F7)
            {
                CambiarNombreOAsociarTaller(sender, e);
            }
        }
        
        /// <summary>
        /// After the header changes the form of payment, the invoice type and totals are updated
        /// first. Then the grid enters edit mode on the product code of the active row, or of the
        /// template add-row when no row is active.
        /// </summary>
        private void cEncabezadoFactura2_OnCambioFormaPago()
        {
            CambiarTipoFactura();
            cDetalleFactura1.grdDetalle.Focus();
            if (cDetalleFactura1.grdDetalle.ActiveRow != null)
            {
                cDetalleFactura1.grdDetalle.ActiveCell = cDetalleFactura1.grdDetalle.ActiveRow.Cells["codigoproducto"];
                cDetalleFactura1.grdDetalle.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode);
            }
            else
            {
                cDetalleFactura1.grdDetalle.ActiveCell = cDetalleFactura1.grdDetalle.Rows.TemplateAddRow.Cells["codigoproducto"];
                cDetalleFactura1.grdDetalle.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode);
            }
           
        }

        private void frmFacturacion_Nuevo_VisibleChanged(object sender, EventArgs e)
        {
           
            // The conteo field makes this block run only on the first visibility change, since it
            // is incremented afterwards.
            if(conteo == 0)
            {
                if (tFacturacion == TipoFacturacion.ConCliente)
                {
                    // For billing with a customer, the loyalty card is asked for first. A card id
                    // found in ClienteLealtadIDEncontradoEnTarjeta then drives the call-center
                    // quotation lookup.
                    LlamarFuncionAsignarCliente(global::Core.Lealtad.Clases.ClienteLealtad.TipoCliente_Lealtad.TarjetaLealtad);
                    if (ClienteLealtadIDEncontradoEnTarjeta != 0)
                    {
                        // Type 1 queries pending quotations by loyalty-card id; unlike the credit
                        // path, errors during recovery here are not caught.
                        if (TotalCotizacionesCliente(1, ClienteLealtadIDEncontradoEnTarjeta.ToString()) > 0)
                        {
                            object NumeroSolicitado = new object();
                            NumeroSolicitado = ClienteLealtadIDEncontradoEnTarjeta;

                            frmRecuperarCotizacionesDeCallCenter frmRecuperarCotizaciones = new frmRecuperarCotizacionesDeCallCenter(pscConnection, NumeroSolicitado, frmRecuperarCotizacionesDeCallCenter.TipoClienteSolicitado.ClienteLealtad);

                            if (frmRecuperarCotizaciones.ShowDialog(this) == DialogResult.OK)
                            {
                                RecuperarCotizacion(frmRecuperarCotizaciones.NumeroCotizacionSeleccionada);
                                string notaadic = RecueperarNotaAdicional(frmRecuperarCotizaciones.NumeroCotizacionSeleccionada);
                                if (!string.IsNullOrEmpty(notaadic))
                                {
                                    frmNotaAdicionalCallCenter form = new frmNotaAdicionalCallCenter(notaadic);
                                    form.MdiParent = this.MdiParent;
                                    form.Show();
                                }
                            }
                        }

                        // The found card id is cleared after use, so
                        // CargarDatos_TarjetaLealtadParaCuentaCredito can record a new one later.
                        ClienteLealtadIDEncontradoEnTarjeta = 0;
                    }
                }

                conteo++;
            }
           
           
           
        }

        /// <summary>
        /// Returns the quotation's call-center note. Convert.ToString turns a null or DBNull result
        /// into an empty string, and any error is shown and also yields an empty string, which
        /// callers treat as no note.
        /// </summary>
        private string RecueperarNotaAdicional(string pNumeroCotizacion)
        {
            string retorno = "";
            try
            {
                PgSqlCommand cmd = new PgSqlCommand("select * from public.ft_recupera_nota_adicional (:p_num_cotizacion);", pscConnection);
                cmd.Parameters.Add("p_num_cotizacion", PgSqlType.VarChar).Value = pNumeroCotizacion.Trim();
                retorno = Convert.ToString(cmd.ExecuteScalar());
            }
            catch (Exception EX)
            {
                global::Core.Clases.CajaDialogo.CajaDialogo.Error("¡No se pudo recuperar la nota adicional en el ticket!", EX);
            }

            return retorno;
        }

        /// <summary>
        /// F7: the invoice is made out to another name, or the workshop mechanic (an expert card) is linked to it.
        /// </summary>
        private void CambiarNombreOAsociarTaller(object sender, KeyEventArgs e)
        {
            frmOpcionSeleccionCambiarNombre frmOpcion = new frmOpcionSeleccionCambiarNombre();
            // Closing the option dialog without OK does nothing.
            if (frmOpcion.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            if (frmOpcion.opSeleccionada == frmOpcionSeleccionCambiarNombre.OpcionSeleccionadaCambiarNOmbreFactura.Cambiar_Nombre_Factura)
            {
                cEncabezadoFactura2.cmdCambiarNombreCliente_Click(sender, e);
            }
            else
            {
                // The other option links an expert-card customer through the loyalty assignment
                // routine.
                LlamarFuncionAsignarCliente(ClienteLealtad.TipoCliente_Lealtad.CLIENTE_EXPERTO);
            }
        }
    }
}
