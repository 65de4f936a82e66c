namespace Galnelin.Core.Facturacion.Detalle.V2
{
	/// <summary>
	/// A promotion applied to an invoice line, with the discount the customer got from it.
	/// </summary>
	public class SubDetallePromocionesClase
	{
		public enum CategoriaTipoPromoAplicada
		{
			PromoLealtad = 1,
			ComboF3 = 2,
			PromoEspecialF3 = 3,
			PromoLote = 4,
			PromoEnProducto = 5
		}

		public string CodigoPromo { get; set; }
		public string NombrePromo { get; set; }
		public decimal DescuentoSufrido { get; set; }
		public string Sucursal { get; set; }
		public CategoriaTipoPromoAplicada CatTipoPromoAplicada { get; set; }
	}
}
