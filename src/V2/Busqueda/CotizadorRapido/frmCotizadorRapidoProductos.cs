/*
 * Edits a quote's original lines in a grid bound to the caller's DataSet. After each cell edit the
 * line's subtotal is recomputed, and a changed product code first fetches that product's
 * description and branch price. Aceptar copies the rows marked Modified into the modification
 * table and returns OK, and the caller reads them from dsCotizadorRapido1.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.V2.Busqueda.CotizadorRapido
{
	/// <summary>
	/// The quick quoter: the quote's lines, whose product, quantity and price may be changed in place; a product code
	/// typed takes that product's description and branch price. Aceptar hands back the lines changed.
	/// </summary>
	public class frmCotizadorRapidoProductos : Form
	{
		private readonly PgSqlConnection pscConnection;
		private readonly string sSucursal;
		public dsCotizadorRapido dsCotizadorRapido1;
		public DataGridView grdLineas = new DataGridView();
		private readonly Button cmdAceptar = new Button();
		private readonly Button cmdCancelar = new Button();

		public frmCotizadorRapidoProductos(PgSqlConnection pConnection, dsCotizadorRapido pDatos, int piTipoFacturacion, string psCuentaCredito,
			string psSucursal)
		{
			this.pscConnection = pConnection;
			this.sSucursal = psSucursal;
			this.dsCotizadorRapido1 = pDatos;
			// AcceptChanges marks every original row Unchanged. Without it, rows the caller added
			// would stay Added, Aceptar would skip them, and edits could not be told apart.
			this.dsCotizadorRapido1.cotizacionoriginal.AcceptChanges();
			this.Text = "Cotizador Rápido";
			this.ClientSize = new System.Drawing.Size(640, 300);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.grdLineas.Dock = DockStyle.Fill;
			this.grdLineas.AllowUserToAddRows = false;
			this.grdLineas.DataSource = this.dsCotizadorRapido1.cotizacionoriginal;
			this.grdLineas.CellEndEdit += new DataGridViewCellEventHandler(this.grdLineas_CellEndEdit);
			this.cmdAceptar.Text = "Aceptar";
			this.cmdAceptar.Dock = DockStyle.Bottom;
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.cmdCancelar.Text = "Cancelar";
			this.cmdCancelar.Dock = DockStyle.Bottom;
			this.cmdCancelar.DialogResult = DialogResult.Cancel;
			this.Controls.Add(this.grdLineas);
			this.Controls.Add(this.cmdAceptar);
			this.Controls.Add(this.cmdCancelar);
			this.CancelButton = this.cmdCancelar;
		}

		private void grdLineas_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			DataRow drLinea = this.dsCotizadorRapido1.cotizacionoriginal.Rows[e.RowIndex];
			if (this.grdLineas.Columns[e.ColumnIndex].DataPropertyName == "codigoproducto")
			{
				// The price comes from this branch's inventory. For an unknown code, or a product
				// not stocked at the branch, no row comes back and the description and price stay
				// as they were.
				PgSqlCommand pscCommand = new PgSqlCommand("select p.descripcion, i.precioventa from productos p join inventarios i on i.codigoproducto = " +
					"p.codigoproducto where p.codigoproducto = :codigoproducto and i.sucursal = :sucursal", this.pscConnection);
				pscCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = drLinea["codigoproducto"].ToString().Trim();
				pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.sSucursal.Trim();
				using (PgSqlDataReader psdr = pscCommand.ExecuteReader())
				{
					if (psdr.Read())
					{
						drLinea["descripcion"] = psdr.GetString(0);
						drLinea["precio"] = psdr.GetDecimal(1);
					}
				}
			}
			// Runs after every edit, whatever the column. For example, cantidad 3 and precio 12.50
			// give a subtotal of 37.50.
			drLinea["subtotal"] = Convert.ToInt32(drLinea["cantidad"]) * Convert.ToDecimal(drLinea["precio"]);
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			// Both calls commit a value still being edited into its row, so that change counts as
			// a modification.
			this.grdLineas.EndEdit();
			this.BindingContext[this.dsCotizadorRapido1.cotizacionoriginal].EndCurrentEdit();
			// Clearing first means a second Aceptar does not duplicate lines.
			this.dsCotizadorRapido1.cotizacionmodificacion.Clear();
			// For example, if the lines with ids 1 and 3 were edited, two rows with ids 1 and 3
			// are copied, keeping only the six shared columns.
			foreach (DataRow drLinea in this.dsCotizadorRapido1.cotizacionoriginal.Rows)
			{
				if (drLinea.RowState == DataRowState.Modified)
				{
					this.dsCotizadorRapido1.cotizacionmodificacion.Rows.Add(drLinea["id"], drLinea["codigoproducto"], drLinea["descripcion"],
						drLinea["cantidad"], drLinea["precio"], drLinea["subtotal"]);
				}
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
