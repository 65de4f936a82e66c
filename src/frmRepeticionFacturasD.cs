/*
 * Reprints an invoice of the current branch. The user types an invoice number, or presses F2 to
 * pick one from a search dialog, then presses F11 or the print button: the invoice is looked up by
 * number and branch and sent to ImprimirFactura. F12 closes the form. The constructor takes a
 * connection that the caller already opened, loads the branch record, and fills a list of banners
 * that have clients by querying facturas_banners. The three printer radio buttons clear one
 * another when one is checked. Pressing Enter moves the focus to the print button.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

//Variables especiales de la clase Connection Pool
using Galnelin.Core;

//Variables especiales para la conexión a la Base de Datos
using Devart.Data.PostgreSql;
using System.Data.Common;
using System.Runtime.Remoting.Messaging;
using Galnelin.Core.Users_Login;

namespace Galnelin.Bodega
{
	public partial class frmRepeticionFacturasD : System.Windows.Forms.Form
	{
        private ConnectionPool cpPool;
        private PgSqlConnection pscConnection;
        private Sucursal sSucursal;
        /// <summary>
        /// When true, Dispose closes the connection through cpPool. The constructor sets it to
        /// false, so the connection passed in is left open for the caller.
        /// </summary>
        private Boolean usaPool;
        private UsersLogin usersLogin;

        #region Constructor
        public frmRepeticionFacturasD(PgSqlConnection pConnection, String psSucursal
                                      ,Galnelin.Core.Users_Login.UsersLogin ulUserLogin)
        {
            //Obligatorio para el diseñador de Windows Forms
            InitializeComponent();

            // Se genera el punto de entrada a la conexión a la base de datos
            pscConnection = pConnection;
            usaPool = false;
            usersLogin = ulUserLogin;

            // The branch's NumSucursal is later used both by the F2 search and by the invoice
            // lookup.
            sSucursal = new Sucursal(pscConnection);
            sSucursal.RecuperarRegistro(psSucursal);

            // Both lists must be created before CargarListaClientesBanners runs, because that
            // method calls Clear on them first and would throw on null.
            ListaBannerAplicarACliente = new ArrayList();
            ListaDeBannerActivosConClientes = new ArrayList();
            CargarListaClientesBanners(pConnection);
        }
        #endregion

		private void frmRepeticionFacturas_Load(object sender, System.EventArgs e)
		{
			
		}

		private void frmRepeticionFacturas_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			
		}

		private void frmRepeticionFacturas_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// These shortcuts reach the form even when a child control has focus, because the
			// designer sets KeyPreview to true.
			if (e.KeyCode == Keys.F11)
			{
				this.cmdVistaPreliminar_Click(sender, e);
			}
			else if (e.KeyCode == Keys.F12)
			{
				this.cmdCerrar_Click(sender, e);
			}
            else if (e.KeyCode == Keys.F2) {
                // The search dialog is modal. After it closes, whatever its NumeroSeleccionado
                // holds overwrites the text in the invoice box.
                Galnelin.Bodega.frmBuscarDocumento frmBuscar = new Galnelin.Bodega.frmBuscarDocumento(pscConnection, sSucursal.NumSucursal, true);
                frmBuscar.ShowDialog();
                txtNumeroFactura.Text = frmBuscar.NumeroSeleccionado;
            }
		}

		private void cmdVistaPreliminar_Click(object sender, System.EventArgs e)
		{
            this.button1.Visible = true;
			//-------------------------------------------------------------
			if(this.txtNumeroFactura.Text.Trim() != "")
			{
				Galnelin.Core.Factura fFactura = new Galnelin.Core.Factura(ref pscConnection);
                    
					// The lookup uses the trimmed text and the branch number, so " 1234 " is
					// searched as "1234" for this branch only.
					if(fFactura.RecuperarRegistro(this.txtNumeroFactura.Text.Trim(), sSucursal.NumSucursal) == true)
					{
                    // Prints with two empty strings, the current login, true and the invoice's own
                    // Es_CCP flag. Focus then returns to the box so the next number can be typed.
                    fFactura.ImprimirFactura("", "", usersLogin, true, fFactura.Es_CCP);
                    this.txtNumeroFactura.Focus();
					}
					else
					{
						MessageBox.Show("Error: El número de factura no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					}
			}
			else
			{
				MessageBox.Show("Error: Debe ingresar un número de factura.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
		}

		private void cmdCerrar_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void txtNumeroFactura_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				this.cmdVistaPreliminar.Focus();
			}
		}

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
			
		}

		private void rdImpresoraImpacto_CheckedChanged(object sender, System.EventArgs e)
		{
			// Clearing the other two buttons raises their CheckedChanged events, but each handler
			// acts only when its own button is checked, so the chain stops there.
			if(this.rdImpresoraImpacto.Checked == true)
			{
				this.rd3plg.Checked = false;
				this.rd4plg.Checked = false;
			}
		}

		private void rd3plg_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.rd3plg.Checked == true)
			{
				this.rdImpresoraImpacto.Checked = false;
				this.rd4plg.Checked = false;
			}
		}

		private void rd4plg_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.rd4plg.Checked == true)
			{
				this.rdImpresoraImpacto.Checked = false;
				this.rd3plg.Checked = false;
			}
		}

		private void rdImpresoraImpacto_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				this.cmdVistaPreliminar.Focus();
			}
		}

		private void rd3plg_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				this.cmdVistaPreliminar.Focus();
			}
		}

		private void rd4plg_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				this.cmdVistaPreliminar.Focus();
			}
		}

		private void frmRepeticionFacturasD_Activated(object sender, System.EventArgs e)
		{
			// Runs on every activation, not only the first, so the cursor always comes back to the
			// invoice number.
			this.txtNumeroFactura.Focus();
		}

		private void rd3ave_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}
        /// <summary>
        /// método que carga un arrayList con todos los clientes registrados en banners activos
        /// </summary>
        private void CargarListaClientesBanners(PgSqlConnection pConnection)
        {
            this.ListaDeBannerActivosConClientes.Clear();
            this.ListaBannerAplicarACliente.Clear();
            // Reads every id_banner in ascending order.
            PgSqlDataReader datosBanners = new PgSqlCommand("SELECT id_banner" + "\r\n" +
                                                            @"                           FROM public.facturas_banners
                           order by id_banner asc;", pConnection).ExecuteReader();
            while (datosBanners.Read())
            {
                // The command runs on pConnection, but each banner gets pscConnection. The
                // constructor has already set both to the same connection.
                Galnelin.Bodega.V2.Facturacion.Clases.BannerClientes banner = new Galnelin.Bodega.V2.Facturacion.Clases.BannerClientes(pscConnection);
                // A banner is kept only when loading its client list returns true.
                // ListaBannerAplicarACliente is cleared here but not filled.
                if (banner.CargarListaClientesBanner(datosBanners.GetInt32(0)))
                {
                    this.ListaDeBannerActivosConClientes.Add(banner);
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void ultraButton1_Click(object sender, EventArgs e)
        {
            // Opens the credit note reprint form without blocking, as a child of this form's MDI
            // parent, and shares this connection and login.
            new Galnelin.Core.CambiosFiscales.Reportes.Facturacion.Reportes.Repetir_Nota_Credito.frmRepetirNotaCredito(this.pscConnection, usersLogin)
            {
                MdiParent = this.MdiParent
            }.Show();
        }
    }
}
