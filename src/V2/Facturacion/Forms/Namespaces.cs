// Namespaces the new billing screen imports; nothing of them is used there.
namespace Core.Clases.CajaCobro
{
}

namespace Core.Clases.Importadores.Clases
{
}

namespace Core.Clases.Kardex.Converter
{
}

namespace Core.Clases.Kardex.Tools
{
}

namespace Core.Credito_Corto_Plazo
{
}

namespace Core.Credito_Corto_Plazo.Abonos
{
}

namespace Core.Cxc
{
}

namespace Core.Forms
{
}

namespace Core.Galnelin_Impresion
{
}

namespace Core.Lealtad.Enumeradores
{
}

namespace Core.OrdenesTrabajoDiesel
{
}

namespace Core.Promociones
{
}

namespace Core.Promociones.PromocionTruequeLlantas
{
}

namespace Core.ProveedoresExtranjeros.Factura
{
}

namespace Core.Reportes
{
}

namespace Core.UserControls
{
}

namespace Core.UserControls.Cliente
{
}

namespace Core.Whatsapp.Clases.OutMessage
{
}

namespace Galnelin.Bodega.App
{
}

namespace Galnelin.Bodega.App.Objetos
{
}

namespace Galnelin.Bodega.System_Tool.Formas
{
}

namespace Galnelin.Bodega.V2.Busqueda.Forms
{
}

namespace Galnelin.Bodega.V2.Facturacion.Controles
{
}

namespace Galnelin.Bodega.V2.Facturacion.Data
{
}

namespace Galnelin.Bodega.V2.Facturacion.Entidades
{
}

namespace Galnelin.Bodega.V2.Facturacion.Formas
{
}

namespace Galnelin.BusinessObject.Clases
{
}

namespace Galnelin.Core.AdministracionRuteros
{
}

namespace Galnelin.Core.Clases.Importadores.VehiOem
{
}

namespace Galnelin.Core.Clases.ImpresoraTermica
{
}

namespace Galnelin.Core.ClienteExclusivo.Data
{
}

namespace Galnelin.Core.Combos
{
}

namespace Galnelin.Core.Comisionistas
{
}

namespace Galnelin.Core.CommonClasses
{
}

namespace Galnelin.Core.Componentes.Notificacion
{
}

namespace Galnelin.Core.Compras.PedidosAutomaticos
{
}

namespace Galnelin.Core.Configuracion
{
}

namespace Galnelin.Core.Conta.Compras
{
}

namespace Galnelin.Core.Contabilidad
{
}

namespace Galnelin.Core.Contabilidad.TiposCambio
{
}

namespace Galnelin.Core.Convenios
{
}

namespace Galnelin.Core.Convenios.Clases
{
}

namespace Galnelin.Core.CouchDB_LealtadSistemNet
{
}

namespace Galnelin.Core.Crm
{
}

namespace Galnelin.Core.Descuentos
{
}

namespace Galnelin.Core.EXTERNOS.FACTURACION
{
}

namespace Galnelin.Core.EXTERNOS.FACTURACION.MODELO
{
}

namespace Galnelin.Core.EventosPromocionales
{
}

namespace Galnelin.Core.ExpresSuplidos
{
}

namespace Galnelin.Core.FacturacionElectronica
{
}

namespace Galnelin.Core.Facturacion_Eventos_Fidelizacion
{
}

namespace Galnelin.Core.FormaPersonalizarPagos
{
}

namespace Galnelin.Core.GestorPromocional.Modification
{
}

namespace Galnelin.Core.GuiaRemision.Formas
{
}

namespace Galnelin.Core.HOST_Externos
{
}

namespace Galnelin.Core.Lealtad.OrdenesERP
{
}

namespace Galnelin.Core.MODIFICAR_PRECIOS
{
}

namespace Galnelin.Core.Models.Kardex
{
}

namespace Galnelin.Core.Models.Kardex.Executor
{
}

namespace Galnelin.Core.Models.Kardex.Facturacion
{
}

namespace Galnelin.Core.Models.Kardex.Formatter
{
}

namespace Galnelin.Core.Models.Lealtad
{
}

namespace Galnelin.Core.NotaDebito.Clases
{
}

namespace Galnelin.Core.NotaDebito.Formas
{
}

namespace Galnelin.Core.Prestamos
{
}

namespace Galnelin.Core.Requisicion
{
}

namespace Galnelin.Core.Requisicion.RequisicionesAutomaticas.Data
{
}

namespace Galnelin.Core.Servicios.bb
{
}

namespace Galnelin.Core.System_Tool.Clases.Backups
{
}

namespace Galnelin.Core.System_Tool.Clases.SqlQuerys
{
}

namespace Galnelin.Core.System_Tool.Formas
{
}

namespace Galnelin.Core.Taller
{
}

namespace Galnelin.Core.TarjetasCredito
{
}

namespace Galnelin.Core.Tipo_Cambio
{
}

namespace Galnelin.Core.Tipo_Cambio.Data
{
}

namespace Galnelin.Core.TiposCambio
{
}

namespace Galnelin.Core.Transacciones_de_Bodega
{
}

namespace Galnelin.Core.Users_Login.DTOs
{
}

namespace Galnelin.Core.Users_Login.Models
{
}

namespace Galnelin.Core.Utilidades
{
}

namespace Galnelin.Core.Vins
{
}

namespace Galnelin.Core.Voucher
{
}

namespace Galnelin.Core.WebServices
{
}

namespace Galnelin.Core.WebServices.AST
{
}

namespace Galnelin.Core.WebServices.OPOL
{
}

namespace Galnelin.Core.null_Galnelin_Imprimir_Comprobantes
{
}

namespace Galnelin.Lib
{
}

namespace Galnelin.Lib.Secuencias_Documentos_Proyectada.DTOs
{
}

namespace Galnelin.Lib.Secuencias_Documentos_Proyectada.Data
{
}

namespace Galnelin.Core.Facturacion.Formas
{
}
