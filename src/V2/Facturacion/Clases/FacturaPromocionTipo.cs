/*
 * Records in the database which promotion was applied to an invoice. Callers set NumeroFactura,
 * PromoID and TipoPromoAplicada, then call GrabarEncabezadoTablaIntermedia with the connection to
 * write on. That connection is passed by reference, and the method uses it rather than the one
 * given to the constructor. The method returns the database function's answer as a bool, and any
 * failure is shown to the user instead of being thrown.
 */
using Devart.Data.PostgreSql;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Galnelin.Bodega.V2.Facturacion.Clases
{
public class FacturaPromocionTipo
{
    PgSqlConnection psConnection;
    public string NumeroFactura;
    public string PromoID;
    public CategoriaTipoPromoAplicada TipoPromoAplicada;

    /// <summary>
    /// These numbers are what is sent as the integer p_tipo_promocion.
    /// </summary>
    public enum CategoriaTipoPromoAplicada
    {
        PromoLealtad = 1,
        ComboF3 = 2,
        PromoEspecialF3 = 3,
        PromoLote = 4
    }

    public FacturaPromocionTipo(PgSqlConnection pscConnection)
    {
        // Until the caller sets it, the value sent is 0, which matches none of the named
        // categories.
        TipoPromoAplicada = default(CategoriaTipoPromoAplicada);
        psConnection = pscConnection;
    }

    public bool GrabarEncabezadoTablaIntermedia(ref PgSqlConnection psConnTMP)
    {
        bool breturn = false;

        try
        {
        PgSqlCommand psComando = new PgSqlCommand(@"select * from public.sp_insert_encabezado_factura_promos_aplicadas(:p_numero_factura,
                                                                                                  :p_promocion_id,
                                                                                                  :p_tipo_promocion);", psConnTMP);

        psComando.Parameters.Add("p_numero_factura", PgSqlType.VarChar).Value = NumeroFactura;
        psComando.Parameters.Add("p_promocion_id", PgSqlType.VarChar).Value = PromoID;
        psComando.Parameters.Add("p_tipo_promocion", PgSqlType.Int).Value = (int)TipoPromoAplicada;

        // A timeout of 0 makes the call wait without limit for the database function.
        psComando.CommandTimeout = 0;
        // The function's single result is converted to bool and becomes the method's return value.
        breturn = Convert.ToBoolean(psComando.ExecuteScalar());
    }
        catch(Exception Ex)
        {
            // The exception is not rethrown, so after the message the caller only sees false.
            MessageBox.Show("¡No se insertó el detalle de promociones Aplicadas en la factura!" +
                    "\n" + "Error en la Clase: CategoriaTipoPromoAplicada" +
                    "\n" + "Función PgSql: public.sp_insert_encabezado_factura_promos_aplicadas" +
                    "\n" + "Transacción: Insert" +
                    "\n" + "Función C#: GrabarEncabezadoTablaIntermedia();" +
                    "\n" + "Excepción: " + Ex.Message, "Error Insert PgSql",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);


        }

    return breturn;
    }
    }
}
