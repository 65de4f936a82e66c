using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Bodega;

namespace Galnelin.Bodega.Tests
{
	/// <summary>
	/// Drives the program as a user does: opens a screen from the main window's menu, types into its controls,
	/// fires their events and answers the message boxes it shows.
	/// </summary>
	public sealed class Pantallas : IDisposable
	{
		public readonly frmPrincipal Principal = new frmPrincipal();
		public readonly List<string> Mensajes = new List<string>();
		/// <summary>
		/// The button that answers each message box; None closes it.
		/// </summary>
		public DialogResult Respuesta = DialogResult.None;

		public Pantallas()
		{
			this.Principal.WindowState = FormWindowState.Normal;
			this.Principal.Show();
		}

		public static PgSqlConnection Conexion()
		{
			PgSqlConnection pscConnection = new PgSqlConnection(ConfigurationManager.ConnectionStrings["Galnelin"].ConnectionString);
			pscConnection.Open();
			return pscConnection;
		}

		public static object Escalar(string psSql, params object[] pValores)
		{
			using (PgSqlConnection pscConnection = Conexion())
			{
				PgSqlCommand pscCommand = new PgSqlCommand(psSql, pscConnection);
				for (int i = 0; i < pValores.Length; i++)
				{
					pscCommand.Parameters.AddWithValue("p" + i, pValores[i]);
				}
				return pscCommand.ExecuteScalar();
			}
		}

		/// <summary>
		/// Clicks the menu entry under its group and returns the MDI child it opened.
		/// </summary>
		public T Abrir<T>(string psGrupo, string psEntrada) where T : Form
		{
			ToolStripMenuItem tsiGrupo = this.Principal.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(i => i.Text == psGrupo);
			tsiGrupo.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == psEntrada).PerformClick();
			Application.DoEvents();
			return this.Principal.MdiChildren.OfType<T>().Last();
		}

		public static T Control<T>(Form pForm, string psNombre)
		{
			return (T)pForm.GetType().GetField(psNombre, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(pForm);
		}

		/// <summary>
		/// Raises a control's event through its protected On method, as the user's action would.
		/// </summary>
		public static void Evento(Control pControl, string psEvento, EventArgs e = null)
		{
			MethodInfo miMetodo = typeof(Control).GetMethod("On" + psEvento, BindingFlags.Instance | BindingFlags.NonPublic);
			miMetodo.Invoke(pControl, new object[] { e ?? EventArgs.Empty });
		}

		/// <summary>
		/// Clicks the item of the screen's explorer bar on the left.
		/// </summary>
		public static void Elemento(Form pForm, string psClave)
		{
			Evento(Control<Control>(pForm, "uExplorer").Controls[psClave], "Click");
		}

		public static void Tecla(Form pForm, Keys pTecla)
		{
			Evento(pForm, "KeyDown", new KeyEventArgs(pTecla));
		}

		/// <summary>
		/// Runs the action and closes each message box it shows, keeping its text in Mensajes; the boxes are answered
		/// with the answers given, in turn, then with Respuesta, or closed.
		/// </summary>
		public void Responder(Action pAccion, params DialogResult[] pRespuestas)
		{
			Queue<DialogResult> qRespuestas = new Queue<DialogResult>(pRespuestas);
			Mientras(pAccion, (sender, e) =>
			{
				foreach (Form fForm in Application.OpenForms.Cast<Form>().ToList())
				{
					if (fForm.GetType().Name == "MessageBoxForm")
					{
						this.Mensajes.Add(string.Join("|", fForm.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
							.Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(fForm))));
						DialogResult drRespuesta = qRespuestas.Count > 0 ? qRespuestas.Dequeue() : this.Respuesta;
						if (drRespuesta != DialogResult.None)
						{
							fForm.DialogResult = drRespuesta;
						}
						fForm.Close();
					}
				}
			});
		}

		/// <summary>
		/// Runs the action; once the modal dialog of type T is open, works it with pEnDialogo.
		/// </summary>
		public static void EnDialogo<T>(Action pAccion, Action<T> pEnDialogo) where T : Form
		{
			Mientras(pAccion, (sender, e) =>
			{
				T fDialogo = Application.OpenForms.OfType<T>().FirstOrDefault(d => d.Modal);
				if (fDialogo != null)
				{
					((Timer)sender).Stop();
					pEnDialogo(fDialogo);
				}
			});
		}

		/// <summary>
		/// Runs the action while a timer calls pTick, so the tick can work the boxes and dialogs the action opens.
		/// </summary>
		private static void Mientras(Action pAccion, EventHandler pTick)
		{
			Timer tTimer = new Timer { Interval = 50 };
			tTimer.Tick += pTick;
			tTimer.Start();
			try
			{
				pAccion();
			}
			finally
			{
				tTimer.Stop();
				tTimer.Dispose();
			}
		}

		/// <summary>
		/// Closes the screens left open, answering the boxes their closing shows (a field's validation).
		/// </summary>
		public void Dispose()
		{
			this.Responder(() =>
			{
				foreach (Form fForm in this.Principal.MdiChildren)
				{
					fForm.Close();
				}
			});
			this.Principal.Close();
			this.Principal.Dispose();
		}
	}
}
