/*
 * Loads the three billing rates from one row of utilitarios into read-only properties. Call
 * RecuperarRegistro before reading them, since they stay 0 until a row is read.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The rates billing works with, table <c>utilitarios</c>: sales tax, tax withheld on commissions and the
	/// surcharge on card payments, as fractions.
	/// </summary>
	public class Utilitarios
	{
		private readonly PgSqlConnection pscConnection;

		public Utilitarios(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public decimal ImpuestoSobreVentas { get; private set; }
		public decimal ImpuestoSobreComisiones { get; private set; }
		public decimal ComisionTarjetasCredito { get; private set; }

		public bool RecuperarRegistro()
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select impuestosobreventas, impuestosobrecomisiones, comisiontarjetascredito from utilitarios limit 1",
				this.pscConnection);
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				// With no row it returns false, and the rates keep whatever values they held
				// before.
				if (!pdrReader.Read())
				{
					return false;
				}
				this.ImpuestoSobreVentas = pdrReader.GetDecimal(0);
				this.ImpuestoSobreComisiones = pdrReader.GetDecimal(1);
				this.ComisionTarjetasCredito = pdrReader.GetDecimal(2);
				return true;
			}
			finally
			{
				// The finally closes the reader even when GetDecimal throws.
				pdrReader.Close();
			}
		}

		/// <summary>
		/// This overload only forwards the connection and never reassigns it.
		/// </summary>
		public Utilitarios(ref PgSqlConnection pConnection) : this(pConnection)
		{
		}
	}
}
