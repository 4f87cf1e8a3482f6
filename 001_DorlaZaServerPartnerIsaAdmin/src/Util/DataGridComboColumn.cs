using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
	/// <summary>
	/// DataGrid column that edits its cell with a ComboBox over a DataTable: the cell holds the
	/// value member and shows the display member. With allowAddingNew the user may type a name
	/// that is not in the table; it is added as a new row whose value is the name.
	/// </summary>
	public class DataGridComboColumn : DataGridColumnStyle
	{
		private ComboBox combo = new ComboBox();
		private DataTable source;
		private string displayMember;
		private string valueMember;
		private bool allowAddingNew;
		private bool editing = false;

		public DataGridComboColumn(DataTable source, string displayMember, string valueMember, bool allowAddingNew)
		{
			this.source = source;
			this.displayMember = displayMember;
			this.valueMember = valueMember;
			this.allowAddingNew = allowAddingNew;
			combo.Visible = false;
			combo.DropDownStyle = allowAddingNew ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			combo.DataSource = source;
			combo.DisplayMember = displayMember;
			combo.ValueMember = valueMember;
			combo.SelectionChangeCommitted += new EventHandler(combo_SelectionChangeCommitted);
		}

		private void combo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			ColumnStartedEditing(combo);
		}

		protected override void SetDataGridInColumn(DataGrid value)
		{
			base.SetDataGridInColumn(value);
			if (combo.Parent != null)
				combo.Parent.Controls.Remove(combo);
			if (value != null)
				value.Controls.Add(combo);
		}

		/// <summary>
		/// The text shown for a value: the display member of its row, or the value itself.
		/// </summary>
		private string GetDisplayText(object value)
		{
			if (value == null || value == DBNull.Value)
				return String.Empty;
			foreach (DataRow row in source.Rows)
			{
				if (value.Equals(row[valueMember]))
					return row[displayMember].ToString();
			}
			return value.ToString();
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			combo.Bounds = bounds;
			combo.Text = GetDisplayText(GetColumnValueAtRow(source, rowNum));
			if (instantText != null)
				combo.Text = instantText;
			combo.Visible = cellIsVisible && !readOnly && !ReadOnly;
			if (combo.Visible)
				combo.Focus();
			editing = true;
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			if (!editing)
				return true;
			editing = false;
			combo.Visible = false;
			object value = combo.SelectedValue;
			string text = combo.Text;
			if (combo.SelectedIndex < 0 || GetDisplayText(value) != text)
			{
				value = null;
				foreach (DataRow row in source.Rows)
				{
					if (row[displayMember].ToString() == text)
						value = row[valueMember];
				}
				if (value == null && allowAddingNew && text.Trim().Length > 0)
				{
					DataRow row = source.NewRow();
					row[displayMember] = text;
					row[valueMember] = text;
					source.Rows.Add(row);
					value = text;
				}
			}
			if (value == null)
				return true;
			SetColumnValueAtRow(dataSource, rowNum, value);
			return true;
		}

		protected override void Abort(int rowNum)
		{
			editing = false;
			combo.Visible = false;
		}

		protected override void ConcedeFocus()
		{
			combo.Visible = false;
		}

		protected override Size GetPreferredSize(Graphics g, object value)
		{
			return new Size(Width, combo.PreferredHeight);
		}

		protected override int GetMinimumHeight()
		{
			return combo.PreferredHeight;
		}

		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return combo.PreferredHeight;
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			Paint(g, bounds, source, rowNum, false);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			Paint(g, bounds, source, rowNum, SystemBrushes.Window, SystemBrushes.WindowText, alignToRight);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			g.FillRectangle(backBrush, bounds);
			g.DrawString(GetDisplayText(GetColumnValueAtRow(source, rowNum)), DataGridTableStyle.DataGrid.Font, foreBrush, bounds.X + 2, bounds.Y + 2);
		}
	}
}
