/*
 * Reads one customer from the clientes table into read-only name, phone and email properties.
 * Customers can't be inserted or updated through this class, since both overrides throw. Callers
 * construct it with a connection, call RecuperarRegistro with a code and check its result, which
 * is also kept in Recuperado, before reading the properties. Email and Telefono3 are aliases for
 * the email and mobile columns, and Clone gives a shallow copy.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A customer, by its code.
	/// </summary>
	public class Cliente : Base
	{
		public Cliente(PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string CodigoCliente { get; set; }

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			// Any save that reaches Insertar or Actualizar for a customer throws
			// NotSupportedException.
			throw new NotSupportedException();
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		public string PrimerNombre { get; private set; }
		public string SegundoNombre { get; private set; }
		public string PrimerApellido { get; private set; }
		public string SegundoApellido { get; private set; }
		public string Telefono1 { get; private set; }
		/// <summary>
		/// These three start as empty strings and the other text properties start as null until a
		/// record is read.
		/// </summary>
		public string Telefono2 { get; private set; } = "";
		public string Fax { get; private set; } = "";
		public string Celular { get; private set; }
		public string CorreoElectronico { get; private set; } = "";

		/// <summary>
		/// Reads the customer, table <c>clientes</c>.
		/// </summary>
		public bool RecuperarRegistro(string psCodigoCliente)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select codigocliente, primernombre, segundonombre, primerapellido, segundoapellido, telefono1, " +
				"telefono2, fax, celular, correoelectronico from clientes where codigocliente = :codigocliente", this.pscConnection);
			// The code is trimmed before the lookup, and the code read back is trimmed again
			// before it is stored.
			pscCommand.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = psCodigoCliente.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				// When no row matches, Recuperado becomes false but the properties keep any values
				// from an earlier read.
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.CodigoCliente = pdrReader.GetString(0).Trim();
					this.PrimerNombre = pdrReader.GetString(1);
					this.SegundoNombre = pdrReader.GetString(2);
					this.PrimerApellido = pdrReader.GetString(3);
					this.SegundoApellido = pdrReader.GetString(4);
					this.Telefono1 = pdrReader.GetString(5);
					this.Telefono2 = pdrReader.GetString(6);
					this.Fax = pdrReader.GetString(7);
					this.Celular = pdrReader.GetString(8);
					this.CorreoElectronico = pdrReader.GetString(9);
				}
				return this.Recuperado;
			}
			finally
			{
				// Closing in finally frees the connection for other commands even when reading a
				// column throws.
				pdrReader.Close();
			}
		}

		/// <summary>
		/// Just forwards to the plain constructor; the caller's connection variable is never
		/// reassigned.
		/// </summary>
		public Cliente(ref PgSqlConnection pConnection) : this(pConnection)
		{
		}

		public string Email
		{
			get { return this.CorreoElectronico; }
		}

		/// <summary>
		/// The mobile phone.
		/// </summary>
		public string Telefono3
		{
			get { return this.Celular; }
		}

		public Cliente Clone()
		{
			// Strings are immutable, so the copy's values are independent, but both objects share
			// the same connection.
			return (Cliente)this.MemberwiseClone();
		}
	}
}
