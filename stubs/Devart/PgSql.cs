// Stand-in for Devart.Data.PostgreSql (dotConnect for PostgreSQL): hands each call on to Npgsql.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;
using NpgsqlTypes;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Only these names exist in this stub, and any name that Tipo does not map becomes varchar.
	/// Devart's PgSqlType names many more server types.
	/// </summary>
	public enum PgSqlType
	{
		VarChar, Char, Text, Int, Integer, SmallInt, BigInt, Boolean, Numeric, Money, Real, Double,
		Date, Time, TimeStamp, ByteA
	}

	public class PgSqlException : DbException
	{
		public PgSqlException(string message, Exception inner) : base(message, inner)
		{
		}
	}

	public class PgSqlConnection : DbConnection
	{
		private string connectionString;
		private NpgsqlConnection inner;
		private PgSqlTransaction transaction;
		internal PgSqlDataReader lector;

		public PgSqlConnection()
		{
		}

		public PgSqlConnection(string connectionString)
		{
			this.connectionString = connectionString;
		}

		internal NpgsqlConnection Inner
		{
			get
			{
				if (this.inner == null)
				{
					this.inner = new NpgsqlConnection(this.connectionString);
				}
				return this.inner;
			}
		}

		internal PgSqlTransaction Transaction
		{
			get { return this.transaction != null && this.transaction.Active ? this.transaction : null; }
		}

		/// <summary>
		/// Kept as given: Npgsql drops the password from its own copy after Open.
		/// </summary>
		public override string ConnectionString
		{
			get { return this.connectionString; }
			set
			{
				this.connectionString = value;
				this.inner = null;
			}
		}

		private string Clave(string clave, string valor)
		{
			NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(this.connectionString);
			if (valor != null)
			{
				builder[clave] = valor;
				this.ConnectionString = builder.ConnectionString;
			}
			return builder.ContainsKey(clave) ? Convert.ToString(builder[clave]) : "";
		}

		public string Password
		{
			get { return this.Clave("Password", null); }
			set { this.Clave("Password", value); }
		}

		public string UserId
		{
			get { return this.Clave("Username", null); }
			set { this.Clave("Username", value); }
		}

		public override string Database { get { return this.Inner.Database; } }
		public override string DataSource { get { return this.Inner.DataSource; } }
		public override string ServerVersion { get { return this.Inner.ServerVersion; } }
		public override ConnectionState State { get { return this.inner == null ? ConnectionState.Closed : this.inner.State; } }

		public override void ChangeDatabase(string databaseName)
		{
			this.Inner.ChangeDatabase(databaseName);
		}

		public override void Open()
		{
			try
			{
				this.Inner.Open();
			}
			catch (NpgsqlException e)
			{
				throw new PgSqlException(e.Message, e);
			}
		}

		public override void Close()
		{
			if (this.inner != null)
			{
				this.inner.Close();
			}
			this.lector = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.Close();
			}
			base.Dispose(disposing);
		}

		public new PgSqlTransaction BeginTransaction()
		{
			if (this.lector != null && !this.lector.IsClosed)
			{
				this.lector.Desprender();
			}
			this.transaction = new PgSqlTransaction(this, this.Inner.BeginTransaction());
			return this.transaction;
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return this.BeginTransaction();
		}

		/// <summary>
		/// Commits the transaction begun on this connection, if one is still open.
		/// </summary>
		public void Commit()
		{
			if (this.Transaction != null)
			{
				this.transaction.Commit();
			}
		}

		/// <summary>
		/// Rolls back the transaction begun on this connection, if one is still open.
		/// </summary>
		public void Rollback()
		{
			if (this.Transaction != null)
			{
				this.transaction.Rollback();
			}
		}

		public new PgSqlCommand CreateCommand()
		{
			return new PgSqlCommand("", this);
		}

		protected override DbCommand CreateDbCommand()
		{
			return this.CreateCommand();
		}
	}

	public class PgSqlTransaction : DbTransaction
	{
		private readonly PgSqlConnection connection;
		private readonly NpgsqlTransaction inner;

		internal PgSqlTransaction(PgSqlConnection connection, NpgsqlTransaction inner)
		{
			this.connection = connection;
			this.inner = inner;
		}

		internal bool Active { get { return !this.inner.IsCompleted; } }

		public new PgSqlConnection Connection { get { return this.connection; } }
		protected override DbConnection DbConnection { get { return this.connection; } }
		public override IsolationLevel IsolationLevel { get { return this.inner.IsolationLevel; } }

		public override void Commit()
		{
			this.inner.Commit();
		}

		public override void Rollback()
		{
			if (this.Active)
			{
				this.inner.Rollback();
			}
		}
	}

	public class PgSqlParameter : DbParameter
	{
		internal readonly NpgsqlParameter Inner;

		public PgSqlParameter(string name, object value)
		{
			this.Inner = new NpgsqlParameter(name, value ?? DBNull.Value);
		}

		public PgSqlParameter(string name, PgSqlType type)
		{
			this.Inner = new NpgsqlParameter(name, Tipo(type));
			this.Inner.Value = DBNull.Value;
		}

		private static NpgsqlDbType Tipo(PgSqlType type)
		{
			switch (type)
			{
				case PgSqlType.Char: return NpgsqlDbType.Char;
				case PgSqlType.Text: return NpgsqlDbType.Text;
				case PgSqlType.Int:
				case PgSqlType.Integer: return NpgsqlDbType.Integer;
				case PgSqlType.SmallInt: return NpgsqlDbType.Smallint;
				case PgSqlType.BigInt: return NpgsqlDbType.Bigint;
				case PgSqlType.Boolean: return NpgsqlDbType.Boolean;
				case PgSqlType.Numeric: return NpgsqlDbType.Numeric;
				case PgSqlType.Money: return NpgsqlDbType.Money;
				case PgSqlType.Real: return NpgsqlDbType.Real;
				case PgSqlType.Double: return NpgsqlDbType.Double;
				case PgSqlType.Date: return NpgsqlDbType.Date;
				case PgSqlType.Time: return NpgsqlDbType.Time;
				case PgSqlType.TimeStamp: return NpgsqlDbType.Timestamp;
				case PgSqlType.ByteA: return NpgsqlDbType.Bytea;
				default: return NpgsqlDbType.Varchar;
			}
		}

		/// <summary>
		/// A value typed as text in the screens (a masked edit's Text, say) goes to the column type named.
		/// </summary>
		public override object Value
		{
			get { return this.Inner.Value; }
			set
			{
				object valor = value ?? DBNull.Value;
				if (valor is string && this.Inner.NpgsqlDbType != NpgsqlDbType.Varchar && this.Inner.NpgsqlDbType != NpgsqlDbType.Char
					&& this.Inner.NpgsqlDbType != NpgsqlDbType.Text)
				{
					valor = Convert.ChangeType(valor, this.Inner.NpgsqlDbType == NpgsqlDbType.Boolean ? typeof(bool)
						: this.Inner.NpgsqlDbType == NpgsqlDbType.Date || this.Inner.NpgsqlDbType == NpgsqlDbType.Timestamp ? typeof(DateTime)
						: typeof(decimal), System.Globalization.CultureInfo.CurrentCulture);
				}
				else if (valor is Enum && this.Inner.NpgsqlDbType == NpgsqlDbType.Boolean)
				{
					valor = Convert.ToBoolean(valor);
				}
				else if (!(valor is string) && valor != DBNull.Value && (this.Inner.NpgsqlDbType == NpgsqlDbType.Varchar
					|| this.Inner.NpgsqlDbType == NpgsqlDbType.Char || this.Inner.NpgsqlDbType == NpgsqlDbType.Text))
				{
					valor = Convert.ToString(valor, System.Globalization.CultureInfo.InvariantCulture);
				}
				this.Inner.Value = valor;
			}
		}

		public override DbType DbType { get { return this.Inner.DbType; } set { this.Inner.DbType = value; } }
		public override ParameterDirection Direction { get { return this.Inner.Direction; } set { this.Inner.Direction = value; } }
		public override bool IsNullable { get { return this.Inner.IsNullable; } set { this.Inner.IsNullable = value; } }
		public override string ParameterName { get { return this.Inner.ParameterName; } set { this.Inner.ParameterName = value; } }
		public override int Size { get { return this.Inner.Size; } set { this.Inner.Size = value; } }
		public override string SourceColumn { get { return this.Inner.SourceColumn; } set { this.Inner.SourceColumn = value; } }
		public override bool SourceColumnNullMapping { get { return this.Inner.SourceColumnNullMapping; } set { this.Inner.SourceColumnNullMapping = value; } }

		public override void ResetDbType()
		{
			this.Inner.ResetDbType();
		}
	}

	public class PgSqlParameterCollection : DbParameterCollection
	{
		private readonly System.Collections.Generic.List<PgSqlParameter> items = new System.Collections.Generic.List<PgSqlParameter>();
		private readonly NpgsqlParameterCollection inner;

		internal PgSqlParameterCollection(NpgsqlParameterCollection inner)
		{
			this.inner = inner;
		}

		public PgSqlParameter Add(string name, PgSqlType type)
		{
			return this.Add(new PgSqlParameter(name, type));
		}

		public PgSqlParameter Add(string name, object value)
		{
			return this.AddWithValue(name, value);
		}

		public PgSqlParameter AddWithValue(string name, object value)
		{
			return this.Add(new PgSqlParameter(name, value));
		}

		public PgSqlParameter Add(PgSqlParameter parameter)
		{
			this.items.Add(parameter);
			this.inner.Add(parameter.Inner);
			return parameter;
		}

		public new PgSqlParameter this[string name] { get { return this.items[this.IndexOf(name)]; } }
		public new PgSqlParameter this[int index] { get { return this.items[index]; } }

		public override int Add(object value)
		{
			this.Add((PgSqlParameter)value);
			return this.items.Count - 1;
		}

		public override void Clear()
		{
			this.items.Clear();
			this.inner.Clear();
		}

		public override int IndexOf(string parameterName)
		{
			return this.items.FindIndex(p => string.Equals(p.ParameterName.TrimStart(':', '@'), parameterName.TrimStart(':', '@'), StringComparison.OrdinalIgnoreCase));
		}

		public override int Count { get { return this.items.Count; } }
		public override object SyncRoot { get { return this.items; } }
		public override bool Contains(object value) { return this.items.Contains((PgSqlParameter)value); }
		public override bool Contains(string value) { return this.IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((System.Collections.ICollection)this.items).CopyTo(array, index); }
		public override System.Collections.IEnumerator GetEnumerator() { return this.items.GetEnumerator(); }
		public override int IndexOf(object value) { return this.items.IndexOf((PgSqlParameter)value); }
		public override void AddRange(Array values) { foreach (object v in values) this.Add(v); }
		/// <summary>
		/// Insert throws in this stub, unlike Devart's collection, which places the parameter at
		/// the given index.
		/// </summary>
		public override void Insert(int index, object value) { throw new NotSupportedException(); }
		public override void Remove(object value) { this.RemoveAt(this.IndexOf(value)); }
		public override void RemoveAt(int index) { this.inner.Remove(this.items[index].Inner); this.items.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { this.RemoveAt(this.IndexOf(parameterName)); }
		protected override DbParameter GetParameter(int index) { return this.items[index]; }
		protected override DbParameter GetParameter(string parameterName) { return this[parameterName]; }
		/// <summary>
		/// Replacing a parameter through the indexer throws in this stub, whereas Devart's
		/// collection replaces it.
		/// </summary>
		protected override void SetParameter(int index, DbParameter value) { throw new NotSupportedException(); }
		protected override void SetParameter(string parameterName, DbParameter value) { throw new NotSupportedException(); }
	}

	public class PgSqlCommand : DbCommand
	{
		private readonly NpgsqlCommand inner = new NpgsqlCommand();
		private readonly PgSqlParameterCollection parameters;
		private PgSqlConnection connection;
		private PgSqlTransaction transaction;

		public PgSqlCommand()
		{
			this.parameters = new PgSqlParameterCollection(this.inner.Parameters);
		}

		public PgSqlCommand(string commandText) : this()
		{
			this.CommandText = commandText;
		}

		public PgSqlCommand(string commandText, PgSqlConnection connection) : this(commandText)
		{
			this.Connection = connection;
		}

		public PgSqlCommand(string commandText, PgSqlConnection connection, PgSqlTransaction transaction) : this(commandText, connection)
		{
			this.Transaction = transaction;
		}

		public override string CommandText { get { return this.inner.CommandText; } set { this.inner.CommandText = value; } }
		public override int CommandTimeout { get { return this.inner.CommandTimeout; } set { this.inner.CommandTimeout = value; } }
		public override CommandType CommandType { get { return this.inner.CommandType; } set { this.inner.CommandType = value; } }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get { return this.inner.UpdatedRowSource; } set { this.inner.UpdatedRowSource = value; } }
		public new PgSqlParameterCollection Parameters { get { return this.parameters; } }
		protected override DbParameterCollection DbParameterCollection { get { return this.parameters; } }

		public new PgSqlConnection Connection
		{
			get { return this.connection; }
			set { this.connection = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return this.connection; }
			set { this.connection = (PgSqlConnection)value; }
		}

		public new PgSqlTransaction Transaction
		{
			get { return this.transaction; }
			set { this.transaction = value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return this.transaction; }
			set { this.transaction = (PgSqlTransaction)value; }
		}

		private NpgsqlCommand Preparar()
		{
			if (this.connection.lector != null && !this.connection.lector.IsClosed)
			{
				this.connection.lector.Desprender();
			}
			this.inner.Connection = this.connection.Inner;
			return this.inner;
		}

		private static PgSqlException Error(NpgsqlException e)
		{
			return new PgSqlException(e.Message, e);
		}

		public override int ExecuteNonQuery()
		{
			try
			{
				return this.Preparar().ExecuteNonQuery();
			}
			catch (NpgsqlException e)
			{
				throw Error(e);
			}
		}

		public override object ExecuteScalar()
		{
			try
			{
				return this.Preparar().ExecuteScalar();
			}
			catch (NpgsqlException e)
			{
				throw Error(e);
			}
		}

		public new PgSqlDataReader ExecuteReader()
		{
			return this.ExecuteReader(CommandBehavior.Default);
		}

		public new PgSqlDataReader ExecuteReader(CommandBehavior behavior)
		{
			try
			{
				NpgsqlCommand npgCommand = this.Preparar();
				return this.connection.lector = new PgSqlDataReader(npgCommand.ExecuteReader(behavior));
			}
			catch (NpgsqlException e)
			{
				throw Error(e);
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return this.ExecuteReader(behavior);
		}

		public override void Cancel()
		{
			this.inner.Cancel();
		}

		/// <summary>
		/// Prepare does nothing in this stub, while Devart's PgSqlCommand prepares the statement on
		/// the server.
		/// </summary>
		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return new PgSqlParameter("", PgSqlType.VarChar);
		}
	}

	/// <summary>
	/// Like Devart's, whose readers fetch all rows: a reader still open when another command runs on its connection
	/// keeps its remaining rows (from the current one) in memory and frees the connection. Npgsql hands the same reader
	/// object to the next command of its connection, so a closed reader keeps its own state.
	/// </summary>
	public class PgSqlDataReader : DbDataReader
	{
		private DbDataReader inner;
		private bool enFila;
		private bool leido;
		private bool cerrado;

		internal PgSqlDataReader(NpgsqlDataReader inner)
		{
			this.inner = inner;
		}

		internal void Desprender()
		{
			if (this.leido && !this.enFila)
			{
				this.inner.Close();
				return;
			}
			DataTable filas = new DataTable();
			for (int i = 0; i < this.inner.FieldCount; i++)
			{
				string nombre = this.inner.GetName(i);
				filas.Columns.Add(filas.Columns.Contains(nombre) ? nombre + i : nombre, this.inner.GetFieldType(i));
			}
			bool actual = this.enFila;
			if (!this.leido)
			{
				this.enFila = this.inner.Read();
			}
			while (this.enFila)
			{
				object[] valores = new object[this.inner.FieldCount];
				this.inner.GetValues(valores);
				filas.Rows.Add(valores);
				this.enFila = this.inner.Read();
			}
			this.inner.Close();
			this.inner = filas.CreateDataReader();
			this.enFila = actual && this.inner.Read();
		}

		public override object this[int ordinal] { get { return this.inner[ordinal]; } }
		public override object this[string name] { get { return this.inner[name]; } }
		public override int Depth { get { return this.inner.Depth; } }
		public override int FieldCount { get { return this.inner.FieldCount; } }
		public override bool HasRows { get { return this.inner.HasRows; } }
		public override bool IsClosed { get { return this.cerrado || this.inner.IsClosed; } }
		public override int RecordsAffected { get { return this.inner.RecordsAffected; } }
		public override bool GetBoolean(int ordinal) { return this.inner.GetBoolean(ordinal); }
		public override byte GetByte(int ordinal) { return this.inner.GetByte(ordinal); }
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return this.inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override char GetChar(int ordinal) { return this.inner.GetChar(ordinal); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return this.inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override string GetDataTypeName(int ordinal) { return this.inner.GetDataTypeName(ordinal); }
		public override DateTime GetDateTime(int ordinal) { return this.inner.GetDateTime(ordinal); }
		public override decimal GetDecimal(int ordinal) { return this.inner.GetDecimal(ordinal); }
		public override double GetDouble(int ordinal) { return this.inner.GetDouble(ordinal); }
		public override Type GetFieldType(int ordinal) { return this.inner.GetFieldType(ordinal); }
		public override float GetFloat(int ordinal) { return this.inner.GetFloat(ordinal); }
		public override Guid GetGuid(int ordinal) { return this.inner.GetGuid(ordinal); }
		public override short GetInt16(int ordinal) { return this.inner.GetInt16(ordinal); }
		public override int GetInt32(int ordinal) { return this.inner.GetInt32(ordinal); }
		public override long GetInt64(int ordinal) { return this.inner.GetInt64(ordinal); }
		public int GetInt(int ordinal) { return Convert.ToInt32(this.inner.GetValue(ordinal)); }
		public override string GetName(int ordinal) { return this.inner.GetName(ordinal); }
		public override int GetOrdinal(string name) { return this.inner.GetOrdinal(name); }
		public override string GetString(int ordinal) { return Convert.ToString(this.inner.GetValue(ordinal)); }
		public string GetString(string name) { return this.GetString(this.GetOrdinal(name)); }
		public override object GetValue(int ordinal) { return this.inner.GetValue(ordinal); }
		public override int GetValues(object[] values) { return this.inner.GetValues(values); }
		public override bool IsDBNull(int ordinal) { return this.inner.IsDBNull(ordinal); }
		public override bool NextResult() { return this.inner.NextResult(); }
		public override bool Read()
		{
			this.leido = true;
			return this.enFila = this.inner.Read();
		}
		public override DataTable GetSchemaTable() { return this.inner.GetSchemaTable(); }
		public override System.Collections.IEnumerator GetEnumerator() { return this.inner.GetEnumerator(); }

		public override void Close()
		{
			this.cerrado = true;
			this.inner.Close();
		}

		public decimal GetDecimal(string name) { return this.GetDecimal(this.GetOrdinal(name)); }
		public bool GetBoolean(string name) { return this.GetBoolean(this.GetOrdinal(name)); }
	}

	public class PgSqlDataAdapter : DbDataAdapter
	{
		public PgSqlDataAdapter()
		{
		}

		public PgSqlDataAdapter(PgSqlCommand selectCommand)
		{
			this.SelectCommand = selectCommand;
		}

		public PgSqlDataAdapter(string selectCommandText, PgSqlConnection connection)
		{
			this.SelectCommand = new PgSqlCommand(selectCommandText, connection);
		}

		public new PgSqlCommand SelectCommand
		{
			get { return (PgSqlCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}
	}
}
