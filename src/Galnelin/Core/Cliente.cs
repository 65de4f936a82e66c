using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A customer, by its code.
	/// </summary>
	public class Cliente : Base
	{
		public Cliente(PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string CodigoCliente { get; set; }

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
