using System.Data;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The lines of an exchange/return: tipotransaccion 'D' for a line returned, 'S' for one taken in exchange.
	/// </summary>
	public class CambioDevolucionDetalleCollection
	{
		private readonly PgSqlConnection pscConnection;
		private readonly DataTable dtDetalle = new DataTable("cambiosdevolucionesdetalle");

		public CambioDevolucionDetalleCollection(ref PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
			this.RecuperarDetalle(null, null);
		}

		/// <summary>
		/// Loads the lines of the exchange/return.
		/// </summary>
		public void RecuperarDetalle(string psNumeroDocumento, string psSucursal)
		{
			PgSqlDataAdapter pdaDetalle = new PgSqlDataAdapter("select numerotransaccion, numerodocumento, sucursal, codigoproducto, " +
				"descripcion, cantidad, precioventa, descuento, round(cantidad * precioventa - descuento, 2) as total, tipotransaccion " +
				"from cambiosdevolucionesdetalle where numerodocumento = :numerodocumento and sucursal = :sucursal order by numerotransaccion",
				this.pscConnection);
			pdaDetalle.SelectCommand.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = psNumeroDocumento;
			pdaDetalle.SelectCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			this.dtDetalle.Clear();
			pdaDetalle.Fill(this.dtDetalle);
		}

		public DataTable GetTable()
		{
			return this.dtDetalle;
		}

		/// <summary>
		/// The lines returned (1) or taken in exchange (2).
		/// </summary>
		public DataTable GetTable(int piTipo)
		{
			DataView dvDetalle = new DataView(this.dtDetalle);
			dvDetalle.RowFilter = piTipo == 1 ? "tipotransaccion = 'D'" : "tipotransaccion = 'S'";
			return dvDetalle.ToTable();
		}

		public CambioDevolucionDetalle NewDetalle()
		{
			return new CambioDevolucionDetalle(this.pscConnection);
		}
	}
}
