/*
 * Adds user prompts to the core billing checks for a sale line. When a price or discount fails the
 * core check, the code warns the user and checks the current user's permission. Failing that, it
 * offers a password dialog, and puts back the line's earlier value if approval is not obtained.
 * The constructor builds one ValidacionesFacturacion and one frmValidarUsuario, and every call
 * reuses them. The short overloads check permission with the sPermisos string through
 * ValidacionFormulario, while the long overloads check authorization level 15 for a branch.
 * ValidarRecuperar and Validar run the core checks with no prompt at all.
 */
using Galnelin.Core;
using Galnelin.Core.Users_Login;
using System;
using System.Windows.Forms;


namespace Galnelin.Bodega
{
    public class ValidarFacturacion
    {

        /// <summary>
        /// Built once in the constructor and shown again on every refused price or discount, so its
        /// User property holds whoever passed the dialog last.
        /// </summary>
        private frmValidarUsuario fForm;
        private Devart.Data.PostgreSql.PgSqlConnection pscConnection;
        private string sUser;
        /// <summary>
        /// Permission string passed to ValidacionFormulario.ValidarPermisos for the current user
        /// and again for whoever signs in through fForm; only the short overloads use it.
        /// </summary>
        private string sPermisos = "11100000";
        /// <summary>
        /// Core validator shared by all methods; its billing, payment and invoice types are fixed
        /// at construction, so a new instance of this class is needed if they change.
        /// </summary>
        private Galnelin.Core.ValidacionesFacturacion vFacturacion;

        /// <summary>
        /// Public and filled from the constructor argument; the long overloads check permissions
        /// with their own pUserActual parameter, not with this field.
        /// </summary>
        public UsersLogin UserActual; //se crea global para luego usarlo...
        public bool DescuentoAplicaATodasFormasDePago;


        
        /// <summary>
        /// Sets DescuentoAplicaATodasFormasDePago to false and creates both the user dialog and the
        /// core validator over the same connection.
        /// </summary>
        public ValidarFacturacion(Devart.Data.PostgreSql.PgSqlConnection pConnection, string sUser, 
            Galnelin.Core.Tools.TipoFacturacion tFact, Galnelin.Core.Tools.TiposPago tPago, Galnelin.Core.Tools.TiposFactura tFactura, UsersLogin pUserActual)
        {
            this.pscConnection = pConnection;
            this.DescuentoAplicaATodasFormasDePago = false;
            this.sUser = sUser;
            this.UserActual = pUserActual;
            this.fForm = new frmValidarUsuario(this.pscConnection);
            this.vFacturacion = new Galnelin.Core.ValidacionesFacturacion(this.pscConnection, tFact, tPago, tFactura);
        }

        public Galnelin.Core.ValidacionesFacturacion ValidacionesFacturacion
        {
            get { return this.vFacturacion; }
        }

