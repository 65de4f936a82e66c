/*
 * Narrows the promotion types to liquidation and outlet. PromocionV2 reads the base class's type
 * code through its own enum, and BolsonProductoEnPromocionV2 makes its base create PromocionV2
 * objects.
 */
using Devart.Data.PostgreSql;
using SistemaLealtad.Clases;

namespace Galnelin.Core.Facturacion.Base
{
	/// <summary>
	/// A promotion as the exchange screen reads it: liquidation (cost plus margin) or outlet.
	/// </summary>
	public class PromocionV2 : Promocion
	{
		public new enum Tipo_Promocion_Enum
		{
			Liquidacion = 1,
			OUTLET = 10
		}

		public PromocionV2(PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public new Tipo_Promocion_Enum Tipo_Promocion
		{
			// The base value is cast through int, so a code other than 1 or 10 comes back as an
			// unnamed enum value instead of failing.
			get { return (Tipo_Promocion_Enum)(int)base.Tipo_Promocion; }
		}
	}

	public class BolsonProductoEnPromocionV2 : BolsonProductoEnPromocion
	{
		public BolsonProductoEnPromocionV2(PgSqlConnection pConnection, string psSucursal) : base(pConnection, psSucursal)
		{
		}

		public BolsonProductoEnPromocionV2(PgSqlConnection pConnection, string psSucursal, int piClienteID) : base(pConnection, psSucursal, piClienteID)
		{
		}

		/// <summary>
		/// The bag's own connection is handed to each promotion it creates through this factory.
		/// </summary>
		protected override Promocion NuevaPromocion()
		{
			return new PromocionV2(this.pscConnection);
		}
	}
}
