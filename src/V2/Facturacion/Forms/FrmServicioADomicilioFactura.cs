/*
 * Records a home-delivery address for one invoice. The form is built empty. ConstruirControl must
 * be called with the connection, branch, employee and invoice number before Guardar is pressed,
 * because the insert uses those fields. Only a successful insert closes the form with OK; Cancelar
 * closes it with Cancel.
 */
using System;
using System.Windows.Forms;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	/// <summary>
	/// Offers an expert customer home delivery of his invoice: Guardar writes the address (table
	/// <c>servicios_domicilio</c>); Cancelar leaves it at the counter.
	/// </summary>
	public class FrmServicioADomicilioFactura : Form
	{
		private PgSqlConnection pscConnection;
		private string sSucursal;
		private string sCodigoEmpleado;
		private string sNumeroFactura;
		/// <summary>
		/// Public so the caller can fill in or read the address.
		/// </summary>
		public TextBox txtDireccion = new TextBox();
		private readonly Button cmdGuardar = new Button();
		private readonly Button cmdCancelar = new Button();

		public FrmServicioADomicilioFactura()
		{
			this.Text = "Servicio a Domicilio";
			this.ClientSize = new System.Drawing.Size(400, 110);
			this.StartPosition = FormStartPosition.CenterScreen;
			Label lblDireccion = new Label { Text = "Dirección:" };
			lblDireccion.SetBounds(10, 12, 70, 20);
			this.txtDireccion.SetBounds(85, 10, 300, 40);
			this.txtDireccion.Multiline = true;
			this.cmdGuardar.Text = "Guardar";
			this.cmdGuardar.SetBounds(210, 70, 85, 28);
			this.cmdGuardar.Click += new EventHandler(this.cmdGuardar_Click);
			this.cmdCancelar.Text = "Cancelar";
			this.cmdCancelar.SetBounds(300, 70, 85, 28);
			this.cmdCancelar.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { lblDireccion, this.txtDireccion, this.cmdGuardar, this.cmdCancelar });
			this.CancelButton = this.cmdCancelar;
		}

		public void ConstruirControl(PgSqlConnection pConnection, string psSucursal, string psCodigoEmpleado, string psNumeroFactura)
		{
			this.pscConnection = pConnection;
			this.sSucursal = psSucursal;
			this.sCodigoEmpleado = psCodigoEmpleado;
			this.sNumeroFactura = psNumeroFactura;
		}

		private void cmdGuardar_Click(object sender, EventArgs e)
		{
			// A blank address is ignored and the form stays open, because Guardar has no
			// DialogResult of its own.
			if (this.txtDireccion.Text.Trim() == "")
			{
				return;
			}
			PgSqlCommand pscCommand = new PgSqlCommand("insert into servicios_domicilio (sucursal, numerofactura, direccion, codigoempleado) " +
				"values (:sucursal, :numerofactura, :direccion, :codigoempleado)", this.pscConnection);
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.sSucursal;
			pscCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.sNumeroFactura;
			pscCommand.Parameters.Add("direccion", PgSqlType.VarChar).Value = this.txtDireccion.Text.Trim();
			pscCommand.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value = this.sCodigoEmpleado;
			// If the insert throws, DialogResult is never set and the form stays open.
			pscCommand.ExecuteNonQuery();
			this.DialogResult = DialogResult.OK;
		}
	}
}
