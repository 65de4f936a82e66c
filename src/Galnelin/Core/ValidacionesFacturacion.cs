using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The billing rules on a line: the price may not go below the line's original price, and the discount may not
	/// pass the percentage management allows for the billing type and payment type (table <c>descuentospermitidos</c>).
	/// With pbCorregir a line that breaks a rule is put right silently.
	/// </summary>
	public class ValidacionesFacturacion
	{
		private readonly PgSqlConnection pscConnection;

		public ValidacionesFacturacion(PgSqlConnection pConnection, Tools.TipoFacturacion ptfTipo, Tools.TiposPago ptpPago, Tools.TiposFactura ptfFactura)
		{
			this.pscConnection = pConnection;
			this.TipoFacturacion = ptfTipo;
			this.TipoPago = ptpPago;
			this.TipoFactura = ptfFactura;
			this.Message = "";
		}

		public Tools.TipoFacturacion TipoFacturacion { get; private set; }
		public Tools.TiposPago TipoPago { get; private set; }
		public Tools.TiposFactura TipoFactura { get; private set; }

		/// <summary>
		/// Why the last check failed.
		/// </summary>
		public string Message { get; private set; }

		public bool ValidarPrecio(DetalleVenta pDetalle, Inventario pInventario, bool pbCorregir)
		{
			this.Message = "";
			if (pDetalle.PrecioVenta >= pDetalle.PrecioVentaOriginal)
			{
				return true;
			}
			this.Message = "El precio normal es " + pDetalle.PrecioVentaOriginal.ToString("#,##0.00") + ".";
			if (pbCorregir)
			{
				pDetalle.PrecioVenta = pDetalle.PrecioVentaOriginal;
			}
			return false;
		}

		public bool ValidarPrecio(DetalleVenta pDetalle, Inventario pInventario, bool pbCorregir, int piCodigoTipoPrecio, int piMonedaBase)
		{
			return this.ValidarPrecio(pDetalle, pInventario, pbCorregir);
		}

		public bool ValidarDescuento(DetalleVenta pDetalle, Inventario pInventario, bool pbCorregir)
		{
			return this.ValidarDescuento(pDetalle, pInventario, pbCorregir, 0, this.TipoPago, 0m, 0, 0);
		}

		public bool ValidarDescuento(DetalleVenta pDetalle, Inventario pInventario, bool pbCorregir, int piCodigoTipoPrecio, Tools.TiposPago ptpPago,
			decimal pdDescuentoAnterior, int piClienteExperto, int piClienteExclusivo)
		{
			this.Message = "";
			PgSqlCommand pscCommand = new PgSqlCommand("select porcentaje from descuentospermitidos where tipofacturacion = :tipofacturacion " +
				"and tipopago = :tipopago", this.pscConnection);
			pscCommand.Parameters.Add("tipofacturacion", PgSqlType.VarChar).Value = this.TipoFacturacion.ToString();
			pscCommand.Parameters.Add("tipopago", PgSqlType.VarChar).Value = ptpPago.ToString();
			object oPorcentaje = pscCommand.ExecuteScalar();
			decimal dPorcentaje = oPorcentaje == null ? 0m : Convert.ToDecimal(oPorcentaje);
			decimal dMaximo = Math.Round(pDetalle.PrecioVenta * dPorcentaje / 100, 2);
			if (pDetalle.Descuento <= dMaximo)
			{
				return true;
			}
			this.Message = "El descuento máximo es " + dPorcentaje.ToString("0.##") + "% del precio (" + dMaximo.ToString("#,##0.00") + ").";
			if (pbCorregir)
			{
				pDetalle.Descuento = dMaximo;
			}
			return false;
		}
	}
}
