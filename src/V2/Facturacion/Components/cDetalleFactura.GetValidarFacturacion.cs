/*
 * Supplies the ValidarFacturacion object for billing checks, kept in the shared field
 * vFacturacion. The parameterless overload reuses the cached instance while it still matches the
 * control's current billing, invoice and payment types. The product overload always builds a new
 * instance from the price type agreed for that product.
 */
using Devart.Data.PostgreSql;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using AdminPostgreSql = Bodega.Controles.AdminPostgreSql;
using Bodega.Ventas.Viaticos.Control;
using Infragistics.Win.UltraWinEditors;
using Galnelin.Core.Productos.ProductoBodega;
using Galnelin;
using Galnelin.Core;
using System.Data.SqlClient;
using Reportes.Facturacion.Facturacion;
using ActiveReportsViewer = GrapeCity.ActiveReports.Viewer;
using Galnelin.Core.Users_Login;
using GrapeCity.ActiveReports.Export.Pdf;
using Infragistics.Win;
using Galnelin.Core.Clientes;
using static Galnelin.Core.Tools;
using Bodega.Ventas.Componentes;
using Galnelin.Bodega.V2.Facturacion.Components;
using Newtonsoft.Json;
using Galnelin.Core.Ventas.Pedidos;
using Galnelin.Core.Cuenta.Bancos;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public partial class cDetalleFactura : UserControl
    {
        #region "Clases Auxiliares"


        public ValidarFacturacion GetValidarFacturacion()
        {
            // Rebuild when nothing is cached or when any of the three types stored in the cached
            // validator differ from the control's current fields.
            if (vFacturacion == null || vFacturacion.ValidacionesFacturacion.TipoFacturacion != tTipoFacturacion || vFacturacion.ValidacionesFacturacion.TipoFactura != tFactura || vFacturacion.ValidacionesFacturacion.TipoPago != tPago)
            {
                vFacturacion = new ValidarFacturacion(pscConnection, sUser, tTipoFacturacion, tPago, tFactura, UserActual);
            }
            return vFacturacion;
        }

        public ValidarFacturacion GetValidarFacturacion(string pCodigoProducto)
        {
            // The product code, sCuentaCredito and the current billing type go to
            // ObtenerTipoPrecioAcordado, and its int result is cast back to TipoFacturacion.
            int tipoFacturacion = ObtenerTipoPrecioAcordado(pCodigoProducto, sCuentaCredito, (int)tTipoFacturacion);
            // This overwrites the shared cache, so a later parameterless call rebuilds whenever
            // this type differs from tTipoFacturacion.
            vFacturacion = new ValidarFacturacion(pscConnection, sUser, (TipoFacturacion)tipoFacturacion, tPago, tFactura, UserActual);
            return vFacturacion;
        }
        #endregion
    }
}
