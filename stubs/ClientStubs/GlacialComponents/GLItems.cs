// A replacement for the GlacialList's columns, rows, cells and style enums (GlacialComponents.Controls),
// written from the list's callers. Where the code names one value in two spellings, both are declared.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GlacialComponents.Controls
{
	public enum GLActivatedEmbeddedTypes { None, Label }
	public enum GLControlStyles { Normal, Standard, Full }
	public enum GLGridLines { None, Horizontal, Both, gridNone = None, gridBoth = Both }
	public enum GLGridLineStyles { None, Solid, gridDashed, gridDotted, gridNone = None, gridSolid = Solid }
	public enum GLGridTypes { gridNormal, gridAlways, gridOnExists, Horizontal, BottomHorizontal, Rows, gridHorizontal = Horizontal }
	public enum SortTypes { InsertionSort, Array, AutoDetect, AllowSort, OnClick }

	public class GLColumn
	{
		internal GlacialList list;
		private string text = "";

		public string Name { get; set; }
		public int Width { get; set; } = 100;
		public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;
		public GLActivatedEmbeddedTypes ActivatedEmbeddedType { get; set; }
		public bool CheckBoxes { get; set; }
		public bool NumericSort { get; set; }
		public int ImageIndex { get; set; } = -1;

		public string Text
		{
			get { return text; }
			set
			{
				text = value;
				if (list != null)
				{
					list.Invalidate();
				}
			}
		}
	}

	public class GLColumnCollection : CollectionBase
	{
		private GlacialList list;

		internal GLColumnCollection(GlacialList list)
		{
			this.list = list;
		}

		public GLColumn this[int index]
		{
			get { return (GLColumn)List[index]; }
		}

		/// <summary>
		/// The column with this Name, or null.
		/// </summary>
		public GLColumn this[string name]
		{
			get
			{
				foreach (GLColumn column in List)
				{
					if (column.Name == name)
					{
						return column;
					}
				}
				return null;
			}
		}

		public void AddRange(GLColumn[] columns)
		{
			foreach (GLColumn column in columns)
			{
				column.list = list;
				List.Add(column);
			}
			list.Changed();
		}
	}

	public class GLSubItem
	{
		internal GLItem item;
		private string text = "";
		private Control control;

		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public HorizontalAlignment ImageAlignment { get; set; }
		public int ImageIndex { get; set; } = -1;
		public bool Checked { get; set; }
		public bool ForceText { get; set; }

		public string Text
		{
			get { return text; }
			set
			{
				text = value;
				if (item != null && item.list != null)
				{
					item.list.Invalidate();
				}
			}
		}

		/// <summary>
		/// A control shown in this cell in place of the text.
		/// </summary>
		public Control Control
		{
			get { return control; }
			set
			{
				control = value;
				if (item != null && item.list != null)
				{
					item.list.Changed();
				}
			}
		}
	}

	public class GLSubItemCollection : CollectionBase
	{
		private GLItem item;

		internal GLSubItemCollection(GLItem item)
		{
			this.item = item;
		}

		public GLSubItem this[int index]
		{
			get { return (GLSubItem)List[index]; }
		}

		public void AddRange(GLSubItem[] subItems)
		{
			foreach (GLSubItem subItem in subItems)
			{
				subItem.item = item;
				List.Add(subItem);
			}
			if (item.list != null)
			{
				item.list.Changed();
			}
		}
	}

	public class GLItem
	{
		internal GlacialList list;
		internal bool selected;
		private GLSubItemCollection subItems;

		public GLItem()
		{
			subItems = new GLSubItemCollection(this);
		}

		public GLSubItemCollection SubItems { get { return subItems; } }
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public Color RowBorderColor { get; set; }
		public int RowBorderSize { get; set; }
		public object Tag { get; set; }

		/// <summary>
		/// The first cell's text.
		/// </summary>
		public string Text
		{
			get { return subItems.Count > 0 ? subItems[0].Text : ""; }
		}
	}

	public class GLItemCollection : CollectionBase
	{
		private GlacialList list;

		internal GLItemCollection(GlacialList list)
		{
			this.list = list;
		}

		public GLItem this[int index]
		{
			get { return (GLItem)List[index]; }
		}

		public int Add(GLItem item)
		{
			return List.Add(item);
		}

		public void Remove(GLItem item)
		{
			List.Remove(item);
		}

		internal void Reorder(ArrayList items)
		{
			InnerList.Clear();
			InnerList.AddRange(items);
			list.Changed();
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((GLItem)value).list = list;
			list.Changed();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			GLItem item = (GLItem)value;
			item.list = null;
			item.selected = false;
			if (list.FocusedItem == item)
			{
				list.FocusedItem = null;
			}
			list.Changed();
		}

		protected override void OnClear()
		{
			foreach (GLItem item in InnerList)
			{
				item.list = null;
				item.selected = false;
			}
			list.FocusedItem = null;
		}

		protected override void OnClearComplete()
		{
			list.Changed();
		}
	}
}
