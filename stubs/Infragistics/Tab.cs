// Stand-in for Infragistics.Win.UltraWinTabControl: the tab control on a TabControl, its tabs, pages and shared page.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	public enum UltraTabControlStyle { Default, Office2003, Office2007, VisualStudio2005, Wizard }

	public class UltraTab
	{
		public string Key { get; set; }
		public string Text { get; set; }
		public UltraTabPageControl TabPage { get; set; }
	}

	public class UltraTabPageControl : TabPage
	{
	}

	/// <summary>
	/// Holds the controls shown on every tab; it moves onto the selected page, under that page's own controls.
	/// </summary>
	public class UltraTabSharedControlsPage : Panel
	{
	}

	public class UltraTabsCollection
	{
		private readonly List<UltraTab> tabs = new List<UltraTab>();
		private readonly UltraTabControl owner;

		public UltraTabsCollection(UltraTabControl owner)
		{
			this.owner = owner;
		}

		public UltraTab this[int index] { get { return this.tabs[index]; } }

		public int Count { get { return this.tabs.Count; } }

		public void AddRange(UltraTab[] tabs)
		{
			this.tabs.AddRange(tabs);
			this.owner.CargarPaginas(this.tabs);
		}
	}

	public class SelectedTabChangedEventArgs : EventArgs
	{
		public SelectedTabChangedEventArgs(UltraTab tab)
		{
			this.Tab = tab;
		}

		public UltraTab Tab { get; private set; }
	}

	public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

	/// <summary>
	/// A TabControl whose pages come from its Tabs, in their order, captioned with each tab's Text.
	/// </summary>
	public class UltraTabControl : TabControl, ISupportInitialize
	{
		private readonly List<Control> sharedControls = new List<Control>();
		private readonly UltraTabsCollection tabs;
		private UltraTab selectedTab;

		public UltraTabControl()
		{
			this.tabs = new UltraTabsCollection(this);
		}

		public UltraTabSharedControlsPage SharedControlsPage { get; set; }
		public UltraTabControlStyle Style { get; set; }

		public event SelectedTabChangedEventHandler SelectedTabChanged;

		public UltraTabsCollection Tabs { get { return this.tabs; } }

		public List<Control> SharedControls { get { return this.sharedControls; } }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public new UltraTab SelectedTab
		{
			get { return this.selectedTab; }
			set { base.SelectedTab = value.TabPage; }
		}

		protected override Control.ControlCollection CreateControlsInstance()
		{
			return new ColeccionControles(this);
		}

		internal void CargarPaginas(List<UltraTab> tabs)
		{
			this.TabPages.Clear();
			foreach (UltraTab tab in tabs)
			{
				tab.TabPage.Text = tab.Text;
				this.TabPages.Add(tab.TabPage);
			}
			this.MostrarPagina();
		}

		/// <summary>
		/// The shared page went onto the first page before that page's own controls: it goes under them once they are there.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (this.SharedControlsPage != null)
			{
				this.SharedControlsPage.SendToBack();
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			this.MostrarPagina();
		}

		private void MostrarPagina()
		{
			UltraTab anterior = this.selectedTab;
			this.selectedTab = this.SelectedIndex >= 0 && this.SelectedIndex < this.tabs.Count ? this.tabs[this.SelectedIndex] : null;
			if (this.selectedTab == null || this.selectedTab == anterior)
			{
				return;
			}
			if (this.SharedControlsPage != null)
			{
				this.SharedControlsPage.Dock = DockStyle.Fill;
				this.SharedControlsPage.Parent = this.selectedTab.TabPage;
				this.SharedControlsPage.SendToBack();
			}
			if (this.SelectedTabChanged != null)
			{
				this.SelectedTabChanged(this, new SelectedTabChangedEventArgs(this.selectedTab));
			}
		}

		/// <summary>
		/// Takes tab pages as a TabControl does and keeps the shared page out of the tabs.
		/// </summary>
		private class ColeccionControles : TabControl.ControlCollection
		{
			public ColeccionControles(UltraTabControl owner) : base(owner)
			{
			}

			public override void Add(Control value)
			{
				if (!(value is UltraTabSharedControlsPage))
				{
					base.Add(value);
				}
			}
		}
	}
}
