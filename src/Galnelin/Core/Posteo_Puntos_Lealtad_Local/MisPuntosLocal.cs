namespace Galnelin.Core.Posteo_Puntos_Lealtad_Local
{
	/// <summary>
	/// The kinds of document and the concepts a movement of loyalty points is recorded under.
	/// </summary>
	public static class MisPuntosLocal
	{
		public enum TipoDocumento
		{
			FACTURA
		}

		public enum ConceptoAcreditacionPuntos
		{
			ANULACION_DOCUMENTO
		}
	}
}
