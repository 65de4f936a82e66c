using System.Collections.Generic;
using Devart.Data.PostgreSql;

namespace Galnelin.Core.Cache
{
	/// <summary>
	/// The products read while an invoice is entered, each read again where the caller asks for a fresh copy.
	/// </summary>
	public class ProductosCache
	{
		private readonly PgSqlConnection pscConnection;
		private readonly Dictionary<string, Producto> dProductos = new Dictionary<string, Producto>();

		public ProductosCache(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		/// <summary>
		/// The product of the code; throws GalnelinException when there is none.
		/// </summary>
		public Producto Get(string psCodigoProducto, bool pbReleer)
		{
			string sCodigo = (psCodigoProducto ?? "").Trim();
			Producto pProducto;
			if (pbReleer || !this.dProductos.TryGetValue(sCodigo, out pProducto))
			{
				pProducto = new Producto(this.pscConnection);
				if (!pProducto.RecuperarRegistro(sCodigo))
				{
					throw new GalnelinException("El producto " + sCodigo + " no existe.");
				}
				this.dProductos[sCodigo] = pProducto;
			}
			return pProducto;
		}
	}

	/// <summary>
	/// The branch's inventory records read while an invoice is entered, each read again where the caller asks for a
	/// fresh copy.
	/// </summary>
	public class InventariosCache
	{
		private readonly PgSqlConnection pscConnection;
		private readonly string sSucursal;
		private readonly Dictionary<string, Inventario> dInventarios = new Dictionary<string, Inventario>();

		public InventariosCache(PgSqlConnection pConnection, string psSucursal)
		{
			this.pscConnection = pConnection;
			this.sSucursal = psSucursal;
		}

		/// <summary>
		/// The product's inventory in the branch; throws GalnelinException when it has none.
		/// </summary>
		public Inventario Get(string psCodigoProducto, bool pbReleer)
		{
			string sCodigo = (psCodigoProducto ?? "").Trim();
			Inventario iInventario;
			if (pbReleer || !this.dInventarios.TryGetValue(sCodigo, out iInventario))
			{
				iInventario = new Inventario(this.pscConnection);
				if (!iInventario.RecuperarRegistro(sCodigo, this.sSucursal))
				{
					throw new GalnelinException("El producto " + sCodigo + " no tiene inventario en la sucursal " + this.sSucursal + ".");
				}
				this.dInventarios[sCodigo] = iInventario;
			}
			return iInventario;
		}
	}
}
