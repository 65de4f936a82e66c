/*
 * Looks up a branch's sending address, then, through Recuperar, the SMTP server and port stored
 * for that address.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The mail account a branch sends from (table <c>correos_salida</c>): its address and SMTP server.
	/// </summary>
	public class MailUserConfiguration
	{
		private readonly PgSqlConnection pscConnection;

		public string Email = "";
		public string Servidor = "";
		public int Puerto = 25;

		public MailUserConfiguration(ref PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		/// <summary>
		/// The address the branch sends from.
		/// </summary>
		public string ObtenerCorreoSalida(string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select email from correos_salida where sucursal = :sucursal", this.pscConnection);
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal.Trim();
			// Convert.ToString turns a missing row into an empty string. psSucursal must not be
			// null because it is trimmed.
			return Convert.ToString(pscCommand.ExecuteScalar());
		}

		public bool Recuperar(string psEmail)
		{
			// limit 1 picks a single row if the address appears more than once.
			PgSqlCommand pscCommand = new PgSqlCommand("select email, servidor, puerto from correos_salida where email = :email limit 1", this.pscConnection);
			pscCommand.Parameters.Add("email", PgSqlType.VarChar).Value = psEmail ?? "";
			using (PgSqlDataReader psdr = pscCommand.ExecuteReader())
			{
				// When nothing matches, the fields keep their previous values, which by default
				// are empty strings and port 25.
				if (!psdr.Read())
				{
					return false;
				}
				this.Email = psdr.GetString(0);
				this.Servidor = psdr.GetString(1);
				this.Puerto = psdr.GetInt32(2);
				return true;
			}
		}
	}
}
