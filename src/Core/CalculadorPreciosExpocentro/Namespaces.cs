// Namespaces frmLeerProductoPromocionalExpocentro imports; nothing of them is used there.
namespace Core.CalculadorPreciosExpocentro
{
}

namespace Core.Lealtad.Operaciones
{
}

namespace Core.Hacienda.Clases
{
}

namespace ExtraFinanciamiento
{
}

namespace sistemafacturatron.funciones_biblioteca
{
}

namespace SistemaLealtad.Catalogo
{
}
