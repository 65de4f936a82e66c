/*
 * Loads one employee's code, first name and surname by employee code into read-only properties,
 * and Recuperado tells whether a row was found.
 */
using Devart.Data.PostgreSql;

namespace Planillass.Clases
{
	/// <summary>
	/// An employee of the payroll, table <c>planilla.empleados</c>.
	/// </summary>
	public class Empleado
	{
		private readonly PgSqlConnection pscConnection;

		public Empleado(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public bool Recuperado { get; private set; }
		public string Codigoempleado { get; private set; }
		public string Primernombre { get; private set; }
		public string Primerapellido { get; private set; }

		/// <summary>
		/// The code is trimmed before the lookup. When no row matches, Recuperado becomes false and
		/// the name properties keep whatever an earlier call set.
		/// </summary>
		public bool CargarDatosEmpleado(string psCodigoEmpleado)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select codigoempleado, primernombre, primerapellido from planilla.empleados " +
				"where codigoempleado = :codigoempleado", this.pscConnection);
			pscCommand.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value = psCodigoEmpleado.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.Codigoempleado = pdrReader.GetString(0).Trim();
					this.Primernombre = pdrReader.GetString(1).Trim();
					this.Primerapellido = pdrReader.GetString(2).Trim();
				}
				return this.Recuperado;
			}
			finally
			{
				// Closing in finally releases the reader even when one of the reads throws.
				pdrReader.Close();
			}
		}
	}
}
