/*
 * Reprints a mechanic commission report, either for an invoice looked up in the database or for an
 * exchange/return number typed by hand, depending on which radio button is checked. The
 * constructor used decides who owns the database connection, and the usaPool flag carries that
 * choice to Dispose. Printing starts from the print button or F11. The form first reads the
 * invoice type, and for type 2 it also reads the credit account and sums that account's movements,
 * refusing to print while the balance is not zero. F2 opens a document search dialog whose
 * selection fills the number box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinMaskedEdit;
using Devart.Data.PostgreSql;
using Devart.Data;
using Galnelin.Core;
using Galnelin.Reportes;
namespace Galnelin.Bodega
{
	/// <summary>
	/// Summary description for frmRepeticionComprobantes.
	/// </summary>
	public class frmRepeticionComprobantes: System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList ilImagenes;
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraButton cmdCerrar;
		private Infragistics.Win.Misc.UltraButton cmdVistaPreliminar;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroFactura;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton rbxFactura;
		private System.Windows.Forms.RadioButton rbxCambioDevolucion;
		private Infragistics.Win.Misc.UltraLabel lblTipo;
		/// <summary>
		/// Set only by the connection-string constructor; Dispose uses it to hand the connection
		/// back.
		/// </summary>
		private ConnectionPool cpPool;
		/// <summary>
		/// Filled by RecuperarTipoFactura, or forced to 0 in exchange/return mode; 2 is the only
		/// value that triggers the balance check before printing.
		/// </summary>
		private int iTipoFactura;
		/// <summary>
		/// Filled by RecuperarCuentaCredito and used as the account filter of the balance query;
		/// when no movement row exists it keeps whatever value it held before.
		/// </summary>
		private string CuentaCredito;
		private PgSqlConnection pscConnection;
		private Sucursal sSucursal;
		/// <summary>
		/// True only when this form took its connection from the pool, so that Dispose returns it;
		/// a connection passed in by the caller is left for the caller to close.
		/// </summary>
		private bool usaPool;
		/// <summary>
		/// Borrows a connection from the pool for this connection string and loads the branch
		/// record through it, so the form holds that connection until Dispose.
		/// </summary>
		public frmRepeticionComprobantes( string psConnectionString, string psSucursal )
		{
			InitializeComponent();
			cpPool = ConnectionPool.InstanceOf( psConnectionString );
			pscConnection = cpPool.Open();
			usaPool = true;

			sSucursal = new Galnelin.Core.Sucursal( pscConnection );
			sSucursal.RecuperarRegistro( psSucursal );
		}

		/// <summary>
		/// Shares the caller's connection instead of taking one from the pool, and loads the branch
		/// record through it.
		/// </summary>
		public frmRepeticionComprobantes( PgSqlConnection pConnection, string psSucursal )
		{
			InitializeComponent();
			pscConnection = pConnection;
			usaPool = false;

			sSucursal = new Galnelin.Core.Sucursal( pscConnection );
			sSucursal.RecuperarRegistro( psSucursal );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// This check sits outside the disposing test, so a pooled connection goes back to the
			// pool whichever value disposing has; the field is nulled after closing.
			if( usaPool )
			{
				cpPool.Close( pscConnection );
				pscConnection = null;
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmRepeticionComprobantes));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ilImagenes = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbxCambioDevolucion = new System.Windows.Forms.RadioButton();
            this.rbxFactura = new System.Windows.Forms.RadioButton();
            this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
            this.cmdVistaPreliminar = new Infragistics.Win.Misc.UltraButton();
            this.lblTipo = new Infragistics.Win.Misc.UltraLabel();
            this.txtNumeroFactura = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilImagenes
            // 
            this.ilImagenes.ImageSize = new System.Drawing.Size(16, 16);
            this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
            this.ilImagenes.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbxCambioDevolucion);
            this.groupBox1.Controls.Add(this.rbxFactura);
            this.groupBox1.Controls.Add(this.cmdCerrar);
            this.groupBox1.Controls.Add(this.cmdVistaPreliminar);
            this.groupBox1.Controls.Add(this.lblTipo);
            this.groupBox1.Controls.Add(this.txtNumeroFactura);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(280, 126);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Datos de la Factura";
            // 
            // rbxCambioDevolucion
            // 
            this.rbxCambioDevolucion.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbxCambioDevolucion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbxCambioDevolucion.Location = new System.Drawing.Point(144, 24);
            this.rbxCambioDevolucion.Name = "rbxCambioDevolucion";
            this.rbxCambioDevolucion.Size = new System.Drawing.Size(120, 24);
            this.rbxCambioDevolucion.TabIndex = 5;
            this.rbxCambioDevolucion.Text = "Cambio/Devolución";
            this.rbxCambioDevolucion.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rbxCambioDevolucion_MouseMove);
            this.rbxCambioDevolucion.MouseLeave += new System.EventHandler(this.rbxCambioDevolucion_MouseLeave);
            this.rbxCambioDevolucion.CheckedChanged += new System.EventHandler(this.rbxCambioDevolucion_CheckedChanged);
            // 
            // rbxFactura
            // 
            this.rbxFactura.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbxFactura.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbxFactura.Location = new System.Drawing.Point(24, 24);
            this.rbxFactura.Name = "rbxFactura";
            this.rbxFactura.TabIndex = 4;
            this.rbxFactura.Text = "Factura";
            this.rbxFactura.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rbxFactura_MouseMove);
            this.rbxFactura.MouseLeave += new System.EventHandler(this.rbxFactura_MouseLeave);
            this.rbxFactura.CheckedChanged += new System.EventHandler(this.rbxFactura_CheckedChanged);
            // 
            // cmdCerrar
            // 
            appearance1.Image = 1;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdCerrar.Appearance = appearance1;
            this.cmdCerrar.ImageList = this.ilImagenes;
            this.cmdCerrar.Location = new System.Drawing.Point(176, 80);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(96, 40);
            this.cmdCerrar.TabIndex = 3;
            this.cmdCerrar.Text = "Cerrar (F12)";
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // cmdVistaPreliminar
            // 
            appearance2.Image = 2;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdVistaPreliminar.Appearance = appearance2;
            this.cmdVistaPreliminar.ImageList = this.ilImagenes;
            this.cmdVistaPreliminar.Location = new System.Drawing.Point(72, 80);
            this.cmdVistaPreliminar.Name = "cmdVistaPreliminar";
            this.cmdVistaPreliminar.Size = new System.Drawing.Size(96, 40);
            this.cmdVistaPreliminar.TabIndex = 2;
            this.cmdVistaPreliminar.Text = "Imprimir (F11)";
            this.cmdVistaPreliminar.Click += new System.EventHandler(this.cmdVistaPreliminar_Click);
            // 
            // lblTipo
            // 
            this.lblTipo.AutoSize = true;
            this.lblTipo.Location = new System.Drawing.Point(16, 48);
            this.lblTipo.Name = "lblTipo";
            this.lblTipo.Size = new System.Drawing.Size(135, 14);
            this.lblTipo.TabIndex = 1;
            this.lblTipo.Text = "No. Factura (F2 - Buscar):";
            // 
            // txtNumeroFactura
            // 
            this.txtNumeroFactura.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNumeroFactura.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.TwoDigitForcedPositive;
            this.txtNumeroFactura.Location = new System.Drawing.Point(160, 48);
            this.txtNumeroFactura.Name = "txtNumeroFactura";
            this.txtNumeroFactura.Size = new System.Drawing.Size(112, 21);
            this.txtNumeroFactura.TabIndex = 0;
            this.txtNumeroFactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroFactura_KeyDown);
            // 
            // frmRepeticionComprobantes
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(280, 126);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.Name = "frmRepeticionComprobantes";
            this.Text = "Repetir Comprobante Comision";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmRepeticionComprobantes_KeyDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRepeticionComprobantes_Closing);
            this.Load += new System.EventHandler(this.frmRepeticionComprobantes_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Checking rbxFactura here fires rbxFactura_CheckedChanged, which sets the label to the
		/// invoice prompt.
		/// </summary>
		private void frmRepeticionComprobantes_Load(object sender, System.EventArgs e)
		{
			// Tipo de repeticion
			rbxFactura.Checked = true;
			
		}

		private void frmRepeticionComprobantes_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		
		}

		/// <summary>
		/// KeyPreview is on, so these keys reach the form even while the number box has focus; each
		/// key is tested on its own and calls the same handler as its button.
		/// </summary>
		private void frmRepeticionComprobantes_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Imprimir
			if(e.KeyCode == Keys.F11)
			{
				cmdVistaPreliminar_Click(sender,e);
			}
			// Cerrar
			if(e.KeyCode == Keys.F12)
			{
				cmdCerrar_Click(sender,e);
			}
			//BUSQUEDA DE FACTURAS
			if(e.KeyCode == Keys.F2)
			{
				// The dialog is modal; once it closes, the number box is overwritten with
				// NumeroSeleccionado as it stands at that moment.
				frmBuscarDocumento frmBuscar = new frmBuscarDocumento( pscConnection, sSucursal.NumSucursal, true);
				frmBuscar.ShowDialog();
				txtNumeroFactura.Text = frmBuscar.NumeroSeleccionado;

			}
		}

		private void cmdVistaPreliminar_Click(object sender, System.EventArgs e)
		{
			
			// In exchange/return mode the invoice type is not read and the credit balance check
			// does not apply.
			if( ! rbxCambioDevolucion.Checked )
				RecuperarTipoFactura();
			else
				iTipoFactura = 0;

			// Only this type goes through the balance check; every other type, and exchange/return
			// mode, goes straight to printing in the else branch.
			if( iTipoFactura == 2 )
			{
				// Must run before the query below, since CuentaCredito is one of its filters.
				RecuperarCuentaCredito();

				// Nets charges against credits over all movements of this branch, document and
				// account. Example: charges of 500 and credits of 500 give 0 and printing
				// continues; 500 against 300 gives 200 and the error alert is shown instead.
				PgSqlCommand pscComando = new PgSqlCommand( "select sum(cargo - credito) from movimientosclientes where sucursal = :sucursal and numerodocumentoref = :numerodocumentoref and cuentacredito = :cuentacredito;", pscConnection );
				pscComando.Parameters.Add("sucursal", PgSqlType.Char).Value = sSucursal.NumSucursal;
				pscComando.Parameters.Add("numerodocumentoref", PgSqlType.Char).Value = txtNumeroFactura.Text;
				pscComando.Parameters.Add("cuentacredito", PgSqlType.Char).Value = CuentaCredito;

				// The sum is compared exactly; no matching movements counts as a zero balance.
				object saldo = pscComando.ExecuteScalar();
				if( saldo == null || saldo == DBNull.Value || Convert.ToDecimal(saldo) == 0 )
				{
					if( txtNumeroFactura.Text.Trim() != "" )
					{
						// Invoice mode checks that the invoice exists before printing; the other
						// mode prints from the typed number without a lookup.
						if( rbxFactura.Checked && ! rbxCambioDevolucion.Checked )
						{
							Factura NuevaFactura = new Factura( ref pscConnection );

							// Si tiene que ejecutar el reporte entonces verifica que la factura exista en la base
							if( NuevaFactura.RecuperarRegistro( txtNumeroFactura.Text.Trim(), sSucursal.NumSucursal ) )
							{
								// The report receives the number and branch stored on the loaded
								// invoice rather than the typed text.
								frmReporteador frmRepForm = new frmReporteador( new Galnelin.Reportes.rptComisionMecanico(pscConnection, NuevaFactura.NumeroFactura, NuevaFactura.Sucursal) );							
								// Shares this form's MDI parent so the report opens in the same
								// container window; Show is non-modal, so this form stays usable.
								frmRepForm.MdiParent = this.MdiParent;
								frmRepForm.Show();
							}
							else
							{
								MessageBox.Show("Error: El número de factura no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						else
						{
												
								// Exchange/return reports get the typed number twice, plain and
								// with a CD prefix, plus the branch; for 1234 the arguments are
								// "1234" and "CD1234".
								frmReporteador frmRepForm = new frmReporteador( new Galnelin.Reportes.rptComisionMecanico(pscConnection, txtNumeroFactura.Text, "CD" + txtNumeroFactura.Text, sSucursal.NumSucursal));							
								frmRepForm.MdiParent = this.MdiParent;
								frmRepForm.Show();
					
						}
					}
					else
					{
						MessageBox.Show("Error: Debe ingresar un número de factura.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					Galnelin.Core.AlertasSistema.Error( "La Factura Ingresada es al crédito y no ha sido cancelada" );
				}
			}
			else
			{
				// Same printing path as the balance-checked branch above, minus the balance query;
				// an empty number here prints nothing and shows no message.
				if( txtNumeroFactura.Text.Trim() != "" )
				{
					if( rbxFactura.Checked && ! rbxCambioDevolucion.Checked )
					{
						Factura NuevaFactura = new Factura( ref pscConnection );

						// Si tiene que ejecutar el reporte entonces verifica que la factura exista en la base
						if( NuevaFactura.RecuperarRegistro( txtNumeroFactura.Text.Trim(), sSucursal.NumSucursal ) )
						{
							frmReporteador frmRepForm = new frmReporteador( new Galnelin.Reportes.rptComisionMecanico(pscConnection, NuevaFactura.NumeroFactura, NuevaFactura.Sucursal) );							
							frmRepForm.MdiParent = this.MdiParent;
							frmRepForm.Show();
						}
						else
						{
							MessageBox.Show("Error: El número de factura no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else
					{
												
						frmReporteador frmRepForm = new frmReporteador( new Galnelin.Reportes.rptComisionMecanico(pscConnection, txtNumeroFactura.Text, "CD" + txtNumeroFactura.Text, sSucursal.NumSucursal));							
						frmRepForm.MdiParent = this.MdiParent;
						frmRepForm.Show();
					
					}
				}
			}
			
			
			
		}

		private void cmdCerrar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void txtNumeroFactura_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter only moves focus to the print button; it does not print by itself.
			if( e.KeyCode == Keys.Enter ) 
			{
				cmdVistaPreliminar.Focus();
			}
		}

		/// <summary>
		/// Both radio buttons raise CheckedChanged when the selection moves, so the guard lets only
		/// the newly checked one rewrite the label.
		/// </summary>
		private void rbxFactura_CheckedChanged(object sender, System.EventArgs e)
		{
			if( rbxFactura.Checked && ! rbxCambioDevolucion.Checked )
			{
				lblTipo.Text = "";
				lblTipo.Text = "No. Factura (F2 - Buscar):";
			}
		}

		/// <summary>
		/// Switches the prompt to the exchange/return number when that mode becomes the checked
		/// one.
		/// </summary>
		private void rbxCambioDevolucion_CheckedChanged(object sender, System.EventArgs e)
		{
			if( ! rbxFactura.Checked && rbxCambioDevolucion.Checked )
			{
				lblTipo.Text = "";
				lblTipo.Text = "No. Cambio/Devolución:";
			}
		}

		/// <summary>
		/// This handler and the three below give hover feedback: moving over an option turns its
		/// text blue, and leaving turns it back to black.
		/// </summary>
		private void rbxCambioDevolucion_MouseLeave(object sender, System.EventArgs e)
		{
			rbxCambioDevolucion.ForeColor = Color.Black;
		}

		private void rbxCambioDevolucion_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			rbxCambioDevolucion.ForeColor = Color.Blue ;
		}

		private void rbxFactura_MouseLeave(object sender, System.EventArgs e)
		{
			rbxFactura.ForeColor = Color.Black;
		}

		private void rbxFactura_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			rbxFactura.ForeColor = Color.Blue ;
		}

		/// <summary>
		/// Reads the invoice type into iTipoFactura, 0 when no row matches. Database errors are
		/// written to the console and not raised, so printing goes on with the old type.
		/// </summary>
		private void RecuperarTipoFactura()
		{
			PgSqlCommand cmd = new PgSqlCommand( "SELECT  tipofactura FROM facturas WHERE numerofactura = :numerofactura AND sucursal = :sucursal;", pscConnection );
			cmd.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = txtNumeroFactura.Text;
			cmd.Parameters.Add("sucursal", PgSqlType.Char).Value = sSucursal.NumSucursal;

			//Intenta abrir la conexion a la base
			try
			{
				// Reopens the shared connection if it is not open before running the reader.
				if( pscConnection.State != System.Data.ConnectionState.Open )
				{
					pscConnection.Open();
				}
				PgSqlDataReader pcmdCodigos = cmd.ExecuteReader();

                if (pcmdCodigos.Read())
                {
                    // Reads column 0 as an integer; the reader is closed on both the found and the
                    // not-found branches.
                    iTipoFactura = pcmdCodigos.GetInt32(0);
                    pcmdCodigos.Close();
                }
                else
                {
                    iTipoFactura = 0;
                    pcmdCodigos.Close();
                }
			}
			catch(PgSqlException exSql)
			{
				Console.WriteLine(exSql.Message);
			}
		}

		private void RecuperarCuentaCredito()
		{
			// Only the first row returned is read, and the query has no ordering, so when the
			// document has several accounts the one chosen depends on the database.
			PgSqlCommand cmd = new PgSqlCommand( "select cuentacredito from movimientosclientes where sucursal = :sucursal and numerodocumentoref = :numerodocumentoref;", pscConnection );
			cmd.Parameters.Add("sucursal", PgSqlType.Char).Value = sSucursal.NumSucursal;
			cmd.Parameters.Add("numerodocumentoref", PgSqlType.Char).Value = txtNumeroFactura.Text;

			//Intenta abrir la conexion a la base
			try
			{
				if( pscConnection.State != System.Data.ConnectionState.Open )
				{
					pscConnection.Open();
				}
				PgSqlDataReader pcmdCodigos = cmd.ExecuteReader();

                if (pcmdCodigos.Read())
                {
                    CuentaCredito = pcmdCodigos.GetString(0);
                    pcmdCodigos.Close();
                }
                else
                {
                    pcmdCodigos.Close();
                }
			}
			catch( Exception exSql)
			{
				// Any failure is rethrown as GalnelinException with the original message only.
				throw new Core.GalnelinException( exSql.Message );
			}

		}
	}
}
