/*
 * A Windows Forms screen that lists a branch's active sellers in a combo, shows the chosen
 * seller's details in read-only editors, and disables that seller through vVendedor. The
 * constructor decides who owns the database connection: one taken from a pool, which the form
 * returns on Dispose, or one supplied by the caller, which it leaves open. Load fills the combo,
 * and the combo handlers look up the typed code and enable the buttons. Inhabilitar saves the
 * change inside a transaction and refreshes the list. F2, F8, F9 and F12 on the form mirror the
 * search and the three buttons.
 */
using System;
using Galnelin.Core;
using Devart.Data.PostgreSql;
using Infragistics.Win;
using System.Data;
using Galnelin.Reportes;

namespace Galnelin.Bodega
{
	/// <summary>
	/// Summary description for frmInhabilitacionVendedores.
	/// </summary>
	public class frmInhabilitacionVendedores : System.Windows.Forms.Form
  {
    /// <summary>
    /// True only when the connection came from cpPool; Dispose reads it to decide whether to return
    /// the connection to the pool.
    /// </summary>
    private bool usandoPool;
    private ConnectionPool cpPool;
    private System.Windows.Forms.GroupBox groupBox1;
    private Infragistics.Win.Misc.UltraLabel ultraLabel4;
    private Infragistics.Win.Misc.UltraLabel ultraLabel3;
    private Infragistics.Win.Misc.UltraLabel ultraLabel2;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private System.Windows.Forms.PictureBox pictureBox1;
    private Galnelin.Core.Vendedor vVendedor;
    private Infragistics.Win.Misc.UltraLabel ultraLabel5;
    private Infragistics.Win.UltraWinGrid.UltraCombo cbxCodigo;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombre;
    private Infragistics.Win.Misc.UltraButton cmdCerrar;
    private Infragistics.Win.Misc.UltraButton cmdCancelar;
    private Infragistics.Win.Misc.UltraButton cmdInhabilitar;
    private PgSqlConnection pscConnection;
    private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtSueldoBase;
    private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtIdentidad;
    private Galnelin.Core.Sucursal sSucursal;
    private System.Windows.Forms.ImageList ilImagenes;
    private Infragistics.Win.Misc.UltraLabel ultraLabel6;
    private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtFechaIngreso;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Pooled constructor: the form owns the connection taken here until Dispose. The branch must
    /// be loaded before Load runs, because LlenarComboBox filters by its NumSucursal. The combo is
    /// bound to an in-memory DataSet whose "Vendedores" table has two string columns;
    /// LlenarComboBox and the F2 search both find that table by name.
    /// </summary>
    public frmInhabilitacionVendedores(string psConnectionString, string psSucursal)
    {
      InitializeComponent();

      cpPool = ConnectionPool.InstanceOf(psConnectionString);
      pscConnection = cpPool.Open();
      usandoPool = true;

      sSucursal = new Sucursal(pscConnection);
      sSucursal.RecuperarRegistro(psSucursal);

      // Holds the one seller last retrieved by the combo handlers; Inhabilitar acts on whatever
      // record it currently holds.
      vVendedor = new Galnelin.Core.Vendedor(ref pscConnection);

      cbxCodigo.DataSource = new DataSet("DatosVendedores");
      DataTable tblVendedores = ((DataSet)cbxCodigo.DataSource).Tables.Add("Vendedores");
      tblVendedores.Columns.Add("Código", typeof(string));
      tblVendedores.Columns.Add("Nombre", typeof(string));
      cbxCodigo.DataMember = "Vendedores";
    }

