// Namespaces frmAutorizarCambioDevolucion, frmAnulacionFacturas, the invoice-line grid and the exchange/return screen import; nothing of them is used there.
namespace Galnelin.Core.Conexion
{
}

namespace Galnelin.Core.Controladores
{
}

namespace Galnelin.Core.Util
{
}

namespace Galnelin.Core.Boundaries.DataAccess.Components
{
}

namespace Galnelin.Core.Boundaries.DataAccess.IInventarioDb
{
}

namespace Galnelin.Core.Boundaries.DataAccess.ILoteDb
{
}

namespace Galnelin.Core.Boundaries.DataAccess.IOrdenProduccionDb
{
}

namespace Galnelin.Core.Boundaries.DataAccess.ISalidaDb
{
}

namespace Galnelin.Core.Caja
{
}

namespace Galnelin.Core.Clases
{
}

namespace Galnelin.Core.Clientes
{
}

namespace Galnelin.Core.Configuracion_Facturacion
{
}

namespace Galnelin.Core.Convertidores
{
}

namespace Galnelin.Core.Cuenta.Bancos
{
}

namespace Galnelin.Core.CustomClasses
{
}

namespace Galnelin.Core.DBTools
{
}

namespace Galnelin.Core.Dialogs
{
}

namespace Galnelin.Core.Entities.Bodega.Components
{
}

namespace Galnelin.Core.Entities.Bodega.Inventario
{
}

namespace Galnelin.Core.Exhibicion_Producto
{
}

namespace Galnelin.Core.Inventarios
{
}

namespace Galnelin.Core.Productos.ProductoBodega
{
}

namespace Galnelin.Core.SistemaUso
{
}

namespace Galnelin.Core.Ventas.Pedidos
{
}
