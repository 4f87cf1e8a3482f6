/*
 * Collects the fields of a new HTTP request filter and submits them through the shared XWall
 * configuration service for one port. On Load the text fields are cleared and the format list is
 * filled and preselected. OK validates the name, builds an IsaHttpRequestFilter with its settings
 * and calls createHttpFilter with the stored port ID. The dialog closes only when the service
 * returns error code zero; otherwise the mapped error message is shown and the entered values stay
 * in place.
 */
namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DorlaZa.Server.Partner.Isa.Admin.Util;
	using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
	
	/// <summary>
	/// Summary description for createhttprequestfilter.
	/// </summary>
	public class CreateHttpRequestFilter : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox HttpFilterNameTextBox;
		private System.Windows.Forms.ComboBox HttpFilterFormatComboBox;
		private System.Windows.Forms.TextBox HttpFilterDescriptionTextBox;
		private System.Windows.Forms.RichTextBox HttpFilterIdentificationExpressionTextBox;
		private System.Windows.Forms.TextBox HttpFilterParameterTextBox;
		private System.Windows.Forms.Button CreateHttpFilterOKButton;
		private System.Windows.Forms.Button CreateHttpFilterCancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.XWallConfig config;
		/// <summary>
		/// Zero until setPortID is called; passed as the port argument of createHttpFilter, so
		/// callers should set it before the user presses OK.
		/// </summary>
		private int portID;
		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private UtilityLibrary.Wizards.LineFrame lineFrame3;

		public CreateHttpRequestFilter()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The service proxy is read once at construction, and every submit from this dialog
			// uses it.
			config = Util.Utility.XWConfig;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.HttpFilterNameTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.HttpFilterFormatComboBox = new System.Windows.Forms.ComboBox();
			this.HttpFilterDescriptionTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.HttpFilterIdentificationExpressionTextBox = new System.Windows.Forms.RichTextBox();
			this.HttpFilterParameterTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.CreateHttpFilterOKButton = new System.Windows.Forms.Button();
			this.CreateHttpFilterCancelButton = new System.Windows.Forms.Button();
			this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame3 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Name*:";
			// 
			// HttpFilterNameTextBox
			// 
			this.HttpFilterNameTextBox.Location = new System.Drawing.Point(102, 14);
			this.HttpFilterNameTextBox.Name = "HttpFilterNameTextBox";
			this.HttpFilterNameTextBox.Size = new System.Drawing.Size(298, 20);
			this.HttpFilterNameTextBox.TabIndex = 1;
			this.HttpFilterNameTextBox.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "&Format:";
			// 
			// HttpFilterFormatComboBox
			// 
			this.HttpFilterFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.HttpFilterFormatComboBox.Location = new System.Drawing.Point(102, 42);
			this.HttpFilterFormatComboBox.Name = "HttpFilterFormatComboBox";
			this.HttpFilterFormatComboBox.Size = new System.Drawing.Size(80, 21);
			this.HttpFilterFormatComboBox.TabIndex = 3;
			// 
			// HttpFilterDescriptionTextBox
			// 
			this.HttpFilterDescriptionTextBox.Location = new System.Drawing.Point(102, 71);
			this.HttpFilterDescriptionTextBox.Name = "HttpFilterDescriptionTextBox";
			this.HttpFilterDescriptionTextBox.Size = new System.Drawing.Size(298, 20);
			this.HttpFilterDescriptionTextBox.TabIndex = 5;
			this.HttpFilterDescriptionTextBox.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(9, 73);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "&Description:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(11, 100);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 33);
			this.label4.TabIndex = 6;
			this.label4.Text = "Identification &Expression:";
			// 
			// HttpFilterIdentificationExpressionTextBox
			// 
			this.HttpFilterIdentificationExpressionTextBox.Location = new System.Drawing.Point(102, 99);
			this.HttpFilterIdentificationExpressionTextBox.Name = "HttpFilterIdentificationExpressionTextBox";
			this.HttpFilterIdentificationExpressionTextBox.Size = new System.Drawing.Size(402, 128);
			this.HttpFilterIdentificationExpressionTextBox.TabIndex = 7;
			this.HttpFilterIdentificationExpressionTextBox.Text = "";
			// 
			// HttpFilterParameterTextBox
			// 
			this.HttpFilterParameterTextBox.Location = new System.Drawing.Point(101, 235);
			this.HttpFilterParameterTextBox.Name = "HttpFilterParameterTextBox";
			this.HttpFilterParameterTextBox.Size = new System.Drawing.Size(298, 20);
			this.HttpFilterParameterTextBox.TabIndex = 9;
			this.HttpFilterParameterTextBox.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(12, 237);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "&Parameter:";
			// 
			// CreateHttpFilterOKButton
			// 
			this.CreateHttpFilterOKButton.Location = new System.Drawing.Point(340, 296);
			this.CreateHttpFilterOKButton.Name = "CreateHttpFilterOKButton";
			this.CreateHttpFilterOKButton.TabIndex = 41;
			this.CreateHttpFilterOKButton.Text = "OK";
			this.CreateHttpFilterOKButton.Click += new System.EventHandler(this.CreateHttpFilterOKButton_Click);
			// 
			// CreateHttpFilterCancelButton
			// 
			this.CreateHttpFilterCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CreateHttpFilterCancelButton.Location = new System.Drawing.Point(428, 296);
			this.CreateHttpFilterCancelButton.Name = "CreateHttpFilterCancelButton";
			this.CreateHttpFilterCancelButton.TabIndex = 42;
			this.CreateHttpFilterCancelButton.Text = "Cancel";
			this.CreateHttpFilterCancelButton.Click += new System.EventHandler(this.CreateHttpFilterCancelButton_Click);
			// 
			// lineFrame2
			// 
			this.lineFrame2.Controls.Add(this.lineFrame3);
			this.lineFrame2.Location = new System.Drawing.Point(-16, 282);
			this.lineFrame2.Name = "lineFrame2";
			this.lineFrame2.Size = new System.Drawing.Size(544, 4);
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
			// CreateHttpRequestFilter
			// 
			this.AcceptButton = this.CreateHttpFilterOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CreateHttpFilterCancelButton;
			this.ClientSize = new System.Drawing.Size(512, 331);
			this.Controls.Add(this.lineFrame2);
			this.Controls.Add(this.CreateHttpFilterOKButton);
			this.Controls.Add(this.CreateHttpFilterCancelButton);
			this.Controls.Add(this.HttpFilterParameterTextBox);
			this.Controls.Add(this.HttpFilterDescriptionTextBox);
			this.Controls.Add(this.HttpFilterNameTextBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.HttpFilterIdentificationExpressionTextBox);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.HttpFilterFormatComboBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateHttpRequestFilter";
			this.ShowInTaskbar = false;
			this.Text = "New HTTP Request Filter";
			this.Load += new System.EventHandler(this.CreateHttpRequestFilter_Load);
			this.lineFrame2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public void setPortID(int id)
		{
			portID=id;
		}

		private bool validateInput()
		{
			// Only the name is required: a name of nothing but whitespace fails, while
			// description, expression and parameter may be empty.
			if(HttpFilterNameTextBox.Text.Trim().Equals("") || HttpFilterNameTextBox.Text ==null)
				return false;
			return true;
		}

		private bool createHttpFilterRequest()
		{
			if(!validateInput())
			{
				Utility.Error(this,"Please enter all the essential fields and\nmake sure that all the values are entered in correct format");
				return false;
			}
			IsaHttpRequestFilter filter= new IsaHttpRequestFilter();
			filter.settings=new IsaHttpRequestFilterSettings();
			filter.name=HttpFilterNameTextBox.Text;
			filter.settings.description=HttpFilterDescriptionTextBox.Text;
			filter.settings.enabled=true;
			filter.settings.expression=HttpFilterIdentificationExpressionTextBox.Text;
			// The service takes the format as an integer, so the selected display text is mapped
			// back with Utility.GetFormatInt.
			filter.settings.format=Utility.GetFormatInt(HttpFilterFormatComboBox.Text.Trim());
			filter.settings.parameter=HttpFilterParameterTextBox.Text;

			IsaIDGrant grant=config.createHttpFilter(portID,filter);

			IsaConfigError error= grant.error;
			// A nonzero code indexes ConfigErrorMessages, and the service's reason text is shown
			// alongside that message.
			if(error.errorCode!=0)
			{
				Utility.Error(this,Constant.Message.ConfigErrorMessages[error.errorCode],error.reason);
				return false;
			}
			return true;
		}

		private void CreateHttpFilterOKButton_Click(object sender, System.EventArgs e)
		{
			// On a validation or service failure the dialog stays open, so the user can correct
			// the input and retry.
			if(createHttpFilterRequest())
				Close();
		}

		private void CreateHttpFilterCancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void setHttpFilterValues()
		{
			HttpFilterNameTextBox.Text="";
			HttpFilterDescriptionTextBox.Text="";
			HttpFilterIdentificationExpressionTextBox.Text="";
			HttpFilterParameterTextBox.Text="";
			fillHttpFilterFormatComboBox();
			// The loop below always adds four items, so index 0 exists and the format text is
			// never empty on submit.
			HttpFilterFormatComboBox.SelectedIndex=0;
		}

		private void fillHttpFilterFormatComboBox()
		{
			// Format codes 0 through 3 are each turned into display text with
			// Utility.GetFormatString, so list position matches the code.
			for(int i=0;i<4;i++)
			{
				HttpFilterFormatComboBox.Items.Add(Utility.GetFormatString(i));
			}
		}

		private void CreateHttpFilterApplyButton_Click(object sender, System.EventArgs e)
		{
			createHttpFilterRequest();
		}

		private void CreateHttpRequestFilter_Load(object sender, System.EventArgs e)
		{
			setHttpFilterValues();
		}
	}
}
