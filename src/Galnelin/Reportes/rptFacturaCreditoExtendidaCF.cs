using Devart.Data.PostgreSql;

namespace Galnelin.Reportes
{
	/// <summary>
	/// A credit invoice on the cash desk's extended form, marked original or copy.
	/// </summary>
	public class rptFacturaCreditoExtendidaCF : rptFacturaContado
	{
		public rptFacturaCreditoExtendidaCF(PgSqlConnection pConnection, string psNumeroFactura, string psSucursal, Galnelin.Core.Utilidades.Caja.Original_Copia_Documento_Caja pOriginalCopia)
			: base(pConnection, psNumeroFactura, psSucursal, "FACTURA DE CRÉDITO - " + pOriginalCopia)
		{
		}
	}
}
