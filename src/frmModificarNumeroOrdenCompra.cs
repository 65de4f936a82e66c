/*
 * Lets the user change the purchase order number stored on an invoice's charge row in
 * public.movimientosclientes for one branch. The caller supplies the database connection and the
 * branch code, and every query here uses both. Leaving the invoice box looks up the row and fills
 * the read-only transaction number and the current order number. Pressing Enter moves focus from
 * invoice to order number to the Guardar button. Saving updates only the row that matches the
 * invoice, branch and looked-up transaction number, then clears the form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinEditors;

namespace Galnelin.Bodega
{
	public class frmModificarNumeroOrdenCompra : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNumeroFactura;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNumeroOrdenCompra;
		private Infragistics.Win.Misc.UltraButton cmdGuardar;
		private Infragistics.Win.Misc.UltraButton cmdNuevo;
		private Infragistics.Win.Misc.UltraButton cmdSalir;
		private System.ComponentModel.Container components = null;
		private Devart.Data.PostgreSql.PgSqlConnection psConnection;
		private String sSucursal;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNumeroTransaccionm;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;

		/// <summary>
		/// The connection is stored and used as given, and the branch code is passed as a parameter
		/// to every query.
		/// </summary>
		public frmModificarNumeroOrdenCompra(Devart.Data.PostgreSql.PgSqlConnection pConnection, String psSucursal)
		{
			InitializeComponent();
			psConnection = pConnection;
			sSucursal = psSucursal;
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmModificarNumeroOrdenCompra));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cmdSalir = new Infragistics.Win.Misc.UltraButton();
			this.cmdNuevo = new Infragistics.Win.Misc.UltraButton();
			this.cmdGuardar = new Infragistics.Win.Misc.UltraButton();
			this.txtNumeroOrdenCompra = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtNumeroFactura = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.txtNumeroTransaccionm = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtNumeroOrdenCompra)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNumeroFactura)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNumeroTransaccionm)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ultraLabel3);
			this.groupBox1.Controls.Add(this.cmdSalir);
			this.groupBox1.Controls.Add(this.cmdNuevo);
			this.groupBox1.Controls.Add(this.cmdGuardar);
			this.groupBox1.Controls.Add(this.txtNumeroOrdenCompra);
			this.groupBox1.Controls.Add(this.txtNumeroFactura);
			this.groupBox1.Controls.Add(this.ultraLabel2);
			this.groupBox1.Controls.Add(this.ultraLabel1);
			this.groupBox1.Controls.Add(this.txtNumeroTransaccionm);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(416, 150);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// cmdSalir
			// 
			appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance1.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdSalir.Appearance = appearance1;
			this.cmdSalir.Location = new System.Drawing.Point(280, 96);
			this.cmdSalir.Name = "cmdSalir";
			this.cmdSalir.Size = new System.Drawing.Size(128, 40);
			this.cmdSalir.TabIndex = 6;
			this.cmdSalir.Text = "Salir";
			this.cmdSalir.Click += new System.EventHandler(this.cmdSalir_Click);
			// 
			// cmdNuevo
			// 
			appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
			appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdNuevo.Appearance = appearance2;
			this.cmdNuevo.Location = new System.Drawing.Point(152, 96);
			this.cmdNuevo.Name = "cmdNuevo";
			this.cmdNuevo.Size = new System.Drawing.Size(128, 40);
			this.cmdNuevo.TabIndex = 5;
			this.cmdNuevo.Text = "Nuevo";
			this.cmdNuevo.Click += new System.EventHandler(this.cmdNuevo_Click);
			// 
			// cmdGuardar
			// 
			appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
			appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance3.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdGuardar.Appearance = appearance3;
			this.cmdGuardar.Location = new System.Drawing.Point(24, 96);
			this.cmdGuardar.Name = "cmdGuardar";
			this.cmdGuardar.Size = new System.Drawing.Size(128, 40);
			this.cmdGuardar.TabIndex = 4;
			this.cmdGuardar.Text = "Guardar";
			this.cmdGuardar.Click += new System.EventHandler(this.cmdGuardar_Click);
			// 
			// txtNumeroOrdenCompra
			// 
			this.txtNumeroOrdenCompra.Location = new System.Drawing.Point(184, 40);
			this.txtNumeroOrdenCompra.Name = "txtNumeroOrdenCompra";
			this.txtNumeroOrdenCompra.Size = new System.Drawing.Size(168, 21);
			this.txtNumeroOrdenCompra.TabIndex = 3;
			this.txtNumeroOrdenCompra.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroOrdenCompra_KeyDown);
			// 
			// txtNumeroFactura
			// 
			this.txtNumeroFactura.Location = new System.Drawing.Point(184, 16);
			this.txtNumeroFactura.Name = "txtNumeroFactura";
			this.txtNumeroFactura.Size = new System.Drawing.Size(168, 21);
			this.txtNumeroFactura.TabIndex = 2;
			this.txtNumeroFactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroFactura_KeyDown);
			this.txtNumeroFactura.Leave += new System.EventHandler(this.txtNumeroFactura_Leave);
			// 
			// ultraLabel2
			// 
			appearance4.TextHAlign = Infragistics.Win.HAlign.Right;
			this.ultraLabel2.Appearance = appearance4;
			this.ultraLabel2.Location = new System.Drawing.Point(16, 42);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(160, 16);
			this.ultraLabel2.TabIndex = 1;
			this.ultraLabel2.Text = "Numero de Orden de Compra:";
			// 
			// ultraLabel1
			// 
			appearance5.TextHAlign = Infragistics.Win.HAlign.Right;
			this.ultraLabel1.Appearance = appearance5;
			this.ultraLabel1.Location = new System.Drawing.Point(64, 16);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(112, 16);
			this.ultraLabel1.TabIndex = 0;
			this.ultraLabel1.Text = "Numero de Factura:";
			// 
			// txtNumeroTransaccionm
			// 
			this.txtNumeroTransaccionm.Location = new System.Drawing.Point(184, 64);
			this.txtNumeroTransaccionm.Name = "txtNumeroTransaccionm";
			this.txtNumeroTransaccionm.ReadOnly = true;
			this.txtNumeroTransaccionm.Size = new System.Drawing.Size(168, 21);
			this.txtNumeroTransaccionm.TabIndex = 7;
			// 
			// ultraLabel3
			// 
			appearance6.TextHAlign = Infragistics.Win.HAlign.Right;
			this.ultraLabel3.Appearance = appearance6;
			this.ultraLabel3.Location = new System.Drawing.Point(16, 68);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(160, 16);
			this.ultraLabel3.TabIndex = 8;
			this.ultraLabel3.Text = "Numero de Transaccion:";
			// 
			// frmModificarNumeroOrdenCompra
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(416, 150);
			this.Controls.Add(this.groupBox1);
			this.Name = "frmModificarNumeroOrdenCompra";
			this.Text = "Modificar Numero de Orden de Compra";
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtNumeroOrdenCompra)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNumeroFactura)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNumeroTransaccionm)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Enter moves focus on to the next step, which also fires the Leave lookup for the invoice
		/// box.
		/// </summary>
		private void txtNumeroFactura_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode == Keys.Return )
			{
				txtNumeroOrdenCompra.Focus();
			}
		}

		private void txtNumeroOrdenCompra_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode == Keys.Return )
			{
				cmdGuardar.Focus();
			}
		}

		private void cmdSalir_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Clears all three boxes, so the transaction number must be looked up again before the
		/// next save.
		/// </summary>
		private void cmdNuevo_Click(object sender, System.EventArgs e)
		{
			txtNumeroFactura.Text = "";
			txtNumeroOrdenCompra.Text = "";
			txtNumeroTransaccionm.Text = "";
			txtNumeroFactura.Focus();
		}

		private void cmdGuardar_Click(object sender, System.EventArgs e)
		{
			// An empty invoice number skips the update, and no message is shown.
			if( txtNumeroFactura.Text != "" )
			{
				Devart.Data.PostgreSql.PgSqlCommand mcmdnumordencompra = new Devart.Data.PostgreSql.PgSqlCommand("update public.movimientosclientes set numeroorden = :numeroordencompra where numerodocumento = :numfac and sucursal = :sucursal and numerotransaccion = :numerotransaccion and cargo > 0",psConnection);
				mcmdnumordencompra.Parameters.Add("numeroordencompra",Devart.Data.PostgreSql.PgSqlType.VarChar).Value = txtNumeroOrdenCompra.Text.Trim();
				mcmdnumordencompra.Parameters.Add("numfac",Devart.Data.PostgreSql.PgSqlType.VarChar).Value = txtNumeroFactura.Text.Trim();
				mcmdnumordencompra.Parameters.Add("sucursal",Devart.Data.PostgreSql.PgSqlType.VarChar).Value = sSucursal;
				// This value comes only from txtNumeroFactura_Leave, so it ties the update to the
				// row found by that lookup.
				mcmdnumordencompra.Parameters.Add("numerotransaccion",Devart.Data.PostgreSql.PgSqlType.Int).Value = txtNumeroTransaccionm.Value;
				try
				{
					mcmdnumordencompra.ExecuteScalar();
					MessageBox.Show("Guardado Satisfactorio!!");
					// The form is cleared after both success and failure, so each edit starts
					// again from the invoice number.
					cmdNuevo_Click(sender,e);
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message + ex.Source + ex.StackTrace);
					cmdNuevo_Click(sender,e);
				}
			}
		}

		private void txtNumeroFactura_Leave(object sender, System.EventArgs e)
		{
			// Unlike the update, this query also filters on tipodocumento 'FACT' and a positive
			// cargo.
			Devart.Data.PostgreSql.PgSqlCommand mcmdnumeroorden = new Devart.Data.PostgreSql.PgSqlCommand("select numerotransaccion,numeroorden from movimientosclientes where numerodocumento = :numfac and tipodocumento = 'FACT' and sucursal = :sucursal and cargo > 0",psConnection);
			mcmdnumeroorden.Parameters.Add("numfac",Devart.Data.PostgreSql.PgSqlType.VarChar).Value = txtNumeroFactura.Text.Trim();
			mcmdnumeroorden.Parameters.Add("sucursal",Devart.Data.PostgreSql.PgSqlType.VarChar).Value = sSucursal;
			// ExecuteScalar returns null when no row matches, so an unknown invoice clears the box
			// and keeps focus there.
			if( mcmdnumeroorden.ExecuteScalar() == null )
			{
				txtNumeroFactura.Text = "";
				txtNumeroFactura.Focus();
				return;
			}
			// The same command runs a second time as a reader, and only the first returned row is
			// used.
			Devart.Data.PostgreSql.PgSqlDataReader mdrnumeroorden = mcmdnumeroorden.ExecuteReader();
			mdrnumeroorden.Read();
			txtNumeroTransaccionm.Value = mdrnumeroorden.GetInt32(0);
			// A NULL order number is shown as empty text, so the user can type a new one.
			txtNumeroOrdenCompra.Value = mdrnumeroorden.IsDBNull(1) ? "" : mdrnumeroorden.GetString(1);
			mdrnumeroorden.Close();
			txtNumeroOrdenCompra.SelectAll();
			txtNumeroOrdenCompra.Focus();
		}
	}
}
