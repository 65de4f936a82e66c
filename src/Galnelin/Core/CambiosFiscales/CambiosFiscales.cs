using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core.CambiosFiscales
{
	/// <summary>
	/// The fiscal booklets of a branch (table <c>talonarios_fiscales</c>): each document type takes the next number of
	/// its authorized range, with the authorization code (CAI) and deadline printed on it.
	/// </summary>
	public class CambiosFiscales
	{
		public enum Talonarios
		{
			Factura = 1,
			NotaCredito = 2
		}

		/// <summary>
		/// A fiscal number handed out and the authorization it falls under.
		/// </summary>
		public class CorrelativoFiscal
		{
			public string Correlativo { get; set; }
			public string CAI { get; set; }
			public DateTime Fecha_Limite_Autorizacion { get; set; }
			public string Rango_Autorizado_Inicio { get; set; }
			public string Rango_Autorizado_Fin { get; set; }
			public string CodigoBarraDocumento { get; set; }
		}

		private readonly PgSqlConnection pscConnection;
		private readonly string sSucursal;
		private readonly Talonarios tTalonario;

		public CambiosFiscales(ref PgSqlConnection pConnection, string psSucursal, Talonarios ptTalonario, string psNumeroDocumento)
		{
			this.pscConnection = pConnection;
			this.sSucursal = psSucursal;
			this.tTalonario = ptTalonario;
		}

		public CorrelativoFiscal Correlativo_Generado { get; private set; }

		/// <summary>
		/// Takes the booklet's next number; the database refuses it when the range is spent or the authorization expired.
		/// </summary>
		public void GenerarCorrelativo()
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select * from sp_generar_correlativo_fiscal(:sucursal, :talonario)", this.pscConnection);
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.sSucursal;
			pscCommand.Parameters.Add("talonario", PgSqlType.Int).Value = (int)this.tTalonario;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				pdrReader.Read();
				this.Correlativo_Generado = new CorrelativoFiscal
				{
					Correlativo = pdrReader.GetString(0),
					CAI = pdrReader.GetString(1),
					Fecha_Limite_Autorizacion = pdrReader.GetDateTime(2),
					Rango_Autorizado_Inicio = pdrReader.GetString(3),
					Rango_Autorizado_Fin = pdrReader.GetString(4),
					CodigoBarraDocumento = pdrReader.GetString(0).Replace("-", "")
				};
			}
			finally
			{
				pdrReader.Close();
			}
		}
	}
}
