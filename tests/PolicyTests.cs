using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using FPCLib;
using GlacialComponents.Controls;
using Xunit;

namespace DorlaZa.Tests
{
	/// <summary>
	/// Part C: the WSDL policy list's actions and the policy screens. The list itself (ListControl.RefreshList)
	/// stops at the licence check, so each test makes its policy as the wizard does and opens the screen or
	/// calls the code the list's action would.
	/// </summary>
	[Collection("Service")]
	public class PolicyTests : IDisposable
	{
		ServiceFixture fixture;
		System.Collections.Generic.List<int> published = new System.Collections.Generic.List<int>();

		public PolicyTests(ServiceFixture fixture)
		{
			this.fixture = fixture;
		}

		static string Sample(string name)
		{
			for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); ; dir = dir.Parent)
			{
				string path = Path.Combine(dir.FullName, "stubs", "uddi-sample", name);
				if (File.Exists(path))
					return path;
			}
		}

		/// <summary>
		/// A policy as the wizard leaves it: the sample WSDL uploaded (edited first when edit is given), then per
		/// port a web publishing rule "&lt;policy&gt;-&lt;port&gt;" on the listener and its Maps entry.
		/// </summary>
		int Publish(Func<string, string> edit = null, string listener = "HTTP Listener")
		{
			IsaWsdlEgg egg = new IsaWsdlEgg();
			egg.ID = -1;
			egg.ongoingImportID = -1;
			egg.targetLibraryID = -1;
			egg.name = "Calc" + Guid.NewGuid().ToString("N").Substring(0, 10);
			egg.description = "Calculator";
			egg.source = Utility.ReadFileBytes(Sample("Calculator.wsdl"), out egg.sourceName);
			if (edit != null)
				egg.source = Encoding.UTF8.GetBytes(edit(Encoding.UTF8.GetString(egg.source)));
			IsaWsdlReturn ret = fixture.Config.uploadWsdl(egg);
			Assert.Equal(0, ret.error.errorCode);
			published.Add(ret.ID);
			// The service has just given out this ID, so a Maps entry naming it is left over from an earlier run.
			foreach (string guid in Utility.GetFirewallPolicyGuidArray(ret.ID))
				Utility.DeletePolicySettings(guid);
			FPCArray fpcArray = Utility.FpcArray;
			FPCWebListener webListener = fpcArray.RuleElements.WebListeners.Item(listener);
			foreach (IsaWsdlPort port in fixture.Config.getWsdlPolicy(ret.ID).services.SelectMany(s => s.ports))
			{
				string site;
				int sitePort;
				bool secure;
				Utility.CrackUrl(port.physicalUri, out site, out sitePort, out secure);
				FPCPolicyRule rule = fpcArray.ArrayPolicy.PolicyRules.AddWebPublishingRule(egg.name + "-" + port.name);
				rule.SetAppliesAlways();
				rule.Action = FpcPolicyRuleActions.FpcActionAllow;
				rule.Description = rule.Name + " - XWall Protected (" + site + ")";
				rule.Enabled = true;
				rule.WebPublishingProperties.PublicNames.Add("www.example.com");
				rule.WebPublishingProperties.PublishedServerType = FpcPublishedServerType.FpcPublishedServerTypeWebServer;
				rule.WebPublishingProperties.WebSite = site;
				rule.WebPublishingProperties.SetWebListener(listener);
				port.settings.publishLocation = "www.example.com";
				port.settings.port = webListener.Properties.SSLPort > 0 ? webListener.Properties.SSLPort : webListener.Properties.TCPPort;
				Assert.Equal(0, fixture.Config.updateWsdlPort(port.ID, port.settings).errorCode);
				rule.WebPublishingProperties.PathMappings.Add("/calculator/*", false, "/calculator/*");
				rule.WebPublishingProperties.HTTPRedirectPort = sitePort;
				Utility.SavePolicySettings(null, rule.PersistentName, egg.name, ret.ID, rule.Name, rule.Description, true, false,
					"www.example.com", sitePort, site, listener, false, 0, port.ID, port.name);
				rule.Save(true, true);
				fpcArray.ArrayPolicy.PolicyRules.Save(true, true);
				fpcArray.Save(true, true);
			}
			return ret.ID;
		}

		/// <summary>Leaves the firewall and the registry as the test found them.</summary>
		public void Dispose()
		{
			using (new Ui())
				foreach (int id in published.Where(id => fixture.Config.getWsdlPolicies().Any(p => p.ID == id)))
					Utility.DeleteWsdlPolicy(id);
		}

		IsaWsdlPolicy Policy(int id)
		{
			return fixture.Config.getWsdlPolicy(id);
		}

		static FPCPolicyRule Rule(int policyId, int portId)
		{
			return Utility.FpcArray.ArrayPolicy.PolicyRules.Item(Utility.GetFirewallPolicyName(Utility.GetFirewallPolicyGuid(policyId, portId)));
		}

		/// <summary>The properties screen as the list's "Properties" opens it, shown without a modal loop.</summary>
		static WsdlPolicyProperties Properties(int id)
		{
			WsdlPolicyProperties form = new WsdlPolicyProperties(true);
			form.setWsdlPolicy(id);
			form.Show();
			return form;
		}

		/// <summary>Presses the mouse on a row, as a click on it would.</summary>
		static void Pick(GlacialList list, int row)
		{
			int y = (list.HeaderVisible ? list.HeaderHeight : 0) + row * list.ItemHeight + 2;
			Ui.Call(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, y, 0));
		}

		static T Control<T>(object form, string field)
		{
			return Ui.Get<T>(form, field);
		}

		[Fact]
		public void DeletingAPolicyRemovesItsFirewallRulesMapEntriesAndThePolicy()
		{
			int id = Publish();
			IsaWsdlPort port = Policy(id).services[0].ports[0];
			string rule = Rule(id, port.ID).Name;

			Assert.True(Utility.DeleteWsdlPolicy(id));

			Assert.Throws<FileNotFoundException>(() => Utility.FpcArray.ArrayPolicy.PolicyRules.Item(rule));
			Assert.Empty(Utility.GetFirewallPolicyGuidArray(id));
			Assert.DoesNotContain(fixture.Config.getWsdlPolicies(), p => p.ID == id);
		}

		[Fact]
		public void PropertiesOkSavesSettingsAndTheFirewallRuleFollowsThePortsEnabledFlag()
		{
			int id = Publish();
			using (new Ui())
			using (WsdlPolicyProperties form = Properties(id))
			{
				GlacialList services = Control<GlacialList>(form, "WsdlServiceListView");
				((CheckBox) services.Items[0].SubItems[4].Control).Checked = false;
				Control<TextBox>(form, "SettingsDescriptionTextBox").Text = "Edited";
				Control<CheckBox>(form, "SOAPBodyCheckBox").Checked = true;
				Ui.Click(form, "btnOk_Click");
			}
			IsaWsdlPolicy policy = Policy(id);
			Assert.False(policy.services[0].ports[0].settings.enabled);
			Assert.Equal("Edited", policy.settings.description);
			Assert.True(policy.settings.validateSoapBody);
			Assert.False(Rule(id, policy.services[0].ports[0].ID).Enabled);
		}

		[Fact]
		public void EditPortSettingsUpdatesThePortAndMovesItsRuleToTheChosenListener()
		{
			int id = Publish();
			using (new Ui(form =>
			{
				if (!(form is EditPortSettings))
					return false;
				Control<TextBox>(form, "VirtualPathTextBox").Text = "svc/Calc.asmx";
				Control<TextBox>(form, "PublishLocationTextBox").Text = "api.example.com";
				Control<ComboBox>(form, "WebListenersComboBox").SelectedItem = "SSL Listener";
				Ui.Click(form, "PortSettingsOKButton_Click");
				return true;
			}))
			using (WsdlPolicyProperties form = Properties(id))
			{
				Ui.Click(form, "EditPortSettingsMenuItem_Click");
				Assert.Contains("https://api.example.com:443/svc/Calc.asmx", Control<GlacialList>(form, "WsdlServiceListView").Items[0].SubItems[2].Text);
			}
			IsaWsdlPort port = Policy(id).services[0].ports[0];
			Assert.Equal(new object[] { "/svc/Calc.asmx", "api.example.com", 443 }, new object[] { port.settings.virtualPath, port.settings.publishLocation, port.settings.port });
			FPCWebPublishingProperties rule = Rule(id, port.ID).WebPublishingProperties;
			Assert.Equal("SSL Listener", rule.WebListenerUsed.Name);
			Assert.Equal(new[] { "api.example.com" }, rule.PublicNames.Items);
			Assert.Equal("/svc/*", rule.PathMappings.Items.Single().ExternalPath);
			Assert.Equal("SSL Listener", Utility.GetWebListenerName(id, port.ID));
		}
	}
}
