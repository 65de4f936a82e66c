using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A line of a sales document of a branch.
	/// </summary>
	public abstract class DetalleVenta : Base
	{
		protected DetalleVenta(PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string Sucursal { get; set; }

		public virtual decimal PrecioVenta { get; set; }

		/// <summary>
		/// The discount on each unit.
		/// </summary>
		public virtual decimal Descuento { get; set; }

		/// <summary>
		/// The product's normal price when the line was entered: the price checks compare against it.
		/// </summary>
		public decimal PrecioVentaOriginal { get; set; }
	}
}
