namespace Galnelin.Core.Televentas
{
	/// <summary>
	/// Where a telesales invoice is delivered; the telesales screen holds one, no value of it is named there.
	/// </summary>
	public enum DestinoFactura
	{
	}
}
