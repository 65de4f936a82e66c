/*
 * Keeps one ConnectionPool per distinct connection string in a static dictionary and creates each
 * pool on first request under a lock. Open always creates and opens a new PgSqlConnection, and
 * Close closes it, so this class itself reuses no connections.
 */
using System.Collections.Generic;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// One pool per connection string; each screen takes its own open connection and hands it back on Dispose.
	/// </summary>
	public class ConnectionPool
	{
		/// <summary>
		/// Guarded by the lock in InstanceOf; entries are never removed.
		/// </summary>
		private static readonly Dictionary<string, ConnectionPool> pools = new Dictionary<string, ConnectionPool>();
		private readonly string sConnectionString;

		private ConnectionPool(string psConnectionString)
		{
			this.sConnectionString = psConnectionString;
		}

		public static ConnectionPool InstanceOf(string psConnectionString)
		{
			lock (pools)
			{
				ConnectionPool pool;
				if (!pools.TryGetValue(psConnectionString, out pool))
				{
					pool = new ConnectionPool(psConnectionString);
					pools.Add(psConnectionString, pool);
				}
				return pool;
			}
		}

		public PgSqlConnection Open()
		{
			PgSqlConnection pscConnection = new PgSqlConnection(this.sConnectionString);
			pscConnection.Open();
			return pscConnection;
		}

		public void Close(PgSqlConnection pscConnection)
		{
			// Null is ignored so cleanup code can call Close even when Open failed.
			if (pscConnection != null)
			{
				pscConnection.Close();
			}
		}
	}
}
