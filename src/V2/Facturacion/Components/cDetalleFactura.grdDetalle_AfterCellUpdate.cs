using System;
using System.Linq;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public partial class cDetalleFactura : System.Windows.Forms.UserControl
    {

        private void grdDetalle_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {



            // While _ErrorCell is set, no edit is processed. Prices, promotions and totals are
            // left untouched until it is cleared.
            if (_ErrorCell == null)
            {




                // Columns not listed here are accepted without any recalculation.
                switch (e.Cell.Column.Key)
                {
                    //CASO Y CONFIGURACIONES: CUANDO EL VALOR DE LA CELDA CAMBIA LA PROPIEDAD VALOR DECIMAL PARA MODIFICAR EL DETALLE DE VENTA

                    case "codigoproducto": // cuando se oprime ENTER en la columna del codigodelproducto, quiere decir que el nuevo producto esta en la fila nueva

                        // Every cell written below would otherwise raise AfterCellUpdate and
                        // AfterRowInsert and run this handler again, partway through. Both events
                        // are switched back on only at the end of this case.
                        grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.AfterRowInsert, false);
                        grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.AfterCellUpdate, false);

                        // cdDetalle.Producto is read as the product for the code just entered. It
                        // is not looked up here.
                        e.Cell.Row.Cells["descripcion"].Value = cdDetalle.Producto.Descripcion;
                   
                        // The starting quantity is 1 when CodB is set and 0 otherwise. The
                        // quantity case does the later rounding to unidadventa.
                        if (CodB)
                            e.Cell.Row.Cells["cantidad"].Value = 1;
                        else
                            e.Cell.Row.Cells["cantidad"].Value = 0;

                        // The object and the cell are both reset so that a discount left over from
                        // the product previously on this row is not carried over.
                        cdDetalle.Descuento = 0; //reiniciando el valor del descuento
                        e.Cell.Row.Cells["descuento"].Value = 0; //se llena la columna de los descuentos

                        // This is only used to ask whether the branch has a promotion enabled for
                        // every customer. It decides how objeto_promocion is filled.
                        SistemaLealtad.Clases.Promocion ListaDePromocionesEnFechaParaTodosLosClientes = new SistemaLealtad.Clases.Promocion(pscConnection);


                        if (ListaDePromocionesEnFechaParaTodosLosClientes.HayPromoHabAplicaTodosLosClientes(soSucursal.NumSucursal))
                        {
                            // The entered code is trimmed before every promotion lookup, so padded
                            // codes still match.
                            if (ListaDePromocionesEnFechaParaTodosLosClientes.ProductoEstaEnAlgunaPromocionDeLiquidacion(e.Cell.Value.ToString().Trim(), soSucursal.NumSucursal))
                            {
                                int ProfileID = 0;
                                // ClienteExclusivo is tested first, so when both are set the
                                // exclusive customer's promotions win.
                                if (ClienteExclusivo > 0)
                                {
                                    ListaProductoEnPromocion = new SistemaLealtad.Clases.BolsonProductoEnPromocion(pscConnection, soSucursal.NumSucursal, ClienteExclusivo);
                                    ProfileID = iClienteExclusivo;
                                }
                                else if (ClienteExperto > 0)
                                {
                                    ListaProductoEnPromocion = new SistemaLealtad.Clases.BolsonProductoEnPromocion(pscConnection, soSucursal.NumSucursal, ClienteExperto);
                                    ProfileID = iClienteExperto;
                                }
                                else
                                {
                                    // With no loyalty customer, the general list is built and
                                    // ProfileID stays 0.
                                    ListaProductoEnPromocion = new SistemaLealtad.Clases.BolsonProductoEnPromocion(pscConnection, soSucursal.NumSucursal);
                                }

                                SistemaLealtad.Clases.BolsonProductoEnPromocion.ProductoConfiguracionPromocion PromocionenLaQueEstaEsteProducto = ListaProductoEnPromocion.ProductoTienePromocion(e.Cell.Value.ToString().Trim(), ProfileID, soSucursal.NumSucursal);



                                if (PromocionenLaQueEstaEsteProducto != null)
                                {
                                    // The matched promotion setup is stored on the row. The
                                    // product, quantity and price cases all read it back from this
                                    // cell, so DBNull here means no promotion for the rest of the
                                    // row's life.
                                    e.Cell.Row.Cells["objeto_promocion"].Value = PromocionenLaQueEstaEsteProducto;
                                }
                                else
                                {
                                    e.Cell.Row.Cells["objeto_promocion"].Value = DBNull.Value;
                                }
                            }
                            else if (ClienteExclusivo > 0 || ClienteExperto > 0)
                            {
                                int ProfileID = 0;
                                if (ClienteExclusivo > 0)
                                {
                                    ProfileID = ClienteExclusivo;
                                }
                                else if (ClienteExperto > 0)
                                {
                                    ProfileID = ClienteExperto;
                                }

                                SistemaLealtad.Clases.BolsonProductoEnPromocion.ProductoConfiguracionPromocion PromocionenLaQueEstaEsteProducto = ListaProductoEnPromocion.ProductoTienePromocion(e.Cell.Value.ToString().Trim(), ProfileID, soSucursal.NumSucursal);

                                if (PromocionenLaQueEstaEsteProducto != null)
                                {
                                    e.Cell.Row.Cells["objeto_promocion"].Value = PromocionenLaQueEstaEsteProducto;
                                }
                                else
                                {
                                    e.Cell.Row.Cells["objeto_promocion"].Value = DBNull.Value;
                                }
                            }
                            else
                            {
                                e.Cell.Row.Cells["objeto_promocion"].Value = DBNull.Value;
                            }
                        }
                        else if (ClienteExclusivo > 0 || ClienteExperto > 0)
                        {
                            int ProfileID = 0;
                            if (ClienteExclusivo > 0)
                            {
                                ProfileID = ClienteExclusivo;
                            }
                            else if (ClienteExperto > 0)
                            {
                                ProfileID = ClienteExperto;
                            }

                            SistemaLealtad.Clases.BolsonProductoEnPromocion.ProductoConfiguracionPromocion PromocionenLaQueEstaEsteProducto = ListaProductoEnPromocion.ProductoTienePromocion(e.Cell.Value.ToString().Trim(), ProfileID, soSucursal.NumSucursal);
                            if (PromocionenLaQueEstaEsteProducto != null)
                            {
                                e.Cell.Row.Cells["objeto_promocion"].Value = PromocionenLaQueEstaEsteProducto;
                            }
                            else
                            {
                                e.Cell.Row.Cells["objeto_promocion"].Value = DBNull.Value;
                            }
                        }
                        else
                        {
                            e.Cell.Row.Cells["objeto_promocion"].Value = DBNull.Value;
                        }


                        // The general no-card list only colours the cell orange to flag a
                        // promotion. It does not change the price.
                        if (ListaProductoEnPromocionGeneralSinTarjeta != null)
                        {

                            SistemaLealtad.Clases.BolsonProductoEnPromocion.ProductoConfiguracionPromocion PromocionenLaQueEstaEsteProducto = ListaProductoEnPromocionGeneralSinTarjeta.ProductoTienePromocion(e.Cell.Value.ToString().Trim());
                            if (PromocionenLaQueEstaEsteProducto != null)
                            {
                                if (PromocionenLaQueEstaEsteProducto.PromocionesAsociadas.Count > 0)
                                {
                                    e.Cell.Row.Cells["unidadventa"].Appearance.BackColor = System.Drawing.Color.Orange;
                                }
                            }

                        }


                        // The price has to be computed before precioventa is read just below.
                        // Every promotion branch further down starts from this value.
                        CalcularPrecioProducto(e, codigotipoprecio);

                        // PrecioVentaOriginal starts equal to the list price. Each promotion that
                        // changes the price writes both fields together, so after a promotion the
                        // original price is the promotional one.
                        cdDetalle.PrecioVenta = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);
                        cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);


                        e.Cell.Row.Cells["unidadventa"].Value = cdDetalle.Producto.UnidadVenta;

                        // Loyalty customers may edit both price and discount. Everyone else may
                        // edit only the price. Later branches override these defaults.
                        if (ClienteExclusivo > 0 || ClienteExperto > 0)
                        {

                            e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;

                        }
                        else
                        {
                            e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                        }

                        // cdDetalle.Descuento is still the 0 set above at this point, so the cell
                        // is written with 0.
                        e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;

                        // TipoPrecioAcordado is stored as an int and cast back to TipoFacturacion
                        // when special discounts are requested below.
                        ValidarFacturacion ValidacionFacturacionPrecio = GetValidarFacturacion(cdDetalle.Producto.CodigoProducto.Trim());
                        cdDetalle.TipoPrecioAcordado = (int)ValidacionFacturacionPrecio.ValidacionesFacturacion.TipoFacturacion;

                        // A product on a negotiated price list has price and discount locked. It
                        // skips all promotion, credit-discount and combo handling.
                        if (cdDetalle.Producto.Configuracion_Precio_de_Producto.Lista_Precio_Negociada)
                        {
                            e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                        }
                        else
                            //Si el producto es Especial
                            if (cdDetalle.Producto.EsEspecial)
                        {
                            // Special products are entered through the calculator. The main cells
                            // become buttons and the discount is disabled.
                            e.Cell.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                            e.Cell.Row.Cells["descripcion"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                            e.Cell.Row.Cells["cantidad"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                            e.Cell.Row.Cells["precioventa"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                            e.Cell.Row.Cells["descuento"].Activation = Infragistics.Win.UltraWinGrid.Activation.Disabled;

                            AbrirCalculadora(cdDetalle, e.Cell.Row);
                        }
                        else
                        {

                            // The branch-wide promotion check is asked again here with a new
                            // object, so both checks go to the data source separately.
                            if (new SistemaLealtad.Clases.Promocion(pscConnection).HayPromoHabAplicaTodosLosClientes(soSucursal.NumSucursal))
                            {
                                if (e.Cell.Row.Cells["objeto_promocion"].Value != null && e.Cell.Row.Cells["objeto_promocion"].Value != System.DBNull.Value)
                                {
                                    // Promotions are applied in the order of PromocionesAsociadas,
                                    // and each one works on the price left by the one before.
                                    // Because an exclusive promotion blocks everything after it,
                                    // the order of this list decides the final price.
                                    foreach (SistemaLealtad.Clases.Promocion ObjPromocion in ((SistemaLealtad.Clases.BolsonProductoEnPromocion.ProductoConfiguracionPromocion)e.Cell.Row.Cells["objeto_promocion"].Value).PromocionesAsociadas)
                                    {

                                        switch (ObjPromocion.Tipo_Promocion)
                                        {
                                            case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromocionDeLiquidacion:
                                                // contiene_promo_excluyente is the gate between
                                                // promotions. Once an exclusive promotion has been
                                                // applied to the row, every later promotion in this
                                                // loop, and in later quantity and price edits, is
                                                // skipped. Convert.ToBoolean accepts null as false
                                                // but throws on DBNull, so the column must hold a
                                                // boolean or null.
                                                if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                {

                                                    // This is a direct unbox, so precioventa must hold a
                                                    // boxed decimal at this point. It is captured before
                                                    // the new price is written so that DescuentoSufrido
                                                    // can be worked out afterwards.
                                                    decimal ValorAnteriorProducto_Promo_Liquidacion = (decimal)e.Cell.Row.Cells["precioventa"].Value;

                                                    PgSqlCommand cmd = new PgSqlCommand("select * from autorizaciones_precio.sp_devuelve_precio_costo_producto ( :codigoproducto, :sucursal )", pscConnection);
                                                    cmd.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = e.Cell.Value;
                                                    cmd.Parameters.Add("sucursal", PgSqlType.VarChar).Value = soSucursal.NumSucursal;
                                                    // The liquidation price is the cost from the
                                                    // database plus the promotion's extra margin,
                                                    // rounded to 2 decimals. Example: cost 12.34 with 10
                                                    // percent gives 12.34 * 1.10 = 13.574, which becomes
                                                    // 13.57. If the query returns no row, ExecuteScalar
                                                    // gives null, Convert.ToDecimal turns that into 0
                                                    // and the price becomes 0.00. A DBNull result makes
                                                    // the conversion throw.
                                                    decimal dNuevo_Precio_Costo_Promo_Liquid = Math.Round(Convert.ToDecimal(cmd.ExecuteScalar()) * (1 + (Convert.ToDecimal(ObjPromocion.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion) / Convert.ToDecimal(100))), 2);

                                                    e.Cell.Row.Cells["precioventa"].Value = dNuevo_Precio_Costo_Promo_Liquid;

                                                    // The liquidation price is final: price and discount
                                                    // are both locked.
                                                    e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                                    e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;


                                                    cdDetalle.PrecioVenta = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);
                                                    cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);


                                                    // This is written after the price change, so the
                                                    // current promotion is still applied even if it is
                                                    // exclusive. Only the promotions that follow it are
                                                    // blocked.
                                                    e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;

                                                    Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase ComboPromocionAplicada = new Core.Facturacion.Detalle.V2.SubDetallePromocionesClase();


                                                    // The applied-promotion detail is an ArrayList kept
                                                    // on the row. Each applied promotion is appended to
                                                    // it, and the list is created on first use.
                                                    if ((e.Cell.Row.Cells["objeto_detalle_promo"].Value != null && e.Cell.Row.Cells["objeto_detalle_promo"].Value != DBNull.Value))
                                                    {
                                                        System.Collections.ArrayList list = (System.Collections.ArrayList)e.Cell.Row.Cells["objeto_detalle_promo"].Value;


                                                        ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                        ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                        // DescuentoSufrido is the old price minus the
                                                        // liquidation price. It comes out negative when the
                                                        // cost plus margin is above the previous price. It
                                                        // is set to 0 when the previous price was not
                                                        // positive.
                                                        if (ValorAnteriorProducto_Promo_Liquidacion > 0)
                                                            ComboPromocionAplicada.DescuentoSufrido = ValorAnteriorProducto_Promo_Liquidacion - dNuevo_Precio_Costo_Promo_Liquid;
                                                        else
                                                            ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);

                                                        ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                        ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;


                                                        list.Add(ComboPromocionAplicada);


                                                        e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                    }
                                                    else
                                                    {
                                                        ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                        ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                        if (ValorAnteriorProducto_Promo_Liquidacion > 0)
                                                            ComboPromocionAplicada.DescuentoSufrido = ValorAnteriorProducto_Promo_Liquidacion - dNuevo_Precio_Costo_Promo_Liquid;
                                                        else
                                                            ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);
                                                        ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                        ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                        System.Collections.ArrayList list = new System.Collections.ArrayList();
                                                        list.Add(ComboPromocionAplicada);
                                                        e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                    }


                                                    // The invoice-level list of applied promotions only
                                                    // grows in this handler. Each applied promotion adds
                                                    // one entry, including when the same product is
                                                    // entered again.
                                                    Clases.FacturaPromocionTipo FacturaPromocion = new Clases.FacturaPromocionTipo(pscConnection);
                                                    FacturaPromocion.TipoPromoAplicada = Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLealtad;
                                                    FacturaPromocion.PromoID = ObjPromocion.PromocionID.ToString();
                                                    CombosPromosAplicadosAFactura.Add(FacturaPromocion);


                                                    // The sky-blue price marks a row priced by
                                                    // liquidation.
                                                    e.Cell.Row.Cells["precioventa"].Appearance.BackColor = System.Drawing.Color.SkyBlue;


                                                }
                                                break;

                                            case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromoPorcentajeSobrePrecioEnOferta:
                                                // The offer percentage is taken off the current
                                                // price, with the amount rounded to 2 decimals
                                                // before it is subtracted. Example: 49.99 at 10
                                                // percent gives 4.999, which rounds to 5.00, so the
                                                // new price is 44.99. An earlier liquidation
                                                // promotion in the same loop has already changed the
                                                // price this starts from.
                                                if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                {
                                                    //Paso 1: Sacamos el Precio inicial
                                                    decimal dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);
                                                    //Paso 2: Aplicamos el porcentaje a la nueva promoción
                                                    decimal dNuevo_Precio_Promo_PorcentajeSobrePrecioEnOferta = (dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta - Math.Round(dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta * (Convert.ToDecimal(ObjPromocion.Porcentaje_Sobre_Precio_En_Oferta) / Convert.ToDecimal(100)), 2));
                                                    //Paso 3: Asignamos el nuevo precio
                                                    e.Cell.Row.Cells["precioventa"].Value = dNuevo_Precio_Promo_PorcentajeSobrePrecioEnOferta;

                                                    // The offer price is final: price and discount are
                                                    // both locked.
                                                    e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                                    e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                                    cdDetalle.PrecioVenta = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);
                                                    cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);

                                                    e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;

                                                    Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase ComboPromocionAplicada = new Core.Facturacion.Detalle.V2.SubDetallePromocionesClase();


                                                    if ((e.Cell.Row.Cells["objeto_detalle_promo"].Value != null && e.Cell.Row.Cells["objeto_detalle_promo"].Value != DBNull.Value))
                                                    {
                                                        System.Collections.ArrayList list = (System.Collections.ArrayList)e.Cell.Row.Cells["objeto_detalle_promo"].Value;

                                                        ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                        ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                        if (dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta > 0)
                                                            ComboPromocionAplicada.DescuentoSufrido = dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta - dNuevo_Precio_Promo_PorcentajeSobrePrecioEnOferta;
                                                        else
                                                            ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);

                                                        ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                        ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                        list.Add(ComboPromocionAplicada);

                                                        e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                    }
                                                    else
                                                    {
                                                        ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                        ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                        if (dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta > 0)
                                                            ComboPromocionAplicada.DescuentoSufrido = dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta - dNuevo_Precio_Promo_PorcentajeSobrePrecioEnOferta;
                                                        else
                                                            ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);

                                                        System.Collections.ArrayList list = new System.Collections.ArrayList();
                                                        list.Add(ComboPromocionAplicada);
                                                        e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;

                                                    }
                                                    Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo FacturaPromocion = new Clases.FacturaPromocionTipo(pscConnection);
                                                    FacturaPromocion.TipoPromoAplicada = Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLealtad;
                                                    FacturaPromocion.PromoID = ObjPromocion.PromocionID.ToString();
                                                    CombosPromosAplicadosAFactura.Add(FacturaPromocion);
                                                }
                                                break;
                                            case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromoPorcentajeDescuento:
                                                if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                {
                                                    //CASO: El descuento se aplica al precio x descuento
                                                    decimal dPrecioAnterior = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);

                                                    decimal nuevoDescuento_x_porcentaje_de_promocion = default(decimal);
                                                    decimal nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago = default(decimal);

                                                    // tPago is read when the product is entered, so
                                                    // changing the payment type afterwards does not
                                                    // change discounts already computed here.
                                                    switch (tPago)
                                                    {
                                                        case Core.Tools.TiposPago.TarjetaCredito:
                                                        case Core.Tools.TiposPago.TarjetaDebito:
                                                            if (!ObjPromocion.AplicaACualquierFormaDePago)
                                                            {
                                                                // ObtenerPorcentajeRetencionTarjetaCredito is asked
                                                                // only when the promotion is limited to certain
                                                                // payment types. Otherwise the retention stays 0 and
                                                                // the full percentage applies.
                                                                nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago = ObtenerPorcentajeRetencionTarjetaCredito(e.Cell.Row.Cells["codigoproducto"].Value.ToString(), tPago);
                                                            }

                                                            // When the retention is equal to or larger than the
                                                            // promotion percentage, no discount is given, rather
                                                            // than a negative one.
                                                            if (Convert.ToDecimal(ObjPromocion.Porcentaje_Descuento_Promocion_Por_Descuento) > nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago)
                                                            {
                                                                // On card payments the promotion percentage is cut
                                                                // by the card retention percentage before it is
                                                                // applied. The rate is rounded to 2 decimals first,
                                                                // and then the amount is rounded. Example: price
                                                                // 200.00, promotion 15 and retention 3 give 0.12, so
                                                                // the discount is 24.00. Math.Round on decimal
                                                                // rounds half to even, so a 12.5 percent rate
                                                                // becomes 0.12, not 0.13.
                                                                nuevoDescuento_x_porcentaje_de_promocion = Math.Round(dPrecioAnterior * Math.Round((Convert.ToDecimal(ObjPromocion.Porcentaje_Descuento_Promocion_Por_Descuento - nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago) / Convert.ToDecimal(100.00)), 2), 2);
                                                            }
                                                            else
                                                            {
                                                                nuevoDescuento_x_porcentaje_de_promocion = default(decimal);
                                                            }
                                                            break;
                                                        default:
                                                            // For any payment type other than a credit or debit
                                                            // card, the full promotion percentage applies.
                                                            // Example: price 200.00 at 15 percent gives 0.15 *
                                                            // 200.00 = 30.00. The result is stored as an amount
                                                            // in the descuento column, not as a percentage, and
                                                            // precioventa itself is left unchanged.
                                                            nuevoDescuento_x_porcentaje_de_promocion = Math.Round(dPrecioAnterior * Math.Round((Convert.ToDecimal(ObjPromocion.Porcentaje_Descuento_Promocion_Por_Descuento) / Convert.ToDecimal(100.00)), 2), 2);
                                                            break;
                                                    }

                                                    // The price stays editable for this promotion type.
                                                    // When it is edited, the precioventa case recomputes
                                                    // the discount from the new price.
                                                    e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                                                    e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                                    cdDetalle.Descuento = nuevoDescuento_x_porcentaje_de_promocion;

                                                    e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;

                                                    e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;


                                                    Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase ComboPromocionAplicada = new Core.Facturacion.Detalle.V2.SubDetallePromocionesClase();


                                                    if ((e.Cell.Row.Cells["objeto_detalle_promo"].Value != null && e.Cell.Row.Cells["objeto_detalle_promo"].Value != DBNull.Value))
                                                    {
                                                        System.Collections.ArrayList list = (System.Collections.ArrayList)e.Cell.Row.Cells["objeto_detalle_promo"].Value;

                                                        ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                        ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                        // For this type the recorded DescuentoSufrido is the
                                                        // discount amount itself, or 0 when the price was
                                                        // not positive.
                                                        if (dPrecioAnterior > 0)
                                                            ComboPromocionAplicada.DescuentoSufrido = nuevoDescuento_x_porcentaje_de_promocion;
                                                        else
                                                            ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);
                                                        ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                        ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                        list.Add(ComboPromocionAplicada);

                                                        e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                    }
                                                    else
                                                    {
                                                        ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                        ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                        if (dPrecioAnterior > 0)
                                                            ComboPromocionAplicada.DescuentoSufrido = nuevoDescuento_x_porcentaje_de_promocion;
                                                        else
                                                            ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);
                                                        ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                        ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                        System.Collections.ArrayList list = new System.Collections.ArrayList();
                                                        list.Add(ComboPromocionAplicada);

                                                        e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                    }



                                                    Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo FacturaPromocion = new Clases.FacturaPromocionTipo(pscConnection);
                                                    FacturaPromocion.TipoPromoAplicada = Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLealtad;
                                                    FacturaPromocion.PromoID = ObjPromocion.PromocionID.ToString();
                                                    CombosPromosAplicadosAFactura.Add(FacturaPromocion);
                                                }
                                                break;
                                            case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromoDosProductos:
                                                if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                {
                                                    // Rows carrying a buy-X-get-Y promotion have their
                                                    // price and discount locked.
                                                    e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                                    e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                                    //caso especial la promocion dos productos x unidades dados genera promocion x cantidad
                                                    string codigo_producto_normal = e.Cell.Value.ToString().Trim();

                                                    // A promotion can name a different product as the
                                                    // gift. Otherwise the product just entered is the
                                                    // gift.
                                                    if (ObjPromocion.CodigoProducto != null && ObjPromocion.CodigoProducto != "")
                                                    {
                                                        codigo_producto_normal = ObjPromocion.CodigoProducto;
                                                    }


                                                    Int32 nCantidadDelProductoQuePideEnLaFactura = Convert.ToInt32(e.Cell.Row.Cells["cantidad"].Value);

                                                    e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;


                                                    // A quantity of 1 or less adds no gift row at this
                                                    // point. The row's quantity is the one set when the
                                                    // product was entered.
                                                    if (nCantidadDelProductoQuePideEnLaFactura > 1)
                                                    {
                                                        // Whole-number division, the same as in the quantity
                                                        // case. Example: buy 2, get 1, with a quantity of 5
                                                        // gives 2 gift units. A Compre_X_Unidades of zero
                                                        // throws.
                                                        Int32 nCantidadPromo = Convert.ToInt32(nCantidadDelProductoQuePideEnLaFactura / ObjPromocion.Compre_X_Unidades);
                                                        Int32 nResultado = nCantidadPromo * ObjPromocion.Lleve_Y_Unidades;
                                                        Int32 vbYES = 1;
                                                        // An existing "C" line for the gift product is
                                                        // increased rather than duplicated. The new line is
                                                        // added with a zero price and a zero discount.
                                                        if (!IsInFactura(codigo_producto_normal, "C"))
                                                        {
                                                            AddProducto_desde_promocion(e.Cell.Row, codigo_producto_normal, nResultado, "C", 0.00M, 0.00M);
                                                        }
                                                        else
                                                        {
                                                            IncrementarCantidadFactura(e.Cell.Row.Cells["codigoproducto"].Value.ToString().Trim(), Convert.ToInt32(e.Cell.Row.Cells["cantidad"].Value), codigo_producto_normal, nResultado, "C", 0.00M, 0.00M);
                                                        }


                                                        if (vbYES != 0)
                                                        {
                                                            // The row that carries the promotion is marked with
                                                            // tipo "C" whenever this block runs.
                                                            e.Cell.Row.Cells["tipo"].Value = "C";
                                                        }

                                                    }
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                                else
                                {

                                    // Loyalty promotions for retail billing are applied only to
                                    // loyalty customers.
                                    if ((ClienteExclusivo > 0 || ClienteExperto > 0) && TipoFacturacion == Core.Tools.TipoFacturacion.Detallista)
                                    {

                                        if (e.Cell.Row.Cells["objeto_promocion"].Value != null && e.Cell.Row.Cells["objeto_promocion"].Value != System.DBNull.Value)
                                        {
                                            foreach (SistemaLealtad.Clases.Promocion ObjPromocion in ((SistemaLealtad.Clases.BolsonProductoEnPromocion.ProductoConfiguracionPromocion)e.Cell.Row.Cells["objeto_promocion"].Value).PromocionesAsociadas)
                                            {


                                                switch (ObjPromocion.Tipo_Promocion)
                                                {
                                                    case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromocionDeLiquidacion:
                                                        // The same rules as the branch-wide promotion loop
                                                        // above: the exclusive flag, cost plus margin, and
                                                        // the detail and invoice lists.
                                                        if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                        {

                                                            decimal ValorAnteriorProducto_Promo_Liquidacion = (decimal)e.Cell.Row.Cells["precioventa"].Value;

                                                            PgSqlCommand cmd = new PgSqlCommand("select * from autorizaciones_precio.sp_devuelve_precio_costo_producto ( :codigoproducto, :sucursal )", pscConnection);
                                                            cmd.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = e.Cell.Value;
                                                            cmd.Parameters.Add("sucursal", PgSqlType.VarChar).Value = soSucursal.NumSucursal;
                                                            // Example: cost 80.00 with a 25 percent margin gives
                                                            // 100.00.
                                                            decimal dNuevo_Precio_Costo_Promo_Liquid = Math.Round(Convert.ToDecimal(cmd.ExecuteScalar()) * (1 + (Convert.ToDecimal(ObjPromocion.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion) / Convert.ToDecimal(100))), 2);

                                                            e.Cell.Row.Cells["precioventa"].Value = dNuevo_Precio_Costo_Promo_Liquid;

                                                            e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;



                                                            cdDetalle.PrecioVenta = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);
                                                            cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);


                                                            e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;

                                                            Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase ComboPromocionAplicada = new Core.Facturacion.Detalle.V2.SubDetallePromocionesClase();


                                                            if ((e.Cell.Row.Cells["objeto_detalle_promo"].Value != null && e.Cell.Row.Cells["objeto_detalle_promo"].Value != DBNull.Value))
                                                            {
                                                                System.Collections.ArrayList list = (System.Collections.ArrayList)e.Cell.Row.Cells["objeto_detalle_promo"].Value;

                                                                ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                                ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                                if (ValorAnteriorProducto_Promo_Liquidacion > 0)
                                                                    ComboPromocionAplicada.DescuentoSufrido = ValorAnteriorProducto_Promo_Liquidacion - dNuevo_Precio_Costo_Promo_Liquid;
                                                                else
                                                                    ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);

                                                                ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                                ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;


                                                                list.Add(ComboPromocionAplicada);


                                                                e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                            }
                                                            else
                                                            {
                                                                ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                                ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                                if (ValorAnteriorProducto_Promo_Liquidacion > 0)
                                                                    ComboPromocionAplicada.DescuentoSufrido = ValorAnteriorProducto_Promo_Liquidacion - dNuevo_Precio_Costo_Promo_Liquid;
                                                                else
                                                                    ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);
                                                                ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                                ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                                System.Collections.ArrayList list = new System.Collections.ArrayList();
                                                                list.Add(ComboPromocionAplicada);
                                                                e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                            }



                                                            Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo FacturaPromocion = new Clases.FacturaPromocionTipo(pscConnection);
                                                            FacturaPromocion.TipoPromoAplicada = Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLealtad;
                                                            FacturaPromocion.PromoID = ObjPromocion.PromocionID.ToString();
                                                            CombosPromosAplicadosAFactura.Add(FacturaPromocion);


                                                        }
                                                        break;

                                                    case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromoPorcentajeSobrePrecioEnOferta:
                                                        // The same offer-percentage step as above. Each
                                                        // promotion works on the price left by the one
                                                        // before it.
                                                        if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                        {
                                                            //Paso 1: Sacamos el Precio inicial
                                                            decimal dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);
                                                            //Paso 2: Aplicamos el porcentaje a la nueva promoción
                                                            decimal dNuevo_Precio_Promo_PorcentajeSobrePrecioEnOferta = (dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta - Math.Round(dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta * (Convert.ToDecimal(ObjPromocion.Porcentaje_Sobre_Precio_En_Oferta) / Convert.ToDecimal(100)), 2));
                                                            //Paso 3: Asignamos el nuevo precio
                                                            e.Cell.Row.Cells["precioventa"].Value = dNuevo_Precio_Promo_PorcentajeSobrePrecioEnOferta;

                                                            e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                                            cdDetalle.PrecioVenta = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);
                                                            cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);

                                                            e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;

                                                            Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase ComboPromocionAplicada = new Core.Facturacion.Detalle.V2.SubDetallePromocionesClase();


                                                            if ((e.Cell.Row.Cells["objeto_detalle_promo"].Value != null && e.Cell.Row.Cells["objeto_detalle_promo"].Value != DBNull.Value))
                                                            {
                                                                System.Collections.ArrayList list = (System.Collections.ArrayList)e.Cell.Row.Cells["objeto_detalle_promo"].Value;

                                                                ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                                ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                                if (dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta > 0)
                                                                    ComboPromocionAplicada.DescuentoSufrido = dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta - dNuevo_Precio_Promo_PorcentajeSobrePrecioEnOferta;
                                                                else
                                                                    ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);

                                                                ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                                ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                                list.Add(ComboPromocionAplicada);

                                                                e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                            }
                                                            else
                                                            {
                                                                ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                                ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                                if (dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta > 0)
                                                                    ComboPromocionAplicada.DescuentoSufrido = dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta - dNuevo_Precio_Promo_PorcentajeSobrePrecioEnOferta;
                                                                else
                                                                    ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);

                                                                System.Collections.ArrayList list = new System.Collections.ArrayList();
                                                                list.Add(ComboPromocionAplicada);
                                                                e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;

                                                            }
                                                            Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo FacturaPromocion = new Clases.FacturaPromocionTipo(pscConnection);
                                                            FacturaPromocion.TipoPromoAplicada = Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLealtad;
                                                            FacturaPromocion.PromoID = ObjPromocion.PromocionID.ToString();
                                                            CombosPromosAplicadosAFactura.Add(FacturaPromocion);
                                                        }
                                                        break;
                                                    case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromoPorcentajeDescuento:
                                                        if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                        {
                                                            decimal dPrecioAnterior = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);
                                                            decimal nuevoDescuento_x_porcentaje_de_promocion = default(decimal);
                                                            decimal nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago = default(decimal);

                                                            switch (tPago)
                                                            {
                                                                case Core.Tools.TiposPago.TarjetaCredito:
                                                                case Core.Tools.TiposPago.TarjetaDebito:
                                                                    if (!ObjPromocion.AplicaACualquierFormaDePago)
                                                                    {
                                                                        nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago = ObtenerPorcentajeRetencionTarjetaCredito(e.Cell.Row.Cells["codigoproducto"].Value.ToString(), tPago);
                                                                    }

                                                                    if (Convert.ToDecimal(ObjPromocion.Porcentaje_Descuento_Promocion_Por_Descuento) > nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago)
                                                                    {
                                                                        // The card retention is taken off the promotion
                                                                        // percentage, the same as in the loop above.
                                                                        nuevoDescuento_x_porcentaje_de_promocion = Math.Round(dPrecioAnterior * Math.Round((Convert.ToDecimal(ObjPromocion.Porcentaje_Descuento_Promocion_Por_Descuento - nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago) / Convert.ToDecimal(100.00)), 2), 2);
                                                                    }
                                                                    else
                                                                    {
                                                                        nuevoDescuento_x_porcentaje_de_promocion = default(decimal);
                                                                    }
                                                                    break;
                                                                default:
                                                                    nuevoDescuento_x_porcentaje_de_promocion = Math.Round(dPrecioAnterior * Math.Round((Convert.ToDecimal(ObjPromocion.Porcentaje_Descuento_Promocion_Por_Descuento) / Convert.ToDecimal(100.00)), 2), 2);
                                                                    break;
                                                            }

                                                            e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                                                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                                            cdDetalle.Descuento = nuevoDescuento_x_porcentaje_de_promocion;

                                                            e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;

                                                            e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;


                                                            Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase ComboPromocionAplicada = new Core.Facturacion.Detalle.V2.SubDetallePromocionesClase();


                                                            if ((e.Cell.Row.Cells["objeto_detalle_promo"].Value != null && e.Cell.Row.Cells["objeto_detalle_promo"].Value != DBNull.Value))
                                                            {
                                                                System.Collections.ArrayList list = (System.Collections.ArrayList)e.Cell.Row.Cells["objeto_detalle_promo"].Value;

                                                                ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                                ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                                if (dPrecioAnterior > 0)
                                                                    ComboPromocionAplicada.DescuentoSufrido = nuevoDescuento_x_porcentaje_de_promocion;
                                                                else
                                                                    ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);
                                                                ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                                ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                                list.Add(ComboPromocionAplicada);

                                                                e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                            }
                                                            else
                                                            {
                                                                ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                                ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                                if (dPrecioAnterior > 0)
                                                                    ComboPromocionAplicada.DescuentoSufrido = nuevoDescuento_x_porcentaje_de_promocion;
                                                                else
                                                                    ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);
                                                                ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                                ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                                System.Collections.ArrayList list = new System.Collections.ArrayList();
                                                                list.Add(ComboPromocionAplicada);

                                                                e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                            }



                                                            Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo FacturaPromocion = new Clases.FacturaPromocionTipo(pscConnection);
                                                            FacturaPromocion.TipoPromoAplicada = Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLealtad;
                                                            FacturaPromocion.PromoID = ObjPromocion.PromocionID.ToString();
                                                            CombosPromosAplicadosAFactura.Add(FacturaPromocion);
                                                        }
                                                        break;
                                                    case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromoDosProductos:
                                                        if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                        {
                                                            e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                                            //caso especial la promocion dos productos x unidades dados genera promocion x cantidad
                                                            string codigo_producto_normal = e.Cell.Value.ToString().Trim();

                                                            if (ObjPromocion.CodigoProducto != null && ObjPromocion.CodigoProducto != "")
                                                            {
                                                                codigo_producto_normal = ObjPromocion.CodigoProducto;
                                                            }


                                                            Int32 nCantidadDelProductoQuePideEnLaFactura = Convert.ToInt32(e.Cell.Row.Cells["cantidad"].Value);

                                                            e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;


                                                            if (nCantidadDelProductoQuePideEnLaFactura > 1)
                                                            {
                                                                // Whole-number division. Buy 2, get 1, with a
                                                                // quantity of 6 gives 3 gift units.
                                                                Int32 nCantidadPromo = Convert.ToInt32(nCantidadDelProductoQuePideEnLaFactura / ObjPromocion.Compre_X_Unidades);
                                                                Int32 nResultado = nCantidadPromo * ObjPromocion.Lleve_Y_Unidades;
                                                                Int32 vbYES = 1;
                                                                if (!IsInFactura(codigo_producto_normal, "C"))
                                                                {
                                                                    AddProducto_desde_promocion(e.Cell.Row, codigo_producto_normal, nResultado, "C", 0.00M, 0.00M);
                                                                }
                                                                else
                                                                {
                                                                    IncrementarCantidadFactura(e.Cell.Row.Cells["codigoproducto"].Value.ToString().Trim(), Convert.ToInt32(e.Cell.Row.Cells["cantidad"].Value), codigo_producto_normal, nResultado, "C", 0.00M, 0.00M);
                                                                }


                                                                if (vbYES != 0)
                                                                {
                                                                    e.Cell.Row.Cells["tipo"].Value = "C";
                                                                }

                                                            }
                                                        }
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                    else if (sCuentaCredito != "" && sCuentaCredito != null)
                                    {
                                        //Si el producto no es especial
                                        if (!cdDetalle.Producto.EsEspecial)
                                        {
                                            e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                            //Devuelve el descuento a dar sobre el producto
                                            object[] descuentos = new object[2];
                                            // descuentos[0] is a percentage unboxed as decimal,
                                            // and descuentos[1] is a TiposDescuentos. The
                                            // percentage must be a boxed decimal for the casts
                                            // below.
                                            descuentos = DevuelveDescuentoEspeciales(cdDetalle.Producto.CodigoProducto.Trim(), sCuentaCredito, (Galnelin.Core.Tools.TipoFacturacion)cdDetalle.TipoPrecioAcordado, cdDetalle);

                                            if (sCuentaCredito != "" && sCuentaCredito != null)
                                            {
                                                // A credit-customer discount is fixed. Both fields
                                                // are locked and no mandatory percentage is
                                                // recorded.
                                                if ((TiposDescuentos)descuentos[1] == TiposDescuentos.DescuentoClienteCredito)
                                                {
                                                    if ((decimal)descuentos[0] > Convert.ToDecimal(0.00))
                                                    {
                                                        // The percentage is applied to cdDetalle.PrecioVenta
                                                        // and rounded to 2 decimals. Example: 150.00 at 10
                                                        // percent gives 15.00.
                                                        cdDetalle.Descuento = Math.Round(cdDetalle.PrecioVenta * ((decimal)descuentos[0] / new decimal(100)), 2);
                                                        e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value = 0;
                                                        e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                                        e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                                        e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                                                    }
                                                    else
                                                    {
                                                        // A zero or negative percentage leaves no discount.
                                                        cdDetalle.Descuento = 0;
                                                        e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                                                    }
                                                }
                                                else if ((TiposDescuentos)descuentos[1] == TiposDescuentos.DescuentoObligatorio)
                                                {
                                                    if ((decimal)descuentos[0] > Convert.ToDecimal(0.00))
                                                    {
                                                        cdDetalle.Descuento = Math.Round(cdDetalle.PrecioVenta * ((decimal)descuentos[0] / new decimal(100)), 2);
                                                        // For a mandatory discount the percentage is kept on
                                                        // the row, and both price and discount stay
                                                        // editable.
                                                        e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value = descuentos[0];
                                                        e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                                                        e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;

                                                        e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                                                    }
                                                    else
                                                    {
                                                        cdDetalle.Descuento = 0;
                                                        e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                                                    }

                                                }
                                                else if (Convert.ToDecimal(descuentos[0]) > Convert.ToDecimal(0.00))
                                                {
                                                    // Any other discount type with a positive percentage
                                                    // only unlocks the discount for manual entry.
                                                    e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;
                                                }
                                            }
                                            else if ((TiposDescuentos)descuentos[1] == TiposDescuentos.DescuentoObligatorio)
                                            {
                                                if ((decimal)descuentos[0] > Convert.ToDecimal(0.00))
                                                {
                                                    cdDetalle.Descuento = Math.Round(cdDetalle.PrecioVenta * ((decimal)descuentos[0] / new decimal(100)), 2);
                                                    e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value = descuentos[0];
                                                    e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                                                    e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;

                                                    e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                                                }
                                                else
                                                {
                                                    cdDetalle.Descuento = 0;
                                                    e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                                                }
                                            }
                                            else
                                                if (!cdDetalle.Producto.Configuracion_Precio_de_Producto.Precio_esta_en_oferta)
                                            {
                                                // A product not on offer can have its price and
                                                // discount edited, and any discount is cleared.
                                                e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                                                e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;

                                                e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value = 0;

                                                e.Cell.Row.Cells["descuento"].Value = 0;
                                                cdDetalle.Descuento = 0;

                                            }
                                            else
                                            {
                                                // A product on offer keeps its offer price fixed,
                                                // but a discount may still be entered.
                                                e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                                e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;
                                            }
                                        }
                                        else
                                        {
                                            // A special product on a credit account may have its
                                            // price changed but gets no discount.
                                            e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                            e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value = 0;

                                            e.Cell.Row.Cells["descuento"].Value = 0;
                                            cdDetalle.Descuento = 0;
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // Without a branch-wide promotion, only loyalty customers on
                                // retail billing get promotions.
                                if ((ClienteExclusivo > 0 || ClienteExperto > 0) && TipoFacturacion == Core.Tools.TipoFacturacion.Detallista)
                                {
                                    if (e.Cell.Row.Cells["objeto_promocion"].Value != null && e.Cell.Row.Cells["objeto_promocion"].Value != System.DBNull.Value)
                                    {
                                        foreach (SistemaLealtad.Clases.Promocion ObjPromocion in ((SistemaLealtad.Clases.BolsonProductoEnPromocion.ProductoConfiguracionPromocion)e.Cell.Row.Cells["objeto_promocion"].Value).PromocionesAsociadas)
                                        {
                                            switch (ObjPromocion.Tipo_Promocion)
                                            {
                                                case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromocionDeLiquidacion:
                                                    if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                    {
                                                        decimal ValorAnteriorProducto_Promo_Liquidacion = (decimal)e.Cell.Row.Cells["precioventa"].Value;

                                                        PgSqlCommand cmd = new PgSqlCommand("select * from autorizaciones_precio.sp_devuelve_precio_costo_producto ( :codigoproducto, :sucursal )", pscConnection);
                                                        cmd.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = e.Cell.Value;
                                                        cmd.Parameters.Add("sucursal", PgSqlType.VarChar).Value = soSucursal.NumSucursal;
                                                        // Cost plus extra margin, rounded to 2 decimals, the
                                                        // same as in the branch-wide case.
                                                        decimal dNuevo_Precio_Costo_Promo_Liquid = Math.Round(Convert.ToDecimal(cmd.ExecuteScalar()) * (1 + (Convert.ToDecimal(ObjPromocion.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion) / Convert.ToDecimal(100))), 2);

                                                        e.Cell.Row.Cells["precioventa"].Value = dNuevo_Precio_Costo_Promo_Liquid;

                                                        e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                                        e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                                        cdDetalle.PrecioVenta = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);
                                                        cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);

                                                        e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;

                                                        Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase ComboPromocionAplicada = new Core.Facturacion.Detalle.V2.SubDetallePromocionesClase();

                                                        if ((e.Cell.Row.Cells["objeto_detalle_promo"].Value != null && e.Cell.Row.Cells["objeto_detalle_promo"].Value != DBNull.Value))
                                                        {
                                                            System.Collections.ArrayList list = (System.Collections.ArrayList)e.Cell.Row.Cells["objeto_detalle_promo"].Value;

                                                            ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                            ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                            if (ValorAnteriorProducto_Promo_Liquidacion > 0)
                                                                ComboPromocionAplicada.DescuentoSufrido = ValorAnteriorProducto_Promo_Liquidacion - dNuevo_Precio_Costo_Promo_Liquid;
                                                            else
                                                                ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);

                                                            ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                            ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                            list.Add(ComboPromocionAplicada);

                                                            e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                        }
                                                        else
                                                        {
                                                            ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                            ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                            if (ValorAnteriorProducto_Promo_Liquidacion > 0)
                                                                ComboPromocionAplicada.DescuentoSufrido = ValorAnteriorProducto_Promo_Liquidacion - dNuevo_Precio_Costo_Promo_Liquid;
                                                            else
                                                                ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);
                                                            ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                            ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                            System.Collections.ArrayList list = new System.Collections.ArrayList();
                                                            list.Add(ComboPromocionAplicada);
                                                            e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                        }

                                                        Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo FacturaPromocion = new Clases.FacturaPromocionTipo(pscConnection);
                                                        FacturaPromocion.TipoPromoAplicada = Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLealtad;
                                                        FacturaPromocion.PromoID = ObjPromocion.PromocionID.ToString();
                                                        CombosPromosAplicadosAFactura.Add(FacturaPromocion);
                                                    }
                                                    break;

                                                case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromoPorcentajeSobrePrecioEnOferta:
                                                    if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                    {
                                                        //Paso 1: Sacamos el Precio inicial
                                                        decimal dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);
                                                        //Paso 2: Aplicamos el porcentaje a la nueva promoción
                                                        decimal dNuevo_Precio_Promo_PorcentajeSobrePrecioEnOferta = (dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta - Math.Round(dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta * (Convert.ToDecimal(ObjPromocion.Porcentaje_Sobre_Precio_En_Oferta) / Convert.ToDecimal(100)), 2));
                                                        //Paso 3: Asignamos el nuevo precio
                                                        e.Cell.Row.Cells["precioventa"].Value = dNuevo_Precio_Promo_PorcentajeSobrePrecioEnOferta;

                                                        e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                                        e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                                        cdDetalle.PrecioVenta = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);
                                                        cdDetalle.PrecioVentaOriginal = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);

                                                        e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;

                                                        Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase ComboPromocionAplicada = new Core.Facturacion.Detalle.V2.SubDetallePromocionesClase();

                                                        if ((e.Cell.Row.Cells["objeto_detalle_promo"].Value != null && e.Cell.Row.Cells["objeto_detalle_promo"].Value != DBNull.Value))
                                                        {
                                                            System.Collections.ArrayList list = (System.Collections.ArrayList)e.Cell.Row.Cells["objeto_detalle_promo"].Value;

                                                            ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                            ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                            if (dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta > 0)
                                                                ComboPromocionAplicada.DescuentoSufrido = dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta - dNuevo_Precio_Promo_PorcentajeSobrePrecioEnOferta;
                                                            else
                                                                ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);

                                                            ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                            ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                            list.Add(ComboPromocionAplicada);

                                                            e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                        }
                                                        else
                                                        {
                                                            ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                            ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                            if (dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta > 0)
                                                                ComboPromocionAplicada.DescuentoSufrido = dPrecioAnterior_Promo_PorcentajeSobrePrecioEnOferta - dNuevo_Precio_Promo_PorcentajeSobrePrecioEnOferta;
                                                            else
                                                                ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);

                                                            System.Collections.ArrayList list = new System.Collections.ArrayList();
                                                            list.Add(ComboPromocionAplicada);
                                                            e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                        }
                                                        Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo FacturaPromocion = new Clases.FacturaPromocionTipo(pscConnection);
                                                        FacturaPromocion.TipoPromoAplicada = Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLealtad;
                                                        FacturaPromocion.PromoID = ObjPromocion.PromocionID.ToString();
                                                        CombosPromosAplicadosAFactura.Add(FacturaPromocion);
                                                    }
                                                    break;
                                                case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromoPorcentajeDescuento:
                                                    if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                    {
                                                        decimal dPrecioAnterior = Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value);
                                                        decimal nuevoDescuento_x_porcentaje_de_promocion = default(decimal);
                                                        decimal nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago = default(decimal);

                                                        switch (tPago)
                                                        {
                                                            case Core.Tools.TiposPago.TarjetaCredito:
                                                            case Core.Tools.TiposPago.TarjetaDebito:
                                                                if (!ObjPromocion.AplicaACualquierFormaDePago)
                                                                {
                                                                    nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago = ObtenerPorcentajeRetencionTarjetaCredito(e.Cell.Row.Cells["codigoproducto"].Value.ToString(), tPago);
                                                                }

                                                                if (Convert.ToDecimal(ObjPromocion.Porcentaje_Descuento_Promocion_Por_Descuento) > nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago)
                                                                {
                                                                    // The same card-retention reduction as in the
                                                                    // branch-wide promotion loop.
                                                                    nuevoDescuento_x_porcentaje_de_promocion = Math.Round(dPrecioAnterior * Math.Round((Convert.ToDecimal(ObjPromocion.Porcentaje_Descuento_Promocion_Por_Descuento - nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago) / Convert.ToDecimal(100.00)), 2), 2);
                                                                }
                                                                else
                                                                {
                                                                    nuevoDescuento_x_porcentaje_de_promocion = default(decimal);
                                                                }
                                                                break;
                                                            default:
                                                                nuevoDescuento_x_porcentaje_de_promocion = Math.Round(dPrecioAnterior * Math.Round((Convert.ToDecimal(ObjPromocion.Porcentaje_Descuento_Promocion_Por_Descuento) / Convert.ToDecimal(100.00)), 2), 2);
                                                                break;
                                                        }

                                                        e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                                                        e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                                        cdDetalle.Descuento = nuevoDescuento_x_porcentaje_de_promocion;

                                                        e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;

                                                        e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;

                                                        Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase ComboPromocionAplicada = new Core.Facturacion.Detalle.V2.SubDetallePromocionesClase();

                                                        if ((e.Cell.Row.Cells["objeto_detalle_promo"].Value != null && e.Cell.Row.Cells["objeto_detalle_promo"].Value != DBNull.Value))
                                                        {
                                                            System.Collections.ArrayList list = (System.Collections.ArrayList)e.Cell.Row.Cells["objeto_detalle_promo"].Value;

                                                            ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                            ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                            if (dPrecioAnterior > 0)
                                                                ComboPromocionAplicada.DescuentoSufrido = nuevoDescuento_x_porcentaje_de_promocion;
                                                            else
                                                                ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);
                                                            ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                            ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                            list.Add(ComboPromocionAplicada);

                                                            e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                        }
                                                        else
                                                        {
                                                            ComboPromocionAplicada.CodigoPromo = ObjPromocion.PromocionID.ToString();
                                                            ComboPromocionAplicada.NombrePromo = ObjPromocion.Descripcion;
                                                            if (dPrecioAnterior > 0)
                                                                ComboPromocionAplicada.DescuentoSufrido = nuevoDescuento_x_porcentaje_de_promocion;
                                                            else
                                                                ComboPromocionAplicada.DescuentoSufrido = Convert.ToDecimal(0.00);
                                                            ComboPromocionAplicada.CatTipoPromoAplicada = Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;
                                                            ComboPromocionAplicada.Sucursal = soSucursal.NumSucursal;

                                                            System.Collections.ArrayList list = new System.Collections.ArrayList();
                                                            list.Add(ComboPromocionAplicada);

                                                            e.Cell.Row.Cells["objeto_detalle_promo"].Value = list;
                                                        }

                                                        Galnelin.Bodega.V2.Facturacion.Clases.FacturaPromocionTipo FacturaPromocion = new Clases.FacturaPromocionTipo(pscConnection);
                                                        FacturaPromocion.TipoPromoAplicada = Clases.FacturaPromocionTipo.CategoriaTipoPromoAplicada.PromoLealtad;
                                                        FacturaPromocion.PromoID = ObjPromocion.PromocionID.ToString();
                                                        CombosPromosAplicadosAFactura.Add(FacturaPromocion);
                                                    }
                                                    break;
                                                case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromoDosProductos:
                                                    if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                    {
                                                        e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                                        e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                                        //caso especial la promocion dos productos x unidades dados genera promocion x cantidad
                                                        string codigo_producto_normal = e.Cell.Value.ToString().Trim();

                                                        if (ObjPromocion.CodigoProducto != null && ObjPromocion.CodigoProducto != "")
                                                        {
                                                            codigo_producto_normal = ObjPromocion.CodigoProducto;
                                                        }

                                                        Int32 nCantidadDelProductoQuePideEnLaFactura = Convert.ToInt32(e.Cell.Row.Cells["cantidad"].Value);

                                                        e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;

                                                        if (nCantidadDelProductoQuePideEnLaFactura > 1)
                                                        {
                                                            // Whole-number division. A quantity of 1 or less
                                                            // never reaches this line.
                                                            Int32 nCantidadPromo = Convert.ToInt32(nCantidadDelProductoQuePideEnLaFactura / ObjPromocion.Compre_X_Unidades);
                                                            Int32 nResultado = nCantidadPromo * ObjPromocion.Lleve_Y_Unidades;
                                                            Int32 vbYES = 1;
                                                            if (!IsInFactura(codigo_producto_normal, "C"))
                                                            {
                                                                AddProducto_desde_promocion(e.Cell.Row, codigo_producto_normal, nResultado, "C", 0.00M, 0.00M);
                                                            }
                                                            else
                                                            {
                                                                IncrementarCantidadFactura(e.Cell.Row.Cells["codigoproducto"].Value.ToString().Trim(), Convert.ToInt32(e.Cell.Row.Cells["cantidad"].Value), codigo_producto_normal, nResultado, "C", 0.00M, 0.00M);
                                                            }

                                                            if (vbYES != 0)
                                                            {
                                                                e.Cell.Row.Cells["tipo"].Value = "C";
                                                            }
                                                        }
                                                    }
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                    }
                                }
                                else if (sCuentaCredito != "" && sCuentaCredito != null)
                                {
                                    //Si el producto no es especial
                                    if (!EsEspecial(cdDetalle.Producto.CodigoProducto))
                                    {
                                        // Price and discount start locked. They are reopened only
                                        // by the discount types below.
                                        e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                        e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                        //Devuelve el descuento a dar sobre el producto
                                        object[] descuentos = new object[2];
                                        // The same contract as the other credit branch:
                                        // descuentos[0] is a decimal percentage and descuentos[1]
                                        // is a TiposDescuentos.
                                        descuentos = DevuelveDescuentoEspeciales(cdDetalle.Producto.CodigoProducto.Trim(), sCuentaCredito, (Galnelin.Core.Tools.TipoFacturacion)cdDetalle.TipoPrecioAcordado, cdDetalle);

                                        if (sCuentaCredito != "" && sCuentaCredito != null)
                                        {
                                            if ((TiposDescuentos)descuentos[1] == TiposDescuentos.DescuentoClienteCredito)
                                            {
                                                if ((decimal)descuentos[0] > Convert.ToDecimal(0.00))
                                                {
                                                    cdDetalle.Descuento = Math.Round(cdDetalle.PrecioVenta * ((decimal)descuentos[0] / new decimal(100)), 2);
                                                    e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value = 0;
                                                    e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                                    e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                                    e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                                                }
                                                else
                                                {
                                                    cdDetalle.Descuento = 0;
                                                    e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                                                }
                                            }
                                            else if ((TiposDescuentos)descuentos[1] == TiposDescuentos.DescuentoObligatorio)
                                            {
                                                if ((decimal)descuentos[0] > Convert.ToDecimal(0.00))
                                                {
                                                    cdDetalle.Descuento = Math.Round(cdDetalle.PrecioVenta * ((decimal)descuentos[0] / new decimal(100)), 2);
                                                    e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value = descuentos[0];
                                                    e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                                                    e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;

                                                    e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                                                }
                                                else
                                                {
                                                    cdDetalle.Descuento = 0;
                                                    e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                                                }
                                            }
                                            else if ((TiposDescuentos)descuentos[1] == TiposDescuentos.Ninguno)
                                            {
                                                // Only type Ninguno with a positive percentage
                                                // unlocks manual discount entry. Other types fall
                                                // through with the locks set above.
                                                if (Convert.ToDecimal(descuentos[0]) > Convert.ToDecimal(0.00))
                                                {
                                                    e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;
                                                }
                                            }
                                        }
                                        else if ((TiposDescuentos)descuentos[1] == TiposDescuentos.DescuentoObligatorio)
                                        {
                                            if ((decimal)descuentos[0] > Convert.ToDecimal(0.00))
                                            {
                                                cdDetalle.Descuento = Math.Round(cdDetalle.PrecioVenta * ((decimal)descuentos[0] / new decimal(100)), 2);
                                                e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value = descuentos[0];
                                                e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                                                e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;

                                                e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                                            }
                                            else
                                            {
                                                cdDetalle.Descuento = 0;
                                                e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                                            }
                                        }
                                        else
                                            if (!cdDetalle.Producto.Configuracion_Precio_de_Producto.Precio_esta_en_oferta)
                                        {
                                            e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;

                                            e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value = 0;

                                            e.Cell.Row.Cells["descuento"].Value = 0;
                                            cdDetalle.Descuento = 0;
                                        }
                                        else
                                        {
                                            e.Cell.Row.Cells["permitir_cambio_precio"].Value = false;
                                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;
                                        }
                                    }
                                    else
                                    {
                                        e.Cell.Row.Cells["permitir_cambio_precio"].Value = true;
                                        e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;

                                        e.Cell.Row.Cells["porcentaje_descuento_obligatorio"].Value = 0;

                                        e.Cell.Row.Cells["descuento"].Value = 0;
                                        cdDetalle.Descuento = 0;
                                    }
                                }
                            }

                            // Combos are checked after every promotion has set price and discount,
                            // so combo pricing sees the final values.
                            CheckForCombo(e.Cell);
                        }

                        #region Actualizar totales del pie
                        // Row and footer totals are refreshed while events are still off, after
                        // all the writes above.
                        CalcularTotalRow(e.Cell.Row);
                        CalcularTotal();
                        #endregion

                        // Events are switched back on before CheckForServices, so cells it changes
                        // go through this handler.
                        grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.AfterRowInsert, true);
                        grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.AfterCellUpdate, true);

                        if (esOrdenTrabajo)
                            CheckForServices(e.Cell);

                        break;
                    case "cantidad": //si se cambió la cantidad entonces estos datos de la cantidad y precio deben actualizarse al detalle

                        // The cell value is unboxed with (Int32), so the column must hold an
                        // Int32. Zero and negative values are not copied into cdDetalle.Cantidad.
                        // The rounding step below still runs for them.
                        if ((Int32)e.Cell.Value > 0)
                            cdDetalle.Cantidad = (Int32)e.Cell.Value; //debe ser >0 ya que es el valor del cell.Value

                        // Example: with unidadventa 6 and a typed quantity of 10, Ceiling(10 / 6)
                        // = 2, so the cell becomes 12. A typed 12 gives 2 * 6 = 12, which matches,
                        // so it passes. A negative entry such as -4 gives Ceiling(-0.67) = 0, so
                        // the cell is reset to 0. A unidadventa of zero makes the decimal division
                        // throw.
                        int inTemp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(e.Cell.Value) / Convert.ToDecimal(e.Cell.Row.Cells["unidadventa"].Value)));

                        // unidadventa is unboxed with (Int32) here, so that cell must hold an
                        // Int32 as well, even though the line above reads it through Convert.
                        if (((Int32)e.Cell.Row.Cells["unidadventa"].Value * inTemp) != (Int32)e.Cell.Value)
                        {
                            // The quantity is rounded up to a whole multiple of unidadventa, and
                            // the handler returns without doing anything else. When
                            // AfterCellUpdate is enabled, this write raises the event again, and
                            // the promotion, combo and total steps below run once, on the rounded
                            // value.
                            e.Cell.Value = ((Int32)e.Cell.Row.Cells["unidadventa"].Value * inTemp);
                            return;
                        }

                        // Only loyalty customers on retail billing have their buy-X-get-Y gifts
                        // recomputed when the quantity changes.
                        if (ClienteExclusivo > 0 || ClienteExperto > 0)
                        {
                            if (TipoFacturacion == Core.Tools.TipoFacturacion.Detallista)
                            {

                                if (e.Cell.Row.Cells["objeto_promocion"].Value != null && e.Cell.Row.Cells["objeto_promocion"].Value != System.DBNull.Value)
                                {
                                    foreach (SistemaLealtad.Clases.Promocion ObjPromocion in ((SistemaLealtad.Clases.BolsonProductoEnPromocion.ProductoConfiguracionPromocion)e.Cell.Row.Cells["objeto_promocion"].Value).PromocionesAsociadas)
                                    {
                                        switch (ObjPromocion.Tipo_Promocion)
                                        {
                                            case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromoDosProductos:
                                                if (!Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value))
                                                {

                                                    // In this case e.Cell is the quantity cell, so the
                                                    // product code is read from its own column. A
                                                    // promotion that names its own CodigoProducto gives
                                                    // away that product instead.
                                                    string codigo_producto_normal = e.Cell.Row.Cells["codigoproducto"].Value.ToString().Trim();


                                                    if (ObjPromocion.CodigoProducto != null && ObjPromocion.CodigoProducto != "")
                                                    {
                                                        codigo_producto_normal = ObjPromocion.CodigoProducto;
                                                    }

                                                    Int32 nCantidadDelProductoQuePideEnLaFactura = Convert.ToInt32(e.Cell.Row.Cells["cantidad"].Value);


                                                    // A quantity of zero or less leaves the gift rows as
                                                    // they are.
                                                    if (nCantidadDelProductoQuePideEnLaFactura > 0)
                                                    {
                                                        // Below the buy threshold the discount stays
                                                        // editable. From the threshold upward the discount
                                                        // is cleared and locked, so the gift units and a
                                                        // manual discount are never combined on the row.
                                                        if (nCantidadDelProductoQuePideEnLaFactura < ObjPromocion.Compre_X_Unidades)
                                                        {
                                                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;
                                                        }
                                                        else
                                                        {
                                                            // The flag is raised for the zeroing write and
                                                            // lowered right after it, so the row ends locked.
                                                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;
                                                            e.Cell.Row.Cells["descuento"].Value = 0;
                                                            e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;
                                                        }

                                                        // This uses whole-number division. Example: buy 3,
                                                        // get 1, with a quantity of 7 gives 7 / 3 = 2, times
                                                        // 1 = 2 gift units. A quantity of 2 gives 0, which
                                                        // removes the gift rows below. A Compre_X_Unidades
                                                        // of zero throws.
                                                        Int32 nCantidadPromo = (nCantidadDelProductoQuePideEnLaFactura / ObjPromocion.Compre_X_Unidades) * ObjPromocion.Lleve_Y_Unidades;

                                                        if (nCantidadPromo > 0)
                                                        {

                                                            bool bModificado = false;

                                                            for (Int32 nd = 0; nd < grdDetalle.Rows.Count; nd++)
                                                            {
                                                                Infragistics.Win.UltraWinGrid.UltraGridRow ultraGridRow = grdDetalle.Rows[nd];
                                                                if (ultraGridRow.Activation == Infragistics.Win.UltraWinGrid.Activation.NoEdit)
                                                                {
                                                                    // Gift rows are the rows marked NoEdit whose
                                                                    // celda_padre holds the row that owns the promotion.
                                                                    // The cast expects that cell to hold an UltraGridRow
                                                                    // or null.
                                                                    Infragistics.Win.UltraWinGrid.UltraGridRow ultraGridRow_hija = (Infragistics.Win.UltraWinGrid.UltraGridRow)ultraGridRow.Cells["celda_padre"].Value;

                                                                    // The link is matched by the row's Index. A gift row
                                                                    // therefore follows whatever row sits at that
                                                                    // position.
                                                                    if (ultraGridRow_hija != null && ultraGridRow_hija.Index == e.Cell.Row.Index)
                                                                    {
                                                                        bModificado = true;
                                                                        // The existing gift row is resized instead of
                                                                        // another one being added, so each parent row keeps
                                                                        // at most the gift rows it already has.
                                                                        ultraGridRow.Cells["cantidad"].Value = nCantidadPromo;
                                                                    }
                                                                }
                                                            }

                                                            e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;

                                                            // A gift row is added only when no linked gift row
                                                            // was found during the scan.
                                                            if (bModificado == false)
                                                                AddProducto_desde_promocion(e.Cell.Row, codigo_producto_normal, nCantidadPromo, "C", 0.00M, 0.00M);
                                                        }
                                                        else
                                                        {
                                                            for (Int32 nd = 0; nd < grdDetalle.Rows.Count; nd++)
                                                            {
                                                                Infragistics.Win.UltraWinGrid.UltraGridRow ultraGridRow = grdDetalle.Rows[nd];
                                                                if (ultraGridRow.Activation == Infragistics.Win.UltraWinGrid.Activation.NoEdit)
                                                                {
                                                                    Infragistics.Win.UltraWinGrid.UltraGridRow ultraGridRow_hija = (Infragistics.Win.UltraWinGrid.UltraGridRow)ultraGridRow.Cells["celda_padre"].Value;

                                                                    if (ultraGridRow_hija != null && ultraGridRow_hija.Index == e.Cell.Row.Index)
                                                                    {
                                                                        try
                                                                        {

                                                                            ultraGridRow.Delete(false);
                                                                            // Setting nd to -1 makes the loop increment bring
                                                                            // the scan back to row 0. Each delete shifts the
                                                                            // indexes of the rows after it, so without the
                                                                            // restart the row that follows a deleted one would
                                                                            // be skipped. A delete that throws is swallowed, and
                                                                            // the scan carries on from the next index.
                                                                            nd = -1;
                                                                        }
                                                                        catch
                                                                        { }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                    }
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }

                        // CheckForCombo may write cells and insert rows. These two events are
                        // switched off so that those writes do not run this handler again.
                        grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.AfterRowInsert, false);
                        grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.AfterCellUpdate, false);

                        CheckForCombo(e.Cell.Row.Cells["codigoproducto"]);

                        grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.AfterRowInsert, true);
                        grdDetalle.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.AfterCellUpdate, true);
                        // Services are checked after events are back on. The cell passed is the
                        // row's codigoproducto cell, not the quantity cell.
                        if (esOrdenTrabajo)
                            CheckForServices(e.Cell.Row.Cells["codigoproducto"]);

                        // Totals are computed last, after any gift row, combo or service changes
                        // to the grid.
                        CalcularTotalRow(e.Cell.Row);
                        CalcularTotal();
                        break;
                    //si se diera un cambio en el precio del producto ahora que se deshabilitó el precio de venta
                    case "precioventa":

                        //si es sólamente lectura debemos reajustar el cambio porque cierra el grid
                        if (e.Cell.Row.Cells["permitir_cambio_descuento"].Value != System.DBNull.Value && Convert.ToBoolean(e.Cell.Row.Cells["permitir_cambio_descuento"].Value))
                        {
                            ((Infragistics.Shared.EventManagerBase)grdDetalle.EventManager).AllEventsEnabled = false;
                            // All grid events are switched off for this write, so the descuento
                            // case does not run and cannot overwrite the value.
                            // cdDetalle.Descuento is set first so that the object and the cell
                            // agree.
                            cdDetalle.Descuento = 0;
                            e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;
                            ((Infragistics.Shared.EventManagerBase)grdDetalle.EventManager).AllEventsEnabled = true;
                        }

                        if ((ClienteExclusivo > 0 || ClienteExperto > 0) && TipoFacturacion == Core.Tools.TipoFacturacion.Detallista)
                        {
                            if (e.Cell.Row.Cells["objeto_promocion"].Value != null && e.Cell.Row.Cells["objeto_promocion"].Value != System.DBNull.Value)
                            {
                                foreach (SistemaLealtad.Clases.Promocion ObjPromocion in ((SistemaLealtad.Clases.BolsonProductoEnPromocion.ProductoConfiguracionPromocion)e.Cell.Row.Cells["objeto_promocion"].Value).PromocionesAsociadas)
                                {
                                    // The flag is read again on every pass because the previous
                                    // promotion may have just set it.
                                    bool existeEstaPromoExcluyente = Convert.ToBoolean(e.Cell.Row.Cells["contiene_promo_excluyente"].Value);
                                    switch (ObjPromocion.Tipo_Promocion)
                                    {
                                        // Only percentage-discount promotions depend on the price,
                                        // so they are the only type recomputed on a price edit.
                                        // Liquidation, offer and buy-X-get-Y results are left as
                                        // they were.
                                        case SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.PromoPorcentajeDescuento:
                                            if (!existeEstaPromoExcluyente)
                                            {
                                                // Here e.Cell is precioventa, so the discount is
                                                // worked out from the price that was just typed, not
                                                // from the price before the edit.
                                                decimal nuevoPrecio = Convert.ToDecimal(e.Cell.Value);
                                                decimal nuevoDescuento_x_porcentaje_de_promocion = default(decimal);
                                                decimal nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago = default(decimal);

                                                switch (tPago)
                                                {
                                                    case Core.Tools.TiposPago.TarjetaCredito:
                                                    case Core.Tools.TiposPago.TarjetaDebito:
                                                        if (!ObjPromocion.AplicaACualquierFormaDePago)
                                                        {
                                                            nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago = ObtenerPorcentajeRetencionTarjetaCredito(e.Cell.Row.Cells["codigoproducto"].Value.ToString(), tPago);
                                                        }

                                                        if (Convert.ToDecimal(ObjPromocion.Porcentaje_Descuento_Promocion_Por_Descuento) > nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago)
                                                        {
                                                            nuevoDescuento_x_porcentaje_de_promocion = Math.Round(nuevoPrecio * Math.Round((Convert.ToDecimal(ObjPromocion.Porcentaje_Descuento_Promocion_Por_Descuento - nuevoDescuento_x_porcentaje_de_promocion_ValidToApply_Descuento_x_forma_pago) / Convert.ToDecimal(100.00)), 2), 2);
                                                        }
                                                        else
                                                        {
                                                            nuevoDescuento_x_porcentaje_de_promocion = default(decimal);
                                                        }
                                                        break;
                                                    default:
                                                        nuevoDescuento_x_porcentaje_de_promocion = Math.Round(nuevoPrecio * Math.Round((Convert.ToDecimal(ObjPromocion.Porcentaje_Descuento_Promocion_Por_Descuento) / Convert.ToDecimal(100.00)), 2), 2);
                                                        break;
                                                }

                                                ((Infragistics.Shared.EventManagerBase)grdDetalle.EventManager).AllEventsEnabled = false;
                                                // The descuento flag is opened just for this write
                                                // and closed again straight after. All events are
                                                // off throughout, so the row ends with the discount
                                                // locked and holding the promotion amount.
                                                e.Cell.Row.Cells["permitir_cambio_descuento"].Value = true;

                                                cdDetalle.Descuento = nuevoDescuento_x_porcentaje_de_promocion;
                                                e.Cell.Row.Cells["descuento"].Value = cdDetalle.Descuento;

                                                e.Cell.Row.Cells["permitir_cambio_descuento"].Value = false;
                                                e.Cell.Row.Cells["contiene_promo_excluyente"].Value = ObjPromocion.EsExcluyente;

                                                ((Infragistics.Shared.EventManagerBase)grdDetalle.EventManager).AllEventsEnabled = true;
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Customers who are not loyalty customers on retail billing get their
                            // discount recomputed by RecalcularDescuento.
                            RecalcularDescuento(e.Cell.Row);
                        }

                        // A discount that would bring the net price to zero or below is dropped.
                        // Example: a price of 10.00 with a discount of 12.00 gives -2.00, so the
                        // discount becomes 0. This runs after both recalculation paths, so it also
                        // catches a discount computed from a price that was just lowered.
                        if (Convert.ToDecimal(e.Cell.Row.Cells["precioventa"].Value) - Convert.ToDecimal(e.Cell.Row.Cells["descuento"].Value) <= 0)
                        {
                            ((Infragistics.Shared.EventManagerBase)grdDetalle.EventManager).AllEventsEnabled = false;
                            cdDetalle.Descuento = 0;
                            e.Cell.Row.Cells["descuento"].Value = 0;
                            ((Infragistics.Shared.EventManagerBase)grdDetalle.EventManager).AllEventsEnabled = true;
                        }
                        CalcularTotalRow(e.Cell.Row);
                        CalcularTotal();
                        break;
                    case "descuento":
                        // The descuento column only ever shows cdDetalle.Descuento. A typed value
                        // that differs is replaced with it. That write raises AfterCellUpdate
                        // again, and the second pass finds matching values and goes straight on to
                        // the totals. Code that wants a new discount must set cdDetalle.Descuento
                        // first and write the cell afterwards, with events off, as the precioventa
                        // case does.
                        if (Convert.ToDecimal(e.Cell.Value) != cdDetalle.Descuento)
                            e.Cell.Value = cdDetalle.Descuento;

                        CalcularTotalRow(e.Cell.Row);
                        CalcularTotal();
                        break;
                    // Any non-empty parent link marks the detail as promotional. An empty value
                    // does not clear the mark.
                    case "celda_padre":
                        if (e.Cell.Value != null && e.Cell.Value != System.DBNull.Value)
                        {
                            cdDetalle.EsProductoPromocional = true;
                        }
                        break;
                }
            }
        }
    }
}
