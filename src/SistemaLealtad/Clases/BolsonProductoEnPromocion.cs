using System.Collections.Generic;
using System.Linq;
using Devart.Data.PostgreSql;

namespace SistemaLealtad.Clases
{
	/// <summary>
	/// The promotions in force at a branch for every customer, or for every customer and one loyalty customer.
	/// </summary>
	public class BolsonProductoEnPromocion
	{
		/// <summary>
		/// The promotions that cover one product.
		/// </summary>
		public class ProductoConfiguracionPromocion
		{
			public string CodigoProducto { get; set; }
			public List<Promocion> PromocionesAsociadas { get; } = new List<Promocion>();
		}

		protected readonly PgSqlConnection pscConnection;
		protected readonly string sSucursal;
		private readonly int iClienteID;
		protected List<Promocion> lPromociones;

		public BolsonProductoEnPromocion(PgSqlConnection pConnection, string psSucursal) : this(pConnection, psSucursal, 0)
		{
		}

		public BolsonProductoEnPromocion(PgSqlConnection pConnection, string psSucursal, int piClienteID)
		{
			this.pscConnection = pConnection;
			this.sSucursal = psSucursal;
			this.iClienteID = piClienteID;
		}

		public void CargarDetalleProductoPromocion()
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select " + Promocion.Columnas + " " + Promocion.Vigentes +
				"and (p.clienteid is null or p.clienteid = :clienteid) order by p.promocionid", this.pscConnection);
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.sSucursal;
			pscCommand.Parameters.Add("clienteid", PgSqlType.Int).Value = this.iClienteID;
			this.lPromociones = Promocion.Leer(pscCommand, this.NuevaPromocion);
		}

		protected virtual Promocion NuevaPromocion()
		{
			return new Promocion(this.pscConnection);
		}

		/// <summary>
		/// The promotions covering the product, or null when none does.
		/// </summary>
		public ProductoConfiguracionPromocion ProductoTienePromocion(string psCodigoProducto)
		{
			if (this.lPromociones == null)
			{
				this.CargarDetalleProductoPromocion();
			}
			ProductoConfiguracionPromocion pcpConfiguracion = new ProductoConfiguracionPromocion { CodigoProducto = psCodigoProducto };
			pcpConfiguracion.PromocionesAsociadas.AddRange(this.lPromociones.Where(p => p.CodigoProducto == psCodigoProducto));
			return pcpConfiguracion.PromocionesAsociadas.Count > 0 ? pcpConfiguracion : null;
		}

		public ProductoConfiguracionPromocion ProductoTienePromocion(string psCodigoProducto, int piPerfilID, string psSucursal)
		{
			return this.ProductoTienePromocion(psCodigoProducto);
		}
	}

	/// <summary>
	/// The promotions in force at a branch for every customer, shown to customers without a loyalty card.
	/// </summary>
	public class BolsonProductoEnPromocionalesGeneral : BolsonProductoEnPromocion
	{
		public BolsonProductoEnPromocionalesGeneral(PgSqlConnection pConnection, string psSucursal) : base(pConnection, psSucursal)
		{
		}
	}
}
