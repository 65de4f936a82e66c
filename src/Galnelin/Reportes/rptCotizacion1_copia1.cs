using Devart.Data.PostgreSql;

namespace Galnelin.Reportes
{
	/// <summary>
	/// The quote as the new billing screen prints and sends it: the layout of rptCotizacion.
	/// </summary>
	public class rptCotizacion1_copia1 : rptCotizacion
	{
		public rptCotizacion1_copia1(PgSqlConnection pConnection, string psNumeroCotizacion, string psSucursal)
			: base(pConnection, psNumeroCotizacion, psSucursal)
		{
		}
	}
}
