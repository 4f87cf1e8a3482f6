/*
 * A Windows Forms user control where an administrator picks chart criteria: report type, view,
 * time period, a WSDL policy/service/port/operation filter, source IP and data series. It fetches
 * the matching report through the config service proxy and draws it in a ChartFX Lite chart. The
 * constructor loads the saved settings and the policy tree, fills the combo boxes, restores the
 * saved selections and draws the first chart. The policy, service, port and operation combos form
 * a cascade: each SelectedIndexChanged handler resolves its parent objects from policyList and
 * rebuilds the lists below, and the checkbox handlers enable filter levels only from the top down.
 * GetReportData turns the controls into a ReportConfig, which the Chart link sends through
 * SetWsdlReport and the Save link stores and then redraws, and the comma-separated reply is parsed
 * into series, legends and a rounded Y range.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using SoftwareFX.ChartFX.Lite;
using System.Runtime.InteropServices;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using System.Globalization;

namespace DorlaZa.Server.Partner.Isa.Admin.Monitoring
{
	/// <summary>
	/// Exposed to COM as a late-bound IDispatch class with a fixed GUID, with ReportViewEvents as
	/// its outgoing event interface.
	/// </summary>
	[ComSourceInterfaces(typeof(ReportViewEvents))]
	[ClassInterface(ClassInterfaceType.AutoDispatch), ComVisible(true), GuidAttribute("93E9A903-A38D-4228-8FE7-609F5D516D82")]
	public class ReportView : System.Windows.Forms.UserControl
	{
		private UtilityLibrary.Wizards.LineFrame lineFrame4;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private UtilityLibrary.Wizards.LineFrame lineFrame3;
		private UtilityLibrary.Wizards.LineFrame lineFrame5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private UtilityLibrary.Wizards.LineFrame lineFrame6;
		private UtilityLibrary.Wizards.LineFrame lineFrame10;
		private System.Windows.Forms.ComboBox comboReportType;
		private System.Windows.Forms.ComboBox comboTimePeriod;
		private System.Windows.Forms.ComboBox comboView;
		private System.Windows.Forms.CheckBox chkBxWsdlPolicy;
		private System.Windows.Forms.CheckBox chkBxService;
		private System.Windows.Forms.CheckBox chkBxPort;
		private System.Windows.Forms.CheckBox chkBxOperation;
		private System.Windows.Forms.CheckBox chkBxSrcIp;
		private UtilityLibrary.Wizards.LineFrame lineFrame7;
		private System.Windows.Forms.ComboBox comboWsdlPolicy;
		private System.Windows.Forms.ComboBox comboService;
		private System.Windows.Forms.ComboBox comboPort;
		private System.Windows.Forms.ComboBox comboOperation;
		private System.Windows.Forms.TextBox textSrcIp;
		private System.Windows.Forms.ComboBox comboDataSeries;
		private UtilityLibrary.Wizards.LineFrame lineFrame8;
		private UtilityLibrary.Wizards.LineFrame lineFrame9;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label labelCustomTo;
		private System.Windows.Forms.Label labelCustomFrom;
		private SoftwareFX.ChartFX.Lite.Chart chartView;
		private LinkLabel linkChart;
		private LinkLabel linkSave;
		/// <summary>
		/// Maps three-letter month abbreviations to month numbers, so that GetProperLegend can
		/// print the month token of a timestamp as a number. FillCalendar fills it once; a second
		/// fill would throw, because Hashtable.Add rejects duplicate keys.
		/// </summary>
		Hashtable calendar = new Hashtable();
		private Label labelNoDataMsg;
		/// <summary>
		/// Service proxy taken from Utility.XWConfig in the constructor. Every policy lookup and
		/// report request goes through it, so it must be set before InitializeReportScreen runs.
		/// </summary>
		XWallConfigService.XWallConfig config = null;
		/// <summary>
		/// Policy summaries (ID and name) as returned by getWsdlPolicies; these feed the policy
		/// combo box.
		/// </summary>
		ArrayList policies = new ArrayList();
		/// <summary>
		/// Full policy objects, fetched one by one in the same order as policies, so index 0 of
		/// both lists is the same policy. GetPolicy searches this list by ID to reach the services,
		/// ports and operations.
		/// </summary>
		ArrayList policyList = new ArrayList();
		private DateTimePicker dateCustomFrom;
		private DateTimePicker dateCustomTo;
		/// <summary>
		/// Scratch field reused by every method that builds combo items; it carries no state from
		/// one call to the next.
		/// </summary>
		ComboBoxItem comboItem = null;
		/// <summary>
		/// Settings from Utility.GetReportSettings; null means nothing was saved, and every combo
		/// then keeps its first entry.
		/// </summary>
		ReportConfig savedReportConfig = null;
		private System.ComponentModel.Container components = null;
		private void FillCalendar()
		{
			calendar.Add("Jan", 1);
			calendar.Add("Feb", 2);
			calendar.Add("Mar", 3);
			calendar.Add("Apr", 4);
			calendar.Add("May", 5);
			calendar.Add("Jun", 6);
			calendar.Add("Jul", 7);
			calendar.Add("Aug", 8);
			calendar.Add("Sep", 9);
			calendar.Add("Oct", 10);
			calendar.Add("Nov", 11);
			calendar.Add("Dec", 12);
		}
		public ReportView()
		{
			// When ServiceAlert returns true, construction stops before InitializeComponent, so
			// the control is left with no child controls.
			if (Util.Utility.ServiceAlert())
				return;
			// Without a license the user is asked to import one. Cancelling the dialog stops
			// construction the same way; any other dialog result continues with the normal setup.
			if (!Util.Utility.LicenseEnabled)
			{
				Util.Utility.Alert(this, "Please load the license");
				using (General.ImportLicense impLic = new General.ImportLicense())
				if (impLic.ShowDialog() == DialogResult.Cancel)
					return;
			}
			// Order matters here: legends need the month table, LoadWsdlPolicies needs config, and
			// every combo fill in InitializeReportScreen needs the controls created by
			// InitializeComponent.
			FillCalendar();
			config = Util.Utility.XWConfig;
			InitializeComponent();
			InitializeReportScreen();
			// Draws the first chart from the restored criteria. If reporting is disabled, the
			// initializing flag keeps this call from showing an error dialog.
			linkChart_LinkClicked(this, null);
		}

		/// <summary>
		/// Restores the saved policy, service, port and operation selection. Each Fill call sets
		/// SelectedIndex, which raises that combo's handler, and the handler rebuilds the lower
		/// lists with their first entries; the next Fill call then replaces them with the saved
		/// choice, so the calls must stay in parent-to-child order. With no saved settings, or when
		/// the saved policy ID is no longer in policyList, the lists fall back to the first
		/// policy's defaults.
		/// </summary>
		private void InitFilterOptions()
		{
			ReportConfig report = savedReportConfig;
			
			if (savedReportConfig == null)
			{
				InitializeListWithDefaultValues();
				return;
			}
			// With no policies at all, the policy checkbox and combo are disabled, and the lower
			// levels stay disabled as the designer left them.
			if (policies.Count <= 0)
			{
				chkBxWsdlPolicy.Enabled = false;
				chkBxWsdlPolicy.Checked = false;
				comboWsdlPolicy.Enabled = false;
				return;
			}
			FillPoliciesList(report.policyId);
			XWallConfigService.IsaWsdlPolicy policy = GetPolicy(report.policyId);
			if (policy == null)
			{
				InitializeListWithDefaultValues();
				return;
			}
			FillServicesList(policy, report.service);
			// Services are matched by name rather than by their index tag, so their order inside
			// the policy does not matter; ports and operations are matched by ID.
			XWallConfigService.IsaWsdlService serviceItem = GetService(report.service, policy);
			FillPortsList(serviceItem, report.portId);
			XWallConfigService.IsaWsdlPort portItem = GetPort(report.portId, serviceItem);
			FillOperationsList(portItem, report.operationId);
			SetCheckedFilterOption(report.filterOption);

		}
		/// <summary>
		/// Loads the summary list, then fetches each full policy by ID into policyList in the same
		/// order. Any service exception is reported through Utility.Fatal and stops loading, so
		/// after a failure part way through, policyList holds only the policies fetched before it.
		/// An empty summary list leaves policyList empty.
		/// </summary>
		private void LoadWsdlPolicies()
		{
			try 
			{
				policies = new ArrayList(config.getWsdlPolicies());
				if (policies.Count <= 0)
					return;
			}
			catch(Exception e)
			{
				Util.Utility.Fatal(this, e.Message);
				return;
			}
			foreach (XWallConfigService.IsaWsdlPolicyItem item in policies)
			{
				try 
				{
					policyList.Add(config.getWsdlPolicy(item.ID));
				}
				catch(Exception e)
				{
					Util.Utility.Fatal(this, e.Message);
					return;
				}
			}

		}
		/// <summary>
		/// Fills the policy combo with every policy. The service, port and operation combos are
		/// filled from the first policy, its first service and that service's first port, with
		/// index 0 selected in each. Each level stops as soon as its array is null or empty,
		/// leaving the combos below it untouched. The policy combo reads policies while the lower
		/// levels read policyList[0], which relies on both lists sharing one order.
		/// </summary>
		private void InitializeListWithDefaultValues()
		{
			if(policies.Count <= 0)
			{
				chkBxWsdlPolicy.Checked = false;
				chkBxWsdlPolicy.Enabled = false;
				return;
			}
			comboWsdlPolicy.BeginUpdate();
			comboWsdlPolicy.Items.Clear();
			int i;
	
			for (i = 0; i < policies.Count; i++)
			{
				XWallConfigService.IsaWsdlPolicyItem item = (XWallConfigService.IsaWsdlPolicyItem)policies[i];
				comboItem = new Util.ComboBoxItem(item.ID, item.name);
				comboWsdlPolicy.Items.Add(comboItem);
			}
			// Selecting index 0 raises comboWsdlPolicy_SelectedIndexChanged, which already
			// rebuilds the lower lists through AdjustServicesList; the code below then fills them
			// again for the same first policy.
			comboWsdlPolicy.SelectedIndex = 0;
			comboWsdlPolicy.EndUpdate();
			XWallConfigService.IsaWsdlPolicy policy = (XWallConfigService.IsaWsdlPolicy)policyList[0];
			XWallConfigService.IsaWsdlService[] serviceList = policy.services;
			if (serviceList == null || serviceList.Length <= 0)
				return;
			comboService.BeginUpdate();
			comboService.Items.Clear();
			for(int j = 0;j < serviceList.Length;j++)
			{
				// Service items are tagged with their array index j; the service itself is found
				// again later by its displayed name.
				comboItem = new Util.ComboBoxItem(j, serviceList[j].name);
				comboService.Items.Add(comboItem);
			}
			comboService.SelectedIndex = 0;
			comboService.EndUpdate();
			if (serviceList[0].ports == null || serviceList[0].ports.Length <= 0)
				return;
			comboPort.BeginUpdate();
			comboPort.Items.Clear();
			for(int j = 0;j < serviceList[0].ports.Length;j++)
			{
				comboItem = new Util.ComboBoxItem(serviceList[0].ports[j].ID, j, serviceList[0].ports[j].name);
				comboPort.Items.Add(comboItem);
			}
			comboPort.SelectedIndex = 0;
			comboPort.EndUpdate();
			if (serviceList[0].ports[0].operations == null || serviceList[0].ports[0].operations.Length <= 0)
				return;
			comboOperation.BeginUpdate();
			comboOperation.Items.Clear();
			for(int j = 0;j < serviceList[0].ports[0].operations.Length;j++)
			{
				comboItem = new Util.ComboBoxItem(serviceList[0].ports[0].operations[j].ID, j, serviceList[0].ports[0].operations[j].name);
				comboOperation.Items.Add(comboItem);
			}
			comboOperation.SelectedIndex = 0;
			comboOperation.EndUpdate();

		}
		/// <summary>
		/// Fills the fixed combos (report type, view, time period, data series) with enum-tagged
		/// items and defaults each to its first entry. When saved settings exist, it then selects
		/// the entry whose tag equals the saved value; an unknown saved value keeps the default.
		/// Policies are loaded first because InitFilterOptions needs them.
		/// </summary>
		private void InitializeReportScreen()
		{
			savedReportConfig = Util.Utility.GetReportSettings();

			LoadWsdlPolicies();

			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.ReportType.hits, "Number of Hits");
			comboReportType.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.ReportType.throughput, "Throughput");
			comboReportType.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.ReportType.requestSize, "Request Size");
			comboReportType.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.ReportType.responseSize, "Response Size");
			comboReportType.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.ReportType.responseDelay, "Response Time");
			comboReportType.Items.Add(comboItem);
			// Defaulting to index 0 ensures that GetReportData always finds a selected item in
			// this combo.
			comboReportType.SelectedIndex = 0;

			if (savedReportConfig != null)
			{
				for(int i = 0;i < comboReportType.Items.Count;i++)
				{
					if (savedReportConfig.reportType == (int) ((ComboBoxItem)comboReportType.Items[i]).Tag)
					{
						comboReportType.SelectedIndex = i;
						break;
					}
				}

			}

			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.FrequencyType.continuous, "Continuous");
			comboView.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.FrequencyType.averageByHour, "Average over Hours in Day");
			comboView.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.FrequencyType.totals, "Totals");
			comboView.Items.Add(comboItem);
			comboView.SelectedIndex = 0;

			if (savedReportConfig != null)
			{
				for(int i = 0;i < comboView.Items.Count;i++)
				{
					if (savedReportConfig.viewType == (int) ((ComboBoxItem)comboView.Items[i]).Tag)
					{
						comboView.SelectedIndex = i;
						break;
					}
				}

			}

			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.TimePeriod.today, "Today");
			comboTimePeriod.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.TimePeriod.yesterday, "Yesterday");
			comboTimePeriod.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.TimePeriod.last24Hours, "Last 24 Hours");
			comboTimePeriod.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.TimePeriod.weekToDate, "Week to date");
			comboTimePeriod.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.TimePeriod.lastWeek, "Last week");
			comboTimePeriod.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.TimePeriod.last7days, "Last 7 days");
			comboTimePeriod.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.TimePeriod.monthToDate, "Month to date");
			comboTimePeriod.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.TimePeriod.lastMonth, "Last month");
			comboTimePeriod.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.TimePeriod.yearToDate, "Year to date");
			comboTimePeriod.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.TimePeriod.lastYear, "Last year");
			comboTimePeriod.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.TimePeriod.custom, "Custom");
			comboTimePeriod.Items.Add(comboItem);
			// Setting the index raises comboTimePeriod_SelectedIndexChanged, which hides the
			// custom date pickers because the first entry is not Custom.
			comboTimePeriod.SelectedIndex = 0;

			if (savedReportConfig != null)
			{
				for(int i = 0;i < comboTimePeriod.Items.Count;i++)
				{
					if (savedReportConfig.timePeriod == (int) ((ComboBoxItem)comboTimePeriod.Items[i]).Tag)
					{
						// For Custom, the index change runs comboTimePeriod_SelectedIndexChanged,
						// which resets both pickers to today. EnableCustomDate must come after
						// that call so the saved interval overwrites today's date and not the
						// other way round.
						comboTimePeriod.SelectedIndex = i;
						if (savedReportConfig.timePeriod == (int)General.ReportInfo.TimePeriod.custom)
						{
							EnableCustomDate(savedReportConfig);
						}
						break;
					}
				}

			}

			InitFilterOptions();

			if (savedReportConfig != null)
			{
				// The source-IP box is always filled from the saved value, but it is enabled and
				// its checkbox checked only when that value is non-empty.
				textSrcIp.Text = savedReportConfig.sourceIp;
				if (savedReportConfig.sourceIp != null && savedReportConfig.sourceIp.Length != 0)
				{
					chkBxSrcIp.Checked = true;
					textSrcIp.Enabled = true;
				}

			}
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.DataSeries.group_by_policyId, "Group by policy");
			comboDataSeries.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.DataSeries.group_by_portId, "Group by port");
			comboDataSeries.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.DataSeries.group_by_operationId, "Group by operation");
			comboDataSeries.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.DataSeries.group_by_sourceIP, "Group by IP");
			comboDataSeries.Items.Add(comboItem);
			comboItem = new Util.ComboBoxItem((int)General.ReportInfo.DataSeries.group_by_responseStatus, "Group by response status");
			comboDataSeries.Items.Add(comboItem);
			comboDataSeries.SelectedIndex = 0;
			if (savedReportConfig != null)
			{
				for(int i = 0;i < comboDataSeries.Items.Count;i++)
				{
					if (savedReportConfig.dataSeries == (int) ((ComboBoxItem)comboDataSeries.Items[i]).Tag)
					{
						comboDataSeries.SelectedIndex = i;
						break;
					}
				}
			}
			return;
		}
		
		/// <summary>
		/// Shows the custom From/To pickers and labels with the saved interval. From is set before
		/// To, so dateCustomTo_ValueChanged compares the new end with the saved start; a saved end
		/// dated before its start raises that handler's alert and is moved to the start date.
		/// </summary>
		private void EnableCustomDate(ReportConfig report)
		{
			dateCustomFrom.Value = report.interval.start;
			dateCustomTo.Value = report.interval.end;
			dateCustomFrom.Visible = true;
			dateCustomTo.Visible = true;
			labelCustomFrom.Visible = true;
			labelCustomTo.Visible = true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        /// <summary>
        /// True until linkChart_LinkClicked first finds reporting disabled. On that first call the
        /// error dialog is skipped and the flag is cleared, so every later call shows the dialog.
        /// If reporting is enabled at startup, the flag stays true until such a call happens.
        /// </summary>
        private bool initializing = true;
        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lineFrame4 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lineFrame3 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame5 = new UtilityLibrary.Wizards.LineFrame();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lineFrame6 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame10 = new UtilityLibrary.Wizards.LineFrame();
			this.comboReportType = new System.Windows.Forms.ComboBox();
			this.comboTimePeriod = new System.Windows.Forms.ComboBox();
			this.comboView = new System.Windows.Forms.ComboBox();
			this.chkBxWsdlPolicy = new System.Windows.Forms.CheckBox();
			this.chkBxService = new System.Windows.Forms.CheckBox();
			this.chkBxPort = new System.Windows.Forms.CheckBox();
			this.chkBxOperation = new System.Windows.Forms.CheckBox();
			this.chkBxSrcIp = new System.Windows.Forms.CheckBox();
			this.comboWsdlPolicy = new System.Windows.Forms.ComboBox();
			this.comboService = new System.Windows.Forms.ComboBox();
			this.comboPort = new System.Windows.Forms.ComboBox();
			this.comboOperation = new System.Windows.Forms.ComboBox();
			this.textSrcIp = new System.Windows.Forms.TextBox();
			this.comboDataSeries = new System.Windows.Forms.ComboBox();
			this.lineFrame7 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame8 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame9 = new UtilityLibrary.Wizards.LineFrame();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.labelCustomTo = new System.Windows.Forms.Label();
			this.labelCustomFrom = new System.Windows.Forms.Label();
			this.chartView = new SoftwareFX.ChartFX.Lite.Chart();
			this.linkChart = new System.Windows.Forms.LinkLabel();
			this.linkSave = new System.Windows.Forms.LinkLabel();
			this.labelNoDataMsg = new System.Windows.Forms.Label();
			this.dateCustomFrom = new System.Windows.Forms.DateTimePicker();
			this.dateCustomTo = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			// 
			// lineFrame4
			// 
			this.lineFrame4.Location = new System.Drawing.Point(8, 8);
			this.lineFrame4.Name = "lineFrame4";
			this.lineFrame4.Size = new System.Drawing.Size(520, 4);
			this.lineFrame4.TabIndex = 15;
			this.lineFrame4.TabStop = false;
			this.lineFrame4.Text = "lineFrame4";
			// 
			// lineFrame1
			// 
			this.lineFrame1.Location = new System.Drawing.Point(8, 32);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(520, 4);
			this.lineFrame1.TabIndex = 16;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 17;
			this.label1.Text = "CHART";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 319);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 16);
			this.label2.TabIndex = 22;
			this.label2.Text = "CHART CRITERIA";
			// 
			// lineFrame3
			// 
			this.lineFrame3.Location = new System.Drawing.Point(8, 336);
			this.lineFrame3.Name = "lineFrame3";
			this.lineFrame3.Size = new System.Drawing.Size(520, 4);
			this.lineFrame3.TabIndex = 21;
			this.lineFrame3.TabStop = false;
			this.lineFrame3.Text = "lineFrame3";
			// 
			// lineFrame5
			// 
			this.lineFrame5.Location = new System.Drawing.Point(8, 312);
			this.lineFrame5.Name = "lineFrame5";
			this.lineFrame5.Size = new System.Drawing.Size(520, 4);
			this.lineFrame5.TabIndex = 20;
			this.lineFrame5.TabStop = false;
			this.lineFrame5.Text = "lineFrame5";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 348);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 16);
			this.label4.TabIndex = 25;
			this.label4.Text = "Report &Type:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 380);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(73, 16);
			this.label5.TabIndex = 31;
			this.label5.Text = "&Time Period:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 412);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(73, 16);
			this.label6.TabIndex = 37;
			this.label6.Text = "Filter:";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(240, 348);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 16);
			this.label7.TabIndex = 27;
			this.label7.Text = "&View:";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 540);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(73, 16);
			this.label8.TabIndex = 52;
			this.label8.Text = "&Data Series:";
			// 
			// lineFrame6
			// 
			this.lineFrame6.Location = new System.Drawing.Point(8, 404);
			this.lineFrame6.Name = "lineFrame6";
			this.lineFrame6.Size = new System.Drawing.Size(520, 4);
			this.lineFrame6.TabIndex = 30;
			this.lineFrame6.TabStop = false;
			this.lineFrame6.Text = "lineFrame6";
			// 
			// lineFrame10
			// 
			this.lineFrame10.Location = new System.Drawing.Point(8, 532);
			this.lineFrame10.Name = "lineFrame10";
			this.lineFrame10.Size = new System.Drawing.Size(520, 4);
			this.lineFrame10.TabIndex = 34;
			this.lineFrame10.TabStop = false;
			this.lineFrame10.Text = "lineFrame10";
			// 
			// comboReportType
			// 
			this.comboReportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboReportType.Location = new System.Drawing.Point(112, 344);
			this.comboReportType.Name = "comboReportType";
			this.comboReportType.Size = new System.Drawing.Size(121, 21);
			this.comboReportType.TabIndex = 26;
			// 
			// comboTimePeriod
			// 
			this.comboTimePeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboTimePeriod.Location = new System.Drawing.Point(112, 379);
			this.comboTimePeriod.Name = "comboTimePeriod";
			this.comboTimePeriod.Size = new System.Drawing.Size(121, 21);
			this.comboTimePeriod.TabIndex = 32;
			this.comboTimePeriod.SelectedIndexChanged += new System.EventHandler(this.comboTimePeriod_SelectedIndexChanged);
			// 
			// comboView
			// 
			this.comboView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboView.Location = new System.Drawing.Point(288, 344);
			this.comboView.Name = "comboView";
			this.comboView.Size = new System.Drawing.Size(142, 21);
			this.comboView.TabIndex = 28;
			// 
			// chkBxWsdlPolicy
			// 
			this.chkBxWsdlPolicy.Location = new System.Drawing.Point(112, 412);
			this.chkBxWsdlPolicy.Name = "chkBxWsdlPolicy";
			this.chkBxWsdlPolicy.Size = new System.Drawing.Size(16, 16);
			this.chkBxWsdlPolicy.TabIndex = 39;
			this.chkBxWsdlPolicy.CheckedChanged += new System.EventHandler(this.chkBxWsdlPolicy_CheckedChanged);
			// 
			// chkBxService
			// 
			this.chkBxService.Enabled = false;
			this.chkBxService.Location = new System.Drawing.Point(112, 436);
			this.chkBxService.Name = "chkBxService";
			this.chkBxService.Size = new System.Drawing.Size(16, 16);
			this.chkBxService.TabIndex = 40;
			this.chkBxService.CheckedChanged += new System.EventHandler(this.chkBxService_CheckedChanged);
			// 
			// chkBxPort
			// 
			this.chkBxPort.Enabled = false;
			this.chkBxPort.Location = new System.Drawing.Point(112, 460);
			this.chkBxPort.Name = "chkBxPort";
			this.chkBxPort.Size = new System.Drawing.Size(16, 16);
			this.chkBxPort.TabIndex = 43;
			this.chkBxPort.CheckedChanged += new System.EventHandler(this.chkBxPort_CheckedChanged);
			// 
			// chkBxOperation
			// 
			this.chkBxOperation.Enabled = false;
			this.chkBxOperation.Location = new System.Drawing.Point(112, 484);
			this.chkBxOperation.Name = "chkBxOperation";
			this.chkBxOperation.Size = new System.Drawing.Size(16, 16);
			this.chkBxOperation.TabIndex = 46;
			this.chkBxOperation.CheckedChanged += new System.EventHandler(this.chkBxOperation_CheckedChanged);
			// 
			// chkBxSrcIp
			// 
			this.chkBxSrcIp.Location = new System.Drawing.Point(112, 508);
			this.chkBxSrcIp.Name = "chkBxSrcIp";
			this.chkBxSrcIp.Size = new System.Drawing.Size(16, 16);
			this.chkBxSrcIp.TabIndex = 49;
			this.chkBxSrcIp.CheckedChanged += new System.EventHandler(this.chkBxSrcIp_CheckedChanged);
			// 
			// comboWsdlPolicy
			// 
			this.comboWsdlPolicy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboWsdlPolicy.Enabled = false;
			this.comboWsdlPolicy.Location = new System.Drawing.Point(216, 412);
			this.comboWsdlPolicy.Name = "comboWsdlPolicy";
			this.comboWsdlPolicy.Size = new System.Drawing.Size(121, 21);
			this.comboWsdlPolicy.TabIndex = 39;
			this.comboWsdlPolicy.SelectedIndexChanged += new System.EventHandler(this.comboWsdlPolicy_SelectedIndexChanged);
			// 
			// comboService
			// 
			this.comboService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboService.Enabled = false;
			this.comboService.Location = new System.Drawing.Point(216, 436);
			this.comboService.Name = "comboService";
			this.comboService.Size = new System.Drawing.Size(121, 21);
			this.comboService.TabIndex = 42;
			this.comboService.SelectedIndexChanged += new System.EventHandler(this.comboService_SelectedIndexChanged);
			// 
			// comboPort
			// 
			this.comboPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboPort.Enabled = false;
			this.comboPort.Location = new System.Drawing.Point(216, 460);
			this.comboPort.Name = "comboPort";
			this.comboPort.Size = new System.Drawing.Size(121, 21);
			this.comboPort.TabIndex = 45;
			this.comboPort.SelectedIndexChanged += new System.EventHandler(this.comboPort_SelectedIndexChanged);
			// 
			// comboOperation
			// 
			this.comboOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboOperation.Enabled = false;
			this.comboOperation.Location = new System.Drawing.Point(216, 484);
			this.comboOperation.Name = "comboOperation";
			this.comboOperation.Size = new System.Drawing.Size(121, 21);
			this.comboOperation.TabIndex = 48;
			// 
			// textSrcIp
			// 
			this.textSrcIp.Enabled = false;
			this.textSrcIp.Location = new System.Drawing.Point(216, 508);
			this.textSrcIp.Name = "textSrcIp";
			this.textSrcIp.Size = new System.Drawing.Size(120, 20);
			this.textSrcIp.TabIndex = 51;
			this.textSrcIp.Text = "";
			// 
			// comboDataSeries
			// 
			this.comboDataSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDataSeries.Location = new System.Drawing.Point(112, 540);
			this.comboDataSeries.Name = "comboDataSeries";
			this.comboDataSeries.Size = new System.Drawing.Size(121, 21);
			this.comboDataSeries.TabIndex = 53;
			// 
			// lineFrame7
			// 
			this.lineFrame7.Location = new System.Drawing.Point(8, 564);
			this.lineFrame7.Name = "lineFrame7";
			this.lineFrame7.Size = new System.Drawing.Size(520, 4);
			this.lineFrame7.TabIndex = 52;
			this.lineFrame7.TabStop = false;
			this.lineFrame7.Text = "lineFrame7";
			// 
			// lineFrame8
			// 
			this.lineFrame8.Location = new System.Drawing.Point(8, 596);
			this.lineFrame8.Name = "lineFrame8";
			this.lineFrame8.Size = new System.Drawing.Size(519, 4);
			this.lineFrame8.TabIndex = 56;
			this.lineFrame8.TabStop = false;
			this.lineFrame8.Text = "lineFrame8";
			// 
			// lineFrame9
			// 
			this.lineFrame9.Location = new System.Drawing.Point(8, 371);
			this.lineFrame9.Name = "lineFrame9";
			this.lineFrame9.Size = new System.Drawing.Size(519, 4);
			this.lineFrame9.TabIndex = 57;
			this.lineFrame9.TabStop = false;
			this.lineFrame9.Text = "lineFrame9";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(128, 412);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 16);
			this.label9.TabIndex = 38;
			this.label9.Text = "&WSDL Policy:";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(128, 436);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(80, 16);
			this.label10.TabIndex = 41;
			this.label10.Text = "S&ervice:";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(128, 460);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(80, 16);
			this.label11.TabIndex = 44;
			this.label11.Text = "Po&rt:";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(128, 484);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(80, 16);
			this.label12.TabIndex = 47;
			this.label12.Text = "&Operation:";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(128, 508);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(80, 16);
			this.label13.TabIndex = 50;
			this.label13.Text = "Source &IP:";
			// 
			// labelCustomTo
			// 
			this.labelCustomTo.Location = new System.Drawing.Point(378, 382);
			this.labelCustomTo.Name = "labelCustomTo";
			this.labelCustomTo.Size = new System.Drawing.Size(16, 16);
			this.labelCustomTo.TabIndex = 35;
			this.labelCustomTo.Text = "&to";
			this.labelCustomTo.Visible = false;
			// 
			// labelCustomFrom
			// 
			this.labelCustomFrom.Location = new System.Drawing.Point(240, 381);
			this.labelCustomFrom.Name = "labelCustomFrom";
			this.labelCustomFrom.Size = new System.Drawing.Size(40, 16);
			this.labelCustomFrom.TabIndex = 33;
			this.labelCustomFrom.Text = "&From";
			this.labelCustomFrom.Visible = false;
			// 
			// chartView
			// 
			this.chartView.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.chartView.Location = new System.Drawing.Point(24, 40);
			this.chartView.Name = "chartView";
			this.chartView.NSeries = 1;
			this.chartView.NValues = 20;
			this.chartView.SerLegBox = true;
			this.chartView.Size = new System.Drawing.Size(488, 264);
			this.chartView.TabIndex = 71;
			this.chartView.TabStop = false;
			// 
			// linkChart
			// 
			this.linkChart.AutoSize = true;
			this.linkChart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkChart.LinkColor = System.Drawing.Color.Blue;
			this.linkChart.Location = new System.Drawing.Point(432, 572);
			this.linkChart.Name = "linkChart";
			this.linkChart.Size = new System.Drawing.Size(36, 17);
			this.linkChart.TabIndex = 72;
			this.linkChart.TabStop = true;
			this.linkChart.Text = "Chart";
			this.linkChart.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkChart_LinkClicked);
			// 
			// linkSave
			// 
			this.linkSave.AutoSize = true;
			this.linkSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkSave.LinkColor = System.Drawing.Color.Blue;
			this.linkSave.Location = new System.Drawing.Point(488, 572);
			this.linkSave.Name = "linkSave";
			this.linkSave.Size = new System.Drawing.Size(34, 17);
			this.linkSave.TabIndex = 73;
			this.linkSave.TabStop = true;
			this.linkSave.Text = "Save";
			this.linkSave.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSave_LinkClicked);
			// 
			// labelNoDataMsg
			// 
			this.labelNoDataMsg.Location = new System.Drawing.Point(32, 48);
			this.labelNoDataMsg.Name = "labelNoDataMsg";
			this.labelNoDataMsg.Size = new System.Drawing.Size(472, 16);
			this.labelNoDataMsg.TabIndex = 74;
			this.labelNoDataMsg.Text = "No data for specified time period";
			this.labelNoDataMsg.Visible = false;
			// 
			// dateCustomFrom
			// 
			this.dateCustomFrom.CustomFormat = "MM/dd/yyyy";
			this.dateCustomFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateCustomFrom.Location = new System.Drawing.Point(288, 379);
			this.dateCustomFrom.Name = "dateCustomFrom";
			this.dateCustomFrom.Size = new System.Drawing.Size(85, 20);
			this.dateCustomFrom.TabIndex = 34;
			this.dateCustomFrom.Value = new System.DateTime(2004, 6, 18, 0, 0, 0, 0);
			this.dateCustomFrom.Visible = false;
			// 
			// dateCustomTo
			// 
			this.dateCustomTo.CustomFormat = "MM/dd/yyyy";
			this.dateCustomTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateCustomTo.Location = new System.Drawing.Point(400, 379);
			this.dateCustomTo.Name = "dateCustomTo";
			this.dateCustomTo.Size = new System.Drawing.Size(85, 20);
			this.dateCustomTo.TabIndex = 36;
			this.dateCustomTo.Visible = false;
			this.dateCustomTo.ValueChanged += new System.EventHandler(this.dateCustomTo_ValueChanged);
			// 
			// ReportView
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.dateCustomTo);
			this.Controls.Add(this.dateCustomFrom);
			this.Controls.Add(this.labelNoDataMsg);
			this.Controls.Add(this.linkSave);
			this.Controls.Add(this.linkChart);
			this.Controls.Add(this.chartView);
			this.Controls.Add(this.labelCustomFrom);
			this.Controls.Add(this.labelCustomTo);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.lineFrame9);
			this.Controls.Add(this.lineFrame8);
			this.Controls.Add(this.lineFrame7);
			this.Controls.Add(this.comboDataSeries);
			this.Controls.Add(this.textSrcIp);
			this.Controls.Add(this.comboOperation);
			this.Controls.Add(this.comboPort);
			this.Controls.Add(this.comboService);
			this.Controls.Add(this.comboWsdlPolicy);
			this.Controls.Add(this.chkBxSrcIp);
			this.Controls.Add(this.chkBxOperation);
			this.Controls.Add(this.chkBxPort);
			this.Controls.Add(this.chkBxService);
			this.Controls.Add(this.chkBxWsdlPolicy);
			this.Controls.Add(this.comboView);
			this.Controls.Add(this.comboTimePeriod);
			this.Controls.Add(this.comboReportType);
			this.Controls.Add(this.lineFrame10);
			this.Controls.Add(this.lineFrame6);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lineFrame3);
			this.Controls.Add(this.lineFrame5);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lineFrame1);
			this.Controls.Add(this.lineFrame4);
			this.Name = "ReportView";
			this.Size = new System.Drawing.Size(538, 603);
			this.ResumeLayout(false);

		}
		#endregion

		private void UpdateFilterOptionFields()
		{
			comboOperation.Enabled = chkBxOperation.Checked;
			comboPort.Enabled = chkBxPort.Checked;
			comboService.Enabled = chkBxService.Checked;
			comboWsdlPolicy.Enabled = chkBxWsdlPolicy.Checked;
		}
		/// <summary>
		/// Checking the policy filter enables its combo and the service checkbox, and resets every
		/// lower level to unchecked and disabled, so a newly checked policy always starts as a
		/// policy-only filter. Unchecking disables the whole chain. Because GetReportData ignores
		/// disabled checkboxes, this keeps the chosen filter level in line with the enabled
		/// controls.
		/// </summary>
		private void chkBxWsdlPolicy_CheckedChanged(object sender, System.EventArgs e)
		{
			if(chkBxWsdlPolicy.Checked == true)
			{
				comboWsdlPolicy.Enabled = true;
				chkBxService.Enabled = true;
				chkBxService.Checked = false;
				comboService.Enabled = false;
				chkBxPort.Enabled = false;
				chkBxPort.Checked = false;
				comboPort.Enabled = false;
				chkBxOperation.Enabled = false;
				chkBxOperation.Checked = false;
				comboOperation.Enabled = false;
			}
			else
			{
				comboWsdlPolicy.Enabled = false;
				chkBxService.Enabled = false;
				chkBxService.Checked = false;
				comboService.Enabled = false;
				chkBxPort.Enabled = false;
				chkBxPort.Checked = false;
				comboPort.Enabled = false;
				chkBxOperation.Enabled = false;
				chkBxOperation.Checked = false;
				comboOperation.Enabled = false;
			}
		}

		/// <summary>
		/// Checking the service filter enables its combo and the port checkbox, keeps the port
		/// combo disabled, and clears and disables the operation level. Unchecking clears and
		/// disables both the port and the operation levels; setting chkBxPort.Checked to false
		/// raises the port handler as well.
		/// </summary>
		private void chkBxService_CheckedChanged(object sender, System.EventArgs e)
		{
			if(chkBxService.Checked == true)
			{
				comboService.Enabled = true;
				chkBxPort.Enabled = true;
				comboPort.Enabled = false;
				chkBxOperation.Enabled = false;
				chkBxOperation.Checked = false;
				comboOperation.Enabled = false;
			}
			else
			{
				comboService.Enabled = false;
				chkBxPort.Enabled = false;
				chkBxPort.Checked = false;
				comboPort.Enabled = false;
				chkBxOperation.Enabled = false;
				chkBxOperation.Checked = false;
				comboOperation.Enabled = false;
			}
		}

		/// <summary>
		/// The same pattern one level lower: checking enables the port combo and the operation
		/// checkbox, and unchecking clears and disables the operation level.
		/// </summary>
		private void chkBxPort_CheckedChanged(object sender, System.EventArgs e)
		{
			if(chkBxPort.Checked == true)
			{
				comboPort.Enabled = true;
				chkBxOperation.Enabled = true;
				comboOperation.Enabled = false;
			}
			else
			{
				comboPort.Enabled = false;
				chkBxOperation.Enabled = false;
				chkBxOperation.Checked = false;
				comboOperation.Enabled = false;
			}
		}

		/// <summary>
		/// Checking only enables the operation combo. Unchecking also disables the operation
		/// checkbox itself and the port combo but leaves the port checkbox enabled and checked, so
		/// GetReportData then picks the port level.
		/// </summary>
		private void chkBxOperation_CheckedChanged(object sender, System.EventArgs e)
		{
			if(chkBxOperation.Checked == true)
			{
				comboOperation.Enabled = true;
			}
			else
			{
				comboPort.Enabled = false;
				chkBxOperation.Enabled = false;
				comboOperation.Enabled = false;
			}
		}

		private void chkBxSrcIp_CheckedChanged(object sender, System.EventArgs e)
		{
			textSrcIp.Enabled = chkBxSrcIp.Checked;
		}

		/// <summary>
		/// Chooses the sampling constant from the interval length in ticks: under 3 days
		/// SAMPLING_HOURS, under 30 days SAMPLING_DAYS, under 120 days (30 × 4)
		/// SAMPLING_WEEKSINYEAR, and otherwise SAMPLING_MONTHSINYEAR. For example, a 10-day
		/// interval gets SAMPLING_DAYS, and an interval of exactly 3 days also gets SAMPLING_DAYS
		/// because the tests are strict less-than.
		/// </summary>
		private long GetSamplingPeriod(ReportInterval reportInterval)
		{
			long samplingPeriod = 0;
			long length = reportInterval.end.Ticks - reportInterval.start.Ticks;

			if (length < TimeSpan.TicksPerDay * 3)//3 day
			{
				samplingPeriod = Constant.WsdlReport.SamplingPeriod.SAMPLING_HOURS;
			}
			else
				if (length < TimeSpan.TicksPerDay * 30)//30 day
			{
				samplingPeriod = Constant.WsdlReport.SamplingPeriod.SAMPLING_DAYS;
			}
			else
				if (length < TimeSpan.TicksPerDay * 30 * 4)//120 day
			{
				samplingPeriod = Constant.WsdlReport.SamplingPeriod.SAMPLING_WEEKSINYEAR;
			}
			else
			{
				samplingPeriod = Constant.WsdlReport.SamplingPeriod.SAMPLING_MONTHSINYEAR;
			}

			return samplingPeriod;		
		}

		/// <summary>
		/// Builds a ReportConfig from the current controls, which requires a selection in every
		/// fixed combo; InitializeReportScreen ensures one. Time periods other than Custom take
		/// their interval from Utility.GetReportInterval, and the sampling period is set only for
		/// the Continuous view.
		/// </summary>
		private ReportConfig GetReportData()
		{
			ReportConfig reportConfig = new ReportConfig();

			reportConfig.reportType = (int)((ComboBoxItem)comboReportType.SelectedItem).Tag;
			reportConfig.viewType = (int)((ComboBoxItem)comboView.SelectedItem).Tag;
			reportConfig.timePeriod = (int)((ComboBoxItem)comboTimePeriod.SelectedItem).Tag;
			if (reportConfig.timePeriod == (int)General.ReportInfo.TimePeriod.custom)
			{
				reportConfig.interval = new ReportInterval();
				// Equal From and To values, as right after choosing Custom when both are set to
				// today, mean one whole day. The start becomes that date at midnight, and the end
				// becomes the next midnight minus one second, so 23:59:59 of the same day. Unequal
				// values are used as they stand, including any time of day.
				if(dateCustomFrom.Value == dateCustomTo.Value)
				{
					reportConfig.interval.start = dateCustomFrom.Value.Date;
					reportConfig.interval.end = dateCustomTo.Value.AddDays(1).Date.AddSeconds(-1);			
				}
				else
				{
					reportConfig.interval.end = dateCustomTo.Value;
					reportConfig.interval.start = dateCustomFrom.Value;
				}
			}
			else
			{
				reportConfig.interval = Utility.GetReportInterval(reportConfig.timePeriod);
			}
			if (reportConfig.viewType == (int)General.ReportInfo.FrequencyType.continuous)
			{
				reportConfig.samplingPeriod = (int)GetSamplingPeriod(reportConfig.interval);
			}
			// The IDs from the filter combos are recorded whenever the combos have items, even
			// when their level is not checked; filterOption decides which one the report actually
			// uses.
			if (comboWsdlPolicy.Items.Count > 0)
				reportConfig.policyId = (int)((ComboBoxItem)comboWsdlPolicy.SelectedItem).Tag;			
		    if (comboService.Items.Count > 0)
			{
				reportConfig.serviceId = (int)((ComboBoxItem)comboService.SelectedItem).Tag;
				// The service name is stored next to its index tag because both the restore step
				// and GetService look services up by name.
				reportConfig.service = ((ComboBoxItem)comboService.SelectedItem).Text;
			}
		    if (comboPort.Items.Count > 0)
				reportConfig.portId = (int)((ComboBoxItem)comboPort.SelectedItem).Tag;
		    if (comboOperation.Items.Count > 0)
				reportConfig.operationId = (int)((ComboBoxItem)comboOperation.SelectedItem).Tag;
		    // The deepest level that is both enabled and checked wins, in the order operation,
		    // port, service, policy. When none qualifies, filterOption keeps whatever value a new
		    // ReportConfig starts with.
		    if(chkBxOperation.Enabled && chkBxOperation.Checked)
				reportConfig.filterOption = (int)ReportConfig.WsdlFilterType.FT_OPERATION_ID;
			else if(chkBxPort.Enabled && chkBxPort.Checked)
				reportConfig.filterOption = (int)ReportConfig.WsdlFilterType.FT_PORT_ID;
			else if(chkBxService.Enabled && chkBxService.Checked)
				reportConfig.filterOption = (int)ReportConfig.WsdlFilterType.FT_SERVICE_ID;
			else if(chkBxWsdlPolicy.Enabled && chkBxWsdlPolicy.Checked)
				reportConfig.filterOption = (int)ReportConfig.WsdlFilterType.FT_POLICY_ID;
			// When the source-IP box is unchecked, an empty string is sent instead of the box's
			// text.
			if (chkBxSrcIp.Checked == true)
				reportConfig.sourceIp = textSrcIp.Text;
			else
				reportConfig.sourceIp = string.Empty;
			reportConfig.dataSeries = (int)((ComboBoxItem)comboDataSeries.SelectedItem).Tag;
			return reportConfig;
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Maps filterOption to the matching stored ID and returns -1 when filterOption is none of
		/// the four filter types.
		/// </summary>
		private int GetSelectedFilterId(ReportConfig reportConfig)
		{
			int filterId = -1;

			if(reportConfig.filterOption == (int)ReportConfig.WsdlFilterType.FT_OPERATION_ID)
				filterId = reportConfig.operationId;			
			else if(reportConfig.filterOption == (int)ReportConfig.WsdlFilterType.FT_PORT_ID)
				filterId = reportConfig.portId;			
			else if(reportConfig.filterOption == (int)ReportConfig.WsdlFilterType.FT_SERVICE_ID)
				filterId = reportConfig.serviceId;			
			else if(reportConfig.filterOption == (int)ReportConfig.WsdlFilterType.FT_POLICY_ID)
				filterId = reportConfig.policyId;			
			
			return filterId;
		}

		/// <summary>
		/// True when data equals the tag of the selected data-series item; SetWsdlReport calls this
		/// once for each group-by flag.
		/// </summary>
		private bool IsSelectedDataSeries(int data)
		{
			bool selectedDataSeries = false;
			
			if(data == (int)((ComboBoxItem)comboDataSeries.SelectedItem).Tag)
				selectedDataSeries = true;
			
			return selectedDataSeries;
		}

		private void btnChart_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Choosing Custom shows the pickers and resets both to today, which gives a one-day range
		/// that GetReportData widens to the whole day. Any other choice hides the pickers, and
		/// GetReportData then ignores their values.
		/// </summary>
		private void comboTimePeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if((int)((ComboBoxItem)comboTimePeriod.SelectedItem).Tag == (int)General.ReportInfo.TimePeriod.custom)
			{
				labelCustomFrom.Visible = true;
				labelCustomTo.Visible = true;
				dateCustomFrom.Visible = true;
				dateCustomTo.Visible = true;
				dateCustomFrom.Value = DateTime.Today;
				dateCustomTo.Value = DateTime.Today;
			}
			else
			{
				labelCustomFrom.Visible = false;
				labelCustomTo.Visible = false;
				dateCustomFrom.Visible = false;
				dateCustomTo.Visible = false;
			}
		}
		/// <summary>
		/// Rebuilds the operation list for a port and selects the first entry. The list is cleared
		/// before the empty check, so a port without operations leaves the combo empty.
		/// </summary>
		private void AdjustOperationsList(XWallConfigService.IsaWsdlPort portItem)
		{
			comboOperation.BeginUpdate();
			comboOperation.Items.Clear();
			XWallConfigService.IsaWsdlOperation[] operations = portItem.operations;
			if (operations == null || operations.Length <= 0)
			{
				comboOperation.EndUpdate();
				return;
			}
			for(int j = 0;j < operations.Length;j++)
			{
				comboItem = new Util.ComboBoxItem(operations[j].ID, j, operations[j].name);
				comboOperation.Items.Add(comboItem);
			}
			comboOperation.SelectedIndex = 0;
			comboOperation.EndUpdate();

		}
		/// <summary>
		/// Rebuilds the port list for a service, then moves on to the first port's operations.
		/// Setting SelectedIndex also raises comboPort_SelectedIndexChanged, which rebuilds the
		/// operations once before the explicit call below does it again.
		/// </summary>
		private void AdjustPortsList(XWallConfigService.IsaWsdlService serviceItem)
		{
			comboPort.BeginUpdate();
			comboPort.Items.Clear();
			XWallConfigService.IsaWsdlPort[] ports = serviceItem.ports;
			if (ports == null || ports.Length <= 0)
			{
				comboPort.EndUpdate();
				return;
			}
			for(int j = 0;j < ports.Length;j++)
			{
				comboItem = new Util.ComboBoxItem(ports[j].ID, j, ports[j].name);
				comboPort.Items.Add(comboItem);
			}
			comboPort.SelectedIndex = 0;
			comboPort.EndUpdate();
			AdjustOperationsList(ports[0]);
		}
		/// <summary>
		/// Called from the policy handler. Rebuilds the services for the chosen policy, then the
		/// ports and operations of its first service; the list is cleared first, so a policy
		/// without services leaves the combo empty.
		/// </summary>
		private void AdjustServicesList(XWallConfigService.IsaWsdlPolicy policyItem)
		{
			comboService.BeginUpdate();
			comboService.Items.Clear();
			XWallConfigService.IsaWsdlService[] services = policyItem.services;
			if (services == null || services.Length <= 0)
			{
				comboService.EndUpdate();
				return;
			}
			for(int j = 0;j < services.Length;j++)
			{
				comboItem = new Util.ComboBoxItem(j, services[j].name);
				comboService.Items.Add(comboItem);
			}
			comboService.SelectedIndex = 0;
			comboService.EndUpdate();
			AdjustPortsList(services[0]);
		}

		/// <summary>
		/// Restore counterpart of AdjustOperationsList; it selects the operation whose ID equals
		/// opId. It clears only after finding a non-empty array, so a port without operations
		/// leaves the earlier items in place, and when no ID matches, no item stays selected.
		/// </summary>
		private void FillOperationsList(XWallConfigService.IsaWsdlPort portItem, int opId)
		{
			if (portItem == null)
				return;
			comboOperation.BeginUpdate();
			XWallConfigService.IsaWsdlOperation[] operations = portItem.operations;
			if (operations == null || operations.Length <= 0)
			{
				comboOperation.EndUpdate();
				return;
			}
			comboOperation.Items.Clear();
			for(int j = 0;j < operations.Length;j++)
			{
				comboItem = new Util.ComboBoxItem(operations[j].ID, j, operations[j].name);
				comboOperation.Items.Add(comboItem);
				if (operations[j].ID == opId)
				{
					comboOperation.SelectedIndex = j;
				}
			}
			comboOperation.EndUpdate();

		}
		/// <summary>
		/// Restore counterpart of AdjustPortsList with the same rules: it selects by port ID, keeps
		/// the old items when the array is empty, and leaves no selection when no ID matches.
		/// </summary>
		private void FillPortsList(XWallConfigService.IsaWsdlService serviceItem, int portId)
		{
			if (serviceItem == null)
				return;
			comboPort.BeginUpdate();
			XWallConfigService.IsaWsdlPort[] ports = serviceItem.ports;
			if (ports == null || ports.Length <= 0)
			{
				comboPort.EndUpdate();
				return;
			}
			comboPort.Items.Clear();
			for(int j = 0;j < ports.Length;j++)
			{
				comboItem = new Util.ComboBoxItem(ports[j].ID, j, ports[j].name);
				comboPort.Items.Add(comboItem);
				if (ports[j].ID == portId)
				{
					comboPort.SelectedIndex = j;
				}
			}
			comboPort.EndUpdate();
		}


		/// <summary>
		/// Selects the service whose name equals the saved name. Unlike the port and operation
		/// fills, it falls back to the first service when nothing matches.
		/// </summary>
		private void FillServicesList(XWallConfigService.IsaWsdlPolicy policyItem, string service)
		{
			if (policyItem == null)
				return;
			comboService.BeginUpdate();
			XWallConfigService.IsaWsdlService[] services = policyItem.services;
			if (services == null || services.Length <= 0)
			{
				comboService.EndUpdate();
				return;
			}
			comboService.Items.Clear();
			for(int j = 0;j < services.Length;j++)
			{
				comboItem = new Util.ComboBoxItem(j, services[j].name);
				comboService.Items.Add(comboItem);
				if (services[j].name.Equals(service))
				{
					comboService.SelectedIndex = j;
				}
			}
			if (comboService.SelectedIndex < 0)
				comboService.SelectedIndex = 0;
			comboService.EndUpdate();
		}

		/// <summary>
		/// Rebuilds the policy combo from the summaries and selects the one whose ID equals
		/// policyId. When no ID matches, no item stays selected, and InitFilterOptions then falls
		/// back to the defaults through GetPolicy.
		/// </summary>
		private void FillPoliciesList(int policyId)
		{
			comboWsdlPolicy.BeginUpdate();
			comboWsdlPolicy.Items.Clear();
			for (int i = 0; i < policies.Count; i++)
			{
				XWallConfigService.IsaWsdlPolicyItem item = (XWallConfigService.IsaWsdlPolicyItem)policies[i];
				comboItem = new Util.ComboBoxItem(item.ID, i, item.name);
				comboWsdlPolicy.Items.Add(comboItem);
				if (item.ID == policyId)
				{
					comboWsdlPolicy.SelectedIndex = i;
				}
			}
			comboWsdlPolicy.EndUpdate();
			
		}

		/// <summary>
		/// Linear search of policyList by ID; it returns null when the ID is absent.
		/// </summary>
		private XWallConfigService.IsaWsdlPolicy GetPolicy(int id)
		{
			foreach(XWallConfigService.IsaWsdlPolicy policyItem in policyList)
			{
				if (policyItem.ID == id)
				{
					return policyItem;
				}
			}
			return null;
		}
		/// <summary>
		/// Runs whenever the policy selection changes, including the programmatic changes made
		/// during setup, and cascades down to ports and operations.
		/// </summary>
		private void comboWsdlPolicy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int id =  (int)((ComboBoxItem)comboWsdlPolicy.SelectedItem).Tag;
			XWallConfigService.IsaWsdlPolicy policy = GetPolicy(id);
			AdjustServicesList(policy);
		}

		/// <summary>
		/// Finds a service by its display name and skips entries whose name is null. It returns
		/// null for a null policy, a null services array or no match.
		/// </summary>
		private XWallConfigService.IsaWsdlService GetService(string name, XWallConfigService.IsaWsdlPolicy policyItem)
		{
			XWallConfigService.IsaWsdlService[] servicesList;
			if (policyItem == null)
				return null;
			servicesList = policyItem.services;
			if (servicesList != null)
			{
				foreach (XWallConfigService.IsaWsdlService item in servicesList)
				{
					if (item.name != null && item.name.Equals(name))
					{
						return item;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Resolves the selected policy first and then the service by name inside it, because
		/// service tags are only indices.
		/// </summary>
		private void comboService_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int policyId = (int)((ComboBoxItem)comboWsdlPolicy.SelectedItem).Tag;			
			XWallConfigService.IsaWsdlPolicy policy = GetPolicy(policyId);
			string name = ((ComboBoxItem)comboService.SelectedItem).Text;
			XWallConfigService.IsaWsdlService serviceItem = GetService(name, policy);
			AdjustPortsList(serviceItem);
		}

		/// <summary>
		/// Finds a port by ID and returns null for a null service, a missing ports array or no
		/// match.
		/// </summary>
		private XWallConfigService.IsaWsdlPort GetPort(int id, XWallConfigService.IsaWsdlService serviceItem)
		{
			if (serviceItem == null)
				return null;
			XWallConfigService.IsaWsdlPort[] portsList = serviceItem.ports;

			if (portsList != null)
			{
				foreach (XWallConfigService.IsaWsdlPort item in portsList)
				{
					if (item.ID == id)
					{
						return item;
					}		
				}
			}
			return null;
		}

		/// <summary>
		/// Walks from policy to service to port using the three combos' current selections before
		/// rebuilding the operations, so all three combos must have a selected item when this
		/// handler runs.
		/// </summary>
		private void comboPort_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			XWallConfigService.IsaWsdlPolicy policy = null;
			XWallConfigService.IsaWsdlService serviceItem = null;
			XWallConfigService.IsaWsdlPort portItem = null;
			int id = (int)((ComboBoxItem)comboWsdlPolicy.SelectedItem).Tag;			
			policy = GetPolicy(id);
			string name = ((ComboBoxItem)comboService.SelectedItem).Text;
			serviceItem = GetService(name, policy);
			id = (int)((ComboBoxItem)comboPort.SelectedItem).Tag;	
			portItem = GetPort(id, serviceItem);
			AdjustOperationsList(portItem);
		}

		private DateTime GetDateTimeFromString(string date)
		{
			DateTime converted;

			IFormatProvider culture = new CultureInfo("en-US", false);
			string format = "ddd MMM dd HH:mm:ss ???zzz yyyy";// Thu Jun 3 00:00:00 EDT 2004

			converted = DateTime.ParseExact(date, format, culture, DateTimeStyles.None);

			return converted;
		}

		/// <summary>
		/// Turns one report timestamp into an X-axis label. The string is split on spaces and its
		/// fourth token, the time, on colons; token 0 is read as the weekday, token 1 as the month
		/// abbreviation, token 2 as the day and token 5 as a four-digit year. The view type is
		/// checked first: Totals gives "Total", and the hourly average gives hour:minute.
		/// </summary>
		private string GetProperLegend(string datetime, ReportConfig reportConfig)
		{

			string properLegend = null;
			ReportInterval interval = reportConfig.interval;
			// The count argument equals the string length, a limit that is never reached, so the
			// string is split at every space.
			string[] datetimeTemp = datetime.Split(new Char[]{' '}, datetime.Length);
			string[] time = datetimeTemp[3].Split(new Char[]{':'}, datetimeTemp[3].Length);
			TimeSpan ts = interval.end - interval.start;

			if (reportConfig.viewType == (int)General.ReportInfo.FrequencyType.totals)
			{
				return "Total";
			}
			else if (reportConfig.viewType == (int)General.ReportInfo.FrequencyType.averageByHour)
			{
				return properLegend = time[0] + ":" + time[1];
			}
			else if (ts.TotalDays <= 3)
			{
				if (reportConfig.timePeriod == (int)General.ReportInfo.TimePeriod.last24Hours || ts.TotalDays > 1)
				{
					properLegend = datetimeTemp[0] + " " + time[0] + ":" + time[1];
				}
				else
				{
					properLegend = time[0] + ":" + time[1];
				}
			}
			else if (ts.TotalDays <= 30)
			{
				properLegend = datetimeTemp[1] + " " + datetimeTemp[2];
			}
			else if (ts.TotalDays <= 120)
			{
				// calendar turns the month abbreviation into its number, and Substring(2) drops
				// the first two characters of the year token, so a four-digit year is shown as its
				// last two digits.
				properLegend = calendar[datetimeTemp[1]] + "/" + datetimeTemp[2] + "/" + datetimeTemp[5].Substring(2);
			}
			else
			{
				properLegend = datetimeTemp[1] + " " + datetimeTemp[5].Substring(2); 
			}

			return properLegend;
		}

		/// <summary>
		/// Copies the config into the service request. filterItemID comes from GetSelectedFilterId,
		/// and each groupBy flag is true only when its data-series value matches the selected combo
		/// entry; the combo is read directly here, not reportConfig.dataSeries.
		/// </summary>
		private XWallConfigService.IsaWsdlReport SetWsdlReport(ReportConfig reportConfig)
		{
			XWallConfigService.IsaWsdlReport wsdlReport = new XWallConfigService.IsaWsdlReport();
			wsdlReport.reportType = reportConfig.reportType;
			wsdlReport.end = reportConfig.interval.end;
			wsdlReport.start = reportConfig.interval.start;
			wsdlReport.samplingPeriod = reportConfig.samplingPeriod;
			wsdlReport.frequencyType = reportConfig.viewType;
			wsdlReport.filterItemID = GetSelectedFilterId(reportConfig);
			wsdlReport.filterSourceIp = reportConfig.sourceIp;
			wsdlReport.groupByPolicy = IsSelectedDataSeries((int)General.ReportInfo.DataSeries.group_by_policyId);
			wsdlReport.groupByPort = IsSelectedDataSeries((int)General.ReportInfo.DataSeries.group_by_portId);
			wsdlReport.groupByOperation = IsSelectedDataSeries((int)General.ReportInfo.DataSeries.group_by_operationId);
			wsdlReport.groupByResponseStatus = IsSelectedDataSeries((int)General.ReportInfo.DataSeries.group_by_responseStatus);
			wsdlReport.groupBySourceIp = IsSelectedDataSeries((int)General.ReportInfo.DataSeries.group_by_sourceIP);

			return wsdlReport;
		}


		/// <summary>
		/// Requests and draws the report for the current criteria. If the filter settings have
		/// reporting disabled, it hides the chart and shows the disabled message, and also an error
		/// dialog except on the first such call. A service exception or a null reply resets the
		/// cursor and returns early; each exit path has to reset the wait cursor.
		/// </summary>
		private void linkChart_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Util.Utility.FilterSettings settings = Util.Utility.GetFilterSettings();
			if (!settings.reporting)
			{
				if (initializing)
				{
					initializing = false;
				}
				else
				{
					Util.Utility.Error(this, "Reporting is currently disabled. Use 'Enable Reporting' task to enable reporting.");

				}
				chartView.Visible = false;
				labelNoDataMsg.Text = "Reporting is currently disabled. Use 'Enable Reporting' task to enable reporting.";
				labelNoDataMsg.Visible = true;
				return;
			}		

			Cursor.Current = Cursors.WaitCursor;

			ReportConfig reportConfig = GetReportData();
			XWallConfigService.IsaWsdlReport wsdlReport = SetWsdlReport(reportConfig);
			string reportData = null;
			try
			{
				reportData = config.getWsdlReport(wsdlReport);
			}
			catch(Exception ex)
			{
				Util.Utility.Error(this, "Report failed.", ex);
				Cursor.Current = Cursors.Default;
				return;
			}
			if (reportData == null)
			{
				Util.Utility.Error(this, "Bad report data received.");
				chartView.Visible = false;
				labelNoDataMsg.Visible = true;
				Cursor.Current = Cursors.Default;
				return;
			}

			try
			{
				// The reply is split on newlines: the first line is a comma-separated header, and
				// each later line holds a timestamp followed by one value per series. A trailing
				// empty line left by a final newline is dropped, so a reply holding only a header
				// counts as fewer than two lines and shows the no-data message.
				string[] lines = reportData.Split(new Char[]{'\n'}, reportData.Length);
				ArrayList lineList = new ArrayList(lines);
				if(((string)lineList[lines.Length-1]).Length == 0)
				{
					lineList.Remove(lineList[lines.Length-1]);
					lines = (String[])lineList.ToArray(typeof(string));
				}
				if (lines.Length < 2)
				{
					chartView.Visible = false;
					labelNoDataMsg.Visible = true;
				}
				else
				{
					// Clears the previous values, series legends and X labels so that a redraw
					// with fewer series or points leaves nothing from the last chart.
					chartView.ClearData(ClearDataFlag.Values);
					chartView.SerLeg.Clear();
					chartView.AxisX.ClearLabels();
					chartView.Titles[0].Text = ((ComboBoxItem)comboReportType.SelectedItem).Text + 
									" " + ((ComboBoxItem)comboTimePeriod.SelectedItem).Text;
					chartView.Visible = true;
					labelNoDataMsg.Visible = false;
					chartView.ToolBar = false;
					// The header's first column becomes the X-axis title and the remaining columns
					// become the series legends, so OpenData receives headerLine.Length-1 series
					// and lines.Length-1 points.
					string[] headerLine = lines[0].Split(new Char[]{','}, lines[0].Length);
					chartView.AxisX.Title.Text = headerLine[0];
					chartView.AxisY.Title.Text = ((ComboBoxItem)comboReportType.SelectedItem).Text;
					for(int i=1;i<headerLine.Length;i++)
					{
						chartView.SerLeg[i-1] = headerLine[i];
					}
					chartView.OpenData(COD.Values,headerLine.Length-1,lines.Length-1);
					// Starting at 0 and 1 keeps zero inside the Y range and the maximum at 1 or
					// more, even when every value is zero.
					double dataMin = 0;
					double dataMax = 1;
					for(int i=1;i<lines.Length;i++)
					{
						string datetime;
						string[] values;
						// values holds every token of the line, including the timestamp at index
						// 0, so the inner loop starts at 1 and stores token j in series j-1. For
						// example, a timestamp followed by 3 and 7 sets point i-1 to 3 in series 0
						// and to 7 in series 1. An empty timestamp ends the loop early.
						ParseReportToken(lines[i], out datetime, out values);
						// datetime: Thu Jun 3 00:00:00 EDT 2004, values: 2 (no. of hits)
						if (datetime.Length == 0)
							break;
						chartView.Legend[i-1] = GetProperLegend(datetime, reportConfig);
						for(int j=1;j<values.Length;j++)
						{
							double value = (Double.Parse(values[j]));
							chartView.Value[j-1,i-1] = value;
							if (dataMin > value)
								dataMin = value;
							if (dataMax < value)
								dataMax = value;
						}
					}
					// The maximum is truncated to int before GetProperYMaxValue rounds it up, and
					// the minimum, which is never above 0, is used as it stands.
					chartView.AxisY.Max = GetProperYMaxValue((int)dataMax);
					chartView.AxisY.Min = dataMin;
					chartView.CloseData(COD.Values);
					chartView.RecalcScale();
				}
			}
			catch(Exception ex)
			{
				// Any parse failure, such as a missing token or a non-numeric value, lands here:
				// the chart is hidden and the no-data label is shown.
				Util.Utility.Error(this, "Bad report data received.", ex);
				chartView.Visible = false;
				labelNoDataMsg.Visible = true;
			}
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Rounds the Y maximum up to a step of 5 up to 50, of 50 up to 1000, and of 500 above
		/// that. Exact multiples still move up a full step: 37 becomes 40, 40 becomes 45, 120
		/// becomes 150 and 1200 becomes 1500. Values of 1 or less are returned unchanged.
		/// </summary>
		private int GetProperYMaxValue(int ymax)
		{
			if (ymax > 1)
			{
				if (ymax <= 50) 
				{
					ymax = ymax + (5 - ymax % 5);
				}
				else if (ymax <= 1000)
				{
					ymax = ymax + (50 - ymax % 50);
				}
				else
				{
					ymax = ymax + (500 - ymax % 500);
				}
			}
			return ymax; 
		
		}

		/// <summary>
		/// Splits one data line on commas. xvalue is the first token and yvalues is the whole token
		/// array, first token included, which is why callers read values from index 1.
		/// </summary>
		private void ParseReportToken(string reportToken, out string xvalue, out string[] yvalues)
		{
			string[] remainingTokens;
			string[] tokens = reportToken.Split(new Char[]{','}, reportToken.Length);
			xvalue = tokens[0];
			remainingTokens = tokens;
			yvalues = remainingTokens;
		}

		/// <summary>
		/// Stores the current criteria and then redraws with them, so the chart matches what was
		/// saved. It passes a null sender and null arguments, which the chart handler does not
		/// read.
		/// </summary>
		private void linkSave_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ReportConfig reportConfig = null;

			reportConfig = GetReportData();
			// SAVE the chart configuration
			Util.Utility.SaveReportSettings(reportConfig);
			// Do not forget to refresh the chart 
			linkChart_LinkClicked(null, null);

			// Success Message
			Util.Utility.Alert(this, "Report updated & saved successfully.");
		}

		/// <summary>
		/// Rebuilds the checkbox chain for a saved filter level from the top down. Checking a
		/// parent raises its handler, which unchecks and disables the levels below, so each child
		/// must be enabled and checked after its parent. The final direct handler call applies the
		/// deepest level's state even when Checked did not change and so raised no event; an
		/// unknown filterOption leaves every checkbox as it is.
		/// </summary>
		private void SetCheckedFilterOption(int filterOption)
		{
			if (filterOption == (int)ReportConfig.WsdlFilterType.FT_POLICY_ID)
			{
				chkBxWsdlPolicy.Checked = true;
				chkBxWsdlPolicy_CheckedChanged(this, null);
			}
			else if (filterOption == (int)ReportConfig.WsdlFilterType.FT_SERVICE_ID)
			{
				chkBxWsdlPolicy.Checked = true;
				chkBxService.Enabled = true;
				chkBxService.Checked = true;
				chkBxService_CheckedChanged(this, null);
			}
			else if (filterOption == (int)ReportConfig.WsdlFilterType.FT_PORT_ID)
			{
				chkBxWsdlPolicy.Checked = true;
				chkBxService.Enabled = true;
				chkBxService.Checked = true;
				chkBxPort.Enabled = true;
				chkBxPort.Checked = true;
				chkBxPort_CheckedChanged(this, null);
			}
			else if (filterOption == (int)ReportConfig.WsdlFilterType.FT_OPERATION_ID)
			{
				chkBxWsdlPolicy.Checked = true;
				chkBxService.Enabled = true;
				chkBxService.Checked = true;
				chkBxPort.Enabled = true;
				chkBxPort.Checked = true;
				chkBxOperation.Enabled = true;
				chkBxOperation.Checked = true;
				chkBxOperation_CheckedChanged(this, null);
			}
		}

		/// <summary>
		/// Compares calendar dates only, ignoring the time of day. When To falls before From, the
		/// user is alerted and To is moved to From's date at midnight; that assignment raises this
		/// handler again, but the dates are then equal, so it does not loop.
		/// </summary>
		private void dateCustomTo_ValueChanged(object sender, System.EventArgs e)
		{
			long datetoTicks = dateCustomTo.Value.Date.Ticks;
			long datefromTicks = dateCustomFrom.Value.Date.Ticks;

			if(datetoTicks < datefromTicks)
			{
				Util.Utility.Alert(this, "'To' date can not precede 'From' date.");
				dateCustomTo.Value = new System.DateTime(dateCustomFrom.Value.Date.Ticks);		
			}
		}
	}
}
