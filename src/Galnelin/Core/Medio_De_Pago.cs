namespace Galnelin.Core
{
	/// <summary>
	/// Codes of the forms of payment (as in the header's form-of-payment list) and of the payment types.
	/// </summary>
	public static class Medio_De_Pago
	{
		public enum Codigos_Pagos
		{
			Credito_Corto_Plazo = 5,
			Credito_Corto_Plazo_Tarjeta = 6
		}

		public enum Tipos_Pagos
		{
			CONTADO = 1
		}
	}
}
