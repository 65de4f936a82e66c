// Stand-in for Infragistics.Win.UltraWinGrid layout objects: layout, override, bands, columns, headers and the enums they take.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
	public enum AllowAddNew { Default, No, FixedAddRowOnTop }
	public enum AllowColMoving { Default, WithinGroup }
	public enum AutoFitStyle { None, ResizeAllColumns }
	public enum CardStyle { MergedLabels, StandardLabels }
	public enum CellClickAction { Default, RowSelect, CellSelect, EditAndSelectText }
	public enum ColumnAutoSizeMode { Default, AllRowsInBand }
	public enum ColumnStyle { Default, Button }
	public enum HeaderClickAction { Default, SortSingle, SortMulti }
	public enum RowLayoutStyle { None, ColumnLayout }
	public enum RowSelectorNumberStyle { None, VisibleIndex }
	public enum ScrollBounds { Default, ScrollToFill }
	public enum ScrollStyle { Default, Immediate }
	public enum SelectType { Default, None, Single }
	public enum SortIndicator { None, Descending, Disabled }
	public enum SummaryType { Sum }
	public enum TabNavigation { NextCell, NextControl }
	public enum TipStyle { Default, Hide }
	public enum UpdateMode { OnRowChange, OnRowChangeOrLostFocus, OnCellChangeOrLostFocus }
	public enum ViewStyle { MultiBand, SingleBand }
	public enum ViewStyleBand { Vertical, OutlookGroupBy }

	/// <summary>
	/// The grid's layout: its bands and the settings shared by them.
	/// </summary>
	public class UltraGridLayout
	{
		private readonly UltraGrid grid;
		private readonly BandsCollection bands;
		private readonly UltraGridOverride over = new UltraGridOverride();
		private readonly GroupByBox groupByBox = new GroupByBox();
		private readonly AddNewBox addNewBox = new AddNewBox();
		private Appearance appearance = new Appearance();
		private AutoFitStyle autoFitStyle;

		public UltraGridLayout(UltraGrid grid)
		{
			this.grid = grid;
			this.bands = new BandsCollection(this);
		}

		public UltraGrid Grid { get { return this.grid; } }
		public BandsCollection Bands { get { return this.bands; } }
		public BandsCollection BandsSerializer { get { return this.bands; } }
		public UltraGridOverride Override { get { return this.over; } }
		public GroupByBox GroupByBox { get { return this.groupByBox; } }
		public AddNewBox AddNewBox { get { return this.addNewBox; } }
		/// <summary>
		/// These border, caption, scroll-region, scroll, tab and view settings are held and change
		/// nothing in the grid here, unlike Infragistics, which acts on them.
		/// </summary>
		public UIElementBorderStyle BorderStyle { get; set; }
		public DefaultableBoolean CaptionVisible { get; set; }
		public int MaxColScrollRegions { get; set; }
		public int MaxRowScrollRegions { get; set; }
		public ScrollBounds ScrollBounds { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public TabNavigation TabNavigation { get; set; }
		public ViewStyle ViewStyle { get; set; }
		public ViewStyleBand ViewStyleBand { get; set; }

		/// <summary>
		/// Only BackColor reaches the grid, as its background color; the rest of the appearance is
		/// held and not drawn here.
		/// </summary>
		public Appearance Appearance
		{
			get { return this.appearance; }
			set
			{
				this.appearance = value;
				if (this.grid != null && !value.BackColor.IsEmpty)
				{
					this.grid.BackgroundColor = value.BackColor;
				}
			}
		}

		public AutoFitStyle AutoFitStyle
		{
			get { return this.autoFitStyle; }
			set
			{
				this.autoFitStyle = value;
				if (this.grid != null)
				{
					this.grid.AutoSizeColumnsMode = value == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
				}
			}
		}

		public bool AutoFitColumns
		{
			get { return this.AutoFitStyle == AutoFitStyle.ResizeAllColumns; }
			set { this.AutoFitStyle = value ? AutoFitStyle.ResizeAllColumns : AutoFitStyle.None; }
		}
	}

	/// <summary>
	/// Held only: no group-by box shows above the grid in this stub, whatever these settings say.
	/// </summary>
	public class GroupByBox
	{
		public Appearance Appearance { get; set; }
		public Appearance BandLabelAppearance { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }
		public bool Hidden { get; set; }
		public string Prompt { get; set; }
		public Appearance PromptAppearance { get; set; }
	}

	public class AddNewBox
	{
		public bool Hidden { get; set; }
		public string Prompt { get; set; }
	}

	/// <summary>
	/// Settings for every band; the grid applies what a DataGridView can show (editing, deleting, selection by row).
	/// </summary>
	public class UltraGridOverride
	{
		public Appearance ActiveCellAppearance { get; set; }
		public Appearance ActiveRowAppearance { get; set; }
		public AllowAddNew AllowAddNew { get; set; }
		public AllowColMoving AllowColMoving { get; set; }
		public DefaultableBoolean AllowRowFiltering { get; set; }
		public DefaultableBoolean AllowDelete { get; set; }
		public DefaultableBoolean AllowUpdate { get; set; }
		public UIElementBorderStyle BorderStyleCell { get; set; }
		public UIElementBorderStyle BorderStyleRow { get; set; }
		public Appearance CardAreaAppearance { get; set; }
		public Appearance CellAppearance { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public int CellPadding { get; set; }
		public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
		public Appearance GroupByRowAppearance { get; set; }
		public Appearance HeaderAppearance { get; set; }
		public HeaderClickAction HeaderClickAction { get; set; }
		public HeaderStyle HeaderStyle { get; set; }
		public int MaxSelectedCells { get; set; }
		public int MaxSelectedRows { get; set; }
		public string NullText { get; set; }
		public RowFilterMode RowFilterMode { get; set; }
		public Appearance RowAppearance { get; set; }
		public DefaultableBoolean RowSelectors { get; set; }
		public RowSelectorNumberStyle RowSelectorNumberStyle { get; set; }
		public HeaderStyle RowSelectorStyle { get; set; }
		public SelectType SelectTypeCell { get; set; }
		public SelectType SelectTypeCol { get; set; }
		public SelectType SelectTypeRow { get; set; }
		public Appearance SummaryFooterAppearance { get; set; }
		public Appearance SummaryValueAppearance { get; set; }
		public Appearance TemplateAddRowAppearance { get; set; }
		public TipStyle TipStyleCell { get; set; }
		public TipStyle TipStyleRowConnector { get; set; }
		public TipStyle TipStyleScroll { get; set; }
	}

	public class BandsCollection : IEnumerable
	{
		private readonly UltraGridLayout layout;
		private readonly List<UltraGridBand> bands = new List<UltraGridBand>();

		public BandsCollection(UltraGridLayout layout)
		{
			this.layout = layout;
		}

		public int Count { get { return this.bands.Count; } }

		/// <summary>
		/// A grid has one band here; asking for the first one before binding gives an empty band that binding fills.
		/// </summary>
		public UltraGridBand this[int index]
		{
			get
			{
				if (index == 0 && this.bands.Count == 0)
				{
					this.Add(new UltraGridBand("", -1));
					this.bands[0].Automatica = true;
				}
				return this.bands[index];
			}
		}

		/// <summary>
		/// A band the designer adds takes the place of one made up before it came.
		/// </summary>
		public void Add(UltraGridBand band)
		{
			band.Layout = this.layout;
			if (this.bands.Count == 1 && this.bands[0].Automatica)
			{
				this.bands.Clear();
			}
			this.bands.Add(band);
		}

		public IEnumerator GetEnumerator()
		{
			return this.bands.GetEnumerator();
		}
	}

	public class UltraGridBand
	{
		private readonly ColumnsCollection columns;
		private readonly UltraGridOverride over = new UltraGridOverride();
		private readonly CardSettings cardSettings = new CardSettings();
		private readonly SummarySettingsCollection summaries = new SummarySettingsCollection();
		private readonly ColumnFiltersCollection columnFilters;

		/// <summary>
		/// parentIndex is ignored, so no band has a parent here; Infragistics uses it to put the
		/// band under its parent band.
		/// </summary>
		public UltraGridBand(string key, int parentIndex)
		{
			this.Key = key;
			this.columns = new ColumnsCollection(this);
			this.columnFilters = new ColumnFiltersCollection(this);
		}

		public ColumnFiltersCollection ColumnFilters { get { return this.columnFilters; } }

		public string Key { get; set; }
		internal bool Automatica { get; set; }
		public UltraGridLayout Layout { get; internal set; }
		public ColumnsCollection Columns { get { return this.columns; } }
		public UltraGridOverride Override { get { return this.over; } }
		public CardSettings CardSettings { get { return this.cardSettings; } }
		/// <summary>
		/// Held only: the band never shows as cards here, whatever CardView or CardSettings say.
		/// </summary>
		public bool CardView { get; set; }
		public RowLayoutStyle RowLayoutStyle { get; set; }
		public SummarySettingsCollection Summaries { get { return this.summaries; } }
		/// <summary>
		/// Always 0 here, where in Infragistics a band's Index is its place among the layout's
		/// bands, so child bands get 1 and up.
		/// </summary>
		public int Index { get { return 0; } }

		internal bool Permite(DefaultableBoolean banda, DefaultableBoolean layout)
		{
			return (banda != DefaultableBoolean.Default ? banda : layout) != DefaultableBoolean.False;
		}

		internal bool Editable
		{
			get { return this.Layout == null || this.Permite(this.Override.AllowUpdate, this.Layout.Override.AllowUpdate); }
		}

		internal CellClickAction CellClickAction
		{
			get { return this.Override.CellClickAction != CellClickAction.Default || this.Layout == null ? this.Override.CellClickAction : this.Layout.Override.CellClickAction; }
		}

		/// <summary>
		/// Adds an item to the bound list and makes its row the active one; under an add row fixed on top, the new row is the first.
		/// </summary>
		public UltraGridRow AddNew()
		{
			UltraGrid grid = this.Layout.Grid;
			UltraGridRow fila = new UltraGridRow(grid, null);
			grid.Agregar(fila, null, null, grid.ConPlantilla);
			grid.ActiveRow = fila;
			return fila;
		}
	}

	public class CardSettings
	{
		public int LabelWidth { get; set; }
		public CardStyle Style { get; set; }
	}

	public class ColumnsCollection : IEnumerable
	{
		private readonly UltraGridBand band;
		private readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();

		public ColumnsCollection(UltraGridBand band)
		{
			this.band = band;
		}

		public int Count { get { return this.columns.Count; } }

		public UltraGridColumn this[int index]
		{
			get { return this.columns[index]; }
		}

		/// <summary>
		/// The column with that key; one not in the data yet is held with its settings until binding brings it.
		/// </summary>
		public UltraGridColumn this[string key]
		{
			// A key with no column adds a new column instead of failing, where Infragistics throws
			// for a key that is not in the collection.
			get
			{
				UltraGridColumn columna = this.Buscar(key);
				return columna ?? this.Add(key);
			}
		}

		public bool Exists(string key)
		{
			return this.Buscar(key) != null;
		}

		public UltraGridColumn Add(string key)
		{
			UltraGridColumn columna = new UltraGridColumn(key);
			this.Add(columna);
			return columna;
		}

		public UltraGridColumn Add(string key, string caption)
		{
			UltraGridColumn columna = this.Add(key);
			columna.Header.Caption = caption;
			return columna;
		}

		public void Add(UltraGridColumn column)
		{
			column.Band = this.band;
			column.Declarada = this.band.Layout == null || this.band.Layout.Grid == null || this.band.Layout.Grid.Lista == null;
			this.columns.Add(column);
			UltraGrid grid = this.band.Layout == null ? null : this.band.Layout.Grid;
			if (grid != null)
			{
				grid.EnlazarColumna(column);
			}
		}

		public void AddRange(object[] columns)
		{
			foreach (UltraGridColumn columna in columns)
			{
				this.Add(columna);
			}
		}

		internal UltraGridColumn Buscar(string key)
		{
			foreach (UltraGridColumn columna in this.columns)
			{
				if (string.Equals(columna.Key, key, StringComparison.OrdinalIgnoreCase))
				{
					return columna;
				}
			}
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return this.columns.GetEnumerator();
		}
	}

	/// <summary>
	/// A column by key; once bound it shows its Hidden, Width, caption, format and activation on its DataGridView column.
	/// </summary>
	public class UltraGridColumn
	{
		private readonly ColumnHeader header;
		private readonly RowLayoutColumnInfo rowLayoutColumnInfo = new RowLayoutColumnInfo();
		private DataGridViewColumn columna;
		private bool hidden;
		private int width;
		private string format;
		private Activation cellActivation;
		private Appearance cellAppearance = new Appearance();

		public UltraGridColumn(string key)
		{
			this.Key = key;
			this.header = new ColumnHeader(this);
		}

		/// <summary>
		/// A column the designer declares with no field behind it; the number is held.
		/// </summary>
		public UltraGridColumn(string key, int unboundIndex)
			: this(key)
		{
			this.Suelta = true;
		}

		/// <summary>
		/// valueList and sortIndex are dropped and SortIndicator is only held, so the rows are not
		/// sorted by it, while Infragistics uses all three.
		/// </summary>
		public UltraGridColumn(string key, int visiblePosition, object valueList, int sortIndex, SortIndicator sortIndicator, bool hidden)
			: this(key)
		{
			this.header.VisiblePosition = visiblePosition;
			this.SortIndicator = sortIndicator;
			this.hidden = hidden;
		}

		public string Key { get; set; }
		internal bool Suelta { get; private set; }
		internal bool Declarada { get; set; }
		internal UltraGridBand Band { get; set; }
		public ColumnHeader Header { get { return this.header; } }
		public RowLayoutColumnInfo RowLayoutColumnInfo { get { return this.rowLayoutColumnInfo; } }
		public DefaultableBoolean AllowRowFiltering { get; set; }
		public ColumnAutoSizeMode AutoSizeMode { get; set; }
		public Appearance CellButtonAppearance { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public Type DataType { get; set; }
		public object DefaultCellValue { get; set; }
		public SortIndicator SortIndicator { get; set; }
		public ColumnStyle Style { get; set; }
		public bool TabStop { get; set; } = true;

		public int Index
		{
			get { return this.columna == null ? -1 : this.columna.Index; }
		}

		internal DataGridViewColumn Columna
		{
			get { return this.columna; }
			set
			{
				this.columna = value;
				this.Aplicar();
			}
		}

		public bool Hidden
		{
			get { return this.hidden; }
			set
			{
				this.hidden = value;
				this.Aplicar();
			}
		}

		public int Width
		{
			get { return this.columna == null || this.width > 0 ? this.width : this.columna.Width; }
			set
			{
				this.width = value;
				this.Aplicar();
			}
		}

		public string Format
		{
			get { return this.format; }
			set
			{
				this.format = value;
				this.Aplicar();
			}
		}

		public Activation CellActivation
		{
			get { return this.cellActivation; }
			set
			{
				this.cellActivation = value;
				this.Aplicar();
			}
		}

		public Appearance CellAppearance
		{
			get { return this.cellAppearance; }
			set
			{
				this.cellAppearance = value;
				this.Aplicar();
			}
		}

		/// <summary>
		/// Of the cell appearance only back color, fore color and right or centre alignment reach
		/// the DataGridView column; a left alignment leaves the column as it was, and the other
		/// appearance settings Infragistics draws are dropped.
		/// </summary>
		internal void Aplicar()
		{
			if (this.columna == null)
			{
				return;
			}
			this.columna.Visible = !this.hidden;
			if (this.width > 0)
			{
				this.columna.Width = this.width;
			}
			if (this.header.Caption != null)
			{
				this.columna.HeaderText = this.header.Caption;
			}
			this.columna.DefaultCellStyle.Format = this.format;
			if (!this.cellAppearance.BackColor.IsEmpty)
			{
				this.columna.DefaultCellStyle.BackColor = this.cellAppearance.BackColor;
			}
			if (!this.cellAppearance.ForeColor.IsEmpty)
			{
				this.columna.DefaultCellStyle.ForeColor = this.cellAppearance.ForeColor;
			}
			if (this.cellAppearance.TextHAlign == HAlign.Right)
			{
				this.columna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			}
			else if (this.cellAppearance.TextHAlign == HAlign.Center)
			{
				this.columna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			}
		}
	}

	public class ColumnHeader
	{
		private readonly UltraGridColumn column;
		private string caption;
		private int? visiblePosition;

		public ColumnHeader(UltraGridColumn column)
		{
			this.column = column;
		}

		public UltraGridColumn Column { get { return this.column; } }
		public Appearance Appearance { get; set; }

		/// <summary>
		/// Where the column shows; a column nobody placed goes after the placed ones.
		/// </summary>
		public int VisiblePosition
		{
			// Gives 0 for a column never placed, where Infragistics reports the position the
			// column actually shows at.
			get { return this.visiblePosition ?? 0; }
			set { this.visiblePosition = value; }
		}

		internal int Orden
		{
			get { return this.visiblePosition ?? int.MaxValue; }
		}

		public string Caption
		{
			get { return this.caption ?? this.column.Key; }
			set
			{
				this.caption = value;
				this.column.Aplicar();
			}
		}
	}

	public class RowLayoutColumnInfo
	{
		public int OriginX { get; set; }
		public int OriginY { get; set; }
		public System.Drawing.Size PreferredCellSize { get; set; }
		public int SpanX { get; set; }
		public int SpanY { get; set; }
	}

	public class SummarySettings
	{
		public string DisplayFormat { get; set; }
		public Appearance Appearance { get; } = new Appearance();
	}

	/// <summary>
	/// Summaries are held, not shown.
	/// </summary>
	public class SummarySettingsCollection
	{
		/// <summary>
		/// Each call gives a fresh SummarySettings that the collection does not keep, with
		/// summaryType and sourceColumn unused, so nothing is summed; Infragistics adds the summary
		/// and shows its value in the band's footer.
		/// </summary>
		public SummarySettings Add(SummaryType summaryType, UltraGridColumn sourceColumn)
		{
			return new SummarySettings();
		}
	}
}
