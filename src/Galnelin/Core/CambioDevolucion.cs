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
			PgSqlCommand pscCommand = new PgSqlCommand("select numerodocumento, sucursal, fechaemision, subtotal, descuento, impuesto, total, " +
				"coalesce(numerodocumentoref, ''), tipodocumentoref, tipofactura, coalesce(rtn_cliente, ''), cliente_experto_id, cliente_exclusivo_id " +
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
					this.NumeroDocumentoRef = pdrReader.GetString(7).Trim();
					this.TipoDocumentoRef = pdrReader.GetInt32(8);
					this.TipoFactura = pdrReader.GetInt32(9);
					this.rtn_cliente = pdrReader.GetString(10).Trim();
					this.ClienteExperto = pdrReader.GetInt32(11);
					this.ClienteExclusivo = pdrReader.GetInt32(12);
				}
			}
			finally
			{
				pdrReader.Close();
			}
			if (this.Recuperado)
			{
				this.Detalle.RecuperarDetalle(this.NumeroDocumento, this.Sucursal);
				this.NumeroFacturaOrigen = this.NumeroDocumentoRef;
				if (this.TipoDocumentoRef == 2)
				{
					CambioDevolucion cdAnterior = new CambioDevolucion(this.pscConnection);
					if (cdAnterior.RecuperarRegistro(this.NumeroDocumentoRef, this.Sucursal))
					{
						this.NumeroFacturaOrigen = cdAnterior.NumeroFacturaOrigen;
					}
				}
			}
			return this.Recuperado;
		}

		/// <summary>
		/// Writes the exchange/return under the number given, or the branch's next one, and its lines.
		/// </summary>
		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			if (string.IsNullOrEmpty(this.NumeroDocumento))
			{
				this.NumeroDocumento = Tools.SiguienteNumero(this.pscConnection, ptTransaccion, "", this.Sucursal, "CD");
			}
			PgSqlCommand pscCommand = this.Comando("insert into cambiosdevoluciones (numerodocumento, sucursal, numerodocumentoref, tipodocumentoref, " +
				"opcion, fechaemision, subtotal, descuento, impuesto, total, codigovendedor, certificado, tipofacturacion, tipofactura, nombrecliente, " +
				"rtn_cliente, empleadoautoriza, motivoid, observaciones, cliente_experto_id, cliente_exclusivo_id) values (:numerodocumento, :sucursal, " +
				":numerodocumentoref, :tipodocumentoref, :opcion, :fechaemision, :subtotal, :descuento, :impuesto, :total, :codigovendedor, :certificado, " +
				":tipofacturacion, :tipofactura, :nombrecliente, :rtn_cliente, :empleadoautoriza, :motivoid, :observaciones, :cliente_experto_id, " +
				":cliente_exclusivo_id)", ptTransaccion);
			pscCommand.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = this.NumeroDocumento;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.Parameters.Add("numerodocumentoref", PgSqlType.VarChar).Value = this.NumeroDocumentoRef;
			pscCommand.Parameters.Add("tipodocumentoref", PgSqlType.Int).Value = this.TipoDocumentoRef;
			pscCommand.Parameters.Add("opcion", PgSqlType.Int).Value = this.iOpcion;
			pscCommand.Parameters.Add("fechaemision", PgSqlType.TimeStamp).Value = this.FechaEmision;
			pscCommand.Parameters.Add("subtotal", PgSqlType.Numeric).Value = this.SubTotal;
			pscCommand.Parameters.Add("descuento", PgSqlType.Numeric).Value = this.Descuento;
			pscCommand.Parameters.Add("impuesto", PgSqlType.Numeric).Value = this.Impuesto;
			pscCommand.Parameters.Add("total", PgSqlType.Numeric).Value = this.Total;
			pscCommand.Parameters.Add("codigovendedor", PgSqlType.VarChar).Value = this.sCodigoVendedor;
			pscCommand.Parameters.Add("certificado", PgSqlType.Boolean).Value = this.bCertificado;
			pscCommand.Parameters.Add("tipofacturacion", PgSqlType.VarChar).Value = this.sTipoFacturacion;
			pscCommand.Parameters.Add("tipofactura", PgSqlType.Int).Value = this.TipoFactura;
			pscCommand.Parameters.Add("nombrecliente", PgSqlType.VarChar).Value = this.sNombreCliente;
			pscCommand.Parameters.Add("rtn_cliente", PgSqlType.VarChar).Value = this.rtn_cliente;
			pscCommand.Parameters.Add("empleadoautoriza", PgSqlType.VarChar).Value = this.sEmpleadoAutoriza;
			pscCommand.Parameters.Add("motivoid", PgSqlType.Int).Value = this.iMotivo;
			pscCommand.Parameters.Add("observaciones", PgSqlType.VarChar).Value = (object)this.sObservaciones ?? DBNull.Value;
			pscCommand.Parameters.Add("cliente_experto_id", PgSqlType.Int).Value = this.ClienteExperto;
			pscCommand.Parameters.Add("cliente_exclusivo_id", PgSqlType.Int).Value = this.ClienteExclusivo;
			pscCommand.ExecuteNonQuery();
			Iterator iDetalle = new Iterator(this.cddcDetalle);
			for (CambioDevolucionDetalle cddLinea = (CambioDevolucionDetalle)iDetalle.First(); cddLinea != null; cddLinea = (CambioDevolucionDetalle)iDetalle.Next())
			{
				cddLinea.NumeroDocumento = this.NumeroDocumento;
				cddLinea.Sucursal = this.Sucursal;
				cddLinea.OperacionSql = Tools.OperacionSql.Insert;
				if (!cddLinea.SalvarBaseDatos(ptTransaccion))
				{
					throw new GalnelinException(cddLinea.Message);
				}
			}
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

		private int iOpcion;
		private string sCodigoVendedor;
		private bool bCertificado;
		private string sTipoFacturacion;
		private string sNombreCliente;
		private string sEmpleadoAutoriza;
		private int iMotivo;
		private string sObservaciones;

		public string rtn_cliente { get; set; }
		public int ClienteExperto { get; set; }
		public int ClienteExclusivo { get; set; }
		public string NumeroDocumentoRef { get; private set; }

		/// <summary>
		/// 1 when the exchange/return refers to an invoice, 2 to an earlier exchange/return.
		/// </summary>
		public int TipoDocumentoRef { get; private set; }

		/// <summary>
		/// 1 credit, 2 cash, as the invoice returned.
		/// </summary>
		public int TipoFactura { get; private set; }

		/// <summary>
		/// The invoice the chain of exchanges/returns goes back to.
		/// </summary>
		public string NumeroFacturaOrigen { get; private set; }

		public PgSqlConnection Connection
		{
			set { this.pscConnection = value; }
		}

		/// <summary>
		/// Sets up a new exchange/return of the reference document with its lines; an empty number takes the branch's
		/// next one when SalvarBaseDatos writes it.
		/// </summary>
		public void AgregarRegistro(string psNumeroDocumento, string psSucursal, string psNumeroDocumentoRef, int piOpcion, DateTime pdtFecha,
			decimal pdSubTotal, decimal pdDescuento, decimal pdImpuesto, decimal pdTotal, string psCodigoVendedor, CambioDevolucionDetalleCollection pDetalle,
			bool pbCertificado, string psTipoFacturacion, int piTipoFactura, string psNombreCliente, string psRTN, string psEmpleadoAutoriza, int piMotivo,
			string psObservaciones)
		{
			this.NumeroDocumento = psNumeroDocumento.Trim();
			this.Sucursal = psSucursal.Trim();
			this.NumeroDocumentoRef = psNumeroDocumentoRef.Trim();
			Factura fFactura = new Factura(ref this.pscConnection);
			this.TipoDocumentoRef = fFactura.RecuperarRegistro(this.NumeroDocumentoRef, this.Sucursal) ? 1 : 2;
			this.iOpcion = piOpcion;
			this.FechaEmision = pdtFecha;
			this.SubTotal = pdSubTotal;
			this.Descuento = pdDescuento;
			this.Impuesto = pdImpuesto;
			this.Total = pdTotal;
			this.sCodigoVendedor = psCodigoVendedor.Trim();
			this.cddcDetalle = pDetalle;
			this.bCertificado = pbCertificado;
			this.sTipoFacturacion = psTipoFacturacion;
			this.TipoFactura = piTipoFactura;
			this.sNombreCliente = psNombreCliente;
			this.sEmpleadoAutoriza = psEmpleadoAutoriza;
			this.iMotivo = piMotivo;
			this.sObservaciones = psObservaciones;
			this.OperacionSql = Tools.OperacionSql.Insert;
		}

		/// <summary>
		/// Takes back from the loyalty customer of the exchange/return the points given.
		/// </summary>
		public void Revisar_Actualiza_Puntos_Lealtad_Factura_Credito_Cuenta_Acumula_Puntos(int piPuntos)
		{
			int iCliente = this.ClienteExclusivo > 0 ? this.ClienteExclusivo : this.ClienteExperto;
			if (iCliente <= 0 || piPuntos == 0)
			{
				return;
			}
			PgSqlCommand pscCommand = new PgSqlCommand("insert into lealtad.movimientos_puntos (clienteid, numerodocumento, tipodocumento, concepto, " +
				"puntos, sucursal) values (:clienteid, :numerodocumento, 'C/D', 'DEVOLUCION', :puntos, :sucursal)", this.pscConnection);
			pscCommand.Parameters.Add("clienteid", PgSqlType.Int).Value = iCliente;
			pscCommand.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = this.NumeroDocumento;
			pscCommand.Parameters.Add("puntos", PgSqlType.Int).Value = -piPuntos;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.ExecuteNonQuery();
		}
	}
}
