// Stand-in for DevExpress.Utils: the flyout panel, shown as a borderless tool window beside its owner form.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Win
{
	public enum PopupToolWindowAnchor { Manual, Control, TopLeft, TopRight, BottomLeft, BottomRight, Center }
}

namespace DevExpress.Utils
{
	public class FlyoutPanelOptions
	{
		public Point Location { get; set; }
		public Win.PopupToolWindowAnchor AnchorType { get; set; }
	}

	public class FlyoutPanelObjectInfo
	{
		public Form Form { get; internal set; }
	}

	public class FlyoutPanelControl : Panel
	{
	}

	/// <summary>
	/// ShowPopup moves the panel into a borderless window at Options.Location (over its owner form when the anchor is
	/// Control); HidePopup hides that window.
	/// </summary>
	public class FlyoutPanel : Panel
	{
		private readonly FlyoutPanelOptions options = new FlyoutPanelOptions();
		private readonly FlyoutPanelObjectInfo info = new FlyoutPanelObjectInfo();

		public FlyoutPanelOptions Options { get { return this.options; } }

		public FlyoutPanelObjectInfo GetCurrentObjectInfo()
		{
			return this.info;
		}

		public void ShowPopup()
		{
			if (this.info.Form == null)
			{
				Form dueno = this.FindForm();
				this.info.Form = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Owner = dueno, ClientSize = this.Size };
				this.Dock = DockStyle.Fill;
				this.info.Form.Controls.Add(this);
			}
			this.info.Form.Location = this.options.AnchorType == Win.PopupToolWindowAnchor.Control && this.info.Form.Owner != null ? this.info.Form.Owner.Location : this.options.Location;
			this.Visible = true;
			this.info.Form.Show();
		}

		public void HidePopup()
		{
			if (this.info.Form != null)
			{
				this.info.Form.Hide();
			}
		}
	}
}
