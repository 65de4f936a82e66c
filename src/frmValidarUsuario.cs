/*
 * Asks in a fixed dialog for a user code and password. The entry is accepted when the password
 * that UsersLogin.BuscarPass returns for the code, once decrypted, matches the typed one. The
 * virtual Autorizar then decides whether the dialog closes with OK, and in this base class it
 * always accepts. On OK the trimmed code is kept in User. Subclasses read User and the protected
 * connection after ShowDialog, as frmValidacionUsuario does for its permission check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core.Users_Login;

namespace Galnelin.Bodega
{
	/// <summary>
	/// Asks for an employee's code and password; OK when they match what usuarios_sistema keeps, and User is then
	/// the employee who signed.
	/// </summary>
	public class frmValidarUsuario : Form
	{
		/// <summary>
		/// Kept for subclasses, which run their own queries on it after a successful sign-in.
		/// </summary>
		protected readonly PgSqlConnection pscConnection;
		private readonly TextBox txtUsuario = new TextBox();
		private readonly TextBox txtClave = new TextBox { UseSystemPasswordChar = true };
		private readonly Button cmdAceptar = new Button { Text = "Aceptar" };
		private readonly Button cmdCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
		/// <summary>
		/// Set only on a successful sign-in and never cleared. A reused form that is later
		/// cancelled still reports the previous user.
		/// </summary>
		private string sUser = "";

		public frmValidarUsuario(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
			this.Text = "Autorización";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(300, 110);
			this.Controls.Add(new Label { Text = "Usuario:", Location = new Point(12, 15), AutoSize = true });
			this.Controls.Add(new Label { Text = "Contraseña:", Location = new Point(12, 45), AutoSize = true });
			this.txtUsuario.SetBounds(100, 12, 185, 20);
			this.txtClave.SetBounds(100, 42, 185, 20);
			this.cmdAceptar.SetBounds(100, 75, 85, 25);
			this.cmdCancelar.SetBounds(200, 75, 85, 25);
			this.Controls.AddRange(new Control[] { this.txtUsuario, this.txtClave, this.cmdAceptar, this.cmdCancelar });
			this.AcceptButton = this.cmdAceptar;
			this.CancelButton = this.cmdCancelar;
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
		}

		public string User
		{
			get { return this.sUser; }
		}

		/// <summary>
		/// Whether the employee who signed may authorize; a refusal shows its reason.
		/// </summary>
		protected virtual bool Autorizar(string psUsuario)
		{
			return true;
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			PgSqlConnection pConnection = this.pscConnection;
			// UsersLogin takes the connection by ref, and a readonly field cannot be passed by ref
			// outside a constructor, so a local copy is passed.
			UsersLogin ulUsuario = new UsersLogin(ref pConnection);
			string sClave = ulUsuario.BuscarPass(this.txtUsuario.Text);
			// An empty stored password counts as an unknown user. The check ignores case and trims
			// only the typed password, so a stored "Clave1" matches a typed " clave1 ".
			if (sClave == "" || ulUsuario.DecryptPassword(sClave).ToLower() != this.txtClave.Text.Trim().ToLower())
			{
				MessageBox.Show("Usuario o contraseña incorrectos.", "Autorización", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// When Autorizar returns false, the dialog stays open and User keeps its earlier
			// value.
			if (this.Autorizar(this.txtUsuario.Text.Trim()))
			{
				this.sUser = this.txtUsuario.Text.Trim();
				// The password box is emptied before closing, so it holds no password after the
				// dialog closes.
				this.txtClave.Text = "";
				this.DialogResult = DialogResult.OK;
			}
		}

		public frmValidarUsuario(ref PgSqlConnection pConnection) : this(pConnection)
		{
		}
	}
}
