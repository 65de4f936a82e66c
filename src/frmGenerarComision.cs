/*
 * Generates a mechanic commission for an invoice, changes the amount and mechanic code of an
 * existing commission, and prints the commission voucher. Two radio buttons switch between modes.
 * Generar enables the first group of boxes, and the button calls a database function. Modificar
 * enables the second group: Enter in its invoice box loads the stored commission row, and the
 * button updates that row unless it is marked paid. Printing first reads the invoice type, and for
 * credit invoices it also requires the balance on the invoice's credit account to net to zero.
 * Every query shares one PostgreSQL connection, taken either from a pool or from the caller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core;
using Galnelin.Reportes;
using Galnelin.Bodega.V2.Busqueda;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Galnelin.Bodega
{
    /// <summary>
	/// Form to generate or modify the mechanic commission of an invoice.
	/// </summary>
	public class frmGenerarComision : System.Windows.Forms.Form
	{
    private System.Windows.Forms.GroupBox groupBox1;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    /// <summary>
    /// Invoice number for Generar mode; it is enabled only while rbxGenerar is checked, and F2
    /// fills it from the document search dialog.
    /// </summary>
    private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroFactura;
    private Infragistics.Win.Misc.UltraLabel ultraLabel2;
    /// <summary>
    /// Mechanic code for Generar mode; F2 fills it from the code search, and Enter is the only step
    /// that enables cmdGenerar in this mode.
    /// </summary>
    private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCodigoMecanico;
    // Pooled connection.
    private ConnectionPool cpPool;
    // PostgreSQL connection.
    private PgSqlConnection pscConnection;
    // Numero de sucursal.
    private Sucursal sSucursal;
    // Nick del usuario.
    private string sUser;
    private System.Windows.Forms.RadioButton rbxGenerar;
    private System.Windows.Forms.RadioButton rbxModificar;
    private UltraButton cmdCerrar;
    private UltraButton cmdGenerar;
    private UltraButton cmdVistaPreliminar;
    // Indicates whether the invoice entered for modification has a commission.
    private bool bpermiso = true;
    private System.Windows.Forms.GroupBox groupBox2;
    private UltraLabel ultraLabel6;
    private UltraLabel ultraLabel5;
    private UltraLabel ultraLabel4;
    /// <summary>
    /// Invoice number for Modificar mode; Enter loads the stored commission for this invoice into
    /// txtCodMecanico and txtComision.
    /// </summary>
    private UltraMaskedEdit txtNumeroFactura2;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.TextBox txtCodMecanico;
    private System.Windows.Forms.TextBox txtComision;
    /// <summary>
    /// Set by RecuperarTipoFactura; the value 2 marks a credit invoice for printing, and the field
    /// keeps its previous value when no invoice row matches.
    /// </summary>
    private int iTipoFactura;
    /// <summary>
    /// Set by RecuperarCuentaCredito from the first matching customer movement; it keeps its
    /// previous value when no movement matches.
    /// </summary>
    private string CuentaCredito;

    // Indicates if the library is using a pool for the connections.
    private bool usingPool;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

    /// <summary>
    /// Constructor for the class
    /// </summary>
    /// <param name="psConnectionString">A string with a valid PostgreSQL Connection</param>
    /// <param name="psSucursal">Number of Root Sucursal.</param>
    public frmGenerarComision(string psConnectionString, string psSucursal)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // Create Pooled Connection.
      cpPool = ConnectionPool.InstanceOf(psConnectionString);
      // Retrieve Pooled Connection.
      pscConnection = cpPool.Open();
      // Tells Dispose to hand this connection back to the pool.
      usingPool = true;
      // Assign Sucursal.
      sSucursal = new Sucursal(pscConnection);
      // Loads the branch record; its NumSucursal is the branch parameter in the queries, searches
      // and report below.
      sSucursal.RecuperarRegistro(psSucursal);
    }

    /// <summary>
    /// Uses a connection owned by the caller; this form never closes or returns it.
    /// </summary>
    public frmGenerarComision(PgSqlConnection pConnection,string psSucursal)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // Assign Connection.
      pscConnection = pConnection;
      // Set to false so Dispose leaves the caller's connection alone.
      usingPool = false;
      // Assign Sucursal.
      sSucursal = new Sucursal(pscConnection);
      sSucursal.RecuperarRegistro(psSucursal);


    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The pooled connection goes back to the pool whether or not disposing is true; the
			// connection reference is then cleared.
			if(usingPool)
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
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmGenerarComision));
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.txtCodigoMecanico = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
      this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      this.txtNumeroFactura = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      this.rbxModificar = new System.Windows.Forms.RadioButton();
      this.rbxGenerar = new System.Windows.Forms.RadioButton();
      this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
      this.cmdGenerar = new Infragistics.Win.Misc.UltraButton();
      this.cmdVistaPreliminar = new Infragistics.Win.Misc.UltraButton();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.txtComision = new System.Windows.Forms.TextBox();
      this.txtCodMecanico = new System.Windows.Forms.TextBox();
      this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
      this.txtNumeroFactura2 = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.txtCodigoMecanico);
      this.groupBox1.Controls.Add(this.ultraLabel2);
      this.groupBox1.Controls.Add(this.txtNumeroFactura);
      this.groupBox1.Controls.Add(this.ultraLabel1);
      this.groupBox1.Location = new System.Drawing.Point(80, 16);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(268, 92);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Generar";
      this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
      // 
      // txtCodigoMecanico
      // 
      this.txtCodigoMecanico.Enabled = false;
      this.txtCodigoMecanico.Location = new System.Drawing.Point(156, 56);
      this.txtCodigoMecanico.Name = "txtCodigoMecanico";
      this.txtCodigoMecanico.Size = new System.Drawing.Size(104, 20);
      this.txtCodigoMecanico.TabIndex = 3;
      this.txtCodigoMecanico.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodigoMecanico_KeyDown);
      // 
      // ultraLabel2
      // 
      this.ultraLabel2.Location = new System.Drawing.Point(8, 52);
      this.ultraLabel2.Name = "ultraLabel2";
      this.ultraLabel2.Size = new System.Drawing.Size(144, 32);
      this.ultraLabel2.TabIndex = 2;
      this.ultraLabel2.Text = "Codigo De Mecánico (F2-Buscar):";
      // 
      // txtNumeroFactura
      // 
      this.txtNumeroFactura.Enabled = false;
      this.txtNumeroFactura.Location = new System.Drawing.Point(156, 28);
      this.txtNumeroFactura.Name = "txtNumeroFactura";
      this.txtNumeroFactura.Size = new System.Drawing.Size(104, 20);
      this.txtNumeroFactura.TabIndex = 1;
      this.txtNumeroFactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroFactura_KeyDown);
      // 
      // ultraLabel1
      // 
      this.ultraLabel1.Location = new System.Drawing.Point(8, 24);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(144, 23);
      this.ultraLabel1.TabIndex = 0;
      this.ultraLabel1.Text = "No. Factura (F2 - Buscar):";
      // 
      // rbxModificar
      // 
      this.rbxModificar.Cursor = System.Windows.Forms.Cursors.Hand;
      this.rbxModificar.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.rbxModificar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.rbxModificar.Location = new System.Drawing.Point(8, 164);
      this.rbxModificar.Name = "rbxModificar";
      this.rbxModificar.Size = new System.Drawing.Size(68, 24);
      this.rbxModificar.TabIndex = 5;
      this.rbxModificar.Text = "Modificar";
      this.rbxModificar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rbxModificar_MouseMove);
      this.rbxModificar.MouseLeave += new System.EventHandler(this.rbxModificar_MouseLeave);
      this.rbxModificar.CheckedChanged += new System.EventHandler(this.rbxModificar_CheckedChanged);
      // 
      // rbxGenerar
      // 
      this.rbxGenerar.Cursor = System.Windows.Forms.Cursors.Hand;
      this.rbxGenerar.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.rbxGenerar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.rbxGenerar.Location = new System.Drawing.Point(12, 56);
      this.rbxGenerar.Name = "rbxGenerar";
      this.rbxGenerar.Size = new System.Drawing.Size(64, 24);
      this.rbxGenerar.TabIndex = 4;
      this.rbxGenerar.Text = "Generar";
      this.rbxGenerar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rbxGenerar_MouseMove);
      this.rbxGenerar.MouseLeave += new System.EventHandler(this.rbxGenerar_MouseLeave);
      this.rbxGenerar.CheckedChanged += new System.EventHandler(this.rbxGenerar_CheckedChanged);
      // 
      // cmdCerrar
      // 
      appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
      appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
      appearance1.ImageVAlign = Infragistics.Win.VAlign.Top;
      appearance1.TextHAlign = Infragistics.Win.HAlign.Center;
      this.cmdCerrar.Appearance = appearance1;
      this.cmdCerrar.Cursor = System.Windows.Forms.Cursors.Hand;
      this.cmdCerrar.Location = new System.Drawing.Point(244, 240);
      this.cmdCerrar.Name = "cmdCerrar";
      this.cmdCerrar.Size = new System.Drawing.Size(104, 40);
      this.cmdCerrar.TabIndex = 5;
      this.cmdCerrar.Text = "Cerrar";
      this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
      // 
      // cmdGenerar
      // 
      appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
      appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
      appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
      this.cmdGenerar.Appearance = appearance2;
      this.cmdGenerar.Cursor = System.Windows.Forms.Cursors.Hand;
      this.cmdGenerar.Enabled = false;
      this.cmdGenerar.Location = new System.Drawing.Point(16, 240);
      this.cmdGenerar.Name = "cmdGenerar";
      this.cmdGenerar.Size = new System.Drawing.Size(108, 40);
      this.cmdGenerar.TabIndex = 6;
      this.cmdGenerar.Text = "Generar/Modificar";
      this.cmdGenerar.Click += new System.EventHandler(this.cmdGenerar_Click);
      // 
      // cmdVistaPreliminar
      // 
      appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
      appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
      appearance3.ImageVAlign = Infragistics.Win.VAlign.Top;
      this.cmdVistaPreliminar.Appearance = appearance3;
      this.cmdVistaPreliminar.Cursor = System.Windows.Forms.Cursors.Hand;
      this.cmdVistaPreliminar.Location = new System.Drawing.Point(132, 240);
      this.cmdVistaPreliminar.Name = "cmdVistaPreliminar";
      this.cmdVistaPreliminar.Size = new System.Drawing.Size(104, 40);
      this.cmdVistaPreliminar.TabIndex = 4;
      this.cmdVistaPreliminar.Text = "Imprimir";
      this.cmdVistaPreliminar.Click += new System.EventHandler(this.cmdVistaPreliminar_Click);
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.txtComision);
      this.groupBox2.Controls.Add(this.txtCodMecanico);
      this.groupBox2.Controls.Add(this.ultraLabel6);
      this.groupBox2.Controls.Add(this.ultraLabel5);
      this.groupBox2.Controls.Add(this.ultraLabel4);
      this.groupBox2.Controls.Add(this.txtNumeroFactura2);
      this.groupBox2.Location = new System.Drawing.Point(80, 112);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(268, 108);
      this.groupBox2.TabIndex = 7;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Modificar";
      this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
      // 
      // txtComision
      // 
      this.txtComision.Enabled = false;
      this.txtComision.Location = new System.Drawing.Point(156, 80);
      this.txtComision.Name = "txtComision";
      this.txtComision.TabIndex = 23;
      this.txtComision.Text = "";
      this.txtComision.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtComision_KeyDown);
      // 
      // txtCodMecanico
      // 
      this.txtCodMecanico.Enabled = false;
      this.txtCodMecanico.Location = new System.Drawing.Point(156, 52);
      this.txtCodMecanico.Name = "txtCodMecanico";
      this.txtCodMecanico.TabIndex = 22;
      this.txtCodMecanico.Text = "";
      this.txtCodMecanico.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodMecanico_KeyDown_1);
      // 
      // ultraLabel6
      // 
      this.ultraLabel6.Location = new System.Drawing.Point(12, 84);
      this.ultraLabel6.Name = "ultraLabel6";
      this.ultraLabel6.Size = new System.Drawing.Size(124, 20);
      this.ultraLabel6.TabIndex = 21;
      this.ultraLabel6.Text = "Comisión:";
      // 
      // ultraLabel5
      // 
      this.ultraLabel5.Location = new System.Drawing.Point(12, 52);
      this.ultraLabel5.Name = "ultraLabel5";
      this.ultraLabel5.Size = new System.Drawing.Size(124, 20);
      this.ultraLabel5.TabIndex = 20;
      this.ultraLabel5.Text = "Código de Mécanico:";
      // 
      // ultraLabel4
      // 
      this.ultraLabel4.Location = new System.Drawing.Point(12, 20);
      this.ultraLabel4.Name = "ultraLabel4";
      this.ultraLabel4.Size = new System.Drawing.Size(136, 20);
      this.ultraLabel4.TabIndex = 19;
      this.ultraLabel4.Text = "No. Factura (F2 - Buscar):";
      // 
      // txtNumeroFactura2
      // 
      this.txtNumeroFactura2.Enabled = false;
      this.txtNumeroFactura2.Location = new System.Drawing.Point(156, 20);
      this.txtNumeroFactura2.Name = "txtNumeroFactura2";
      this.txtNumeroFactura2.TabIndex = 15;
      this.txtNumeroFactura2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroFactura2_KeyDown);
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.rbxModificar);
      this.groupBox3.Controls.Add(this.rbxGenerar);
      this.groupBox3.Controls.Add(this.groupBox2);
      this.groupBox3.Controls.Add(this.groupBox1);
      this.groupBox3.Location = new System.Drawing.Point(4, 4);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(352, 228);
      this.groupBox3.TabIndex = 8;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Generar/Modificar Comision";
      this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
      // 
      // frmGenerarComision
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(360, 282);
      this.Controls.Add(this.cmdCerrar);
      this.Controls.Add(this.cmdGenerar);
      this.Controls.Add(this.cmdVistaPreliminar);
      this.Controls.Add(this.groupBox3);
      this.Name = "frmGenerarComision";
      this.Text = "Generar/Modificar Comision";
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmGenerarComision_KeyDown);
      this.Load += new System.EventHandler(this.frmGenerarComision_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox3.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion

    private void frmGenerarComision_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
    }

    /// <summary>
    /// Prints the voucher for the invoice in whichever box holds text. It first reads the invoice
    /// type from the database; for credit invoices it also reads the credit account and checks the
    /// balance before opening the report window.
    /// </summary>
    private void cmdVistaPreliminar_Click(object sender, System.EventArgs e)
    {

      this.RecuperarTipoFactura();
      // Type 2 is treated as a credit invoice, so the balance must be settled before printing.
      if (iTipoFactura==2)//FACTURA CREDITO
      {
        this.RecuperarCuentaCredito();
        PgSqlCommand psmCommand = new PgSqlCommand("select sum(cargo - credito) from movimientosclientes where sucursal = :sucursal and numerodocumentoref = :numerodocumentoref and cuentacredito = :cuentacredito;", pscConnection);

        psmCommand.Parameters.Add("sucursal", PgSqlType.Char).Value = sSucursal.NumSucursal;
        
        // The mode decides which box supplies the invoice number for the balance query.
        if (rbxGenerar.Checked)
        {
          psmCommand.Parameters.Add("numerodocumentoref", PgSqlType.Char).Value = this.txtNumeroFactura.Text;
        }
        else
        {
          psmCommand.Parameters.Add("numerodocumentoref", PgSqlType.Char).Value = this.txtNumeroFactura2.Text;
        }

        psmCommand.Parameters.Add("cuentacredito", PgSqlType.Char).Value = this.CuentaCredito;

        // The voucher prints only when the invoice's balance on the credit account nets to zero
        // (sum of cargo minus credito). Example: cargo 500 and credito 500 give 0 and printing
        // proceeds; cargo 500 and credito 300 give 200 and the "not paid" alert is shown. A NULL
        // sum from no matching movements counts as paid; the sum is compared exactly.
        object saldo = psmCommand.ExecuteScalar();
        if (saldo == null || saldo == DBNull.Value || Convert.ToDecimal(saldo) == 0)
        {
          // Either box may hold the number, because switching modes empties the box that belongs
          // to the other mode.
          if (this.txtNumeroFactura.Text.Trim() != "" || this.txtNumeroFactura2.Text.Trim() != "")
          {
            Factura _factura = new Factura(ref this.pscConnection);
            // The Generar box is tried first; thanks to the short-circuit, the Modificar box is
            // looked up only if that first lookup finds nothing.
            if (_factura.RecuperarRegistro(this.txtNumeroFactura.Text.Trim(),sSucursal.NumSucursal)||_factura.RecuperarRegistro(this.txtNumeroFactura2.Text.Trim(),sSucursal.NumSucursal))
            {
              // Create a new printing form.
              frmReporteador Form = new frmReporteador(new rptComisionMecanico(this.pscConnection,_factura.NumeroFactura,_factura.Sucursal));
              // Assign Parent.
              Form.MdiParent = this.MdiParent;
              // Show.
              Form.Show();
            }
            else
            {
              System.Windows.Forms.MessageBox.Show("Error: El número de factura no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
          }
          else
          {
            System.Windows.Forms.MessageBox.Show("Error: Debe ingresar un número de factura.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
          }
        }
        else
        {
          // Reached when the net balance is non-zero, for example 200 left after a 500 charge and
          // a 300 credit.
          Galnelin.Core.AlertasSistema.Error("La Factura Ingresada es al crédito y no ha sido cancelada");
        }
      }
      else
      {
        // Any other type prints without a balance check, including when no invoice row was found
        // and iTipoFactura kept its earlier value.
        if (this.txtNumeroFactura.Text.Trim() != "" || this.txtNumeroFactura2.Text.Trim() != "")
        {
          Factura _factura = new Factura(ref this.pscConnection);
          if (_factura.RecuperarRegistro(this.txtNumeroFactura.Text.Trim(),sSucursal.NumSucursal)||_factura.RecuperarRegistro(this.txtNumeroFactura2.Text.Trim(),sSucursal.NumSucursal))
          {
            // Create a new printing form.
            frmReporteador Form = new frmReporteador(new rptComisionMecanico(this.pscConnection,_factura.NumeroFactura,_factura.Sucursal));
            // Assign Parent.
            Form.MdiParent = this.MdiParent;
            // Show.
            Form.Show();
          }
          else
          {
            System.Windows.Forms.MessageBox.Show("Error: El número de factura no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
          }
        }
        else
        {
          System.Windows.Forms.MessageBox.Show("Error: Debe ingresar un número de factura.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
      }
    }

    private void cmdCerrar_Click(object sender, System.EventArgs e)
    {
      // Close.
      this.Close();
    }

    /// <summary>
    /// Runs the action for the checked mode, then empties every input box unless an early return or
    /// an exception leaves the handler.
    /// </summary>
    private void cmdGenerar_Click(object sender, System.EventArgs e)
    {
      if(rbxGenerar.Checked)//SELECCIONO GENERAR
      {
        // Create Query.
        PgSqlCommand pcmQuery= new PgSqlCommand("SELECT * FROM funciones.generar_comision_mecanico(:cnumerodocumento, :csucursal, :vmecanico);", pscConnection);

        // Both boxes are required; they are compared untrimmed, so a box holding only spaces
        // passes this check.
        if (this.txtCodigoMecanico.Text!="" && this.txtNumeroFactura.Text!="")
        {
          // Add Parameter
          pcmQuery.Parameters.Add("cnumerodocumento", PgSqlType.VarChar).Value = this.txtNumeroFactura.Text;
          // Add Parameter
          pcmQuery.Parameters.Add("csucursal", PgSqlType.Char).Value = sSucursal.NumSucursal;
          // Add Parameter
          pcmQuery.Parameters.Add("vmecanico", PgSqlType.VarChar).Value = this.txtCodigoMecanico.Text;
          // A ConstraintException is ignored and flow continues to the print prompt; any other
          // exception leaves the handler before Clear runs.
          try
          {
            // Execute.
            pcmQuery.ExecuteScalar();
          }
          catch (System.Data.ConstraintException)
          {
          }//end catch

          // On Yes, the voucher is built from the invoice in the Generar box; if that invoice is
          // not found, nothing is shown.
          if (AlertasSistema.Question("Desea Imprimir el Comprobante Ahora?")==DialogResult.Yes)
          {
            Factura _factura = new Factura(ref this.pscConnection);
            if (_factura.RecuperarRegistro(this.txtNumeroFactura.Text.Trim(),sSucursal.NumSucursal))
            {
              // Create a new printing form.
              frmReporteador Form = new frmReporteador(new rptComisionMecanico(this.pscConnection,_factura.NumeroFactura,_factura.Sucursal));
              // Assign Parent.
              Form.MdiParent = this.MdiParent;
              // Show.
              Form.Show();
            }
          }
        }
        else
        {
          System.Windows.Forms.MessageBox.Show("No ha Ingresado Datos");
        }
      }
      else
      { //SELECCIONO MODIFICAR

        // The paid check runs on the invoice number only, so a mechanic code changed in the box
        // cannot hide a paid commission.
        if (!this.ComisionPagada(this.txtNumeroFactura2.Value.ToString().Trim(), this.txtCodMecanico.Text.Trim()))
        {
          // Parsed with the current culture; for example "12.5" parses, while "" or "abc" fail.
          double dComision;
          if (!Double.TryParse(this.txtComision.Text, out dComision))
          {
            // A failed parse returns before Clear, so the entered values stay on screen for
            // correction.
            System.Windows.Forms.MessageBox.Show("No ha Ingresado Datos");
            return;
          }
          // The update matches on the invoice number only, so every commission row for that
          // invoice takes the new amount and mechanic code.
          PgSqlCommand pcmQuery= new PgSqlCommand("update comisionmecanicos set comision = :dcomis, codigomecanico = :scodigomecanico where numerofactura = :numerofactura", pscConnection);
          pcmQuery.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.txtNumeroFactura2.Text;
          pcmQuery.Parameters.Add("dcomis", PgSqlType.Numeric).Value = dComision;
          pcmQuery.Parameters.Add("scodigomecanico", PgSqlType.Char).Value=this.txtCodMecanico.Text;

          try
          {
            // Reopens the shared connection if it is not open, before executing.
            if (pscConnection.State != System.Data.ConnectionState.Open)
              pscConnection.Open();
            pcmQuery.ExecuteNonQuery();
            System.Windows.Forms.MessageBox.Show("Se ha Realizado la Modificación con Exito!");

          }
          catch(PgSqlException psce)
          {
            // A database error is only written to the console; no success message appears and the
            // form is still cleared.
            Console.WriteLine(psce.Message);
          }
        }
        else
        {
          System.Windows.Forms.MessageBox.Show("¡Esta comision ya fue pagada y no puede modificarse! \nPara mayor informacion consulte con Depto. de Contabilidad.");
        }
      } //End Of If
      // Clear Form.
      this.Clear();
    }

    /// <summary>
    /// Returns the pagado flag of the first commission row for the invoice. The mechanic code
    /// argument is not used in the query. When no row exists, ExecuteScalar returns null, which
    /// Convert.ToBoolean turns into false, so the commission counts as unpaid.
    /// </summary>
    private bool ComisionPagada(string NumeroFactura, string CodigoMecanico)
    {
      // Create Query.
      PgSqlCommand psmCommand = new PgSqlCommand("select pagado from public.comisionmecanicos where numerofactura = :numerofactura", this.pscConnection);
      // Add Parameter.
      psmCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = NumeroFactura;
      return Convert.ToBoolean(psmCommand.ExecuteScalar());
    }

    /// <summary>
    /// Enter moves focus to the mechanic code; F2 opens the document search and copies its selected
    /// number into this box.
    /// </summary>
    private void txtNumeroFactura_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if(e.KeyCode==Keys.Return)
      {
        txtCodigoMecanico.Focus();
      } //end if

      //<F2>
      if(e.KeyCode==Keys.F2)
      {
        frmBuscarDocumento Form = new frmBuscarDocumento(this.pscConnection,this.sSucursal.NumSucursal,true);
        Form.ShowDialog();
        this.txtNumeroFactura.Text = Form.NumeroSeleccionado;
      }
    }

    private void txtCodigoMecanico_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if(e.KeyCode==Keys.F2)
      {
        // The search dialog receives the connection, the branch, the literal 2 and the user nick;
        // only an OK result copies the chosen code.
        Galnelin.Bodega.V2.Busqueda.frmBusquedaCodigo frmBusquedaCodigo = new Galnelin.Bodega.V2.Busqueda.frmBusquedaCodigo(pscConnection,sSucursal,2,sUser);
        if(frmBusquedaCodigo.ShowDialog(this)==DialogResult.OK)
        {
          this.txtCodigoMecanico.Text = frmBusquedaCodigo.Codigo;
        }
      } //end if

      if(e.KeyCode==Keys.Return)
      {
        // Enabling the button here means the user must finish the mechanic field before
        // generating.
        cmdGenerar.Enabled = true;
        cmdGenerar.Focus();
      }
    }

    /// <summary>
    /// Enter loads the existing commission for the typed invoice; F2 opens the same document search
    /// used by the Generar box.
    /// </summary>
    private void txtNumeroFactura2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if(e.KeyCode==Keys.Return)
      {
        // Reset on each attempt so an earlier failure does not block the focus move.
        this.bpermiso = true;
        // Create Query.
        PgSqlCommand psmCommand = new PgSqlCommand("select * from comisionmecanicos where numerofactura = :numerofactura",this.pscConnection);
        // Add Parameter.
        psmCommand.Parameters.Add("numerofactura",PgSqlType.VarChar).Value = this.txtNumeroFactura2.Text;
        try
        {
          if(pscConnection.State!=System.Data.ConnectionState.Open)
            pscConnection.Open();
          // Execute.
          PgSqlDataReader psdrReader = psmCommand.ExecuteReader();
          if(psdrReader.Read())
          {
            // Columns are read by position from select *, so this depends on comisionmecanicos
            // keeping its column order.
            this.txtCodMecanico.Text = psdrReader.GetString(2);
            this.txtComision.Text = psdrReader.GetString(4);
            psdrReader.Close();
          }
          else
          {
            System.Windows.Forms.MessageBox.Show("Esta Factura No tiene Comisión");
            this.bpermiso = false;
            this.txtNumeroFactura2.Focus();
            psdrReader.Close();
          }
        }
        catch
        {
          // Any failure, whether opening, reading or converting a column, is reported as a missing
          // invoice.
          System.Windows.Forms.MessageBox.Show("Numero de Factura NO Existe!");
          this.bpermiso = false;
          this.txtNumeroFactura2.Focus();
        } //end catch
        // Focus advances only when a commission row was loaded.
        if(this.bpermiso == true)
        {
          this.txtCodMecanico.Focus();
        }
      } //end if
      if(e.KeyCode==Keys.F2)
      {
        frmBuscarDocumento Form = new frmBuscarDocumento(this.pscConnection,this.sSucursal.NumSucursal,true);
        Form.ShowDialog();
        this.txtNumeroFactura2.Text = Form.NumeroSeleccionado;
      }
    }

    /// <summary>
    /// Both radio buttons sit in groupBox3, so checking one unchecks the other and both handlers
    /// run. This one empties and disables the Modificar boxes and disables the button, so Enter
    /// must be pressed again before submitting.
    /// </summary>
    private void rbxGenerar_CheckedChanged(object sender, System.EventArgs e)
    {
      if(rbxGenerar.Checked==true && rbxModificar.Checked==false)
      {
        this.txtNumeroFactura.Enabled = true;
        this.txtCodigoMecanico.Enabled = true;
        this.txtNumeroFactura2.Text="";
        this.txtCodMecanico.Text="";
        this.txtComision.Text="";
        this.txtNumeroFactura2.Enabled = false;
        this.txtCodMecanico.Enabled = false;
        this.txtComision.Enabled = false;
        cmdGenerar.Enabled = false;
      }
      else
      {
        this.txtNumeroFactura.Enabled = false;
        this.txtCodigoMecanico.Enabled = false;
      }
    }

    /// <summary>
    /// Mirror of rbxGenerar_CheckedChanged: empties and disables the Generar boxes, enables the
    /// Modificar boxes, and disables the button.
    /// </summary>
    private void rbxModificar_CheckedChanged(object sender, System.EventArgs e)
    {

      if(rbxModificar.Checked==true && rbxGenerar.Checked==false)
      {
        this.txtCodigoMecanico.Text="";
        this.txtNumeroFactura.Text="";
        this.txtNumeroFactura.Enabled = false;
        this.txtNumeroFactura2.Enabled = true;
        this.txtCodMecanico.Enabled = true;
        this.txtComision.Enabled = true;
        this.txtCodigoMecanico.Enabled = false;
        cmdGenerar.Enabled = false;
      }
      else
      {
        // Runs when Modificar becomes unchecked; rbxGenerar_CheckedChanged then sets the final
        // enabled state.
        this.txtNumeroFactura.Enabled = true;
        this.txtCodigoMecanico.Enabled = true;
      }
    }

    private void groupBox2_Enter(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Empties all five input boxes; the mode and the enabled state of the button stay as they are.
    /// </summary>
    private void Clear()
    {
      this.txtCodigoMecanico.Text="";
      this.txtCodMecanico.Text="";
      this.txtComision.Text="";
      this.txtNumeroFactura.Text="";
      this.txtNumeroFactura2.Text="";

    }

    private void txtCodMecanico_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {

    }

    private void rbxModificar_MouseLeave(object sender, System.EventArgs e)
    {
      rbxModificar.ForeColor=Color.Black;

    }

    /// <summary>
    /// The underlined radio buttons turn blue while the pointer is over them and go back to black
    /// on MouseLeave.
    /// </summary>
    private void rbxModificar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      rbxModificar.ForeColor=Color.Blue;
    }

    private void rbxGenerar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      rbxGenerar.ForeColor=Color.Blue;
    }

    private void rbxGenerar_MouseLeave(object sender, System.EventArgs e)
    {
      rbxGenerar.ForeColor=Color.Black;
    }

    private void groupBox3_Enter(object sender, System.EventArgs e)
    {

    }

    /// <summary>
    /// Checking Generar here fires rbxGenerar_CheckedChanged, which enables the first group when
    /// the form opens.
    /// </summary>
    private void frmGenerarComision_Load(object sender, System.EventArgs e)
    {
      this.rbxGenerar.Checked = true;
    }

    private void txtComision_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if(e.KeyCode==Keys.Return)
      {
        // In Modificar mode, this is the step that enables the submit button.
        cmdGenerar.Enabled = true;
        cmdGenerar.Focus();
      }
    }
    /// <summary>
    /// Reads the type of the invoice in the current mode's box for this branch; if no row is found
    /// or a PgSqlException occurs, the message goes to the console and iTipoFactura keeps its
    /// previous value.
    /// </summary>
    private void RecuperarTipoFactura()
    {
      // Create Query.
      PgSqlCommand psmCommand = new PgSqlCommand("SELECT  tipofactura FROM facturas WHERE numerofactura = :numerofactura AND sucursal = :sucursal;", pscConnection);

      if (this.rbxGenerar.Checked)
      {
        psmCommand.Parameters.Add("numerofactura", PgSqlType.VarChar).Value = this.txtNumeroFactura.Text;
      }
      else
      {
        psmCommand.Parameters.Add("numerofactura", PgSqlType.Char).Value = this.txtNumeroFactura2.Text;
      }
        psmCommand.Parameters.Add("sucursal", PgSqlType.Char).Value = sSucursal.NumSucursal;

      try
      {
        if (pscConnection.State != System.Data.ConnectionState.Open)
        {
          pscConnection.Open();
        }
        // Execute.
        PgSqlDataReader psdrReader = psmCommand.ExecuteReader();
        if (psdrReader.Read())
        {
          iTipoFactura = psdrReader.GetInt32(0);
          psdrReader.Close();
        }
        else
        {
          psdrReader.Close();
        }
      }
      catch (PgSqlException psce)
      {
        Console.WriteLine(psce.Message);
      }//end try
    } //end RecuperarTipoFactura
    /// <summary>
    /// Reads the credit account from the first customer movement that references the invoice in
    /// this branch; any error is rethrown as GalnelinException and leaves cmdVistaPreliminar_Click.
    /// </summary>
    private void RecuperarCuentaCredito()
    {
      // Create Query.
      PgSqlCommand psmCommand = new PgSqlCommand("select cuentacredito from movimientosclientes where sucursal = :sucursal and numerodocumentoref = :numerodocumentoref;",this.pscConnection);

      // Add Parameter.
      psmCommand.Parameters.Add("sucursal",PgSqlType.Char).Value = this.sSucursal.NumSucursal;

      //Add Parameter
      if(this.rbxGenerar.Checked)
      {
        psmCommand.Parameters.Add("numerodocumentoref",PgSqlType.Char).Value = this.txtNumeroFactura.Text;
      }
      else
      {
        psmCommand.Parameters.Add("numerodocumentoref",PgSqlType.Char).Value = this.txtNumeroFactura2.Text;
      }
      try
      {
        if(pscConnection.State!=System.Data.ConnectionState.Open)
        {
          pscConnection.Open();
        }
        // Execute.
        PgSqlDataReader psdrReader = psmCommand.ExecuteReader();
        if(psdrReader.Read())
        {
          this.CuentaCredito = psdrReader.GetString(0);
          psdrReader.Close();
        }
        else
        {
          psdrReader.Close();
        }
      }
      catch(Exception e)
      {
        throw new Galnelin.Core.GalnelinException(e.Message);
      }
    }

    private void txtCodMecanico_KeyDown_1(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if(e.KeyCode==Keys.Return)
      {
        // Enter moves focus to the commission box, which then enables the button on its own Enter.
        this.txtComision.Focus();
      } //end if
    }

    private void groupBox1_Enter(object sender, System.EventArgs e)
    {

    }
  } //end class
} //end namespace
