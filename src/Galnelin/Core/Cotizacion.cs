using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A quotation of a branch, table <c>cotizaciones</c>.
	/// </summary>
	public class Cotizacion : Base
	{
		public Cotizacion(ref PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string NumeroCotizacion { get; set; }
		public string Sucursal { get; set; }

		public bool RecuperarRegistro(string psNumeroCotizacion)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select numerocotizacion, sucursal from cotizaciones " +
				"where numerocotizacion = :numerocotizacion order by sucursal limit 1", this.pscConnection);
			pscCommand.Parameters.Add("numerocotizacion", PgSqlType.VarChar).Value = psNumeroCotizacion.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.NumeroCotizacion = pdrReader.GetString(0).Trim();
					this.Sucursal = pdrReader.GetString(1).Trim();
				}
				return this.Recuperado;
			}
			finally
			{
				pdrReader.Close();
			}
		}

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}
	}
}
