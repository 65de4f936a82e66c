// Stand-in for Infragistics.Win.UltraWinEditors.UltraOptionSet: a panel of radio buttons built from its Items.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// One radio button per item, stacked when the height allows, else side by side; Value is the checked item's DataValue.
	/// </summary>
	public class UltraOptionSet : Panel, ISupportInitialize
	{
		private readonly ValueListItemsCollection items;
		private int checkedIndex = -1;

		public UltraOptionSet()
		{
			this.items = new ValueListItemsCollection(this.CrearBotones);
		}

		/// <summary>
		/// Appearance, ItemAppearance and BorderStyle are only held; the real option set draws with
		/// them.
		/// </summary>
		public Appearance Appearance { get; set; }
		public Appearance ItemAppearance { get; set; }
		public int ItemSpacingVertical { get; set; }
		public new UIElementBorderStyle BorderStyle { get; set; }

		public event EventHandler ValueChanged;

		public ValueListItemsCollection Items { get { return this.items; } }

		public int CheckedIndex
		{
			get { return this.checkedIndex; }
			set
			{
				if (value == this.checkedIndex)
				{
					return;
				}
				this.checkedIndex = value;
				for (int i = 0; i < this.Controls.Count; i++)
				{
					((RadioButton)this.Controls[i]).Checked = i == value;
				}
				if (this.ValueChanged != null)
				{
					this.ValueChanged(this, EventArgs.Empty);
				}
			}
		}

		public ValueListItem CheckedItem
		{
			get { return this.checkedIndex >= 0 && this.checkedIndex < this.items.Count ? this.items[this.checkedIndex] : null; }
		}

		public object Value
		{
			get { return this.CheckedItem == null ? null : this.CheckedItem.DataValue; }
			set
			{
				int indice = -1;
				for (int i = 0; i < this.items.Count; i++)
				{
					if (Equals(this.items[i].DataValue, value) || Convert.ToString(this.items[i].DataValue) == Convert.ToString(value))
					{
						indice = i;
						break;
					}
				}
				this.CheckedIndex = indice;
			}
		}

		public override string Text
		{
			get { return this.CheckedItem == null ? base.Text : this.CheckedItem.DisplayText; }
			set { base.Text = value; }
		}

		public new bool Focus()
		{
			return this.Controls.Count > 0 && this.Controls[Math.Max(this.checkedIndex, 0)].Focus();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private void CrearBotones()
		{
			this.Controls.Clear();
			for (int i = 0; i < this.items.Count; i++)
			{
				int indice = i;
				RadioButton boton = new RadioButton();
				boton.Text = this.items[i].DisplayText;
				boton.AutoSize = true;
				boton.Checked = i == this.checkedIndex;
				boton.CheckedChanged += (sender, e) =>
				{
					if (boton.Checked)
					{
						this.CheckedIndex = indice;
					}
				};
				boton.KeyDown += (sender, e) => this.OnKeyDown(e);
				this.Controls.Add(boton);
			}
			this.Colocar();
		}

		private void Colocar()
		{
			bool apilados = this.Height >= this.Controls.Count * (18 + this.ItemSpacingVertical);
			for (int i = 0; i < this.Controls.Count; i++)
			{
				this.Controls[i].Location = apilados ? new System.Drawing.Point(2, i * (18 + this.ItemSpacingVertical)) : new System.Drawing.Point(2 + i * this.Width / this.Controls.Count, 0);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.Colocar();
		}
	}
}
