/*
 * Builds a plain-text MailMessage from the sender, recipient, optional copy, subject and body,
 * lets files be attached, and sends it with SmtpClient to the account's server and port.
 * GetMailBodyV2 stands apart and only composes the greeting text for a quotation or an invoice.
 */
using System.Net.Mail;
using Devart.Data.PostgreSql;

namespace Galnelin.Core
{
	/// <summary>
	/// A message sent through the branch's mail account, with its attachments.
	/// </summary>
	public class CorreoElectronico
	{
		public enum TipoDocumento_Correo
		{
			Cotizacion,
			Factura
		}

		private readonly MailMessage mmMensaje;
		private readonly MailUserConfiguration mucCuenta;

		public CorreoElectronico(string psDe, string psPara, string psCopia, string psAsunto, string psCuerpo, MailUserConfiguration pCuenta)
		{
			this.mmMensaje = new MailMessage(psDe, psPara, psAsunto, psCuerpo) { IsBodyHtml = false };
			// A null or empty copy address adds no CC.
			if (!string.IsNullOrEmpty(psCopia))
			{
				this.mmMensaje.CC.Add(psCopia);
			}
			this.mucCuenta = pCuenta;
		}

		/// <summary>
		/// The text of the message sent with a document to a customer.
		/// </summary>
		public static string GetMailBodyV2(ref PgSqlConnection pConnection, string psCliente, string psVendedor, string psSucursal,
			TipoDocumento_Correo pTipo, string psCorreoSalida)
		{
			// Only Cotizacion yields "cotización"; any other value yields "factura".
			return "Estimado(a) " + psCliente + ":\n\nAdjuntamos su " + (pTipo == TipoDocumento_Correo.Cotizacion ? "cotización" : "factura") +
				".\n\nAtentamente,\n" + psVendedor + "\n" + psSucursal + "\n" + psCorreoSalida;
		}

		public void Adjuntararchivo(string psArchivo)
		{
			// The file is read into memory, so it is not held open, and the attachment is named by
			// its file name alone.
			this.mmMensaje.Attachments.Add(new Attachment(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(psArchivo)), System.IO.Path.GetFileName(psArchivo)));
		}

		public void EnviarMensaje()
		{
			// Only host and port come from the account, and the client is disposed right after
			// sending.
			using (SmtpClient scCliente = new SmtpClient(this.mucCuenta.Servidor, this.mucCuenta.Puerto))
			{
				scCliente.Send(this.mmMensaje);
			}
		}
	}
}
