namespace Galnelin.Core.Credito_Corto_Plazo
{
	/// <summary>
	/// Short-term credit; the telesales screen imports it, nothing of it is used there.
	/// </summary>
	public static class clsCCP
	{
	}
}
