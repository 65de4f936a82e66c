namespace Galnelin.Core.Utilidades
{
	/// <summary>
	/// Cash-desk documents: whether a print is the original or a copy.
	/// </summary>
	public static class Caja
	{
		public enum Original_Copia_Documento_Caja
		{
			ORIGINAL,
			COPIA
		}
	}
}
