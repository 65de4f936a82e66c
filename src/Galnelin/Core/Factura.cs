/*
 * Loads, creates, voids and prints branch invoices in table facturas, along with a few checks and
 * side writes. Both RecuperarRegistro overloads go through Recuperar. Recuperar reads the header
 * with CONSULTA, then the lines through the lazily created Detalle, then the remaining header
 * columns through RecuperarDatosCambioDevolucion. AgregarRegistro fills the object and marks it
 * for insert, and AnularFactura marks it for update; the SalvarBaseDatos overloads hand it to the
 * base save, whose insert and update hooks are Insertar and Actualizar. Helpers such as
 * PreAnularFactura, UpdateFactura_NotaCreditoAsociada, PermitirRefacturacion and
 * Cantidad_Impresiones_Con_Exito query with NumeroFactura and Sucursal directly, so those must be
 * set first, usually by a recovery.
 */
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
		/// <summary>
		/// The connection goes to Base as pscConnection, which every query of this class uses
		/// unless one is passed in.
		/// </summary>
		public Factura(ref PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string NumeroFactura { get; set; }
		public string Sucursal { get; set; }
		public int TipoFactura { get; set; }
		public bool Es_CCP { get; set; }

		public bool RecuperarRegistro(string psNumeroFactura)
		{
			// With no branch given, order by with limit 1 picks the lowest sucursal among invoices
			// sharing the number. For example, a number found in branches 02 and 05 loads the one
			// in 02.
			return this.Recuperar(CONSULTA + "where numerofactura = :numerofactura order by sucursal limit 1", psNumeroFactura, null);
		}

		public bool RecuperarRegistro(string psNumeroFactura, string psSucursal)
		{
			return this.Recuperar(CONSULTA + "where numerofactura = :numerofactura and sucursal = :sucursal", psNumeroFactura, psSucursal);
		}

		/// <summary>
		/// A null psSucursal means the SQL has no :sucursal placeholder, so the parameter is added
		/// only when a branch is given; the SQL text and this argument have to agree.
		/// </summary>
		private bool Recuperar(string psSql, string psNumeroFactura, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand(psSql, this.pscConnection);
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = psNumeroFactura.Trim();
			if (psSucursal != null)
			{
				pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal.Trim();
			}
			// The ticket id is held here so that the ticket lookup can run after the reader is
			// closed.
			int iTicket = 0;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				// When no row is found, none of the assignments below runs, so the properties keep
				// whatever the object held before.
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					// The reader indexes 0 to 20 follow CONSULTA's column order; adding or moving
					// a column there means renumbering these.
					this.NumeroFactura = pdrReader.GetString(0).Trim();
					this.Sucursal = pdrReader.GetString(1).Trim();
					this.TipoFactura = pdrReader.GetInt32(2);
					this.Es_CCP = pdrReader.GetBoolean(3);
					this.FechaEmision = pdrReader.GetDateTime(4);
					// The customer and credit account are built with only their codes set; nothing
					// more about them is queried here.
					this.Cliente = new Cliente(this.pscConnection) { CodigoCliente = pdrReader.GetString(5).Trim() };
					this.CuentaCredito = new ClienteCredito(this.pscConnection) { CuentaCredito = pdrReader.GetString(6).Trim() };
					this.NombreCliente = pdrReader.GetString(7).Trim();
					this.SubTotal = pdrReader.GetDecimal(8);
					this.Descuento = pdrReader.GetDecimal(9);
					this.Total = pdrReader.GetDecimal(10);
					this.Nula = pdrReader.GetBoolean(11);
					this.ProcesadoContablemente = pdrReader.GetBoolean(12);
					this.OrdenTrabajoId = pdrReader.GetInt32(13);
					this.Correlativo_Generado = pdrReader.GetBoolean(14);
					this.Cliente_Experto_ID = pdrReader.GetInt32(15);
					this.Cliente_Exclusivo_ID = pdrReader.GetInt32(16);
					this.bPagadaEnCaja = pdrReader.GetBoolean(17);
					// Index 18 is CONSULTA's exists subquery, true when a pre-void row exists for
					// this number and branch.
					this.FacturaPreAnulada = pdrReader.GetBoolean(18);
					// The fiscal name starts as the stored customer name; ValidarRequisitosDEI can
					// later replace both.
					this.CambiosFiscales_NombreyApellidoCliente = this.NombreCliente;
					this.CambiosFiscales_NumeroIdentificacionCliente = pdrReader.GetString(19).Trim();
					iTicket = pdrReader.GetInt32(20);
				}
			}
			finally
			{
				pdrReader.Close();
			}
			// This runs even when nothing was found, with ticket id 0.
			this.TicketTeleventasAsociado = Televentas.Ticket.DeDocumento(this.pscConnection, iTicket);
			if (this.Recuperado)
			{
				// The Detalle getter creates the collection on first use. The lines load first,
				// then the header columns CONSULTA leaves out.
				this.Detalle.RecuperarDetalle(this.NumeroFactura, this.Sucursal);
				this.RecuperarDatosCambioDevolucion();
			}
			return this.Recuperado;
		}

		/// <summary>
		/// Prints the invoice on the printer named (blank = the default one): the cash layout for a cash invoice
		/// (type 1), the credit layout otherwise.
		/// </summary>
		public bool ImprimirFactura(string psImpresora, string psImpresoraCopia, UsersLogin pUsuario, bool pbReimpresion, bool pbEs_CCP)
		{
			GrapeCity.ActiveReports.SectionReport srReporte;
			// Only type 1 gets the cash layout; every other type, not just 2, gets the credit
			// layout.
			if (this.TipoFactura == 1)
			{
				srReporte = new rptFacturaContado(this.pscConnection, this.NumeroFactura, this.Sucursal);
			}
			else
			{
				srReporte = new rptFacturaCredito(this.pscConnection, this.NumeroFactura, this.Sucursal);
			}
			// The report runs before it is printed, so its pages exist when Print is called; the
			// result is what Print returns.
			srReporte.Document.Printer.PrinterName = psImpresora;
			srReporte.Run();
			return GrapeCity.ActiveReports.PrintExtension.Print(srReporte.Document, false, false);
		}

		/// <summary>
		/// Writes the invoice (an empty number takes the branch's next one), its lines, what they take out of stock and,
		/// for a credit invoice, the charge on the customer's account.
		/// </summary>
		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			if (string.IsNullOrEmpty(this.NumeroFactura))
			{
				// The number is drawn with prefix "" and kind "FAC" on ptTransaccion, the same
				// transaction as the insert. Quotes use "C" and "COT" instead.
				this.NumeroFactura = Tools.SiguienteNumero(this.pscConnection, ptTransaccion, "", this.Sucursal, "FAC");
			}
			PgSqlCommand pscCommand = this.Comando("insert into facturas (numerofactura, sucursal, tipofactura, fechaemision, codigocliente, cuentacredito, " +
				"nombrecliente, subtotal, descuento, impuesto, total, nula, tipofacturacion, ordencompra, ordentrabajo, carnetexoneracion, " +
				"tipodocumentoexonerado, diascredito, fechavencimiento, numerocotizacion, observaciones, atencion, formapago, telefono1, telefono2, fax, " +
				"celular, correoelectronico, codigovendedor, rtn_cliente, es_ccp, cliente_experto_id, cliente_exclusivo_id, numero_factura_referencia, " +
				"codigoemisor_extrafinanciamiento, meses_extrafinanciamiento, ticketid, codigovendedor_aval, ccp_codigojefecomercial) values (:numerofactura, " +
				":sucursal, :tipofactura, :fechaemision, " +
				":codigocliente, :cuentacredito, :nombrecliente, :subtotal, :descuento, :impuesto, :total, :nula, :tipofacturacion, :ordencompra, " +
				":ordentrabajo, :carnetexoneracion, :tipodocumentoexonerado, :diascredito, :fechavencimiento, :numerocotizacion, :observaciones, " +
				":atencion, :formapago, :telefono1, :telefono2, :fax, :celular, :correoelectronico, :codigovendedor, :rtn_cliente, :es_ccp, " +
				":cliente_experto_id, :cliente_exclusivo_id, :numero_factura_referencia, :codigoemisor, :meses, :ticketid, :codigovendedor_aval, " +
				":ccp_codigojefecomercial)", ptTransaccion);
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.NumeroFactura;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.Parameters.Add("tipofactura", PgSqlType.Int).Value = this.TipoFactura;
			pscCommand.Parameters.Add("fechaemision", PgSqlType.TimeStamp).Value = this.FechaEmision;
			// Cliente and CuentaCredito must be set; AgregarRegistro always builds both, with an
			// empty account for a cash invoice.
			pscCommand.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = this.Cliente.CodigoCliente;
			pscCommand.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = this.CuentaCredito.CuentaCredito;
			pscCommand.Parameters.Add("nombrecliente", PgSqlType.VarChar).Value = this.NombreCliente;
			pscCommand.Parameters.Add("subtotal", PgSqlType.Numeric).Value = this.SubTotal;
			pscCommand.Parameters.Add("descuento", PgSqlType.Numeric).Value = this.Descuento;
			pscCommand.Parameters.Add("impuesto", PgSqlType.Numeric).Value = this.Impuesto;
			pscCommand.Parameters.Add("total", PgSqlType.Numeric).Value = this.Total;
			pscCommand.Parameters.Add("nula", PgSqlType.Boolean).Value = this.Nula;
			pscCommand.Parameters.Add("tipofacturacion", PgSqlType.VarChar).Value = this.TipoFacturacion;
			pscCommand.Parameters.Add("ordencompra", PgSqlType.VarChar).Value = this.OrdenCompra;
			pscCommand.Parameters.Add("ordentrabajo", PgSqlType.VarChar).Value = this.OrdenTrabajo;
			pscCommand.Parameters.Add("carnetexoneracion", PgSqlType.VarChar).Value = this.CarnetExoneracionImpuesto;
			pscCommand.Parameters.Add("tipodocumentoexonerado", PgSqlType.VarChar).Value = this.TipoDocumentoExonerado.ToString();
			pscCommand.Parameters.Add("diascredito", PgSqlType.Int).Value = this.DiasCredito;
			// The due date is the emission date plus DiasCredito days. For example, 30 days of
			// credit puts it 30 days after emission, and 0 leaves it equal to the emission date.
			pscCommand.Parameters.Add("fechavencimiento", PgSqlType.TimeStamp).Value = this.FechaEmision.AddDays(this.DiasCredito);
			pscCommand.Parameters.Add("numerocotizacion", PgSqlType.VarChar).Value = this.NumeroCotizacion;
			pscCommand.Parameters.Add("observaciones", PgSqlType.VarChar).Value = this.Observaciones;
			pscCommand.Parameters.Add("atencion", PgSqlType.VarChar).Value = this.Atencion;
			pscCommand.Parameters.Add("formapago", PgSqlType.Int).Value = this.FormaPago;
			pscCommand.Parameters.Add("telefono1", PgSqlType.VarChar).Value = this.Telefono1;
			pscCommand.Parameters.Add("telefono2", PgSqlType.VarChar).Value = this.Telefono2;
			pscCommand.Parameters.Add("fax", PgSqlType.VarChar).Value = this.Fax;
			pscCommand.Parameters.Add("celular", PgSqlType.VarChar).Value = this.Celular;
			pscCommand.Parameters.Add("correoelectronico", PgSqlType.VarChar).Value = this.CorreoElectronico;
			// The seller code comes from sCodigoVendedor, which the write-only CodigoVendedor
			// setter or a recovery fills.
			pscCommand.Parameters.Add("codigovendedor", PgSqlType.VarChar).Value = this.sCodigoVendedor;
			pscCommand.Parameters.Add("rtn_cliente", PgSqlType.VarChar).Value = this.RTN_Cliente;
			pscCommand.Parameters.Add("es_ccp", PgSqlType.Boolean).Value = this.Es_CCP;
			pscCommand.Parameters.Add("cliente_experto_id", PgSqlType.Int).Value = this.Cliente_Experto_ID;
			pscCommand.Parameters.Add("cliente_exclusivo_id", PgSqlType.Int).Value = this.Cliente_Exclusivo_ID;
			pscCommand.Parameters.Add("numero_factura_referencia", PgSqlType.VarChar).Value = this.Numero_Factura_Referencia;
			pscCommand.Parameters.Add("codigoemisor", PgSqlType.Int).Value = this.CodigoEmisorExtraFinanciamiento;
			pscCommand.Parameters.Add("meses", PgSqlType.Int).Value = this.NumMesesExtraF;
			// A missing ticket, or one with id 0 or less, is stored as NULL.
			pscCommand.Parameters.Add("ticketid", PgSqlType.Int).Value = this.TicketTeleventasAsociado?.TicketID > 0
				? (object)this.TicketTeleventasAsociado.TicketID : DBNull.Value;
			pscCommand.Parameters.Add("codigovendedor_aval", PgSqlType.VarChar).Value = this.CodigoVendedor_Aval;
			pscCommand.Parameters.Add("ccp_codigojefecomercial", PgSqlType.VarChar).Value = this.CCP_CodigoJefeComercial;
			pscCommand.ExecuteNonQuery();
			// The lines are written after the header, with the number drawn above and the branch.
			this.Detalle.Insertar(this.NumeroFactura, this.Sucursal, ptTransaccion);
			// Only a credit invoice, type 2, writes a charge movement for its total on the
			// account. The invoice number fills both numerodocumento and numerodocumentoref
			// through the one parameter.
			if (this.TipoFactura == 2)
			{
				pscCommand = this.Comando("insert into movimientosclientes (sucursal, numerodocumento, numerodocumentoref, tipodocumento, cuentacredito, " +
					"cargo, numeroorden, fecha, fechavencimiento) values (:sucursal, :numerofactura, :numerofactura, 'FACT', :cuentacredito, :total, " +
					":ordencompra, :fechaemision, :fechavencimiento)", ptTransaccion);
				pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
				pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.NumeroFactura;
				pscCommand.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = this.CuentaCredito.CuentaCredito;
				pscCommand.Parameters.Add("total", PgSqlType.Numeric).Value = this.Total;
				pscCommand.Parameters.Add("ordencompra", PgSqlType.VarChar).Value = this.OrdenCompra;
				pscCommand.Parameters.Add("fechaemision", PgSqlType.TimeStamp).Value = this.FechaEmision;
				// The Date type and .Date drop the time part, so the movement's due date is a
				// calendar day.
				pscCommand.Parameters.Add("fechavencimiento", PgSqlType.Date).Value = this.FechaEmision.AddDays(this.DiasCredito).Date;
				pscCommand.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Writes the void mark; a void also puts back in stock what the invoice took out and cancels its charge on the
		/// account with the opposite movement (ANU).
		/// </summary>
		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			// Only the nula column is written; other header values changed in memory stay unsaved.
			PgSqlCommand pscCommand = this.Comando("update facturas set nula = :nula where numerofactura = :numerofactura and sucursal = :sucursal",
				ptTransaccion);
			pscCommand.Parameters.Add("nula", PgSqlType.Boolean).Value = this.Nula;
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.NumeroFactura;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.ExecuteNonQuery();
			// The extra statements run only when the invoice is being voided; clearing Nula writes
			// the flag alone.
			if (this.Nula)
			{
				// Three statements run in one command, reusing the two parameters already bound.
				// The first subtracts, per product, the summed quantities of the invoice's FAC
				// inventory movements from the branch's stock. The second copies those movements
				// as ANU with negated quantities. The third copies each positive FACT charge on
				// the account as ANU with a negated charge.
				pscCommand.CommandText = "update inventarios i set existencia = i.existencia - m.cantidad from (select codigoproducto, sum(cantidad) as cantidad " +
					"from movimientosinventario where tipodocumento = 'FAC' and numerodocumento = :numerofactura and sucursal = :sucursal group by codigoproducto) m " +
					"where i.codigoproducto = m.codigoproducto and i.sucursal = :sucursal; insert into movimientosinventario (sucursal, codigoproducto, " +
					"tipodocumento, numerodocumento, cantidad) select sucursal, codigoproducto, 'ANU', numerodocumento, - cantidad from movimientosinventario " +
					"where tipodocumento = 'FAC' and numerodocumento = :numerofactura and sucursal = :sucursal; insert into movimientosclientes (sucursal, " +
					"numerodocumento, numerodocumentoref, tipodocumento, cuentacredito, cargo, numeroorden, fechavencimiento) select sucursal, numerodocumento, " +
					"numerodocumentoref, 'ANU', cuentacredito, - cargo, numeroorden, fechavencimiento from movimientosclientes where tipodocumento = 'FACT' " +
					"and numerodocumento = :numerofactura and sucursal = :sucursal and cargo > 0";
				pscCommand.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The column order is the contract for the reader indexes in Recuperar. The alias f is
		/// needed by the exists subquery, and the trailing space lets the where clause be appended
		/// directly.
		/// </summary>
		private const string CONSULTA = "select numerofactura, sucursal, tipofactura, es_ccp, fechaemision, codigocliente, cuentacredito, " +
			"nombrecliente, subtotal, descuento, total, nula, procesadocontablemente, ordentrabajoid, correlativo_generado, cliente_experto_id, " +
			"cliente_exclusivo_id, pagadaencaja, exists (select 1 from facturas_preanuladas p where p.numerofactura = f.numerofactura " +
			"and p.sucursal = f.sucursal), coalesce(rtn_cliente, ''), coalesce(ticketid, 0) from facturas f ";

		/// <summary>
		/// Filled only by Recuperar and read only through FuePagadaEnCaja.
		/// </summary>
		private bool bPagadaEnCaja;
		private FacturaDetalleCollection fdcDetalle;

		public DateTime FechaEmision { get; set; }
		public Cliente Cliente { get; set; }
		public ClienteCredito CuentaCredito { get; set; }
		public string NombreCliente { get; set; }
		public decimal SubTotal { get; set; }
		public decimal Descuento { get; set; }
		public decimal Total { get; set; }
		public bool Nula { get; set; }
		public bool ProcesadoContablemente { get; set; }
		public bool FacturaPreAnulada { get; set; }

		/// <summary>
		/// The workshop's work order the invoice was made for; 0 for none.
		/// </summary>
		public int OrdenTrabajoId { get; set; }

		/// <summary>
		/// Whether the invoice earned loyalty points for the expert (mechanic) or exclusive customer.
		/// </summary>
		public bool Correlativo_Generado { get; set; }
		public int Cliente_Experto_ID { get; set; }
		public int Cliente_Exclusivo_ID { get; set; }

		public FacturaDetalleCollection Detalle
		{
			// The collection is created on first read, so Recuperar can load lines into it without
			// setting it first.
			get { return this.fdcDetalle ?? (this.fdcDetalle = new FacturaDetalleCollection(this.pscConnection)); }
			set { this.fdcDetalle = value; }
		}

		public bool FuePagadaEnCaja()
		{
			return this.bPagadaEnCaja;
		}

		/// <summary>
		/// Marks the invoice void; SalvarBaseDatos writes it with what the void writes back.
		/// </summary>
		public void AnularFactura()
		{
			this.Nula = true;
			this.ModificarRegistro();
		}

		/// <summary>
		/// Writes the marked operation on the connection's open transaction.
		/// </summary>
		public bool SalvarBaseDatos()
		{
			// The cast picks the PgSqlTransaction overload; a bare null would be ambiguous with
			// SalvarBaseDatos(MonedaCambio).
			return this.SalvarBaseDatos((PgSqlTransaction)null);
		}

		/// <summary>
		/// Marks the invoice (of the branch last recovered) to be voided, with the reason and the employee who
		/// authorized it; false, with the error in Message, when it cannot be written.
		/// </summary>
		public bool PreAnularFactura(string psNumeroFactura, string psObservaciones, int piMotivoId, string psCodigoEmpleadoAutoriza)
		{
			// This runs straight on the connection, outside any transaction. The branch comes from
			// this.Sucursal, not from an argument, so it is the branch set by the last recovery.
			PgSqlCommand pscCommand = new PgSqlCommand("insert into facturas_preanuladas (numerofactura, sucursal, motivoid, observaciones, " +
				"codigoempleadoautoriza) values (:numerofactura, :sucursal, :motivoid, :observaciones, :codigoempleadoautoriza)", this.pscConnection);
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = psNumeroFactura.Trim();
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.Parameters.Add("motivoid", PgSqlType.Int).Value = piMotivoId;
			pscCommand.Parameters.Add("observaciones", PgSqlType.VarChar).Value = psObservaciones;
			pscCommand.Parameters.Add("codigoempleadoautoriza", PgSqlType.VarChar).Value = psCodigoEmpleadoAutoriza;
			try
			{
				pscCommand.ExecuteNonQuery();
				this.FacturaPreAnulada = true;
				return true;
			}
			catch (PgSqlException e)
			{
				this.Message = e.Message;
				return false;
			}
		}

		public string TipoFacturacion { get; set; }
		public string OrdenCompra { get; private set; }
		public string OrdenTrabajo { get; private set; }
		public string CarnetExoneracionImpuesto { get; private set; }
		public Tools.TipoDocumentosExonerados TipoDocumentoExonerado { get; private set; }
		public int DiasCredito { get; private set; }
		public decimal Impuesto { get; private set; }
		public string NumeroCotizacion { get; private set; }
		public string Observaciones { get; private set; }
		public string Atencion { get; private set; }
		public int FormaPago { get; private set; }
		public string Telefono1 { get; private set; }
		public string Telefono2 { get; private set; }
		public string Fax { get; private set; }
		public string Celular { get; private set; }
		public string CorreoElectronico { get; private set; }

		/// <summary>
		/// Sets up a new invoice of the customer (cash, type 1) or of the credit account (type 2) with its lines; an
		/// empty number takes the branch's next one when SalvarBaseDatos writes it.
		/// </summary>
		public void AgregarRegistro(string psNumeroFactura, string psSucursal, Cliente pCliente, ClienteCredito pCuentaCredito, string psNombreCliente,
			int piTipoFactura, string psOrdenCompra, string psOrdenTrabajo, string psCarnetExoneracion, Tools.TipoDocumentosExonerados pTipoDocumentoExonerado,
			DateTime pdFechaEmision, int piDiasCredito, decimal pdSubTotal, decimal pdDescuento, decimal pdImpuesto, decimal pdTotal,
			string psNumeroCotizacion, string psObservaciones, bool pbNula, string psAtencion, int piFormaPago, string psTelefono1, string psTelefono2,
			string psFax, string psCelular, string psCorreoElectronico, FacturaDetalleCollection pDetalle)
		{
			// Trim throws on a null number or branch. An empty number stays empty so that Insertar
			// draws the next one.
			this.NumeroFactura = psNumeroFactura.Trim();
			this.Sucursal = psSucursal.Trim();
			this.TipoFactura = piTipoFactura;
			// Type 2 takes both the customer code and the account from pCuentaCredito, which must
			// then be non-null. Any other type uses pCliente and an empty account.
			this.Cliente = new Cliente(this.pscConnection) { CodigoCliente = piTipoFactura == 2 ? pCuentaCredito.CodigoCliente : pCliente.CodigoCliente };
			this.CuentaCredito = new ClienteCredito(this.pscConnection) { CuentaCredito = piTipoFactura == 2 ? pCuentaCredito.CuentaCredito : "" };
			this.NombreCliente = psNombreCliente;
			this.OrdenCompra = psOrdenCompra;
			this.OrdenTrabajo = psOrdenTrabajo;
			this.CarnetExoneracionImpuesto = psCarnetExoneracion;
			this.TipoDocumentoExonerado = pTipoDocumentoExonerado;
			this.FechaEmision = pdFechaEmision;
			this.DiasCredito = piDiasCredito;
			this.SubTotal = pdSubTotal;
			this.Descuento = pdDescuento;
			this.Impuesto = pdImpuesto;
			this.Total = pdTotal;
			this.NumeroCotizacion = psNumeroCotizacion;
			this.Observaciones = psObservaciones;
			this.Nula = pbNula;
			this.Atencion = psAtencion;
			this.FormaPago = piFormaPago;
			this.Telefono1 = psTelefono1;
			this.Telefono2 = psTelefono2;
			this.Fax = psFax;
			this.Celular = psCelular;
			this.CorreoElectronico = psCorreoElectronico;
			// The given collection replaces any that the Detalle getter created earlier.
			this.fdcDetalle = pDetalle;
			this.OperacionSql = Tools.OperacionSql.Insert;
		}

		/// <summary>
		/// The customer's identification document, as in <c>tipo_documento_cliente</c>.
		/// </summary>
		public enum TipoIdentificacionCliente
		{
			Cedula = 1,
			RTN = 2,
			PIN_BB = 3,
			/// <summary>
			/// BBPIN is a second name for PIN_BB, the same value 3.
			/// </summary>
			BBPIN = PIN_BB
		}

		/// <summary>
		/// The kind of sale: normal or to a corporate customer.
		/// </summary>
		public enum Tipo_Factura_
		{
			NORMAL,
			CORPORATIVO,
			Credito,
			/// <summary>
			/// Consumidor_Final is a second name for NORMAL, value 0, so comparisons cannot tell
			/// the two apart.
			/// </summary>
			Consumidor_Final = NORMAL,
			CONTINGENCIA
		}

		/// <summary>
		/// Where the sale was made.
		/// </summary>
		public enum ORIGEN_FACTURACION
		{
			NORMAL,
			POR_TALLER_INTERNO,
			CORPORATIVO,
			AUTO_AVENIDA,
			Mostrador,
			EMAIL,
			WEB,
			CONTINGENCIA,
			TELEVENTAS
		}

		/// <summary>
		/// The fiscal authorization code (CAI) the invoice was printed under.
		/// </summary>
		public string DEI_CAI { get; set; }
		public string RTN_Cliente { get; set; }
		public string sCodigoVendedor { get; private set; }
		public string CodigoMecanico_Comision { get; private set; }
		public string DestinoFiscal { get; set; }
		public Tipo_Factura_ Tipo_Factura { get; set; }
		public ORIGEN_FACTURACION Origen_Facturacion { get; set; }
		public Televentas.Ticket TicketTeleventasAsociado { get; set; }
		public int CodigoEmisorExtraFinanciamiento { get; set; }
		public decimal TasaInteresExtraFinanciamientoComision { get; set; }
		public int NumMesesExtraF { get; set; }
		public string NumeroNotaCreditoAsociada { get; set; }

		public string NumeroOrdenCompra
		{
			get { return this.OrdenCompra; }
		}

		public Forma_Pago_ Forma_Pago
		{
			// The cast is unchecked, so a stored value other than 1 to 4 comes back as an unnamed
			// Forma_Pago_ value.
			get { return (Forma_Pago_)this.FormaPago; }
			set { this.FormaPago = (int)value; }
		}

		public string CodigoVendedor
		{
			// This is write-only; the value is read back through sCodigoVendedor.
			set { this.sCodigoVendedor = value; }
		}

		/// <summary>
		/// The header values of an invoice recovered that an exchange/return takes over.
		/// </summary>
		private void RecuperarDatosCambioDevolucion()
		{
			// This is a second query on the same number and branch. It fills the header values
			// that AgregarRegistro would otherwise set, which the exchange or return flow needs.
			PgSqlCommand pscCommand = new PgSqlCommand("select coalesce(cai, ''), coalesce(rtn_cliente, ''), coalesce(codigovendedor, ''), " +
				"coalesce((select codigomecanico from comisionmecanicos where numerofactura = :numerofactura), ''), coalesce(tipofacturacion, ''), " +
				"carnetexoneracion, ordencompra, formapago, diascredito, impuesto, atencion, telefono1, telefono2, fax, celular, correoelectronico, " +
				"observaciones from facturas " +
				"where numerofactura = :numerofactura and sucursal = :sucursal", this.pscConnection);
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.NumeroFactura;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				// With no row, these properties keep their earlier values.
				if (pdrReader.Read())
				{
					this.DEI_CAI = pdrReader.GetString(0).Trim();
					this.RTN_Cliente = pdrReader.GetString(1).Trim();
					this.sCodigoVendedor = pdrReader.GetString(2).Trim();
					this.CodigoMecanico_Comision = pdrReader.GetString(3).Trim();
					this.TipoFacturacion = pdrReader.GetString(4).Trim();
					this.CarnetExoneracionImpuesto = pdrReader.GetString(5).Trim();
					this.OrdenCompra = pdrReader.GetString(6).Trim();
					this.FormaPago = pdrReader.GetInt32(7);
					this.DiasCredito = pdrReader.GetInt32(8);
					this.Impuesto = pdrReader.GetDecimal(9);
					this.Atencion = pdrReader.GetString(10);
					this.Telefono1 = pdrReader.GetString(11);
					this.Telefono2 = pdrReader.GetString(12);
					this.Fax = pdrReader.GetString(13);
					this.Celular = pdrReader.GetString(14);
					this.CorreoElectronico = pdrReader.GetString(15);
					this.Observaciones = pdrReader.GetString(16);
				}
			}
			finally
			{
				pdrReader.Close();
			}
		}

		/// <summary>
		/// A credit invoice's charge on the account is written with the invoice itself.
		/// </summary>
		public void InicializarClaseMovimientoClienteCredito()
		{
		}

		public bool SalvarBaseDatos(MonedaCambio pMonedaCambio)
		{
			return this.SalvarBaseDatos();
		}

		/// <summary>
		/// Links the invoice to the credit note given with it.
		/// </summary>
		public void UpdateFactura_NotaCreditoAsociada()
		{
			// This runs straight on the connection, outside any transaction, and writes
			// NumeroNotaCreditoAsociada as it stands, null included.
			PgSqlCommand pscCommand = new PgSqlCommand("update facturas set numeronotacreditoasociada = :numeronota " +
				"where numerofactura = :numerofactura and sucursal = :sucursal", this.pscConnection);
			pscCommand.Parameters.Add("numeronota", PgSqlType.VarChar).Value = this.NumeroNotaCreditoAsociada;
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.NumeroFactura;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Gives the loyalty customer of a credit invoice the points of its total (one a currency unit) less those given.
		/// </summary>
		public void Revisar_Actualiza_Puntos_Lealtad_Factura_Credito_Cuenta_Acumula_Puntos(int piPuntosDados, ref PgSqlConnection pConnection)
		{
			// An exclusive customer takes priority over an expert. For example, exclusive 0 and
			// expert 15 award the points to 15.
			int iCliente = this.Cliente_Exclusivo_ID > 0 ? this.Cliente_Exclusivo_ID : this.Cliente_Experto_ID;
			// Nothing is written without a loyalty customer or for any invoice that is not credit,
			// type 2.
			if (iCliente <= 0 || this.TipoFactura != 2)
			{
				return;
			}
			PgSqlCommand pscCommand = new PgSqlCommand("insert into lealtad.movimientos_puntos (clienteid, numerodocumento, tipodocumento, concepto, " +
				"puntos, sucursal) values (:clienteid, :numerodocumento, 'FACT', 'COMPRA', :puntos, :sucursal)", pConnection);
			pscCommand.Parameters.Add("clienteid", PgSqlType.Int).Value = iCliente;
			pscCommand.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = this.NumeroFactura;
			// The cast drops the decimals before the subtraction. For example, a total of 1234.99
			// with 200 points already given writes 1234 - 200 = 1034.
			pscCommand.Parameters.Add("puntos", PgSqlType.Int).Value = (int)this.Total - piPuntosDados;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// How the invoice is paid, as the header's payment form: cash, cheque, card or extra financing.
		/// </summary>
		public enum Forma_Pago_
		{
			Efectivo = 1,
			Cheque = 2,
			Tarjeta = 3,
			ACREDITO = 4
		}

		/// <summary>
		/// The fiscal series the invoice is numbered in.
		/// </summary>
		public enum Tipo_Facturacion_
		{
			N
		}

		public Tipo_Facturacion_ Tipo_Facturacion { get; set; }

		/// <summary>
		/// The customer's identification on the fiscal document: its name, number and kind (TipoIdentificacionCliente).
		/// </summary>
		public string CambiosFiscales_NombreyApellidoCliente { get; set; }
		public string CambiosFiscales_NumeroIdentificacionCliente { get; set; }
		public int CambiosFiscales_TipoDocumentoCliente { get; set; }

		/// <summary>
		/// A re-invoice of a pre-voided invoice (Numero_Factura_Referencia).
		/// </summary>
		public bool Es_Refactura { get; set; }
		public string Numero_Factura_Referencia { get; set; }

		/// <summary>
		/// A short-term credit (CCP) invoice's guarantor seller and the commercial head who signed it.
		/// </summary>
		public string CodigoVendedor_Aval { get; set; }
		public string CCP_CodigoJefeComercial { get; set; }

		/// <summary>
		/// The new billing screen's invoice: as AgregarRegistro, with the e-mail, the order, the extra financing and the
		/// customer's web user.
		/// </summary>
		public void AgregarRegistro(string psNumeroFactura, string psSucursal, Cliente pCliente, ClienteCredito pCuentaCredito, string psNombreCliente,
			int piTipoFactura, string psOrdenCompra, string psOrdenTrabajo, string psCarnetExoneracion, Tools.TipoDocumentosExonerados pTipoDocumentoExonerado,
			DateTime pdFechaEmision, int piDiasCredito, decimal pdSubTotal, decimal pdDescuento, decimal pdImpuesto, decimal pdTotal,
			string psNumeroCotizacion, string psObservaciones, bool pbNula, string psAtencion, int piFormaPago, string psTelefono1, string psTelefono2,
			string psFax, string psCelular, string psCorreoElectronico, string psEmail, string psNumeroPedido, string psNumeroPedidoReferenciaInterna,
			int piNumMesesExtraF, int piCodigoEmisorExtraF, string psUsuarioCliente, string psPasswordUsuarioCliente, FacturaDetalleCollection pDetalle)
		{
			// psEmail is used as the e-mail only when psCorreoElectronico is null or empty.
			this.AgregarRegistro(psNumeroFactura, psSucursal, pCliente, pCuentaCredito, psNombreCliente, piTipoFactura, psOrdenCompra, psOrdenTrabajo,
				psCarnetExoneracion, pTipoDocumentoExonerado, pdFechaEmision, piDiasCredito, pdSubTotal, pdDescuento, pdImpuesto, pdTotal,
				psNumeroCotizacion, psObservaciones, pbNula, psAtencion, piFormaPago, psTelefono1, psTelefono2, psFax, psCelular,
				string.IsNullOrEmpty(psCorreoElectronico) ? psEmail : psCorreoElectronico, pDetalle);
			// Type 2 becomes Credito, and every other type becomes Consumidor_Final.
			this.Tipo_Factura = piTipoFactura == 2 ? Tipo_Factura_.Credito : Tipo_Factura_.Consumidor_Final;
			this.NumMesesExtraF = piNumMesesExtraF;
			this.CodigoEmisorExtraFinanciamiento = piCodigoEmisorExtraF;
		}

		/// <summary>
		/// Whether the identification the fiscal rules ask for is there: above the amount a final consumer may be billed
		/// without it (appSettings MontoMaximoConsumidorFinal), a name and a number; a message says what is missing. The
		/// name and number become the invoice's fiscal name and RTN.
		/// </summary>
		public bool ValidarRequisitosDEI(decimal pdMonto, string psIdentificacion, object pTipoIdentificacion, string psNombre)
		{
			// A missing setting falls back to 10000. The value is parsed with invariant culture,
			// so it must use a dot for decimals whatever the machine's culture is.
			decimal dMaximo = Convert.ToDecimal(System.Configuration.ConfigurationManager.AppSettings["MontoMaximoConsumidorFinal"] ?? "10000",
				System.Globalization.CultureInfo.InvariantCulture);
			this.CambiosFiscales_NumeroIdentificacionCliente = (psIdentificacion ?? "").Trim();
			// A null or DBNull identification kind is stored as 0.
			this.CambiosFiscales_TipoDocumentoCliente = pTipoIdentificacion == null || pTipoIdentificacion == DBNull.Value ? 0 : Convert.ToInt32(pTipoIdentificacion);
			this.CambiosFiscales_NombreyApellidoCliente = (psNombre ?? "").Trim();
			// The name and RTN are replaced before the check, so they change even when false is
			// returned.
			this.NombreCliente = this.CambiosFiscales_NombreyApellidoCliente;
			this.RTN_Cliente = this.CambiosFiscales_NumeroIdentificacionCliente;
			// For example, with the default limit, an amount of 12000 with a blank name or number
			// shows the message and returns false. An amount of exactly 10000 passes without
			// identification.
			if (pdMonto > dMaximo && (this.CambiosFiscales_NumeroIdentificacionCliente == "" || this.CambiosFiscales_NombreyApellidoCliente == ""))
			{
				System.Windows.Forms.MessageBox.Show("Una factura de más de " + dMaximo.ToString("#,##0.00") + " necesita el nombre y la identificación del cliente.",
					"Requisitos fiscales", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Whether a pre-voided invoice may be billed again: not re-invoiced yet and not from a work order.
		/// </summary>
		public bool PermitirRefacturacion()
		{
			// This counts the invoices that name this one as their reference; any such invoice
			// means it was already re-invoiced.
			PgSqlCommand pscCommand = new PgSqlCommand("select count(*) from facturas where numero_factura_referencia = :numerofactura", this.pscConnection);
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.NumeroFactura;
			// Both conditions must hold: no earlier re-invoice and OrdenTrabajoId 0.
			return Convert.ToInt32(pscCommand.ExecuteScalar()) == 0 && this.OrdenTrabajoId == 0;
		}

		/// <summary>
		/// Whether the invoice and its lines stand in the database, inside the transaction that wrote them.
		/// </summary>
		public bool ValidadFacturaGrabacion(ref PgSqlConnection pConnection)
		{
			// Only the lines are counted, on the connection given; a single line for this number
			// and branch gives true.
			PgSqlCommand pscCommand = new PgSqlCommand("select count(*) from facturasdetalle where numerofactura = :numerofactura and sucursal = :sucursal",
				pConnection);
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.NumeroFactura;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			return Convert.ToInt32(pscCommand.ExecuteScalar()) > 0;
		}

		/// <summary>
		/// The loyalty workshop of the expert customer billed, and its id.
		/// </summary>
		public global::Core.Lealtad.Clases.TallerClienteExperto TallerClienteExpertoLealtad { get; set; }
		public int TallerID_Experto { get; set; }

		/// <summary>
		/// The prints of the invoice made so far.
		/// </summary>
		public int Cantidad_Impresiones_Con_Exito
		{
			get
			{
				PgSqlCommand pscCommand = new PgSqlCommand("select cantidad_impresiones from facturas where numerofactura = :numerofactura and sucursal = :sucursal",
					this.pscConnection);
				pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.NumeroFactura;
				pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
				// With no matching row, ExecuteScalar gives null, which ?? turns into 0 prints.
				return Convert.ToInt32(pscCommand.ExecuteScalar() ?? 0);
			}
		}
	}
}
