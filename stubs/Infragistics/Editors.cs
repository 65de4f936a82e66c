// Stand-in for Infragistics.Win.UltraWinEditors and UltraWinMaskedEdit: editors on a TextBox, taking text as typed.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		private Appearance appearance = new Appearance();

		public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

		public ScrollBars Scrollbars
		{
			get { return this.ScrollBars; }
			set { this.ScrollBars = value; }
		}

		public Appearance Appearance
		{
			get { return this.appearance; }
			set
			{
				this.appearance = value;
				value.AplicarA(this);
			}
		}

		public object Value
		{
			get { return this.Text; }
			set { this.Text = Convert.ToString(value); }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	/// <summary>
	/// A date typed as text: Value is the date read with FormatString or MaskInput, or null when the text holds none.
	/// </summary>
	public class UltraDateTimeEditor : UltraTextEditor
	{
		public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }
		public IFormatProvider FormatProvider { get; set; }
		public string FormatString { get; set; }
		public string MaskInput { get; set; }

		public new object Value
		{
			get
			{
				DateTime fecha;
				string[] formatos = { this.FormatString ?? "", (this.MaskInput ?? "").Replace("mm", "MM"), "dd/MM/yyyy" };
				if (DateTime.TryParseExact(this.Text.Trim(), formatos, this.FormatProvider ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out fecha)
					|| DateTime.TryParse(this.Text.Trim(), this.FormatProvider ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out fecha))
				{
					return fecha;
				}
				return null;
			}
			set
			{
				this.Text = value is DateTime ? ((DateTime)value).ToString(string.IsNullOrEmpty(this.FormatString) ? "dd/MM/yyyy" : this.FormatString,
					this.FormatProvider ?? CultureInfo.CurrentCulture) : Convert.ToString(value);
			}
		}

		public DateTime DateTime
		{
			get { return (DateTime)this.Value; }
			set { this.Value = value; }
		}
	}
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum EditAsType { UseSpecifiedMask, String, Integer, Int16, Int32, Int64, Double, Currency, Date, Time, DateTime }

	/// <summary>
	/// The mask is held, not enforced: Value is the text as typed, as a number where EditAs asks for one.
	/// </summary>
	public class UltraMaskedEdit : Infragistics.Win.UltraWinEditors.UltraTextEditor
	{
		public EditAsType EditAs { get; set; }
		public string InputMask { get; set; }

		public new object Value
		{
			get
			{
				string texto = this.Text.Trim();
				if (this.EditAs == EditAsType.String || this.EditAs == EditAsType.UseSpecifiedMask)
				{
					return this.Text;
				}
				if (texto == "")
				{
					return DBNull.Value;
				}
				switch (this.EditAs)
				{
					case EditAsType.Int16: return Convert.ToInt16(texto);
					case EditAsType.Int32:
					case EditAsType.Integer: return Convert.ToInt32(texto);
					case EditAsType.Int64: return Convert.ToInt64(texto);
					case EditAsType.Double: return Convert.ToDouble(texto);
					case EditAsType.Currency: return Convert.ToDecimal(texto);
					default: return Convert.ToDateTime(texto);
				}
			}
			set { this.Text = value == null || value == DBNull.Value ? "" : Convert.ToString(value); }
		}
	}
}
