/*
 * Fills the inherited search form's table with a branch's employees, optionally limited to one
 * company, showing each as a code and a full name, and exposes the code the user picks.
 */
using System.Data;
using Devart.Data.PostgreSql;
using Galnelin.Reportes;

namespace Planillass.Clases
{
	/// <summary>
	/// Picks an employee of the branch, and of the company where one is given, by code or name.
	/// </summary>
	public class frmConsultaEmpleados : frmBusquedaCadena
	{
		/// <summary>
		/// Passing null as the company makes ":codigoempresa is null" true, so every company of the
		/// branch is listed.
		/// </summary>
		public frmConsultaEmpleados(PgSqlConnection pConnection, string psSucursal) : this(pConnection, psSucursal, null)
		{
		}

		public frmConsultaEmpleados(PgSqlConnection pConnection, string psSucursal, string psCodigoEmpresa)
		{
			this.Text = "Consulta de Empleados";
			// The aliases give the grid the titles Código and Nombre, and Nombre is the first name
			// and surname joined by a space.
			PgSqlCommand pscCommand = new PgSqlCommand("select codigoempleado as \"Código\", primernombre || ' ' || primerapellido as \"Nombre\" " +
				"from planilla.empleados where sucursal = :sucursal and (:codigoempresa is null or codigoempresa = :codigoempresa) " +
				"order by codigoempleado", pConnection);
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			pscCommand.Parameters.Add("codigoempresa", PgSqlType.VarChar).Value = psCodigoEmpresa;
			DataTable dtEmpleados = new DataTable("Empleados");
			new PgSqlDataAdapter(pscCommand).Fill(dtEmpleados);
			this.Tabla = dtEmpleados;
		}

		/// <summary>
		/// Passes through the base form's CodigoSeleccionado.
		/// </summary>
		public string sCodigoEmpleado
		{
			get { return this.CodigoSeleccionado; }
		}
	}
}
