using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.V2.Facturacion.Clases
{
	/// <summary>
	/// The web store: a customer's cart, kept under the customer's session token (table <c>carritos_web</c>), and the
	/// store page the seller opens for that customer.
	/// </summary>
	public static class AuthorizationApi
	{
		/// <summary>
		/// A product of the cart and its quantity; Pro_cargado marks it once it is on the invoice.
		/// </summary>
		public class codigo_cantidad
		{
			public string Pro_codigoproducto;
			public int Pro_cantidad;
			public bool Pro_cargado;
		}

		public static List<codigo_cantidad> extraerCarrito(string psToken, PgSqlConnection pConnection)
		{
			List<codigo_cantidad> lCarrito = new List<codigo_cantidad>();
			PgSqlCommand pscCommand = new PgSqlCommand("select codigoproducto, cantidad from carritos_web where token = :token order by id", pConnection);
			pscCommand.Parameters.Add("token", PgSqlType.VarChar).Value = psToken;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				while (pdrReader.Read())
				{
					lCarrito.Add(new codigo_cantidad { Pro_codigoproducto = pdrReader.GetString(0).Trim(), Pro_cantidad = pdrReader.GetInt32(1) });
				}
			}
			finally
			{
				pdrReader.Close();
			}
			return lCarrito;
		}

		/// <summary>
		/// Opens the store page (appSettings TiendaWebUrl) for the customer's token and the branch, where one is set.
		/// </summary>
		public static void startBrowser(string psToken, string psSucursal, PgSqlConnection pConnection)
		{
			string sUrl = ConfigurationManager.AppSettings["TiendaWebUrl"];
			if (!string.IsNullOrEmpty(sUrl))
			{
				Process.Start(sUrl + "?token=" + System.Uri.EscapeDataString(psToken ?? "") + "&sucursal=" + System.Uri.EscapeDataString(psSucursal));
			}
		}

		/// <summary>
		/// Opens the web session (a new token) of the customer being billed.
		/// </summary>
		public static string generarSession(string psNombreCliente, string psCodigoEmpleado, string psSucursal, string psCuentaCredito,
			PgSqlConnection pConnection)
		{
			string sToken = System.Guid.NewGuid().ToString("N");
			PgSqlCommand pscCommand = new PgSqlCommand("insert into sesiones_web (token, nombrecliente, codigoempleado, sucursal, cuentacredito) " +
				"values (:token, :nombrecliente, :codigoempleado, :sucursal, :cuentacredito)", pConnection);
			pscCommand.Parameters.Add("token", PgSqlType.VarChar).Value = sToken;
			pscCommand.Parameters.Add("nombrecliente", PgSqlType.VarChar).Value = psNombreCliente ?? "";
			pscCommand.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value = psCodigoEmpleado ?? "";
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal ?? "";
			pscCommand.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = psCuentaCredito ?? "";
			pscCommand.ExecuteNonQuery();
			return sToken;
		}

		public static void actualizarToken(string psToken, string psNombreCliente, string psCuentaCredito, PgSqlConnection pConnection)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("update sesiones_web set nombrecliente = :nombrecliente, cuentacredito = :cuentacredito " +
				"where token = :token", pConnection);
			pscCommand.Parameters.Add("nombrecliente", PgSqlType.VarChar).Value = psNombreCliente ?? "";
			pscCommand.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = psCuentaCredito ?? "";
			pscCommand.Parameters.Add("token", PgSqlType.VarChar).Value = psToken ?? "";
			pscCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Closes the session: its cart is no longer taken.
		/// </summary>
		public static void FinalizarToken(string psToken, PgSqlConnection pConnection)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("update sesiones_web set finalizada = true where token = :token", pConnection);
			pscCommand.Parameters.Add("token", PgSqlType.VarChar).Value = psToken ?? "";
			pscCommand.ExecuteNonQuery();
		}
	}
}
