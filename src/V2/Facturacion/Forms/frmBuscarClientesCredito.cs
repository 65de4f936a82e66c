/*
 * Runs the credit-account search once, in the constructor. The results fill a DataTable bound to a
 * read-only grid. The choice comes back through CuentaCreditoSeleccionada and DialogResult.
 * Aceptar, Enter in the grid and outside callers all go through Seleccionar, which uses the
 * current grid row unless a row index is given. ConteoFilas and the public Seleccionar let a
 * caller check the result and pick a row without user input.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// The active credit accounts whose name holds the text typed; Enter or Aceptar picks the one selected.
	/// </summary>
	public class frmBuscarClientesCredito : Form
	{
		private readonly DataTable dtCuentas = new DataTable("cuentas");
		private readonly DataGridView grdCuentas = new DataGridView();
		private readonly Button cmdAceptar = new Button();
		private readonly Button cmdCancelar = new Button();

		public string CuentaCreditoSeleccionada = "";

		public frmBuscarClientesCredito(PgSqlConnection pConnection, string psSucursal, string psNombre)
		{
			// The name is wrapped in % for ilike, so the match is a case-insensitive substring. An
			// empty name lists every active account, ordered by name.
			PgSqlCommand pscCommand = new PgSqlCommand("select cuentacredito, nombre from clientescredito where activo and nombre ilike :nombre " +
				"order by nombre", pConnection);
			pscCommand.Parameters.Add("nombre", PgSqlType.VarChar).Value = "%" + psNombre.Trim() + "%";
			new PgSqlDataAdapter(pscCommand).Fill(this.dtCuentas);

			this.Text = "Clientes Crédito";
			this.ClientSize = new System.Drawing.Size(520, 300);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.grdCuentas.Dock = DockStyle.Fill;
			this.grdCuentas.ReadOnly = true;
			this.grdCuentas.AllowUserToAddRows = false;
			this.grdCuentas.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.grdCuentas.DataSource = this.dtCuentas;
			this.grdCuentas.KeyDown += new KeyEventHandler(this.grdCuentas_KeyDown);
			this.cmdAceptar.Text = "Aceptar";
			this.cmdAceptar.Dock = DockStyle.Bottom;
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.cmdCancelar.Text = "Cancelar";
			this.cmdCancelar.Dock = DockStyle.Bottom;
			this.cmdCancelar.DialogResult = DialogResult.Cancel;
			this.Controls.Add(this.grdCuentas);
			this.Controls.Add(this.cmdAceptar);
			this.Controls.Add(this.cmdCancelar);
			this.AcceptButton = this.cmdAceptar;
			this.CancelButton = this.cmdCancelar;
		}

		public int ConteoFilas
		{
			get { return this.dtCuentas.Rows.Count; }
		}

		/// <summary>
		/// Picks the account of the row given (the selected one where null).
		/// </summary>
		public void Seleccionar(int? piFila = null)
		{
			// With no current row, such as an empty grid, row 0 is tried. The bounds check then
			// leaves the result unset when the table has no rows. An index past the end, for
			// example 5 when there are 3 rows, does nothing.
			int iFila = piFila ?? (this.grdCuentas.CurrentRow == null ? 0 : this.grdCuentas.CurrentRow.Index);
			if (iFila < this.dtCuentas.Rows.Count)
			{
				// The account is stored before DialogResult is set, because setting DialogResult
				// on a modal form closes it.
				this.CuentaCreditoSeleccionada = this.dtCuentas.Rows[iFila]["cuentacredito"].ToString().Trim();
				this.DialogResult = DialogResult.OK;
			}
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			this.Seleccionar();
		}

		private void grdCuentas_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// Handled keeps the grid from acting on Enter by moving to the next row, which
				// would change CurrentRow during the pick.
				e.Handled = true;
				this.Seleccionar();
			}
		}
	}
}
