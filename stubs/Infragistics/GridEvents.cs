// Stand-in for Infragistics.Win.UltraWinGrid event arguments, delegates, the event manager (on Infragistics.Shared.EventManagerBase) and the grid actions.
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	public enum UltraGridAction { EnterEditMode, ExitEditMode, NextCellByTab, BelowCell, PrevRowFromCell, LastRowInGrid, UpdateData, Cut }
	public enum GridEventIds { AfterCellListCloseUp, AfterCellUpdate, AfterRowInsert, AfterRowsDeleted, BeforeDataFilled, BeforeRowsCollectionChanged, BeforeRowsDeleted, CellChange, CellDataError }

	/// <summary>
	/// Turns the grid's events off and on, one by one or all together.
	/// </summary>
	public class GridEventManager : Infragistics.Shared.EventManagerBase
	{
		private readonly HashSet<GridEventIds> apagados = new HashSet<GridEventIds>();

		public void SetEnabled(GridEventIds eventId, bool enabled)
		{
			if (enabled)
			{
				this.apagados.Remove(eventId);
			}
			else
			{
				this.apagados.Add(eventId);
			}
		}

		/// <summary>
		/// Internal here, where Infragistics makes IsEnabled public.
		/// </summary>
		internal bool IsEnabled(GridEventIds eventId)
		{
			return this.AllEventsEnabled && !this.apagados.Contains(eventId);
		}
	}

	public class InitializeLayoutEventArgs : EventArgs
	{
		public InitializeLayoutEventArgs(UltraGridLayout layout)
		{
			this.Layout = layout;
		}

		public UltraGridLayout Layout { get; private set; }
	}

	public class CellEventArgs : EventArgs
	{
		public CellEventArgs(UltraGridCell cell)
		{
			this.Cell = cell;
		}

		public UltraGridCell Cell { get; private set; }
	}

	public class ClickCellEventArgs : CellEventArgs
	{
		public ClickCellEventArgs(UltraGridCell cell)
			: base(cell)
		{
		}
	}

	public class CancelableCellEventArgs : CancelEventArgs
	{
		public CancelableCellEventArgs(UltraGridCell cell)
		{
			this.Cell = cell;
		}

		public UltraGridCell Cell { get; private set; }
	}

	public class BeforeCellUpdateEventArgs : CancelableCellEventArgs
	{
		public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue)
			: base(cell)
		{
			this.NewValue = newValue;
		}

		public object NewValue { get; private set; }
	}

	public class RowEventArgs : EventArgs
	{
		public RowEventArgs(UltraGridRow row)
		{
			this.Row = row;
		}

		public UltraGridRow Row { get; private set; }
	}

	public class CancelableRowEventArgs : CancelEventArgs
	{
		public CancelableRowEventArgs(UltraGridRow row)
		{
			this.Row = row;
		}

		public UltraGridRow Row { get; private set; }
	}

	/// <summary>
	/// Empty here; the Infragistics arguments also carry the band and the parent row the new row
	/// goes under.
	/// </summary>
	public class BeforeRowInsertEventArgs : CancelEventArgs
	{
	}

	public class BeforeRowsDeletedEventArgs : CancelEventArgs
	{
		public BeforeRowsDeletedEventArgs(UltraGridRow[] rows, bool displayPromptMsg)
		{
			this.Rows = rows;
			this.DisplayPromptMsg = displayPromptMsg;
		}

		public UltraGridRow[] Rows { get; private set; }
		public bool DisplayPromptMsg { get; set; }
	}

	/// <summary>
	/// Only Cancel here; the Infragistics arguments also tell whether the exit is forced and
	/// whether the edit is being cancelled.
	/// </summary>
	public class BeforeExitEditModeEventArgs : CancelEventArgs
	{
	}

	/// <summary>
	/// Rows are never fixed in the stand-in, so this is not raised.
	/// </summary>
	public class AfterRowFixedStateChangedEventArgs : RowEventArgs
	{
		public AfterRowFixedStateChangedEventArgs(UltraGridRow row)
			: base(row)
		{
		}
	}

	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
	public delegate void CellEventHandler(object sender, CellEventArgs e);
	public delegate void ClickCellEventHandler(object sender, ClickCellEventArgs e);
	public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);
	public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);
	public delegate void RowEventHandler(object sender, RowEventArgs e);
	public delegate void CancelableRowEventHandler(object sender, CancelableRowEventArgs e);
	public delegate void BeforeRowInsertEventHandler(object sender, BeforeRowInsertEventArgs e);
	public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);
	public delegate void BeforeExitEditModeEventHandler(object sender, BeforeExitEditModeEventArgs e);
	public delegate void AfterRowFixedStateChangedEventHandler(object sender, AfterRowFixedStateChangedEventArgs e);
}

namespace Infragistics.Shared
{
	/// <summary>
	/// The base of the controls' event managers: all events on or off together.
	/// </summary>
	public class EventManagerBase
	{
		public bool AllEventsEnabled { get; set; } = true;
	}
}
