using System.Windows.Forms;

namespace Core.BarcodeReader
{
	/// <summary>
	/// Message boxes of the point of sale.
	/// </summary>
	public static class CajasdeMensajes
	{
		public static DialogResult Pregunta(string psMensaje)
		{
			return MessageBox.Show(psMensaje, "Pregunta", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		public static void AvisoPrecaucion(string psMensaje)
		{
			MessageBox.Show(psMensaje, "Precaución", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
