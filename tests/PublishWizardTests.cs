using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using FPCLib;
using GlacialComponents.Controls;
using UtilityLibrary.Wizards;
using DorlaZa.Server.Partner.Isa.Admin;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl.Publishing;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using Xunit;

namespace DorlaZa.Tests
{
	/// <summary>
	/// The publishing wizard (new, secure, repair and upgrade runs) and the dialogs it opens, driven
	/// page by page through the wizard's own buttons.
	/// </summary>
	[Collection("Service")]
	public class PublishWizardTests
	{
		/// <summary>
		/// The trailing backslash lets a rule's persistent name be appended straight on, giving the
		/// Maps subkey of that rule.
		/// </summary>
		const string MapsKey = Constant.REG_MAPPING_PATH + @"\";
		ServiceFixture fixture;

		public PublishWizardTests(ServiceFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void PublishingAWsdlCreatesThePolicyAndOneFirewallRuleAndMapsEntryPerPort()
		{
			string rule = ServiceFixture.Unique("Calc");
			string wsdl = Path.Combine(fixture.Folder, rule + ".wsdl");
			File.WriteAllText(wsdl, File.ReadAllText(ServiceFixture.Sample("Calculator.wsdl")).Replace("</service>", "<port name=\"CalculatorBackup\" " +
				"binding=\"tns:CalculatorSoapBinding\"><soap:address location=\"http://backup.example.com:8085/calculator/Calculator.asmx\"/></port></service>"));
			InterfaceController controller = new InterfaceController();
			Exception failure = null;
			using (new Ui(dialog =>
			{
				PublishWebServiceForm form = dialog as PublishWebServiceForm;
				// Tag marks a wizard already being walked, so that if this answer sees the same
				// form again no second walk is posted.
				if (form != null && form.Tag == null)
				{
					// Walked from a posted call, outside this answer, so that the wizard's own dialogs are answered
					// meanwhile; a failure closes the wizard, to be reported once it has returned.
					form.Tag = rule;
					form.BeginInvoke((MethodInvoker) delegate
					{
						try
						{
							Walk(form, rule, wsdl);
						}
						catch (Exception e)
						{
							failure = e;
							form.Close();
						}
					});
				}
				// Only the wizard is claimed here; any other dialog is reported as unanswered.
				return form != null;
			}))
			{
				try
				{
					Assert.Equal("", Ui.Call(controller, "StartPublishWizard"));
					// Checked before the result, so a failed walk is reported as its own exception
					// rather than as a false wizard result.
					Assert.Null(failure);
					Assert.True(controller.PublishWebServiceWizardResult);
					int id = PolicyId(rule);
					// Ordering by name makes ports[0] CalculatorBackup and ports[1]
					// CalculatorSoap, which the checks after the loop rely on.
					var ports = fixture.Config.getWsdlPolicy(id).services[0].ports.OrderBy(p => p.name).ToArray();
					Assert.Equal(new[] { "CalculatorBackup", "CalculatorSoap" }, ports.Select(p => p.name).ToArray());
					Assert.Equal(2, Utility.GetFirewallPolicyGuidArray(id).Length);
					foreach (var each in ports)
					{
						// The walk gave Add the Partners list and unchecked every other operation,
						// so with two operations per port the sorted pairs read Partners/enabled,
						// then empty/disabled.
						Assert.Equal(new object[] { "Partners", true, "", false },
							each.operations.OrderBy(o => o.name).SelectMany(o => new object[] { o.settings.acl, o.settings.enabled }).ToArray());
						// The folder typed as "calc/svc" is stored with a leading slash, and the
						// listener port is 80, not the back end's 8081.
						Assert.Equal(new object[] { "calc.example.com", "/calc/svc", 80 },
							new object[] { each.settings.publishLocation, each.settings.virtualPath, each.settings.port });
						FPCPolicyRule portRule = Utility.FpcArray.ArrayPolicy.PolicyRules.Item(rule + "-" + each.name);
						// CalculatorSoap keeps the sample's localhost address; only the added
						// backup port points elsewhere.
						string site = each.name == "CalculatorSoap" ? "localhost" : "backup.example.com";
						Assert.Equal(rule + "-" + each.name + " - XWall Protected (" + site + ")", portRule.Description);
						Assert.Equal(site, portRule.WebPublishingProperties.WebSite);
						// Each port's stored firewall guid must be the persistent name of the rule
						// made for that port.
						Assert.Equal(portRule.PersistentName, Utility.GetFirewallPolicyGuid(id, each.ID));
					}

					var port = ports[1];
					FPCPolicyRule fpcRule = Utility.FpcArray.ArrayPolicy.PolicyRules.Item(rule + "-CalculatorSoap");
					FPCWebPublishingProperties web = fpcRule.WebPublishingProperties;
					// The redirect port 8081 comes from the back end address in Calculator.wsdl,
					// not from the listener.
					Assert.Equal(new object[] { FpcPolicyRuleActions.FpcActionAllow, true, "HTTP Listener", "localhost", 8081, true, FpcPublishedServerType.FpcPublishedServerTypeWebServer },
						new object[] { fpcRule.Action, fpcRule.Enabled, web.WebListenerUsed.Name, web.WebSite, web.HTTPRedirectPort, web.DelegateBasicCredentials, web.PublishedServerType });
					Assert.Equal(new[] { "calc.example.com" }, web.PublicNames.Items);
					Assert.Equal("/calculator/*", web.PathMappings.Items.Single().InternalPath);
					Assert.Equal("/calc/*", web.PathMappings.Items.Single().ExternalPath);

					string guid = fpcRule.PersistentName;
					Assert.Equal("HTTP Listener", Utility.GetWebListenerName(id, port.ID));
					Assert.True(Utility.GetAllowDenyStatus(id, port.ID));
					Assert.False(Utility.IsWsdlPolicySecure(id));
					using (RegistryKey map = Registry.LocalMachine.OpenSubKey(MapsKey + guid))
					{
						// The Maps values are read in this order: policy name, rule name, public
						// name, back end port, site, WSDL port.
						Assert.Equal(new object[] { rule, rule + "-CalculatorSoap", "calc.example.com", 8081, "localhost", "CalculatorSoap" },
							new[] { "Wsdl Policy Name", "Firewall Policy Name", "Firewall Policy Public Name", "Firewall Policy Port", "Firewall Policy Site", "Wsdl Port Name" }.Select(n => map.GetValue(n)).ToArray());
					}
				}
				finally
				{
					Delete(rule);
				}
			}
		}

		/// <summary>The walk through a new publish: the user's choices on each page, up to Finish.</summary>
		static void Walk(PublishWebServiceForm form, string rule, string wsdl)
		{
			Welcome(form, rule);
			AssertPage(form, "ruleActionPage");
			Assert.True(Get<RadioButton>(form, "allowAction").Checked);
			Press(form, "next");
			AssertPage(form, "wsdlPage");
			Upload(form, wsdl);
			AssertPage(form, "aclPage");
			foreach (GLItem row in Get<GlacialList>(form, "listOperationsGlacial").Items)
			{
				// Rows are told apart by operation name in column 0; column 1 holds the ACL combo
				// and column 2 the enable checkbox.
				if (row.SubItems[0].Text == "Add")
					((ComboBox) row.SubItems[1].Control).SelectedItem = "Partners";
				else
					((CheckBox) row.SubItems[2].Control).Checked = false;
			}
			Press(form, "next");
			PublicNames(form, "calc.example.com", "calc/svc");
			Listeners(form, "HTTP Listener");
			AssertPage(form, "advancedSettingsPage");
			Get<CheckBox>(form, "forwardBasicAuthCredentials").Checked = true;
			Press(form, "next");
			AssertPage(form, "finishPage");
			Assert.Equal(new[] { "\t" + rule, "\tAllow", "\tHTTP Listener, HTTP Listener", "\tNo" },
				Get<TextBox>(form, "configSummary").Lines.Where((line, i) => i % 3 == 1 && i != 7).ToArray());
			Press(form, "finish");
		}

		[Fact]
		public void SecurePublishingSetsTheRuleForTheChosenSecureOption()
		{
			string rule = ServiceFixture.Unique("Secure");
			using (new Ui())
			using (PublishWebServiceForm form = Open(true, false, false, -1))
			{
				try
				{
					Welcome(form, rule);
					Press(form, "next");
					AssertPage(form, "secureOptionPage");
					Assert.True(Get<RadioButton>(form, "secureClientsAndWebServer").Checked);
					Get<RadioButton>(form, "secureWebServer").Checked = true;
					Assert.NotNull(Get<PictureBox>(form, "secureOptionPicture").Image);
					Press(form, "next");
					Upload(form, "Calculator.wsdl");
					int id = PolicyId(rule);
					Press(form, "next");
					PublicNames(form, "calc.example.com", "");
					ComboBox listener = (ComboBox) Get<GlacialList>(form, "portListForWebListener").Items[0].SubItems[1].Control;
					// For a secure publish, any listener other than SSL Listener is flagged: the
					// warning shows after the first entry is chosen and goes once SSL Listener is
					// picked.
					listener.SelectedIndex = 0;
					Assert.True(Get<Label>(form, "secureListenerWarning").Visible);
					Listeners(form, "SSL Listener");
					Assert.False(Get<Label>(form, "secureListenerWarning").Visible);
					Press(form, "next");
					Press(form, "finish");
					Assert.Equal(DialogResult.OK, form.DialogResult);

					var port = fixture.Config.getWsdlPolicy(id).services[0].ports.Single();
					Assert.Equal(443, port.settings.port);
					FPCWebPublishingProperties web = Utility.FpcArray.ArrayPolicy.PolicyRules.Item(rule + "-CalculatorSoap").WebPublishingProperties;
					// With secureWebServer the back end port moves to the SSL redirect port and
					// the HTTP redirect port is 0, while the published port becomes 443.
					Assert.Equal(new object[] { "SSL Listener", FpcPublishedServerType.FpcPublishedServerTypeSecureWebServer, FpcSSLRequireSecureChannelMode.FpcSSLRequireSecureChannelModeOn, 8081, 0 },
						new object[] { web.WebListenerUsed.Name, web.PublishedServerType, web.SSLRequireSecureChannel, web.SSLRedirectPort, web.HTTPRedirectPort });
					Assert.True(Utility.IsWsdlPolicySecure(id));
					// secureWebServer is stored as option 2; secureClients, in the repair test, as
					// 1.
					Assert.Equal(2, Utility.GetWsdlPolicySecureOption(id));
				}
				finally
				{
					Delete(rule);
				}
			}
		}

		[Fact]
		public void UddiSearchPutsTheWsdlUrlFromTheRegistryIntoTheWizardWhichUploadsIt()
		{
			string rule = ServiceFixture.Unique("Uddi"), found = null;
			// The search records URLs it uses under the UDDI key, so the values are read here and
			// put back in the finally.
			string[] history = UrlHistory(null);
			using (new Ui(dialog =>
			{
				SearchUddi search = dialog as SearchUddi;
				if (search == null)
					return false;
				// The server URL is a local registry file, so the search runs without a network.
				Get<ComboBox>(search, "uddiServerURL").Text = ServiceFixture.Sample("registry.xml");
				Get<ComboBox>(search, "searchType").SelectedItem = "Search WSDL (tModel)";
				Get<TextBox>(search, "name").Text = "Northwind Calculator";
				Ui.Click(search, "searchBtn_Click");
				TreeView results = Get<TreeView>(search, "searchResults");
				found = results.Nodes[0].Text;
				results.SelectedNode = results.Nodes[0];
				Ui.Click(search, "use_Click");
				return true;
			}))
			using (PublishWebServiceForm form = Open(false, false, false, -1))
			{
				try
				{
					Welcome(form, rule);
					Press(form, "next");
					Get<RadioButton>(form, "urlLocation").Checked = true;
					Ui.Click(form, "uddiBrowse_Click");
					// The tModel's overview URL is the absolute file URI of the sample, and it is
					// what the wizard then uploads.
					Assert.Equal(new Uri(ServiceFixture.Sample("Calculator.wsdl")).AbsoluteUri, found);
					Assert.Equal(found, Get<TextBox>(form, "wsdlUrlLocation").Text);
					Press(form, "next");
					AssertPage(form, "aclPage");
					Assert.NotNull(Row(form, "listOperationsGlacial", "Subtract"));
				}
				finally
				{
					Delete(rule);
					UrlHistory(history);
				}
			}
		}

		[Fact]
		public void UddiBusinessResultsExpandToServicesAndTheirWsdlUrlWhichIsUsed()
		{
			string registry = Path.Combine(fixture.Folder, ServiceFixture.Unique("registry") + ".xml"), url = "http://localhost/orders?wsdl";
			File.WriteAllText(registry, "<uddiRegistry><businessEntity businessKey='b'><name>Fabrikam</name><businessService serviceKey='s'>" +
				"<name>Orders</name><bindingTemplate><accessPoint>http://localhost/orders</accessPoint><tModelInstanceInfo tModelKey='t'/>" +
				"</bindingTemplate></businessService></businessEntity><tModel tModelKey='t'><name>Orders</name><overviewDoc><overviewURL>" +
				url + "</overviewURL></overviewDoc></tModel></uddiRegistry>");
			string[] history = UrlHistory(null);
			using (new Ui())
			using (SearchUddi search = new SearchUddi())
			{
				try
				{
					search.Show();
					Get<ComboBox>(search, "uddiServerURL").Text = registry;
					Get<TextBox>(search, "name").Text = "Fabrikam";
					Get<Button>(search, "search").PerformClick();
					// The user clicks the business, then Right expands it, moves to its service and expands that.
					TreeView results = Get<TreeView>(search, "searchResults");
					Pick(results, results.Nodes[0]);
					for (int i = 0; i < 3; i++)
						Ui.Call(results, "OnKeyDown", new KeyEventArgs(Keys.Right));
					Assert.Equal("Orders", results.SelectedNode.Text);
					Pick(results, Find(results.Nodes, url));
					Get<Button>(search, "use").PerformClick();
					Assert.Equal(url, search.WsdlUrl);
				}
				finally
				{
					UrlHistory(history);
				}
			}
		}

		/// <summary>Clicks a node of the tree with the mouse.</summary>
		static void Pick(TreeView tree, TreeNode node)
		{
			// Offsetting by 2 pixels puts the click inside the node's bounds, so the tree
			// hit-tests it as that node.
			MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0);
			Ui.Call(tree, "OnMouseDown", click);
			Ui.Call(tree, "OnMouseUp", click);
		}

