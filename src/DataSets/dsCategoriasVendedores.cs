/*
 * Builds in its constructor the one table of salesperson categories, a description and an integer
 * id, which the property returns by name.
 */
using System.Data;

namespace Galnelin.Bodega.DataSets
{
	/// <summary>
	/// The salesperson categories.
	/// </summary>
	public class dsCategoriasVendedores : DataSet
	{
		public dsCategoriasVendedores()
		{
			DataTable dtCategorias = this.Tables.Add("dtCategoriaVendedores");
			dtCategorias.Columns.Add("descripcion", typeof(string));
			dtCategorias.Columns.Add("id_categoria", typeof(int));
		}

		public DataTable dtCategoriaVendedores
		{
			get { return this.Tables["dtCategoriaVendedores"]; }
		}
	}
}
