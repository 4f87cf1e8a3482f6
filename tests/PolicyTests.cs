using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.General;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl.Wsi;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using FPCLib;
using GlacialComponents.Controls;
using Xunit;
using ListControl = DorlaZa.Server.Partner.Isa.Admin.Util.ListControl;

namespace DorlaZa.Tests
{
	/// <summary>
	/// The WSDL policy list and its actions, and the policy screens. The list (ListControl.RefreshList) goes
	/// on past the licence check when the test answers the ImportLicense dialog with OK, as an accepted licence
	/// would; the other tests make their policy as the wizard does and open the screen or call the code the list's
	/// action would.
	/// </summary>
	[Collection("Service")]
	public class PolicyTests : IDisposable
	{
		ServiceFixture fixture;
		/// <summary>
		/// IDs of the policies made here, so that Dispose can remove them and their Maps entries.
		/// </summary>
		System.Collections.Generic.List<int> published = new System.Collections.Generic.List<int>();

		public PolicyTests(ServiceFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>
		/// A policy as the wizard leaves it: the sample WSDL uploaded (edited first when edit is given), then per
		/// port a web publishing rule "&lt;policy&gt;-&lt;port&gt;" on the listener and its Maps entry.
		/// </summary>
		int Publish(Func<string, string> edit = null)
		{
			// The listener must already exist in the firewall configuration. Each rule is
			// published on it.
			string listener = "HTTP Listener";
			IsaWsdlEgg egg = new IsaWsdlEgg();
			egg.ID = -1;
			egg.ongoingImportID = -1;
			egg.targetLibraryID = -1;
			egg.name = "Calc" + Guid.NewGuid().ToString("N").Substring(0, 10);
			egg.description = "Calculator";
			egg.source = Utility.ReadFileBytes(ServiceFixture.Sample("Calculator.wsdl"), out egg.sourceName);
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
				// The rule publishes the backend site and port taken from the port's physical URI.
				Utility.CrackUrl(port.physicalUri, out site, out sitePort, out secure);
				FPCPolicyRule rule = fpcArray.ArrayPolicy.PolicyRules.AddWebPublishingRule(egg.name + "-" + port.name);
				rule.SetAppliesAlways();
				rule.Action = FpcPolicyRuleActions.FpcActionAllow;
				rule.Description = rule.Name + " - XWall Protected (" + site + ")";
				rule.Enabled = true;
				// The public name is also the port's publish location. Export builds its address
				// from that value.
				rule.WebPublishingProperties.PublicNames.Add("www.example.com");
				rule.WebPublishingProperties.PublishedServerType = FpcPublishedServerType.FpcPublishedServerTypeWebServer;
				rule.WebPublishingProperties.WebSite = site;
				rule.WebPublishingProperties.SetWebListener(listener);
				port.settings.publishLocation = "www.example.com";
				// The listener's SSL port is used when it has one, otherwise its TCP port.
				port.settings.port = webListener.Properties.SSLPort > 0 ? webListener.Properties.SSLPort : webListener.Properties.TCPPort;
				Assert.Equal(0, fixture.Config.updateWsdlPort(port.ID, port.settings).errorCode);
				// The sample's service lives under /calculator, and the export test expects that
				// path.
				rule.WebPublishingProperties.PathMappings.Add("/calculator/*", false, "/calculator/*");
				rule.WebPublishingProperties.HTTPRedirectPort = sitePort;
				// The Maps entry ties the rule's persistent name to the policy and port IDs.
				// GetFirewallPolicyGuid and the list's health column read it.
				Utility.SavePolicySettings(null, rule.PersistentName, egg.name, ret.ID, rule.Name, rule.Description, true, false,
					"www.example.com", sitePort, site, listener, false, 0, port.ID, port.name);
				// The rule, the rule collection and the array are each saved.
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
			// Maps entries go even when the policy was removed some other way.
			foreach (string guid in published.SelectMany(id => Utility.GetFirewallPolicyGuidArray(id)))
				Utility.DeletePolicySettings(guid);
		}

		IsaWsdlPolicy Policy(int id)
		{
			return fixture.Config.getWsdlPolicy(id);
		}

		static FPCPolicyRule Rule(int policyId, int portId)
		{
			return Utility.FpcArray.ArrayPolicy.PolicyRules.Item(Utility.GetFirewallPolicyName(Utility.GetFirewallPolicyGuid(policyId, portId)));
		}

		/// <summary>
		/// The properties screen as the list's "Properties" opens it, shown without a modal loop so that the dialog a
		/// handler opens is the one modal window for Ui to answer.
		/// </summary>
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
			// The row's top plus 2 pixels. For example, with a 20-pixel header and 18-pixel rows,
			// row 1 is pressed at y 40.
			int y = (list.HeaderVisible ? list.HeaderHeight : 0) + row * list.ItemHeight + 2;
			Ui.Call(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, y, 0));
		}

		/// <summary>
		/// ListControl.RefreshList, with its licence dialog answered OK by the test, as an accepted licence would let
		/// it go on; returns the list view it fills.
		/// </summary>
		internal static ListView Refresh(ListControl list)
		{
			using (new Ui(Ui.AcceptLicense))
				list.RefreshList();
			return Ui.Get<ListView>(list, "listView");
		}

