using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	public static class Tools
	{
		/// <summary>
		/// The operation SalvarBaseDatos runs for an entity.
		/// </summary>
		public enum OperacionSql
		{
			Ninguna,
			Insert,
			Update
		}

		/// <summary>
		/// The database clock, so records from different machines share one time source.
		/// </summary>
		public static DateTime Now(PgSqlConnection pscConnection)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select localtimestamp", pscConnection);
			return Convert.ToDateTime(pscCommand.ExecuteScalar());
		}

		/// <summary>
		/// How a sale is paid, by the codes of the billing header's payment form and of <c>facturas.formapago</c>.
		/// </summary>
		public enum TiposPago
		{
			NoDefinido,
			Efectivo,
			Cheque,
			TarjetaCredito,
			TarjetaExtraFinanciamiento,
			Credito,
			Contado,
			Zeta,
			Factura,
			TarjetaDebito
		}

		/// <summary>
		/// The invoice type of the new billing screen's header: cash or credit.
		/// </summary>
		public enum TipoPago
		{
			Efectivo = 1,
			Credito_Normal = 2,
			Contado = Efectivo
		}

		/// <summary>
		/// The forms of payment of the telesales header, by their codes there.
		/// </summary>
		public enum FormaPago
		{
			TarjetaDeCredito = 3
		}

		public enum TiposFactura
		{
			Contado,
			Credito,
			Exempt,
			Cotizacion
		}

		/// <summary>
		/// The price list a sale is billed at: retail, fleet or wholesale, by the codes of <c>clientes.tipofacturacion</c>;
		/// 0 is none assigned.
		/// </summary>
		public enum TipoFacturacion
		{
			Detallista = 1,
			Flota,
			Mayorista,
			Cliente,
			Factura,
			Credito,
			Venta,
			Taller,
			Preparar,
			Orden_de_Trabajo,
			Recepcion,
			Interna,
			Mostrador,
			SinCliente,
			SinClienteCredito,
			ConCliente,
			Donacion,
			DonacionInv,
			TFTransferenciaAlmacenes,
			TFConduceAlmacenes,
			TFFactura,
			FacturaMostrador,
			FacturaCliente,
			FacturaTaller,
			Consumidor_Final,
			Especial,
			Normal,
			Rapida,
			NoDefinido,
			OrdenDeVenta,
			Apartado,
			Venta_Directa,
			FAC
		}

		/// <summary>
		/// The document a tax-exempt invoice rests on.
		/// </summary>
		public enum TipoDocumentosExonerados
		{
			NoAplica,
			Registro,
			Orden,
			Constancia,
			Ninguno
		}

		/// <summary>
		/// The date and time a document of the branch is billed at: the database clock.
		/// </summary>
		public static DateTime FacturacionDate(ref PgSqlConnection pscConnection, string psSucursal)
		{
			return Now(pscConnection);
		}

		/// <summary>
		/// The next number of a kind of document of the branch (FAC invoice, COT quote), as prefix + branch + "-" +
		/// eight digits, taken inside the transaction that writes the document.
		/// </summary>
		public static string SiguienteNumero(PgSqlConnection pscConnection, PgSqlTransaction ptTransaccion, string psPrefijo, string psSucursal,
			string psTipoDocumento)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("insert into correlativos (sucursal, tipodocumento, ultimo) values (:sucursal, :tipodocumento, 1) " +
				"on conflict (sucursal, tipodocumento) do update set ultimo = correlativos.ultimo + 1 returning ultimo", pscConnection, ptTransaccion);
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal.Trim();
			pscCommand.Parameters.Add("tipodocumento", PgSqlType.VarChar).Value = psTipoDocumento;
			return psPrefijo + psSucursal.Trim() + "-" + Convert.ToInt32(pscCommand.ExecuteScalar()).ToString("D8");
		}

		/// <summary>
		/// Codes of the documents: how an invoice is paid, and the kind of document one refers to.
		/// </summary>
		public static class Consts
		{
			public enum FormaFactura
			{
				Contado = 1,
				Zeta = 2,
				Plazo = 3
			}

			public enum TipoDocumento
			{
				Factura = 1,
				CambioDevolucion = 2
			}
		}
	}
}
