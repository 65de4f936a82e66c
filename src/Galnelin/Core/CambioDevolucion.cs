using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// An exchange or return of invoiced goods, table <c>cambiosdevoluciones</c>.
	/// </summary>
	public class CambioDevolucion : Base
	{
		public CambioDevolucion(PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string NumeroDocumento { get; set; }
		public string Sucursal { get; set; }

		public bool RecuperarRegistro(string psNumeroDocumento, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select numerodocumento, sucursal, fechaemision, subtotal, descuento, impuesto, total " +
				"from cambiosdevoluciones " +
				"where numerodocumento = :numerodocumento and sucursal = :sucursal", this.pscConnection);
			pscCommand.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = psNumeroDocumento.Trim();
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.NumeroDocumento = pdrReader.GetString(0).Trim();
					this.Sucursal = pdrReader.GetString(1).Trim();
					this.FechaEmision = pdrReader.GetDateTime(2);
					this.SubTotal = pdrReader.GetDecimal(3);
					this.Descuento = pdrReader.GetDecimal(4);
					this.Impuesto = pdrReader.GetDecimal(5);
					this.Total = pdrReader.GetDecimal(6);
				}
			}
			finally
			{
				pdrReader.Close();
			}
			if (this.Recuperado)
			{
				this.Detalle.RecuperarDetalle(this.NumeroDocumento, this.Sucursal);
			}
			return this.Recuperado;
		}

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		private CambioDevolucionDetalleCollection cddcDetalle;

		public CambioDevolucion(ref PgSqlConnection pConnection) : this(pConnection)
		{
		}

		public DateTime FechaEmision { get; set; }
		public decimal SubTotal { get; set; }
		public decimal Descuento { get; set; }
		public decimal Impuesto { get; set; }
		public decimal Total { get; set; }

		public CambioDevolucionDetalleCollection Detalle
		{
			get { return this.cddcDetalle ?? (this.cddcDetalle = new CambioDevolucionDetalleCollection(ref this.pscConnection)); }
		}
	}
}
