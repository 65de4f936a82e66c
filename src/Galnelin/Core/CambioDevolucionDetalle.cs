using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A line of an exchange/return, table <c>cambiosdevolucionesdetalle</c>.
	/// </summary>
	public class CambioDevolucionDetalle : DetalleVenta
	{
		public CambioDevolucionDetalle(PgSqlConnection pConnection) : base(pConnection)
		{
		}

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