        /// <summary>
        /// Metodo para validar que un precio ingresado para facturacion este bien
        /// </summary>
        /// <param name="dDetalle">objeto de la clase Detalle a ingresar una factura</param>
        /// <param name="iInventario">Objeto de la clase Inventario</param>
        /// <returns>boolean</returns>
        public bool ValidarPrecio(Galnelin.Core.DetalleVenta dDetalle, Galnelin.Core.Inventario iInventario)
        {
            // Starts true, so a price that passes the core check returns true with no prompt and
            // no change to dDetalle.
            bool toReturn = true;
            try
            {
                // If this core check itself throws GalnelinException, the outer catch shows the
                // message and returns false without restoring the price.
                if( !this.vFacturacion.ValidarPrecio(dDetalle, iInventario, false) )
                {
                    try
                    {
                        AlertasSistema.Warning("El precio ingresado es menor que el precio de venta normal.");
                        // ValidarPermisos signals missing permission by throwing
                        // GalnelinException, which sends control to the supervisor prompt below.
                        Galnelin.Core.ValidacionFormulario.ValidarPermisos(this.pscConnection, this.sUser, this.sPermisos);
                        // Reached only when ValidarPermisos returns without throwing, meaning the
                        // current user may keep the price.
                        toReturn = true;
                    }                     
                    catch( Galnelin.Core.GalnelinException )
                    {
                        if (AlertasSistema.Question("Usted no tiene permisos para dar ese precio, Desea ingresar clave?") == System.Windows.Forms.DialogResult.Yes)
                        {
                            // A Yes answer alone approves nothing; the dialog must close with OK
                            // and the user it returns must then pass the same permission string.
                            if (this.fForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                try
                                {   Galnelin.Core.ValidacionFormulario.ValidarPermisos(this.pscConnection, this.fForm.User, this.sPermisos);
                                    toReturn = true;
                                }
                                catch (Galnelin.Core.GalnelinException)
                                {
                                    // Every refusal path puts PrecioVentaOriginal back into the
                                    // line, so a false return never leaves the rejected price in
                                    // dDetalle.
                                    dDetalle.PrecioVenta = dDetalle.PrecioVentaOriginal;
                                    toReturn = false;
                                }               
                            }
                            else
                            {
                                dDetalle.PrecioVenta = dDetalle.PrecioVentaOriginal;
                                toReturn = false;
                            }
                        }
                        else
                        {
                            dDetalle.PrecioVenta = dDetalle.PrecioVentaOriginal;
                            toReturn = false;
                        }
                    }
                }
            }
            catch( Galnelin.Core.GalnelinException ue )
            {
                AlertasSistema.Error(ue.Message);
                toReturn = false;
            }

            return toReturn;
        }
        /// <summary>
        /// Passes the price type and base currency through to the core check, then decides by
        /// authorization level 15 at the given branch instead of by the permission string.
        /// </summary>
        public bool ValidarPrecio(Galnelin.Core.DetalleVenta dDetalle, Galnelin.Core.Inventario iInventario, int codigotipoprecio, int monedabase,  UsersLogin pUserActual, string pSucursal)
        {
            bool toReturn = true;
            try
            {
                if (!this.vFacturacion.ValidarPrecio(dDetalle, iInventario, false,codigotipoprecio,monedabase))
                {
                    try
                    {
                        AlertasSistema.Warning("Problema de precio:\nPosible Causas: \n1. El precio ingresado es menor que el precio de venta normal.\n2. Producto de lista de precio especial, No tiene permiso aumentarle el precio!!" +
                            "\n3. El Precio es mayor que el porcentaje de familia de producto permite incrementar el precio.\n4. El precio ingresado es mayor al precio recomendado por el proveedor, no puede subirle el precio.\n ");
                        // Both the employee code and the branch are trimmed before the level
                        // check, so stray padding does not make the lookup fail.
                        if (pUserActual.TieneAutorizacionEnEsteNivel(pUserActual.CodigoEmpleado.Trim(), 15, pSucursal.Trim()))
                        {
                            toReturn = true;
                        }
                        else
                        {
                            toReturn = false;
                            // Throws on purpose so that control goes to the catch below and the
                            // password prompt, as in the short overload where ValidarPermisos
                            // throws.
                            throw new Galnelin.Core.GalnelinException("No posee permisos para dar este precio");
                        }
                    }
                    catch (Galnelin.Core.GalnelinException)
                    {
                        if (AlertasSistema.Question("Usted no tiene permisos para dar ese precio, ¿Desea ingresar clave?") == System.Windows.Forms.DialogResult.Yes)
                        {
                            Galnelin.Core.Users_Login.frmValidarNivelAutorizacionConClave f = new
                                Galnelin.Core.Users_Login.frmValidarNivelAutorizacionConClave(this.pscConnection, 15, pSucursal.Trim());
                            // Approval here rests on the dialog's result alone; unlike the short
                            // overload, no permission check runs afterwards on the user who
                            // entered the password.
                            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                toReturn = true;
                            }
                            else
                            {
                                // As in the short overload, each refusal puts PrecioVentaOriginal
                                // back into the line before returning false.
                                dDetalle.PrecioVenta = dDetalle.PrecioVentaOriginal;
                                toReturn = false;
                            }
                        }
                        else
                        {
                            dDetalle.PrecioVenta = dDetalle.PrecioVentaOriginal;
                            toReturn = false;
                        }
                    }
                }
            }
            catch (Galnelin.Core.GalnelinException ue)
            {
                AlertasSistema.Error(ue.Message);
                toReturn = false;
            }

