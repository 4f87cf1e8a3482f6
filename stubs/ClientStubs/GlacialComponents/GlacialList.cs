// A replacement for the GlacialList list control (GlacialComponents.Controls), written from its callers
// (14 lists in 9 forms). Rows of sub-items drawn under column headers; a sub-item's Control is placed in
// its cell and stays usable there. The style properties the designer code sets are kept; only those
// named in the remarks change the look.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GlacialComponents.Controls
{
	public class ClickEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Click selects a row (Ctrl+click adds or drops one when AllowMultiselect); SelectedIndexChanged
	/// follows a change of selection. Uses HeaderVisible, HeaderHeight, ItemHeight (grown by AutoHeight
	/// to fit a cell's combo box), GridLines, GridLineStyle, GridColor, AlternatingColors,
	/// AlternateBackground, SelectionColor, SelectedTextColor, Selectable, ShowBorder and ImageList.
	/// </summary>
	public class GlacialList : Control
	{
		public delegate void ClickedEventHandler(object source, ClickEventArgs e);

		public event ClickedEventHandler SelectedIndexChanged;

		private GLColumnCollection columns;
		private GLItemCollection items;
		private VScrollBar scrollBar = new VScrollBar();
		private GLItem focusedItem;
		private int sortedColumn = -1;
		private bool sortDescending;

		public GlacialList()
		{
			columns = new GLColumnCollection(this);
			items = new GLItemCollection(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			scrollBar.Visible = false;
			scrollBar.ValueChanged += new EventHandler(scrollBar_ValueChanged);
			Controls.Add(scrollBar);
		}

		public GLColumnCollection Columns { get { return columns; } }
		public GLItemCollection Items { get { return items; } }

		public bool AllowColumnResize { get; set; }
		public bool AllowMultiselect { get; set; }
		public bool AlternatingColors { get; set; }
		public Color AlternateBackground { get; set; }
		public bool AutoHeight { get; set; }
		public bool BackgroundStretchToFit { get; set; }
		public GLControlStyles ControlStyle { get; set; }
		public bool FullRowSelect { get; set; }
		public Color GridColor { get; set; } = Color.LightGray;
		public GLGridLines GridLines { get; set; }
		public GLGridLineStyles GridLineStyle { get; set; } = GLGridLineStyles.Solid;
		public GLGridTypes GridTypes { get; set; }
		public int HeaderHeight { get; set; } = 16;
		public bool HeaderVisible { get; set; } = true;
		public bool HeaderWordWrap { get; set; }
		public bool HotColumnTracking { get; set; }
		public bool HotItemTracking { get; set; }
		public Color HotTrackingColor { get; set; }
		public bool HoverEvents { get; set; }
		public int HoverTime { get; set; }
		public ImageList ImageList { get; set; }
		public int ItemHeight { get; set; } = 16;
		public bool ItemWordWrap { get; set; }
		public bool Selectable { get; set; } = true;
		public Color SelectedTextColor { get; set; } = SystemColors.HighlightText;
		public Color SelectionColor { get; set; } = SystemColors.Highlight;
		public bool ShowBorder { get; set; } = true;
		public bool ShowFocusRect { get; set; }
		public SortTypes SortType { get; set; }
		public Color SuperFlatHeaderColor { get; set; }

		/// <summary>
		/// A new list on every call, so the caller may remove rows while going through it.
		/// </summary>
		public ArrayList SelectedItems
		{
			get
			{
				ArrayList selected = new ArrayList();
				foreach (GLItem item in items)
				{
					if (item.selected)
					{
						selected.Add(item);
					}
				}
				return selected;
			}
		}

		public GLItem FocusedItem
		{
			get { return focusedItem; }
			set { focusedItem = value; Invalidate(); }
		}

		/// <summary>
		/// Each call flips the column's sort direction, which starts ascending, and then sorts the
		/// rows, keeping the order of equal ones; the callers call it twice for ascending order.
		/// </summary>
		public void SortColumn(int column)
		{
			sortDescending = column == sortedColumn ? !sortDescending : true;
			sortedColumn = column;
			bool numeric = column < columns.Count && columns[column].NumericSort;
			ArrayList rows = new ArrayList(items);
			for (int i = 1; i < rows.Count; i++)
			{
				GLItem row = (GLItem)rows[i];
				int j = i - 1;
				while (j >= 0 && Compare((GLItem)rows[j], row, column, numeric) > 0)
				{
					rows[j + 1] = rows[j];
					j--;
				}
				rows[j + 1] = row;
			}
			items.Reorder(rows);
		}

		private int Compare(GLItem a, GLItem b, int column, bool numeric)
		{
			string x = column < a.SubItems.Count ? a.SubItems[column].Text : "";
			string y = column < b.SubItems.Count ? b.SubItems[column].Text : "";
			double dx, dy;
			int result = numeric && Double.TryParse(x, out dx) && Double.TryParse(y, out dy)
				? dx.CompareTo(dy) : String.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);
			return sortDescending ? -result : result;
		}

		private int RowsTop
		{
			get { return HeaderVisible ? HeaderHeight : 0; }
		}

		private int FirstRow
		{
			get { return scrollBar.Visible ? scrollBar.Value : 0; }
		}

		/// <summary>
		/// Called when rows, columns or cell controls change: sizes the rows and the scroll bar, puts
		/// each cell control in its cell, and takes out the controls of rows that are gone.
		/// </summary>
		internal void Changed()
		{
			ArrayList embedded = new ArrayList();
			foreach (GLItem item in items)
			{
				foreach (GLSubItem subItem in item.SubItems)
				{
					if (subItem.Control != null)
					{
						embedded.Add(subItem.Control);
						if (AutoHeight && subItem.Control is ComboBox)
						{
							ItemHeight = Math.Max(ItemHeight, subItem.Control.Height);
						}
					}
				}
			}
			for (int i = Controls.Count - 1; i >= 0; i--)
			{
				if (Controls[i] != scrollBar && !embedded.Contains(Controls[i]))
				{
					Controls.RemoveAt(i);
				}
			}
			int visibleRows = Math.Max(1, (Height - RowsTop) / ItemHeight);
			scrollBar.Maximum = Math.Max(0, items.Count - 1);
			scrollBar.LargeChange = visibleRows;
			scrollBar.Visible = items.Count > visibleRows;
			if (scrollBar.Value > Math.Max(0, items.Count - visibleRows))
			{
				scrollBar.Value = Math.Max(0, items.Count - visibleRows);
			}
			PlaceControls();
			Invalidate();
		}

		private void PlaceControls()
		{
			scrollBar.Bounds = new Rectangle(Width - 17, RowsTop, 17, Math.Max(0, Height - RowsTop));
			int first = FirstRow;
			for (int row = 0; row < items.Count; row++)
			{
				GLItem item = items[row];
				int x = 0;
				int y = RowsTop + (row - first) * ItemHeight;
				for (int column = 0; column < item.SubItems.Count; column++)
				{
					int width = column < columns.Count ? columns[column].Width : 0;
					Control control = item.SubItems[column].Control;
					if (control != null)
					{
						if (control.Parent != this)
						{
							Controls.Add(control);
						}
						control.Visible = width > 0 && row >= first && y + ItemHeight <= Height;
						control.Bounds = new Rectangle(x + 1, y + 1, Math.Max(1, width - 2), ItemHeight - 1);
					}
					x += width;
				}
			}
		}

		private void scrollBar_ValueChanged(object sender, EventArgs e)
		{
			PlaceControls();
			Invalidate();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			Changed();
		}

		// A form's scaling moves the cell controls and the scroll bar after the list's own resize: they are put back.
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			PlaceControls();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (scrollBar.Visible)
			{
				int value = scrollBar.Value - e.Delta / 40;
				scrollBar.Value = Math.Max(0, Math.Min(scrollBar.Maximum - scrollBar.LargeChange + 1, value));
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			int row = e.Y < RowsTop ? -1 : (e.Y - RowsTop) / ItemHeight + FirstRow;
			GLItem hit = row >= 0 && row < items.Count ? items[row] : null;
			if (Selectable)
			{
				bool toggle = hit != null && AllowMultiselect && (ModifierKeys & Keys.Control) != 0;
				bool keep = hit != null && hit.selected && e.Button == MouseButtons.Right;
				bool changed = false;
				foreach (GLItem item in items)
				{
					bool select = keep ? item.selected : toggle ? (item == hit) != item.selected : item == hit;
					if (select != item.selected)
					{
						item.selected = select;
						changed = true;
					}
				}
				if (hit != null)
				{
					focusedItem = hit;
				}
				Invalidate();
				if (changed && SelectedIndexChanged != null)
				{
					SelectedIndexChanged(this, new ClickEventArgs());
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			int width = scrollBar.Visible ? Width - scrollBar.Width : Width;
			int x;
			if (HeaderVisible)
			{
				x = 0;
				foreach (GLColumn column in columns)
				{
					Rectangle cell = new Rectangle(x, 0, column.Width, HeaderHeight);
					ControlPaint.DrawButton(g, cell, ButtonState.Normal);
					DrawText(g, column.Text, Font, cell, column.TextAlignment, ForeColor);
					x += column.Width;
				}
			}
			using (Pen grid = new Pen(GridColor))
			{
				grid.DashStyle = GridLineStyle == GLGridLineStyles.gridDashed ? DashStyle.Dash
					: GridLineStyle == GLGridLineStyles.gridDotted ? DashStyle.Dot : DashStyle.Solid;
				bool lines = GridLineStyle != GLGridLineStyles.None && GridLines != GLGridLines.None;
				for (int row = FirstRow, y = RowsTop; row < items.Count && y < Height; row++, y += ItemHeight)
				{
					GLItem item = items[row];
					Color back = item.selected ? SelectionColor : !item.BackColor.IsEmpty ? item.BackColor
						: AlternatingColors && row % 2 == 1 ? AlternateBackground : BackColor;
					using (Brush brush = new SolidBrush(back))
					{
						g.FillRectangle(brush, 0, y, width, ItemHeight);
					}
					x = 0;
					for (int column = 0; column < columns.Count && column < item.SubItems.Count; column++)
					{
						GLSubItem subItem = item.SubItems[column];
						Rectangle cell = new Rectangle(x, y, columns[column].Width, ItemHeight);
						if (!item.selected && !subItem.BackColor.IsEmpty)
						{
							using (Brush brush = new SolidBrush(subItem.BackColor))
							{
								g.FillRectangle(brush, cell);
							}
						}
						if (ImageList != null && subItem.ImageIndex >= 0 && subItem.ImageIndex < ImageList.Images.Count)
						{
							ImageList.Draw(g, cell.X + 2, cell.Y + (ItemHeight - ImageList.ImageSize.Height) / 2, subItem.ImageIndex);
							cell = new Rectangle(cell.X + ImageList.ImageSize.Width + 2, cell.Y, cell.Width - ImageList.ImageSize.Width - 2, cell.Height);
						}
						if (subItem.Control == null || subItem.ForceText)
						{
							Color fore = item.selected ? SelectedTextColor : !subItem.ForeColor.IsEmpty ? subItem.ForeColor
								: !item.ForeColor.IsEmpty ? item.ForeColor : ForeColor;
							DrawText(g, subItem.Text, Font, cell, columns[column].TextAlignment, fore);
						}
						x += columns[column].Width;
						if (lines && GridLines != GLGridLines.Horizontal)
						{
							g.DrawLine(grid, x - 1, y, x - 1, y + ItemHeight - 1);
						}
					}
					if (lines)
					{
						g.DrawLine(grid, 0, y + ItemHeight - 1, width, y + ItemHeight - 1);
					}
				}
			}
			if (ShowBorder)
			{
				ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
			}
			base.OnPaint(e);
		}

		private static void DrawText(Graphics g, string text, Font font, Rectangle cell, ContentAlignment alignment, Color color)
		{
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis
				| TextFormatFlags.NoPrefix;
			if (alignment == ContentAlignment.MiddleCenter || alignment == ContentAlignment.TopCenter || alignment == ContentAlignment.BottomCenter)
			{
				flags |= TextFormatFlags.HorizontalCenter;
			}
			else if (alignment == ContentAlignment.MiddleRight || alignment == ContentAlignment.TopRight || alignment == ContentAlignment.BottomRight)
			{
				flags |= TextFormatFlags.Right;
			}
			TextRenderer.DrawText(g, text, font, new Rectangle(cell.X + 2, cell.Y, cell.Width - 4, cell.Height), color, flags);
		}
	}
}
