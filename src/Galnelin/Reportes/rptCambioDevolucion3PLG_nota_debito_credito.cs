using Devart.Data.PostgreSql;

namespace Galnelin.Reportes
{
	/// <summary>
	/// The exchange/return voucher as a debit/credit note on the 3-inch impact printer: the same lines, narrower.
	/// </summary>
	public class rptCambioDevolucion3PLG_nota_debito_credito : rptCambioDevolucion
	{
		public rptCambioDevolucion3PLG_nota_debito_credito(PgSqlConnection pConnection, string psNumero, string psSucursal)
			: base(pConnection, psNumero, psSucursal, "NOTA DE DÉBITO / CRÉDITO", 8)
		{
		}
	}
}
