/*
 * Builds a fixed-size dialog with a message, an identification number field and a name field,
 * where the first field is labelled by the given identification type. The caller shows it modally
 * and reads NumeroDocumento and NombreCliente once it returns OK. Aceptar closes the dialog only
 * when both trimmed fields have text. Cancelar, or Esc through CancelButton, closes it with
 * Cancel.
 */
using System;
using System.Windows.Forms;
using Devart.Data.PostgreSql;

namespace Galnelin.Core.CambiosFiscales
{
	/// <summary>
	/// Asks the identification number and name of the person a fiscal document is made out to.
	/// </summary>
	public class frmDatosAdicionalesCliente : Form
	{
		/// <summary>
		/// Both text boxes are public so callers can fill or read them directly; the properties
		/// below return trimmed text.
		/// </summary>
		public TextBox txtNumeroDocumento = new TextBox();
		public TextBox txtNombreCliente = new TextBox();
		private readonly Button cmdAceptar = new Button();
		private readonly Button cmdCancelar = new Button();

		public frmDatosAdicionalesCliente(ref PgSqlConnection pConnection, Factura.TipoIdentificacionCliente ptTipo, string psMensaje)
		{
			this.Text = "Datos del cliente";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(420, 150);
			Label lblMensaje = new Label { Text = psMensaje, Location = new System.Drawing.Point(10, 8), Size = new System.Drawing.Size(400, 32) };
			// The label shows the enum member's name plus a colon, so renaming a member of
			// TipoIdentificacionCliente changes the visible text.
			Label lblDocumento = new Label { Text = ptTipo.ToString() + ":", Location = new System.Drawing.Point(10, 48), AutoSize = true };
			Label lblNombre = new Label { Text = "Nombre:", Location = new System.Drawing.Point(10, 78), AutoSize = true };
			this.txtNumeroDocumento.SetBounds(100, 45, 300, 20);
			this.txtNombreCliente.SetBounds(100, 75, 300, 20);
			this.cmdAceptar.Text = "Aceptar";
			this.cmdAceptar.SetBounds(240, 112, 75, 25);
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.cmdCancelar.Text = "Cancelar";
			this.cmdCancelar.SetBounds(325, 112, 75, 25);
			this.cmdCancelar.DialogResult = DialogResult.Cancel;
			// Enter runs the same check as clicking Aceptar, while Esc cancels without any check.
			this.AcceptButton = this.cmdAceptar;
			this.CancelButton = this.cmdCancelar;
			this.Controls.AddRange(new Control[] { lblMensaje, lblDocumento, this.txtNumeroDocumento, lblNombre, this.txtNombreCliente, this.cmdAceptar, this.cmdCancelar });
		}

		public string NumeroDocumento
		{
			get { return this.txtNumeroDocumento.Text.Trim(); }
		}

		public string NombreCliente
		{
			get { return this.txtNombreCliente.Text.Trim(); }
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			// Example: a name of "   " trims to "" and is refused. The error is shown and
			// DialogResult stays unset, so the modal dialog remains open.
			if (this.NumeroDocumento == "" || this.NombreCliente == "")
			{
				AlertasSistema.Error("Debe ingresar el número de identificación y el nombre.");
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
