/*
 * Read-side models of loyalty combos. Combo_Promocion and Combo_Item each load one row by id
 * through a reader that is closed in a finally block, including on the early not-found return.
 * ComboItemSelected carries what the combos dialog picked and points back to those rows through
 * ComboID and ItemID.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core.Lealtad.Combos
{
	/// <summary>
	/// A combo of products sold together at one price, table <c>lealtad.combos</c>.
	/// </summary>
	public class Combo_Promocion
	{
		private readonly PgSqlConnection pscConnection;

		public Combo_Promocion(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public int ComboID { get; private set; }
		public string Nombre { get; private set; }
		public byte[] Imagen { get; private set; }
		public bool EsExcluyente { get; private set; }

		/// <summary>
		/// Returns false and leaves the properties untouched when the id is not found.
		/// </summary>
		public bool RecuperarRegistro(int piComboID)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select combo_id, combo_nombre, imagen, es_excluyente from lealtad.combos where combo_id = :combo_id",
				this.pscConnection);
			pscCommand.Parameters.Add("combo_id", PgSqlType.Int).Value = piComboID;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				if (!pdrReader.Read())
				{
					return false;
				}
				this.ComboID = pdrReader.GetInt32(0);
				this.Nombre = pdrReader.GetString(1);
				// A NULL image becomes null rather than failing the cast to byte[].
				this.Imagen = pdrReader.IsDBNull(2) ? null : (byte[])pdrReader.GetValue(2);
				this.EsExcluyente = pdrReader.GetBoolean(3);
				return true;
			}
			finally
			{
				pdrReader.Close();
			}
		}
	}

	/// <summary>
	/// A product of a combo, table <c>lealtad.combo_items</c>; an interchangeable one may be swapped for a product
	/// the query lists.
	/// </summary>
	public class Combo_Item
	{
		private readonly PgSqlConnection pscConnection;

		public Combo_Item(PgSqlConnection pConnection)
		{
			this.pscConnection = pConnection;
		}

		public int ItemID { get; private set; }
		public string CodigoProducto { get; private set; }
		public string QueryProductosIntercambiables { get; private set; }

		public bool RecuperarRegistro(int piItemID)
		{
			// coalesce turns a missing query into an empty string, so callers test for "" rather
			// than null.
			PgSqlCommand pscCommand = new PgSqlCommand("select item_id, codigo_producto, coalesce(query_productos_intercambiables, '') " +
				"from lealtad.combo_items where item_id = :item_id", this.pscConnection);
			pscCommand.Parameters.Add("item_id", PgSqlType.Int).Value = piItemID;
			PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
			try
			{
				if (!pdrReader.Read())
				{
					return false;
				}
				this.ItemID = pdrReader.GetInt32(0);
				// The product code is trimmed; the query text is kept as stored.
				this.CodigoProducto = pdrReader.GetString(1).Trim();
				this.QueryProductosIntercambiables = pdrReader.GetString(2);
				return true;
			}
			finally
			{
				pdrReader.Close();
			}
		}
	}

	/// <summary>
	/// A combo product the customer takes, as chosen in the combos dialog.
	/// </summary>
	public class ComboItemSelected
	{
		/// <summary>
		/// The connection is accepted but not kept; the object holds only the values set on it.
		/// </summary>
		public ComboItemSelected(PgSqlConnection pConnection)
		{
		}

		public string CodigoProducto { get; set; }
		public string Descripcion { get; set; }
		public int Cantidad { get; set; }
		public int ComboID { get; set; }
		public int ItemID { get; set; }
		public decimal Precio { get; set; }
	}
}
