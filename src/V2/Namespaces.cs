// Namespaces the invoice-line grid, its controls and the exchange/return screen import; nothing of them is used there.
namespace Galnelin.Bodega.Busqueda
{
}

namespace Galnelin.Bodega.Clases
{
}

namespace Galnelin.Bodega.GenericComponents.Repository
{
}

namespace Galnelin.Bodega.Vistas
{
}

namespace Galnelin.Bodega.V2.Busqueda.Sp
{
}

namespace Galnelin.Bodega.V2.Catalogos.Forms
{
}

namespace Galnelin.Bodega.V2.Configuraciones
{
}

namespace Galnelin.Bodega.V2.Control_Interno.Clases
{
}

namespace Galnelin.Bodega.V2.Facturacion.Classes
{
}

namespace Galnelin.Bodega.V2.Facturacion.Dialogs
{
}

namespace Galnelin.Bodega.V2.Facturacion.Models
{
}

namespace Galnelin.Bodega.V2.Reportes
{
}

namespace Galnelin.Mensaje.Clases
{
}

namespace Galnelin.Recursos.Windows.Areas.Security
{
}

namespace Galnelin.Reportes.Clases
{
}

namespace SistemaLealtad.Comun.Forms
{
}

namespace SistemaLealtad.Lealtad
{
}

namespace SistemaLealtad.Operaciones
{
}

namespace SistemaLealtad.Vistas
{
}

namespace AccesoDatos.Class
{
}

namespace Bodega.Controles.AdminPostgreSql
{
}

namespace Bodega.Ventas.Componentes
{
}

namespace Bodega.Ventas.Viaticos.Control
{
}

namespace Capa_de_Datos
{
}

namespace Common
{
}

namespace DataObjects
{
}

namespace NewGalnelinLibrary.Libreria
{
}

namespace Register
{
}

namespace Reportes.Clases
{
}

namespace Reportes.Facturacion.Facturacion
{
}

namespace Seguridades
{
}
