/*
 * Keeps a mechanic's record in mecanicos and saves it through the Base class. AgregarRegistro
 * fills the properties and marks an insert, and RecuperarRegistro loads an existing row. The
 * Insertar and Actualizar overrides run inside the transaction passed to them, and both bind the
 * same parameters from the properties. InhabilitarRegistro deactivates a mechanic by saving the
 * current properties, so the record must be loaded first. Comision reads the database again on
 * every access.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A mechanic of the branch's city, table <c>mecanicos</c>.
	/// </summary>
	public class Mecanico : Base
	{
		public Mecanico(ref PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string CodigoMecanico { get; set; }
		public string Nombre { get; set; }
		public DateTime FechaIngreso { get; set; }
		public string Identidad { get; set; }
		public string Rtn { get; set; }
		public string Direccion { get; set; }
		public string Telefono { get; set; }
		public string Celular { get; set; }
		public string NombreTaller { get; set; }
		public DateTime FechaNacimiento { get; set; }
		public string CodigoCiudad { get; set; }
		public bool Activo { get; set; }

		/// <summary>
		/// Only stages the data: nothing reaches the database until Base performs the insert marked
		/// here. The code is trimmed so it matches RecuperarRegistro's trimmed lookups, and a new
		/// mechanic always starts active.
		/// </summary>
		public void AgregarRegistro(string psCodigoMecanico, string psNombre, DateTime pdFechaIngreso, string psIdentidad, string psRtn,
			string psDireccion, string psTelefono, string psCelular, string psNombreTaller, DateTime pdFechaNacimiento, string psCodigoCiudad)
		{
			this.CodigoMecanico = psCodigoMecanico.Trim();
			this.Nombre = psNombre;
			this.FechaIngreso = pdFechaIngreso;
			this.Identidad = psIdentidad;
			this.Rtn = psRtn;
			this.Direccion = psDireccion;
			this.Telefono = psTelefono;
			this.Celular = psCelular;
			this.NombreTaller = psNombreTaller;
			this.FechaNacimiento = pdFechaNacimiento;
			this.CodigoCiudad = psCodigoCiudad;
			this.Activo = true;
			this.OperacionSql = Tools.OperacionSql.Insert;
		}

		/// <summary>
		/// The update writes every column from the current properties, so the object must first be
		/// filled by RecuperarRegistro or AgregarRegistro; otherwise, whatever the properties hold
		/// overwrites the row.
		/// </summary>
		public void InhabilitarRegistro()
		{
			this.Activo = false;
			this.ModificarRegistro();
		}

		public bool RecuperarRegistro(string psCodigoMecanico)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select codigomecanico, nombre, fechaingreso, identidad, rtn, direccion, telefono, celular, " +
				"nombretaller, fechanacimiento, codigociudad, activo from mecanicos where codigomecanico = :codigomecanico", this.pscConnection);
			pscCommand.Parameters.Add("codigomecanico", PgSqlType.VarChar).Value = psCodigoMecanico.Trim();
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				// Recuperado, kept in Base, records whether the last lookup found a row; on a
				// miss, the properties keep their previous values.
				this.Recuperado = pdrReader.Read();
				if (this.Recuperado)
				{
					this.CodigoMecanico = pdrReader.GetString(0).Trim();
					this.Nombre = pdrReader.GetString(1);
					this.FechaIngreso = pdrReader.GetDateTime(2);
					this.Identidad = pdrReader.GetString(3);
					this.Rtn = pdrReader.GetString(4);
					this.Direccion = pdrReader.GetString(5);
					this.Telefono = pdrReader.GetString(6);
					this.Celular = pdrReader.GetString(7);
					this.NombreTaller = pdrReader.GetString(8);
					this.FechaNacimiento = pdrReader.GetDateTime(9);
					// Only the mechanic code and the city code are trimmed; the other strings are
					// kept as the reader returns them.
					this.CodigoCiudad = pdrReader.GetString(10).Trim();
					this.Activo = pdrReader.GetBoolean(11);
				}
				return this.Recuperado;
			}
			finally
			{
				pdrReader.Close();
			}
		}

		/// <summary>
		/// Binds all twelve properties by name for both the insert and the update. In the update,
		/// codigomecanico is used only in the where clause, so a mechanic's code is never changed
		/// by saving.
		/// </summary>
		private void Parametros(PgSqlCommand pscCommand)
		{
			pscCommand.Parameters.Add("codigomecanico", PgSqlType.VarChar).Value = this.CodigoMecanico;
			pscCommand.Parameters.Add("nombre", PgSqlType.VarChar).Value = this.Nombre;
			pscCommand.Parameters.Add("fechaingreso", PgSqlType.TimeStamp).Value = this.FechaIngreso;
			pscCommand.Parameters.Add("identidad", PgSqlType.VarChar).Value = this.Identidad;
			pscCommand.Parameters.Add("rtn", PgSqlType.VarChar).Value = this.Rtn;
			pscCommand.Parameters.Add("direccion", PgSqlType.VarChar).Value = this.Direccion;
			pscCommand.Parameters.Add("telefono", PgSqlType.VarChar).Value = this.Telefono;
			pscCommand.Parameters.Add("celular", PgSqlType.VarChar).Value = this.Celular;
			pscCommand.Parameters.Add("nombretaller", PgSqlType.VarChar).Value = this.NombreTaller;
			// The birth date is bound as a date, unlike the entry date, which goes as a timestamp.
			pscCommand.Parameters.Add("fechanacimiento", PgSqlType.Date).Value = this.FechaNacimiento;
			pscCommand.Parameters.Add("codigociudad", PgSqlType.VarChar).Value = this.CodigoCiudad;
			pscCommand.Parameters.Add("activo", PgSqlType.Boolean).Value = this.Activo;
		}

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			PgSqlCommand pscCommand = this.Comando("insert into mecanicos (codigomecanico, nombre, fechaingreso, identidad, rtn, direccion, telefono, " +
				"celular, nombretaller, fechanacimiento, codigociudad, activo) values (:codigomecanico, :nombre, :fechaingreso, :identidad, :rtn, " +
				":direccion, :telefono, :celular, :nombretaller, :fechanacimiento, :codigociudad, :activo)", ptTransaccion);
			this.Parametros(pscCommand);
			// Runs within the transaction passed in, so whether the row is kept depends on that
			// transaction being committed.
			pscCommand.ExecuteNonQuery();
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			PgSqlCommand pscCommand = this.Comando("update mecanicos set nombre = :nombre, fechaingreso = :fechaingreso, identidad = :identidad, " +
				"rtn = :rtn, direccion = :direccion, telefono = :telefono, celular = :celular, nombretaller = :nombretaller, " +
				"fechanacimiento = :fechanacimiento, codigociudad = :codigociudad, activo = :activo where codigomecanico = :codigomecanico", ptTransaccion);
			this.Parametros(pscCommand);
			// Affects no row when the code matches no mechanic, without any error raised here.
			pscCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// The mechanic's commission rate, in percent of the net amount of the invoices the mechanic brings.
		/// </summary>
		public decimal Comision
		{
			get
			{
				// Queried by the current CodigoMecanico on every read, so it reflects the stored
				// rate at that moment.
				PgSqlCommand pscCommand = new PgSqlCommand("select comision from mecanicos where codigomecanico = :codigomecanico", this.pscConnection);
				pscCommand.Parameters.Add("codigomecanico", PgSqlType.VarChar).Value = this.CodigoMecanico;
				object oComision = pscCommand.ExecuteScalar();
				// A missing mechanic yields 0.
				return oComision == null ? 0m : Convert.ToDecimal(oComision);
			}
		}
	}
}
