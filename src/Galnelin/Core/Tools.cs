using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	public static class Tools
	{
		/// <summary>
		/// The operation SalvarBaseDatos runs for an entity.
		/// </summary>
		public enum OperacionSql
		{
			Ninguna,
			Insert,
			Update
		}

		/// <summary>
		/// The database clock, so records from different machines share one time source.
		/// </summary>
		public static DateTime Now(PgSqlConnection pscConnection)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select localtimestamp", pscConnection);
			return Convert.ToDateTime(pscCommand.ExecuteScalar());
		}

		public enum TiposPago
		{
		}

		public enum TiposFactura
		{
		}

		public enum TipoFacturacion
		{
		}
	}
}
