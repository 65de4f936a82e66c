using Devart.Data.PostgreSql;
using Galnelin.Core;

namespace Galnelin.Bodega
{
	/// <summary>
	/// A supervisor's authorization for what the user asks: ValidarUsuario returns when a supervisor with the
	/// billing permissions signs, and throws otherwise.
	/// </summary>
	public class frmValidacionUsuario : frmValidarUsuario
	{
		public frmValidacionUsuario(PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public void ValidarUsuario(string psUsuario)
		{
			this.Text = "Autorización para " + psUsuario;
			if (this.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				throw new GalnelinException("No se ingresó la autorización.");
			}
			ValidacionFormulario.ValidarPermisos(this.pscConnection, this.User, "11100000");
		}
	}
}
