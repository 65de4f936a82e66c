using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A customer's credit account, by its number.
	/// </summary>
	public class ClienteCredito : Base
	{
		public ClienteCredito(PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string CuentaCredito { get; set; }

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}
	}
}
