using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The employees' permissions: a string of eight flags (0/1) kept in <c>usuarios_sistema.permisos</c>.
	/// </summary>
	public static class ValidacionFormulario
	{
		/// <summary>
		/// Throws GalnelinException unless the user holds every permission flagged in psPermisos.
		/// </summary>
		public static void ValidarPermisos(PgSqlConnection pscConnection, string psUsuario, string psPermisos)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select permisos from usuarios_sistema where username = :username", pscConnection);
			pscCommand.Parameters.Add("username", PgSqlType.VarChar).Value = (psUsuario ?? "").Trim();
			string sPermisos = Convert.ToString(pscCommand.ExecuteScalar()).PadRight(psPermisos.Length, '0');
			for (int i = 0; i < psPermisos.Length; i++)
			{
				if (psPermisos[i] == '1' && sPermisos[i] != '1')
				{
					throw new GalnelinException("El usuario " + psUsuario + " no tiene permiso para esta operación.");
				}
			}
		}

		/// <summary>
		/// The permissions flagged, as the string ValidarPermisos takes.
		/// </summary>
		public static string Permisos(params bool[] abPermisos)
		{
			char[] acPermisos = new char[abPermisos.Length];
			for (int i = 0; i < abPermisos.Length; i++)
			{
				acPermisos[i] = abPermisos[i] ? '1' : '0';
			}
			return new string(acPermisos);
		}
	}
}
