/*
 * A modal Windows Forms dialog that collects the settings for a new IDP rule and submits it under
 * a WSDL policy through the shared XWall configuration service. The caller first calls
 * setParentID, setIDPTypePreset, setIDPType and optionally setWsdlPolicy, because the Load handler
 * reads those fields to fill defaults and the alert list. Checkbox and criteria handlers then
 * enable or disable dependent inputs as the user edits. OK runs createIDPRule, which validates,
 * builds an IsaIdpRule from the enabled inputs only, sends it to the service and closes the form
 * only on success.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using DorlaZa.Server.Partner.Isa.Admin.Util;



namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
	/// <summary>
	/// Summary description for CreateIDPRule.
	/// </summary>
	public class CreateIdpRule : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton requestRadioButton;
		private System.Windows.Forms.RadioButton responseRadioButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private UtilityLibrary.Wizards.LineFrame lineFrame3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private UtilityLibrary.Wizards.LineFrame lineFrame5;
		private UtilityLibrary.Wizards.LineFrame lineFrame6;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox IDPRuleTextBox;
		private System.Windows.Forms.ComboBox CriteriaComboBox;
		private System.Windows.Forms.TextBox ValueTextBox;
		private System.Windows.Forms.ComboBox PeriodComboBox;
		private System.Windows.Forms.CheckBox SendAlertCheckBox;
		private System.Windows.Forms.ComboBox AlertComboBox;
		private System.Windows.Forms.CheckBox AbortProcessingCheckBox;
		private System.Windows.Forms.CheckBox StealthModeCheckBox;
		private System.Windows.Forms.CheckBox LogAlertCheckBox;
		private System.Windows.Forms.CheckBox SaveDocumentCheckBox;
		private System.Windows.Forms.TextBox DescriptionTextBox;
		private System.Windows.Forms.CheckBox SundayCheckBox;
		private System.Windows.Forms.CheckBox MondayCheckBox;
		private System.Windows.Forms.CheckBox TuesdayCheckBox;
		private System.Windows.Forms.CheckBox FridayCheckBox;
		private System.Windows.Forms.CheckBox ThursdayCheckBox;
		private System.Windows.Forms.CheckBox WednesdayCheckBox;
		private System.Windows.Forms.CheckBox SaturdayCheckBox;
		private System.Windows.Forms.Button NewIDPRuleOKButton;
		private System.Windows.Forms.Button NewIDPRuleCancelButton;
		private XWallConfig config;
		/// <summary>
		/// Id of the WSDL policy that owns the new rule; it is used both to look up the policy's
		/// alerts and as the target of createIdpRule.
		/// </summary>
		private int parentID;
		/// <summary>
		/// When true, the request/response choice comes from IDPType and the radio buttons are
		/// disabled, so the user cannot change it.
		/// </summary>
		private bool IDPTypePreset;
		/// <summary>
		/// True means request, false means response; it is read only when IDPTypePreset is true.
		/// </summary>
		private bool IDPType;
		/// <summary>
		/// Source of the alert names offered in AlertComboBox; if the caller supplies none, it is
		/// fetched by parentID the first time the alerts are listed.
		/// </summary>
		private IsaWsdlPolicy wsdlPolicy;
		private System.Windows.Forms.TextBox WaitMinutesTextBox;
		private System.Windows.Forms.TextBox StartHourTextBox;
		private System.Windows.Forms.TextBox StartMinTextBox;
		private System.Windows.Forms.TextBox EndMinTextBox;
		private System.Windows.Forms.TextBox EndHourTextBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.ComboBox MultiplierComboBox;
		private UtilityLibrary.Wizards.LineFrame lineFrame7;
		private UtilityLibrary.Wizards.LineFrame lineFrame8;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CreateIdpRule()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Every rule this dialog creates is sent through this configuration handle.
			config = Utility.XWConfig;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		this.label1 = new System.Windows.Forms.Label();
		this.IDPRuleTextBox = new System.Windows.Forms.TextBox();
		this.requestRadioButton = new System.Windows.Forms.RadioButton();
		this.responseRadioButton = new System.Windows.Forms.RadioButton();
		this.label2 = new System.Windows.Forms.Label();
		this.label3 = new System.Windows.Forms.Label();
		this.CriteriaComboBox = new System.Windows.Forms.ComboBox();
		this.label4 = new System.Windows.Forms.Label();
		this.ValueTextBox = new System.Windows.Forms.TextBox();
		this.label6 = new System.Windows.Forms.Label();
		this.PeriodComboBox = new System.Windows.Forms.ComboBox();
		this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
		this.lineFrame3 = new UtilityLibrary.Wizards.LineFrame();
		this.SendAlertCheckBox = new System.Windows.Forms.CheckBox();
		this.AlertComboBox = new System.Windows.Forms.ComboBox();
		this.AbortProcessingCheckBox = new System.Windows.Forms.CheckBox();
		this.StealthModeCheckBox = new System.Windows.Forms.CheckBox();
		this.LogAlertCheckBox = new System.Windows.Forms.CheckBox();
		this.label8 = new System.Windows.Forms.Label();
		this.WaitMinutesTextBox = new System.Windows.Forms.TextBox();
		this.label9 = new System.Windows.Forms.Label();
		this.SaveDocumentCheckBox = new System.Windows.Forms.CheckBox();
		this.lineFrame5 = new UtilityLibrary.Wizards.LineFrame();
		this.lineFrame6 = new UtilityLibrary.Wizards.LineFrame();
		this.DescriptionTextBox = new System.Windows.Forms.TextBox();
		this.label11 = new System.Windows.Forms.Label();
		this.SundayCheckBox = new System.Windows.Forms.CheckBox();
		this.MondayCheckBox = new System.Windows.Forms.CheckBox();
		this.TuesdayCheckBox = new System.Windows.Forms.CheckBox();
		this.FridayCheckBox = new System.Windows.Forms.CheckBox();
		this.ThursdayCheckBox = new System.Windows.Forms.CheckBox();
		this.WednesdayCheckBox = new System.Windows.Forms.CheckBox();
		this.SaturdayCheckBox = new System.Windows.Forms.CheckBox();
		this.StartHourTextBox = new System.Windows.Forms.TextBox();
		this.label12 = new System.Windows.Forms.Label();
		this.label13 = new System.Windows.Forms.Label();
		this.NewIDPRuleOKButton = new System.Windows.Forms.Button();
		this.NewIDPRuleCancelButton = new System.Windows.Forms.Button();
		this.StartMinTextBox = new System.Windows.Forms.TextBox();
		this.EndMinTextBox = new System.Windows.Forms.TextBox();
		this.EndHourTextBox = new System.Windows.Forms.TextBox();
		this.label5 = new System.Windows.Forms.Label();
		this.label7 = new System.Windows.Forms.Label();
		this.label10 = new System.Windows.Forms.Label();
		this.label14 = new System.Windows.Forms.Label();
		this.MultiplierComboBox = new System.Windows.Forms.ComboBox();
		this.lineFrame7 = new UtilityLibrary.Wizards.LineFrame();
		this.lineFrame8 = new UtilityLibrary.Wizards.LineFrame();
		this.lineFrame2.SuspendLayout();
		this.lineFrame5.SuspendLayout();
		this.lineFrame7.SuspendLayout();
		this.SuspendLayout();
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(8, 12);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(88, 16);
		this.label1.TabIndex = 20;
		this.label1.Text = "&IDP Rule*:";
		// 
		// IDPRuleTextBox
		// 
		this.IDPRuleTextBox.Location = new System.Drawing.Point(107, 10);
		this.IDPRuleTextBox.Name = "IDPRuleTextBox";
		this.IDPRuleTextBox.Size = new System.Drawing.Size(281, 20);
		this.IDPRuleTextBox.TabIndex = 21;
		this.IDPRuleTextBox.Text = "";
		// 
		// requestRadioButton
		// 
		this.requestRadioButton.Location = new System.Drawing.Point(107, 32);
		this.requestRadioButton.Name = "requestRadioButton";
		this.requestRadioButton.Size = new System.Drawing.Size(88, 24);
		this.requestRadioButton.TabIndex = 22;
		this.requestRadioButton.Text = "Re&quest";
		// 
		// responseRadioButton
		// 
		this.responseRadioButton.Location = new System.Drawing.Point(194, 32);
		this.responseRadioButton.Name = "responseRadioButton";
		this.responseRadioButton.Size = new System.Drawing.Size(88, 24);
		this.responseRadioButton.TabIndex = 23;
		this.responseRadioButton.Text = "Res&ponse";
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(8, 36);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(88, 16);
		this.label2.TabIndex = 24;
		this.label2.Text = "Applies to:";
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(8, 64);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(88, 16);
		this.label3.TabIndex = 25;
		this.label3.Text = "&Criteria:";
		// 
		// CriteriaComboBox
		// 
		this.CriteriaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.CriteriaComboBox.Location = new System.Drawing.Point(107, 62);
		this.CriteriaComboBox.Name = "CriteriaComboBox";
		this.CriteriaComboBox.Size = new System.Drawing.Size(281, 21);
		this.CriteriaComboBox.TabIndex = 26;
		this.CriteriaComboBox.SelectedIndexChanged += new System.EventHandler(this.CriteriaComboBox_SelectedIndexChanged);
		// 
		// label4
		// 
		this.label4.Location = new System.Drawing.Point(8, 88);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(88, 16);
		this.label4.TabIndex = 27;
		this.label4.Text = "&Value:";
		// 
		// ValueTextBox
		// 
		this.ValueTextBox.Location = new System.Drawing.Point(106, 86);
		this.ValueTextBox.Name = "ValueTextBox";
		this.ValueTextBox.Size = new System.Drawing.Size(54, 20);
		this.ValueTextBox.TabIndex = 28;
		this.ValueTextBox.Text = "0";
		// 
		// label6
		// 
		this.label6.Location = new System.Drawing.Point(9, 112);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(88, 16);
		this.label6.TabIndex = 29;
		this.label6.Text = "&Period:";
		// 
		// PeriodComboBox
		// 
		this.PeriodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.PeriodComboBox.Location = new System.Drawing.Point(107, 110);
		this.PeriodComboBox.Name = "PeriodComboBox";
		this.PeriodComboBox.Size = new System.Drawing.Size(281, 21);
		this.PeriodComboBox.TabIndex = 30;
		// 
		// lineFrame2
		// 
		this.lineFrame2.Controls.Add(this.lineFrame3);
		this.lineFrame2.Location = new System.Drawing.Point(-64, 144);
		this.lineFrame2.Name = "lineFrame2";
		this.lineFrame2.Size = new System.Drawing.Size(544, 4);
		this.lineFrame2.TabIndex = 32;
		this.lineFrame2.TabStop = false;
		this.lineFrame2.Text = "lineFrame2";
		// 
		// lineFrame3
		// 
		this.lineFrame3.Location = new System.Drawing.Point(0, 56);
		this.lineFrame3.Name = "lineFrame3";
		this.lineFrame3.Size = new System.Drawing.Size(456, 4);
		this.lineFrame3.TabIndex = 17;
		this.lineFrame3.TabStop = false;
		this.lineFrame3.Text = "lineFrame1";
		// 
		// SendAlertCheckBox
		// 
		this.SendAlertCheckBox.Location = new System.Drawing.Point(8, 164);
		this.SendAlertCheckBox.Name = "SendAlertCheckBox";
		this.SendAlertCheckBox.TabIndex = 33;
		this.SendAlertCheckBox.Text = "Send an a&lert";
		this.SendAlertCheckBox.CheckedChanged += new System.EventHandler(this.SendAlertCheckBox_CheckedChanged);
		// 
		// AlertComboBox
		// 
		this.AlertComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.AlertComboBox.Enabled = false;
		this.AlertComboBox.Location = new System.Drawing.Point(107, 166);
		this.AlertComboBox.Name = "AlertComboBox";
		this.AlertComboBox.Size = new System.Drawing.Size(281, 21);
		this.AlertComboBox.TabIndex = 34;
		// 
		// AbortProcessingCheckBox
		// 
		this.AbortProcessingCheckBox.Location = new System.Drawing.Point(8, 192);
		this.AbortProcessingCheckBox.Name = "AbortProcessingCheckBox";
		this.AbortProcessingCheckBox.Size = new System.Drawing.Size(216, 24);
		this.AbortProcessingCheckBox.TabIndex = 35;
		this.AbortProcessingCheckBox.Text = "Abo&rt processing of the document";
		this.AbortProcessingCheckBox.CheckedChanged += new System.EventHandler(this.AbortProcessingCheckBox_CheckedChanged);
		// 
		// StealthModeCheckBox
		// 
		this.StealthModeCheckBox.Location = new System.Drawing.Point(24, 216);
		this.StealthModeCheckBox.Name = "StealthModeCheckBox";
		this.StealthModeCheckBox.Size = new System.Drawing.Size(248, 24);
		this.StealthModeCheckBox.TabIndex = 36;
		this.StealthModeCheckBox.Text = "Stealth &Mode (do not send a response)";
		// 
		// LogAlertCheckBox
		// 
		this.LogAlertCheckBox.Location = new System.Drawing.Point(8, 244);
		this.LogAlertCheckBox.Name = "LogAlertCheckBox";
		this.LogAlertCheckBox.TabIndex = 37;
		this.LogAlertCheckBox.Text = "&Log the alert";
		this.LogAlertCheckBox.CheckedChanged += new System.EventHandler(this.LogAlertCheckBox_CheckedChanged);
		// 
		// label8
		// 
		this.label8.Location = new System.Drawing.Point(26, 268);
		this.label8.Name = "label8";
		this.label8.Size = new System.Drawing.Size(33, 16);
		this.label8.TabIndex = 38;
		this.label8.Text = "&Wait";
		// 
		// WaitMinutesTextBox
		// 
		this.WaitMinutesTextBox.Location = new System.Drawing.Point(59, 266);
		this.WaitMinutesTextBox.Name = "WaitMinutesTextBox";
		this.WaitMinutesTextBox.Size = new System.Drawing.Size(38, 20);
		this.WaitMinutesTextBox.TabIndex = 39;
		this.WaitMinutesTextBox.Text = "0";
		// 
		// label9
		// 
		this.label9.Location = new System.Drawing.Point(110, 268);
		this.label9.Name = "label9";
		this.label9.Size = new System.Drawing.Size(213, 16);
		this.label9.TabIndex = 40;
		this.label9.Text = "minutes before logging another alert";
		// 
		// SaveDocumentCheckBox
		// 
		this.SaveDocumentCheckBox.Location = new System.Drawing.Point(8, 288);
		this.SaveDocumentCheckBox.Name = "SaveDocumentCheckBox";
		this.SaveDocumentCheckBox.Size = new System.Drawing.Size(144, 24);
		this.SaveDocumentCheckBox.TabIndex = 41;
		this.SaveDocumentCheckBox.Text = "Sa&ve the document";
		// 
		// lineFrame5
		// 
		this.lineFrame5.Controls.Add(this.lineFrame6);
		this.lineFrame5.Location = new System.Drawing.Point(-68, 320);
		this.lineFrame5.Name = "lineFrame5";
		this.lineFrame5.Size = new System.Drawing.Size(544, 4);
		this.lineFrame5.TabIndex = 42;
		this.lineFrame5.TabStop = false;
		this.lineFrame5.Text = "lineFrame5";
		// 
		// lineFrame6
		// 
		this.lineFrame6.Location = new System.Drawing.Point(0, 56);
		this.lineFrame6.Name = "lineFrame6";
		this.lineFrame6.Size = new System.Drawing.Size(456, 4);
		this.lineFrame6.TabIndex = 17;
		this.lineFrame6.TabStop = false;
		this.lineFrame6.Text = "lineFrame1";
		// 
		// DescriptionTextBox
		// 
		this.DescriptionTextBox.Location = new System.Drawing.Point(107, 330);
		this.DescriptionTextBox.Name = "DescriptionTextBox";
		this.DescriptionTextBox.Size = new System.Drawing.Size(281, 20);
		this.DescriptionTextBox.TabIndex = 45;
		this.DescriptionTextBox.Text = "";
		// 
		// label11
		// 
		this.label11.Location = new System.Drawing.Point(8, 332);
		this.label11.Name = "label11";
		this.label11.Size = new System.Drawing.Size(88, 16);
		this.label11.TabIndex = 44;
		this.label11.Text = "&Description:";
		// 
		// SundayCheckBox
		// 
		this.SundayCheckBox.Location = new System.Drawing.Point(12, 356);
		this.SundayCheckBox.Name = "SundayCheckBox";
		this.SundayCheckBox.Size = new System.Drawing.Size(64, 24);
		this.SundayCheckBox.TabIndex = 46;
		this.SundayCheckBox.Text = "S&unday";
		// 
		// MondayCheckBox
		// 
		this.MondayCheckBox.Location = new System.Drawing.Point(113, 356);
		this.MondayCheckBox.Name = "MondayCheckBox";
		this.MondayCheckBox.Size = new System.Drawing.Size(67, 24);
		this.MondayCheckBox.TabIndex = 47;
		this.MondayCheckBox.Text = "M&onday";
		// 
		// TuesdayCheckBox
		// 
		this.TuesdayCheckBox.Location = new System.Drawing.Point(200, 356);
		this.TuesdayCheckBox.Name = "TuesdayCheckBox";
		this.TuesdayCheckBox.Size = new System.Drawing.Size(72, 24);
		this.TuesdayCheckBox.TabIndex = 48;
		this.TuesdayCheckBox.Text = "Tu&esday";
		// 
		// FridayCheckBox
		// 
		this.FridayCheckBox.Location = new System.Drawing.Point(113, 388);
		this.FridayCheckBox.Name = "FridayCheckBox";
		this.FridayCheckBox.Size = new System.Drawing.Size(67, 24);
		this.FridayCheckBox.TabIndex = 51;
		this.FridayCheckBox.Text = "F&riday";
		// 
		// ThursdayCheckBox
		// 
		this.ThursdayCheckBox.Location = new System.Drawing.Point(12, 388);
		this.ThursdayCheckBox.Name = "ThursdayCheckBox";
		this.ThursdayCheckBox.Size = new System.Drawing.Size(72, 24);
		this.ThursdayCheckBox.TabIndex = 50;
		this.ThursdayCheckBox.Text = "T&hursday";
		// 
		// WednesdayCheckBox
		// 
		this.WednesdayCheckBox.Location = new System.Drawing.Point(280, 356);
		this.WednesdayCheckBox.Name = "WednesdayCheckBox";
		this.WednesdayCheckBox.Size = new System.Drawing.Size(96, 24);
		this.WednesdayCheckBox.TabIndex = 49;
		this.WednesdayCheckBox.Text = "Wed&nesday";
		// 
		// SaturdayCheckBox
		// 
		this.SaturdayCheckBox.Location = new System.Drawing.Point(201, 388);
		this.SaturdayCheckBox.Name = "SaturdayCheckBox";
		this.SaturdayCheckBox.Size = new System.Drawing.Size(72, 24);
		this.SaturdayCheckBox.TabIndex = 52;
		this.SaturdayCheckBox.Text = "Saturda&y";
		// 
		// StartHourTextBox
		// 
		this.StartHourTextBox.Location = new System.Drawing.Point(105, 418);
		this.StartHourTextBox.Name = "StartHourTextBox";
		this.StartHourTextBox.Size = new System.Drawing.Size(23, 20);
		this.StartHourTextBox.TabIndex = 54;
		this.StartHourTextBox.Text = "12";
		// 
		// label12
		// 
		this.label12.Location = new System.Drawing.Point(12, 420);
		this.label12.Name = "label12";
		this.label12.Size = new System.Drawing.Size(88, 16);
		this.label12.TabIndex = 53;
		this.label12.Text = "&Start Time:";
		// 
		// label13
		// 
		this.label13.Location = new System.Drawing.Point(217, 420);
		this.label13.Name = "label13";
		this.label13.Size = new System.Drawing.Size(88, 16);
		this.label13.TabIndex = 55;
		this.label13.Text = "End T&ime:";
		// 
		// NewIDPRuleOKButton
		// 
		this.NewIDPRuleOKButton.Location = new System.Drawing.Point(228, 464);
		this.NewIDPRuleOKButton.Name = "NewIDPRuleOKButton";
		this.NewIDPRuleOKButton.TabIndex = 65;
		this.NewIDPRuleOKButton.Text = "OK";
		this.NewIDPRuleOKButton.Click += new System.EventHandler(this.NewIDPRuleOKButton_Click);
		// 
		// NewIDPRuleCancelButton
		// 
		this.NewIDPRuleCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.NewIDPRuleCancelButton.Location = new System.Drawing.Point(312, 464);
		this.NewIDPRuleCancelButton.Name = "NewIDPRuleCancelButton";
		this.NewIDPRuleCancelButton.TabIndex = 66;
		this.NewIDPRuleCancelButton.Text = "Cancel";
		this.NewIDPRuleCancelButton.Click += new System.EventHandler(this.NewIDPRuleCancelButton_Click);
		// 
		// StartMinTextBox
		// 
		this.StartMinTextBox.Location = new System.Drawing.Point(154, 418);
		this.StartMinTextBox.Name = "StartMinTextBox";
		this.StartMinTextBox.Size = new System.Drawing.Size(23, 20);
		this.StartMinTextBox.TabIndex = 55;
		this.StartMinTextBox.Text = "00";
		// 
		// EndMinTextBox
		// 
		this.EndMinTextBox.Location = new System.Drawing.Point(330, 418);
		this.EndMinTextBox.Name = "EndMinTextBox";
		this.EndMinTextBox.Size = new System.Drawing.Size(23, 20);
		this.EndMinTextBox.TabIndex = 57;
		this.EndMinTextBox.Text = "00";
		// 
		// EndHourTextBox
		// 
		this.EndHourTextBox.Location = new System.Drawing.Point(279, 418);
		this.EndHourTextBox.Name = "EndHourTextBox";
		this.EndHourTextBox.Size = new System.Drawing.Size(23, 20);
		this.EndHourTextBox.TabIndex = 56;
		this.EndHourTextBox.Text = "12";
		// 
		// label5
		// 
		this.label5.Location = new System.Drawing.Point(130, 420);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(24, 16);
		this.label5.TabIndex = 63;
		this.label5.Text = "hrs";
		// 
		// label7
		// 
		this.label7.Location = new System.Drawing.Point(182, 420);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(24, 16);
		this.label7.TabIndex = 64;
		this.label7.Text = "mins";
		// 
		// label10
		// 
		this.label10.Location = new System.Drawing.Point(304, 420);
		this.label10.Name = "label10";
		this.label10.Size = new System.Drawing.Size(24, 16);
		this.label10.TabIndex = 65;
		this.label10.Text = "hrs";
		// 
		// label14
		// 
		this.label14.Location = new System.Drawing.Point(361, 420);
		this.label14.Name = "label14";
		this.label14.Size = new System.Drawing.Size(24, 16);
		this.label14.TabIndex = 66;
		this.label14.Text = "mins";
		// 
		// MultiplierComboBox
		// 
		this.MultiplierComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.MultiplierComboBox.Location = new System.Drawing.Point(164, 86);
		this.MultiplierComboBox.Name = "MultiplierComboBox";
		this.MultiplierComboBox.Size = new System.Drawing.Size(56, 21);
		this.MultiplierComboBox.TabIndex = 29;
		// 
		// lineFrame7
		// 
		this.lineFrame7.Controls.Add(this.lineFrame8);
		this.lineFrame7.Location = new System.Drawing.Point(-68, 452);
		this.lineFrame7.Name = "lineFrame7";
		this.lineFrame7.Size = new System.Drawing.Size(544, 4);
		this.lineFrame7.TabIndex = 69;
		this.lineFrame7.TabStop = false;
		this.lineFrame7.Text = "lineFrame7";
		// 
		// lineFrame8
		// 
		this.lineFrame8.Location = new System.Drawing.Point(0, 56);
		this.lineFrame8.Name = "lineFrame8";
		this.lineFrame8.Size = new System.Drawing.Size(456, 4);
		this.lineFrame8.TabIndex = 17;
		this.lineFrame8.TabStop = false;
		this.lineFrame8.Text = "lineFrame1";
		// 
		// CreateIDPRule
		// 
		this.AcceptButton = this.NewIDPRuleOKButton;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.NewIDPRuleCancelButton;
		this.ClientSize = new System.Drawing.Size(394, 495);
		this.Controls.Add(this.lineFrame7);
		this.Controls.Add(this.MultiplierComboBox);
		this.Controls.Add(this.label14);
		this.Controls.Add(this.label10);
		this.Controls.Add(this.label7);
		this.Controls.Add(this.label5);
		this.Controls.Add(this.EndMinTextBox);
		this.Controls.Add(this.EndHourTextBox);
		this.Controls.Add(this.StartMinTextBox);
		this.Controls.Add(this.StartHourTextBox);
		this.Controls.Add(this.DescriptionTextBox);
		this.Controls.Add(this.WaitMinutesTextBox);
		this.Controls.Add(this.ValueTextBox);
		this.Controls.Add(this.IDPRuleTextBox);
		this.Controls.Add(this.NewIDPRuleCancelButton);
		this.Controls.Add(this.NewIDPRuleOKButton);
		this.Controls.Add(this.label13);
		this.Controls.Add(this.label12);
		this.Controls.Add(this.SaturdayCheckBox);
		this.Controls.Add(this.FridayCheckBox);
		this.Controls.Add(this.ThursdayCheckBox);
		this.Controls.Add(this.WednesdayCheckBox);
		this.Controls.Add(this.TuesdayCheckBox);
		this.Controls.Add(this.MondayCheckBox);
		this.Controls.Add(this.SundayCheckBox);
		this.Controls.Add(this.label11);
		this.Controls.Add(this.lineFrame5);
		this.Controls.Add(this.SaveDocumentCheckBox);
		this.Controls.Add(this.label9);
		this.Controls.Add(this.label8);
		this.Controls.Add(this.LogAlertCheckBox);
		this.Controls.Add(this.StealthModeCheckBox);
		this.Controls.Add(this.AbortProcessingCheckBox);
		this.Controls.Add(this.AlertComboBox);
		this.Controls.Add(this.SendAlertCheckBox);
		this.Controls.Add(this.lineFrame2);
		this.Controls.Add(this.PeriodComboBox);
		this.Controls.Add(this.label6);
		this.Controls.Add(this.label4);
		this.Controls.Add(this.CriteriaComboBox);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.responseRadioButton);
		this.Controls.Add(this.requestRadioButton);
		this.Controls.Add(this.label1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "CreateIDPRule";
		this.ShowInTaskbar = false;
		this.Text = "New IDP Rule";
		this.Load += new System.EventHandler(this.CreateIDPRule_Load);
		this.lineFrame2.ResumeLayout(false);
		this.lineFrame5.ResumeLayout(false);
		this.lineFrame7.ResumeLayout(false);
		this.ResumeLayout(false);

		}
		#endregion

		public void setParentID(int id)
		{
			// Must be set before the form loads, since loading may fetch the policy by this id.
			this.parentID = id;
		}

		public void setIDPTypePreset(bool typePreset)
		{
			// Only the radio buttons' Enabled state changes here; their Checked state is set when
			// the form loads.
			this.IDPTypePreset = typePreset;
			if(typePreset)
			{
				this.requestRadioButton.Enabled = false;
				this.responseRadioButton.Enabled = false;
			}
			else
			{
				this.requestRadioButton.Enabled = true;
				this.responseRadioButton.Enabled = true;
			}
		}

		public void setIDPType(bool request)
		{
			this.IDPType = request;
		}

		private void setIDPRuleSettingValues()
		{
			// Resets the form to its defaults: a blank name, value 0, and an "Anytime" schedule
			// with all seven days checked and 12:00 to 12:00. Checking Abort and Log here fires
			// their CheckedChanged handlers, so Stealth and Wait become enabled before the user
			// sees the form.
			this.IDPRuleTextBox.Text = "";
			if(this.IDPTypePreset == true)
			{
				if(this.IDPType == true)
				{
					this.requestRadioButton.Checked = true;
					this.responseRadioButton.Checked = false;
				}
				else
				{
					this.requestRadioButton.Checked = false;
					this.responseRadioButton.Checked = true;
				}
																							
			}
			else
			{
				// Without a preset, request is the default and the user may switch to response.
				this.requestRadioButton.Checked = true;
			}
			this.ValueTextBox.Text = "0";
			this.DescriptionTextBox.Text = "Anytime";
			this.SundayCheckBox.Checked = true;
			this.MondayCheckBox.Checked = true;
			this.TuesdayCheckBox.Checked = true;
			this.WednesdayCheckBox.Checked = true;
			this.ThursdayCheckBox.Checked = true;
			this.FridayCheckBox.Checked = true;
			this.SaturdayCheckBox.Checked = true;
			this.StartHourTextBox.Text = "12";
			this.StartMinTextBox.Text = "0";
			this.EndHourTextBox.Text = "12";
			this.EndMinTextBox.Text = "0";
			this.AbortProcessingCheckBox.Checked = true;
			this.LogAlertCheckBox.Checked = true;

			// Criteria is filled first; selecting its first item fires setValueMultiplierPeriod
			// while the multiplier and period lists are still empty, which only changes their
			// Enabled flags.
			this.fillCriteriaComboBox();
			this.fillAlertComboBox();
			this.fillPeriodComboBox();
			this.fillMultiplierComboBox();
		}

		private void setValueMultiplierPeriod()
		{
			// Matches the trimmed display text of the chosen criteria. In short: document count
			// uses value and period, document sizes use value and multiplier, element limits use
			// value only, byte count uses all three, and the remaining criteria use none. Text
			// matching no branch leaves every Enabled flag as it was.
			if(this.CriteriaComboBox.Text.Trim().Equals("Maximum Document Count"))
			{
				this.MultiplierComboBox.Enabled = false;
				this.PeriodComboBox.Enabled = true;
				this.ValueTextBox.Enabled = true;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("Maximum Document Size"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = true;
				this.ValueTextBox.Enabled = true;

			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("Maximum Element Children"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = false;
				this.ValueTextBox.Enabled = true;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("Maximum Element Count"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = false;
				this.ValueTextBox.Enabled = true;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("Maximum Element Depth"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = false;
				this.ValueTextBox.Enabled = true;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("Minimum Document Size"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = true;
				this.ValueTextBox.Enabled = true;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("New Operation"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = false;
				this.ValueTextBox.Enabled = false;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("New Source"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = false;
				this.ValueTextBox.Enabled = false;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("New User"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = false;
				this.ValueTextBox.Enabled = false;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("Process Error"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = false;
				this.ValueTextBox.Enabled = false;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("No Match"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = false;
				this.ValueTextBox.Enabled = false;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("No WSDL Match"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = false;
				this.ValueTextBox.Enabled = false;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("No Document Query Match"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = false;
				this.ValueTextBox.Enabled = false;
			}				
			else if(this.CriteriaComboBox.Text.Trim().Equals("Authentication Error"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = false;
				this.ValueTextBox.Enabled = false;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("External Reference"))
			{
				this.PeriodComboBox.Enabled = false;
				this.MultiplierComboBox.Enabled = false;
				this.ValueTextBox.Enabled = false;
			}
			else if(this.CriteriaComboBox.Text.Trim().Equals("Maximum Byte Count"))
			{
				this.PeriodComboBox.Enabled = true;
				this.MultiplierComboBox.Enabled = true;
				this.ValueTextBox.Enabled = true;
			}
		}		

		private void fillMultiplierComboBox()
		{
			// The four multipliers are successive powers of 1024 (1, 2^10, 2^20, 2^30);
			// createIDPRule turns the chosen text back into a number with GetMultiplierInt.
			this.MultiplierComboBox.Items.Add(Utility.GetMultiplierString(1L));
			this.MultiplierComboBox.Items.Add(Utility.GetMultiplierString(1024L));
			this.MultiplierComboBox.Items.Add(Utility.GetMultiplierString(1048576L));
			this.MultiplierComboBox.Items.Add(Utility.GetMultiplierString(1073741824L));
			this.MultiplierComboBox.SelectedIndex = 0;

		}

		private void fillPeriodComboBox()
		{
			// Each period value is a multiple of the one before (60, then 60 times that, then 24
			// times that); the chosen text is turned back into a number with GetIdpPeriodInt.
			this.PeriodComboBox.Items.Add(Utility.GetIdpPeriodString(60));
			this.PeriodComboBox.Items.Add(Utility.GetIdpPeriodString(3600));
			this.PeriodComboBox.Items.Add(Utility.GetIdpPeriodString(86400));
			this.PeriodComboBox.SelectedIndex = 0;
		}

		private void fillAlertComboBox()
		{
			// count guards the selection step, because setting SelectedIndex to 0 on an empty list
			// throws ArgumentOutOfRangeException; a policy without alerts leaves the list empty.
			int count = 0;
			if(wsdlPolicy == null)
				wsdlPolicy = config.getWsdlPolicy(parentID);
			
			foreach(IsaAlertRule alert in wsdlPolicy.alertRules)
			{
				this.AlertComboBox.Items.Add(alert.name);
				count++;
			}
			if(count > 0)
				this.AlertComboBox.SelectedIndex = 0;
		}

		private void fillCriteriaComboBox()
		{
			// Criteria indices 0 to 15 become display strings here; createIDPRule later maps the
			// selected text back to its index with GetDetectionCriteriaInt, so both directions
			// must use the same strings.
			for ( int i = 0 ; i < 16; i++)
			{
				this.CriteriaComboBox.Items.Add(Utility.GetDetectionCriteriaString(i));
			}
			this.CriteriaComboBox.SelectedIndex = 0;
		}

		private bool validateInput()
		{
			// The name must be non-blank. Value and wait minutes are checked only while their
			// boxes are enabled, so a disabled box with bad text passes. The four time boxes are
			// always checked, and only for parsing as integers.
			if(IDPRuleTextBox.Text.Trim().Equals("") || IDPRuleTextBox.Text == null)
				return false;
			if(!Utility.IsLong(ValueTextBox.Text) && ValueTextBox.Enabled)
				return false;
			if(!Utility.IsInteger(WaitMinutesTextBox.Text) && WaitMinutesTextBox.Enabled)
				return false;
			if(!Utility.IsInteger(StartHourTextBox.Text))
				return false;
			if(!Utility.IsInteger(StartMinTextBox.Text))
				return false;
			if(!Utility.IsInteger(EndHourTextBox.Text))
				return false;
			if(!Utility.IsInteger(EndMinTextBox.Text))
				return false;
			return true;
		}
	
		private bool createIDPRule()
		{
			// On failure, nothing is sent and the dialog stays open with the user's input.
			if(!validateInput())
			{
				Utility.Error(this, "Please enter all the essential fields and\nmake sure that all the values are entered in correct format");
				return false;
			}

			IsaIdpRule newIDPRule = new IsaIdpRule();
			newIDPRule.settings = new IsaIdpRuleSettings();

			newIDPRule.name = this.IDPRuleTextBox.Text;
			newIDPRule.settings.abort = this.AbortProcessingCheckBox.Checked;
			// Inputs that are disabled are skipped, so those settings keep the defaults of a new
			// IsaIdpRuleSettings. For example, with "New User" as the criteria, the value,
			// multiplier and period are never read.
			if(WaitMinutesTextBox.Enabled)
				newIDPRule.settings.alertWait = int.Parse(this.WaitMinutesTextBox.Text);
			if(AlertComboBox.Enabled)
				newIDPRule.settings.alertName = this.AlertComboBox.Text;
			// The criteria is stored as its index, not its display text.
			newIDPRule.settings.criteria = Utility.GetDetectionCriteriaInt(this.CriteriaComboBox.Text.Trim());
			newIDPRule.settings.enabled = true;
			newIDPRule.settings.logAlert = this.LogAlertCheckBox.Checked;
			if(MultiplierComboBox.Enabled)
				newIDPRule.settings.multiplier = Utility.GetMultiplierInt(this.MultiplierComboBox.Text.Trim());
			if(PeriodComboBox.Enabled)
				newIDPRule.settings.period = Utility.GetIdpPeriodInt(this.PeriodComboBox.Text.Trim());
			newIDPRule.settings.saveDoc = this.SaveDocumentCheckBox.Checked;
			newIDPRule.settings.scheduleDesc = this.DescriptionTextBox.Text;
			if(StealthModeCheckBox.Enabled)
				newIDPRule.settings.stealth = this.StealthModeCheckBox.Checked;
			newIDPRule.settings.useAlert = this.SendAlertCheckBox.Checked;
			if(ValueTextBox.Enabled)
				newIDPRule.settings.value = long.Parse(this.ValueTextBox.Text);

			// Builds seven space-separated groups, Sunday first and Saturday last, each holding
			// the day's Checked flag followed by start hour, start minute, end hour and end
			// minute. Every day shares the same four times. Because bool concatenates as "True" or
			// "False", the defaults give "True 12 0 12 0 True 12 0 12 0 …", seven groups in all.
			string schedule = SundayCheckBox.Checked + " " + this.StartHourTextBox.Text 
				+ " " + this.StartMinTextBox.Text + " " + this.EndHourTextBox.Text + " " 
				+ this.EndMinTextBox.Text + " " + MondayCheckBox.Checked + " " + this.StartHourTextBox.Text 
				+ " " + this.StartMinTextBox.Text + " " + this.EndHourTextBox.Text + " " 
				+ this.EndMinTextBox.Text + " " + TuesdayCheckBox.Checked + " " + this.StartHourTextBox.Text 
				+ " " + this.StartMinTextBox.Text + " " + this.EndHourTextBox.Text + " " 
				+ this.EndMinTextBox.Text + " " + WednesdayCheckBox.Checked + " " + this.StartHourTextBox.Text 
				+ " " + this.StartMinTextBox.Text + " " + this.EndHourTextBox.Text + " " 
				+ this.EndMinTextBox.Text + " " + ThursdayCheckBox.Checked + " " + this.StartHourTextBox.Text 
				+ " " + this.StartMinTextBox.Text + " " + this.EndHourTextBox.Text + " " 
				+ this.EndMinTextBox.Text + " " + FridayCheckBox.Checked + " " + this.StartHourTextBox.Text 
				+ " " + this.StartMinTextBox.Text + " " + this.EndHourTextBox.Text + " " 
				+ this.EndMinTextBox.Text + " " + SaturdayCheckBox.Checked + " " + this.StartHourTextBox.Text 
				+ " " + this.StartMinTextBox.Text + " " + this.EndHourTextBox.Text + " " 
				+ this.EndMinTextBox.Text;
			newIDPRule.settings.schedule = schedule;

			bool request;
			// A preset type overrides the radio buttons, which are disabled in that case anyway.
			if(IDPTypePreset)
				request = IDPType;
			else
				request = this.requestRadioButton.Checked;
			
			// The rule is created on the service in one call; the result's error code tells
			// whether it succeeded.
			IsaIDGrant idpRuleCreateResult = config.createIdpRule(parentID, newIDPRule, request);
			IsaConfigError configError = idpRuleCreateResult.error;
			// Zero means success. Any other code is used as an index into ConfigErrorMessages, and
			// the message is shown together with the service's reason; returning false keeps the
			// dialog open.
			if (configError.errorCode != 0)
			{
				Utility.Error(this, DorlaZa.Server.Partner.Isa.Admin.Util.Constant.Message.ConfigErrorMessages[configError.errorCode], configError.reason);
				return false;
			}
			return true;

		}
		
		private void NewIDPRuleApplyButton_Click(object sender, System.EventArgs e)
		{
			// Creates the rule and then clears the form, whether or not creation succeeded.
			this.createIDPRule();
			this.setIDPRuleSettingValues();
		}

		private void NewIDPRuleOKButton_Click(object sender, System.EventArgs e)
		{
			// The dialog closes only after a successful create, so a validation or service error
			// leaves the entries in place for correction.
			if(this.createIDPRule())
				this.Close();
		}

		private void NewIDPRuleCancelButton_Click(object sender, System.EventArgs e)
		{
			// Closes the form directly; no rule is sent.
			this.Close();
		}

		private void SendAlertCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The alert name is read only while the combo is enabled, so an unchecked box leaves
			// alertName unset.
			if(this.SendAlertCheckBox.Checked == true)
			{
				this.AlertComboBox.Enabled = true;
			}
			else
			{
				this.AlertComboBox.Enabled = false;
			}
		}

		private void AbortProcessingCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Stealth is offered only together with abort; while disabled, its value is not copied
			// into the settings.
			if(this.AbortProcessingCheckBox.Checked == true)
			{
				this.StealthModeCheckBox.Enabled = true;
			}
			else
			{
				this.StealthModeCheckBox.Enabled = false;
			}
		}

		private void CreateIDPRule_Load(object sender, System.EventArgs e)
		{
			this.setIDPRuleSettingValues();
		}

		private void LogAlertCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Wait minutes apply only to logged alerts; while disabled, the box is neither
			// validated nor read.
			if(this.LogAlertCheckBox.Checked == true)
			{
				this.WaitMinutesTextBox.Enabled = true;
			}
			else
			{
				this.WaitMinutesTextBox.Enabled = false;
			}
		}

		public void setWsdlPolicy(IsaWsdlPolicy policy)
		{
			// Supplying the policy here avoids the lookup by parentID when the alerts are listed;
			// it must be called before the form loads to have that effect.
			this.wsdlPolicy = policy;
		}

		private void CriteriaComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Each change of criteria re-decides which of value, multiplier and period apply, and
			// with them which fields createIDPRule reads.
			this.setValueMultiplierPeriod();
		}

	}
}
