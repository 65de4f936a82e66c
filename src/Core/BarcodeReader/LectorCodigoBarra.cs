using Devart.Data.PostgreSql;

namespace Core.BarcodeReader
{
	/// <summary>
	/// Reads a scanned bar code at the point of sale: the code the scanner types is the product's code, table
	/// <c>productos</c>, or one of its alternate codes.
	/// </summary>
	public class LectorCodigoBarra
	{
		/// <summary>
		/// The product of the last code read.
		/// </summary>
		public class DetallesLectura
		{
			public string CodigoProducto { get; set; }
			public string Descripcion { get; set; }
		}

		private readonly PgSqlConnection pscConnection;

		public LectorCodigoBarra(PgSqlConnection pConnection, string psSucursal)
		{
			this.pscConnection = pConnection;
		}

		public DetallesLectura DetallesLecturaActual { get; private set; }

		/// <summary>
		/// Whether the code is a product's; DetallesLecturaActual then holds it.
		/// </summary>
		public bool Leer(string psCodigo)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select codigoproducto, descripcion from productos where codigoproducto = :codigo", this.pscConnection);
			string sAlterno = Galnelin.Core.Producto.BusquedaProductoConCodigoAlternativo(this.pscConnection, psCodigo);
			pscCommand.Parameters.Add("codigo", PgSqlType.VarChar).Value = sAlterno != "" ? sAlterno : psCodigo.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				if (!pdrReader.Read())
				{
					return false;
				}
				this.DetallesLecturaActual = new DetallesLectura { CodigoProducto = pdrReader.GetString(0).Trim(), Descripcion = pdrReader.GetString(1).Trim() };
				return true;
			}
			finally
			{
				pdrReader.Close();
			}
		}
	}
}