		[Fact]
		public void PublishingFromALibraryTakesOnlyTheOperationsChosenInIt()
		{
			string rule = ServiceFixture.Unique("Lib"), libraryName = ServiceFixture.Unique("Library");
			int library = (int) Ui.Get(Service("createWsdlLibrary", "name", libraryName), "ID");
			// ID and ongoingImportID of -1 make this a new upload, into the library just made
			// rather than into a policy.
			Service("uploadWsdl", "ID", -1, "ongoingImportID", -1, "targetLibraryID", library, "name", "Calculator",
				"source", File.ReadAllBytes(ServiceFixture.Sample("Calculator.wsdl")), "sourceName", "Calculator.wsdl");
			using (new Ui(dialog =>
			{
				SelectLibrary select = dialog as SelectLibrary;
				if (select == null)
					return false;
				Get<ComboBox>(select, "library").SelectedItem = libraryName;
				// Checking only Add means the ACL page must list Add and nothing else.
				Find(Get<TreeView>(select, "operations").Nodes, "Add").Checked = true;
				Ui.Click(select, "okBtn_Click");
				return true;
			}))
			using (PublishWebServiceForm form = Open(false, false, false, -1))
			{
				try
				{
					Welcome(form, rule);
					Press(form, "next");
					Get<RadioButton>(form, "library").Checked = true;
					Ui.Click(form, "librarySelect_Click");
					Assert.Equal(libraryName, Get<TextBox>(form, "wsdlLibrary").Text);
					Press(form, "next");
					AssertPage(form, "aclPage");
					Assert.Equal(new[] { "Add" }, Get<GlacialList>(form, "listOperationsGlacial").Items.Cast<GLItem>().Select(i => i.SubItems[0].Text).ToArray());
				}
				finally
				{
					Delete(rule);
					fixture.Config.deleteWsdlLibrary(library);
				}
			}
		}

