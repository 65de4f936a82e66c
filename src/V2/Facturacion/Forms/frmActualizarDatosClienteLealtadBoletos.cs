/*
 * Builds a form at run time with four labelled text boxes. It fills them from
 * ClienteLealtad.RecuperarRegistro for the client id given; if no record is found, the boxes stay
 * empty. On Guardar it runs an UPDATE on lealtad.clientes for that id over the connection passed
 * in. A save that succeeds sets DialogResult to OK and closes the form. A blank name stops the
 * save with a message.
 */
using System;
using System.Windows.Forms;
using Core.Lealtad.Clases;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// Updates a loyalty customer's name, phone and identity card (for the raffle tickets); Guardar writes them and
	/// marks the member as updated.
	/// </summary>
	public class frmActualizarDatosClienteLealtadBoletos : Form
	{
		/// <summary>
		/// This connection is kept from the constructor and used again by Guardar. The form neither
		/// opens nor closes it, so the caller's connection must still be open when Guardar runs.
		/// </summary>
		private readonly PgSqlConnection pscConnection;
		private readonly int iClienteID;
		public TextBox txtNombres = new TextBox();
		public TextBox txtApellido1 = new TextBox();
		public TextBox txtTelefono = new TextBox();
		public TextBox txtCedula = new TextBox();
		private readonly Button cmdGuardar = new Button();

		public frmActualizarDatosClienteLealtadBoletos(int piClienteID, ref PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
			this.iClienteID = piClienteID;
			this.Text = "Actualizar Nombre - Telefono e Identidad";
			this.ClientSize = new System.Drawing.Size(380, 170);
			this.StartPosition = FormStartPosition.CenterScreen;
			string[] aEtiquetas = { "Nombres:", "Apellido:", "Teléfono:", "Identidad:" };
			TextBox[] aCampos = { this.txtNombres, this.txtApellido1, this.txtTelefono, this.txtCedula };
			// Each row sits 28 pixels below the previous one: the label is at y = 12 + 28i and the
			// box at y = 10 + 28i. The last row (i = 3) has its box at y = 94, above the button at
			// 128.
			for (int i = 0; i < aCampos.Length; i++)
			{
				Label lblEtiqueta = new Label { Text = aEtiquetas[i] };
				lblEtiqueta.SetBounds(10, 12 + i * 28, 80, 20);
				aCampos[i].SetBounds(95, 10 + i * 28, 270, 20);
				this.Controls.Add(lblEtiqueta);
				this.Controls.Add(aCampos[i]);
			}
			this.cmdGuardar.Text = "Guardar";
			this.cmdGuardar.SetBounds(280, 128, 85, 28);
			this.cmdGuardar.Click += new EventHandler(this.cmdGuardar_Click);
			this.Controls.Add(this.cmdGuardar);

			ClienteLealtad clCliente = new ClienteLealtad(pConnection);
			if (clCliente.RecuperarRegistro(piClienteID))
			{
				this.txtNombres.Text = clCliente.Nombres;
				this.txtApellido1.Text = clCliente.Apellido1;
				this.txtTelefono.Text = clCliente.Celular;
				this.txtCedula.Text = clCliente.Cedula;
			}
		}

		private void cmdGuardar_Click(object sender, EventArgs e)
		{
			// Only the name is required. The surname, phone and identity card are trimmed and may
			// be saved empty.
			if (this.txtNombres.Text.Trim() == "")
			{
				MessageBox.Show("Debe ingresar el nombre del cliente.", "Cliente", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The update time comes from the database clock through now(), not from the
			// workstation. All values are sent as parameters.
			PgSqlCommand pscCommand = new PgSqlCommand("update lealtad.clientes set nombres = :nombres, apellido1 = :apellido1, celular = :celular, " +
				"cedula = :cedula, fecha_actualizacion = now() where clienteid = :clienteid", this.pscConnection);
			pscCommand.Parameters.Add("nombres", PgSqlType.VarChar).Value = this.txtNombres.Text.Trim();
			pscCommand.Parameters.Add("apellido1", PgSqlType.VarChar).Value = this.txtApellido1.Text.Trim();
			pscCommand.Parameters.Add("celular", PgSqlType.VarChar).Value = this.txtTelefono.Text.Trim();
			pscCommand.Parameters.Add("cedula", PgSqlType.VarChar).Value = this.txtCedula.Text.Trim();
			pscCommand.Parameters.Add("clienteid", PgSqlType.Int).Value = this.iClienteID;
			// If this throws, the exception leaves the handler before DialogResult is set, so the
			// form stays open.
			pscCommand.ExecuteNonQuery();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
