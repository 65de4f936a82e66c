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
		private readonly Producto pProducto;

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
		/// A line of its own, outside a quote's table, for a collection to take with Add.
		/// </summary>
		public CotizacionDetalle(PgSqlConnection pConnection) : this(pConnection, new CotizacionDetalleCollection(pConnection).GetTable().NewRow())
		{
		}

		/// <summary>
		/// Sets up the line of the product; pdDescuento is the discount on each unit.
		/// </summary>
		public void AgregarRegistro(string psNumeroCotizacion, string psSucursal, Producto pProducto, int piCantidad, decimal pdDescuento,
			decimal pdPrecioVenta, string psDescripcion, int piTipoPrecioAcordado, decimal pdCostoProductoEspecial)
		{
			this.drFila["numerocotizacion"] = psNumeroCotizacion;
			this.drFila["sucursal"] = psSucursal;
			this.drFila["codigoproducto"] = pProducto.CodigoProducto;
			this.drFila["descripcion"] = psDescripcion;
			this.Sucursal = psSucursal;
			this.Cantidad = piCantidad;
			this.PrecioVenta = pdPrecioVenta;
			this.PrecioVentaOriginal = pdPrecioVenta;
			this.Descuento = pdDescuento;
			this.OperacionSql = Tools.OperacionSql.Insert;
		}
	}
}
