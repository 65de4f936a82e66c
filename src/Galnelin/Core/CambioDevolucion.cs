using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// An exchange or return of invoiced goods, table <c>cambiosdevoluciones</c>.
	/// </summary>
	public class CambioDevolucion : Base
	{
		public CambioDevolucion(PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string NumeroDocumento { get; set; }
		public string Sucursal { get; set; }

		public bool RecuperarRegistro(string psNumeroDocumento, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select numerodocumento, sucursal from cambiosdevoluciones " +
				"where numerodocumento = :numerodocumento and sucursal = :sucursal", this.pscConnection);
			pscCommand.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = psNumeroDocumento.Trim();
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.NumeroDocumento = pdrReader.GetString(0).Trim();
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
