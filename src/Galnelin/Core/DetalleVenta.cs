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
	}
}