		[Fact]
		public void AnUploadThatNeedsAnImportedSchemaAsksForItAndGoesOn()
		{
			string rule = ServiceFixture.Unique("Quote"), asked = null;
			using (new Ui(dialog =>
			{
				AdditionalWsdlFile additional = dialog as AdditionalWsdlFile;
				if (additional == null)
					return false;
				// The dialog names the schema the WSDL imports, which is what gets asked for.
				asked = additional.wsdlName.Text;
				Get<TextBox>(additional, "wsdlLocalLocation").Text = ServiceFixture.Sample("StockQuoteTypes.xsd");
				Ui.Click(additional, "okBtn_Click");
				return true;
			}))
			using (PublishWebServiceForm form = Open(false, false, false, -1))
			{
				try
				{
					Welcome(form, rule);
					Press(form, "next");
					Upload(form, "StockQuote.wsdl");
					Assert.Equal("StockQuoteTypes.xsd", asked);
					AssertPage(form, "aclPage");
					int id = PolicyId(rule);
					Assert.NotNull(Row(form, "listOperationsGlacial", "GetLastTradePrice"));
					Assert.Equal(new[] { "StockQuote.wsdl", "StockQuoteTypes.xsd" },
						fixture.Config.getWsdlPolicy(id).docs.Select(d => d.name).OrderBy(n => n).ToArray());
				}
				finally
				{
					Delete(rule);
				}
			}
		}

