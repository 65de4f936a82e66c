using System;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// The branch's work orders with suggested work not yet on the order; Aceptar picks the one selected.
	/// </summary>
	public class frmBuscarVehiculoTrabajoSugerido : Form
	{
		private readonly DataTable dtOrdenes = new DataTable("ordenes");
		private readonly DataGridView grdOrdenes = new DataGridView();
		private readonly Button cmdAceptar = new Button();

		public int OrdenTrabajoID_Seleccionado;

		public frmBuscarVehiculoTrabajoSugerido(PgSqlConnection pConnection, string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select o.ordentrabajoid, o.cono, o.nombrecliente_enfactura, count(t.*) as sugeridos " +
				"from taller.ordentrabajo o join taller.trabajosugerido t on t.ordentrabajoid = o.ordentrabajoid and not t.en_ordentrabajo " +
				"where o.sucursal = :sucursal and not o.cerrada group by o.ordentrabajoid order by o.cono", pConnection);
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal.Trim();
			new PgSqlDataAdapter(pscCommand).Fill(this.dtOrdenes);
			this.Text = "Trabajo Sugerido";
			this.ClientSize = new System.Drawing.Size(520, 280);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.grdOrdenes.Dock = DockStyle.Fill;
			this.grdOrdenes.ReadOnly = true;
			this.grdOrdenes.AllowUserToAddRows = false;
			this.grdOrdenes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.grdOrdenes.DataSource = this.dtOrdenes;
			this.cmdAceptar.Text = "Aceptar";
			this.cmdAceptar.Dock = DockStyle.Bottom;
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.Controls.Add(this.grdOrdenes);
			this.Controls.Add(this.cmdAceptar);
			this.AcceptButton = this.cmdAceptar;
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			int iFila = this.grdOrdenes.CurrentRow == null ? 0 : this.grdOrdenes.CurrentRow.Index;
			if (iFila < this.dtOrdenes.Rows.Count)
			{
				this.OrdenTrabajoID_Seleccionado = Convert.ToInt32(this.dtOrdenes.Rows[iFila]["ordentrabajoid"]);
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