            return toReturn;
        }

        /// <summary>
        /// Metodo para validar que un descuento ingresado para facturacion este bien
        /// </summary>
        /// <param name="dDetalle">objeto de la clase Detalle a ingresar una factura</param>
        /// <param name="iInventario">Objeto de la clase Inventario</param>
        /// <returns>boolean</returns>
        public bool ValidarDescuento(Galnelin.Core.DetalleVenta dDetalle, Galnelin.Core.Inventario iInventario)
        {
            // The flow matches the short ValidarPrecio, but a refused discount is reset to zero
            // and not to an earlier value.
            bool toReturn = true;
            try
            {
                if (!this.vFacturacion.ValidarDescuento(dDetalle, iInventario, false))
                {
                    try
                    {
                        // Adds the core validator's Message to the warning, so the user sees the
                        // text left by the ValidarDescuento call just made.
                        AlertasSistema.Warning("El descuento que desea ingresar es mayor al permitido por la gerencia.\n" + vFacturacion.Message);
                        Galnelin.Core.ValidacionFormulario.ValidarPermisos(this.pscConnection, this.sUser, this.sPermisos);
                        toReturn = true;
                    }
                    catch (Galnelin.Core.GalnelinException)
                    {
                        if (AlertasSistema.Question("Usted no tiene permisos para dar ese precio, Desea ingresar clave?") == System.Windows.Forms.DialogResult.Yes)
                        {
                            if (this.fForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                try
                                {   Galnelin.Core.ValidacionFormulario.ValidarPermisos(this.pscConnection, this.fForm.User, this.sPermisos);
                                    toReturn = true;
                                }
                                catch (Galnelin.Core.GalnelinException)
                                {
                                    // Zero is written on each refusal path, so a refused discount
                                    // is removed from the line entirely.
                                    dDetalle.Descuento = 0M;
                                    toReturn = false;
                                }
                            }
                            else
                            {
                                dDetalle.Descuento = 0M;
                                toReturn = false;
                            }
                        }
                        else
                        {
                            dDetalle.Descuento = 0M;
                            toReturn = false;
                        }
                    }
                }
            }
            catch (Galnelin.Core.GalnelinException ue)
            {
                AlertasSistema.Error(ue.Message);
                toReturn = false;
            }
            return toReturn;
        }

