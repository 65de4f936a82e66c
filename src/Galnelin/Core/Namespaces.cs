// Namespaces frmAutorizarCambioDevolucion and frmAnulacionFacturas import; nothing of them is used there.
namespace Galnelin.Core.Conexion
{
}

namespace Galnelin.Core.Controladores
{
}

namespace Galnelin.Core.Util
{
}
