// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid: a DataGridView bound to the same DataSource, raising the grid's events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Rows and cells read and write the bound list; user edits on the DataGridView raise the matching grid events.
	/// </summary>
	public class UltraGrid : DataGridView
	{
		private readonly UltraGridLayout layout;
		private readonly RowsCollection rows;
		private readonly GridEventManager eventManager = new GridEventManager();
		private readonly Dictionary<object, UltraGridRow> filas = new Dictionary<object, UltraGridRow>();
		private readonly HashSet<Control> editores = new HashSet<Control>();
		private IList lista;
		private PropertyDescriptorCollection propiedades;
		private UltraGridRow activa;
		private UltraGridCell celdaActiva;
		private int filaAnterior = -1;
		private bool enTecla;

		public UltraGrid()
		{
			this.layout = new UltraGridLayout(this);
			this.rows = new RowsCollection(this);
			this.AllowUserToAddRows = false;
			this.AllowUserToDeleteRows = false;
			this.RowHeadersWidth = 24;
		}

		public event InitializeLayoutEventHandler InitializeLayout;
		public event InitializeRowEventHandler InitializeRow;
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
		public new event KeyEventHandler KeyDown;
		public new event KeyPressEventHandler KeyPress;
		public new event KeyEventHandler KeyUp;

		public UltraGridLayout DisplayLayout { get { return this.layout; } }
		public new RowsCollection Rows { get { return this.rows; } }
		public Selected Selected { get { return new Selected(this); } }
		public GridEventManager EventManager { get { return this.eventManager; } }
		public UpdateMode UpdateMode { get; set; }
		public new string Text { get; set; }

		/// <summary>
		/// The list the grid shows: the one the DataGridView's CurrencyManager holds, or the DataSource's own list.
		/// </summary>
		internal IList Lista
		{
			get
			{
				if (this.lista == null)
				{
					this.Enlazar();
				}
				return this.lista;
			}
		}

		public UltraGridRow ActiveRow
		{
			get
			{
				DataGridViewRow actual = this.CurrentRow;
				if (actual != null && actual.Index < this.rows.Count)
				{
					return this.rows[actual.Index];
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
				int indice = value.Index;
				if (indice >= 0 && indice < base.Rows.Count)
				{
					int columna = this.CurrentCell != null && this.Columns[this.CurrentCell.ColumnIndex].Visible ? this.CurrentCell.ColumnIndex : this.PrimeraVisible();
					if (columna >= 0)
					{
						this.CurrentCell = base.Rows[indice].Cells[columna];
					}
				}
			}
		}

		public UltraGridCell ActiveCell
		{
			get
			{
				DataGridViewCell actual = this.CurrentCell;
				if (actual != null && actual.RowIndex < this.rows.Count)
				{
					return this.rows[actual.RowIndex].Cells[Clave(this.Columns[actual.ColumnIndex])];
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
				int indice = value.Row.Index;
				DataGridViewColumn columna = value.Column.Columna;
				if (indice >= 0 && indice < base.Rows.Count && columna != null && columna.Visible)
				{
					this.CurrentCell = base.Rows[indice].Cells[columna.Index];
				}
			}
		}

		private static string Clave(DataGridViewColumn columna)
		{
			return string.IsNullOrEmpty(columna.DataPropertyName) ? columna.Name : columna.DataPropertyName;
		}

		/// <summary>
		/// The next visible column from a column index in a direction, or -1 at the end.
		/// </summary>
		private int Visible(int desde, int paso, bool porTab = false)
		{
			for (int i = desde + paso; i >= 0 && i < this.Columns.Count; i += paso)
			{
				UltraGridColumn columna = porTab ? this.layout.Bands[0].Columns.Buscar(Clave(this.Columns[i])) : null;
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

		/// <summary>
		/// Resolves the bound list, links the band's columns to it and raises InitializeLayout and InitializeRow.
		/// </summary>
		private void Enlazar()
		{
			IList nueva = null;
			IListSource fuente = this.DataSource as IListSource;
			if (this.DataSource != null && (fuente == null || !fuente.ContainsListCollection || !string.IsNullOrEmpty(this.DataMember)))
			{
				try
				{
					nueva = this.BindingContext != null
						? ((CurrencyManager)this.BindingContext[this.DataSource, this.DataMember]).List
						: ListBindingHelper.GetList(this.DataSource, this.DataMember) as IList;
				}
				catch (ArgumentException)
				{
				}
			}
			if (nueva == this.lista)
			{
				return;
			}
			if (this.lista is IBindingList)
			{
				((IBindingList)this.lista).ListChanged -= this.Lista_ListChanged;
			}
			this.lista = nueva;
			this.propiedades = null;
			this.filas.Clear();
			this.filaAnterior = -1;
			if (nueva == null)
			{
				return;
			}
			if (nueva is IBindingList)
			{
				((IBindingList)nueva).ListChanged += this.Lista_ListChanged;
			}
			UltraGridBand banda = this.layout.Bands[0];
			foreach (PropertyDescriptor propiedad in ListBindingHelper.GetListItemProperties(nueva))
			{
				if (banda.Columns.Buscar(propiedad.Name) == null)
				{
					banda.Columns.Add(propiedad.Name);
				}
			}
			this.EnlazarColumnas();
			if (this.Habilitado(GridEventIds.InitializeLayout) && this.InitializeLayout != null)
			{
				this.InitializeLayout(this, new InitializeLayoutEventArgs(this.layout));
			}
			this.EnlazarColumnas();
			foreach (UltraGridRow fila in this.rows)
			{
				this.LanzarInitializeRow(fila, false);
			}
		}

		private void EnlazarColumnas()
		{
			foreach (UltraGridColumn columna in this.layout.Bands[0].Columns)
			{
				this.EnlazarColumna(columna);
			}
			this.SelectionMode = this.layout.Override.CellClickAction == CellClickAction.RowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.RowHeaderSelect;
			this.ReadOnly = this.layout.Override.AllowUpdate == DefaultableBoolean.False;
			this.AllowUserToDeleteRows = this.layout.Override.AllowDelete == DefaultableBoolean.True;
			this.RowHeadersVisible = this.layout.Override.RowSelectors != DefaultableBoolean.False;
		}

		internal void EnlazarColumna(UltraGridColumn columna)
		{
			foreach (DataGridViewColumn vista in this.Columns)
			{
				if (string.Equals(Clave(vista), columna.Key, StringComparison.OrdinalIgnoreCase))
				{
					columna.Columna = vista;
					return;
				}
			}
		}

		/// <summary>
		/// A DataSet given without DataMember shows its first table, as the grid does.
		/// </summary>
		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged(e);
			DataSet datos = this.DataSource as DataSet;
			if (datos != null && string.IsNullOrEmpty(this.DataMember) && datos.Tables.Count > 0)
			{
				this.DataMember = datos.Tables[0].TableName;
				return;
			}
			this.Enlazar();
		}

		protected override void OnDataMemberChanged(EventArgs e)
		{
			base.OnDataMemberChanged(e);
			this.Enlazar();
		}

		protected override void OnBindingContextChanged(EventArgs e)
		{
			base.OnBindingContextChanged(e);
			this.Enlazar();
		}

		protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
		{
			this.EnlazarColumnas();
			base.OnDataBindingComplete(e);
		}

		private void Lista_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
				|| e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
			{
				this.propiedades = null;
			}
			else if (e.ListChangedType == ListChangedType.Reset)
			{
				foreach (UltraGridRow fila in this.rows)
				{
					this.LanzarInitializeRow(fila, true);
				}
			}
			else if ((e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged)
				&& e.NewIndex >= 0 && e.NewIndex < this.lista.Count)
			{
				this.LanzarInitializeRow(this.rows[e.NewIndex], e.ListChangedType == ListChangedType.ItemChanged);
			}
		}

		internal UltraGridRow Fila(object item)
		{
			DataRowView vista = item as DataRowView;
			object clave = vista != null ? vista.Row : item;
			UltraGridRow fila;
			if (!this.filas.TryGetValue(clave, out fila) || fila.ListObject != item)
			{
				fila = new UltraGridRow(this, item);
				this.filas[clave] = fila;
			}
			return fila;
		}

		internal void Recordar(UltraGridRow fila)
		{
			DataRowView vista = fila.ListObject as DataRowView;
			this.filas[vista != null ? vista.Row : fila.ListObject] = fila;
		}

		internal PropertyDescriptor Propiedad(string columna)
		{
			IList lista = this.Lista;
			if (lista == null)
			{
				return null;
			}
			if (this.propiedades == null)
			{
				this.propiedades = ListBindingHelper.GetListItemProperties(lista);
			}
			return this.propiedades.Find(columna, true);
		}

		/// <summary>
		/// Adds an item to the bound list for the add row: a new DataRow added to the table behind a DataView.
		/// </summary>
		internal object NuevoItem()
		{
			DataView vista = this.Lista as DataView;
			if (vista != null)
			{
				DataRow fila = vista.Table.NewRow();
				vista.Table.Rows.Add(fila);
				foreach (DataRowView item in vista)
				{
					if (item.Row == fila)
					{
						return item;
					}
				}
			}
			return ((IBindingList)this.Lista).AddNew();
		}

		internal DataGridViewRow FilaVista(UltraGridRow fila)
		{
			int indice = fila.Index;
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
				&& this.CurrentCell.RowIndex == celda.Row.Index && celda.Column.Columna != null && this.CurrentCell.ColumnIndex == celda.Column.Columna.Index;
		}

		private bool Habilitado(GridEventIds id)
		{
			return this.eventManager.IsEnabled(id);
		}

		private UltraGridCell Celda(int fila, int columna)
		{
			if (fila < 0 || columna < 0 || fila >= this.rows.Count)
			{
				return null;
			}
			return this.rows[fila].Cells[Clave(this.Columns[columna])];
		}

		internal void LanzarInitializeRow(UltraGridRow fila, bool reInitialize)
		{
			if (this.InitializeRow != null && this.Habilitado(GridEventIds.InitializeRow))
			{
				this.InitializeRow(this, new InitializeRowEventArgs(fila, reInitialize));
			}
		}

		internal void LanzarBeforeCellUpdate(BeforeCellUpdateEventArgs e)
		{
			if (this.BeforeCellUpdate != null && this.Habilitado(GridEventIds.BeforeCellUpdate))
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

		internal void LanzarBeforeRowsDeleted(BeforeRowsDeletedEventArgs e)
		{
			if (this.BeforeRowsDeleted != null && this.Habilitado(GridEventIds.BeforeRowsDeleted))
			{
				this.BeforeRowsDeleted(this, e);
			}
			if (!e.Cancel && e.DisplayPromptMsg)
			{
				e.Cancel = MessageBox.Show("¿Desea borrar las " + e.Rows.Length + " filas seleccionadas?", "Borrar filas", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes;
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
				case UltraGridAction.NextCell:
					return this.Mover(actual, 1, false);
				case UltraGridAction.NextCellByTab:
					return this.Mover(actual, 1, true);
				case UltraGridAction.PrevCell:
					return this.Mover(actual, -1, false);
				case UltraGridAction.PrevCellByTab:
					return this.Mover(actual, -1, true);
				case UltraGridAction.BelowCell:
				case UltraGridAction.NextRow:
					return this.IrAFila(actual == null ? 0 : actual.RowIndex + 1, actual);
				case UltraGridAction.AboveCell:
				case UltraGridAction.PrevRow:
				case UltraGridAction.PrevRowFromCell:
					return this.IrAFila(actual == null ? 0 : actual.RowIndex - 1, actual);
				case UltraGridAction.FirstRowInGrid:
					return this.IrAFila(0, actual);
				case UltraGridAction.LastRowInGrid:
					return this.IrAFila(base.Rows.Count - 1, actual);
				case UltraGridAction.DeleteRows:
					this.DeleteSelectedRows(true);
					return true;
			}
			return false;
		}

		private bool Mover(DataGridViewCell actual, int paso, bool porTab)
		{
			if (actual == null)
			{
				return this.IrAFila(0, null);
			}
			this.EndEdit();
			int fila = actual.RowIndex;
			int columna = this.Visible(actual.ColumnIndex, paso, porTab);
			if (columna < 0)
			{
				fila += paso;
				columna = this.Visible(paso > 0 ? -1 : this.Columns.Count, paso, porTab);
			}
			if (fila < 0 || fila >= base.Rows.Count || columna < 0)
			{
				return false;
			}
			this.CurrentCell = base.Rows[fila].Cells[columna];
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
			this.CurrentCell = base.Rows[fila].Cells[columna];
			return true;
		}

		/// <summary>
		/// Commits the cell being edited and the current row to the bound list.
		/// </summary>
		public void UpdateData()
		{
			this.EndEdit();
			if (this.BindingContext != null && this.DataSource != null && this.lista != null)
			{
				this.BindingContext[this.DataSource, this.DataMember].EndCurrentEdit();
			}
		}

		public void DeleteSelectedRows(bool displayPrompt)
		{
			List<UltraGridRow> filas = new List<UltraGridRow>();
			foreach (UltraGridRow fila in this.Selected.Rows)
			{
				filas.Add(fila);
			}
			if (filas.Count > 0)
			{
				this.Borrar(filas.ToArray(), displayPrompt);
			}
		}

		/// <summary>
		/// Deletes rows from the bound list, raising BeforeRowsDeleted (which may cancel) and AfterRowsDeleted.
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
			foreach (UltraGridRow fila in filas)
			{
				fila.Quitar();
			}
			this.LanzarAfterRowsDeleted();
			return true;
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			base.OnCellFormatting(e);
			UltraGridRow fila;
			IList lista = this.lista;
			if (e.RowIndex >= 0 && lista != null && e.RowIndex < lista.Count
				&& this.filas.TryGetValue(lista[e.RowIndex] is DataRowView ? ((DataRowView)lista[e.RowIndex]).Row : lista[e.RowIndex], out fila)
				&& !fila.CellAppearance.BackColor.IsEmpty)
			{
				e.CellStyle.BackColor = fila.CellAppearance.BackColor;
			}
		}

		protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
		{
			base.OnCellValueChanged(e);
			UltraGridCell celda = this.Celda(e.RowIndex, e.ColumnIndex);
			if (celda != null)
			{
				this.LanzarAfterCellUpdate(celda);
			}
		}

		protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			base.OnCellValidating(e);
			UltraGridCell celda = this.Celda(e.RowIndex, e.ColumnIndex);
			if (celda == null || !this.IsCurrentCellInEditMode)
			{
				return;
			}
			if (this.BeforeExitEditMode != null)
			{
				BeforeExitEditModeEventArgs salida = new BeforeExitEditModeEventArgs(false, false);
				this.BeforeExitEditMode(this, salida);
				if (salida.Cancel)
				{
					e.Cancel = true;
					return;
				}
			}
			if (this.IsCurrentCellDirty)
			{
				BeforeCellUpdateEventArgs antes = new BeforeCellUpdateEventArgs(celda, e.FormattedValue);
				this.LanzarBeforeCellUpdate(antes);
				e.Cancel = antes.Cancel;
			}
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
				return e.KeyCode == Keys.Enter || base.ProcessDataGridViewKey(e);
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
				return base.ProcessDataGridViewKey(e);
			}
			finally
			{
				this.enTecla = false;
			}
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
			if (this.BeforeCellActivate != null && this.Habilitado(GridEventIds.BeforeCellActivate))
			{
				this.BeforeCellActivate(this, new CancelableCellEventArgs(celda));
			}
			if (this.AfterCellActivate != null && this.Habilitado(GridEventIds.AfterCellActivate))
			{
				this.AfterCellActivate(this, EventArgs.Empty);
			}
		}

		protected override void OnCellLeave(DataGridViewCellEventArgs e)
		{
			base.OnCellLeave(e);
			if (this.BeforeCellDeactivate != null && this.Celda(e.RowIndex, e.ColumnIndex) != null)
			{
				this.BeforeCellDeactivate(this, new CancelEventArgs());
			}
		}

		protected override void OnRowEnter(DataGridViewCellEventArgs e)
		{
			base.OnRowEnter(e);
			if (this.BeforeRowActivate != null && e.RowIndex >= 0 && e.RowIndex < this.rows.Count)
			{
				this.BeforeRowActivate(this, new RowEventArgs(this.rows[e.RowIndex]));
			}
		}

		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			int fila = this.CurrentCell == null ? -1 : this.CurrentCell.RowIndex;
			if (fila != this.filaAnterior && fila >= 0)
			{
				this.filaAnterior = fila;
				if (this.AfterRowActivate != null && this.Habilitado(GridEventIds.AfterRowActivate))
				{
					this.AfterRowActivate(this, EventArgs.Empty);
				}
			}
		}

		protected override void OnRowValidating(DataGridViewCellCancelEventArgs e)
		{
			base.OnRowValidating(e);
			if (e.RowIndex < 0 || e.RowIndex >= this.rows.Count)
			{
				return;
			}
			if (this.BeforeRowDeactivate != null)
			{
				CancelEventArgs salida = new CancelEventArgs();
				this.BeforeRowDeactivate(this, salida);
				e.Cancel = salida.Cancel;
			}
			if (!e.Cancel && this.IsCurrentRowDirty && this.BeforeRowUpdate != null && this.Habilitado(GridEventIds.BeforeRowUpdate))
			{
				CancelableRowEventArgs antes = new CancelableRowEventArgs(this.rows[e.RowIndex]);
				this.BeforeRowUpdate(this, antes);
				e.Cancel = antes.Cancel;
			}
		}

		protected override void OnRowValidated(DataGridViewCellEventArgs e)
		{
			base.OnRowValidated(e);
			if (this.AfterRowUpdate != null && e.RowIndex >= 0 && e.RowIndex < this.rows.Count)
			{
				this.AfterRowUpdate(this, new RowEventArgs(this.rows[e.RowIndex]));
			}
		}

		protected override void OnCancelRowEdit(QuestionEventArgs e)
		{
			base.OnCancelRowEdit(e);
			UltraGridRow fila = this.ActiveRow;
			if (fila == null)
			{
				return;
			}
			if (this.BeforeRowCancelUpdate != null)
			{
				this.BeforeRowCancelUpdate(this, new CancelableRowEventArgs(fila));
			}
			if (this.AfterRowCancelUpdate != null)
			{
				this.AfterRowCancelUpdate(this, new RowEventArgs(fila));
			}
		}

		protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
		{
			base.OnUserAddedRow(e);
			int indice = e.Row.Index - 1;
			if (indice < 0 || indice >= this.rows.Count)
			{
				return;
			}
			if (this.BeforeRowInsert != null && this.Habilitado(GridEventIds.BeforeRowInsert))
			{
				this.BeforeRowInsert(this, new BeforeRowInsertEventArgs(this.layout.Bands[0]));
			}
			if (this.AfterRowInsert != null && this.Habilitado(GridEventIds.AfterRowInsert))
			{
				this.AfterRowInsert(this, new RowEventArgs(this.rows[indice]));
			}
		}

		protected override void OnUserDeletingRow(DataGridViewRowCancelEventArgs e)
		{
			base.OnUserDeletingRow(e);
			if (e.Row.Index >= 0 && e.Row.Index < this.rows.Count)
			{
				BeforeRowsDeletedEventArgs antes = new BeforeRowsDeletedEventArgs(new UltraGridRow[] { this.rows[e.Row.Index] }, true);
				this.LanzarBeforeRowsDeleted(antes);
				e.Cancel = antes.Cancel;
			}
		}

		protected override void OnUserDeletedRow(DataGridViewRowEventArgs e)
		{
			base.OnUserDeletedRow(e);
			this.LanzarAfterRowsDeleted();
		}

		protected override void OnCellClick(DataGridViewCellEventArgs e)
		{
			base.OnCellClick(e);
			UltraGridCell celda = this.Celda(e.RowIndex, e.ColumnIndex);
			if (celda == null)
			{
				return;
			}
			if (this.ClickCell != null && this.Habilitado(GridEventIds.ClickCell))
			{
				this.ClickCell(this, new ClickCellEventArgs(celda));
			}
			ColumnStyle estilo = celda.Style != ColumnStyle.Default ? celda.Style : celda.Column.Style;
			if ((estilo == ColumnStyle.Button || estilo == ColumnStyle.EditButton) && this.ClickCellButton != null && this.Habilitado(GridEventIds.ClickCellButton))
			{
				this.ClickCellButton(this, new CellEventArgs(celda));
			}
		}
	}
}
