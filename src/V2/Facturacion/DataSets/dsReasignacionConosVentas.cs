using System.Data;

namespace Galnelin.Bodega.V2.Facturacion.DataSets
{
	/// <summary>
	/// The workshop's open work orders ("conos") with their salesperson, and the salespeople to move them to.
	/// </summary>
	public class dsReasignacionConosVentas : DataSet
	{
		public dsReasignacionConosVentas()
		{
			DataTable dtConos = this.Tables.Add("conos");
			dtConos.Columns.Add("seleccionado", typeof(bool));
			dtConos.Columns.Add("cono", typeof(string));
			dtConos.Columns.Add("orden_trabajo_id", typeof(int));
			dtConos.Columns.Add("codigo_vendedor", typeof(string));
			dtConos.Columns.Add("nombre_vendedor", typeof(string));
			DataTable dtVendedores = this.Tables.Add("vendedores");
			dtVendedores.Columns.Add("codigo", typeof(string));
			dtVendedores.Columns.Add("nombre", typeof(string));
		}

		public DataTable conos
		{
			get { return this.Tables["conos"]; }
		}

		public DataTable vendedores
		{
			get { return this.Tables["vendedores"]; }
		}
	}
}
