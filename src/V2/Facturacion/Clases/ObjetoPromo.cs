/*
 * Builds one SubDetallePromocionesClase entry describing a promotion applied to a product line and
 * adds it to a list that is passed around as an object. GenerarObjetoPromocionParaInsertar fills
 * in the code, name, category and branch and computes the discount. It then returns the caller's
 * list with the entry added when that list is a non-empty ArrayList, and a new one-item list
 * otherwise. When no normal unit price is given, the price is looked up through Inventario and
 * Producto on the stored connection.
 */
using Devart.Data.PostgreSql;
using System;
using System.Collections;

namespace Galnelin.Bodega.V2.Facturacion.Clases
{
public class ObjetoPromo
{
    ArrayList ListaPromosActivas;
    PgSqlConnection psConnection;

    public enum CategoriaTipoPromoAplicada
    {
        PromoLealtad = 1,
        ComboF3 = 2,
        PromoEspecialF3 = 3,
        PromoLote = 4
    }


   public ObjetoPromo(PgSqlConnection pscConnection)
    {
        psConnection = pscConnection;
    }
   public object GenerarObjetoPromocionParaInsertar(object pRow, string promoid, string promodescripcion, string pCodigoProducto,
                                                    CategoriaTipoPromoAplicada pcategoriapromo, string sSucursal, decimal pPrecioOfertaUnidad, int pCantidad,
                                                    decimal PrecioNormalUnidad)
    {
        object lResultado = new object();
        try
        {
            // A null pRow casts to null. Any value that is not an ArrayList throws and is caught
            // here. Both cases end with a fresh list below.
            ListaPromosActivas = (ArrayList)pRow;
        }
        catch
        {
            ListaPromosActivas = null;
        }

        Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase NuevaPromo = new Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase();

        NuevaPromo.CodigoPromo = promoid;
        NuevaPromo.NombrePromo = promodescripcion;
        //1 - Lealtad
        //2 - Promosión F3 Combo
        //3 - Promoción F3 especial, bioclimatico
        if (pcategoriapromo == CategoriaTipoPromoAplicada.ComboF3) NuevaPromo.CatTipoPromoAplicada = Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.ComboF3;

        // Together with the ComboF3 check above, these checks map each of the four local
        // categories to the same-named category of SubDetallePromocionesClase, including PromoLote
        // (4).
        if (pcategoriapromo == CategoriaTipoPromoAplicada.PromoEspecialF3) NuevaPromo.CatTipoPromoAplicada = Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoEspecialF3;

        if (pcategoriapromo == CategoriaTipoPromoAplicada.PromoLealtad) NuevaPromo.CatTipoPromoAplicada = Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLealtad;

        if (pcategoriapromo == CategoriaTipoPromoAplicada.PromoLote) NuevaPromo.CatTipoPromoAplicada = Galnelin.Core.Facturacion.Detalle.V2.SubDetallePromocionesClase.CategoriaTipoPromoAplicada.PromoLote;
       
        NuevaPromo.Sucursal = sSucursal;

        // A zero normal price means the caller has none, so it is computed from inventory for this
        // branch. If the product has no inventory record there, DescuentoSufrido is not assigned.
        if (PrecioNormalUnidad == 0)
        {
            Galnelin.Core.Inventario matInventario = new Galnelin.Core.Inventario(psConnection);
            if (matInventario.RecuperarRegistro(pCodigoProducto.Trim(), sSucursal) == true)
            {
                Galnelin.Core.Producto miproducto_2 = new Galnelin.Core.Producto(psConnection);
                miproducto_2.RecuperarRegistro(pCodigoProducto.Trim());
                bool bDescuento_Manual = false;
                decimal fPrecio = miproducto_2.CalcularPrecio(matInventario, ref bDescuento_Manual, 0, 2);
                decimal mtotal_lin = fPrecio * pCantidad;
                // Example: a computed price of 10, an offer of 8 and a quantity of 3 give 30 - 24
                // = 6. An offer at or above the computed price gives 0.
                if (fPrecio > pPrecioOfertaUnidad)
                {
                    NuevaPromo.DescuentoSufrido = mtotal_lin - ((pPrecioOfertaUnidad * pCantidad));
                }
                else
                {
                    NuevaPromo.DescuentoSufrido = 0;
                }
            }
        }
        else
        {
            // Example: a normal price of 10, an offer of 8 and a quantity of 3 give 30 > 8, so the
            // discount is 30 - 24 = 6.
            if ((pCantidad * PrecioNormalUnidad) > pPrecioOfertaUnidad)
            {
                NuevaPromo.DescuentoSufrido = ((PrecioNormalUnidad * pCantidad) - (pPrecioOfertaUnidad * pCantidad));
            }
            else
            {
                NuevaPromo.DescuentoSufrido = 0;
            }
        }

        // Only a non-empty ArrayList is extended in place, so the caller's own list gains the
        // entry. An empty or missing list is replaced by a new one-item list, and a caller's empty
        // list is left untouched.
        if (ListaPromosActivas != null)
        {
            if (ListaPromosActivas.Count > 0)
            {
                ListaPromosActivas = (ArrayList)pRow;
                ListaPromosActivas.Add(NuevaPromo);
            }
            else
            {
                ListaPromosActivas = new ArrayList();
                ListaPromosActivas.Add(NuevaPromo);
            }
        }
        else
        {
            ListaPromosActivas = new ArrayList();
            ListaPromosActivas.Add(NuevaPromo);
        }
        // The list is returned as object, so the caller must cast it back to ArrayList.
        lResultado = ListaPromosActivas;

        return lResultado;
    }
    }
}
