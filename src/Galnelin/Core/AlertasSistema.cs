/*
 * Shows OK-only alert boxes whose title and icon follow the alert's kind, a fixed saved-data
 * notice and a yes/no question whose answer is returned.
 */
using System.Windows.Forms;

namespace Galnelin.Core
{
	/// <summary>
	/// The system's message boxes, one for each kind of alert.
	/// </summary>
	public static class AlertasSistema
	{
		public static void Error(string psMensaje)
		{
			MessageBox.Show(psMensaje, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void Fatal(string psMensaje)
		{
			// Fatal differs from Error only in its title and the Stop icon.
			MessageBox.Show(psMensaje, "Error Fatal", MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}

		public static void Warning(string psMensaje)
		{
			MessageBox.Show(psMensaje, "Advertencia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void Exclamation(string psMensaje)
		{
			MessageBox.Show(psMensaje, "Atención", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		public static void Info(string psMensaje)
		{
			MessageBox.Show(psMensaje, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static void Saved()
		{
			// Goes through Info, so it shares the Información title and icon.
			Info("Los datos fueron guardados exitosamente.");
		}

		public static DialogResult Question(string psMensaje)
		{
			return MessageBox.Show(psMensaje, "Pregunta", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
	}
}
