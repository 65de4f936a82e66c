/*
 * Lets the user search the invoices or quotations of one branch and pick one. The typed text is
 * split on spaces into LIKE filters, and RecuperarDocumentos runs the query into dtTabla. The rows
 * are then copied into the list view and into three ArrayLists kept in the same order. On OK, the
 * selected row's index reads those lists into sNumero, sCodigoCliente and sCuentaCredito, which
 * the caller reads through the public properties once the form has closed. The connection is
 * either borrowed from the caller or taken from a pool and returned in Dispose.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Galnelin.Core;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega
{
	/// <summary>
	/// Descripción breve de frmRecuperacionDocumento.
	/// </summary>
	public class frmRecuperacionDocumento : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListView lvCotizaciones;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCadena;
		private Infragistics.Win.Misc.UltraButton cmdOk;
		private Infragistics.Win.Misc.UltraButton cmdCancelar;
		private System.Windows.Forms.ImageList ilImagenes;
		private Infragistics.Win.Misc.UltraButton cmdBuscar;
		private System.ComponentModel.IContainer components;

		private Galnelin.Core.ConnectionPool cpPool;
		/// <summary>
		/// True only when the connection came from cpPool; Dispose then returns it to the pool,
		/// while a caller-supplied connection is left to the caller.
		/// </summary>
		private bool usaPool;

		private PgSqlConnection pscConnection;
		private Galnelin.Core.Sucursal sSucursal;
		/// <summary>
		/// Chooses the facturas or cotizaciones table and the matching number column, in both the
		/// search filter and the query.
		/// </summary>
		private bool bEsFactura;

		private System.Data.DataTable dtTabla;

		/// <summary>
		/// alNumeros, alCodigosClientes and alCuentasCredito run parallel to the list view items:
		/// entry i of each list belongs to item i, which cmdOk_Click relies on.
		/// </summary>
		private System.Collections.ArrayList alNumeros;

		private System.Collections.ArrayList alCodigosClientes;
		private System.Collections.ArrayList alCuentasCredito;

		/// <summary>
		/// Result fields read through the properties; they are set by cmdOk_Click and reset to
		/// empty when OK is pressed with nothing selected.
		/// </summary>
		private String sNumero;
		private String sCodigoCliente;
		private string sCuentaCredito;
		/// <summary>
		/// Uses the caller's connection without taking ownership, and loads the branch record for
		/// psSucursal so that its NumSucursal can filter the queries.
		/// </summary>
		public frmRecuperacionDocumento(PgSqlConnection ppscConnection, String psSucursal, bool pbEsFactura)
		{
			InitializeComponent();

			pscConnection = ppscConnection;
			usaPool = false;
			
			sSucursal = new Sucursal(pscConnection);
			sSucursal.RecuperarRegistro(psSucursal);

			bEsFactura = pbEsFactura;

			dtTabla = new System.Data.DataTable("Documentos");
			dtTabla.Columns.Add("numerodocumento", typeof(System.String));
			dtTabla.Columns.Add("codigocliente", typeof(System.String));
			dtTabla.Columns.Add("cuentacredito", typeof(System.String));
			dtTabla.Columns.Add("nombrecliente", typeof(System.String));
			dtTabla.Columns.Add("fechaemision", typeof(System.String));

			alNumeros = new System.Collections.ArrayList();
			alCodigosClientes = new System.Collections.ArrayList();
			alCuentasCredito = new System.Collections.ArrayList();

			sNumero = "";
			sCodigoCliente = "";
			sCuentaCredito = "";

			lvCotizaciones.Columns.Add("No.Documento" , 90, HorizontalAlignment.Left);
			lvCotizaciones.Columns.Add("Cod.Cliente"  , 80, HorizontalAlignment.Center);
			lvCotizaciones.Columns.Add("Cta.Crédito"  , 80, HorizontalAlignment.Center);
			lvCotizaciones.Columns.Add("Nombre"       , 250, HorizontalAlignment.Left);
			lvCotizaciones.Columns.Add("Fecha"        , 135, HorizontalAlignment.Center);

			lvCotizaciones.View = View.Details;

			if(pbEsFactura)
				this.Text = "Recuperación de Facturas";
			else
				this.Text = "Recuperación de Cotización";
		}

		/// <summary>
		/// Same setup as the other constructor, but opens its own connection from the pool keyed by
		/// the connection string and sets usaPool so that Dispose gives it back.
		/// </summary>
		public frmRecuperacionDocumento(string pConnection, String psSucursal, bool pbEsFactura)
		{
			InitializeComponent();
			cpPool = Galnelin.Core.ConnectionPool.InstanceOf(pConnection);
			pscConnection = cpPool.Open();
			usaPool = true;

			sSucursal = new Sucursal(pscConnection);
			sSucursal.RecuperarRegistro(psSucursal);

			bEsFactura = pbEsFactura;

			dtTabla = new System.Data.DataTable("Documentos");
			dtTabla.Columns.Add("numerodocumento", typeof(System.String));
			dtTabla.Columns.Add("codigocliente", typeof(System.String));
			dtTabla.Columns.Add("cuentacredito", typeof(System.String));
			dtTabla.Columns.Add("nombrecliente", typeof(System.String));
			dtTabla.Columns.Add("fechaemision", typeof(System.String));

			alNumeros = new System.Collections.ArrayList();
			alCodigosClientes = new System.Collections.ArrayList();
			alCuentasCredito = new System.Collections.ArrayList();

			sNumero = "";
			sCodigoCliente = "";
			sCuentaCredito = "";

			lvCotizaciones.Columns.Add("No.Documento" , 90, HorizontalAlignment.Left);
			lvCotizaciones.Columns.Add("Cod.Cliente"  , 80, HorizontalAlignment.Center);
			lvCotizaciones.Columns.Add("Cta.Crédito"  , 80, HorizontalAlignment.Center);
			lvCotizaciones.Columns.Add("Nombre"       , 250, HorizontalAlignment.Left);
			lvCotizaciones.Columns.Add("Fecha"        , 135, HorizontalAlignment.Center);

			lvCotizaciones.View = View.Details;

			if(pbEsFactura)
				this.Text = "Recuperación de Facturas";
			else
				this.Text = "Recuperación de Cotización";
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Returns the pooled connection before the components are disposed; this also runs
			// when disposing is false.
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
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmRecuperacionDocumento));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cmdBuscar = new Infragistics.Win.Misc.UltraButton();
			this.ilImagenes = new System.Windows.Forms.ImageList(this.components);
			this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
			this.cmdOk = new Infragistics.Win.Misc.UltraButton();
			this.lvCotizaciones = new System.Windows.Forms.ListView();
			this.txtCadena = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtCadena)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cmdBuscar);
			this.groupBox1.Controls.Add(this.cmdCancelar);
			this.groupBox1.Controls.Add(this.cmdOk);
			this.groupBox1.Controls.Add(this.lvCotizaciones);
			this.groupBox1.Controls.Add(this.txtCadena);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.ForeColor = System.Drawing.Color.Black;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(670, 452);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Ingrese los datos correspondientes al documento que desea recuperar:";
			// 
			// cmdBuscar
			// 
			appearance11.Image = 2;
			appearance11.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.cmdBuscar.Appearance = appearance11;
			this.cmdBuscar.ImageList = this.ilImagenes;
			this.cmdBuscar.Location = new System.Drawing.Point(304, 16);
			this.cmdBuscar.Name = "cmdBuscar";
			this.cmdBuscar.Size = new System.Drawing.Size(96, 32);
			this.cmdBuscar.TabIndex = 1;
			this.cmdBuscar.Text = "Buscar (F4)";
			this.cmdBuscar.Click += new System.EventHandler(this.cmdBuscar_Click);
			// 
			// ilImagenes
			// 
			this.ilImagenes.ImageSize = new System.Drawing.Size(16, 16);
			this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
			this.ilImagenes.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// cmdCancelar
			// 
			appearance1.Image = 1;
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance1.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdCancelar.Appearance = appearance1;
			this.cmdCancelar.ImageList = this.ilImagenes;
			this.cmdCancelar.Location = new System.Drawing.Point(564, 404);
			this.cmdCancelar.Name = "cmdCancelar";
			this.cmdCancelar.Size = new System.Drawing.Size(96, 40);
			this.cmdCancelar.TabIndex = 4;
			this.cmdCancelar.Text = "Cancelar (Esc)";
			this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
			// 
			// cmdOk
			// 
			appearance.Image = 0;
			appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance.ImageVAlign = Infragistics.Win.VAlign.Top;
			this.cmdOk.Appearance = appearance;
			this.cmdOk.ImageList = this.ilImagenes;
			this.cmdOk.Location = new System.Drawing.Point(460, 404);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(96, 40);
			this.cmdOk.TabIndex = 3;
			this.cmdOk.Text = "OK (Enter)";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// lvCotizaciones
			// 
			this.lvCotizaciones.FullRowSelect = true;
			this.lvCotizaciones.Location = new System.Drawing.Point(8, 56);
			this.lvCotizaciones.MultiSelect = false;
			this.lvCotizaciones.Name = "lvCotizaciones";
			this.lvCotizaciones.Size = new System.Drawing.Size(648, 344);
			this.lvCotizaciones.TabIndex = 2;
			// 
			// txtCadena
			// 
			this.txtCadena.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
			this.txtCadena.Location = new System.Drawing.Point(8, 24);
			this.txtCadena.Name = "txtCadena";
			this.txtCadena.Size = new System.Drawing.Size(280, 22);
			this.txtCadena.TabIndex = 0;
			// 
			// frmRecuperacionDocumento
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(670, 452);
			this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRecuperacionDocumento";
			this.Text = "Recuperación de Documento";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmRecuperacionCotizacion_KeyDown);
			this.Load += new System.EventHandler(this.frmRecuperacionCotizacion_Load);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtCadena)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public String NumeroSeleccionado
		{
			get { return sNumero; }
		}

		public String CodigoCliente
		{
			get { return sCodigoCliente; }
		}

		public string CuentaCredito
		{
			get { return sCuentaCredito; }
		}

		/// <summary>
		/// Refills dtTabla with the branch's documents, ordered by number. psFiltro is appended
		/// after the sucursal condition, so it must be empty or start with " AND ". It may refer
		/// only to :valor0 through :valorN-1, which are bound here from palValores in order.
		/// </summary>
		private void RecuperarDocumentos(PgSqlConnection ppscConnection, String psSucursal, bool pbEsFactura, String psFiltro, System.Collections.ArrayList palValores)
		{
			dtTabla.Clear();

			String sComando;
			if(pbEsFactura)
				sComando = "SELECT fact.numerofactura, fact.codigocliente, fact.cuentacredito, fact.nombrecliente, fact.fechaemision " +
					"FROM facturas as fact WHERE sucursal = :sucursal " + psFiltro + " ORDER BY fact.numerofactura";
			else
				sComando = "SELECT cot.numerocotizacion, cot.codigocliente, cot.cuentacredito, cot.nombrecliente, cot.fechaemision " +
					"FROM cotizaciones as cot WHERE sucursal = :sucursal " + psFiltro + " ORDER BY cot.numerocotizacion";

			PgSqlCommand myCommand = new PgSqlCommand(sComando, ppscConnection);
			myCommand.Parameters.Add("sucursal", PgSqlType.Char).Value = psSucursal;
			// The names valor0, valor1 and so on must match the placeholders that
			// txtCadena_ValueChanged builds from alValores.Count.
			for(int i = 0; i < palValores.Count; i++)
				myCommand.Parameters.Add("valor" + i.ToString(), PgSqlType.VarChar).Value = palValores[i];

			bool bOpened = false;

			try
			{
				// Opens the connection only if it is not already open, and remembers doing so, so
				// that an already open shared connection stays open afterwards.
				if(ppscConnection.State != System.Data.ConnectionState.Open)
				{
					ppscConnection.Open();
					bOpened = true;
				}

				PgSqlDataReader dr = myCommand.ExecuteReader();

				while(dr.Read())
				{
					DataRow myRow = dtTabla.NewRow();

					myRow["numerodocumento"] = dr.GetString(0);

                    myRow["codigocliente"] = dr.GetString(1);

					myRow["cuentacredito"] = dr.GetString(2);

                    myRow["nombrecliente"] = dr.GetString(3);

					// The date is stored as text in the current culture's default format, and that
					// text is what the list shows.
					myRow["fechaemision"] = dr.GetDateTime(4).ToString();

					dtTabla.Rows.Add(myRow);
				}

				dr.Close();
			}
			catch(Exception e)
			{
				// Any database or read error comes out as a GalnelinException carrying only the
				// message.
				throw new GalnelinException(e.Message);
			}

			// Reached only when no exception was thrown.
			if(bOpened)
			{
				ppscConnection.Close();
			}
		}

		private void frmRecuperacionCotizacion_Load(object sender, System.EventArgs e)
		{
		}

		private void frmRecuperacionCotizacion_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// These keys work anywhere in the form because KeyPreview is set in
			// InitializeComponent.
			if(e.KeyCode == Keys.Return)
				cmdOk_Click(sender, e);
			else if(e.KeyCode == Keys.Escape)
				cmdCancelar_Click(sender, e);
			else if(e.KeyCode == Keys.F4)
				cmdBuscar_Click(sender,e);
		}

		/// <summary>
		/// Rebuilds the search. Each space-separated word becomes one parenthesised OR group over
		/// five columns, and the groups are joined with AND, so every word must appear in some
		/// column. For example, "ana 15" gives ( ... LIKE :valor0 ... ) AND ( ... LIKE :valor1 ...
		/// ) with the values "%ana%" and "%15%".
		/// </summary>
		private void txtCadena_ValueChanged(object sender, System.EventArgs e)
		{
			// Cleared together with the list view so that the indexes stay aligned.
			alNumeros.Clear();
			alCodigosClientes.Clear();
			alCuentasCredito.Clear();

			lvCotizaciones.Items.Clear();

			String sCadena = txtCadena.Text.Trim();
			String sFiltro = "";
			String sTemp = "";
			System.Collections.ArrayList alValores = new System.Collections.ArrayList();

			String numero = "";
			if(bEsFactura)
				numero = "numerofactura";
			else
				numero = "numerocotizacion";

			int iCondiciones = 0;

			for(int i = 0; i < sCadena.Length; i++)
			{
				// A space closes the current word; two spaces in a row close an empty word, which
				// adds a "%%" pattern.
				if(sCadena[i] != ' ')
					sTemp += sCadena[i].ToString();
				else
				{
					if(iCondiciones > 0)
						sFiltro += " AND ";

					String sValor = ":valor" + alValores.Count.ToString();
					sFiltro += "( " + numero + " LIKE " + sValor + " OR codigocliente LIKE " + sValor + " OR cuentacredito LIKE " + sValor + " OR nombrecliente LIKE " + sValor + " OR fechaemision LIKE " + sValor + " )";
					alValores.Add("%" + sTemp + "%");

					sTemp = "";
					iCondiciones++;
				}
			}
			
			// After Trim the last word has no trailing space to close it, so it is added here.
			if(sTemp != "")
			{
				if(iCondiciones > 0)
					sFiltro += " AND ";

				String sValor = ":valor" + alValores.Count.ToString();
				sFiltro += "( " + numero + " LIKE " + sValor + " OR codigocliente LIKE " + sValor + " OR cuentacredito LIKE " + sValor + " OR nombrecliente LIKE " + sValor + " OR fechaemision LIKE " + sValor + " )";
				alValores.Add("%" + sTemp + "%");
			}

			// An empty box leaves the filter empty, so every document of the branch is listed.
			if(sFiltro.Trim() != "")
			{
				sFiltro = " AND " + sFiltro;
			}

			RecuperarDocumentos(pscConnection, sSucursal.NumSucursal, bEsFactura, sFiltro, alValores);

			// Items and list entries are added in the same order, keeping index i of the list view
			// equal to index i of the three lists.
			foreach(DataRow myRow in dtTabla.Select())
			{
				lvCotizaciones.Items.Add(myRow[0].ToString());
				lvCotizaciones.Items[lvCotizaciones.Items.Count - 1].SubItems.Add(myRow[1].ToString());
				lvCotizaciones.Items[lvCotizaciones.Items.Count - 1].SubItems.Add(myRow[2].ToString());
				lvCotizaciones.Items[lvCotizaciones.Items.Count - 1].SubItems.Add(myRow[3].ToString());
				lvCotizaciones.Items[lvCotizaciones.Items.Count - 1].SubItems.Add(myRow[4].ToString());
				alNumeros.Add(myRow[0].ToString());
				alCodigosClientes.Add(myRow[1].ToString());
				alCuentasCredito.Add(myRow[2].ToString());
			}

			// Preselects the first match so that OK works without a click.
			if(lvCotizaciones.Items.Count > 0)
				lvCotizaciones.Items[0].Selected = true;
		}

		/// <summary>
		/// With MultiSelect off, at most one index is selected, and it indexes the parallel lists.
		/// With no selection the results are reset to empty. Either way the form then closes.
		/// </summary>
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			IEnumerator myEnum = lvCotizaciones.SelectedIndices.GetEnumerator();
			if(myEnum.MoveNext())
			{
				int iIndice = int.Parse(myEnum.Current.ToString());

				sNumero = alNumeros[iIndice].ToString();
				sCodigoCliente = alCodigosClientes[iIndice].ToString();
				sCuentaCredito = alCuentasCredito[iIndice].ToString();
			}
			else
			{
				sNumero = "";
				sCodigoCliente = "";
				sCuentaCredito="";
			}

			cmdCancelar_Click(sender,e);
		}

		private void cmdCancelar_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The F4 key and the search button both rerun the query from the current text.
		/// </summary>
		private void cmdBuscar_Click(object sender, System.EventArgs e)
		{
			txtCadena_ValueChanged(sender,e);
		}
	}
}
