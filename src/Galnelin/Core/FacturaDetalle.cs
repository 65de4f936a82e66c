using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A line of an invoice, table <c>facturasdetalle</c>, and how much of it is still to be returned.
	/// </summary>
	public class FacturaDetalle
	{
		private readonly PgSqlConnection pscConnection;

		public FacturaDetalle(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public FacturaDetalle(ref PgSqlConnection pConnection) : this(pConnection)
		{
		}

		public int NumeroTransaccion { get; private set; }
		public Producto Producto { get; private set; }
		public int Cantidad { get; private set; }
		public decimal PrecioVenta { get; private set; }

		/// <summary>
		/// The discount on the whole line.
		/// </summary>
		public decimal Descuento { get; private set; }

		public bool RecuperarRegistro(int piNumeroTransaccion, string psNumeroFactura, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select codigoproducto, cantidad, precioventa, descuento from facturasdetalle " +
				"where numerotransaccion = :numerotransaccion and numerofactura = :numerofactura and sucursal = :sucursal", this.pscConnection);
			pscCommand.Parameters.Add("numerotransaccion", PgSqlType.Int).Value = piNumeroTransaccion;
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = psNumeroFactura.Trim();
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			string sCodigoProducto;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				if (!pdrReader.Read())
				{
					return false;
				}
				sCodigoProducto = pdrReader.GetString(0);
				this.Cantidad = Convert.ToInt32(pdrReader.GetDecimal(1));
				this.PrecioVenta = pdrReader.GetDecimal(2);
				this.Descuento = pdrReader.GetDecimal(3);
			}
			finally
			{
				pdrReader.Close();
			}
			this.NumeroTransaccion = piNumeroTransaccion;
			this.Producto = new Producto(this.pscConnection);
			this.Producto.RecuperarRegistro(sCodigoProducto);
			return true;
		}

		/// <summary>
		/// Whether the quantity can still be returned from the line.
		/// </summary>
		public bool VerificarCantidades(int piNumeroTransaccion, int piCantidad, ref PgSqlConnection pConnection, string psSucursal)
		{
			return CantidadesDevueltas.Verificar("facturasdetalle", piNumeroTransaccion, piCantidad, pConnection, psSucursal);
		}

		/// <summary>
		/// Adds the quantity returned to what was returned of the line.
		/// </summary>
		public void ActualizarCantidades(int piNumeroTransaccion, int piCantidad, PgSqlConnection pConnection, string psSucursal)
		{
			CantidadesDevueltas.Actualizar("facturasdetalle", piNumeroTransaccion, piCantidad, pConnection, psSucursal);
		}
	}
}
