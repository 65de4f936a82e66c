namespace Galnelin.Core.Televentas.PagosOnLine
{
	/// <summary>
	/// Payment feasibility of the online sales; the telesales screen imports it, nothing of it is used there.
	/// </summary>
	public static class CLSPaymentFactibility
	{
	}
}

namespace Galnelin.Core.Televentas.Entidad
{
}
