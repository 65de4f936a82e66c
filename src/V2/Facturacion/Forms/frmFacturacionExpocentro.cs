/*
 * Runs a quick cash-sale invoicing window. Each barcode typed or scanned into txtCodigoBarra
 * becomes a row of the "producto" table in dsFacturacionExpocentro1, which the grid shows, and the
 * subtotal, tax and total boxes are then recomputed from those rows. A scanned product can qualify
 * for an active Trae_1_lleva_2 promotion for the configured exclusive client; if so, a second
 * reader opens and its product is added as a discounted "P" row right below the "B" row. Invoicing
 * (F9 or the button) builds a Core.Factura from the grid and the total boxes. It then saves the
 * invoice, a vendor commission, a payment header, a cash payment detail and a paid-document row
 * between BeginTransaction and Commit, after which it commits the business objects, prints and
 * clears the form. The connection, branch, exclusive client, vendor code and register id are fixed
 * at construction and shared by every step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
  public class frmFacturacionExpocentro : Form {
    private PgSqlConnection psConnection;
    private string sUser;
    private SistemaLealtad.Clases.BolsonProductoEnPromocion bolson_productos;
    private DataSets.dsFacturacionExpocentro dsFacturacionExpocentro1;
    private string sSucursal;
    private Core.Sucursal soSucursal;
    private decimal dISC;
    private Core.Utilitarios uUtilitarios;
    private decimal dCTC;
    public static string codigoproducto;
    public static string descripcion;
    public static string precio;
    public static string tipo;
    /// <summary>
    /// Read from configuration in the constructor; a missing setting converts to 0. A value of zero
    /// or less turns off the promotion lookup in txtCodigoBarra_KeyDown, and the value is stored on
    /// every invoice as Cliente_Exclusivo_ID.
    /// </summary>
    private int iClienteExclusivoID = -1;
    private string sCodigoVendedor = "";
    private string codigovendedor;
    /// <summary>
    /// Holds the configured register name only until the constructor replaces it with the cajaid
    /// found in public.caja. From then on it is the id sent with each payment header and detail.
    /// </summary>
    private string caja_id;
    /// <summary>
    /// Number returned by the payment header insert of the latest invoice; facturar passes it to
    /// the detail and paid-document inserts so all three rows share it.
    /// </summary>
    private int NumeroTransaccion;
    /// <summary>
    /// Read only by CalcularPrecioProducto, where Contado or Credito enables the offer discount;
    /// this class never assigns it after this initializer.
    /// </summary>
    private Core.Tools.TiposPago tPago = Core.Tools.TiposPago.Contado;
    private Core.Tools.TipoFacturacion tFacturacion = Core.Tools.TipoFacturacion.FAC;
    /// <summary>
    /// Detail built by the latest CalcularPrecioProducto call. Callers read its Oferta and
    /// Descuento right after pricing, so each new price call replaces what the previous one left.
    /// </summary>
    private Core.CotizacionDetalle cdDetalle;
    private bool bMonedaBase;
    private Core.MonedaCambio mcCambio;
    /// <summary>
    /// Document type written both to the payment header and to the paid-document row.
    /// </summary>
    private string tipodocumento = "FACT";
    /// <summary>
    /// Default price type handed to ObtenerTipoPrecioAcordado; only the FAC type yields a nonzero
    /// price in CalcularPrecioProducto.
    /// </summary>
    private int iTipoFacturacion = (int) Core.Tools.TipoFacturacion.FAC;
    private ValidarFacturacion vFacturacion;
    private System.ComponentModel.IContainer components;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private System.Windows.Forms.PictureBox pictureBox1;
    private Infragistics.Win.UltraWinGrid.UltraGrid grDetalleFactura;
    private System.Windows.Forms.Button cmdFacturar;
    private System.Windows.Forms.Button cmdNuevo;
    private System.Windows.Forms.Button cmdCerrar;
    private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor3;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor4;
    private Infragistics.Win.Misc.UltraLabel ultraLabel4;
    private Infragistics.Win.Misc.UltraLabel ultraLabel5;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor2;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtfecha;
    private Infragistics.Win.Misc.UltraLabel ultraLabel3;
    private Infragistics.Win.Misc.UltraLabel ultraLabel2;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCodigoBarra;
    private Infragistics.Win.Misc.UltraLabel ultraLabel6;
    private System.Windows.Forms.ErrorProvider errorProvider1;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSubTotal;
    private Infragistics.Win.Misc.UltraLabel ultraLabel7;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTotal;
    private Infragistics.Win.Misc.UltraLabel ultraLabel9;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtImpuesto;
    private Infragistics.Win.Misc.UltraLabel ultraLabel8;
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.Button cmdreimprimir;
    /// <summary>
    /// Loads the branch, exchange rates, commission and tax settings and the register id before the
    /// form is shown. The register lookup uses ExecuteScalar, which yields null when no caja row
    /// matches the configured name and branch. Calling ToString on that null throws
    /// NullReferenceException, so the form cannot be built without a matching register.
    /// </summary>
    public frmFacturacionExpocentro(PgSqlConnection pscConnection, string User, string pSucursal) {
      this.InitializeComponent();
      this.psConnection = pscConnection;
      this.txtCodigoBarra.Select();
      this.sUser = User;
      this.sSucursal = pSucursal;
      this.soSucursal = new Core.Sucursal(this.psConnection);
      this.soSucursal.RecuperarRegistro(this.sSucursal);
      this.mcCambio = new Core.MonedaCambio(this.psConnection, this.soSucursal);
      this.iClienteExclusivoID = System.Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["Cliente_Exclusivo_ID_Predeterminado_Sistema"]);
      this.sCodigoVendedor = System.Configuration.ConfigurationSettings.AppSettings["Codigo_Vendedor_Predeterminado"];
      this.uUtilitarios = new Core.Utilitarios(this.psConnection);
      this.uUtilitarios.RecuperarRegistro();
      this.dISC = this.uUtilitarios.ImpuestoSobreComisiones;
      this.dCTC = this.uUtilitarios.ComisionTarjetasCredito;
      this.txtfecha.Text = Galnelin.Core.Tools.Now(this.psConnection).ToString();
      caja_id = System.Configuration.ConfigurationSettings.AppSettings["nombre_caja"];
      PgSqlCommand ccaja = new PgSqlCommand("select cj.cajaid from public.caja cj where cj.nombrecaja = :nombrecaja and cj.sucursal = :sucursal", psConnection);
      ccaja.Parameters.Add("nombrecaja", PgSqlType.VarChar).Value = caja_id;
      ccaja.Parameters.Add("sucursal", PgSqlType.VarChar).Value = sSucursal;
      caja_id = ccaja.ExecuteScalar().ToString();
    }

    /// <summary>
    /// bolson_productos is created here, not in the constructor, so a barcode read that checks
    /// promotions needs the Load event to have run first.
    /// </summary>
    private void frmFacturacionExpocentro_Load(object sender, EventArgs e) {
      this.txtCodigoBarra.Select();
      bolson_productos = new SistemaLealtad.Clases.BolsonProductoEnPromocion(psConnection, sSucursal, iClienteExclusivoID);
      this.txtfecha.Text = Core.Tools.Now(psConnection).ToString();
      timer1.Start();
    }

    private void ultraLabel1_Click(object sender, EventArgs e) {
    }

    private void ultraTextEditor1_ValueChanged(object sender, EventArgs e) {
    }

    private void ultraLabel3_Click(object sender, EventArgs e) {
    }

    private void ultraLabel2_Click(object sender, EventArgs e) {
    }

    private void ultraTextEditor2_ValueChanged(object sender, EventArgs e) {
    }

    private void button2_Click(object sender, EventArgs e) {
    }

    private void cmdCerrar_Click(object sender, EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// Clearing the data set empties the grid, which is bound to it. The total boxes are blanked by
    /// hand because nothing recomputes them on clear.
    /// </summary>
    private void cmdNuevo_Click(object sender, EventArgs e) {
      this.dsFacturacionExpocentro1.Clear();
      this.txtSubTotal.Text = "";
      this.txtTotal.Text = "";
      this.txtImpuesto.Text = "";
      this.txtCodigoBarra.Text = "";
      this.txtfecha.Text = Core.Tools.Now(this.psConnection).ToString();
      this.txtCodigoBarra.Focus();
    }

    private void cmdFacturar_Click(object sender, EventArgs e) {
      facturar();
      this.txtCodigoBarra.Focus();
    }

    /// <summary>
    /// Two guards run before any write: the displayed subtotal must not be empty or "0.00", and the
    /// built invoice total must be above zero. A NullReferenceException while building is reported
    /// and ends the attempt with nothing saved. Any other exception outside the transaction block
    /// reaches the outer catch and is shown as an error.
    /// </summary>
    private void facturar() {
      if (this.txtSubTotal.Text == "" || this.txtSubTotal.Text == "0.00")
      {
        MessageBox.Show("El Subtotal debe ser mayor a Cero", "GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        this.txtfecha.Text = Core.Tools.Now(this.psConnection).ToString();
      }
      else
      {
        if (AlertasSistema.Question("¿Esta seguro que desea facturar los productos actuales?") == DialogResult.Yes)
        {
          try
          {
            Core.Factura fFactura = null;
            try
            {
              fFactura = this.BuildFactura();
            }
            catch (NullReferenceException exc)
            {
              AlertasSistema.Error("No se puede facturar en este momento ya que faltan algunos campos indispensables, favor revise la factura y vuelva a intentar.\n" + exc.Message);
              this.txtfecha.Text = Core.Tools.Now(this.psConnection).ToString();
              return;
            }

            if (fFactura.Total > 0)
            {
              decimal porcentajeCTC = this.dCTC;
              this.tFacturacion = Core.Tools.TipoFacturacion.FAC;
              bool bMarcarHoraFactura = true;
              Core.ComisionVendedor cvComision = new Core.ComisionVendedor(ref this.psConnection);
              decimal decomision = fFactura.Detalle.CalcularComisionVendedor(this.soSucursal.NumSucursal, this.tFacturacion, this.dISC, porcentajeCTC, fFactura.TipoFactura, false);
              decomision = 0;
              cvComision.AgregarRegistro("", this.sCodigoVendedor, decomision, Convert.ToDateTime(this.txtfecha.Text));
              Core.Cotizacion cCotizacion = new Core.Cotizacion(ref this.psConnection);
              // The invoice, then the vendor commission tagged with the new invoice number, then
              // the payment header are saved, with the header's returned number linking the
              // payment detail and the paid-document row. An exception rolls back and only shows
              // the message, so the form keeps its rows and can be invoiced again.
              PgSqlTransaction sqlTransaction = this.psConnection.BeginTransaction();
              try
              {
                Core.ComisionMecanico cmComision = new Core.ComisionMecanico(ref this.psConnection);
                // When SalvarBaseDatos returns false, FacturaRollback shows the message and the
                // transaction is rolled back, leaving the grid as it was.
                if (fFactura.SalvarBaseDatos())
                {
                    cvComision.NumeroFactura = fFactura.NumeroFactura;
                    cvComision.SalvarBaseDatos();
                    NumeroTransaccion = GuardarEncabezado(fFactura.NumeroFactura, fFactura.Sucursal, DevuelveCodigoCajero(sUser), fFactura.Total, tipodocumento, Galnelin.Core.Tools.Now(psConnection), caja_id);
                    GuardarDetallePago(NumeroTransaccion, tipodocumento, caja_id, DevuelveCodigoCajero(sUser));
                    GuardarDocumentosPagados(NumeroTransaccion, tipodocumento, fFactura.NumeroFactura, sSucursal, Galnelin.Core.Tools.Now(psConnection));
                    // The database commit comes before FacturaCommit, so the in-memory commits,
                    // printing and form reset run only after all inserts returned.
                    sqlTransaction.Commit();
                    bool bComisionMecanico = false;
                    this.FacturaCommit(fFactura, cvComision, cmComision, cCotizacion, bComisionMecanico);
                }
                else
                {
                  this.FacturaRollback(fFactura, cvComision, cmComision, cCotizacion, "No se pudo salvar el registro de la comisión del mecánico en la base de datos.");
                  sqlTransaction.Rollback();
                }
              }
              catch (Exception exc)
              {
                sqlTransaction.Rollback();
                MessageBox.Show("Ha ocurrido un error, " + exc.Message + "\n" + exc.Source);
              }
            }
            else
            {
                AlertasSistema.Fatal("No se puede facturar si el total de la factura es igual a 0, ingrese algun producto para poder crear la factura. ");
                this.txtfecha.Text = Core.Tools.Now(this.psConnection).ToString();
            }//fin den if total de factura es 0
          }
          catch (Exception exc)
          {
            AlertasSistema.Error(exc.Message);
          }
        }
      }
    }

        /// <summary>
        /// Returns the Cajeroid_Predeterminado setting; that value is used as the cashier code in
        /// both the payment header and the detail.
        /// </summary>
        private string DevuelveCodigoCajero(string usuario)
        {
            string cajeroid = System.Configuration.ConfigurationSettings.AppSettings["Cajeroid_Predeterminado"];
            return cajeroid;            
        }

    /// <summary>
    /// Links the payment transaction to the invoice it pays through
    /// sp_insert_pagodetalledocumentos. FechaPosteo is bound as a Date parameter, so only its date
    /// part is sent.
    /// </summary>
    private void GuardarDocumentosPagados(int NTransaccion, string sTipoDocumento, string numFactura, string sucursal, DateTime FechaPosteo)
    {
        PgSqlCommand ccDivisaFactura = new PgSqlCommand("select * from public.sp_insert_pagodetalledocumentos(:numerotransaccion, :numerodocumento, :sucursal, :tipodocumento, :fechaposteo)", psConnection);

        ccDivisaFactura.Parameters.Add("numerotransaccion", PgSqlType.Int).Value = NTransaccion;
        ccDivisaFactura.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = numFactura;
        ccDivisaFactura.Parameters.Add("sucursal", PgSqlType.VarChar).Value = sucursal;
        ccDivisaFactura.Parameters.Add("tipodocumento", PgSqlType.VarChar).Value = sTipoDocumento;
        ccDivisaFactura.Parameters.Add("fechaposteo", PgSqlType.Date).Value = FechaPosteo;

        ccDivisaFactura.ExecuteNonQuery();
    }

    /// <summary>
    /// Inserts the payment detail of the transaction: the whole of txtTotal, paid in cash.
    /// </summary>
    private void GuardarDetallePago(int NTransaccion, string TipoDocumentoRef, string caja_id, string cajero_id)
    {
        string strQuery;
        strQuery = "select * from public.v2_sp_insert_pagodetalle";
        strQuery += "(:numerotransaccion, :monto, :nombreportador, :numeroidentidad, :telefonoportador, :confirmadopor, :nombreduenio, :telefonoduenio, :codigoemisor,:cajaid,:codigocajero)";

          PgSqlCommand cc = new PgSqlCommand(strQuery, psConnection);
          cc.Parameters.Add("numerotransaccion", PgSqlType.Int).Value = NTransaccion;
          // txtTotal is parsed again here rather than taken from the invoice, so the amount paid
          // equals what the total box shows at that moment. An empty box makes Convert.ToDecimal
          // throw inside the transaction, which is then rolled back.
          cc.Parameters.Add("monto", PgSqlType.Numeric).Value = Convert.ToDecimal(this.txtTotal.Text);
          // The holder, owner and issuer parameters get a single space or 0; this form records
          // only cash, matching its read-only Efectivo payment box.
          cc.Parameters.Add("nombreportador", PgSqlType.VarChar).Value = " ";
          cc.Parameters.Add("numeroidentidad", PgSqlType.VarChar).Value = " ";
          cc.Parameters.Add("telefonoportador", PgSqlType.VarChar).Value = " ";
          cc.Parameters.Add("confirmadopor", PgSqlType.VarChar).Value = " ";
          cc.Parameters.Add("nombreduenio", PgSqlType.VarChar).Value = " ";
          cc.Parameters.Add("telefonoduenio", PgSqlType.VarChar).Value = " ";
          cc.Parameters.Add("codigoemisor", PgSqlType.Int).Value = 0;
          cc.Parameters.Add("cajaid", PgSqlType.VarChar).Value = caja_id;
          cc.Parameters.Add("codigocajero", PgSqlType.VarChar).Value = cajero_id;

          cc.ExecuteNonQuery();
    }

    /// <summary>
    /// Inserts the payment header through v2_sp_insert_pago and returns the transaction number it
    /// yields. facturar needs this number before it can write the detail and document rows.
    /// Convert.ToInt32 turns a null result into 0.
    /// </summary>
    private int GuardarEncabezado(string psNumeroDocumento, string psSucursal, string cajero_id, decimal pdMontoFactura, string ptipodocumentoref, DateTime FechaPosteo, string caja_id)
    {
      string strQuery;
      strQuery = "select * from public.v2_sp_insert_pago";
      strQuery += "(:numerodocumento,:sucursal,:codigocaja,:montototal,:tipodocumentoref, :fechaposteo";
      strQuery += ",:cajaid,:cajeroid)";

      PgSqlCommand cc = new PgSqlCommand(strQuery, psConnection);

      cc.Parameters.Add("numerodocumento", PgSqlType.VarChar).Value = psNumeroDocumento;
      cc.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
      cc.Parameters.Add("codigocaja", PgSqlType.VarChar).Value = cajero_id;
      cc.Parameters.Add("montototal", PgSqlType.Numeric).Value = pdMontoFactura;
      cc.Parameters.Add("tipodocumentoref", PgSqlType.VarChar).Value = ptipodocumentoref;
      cc.Parameters.Add("fechaposteo", PgSqlType.Date).Value = FechaPosteo;
      cc.Parameters.Add("cajaid", PgSqlType.VarChar).Value = caja_id;
      cc.Parameters.Add("cajeroid", PgSqlType.VarChar).Value = cajero_id;

      return System.Convert.ToInt32(cc.ExecuteScalar());
    }

    private void ultraLabel4_Click(object sender, EventArgs e) {

    }

    /// <summary>
    /// Whenever txtfecha changes and holds at least ten characters, it is cut to its first ten, so
    /// the box shows only the leading part of the date-time string set elsewhere.
    /// </summary>
    private void ultraTextEditor1_ValueChanged_1(object sender, EventArgs e)
    {
      if (this.txtfecha.Text.Length >= 10)
      {
        this.txtfecha.Text = this.txtfecha.Text.Substring(0,10);
      }
    }

    private void ultraTextEditor4_ValueChanged(object sender, EventArgs e) {

    }

    private void ultraTextEditor2_ValueChanged_1(object sender, EventArgs e) {

    }

    private void txtCodigoBarra_ValueChanged(object sender, EventArgs e) {

    }

    /// <summary>
    /// Builds an unsaved invoice from the grid. Subtotal and discount are the sums of the rows'
    /// precio and descuento cells, while tax and total are read from txtImpuesto and txtTotal. For
    /// rows with precio 100 and 50 and descuento 0 and 10, dSubTotal is 150 and dDescuento 10. The
    /// customer is a fixed client code, the invoice name is the loyalty client's Nombres and
    /// Apellido1, and the lines come from BuildCotizacionDetalle.
    /// </summary>
    private Core.Factura BuildFactura() {
      string sNumeroCotizacion = "";

      Core.Factura fResult;
      sNumeroCotizacion = "";

      Core.Tools.FacturacionDate(ref this.psConnection, this.soSucursal.NumSucursal);
      fResult = new Core.Factura(ref this.psConnection);
      try
      {
        SistemaLealtad.Clases.ClienteLealtad cliente_lealtad = new SistemaLealtad.Clases.ClienteLealtad(this.psConnection);
        cliente_lealtad.RecuperarRegistro(iClienteExclusivoID);
        Core.Cliente cCliente = new Core.Cliente(psConnection);
        cCliente.RecuperarRegistro("99X-99");
        Core.ClienteCredito cCredito = new Core.ClienteCredito(psConnection);
        decimal dSubTotal = 0;
        decimal dDescuento = 0;
        decimal dImpuestos = 0;
        decimal dTotal = 0;

        foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.grDetalleFactura.Rows)
        {
          dSubTotal += Convert.ToDecimal(row.Cells["precio"].Value);
          dDescuento += Convert.ToDecimal(row.Cells["descuento"].Value);
        }
        dImpuestos = Convert.ToDecimal(this.txtImpuesto.Value);
        dTotal = Convert.ToDecimal(this.txtTotal.Value);
        fResult.AgregarRegistro(sNumeroCotizacion, this.soSucursal.NumSucursal, cCliente, cCredito, 
          (cliente_lealtad.Nombres + " " + cliente_lealtad.Apellido1), (int)Core.Tools.Consts.FormaFactura.Contado, 
          "", "", "", Core.Tools.TipoDocumentosExonerados.Ninguno, 
          Galnelin.Core.Tools.FacturacionDate(ref this.psConnection, this.sSucursal), 0, dSubTotal, dDescuento, dImpuestos, dTotal, "", "",
          false, "", 1, "", "", "", "", "", this.BuildCotizacionDetalle().CrearFacturaDetalleCollection(Galnelin.Core.Tools.FacturacionDate(ref this.psConnection, this.sSucursal), ref this.psConnection));

        fResult.Cliente_Exclusivo_ID = this.iClienteExclusivoID;
      }
      catch (NullReferenceException exc) {
        // Rethrown so facturar can report the missing data and stop before opening the
        // transaction.
        throw exc;
      }
      fResult.TipoFacturacion = this.tFacturacion.ToString();
      return fResult;
    }

    /// <summary>
    /// Turns each grid row, B or P alike, into one quotation detail with quantity 1, the row's
    /// descuento, precio and descripcion, and the product loaded by its code.
    /// </summary>
    private Core.CotizacionDetalleCollection BuildCotizacionDetalle() {
      Core.CotizacionDetalleCollection cResult = new Core.CotizacionDetalleCollection(psConnection);
      foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.grDetalleFactura.Rows)
      {
        Core.CotizacionDetalle cdResult = new Core.CotizacionDetalle(psConnection);
        Core.Producto pProducto = new Core.Producto(psConnection);
        pProducto.RecuperarRegistro(Convert.ToString(row.Cells["codigoproducto"].Value));
        cdResult.AgregarRegistro("", Convert.ToString(this.soSucursal.NumSucursal), pProducto, 1,
          Convert.ToDecimal(row.Cells["descuento"].Value),
          Convert.ToDecimal(row.Cells["precio"].Value), Convert.ToString(row.Cells["descripcion"].Value), 1, 0); //1 es numero de linea
        cResult.Add(cdResult);
      }

      return cResult;
    }


    /// <summary>
    /// Handles every shortcut of the sale screen: Enter reads a barcode and updates totals, F8
    /// clears the sale, F12 or Escape closes, F9 invoices and F6 opens reprinting.
    /// </summary>
    private void txtCodigoBarra_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter)
      {
        if (this.txtCodigoBarra.Text != "")
        {
          global::Core.BarcodeReader.LectorCodigoBarra barcode;
          barcode = new global::Core.BarcodeReader.LectorCodigoBarra(psConnection, sSucursal);

          // When Leer fails nothing is added, but the totals below are still recomputed from the
          // rows already present.
          if (barcode.Leer(this.txtCodigoBarra.Text))
          {
            DataRow rowvenrap = this.dsFacturacionExpocentro1.Tables["producto"].NewRow();
            rowvenrap["codigoproducto"] = barcode.DetallesLecturaActual.CodigoProducto;
            rowvenrap["cantidad"] = "1";
            rowvenrap["descripcion"] = barcode.DetallesLecturaActual.Descripcion;
            rowvenrap["tipo"] = "B";
            // CalcularPrecioProducto is called twice for the same code. The second call replaces
            // cdDetalle, and the two lines after it read Descuento and Oferta from that second
            // call, so they must stay after a price call.
            rowvenrap["precio"] = this.CalcularPrecioProducto(barcode.DetallesLecturaActual.CodigoProducto);
            rowvenrap["subtotal"] = this.CalcularPrecioProducto(barcode.DetallesLecturaActual.CodigoProducto) - this.cdDetalle.Descuento;
            // Tipo "B" marks a scanned row; grDetalleFactura_ClickCellButton relies on it to
            // remove the promotional "P" row that follows.
            rowvenrap["descuento"] = this.cdDetalle.Oferta ? this.cdDetalle.Descuento : 0.00m;

            SistemaLealtad.Clases.BolsonProductoEnPromocion.ProductoConfiguracionPromocion producto = null;
            // Promotions are looked up only for a positive exclusive client id; otherwise producto
            // stays null and no promotion dialog opens.
            if (iClienteExclusivoID > 0)
            {
              producto = bolson_productos.ProductoTienePromocion(barcode.DetallesLecturaActual.CodigoProducto, iClienteExclusivoID, sSucursal);
            }

            // The scanned row is added before the promotion dialog, so a promotional row lands
            // directly below it, which is the adjacency the delete button expects.
            this.dsFacturacionExpocentro1.Tables["producto"].Rows.Add(rowvenrap);
          
            this.txtCodigoBarra.Text = "";

            if (producto != null)
            {
              SistemaLealtad.Clases.Promocion promo = null;
              // If several associated promotions are of the Trae_1_lleva_2 type, the last one in
              // PromocionesAsociadas is used.
              foreach (SistemaLealtad.Clases.Promocion promocion in producto.PromocionesAsociadas)
              {
                if (promocion.Tipo_Promocion == SistemaLealtad.Clases.Promocion.Tipo_Promocion_Enum.Trae_1_lleva_2)
                {
                  promo = promocion;
                }
              }

              if (promo != null)
              {
                DateTime ahora_fecha = Core.Tools.Now(psConnection);

                // The promotion applies only while the server time is between Fecha_Desde and
                // Fecha_Hasta inclusive and its time of day is at or after Hora_Inicio and before
                // Hora_Fin.
                if ((ahora_fecha >= promo.Fecha_Desde) && (ahora_fecha <= promo.Fecha_Hasta))
                {
                  TimeSpan ahora_hora = ahora_fecha.TimeOfDay;

                  if ((ahora_hora >= promo.Hora_Inicio) && (ahora_hora < promo.Hora_Fin))
                  {
                    Forms.frmLeerProductoPromocionalExpocentro ProductoPromocional = new Forms.frmLeerProductoPromocionalExpocentro(psConnection, sUser, promo);
                    if (ProductoPromocional.ShowDialog() == DialogResult.OK)
                    {
                        DataRow rowvenrap2 = this.dsFacturacionExpocentro1.Tables["producto"].NewRow();

                        rowvenrap2["codigoproducto"] = ProductoPromocional.LecturaProducto.DetallesLecturaActual.CodigoProducto;
                        rowvenrap2["cantidad"] = "1";
                        rowvenrap2["descripcion"] = ProductoPromocional.LecturaProducto.DetallesLecturaActual.Descripcion;
                        rowvenrap2["precio"] = this.CalcularPrecioProducto(ProductoPromocional.LecturaProducto.DetallesLecturaActual.CodigoProducto);
                        // The promotional row's discount is its price times
                        // Porcentaje_Descuento_Unidades_Lleva over 100, rounded to two places, and
                        // its subtotal is price minus that discount.
                        rowvenrap2["descuento"] = Math.Round((Convert.ToDecimal(rowvenrap2["precio"]) * (promo.Porcentaje_Descuento_Unidades_Lleva / 100)), 2);
                        rowvenrap2["subtotal"] = Convert.ToDecimal(rowvenrap2["precio"]) - Convert.ToDecimal(rowvenrap2["descuento"]);
                        rowvenrap2["tipo"] = "P";

                        this.dsFacturacionExpocentro1.Tables["producto"].Rows.Add(rowvenrap2);
                        this.txtCodigoBarra.Text = "";
                        this.txtfecha.Text = Core.Tools.Now(this.psConnection).ToString();
                    }

                  }
                }
              }
            }
          }
          // Totals are rebuilt from every grid row. Each row's subtotal adds to SubTotal, and
          // subtotal times the branch tax rate over 100 adds to Impuesto. With subtotals 100 and
          // 50 and a rate of 15, SubTotal is 150, Impuesto 22.50 and Total 172.50. The boxes are
          // cleared first, so an empty grid leaves them empty.
          this.txtTotal.Text = "";
          this.txtImpuesto.Text = "";
          this.txtSubTotal.Text = "";
          decimal SubTotal;
          decimal Impuesto;
          decimal Total;
          decimal porcentajeimp;
          SubTotal = 0;
          Impuesto = 0;
          Total = 0;
          porcentajeimp = 0;
          // The branch is reloaded so the tax rate used is the one currently stored.
          this.soSucursal.RecuperarRegistro(this.sSucursal);
          foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.grDetalleFactura.Rows)
          {
            decimal a = Convert.ToDecimal(row.Cells["subtotal"].Value);
            SubTotal = SubTotal + a;
            this.txtSubTotal.Text = Convert.ToString(Math.Round(SubTotal, 2));
            porcentajeimp = this.soSucursal.Impuesto;
            Impuesto = Impuesto + (a * porcentajeimp / 100);
            this.txtImpuesto.Text = Convert.ToString(Math.Round(Impuesto, 2));
            Total = SubTotal + Impuesto;
            this.txtTotal.Text = Convert.ToString(Math.Round(Total, 2));
            this.txtfecha.Text = Core.Tools.Now(this.psConnection).ToString();
          }
        }
        else
        {
            // Reached only when Enter is pressed with an empty barcode box.
            this.errorProvider1.SetError(this.txtCodigoBarra,"No se pudo leer el codigo, intente de nuevo.");
        }
      }

      if (e.KeyCode == Keys.F8)
      {
        // Same reset as cmdNuevo_Click except that the barcode box text is left as it is.
        this.dsFacturacionExpocentro1.Clear();
        this.txtSubTotal.Text = "";
        this.txtTotal.Text = "";
        this.txtImpuesto.Text = "";
        this.txtfecha.Text = Core.Tools.Now(this.psConnection).ToString();
        this.txtCodigoBarra.Focus();
      }

      if (e.KeyCode == Keys.F12 || e.KeyCode == Keys.Escape)
      {
        this.Close();
      }

      if (e.KeyCode == Keys.F9)
      {
        this.facturar();
      }

      if ( e.KeyCode == Keys.F6 )
      {
        llamar_reimpresion();
      }
    }

    /// <summary>
    /// Returns the unit price for one product at this branch, in the base currency when bMonedaBase
    /// is set. cdDetalle keeps the product and its offer discount.
    /// </summary>
    private decimal CalcularPrecioProducto(string pCodigoProducto) {
      // cdDetalle is replaced on every call, so the Oferta and Descuento of the previous product
      // never carry over.
      cdDetalle = new Core.CotizacionDetalle(psConnection);
      cdDetalle.Producto.RecuperarRegistro(pCodigoProducto);
      //Cargo el inventario de la bodega de la sucursal actual
      Core.Cache.InventariosCache lcInventarios = null;
      if (lcInventarios == null)
        lcInventarios = new Core.Cache.InventariosCache(psConnection, sSucursal);

      Core.Inventario iInventario;
      try
      {
        iInventario = lcInventarios.Get(pCodigoProducto, true);
      }
      catch (Core.GalnelinException exc)
      {
        // If the inventory cannot be loaded, the error is shown and the price returned is 0, which
        // the caller stores as the row's price.
        AlertasSistema.Error("No se pudo recuperar el inventario. Favor cierre la ventana y vuelva a intentar la operación.\n" +
                 exc.Message);
        return 0;
      }
      bool bModificarPrecio = false;

      int TipoPrecio = this.iTipoFacturacion;

      // The stored procedure may replace the default FAC type. Any type other than FAC falls
      // through the switch and leaves the price at 0.
      TipoPrecio = this.ObtenerTipoPrecioAcordado(iInventario.CodigoProducto.Trim(), "", TipoPrecio);
      decimal dPrecio = 0;
      switch ((Core.Tools.TipoFacturacion)TipoPrecio) {
        case Core.Tools.TipoFacturacion.FAC:
        {
          if (this.bMonedaBase)
            dPrecio = this.mcCambio.CambioLocalBase(this.cdDetalle.Producto.CalcularPrecio(iInventario, ref bModificarPrecio, 0, this.mcCambio.Base.CodigoMoneda));
          else
            dPrecio = this.cdDetalle.Producto.CalcularPrecio(iInventario, ref bModificarPrecio, 0, this.mcCambio.Base.CodigoMoneda);

          if (this.cdDetalle.Producto.Configuracion_Precio_de_Producto.Precio_esta_en_oferta)
          {
            switch (this.tPago) {
              case Core.Tools.TiposPago.Contado:
              case Core.Tools.TiposPago.Credito:
              {
                cdDetalle.Oferta = true;
                // The offer discount is the price times the maximum offer percentage minus the
                // card retention percentage, divided by 100 and rounded to two places. A price of
                // 200 with 20 and 5 gives 200 × 15 / 100 = 30.00.
                cdDetalle.Descuento = Math.Round(dPrecio * (cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Maximo_Descuento_En_Oferta - cdDetalle.Producto.Configuracion_Precio_de_Producto.Porcentaje_Retencion_Tarjeta_Credito) / Convert.ToDecimal(100), 2);
                break;
              }
            }
          }
          break;
        }
      }
      return dPrecio;
    }

    /// <summary>
    /// Asks autorizaciones_precio.sp_consulta_tipo_precio_acordado which price type to use. The
    /// default is passed as a VarChar parameter, and the single returned value is converted back to
    /// int.
    /// </summary>
    private int ObtenerTipoPrecioAcordado(string pCodigoProducto, string pCuentaCredito, int pTipoPrecioAcordadoDefault) {
      PgSqlCommand pcConsulta = new PgSqlCommand("select tipoprecioacordado from autorizaciones_precio.sp_consulta_tipo_precio_acordado(:codigoproducto,:cuentacredito,:tipo_precio_acordado);", this.psConnection);
      pcConsulta.Parameters.Add("codigoproducto", PgSqlType.VarChar).Value = pCodigoProducto;
      pcConsulta.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = pCuentaCredito;
      pcConsulta.Parameters.Add("tipo_precio_acordado", PgSqlType.VarChar).Value = pTipoPrecioAcordadoDefault;

      return Convert.ToInt32(pcConsulta.ExecuteScalar());
    }

    /// <summary>
    /// Returning focus to the barcode box on activation, and in the click handlers below, keeps
    /// scanner input landing in txtCodigoBarra, whose KeyDown drives the sale.
    /// </summary>
    private void frmFacturacionExpocentro_Activated(object sender, EventArgs e) {
      this.txtCodigoBarra.Focus();
    }

    private void grDetalleFactura_Click(object sender, EventArgs e) {
      this.txtCodigoBarra.Focus();
    }

    private void ultraGroupBox1_Click(object sender, EventArgs e) {
      this.txtCodigoBarra.Focus();
    }

    private void frmFacturacionExpocentro_Click(object sender, EventArgs e) {
      this.txtCodigoBarra.Focus();
    }

    private void frmFacturacionExpocentro_KeyDown(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.F12) {
        Close();
      }
    }

    private void pictureBox1_Click(object sender, EventArgs e) {
      this.txtCodigoBarra.Focus();
    }

    private void cmdNuevo_KeyDown(object sender, KeyEventArgs e) {
      // F8 pressed on the Nuevo button clears only the rows and the barcode box; the total boxes
      // keep their text.
      if (e.KeyCode == Keys.F8) {
        this.dsFacturacionExpocentro1.Clear();
        this.txtCodigoBarra.Text = "";
        this.txtCodigoBarra.Focus();
      }
    }

    private void ultraLabel2_Click_1(object sender, EventArgs e) {
    }

    private void grDetalleFactura_CellChange(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e) {

    }

    private void ultraTextEditor6_ValueChanged(object sender, EventArgs e) {

    }

    private void txtfecha_Click(object sender, EventArgs e)
    {
        this.txtCodigoBarra.Focus();
    }

    private void ultraTextEditor2_Click(object sender, EventArgs e)
    {
        this.txtCodigoBarra.Focus();
    }

    private void ultraTextEditor4_Click(object sender, EventArgs e)
    {
        this.txtCodigoBarra.Focus();
    }

    private void ultraTextEditor3_Click(object sender, EventArgs e)
    {
        this.txtCodigoBarra.Focus();
    }

        private void grDetalleFactura_DoubleClick(object sender, EventArgs e)
        {
            this.txtCodigoBarra.Focus();
        }

        /// <summary>
        /// Runs only after the database commit. It commits the invoice, its detail, the commissions
        /// and the quotation objects, prints when TipoFactura is 1, and finally clears the sale. A
        /// printing error is shown as a warning and does not undo the invoice.
        /// </summary>
        private void FacturaCommit(Galnelin.Core.Factura fFactura, Galnelin.Core.ComisionVendedor cvComision, Galnelin.Core.ComisionMecanico cmComision, Galnelin.Core.Cotizacion cCotizacion, bool bComisionMecanico)
        {
            fFactura.Commit();
            fFactura.Detalle.Commit();
            cvComision.Commit();
            cmComision.Commit();
            cCotizacion.Commit();

            try
            {
              if (fFactura.TipoFactura == 1)
              {
                // The facturacion_expocentro_3plg setting chooses the report and printer, and a
                // missing setting converts to false. False uses the portable report on
                // impresora_portatil_mayoreo, and true the 3plg report on impresora_termica_caja.
                // Both print two collated copies after Run renders the document.
                if (!Convert.ToBoolean(System.Configuration.ConfigurationSettings.AppSettings["facturacion_expocentro_3plg"]))
                {
                    var rep = new global::Reportes.V2.Facturacion.Reportes.rptFacturacionRapidaPortable(psConnection, fFactura.NumeroFactura, this.soSucursal.NumSucursal);
                    rep.Document.Printer.PrinterName = System.Configuration.ConfigurationSettings.AppSettings["impresora_portatil_mayoreo"];
                    rep.Run();
                    rep.Document.Printer.PrinterSettings.Collate = true;
                    rep.Document.Printer.PrinterSettings.Copies = 2;
                    GrapeCity.ActiveReports.PrintExtension.Print(rep.Document,false,false);
                }
                else
                {
                    var rep = new global::Reportes.V2.Facturacion.Reportes.rptFacturacionRapidaPortable3plg(psConnection, fFactura.NumeroFactura, this.soSucursal.NumSucursal);
                    rep.Document.Printer.PrinterName = System.Configuration.ConfigurationSettings.AppSettings["impresora_termica_caja"];
                    rep.Run();
                    rep.Document.Printer.PrinterSettings.Collate = true;
                    rep.Document.Printer.PrinterSettings.Copies = 2;
                    GrapeCity.ActiveReports.PrintExtension.Print(rep.Document,false,false);

                }
              }
            }
            catch (Exception e)
            {
                global::Core.Clases.CajaDialogo.CajaDialogo.Warning("Error: La factura ha sido creada pero hubo un error al imprimir la factura. " + e.Message);
            }

            string sMessage;
            sMessage = "FA$$" + fFactura.NumeroFactura;
            string sTitle = fFactura.NombreCliente;
            AlertasSistema.Exclamation("Se ha creado la Factura No. " + fFactura.NumeroFactura);
            this.dsFacturacionExpocentro1.Clear();
            this.txtSubTotal.Text = "";
            this.txtTotal.Text = "";
            this.txtImpuesto.Text = "";
            this.txtCodigoBarra.Text = "";
            this.txtCodigoBarra.Focus();
        }

        /// <summary>
        /// Only shows the message; the caller rolls back the transaction after this returns, and
        /// the passed objects are left untouched.
        /// </summary>
        private void FacturaRollback(Galnelin.Core.Factura fFactura, Galnelin.Core.ComisionVendedor cvComision, Galnelin.Core.ComisionMecanico cmComision, Galnelin.Core.Cotizacion cCotizacion, string sMessage)
        {
            AlertasSistema.Error(sMessage);
        }

        private void txtSubTotal_Click(object sender, EventArgs e)
        {
            this.txtCodigoBarra.Focus();
        }

        private void txtImpuesto_Click(object sender, EventArgs e)
        {
            this.txtCodigoBarra.Focus();
        }

        private void txtTotal_Click(object sender, EventArgs e)
        {
            this.txtCodigoBarra.Focus();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Repeats the totals arithmetic of the Enter handler and is used after rows are deleted.
        /// With no rows left, it just blanks the three boxes.
        /// </summary>
        void calcular_totales()
        {
          if (this.grDetalleFactura.Rows.Count > 0)
          {
            this.txtTotal.Text = "";
            this.txtImpuesto.Text = "";
            this.txtSubTotal.Text = "";
            decimal SubTotal;
            decimal Impuesto;
            decimal Total;
            decimal porcentajeimp;
            SubTotal = 0;
            Impuesto = 0;
            Total = 0;
            porcentajeimp = 0;
            this.soSucursal.RecuperarRegistro(this.sSucursal);
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.grDetalleFactura.Rows)
            {
              decimal a = Convert.ToDecimal(row.Cells["subtotal"].Value);
              SubTotal = SubTotal + a;
              this.txtSubTotal.Text = Convert.ToString(Math.Round(SubTotal, 2));
              porcentajeimp = this.soSucursal.Impuesto;
              Impuesto = Impuesto + (a * porcentajeimp / 100);
              this.txtImpuesto.Text = Convert.ToString(Math.Round(Impuesto, 2));
              Total = SubTotal + Impuesto;
              this.txtTotal.Text = Convert.ToString(Math.Round(Total, 2));
              this.txtfecha.Text = Core.Tools.Now(this.psConnection).ToString();
            }
          }
          else
          {
            this.txtTotal.Text = "";
            this.txtImpuesto.Text = "";
            this.txtSubTotal.Text = "";
          }

        }

        private void grDetalleFactura_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            llamar_reimpresion();
            this.txtCodigoBarra.Focus();
        }

        /// <summary>
        /// Opens the reprint dialog modally for this branch; both F6 and the Reimprimir button come
        /// here.
        /// </summary>
        private void llamar_reimpresion()
        {
            Forms.frmReimprimirFacturaExpocentro frmreimprimir = new Forms.frmReimprimirFacturaExpocentro(psConnection, sSucursal);
            frmreimprimir.ShowDialog();
        }

        private void grDetalleFactura_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// The delete button removes the clicked row. When that row is a "B" row directly followed
        /// by a "P" row, both go, so a promotional item is not left without the product that earned
        /// it. The following row is deleted first so row_index still points at the "B" row, and
        /// totals are then recomputed.
        /// </summary>
        private void grDetalleFactura_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            int row_index = grDetalleFactura.ActiveCell.Row.Index;

            if (((object)grDetalleFactura.ActiveCell.Row.Cells["tipo"].Value).ToString() == "B")
            {
                if ( row_index < (grDetalleFactura.Rows.Count - 1))
                {
                    if (((object)grDetalleFactura.Rows[(row_index + 1)].Cells["tipo"].Value).ToString() == "P")
                    {
                        grDetalleFactura.Rows[(row_index + 1)].Delete(false);
                        grDetalleFactura.Rows[(row_index)].Delete(false);
                        calcular_totales();
                    }
                    else
                    {
                        grDetalleFactura.Rows[(row_index)].Delete(false);
                        calcular_totales();
                    }
                }
                else
                {
                    grDetalleFactura.Rows[(row_index)].Delete(false);
                    calcular_totales();
                }
            }
            else
            {
                grDetalleFactura.Rows[(row_index)].Delete(false);
                calcular_totales();
            }
        }

        private void ultraLabel7_Click(object sender, EventArgs e)
        {

        }

        private void txtSubTotal_ValueChanged(object sender, EventArgs e)
        {

        }

        private void ultraLabel8_Click(object sender, EventArgs e)
        {

        }

        private void ultraLabel9_Click(object sender, EventArgs e)
        {

        }

        private void txtImpuesto_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposing components also disposes the error provider and the timer, which were created
        /// with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid is bound to the producto band of dsFacturacionExpocentro1. Its
        /// data columns are set to NoEdit, and an Eliminar button column sends clicks to
        /// grDetalleFactura_ClickCellButton. The barcode box's KeyDown and the buttons are wired to
        /// the sale handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("producto", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigoproducto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cantidad");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("precio");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("tipo");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descuento");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("subtotal");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("eliminar", 0);
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFacturacionExpocentro));
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.cmdFacturar = new System.Windows.Forms.Button();
            this.cmdNuevo = new System.Windows.Forms.Button();
            this.cmdCerrar = new System.Windows.Forms.Button();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtCodigoBarra = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTextEditor4 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtfecha = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtSubTotal = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.txtImpuesto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.txtTotal = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.grDetalleFactura = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsFacturacionExpocentro1 = new Galnelin.Bodega.V2.Facturacion.DataSets.dsFacturacionExpocentro();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cmdreimprimir = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoBarra)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtfecha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuesto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grDetalleFactura)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFacturacionExpocentro1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(300, 30);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(248, 27);
            this.ultraLabel1.TabIndex = 29;
            this.ultraLabel1.Text = "Formulario Venta Rapida";
            this.ultraLabel1.Click += new System.EventHandler(this.ultraLabel1_Click);
            // 
            // cmdFacturar
            // 
            this.cmdFacturar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cmdFacturar.BackColor = System.Drawing.Color.LightSkyBlue;
            this.cmdFacturar.FlatAppearance.BorderColor = System.Drawing.Color.LightSkyBlue;
            this.cmdFacturar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdFacturar.Location = new System.Drawing.Point(35, 540);
            this.cmdFacturar.Name = "cmdFacturar";
            this.cmdFacturar.Size = new System.Drawing.Size(135, 43);
            this.cmdFacturar.TabIndex = 7;
            this.cmdFacturar.Text = "Facturar (F9)";
            this.cmdFacturar.UseVisualStyleBackColor = false;
            this.cmdFacturar.Click += new System.EventHandler(this.cmdFacturar_Click);
            // 
            // cmdNuevo
            // 
            this.cmdNuevo.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdNuevo.BackColor = System.Drawing.Color.LightSkyBlue;
            this.cmdNuevo.FlatAppearance.BorderColor = System.Drawing.Color.LightSkyBlue;
            this.cmdNuevo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdNuevo.Location = new System.Drawing.Point(179, 540);
            this.cmdNuevo.Name = "cmdNuevo";
            this.cmdNuevo.Size = new System.Drawing.Size(135, 43);
            this.cmdNuevo.TabIndex = 8;
            this.cmdNuevo.Text = "Nuevo (F8)";
            this.cmdNuevo.UseVisualStyleBackColor = false;
            this.cmdNuevo.Click += new System.EventHandler(this.cmdNuevo_Click);
            this.cmdNuevo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmdNuevo_KeyDown);
            // 
            // cmdCerrar
            // 
            this.cmdCerrar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdCerrar.BackColor = System.Drawing.Color.LightPink;
            this.cmdCerrar.FlatAppearance.BorderColor = System.Drawing.Color.LightPink;
            this.cmdCerrar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdCerrar.Location = new System.Drawing.Point(465, 540);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(135, 43);
            this.cmdCerrar.TabIndex = 9;
            this.cmdCerrar.Text = "Salir (F12)";
            this.cmdCerrar.UseVisualStyleBackColor = false;
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance1.TextHAlignAsString = "Right";
            this.ultraGroupBox1.Appearance = appearance1;
            this.ultraGroupBox1.Controls.Add(this.txtCodigoBarra);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditor3);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditor4);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditor2);
            this.ultraGroupBox1.Controls.Add(this.txtfecha);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Location = new System.Drawing.Point(6, 81);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(620, 102);
            this.ultraGroupBox1.TabIndex = 10;
            this.ultraGroupBox1.Text = "Detalle";
            this.ultraGroupBox1.Click += new System.EventHandler(this.ultraGroupBox1_Click);
            // 
            // txtCodigoBarra
            // 
            this.txtCodigoBarra.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCodigoBarra.Location = new System.Drawing.Point(171, 69);
            this.txtCodigoBarra.Name = "txtCodigoBarra";
            this.txtCodigoBarra.Size = new System.Drawing.Size(147, 24);
            this.txtCodigoBarra.TabIndex = 0;
            this.txtCodigoBarra.ValueChanged += new System.EventHandler(this.txtCodigoBarra_ValueChanged);
            this.txtCodigoBarra.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodigoBarra_KeyDown);
            // 
            // ultraLabel6
            // 
            appearance2.TextHAlignAsString = "Right";
            this.ultraLabel6.Appearance = appearance2;
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel6.Location = new System.Drawing.Point(7, 71);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(165, 19);
            this.ultraLabel6.TabIndex = 13;
            this.ultraLabel6.Text = "Leer Codigo de Barras:";
            // 
            // ultraTextEditor3
            // 
            this.ultraTextEditor3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ultraTextEditor3.Location = new System.Drawing.Point(484, 44);
            this.ultraTextEditor3.Name = "ultraTextEditor3";
            this.ultraTextEditor3.ReadOnly = true;
            this.ultraTextEditor3.Size = new System.Drawing.Size(111, 21);
            this.ultraTextEditor3.TabIndex = 12;
            this.ultraTextEditor3.Text = "Por Defecto";
            this.ultraTextEditor3.Click += new System.EventHandler(this.ultraTextEditor3_Click);
            // 
            // ultraTextEditor4
            // 
            this.ultraTextEditor4.Location = new System.Drawing.Point(171, 43);
            this.ultraTextEditor4.Name = "ultraTextEditor4";
            this.ultraTextEditor4.ReadOnly = true;
            this.ultraTextEditor4.Size = new System.Drawing.Size(147, 21);
            this.ultraTextEditor4.TabIndex = 11;
            this.ultraTextEditor4.Text = "Por Defecto";
            this.ultraTextEditor4.ValueChanged += new System.EventHandler(this.ultraTextEditor4_ValueChanged);
            this.ultraTextEditor4.Click += new System.EventHandler(this.ultraTextEditor4_Click);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            appearance3.TextHAlignAsString = "Right";
            this.ultraLabel4.Appearance = appearance3;
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel4.Location = new System.Drawing.Point(369, 46);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(113, 17);
            this.ultraLabel4.TabIndex = 10;
            this.ultraLabel4.Text = "Codigo Vendedor:";
            this.ultraLabel4.Click += new System.EventHandler(this.ultraLabel4_Click);
            // 
            // ultraLabel5
            // 
            appearance4.TextHAlignAsString = "Right";
            this.ultraLabel5.Appearance = appearance4;
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel5.Location = new System.Drawing.Point(39, 44);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(131, 17);
            this.ultraLabel5.TabIndex = 9;
            this.ultraLabel5.Text = "Codigo de Vendedor:";
            // 
            // ultraTextEditor2
            // 
            this.ultraTextEditor2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ultraTextEditor2.Location = new System.Drawing.Point(484, 19);
            this.ultraTextEditor2.Name = "ultraTextEditor2";
            this.ultraTextEditor2.ReadOnly = true;
            this.ultraTextEditor2.Size = new System.Drawing.Size(111, 21);
            this.ultraTextEditor2.TabIndex = 8;
            this.ultraTextEditor2.Text = "Efectivo";
            this.ultraTextEditor2.ValueChanged += new System.EventHandler(this.ultraTextEditor2_ValueChanged_1);
            this.ultraTextEditor2.Click += new System.EventHandler(this.ultraTextEditor2_Click);
            // 
            // txtfecha
            // 
            this.txtfecha.Location = new System.Drawing.Point(171, 18);
            this.txtfecha.Name = "txtfecha";
            this.txtfecha.ReadOnly = true;
            this.txtfecha.Size = new System.Drawing.Size(147, 21);
            this.txtfecha.TabIndex = 7;
            this.txtfecha.ValueChanged += new System.EventHandler(this.ultraTextEditor1_ValueChanged_1);
            this.txtfecha.Click += new System.EventHandler(this.txtfecha_Click);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            appearance5.TextHAlignAsString = "Right";
            this.ultraLabel3.Appearance = appearance5;
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel3.Location = new System.Drawing.Point(400, 20);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(82, 17);
            this.ultraLabel3.TabIndex = 6;
            this.ultraLabel3.Text = "Forma Pago:";
            // 
            // ultraLabel2
            // 
            appearance6.TextHAlignAsString = "Right";
            this.ultraLabel2.Appearance = appearance6;
            this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel2.Location = new System.Drawing.Point(102, 20);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(70, 17);
            this.ultraLabel2.TabIndex = 5;
            this.ultraLabel2.Text = "Fecha:";
            this.ultraLabel2.Click += new System.EventHandler(this.ultraLabel2_Click_1);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // txtSubTotal
            // 
            this.txtSubTotal.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            appearance7.TextHAlignAsString = "Right";
            this.txtSubTotal.Appearance = appearance7;
            this.txtSubTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSubTotal.Location = new System.Drawing.Point(424, 449);
            this.txtSubTotal.Name = "txtSubTotal";
            this.txtSubTotal.ReadOnly = true;
            this.txtSubTotal.Size = new System.Drawing.Size(137, 24);
            this.txtSubTotal.TabIndex = 14;
            this.txtSubTotal.ValueChanged += new System.EventHandler(this.txtSubTotal_ValueChanged);
            this.txtSubTotal.Click += new System.EventHandler(this.txtSubTotal_Click);
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            appearance8.TextHAlignAsString = "Right";
            this.ultraLabel7.Appearance = appearance8;
            this.ultraLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel7.Location = new System.Drawing.Point(260, 451);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(165, 19);
            this.ultraLabel7.TabIndex = 15;
            this.ultraLabel7.Text = "Subtotal:";
            this.ultraLabel7.Click += new System.EventHandler(this.ultraLabel7_Click);
            // 
            // txtImpuesto
            // 
            this.txtImpuesto.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            appearance9.TextHAlignAsString = "Right";
            this.txtImpuesto.Appearance = appearance9;
            this.txtImpuesto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtImpuesto.Location = new System.Drawing.Point(424, 479);
            this.txtImpuesto.Name = "txtImpuesto";
            this.txtImpuesto.ReadOnly = true;
            this.txtImpuesto.Size = new System.Drawing.Size(137, 24);
            this.txtImpuesto.TabIndex = 30;
            this.txtImpuesto.ValueChanged += new System.EventHandler(this.txtImpuesto_ValueChanged);
            this.txtImpuesto.Click += new System.EventHandler(this.txtImpuesto_Click);
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            appearance10.TextHAlignAsString = "Right";
            this.ultraLabel8.Appearance = appearance10;
            this.ultraLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel8.Location = new System.Drawing.Point(260, 481);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(165, 19);
            this.ultraLabel8.TabIndex = 31;
            this.ultraLabel8.Text = "Impuesto:";
            this.ultraLabel8.Click += new System.EventHandler(this.ultraLabel8_Click);
            // 
            // txtTotal
            // 
            this.txtTotal.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            appearance11.TextHAlignAsString = "Right";
            this.txtTotal.Appearance = appearance11;
            this.txtTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTotal.Location = new System.Drawing.Point(424, 509);
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.ReadOnly = true;
            this.txtTotal.Size = new System.Drawing.Size(137, 24);
            this.txtTotal.TabIndex = 32;
            this.txtTotal.ValueChanged += new System.EventHandler(this.ultraTextEditor6_ValueChanged);
            this.txtTotal.Click += new System.EventHandler(this.txtTotal_Click);
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            appearance12.TextHAlignAsString = "Right";
            this.ultraLabel9.Appearance = appearance12;
            this.ultraLabel9.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel9.Location = new System.Drawing.Point(260, 511);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(165, 19);
            this.ultraLabel9.TabIndex = 33;
            this.ultraLabel9.Text = "Total:";
            this.ultraLabel9.Click += new System.EventHandler(this.ultraLabel9_Click);
            // 
            // grDetalleFactura
            // 
            this.grDetalleFactura.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grDetalleFactura.DataSource = this.dsFacturacionExpocentro1;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grDetalleFactura.DisplayLayout.Appearance = appearance13;
            ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn1.Header.Caption = "Codigo Producto";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 95;
            ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance14.TextHAlignAsString = "Right";
            ultraGridColumn2.CellAppearance = appearance14;
            ultraGridColumn2.Header.Caption = "Cantidad";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 35;
            ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn3.Header.Caption = "Descripción";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 183;
            ultraGridColumn4.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance15.TextHAlignAsString = "Right";
            ultraGridColumn4.CellAppearance = appearance15;
            ultraGridColumn4.Header.Caption = "Precio";
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 67;
            ultraGridColumn5.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance16.TextHAlignAsString = "Center";
            ultraGridColumn5.CellAppearance = appearance16;
            ultraGridColumn5.Header.Caption = "Tipo";
            ultraGridColumn5.Header.VisiblePosition = 6;
            ultraGridColumn5.Width = 35;
            ultraGridColumn6.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance17.TextHAlignAsString = "Right";
            ultraGridColumn6.CellAppearance = appearance17;
            ultraGridColumn6.Header.Caption = "Descuento";
            ultraGridColumn6.Header.VisiblePosition = 4;
            ultraGridColumn6.Width = 67;
            ultraGridColumn7.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance18.TextHAlignAsString = "Right";
            ultraGridColumn7.CellAppearance = appearance18;
            ultraGridColumn7.Header.Caption = "Subtotal";
            ultraGridColumn7.Header.VisiblePosition = 5;
            ultraGridColumn7.Width = 66;
            appearance19.Image = resources.GetObject("appearance44.Image");
            appearance19.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance19.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn8.CellAppearance = appearance19;
            appearance20.Image = resources.GetObject("appearance45.Image");
            appearance20.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance20.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn8.CellButtonAppearance = appearance20;
            ultraGridColumn8.Header.Caption = "Eliminar";
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            ultraGridColumn8.Width = 30;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8});
            this.grDetalleFactura.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grDetalleFactura.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grDetalleFactura.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance21.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance21.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance21.BorderColor = System.Drawing.SystemColors.Window;
            this.grDetalleFactura.DisplayLayout.GroupByBox.Appearance = appearance21;
            appearance22.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grDetalleFactura.DisplayLayout.GroupByBox.BandLabelAppearance = appearance22;
            this.grDetalleFactura.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance23.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance23.BackColor2 = System.Drawing.SystemColors.Control;
            appearance23.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance23.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grDetalleFactura.DisplayLayout.GroupByBox.PromptAppearance = appearance23;
            this.grDetalleFactura.DisplayLayout.MaxColScrollRegions = 1;
            this.grDetalleFactura.DisplayLayout.MaxRowScrollRegions = 1;
            appearance24.BackColor = System.Drawing.SystemColors.Window;
            appearance24.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grDetalleFactura.DisplayLayout.Override.ActiveCellAppearance = appearance24;
            appearance25.BackColor = System.Drawing.SystemColors.Highlight;
            appearance25.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grDetalleFactura.DisplayLayout.Override.ActiveRowAppearance = appearance25;
            this.grDetalleFactura.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grDetalleFactura.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            this.grDetalleFactura.DisplayLayout.Override.CardAreaAppearance = appearance26;
            appearance27.BorderColor = System.Drawing.Color.Silver;
            appearance27.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grDetalleFactura.DisplayLayout.Override.CellAppearance = appearance27;
            this.grDetalleFactura.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grDetalleFactura.DisplayLayout.Override.CellPadding = 0;
            appearance28.BackColor = System.Drawing.SystemColors.Control;
            appearance28.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance28.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance28.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance28.BorderColor = System.Drawing.SystemColors.Window;
            this.grDetalleFactura.DisplayLayout.Override.GroupByRowAppearance = appearance28;
            appearance29.TextHAlignAsString = "Left";
            this.grDetalleFactura.DisplayLayout.Override.HeaderAppearance = appearance29;
            this.grDetalleFactura.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grDetalleFactura.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance30.BackColor = System.Drawing.SystemColors.Window;
            appearance30.BorderColor = System.Drawing.Color.Silver;
            this.grDetalleFactura.DisplayLayout.Override.RowAppearance = appearance30;
            this.grDetalleFactura.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.VisibleIndex;
            this.grDetalleFactura.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.grDetalleFactura.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance31.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grDetalleFactura.DisplayLayout.Override.TemplateAddRowAppearance = appearance31;
            this.grDetalleFactura.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grDetalleFactura.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grDetalleFactura.Location = new System.Drawing.Point(6, 189);
            this.grDetalleFactura.Name = "grDetalleFactura";
            this.grDetalleFactura.Size = new System.Drawing.Size(620, 254);
            this.grDetalleFactura.TabIndex = 6;
            this.grDetalleFactura.Text = "ultraGrid1";
            this.grDetalleFactura.Click += new System.EventHandler(this.grDetalleFactura_Click);
            this.grDetalleFactura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grDetalleFactura_KeyDown);
            this.grDetalleFactura.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grDetalleFactura_ClickCellButton);
            this.grDetalleFactura.DoubleClick += new System.EventHandler(this.grDetalleFactura_DoubleClick);
            this.grDetalleFactura.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grDetalleFactura_InitializeLayout);
            this.grDetalleFactura.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grDetalleFactura_CellChange);
            // 
            // dsFacturacionExpocentro1
            // 
            this.dsFacturacionExpocentro1.DataSetName = "dsFacturacionExpocentro";
            this.dsFacturacionExpocentro1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 300000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // cmdreimprimir
            // 
            this.cmdreimprimir.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdreimprimir.BackColor = System.Drawing.Color.LightSkyBlue;
            this.cmdreimprimir.FlatAppearance.BorderColor = System.Drawing.Color.LightSkyBlue;
            this.cmdreimprimir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdreimprimir.Location = new System.Drawing.Point(322, 540);
            this.cmdreimprimir.Name = "cmdreimprimir";
            this.cmdreimprimir.Size = new System.Drawing.Size(135, 43);
            this.cmdreimprimir.TabIndex = 34;
            this.cmdreimprimir.Text = "Reimprimir (F6)";
            this.cmdreimprimir.UseVisualStyleBackColor = false;
            this.cmdreimprimir.Click += new System.EventHandler(this.button1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(4, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(193, 53);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // frmFacturacionExpocentro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(634, 588);
            this.ControlBox = false;
            this.Controls.Add(this.cmdreimprimir);
            this.Controls.Add(this.txtTotal);
            this.Controls.Add(this.ultraLabel9);
            this.Controls.Add(this.txtImpuesto);
            this.Controls.Add(this.ultraLabel8);
            this.Controls.Add(this.txtSubTotal);
            this.Controls.Add(this.ultraLabel7);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.cmdCerrar);
            this.Controls.Add(this.cmdNuevo);
            this.Controls.Add(this.cmdFacturar);
            this.Controls.Add(this.grDetalleFactura);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.ultraLabel1);
            this.Name = "frmFacturacionExpocentro";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Facturacion Rapida";
            this.Load += new System.EventHandler(this.frmFacturacionExpocentro_Load);
            this.Activated += new System.EventHandler(this.frmFacturacionExpocentro_Activated);
            this.Click += new System.EventHandler(this.frmFacturacionExpocentro_Click);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmFacturacionExpocentro_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoBarra)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtfecha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuesto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grDetalleFactura)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFacturacionExpocentro1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
