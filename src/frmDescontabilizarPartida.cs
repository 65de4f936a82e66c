/*
 * A Windows Forms dialog finds an accounting batch ("partida"), lists the invoices and
 * exchange/return documents recorded under it, and sets their procesadocontablemente flag back to
 * false in PostgreSQL. The user either types a batch number, or chooses "Por Numero" with Factura
 * or Cambio Devolucion and types a document number; the form then finds that document's batch,
 * switches back to batch mode and puts the batch number in the text box. The lookup runs when the
 * text box loses focus and fills the shared DataTable dt, which is bound to grDetalle. The
 * Descontabilizar button is left enabled only when that lookup returned rows. Every option click
 * resets the input and the grid through cmdNuevo_Click.
 */
namespace Galnelin.Bodega
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Devart.Data.PostgreSql;
	using System.Data;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.Misc;
	using Infragistics.Win.UltraWinEditors;
	using Galnelin.Core;
	public class frmDescontabilizarPartida : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private System.Windows.Forms.GroupBox groupBox2;
		private Infragistics.Win.Misc.UltraButton cmdDesconta;
		private Infragistics.Win.Misc.UltraButton cmdNuevo;
		private Infragistics.Win.Misc.UltraButton cmdCancelar;
		private System.ComponentModel.Container components;
		private Infragistics.Win.UltraWinGrid.UltraGrid grDetalle;
		/// <summary>
		/// Either supplied by the caller or taken from the pool; every query and update on the form
		/// uses this connection.
		/// </summary>
		public PgSqlConnection psConnection;
		private ConnectionPool cpPool = null;
		private System.Windows.Forms.RadioButton chknumeropartida;
		private System.Windows.Forms.RadioButton chknumero;
		private System.Windows.Forms.CheckBox chkfactura;
		private System.Windows.Forms.CheckBox chkcambiodevolucion;
		/// <summary>
		/// True only when this form took the connection from the pool, so Dispose knows it must
		/// hand the connection back.
		/// </summary>
		private bool usaPool = false;
		private Infragistics.Win.Misc.UltraLabel lblnumerofilas;
		private System.Windows.Forms.GroupBox groupBox3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtnumeropartida;
		private Infragistics.Win.Misc.UltraLabel lbltipo;
		/// <summary>
		/// The caller keeps ownership of this connection; Dispose does not close it.
		/// </summary>
		public frmDescontabilizarPartida(PgSqlConnection pConnection)
		{
			InitializeComponent();
			psConnection=pConnection;
			usaPool = false;
		}
		/// <summary>
		/// Opens a connection from the pool for the given connection string; Dispose returns it to
		/// the pool.
		/// </summary>
		public frmDescontabilizarPartida(String pConnection)
		{
			InitializeComponent();
			cpPool = ConnectionPool.InstanceOf(pConnection); 
			psConnection = (PgSqlConnection)cpPool.Open();
			usaPool = true;
		}
		protected override void Dispose( bool disposing )
		{
			// Runs before the disposing check, so the pooled connection is returned on either
			// dispose path.
			if( usaPool )
			{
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
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinGrid.UltraGridBand band0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn column0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Numero Factura", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn column1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Procesado Contablemente", 1);
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDescontabilizarPartida));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.grDetalle = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chknumero = new System.Windows.Forms.RadioButton();
			this.chkcambiodevolucion = new System.Windows.Forms.CheckBox();
			this.chkfactura = new System.Windows.Forms.CheckBox();
			this.chknumeropartida = new System.Windows.Forms.RadioButton();
			this.cmdDesconta = new Infragistics.Win.Misc.UltraButton();
			this.cmdNuevo = new Infragistics.Win.Misc.UltraButton();
			this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
			this.lblnumerofilas = new Infragistics.Win.Misc.UltraLabel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.txtnumeropartida = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lbltipo = new Infragistics.Win.Misc.UltraLabel();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grDetalle)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtnumeropartida)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.grDetalle);
			this.groupBox1.Location = new System.Drawing.Point(4, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(352, 272);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// grDetalle
			// 
			column0.Width = 90;
			column1.Width = 146;
			band0.Columns.Add(column0);
			band0.Columns.Add(column1);
			band0.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			band0.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			band0.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.grDetalle.DisplayLayout.BandsSerializer.Add(band0);
			this.grDetalle.Location = new System.Drawing.Point(36, 16);
			this.grDetalle.Name = "grDetalle";
			this.grDetalle.Size = new System.Drawing.Size(280, 240);
			this.grDetalle.TabIndex = 0;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(15, 16);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(64, 11);
			this.ultraLabel2.TabIndex = 4;
			this.ultraLabel2.Text = "Buscar Por:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.chknumero);
			this.groupBox2.Controls.Add(this.chkcambiodevolucion);
			this.groupBox2.Controls.Add(this.ultraLabel2);
			this.groupBox2.Controls.Add(this.chkfactura);
			this.groupBox2.Controls.Add(this.chknumeropartida);
			this.groupBox2.Location = new System.Drawing.Point(4, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(351, 44);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			// 
			// chknumero
			// 
			this.chknumero.Location = new System.Drawing.Point(79, 24);
			this.chknumero.Name = "chknumero";
			this.chknumero.Size = new System.Drawing.Size(104, 16);
			this.chknumero.TabIndex = 15;
			this.chknumero.Text = "Por Numero";
			this.chknumero.Click += new System.EventHandler(this.chknumero_Click);
			// 
			// chkcambiodevolucion
			// 
			this.chkcambiodevolucion.Location = new System.Drawing.Point(207, 24);
			this.chkcambiodevolucion.Name = "chkcambiodevolucion";
			this.chkcambiodevolucion.Size = new System.Drawing.Size(128, 16);
			this.chkcambiodevolucion.TabIndex = 19;
			this.chkcambiodevolucion.Text = "Cambio Devolucion";
			this.chkcambiodevolucion.Visible = false;
			this.chkcambiodevolucion.Click += new System.EventHandler(this.chkcambiodevolucion_Click);
			// 
			// chkfactura
			// 
			this.chkfactura.Checked = true;
			this.chkfactura.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkfactura.Location = new System.Drawing.Point(207, 8);
			this.chkfactura.Name = "chkfactura";
			this.chkfactura.Size = new System.Drawing.Size(64, 16);
			this.chkfactura.TabIndex = 18;
			this.chkfactura.Text = "Factura";
			this.chkfactura.Visible = false;
			this.chkfactura.Click += new System.EventHandler(this.chkfactura_Click);
			// 
			// chknumeropartida
			// 
			this.chknumeropartida.Checked = true;
			this.chknumeropartida.Location = new System.Drawing.Point(79, 8);
			this.chknumeropartida.Name = "chknumeropartida";
			this.chknumeropartida.Size = new System.Drawing.Size(120, 16);
			this.chknumeropartida.TabIndex = 14;
			this.chknumeropartida.TabStop = true;
			this.chknumeropartida.Text = "Numero de Partida";
			this.chknumeropartida.Click += new System.EventHandler(this.chknumeropartida_Click);
			// 
			// cmdDesconta
			// 
			appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance1.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdDesconta.Appearance = appearance1;
			this.cmdDesconta.Enabled = false;
			this.cmdDesconta.Location = new System.Drawing.Point(4, 384);
			this.cmdDesconta.Name = "cmdDesconta";
			this.cmdDesconta.Size = new System.Drawing.Size(116, 48);
			this.cmdDesconta.TabIndex = 6;
			this.cmdDesconta.Text = "Descontabilizar";
			this.cmdDesconta.Click += new System.EventHandler(this.cmdDesconta_Click);
			// 
			// cmdNuevo
			// 
			appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
			appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdNuevo.Appearance = appearance2;
			this.cmdNuevo.Location = new System.Drawing.Point(120, 384);
			this.cmdNuevo.Name = "cmdNuevo";
			this.cmdNuevo.Size = new System.Drawing.Size(116, 48);
			this.cmdNuevo.TabIndex = 7;
			this.cmdNuevo.Text = "Nuevo";
			this.cmdNuevo.Click += new System.EventHandler(this.cmdNuevo_Click);
			// 
			// cmdCancelar
			// 
			appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
			appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance3.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdCancelar.Appearance = appearance3;
			this.cmdCancelar.Location = new System.Drawing.Point(236, 384);
			this.cmdCancelar.Name = "cmdCancelar";
			this.cmdCancelar.Size = new System.Drawing.Size(116, 48);
			this.cmdCancelar.TabIndex = 8;
			this.cmdCancelar.Text = "Cancelar";
			this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
			// 
			// lblnumerofilas
			// 
			this.lblnumerofilas.Location = new System.Drawing.Point(4, 360);
			this.lblnumerofilas.Name = "lblnumerofilas";
			this.lblnumerofilas.Size = new System.Drawing.Size(352, 11);
			this.lblnumerofilas.TabIndex = 20;
			this.lblnumerofilas.Text = "Numero de Filas: 0";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.txtnumeropartida);
			this.groupBox3.Controls.Add(this.lbltipo);
			this.groupBox3.Location = new System.Drawing.Point(4, 40);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(352, 38);
			this.groupBox3.TabIndex = 21;
			this.groupBox3.TabStop = false;
			// 
			// txtnumeropartida
			// 
			this.txtnumeropartida.Location = new System.Drawing.Point(196, 12);
			this.txtnumeropartida.Name = "txtnumeropartida";
			this.txtnumeropartida.Size = new System.Drawing.Size(104, 21);
			this.txtnumeropartida.TabIndex = 5;
			this.txtnumeropartida.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtnumeropartida_KeyDown);
			this.txtnumeropartida.Leave += new System.EventHandler(this.txtnumeropartida_Leave);
			this.txtnumeropartida.Enter += new System.EventHandler(this.txtnumeropartida_Enter);
			// 
			// lbltipo
			// 
			this.lbltipo.Location = new System.Drawing.Point(52, 14);
			this.lbltipo.Name = "lbltipo";
			this.lbltipo.Size = new System.Drawing.Size(136, 16);
			this.lbltipo.TabIndex = 4;
			this.lbltipo.Text = "Numero de Partida:";
			// 
			// frmDescontabilizarPartida
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 438);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.lblnumerofilas);
			this.Controls.Add(this.cmdCancelar);
			this.Controls.Add(this.cmdNuevo);
			this.Controls.Add(this.cmdDesconta);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "frmDescontabilizarPartida";
			this.Text = "Descontabilizar Partida";
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grDetalle)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtnumeropartida)).EndInit();
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Stays null until the first lookup; KeyDown and cmdNuevo_Click clear it only when the
		/// grid shows rows, which means dt has already been bound.
		/// </summary>
		private DataTable dt = null;
		private void txtnumeropartida_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter moves focus to the grid, so the text box raises Leave and the lookup runs.
			if(e.KeyCode==Keys.Return)
			{
				grDetalle.Focus();
			}
			// Backspace on a loaded result drops the listed rows and disables the button, so an
			// edited number cannot be used with a stale list.
			if(e.KeyCode==Keys.Back && grDetalle.Rows.Count>0)
			{
				dt.Clear();
				dt.AcceptChanges();
				cmdDesconta.Enabled=false;
				lblnumerofilas.Text="Numero de Filas: 0";
			}		
		}
		private void txtnumeropartida_Leave(object sender, System.EventArgs e)
		{
			// An empty box runs no query and sends focus back to the mode option.
			if(txtnumeropartida.Text=="")
			{
				chknumeropartida.Focus();
				return;
			}
			try
			{
				if(chknumeropartida.Checked==false && chknumero.Checked==false)
				{
					MessageBox.Show("No ha elegido una opcion");
					chknumeropartida.Focus();
				}
				else
				{
					if(chknumeropartida.Checked==true)
					{
						dt = new DataTable("dt1");
						// The UNION puts invoice numbers and document numbers in one column and
						// drops duplicate rows; the columns are then renamed to match the designer
						// band's column keys so the grid layout applies.
						PgSqlDataAdapter da1 = new PgSqlDataAdapter("select numerofactura,procesadocontablemente from facturas where numeropartida = :numero union select numerodocumento,procesadocontablemente from cambiosdevoluciones where numeropartida = :numero ",psConnection);
						// Non-numeric text such as "12a" makes Convert.ToInt32 throw
						// FormatException, which the catch below turns into a form reset.
						da1.SelectCommand.Parameters.Add("numero",PgSqlType.Int).Value=Convert.ToInt32(txtnumeropartida.Text.Trim());
						da1.Fill(dt);
						dt.Columns[0].ColumnName="Numero Factura";
						dt.Columns[1].ColumnName="Procesado Contablemente";
						grDetalle.DataSource=dt;
						if(grDetalle.Rows.Count==0)
						{
							txtnumeropartida.Focus();
							cmdDesconta.Enabled=false;
							lblnumerofilas.Text="Numero de Filas: 0";
						}
						else
						{
							cmdDesconta.Enabled=true;
							lblnumerofilas.Text="Numero de Filas: "+Convert.ToString(grDetalle.Rows.Count);
						}	
					}
				
					if(chknumero.Checked==true)
					{
						if(chkfactura.Checked==false && chkcambiodevolucion.Checked==false)
						{
							MessageBox.Show("No ha elegido una opcion");
							chkfactura.Focus();
						}
						if(chkfactura.Checked==true)
						{
							PgSqlCommand cmd1 = new PgSqlCommand("select numeropartida from facturas where numerofactura =:numero",psConnection);
							cmd1.Parameters.Add("numero",PgSqlType.Char).Value=txtnumeropartida.Text.Trim();
							// A non-null scalar means a matching invoice exists. If its
							// numeropartida is database NULL, Convert.ToInt32 on DBNull throws
							// InvalidCastException and the form is reset.
							if(cmd1.ExecuteScalar()!=null)
							{
								int partida = Convert.ToInt32(cmd1.ExecuteScalar());				
								MessageBox.Show("Esta factura pertenece a la Partida No."+partida.ToString());
								// Switches back to batch mode and writes the batch number into the
								// text box, because cmdDesconta_Click reads the batch number from
								// that text.
								chknumeropartida.Checked=true;
								chknumero.Checked=false;
								txtnumeropartida.Text=partida.ToString();
								chkfactura.Visible=false;
								chkcambiodevolucion.Visible=false;
								cmdDesconta.Enabled=true;
								dt = new DataTable("dt1");
								PgSqlDataAdapter da1 = new PgSqlDataAdapter("select numerofactura,procesadocontablemente from facturas where numeropartida = :numero union select numerodocumento,procesadocontablemente from cambiosdevoluciones where numeropartida = :numero ",psConnection);
								da1.SelectCommand.Parameters.Add("numero",PgSqlType.Int).Value=partida;
								da1.Fill(dt);
								dt.Columns[0].ColumnName="Numero Factura";
								dt.Columns[1].ColumnName="Procesado Contablemente";
								grDetalle.DataSource=dt;
								lblnumerofilas.Text="Numero de Filas: "+Convert.ToString(grDetalle.Rows.Count);
							}
							else
							{
								MessageBox.Show("Numero Factura "+txtnumeropartida.Text.Trim()+" No existe!!!");
								txtnumeropartida.Text="";
								chknumeropartida.Focus();
							}
						}
						if(chkcambiodevolucion.Checked==true )
						{
							PgSqlCommand cmd1 = new PgSqlCommand("select numeropartida from cambiosdevoluciones where numerodocumento =:numero",psConnection);
							cmd1.Parameters.Add("numero",PgSqlType.Char).Value=txtnumeropartida.Text.Trim();
							if(cmd1.ExecuteScalar()!=null)
							{
								int partida = Convert.ToInt32(cmd1.ExecuteScalar());
								chknumeropartida.Checked=true;
								chknumero.Checked=false;
								txtnumeropartida.Text=partida.ToString();
								// With batch mode now checked, calling the handler again goes
								// through the batch branch and fills the grid for the batch that
								// was found.
								txtnumeropartida_Leave(sender,e);
								cmdDesconta.Enabled=true;
								chkfactura.Visible=false;
								chkcambiodevolucion.Visible=false;
								lblnumerofilas.Text="Numero de Filas: "+Convert.ToString(grDetalle.Rows.Count);
								dt = new DataTable("dt1");
								PgSqlDataAdapter da1 = new PgSqlDataAdapter("select numerofactura,procesadocontablemente from facturas where numeropartida = :numero union select numerodocumento,procesadocontablemente from cambiosdevoluciones where numeropartida = :numero ",psConnection);
								da1.SelectCommand.Parameters.Add("numero",PgSqlType.Int).Value=partida;
								da1.Fill(dt);
								dt.Columns[0].ColumnName="Numero Factura";
								dt.Columns[1].ColumnName="Procesado Contablemente";
								grDetalle.DataSource=dt;
								MessageBox.Show("Esta cambio devolucion pertenece a la Partida No."+partida.ToString());
								txtnumeropartida.Text=partida.ToString();
							}
							else
							{
								MessageBox.Show("Numero de cambio Devolucion "+txtnumeropartida.Text.Trim()+" no existe!!!");
								txtnumeropartida.Text="";
								chknumeropartida.Focus();
							}
						}
					}
				}
				// Checked after every branch: any path that leaves the grid empty disables the
				// button and returns focus to the input.
				if(grDetalle.Rows.Count==0)
				{
					txtnumeropartida.Focus();
					cmdDesconta.Enabled=false;
					lblnumerofilas.Text="Numero de Filas: 0";
				}
			}
			catch (InvalidCastException)
			{
				// The cast and format errors from converting or reading the numbers reset the form
				// instead of reaching the user; other exceptions are not caught here.
				cmdNuevo_Click(sender,e);
			}
			catch (FormatException)
			{
				cmdNuevo_Click(sender,e);
			}
		}

		/// <summary>
		/// The handlers set the checked state themselves, so the two radio buttons and the two
		/// check boxes each behave as a pair where only one is selected. Any mode change clears the
		/// form.
		/// </summary>
		private void chknumeropartida_Click(object sender, System.EventArgs e)
		{
			chknumeropartida.Checked=true;
			chknumero.Checked=false;
			chkfactura.Visible=false;
			chkcambiodevolucion.Visible=false;
			cmdNuevo_Click(sender,e);
		}

		private void chknumero_Click(object sender, System.EventArgs e)
		{
			chknumero.Checked=true;
			chknumeropartida.Checked=false;
			// The document-type choices are shown only in "Por Numero" mode.
			chkfactura.Visible=true;
			chkcambiodevolucion.Visible=true;
			cmdNuevo_Click(sender,e);
		}

		private void chkfactura_Click(object sender, System.EventArgs e)
		{
			// Factura and Cambio Devolucion work as exclusive choices even though they are check
			// boxes.
			chkfactura.Checked=true;
			chkcambiodevolucion.Checked=false;
			cmdNuevo_Click(sender,e);
		}

		private void chkcambiodevolucion_Click(object sender, System.EventArgs e)
		{
			chkfactura.Checked=false;
			chkcambiodevolucion.Checked=true;
			cmdNuevo_Click(sender,e);
		}

		private void txtnumeropartida_Enter(object sender, System.EventArgs e)
		{
		}

		private void cmdCancelar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void cmdNuevo_Click(object sender, System.EventArgs e)
		{
			// Clearing dt in place empties the bound grid. The row-count guard keeps this from
			// touching dt while it is still null.
			if(grDetalle.Rows.Count>0)
			{
				dt.Clear();
			}
			lblnumerofilas.Text="Numero de Filas: 0";
			txtnumeropartida.Text="";
			cmdDesconta.Enabled=false;
		}

		private void cmdDesconta_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The default button is No, so pressing Enter does not start the update.
				DialogResult pregunta = MessageBox.Show("Desea Descontabilizar estas facturas?","GALNELIN",
					MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
				switch(pregunta)	
				{
					case DialogResult.Yes: 				
				
						// Both updates run in one transaction; if the second one fails, the
						// first is rolled back so invoices and exchange/return documents keep
						// their flags together.
						PgSqlCommand cmd1 = new PgSqlCommand("update facturas set procesadocontablemente = :falso where numeropartida = :numero; ", psConnection);
						cmd1.Parameters.Add("falso",PgSqlType.Boolean).Value=false;
						// The text box holds a batch number at this point, because a document
						// lookup rewrites it before the button is enabled.
						cmd1.Parameters.Add("numero",PgSqlType.Int).Value=Convert.ToInt32(txtnumeropartida.Text);
				
						PgSqlCommand cmd2 = new PgSqlCommand("update cambiosdevoluciones set procesadocontablemente = :falso where numeropartida =:numero;", psConnection);
						cmd2.Parameters.Add("falso",PgSqlType.Boolean).Value=false;
						cmd2.Parameters.Add("numero",PgSqlType.Int).Value=Convert.ToInt32(txtnumeropartida.Text);
				
						PgSqlTransaction trans = psConnection.BeginTransaction();
						try
						{
							cmd1.Transaction = trans;
							cmd2.Transaction = trans;
							cmd1.ExecuteNonQuery();
							cmd2.ExecuteNonQuery();
							trans.Commit();
						}
						catch
						{
							trans.Rollback();
							// The rethrown exception skips the success message, and the catch
							// below reports it if it is a PgSqlException.
							throw;
						}

						MessageBox.Show("Partida Actualizada Satisfactoriamente!!");
						cmdDesconta.Enabled=false;
						cmdNuevo_Click(sender,e);
						break;
					case DialogResult.No:
						MessageBox.Show("Operacion Cancelada por el Usuario!!");
						cmdNuevo_Click(sender,e);
						break;
				}
			}
			catch(PgSqlException ex)
			{
				MessageBox.Show("Un error ocurrio No se salvaron los datos!!"+ex.Message+ex.Source+ex.StackTrace);
			}
		}


	}

}
