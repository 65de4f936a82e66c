using System;
using System.Data;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A line of a quote, table <c>cotizacionesdetalle</c>: it reads and writes its row of the collection's table, so
	/// the grid showing the table and the line stay in step.
	/// </summary>
	public class CotizacionDetalle : DetalleVenta
	{
		private readonly DataRow drFila;
		private Producto pProducto;

		public CotizacionDetalle(PgSqlConnection pConnection, DataRow pFila) : base(pConnection)
		{
			this.drFila = pFila;
			this.pProducto = new Producto(pConnection);
		}

		public DataRow Fila
		{
			get { return this.drFila; }
		}

		public Producto Producto
		{
			get { return this.pProducto; }
			set { this.pProducto = value; }
		}

		public bool Oferta { get; set; }

		public int Cantidad
		{
			get { return Convert.ToInt32(this.drFila["cantidad"]); }
			set { this.drFila["cantidad"] = value; }
		}

		public override decimal PrecioVenta
		{
			get { return Convert.ToDecimal(this.drFila["precioventa"]); }
			set { this.drFila["precioventa"] = value; }
		}

		public override decimal Descuento
		{
			get { return Convert.ToDecimal(this.drFila["descuento"]); }
			set { this.drFila["descuento"] = value; }
		}

		/// <summary>
		/// Quantity by price, before the discount.
		/// </summary>
		public decimal CalcularTotal()
		{
			return this.Cantidad * this.PrecioVenta;
		}

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			PgSqlCommand pscCommand = this.Comando("insert into cotizacionesdetalle (numerocotizacion, sucursal, codigoproducto, descripcion, cantidad, " +
				"precioventa, descuento) values (:numerocotizacion, :sucursal, :codigoproducto, :descripcion, :cantidad, :precioventa, :descuento) " +
				"returning numerotransaccion", ptTransaccion);
			pscCommand.Parameters.Add("numerocotizacion", PgSqlType.VarChar).Value = this.drFila["numerocotizacion"];
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = Convert.ToString(this.drFila["codigoproducto"]).Trim();
			pscCommand.Parameters.Add("descripcion", PgSqlType.VarChar).Value = this.drFila["descripcion"];
			pscCommand.Parameters.Add("cantidad", PgSqlType.Numeric).Value = this.Cantidad;
			pscCommand.Parameters.Add("precioventa", PgSqlType.Numeric).Value = this.PrecioVenta;
			pscCommand.Parameters.Add("descuento", PgSqlType.Numeric).Value = this.Descuento;
			this.drFila["numerotransaccion"] = pscCommand.ExecuteScalar();
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// A line on a row of its own, as the invoice-line grid works one before it reaches the table.
		/// </summary>
		public CotizacionDetalle(PgSqlConnection pConnection) : this(pConnection, new CotizacionDetalleCollection(pConnection).GetTable().NewRow())
		{
		}

		public CotizacionDetalle(ref PgSqlConnection pConnection) : this(pConnection)
		{
		}

		public string NumeroCotizacion
		{
			get { return Convert.ToString(this.drFila["numerocotizacion"]); }
			set { this.drFila["numerocotizacion"] = value; }
		}

		public int NumeroTransaccion
		{
			get { return this.drFila["numerotransaccion"] == DBNull.Value ? 0 : Convert.ToInt32(this.drFila["numerotransaccion"]); }
			set { this.drFila["numerotransaccion"] = value; }
		}

		/// <summary>
		/// The price list agreed with the customer for the product.
		/// </summary>
		public int TipoPrecioAcordado { get; set; }
		public bool EsProductoPromocional { get; set; }

		/// <summary>
		/// What a special product cost, for the whole line.
		/// </summary>
		public decimal Costo_Producto_Especial { get; set; }

		public string dDescripcion
		{
			set { this.drFila["descripcion"] = value; }
		}

		/// <summary>
		/// Sets up the line of a product; the promotions it took go in objeto_detalle_promo.
		/// </summary>
		public void AgregarRegistro(string psNumeroCotizacion, string psSucursal, Producto pProducto, int piCantidad, decimal pdDescuento, decimal pdPrecioVenta,
			string psDescripcion, int piTipoPrecioAcordado, object pObjetoDetallePromo, decimal pdCostoProductoEspecial)
		{
			this.NumeroCotizacion = psNumeroCotizacion;
			this.Sucursal = psSucursal;
			this.drFila["sucursal"] = psSucursal;
			this.pProducto = pProducto;
			this.drFila["codigoproducto"] = pProducto.CodigoProducto;
			this.Cantidad = piCantidad;
			this.Descuento = pdDescuento;
			this.PrecioVenta = pdPrecioVenta;
			this.dDescripcion = psDescripcion;
			this.TipoPrecioAcordado = piTipoPrecioAcordado;
			this.Costo_Producto_Especial = pdCostoProductoEspecial;
			this.OperacionSql = Tools.OperacionSql.Insert;
		}

		/// <summary>
		/// Sets up the line of a product that took no promotion.
		/// </summary>
		public void AgregarRegistro(string psNumeroCotizacion, string psSucursal, Producto pProducto, int piCantidad, decimal pdDescuento, decimal pdPrecioVenta,
			string psDescripcion, int piTipoPrecioAcordado, decimal pdCostoProductoEspecial)
		{
			this.AgregarRegistro(psNumeroCotizacion, psSucursal, pProducto, piCantidad, pdDescuento, pdPrecioVenta, psDescripcion, piTipoPrecioAcordado, null,
				pdCostoProductoEspecial);
		}
	}
}
