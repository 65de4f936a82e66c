/*
 * Loads the list of client IDs that belong to a banner and answers whether a given client is among
 * them. CargarListaClientesBanner reads a stored SQL text for the banner from facturas_banners,
 * runs that text on the same connection and keeps the first column of each row as an integer.
 * ClienteEnListaDeBanner depends on that load: it answers false whenever ListaCargada is false.
 */
using System.Collections;
using System.Text;
using System.Windows.Forms;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.V2.Facturacion.Clases
{
public class BannerClientes
{
    PgSqlConnection psConnection;
    ArrayList ListaClientes;
    string query_user;
    public bool ListaCargada;
    public bool ClienteEncontrado;
    public int BannerID;

    public BannerClientes(PgSqlConnection pscConnection)
    {
        psConnection = pscConnection;
        ListaClientes = new ArrayList();
    }
    public bool CargarListaClientesBanner(int bannerid)
    {
        BannerID = bannerid;
        ListaCargada = false;
        // Reset here so that a banner with no row leaves query_user null and the block below is
        // skipped.
        query_user = null;
        PgSqlCommand ComandoSql = new PgSqlCommand(@"SELECT query
                           FROM public.facturas_banners
                           where id_banner = :banner_id;", psConnection);
        ComandoSql.Parameters.Add("banner_id", PgSqlType.Int).Value = bannerid;
        PgSqlDataReader psReader = ComandoSql.ExecuteReader();
        if (psReader.Read())
        {
            query_user = psReader.GetString(0);
        }
        psReader.Close();
        ComandoSql.Dispose();
        // When the banner has no row, ListaClientes keeps its earlier contents, but ListaCargada
        // stays false, so lookups still answer false.
        if (query_user != null)
        {
            ListaClientes.Clear();
            PgSqlCommand ComandoSql_2 = new PgSqlCommand(query_user, psConnection);
            PgSqlDataReader psReader_2 = ComandoSql_2.ExecuteReader();
            while (psReader_2.Read())
            {
                // The stored query's first column must be an integer, or GetInt32 throws.
                ListaClientes.Add(psReader_2.GetInt32(0));
            }
            psReader_2.Close();
            ComandoSql_2.Dispose();
            ListaCargada = true;
        }
        return ListaCargada;
    }

    public bool ClienteEnListaDeBanner(int clienteid)
    {
        bool bResultado = false;
        if (ListaCargada == true)
        {
            // Linear scan that stops at the first match, so duplicate IDs in the list do no harm.
            foreach (int item in ListaClientes)
            {
                if (item == clienteid)
                {
                    bResultado = true;
                    break;
                }
            }
        }
        ClienteEncontrado = bResultado;
        return bResultado;
    }
}
}
