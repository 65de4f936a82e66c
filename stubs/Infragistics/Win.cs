// Stand-in for Infragistics.Win (NetAdvantage): appearances, value lists and the enums the designer code sets.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum EmbeddableElementDisplayStyle { Default, Standard, StandardAlternate, Flat, FlatBorderless, Office2000, OfficeXP, Office2003, Office2007, Office2007WithFullFocusRect, Office2010, VisualStudio2005, WindowsVista, WindowsVistaCalendar, ScenicRibbon }
	public enum ButtonDisplayStyle { Always, Never, OnMouseEnter, OnMouseEnterOrFocus, OnFocus }
	public enum HAlign { Default, Left, Center, Right }
	public enum VAlign { Default, Top, Middle, Bottom }
	public enum DefaultableBoolean { Default, True, False }
	public enum GradientStyle { Default, None, Vertical, Horizontal }
	public enum GradientAlignment { Default, Element, Client, Container, Form }
	public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
	public enum UIElementButtonStyle { Default, Button, Button3D, FlatBorderless, FlatBorderlessButton, Office2003ToolbarButton, Office2010Button, WindowsXPCommandButton }
	public enum DropDownStyle { Default, DropDown, DropDownList }

	public class FontData
	{
		public string BoldAsString { get; set; }
		public string ItalicAsString { get; set; }
		public string StrikeoutAsString { get; set; }
		public string UnderlineAsString { get; set; }
		public string Name { get; set; }
		public float SizeInPoints { get; set; }

		public DefaultableBoolean Bold
		{
			get { return this.BoldAsString == "True" ? DefaultableBoolean.True : this.BoldAsString == "False" ? DefaultableBoolean.False : DefaultableBoolean.Default; }
			set { this.BoldAsString = value == DefaultableBoolean.Default ? null : value.ToString(); }
		}
	}

	/// <summary>
	/// Holds what the designer code sets; the controls apply the colours, the font weight and an image.
	/// </summary>
	public partial class Appearance
	{
		private readonly FontData fontData = new FontData();
		private readonly List<Control> controles = new List<Control>();
		private Color foreColor;
		private Color backColor;

		public FontData FontData { get { return this.fontData; } }
		/// <summary>
		/// These, with the gradients, border colour, cursor and image alignment, are only held:
		/// AplicarA does not apply them, while the real appearance draws with them.
		/// </summary>
		public Color ForeColorDisabled { get; set; }
		public Color BackColor2 { get; set; }
		public Color BackColorDisabled { get; set; }
		public Color BackColorDisabled2 { get; set; }
		public Color BorderColor { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public GradientAlignment BackGradientAlignment { get; set; }
		public Cursor Cursor { get; set; }
		public object Image { get; set; }
		public HAlign ImageHAlign { get; set; }
		public VAlign ImageVAlign { get; set; }
		public HAlign TextHAlign { get; set; }
		public VAlign TextVAlign { get; set; }
		public TextTrimming TextTrimming { get; set; }

		public Color ForeColor
		{
			get { return this.foreColor; }
			set
			{
				this.foreColor = value;
				this.controles.ForEach(this.AplicarA);
			}
		}

		public Color BackColor
		{
			get { return this.backColor; }
			set
			{
				this.backColor = value;
				this.controles.ForEach(this.AplicarA);
			}
		}

		public string TextHAlignAsString
		{
			get { return this.TextHAlign.ToString(); }
			set { this.TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value); }
		}

		public string TextVAlignAsString
		{
			get { return this.TextVAlign.ToString(); }
			set { this.TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value); }
		}

		/// <summary>
		/// Gives a control a new appearance: its plain parts are applied now and again whenever a colour changes.
		/// </summary>
		public static Appearance Asignar(Control control, Appearance anterior, Appearance nueva)
		{
			if (anterior != null)
			{
				anterior.controles.Remove(control);
			}
			nueva.controles.Add(control);
			nueva.AplicarA(control);
			return nueva;
		}

		/// <summary>
		/// Applies the plain parts to a Windows Forms control: colours, bold text, text alignment and an image.
		/// </summary>
		public void AplicarA(Control control)
		{
			this.AlinearTexto(control);
			if (!this.ForeColor.IsEmpty)
			{
				control.ForeColor = this.ForeColor;
			}
			if (!this.BackColor.IsEmpty)
			{
				control.BackColor = this.BackColor;
			}
			// Only bold is applied, and it is never taken off again; the italic, strikeout,
			// underline, name and size in FontData are ignored, unlike the real appearance.
			if (this.FontData.BoldAsString == "True")
			{
				control.Font = new Font(control.Font, FontStyle.Bold);
			}
			Image imagen = this.Image as Image;
			if (imagen != null && control is ButtonBase)
			{
				((ButtonBase)control).Image = imagen;
			}
			else if (imagen != null && control is Label)
			{
				((Label)control).Image = imagen;
			}
			else if (imagen != null && control is PictureBox)
			{
				((PictureBox)control).Image = imagen;
			}
		}

		/// <summary>
		/// Sets the text alignment the appearance names, keeping the control's own where it names none.
		/// </summary>
		private void AlinearTexto(Control control)
		{
			if (this.TextHAlign == HAlign.Default && this.TextVAlign == VAlign.Default)
			{
				return;
			}
			TextBox texto = control as TextBox;
			if (texto != null)
			{
				if (this.TextHAlign != HAlign.Default)
				{
					texto.TextAlign = this.TextHAlign == HAlign.Left ? HorizontalAlignment.Left : this.TextHAlign == HAlign.Center ? HorizontalAlignment.Center : HorizontalAlignment.Right;
				}
				return;
			}
			Label etiqueta = control as Label;
			ButtonBase boton = control as ButtonBase;
			int actual = (int)Math.Log((int)(etiqueta != null ? etiqueta.TextAlign : boton != null ? boton.TextAlign : ContentAlignment.TopLeft), 2);
			int h = this.TextHAlign == HAlign.Default ? actual % 4 : (int)this.TextHAlign - 1;
			int v = this.TextVAlign == VAlign.Default ? actual / 4 : (int)this.TextVAlign - 1;
			ContentAlignment alineacion = (ContentAlignment)(1 << (h + 4 * v));
			if (etiqueta != null)
			{
				etiqueta.TextAlign = alineacion;
			}
			else if (boton != null)
			{
				boton.TextAlign = alineacion;
			}
		}
	}

	public class ValueListItem
	{
		public ValueListItem()
		{
		}

		public ValueListItem(object dataValue, string displayText)
		{
			this.DataValue = dataValue;
			this.DisplayText = displayText;
		}

		public object DataValue { get; set; }
		public string DisplayText { get; set; }

		public override string ToString()
		{
			return this.DisplayText ?? Convert.ToString(this.DataValue);
		}
	}

	/// <summary>
	/// The items of an option set or combo editor; the owner is told after each change to rebuild what it shows.
	/// </summary>
	public class ValueListItemsCollection
	{
		private readonly List<ValueListItem> items = new List<ValueListItem>();
		private readonly Action cambio;

		public ValueListItemsCollection(Action cambio)
		{
			this.cambio = cambio;
		}

		public int Count { get { return this.items.Count; } }

		public ValueListItem this[int index] { get { return this.items[index]; } }

		public ValueListItem Add(object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText);
			this.Add(item);
			return item;
		}

		public void Add(ValueListItem item)
		{
			this.items.Add(item);
			this.cambio();
		}

		public void AddRange(ValueListItem[] items)
		{
			this.items.AddRange(items);
			this.cambio();
		}

		public void RemoveAt(int index)
		{
			this.items.RemoveAt(index);
			this.cambio();
		}
	}
}
