using System;
using System.Data;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The lines of an invoice, table <c>facturasdetalle</c>.
	/// </summary>
	public class FacturaDetalleCollection
	{
		private readonly PgSqlConnection pscConnection;
		private readonly DataTable dtDetalle = new DataTable("facturasdetalle");

		public FacturaDetalleCollection(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
			this.RecuperarDetalle(null, null);
		}

		public FacturaDetalleCollection(ref PgSqlConnection pConnection) : this(pConnection)
		{
		}

		/// <summary>
		/// Loads the lines of the invoice.
		/// </summary>
		public void RecuperarDetalle(string psNumeroFactura, string psSucursal)
		{
			PgSqlDataAdapter pdaDetalle = new PgSqlDataAdapter("select numerotransaccion, numerofactura, sucursal, codigoproducto, descripcion, " +
				"cantidad, precioventa, descuento, round(cantidad * precioventa - descuento, 2) as total, comisionvendedor, comisionmecanico " +
				"from facturasdetalle where numerofactura = :numerofactura and sucursal = :sucursal order by numerotransaccion", this.pscConnection);
			pdaDetalle.SelectCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = psNumeroFactura;
			pdaDetalle.SelectCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			this.dtDetalle.Clear();
			pdaDetalle.Fill(this.dtDetalle);
		}

		public DataTable GetTable()
		{
			return this.dtDetalle;
		}

		public void Commit()
		{
			this.dtDetalle.AcceptChanges();
		}

		public void Rollback()
		{
			this.dtDetalle.RejectChanges();
		}

		/// <summary>
		/// The date the lines are billed on.
		/// </summary>
		public DateTime Fecha { get; set; }

		/// <summary>
		/// Adds a line; pdDescuento is the discount on the whole line.
		/// </summary>
		public void AgregarDetalle(string psCodigoProducto, string psDescripcion, decimal pdCantidad, decimal pdPrecioVenta, decimal pdDescuento)
		{
			this.dtDetalle.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value, psCodigoProducto, psDescripcion, pdCantidad, pdPrecioVenta, pdDescuento,
				pdCantidad * pdPrecioVenta - pdDescuento, 0m, 0m);
		}

		/// <summary>
		/// The mechanic's commission: the mechanic's rate, less the card surcharge and the tax withheld, on each line's
		/// net amount; each line keeps the rate.
		/// </summary>
		public decimal CalcularComisionMecanico(decimal pdComisionMecanico, decimal pdISC, decimal pdRecargo)
		{
			return this.Comision("comisionmecanico", pdComisionMecanico, pdISC, pdRecargo);
		}

		/// <summary>
		/// The seller's commission: the branch's rate for the billing type and invoice type, less the card surcharge
		/// and the tax withheld, on each line's net amount; each line keeps the rate.
		/// </summary>
		public decimal CalcularComisionVendedor(string psSucursal, Tools.TipoFacturacion ptfTipo, decimal pdISC, decimal pdRecargo, int piTipoFactura)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select porcentaje from porcentajescomisionvendedor where sucursal = :sucursal " +
				"and tipofacturacion = :tipofacturacion and tipofactura = :tipofactura", this.pscConnection);
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal.Trim();
			pscCommand.Parameters.Add("tipofacturacion", PgSqlType.VarChar).Value = ptfTipo.ToString();
			pscCommand.Parameters.Add("tipofactura", PgSqlType.Int).Value = piTipoFactura;
			object oPorcentaje = pscCommand.ExecuteScalar();
			return this.Comision("comisionvendedor", oPorcentaje == null ? 0m : Convert.ToDecimal(oPorcentaje), pdISC, pdRecargo);
		}

		private decimal Comision(string psColumna, decimal pdPorcentaje, decimal pdISC, decimal pdRecargo)
		{
			decimal dTasa = Math.Round(pdPorcentaje * (1 - pdRecargo) * (1 - pdISC), 2);
			decimal dComision = 0;
			foreach (DataRow drFila in this.dtDetalle.Rows)
			{
				drFila[psColumna] = dTasa;
				dComision += Math.Round(Convert.ToDecimal(drFila["total"]) * dTasa / 100, 2);
			}
			return dComision;
		}

		/// <summary>
		/// Writes the lines under the invoice and takes their quantities out of the branch's stock.
		/// </summary>
		public void Insertar(string psNumeroFactura, string psSucursal, PgSqlTransaction ptTransaccion)
		{
			foreach (DataRow drFila in this.dtDetalle.Rows)
			{
				drFila["numerofactura"] = psNumeroFactura;
				drFila["sucursal"] = psSucursal;
				PgSqlCommand pscCommand = new PgSqlCommand("insert into facturasdetalle (numerofactura, sucursal, codigoproducto, descripcion, cantidad, " +
					"precioventa, descuento, comisionvendedor, comisionmecanico) values (:numerofactura, :sucursal, :codigoproducto, :descripcion, " +
					":cantidad, :precioventa, :descuento, :comisionvendedor, :comisionmecanico) returning numerotransaccion", this.pscConnection, ptTransaccion);
				foreach (string sColumna in new[] { "numerofactura", "sucursal", "codigoproducto", "descripcion" })
				{
					pscCommand.Parameters.Add(sColumna, PgSqlType.VarChar).Value = drFila[sColumna];
				}
				foreach (string sColumna in new[] { "cantidad", "precioventa", "descuento", "comisionvendedor", "comisionmecanico" })
				{
					pscCommand.Parameters.Add(sColumna, PgSqlType.Numeric).Value = drFila[sColumna];
				}
				drFila["numerotransaccion"] = pscCommand.ExecuteScalar();
				pscCommand = new PgSqlCommand("update inventarios set existencia = existencia - :cantidad where codigoproducto = :codigoproducto " +
					"and sucursal = :sucursal; insert into movimientosinventario (sucursal, codigoproducto, tipodocumento, numerodocumento, cantidad, fecha) " +
					"values (:sucursal, :codigoproducto, 'FAC', :numerofactura, - :cantidad, :fecha)", this.pscConnection, ptTransaccion);
				pscCommand.Parameters.Add("cantidad", PgSqlType.Numeric).Value = drFila["cantidad"];
				pscCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = drFila["codigoproducto"];
				pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
				pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = psNumeroFactura;
				pscCommand.Parameters.Add("fecha", PgSqlType.TimeStamp).Value = this.Fecha;
				pscCommand.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The line of the transaction number, or null.
		/// </summary>
		public FacturaDetalle BuscarDetalle(int piNumeroTransaccion)
		{
			foreach (DataRow drFila in this.dtDetalle.Rows)
			{
				if (drFila["numerotransaccion"] != DBNull.Value && Convert.ToInt32(drFila["numerotransaccion"]) == piNumeroTransaccion)
				{
					FacturaDetalle fdDetalle = new FacturaDetalle(this.pscConnection);
					return fdDetalle.RecuperarRegistro(piNumeroTransaccion, Convert.ToString(drFila["numerofactura"]), Convert.ToString(drFila["sucursal"]))
						? fdDetalle : null;
				}
			}
			return null;
		}

		/// <summary>
		/// The seller's commission, as above; the rate does not change with the flag.
		/// </summary>
		public decimal CalcularComisionVendedor(string psSucursal, Tools.TipoFacturacion ptfTipo, decimal pdISC, decimal pdRecargo, int piTipoFactura,
			bool pbCredito)
		{
			return this.CalcularComisionVendedor(psSucursal, ptfTipo, pdISC, pdRecargo, piTipoFactura);
		}
	}
}
