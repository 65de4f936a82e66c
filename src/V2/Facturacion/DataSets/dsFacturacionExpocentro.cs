using System.Data;

namespace Galnelin.Bodega.V2.Facturacion.DataSets
{
	/// <summary>
	/// The lines of a quick sale, one unit each: base rows "B" and promotional second items "P".
	/// </summary>
	public class dsFacturacionExpocentro : DataSet
	{
		public dsFacturacionExpocentro()
		{
			DataTable dtProducto = this.Tables.Add("producto");
			dtProducto.Columns.Add("codigoproducto", typeof(string));
			dtProducto.Columns.Add("cantidad", typeof(int));
			dtProducto.Columns.Add("descripcion", typeof(string));
			dtProducto.Columns.Add("precio", typeof(decimal));
			dtProducto.Columns.Add("tipo", typeof(string));
			dtProducto.Columns.Add("descuento", typeof(decimal));
			dtProducto.Columns.Add("subtotal", typeof(decimal));
		}

		public DataTable producto
		{
			get { return this.Tables["producto"]; }
		}
	}
}
