using System;
using Infragistics.Win.UltraWinGrid;
using Devart.Data.PostgreSql;
using System.Windows.Forms;


namespace Galnelin.Bodega
{
    /// <summary>
    /// Builds a per-family summary of the rows in the return/exchange grid. Filas[0] always holds
    /// the column-name list, and every later entry is a five-item list laid out as in Columnas, so
    /// family rows start at index 1.
    /// </summary>
    public class ValidarCambioDevolucion
    {
        private frmCambioDevolucion fForm;
        private System.Collections.ArrayList Columnas = new System.Collections.ArrayList(5);
        private System.Collections.ArrayList Filas = new System.Collections.ArrayList();
        private int familia;
        private double totalventa;
        private double totaldescuento;
        private double pdescuento;
        private string aux = "";
        private PgSqlConnection pscConnection;
        private string sUser;
        private UltraGrid uGrid;
       

        private Galnelin.Core.Producto pProducto;
        private UltraGridRow ugRow;
        private int indice;

        public ValidarCambioDevolucion(PgSqlConnection pConnection, string sUser, UltraGrid grdDetalleDevolucion)
        {
            this.pscConnection = pConnection;
            this.sUser = sUser;
            this.uGrid = grdDetalleDevolucion;
            pProducto = new Galnelin.Core.Producto(this.pscConnection);
            // Se agregan los nombre de las colummnas a una lista que se pasara en la primera posición de la lista de filas
            Columnas.Add("iIndice");
            Columnas.Add("sFamilia");
            Columnas.Add("dTotalVenta");
            Columnas.Add("dTotalDescuento");
            Columnas.Add("dPrcentajeTotal");
        }
        public double TotalVenta
        {
            get { return totalventa; }
        }
        public double TotalDescuento
        {
            get { return totaldescuento; }
        }
        public double PorcentajeDescuento
        {
            get { return pdescuento; }
        }
        public double Familia
        {
            get { return familia; }
        }
        /// <summary>
        /// Filas is rebuilt from scratch on each call, so calling it again does not double-count
        /// rows.
        /// </summary>
        public double EspecificacionVenta()
        {
            //en este caso el primer elemento de la lista filas es el ArrayList con los nombres de las columnas
            Filas.Clear();
            Filas.Add(Columnas);
            //En este caso recorre todas las filas de la tabla de detalle
            foreach (UltraGridRow ugRow in uGrid.Rows)
            {
                //crea el ArrayList k que será la fila nueva
                System.Collections.ArrayList k = new System.Collections.ArrayList(5);
                //se saca el codigo del producto de la fila y se recupera para saber la familia ala que pertenece
                
                pProducto.RecuperarRegistro(Convert.ToString(ugRow.Cells["codigoproducto"].Value));
                indice = BuscarFamilia(pProducto.Familia.CodigoFamilia);
                // si el codigoproducto es diferente de null entonces se acumulan los datos de la fila
                if (ugRow.Cells["codigoproducto"].Value != DBNull.Value)
                {
                    //if de la busqueda de familia, si no hay se hace una fila nueva con la familia que no estaba..
                    if (indice == -1)
                    {
                        // A new family takes its position in Filas as its row number, so the first
                        // family gets 1 because the header row sits at 0.
                        k.Add(Filas.Count);//se le agrega un numero de Fila
                        k.Add(pProducto.Familia.CodigoFamilia);
                        totalventa = 0;
                        // Quantity goes through Convert.ToInt32, so a fractional quantity is
                        // rounded to a whole unit before multiplying.
                        totalventa += Convert.ToDouble(ugRow.Cells["precioventa"].Value) * Convert.ToInt32(ugRow.Cells["cantidad"].Value);
                        k.Add(totalventa);
                        totaldescuento = 0;
                        totaldescuento += Convert.ToDouble(ugRow.Cells["descuento"].Value) * Convert.ToInt32(ugRow.Cells["cantidad"].Value);
                        k.Add(totaldescuento);
                        pdescuento = 0;
                        // Example: price 200, quantity 3 and discount 20 give 600 sold, 60
                        // discounted and 10 percent. A zero sales total gives NaN or infinity
                        // here, not an exception.
                        pdescuento = (totaldescuento / totalventa) * 100;
                        k.Add(pdescuento);
                        Filas.Add(k);
                    }
                    else
                    {
                        //se toma la fila de la posicion donde se encontro la familia, es decir la que se creo la primera vez
                        k = (System.Collections.ArrayList)Filas[indice];
                        //Se eliminan los ultimos tres elementos porque se acumulan y ya que se eliminan se les agrega el calculo actual..
                        totalventa = (double)k[2];//SE LE ASIGNA EL VALOR TOTAL VENTA A LA VARIABLE TOTALVENTA
                        totaldescuento = (double)k[3];//SE LE ASIGNA EL VALOR TOTAL DESCUENTO A LA VARIABLE TOTALDESCUENTO
                        pdescuento = (double)k[4];//SE LE ASIGNA EL VALOR PDESCUENTO A LA VARIABLE PDESCUENTO
                        // Items are removed from the end (4, 3, 2) so each index still points at
                        // the intended item. The three Adds below then restore positions 2, 3 and
                        // 4.
                        k.RemoveAt(4); //se elimina el ultimo elemento que es el valor donde ira el porcenaje y se le agrega el nuevo
                        k.RemoveAt(3); //se elimna el tercer elemento de la ultima fila que es el total de descuento y se calcula la nueva para agregarle
                        k.RemoveAt(2);//se elimna el Segundo elemento de la ultima fila que es el total de venta y se calcula la nueva para agregarle
                        totalventa += Convert.ToDouble(ugRow.Cells["precioventa"].Value) * Convert.ToInt32(ugRow.Cells["cantidad"].Value);
                        k.Add(totalventa);
                        totaldescuento += Convert.ToDouble(ugRow.Cells["descuento"].Value) * Convert.ToInt32(ugRow.Cells["cantidad"].Value);
                        k.Add(totaldescuento);
                        // The percentage is recomputed from the accumulated totals, so it is
                        // weighted by sales. For example, rows of 600/60 and 400/0 give 60/1000 =
                        // 6 percent, not the mean of 10 and 0.
                        pdescuento = (totaldescuento / totalventa) * 100;
                        k.Add(pdescuento);
                        //se elimina la Fila donde se encontro debido a que asi se pasa el nuevo valor
                        Filas.RemoveAt(indice);
                        //se ingresa la fila donde se encontro la que estaba para agregarle los nuevos valores..
                        Filas.Insert(indice, k);
                    }
                }
            }
            // This returns the running total of the family touched by the last counted row, not
            // the sum of all families. If no row was counted, it returns whatever the field
            // already held.
            return totalventa;
        }
        /// <summary>
        /// Returns the first index whose family code matches, or -1. The scan starts at 0, so the
        /// header row is compared too, through its "sFamilia" entry.
        /// </summary>
        public int BuscarFamilia(string codigofam)
        {
            System.Collections.ArrayList numofilas = new System.Collections.ArrayList();
            for (int a = 0; a < Filas.Count; a++)//se recorre fila por fila en busca de que hayan valores identicos..
            {
                numofilas = (System.Collections.ArrayList)Filas[a];
                //Si el valor de cod es igual al valor de codigo que entro por la variable codigo, envia la posicion
                if (Convert.ToString(numofilas[1]) == codigofam)
                {
                    return a;// se hace el return de la posicion a modo de que si lo encontr regresa la que utilizara para comprar si no retornara un -1
                }
            }
            return -1; //se hace el return cuando no se encuentra la posicion..
        }
        /// <summary>
        /// This only has data after EspecificacionVenta has filled Filas. It returns 0 when the
        /// family is not found.
        /// </summary>
        public double PromedioDescuentodeFamilia(string fam)
        {
            System.Collections.ArrayList numofilas = new System.Collections.ArrayList();
            for (int a = 0; a < Filas.Count; a++)
            {
                numofilas = (System.Collections.ArrayList)Filas[a];
                //Si el valor de la familia es igual al que entro por la variable fam, envia su porcentaje de descuento
                if (Convert.ToString(numofilas[1]) == fam)
                {
                    return Convert.ToDouble(numofilas[4]); // se hace el return del porcentaje de descuento de la familia encontrada
                }
            }
            return 0;
        }
    }
}
