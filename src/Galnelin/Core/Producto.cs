using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A product, table <c>productos</c>, and its price from a branch's inventory by billing type.
	/// </summary>
	public class Producto
	{
		private readonly PgSqlConnection pscConnection;

		public Producto(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public string CodigoProducto { get; private set; }
		public string Descripcion { get; private set; }

		public bool RecuperarRegistro(string psCodigoProducto)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select codigoproducto, descripcion from productos where codigoproducto = :codigoproducto",
				this.pscConnection);
			pscCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = psCodigoProducto.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				if (!pdrReader.Read())
				{
					return false;
				}
				this.CodigoProducto = pdrReader.GetString(0).Trim();
				this.Descripcion = pdrReader.GetString(1).Trim();
				return true;
			}
			finally
			{
				pdrReader.Close();
			}
		}

		/// <summary>
		/// The retail price; the offer price where there is one below it, which sets pbOferta.
		/// </summary>
		public decimal CalcularPrecio(Inventario pInventario, ref bool pbOferta)
		{
			pbOferta = pInventario.PrecioOferta > 0 && pInventario.PrecioOferta < pInventario.PrecioVenta;
			return pbOferta ? pInventario.PrecioOferta : pInventario.PrecioVenta;
		}

		public decimal CalcularPrecioFlota(Inventario pInventario, ref bool pbOferta)
		{
			pbOferta = false;
			return pInventario.PrecioFlota;
		}

		public decimal CalcularPrecioMayorista(Inventario pInventario, ref bool pbOferta)
		{
			pbOferta = false;
			return pInventario.PrecioMayorista;
		}

		/// <summary>
		/// The offer of the last price calculated.
		/// </summary>
		public class Configuracion_Precio
		{
			public bool Precio_esta_en_oferta { get; set; }
			public decimal Porcentaje_Maximo_Descuento_En_Oferta { get; set; }
			public decimal Porcentaje_Retencion_Tarjeta_Credito { get; set; }
		}

		public Configuracion_Precio Configuracion_Precio_de_Producto { get; } = new Configuracion_Precio();

		/// <summary>
		/// The retail price in the base currency (the price list and currency given are the default ones), the offer
		/// price where there is one below it; pbCalculado tells a price was found.
		/// </summary>
		public decimal CalcularPrecio(Inventario pInventario, ref bool pbCalculado, int piCodigoTipoPrecio, int piCodigoMoneda)
		{
			bool bOferta = false;
			decimal dPrecio = this.CalcularPrecio(pInventario, ref bOferta);
			this.Configuracion_Precio_de_Producto.Precio_esta_en_oferta = bOferta;
			pbCalculado = dPrecio > 0;
			return dPrecio;
		}
	}
}
