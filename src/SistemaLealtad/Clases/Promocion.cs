using System;
using System.Collections.Generic;
using Devart.Data.PostgreSql;

namespace SistemaLealtad.Clases
{
	/// <summary>
	/// A loyalty promotion, table <c>lealtad.promociones</c>; the products it covers are in <c>lealtad.promociones_productos</c>.
	/// </summary>
	public class Promocion
	{
		/// <summary>
		/// The four price rules (cost plus margin, % over the offer price, % discount, buy X take Y) go under several names.
		/// </summary>
		public enum Tipo_Promocion_Enum
		{
			PromocionDeLiquidacion = 1, Liquidacion = 1, COSTO = 1, __01___Devuelve_Pesos = 1,
			PromoPorcentajeSobrePrecioEnOferta = 2, Oferta = 2, Oferta_Angel = 2, OFERTA = 2, __02___Compralo_Por_C_Y_Paga_P = 2,
			PromoPorcentajeDescuento = 3, Tarjeta_Descuento = 3, DESCUENTO = 3, __03___Descuento = 3,
			PromoDosProductos = 4, Producto_Gratis = 4, SUSTITUCION = 4, __04___Lleve___Pague = 4,
			Sorteo = 5,
			Promocion = 6,
			PromoEspecialOfertaXLleveY = 7,
			PromocionExperimentaConExperiencias = 8,
			UnidadesXResultado2 = 9,
			Trae_1_lleva_2 = 4
		}

		/// <summary>
		/// The columns <see cref="Leer"/> takes, in its order.
		/// </summary>
		internal const string Columnas = "p.promocionid, p.descripcion, p.tipo_promocion, pp.codigoproducto, p.es_excluyente, " +
			"p.aplica_cualquier_forma_pago, p.compre_x_unidades, p.lleve_y_unidades, p.porcentaje_utilidad_adicional, " +
			"p.porcentaje_sobre_precio_oferta, p.porcentaje_descuento_unidades_lleva, p.porcentaje_descuento";

		/// <summary>
		/// The promotions in force today at the branch (null: every branch) for the customer (null: every customer).
		/// </summary>
		internal const string Vigentes = "from lealtad.promociones p join lealtad.promociones_productos pp on pp.promocionid = p.promocionid " +
			"where p.activa and p.fecha_inicio <= current_date and (p.fecha_fin is null or p.fecha_fin >= current_date) " +
			"and (p.sucursal is null or p.sucursal = :sucursal) ";

		protected readonly PgSqlConnection pscConnection;

		public Promocion(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public int PromocionID { get; set; }
		public string Descripcion { get; set; }
		public Tipo_Promocion_Enum Tipo_Promocion { get; set; }
		public string CodigoProducto { get; set; }
		public bool EsExcluyente { get; set; }
		public bool AplicaACualquierFormaDePago { get; set; }
		public int Compre_X_Unidades { get; set; }
		public int Lleve_Y_Unidades { get; set; }
		public decimal Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion { get; set; }
		public decimal Porcentaje_Sobre_Precio_En_Oferta { get; set; }
		public decimal Porcentaje_Descuento_Unidades_Lleva { get; set; }
		public decimal Porcentaje_Descuento_Promocion_Por_Descuento { get; set; }

		/// <summary>
		/// Whether a promotion for every customer is in force at the branch.
		/// </summary>
		public bool HayPromoHabAplicaTodosLosClientes(string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select count(*) " + Vigentes + "and p.clienteid is null", this.pscConnection);
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			return Convert.ToInt32(pscCommand.ExecuteScalar()) > 0;
		}

		public bool ProductoEstaEnAlgunaPromocionDeLiquidacion(string psCodigoProducto, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select count(*) " + Vigentes + "and pp.codigoproducto = :codigoproducto " +
				"and p.tipo_promocion = :tipo", this.pscConnection);
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			pscCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = psCodigoProducto;
			pscCommand.Parameters.Add("tipo", PgSqlType.Int).Value = (int)Tipo_Promocion_Enum.PromocionDeLiquidacion;
			return Convert.ToInt32(pscCommand.ExecuteScalar()) > 0;
		}

