// Stand-in for Infragistics.Win.UltraWinDock: the dock manager and its areas as plain panels; nothing docks or hides.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public class BeforeDockChangeEventArgs : CancelEventArgs
	{
	}

	public delegate void BeforeDockChangeEventHandler(object sender, BeforeDockChangeEventArgs e);

	public class UltraDockManager : Component
	{
		public UltraDockManager()
		{
		}

		public UltraDockManager(IContainer container)
		{
			container.Add(this);
		}

		public event BeforeDockChangeEventHandler BeforeDockChange;
	}

	public class UnpinnedTabArea : Panel
	{
	}

	public class AutoHideControl : Panel
	{
	}

	public class WindowDockingArea : Panel
	{
	}

	public class DockableWindow : Panel
	{
	}
}
