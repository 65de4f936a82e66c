/*
 * Records loyalty-point movements in lealtad.movimientos_puntos and sums them, on the connection
 * it is handed. RedimirPuntos inserts a negative movement and ConsultaPuntos adds up every
 * movement of a customer, so a redemption lowers the balance the next query returns. Neither
 * method opens or takes a transaction.
 */
using System;
using Devart.Data.PostgreSql;
using Galnelin.Core.Posteo_Puntos_Lealtad_Local;

namespace Core.Lealtad.Clases
{
	/// <summary>
	/// The loyalty points of the customers, table <c>lealtad.movimientos_puntos</c>: each movement adds points to
	/// a customer or takes them away.
	/// </summary>
	public class MisPuntosProxy
	{
		private readonly PgSqlConnection pscConnection;
		/// <summary>
		/// The branch stamped on each movement this instance inserts.
		/// </summary>
		public string sSucursal;

		public MisPuntosProxy(PgSqlConnection pConnection, string psSucursal)
		{
			this.pscConnection = pConnection;
			this.sSucursal = psSucursal;
		}

		/// <summary>
		/// Takes the points of a document away from the customer (clienteid).
		/// </summary>
		public bool RedimirPuntos(string psNumeroDocumento, string psPuntos, string psDescripcion, string psCodigoCliente,
			MisPuntosLocal.TipoDocumento pTipoDocumento, MisPuntosLocal.ConceptoAcreditacionPuntos pConcepto)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("insert into lealtad.movimientos_puntos (clienteid, numerodocumento, tipodocumento, " +
				"concepto, puntos, descripcion, sucursal) values (:clienteid, :numerodocumento, :tipodocumento, :concepto, :puntos, " +
				":descripcion, :sucursal)", this.pscConnection);
			// The customer code must parse as an integer, or Convert.ToInt32 throws before
			// anything is written.
			pscCommand.Parameters.Add("clienteid", PgSqlType.Int).Value = Convert.ToInt32(psCodigoCliente);
			pscCommand.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = psNumeroDocumento.Trim();
			pscCommand.Parameters.Add("tipodocumento", PgSqlType.VarChar).Value = pTipoDocumento.ToString();
			pscCommand.Parameters.Add("concepto", PgSqlType.VarChar).Value = pConcepto.ToString();
			// The sign is flipped here, so a psPuntos of "150" is stored as -150.
			pscCommand.Parameters.Add("puntos", PgSqlType.Int).Value = -Convert.ToInt32(psPuntos);
			pscCommand.Parameters.Add("descripcion", PgSqlType.VarChar).Value = psDescripcion;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.sSucursal;
			// True only when exactly one row was inserted.
			return pscCommand.ExecuteNonQuery() == 1;
		}

		/// <summary>
		/// The points the customer (clienteid) holds.
		/// </summary>
		public int ConsultaPuntos(string psCodigoCliente)
		{
			// The sum of no rows is null, so coalesce makes a customer with no movements hold 0
			// points.
			PgSqlCommand pscCommand = new PgSqlCommand("select coalesce(sum(puntos), 0) from lealtad.movimientos_puntos where clienteid = :clienteid",
				this.pscConnection);
			pscCommand.Parameters.Add("clienteid", PgSqlType.Int).Value = Convert.ToInt32(psCodigoCliente);
			return Convert.ToInt32(pscCommand.ExecuteScalar());
		}
	}
}
