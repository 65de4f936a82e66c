using System.Data;

namespace Galnelin.Bodega.V2.Facturacion.DataSets
{
	/// <summary>
	/// The employees who may authorize an exchange/return in the branch, and the reasons to choose from.
	/// </summary>
	public class dsAutorizarCD : DataSet
	{
		public dsAutorizarCD()
		{
			DataTable dtEmpleados = this.Tables.Add("empleados");
			dtEmpleados.Columns.Add("codigoempleado", typeof(string));
			dtEmpleados.Columns.Add("nombre", typeof(string));
			DataTable dtMotivos = this.Tables.Add("motivos");
			dtMotivos.Columns.Add("id", typeof(int));
			dtMotivos.Columns.Add("descripcion", typeof(string));
		}

		public DataTable empleados
		{
			get { return this.Tables["empleados"]; }
		}

		public DataTable motivos
		{
			get { return this.Tables["motivos"]; }
		}
	}
}
