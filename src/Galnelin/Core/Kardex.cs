/*
 * Reads the special-product cost recorded in kardex for one transaction number of a branch.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The stock movement of a sales line, table <c>kardex</c>: what a special product cost.
	/// </summary>
	public class Kardex
	{
		private readonly PgSqlConnection pscConnection;

		public Kardex(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public decimal Costo_Producto_Especial { get; private set; }

		public bool RecuperarKardex(int piNumeroTransaccion, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select costo_producto_especial from kardex " +
				"where numerotransaccion = :numerotransaccion and sucursal = :sucursal", this.pscConnection);
			pscCommand.Parameters.Add("numerotransaccion", PgSqlType.Int).Value = piNumeroTransaccion;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			object oCosto = pscCommand.ExecuteScalar();
			// A missing row and a NULL cost both give 0.
			this.Costo_Producto_Especial = oCosto == null || oCosto == DBNull.Value ? 0 : Convert.ToDecimal(oCosto);
			// True whenever a row exists, even when its cost was NULL, so a true result can come
			// with a cost of 0.
			return oCosto != null;
		}
	}
}
