/*
 * Reruns commission generation for one invoice of a branch by calling the database function
 * funciones.generar_comisiones with the typed number. The connection is either handed in by the
 * caller or opened from a pool; in the pool case Dispose returns it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galnelin.Core;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega
{
	/// <summary>
	/// Descripción breve de frmregenerarcomision.
	/// </summary>
	public class frmregenerarcomision : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
		private Infragistics.Win.Misc.UltraButton cmdCerrar;
		private Infragistics.Win.Misc.UltraButton cmdNuevo;
		private String sSucursal;
		private PgSqlConnection pscConnection;

		private Galnelin.Core.ConnectionPool cpPool;

		private System.ComponentModel.Container components;

		/// <summary>
		/// Set only by the connection-string constructor; tells Dispose to give pscConnection back
		/// to cpPool.
		/// </summary>
		private bool usaPool;

		public frmregenerarcomision( String pConnectionString, String Sucursal)
		{
			InitializeComponent();
			cpPool = Galnelin.Core.ConnectionPool.InstanceOf(pConnectionString);
			pscConnection = cpPool.Open();
			sSucursal = Sucursal;

			usaPool=true;
		}

		/// <summary>
		/// Uses the caller's connection, which Dispose leaves open.
		/// </summary>
		public frmregenerarcomision( PgSqlConnection pConnection, String Sucursal)
		{
			InitializeComponent();
			pscConnection = pConnection;
			sSucursal = Sucursal;

			usaPool=false;
		}
		protected override void Dispose( bool disposing )
		{
			if(usaPool)
			{
				cpPool.Close(pscConnection);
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
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmregenerarcomision));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
			this.cmdNuevo = new Infragistics.Win.Misc.UltraButton();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(256, 56);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Datos";
			// 
			// ultraLabel1
			// 
            this.ultraLabel1.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ultraLabel1.Location = new System.Drawing.Point(16, 24);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(120, 24);
			this.ultraLabel1.TabIndex = 1;
			this.ultraLabel1.Text = "Numero de Factura :";
			// 
			// ultraTextEditor1
			// 
			this.ultraTextEditor1.Location = new System.Drawing.Point(144, 24);
			this.ultraTextEditor1.Name = "ultraTextEditor1";
			this.ultraTextEditor1.Size = new System.Drawing.Size(100, 22);
			this.ultraTextEditor1.TabIndex = 1;
			this.ultraTextEditor1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraTextEditor1_KeyDown);
			// 
			// cmdCerrar
			// 
			appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance1.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdCerrar.Appearance = appearance1;
            this.cmdCerrar.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdCerrar.Location = new System.Drawing.Point(128, 56);
			this.cmdCerrar.Name = "cmdCerrar";
			this.cmdCerrar.Size = new System.Drawing.Size(88, 52);
			this.cmdCerrar.TabIndex = 54;
			this.cmdCerrar.Text = "Cerrar";
			this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
			// 
			// cmdNuevo
			// 
			appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
			appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdNuevo.Appearance = appearance2;
            this.cmdNuevo.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdNuevo.Location = new System.Drawing.Point(40, 56);
			this.cmdNuevo.Name = "cmdNuevo";
			this.cmdNuevo.Size = new System.Drawing.Size(88, 52);
			this.cmdNuevo.TabIndex = 53;
			this.cmdNuevo.Text = "Aceptar";
			this.cmdNuevo.Click += new System.EventHandler(this.cmdNuevo_Click);
			// 
			// frmregenerarcomision
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(256, 112);
			this.Controls.Add(this.cmdCerrar);
			this.Controls.Add(this.cmdNuevo);
			this.Controls.Add(this.ultraTextEditor1);
			this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "frmregenerarcomision";
			this.Text = "Regenerar Comision";
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void cmdNuevo_Click(object sender, System.EventArgs e)
		{
			// Passes the typed invoice number as both the first and second argument, along with
			// the branch. Only PgSqlException is caught and reported; other exceptions propagate.
			// On both success and a reported failure, the box is cleared and refocused for the
			// next number.
			PgSqlCommand myCommand = new PgSqlCommand("select * from funciones.generar_comisiones(:numerofactura1, :numerofactura2, :sucursal)",pscConnection);
			myCommand.Parameters.Add("numerofactura1",PgSqlType.VarChar).Value = ultraTextEditor1.Text;
			myCommand.Parameters.Add("numerofactura2",PgSqlType.VarChar).Value = ultraTextEditor1.Text;
			myCommand.Parameters.Add("sucursal",PgSqlType.Char).Value = sSucursal;
			try
			{
                                myCommand.ExecuteNonQuery();
				AlertasSistema.Saved();
				ultraTextEditor1.Text = "";
				ultraTextEditor1.Focus();
			}
			catch(PgSqlException)
			{
				AlertasSistema.Error("No se Pudo Regenerar la Comision");
				ultraTextEditor1.Text = "";
				ultraTextEditor1.Focus();
			}

		}

		private void cmdCerrar_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void ultraTextEditor1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter only moves the focus to the Aceptar button; it does not run the regeneration
			// itself.
			if(e.KeyCode == Keys.Return)
				cmdNuevo.Focus();
		}
	}
}
