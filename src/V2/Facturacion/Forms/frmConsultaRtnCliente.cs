using System;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// The RTNs registered under names like the customer's; the chosen one is given back in rtn and proNombre.
	/// </summary>
	public class frmConsultaRtnCliente : Form
	{
		public dsRtnClientes dsRtnClientes1 = new dsRtnClientes();
		public string rtn = "";
		public string proNombre = "";
		private DataGridView grdRtn = new DataGridView();
		private Button cmdAceptar = new Button();
		private Button cmdCancelar = new Button();

		public frmConsultaRtnCliente(string psNombre, PgSqlConnection pscConnection)
		{
			this.Text = "RTN del Cliente";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(520, 300);
			this.grdRtn.Dock = DockStyle.Fill;
			this.grdRtn.ReadOnly = true;
			this.grdRtn.AllowUserToAddRows = false;
			this.grdRtn.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.grdRtn.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.grdRtn.DataSource = this.dsRtnClientes1.rtn_clientes;
			this.grdRtn.CellDoubleClick += new DataGridViewCellEventHandler(this.grdRtn_CellDoubleClick);
			this.grdRtn.KeyDown += new KeyEventHandler(this.grdRtn_KeyDown);
			this.cmdAceptar.Text = "Aceptar";
			this.cmdAceptar.Dock = DockStyle.Bottom;
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.cmdCancelar.Text = "Cancelar";
			this.cmdCancelar.Dock = DockStyle.Bottom;
			this.cmdCancelar.DialogResult = DialogResult.Cancel;
			this.CancelButton = this.cmdCancelar;
			this.Controls.Add(this.grdRtn);
			this.Controls.Add(this.cmdAceptar);
			this.Controls.Add(this.cmdCancelar);

			PgSqlDataAdapter pdaRtn = new PgSqlDataAdapter("select rtn, nombre from rtn_clientes where nombre ilike '%' || :nombre || '%' order by nombre", pscConnection);
			pdaRtn.SelectCommand.Parameters.Add("nombre", PgSqlType.VarChar).Value = psNombre.Trim();
			pdaRtn.Fill(this.dsRtnClientes1.rtn_clientes);
		}

		private void Seleccionar()
		{
			if (this.grdRtn.CurrentRow != null)
			{
				DataRowView drvFila = (DataRowView)this.grdRtn.CurrentRow.DataBoundItem;
				this.rtn = drvFila["rtn"].ToString().Trim();
				this.proNombre = drvFila["nombre"].ToString().Trim();
				this.DialogResult = DialogResult.OK;
			}
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			this.Seleccionar();
		}

		private void grdRtn_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			this.Seleccionar();
		}

		private void grdRtn_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				this.Seleccionar();
			}
		}
	}

	/// <summary>
	/// The RTNs of customers by name.
	/// </summary>
	public class dsRtnClientes : DataSet
	{
		public dsRtnClientes()
		{
			DataTable dtRtn = this.Tables.Add("rtn_clientes");
			dtRtn.Columns.Add("rtn", typeof(string));
			dtRtn.Columns.Add("nombre", typeof(string));
		}

		public DataTable rtn_clientes
		{
			get { return this.Tables["rtn_clientes"]; }
		}
	}
}
