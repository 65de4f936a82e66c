using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A customer's credit account, by its number.
	/// </summary>
	public class ClienteCredito : Base
	{
		public ClienteCredito(PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string CuentaCredito { get; set; }

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		public string CodigoCliente { get; private set; }
		public string Nombre { get; private set; }
		public string CodigoCiudad { get; private set; }
		public string Telefono1 { get; private set; }
		public string Telefono2 { get; private set; }
		public string Fax { get; private set; }
		public string Telefono3 { get; private set; }

		/// <summary>
		/// Reads the account, table <c>clientescredito</c>.
		/// </summary>
		public bool RecuperarRegistro(string psCuentaCredito)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select cuentacredito, codigocliente, nombre, codigociudad, telefono1, telefono2, fax, telefono3 " +
				"from clientescredito where cuentacredito = :cuentacredito", this.pscConnection);
			pscCommand.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = psCuentaCredito.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.CuentaCredito = pdrReader.GetString(0).Trim();
					this.CodigoCliente = pdrReader.GetString(1).Trim();
					this.Nombre = pdrReader.GetString(2);
					this.CodigoCiudad = pdrReader.GetString(3).Trim();
					this.Telefono1 = pdrReader.GetString(4);
					this.Telefono2 = pdrReader.GetString(5);
					this.Fax = pdrReader.GetString(6);
					this.Telefono3 = pdrReader.GetString(7);
				}
				return this.Recuperado;
			}
			finally
			{
				pdrReader.Close();
			}
		}

		/// <summary>
		/// Whether part of the balance is past due: payments go to the oldest charges first, so what the balance holds
		/// beyond the charges not yet due (or with no due date) is overdue.
		/// </summary>
		public bool SaldoVencido()
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select coalesce(sum(cargo - credito), 0) - coalesce(sum(cargo) filter (where " +
				"fechavencimiento is null or fechavencimiento >= current_date), 0) from movimientosclientes where cuentacredito = :cuentacredito", this.pscConnection);
			pscCommand.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = this.CuentaCredito;
			return Convert.ToDecimal(pscCommand.ExecuteScalar()) > 0;
		}

		/// <summary>
		/// The days the account is given to pay an invoice.
		/// </summary>
		public int DiasPlazo
		{
			get
			{
				PgSqlCommand pscCommand = new PgSqlCommand("select diasplazo from clientescredito where cuentacredito = :cuentacredito", this.pscConnection);
				pscCommand.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = this.CuentaCredito ?? "";
				object oDias = pscCommand.ExecuteScalar();
				return oDias == null ? 0 : Convert.ToInt32(oDias);
			}
		}

		/// <summary>
		/// Whether the account was written off as uncollectable.
		/// </summary>
		public bool Es_Incobrable
		{
			get
			{
				PgSqlCommand pscCommand = new PgSqlCommand("select incobrable from clientescredito where cuentacredito = :cuentacredito", this.pscConnection);
				pscCommand.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = this.CuentaCredito ?? "";
				return Convert.ToBoolean(pscCommand.ExecuteScalar());
			}
		}

		public bool SaldoVencido(string psCuentaCredito)
		{
			this.CuentaCredito = psCuentaCredito;
			return this.SaldoVencido();
		}

		/// <summary>
		/// A column of the account's row in <c>clientescredito</c>, null when the account is not found.
		/// </summary>
		private object Columna(string psColumna)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select " + psColumna + " from clientescredito where cuentacredito = :cuentacredito", this.pscConnection);
			pscCommand.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = (this.CuentaCredito ?? "").Trim();
			object oValor = pscCommand.ExecuteScalar();
			return oValor == DBNull.Value ? null : oValor;
		}

		public string NombreLegal
		{
			get { return Convert.ToString(this.Columna("coalesce(nombrelegal, nombre)")); }
		}

		public bool Es_CCP
		{
			get { return Convert.ToBoolean(this.Columna("es_ccp") ?? false); }
		}

		public int FormaPago
		{
			get { return Convert.ToInt32(this.Columna("formapago") ?? 2); }
		}

		public int TipoPago
		{
			get { return Convert.ToInt32(this.Columna("tipopago") ?? 2); }
		}

		public string Rtn
		{
			get { return Convert.ToString(this.Columna("rtn")); }
		}

		public decimal LimiteCredito
		{
			get { return Convert.ToDecimal(this.Columna("limitecredito") ?? 0m); }
		}

		public string CodigoVendedor
		{
			get { return Convert.ToString(this.Columna("codigovendedor")).Trim(); }
		}

		/// <summary>
		/// The expert loyalty customer the account was opened for (short-term credit), 0 for none.
		/// </summary>
		public int ClienteExpertoID
		{
			get { return Convert.ToInt32(this.Columna("cliente_experto_id") ?? 0); }
		}

		/// <summary>
		/// Whether the account's invoices earn loyalty points.
		/// </summary>
		public bool Cuenta_Credito_Acumula_Puntos
		{
			get { return Convert.ToBoolean(this.Columna("acumula_puntos") ?? false); }
		}

		public bool SaldoVencido_(string psCuentaCredito)
		{
			return this.SaldoVencido(psCuentaCredito);
		}

		public ClienteCredito Clone()
		{
			return (ClienteCredito)this.MemberwiseClone();
		}
	}
}
