/*
 * A DataSet built by hand with two tables. The original lines are filled by the caller through
 * AddcotizacionoriginalRow, and the quoter form writes the changed lines into the modification
 * table, where id ties each one back to its original line. Only the modification table has its own
 * row class, so its rows can be read through typed properties, while original rows are read by
 * column name.
 */
using System;
using System.Data;

namespace Galnelin.Bodega.V2.Busqueda.CotizadorRapido
{
	/// <summary>
	/// The lines of a quote handed to the quick quoter (cotizacionoriginal) and those it changed (cotizacionmodificacion),
	/// each numbered by its position in the quote.
	/// </summary>
	public class dsCotizadorRapido : DataSet
	{
		public dsCotizadorRapido()
		{
			// These table names must match the strings the two properties look up, and the
			// properties cast what they find.
			this.Tables.Add(new cotizacionoriginalDataTable());
			this.Tables.Add(new cotizacionmodificacionDataTable());
		}

		/// <summary>
		/// Looks the table up by name on each call and returns the instance added in the
		/// constructor.
		/// </summary>
		public cotizacionoriginalDataTable cotizacionoriginal
		{
			get { return (cotizacionoriginalDataTable)this.Tables["cotizacionoriginal"]; }
		}

		public cotizacionmodificacionDataTable cotizacionmodificacion
		{
			get { return (cotizacionmodificacionDataTable)this.Tables["cotizacionmodificacion"]; }
		}

		public class cotizacionoriginalDataTable : DataTable
		{
			public cotizacionoriginalDataTable() : base("cotizacionoriginal")
			{
				this.Columns.Add("id", typeof(int));
				this.Columns.Add("codigoproducto", typeof(string));
				this.Columns.Add("descripcion", typeof(string));
				this.Columns.Add("marca", typeof(string));
				this.Columns.Add("cantidad", typeof(int));
				this.Columns.Add("precio", typeof(decimal));
				this.Columns.Add("subtotal", typeof(decimal));
				this.Columns.Add("referencia", typeof(string));
				this.Columns.Add("observacion", typeof(string));
			}

			/// <summary>
			/// Values are matched to columns by position, in the order the constructor added them,
			/// so a column inserted in between would shift every later value.
			/// </summary>
			public void AddcotizacionoriginalRow(int piId, string psCodigo, string psDescripcion, string psMarca, int piCantidad, decimal pdPrecio,
				decimal pdSubtotal, string psReferencia, string psObservacion)
			{
				this.Rows.Add(piId, psCodigo, psDescripcion, psMarca, piCantidad, pdPrecio, pdSubtotal, psReferencia, psObservacion);
			}
		}

		public class cotizacionmodificacionDataTable : DataTable
		{
			public cotizacionmodificacionDataTable() : base("cotizacionmodificacion")
			{
				this.Columns.Add("id", typeof(int));
				this.Columns.Add("codigoproducto", typeof(string));
				this.Columns.Add("descripcion", typeof(string));
				this.Columns.Add("cantidad", typeof(int));
				this.Columns.Add("precio", typeof(decimal));
				this.Columns.Add("subtotal", typeof(decimal));
			}

			/// <summary>
			/// Overriding both GetRowType and NewRowFromBuilder makes the table's new rows
			/// cotizacionmodificacionRow instances, so they can be cast to that type.
			/// </summary>
			protected override Type GetRowType()
			{
				return typeof(cotizacionmodificacionRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
			{
				return new cotizacionmodificacionRow(pBuilder);
			}
		}

		public class cotizacionmodificacionRow : DataRow
		{
			internal cotizacionmodificacionRow(DataRowBuilder pBuilder) : base(pBuilder)
			{
			}

			/// <summary>
			/// Each getter casts the stored object, so a DBNull cell throws InvalidCastException.
			/// </summary>
			public int id { get { return (int)this["id"]; } }
			public string codigoproducto { get { return (string)this["codigoproducto"]; } }
			public string descripcion { get { return (string)this["descripcion"]; } }
			public int cantidad { get { return (int)this["cantidad"]; } }
			public decimal precio { get { return (decimal)this["precio"]; } }
			public decimal subtotal { get { return (decimal)this["subtotal"]; } }
		}
	}
}
