namespace Galnelin.Core.Personal
{
	/// <summary>
	/// The kinds of staff an authorization is asked of.
	/// </summary>
	public static class Tipos_Personal
	{
		public enum Codigos_Tipos_Personal
		{
			Jefe_Oficina = 31
		}
	}
}
