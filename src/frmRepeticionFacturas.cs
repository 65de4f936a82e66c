/*
 * Reprints an invoice. The number typed or picked with F2 is looked up for the form's branch, and
 * the invoice's type selects the cash or credit report layout, which opens as a non-modal child of
 * this form's MDI parent. As in the commission form, the constructor used decides whether the
 * connection comes from the pool, and usaPool tells Dispose whether to return it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinMaskedEdit;
using Devart.Data.PostgreSql;
using Galnelin.Core;
using Galnelin.Reportes;
namespace Galnelin.Bodega
{
	/// <summary>
	/// Summary description for frmRepeticionFacturas.
	/// </summary>
	public class frmRepeticionFacturas: System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroFactura;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraButton cmdVistaPreliminar;
		private Infragistics.Win.Misc.UltraButton cmdCerrar;
		private System.Windows.Forms.ImageList ilImagenes;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private ConnectionPool cpPool;
		private PgSqlConnection pscConnection;
		private Sucursal sSucursal;
		/// <summary>
		/// True only for the connection-string constructor; Dispose then returns the connection to
		/// the pool, while a caller's connection is left open.
		/// </summary>
		private bool usaPool;

		/// <summary>
		/// Takes a pooled connection and loads the branch record through it; the form holds that
		/// connection until Dispose.
		/// </summary>
		public frmRepeticionFacturas( string psConnectionString, string psSucursal  )
		{
			InitializeComponent();
			cpPool = ConnectionPool.InstanceOf( psConnectionString );
			pscConnection = cpPool.Open();
			usaPool = true;

			sSucursal = new Galnelin.Core.Sucursal( pscConnection );
			sSucursal.RecuperarRegistro( psSucursal );
		}

		public frmRepeticionFacturas( PgSqlConnection pConnection, string psSucursal )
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
			// Returns a pooled connection whichever value disposing has, before the designer
			// components are released.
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
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmRepeticionFacturas));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
            this.ilImagenes = new System.Windows.Forms.ImageList(this.components);
            this.cmdVistaPreliminar = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNumeroFactura = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmdCerrar);
            this.groupBox1.Controls.Add(this.cmdVistaPreliminar);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Controls.Add(this.txtNumeroFactura);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(266, 104);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Datos de la Factura";
            // 
            // cmdCerrar
            // 
            appearance2.Image = 1;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdCerrar.Appearance = appearance2;
            this.cmdCerrar.ImageList = this.ilImagenes;
            this.cmdCerrar.Location = new System.Drawing.Point(144, 56);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(96, 40);
            this.cmdCerrar.TabIndex = 3;
            this.cmdCerrar.Text = "Cerrar (F12)";
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // ilImagenes
            // 
            this.ilImagenes.ImageSize = new System.Drawing.Size(16, 16);
            this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
            this.ilImagenes.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cmdVistaPreliminar
            // 
            appearance1.Image = 2;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdVistaPreliminar.Appearance = appearance1;
            this.cmdVistaPreliminar.ImageList = this.ilImagenes;
            this.cmdVistaPreliminar.Location = new System.Drawing.Point(40, 56);
            this.cmdVistaPreliminar.Name = "cmdVistaPreliminar";
            this.cmdVistaPreliminar.Size = new System.Drawing.Size(96, 40);
            this.cmdVistaPreliminar.TabIndex = 2;
            this.cmdVistaPreliminar.Text = "Imprimir (F11)";
            this.cmdVistaPreliminar.Click += new System.EventHandler(this.cmdVistaPreliminar_Click);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(16, 24);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(143, 15);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "No. Factura (F2 - Buscar):";
            // 
            // txtNumeroFactura
            // 
            this.txtNumeroFactura.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNumeroFactura.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.TwoDigitForcedPositive;
            this.txtNumeroFactura.Location = new System.Drawing.Point(160, 24);
            this.txtNumeroFactura.Name = "txtNumeroFactura";
            this.txtNumeroFactura.TabIndex = 0;
            this.txtNumeroFactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroFactura_KeyDown);
            // 
            // frmRepeticionFacturas
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(266, 104);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmRepeticionFacturas";
            this.Text = "Repetición de Facturas";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmRepeticionFacturas_KeyDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRepeticionFacturas_Closing);
            this.Load += new System.EventHandler(this.frmRepeticionFacturas_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void frmRepeticionFacturas_Load(object sender, System.EventArgs e)
		{
			
		}

		private void frmRepeticionFacturas_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		
		}

		/// <summary>
		/// KeyPreview lets the form see these keys even while the number box has focus; each key is
		/// tested on its own.
		/// </summary>
		private void frmRepeticionFacturas_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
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
				// Modal search; its NumeroSeleccionado replaces the number box text once it
				// closes.
				frmBuscarDocumento frmBuscar = new frmBuscarDocumento( pscConnection, sSucursal.NumSucursal, true);
				frmBuscar.ShowDialog();
				txtNumeroFactura.Text = frmBuscar.NumeroSeleccionado;

			}
		}

		private void cmdVistaPreliminar_Click(object sender, System.EventArgs e)
		{
			// A number made only of spaces counts as empty; the lookup below uses the trimmed
			// text.
			if( txtNumeroFactura.Text.Trim() != "" )
			{
				Factura NuevaFactura = new Factura( ref pscConnection );

				// Si tiene que ejecutar el reporte entonces verifica que la factura exista en la base
				if( NuevaFactura.RecuperarRegistro( txtNumeroFactura.Text.Trim(), sSucursal.NumSucursal ) )
				{
					// Si es factura contado ejecuta ese reporte
					if( NuevaFactura.TipoFactura == 1 )
					{
						rptFacturaContado rpcReporte = new rptFacturaContado(pscConnection, NuevaFactura.NumeroFactura, NuevaFactura.Sucursal );
						rpcReporte.PageSettings.DefaultPaperSize = true;
						frmReporteador frmRepForm = new frmReporteador( rpcReporte );
						frmRepForm.MdiParent = this.MdiParent;
						frmRepForm.Show();
					}
					else
					{
						// Reached for every type other than 1, including unexpected values, so
						// those print with the credit layout.
						rptFacturaCredito rpcReporte = new rptFacturaCredito(pscConnection, NuevaFactura.NumeroFactura, NuevaFactura.Sucursal);
						rpcReporte.PageSettings.DefaultPaperSize = true;
						frmReporteador frmRepForm = new frmReporteador( rpcReporte );
						frmRepForm.MdiParent = this.MdiParent;
						frmRepForm.Show();
					}
				}
				else
				{
					MessageBox.Show("Error: El número de factura no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				MessageBox.Show("Error: Debe ingresar un número de factura.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
	}
}
