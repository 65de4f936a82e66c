// Stand-in for Infragistics.Win.UltraWinDataSource, Infragistics.Win.UltraWinSchedule.CalendarInfo and Infragistics.Excel: only their namespaces are named (in usings).
namespace Infragistics.Win.UltraWinDataSource
{
	internal class Vacio
	{
	}
}

namespace Infragistics.Win.UltraWinSchedule.CalendarInfo
{
	internal class Vacio
	{
	}
}

namespace Infragistics.Excel
{
	internal class Vacio
	{
	}
}
