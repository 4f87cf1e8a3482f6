// A replacement for UtilityLibrary's small controls (UtilityLibrary.WinControls NumericTextBox and
// TextComboBox), written from their callers (General/EditFilterSettings.cs, Util/SearchUddi.cs).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UtilityLibrary.WinControls
{
	/// <summary>
	/// A text box that takes digits only. SetRange packs the lowest and highest value in a Size
	/// (Width = min, Height = max); a number out of range is brought into it when the box is left.
	/// </summary>
	public class NumericTextBox : TextBox
	{
		private Size range = new Size(0, int.MaxValue);

		public Size SetRange
		{
			get { return range; }
			set { range = value; }
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
			{
				e.Handled = true;
			}
			base.OnKeyPress(e);
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			long number;
			if (Int64.TryParse(Text, out number))
			{
				Text = Math.Max(range.Width, Math.Min(range.Height, number)).ToString();
			}
			base.OnValidating(e);
		}
	}

	/// <summary>
	/// A combo box that draws its items as plain text (its callers set DrawMode = OwnerDrawFixed).
	/// ToolBarUse is kept; it does not change the look.
	/// </summary>
	public class TextComboBox : ComboBox
	{
		private bool toolBarUse;

		public bool ToolBarUse
		{
			get { return toolBarUse; }
			set { toolBarUse = value; }
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0)
			{
				TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}
	}
}
