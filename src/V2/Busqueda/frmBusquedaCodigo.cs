/*
 * Runs a name search against the database on every change of the text and shows the matches in a
 * grid, so the caller can read back the chosen code. The constructor builds the controls and runs
 * a first search with an empty name, which lists every active record of the type. Each search
 * replaces dtCodigos with a fresh result and rebinds the grid to it. The caller shows the form as
 * a dialog and, on OK, reads Codigo from the grid's current row and Rows from the last result.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core;

namespace Galnelin.Bodega.V2.Busqueda
{
	/// <summary>
	/// Looks up a code by name: type 2 lists the active mechanics of the branch's city, type 3 the active customers.
	/// Aceptar (or Enter on the list) returns the chosen row's code in Codigo.
	/// </summary>
	public class frmBusquedaCodigo : Form
	{
		private readonly PgSqlConnection pscConnection;
		private readonly Sucursal sSucursal;
		private readonly int iTipo;
		/// <summary>
		/// Replaced, not cleared, by each search, so Rows counts the latest result.
		/// </summary>
		private DataTable dtCodigos = new DataTable();
		private readonly TextBox txtNombre = new TextBox();
		private readonly DataGridView grdCodigos = new DataGridView();
		private readonly Button cmdAceptar = new Button();
		private readonly Button cmdCancelar = new Button();

		public frmBusquedaCodigo(PgSqlConnection pConnection, Sucursal pSucursal, int piTipo, string psUsuario)
		{
			this.pscConnection = pConnection;
			this.sSucursal = pSucursal;
			this.iTipo = piTipo;
			this.Text = piTipo == 3 ? "Búsqueda de Clientes" : "Búsqueda de Mecánicos";
			this.Size = new System.Drawing.Size(480, 360);
			this.txtNombre.Dock = DockStyle.Top;
			// Every change of the text reruns the query, including the change the second
			// constructor makes.
			this.txtNombre.TextChanged += (sender, e) => this.Buscar();
			this.grdCodigos.Dock = DockStyle.Fill;
			this.grdCodigos.ReadOnly = true;
			this.grdCodigos.AllowUserToAddRows = false;
			this.grdCodigos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.grdCodigos.KeyDown += (sender, e) =>
			{
				if (e.KeyCode == Keys.Return)
				{
					this.cmdAceptar.PerformClick();
				}
			};
			this.cmdAceptar.Text = "Aceptar";
			this.cmdAceptar.Dock = DockStyle.Bottom;
			this.cmdAceptar.DialogResult = DialogResult.OK;
			this.cmdCancelar.Text = "Cancelar";
			this.cmdCancelar.Dock = DockStyle.Bottom;
			this.cmdCancelar.DialogResult = DialogResult.Cancel;
			// The grid is added first, so it is docked last and fills the space left between the
			// text box on top and the buttons. Cancelar, added last, is docked first and sits at
			// the very bottom, with Aceptar above it.
			this.Controls.Add(this.grdCodigos);
			this.Controls.Add(this.txtNombre);
			this.Controls.Add(this.cmdAceptar);
			this.Controls.Add(this.cmdCancelar);
			this.AcceptButton = this.cmdAceptar;
			this.CancelButton = this.cmdCancelar;
			this.Buscar();
		}

		/// <summary>
		/// Opens with the name to search typed in; the last argument is not used.
		/// </summary>
		public frmBusquedaCodigo(PgSqlConnection pConnection, Sucursal pSucursal, int piTipo, string psUsuario, string psNombre, object poNoUsado)
			: this(pConnection, pSucursal, piTipo, psUsuario)
		{
			// Setting the text fires TextChanged, so the list is searched again with this name
			// after the constructor's empty first search.
			this.txtNombre.Text = psNombre;
		}

		/// <summary>
		/// The number of rows the search found.
		/// </summary>
		public int Rows
		{
			get { return this.dtCodigos.Rows.Count; }
		}

		public string Codigo
		{
			// Cells[0] is the Código column of either query. A null cell converts to an empty
			// string before the trim.
			get { return this.grdCodigos.CurrentRow == null ? "" : Convert.ToString(this.grdCodigos.CurrentRow.Cells[0].Value).Trim(); }
		}

		private void Buscar()
		{
			PgSqlCommand pscCommand;
			if (this.iTipo == 3)
			{
				// Customers are filtered by the active flag and the name only, with no city
				// condition. order by 2 sorts on the joined name column.
				pscCommand = new PgSqlCommand("select codigocliente as \"Código\", primernombre || ' ' || primerapellido as \"Nombre\" from clientes " +
					"where activo and primernombre || ' ' || primerapellido ilike :nombre order by 2", this.pscConnection);
			}
			else
			{
				pscCommand = new PgSqlCommand("select codigomecanico as \"Código\", nombre as \"Nombre\" from mecanicos where activo " +
					"and codigociudad = :codigociudad and nombre ilike :nombre order by nombre", this.pscConnection);
				pscCommand.Parameters.Add("codigociudad", PgSqlType.VarChar).Value = this.sSucursal.CCiudad.CodigoCiudad;
			}
			// The typed text is wrapped as %text% for ilike, a case-insensitive substring match:
			// "ana" finds "Juana". For customers it is matched against first name and first
			// surname joined by a space, so "ana pé" finds "Juana Pérez".
			pscCommand.Parameters.Add("nombre", PgSqlType.VarChar).Value = "%" + this.txtNombre.Text.Trim() + "%";
			this.dtCodigos = new DataTable();
			new PgSqlDataAdapter(pscCommand).Fill(this.dtCodigos);
			this.grdCodigos.DataSource = this.dtCodigos;
		}
	}
}
