/*
 * Looks up promotions in the lealtad schema and checks whether one applies to a product and to a
 * branch. RecuperarRegistro fills the public fields from sp_recuperar_registro_promo.
 * PromoAplicaProducto lists the currently active promotions, loads each one in turn and tests the
 * product against that promotion's stored product query. PromoAplicaASucursal asks a database
 * function whether a given promotion is active for a branch. All three share the one connection,
 * and PromoAplicaProducto leaves the public fields holding whichever promotion it loaded last.
 */
using Devart.Data.PostgreSql;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Galnelin.Bodega.V2.Facturacion.Clases
{
    public class PromoPorLote
    {
        PgSqlConnection psConnection;
        public bool Recuperado;
        public int PromoID;
        public int MultiploX;
        public string DescripcionPromo;
        public DateTime FechaInicioPromo;
        public DateTime FechaFinPromo;
        public decimal PorcentajeDescuento;
        public string QueryProductos;
        public string CodigoProducto;
        public bool EsExcluyente;

        public PromoPorLote(PgSqlConnection pscConnection)
        {
            psConnection = pscConnection;
        }

        /// <summary>
        /// Recuperado is set only on success and is not reset when no row comes back, so it can
        /// stay true from an earlier call.
        /// </summary>
        public bool RecuperarRegistro(int PromoID_)
        {
            bool bResultado = false;

            PgSqlCommand psComando = new PgSqlCommand(@"select * from lealtad.sp_recuperar_registro_promo(:p_promo_id);", psConnection);
            psComando.Parameters.Add("p_promo_id", PgSqlType.Int).Value = PromoID_;
            PgSqlDataReader psReader = psComando.ExecuteReader();

            // The column order 0 to 7 must match the function's result. A null in any column makes
            // the typed getter throw.
            if (psReader.Read())
            {
                DescripcionPromo = psReader.GetString(0);
                MultiploX = psReader.GetInt32(1);
                PorcentajeDescuento = psReader.GetDecimal(2);
                FechaInicioPromo = psReader.GetDateTime(3);
                FechaFinPromo = psReader.GetDateTime(4);
                QueryProductos = psReader.GetString(5);
                PromoID = psReader.GetInt32(6);
                EsExcluyente = psReader.GetBoolean(7);

                bResultado = Recuperado = true;
            }
            psReader.Close();
            return bResultado;
        }
        public int PromoAplicaProducto(string CodigoProducto)
        {
            int iResultado = 0;
            ArrayList miarray = new ArrayList();
            // Active means flagged active, starting today or earlier, and ending today or later or
            // having no end. Dates are compared without time, so a promotion ending today counts
            // for the whole day.
            PgSqlDataReader psReader_1 = new PgSqlCommand(@"select ps.promo_por_lote_id
                            from lealtad.promocion_compre_multiplo_x_a_y_descuento ps
                            where ps.activa is true and
                                  cast(ps.fecha_inicio as date) <= current_date and
                                  (cast(ps.fecha_fin as date) >= current_date or ps.fecha_fin is null)", psConnection).ExecuteReader();
            while (psReader_1.Read())
            {
                miarray.Add(psReader_1.GetInt32(0));
            }
            psReader_1.Close();
            // The ID reader is closed before this loop, which runs further commands on the same
            // connection.
            foreach (int id in miarray)
            {
                if (RecuperarRegistro(id) == true)
                {
                    try
                    {
                        // QueryProductos is inserted as a subquery, so it must return a
                        // codigoproducto column.
                        PgSqlCommand psComandoProducto = new PgSqlCommand(@"select pr.codigoproducto FROM(" + QueryProductos + @")pr 
                                                        where pr.codigoproducto = :p_codigo_producto limit 1", psConnection);
                        psComandoProducto.Parameters.Add("p_codigo_producto", PgSqlType.VarChar).Value = CodigoProducto;
                        // If the product is not in the query, ExecuteScalar returns null and
                        // ToString throws. The catch below turns that into a move to the next
                        // promotion, and a failing stored query is skipped the same way.
                        if (!String.IsNullOrEmpty(psComandoProducto.ExecuteScalar().ToString()))
                        {
                            iResultado = id;
                            RecuperarRegistro(iResultado);
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                }
            }
            // Returns 0 when no promotion matches. In that case the public fields still hold the
            // last promotion loaded.
            return iResultado;
        }
        public bool PromoAplicaASucursal(string pCodigoSucursal, int pPromo_lote_id)
        {
            bool bresultado = false;

            try
            {
                PgSqlCommand psComando = new PgSqlCommand(@"select * from lealtad.ft_verifica_sucursal_promo_por_lote_activa (:p_sucursal,:p_promo_id);", psConnection);
                psComando.Parameters.Add("p_sucursal", PgSqlType.VarChar).Value = pCodigoSucursal;
                psComando.Parameters.Add("p_promo_id", PgSqlType.Int).Value = pPromo_lote_id;

                // The database function's single result is converted to bool.
                bresultado = Convert.ToBoolean(psComando.ExecuteScalar());

            }
            catch (Exception ex)
            {
                // Errors are only shown to the user, and the method then returns false.
                MessageBox.Show("¡No se pudo recuperar si la promoción por lote está activa para esta Sucursal!" +
                    "\n" + ex.Message);

            }

            return bresultado;

        }
    }
}
