/*
 * Shows the products a promotion offers and lets the user choose the quantities to take from them.
 * The constructor loads the rows from a PostgreSQL function into the typed table bound to
 * grDetalle. For list B, only rows priced at or under a limit are kept. Grid edits keep the
 * seleccionar flag in step with each row's quantity. Finalizar checks the choice against the
 * required quantity, copies the selected rows into ListaProductos as RecPromo records and sets
 * DialogResult to OK. F9, Esc and Enter work from the grid, the search box, the search button and
 * the form.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Devart.Data.PostgreSql; 
using Galnelin.Bodega.V2.Facturacion.Clases;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmListaA_B : Form
    {
        /// <summary>
        /// Text sent unchanged as the :query argument of the stored function.
        /// </summary>
        string Query;
        PgSqlConnection psConnection;
        /// <summary>
        /// Serves both as the highest number of rows that may be checked and as the exact total of
        /// quantities that Finalizar requires.
        /// </summary>
        int Cantidad_Puede_Seleccionar;
        string sSucursal; char Lista;
        /// <summary>
        /// Holds RecPromo items, filled only when Finalizar passes every check; callers read it
        /// after the dialog returns OK.
        /// </summary>
        public ArrayList ListaProductos;
        /// <summary>
        /// Used only for list B, as an inclusive upper price bound.
        /// </summary>
        decimal LimitePrecioListaB;
       
        public frmListaA_B( PgSqlConnection pscConnection,string query,int cantidad_puede_seleccionar_,string Sucursal,char Lista_,decimal LimitePrecio )
        {
            // Has to run first, because the labels changed below are created here.
            InitializeComponent();
            
            psConnection             = pscConnection;
            ListaProductos           = new ArrayList();
            // Appends the number to the designer text, e.g. 3 gives "La Cantidad que debe
            // seleccionar es de: 3".
            lblCantidadPermitida.Text += cantidad_puede_seleccionar_.ToString();
            Cantidad_Puede_Seleccionar = cantidad_puede_seleccionar_;
            Query = query;

            // Zero or a negative count selects the error text for this label, which the designer
            // leaves hidden.
            if( cantidad_puede_seleccionar_ > 0 )
                lblDescripcion.Text = @"Debe Seleccionar "+ cantidad_puede_seleccionar_.ToString()+" Producto(s) de la Lista";
            else
                lblDescripcion.Text = @"Pacere que hay un error en la configuración de ésta Promoción...";

            sSucursal = Sucursal;  Lista = Lista_;
            LimitePrecioListaB = LimitePrecio;
            // Runs last, because it reads Query, sSucursal and LimitePrecioListaB, which are set
            // above.
            CargarQuery(Lista_);

        }
		
        
        /// <summary>
        /// Bound to the Cerrar button and called for Esc from the key handler.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Clears the other option when this one is checked; both options are hidden in the
        /// designer.
        /// </summary>
        private void rdCodigoProducto_CheckedChanged(object sender, EventArgs e)
        {
            if( this.rdCodigoProducto.Checked )
                this.rdOEM.Checked = false;
        }

        private void rdOEM_CheckedChanged(object sender, EventArgs e)
        {
             if( this.rdOEM.Checked )
                this.rdCodigoProducto.Checked = false;
        }

        /// <summary>
        /// Any letter other than A or B, in either case, loads nothing and leaves the grid empty.
        /// Errors are shown in a message box and not rethrown, so the form still opens.
        /// </summary>
        void CargarQuery(char ListaSeleccionada)
        {
            if( ListaSeleccionada == 'A' || ListaSeleccionada == 'a' )
            {
                try
                {
                    PgSqlCommand psCommand1 = new PgSqlCommand(   @"select codigoproducto,
                                          descripcion,
                                          precio,
                                          seleccionar,
                                          cantidad
                                    from lealtad.sp_lealtad_cargar_promo_especial_segun_query ( :query, :sucursal )", psConnection
                                      );

                    // The query text and branch are sent as bound parameters rather than joined
                    // into the SQL.
                    psCommand1.Parameters.Add( "query",    PgSqlType.VarChar   ).Value = Query;
                    psCommand1.Parameters.Add( "sucursal", PgSqlType.VarChar   ).Value = sSucursal;

                    var psAdapter = new PgSqlDataAdapter( psCommand1 );

                    // The function supplies codigoproducto, descripcion, precio, seleccionar and
                    // cantidad, and eliminar stays unset here.
                    psAdapter.Fill( dsCombos1.lista_de_producto );
                }
                catch (Exception ex)
                {
                    MessageBox.Show(    "¡No se pudo Cargar el Query de Lista de Productos!\n"+ex.Message
                                      , "Error en la Consulta SQL",MessageBoxButtons.OK, MessageBoxIcon.Error
                                   );
                }
            }
            else if( ListaSeleccionada == 'B' || ListaSeleccionada == 'b' )
            {
                try
                {
                    PgSqlCommand psCommand1 = new PgSqlCommand(   @"select codigoproducto,
                                                descripcion,
                                                precio,
                                                seleccionar,
                                                cantidad
                                        from lealtad.sp_lealtad_cargar_promo_especial_segun_query ( :query, :sucursal )", psConnection
                                      );

                    psCommand1.Parameters.Add( "query",    PgSqlType.VarChar   ).Value = Query;
                    psCommand1.Parameters.Add( "sucursal", PgSqlType.VarChar   ).Value = sSucursal;

                    PgSqlDataAdapter psAdapter = new PgSqlDataAdapter( psCommand1 );

                    psAdapter.Fill( dsCombos1.lista_de_producto );

                    // Invariant culture keeps '.' as the decimal separator in the filter text, so
                    // a limit of 150.5 gives "precio <= 150.5" whatever the machine's locale.
                    DataRow[] Borrar = dsCombos1.lista_de_producto.Select( "precio <= "+LimitePrecioListaB.ToString( CultureInfo.InvariantCulture ) );
                    // Every row is first marked for removal, and the loop below clears the mark on
                    // rows within the limit. With a limit of 100 and prices 80, 100 and 120, only
                    // the 120 row is deleted.
                    foreach( DataRow tb in dsCombos1.lista_de_producto.Rows )
                        tb["eliminar"] = true;

                    foreach( DataRow row in Borrar )
                    {
                        row["eliminar"] = false;
                        object[] val = row.ItemArray;
                    }

                    // Walks from the last index down, so each index stays valid even when Delete
                    // removes a row from the collection.
                    for( int i = dsCombos1.lista_de_producto.Rows.Count - 1; i >= 0; i-- )
                    {
                        bool Eliminar_Fila      = false;
                        DataRow row             = dsCombos1.lista_de_producto.Rows[i];
                        Eliminar_Fila           = Convert.ToBoolean( row["eliminar"] );
                        decimal prec            = Convert.ToDecimal( row["precio"] );
                        if( Eliminar_Fila )
                            dsCombos1.lista_de_producto.Rows[i].Delete();
                    }


                }
                catch (Exception ex)
                {
                    MessageBox.Show(    "¡No se pudo Cargar el Query de Lista de Productos!\n"+ListaSeleccionada.ToString()+"\n"+ ex.Message
                                      , "Error en la Consulta SQL",MessageBoxButtons.OK, MessageBoxIcon.Error
                                   );
                }
            }
        }

        /// <summary>
        /// Reads the cell's Text rather than its Value, so the highlight follows a checkbox click
        /// before the edit is committed.
        /// </summary>
        private void ultraGrid1_CellChange(object sender, CellEventArgs e)
        {
            if (e.Cell.Column.Key == "seleccionar")
            {
                if (Convert.ToBoolean(e.Cell.Row.Cells["seleccionar"].Text))
                {
                    e.Cell.Row.CellAppearance.BackColor = Color.LightSkyBlue;
                }
                else
                {
                    e.Cell.Row.CellAppearance.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// The quantity drives the selection. Entering 2 checks and highlights the row, 0 unchecks
        /// it, and -1 shows an error, then resets the quantity to 0 and unchecks the row. Setting
        /// seleccionar here raises this event again, but that column is ignored.
        /// </summary>
        private void ultraGrid1_AfterCellUpdate(object sender, CellEventArgs e)
        {
            if( e.Cell.Column.Key == "cantidad" )
            {
                int cant = Convert.ToInt32( e.Cell.Row.Cells["cantidad"].Value );
                if( cant < 0 )
                {
                    MessageBox.Show(  "¡La Cantidad Ingresada es Incorrecta!"
                                      ,"Cantidad Incorrecta"
                                      ,MessageBoxButtons.OK, MessageBoxIcon.Error
                                   );
                    e.Cell.Row.Cells["cantidad"].Value     = 0;
                    e.Cell.Row.Cells["seleccionar"].Value  = false;
                    e.Cell.Row.CellAppearance.BackColor    = Color.White;
                } 
                else if( cant > 0 )
                {
                    e.Cell.Row.Cells["seleccionar"].Value  = true;
                    e.Cell.Row.CellAppearance.BackColor    = Color.LightSkyBlue;
                }

                if( cant == 0 )
                {
                    e.Cell.Row.Cells["seleccionar"].Value  = false;
                    e.Cell.Row.CellAppearance.BackColor    = Color.White;
                }
            }
        }

        // Finalizar.
        private void button1_Click(object sender, EventArgs e)
        {
           
            // Checks run in this order: at least one row checked, no more checked rows than
            // allowed, every checked row with a quantity above zero, then the quantity total equal
            // to the allowed amount. With 3 allowed, quantities 1 and 2 pass, while 2 and 2 fail
            // on the total.
            int seleccionado = 0;
            int CantidadProductos = 0;
            
            foreach (UltraGridRow rows in grDetalle.Rows)
            {
                if (Convert.ToBoolean(rows.Cells["seleccionar"].Value))
                        seleccionado++;
                
            }   


            if (seleccionado <= 0)
            { // Validar que a seleccionado un producto de la lista...
                MessageBox.Show("¡No ha seleccionado ningún Producto de la Lista!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if( seleccionado > Cantidad_Puede_Seleccionar )
            {
                MessageBox.Show(  "¡Ha Seleccionado más productos de los permitidos!\nLa cantidad permitida es: "+Cantidad_Puede_Seleccionar.ToString()+" Porfavor ajuste la selección."
                                , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                return;
            }

                foreach (UltraGridRow rows in grDetalle.Rows) // Validaciones.
                {
                    // Seleccionado.
                    bool Seleccionado = Convert.ToBoolean( rows.Cells["seleccionar"].Value );

                    if ( Seleccionado && Convert.ToInt32(rows.Cells["cantidad"].Value) == 0) 
                    {//Verificar que a seleccionado la cantidad...
                        MessageBox.Show(    "¡Debe Ingresar la Cantidad de Producto!",
                                            "Error",MessageBoxButtons.OK, MessageBoxIcon.Error );

                        // Only the first checked row without a quantity is colored, because the
                        // method returns right after it.
                        rows.CellAppearance.BackColor = System.Drawing.Color.LightCoral;
                           
                        if( grDetalle.Rows[rows.Index].Cells["cantidad"].CanEnterEditMode )
                            grDetalle.Rows[rows.Index].Cells["cantidad"].Selected = true;
                        return;
                    }
                    else if ( Seleccionado && Convert.ToInt32(rows.Cells["cantidad"].Value) > 0 )
                    {   //Sumar la Cantidad que a marcado...
                         CantidadProductos += Convert.ToInt32(rows.Cells["cantidad"].Value);
                    }
                }


                if(CantidadProductos != Cantidad_Puede_Seleccionar)
                {
                    MessageBox.Show(  "¡Las cantidades no coinciden con la cantidad requerida por la Promoción!\nRevise las Cantidades Nuevamente.\n\nEsta Promoción requiere: "+Cantidad_Puede_Seleccionar.ToString(),"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return;
                }

                // Cleared first, so pressing Finalizar again does not add the same products twice.
                ListaProductos.Clear();
                // Pasar los productos seleccionados a la lista de ésta clase.
                foreach (UltraGridRow rows in grDetalle.Rows)
                {
                    if (Convert.ToBoolean(rows.Cells["seleccionar"].Value))
                    {
                        RecPromo rec = new RecPromo();
                        rec.Codigo = rows.Cells["codigoproducto"].Value.ToString().Trim();
                        rec.Descripcion = rows.Cells["descripcion"].Value.ToString().Trim();
                        rec.cantidad = Convert.ToInt32( rows.Cells["cantidad"].Value );
                        rec.Precio = Convert.ToDecimal(rows.Cells["precio"].Value);
                        ListaProductos.Add(rec);
                    }
                }
                
            // When the form is shown with ShowDialog, setting this closes it. Every failed check
            // above returns before this line, so the result stays unset.
            DialogResult = DialogResult.OK;
	}

        private void frmListaA_B_Load(object sender, EventArgs e)
        {
        }

        private void grDetalle_KeyDown(object sender, KeyEventArgs e)
        {
            if( e.KeyCode == Keys.Enter )
                SendKeys.Send("{TAB}");
        }

        /// <summary>
        /// Shared by the form, grid, search box and search button: F9 runs Finalizar, Esc runs
        /// Cerrar and Enter moves focus on by sending Tab.
        /// </summary>
        private void grDetalle_KeyDown_1(object sender, KeyEventArgs e)
        {
            EventArgs ex = new EventArgs();
            if( e.KeyCode == Keys.F9 )
                button1_Click(sender,ex);
            if( e.KeyCode == Keys.Escape )
                button2_Click(sender,ex);
            if( e.KeyCode == Keys.Enter )
                SendKeys.Send("{TAB}");
        }

        /// <summary>
        /// Turns on row filtering for the band, drops any earlier conditions, then adds a Like
        /// filter on codigoproducto. Typing "AB1" leaves only codes that contain AB1. When the box
        /// is empty, no condition is added and every row shows again.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            UltraGridBand band = this.grDetalle.DisplayLayout.Bands[0];

            band.Override.AllowRowFiltering = DefaultableBoolean.True;
            band.Columns["codigoproducto"].AllowRowFiltering = DefaultableBoolean.True;
            band.Override.RowFilterMode = RowFilterMode.AllRowsInBand;

            band.ColumnFilters["codigoproducto"].FilterConditions.Clear();
            this.grDetalle.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();

            if( grDetalle.Rows.Count > 0 && ultraTextEditor1.Value != DBNull.Value && ultraTextEditor1.Value != null )
                this.grDetalle.DisplayLayout.Bands[0].ColumnFilters["codigoproducto"].FilterConditions.Add(FilterComparisionOperator.Like, "*"+ultraTextEditor1.Value+"*");

        }

        /// <summary>
        /// Runs the search on each change, so the grid filters as the user types.
        /// </summary>
        private void ultraTextEditor1_ValueChanged(object sender, EventArgs e)
        {
            if( ultraTextEditor1.Value != null )
                button3_Click(sender, e);
        }

       
    }
}
