/*
 * Looks up one invoice or one exchange/return document by number in a PostgreSQL database and lets
 * the user change its accounting-processed flag, its journal number and, for invoices, the NC
 * flag. The option set picks the table: index 0 works on facturas keyed by numerofactura, and
 * index 1 on cambiosdevoluciones keyed by numerodocumento. Leaving the number box runs the lookup,
 * which enables Modificar when it succeeds. Modificar writes the checkbox and journal-number
 * values back to the same table, then clears the form through cmdnuevo_Click. The connection is
 * either handed in by the caller or taken from a ConnectionPool, and Dispose returns only a pooled
 * one.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core;
using System.Data;

namespace Galnelin.Bodega
{
	public class frmMantenimientoFacturas : System.Windows.Forms.Form
	{
	private System.Windows.Forms.GroupBox groupBox2;
	private Infragistics.Win.Misc.UltraLabel ultraLabel1;
	private Infragistics.Win.Misc.UltraLabel ultraLabel2;
	private Infragistics.Win.Misc.UltraLabel ultraLabel3;
	private Infragistics.Win.Misc.UltraLabel ultraLabel4;
	private Infragistics.Win.UltraWinEditors.UltraTextEditor txtnumerofactura;
	private Infragistics.Win.UltraWinEditors.UltraTextEditor txtnombrecliente;
	private Infragistics.Win.UltraWinEditors.UltraTextEditor txtfechaemision;
	private Infragistics.Win.UltraWinEditors.UltraTextEditor txtsucursal;
	private Infragistics.Win.Misc.UltraButton cmdmodificar;
	private Infragistics.Win.Misc.UltraButton cmdnuevo;
	private Infragistics.Win.Misc.UltraButton cmdcerrar;
	private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkprocesado;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	/// <summary>
	/// Shared by the lookup in txtnumerofactura_Leave and the update in cmdmodificar_Click. Each
	/// builds its command from this connection.
	/// </summary>
	public PgSqlConnection psConnection;
	ConnectionPool cpPool;
	/// <summary>
	/// True only when the string constructor opened the connection from the pool. Dispose closes
	/// the connection only in that case and leaves a caller-supplied connection open.
	/// </summary>
	bool usaPool;
	private bool procesado;
	private bool antes;
	private Infragistics.Win.UltraWinEditors.UltraOptionSet Opciones;
	private Infragistics.Win.UltraWinEditors.UltraCheckEditor chknc;
	/// <summary>
	/// Set to true by an invoice lookup and to false by an exchange/return lookup.
	/// </summary>
	bool esfactura;
	private Infragistics.Win.Misc.UltraLabel ultraLabel5;
	private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNumeroPartida;
	private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSet2Null;
	bool nc;

		public frmMantenimientoFacturas(PgSqlConnection pConnection)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			psConnection = pConnection;
			
			usaPool = false;

			// Focus starts on the document-type choice, because the table that is searched depends
			// on it.
			this.Opciones.Focus();
		}

		public frmMantenimientoFacturas(String pConnection)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The pool is looked up by the connection string, and one connection is taken from it
			// for the life of the form.
			cpPool = ConnectionPool.InstanceOf(pConnection);
			psConnection = cpPool.Open();
			usaPool = true;
			this.Opciones.Focus();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
    {
      // Runs on both disposal paths and hands the pooled connection back before the base form is
      // disposed.
      if (usaPool) {
        cpPool.Close(psConnection);
        psConnection = null;
      }
      if( disposing )
    {
      if(components != null)
    {
      components.Dispose();
    }
    }
      base.Dispose( disposing );
    }

      #region Windows Form Designer generated code
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMantenimientoFacturas));
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			this.txtnumerofactura = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chkSet2Null = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this.txtNumeroPartida = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.chknc = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.Opciones = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.txtfechaemision = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.txtsucursal = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.txtnombrecliente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.chkprocesado = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.cmdnuevo = new Infragistics.Win.Misc.UltraButton();
			this.cmdcerrar = new Infragistics.Win.Misc.UltraButton();
			this.cmdmodificar = new Infragistics.Win.Misc.UltraButton();
			((System.ComponentModel.ISupportInitialize)(this.txtnumerofactura)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtNumeroPartida)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Opciones)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtfechaemision)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtsucursal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtnombrecliente)).BeginInit();
			this.SuspendLayout();
			// 
			// txtnumerofactura
			// 
			this.txtnumerofactura.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2000;
			this.txtnumerofactura.FlatMode = true;
			this.txtnumerofactura.Location = new System.Drawing.Point(180, 56);
			this.txtnumerofactura.Name = "txtnumerofactura";
			this.txtnumerofactura.Size = new System.Drawing.Size(128, 19);
			this.txtnumerofactura.TabIndex = 1;
			this.txtnumerofactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraTextEditor1_KeyDown);
			this.txtnumerofactura.Leave += new System.EventHandler(this.txtnumerofactura_Leave);
			this.txtnumerofactura.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtnumerofactura_KeyPress);
			this.txtnumerofactura.Enter += new System.EventHandler(this.txtnumerofactura_Enter);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.chkSet2Null);
			this.groupBox2.Controls.Add(this.ultraLabel5);
			this.groupBox2.Controls.Add(this.txtNumeroPartida);
			this.groupBox2.Controls.Add(this.chknc);
			this.groupBox2.Controls.Add(this.Opciones);
			this.groupBox2.Controls.Add(this.txtnumerofactura);
			this.groupBox2.Controls.Add(this.txtfechaemision);
			this.groupBox2.Controls.Add(this.ultraLabel4);
			this.groupBox2.Controls.Add(this.txtsucursal);
			this.groupBox2.Controls.Add(this.ultraLabel3);
			this.groupBox2.Controls.Add(this.ultraLabel2);
			this.groupBox2.Controls.Add(this.txtnombrecliente);
			this.groupBox2.Controls.Add(this.ultraLabel1);
			this.groupBox2.Controls.Add(this.chkprocesado);
			this.groupBox2.Controls.Add(this.cmdnuevo);
			this.groupBox2.Controls.Add(this.cmdcerrar);
			this.groupBox2.Controls.Add(this.cmdmodificar);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(640, 206);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Detalle Factura:";
			// 
			// chkSet2Null
			// 
			this.chkSet2Null.CheckAlign = System.Drawing.ContentAlignment.TopRight;
			this.chkSet2Null.Location = new System.Drawing.Point(8, 147);
			this.chkSet2Null.Name = "chkSet2Null";
			this.chkSet2Null.Size = new System.Drawing.Size(184, 16);
			this.chkSet2Null.TabIndex = 13;
			this.chkSet2Null.Text = "Setear Numero Partida en Nulo:";
			// 
			// ultraLabel5
			// 
			appearance10.TextHAlign = Infragistics.Win.HAlign.Right;
			this.ultraLabel5.Appearance = appearance10;
			this.ultraLabel5.Location = new System.Drawing.Point(32, 127);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(112, 11);
			this.ultraLabel5.TabIndex = 12;
			this.ultraLabel5.Text = "Numero Partida:";
			// 
			// txtNumeroPartida
			// 
			this.txtNumeroPartida.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2000;
			this.txtNumeroPartida.FlatMode = true;
			this.txtNumeroPartida.Location = new System.Drawing.Point(180, 123);
			this.txtNumeroPartida.Name = "txtNumeroPartida";
			this.txtNumeroPartida.ReadOnly = true;
			this.txtNumeroPartida.Size = new System.Drawing.Size(128, 19);
			this.txtNumeroPartida.TabIndex = 11;
			// 
			// chknc
			// 
			this.chknc.CheckAlign = System.Drawing.ContentAlignment.TopRight;
			this.chknc.Location = new System.Drawing.Point(364, 104);
			this.chknc.Name = "chknc";
			this.chknc.Size = new System.Drawing.Size(41, 16);
			this.chknc.TabIndex = 10;
			this.chknc.Text = "NC:";
			this.chknc.Visible = false;
			this.chknc.CheckedChanged += new System.EventHandler(this.chknc_CheckedChanged);
			// 
			// Opciones
			// 
			this.Opciones.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this.Opciones.CheckedIndex = 0;
			this.Opciones.ItemAppearance = appearance11;
			valueListItem11.DataValue = "1";
			valueListItem11.DisplayText = "FACTURA";
			valueListItem12.DataValue = "2";
			valueListItem12.DisplayText = "CAMBIO DEVOLUCION";
			this.Opciones.Items.Add(valueListItem11);
			this.Opciones.Items.Add(valueListItem12);
			this.Opciones.Location = new System.Drawing.Point(180, 32);
			this.Opciones.Name = "Opciones";
			this.Opciones.Size = new System.Drawing.Size(222, 18);
			this.Opciones.TabIndex = 0;
			this.Opciones.Text = "FACTURA";
			this.Opciones.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Opciones_KeyDown_1);
			// 
			// txtfechaemision
			// 
			this.txtfechaemision.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2000;
			this.txtfechaemision.FlatMode = true;
			this.txtfechaemision.Location = new System.Drawing.Point(388, 56);
			this.txtfechaemision.Name = "txtfechaemision";
			this.txtfechaemision.ReadOnly = true;
			this.txtfechaemision.Size = new System.Drawing.Size(120, 19);
			this.txtfechaemision.TabIndex = 2;
			this.txtfechaemision.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtfechaemision_KeyDown);
			// 
			// ultraLabel4
			// 
			appearance4.TextHAlign = Infragistics.Win.HAlign.Right;
			this.ultraLabel4.Appearance = appearance4;
			this.ultraLabel4.Location = new System.Drawing.Point(452, 56);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(112, 11);
			this.ultraLabel4.TabIndex = 9;
			this.ultraLabel4.Text = "Sucursal:";
			// 
			// txtsucursal
			// 
			this.txtsucursal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2000;
			this.txtsucursal.FlatMode = true;
			this.txtsucursal.Location = new System.Drawing.Point(564, 56);
			this.txtsucursal.Name = "txtsucursal";
			this.txtsucursal.ReadOnly = true;
			this.txtsucursal.Size = new System.Drawing.Size(72, 19);
			this.txtsucursal.TabIndex = 3;
			// 
			// ultraLabel3
			// 
			appearance2.TextHAlign = Infragistics.Win.HAlign.Right;
			this.ultraLabel3.Appearance = appearance2;
			this.ultraLabel3.Location = new System.Drawing.Point(276, 56);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(112, 11);
			this.ultraLabel3.TabIndex = 7;
			this.ultraLabel3.Text = "Fecha Emision:";
			// 
			// ultraLabel2
			// 
			appearance3.TextHAlign = Infragistics.Win.HAlign.Right;
			this.ultraLabel2.Appearance = appearance3;
			this.ultraLabel2.Location = new System.Drawing.Point(37, 83);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(112, 11);
			this.ultraLabel2.TabIndex = 5;
			this.ultraLabel2.Text = "Nombre del Cliente:";
			// 
			// txtnombrecliente
			// 
			this.txtnombrecliente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2000;
			this.txtnombrecliente.FlatMode = true;
			this.txtnombrecliente.Location = new System.Drawing.Point(180, 80);
			this.txtnombrecliente.Name = "txtnombrecliente";
			this.txtnombrecliente.ReadOnly = true;
			this.txtnombrecliente.Size = new System.Drawing.Size(456, 19);
			this.txtnombrecliente.TabIndex = 4;
			// 
			// ultraLabel1
			// 
			appearance1.TextHAlign = Infragistics.Win.HAlign.Right;
			this.ultraLabel1.Appearance = appearance1;
			this.ultraLabel1.Location = new System.Drawing.Point(37, 59);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(112, 11);
			this.ultraLabel1.TabIndex = 3;
			this.ultraLabel1.Text = "Numero de factura:";
			// 
			// chkprocesado
			// 
			this.chkprocesado.CheckAlign = System.Drawing.ContentAlignment.TopRight;
			this.chkprocesado.Location = new System.Drawing.Point(16, 105);
			this.chkprocesado.Name = "chkprocesado";
			this.chkprocesado.Size = new System.Drawing.Size(176, 16);
			this.chkprocesado.TabIndex = 5;
			this.chkprocesado.Text = "Procesado Contablemente:";
			this.chkprocesado.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkprocesado_KeyDown);
			this.chkprocesado.CheckedChanged += new System.EventHandler(this.chkprocesado_CheckedChanged);
			this.chkprocesado.CheckStateChanged += new System.EventHandler(this.chkprocesado_CheckStateChanged);
			// 
			// cmdnuevo
			// 
			appearance7.Image = ((object)(resources.GetObject("appearance7.Image")));
			appearance7.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance7.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdnuevo.Appearance = appearance7;
			this.cmdnuevo.Location = new System.Drawing.Point(424, 160);
			this.cmdnuevo.Name = "cmdnuevo";
			this.cmdnuevo.Size = new System.Drawing.Size(104, 40);
			this.cmdnuevo.TabIndex = 7;
			this.cmdnuevo.Text = "Nuevo";
			this.cmdnuevo.Click += new System.EventHandler(this.cmdnuevo_Click);
			// 
			// cmdcerrar
			// 
			appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
			appearance8.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance8.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdcerrar.Appearance = appearance8;
			this.cmdcerrar.Location = new System.Drawing.Point(528, 160);
			this.cmdcerrar.Name = "cmdcerrar";
			this.cmdcerrar.Size = new System.Drawing.Size(104, 40);
			this.cmdcerrar.TabIndex = 8;
			this.cmdcerrar.Text = "Cerrar";
			this.cmdcerrar.Click += new System.EventHandler(this.cmdcerrar_Click);
			// 
			// cmdmodificar
			// 
			appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
			appearance9.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance9.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdmodificar.Appearance = appearance9;
			this.cmdmodificar.Enabled = false;
			this.cmdmodificar.Location = new System.Drawing.Point(320, 160);
			this.cmdmodificar.Name = "cmdmodificar";
			this.cmdmodificar.Size = new System.Drawing.Size(104, 40);
			this.cmdmodificar.TabIndex = 6;
			this.cmdmodificar.Text = "Modificar";
			this.cmdmodificar.Click += new System.EventHandler(this.cmdmodificar_Click);
			// 
			// frmMantenimientoFacturas
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 206);
			this.Controls.Add(this.groupBox2);
			this.Name = "frmMantenimientoFacturas";
			this.Text = "Mantenimiento de Facturas y CambioDevoluciones";
			this.Load += new System.EventHandler(this.frmMantenimientoFacturas_Load);
			((System.ComponentModel.ISupportInitialize)(this.txtnumerofactura)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtNumeroPartida)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Opciones)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtfechaemision)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtsucursal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtnombrecliente)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void frmMantenimientoFacturas_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Pressing Return moves focus to the processed checkbox, so it also fires Leave and with
		/// it the lookup.
		/// </summary>
		private void ultraTextEditor1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				this.chkprocesado.Focus();
			}
		}

		private void txtfechaemision_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		
		}

		private void txtnumerofactura_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				// Index 0 is FACTURA (data value "1") and index 1 is CAMBIO DEVOLUCION (data value
				// "2").
				if(Opciones.CheckedIndex == 0)
				{
					PgSqlCommand pcCommand;
					pcCommand = psConnection.CreateCommand();
					// The typed number is trimmed and bound as a named parameter, not pasted into
					// the SQL.
					pcCommand.Parameters.Add("numero", PgSqlType.VarChar).Value = this.txtnumerofactura.Text.Trim();
					pcCommand.CommandText = "select fechaemision,nombrecliente,sucursal,procesadocontablemente,nc,numeropartida from facturas where numerofactura = :numero";
					PgSqlDataReader pdrReader = pcCommand.ExecuteReader();
					// The result of Read is not checked, so a number that matches no row is
					// handled only through the exceptions caught below.
					pdrReader.Read();
					this.Text = "Mantenimiento de Facturas y CambioDevoluciones ---------  [FACTURA] ----------";

						// The getter indexes follow the select list: 0 date, 1 name, 2 branch, 3
						// processed, 4 nc, 5 journal number.
						this.txtfechaemision.Text = pdrReader.GetDateTime(0).ToString();
						this.txtnombrecliente.Text = pdrReader.GetString(1);
						this.txtsucursal.Text = pdrReader.GetString(2);
						this.chkprocesado.Checked = pdrReader.GetBoolean(3);
						this.procesado = pdrReader.GetBoolean(3);
						this.chknc.Checked = pdrReader.GetBoolean(4);
						this.nc = pdrReader.GetBoolean(4);
						// A null journal number leaves the box empty.
						this.txtNumeroPartida.Value = pdrReader.GetValue(5);
						// The NC checkbox is shown only for invoices, because only the facturas
						// query returns an nc column.
						this.chknc.Visible = true;
						this.cmdmodificar.Enabled = true;
						chkprocesado_CheckedChanged(sender,e);
						esfactura = true;
						pdrReader.Close ();
				}
				if(Opciones.CheckedIndex == 1)
				{
					PgSqlCommand pcCommand;
					pcCommand = psConnection.CreateCommand();
					pcCommand.Parameters.Add("numero", PgSqlType.VarChar).Value = this.txtnumerofactura.Text.Trim();
					// This select has no nc column, so the journal number sits at index 4 here
					// instead of 5.
					pcCommand.CommandText = "select fechaemision,nombrecliente,sucursal,procesadocontablemente,numeropartida from cambiosdevoluciones where numerodocumento = :numero";
					PgSqlDataReader pdrReader = pcCommand.ExecuteReader();
					pdrReader.Read();
					this.Text = "Mantenimiento de Facturas y CambioDevoluciones ------  [CAMBIO DEVOLUCION]-----";
						this.txtfechaemision.Text = pdrReader.GetDateTime(0).ToString();

						this.txtnombrecliente.Text = pdrReader.GetString(1);
						this.txtsucursal.Text = pdrReader.GetString(2);
						this.chkprocesado.Checked = pdrReader.GetBoolean(3);
						this.cmdmodificar.Enabled = false;
						this.procesado = pdrReader.GetBoolean(3);
						this.txtNumeroPartida.Value = pdrReader.GetValue(4);
						esfactura = false;
						chkprocesado_CheckedChanged(sender,e);
						// Modificar is disabled a few lines above and enabled again here, so it
						// ends up enabled after a successful lookup.
						this.cmdmodificar.Enabled = true;
						pdrReader.Close();
				}
			}
			catch(System.InvalidOperationException)
			{
				// The message starts with the option text, for example "FACTURA no existe". It
				// then empties the loaded fields, disables Modificar and returns focus to the
				// option set.
				MessageBox.Show(this.Opciones.Text + " no existe\n Favor intentelo de nuevo!!!\n Sugerencia: Cambia la opcion de arriba!!","GALNELIN",System.Windows.Forms.MessageBoxButtons.OK,MessageBoxIcon.Information);
				this.txtfechaemision.Text = "";
				this.txtnombrecliente.Text = "";
				this.txtsucursal.Text = "";
				this.cmdmodificar.Enabled = false;
				this.chkprocesado.Checked = false;
				this.Opciones.Focus();
			}
			catch(System.ArgumentException)
			{}

		}

		private void cmdmodificar_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				if(this.Opciones.CheckedIndex == 0)
				{

					PgSqlCommand pcCommand;
					pcCommand = psConnection.CreateCommand();
					pcCommand.Parameters.Add("procesado", PgSqlType.Boolean).Value = this.chkprocesado.CheckState;
					pcCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.txtnumerofactura.Text.Trim();
                    pcCommand.Parameters.Add("nc", PgSqlType.Boolean).Value = this.chknc.CheckedValue;
					// Parameters are matched by name, so numeropartida can still be added after
					// the command text is set.
					pcCommand.CommandText = "update facturas set procesadocontablemente = :procesado, nc = :nc, numeropartida = :numeropartida where numerofactura = :numerofactura";
					// With the clear box ticked, the journal number is stored as NULL whatever the
					// text box holds, as it is when the box is empty.
					if (this.chkSet2Null.Checked || Convert.IsDBNull(this.txtNumeroPartida.Value))
						pcCommand.Parameters.Add("numeropartida", PgSqlType.Int).Value = DBNull.Value;
					else pcCommand.Parameters.Add("numeropartida", PgSqlType.Int).Value = Convert.ToInt32(this.txtNumeroPartida.Value);
					// A journal number that Convert.ToInt32 cannot parse throws here. The general
					// catch below then reports it with the same "no existe" message.
					pcCommand.ExecuteNonQuery();
					MessageBox.Show("Factura Actualizada Correctamente");
					this.Text = "Mantenimiento de Facturas y Cambios Devoluciones";
					this.cmdmodificar.Enabled = false;

					// After a successful update the form is cleared, ready for the next number.
					cmdnuevo_Click(sender,e);
				}
				if(this.Opciones.CheckedIndex == 1)
				{

					PgSqlCommand pcCommand;
					pcCommand = psConnection.CreateCommand();
					pcCommand.Parameters.Add("procesado", PgSqlType.Boolean).Value = this.chkprocesado.CheckState;
					pcCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.txtnumerofactura.Text.Trim();
					// Exchange/return documents have no nc column, so the NC checkbox is not
					// written for them.
					pcCommand.CommandText = "update cambiosdevoluciones set procesadocontablemente = :procesado, numeropartida = :numeropartida where numerodocumento = :numerofactura";
					if (this.chkSet2Null.Checked || Convert.IsDBNull(this.txtNumeroPartida.Value))
						pcCommand.Parameters.Add("numeropartida", PgSqlType.Int).Value = DBNull.Value;
					else pcCommand.Parameters.Add("numeropartida", PgSqlType.Int).Value = Convert.ToInt32(this.txtNumeroPartida.Value);
					pcCommand.ExecuteNonQuery();
					MessageBox.Show("Cambio Devolucion Actualizado Correctamente");
					this.Text = "Mantenimiento de Facturas y Cambios Devoluciones";
					this.cmdmodificar.Enabled = false;

					cmdnuevo_Click(sender,e);
				}


			}
			catch(System.Exception)
			{
				// Every failure in the update, including database errors, is reported as a missing
				// document, using the selected option's display text.
				MessageBox.Show(this.Opciones.CheckedItem.DisplayText + " no existe\n Favor intentelo de nuevo!!!\n Sugerencia: Cambia la opcion de arriba!!","GALNELIN",System.Windows.Forms.MessageBoxButtons.OK,MessageBoxIcon.Information);
				this.txtfechaemision.Text = "";
				this.txtnombrecliente.Text = "";
				this.txtsucursal.Text = "";
				this.cmdmodificar.Enabled = false;
				this.chkprocesado.Checked = false;
				this.Opciones.Focus();
			}

		}

		private void chkprocesado_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void chkprocesado_CheckStateChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Resets the loaded fields and the number box, hides or shows the NC checkbox to match the
		/// document type, and disables Modificar until the next lookup succeeds.
		/// </summary>
		private void cmdnuevo_Click(object sender, System.EventArgs e)
		{
			this.txtfechaemision.Text = "";
			this.txtnombrecliente.Text = "";
			this.txtsucursal.Text = "";
			this.txtnumerofactura.Text = "";
			// The value "1" is FACTURA, so NC is visible only when invoices are selected.
			if(this.Opciones.Value.ToString()== "1")
			{
				this.chknc.Visible = true;
			}
			else
			{
				this.chknc.Visible = false;
			}
			this.chknc.Checked = false;
			this.chkprocesado.Checked = false;
			this.cmdmodificar.Enabled = false;
			this.Text = "Mantenimiento de Facturas y Cambios Devoluciones";
			this.Opciones.Focus();
			
		}

		private void cmdcerrar_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void txtnumerofactura_Enter(object sender, System.EventArgs e)
		{
			// Entering the number box clears the form, so data from the previous document never
			// sits next to a new number while it is typed.
			cmdnuevo_Click(sender,e);
		}

		private void Opciones_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				this.txtnumerofactura.Focus();
			}
		}

		/// <summary>
		/// Return moves focus on to Modificar, completing the keyboard path option set, number,
		/// processed, update.
		/// </summary>
		private void chkprocesado_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				this.cmdmodificar.Focus();
			}
		}

		private void Opciones_KeyDown_1(object sender, KeyEventArgs e)
		{
			// Any key pressed in the option set, not only Return, moves focus to the number box.
			this.txtnumerofactura.Focus();

		}

		private void chknc_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void txtnumerofactura_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		
		}

  }
}
