using System.Data;
using Devart.Data.PostgreSql;

namespace Core.BarcodeReader
{
	/// <summary>
	/// The point of sale's database connection.
	/// </summary>
	public static class Conexion
	{
		/// <summary>
		/// Opens the connection where it is closed; false when it cannot be opened.
		/// </summary>
		public static bool CargarConexion(ref PgSqlConnection pscConnection)
		{
			try
			{
				if (pscConnection.State != ConnectionState.Open)
				{
					pscConnection.Open();
				}
				return true;
			}
			catch (PgSqlException)
			{
				return false;
			}
		}
	}
}
