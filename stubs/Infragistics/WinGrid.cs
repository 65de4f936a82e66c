// Stand-in for the parts of Infragistics.Win that the grid's layout code sets: border and header styles.
namespace Infragistics.Win
{
	public enum UIElementBorderStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised, InsetSoft, RaisedSoft, Rounded1, Rounded1Etched, Rounded4, Rounded4Thick, TwoColor, WindowsVista, Etched }
	public enum HeaderStyle { Default, Standard, WindowsXPCommand, XPThemed, Office2007, WindowsVista }
}
