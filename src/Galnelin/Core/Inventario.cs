using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The stock and prices (in the base currency) of a product in a branch, table <c>inventarios</c>.
	/// </summary>
	public class Inventario
	{
		private readonly PgSqlConnection pscConnection;

		public Inventario(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public string CodigoProducto { get; private set; }
		public string Sucursal { get; private set; }
		public decimal Existencia { get; private set; }
		public decimal PrecioVenta { get; private set; }
		public decimal PrecioFlota { get; private set; }
		public decimal PrecioMayorista { get; private set; }

		/// <summary>
		/// The offer price; 0 when the product is not on offer.
		/// </summary>
		public decimal PrecioOferta { get; private set; }

		public bool RecuperarRegistro(string psCodigoProducto, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select codigoproducto, sucursal, existencia, precioventa, precioflota, preciomayorista, preciooferta " +
				"from inventarios where codigoproducto = :codigoproducto and sucursal = :sucursal", this.pscConnection);
			pscCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = psCodigoProducto.Trim();
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				if (!pdrReader.Read())
				{
					return false;
				}
				this.CodigoProducto = pdrReader.GetString(0).Trim();
				this.Sucursal = pdrReader.GetString(1).Trim();
				this.Existencia = pdrReader.GetDecimal(2);
				this.PrecioVenta = pdrReader.GetDecimal(3);
				this.PrecioFlota = pdrReader.GetDecimal(4);
				this.PrecioMayorista = pdrReader.GetDecimal(5);
				this.PrecioOferta = pdrReader.GetDecimal(6);
				return true;
			}
			finally
			{
				pdrReader.Close();
			}
		}

		/// <summary>
		/// The stock of the product in the branch.
		/// </summary>
		public decimal Cantidad
		{
			get { return this.Existencia; }
		}
	}
}
