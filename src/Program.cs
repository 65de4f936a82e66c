using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Galnelin.Bodega
{
	static class Program
	{
		private const int WM_KEYDOWN = 0x100;
		private const int WM_SYSKEYDOWN = 0x104;

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.ThreadException += Program.MostrarError;
			Application.AddMessageFilter(new FiltroTeclas());
			Application.Run(new frmPrincipal());
		}

		/// <summary>
		/// An error no screen catches is shown in the Windows Forms dialog, and the user goes on or quits.
		/// </summary>
		private static void MostrarError(object sender, ThreadExceptionEventArgs e)
		{
			using (ThreadExceptionDialog tedDialogo = new ThreadExceptionDialog(e.Exception))
			{
				if (tedDialogo.ShowDialog() == DialogResult.Abort)
				{
					Application.Exit();
				}
			}
		}

		/// <summary>
		/// Mono pre-processes a key (ProcessCmdKey, ProcessDialogKey, a form's AcceptButton) outside the guard of its
		/// message loop: this filter does it inside one, so an error there reaches MostrarError too. Where a modal
		/// dialog closed, Mono leaves no control with the focus, which Windows gives back to the active control of the
		/// form below: the key goes to that control, which takes the focus.
		/// </summary>
		private class FiltroTeclas : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN)
				{
					return false;
				}
				Control control = Control.FromHandle(m.HWnd);
				bool bSinFoco = m.HWnd == IntPtr.Zero;
				if (bSinFoco)
				{
					control = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal) ?? Application.OpenForms.Cast<Form>().Select(f => f.ActiveMdiChild).FirstOrDefault(f => f != null);
					while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
					{
						control = ((ContainerControl)control).ActiveControl;
					}
				}
				if (control == null)
				{
					return false;
				}
				try
				{
					if (bSinFoco)
					{
						control.Focus();
						m.HWnd = control.Handle;
					}
					if (control.PreProcessControlMessage(ref m) == PreProcessControlState.MessageProcessed)
					{
						return true;
					}
					if (bSinFoco)
					{
						control.WindowTarget.OnMessage(ref m);
					}
					return bSinFoco;
				}
				catch (Exception ex)
				{
					Program.MostrarError(control, new ThreadExceptionEventArgs(ex));
					return true;
				}
			}
		}
	}
}
