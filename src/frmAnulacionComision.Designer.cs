using Galnelin.Core;
using Galnelin.Core.Users_Login;
using Galnelin.Reportes;

namespace Galnelin.Bodega
{
	public class frmAnulacionComision : System.Windows.Forms.Form
	{
		private Infragistics.Win.UltraWinTabControl.UltraTabControl utTab;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private GrapeCity.ActiveReports.Viewer.Win.Viewer vPreview;
		private Devart.Data.PostgreSql.PgSqlConnection pscConnection;
		private Sucursal sSucursal;
		private Factura fFactura;
		private Galnelin.Core.ConnectionPool cpPool;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtNumeroFactura;
        private Infragistics.Win.Misc.UltraButton cmdAnular;
        private Infragistics.Win.Misc.UltraButton cmdCerrar;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RadioButton rbxFactura;
        private System.Windows.Forms.RadioButton rbxCambioDevolucion;
        private Infragistics.Win.Misc.UltraLabel lblTipo;
		private UsersLogin UserActual;
		private string sNumeroComision = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private bool usandoPool;

		/// <summary>
		/// Constructor de la clase
		/// </summary>
		/// <param name="psConnectionString">Cadena de conexion</param>
		/// <param name="psSucursal">Sucursal donde trabaja el usuario</param>
		/// <param name="pUserActual">Objeto con los datos del usuario</param>
		public frmAnulacionComision(string psConnectionString, string psSucursal, UsersLogin pUserActual)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			UserActual = pUserActual;

			cpPool = ConnectionPool.InstanceOf(psConnectionString);
			pscConnection = cpPool.Open();	

			usandoPool = true;

			sSucursal = new Sucursal(pscConnection);
			sSucursal.RecuperarRegistro(psSucursal);
		}

