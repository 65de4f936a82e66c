// Stand-in for Infragistics.Win.UltraWinGrid column filters: rows whose value fails a condition are hidden.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Only Equals and Like exist in this stub; Infragistics also offers other operators, such as
	/// the ordering comparisons.
	/// </summary>
	public enum FilterComparisionOperator { Equals, Like }
	public enum RowFilterMode { Default, AllRowsInBand, SiblingRowsOnly }

	public class ColumnFiltersCollection
	{
		private readonly UltraGridBand band;
		private readonly Dictionary<string, ColumnFilter> filtros = new Dictionary<string, ColumnFilter>(StringComparer.OrdinalIgnoreCase);

		internal ColumnFiltersCollection(UltraGridBand band)
		{
			this.band = band;
		}

		public ColumnFilter this[string key]
		{
			get
			{
				ColumnFilter filtro;
				if (!this.filtros.TryGetValue(key, out filtro))
				{
					filtro = new ColumnFilter(this, key);
					this.filtros[key] = filtro;
				}
				return filtro;
			}
		}

		public void ClearAllFilters()
		{
			foreach (ColumnFilter filtro in this.filtros.Values)
			{
				filtro.FilterConditions.Quitar();
			}
			this.Aplicar();
		}

		/// <summary>
		/// Shows each row of the grid only when its values meet every condition; the rows stay in Rows.
		/// </summary>
		internal void Aplicar()
		{
			UltraGrid grid = this.band.Layout == null ? null : this.band.Layout.Grid;
			if (grid == null)
			{
				return;
			}
			grid.CurrentCell = null;
			foreach (DataGridViewRow vista in ((DataGridView)grid).Rows)
			{
				if (vista.IsNewRow || vista.Index >= grid.Rows.Count)
				{
					continue;
				}
				UltraGridRow fila = grid.Rows[vista.Index];
				bool visible = true;
				foreach (ColumnFilter filtro in this.filtros.Values)
				{
					visible = visible && filtro.FilterConditions.Cumple(fila.Cells[filtro.Key].Text);
				}
				vista.Visible = visible;
			}
		}
	}

	public class ColumnFilter
	{
		private readonly FilterConditionsCollection filterConditions;

		internal ColumnFilter(ColumnFiltersCollection filtros, string key)
		{
			this.Key = key;
			this.filterConditions = new FilterConditionsCollection(filtros);
		}

		public string Key { get; private set; }
		public FilterConditionsCollection FilterConditions { get { return this.filterConditions; } }
	}

	public class FilterConditionsCollection
	{
		private readonly ColumnFiltersCollection filtros;
		private readonly List<KeyValuePair<FilterComparisionOperator, object>> condiciones = new List<KeyValuePair<FilterComparisionOperator, object>>();

		internal FilterConditionsCollection(ColumnFiltersCollection filtros)
		{
			this.filtros = filtros;
		}

		public void Add(FilterComparisionOperator comparisionOperator, object compareValue)
		{
			this.condiciones.Add(new KeyValuePair<FilterComparisionOperator, object>(comparisionOperator, compareValue));
			this.filtros.Aplicar();
		}

		public void Clear()
		{
			this.Quitar();
			this.filtros.Aplicar();
		}

		internal void Quitar()
		{
			this.condiciones.Clear();
		}

		/// <summary>
		/// Like takes * and ? as wildcards; both compare without regard to case.
		/// </summary>
		internal bool Cumple(string texto)
		{
			foreach (KeyValuePair<FilterComparisionOperator, object> condicion in this.condiciones)
			{
				string valor = Convert.ToString(condicion.Value);
				bool cumple = condicion.Key == FilterComparisionOperator.Like
					? Regex.IsMatch(texto, "^" + Regex.Escape(valor).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline)
					: string.Equals(texto, valor, StringComparison.OrdinalIgnoreCase);
				if (!cumple)
				{
					return false;
				}
			}
			return true;
		}
	}
}
