/*
 * A modal dialog that shows and edits the input-message validation settings of one WSDL operation,
 * and lists the IDP rules attached to that message. Before it is shown, the caller must call
 * setWsdlPolicy, the three index setters and then setWsdlOperation, because Load reads
 * wsdlOperation straight away. Saving writes the message settings and each rule's enabled flag
 * through the shared config object. It then reloads the policy from config by ID, resolves the
 * operation again by its indices and rebuilds the rule list. Creating and editing rules also
 * rebuild the list this way. Deleting removes rows from the list directly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.Util;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
	/// <summary>
	/// Settings dialog for the input message of a WSDL operation.
	/// </summary>
	public class WsdlInputMessageSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button PortSettingsOKButton;
		private System.Windows.Forms.Button PortSettingsCancelButton;
		private System.Windows.Forms.Button PortSettingsSaveButton;
		/// <summary>
		/// Resolved from wsdlPolicy by the three indices in setWsdlOperation; it is the source for
		/// both the check boxes and the rule list.
		/// </summary>
		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsdlOperation wsdlOperation;
		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsdlPolicy wsdlPolicy;
		private System.Windows.Forms.Label inputMessageName;
		private System.Windows.Forms.CheckBox DefaultPolicySettingsCheckBox;
		private System.Windows.Forms.CheckBox ValidateWSICheckBox;
		private System.Windows.Forms.CheckBox ValidateSOAPBodyCheckBox;
		private System.Windows.Forms.CheckBox AdditionalSOAPCheckBox;
		private System.Windows.Forms.CheckBox ValidateSOAPHeaderCheckBox;
		private System.Windows.Forms.CheckBox ValidateSOAPCheckBox;
		/// <summary>
		/// Every read, update and delete in this dialog goes through this object, taken from
		/// Utility.XWConfig when the dialog is constructed.
		/// </summary>
		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.XWallConfig config;
		/// <summary>
		/// Positions in the services, ports and operations arrays; they are used again after every
		/// policy reload to find the same operation.
		/// </summary>
		private int serviceIndex;
		private int portIndex;
		private int operationIndex;
		private System.Windows.Forms.Button InputMessageCreateIDPButton;
		private System.Windows.Forms.ContextMenu InputMessageIDPContextMenu;
		private System.Windows.Forms.MenuItem InputMessageDeleteMenuItem;
		private System.Windows.Forms.MenuItem InputMessageEditDetailsMenuItem;
		/// <summary>
		/// Each row holds four subitems, though only three columns are shown: the rule name, the
		/// criteria text, the enabled CheckBox control, and the rule ID as text. The ID is parsed
		/// back from subitem 3 by save, delete and edit.
		/// </summary>
		private GlacialComponents.Controls.GlacialList IDPRulesList;
        private UtilityLibrary.Wizards.LineFrame lineFrame1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WsdlInputMessageSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			config=Utility.XWConfig;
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
			GlacialComponents.Controls.GLColumn glColumn1 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn glColumn2 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn glColumn3 = new GlacialComponents.Controls.GLColumn();
			this.ValidateWSICheckBox = new System.Windows.Forms.CheckBox();
			this.ValidateSOAPBodyCheckBox = new System.Windows.Forms.CheckBox();
			this.AdditionalSOAPCheckBox = new System.Windows.Forms.CheckBox();
			this.ValidateSOAPHeaderCheckBox = new System.Windows.Forms.CheckBox();
			this.ValidateSOAPCheckBox = new System.Windows.Forms.CheckBox();
			this.DefaultPolicySettingsCheckBox = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.inputMessageName = new System.Windows.Forms.Label();
			this.InputMessageCreateIDPButton = new System.Windows.Forms.Button();
			this.InputMessageIDPContextMenu = new System.Windows.Forms.ContextMenu();
			this.InputMessageDeleteMenuItem = new System.Windows.Forms.MenuItem();
			this.InputMessageEditDetailsMenuItem = new System.Windows.Forms.MenuItem();
			this.PortSettingsOKButton = new System.Windows.Forms.Button();
			this.PortSettingsCancelButton = new System.Windows.Forms.Button();
			this.PortSettingsSaveButton = new System.Windows.Forms.Button();
			this.IDPRulesList = new GlacialComponents.Controls.GlacialList();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.SuspendLayout();
			// 
			// ValidateWSICheckBox
			// 
			this.ValidateWSICheckBox.Location = new System.Drawing.Point(24, 153);
			this.ValidateWSICheckBox.Name = "ValidateWSICheckBox";
			this.ValidateWSICheckBox.Size = new System.Drawing.Size(237, 16);
			this.ValidateWSICheckBox.TabIndex = 8;
			this.ValidateWSICheckBox.Text = "Validate message using &WSI Basic Profile";
			// 
			// ValidateSOAPBodyCheckBox
			// 
			this.ValidateSOAPBodyCheckBox.Location = new System.Drawing.Point(24, 133);
			this.ValidateSOAPBodyCheckBox.Name = "ValidateSOAPBodyCheckBox";
			this.ValidateSOAPBodyCheckBox.Size = new System.Drawing.Size(237, 16);
			this.ValidateSOAPBodyCheckBox.TabIndex = 7;
			this.ValidateSOAPBodyCheckBox.Text = "Validate SOAP &body from WSDL Schema";
			// 
			// AdditionalSOAPCheckBox
			// 
			this.AdditionalSOAPCheckBox.Location = new System.Drawing.Point(24, 113);
			this.AdditionalSOAPCheckBox.Name = "AdditionalSOAPCheckBox";
			this.AdditionalSOAPCheckBox.Size = new System.Drawing.Size(237, 16);
			this.AdditionalSOAPCheckBox.TabIndex = 6;
			this.AdditionalSOAPCheckBox.Text = "Allow A&dditional SOAP Headers";
			// 
			// ValidateSOAPHeaderCheckBox
			// 
			this.ValidateSOAPHeaderCheckBox.Location = new System.Drawing.Point(24, 92);
			this.ValidateSOAPHeaderCheckBox.Name = "ValidateSOAPHeaderCheckBox";
			this.ValidateSOAPHeaderCheckBox.Size = new System.Drawing.Size(237, 16);
			this.ValidateSOAPHeaderCheckBox.TabIndex = 5;
			this.ValidateSOAPHeaderCheckBox.Text = "Validate SOAP &Headers Defined in WSDL";
			// 
			// ValidateSOAPCheckBox
			// 
			this.ValidateSOAPCheckBox.Location = new System.Drawing.Point(24, 70);
			this.ValidateSOAPCheckBox.Name = "ValidateSOAPCheckBox";
			this.ValidateSOAPCheckBox.Size = new System.Drawing.Size(160, 16);
			this.ValidateSOAPCheckBox.TabIndex = 4;
			this.ValidateSOAPCheckBox.Text = "Validate &SOAP Envelope";
			// 
			// DefaultPolicySettingsCheckBox
			// 
			this.DefaultPolicySettingsCheckBox.Location = new System.Drawing.Point(12, 48);
			this.DefaultPolicySettingsCheckBox.Name = "DefaultPolicySettingsCheckBox";
			this.DefaultPolicySettingsCheckBox.Size = new System.Drawing.Size(160, 16);
			this.DefaultPolicySettingsCheckBox.TabIndex = 3;
			this.DefaultPolicySettingsCheckBox.Text = "&Default to policy settings";
			this.DefaultPolicySettingsCheckBox.CheckedChanged += new System.EventHandler(this.DefaultPolicySettingsCheckBox_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 15);
			this.label3.TabIndex = 1;
			this.label3.Text = "&Message Name:";
			// 
			// inputMessageName
			// 
			this.inputMessageName.BackColor = System.Drawing.SystemColors.Control;
			this.inputMessageName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.inputMessageName.Location = new System.Drawing.Point(106, 16);
			this.inputMessageName.Name = "inputMessageName";
			this.inputMessageName.Size = new System.Drawing.Size(278, 15);
			this.inputMessageName.TabIndex = 2;
			this.inputMessageName.Text = "createAlertRuleRequest";
			// 
			// InputMessageCreateIDPButton
			// 
			this.InputMessageCreateIDPButton.Location = new System.Drawing.Point(8, 304);
			this.InputMessageCreateIDPButton.Name = "InputMessageCreateIDPButton";
			this.InputMessageCreateIDPButton.TabIndex = 9;
			this.InputMessageCreateIDPButton.Text = "Create&New";
			this.InputMessageCreateIDPButton.Click += new System.EventHandler(this.InputMessageCreateIDPButton_Click);
			// 
			// InputMessageIDPContextMenu
			// 
			this.InputMessageIDPContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										this.InputMessageDeleteMenuItem,
																										this.InputMessageEditDetailsMenuItem});
			this.InputMessageIDPContextMenu.Popup += new System.EventHandler(this.InputMessageIDPContextMenu_Popup);
			// 
			// InputMessageDeleteMenuItem
			// 
			this.InputMessageDeleteMenuItem.Index = 0;
			this.InputMessageDeleteMenuItem.Text = "Delete";
			this.InputMessageDeleteMenuItem.Click += new System.EventHandler(this.InputMessageDeleteMenuItem_Click);
			// 
			// InputMessageEditDetailsMenuItem
			// 
			this.InputMessageEditDetailsMenuItem.Index = 1;
			this.InputMessageEditDetailsMenuItem.Text = "Edit Details";
			this.InputMessageEditDetailsMenuItem.Click += new System.EventHandler(this.InputMessageEditDetailsMenuItem_Click);
			// 
			// PortSettingsOKButton
			// 
			this.PortSettingsOKButton.Location = new System.Drawing.Point(292, 308);
			this.PortSettingsOKButton.Name = "PortSettingsOKButton";
			this.PortSettingsOKButton.TabIndex = 10;
			this.PortSettingsOKButton.Text = "OK";
			this.PortSettingsOKButton.Click += new System.EventHandler(this.PortSettingsOKButton_Click);
			// 
			// PortSettingsCancelButton
			// 
			this.PortSettingsCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PortSettingsCancelButton.Location = new System.Drawing.Point(376, 308);
			this.PortSettingsCancelButton.Name = "PortSettingsCancelButton";
			this.PortSettingsCancelButton.TabIndex = 11;
			this.PortSettingsCancelButton.Text = "Cancel";
			this.PortSettingsCancelButton.Click += new System.EventHandler(this.PortSettingsCancelButton_Click);
			// 
			// PortSettingsSaveButton
			// 
			this.PortSettingsSaveButton.Location = new System.Drawing.Point(460, 308);
			this.PortSettingsSaveButton.Name = "PortSettingsSaveButton";
			this.PortSettingsSaveButton.TabIndex = 12;
			this.PortSettingsSaveButton.Text = "Apply";
			this.PortSettingsSaveButton.Click += new System.EventHandler(this.PortSettingsSaveButton_Click);
			// 
			// IDPRulesList
			// 
			this.IDPRulesList.AllowColumnResize = true;
			this.IDPRulesList.AllowMultiselect = true;
			this.IDPRulesList.AlternateBackground = System.Drawing.Color.DarkGreen;
			this.IDPRulesList.AlternatingColors = false;
			this.IDPRulesList.AutoHeight = true;
			this.IDPRulesList.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.IDPRulesList.BackgroundStretchToFit = true;
			glColumn1.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			glColumn1.CheckBoxes = false;
			glColumn1.ImageIndex = -1;
			glColumn1.Name = "Column1";
			glColumn1.NumericSort = false;
			glColumn1.Text = "Message IDP Rule";
			glColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn1.Width = 162;
			glColumn2.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			glColumn2.CheckBoxes = false;
			glColumn2.ImageIndex = -1;
			glColumn2.Name = "Column2";
			glColumn2.NumericSort = false;
			glColumn2.Text = "Detection Criteria";
			glColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn2.Width = 322;
			glColumn3.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			glColumn3.CheckBoxes = false;
			glColumn3.ImageIndex = -1;
			glColumn3.Name = "Column3";
			glColumn3.NumericSort = false;
			glColumn3.Text = "Status";
			glColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn3.Width = 40;
			this.IDPRulesList.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
																							 glColumn1,
																							 glColumn2,
																							 glColumn3});
			this.IDPRulesList.ContextMenu = this.InputMessageIDPContextMenu;
			this.IDPRulesList.ControlStyle = GlacialComponents.Controls.GLControlStyles.Normal;
			this.IDPRulesList.FullRowSelect = true;
			this.IDPRulesList.GridColor = System.Drawing.Color.LightGray;
			this.IDPRulesList.GridLines = GlacialComponents.Controls.GLGridLines.gridBoth;
			this.IDPRulesList.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridSolid;
			this.IDPRulesList.GridTypes = GlacialComponents.Controls.GLGridTypes.gridOnExists;
			this.IDPRulesList.HeaderHeight = 22;
			this.IDPRulesList.HeaderVisible = true;
			this.IDPRulesList.HeaderWordWrap = false;
			this.IDPRulesList.HotColumnTracking = false;
			this.IDPRulesList.HotItemTracking = false;
			this.IDPRulesList.HotTrackingColor = System.Drawing.Color.LightGray;
			this.IDPRulesList.HoverEvents = false;
			this.IDPRulesList.HoverTime = 1;
			this.IDPRulesList.ImageList = null;
			this.IDPRulesList.ItemHeight = 17;
			this.IDPRulesList.ItemWordWrap = false;
			this.IDPRulesList.Location = new System.Drawing.Point(8, 180);
			this.IDPRulesList.Name = "IDPRulesList";
			this.IDPRulesList.Selectable = true;
			this.IDPRulesList.SelectedTextColor = System.Drawing.Color.White;
			this.IDPRulesList.SelectionColor = System.Drawing.Color.DarkBlue;
			this.IDPRulesList.ShowBorder = true;
			this.IDPRulesList.ShowFocusRect = false;
			this.IDPRulesList.Size = new System.Drawing.Size(528, 108);
			this.IDPRulesList.SortType = GlacialComponents.Controls.SortTypes.InsertionSort;
			this.IDPRulesList.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.IDPRulesList.TabIndex = 44;
			this.IDPRulesList.Text = "glacialList1";
			this.IDPRulesList.DoubleClick += new System.EventHandler(this.IDPRulesList_DoubleClick);
			// 
			// lineFrame1
			// 
			this.lineFrame1.Location = new System.Drawing.Point(0, 296);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(548, 4);
			this.lineFrame1.TabIndex = 45;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			// 
			// WsdlInputMessageSettings
			// 
			this.AcceptButton = this.PortSettingsOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.PortSettingsCancelButton;
			this.ClientSize = new System.Drawing.Size(546, 339);
			this.Controls.Add(this.lineFrame1);
			this.Controls.Add(this.IDPRulesList);
			this.Controls.Add(this.PortSettingsOKButton);
			this.Controls.Add(this.PortSettingsCancelButton);
			this.Controls.Add(this.PortSettingsSaveButton);
			this.Controls.Add(this.InputMessageCreateIDPButton);
			this.Controls.Add(this.inputMessageName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.DefaultPolicySettingsCheckBox);
			this.Controls.Add(this.ValidateWSICheckBox);
			this.Controls.Add(this.ValidateSOAPBodyCheckBox);
			this.Controls.Add(this.AdditionalSOAPCheckBox);
			this.Controls.Add(this.ValidateSOAPHeaderCheckBox);
			this.Controls.Add(this.ValidateSOAPCheckBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WsdlInputMessageSettings";
			this.ShowInTaskbar = false;
			this.Text = "Input Message Settings";
			this.Load += new System.EventHandler(this.WsdlInputMessageSettings_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Requires wsdlPolicy and all three indices to be set first; an index past the end of its
		/// array throws.
		/// </summary>
		public void setWsdlOperation()
		{
			wsdlOperation=wsdlPolicy.services[serviceIndex].ports[portIndex].operations[operationIndex];
		}

		private void WsdlInputMessageSettings_Load(object sender, System.EventArgs e)
		{
			setInputMessageSettings();
		}

		/// <summary>
		/// The check boxes are filled from the current wsdlOperation before the policy is reloaded,
		/// so they show that copy while the rule list shows the reloaded one.
		/// </summary>
		private void setInputMessageSettings()
		{
			inputMessageName.Text=wsdlOperation.inputMessage.name;
			ValidateWSICheckBox.Checked=wsdlOperation.inputMessage.settings.wsiValidate;
			AdditionalSOAPCheckBox.Checked=wsdlOperation.inputMessage.settings.allowOtherSoapHeaders;
			ValidateSOAPHeaderCheckBox.Checked=wsdlOperation.inputMessage.settings.validateSoapHeaders;
			ValidateSOAPCheckBox.Checked=wsdlOperation.inputMessage.settings.validateSoap;
			ValidateSOAPBodyCheckBox.Checked=wsdlOperation.inputMessage.settings.validateSoapBody;
			// Assigning this raises CheckedChanged only when the value changes, and that handler
			// enables or disables the five option boxes. A false value on first load leaves them
			// in their default enabled state.
			DefaultPolicySettingsCheckBox.Checked=wsdlOperation.inputMessage.settings.useDefault;
			//populate IDP rules
			IDPRulesList.Items.Clear();
			// Fetches the policy again by its ID, so the list reflects what config now holds
			// rather than the copy passed in.
			setWsdlPolicy(wsdlPolicy.ID);			
			setWsdlOperation();
			fillIDPRulesList();
		}

		public void setWsdlPolicy(int i)
		{
			wsdlPolicy=config.getWsdlPolicy(i);
		}

		/// <summary>
		/// Only the Enabled state changes here. The boxes keep their checked values, which
		/// saveInputMessageSettings ignores while the default is on.
		/// </summary>
		private void DefaultPolicySettingsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(DefaultPolicySettingsCheckBox.Checked)
			{
				ValidateSOAPBodyCheckBox.Enabled=false;
				ValidateSOAPCheckBox.Enabled=false;
				ValidateSOAPHeaderCheckBox.Enabled=false;
				AdditionalSOAPCheckBox.Enabled=false;
				ValidateWSICheckBox.Enabled=false;
			}
			else
			{
				ValidateSOAPBodyCheckBox.Enabled=true;
				ValidateSOAPCheckBox.Enabled=true;
				ValidateSOAPHeaderCheckBox.Enabled=true;
				AdditionalSOAPCheckBox.Enabled=true;
				ValidateWSICheckBox.Enabled=true;
			}
		}

		/// <summary>
		/// Returns false if any update reports a nonzero errorCode, but keeps going through every
		/// rule instead of stopping at the first failure.
		/// </summary>
		private bool saveInputMessageSettings()
		{
			bool retVal=true;
			DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaConfigError configError;
			// Starts from the message's current settings, so any fields not set below keep their
			// existing values.
			DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsdlMessageSettings tmpSettings=wsdlOperation.inputMessage.settings;
			tmpSettings.useDefault=DefaultPolicySettingsCheckBox.Checked;
			// With the policy default on, all five flags are sent as false whatever the boxes
			// show.
			if(DefaultPolicySettingsCheckBox.Checked)
			{
				tmpSettings.allowOtherSoapHeaders=false;
				tmpSettings.validateSoap=false;
				tmpSettings.validateSoapBody=false;
				tmpSettings.validateSoapHeaders=false;
				tmpSettings.wsiValidate=false;
				configError=config.updateWsdlMessage(wsdlOperation.inputMessage.ID,tmpSettings);
			}
			else
			{
				tmpSettings.allowOtherSoapHeaders=AdditionalSOAPCheckBox.Checked;
				tmpSettings.validateSoap=ValidateSOAPCheckBox.Checked;
				tmpSettings.validateSoapBody=ValidateSOAPBodyCheckBox.Checked;
				tmpSettings.validateSoapHeaders=ValidateSOAPHeaderCheckBox.Checked;
				tmpSettings.wsiValidate=ValidateWSICheckBox.Checked;
				configError=config.updateWsdlMessage(wsdlOperation.inputMessage.ID,tmpSettings);
			}
			// Zero means success; any other code is used as an index into ConfigErrorMessages for
			// the text shown to the user.
			if(configError.errorCode!=0)
			{
				Utility.Error(this,Constant.Message.ConfigErrorMessages[configError.errorCode], configError.reason);
				retVal=false;
			}
			//save the enabled status of every IDP rule in the list
			GlacialComponents.Controls.GLItem itm=new GlacialComponents.Controls.GLItem();
			// One updateIdpRule call is sent for every row, changed or not.
			foreach(GlacialComponents.Controls.GLItem tmpItem in IDPRulesList.Items)
			{
				int i=0;
				itm = tmpItem;
				// Subitem 2 carries the CheckBox that fillIDPRulesList placed there, so the cast
				// matches that layout.
				System.Windows.Forms.CheckBox ruleCheckBox=(System.Windows.Forms.CheckBox)itm.SubItems[2].Control;
				bool ruleActive=ruleCheckBox.Checked;
				//get rule ID
				int ruleId;
				try
				{
					ruleId=int.Parse(itm.SubItems[3].Text);
				}
				catch(FormatException e)
				{
					// An ID that cannot be parsed becomes -1 after the error is shown.
					ruleId=-1;
					Utility.Error(this,e.Message);
				}
				//locate rule having that ID within the array 'wsdlPolicy.services[serviceIndex].ports[portIndex].operations[operationIndex].inputMessage.idpRules'
				i=0;
				// Linear search by ID; for rules with IDs 5, 9 and 12 and a ruleId of 9, the loop
				// breaks with i = 1.
				while(i<wsdlOperation.inputMessage.idpRules.Length)
				{
					if(wsdlOperation.inputMessage.idpRules[i].ID==ruleId)
						break;
					i++;
				}
				DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaIdpRuleSettings tmpRule=wsdlOperation.inputMessage.idpRules[i].settings;
				tmpRule.enabled=ruleActive;
				configError=config.updateIdpRule(ruleId,tmpRule);
				if(configError.errorCode!=0)
				{
					Utility.Error(this,Constant.Message.ConfigErrorMessages[configError.errorCode], configError.reason);
					retVal=false;
				}
			
			}
			//clear fields and refresh them
			setInputMessageSettings();
			return retVal;	
		}

		private void PortSettingsSaveButton_Click(object sender, System.EventArgs e)
		{
			saveInputMessageSettings();
		}

		private void PortSettingsCancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void PortSettingsOKButton_Click(object sender, System.EventArgs e)
		{
			// OK closes only when every update succeeded. Apply ignores the result and leaves the
			// dialog open.
			if(saveInputMessageSettings())
				this.Close();
			
		}

		/// <summary>
		/// Appends rows without clearing the list, so every caller clears Items first.
		/// </summary>
		private void fillIDPRulesList()
		{
			GlacialComponents.Controls.GLItem itm= new GlacialComponents.Controls.GLItem();
			foreach (DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaIdpRule tmpRule in wsdlOperation.inputMessage.idpRules)
			{
				itm = new GlacialComponents.Controls.GLItem();
				GlacialComponents.Controls.GLSubItem[] subItems= new GlacialComponents.Controls.GLSubItem[4];
				for (int i=0; i<subItems.Length; i++)
					subItems[i]= new GlacialComponents.Controls.GLSubItem();
				subItems[0].Text=tmpRule.name;
				subItems[1].Text=Utility.GetDetectionCriteriaString(tmpRule.settings.criteria);
				System.Windows.Forms.CheckBox ruleStatus=new System.Windows.Forms.CheckBox();
				// The rule's enabled flag is shown as an embedded CheckBox, which saving reads
				// back.
				if(tmpRule.settings.enabled==true)
					ruleStatus.Checked=true;
				else
					ruleStatus.Checked=false;
				subItems[2].Control=ruleStatus;	
				subItems[3].Text=tmpRule.ID.ToString();
				itm.SubItems.AddRange(subItems);
				IDPRulesList.Items.Add(itm);			
			}
		}

		/// <summary>
		/// Each selected row is deleted by its ID. A row is removed from the list only when config
		/// reports success; on failure the error is shown and the row stays. wsdlOperation keeps
		/// its earlier rule array until the next reload.
		/// </summary>
		private void deleteIdpRule()
		{
			System.Windows.Forms.DialogResult res=System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the selected IDP Rule(s) ?", "Delete IDP Rule(s)", System.Windows.Forms.MessageBoxButtons.YesNo);
			if (res==System.Windows.Forms.DialogResult.No)
				return;
			GlacialComponents.Controls.GLItem itm = new GlacialComponents.Controls.GLItem();
			foreach(GlacialComponents.Controls.GLItem tmpItem in IDPRulesList.SelectedItems)
			{
				itm=tmpItem;
				int idpRuleID;
				try
				{
					idpRuleID=int.Parse(itm.SubItems[3].Text);
				}
				catch(FormatException e)
				{
					idpRuleID=-1;
					Utility.Error(this,e.Message);
				}
				DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaConfigError configError=config.deleteIdpRule(idpRuleID);
				if(configError.errorCode!=0)
				{
					Utility.Error(this,Constant.Message.ConfigErrorMessages[configError.errorCode], configError.reason);
				}
				else///delete selected items
				{
					IDPRulesList.Items.Remove(itm);
					IDPRulesList.Refresh();
				}
			}
		}

		/// <summary>
		/// The three index setters must all be called before setWsdlOperation.
		/// </summary>
		public void setServiceIndex(int i)
		{
			serviceIndex=i;
		}

		public void setPortIndex(int i)
		{
			portIndex=i;
		}

		public void	setOperationIndex(int i)
		{
			operationIndex=i;
		}

		private void InputMessageDeleteMenuItem_Click(object sender, System.EventArgs e)
		{
			deleteIdpRule();
			Utility.HideContextMenu(IDPRulesList.ContextMenu);
		}

		/// <summary>
		/// The new rule is attached to the input message's ID. The dialog is modal, and the caller
		/// rebuilds the list once it returns.
		/// </summary>
		private void openCreateIDPRuleScreen()
		{
			//open IDP rule creation screen
			CreateIdpRule createIdp = new CreateIdpRule();
			createIdp.setWsdlPolicy(wsdlPolicy);
			createIdp.setParentID(wsdlOperation.inputMessage.ID);
			createIdp.setIDPTypePreset(true);
			createIdp.setIDPType(true);
			createIdp.ShowDialog();
			createIdp.Dispose();
			
		}

		/// <summary>
		/// The rule to edit is taken from the focused row. If no rule in wsdlOperation has that ID,
		/// the edit dialog opens with no rule set.
		/// </summary>
		private void openEditIDPRuleScreen()
		{
			//open IDP rule edit screen
			EditIdpRule editIdp = new EditIdpRule();
			editIdp.setIDPType(true);
			editIdp.setWsdlPolicy(wsdlPolicy);

			int ruleID;
			try
			{
				ruleID=int.Parse(IDPRulesList.FocusedItem.SubItems[3].Text);
			}
			catch(FormatException e)
			{
				Utility.Error(this,e.Message);
				ruleID=-1;
			}
			foreach(DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaIdpRule tmpRule in wsdlOperation.inputMessage.idpRules)
			{
				if(tmpRule.ID==ruleID)
				{
					editIdp.setIdpRuleToBeUpdated(tmpRule);
					// Here the parent passed is the operation's ID.
					editIdp.setParentID(wsdlOperation.ID);
					break;
				}
			}
			editIdp.ShowDialog();
			editIdp.Dispose();
			//set wsdlOperation again to refresh IDP Rules list
			IDPRulesList.Items.Clear();
			// The list is rebuilt after the dialog closes, whether or not anything was changed.
			setWsdlPolicy(wsdlPolicy.ID);			
			setWsdlOperation();
			fillIDPRulesList();
			IDPRulesList.Refresh();
			
		}

		/// <summary>
		/// After the create dialog closes, the policy is reloaded and the list rebuilt so that any
		/// new rule appears.
		/// </summary>
		private void InputMessageCreateIDPButton_Click(object sender, System.EventArgs e)
		{
			openCreateIDPRuleScreen();
			//clear items and refresh 
			IDPRulesList.Items.Clear();
			setWsdlPolicy(wsdlPolicy.ID);			
			setWsdlOperation();
			fillIDPRulesList();
			IDPRulesList.Refresh();
			Utility.HideContextMenu(IDPRulesList.ContextMenu);

		}

		private void InputMessageEditDetailsMenuItem_Click(object sender, System.EventArgs e)
		{
			openEditIDPRuleScreen();		
			Utility.HideContextMenu(IDPRulesList.ContextMenu);
		}

		private void IDPRulesList_DoubleClick(object sender, System.EventArgs e)
		{
			//call only if we have selected items
			if(IDPRulesList.SelectedItems.Count>0)
				openEditIDPRuleScreen();
		}

		/// <summary>
		/// Edit Details is offered only for a single selection, Delete for one or more; with
		/// nothing selected the menu is hidden.
		/// </summary>
		private void InputMessageIDPContextMenu_Popup(object sender, System.EventArgs e)
		{
			//call only if we have selected items
			if(IDPRulesList.SelectedItems.Count>0)
			{
				if(IDPRulesList.SelectedItems.Count > 1)
				{
					InputMessageEditDetailsMenuItem.Visible=false;
				}
				else
				{
					InputMessageEditDetailsMenuItem.Visible=true;
				}
			   InputMessageDeleteMenuItem.Visible=true;
			}
			else
				Utility.HideContextMenu(InputMessageIDPContextMenu);
		}
	}
}
