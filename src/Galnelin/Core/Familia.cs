/*
 * Loads a family's maximum discount by its trimmed code; a null code is searched as an empty one.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A product family (table <c>familias</c>) and the greatest discount its products may take, as a fraction.
	/// </summary>
	public class Familia
	{
		private readonly PgSqlConnection pscConnection;

		public string CodigoFamilia = "";
		public decimal MaximoDescuento;
		public bool Recuperado;

		public Familia(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public bool RecuperarRegistro(string psCodigoFamilia)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select maximodescuento from familias where codigofamilia = :codigofamilia", this.pscConnection);
			pscCommand.Parameters.Add("codigofamilia", PgSqlType.VarChar).Value = (psCodigoFamilia ?? "").Trim();
			// ExecuteScalar gives null when no row matches, which sets Recuperado false and
			// MaximoDescuento to 0.
			object oMaximo = pscCommand.ExecuteScalar();
			this.Recuperado = oMaximo != null;
			// The trimmed code is stored even when nothing was found.
			this.CodigoFamilia = (psCodigoFamilia ?? "").Trim();
			this.MaximoDescuento = this.Recuperado ? Convert.ToDecimal(oMaximo) : 0;
			return this.Recuperado;
		}
	}
}
