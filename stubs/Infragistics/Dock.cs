// Stand-in for Infragistics.Win.UltraWinDock: the dock manager and its areas as plain panels; nothing docks or hides.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public class BeforeDockChangeEventArgs : CancelEventArgs
	{
	}

	public delegate void BeforeDockChangeEventHandler(object sender, BeforeDockChangeEventArgs e);

	public class UltraDockManager : Component, ISupportInitialize
	{
		public UltraDockManager()
		{
		}

		public UltraDockManager(IContainer container)
		{
			container.Add(this);
		}

		public Control HostControl { get; set; }

		public event BeforeDockChangeEventHandler BeforeDockChange;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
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
