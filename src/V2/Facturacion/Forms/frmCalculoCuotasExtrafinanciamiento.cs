using System;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// The monthly instalments of an amount under each extra-financing plan of the branch (table
	/// <c>extrafinanciamiento_planes</c>): the amount with the plan's interest, split over its months.
	/// </summary>
	public class frmCalculoCuotasExtrafinanciamiento : Form
	{
		public DataGridView grdCuotas = new DataGridView();

		public frmCalculoCuotasExtrafinanciamiento(PgSqlConnection pConnection, decimal pdMonto, string psSucursal)
		{
			this.Text = "Cálculo de cuotas: " + pdMonto.ToString("N2");
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(480, 240);
			PgSqlDataAdapter pdaPlanes = new PgSqlDataAdapter("select emisor, meses, tasa_interes, " +
				"round(:monto * (1 + tasa_interes / 100) / meses, 2) as cuota from extrafinanciamiento_planes " +
				"where sucursal = :sucursal order by emisor, meses", pConnection);
			pdaPlanes.SelectCommand.Parameters.Add("monto", PgSqlType.Numeric).Value = pdMonto;
			pdaPlanes.SelectCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			DataTable dtCuotas = new DataTable();
			pdaPlanes.Fill(dtCuotas);
			this.grdCuotas.Dock = DockStyle.Fill;
			this.grdCuotas.ReadOnly = true;
			this.grdCuotas.AllowUserToAddRows = false;
			this.grdCuotas.DataSource = dtCuotas;
			this.Controls.Add(this.grdCuotas);
		}
	}
}
