// Stand-in for Infragistics.Win.UltraWinEditors.UltraComboEditor: a ComboBox showing its value-list items or a bound table.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Value is the selected item's DataValue (the ValueMember column when bound); ReadOnly disables the box.
	/// </summary>
	public class UltraComboEditor : ComboBox, ISupportInitialize
	{
		private readonly ValueListItemsCollection items;
		private Appearance appearance;
		private bool cargando;

		public UltraComboEditor()
		{
			this.items = new ValueListItemsCollection(this.CargarItems);
			base.DropDownStyle = ComboBoxStyle.DropDown;
		}

		/// <summary>
		/// These styles are only held and change nothing drawn here, unlike Infragistics, which
		/// draws the editor's border and drop-down button by them.
		/// </summary>
		public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
		public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }

		public event EventHandler ValueChanged;

		public new ValueListItemsCollection Items { get { return this.items; } }

		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = Appearance.Asignar(this, null, new Appearance())); }
			set { this.appearance = Appearance.Asignar(this, this.appearance, value); }
		}

		public new DropDownStyle DropDownStyle
		{
			get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown; }
			set { base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		/// <summary>
		/// Read-only disables the box here, so it greys out and takes no focus, unlike
		/// Infragistics, whose read-only editor stays enabled and only refuses edits.
		/// </summary>
		public bool ReadOnly
		{
			get { return !this.Enabled; }
			set { this.Enabled = !value; }
		}

		public object Value
		{
			get
			{
				if (this.DataSource != null)
				{
					return this.SelectedValue;
				}
				ValueListItem item = this.SelectedItem as ValueListItem;
				if (item != null)
				{
					return item.DataValue;
				}
				return this.Text == "" ? null : this.Text;
			}
			set
			{
				if (this.DataSource != null)
				{
					this.SelectedValue = value;
					return;
				}
				int indice = -1;
				for (int i = 0; i < this.items.Count; i++)
				{
					if (Equals(this.items[i].DataValue, value) || (value != null && Convert.ToString(this.items[i].DataValue) == Convert.ToString(value)))
					{
						indice = i;
						break;
					}
				}
				this.SelectedIndex = indice;
				if (indice < 0)
				{
					this.Text = Convert.ToString(value);
				}
			}
		}

		public new void DropDown()
		{
			this.DroppedDown = true;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (this.ValueChanged != null && !this.cargando)
			{
				this.ValueChanged(this, e);
			}
		}

		private void CargarItems()
		{
			object elegido = this.SelectedItem;
			this.cargando = true;
			base.Items.Clear();
			for (int i = 0; i < this.items.Count; i++)
			{
				base.Items.Add(this.items[i]);
			}
			this.SelectedItem = elegido;
			this.cargando = false;
			if (this.SelectedItem != elegido)
			{
				this.OnSelectedIndexChanged(EventArgs.Empty);
			}
		}
	}
}