		[Fact]
		public void TheImportedSchemaDialogIsDisposedOnceItsFileIsRead()
		{
			// The error shown over the dialog becomes a form the dialog owns. Left undisposed, the dialog would be laid
			// out from a finalizer once both are garbage, with fonts that may be finalized already, killing the process.
			string rule = ServiceFixture.Unique("Quote");
			AdditionalWsdlFile asked = null;
			Answers answers = new Answers().On<AdditionalWsdlFile>(file =>
			{
				asked = file;
				// OK is pressed first with the location empty, so that an error is shown over the
				// dialog before the real file is given.
				Ui.Click(file, "okBtn_Click");
				Get<TextBox>(file, "wsdlLocalLocation").Text = ServiceFixture.Sample("StockQuoteTypes.xsd");
				Ui.Click(file, "okBtn_Click");
			});
			using (Ui ui = new Ui(answers.Answer))
			using (PublishWebServiceForm form = Open(false, false, false, -1))
			{
				try
				{
					Welcome(form, rule);
					Press(form, "next");
					Upload(form, "StockQuote.wsdl");
					Assert.StartsWith("The local file location is empty", ui.AllMessages);
					AssertPage(form, "aclPage");
					// The dialog must be disposed by the time the wizard has moved on, or the
					// finalizer problem described above can occur.
					Assert.True(asked.IsDisposed);
				}
				finally
				{
					Delete(rule);
				}
			}
		}

		[Fact]
		public void AdvancedSettingsChangedInThePolicyPropertiesReachTheRules()
		{
			string rule = ServiceFixture.Unique("Advanced");
			bool edited = false;
			Exception failure = null;
			using (new Ui(dialog =>
			{
				if (dialog is EditPortSettings)
				{
					Get<ComboBox>(dialog, "WebListenersComboBox").SelectedItem = "SSL Listener";
					Ui.Click(dialog, "PortSettingsOKButton_Click");
				}
				else if (dialog is WsdlPolicyProperties && !edited)
				{
					// Posted, so that the port settings dialog opens outside this answer and is answered in turn; a
					// failure closes the dialog, to be reported once it has returned.
					edited = true;
					dialog.BeginInvoke((MethodInvoker) delegate
					{
						try
						{
							Ui.Click(dialog, "EditPortSettingsMenuItem_Click");
							Ui.Click(dialog, "btnOk_Click");
						}
						catch (Exception e)
						{
							failure = e;
							dialog.Close();
						}
					});
				}
				// Both dialogs count as answered, the properties one even though its work is
				// posted.
				return dialog is EditPortSettings || dialog is WsdlPolicyProperties;
			}))
			using (PublishWebServiceForm form = Open(false, false, false, -1))
			{
				try
				{
					Welcome(form, rule);
					Press(form, "next");
					Upload(form, "Calculator.wsdl");
					int id = PolicyId(rule);
					Press(form, "next");
					PublicNames(form, "calc.example.com", "");
					Listeners(form, "HTTP Listener");
					Ui.Click(form, "changeAdvanceSettings_Click");
					Assert.True(edited);
					Assert.Null(failure);
					Press(form, "next");
					Press(form, "finish");
					Assert.Equal(DialogResult.OK, form.DialogResult);
					Assert.Equal("SSL Listener", Utility.FpcArray.ArrayPolicy.PolicyRules.Item(rule + "-CalculatorSoap").WebPublishingProperties.WebListenerUsed.Name);
					Assert.Equal("SSL Listener", Utility.GetWebListenerName(id, fixture.Config.getWsdlPolicy(id).services[0].ports[0].ID));
				}
				finally
				{
					Delete(rule);
				}
			}
		}

