/*
 * Read-only modal viewer for a text, titled Promociones.
 */
using System.Windows.Forms;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// Shows a text, such as the promotions a product is in.
	/// </summary>
	public class frmShowTip : Form
	{
		public frmShowTip(string psMensaje)
		{
			this.Text = "Promociones";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(400, 220);
			// Multiline, read-only and vertically scrolled, so a long list can be read but not
			// edited.
			TextBox txtMensaje = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, Text = psMensaje };
			// The single button is both AcceptButton and CancelButton, so Enter, Esc or a click
			// all close the form with OK.
			Button cmdCerrar = new Button { Text = "Cerrar", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
			this.AcceptButton = cmdCerrar;
			this.CancelButton = cmdCerrar;
			this.Controls.Add(txtMensaje);
			this.Controls.Add(cmdCerrar);
		}
	}
}
