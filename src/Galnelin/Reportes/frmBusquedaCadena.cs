/*
 * A search dialog over a DataTable that the caller assigns to Tabla. A DataView on that table
 * feeds the grid, each change in the search box rebuilds the view's RowFilter, and accepting a row
 * stores its trimmed first column in CodigoSeleccionado and closes with OK. Tabla must be set
 * before the search box changes, since the filter reads the view that Tabla creates.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Galnelin.Reportes
{
	/// <summary>
	/// Finds a row of the table given by any of its text columns; the first column of the row chosen is its code.
	/// </summary>
	public class frmBusquedaCadena : Form
	{
		private readonly TextBox txtBuscar = new TextBox();
		private readonly DataGridView grdDatos = new DataGridView();
		private readonly Button cmdAceptar = new Button();
		private DataView dvDatos;
		/// <summary>
		/// Stays an empty string unless a row is accepted, so a cancelled search leaves it empty.
		/// </summary>
		private string sCodigoSeleccionado = "";

		public frmBusquedaCadena()
		{
			this.Text = "Búsqueda";
			this.ClientSize = new System.Drawing.Size(480, 360);
			this.StartPosition = FormStartPosition.CenterParent;
			this.txtBuscar.Dock = DockStyle.Top;
			this.grdDatos.Dock = DockStyle.Fill;
			this.grdDatos.ReadOnly = true;
			this.grdDatos.AllowUserToAddRows = false;
			this.grdDatos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.grdDatos.MultiSelect = false;
			this.cmdAceptar.Dock = DockStyle.Bottom;
			this.cmdAceptar.Text = "Aceptar";
			// The Fill grid is added before the top and bottom docked controls, so docking gives
			// those controls their edges first and leaves the grid the remaining space.
			this.Controls.Add(this.grdDatos);
			this.Controls.Add(this.txtBuscar);
			this.Controls.Add(this.cmdAceptar);
			this.AcceptButton = this.cmdAceptar;
			this.ActiveControl = this.txtBuscar;
			this.txtBuscar.TextChanged += new EventHandler(this.txtBuscar_TextChanged);
			this.txtBuscar.KeyDown += new KeyEventHandler(this.txtBuscar_KeyDown);
			this.grdDatos.CellDoubleClick += new DataGridViewCellEventHandler(this.grdDatos_CellDoubleClick);
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
		}

		public DataTable Tabla
		{
			get { return this.dvDatos.Table; }
			set
			{
				this.dvDatos = new DataView(value);
				this.grdDatos.DataSource = this.dvDatos;
			}
		}

		public string CodigoSeleccionado
		{
			get { return this.sCodigoSeleccionado; }
		}

		/// <summary>
		/// Keeps the rows where any text column holds what was typed.
		/// </summary>
		private void txtBuscar_TextChanged(object sender, EventArgs e)
		{
			StringBuilder sbTexto = new StringBuilder();
			foreach (char cLetra in this.txtBuscar.Text.Trim())
			{
				// Escapes the text for a DataView LIKE: a quote is doubled, and the wildcards and
				// brackets are wrapped in brackets so they match literally; for example, 50%
				// becomes 50[%].
				sbTexto.Append(cLetra == '\'' ? "''" : "*%[]".IndexOf(cLetra) >= 0 ? "[" + cLetra + "]" : cLetra.ToString());
			}
			StringBuilder sbFiltro = new StringBuilder();
			foreach (DataColumn dcColumna in this.dvDatos.Table.Columns)
			{
				// Only string columns are searched. With no string columns the filter stays empty
				// and every row shows; an empty search gives LIKE '%%', which matches every
				// non-null value.
				if (dcColumna.DataType == typeof(string))
				{
					sbFiltro.Append(sbFiltro.Length > 0 ? " OR " : "").Append("[" + dcColumna.ColumnName + "] LIKE '%" + sbTexto + "%'");
				}
			}
			this.dvDatos.RowFilter = sbFiltro.ToString();
		}

		private void txtBuscar_KeyDown(object sender, KeyEventArgs e)
		{
			// Up and Down move the grid's current row while focus stays in the search box; the
			// bounds check leaves it on the first or last row, and Handled stops the box from also
			// acting on the key.
			if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) && this.grdDatos.CurrentRow != null)
			{
				int iFila = this.grdDatos.CurrentRow.Index + (e.KeyCode == Keys.Down ? 1 : -1);
				if (iFila >= 0 && iFila < this.grdDatos.Rows.Count)
				{
					this.grdDatos.CurrentCell = this.grdDatos.Rows[iFila].Cells[0];
				}
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				this.Close();
			}
		}

		private void grdDatos_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Row index -1 is the column header, so double-clicking the header accepts nothing.
			if (e.RowIndex >= 0)
			{
				this.cmdAceptar_Click(sender, e);
			}
		}

		/// <summary>
		/// Takes the code of the current row and closes the dialog.
		/// </summary>
		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			// With no current row, for example when the filter hides every row, nothing is taken
			// and the dialog stays open.
			if (this.grdDatos.CurrentRow != null)
			{
				this.sCodigoSeleccionado = Convert.ToString(((DataRowView)this.grdDatos.CurrentRow.DataBoundItem)[0]).Trim();
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