		[Fact]
		public void RepairRebuildsTheMissingFirewallRulesFromTheStoredSettings()
		{
			string rule = ServiceFixture.Unique("Repair");
			using (new Ui())
			{
				// A deny rule with the secureClients option, so repair has non-default settings to
				// restore.
				int id = Publish(rule, "SSL Listener", "denyAction", "secureClients");
				try
				{
					string oldGuid = Utility.GetFirewallPolicyGuidArray(id).Single();
					// Removing the firewall rule leaves the stored policy and guid behind, which
					// is the state repair rebuilds from.
					Utility.FpcArray.ArrayPolicy.PolicyRules.Remove(rule + "-CalculatorSoap");
					using (PublishWebServiceForm form = Open(Utility.IsWsdlPolicySecure(id), false, true, id))
					{
						Assert.Equal(rule, Get<TextBox>(form, "ruleName").Text);
						Assert.True(Get<TextBox>(form, "ruleName").ReadOnly);
						Press(form, "next");
						Assert.True(Get<RadioButton>(form, "denyAction").Checked);
						Press(form, "next");
						Assert.True(Get<RadioButton>(form, "secureClients").Checked);
						Press(form, "next");
						AssertPage(form, "publicNamePage");
						// Back from the public name page lands on the secure option page, so
						// repair skips the WSDL and ACL pages.
						Press(form, "back");
						AssertPage(form, "secureOptionPage");
						Press(form, "next");
						Press(form, "next");
						AssertPage(form, "webListenerPage");
						Press(form, "next");
						Press(form, "next");
						Press(form, "finish");
						Assert.Equal(DialogResult.OK, form.DialogResult);
					}
					FPCPolicyRule fpcRule = Utility.FpcArray.ArrayPolicy.PolicyRules.Item(rule + "-CalculatorSoap");
					FPCWebPublishingProperties web = fpcRule.WebPublishingProperties;
					// secureClients keeps the back end port as the HTTP redirect port and does not
					// require a secure channel.
					Assert.Equal(new object[] { FpcPolicyRuleActions.FpcActionDeny, "SSL Listener", 8081, FpcSSLRequireSecureChannelMode.FpcSSLRequireSecureChannelModeOff },
						new object[] { fpcRule.Action, web.WebListenerUsed.Name, web.HTTPRedirectPort, web.SSLRequireSecureChannel });
					Assert.Equal(new[] { "calc.example.com" }, web.PublicNames.Items);
					Assert.Equal(new[] { fpcRule.PersistentName }, Utility.GetFirewallPolicyGuidArray(id));
					// Repair makes a new rule, so its guid differs from the removed one and
					// replaces it in the stored list.
					Assert.NotEqual(oldGuid, fpcRule.PersistentName);
					Assert.Equal(1, Utility.GetWsdlPolicySecureOption(id));
				}
				finally
				{
					Delete(rule);
				}
			}
		}

