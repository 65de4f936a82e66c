/*
 * Reads one customer without an account by its id into read-only properties. The Insertar and
 * Actualizar overrides throw NotSupportedException, so this class is used only for reading.
 * Recuperar_Registro sets Recuperado according to whether a row came back and returns it.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core.Televentas
{
	/// <summary>
	/// A customer a telesales ticket names without an account, table <c>televentas.cliente_no_registrado</c>.
	/// </summary>
	public class Cliente_No_Registrado : Base
	{
		public Cliente_No_Registrado(PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string Nombre { get; private set; }
		public string correo { get; private set; }
		public string Telefono_Fijo { get; private set; }
		public string Telefono_Movil { get; private set; }

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		public bool Recuperar_Registro(int piClienteId)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select nombre, correo, telefono_fijo, telefono_movil from televentas.cliente_no_registrado " +
				"where cliente_no_registrado_id = :id", this.pscConnection);
			pscCommand.Parameters.Add("id", PgSqlType.Int).Value = piClienteId;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				// When no row matches, Recuperado becomes false, but the name and phone properties
				// keep any values from an earlier read.
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.Nombre = pdrReader.GetString(0);
					this.correo = pdrReader.GetString(1);
					this.Telefono_Fijo = pdrReader.GetString(2);
					this.Telefono_Movil = pdrReader.GetString(3);
				}
				return this.Recuperado;
			}
			finally
			{
				// Runs even when the return inside the try exits the method, so the reader is
				// always closed.
				pdrReader.Close();
			}
		}
	}
}
