using Xunit;

namespace Galnelin.Bodega.Tests
{
	/// <summary>
	/// The screens share one display and one database: their tests run one at a time.
	/// </summary>
	[CollectionDefinition("Pantallas", DisableParallelization = true)]
	public class Coleccion
	{
	}
}