		/// <summary>
		/// Constructor de la clase
		/// </summary>
		/// <param name="pCon">Conexion a la bd</param>
		/// <param name="psSucursal">Sucursal donde trabaja el usuario</param>
		/// <param name="pUserActual">Objeto con los datos del usuario</param>
		public frmAnulacionComision(Devart.Data.PostgreSql.PgSqlConnection pCon, string psSucursal, UsersLogin pUserActual)
		{
			InitializeComponent();

			UserActual = pUserActual;

			pscConnection = pCon;	

			usandoPool = false;

			sSucursal = new Sucursal(pscConnection);
			sSucursal.RecuperarRegistro(psSucursal);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(usandoPool)
			{
				cpPool.Close(pscConnection);
				pscConnection = null;
			}

			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAnulacionComision));
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.vPreview = new GrapeCity.ActiveReports.Viewer.Win.Viewer();
            this.utTab = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.lblTipo = new Infragistics.Win.Misc.UltraLabel();
            this.txtNumeroFactura = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.cmdAnular = new Infragistics.Win.Misc.UltraButton();
            this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.rbxFactura = new System.Windows.Forms.RadioButton();
            this.rbxCambioDevolucion = new System.Windows.Forms.RadioButton();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utTab)).BeginInit();
            this.utTab.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            this.SuspendLayout();
            this.ultraTabPageControl1.Controls.Add(this.vPreview);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(836, 382);
            this.vPreview.BackColor = System.Drawing.SystemColors.Control;
            this.vPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPreview.Location = new System.Drawing.Point(0, 0);
            this.vPreview.Name = "vPreview";
            this.vPreview.ReportViewer.CurrentPage = 0;
            this.vPreview.ReportViewer.MultiplePageCols = 3;
            this.vPreview.ReportViewer.MultiplePageRows = 2;
            this.vPreview.Size = new System.Drawing.Size(836, 382);
            this.vPreview.TabIndex = 1;
            this.vPreview.TableOfContents.Text = "Contents";
            this.vPreview.TableOfContents.Width = 200;
            this.vPreview.Toolbar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.utTab.Controls.Add(this.ultraTabSharedControlsPage1);
            this.utTab.Controls.Add(this.ultraTabPageControl1);
            this.utTab.Location = new System.Drawing.Point(0, 52);
            this.utTab.Name = "utTab";
            this.utTab.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.vPreview});
            this.utTab.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.utTab.Size = new System.Drawing.Size(840, 408);
            this.utTab.TabIndex = 0;
            ultraTab1.Key = "preview";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Vista Previa";
            this.utTab.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
            this.ultraTabSharedControlsPage1.Controls.Add(this.vPreview);
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(836, 382);
            appearance6.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            this.lblTipo.Appearance = appearance6;
            this.lblTipo.Location = new System.Drawing.Point(20, 20);
            this.lblTipo.Name = "lblTipo";
            this.lblTipo.Size = new System.Drawing.Size(144, 23);
            this.lblTipo.TabIndex = 2;
            this.lblTipo.Text = "Numero Factura:";
            this.txtNumeroFactura.Location = new System.Drawing.Point(164, 20);
            this.txtNumeroFactura.Name = "txtNumeroFactura";
            this.txtNumeroFactura.TabIndex = 3;
            this.txtNumeroFactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumeroFactura_KeyDown);
            appearance7.Image = ((object)(resources.GetObject("appearance2.Image")));
            appearance7.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance7.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdAnular.Appearance = appearance7;
            this.cmdAnular.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cmdAnular.Enabled = false;
            this.cmdAnular.Location = new System.Drawing.Point(316, 464);
            this.cmdAnular.Name = "cmdAnular";
            this.cmdAnular.Size = new System.Drawing.Size(75, 36);
            this.cmdAnular.TabIndex = 4;
            this.cmdAnular.Text = "Anular";
            this.cmdAnular.Click += new System.EventHandler(this.cmdAnular_Click);
            appearance8.Image = ((object)(resources.GetObject("appearance3.Image")));
            appearance8.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance8.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdCerrar.Appearance = appearance8;
            this.cmdCerrar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cmdCerrar.Location = new System.Drawing.Point(408, 464);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(75, 36);
            this.cmdCerrar.TabIndex = 5;
            this.cmdCerrar.Text = "Cerrar";
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(696, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(96, 44);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 29;
            this.pictureBox1.TabStop = false;
            this.rbxFactura.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbxFactura.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbxFactura.Location = new System.Drawing.Point(268, 20);
            this.rbxFactura.Name = "rbxFactura";
            this.rbxFactura.TabIndex = 30;
            this.rbxFactura.Text = "De Factura";
            this.rbxFactura.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rbxFactura_MouseMove);
            this.rbxFactura.MouseLeave += new System.EventHandler(this.rbxFactura_MouseLeave);
            this.rbxFactura.CheckedChanged += new System.EventHandler(this.rbxFactura_CheckedChanged);
            this.rbxCambioDevolucion.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbxCambioDevolucion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbxCambioDevolucion.Location = new System.Drawing.Point(376, 20);
            this.rbxCambioDevolucion.Name = "rbxCambioDevolucion";
            this.rbxCambioDevolucion.Size = new System.Drawing.Size(144, 24);
            this.rbxCambioDevolucion.TabIndex = 31;
            this.rbxCambioDevolucion.Text = "De Cambio/Devolucion";
            this.rbxCambioDevolucion.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rbxCambioDevolucion_MouseMove);
            this.rbxCambioDevolucion.MouseLeave += new System.EventHandler(this.rbxCambioDevolucion_MouseLeave);
            this.rbxCambioDevolucion.CheckedChanged += new System.EventHandler(this.rbxCambioDevolucion_CheckedChanged);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(844, 510);
            this.Controls.Add(this.rbxCambioDevolucion);
            this.Controls.Add(this.rbxFactura);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.cmdCerrar);
            this.Controls.Add(this.cmdAnular);
            this.Controls.Add(this.txtNumeroFactura);
            this.Controls.Add(this.lblTipo);
            this.Controls.Add(this.utTab);
            this.Name = "frmAnulacionComision";
            this.Text = "Vista Previa De Comision";
            this.Load += new System.EventHandler(this.frmAnulacionComision_Load);
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.utTab)).EndInit();
            this.utTab.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion

        private void txtNumeroFactura_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                if (rbxFactura.Checked == false && rbxCambioDevolucion.Checked == false)
                {
                    AlertasSistema.Warning("Debe seleccionar una opcion (FACTURA O CAMBIO/DEVOLUCION)");
                    rbxFactura.Focus();
                    return;
                }

                if (rbxFactura.Checked == true && rbxCambioDevolucion.Checked == false)
                {
                    Factura f = new Factura(ref pscConnection);

                    if (f.RecuperarRegistro(txtNumeroFactura.Text.Trim(), sSucursal.NumSucursal))
                    {
                        ComisionMecanico cm = new ComisionMecanico(ref pscConnection);
                        cm.RecuperarRegistro(f.NumeroFactura);
                        if (cm.Recuperado)
                        {
                            if (cm.Nula == true)
                            {
                                AlertasSistema.Warning("Esta comision ya fue anulada!");
                                cmdAnular.Enabled = false;
                                vPreview.Visible = false;
                                return;
                            }
                            rptComisionMecanico rpt = new rptComisionMecanico(pscConnection, txtNumeroFactura.Text, sSucursal.NumSucursal);
                            rpt.Run();
                            vPreview.Document = rpt.Document;
                            sNumeroComision = f.NumeroFactura;
                            cmdAnular.Enabled = true;
                            vPreview.Visible = true;
                        }
                        else
                        {
                            AlertasSistema.Warning("La factura ingresada no tiene Comision!");
                            cmdAnular.Enabled = false;
                            vPreview.Visible = false;
                            return;
                        }

                    }
                    else
                    {
                        AlertasSistema.Error("Error: El número de factura no existe");
                        cmdAnular.Enabled = false;
                        vPreview.Visible = false;
                        return;
                    }
                }
                else
                {
                    CambioDevolucion cd = new CambioDevolucion(pscConnection);
                    if (cd.RecuperarRegistro(txtNumeroFactura.Text.Trim(), sSucursal.NumSucursal))
                    {
                        ComisionMecanico cm = new ComisionMecanico(ref pscConnection);
                        cm.RecuperarRegistro("CD" + txtNumeroFactura.Value);
                        if (cm.Recuperado)
                        {

                            if (cm.Nula == true)
                            {
                                AlertasSistema.Warning("Esta comision ya fue anulada!");
                                cmdAnular.Enabled = false;
                                vPreview.Visible = false;
                                return;
                            }

                            rptComisionMecanico rpt = new rptComisionMecanico(pscConnection, txtNumeroFactura.Text, "CD" + txtNumeroFactura.Text, sSucursal.NumSucursal);
                            rpt.Run();
                            vPreview.Document = rpt.Document;
                            sNumeroComision = cm.NumeroFactura;
                            cmdAnular.Enabled = true;
                            vPreview.Visible = true;
                        }
                        else
                        {
                            AlertasSistema.Warning("La factura ingresada no tiene Comision!");
                            cmdAnular.Enabled = false;
                            vPreview.Visible = false;
                            return;
                        }
                    }
                    else
                    {
                        AlertasSistema.Error("ERROR: el numero de Cambio Devolucion no Existe");
                        cmdAnular.Enabled = false;
                        vPreview.Visible = false;
                    }
                }
            }
        }

        private void cmdCerrar_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void cmdAnular_Click(object sender, System.EventArgs e)
        {
            if (UserActual.TieneAutorizacionEnEsteNivel(UserActual.CodigoEmpleado.Trim(), 15, sSucursal.NumSucursal) == false)
            {
                System.Windows.Forms.MessageBox.Show("¡Usted no tiene autorización para Anular Comisiones!\nNivel de Autorización #15 Gerencia.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            Devart.Data.PostgreSql.PgSqlCommand cmd;

            cmd = new Devart.Data.PostgreSql.PgSqlCommand("update comisionmecanicos set pagado = false, nula = TRUE, fecha = '01/01/1800' where numerofactura = :numerofactura", pscConnection);
            if (rbxFactura.Checked == true && rbxCambioDevolucion.Checked == false)
            {
                cmd.Parameters.Add("numerofactura", Devart.Data.PostgreSql.PgSqlType.VarChar).Value = sNumeroComision;
            }
            else
            {
                cmd.Parameters.Add("numerofactura", Devart.Data.PostgreSql.PgSqlType.VarChar).Value = sNumeroComision;
            }

            try
            {
                if (this.pscConnection.State != System.Data.ConnectionState.Open) this.pscConnection.Open();
                cmd.ExecuteNonQuery();

                AlertasSistema.Saved();
                cmdAnular.Enabled = false;
                vPreview.Visible = false;
                txtNumeroFactura.Text = "";
            }
            catch (Devart.Data.PostgreSql.PgSqlException ex)
            {
                System.Console.WriteLine(ex.Message);
                AlertasSistema.Error(ex.Message);
            }
        }

        private void frmAnulacionComision_Load(object sender, System.EventArgs e)
        {
            txtNumeroFactura.Focus();
            vPreview.Refresh();
            rbxFactura.Checked = true;
        }

        private void rbxFactura_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbxFactura.Checked == true && rbxCambioDevolucion.Checked==false)
            {
                lblTipo.Text = "";
                lblTipo.Text = "No. Factura:";
            }
        }

        private void rbxCambioDevolucion_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbxFactura.Checked == false && rbxCambioDevolucion.Checked == true)
            {
                lblTipo.Text= "";
                lblTipo.Text = "No. Cambio/Devolución:";
            }
        }

        private void rbxCambioDevolucion_MouseLeave(object sender, System.EventArgs e)
        {
            rbxCambioDevolucion.ForeColor = System.Drawing.Color.Black;
        }

        private void rbxCambioDevolucion_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            rbxCambioDevolucion.ForeColor = System.Drawing.Color.Blue;
        }

        private void rbxFactura_MouseLeave(object sender, System.EventArgs e)
        {
            rbxFactura.ForeColor = System.Drawing.Color.Black;
        }

        private void rbxFactura_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            rbxFactura.ForeColor = System.Drawing.Color.Blue;
        }
	}
}
