/*
 * A dialog that edits one HTTP request filter on a port through the shared configuration service.
 * Before it is shown, the caller must hand it the filter with setHttpRequestFilter and the port
 * with setPortID. On Load the controls are filled from that filter. OK builds new settings from
 * the controls and sends them to the service, and the dialog closes only if the service reports no
 * error.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using Microsoft.Win32;
using Message = DorlaZa.Server.Partner.Isa.Admin.Util.Constant.Message;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
    public class EditHttpRequestFilter : System.Windows.Forms.Form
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
		private System.Windows.Forms.Button EditHttpFilterOKButton;
		private System.Windows.Forms.Button EditHttpFilterCancelButton;
        private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.XWallConfig config;
		private int portID;
		/// <summary>
		/// The filter as loaded: its index picks the entry to update and its settings seed every
		/// control, so it must be set before Load.
		/// </summary>
		private IsaHttpRequestFilter httpRequestFilter;
        private UtilityLibrary.Wizards.LineFrame lineFrame2;
        private UtilityLibrary.Wizards.LineFrame lineFrame3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EditHttpRequestFilter()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Taken once at construction, so every save from this dialog goes to the same service
            // object.
            config = Utility.XWConfig;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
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
            this.EditHttpFilterOKButton = new System.Windows.Forms.Button();
            this.EditHttpFilterCancelButton = new System.Windows.Forms.Button();
            this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
            this.lineFrame3 = new UtilityLibrary.Wizards.LineFrame();
            this.lineFrame2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Name*:";
            // 
            // HttpFilterNameTextBox
            // 
            this.HttpFilterNameTextBox.Enabled = false;
            this.HttpFilterNameTextBox.Location = new System.Drawing.Point(102, 12);
            this.HttpFilterNameTextBox.Name = "HttpFilterNameTextBox";
            this.HttpFilterNameTextBox.Size = new System.Drawing.Size(298, 20);
            this.HttpFilterNameTextBox.TabIndex = 1;
            this.HttpFilterNameTextBox.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "&Format:";
            // 
            // HttpFilterFormatComboBox
            // 
            this.HttpFilterFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.HttpFilterFormatComboBox.Location = new System.Drawing.Point(102, 41);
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
            this.HttpFilterIdentificationExpressionTextBox.Location = new System.Drawing.Point(102, 100);
            this.HttpFilterIdentificationExpressionTextBox.Name = "HttpFilterIdentificationExpressionTextBox";
            this.HttpFilterIdentificationExpressionTextBox.Size = new System.Drawing.Size(398, 128);
            this.HttpFilterIdentificationExpressionTextBox.TabIndex = 7;
            this.HttpFilterIdentificationExpressionTextBox.Text = "";
            // 
            // HttpFilterParameterTextBox
            // 
            this.HttpFilterParameterTextBox.Location = new System.Drawing.Point(101, 237);
            this.HttpFilterParameterTextBox.Name = "HttpFilterParameterTextBox";
            this.HttpFilterParameterTextBox.Size = new System.Drawing.Size(298, 20);
            this.HttpFilterParameterTextBox.TabIndex = 9;
            this.HttpFilterParameterTextBox.Text = "";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 239);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 16);
            this.label5.TabIndex = 8;
            this.label5.Text = "&Parameter:";
            // 
            // EditHttpFilterOKButton
            // 
            this.EditHttpFilterOKButton.Location = new System.Drawing.Point(340, 284);
            this.EditHttpFilterOKButton.Name = "EditHttpFilterOKButton";
            this.EditHttpFilterOKButton.TabIndex = 41;
            this.EditHttpFilterOKButton.Text = "OK";
            this.EditHttpFilterOKButton.Click += new System.EventHandler(this.EditHttpFilterOKButton_Click);
            // 
            // EditHttpFilterCancelButton
            // 
            this.EditHttpFilterCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.EditHttpFilterCancelButton.Location = new System.Drawing.Point(424, 284);
            this.EditHttpFilterCancelButton.Name = "EditHttpFilterCancelButton";
            this.EditHttpFilterCancelButton.TabIndex = 42;
            this.EditHttpFilterCancelButton.Text = "Cancel";
            this.EditHttpFilterCancelButton.Click += new System.EventHandler(this.EditHttpFilterCancelButton_Click);
            // 
            // lineFrame2
            // 
            this.lineFrame2.Controls.Add(this.lineFrame3);
            this.lineFrame2.Location = new System.Drawing.Point(-16, 272);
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
            // EditHttpRequestFilter
            // 
            this.AcceptButton = this.EditHttpFilterOKButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.EditHttpFilterCancelButton;
            this.ClientSize = new System.Drawing.Size(512, 317);
            this.Controls.Add(this.lineFrame2);
            this.Controls.Add(this.EditHttpFilterOKButton);
            this.Controls.Add(this.EditHttpFilterCancelButton);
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
            this.Name = "EditHttpRequestFilter";
            this.ShowInTaskbar = false;
            this.Text = "Edit HTTP Request Filter";
            this.Load += new System.EventHandler(this.EditHttpRequestFilter_Load);
            this.lineFrame2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		private bool editHttpFilterRequest() 
		{		
			IsaHttpRequestFilter newInfo = new IsaHttpRequestFilter();
			newInfo.settings = new IsaHttpRequestFilterSettings();
			
			newInfo.name = HttpFilterNameTextBox.Text;
			newInfo.settings.description = HttpFilterDescriptionTextBox.Text;
			// Saving keeps the enabled state the filter had when loaded.
			newInfo.settings.enabled = httpRequestFilter.settings.enabled;
			newInfo.settings.expression = HttpFilterIdentificationExpressionTextBox.Text;
			// Maps the chosen format label back to its number, the reverse of GetFormatString used
			// when filling the list.
			newInfo.settings.format = Utility.GetFormatInt(HttpFilterFormatComboBox.Text.Trim());
			newInfo.settings.parameter = HttpFilterParameterTextBox.Text;
			
			// The filter is addressed by port and the loaded index, and only the settings object
			// is sent.
			IsaConfigError configErr = config.updateHttpFilter(portID, httpRequestFilter.index, newInfo.settings);
			// Any nonzero code is a failure; the code also indexes the message table, and
			// returning false keeps the dialog open so the user can correct the input.
			if(configErr.errorCode != 0) 
			{
                Utility.Error(this, Message.ConfigErrorMessages[configErr.errorCode], configErr.reason);
				return false;
			}
			return true;
		}

		private void EditHttpFilterOKButton_Click(object sender, System.EventArgs e)
		{
			if(editHttpFilterRequest())
			{
				this.Close();
			}
		}

		private void EditHttpFilterCancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void setHttpFilterValues() 
		{
			HttpFilterNameTextBox.Text = httpRequestFilter.name;
			HttpFilterDescriptionTextBox.Text = httpRequestFilter.settings.description;
			HttpFilterIdentificationExpressionTextBox.Text = httpRequestFilter.settings.expression;
			HttpFilterParameterTextBox.Text = httpRequestFilter.settings.parameter;
			// Example: a stored format of 2 selects the third entry, while a stored 7 matches no
			// entry and falls back to index 0.
			int index = fillHttpFilterFormatComboBox();
			if(index != -1) 
			{
				HttpFilterFormatComboBox.SelectedIndex = index;
			}
			else 
			{
				HttpFilterFormatComboBox.SelectedIndex = 0;
			}				
		}

		private int fillHttpFilterFormatComboBox() 
		{
			int selected = -1;
			
			// Offers formats 0 to 3 only, so the item position equals the format number.
			for(int i = 0; i < 4; i++) 
			{
				HttpFilterFormatComboBox.Items.Add(Utility.GetFormatString(i));
				if(httpRequestFilter.settings.format == i) 
				{
					selected = i;
				}
			}
			return selected;
		}
		
		/// <summary>
		/// Saves without closing and ignores whether the save succeeded.
		/// </summary>
		private void EditHttpFilterApplyButton_Click(object sender, System.EventArgs e)
		{
			editHttpFilterRequest();
		}

		private void EditHttpRequestFilter_Load(object sender, System.EventArgs e)
		{
			setHttpFilterValues();
		}

		/// <summary>
		/// Must be called before the form loads, because Load reads this filter.
		/// </summary>
		public void setHttpRequestFilter(IsaHttpRequestFilter filter) 
		{
			httpRequestFilter = filter;
		}

		/// <summary>
		/// The port is only read when saving, so it must be set before OK is pressed.
		/// </summary>
		public void setPortID(int id) 
		{
			this.portID = id;
		}
	}
}