		[Fact]
		public void UpgradeReplacesThePolicyWsdlAndRebuildsItsRules()
		{
			string rule = ServiceFixture.Unique("Upgrade");
			string upgraded = Path.Combine(fixture.Folder, rule + ".wsdl");
			// Moving the back end to another host and port shows whether the rebuilt rule follows
			// the new WSDL.
			File.WriteAllText(upgraded, File.ReadAllText(ServiceFixture.Sample("Calculator.wsdl")).Replace("localhost:8081", "backend.example.com:8090"));
			using (new Ui())
			{
				int id = Publish(rule, "HTTP Listener", "denyAction", null);
				try
				{
					using (PublishWebServiceForm form = Open(false, true, false, id))
					{
						Assert.Equal(rule, Get<TextBox>(form, "ruleName").Text);
						Assert.True(Get<TextBox>(form, "ruleName").ReadOnly);
						Press(form, "next");
						Assert.True(Get<RadioButton>(form, "denyAction").Checked);
						Press(form, "next");
						Upload(form, upgraded);
						AssertPage(form, "aclPage");
						// The old rules are removed as soon as the upgrade upload succeeds, before
						// Finish.
						Assert.Empty(Utility.GetFirewallPolicyGuidArray(id));
						// ACL, public name, listener and advanced pages are passed with their
						// stored values.
						for (int page = 0; page < 4; page++)
							Press(form, "next");
						AssertPage(form, "finishPage");
						Press(form, "finish");
						Assert.Equal(DialogResult.OK, form.DialogResult);
					}
					var port = fixture.Config.getWsdlPolicy(id).services[0].ports.Single();
					Assert.Equal("http://backend.example.com:8090/calculator/Calculator.asmx", port.physicalUri);
					FPCPolicyRule fpcRule = Utility.FpcArray.ArrayPolicy.PolicyRules.Item(rule + "-CalculatorSoap");
					Assert.Equal(new object[] { FpcPolicyRuleActions.FpcActionDeny, "backend.example.com", 8090, "HTTP Listener" },
						new object[] { fpcRule.Action, fpcRule.WebPublishingProperties.WebSite, fpcRule.WebPublishingProperties.HTTPRedirectPort, fpcRule.WebPublishingProperties.WebListenerUsed.Name });
					Assert.Equal(new[] { fpcRule.PersistentName }, Utility.GetFirewallPolicyGuidArray(id));
				}
				finally
				{
					Delete(rule);
				}
			}
		}

		[Fact]
		public void CancelRemovesThePolicyUploadedByTheWizard()
		{
			string rule = ServiceFixture.Unique("Cancel");
			using (new Ui())
			using (PublishWebServiceForm form = Open(false, false, false, -1))
			{
				Welcome(form, rule);
				Press(form, "next");
				Upload(form, "Calculator.wsdl");
				int id = PolicyId(rule);
				Press(form, "cancel");
				Assert.Equal(DialogResult.Cancel, form.DialogResult);
				Assert.DoesNotContain(fixture.Config.getWsdlPolicies(), p => p.ID == id);
			}
		}

		[Fact]
		public void AFinishThatCannotReadTheBackEndPortStaysOpenAndRemovesTheUploadedPolicy()
		{
			string calculator = File.ReadAllText(ServiceFixture.Sample("Calculator.wsdl"));
			// In the second WSDL the good port comes first, so its rule is made before the bad one stops the finish.
			string badPort = "    <port name=\"CalculatorSoap2\" binding=\"tns:CalculatorSoapBinding\">\n"
				+ "      <soap:address location=\"http://localhost:port/calculator/Calculator.asmx\"/>\n    </port>\n";
			// In the first text the only port is unreadable; in the second a good port is followed
			// by the unreadable one.
			foreach (string text in new[] { calculator.Replace("localhost:8081", "localhost:port"), calculator.Replace("  </service>", badPort + "  </service>") })
			{
				string rule = ServiceFixture.Unique("BadPort");
				string wsdl = Path.Combine(fixture.Folder, rule + ".wsdl");
				File.WriteAllText(wsdl, text);
				Finish(rule, wsdl);
			}
		}

		void Finish(string rule, string wsdl)
		{
			using (Ui ui = new Ui())
			using (PublishWebServiceForm form = Open(false, false, false, -1))
			{
				Welcome(form, rule);
				Press(form, "next");
				Upload(form, wsdl);
				int id = PolicyId(rule);
				Press(form, "next");
				PublicNames(form, "calc.example.com", "");
				Listeners(form, "HTTP Listener");
				Press(form, "next");
				Press(form, "finish");
				// The wizard stays on the finish page instead of closing.
				AssertPage(form, "finishPage");
				Assert.NotEqual(DialogResult.OK, form.DialogResult);
				Assert.StartsWith("Could not get the host and port components from physical URI.", ui.AllMessages);
				Assert.DoesNotContain(fixture.Config.getWsdlPolicies(), p => p.ID == id);
				// No rule under this name may be left, including one made for a good port before
				// the failure.
				Assert.DoesNotContain(Utility.FpcArray.ArrayPolicy.PolicyRules.Items, r => r.Name.StartsWith(rule));
			}
		}

		[Fact]
		public void WelcomePageTakesOnlyRuleNamesOfFiveToThirtyTwoCharactersWithoutSpaces()
		{
			using (Ui ui = new Ui())
			using (PublishWebServiceForm form = Open(false, false, false, -1))
			{
				// An empty name and one with a space give the same message; "abcd" is 4 characters
				// and the last is 33.
				foreach (string name in new[] { "", "two words", "abcd", new string('x', 33) })
				{
					Welcome(form, name);
					AssertPage(form, "welcomePage");
				}
				Assert.Equal(new[] { "The rule name is empty or invalid. Please provide a valid rule name.",
					"The rule name is empty or invalid. Please provide a valid rule name.",
					"The rule name should be at least 5 characters in length.",
					"The rule name should be less than 33 characters in length." }, ui.Messages.Cast<string>().ToArray());
				Welcome(form, "  abcde  ");
				AssertPage(form, "ruleActionPage");
				// The name is trimmed, so "  abcde  " is taken as the 5 characters "abcde".
				Assert.Equal("abcde", Get<TextBox>(form, "ruleName").Text);
			}
		}

