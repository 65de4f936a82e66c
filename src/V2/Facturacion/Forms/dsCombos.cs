/*
 * Builds an untyped DataSet of seven tables. Each table's columns are described by short name:type
 * strings, and each table is exposed through a property of the same name. No data is loaded here;
 * callers fill the tables.
 */
using System;
using System.Data;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// The combos and special offers of a branch, their products, and the products chosen from the offers' lists.
	/// </summary>
	public class dsCombos : DataSet
	{
		public dsCombos()
		{
			// Columns without a type suffix, such as combo_nombre and precioventa here, are text.
			this.Tabla("combos", "combo_id:int", "combo_nombre", "total_items:int", "precio_combo:decimal", "impuesto:decimal", "activo:bool",
				"fecha_inicio:date", "fecha_fin:date", "aplica_experto:bool", "aplica_exclusivo:bool", "query_cliente_aplica_combo",
				"imagen:bytes", "es_excluyente:bool", "precioventa");
			this.Tabla("detalle_productos", "item_id:int", "combo_id:int", "codigo_producto", "descripcion", "query_productos_intercambiables",
				"cantidad_producto:int", "precio:decimal", "intercambiable:bool", "activo:bool", "cantidad_minima_item:int");
			this.Tabla("promociones_especiales", "promocion_id:int", "descripcion");
			this.Tabla("lista_de_productoA", "codigoproducto", "descripcion", "precio:decimal", "seleccionar:bool", "cantidad:int");
			this.Tabla("lista_de_productoB", "codigoproducto", "descripcion", "precio:decimal", "seleccionar:bool", "cantidad:int");
			this.Tabla("lista_a_facturar", "codigoproducto", "descripcion", "precio:decimal", "seleccionar:bool", "cantidad:int",
				"descuento:decimal", "spromoid", "lista");
			this.Tabla("lista_de_producto", "codigoproducto", "descripcion", "precio:decimal", "seleccionar:bool", "cantidad:int", "eliminar:bool");
		}

		/// <summary>
		/// Adds a table of the columns given as name or name:type (int, decimal, bool, date, bytes; text by default).
		/// </summary>
		private void Tabla(string psNombre, params string[] asColumnas)
		{
			DataTable dtTabla = this.Tables.Add(psNombre);
			foreach (string sColumna in asColumnas)
			{
				// The part before the first colon is the column name and the part after it is the
				// type: "precio:decimal" gives a decimal column named precio.
				string[] asPartes = sColumna.Split(':');
				Type tTipo = typeof(string);
				// An unknown or misspelled type leaves the column as string and raises no error:
				// "cantidad:integer" would be text.
				switch (asPartes.Length > 1 ? asPartes[1] : "")
				{
					case "int": tTipo = typeof(int); break;
					case "decimal": tTipo = typeof(decimal); break;
					case "bool": tTipo = typeof(bool); break;
					case "date": tTipo = typeof(DateTime); break;
					case "bytes": tTipo = typeof(byte[]); break;
				}
				dtTabla.Columns.Add(asPartes[0], tTipo);
			}
		}

		/// <summary>
		/// The properties look tables up by name, so renaming a table in the constructor makes its
		/// property return null.
		/// </summary>
		public DataTable combos { get { return this.Tables["combos"]; } }
		public DataTable detalle_productos { get { return this.Tables["detalle_productos"]; } }
		public DataTable promociones_especiales { get { return this.Tables["promociones_especiales"]; } }
		public DataTable lista_de_productoA { get { return this.Tables["lista_de_productoA"]; } }
		public DataTable lista_de_productoB { get { return this.Tables["lista_de_productoB"]; } }
		public DataTable lista_a_facturar { get { return this.Tables["lista_a_facturar"]; } }
		public DataTable lista_de_producto { get { return this.Tables["lista_de_producto"]; } }
	}
}
