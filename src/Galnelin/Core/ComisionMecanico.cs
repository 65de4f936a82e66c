/*
 * Holds one mechanic's commission row in comisionmecanicos. RecuperarRegistro loads it by invoice
 * number, and AgregarRegistro prepares a new one and marks it for insert. SalvarBaseDatos passes
 * the marked operation to the base save logic, which these Insertar and Actualizar overrides
 * serve. Insertar lets the database assign the document number and reads it back, while Actualizar
 * rewrites mechanic, amount and payment state keyed by invoice number. The invoice number is
 * therefore the key for reading and updating, and the document number exists only after an insert.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// The commission of a mechanic on an invoice (or "CD" + number on an exchange/return), table
	/// <c>comisionmecanicos</c>.
	/// </summary>
	public class ComisionMecanico : Base
	{
		public ComisionMecanico(ref PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string NumeroDocumento { get; set; }
		public string NumeroFactura { get; set; }
		public string CodigoMecanico { get; set; }
		public DateTime Fecha { get; set; }
		public decimal Comision { get; set; }
		public bool Pagado { get; set; }
		public DateTime FechaPagado { get; set; }
		public bool Nula { get; set; }

		public bool RecuperarRegistro(string psNumeroFactura)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select numerodocumento, numerofactura, codigomecanico, fecha, comision, pagado, " +
				"fechapagado, nula, comisionbackup from comisionmecanicos where numerofactura = :numerofactura", this.pscConnection);
			// Only the first row read is loaded; if several rows share the invoice number, the
			// query does not fix which one that is.
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = psNumeroFactura.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.NumeroDocumento = pdrReader.GetString(0);
					this.NumeroFactura = pdrReader.GetString(1);
					this.CodigoMecanico = pdrReader.GetString(2).Trim();
					this.Fecha = pdrReader.GetDateTime(3);
					this.Comision = pdrReader.GetDecimal(4);
					this.Pagado = pdrReader.GetBoolean(5);
					// An unpaid commission with no payment date loads as DateTime.MinValue, and
					// Actualizar later writes that value back.
					this.FechaPagado = pdrReader.IsDBNull(6) ? DateTime.MinValue : pdrReader.GetDateTime(6);
					this.Nula = pdrReader.GetBoolean(7);
					this.ComisionBackup = pdrReader.GetDecimal(8);
				}
				return this.Recuperado;
			}
			finally
			{
				pdrReader.Close();
			}
		}

		/// <summary>
		/// Writes the marked operation on the connection's open transaction.
		/// </summary>
		public bool SalvarBaseDatos()
		{
			// With null, Insertar and Actualizar receive a null transaction and build their
			// commands through Comando with it.
			return this.SalvarBaseDatos(null);
		}

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			// Branch, due date and credit flag are written only here. Fecha, Pagado and Nula are
			// not supplied by this insert.
			PgSqlCommand pscCommand = this.Comando("insert into comisionmecanicos (numerofactura, codigomecanico, comision, sucursal, fechavencimiento, " +
				"credito) values (:numerofactura, :codigomecanico, :comision, :sucursal, :fechavencimiento, :credito) returning numerodocumento", ptTransaccion);
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.NumeroFactura;
			pscCommand.Parameters.Add("codigomecanico", PgSqlType.VarChar).Value = this.CodigoMecanico;
			pscCommand.Parameters.Add("comision", PgSqlType.Numeric).Value = this.Comision;
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.Sucursal;
			pscCommand.Parameters.Add("fechavencimiento", PgSqlType.TimeStamp).Value = this.FechaVencimiento;
			pscCommand.Parameters.Add("credito", PgSqlType.Boolean).Value = this.Credito;
			// ExecuteScalar returns the value from the returning clause, and the object keeps it
			// as its document number.
			this.NumeroDocumento = System.Convert.ToString(pscCommand.ExecuteScalar());
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			// Keyed on numerofactura, so every row with that invoice number gets these values,
			// while branch, due date and credit flag stay as inserted.
			PgSqlCommand pscCommand = this.Comando("update comisionmecanicos set codigomecanico = :codigomecanico, comision = :comision, " +
				"pagado = :pagado, fechapagado = :fechapagado where numerofactura = :numerofactura", ptTransaccion);
			pscCommand.Parameters.Add("codigomecanico", PgSqlType.VarChar).Value = this.CodigoMecanico;
			pscCommand.Parameters.Add("comision", PgSqlType.Numeric).Value = this.Comision;
			pscCommand.Parameters.Add("pagado", PgSqlType.Boolean).Value = this.Pagado;
			pscCommand.Parameters.Add("fechapagado", PgSqlType.TimeStamp).Value = this.FechaPagado;
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.NumeroFactura;
			pscCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// The commission as it was before it was taken back to zero.
		/// </summary>
		public decimal ComisionBackup { get; set; }

		public string Sucursal { get; set; }

		/// <summary>
		/// When the commission may be paid; on a credit invoice it waits for the customer's payment.
		/// </summary>
		public DateTime FechaVencimiento { get; private set; }
		public bool Credito { get; private set; }

		/// <summary>
		/// Sets up the commission of the mechanic; NumeroFactura is set before SalvarBaseDatos writes it.
		/// </summary>
		public void AgregarRegistro(string psNumeroFactura, string psCodigoMecanico, DateTime pdFechaVencimiento, decimal pdComision, bool pbCredito,
			string psSucursal)
		{
			// Example: AgregarRegistro("F-100", " M01 ", due, 50.00m, true, "S1") stores mechanic
			// "M01", and the next save inserts commission 50.00 with credito true in branch S1.
			this.NumeroFactura = psNumeroFactura;
			this.CodigoMecanico = psCodigoMecanico.Trim();
			this.FechaVencimiento = pdFechaVencimiento;
			this.Comision = pdComision;
			this.Credito = pbCredito;
			this.Sucursal = psSucursal;
			// Marking Insert is what makes the next save take the Insertar path.
			this.OperacionSql = Tools.OperacionSql.Insert;
		}
	}
}
