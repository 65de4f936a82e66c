/*
 * Writes credit notes directly on the given connection. GuardarNotaCredito inserts the header row
 * and returns the same note number it was given, and NotaCreditoDetalle.InsertDetalleNotaCredito
 * inserts lines under that number, so header and lines share the numeronota key. Neither class
 * opens a transaction: each insert runs as soon as it is called, and a header and its lines are
 * grouped only if the caller's connection groups them.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A credit note given for goods returned, table <c>notascredito</c>.
	/// </summary>
	public class NotaCredito
	{
		private readonly PgSqlConnection pscConnection;

		public NotaCredito(ref PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public string CodigoBarra { get; set; }

		/// <summary>
		/// Writes the note under its fiscal number and returns that number.
		/// </summary>
		public string GuardarNotaCredito(string psNumeroNota, string psSucursal, string psRTN, DateTime pdtFecha, decimal pdTotal, int piTipoNota,
			string psNumeroDocumentoRef, string psNombreCliente, string psIdentidad, int piEstado, decimal pdImpuesto, string psNumeroFactura,
			string psNumeroCambioDevolucion, string psCAI, DateTime pdtFechaLimiteAutorizacion, string psRangoInicio, string psRangoFin)
		{
			// Some placeholders differ from their columns: :fecha fills fechaemision, :fechalimite
			// fills fecha_limite_autorizacion, and :rangoinicio and :rangofin fill
			// rango_autorizado_inicio and rango_autorizado_fin. A rename on one side must be
			// matched on the other.
			PgSqlCommand pscCommand = new PgSqlCommand("insert into notascredito (numeronota, sucursal, rtn, fechaemision, total, tiponota, " +
				"numerodocumentoref, nombrecliente, identidad, estado, impuesto, numerofactura, numerocambiodevolucion, cai, " +
				"fecha_limite_autorizacion, rango_autorizado_inicio, rango_autorizado_fin) values (:numeronota, :sucursal, :rtn, :fecha, " +
				":total, :tiponota, :numerodocumentoref, :nombrecliente, :identidad, :estado, :impuesto, :numerofactura, " +
				":numerocambiodevolucion, :cai, :fechalimite, :rangoinicio, :rangofin)", this.pscConnection);
			// The note number is not generated here; it comes from the caller unchanged and is the
			// value the method returns.
			pscCommand.Parameters.Add("numeronota", PgSqlType.VarChar).Value = psNumeroNota;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			pscCommand.Parameters.Add("rtn", PgSqlType.VarChar).Value = psRTN;
			pscCommand.Parameters.Add("fecha", PgSqlType.TimeStamp).Value = pdtFecha;
			pscCommand.Parameters.Add("total", PgSqlType.Numeric).Value = pdTotal;
			pscCommand.Parameters.Add("tiponota", PgSqlType.Int).Value = piTipoNota;
			pscCommand.Parameters.Add("numerodocumentoref", PgSqlType.VarChar).Value = psNumeroDocumentoRef;
			pscCommand.Parameters.Add("nombrecliente", PgSqlType.VarChar).Value = psNombreCliente;
			pscCommand.Parameters.Add("identidad", PgSqlType.VarChar).Value = psIdentidad;
			pscCommand.Parameters.Add("estado", PgSqlType.Int).Value = piEstado;
			pscCommand.Parameters.Add("impuesto", PgSqlType.Numeric).Value = pdImpuesto;
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = psNumeroFactura;
			pscCommand.Parameters.Add("numerocambiodevolucion", PgSqlType.VarChar).Value = psNumeroCambioDevolucion;
			// The CAI, its deadline and the range bounds are copied onto the note exactly as
			// passed.
			pscCommand.Parameters.Add("cai", PgSqlType.VarChar).Value = psCAI;
			pscCommand.Parameters.Add("fechalimite", PgSqlType.TimeStamp).Value = pdtFechaLimiteAutorizacion;
			pscCommand.Parameters.Add("rangoinicio", PgSqlType.VarChar).Value = psRangoInicio;
			pscCommand.Parameters.Add("rangofin", PgSqlType.VarChar).Value = psRangoFin;
			pscCommand.ExecuteNonQuery();
			// Returning the input lets the caller hand the number straight to the detail inserts.
			return psNumeroNota;
		}
	}

	/// <summary>
	/// A line of a credit note, table <c>notascreditodetalle</c>.
	/// </summary>
	public class NotaCreditoDetalle
	{
		private readonly PgSqlConnection pscConnection;

		public NotaCreditoDetalle(ref PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		/// <summary>
		/// Each call inserts one line at once. The quantity is in whole units, and the discount and
		/// sale price are stored as given, with no line total computed here.
		/// </summary>
		public void InsertDetalleNotaCredito(string psNumeroNota, string psCodigoProducto, int piCantidad, decimal pdDescuento, decimal pdPrecioVenta)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("insert into notascreditodetalle (numeronota, codigoproducto, cantidad, descuento, precioventa) " +
				"values (:numeronota, :codigoproducto, :cantidad, :descuento, :precioventa)", this.pscConnection);
			pscCommand.Parameters.Add("numeronota", PgSqlType.VarChar).Value = psNumeroNota;
			pscCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = psCodigoProducto;
			pscCommand.Parameters.Add("cantidad", PgSqlType.Int).Value = piCantidad;
			pscCommand.Parameters.Add("descuento", PgSqlType.Numeric).Value = pdDescuento;
			pscCommand.Parameters.Add("precioventa", PgSqlType.Numeric).Value = pdPrecioVenta;
			pscCommand.ExecuteNonQuery();
		}
	}
}
