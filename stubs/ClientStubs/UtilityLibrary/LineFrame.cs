// A replacement for UtilityLibrary's LineFrame (UtilityLibrary.Wizards.LineFrame), written from the ~30
// forms that use it: a control that draws an etched frame round its bounds. The forms size it 4 pixels
// high, as the separator line above their buttons; it can hold other controls.
using System.Windows.Forms;

namespace UtilityLibrary.Wizards
{
	public class LineFrame : Control
	{
		public LineFrame()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			TabStop = false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Etched);
			base.OnPaint(e);
		}
	}
}
