/*
 * Lets the user pick either a loyalty combo or a "buy X, get Y" special promotion for one branch,
 * and hands the chosen products back through two public lists. Every query runs on the connection
 * passed to the constructor, and each result goes into a table of the typed dataset dsCombos1; the
 * designer binds each of those tables to a grid, so clearing or filling a table updates what is
 * shown. On the combo tab, clicking a combo loads its image and item rows, interchangeable items
 * can be swapped, and Aplicar copies the rows into ListaProductoInsert. On the promotion tab,
 * clicking a promotion loads its rule, the Configurar buttons fill List A and then List B, and
 * Aplicar copies the combined rows into ListaProductosPromoEspecial. Each Aplicar sets the other
 * tab's list to null before returning DialogResult.OK.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin.Core.Lealtad.Combos;
using Galnelin.Bodega.V2.Facturacion.Clases;
using System.Data;
using SistemaLealtad;
using System.Drawing;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public partial class frmAdicionarCombos : Form
    {
        /// <summary>
        /// Shared by every query here and passed to the loyalty classes and the child selection
        /// dialogs.
        /// </summary>
        private PgSqlConnection psConnection;
        /// <summary>
        /// Branch code sent to both loading functions; only the promotion query trims it.
        /// </summary>
        private String sSucursal;
        /// <summary>
        /// Filled by the combo tab's Aplicar; set to null when the promotion tab's Aplicar is used.
        /// </summary>
        public ArrayList ListaProductoInsert;
        /// <summary>
        /// Filled by the promotion tab's Aplicar; set to null when the combo tab's Aplicar is used.
        /// </summary>
        public ArrayList ListaProductosPromoEspecial;
        /// <summary>
        /// Set on every click in the promotion grid, before the rule is looked up; button3_Click
        /// writes it into each product as both a number and a "promo"-prefixed string.
        /// </summary>
        private int PromoIdSeleccionada;
        /// <summary>
        /// SQL text from the promotion rule, handed unchanged to the List A picker.
        /// </summary>
        private String QueryListaA;
        private String QueryListaB;
        /// <summary>
        /// Lowest unit price among the List A products, passed to the List B picker; 0 means no
        /// List A products have been chosen since the last reset.
        /// </summary>
        private decimal PrecioLimiteListaB;

        public frmAdicionarCombos(PgSqlConnection pscConnection,String sucursal)
        {
            // The designer must run first, because the load methods below fill dsCombos1 and read
            // grid rows that it creates.
            InitializeComponent();
            psConnection = pscConnection;
            // Must be set before either load call, since both pass the branch as a query
            // parameter.
            this.sSucursal = sucursal;
            CargarCombosActivos();
            ListaProductoInsert = new ArrayList();
            ListaProductosPromoEspecial = new ArrayList();
            CargarPromocionesEspecialesActivas();
            QueryListaA = "";
            QueryListaB = "";
            PromoIdSeleccionada = 0;
            PrecioLimiteListaB = 0;
        }

        #region COMBOS
        //Funcion que carga los combos activos
        private void CargarCombosActivos()
        {
            // Clearing first stops a reload from appending duplicate combo rows.
            dsCombos1.combos.Clear();
            PgSqlCommand command = new PgSqlCommand("select * from lealtad.sp_carga_combos_activos_sucursal(:p_sucursal)", psConnection);
            command.Parameters.Add("p_sucursal", PgSqlType.VarChar).Value = sSucursal; 
            PgSqlDataAdapter adapter = new PgSqlDataAdapter(command);
            adapter.Fill(dsCombos1.combos);

            //Carga los datos al grid
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow ultraGridRow in grCombosActivos.Rows)
            {
                // Rows with an empty combo price keep an empty "Precio Venta" cell.
                if (!String.IsNullOrEmpty(ultraGridRow.Cells["precio_combo"].Text))
                {
                    // Sale price is base price plus tax, rounded to whole units with Math.Round's
                    // default to-even rule, e.g. 100.40 + 12.05 = 112.45 gives 112, and 112.50
                    // also gives 112.
                    decimal suma = Convert.ToDecimal(ultraGridRow.Cells["precio_combo"].Value) + Convert.ToDecimal(ultraGridRow.Cells["impuesto"].Value);
                    suma = Math.Round(suma, 0);
                    // precioventa is an unbound decimal column defined only on the grid, so this
                    // value is not written to the combos table.
                    ultraGridRow.Cells["precioventa"].Value = suma.ToString();
                }
            }
        }

        //Funcion que carga imagenes y cabecera de detalle combo de acuerdo a registro seleccionado
        private void grCombosActivos_ClickCell(object sender, Infragistics.Win.UltraWinGrid.ClickCellEventArgs e)
        {
            // Runs for a click on any cell of the row, not only the name column.
            Combo_Promocion combo = new Combo_Promocion(psConnection);
            if (!String.IsNullOrEmpty(e.Cell.Row.Cells["combo_id"].Text))
            {
                if (combo.RecuperarRegistro(Convert.ToInt32(e.Cell.Row.Cells["combo_id"].Text)))
                {
                    // When the combo has no stored image, the picture box keeps whatever image it
                    // showed before.
                    if (combo.Imagen != null)
                    {
                        //Load Imagen en Bytes
                        ImagenComboPictureBox.Image = ToImage(combo.Imagen);
                    }

                    // The detail rows are loaded only when the combo record was found.
                    CargarDetalleProductos(Convert.ToInt32(e.Cell.Row.Cells["combo_id"].Text));
                }
            }
            
        }

        //Funcion que convierte arreglo de bytes a imagen.
        private static Image ToImage(byte[] arreglo)
        {
            // ImageConverter turns the encoded image bytes back into an Image.
            ImageConverter ic = new ImageConverter();
            Image img = (Image)ic.ConvertFrom(arreglo);
            return img;
        }

        //Funcion utilizada para Guardar una Imagen
        public static byte[] ImageToByte(Image img)
        {
            // Inverse of ToImage; the bytes come from the Image through ImageConverter.
            ImageConverter converter = new ImageConverter();
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }

        //Funcion utilizada para guardar una imagen
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Saves the image currently shown to a combo. In the designer the text box is hidden,
            // and it must hold an integer combo id, because Convert.ToInt32 throws on other text.
            if (e.KeyCode == Keys.Return)
            {

                //Guardar Imagen

                PgSqlCommand command = new PgSqlCommand("select * from lealtad.sp_insert_imagen_a_combo(:p_combo_id,:p_imagen);", psConnection);
                command.Parameters.Add("p_combo_id", PgSqlType.Int).Value = Convert.ToInt32(textBox1.Text);
                command.Parameters.Add("p_imagen", PgSqlType.ByteA).Value = ImageToByte(ImagenComboPictureBox.Image);

                //Ejecuta Comando
                bool respuesta = Convert.ToBoolean(command.ExecuteScalar());


                // The function's scalar result is read as a boolean; a false result closes no
                // dialog and shows nothing.
                if (respuesta)
                {
                    MessageBox.Show("Imagen Guardad para el combo: " + textBox1.Text);
                }


            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            //Sale del formulario.
            this.Close();
        }

        //Funcion que carga el detalle de productos para el combo seleccionado
        private void CargarDetalleProductos(int comboid)
        {
            // Clears the previous combo's items, so the detail grid only ever shows one combo.
            dsCombos1.detalle_productos.Clear();
            PgSqlCommand command = new PgSqlCommand("select * from lealtad.sp_cargar_detalle(:p_combo_id);", psConnection);
            command.Parameters.Add("p_combo_id", PgSqlType.Int).Value = comboid;

            PgSqlDataAdapter adapter = new PgSqlDataAdapter(command);

            adapter.Fill(dsCombos1.detalle_productos);

        }

        //Funcion que recupera la lista de productos de acuerdo a la regla al hacer click en el icono para cambiar producto intercambiable
        private void ultraGrid1_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            // The designer wires this to the item grid's button columns; only rows flagged as
            // interchangeable open the picker.
            if (Convert.ToBoolean(e.Cell.Row.Cells["intercambiable"].Value))
            {
                Combo_Item item = new Combo_Item(psConnection);
                if (item.RecuperarRegistro(Convert.ToInt32(e.Cell.Row.Cells["item_id"].Value)))
                {
                    frmSeleccionarProductoIntercambiable frmIntercambiable = new frmSeleccionarProductoIntercambiable(psConnection,item);

                    if (frmIntercambiable.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Only code and description are replaced; price and quantity stay those of
                        // the original item, and button2_Click later reads these edited cells.
                        e.Cell.Row.Cells["codigo_producto"].Value = frmIntercambiable.codigoProdSelect;
                        e.Cell.Row.Cells["descripcion"].Value = frmIntercambiable.Descripcion;
                    }
                }
            }
        }

        //Funcion que al hacer click guarda en una arreglo la lista de productos a insertar en bodebga v2
        private void button2_Click(object sender, EventArgs e)
        {
            // Rebuilt from scratch on every press, so pressing again never duplicates items.
            ListaProductoInsert.Clear();
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in grDetalleProductoCombo.Rows)
            {
                ComboItemSelected productoselected = new ComboItemSelected(psConnection);
                productoselected.CodigoProducto = row.Cells["codigo_producto"].Value.ToString();
                productoselected.Descripcion = row.Cells["descripcion"].Value.ToString();
                // Quantity is stored as an integer, so a fractional value is rounded by
                // Convert.ToInt32.
                productoselected.Cantidad = Convert.ToInt32(row.Cells["cantidad_producto"].Value);
                productoselected.ComboID = Convert.ToInt32(row.Cells["combo_id"].Value);
                productoselected.ItemID = Convert.ToInt32(row.Cells["item_id"].Value);
                productoselected.Precio = Convert.ToDecimal(row.Cells["precio"].Value);
                
                ListaProductoInsert.Add(productoselected);
            }
            if (ListaProductoInsert.Count > 0)
            {
                // Setting the other list to null tells the caller which tab produced the result;
                // setting DialogResult then closes a modal form.
                ListaProductosPromoEspecial = null;
                DialogResult = DialogResult.OK;
            }
            else
            {
                // With no combo clicked the item grid is empty, so the dialog stays open.
                MessageBox.Show("¡Debe Seleccionar un Combo!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }
        #endregion

        #region PROMOCIONES ESPECIALES


        //Funcion que carga las Promociones especiales activas y su id
        private void CargarPromocionesEspecialesActivas()
        {
            // Cleared before filling so that a reload does not duplicate promotions.
            dsCombos1.promociones_especiales.Clear();
            PgSqlCommand command = new PgSqlCommand("select * from public.ft_carga_promociones_activas(:p_sucursal);", psConnection);
            command.Parameters.Add("p_sucursal", PgSqlType.VarChar).Value = sSucursal.Trim();
          
            PgSqlDataAdapter adapter = new PgSqlDataAdapter(command);
            adapter.Fill(dsCombos1.promociones_especiales);
        }

        private void button5_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //Funcion que carga los datos de Reglas de promocion de acuerdo a promo especial activa seleccionada
        private void ultraGrid1_ClickCell(object sender, Infragistics.Win.UltraWinGrid.ClickCellEventArgs e)
        {
            // Assigned even if the lookup below fails, so the id can differ from the rule values
            // still shown.
            PromoIdSeleccionada = Convert.ToInt32(e.Cell.Row.Cells["promocion_id"].Value);
            PromocionEspecialCompreXLleveYListas promo_especial = new PromocionEspecialCompreXLleveYListas(psConnection);
            if (promo_especial.RecuperarRegistro(PromoIdSeleccionada))
            {
                // NumericUpDown.Value throws if the value is outside the control's range, and the
                // designer leaves the default range of 0 to 100.
                nCantidadProductoX.Value = promo_especial.CantidadX;
                nCantidadProductoY.Value = promo_especial.CantidadY;
                nPorcentajeDescuento.Value = promo_especial.PorcentajeDescuento;
                QueryListaA = promo_especial.QueryListaA;
                QueryListaB = promo_especial.QueryListaB;
                //Limpiamos Las Tablas en Memoria
                dsCombos1.lista_de_productoA.Clear();
                dsCombos1.lista_de_productoB.Clear();
                dsCombos1.lista_a_facturar.Clear();
                PrecioLimiteListaB = 0;
            }
            
        }

        //Funcion que abre una ventanas, que recupera lista de productos de acuerdo a regla para lista a
        private void cmdConfigurarListaA_Click(object sender, EventArgs e)
        {
            char lista = 'A';
            // List A is emptied before the picker opens, so cancelling leaves it empty.
            dsCombos1.lista_de_productoA.Clear();

            frmListaA_B frmListaA = new frmListaA_B(psConnection, QueryListaA, Convert.ToInt32(nCantidadProductoX.Value),
                        sSucursal, lista, 0);
            if (frmListaA.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Confirming List A discards every product chosen so far, including List B,
                // because List B is picked again straight after.
                dsCombos1.lista_a_facturar.Clear();
                PrecioLimiteListaB = 0;
                foreach (RecPromo producto  in frmListaA.ListaProductos)
                {
                    System.Data.DataRow dtaProductosEnLista = dsCombos1.lista_de_productoA.NewRow();
                    dtaProductosEnLista["codigoproducto"] = producto.Codigo;
                    dtaProductosEnLista["descripcion"] = producto.Descripcion;
                    dtaProductosEnLista["cantidad"] = producto.cantidad;
                    dtaProductosEnLista["precio"] = producto.Precio;
                    dsCombos1.lista_de_productoA.Rows.Add(dtaProductosEnLista);

                    System.Data.DataRow row = dsCombos1.lista_a_facturar.NewRow();
                    row["codigoproducto"] = producto.Codigo;
                    row["descripcion"] = producto.Descripcion;
                    row["cantidad"] = producto.cantidad;
                    // List A products are added at full price; only List B gets the discount.
                    row["seleccionar"] = true;
                    row["precio"] = producto.Precio;
                    row["lista"] = "Lista A";
                    dsCombos1.lista_a_facturar.Rows.Add(row);

                    // Zero counts as "not set yet", so the first product sets the limit and later
                    // lower prices replace it: 50, 30, 40 give 30.
                    if(PrecioLimiteListaB == 0)
                    {
                        PrecioLimiteListaB = producto.Precio;
                    }

                    if(producto.Precio < PrecioLimiteListaB)
                    {
                        PrecioLimiteListaB = producto.Precio;
                    }
                }
                //Se Carga la SEGUNDA Lista 
                lista = 'B';
                dsCombos1.lista_de_productoB.Clear();
                // The List B picker opens right after List A is confirmed, bounded by the lowest
                // List A price; if it is cancelled, only the List A products stay in the table.
                frmListaA_B frmListaB = new frmListaA_B(psConnection, QueryListaB, Convert.ToInt32(nCantidadProductoY.Value),
                            sSucursal, lista, PrecioLimiteListaB);


                if (frmListaB.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (RecPromo producto in frmListaB.ListaProductos)
                    {
                        System.Data.DataRow dtaProductosEnLista = dsCombos1.lista_de_productoB.NewRow();
                        dtaProductosEnLista["codigoproducto"] = producto.Codigo;
                        dtaProductosEnLista["descripcion"] = producto.Descripcion;
                        dtaProductosEnLista["cantidad"] = producto.cantidad;
                        dtaProductosEnLista["precio"] = producto.Precio;
                        dsCombos1.lista_de_productoB.Rows.Add(dtaProductosEnLista);

                        System.Data.DataRow row = dsCombos1.lista_a_facturar.NewRow();
                        row["codigoproducto"] = producto.Codigo;
                        row["descripcion"] = producto.Descripcion;
                        row["cantidad"] = producto.cantidad;
                        // Percentage discount, e.g. price 80 at 25.00% gives a discount of 20 and
                        // a billed price of 60.
                        decimal descuento = producto.Precio * (Convert.ToDecimal(nPorcentajeDescuento.Value) / 100);
                        row["precio"] = producto.Precio - descuento;
                        row["seleccionar"] = true;
                        row["lista"] = "Lista B";
                        dsCombos1.lista_a_facturar.Rows.Add(row);
                    }
                }
            }
        }

        //Funcion que abre una venta que recupera la lista de productos de lacuerdo a regla para la lista b
        private void cmdConfigurarListaB_Click(object sender, EventArgs e)
        {
            // Set to 'B' below before it is used.
            char lista = '\0';

            //Eliminar primero losproductos de la promo en B
            if (dsCombos1.lista_a_facturar.Rows.Count > 0)
            {
                // Going backwards keeps indexes valid while rows are deleted; rows added since the
                // last AcceptChanges leave the table at once when deleted.
                for (int i = dsCombos1.lista_a_facturar.Rows.Count - 1; i >= 0; i--)
                {
                    // Rows are matched by the same "Lista B" text that the add loops write, so
                    // List A rows stay.
                    if (dsCombos1.lista_a_facturar.Rows[i]["lista"].ToString().Trim() == "Lista B")
                    {
                        dsCombos1.lista_a_facturar.Rows[i].Delete();
                    }
                }
            }

            //Se Carga la SEGUNDA Lista
            lista = 'B';
            dsCombos1.lista_de_productoB.Clear();

            // Reuses the limit from the last List A setup, or passes 0 if List A has not been
            // configured since the promotion was clicked.
            frmListaA_B frmListaB = new frmListaA_B(psConnection, QueryListaB, Convert.ToInt32(nCantidadProductoY.Value),
                        sSucursal, lista, PrecioLimiteListaB);


            if (frmListaB.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                foreach (RecPromo producto in frmListaB.ListaProductos)
                {
                    System.Data.DataRow dtaProductosEnLista = dsCombos1.lista_de_productoB.NewRow();
                    dtaProductosEnLista["codigoproducto"] = producto.Codigo;
                    dtaProductosEnLista["descripcion"] = producto.Descripcion;
                    dtaProductosEnLista["cantidad"] = producto.cantidad;
                    dtaProductosEnLista["precio"] = producto.Precio;
                    dsCombos1.lista_de_productoB.Rows.Add(dtaProductosEnLista);

                    System.Data.DataRow row = dsCombos1.lista_a_facturar.NewRow();
                    row["codigoproducto"] = producto.Codigo;
                    row["descripcion"] = producto.Descripcion;
                    row["cantidad"] = producto.cantidad;
                    // Same discount formula as in cmdConfigurarListaA_Click, so both paths give
                    // List B the same prices.
                    decimal descuento = producto.Precio * (Convert.ToDecimal(nPorcentajeDescuento.Value) / 100);
                    row["precio"] = producto.Precio - descuento;
                    row["seleccionar"] = true;
                    row["lista"] = "Lista B";
                    dsCombos1.lista_a_facturar.Rows.Add(row);
                }
            }
        }

        //Funcion que al hacer click guarda en un arreglo la lista de promociones especiales a insertat en bodega v2
        private void button3_Click(object sender, EventArgs e)
        {
            // With no rows the list is not rebuilt, but the dialog still returns OK and
            // ListaProductosPromoEspecial keeps what it held.
            if (grProductoAgregarFactura.Rows.Count > 0)
            {
                ListaProductosPromoEspecial.Clear();
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in grProductoAgregarFactura.Rows)
                {
                    RecPromo producto = new RecPromo();
                    producto.Codigo = row.Cells["codigoproducto"].Value.ToString().Trim();
                    producto.cantidad = Convert.ToInt32(row.Cells["cantidad"].Value);
                    producto.Descripcion = row.Cells["descripcion"].Value.ToString().Trim();
                    // This price is already discounted for List B rows, so the caller receives net
                    // prices.
                    producto.Precio = Convert.ToDecimal(row.Cells["precio"].Value);
                    // Promotion 7, for example, gives "promo7".
                    producto.sPromoID = "promo" + PromoIdSeleccionada.ToString().Trim();
                    producto.iPromoID = PromoIdSeleccionada;
                    ListaProductosPromoEspecial.Add(producto);

                    
                }

            }
            // Setting the combo list to null tells the caller the result came from the promotion
            // tab.
            ListaProductoInsert = null;
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
