/*
 * Reads one special offer's settings by id into read-only properties. The caller constructs it
 * with an open connection and calls RecuperarRegistro before reading the properties.
 */
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.V2.Facturacion.Clases
{
	/// <summary>
	/// A special offer, table <c>lealtad.promociones_especiales</c>: buying CantidadX products of list A takes CantidadY
	/// of list B (each list a query of products) at PorcentajeDescuento off.
	/// </summary>
	public class PromocionEspecialCompreXLleveYListas
	{
		private readonly PgSqlConnection pscConnection;

		public PromocionEspecialCompreXLleveYListas(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public int CantidadX { get; private set; }
		public int CantidadY { get; private set; }
		public decimal PorcentajeDescuento { get; private set; }
		/// <summary>
		/// The two lists are kept as query text, not as products.
		/// </summary>
		public string QueryListaA { get; private set; }
		public string QueryListaB { get; private set; }
		public bool EsExcluyente { get; private set; }

		public bool RecuperarRegistro(int piPromocionID)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select cantidad_x, cantidad_y, porcentaje_descuento, query_lista_a, query_lista_b, es_excluyente " +
				"from lealtad.promociones_especiales where promocion_id = :promocion_id", this.pscConnection);
			pscCommand.Parameters.Add("promocion_id", PgSqlType.Int).Value = piPromocionID;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				// If no row matches the id, the method returns false and leaves the properties as
				// they were. The reader is closed in finally on both paths.
				if (!pdrReader.Read())
				{
					return false;
				}
				this.CantidadX = pdrReader.GetInt32(0);
				this.CantidadY = pdrReader.GetInt32(1);
				this.PorcentajeDescuento = pdrReader.GetDecimal(2);
				this.QueryListaA = pdrReader.GetString(3);
				this.QueryListaB = pdrReader.GetString(4);
				this.EsExcluyente = pdrReader.GetBoolean(5);
				return true;
			}
			finally
			{
				pdrReader.Close();
			}
		}
	}
}
