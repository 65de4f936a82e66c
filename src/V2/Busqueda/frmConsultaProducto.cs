/*
 * Loads the branch's whole inventory once when the form is shown, then filters it in memory as the
 * user types. It hands back the chosen product with a quantity and its price. OnLoad opens its own
 * connection from the connection string, queries, closes the connection and binds the result to
 * the grid; typing only changes the DataView's RowFilter. Aceptar, Enter or a double-click on a
 * row copies code, quantity and price into the public properties and closes the dialog with OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core;
using Galnelin.Core.Users_Login;

namespace Galnelin.Bodega.V2.Busqueda
{
	/// <summary>
	/// The product search.
	/// </summary>
	public class frmConsultaProducto : Form
	{
		private readonly string sConnectionString;
		private readonly string sSucursal;
		private readonly Tools.TipoFacturacion tfTipo;
		private readonly TextBox txtBuscar = new TextBox();
		private readonly DataGridView grdProductos = new DataGridView();
		/// <summary>
		/// The quantity runs from 1 to 100000, so Cantidad is never zero.
		/// </summary>
		private readonly NumericUpDown nudCantidad = new NumericUpDown { Minimum = 1, Maximum = 100000, Value = 1 };
		private readonly Button cmdAceptar = new Button { Text = "Aceptar", Dock = DockStyle.Right };
		private readonly DataTable dtProductos = new DataTable("productos");

		/// <summary>
		/// The branch's products with their stock and their price for the billing type, in the branch's currency.
		/// </summary>
		public frmConsultaProducto(string psConnectionString, string psSucursal, Tools.TipoFacturacion ptfTipo, string psUsuario)
		{
			this.sConnectionString = psConnectionString;
			this.sSucursal = psSucursal;
			this.tfTipo = ptfTipo;
			this.Text = "Consulta de Productos";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(560, 380);
			this.txtBuscar.Dock = DockStyle.Top;
			this.grdProductos.Dock = DockStyle.Fill;
			this.grdProductos.ReadOnly = true;
			this.grdProductos.AllowUserToAddRows = false;
			this.grdProductos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.grdProductos.MultiSelect = false;
			Panel pnlPie = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			pnlPie.Controls.Add(this.nudCantidad);
			pnlPie.Controls.Add(new Label { Text = "Cantidad:", Dock = DockStyle.Left, Width = 70, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
			pnlPie.Controls.Add(this.cmdAceptar);
			this.nudCantidad.Dock = DockStyle.Left;
			this.Controls.Add(this.grdProductos);
			this.Controls.Add(this.txtBuscar);
			this.Controls.Add(pnlPie);
			this.AcceptButton = this.cmdAceptar;
			this.txtBuscar.TextChanged += new EventHandler(this.txtBuscar_TextChanged);
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.grdProductos.CellDoubleClick += new DataGridViewCellEventHandler(this.grdProductos_CellDoubleClick);
		}

		public string CodigoProducto { get; private set; }
		public int Cantidad { get; private set; }
		public decimal Precio { get; private set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Picks the price column by billing type. Fleet and wholesale take their own column.
			// Any other type takes the offer price only when it is above zero and below the sale
			// price: offer 8 with sale 10 gives 8, while offer 0 or offer 12 gives 10.
			string sPrecio = this.tfTipo == Tools.TipoFacturacion.Flota ? "i.precioflota" : this.tfTipo == Tools.TipoFacturacion.Mayorista ? "i.preciomayorista"
				: "case when i.preciooferta > 0 and i.preciooferta < i.precioventa then i.preciooferta else i.precioventa end";
			using (PgSqlConnection pscConnection = new PgSqlConnection(this.sConnectionString))
			{
				pscConnection.Open();
				// The price is multiplied by the exchange rate of the branch's currency and
				// rounded to whole units: 10.40 at a rate of 36.5 is 379.6, shown as 380.
				PgSqlDataAdapter pdaProductos = new PgSqlDataAdapter("select p.codigoproducto as \"Código\", p.descripcion as \"Descripción\", " +
					"i.existencia as \"Existencia\", round(" + sPrecio + " * m.tasacambio, 0) as \"Precio\" from inventarios i " +
					"join productos p on p.codigoproducto = i.codigoproducto join sucursales s on s.numsucursal = i.sucursal " +
					"join monedas m on m.codigomoneda = s.codigomoneda where i.sucursal = :sucursal order by p.codigoproducto", pscConnection);
				pdaProductos.SelectCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = this.sSucursal;
				// The table is cleared before filling so a second load does not add the rows
				// twice.
				this.dtProductos.Clear();
				pdaProductos.Fill(this.dtProductos);
			}
			// Setting the source to null first makes the grid rebind to the same table.
			this.grdProductos.DataSource = null;
			this.grdProductos.DataSource = this.dtProductos;
			// Emptying the text fires TextChanged, which sets the filter back to one that matches
			// every row.
			this.txtBuscar.Text = "";
			this.nudCantidad.Value = 1;
			this.txtBuscar.Focus();
		}

		/// <summary>
		/// Keeps the products whose code or description holds what was typed.
		/// </summary>
		private void txtBuscar_TextChanged(object sender, EventArgs e)
		{
			// Escapes the text for a DataView filter. Quotes are doubled, and [, % and * are
			// wrapped in brackets so they match literally. [ must be replaced first; otherwise the
			// brackets added around % and * would be escaped again. Typing 50% filters on 50[%].
			string sTexto = this.txtBuscar.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
			this.dtProductos.DefaultView.RowFilter = "[Código] LIKE '%" + sTexto + "%' OR [Descripción] LIKE '%" + sTexto + "%'";
		}

		private void grdProductos_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Row index -1 is the header row, which has no product.
			if (e.RowIndex >= 0)
			{
				this.cmdAceptar_Click(sender, e);
			}
		}

		/// <summary>
		/// Takes the product of the current row with the quantity and its price.
		/// </summary>
		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			// Without a current row nothing is taken and the form stays open, since Aceptar has no
			// DialogResult of its own.
			if (this.grdProductos.CurrentRow == null)
			{
				return;
			}
			DataRowView drvFila = (DataRowView)this.grdProductos.CurrentRow.DataBoundItem;
			this.CodigoProducto = Convert.ToString(drvFila["Código"]).Trim();
			this.Cantidad = (int)this.nudCantidad.Value;
			// This is the converted, rounded price shown in the grid.
			this.Precio = Convert.ToDecimal(drvFila["Precio"]);
			// Setting DialogResult closes the modal form with OK.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// A null user passes a null employee code to the main constructor.
		/// </summary>
		public frmConsultaProducto(PgSqlConnection pConnection, string psSucursal, Tools.TipoFacturacion ptfTipo, UsersLogin pUsuario)
			: this(pConnection.ConnectionString, psSucursal, ptfTipo, pUsuario == null ? null : pUsuario.CodigoEmpleado)
		{
		}

		/// <summary>
		/// The search for a customer with a special price list (piCodigoTipoPrecio).
		/// </summary>
		public frmConsultaProducto(PgSqlConnection pConnection, string psSucursal, Tools.TipoFacturacion ptfTipo, string psUsuario, int piCodigoTipoPrecio)
			: this(pConnection.ConnectionString, psSucursal, ptfTipo, psUsuario)
		{
		}

		public int ClienteExclusivo { get; set; }
		public int ClienteExperto { get; set; }
		public int VehiculoID { get; set; }
		public Tools.TiposPago TipoPago_ { get; set; }

		/// <summary>
		/// The credit account the search is made for.
		/// </summary>
		public string CuentaCredito { get; set; }

		/// <summary>
		/// Starts a new search: the text typed is cleared.
		/// </summary>
		public void cmdNuevo_Click(object sender, EventArgs e)
		{
			// Clearing the text fires TextChanged, so the filter again shows every row.
			this.txtBuscar.Text = "";
		}
	}
}
