// Stand-in for Infragistics.Win.Misc: labels, buttons, group boxes, panels and splitters on their Windows Forms twins.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A label at least one line of its font high, since Mono draws no text in a shorter one.
	/// </summary>
	public class UltraLabel : Label
	{
		private Appearance appearance;

		/// <summary>
		/// Only held; the real UltraLabel draws this border and wraps text by WrapText.
		/// </summary>
		public UIElementBorderStyle BorderStyleOuter { get; set; }
		public bool WrapText { get; set; }

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, width, Math.Max(height, this.Font.Height + 1), specified);
		}

		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = Appearance.Asignar(this, null, new Appearance())); }
			set { this.appearance = Appearance.Asignar(this, this.appearance, value); }
		}
	}

	public class UltraButton : Button
	{
		private Appearance appearance;

		public bool AcceptsFocus { get; set; }
		public UIElementButtonStyle ButtonStyle { get; set; }
		public bool FlatMode { get; set; }
		public Size ImageSize { get; set; }
		public Color ImageTransparentColor { get; set; }
		public bool SupportThemes { get; set; }
		public DefaultableBoolean UseFlatMode { get; set; }
		public DefaultableBoolean UseOsThemes { get; set; }

		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = Appearance.Asignar(this, null, new Appearance())); }
			set
			{
				this.appearance = Appearance.Asignar(this, this.appearance, value);
				this.AplicarImagen();
			}
		}

		public new ImageList ImageList
		{
			get { return base.ImageList; }
			set
			{
				base.ImageList = value;
				this.AplicarImagen();
			}
		}

		/// <summary>
		/// Runs only when Appearance or ImageList is set, so a later change to Appearance.Image
		/// shows nothing, unlike the real button.
		/// </summary>
		private void AplicarImagen()
		{
			if (this.Appearance.Image is int && base.ImageList != null && (int)this.Appearance.Image < base.ImageList.Images.Count)
			{
				this.ImageIndex = (int)this.Appearance.Image;
			}
		}
	}

	public class UltraGroupBox : GroupBox, ISupportInitialize
	{
		private Appearance appearance;

		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = Appearance.Asignar(this, null, new Appearance())); }
			set { this.appearance = Appearance.Asignar(this, this.appearance, value); }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	/// <summary>
	/// A panel whose child controls go into its ClientArea, a panel filling it.
	/// </summary>
	public class UltraPanel : Panel
	{
		private readonly Panel clientArea = new Panel();

		public UltraPanel()
		{
			this.clientArea.Dock = DockStyle.Fill;
			this.Controls.Add(this.clientArea);
		}

		public new UIElementBorderStyle BorderStyle { get; set; }

		public Panel ClientArea { get { return this.clientArea; } }
	}

	public class UltraSplitter : Splitter
	{
		public int RestoreExtent { get; set; }

		/// <summary>
		/// Never raised here; the real splitter raises it on collapsing or expanding.
		/// </summary>
		public event EventHandler CollapsedChanged;
	}
}
