/*
 * A dialog for picking a new payment method that must differ from the current one; closing with
 * DialogResult.OK means the choice passed validation. When the new combo's value is 4, two extra
 * rows appear: an issuer combo filled from a PostgreSQL function, and a term combo refilled for
 * each issuer and the branch number loaded into sSucursal. On OK in that mode, the chosen issuer
 * code, months and rate are copied into the public properties for the caller to read. The second
 * constructor opens the dialog already locked to value 4.
 */
using System;
using System.Data.Common;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;

using Devart.Data.PostgreSql;
using Core.Clases;
using Core.Clases.CajaDialogo;
using Galnelin.Core;
using Galnelin.Bodega.V2.Facturacion;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	public class frmCambiarFormaPago : System.Windows.Forms.Form
	{
		private PgSqlConnection psConnection;
		/// <summary>
		/// Emisores and Plazos have fixed columns so Fill maps result columns by name; each is
		/// cleared before a refill so a reload replaces rows instead of appending.
		/// </summary>
		private DataTable Emisores ;
		private DataTable Plazos ;
		private Sucursal sSucursal;

		/// <summary>
		/// These three values are written only by cmdAceptar_Click when the new method is 4;
		/// otherwise they keep whatever they held before.
		/// </summary>
		private int vCodigoEmisor;
		private int nMeses;
		private decimal vtasa ;

		private Galnelin.Core.Tools.TipoFacturacion tfTipoFacturacion;

		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraButton cmdCancelar;
		private Infragistics.Win.Misc.UltraButton cmdAceptar;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		public Infragistics.Win.UltraWinEditors.UltraComboEditor cmbFormaPagoNueva;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		public Infragistics.Win.UltraWinEditors.UltraComboEditor cmbFormaPagoAntigua;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFormaPagoAntigua;
		private Infragistics.Win.Misc.UltraLabel lblPlazos;
		private Infragistics.Win.Misc.UltraLabel lblBancoEmisor;
		private Infragistics.Win.UltraWinGrid.UltraCombo cbxPlazos;
		private Infragistics.Win.UltraWinGrid.UltraCombo cbxEmisorExtraF;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Opens with the extra rows hidden (height 145), so any new method can be chosen.
		/// </summary>
		public frmCambiarFormaPago(int FormaPagoActualid,PgSqlConnection pConnection, string pSucursal)
		{
			InitializeComponent();

			cmbFormaPagoAntigua.Value = FormaPagoActualid;
			// The hidden combo works as a value-to-text lookup: its Text reflects the value set on
			// the line above, so the order of these two lines matters.
			txtFormaPagoAntigua.Value = cmbFormaPagoAntigua.Text;

			this.Emisores = new DataTable();
			Emisores.Columns.Add("codigo", typeof(int));
			Emisores.Columns.Add("descripcion", typeof(string));

			this.Plazos = new DataTable();
			Plazos.Columns.Add("meses", typeof(int));
			Plazos.Columns.Add("porcentaje_comision", typeof(decimal));
			Plazos.Columns.Add("descrip", typeof(string));

			this.psConnection = pConnection;

			this.sSucursal = new Sucursal(this.psConnection);
			this.sSucursal.RecuperarRegistro(pSucursal);

			this.MaximumSize = new System.Drawing.Size(337, 145);
			this.Size = new System.Drawing.Size(337, 145);
		}

		public frmCambiarFormaPago(int FormaPagoActualid,PgSqlConnection pConnection, string pSucursal,
			bool EsExtrafinanciamiento)
		{
			InitializeComponent();

			// A current value of 4 is shown as Efectivo (value 1), so the text comparison in
			// cmdAceptar_Click ("Efectivo" against "Extra Financiamiento") still lets the dialog
			// accept.
			if (FormaPagoActualid == 4)
			{
				cmbFormaPagoAntigua.Value = 1;
				this.txtFormaPagoAntigua.Text = "Efectivo";
				
			}
			else
			{
				cmbFormaPagoAntigua.Value = FormaPagoActualid;
				txtFormaPagoAntigua.Value = cmbFormaPagoAntigua.Text;
			}
			this.psConnection = pConnection;
			this.Emisores = new DataTable();
			Emisores.Columns.Add("codigo", typeof(int));
			Emisores.Columns.Add("descripcion", typeof(string));

			this.Plazos = new DataTable();
			Plazos.Columns.Add("meses", typeof(int));
			Plazos.Columns.Add("porcentaje_comision", typeof(decimal));
			Plazos.Columns.Add("descrip", typeof(string));

			// Issuers are loaded here as well as by cmbFormaPagoNueva_ValueChanged, because
			// ValueChanged is not guaranteed to raise for value 4 below.
			CargarBancos();
			
			// Index 3 in the designer list is the "Cheque" item; value 4 is set further down after
			// the extra rows are made visible, and the combo is locked so it cannot be changed.
			cmbFormaPagoNueva.SelectedIndex = 3;
			cmbFormaPagoNueva.ReadOnly = true;
			cmbFormaPagoNueva.Enabled = false;
			
			this.lblBancoEmisor.Visible = this.cbxEmisorExtraF.Visible = true;
			this.lblPlazos.Visible = this.cbxPlazos.Visible = true;

			this.cmbFormaPagoNueva.Value = 4;

			this.sSucursal = new Sucursal(this.psConnection);
			this.sSucursal.RecuperarRegistro(pSucursal);

			this.MaximumSize = new System.Drawing.Size(337, 204);
			this.Size = new System.Drawing.Size(337, 204);
		}


		private void cmdCancelar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Filled from cbxEmisorExtraF's ValueMember, the "codigo" column.
		/// </summary>
		public int CodigoEmisorExtraF
		{
			get
			{
				return this.vCodigoEmisor;
			}
			set
			{
				this.vCodigoEmisor = value;
			}
		}

		public int NumMesesExtraF
		{
			get
			{
				return this.nMeses;
			}
			set
			{
				this.nMeses = value;
			}
		}
		/// <summary>
		/// Filled from cbxPlazos.Value, which is the "porcentaje_comision" column.
		/// </summary>
		public decimal TasaInteresExtraF
		{
			get
			{
				return this.vtasa;
			}
			set
			{
				this.vtasa = value;
			}
		}

		/// <summary>
		/// For either donation type, the setter removes items by index from the designer list. It
		/// removes the highest index first so that earlier removals do not shift later ones: 4
		/// (Extra Financiamiento), then 1 (Tarjeta Débito), then 0 (Tarjeta Crédito). Efectivo,
		/// Cheque and both CCP items remain. Any exception from RemoveAt is swallowed, which stops
		/// the remaining removals.
		/// </summary>
		public Galnelin.Core.Tools.TipoFacturacion pro_TipoFacturacion
		{
			get	{	return this.tfTipoFacturacion;	}
			set	
			{
				this.tfTipoFacturacion = value;

				if (this.tfTipoFacturacion == Galnelin.Core.Tools.TipoFacturacion.DonacionInv || this.tfTipoFacturacion == Galnelin.Core.Tools.TipoFacturacion.Donacion)
				{
					try
					{
						this.cmbFormaPagoNueva.Items.RemoveAt(4);
						this.cmbFormaPagoNueva.Items.RemoveAt(1);
						this.cmbFormaPagoNueva.Items.RemoveAt(0);

					}
					catch (Exception)
					{
					}

				}
			}
		}


		private void frmCambiarFormaPago_Activated(object sender, System.EventArgs e)
		{
			this.cmbFormaPagoNueva.Focus();
		}

		/// <summary>
		/// With value 4 selected, any key in this combo moves focus to the issuer combo instead of
		/// accepting or cancelling; the (int) cast relies on the items' DataValue being boxed ints.
		/// </summary>
		private void cmbFormaPagoNueva_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (this.cmbFormaPagoNueva.Value != null)
			{
				if ((int)this.cmbFormaPagoNueva.Value != 4 )
				{
					if(e.KeyCode == Keys.Enter)
					{
						cmdAceptar_Click(sender, e);
						
					}
					else if(e.KeyCode == Keys.Escape)
					{
						cmdCancelar_Click(sender, e);
					}
				}
				else
				{
					this.cbxEmisorExtraF.Focus();
				}
			}
		}

		/// <summary>
		/// Validation runs in order: a new method must be selected, its text must differ from the
		/// current one, and for value 4 both an issuer and a term are required. Each failure
		/// returns without setting DialogResult, so the dialog stays open.
		/// </summary>
		private void cmdAceptar_Click(object sender, System.EventArgs e)
		{
			if (this.cmbFormaPagoNueva.Value == System.DBNull.Value || this.cmbFormaPagoNueva.Value == null )
			{
				this.errorProvider1.SetError(this.cmbFormaPagoNueva,"Favor seleccione la Nueva Forma de Pago!");
				return;
			}

			// The check compares display text, not values. Both card items share value 3, so with
			// a current value of 3 ("Tarjeta Crédito"), picking "Tarjeta Débito" is accepted.
			if (this.cmbFormaPagoAntigua.Text != this.cmbFormaPagoNueva.Text)
			{
				if (Convert.ToInt32(this.cmbFormaPagoNueva.Value) == 4) // Extra Financiamiento
				{
					if ( this.cbxEmisorExtraF.Value != null && this.cbxEmisorExtraF.Value != DBNull.Value)
					{
						this.CodigoEmisorExtraF = Convert.ToInt32(this.cbxEmisorExtraF.Value);
						
					}
					else
					{
						CajaDialogo.Error("¡Debe seleccionar un Emisor!");
						return;
					}

					if ( this.cbxPlazos.Value != null && this.cbxPlazos.Value != DBNull.Value)
					{
                        // In cbxPlazos, Value is the commission column and Text is the months
                        // column. For example, a row with meses 12 and porcentaje_comision 3.5
                        // gives a rate of 3.5 and 12 months.
                        this.TasaInteresExtraF = Convert.ToDecimal(this.cbxPlazos.Value);
                        NumMesesExtraF = Convert.ToInt32(this.cbxPlazos.Text);

                    }
					else
					{
						CajaDialogo.Error("¡Debe seleccionar los plazos en Meses!");
						return;
					}

				}

				this.errorProvider1.Clear();
				this.DialogResult = DialogResult.OK;
			}
			else
			{

				this.errorProvider1.SetError(this.cmbFormaPagoNueva,"Debe seleccionar una Forma de Pago Distinta!");
			}

		}

		/// <summary>
		/// Wired to the KeyDown event of both buttons, so Enter accepts and Escape cancels
		/// whichever button has focus.
		/// </summary>
		private void cmdCancelar_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				cmdAceptar_Click(sender, e);
				
			}
			else if(e.KeyCode == Keys.Escape)
			{
				cmdCancelar_Click(sender, e);
			}
		}

		private void cmbFormaPagoNueva_ValueChanged(object sender, System.EventArgs e)
		{
			// Convert.ToInt32 turns a null value into 0, which takes the else branch. Heights 204
			// and 145 show or hide the issuer and term rows, and each switch to 4 reloads the
			// issuer list.
			if ( Convert.ToInt32(this.cmbFormaPagoNueva.Value) == 4 )
			{
				this.MaximumSize = new System.Drawing.Size(337, 204);
				this.Size = new System.Drawing.Size(337, 204);
				
				this.lblBancoEmisor.Visible = this.lblPlazos.Visible = true;
				this.cbxEmisorExtraF.Visible = this.cbxPlazos.Visible = true;

				CargarBancos();
			}
			else
			{
				this.MaximumSize = new System.Drawing.Size(337, 145);
				this.Size = new System.Drawing.Size(337, 145);

				this.lblBancoEmisor.Visible = this.lblPlazos.Visible = false;
				this.cbxEmisorExtraF.Visible = this.cbxPlazos.Visible = false;

			}
		}

		/// <summary>
		/// Rebinds the issuer combo after each fill, hiding the code column and labelling the
		/// description column "Banco". On failure an error box is shown and the combo keeps its
		/// previous binding.
		/// </summary>
		private void CargarBancos()
		{
			try
			{
				this.Emisores.Clear();

				PgSqlCommand oCmdCargarTasas = new PgSqlCommand("select * from public.ft_carga_emisores_extra_financiamiento ();",this.psConnection);

				DbDataAdapter dpAdapter = new PgSqlDataAdapter(oCmdCargarTasas);

				dpAdapter.Fill(this.Emisores);

				this.cbxEmisorExtraF.DataSource = this.Emisores;
				this.cbxEmisorExtraF.DisplayMember = "descripcion";
				this.cbxEmisorExtraF.ValueMember = "codigo";
                this.cbxEmisorExtraF.DisplayLayout.Bands[0].Columns[0].Hidden = true;
                this.cbxEmisorExtraF.DisplayLayout.Bands[0].Columns[1].Width = 205;
				this.cbxEmisorExtraF.DisplayLayout.Bands[0].Columns[1].Header.Caption = "Banco";
            }
			catch (Exception e)
			{
				CajaDialogo.Error("No se pudo Cargar el detalle de Emisores!",e);
			}
	
		}

		/// <summary>
		/// Each issuer selection reloads the terms for that issuer and the branch number recovered
		/// in the constructor.
		/// </summary>
		private void cbxEmisorExtraF_ValueChanged(object sender, EventArgs e)
		{
			if (this.cbxEmisorExtraF.Value != null && this.cbxEmisorExtraF.Value != DBNull.Value)
			{
				this.CargarPlazosEmisor(Convert.ToInt32(this.cbxEmisorExtraF.Value),this.sSucursal.NumSucursal);
			}
		}

		private void CargarPlazosEmisor(int pEmisorCodigo,string pSucursal)
		{
			try
			{
				// Values are passed as named parameters (:p_emisor_id, :p_sucursal) rather than
				// being joined into the SQL text.
				PgSqlCommand oCmdCargarPlazos = new PgSqlCommand("select * from public.ft_carga_detalle_plazos_tasas_extra_financiamiento (:p_emisor_id, :p_sucursal);"
					,this.psConnection);

				oCmdCargarPlazos.Parameters.Add("p_emisor_id", PgSqlType.Int).Value = pEmisorCodigo;
				oCmdCargarPlazos.Parameters.Add("p_sucursal",PgSqlType.VarChar).Value = pSucursal;

				this.Plazos.Clear();
				DbDataAdapter dpAdapter = new PgSqlDataAdapter(oCmdCargarPlazos);

				dpAdapter.Fill(this.Plazos);

				this.cbxPlazos.DataSource = this.Plazos;
				this.cbxPlazos.DisplayMember = "meses";
				this.cbxPlazos.ValueMember = "porcentaje_comision";
                // Only the months column stays visible; the commission is still read through
                // ValueMember and the description is not shown.
                this.cbxPlazos.DisplayLayout.Bands[0].Columns[1].Hidden = true;
                this.cbxPlazos.DisplayLayout.Bands[0].Columns[2].Hidden = true;
				this.cbxPlazos.DisplayLayout.Bands[0].Columns[0].Header.Caption = "Meses";
			}
			catch (Exception E)
			{
				CajaDialogo.Error("No se pudo Cargar el detalle de Emisores!",E);
			}
		}


		private void cbxEmisorExtraF_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter moves from the issuer combo to the term combo, following the order the
			// extra-financing fields are filled in.
			if(e.KeyCode == Keys.Enter)
			{
				this.cbxPlazos.Focus();
				
			}
		}

		private void cbxPlazos_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				cmdAceptar_Click(sender, e);
				
			}
			else if(e.KeyCode == Keys.Escape)
			{
				cmdCancelar_Click(sender, e);
			}
		}

		private void txtFormaPagoAntigua_ValueChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's component container is disposed here; the connection passed in
			// by the caller is left open.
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
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCambiarFormaPago));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem13 = new Infragistics.Win.ValueListItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmdAceptar = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
            this.cbxPlazos = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cbxEmisorExtraF = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblPlazos = new Infragistics.Win.Misc.UltraLabel();
            this.lblBancoEmisor = new Infragistics.Win.Misc.UltraLabel();
            this.txtFormaPagoAntigua = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmbFormaPagoNueva = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbFormaPagoAntigua = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxPlazos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxEmisorExtraF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormaPagoAntigua)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFormaPagoNueva)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFormaPagoAntigua)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cmdAceptar);
            this.groupBox1.Controls.Add(this.cmdCancelar);
            this.groupBox1.Controls.Add(this.cbxPlazos);
            this.groupBox1.Controls.Add(this.cbxEmisorExtraF);
            this.groupBox1.Controls.Add(this.lblPlazos);
            this.groupBox1.Controls.Add(this.lblBancoEmisor);
            this.groupBox1.Controls.Add(this.txtFormaPagoAntigua);
            this.groupBox1.Controls.Add(this.cmbFormaPagoNueva);
            this.groupBox1.Controls.Add(this.ultraLabel2);
            this.groupBox1.Controls.Add(this.cmbFormaPagoAntigua);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Location = new System.Drawing.Point(3, -4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(316, 171);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // cmdAceptar
            // 
            this.cmdAceptar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.BackColor = System.Drawing.Color.White;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            this.cmdAceptar.Appearance = appearance4;
            this.cmdAceptar.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderlessButton;
            this.cmdAceptar.Location = new System.Drawing.Point(16, 139);
            this.cmdAceptar.Name = "cmdAceptar";
            this.cmdAceptar.Size = new System.Drawing.Size(144, 25);
            this.cmdAceptar.TabIndex = 2;
            this.cmdAceptar.Text = "Aceptar [ ENTER ]";
            this.cmdAceptar.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdAceptar.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdAceptar.Click += new System.EventHandler(this.cmdAceptar_Click);
            this.cmdAceptar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmdCancelar_KeyDown);
            // 
            // cmdCancelar
            // 
            this.cmdCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BackColor2 = System.Drawing.SystemColors.Control;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
            this.cmdCancelar.Appearance = appearance3;
            this.cmdCancelar.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderlessButton;
            this.cmdCancelar.Location = new System.Drawing.Point(166, 139);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new System.Drawing.Size(134, 25);
            this.cmdCancelar.TabIndex = 3;
            this.cmdCancelar.Text = "Cancelar [ ESC ]";
            this.cmdCancelar.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdCancelar.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
            this.cmdCancelar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmdCancelar_KeyDown);
            // 
            // cbxPlazos
            // 
            this.cbxPlazos.CheckedListSettings.CheckStateMember = "";
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cbxPlazos.DisplayLayout.Appearance = appearance5;
            this.cbxPlazos.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cbxPlazos.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance6.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance6.BorderColor = System.Drawing.SystemColors.Window;
            this.cbxPlazos.DisplayLayout.GroupByBox.Appearance = appearance6;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cbxPlazos.DisplayLayout.GroupByBox.BandLabelAppearance = appearance7;
            this.cbxPlazos.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance8.BackColor2 = System.Drawing.SystemColors.Control;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cbxPlazos.DisplayLayout.GroupByBox.PromptAppearance = appearance8;
            this.cbxPlazos.DisplayLayout.MaxColScrollRegions = 1;
            this.cbxPlazos.DisplayLayout.MaxRowScrollRegions = 1;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxPlazos.DisplayLayout.Override.ActiveCellAppearance = appearance9;
            appearance10.BackColor = System.Drawing.SystemColors.Highlight;
            appearance10.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cbxPlazos.DisplayLayout.Override.ActiveRowAppearance = appearance10;
            this.cbxPlazos.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cbxPlazos.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            this.cbxPlazos.DisplayLayout.Override.CardAreaAppearance = appearance11;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            appearance12.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cbxPlazos.DisplayLayout.Override.CellAppearance = appearance12;
            this.cbxPlazos.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cbxPlazos.DisplayLayout.Override.CellPadding = 0;
            appearance13.BackColor = System.Drawing.SystemColors.Control;
            appearance13.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance13.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance13.BorderColor = System.Drawing.SystemColors.Window;
            this.cbxPlazos.DisplayLayout.Override.GroupByRowAppearance = appearance13;
            appearance14.TextHAlignAsString = "Left";
            this.cbxPlazos.DisplayLayout.Override.HeaderAppearance = appearance14;
            this.cbxPlazos.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cbxPlazos.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            appearance15.BorderColor = System.Drawing.Color.Silver;
            this.cbxPlazos.DisplayLayout.Override.RowAppearance = appearance15;
            this.cbxPlazos.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance16.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cbxPlazos.DisplayLayout.Override.TemplateAddRowAppearance = appearance16;
            this.cbxPlazos.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cbxPlazos.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cbxPlazos.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cbxPlazos.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cbxPlazos.Location = new System.Drawing.Point(122, 110);
            this.cbxPlazos.Name = "cbxPlazos";
            this.cbxPlazos.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cbxPlazos.Size = new System.Drawing.Size(49, 22);
            this.cbxPlazos.TabIndex = 12;
            this.cbxPlazos.Visible = false;
            this.cbxPlazos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxPlazos_KeyDown);
            // 
            // cbxEmisorExtraF
            // 
            this.cbxEmisorExtraF.CheckedListSettings.CheckStateMember = "";
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            appearance17.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cbxEmisorExtraF.DisplayLayout.Appearance = appearance17;
            this.cbxEmisorExtraF.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cbxEmisorExtraF.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance18.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance18.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance18.BorderColor = System.Drawing.SystemColors.Window;
            this.cbxEmisorExtraF.DisplayLayout.GroupByBox.Appearance = appearance18;
            appearance19.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cbxEmisorExtraF.DisplayLayout.GroupByBox.BandLabelAppearance = appearance19;
            this.cbxEmisorExtraF.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance20.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance20.BackColor2 = System.Drawing.SystemColors.Control;
            appearance20.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance20.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cbxEmisorExtraF.DisplayLayout.GroupByBox.PromptAppearance = appearance20;
            this.cbxEmisorExtraF.DisplayLayout.MaxColScrollRegions = 1;
            this.cbxEmisorExtraF.DisplayLayout.MaxRowScrollRegions = 1;
            appearance21.BackColor = System.Drawing.SystemColors.Window;
            appearance21.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxEmisorExtraF.DisplayLayout.Override.ActiveCellAppearance = appearance21;
            appearance1.BackColor = System.Drawing.SystemColors.Highlight;
            appearance1.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cbxEmisorExtraF.DisplayLayout.Override.ActiveRowAppearance = appearance1;
            this.cbxEmisorExtraF.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cbxEmisorExtraF.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            this.cbxEmisorExtraF.DisplayLayout.Override.CardAreaAppearance = appearance2;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            appearance23.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cbxEmisorExtraF.DisplayLayout.Override.CellAppearance = appearance23;
            this.cbxEmisorExtraF.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cbxEmisorExtraF.DisplayLayout.Override.CellPadding = 0;
            appearance24.BackColor = System.Drawing.SystemColors.Control;
            appearance24.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance24.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance24.BorderColor = System.Drawing.SystemColors.Window;
            this.cbxEmisorExtraF.DisplayLayout.Override.GroupByRowAppearance = appearance24;
            appearance25.TextHAlignAsString = "Left";
            this.cbxEmisorExtraF.DisplayLayout.Override.HeaderAppearance = appearance25;
            this.cbxEmisorExtraF.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cbxEmisorExtraF.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.BorderColor = System.Drawing.Color.Silver;
            this.cbxEmisorExtraF.DisplayLayout.Override.RowAppearance = appearance26;
            this.cbxEmisorExtraF.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance27.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cbxEmisorExtraF.DisplayLayout.Override.TemplateAddRowAppearance = appearance27;
            this.cbxEmisorExtraF.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cbxEmisorExtraF.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cbxEmisorExtraF.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cbxEmisorExtraF.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cbxEmisorExtraF.Location = new System.Drawing.Point(122, 79);
            this.cbxEmisorExtraF.Name = "cbxEmisorExtraF";
            this.cbxEmisorExtraF.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cbxEmisorExtraF.Size = new System.Drawing.Size(170, 22);
            this.cbxEmisorExtraF.TabIndex = 11;
            this.cbxEmisorExtraF.Visible = false;
            this.cbxEmisorExtraF.ValueChanged += new System.EventHandler(this.cbxEmisorExtraF_ValueChanged);
            this.cbxEmisorExtraF.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxEmisorExtraF_KeyDown);
            // 
            // lblPlazos
            // 
            this.lblPlazos.Location = new System.Drawing.Point(9, 116);
            this.lblPlazos.Name = "lblPlazos";
            this.lblPlazos.Size = new System.Drawing.Size(108, 15);
            this.lblPlazos.TabIndex = 9;
            this.lblPlazos.Text = "Plazos (meses):";
            this.lblPlazos.Visible = false;
            // 
            // lblBancoEmisor
            // 
            this.lblBancoEmisor.Location = new System.Drawing.Point(8, 83);
            this.lblBancoEmisor.Name = "lblBancoEmisor";
            this.lblBancoEmisor.Size = new System.Drawing.Size(109, 15);
            this.lblBancoEmisor.TabIndex = 8;
            this.lblBancoEmisor.Text = "Banco Emisor:";
            this.lblBancoEmisor.Visible = false;
            // 
            // txtFormaPagoAntigua
            // 
            this.txtFormaPagoAntigua.Location = new System.Drawing.Point(123, 15);
            this.txtFormaPagoAntigua.Name = "txtFormaPagoAntigua";
            this.txtFormaPagoAntigua.ReadOnly = true;
            this.txtFormaPagoAntigua.Size = new System.Drawing.Size(169, 21);
            this.txtFormaPagoAntigua.TabIndex = 5;
            this.txtFormaPagoAntigua.ValueChanged += new System.EventHandler(this.txtFormaPagoAntigua_ValueChanged);
            // 
            // cmbFormaPagoNueva
            // 
            this.cmbFormaPagoNueva.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.cmbFormaPagoNueva.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem1.DataValue = 3;
            valueListItem1.DisplayText = "Tarjeta Crédito";
            valueListItem2.DataValue = 3;
            valueListItem2.DisplayText = "Tarjeta Débito";
            valueListItem3.DataValue = 1;
            valueListItem3.DisplayText = "Efectivo";
            valueListItem4.DataValue = 2;
            valueListItem4.DisplayText = "Cheque";
            valueListItem5.DataValue = 4;
            valueListItem5.DisplayText = "Extra Financiamiento";
            valueListItem6.DataValue = 5;
            valueListItem6.DisplayText = "CCP(Tarjeta)";
            valueListItem7.DataValue = 6;
            valueListItem7.DisplayText = "CCP(Efectivo)";
            this.cmbFormaPagoNueva.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6,
            valueListItem7});
            this.cmbFormaPagoNueva.Location = new System.Drawing.Point(123, 44);
            this.cmbFormaPagoNueva.Name = "cmbFormaPagoNueva";
            this.cmbFormaPagoNueva.Size = new System.Drawing.Size(169, 21);
            this.cmbFormaPagoNueva.TabIndex = 1;
            this.cmbFormaPagoNueva.ValueChanged += new System.EventHandler(this.cmbFormaPagoNueva_ValueChanged);
            this.cmbFormaPagoNueva.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbFormaPagoNueva_KeyDown);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(8, 50);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(126, 15);
            this.ultraLabel2.TabIndex = 6;
            this.ultraLabel2.Text = "Cambiar a:";
            // 
            // cmbFormaPagoAntigua
            // 
            this.cmbFormaPagoAntigua.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.cmbFormaPagoAntigua.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem8.DataValue = 1;
            valueListItem8.DisplayText = "Efectivo";
            valueListItem9.DataValue = 2;
            valueListItem9.DisplayText = "Cheque";
            valueListItem10.DataValue = 3;
            valueListItem10.DisplayText = "Tarjeta Crédito";
            valueListItem11.DataValue = 4;
            valueListItem11.DisplayText = "Extra Financiamiento";
            valueListItem12.DataValue = 5;
            valueListItem12.DisplayText = "CCP(Tarjeta)";
            valueListItem13.DataValue = 6;
            valueListItem13.DisplayText = "CCP(Efectivo)";
            this.cmbFormaPagoAntigua.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem8,
            valueListItem9,
            valueListItem10,
            valueListItem11,
            valueListItem12,
            valueListItem13});
            this.cmbFormaPagoAntigua.Location = new System.Drawing.Point(210, 15);
            this.cmbFormaPagoAntigua.Name = "cmbFormaPagoAntigua";
            this.cmbFormaPagoAntigua.ReadOnly = true;
            this.cmbFormaPagoAntigua.Size = new System.Drawing.Size(81, 21);
            this.cmbFormaPagoAntigua.TabIndex = 4;
            this.cmbFormaPagoAntigua.Visible = false;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(8, 21);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(126, 15);
            this.ultraLabel1.TabIndex = 6;
            this.ultraLabel1.Text = "Forma de Pago Actual:";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // frmCambiarFormaPago
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(321, 165);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximumSize = new System.Drawing.Size(337, 204);
            this.MinimumSize = new System.Drawing.Size(337, 145);
            this.Name = "frmCambiarFormaPago";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cambiar Forma de Pago";
            this.Activated += new System.EventHandler(this.frmCambiarFormaPago_Activated);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxPlazos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxEmisorExtraF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormaPagoAntigua)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFormaPagoNueva)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFormaPagoAntigua)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
