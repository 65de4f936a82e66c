using System;
using System.Data;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The lines of an exchange/return: tipotransaccion 'D' for a line returned, 'S' for one taken in exchange.
	/// </summary>
	public class CambioDevolucionDetalleCollection : AbstractCollection
	{
		public PgSqlConnection pscConnection;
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
			PgSqlDataAdapter pdaDetalle = new PgSqlDataAdapter("select d.numerotransaccion, d.numerodocumento, d.sucursal, d.codigoproducto, " +
				"d.descripcion, d.cantidad, d.precioventa, d.descuento, round(d.cantidad * d.precioventa - d.descuento, 2) as total, d.tipotransaccion, " +
				"coalesce(p.unidadventa, 1) as unidad_venta, d.costo_producto_especial, false as promo_liquidacion " +
				"from cambiosdevolucionesdetalle d left join productos p on p.codigoproducto = d.codigoproducto " +
				"where d.numerodocumento = :numerodocumento and d.sucursal = :sucursal order by d.numerotransaccion",
				this.pscConnection);
			pdaDetalle.SelectCommand.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = psNumeroDocumento;
			pdaDetalle.SelectCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			this.dtDetalle.Clear();
			pdaDetalle.Fill(this.dtDetalle);
			this.alElementos.Clear();
			foreach (DataRow drFila in this.dtDetalle.Rows)
			{
				CambioDevolucionDetalle cddDetalle = this.NewDetalle();
				cddDetalle.RecuperarRegistro(Convert.ToInt32(drFila["numerotransaccion"]), psNumeroDocumento, psSucursal);
			}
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

		/// <summary>
		/// A new line, added at the end of the collection.
		/// </summary>
		public CambioDevolucionDetalle NewDetalle()
		{
			CambioDevolucionDetalle cddDetalle = new CambioDevolucionDetalle(this.pscConnection);
			this.alElementos.Add(cddDetalle);
			return cddDetalle;
		}

		public new CambioDevolucionDetalle this[int piIndice]
		{
			get { return (CambioDevolucionDetalle)this.alElementos[piIndice]; }
		}

		public void Add(CambioDevolucionDetalle pDetalle)
		{
			this.alElementos.Add(pDetalle);
		}

		public void RemoveDetalle(int piIndice)
		{
			if (piIndice >= 0 && piIndice < this.alElementos.Count)
			{
				this.alElementos.RemoveAt(piIndice);
			}
		}

		/// <summary>
		/// The line of the transaction number, or null.
		/// </summary>
		public CambioDevolucionDetalle BuscarDetalle(int piNumeroTransaccion)
		{
			foreach (CambioDevolucionDetalle cddDetalle in this.alElementos)
			{
				if (cddDetalle.NumeroTransaccion == piNumeroTransaccion)
				{
					return cddDetalle;
				}
			}
			return null;
		}

		/// <summary>
		/// Quantity by price over the lines.
		/// </summary>
		public decimal CalcularSubTotal()
		{
			decimal dSubTotal = 0;
			foreach (CambioDevolucionDetalle cddDetalle in this.alElementos)
			{
				dSubTotal += cddDetalle.Cantidad * cddDetalle.PrecioVenta;
			}
			return dSubTotal;
		}

		/// <summary>
		/// The lines' discounts.
		/// </summary>
		public decimal CalcularDescuento()
		{
			decimal dDescuento = 0;
			foreach (CambioDevolucionDetalle cddDetalle in this.alElementos)
			{
				dDescuento += cddDetalle.Descuento;
			}
			return dDescuento;
		}
	}
}
