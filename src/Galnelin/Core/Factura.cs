using System;
using Devart.Data.PostgreSql;
using Galnelin.Core.Users_Login;
using Galnelin.Reportes;

namespace Galnelin.Core
{
	/// <summary>
	/// An invoice of a branch, table <c>facturas</c>.
	/// </summary>
	public class Factura : Base
	{
		public Factura(ref PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string NumeroFactura { get; set; }
		public string Sucursal { get; set; }
		public int TipoFactura { get; set; }
		public bool Es_CCP { get; set; }

		public bool RecuperarRegistro(string psNumeroFactura)
		{
			return this.Recuperar("select numerofactura, sucursal, tipofactura, es_ccp from facturas where numerofactura = :numerofactura " +
				"order by sucursal limit 1", psNumeroFactura, null);
		}

		public bool RecuperarRegistro(string psNumeroFactura, string psSucursal)
		{
			return this.Recuperar("select numerofactura, sucursal, tipofactura, es_ccp from facturas where numerofactura = :numerofactura " +
				"and sucursal = :sucursal", psNumeroFactura, psSucursal);
		}

		private bool Recuperar(string psSql, string psNumeroFactura, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand(psSql, this.pscConnection);
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = psNumeroFactura.Trim();
			if (psSucursal != null)
			{
				pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal.Trim();
			}
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.NumeroFactura = pdrReader.GetString(0).Trim();
					this.Sucursal = pdrReader.GetString(1).Trim();
					this.TipoFactura = pdrReader.GetInt32(2);
					this.Es_CCP = pdrReader.GetBoolean(3);
				}
				return this.Recuperado;
			}
			finally
			{
				pdrReader.Close();
			}
		}

		/// <summary>
		/// Prints the invoice on the printer named (blank = the default one): the cash layout for a cash invoice
		/// (type 1), the credit layout otherwise.
		/// </summary>
		public bool ImprimirFactura(string psImpresora, string psImpresoraCopia, UsersLogin pUsuario, bool pbReimpresion, bool pbEs_CCP)
		{
			GrapeCity.ActiveReports.SectionReport srReporte;
			if (this.TipoFactura == 1)
			{
				srReporte = new rptFacturaContado(this.pscConnection, this.NumeroFactura, this.Sucursal);
			}
			else
			{
				srReporte = new rptFacturaCredito(this.pscConnection, this.NumeroFactura, this.Sucursal);
			}
			srReporte.Document.Printer.PrinterName = psImpresora;
			srReporte.Run();
			return GrapeCity.ActiveReports.PrintExtension.Print(srReporte.Document, false, false);
		}

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}
	}
}
