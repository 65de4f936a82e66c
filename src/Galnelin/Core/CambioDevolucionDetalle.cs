/*
 * Writes and reads one line of an exchange/return and checks or records how much of a line has
 * been returned. Insertar is run by the header's Insertar inside its transaction and stores the
 * line number the database generates; RecuperarRegistro loads a line and then its product; the
 * quantity methods hand this table's name to CantidadesDevueltas.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A line of an exchange/return, table <c>cambiosdevolucionesdetalle</c>.
	/// </summary>
	public class CambioDevolucionDetalle : DetalleVenta
	{
		public CambioDevolucionDetalle(PgSqlConnection pConnection) : base(pConnection)
		{
			// Starts with an empty product and an empty transaction type rather than null; callers
			// replace the product with the one the line is for.
			this.Producto = new Producto(pConnection);
			this.TipoTransaccion = "";
		}

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			// returning numerotransaccion hands back the number the database gives the row, which
			// ExecuteScalar reads into NumeroTransaccion.
			PgSqlCommand pscCommand = this.Comando("insert into cambiosdevolucionesdetalle (numerodocumento, sucursal, codigoproducto, descripcion, " +
				"cantidad, precioventa, descuento, tipotransaccion, costo_producto_especial) values (:numerodocumento, :sucursal, :codigoproducto, " +
				":descripcion, :cantidad, :precioventa, :descuento, :tipotransaccion, :costo) returning numerotransaccion", ptTransaccion);
			pscCommand.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = this.NumeroDocumento;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			// Code and description come from the attached Producto, not from fields of the line.
			pscCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = this.Producto.CodigoProducto;
			pscCommand.Parameters.Add("descripcion", PgSqlType.VarChar).Value = this.Producto.Descripcion;
			pscCommand.Parameters.Add("cantidad", PgSqlType.Numeric).Value = this.Cantidad;
			pscCommand.Parameters.Add("precioventa", PgSqlType.Numeric).Value = this.PrecioVenta;
			pscCommand.Parameters.Add("descuento", PgSqlType.Numeric).Value = this.Descuento;
			pscCommand.Parameters.Add("tipotransaccion", PgSqlType.Char).Value = this.TipoTransaccion;
			pscCommand.Parameters.Add("costo", PgSqlType.Numeric).Value = this.Costo_Producto_Especial;
			this.NumeroTransaccion = Convert.ToInt32(pscCommand.ExecuteScalar());
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		public CambioDevolucionDetalle(ref PgSqlConnection pConnection) : this(pConnection)
		{
		}

		public int NumeroTransaccion { get; set; }
		public string NumeroDocumento { get; set; }
		public Producto Producto { get; set; }
		/// <summary>
		/// Whole units only; RecuperarRegistro converts the stored numeric with Convert.ToInt32,
		/// which rounds halves to even, so 2.5 becomes 2.
		/// </summary>
		public int Cantidad { get; set; }

		/// <summary>
		/// 'D' for a line returned, 'S' for one taken in exchange.
		/// </summary>
		public string TipoTransaccion { get; set; }

		public decimal Costo_Producto_Especial { get; set; }
		public bool Oferta { get; set; }

		/// <summary>
		/// Quantity by price, less the line's discount.
		/// </summary>
		public decimal CalcularTotal()
		{
			// Math.Round here rounds halves to even: 1 × 10.125 − 0 gives 10.125, returned as
			// 10.12, and 3 × 20.00 − 5.00 gives 55.00.
			return Math.Round(this.Cantidad * this.PrecioVenta - this.Descuento, 2);
		}

		/// <summary>
		/// Loads the line of the exchange/return by its transaction number.
		/// </summary>
		public bool RecuperarRegistro(int piNumeroTransaccion, string psNumeroDocumento, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select numerotransaccion, numerodocumento, codigoproducto, cantidad, precioventa, descuento, " +
				"tipotransaccion, costo_producto_especial from cambiosdevolucionesdetalle " +
				"where numerotransaccion = :numerotransaccion and numerodocumento = :numerodocumento and sucursal = :sucursal", this.pscConnection);
			pscCommand.Parameters.Add("numerotransaccion", PgSqlType.Int).Value = piNumeroTransaccion;
			pscCommand.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = psNumeroDocumento.Trim();
			// The branch is matched as given, untrimmed, and is copied into Sucursal rather than
			// read from the row.
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			string sCodigoProducto = null;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.NumeroTransaccion = pdrReader.GetInt32(0);
					this.NumeroDocumento = pdrReader.GetString(1).Trim();
					// The product code is only kept here, because the product is loaded after the
					// reader is closed.
					sCodigoProducto = pdrReader.GetString(2);
					this.Cantidad = Convert.ToInt32(pdrReader.GetDecimal(3));
					this.PrecioVenta = pdrReader.GetDecimal(4);
					this.Descuento = pdrReader.GetDecimal(5);
					this.TipoTransaccion = pdrReader.GetString(6).Trim();
					this.Costo_Producto_Especial = pdrReader.GetDecimal(7);
					this.Sucursal = psSucursal;
				}
			}
			finally
			{
				pdrReader.Close();
			}
			if (this.Recuperado)
			{
				// A new Producto replaces the existing one before its lookup, so nothing of an
				// earlier product carries over.
				this.Producto = new Producto(this.pscConnection);
				this.Producto.RecuperarRegistro(sCodigoProducto);
			}
			return this.Recuperado;
		}

		/// <summary>
		/// Whether the quantity can still be returned from the line.
		/// </summary>
		public bool VerificarCantidades(int piNumeroTransaccion, int piCantidad, ref PgSqlConnection pConnection, string psSucursal)
		{
			// Both quantity methods only pass this table's name with their arguments to
			// CantidadesDevueltas, which does the checking and updating.
			return CantidadesDevueltas.Verificar("cambiosdevolucionesdetalle", piNumeroTransaccion, piCantidad, pConnection, psSucursal);
		}

		/// <summary>
		/// Adds the quantity returned to what was returned of the line.
		/// </summary>
		public void ActualizarCantidades(int piNumeroTransaccion, int piCantidad, PgSqlConnection pConnection, string psSucursal)
		{
			CantidadesDevueltas.Actualizar("cambiosdevolucionesdetalle", piNumeroTransaccion, piCantidad, pConnection, psSucursal);
		}
	}
}
