// Stand-in for Infragistics.Win.Misc: labels, buttons and group boxes on their Windows Forms twins.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraLabel : Label
	{
		private Appearance appearance = new Appearance();

		public Appearance Appearance
		{
			get { return this.appearance; }
			set
			{
				this.appearance = value;
				value.AplicarA(this);
			}
		}
	}

	public class UltraButton : Button
	{
		private Appearance appearance = new Appearance();

		public Appearance Appearance
		{
			get { return this.appearance; }
			set
			{
				this.appearance = value;
				value.AplicarA(this);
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

		private void AplicarImagen()
		{
			if (this.appearance.Image is int && base.ImageList != null && (int)this.appearance.Image < base.ImageList.Images.Count)
			{
				this.ImageIndex = (int)this.appearance.Image;
			}
		}
	}
}
