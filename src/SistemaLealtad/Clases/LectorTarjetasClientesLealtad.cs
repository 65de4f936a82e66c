using System;
using Core.Lealtad.Clases;
using Devart.Data.PostgreSql;

namespace SistemaLealtad.Clases
{
	/// <summary>
	/// A loyalty card read at the counter (table <c>lealtad.tarjetas</c>) and the club customer it belongs to.
	/// </summary>
	public class LectorTarjetasClientesLealtad
	{
		private readonly PgSqlConnection pscConnection;

		public bool Recuperado;
		public ClienteLealtad Cliente_Lealtad_Asociado;

		public LectorTarjetasClientesLealtad(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public bool RecuperarRegistro(int piNumeroTarjeta)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select clienteid from lealtad.tarjetas where numerotarjeta = :numerotarjeta", this.pscConnection);
			pscCommand.Parameters.Add("numerotarjeta", PgSqlType.Int).Value = piNumeroTarjeta;
			object oCliente = pscCommand.ExecuteScalar();
			this.Cliente_Lealtad_Asociado = new ClienteLealtad(this.pscConnection);
			this.Recuperado = oCliente != null && oCliente != DBNull.Value && this.Cliente_Lealtad_Asociado.RecuperarRegistro(Convert.ToInt32(oCliente));
			return this.Recuperado;
		}
	}
}
