/*
 * A picker dialog whose constructor runs a query, fills a table with it and binds that table to a
 * grid. Enter and Aceptar both call one method, which returns OK only when a row is active, and
 * the caller then reads grdDetalle's active row. The subclass reuses the same form with a member
 * query filtered by workshop.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinGrid;

namespace SistemaLealtad.Formas
{
	/// <summary>
	/// The loyalty club's workshops; Enter or Aceptar takes the active row of grdDetalle.
	/// </summary>
	public class frmConsultaTaller : Form
	{
		public UltraGrid grdDetalle = new UltraGrid();
		protected DataTable dtDetalle = new DataTable("detalle");
		private Button cmdAceptar = new Button();
		private Button cmdCancelar = new Button();

		/// <summary>
		/// The title is set after the base constructor has loaded the rows and built the controls.
		/// </summary>
		public frmConsultaTaller(PgSqlConnection pConnection)
			: this(pConnection, "select tallerid, nombre_taller from lealtad.talleres order by nombre_taller", 0)
		{
			this.Text = "Talleres";
		}

		protected frmConsultaTaller(PgSqlConnection pConnection, string psSql, int piTallerID)
		{
			// Every query gets a tallerid parameter. The member query uses it, and 0 there means
			// every workshop.
			PgSqlCommand pscCommand = new PgSqlCommand(psSql, pConnection);
			pscCommand.Parameters.Add("tallerid", PgSqlType.Int).Value = piTallerID;
			new PgSqlDataAdapter(pscCommand).Fill(this.dtDetalle);

			this.ClientSize = new System.Drawing.Size(480, 300);
			this.StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)this.grdDetalle).BeginInit();
			this.grdDetalle.Dock = DockStyle.Fill;
			this.grdDetalle.Name = "grdDetalle";
			this.grdDetalle.DataSource = this.dtDetalle;
			this.grdDetalle.KeyDown += new KeyEventHandler(this.grdDetalle_KeyDown);
			((System.ComponentModel.ISupportInitialize)this.grdDetalle).EndInit();
			this.cmdAceptar.Text = "Aceptar";
			this.cmdAceptar.Dock = DockStyle.Bottom;
			this.cmdAceptar.Click += new EventHandler(this.cmdAceptar_Click);
			this.cmdCancelar.Text = "Cancelar";
			this.cmdCancelar.Dock = DockStyle.Bottom;
			this.cmdCancelar.DialogResult = DialogResult.Cancel;
			// Docked controls are laid out in reverse order of addition. The buttons therefore
			// take the bottom first, with Cancelar lowest, and the grid fills the space left.
			this.Controls.Add(this.grdDetalle);
			this.Controls.Add(this.cmdAceptar);
			this.Controls.Add(this.cmdCancelar);
			// Escape clicks Cancelar, whose DialogResult Cancel closes the form.
			this.CancelButton = this.cmdCancelar;
		}

		/// <summary>
		/// With no active row, the first row is taken. An empty grid leaves the dialog open, and
		/// setting DialogResult closes a modal form.
		/// </summary>
		private void Aceptar()
		{
			if (this.grdDetalle.ActiveRow == null && this.grdDetalle.Rows.Count > 0)
			{
				this.grdDetalle.ActiveRow = this.grdDetalle.Rows[0];
			}
			if (this.grdDetalle.ActiveRow != null)
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		private void cmdAceptar_Click(object sender, EventArgs e)
		{
			this.Aceptar();
		}

		private void grdDetalle_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// Marking the key handled keeps the grid from also acting on Enter before the row
				// is taken.
				e.Handled = true;
				this.Aceptar();
			}
		}
	}

	/// <summary>
	/// The expert members of the loyalty club, of one workshop where one is given.
	/// </summary>
	public class frmConsultaMiembroTaller : frmConsultaTaller
	{
		public frmConsultaMiembroTaller(PgSqlConnection pConnection)
			: this(pConnection, 0)
		{
		}

		/// <summary>
		/// Lists active customers of type 2. A tallerid of 0 makes the filter true for every
		/// workshop, and the name is trimmed of outer spaces.
		/// </summary>
		public frmConsultaMiembroTaller(PgSqlConnection pConnection, int piTallerID)
			: base(pConnection, "select clienteid, trim(nombres || ' ' || apellido1 || ' ' || apellido2) as nombre from lealtad.clientes " +
				"where tipo_cliente = 2 and activo and (:tallerid = 0 or tallerid = :tallerid) order by nombres", piTallerID)
		{
			this.Text = "Miembros del Taller";
		}
	}
}