		/// <summary>A left click on a row through the list view's own mouse handling; returns the menu items it offers.</summary>
		static string[] Click(ListView view, ListViewItem row)
		{
			// The inner control that takes the mouse. Down and up together make the click that
			// sets the menu.
			object items = Ui.Get(view, "item_control");
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, row.Bounds.X + 2, row.Bounds.Y + 2, 0);
			Ui.Call(items, "OnMouseDown", e);
			Ui.Call(items, "OnMouseUp", e);
			// Hidden items are left out: the menu hides entries that do not fit the row's health.
			return view.ContextMenu.MenuItems.Cast<MenuItem>().Where(item => item.Visible).Select(item => item.Text).ToArray();
		}

		[Fact]
		public void PolicyListShowsEachRulesHealthAndTheMenuThatFitsTheRow()
		{
			int ok = Publish(), repairable = Publish(), unrepairable = Publish();
			// Repairable: the firewall rule is removed but its Maps entry stays.
			Utility.FpcArray.ArrayPolicy.PolicyRules.Remove(Rule(repairable, Policy(repairable).services[0].ports[0].ID).Name);
			// Unrepairable: the Maps entries go and the firewall rule is left behind. Its name is
			// kept so it can be removed at the end.
			string orphan = Rule(unrepairable, Policy(unrepairable).services[0].ports[0].ID).Name;
			foreach (string guid in Utility.GetFirewallPolicyGuidArray(unrepairable))
				Utility.DeletePolicySettings(guid);
			using (Form window = new Form())
			using (ListControl list = new ListControl())
			{
				list.Dock = DockStyle.Fill;
				window.Controls.Add(list);
				window.Show();
				list.SetContextMenuParameters(true, "WSDL_POLICIES");
				ListView view = Refresh(list);
				// Column 5 holds the policy ID.
				Func<int, ListViewItem> row = id => view.Items.Cast<ListViewItem>().Single(item => item.SubItems[5].Text == id.ToString());
				Assert.Equal(new[] { Policy(ok).name, "Request-Response", Policy(ok).name + "-CalculatorSoap", "Calculator", "OK" },
					new[] { row(ok).SubItems[1].Text, row(ok).SubItems[2].Text, row(ok).SubItems[3].Text, row(ok).SubItems[4].Text, row(ok).Tag.ToString() });
				Assert.Equal(new[] { "<Not Found:Repairable>", "Repairable" }, new[] { row(repairable).SubItems[3].Text, row(repairable).Tag.ToString() });
				Assert.Equal(new[] { "<Not Found:Un-Repairable>", "Unrepairable" }, new[] { row(unrepairable).SubItems[3].Text, row(unrepairable).Tag.ToString() });

				Assert.Equal(new[] { "Delete", "-", "Properties", "-", "WSI Validation", "Upgrade WSDL", "Export WSDL" }, Click(view, row(ok)));
				Assert.Equal(new[] { "Delete", "-", "Repair" }, Click(view, row(repairable)));
			}
			// Dispose works from Maps entries and would not find this rule.
			Utility.FpcArray.ArrayPolicy.PolicyRules.Remove(orphan);
		}

		[Fact]
		public void DeletingAPolicyRemovesItsFirewallRulesMapEntriesAndThePolicy()
		{
			int id = Publish();
			IsaWsdlPort port = Policy(id).services[0].ports[0];
			string rule = Rule(id, port.ID).Name;

			Assert.True(Utility.DeleteWsdlPolicy(id));

			// A missing rule name makes Item throw FileNotFoundException.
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
				GlacialList services = Ui.Get<GlacialList>(form, "WsdlServiceListView");
				((CheckBox) services.Items[0].SubItems[4].Control).Checked = false;
				// Picking the port fills the operation list.
				Pick(services, 0);
				GlacialList operations = Ui.Get<GlacialList>(form, "WsdlOperationsList");
				((ComboBox) operations.Items[0].SubItems[1].Control).SelectedItem = "Partners";
				((CheckBox) operations.Items[1].SubItems[3].Control).Checked = false;
				Ui.Get<TextBox>(form, "SettingsDescriptionTextBox").Text = "Edited";
				Ui.Get<CheckBox>(form, "SOAPBodyCheckBox").Checked = true;
				Ui.Click(form, "btnOk_Click");
			}
			IsaWsdlPolicy policy = Policy(id);
			Assert.False(policy.services[0].ports[0].settings.enabled);
			Assert.Equal("Edited", policy.settings.description);
			Assert.True(policy.settings.validateSoapBody);
			Assert.False(Rule(id, policy.services[0].ports[0].ID).Enabled);
			IsaWsdlOperationSettings add = policy.services[0].ports[0].operations.Single(o => o.name == "Add").settings;
			IsaWsdlOperationSettings subtract = policy.services[0].ports[0].operations.Single(o => o.name == "Subtract").settings;
			// Subtract's ACL stays "" because it was never set.
			Assert.Equal(new object[] { "Partners", true, "", false }, new object[] { add.acl, add.enabled, subtract.acl, subtract.enabled });
		}

		[Fact]
		public void EditPortSettingsUpdatesThePortAndMovesItsRuleToTheChosenListener()
		{
			int id = Publish();
			// Set first, so the test can see the edit clear it.
			Rule(id, Policy(id).services[0].ports[0].ID).WebPublishingProperties.AllPublicNames = true;
			using (new Ui(form =>
			{
				if (!(form is EditPortSettings))
					return false;
				Ui.Get<TextBox>(form, "VirtualPathTextBox").Text = "svc/Calc.asmx";
				Ui.Get<TextBox>(form, "PublishLocationTextBox").Text = "api.example.com";
				Ui.Get<ComboBox>(form, "WebListenersComboBox").SelectedItem = "SSL Listener";
				Ui.Click(form, "PortSettingsOKButton_Click");
				return true;
			}))
			using (WsdlPolicyProperties form = Properties(id))
			{
				Ui.Click(form, "EditPortSettingsMenuItem_Click");
				// The SSL listener makes the address https on port 443.
				Assert.Contains("https://api.example.com:443/svc/Calc.asmx", Ui.Get<GlacialList>(form, "WsdlServiceListView").Items[0].SubItems[2].Text);
			}
			IsaWsdlPort port = Policy(id).services[0].ports[0];
			Assert.Equal(new object[] { "/svc/Calc.asmx", "api.example.com", 443 }, new object[] { port.settings.virtualPath, port.settings.publishLocation, port.settings.port });
			FPCWebPublishingProperties rule = Rule(id, port.ID).WebPublishingProperties;
			Assert.Equal("SSL Listener", rule.WebListenerUsed.Name);
			Assert.Equal(new[] { "api.example.com" }, rule.PublicNames.Items);
			Assert.False(rule.AllPublicNames);
			Assert.Equal("/svc/*", rule.PathMappings.Items.Single().ExternalPath);
			Assert.Equal("SSL Listener", Utility.GetWebListenerName(id, port.ID));
		}

		[Fact]
		public void PortFiltersAreCreatedEditedSwitchedOffAndDeleted()
		{
			int id = Publish();
			IsaWsdlPort port = Policy(id).services[0].ports[0];
			using (new Ui(form =>
			{
				if (form is CreateHttpRequestFilter)
				{
					Ui.Get<TextBox>(form, "HttpFilterNameTextBox").Text = "NoUpload";
					Ui.Get<RichTextBox>(form, "HttpFilterIdentificationExpressionTextBox").Text = "upload=.*";
					Ui.Get<ComboBox>(form, "HttpFilterFormatComboBox").SelectedItem = "SWA";
					Ui.Click(form, "CreateHttpFilterOKButton_Click");
				}
				else if (form is EditHttpRequestFilter)
				{
					Assert.Equal("NoUpload", Ui.Get<TextBox>(form, "HttpFilterNameTextBox").Text);
					Ui.Get<TextBox>(form, "HttpFilterDescriptionTextBox").Text = "Edited";
					Ui.Get<ComboBox>(form, "HttpFilterFormatComboBox").SelectedItem = "DIME";
					Ui.Click(form, "EditHttpFilterOKButton_Click");
				}
				else
					return false;
				return true;
			}))
			using (EditPortSettings form = new EditPortSettings(true))
			{
				form.setWsdlPolicyID(id);
				form.setWsdlServiceIndex(0);
				form.setWsdlServicePortIndex(0);
				// Maps each port ID to its listener name, as the properties screen would hand it
				// over.
				form.WebListeners = new System.Collections.Hashtable { { port.ID, "HTTP Listener" } };
				form.Show();
				GlacialList filters = Ui.Get<GlacialList>(form, "HttpRequestFilterList");

				Ui.Click(form, "HttpRequestCreateButton_Click");
				IsaHttpRequestFilter created = Policy(id).services[0].ports[0].filters.Single();
				// SWA is stored as format 2 and DIME as 3.
				Assert.Equal(new object[] { "NoUpload", "upload=.*", 2, true }, new object[] { created.name, created.settings.expression, created.settings.format, created.settings.enabled });

				Pick(filters, 0);
				Ui.Click(form, "HttpRequestEditDetailsMenuItem_Click");
				IsaHttpRequestFilter edited = Policy(id).services[0].ports[0].filters.Single();
				Assert.Equal(new object[] { "Edited", 3, "upload=.*" }, new object[] { edited.settings.description, edited.settings.format, edited.settings.expression });

				((CheckBox) filters.Items[0].SubItems[4].Control).Checked = false;
				Ui.Click(form, "PortSettingsSaveButton_Click");
				Assert.False(Policy(id).services[0].ports[0].filters.Single().settings.enabled);
				// Editing after switching off must not switch the filter back on.
				Pick(filters, 0);
				Ui.Click(form, "HttpRequestEditDetailsMenuItem_Click");
				Assert.False(Policy(id).services[0].ports[0].filters.Single().settings.enabled);

				Pick(filters, 0);
				Ui.Click(form, "HttpRequestDeleteMenuItem_Click");
				Assert.Empty(Policy(id).services[0].ports[0].filters);
				Assert.Empty(filters.Items);
			}
		}

		[Fact]
		public void MessageSettingsAreSavedPerMessageOrResetToThePolicyDefaults()
		{
			int id = Publish();
			IsaWsdlOperation add = Policy(id).services[0].ports[0].operations.Single(o => o.name == "Add");
			// The output message has its own settings first, so its dialog opens with ValidateSOAP
			// checked.
			IsaWsdlMessageSettings own = new IsaWsdlMessageSettings();
			own.validateSoap = true;
			Assert.Equal(0, fixture.Config.updateWsdlMessage(add.outputMessage.ID, own).errorCode);
			using (new Ui(form =>
			{
				if (form is WsdlInputMessageSettings)
				{
					// The input message gets settings of its own, and the output message goes back
					// to the policy defaults.
					Ui.Get<CheckBox>(form, "DefaultPolicySettingsCheckBox").Checked = false;
					Ui.Get<CheckBox>(form, "ValidateSOAPBodyCheckBox").Checked = true;
				}
				else
				{
					Assert.True(Ui.Get<CheckBox>(form, "ValidateSOAPCheckBox").Checked);
					Ui.Get<CheckBox>(form, "DefaultPolicySettingsCheckBox").Checked = true;
				}
				Ui.Click(form, "PortSettingsOKButton_Click");
				return true;
			}))
			using (WsdlPolicyProperties form = Properties(id))
			{
				Pick(Ui.Get<GlacialList>(form, "WsdlServiceListView"), 0);
				GlacialList operations = Ui.Get<GlacialList>(form, "WsdlOperationsList");
				Assert.Equal("Add", operations.Items[0].Text);
				Pick(operations, 0);
				Ui.Click(form, "OperationEditInputMessage_Click");
				Ui.Click(form, "OperationEditOutputMessage_Click");
			}
			add = Policy(id).services[0].ports[0].operations.Single(o => o.name == "Add");
			Assert.Equal(new[] { false, true, false }, new[] { add.inputMessage.settings.useDefault, add.inputMessage.settings.validateSoapBody, add.inputMessage.settings.validateSoap });
			Assert.Equal(new[] { true, false }, new[] { add.outputMessage.settings.useDefault, add.outputMessage.settings.validateSoap });
		}

		static string Schedule(params bool[] days)
		{
			// Seven day flags from Sunday, each followed by start hour and minute and end hour and
			// minute. For example, true gives "True 8 30 17 45".
			return String.Join(" ", days.Select(day => day + " 8 30 17 45"));
		}

		IsaAlertRule AlertRule(string name, int wait)
		{
			IsaAlertRule rule = new IsaAlertRule();
			rule.name = name;
			rule.settings = new IsaAlertRuleSettings();
			rule.settings.alertEmail = "ops@example.com";
			rule.settings.wait = wait;
			rule.settings.enabled = true;
			return rule;
		}

		[Fact]
		public void CreateIdpRuleAddsTheRuleWithItsScheduleToTheChosenList()
		{
			int id = Publish();
			// The alert rule must exist so that the IDP dialog has "Pager" to name.
			Assert.Equal(0, fixture.Config.createAlertRule(id, AlertRule("Pager", 5)).error.errorCode);
			using (new Ui(form =>
			{
				if (!(form is CreateIdpRule))
					return false;
				Ui.Get<TextBox>(form, "IDPRuleTextBox").Text = "TooMany";
				Ui.Get<RadioButton>(form, "responseRadioButton").Checked = true;
				Ui.Get<ComboBox>(form, "CriteriaComboBox").SelectedItem = "Maximum Document Count";
				Ui.Get<TextBox>(form, "ValueTextBox").Text = "10";
				Ui.Get<ComboBox>(form, "PeriodComboBox").SelectedItem = "Hour";
				Ui.Get<CheckBox>(form, "MondayCheckBox").Checked = false;
				Ui.Get<TextBox>(form, "StartHourTextBox").Text = "8";
				Ui.Get<TextBox>(form, "StartMinTextBox").Text = "30";
				Ui.Get<TextBox>(form, "EndHourTextBox").Text = "17";
				Ui.Get<TextBox>(form, "EndMinTextBox").Text = "45";
				Ui.Get<TextBox>(form, "WaitMinutesTextBox").Text = "3";
				Ui.Get<CheckBox>(form, "SendAlertCheckBox").Checked = true;
				Ui.Click(form, "NewIDPRuleOKButton_Click");
				return true;
			}))
			using (WsdlPolicyProperties form = Properties(id))
			{
				Ui.Click(form, "IDPTabCreateButton_Click");
				Assert.Equal("TooMany", Ui.Get<GlacialList>(form, "IDPResponseList").Items[0].Text);
			}
			IsaWsdlPolicy policy = Policy(id);
			Assert.Empty(policy.requestIdpRules);
			IsaIdpRuleSettings rule = policy.responseIdpRules.Single().settings;
			// "Maximum Document Count" is criteria 5. An hour period is stored as 3600 seconds.
			// Monday is the one false day.
			Assert.Equal(new object[] { 5, 10L, 3600, "Pager", true, 3, true, Schedule(true, false, true, true, true, true, true) },
				new object[] { rule.criteria, rule.value, rule.period, rule.alertName, rule.useAlert, rule.alertWait, rule.enabled, rule.schedule });
		}

		[Fact]
		public void IdpRulesAreEditedWithTheirScheduleReadBackThenSwitchedOffAndDeleted()
		{
			int id = Publish();
			IsaIdpRule created = new IsaIdpRule();
			created.name = "Oversize";
			created.settings = new IsaIdpRuleSettings();
			created.settings.criteria = 1;
			created.settings.value = 2;
			// Shown in the dialog as "KB".
			created.settings.multiplier = 1024;
			created.settings.abort = true;
			created.settings.logAlert = true;
			created.settings.alertWait = 1;
			created.settings.enabled = true;
			created.settings.scheduleDesc = "Office hours";
			created.settings.schedule = Schedule(false, true, true, true, true, true, false);
			Assert.Equal(0, fixture.Config.createIdpRule(id, created, true).error.errorCode);
			string[] shown = null;
			using (new Ui(form =>
			{
				if (!(form is EditIdpRule))
					return false;
				shown = new[] { Ui.Get<CheckBox>(form, "SundayCheckBox").Checked.ToString(), Ui.Get<CheckBox>(form, "MondayCheckBox").Checked.ToString(),
					Ui.Get<TextBox>(form, "StartHourTextBox").Text, Ui.Get<TextBox>(form, "EndMinTextBox").Text, Ui.Get<ComboBox>(form, "MultiplierComboBox").Text };
				Ui.Get<TextBox>(form, "ValueTextBox").Text = "4";
				Ui.Click(form, "NewIDPRuleOKButton_Click");
				return true;
			}))
			using (WsdlPolicyProperties form = Properties(id))
			{
				GlacialList rules = Ui.Get<GlacialList>(form, "IDPRequestList");
				Pick(rules, 0);
				Ui.Click(form, "idpRequestEditDetailsMenuItem_Click");
				Assert.Equal(new[] { "False", "True", "8", "45", "KB" }, shown);
				IsaIdpRuleSettings edited = Policy(id).requestIdpRules.Single().settings;
				// Only the value changes: multiplier, criteria, schedule and enabled are kept.
				Assert.Equal(new object[] { 4L, 1024L, 1, created.settings.schedule, true }, new object[] { edited.value, edited.multiplier, edited.criteria, edited.schedule, edited.enabled });

				((CheckBox) rules.Items[0].SubItems[2].Control).Checked = false;
				Ui.Click(form, "btnApply_Click");
				Assert.False(Policy(id).requestIdpRules.Single().settings.enabled);

				Pick(rules, 0);
				Ui.Click(form, "idpRequestDeleteMenuItem_Click");
				Assert.Empty(Policy(id).requestIdpRules);
			}
		}

		[Fact]
		public void CreateAlertRuleAddsAnEnabledRuleToThePolicy()
		{
			int id = Publish();
			using (new Ui(form =>
			{
				if (!(form is CreateAlertRule))
					return false;
				Ui.Get<TextBox>(form, "AlertNameTextBox").Text = "Pager";
				Ui.Get<TextBox>(form, "AlertWaitTextBox").Text = "15";
				Ui.Click(form, "CreateAlertOKButton_Click");
				return true;
			}))
			using (WsdlPolicyProperties form = Properties(id))
			{
				Ui.Click(form, "AlertTabCreateButton_Click");
				Assert.Equal("Pager", Ui.Get<GlacialList>(form, "AlertRulesList").Items[0].Text);
			}
			IsaAlertRule rule = Policy(id).alertRules.Single();
			Assert.Equal(new object[] { "Pager", 15, true }, new object[] { rule.name, rule.settings.wait, rule.settings.enabled });
		}

		[Fact]
		public void AlertRulesAreEditedSwitchedOffAndDeleted()
		{
			int id = Publish();
			Assert.Equal(0, fixture.Config.createAlertRule(id, AlertRule("Pager", 5)).error.errorCode);
			string shown = null;
			using (new Ui(form =>
			{
				if (!(form is EditAlertRule))
					return false;
				shown = Ui.Get<TextBox>(form, "AlertNameTextBox").Text;
				Ui.Get<TextBox>(form, "AlertWaitTextBox").Text = "30";
				Ui.Click(form, "EditAlertOKButton_Click");
				return true;
			}))
			using (WsdlPolicyProperties form = Properties(id))
			{
				GlacialList rules = Ui.Get<GlacialList>(form, "AlertRulesList");
				Pick(rules, 0);
				Ui.Click(form, "AlertEditDetailsMenuItem_Click");
				Assert.Equal("Pager", shown);
				IsaAlertRuleSettings edited = Policy(id).alertRules.Single().settings;
				Assert.Equal(new object[] { 30, "ops@example.com", true }, new object[] { edited.wait, edited.alertEmail, edited.enabled });

				((CheckBox) rules.Items[0].SubItems[1].Control).Checked = false;
				Ui.Click(form, "btnApply_Click");
				Assert.False(Policy(id).alertRules.Single().settings.enabled);

				Pick(rules, 0);
				Ui.Click(form, "AlertDeleteMenuItem_Click");
				Assert.Empty(Policy(id).alertRules);
			}
		}

		[Fact]
		public void MessageAssertionsChosenInTheWsiDialogAreSavedWithThePolicy()
		{
			int id = Publish();
			using (new Ui(form =>
			{
				if (!(form is BasicProfileTestForMessages))
					return false;
				GlacialList assertions = Ui.Get<GlacialList>(form, "listWsiGlacial");
				((CheckBox) assertions.Items.Cast<GLItem>().Single(row => row.Text == "R1008").SubItems[2].Control).Checked = false;
				Ui.Click(form, "buttonWSITestOK_Click");
				return true;
			}))
			using (WsdlPolicyProperties form = Properties(id))
			{
				Ui.Click(form, "SettingsTabConfigureWSIButton_Click");
				Ui.Click(form, "btnOk_Click");
			}
			IsaWsiAssertion[] saved = Policy(id).settings.messageAssertions;
			Assert.False(saved.Single(a => a.name == "R1008").enabled);
			Assert.True(saved.Single(a => a.name == "R1009").enabled);
		}

		[Fact]
		public void AssertionDetailShowsTheFullTextAndOpensItsPrerequisites()
		{
			IsaWsiAssertion[] assertions = Policy(Publish()).settings.messageAssertions;
			System.Collections.Generic.List<string> opened = new System.Collections.Generic.List<string>();
			using (new Ui(form =>
			{
				if (!(form is WsiAssertionDetail))
					return false;
				opened.Add(form.Text + ": " + ((WsiAssertionDetail) form).Description);
				Ui.Click(form, "btnCancel_Click");
				return true;
			}))
			using (BasicProfileTestForMessages form = new BasicProfileTestForMessages(assertions))
			{
				form.Show();
				// The rows follow the order of the assertion array, so R1014's index picks its
				// row.
				Pick(Ui.Get<GlacialList>(form, "listWsiGlacial"), Array.FindIndex(assertions, a => a.name == "R1014"));
				Ui.Click(form, "ctxMenWsiMsgs_AssertionDetail_Click");
				// The prerequisite link of R1014 must open R1011's detail.
				using (WsiAssertionDetail detail = new WsiAssertionDetail(fixture.Config.getWsiAssertionDetail("R1014")))
				{
					detail.Show();
					LinkLabelAssertion link = (LinkLabelAssertion) Ui.Get<GlacialList>(detail, "listPreReqAssertionGlacial").Items[0].SubItems[0].Control;
					Ui.Call(link, "assertion_LinkClicked", link, null);
				}
			}
			// One window from the context menu and one from the link.
			Assert.Equal(2, opened.Count);
			Assert.EndsWith(" - R1014: The children of the soap:Body element in an ENVELOPE MUST be namespace qualified.", opened[0]);
			Assert.EndsWith(" - R1011: An ENVELOPE MUST NOT have any element children of soap:Envelope following the soap:Body element.", opened[1]);
		}

		[Fact]
		public void OpeningADocumentShowsItsTextInAWindowOfItsOwn()
		{
			int id = Publish();
			using (new Ui())
			using (WsdlPolicyProperties form = Properties(id))
			{
				Ui.Get<TabControl>(form, "tabControl1").SelectedTab = Ui.Get<TabPage>(form, "WSDLPolicyDocuments");
				Ui.Get<ListView>(form, "DocumentList").Items[0].Selected = true;
				Ui.Click(form, "DocumentsTabOpenButton_Click");
				// Single fails if the document window did not open, or opened twice.
				using (WsdlDocumentDisplay display = Application.OpenForms.OfType<WsdlDocumentDisplay>().Single())
				{
					Assert.True(display.Visible);
					Assert.StartsWith("Calculator.wsdl - ", display.Text);
					Assert.Equal(File.ReadAllText(ServiceFixture.Sample("Calculator.wsdl")), Ui.Get<RichTextBox>(display, "WsdlDocument").Text);
				}
			}
		}

		[Fact]
		public void ExportWritesAZipOfTheGroupsOperationsWithThePublishedAddress()
		{
			int id = Publish();
			IsaWsdlOperation add = Policy(id).services[0].ports[0].operations.Single(o => o.name == "Add");
			add.settings.acl = "Partners";
			Assert.Equal(0, fixture.Config.updateWsdlOperation(add.ID, add.settings).errorCode);
			string zip = Path.Combine(fixture.Folder, "export" + id + ".zip");
			ExportWsdl form = new ExportWsdl();
			// The one modal window here is the export's own save dialog, which is filled in and
			// saved.
			using (Ui ui = new Ui(dialog =>
			{
				SaveFileDialog save = Ui.Get<SaveFileDialog>(form, "exportWsdlFileDialog");
				Ui.Get<ComboBox>(save, "fileNameComboBox").Text = zip;
				Ui.Click(save, "OnClickOpenSaveButton");
				return true;
			}))
			{
				form.WsdlPolicyID = id;
				form.Show();
				Ui.Get<RadioButton>(form, "ExportOperationsACL").Checked = true;
				Ui.Get<ListBox>(form, "AclListBox").SelectedItem = "Partners";
				Ui.Click(form, "ExportWsdlOKButton_Click");
				Assert.Contains("Wsdl File Exported Successfully", ui.AllMessages);
				// A successful export closes and disposes the form.
				Assert.True(form.IsDisposed);
			}
			using (ICSharpCode.SharpZipLib.Zip.ZipFile file = new ICSharpCode.SharpZipLib.Zip.ZipFile(zip))
			{
				string wsdl = new StreamReader(file.GetInputStream(file.GetEntry("Calculator.wsdl"))).ReadToEnd();
				// The address is the published name and listener port, not the backend address.
				Assert.Contains("location=\"http://www.example.com:80/calculator/Calculator.asmx\"", wsdl);
				Assert.Contains("\"Add\"", wsdl);
				// Only operations in the Partners ACL are exported: Add is in and Subtract is out.
				Assert.DoesNotContain("\"Subtract\"", wsdl);
			}
		}

		[Fact]
		public void WsiValidationReportsTheFailedAssertionAndItsDetail()
		{
			// A transport other than SOAP over HTTP makes R2702 fail.
			int id = Publish(wsdl => wsdl.Replace("transport=\"http://schemas.xmlsoap.org/soap/http\"", "transport=\"http://example.com/smtp\""));
			string detailShown = null;
			using (new Ui(form =>
			{
				if (!(form is WsiValidationDetail))
					return false;
				detailShown = Ui.Get<Label>(form, "textFileName").Text + ": " + Ui.Get<TextBox>(form, "textDetail").Text;
				form.Close();
				return true;
			}))
			using (WsiTestReporting form = new WsiTestReporting(id))
			{
				form.Show();
				Assert.Equal(Constant.WSI_VALIDATION_FAILED + Policy(id).name, Ui.Get<Label>(form, "ResultLabel").Text);
				DataGrid grid = Ui.Get<DataGrid>(form, "WsiResultGrid");
				System.Data.DataView rows = (System.Data.DataView) grid.DataSource;
				int failed = Enumerable.Range(0, rows.Count).Single(i => (string) rows[i]["wsiResult"] == "Failed");
				Assert.Equal("R2702", rows[failed]["WSIItem"]);
				Assert.Equal("Passed", rows[Enumerable.Range(0, rows.Count).First(i => (string) rows[i]["WSIItem"] == "R2401")]["wsiResult"]);
				// The failed row is not already current, so the click really moves the selection.
				Assert.NotEqual(grid.CurrentRowIndex, failed);
				System.Drawing.Rectangle cell = grid.GetCellBounds(failed, 0);
				Ui.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + 2, 0));
				Ui.Click(form, "DetailButton_Click");
			}
			Assert.Equal("Calculator.wsdl: transport is not SOAP over HTTP", detailShown);
		}

		/// <summary>
		/// A second port on the same binding, added by replacing the service's closing tag.
		/// </summary>
		const string SecondPort = "<port name=\"CalculatorSoap2\" binding=\"tns:CalculatorSoapBinding\"><soap:address location=\"http://backend.example.com:8082/calc2/Calculator.asmx\"/></port></service>";

		[Fact]
		public void MapsLookupsFindEachPortsRuleAndReportWhatIsMissing()
		{
			int id = Publish(wsdl => wsdl.Replace("</service>", SecondPort));
			IsaWsdlPort[] ports = Policy(id).services[0].ports;

			string[] guids = Utility.GetFirewallPolicyGuidArray(id);
			Assert.Equal(2, guids.Length);
			Assert.Equal(Policy(id).name + "-CalculatorSoap2", Utility.GetFirewallPolicyName(Utility.GetFirewallPolicyGuid(id, ports[1].ID)));
			Assert.Equal(Policy(id).name + "-CalculatorSoap", Utility.GetFirewallPolicyName(Utility.GetFirewallPolicyGuid(id, ports[0].ID)));
			// The lookup by policy alone returns one of its port GUIDs.
			Assert.Contains(Utility.GetFirewallPolicyGuid(id), guids);

			// -id is never a policy ID. The array lookup gives empty, while the single lookups
			// throw.
			Assert.Empty(Utility.GetFirewallPolicyGuidArray(-id));
			Assert.Throws<FileNotFoundException>(() => Utility.GetFirewallPolicyGuid(-id));
			Assert.Throws<FileNotFoundException>(() => Utility.GetFirewallPolicyGuid(id, -1));
			Assert.Throws<FileNotFoundException>(() => Utility.GetFirewallPolicyName(Guid.NewGuid().ToString("B")));
		}

		[Fact]
		public void DeleteGoesOnPastAPortWhoseRuleIsGoneAndRefusesAnUnknownPolicy()
		{
			int id = Publish(wsdl => wsdl.Replace("</service>", SecondPort));
			IsaWsdlPort[] ports = Policy(id).services[0].ports;
			string second = Rule(id, ports[1].ID).Name;
			// The first port's rule is gone before the delete starts.
			Utility.FpcArray.ArrayPolicy.PolicyRules.Remove(Rule(id, ports[0].ID).Name);
			using (Ui ui = new Ui())
			{
				Assert.True(Utility.DeleteWsdlPolicy(id));
				Assert.Throws<FileNotFoundException>(() => Utility.FpcArray.ArrayPolicy.PolicyRules.Item(second));
				Assert.DoesNotContain(fixture.Config.getWsdlPolicies(), p => p.ID == id);
				Assert.Empty(ui.Messages);

				Assert.False(Utility.DeleteWsdlPolicy(id));
				// A second delete of the same ID fails and shows the service's reason.
				Assert.StartsWith("No object id exists that matched your request\nReason: ", ui.AllMessages);
			}
		}

		[Fact]
		public void CrackUrlSplitsSchemeSitePortAndPathAndRefusesOtherUrls()
		{
			string site;
			int port;
			bool secure;
			Assert.Equal(26, Utility.CrackUrl("https://secure.example.com/svc/a.asmx", out site, out port, out secure));
			Assert.Equal(new object[] { "secure.example.com", 443, true }, new object[] { site, port, secure });
			Assert.Equal(19, Utility.CrackUrl("http://backend:8081/calc", out site, out port, out secure));
			Assert.Equal(new object[] { "backend", 8081, false }, new object[] { site, port, secure });
			// No path gives -1, and with no port given, http gets 80.
			Assert.Equal(-1, Utility.CrackUrl("http://backend", out site, out port, out secure));
			Assert.Equal(new object[] { "backend", 80 }, new object[] { site, port });

			Assert.Equal("The physical URI is invalid.", Assert.Throws<Exception>(() => Utility.CrackUrl("ftp://files.example.com/a", out site, out port, out secure)).Message);
			Assert.Equal("The physical URI is too short.", Assert.Throws<Exception>(() => Utility.CrackUrl("http://", out site, out port, out secure)).Message);
			// A port that is not a number throws FormatException.
			Assert.Throws<FormatException>(() => Utility.CrackUrl("http://backend:web/calc", out site, out port, out secure));
		}

		[Fact]
		public void ValidNameTakesFiveToThirtyTwoCharactersWithoutSpaces()
		{
			using (Ui ui = new Ui())
			using (TextBox name = new TextBox())
			{
				foreach (string valid in new[] { "Rule5", new string('r', 32) })
				{
					name.Text = valid;
					Assert.True(Utility.ValidName(name));
				}
				foreach (string invalid in new[] { "", "my rule", "Rule", new string('r', 33) })
				{
					name.Text = invalid;
					Assert.False(Utility.ValidName(name));
				}
				// Empty text and a space share one message. "Rule" has 4 characters, one short of
				// the minimum.
				Assert.Equal(new[] { "Empty or invalid field. Please provide a valid value.", "Empty or invalid field. Please provide a valid value.",
					"This field should be at least 5 characters in length.", "This field should be less than 33 characters in length." }, ui.Messages.ToArray());
			}
		}

		[Fact]
		public void RuleDialogsKeepBadInputAndDuplicateNamesOutAndStayOpen()
		{
			int id = Publish();
			Assert.Equal(0, fixture.Config.createAlertRule(id, AlertRule("Pager", 5)).error.errorCode);
			IsaIdpRule taken = new IsaIdpRule();
			taken.name = "Taken";
			taken.settings = new IsaIdpRuleSettings();
			taken.settings.schedule = Schedule(true, true, true, true, true, true, true);
			Assert.Equal(0, fixture.Config.createIdpRule(id, taken, true).error.errorCode);
			using (Ui ui = new Ui())
			{
				using (CreateIdpRule form = new CreateIdpRule())
				{
					form.setParentID(id);
					form.setIDPTypePreset(false);
					form.Show();
					Ui.Get<TextBox>(form, "IDPRuleTextBox").Text = "Taken";
					Ui.Get<ComboBox>(form, "CriteriaComboBox").SelectedItem = "Maximum Document Size";
					// "big" is not a number, so the first OK is refused.
					Ui.Get<TextBox>(form, "ValueTextBox").Text = "big";
					Ui.Click(form, "NewIDPRuleOKButton_Click");
					// This criterion takes no value, so the next refusal is for the duplicate
					// name.
					Ui.Get<ComboBox>(form, "CriteriaComboBox").SelectedItem = "New User";
					Ui.Click(form, "NewIDPRuleOKButton_Click");
					Assert.True(form.Visible);
					Ui.Get<TextBox>(form, "IDPRuleTextBox").Text = "Fresh";
					Ui.Click(form, "NewIDPRuleOKButton_Click");
					Assert.True(form.IsDisposed);
					// The "big" still in the box is not stored: the value is 0.
					Assert.Equal(0L, Policy(id).requestIdpRules.Single(r => r.name == "Fresh").settings.value);
				}
				using (CreateAlertRule form = new CreateAlertRule())
				{
					form.setWsdlPolicyId(id);
					form.Show();
					Ui.Get<TextBox>(form, "AlertNameTextBox").Text = "Pager";
					Ui.Get<TextBox>(form, "AlertWaitTextBox").Text = "1";
					Ui.Click(form, "CreateAlertOKButton_Click");
					Assert.True(form.Visible);
				}
				using (EditAlertRule form = new EditAlertRule())
				{
					form.setAlertRule(Policy(id).alertRules.Single());
					form.Show();
					Ui.Get<TextBox>(form, "AlertWaitTextBox").Text = "soon";
					Ui.Click(form, "EditAlertOKButton_Click");
					Assert.True(form.Visible);
				}
				using (CreateHttpRequestFilter form = new CreateHttpRequestFilter())
				{
					form.setPortID(Policy(id).services[0].ports[0].ID);
					form.Show();
					Ui.Get<TextBox>(form, "HttpFilterNameTextBox").Text = " ";
					Ui.Click(form, "CreateHttpFilterOKButton_Click");
					Assert.True(form.Visible);
				}
				string invalid = "Please enter all the essential fields and\nmake sure that all the values are entered in correct format";
				// One message per refusal, in order: the bad value, then the two taken names, then
				// the alert wait and the blank filter name.
				Assert.Equal(new[] { invalid, "Name already exists\nReason: Rule Taken exists", "Name already exists\nReason: Alert rule Pager exists", invalid, invalid }, ui.Messages.ToArray());
			}
			IsaAlertRule alert = Policy(id).alertRules.Single();
			// The refused edit wrote nothing, so the wait is still 5.
			Assert.Equal(5, alert.settings.wait);
			Assert.Empty(Policy(id).services[0].ports[0].filters);
		}

		[Fact]
		public void MessageIdpRulesHangUnderTheMessageWithTheDirectionFixed()
		{
			int id = Publish();
			using (new Ui(form =>
			{
				if (!(form is CreateIdpRule))
					return false;
				// Opened from an output message, the dialog fixes the direction to response.
				Assert.False(Ui.Get<RadioButton>(form, "responseRadioButton").Enabled);
				Ui.Get<TextBox>(form, "IDPRuleTextBox").Text = "Deep";
				Ui.Get<ComboBox>(form, "CriteriaComboBox").SelectedItem = "Maximum Element Depth";
				Ui.Get<TextBox>(form, "ValueTextBox").Text = "12";
				Ui.Click(form, "NewIDPRuleOKButton_Click");
				return true;
			}))
			using (WsdlOutputMessageSettings form = new WsdlOutputMessageSettings())
			{
				form.setWsdlPolicy(id);
				form.setServiceIndex(0);
				form.setPortIndex(0);
				form.setOperationIndex(0);
				form.setWsdlOperation();
				form.Show();
				Ui.Click(form, "OutputMessageCreateIDPButton_Click");
				IsaWsdlOperation operation = Policy(id).services[0].ports[0].operations[0];
				// "Maximum Element Depth" is criteria 2. The rule hangs under the output message
				// only.
				Assert.Equal(new object[] { "Deep", 2, 12L }, new object[] { operation.outputMessage.idpRules.Single().name, operation.outputMessage.idpRules.Single().settings.criteria, operation.outputMessage.idpRules.Single().settings.value });
				Assert.Empty(operation.inputMessage.idpRules);
				// It is not added to the policy-wide response rules.
				Assert.Empty(Policy(id).responseIdpRules);

				GlacialList rules = Ui.Get<GlacialList>(form, "IDPRulesList");
				((CheckBox) rules.Items[0].SubItems[2].Control).Checked = false;
				Ui.Click(form, "PortSettingsSaveButton_Click");
				Assert.False(Policy(id).services[0].ports[0].operations[0].outputMessage.idpRules.Single().settings.enabled);

				Pick(rules, 0);
				Ui.Click(form, "OutputMessageDeleteMenuItem_Click");
				Assert.Empty(Policy(id).services[0].ports[0].operations[0].outputMessage.idpRules);
			}
		}
	}
}
