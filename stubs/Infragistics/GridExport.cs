// Stand-in for Infragistics.Win.UltraWinGrid.ExcelExport and UltraWinGrid.Money.API: namespaces the code imports and uses nothing from.
namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
	internal static class Vacio
	{
	}
}

namespace Infragistics.Win.UltraWinGrid.Money.API
{
	internal static class Vacio
	{
	}
}