		[Fact]
		public void ATakenRuleNameGetsTheFirstFreeNumberAndTheTakenRuleStays()
		{
			string rule = ServiceFixture.Unique("Taken");
			FPCPolicyRules rules = Utility.FpcArray.ArrayPolicy.PolicyRules;
			// A rule already holding the name the wizard would give, so it has to pick
			// "-CalculatorSoap 1" instead.
			FPCPolicyRule taken = rules.AddWebPublishingRule(rule + "-CalculatorSoap");
			taken.Description = "made by the firewall's console";
			using (new Ui())
			{
				int id = Publish(rule, "HTTP Listener", "allowAction", null);
				try
				{
					Assert.Equal("made by the firewall's console", rules.Item(rule + "-CalculatorSoap").Description);
					FPCPolicyRule added = rules.Item(rule + "-CalculatorSoap 1");
					Assert.Equal(new[] { added.PersistentName }, Utility.GetFirewallPolicyGuidArray(id));
				}
				finally
				{
					Delete(rule);
					// Delete removes only the rules listed for the policy, so the rule made here
					// is removed separately.
					rules.Remove(rule + "-CalculatorSoap");
				}
			}
		}

		[Fact]
		public void BackFromTheAclPageDeletesTheUploadedPolicySoNextUploadsItAgain()
		{
			string rule = ServiceFixture.Unique("Back");
			using (Ui ui = new Ui())
			using (PublishWebServiceForm form = Open(false, false, false, -1))
			{
				Welcome(form, rule);
				Press(form, "next");
				Upload(form, "Calculator.wsdl");
				int first = PolicyId(rule);
				// Back from the ACL page deletes the uploaded policy, so the two Nexts below
				// upload under the same name without a "Name already exists" message.
				Press(form, "back");
				AssertPage(form, "wsdlPage");
				Assert.DoesNotContain(fixture.Config.getWsdlPolicies(), p => p.ID == first);
				Press(form, "back");
				AssertPage(form, "ruleActionPage");
				Press(form, "next");
				Press(form, "next");
				AssertPage(form, "aclPage");
				Assert.Empty(ui.Messages);
				Delete(rule);
			}
		}

		[Fact]
		public void PagesKeepTheWizardUntilTheirInputIsGiven()
		{
			string rule = ServiceFixture.Unique("Needs");
			using (Ui ui = new Ui(dialog =>
			{
				if (!(dialog is AdditionalWsdlFile))
					return false;
				// Cancelling the schema request makes the StockQuote upload fail with the
				// "required information" message.
				dialog.DialogResult = DialogResult.Cancel;
				return true;
			}))
			using (PublishWebServiceForm form = Open(false, false, false, -1))
			{
				try
				{
					Welcome(form, rule);
					Press(form, "next");
					Upload(form, "");
					Upload(form, "NoSuch.wsdl");
					Upload(form, "StockQuote.wsdl");
					// A policy already holding the rule name makes the next upload fail with "Name
					// already exists"; it is deleted afterwards so a later upload can succeed.
					int taken = (int) Ui.Get(Service("uploadWsdl", "ID", -1, "ongoingImportID", -1, "targetLibraryID", -1, "name", rule,
						"source", File.ReadAllBytes(ServiceFixture.Sample("Calculator.wsdl")), "sourceName", "Calculator.wsdl"), "ID");
					Upload(form, "Calculator.wsdl");
					AssertPage(form, "wsdlPage");
					fixture.Config.deleteWsdlPolicy(taken);
					Upload(form, "Calculator.wsdl");
					Press(form, "next");
					// Next on the public name page with no names set stays there and shows the
					// public name message.
					Press(form, "next");
					AssertPage(form, "publicNamePage");
					PublicNames(form, "calc.example.com", "");
					// Next with no listener chosen stays on the listener page.
					Press(form, "next");
					AssertPage(form, "webListenerPage");
					Assert.Equal(new[] { "The local file location is empty or invalid. Please provide a valid local file location.",
						"Specified file does not exist.", "You have not provided the required information. The wizard cannot continue.",
						"Name already exists",
						"Set valid public domain or IP for port 'CalculatorSoap'", "Select a web listener to associate with port 'CalculatorSoap'." },
						ui.Messages.Cast<string>().Select(m => m.Split('\n')[0]).ToArray());
				}
				finally
				{
					Delete(rule);
				}
			}
		}

		static PublishWebServiceForm Open(bool secure, bool upgrade, bool repair, int ruleId)
		{
			PublishWebServiceForm form = new PublishWebServiceForm();
			form.SecurePublish = secure;
			form.UpgradeMode = upgrade;
			form.RepairMode = repair;
			form.RuleId = ruleId;
			form.Show();
			// Pumping messages once lets the form finish loading and showing before the test
			// drives it.
			Application.DoEvents();
			return form;
		}

		/// <summary>Walks a new publish of Calculator.wsdl through every page: action, secure option (none for a plain publish), listener.</summary>
		int Publish(string rule, string listener, string action, string secureOption)
		{
			using (PublishWebServiceForm form = Open(secureOption != null, false, false, -1))
			{
				Welcome(form, rule);
				Get<RadioButton>(form, action).Checked = true;
				Press(form, "next");
				if (secureOption != null)
				{
					Get<RadioButton>(form, secureOption).Checked = true;
					Press(form, "next");
				}
				Upload(form, "Calculator.wsdl");
				Press(form, "next");
				PublicNames(form, "calc.example.com", "");
				Listeners(form, listener);
				Press(form, "next");
				Press(form, "finish");
				Assert.Equal(DialogResult.OK, form.DialogResult);
			}
			return PolicyId(rule);
		}

