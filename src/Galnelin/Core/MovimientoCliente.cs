using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A charge or payment on a customer's credit account, table <c>movimientosclientes</c>.
	/// </summary>
	public class MovimientoCliente
	{
		private readonly PgSqlConnection pscConnection;

		public MovimientoCliente(ref PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public string Sucursal { get; set; }

		/// <summary>
		/// The next transaction number of the movements; a concept row written with the movement shares it.
		/// </summary>
		public int GenerarNumeroTransaccion()
		{
			return Convert.ToInt32(new PgSqlCommand("select nextval('movimientosclientes_numerotransaccion_seq')", this.pscConnection).ExecuteScalar());
		}
	}

	/// <summary>
	/// The movements of a customer's credit account.
	/// </summary>
	public class MovimientoClienteCollection
	{
	}
}
