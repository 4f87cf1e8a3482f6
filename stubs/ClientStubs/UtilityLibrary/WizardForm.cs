// A replacement for UtilityLibrary's wizard control (UtilityLibrary.Wizards.WizardForm), written from
// its one caller, the publish wizard (Wsdl/Publishing/PublishWebServiceForm.cs). It holds the pages,
// shows one at a time with the current page's header, and has Back, Next, Finish and Cancel buttons.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace UtilityLibrary.Wizards
{
	/// <summary>
	/// Back, Next and Finish raise their events with the page shown; a handler sets Step to 0 to stay
	/// on the page, or to n to move n pages. Cancel raises Cancel and then WizardClosed.
	/// </summary>
	public class WizardForm : UserControl
	{
		public delegate void WizardNextEventHandler(object sender, EventNextArgs e);
		public delegate void WizardCancelEventHandler(object sender, EventWizardCancelArgs e);

		public class EventNextArgs : EventArgs
		{
			private WizardPageBase currentPage;
			private int step = 1;

			public EventNextArgs(WizardPageBase currentPage)
			{
				this.currentPage = currentPage;
			}

			public WizardPageBase CurrentPage
			{
				get { return currentPage; }
			}

			public int Step
			{
				get { return step; }
				set { step = value; }
			}
		}

		public class EventWizardCancelArgs : EventArgs
		{
		}

		public event WizardNextEventHandler Next;
		public event WizardNextEventHandler Back;
		public event WizardNextEventHandler Finish;
		public event WizardNextEventHandler PageShown;
		public event WizardCancelEventHandler Cancel;
		public event EventHandler WizardClosed;

		internal const int HeaderHeight = 64;
		internal const int ButtonBarHeight = 47;

		private WizardPageBaseCollection pages;
		private int pageIndex = -1;
		private bool showCancelConfirm = true;
		private Button backButton, nextButton, finishButton, cancelButton;

		public WizardForm()
		{
			pages = new WizardPageBaseCollection(this);
			backButton = NewButton("< &Back", new EventHandler(backButton_Click));
			nextButton = NewButton("&Next >", new EventHandler(nextButton_Click));
			finishButton = NewButton("&Finish", new EventHandler(finishButton_Click));
			cancelButton = NewButton("Cancel", new EventHandler(cancelButton_Click));
			Controls.AddRange(new Control[] { backButton, nextButton, finishButton, cancelButton });
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public WizardPageBaseCollection Pages
		{
			get { return pages; }
		}

		/// <summary>
		/// The page shown. An index that has no page (the designer sets it before the pages are
		/// added) is ignored, and the wizard starts on the first page.
		/// </summary>
		public int PageIndex
		{
			get { return pageIndex; }
			set
			{
				if (value < 0 || value >= pages.Count)
				{
					return;
				}
				if (Created)
				{
					ShowPage(value);
				}
				else
				{
					pageIndex = value;
				}
			}
		}

		/// <summary>
		/// When true, Cancel asks the user first.
		/// </summary>
		public bool ShowCancelConfirm
		{
			get { return showCancelConfirm; }
			set { showCancelConfirm = value; }
		}

		internal void AddPage(WizardPageBase page)
		{
			page.Visible = false;
			Controls.Add(page);
		}

		private Button NewButton(string text, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.Size = new Size(75, 23);
			button.Click += click;
			return button;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (pages.Count > 0)
			{
				ShowPage(Math.Max(pageIndex, 0));
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int width = cancelButton.Width;
			int y = Height - (ButtonBarHeight + cancelButton.Height) / 2;
			cancelButton.Location = new Point(Width - 10 - width, y);
			finishButton.Location = new Point(cancelButton.Left - 10 - width, y);
			nextButton.Location = new Point(finishButton.Left - 10 - width, y);
			backButton.Location = new Point(nextButton.Left - width, y);
		}

		private void ShowPage(int index)
		{
			pageIndex = index;
			WizardPageBase page = pages[index];
			if (page is WizardWelcomePage)
			{
				page.Bounds = new Rectangle(0, 0, Width, Height - ButtonBarHeight);
			}
			else
			{
				page.Bounds = new Rectangle(8, HeaderHeight, Width - 16, Height - ButtonBarHeight - HeaderHeight);
			}
			page.Visible = true;
			foreach (WizardPageBase other in pages)
			{
				if (other != page)
				{
					other.Visible = false;
				}
			}
			backButton.Enabled = index > 0;
			nextButton.Enabled = index < pages.Count - 1;
			finishButton.Enabled = index == pages.Count - 1;
			Invalidate();
			if (PageShown != null)
			{
				PageShown(this, new EventNextArgs(page));
			}
		}

		private void MovePages(WizardNextEventHandler handler, int direction)
		{
			if (pageIndex < 0)
			{
				return;
			}
			EventNextArgs e = new EventNextArgs(pages[pageIndex]);
			if (handler != null)
			{
				handler(this, e);
			}
			if (e.Step != 0)
			{
				ShowPage(Math.Max(0, Math.Min(pages.Count - 1, pageIndex + direction * e.Step)));
			}
		}

		private void backButton_Click(object sender, EventArgs e)
		{
			MovePages(Back, -1);
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			MovePages(Next, 1);
		}

		private void finishButton_Click(object sender, EventArgs e)
		{
			if (Finish != null)
			{
				Finish(this, new EventNextArgs(pages[pageIndex]));
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			if (showCancelConfirm && MessageBox.Show(this, "Are you sure you want to cancel the wizard?", "Cancel",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			if (Cancel != null)
			{
				Cancel(this, new EventWizardCancelArgs());
			}
			if (WizardClosed != null)
			{
				WizardClosed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Draws the header band (title, description, header image) of an inner page, and the line
		/// above the buttons.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			if (pageIndex >= 0 && !(pages[pageIndex] is WizardWelcomePage))
			{
				WizardPageBase page = pages[pageIndex];
				g.FillRectangle(Brushes.White, 0, 0, Width, HeaderHeight - 2);
				int textWidth = Width - 32;
				if (page.HeaderImage != null)
				{
					g.DrawImage(page.HeaderImage, Width - 56, 4, 48, 48);
					textWidth -= 56;
				}
				using (Font bold = new Font(Font, FontStyle.Bold))
				{
					TextRenderer.DrawText(g, page.Title, bold, new Rectangle(16, 8, textWidth, 16), Color.Black, TextFormatFlags.NoPrefix);
				}
				TextRenderer.DrawText(g, page.Description, Font, new Rectangle(32, 26, textWidth - 16, 34), Color.Black,
					TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
				ControlPaint.DrawBorder3D(g, 0, HeaderHeight - 2, Width, 2, Border3DStyle.Etched, Border3DSide.Top);
			}
			ControlPaint.DrawBorder3D(g, 0, Height - ButtonBarHeight, Width, 2, Border3DStyle.Etched, Border3DSide.Top);
		}
	}

	/// <summary>
	/// The wizard's pages, in the order they are shown.
	/// </summary>
	public class WizardPageBaseCollection : CollectionBase
	{
		private WizardForm owner;

		internal WizardPageBaseCollection(WizardForm owner)
		{
			this.owner = owner;
		}

		public WizardPageBase this[int index]
		{
			get { return (WizardPageBase)List[index]; }
		}

		public void AddRange(WizardPageBase[] pages)
		{
			foreach (WizardPageBase page in pages)
			{
				List.Add(page);
			}
		}

		protected override void OnInsertComplete(int index, object value)
		{
			owner.AddPage((WizardPageBase)value);
		}
	}
}
