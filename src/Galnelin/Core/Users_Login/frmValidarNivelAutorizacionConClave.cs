using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Bodega;

namespace Galnelin.Core.Users_Login
{
	/// <summary>
	/// OK when an employee holding the authorization level in the branch signs with the password.
	/// </summary>
	public class frmValidarNivelAutorizacionConClave : frmValidarUsuario
	{
		private readonly int iNivel;
		private readonly string sSucursal;

		public frmValidarNivelAutorizacionConClave(PgSqlConnection pConnection, int piNivel, string psSucursal) : base(pConnection)
		{
			this.iNivel = piNivel;
			this.sSucursal = psSucursal;
			this.Text = "Autorización de nivel " + piNivel;
		}

		protected override bool Autorizar(string psUsuario)
		{
			PgSqlConnection pConnection = this.pscConnection;
			if (new UsersLogin(ref pConnection).TieneAutorizacionEnEsteNivel(psUsuario, this.iNivel, this.sSucursal))
			{
				return true;
			}
			MessageBox.Show("El usuario " + psUsuario + " no tiene autorización de nivel " + this.iNivel + " en la sucursal.", "Autorización",
				MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}

		/// <summary>
		/// The employee who signed.
		/// </summary>
		public string CodigoEmpleadoSeleccionado
		{
			get { return this.User; }
		}
	}
}
