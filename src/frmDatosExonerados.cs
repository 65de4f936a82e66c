/*
 * Modal form that collects the document a tax-exempt sale rests on: a registry number, an exempted
 * purchase order or a certificate. Each goes in one of three public editors that the caller reads
 * after an OK result. Aceptar requires at least one of them to be filled.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Galnelin.Bodega
{
	/// <summary>
	/// The document a tax-exempt sale rests on: an exemption registry number, a purchase order exempted or a
	/// certificate.
	/// </summary>
	public class frmDatosExonerados : Form
	{
		public UltraTextEditor txtRegistro = new UltraTextEditor();
		public UltraTextEditor txtOrden = new UltraTextEditor();
		public UltraTextEditor txtConstancia = new UltraTextEditor();

		public frmDatosExonerados()
		{
			this.Text = "Datos de exoneración";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(360, 140);
			string[] asEtiquetas = { "Registro:", "Orden:", "Constancia:" };
			UltraTextEditor[] auEditores = { this.txtRegistro, this.txtOrden, this.txtConstancia };
			// Both arrays are walked by the same index. Row i has its label at y = 15 + 30i and
			// its editor at y = 12 + 30i, so the editors sit at 12, 42 and 72.
			for (int i = 0; i < auEditores.Length; i++)
			{
				this.Controls.Add(new Label { Text = asEtiquetas[i], Location = new System.Drawing.Point(10, 15 + i * 30), AutoSize = true });
				auEditores[i].SetBounds(100, 12 + i * 30, 245, 20);
				this.Controls.Add(auEditores[i]);
			}
			Button cmdAceptar = new Button { Text = "Aceptar", Location = new System.Drawing.Point(190, 105) };
			cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			// Cancel closes with no check, and so does Esc.
			Button cmdCancelar = new Button { Text = "Cancelar", Location = new System.Drawing.Point(270, 105), DialogResult = DialogResult.Cancel };
			this.AcceptButton = cmdAceptar;
			this.CancelButton = cmdCancelar;
			this.Controls.Add(cmdAceptar);
			this.Controls.Add(cmdCancelar);
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			// Fields are trimmed first, so spaces alone count as empty; any one filled field is
			// enough.
			if (this.txtRegistro.Text.Trim() == "" && this.txtOrden.Text.Trim() == "" && this.txtConstancia.Text.Trim() == "")
			{
				Galnelin.Core.AlertasSistema.Error("Ingrese el documento de la exoneración.");
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
