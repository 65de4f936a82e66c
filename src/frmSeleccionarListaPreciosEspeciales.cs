/*
 * Fills a fixed dialog's combo with one customer's price lists from tipo_precio, showing each
 * descripcion and keeping its codigotipoprecio as the value. The query runs once, in the
 * constructor. Aceptar closes with OK only when a list is selected, and Cancel or Escape closes
 * with Cancel. After ShowDialog the chosen code is read from cmblista.Value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinEditors;

namespace Galnelin.Bodega
{
	/// <summary>
	/// Chooses one of the special price lists agreed with a customer (table <c>tipo_precio</c>).
	/// </summary>
	public class frmSeleccionarListaPreciosEspeciales : Form
	{
		/// <summary>
		/// Public so its Value, the selected row's codigotipoprecio, can be read once the dialog
		/// closes; it is null when nothing is selected.
		/// </summary>
		public UltraComboEditor cmblista = new UltraComboEditor();
		private readonly Button cmdAceptar = new Button();
		private readonly Button cmdCancelar = new Button();

		public frmSeleccionarListaPreciosEspeciales(PgSqlConnection pConnection, string psCodigoCliente)
		{
			this.Text = "Listas de precios especiales";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(360, 90);
			Label lblLista = new Label { Text = "Lista:", Location = new System.Drawing.Point(10, 15), AutoSize = true };
			this.cmblista.SetBounds(60, 12, 285, 21);
			// DbDataAdapter.Fill opens a closed connection and closes it again afterwards. A
			// customer with no lists gives an empty table, so Aceptar can only refuse.
			PgSqlDataAdapter pdaListas = new PgSqlDataAdapter("select codigotipoprecio, descripcion from tipo_precio where cliente = :cliente " +
				"order by codigotipoprecio", pConnection);
			pdaListas.SelectCommand.Parameters.Add("cliente", PgSqlType.VarChar).Value = psCodigoCliente;
			DataTable dtListas = new DataTable();
			pdaListas.Fill(dtListas);
			this.cmblista.ValueMember = "codigotipoprecio";
			this.cmblista.DisplayMember = "descripcion";
			this.cmblista.DataSource = dtListas;
			this.cmdAceptar.Text = "Aceptar";
			this.cmdAceptar.SetBounds(190, 52, 75, 25);
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.cmdCancelar.Text = "Cancelar";
			this.cmdCancelar.SetBounds(270, 52, 75, 25);
			// Only Cancel carries a DialogResult, which closes the modal dialog by itself. Aceptar
			// has none, so its handler can keep the dialog open.
			this.cmdCancelar.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.cmdAceptar;
			this.CancelButton = this.cmdCancelar;
			this.Controls.AddRange(new Control[] { lblLista, this.cmblista, this.cmdAceptar, this.cmdCancelar });
		}

		/// <summary>
		/// The ref argument is never reassigned; this overload only forwards.
		/// </summary>
		public frmSeleccionarListaPreciosEspeciales(ref PgSqlConnection pConnection, string psCodigoCliente) : this(pConnection, psCodigoCliente)
		{
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			if (this.cmblista.Value == null)
			{
				Galnelin.Core.AlertasSistema.Error("Debe seleccionar una lista de precios.");
				// DialogResult stays None, so the dialog remains open for another choice.
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
