using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A branch of the chain, read from <c>sucursales</c> with its city.
	/// </summary>
	public class Sucursal
	{
		private readonly PgSqlConnection pscConnection;
		private string sNumSucursal = "";
		private string sDescripcion = "";
		private Ciudad cCiudad;
		private string sMessage = "";

		public Sucursal(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public string NumSucursal
		{
			get { return this.sNumSucursal; }
		}

		public string Descripcion
		{
			get { return this.sDescripcion; }
		}

		public Ciudad CCiudad
		{
			get { return this.cCiudad; }
		}

		public string Message
		{
			get { return this.sMessage; }
		}

		public bool RecuperarRegistro(string psNumSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select s.numsucursal, s.descripcion, c.codigociudad, c.descripcion, s.impuesto " +
				"from sucursales s join ciudades c on c.codigociudad = s.codigociudad where s.numsucursal = :numsucursal", this.pscConnection);
			pscCommand.Parameters.Add("numsucursal", PgSqlType.VarChar).Value = psNumSucursal.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				if (!pdrReader.Read())
				{
					this.sMessage = "No existe la sucursal " + psNumSucursal;
					return false;
				}
				this.sNumSucursal = pdrReader.GetString(0).Trim();
				this.sDescripcion = pdrReader.GetString(1).Trim();
				this.cCiudad = new Ciudad(pdrReader.GetString(2).Trim(), pdrReader.GetString(3).Trim());
				this.Impuesto = pdrReader.GetDecimal(4);
				return true;
			}
			finally
			{
				pdrReader.Close();
			}
		}

		/// <summary>
		/// The sales tax of the branch, in percent.
		/// </summary>
		public decimal Impuesto { get; private set; }

		/// <summary>
		/// A column of the branch's row in <c>sucursales</c>.
		/// </summary>
		private object Columna(string psColumna)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select " + psColumna + " from sucursales where numsucursal = :numsucursal", this.pscConnection);
			pscCommand.Parameters.Add("numsucursal", PgSqlType.VarChar).Value = this.sNumSucursal.Trim();
			object oValor = pscCommand.ExecuteScalar();
			return oValor == System.DBNull.Value ? null : oValor;
		}

		/// <summary>
		/// Loyalty discounts without a card: the branch bills them to its own linked loyalty customer.
		/// </summary>
		public bool habilitar_descuentos_sin_tarjeta_lealtad
		{
			get { return System.Convert.ToBoolean(this.Columna("habilitar_descuentos_sin_tarjeta_lealtad") ?? false); }
		}

		public int cliente_lealtad_id_vinculado_a_la_sucursal
		{
			get { return System.Convert.ToInt32(this.Columna("cliente_lealtad_id_vinculado_a_la_sucursal") ?? 0); }
		}
	}
}
