using Devart.Data.PostgreSql;

namespace Galnelin.Reportes
{
	/// <summary>
	/// A credit invoice: the invoice layout under its own title.
	/// </summary>
	public class rptFacturaCredito : rptFacturaContado
	{
		public rptFacturaCredito(PgSqlConnection pConnection, string psNumeroFactura, string psSucursal)
			: base(pConnection, psNumeroFactura, psSucursal, "FACTURA DE CRÉDITO")
		{
		}
	}
}
