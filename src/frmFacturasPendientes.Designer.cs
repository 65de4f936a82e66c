namespace Galnelin.Bodega
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinSchedule;
    using Infragistics.Win.UltraWinGrid;
    using Galnelin.Core;

    public class frmFacturasPendientes : System.Windows.Forms.Form
    {
        #region Constructor

        public frmFacturasPendientes( Devart.Data.PostgreSql.PgSqlConnection pConnection,
                                      string pSucursal,
                                      System.DateTime pFecha )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            sSucursal = pSucursal;
            pscConnection = pConnection;
            fecha = pFecha.AddDays(1);
            usingPool = false;
            soSucursal = new Galnelin.Core.Sucursal(pConnection);

            if( !soSucursal.RecuperarRegistro(sSucursal) )
            {
                 AlertasSistema.Error("No se pudo recuperar la Sucursal.");
            }
            ultraOptionSet1.CheckedIndex = 0;
        }
        
        public frmFacturasPendientes( string sConnectionString,
                                      string pSucursal,
                                      System.DateTime pFecha )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            sSucursal = pSucursal;
            fecha = pFecha.AddDays(1);
            usingPool = true;
            cpPool = Galnelin.Core.ConnectionPool.InstanceOf(sConnectionString);
            pscConnection = cpPool.Open();
            soSucursal = new Galnelin.Core.Sucursal(pscConnection);

            if( !soSucursal.RecuperarRegistro(sSucursal) )
            {
                AlertasSistema.Error("No se pudo recuperar la Sucursal.");
            }
            ultraOptionSet1.CheckedIndex = 0;
        }

        #endregion

        #region Dispose

            protected override void Dispose( bool disposing )
            {
                if (usingPool)
                {
                    cpPool.Close(pscConnection);
                    pscConnection = null;
                }
                if( disposing )
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( disposing );
            }

        #endregion Dispose

        #region Windows Form Designer generated code

            /// <summary>
            /// Required method for Designer support - do not modify
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmFacturasPendientes));
                Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton monthViewToolDateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
                Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
                Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
                Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();

                this.cbxFacturasPendientes = new UltraCombo();
                this.groupBox1 = new GroupBox();
                this.cmdLiberar = new UltraButton();
                this.cmdFecha = new UltraCalendarCombo();
                this.cmdCerrar = new UltraButton();
                this.teNumeroFactura = new UltraTextEditor();
                this.groupBox2 = new GroupBox();
                this.cmdPostear = new UltraButton();
                this.ultraOptionSet1 = new UltraOptionSet();

                ((System.ComponentModel.ISupportInitialize)(this.cbxFacturasPendientes)).BeginInit();
                this.groupBox1.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.cmdFecha)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.teNumeroFactura)).BeginInit();
                this.groupBox2.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).BeginInit();
                this.SuspendLayout();
                // 
                // cbxFacturasPendientes
                // 
                this.cbxFacturasPendientes.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
                this.cbxFacturasPendientes.DisplayMember = "";
                this.cbxFacturasPendientes.Location = new System.Drawing.Point(16, 152);
                this.cbxFacturasPendientes.Name = "cbxFacturasPendientes";
                this.cbxFacturasPendientes.Size = new System.Drawing.Size(232, 21);
                this.cbxFacturasPendientes.TabIndex = 0;
                this.cbxFacturasPendientes.ValueMember = "";
                this.cbxFacturasPendientes.KeyDown += new KeyEventHandler(CbxFacturasPendientes_KeyDown);


                // 
                // cmdLiberar
                // 

                appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
                this.cmdLiberar.Appearance = appearance1;
                this.cmdLiberar.Location = new System.Drawing.Point(248, 15);
                this.cmdLiberar.Name = "cmdLiberar";
                this.cmdLiberar.Size = new System.Drawing.Size(95, 45);
                this.cmdLiberar.TabIndex = 0;
                this.cmdLiberar.Text = "Liberar Factura";
                this.cmdLiberar.Click += new EventHandler(this.ultraButton1_Click);
                // 
                // cmdFecha
                // 
                monthViewToolDateButton1.Caption = "Today";
                this.cmdFecha.DateButtons.Add(monthViewToolDateButton1);
                this.cmdFecha.Location = new System.Drawing.Point(8, 40);
                this.cmdFecha.Name = "cmdFecha";
                this.cmdFecha.NonAutoSizeHeight = 23;
                this.cmdFecha.Size = new System.Drawing.Size(232, 21);
                this.cmdFecha.TabIndex = 6;
                this.cmdFecha.KeyDown += new KeyEventHandler(CmdFecha_KeyDown);
                this.cmdFecha.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.cmdFecha_BeforeDropDown);

                //
                // groupBox1
                // 
                this.groupBox1.Controls.Add(this.cmdLiberar);
                this.groupBox1.Controls.Add(this.cmdFecha);
                this.groupBox1.Location = new System.Drawing.Point(8, 136);
                this.groupBox1.Name = "groupBox1";
                this.groupBox1.Size = new System.Drawing.Size(352, 72);
                this.groupBox1.TabIndex = 1;
                this.groupBox1.TabStop = false;
                this.groupBox1.Text = "Liberar Facturas Pendientes";

                //
                // cmdCerrar
                // 
                appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
                appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
                appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
                this.cmdCerrar.Appearance = appearance2;
                this.cmdCerrar.Location = new System.Drawing.Point(136, 224);
                this.cmdCerrar.Name = "cmdCerrar";
                this.cmdCerrar.Size = new System.Drawing.Size(96, 48);
                this.cmdCerrar.TabIndex = 2;
                this.cmdCerrar.Text = "Cerrar";
                this.cmdCerrar.Click += new EventHandler(this.ultraButton2_Click);
                //
                // teNumeroFactura
                // 
                this.teNumeroFactura.Location = new System.Drawing.Point(16, 79);
                this.teNumeroFactura.Name = "teNumeroFactura";
                this.teNumeroFactura.Size = new System.Drawing.Size(232, 21);
                this.teNumeroFactura.TabIndex = 3;
            	this.teNumeroFactura.KeyDown += new KeyEventHandler(TeNumeroFactura_KeyDown);

                //
                // groupBox2
                // 
                this.groupBox2.Controls.Add(this.cmdPostear);
                this.groupBox2.Location = new System.Drawing.Point(8, 56);
                this.groupBox2.Name = "groupBox2";
                this.groupBox2.Size = new System.Drawing.Size(352, 72);
                this.groupBox2.TabIndex = 4;
                this.groupBox2.TabStop = false;
                this.groupBox2.Text = "Postear Facturas como Pendientes";

                //
                // cmdPostear
                // 
                appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
                this.cmdPostear.Appearance = appearance3;
                this.cmdPostear.Location = new System.Drawing.Point(248, 20);
                this.cmdPostear.Name = "cmdPostear";
                this.cmdPostear.Size = new System.Drawing.Size(96, 42);
                this.cmdPostear.TabIndex = 0;
                this.cmdPostear.Text = "Postear Factura";
                this.cmdPostear.Click += new EventHandler(this.ultraButton3_Click);
                
                //
                // ultraOptionSet1
                // 
                this.ultraOptionSet1.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
                this.ultraOptionSet1.ItemAppearance = appearance4;
                valueListItem1.DataValue = "Default Item";
                valueListItem1.DisplayText = "Facturas";
                valueListItem2.DataValue = "ValueListItem1";
                valueListItem2.DisplayText = "Cambio Devoluciones";
                this.ultraOptionSet1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
                this.ultraOptionSet1.ItemSpacingVertical = 10;
                this.ultraOptionSet1.Location = new System.Drawing.Point(8, 6);
                this.ultraOptionSet1.Name = "ultraOptionSet1";
                this.ultraOptionSet1.Size = new System.Drawing.Size(352, 48);
                this.ultraOptionSet1.TabIndex = 5;
                this.ultraOptionSet1.ValueChanged += new System.EventHandler(this.ultraOptionSet1_ValueChanged);
                //
                // frmFacturasPendientes
                // 
                this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                this.ClientSize = new System.Drawing.Size(368, 278);
                this.Controls.Add(this.ultraOptionSet1);
                this.Controls.Add(this.teNumeroFactura);
                this.Controls.Add(this.cmdCerrar);
                this.Controls.Add(this.cbxFacturasPendientes);
                this.Controls.Add(this.groupBox1);
                this.Controls.Add(this.groupBox2);
                this.Name = "frmFacturasPendientes";
                this.Text = "frmFacturasPendientes";
                ((System.ComponentModel.ISupportInitialize)(this.cbxFacturasPendientes)).EndInit();
                this.groupBox1.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.cmdFecha)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.teNumeroFactura)).EndInit();
                this.groupBox2.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).EndInit();
                this.ResumeLayout(false);
            }

        #endregion

        #region Propiedades
        private Devart.Data.PostgreSql.PgSqlConnection pscConnection;
        private string sSucursal;
        private Galnelin.Core.Sucursal soSucursal;
        private System.DateTime fecha;
        private Galnelin.Core.ConnectionPool cpPool;
        private UltraCombo cbxFacturasPendientes;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private UltraTextEditor teNumeroFactura;
        private UltraOptionSet ultraOptionSet1;
        private UltraButton cmdLiberar;
        private UltraButton cmdCerrar;
        private UltraButton cmdPostear;
        private bool usingPool;
        private UltraCalendarCombo cmdFecha;
        private System.ComponentModel.Container components;

        #endregion 


        #region Funciones Internas
        public void llenar_combo_fp()
        {

             string sQuery = null;
                if(ultraOptionSet1.CheckedIndex == 0)
                {
                     sQuery = "Select numerofactura, sucursal, nombrecliente, fechaemision, total, tipofacturacion, facturapendiente, procesadocontablemente, nula from facturas where sucursal = :sucursal and facturapendiente = true and procesadocontablemente = false and fechaemision <= :fecha order by numerofactura";
                }
                else
                {
                     sQuery = "Select numerodocumento, sucursal, nombrecliente, fechaemision, total, tipofacturacion, cdpendiente, procesadocontablemente, nula from cambiosdevoluciones where sucursal = :sucursal and cdpendiente = true and procesadocontablemente = false and fechaemision <= :fecha order by numerodocumento";
                }

                DataSet lods = new System.Data.DataSet();
                 Devart.Data.PostgreSql.PgSqlDataAdapter odaAdaptodo;
                    odaAdaptodo = new Devart.Data.PostgreSql.PgSqlDataAdapter( sQuery, pscConnection );
                    odaAdaptodo.SelectCommand.Parameters.Add( "sucursal",soSucursal.NumSucursal  );
                        odaAdaptodo.SelectCommand.Parameters.Add( "fecha", fecha );
                        odaAdaptodo.Fill( lods );
                        
                       cbxFacturasPendientes.DataSource = lods;
                       if(ultraOptionSet1.CheckedIndex == 0)
                       {
                              cbxFacturasPendientes.ValueMember = "numerofactura";
                              cbxFacturasPendientes.DisplayMember = "numerofactura";
                       }
                       else
                       {
                              cbxFacturasPendientes.ValueMember = "numerodocumento";
                              cbxFacturasPendientes.DisplayMember = "numerodocumento";
                       }
                     
                        cbxFacturasPendientes .DataBind();

        }

        #endregion 



        private void ultraButton1_Click(object sender, System.EventArgs e)
        {
             Devart.Data.PostgreSql.PgSqlCommand cmdposteo;

              if(ultraOptionSet1.CheckedIndex == 0)
              {
                    cmdposteo = new Devart.Data.PostgreSql.PgSqlCommand("Update facturas set facturapendiente = false, fechafacturaliberada = :fecha where numerofactura = :numfac and sucursal = :sucursal", pscConnection );

                    cmdposteo.Parameters.Add("sucursal",soSucursal.NumSucursal);
                       cmdposteo.Parameters.Add("fecha", Devart.Data.PostgreSql.PgSqlType.TimeStamp).Value = cmdFecha.Text;


                    if( !string.IsNullOrEmpty((string) cbxFacturasPendientes.Value) )
                    {
                         cmdposteo.Parameters.Add("numfac", (string)cbxFacturasPendientes.Value);
                    }else
                    {
                    System.Windows.Forms.MessageBox.Show("Favor Seleccione una factura de la Lista y vuelva a intentar");
                    return;
                    }


                    if (cmdposteo.ExecuteNonQuery() == 1)
                    {
                    System.Windows.Forms.MessageBox.Show("Factura Actualizada");
                    }
                    else
                    {
                    System.Windows.Forms.MessageBox.Show("Vuelva a Intentarlo si no puede contacte a Soporte Tecnico");
                    }
                    cbxFacturasPendientes.Text="";
              }
              else
              {
                    cmdposteo = new Devart.Data.PostgreSql.PgSqlCommand("Update cambiosdevoluciones set cdpendiente = false,fechacdliberado = :fecha where numerodocumento = :numfac and sucursal = :sucursal", pscConnection );

                    cmdposteo.Parameters.Add("sucursal",soSucursal.NumSucursal);
                       cmdposteo.Parameters.Add("fecha", Devart.Data.PostgreSql.PgSqlType.TimeStamp).Value = cmdFecha.Text;


                    if( !string.IsNullOrEmpty((string) cbxFacturasPendientes.Value) )
                    {
                         cmdposteo.Parameters.Add("numfac", (string)cbxFacturasPendientes.Value);
                    }else
                    {
                    System.Windows.Forms.MessageBox.Show("Favor Seleccione una factura de la Lista y vuelva a intentar");
                    return;
                    }


                    if (cmdposteo.ExecuteNonQuery() == 1)
                    {
                    System.Windows.Forms.MessageBox.Show("Cambio/Devolucion Actualizado");
                    }
                    else
                    {
                    System.Windows.Forms.MessageBox.Show("Vuelva a Intentarlo si no puede contacte a Soporte Tecnico");
                    }
                    cbxFacturasPendientes.Text="";
              }


             llenar_combo_fp();
            cbxFacturasPendientes.Focus();
        }

        private void ultraButton3_Click(object sender, System.EventArgs e)
        {
                Devart.Data.PostgreSql.PgSqlCommand cmdasigna;
              if(ultraOptionSet1.CheckedIndex == 0)
              {
                    Devart.Data.PostgreSql.PgSqlCommand cmdseek = new Devart.Data.PostgreSql.PgSqlCommand("Select numerofactura from facturas where facturapendiente = false and numerofactura = :numfac and sucursal = :sucursal and procesadocontablemente = false", pscConnection);
                     cmdseek.Parameters.Add("numfac",teNumeroFactura.Text);
                      cmdseek.Parameters.Add("sucursal",soSucursal.NumSucursal);
                        cmdasigna = new Devart.Data.PostgreSql.PgSqlCommand("Update facturas set facturapendiente = true where numerofactura = :numfac and sucursal = :sucursal", pscConnection );
                        cmdasigna.Parameters.Add("sucursal",soSucursal.NumSucursal);


                        if ((string) cmdseek.ExecuteScalar() == teNumeroFactura.Text)
                        {
                        cmdasigna.Parameters.Add("numfac",teNumeroFactura.Text);

                        if (cmdasigna.ExecuteNonQuery() == 1)
                        {
                        System.Windows.Forms.MessageBox.Show("Factura Actualizada");
                        }
                        else
                        {
                        System.Windows.Forms.MessageBox.Show("Vuelva a Intentarlo si no puede contacte a Soporte Tecnico");
                        }
                        }
                        else
                        {
                        System.Windows.Forms.MessageBox.Show("Favor Ingrese un numero de factura valido");
                        }
              }
              else
              {
                    Devart.Data.PostgreSql.PgSqlCommand cmdseek = new Devart.Data.PostgreSql.PgSqlCommand("Select numerodocumento from cambiosdevoluciones where cdpendiente = false and numerodocumento = :numfac and sucursal = :sucursal and procesadocontablemente = false", pscConnection);
                     cmdseek.Parameters.Add("numfac",teNumeroFactura.Text);
                      cmdseek.Parameters.Add("sucursal",soSucursal.NumSucursal);
                        cmdasigna = new Devart.Data.PostgreSql.PgSqlCommand("Update cambiosdevoluciones set cdpendiente = true where numerodocumento = :numfac and sucursal = :sucursal", pscConnection );
                        cmdasigna.Parameters.Add("sucursal",soSucursal.NumSucursal);


                        if ((string) cmdseek.ExecuteScalar() == teNumeroFactura.Text)
                        {
                        cmdasigna.Parameters.Add("numfac",teNumeroFactura.Text);

                        if (cmdasigna.ExecuteNonQuery() == 1)
                        {
                        System.Windows.Forms.MessageBox.Show("Cambio/Devolucion Actualizado");
                        }
                        else
                        {
                        System.Windows.Forms.MessageBox.Show("Vuelva a Intentarlo si no puede contacte a Soporte Tecnico");
                        }
                        }
                        else
                        {
                        System.Windows.Forms.MessageBox.Show("Favor Ingrese un numero de Cambio/Devolucion valido");
                        }

              }


             llenar_combo_fp();
            teNumeroFactura.Text = "";
            teNumeroFactura.Focus();

        }

        private void ultraButton2_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void ultraOptionSet1_ValueChanged(object sender, System.EventArgs e)
        {
             if (ultraOptionSet1.CheckedIndex == 0)
             {
            	cmdPostear.Text = "Postear Factura";
             }
             else
             {
            	cmdPostear.Text = "Postear Cambio Devolucion";
             }

             if (ultraOptionSet1.CheckedIndex == 0)
             {
                cmdLiberar.Text = "Liberar Factura";
             }
             else
             {
                cmdLiberar.Text = "Liberar Cambio Devolucion";
             }

             llenar_combo_fp();
        	

        }

        private void cmdFecha_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void TeNumeroFactura_KeyDown(object sender, KeyEventArgs e)
        {
        if(e.KeyCode == Keys.Enter)
        {
            cmdPostear.Focus();
        }    
        }

        private void CbxFacturasPendientes_KeyDown(object sender, KeyEventArgs e)
        {
        if(e.KeyCode == Keys.Enter)
        {
            cmdFecha.Focus();
        }   
        }

        private void CmdFecha_KeyDown(object sender, KeyEventArgs e)
        {
        if(e.KeyCode == Keys.Enter)
        {
            cmdLiberar.Focus();
        }
        }
    }
}
