/*
 * Loads one loyalty-club customer by id into public fields and builds its full name from them.
 * RecuperarRegistro reports success through both its return value and Recuperado, and an id with
 * no row leaves the earlier field values as they were.
 */
using System;
using Devart.Data.PostgreSql;

namespace Core.Lealtad.Clases
{
	/// <summary>
	/// A customer of the loyalty club (table <c>lealtad.clientes</c>): an exclusive (retail) or an expert (workshop) member.
	/// </summary>
	public class ClienteLealtad
	{
		/// <summary>
		/// The club tier. The screens name each tier in more than one way; each pair is one value.
		/// </summary>
		public enum TipoCliente_Lealtad
		{
			ClienteLealtad = 0,
			ClienteExclusivo = 1,
			ClienteExperto = 2,
			Anonimos = 4,
			CLIENTE_EXCLUSIVO = ClienteExclusivo,
			CLIENTE_EXPERTO = ClienteExperto,
			EXCLUSIVO = ClienteExclusivo,
			EXPERTO = ClienteExperto,
			Cliente_Normal = ClienteExclusivo,
			Cliente_Experto = ClienteExperto,
			TarjetaLealtad = ClienteExclusivo
		}

		private readonly PgSqlConnection pscConnection;

		public int ClienteID;
		public string Nombres = "";
		public string Apellido1 = "";
		public string Apellido2 = "";
		public string Cedula = "";
		public string RTN_Cliente = "";
		public string BBPIN = "";
		public string Telefono_Fijo = "";
		public string Celular = "";
		public string Correo_Electronico = "";
		public bool Cliente_Activo;
		public TipoCliente_Lealtad Tipo_Cliente;
		public bool Recuperado;

		public ClienteLealtad(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public bool RecuperarRegistro(int piClienteID)
		{
			// Cleared first so that a lookup that finds no row returns false instead of the result
			// of an earlier call.
			this.Recuperado = false;
			PgSqlCommand pscCommand = new PgSqlCommand("select clienteid, nombres, apellido1, apellido2, cedula, rtn, bbpin, telefono_fijo, celular, " +
				"correo_electronico, activo, tipo_cliente from lealtad.clientes where clienteid = :clienteid", this.pscConnection);
			pscCommand.Parameters.Add("clienteid", PgSqlType.Int).Value = piClienteID;
			using (PgSqlDataReader psdr = pscCommand.ExecuteReader())
			{
				if (psdr.Read())
				{
					this.ClienteID = psdr.GetInt32(0);
					// Convert.ToString turns a database null into an empty string, so the text
					// fields are never left null by this read.
					this.Nombres = Convert.ToString(psdr[1]);
					this.Apellido1 = Convert.ToString(psdr[2]);
					this.Apellido2 = Convert.ToString(psdr[3]);
					this.Cedula = Convert.ToString(psdr[4]);
					this.RTN_Cliente = Convert.ToString(psdr[5]);
					this.BBPIN = Convert.ToString(psdr[6]);
					this.Telefono_Fijo = Convert.ToString(psdr[7]);
					this.Celular = Convert.ToString(psdr[8]);
					this.Correo_Electronico = Convert.ToString(psdr[9]);
					this.Cliente_Activo = psdr.GetBoolean(10);
					// A stored number with no name in the enum, such as 3, is still cast and kept
					// as that bare number.
					this.Tipo_Cliente = (TipoCliente_Lealtad)psdr.GetInt32(11);
					this.Recuperado = true;
				}
			}
			return this.Recuperado;
		}

		public string DevuelveNombre()
		{
			// Trim drops the blanks that empty parts leave at the ends: "Ana" with both surnames
			// empty gives "Ana", while an empty first surname between two filled parts leaves a
			// double space inside.
			return (this.Nombres + " " + this.Apellido1 + " " + this.Apellido2).Trim();
		}
	}
}
