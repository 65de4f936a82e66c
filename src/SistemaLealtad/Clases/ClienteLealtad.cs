using Devart.Data.PostgreSql;

namespace SistemaLealtad.Clases
{
	/// <summary>
	/// A customer of the loyalty programme, table <c>lealtad.clientes</c>.
	/// </summary>
	public class ClienteLealtad
	{
		private readonly PgSqlConnection pscConnection;

		public ClienteLealtad(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public string Nombres { get; private set; }
		public string Apellido1 { get; private set; }

		public bool RecuperarRegistro(int piClienteID)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select nombres, apellido1 from lealtad.clientes where clienteid = :clienteid", this.pscConnection);
			pscCommand.Parameters.Add("clienteid", PgSqlType.Int).Value = piClienteID;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				if (!pdrReader.Read())
				{
					return false;
				}
				this.Nombres = pdrReader.GetString(0).Trim();
				this.Apellido1 = pdrReader.GetString(1).Trim();
				return true;
			}
			finally
			{
				pdrReader.Close();
			}
		}
	}
}
