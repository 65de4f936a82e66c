using System.Windows.Forms;

namespace Galnelin.Core.AdministracionRuteros
{
	/// <summary>
	/// The bar of delivery riders available; its clock refreshes it.
	/// </summary>
	public class cBarraRuterosDisponiblesCore : UserControl
	{
		public Timer Reloj = new Timer();
	}
}