		static void Welcome(Form form, string rule)
		{
			Get<TextBox>(form, "ruleName").Text = rule;
			Get<TextBox>(form, "description").Text = "published by " + rule;
			Press(form, "next");
		}

		static void Upload(Form form, string sample)
		{
			// An empty text stays empty so the empty-location check is hit; rooted paths are used
			// as given, other names are taken from the samples.
			Get<TextBox>(form, "wsdlLocalLocation").Text = sample.Length == 0 || Path.IsPathRooted(sample) ? sample : ServiceFixture.Sample(sample);
			Press(form, "next");
		}

		/// <summary>Sets each port's public name and folder in the port settings popup, then presses Next.</summary>
		static void PublicNames(Form form, string publicName, string folder)
		{
			AssertPage(form, "publicNamePage");
			ListView ports = Get<ListView>(form, "portList");
			foreach (ListViewItem item in ports.Items)
			{
				// Only this port is left selected, so the click opens the settings popup for it.
				ports.SelectedItems.Clear();
				item.Selected = true;
				Ui.Click(form, "portList_Click");
				PortSettingsForm popup = Get<PortSettingsForm>(form, "portSettingsForm");
				popup.portSettingsControl.publicNameOrIp.Text = publicName;
				popup.portSettingsControl.folder.Text = folder;
				Ui.Click(popup, "btnOk_Click");
			}
			Press(form, "next");
		}

		static void Listeners(Form form, string listener)
		{
			AssertPage(form, "webListenerPage");
			foreach (GLItem item in Get<GlacialList>(form, "portListForWebListener").Items)
			{
				ComboBox combo = (ComboBox) item.SubItems[1].Control;
				// First throws if the listener is not offered, failing the test at this port.
				combo.SelectedItem = combo.Items.Cast<object>().First(i => i.ToString() == listener);
			}
			Press(form, "next");
		}

		static void Press(Form form, string button)
		{
			// Each wizard button has a handler named after it, such as nextButton_Click.
			Ui.Click(Get<WizardForm>(form, "mainWizardForm"), button + "Button_Click");
		}

		static void AssertPage(Form form, string page)
		{
			WizardForm wizard = Get<WizardForm>(form, "mainWizardForm");
			Assert.Equal(page, wizard.Pages[wizard.PageIndex].Name);
		}

		static GLItem Row(Form form, string list, string name)
		{
			return Get<GlacialList>(form, list).Items.Cast<GLItem>().SingleOrDefault(i => i.SubItems[0].Text == name);
		}

		static TreeNode Find(TreeNodeCollection nodes, string text)
		{
			// Searches depth first, each node before its children; returns null when no node has
			// the text.
			return nodes.Cast<TreeNode>().Select(n => n.Text == text ? n : Find(n.Nodes, text)).FirstOrDefault(n => n != null);
		}

		static T Get<T>(object target, string field)
		{
			return Ui.Get<T>(target, field);
		}

		int PolicyId(string rule)
		{
			// Single throws when no policy or more than one has the name, so each rule name must
			// be unique.
			return fixture.Config.getWsdlPolicies().Single(p => p.name == rule).ID;
		}

		/// <summary>Calls the service with an argument of the type it takes, whose fields are set from name, value pairs.</summary>
		object Service(string method, params object[] fields)
		{
			// The argument's type is the first parameter of the named XWallConfig method; fields
			// come in name, value pairs, and an odd count throws.
			object argument = Activator.CreateInstance(typeof(XWallConfig).GetMethod(method).GetParameters()[0].ParameterType);
			for (int i = 0; i < fields.Length; i += 2)
				Ui.Set(argument, (string) fields[i], fields[i + 1]);
			return Ui.Call(fixture.Config, method, argument);
		}

		/// <summary>Removes the policies made under a rule name, with their rules and Maps entries, as the policy list's Delete does.</summary>
		void Delete(string rule)
		{
			foreach (var policy in fixture.Config.getWsdlPolicies().Where(p => p.name == rule))
				Utility.DeleteWsdlPolicy(policy.ID);
		}

		/// <summary>Reads the UDDI URL history; given an earlier reading, puts it back.</summary>
		static string[] UrlHistory(string[] restore)
		{
			// CreateSubKey also opens the key when it is missing, so the first reading gives an
			// empty history.
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Constant.REG_UDDI_PATH))
			{
				if (restore == null)
					return key.GetValueNames().SelectMany(n => new[] { n, (string) key.GetValue(n) }).ToArray();
				// Every value is cleared first, so names added during the test are gone after the
				// restore.
				foreach (string name in key.GetValueNames())
					key.DeleteValue(name);
				for (int i = 0; i < restore.Length; i += 2)
					key.SetValue(restore[i], restore[i + 1]);
				return restore;
			}
		}
	}
}
