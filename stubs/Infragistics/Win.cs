// Stand-in for Infragistics.Win (NetAdvantage): appearances and the enums the designer code sets.
using System;
using System.Drawing;

namespace Infragistics.Win
{
	public enum EmbeddableElementDisplayStyle { Default, Standard, Flat, Office2000, OfficeXP, Office2003, VisualStudio2005, Office2007, WindowsVista, ScenicRibbon }
	public enum ButtonDisplayStyle { Always, Never, OnMouseEnter, OnMouseEnterOrFocus, OnFocus }
	public enum HAlign { Default, Left, Center, Right }
	public enum VAlign { Default, Top, Middle, Bottom }
	public enum DefaultableBoolean { Default, True, False }

	public class FontData
	{
		public string BoldAsString { get; set; }
		public string ItalicAsString { get; set; }
		public string StrikeoutAsString { get; set; }
		public string UnderlineAsString { get; set; }
		public string Name { get; set; }
		public float SizeInPoints { get; set; }
	}

	/// <summary>
	/// Holds what the designer code sets; the controls apply the colours, the font weight and an image.
	/// </summary>
	public partial class Appearance
	{
		private readonly FontData fontData = new FontData();

		public FontData FontData { get { return this.fontData; } }
		public Color ForeColor { get; set; }
		public Color ForeColorDisabled { get; set; }
		public Color BackColor { get; set; }
		public object Image { get; set; }
		public HAlign ImageHAlign { get; set; }
		public VAlign ImageVAlign { get; set; }
		public HAlign TextHAlign { get; set; }
		public VAlign TextVAlign { get; set; }

		/// <summary>
		/// Applies the plain parts to a Windows Forms control: colours and bold text.
		/// </summary>
		public void AplicarA(System.Windows.Forms.Control control)
		{
			if (!this.ForeColor.IsEmpty)
			{
				control.ForeColor = this.ForeColor;
			}
			if (!this.BackColor.IsEmpty)
			{
				control.BackColor = this.BackColor;
			}
			if (this.FontData.BoldAsString == "True")
			{
				control.Font = new Font(control.Font, FontStyle.Bold);
			}
			Image imagen = this.Image as Image;
			if (imagen != null && control is System.Windows.Forms.ButtonBase)
			{
				((System.Windows.Forms.ButtonBase)control).Image = imagen;
			}
			else if (imagen != null && control is System.Windows.Forms.Label)
			{
				((System.Windows.Forms.Label)control).Image = imagen;
			}
		}
	}
}
