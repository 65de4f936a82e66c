using Devart.Data.PostgreSql;
using Galnelin.Core.Users_Login;

namespace Galnelin.Core.Facturacion.Base
{
	/// <summary>
	/// An accounting document of a branch and the prints made of it.
	/// </summary>
	public class Documento_Contables
	{
		public enum Enumerador_Documentos_Contables
		{
			Facturas
		}

		private PgSqlConnection pscConnection;
		private string sNumero;
		private string sSucursal;

		public Documento_Contables(PgSqlConnection pConnection, string psNumero, string psSucursal, Enumerador_Documentos_Contables pDocumento)
		{
			this.pscConnection = pConnection;
			this.sNumero = psNumero;
			this.sSucursal = psSucursal;
		}

		/// <summary>
		/// Counts one more print of the invoice; false when it is not found.
		/// </summary>
		public bool IncrementarCantidadImpresiones(bool pbReimpresion, UsersLogin pUsuario)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("update facturas set cantidad_impresiones = cantidad_impresiones + 1 " +
				"where numerofactura = :numerofactura and sucursal = :sucursal", this.pscConnection);
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.sNumero;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.sSucursal;
			return pscCommand.ExecuteNonQuery() > 0;
		}
	}
}
