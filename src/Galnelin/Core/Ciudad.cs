namespace Galnelin.Core
{
	/// <summary>
	/// The city of a branch; mechanics and credit customers belong to one.
	/// </summary>
	public class Ciudad
	{
		private readonly string sCodigoCiudad;
		private readonly string sDescripcion;

		public Ciudad(string psCodigoCiudad, string psDescripcion)
		{
			this.sCodigoCiudad = psCodigoCiudad;
			this.sDescripcion = psDescripcion;
		}

		public string CodigoCiudad
		{
			get { return this.sCodigoCiudad; }
		}

		public string Descripcion
		{
			get { return this.sDescripcion; }
		}
	}
}
