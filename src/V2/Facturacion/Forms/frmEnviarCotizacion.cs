using System;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core;
using Galnelin.Reportes;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// Prints a quote of the branch, or sends it as a PDF to the address typed.
	/// </summary>
	public class frmEnviarCotizacion : Form
	{
		private PgSqlConnection pscConnection;
		private readonly string sSucursal;
		public TextBox txtNumeroCotizacion = new TextBox();
		public TextBox txtCorreo = new TextBox();
		public Button cmdImprimir = new Button();
		public Button cmdEnviar = new Button();

		public frmEnviarCotizacion(PgSqlConnection pConnection, string psSucursal)
		{
			this.pscConnection = pConnection;
			this.sSucursal = psSucursal;
			this.Text = "Imprimir o Enviar Cotización";
			this.ClientSize = new System.Drawing.Size(380, 110);
			this.StartPosition = FormStartPosition.CenterScreen;
			Label lblNumero = new Label { Text = "Cotización:" };
			lblNumero.SetBounds(10, 12, 80, 20);
			this.txtNumeroCotizacion.SetBounds(95, 10, 270, 20);
			Label lblCorreo = new Label { Text = "Correo:" };
			lblCorreo.SetBounds(10, 40, 80, 20);
			this.txtCorreo.SetBounds(95, 38, 270, 20);
			this.cmdImprimir.Text = "Imprimir";
			this.cmdImprimir.SetBounds(185, 72, 85, 28);
			this.cmdImprimir.Click += new EventHandler(this.cmdImprimir_Click);
			this.cmdEnviar.Text = "Enviar";
			this.cmdEnviar.SetBounds(280, 72, 85, 28);
			this.cmdEnviar.Click += new EventHandler(this.cmdEnviar_Click);
			this.Controls.AddRange(new Control[] { lblNumero, this.txtNumeroCotizacion, lblCorreo, this.txtCorreo, this.cmdImprimir, this.cmdEnviar });
		}

		private Cotizacion Recuperar()
		{
			Cotizacion cCotizacion = new Cotizacion(ref this.pscConnection);
			if (!cCotizacion.RecuperarRegistro(this.txtNumeroCotizacion.Text.Trim(), this.sSucursal))
			{
				MessageBox.Show("No existe la cotización " + this.txtNumeroCotizacion.Text.Trim() + ".", "Cotización", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
			return cCotizacion;
		}

		private void cmdImprimir_Click(object sender, EventArgs e)
		{
			Cotizacion cCotizacion = this.Recuperar();
			if (cCotizacion != null)
			{
				rptCotizacion rpt = new rptCotizacion(this.pscConnection, cCotizacion.NumeroCotizacion, this.sSucursal);
				rpt.Run();
				GrapeCity.ActiveReports.PrintExtension.Print(rpt.Document, false, false, true);
				this.DialogResult = DialogResult.OK;
			}
		}

		private void cmdEnviar_Click(object sender, EventArgs e)
		{
			Cotizacion cCotizacion = this.Recuperar();
			if (cCotizacion == null)
			{
				return;
			}
			string sCorreo = this.txtCorreo.Text.Trim() != "" ? this.txtCorreo.Text.Trim() : cCotizacion.CorreoElectronico;
			try
			{
				rptCotizacion rpt = new rptCotizacion(this.pscConnection, cCotizacion.NumeroCotizacion, this.sSucursal);
				rpt.Run();
				string sArchivo = System.IO.Path.Combine(Application.StartupPath, cCotizacion.NumeroCotizacion + ".pdf");
				new GrapeCity.ActiveReports.Export.Pdf.Section.PdfExport().Export(rpt.Document, sArchivo);
				MailUserConfiguration mucCuenta = new MailUserConfiguration(ref this.pscConnection);
				mucCuenta.Recuperar(mucCuenta.ObtenerCorreoSalida(this.sSucursal));
				CorreoElectronico ceCorreo = new CorreoElectronico(mucCuenta.Email, sCorreo, "", "Cotización No." + cCotizacion.NumeroCotizacion,
					CorreoElectronico.GetMailBodyV2(ref this.pscConnection, cCotizacion.NombreCliente, cCotizacion.CodigoVendedor, this.sSucursal,
					CorreoElectronico.TipoDocumento_Correo.Cotizacion, mucCuenta.Email), mucCuenta);
				ceCorreo.Adjuntararchivo(sArchivo);
				ceCorreo.EnviarMensaje();
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				MessageBox.Show("No se pudo enviar la cotización.\n" + ex.Message, "Correo", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
