/*
 * Shows a read-only text summary of a loyalty member when the form loads. It takes a pooled
 * connection from the "Galnelin" connection string and calls
 * lealtad.sp_devuelve_resumen_cliente_lealtad with Carnet. It then writes the card number, the
 * branch and the seven returned fields into a docked multiline text box. The caller must set the
 * properties before the form loads, because they are read only in Load.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// The loyalty club's page of the member whose card was just read at the counter (his visits and purchases),
	/// opened beside the billing screen.
	/// </summary>
	public class frmBrowser_facturacion : Form
	{
		private TextBox txtPagina = new TextBox();

		public string Sucursal { get; set; }
		/// <summary>
		/// Carnet is the id sent to the database function; NumeroCarnet is only printed in the
		/// header.
		/// </summary>
		public int Carnet { get; set; }
		public bool Taller { get; set; }
		public bool NuevaVisita { get; set; }
		public int NumeroCarnet { get; set; }

		public frmBrowser_facturacion()
		{
			this.Text = "Cliente Lealtad";
			this.ClientSize = new System.Drawing.Size(460, 300);
			this.txtPagina.Multiline = true;
			this.txtPagina.ReadOnly = true;
			this.txtPagina.Dock = DockStyle.Fill;
			this.txtPagina.Name = "txtPagina";
			this.Controls.Add(this.txtPagina);
			this.Load += new EventHandler(this.frmBrowser_facturacion_Load);
		}

		private void frmBrowser_facturacion_Load(object sender, EventArgs e)
		{
			string sConnectionString = ConfigurationManager.ConnectionStrings["Galnelin"].ConnectionString;
			// The connection comes from the pool. The outer finally gives it back whether the
			// query succeeds or throws.
			PgSqlConnection pscConnection = ConnectionPool.InstanceOf(sConnectionString).Open();
			try
			{
				PgSqlCommand pscCommand = new PgSqlCommand("select nombre_cliente, tipo_cliente, miembro_desde, ultima_visita, visita_cada, compra_promedio, " +
					"compra_tanto_de_total_compras from lealtad.sp_devuelve_resumen_cliente_lealtad(:clienteid)", pscConnection);
				pscCommand.Parameters.Add("clienteid", PgSqlType.Int).Value = this.Carnet;
				PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
				try
				{
					// The header is written even when the function returns no row. For example,
					// NumeroCarnet 1234 gives "Tarjeta: 1234" followed by the branch line.
					string sPagina = "Tarjeta: " + this.NumeroCarnet + Environment.NewLine + "Sucursal: " + this.Sucursal + Environment.NewLine;
					if (pdrReader.Read())
					{
						// Columns are read by position, 0 to 6, in the order of the select list.
						// Reordering the select therefore changes which label each value gets.
						sPagina += "Cliente: " + pdrReader.GetString(0) + Environment.NewLine + "Tipo: " + pdrReader.GetString(1) + Environment.NewLine +
							"Miembro desde: " + pdrReader.GetString(2) + Environment.NewLine + "Última visita: " + pdrReader.GetString(3) + Environment.NewLine +
							"Visita cada: " + pdrReader.GetString(4) + Environment.NewLine + "Compra promedio: " + pdrReader.GetString(5) + Environment.NewLine +
							"Compras: " + pdrReader.GetString(6);
					}
					this.txtPagina.Text = sPagina;
				}
				finally
				{
					// The reader is closed before the connection goes back to the pool, so the
					// pooled connection is not handed on with an open reader.
					pdrReader.Close();
				}
			}
			finally
			{
				ConnectionPool.InstanceOf(sConnectionString).Close(pscConnection);
			}
		}
	}
}
