/*
 * Builds an untyped DataSet with two fixed tables, cotizaciones and producto, whose columns are
 * created in the constructor. Callers fill and bind the tables through the two properties, which
 * look them up by name. No DataRelation links the tables, so producto rows are not tied to a quote
 * row by the set itself.
 */
using System.Data;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// A customer's recent call-center quotes and the products of the one chosen.
	/// </summary>
	public class dsCotizacionesRecientes : DataSet
	{
		public dsCotizacionesRecientes()
		{
			DataTable dtCotizaciones = this.Tables.Add("cotizaciones");
			dtCotizaciones.Columns.Add("numero", typeof(string));
			dtCotizaciones.Columns.Add("fecha", typeof(System.DateTime));
			dtCotizaciones.Columns.Add("vendedor", typeof(string));
			dtCotizaciones.Columns.Add("sucursal", typeof(string));
			dtCotizaciones.Columns.Add("subtotal", typeof(decimal));
			dtCotizaciones.Columns.Add("total", typeof(decimal));
			dtCotizaciones.Columns.Add("recuperar", typeof(string));
			DataTable dtProducto = this.Tables.Add("producto");
			dtProducto.Columns.Add("codigo", typeof(string));
			dtProducto.Columns.Add("descripcion", typeof(string));
			dtProducto.Columns.Add("cantidad", typeof(decimal));
		}

		/// <summary>
		/// The property looks the table up by its exact name. If the name given to Tables.Add
		/// changes and this string does not, the indexer finds no table and the property returns
		/// null.
		/// </summary>
		public DataTable cotizaciones
		{
			get { return this.Tables["cotizaciones"]; }
		}

		public DataTable producto
		{
			get { return this.Tables["producto"]; }
		}
	}
}
