using System.Windows.Forms;

namespace Galnelin.Bodega.V2.Busqueda
{
	/// <summary>
	/// The product search.
	/// </summary>
	public class frmConsultaProducto : Form
	{
	}
}
