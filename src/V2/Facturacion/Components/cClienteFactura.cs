/*
 * Holds the customer section of an invoice: code, name, surname, attention, phones, fax, mobile
 * and e-mail, plus the customer and credit-account objects behind them. Enter moves focus from
 * name through surname, attention, both phones, fax and mobile to e-mail, and Enter on e-mail
 * raises LastControl; F4 in any editor raises Chain. A customer is loaded by the search dialog
 * after the surname is validated, or by the host through AsignarCliente, AsignarClienteCredito or
 * RecuperarCotizacion, and Clear puts the code back to 99X-99. The host must set Connection before
 * any handler or the Cliente and ClienteCredito getters run, since all database work goes through
 * pscConnection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Galnelin.Core;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
	/// <summary>
	/// Summary description for cClienteFactura.
	/// </summary>
	public class cClienteFactura : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel pFill;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCodigo;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private System.Windows.Forms.Panel pBottom;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtTelefono2;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtTelefono1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		/// <summary>
		/// Created in InitializeComponent and replaced through the Cotizacion setter.
		/// </summary>
		private Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion dsCotizacion1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAtencion;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtApellido;
		/// <summary>
		/// Public, unlike the other editors, so the host can reach the name editor directly.
		/// </summary>
		public Infragistics.Win.UltraWinEditors.UltraTextEditor txtNombre;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEMail;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtCelular;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtFax;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Assigned only through the Connection setter; every database call in this control uses
		/// it.
		/// </summary>
		private PgSqlConnection pscConnection;

		private bool esExenta;
		private bool esOrdenTrabajo;
		private Galnelin.Core.Sucursal soSucursal;
		private string sUser;
		private Galnelin.Core.Tools.TipoFacturacion tTipoFacturacion;
		private Galnelin.Core.Tools.TiposFactura tFactura;
		private Galnelin.Core.Tools.TiposPago tPago;
		/// <summary>
		/// Current customer and credit account; several handlers replace them with new objects, and
		/// the property getters create them on first read when still null.
		/// </summary>
		private Galnelin.Core.Cliente cCliente;
		private Galnelin.Core.ClienteCredito ccCliente;
		public cDetalleFactura cdFactura;
		/// <summary>
		/// Both filled from the credit account in AsignarClienteCredito and exposed by
		/// CodigoVendedor and DiazPlazo.
		/// </summary>
		private string xCodigoVendedor;
		private int xDiasPlazo;
		/// <summary>
		/// Special price list picked in txtApellido_Validated; txtNombre_Validated and each refusal
		/// along that path set it to 0.
		/// </summary>
		public int codigotipoprecio;
			
		public cClienteFactura()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Raised by Enter in the e-mail editor so the host can move past this control; Chain is
		/// raised by F4 in any editor.
		/// </summary>
		public event cHeaderFactura.LastControlHandler LastControl;

		public event cHeaderFactura.ChainHandler Chain;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			this.pFill = new System.Windows.Forms.Panel();
			this.txtAtencion = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this.txtApellido = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.txtNombre = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.txtCodigo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.pBottom = new System.Windows.Forms.Panel();
			this.txtEMail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
			this.txtCelular = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFax = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			this.txtTelefono2 = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.txtTelefono1 = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.dsCotizacion1 = new Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion();
			this.pFill.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtAtencion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtApellido)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombre)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCodigo)).BeginInit();
			this.pBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtEMail)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsCotizacion1)).BeginInit();
			this.SuspendLayout();
			// 
			// pFill
			// 
			this.pFill.Controls.Add(this.txtAtencion);
			this.pFill.Controls.Add(this.ultraLabel5);
			this.pFill.Controls.Add(this.txtApellido);
			this.pFill.Controls.Add(this.ultraLabel4);
			this.pFill.Controls.Add(this.txtNombre);
			this.pFill.Controls.Add(this.ultraLabel3);
			this.pFill.Controls.Add(this.txtCodigo);
			this.pFill.Controls.Add(this.ultraLabel1);
			this.pFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pFill.Location = new System.Drawing.Point(0, 0);
			this.pFill.Name = "pFill";
			this.pFill.Size = new System.Drawing.Size(800, 24);
			this.pFill.TabIndex = 0;
			// 
			// txtAtencion
			// 
			this.txtAtencion.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtAtencion.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtAtencion.Dock = System.Windows.Forms.DockStyle.Left;
			this.txtAtencion.Location = new System.Drawing.Point(648, 0);
			this.txtAtencion.Name = "txtAtencion";
			this.txtAtencion.Size = new System.Drawing.Size(148, 22);
			this.txtAtencion.TabIndex = 2;
			this.txtAtencion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAtencion_KeyDown);
			// 
			// ultraLabel5
			// 
			appearance1.TextHAlignAsString = "Right";
			appearance1.TextVAlignAsString = "Middle";
			this.ultraLabel5.Appearance = appearance1;
			this.ultraLabel5.Dock = System.Windows.Forms.DockStyle.Left;
			this.ultraLabel5.Location = new System.Drawing.Point(584, 0);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(64, 24);
			this.ultraLabel5.TabIndex = 6;
			this.ultraLabel5.Text = "Atención:";
			// 
			// txtApellido
			// 
			this.txtApellido.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtApellido.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtApellido.Dock = System.Windows.Forms.DockStyle.Left;
			this.txtApellido.Location = new System.Drawing.Point(424, 0);
			this.txtApellido.Name = "txtApellido";
			this.txtApellido.Size = new System.Drawing.Size(160, 22);
			this.txtApellido.TabIndex = 1;
			this.txtApellido.Validated += new System.EventHandler(this.txtApellido_Validated);
			this.txtApellido.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtApellido_KeyPress);
			this.txtApellido.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtApellido_KeyDown);
			// 
			// ultraLabel4
			// 
			appearance2.TextHAlignAsString = "Right";
			appearance2.TextVAlignAsString = "Middle";
			this.ultraLabel4.Appearance = appearance2;
			this.ultraLabel4.Dock = System.Windows.Forms.DockStyle.Left;
			this.ultraLabel4.Location = new System.Drawing.Point(360, 0);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(64, 24);
			this.ultraLabel4.TabIndex = 4;
			this.ultraLabel4.Text = "Apellido:";
			// 
			// txtNombre
			// 
			this.txtNombre.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtNombre.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtNombre.Dock = System.Windows.Forms.DockStyle.Left;
			this.txtNombre.Location = new System.Drawing.Point(200, 0);
			this.txtNombre.Name = "txtNombre";
			this.txtNombre.Size = new System.Drawing.Size(160, 22);
			this.txtNombre.TabIndex = 0;
			this.txtNombre.Validated += new System.EventHandler(this.txtNombre_Validated);
			this.txtNombre.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNombre_KeyDown);
			// 
			// ultraLabel3
			// 
			appearance3.TextHAlignAsString = "Right";
			appearance3.TextVAlignAsString = "Middle";
			this.ultraLabel3.Appearance = appearance3;
			this.ultraLabel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.ultraLabel3.Location = new System.Drawing.Point(136, 0);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(64, 24);
			this.ultraLabel3.TabIndex = 2;
			this.ultraLabel3.Text = "Nombre:";
			// 
			// txtCodigo
			// 
			this.txtCodigo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtCodigo.Dock = System.Windows.Forms.DockStyle.Left;
			this.txtCodigo.Location = new System.Drawing.Point(64, 0);
			this.txtCodigo.Name = "txtCodigo";
			this.txtCodigo.ReadOnly = true;
			this.txtCodigo.Size = new System.Drawing.Size(72, 22);
			this.txtCodigo.TabIndex = 1;
			this.txtCodigo.TabStop = false;
			this.txtCodigo.Text = "99X-99";
			// 
			// ultraLabel1
			// 
			appearance4.TextHAlignAsString = "Right";
			appearance4.TextVAlignAsString = "Middle";
			this.ultraLabel1.Appearance = appearance4;
			this.ultraLabel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.ultraLabel1.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(64, 24);
			this.ultraLabel1.TabIndex = 0;
			this.ultraLabel1.Text = "Código:";
			// 
			// pBottom
			// 
			this.pBottom.Controls.Add(this.txtEMail);
			this.pBottom.Controls.Add(this.ultraLabel8);
			this.pBottom.Controls.Add(this.txtCelular);
			this.pBottom.Controls.Add(this.ultraLabel7);
			this.pBottom.Controls.Add(this.txtFax);
			this.pBottom.Controls.Add(this.ultraLabel6);
			this.pBottom.Controls.Add(this.txtTelefono2);
			this.pBottom.Controls.Add(this.txtTelefono1);
			this.pBottom.Controls.Add(this.ultraLabel2);
			this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pBottom.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pBottom.Location = new System.Drawing.Point(0, 24);
			this.pBottom.Name = "pBottom";
			this.pBottom.Size = new System.Drawing.Size(800, 24);
			this.pBottom.TabIndex = 1;
			// 
			// txtEMail
			// 
			this.txtEMail.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtEMail.Dock = System.Windows.Forms.DockStyle.Left;
			this.txtEMail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtEMail.Location = new System.Drawing.Point(648, 0);
			this.txtEMail.Name = "txtEMail";
			this.txtEMail.Size = new System.Drawing.Size(148, 22);
			this.txtEMail.TabIndex = 7;
			this.txtEMail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEMail_KeyDown);
			// 
			// ultraLabel8
			// 
			appearance5.TextHAlignAsString = "Right";
			appearance5.TextVAlignAsString = "Middle";
			this.ultraLabel8.Appearance = appearance5;
			this.ultraLabel8.Dock = System.Windows.Forms.DockStyle.Left;
			this.ultraLabel8.Location = new System.Drawing.Point(584, 0);
			this.ultraLabel8.Name = "ultraLabel8";
			this.ultraLabel8.Size = new System.Drawing.Size(64, 24);
			this.ultraLabel8.TabIndex = 8;
			this.ultraLabel8.Text = "eMail:";
			// 
			// txtCelular
			// 
			this.txtCelular.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtCelular.Dock = System.Windows.Forms.DockStyle.Left;
			this.txtCelular.Location = new System.Drawing.Point(488, 0);
			this.txtCelular.Name = "txtCelular";
			this.txtCelular.Size = new System.Drawing.Size(96, 21);
			this.txtCelular.TabIndex = 6;
			this.txtCelular.Text = "()-";
			this.txtCelular.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCelular_KeyDown);
			// 
			// ultraLabel7
			// 
			appearance6.TextHAlignAsString = "Right";
			appearance6.TextVAlignAsString = "Middle";
			this.ultraLabel7.Appearance = appearance6;
			this.ultraLabel7.Dock = System.Windows.Forms.DockStyle.Left;
			this.ultraLabel7.Location = new System.Drawing.Point(424, 0);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new System.Drawing.Size(64, 24);
			this.ultraLabel7.TabIndex = 6;
			this.ultraLabel7.Text = "Celular:";
			// 
			// txtFax
			// 
			this.txtFax.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtFax.Dock = System.Windows.Forms.DockStyle.Left;
			this.txtFax.Location = new System.Drawing.Point(328, 0);
			this.txtFax.Name = "txtFax";
			this.txtFax.Size = new System.Drawing.Size(96, 21);
			this.txtFax.TabIndex = 5;
			this.txtFax.Text = "()-";
			this.txtFax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFax_KeyDown);
			// 
			// ultraLabel6
			// 
			appearance7.TextHAlignAsString = "Right";
			appearance7.TextVAlignAsString = "Middle";
			this.ultraLabel6.Appearance = appearance7;
			this.ultraLabel6.Dock = System.Windows.Forms.DockStyle.Left;
			this.ultraLabel6.Location = new System.Drawing.Point(264, 0);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(64, 24);
			this.ultraLabel6.TabIndex = 4;
			this.ultraLabel6.Text = "Fax:";
			// 
			// txtTelefono2
			// 
			this.txtTelefono2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtTelefono2.Dock = System.Windows.Forms.DockStyle.Left;
			this.txtTelefono2.Location = new System.Drawing.Point(164, 0);
			this.txtTelefono2.Name = "txtTelefono2";
			this.txtTelefono2.Size = new System.Drawing.Size(100, 21);
			this.txtTelefono2.TabIndex = 4;
			this.txtTelefono2.Text = "()-";
			this.txtTelefono2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTelefono2_KeyDown);
			// 
			// txtTelefono1
			// 
			this.txtTelefono1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
			this.txtTelefono1.Dock = System.Windows.Forms.DockStyle.Left;
			this.txtTelefono1.Location = new System.Drawing.Point(64, 0);
			this.txtTelefono1.Name = "txtTelefono1";
			this.txtTelefono1.Size = new System.Drawing.Size(100, 21);
			this.txtTelefono1.TabIndex = 3;
			this.txtTelefono1.Text = "()-";
			this.txtTelefono1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTelefono1_KeyDown);
			// 
			// ultraLabel2
			// 
			appearance8.TextHAlignAsString = "Right";
			appearance8.TextVAlignAsString = "Middle";
			this.ultraLabel2.Appearance = appearance8;
			this.ultraLabel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.ultraLabel2.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(64, 24);
			this.ultraLabel2.TabIndex = 1;
			this.ultraLabel2.Text = "Telefonos:";
			// 
			// dsCotizacion1
			// 
			this.dsCotizacion1.DataSetName = "dsCotizacion";
			this.dsCotizacion1.Locale = new System.Globalization.CultureInfo("en-US");
			this.dsCotizacion1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// cClienteFactura
			// 
			this.Controls.Add(this.pFill);
			this.Controls.Add(this.pBottom);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "cClienteFactura";
			this.Size = new System.Drawing.Size(800, 48);
			this.pFill.ResumeLayout(false);
			this.pFill.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtAtencion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtApellido)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNombre)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCodigo)).EndInit();
			this.pBottom.ResumeLayout(false);
			this.pBottom.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtEMail)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsCotizacion1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void txtNombre_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Runs before the key test, so any key pressed in the name editor opens the
			// connection.
			if(pscConnection.State != ConnectionState.Open)
				pscConnection.Open();

			if (e.KeyCode == Keys.Return)
			{
				// Enter discards any loaded customer and credit account by creating new empty
				// objects; the return keeps the F4 test from running.
				ccCliente = new Galnelin.Core.ClienteCredito(pscConnection);
				cCliente = new Galnelin.Core.Cliente(pscConnection);

				txtApellido.Focus();
				return;
			}
			if (e.KeyCode == Keys.F4)
			{
				OnF4();
			}
		}

		private void txtApellido_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Same connection check as the name editor, so typing the surname also opens it.
			if(pscConnection.State != ConnectionState.Open)
				pscConnection.Open();

			if (e.KeyCode == Keys.Return)
			{
				txtAtencion.Focus();
				return;
			}
			if (e.KeyCode == Keys.F4)
			{
				OnF4();
			}
		}

		private void txtAtencion_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// From here on the handlers do not open the connection; they only move focus on Enter
			// and raise Chain on F4.
			if (e.KeyCode == Keys.Return)
			{
				txtTelefono1.Focus();
				return;
			}
			if (e.KeyCode == Keys.F4)
			{
				OnF4();
			}
		}

		private void txtTelefono1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				txtTelefono2.Focus();
				return;
			}
			if (e.KeyCode == Keys.F4)
			{
				OnF4();
			}
		}

		private void txtTelefono2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				txtFax.Focus();
				return;
			}
			if (e.KeyCode == Keys.F4)
			{
				OnF4();
			}
		}

		private void txtFax_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				txtCelular.Focus();
				return;
			}
			if (e.KeyCode == Keys.F4)
			{
				OnF4();
			}
		}

		private void txtCelular_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				txtEMail.Focus();
				return;
			}
			if (e.KeyCode == Keys.F4)
			{
				OnF4();
			}
		}

		private void txtEMail_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Last editor in the chain: Enter hands control back to the host instead of moving
			// focus.
			if (e.KeyCode == Keys.Return)
			{
				OnLastControl();
				return;
			}
			if (e.KeyCode == Keys.F4)
			{
				OnF4();
			}
		}

		public void txtNombre_Validated(object sender, System.EventArgs e)
		{
			// A name that is only spaces counts as empty, so it shows the error and keeps focus on
			// the name editor.
			if(txtNombre.Text.Trim() != "")
			{
				cCliente = new Galnelin.Core.Cliente(pscConnection);
				ccCliente = new Galnelin.Core.ClienteCredito(pscConnection);
			
				// A non-blank name loads the record with code 99X-99, shows that code and clears
				// the price list.
				cCliente.RecuperarRegistro("99X-99");
				txtCodigo.Text = "99X-99";
				codigotipoprecio = 0;
			}
			else
			{
				AlertasSistema.Error("Debe ingresar el nombre del cliente.");
				txtNombre.Focus();
			}
		}

		private void txtApellido_Validated(object sender, System.EventArgs e)
		{
			// Searches with name and surname joined by a space, e.g. "ANA" and "RUIZ" give "ANA
			// RUIZ"; the dialog is shown only when the search found rows.
			Galnelin.Bodega.V2.Busqueda.frmBusquedaCodigo oBuscarCodigo = new Galnelin.Bodega.V2.Busqueda.frmBusquedaCodigo(pscConnection, soSucursal, 3, sUser, txtNombre.Text + " " + txtApellido.Text, null);

			if (oBuscarCodigo.Rows > 0)
			{
				// If the dialog is cancelled, the code, customer and price list stay as they were.
				if (oBuscarCodigo.ShowDialog(this) == DialogResult.OK)
				{
					txtCodigo.Text = oBuscarCodigo.Codigo;
					cCliente = new Galnelin.Core.Cliente(pscConnection);
					cCliente.RecuperarRegistro(oBuscarCodigo.Codigo);
					txtNombre.Text = cCliente.PrimerNombre;
					txtApellido.Text = cCliente.PrimerApellido;
					// Disabling both editors stops their Validated handlers from replacing the
					// chosen customer later.
					txtNombre.Enabled = false;
					txtApellido.Enabled = false;
					PgSqlCommand sqlLlave = new PgSqlCommand("select cliente from public.tipo_precio where cliente = :codigo", pscConnection);
					sqlLlave.Parameters.Add("codigo", PgSqlType.Char).Value = oBuscarCodigo.Codigo;

					// ExecuteScalar returns null when public.tipo_precio has no row for the code,
					// so the special-price path runs only for customers listed there.
					if (sqlLlave.ExecuteScalar() != null)
					{
						// Three prompts in turn; a No, a failed user check or a cancelled list
						// choice each leave codigotipoprecio at 0.
						if (AlertasSistema.Question(
							"Este Cliente tiene una lista de precios especiales !!!!\n"
							+ "Usted no tiene permisos para dar precios especiales!!!\n "
							+ "Desea ingresar clave?") == DialogResult.Yes)
						{
							frmValidarUsuario oValidarUsuario = new frmValidarUsuario(pscConnection);
							if (oValidarUsuario.ShowDialog() == DialogResult.OK)
							{
								frmSeleccionarListaPreciosEspeciales ofrmListaPreciosEspeciales = new frmSeleccionarListaPreciosEspeciales(pscConnection, oBuscarCodigo.Codigo);
								if (ofrmListaPreciosEspeciales.ShowDialog() == DialogResult.OK)
								{
									// The selected combo value becomes the list number used by the
									// host.
									codigotipoprecio = System.Convert.ToInt32(ofrmListaPreciosEspeciales.cmblista.Value);
								}
								else
								{
									codigotipoprecio = 0;
								}
							}
							else
							{
								codigotipoprecio = 0;
							}
						}
						else
						{
							codigotipoprecio = 0;
						}
					}
				}
			}
			else
			{
				// With no search hits the code falls back to 99X-99 while the typed name and
				// surname stay.
				txtCodigo.Text = "99X-99";
			}
		}

		#region Properties

		public Galnelin.Core.Cliente Cliente
		{
			get
			{
				// On first read, creates the customer and loads 99X-99, so callers get a loaded
				// record even if no handler ran.
				if (this.cCliente == null)
				{
					this.cCliente = new Galnelin.Core.Cliente(pscConnection);
					cCliente.RecuperarRegistro("99X-99");
				}
				return this.cCliente;
			}
		}

		public Galnelin.Core.ClienteCredito ClienteCredito
		{
			get
			{
				// Unlike Cliente, creates an empty credit object without loading any record.
				if (this.ccCliente == null)
				{
					this.ccCliente = new Galnelin.Core.ClienteCredito(pscConnection);
				}
				return this.ccCliente;
			}
		}

		public string CodigoCliente
		{
			get
			{
			 // Reads the editor, so it returns 99X-99, a customer code, or a credit account number
			 // after AsignarClienteCredito.
			 return this.txtCodigo.Text;
			}
			set
			{
				this.txtCodigo.Text = value;
			}
		}

		public string Telefono2
		{
			get
			{
				return this.txtTelefono2.Text;
			}
			set
			{
				this.txtTelefono2.Text = value;
			}
		}

		public string Telefono1
		{
			get
			{
				return this.txtTelefono1.Text;
			}
			set
			{
				this.txtTelefono1.Text = value;
			}
		}

		public string CodigoVendedor
		{
			get
			{
				return this.xCodigoVendedor;
			}
			set
			{
				this.xCodigoVendedor = value;
			}
		}

		public int DiazPlazo
		{
			get
			{
				// 0 when the credit account had no value, otherwise the account's days.
				return this.xDiasPlazo;
			}
			set
			{
				this.xDiasPlazo = value;
			}
		}
        
		public string Atencion
		{
			get
			{
				return this.txtAtencion.Text;
			}
			set
			{
				this.txtAtencion.Text = value;
			}
		}
		public string Apellido
		{
			get
			{
				return this.txtApellido.Text;
			}
			set
			{
				this.txtApellido.Text = value;
			}
		}

		public string Nombre
		{
			get
			{
				return this.txtNombre.Text;
			}
			set
			{
				this.txtNombre.Text = value;
			}
		}

		public string EMail
		{
			get
			{
				return this.txtEMail.Text;
			}
			set
			{
				this.txtEMail.Text = value;
			}
		}

		public string Celular
		{
			get
			{
				return this.txtCelular.Text;
			}
			set
			{
				this.txtCelular.Text = value;
			}
		}

		public string Fax
		{
			get
			{
				return this.txtFax.Text;
			}
			set
			{
				this.txtFax.Text = value;
			}
		}

		public bool EsExenta
		{
			get
			{
				return this.esExenta;
			}
			set
			{
				this.esExenta = value;
			}
		}

		public bool EsOrdenTrabajo
		{
			get
			{
				return this.esOrdenTrabajo;
			}
			set
			{
				this.esOrdenTrabajo = value;
			}
		}

		/// <summary>
		/// Write-only setters; the host supplies these values and this code only stores them.
		/// </summary>
		public PgSqlConnection Connection
		{
			set
			{
				this.pscConnection = value;
			}
		}

		public Galnelin.Core.Sucursal Sucursal
		{
			set
			{
				this.soSucursal = value;
			}
		}

		public string User
		{
			set
			{
				this.sUser = value;
			}
		}

		public Galnelin.Core.Tools.TipoFacturacion TipoFacturacion
		{
			set
			{
				this.tTipoFacturacion = value;
			}
		}

		public Galnelin.Core.Tools.TiposPago TipoPago
		{
			set
			{
				this.tPago = value;
			}
		}

		public Galnelin.Core.Tools.TiposFactura TipoFactura
		{
			set
			{
				// Compares the old value before overwriting it: only a change from Credito to
				// Cotizacion resets the customer to 99X-99 and re-enables name and surname.
				if(this.tFactura == Galnelin.Core.Tools.TiposFactura.Credito
					&& value == Galnelin.Core.Tools.TiposFactura.Cotizacion)
				{
					cCliente = new Galnelin.Core.Cliente(pscConnection);
					cCliente.RecuperarRegistro("99X-99");
				
					ccCliente = new Galnelin.Core.ClienteCredito(pscConnection);
					txtCodigo.Text = "99X-99";
					txtNombre.Enabled = true;
					txtApellido.Enabled = true;
				}
				this.tFactura = value;
			}
		}

		public Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion Cotizacion
		{
			set
			{
				this.dsCotizacion1 = value;
			}
		}
		#endregion

		#region Events

		protected virtual void OnLastControl()
		{
			// With no subscribers nothing happens; the same holds for Chain in OnF4.
			if (LastControl != null)
				LastControl();
		}

		protected virtual void OnF4()
		{
			if (Chain != null)
				Chain();
		}

		#endregion

		#region Methods

		public void AsignarCliente(string sCliente)
		{
			cCliente = new Galnelin.Core.Cliente(pscConnection);

			// Throws before any editor changes, so on failure the editors keep their previous
			// values while cCliente already holds the new object.
			if (cCliente.RecuperarRegistro(sCliente) == false)
			{
				throw new ApplicationException("No se pudo recuperar el cliente.\n" + cCliente.Message);
			}

			this.txtCodigo.Text = cCliente.CodigoCliente;
			// First and second names joined by a space; an empty second name leaves a trailing
			// space, e.g. "ANA ".
			this.txtNombre.Text = cCliente.PrimerNombre + " " + cCliente.SegundoNombre;
			this.txtApellido.Text = cCliente.PrimerApellido + " " + cCliente.SegundoApellido;
			this.txtTelefono1.Text = cCliente.Telefono1;
			this.txtTelefono2.Text = cCliente.Telefono2;
			this.txtFax.Text = cCliente.Fax;
			this.txtCelular.Text = cCliente.Telefono3;

			txtNombre.Enabled = false;
			txtApellido.Enabled = false;
		}

		public void AsignarClienteCredito(string sCuentaCredito)
		{
			Galnelin.Core.ClienteCredito ccCredito = new Galnelin.Core.ClienteCredito(pscConnection);
			cCliente = new Galnelin.Core.Cliente(pscConnection);

			// Both lookups must succeed; if the account lookup fails, the customer lookup is
			// skipped.
			if (ccCredito.RecuperarRegistro(sCuentaCredito) == false
				|| cCliente.RecuperarRegistro(ccCredito.CodigoCliente) == false)
			{
				throw new ApplicationException("No se pudo recuperar la cuenta credito.\n" + ccCredito.Message);
			}

			// The code editor shows the credit account number, and the surname editor is not
			// written.
			this.txtCodigo.Text = ccCredito.CuentaCredito;
			this.txtNombre.Text = ccCredito.Nombre;
			this.txtTelefono1.Text = ccCredito.Telefono1;
			this.txtTelefono2.Text = ccCredito.Telefono2;
			this.txtFax.Text = ccCredito.Fax;
			this.txtCelular.Text = ccCredito.Telefono3;
			xCodigoVendedor = ccCredito.CodigoVendedor;
			// A DBNull value for the days is stored as 0.
			if (Convert.IsDBNull(ccCredito.DiasPlazo))
			{
				xDiasPlazo = 0;
			}
			else
			{
				xDiasPlazo = ccCredito.DiasPlazo;
			}

			txtNombre.Enabled = false;
			txtApellido.Enabled = false;

			// Assigned only after both lookups succeed, so a thrown error leaves the previous
			// credit account in place.
			this.ccCliente = ccCredito;
		}

		public void Clear()
		{
			// Only the editors are reset; cCliente, ccCliente, codigotipoprecio and the seller
			// fields keep their values.
			this.txtCodigo.Text = "99X-99";
			this.txtNombre.Text = "";
			this.txtApellido.Text = "";
			this.txtAtencion.Text = "";
			this.txtTelefono1.Text = "";
			this.txtTelefono2.Text = "";
			this.txtFax.Text = "";
			this.txtCelular.Text = "";
			this.txtEMail.Text = "";

			txtNombre.Enabled = true;
			txtApellido.Enabled = true;
		}

		public bool IsOk(ref string sMessage)
		{
			// Checks only the name; on failure it appends its line to sMessage, so several checks
			// can collect messages in one string.
			if (txtNombre.Text.Trim() == "")
			{
				sMessage += "No se ha ingresado ningun cliente.\n";
				return false;
			}

			return true;
		}

		public void RecuperarCotizacion(Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion dCotizacion)
		{
			// Reads only the first quote row, so the dataset must hold at least one. A non-blank
			// credit account takes precedence over the customer code.
			if (!dCotizacion.cotizaciones[0].IscuentacreditoNull()
				&& dCotizacion.cotizaciones[0].cuentacredito.Trim() != "")
			{
				try
				{
					this.AsignarClienteCredito(dCotizacion.cotizaciones[0].cuentacredito);
				}
				catch (System.ApplicationException exC)
				{
					// Load errors are shown and not rethrown, so the editors keep what they held
					// before.
					AlertasSistema.Error(exC.Message);
				}
			}
			else if (dCotizacion.cotizaciones[0].codigocliente.Trim() != "99X-99")
			{
				try
				{
					this.AsignarCliente(dCotizacion.cotizaciones[0].codigocliente);
				}
				catch (System.ApplicationException exC)
				{
					AlertasSistema.Error(exC.Message);
				}
			}
			else
			{
				// For code 99X-99 the stored name and phones are copied as saved; the surname,
				// attention and e-mail editors are not touched.
				this.txtCodigo.Text = dCotizacion.cotizaciones[0].codigocliente;
				this.txtNombre.Text = dCotizacion.cotizaciones[0].nombrecliente;
				this.txtTelefono1.Text = dCotizacion.cotizaciones[0].telefono1;
				this.txtTelefono2.Text = dCotizacion.cotizaciones[0].telefono2;
				this.txtFax.Text = dCotizacion.cotizaciones[0].fax;
				this.txtCelular.Text = dCotizacion.cotizaciones[0].celular;
			}
		}
		#endregion

		private void txtApellido_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{

		}
	}
}