        /// <summary>
        /// Metodo para validar que un descuento ingresado para facturacion este bien
        /// </summary>
        /// <param name="dDetalle">objeto de la clase Detalle a ingresar una factura</param>
        /// <param name="iInventario">Objeto de la clase Inventario</param>
        /// <returns>boolean</returns>
        public bool ValidarDescuento(Galnelin.Core.DetalleVenta dDetalle, Galnelin.Core.Inventario iInventario, int codigotipoprecio, decimal pDescuentoValorViejo, UsersLogin pUserActual, string pSucursalAValidar, int p_id_cliente_experto, int p_id_cliente_exclusivo)
        {
            // Unlike the short overload, a refusal puts back pDescuentoValorViejo, so the caller
            // must pass the discount the line held before this edit.
            bool toReturn = true;
            try
            {
                // The payment type comes from the core validator, meaning the one given to this
                // class's constructor, and is not taken as an argument here.
                if (!this.vFacturacion.ValidarDescuento(dDetalle, iInventario, false, codigotipoprecio, this.vFacturacion.TipoPago,pDescuentoValorViejo,p_id_cliente_experto,p_id_cliente_exclusivo))
                {
                    try
                    {
                        AlertasSistema.Warning("El descuento que desea ingresar es mayor al permitido por la gerencia.\n" + vFacturacion.Message);
                        // Same level 15 check as the long ValidarPrecio, against the branch given
                        // in pSucursalAValidar.
                        if (pUserActual.TieneAutorizacionEnEsteNivel(pUserActual.CodigoEmpleado.Trim(), 15, pSucursalAValidar.Trim()))
                        {
                            toReturn = true;
                        }
                        else
                        {
                            toReturn = false;
                            // Thrown only to reach the password prompt in the catch below; the
                            // toReturn set just before is overwritten on every path that follows.
                            throw new Galnelin.Core.GalnelinException("No posee permisos para dar este precio");
                        }

                    }
                    catch (Galnelin.Core.GalnelinException)
                    {
                        if (AlertasSistema.Question("Usted no tiene permisos para dar ese precio, ¿Desea ingresar clave?") == System.Windows.Forms.DialogResult.Yes)
                        {
                            Galnelin.Core.Users_Login.frmValidarNivelAutorizacionConClave f = new
                              Galnelin.Core.Users_Login.frmValidarNivelAutorizacionConClave(this.pscConnection, 15,pSucursalAValidar);
                            // Approval here rests on the dialog's result alone; no further check
                            // is made on the user who entered the password.
                            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                toReturn = true;
                            }
                            else
                            {
                                dDetalle.Descuento = pDescuentoValorViejo;
                                toReturn = false;
                            }
                        }
                        else
                        {
                            dDetalle.Descuento = pDescuentoValorViejo;
                            toReturn = false;
                        }
                    }
                }
            }
            catch (Galnelin.Core.GalnelinException ue)
            {
                // Catches a GalnelinException thrown by the core discount check; the discount is
                // left unchanged and the method returns false.
                AlertasSistema.Error(ue.Message);
                toReturn = false;
            }
            return toReturn;
        }

        /// <summary>
        /// Runs the core price and discount checks on one line without any alert or dialog, and the
        /// boolean results of both calls are not read.
        /// </summary>
        public void ValidarRecuperar(Galnelin.Core.Tools.TipoFacturacion tFact, Galnelin.Core.Tools.TiposPago tPago, Galnelin.Core.Tools.TiposFactura tFactura, Galnelin.Core.DetalleVenta dDetalle, Galnelin.Core.Inventario iInventario, int p_id_cliente_experto, int p_id_cliente_exclusivo)
        {

            // Price check with fixed arguments 0 and 2 in place of a price type and base currency.
            this.vFacturacion.ValidarPrecio(dDetalle, iInventario, false,0,2);
            // The discount check gets the tPago argument, a previous discount of zero and true as
            // its third argument, while the price check above gets false.
            this.vFacturacion.ValidarDescuento(dDetalle, iInventario, true,0,tPago,0M,p_id_cliente_experto,p_id_cliente_exclusivo);         
        }

        /// <summary>
        /// Goes through every sale line in cCollection and runs the core price and discount checks
        /// on each, with no inventory object and no user prompt.
        /// </summary>
        public void Validar(Galnelin.Core.Tools.TipoFacturacion tFact, Galnelin.Core.Tools.TiposPago tPago, 
            Galnelin.Core.Tools.TiposFactura tFactura, Galnelin.Core.AbstractCollection cCollection)
        {
            Galnelin.Core.Iterator iIt = cCollection.Iterator();
            // Every element is cast to DetalleVenta, so the collection must hold only sale lines
            // or the cast throws InvalidCastException.
            Galnelin.Core.DetalleVenta dDetalle = (Galnelin.Core.DetalleVenta)iIt.First();

            // The loop ends when First or Next returns null.
            while( dDetalle != null )
            {
                this.vFacturacion.ValidarPrecio(dDetalle, null, true);
                this.vFacturacion.ValidarDescuento(dDetalle, null, true);

                dDetalle = (Galnelin.Core.DetalleVenta)iIt.Next();
            }
        }

    }
}
