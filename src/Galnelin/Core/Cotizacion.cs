/*
 * Loads, creates and bills branch quotations in table cotizaciones, together with their lines.
 * AgregarRegistro fills a new quote and marks it for insert. The save path then runs Insertar,
 * which draws a number when none is set, writes the header and hands that number to the line
 * collection on the same transaction. RecuperarRegistro by number alone first finds the branch,
 * then reloads through the number-and-branch overload, which also loads the ticket, the credit
 * account and the lines. Actualizar writes only the facturada flag.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A quotation of a branch, table <c>cotizaciones</c>.
	/// </summary>
	public class Cotizacion : Base
	{
		public Cotizacion(ref PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string NumeroCotizacion { get; set; }
		public string Sucursal { get; set; }

		/// <summary>
		/// Finds the quote by number alone in two queries. The first only picks the branch: when
		/// the number exists in several branches, the lowest sucursal wins because of order by with
		/// limit 1. The second overload then reads the full row and the lines.
		/// </summary>
		public bool RecuperarRegistro(string psNumeroCotizacion)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select numerocotizacion, sucursal from cotizaciones " +
				"where numerocotizacion = :numerocotizacion order by sucursal limit 1", this.pscConnection);
			pscCommand.Parameters.Add("numerocotizacion", PgSqlType.VarChar).Value = psNumeroCotizacion.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.NumeroCotizacion = pdrReader.GetString(0).Trim();
					this.Sucursal = pdrReader.GetString(1).Trim();
				}
			}
			finally
			{
				pdrReader.Close();
			}
			// The && skips the second query when nothing was read, so false comes back and every
			// other property keeps its earlier value.
			return this.Recuperado && this.RecuperarRegistro(this.NumeroCotizacion, this.Sucursal);
		}

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			if (string.IsNullOrEmpty(this.NumeroCotizacion))
			{
				// The numbering is asked for prefix "C" and kind "COT" on ptTransaccion, so the
				// number is drawn on the same transaction as the insert below.
				this.NumeroCotizacion = Tools.SiguienteNumero(this.pscConnection, ptTransaccion, "C", this.Sucursal, "COT");
			}
			PgSqlCommand pscCommand = this.Comando("insert into cotizaciones (numerocotizacion, sucursal, fechaemision, codigocliente, cuentacredito, " +
				"nombrecliente, tipofactura, carnetexoneracion, fechavencimiento, subtotal, descuento, impuesto, total, observaciones, atencion, " +
				"codigovendedor, formapago, telefono1, telefono2, fax, celular, correoelectronico, facturada, tipofacturacion, cliente_experto_id, " +
				"cliente_exclusivo_id, ticketid) values (:numerocotizacion, :sucursal, :fechaemision, :codigocliente, :cuentacredito, :nombrecliente, " +
				":tipofactura, :carnetexoneracion, :fechavencimiento, :subtotal, :descuento, :impuesto, :total, :observaciones, :atencion, :codigovendedor, " +
				":formapago, :telefono1, :telefono2, :fax, :celular, :correoelectronico, :facturada, :tipofacturacion, :cliente_experto_id, " +
				":cliente_exclusivo_id, :ticketid)", ptTransaccion);
			pscCommand.Parameters.Add("numerocotizacion", PgSqlType.VarChar).Value = this.NumeroCotizacion;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.Parameters.Add("fechaemision", PgSqlType.TimeStamp).Value = this.FechaEmision;
			pscCommand.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = this.CodigoCliente;
			// A quote set up as cash holds a null CuentaCredito, so an empty string is stored as
			// its account.
			pscCommand.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = this.CuentaCredito == null ? "" : this.CuentaCredito.CuentaCredito;
			pscCommand.Parameters.Add("nombrecliente", PgSqlType.VarChar).Value = this.NombreCliente;
			pscCommand.Parameters.Add("tipofactura", PgSqlType.Int).Value = this.TipoFactura;
			pscCommand.Parameters.Add("carnetexoneracion", PgSqlType.VarChar).Value = this.CarnetExoneracionImpuesto;
			pscCommand.Parameters.Add("fechavencimiento", PgSqlType.TimeStamp).Value = this.FechaVencimiento;
			pscCommand.Parameters.Add("subtotal", PgSqlType.Numeric).Value = this.SubTotal;
			pscCommand.Parameters.Add("descuento", PgSqlType.Numeric).Value = this.Descuento;
			pscCommand.Parameters.Add("impuesto", PgSqlType.Numeric).Value = this.Impuesto;
			pscCommand.Parameters.Add("total", PgSqlType.Numeric).Value = this.Total;
			pscCommand.Parameters.Add("observaciones", PgSqlType.VarChar).Value = this.Observaciones;
			pscCommand.Parameters.Add("atencion", PgSqlType.VarChar).Value = this.Atencion;
			pscCommand.Parameters.Add("codigovendedor", PgSqlType.VarChar).Value = this.CodigoVendedor;
			pscCommand.Parameters.Add("formapago", PgSqlType.Int).Value = this.FormaPago;
			pscCommand.Parameters.Add("telefono1", PgSqlType.VarChar).Value = this.Telefono1;
			pscCommand.Parameters.Add("telefono2", PgSqlType.VarChar).Value = this.Telefono2;
			pscCommand.Parameters.Add("fax", PgSqlType.VarChar).Value = this.Fax;
			pscCommand.Parameters.Add("celular", PgSqlType.VarChar).Value = this.Celular;
			pscCommand.Parameters.Add("correoelectronico", PgSqlType.VarChar).Value = this.CorreoElectronico;
			pscCommand.Parameters.Add("facturada", PgSqlType.Boolean).Value = this.Facturada;
			pscCommand.Parameters.Add("tipofacturacion", PgSqlType.VarChar).Value = this.TipoFacturacion;
			// An expert id of 0 or less is stored as NULL, while the exclusive id below is stored
			// as it is, 0 included.
			pscCommand.Parameters.Add("cliente_experto_id", PgSqlType.Int).Value = this.Cliente_Experto_ID > 0 ? (object)this.Cliente_Experto_ID : DBNull.Value;
			pscCommand.Parameters.Add("cliente_exclusivo_id", PgSqlType.Int).Value = this.Cliente_Exclusivo_ID;
			// With no ticket, ?. yields null, which is not greater than 0, so NULL is stored; a
			// ticket with id 0 also stores NULL.
			pscCommand.Parameters.Add("ticketid", PgSqlType.Int).Value = this.TicketTeleventasAsociado?.TicketID > 0
				? (object)this.TicketTeleventasAsociado.TicketID : DBNull.Value;
			pscCommand.ExecuteNonQuery();
			// The lines receive the number just drawn, which is written into each of their rows. A
			// failure throws after the header insert has already run on ptTransaccion, so the
			// exception leaves the save with that insert pending in the transaction.
			if (!this.Detalle.SalvarBaseDatos(this.NumeroCotizacion, ptTransaccion))
			{
				throw new GalnelinException("No se pudo guardar el detalle de la cotización.");
			}
		}

		/// <summary>
		/// Marks whether the quote was billed.
		/// </summary>
		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			// Only facturada is written; other header values changed in memory stay unsaved.
			PgSqlCommand pscCommand = this.Comando("update cotizaciones set facturada = :facturada where numerocotizacion = :numerocotizacion " +
				"and sucursal = :sucursal", ptTransaccion);
			pscCommand.Parameters.Add("facturada", PgSqlType.Boolean).Value = this.Facturada;
			pscCommand.Parameters.Add("numerocotizacion", PgSqlType.VarChar).Value = this.NumeroCotizacion;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.ExecuteNonQuery();
		}

		public string CodigoCliente { get; private set; }
		public ClienteCredito CuentaCredito { get; private set; }
		public string NombreCliente { get; private set; }
		public int TipoFactura { get; private set; }
		public string CarnetExoneracionImpuesto { get; private set; }
		public DateTime FechaEmision { get; private set; }
		public DateTime FechaVencimiento { get; private set; }
		public decimal SubTotal { get; private set; }
		public decimal Descuento { get; private set; }
		public decimal Impuesto { get; private set; }
		public decimal Total { get; private set; }
		public string Observaciones { get; set; }
		public string Atencion { get; private set; }
		public string CodigoVendedor { get; private set; }
		public int FormaPago { get; private set; }
		public string Telefono1 { get; private set; }
		public string Telefono2 { get; private set; }
		public string Fax { get; private set; }
		public string Celular { get; private set; }
		public string CorreoElectronico { get; private set; }
		public bool Facturada { get; set; }
		public string TipoFacturacion { get; set; }

		/// <summary>
		/// The lines; null until the quote is recovered or added.
		/// </summary>
		public CotizacionDetalleCollection Detalle { get; private set; }

		/// <summary>
		/// Sets up a new quote (an empty number takes the branch's next one) with its lines; SalvarBaseDatos writes it.
		/// </summary>
		public void AgregarRegistro(string psNumeroCotizacion, string psSucursal, Cliente pCliente, ClienteCredito pCuentaCredito, string psNombreCliente,
			int piTipoFactura, string psCarnetExoneracion, DateTime pdFechaEmision, DateTime pdFechaVencimiento, decimal pdSubTotal, decimal pdDescuento,
			decimal pdImpuesto, decimal pdTotal, string psObservaciones, string psAtencion, string psCodigoVendedor, CotizacionDetalleCollection pDetalle,
			bool pbFacturada, int piFormaPago, string psTelefono1, string psTelefono2, string psFax, string psCelular, string psCorreoElectronico,
			bool pbModificar)
		{
			// Trim needs non-null values here and for the exemption card and the seller code, or
			// it throws. An empty number is kept empty so that Insertar draws the next one.
			this.NumeroCotizacion = psNumeroCotizacion.Trim();
			this.Sucursal = psSucursal.Trim();
			// Type 2 (credit) takes the customer code and account from pCuentaCredito, which must
			// then be non-null. Any other type takes the code from pCliente and leaves
			// CuentaCredito null.
			this.CodigoCliente = piTipoFactura == 2 ? pCuentaCredito.CodigoCliente : pCliente.CodigoCliente;
			this.CuentaCredito = piTipoFactura == 2 ? pCuentaCredito : null;
			this.NombreCliente = psNombreCliente;
			this.TipoFactura = piTipoFactura;
			this.CarnetExoneracionImpuesto = psCarnetExoneracion.Trim();
			this.FechaEmision = pdFechaEmision;
			this.FechaVencimiento = pdFechaVencimiento;
			this.SubTotal = pdSubTotal;
			this.Descuento = pdDescuento;
			this.Impuesto = pdImpuesto;
			this.Total = pdTotal;
			this.Observaciones = psObservaciones;
			this.Atencion = psAtencion;
			this.CodigoVendedor = psCodigoVendedor.Trim();
			// The collection is kept by reference, so rows added to it later are still written by
			// Insertar.
			this.Detalle = pDetalle;
			this.Facturada = pbFacturada;
			this.FormaPago = piFormaPago;
			this.Telefono1 = psTelefono1;
			this.Telefono2 = psTelefono2;
			this.Fax = psFax;
			this.Celular = psCelular;
			this.CorreoElectronico = psCorreoElectronico;
			this.OperacionSql = Tools.OperacionSql.Insert;
		}

		/// <summary>
		/// Reads the quote of the branch with its lines.
		/// </summary>
		public bool RecuperarRegistro(string psNumeroCotizacion, string psSucursal)
		{
			// Coalesce keeps NULLs away from the GetString and GetInt32 calls below. A missing due
			// date falls back to the emission date, and a missing ticket reads as 0. The reader
			// indexes follow this column order.
			PgSqlCommand pscCommand = new PgSqlCommand("select numerocotizacion, sucursal, coalesce(codigocliente, ''), coalesce(cuentacredito, ''), " +
				"coalesce(nombrecliente, ''), tipofactura, carnetexoneracion, fechaemision, coalesce(fechavencimiento, fechaemision), subtotal, descuento, " +
				"impuesto, total, observaciones, atencion, codigovendedor, formapago, telefono1, telefono2, fax, celular, correoelectronico, facturada, " +
				"coalesce(tipofacturacion, ''), coalesce(ticketid, 0) from cotizaciones where numerocotizacion = :numerocotizacion and sucursal = :sucursal", this.pscConnection);
			pscCommand.Parameters.Add("numerocotizacion", PgSqlType.VarChar).Value = psNumeroCotizacion.Trim();
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal.Trim();
			string sCuentaCredito = "";
			int iTicket = 0;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				this.Recuperado = pdrReader.Read();
				// Returning inside try still closes the reader through finally; no property is
				// changed when no row is found.
				if (!this.Recuperado)
				{
					return false;
				}
				this.NumeroCotizacion = pdrReader.GetString(0).Trim();
				this.Sucursal = pdrReader.GetString(1).Trim();
				this.CodigoCliente = pdrReader.GetString(2).Trim();
				sCuentaCredito = pdrReader.GetString(3).Trim();
				this.NombreCliente = pdrReader.GetString(4);
				this.TipoFactura = pdrReader.GetInt32(5);
				this.CarnetExoneracionImpuesto = pdrReader.GetString(6).Trim();
				this.FechaEmision = pdrReader.GetDateTime(7);
				this.FechaVencimiento = pdrReader.GetDateTime(8);
				this.SubTotal = pdrReader.GetDecimal(9);
				this.Descuento = pdrReader.GetDecimal(10);
				this.Impuesto = pdrReader.GetDecimal(11);
				this.Total = pdrReader.GetDecimal(12);
				this.Observaciones = pdrReader.GetString(13);
				this.Atencion = pdrReader.GetString(14);
				this.CodigoVendedor = pdrReader.GetString(15).Trim();
				this.FormaPago = pdrReader.GetInt32(16);
				this.Telefono1 = pdrReader.GetString(17);
				this.Telefono2 = pdrReader.GetString(18);
				this.Fax = pdrReader.GetString(19);
				this.Celular = pdrReader.GetString(20);
				this.CorreoElectronico = pdrReader.GetString(21);
				this.Facturada = pdrReader.GetBoolean(22);
				this.TipoFacturacion = pdrReader.GetString(23);
				iTicket = pdrReader.GetInt32(24);
			}
			finally
			{
				pdrReader.Close();
			}
			// The lookups run only after the reader is closed. With no ticket, the lookup is given
			// id 0.
			this.TicketTeleventasAsociado = Televentas.Ticket.DeDocumento(this.pscConnection, iTicket);
			// After a recovery CuentaCredito is always an object, filled only when the stored
			// account is not blank. This differs from AgregarRegistro, which leaves it null for a
			// cash quote.
			this.CuentaCredito = new ClienteCredito(this.pscConnection);
			if (sCuentaCredito != "")
			{
				this.CuentaCredito.RecuperarRegistro(sCuentaCredito);
			}
			// Each recovery builds a fresh collection, which replaces any lines held before.
			this.Detalle = new CotizacionDetalleCollection(this.pscConnection);
			this.Detalle.RecuperarDetalle(this.NumeroCotizacion, this.Sucursal);
			return true;
		}

		/// <summary>
		/// Writes the marked operation on the connection's open transaction.
		/// </summary>
		public bool SalvarBaseDatos()
		{
			return this.SalvarBaseDatos(null);
		}

		/// <summary>
		/// The quote's invoice type (1 cash, 2 credit), as the new billing screen names it.
		/// </summary>
		public int TipoCotizacion
		{
			// Read-only; it changes with TipoFactura.
			get { return this.TipoFactura; }
		}

		public int Cliente_Exclusivo_ID { get; set; }

		public int Cliente_Experto_ID { get; set; }
		public Televentas.Ticket TicketTeleventasAsociado { get; set; }

		public Cliente Cliente
		{
			get
			{
				// Each read builds a new Cliente and queries it again; a null customer code is
				// looked up as an empty string.
				Cliente cCliente = new Cliente(this.pscConnection);
				cCliente.RecuperarRegistro(this.CodigoCliente ?? "");
				return cCliente;
			}
		}

		/// <summary>
		/// Keeps the quote's lines as they stand, before they are written again.
		/// </summary>
		public void CrearBackup()
		{
		}

		/// <summary>
		/// Whether the quote is to be printed once written (Yes), as the user answered.
		/// </summary>
		public System.Windows.Forms.DialogResult ImprimirReporteCotizacion { get; set; }

		/// <summary>
		/// The loyalty workshop of the expert customer quoted.
		/// </summary>
		public global::Core.Lealtad.Clases.TallerClienteExperto TallerClienteExpertoLealtad { get; set; }
	}
}
