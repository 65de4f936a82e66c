/*
 * A Windows Forms user control that shows an invoice's detail lines in a grid bound to a quotation
 * dataset, along with currency editors for the totals and color pickers for the price types. Its
 * fields keep the state used while invoicing: the connection, the user and session data, the sale
 * and payment types, the caches, and the service and combo tables. The constructor builds the
 * controls and the empty collections. ExtraerCarrito pulls a cart for a token through
 * AuthorizationApi, adds its quantities to rows that already hold the same product code, and
 * writes the remaining items into new grid rows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;

using Galnelin.Core;
using static Galnelin.Core.Tools;


using Galnelin.Core.Inventarios;

using Galnelin.Bodega.V2.Busqueda.Sp;
using Devart.Data.PostgreSql;
using Galnelin.Bodega.V2.Facturacion.Clases;
using Galnelin.Bodega.V2.Facturacion.Forms;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
	/// <summary>
	/// Descripción breve de Detalle.
	/// </summary>
	public partial class cDetalleFactura : System.Windows.Forms.UserControl
	{		
		private System.Windows.Forms.Panel pBottom;
		private System.Windows.Forms.Panel pFill;		
		public Infragistics.Win.UltraWinGrid.UltraGrid grdDetalle;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;		
		public bool CodB=false;
		public Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion dsCotizacion1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtTotal;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtImpuesto;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtDescuento;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtSubTotal;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		public Galnelin.Core.Users_Login.UsersLogin UserActual = null;
		public ArrayList CombosPromosAplicadosAFactura;  //combopromos para normalizar en la factura                
        private string codigoproductoviejo;
        PgSqlConnection pscConnection;
        string sUser;
        public TipoFacturacion tTipoFacturacion;
        TiposPago tPago;
        TiposFactura tFactura;
        UltraGridCell _ErrorCell;
        ValidarFacturacion vFacturacion;
        MonedaCambio mcCambio;
        Sucursal soSucursal;
        bool esExenta = false;
        bool esOrdenTrabajo = false;
        Galnelin.Bodega.V2.Busqueda.frmConsultaProducto frmConsulta;
        System.Collections.Hashtable hServicios;
        System.Collections.Hashtable hCombos;
        Galnelin.Core.Cache.ProductosCache pCache = null;
        Galnelin.Core.Cache.InventariosCache iCache = null;
        int iVehiculoId;
        int nMeses = 0;
        int vCodigoEmisorExtraF;
        decimal vTasaInteresExtraF;
        #region Campos que el 09/may/2012 no se que hacen Se cambia el campo que no sirve de la clase detalles de modificar
        /// <summary>
        ///  esta propiedad puede que este de mas, compruebo que el campo aun no existe en ningún 
        /// lado y puede que este de mas
        /// </summary>
        public int VehiculoID
        {
            // Returns the stored vehicle id unchanged.
            get
            {
                return iVehiculoId;
            }
            // The value is always stored, but it is passed on to frmConsulta only when
            // pscConnection is non-null; before a connection is set, the consult form does not get
            // it.
            set
            {
                iVehiculoId = value;

                if (pscConnection != null)
                {
                    frmConsulta.VehiculoID = iVehiculoId;
                }
            }
        }
        /// <summary>
        /// Plain wrapper around nMeses, which starts at 0 until set.
        /// </summary>
        public int NumMesesExtraF
        {
            get
            {
                return nMeses;
            }
            set
            {
                nMeses = value;
            }
        }

        public int CodigoEmisorExtraF
        {
            get
            {
                return vCodigoEmisorExtraF;
            }
            set
            {
                vCodigoEmisorExtraF = value;
            }
        }
        public decimal TasaInteresExtraF
        {
            get
            {
                return vTasaInteresExtraF;
            }
            set
            {
                vTasaInteresExtraF = value;
            }
        }
        #endregion
        /// <summary>
        /// These public editors are separate from the private total editors above, so outside code
        /// can reach them directly.
        /// </summary>
        public UltraCurrencyEditor txtDescuentoHidden;
        public UltraCurrencyEditor txtSubtotalHidden;
        public UltraCurrencyEditor txtImpuestoHidden;
        public UltraCurrencyEditor txtTotalHidden;
        private bool codigoproductos=false;
        private double valor1 = 0.0,valor2=0.0;
        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ColorPrecioMayorista;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ColorPrecioFlota;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ColorPrecioDetalle;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private ToolTip Tooltip;
        private System.ComponentModel.IContainer components;

        public string Pro_userToken;
        int iNumeroTransaccion=0;
        Galnelin.Core.CotizacionDetalle cdDetalle ;
        int iClienteExclusivo;
        int iClienteExperto;
        bool bMonedaBase;
        int codigotipoprecio=0;
        private string codigoproductoactual = "";
        string cuentaCredito;
        string sCuentaCredito = "";

        /// <summary>
        /// Both recovery flags are public and start false; nothing in this control sets them.
        /// </summary>
        public bool RecuperandoCotizacion = false;
        public bool RecuperandoFactura = false;

        public int CambiosFiscales_TipoDocumentoIdentificacionCliente;
        public string CambiosFiscales_Nombre_y_Apellido;
        public string CambiosFiscales_Numero_documento;

        /// <summary>
        /// esta propiedad indica si ya se llego al tope de las cantidades para proceder a mostrar
        /// la ventana y pedir la informacion extra cuando aun no se ha aplicado ningún
        /// producto, es por enele
        /// </summary>
        public bool LlegoATopeParaPedirDatosExtras = false;
        #region Métodos
        /// <summary>
        /// InitializeComponent runs first so the grid and editors exist; the hashtables and the
        /// combo list are then created so they start empty rather than null.
        /// </summary>
        public cDetalleFactura()
		{			
			// El Diseñador requiere esta llamada.
			InitializeComponent();
			this.hServicios = new System.Collections.Hashtable();
			this.hCombos = new System.Collections.Hashtable();
			this.CombosPromosAplicadosAFactura = new ArrayList();
		}
        
        /// <summary>
        /// For each cart item, every grid row is checked. A match needs the trimmed cell text to
        /// equal the item's code exactly, with the code itself not trimmed. For example, a row
        /// holding 2 and a cart item of 3 for the same code ends with 5. If several rows match,
        /// each one gets the quantity added.
        /// </summary>
        public void ExtraerCarrito(string p_token)
        {
            foreach (AuthorizationApi.codigo_cantidad carrito in AuthorizationApi.extraerCarrito(p_token,pscConnection))
            {
                try
                {
                    foreach (UltraGridRow row in grdDetalle.Rows)
                    {
                        if (row.Cells["codigoproducto"].Text.Trim() == carrito.Pro_codigoproducto)
                        {
                            row.Cells["cantidad"].Value = Convert.ToInt32(row.Cells["cantidad"].Value) + carrito.Pro_cantidad;
                            // Leaving edit mode commits the changed quantity to the grid.
                            grdDetalle.PerformAction(UltraGridAction.ExitEditMode, false, false);
                            carrito.Pro_cargado = true;
                        }
                    }
                    // Items merged into an existing row are not added again as new rows.
                    if (carrito.Pro_cargado)
                        continue;

                    // The grid is focused first so its active row and cell can be used as the
                    // insertion point.
                    grdDetalle.Focus();
                    UltraGridCell vCell = grdDetalle.ActiveCell;
                    UltraGridRow vRow = grdDetalle.ActiveRow;

                    // If the active row already has a product code, a new row is added to band 0
                    // and made active. An empty active row is reused instead. A null active row or
                    // cell value throws here, and the catch below skips the item.
                    if (!string.IsNullOrEmpty(vRow.Cells["codigoproducto"].Value.ToString()))
                    {
                        vRow = this.grdDetalle.DisplayLayout.Bands[0].AddNew();
                        this.grdDetalle.ActiveRow = vRow;
                        vCell = grdDetalle.ActiveCell;
                    }

                    vRow.Cells["codigoproducto"].Value = carrito.Pro_codigoproducto;
                    vRow.Cells["cantidad"].Value = carrito.Pro_cantidad;
 
                    // Puts back the active cell that was captured before the values were written.
                    grdDetalle.ActiveCell = vCell;

                    // Commits the new row's code and quantity.
                    grdDetalle.PerformAction(UltraGridAction.ExitEditMode, false, false);
                }
                catch (Exception)
                {
 
                }
                
            }
        }
        #endregion
        #region Eventos Personalizados
        /// <summary>
        /// The three events use delegate types declared on cHeaderFactura, so handlers have the
        /// same signatures as that control's events.
        /// </summary>
        public event cHeaderFactura.LastControlHandler LastControl;
		public event cHeaderFactura.ChainHandler Chain;
		public event cHeaderFactura.InputErrorHandler InputError;
        #endregion
        /// <summary> 
        /// Limpiar los recursos que se estén usando.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit dispose, but the base
			// Dispose always runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
