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

		/// <summary>
		/// The employee's password as stored in usuarios_sistema; empty when none is set.
		/// </summary>
		public string BuscarPass(string psCodigoEmpleado)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select password from usuarios_sistema where username = :username", this.pscConnection);
			pscCommand.Parameters.Add("username", PgSqlType.VarChar).Value = psCodigoEmpleado.Trim();
			return System.Convert.ToString(pscCommand.ExecuteScalar());
		}

		/// <summary>
		/// A stored password in plain text: usuarios_sistema keeps it in Base64.
		/// </summary>
		public string DecryptPassword(string psPassword)
		{
			return System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(psPassword));
		}

		/// <summary>
		/// The employee of the user: its salesperson code.
		/// </summary>
		public class Empleado
		{
			public string CodigoVendedor { get; set; }
			public string NombreCompleto { get; set; }
		}

		/// <summary>
		/// The user's employee record (table <c>planilla.empleados</c>); null when the user is no employee.
		/// </summary>
		public Empleado EmpleadoObj
		{
			get
			{
				PgSqlCommand pscCommand = new PgSqlCommand("select coalesce(codigovendedor, ''), trim(primernombre || ' ' || primerapellido) from planilla.empleados " +
					"where codigoempleado = :codigoempleado", this.pscConnection);
				pscCommand.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value = this.CodigoEmpleado ?? "";
				PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
				try
				{
					return !pdrReader.Read() ? null : new Empleado { CodigoVendedor = pdrReader.GetString(0).Trim(), NombreCompleto = pdrReader.GetString(1) };
				}
				finally
				{
					pdrReader.Close();
				}
			}
		}
	}
}
