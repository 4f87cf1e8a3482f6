/*
 * Dialog that creates an error template from a name, an HTTP error code and free format text
 * through the config service in Utility.XWConfig. Any edit to the three boxes sets the CanApply
 * flag, which also enables the Apply button. createErrorTemplate returns true at once when no edit
 * has been made. Otherwise it validates, sends the template, and on success clears the flag. That
 * makes a second Apply or OK without new edits send nothing. OK closes only on success, and Apply
 * keeps the dialog open either way.
 */
namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
	using DorlaZa.Server.Partner.Isa.Admin.Util;
	using Message = DorlaZa.Server.Partner.Isa.Admin.Util.Constant.Message;
	using UtilityLibrary.Wizards;

	/// <summary>
	/// Summary description for CreateErrorTemplate.
	/// </summary>
	public class CreateErrorTemplate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox ErrorTemplateNameTextBox;
		private System.Windows.Forms.TextBox HttpErrorCodeTextBox;
		private System.Windows.Forms.RichTextBox ErrorTemplateFormatTextBox;
		private System.Windows.Forms.Button CreateErrorTemplateOKButton;
		private System.Windows.Forms.Button CreateErrorTemplateCancelButton;
		private System.Windows.Forms.Button CreateErrorTemplateApplyButton;

		/// <summary>
		/// Service proxy taken once in the constructor and used by each createErrorTemplate call.
		/// </summary>
		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.XWallConfig config;

		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private LineFrame lineFrame3;
		private System.ComponentModel.Container components = null;

		public CreateErrorTemplate()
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
			this.label1 = new System.Windows.Forms.Label();
			this.ErrorTemplateNameTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.HttpErrorCodeTextBox = new System.Windows.Forms.TextBox();
			this.ErrorTemplateFormatTextBox = new System.Windows.Forms.RichTextBox();
			this.CreateErrorTemplateOKButton = new System.Windows.Forms.Button();
			this.CreateErrorTemplateCancelButton = new System.Windows.Forms.Button();
			this.CreateErrorTemplateApplyButton = new System.Windows.Forms.Button();
			this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame3 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Template &Name*:";
			// 
			// ErrorTemplateNameTextBox
			// 
			this.ErrorTemplateNameTextBox.Location = new System.Drawing.Point(152, 11);
			this.ErrorTemplateNameTextBox.Name = "ErrorTemplateNameTextBox";
			this.ErrorTemplateNameTextBox.Size = new System.Drawing.Size(200, 20);
			this.ErrorTemplateNameTextBox.TabIndex = 1;
			this.ErrorTemplateNameTextBox.Text = "";
			this.ErrorTemplateNameTextBox.TextChanged += new System.EventHandler(this.ErrorTemplateNameTextBox_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(9, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "HTTP &Error Code*:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(9, 70);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(128, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "&Format:";
			// 
			// HttpErrorCodeTextBox
			// 
			this.HttpErrorCodeTextBox.Location = new System.Drawing.Point(152, 40);
			this.HttpErrorCodeTextBox.Name = "HttpErrorCodeTextBox";
			this.HttpErrorCodeTextBox.Size = new System.Drawing.Size(72, 20);
			this.HttpErrorCodeTextBox.TabIndex = 4;
			this.HttpErrorCodeTextBox.Text = "";
			this.HttpErrorCodeTextBox.TextChanged += new System.EventHandler(this.HttpErrorCodeTextBox_TextChanged);
			// 
			// ErrorTemplateFormatTextBox
			// 
			this.ErrorTemplateFormatTextBox.Location = new System.Drawing.Point(152, 72);
			this.ErrorTemplateFormatTextBox.Name = "ErrorTemplateFormatTextBox";
			this.ErrorTemplateFormatTextBox.Size = new System.Drawing.Size(352, 208);
			this.ErrorTemplateFormatTextBox.TabIndex = 5;
			this.ErrorTemplateFormatTextBox.Text = "";
			this.ErrorTemplateFormatTextBox.TextChanged += new System.EventHandler(this.ErrorTemplateFormatTextBox_TextChanged);
			// 
			// CreateErrorTemplateOKButton
			// 
			this.CreateErrorTemplateOKButton.Location = new System.Drawing.Point(260, 312);
			this.CreateErrorTemplateOKButton.Name = "CreateErrorTemplateOKButton";
			this.CreateErrorTemplateOKButton.TabIndex = 44;
			this.CreateErrorTemplateOKButton.Text = "OK";
			this.CreateErrorTemplateOKButton.Click += new System.EventHandler(this.CreateErrorTemplateOKButton_Click);
			// 
			// CreateErrorTemplateCancelButton
			// 
			this.CreateErrorTemplateCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CreateErrorTemplateCancelButton.Location = new System.Drawing.Point(344, 312);
			this.CreateErrorTemplateCancelButton.Name = "CreateErrorTemplateCancelButton";
			this.CreateErrorTemplateCancelButton.TabIndex = 45;
			this.CreateErrorTemplateCancelButton.Text = "Cancel";
			this.CreateErrorTemplateCancelButton.Click += new System.EventHandler(this.CreateErrorTemplateCancelButton_Click);
			// 
			// CreateErrorTemplateApplyButton
			// 
			this.CreateErrorTemplateApplyButton.Enabled = false;
			this.CreateErrorTemplateApplyButton.Location = new System.Drawing.Point(428, 312);
			this.CreateErrorTemplateApplyButton.Name = "CreateErrorTemplateApplyButton";
			this.CreateErrorTemplateApplyButton.TabIndex = 46;
			this.CreateErrorTemplateApplyButton.Text = "Apply";
			this.CreateErrorTemplateApplyButton.Click += new System.EventHandler(this.CreateErrorTemplateApplyButton_Click);
			// 
			// lineFrame2
			// 
			this.lineFrame2.Controls.Add(this.lineFrame3);
			this.lineFrame2.Location = new System.Drawing.Point(-15, 298);
			this.lineFrame2.Name = "lineFrame2";
			this.lineFrame2.Size = new System.Drawing.Size(544, 4);
			this.lineFrame2.TabIndex = 47;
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
			// CreateErrorTemplate
			// 
			this.AcceptButton = this.CreateErrorTemplateOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CreateErrorTemplateCancelButton;
			this.ClientSize = new System.Drawing.Size(514, 343);
			this.Controls.Add(this.lineFrame2);
			this.Controls.Add(this.CreateErrorTemplateOKButton);
			this.Controls.Add(this.CreateErrorTemplateCancelButton);
			this.Controls.Add(this.CreateErrorTemplateApplyButton);
			this.Controls.Add(this.ErrorTemplateFormatTextBox);
			this.Controls.Add(this.HttpErrorCodeTextBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ErrorTemplateNameTextBox);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateErrorTemplate";
			this.ShowInTaskbar = false;
			this.Text = "New Error Template";
			this.lineFrame2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/*Implementation functions*/
		private bool _canApply = false;
		/// <summary>
		/// The setter keeps the Apply button's Enabled state equal to the flag, so every write to
		/// CanApply also updates the button.
		/// </summary>
		private  bool CanApply
		{
			get
			{
				return _canApply;
			}
			set
			{
				_canApply = value;

				if (_canApply)
				{
					this.CreateErrorTemplateApplyButton.Enabled = true;
				}
				else
				{
					this.CreateErrorTemplateApplyButton.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Used to validate the inputs
		/// </summary>
		/// 
		/// <returns>true if the input is valid</returns>
		private bool validateInput()
		{
			// A name of only spaces counts as empty and fails validation.
			if (this.ErrorTemplateNameTextBox.Text.Trim().Equals("")
				|| this.ErrorTemplateNameTextBox.Text == null)
			{
				return false;
			}
			// The code must be non-blank and pass Utility.IsInteger; "404" passes and "4o4" fails,
			// with no range check applied to the number.
			if (this.HttpErrorCodeTextBox.Text.Trim().Equals("")
				|| !Utility.IsInteger(this.HttpErrorCodeTextBox.Text))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Used to create an error template
		/// </summary>
		/// 
		/// <returns>true if the error template is successfully created</returns>
		public bool createErrorTemplate()
		{
			//no operation needs to be performed further if no modification is made
			if (!CanApply)
				return true;
	
			//check the inputs
			if (!validateInput())
			{
				// Returning false keeps CanApply set, so Apply stays enabled for a retry after the
				// user corrects the input.
				Utility.Error(this,
					"Please enter all the essential fields and\n" +
					"make sure that all the values are entered in correct format");

				return false;
			}

			//assemble the setting parameters
			IsaErrorTemplate errorTemplate
				= new IsaErrorTemplate();
			errorTemplate.name = this.ErrorTemplateNameTextBox.Text;
			// The parse runs only after validateInput has checked this text with
			// Utility.IsInteger.
			errorTemplate.errorCode = int.Parse(this.HttpErrorCodeTextBox.Text);
			errorTemplate.errorFormat = this.ErrorTemplateFormatTextBox.Text;

			//invoke the config service to create the error template
			IsaConfigError configError
				= config.createErrorTemplate(errorTemplate);
			// A nonzero errorCode is a failure; it indexes Message.ConfigErrorMessages for the
			// message, reason is shown with it, and the flag is left set.
			if (configError.errorCode != 0)
			{
				Utility.Error(this,
					Message.ConfigErrorMessages[configError.errorCode],
					configError.reason);	

				return false;
			}

			//reset the flags
			CanApply = false;

			return true;
		}

		#region Event Handlers

		/// <summary>
		/// With no edits made, createErrorTemplate returns true without calling the service, so OK
		/// simply closes the dialog.
		/// </summary>
		private void CreateErrorTemplateOKButton_Click(object sender, System.EventArgs e)
		{
			//if the apply is successful
			if (createErrorTemplate())
			{
				//close
				this.Close();
			}
		}

		private void CreateErrorTemplateCancelButton_Click(object sender, System.EventArgs e)
		{
			//close
			this.Close();
		}

		/// <summary>
		/// The result is ignored. On failure the error message has already been shown and the flag
		/// stays set, so the button remains enabled.
		/// </summary>
		private void CreateErrorTemplateApplyButton_Click(object sender, System.EventArgs e)
		{
			createErrorTemplate();
		}

		/// <summary>
		/// Any text change sets the flag, even one that restores the earlier text. Each such change
		/// marks the form as needing a create call.
		/// </summary>
		private void ErrorTemplateNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void HttpErrorCodeTextBox_TextChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void ErrorTemplateFormatTextBox_TextChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}
		#endregion
	}
}
