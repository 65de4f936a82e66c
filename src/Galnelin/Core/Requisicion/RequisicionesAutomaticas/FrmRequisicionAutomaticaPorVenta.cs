/*
 * Copies the product lines of an invoice grid into a local table, lets the user edit them, and
 * writes them as an automatic requisition when Guardar is clicked. ConstruirControl must run
 * before Guardar, because it sets the connection, branch and user that the click handler uses. The
 * six-argument overload also sets the invoice number and can make the grid read-only. Saving runs
 * one insert per table row on the shared connection and then closes the dialog with OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core.Users_Login;
using Infragistics.Win.UltraWinGrid;

namespace Galnelin.Core.Requisicion.RequisicionesAutomaticas
{
	/// <summary>
	/// Asks the warehouse for the products of a sale that the branch lacks or delivers from another branch: the lines of
	/// the invoice grid with the quantity to bring; Guardar writes the requisition (table <c>requisiciones_automaticas</c>).
	/// </summary>
	public class FrmRequisicionAutomaticaPorVenta : Form
	{
		private PgSqlConnection pscConnection;
		private string sSucursal;
		/// <summary>
		/// Stays empty when only the four-argument ConstruirControl is used, so the inserts then
		/// store "" as the invoice number.
		/// </summary>
		private string sNumeroFactura = "";
		private UsersLogin ulUsuario;
		/// <summary>
		/// Bound as the grid's DataSource, so edits made in the grid land here; its three columns
		/// are the ones Guardar reads.
		/// </summary>
		public DataTable dtProductos = new DataTable("productos");
		private readonly DataGridView grdProductos = new DataGridView();
		private readonly Button cmdGuardar = new Button();

		public FrmRequisicionAutomaticaPorVenta()
		{
			this.dtProductos.Columns.Add("codigoproducto", typeof(string));
			this.dtProductos.Columns.Add("descripcion", typeof(string));
			this.dtProductos.Columns.Add("cantidad", typeof(decimal));
			this.Text = "Requisición de Productos por Venta";
			this.ClientSize = new System.Drawing.Size(520, 280);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.grdProductos.Dock = DockStyle.Fill;
			// Without this the grid would show a blank new row; only lines copied from the invoice
			// detail are listed.
			this.grdProductos.AllowUserToAddRows = false;
			this.grdProductos.DataSource = this.dtProductos;
			this.cmdGuardar.Text = "Guardar";
			this.cmdGuardar.Dock = DockStyle.Bottom;
			this.cmdGuardar.Click += new EventHandler(this.cmdGuardar_Click);
			this.Controls.Add(this.grdProductos);
			this.Controls.Add(this.cmdGuardar);
		}

		public void ConstruirControl(PgSqlConnection pConnection, string psSucursal, UsersLogin pUsuario, UltraGrid pDetalle)
		{
			this.pscConnection = pConnection;
			this.sSucursal = psSucursal;
			this.ulUsuario = pUsuario;
			// Lines whose product cell is null or DBNull, such as an empty grid row, are skipped;
			// description and quantity are copied as they are.
			foreach (UltraGridRow ugrFila in pDetalle.Rows)
			{
				if (ugrFila.Cells["codigoproducto"].Value != null && ugrFila.Cells["codigoproducto"].Value != DBNull.Value)
				{
					this.dtProductos.Rows.Add(ugrFila.Cells["codigoproducto"].Value.ToString().Trim(), ugrFila.Cells["descripcion"].Value,
						ugrFila.Cells["cantidad"].Value);
				}
			}
		}

		public void ConstruirControl(PgSqlConnection pConnection, string psSucursal, UsersLogin pUsuario, UltraGrid pDetalle, string psNumeroFactura,
			bool pbSoloLectura)
		{
			// The base overload fills the table first; the invoice number and read-only mode are
			// applied afterwards.
			this.ConstruirControl(pConnection, psSucursal, pUsuario, pDetalle);
			this.sNumeroFactura = psNumeroFactura;
			this.grdProductos.ReadOnly = pbSoloLectura;
		}

		private void cmdGuardar_Click(object sender, EventArgs e)
		{
			// Commits a cell still being edited, so a quantity typed last is in dtProductos before
			// the loop reads it.
			this.grdProductos.EndEdit();
			foreach (DataRow drFila in this.dtProductos.Rows)
			{
				PgSqlCommand pscCommand = new PgSqlCommand("insert into requisiciones_automaticas (sucursal, numerofactura, codigoproducto, cantidad, " +
					"codigoempleado) values (:sucursal, :numerofactura, :codigoproducto, :cantidad, :codigoempleado)", this.pscConnection);
				pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.sSucursal;
				pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.sNumeroFactura;
				pscCommand.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = drFila["codigoproducto"];
				pscCommand.Parameters.Add("cantidad", PgSqlType.Numeric).Value = drFila["cantidad"];
				pscCommand.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value = this.ulUsuario.CodigoEmpleado;
				pscCommand.ExecuteNonQuery();
			}
			// Setting DialogResult closes a form shown with ShowDialog and reports success to the
			// caller.
			this.DialogResult = DialogResult.OK;
		}
	}
}
