/*
 * Builds in its constructor two tables, the branches by code and description and the salespeople
 * by code, name, branch code and active flag; each property returns its table by name.
 */
using System.Data;

namespace Galnelin.Bodega.DataSets
{
	/// <summary>
	/// The branches and salespeople the salesperson maintenance lists.
	/// </summary>
	public class dsMantenientoVendedoresMecanicos : DataSet
	{
		public dsMantenientoVendedoresMecanicos()
		{
			DataTable dtSucursal = this.Tables.Add("sucursal");
			dtSucursal.Columns.Add("codigo", typeof(string));
			dtSucursal.Columns.Add("descripcion", typeof(string));
			DataTable dtVendedores = this.Tables.Add("vendedores");
			dtVendedores.Columns.Add("codigo", typeof(string));
			dtVendedores.Columns.Add("nombre", typeof(string));
			dtVendedores.Columns.Add("sucursal", typeof(string));
			dtVendedores.Columns.Add("activo", typeof(bool));
		}

		public DataTable sucursal
		{
			get { return this.Tables["sucursal"]; }
		}

		public DataTable vendedores
		{
			get { return this.Tables["vendedores"]; }
		}
	}
}
