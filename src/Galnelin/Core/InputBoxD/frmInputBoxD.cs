/*
 * A small modal prompt. The caller sets ValidarEntero, shows the form and, on DialogResult.OK,
 * reads ValorDigitado, which holds the trimmed text that passed the checks in cmdAceptar_Click.
 */
using System;
using System.Windows.Forms;

namespace Galnelin.Core.InputBoxD
{
	/// <summary>
	/// Asks one value of up to the length given; with ValidarEntero only a whole number is taken.
	/// </summary>
	public class frmInputBoxD : Form
	{
		public TextBox txtValor = new TextBox();
		private readonly Label lblMensaje = new Label();
		private readonly Button cmdAceptar = new Button();
		private readonly Button cmdCancelar = new Button();

		public bool ValidarEntero = true;
		public string ValorDigitado = "";

		public frmInputBoxD(string psTitulo, string psMensaje, int piLongitud, int piAncho)
		{
			this.Text = psTitulo;
			this.ClientSize = new System.Drawing.Size(340, 100);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.lblMensaje.Text = psMensaje;
			this.lblMensaje.SetBounds(10, 10, 320, 20);
			// Limits how many characters can be typed.
			this.txtValor.MaxLength = piLongitud;
			this.txtValor.SetBounds(10, 34, 320, 20);
			this.cmdAceptar.Text = "Aceptar";
			this.cmdAceptar.SetBounds(150, 64, 85, 28);
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.cmdCancelar.Text = "Cancelar";
			this.cmdCancelar.SetBounds(245, 64, 85, 28);
			this.cmdCancelar.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { this.lblMensaje, this.txtValor, this.cmdAceptar, this.cmdCancelar });
			// Enter runs cmdAceptar_Click, and Escape closes with Cancel, leaving ValorDigitado as
			// it was.
			this.AcceptButton = this.cmdAceptar;
			this.CancelButton = this.cmdCancelar;
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			long lNumero;
			// Blank or whitespace-only text keeps the dialog open. With ValidarEntero, the trimmed
			// text must also parse as a long, so " 42 " is taken as "42" while "4.5" or "12a" is
			// refused.
			if (this.txtValor.Text.Trim() == "" || (this.ValidarEntero && !long.TryParse(this.txtValor.Text.Trim(), out lNumero)))
			{
				return;
			}
			this.ValorDigitado = this.txtValor.Text.Trim();
			// Setting the result closes the modal form.
			this.DialogResult = DialogResult.OK;
		}
	}
}
