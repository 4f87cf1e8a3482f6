/*
 * Shows one error template in a dialog and saves the user's edits through the shared configuration
 * object. The caller must pass the template to setErrorTemplate before the form loads, because the
 * Load handler copies its fields into the text boxes and then clears the apply flag. Typing in the
 * code or format box sets the flag, which enables Apply. OK and Apply both call editErrorTemplate,
 * which validates the input, builds a new template from the boxes, saves it and clears the flag on
 * success.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
	/// <summary>
	/// Dialog for editing an error template.
	/// </summary>
	public class EditErrorTemplate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox ErrorTemplateNameTextBox;
		private System.Windows.Forms.TextBox HttpErrorCodeTextBox;
		private System.Windows.Forms.RichTextBox ErrorTemplateFormatTextBox;
		private System.Windows.Forms.Button EditErrorTemplateOKButton;
		private System.Windows.Forms.Button EditErrorTemplateCancelButton;
		private System.Windows.Forms.Button EditErrorTemplateApplyButton;
		private XWallConfig config;
		/// <summary>
		/// Template being edited; it is read only by setErrorTemplateValues, so it must be non-null
		/// by the time Load fires.
		/// </summary>
		private IsaErrorTemplate errorTemplate;

		private System.ComponentModel.Container components = null;
		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private UtilityLibrary.Wizards.LineFrame lineFrame3;
		/// <summary>
		/// True while there are unsaved edits; set by the TextChanged handlers and cleared after
		/// loading and after a successful save.
		/// </summary>
		private bool _canApply=false;
		public EditErrorTemplate()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			config = DorlaZa.Server.Partner.Isa.Admin.Util.Utility.XWConfig;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.ErrorTemplateNameTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.HttpErrorCodeTextBox = new System.Windows.Forms.TextBox();
			this.ErrorTemplateFormatTextBox = new System.Windows.Forms.RichTextBox();
			this.EditErrorTemplateOKButton = new System.Windows.Forms.Button();
			this.EditErrorTemplateCancelButton = new System.Windows.Forms.Button();
			this.EditErrorTemplateApplyButton = new System.Windows.Forms.Button();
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
			this.ErrorTemplateNameTextBox.ReadOnly = true;
			this.ErrorTemplateNameTextBox.Size = new System.Drawing.Size(200, 20);
			this.ErrorTemplateNameTextBox.TabIndex = 1;
			this.ErrorTemplateNameTextBox.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(9, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "HTTP Error &Code*:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(9, 72);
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
			// EditErrorTemplateOKButton
			// 
			this.EditErrorTemplateOKButton.Location = new System.Drawing.Point(260, 304);
			this.EditErrorTemplateOKButton.Name = "EditErrorTemplateOKButton";
			this.EditErrorTemplateOKButton.TabIndex = 44;
			this.EditErrorTemplateOKButton.Text = "OK";
			this.EditErrorTemplateOKButton.Click += new System.EventHandler(this.EditErrorTemplateOKButton_Click);
			// 
			// EditErrorTemplateCancelButton
			// 
			this.EditErrorTemplateCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.EditErrorTemplateCancelButton.Location = new System.Drawing.Point(344, 304);
			this.EditErrorTemplateCancelButton.Name = "EditErrorTemplateCancelButton";
			this.EditErrorTemplateCancelButton.TabIndex = 45;
			this.EditErrorTemplateCancelButton.Text = "Cancel";
			this.EditErrorTemplateCancelButton.Click += new System.EventHandler(this.EditErrorTemplateCancelButton_Click);
			// 
			// EditErrorTemplateApplyButton
			// 
			this.EditErrorTemplateApplyButton.Enabled = false;
			this.EditErrorTemplateApplyButton.Location = new System.Drawing.Point(428, 304);
			this.EditErrorTemplateApplyButton.Name = "EditErrorTemplateApplyButton";
			this.EditErrorTemplateApplyButton.TabIndex = 46;
			this.EditErrorTemplateApplyButton.Text = "Apply";
			this.EditErrorTemplateApplyButton.Click += new System.EventHandler(this.EditErrorTemplateApplyButton_Click);
			// 
			// lineFrame2
			// 
			this.lineFrame2.Controls.Add(this.lineFrame3);
			this.lineFrame2.Location = new System.Drawing.Point(-15, 292);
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
			// EditErrorTemplate
			// 
			this.AcceptButton = this.EditErrorTemplateOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.EditErrorTemplateCancelButton;
			this.ClientSize = new System.Drawing.Size(514, 335);
			this.Controls.Add(this.lineFrame2);
			this.Controls.Add(this.EditErrorTemplateOKButton);
			this.Controls.Add(this.EditErrorTemplateCancelButton);
			this.Controls.Add(this.EditErrorTemplateApplyButton);
			this.Controls.Add(this.ErrorTemplateFormatTextBox);
			this.Controls.Add(this.HttpErrorCodeTextBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ErrorTemplateNameTextBox);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditErrorTemplate";
			this.ShowInTaskbar = false;
			this.Text = "Edit Error Template";
			this.Load += new System.EventHandler(this.EditErrorTemplate_Load);
			this.lineFrame2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The setter keeps the Apply button's Enabled state equal to the flag.
		/// </summary>
		private bool CanApply
		{
			get{return _canApply; }
			set
			{
				_canApply= value;
				if(_canApply)
				{
					EditErrorTemplateApplyButton.Enabled = true;
				}
				else
				{
					EditErrorTemplateApplyButton.Enabled = false;
				}
			}
		}


		/// <summary>
		/// Fails when the name is blank, or when the code is blank or rejected by
		/// Utility.IsInteger; for example "404" passes, while " " and "4x" fail. An empty format is
		/// allowed.
		/// </summary>
		private bool validateInput()
		{
			// validate input
			if (ErrorTemplateNameTextBox.Text.Trim().Equals("")
				|| ErrorTemplateNameTextBox.Text==null)
				return false;
			if (HttpErrorCodeTextBox.Text.Trim().Equals("")
				|| Utility.IsInteger(HttpErrorCodeTextBox.Text)==false)
				return false;
			return true;
		}

		public bool editErrorTemplate()
		{
			// With no pending edits there is nothing to save, so this reports success and OK
			// simply closes the dialog.
			if(!CanApply)
				return true;

			// validate input
			if (validateInput()==false)
			{
				Utility.Error(this, "Please enter all the essential fields and\nmake sure that all the values are entered in correct format");
				return false;
			}

			IsaErrorTemplate newIsaErrorTemplate = new IsaErrorTemplate();
			newIsaErrorTemplate.name = ErrorTemplateNameTextBox.Text;
			// validateInput has already checked this text with Utility.IsInteger.
			newIsaErrorTemplate.errorCode = int.Parse(HttpErrorCodeTextBox.Text);
			newIsaErrorTemplate.errorFormat = ErrorTemplateFormatTextBox.Text;
			IsaConfigError retCode;
			retCode =config.saveErrorTemplate(newIsaErrorTemplate);
			// A nonzero errorCode means the save failed and selects the message shown; the flag
			// stays set, so the user can retry.
			if (retCode.errorCode != 0)
			{
				Utility.Error(this, Constant.Message.ConfigErrorMessages[retCode.errorCode],retCode.reason);
				return false;
			}

			// Disables Apply until the next edit.
			CanApply = false;
			return true;
		}
		private void EditErrorTemplateOKButton_Click(object sender, System.EventArgs e)
		{
			// Closes only on success, so the dialog stays open after a validation or save error.
			if(this.editErrorTemplate()==true)
				this.Close();
		}

		private void EditErrorTemplateCancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void EditErrorTemplateApplyButton_Click(object sender, System.EventArgs e)
		{
			this.editErrorTemplate();
		}

		private void EditErrorTemplate_Load(object sender, System.EventArgs e)
		{
			setErrorTemplateValues();
		}
		/// <summary>
		/// This function is used to show the values of the Error Template being edited
		/// </summary>
		private void setErrorTemplateValues()
		{
			ErrorTemplateNameTextBox.Text = errorTemplate.name;
			HttpErrorCodeTextBox.Text = errorTemplate.errorCode.ToString();
			// The format is HTML-decoded for display, but editErrorTemplate saves the box text as
			// typed.
			ErrorTemplateFormatTextBox.Text = System.Web.HttpUtility.HtmlDecode(errorTemplate.errorFormat);
			// Filling the boxes above fires the TextChanged handlers, which set the flag;
			// resetting it here keeps Apply disabled until the user really edits.
			CanApply = false;
		}
		/// <summary>
		/// This function is used to set the Error Template that has to be edited
		/// </summary>
		/// <param name="template">Error Template to edit</param>
		public void setErrorTemplate(IsaErrorTemplate template)
		{
			// Must be called before the form is shown.
			errorTemplate = template;
		}
		// Call back functions to tell the dialog that something has changed
		// This enables the Apply button on the dialog
		private void HttpErrorCodeTextBox_TextChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void ErrorTemplateFormatTextBox_TextChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

	}
}
