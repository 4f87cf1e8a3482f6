// A replacement for UtilityLibrary's wizard pages (UtilityLibrary.Wizards.WizardPageBase,
// WizardWelcomePage, WizardFinalPage), written from the publish wizard that uses them
// (Wsdl/Publishing/PublishWebServiceForm.cs).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UtilityLibrary.Wizards
{
	/// <summary>
	/// An inner page: the wizard draws its Title, Description and HeaderImage in the band above it.
	/// </summary>
	public class WizardPageBase : UserControl
	{
		private string title = "";
		private string description = "";
		private Image headerImage;
		private int index;
		private int imageIndex = -1;
		private ImageList imageList;
		private WizardForm wizardPageParent;

		public string Title
		{
			get { return title; }
			set { title = value; Changed(); }
		}

		public string Description
		{
			get { return description; }
			set { description = value; Changed(); }
		}

		public Image HeaderImage
		{
			get { return headerImage; }
			set { headerImage = value; Changed(); }
		}

		public int Index
		{
			get { return index; }
			set { index = value; }
		}

		public int ImageIndex
		{
			get { return imageIndex; }
			set { imageIndex = value; }
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; }
		}

		public WizardForm WizardPageParent
		{
			get { return wizardPageParent; }
			set { wizardPageParent = value; }
		}

		protected void Changed()
		{
			Invalidate();
			if (wizardPageParent != null)
			{
				wizardPageParent.Invalidate();
			}
		}
	}

	/// <summary>
	/// A page that fills the whole wizard: the HeaderImage down the left, the Title, Description and
	/// Description2 to its right, above and between the page's own controls.
	/// </summary>
	public class WizardWelcomePage : WizardPageBase
	{
		private string description2 = "";
		private bool welcomePage = true;
		private bool finishPage;

		public string Description2
		{
			get { return description2; }
			set { description2 = value; Changed(); }
		}

		public bool WelcomePage
		{
			get { return welcomePage; }
			set { welcomePage = value; }
		}

		public bool FinishPage
		{
			get { return finishPage; }
			set { finishPage = value; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			if (HeaderImage != null)
			{
				g.DrawImage(HeaderImage, 0, 0, 164, Height);
			}
			int width = Width - 200;
			using (Font big = new Font(Font.FontFamily, 12, FontStyle.Bold))
			{
				TextRenderer.DrawText(g, Title, big, new Rectangle(184, 16, width, 44), Color.Black,
					TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
			}
			TextRenderer.DrawText(g, Description, Font, new Rectangle(184, 64, width, 52), Color.Black,
				TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
			TextRenderer.DrawText(g, Description2, Font, new Rectangle(184, 194, width, 16), Color.Black, TextFormatFlags.WordBreak);
		}
	}

	/// <summary>
	/// The last page, drawn like the welcome page.
	/// </summary>
	public class WizardFinalPage : WizardWelcomePage
	{
		public WizardFinalPage()
		{
			FinishPage = true;
		}
	}
}
