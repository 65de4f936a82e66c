/*
 * Builds in its constructor the one table of pre-void reasons, an integer id and a description,
 * which the property returns by name.
 */
using System.Data;

namespace Galnelin.Bodega.DataSets
{
	/// <summary>
	/// The reasons to pre-void an invoice.
	/// </summary>
	public class dsMotivosPreAnulacionFacturas : DataSet
	{
		public dsMotivosPreAnulacionFacturas()
		{
			DataTable dtMotivos = this.Tables.Add("motivos_preanulacion");
			dtMotivos.Columns.Add("id", typeof(int));
			dtMotivos.Columns.Add("descripcion", typeof(string));
		}

		public DataTable motivos_preanulacion
		{
			get { return this.Tables["motivos_preanulacion"]; }
		}
	}
}
