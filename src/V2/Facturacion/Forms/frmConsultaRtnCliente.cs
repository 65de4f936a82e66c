using System;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// The RTNs kept for customers whose name holds the one typed; Enter or Aceptar takes the RTN selected.
	/// </summary>
	public class frmConsultaRtnCliente : Form
	{
		public readonly dsRtnClientes dsRtnClientes1 = new dsRtnClientes();
		private readonly DataGridView grdRtn = new DataGridView();
		private readonly Button cmdAceptar = new Button();

		public string rtn = "";

		public frmConsultaRtnCliente(string psNombre, PgSqlConnection pConnection)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select rtn, nombre from rtn_clientes where nombre ilike :nombre order by nombre", pConnection);
			pscCommand.Parameters.Add("nombre", PgSqlType.VarChar).Value = "%" + (psNombre ?? "").Trim() + "%";
			new PgSqlDataAdapter(pscCommand).Fill(this.dsRtnClientes1.rtn_clientes);

			this.Text = "RTN del Cliente";
			this.ClientSize = new System.Drawing.Size(460, 260);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.grdRtn.Dock = DockStyle.Fill;
			this.grdRtn.ReadOnly = true;
			this.grdRtn.AllowUserToAddRows = false;
			this.grdRtn.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.grdRtn.DataSource = this.dsRtnClientes1.rtn_clientes;
			this.cmdAceptar.Text = "Aceptar";
			this.cmdAceptar.Dock = DockStyle.Bottom;
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.Controls.Add(this.grdRtn);
			this.Controls.Add(this.cmdAceptar);
			this.AcceptButton = this.cmdAceptar;
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			int iFila = this.grdRtn.CurrentRow == null ? 0 : this.grdRtn.CurrentRow.Index;
			if (iFila < this.dsRtnClientes1.rtn_clientes.Rows.Count)
			{
				this.rtn = this.dsRtnClientes1.rtn_clientes.Rows[iFila]["rtn"].ToString().Trim();
			}
			this.DialogResult = DialogResult.OK;
		}
	}

	/// <summary>
	/// The RTNs found for a customer's name.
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
