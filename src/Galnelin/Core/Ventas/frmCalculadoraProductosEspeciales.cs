/*
 * A modal dialog that edits one special product line. It lays out five labelled editors, preloads
 * the description, quantity and price from the grid row it receives, and keeps the read-only
 * discount at a fixed percent of the price. The caller reads the public editors after an OK
 * result. Aceptar sets that result only when the entries pass its check, while Cancelar closes
 * with Cancel through its own DialogResult.
 */
using System;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

namespace Galnelin.Core.Ventas
{
	/// <summary>
	/// A special product (made to measure) is sold under the description, quantity, cost and price entered here; the
	/// discount is the credit customer's percent of the price.
	/// </summary>
	public class frmCalculadoraProductosEspeciales : Form
	{
		/// <summary>
		/// Where the calculator was opened from: the invoice-line grid or the exchange grid.
		/// </summary>
		public enum Origen
		{
			Cuadricula,
			Cambio
		}

		public UltraTextEditor txtDescripcion = new UltraTextEditor();
		public UltraNumericEditor txtCantidad = new UltraNumericEditor();
		public UltraCurrencyEditor txtCostoProducto = new UltraCurrencyEditor();
		public UltraCurrencyEditor txtPrecioSistema = new UltraCurrencyEditor();
		public UltraCurrencyEditor txtDescuentoSistema = new UltraCurrencyEditor();
		/// <summary>
		/// A percent, not a fraction: 10 means ten percent of the price, as the division by 100
		/// below shows.
		/// </summary>
		private readonly decimal dPorcentajeDescuento;

		public frmCalculadoraProductosEspeciales(PgSqlConnection pConnection, string psSucursal, Origen poOrigen, UltraGridRow pRow, string psCodigoProducto,
			string psCuentaCredito, int piClienteExclusivo, int piClienteExperto, decimal pdDescuentoClienteCredito, Tools.TipoFacturacion ptTipoFacturacion,
			Tools.TiposPago ptTipoPago)
		{
			this.dPorcentajeDescuento = pdDescuentoClienteCredito;
			this.Text = "Producto especial " + psCodigoProducto;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(380, 215);
			string[] asEtiquetas = { "Descripción:", "Cantidad:", "Costo:", "Precio:", "Descuento:" };
			Control[] acEditores = { this.txtDescripcion, this.txtCantidad, this.txtCostoProducto, this.txtPrecioSistema, this.txtDescuentoSistema };
			for (int i = 0; i < acEditores.Length; i++)
			{
				// Rows are 30 pixels apart and each label sits 3 pixels below its editor's top;
				// for example, the third row (Costo) has its label at y 75 and its editor at y 72.
				this.Controls.Add(new Label { Text = asEtiquetas[i], Location = new System.Drawing.Point(10, 15 + i * 30), AutoSize = true });
				acEditores[i].SetBounds(100, 12 + i * 30, 265, 20);
				this.Controls.Add(acEditores[i]);
			}
			// The discount is only ever computed from the price, never typed in.
			this.txtDescuentoSistema.ReadOnly = true;
			this.txtDescripcion.Value = pRow.Cells["descripcion"].Value;
			// A zero, negative or null quantity in the row is shown as 1 (Convert.ToInt32 turns
			// null into 0); a positive quantity is kept as the cell value.
			this.txtCantidad.Value = Convert.ToInt32(pRow.Cells["cantidad"].Value) > 0 ? pRow.Cells["cantidad"].Value : 1;
			this.txtPrecioSistema.Value = Convert.ToDecimal(pRow.Cells["precioventa"].Value);
			// The handler is attached after the price is set and then called once by hand, because
			// the assignment above raised no event to it; without that call the discount would
			// stay empty until the price is edited.
			this.txtPrecioSistema.ValueChanged += new EventHandler(this.txtPrecioSistema_ValueChanged);
			this.txtPrecioSistema_ValueChanged(this, EventArgs.Empty);
			Button cmdAceptar = new Button { Text = "Aceptar", Location = new System.Drawing.Point(210, 180) };
			cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			Button cmdCancelar = new Button { Text = "Cancelar", Location = new System.Drawing.Point(290, 180), DialogResult = DialogResult.Cancel };
			this.AcceptButton = cmdAceptar;
			this.CancelButton = cmdCancelar;
			this.Controls.Add(cmdAceptar);
			this.Controls.Add(cmdCancelar);
		}

		private void txtPrecioSistema_ValueChanged(object sender, EventArgs e)
		{
			// Rounded to two decimals from the current price; for example, a price of 250.00 at 10
			// percent gives 25.00, and a price of 0 gives 0.
			this.txtDescuentoSistema.Value = Math.Round(this.txtPrecioSistema.Value * this.dPorcentajeDescuento / 100, 2);
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			// Returning without a DialogResult keeps the dialog open after the error message,
			// while setting OK below closes it.
			if (this.txtDescripcion.Text.Trim() == "" || Convert.ToInt32(this.txtCantidad.Value) <= 0 || this.txtPrecioSistema.Value <= 0)
			{
				AlertasSistema.Error("Ingrese la descripción, una cantidad y un precio mayores que cero.");
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
