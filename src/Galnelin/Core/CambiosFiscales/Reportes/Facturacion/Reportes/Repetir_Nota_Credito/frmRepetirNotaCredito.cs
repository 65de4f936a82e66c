/*
 * Lets the user type the number of an exchange/return, looks it up in the branch named by the
 * application's "sucursal" setting and, when found, opens its report in a viewer window under this
 * form's MDI parent. The constructor lays out the controls by hand, and the button runs Imprimir,
 * which checks the input, loads the record and shows the report.
 */
using System.Configuration;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core.Users_Login;
using Galnelin.Reportes;

namespace Galnelin.Core.CambiosFiscales.Reportes.Facturacion.Reportes.Repetir_Nota_Credito
{
	/// <summary>
	/// Reprints the credit note of an exchange/return of this installation's branch: its number, then Imprimir
	/// opens the note's preview.
	/// </summary>
	public class frmRepetirNotaCredito : Form
	{
		/// <summary>
		/// Kept only to hand to the CambioDevolucion lookup and to the report.
		/// </summary>
		private readonly PgSqlConnection pscConnection;
		private readonly TextBox txtNumero = new TextBox();
		private readonly Button cmdImprimir = new Button();

		public frmRepetirNotaCredito(PgSqlConnection pConnection, UsersLogin pUsuario)
		{
			this.pscConnection = pConnection;
			this.Text = "Repetir Nota de Crédito";
			this.Size = new System.Drawing.Size(320, 110);
			Label lblNumero = new Label { Text = "No. Cambio/Devolución:", Left = 8, Top = 12, Width = 140 };
			this.txtNumero.SetBounds(150, 10, 140, 20);
			this.cmdImprimir.SetBounds(150, 38, 90, 26);
			this.cmdImprimir.Text = "Imprimir";
			this.cmdImprimir.Click += (sender, e) => this.Imprimir();
			this.Controls.AddRange(new Control[] { lblNumero, this.txtNumero, this.cmdImprimir });
		}

		private void Imprimir()
		{
			// Whitespace-only input counts as empty, so no lookup runs.
			if (this.txtNumero.Text.Trim() == "")
			{
				AlertasSistema.Error("Debe ingresar un número de cambio/devolución.");
				return;
			}
			CambioDevolucion cdNota = new CambioDevolucion(this.pscConnection);
			// The branch comes from the configuration rather than from the user, so a number that
			// belongs to another branch is reported as not existing.
			if (!cdNota.RecuperarRegistro(this.txtNumero.Text, ConfigurationManager.AppSettings["sucursal"]))
			{
				AlertasSistema.Error("El número de cambio/devolución no existe.");
				return;
			}
			// The viewer is shown non-modally, and the report gets the number and branch from the
			// loaded record.
			new frmReporteador(new rptCambioDevolucion3PLG_nota_debito_credito(this.pscConnection, cdNota.NumeroDocumento, cdNota.Sucursal))
			{
				MdiParent = this.MdiParent
			}.Show();
		}
	}
}
