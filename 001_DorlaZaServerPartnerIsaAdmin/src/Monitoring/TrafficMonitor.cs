/*
 * Draws success and failure counts as two stacked horizontal bars in a 120-pixel-wide panel, green
 * above red, each bar as wide as its share of all attempts. The constructor works out both widths
 * first and then calls InitTrafficMonitor, which sizes the picture boxes from them, so that order
 * must hold.
 */
using System.Drawing;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.Util;

namespace DorlaZa.Server.Partner.Isa.Admin.Monitoring
{
	public class TrafficMonitor : System.Windows.Forms.Panel
	{
		private System.Windows.Forms.PictureBox picBoxGreen;
		private System.Windows.Forms.PictureBox picBoxRed;
		private int greenPattiLength;
		private int redPattiLength;
		private int totalAttempts;

		/// <summary>
		/// Field initializers run before the constructor body, so the width math below already sees
		/// 120.
		/// </summary>
		public int PANEL_WIDTH = 120;

		public TrafficMonitor(int success, int failures)
		{
			if( success == 0 && failures == 0)
			{
				totalAttempts = 100;
			}
			else
			{
				totalAttempts = success + failures;
			}

			// Example: 30 successes and 10 failures give a total of 40, a green width of 0.75 *
			// 120 = 90 and a red width of 0.25 * 120 = 30, and the int cast drops any fraction.
			if(success != 0 )
			{
				greenPattiLength = (int)(((float)success/(float)totalAttempts) * PANEL_WIDTH);
			}
			else
			{
				// A zero count still gets a 1-pixel sliver instead of a zero-width bar.
				greenPattiLength = 1;
			}

			if(failures != 0)
			{
				redPattiLength = (int)(((float)failures / (float)totalAttempts) * PANEL_WIDTH);
			}
			else
			{
				redPattiLength = 1;
			}

			InitTrafficMonitor();
		}

		private void InitTrafficMonitor()
		{
			picBoxGreen = new System.Windows.Forms.PictureBox();
			picBoxRed = new System.Windows.Forms.PictureBox();

			System.Drawing.Bitmap img = null;

			// 
			// picBoxGreen
			//
			img = new Bitmap(Utility.IsaImagePath + "green.bmp");
			this.picBoxGreen.SuspendLayout();
			this.picBoxGreen.Image = img;
			this.picBoxGreen.Location = new System.Drawing.Point(0, 0);
			this.picBoxGreen.Name = "picBoxGreen";
			this.picBoxGreen.Size = new System.Drawing.Size(this.greenPattiLength, 8);
			// Normal mode draws the bitmap unscaled from the top-left and clips it, so the box
			// width alone decides how much bar shows.
			this.picBoxGreen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.picBoxGreen.TabStop = false;
			this.picBoxGreen.ResumeLayout();

			//
			// picBoxRed
			//
			img = new Bitmap(Utility.IsaImagePath + "red.bmp");
			this.picBoxRed.SuspendLayout();
			this.picBoxRed.Image = img;
			this.picBoxRed.Location = new System.Drawing.Point(0, 9);
			this.picBoxRed.Name = "picBoxGreen";
			this.picBoxRed.Size = new System.Drawing.Size(this.redPattiLength, 8);
			this.picBoxRed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.picBoxRed.TabStop = false;
			this.picBoxRed.ResumeLayout();


			//
			//this
			//
			this.Controls.Add(this.picBoxGreen);
			this.Controls.Add(this.picBoxRed);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "panel1";
			this.Size = new System.Drawing.Size(PANEL_WIDTH, 16);
			this.TabIndex = 3;
			this.TabStop = false;
		}
	}
}
