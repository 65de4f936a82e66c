/*
 * Modal picker for an interchangeable combo product. The constructor runs the combo item's
 * QueryProductosIntercambiables as a subquery joined to productos and shows each code and
 * description in a read-only grid. Double-clicking a cell or pressing Aceptar copies the current
 * row into codigoProdSelect and Descripcion and closes with OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core.Lealtad.Combos;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// Chooses the product that takes the place of an interchangeable combo product, among those its query lists.
	/// </summary>
	public class frmSeleccionarProductoIntercambiable : Form
	{
		public DataGridView grdProductos = new DataGridView();
		public string codigoProdSelect;
		public string Descripcion;

		public frmSeleccionarProductoIntercambiable(PgSqlConnection pConnection, Combo_Item pItem)
		{
			this.Text = "Productos intercambiables";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(480, 260);
			DataTable dtProductos = new DataTable();
			// The item's query must return a codigoproducto column. The inner join drops codes
			// with no productos row, and the result is ordered by code.
			new PgSqlDataAdapter("select p.codigoproducto, p.descripcion from (" + pItem.QueryProductosIntercambiables + ") q " +
				"join productos p on p.codigoproducto = q.codigoproducto order by p.codigoproducto", pConnection).Fill(dtProductos);
			this.grdProductos.Dock = DockStyle.Fill;
			this.grdProductos.ReadOnly = true;
			// With no blank new-row line, every grid row is a real product.
			this.grdProductos.AllowUserToAddRows = false;
			this.grdProductos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.grdProductos.DataSource = dtProductos;
			this.grdProductos.CellDoubleClick += new DataGridViewCellEventHandler(this.grdProductos_CellDoubleClick);
			Button cmdAceptar = new Button { Text = "Aceptar", Dock = DockStyle.Bottom };
			cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.Controls.Add(this.grdProductos);
			this.Controls.Add(cmdAceptar);
		}

		private void grdProductos_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			this.cmdAceptar_Click(sender, e);
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			// With an empty list there is no current row, so the dialog stays open.
			if (this.grdProductos.CurrentRow == null)
			{
				return;
			}
			// The cell names match the columns the query selects, and both values are trimmed.
			this.codigoProdSelect = this.grdProductos.CurrentRow.Cells["codigoproducto"].Value.ToString().Trim();
			this.Descripcion = this.grdProductos.CurrentRow.Cells["descripcion"].Value.ToString().Trim();
			this.DialogResult = DialogResult.OK;
		}
	}
}
