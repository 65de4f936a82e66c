using Devart.Data.PostgreSql;

namespace SistemaLealtad.Clases
{
	/// <summary>
	/// The loyalty club's customer under the name the quick sale gives it.
	/// </summary>
	public class ClienteLealtad : Core.Lealtad.Clases.ClienteLealtad
	{
		public ClienteLealtad(PgSqlConnection pConnection) : base(pConnection)
		{
		}
	}
}
