// Stand-in for Infragistics.Win.UltraWinExplorerBar: the explorer bar as a panel of groups with one button per item.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public class UltraExplorerBarItem
	{
		public string Key { get; set; }
		public string Text { get; set; }
	}

	public class UltraExplorerBarItemsCollection
	{
		internal readonly List<UltraExplorerBarItem> lista = new List<UltraExplorerBarItem>();
		private readonly UltraExplorerBar owner;

		internal UltraExplorerBarItemsCollection(UltraExplorerBar owner)
		{
			this.owner = owner;
		}

		public UltraExplorerBarItem Add(string key, string text)
		{
			UltraExplorerBarItem item = new UltraExplorerBarItem { Key = key, Text = text };
			this.lista.Add(item);
			this.owner.Mostrar();
			return item;
		}
	}

	public class UltraExplorerBarGroup
	{
		public UltraExplorerBarGroup(UltraExplorerBar owner)
		{
			this.Items = new UltraExplorerBarItemsCollection(owner);
		}

		public string Key { get; set; }
		public string Text { get; set; }
		public UltraExplorerBarItemsCollection Items { get; private set; }
	}

	public class UltraExplorerBarGroupsCollection
	{
		internal readonly List<UltraExplorerBarGroup> lista = new List<UltraExplorerBarGroup>();
		private readonly UltraExplorerBar owner;

		internal UltraExplorerBarGroupsCollection(UltraExplorerBar owner)
		{
			this.owner = owner;
		}

		public UltraExplorerBarGroup Add(string key, string text)
		{
			UltraExplorerBarGroup group = new UltraExplorerBarGroup(this.owner) { Key = key, Text = text };
			this.lista.Add(group);
			this.owner.Mostrar();
			return group;
		}
	}

	public class ItemEventArgs : EventArgs
	{
		public ItemEventArgs(UltraExplorerBarItem item)
		{
			this.Item = item;
		}

		public UltraExplorerBarItem Item { get; private set; }
	}

	public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);

	/// <summary>
	/// Shows each group's caption and a button per item; clicking a button raises ItemClick.
	/// </summary>
	public class UltraExplorerBar : FlowLayoutPanel
	{
		public UltraExplorerBar()
		{
			this.Groups = new UltraExplorerBarGroupsCollection(this);
			this.FlowDirection = FlowDirection.TopDown;
			this.WrapContents = false;
			this.AutoScroll = true;
		}

		public UltraExplorerBarGroupsCollection Groups { get; private set; }

		public event ItemClickEventHandler ItemClick;

		/// <summary>
		/// Each Add clears and rebuilds every label and button, and each group here stays open,
		/// unlike Infragistics, whose groups expand and collapse by a click on their header.
		/// </summary>
		internal void Mostrar()
		{
			this.Controls.Clear();
			foreach (UltraExplorerBarGroup group in this.Groups.lista)
			{
				this.Controls.Add(new Label { Text = group.Text, AutoSize = true });
				foreach (UltraExplorerBarItem item in group.Items.lista)
				{
					UltraExplorerBarItem elegido = item;
					Button boton = new BotonElemento { Text = item.Text, Name = item.Key, Width = 160 };
					boton.Click += (sender, e) =>
					{
						if (this.ItemClick != null)
						{
							this.ItemClick(this, new ItemEventArgs(elegido));
						}
					};
					this.Controls.Add(boton);
				}
			}
		}

		/// <summary>
		/// An item takes no focus: the field being edited keeps it while the item's action runs.
		/// </summary>
		private class BotonElemento : Button
		{
			public BotonElemento()
			{
				this.SetStyle(ControlStyles.Selectable, false);
			}
		}
	}
}
