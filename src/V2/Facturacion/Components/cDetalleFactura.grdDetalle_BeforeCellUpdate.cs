/*
 * Validates each edit in the invoice detail grid before the grid stores it, and rejects a bad
 * value by setting e.Cancel, usually also recording the offending cell in _ErrorCell. Four columns
 * are handled: the product code is checked for existence, enabled state, duplicates and whether it
 * can be billed; the quantity must be positive; price and discount changes are checked against
 * promotions, negotiated flags, mandatory discounts and validator or authorization rules. The
 * current detail line cdDetalle is shared state: its Producto, PrecioVenta and Descuento are set
 * tentatively and put back on most rejection paths. The connection pscConnection is opened at the
 * start of each edit and reused by the product lookup, the cache, ProductoFacturable and the
 * password dialog opened from ValidaNuevoDescuento.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Galnelin.Core;
using Galnelin.Core.Users_Login;
using Devart.Data.PostgreSql;
using Galnelin.Core.Cache;
using static Galnelin.Core.Tools;
using Galnelin.Bodega.V2.Facturacion.Classes;
using Galnelin.Core.SistemaUso;
using static SistemaLealtad.Clases.BolsonProductoEnPromocion;
using SistemaLealtad.Clases;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public partial class cDetalleFactura : System.Windows.Forms.UserControl
    {
        public event EventHandler AbrirCotizadorRapido;

        /// <summary>
        /// Runs before the grid commits a cell's new value, so setting e.Cancel keeps the old value
        /// in the cell. Any column key other than the four cases below passes through with no
        /// check.
        /// </summary>
        private void grdDetalle_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            // The product lookup, the cache, the billable query and the authorization dialog all
            // run commands on this shared connection, so it must be open before the switch.
            if (pscConnection.State != ConnectionState.Open)
                pscConnection.Open();

            switch (e.Cell.Column.Key)
            {
                case "codigoproducto":
                    // An empty code is refused quietly, with no message, and _ErrorCell is cleared
                    // so the cell is not marked as failed.
                    if (e.NewValue == null || (e.NewValue == DBNull.Value))
                    {
                        _ErrorCell = null;
                        e.Cancel = true;
                        return;
                    }

                    // This lookup only confirms that the code exists. The detail's product object
                    // is taken from the cache further down.
                    Producto p = new Producto(pscConnection);
                    p.RecuperarRegistro(e.NewValue.ToString());
                    if (!p.Recuperado)
                    {
                        AlertasSistema.Error("No pudo recuperarse el producto. Esto puede deberse a:\n1. El código no ha sido ingresado correctamente.\n2. El codigo no existe en el sistema.\n3. Ha sucedido un error inesperado, si este es el caso cierre la ventana e intente la operación de nuevo.");
                        _ErrorCell = null;
                        e.Cancel = true;
                        return;
                    }
                    // The cache is created on first use and then kept for later edits.
                    if (pCache == null)
                        pCache = new ProductosCache(pscConnection);
                    // The previous product is saved so the rejection paths below can put it back
                    // into cdDetalle.Producto.
                    var pProductoAnterior = cdDetalle.Producto;

                    try
                    {
                        cdDetalle.Producto = pCache.Get((string)e.NewValue, true);

                        // A special product whose code is already entered throws a plain
                        // Exception. The general catch below turns that into the "special product
                        // only once" message.
                        if (cdDetalle.Producto.EsEspecial && this.CodigoRepetido(cdDetalle.Producto.CodigoProducto))
                            throw new Exception();

                        if (cdDetalle.Producto.ProductoInhabilitado)
                        {
                            AlertasSistema.Exclamation("Este codigo de producto " + cdDetalle.Producto.CodigoProducto + " existe pero por los momentos esta Inhabilitado");
                            this._ErrorCell = e.Cell;
                            // Throwing GalnelinException sends control to the first catch, which
                            // appends this text to the generic lookup error.
                            throw new GalnelinException("\n\nERROR DE CODIGO INHABILITADO");
                        }
                    }
                    catch (GalnelinException error)
                    {
                        // codigoproductoviejo is given the code of the product just loaded, before
                        // the previous product is restored.
                        codigoproductoviejo = cdDetalle.Producto.CodigoProducto;
                        AlertasSistema.Error("No pudo recuperarse el producto. Esto puede deberse a:\n1. El código no ha sido ingresado correctamente.\n2. El codigo no existe en el sistema.\n3. Ha sucedido un error inesperado, si este es el caso cierre la ventana e intente la operación de nuevo." + error.Message);
                        _ErrorCell = e.Cell;
                        cdDetalle.Producto = pProductoAnterior;
                        e.Cancel = true;
                        return;
                    }
                    catch
                    {
                        codigoproductoviejo = cdDetalle.Producto.CodigoProducto;
                        AlertasSistema.Error("Este producto es Especial y solo puede ser ingresado una vez, Intente lo siguiente:\n1. Si el codigo ya esta ingresado, agregarlo en la cantidad de el que ya está ingresado.\n2. Verifique que el código ingresado este correcto");
                        _ErrorCell = e.Cell;
                        cdDetalle.Producto = pProductoAnterior;
                        e.Cancel = true;
                        return;
                    }

                    // Scans every row for the same trimmed code. Disabled rows are skipped, and
                    // the whole check is skipped while a quotation is being recovered. The edited
                    // row still holds its old value during this event, so entering the same code
                    // again in that row also matches.
                    foreach (UltraGridRow row in grdDetalle.Rows)
                    {
                        // Si El Codigo ya Existe retornamos NOW!
                        if (row.Cells["codigoproducto"].Value.ToString().Trim() == e.NewValue.ToString().Trim() && row.Activation != Activation.Disabled && !RecuperandoCotizacion)
                        {
                            // While an invoice is being recovered, a duplicate cancels the edit
                            // silently, with no message and no _ErrorCell.
                            if (RecuperandoFactura) // Cuando este recuperando una factura no validar repetidos.
                            {
                                cdDetalle.Producto = pProductoAnterior;
                                e.Cancel = true;
                                return;
                            }
                            else
                            {
                                // Validando Cambio de Precios si es por multiples precios de lote.
                                if (row.Cells["promo_lote_id"].Value != null && row.Cells["promo_lote_id"].Value != System.DBNull.Value)
                                {
                                    // A matching row that carries a lot promotion id is not
                                    // treated as a duplicate, so the same code can appear again
                                    // next to a lot-priced line.
                                    continue;
                                }

                                MessageBox.Show("Este producto ya fue ingresado y no puede volver a registrarlo...", "GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                cdDetalle.Producto = pProductoAnterior;
                                _ErrorCell = e.Cell;
                                e.Cancel = true;
                                return;
                            }
                        }
                    }

                    // Setting CellActivation through Column makes the whole description column
                    // read-only, not just this row's cell, for products that are not special.
                    if (!cdDetalle.Producto.EsEspecial)
                        grdDetalle.ActiveRow.Cells["descripcion"].Column.CellActivation = Activation.Disabled;

                    #region Validar si es un producto Facturable
                    // This runs after cdDetalle.Producto has already been replaced, so rejecting
                    // here must restore the previous product.
                    if (ProductoFacturable(cdDetalle.Producto.CodigoProducto) == false)
                    {
                        MessageBox.Show("Esto Producto esta marcado como no Facturable\nPara mayor información contacte a su jefe inmediato y notifique el problema.", "GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        cdDetalle.Producto = pProductoAnterior;
                        _ErrorCell = e.Cell;
                        e.Cancel = true;
                        return;
                    }
                    #endregion
                    break;
                case "cantidad":
                    if (e.NewValue != null && e.NewValue != DBNull.Value)
                    {
                        // Unboxing with (int) works only if the grid stores the quantity as a
                        // boxed int. Any other boxed type throws InvalidCastException.
                        int mCantidad = (int)e.NewValue;
                        // For example, 0 or -3 is rejected and 1 is accepted.
                        if (mCantidad <= 0)
                        {
                            AlertasSistema.Error("La cantidad debe ser mayor que cero.");
                            _ErrorCell = e.Cell;
                            e.Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        AlertasSistema.Error("Ingrese la cantidad");
                        _ErrorCell = e.Cell;
                        e.Cancel = true;
                        return;
                    }
                    break;
                case "precioventa":
                    // Only DBNull is tested here. A cleared price is refused without a message.
                    if (e.NewValue == DBNull.Value)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Validacion de Liquidación
                    bool hayPromocion = false;
                    // Promotion rules apply only to exclusive or expert clients (either value
                    // above zero), under Cliente billing, when the row holds a promotion
                    // configuration object.
                    if (this.ClienteExclusivo > 0 || this.ClienteExperto > 0)
                    {
                        if (this.TipoFacturacion == TipoFacturacion.Cliente && e.Cell.Row.Cells["objeto_promocion"].Value != null && e.Cell.Row.Cells["objeto_promocion"].Value != DBNull.Value)
                        {
                            ProductoConfiguracionPromocion objProp = (ProductoConfiguracionPromocion)e.Cell.Row.Cells["objeto_promocion"].Value;
                            // The break at the end of the loop body means only the first
                            // associated promotion is looked at. Once any promotion exists,
                            // hayPromocion ends the price case below, whether or not the edit was
                            // cancelled.
                            foreach (Promocion objProm in objProp.PromocionesAsociadas)
                            {
                                hayPromocion = true;

                                switch (objProm.Tipo_Promocion)
                                {
                                    case Promocion.Tipo_Promocion_Enum.Liquidacion:
                                        AlertasSistema.Warning("No se puede modificar el precio de este producto, ya que esta en precio de Liquidación: " + objProm.Descripcion);
                                        this._ErrorCell = e.Cell;
                                        e.Cancel = true;
                                        // This break only leaves the inner switch. The break after
                                        // the switch is what ends the foreach.
                                        break;

                                    case Promocion.Tipo_Promocion_Enum.Oferta_Angel:
                                        AlertasSistema.Warning("No se puede modificar el precio de este producto, ya que esta en precio de Oferta: " + objProm.Descripcion);
                                        this._ErrorCell = e.Cell;
                                        e.Cancel = true;
                                        break;

                                    case Promocion.Tipo_Promocion_Enum.Sorteo:
                                        // Under a Sorteo promotion the price may rise but not
                                        // fall. For example, old 100 and new 90 cancels, while new
                                        // 110 is accepted.
                                        decimal pPrecioViejo = Convert.ToDecimal(e.Cell.Value);
                                        decimal pPrecioNuevo = Convert.ToDecimal(e.NewValue);
                                        if (pPrecioViejo > pPrecioNuevo)
                                        {
                                            AlertasSistema.Warning("No esta autorizado para bajar el precio: " + objProm.Descripcion);
                                            this._ErrorCell = e.Cell;
                                            e.Cancel = true;
                                        }
                                        break;

                                    case Promocion.Tipo_Promocion_Enum.Promocion:
                                        AlertasSistema.Warning("No se puede modificar el precio de este producto, ya que esta en promoción: " + objProm.Descripcion);
                                        this._ErrorCell = e.Cell;
                                        e.Cancel = true;
                                        break;
                                }
                                break;
                            }
                        }
                    }

                    // With a promotion present, none of the negotiated-price or validator checks
                    // below run.
                    if (hayPromocion) break;

                    if (!cdDetalle.Producto.EsEspecial)
                    {
                        // The cast expects a boxed bool in permitir_cambio_precio. False marks a
                        // price negotiated with the client, which cannot be edited.
                        if ((bool)e.Cell.Row.Cells["permitir_cambio_precio"].Value)
                        {
                            ValidarFacturacion vFac = this.GetValidarFacturacion(cdDetalle.Producto.CodigoProducto.Trim());
                            // The old detail price is kept, and the new price is written into
                            // cdDetalle before validation so ValidarPrecio sees it. A rejection
                            // writes the old price back.
                            decimal pPrecioViejo = cdDetalle.PrecioVenta;
                            cdDetalle.PrecioVenta = Convert.ToDecimal(e.NewValue);
                            // && binds tighter than ||, so each pair is a not-null test on one id
                            // column. Because of short-circuiting, ValidarPrecio is only called
                            // when the row has no combo, single-promotion or lot-promotion id. It
                            // receives the inventory cache entry, price type, base currency, user
                            // and branch.
                            if (
                                e.Cell.Row.Cells["comboid"].Value != null && e.Cell.Row.Cells["comboid"].Value != DBNull.Value ||
                                e.Cell.Row.Cells["spromoid"].Value != DBNull.Value && e.Cell.Row.Cells["spromoid"].Value != null ||
                                e.Cell.Row.Cells["promo_lote_id"].Value != null && e.Cell.Row.Cells["promo_lote_id"].Value != DBNull.Value ||
                                vFac.ValidarPrecio(cdDetalle, iCache.Get(cdDetalle.Producto.CodigoProducto, false), codigotipoprecio, mcCambio.Base.CodigoMoneda, UserActual, soSucursal.NumSucursal)
                                )
                                break;
                            else // El cambio de precio no es valido se debe devolver el precio y cancelar el evento.
                            {
                                cdDetalle.PrecioVenta = pPrecioViejo;
                                this._ErrorCell = e.Cell;
                                e.Cancel = true;
                                return;
                            }
                        }
                        else
                        {
                            AlertasSistema.Warning("No se puede modificar el precio de este producto, ya que ha sido previamente negociado con el cliente!");
                            this._ErrorCell = e.Cell;
                            e.Cancel = true;
                            break;
                        }
                    }
                    else
                    {
                        // For special products any positive price is taken directly into the
                        // detail. Zero or a negative price cancels the edit without a message.
                        if (e.NewValue != DBNull.Value)
                        {
                            if (Convert.ToDecimal(e.NewValue) > 0)
                                cdDetalle.PrecioVenta = Convert.ToDecimal(e.NewValue);
                            else
                                e.Cancel = true;
                        }
                        else
                            e.Cancel = true;
                    }
                    break;
                case "descuento":
                    // The discount is an amount, not a percentage, compared with the row's unit
                    // price. With a price of 50, a discount of 60 cancels and a discount of
                    // exactly 50 passes.
                    if (e.NewValue == DBNull.Value)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        if (Convert.ToDecimal(e.NewValue) > (decimal)e.Cell.Row.Cells["precioventa"].Value)
                        {
                            e.Cancel = true;
                            AlertasSistema.Warning("El descuento no puede ser mayor que el precio unitario del producto!");
                            return;
                        }
                    }

                    if (!cdDetalle.Producto.EsEspecial)
                    {
                        // A false permitir_cambio_descuento means the discount was negotiated with
                        // the client and is locked.
                        if ((bool)e.Cell.Row.Cells["permitir_cambio_descuento"].Value)
                        {
                            // A mandatory percentage of zero or less means there is no minimum
                            // discount, so the free-discount path with the validator is used.
                            if ((decimal)e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value <= 0)
                            {
                                // The cell's current discount is kept so it can be restored into
                                // cdDetalle if the validator refuses the change.
                                decimal mDescuento = (decimal)e.Cell.Value;
                                if (e.NewValue == DBNull.Value)
                                {
                                    cdDetalle.Descuento = mDescuento;
                                    e.Cancel = true;
                                    CalcularTotal();
                                    return;
                                }

                                // The new amount is written before validation, because
                                // ValidarDescuento reads it from cdDetalle.
                                cdDetalle.Descuento = Convert.ToDecimal(e.NewValue);

                                ValidarFacturacion vFac = this.GetValidarFacturacion(cdDetalle.Producto.CodigoProducto.Trim());

                                // A negative amount is kept in the detail without calling the
                                // validator.
                                if (cdDetalle.Descuento >= 0)
                                {
                                    // The old discount from the cell is passed in, so the
                                    // validator can compare it with the new one. On rejection the
                                    // detail discount returns to the previous value.
                                    if (vFac.ValidarDescuento(this.cdDetalle, iCache.Get(cdDetalle.Producto.CodigoProducto, false), this.codigotipoprecio, (decimal)e.Cell.Value, UserActual, soSucursal.NumSucursal, ClienteExperto, ClienteExclusivo) == false)
                                    {
                                        cdDetalle.Descuento = mDescuento;
                                        e.Cancel = true;
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // The minimum is the unit price times the mandatory percentage,
                                // rounded to 2 decimals. For example, price 200 at 10% gives
                                // 20.00.
                                decimal pNuevoDesc = Convert.ToDecimal(e.NewValue);
                                decimal pDescObligatorio = Math.Round(this.cdDetalle.PrecioVenta * ((decimal)e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value / 100), 2);
                                if (pNuevoDesc < pDescObligatorio)
                                {
                                    // A discount below the minimum, such as 15 against 20.00,
                                    // cancels the edit and sets the detail back to the minimum
                                    // amount.
                                    this.cdDetalle.Descuento = pDescObligatorio;
                                    this._ErrorCell = e.Cell;
                                    e.Cancel = true;
                                    AlertasSistema.Warning("No puede bajar el descuento.\n" +
                                                "Debe dar por lo menos un " + e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value + "% de Descuento.");
                                    return;
                                }
                                else
                                {
                                    // The new discount as a percentage (3 decimals) is compared
                                    // with the mandatory percentage (2 decimals). With price 200
                                    // and minimum 10%, a discount of 30 is 15.000%, which is
                                    // higher and needs authorization. A discount of 20 is 10.000%,
                                    // which is not higher and is accepted directly.
                                    if (Math.Round(pNuevoDesc / this.cdDetalle.PrecioVenta * 100, 3) > Math.Round((decimal)e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value, 2))
                                    {
                                        if (!ValidaNuevoDescuento())
                                        {
                                            this.cdDetalle.Descuento = pDescObligatorio;
                                            this._ErrorCell = e.Cell;
                                            e.Cancel = true;
                                            return;
                                        }
                                    }
                                    // Reached when the discount is at the minimum or authorization
                                    // was granted, so the new amount is kept.
                                    this.cdDetalle.Descuento = pNuevoDesc;
                                }
                            }
                        }
                        else
                        {
                            AlertasSistema.Warning("No se puede modificar el descuento de este producto, ya que ha sido previamente negociado con este cliente!");
                            this._ErrorCell = e.Cell;
                            e.Cancel = true;
                            break;
                        }
                    }
                    else
                    {
                        // For special products the discount edit is cancelled in every branch, so
                        // their discount cannot be changed here.
                        if (e.NewValue == DBNull.Value)
                        {
                            e.Cancel = true;
                            break;
                        }
                        if (Convert.ToDecimal(e.NewValue) > 0)
                            e.Cancel = true;
                        else
                            e.Cancel = true;
                    }

                    break;
            }
        }

        /// <summary>
        /// Returns true if the current user holds authorization level 15 at this branch, or if they
        /// choose to enter a password and the authorization dialog returns OK. A missing permission
        /// is signalled by throwing GalnelinException inside the try, which moves control to the
        /// password offer in the catch.
        /// </summary>
        private bool ValidaNuevoDescuento()
        {
            bool Valido = false;

            try
            {
                // This warning is shown on every call, before the permission is checked.
                AlertasSistema.Warning("El descuento que desea ingresar es mayor al permitido por la gerencia.\n");

                // The employee code is trimmed before the level-15 check for the current branch
                // number.
                if (UserActual.TieneAutorizacionEnEsteNivel(UserActual.CodigoEmpleado.Trim(), 15, soSucursal.NumSucursal))
                {
                    Valido = true;
                }
                else
                {
                    Valido = false;
                    throw new GalnelinException("No posee permisos para dar este precio");
                }
            }
            catch (GalnelinException)
            {
                // If the user declines the prompt, no dialog opens and the method returns false.
                if (AlertasSistema.Question("Usted no tiene permisos para dar ese precio, ¿Desea ingresar clave?") == DialogResult.Yes)
                {
                    // The dialog receives the same connection, level and branch, so another user's
                    // credentials can approve the discount.
                    frmValidarNivelAutorizacionConClave frm = new frmValidarNivelAutorizacionConClave(pscConnection, 15, soSucursal.NumSucursal);
                    if (frm.ShowDialog() == DialogResult.OK)
                        Valido = true;
                    else
                        Valido = false;
                }
                else
                    Valido = false;
            }

            return Valido;
        }

        private bool ProductoFacturable(string pCodigoProducto)
        {
            // The code is passed as a bound VarChar parameter rather than written into the SQL
            // text.
            PgSqlCommand cmd = new PgSqlCommand("select facturable from public.producto where codigoproducto = :codigoproducto", pscConnection);
            cmd.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = pCodigoProducto;
            // A database NULL in facturable counts as billable. When no row matches, ExecuteScalar
            // returns null, which is not DBNull, and Convert.ToBoolean turns that null into false.
            if (System.Convert.IsDBNull(cmd.ExecuteScalar()))
                return true;

            return System.Convert.ToBoolean(cmd.ExecuteScalar());
        }
    }
}
