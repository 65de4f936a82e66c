using System;
using System.Data;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The lines of a quote: a table the screen's grid shows, and a CotizacionDetalle for each of its rows.
	/// </summary>
	public class CotizacionDetalleCollection : AbstractCollection
	{
		private readonly PgSqlConnection pscConnection;
		private readonly DataTable dtDetalle = new DataTable("cotizacionesdetalle");

		public CotizacionDetalleCollection(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
			this.dtDetalle.Columns.Add("numerotransaccion", typeof(int));
			this.dtDetalle.Columns.Add("numerocotizacion", typeof(string));
			this.dtDetalle.Columns.Add("sucursal", typeof(string));
			this.dtDetalle.Columns.Add("codigoproducto", typeof(string)).DefaultValue = "";
			this.dtDetalle.Columns.Add("descripcion", typeof(string)).DefaultValue = "";
			this.dtDetalle.Columns.Add("cantidad", typeof(int)).DefaultValue = 0;
			this.dtDetalle.Columns.Add("precioventa", typeof(decimal)).DefaultValue = 0m;
			// Text, so that a percentage ("10%") can be typed; the screen turns it into an amount.
			this.dtDetalle.Columns.Add("descuento", typeof(string)).DefaultValue = "0";
			this.dtDetalle.Columns.Add("total", typeof(decimal)).DefaultValue = 0m;
		}

		public DataTable GetTable()
		{
			return this.dtDetalle;
		}

		/// <summary>
		/// A line for the first row of the table that has none (the row the grid has just added), or for a new row.
		/// </summary>
		public object NewDetalle()
		{
			DataRow drFila = null;
			foreach (DataRow drRow in this.dtDetalle.Rows)
			{
				if (drFila == null && drRow.RowState != DataRowState.Deleted && this.Buscar(drRow) == null)
				{
					drFila = drRow;
				}
			}
			if (drFila == null)
			{
				drFila = this.dtDetalle.NewRow();
				this.dtDetalle.Rows.Add(drFila);
			}
			CotizacionDetalle cdDetalle = new CotizacionDetalle(this.pscConnection, drFila);
			this.alElementos.Add(cdDetalle);
			return cdDetalle;
		}

		private CotizacionDetalle Buscar(DataRow pFila)
		{
			foreach (CotizacionDetalle cdDetalle in this.alElementos)
			{
				if (cdDetalle.Fila == pFila)
				{
					return cdDetalle;
				}
			}
			return null;
		}

		/// <summary>
		/// Drops the line; its row stays for the grid to remove.
		/// </summary>
		public void RemoveDetalle(int piIndice)
		{
			if (piIndice >= 0 && piIndice < this.alElementos.Count)
			{
				this.alElementos.RemoveAt(piIndice);
			}
		}

		public decimal CalcularSubTotal()
		{
			decimal dSubTotal = 0;
			foreach (CotizacionDetalle cdDetalle in this.alElementos)
			{
				dSubTotal += cdDetalle.CalcularTotal();
			}
			return dSubTotal;
		}

		public decimal CalcularDescuento()
		{
			decimal dDescuento = 0;
			foreach (CotizacionDetalle cdDetalle in this.alElementos)
			{
				dDescuento += cdDetalle.Descuento * cdDetalle.Cantidad;
			}
			return dDescuento;
		}

		public void EstablecerInsert()
		{
			foreach (CotizacionDetalle cdDetalle in this.alElementos)
			{
				cdDetalle.OperacionSql = Tools.OperacionSql.Insert;
			}
		}

		/// <summary>
		/// Writes the marked lines under the quote's number.
		/// </summary>
		public bool SalvarBaseDatos(string psNumeroCotizacion, PgSqlTransaction ptTransaccion)
		{
			foreach (CotizacionDetalle cdDetalle in this.alElementos)
			{
				cdDetalle.Fila["numerocotizacion"] = psNumeroCotizacion;
				if (!cdDetalle.SalvarBaseDatos(ptTransaccion))
				{
					return false;
				}
			}
			return true;
		}

		public void Commit()
		{
			foreach (CotizacionDetalle cdDetalle in this.alElementos)
			{
				cdDetalle.Commit();
			}
		}

		public void Rollback()
		{
			foreach (CotizacionDetalle cdDetalle in this.alElementos)
			{
				cdDetalle.Rollback();
			}
		}

		/// <summary>
		/// Loads the lines of the quote; the price quoted is each line's original price.
		/// </summary>
		public void RecuperarDetalle(string psNumeroCotizacion, string psSucursal)
		{
			PgSqlDataAdapter pdaDetalle = new PgSqlDataAdapter("select numerotransaccion, codigoproducto, descripcion, cantidad, precioventa, descuento " +
				"from cotizacionesdetalle where numerocotizacion = :numerocotizacion and sucursal = :sucursal order by numerotransaccion", this.pscConnection);
			pdaDetalle.SelectCommand.Parameters.Add("numerocotizacion", PgSqlType.VarChar).Value = psNumeroCotizacion;
			pdaDetalle.SelectCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			DataTable dtLineas = new DataTable();
			pdaDetalle.Fill(dtLineas);
			foreach (DataRow drLinea in dtLineas.Rows)
			{
				CotizacionDetalle cdDetalle = (CotizacionDetalle)this.NewDetalle();
				cdDetalle.Fila["numerotransaccion"] = drLinea["numerotransaccion"];
				cdDetalle.Fila["numerocotizacion"] = psNumeroCotizacion;
				cdDetalle.Fila["sucursal"] = psSucursal;
				cdDetalle.Fila["codigoproducto"] = Convert.ToString(drLinea["codigoproducto"]).Trim();
				cdDetalle.Fila["descripcion"] = drLinea["descripcion"];
				cdDetalle.Producto.RecuperarRegistro(Convert.ToString(drLinea["codigoproducto"]));
				cdDetalle.Sucursal = psSucursal;
				cdDetalle.Cantidad = Convert.ToInt32(drLinea["cantidad"]);
				cdDetalle.PrecioVenta = Convert.ToDecimal(drLinea["precioventa"]);
				cdDetalle.PrecioVentaOriginal = cdDetalle.PrecioVenta;
				cdDetalle.Descuento = Convert.ToDecimal(drLinea["descuento"]);
				cdDetalle.Fila["total"] = cdDetalle.CalcularTotal() - cdDetalle.Descuento * cdDetalle.Cantidad;
				cdDetalle.Commit();
			}
			this.dtDetalle.AcceptChanges();
		}

		/// <summary>
		/// The invoice lines for these lines, billed on the date given.
		/// </summary>
		public FacturaDetalleCollection CrearFacturaDetalleCollection(DateTime pdFecha, ref PgSqlConnection pConnection)
		{
			FacturaDetalleCollection fdcDetalle = new FacturaDetalleCollection(ref pConnection);
			fdcDetalle.Fecha = pdFecha;
			foreach (CotizacionDetalle cdDetalle in this.alElementos)
			{
				fdcDetalle.AgregarDetalle(Convert.ToString(cdDetalle.Fila["codigoproducto"]).Trim(), Convert.ToString(cdDetalle.Fila["descripcion"]),
					cdDetalle.Cantidad, cdDetalle.PrecioVenta, cdDetalle.Descuento * cdDetalle.Cantidad);
			}
			return fdcDetalle;
		}

		public CotizacionDetalleCollection(ref PgSqlConnection pConnection) : this(pConnection)
		{
		}

		/// <summary>
		/// Adds a line made outside the collection, with its row.
		/// </summary>
		public void Add(CotizacionDetalle pDetalle)
		{
			this.dtDetalle.Rows.Add(pDetalle.Fila.ItemArray);
			this.alElementos.Add(new CotizacionDetalle(this.pscConnection, this.dtDetalle.Rows[this.dtDetalle.Rows.Count - 1])
			{
				OperacionSql = pDetalle.OperacionSql,
				Sucursal = pDetalle.Sucursal,
				Producto = pDetalle.Producto
			});
		}
	}
}
