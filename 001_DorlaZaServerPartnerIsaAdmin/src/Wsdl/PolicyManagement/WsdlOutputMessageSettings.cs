/*
 * A modal dialog that shows and edits one WSDL operation's output message: its five validation
 * flags, its use-policy-defaults flag, and its IDP rules. Before showing it, the caller sets the
 * policy, the service, port and operation indexes, and calls setWsdlOperation, because Load reads
 * wsdlOperation straight away. Load fills the checkboxes, reloads the policy from config by its
 * ID, resolves the operation again and rebuilds the rule list. Apply and OK write the message
 * settings and each rule's enabled flag back through config, then reload the form. Create, edit
 * and delete go through other dialogs or config calls, and the list is rebuilt after each one.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using GlacialComponents.Controls;
using UtilityLibrary.Wizards;
namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
	/// <summary>
	/// Summary description for WsdlOutputMessageSettings.
	/// </summary>
	///
	public class WsdlOutputMessageSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button PortSettingsOKButton;
		private System.Windows.Forms.Button PortSettingsCancelButton;
		private System.Windows.Forms.Button PortSettingsSaveButton;
		/// <summary>
		/// Resolved from wsdlPolicy by the three indexes in setWsdlOperation, and replaced each
		/// time the policy is reloaded.
		/// </summary>
		private IsaWsdlOperation wsdlOperation;
		private IsaWsdlPolicy wsdlPolicy;
		private System.Windows.Forms.Label outputMessageName;
		private System.Windows.Forms.CheckBox DefaultPolicySettingsCheckBox;
		private System.Windows.Forms.CheckBox ValidateWSICheckBox;
		private System.Windows.Forms.CheckBox ValidateSOAPBodyCheckBox;
		private System.Windows.Forms.CheckBox AdditionalSOAPCheckBox;
		private System.Windows.Forms.CheckBox ValidateSOAPHeaderCheckBox;
		private System.Windows.Forms.CheckBox ValidateSOAPCheckBox;
		/// <summary>
		/// Taken from Utility.XWConfig in the constructor; every read and write of policies,
		/// messages and IDP rules goes through it.
		/// </summary>
		XWallConfig config;
		/// <summary>
		/// The three indexes are the path
		/// services[serviceIndex].ports[portIndex].operations[operationIndex]; they must be set
		/// before setWsdlOperation runs.
		/// </summary>
		int serviceIndex;
		int portIndex;
		int operationIndex;
		private System.Windows.Forms.Button OutputMessageCreateIDPButton;
		private System.Windows.Forms.ContextMenu OutputMessageIDPContextMenu;
		private System.Windows.Forms.MenuItem OutputMessageEditDetailsMenuItem;
		private System.Windows.Forms.MenuItem OutputMessageDeleteMenuItem;
		private GlacialComponents.Controls.GlacialList IDPRulesList;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WsdlOutputMessageSettings()
		{
			InitializeComponent();
			config = Util.Utility.XWConfig;
		}

		/// <summary>
		/// Clean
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
			this.ValidateWSICheckBox = new System.Windows.Forms.CheckBox();
			this.ValidateSOAPBodyCheckBox = new System.Windows.Forms.CheckBox();
			this.AdditionalSOAPCheckBox = new System.Windows.Forms.CheckBox();
			this.ValidateSOAPHeaderCheckBox = new System.Windows.Forms.CheckBox();
			this.ValidateSOAPCheckBox = new System.Windows.Forms.CheckBox();
			this.DefaultPolicySettingsCheckBox = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.outputMessageName = new System.Windows.Forms.Label();
			this.OutputMessageCreateIDPButton = new System.Windows.Forms.Button();
			this.OutputMessageIDPContextMenu = new System.Windows.Forms.ContextMenu();
			this.OutputMessageDeleteMenuItem = new System.Windows.Forms.MenuItem();
			this.OutputMessageEditDetailsMenuItem = new System.Windows.Forms.MenuItem();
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
			this.ValidateWSICheckBox.TabIndex = 28;
			this.ValidateWSICheckBox.Text = "Validate message using &WSI Basic Profile";
			// 
			// ValidateSOAPBodyCheckBox
			// 
			this.ValidateSOAPBodyCheckBox.Location = new System.Drawing.Point(24, 133);
			this.ValidateSOAPBodyCheckBox.Name = "ValidateSOAPBodyCheckBox";
			this.ValidateSOAPBodyCheckBox.Size = new System.Drawing.Size(237, 16);
			this.ValidateSOAPBodyCheckBox.TabIndex = 27;
			this.ValidateSOAPBodyCheckBox.Text = "Validate SOAP &body from WSDL Schema";
			// 
			// AdditionalSOAPCheckBox
			// 
			this.AdditionalSOAPCheckBox.Location = new System.Drawing.Point(24, 113);
			this.AdditionalSOAPCheckBox.Name = "AdditionalSOAPCheckBox";
			this.AdditionalSOAPCheckBox.Size = new System.Drawing.Size(237, 16);
			this.AdditionalSOAPCheckBox.TabIndex = 26;
			this.AdditionalSOAPCheckBox.Text = "Allow &Additional SOAP Headers";
			// 
			// ValidateSOAPHeaderCheckBox
			// 
			this.ValidateSOAPHeaderCheckBox.Location = new System.Drawing.Point(24, 92);
			this.ValidateSOAPHeaderCheckBox.Name = "ValidateSOAPHeaderCheckBox";
			this.ValidateSOAPHeaderCheckBox.Size = new System.Drawing.Size(237, 16);
			this.ValidateSOAPHeaderCheckBox.TabIndex = 25;
			this.ValidateSOAPHeaderCheckBox.Text = "Validate SOAP &Headers Defined in WSDL";
			// 
			// ValidateSOAPCheckBox
			// 
			this.ValidateSOAPCheckBox.Location = new System.Drawing.Point(24, 70);
			this.ValidateSOAPCheckBox.Name = "ValidateSOAPCheckBox";
			this.ValidateSOAPCheckBox.Size = new System.Drawing.Size(160, 16);
			this.ValidateSOAPCheckBox.TabIndex = 24;
			this.ValidateSOAPCheckBox.Text = "Validate &SOAP Envelope";
			// 
			// DefaultPolicySettingsCheckBox
			// 
			this.DefaultPolicySettingsCheckBox.Location = new System.Drawing.Point(12, 48);
			this.DefaultPolicySettingsCheckBox.Name = "DefaultPolicySettingsCheckBox";
			this.DefaultPolicySettingsCheckBox.Size = new System.Drawing.Size(160, 16);
			this.DefaultPolicySettingsCheckBox.TabIndex = 23;
			this.DefaultPolicySettingsCheckBox.Text = "&Default to policy settings";
			this.DefaultPolicySettingsCheckBox.CheckedChanged += new System.EventHandler(this.DefaultPolicySettingsCheckBox_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 15);
			this.label3.TabIndex = 21;
			this.label3.Text = "&Message Name:";
			// 
			// outputMessageName
			// 
			this.outputMessageName.BackColor = System.Drawing.SystemColors.Control;
			this.outputMessageName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.outputMessageName.Location = new System.Drawing.Point(106, 16);
			this.outputMessageName.Name = "outputMessageName";
			this.outputMessageName.Size = new System.Drawing.Size(278, 15);
			this.outputMessageName.TabIndex = 22;
			this.outputMessageName.Text = "createAlertRuleRequest";
			// 
			// OutputMessageCreateIDPButton
			// 
			this.OutputMessageCreateIDPButton.Location = new System.Drawing.Point(12, 312);
			this.OutputMessageCreateIDPButton.Name = "OutputMessageCreateIDPButton";
			this.OutputMessageCreateIDPButton.TabIndex = 29;
			this.OutputMessageCreateIDPButton.Text = "Create &New";
			this.OutputMessageCreateIDPButton.Click += new System.EventHandler(this.OutputMessageCreateIDPButton_Click);
			// 
			// OutputMessageIDPContextMenu
			// 
			this.OutputMessageIDPContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						 this.OutputMessageDeleteMenuItem,
						 this.OutputMessageEditDetailsMenuItem});
			this.OutputMessageIDPContextMenu.Popup += new System.EventHandler(this.OutputMessageIDPContextMenu_Popup);
			// 
			// OutputMessageDeleteMenuItem
			// 
			this.OutputMessageDeleteMenuItem.Index = 0;
			this.OutputMessageDeleteMenuItem.Text = "Delete";
			this.OutputMessageDeleteMenuItem.Click += new System.EventHandler(this.OutputMessageDeleteMenuItem_Click);
			// 
			// OutputMessageEditDetailsMenuItem
			// 
			this.OutputMessageEditDetailsMenuItem.Index = 1;
			this.OutputMessageEditDetailsMenuItem.Text = "Edit Details";
			this.OutputMessageEditDetailsMenuItem.Click += new System.EventHandler(this.OutputMessageEditDetailsMenuItem_Click);
			// 
			// PortSettingsOKButton
			// 
			this.PortSettingsOKButton.Location = new System.Drawing.Point(288, 312);
			this.PortSettingsOKButton.Name = "PortSettingsOKButton";
			this.PortSettingsOKButton.TabIndex = 30;
			this.PortSettingsOKButton.Text = "OK";
			this.PortSettingsOKButton.Click += new System.EventHandler(this.PortSettingsOKButton_Click);
			// 
			// PortSettingsCancelButton
			// 
			this.PortSettingsCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PortSettingsCancelButton.Location = new System.Drawing.Point(376, 312);
			this.PortSettingsCancelButton.Name = "PortSettingsCancelButton";
			this.PortSettingsCancelButton.TabIndex = 31;
			this.PortSettingsCancelButton.Text = "Cancel";
			this.PortSettingsCancelButton.Click += new System.EventHandler(this.PortSettingsCancelButton_Click);
			// 
			// PortSettingsSaveButton
			// 
			this.PortSettingsSaveButton.Location = new System.Drawing.Point(464, 312);
			this.PortSettingsSaveButton.Name = "PortSettingsSaveButton";
			this.PortSettingsSaveButton.TabIndex = 32;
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
			GlacialComponents.Controls.GLColumn glColumn1 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn glColumn2 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn glColumn3 = new GlacialComponents.Controls.GLColumn();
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
			this.IDPRulesList.ContextMenu = this.OutputMessageIDPContextMenu;
			this.IDPRulesList.ControlStyle = GlacialComponents.Controls.GLControlStyles.Normal;
			this.IDPRulesList.FullRowSelect = true;
			this.IDPRulesList.GridColor = System.Drawing.Color.LightGray;
			this.IDPRulesList.GridLines = GlacialComponents.Controls.GLGridLines.gridBoth;
			this.IDPRulesList.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridNone;
			this.IDPRulesList.GridTypes = GlacialComponents.Controls.GLGridTypes.gridAlways;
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
			this.IDPRulesList.Location = new System.Drawing.Point(12, 180);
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
			this.lineFrame1.Location = new System.Drawing.Point(0, 300);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(552, 4);
			this.lineFrame1.TabIndex = 45;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			// 
			// WsdlOutputMessageSettings
			// 
			this.AcceptButton = this.PortSettingsOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.PortSettingsCancelButton;
			this.ClientSize = new System.Drawing.Size(550, 343);
			this.Controls.Add(this.lineFrame1);
			this.Controls.Add(this.IDPRulesList);
			this.Controls.Add(this.PortSettingsOKButton);
			this.Controls.Add(this.PortSettingsCancelButton);
			this.Controls.Add(this.PortSettingsSaveButton);
			this.Controls.Add(this.OutputMessageCreateIDPButton);
			this.Controls.Add(this.outputMessageName);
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
			this.Name = "WsdlOutputMessageSettings";
			this.ShowInTaskbar = false;
			this.Text = "Output Message Settings";
			this.Load += new System.EventHandler(this.WsdlOutputMessageSettings_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Depends on wsdlPolicy and all three indexes being set first, so call it after
		/// setWsdlPolicy and the index setters.
		/// </summary>
		public void setWsdlOperation()
		{
			wsdlOperation = wsdlPolicy.services[serviceIndex].ports[portIndex].operations[operationIndex];
		}

		private void WsdlOutputMessageSettings_Load(object sender, System.EventArgs e)
		{
			setOutputMessageSettings();
		}
		
		/// <summary>
		/// The checkboxes are read from the operation held on entry; only after that are the policy
		/// and operation fetched again, so the rule list reflects what config currently stores.
		/// </summary>
		private void setOutputMessageSettings()
		{
			outputMessageName.Text = wsdlOperation.outputMessage.name;
			ValidateWSICheckBox.Checked = wsdlOperation.outputMessage.settings.wsiValidate;
			AdditionalSOAPCheckBox.Checked = wsdlOperation.outputMessage.settings.allowOtherSoapHeaders;
			ValidateSOAPHeaderCheckBox.Checked = wsdlOperation.outputMessage.settings.validateSoapHeaders;
			ValidateSOAPCheckBox.Checked = wsdlOperation.outputMessage.settings.validateSoap;
			ValidateSOAPBodyCheckBox.Checked = wsdlOperation.outputMessage.settings.validateSoapBody;
			// Set last so that CheckedChanged, raised only when the value actually changes, greys
			// out the five options when defaults apply; the options start enabled, so an unchanged
			// false needs no handler run.
			DefaultPolicySettingsCheckBox.Checked = wsdlOperation.outputMessage.settings.useDefault;

			// Cleared first because fillIDPRulesList only appends, and repeated loads would
			// otherwise duplicate rows.
			IDPRulesList.Items.Clear();

			setWsdlPolicy(wsdlPolicy.ID);
			setWsdlOperation();
			fillIDPRulesList();
		}

		/// <summary>
		/// Replaces the held policy object with a fresh copy from config; wsdlOperation still
		/// points into the old one until setWsdlOperation runs.
		/// </summary>
		public void setWsdlPolicy(int i)
		{
			wsdlPolicy = config.getWsdlPolicy(i);
		}

		/// <summary>
		/// Only toggles whether the options can be edited; their checked values are left alone, and
		/// the save path ignores them while defaults are on.
		/// </summary>
		private void DefaultPolicySettingsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( DefaultPolicySettingsCheckBox.Checked )
			{
				ValidateSOAPBodyCheckBox.Enabled = false;
				ValidateSOAPCheckBox.Enabled = false;
				ValidateSOAPHeaderCheckBox.Enabled = false;
				AdditionalSOAPCheckBox.Enabled = false;
				ValidateWSICheckBox.Enabled = false;
			}
			else
			{
				ValidateSOAPBodyCheckBox.Enabled = true;
				ValidateSOAPCheckBox.Enabled = true;
				ValidateSOAPHeaderCheckBox.Enabled = true;
				AdditionalSOAPCheckBox.Enabled = true;
				ValidateWSICheckBox.Enabled = true;
			}
		}

		/// <summary>
		/// Keeps going after a failed update so the remaining rules are still attempted, and
		/// returns false if any config call reported an error.
		/// </summary>
		private bool saveOutputMessageSettings()
		{
			bool success = true;

			IsaConfigError error;

			IsaWsdlMessageSettings settings;
			
			settings = wsdlOperation.outputMessage.settings;

			settings.useDefault = DefaultPolicySettingsCheckBox.Checked;

			// We won't be verifying input on the below values since there are no restrictions
			// as to what can be entered and the checkboxes are pretty forgiving on values entered

			if(DefaultPolicySettingsCheckBox.Checked)
			{
				// With defaults on, all five flags are stored as false whatever the boxes show.
				settings.allowOtherSoapHeaders = false;
				settings.validateSoap = false;
				settings.validateSoapBody = false;
				settings.validateSoapHeaders = false;
				settings.wsiValidate = false;

				error = config.updateWsdlMessage(wsdlOperation.outputMessage.ID, settings);
			}
			else
			{
				settings.allowOtherSoapHeaders = AdditionalSOAPCheckBox.Checked;
				settings.validateSoap = ValidateSOAPCheckBox.Checked;
				settings.validateSoapBody = ValidateSOAPBodyCheckBox.Checked;
				settings.validateSoapHeaders = ValidateSOAPHeaderCheckBox.Checked;
				settings.wsiValidate = ValidateWSICheckBox.Checked;

				error = config.updateWsdlMessage(wsdlOperation.outputMessage.ID, settings);
			}

			// A nonzero errorCode is used as an index into ConfigErrorMessages, and the server's
			// reason is shown with it.
			if(error.errorCode != 0)
			{
				Util.Utility.Error(this, DorlaZa.Server.Partner.Isa.Admin.Util.Constant.Message.ConfigErrorMessages[error.errorCode], error.reason);
				success = false;
			}

			// Save the IDP Setting
			int wsdlMessageIndex, idpRuleId;
			GLItem item = new GLItem();
			// Each row holds the Status checkbox in subitem 2 and the rule ID in subitem 3, as
			// fillIDPRulesList built it.
			for(System.Collections.IEnumerator enumerator = IDPRulesList.Items.GetEnumerator(); enumerator.MoveNext();)
			{
				// reset wsdlMessageIndex
				wsdlMessageIndex = 0;

				item = (GLItem)enumerator.Current;

				CheckBox checkBox = (CheckBox)item.SubItems[2].Control;

				bool enabled = checkBox.Checked;

				try
				{
					// If the ID text does not parse, an error is shown and the value -1 is used in
					// the lookup below.
					idpRuleId = int.Parse(item.SubItems[3].Text);
				}
				catch(FormatException error1)
				{
					idpRuleId = -1;
					Util.Utility.Error(this, error1.Message);
				}

				// Finds the rule's position in the message's rule array so its current settings
				// can be reused.
				for (wsdlMessageIndex = 0; wsdlMessageIndex < wsdlOperation.outputMessage.idpRules.Length; wsdlMessageIndex++)
				{
					if (wsdlOperation.outputMessage.idpRules[wsdlMessageIndex].ID == idpRuleId)
						break;
				}
				// The rule's stored settings are sent back with only the enabled flag replaced by
				// the checkbox state.
				IsaIdpRuleSettings idpSettings = wsdlOperation.outputMessage.idpRules[wsdlMessageIndex].settings;

				idpSettings.enabled = enabled;

				error = config.updateIdpRule(idpRuleId, idpSettings);

				if(error.errorCode != 0)
				{
					Util.Utility.Error(this, DorlaZa.Server.Partner.Isa.Admin.Util.Constant.Message.ConfigErrorMessages[error.errorCode], error.reason);
					success = false;
				}
			}
		
			// Reloads everything from config so the form shows what was actually stored.
			setOutputMessageSettings();

			return success;
		}

		/// <summary>
		/// Apply keeps the dialog open and ignores the result, since any errors have already been
		/// shown.
		/// </summary>
		private void PortSettingsSaveButton_Click(object sender, System.EventArgs e)
		{
			// Save port settings and remain on dialog

			saveOutputMessageSettings();
			
		}

		private void PortSettingsCancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// OK closes only when every update succeeded; otherwise the dialog stays open with the
		/// errors shown.
		/// </summary>
		private void PortSettingsOKButton_Click(object sender, System.EventArgs e)
		{
			if(saveOutputMessageSettings())
				Close();
		}

		/// <summary>
		/// Builds one row per rule with four subitems, while the list has only three columns; the
		/// fourth holds the rule ID as text, which save, delete and edit read back. A rule with
		/// enabled true gets a checked Status box; changing that box changes nothing until a save.
		/// </summary>
		private void fillIDPRulesList()
		{
			GLItem topLevelItem = null;
			foreach(IsaIdpRule rule in wsdlOperation.outputMessage.idpRules)
			{
				topLevelItem = new GLItem();

				GLSubItem[] subItems = new GLSubItem[4];
				for (int i = 0; i < subItems.Length; i++)
				{
					subItems[i] = new GLSubItem();
				}

				subItems[0].Text = rule.name;
				subItems[1].Text = Util.Utility.GetDetectionCriteriaString(rule.settings.criteria);
				CheckBox checkbox = new CheckBox();
				if(rule.settings.enabled)
				{
					checkbox.Checked = true;
				}
				else
				{
					checkbox.Checked = false;
				}
				subItems[2].Control = checkbox;
				subItems[3].Text = rule.ID.ToString();

				topLevelItem.SubItems.AddRange(subItems);
				IDPRulesList.Items.Add(topLevelItem);
			}
		}

		/// <summary>
		/// Asks once for the whole selection; with YesNo buttons, only Yes continues. Each selected
		/// rule is deleted through config, and its row is removed only when deletion returned
		/// errorCode 0.
		/// </summary>
		private void deleteIdpRule()
		{
			DialogResult result = MessageBox.Show("Are you sure you want to delete the selected IDP Rule(s) ?", "Delete IDP Rule(s)", System.Windows.Forms.MessageBoxButtons.YesNo);

			if(result == DialogResult.No)
			{
				return;
			}

			GLItem item = new GLItem();
			for(System.Collections.IEnumerator enumerator = IDPRulesList.SelectedItems.GetEnumerator(); enumerator.MoveNext();)
			{
				item = (GLItem)enumerator.Current;
				
				int deleteIdpRuleId;
				try
				{
					// An unparsable ID shows an error and sends -1 to deleteIdpRule.
					deleteIdpRuleId = int.Parse(item.SubItems[3].Text);
				}
				catch(FormatException error1)
				{
					deleteIdpRuleId = -1;
					Util.Utility.Error(this, error1.Message);
				}

				IsaConfigError error = config.deleteIdpRule(deleteIdpRuleId);

				if(error.errorCode != 0)
				{
					Util.Utility.Error(this, DorlaZa.Server.Partner.Isa.Admin.Util.Constant.Message.ConfigErrorMessages[error.errorCode], error.reason);
				}
				else
				{
					IDPRulesList.Items.Remove(item);
					IDPRulesList.Refresh();
				}
			}
		}
		
		public void setServiceIndex(int i)
		{
			serviceIndex = i;
		}

		public void setPortIndex(int i)
		{
			portIndex = i;
		}

		public void setOperationIndex(int i)
		{
			operationIndex = i;
		}

		private void OutputMessageDeleteMenuItem_Click(object sender, System.EventArgs e)
		{
			deleteIdpRule();
			// Closes the menu after the action has run.
			Util.Utility.HideContextMenu(IDPRulesList.ContextMenu);
		}

		/// <summary>
		/// The new rule's parent is the output message's ID, with the rule type preset to false;
		/// the create button's handler rebuilds the list after this returns.
		/// </summary>
		private void openCreateIDPRuleScreen()
		{
			CreateIdpRule dialog = new CreateIdpRule();
			dialog.setWsdlPolicy(wsdlPolicy);
			dialog.setParentID(wsdlOperation.outputMessage.ID);
			dialog.setIDPTypePreset(true);
			dialog.setIDPType(false);
			dialog.ShowDialog();
			dialog.Dispose();
		}

		private void openEditIDPRuleScreen()
		{
			EditIdpRule editIdpRuleDialog = new EditIdpRule();
			editIdpRuleDialog.setIDPType(false);
			editIdpRuleDialog.setWsdlPolicy(wsdlPolicy);
			int idpRuleId;
			try
			{
				// Uses the focused row, not the whole selection; the context menu offers edit only
				// when one row is selected.
				idpRuleId = int.Parse(IDPRulesList.FocusedItem.SubItems[3].Text);
			}
			catch(FormatException error1)
			{
				Util.Utility.Error(this, error1.Message);
				idpRuleId = -1;
			}

			// If no rule has a matching ID, nothing is set on the dialog before it is shown.
			foreach(IsaIdpRule rule in wsdlOperation.outputMessage.idpRules)
			{
				if (rule.ID == idpRuleId)
				{
					editIdpRuleDialog.setIdpRuleToBeUpdated(rule);
					// Here the parent ID is the operation's ID, whereas the create dialog is given
					// the output message's ID.
					editIdpRuleDialog.setParentID(wsdlOperation.ID);
					break;
				}
			}

			editIdpRuleDialog.ShowDialog();
			editIdpRuleDialog.Dispose();
			
			// Reloads the policy and operation after the dialog closes so changes made there
			// appear in the list.
			IDPRulesList.Items.Clear();
			setWsdlPolicy(wsdlPolicy.ID);
			setWsdlOperation();
			fillIDPRulesList();
			IDPRulesList.Refresh();
		}

		/// <summary>
		/// Rebuilds the list from freshly fetched config after the create dialog closes, whether or
		/// not a rule was added.
		/// </summary>
		private void OutputMessageCreateIDPButton_Click(object sender, System.EventArgs e)
		{
			openCreateIDPRuleScreen();
			IDPRulesList.Items.Clear();
			setWsdlPolicy(wsdlPolicy.ID);
			setWsdlOperation();
			fillIDPRulesList();
			IDPRulesList.Refresh();
			Util.Utility.HideContextMenu(IDPRulesList.ContextMenu);
		}

		private void OutputMessageEditDetailsMenuItem_Click(object sender, System.EventArgs e)
		{
			openEditIDPRuleScreen();
			Util.Utility.HideContextMenu(IDPRulesList.ContextMenu);
		}

		/// <summary>
		/// A double click opens the edit dialog only when at least one row is selected.
		/// </summary>
		private void IDPRulesList_DoubleClick(object sender, System.EventArgs e)
		{
			if (IDPRulesList.SelectedItems.Count > 0)
			{
				openEditIDPRuleScreen();
			}
		}

		/// <summary>
		/// Edit is offered only for a single selection and delete for any selection; with nothing
		/// selected, the menu is hidden.
		/// </summary>
		private void OutputMessageIDPContextMenu_Popup(object sender, System.EventArgs e)
		{
			if (IDPRulesList.SelectedItems.Count > 0)
			{
				if (IDPRulesList.SelectedItems.Count > 1)
				{
					OutputMessageEditDetailsMenuItem.Visible = false;
				}
				else
				{
					OutputMessageEditDetailsMenuItem.Visible = true;
				}
				OutputMessageDeleteMenuItem.Visible = true;
			}
			else
			{
				Util.Utility.HideContextMenu(OutputMessageIDPContextMenu);
			}
		}
	}
}
