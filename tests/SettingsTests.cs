/*
 * Drives the settings, error template, WS-I and export/import forms the way a user would, through
 * Ui: controls are set by name, click handlers are invoked, and message boxes are captured.
 * Results are checked in three places: the registry under the config key, the service through the
 * fixture's XWallConfig proxy, and Utility's firewall array. All tests share the one running
 * service of the Service collection. So each test puts back what it changes, in a finally block or
 * by deleting what it made. PublishedPolicy also clears every WSDL policy first, so an export
 * holds only that test's policy.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin;
using DorlaZa.Server.Partner.Isa.Admin.ConfigManagement;
using DorlaZa.Server.Partner.Isa.Admin.General;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl.Wsi;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using FPCLib;
using GlacialComponents.Controls;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Xunit;

namespace DorlaZa.Tests
{
	/// <summary>
	/// The global settings (filter settings, reporting, error templates, WS-I WSDL tests) and the configuration
	/// export and import. RefreshAll has nothing behind its licence check to test.
	/// </summary>
	[Collection("Service")]
	public class SettingsTests
	{
		/// <summary>
		/// EventGuid is expected on both the event definition and the alert that refers to it. It
		/// is also looked for in alert.xml and event.xml of an export.
		/// </summary>
		const string Alert = Constant.ALERT_NAME, Event = Constant.EVENT_NAME, EventGuid = "{F27F2B31-E770-47f8-96E5-13B3D52D2F0E}";
		ServiceFixture fixture;

		public SettingsTests(ServiceFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>
		/// Reads one value of the config key. The key is used without a null check, so it must
		/// exist; a value that is not set reads as null.
		/// </summary>
		static object Setting(string name)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Constant.REG_CONFIG_PATH))
				return key.GetValue(name);
		}

		/// <summary>Puts back the settings a test changed, in the service (reporting) and in the registry.</summary>
		void Restore(Utility.FilterSettings before)
		{
			// Reporting is also held by the service, so it goes back through the proxy as well as
			// through SaveFilterSettings.
			fixture.Config.configureReporting(before.reporting);
			Utility.SaveFilterSettings(before);
		}

		/// <summary>
		/// Selects and focuses the first row with this text, so handlers that act on the selection
		/// see it. Gives null when no row matches, which the tests use to prove a deletion.
		/// </summary>
		static ListViewItem Select(ListView list, string name)
		{
			ListViewItem row = list.Items.Cast<ListViewItem>().FirstOrDefault(item => item.Text == name);
			if (row != null)
				row.Selected = row.Focused = true;
			return row;
		}

		[Fact]
		public void FilterSettingsAreWrittenToTheRegistryAndTheFirewallAlertIsCreated()
		{
			// The current settings let each field be set to its opposite and be put back in
			// finally.
			Utility.FilterSettings before = Utility.GetFilterSettings();
			// With the alert and event removed, the OK handler has to create them, and the last
			// asserts check that it did.
			Utility.FpcArray.Alerts.Remove(Alert);
			Utility.FpcArray.RuleElements.EventDefinitions.Remove(Event);
			string smtp = ServiceFixture.Unique("smtp"), from = ServiceFixture.Unique("from"), to = ServiceFixture.Unique("to");
			// Picks a level other than the current one: 1 becomes 0, and any other value becomes
			// 1.
			int level = before.logLevel == 1 ? 0 : 1;
			EditFilterSettings form = new EditFilterSettings();
			try
			{
				using (Ui ui = new Ui())
				{
					form.Show();
					Assert.Equal(fixture.ListenerPort + "/" + fixture.ConfigPort,
						Ui.Get<TextBox>(form, "listenerPortTextBox").Text + "/" + Ui.Get<TextBox>(form, "configPortTextBox").Text);
					Ui.Get<CheckBox>(form, "PassThroughCheckBox").Checked = !before.passThrough;
					Ui.Get<CheckBox>(form, "BlockAllCheckBox").Checked = !before.blockAll;
					Ui.Get<ComboBox>(form, "LogLevelComboBox").SelectedIndex = level;
					Ui.Get<TextBox>(form, "SMTPServerTextBox").Text = smtp;
					Ui.Get<TextBox>(form, "FromAddressTextBox").Text = from;
					Ui.Get<TextBox>(form, "ToAddressTextBox").Text = to;
					Ui.Get<CheckBox>(form, "EnableReportingCheckBox").Checked = !before.reporting;
					// A save that succeeds shows no message and disposes the form.
					Ui.Click(form, "EditFilterSettingsOKButton_Click");
					Assert.Equal("", ui.AllMessages);
				}
				Assert.True(form.IsDisposed);
				// Booleans are stored as "True"/"False" strings, while ports and level are
				// numbers, so the expected array mixes types. Select(Setting) reads the names in
				// this same order.
				Assert.Equal(new object[] { fixture.ListenerPort, fixture.ConfigPort, (!before.passThrough).ToString(), (!before.blockAll).ToString(), level, smtp, from, to, (!before.reporting).ToString() },
					new[] { "Listener Port", "Config Port", "Pass Through", "Block All", "Log Level", "SMTP Server", "From Address", "To Address", "Reporting" }.Select(Setting));
				FPCAlert alert = Utility.FpcArray.Alerts.Item(Alert);
				// The alert created by the form has exactly one action: the mail action, with the
				// form's server and addresses, enabled.
				FPCAlertAction mail = alert.Actions.Items.Single();
				Assert.Equal(new object[] { EventGuid, true, smtp, from, to, true }, new object[] { alert.EventGuid, alert.Enabled, mail.SmtpServer, mail.From, mail.To, mail.Enabled });
				Assert.Equal(EventGuid, Utility.FpcArray.RuleElements.EventDefinitions.Item(Event).Guid);
			}
			finally
			{
				Restore(before);
			}
		}

		/// <summary>The alert and event of the firewall, made as EditFilterSettings makes them when they are missing.</summary>
		static void MakeAlertAndEvent()
		{
			FPCArray fpc = Utility.FpcArray;
			// Passed by ref as the third argument of Add, left null.
			object unspecified = null;
			// Each item is added only when no item of that name exists, so repeated calls from
			// several tests never duplicate it. Each item is saved at once.
			if (!fpc.RuleElements.EventDefinitions.Items.Exists(item => item.Name == Event))
				fpc.RuleElements.EventDefinitions.Add(Event, EventGuid, ref unspecified).Save(true, true);
			if (!fpc.Alerts.Items.Exists(item => item.Name == Alert))
			{
				FPCAlert alert = fpc.Alerts.Add(Alert, EventGuid, string.Empty, -1);
				// The mail action starts with empty server and addresses for the settings form to
				// fill.
				alert.Actions.SetSendMail(Alert + " Action", "", "", "", string.Empty).Enabled = true;
				alert.Save(true, true);
			}
		}

		[Fact]
		public void FilterSettingsRefuseAnEmptyPortAndRewriteOnlyTheMailOfTheExistingAlert()
		{
			// With the alert already there, the OK handler must rewrite its mail action and must
			// not add a second alert.
			MakeAlertAndEvent();
			Utility.FilterSettings before = Utility.GetFilterSettings();
			string smtp = ServiceFixture.Unique("smtp");
			EditFilterSettings form = new EditFilterSettings();
			try
			{
				using (Ui ui = new Ui())
				{
					form.Show();
					TextBox port = Ui.Get<TextBox>(form, "listenerPortTextBox");
					Ui.Get<TextBox>(form, "SMTPServerTextBox").Text = smtp;
					// An empty listener port makes the whole save be refused. The message is
					// shown, the SMTP server is not written, and the form stays open.
					port.Text = "";
					Ui.Click(form, "EditFilterSettingsOKButton_Click");
					Assert.Equal("Please enter all the essential fields and\nmake sure that all the values are entered in correct format", ui.AllMessages);
					// An SMTP server that is not set reads as null and is compared as empty.
					Assert.Equal(before.smtpServer, Setting("SMTP Server") ?? "");
					Assert.False(form.IsDisposed);

					// Once the port is back, the same click saves and closes the form.
					port.Text = fixture.ListenerPort.ToString();
					Ui.Click(form, "EditFilterSettingsOKButton_Click");
				}
				Assert.Equal(smtp, Setting("SMTP Server"));
				Assert.Equal(1, Utility.FpcArray.Alerts.Items.Count(item => item.Name == Alert));
				Assert.Equal(smtp, Utility.FpcArray.Alerts.Item(Alert).Actions.Items.Single().SmtpServer);
			}
			finally
			{
				Restore(before);
			}
		}

		[Fact]
		public void FilterSettingsTakeThePortsFromTheServiceAndDropTheCachedProxyOnlyWhenTheConfigPortChanges()
		{
			// The cached proxy is kept so its identity can be compared after each save.
			XWallConfig cached = Utility.XWConfig;
			using (Ui ui = new Ui())
			{
				Utility.FilterSettings settings = Utility.GetFilterSettings();
				try
				{
					// A listener port of 1 written to the registry must not show up.
					// GetFilterSettings still gives the fixture's port, which the service holds.
					using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Constant.REG_CONFIG_PATH))
						key.SetValue("Listener Port", 1);
					Assert.Equal(fixture.ListenerPort, Utility.GetFilterSettings().listenerPort);

					// A save with the config port unchanged keeps the same cached proxy.
					Utility.SaveFilterSettings(settings);
					Assert.Same(cached, Utility.XWConfig);

					// A free port as the new config port: the save must drop the cached proxy. The
					// service must then answer on that port and report it as its config port.
					settings.configPort = ServiceFixture.FreePort();
					Utility.SaveFilterSettings(settings);
					Assert.NotSame(cached, Utility.XWConfig);
					Assert.Equal(settings.configPort, Utility.GetConfigPort());
					Assert.Equal(settings.configPort, Utility.XWConfig.getFilterSettings().configPort);
				}
				finally
				{
					// Moves the service back to the fixture's port whatever happened, since every
					// other test connects there. The last assert checks that it answers there
					// again.
					settings.configPort = fixture.ConfigPort;
					Utility.SaveFilterSettings(settings);
				}
				Assert.Equal("", ui.AllMessages);
			}
			Assert.Equal(fixture.ConfigPort, fixture.Config.getFilterSettings().configPort);
		}

		[Fact]
		public void ReportingIsSwitchedOnAndOffAndReadBack()
		{
			InterfaceController controller = new InterfaceController();
			using (Ui ui = new Ui())
			{
				// Flips reporting and then sets it back. Each time it checks the controller's
				// answer, and once it checks the registry string.
				bool before = controller.IsReportingEnabled();
				controller.EnableReporting(!before);
				Assert.Equal(!before, controller.IsReportingEnabled());
				Assert.Equal((!before).ToString(), Setting("Reporting"));
				controller.EnableReporting(before);
				Assert.Equal(before, controller.IsReportingEnabled());
				Assert.Equal("", ui.AllMessages);
			}
		}

		[Fact]
		public void ErrorTemplateIsCreatedEditedAndDeletedFromTheList()
		{
			// shownFormat is filled inside the edit dialog handler and checked after the Ui scope
			// ends.
			string name = ServiceFixture.Unique("Tpl"), shownFormat = null;
			// These handlers run on the dialogs the list opens: each fills its dialog, clicks OK
			// and closes it.
			Answers answers = new Answers()
				.On<CreateErrorTemplate>(create =>
				{
					Ui.Get<TextBox>(create, "ErrorTemplateNameTextBox").Text = name;
					Ui.Get<TextBox>(create, "HttpErrorCodeTextBox").Text = "503";
					Ui.Get<RichTextBox>(create, "ErrorTemplateFormatTextBox").Text = "<p>busy</p>";
					Ui.Click(create, "CreateErrorTemplateOKButton_Click");
					create.Close();
				})
				.On<EditErrorTemplate>(edit =>
				{
					shownFormat = Ui.Get<RichTextBox>(edit, "ErrorTemplateFormatTextBox").Text;
					Ui.Get<TextBox>(edit, "HttpErrorCodeTextBox").Text = "504";
					Ui.Click(edit, "EditErrorTemplateOKButton_Click");
					edit.Close();
				});
			ErrorTemplatesList form = new ErrorTemplatesList();
			form.Show();
			ListView list = Ui.Get<ListView>(form, "ErrorTemplatesListView");
			using (Ui ui = new Ui(answers.Answer))
			{
				// Yes answers the delete confirmation, the only message expected.
				ui.Reply = DialogResult.Yes;
				Ui.Click(form, "IDPTabCreateButton_Click");
				// Create adds the row. Selecting it lets the edit menu item open
				// EditErrorTemplate, which shows the saved format and then saves code 504.
				Select(list, name);
				Ui.Click(form, "ErrorTemplatesEditDetailsMenuItem_Click");
				Assert.Equal(504, fixture.Config.getErrorTemplate(name).errorCode);

				Select(list, name);
				Ui.Click(form, "IDPTabDeleteButton_Click");
				Assert.Equal("Are you sure you want to delete the selected Error Template(s) ?", ui.AllMessages);
			}
			Assert.Equal("<p>busy</p>", shownFormat);
			// After the delete, the row is gone from the list and the name is gone from the
			// service.
			Assert.Null(Select(list, name));
			Assert.DoesNotContain(name, fixture.Config.getErrorTemplateList());
			form.Close();
		}

		[Fact]
		public void ErrorTemplateNeedsANameANumericCodeAndAFreeName()
		{
			// Uses an existing template name for the duplicate case, so the service must hold at
			// least one template.
			string taken = fixture.Config.getErrorTemplateList()[0];
			int count = fixture.Config.getErrorTemplateList().Length;
			CreateErrorTemplate form = new CreateErrorTemplate();
			form.Show();
			using (Ui ui = new Ui())
			{
				// Three inputs in turn: a blank name, a non-numeric code, and a name already
				// taken. None may add a template.
				foreach (string[] input in new[] { new[] { " ", "500" }, new[] { ServiceFixture.Unique("Tpl"), "5xx" }, new[] { taken, "500" } })
				{
					Ui.Get<TextBox>(form, "ErrorTemplateNameTextBox").Text = input[0];
					Ui.Get<TextBox>(form, "HttpErrorCodeTextBox").Text = input[1];
					Ui.Click(form, "CreateErrorTemplateOKButton_Click");
				}
				string refused = "Please enter all the essential fields and\nmake sure that all the values are entered in correct format";
				// The blank name and the bad code get the generic message; the duplicate gets the
				// service's reason.
				Assert.Equal(new object[] { refused, refused, "Name already exists\nReason: Template " + taken + " exists" }, ui.Messages.ToArray());
			}
			Assert.Equal(count, fixture.Config.getErrorTemplateList().Length);
			form.Close();
		}

		[Fact]
		public void WsiWsdlTestIsSwitchedAndItsDetailShown()
		{
			// The assertions before the change, used to build the expected list and to restore
			// them in finally.
			IsaWsiAssertion[] before = fixture.Config.getWsiWsdlAssertions();
			string title = null;
			Answers answers = new Answers().On<WsiAssertionDetail>(detail =>
			{
				title = detail.Text;
				detail.Close();
			});
			WsiTests form = new WsiTests();
			try
			{
				using (Ui ui = new Ui(answers.Answer))
				{
					form.Show();
					GlacialList list = Ui.Get<GlacialList>(form, "listWSIReportGlacial");
					// A left mouse-down at x 5, one pixel below the header, selects the first row.
					// The detail button then opens that row's assertion.
					Ui.Call(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, list.HeaderHeight + 1, 0));
					Ui.Click(form, "buttonAssertionDetail_Click");
					((CheckBox) list.Items[0].SubItems[2].Control).Checked = !before[0].enabled;
					Ui.Click(form, "buttonWSITestOK_Click");
					Assert.Equal("", ui.AllMessages);
				}
				Assert.True(form.IsDisposed);
				Assert.EndsWith(" - " + before[0].name, title);
				// Only the first assertion's enabled flag may change; the rest keep their order
				// and values.
				Assert.Equal(new[] { !before[0].enabled }.Concat(before.Skip(1).Select(a => a.enabled)), fixture.Config.getWsiWsdlAssertions().Select(a => a.enabled));
			}
			finally
			{
				fixture.Config.setWsiWsdlAssertions(before);
			}
		}

		/// <summary>
		/// A WSDL policy with one firewall rule, mapped as the publishing wizard maps it, and the alert and event. The export
		/// takes every policy, so those of other tests are first deleted, as Import deletes them.
		/// </summary>
		FPCPolicyRule PublishedPolicy(out int policyId)
		{
			// Every policy is deleted, inside a Ui scope whose messages are not checked.
			using (new Ui())
			{
				foreach (IsaWsdlPolicyItem item in fixture.Config.getWsdlPolicies())
					Utility.DeleteWsdlPolicy(item.ID);
			}
			string name = ServiceFixture.Unique("Pol");
			policyId = Upload(name);
			IsaWsdlPort port = fixture.Config.getWsdlPolicy(policyId).services[0].ports[0];
			// The rule name joins the policy name and the first port's name with a hyphen. The
			// rule is then bound to the HTTP Listener.
			FPCPolicyRule rule = Utility.FpcArray.ArrayPolicy.PolicyRules.AddWebPublishingRule(name + "-" + port.name);
			rule.WebPublishingProperties.SetWebListener("HTTP Listener");
			rule.Save(true, true);
			// Stores the mapping under the rule's PersistentName. The export's reg.xml names that
			// as a key, and GetFirewallPolicyGuidArray gives it back for the policy ID.
			Utility.SavePolicySettings(null, rule.PersistentName, name, policyId, rule.Name, "", true, false, "localhost", 80, "localhost", "HTTP Listener", false, -1, port.ID, port.name);
			MakeAlertAndEvent();
			return rule;
		}

		/// <summary>Uploads Calculator.wsdl as a WSDL policy of the given name and gives its ID.</summary>
		int Upload(string name)
		{
			IsaWsdlEgg egg = new IsaWsdlEgg();
			egg.ID = egg.ongoingImportID = egg.targetLibraryID = -1;
			egg.name = name;
			egg.sourceName = "Calculator.wsdl";
			// Sample walks up from the test binaries to the folder holding stubs.
			egg.source = File.ReadAllBytes(ServiceFixture.Sample(egg.sourceName));
			return fixture.Config.uploadWsdl(egg).ID;
		}

		/// <summary>
		/// Fills the export form and calls its OK handler, which on this form is also named
		/// ImportOKButton_Click. The outcome appears only as messages captured by the caller's Ui.
		/// </summary>
		static void Export(string zip, string password, string confirmation, bool firewall = true)
		{
			ExportConfig form = new ExportConfig();
			form.Show();
			Ui.Get<CheckBox>(form, "exportFirewallPolicies").Checked = firewall;
			Ui.Get<TextBox>(form, "ExportFileNameTextBox").Text = zip;
			Ui.Get<TextBox>(form, "ExportPasswordTextBox").Text = password;
			Ui.Get<TextBox>(form, "ExportConfirmPasswordTextBox").Text = confirmation;
			Ui.Click(form, "ImportOKButton_Click");
			form.Close();
		}

		static void Import(string zip, string password, bool firewall = true)
		{
			ImportConfig form = new ImportConfig();
			form.Show();
			Ui.Get<CheckBox>(form, "importFirewallPolicies").Checked = firewall;
			Ui.Get<TextBox>(form, "ImportFileNameTextBox").Text = zip;
			Ui.Get<TextBox>(form, "ImportPasswordTextBox").Text = password;
			Ui.Click(form, "ImportOKButton_Click");
			form.Close();
		}

		static string Entry(ZipFile zip, string name)
		{
			using (StreamReader reader = new StreamReader(zip.GetInputStream(zip.GetEntry(name))))
				return reader.ReadToEnd();
		}

		[Fact]
		public void ConfigurationIsExportedWithItsFirewallRuleListenerAlertAndEvent()
		{
			int policyId;
			FPCPolicyRule rule = PublishedPolicy(out policyId);
			string file = Path.Combine(fixture.Folder, ServiceFixture.Unique("export") + ".zip");
			using (Ui ui = new Ui())
			{
				Export(file, "secret", "secret");
				Assert.Equal("Export successful.", ui.AllMessages);
			}
			using (ZipFile zip = new ZipFile(file))
			{
				// With the firewall box checked, the archive holds exactly these six entries, in
				// this order.
				Assert.Equal(new[] { "xwall.fsx", "reg.xml", "isa.1.xml", "wl.1.xml", "alert.xml", "event.xml" }, zip.Cast<ZipEntry>().Select(entry => entry.Name));
				Assert.Contains("<key name=\"" + rule.PersistentName + "\">", Entry(zip, "reg.xml"));
				Assert.Contains(rule.PersistentName, Entry(zip, "isa.1.xml"));
				Assert.Contains("<Name>HTTP Listener</Name>", Entry(zip, "wl.1.xml"));
				Assert.Contains(EventGuid, Entry(zip, "alert.xml"));
				Assert.Contains(EventGuid, Entry(zip, "event.xml"));
			}
		}

		/// <summary>
		/// The exported archive with one more entry of no known kind, and with a damaged byte in the data of its last
		/// entry.
		/// </summary>
		static string[] BadCopies(string file)
		{
			// Both copies are written beside the export. The extended copy gets a notes.txt entry
			// through ZipFile's update.
			string extended = file + ".notes.zip", damaged = file + ".damaged.zip", notes = file + ".txt";
			File.Copy(file, extended);
			File.WriteAllText(notes, "notes");
			using (ZipFile zip = new ZipFile(extended))
			{
				zip.BeginUpdate();
				zip.Add(notes, "notes.txt");
				zip.CommitUpdate();
			}
			byte[] bytes = File.ReadAllBytes(file);
			using (ZipFile zip = new ZipFile(file))
			{
				ZipEntry last = zip.GetEntry("event.xml");
				// In the ZIP format a local header is 30 bytes, then the name, then the extra
				// field, whose length is the 16-bit value at offset 28. So this is where
				// event.xml's data starts. For example, a header at 1000 with no extra field puts
				// the data at 1000 + 30 + 9 = 1039.
				int data = (int) last.Offset + 30 + last.Name.Length + BitConverter.ToUInt16(bytes, (int) last.Offset + 28);
				// Inverting one byte halfway into the compressed data damages the data while the
				// headers stay readable.
				bytes[data + last.CompressedSize / 2] ^= 0xFF;
			}
			File.WriteAllBytes(damaged, bytes);
			return new[] { extended, damaged };
		}

		[Fact]
		public void ExportedConfigurationIsImportedBackAndAWrongPasswordOrABadArchiveDeletesNothing()
		{
			int policyId;
			FPCPolicyRule rule = PublishedPolicy(out policyId);
			string policy = fixture.Config.getWsdlPolicy(policyId).name;
			string file = Path.Combine(fixture.Folder, ServiceFixture.Unique("export") + ".zip");
			using (Ui ui = new Ui())
			{
				Export(file, "secret", "secret");
				// Removes the policy from the service, the firewall rule and the registry mapping,
				// so the import must restore all three.
				fixture.Config.deleteWsdlPolicy(policyId);
				Utility.FpcArray.ArrayPolicy.PolicyRules.Remove(rule.Name);
				Utility.DeletePolicySettings(rule.PersistentName);

				Import(file, "secret");
				Assert.Equal("Export successful.\nImport successful.", ui.AllMessages);
			}
			// The policy comes back under the same ID and name, and the rule under the same
			// PersistentName, mapped to that ID.
			Assert.Equal(policy, fixture.Config.getWsdlPolicy(policyId).name);
			Assert.Equal(rule.PersistentName, Utility.FpcArray.ArrayPolicy.PolicyRules.Item(rule.Name).PersistentName);
			Assert.Equal(rule.PersistentName, Utility.GetFirewallPolicyGuidArray(policyId).Single());

			string notExportedName = ServiceFixture.Unique("NotExported");
			// A policy the archive does not hold. If it still exists after the three failed
			// imports, they deleted nothing.
			int notExported = Upload(notExportedName);
			using (Ui ui = new Ui())
			{
				Import(file, "wrong-password");
				foreach (string bad in BadCopies(file))
					Import(bad, "secret");
				// The wrong password and the extended copy give these two messages. The damaged
				// copy gives a third, whose text is not checked.
				Assert.Equal(new object[] { "Invalid arguments to the service\nReason: bad password", "Bad import data.\nReason: Bad import data." },
					ui.Messages.ToArray().Take(2));
				Assert.Equal(3, ui.Messages.Count);
			}
			Assert.Equal(notExportedName, fixture.Config.getWsdlPolicy(notExported).name);
			Assert.Equal(rule.PersistentName, Utility.GetFirewallPolicyGuidArray(policyId).Single());
			Assert.Equal(rule.PersistentName, Utility.FpcArray.ArrayPolicy.PolicyRules.Item(rule.Name).PersistentName);
			fixture.Config.deleteWsdlPolicy(notExported);
		}

		[Fact]
		public void FirewallIsLeftOutOfExportAndImportWhenItsBoxIsUnchecked()
		{
			int policyId;
			FPCPolicyRule rule = PublishedPolicy(out policyId);
			string withFirewall = Path.Combine(fixture.Folder, ServiceFixture.Unique("export") + ".zip");
			string without = Path.Combine(fixture.Folder, ServiceFixture.Unique("export") + ".zip");
			using (Ui ui = new Ui())
			{
				Export(withFirewall, "secret", "secret");
				Export(without, "secret", "secret", false);
				// Imports the full archive with the firewall box unchecked. Afterwards the policy
				// is in the service, but no rule of that name is left in the firewall.
				Import(withFirewall, "secret", false);
				Assert.Equal("Export successful.\nExport successful.\nImport successful.", ui.AllMessages);
			}
			using (ZipFile zip = new ZipFile(without))
				Assert.Equal(new[] { "xwall.fsx", "reg.xml" }, zip.Cast<ZipEntry>().Select(entry => entry.Name));
			Assert.NotEqual(-1, fixture.Config.getWsdlPolicy(policyId).ID);
			Assert.False(Utility.FpcArray.ArrayPolicy.PolicyRules.Items.Exists(item => item.Name == rule.Name));
			fixture.Config.deleteWsdlPolicy(policyId);
			Utility.DeletePolicySettings(rule.PersistentName);
		}

		[Fact]
		public void ExportPasswordIsEnteredTwiceAndHasAtLeastSixCharacters()
		{
			string file = Path.Combine(fixture.Folder, ServiceFixture.Unique("export") + ".zip");
			using (Ui ui = new Ui())
			{
				// Three refusals in order: an empty confirmation, a confirmation that differs only
				// in case, and a five-character password. None of them writes the file.
				Export(file, "secret", "");
				Export(file, "secret", "secreT");
				Export(file, "short", "short");
				Assert.Equal(new object[] { "Please enter all the essential fields and\nmake sure that all the values are entered in correct format",
					"Passwords do not match", "Password should be of at-least 6 characters" }, ui.Messages.ToArray());
			}
			Assert.False(File.Exists(file));
		}

		[Fact]
		public void ImportRefusesAMissingFileAndZipEntriesOutsideTempAndOfUnknownKinds()
		{
			// The parent of the test folder, which the fixture also made TEMP. An entry named ../
			// would land here if it were unpacked.
			string outside = Path.Combine(Path.GetDirectoryName(fixture.Folder), ServiceFixture.Unique("outside") + ".xml");
			using (Ui ui = new Ui())
			{
				Import(Path.Combine(fixture.Folder, "missing.zip"), "secret");
				Assert.StartsWith("Could not find file", ui.AllMessages);
			}
			using (Ui ui = new Ui())
			{
				// Two archives of one entry each: one name climbs out of the folder, the other is
				// of an unknown kind. Both must be refused with the same message, and nothing may
				// be written outside.
				foreach (string name in new[] { "../" + Path.GetFileName(outside), "notes.txt" })
				{
					string file = Path.Combine(fixture.Folder, ServiceFixture.Unique("bad") + ".zip");
					using (ZipOutputStream zip = new ZipOutputStream(File.Create(file)))
					{
						zip.PutNextEntry(new ZipEntry(name));
						zip.Write(new byte[] { 60, 107, 47, 62 }, 0, 4);
					}
					Import(file, "secret");
				}
				Assert.Equal(new object[] { "Bad import data.\nReason: Bad import data.", "Bad import data.\nReason: Bad import data." }, ui.Messages.ToArray());
			}
			Assert.False(File.Exists(outside));
		}
	}
}
