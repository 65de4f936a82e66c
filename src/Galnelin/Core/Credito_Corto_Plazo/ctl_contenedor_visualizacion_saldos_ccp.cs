/*
 * Shows a seller's available short-term credit in a small popup control. The constructor lays out
 * a label and a Cerrar button. A click on the button raises OnCerrarPopup, and a mouse-down on the
 * label raises OnMoverPopup, so the host can close or drag the popup. ConstruirControl must be
 * called to fill the label; until then it is blank.
 */
using System;
using System.Windows.Forms;
using Devart.Data.PostgreSql;

namespace Galnelin.Core.Credito_Corto_Plazo
{
	/// <summary>
	/// A seller's short-term credit (CCP): the amount he may still give; Cerrar closes the popup holding it.
	/// </summary>
	public class ctl_contenedor_visualizacion_saldos_ccp : UserControl
	{
		private readonly Label lblSaldo = new Label();
		private readonly Button cmdCerrar = new Button();

		public event EventHandler OnCerrarPopup;
		public event EventHandler OnMoverPopup;

		public ctl_contenedor_visualizacion_saldos_ccp()
		{
			this.Size = new System.Drawing.Size(300, 80);
			this.lblSaldo.SetBounds(8, 8, 284, 36);
			this.cmdCerrar.Text = "Cerrar";
			this.cmdCerrar.SetBounds(207, 48, 85, 26);
			this.cmdCerrar.Click += (sender, e) => this.OnCerrarPopup?.Invoke(this, EventArgs.Empty);
			this.lblSaldo.MouseDown += (sender, e) => this.OnMoverPopup?.Invoke(this, EventArgs.Empty);
			this.Controls.Add(this.lblSaldo);
			this.Controls.Add(this.cmdCerrar);
		}

		public void ConstruirControl(PgSqlConnection pConnection, string psCodigoVendedor)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select * from public.ft_proc_obtener_monto_credito_ccp_vendedor(:p_codigovendedor)", pConnection);
			// A null seller code is sent as an empty string, and it is trimmed both here and in
			// the label.
			pscCommand.Parameters.Add("p_codigovendedor", PgSqlType.VarChar).Value = (psCodigoVendedor ?? "").Trim();
			// The database function's single value becomes the balance; a null result converts to
			// 0.
			decimal dSaldo = Convert.ToDecimal(pscCommand.ExecuteScalar());
			// The balance is shown with group separators and two decimals, e.g. 12500.5 shows as
			// 12,500.50 under a culture that uses a comma for groups.
			this.lblSaldo.Text = "Crédito disponible del asesor " + (psCodigoVendedor ?? "").Trim() + ": " + dSaldo.ToString("#,##0.00");
		}
	}
}
