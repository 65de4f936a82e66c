namespace Galnelin.Core
{
	/// <summary>
	/// Codes of the forms of payment (as in the header's form-of-payment list) and of the payment types.
	/// </summary>
	public static class Medio_De_Pago
	{
		public enum Codigos_Pagos
		{
			Credito_Corto_Plazo_Tarjeta = 5,
			Credito_Corto_Plazo = 6
		}

		public enum Tipos_Pagos
		{
			CONTADO = 1
		}
	}
}

namespace Galnelin.Core
{
	/// <summary>
	/// The form of payment a work order is billed with: credit, or short-term credit (the same codes as
	/// Medio_De_Pago.Codigos_Pagos).
	/// </summary>
	public enum TipoFormaPago
	{
		Credito = 2,
		CreditoCortoPlazoAnticipado = Medio_De_Pago.Codigos_Pagos.Credito_Corto_Plazo,
		CreditoCortoPlazoPlazo = Medio_De_Pago.Codigos_Pagos.Credito_Corto_Plazo_Tarjeta
	}
}
