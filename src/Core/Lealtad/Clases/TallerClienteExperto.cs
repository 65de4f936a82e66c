/*
 * Looks a workshop up by id and keeps its name, flagging through Recuperado whether one was found.
 */
using Devart.Data.PostgreSql;

namespace Core.Lealtad.Clases
{
	/// <summary>
	/// A workshop of the loyalty club (table <c>lealtad.talleres</c>), where its expert members work.
	/// </summary>
	public class TallerClienteExperto
	{
		private readonly PgSqlConnection pscConnection;

		public int TallerID;
		public string NombreTaller = "";
		public bool Recuperado;

		public TallerClienteExperto(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public bool RecuperarRegistro(int piTallerID)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select nombre_taller from lealtad.talleres where tallerid = :tallerid", this.pscConnection);
			pscCommand.Parameters.Add("tallerid", PgSqlType.Int).Value = piTallerID;
			object oNombre = pscCommand.ExecuteScalar();
			// ExecuteScalar gives null when no row matches; then TallerID becomes 0 and
			// NombreTaller empty, so nothing of an earlier lookup remains.
			this.Recuperado = oNombre != null;
			this.TallerID = this.Recuperado ? piTallerID : 0;
			this.NombreTaller = this.Recuperado ? (string)oNombre : "";
			return this.Recuperado;
		}
	}
}
