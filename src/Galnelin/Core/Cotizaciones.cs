namespace Galnelin.Core
{
	/// <summary>
	/// The kinds of quote: one the call center made for a loyalty customer.
	/// </summary>
	public static class Cotizaciones
	{
		public enum TipoCotizaciones
		{
			cotizacionPorCallCenter = 1
		}
	}
}
