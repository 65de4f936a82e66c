namespace Galnelin.Core
{
	/// <summary>
	/// The exchange rate of a currency in a branch.
	/// </summary>
	public class MonedaCambio
	{
	}
}
