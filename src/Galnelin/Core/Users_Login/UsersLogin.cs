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
	}
}
