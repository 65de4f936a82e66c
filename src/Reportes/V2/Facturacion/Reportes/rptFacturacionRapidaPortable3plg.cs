using Devart.Data.PostgreSql;

namespace Reportes.V2.Facturacion.Reportes
{
	/// <summary>
	/// The quick-sale invoice on the 3-inch thermal printer: the same lines, narrower.
	/// </summary>
	public class rptFacturacionRapidaPortable3plg : rptFacturacionRapidaPortable
	{
		public rptFacturacionRapidaPortable3plg(PgSqlConnection pConnection, string psNumeroFactura, string psSucursal)
			: base(pConnection, psNumeroFactura, psSucursal, 9)
		{
		}
	}
}
