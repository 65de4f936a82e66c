using System.Data;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The lines of an invoice, table <c>facturasdetalle</c>.
	/// </summary>
	public class FacturaDetalleCollection
	{
		private readonly PgSqlConnection pscConnection;
		private readonly DataTable dtDetalle = new DataTable("facturasdetalle");

		public FacturaDetalleCollection(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
			this.RecuperarDetalle(null, null);
		}

		public FacturaDetalleCollection(ref PgSqlConnection pConnection) : this(pConnection)
		{
		}

		/// <summary>
		/// Loads the lines of the invoice.
		/// </summary>
		public void RecuperarDetalle(string psNumeroFactura, string psSucursal)
		{
			PgSqlDataAdapter pdaDetalle = new PgSqlDataAdapter("select numerotransaccion, numerofactura, sucursal, codigoproducto, descripcion, " +
				"cantidad, precioventa, descuento, round(cantidad * precioventa - descuento, 2) as total, comisionvendedor, comisionmecanico " +
				"from facturasdetalle where numerofactura = :numerofactura and sucursal = :sucursal order by numerotransaccion", this.pscConnection);
			pdaDetalle.SelectCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = psNumeroFactura;
			pdaDetalle.SelectCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			this.dtDetalle.Clear();
			pdaDetalle.Fill(this.dtDetalle);
		}

		public DataTable GetTable()
		{
			return this.dtDetalle;
		}

		public void Commit()
		{
			this.dtDetalle.AcceptChanges();
		}

		public void Rollback()
		{
			this.dtDetalle.RejectChanges();
		}
	}
}
