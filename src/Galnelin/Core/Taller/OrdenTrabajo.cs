/*
 * Looks up one work order's invoice name by ID and sets Recuperado to say whether the order
 * exists.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core.Taller
{
	/// <summary>
	/// A workshop work order (table <c>taller.ordentrabajo</c>) and the name its invoice is made out to.
	/// </summary>
	public class OrdenTrabajo
	{
		private readonly PgSqlConnection pscConnection;

		public string NombreClienteEnFactura = "";
		public bool Recuperado;

		public OrdenTrabajo(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public bool RecuperarRegistro(int piOrdenTrabajoID)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select nombrecliente_enfactura from taller.ordentrabajo where ordentrabajoid = :ordentrabajoid",
				this.pscConnection);
			pscCommand.Parameters.Add("ordentrabajoid", PgSqlType.Int).Value = piOrdenTrabajoID;
			object oNombre = pscCommand.ExecuteScalar();
			// ExecuteScalar gives null only when no row matches, while a row whose name is NULL
			// gives DBNull and still counts as found.
			this.Recuperado = oNombre != null;
			// Convert.ToString turns null and DBNull into an empty string.
			this.NombreClienteEnFactura = Convert.ToString(oNombre);
			return this.Recuperado;
		}
	}
}
