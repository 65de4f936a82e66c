using System.Drawing;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core.Users_Login;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// A short-term credit (CCP) sale of an account: the commercial head holding the level signs with his password and
	/// names the seller who guarantees it (the aval).
	/// </summary>
	public class frmValidarNivelAutorizacion : frmValidarNivelAutorizacionConClave
	{
		public TextBox txtVendedorAval = new TextBox();

		public frmValidarNivelAutorizacion(PgSqlConnection pConnection, int piNivel, string psSucursal, string psCuentaCredito, decimal pdTotal,
			UsersLogin pUsuario) : base(pConnection, piNivel, psSucursal)
		{
			this.Text = "Crédito Corto Plazo " + psCuentaCredito + " por " + pdTotal.ToString("#,##0.00");
			this.ClientSize = new Size(300, 140);
			this.Controls.Add(new Label { Text = "Vendedor aval:", Location = new Point(12, 112), AutoSize = true });
			this.txtVendedorAval.SetBounds(100, 109, 185, 20);
			this.Controls.Add(this.txtVendedorAval);
		}

		public string Pro_CodigoJefeComercialSeleccionado
		{
			get { return this.User; }
		}

		public string Pro_CodigoVendedorSeleccionado
		{
			get { return this.txtVendedorAval.Text.Trim(); }
		}
	}
}
