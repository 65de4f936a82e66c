// Stand-in for Infragistics.Win.UltraWinGrid.UltraCombo: a ComboBox listing the rows of its DataSource/DataMember.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public enum UltraComboStyle { DropDown, DropDownList }

	public class CheckedListSettings
	{
		/// <summary>
		/// Held and never read here, so the list shows no check boxes; in Infragistics naming a
		/// column here gives each row a check box bound to that column.
		/// </summary>
		public string CheckStateMember { get; set; }
	}

	/// <summary>
	/// The list shows DisplayMember of each bound row (the first column when none is set); Value is the chosen row's
	/// ValueMember, or the typed text when it names no row.
	/// </summary>
	public class UltraCombo : ComboBox, ISupportInitialize
	{
		/// <summary>
		/// The bound rows live in a hidden UltraGrid, and the list shows one text per row, where
		/// Infragistics drops down a grid of the rows with their columns.
		/// </summary>
		private readonly UltraGrid filas = new UltraGrid();
		private readonly CheckedListSettings checkedListSettings = new CheckedListSettings();
		private Appearance appearance = new Appearance();
		private UltraComboStyle dropDownStyle;
		private Size preferredDropDownSize;
		private bool recargando;
		private string textoAvisado;
		private object valorAnterior;

		public UltraCombo()
		{
			this.filas.InitializeLayout += this.Filas_InitializeLayout;
		}

		public event InitializeLayoutEventHandler InitializeLayout;
		public event EventHandler ValueChanged;

		public UltraGridLayout DisplayLayout { get { return this.filas.DisplayLayout; } }
		public RowsCollection Rows { get { return this.filas.Rows; } }
		public CheckedListSettings CheckedListSettings { get { return this.checkedListSettings; } }
		public CharacterCasing CharacterCasing { get; set; }
		/// <summary>
		/// Held and unused here, while in Infragistics it changes how the control is drawn.
		/// </summary>
		public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

		public new object DataSource
		{
			get { return this.filas.DataSource; }
			set
			{
				this.filas.DataSource = value;
				this.Recargar();
			}
		}

		public string DataMember
		{
			get { return this.filas.DataMember; }
			set
			{
				this.filas.DataMember = value;
				this.Recargar();
			}
		}

		public new string DisplayMember { get; set; }
		public new string ValueMember { get; set; }

		public Appearance Appearance
		{
			get { return this.appearance; }
			set
			{
				this.appearance = value;
				value.AplicarA(this);
			}
		}

		public new UltraComboStyle DropDownStyle
		{
			get { return this.dropDownStyle; }
			set
			{
				this.dropDownStyle = value;
				base.DropDownStyle = value == UltraComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
			}
		}

		/// <summary>
		/// Only the width reaches the list here and the height is held unused, while Infragistics
		/// sizes the drop-down in both directions.
		/// </summary>
		public Size PreferredDropDownSize
		{
			get { return this.preferredDropDownSize; }
			set
			{
				this.preferredDropDownSize = value;
				if (value.Width > 0)
				{
					this.DropDownWidth = value.Width;
				}
			}
		}

		/// <summary>
		/// The chosen row, or the row whose display text is the text typed.
		/// </summary>
		private UltraGridRow FilaElegida
		{
			get
			{
				FilaCombo elegida = this.SelectedItem as FilaCombo;
				if (elegida != null && elegida.Texto == this.Text && elegida.Fila.Index >= 0)
				{
					return elegida.Fila;
				}
				string texto = this.Text;
				foreach (UltraGridRow fila in this.filas.Rows)
				{
					if (string.Equals(this.Mostrar(fila), texto, StringComparison.OrdinalIgnoreCase))
					{
						return fila;
					}
				}
				return null;
			}
		}

		public object Value
		{
			get
			{
				UltraGridRow fila = this.FilaElegida;
				if (fila != null)
				{
					return this.Leer(fila, this.ValueMember);
				}
				return this.Text == "" ? null : this.Text;
			}
			set
			{
				this.Recargar();
				if (value == null || value == DBNull.Value)
				{
					this.SelectedIndex = -1;
					this.Text = "";
					return;
				}
				for (int i = 0; i < this.Items.Count; i++)
				{
					object valor = this.Leer(((FilaCombo)this.Items[i]).Fila, this.ValueMember);
					if (Equals(valor, value) || string.Equals(Convert.ToString(valor), Convert.ToString(value), StringComparison.OrdinalIgnoreCase))
					{
						this.SelectedIndex = i;
						this.AvisarValor();
						return;
					}
				}
				this.SelectedIndex = -1;
				this.Text = Convert.ToString(value);
			}
		}

		private object Leer(UltraGridRow fila, string miembro)
		{
			if (string.IsNullOrEmpty(miembro))
			{
				return fila.Cells[0].Value;
			}
			return fila.Cells[miembro].Value;
		}

		private string Mostrar(UltraGridRow fila)
		{
			object valor = this.Leer(fila, this.DisplayMember);
			return valor == null || valor == DBNull.Value ? "" : Convert.ToString(valor);
		}

		/// <summary>
		/// Fills the list with the bound rows as they are now, keeping the text shown.
		/// </summary>
		private void Recargar()
		{
			string texto = this.Text;
			this.recargando = true;
			try
			{
				this.BeginUpdate();
				this.Items.Clear();
				foreach (UltraGridRow fila in this.filas.Rows)
				{
					this.Items.Add(new FilaCombo(fila, this.Mostrar(fila)));
				}
				this.EndUpdate();
				int indice = this.FindStringExact(texto);
				if (indice >= 0)
				{
					this.SelectedIndex = indice;
				}
				else if (base.DropDownStyle != ComboBoxStyle.DropDownList)
				{
					this.Text = texto;
				}
			}
			finally
			{
				this.recargando = false;
			}
		}

		public void DataBind()
		{
			this.Recargar();
		}

		private void AvisarValor()
		{
			object valor = this.Value;
			if (!Equals(valor, this.valorAnterior))
			{
				this.valorAnterior = valor;
				if (this.ValueChanged != null)
				{
					this.ValueChanged(this, EventArgs.Empty);
				}
			}
		}

		private void Filas_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			if (this.InitializeLayout != null)
			{
				this.InitializeLayout(this, e);
			}
		}

		protected override void OnDropDown(EventArgs e)
		{
			this.Recargar();
			base.OnDropDown(e);
		}

		protected override void OnEnter(EventArgs e)
		{
			this.Recargar();
			base.OnEnter(e);
		}

		/// <summary>
		/// Mono's combo raises no TextChanged when an item is chosen: a pick raises it where the text changed, once.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			if (this.recargando || this.Text == this.textoAvisado)
			{
				return;
			}
			this.textoAvisado = this.Text;
			base.OnTextChanged(e);
			this.AvisarValor();
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (this.recargando)
			{
				return;
			}
			base.OnSelectedIndexChanged(e);
			this.OnTextChanged(EventArgs.Empty);
			this.AvisarValor();
		}

		/// <summary>
		/// Mono hands each key to the combo, whose form previews it, and then to the combo's inner text box, which would
		/// have the form preview it again: the form sees it once.
		/// </summary>
		protected override bool ProcessKeyPreview(ref Message m)
		{
			return false;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (this.CharacterCasing == CharacterCasing.Upper && char.IsLower(e.KeyChar))
			{
				e.KeyChar = char.ToUpper(e.KeyChar);
			}
			else if (this.CharacterCasing == CharacterCasing.Lower && char.IsUpper(e.KeyChar))
			{
				e.KeyChar = char.ToLower(e.KeyChar);
			}
			base.OnKeyPress(e);
		}

		public void BeginInit()
		{
			((ISupportInitialize)this.filas).BeginInit();
		}

		public void EndInit()
		{
			((ISupportInitialize)this.filas).EndInit();
			this.Recargar();
		}

		private class FilaCombo
		{
			public FilaCombo(UltraGridRow fila, string texto)
			{
				this.Fila = fila;
				this.Texto = texto;
			}

			public UltraGridRow Fila { get; private set; }
			public string Texto { get; private set; }

			public override string ToString()
			{
				return this.Texto;
			}
		}
	}
}
