/*
 * Modal dialog for a customer's mobile number, pre-filled with psTelefono (null becomes empty). It
 * closes with OK only when the box holds eight digits, and the caller then reads Telefono; Cancel
 * or Esc closes it without changing Telefono.
 */
using System;
using System.Windows.Forms;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// Asks the customer's mobile number before a quote is saved; Aceptar takes it when it holds eight digits.
	/// </summary>
	public class frmIngresarTelefono : Form
	{
		public TextBox txtTelefono = new TextBox();
		private readonly Label lblTelefono = new Label();
		private readonly Button cmdAceptar = new Button();
		private readonly Button cmdCancelar = new Button();

		public string Telefono = "";

		public frmIngresarTelefono(string psTelefono)
		{
			this.Text = "Teléfono Celular del Cliente";
			this.ClientSize = new System.Drawing.Size(300, 90);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.lblTelefono.Text = "Celular:";
			this.lblTelefono.SetBounds(10, 14, 60, 20);
			this.txtTelefono.Text = psTelefono ?? "";
			this.txtTelefono.SetBounds(75, 12, 210, 20);
			this.cmdAceptar.Text = "Aceptar";
			this.cmdAceptar.SetBounds(110, 50, 85, 28);
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.cmdCancelar.Text = "Cancelar";
			this.cmdCancelar.SetBounds(200, 50, 85, 28);
			// Cancel closes with no check and leaves Telefono as the empty string it starts with.
			this.cmdCancelar.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { this.lblTelefono, this.txtTelefono, this.cmdAceptar, this.cmdCancelar });
			// Enter runs the same validation as clicking Aceptar.
			this.AcceptButton = this.cmdAceptar;
			this.CancelButton = this.cmdCancelar;
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			// Keeps only digit characters, so "9876-5432" gives "98765432" (8 digits, accepted)
			// while "504 9876 5432" gives 11 digits and is rejected.
			string sDigitos = new string(Array.FindAll(this.txtTelefono.Text.ToCharArray(), char.IsDigit));
			if (sDigitos.Length != 8)
			{
				MessageBox.Show("Ingrese el número celular del cliente (8 dígitos).", "Teléfono", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Telefono holds the digits alone, not the typed text with its separators.
			this.Telefono = sDigitos;
			this.DialogResult = DialogResult.OK;
		}
	}
}
