/*
 * Builds a one-field name prompt with an Infragistics text editor. Aceptar sets DialogResult to OK
 * only when the trimmed text is not empty; otherwise the form stays open. The caller reads the
 * name from the public txtNombreCliente.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// Asks the new name of a cash customer; Aceptar takes it when not blank.
	/// </summary>
	public class frmCambioNombreCliente : Form
	{
		public UltraTextEditor txtNombreCliente = new UltraTextEditor();
		private readonly Label lblNombre = new Label();
		private readonly Button cmdAceptar = new Button();
		private readonly Button cmdCancelar = new Button();

		public frmCambioNombreCliente()
		{
			this.Text = "Cambio de Nombre del Cliente";
			this.ClientSize = new System.Drawing.Size(420, 90);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.lblNombre.Text = "Nombre:";
			this.lblNombre.SetBounds(10, 14, 70, 20);
			this.txtNombreCliente.Name = "txtNombreCliente";
			this.txtNombreCliente.SetBounds(85, 12, 320, 20);
			this.cmdAceptar.Text = "Aceptar";
			this.cmdAceptar.SetBounds(230, 50, 85, 28);
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.cmdCancelar.Text = "Cancelar";
			this.cmdCancelar.SetBounds(320, 50, 85, 28);
			// Cancel closes the form through the button's DialogResult, with no handler.
			this.cmdCancelar.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { this.lblNombre, this.txtNombreCliente, this.cmdAceptar, this.cmdCancelar });
			this.AcceptButton = this.cmdAceptar;
			this.CancelButton = this.cmdCancelar;
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			// A field of only spaces counts as blank. The text itself is left untrimmed, so a
			// caller reading txtNombreCliente.Text gets any leading or trailing spaces.
			if (this.txtNombreCliente.Text.Trim() != "")
			{
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
