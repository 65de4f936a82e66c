/*
 * Holds a quotation header and its detail lines in two hand-written typed tables. Each table
 * overrides GetRowType and NewRowFromBuilder so every row it creates is of its own row class; this
 * is what lets the indexers cast rows safely. The row classes wrap columns in typed properties
 * that cast the stored value. A column left as DBNull throws on read unless it has a default or is
 * first checked with an Is...Null method. Line identity comes from two auto-increment columns.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// A quotation or invoice being entered: its header (cotizaciones) and the lines of the invoice-line grid
	/// (cotizacionesdetalle).
	/// </summary>
	public class dsCotizacion : DataSet
	{
		public dsCotizacion()
		{
			// Tables are added under their own names, which the two properties below look up and
			// cast.
			this.Tables.Add(new cotizacionesDataTable());
			this.Tables.Add(new cotizacionesdetalleDataTable());
		}

		public cotizacionesDataTable cotizaciones
		{
			get { return (cotizacionesDataTable)this.Tables["cotizaciones"]; }
		}

		public cotizacionesdetalleDataTable cotizacionesdetalle
		{
			get { return (cotizacionesdetalleDataTable)this.Tables["cotizacionesdetalle"]; }
		}

		public class cotizacionesDataTable : DataTable
		{
			public cotizacionesDataTable() : base("cotizaciones")
			{
				this.Columns.Add("numerocotizacion", typeof(string));
				this.Columns.Add("sucursal", typeof(string));
				this.Columns.Add("nombrecliente", typeof(string));
				this.Columns.Add("observaciones", typeof(string));
				// Amounts start at 0, and tipocotizacion and formapago start at 1, so a new row
				// can be read through those typed properties without a null check. The string
				// columns have no default.
				this.Columns.Add("subtotal", typeof(decimal)).DefaultValue = 0M;
				this.Columns.Add("descuento", typeof(decimal)).DefaultValue = 0M;
				this.Columns.Add("impuesto", typeof(decimal)).DefaultValue = 0M;
				this.Columns.Add("total", typeof(decimal)).DefaultValue = 0M;
				this.Columns.Add("tipocotizacion", typeof(int)).DefaultValue = 1;
				this.Columns.Add("formapago", typeof(int)).DefaultValue = 1;
				this.Columns.Add("cuentacredito", typeof(string));
				this.Columns.Add("codigocliente", typeof(string));
				this.Columns.Add("telefono1", typeof(string));
				this.Columns.Add("telefono2", typeof(string));
				this.Columns.Add("fax", typeof(string));
				this.Columns.Add("celular", typeof(string));
				this.Columns.Add("correoelectronico", typeof(string));
				this.Columns.Add("carnetexoneracion", typeof(string));
				this.Columns.Add("codigovendedor", typeof(string));
				// The two customer ids have no default, so their int properties throw on a row
				// where they were never set.
				this.Columns.Add("cliente_exclusivo_id", typeof(int));
				this.Columns.Add("cliente_experto_id", typeof(int));
			}

			/// <summary>
			/// The cast holds because NewRowFromBuilder makes every row a cotizacionesRow.
			/// </summary>
			public cotizacionesRow this[int index]
			{
				get { return (cotizacionesRow)this.Rows[index]; }
			}

			/// <summary>
			/// The row must have been made by this table's NewRow; DataTable rejects a row that
			/// belongs to another table.
			/// </summary>
			public void AddcotizacionesRow(cotizacionesRow row)
			{
				this.Rows.Add(row);
			}

			protected override Type GetRowType()
			{
				return typeof(cotizacionesRow);
			}

			/// <summary>
			/// NewRow calls this method, so every new row gets the typed class.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new cotizacionesRow(builder);
			}
		}

		public class cotizacionesRow : DataRow
		{
			internal cotizacionesRow(DataRowBuilder builder) : base(builder)
			{
			}

			/// <summary>
			/// Each getter casts the stored value. A DBNull value cast to string throws
			/// InvalidCastException, so read columns that have no default only after they are set
			/// or checked.
			/// </summary>
			public string numerocotizacion { get { return (string)this["numerocotizacion"]; } set { this["numerocotizacion"] = value; } }
			public string sucursal { get { return (string)this["sucursal"]; } set { this["sucursal"] = value; } }
			public string nombrecliente { get { return (string)this["nombrecliente"]; } set { this["nombrecliente"] = value; } }
			public string observaciones { get { return (string)this["observaciones"]; } set { this["observaciones"] = value; } }
			public decimal subtotal { get { return (decimal)this["subtotal"]; } set { this["subtotal"] = value; } }
			public decimal descuento { get { return (decimal)this["descuento"]; } set { this["descuento"] = value; } }
			public decimal impuesto { get { return (decimal)this["impuesto"]; } set { this["impuesto"] = value; } }
			public decimal total { get { return (decimal)this["total"]; } set { this["total"] = value; } }
			public int tipocotizacion { get { return (int)this["tipocotizacion"]; } set { this["tipocotizacion"] = value; } }
			public int formapago { get { return (int)this["formapago"]; } set { this["formapago"] = value; } }
			/// <summary>
			/// From here on the properties are read-only; these columns are written through the row
			/// indexer by column name.
			/// </summary>
			public string cuentacredito { get { return (string)this["cuentacredito"]; } }
			public string codigocliente { get { return (string)this["codigocliente"]; } }
			public string telefono1 { get { return (string)this["telefono1"]; } }
			public string telefono2 { get { return (string)this["telefono2"]; } }
			public string fax { get { return (string)this["fax"]; } }
			public string celular { get { return (string)this["celular"]; } }
			public string correoelectronico { get { return (string)this["correoelectronico"]; } }
			/// <summary>
			/// This property reads the carnetexoneracion column under a different name.
			/// </summary>
			public string carnetexoneracoinimpuesto { get { return (string)this["carnetexoneracion"]; } }
			public string codigovendedor { get { return (string)this["codigovendedor"]; } }
			public int cliente_exclusivo_id { get { return (int)this["cliente_exclusivo_id"]; } }
			public int cliente_experto_id { get { return (int)this["cliente_experto_id"]; } }

			/// <summary>
			/// Checks the same column the property above reads. Call it first, because the property
			/// throws on null.
			/// </summary>
			public bool IscarnetexoneracoinimpuestoNull()
			{
				return this.IsNull("carnetexoneracion");
			}

			public bool IscuentacreditoNull()
			{
				return this.IsNull("cuentacredito");
			}
		}

		public class cotizacionesdetalleDataTable : DataTable
		{
			public cotizacionesdetalleDataTable() : base("cotizacionesdetalle")
			{
				// Auto-increments from the default seed 0 by 1, so the first line gets 0 and the
				// second gets 1. The counter keeps going after rows are removed.
				this.Columns.Add("numerotransaccion", typeof(int)).AutoIncrement = true;
				this.Columns.Add("numerocotizacion", typeof(string));
				this.Columns.Add("sucursal", typeof(string));
				this.Columns.Add("codigoproducto", typeof(string));
				this.Columns.Add("cantidad", typeof(int)).DefaultValue = 0;
				this.Columns.Add("descuento", typeof(decimal)).DefaultValue = 0M;
				this.Columns.Add("precioventa", typeof(decimal)).DefaultValue = 0M;
				this.Columns.Add("subtotal", typeof(decimal)).DefaultValue = 0M;
				this.Columns.Add("descripcion", typeof(string));
				this.Columns.Add("inventario", typeof(decimal)).DefaultValue = 0M;
				// By default a line has type N, a sale unit of 1, agreed price type 0 and no
				// forced discount, and both price and discount may be changed.
				this.Columns.Add("tipo", typeof(string)).DefaultValue = "N";
				this.Columns.Add("tipoprecioacordado", typeof(int)).DefaultValue = 0;
				this.Columns.Add("permitir_cambio_precio", typeof(bool)).DefaultValue = true;
				this.Columns.Add("permitir_cambio_descuento", typeof(bool)).DefaultValue = true;
				this.Columns.Add("unidadventa", typeof(int)).DefaultValue = 1;
				this.Columns.Add("porcentaje_descuento_obligatorio", typeof(decimal)).DefaultValue = 0M;
				// These object columns hold references to in-memory objects. Only
				// objeto_detalle_promo has a property in the row class below.
				this.Columns.Add("objeto_promocion", typeof(object));
				this.Columns.Add("celda_padre", typeof(object));
				this.Columns.Add("fila_padre_detalle", typeof(object));
				this.Columns.Add("es_producto_promocional", typeof(bool)).DefaultValue = false;
				this.Columns.Add("objeto_detalle_promo", typeof(object));
				this.Columns.Add("costo_producto_especial", typeof(decimal)).DefaultValue = 0M;
				// A second counter, seeded at 1, so the first line has filaid 1 while its
				// numerotransaccion is 0.
				DataColumn dcFila = this.Columns.Add("filaid", typeof(int));
				dcFila.AutoIncrement = true;
				dcFila.AutoIncrementSeed = 1;
			}

			/// <summary>
			/// The same cast rule as the header table's indexer applies here.
			/// </summary>
			public cotizacionesdetalleRow this[int index]
			{
				get { return (cotizacionesdetalleRow)this.Rows[index]; }
			}

			protected override Type GetRowType()
			{
				return typeof(cotizacionesdetalleRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new cotizacionesdetalleRow(builder);
			}
		}

		public class cotizacionesdetalleRow : DataRow
		{
			internal cotizacionesdetalleRow(DataRowBuilder builder) : base(builder)
			{
			}

			/// <summary>
			/// Every column with a property here has a default or an auto-increment, except
			/// numerocotizacion, sucursal, codigoproducto, descripcion and objeto_detalle_promo.
			/// Those casts therefore succeed on a fresh row for all other columns.
			/// </summary>
			public int numerotransaccion { get { return (int)this["numerotransaccion"]; } set { this["numerotransaccion"] = value; } }
			public string numerocotizacion { get { return (string)this["numerocotizacion"]; } set { this["numerocotizacion"] = value; } }
			public string sucursal { get { return (string)this["sucursal"]; } set { this["sucursal"] = value; } }
			public string codigoproducto { get { return (string)this["codigoproducto"]; } set { this["codigoproducto"] = value; } }
			public int cantidad { get { return (int)this["cantidad"]; } set { this["cantidad"] = value; } }
			public decimal descuento { get { return (decimal)this["descuento"]; } set { this["descuento"] = value; } }
			public decimal precioventa { get { return (decimal)this["precioventa"]; } set { this["precioventa"] = value; } }
			public decimal subtotal { get { return (decimal)this["subtotal"]; } set { this["subtotal"] = value; } }
			public string descripcion { get { return (string)this["descripcion"]; } set { this["descripcion"] = value; } }
			public string tipo { get { return (string)this["tipo"]; } set { this["tipo"] = value; } }
			public int tipoprecioacordado { get { return (int)this["tipoprecioacordado"]; } set { this["tipoprecioacordado"] = value; } }
			/// <summary>
			/// Returned uncast, so the value can be DBNull rather than null when unset.
			/// </summary>
			public object objeto_detalle_promo { get { return this["objeto_detalle_promo"]; } set { this["objeto_detalle_promo"] = value; } }
			public decimal costo_producto_especial { get { return (decimal)this["costo_producto_especial"]; } set { this["costo_producto_especial"] = value; } }
			public bool es_producto_promocional { get { return (bool)this["es_producto_promocional"]; } set { this["es_producto_promocional"] = value; } }
			public decimal inventario { get { return (decimal)this["inventario"]; } set { this["inventario"] = value; } }
			public bool permitir_cambio_precio { get { return (bool)this["permitir_cambio_precio"]; } set { this["permitir_cambio_precio"] = value; } }
			public bool permitir_cambio_descuento { get { return (bool)this["permitir_cambio_descuento"]; } set { this["permitir_cambio_descuento"] = value; } }
			public int unidadventa { get { return (int)this["unidadventa"]; } set { this["unidadventa"] = value; } }
			public decimal porcentaje_descuento_obligatorio { get { return (decimal)this["porcentaje_descuento_obligatorio"]; } set { this["porcentaje_descuento_obligatorio"] = value; } }
			public int filaid { get { return (int)this["filaid"]; } set { this["filaid"] = value; } }
		}
	}
}
