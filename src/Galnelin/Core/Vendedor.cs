/*
 * Loads and saves one salesperson row of vendedores through the connection passed to Base, and
 * answers whether a code may bill at a branch. AgregarRegistro fills the properties and marks the
 * object for insertion, RecuperarRegistro fills them from the database with the category joined
 * from vendedoresmecanicos, and Insertar and Actualizar write them back through the shared
 * Parametros. IdCategoria is only read, never written, so saving leaves vendedoresmecanicos as it
 * was.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A salesperson of a branch, table <c>vendedores</c>, with the category kept in <c>vendedoresmecanicos</c>.
	/// </summary>
	public class Vendedor : Base
	{
		public Vendedor(ref PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string CodigoVendedor { get; set; }
		public string Nombre { get; set; }
		public string Sucursal { get; set; }
		public DateTime FechaIngreso { get; set; }
		public string Identidad { get; set; }
		public decimal SueldoBase { get; set; }
		public string CodigoEmpleado { get; set; }
		public bool Es_Vendedor_virtual { get; set; }
		public bool Activo { get; set; }
		/// <summary>
		/// Null when the salesperson has no row in vendedoresmecanicos; set only by
		/// RecuperarRegistro and not part of Parametros.
		/// </summary>
		public int? IdCategoria { get; private set; }

		public void AgregarRegistro(string psCodigoVendedor, string psNombre, string psSucursal, DateTime pdFechaIngreso, string psIdentidad,
			decimal pdSueldoBase, string psCodigoEmpleado, bool pbEsVendedorVirtual)
		{
			// The code is trimmed here, on reading and in Parametros, so a new record's key
			// matches the trimmed codes RecuperarRegistro loads.
			this.CodigoVendedor = psCodigoVendedor.Trim();
			this.Nombre = psNombre;
			this.Sucursal = psSucursal;
			this.FechaIngreso = pdFechaIngreso;
			this.Identidad = psIdentidad;
			this.SueldoBase = pdSueldoBase;
			this.CodigoEmpleado = psCodigoEmpleado;
			this.Es_Vendedor_virtual = pbEsVendedorVirtual;
			// A new salesperson starts active, and OperacionSql is set to Insert so the record is
			// marked as new rather than changed.
			this.Activo = true;
			this.OperacionSql = Tools.OperacionSql.Insert;
		}

		public void InhabilitarRegistro()
		{
			// Activo must already be false when ModificarRegistro is called; this method removes
			// nothing itself, it only flips the flag that Parametros sends as activo.
			this.Activo = false;
			this.ModificarRegistro();
		}

		public bool RecuperarRegistro(string psCodigoVendedor)
		{
			// The left join keeps salespeople without a category, who come back with a null
			// id_categoria; if the join yields several rows, only the first is read.
			PgSqlCommand pscCommand = new PgSqlCommand("select v.codigovendedor, v.nombre, v.sucursal, v.fechaingreso, v.identidad, v.sueldobase, " +
				"v.codigoempleado, v.es_vendedor_virtual, v.activo, vm.id_categoria from vendedores v " +
				"left join vendedoresmecanicos vm on vm.codigovendedor = v.codigovendedor where v.codigovendedor = :codigovendedor", this.pscConnection);
			pscCommand.Parameters.Add("codigovendedor", PgSqlType.VarChar).Value = psCodigoVendedor.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				// Recuperado is the result of the single Read; when no row matches it is false and
				// the properties keep whatever values they held before.
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.CodigoVendedor = pdrReader.GetString(0).Trim();
					this.Nombre = pdrReader.GetString(1);
					// Branch, code and employee code are trimmed on reading, while the name and
					// identity are kept as stored.
					this.Sucursal = pdrReader.GetString(2).Trim();
					this.FechaIngreso = pdrReader.GetDateTime(3);
					this.Identidad = pdrReader.GetString(4);
					this.SueldoBase = pdrReader.GetDecimal(5);
					this.CodigoEmpleado = pdrReader.GetString(6).Trim();
					this.Es_Vendedor_virtual = pdrReader.GetBoolean(7);
					this.Activo = pdrReader.GetBoolean(8);
					// Column 9 is the only one tested for DBNull, so a null in any other column
					// makes its Get call throw; the finally still closes the reader.
					this.IdCategoria = pdrReader.IsDBNull(9) ? (int?)null : pdrReader.GetInt32(9);
				}
				return this.Recuperado;
			}
			finally
			{
				pdrReader.Close();
			}
		}

		private void Parametros(PgSqlCommand pscCommand)
		{
			// Shared by Insertar and Actualizar, which both use all nine names; in the update,
			// codigovendedor only selects the row, so saving can't change the code itself.
			pscCommand.Parameters.Add("codigovendedor", PgSqlType.VarChar).Value = this.CodigoVendedor.Trim();
			pscCommand.Parameters.Add("nombre", PgSqlType.VarChar).Value = this.Nombre;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.Parameters.Add("fechaingreso", PgSqlType.TimeStamp).Value = this.FechaIngreso;
			pscCommand.Parameters.Add("identidad", PgSqlType.VarChar).Value = this.Identidad;
			pscCommand.Parameters.Add("sueldobase", PgSqlType.Numeric).Value = this.SueldoBase;
			pscCommand.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value = this.CodigoEmpleado;
			pscCommand.Parameters.Add("es_vendedor_virtual", PgSqlType.Boolean).Value = this.Es_Vendedor_virtual;
			pscCommand.Parameters.Add("activo", PgSqlType.Boolean).Value = this.Activo;
		}

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			PgSqlCommand pscCommand = this.Comando("insert into vendedores (codigovendedor, nombre, sucursal, fechaingreso, identidad, sueldobase, " +
				"codigoempleado, es_vendedor_virtual, activo) values (:codigovendedor, :nombre, :sucursal, :fechaingreso, :identidad, :sueldobase, " +
				":codigoempleado, :es_vendedor_virtual, :activo)", ptTransaccion);
			this.Parametros(pscCommand);
			pscCommand.ExecuteNonQuery();
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			// The where clause uses the code already held, so an update with a code that has no
			// row changes nothing and raises no error here.
			PgSqlCommand pscCommand = this.Comando("update vendedores set nombre = :nombre, sucursal = :sucursal, fechaingreso = :fechaingreso, " +
				"identidad = :identidad, sueldobase = :sueldobase, codigoempleado = :codigoempleado, es_vendedor_virtual = :es_vendedor_virtual, " +
				"activo = :activo where codigovendedor = :codigovendedor", ptTransaccion);
			this.Parametros(pscCommand);
			pscCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Whether the salesperson may bill at the branch: one of its own, or a telesales (virtual) salesperson.
		/// </summary>
		public bool PuedeFacturarEnSucursalMayoreo(string psCodigoVendedor, string psSucursal)
		{
			// Counts rows with this code that are at the branch or virtual. For example, a
			// salesperson of branch 02 asked about branch 05 gives 1 only when es_vendedor_virtual
			// is true, and an unknown code gives 0, hence false.
			PgSqlCommand pscCommand = new PgSqlCommand("select count(*) from vendedores where codigovendedor = :codigovendedor " +
				"and (sucursal = :sucursal or es_vendedor_virtual)", this.pscConnection);
			pscCommand.Parameters.Add("codigovendedor", PgSqlType.VarChar).Value = psCodigoVendedor;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			return Convert.ToInt32(pscCommand.ExecuteScalar()) > 0;
		}
	}
}
