// A stand-in for the SoftwareFX.ChartFX.Lite chart control, a renderer that is not rebuilt: a plain
// control, written from its one caller (Monitoring/ReportView.cs), that keeps the series, points,
// legends, titles and axis range it is given and draws them plainly as lines.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SoftwareFX.ChartFX.Lite
{
	public enum ClearDataFlag { Values }
	public enum COD { Values }

	public class TitleDockable
	{
		public string Text { get; set; } = "";
	}

	public class TitleCollection
	{
		private ArrayList titles = new ArrayList();

		internal TitleCollection()
		{
			titles.Add(new TitleDockable());
		}

		public TitleDockable this[int index]
		{
			get { return (TitleDockable)titles[index]; }
		}
	}

	/// <summary>
	/// Strings by index: the series names (SerLeg) or the point labels (Legend).
	/// </summary>
	public class StringIndexer
	{
		private Hashtable strings = new Hashtable();

		public string this[int index]
		{
			get { return (string)strings[index]; }
			set { strings[index] = value; }
		}

		public void Clear()
		{
			strings.Clear();
		}
	}

	public class ValueIndexer
	{
		internal double[,] values = new double[0, 0];

		public double this[int series, int point]
		{
			set { values[series, point] = value; }
		}
	}

	public class Axis
	{
		private StringIndexer labels;

		internal Axis(StringIndexer labels)
		{
			this.labels = labels;
		}

		public TitleDockable Title { get; } = new TitleDockable();
		public double Min { get; set; }
		public double Max { get; set; } = 1;

		public void ClearLabels()
		{
			labels.Clear();
		}
	}

	public class Chart : Control
	{
		private static readonly Color[] palette = { Color.Blue, Color.Red, Color.Green, Color.Orange, Color.Purple, Color.Brown, Color.Teal };
		private StringIndexer serLeg = new StringIndexer();
		private StringIndexer legend = new StringIndexer();
		private ValueIndexer value = new ValueIndexer();
		private TitleCollection titles = new TitleCollection();
		private Axis axisX, axisY;

		public Chart()
		{
			axisX = new Axis(legend);
			axisY = new Axis(new StringIndexer());
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		public Axis AxisX { get { return axisX; } }
		public Axis AxisY { get { return axisY; } }
		public StringIndexer SerLeg { get { return serLeg; } }
		public StringIndexer Legend { get { return legend; } }
		public ValueIndexer Value { get { return value; } }
		public TitleCollection Titles { get { return titles; } }
		public bool SerLegBox { get; set; }
		public bool ToolBar { get; set; }
		public int NSeries { get; set; }
		public int NValues { get; set; }

		public void ClearData(ClearDataFlag flags)
		{
			value.values = new double[0, 0];
			Invalidate();
		}

		/// <summary>
		/// Makes room for nSeries series of nPoints values each, all 0.
		/// </summary>
		public void OpenData(COD type, int nSeries, int nPoints)
		{
			NSeries = nSeries;
			NValues = nPoints;
			value.values = new double[nSeries, nPoints];
		}

		public void CloseData(COD type)
		{
			Invalidate();
		}

		public void RecalcScale()
		{
			// This only repaints, so the axis range stays at the Min and Max last set (0 to 1 by
			// default). ChartFX recomputes the scale from the data here.
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			TextFormatFlags center = TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix;
			TextRenderer.DrawText(g, titles[0].Text, Font, new Rectangle(0, 4, Width, 16), ForeColor, center);
			Rectangle plot = new Rectangle(50, 40, Width - (SerLegBox ? 170 : 70), Height - 80);
			if (plot.Width < 10 || plot.Height < 10)
			{
				return;
			}
			TextRenderer.DrawText(g, axisY.Title.Text, Font, new Point(4, 22), ForeColor, TextFormatFlags.NoPrefix);
			TextRenderer.DrawText(g, axisX.Title.Text, Font, new Rectangle(plot.X, Height - 18, plot.Width, 16), ForeColor, center);
			g.DrawRectangle(SystemPens.ControlDark, plot);
			double range = axisY.Max > axisY.Min ? axisY.Max - axisY.Min : 1;
			for (int i = 0; i <= 4; i++)
			{
				int y = plot.Bottom - plot.Height * i / 4;
				g.DrawLine(SystemPens.ControlLight, plot.Left, y, plot.Right, y);
				TextRenderer.DrawText(g, (axisY.Min + range * i / 4).ToString("0.##"), Font, new Rectangle(0, y - 7, plot.X - 4, 14),
					ForeColor, TextFormatFlags.Right | TextFormatFlags.NoPrefix);
			}
			int points = value.values.GetLength(1);
			int labelStep = Math.Max(1, points * 70 / plot.Width);
			for (int point = 0; point < points; point += labelStep)
			{
				int x = plot.Left + (points > 1 ? plot.Width * point / (points - 1) : plot.Width / 2);
				TextRenderer.DrawText(g, legend[point], Font, new Rectangle(x - 35, plot.Bottom + 4, 70, 16), ForeColor, center);
			}
			for (int series = 0; series < value.values.GetLength(0); series++)
			{
				Color color = palette[series % palette.Length];
				PointF[] line = new PointF[points];
				for (int point = 0; point < points; point++)
				{
					float x = plot.Left + (points > 1 ? plot.Width * point / (float)(points - 1) : plot.Width / 2f);
					float y = plot.Bottom - (float)((value.values[series, point] - axisY.Min) / range * plot.Height);
					line[point] = new PointF(x, Math.Max(plot.Top, Math.Min(plot.Bottom, y)));
				}
				using (Pen pen = new Pen(color, 2))
				{
					if (points > 1)
					{
						g.DrawLines(pen, line);
					}
				}
				if (SerLegBox)
				{
					int y = plot.Top + series * 18;
					using (Brush brush = new SolidBrush(color))
					{
						g.FillRectangle(brush, plot.Right + 12, y + 3, 10, 10);
					}
					TextRenderer.DrawText(g, serLeg[series], Font, new Rectangle(plot.Right + 26, y, Width - plot.Right - 30, 16), ForeColor,
						TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
				}
			}
		}
	}
}
