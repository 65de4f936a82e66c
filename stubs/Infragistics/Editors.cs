// Stand-in for Infragistics.Win.UltraWinEditors and UltraWinMaskedEdit: editors on their Windows Forms twins, taking text as typed.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		private Appearance appearance;

		public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
		public bool FlatMode { get; set; }
		/// <summary>
		/// NullText is only held here and never shown in the empty box, unlike Infragistics, which
		/// shows it while the editor has no value.
		/// </summary>
		public string NullText { get; set; }
		public Appearance NullTextAppearance { get; set; }

		public event EventHandler ValueChanged;

		public ScrollBars Scrollbars
		{
			get { return this.ScrollBars; }
			set { this.ScrollBars = value; }
		}

		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = Appearance.Asignar(this, null, new Appearance())); }
			set { this.appearance = Appearance.Asignar(this, this.appearance, value); }
		}

		private bool bValorNulo = true;

		/// <summary>
		/// The text; DBNull while the editor is empty, as it starts or after a DBNull set, until a value is set or typed.
		/// </summary>
		public object Value
		{
			get { return this.bValorNulo && this.Text == "" ? (object)DBNull.Value : this.Text; }
			set
			{
				this.bValorNulo = value == DBNull.Value;
				this.Text = Convert.ToString(value);
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (this.Text != "")
			{
				this.bValorNulo = false;
			}
			if (this.ValueChanged != null)
			{
				this.ValueChanged(this, e);
			}
		}
	}

	public enum NumericType { Integer, Double, Decimal }

	/// <summary>
	/// An amount typed as text: Value is the text read as a decimal (0 when empty), shown with FormatString on leaving.
	/// </summary>
	public class UltraCurrencyEditor : UltraTextEditor
	{
		public UltraCurrencyEditor()
		{
			this.TextAlign = HorizontalAlignment.Right;
			this.Value = 0m;
		}

		public Appearance ButtonAppearance { get; set; }
		public IFormatProvider FormatProvider { get; set; }
		public string FormatString { get; set; }
		/// <summary>
		/// MinValue is held but never checked, so a smaller amount is kept as typed; Infragistics
		/// keeps the value at or above it.
		/// </summary>
		public object MinValue { get; set; }

		public new decimal Value
		{
			get
			{
				decimal valor;
				return decimal.TryParse(this.Text.Trim(), NumberStyles.Any, this.FormatProvider ?? CultureInfo.CurrentCulture, out valor) ? valor : 0m;
			}
			set { this.Text = value.ToString(this.FormatString ?? "#,##0.00", this.FormatProvider ?? CultureInfo.CurrentCulture); }
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			this.Value = this.Value;
		}
	}

	/// <summary>
	/// A number typed as text: Value is an int (a double with NumericType.Double), 0 when the text holds no number.
	/// </summary>
	public class UltraNumericEditor : UltraTextEditor
	{
		public NumericType NumericType { get; set; }
		public UltraWinMaskedEdit.MaskMode MaskClipMode { get; set; }
		public UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }
		/// <summary>
		/// MaxValue and MinValue are held but never checked here, unlike Infragistics, which keeps
		/// the number within them.
		/// </summary>
		public object MaxValue { get; set; }
		public object MinValue { get; set; }
		public char PromptChar { get; set; }

		public new object Value
		{
			get
			{
				decimal numero;
				decimal.TryParse(this.Text.Trim(), NumberStyles.Any, CultureInfo.CurrentCulture, out numero);
				if (this.NumericType == NumericType.Integer)
				{
					return Convert.ToInt32(numero);
				}
				return this.NumericType == NumericType.Double ? (object)Convert.ToDouble(numero) : numero;
			}
			set { this.Text = value == null || value == DBNull.Value ? "" : Convert.ToString(value); }
		}
	}

	public class UltraCheckEditor : CheckBox, ISupportInitialize
	{
		private Appearance appearance;

		public DefaultableBoolean UseFlatMode { get; set; }

		public new Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = Appearance.Asignar(this, null, new Appearance())); }
			set { this.appearance = Appearance.Asignar(this, this.appearance, value); }
		}

		/// <summary>
		/// The box's value: null while indeterminate.
		/// </summary>
		public object CheckedValue
		{
			get { return this.CheckState == CheckState.Indeterminate ? null : (object)this.Checked; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class UltraColorPicker : Label, ISupportInitialize
	{
		/// <summary>
		/// This stub is a plain label with no colour drop-down, so ReadOnly changes nothing; in
		/// Infragistics the user picks the colour from a drop-down unless ReadOnly is set.
		/// </summary>
		public bool ReadOnly { get; set; }

		public Color Color
		{
			get { return this.BackColor; }
			set { this.BackColor = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class UltraPictureBox : PictureBox
	{
		private Appearance appearance;

		public Color BorderShadowColor { get; set; }
		/// <summary>
		/// This BorderStyle hides the PictureBox one and is never drawn, unlike Infragistics, which
		/// draws the border it names.
		/// </summary>
		public new UIElementBorderStyle BorderStyle { get; set; }

		public Appearance Appearance
		{
			get { return this.appearance ?? (this.appearance = Appearance.Asignar(this, null, new Appearance())); }
			set { this.appearance = Appearance.Asignar(this, this.appearance, value); }
		}

		public new object Image
		{
			get { return base.Image; }
			set { base.Image = value as Image; }
		}
	}

	/// <summary>
	/// A date typed as text: it starts on today's date; Value is the date read with FormatString or MaskInput, or null when the text holds none.
	/// </summary>
	public class UltraDateTimeEditor : UltraTextEditor
	{
		/// <summary>
		/// No drop-down button or calendar is shown here whatever this says, unlike Infragistics,
		/// whose button opens a calendar to pick the date.
		/// </summary>
		public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }
		public IFormatProvider FormatProvider { get; set; }
		public string FormatString { get; set; }
		public string MaskInput { get; set; }

		public UltraDateTimeEditor()
		{
			this.Value = DateTime.Today;
		}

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
	public enum EditAsType { UseSpecifiedMask, String, Text, PromptedString, Integer, Int16, Int32, Int64, PositiveInteger, PositiveWholeNumber, TwoDigitForcedPositive, Double, Currency, Date, Time, DateTime }
	public enum MaskMode { Raw, IncludeLiterals, IncludePromptChars, IncludeBoth, IncludeLiteralsWithPadding }

	/// <summary>
	/// The mask is held, not enforced: Value is the text as typed, as a number where EditAs asks for one.
	/// </summary>
	public class MaskChangedEventArgs : EventArgs
	{
	}

	public delegate void MaskChangedEventHandler(object sender, MaskChangedEventArgs e);

	public class UltraMaskedEdit : Infragistics.Win.UltraWinEditors.UltraTextEditor
	{
		private string sInputMask;

		public EditAsType EditAs { get; set; }

		public event MaskChangedEventHandler MaskChanged;

		public string InputMask
		{
			get { return this.sInputMask; }
			set
			{
				this.sInputMask = value;
				this.MaskChanged?.Invoke(this, new MaskChangedEventArgs());
			}
		}
		public MaskMode DataMode { get; set; }
		public MaskMode DisplayMode { get; set; }
		public char PromptChar { get; set; }

		public new object Value
		{
			get
			{
				string texto = this.Text.Trim();
				if (this.EditAs == EditAsType.String || this.EditAs == EditAsType.UseSpecifiedMask || this.EditAs == EditAsType.Text || this.EditAs == EditAsType.PromptedString)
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
					case EditAsType.Integer:
					case EditAsType.PositiveInteger:
					case EditAsType.PositiveWholeNumber:
					case EditAsType.TwoDigitForcedPositive: return Convert.ToInt32(texto);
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
