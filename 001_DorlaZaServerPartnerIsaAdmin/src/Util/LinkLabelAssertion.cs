/*
 * A link label that shows one WS-I assertion name; when clicked, it asks the configuration service
 * for that assertion's detail and shows it in a WsiAssertionDetail dialog.
 */
using System;
using System.Windows.Forms;

using DorlaZa.Server.Partner.Isa.Admin.Wsdl.Wsi;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
	public class LinkLabelAssertion : System.Windows.Forms.LinkLabel
	{
		private XWallConfig config = null;

		public LinkLabelAssertion(string assertionName)
		{
			Location=new System.Drawing.Point(0,0);
			// Sets the height to 15 and keeps the control's current width.
			Size = new System.Drawing.Size(Width, 15);
			Text = assertionName; 

			LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(assertion_LinkClicked);
		}
		private void assertion_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			config = Utility.XWConfig;
			IsaWsiAssertionDetail info = null;
					
			try
			{
				// The label's Text is the lookup key, so it must stay exactly the assertion name.
				// A failed request shows an error and opens no dialog.
				info = config.getWsiAssertionDetail(this.Text);
			}
			catch(Exception ex)
			{
				Utility.Error(this, "Assertion detail request failed.", ex);
				info = null;
			} 

			if (info != null)
			{
				WsiAssertionDetail form = new WsiAssertionDetail(info);
				form.ShowDialog(this);
				form.Dispose();
			}
		}
	}
}
