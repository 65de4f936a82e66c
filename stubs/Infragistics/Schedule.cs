// Stand-in for Infragistics.Win.UltraWinSchedule: the calendar combo on a DateTimePicker.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// A date picker whose Value is the picked date; the drop-down first raises BeforeDropDown.
	/// </summary>
	public class UltraCalendarCombo : DateTimePicker, ISupportInitialize
	{
		private readonly List<CalendarCombo.DateButton> dateButtons = new List<CalendarCombo.DateButton>();

		public UltraCalendarCombo()
		{
			this.Format = DateTimePickerFormat.Short;
		}

		public int NonAutoSizeHeight { get; set; }

		public event CancelEventHandler BeforeDropDown;

		public List<CalendarCombo.DateButton> DateButtons { get { return this.dateButtons; } }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void OnDropDown(EventArgs e)
		{
			if (this.BeforeDropDown != null)
			{
				this.BeforeDropDown(this, new CancelEventArgs());
			}
			base.OnDropDown(e);
		}
	}
}

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	public class DateButton
	{
		public string Caption { get; set; }
	}
}
