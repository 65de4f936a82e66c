/*
 * Shows a fixed dialog with a day spinner from 0 to 365, preset from the current value. Both
 * buttons close the dialog through their DialogResult, with OK or Cancel. The caller reads
 * DiasCreditoIngresado afterwards.
 */
using System;
using System.Windows.Forms;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// Changes the credit days of a wholesale invoice.
	/// </summary>
	public class frmCambiarDiasCreditoMayoreo : Form
	{
		private readonly NumericUpDown nudDias = new NumericUpDown { Minimum = 0, Maximum = 365 };

		public frmCambiarDiasCreditoMayoreo(int piDiasActuales)
		{
			this.Text = "Días de crédito";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(260, 80);
			this.Controls.Add(new Label { Text = "Días:", Location = new System.Drawing.Point(10, 15), AutoSize = true });
			this.nudDias.SetBounds(80, 12, 160, 20);
			// The value is clamped because setting Value outside Minimum to Maximum throws. For
			// example, 400 shows 365 and -5 shows 0.
			this.nudDias.Value = Math.Max(0, Math.Min(365, piDiasActuales));
			this.Controls.Add(this.nudDias);
			Button cmdAceptar = new Button { Text = "Aceptar", Location = new System.Drawing.Point(80, 45), DialogResult = DialogResult.OK };
			Button cmdCancelar = new Button { Text = "Cancelar", Location = new System.Drawing.Point(165, 45), DialogResult = DialogResult.Cancel };
			this.AcceptButton = cmdAceptar;
			this.CancelButton = cmdCancelar;
			this.Controls.Add(cmdAceptar);
			this.Controls.Add(cmdCancelar);
		}

		public int DiasCreditoIngresado
		{
			// The value is read when the property is called, so it reflects the spinner as the
			// dialog left it.
			get { return (int)this.nudDias.Value; }
		}
	}
}
