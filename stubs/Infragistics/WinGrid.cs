// Stand-in for the parts of Infragistics.Win that the grid's layout code sets: border and header styles.
namespace Infragistics.Win
{
	public enum UIElementBorderStyle { Default, None, Dotted, Solid, InsetSoft, RaisedSoft, Etched }
	public enum HeaderStyle { Default, WindowsXPCommand, XPThemed }
}
