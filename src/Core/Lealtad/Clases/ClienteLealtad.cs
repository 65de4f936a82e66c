using Devart.Data.PostgreSql;

namespace Core.Lealtad.Clases
{
	/// <summary>
	/// A customer of the loyalty programme, table <c>lealtad.clientes</c>: an exclusive customer (tipo_cliente 1) or an
	/// expert, a mechanic who earns commission (2).
	/// </summary>
	public class ClienteLealtad
	{
		public enum TipoCliente_Lealtad
		{
			ClienteExclusivo = 1,
			ClienteExperto = 2
		}

		private readonly PgSqlConnection pscConnection;

		public ClienteLealtad(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public bool Recuperado { get; private set; }
		public int ClienteID { get; private set; }
		public string Nombres { get; private set; }
		public string Apellido1 { get; private set; }
		public bool Cliente_Activo { get; private set; }
		public TipoCliente_Lealtad Tipo_Cliente { get; private set; }

		public bool RecuperarRegistro(int piClienteID)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select clienteid, nombres, apellido1, activo, tipo_cliente from lealtad.clientes " +
				"where clienteid = :clienteid", this.pscConnection);
			pscCommand.Parameters.Add("clienteid", PgSqlType.Int).Value = piClienteID;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.ClienteID = pdrReader.GetInt32(0);
					this.Nombres = pdrReader.GetString(1).Trim();
					this.Apellido1 = pdrReader.GetString(2).Trim();
					this.Cliente_Activo = pdrReader.GetBoolean(3);
					this.Tipo_Cliente = (TipoCliente_Lealtad)pdrReader.GetInt32(4);
				}
				return this.Recuperado;
			}
			finally
			{
				pdrReader.Close();
			}
		}
	}
}
