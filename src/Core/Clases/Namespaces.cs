// Namespaces frmPreAnularFacturas imports; nothing of them is used there.
namespace Core.Clases.DatosSistema
{
}

namespace Core.Clases.Productos
{
}

namespace Core.Clases.RecibirProductoTransito
{
}

namespace Core.Clases.Reportes
{
}

namespace Core.Clases.Ventas
{
}
