using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A product, table <c>productos</c>, and its price from a branch's inventory by billing type.
	/// </summary>
	public class Producto
	{
		private readonly PgSqlConnection pscConnection;

		public Producto(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public string CodigoProducto { get; private set; }
		public string Descripcion { get; private set; }

		public bool RecuperarRegistro(string psCodigoProducto)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select codigoproducto, descripcion from productos where codigoproducto = :codigoproducto",
				this.pscConnection);
			pscCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = psCodigoProducto.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				if (!pdrReader.Read())
				{
					return false;
				}
				this.CodigoProducto = pdrReader.GetString(0).Trim();
				this.Descripcion = pdrReader.GetString(1).Trim();
				return true;
			}
			finally
			{
				pdrReader.Close();
			}
		}

		/// <summary>
		/// The retail price; the offer price where there is one below it, which sets pbOferta.
		/// </summary>
		public decimal CalcularPrecio(Inventario pInventario, ref bool pbOferta)
		{
			pbOferta = pInventario.PrecioOferta > 0 && pInventario.PrecioOferta < pInventario.PrecioVenta;
			return pbOferta ? pInventario.PrecioOferta : pInventario.PrecioVenta;
		}

		public decimal CalcularPrecioFlota(Inventario pInventario, ref bool pbOferta)
		{
			pbOferta = false;
			return pInventario.PrecioFlota;
		}

		public decimal CalcularPrecioMayorista(Inventario pInventario, ref bool pbOferta)
		{
			pbOferta = false;
			return pInventario.PrecioMayorista;
		}

		/// <summary>
		/// How the product is priced: a list negotiated with the customer, the offer, the greatest discount on an offer
		/// price and what a card payment withholds, in percent.
		/// </summary>
		public class ConfiguracionPrecio
		{
			public bool Lista_Precio_Negociada { get; set; }
			public bool Precio_esta_en_oferta { get; set; }
			public decimal Porcentaje_Maximo_Descuento_En_Oferta { get; set; }
			public decimal Porcentaje_Retencion_Tarjeta_Credito { get; set; }
			public decimal Porcentaje_Retencion_Tarjeta_Credito_ExtraFinanciamiento { get; set; }
			public decimal Descuento_Unitario { get; set; }
		}

		/// <summary>
		/// The product's family.
		/// </summary>
		public class FamiliaProducto
		{
			public string CodigoFamilia { get; set; }
		}

		private bool bDatosLeidos;
		private bool bEsEspecial;
		private bool bInhabilitado;
		private int iUnidadVenta = 1;
		private readonly FamiliaProducto fpFamilia = new FamiliaProducto();
		private readonly ConfiguracionPrecio cpConfiguracion = new ConfiguracionPrecio();

		public bool Recuperado
		{
			get { return this.CodigoProducto != null; }
		}

		/// <summary>
		/// The customer's credit account the price is asked for.
		/// </summary>
		public string CuentaCredito { get; set; }

		/// <summary>
		/// A product made to measure: its description, quantity and price are entered on each sale.
		/// </summary>
		public bool EsEspecial
		{
			get { this.LeerDatos(); return this.bEsEspecial; }
		}

		public bool ProductoInhabilitado
		{
			get { this.LeerDatos(); return this.bInhabilitado; }
		}

		/// <summary>
		/// The product is sold in multiples of it.
		/// </summary>
		public int UnidadVenta
		{
			get { this.LeerDatos(); return this.iUnidadVenta; }
		}

		public FamiliaProducto Familia
		{
			get { this.LeerDatos(); return this.fpFamilia; }
		}

		public ConfiguracionPrecio Configuracion_Precio_de_Producto
		{
			get { this.LeerDatos(); return this.cpConfiguracion; }
		}

		private void LeerDatos()
		{
			if (this.bDatosLeidos || this.CodigoProducto == null)
			{
				return;
			}
			PgSqlCommand pscCommand = new PgSqlCommand("select especial, inhabilitado, unidadventa, coalesce(codigofamilia, ''), " +
				"porcentaje_maximo_descuento_oferta, porcentaje_retencion_tarjeta, porcentaje_retencion_tarjeta_extraf from productos " +
				"where codigoproducto = :codigoproducto", this.pscConnection);
			pscCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = this.CodigoProducto;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				if (pdrReader.Read())
				{
					this.bEsEspecial = pdrReader.GetBoolean(0);
					this.bInhabilitado = pdrReader.GetBoolean(1);
					this.iUnidadVenta = pdrReader.GetInt32(2);
					this.fpFamilia.CodigoFamilia = pdrReader.GetString(3).Trim();
					this.cpConfiguracion.Porcentaje_Maximo_Descuento_En_Oferta = pdrReader.GetDecimal(4);
					this.cpConfiguracion.Porcentaje_Retencion_Tarjeta_Credito = pdrReader.GetDecimal(5);
					this.cpConfiguracion.Porcentaje_Retencion_Tarjeta_Credito_ExtraFinanciamiento = pdrReader.GetDecimal(6);
				}
				this.bDatosLeidos = true;
			}
			finally
			{
				pdrReader.Close();
			}
		}

		/// <summary>
		/// The retail price, noting in the price configuration whether it is an offer and whether a special price list
		/// (piCodigoTipoPrecio above 0) was asked for; prices are kept in the base currency.
		/// </summary>
		public decimal CalcularPrecio(Inventario pInventario, ref bool pbOferta, int piCodigoTipoPrecio, int piCodigoMoneda)
		{
			decimal dPrecio = this.CalcularPrecio(pInventario, ref pbOferta);
			this.AnotarPrecio(pbOferta, piCodigoTipoPrecio);
			return dPrecio;
		}

		public decimal CalcularPrecioFlota(Inventario pInventario, ref bool pbOferta, int piCodigoTipoPrecio, int piCodigoMoneda)
		{
			decimal dPrecio = this.CalcularPrecioFlota(pInventario, ref pbOferta);
			this.AnotarPrecio(pbOferta, piCodigoTipoPrecio);
			return dPrecio;
		}

		public decimal CalcularPrecioMayorista(Inventario pInventario, ref bool pbOferta, int piCodigoTipoPrecio, int piCodigoMoneda)
		{
			decimal dPrecio = this.CalcularPrecioMayorista(pInventario, ref pbOferta);
			this.AnotarPrecio(pbOferta, piCodigoTipoPrecio);
			return dPrecio;
		}

		private void AnotarPrecio(bool pbOferta, int piCodigoTipoPrecio)
		{
			this.Configuracion_Precio_de_Producto.Precio_esta_en_oferta = pbOferta;
			this.cpConfiguracion.Lista_Precio_Negociada = piCodigoTipoPrecio > 0;
		}

		/// <summary>
		/// The product an alternate code stands for; empty when the code is no alternate.
		/// </summary>
		public static string BusquedaProductoConCodigoAlternativo(PgSqlConnection pConnection, string psCodigo)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select codigoproducto from productos_codigos_alternos where codigoalterno = :codigoalterno",
				pConnection);
			pscCommand.Parameters.Add("codigoalterno", PgSqlType.VarChar).Value = (psCodigo ?? "").Trim();
			object oCodigo = pscCommand.ExecuteScalar();
			return oCodigo == null ? "" : oCodigo.ToString().Trim();
		}

		public Producto(ref PgSqlConnection pConnection) : this(pConnection)
		{
		}
	}
}
