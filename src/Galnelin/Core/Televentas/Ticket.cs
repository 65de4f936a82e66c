using System;
using Devart.Data.PostgreSql;
using Core.Lealtad.Clases;

namespace Galnelin.Core.Televentas
{
	/// <summary>
	/// A telesales ticket, table <c>televentas.ticket</c>: the seller who took the call and the customer it is for (a
	/// credit account, a loyalty expert with its workshop, an exclusive customer or a customer without an account).
	/// </summary>
	public class Ticket : Base
	{
		public Ticket(PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public int TicketID { get; private set; }
		public Sucursal Sucursal { get; private set; }
		public string CodigoVendedor { get; private set; }
		public string cliente_credito_codigo { get; private set; }
		public int ClienteIDExperto { get; private set; }
		public int ClienteIDExclusivo { get; private set; }
		public int TallerID { get; private set; }
		public ClienteLealtad ClienteExperto { get; private set; }
		public ClienteLealtad ClienteExclusivo { get; private set; }
		public TallerClienteExperto Taller { get; private set; }
		public bool ClienteNoRegistrado { get; private set; }
		public int cliente_no_registrado_id { get; private set; }

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The ticket a quote or an invoice was made for, read; null where it names none.
		/// </summary>
		public static Ticket DeDocumento(PgSqlConnection pConnection, int piTicketID)
		{
			Ticket tTicket = new Ticket(pConnection);
			return piTicketID > 0 && tTicket.RecuperarRegistro(piTicketID) ? tTicket : null;
		}

		/// <summary>
		/// Reads the ticket with its branch, its loyalty customers and workshop.
		/// </summary>
		public bool RecuperarRegistro(int piTicketID)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select sucursal, codigovendedor, cliente_credito_codigo, cliente_id_experto, cliente_id_exclusivo, " +
				"tallerid, cliente_no_registrado_id from televentas.ticket where ticketid = :ticketid", this.pscConnection);
			pscCommand.Parameters.Add("ticketid", PgSqlType.Int).Value = piTicketID;
			string sSucursal;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				this.Recuperado = pdrReader.Read();
				if (!this.Recuperado)
				{
					return false;
				}
				this.TicketID = piTicketID;
				sSucursal = pdrReader.GetString(0);
				this.CodigoVendedor = pdrReader.GetString(1);
				this.cliente_credito_codigo = pdrReader.IsDBNull(2) ? null : pdrReader.GetString(2);
				this.ClienteIDExperto = pdrReader.GetInt32(3);
				this.ClienteIDExclusivo = pdrReader.GetInt32(4);
				this.TallerID = pdrReader.GetInt32(5);
				this.ClienteNoRegistrado = !pdrReader.IsDBNull(6);
				this.cliente_no_registrado_id = this.ClienteNoRegistrado ? pdrReader.GetInt32(6) : 0;
			}
			finally
			{
				pdrReader.Close();
			}
			this.Sucursal = new Sucursal(this.pscConnection);
			this.Sucursal.RecuperarRegistro(sSucursal);
			this.ClienteExperto = this.RecuperarCliente(this.ClienteIDExperto);
			this.ClienteExclusivo = this.RecuperarCliente(this.ClienteIDExclusivo);
			this.Taller = null;
			if (this.TallerID > 0)
			{
				this.Taller = new TallerClienteExperto(this.pscConnection);
				this.Taller.RecuperarRegistro(this.TallerID);
			}
			return true;
		}

		private ClienteLealtad RecuperarCliente(int piClienteID)
		{
			if (piClienteID <= 0)
			{
				return null;
			}
			ClienteLealtad clCliente = new ClienteLealtad(this.pscConnection);
			return clCliente.RecuperarRegistro(piClienteID) ? clCliente : null;
		}
	}
}
