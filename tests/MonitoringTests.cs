using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;
using DorlaZa.Server.Partner.Isa.Admin;
using DorlaZa.Server.Partner.Isa.Admin.Monitoring;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using GlacialComponents.Controls;
using SoftwareFX.ChartFX.Lite;
using Xunit;
using ListControl = DorlaZa.Server.Partner.Isa.Admin.Util.ListControl;

namespace DorlaZa.Tests
{
	/// <summary>
	/// Live monitoring, one operation's traffic per client, the traffic report chart and its saved
	/// criteria, and the statistics list. The numbers come from real SOAP requests sent to the service's
	/// listener port.
	/// </summary>
	[Collection("Service")]
	public class MonitoringTests
	{
		/// <summary>
		/// Where the report screen saves its criteria. WithReporting clears it before and after
		/// each use.
		/// </summary>
		const string ReportKey = Constant.REG_REPORT_PATH;
		static int counter;
		ServiceFixture fixture;

		public MonitoringTests(ServiceFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Uploads Calculator.wsdl as the wizard does and publishes its port under a path of its own.</summary>
		IsaWsdlPolicy Publish()
		{
			IsaWsdlEgg egg = new IsaWsdlEgg();
			// -1 for the ID, the import and the target library, as the wizard sends for a fresh
			// upload.
			egg.ID = egg.ongoingImportID = egg.targetLibraryID = -1;
			// The counter plus part of a GUID keeps policy names, and so virtual paths, apart
			// across tests and runs.
			egg.name = "Calc" + ++counter + Guid.NewGuid().ToString("N").Substring(0, 6);
			egg.description = "";
			egg.sourceName = ServiceFixture.Sample("Calculator.wsdl");
			egg.source = File.ReadAllBytes(egg.sourceName);
			IsaWsdlReturn ret = fixture.Config.uploadWsdl(egg);
			Utility.ValidId(ret.ID);
			IsaWsdlPort port = fixture.Config.getWsdlPolicy(ret.ID).services[0].ports[0];
			// A path of its own keeps this policy's counters free of other tests' traffic.
			port.settings.virtualPath = "/" + egg.name + "/Calculator.asmx";
			Assert.Equal(0, fixture.Config.updateWsdlPort(port.ID, port.settings).errorCode);
			return fixture.Config.getWsdlPolicy(ret.ID);
		}

		void Send(IsaWsdlPort port, string operation, int times)
		{
			string body = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><c:" + operation
				+ " xmlns:c=\"urn:example:calculator\"><a>1</a><b>2</b></c:" + operation + "></soap:Body></soap:Envelope>";
			for (int i = 0; i < times; i++)
				using (WebClient client = new WebClient())
				{
					client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
					try
					{
						// Requests go to the listener port, so the service counts them as traffic.
						client.UploadString("http://localhost:" + fixture.ListenerPort + port.settings.virtualPath, body);
					}
					catch (WebException)
					{
						// a SOAP fault: the request failed, and is counted so
					}
				}
		}

		void Disable(IsaWsdlOperation operation)
		{
			operation.settings.enabled = false;
			Assert.Equal(0, fixture.Config.updateWsdlOperation(operation.ID, operation.settings).errorCode);
		}

		/// <summary>The screen as its constructor leaves it after the licence check, then its own initialiser.</summary>
		static MonitoringScreen Screen()
		{
			// The constructor stops at the licence check, so the initialiser is called directly.
			// That check's "Please load the license" is expected in the messages.
			MonitoringScreen screen = new MonitoringScreen();
			Ui.Call(screen, "InitMonitoringScreen");
			return screen;
		}

		/// <summary>The operation list under the policy's labels; checks the service and port labels on the way.</summary>
		static GlacialList OperationList(MonitoringScreen screen, IsaWsdlPolicy policy)
		{
			int i = 0;
			// The screen is a flat run of controls per policy: name label, "WSDL Service: ",
			// service name, "Port: ", port name, then the list. With no label for the policy,
			// indexing runs past the end and throws.
			while (screen.Controls[i].Text != policy.name)
				i++;
			Assert.Equal(new[] { "WSDL Service: ", policy.services[0].name, "Port: ", policy.services[0].ports[0].name },
				new[] { screen.Controls[i + 1].Text, screen.Controls[i + 2].Text, screen.Controls[i + 3].Text, screen.Controls[i + 4].Text });
			return Ui.Get<GlacialList>(screen.Controls[i + 5], "listMonitoringGlacial");
		}

		/// <summary>Operation (or client), invocations, successes, failures, last invocation.</summary>
		static string[] Row(GlacialList list, int index)
		{
			GLSubItemCollection cells = list.Items[index].SubItems;
			// Column 1 is skipped because it holds the traffic bar control, not text.
			return new[] { cells[0].Text, cells[2].Text, cells[3].Text, cells[4].Text, cells[5].Text };
		}

		[Fact]
		public void StatisticsListShowsTheServicesFiguresAndCountsTheRequests()
		{
			IsaWsdlPort port = Publish().services[0].ports[0];
			ListControl list = new ListControl();
			list.SetContextMenuParameters(true, "STATISTICS");
			// Single fails if the "Requests" row is missing or repeated.
			Func<ListView, int> requests = view => int.Parse(view.Items.Cast<ListViewItem>().Single(row => row.Text == "Requests").SubItems[1].Text);
			// Other tests also send requests, so only the increase of 3 is checked.
			int before = requests(PolicyTests.Refresh(list));
			Send(port, "Add", 3);

			ListView shown = PolicyTests.Refresh(list);
			Assert.Equal(new[] { "Description", "Value" }, shown.Columns.Cast<ColumnHeader>().Select(c => c.Text));
			// The list shows the service's statistics in the service's order.
			Assert.Equal(fixture.Config.getStatistics().Select(s => s.name + " | " + s.value), shown.Items.Cast<ListViewItem>().Select(row => row.Text + " | " + row.SubItems[1].Text));
			Assert.Equal(before + 3, requests(shown));
		}

		[Fact]
		public void MonitoringScreenShowsEachOperationsSuccessesAndFailuresFromTheTraffic()
		{
			IsaWsdlPolicy policy = Publish();
			IsaWsdlPort port = policy.services[0].ports[0];
			// operations[1] is Subtract. Its requests fail while it is disabled, giving 2 failures
			// and 0 successes below.
			Disable(port.operations[1]);
			Send(port, "Add", 3);
			Send(port, "Subtract", 2);

			using (Ui ui = new Ui())
			{
				GlacialList list = OperationList(Screen(), policy);
				Assert.Equal(2, list.Items.Count);
				// The last-invocation time varies, so it is only checked not to read "(Never)".
				Assert.Equal(new[] { "Add", "3", "3", "0" }, Row(list, 0).Take(4));
				Assert.Equal(new[] { "Subtract", "2", "0", "2" }, Row(list, 1).Take(4));
				Assert.NotEqual("(Never)", Row(list, 0)[4]);
				Assert.Equal("Please load the license", ui.AllMessages);
			}
		}

		[Fact]
		public void ClickingAnOperationShowsItsRequestsPerClient()
		{
			IsaWsdlPolicy policy = Publish();
			IsaWsdlPort port = policy.services[0].ports[0];
			Send(port, "Add", 2);
			string[] labels = null;
			GlacialList detail = null;
			using (Ui ui = new Ui(form =>
			{
				if (!(form is DetailMonitoringForm))
					return false;
				labels = new[] { "PolicyNameLabel", "ServiceNameLabel", "PortNameLabel", "OperationNameLabel" }
					.Select(name => Ui.Get<Label>(form, name).Text).ToArray();
				detail = Ui.Get<GlacialList>(Ui.Get(form, "detailList"), "listMonitoringGlacial");
				// Cancel closes the detail dialog once it has been read.
				form.DialogResult = DialogResult.Cancel;
				return true;
			}))
			{
				LinkLabelOperation link = (LinkLabelOperation) OperationList(Screen(), policy).Items[0].SubItems[0].Control;
				Ui.Call(link, "operation_LinkClicked", link, null);
			}
			Assert.Equal(new[] { policy.name, "Calculator", "CalculatorSoap", "Add" }, labels);
			Assert.Equal(1, detail.Items.Count);
			// Send posts to localhost, so the one client row holds a loopback address.
			Assert.True(IPAddress.IsLoopback(IPAddress.Parse(Row(detail, 0)[0])));
			Assert.Equal(new[] { "2", "2", "0" }, Row(detail, 0).Skip(1).Take(3));
			// the traffic bar stays in its own column once the dialog is scaled, clear of the numbers
			Control bar = detail.Items[0].SubItems[1].Control;
			Assert.True(bar.Left >= detail.Columns[0].Width && bar.Right <= detail.Columns[0].Width + detail.Columns[1].Width, bar.Bounds.ToString());
		}

		[Fact]
		public void UnusedOperationsShowNeverAndAServiceThatDoesNotAnswerShowsAMessage()
		{
			IsaWsdlPolicy policy = Publish();
			int detailRows = -1;
			using (Ui ui = new Ui(form =>
			{
				if (!(form is DetailMonitoringForm))
					return false;
				detailRows = Ui.Get<GlacialList>(Ui.Get(form, "detailList"), "listMonitoringGlacial").Items.Count;
				form.DialogResult = DialogResult.Cancel;
				return true;
			}))
			{
				// Subtract was never called: all counts are 0 and the time reads "(Never)".
				Assert.Equal(new[] { "Subtract", "0", "0", "0", "(Never)" }, Row(OperationList(Screen(), policy), 1));

				MonitoringScreen screen = new MonitoringScreen();
				ui.Messages.Clear();
				// A port nothing listens on, so every monitoring request fails.
				Utility.XWConfig = new XWallConfig(FreePort());
				try
				{
					Ui.Call(screen, "InitMonitoringScreen");
					// On failure the screen ends with a label holding the message.
					Assert.Equal("Monitoring info request failed.", screen.Controls[screen.Controls.Count - 1].Text);
					LinkLabelOperation link = new LinkLabelOperation(policy.services[0].ports[0].operations[0].ID, "Add");
					Ui.Call(link, "operation_LinkClicked", link, null);
				}
				finally
				{
					// Reset even when an assert fails, so later tests do not reach the dead port.
					Utility.XWConfig = null;
				}
				// The detail dialog still opens, but with no rows. The init and the link click
				// each add one message.
				Assert.Equal(0, detailRows);
				Assert.Equal(2, ui.Messages.Count);
				Assert.All(ui.Messages.Cast<string>(), text => Assert.StartsWith("Monitoring info request failed.", text));
			}
		}

		static int FreePort()
		{
			// Port 0 lets the system choose a free port. It is released at once, so nothing
			// listens on it afterwards.
			System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>The report screen as its constructor builds it after the licence check, without the first draw.</summary>
		static ReportView Report()
		{
			ReportView view = new ReportView();
			Ui.Call(view, "FillCalendar");
			Ui.Set(view, "config", Utility.XWConfig);
			Ui.Call(view, "InitializeComponent");
			Ui.Call(view, "InitializeReportScreen");
			return view;
		}

		static void Select(ReportView view, string combo, string text)
		{
			ComboBox box = Ui.Get<ComboBox>(view, combo);
			// IndexOf gives -1 for a missing text, and SelectedIndex -1 clears the selection
			// instead of throwing.
			box.SelectedIndex = box.Items.Cast<ComboBoxItem>().Select(item => item.Text).ToList().IndexOf(text);
		}

		static void Check(ReportView view, params string[] boxes)
		{
			foreach (string box in boxes)
				Ui.Get<CheckBox>(view, box).Checked = true;
		}

		static void Chart(ReportView view)
		{
			Ui.Call(view, "linkChart_LinkClicked", view, null);
		}

		/// <summary>Runs the action with CFG "Reporting" set as EnableReporting sets it, and no saved criteria.</summary>
		static void WithReporting(bool enabled, Action action)
		{
			InterfaceController controller = new InterfaceController();
			// The current reporting state is kept and put back in finally.
			bool was = controller.IsReportingEnabled();
			controller.EnableReporting(enabled);
			// Saved criteria from an earlier test would otherwise reopen here. With false, a
			// missing key does not throw.
			Registry.LocalMachine.DeleteSubKeyTree(ReportKey, false);
			try
			{
				action();
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(ReportKey, false);
				controller.EnableReporting(was);
			}
		}

		[Fact]
		public void ReportChartShowsTheHitsOfEachOperationOfThePolicy()
		{
			IsaWsdlPolicy policy = Publish();
			IsaWsdlPort port = policy.services[0].ports[0];
			Send(port, "Add", 3);
			Send(port, "Subtract", 1);
			WithReporting(true, () =>
			{
				ReportView view;
				using (Ui ui = new Ui())
				{
					view = Report();
					Select(view, "comboWsdlPolicy", policy.name);
					Check(view, "chkBxWsdlPolicy");
					Select(view, "comboDataSeries", "Group by operation");
					ui.Messages.Clear();
					Chart(view);
					Assert.Equal("", ui.AllMessages);
				}
				Chart chart = Ui.Get<Chart>(view, "chartView");
				Assert.Equal(new[] { "Add", "Subtract" }, new[] { chart.SerLeg[0], chart.SerLeg[1] });
				Assert.Equal(new double[] { 3, 1 }, SeriesSums(chart));
				// The default period is today, so the first point is labelled "00:00".
				Assert.Equal(new[] { "Number of Hits Today", "00:00" }, new[] { chart.Titles[0].Text, chart.Legend[0] });
				Assert.Equal(5, chart.AxisY.Max);
			});
		}
		static string Text(ReportView view, string combo)
		{
			return Ui.Get<ComboBox>(view, combo).Text;
		}

		static double[] SeriesSums(Chart chart)
		{
			// Values are stored series by point. Each series is summed over its points, for
			// example Add's 3 requests in one hour give 3.
			double[,] values = (double[,]) Ui.Get(chart.Value, "values");
			return Enumerable.Range(0, values.GetLength(0)).Select(s => Enumerable.Range(0, values.GetLength(1)).Sum(p => values[s, p])).ToArray();
		}

		[Fact]
		public void SavedReportCriteriaComeBackWhenTheReportOpensAgain()
		{
			IsaWsdlPolicy policy = Publish();
			IsaWsdlOperation add = policy.services[0].ports[0].operations[0];
			Send(policy.services[0].ports[0], "Add", 1);
			// The client address comes from the service, so the source IP filter matches the
			// request exactly.
			string client = fixture.Config.getMonitoredOperationDetails(add.ID)[0].clientIP;
			WithReporting(true, () =>
			{
				using (Ui ui = new Ui())
				{
					ReportView view = Report();
					Select(view, "comboReportType", "Throughput");
					Select(view, "comboView", "Totals");
					Select(view, "comboWsdlPolicy", policy.name);
					Check(view, "chkBxWsdlPolicy", "chkBxService", "chkBxPort", "chkBxSrcIp");
					Ui.Get<TextBox>(view, "textSrcIp").Text = client;
					Select(view, "comboDataSeries", "Group by IP");
					ui.Messages.Clear();
					// Saving also redraws the chart, which is why its titles are checked right
					// after.
					Ui.Call(view, "linkSave_LinkClicked", view, null);
					Assert.Equal("Report updated & saved successfully.", ui.AllMessages);
					Chart chart = Ui.Get<Chart>(view, "chartView");
					Assert.Equal(new[] { "Throughput Today", client }, new[] { chart.Titles[0].Text, chart.SerLeg[0] });

					ReportView reopened = Report();
					// A fresh report must read all saved criteria back: seven combos and the
					// source IP.
					Assert.Equal(new[] { "Throughput", "Totals", "Today", policy.name, "Calculator", "CalculatorSoap", "Group by IP", client },
						new[] { "comboReportType", "comboView", "comboTimePeriod", "comboWsdlPolicy", "comboService", "comboPort", "comboDataSeries" }
							.Select(combo => Text(reopened, combo)).Concat(new[] { Ui.Get<TextBox>(reopened, "textSrcIp").Text }));
					// The unchecked operation level stays unchecked.
					Assert.Equal(new[] { true, true, true, false, true }, new[] { "chkBxWsdlPolicy", "chkBxService", "chkBxPort", "chkBxOperation", "chkBxSrcIp" }
						.Select(box => Ui.Get<CheckBox>(reopened, box).Checked));
				}
				// The saved service is gone from the policy: the report opens on the policy's first service.
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ReportKey))
					key.SetValue("Service Name", "Retired");
				// With the licence accepted, the real constructor runs to the end and reads the
				// saved criteria.
				using (new Ui(Ui.AcceptLicense))
					Assert.Equal("Calculator", Text(new ReportView(), "comboService"));
			});
		}

