using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// An entity of one table: AgregarRegistro or ModificarRegistro mark the operation, SalvarBaseDatos writes it
	/// inside the caller's transaction, and Commit or Rollback follow the caller's outcome.
	/// </summary>
	public abstract class Base
	{
		protected PgSqlConnection pscConnection;
		private bool bRecuperado;
		private string sMessage = "";
		private Tools.OperacionSql osOperacion = Tools.OperacionSql.Ninguna;

		protected Base(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public bool Recuperado
		{
			get { return this.bRecuperado; }
			protected set { this.bRecuperado = value; }
		}

		public string Message
		{
			get { return this.sMessage; }
			protected set { this.sMessage = value; }
		}

		public Tools.OperacionSql OperacionSql
		{
			get { return this.osOperacion; }
			set { this.osOperacion = value; }
		}

		protected abstract void Insertar(PgSqlTransaction ptTransaccion);

		protected abstract void Actualizar(PgSqlTransaction ptTransaccion);

		public void ModificarRegistro()
		{
			this.OperacionSql = Tools.OperacionSql.Update;
		}

		/// <summary>
		/// Writes the marked operation; a database error is kept in Message and returns false.
		/// </summary>
		public bool SalvarBaseDatos(PgSqlTransaction ptTransaccion)
		{
			try
			{
				if (this.OperacionSql == Tools.OperacionSql.Insert)
				{
					this.Insertar(ptTransaccion);
				}
				else if (this.OperacionSql == Tools.OperacionSql.Update)
				{
					this.Actualizar(ptTransaccion);
				}
				return true;
			}
			catch (PgSqlException e)
			{
				this.Message = e.Message;
				return false;
			}
		}

		public void Commit()
		{
			this.OperacionSql = Tools.OperacionSql.Ninguna;
			this.Recuperado = true;
		}

		public void Rollback()
		{
			if (this.OperacionSql == Tools.OperacionSql.Insert)
			{
				this.Recuperado = false;
			}
		}

		protected PgSqlCommand Comando(string psSql, PgSqlTransaction ptTransaccion)
		{
			return new PgSqlCommand(psSql, this.pscConnection, ptTransaccion);
		}

		/// <summary>
		/// The connection the entity writes on, where a caller hands it another one.
		/// </summary>
		public PgSqlConnection Connection
		{
			set { this.pscConnection = value; }
		}
	}
}
