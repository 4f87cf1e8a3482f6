namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DorlaZa.Server.Partner.Isa.Admin.Util;
	using Message = DorlaZa.Server.Partner.Isa.Admin.Util.Constant.Message;
	using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
	using UtilityLibrary.Wizards;

	/// <summary>
	/// Dialog for editing an alert rule: the edit counterpart of CreateAlertRule. The name is
	/// shown read-only; the wait is saved through updateAlertRule, with the rule's email and
	/// enabled flag kept as they are.
	/// </summary>
	public class EditAlertRule : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox AlertNameTextBox;
		private System.Windows.Forms.TextBox AlertWaitTextBox;
		private System.Windows.Forms.Button EditAlertOKButton;
		private System.Windows.Forms.Button EditAlertCancelButton;

		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.XWallConfig config;

		private IsaAlertRule alertRule;
		private System.Windows.Forms.TextBox AlertUserTextBox;
		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private LineFrame lineFrame3;
		private System.ComponentModel.Container components = null;

		public EditAlertRule()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//initialize the xwall config instance
			config 
				= Utility.XWConfig;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.AlertNameTextBox = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.AlertWaitTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.EditAlertOKButton = new System.Windows.Forms.Button();
			this.EditAlertCancelButton = new System.Windows.Forms.Button();
			this.AlertUserTextBox = new System.Windows.Forms.TextBox();
			this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame3 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame2.SuspendLayout();
			this.SuspendLayout();
			// 
			// AlertNameTextBox
			// 
			this.AlertNameTextBox.Location = new System.Drawing.Point(64, 11);
			this.AlertNameTextBox.Name = "AlertNameTextBox";
			this.AlertNameTextBox.ReadOnly = true;
			this.AlertNameTextBox.Size = new System.Drawing.Size(128, 20);
			this.AlertNameTextBox.TabIndex = 28;
			this.AlertNameTextBox.Text = "";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 13);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(40, 16);
			this.label9.TabIndex = 27;
			this.label9.Text = "&Name*:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 29;
			this.label1.Text = "&Email:";
			this.label1.Visible = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(9, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 34;
			this.label2.Text = "&Wait:";
			// 
			// AlertWaitTextBox
			// 
			this.AlertWaitTextBox.Location = new System.Drawing.Point(64, 46);
			this.AlertWaitTextBox.Name = "AlertWaitTextBox";
			this.AlertWaitTextBox.Size = new System.Drawing.Size(128, 20);
			this.AlertWaitTextBox.TabIndex = 35;
			this.AlertWaitTextBox.Text = "0";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(196, 50);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(188, 16);
			this.label3.TabIndex = 36;
			this.label3.Text = "minutes before sending another alert";
			// 
			// EditAlertOKButton
			// 
			this.EditAlertOKButton.Location = new System.Drawing.Point(208, 94);
			this.EditAlertOKButton.Name = "EditAlertOKButton";
			this.EditAlertOKButton.TabIndex = 41;
			this.EditAlertOKButton.Text = "OK";
			this.EditAlertOKButton.Click += new System.EventHandler(this.EditAlertOKButton_Click);
			// 
			// EditAlertCancelButton
			// 
			this.EditAlertCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.EditAlertCancelButton.Location = new System.Drawing.Point(296, 94);
			this.EditAlertCancelButton.Name = "EditAlertCancelButton";
			this.EditAlertCancelButton.TabIndex = 42;
			this.EditAlertCancelButton.Text = "Cancel";
			this.EditAlertCancelButton.Click += new System.EventHandler(this.EditAlertCancelButton_Click);
			// 
			// AlertUserTextBox
			// 
			this.AlertUserTextBox.Location = new System.Drawing.Point(64, 46);
			this.AlertUserTextBox.Name = "AlertUserTextBox";
			this.AlertUserTextBox.Size = new System.Drawing.Size(128, 20);
			this.AlertUserTextBox.TabIndex = 30;
			this.AlertUserTextBox.Text = "";
			this.AlertUserTextBox.Visible = false;
			// 
			// lineFrame2
			// 
			this.lineFrame2.Controls.Add(this.lineFrame3);
			this.lineFrame2.Location = new System.Drawing.Point(0, 82);
			this.lineFrame2.Name = "lineFrame2";
			this.lineFrame2.Size = new System.Drawing.Size(384, 4);
			this.lineFrame2.TabIndex = 44;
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
			// EditAlertRule
			// 
			this.AcceptButton = this.EditAlertOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.EditAlertCancelButton;
			this.ClientSize = new System.Drawing.Size(382, 127);
			this.Controls.Add(this.lineFrame2);
			this.Controls.Add(this.AlertUserTextBox);
			this.Controls.Add(this.AlertWaitTextBox);
			this.Controls.Add(this.AlertNameTextBox);
			this.Controls.Add(this.EditAlertOKButton);
			this.Controls.Add(this.EditAlertCancelButton);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label9);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditAlertRule";
			this.ShowInTaskbar = false;
			this.Text = "Edit Alert Rule";
			this.Load += new System.EventHandler(this.EditAlertRule_Load);
			this.lineFrame2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/*Implementation functions*/

		/// <summary>
		/// Sets the alert rule to edit; called before the dialog is shown.
		/// </summary>
		public void setAlertRule(IsaAlertRule rule)
		{
			alertRule = rule;
		}

		private void EditAlertRule_Load(object sender, System.EventArgs e)
		{
			// The caller opens the dialog even when it found no rule; then the fields stay empty.
			if (alertRule == null)
				return;
			this.AlertNameTextBox.Text = alertRule.name;
			this.AlertWaitTextBox.Text = alertRule.settings.wait.ToString();
			this.AlertUserTextBox.Text = alertRule.settings.alertEmail;
		}

		/// <summary>
		/// Saves the edited rule; false keeps the dialog open.
		/// </summary>
		private bool updateAlertRule()
		{
			if (alertRule == null)
				return true;

			if (!Utility.IsInteger(this.AlertWaitTextBox.Text))
			{
				Utility.Error(this,
					"Please enter all the essential fields and\n" +
					"make sure that all the values are entered in correct format");

				return false;
			}

			IsaAlertRuleSettings alertRuleSettings
				= new IsaAlertRuleSettings();
			alertRuleSettings.alertEmail = alertRule.settings.alertEmail;
			alertRuleSettings.wait = int.Parse(this.AlertWaitTextBox.Text);
			alertRuleSettings.enabled = alertRule.settings.enabled;

			IsaConfigError configError
				= config.updateAlertRule(alertRule.ID, alertRuleSettings);
			if (configError.errorCode != 0)
			{
				Utility.Error(this,
					Message.ConfigErrorMessages[configError.errorCode],
					configError.reason);

				return false;
			}

			return true;
		}

		#region Event Handlers

		/// <summary>
		/// Event handler for the ok button
		/// </summary>
		private void EditAlertOKButton_Click(object sender, System.EventArgs e)
		{
			if (updateAlertRule())
			{
				this.Close();
			}
		}

		/// <summary>
		/// Event handler for the cancel button
		/// </summary>
		private void EditAlertCancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion
	}
}
