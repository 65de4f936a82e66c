// Stand-in for the DevExpress namespaces the code names only in usings (XtraBars, XtraGrid, XtraDialogs, XtraEditors.Camera).
namespace DevExpress.XtraBars
{
	internal class Vacio
	{
	}
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
	internal class Vacio
	{
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	internal class Vacio
	{
	}
}

namespace DevExpress.XtraGrid.Views.Layout.Events
{
	internal class Vacio
	{
	}
}

namespace DevExpress.XtraGrid.Columns
{
	internal class Vacio
	{
	}
}

namespace DevExpress.XtraEditors.Camera
{
	internal class Vacio
	{
	}
}

namespace DevExpress.XtraDialogs.Native
{
	internal class Vacio
	{
	}
}
