// Stand-in for DevExpress.XtraEditors: the label, check box and picture editors on their Windows Forms twins.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
	public class LabelControl : Label
	{
	}

	public class CheckEdit : CheckBox
	{
	}

	public class PictureEdit : PictureBox
	{
	}
}
