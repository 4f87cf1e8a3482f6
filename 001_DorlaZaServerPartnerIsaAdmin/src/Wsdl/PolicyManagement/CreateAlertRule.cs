/*
 * Dialog that creates one alert rule under a WSDL policy through the config service held in
 * Utility.XWConfig. The caller sets the policy with setWsdlPolicyId before the user presses OK. OK
 * runs createAlertRule, which validates the name and wait boxes, builds an IsaAlertRule with
 * enabled settings, and sends it. The dialog closes only when that returns true. A validation
 * failure or a service error shows a message and leaves the dialog open for correction.
 */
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
	/// Summary description for CreateAlertRule.
	/// </summary>
	public class CreateAlertRule : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox AlertNameTextBox;
		private System.Windows.Forms.TextBox AlertWaitTextBox;
		private System.Windows.Forms.Button CreateAlertOKButton;
		private System.Windows.Forms.Button CreateAlertCancelButton;

		/// <summary>
		/// Service proxy fetched once in the constructor and reused for every create call from this
		/// dialog.
		/// </summary>
		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.XWallConfig config;

		/// <summary>
		/// Policy that new rules are created under; it stays 0 unless setWsdlPolicyId is called
		/// before OK.
		/// </summary>
		private int wsdlPolicyId;
		private System.Windows.Forms.TextBox AlertUserTextBox;
		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private LineFrame lineFrame3;
		private System.ComponentModel.Container components = null;

		public CreateAlertRule()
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
			this.CreateAlertOKButton = new System.Windows.Forms.Button();
			this.CreateAlertCancelButton = new System.Windows.Forms.Button();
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
			// CreateAlertOKButton
			// 
			this.CreateAlertOKButton.Location = new System.Drawing.Point(208, 94);
			this.CreateAlertOKButton.Name = "CreateAlertOKButton";
			this.CreateAlertOKButton.TabIndex = 41;
			this.CreateAlertOKButton.Text = "OK";
			this.CreateAlertOKButton.Click += new System.EventHandler(this.CreateAlertOKButton_Click);
			// 
			// CreateAlertCancelButton
			// 
			this.CreateAlertCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CreateAlertCancelButton.Location = new System.Drawing.Point(296, 94);
			this.CreateAlertCancelButton.Name = "CreateAlertCancelButton";
			this.CreateAlertCancelButton.TabIndex = 42;
			this.CreateAlertCancelButton.Text = "Cancel";
			this.CreateAlertCancelButton.Click += new System.EventHandler(this.CreateAlertCancelButton_Click);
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
			// CreateAlertRule
			// 
			this.AcceptButton = this.CreateAlertOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CreateAlertCancelButton;
			this.ClientSize = new System.Drawing.Size(382, 127);
			this.Controls.Add(this.lineFrame2);
			this.Controls.Add(this.AlertUserTextBox);
			this.Controls.Add(this.AlertWaitTextBox);
			this.Controls.Add(this.AlertNameTextBox);
			this.Controls.Add(this.CreateAlertOKButton);
			this.Controls.Add(this.CreateAlertCancelButton);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label9);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateAlertRule";
			this.ShowInTaskbar = false;
			this.Text = "New Alert Rule";
			this.lineFrame2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/*Implementation functions*/

		/// <summary>
		/// Used to set the wsdlPolicyId
		/// </summary>
		/// <param name="id"/>
		public void setWsdlPolicyId(int id)
		{
			wsdlPolicyId
				= id;
		}

		/// <summary>
		/// Used to validate the inputs
		/// </summary>
		/// 
		/// <returns>true if the input is valid</returns>
		private bool validateInput()
		{
			// The name must contain a non-space character, so "  " is rejected the same as an
			// empty box.
			if (this.AlertNameTextBox.Text.Trim().Equals("")
				|| this.AlertNameTextBox.Text == null)
			{
				return false;
			}
			// The wait box starts at "0", so clearing it or typing "5m" fails here and blocks the
			// create call.
			if (!Utility.IsInteger(this.AlertWaitTextBox.Text))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Used to create an alert rule
		/// </summary>
		/// 
		/// <returns>true if the rule is successfully created</returns>
		private bool createAlertRule()
		{
			//check the inputs
			if (!validateInput())
			{
				// Returning false after the message makes the OK handler skip Close, so the user's
				// input stays in place.
				Utility.Error(this,
					"Please enter all the essential fields and\n" +
					"make sure that all the values are entered in correct format");

				return false;
			}

			//assemble the setting parameters
			IsaAlertRule alertRule
				= new IsaAlertRule();
			alertRule.name = this.AlertNameTextBox.Text;
			
			IsaAlertRuleSettings alertRuleSettings
				= new IsaAlertRuleSettings();
				alertRuleSettings.alertEmail = "dummy@email.none";
				// validateInput has already checked this text with Utility.IsInteger before it is
				// parsed here.
				alertRuleSettings.wait = int.Parse(this.AlertWaitTextBox.Text);
				alertRuleSettings.enabled = true;
			alertRule.settings = alertRuleSettings;

			//invoke the config service to create the alert rule
			IsaIDGrant idGrant
				= config.createAlertRule(wsdlPolicyId, alertRule);
			
			// The service reports success or failure inside the returned grant rather than by
			// throwing, so the error must be read from it.
			IsaConfigError configError
				= idGrant.error;
			// A nonzero errorCode means failure; the code indexes Message.ConfigErrorMessages for
			// the headline and reason supplies the detail, e.g. code 3 shows
			// ConfigErrorMessages[3].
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
		private void CreateAlertOKButton_Click(object sender, System.EventArgs e)
		{
			//if the apply is successful
			if (createAlertRule())
			{
				//close
				this.Close();
			}
		}

		/// <summary>
		/// Event handler for the apply button
		/// </summary>
		private void CreateAlertApplyButton_Click(object sender, System.EventArgs e)
		{
			//create an alert rule
			createAlertRule();

			//clears the related area
			this.AlertNameTextBox.Text = "";
			this.AlertWaitTextBox.Text = "";
			this.AlertUserTextBox.Text = "";
		}

		/// <summary>
		/// Event handler for the cancel button
		/// </summary>
		private void CreateAlertCancelButton_Click(object sender, System.EventArgs e)
		{
			//close
			this.Close();
		}

		#endregion
	}
}
