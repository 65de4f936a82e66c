using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The exchange rate of a currency in a branch.
	/// </summary>
	public class MonedaCambio
	{
		private decimal dTasaCambio = 1m;

		/// <summary>
		/// The rate of the branch's currency, table <c>monedas</c>.
		/// </summary>
		public MonedaCambio(PgSqlConnection pConnection, Sucursal pSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select m.tasacambio from sucursales s join monedas m on m.codigomoneda = s.codigomoneda " +
				"where s.numsucursal = :numsucursal", pConnection);
			pscCommand.Parameters.Add("numsucursal", PgSqlType.VarChar).Value = pSucursal.NumSucursal;
			object oTasa = pscCommand.ExecuteScalar();
			if (oTasa != null && oTasa != DBNull.Value)
			{
				this.dTasaCambio = Convert.ToDecimal(oTasa);
			}
		}

		public decimal TasaCambio
		{
			get { return this.dTasaCambio; }
		}

		/// <summary>
		/// An amount of the base currency in the branch's currency.
		/// </summary>
		public decimal CambioBaseLocal(decimal pdValor)
		{
			return pdValor * this.dTasaCambio;
		}

		/// <summary>
		/// A currency by its code.
		/// </summary>
		public class Moneda
		{
			public int CodigoMoneda { get; set; }
		}

		/// <summary>
		/// The base currency, the one prices are kept in: code 1, every branch's currency unless another is set.
		/// </summary>
		public Moneda Base { get; } = new Moneda { CodigoMoneda = 1 };

		public MonedaCambio(ref PgSqlConnection pConnection, Sucursal pSucursal) : this(pConnection, pSucursal)
		{
		}

		/// <summary>
		/// An amount of the branch's currency in the base currency.
		/// </summary>
		public decimal CambioLocalBase(decimal pdValor)
		{
			return pdValor / this.dTasaCambio;
		}
	}
}
