namespace Galnelin.Core.Configuraciones_Arquitecturas
{
	/// <summary>
	/// Settings of the architecture; the telesales screen imports it, nothing of it is used there.
	/// </summary>
	public static class Arquitecturas_Core
	{
	}
}
