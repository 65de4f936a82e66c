using Devart.Data.PostgreSql;

namespace Galnelin.Core.Users_Login
{
	/// <summary>
	/// The user working the program: the employee whose code the screens check.
	/// </summary>
	public class UsersLogin
	{
		private readonly PgSqlConnection pscConnection;

		public UsersLogin(ref PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public string CodigoEmpleado { get; set; }

		/// <summary>
		/// Whether the employee holds the authorization level in the branch today.
		/// </summary>
		public bool TieneAutorizacionEnEsteNivel(string psCodigoEmpleado, int piNivel, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select count(*) from autorizaciones_sistema where username = :username " +
				"and nivelautorizacion = :nivel and sucursal = :sucursal and current_date >= fechainicioautorizacion " +
				"and (fechacaducidadautorizacion is null or current_date <= fechacaducidadautorizacion)", this.pscConnection);
			pscCommand.Parameters.Add("username", PgSqlType.VarChar).Value = psCodigoEmpleado.Trim();
			pscCommand.Parameters.Add("nivel", PgSqlType.Int).Value = piNivel;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal.Trim();
			return System.Convert.ToInt64(pscCommand.ExecuteScalar()) > 0;
		}
	}
}
