// Stand-in for Infragistics.Win.UltraWinGrid rows and cells: each row is an item of the bound list, each cell a value of it.
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public enum RefreshRow { RefreshDisplay }

	/// <summary>
	/// The rows of the grid: the items of the list it is bound to, in the order the DataGridView shows them.
	/// </summary>
	public class RowsCollection : IEnumerable<UltraGridRow>
	{
		private readonly UltraGrid grid;
		private UltraGridRow plantilla;

		public RowsCollection(UltraGrid grid)
		{
			this.grid = grid;
		}

		public int Count
		{
			get
			{
				IList lista = this.grid.Lista;
				return lista == null ? 0 : lista.Count + (this.Pendiente != null ? 1 : 0);
			}
		}

		public UltraGridRow this[int index]
		{
			get { return this.Pendiente != null && index == this.grid.Lista.Count ? this.plantilla : this.grid.Fila(this.grid.Lista[index]); }
		}

		/// <summary>
		/// The add row once the code has written into it: the grid lists it after the items until it is cancelled or
		/// joins the list.
		/// </summary>
		private UltraGridRow Pendiente
		{
			get
			{
				DataView vista = this.grid.Lista as DataView;
				return this.plantilla != null && this.plantilla.ListObject == null && vista != null && this.plantilla.PendienteDe(vista.Table) != null
					? this.plantilla : null;
			}
		}

		/// <summary>
		/// The row that adds an item to the list when one of its cells is given a value.
		/// </summary>
		public UltraGridRow TemplateAddRow
		{
			get
			{
				if (this.plantilla == null || this.plantilla.ListObject != null)
				{
					this.plantilla = new UltraGridRow(this.grid, null);
				}
				return this.plantilla;
			}
		}

		/// <summary>
		/// The add row that joined the list is a row of it from then on, even once deleted; the next add row is a new one.
		/// </summary>
		internal void Unida(UltraGridRow fila)
		{
			if (fila == this.plantilla)
			{
				this.plantilla = null;
			}
		}

		public void Refresh(RefreshRow action)
		{
			this.grid.Invalidate();
		}

		public IEnumerator<UltraGridRow> GetEnumerator()
		{
			List<UltraGridRow> filas = new List<UltraGridRow>();
			for (int i = 0; i < this.Count; i++)
			{
				filas.Add(this[i]);
			}
			return filas.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	public class UltraGridRow
	{
		private readonly UltraGrid grid;
		private object item;
		private readonly CellsCollection cells;

		internal UltraGridRow(UltraGrid grid, object item)
		{
			this.grid = grid;
			this.item = item;
			this.cells = new CellsCollection(this);
		}

		public UltraGrid Grid { get { return this.grid; } }
		public CellsCollection Cells { get { return this.cells; } }
		internal UltraGridBand Band { get { return this.grid.DisplayLayout.Bands[0]; } }
		public Appearance Appearance { get; set; }
		public Appearance CellAppearance { get; set; } = new Appearance();

		/// <summary>
		/// The list item shown in the row (a DataRowView for a DataTable); null for the add row until it gets a value.
		/// </summary>
		internal object ListObject { get { return this.item; } }

		public int Index
		{
			get
			{
				IList lista = this.grid.Lista;
				return this.item == null || lista == null ? -1 : lista.IndexOf(this.item);
			}
		}

		public int VisibleIndex { get { return this.Index; } }

		internal bool Modificada { get; set; }

		public bool IsAddRow
		{
			get { return this.item == null || this.Agregada; }
		}

		internal bool Agregada { get; set; }

		/// <summary>
		/// The new row of the table the add row stands for while it waits: out of the table, with its defaults and what the
		/// code wrote.
		/// </summary>
		internal DataRow Pendiente { get; set; }

		/// <summary>
		/// The waiting row where it is one of the table given, as the grid may have been bound to another since.
		/// </summary>
		internal DataRow PendienteDe(DataTable pdtTabla)
		{
			return this.Pendiente != null && this.Pendiente.Table == pdtTabla ? this.Pendiente : null;
		}

		public Activation Activation { get; set; }

		internal void Asignar(object nuevo)
		{
			this.item = nuevo;
		}

		internal object Valor(string columna)
		{
			if (this.item == null)
			{
				return this.Pendiente != null && this.Pendiente.Table.Columns.Contains(columna) ? this.Pendiente[columna] : this.cells.Suelto(columna);
			}
			PropertyDescriptor propiedad = this.grid.Propiedad(columna);
			return propiedad == null ? this.cells.Suelto(columna) : propiedad.GetValue(this.item);
		}

		/// <summary>
		/// Writes a value to the bound item (to its DataRow for a table), or holds it for an unbound column and, while
		/// the add row is being activated, for a bound one until the row joins the list.
		/// </summary>
		internal void Escribir(string columna, object valor)
		{
			PropertyDescriptor propiedad = this.grid.Propiedad(columna);
			if (propiedad == null || (this.item == null && this.grid.Activando))
			{
				this.cells.Guardar(columna, valor);
				DataView dvLista = this.grid.Lista as DataView;
				if (propiedad != null && dvLista != null && dvLista.Table.Columns.Contains(columna))
				{
					this.Pendiente = this.PendienteDe(dvLista.Table) ?? dvLista.Table.NewRow();
					this.Pendiente[columna] = valor ?? DBNull.Value;
				}
				return;
			}
			if (this.item == null && !this.grid.Agregar(this, columna, valor))
			{
				return;
			}
			this.Modificada = true;
			DataRowView vista = this.item as DataRowView;
			if (vista != null)
			{
				vista.Row[columna] = valor ?? DBNull.Value;
			}
			else
			{
				propiedad.SetValue(this.item, valor);
			}
			this.grid.InvalidarFila(this);
		}

		public bool Update()
		{
			this.grid.EndEdit();
			this.Agregada = false;
			this.Modificada = false;
			return true;
		}

		/// <summary>
		/// Drops what is being typed; an add row not yet updated leaves the list again.
		/// </summary>
		public void CancelUpdate()
		{
			this.grid.LanzarCancelacion(this, false);
			this.grid.CancelEdit();
			this.grid.EndEdit();
			if (this.item != null && this.Agregada)
			{
				this.Quitar();
			}
			else if (this.item == null && this.Pendiente != null)
			{
				this.grid.OlvidarActivacion();
			}
			this.Pendiente = null;
			this.Agregada = false;
			this.Modificada = false;
			this.grid.LanzarCancelacion(this, true);
		}

		public bool Delete()
		{
			return this.Delete(true);
		}

		public bool Delete(bool displayPrompt)
		{
			return this.item != null && this.grid.Borrar(new UltraGridRow[] { this }, displayPrompt);
		}

		/// <summary>
		/// Takes the item out of the bound list.
		/// </summary>
		internal void Quitar()
		{
			DataRowView vista = this.item as DataRowView;
			if (vista != null)
			{
				vista.Delete();
			}
			else
			{
				this.grid.Lista.Remove(this.item);
			}
			this.item = null;
		}

		public void Activate()
		{
			this.grid.ActiveRow = this;
		}

		public void Refresh()
		{
			this.grid.InvalidarFila(this);
		}
	}

	public class CellsCollection : IEnumerable
	{
		private readonly UltraGridRow row;
		private readonly Dictionary<string, UltraGridCell> cells = new Dictionary<string, UltraGridCell>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, object> sueltos = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		internal CellsCollection(UltraGridRow row)
		{
			this.row = row;
		}

		public int Count { get { return this.row.Band.Columns.Count; } }

		public UltraGridCell this[string key]
		{
			get { return this[this.row.Band.Columns[key]]; }
		}

		public UltraGridCell this[int index]
		{
			get { return this[this.row.Band.Columns[index]]; }
		}

		public UltraGridCell this[UltraGridColumn column]
		{
			get
			{
				UltraGridCell celda;
				if (!this.cells.TryGetValue(column.Key, out celda))
				{
					celda = new UltraGridCell(this.row, column);
					this.cells[column.Key] = celda;
				}
				return celda;
			}
		}

		internal UltraGridCell Existente(string columna)
		{
			UltraGridCell celda;
			return this.cells.TryGetValue(columna, out celda) ? celda : null;
		}

		/// <summary>
		/// An unbound cell's value; one never set reads the column's DefaultCellValue, false for a check column, null for a
		/// column the designer declares unbound.
		/// </summary>
		internal object Suelto(string columna)
		{
			object valor;
			if (this.sueltos.TryGetValue(columna, out valor))
			{
				return valor;
			}
			UltraGridColumn ugcColumna = this.row.Band.Columns.Exists(columna) ? this.row.Band.Columns[columna] : null;
			if (ugcColumna == null)
			{
				return DBNull.Value;
			}
			return ugcColumna.DefaultCellValue ?? (ugcColumna.DataType == typeof(bool) ? (object)false : ugcColumna.Suelta ? null : DBNull.Value);
		}

		internal void Guardar(string columna, object valor)
		{
			this.sueltos[columna] = valor;
		}

		internal IEnumerable<KeyValuePair<string, object>> Sueltos { get { return this.sueltos; } }

		public IEnumerator GetEnumerator()
		{
			List<UltraGridCell> celdas = new List<UltraGridCell>();
			foreach (UltraGridColumn columna in this.row.Band.Columns)
			{
				celdas.Add(this[columna]);
			}
			return celdas.GetEnumerator();
		}
	}

	public class UltraGridCell
	{
		private readonly UltraGridRow row;
		private readonly UltraGridColumn column;
		private Appearance appearance;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			this.row = row;
			this.column = column;
		}

		public UltraGridRow Row { get { return this.row; } }
		public UltraGridColumn Column { get { return this.column; } }
		public Activation Activation { get; set; }
		public bool IgnoreRowColActivation { get; set; }

		/// <summary>
		/// The cell's own activation, and its row's and column's unless it ignores them, must allow editing; a button
		/// cell does not edit.
		/// </summary>
		public bool CanEnterEditMode
		{
			get
			{
				return this.Activation == Activation.AllowEdit && (this.column.Band == null || this.column.Band.Editable)
					&& this.Style != ColumnStyle.Button && this.column.Style != ColumnStyle.Button
					&& (this.IgnoreRowColActivation || (this.column.CellActivation == Activation.AllowEdit && this.row.Activation == Activation.AllowEdit));
			}
		}

		internal Appearance AppearanceDada
		{
			get { return this.appearance; }
		}

		/// <summary>
		/// Selecting a cell makes it the active one.
		/// </summary>
		public bool Selected
		{
			get { return this.row.Grid.ActiveCell == this; }
			set
			{
				if (value)
				{
					this.Activate();
				}
			}
		}
		public ColumnStyle Style { get; set; }

		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = new Appearance()); }
			set { this.appearance = value; }
		}

		/// <summary>
		/// The value of the bound item; setting another value (a whole 0 is none where 0.00 is held) writes through (also to
		/// the editor, when the cell is being edited) and raises BeforeCellUpdate and AfterCellUpdate.
		/// </summary>
		public object Value
		{
			get
			{
				return this.row.Valor(this.column.Key);
			}
			set
			{
				object actual = this.Value;
				if (actual != null && actual != DBNull.Value && value != null
					&& (Convert.ToString(actual, CultureInfo.InvariantCulture) == Convert.ToString(value, CultureInfo.InvariantCulture)
					|| (actual is decimal && (value is int || value is double) && (decimal)actual == Convert.ToDecimal(value))))
				{
					return;
				}
				UltraGrid grid = this.row.Grid;
				BeforeCellUpdateEventArgs antes = new BeforeCellUpdateEventArgs(this, value);
				grid.LanzarBeforeCellUpdate(antes);
				if (antes.Cancel)
				{
					return;
				}
				this.row.Escribir(this.column.Key, value);
				if (grid.EnEdicion(this))
				{
					grid.EditingControl.Text = this.TextoGuardado;
				}
				grid.LanzarAfterCellUpdate(this);
			}
		}

		public string Text
		{
			get
			{
				UltraGrid grid = this.row.Grid;
				return grid.EnEdicion(this) ? grid.EditingControl.Text : this.TextoGuardado;
			}
		}

		/// <summary>
		/// The value held, as text in the column's format.
		/// </summary>
		internal string TextoGuardado
		{
			get
			{
				object valor = this.row.Valor(this.column.Key);
				if (valor == null || valor == DBNull.Value)
				{
					return "";
				}
				if (!string.IsNullOrEmpty(this.column.Format) && valor is IFormattable)
				{
					return ((IFormattable)valor).ToString(this.column.Format, null);
				}
				return Convert.ToString(valor);
			}
		}

		public void Activate()
		{
			this.row.Grid.ActiveCell = this;
		}
	}
}