		[Fact]
		public void ReportFilterKeepsToTheDeepestCheckedLevel()
		{
			IsaWsdlPolicy policy = Publish();
			Send(policy.services[0].ports[0], "Add", 2);
			Send(policy.services[0].ports[0], "Subtract", 1);
			WithReporting(true, () =>
			{
				using (Ui ui = new Ui())
				{
					ReportView view = Report();
					Select(view, "comboWsdlPolicy", policy.name);
					Check(view, "chkBxWsdlPolicy", "chkBxService", "chkBxPort", "chkBxOperation");
					Select(view, "comboOperation", "Subtract");
					Select(view, "comboDataSeries", "Group by operation");
					Chart(view);
					Chart chart = Ui.Get<Chart>(view, "chartView");
					// With the operation level checked, only Subtract's single request is charted,
					// not Add's 2.
					Assert.Equal("Subtract", chart.SerLeg[0]);
					Assert.Equal(new double[] { 1 }, SeriesSums(chart));
				}
			});
		}

		[Fact]
		public void ChartGivesWayToAMessageWhenReportingIsOffOrNoRequestMatches()
		{
			const string disabled = "Reporting is currently disabled. Use 'Enable Reporting' task to enable reporting.";
			WithReporting(false, () =>
			{
				using (Ui ui = new Ui())
				using (Form host = new Form())
				{
					ReportView view = Report();
					// A control reports Visible as true only while its parent is shown, so the
					// report is hosted in a shown form.
					host.Controls.Add(view);
					host.Show();
					Label message = Ui.Get<Label>(view, "labelNoDataMsg");
					Chart chart = Ui.Get<Chart>(view, "chartView");
					ui.Messages.Clear();
					// The first draw swaps the chart for the label without a message box. The
					// second draw also shows the message.
					Chart(view);
					Assert.Equal("", ui.AllMessages);
					Assert.Equal(new object[] { disabled, true, false }, new object[] { message.Text, message.Visible, chart.Visible });
					Chart(view);
					Assert.Equal(disabled, ui.AllMessages);

					// Reporting is now on, so the no-data message can only come from the filter.
					new InterfaceController().EnableReporting(true);
					Check(view, "chkBxSrcIp");
					// An address reserved for documentation, from which no request has come.
					Ui.Get<TextBox>(view, "textSrcIp").Text = "192.0.2.1";
					ui.Messages.Clear();
					Chart(view);
					Assert.Equal("", ui.AllMessages);
					Assert.Equal(new[] { true, false }, new[] { message.Visible, chart.Visible });
				}
			});
		}
	}
}
