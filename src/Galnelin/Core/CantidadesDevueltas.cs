using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// What was returned of a line of a sold document's detail table (<c>facturasdetalle</c>,
	/// <c>cambiosdevolucionesdetalle</c>): its column <c>cantidaddevuelta</c> against its quantity.
	/// </summary>
	internal static class CantidadesDevueltas
	{
		/// <summary>
		/// Whether the quantity can still be returned from the line: what it took less what was returned of it.
		/// </summary>
		internal static bool Verificar(string psTabla, int piNumeroTransaccion, int piCantidad, PgSqlConnection pConnection, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select cantidad - cantidaddevuelta from " + psTabla +
				" where numerotransaccion = :numerotransaccion and sucursal = :sucursal", pConnection);
			pscCommand.Parameters.Add("numerotransaccion", PgSqlType.Int).Value = piNumeroTransaccion;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			object oDisponible = pscCommand.ExecuteScalar();
			return oDisponible != null && piCantidad <= Convert.ToDecimal(oDisponible);
		}

		/// <summary>
		/// Adds the quantity returned to what was returned of the line.
		/// </summary>
		internal static void Actualizar(string psTabla, int piNumeroTransaccion, int piCantidad, PgSqlConnection pConnection, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("update " + psTabla + " set cantidaddevuelta = cantidaddevuelta + :cantidad " +
				"where numerotransaccion = :numerotransaccion and sucursal = :sucursal", pConnection);
			pscCommand.Parameters.Add("cantidad", PgSqlType.Numeric).Value = piCantidad;
			pscCommand.Parameters.Add("numerotransaccion", PgSqlType.Int).Value = piNumeroTransaccion;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			pscCommand.ExecuteNonQuery();
		}
	}
}
