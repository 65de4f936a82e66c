// Namespaces frmPreAnularFacturas, the invoice-line grid and the exchange/return screen import; nothing of them is used there.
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

namespace Core.Clases.Facturacion
{
}

namespace Core.Clases.Lealtad
{
}

namespace Core.Clases.Miscelaneos
{
}

namespace Core.Clases.Repositorios.Productos
{
}
