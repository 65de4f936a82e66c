/*
 * Turns a scanned code into a product code: codes longer than nine characters come back unchanged,
 * and shorter ones are looked up as a numeric barcode in the producto table.
 */
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinEditors;
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Galnelin.Bodega.V2
{
	namespace Facturacion.Components
	{
		#region " 	Class cDetalleFactura
		public partial class cDetalleFactura : UserControl
		{
			#region " 	Private Functions "

			private string verificar_codigobarra(string codigo_barra)
			{
				PgSqlCommand oComando = new PgSqlCommand("select codigoproducto from producto where codigobarra = :cbarra", pscConnection);
				string filtro = "";

				//Si codigoBarra posee mas de 9 caracteres el código debería ser interno
				if (codigo_barra.Length > 9) {
					filtro += codigo_barra;
				} else {
					if (codigo_barra != "") {
						// The input is bound as an integer, so "12345" is sent as 12345, and
						// non-numeric or out-of-range text makes Convert.ToInt32 throw.
						oComando.Parameters.Add("cbarra", PgSqlType.Int).Value = System.Convert.ToInt32(codigo_barra);
						filtro = (string)oComando.ExecuteScalar();
					}
				}
				// Empty input returns an empty string, and a barcode with no matching row returns
				// null.
				return filtro;
			}

			#endregion
		}
		#endregion
	}
}
