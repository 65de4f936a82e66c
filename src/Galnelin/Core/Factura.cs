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
			return this.Recuperar(SELECT + "where numerofactura = :numerofactura order by sucursal limit 1", psNumeroFactura, null);
		}

		public bool RecuperarRegistro(string psNumeroFactura, string psSucursal)
		{
			return this.Recuperar(SELECT + "where numerofactura = :numerofactura and sucursal = :sucursal", psNumeroFactura, psSucursal);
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
					this.FechaEmision = pdrReader.GetDateTime(4);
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
					this.FacturaPreAnulada = pdrReader.GetBoolean(18);
				}
			}
			finally
			{
				pdrReader.Close();
			}
			if (this.Recuperado)
			{
				this.Detalle.RecuperarDetalle(this.NumeroFactura, this.Sucursal);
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
			PgSqlCommand pscCommand = this.Comando("update facturas set nula = :nula where numerofactura = :numerofactura and sucursal = :sucursal",
				ptTransaccion);
			pscCommand.Parameters.Add("nula", PgSqlType.Boolean).Value = this.Nula;
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.NumeroFactura;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.ExecuteNonQuery();
		}

		private const string SELECT = "select numerofactura, sucursal, tipofactura, es_ccp, fechaemision, codigocliente, cuentacredito, " +
			"nombrecliente, subtotal, descuento, total, nula, procesadocontablemente, ordentrabajoid, correlativo_generado, cliente_experto_id, " +
			"cliente_exclusivo_id, pagadaencaja, exists (select 1 from facturas_preanuladas p where p.numerofactura = f.numerofactura " +
			"and p.sucursal = f.sucursal) from facturas f ";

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
			get { return this.fdcDetalle ?? (this.fdcDetalle = new FacturaDetalleCollection(this.pscConnection)); }
		}

		public bool FuePagadaEnCaja()
		{
			return this.bPagadaEnCaja;
		}

		/// <summary>
		/// Marks the invoice void; SalvarBaseDatos writes it.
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
			return this.SalvarBaseDatos(null);
		}

		/// <summary>
		/// Marks the invoice (of the branch last recovered) to be voided, with the reason and the employee who
		/// authorized it; false, with the error in Message, when it cannot be written.
		/// </summary>
		public bool PreAnularFactura(string psNumeroFactura, string psObservaciones, int piMotivoId, string psCodigoEmpleadoAutoriza)
		{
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

		/// <summary>
		/// The customer's identification document, as in <c>tipo_documento_cliente</c>.
		/// </summary>
		public enum TipoIdentificacionCliente
		{
			Cedula = 1,
			RTN = 2
		}
	}
}