		/// <summary>
		/// The promotions the command's rows (in the order of <see cref="Columnas"/>) describe.
		/// </summary>
		internal static List<Promocion> Leer(PgSqlCommand pscCommand, Func<Promocion> fNueva)
		{
			List<Promocion> lPromociones = new List<Promocion>();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				while (pdrReader.Read())
				{
					Promocion pPromocion = fNueva();
					pPromocion.PromocionID = pdrReader.GetInt32(0);
					pPromocion.Descripcion = pdrReader.GetString(1);
					pPromocion.Tipo_Promocion = (Tipo_Promocion_Enum)pdrReader.GetInt32(2);
					pPromocion.CodigoProducto = pdrReader.GetString(3).Trim();
					pPromocion.EsExcluyente = pdrReader.GetBoolean(4);
					pPromocion.AplicaACualquierFormaDePago = pdrReader.GetBoolean(5);
					pPromocion.Compre_X_Unidades = pdrReader.GetInt32(6);
					pPromocion.Lleve_Y_Unidades = pdrReader.GetInt32(7);
					pPromocion.Porcentaje_Utilidad_Adicional_Producto_En_Liquidacion = pdrReader.GetDecimal(8);
					pPromocion.Porcentaje_Sobre_Precio_En_Oferta = pdrReader.GetDecimal(9);
					pPromocion.Porcentaje_Descuento_Unidades_Lleva = pdrReader.GetDecimal(10);
					pPromocion.Porcentaje_Descuento_Promocion_Por_Descuento = pdrReader.GetDecimal(11);
					lPromociones.Add(pPromocion);
				}
			}
			finally
			{
				pdrReader.Close();
			}
			return lPromociones;
		}

		private DateTime dtFechaDesde;
		private DateTime dtFechaHasta;
		private TimeSpan tsHoraInicio;
		private TimeSpan tsHoraFin;
		private bool bVigenciaLeida;
		private List<string> lsProductos;

		/// <summary>
		/// The first day of the promotion.
		/// </summary>
		public DateTime Fecha_Desde
		{
			get { this.CargarVigencia(); return this.dtFechaDesde; }
		}

		/// <summary>
		/// The end of the last day of the promotion; the greatest date when it has none.
		/// </summary>
		public DateTime Fecha_Hasta
		{
			get { this.CargarVigencia(); return this.dtFechaHasta; }
		}

		/// <summary>
		/// The hour the promotion starts each day, included.
		/// </summary>
		public TimeSpan Hora_Inicio
		{
			get { this.CargarVigencia(); return this.tsHoraInicio; }
		}

		/// <summary>
		/// The hour the promotion ends each day, excluded.
		/// </summary>
		public TimeSpan Hora_Fin
		{
			get { this.CargarVigencia(); return this.tsHoraFin; }
		}

		private void CargarVigencia()
		{
			if (this.bVigenciaLeida)
			{
				return;
			}
			PgSqlCommand pscCommand = new PgSqlCommand("select fecha_inicio, fecha_fin, hora_inicio, hora_fin from lealtad.promociones " +
				"where promocionid = :promocionid", this.pscConnection);
			pscCommand.Parameters.Add("promocionid", PgSqlType.Int).Value = this.PromocionID;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				pdrReader.Read();
				this.dtFechaDesde = pdrReader.GetDateTime(0);
				this.dtFechaHasta = pdrReader.IsDBNull(1) ? DateTime.MaxValue : pdrReader.GetDateTime(1).AddDays(1).AddTicks(-1);
				this.tsHoraInicio = (TimeSpan)pdrReader.GetValue(2);
				this.tsHoraFin = (TimeSpan)pdrReader.GetValue(3);
			}
			finally
			{
				pdrReader.Close();
			}
			this.bVigenciaLeida = true;
		}

		/// <summary>
		/// The products of the promotion, any of which is the item taken with the one bought.
		/// </summary>
		public List<string> ListadoProductosEnPromocionPague_X_Lleve_Z
		{
			get
			{
				if (this.lsProductos == null)
				{
					PgSqlCommand pscCommand = new PgSqlCommand("select codigoproducto from lealtad.promociones_productos where promocionid = :promocionid " +
						"order by codigoproducto", this.pscConnection);
					pscCommand.Parameters.Add("promocionid", PgSqlType.Int).Value = this.PromocionID;
					List<string> lsCodigos = new List<string>();
					PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
					try
					{
						while (pdrReader.Read())
						{
							lsCodigos.Add(pdrReader.GetString(0).Trim());
						}
					}
					finally
					{
						pdrReader.Close();
					}
					this.lsProductos = lsCodigos;
				}
				return this.lsProductos;
			}
		}
	}
}
