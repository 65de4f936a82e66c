// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid: a DataGridView showing the list of the same DataSource, raising the grid's events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Rows and cells read and write the bound list; user edits on the DataGridView raise the matching grid events.
	/// </summary>
	public class UltraGrid : DataGridView, ISupportInitialize
	{
		private readonly UltraGridLayout layout;
		private readonly RowsCollection rows;
		private readonly GridEventManager eventManager = new GridEventManager();
		private readonly Dictionary<object, UltraGridRow> filas = new Dictionary<object, UltraGridRow>();
		private static readonly MethodInfo miProcessKeyPreview = typeof(Control).GetMethod("ProcessKeyPreview", BindingFlags.Instance | BindingFlags.NonPublic);
		private readonly HashSet<Control> editores = new HashSet<Control>();
		private object dataSource;
		private string dataMember = "";
		private bool inicializando;
		private bool diferido;
		private IList lista;
		private PropertyDescriptorCollection propiedades;
		private UltraGridRow activa;
		private UltraGridCell celdaActiva;
		private UltraGridRow filaActivada;
		private bool enlazando;
		private bool enTecla;
		private bool desactivada;
		private bool empujando;

		public UltraGrid()
		{
			this.layout = new UltraGridLayout(this);
			this.rows = new RowsCollection(this);
			this.VirtualMode = true;
			this.AllowUserToAddRows = false;
			this.AllowUserToDeleteRows = false;
			this.RowHeadersWidth = 24;
		}

		public event InitializeLayoutEventHandler InitializeLayout;
		public event CellEventHandler AfterCellUpdate;
		public event BeforeCellUpdateEventHandler BeforeCellUpdate;
		public event CellEventHandler CellChange;
		public event CellEventHandler ClickCellButton;
		public event ClickCellEventHandler ClickCell;
		public event CancelableCellEventHandler BeforeCellActivate;
		public event EventHandler AfterCellActivate;
		public event CancelEventHandler BeforeCellDeactivate;
		public event BeforeExitEditModeEventHandler BeforeExitEditMode;
		public event RowEventHandler BeforeRowActivate;
		public event EventHandler AfterRowActivate;
		public event CancelEventHandler BeforeRowDeactivate;
		public event CancelableRowEventHandler BeforeRowUpdate;
		public event RowEventHandler AfterRowUpdate;
		public event CancelableRowEventHandler BeforeRowCancelUpdate;
		public event RowEventHandler AfterRowCancelUpdate;
		public event BeforeRowInsertEventHandler BeforeRowInsert;
		public event RowEventHandler AfterRowInsert;
		public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
		public event EventHandler AfterRowsDeleted;
		public event AfterRowFixedStateChangedEventHandler AfterRowFixedStateChanged;
		public new event KeyEventHandler KeyDown;
		public new event KeyPressEventHandler KeyPress;
		public new event KeyEventHandler KeyUp;

		public UltraGridLayout DisplayLayout { get { return this.layout; } }
		public new RowsCollection Rows { get { return this.rows; } }
		public GridEventManager EventManager { get { return this.eventManager; } }
		public UpdateMode UpdateMode { get; set; }
		public new string Text { get; set; }

		/// <summary>
		/// The data shown; a DataSet given without DataMember shows its first table, as the grid does.
		/// </summary>
		public new object DataSource
		{
			get { return this.dataSource; }
			set
			{
				this.dataSource = value;
				DataSet datos = value as DataSet;
				if (datos != null && this.dataMember == "" && datos.Tables.Count > 0)
				{
					this.dataMember = datos.Tables[0].TableName;
				}
				this.Enlazar();
			}
		}

		public new string DataMember
		{
			get { return this.dataMember; }
			set
			{
				this.dataMember = value ?? "";
				this.Enlazar();
			}
		}

		internal IList Lista
		{
			get { return this.lista; }
		}

		public UltraGridRow ActiveRow
		{
			get
			{
				DataGridViewRow actual = this.CurrentRow;
				if (actual != null)
				{
					return this.FilaDe(actual.Index);
				}
				if (this.activa != null && (this.activa.ListObject == null || this.activa.Index >= 0))
				{
					return this.activa;
				}
				return null;
			}
			set
			{
				this.activa = value;
				if (value == null)
				{
					this.CurrentCell = null;
					return;
				}
				int indice = this.IndiceVista(value);
				if (indice >= 0 && indice < base.Rows.Count)
				{
					int columna = this.CurrentCell != null && this.Columns[this.CurrentCell.ColumnIndex].Visible ? this.CurrentCell.ColumnIndex : this.PrimeraVisible();
					if (columna >= 0)
					{
						this.CurrentCell = base.Rows[indice].Cells[columna];
					}
					this.Activada(indice);
				}
			}
		}

		public UltraGridCell ActiveCell
		{
			get
			{
				DataGridViewCell actual = this.CurrentCell;
				if (actual != null)
				{
					return this.Celda(actual.RowIndex, actual.ColumnIndex);
				}
				return this.celdaActiva;
			}
			set
			{
				this.celdaActiva = value;
				if (value == null)
				{
					this.CurrentCell = null;
					return;
				}
				this.activa = value.Row;
				int indice = this.IndiceVista(value.Row);
				DataGridViewColumn columna = value.Column.Columna;
				if (indice >= 0 && indice < base.Rows.Count && columna != null && columna.Visible)
				{
					this.CurrentCell = base.Rows[indice].Cells[columna.Index];
					this.Activada(indice);
				}
			}
		}

		/// <summary>
		/// The next visible column from a column index in a direction, or -1 at the end.
		/// </summary>
		private int Visible(int desde, int paso, bool porTab = false)
		{
			for (int i = desde + paso; i >= 0 && i < this.Columns.Count; i += paso)
			{
				UltraGridColumn columna = porTab ? this.layout.Bands[0].Columns.Buscar(this.Columns[i].Name) : null;
				if (this.Columns[i].Visible && (columna == null || (columna.TabStop && columna.CellActivation != Activation.Disabled)))
				{
					return i;
				}
			}
			return -1;
		}

		private int PrimeraVisible()
		{
			return this.Visible(-1, 1);
		}

		private IList Resolver()
		{
			DataSet datos = this.dataSource as DataSet;
			if (datos != null)
			{
				return datos.Tables.Contains(this.dataMember) ? datos.Tables[this.dataMember].DefaultView : null;
			}
			try
			{
				return this.dataSource == null ? null : ListBindingHelper.GetList(this.dataSource, this.dataMember) as IList;
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		/// <summary>
		/// Shows the bound list: the band takes its columns, InitializeLayout runs, then the DataGridView gets a column
		/// for each (in VisiblePosition order) and a row for each item, plus the add row where AllowAddNew asks for one.
		/// </summary>
		private void Enlazar()
		{
			if (this.diferido)
			{
				return;
			}
			IList nueva = this.Resolver();
			if (this.lista is IBindingList)
			{
				((IBindingList)this.lista).ListChanged -= this.Lista_ListChanged;
			}
			this.lista = nueva;
			this.propiedades = null;
			this.filas.Clear();
			this.filaActivada = null;
			this.CancelEdit();
			this.SinActivar(() => this.CurrentCell = null);
			this.Columns.Clear();
			UltraGridBand banda = this.layout.Bands[0];
			foreach (UltraGridColumn columna in banda.Columns)
			{
				columna.Columna = null;
			}
			if (nueva == null)
			{
				this.RowCount = 0;
				return;
			}
			if (nueva is IBindingList)
			{
				((IBindingList)nueva).ListChanged += this.Lista_ListChanged;
			}
			this.inicializando = true;
			try
			{
				foreach (PropertyDescriptor propiedad in ListBindingHelper.GetListItemProperties(nueva))
				{
					if (!typeof(IList).IsAssignableFrom(propiedad.PropertyType) && banda.Columns.Buscar(propiedad.Name) == null)
					{
						banda.Columns.Add(propiedad.Name);
					}
				}
				if (this.eventManager.AllEventsEnabled && this.InitializeLayout != null)
				{
					this.InitializeLayout(this, new InitializeLayoutEventArgs(this.layout));
				}
			}
			finally
			{
				this.inicializando = false;
			}
			List<UltraGridColumn> columnas = new List<UltraGridColumn>();
			foreach (UltraGridColumn columna in banda.Columns)
			{
				columnas.Add(columna);
			}
			List<UltraGridColumn> ordenadas = new List<UltraGridColumn>(columnas);
			ordenadas.Sort((a, b) => a.Header.Orden != b.Header.Orden
				? a.Header.Orden.CompareTo(b.Header.Orden) : columnas.IndexOf(a).CompareTo(columnas.IndexOf(b)));
			foreach (UltraGridColumn columna in ordenadas)
			{
				this.EnlazarColumna(columna);
			}
			this.AplicarLayout();
			this.Contar();
		}

		/// <summary>
		/// The designer code sets the data, the bands and the handlers between BeginInit and EndInit; the grid binds at
		/// EndInit, when all of them are in place.
		/// </summary>
		void ISupportInitialize.BeginInit()
		{
			this.diferido = true;
		}

		void ISupportInitialize.EndInit()
		{
			this.diferido = false;
			this.Enlazar();
		}

		internal void AplicarLayout()
		{
			UltraGridBand banda = this.layout.Bands[0];
			this.SelectionMode = banda.CellClickAction == CellClickAction.RowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.RowHeaderSelect;
			this.EditMode = banda.CellClickAction == CellClickAction.RowSelect ? DataGridViewEditMode.EditProgrammatically : DataGridViewEditMode.EditOnKeystrokeOrF2;
			this.AllowUserToDeleteRows = banda.Permite(banda.Override.AllowDelete, this.layout.Override.AllowDelete);
			this.RowHeadersVisible = this.layout.Override.RowSelectors != DefaultableBoolean.False;
			foreach (UltraGridColumn columna in banda.Columns)
			{
				columna.Aplicar();
			}
		}

		/// <summary>
		/// Gives a column of the band its DataGridView column: one of the list's, one the code adds, or an unbound one
		/// the designer declares; a designer column the data lacks gets none.
		/// </summary>
		internal void EnlazarColumna(UltraGridColumn columna)
		{
			if (this.lista == null || this.inicializando || columna.Columna != null)
			{
				return;
			}
			PropertyDescriptor propiedad = this.Propiedad(columna.Key);
			if (propiedad == null && !columna.Suelta && columna.Declarada)
			{
				return;
			}
			Type tipo = propiedad != null ? propiedad.PropertyType : columna.DataType ?? typeof(object);
			DataGridViewColumn vista = tipo == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
			vista.Name = columna.Key;
			vista.HeaderText = columna.Key;
			vista.ValueType = Nullable.GetUnderlyingType(tipo) ?? tipo;
			vista.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.Columns.Add(vista);
			columna.Columna = vista;
		}

		/// <summary>
		/// Shows as many rows as the list has items, and the add row under them where AllowAddNew asks for one.
		/// </summary>
		private void Contar()
		{
			int cuenta = this.lista == null ? 0 : this.lista.Count + (this.ConPlantilla ? 1 : 0);
			if (this.RowCount != cuenta)
			{
				this.RowCount = cuenta;
			}
			this.Invalidate();
		}

		internal bool ConPlantilla
		{
			get
			{
				UltraGridBand banda = this.layout.Bands[0];
				AllowAddNew agregar = banda.Override.AllowAddNew != AllowAddNew.Default ? banda.Override.AllowAddNew : this.layout.Override.AllowAddNew;
				return agregar != AllowAddNew.Default && agregar != AllowAddNew.No && this.Columns.Count > 0;
			}
		}

		private void Lista_ListChanged(object sender, ListChangedEventArgs e)
		{
			switch (e.ListChangedType)
			{
				case ListChangedType.PropertyDescriptorAdded:
				case ListChangedType.PropertyDescriptorDeleted:
				case ListChangedType.PropertyDescriptorChanged:
					this.propiedades = null;
					break;
				case ListChangedType.ItemChanged:
					if (e.NewIndex >= 0 && e.NewIndex < base.Rows.Count)
					{
						this.InvalidateRow(e.NewIndex);
					}
					break;
				default:
					this.SinActivar(this.Contar);
					break;
			}
		}

		internal UltraGridRow Fila(object item)
		{
			DataRowView vista = item as DataRowView;
			object clave = vista != null ? vista.Row : item;
			UltraGridRow fila;
			if (!this.filas.TryGetValue(clave, out fila))
			{
				fila = new UltraGridRow(this, item);
				this.filas[clave] = fila;
			}
			else if (fila.ListObject != item)
			{
				fila.Asignar(item);
			}
			return fila;
		}

		/// <summary>
		/// The grid row shown at a DataGridView row: an item of the list, or the add row under them.
		/// </summary>
		private UltraGridRow FilaDe(int indice)
		{
			if (indice >= 0 && this.lista != null && indice < this.lista.Count)
			{
				return this.rows[indice];
			}
			return indice >= 0 && indice < base.Rows.Count ? this.rows.TemplateAddRow : null;
		}

		internal PropertyDescriptor Propiedad(string columna)
		{
			if (this.lista == null)
			{
				return null;
			}
			if (this.propiedades == null)
			{
				this.propiedades = ListBindingHelper.GetListItemProperties(this.lista);
			}
			return this.propiedades.Find(columna, true);
		}

		/// <summary>
		/// Turns the add row into an item of the list (a new DataRow for a table, holding the first value given to it, at its
		/// end or, pbArriba, its top), raising BeforeRowInsert and AfterRowInsert; the row stays an add row until it is updated or left.
		/// </summary>
		internal bool Agregar(UltraGridRow fila, string columna, object valor, bool pbArriba = false)
		{
			if (this.lista == null)
			{
				return false;
			}
			BeforeRowInsertEventArgs antes = new BeforeRowInsertEventArgs();
			if (this.BeforeRowInsert != null && this.eventManager.AllEventsEnabled)
			{
				this.BeforeRowInsert(this, antes);
			}
			if (antes.Cancel)
			{
				return false;
			}
			DataView vista = this.lista as DataView;
			if (vista != null)
			{
				DataRow nueva = fila.PendienteDe(vista.Table) ?? vista.Table.NewRow();
				fila.Pendiente = null;
				foreach (KeyValuePair<string, object> suelto in fila.Cells.Sueltos)
				{
					if (vista.Table.Columns.Contains(suelto.Key))
					{
						nueva[suelto.Key] = suelto.Value ?? DBNull.Value;
					}
				}
				if (columna != null && vista.Table.Columns.Contains(columna))
				{
					nueva[columna] = valor ?? DBNull.Value;
				}
				this.filas[nueva] = fila;
				vista.Table.Rows.InsertAt(nueva, pbArriba ? 0 : vista.Table.Rows.Count);
				foreach (DataRowView elemento in vista)
				{
					if (elemento.Row == nueva)
					{
						fila.Asignar(elemento);
					}
				}
			}
			else
			{
				object item = ((IBindingList)this.lista).AddNew();
				((IEditableObject)item).EndEdit();
				this.filas[item] = fila;
				fila.Asignar(item);
			}
			fila.Agregada = true;
			this.rows.Unida(fila);
			if (this.AfterRowInsert != null && this.Habilitado(GridEventIds.AfterRowInsert))
			{
				this.AfterRowInsert(this, new RowEventArgs(fila));
			}
			return true;
		}

		internal int IndiceVista(UltraGridRow fila)
		{
			if (fila.ListObject == null)
			{
				return this.ConPlantilla && fila == this.rows.TemplateAddRow ? this.lista.Count : -1;
			}
			return fila.Index;
		}

		internal DataGridViewRow FilaVista(UltraGridRow fila)
		{
			int indice = this.IndiceVista(fila);
			return indice >= 0 && indice < base.Rows.Count ? base.Rows[indice] : null;
		}

		internal void InvalidarFila(UltraGridRow fila)
		{
			DataGridViewRow vista = this.FilaVista(fila);
			if (vista != null)
			{
				this.InvalidateRow(vista.Index);
			}
		}

		internal bool EnEdicion(UltraGridCell celda)
		{
			return this.IsCurrentCellInEditMode && this.EditingControl != null && this.CurrentCell != null
				&& this.CurrentCell.RowIndex == this.IndiceVista(celda.Row) && celda.Column.Columna != null && this.CurrentCell.ColumnIndex == celda.Column.Columna.Index;
		}

		private bool Habilitado(GridEventIds id)
		{
			return this.eventManager.IsEnabled(id);
		}

		private UltraGridCell Celda(int fila, int columna)
		{
			UltraGridRow ultra = columna < 0 || columna >= this.Columns.Count ? null : this.FilaDe(fila);
			return ultra == null ? null : ultra.Cells[this.Columns[columna].Name];
		}

		internal void LanzarBeforeCellUpdate(BeforeCellUpdateEventArgs e)
		{
			if (this.BeforeCellUpdate != null && this.eventManager.AllEventsEnabled)
			{
				this.BeforeCellUpdate(this, e);
			}
		}

		internal void LanzarAfterCellUpdate(UltraGridCell celda)
		{
			if (this.AfterCellUpdate != null && this.Habilitado(GridEventIds.AfterCellUpdate))
			{
				this.AfterCellUpdate(this, new CellEventArgs(celda));
			}
		}

		/// <summary>
		/// Where UpdateMode says so, the grid losing focus commits its rows: none is a new row that CancelUpdate drops.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (this.UpdateMode != UpdateMode.OnRowChange)
			{
				foreach (UltraGridRow fila in this.filas.Values)
				{
					fila.Agregada = false;
				}
			}
		}

		internal void LanzarBeforeRowsDeleted(BeforeRowsDeletedEventArgs e)
		{
			if (this.BeforeRowsDeleted != null && this.Habilitado(GridEventIds.BeforeRowsDeleted))
			{
				this.BeforeRowsDeleted(this, e);
			}
			if (!e.Cancel && e.DisplayPromptMsg)
			{
				e.Cancel = MessageBox.Show("Ha seleccionado " + e.Rows.Length + " fila(s) para borrar. ¿Desea borrarlas?", "Borrar filas", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes;
			}
		}

		internal void LanzarCancelacion(UltraGridRow fila, bool despues)
		{
			if (!despues && this.BeforeRowCancelUpdate != null && this.eventManager.AllEventsEnabled)
			{
				this.BeforeRowCancelUpdate(this, new CancelableRowEventArgs(fila));
			}
			else if (despues && this.AfterRowCancelUpdate != null && this.eventManager.AllEventsEnabled)
			{
				this.AfterRowCancelUpdate(this, new RowEventArgs(fila));
			}
		}

		internal void LanzarAfterRowsDeleted()
		{
			if (this.AfterRowsDeleted != null && this.Habilitado(GridEventIds.AfterRowsDeleted))
			{
				this.AfterRowsDeleted(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Moves the active cell, enters or leaves edit mode, or commits the data, as the grid's keyboard actions do.
		/// </summary>
		public bool PerformAction(UltraGridAction action)
		{
			return this.PerformAction(action, false, false);
		}

		public bool PerformAction(UltraGridAction action, bool shift, bool control)
		{
			DataGridViewCell actual = this.CurrentCell;
			switch (action)
			{
				case UltraGridAction.EnterEditMode:
					return this.BeginEdit(true);
				case UltraGridAction.ExitEditMode:
					return this.EndEdit();
				case UltraGridAction.UpdateData:
					this.UpdateData();
					return true;
				case UltraGridAction.Cut:
					if (actual != null && this.IsCurrentCellInEditMode && this.EditingControl is TextBoxBase)
					{
						((TextBoxBase)this.EditingControl).Cut();
					}
					return true;
				case UltraGridAction.NextCellByTab:
					return this.Mover(actual, 1);
				case UltraGridAction.BelowCell:
					return this.IrAFila(actual == null ? 0 : actual.RowIndex + 1, actual);
				case UltraGridAction.PrevRowFromCell:
					return this.IrAFila(actual == null ? 0 : actual.RowIndex - 1, actual);
				case UltraGridAction.LastRowInGrid:
					return this.IrAFila(base.Rows.Count - (this.ConPlantilla ? 2 : 1), actual);
			}
			return false;
		}

		private bool Mover(DataGridViewCell actual, int paso)
		{
			if (actual == null)
			{
				return this.IrAFila(0, null);
			}
			this.EndEdit();
			int fila = actual.RowIndex;
			int columna = this.Visible(actual.ColumnIndex, paso, true);
			if (columna < 0)
			{
				fila += paso;
				columna = this.Visible(paso > 0 ? -1 : this.Columns.Count, paso, true);
			}
			if (fila < 0 || fila >= base.Rows.Count || columna < 0)
			{
				return false;
			}
			return this.Activar(base.Rows[fila].Cells[columna]);
		}

		/// <summary>
		/// Moves the active cell after the edit is committed; a BeforeCellDeactivate handler cancelling keeps it.
		/// </summary>
		private bool Activar(DataGridViewCell celda)
		{
			if (this.CurrentCell != null && this.BeforeCellDeactivate != null && !this.desactivada && this.eventManager.AllEventsEnabled && this.Celda(this.CurrentCell.RowIndex, this.CurrentCell.ColumnIndex) != null)
			{
				CancelEventArgs salida = new CancelEventArgs();
				this.Desactivar(salida);
				if (salida.Cancel)
				{
					return false;
				}
			}
			this.desactivada = true;
			try
			{
				this.CurrentCell = celda;
			}
			finally
			{
				this.desactivada = false;
			}
			return true;
		}

		private bool IrAFila(int fila, DataGridViewCell actual)
		{
			if (fila < 0 || fila >= base.Rows.Count)
			{
				return false;
			}
			this.EndEdit();
			int columna = actual != null ? actual.ColumnIndex : this.PrimeraVisible();
			if (columna < 0)
			{
				return false;
			}
			return this.Activar(base.Rows[fila].Cells[columna]);
		}

		/// <summary>
		/// Commits the cell being edited; every row is then updated (the list already holds their values).
		/// </summary>
		public void UpdateData()
		{
			this.EndEdit();
			foreach (UltraGridRow fila in this.filas.Values)
			{
				fila.Agregada = false;
				fila.Modificada = false;
			}
		}

		public void DeleteSelectedRows(bool displayPrompt)
		{
			List<UltraGridRow> filas = new List<UltraGridRow>();
			foreach (DataGridViewRow fila in this.SelectedRows)
			{
				if (fila.Index < this.lista.Count)
				{
					filas.Add(this.rows[fila.Index]);
				}
			}
			if (filas.Count > 0 && this.Borrar(filas.ToArray(), displayPrompt))
			{
				this.ClearSelection();
			}
		}

		/// <summary>
		/// Deletes rows from the bound list, raising BeforeRowsDeleted (which may cancel) and AfterRowsDeleted; an active row
		/// left stays the active one, and none is active where it was deleted.
		/// </summary>
		internal bool Borrar(UltraGridRow[] filas, bool displayPrompt)
		{
			BeforeRowsDeletedEventArgs antes = new BeforeRowsDeletedEventArgs(filas, displayPrompt);
			this.LanzarBeforeRowsDeleted(antes);
			if (antes.Cancel)
			{
				return false;
			}
			this.EndEdit();
			UltraGridRow activa = this.ActiveRow;
			foreach (UltraGridRow fila in filas)
			{
				fila.Quitar();
			}
			this.SinActivar(() => this.ActiveRow = activa != null && this.IndiceVista(activa) >= 0 ? activa : null);
			this.LanzarAfterRowsDeleted();
			return true;
		}

		/// <summary>
		/// Colours set on a row's CellAppearance or on a cell's Appearance show on the cell.
		/// </summary>
		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			base.OnCellFormatting(e);
			UltraGridRow fila;
			object item = e.RowIndex >= 0 && this.lista != null && e.RowIndex < this.lista.Count ? this.lista[e.RowIndex] : null;
			if (item == null || e.ColumnIndex < 0 || !this.filas.TryGetValue(item is DataRowView ? ((DataRowView)item).Row : item, out fila))
			{
				return;
			}
			UltraGridCell celda = fila.Cells.Existente(this.Columns[e.ColumnIndex].Name);
			Appearance apariencia = celda == null ? null : celda.AppearanceDada;
			if (apariencia != null && !apariencia.BackColor.IsEmpty)
			{
				e.CellStyle.BackColor = apariencia.BackColor;
			}
			else if (!fila.CellAppearance.BackColor.IsEmpty)
			{
				e.CellStyle.BackColor = fila.CellAppearance.BackColor;
			}
			if (apariencia != null && !apariencia.ForeColor.IsEmpty)
			{
				e.CellStyle.ForeColor = apariencia.ForeColor;
			}
		}

		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			base.OnCellBeginEdit(e);
			UltraGridCell celda = this.Celda(e.RowIndex, e.ColumnIndex);
			if (celda != null && !celda.CanEnterEditMode)
			{
				e.Cancel = true;
			}
		}

		protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
		{
			base.OnCellValueNeeded(e);
			UltraGridCell celda = this.Celda(e.RowIndex, e.ColumnIndex);
			if (celda != null)
			{
				e.Value = celda.Value;
			}
		}

		/// <summary>
		/// A value typed in a cell goes to the bound item (the add row becomes an item first), then AfterCellUpdate; where
		/// UpdateMode says so, the cell change commits the row, which is then no new row that CancelUpdate drops. A handler
		/// that moves the current cell meanwhile makes Mono's DataGridView push the same edit again, which is ignored.
		/// </summary>
		protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
		{
			base.OnCellValuePushed(e);
			UltraGridCell celda = this.Celda(e.RowIndex, e.ColumnIndex);
			if (celda == null || this.empujando || Convert.ToString(e.Value) == celda.TextoGuardado)
			{
				return;
			}
			this.empujando = true;
			try
			{
				celda.Row.Escribir(celda.Column.Key, Convertir(e.Value, this.Columns[e.ColumnIndex].ValueType));
				this.LanzarAfterCellUpdate(celda);
			}
			finally
			{
				this.empujando = false;
			}
			if (this.UpdateMode == UpdateMode.OnCellChangeOrLostFocus)
			{
				celda.Row.Agregada = false;
			}
		}

		private static object Convertir(object valor, Type tipo)
		{
			if (valor == null || valor == DBNull.Value || (valor is string && (string)valor == ""))
			{
				return DBNull.Value;
			}
			if (tipo == null || tipo == typeof(object) || tipo.IsInstanceOfType(valor))
			{
				return valor;
			}
			return Convert.ChangeType(valor, tipo, System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Leaving a cell being edited raises BeforeExitEditMode and, when the text changed, BeforeCellUpdate; text that
		/// is not a value of the column's type keeps the cell in edit mode.
		/// </summary>
		protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			base.OnCellValidating(e);
			UltraGridCell celda = this.Celda(e.RowIndex, e.ColumnIndex);
			if (celda == null || !this.IsCurrentCellInEditMode)
			{
				return;
			}
			if (this.BeforeExitEditMode != null && this.eventManager.AllEventsEnabled)
			{
				BeforeExitEditModeEventArgs salida = new BeforeExitEditModeEventArgs();
				this.BeforeExitEditMode(this, salida);
				if (salida.Cancel)
				{
					e.Cancel = true;
					return;
				}
			}
			if (Convert.ToString(e.FormattedValue) == celda.TextoGuardado)
			{
				return;
			}
			object valor;
			try
			{
				valor = Convertir(e.FormattedValue, this.Columns[e.ColumnIndex].ValueType);
			}
			catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
			{
				e.Cancel = true;
				return;
			}
			BeforeCellUpdateEventArgs antes = new BeforeCellUpdateEventArgs(celda, valor);
			this.LanzarBeforeCellUpdate(antes);
			e.Cancel = antes.Cancel;
		}

		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
		{
			base.OnEditingControlShowing(e);
			if (this.editores.Add(e.Control))
			{
				e.Control.TextChanged += this.Editor_TextChanged;
				e.Control.KeyDown += this.Editor_KeyDown;
				e.Control.KeyPress += this.Editor_KeyPress;
				e.Control.KeyUp += this.Editor_KeyUp;
			}
		}

		private void Editor_TextChanged(object sender, EventArgs e)
		{
			UltraGridCell celda = this.IsCurrentCellInEditMode && this.CurrentCell != null ? this.Celda(this.CurrentCell.RowIndex, this.CurrentCell.ColumnIndex) : null;
			if (celda != null && this.CellChange != null && this.Habilitado(GridEventIds.CellChange))
			{
				this.CellChange(this, new CellEventArgs(celda));
			}
		}

		private void Editor_KeyDown(object sender, KeyEventArgs e)
		{
			if (!this.enTecla)
			{
				this.LanzarKeyDown(e);
			}
		}

		private void Editor_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (this.KeyPress != null)
			{
				this.KeyPress(this, e);
			}
		}

		private void Editor_KeyUp(object sender, KeyEventArgs e)
		{
			if (this.KeyUp != null)
			{
				this.KeyUp(this, e);
			}
		}

		/// <summary>
		/// Raises KeyDown once for a key, whichever of the DataGridView's paths it comes by; false when a handler took it.
		/// </summary>
		private bool LanzarKeyDown(KeyEventArgs e)
		{
			if (this.KeyDown != null)
			{
				this.KeyDown(this, e);
			}
			return !e.Handled;
		}

		/// <summary>
		/// Mono's DataGridView keeps from the form each key its cell editor wants: the form previews it first, as with
		/// the grid; a key that closed the form goes no further.
		/// </summary>
		protected override bool ProcessKeyPreview(ref Message m)
		{
			if (m.Msg == 0x100 && this.IsCurrentCellInEditMode && this.Parent != null)
			{
				object[] mensaje = { m };
				if ((bool)miProcessKeyPreview.Invoke(this.Parent, mensaje) || this.IsDisposed)
				{
					return true;
				}
				m = (Message)mensaje[0];
			}
			return base.ProcessKeyPreview(ref m);
		}

		/// <summary>
		/// Enter and Tab reach the handlers first; Enter commits the cell and stays on it, as the grid does.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			Keys tecla = keyData & Keys.KeyCode;
			if (this.enTecla || (tecla != Keys.Enter && tecla != Keys.Tab))
			{
				return base.ProcessDialogKey(keyData);
			}
			this.enTecla = true;
			try
			{
				if (!this.LanzarKeyDown(new KeyEventArgs(keyData)))
				{
					return true;
				}
				if (tecla == Keys.Enter)
				{
					this.EndEdit();
					return true;
				}
				return base.ProcessDialogKey(keyData);
			}
			finally
			{
				this.enTecla = false;
			}
		}

		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			if (this.enTecla)
			{
				return e.KeyCode == Keys.Enter || this.ProcesarTecla(e);
			}
			this.enTecla = true;
			try
			{
				if (!this.LanzarKeyDown(e))
				{
					return true;
				}
				if (e.KeyCode == Keys.Enter)
				{
					this.EndEdit();
					return true;
				}
				return this.ProcesarTecla(e);
			}
			finally
			{
				this.enTecla = false;
			}
		}

		/// <summary>
		/// Delete outside edit mode deletes the rows selected by their row selectors, as DeleteSelectedRows does (Mono's
		/// DataGridView would only drop rows from the view); other keys go to the DataGridView.
		/// </summary>
		private bool ProcesarTecla(KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Delete || this.IsCurrentCellInEditMode || !this.AllowUserToDeleteRows)
			{
				return base.ProcessDataGridViewKey(e);
			}
			this.DeleteSelectedRows(true);
			return true;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (this.enTecla)
			{
				base.OnKeyDown(e);
				return;
			}
			this.enTecla = true;
			try
			{
				if (this.LanzarKeyDown(e) && e.KeyCode != Keys.Enter)
				{
					base.OnKeyDown(e);
				}
			}
			finally
			{
				this.enTecla = false;
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (this.KeyPress != null)
			{
				this.KeyPress(this, e);
			}
			if (!e.Handled)
			{
				base.OnKeyPress(e);
			}
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (this.KeyUp != null)
			{
				this.KeyUp(this, e);
			}
			base.OnKeyUp(e);
		}

		protected override void OnCellEnter(DataGridViewCellEventArgs e)
		{
			base.OnCellEnter(e);
			UltraGridCell celda = this.Celda(e.RowIndex, e.ColumnIndex);
			if (celda == null)
			{
				return;
			}
			if (this.BeforeCellActivate != null && this.eventManager.AllEventsEnabled)
			{
				this.BeforeCellActivate(this, new CancelableCellEventArgs(celda));
			}
			if (this.AfterCellActivate != null && this.eventManager.AllEventsEnabled)
			{
				this.AfterCellActivate(this, EventArgs.Empty);
			}
		}

		protected override void OnCellLeave(DataGridViewCellEventArgs e)
		{
			base.OnCellLeave(e);
			if (this.BeforeCellDeactivate != null && !this.enlazando && !this.desactivada && this.eventManager.AllEventsEnabled && this.Celda(e.RowIndex, e.ColumnIndex) != null)
			{
				this.Desactivar(new CancelEventArgs());
			}
		}

		/// <summary>
		/// Raises BeforeCellDeactivate; a handler that moves the active cell raises it no second time.
		/// </summary>
		private void Desactivar(CancelEventArgs e)
		{
			this.desactivada = true;
			try
			{
				this.BeforeCellDeactivate(this, e);
			}
			finally
			{
				this.desactivada = false;
			}
		}

		protected override void OnRowEnter(DataGridViewCellEventArgs e)
		{
			base.OnRowEnter(e);
			if (this.BeforeRowActivate != null && this.eventManager.AllEventsEnabled && e.RowIndex >= 0 && e.RowIndex < this.rows.Count)
			{
				this.BeforeRowActivate(this, new RowEventArgs(this.rows[e.RowIndex]));
			}
		}

		/// <summary>
		/// Binding puts the first row under the current cell, which activates no row as Infragistics sees it.
		/// </summary>
		protected override void OnBindingContextChanged(EventArgs e)
		{
			this.SinActivar(() => base.OnBindingContextChanged(e));
		}

		/// <summary>
		/// Creating or showing the grid puts a row under the current cell too, which activates no row either.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			this.SinActivar(() => base.OnHandleCreated(e));
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			this.SinActivar(() => base.OnVisibleChanged(e));
		}

		/// <summary>
		/// The grid is activated through its form, which keeps the focus where a control fails its validation: Mono's
		/// user control would name that control, which is not its own, as its active control and throw on its next focus.
		/// </summary>
		protected override void Select(bool directed, bool forward)
		{
			Form fForm = this.FindForm();
			if (fForm == null || fForm.ActiveControl == null || fForm.ActiveControl.Contains(this))
			{
				base.Select(directed, forward);
				return;
			}
			fForm.ActiveControl = this;
		}

		private void SinActivar(Action pAccion)
		{
			this.enlazando = true;
			try
			{
				pAccion();
			}
			finally
			{
				this.enlazando = false;
			}
		}

		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			if (!this.enlazando && this.IsHandleCreated)
			{
				this.Activada(this.CurrentCell == null ? -1 : this.CurrentCell.RowIndex);
			}
		}

		/// <summary>
		/// The add row, whose waiting values CancelUpdate dropped, is activated anew.
		/// </summary>
		internal void OlvidarActivacion()
		{
			this.filaActivada = null;
		}

		/// <summary>
		/// AfterRowActivate for a row the user or the code moved to, once per row, also where another row now stands at
		/// the place of the one activated last (the add row after a line deleted above it).
		/// </summary>
		private void Activada(int fila)
		{
			UltraGridRow ultra = this.FilaDe(fila);
			if (ultra != null && ultra != this.filaActivada)
			{
				this.filaActivada = ultra;
				if (this.AfterRowActivate != null && this.eventManager.AllEventsEnabled)
				{
					this.Activando = true;
					try
					{
						this.AfterRowActivate(this, EventArgs.Empty);
					}
					finally
					{
						this.Activando = false;
					}
				}
			}
		}

		/// <summary>
		/// While AfterRowActivate runs, what it writes on the add row waits there: the row joins the list with the first
		/// value the user gives it, so activating the add row adds none.
		/// </summary>
		internal bool Activando { get; private set; }

		/// <summary>
		/// Leaving a changed row raises BeforeRowUpdate (which may keep the user on it) and AfterRowUpdate; an add row
		/// left becomes a plain row.
		/// </summary>
		protected override void OnRowValidating(DataGridViewCellCancelEventArgs e)
		{
			base.OnRowValidating(e);
			UltraGridRow fila = this.FilaDe(e.RowIndex);
			if (fila == null)
			{
				return;
			}
			if (this.BeforeRowDeactivate != null && this.eventManager.AllEventsEnabled)
			{
				CancelEventArgs salida = new CancelEventArgs();
				this.BeforeRowDeactivate(this, salida);
				e.Cancel = salida.Cancel;
			}
			if (!e.Cancel && fila.Modificada && this.BeforeRowUpdate != null && this.eventManager.AllEventsEnabled)
			{
				CancelableRowEventArgs antes = new CancelableRowEventArgs(fila);
				this.BeforeRowUpdate(this, antes);
				e.Cancel = antes.Cancel;
			}
		}

		protected override void OnRowValidated(DataGridViewCellEventArgs e)
		{
			base.OnRowValidated(e);
			UltraGridRow fila = this.FilaDe(e.RowIndex);
			if (fila == null || !fila.Modificada)
			{
				return;
			}
			fila.Agregada = false;
			fila.Modificada = false;
			if (this.AfterRowUpdate != null && this.eventManager.AllEventsEnabled)
			{
				this.AfterRowUpdate(this, new RowEventArgs(fila));
			}
		}

		/// <summary>
		/// A click activates the row under the current cell, which creating the grid put there without activating it.
		/// </summary>
		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			base.OnCellMouseDown(e);
			if (this.CurrentCell != null)
			{
				this.Activada(this.CurrentCell.RowIndex);
			}
		}

		protected override void OnCellClick(DataGridViewCellEventArgs e)
		{
			base.OnCellClick(e);
			UltraGridCell celda = this.Celda(e.RowIndex, e.ColumnIndex);
			if (celda == null)
			{
				return;
			}
			if (this.ClickCell != null && this.eventManager.AllEventsEnabled)
			{
				this.ClickCell(this, new ClickCellEventArgs(celda));
			}
			ColumnStyle estilo = celda.Style != ColumnStyle.Default ? celda.Style : celda.Column.Style;
			if (estilo == ColumnStyle.Button && this.ClickCellButton != null && this.eventManager.AllEventsEnabled)
			{
				this.ClickCellButton(this, new CellEventArgs(celda));
			}
		}
	}
}
