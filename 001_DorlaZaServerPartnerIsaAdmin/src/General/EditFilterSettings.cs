/*
 * Provides a dialog for editing the filter's system settings: ports, global alert mail fields, log
 * level and the filter flags. The Load event fills the controls from Utility.GetFilterSettings. OK
 * runs SaveFilterSettings, which validates the ports and applies the reporting flag through the
 * XWall config service. It then updates the named ISA alert's send-mail action, or creates the
 * event definition and alert when the alert is missing, and only then persists the settings. The
 * form closes only when every step succeeds; Cancel closes it without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using FPCLib;

namespace DorlaZa.Server.Partner.Isa.Admin.General
{
	public class EditFilterSettings : System.Windows.Forms.Form
	{
		#region Forum Components
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox PassThroughCheckBox;
        private System.Windows.Forms.CheckBox BlockAllCheckBox;
        private System.Windows.Forms.Button EditFilterSettingsOKButton;
        private System.Windows.Forms.Button EditFilterSettingsCancelButton;
		/// <summary>
		/// Taken from Utility.XWConfig in the constructor; SaveFilterSettings calls
		/// configureReporting on it, so it must be set before OK is clicked.
		/// </summary>
		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.XWallConfig config;
        private System.Windows.Forms.CheckBox LogDebugMessagesCheckBox;
        private System.Windows.Forms.FolderBrowserDialog tempFolderBrowserDialog;
        private UtilityLibrary.Wizards.LineFrame lineFrame1;
		#endregion

		#region Generated Code
		public EditFilterSettings()
		{
			InitializeComponent();
            this.config = Utility.XWConfig;
		}
		#endregion

        #region Disposal
		protected override void Dispose( bool disposing )
		{
			// Disposing the container also disposes toolTip1, which was created with
			// this.components.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
        System.Windows.Forms.Label label6;
        System.Windows.Forms.Label label7;
        System.Windows.Forms.TextBox SMTPServerTextBox;
        System.Windows.Forms.TextBox FromAddressTextBox;
        System.Windows.Forms.ComboBox LogLevelComboBox;
		System.Windows.Forms.CheckBox EnableReportingCheckBox;
        System.Windows.Forms.Label label1;
        System.Windows.Forms.GroupBox groupBox1;
        System.Windows.Forms.TextBox ToAddressTextBox;
        System.Windows.Forms.GroupBox groupBox2;
		System.Windows.Forms.GroupBox groupBox3;
		System.Windows.Forms.ToolTip toolTip1;
        UtilityLibrary.WinControls.NumericTextBox listenerPortTextBox;
        UtilityLibrary.WinControls.NumericTextBox configPortTextBox;
		System.Windows.Forms.Label label8;
		System.ComponentModel.IContainer components;

		/// <summary>
		/// Builds three group boxes (server ports, alert mail, filter flags) and wires Load, OK,
		/// Cancel, Block All and log level handlers. AcceptButton makes Enter trigger the OK click
		/// handler, and CancelButton makes Escape trigger Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.PassThroughCheckBox = new System.Windows.Forms.CheckBox();
			this.BlockAllCheckBox = new System.Windows.Forms.CheckBox();			
			this.LogDebugMessagesCheckBox = new System.Windows.Forms.CheckBox();
			this.EditFilterSettingsOKButton = new System.Windows.Forms.Button();
			this.EditFilterSettingsCancelButton = new System.Windows.Forms.Button();
			this.tempFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.listenerPortTextBox = new UtilityLibrary.WinControls.NumericTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.SMTPServerTextBox = new System.Windows.Forms.TextBox();
			this.FromAddressTextBox = new System.Windows.Forms.TextBox();
			this.LogLevelComboBox = new System.Windows.Forms.ComboBox();
			this.EnableReportingCheckBox = new System.Windows.Forms.CheckBox();
			this.ToAddressTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.configPortTextBox = new UtilityLibrary.WinControls.NumericTextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);

			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();

			this.label2.Location = new System.Drawing.Point(16, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(76, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "&Listener Port";
			
			this.label3.Location = new System.Drawing.Point(20, 22);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "&Log Level";

			this.PassThroughCheckBox.Location = new System.Drawing.Point(16, 56);
			this.PassThroughCheckBox.Name = "PassThroughCheckBox";
			this.PassThroughCheckBox.Size = new System.Drawing.Size(139, 16);
			this.PassThroughCheckBox.TabIndex = 15;
			this.PassThroughCheckBox.Text = "Pass T&hrough";
			
			this.BlockAllCheckBox.Location = new System.Drawing.Point(16, 84);
			this.BlockAllCheckBox.Name = "BlockAllCheckBox";
			this.BlockAllCheckBox.Size = new System.Drawing.Size(139, 16);
			this.BlockAllCheckBox.TabIndex = 16;
            this.BlockAllCheckBox.Text = "&Block All";
			this.BlockAllCheckBox.CheckedChanged += new System.EventHandler(this.BlockAllCheckBox_CheckedChanged);
			
            this.LogDebugMessagesCheckBox.Location = new System.Drawing.Point(208, 56);
            this.LogDebugMessagesCheckBox.Name = "LogDebugMessagesCheckBox";
            this.LogDebugMessagesCheckBox.Size = new System.Drawing.Size(139, 16);
            this.LogDebugMessagesCheckBox.TabIndex = 18;
            this.LogDebugMessagesCheckBox.Text = "Log &Debug Messages";
			
			this.EditFilterSettingsOKButton.Location = new System.Drawing.Point(200, 380);
			this.EditFilterSettingsOKButton.Name = "EditFilterSettingsOKButton";			
			this.EditFilterSettingsOKButton.TabIndex = 19;
			this.EditFilterSettingsOKButton.Text = "OK";
			this.EditFilterSettingsOKButton.Click += new System.EventHandler(this.EditFilterSettingsOKButton_Click);

			this.EditFilterSettingsCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.EditFilterSettingsCancelButton.Location = new System.Drawing.Point(289, 380);
			this.EditFilterSettingsCancelButton.Name = "EditFilterSettingsCancelButton";
			this.EditFilterSettingsCancelButton.TabIndex = 20;
			this.EditFilterSettingsCancelButton.Text = "Cancel";
			this.EditFilterSettingsCancelButton.Click += new System.EventHandler(this.EditFilterSettingsCancelButton_Click);

            this.lineFrame1.Location = new System.Drawing.Point(0, 372);
			this.lineFrame1.Name = "lineFrame1";
            this.lineFrame1.Size = new System.Drawing.Size(420, 4);
			this.lineFrame1.TabIndex = 15;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			
			this.listenerPortTextBox.Location = new System.Drawing.Point(100, 20);
			this.listenerPortTextBox.Name = "listenerPortTextBox";
			this.listenerPortTextBox.SetRange = new System.Drawing.Size(0, 65535);
			this.listenerPortTextBox.Size = new System.Drawing.Size(56, 20);
			this.listenerPortTextBox.TabIndex = 2;
			this.listenerPortTextBox.Text = "0";
			
			this.label6.Location = new System.Drawing.Point(16, 22);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(84, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "SMTP Ser&ver";
			
			this.label7.Location = new System.Drawing.Point(16, 52);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(84, 16);
			this.label7.TabIndex = 12;
			this.label7.Text = "Fro&m Address";
			
			this.SMTPServerTextBox.Location = new System.Drawing.Point(100, 20);
			this.SMTPServerTextBox.Name = "SMTPServerTextBox";
			this.SMTPServerTextBox.Size = new System.Drawing.Size(248, 20);
			this.SMTPServerTextBox.TabIndex = 11;
			this.SMTPServerTextBox.Text = "";
			
			this.FromAddressTextBox.Location = new System.Drawing.Point(100, 50);
			this.FromAddressTextBox.Name = "FromAddressTextBox";
			this.FromAddressTextBox.Size = new System.Drawing.Size(248, 20);
			this.FromAddressTextBox.TabIndex = 13;
			this.FromAddressTextBox.Text = "";
			
			this.LogLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LogLevelComboBox.Location = new System.Drawing.Point(80, 20);
			this.LogLevelComboBox.Name = "LogLevelComboBox";
			this.LogLevelComboBox.Size = new System.Drawing.Size(268, 21);
			this.LogLevelComboBox.TabIndex = 4;
			this.LogLevelComboBox.SelectedIndexChanged += new System.EventHandler(this.LogLevelComboBox_SelectedIndexChanged);

			this.EnableReportingCheckBox.Location = new System.Drawing.Point(8, 338);
			this.EnableReportingCheckBox.Name = "EnableReportingCheckBox";
			this.EnableReportingCheckBox.Size = new System.Drawing.Size(140, 16);
			this.EnableReportingCheckBox.TabIndex = 17;
			this.EnableReportingCheckBox.Text = "&Enable WS Reporting";
			
			this.ToAddressTextBox.Location = new System.Drawing.Point(100, 80);
			this.ToAddressTextBox.Name = "ToAddressTextBox";
			this.ToAddressTextBox.Size = new System.Drawing.Size(248, 20);
			this.ToAddressTextBox.TabIndex = 14;
			this.ToAddressTextBox.Text = "";
            this.toolTip1.SetToolTip(this.ToAddressTextBox, "You can configure the alerts so that they are sent to multiple recipients. Use semi-colon to seperate multiple addresses.\\n\\texample: someone@mail.example;example@mail.example");

			this.label1.Location = new System.Drawing.Point(16, 82);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 16);
			this.label1.TabIndex = 20;
			this.label1.Text = "T&o Address(es)";
			
			this.groupBox1.Controls.Add(this.configPortTextBox);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.listenerPortTextBox);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(8, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(356, 80);
			this.groupBox1.TabIndex = 21;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Forum XWall Server Settings";
			
			this.configPortTextBox.Location = new System.Drawing.Point(100, 48);
			this.configPortTextBox.Name = "configPortTextBox";
			this.configPortTextBox.SetRange = new System.Drawing.Size(0, 65535);
			this.configPortTextBox.Size = new System.Drawing.Size(56, 20);
			this.configPortTextBox.TabIndex = 11;
			this.configPortTextBox.Text = "0";
			
			this.label8.Location = new System.Drawing.Point(16, 52);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(76, 16);
			this.label8.TabIndex = 10;
			this.label8.Text = "&Config Port";
			
			this.groupBox2.Controls.Add(this.ToAddressTextBox);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.SMTPServerTextBox);
			this.groupBox2.Controls.Add(this.FromAddressTextBox);
			this.groupBox2.Location = new System.Drawing.Point(8, 94);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(356, 112);
			this.groupBox2.TabIndex = 22;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Global Alert Settings";
			
			this.groupBox3.Controls.Add(this.LogDebugMessagesCheckBox);
			this.groupBox3.Controls.Add(this.PassThroughCheckBox);
			this.groupBox3.Controls.Add(this.BlockAllCheckBox);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Controls.Add(this.LogLevelComboBox);
			this.groupBox3.Location = new System.Drawing.Point(8, 216);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(356, 112);
			this.groupBox3.TabIndex = 23;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Filter Settings";

			this.AcceptButton = this.EditFilterSettingsOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.EditFilterSettingsCancelButton;
			this.ClientSize = new System.Drawing.Size(370, 411);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.EnableReportingCheckBox);
			this.Controls.Add(this.lineFrame1);
			this.Controls.Add(this.EditFilterSettingsCancelButton);
			this.Controls.Add(this.EditFilterSettingsOKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditFilterSettings";
			this.ShowInTaskbar = false;
			this.Text = "Configure System Settings";
			this.Load += new System.EventHandler(this.EditFilterSettings_Load);

			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Action Functions

		/// <summary>
		/// Runs from the Load handler, so the combo items are added once per form instance; calling
		/// it a second time would append a second set of three items.
		/// </summary>
		void InitializeFilterSettings()
		{
			Utility.FilterSettings settings = Utility.GetFilterSettings();
			listenerPortTextBox.Text = settings.listenerPort.ToString();
			configPortTextBox.Text = settings.configPort.ToString();
			SMTPServerTextBox.Text = settings.smtpServer;
			FromAddressTextBox.Text = settings.fromAddress;
			ToAddressTextBox.Text = settings.toAddress;
			PassThroughCheckBox.Checked = settings.passThrough;
			// Setting Checked to true here raises BlockAllCheckBox_CheckedChanged, which disables
			// Pass Through from the start.
			BlockAllCheckBox.Checked = settings.blockAll;
			LogDebugMessagesCheckBox.Checked = settings.logDebugMessages;
			EnableReportingCheckBox.Checked = settings.reporting;

			// Builds exactly three items, one per level 0..2, with text from Constant.LogLevel;
			// SaveFilterSettings reads the chosen level back through the item's Tag.
			ComboBoxItem[] items = new ComboBoxItem[3];
			for (int level = 0; level < items.Length; level ++)
			{
				items[level] = new ComboBoxItem(level, Constant.LogLevel[level]);
			}
			LogLevelComboBox.Items.AddRange(items);
			// A stored level outside 0..2, such as 5 or -1, falls back to index 2. Setting
			// SelectedIndex fires LogLevelComboBox_SelectedIndexChanged, which sets the debug
			// checkbox's Enabled state.
			if (settings.logLevel > 2 || settings.logLevel < 0)
			{
				LogLevelComboBox.SelectedIndex = 2;
			}
			else
			{
				LogLevelComboBox.SelectedIndex = settings.logLevel;
			}
            // by default hide debug messages checkbox
            LogDebugMessagesCheckBox.Visible = false;

		}

		/// <summary>
		/// Checks only that both port fields pass Utility.IsInteger; mail fields may be empty, and
		/// no port range is checked here.
		/// </summary>
		bool ValidateInput()
		{
			
			if (!Utility.IsInteger(listenerPortTextBox.Text))
			{
				return false;
			}
			if (!Utility.IsInteger(configPortTextBox.Text)) 
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Returns true only if validation, the reporting call and the alert update or creation all
		/// succeed. Each failure shows an error, restores the cursor and returns false, so the
		/// dialog stays open. Reporting is applied before the alert step, so a later alert failure
		/// leaves reporting already changed while the settings are not persisted.
		/// </summary>
		bool SaveFilterSettings()
		{
			if (!ValidateInput())
			{
                Utility.Error(this, "Please enter all the essential fields and\nmake sure that all the values are entered in correct format");
				return false;
			}
			Cursor.Current = Cursors.WaitCursor;
			Utility.FilterSettings settings = new Utility.FilterSettings();
			settings.listenerPort = int.Parse(listenerPortTextBox.Text.Trim());
			settings.configPort = int.Parse(configPortTextBox.Text.Trim());
            // SelectedItem is non-null here because Load always sets SelectedIndex and the
            // DropDownList style allows no free text.
            ComboBoxItem item = (ComboBoxItem) LogLevelComboBox.SelectedItem;
			settings.logLevel = (int) item.Tag;
			settings.smtpServer = SMTPServerTextBox.Text.Trim();
			settings.fromAddress = FromAddressTextBox.Text.Trim();
			settings.toAddress = ToAddressTextBox.Text.Trim();
			settings.passThrough = PassThroughCheckBox.Checked;
			settings.blockAll = BlockAllCheckBox.Checked;
			settings.logDebugMessages = LogDebugMessagesCheckBox.Checked;	
            settings.reporting = EnableReportingCheckBox.Checked;
            
            // configure reporting
            try
            {
                IsaConfigError reportingError = config.configureReporting(settings.reporting);
                // A non-zero errorCode is used directly as the index into
                // Constant.Message.ConfigErrorMessages, and reason is shown alongside it.
                if (reportingError.errorCode != 0)
                {
                    Utility.Error(this, Constant.Message.ConfigErrorMessages[reportingError.errorCode], reportingError.reason);
                    Cursor.Current = Cursors.Default;
                    return false;
                }
            }
            catch (Exception exSetting)
            {
                Utility.Error(this, exSetting.Message);
                Cursor.Current = Cursors.Default;
                return false;
            }


            // Any FileNotFoundException in this block, including one from the alert lookup, sends
            // control to the create path below; other exceptions end up at the final catch.
            try
            {
                FPCLib.FPCAlert alert = Utility.FpcArray.Alerts["Forum XWall Alert"];
                FPCLib.FPCAlertActions alertActions = alert.Actions;
                alertActions.SetSendMail("Forum XWall Alert Action", settings.smtpServer, settings.fromAddress, settings.toAddress, string.Empty);
                alertActions.Save(true, true);
            }
            catch (System.IO.FileNotFoundException)
            {
                try
                {
                    Object unspecified = null;
                    FPCLib.FPCEventDefinitions eventDefinitions = Utility.FpcArray.RuleElements.EventDefinitions;

                    // The lookup result is discarded; it only tests whether the event definition
                    // exists, and if not, one is added with zero thresholds and saved.
                    try
                    {
                        FPCLib.FPCEventDefinition eventDefinition = eventDefinitions["Forum XWall Event"];
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        // Uses the same identifier string as the alert added below, which ties the
                        // new alert to this event definition.
                        FPCLib.FPCEventDefinition eventDefinition = eventDefinitions.Add("Forum XWall Event", "{F27F2B31-E770-47f8-96E5-13B3D52D2F0E}", ref unspecified);

                        eventDefinition.EventsBeforeRaise = 0;
                        eventDefinition.MinutesBeforeReRaise = 0;
                        eventDefinition.MinEventsPerSecond = 0;
                        eventDefinition.Save(true, true);
                    }
                        
                }
                catch (Exception ex1)
                {
                    Utility.Error(this, "Event Add Failed", ex1);
                    Cursor.Current = Cursors.Default;
                    return false;
                }
                
                try
                {
                    FPCLib.FPCAlerts alerts = Utility.FpcArray.Alerts;
                        
                    // The new alert gets the send-mail action, zero thresholds, Information
                    // severity and Enabled set to true, and is saved.
                    FPCLib.FPCAlert alert = alerts.Add("Forum XWall Alert", "{F27F2B31-E770-47f8-96E5-13B3D52D2F0E}", string.Empty, -1);
                    FPCLib.FPCAlertActions alertActions = alert.Actions;
                    FPCLib.FPCAlertAction alertAction = alertActions.SetSendMail("Forum XWall Alert Action", settings.smtpServer, settings.fromAddress, settings.toAddress, string.Empty);
                    alertAction.Enabled = true;

                    alert.Description = "This Alert sends e-mails to recipients when Forum XWall returns an alert";
                    alert.EventsBeforeRaise = 0;
                    alert.MinutesBeforeReRaise = 0;
                    alert.MinEventsPerSecond = 0;
                    alert.Enabled = true;
                    alert.Category = FpcAlertCategory.fpcAlertCategoryOther;
                    alert.Severity = FpcAlertSeverity.fpcAlertSeverityInformation;
                    alert.Save(true, true);
                }
                catch (Exception ex2)
                {
                    Utility.Error(this, "Alert Add Failed", ex2);
                    Cursor.Current = Cursors.Default;
                    return false;
                }
            }
            catch (Exception exAlert)
            {
                Utility.Error(this, "Alert Update Failed", exAlert);
                Cursor.Current = Cursors.Default;
                return false;
            }
            // save settings
            Utility.SaveFilterSettings(settings);
            Cursor.Current = Cursors.Default;
            return true;
		}
		#endregion

		#region Event Handlers
		private void EditFilterSettingsOKButton_Click(object sender, System.EventArgs e)
		{
			// Failure leaves the dialog open so the user can correct the input; the error was
			// already shown.
			if (SaveFilterSettings())
			{
				Close();
			}
		}

		private void EditFilterSettingsCancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void EditFilterSettings_Load(object sender, System.EventArgs e)
		{
			InitializeFilterSettings();
		}

		/// <summary>
		/// Only toggles Enabled; Pass Through's Checked value is left unchanged and is still saved.
		/// </summary>
		private void BlockAllCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (BlockAllCheckBox.Checked)
			{
				PassThroughCheckBox.Enabled = false;
			}
			else
			{
				PassThroughCheckBox.Enabled = true;
			}
		}

		/// <summary>
		/// Level index 0 disables the debug checkbox. It is hidden after load anyway, but its
		/// Checked value is still saved.
		/// </summary>
		private void LogLevelComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (LogLevelComboBox.SelectedIndex == 0)
			{
				LogDebugMessagesCheckBox.Enabled = false;
			}
			else
			{
				LogDebugMessagesCheckBox.Enabled = true;
			}
		}

		#endregion
	}
}
