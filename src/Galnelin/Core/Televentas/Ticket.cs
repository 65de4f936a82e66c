using Devart.Data.PostgreSql;

namespace Galnelin.Core.Televentas
{
	/// <summary>
	/// A telesales ticket a quote or an invoice comes from, and the expert customer it was opened for.
	/// </summary>
	public class Ticket
	{
		private readonly PgSqlConnection pscConnection;

		public int TicketID;
		public int ClienteIDExperto;

		public Ticket(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}
	}
}
