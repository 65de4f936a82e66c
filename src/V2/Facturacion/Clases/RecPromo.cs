/*
 * Data holder for one promotional product line: code, description, price, quantity and the
 * promotion ID as both text and number, all starting empty or zero.
 */
namespace Galnelin.Bodega.V2.Facturacion.Clases
{
    public class RecPromo
    {
        public string Codigo;
        public string Descripcion;
        public decimal Precio;
        public int cantidad;
        public string sPromoID;
        public int iPromoID;

        public RecPromo()
        {
            Codigo = "";
            Descripcion = "";
            Precio = 0;
            cantidad = 0;
            sPromoID = "";
            iPromoID = 0;
        }
    }
}
