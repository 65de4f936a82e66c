using System;
using System.Windows.Forms;

namespace Galnelin.Bodega
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new frmPrincipal());
		}
	}
}