    /// <summary>
    /// Same setup as the pooled constructor, but the connection belongs to the caller, so
    /// usandoPool is false and Dispose leaves it open.
    /// </summary>
    public frmInhabilitacionVendedores(PgSqlConnection pConnection, string psSucursal)
    {
      InitializeComponent();

      pscConnection = pConnection;
      usandoPool = false;

      sSucursal = new Sucursal(pscConnection);
      sSucursal.RecuperarRegistro(psSucursal);

      vVendedor = new Galnelin.Core.Vendedor(ref pscConnection);

      cbxCodigo.DataSource = new DataSet("DatosVendedores");
      DataTable tblVendedores = ((DataSet)cbxCodigo.DataSource).Tables.Add("Vendedores");
      tblVendedores.Columns.Add("Código", typeof(string));
      tblVendedores.Columns.Add("Nombre", typeof(string));
      cbxCodigo.DataMember = "Vendedores";
    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
      // Runs whatever the value of disposing, so a pooled connection is handed back before the
      // components are released; a caller-supplied connection is not touched.
      if (usandoPool)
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
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmInhabilitacionVendedores));
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.txtFechaIngreso = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
      this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
      this.txtSueldoBase = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
      this.txtIdentidad = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
      this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.cbxCodigo = new Infragistics.Win.UltraWinGrid.UltraCombo();
      this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
      this.ilImagenes = new System.Windows.Forms.ImageList(this.components);
      this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
      this.cmdInhabilitar = new Infragistics.Win.Misc.UltraButton();
      this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
      this.txtNombre = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtFechaIngreso)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtSueldoBase)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxCodigo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtNombre)).BeginInit();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.txtFechaIngreso);
      this.groupBox1.Controls.Add(this.ultraLabel6);
      this.groupBox1.Controls.Add(this.txtSueldoBase);
      this.groupBox1.Controls.Add(this.txtIdentidad);
      this.groupBox1.Controls.Add(this.ultraLabel5);
      this.groupBox1.Controls.Add(this.pictureBox1);
      this.groupBox1.Controls.Add(this.cbxCodigo);
      this.groupBox1.Controls.Add(this.cmdCerrar);
      this.groupBox1.Controls.Add(this.cmdCancelar);
      this.groupBox1.Controls.Add(this.cmdInhabilitar);
      this.groupBox1.Controls.Add(this.ultraLabel4);
      this.groupBox1.Controls.Add(this.ultraLabel3);
      this.groupBox1.Controls.Add(this.txtNombre);
      this.groupBox1.Controls.Add(this.ultraLabel2);
      this.groupBox1.Controls.Add(this.ultraLabel1);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox1.ForeColor = System.Drawing.Color.Black;
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(378, 232);
      this.groupBox1.TabIndex = 2;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Datos del Vendedor";
      // 
      // txtFechaIngreso
      // 
      appearance1.ForeColorDisabled = System.Drawing.Color.Black;
      this.txtFechaIngreso.Appearance = appearance1;
      this.txtFechaIngreso.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
      this.txtFechaIngreso.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
      this.txtFechaIngreso.Enabled = false;
      this.txtFechaIngreso.FormatProvider = new System.Globalization.CultureInfo("es-HN");
      this.txtFechaIngreso.FormatString = "dd/MM/yyyy hh:mm:ss tt";
      this.txtFechaIngreso.Location = new System.Drawing.Point(128, 120);
      this.txtFechaIngreso.MaskInput = "dd/mm/yyyy";
      this.txtFechaIngreso.Name = "txtFechaIngreso";
      this.txtFechaIngreso.Size = new System.Drawing.Size(216, 22);
      this.txtFechaIngreso.TabIndex = 30;
      // 
      // ultraLabel6
      // 
      this.ultraLabel6.AutoSize = true;
      this.ultraLabel6.Location = new System.Drawing.Point(240, 24);
      this.ultraLabel6.Name = "ultraLabel6";
      this.ultraLabel6.Size = new System.Drawing.Size(67, 15);
      this.ultraLabel6.TabIndex = 15;
      this.ultraLabel6.Text = "Buscar (F2)";
      // 
      // txtSueldoBase
      // 
      this.txtSueldoBase.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
      this.txtSueldoBase.Enabled = false;
      this.txtSueldoBase.FormatString = "";
      this.txtSueldoBase.Location = new System.Drawing.Point(128, 152);
      this.txtSueldoBase.Name = "txtSueldoBase";
      this.txtSueldoBase.Size = new System.Drawing.Size(100, 22);
      this.txtSueldoBase.TabIndex = 4;
      // 
      // txtIdentidad
      // 
      this.txtIdentidad.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
      this.txtIdentidad.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Text;
      this.txtIdentidad.Enabled = false;
      this.txtIdentidad.InputMask = "9999-9999-99999";
      this.txtIdentidad.Location = new System.Drawing.Point(128, 88);
      this.txtIdentidad.Name = "txtIdentidad";
      this.txtIdentidad.Size = new System.Drawing.Size(104, 21);
      this.txtIdentidad.TabIndex = 2;
      this.txtIdentidad.Text = "--";
      // 
      // ultraLabel5
      // 
      this.ultraLabel5.AutoSize = true;
      this.ultraLabel5.Location = new System.Drawing.Point(16, 88);
      this.ultraLabel5.Name = "ultraLabel5";
      this.ultraLabel5.Size = new System.Drawing.Size(80, 15);
      this.ultraLabel5.TabIndex = 14;
      this.ultraLabel5.Text = "No. Identidad:";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new System.Drawing.Point(320, 16);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(48, 24);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox1.TabIndex = 13;
      this.pictureBox1.TabStop = false;
      // 
      // cbxCodigo
      // 
      this.cbxCodigo.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.cbxCodigo.DisplayMember = "";
      this.cbxCodigo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
      this.cbxCodigo.Location = new System.Drawing.Point(128, 24);
      this.cbxCodigo.Name = "cbxCodigo";
      this.cbxCodigo.Size = new System.Drawing.Size(104, 22);
      this.cbxCodigo.TabIndex = 0;
      this.cbxCodigo.ValueMember = "";
      this.cbxCodigo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCodigo_KeyDown);
      this.cbxCodigo.Leave += new System.EventHandler(this.cbxCodigo_Leave);
      this.cbxCodigo.TextChanged += new System.EventHandler(this.cbxCodigo_TextChanged);
      // 
      // cmdCerrar
      // 
      appearance2.Image = 1;
      appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
      appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
      this.cmdCerrar.Appearance = appearance2;
      this.cmdCerrar.ImageList = this.ilImagenes;
      this.cmdCerrar.Location = new System.Drawing.Point(248, 184);
      this.cmdCerrar.Name = "cmdCerrar";
      this.cmdCerrar.Size = new System.Drawing.Size(96, 40);
      this.cmdCerrar.TabIndex = 7;
      this.cmdCerrar.Text = "Cerrar (F12)";
      this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
      // 
      // ilImagenes
      // 
      this.ilImagenes.ImageSize = new System.Drawing.Size(16, 16);
      this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
      this.ilImagenes.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // cmdCancelar
      // 
      appearance3.Image = 2;
      appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
      appearance3.ImageVAlign = Infragistics.Win.VAlign.Top;
      this.cmdCancelar.Appearance = appearance3;
      this.cmdCancelar.ImageList = this.ilImagenes;
      this.cmdCancelar.Location = new System.Drawing.Point(144, 184);
      this.cmdCancelar.Name = "cmdCancelar";
      this.cmdCancelar.Size = new System.Drawing.Size(96, 40);
      this.cmdCancelar.TabIndex = 6;
      this.cmdCancelar.Text = "Cancelar (F8)";
      this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
      // 
      // cmdInhabilitar
      // 
      appearance4.Image = 0;
      appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
      appearance4.ImageVAlign = Infragistics.Win.VAlign.Top;
      this.cmdInhabilitar.Appearance = appearance4;
      this.cmdInhabilitar.ImageList = this.ilImagenes;
      this.cmdInhabilitar.Location = new System.Drawing.Point(40, 184);
      this.cmdInhabilitar.Name = "cmdInhabilitar";
      this.cmdInhabilitar.Size = new System.Drawing.Size(96, 40);
      this.cmdInhabilitar.TabIndex = 5;
      this.cmdInhabilitar.Text = "Inhabilitar (F9)";
      this.cmdInhabilitar.Click += new System.EventHandler(this.cmdInhabilitar_Click);
      // 
      // ultraLabel4
      // 
      this.ultraLabel4.AutoSize = true;
      this.ultraLabel4.Location = new System.Drawing.Point(16, 152);
      this.ultraLabel4.Name = "ultraLabel4";
      this.ultraLabel4.Size = new System.Drawing.Size(76, 15);
      this.ultraLabel4.TabIndex = 6;
      this.ultraLabel4.Text = "Sueldo Base:";
      // 
      // ultraLabel3
      // 
      this.ultraLabel3.AutoSize = true;
      this.ultraLabel3.Location = new System.Drawing.Point(16, 120);
      this.ultraLabel3.Name = "ultraLabel3";
      this.ultraLabel3.Size = new System.Drawing.Size(101, 15);
      this.ultraLabel3.TabIndex = 4;
      this.ultraLabel3.Text = "Fecha de Ingreso:";
      // 
      // txtNombre
      // 
      this.txtNombre.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
      this.txtNombre.Enabled = false;
      this.txtNombre.Location = new System.Drawing.Point(128, 56);
      this.txtNombre.Name = "txtNombre";
      this.txtNombre.Size = new System.Drawing.Size(216, 22);
      this.txtNombre.TabIndex = 1;
      // 
      // ultraLabel2
      // 
      this.ultraLabel2.AutoSize = true;
      this.ultraLabel2.Location = new System.Drawing.Point(16, 56);
      this.ultraLabel2.Name = "ultraLabel2";
      this.ultraLabel2.Size = new System.Drawing.Size(51, 15);
      this.ultraLabel2.TabIndex = 2;
      this.ultraLabel2.Text = "Nombre:";
      // 
      // ultraLabel1
      // 
      this.ultraLabel1.AutoSize = true;
      this.ultraLabel1.Location = new System.Drawing.Point(16, 24);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(47, 15);
      this.ultraLabel1.TabIndex = 0;
      this.ultraLabel1.Text = "Código:";
      // 
      // frmInhabilitacionVendedores
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.ClientSize = new System.Drawing.Size(378, 232);
      this.Controls.Add(this.groupBox1);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.Name = "frmInhabilitacionVendedores";
      this.Text = "Inhabilitación de Vendedores";
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmInhabilitacionVendedores_KeyDown);
      this.Closing += new System.ComponentModel.CancelEventHandler(this.frmInhabilitacionVendedores_Closing);
      this.Load += new System.EventHandler(this.frmInhabilitacionVendedores_Load);
      this.groupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.txtFechaIngreso)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtSueldoBase)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxCodigo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtNombre)).EndInit();
      this.ResumeLayout(false);

    }
		#endregion

    /// <summary>
    /// Exposes whichever connection the form is using, pooled or supplied.
    /// </summary>
    public PgSqlConnection Connection {get {return pscConnection;}}

    private void frmInhabilitacionVendedores_Load(object sender, System.EventArgs e)
    {
      LlenarComboBox();
      // The buttons stay disabled until a code typed in the combo matches a seller.
      cmdInhabilitar.Enabled = false;
      cmdCancelar.Enabled = false;
    }

    private void frmInhabilitacionVendedores_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
    }

    private void frmInhabilitacionVendedores_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      // KeyPreview is set, so these keys reach the form even while a child control has focus. The
      // search dialog gets the same table the combo shows, and its selected code is written back
      // into the combo.
      if (e.KeyCode == System.Windows.Forms.Keys.F2)
      {
        frmBusquedaCadena fBusqueda = new frmBusquedaCadena();
        fBusqueda.Tabla = ((DataSet) cbxCodigo.DataSource).Tables["Vendedores"];
        fBusqueda.ShowDialog();
        cbxCodigo.Value = fBusqueda.CodigoSeleccionado;
      }
      else if (e.KeyCode == System.Windows.Forms.Keys.F9)
      {
        // F9 and F8 act only when their button is enabled, so the shortcuts follow the same state
        // the combo handlers set.
        if (cmdInhabilitar.Enabled)
          cmdInhabilitar_Click(sender, e);
      }
      else if (e.KeyCode == System.Windows.Forms.Keys.F8)
      {
        if (cmdCancelar.Enabled)
          cmdCancelar_Click(sender, e);
      }
      else if (e.KeyCode == System.Windows.Forms.Keys.F12)
        cmdCerrar_Click(sender,e);
    }

    private void cmdInhabilitar_Click(object sender, System.EventArgs e)
    {
      if (cbxCodigo.Text.Trim() != "")
      {
        if (System.Windows.Forms.MessageBox.Show("¿Está seguro que desea inhabilitar el registro?", "Inhabilitación de Registro", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
        {
          // The change is applied to the in-memory object first, and SalvarBaseDatos then writes
          // it inside the transaction. On success both the transaction and the object are
          // committed; on failure both are rolled back, so they stay in step.
          vVendedor.InhabilitarRegistro();

          try
          {
            PgSqlTransaction trnTransaccion = pscConnection.BeginTransaction();
            if (vVendedor.SalvarBaseDatos(trnTransaccion))
            {
              trnTransaccion.Commit();
              vVendedor.Commit();

              // The list is reloaded from the database, and then cmdCancelar_Click clears the
              // editors and disables the buttons.
              LlenarComboBox();
              cmdCancelar_Click(sender, e);
            }
            else  
            {
              trnTransaccion.Rollback();
              vVendedor.Rollback();

              System.Windows.Forms.MessageBox.Show("No se pudo inhabilitar el registro en la base de datos.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
          }
          catch(Exception ex)
          {
            System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            // The catch rolls back through the connection because trnTransaccion is declared
            // inside the try and is not in scope here.
            pscConnection.Rollback();
          }
        }
      }
      else
        System.Windows.Forms.MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
   }

    /// <summary>
    /// Returns the screen to its empty state; the date editor shows the current time and the salary
    /// shows zero rather than being blank.
    /// </summary>
    private void cmdCancelar_Click(object sender, System.EventArgs e)
    {
      cbxCodigo.Text = "";
      txtNombre.Text = "";
      txtIdentidad.Text = "";
      txtFechaIngreso.Value = System.DateTime.Now;
      txtSueldoBase.Value = 0;
      cmdInhabilitar.Enabled = false;
      cmdCancelar.Enabled = false;
      cbxCodigo.Focus();
    }

    private void cmdCerrar_Click(object sender, System.EventArgs e)
    {
      Close();
    }

    private void LlenarComboBox()
    {
      // Reloads the combo table with this branch's active sellers, ordered by code; the branch
      // number is passed as a string parameter.
      PgSqlCommand pscCommand = new PgSqlCommand("SELECT codigovendedor, nombre FROM vendedores WHERE activo = true AND sucursal = :sucursal ORDER BY codigovendedor", pscConnection);
      pscCommand.Parameters.AddWithValue("sucursal", Convert.ToString(sSucursal.NumSucursal));
      DataTable tblVendedores = ((DataSet) cbxCodigo.DataSource).Tables["Vendedores"];
      // The table is cleared before the query runs, so if the query throws, the list stays empty
      // and only the message is shown.
      tblVendedores.Clear();
      try
      {
        PgSqlDataReader pdrReader = pscCommand.ExecuteReader();
        while (pdrReader.Read())
        {
          DataRow row = tblVendedores.NewRow();
          // The code is trimmed so it matches text typed into the combo.
          row["Código"] = pdrReader.GetString(0).Trim();
          row["Nombre"] = pdrReader.GetString(1);
          tblVendedores.Rows.Add(row);
        }
        pdrReader.Close();
      }
      catch(Exception ex)
      {
        System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
      }
    }

    private void cbxCodigo_Leave(object sender, System.EventArgs e)
    {
      // A blank code is ignored. An unknown code leaves the editors and buttons as they are;
      // TextChanged has already cleared them in that case.
      if (cbxCodigo.Text.Trim() != "")
      {
        try
        {
          if (vVendedor.RecuperarRegistro(cbxCodigo.Text))
          {
            txtNombre.Text = vVendedor.Nombre;
            txtIdentidad.Text = vVendedor.Identidad;
            txtFechaIngreso.Value = vVendedor.FechaIngreso;
            txtSueldoBase.Value = vVendedor.SueldoBase;
            cmdInhabilitar.Enabled = true;
            cmdCancelar.Enabled = true;
          }
        }
        catch(Exception ex)
        {
          System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
      }
    }

    private void cbxCodigo_TextChanged(object sender, System.EventArgs e)
    {
      // Every text change queries the database; the short-circuit skips the lookup when the text
      // is empty. On a match the work passes to cbxCodigo_Leave, which retrieves the record again
      // and fills the editors.
      if ((cbxCodigo.Text == "") || (!vVendedor.RecuperarRegistro(cbxCodigo.Text)))
      {
        txtNombre.Text = "";
        txtIdentidad.Text = "";
        txtFechaIngreso.Value = System.DateTime.Now;
        txtSueldoBase.Value = 0;
        cmdInhabilitar.Enabled = false;
        cmdCancelar.Enabled = false;
      }
      else
        cbxCodigo_Leave(sender, e);
    }

    private void cbxCodigo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      // Enter moves focus to the Inhabilitar button only when a seller is loaded; otherwise focus
      // stays in the combo.
      if ((e.KeyCode == System.Windows.Forms.Keys.Return))
        if (cmdInhabilitar.Enabled)
          cmdInhabilitar.Focus();
    }
	}
}
