/*
 * Sets up the return and exchange form: on load it opens the shared PostgreSQL connection and
 * opens a second connection from the same connection string and password for the product lookup
 * form. It then gives the invoice detail control the connection, branch, user, quotation dataset
 * and billing settings, seeds a blank quotation row and fills the seller combo for the branch. The
 * F9, F8 and F12 keys run the register, cancel and close button handlers, and Return is passed to
 * the return grid's handlers according to the reference document type. Two layout handlers set
 * column captions, order, visibility and formats, and inserting a return row creates a detail
 * entry for the branch and starts editing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Devart.Data.PostgreSql;

using Galnelin.Core;
using static Galnelin.Core.Tools;
using Galnelin.Bodega.V2.Busqueda;
using Galnelin.Bodega.V2.Facturacion.Forms;
using Galnelin.Core.Users_Login;

namespace Galnelin.Bodega
{
	public partial class frmCambioDevolucion : Form
	{
        /// <summary>
        /// Returns the same connection object the form itself uses.
        /// </summary>
        public PgSqlConnection Connection { get { return pscConnection; } }

        /// <summary>
        /// Fills the "Vendedores" table behind the seller combo with the rows that
        /// ft_view_vendedores_sucursal returns for the current branch. The table is cleared first,
        /// so calling this again replaces the list instead of appending to it. Codes are trimmed
        /// and names are not, so a code of "  V01 " is stored as "V01". The connection must already
        /// be open.
        /// </summary>
        private void LlenarComboBox()
        {
            PgSqlCommand command = new PgSqlCommand(@"SELECT * FROM public.ft_view_vendedores_sucursal (
                                                                                    :p_sucursal
                                                                                )", pscConnection);
            command.Parameters.Add("p_sucursal", PgSqlType.VarChar).Value = sSucursal.NumSucursal;

            // The cast and the table lookup sit outside the try, so a DataSource that is not a
            // DataSet, or one with no "Vendedores" table, throws to the caller instead of showing
            // the message box.
            DataTable dtVendedores = ((DataSet)cbxCodigoVendedor.DataSource).Tables["Vendedores"];
            dtVendedores.Clear();
            try
            {
                // If reading fails partway, the error appears in a message box and any rows
                // already added stay in the table.
                PgSqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    DataRow rRow = dtVendedores.NewRow();
                    rRow["Código"] = reader.GetString("codigovendedor").Trim();
                    rRow["Nombre"] = reader.GetString("nombre");
                    dtVendedores.Rows.Add(rRow);
                }
                reader.Close();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The order matters here: the connection is opened first, because the lookup form's second
        /// connection, the detail control and LlenarComboBox all depend on it.
        /// </summary>
        private void frmCambioDevolucion_Load(object sender, EventArgs e)
        {
            if (pscConnection.State != ConnectionState.Open)
            {
                pscConnection.Open();
            }

            // The password is copied explicitly along with the connection string before the second
            // connection is opened.
            PgSqlConnection banderaConnection = new PgSqlConnection(pscConnection.ConnectionString);
            banderaConnection.Password = pscConnection.Password;
            banderaConnection.Open();

            // The product lookup form gets the second connection, so its queries run on a session
            // apart from pscConnection.
            frmConsulta = new frmConsultaProducto(banderaConnection, sSucursal.NumSucursal, tfTipo, UserActual);

            // The detail control receives the same connection and the same dsCotizacion1 instance
            // that NewFactura resets just afterward.
            cDetalleFactura1.Connection = pscConnection;
            cDetalleFactura1.User = pscConnection.UserId;
            cDetalleFactura1.UserActual = UserActual;
            cDetalleFactura1.Sucursal = sSucursal;
            cDetalleFactura1.Cotizacion = dsCotizacion1;
            cDetalleFactura1.TipoFacturacion = tfTipo;
            cDetalleFactura1.CodigoTipoPrecio = codigotipoprecio;
            cDetalleFactura1.TipoPago = tPago;
            cDetalleFactura1.TipoFactura = tFactura;
            NewFactura();
            LlenarComboBox();

            // When the form is shown as a dialog, focus starts on the exchange grid.
            if (bDialog) grdDetalleCambio.Focus();
        }

        /// <summary>
        /// Clears every table in dsCotizacion1 and adds one header row numbered "1" for the current
        /// branch, with an empty client name and notes and all amounts at zero. An
        /// InvalidCastException from the add is ignored, so in that case the dataset is left with
        /// no header row.
        /// </summary>
        private void NewFactura()
        {
            dsCotizacion1.Clear();
            dsCotizacion.cotizacionesRow crFila = (dsCotizacion.cotizacionesRow)dsCotizacion1.cotizaciones.NewRow();
            crFila.numerocotizacion = "1";
            crFila.sucursal = sSucursal.NumSucursal;

            crFila.nombrecliente = "";
            crFila.observaciones = "";
            crFila.total = 0M;
            crFila.subtotal = 0M;
            crFila.impuesto = 0M;
            crFila.descuento = 0M;

            try
            {
                dsCotizacion1.cotizaciones.AddcotizacionesRow(crFila);
            }
            catch (System.InvalidCastException) { }
        }

        /// <summary>
        /// Leaves e.Cancel unchanged, so closing goes ahead as far as this handler is concerned.
        /// </summary>
        private void frmCambioDevolucion_Closing(object sender, CancelEventArgs e)
		{

		}

		/// <summary>
		/// F9 and F8 act only while their button is enabled, and F12 always acts. Focus moves to
		/// the button before its click handler runs.
		/// </summary>
		private void frmCambioDevolucion_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F9) 
			{
				if(cmdRegistrar.Enabled) 
				{
					cmdRegistrar.Focus();
					cmdRegistrar_Click(sender, e);
				}
			}
			else if(e.KeyCode == Keys.F8) 
			{
				if(cmdCancelar.Enabled)
				{
					cmdCancelar.Focus();
					cmdCancelar_Click(sender, e);
				}
			}
			else if(e.KeyCode == Keys.F12)
			{
				cmdCerrar.Focus();
				cmdCerrar_Click(sender, e);
			}
			// Return is checked on its own, after the function keys. If the trimmed reference type
			// is "Factura", the key is passed to the grid's KeyDown whenever a cell is active.
			if(e.KeyCode == Keys.Return)
			{
				if(cbxTipoDocumentoRef.Text.Trim() == "Factura")
				{
					if(grdDetalleDevolucion.Rows.Count > 0 && grdDetalleDevolucion.ActiveCell != null)
					{
						grdDetalleDevolucion_KeyDown(sender, e);
					}
				}
				else
				{
					if(grdDetalleDevolucion.Rows.Count > 0 && grdDetalleDevolucion.ActiveCell != null)
					{
						// In the cantidad column, the update handler is called by hand and the
						// cursor moves to the previous row in edit mode. Any other column goes to
						// the grid's KeyDown.
						if(grdDetalleDevolucion.ActiveCell.Column.Key == "cantidad")
						{
							// The handler is called directly with the active cell, so its update
							// logic runs at the moment Return is pressed.
							grdDetalleDevolucion_AfterCellUpdate(sender, new Infragistics.Win.UltraWinGrid.CellEventArgs(grdDetalleDevolucion.ActiveCell));
							grdDetalleDevolucion.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.PrevRowFromCell, false, false);
							grdDetalleDevolucion.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode);
						}
						else grdDetalleDevolucion_KeyDown(sender, e);
					}
				}
			}
		}

		/// <summary>
		/// The columns depend on the combo text, which is compared here without trimming. With
		/// "Factura", the number column is numerofactura and the commission columns are hidden.
		/// Otherwise numerodocumento and tipotransaccion are used. The bound table must contain
		/// every column for the branch taken, or the column indexer fails.
		/// </summary>
		private void grdDetalleDocumento_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			e.Layout.Bands[0].Columns["numerotransaccion"].Header.Caption = "No. Trans.";
			e.Layout.Bands[0].Columns["numerotransaccion"].Header.VisiblePosition = 0;
			e.Layout.Bands[0].Columns["numerotransaccion"].Width = 90;
			if (cbxTipoDocumentoRef.Text == "Factura")
			{
				e.Layout.Bands[0].Columns["numerofactura"].Header.Caption = "No. Factura";
				e.Layout.Bands[0].Columns["numerofactura"].Header.VisiblePosition = 1;
				e.Layout.Bands[0].Columns["numerofactura"].Hidden = true;
				e.Layout.Bands[0].Columns["numerofactura"].TabStop = false;
			}
			else
			{
				e.Layout.Bands[0].Columns["numerodocumento"].Header.Caption = "No. Documento";
				e.Layout.Bands[0].Columns["numerodocumento"].Header.VisiblePosition = 1;
				e.Layout.Bands[0].Columns["numerodocumento"].Hidden = true;
				e.Layout.Bands[0].Columns["numerodocumento"].TabStop = false;
			}
			e.Layout.Bands[0].Columns["sucursal"].Header.Caption = "Sucursal";
			e.Layout.Bands[0].Columns["sucursal"].Header.VisiblePosition = 2;
			e.Layout.Bands[0].Columns["sucursal"].Hidden = true;
			e.Layout.Bands[0].Columns["sucursal"].TabStop = false;
			e.Layout.Bands[0].Columns["codigoproducto"].Header.Caption = "Código";
			e.Layout.Bands[0].Columns["codigoproducto"].Header.VisiblePosition = 3;
			e.Layout.Bands[0].Columns["codigoproducto"].Width = 110;
			e.Layout.Bands[0].Columns["descripcion"].Header.Caption = "Descripción";
			e.Layout.Bands[0].Columns["descripcion"].Header.VisiblePosition = 4;
			e.Layout.Bands[0].Columns["descripcion"].TabStop = false;
			e.Layout.Bands[0].Columns["descripcion"].Width = 300;
			e.Layout.Bands[0].Columns["cantidad"].Header.Caption = "Cantidad";
			e.Layout.Bands[0].Columns["cantidad"].Header.VisiblePosition = 5;
			// Quantities show as whole numbers with group separators, so 1234 appears as 1,234.
			// Money columns keep two decimals, so 1234.5 appears as 1,234.50.
			e.Layout.Bands[0].Columns["cantidad"].Format = "#,##0";
			e.Layout.Bands[0].Columns["precioventa"].Header.Caption = "Precio";
			e.Layout.Bands[0].Columns["precioventa"].Header.VisiblePosition = 6;
			e.Layout.Bands[0].Columns["precioventa"].Format = "#,##0.00";
			e.Layout.Bands[0].Columns["descuento"].Header.Caption = "Descuento";
			e.Layout.Bands[0].Columns["descuento"].Header.VisiblePosition = 7;
			e.Layout.Bands[0].Columns["descuento"].Format = "#,##0.00";
			e.Layout.Bands[0].Columns["total"].Header.Caption = "Total";
			e.Layout.Bands[0].Columns["total"].Header.VisiblePosition = 8;
			e.Layout.Bands[0].Columns["total"].TabStop = false;
			e.Layout.Bands[0].Columns["total"].Format = "#,##0.00";
			if (cbxTipoDocumentoRef.Text == "Factura")
			{
				e.Layout.Bands[0].Columns["comisionvendedor"].Header.Caption = "Com. Vendedor";
				e.Layout.Bands[0].Columns["comisionvendedor"].Header.VisiblePosition = 9;
				e.Layout.Bands[0].Columns["comisionvendedor"].Hidden = true;
				e.Layout.Bands[0].Columns["comisionvendedor"].TabStop = false;
				e.Layout.Bands[0].Columns["comisionmecanico"].Header.Caption = "Com. Mecánico";
				e.Layout.Bands[0].Columns["comisionmecanico"].Header.VisiblePosition = 10;
				e.Layout.Bands[0].Columns["comisionmecanico"].Hidden = true;
				e.Layout.Bands[0].Columns["comisionmecanico"].TabStop = false;
			}
			else
			{
				e.Layout.Bands[0].Columns["tipotransaccion"].Header.Caption = "Tipo";
				e.Layout.Bands[0].Columns["tipotransaccion"].Header.VisiblePosition = 9;
				e.Layout.Bands[0].Columns["tipotransaccion"].TabStop = false;
				e.Layout.Bands[0].Columns["tipotransaccion"].Width = 30;
				// These three columns exist only in the non-invoice table, so they are hidden only
				// in this branch.
				e.Layout.Bands[0].Columns["unidad_venta"].Hidden = true;
				e.Layout.Bands[0].Columns["costo_producto_especial"].Hidden = true;
				e.Layout.Bands[0].Columns["promo_liquidacion"].Hidden = true;
			}
			// AutoFitColumns stretches the columns to the grid width, so the widths set above end
			// up as relative sizes.
			e.Layout.AutoFitColumns = true;
		}

		/// <summary>
		/// In the return grid, description, price, discount, total and UV are disabled, so the user
		/// types only the transaction number, the product code and the quantity. Code, description
		/// and the amount columns are also removed from the tab order.
		/// </summary>
		private void grdDetalleDevolucion_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			e.Layout.Bands[0].Columns["numerotransaccion"].Header.Caption = "No. Trans.";
			e.Layout.Bands[0].Columns["numerotransaccion"].Header.VisiblePosition = 0;

			e.Layout.Bands[0].Columns["numerodocumento"].Header.Caption = "No. Documento";
			e.Layout.Bands[0].Columns["numerodocumento"].Header.VisiblePosition = 1;
			e.Layout.Bands[0].Columns["numerodocumento"].Hidden = true;
			e.Layout.Bands[0].Columns["numerodocumento"].TabStop = false;
			e.Layout.Bands[0].Columns["sucursal"].Header.Caption = "Sucursal";
			e.Layout.Bands[0].Columns["sucursal"].Header.VisiblePosition = 2;
			e.Layout.Bands[0].Columns["sucursal"].Hidden = true;
			e.Layout.Bands[0].Columns["sucursal"].TabStop = false;
			e.Layout.Bands[0].Columns["codigoproducto"].Header.Caption = "Código";
			e.Layout.Bands[0].Columns["codigoproducto"].Header.VisiblePosition = 3;
			e.Layout.Bands[0].Columns["codigoproducto"].TabStop = false;
			e.Layout.Bands[0].Columns["codigoproducto"].Width = 110;
			e.Layout.Bands[0].Columns["descripcion"].Header.Caption = "Descripción";
			e.Layout.Bands[0].Columns["descripcion"].Header.VisiblePosition = 4;
			e.Layout.Bands[0].Columns["descripcion"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
			e.Layout.Bands[0].Columns["descripcion"].TabStop = false;
			e.Layout.Bands[0].Columns["descripcion"].Width = 300;
			e.Layout.Bands[0].Columns["cantidad"].Header.Caption = "Cantidad";
			e.Layout.Bands[0].Columns["cantidad"].Format = "#,##0";
			e.Layout.Bands[0].Columns["cantidad"].Header.VisiblePosition = 5;
			e.Layout.Bands[0].Columns["precioventa"].Header.Caption = "Precio";
			e.Layout.Bands[0].Columns["precioventa"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
			e.Layout.Bands[0].Columns["precioventa"].TabStop = false;
			e.Layout.Bands[0].Columns["precioventa"].Format = "#,##0.00";
			e.Layout.Bands[0].Columns["precioventa"].Header.VisiblePosition = 6;
			e.Layout.Bands[0].Columns["descuento"].Header.Caption = "Descuento";
			e.Layout.Bands[0].Columns["descuento"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
			e.Layout.Bands[0].Columns["descuento"].TabStop = false;
			e.Layout.Bands[0].Columns["descuento"].Format = "#,##0.00";
			e.Layout.Bands[0].Columns["descuento"].Header.VisiblePosition = 7;
			e.Layout.Bands[0].Columns["total"].Header.Caption = "Total";
			e.Layout.Bands[0].Columns["total"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
			e.Layout.Bands[0].Columns["total"].Header.VisiblePosition = 8;
			e.Layout.Bands[0].Columns["total"].TabStop = false;
			e.Layout.Bands[0].Columns["total"].Format = "#,##0.00";
			e.Layout.Bands[0].Columns["tipotransaccion"].Header.Caption = "Tipo";
			e.Layout.Bands[0].Columns["tipotransaccion"].Header.VisiblePosition = 9;
			e.Layout.Bands[0].Columns["tipotransaccion"].Hidden = true;
			e.Layout.Bands[0].Columns["tipotransaccion"].TabStop = false;
			e.Layout.Bands[0].Columns["unidad_venta"].Header.Caption = "UV";
			// This shares position 9 with tipotransaccion, which is hidden, so UV takes that slot.
			e.Layout.Bands[0].Columns["unidad_venta"].Header.VisiblePosition = 9;
			e.Layout.Bands[0].Columns["unidad_venta"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
			e.Layout.Bands[0].Columns["unidad_venta"].Hidden = false;
			e.Layout.Bands[0].Columns["unidad_venta"].TabStop = false;
			e.Layout.AutoFitColumns = true;
		}

		/// <summary>
		/// Each new return row asks cddcDevoluciones for a detail, which is cast to DetalleVenta
		/// and given the current branch. The cursor then moves to numerotransaccion in edit mode,
		/// so entry begins with the transaction number.
		/// </summary>
		private void grdDetalleDevolucion_AfterRowInsert(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
		{
            DetalleVenta venta = (DetalleVenta)cddcDevoluciones.NewDetalle();
            venta.Sucursal = sSucursal.NumSucursal;
            grdDetalleDevolucion.ActiveCell = e.Row.Cells["numerotransaccion"];

            grdDetalleDevolucion.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode, false, false);
        }
	}
}
