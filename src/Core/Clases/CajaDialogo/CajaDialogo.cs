/*
 * Wraps MessageBox.Show in fixed titles and icons for errors, warnings, information and yes/no
 * questions, plus one owned dialog whose title the caller picks.
 */
using System.Windows.Forms;

namespace Core.Clases.CajaDialogo
{
	/// <summary>
	/// Dialog boxes with a title of the caller's and the icon its kind asks for.
	/// </summary>
	public static class CajaDialogo
	{
		public enum BotonesDialogo
		{
			Aceptar,
			Ok,
			OK,
			Warning,
			Error
		}

		public static void Error(string psMensaje)
		{
			MessageBox.Show(psMensaje, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void Error(string psMensaje, System.Exception pError)
		{
			// The exception's message goes on its own line below the caller's text.
			MessageBox.Show(psMensaje + "\n" + pError.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void Warning(string psMensaje)
		{
			MessageBox.Show(psMensaje, "Advertencia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void Information(string psMensaje)
		{
			MessageBox.Show(psMensaje, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static DialogResult Question(string psMensaje)
		{
			return MessageBox.Show(psMensaje, "Pregunta", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		public static DialogResult Show(IWin32Window pOwner, string psTitulo, string psMensaje, BotonesDialogo pBotones)
		{
			// Only Warning and Error change the icon; Aceptar, Ok and OK all show Information, and
			// every value gets a single OK button.
			MessageBoxIcon mbiIcono = pBotones == BotonesDialogo.Warning ? MessageBoxIcon.Warning
				: pBotones == BotonesDialogo.Error ? MessageBoxIcon.Error : MessageBoxIcon.Information;
			return MessageBox.Show(pOwner, psMensaje, psTitulo, MessageBoxButtons.OK, mbiIcono);
		}
	}
}
