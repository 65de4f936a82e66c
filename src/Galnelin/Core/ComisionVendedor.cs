using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The commission of a seller on an invoice, table <c>comisionvendedores</c>, in the seller's branch.
	/// </summary>
	public class ComisionVendedor : Base
	{
		public ComisionVendedor(ref PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string NumeroFactura { get; set; }
		public string CodigoVendedor { get; private set; }
		public decimal Comision { get; set; }
		public DateTime FechaVencimiento { get; private set; }
		public bool Credito { get; private set; }

		/// <summary>
		/// Sets up the commission; NumeroFactura is set before SalvarBaseDatos writes it.
		/// </summary>
		public void AgregarRegistro(string psNumeroFactura, string psCodigoVendedor, decimal pdComision, DateTime pdFechaVencimiento, bool pbCredito)
		{
			this.NumeroFactura = psNumeroFactura;
			this.CodigoVendedor = psCodigoVendedor.Trim();
			this.Comision = pdComision;
			this.FechaVencimiento = pdFechaVencimiento;
			this.Credito = pbCredito;
			this.OperacionSql = Tools.OperacionSql.Insert;
		}

		/// <summary>
		/// Writes the marked operation on the connection's open transaction.
		/// </summary>
		public bool SalvarBaseDatos()
		{
			return this.SalvarBaseDatos(null);
		}

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			PgSqlCommand pscCommand = this.Comando("insert into comisionvendedores (numerofactura, sucursal, codigovendedor, fechavencimiento, comision, " +
				"credito) select :numerofactura, v.sucursal, v.codigovendedor, :fechavencimiento, :comision, :credito from vendedores v " +
				"where v.codigovendedor = :codigovendedor", ptTransaccion);
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.NumeroFactura;
			pscCommand.Parameters.Add("fechavencimiento", PgSqlType.TimeStamp).Value = this.FechaVencimiento;
			pscCommand.Parameters.Add("comision", PgSqlType.Numeric).Value = this.Comision;
			pscCommand.Parameters.Add("credito", PgSqlType.Boolean).Value = this.Credito;
			pscCommand.Parameters.Add("codigovendedor", PgSqlType.VarChar).Value = this.CodigoVendedor;
			if (pscCommand.ExecuteNonQuery() == 0)
			{
				throw new GalnelinException("No existe el vendedor " + this.CodigoVendedor);
			}
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Sets up the commission of a cash invoice.
		/// </summary>
		public void AgregarRegistro(string psNumeroFactura, string psCodigoVendedor, decimal pdComision, DateTime pdFechaVencimiento)
		{
			this.AgregarRegistro(psNumeroFactura, psCodigoVendedor, pdComision, pdFechaVencimiento, false);
		}
	}
}
