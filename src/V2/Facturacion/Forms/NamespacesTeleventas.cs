// Namespaces the telesales screen imports; nothing of them is used there.
namespace Bodega.BI
{
}

namespace Core.CalculadorPreciosExpocentro
{
}

namespace Core.Extras
{
}

namespace Core.FE.Clases.Utilidades
{
}

namespace Core.Funciones
{
}

namespace Core.Lealtad.Clases.Stp
{
}

namespace Core.Lealtad.Operaciones
{
}

namespace Core.Sistemas.Companias
{
}

namespace Galnelin.BaseDatos.OCA
{
}

namespace Galnelin.Bodega.V2.Facturacion.Clases.Asiento_Contable
{
}

namespace Galnelin.Bodega.V2.Facturacion.Clases.Models.API_Facturacion
{
}

namespace Galnelin.Bodega.V2.Facturacion.Controls
{
}

namespace Galnelin.Bodega.V2.Facturacion.Forms_CCP
{
}

namespace Galnelin.Bodega.V2.Facturacion.Methods
{
}

namespace Galnelin.Bodega.V2.Facturacion.StoreProcedures_Funciones
{
}

namespace Galnelin.Bodega.V2.PuntoVenta.Forms
{
}

namespace Galnelin.Bodega.V2.Services
{
}

namespace Galnelin.Core.BNGEmpleados
{
}

namespace Galnelin.Core.Bancos
{
}

namespace Galnelin.Core.CertificacionAlcaldias
{
}

namespace Galnelin.Core.Clases.Gestion_ClienteExclusivoLealtad
{
}

namespace Galnelin.Core.Clases.Gestion_Entidades_Out
{
}

namespace Galnelin.Core.Credito_Corto_Plazo.ProcesosApi
{
}

namespace Galnelin.Core.Dialogos
{
}

namespace Galnelin.Core.Entidades_CRM
{
}

namespace Galnelin.Core.Extensions
{
}

namespace Galnelin.Core.Factura_Papalote
{
}

namespace Galnelin.Core.Interfaz
{
}

namespace Galnelin.Core.InventariosReservados
{
}

namespace Galnelin.Core.Organigrama
{
}

namespace Galnelin.Core.Preferencias
{
}

namespace Galnelin.Core.Sockets
{
}

namespace Galnelin.Core.TallerWS
{
}

namespace Galnelin.Core.Version
{
}

namespace Galnelin.Core.logs
{
}

namespace Public_Internal.Sql
{
}

namespace SistemaLealtad.Catalogo
{
}

namespace Ventas
{
}
