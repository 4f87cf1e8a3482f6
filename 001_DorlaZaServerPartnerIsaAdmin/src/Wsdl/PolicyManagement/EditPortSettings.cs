/*
 * Runs a modal dialog that edits one WSDL port's publishing settings and its HTTP request filters,
 * reading from and writing to the shared XWallConfig service. Before the form loads, the caller
 * sets the policy ID, service index and port index, and supplies the WebListeners map. The Load
 * handler then resolves policy, then service, then port from config and fills the controls. Saving
 * writes the port settings and each filter's enabled flag back to config, and updates the caller's
 * listener and URI maps. When the form was built for a firewall policy update, it also rewrites
 * the matching firewall publishing rule through FPCLib. The filter list's rows keep the filter
 * index in sub-item 0 and an enable checkbox in sub-item 4, and the save, edit and delete paths
 * all depend on that layout.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using UtilityLibrary.Wizards;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
	public class EditPortSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;
		private UtilityLibrary.Wizards.LineFrame lineFrame4;
		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private UtilityLibrary.Wizards.LineFrame lineFrame3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button PortSettingsSaveButton;
		/// <summary>
		/// The three resolved objects are looked up again from config by setWsdlPolicy,
		/// setWsdlService and setWsdlPort each time they are needed, using the ID and indexes
		/// stored in the next three fields.
		/// </summary>
		private IsaWsdlPort wsdlServicePort;
		private IsaWsdlService wsdlService;
		private IsaWsdlPolicy wsdlPolicy;
		private int wsdlServiceIndex;
		private int wsdlServicePortIndex;
		private int wsdlPolicyID;
		private System.Windows.Forms.Label PortName;
		private System.Windows.Forms.Label ServiceName;
		private System.Windows.Forms.TextBox VirtualPathTextBox;
		private System.Windows.Forms.Label VirtualURIText;
		private System.Windows.Forms.TextBox FilterExpressionTextBox;
		private System.Windows.Forms.TextBox ReplaceExpressionTextBox;
		private System.Windows.Forms.TextBox PublishLocationTextBox;
		private System.Windows.Forms.ComboBox ACLComboBox;
		public FPCLib.FPCArray fpcArray;
		private XWallConfig config;
		private System.Windows.Forms.Button PortSettingsCancelButton;
		private System.Windows.Forms.Button PortSettingsOKButton;
		private System.Windows.Forms.ContextMenu HttpRequestFilterContextMenu;
		private System.Windows.Forms.MenuItem HttpRequestDeleteMenuItem;
		private System.Windows.Forms.Button HttpRequestCreateButton;
		private System.Windows.Forms.MenuItem HttpRequestEditDetailsMenuItem;
		private GlacialComponents.Controls.GlacialList HttpRequestFilterList;
		private UtilityLibrary.Wizards.LineFrame lineFrame5;
		private UtilityLibrary.Wizards.LineFrame lineFrame6;
		/// <summary>
		/// Set by setVirtualURIValue to the listener's SSL port when that is positive, otherwise to
		/// its TCP port; savePortSettings copies it into the port settings.
		/// </summary>
		public int webListenerPort;
		/// <summary>
		/// Maps port ID to web listener name and is held by reference, so the entry replaced in
		/// savePortSettings is visible to whoever passed the table in.
		/// </summary>
		private System.Collections.Hashtable webListeners = null;
		/// <summary>
		/// Maps port ID to a PortSettings object; optional, and a null table makes save skip that
		/// update.
		/// </summary>
		private System.Collections.Hashtable uriSettings = null;
		private System.Windows.Forms.CheckBox EnableWSDLAccessCheckBox;
		/// <summary>
		/// When true, saving also rewrites the firewall publishing rule, and the URI preview reads
		/// its listener from that rule instead of from the webListeners map.
		/// </summary>
		private bool bUpdate;
		private System.Windows.Forms.ComboBox WebListenersComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox errorTemplateList;
		private System.ComponentModel.Container components = null;

		public EditPortSettings( bool bFireWallPolicyUpdate)
		{
			bUpdate = bFireWallPolicyUpdate;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Both handles come from Util.Utility, so this form works on the same FPC array and
			// config client as the rest of the admin tool.
			fpcArray = Util.Utility.FpcArray;
			config = Util.Utility.XWConfig;
		}
		public System.Collections.Hashtable WebListeners
		{
			set
			{
				webListeners = value;
			}
		}
		
		public System.Collections.Hashtable URISettings
		{
			set
			{
				uriSettings = value;
			}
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
			GlacialComponents.Controls.GLColumn glColumn4 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn glColumn5 = new GlacialComponents.Controls.GLColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.PortName = new System.Windows.Forms.Label();
			this.ServiceName = new System.Windows.Forms.Label();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame4 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame3 = new UtilityLibrary.Wizards.LineFrame();
			this.label7 = new System.Windows.Forms.Label();
			this.VirtualPathTextBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.VirtualURIText = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.FilterExpressionTextBox = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.ReplaceExpressionTextBox = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.PublishLocationTextBox = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.ACLComboBox = new System.Windows.Forms.ComboBox();
			this.PortSettingsSaveButton = new System.Windows.Forms.Button();
			this.HttpRequestCreateButton = new System.Windows.Forms.Button();
			this.PortSettingsCancelButton = new System.Windows.Forms.Button();
			this.PortSettingsOKButton = new System.Windows.Forms.Button();
			this.HttpRequestFilterContextMenu = new System.Windows.Forms.ContextMenu();
			this.HttpRequestDeleteMenuItem = new System.Windows.Forms.MenuItem();
			this.HttpRequestEditDetailsMenuItem = new System.Windows.Forms.MenuItem();
			this.HttpRequestFilterList = new GlacialComponents.Controls.GlacialList();
			this.lineFrame5 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame6 = new UtilityLibrary.Wizards.LineFrame();
			this.EnableWSDLAccessCheckBox = new System.Windows.Forms.CheckBox();
			this.WebListenersComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.errorTemplateList = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.lineFrame4.SuspendLayout();
			this.lineFrame2.SuspendLayout();
			this.lineFrame5.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "&Service:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "&Port:";
			// 
			// PortName
			// 
			this.PortName.BackColor = System.Drawing.SystemColors.Control;
			this.PortName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PortName.Location = new System.Drawing.Point(112, 39);
			this.PortName.Name = "PortName";
			this.PortName.Size = new System.Drawing.Size(224, 16);
			this.PortName.TabIndex = 4;
			this.PortName.Text = "Port";
			// 
			// ServiceName
			// 
			this.ServiceName.BackColor = System.Drawing.SystemColors.Control;
			this.ServiceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ServiceName.Location = new System.Drawing.Point(112, 12);
			this.ServiceName.Name = "ServiceName";
			this.ServiceName.Size = new System.Drawing.Size(224, 16);
			this.ServiceName.TabIndex = 2;
			this.ServiceName.Text = "Service";
			// 
			// lineFrame1
			// 
			this.lineFrame1.Location = new System.Drawing.Point(0, 56);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(456, 4);
			this.lineFrame1.TabIndex = 17;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			// 
			// lineFrame4
			// 
			this.lineFrame4.Controls.Add(this.lineFrame1);
			this.lineFrame4.Location = new System.Drawing.Point(0, 64);
			this.lineFrame4.Name = "lineFrame4";
			this.lineFrame4.Size = new System.Drawing.Size(544, 4);
			this.lineFrame4.TabIndex = 50;
			this.lineFrame4.TabStop = false;
			this.lineFrame4.Text = "lineFrame4";
			// 
			// lineFrame2
			// 
			this.lineFrame2.Controls.Add(this.lineFrame3);
			this.lineFrame2.Location = new System.Drawing.Point(0, 224);
			this.lineFrame2.Name = "lineFrame2";
			this.lineFrame2.Size = new System.Drawing.Size(544, 4);
			this.lineFrame2.TabIndex = 52;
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
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 77);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(96, 16);
			this.label7.TabIndex = 5;
			this.label7.Text = "&Virtual Path:";
			// 
			// VirtualPathTextBox
			// 
			this.VirtualPathTextBox.Location = new System.Drawing.Point(144, 75);
			this.VirtualPathTextBox.Name = "VirtualPathTextBox";
			this.VirtualPathTextBox.Size = new System.Drawing.Size(192, 20);
			this.VirtualPathTextBox.TabIndex = 6;
			this.VirtualPathTextBox.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 99);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(96, 16);
			this.label6.TabIndex = 8;
			this.label6.Text = "Virtual &URI:";
			// 
			// VirtualURIText
			// 
			this.VirtualURIText.BackColor = System.Drawing.SystemColors.Control;
			this.VirtualURIText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.VirtualURIText.Location = new System.Drawing.Point(144, 99);
			this.VirtualURIText.Name = "VirtualURIText";
			this.VirtualURIText.Size = new System.Drawing.Size(384, 16);
			this.VirtualURIText.TabIndex = 9;
			this.VirtualURIText.Text = "Virtual URI";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 121);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(96, 16);
			this.label9.TabIndex = 10;
			this.label9.Text = "&Filter Expression:";
			// 
			// FilterExpressionTextBox
			// 
			this.FilterExpressionTextBox.Location = new System.Drawing.Point(144, 119);
			this.FilterExpressionTextBox.Name = "FilterExpressionTextBox";
			this.FilterExpressionTextBox.Size = new System.Drawing.Size(192, 20);
			this.FilterExpressionTextBox.TabIndex = 11;
			this.FilterExpressionTextBox.Text = "";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 145);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(122, 16);
			this.label10.TabIndex = 12;
			this.label10.Text = "&Replace Expression:";
			// 
			// ReplaceExpressionTextBox
			// 
			this.ReplaceExpressionTextBox.Location = new System.Drawing.Point(144, 144);
			this.ReplaceExpressionTextBox.Name = "ReplaceExpressionTextBox";
			this.ReplaceExpressionTextBox.Size = new System.Drawing.Size(192, 20);
			this.ReplaceExpressionTextBox.TabIndex = 13;
			this.ReplaceExpressionTextBox.Text = "";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(304, 171);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(84, 16);
			this.label11.TabIndex = 14;
			this.label11.Text = "Web &Listeners:";
			// 
			// PublishLocationTextBox
			// 
			this.PublishLocationTextBox.Location = new System.Drawing.Point(144, 169);
			this.PublishLocationTextBox.Name = "PublishLocationTextBox";
			this.PublishLocationTextBox.Size = new System.Drawing.Size(140, 20);
			this.PublishLocationTextBox.TabIndex = 17;
			this.PublishLocationTextBox.Text = "";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 196);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(122, 16);
			this.label12.TabIndex = 18;
			this.label12.Text = "&Group:";
			// 
			// ACLComboBox
			// 
			this.ACLComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ACLComboBox.Location = new System.Drawing.Point(144, 194);
			this.ACLComboBox.Name = "ACLComboBox";
			this.ACLComboBox.Size = new System.Drawing.Size(140, 21);
			this.ACLComboBox.TabIndex = 19;
			// 
			// PortSettingsSaveButton
			// 
			this.PortSettingsSaveButton.Location = new System.Drawing.Point(456, 352);
			this.PortSettingsSaveButton.Name = "PortSettingsSaveButton";
			this.PortSettingsSaveButton.TabIndex = 28;
			this.PortSettingsSaveButton.Text = "Apply";
			this.PortSettingsSaveButton.Click += new System.EventHandler(this.PortSettingsSaveButton_Click);
			// 
			// HttpRequestCreateButton
			// 
			this.HttpRequestCreateButton.Location = new System.Drawing.Point(6, 352);
			this.HttpRequestCreateButton.Name = "HttpRequestCreateButton";
			this.HttpRequestCreateButton.TabIndex = 25;
			this.HttpRequestCreateButton.Text = "Create &New";
			this.HttpRequestCreateButton.Click += new System.EventHandler(this.HttpRequestCreateButton_Click);
			// 
			// PortSettingsCancelButton
			// 
			this.PortSettingsCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PortSettingsCancelButton.Location = new System.Drawing.Point(372, 352);
			this.PortSettingsCancelButton.Name = "PortSettingsCancelButton";
			this.PortSettingsCancelButton.TabIndex = 27;
			this.PortSettingsCancelButton.Text = "Cancel";
			this.PortSettingsCancelButton.Click += new System.EventHandler(this.PortSettingsCancelButton_Click);
			// 
			// PortSettingsOKButton
			// 
			this.PortSettingsOKButton.Location = new System.Drawing.Point(288, 352);
			this.PortSettingsOKButton.Name = "PortSettingsOKButton";
			this.PortSettingsOKButton.TabIndex = 26;
			this.PortSettingsOKButton.Text = "OK";
			this.PortSettingsOKButton.Click += new System.EventHandler(this.PortSettingsOKButton_Click);
			// 
			// HttpRequestFilterContextMenu
			// 
			this.HttpRequestFilterContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										  this.HttpRequestDeleteMenuItem,
																										  this.HttpRequestEditDetailsMenuItem});
			this.HttpRequestFilterContextMenu.Popup += new System.EventHandler(this.HttpRequestFilterContextMenu_Popup);
			// 
			// HttpRequestDeleteMenuItem
			// 
			this.HttpRequestDeleteMenuItem.Index = 0;
			this.HttpRequestDeleteMenuItem.Text = "Delete";
			this.HttpRequestDeleteMenuItem.Click += new System.EventHandler(this.HttpRequestDeleteMenuItem_Click);
			// 
			// HttpRequestEditDetailsMenuItem
			// 
			this.HttpRequestEditDetailsMenuItem.Index = 1;
			this.HttpRequestEditDetailsMenuItem.Text = "Edit Details";
			this.HttpRequestEditDetailsMenuItem.Click += new System.EventHandler(this.HttpRequestEditDetailsMenuItem_Click);
			// 
			// HttpRequestFilterList
			// 
			this.HttpRequestFilterList.AllowColumnResize = true;
			this.HttpRequestFilterList.AllowMultiselect = true;
			this.HttpRequestFilterList.AlternateBackground = System.Drawing.Color.DarkGreen;
			this.HttpRequestFilterList.AlternatingColors = false;
			this.HttpRequestFilterList.AutoHeight = true;
			this.HttpRequestFilterList.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.HttpRequestFilterList.BackgroundStretchToFit = true;
			glColumn1.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.Label;
			glColumn1.CheckBoxes = false;
			glColumn1.ImageIndex = -1;
			glColumn1.Name = "Column1";
			glColumn1.NumericSort = false;
			glColumn1.Text = "#";
			glColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn1.Width = 25;
			glColumn2.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.Label;
			glColumn2.CheckBoxes = false;
			glColumn2.ImageIndex = -1;
			glColumn2.Name = "Column2";
			glColumn2.NumericSort = false;
			glColumn2.Text = "HTTP Request Filter";
			glColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn2.Width = 150;
			glColumn3.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.Label;
			glColumn3.CheckBoxes = false;
			glColumn3.ImageIndex = -1;
			glColumn3.Name = "Column3";
			glColumn3.NumericSort = false;
			glColumn3.Text = "Format";
			glColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn3.Width = 58;
			glColumn4.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.Label;
			glColumn4.CheckBoxes = false;
			glColumn4.ImageIndex = -1;
			glColumn4.Name = "Column5";
			glColumn4.NumericSort = false;
			glColumn4.Text = "Description";
			glColumn4.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn4.Width = 249;
			glColumn5.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.Label;
			glColumn5.CheckBoxes = false;
			glColumn5.ImageIndex = -1;
			glColumn5.Name = "Column4";
			glColumn5.NumericSort = false;
			glColumn5.Text = "Status";
			glColumn5.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn5.Width = 40;
			this.HttpRequestFilterList.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
																									  glColumn1,
																									  glColumn2,
																									  glColumn3,
																									  glColumn4,
																									  glColumn5});
			this.HttpRequestFilterList.ContextMenu = this.HttpRequestFilterContextMenu;
			this.HttpRequestFilterList.ControlStyle = GlacialComponents.Controls.GLControlStyles.Normal;
			this.HttpRequestFilterList.FullRowSelect = true;
			this.HttpRequestFilterList.GridColor = System.Drawing.Color.LightGray;
			this.HttpRequestFilterList.GridLines = GlacialComponents.Controls.GLGridLines.None;
			this.HttpRequestFilterList.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.Solid;
			this.HttpRequestFilterList.GridTypes = GlacialComponents.Controls.GLGridTypes.Horizontal;
			this.HttpRequestFilterList.HeaderHeight = 22;
			this.HttpRequestFilterList.HeaderVisible = true;
			this.HttpRequestFilterList.HeaderWordWrap = false;
			this.HttpRequestFilterList.HotColumnTracking = false;
			this.HttpRequestFilterList.HotItemTracking = false;
			this.HttpRequestFilterList.HotTrackingColor = System.Drawing.Color.LightGray;
			this.HttpRequestFilterList.HoverEvents = false;
			this.HttpRequestFilterList.HoverTime = 1;
			this.HttpRequestFilterList.ImageList = null;
			this.HttpRequestFilterList.ItemHeight = 17;
			this.HttpRequestFilterList.ItemWordWrap = false;
			this.HttpRequestFilterList.Location = new System.Drawing.Point(6, 236);
			this.HttpRequestFilterList.Name = "HttpRequestFilterList";
			this.HttpRequestFilterList.Selectable = true;
			this.HttpRequestFilterList.SelectedTextColor = System.Drawing.Color.White;
			this.HttpRequestFilterList.SelectionColor = System.Drawing.Color.DarkBlue;
			this.HttpRequestFilterList.ShowBorder = true;
			this.HttpRequestFilterList.ShowFocusRect = false;
			this.HttpRequestFilterList.Size = new System.Drawing.Size(526, 96);
			this.HttpRequestFilterList.SortType = GlacialComponents.Controls.SortTypes.AllowSort;
			this.HttpRequestFilterList.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.HttpRequestFilterList.TabIndex = 41;
			this.HttpRequestFilterList.Text = "glacialList1";
			this.HttpRequestFilterList.DoubleClick += new System.EventHandler(this.HttpRequestFilterList_DoubleClick);
			// 
			// lineFrame5
			// 
			this.lineFrame5.Controls.Add(this.lineFrame6);
			this.lineFrame5.Location = new System.Drawing.Point(0, 340);
			this.lineFrame5.Name = "lineFrame5";
			this.lineFrame5.Size = new System.Drawing.Size(544, 4);
			this.lineFrame5.TabIndex = 19;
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
			// EnableWSDLAccessCheckBox
			// 
			this.EnableWSDLAccessCheckBox.Location = new System.Drawing.Point(392, 148);
			this.EnableWSDLAccessCheckBox.Name = "EnableWSDLAccessCheckBox";
			this.EnableWSDLAccessCheckBox.Size = new System.Drawing.Size(136, 16);
			this.EnableWSDLAccessCheckBox.TabIndex = 7;
			this.EnableWSDLAccessCheckBox.Text = "Enable WSDL Access";
			// 
			// WebListenersComboBox
			// 
			this.WebListenersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.WebListenersComboBox.Location = new System.Drawing.Point(392, 169);
			this.WebListenersComboBox.Name = "WebListenersComboBox";
			this.WebListenersComboBox.Size = new System.Drawing.Size(140, 21);
			this.WebListenersComboBox.TabIndex = 15;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 173);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 16);
			this.label3.TabIndex = 16;
			this.label3.Text = "P&ublish Location:";
			// 
			// errorTemplateList
			// 
			this.errorTemplateList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.errorTemplateList.Location = new System.Drawing.Point(392, 196);
			this.errorTemplateList.Name = "errorTemplateList";
			this.errorTemplateList.Size = new System.Drawing.Size(140, 21);
			this.errorTemplateList.TabIndex = 53;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(304, 198);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 16);
			this.label4.TabIndex = 54;
			this.label4.Text = "Error &Template:";
			// 
			// EditPortSettings
			// 
			this.AcceptButton = this.PortSettingsOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.PortSettingsCancelButton;
			this.ClientSize = new System.Drawing.Size(538, 387);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.errorTemplateList);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.WebListenersComboBox);
			this.Controls.Add(this.EnableWSDLAccessCheckBox);
			this.Controls.Add(this.HttpRequestFilterList);
			this.Controls.Add(this.PortSettingsOKButton);
			this.Controls.Add(this.PortSettingsCancelButton);
			this.Controls.Add(this.HttpRequestCreateButton);
			this.Controls.Add(this.PortSettingsSaveButton);
			this.Controls.Add(this.ACLComboBox);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.PublishLocationTextBox);
			this.Controls.Add(this.ReplaceExpressionTextBox);
			this.Controls.Add(this.FilterExpressionTextBox);
			this.Controls.Add(this.VirtualPathTextBox);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.VirtualURIText);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.lineFrame2);
			this.Controls.Add(this.lineFrame4);
			this.Controls.Add(this.ServiceName);
			this.Controls.Add(this.PortName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lineFrame5);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditPortSettings";
			this.ShowInTaskbar = false;
			this.Text = "Edit Port Settings";
			this.Load += new System.EventHandler(this.EditPortSettings_Load);
			this.lineFrame4.ResumeLayout(false);
			this.lineFrame2.ResumeLayout(false);
			this.lineFrame5.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Called from Load, so the policy ID and both indexes must already be set; it resolves the
		/// objects fresh from config before copying their values into the controls.
		/// </summary>
		private void setPortValues()
		{
			setWsdlPolicy(wsdlPolicyID);
			setWsdlService(wsdlServiceIndex);
			setWsdlPort(wsdlServicePortIndex);
			IsaWsdlPortSettings portSettings = wsdlServicePort.settings;
			ServiceName.Text = wsdlService.name;
			PortName.Text = wsdlServicePort.name;
			EnableWSDLAccessCheckBox.Checked = portSettings.wsdlAccess;
			VirtualPathTextBox.Text = portSettings.virtualPath;
			VirtualURIText.Text = portSettings.virtualPath;
			FilterExpressionTextBox.Text = portSettings.filterExpression;
			ReplaceExpressionTextBox.Text = portSettings.replaceExpression;
			PublishLocationTextBox.Text = portSettings.publishLocation;
			// "(none)" is always item 0, so the fallback below selects it; the loop keeps the last
			// match, and only the item side is trimmed before comparing with the stored ACL.
			int comboIndex = -1;
			ACLComboBox.Items.Add("(none)");
			foreach (string name in Util.Utility.ACLs)
			{
				ACLComboBox.Items.Add(name);
			}
			for(int index=0; index <ACLComboBox.Items.Count;index++)
			{
				if(ACLComboBox.Items[index].ToString().Trim().Equals(portSettings.acl))
				{
					comboIndex = index;
				}
			}
			if ( comboIndex != -1) 
			{
				ACLComboBox.SelectedIndex = comboIndex;
			} else 
			{
				ACLComboBox.SelectedIndex = 0;
			}
			// Computes webListenerPort and the URI preview from the listener currently configured
			// for this port.
			setVirtualURIValue();
			fillWebListenersComboBox();
			fillHttpRequestFilterList();
			try
			{				
					string selectedErrorTemplate = portSettings.errorTemplateName;
					errorTemplateList.Items.Clear();
					int selectedErrorIndex = 0;
					// Templates are matched case-insensitively, so a stored "Error.htm" selects
					// "error.htm"; when none matches, the first template is selected.
					string[] errorFiles = config.getErrorTemplateList();
					for (int i=0;i<errorFiles.Length;i++)
					{
						errorTemplateList.Items.Add(errorFiles[i]);
						if (selectedErrorTemplate != null && (new System.Collections.CaseInsensitiveComparer()).Compare(selectedErrorTemplate, errorFiles[i]) == 0) 
						{
							selectedErrorIndex = i;
						}
					}
					if ( errorTemplateList.Items.Count > 0) 
					{
						errorTemplateList.SelectedIndex = selectedErrorIndex;
					}
			}
			catch(Exception e)
			{
				// A failure while loading templates is reported, and the rest of the form stays
				// usable.
				Util.Utility.Error(this,"There is some error in the application.",e);
			}
		}
		/// <summary>
		/// Lists every listener in the array and preselects the one recorded for this port in
		/// webListeners; a missing key reads as null, matches nothing, and leaves the first
		/// listener selected.
		/// </summary>
		private void fillWebListenersComboBox()
		{
			int i = 0;
			int selectedIndex = -1;
			foreach (FPCLib.FPCWebListener webListener in fpcArray.RuleElements.WebListeners)
			{
				WebListenersComboBox.Items.Add(webListener.Name);
				if ( webListener.Name.Trim().Equals((string)webListeners[wsdlServicePort.ID]))
				{
					selectedIndex = i;
				}
				i++;
			}
			if ( selectedIndex != -1) 
			{
				WebListenersComboBox.SelectedIndex = selectedIndex;
			} 
			else 
			{
				WebListenersComboBox.SelectedIndex = 0;
			}
		}

		private void EditPortSettings_Load(object sender, System.EventArgs e)
		{
			setPortValues();
		}
		/// <summary>
		/// Returns false if any config update reports a nonzero error code, but still runs every
		/// remaining step, so a partial save is possible.
		/// </summary>
		private bool savePortSettings()
		{
			Cursor.Current = Cursors.WaitCursor;
			bool retVal = true;
			IsaConfigError error;
			IsaWsdlPortSettings portSettings = wsdlServicePort.settings;
			portSettings.wsdlAccess = EnableWSDLAccessCheckBox.Checked;
			// Ensures a leading slash: "svc/port" becomes "/svc/port", while an empty path is left
			// empty.
			if (VirtualPathTextBox.Text.Length != 0 && (VirtualPathTextBox.Text != null && !VirtualPathTextBox.Text.Substring(0,1).Equals("/")))
			{
				VirtualPathTextBox.Text = "/" + VirtualPathTextBox.Text;
			}
			portSettings.virtualPath = VirtualPathTextBox.Text;
			portSettings.filterExpression = FilterExpressionTextBox.Text;
			portSettings.replaceExpression =ReplaceExpressionTextBox.Text;
			portSettings.publishLocation = PublishLocationTextBox.Text;
			// Reverses the load mapping: the "(none)" entry is stored as an empty ACL.
			if(ACLComboBox.Text.Trim().Equals("(none)"))
			{
				portSettings.acl = string.Empty;
			} else
			{
				portSettings.acl = ACLComboBox.Text;
			}
			
			if(errorTemplateList.SelectedIndex != -1) 
			{
				portSettings.errorTemplateName = errorTemplateList.Items[errorTemplateList.SelectedIndex].ToString();
			} 
			else 
			{
				portSettings.errorTemplateName = string.Empty;
			}
			// The firewall rule is rewritten before the config update, using the listener name
			// currently shown in the combo box.
			if(bUpdate) 
			{
				updatePublishLocationInISA(portSettings,WebListenersComboBox.Text);
			}
			// Recomputes webListenerPort, which is stored in the settings on the next line.
			setVirtualURIValue();
			portSettings.port = webListenerPort;
			error = config.updateWsdlPort(wsdlServicePort.ID,portSettings);
			if(error.errorCode != 0)
			{
				Util.Utility.Error(this,Util.Constant.Message.ConfigErrorMessages[error.errorCode],error.reason);
				retVal = false;
			}
			// The entry is removed and re-added so the map holds the chosen listener name, even
			// when the config update above failed.
			if(webListeners.Contains(wsdlServicePort.ID))
			{
				webListeners.Remove(wsdlServicePort.ID);
			}
			webListeners.Add(wsdlServicePort.ID,WebListenersComboBox.Text);
			setVirtualURIValue();

			// Only an existing entry is refreshed; the cached PortSettings gets the new settings
			// and is stored again under the same port ID.
			if((uriSettings != null) && uriSettings.Contains(wsdlServicePort.ID))
			{
				PortSettings castObject  = (PortSettings)uriSettings[wsdlServicePort.ID];
				castObject.wsdlPort.settings = portSettings;
				uriSettings.Remove(wsdlServicePort.ID);
				uriSettings.Add(wsdlServicePort.ID,castObject);
			}
			GlacialComponents.Controls.GLItem glItem =  new GlacialComponents.Controls.GLItem();
			// Pushes each row's checkbox state back to its filter, found by matching sub-item 0
			// against the filter's index field; every row is written whether or not its state
			// changed.
			foreach(GlacialComponents.Controls.GLItem item in HttpRequestFilterList.Items)
			{
				int index = 0;
				glItem = (GlacialComponents.Controls.GLItem)item;
				CheckBox useCheckBox = (CheckBox) glItem.SubItems[4].Control;
				bool isChecked = useCheckBox.Checked;
				int itemIndex = int.Parse(glItem.SubItems[0].Text);
				index =0;
				for(;index<wsdlServicePort.filters.Length;index++)
				{
					if (wsdlServicePort.filters[index].index == itemIndex )
					{
						break;
					}
				}
				IsaHttpRequestFilterSettings httpRequestFilter = wsdlServicePort.filters[index].settings;
				httpRequestFilter.enabled = isChecked;
				error = config.updateHttpFilter(wsdlServicePort.ID,itemIndex,httpRequestFilter);
				if(error.errorCode != 0)
				{
					Util.Utility.Error(this,Util.Constant.Message.ConfigErrorMessages[error.errorCode],error.reason);
					retVal = false;
				}
			}
			Cursor.Current = Cursors.Default;
			return retVal;
		}
		//updatePublishLocationInISA
		private void updatePublishLocationInISA(IsaWsdlPortSettings updatedPortSettings, string webListenerName)
		{
			string firewallPolicyGuid = Util.Utility.GetFirewallPolicyGuid(wsdlPolicy.ID,wsdlServicePort.ID);
			string firewallPolicyName = Util.Utility.GetFirewallPolicyName(firewallPolicyGuid);
			FPCLib.FPCArray fpcArray = Util.Utility.FpcArray;
			FPCLib.FPCPolicyRule firewallPolicyRule =  fpcArray.ArrayPolicy.PolicyRules.Item(firewallPolicyName);
			string newPublicName = PublishLocationTextBox.Text;
			/*Strip Publish Names Existing */
			foreach (string pName in firewallPolicyRule.WebPublishingProperties.PublicNames)
			{
				firewallPolicyRule.WebPublishingProperties.PublicNames.Remove(pName);
			}
			// A blank publish location clears the name list and publishes to all public names
			// instead.
			if (newPublicName == null || newPublicName.Trim().Length == 0 ) 
			{
				firewallPolicyRule.WebPublishingProperties.AllPublicNames =true;
			} else
			{
				firewallPolicyRule.WebPublishingProperties.AllPublicNames =false;
				firewallPolicyRule.WebPublishingProperties.PublicNames.Add(newPublicName);
			}
			/*Strip path mappings existing */
			string pMappingString = string.Empty;
			// Only the last existing mapping's internal path survives in pMappingString, and it
			// becomes the internal path of the single new mapping.
			foreach ( FPCLib.FPCPathMapping pathMapping in firewallPolicyRule.WebPublishingProperties.PathMappings)
			{
				pMappingString = pathMapping.InternalPath;
				firewallPolicyRule.WebPublishingProperties.PathMappings.Remove(pathMapping.InternalPath);
			}
			string newVirtualDir =updatedPortSettings.virtualPath;
			if (newVirtualDir.Trim().Length != 0 )
			{
				int lastIndexOfSlash = newVirtualDir.LastIndexOf('/');
				if ( lastIndexOfSlash > 0 ) 
				{
					newVirtualDir = newVirtualDir.Substring(0,lastIndexOfSlash);
				}
				else
				{
					newVirtualDir = string.Empty;
				}
			} else
			{
				newVirtualDir = string.Empty;
			}
			newVirtualDir = newVirtualDir + "/*";
			firewallPolicyRule.WebPublishingProperties.PathMappings.Add(pMappingString,false,newVirtualDir);
			firewallPolicyRule.WebPublishingProperties.SetWebListener(webListenerName);
			// Saves run from the rule outward, through the rule collection and array policy to the
			// array itself.
			firewallPolicyRule.Save(true,true);
			fpcArray.ArrayPolicy.PolicyRules.Save(true,true);
			fpcArray.ArrayPolicy.Save(true,true);
			fpcArray.Save(true,true);

			// The redirect argument is true only when the rule has no positive HTTP redirect port.
			Util.Utility.SavePolicySettings(null,firewallPolicyRule.PersistentName,string.Empty,-1,
				string.Empty,string.Empty,
				(firewallPolicyRule.Action == FPCLib.FpcPolicyRuleActions.fpcPolicyRuleActionAllow),
				firewallPolicyRule.WebPublishingProperties.AllPublicNames,
				newPublicName,-1,string.Empty,webListenerName,
				firewallPolicyRule.WebPublishingProperties.HTTPRedirectPort > 0 ? false : true,
				-1,wsdlServicePort.ID,
				wsdlServicePort.name);
		}

		/// <summary>
		/// Apply saves and keeps the dialog open regardless of the result, which errors already
		/// reported to the user.
		/// </summary>
		private void PortSettingsSaveButton_Click(object sender, System.EventArgs e)
		{
			savePortSettings();
		}

		/// <summary>
		/// OK closes only when every update succeeded, so the user can correct the values after an
		/// error.
		/// </summary>
		private void PortSettingsOKButton_Click(object sender, System.EventArgs e)
		{
			if (savePortSettings())
			{
				this.Close();
			}
		}

		private void PortSettingsCancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Builds one row per filter, with five sub-items in column order: index, name, format
		/// text, description and an enable checkbox hosted as the row control.
		/// </summary>
		private void fillHttpRequestFilterList()
		{
			GlacialComponents.Controls.GLItem HttpRequestFilterInfo =  new GlacialComponents.Controls.GLItem();
			foreach(IsaHttpRequestFilter item in wsdlServicePort.filters)
			{
				HttpRequestFilterInfo = new GlacialComponents.Controls.GLItem();
				GlacialComponents.Controls.GLSubItem[] subItems = new GlacialComponents.Controls.GLSubItem[5];
				for(int i=0; i<subItems.Length; i++)
				{
					subItems[i] = new GlacialComponents.Controls.GLSubItem();
				}
				
				subItems[0].Text = item.index.ToString();
				subItems[1].Text = item.name;
				subItems[2].Text = Util.Utility.GetFormatString(item.settings.format);
				subItems[3].Text = item.settings.description;
				CheckBox containedCheckBox = new CheckBox();
				if(item.settings.enabled)
					containedCheckBox.Checked = true;
				else
					containedCheckBox.Checked = false;
				subItems[4].Control = containedCheckBox;
				
				HttpRequestFilterInfo.SubItems.AddRange(subItems);
				HttpRequestFilterList.Items.Add(HttpRequestFilterInfo);
			}
		}
		
		/// <summary>
		/// Each selected row is deleted from config by the filter index in sub-item 0, and it
		/// leaves the list only when config reports success.
		/// </summary>
		private void deleteHttpRequestFilter()
		{
			DialogResult userChoice = MessageBox.Show("Are you sure you want to delete the selected Http Request Filter(s) ?","Delete Http Request Filter(s)",MessageBoxButtons.YesNo);
			if(userChoice == DialogResult.No)
				return;
			
			GlacialComponents.Controls.GLItem glItem = new GlacialComponents.Controls.GLItem();
			IsaConfigError error;
			foreach(GlacialComponents.Controls.GLItem item in HttpRequestFilterList.SelectedItems)
			{
				glItem = (GlacialComponents.Controls.GLItem)item;
				int index = Int32.Parse(glItem.SubItems[0].Text);
				error = config.deleteHttpFilter(wsdlServicePort.ID,index);
				if(error.errorCode != 0)
				{
					Util.Utility.Error(this,Util.Constant.Message.ConfigErrorMessages[error.errorCode],error.reason);
				}
				else
				{
					HttpRequestFilterList.Items.Remove(glItem);
					HttpRequestFilterList.Refresh();
				}
			}
		}

		private void HttpRequestDeleteMenuItem_Click(object sender, System.EventArgs e)
		{
			deleteHttpRequestFilter();
			Util.Utility.HideContextMenu(HttpRequestFilterList.ContextMenu);
		}
		
		/// <summary>
		/// After the create dialog closes, the list is rebuilt from a fresh config lookup so the
		/// new filter appears.
		/// </summary>
		private void openCreateHttpFilterScreen()
		{
			CreateHttpRequestFilter createHttpFilterFilter = new CreateHttpRequestFilter();
			createHttpFilterFilter.setPortID(wsdlServicePort.ID);
			createHttpFilterFilter.ShowDialog();
			createHttpFilterFilter.Dispose();
			HttpRequestFilterList.Items.Clear();
			setWsdlPolicy(wsdlPolicy.ID);
			setWsdlService(wsdlServiceIndex);
			setWsdlPort(wsdlServicePortIndex);
			fillHttpRequestFilterList();
		}

		private void HttpRequestCreateButton_Click(object sender, System.EventArgs e)
		{
			openCreateHttpFilterScreen();
			Util.Utility.HideContextMenu(HttpRequestFilterList.ContextMenu);
		}
		/// <summary>
		/// Must run before setWsdlService, which indexes into this policy's services; setWsdlPort
		/// in turn depends on the service.
		/// </summary>
		public void setWsdlPolicy(int i)
		{
			wsdlPolicy = config.getWsdlPolicy(i);
		}
		public void setWsdlService(int serviceIndex)
		{
			wsdlService = wsdlPolicy.services[serviceIndex];
		}
		public void setWsdlPort(int portIndex)
		{
			wsdlServicePort = wsdlService.ports[portIndex];
		}
		/// <summary>
		/// These stored keys are what setPortValues and setVirtualURIValue use to resolve the
		/// objects again.
		/// </summary>
		public void setWsdlServiceIndex(int i)
		{
			wsdlServiceIndex = i;
		}
		public void setWsdlServicePortIndex(int i)
		{
			wsdlServicePortIndex = i;
		}
		public void setWsdlPolicyID(int i)
		{
			wsdlPolicyID = i;
		}

		/// <summary>
		/// The filter to edit comes from the focused row; if no filter has that index, the dialog
		/// opens without one being set.
		/// </summary>
		private void openEditHttpFilterScreen()
		{
			EditHttpRequestFilter editHttpFilterFilter = new EditHttpRequestFilter();
			editHttpFilterFilter.setPortID(wsdlServicePort.ID);
			int httpRequestFilterID = Int32.Parse(HttpRequestFilterList.FocusedItem.SubItems[0].Text);
			foreach(IsaHttpRequestFilter httpRequestFilter in wsdlServicePort.filters)
			{
				if(httpRequestFilter.index == httpRequestFilterID)
				{
					editHttpFilterFilter.setHttpRequestFilter(httpRequestFilter);
					break;
				}
			}
			editHttpFilterFilter.ShowDialog();
			editHttpFilterFilter.Dispose();
			// The list is rebuilt from config after the dialog closes, so edits made there are
			// shown.
			HttpRequestFilterList.Items.Clear();
			setWsdlPolicy(wsdlPolicy.ID);
			setWsdlService(wsdlServiceIndex);
			setWsdlPort(wsdlServicePortIndex);
			fillHttpRequestFilterList();
			HttpRequestFilterList.Refresh();
		}

		private void HttpRequestEditDetailsMenuItem_Click(object sender, System.EventArgs e)
		{
			openEditHttpFilterScreen();
			Util.Utility.HideContextMenu(HttpRequestFilterList.ContextMenu);
		}

		private void HttpRequestFilterList_DoubleClick(object sender, System.EventArgs e)
		{
			if(HttpRequestFilterList.SelectedItems.Count>0)
			{
				openEditHttpFilterScreen();
				Util.Utility.HideContextMenu(HttpRequestFilterList.ContextMenu);
			}
		}

		/// <summary>
		/// Edit Details is offered for exactly one selected row and Delete for any selection; with
		/// nothing selected the menu is hidden.
		/// </summary>
		private void HttpRequestFilterContextMenu_Popup(object sender, System.EventArgs e)
		{
			if(HttpRequestFilterList.SelectedItems.Count>0)
			{
				if(HttpRequestFilterList.SelectedItems.Count>1)
				{
					HttpRequestEditDetailsMenuItem.Visible=false;
				}
				else
				{
					HttpRequestEditDetailsMenuItem.Visible=true;
				}
				HttpRequestDeleteMenuItem.Visible=true;
			}
			else
				Util.Utility.HideContextMenu(HttpRequestFilterContextMenu);
		}

		//This function is used to display the virtual URI value in the Port Settings screen for purpose of verification 
		private void setVirtualURIValue()
		{
			// Resolves from config again, so the preview reflects stored settings, not unsaved
			// text in the controls.
			setWsdlPolicy(wsdlPolicyID);
			setWsdlService(wsdlServiceIndex);
			setWsdlPort(wsdlServicePortIndex);
			IsaWsdlPortSettings portSettings = wsdlServicePort.settings;
			string previewText = string.Empty;
			if(bUpdate)
			{
				string firewallPolicyGuid = Util.Utility.GetFirewallPolicyGuid(wsdlPolicy.ID,wsdlServicePort.ID);
				string firewallPolicyName = Util.Utility.GetFirewallPolicyName(firewallPolicyGuid);
				FPCLib.FPCArray fpcArray = Util.Utility.FpcArray;
				FPCLib.FPCPolicyRule firewallPolicyRule =  fpcArray.ArrayPolicy.PolicyRules.Item(firewallPolicyName);
				string webListenerUsed = firewallPolicyRule.WebPublishingProperties.WebListenerUsed.Name;
				FPCLib.FPCWebListener webListenerObj = fpcArray.RuleElements.WebListeners.Item(webListenerUsed);
				// An SSL port above zero wins over the TCP port and switches the scheme to https.
				if(webListenerObj.Properties.SSLPort >0)
				{
					webListenerPort=webListenerObj.Properties.SSLPort;
					previewText = "https://";
				}
				else
				{	
					webListenerPort=webListenerObj.Properties.TCPPort;
					previewText = "http://";
				}
			}
			else
			{
				// Without a firewall update the listener comes from the WebListeners map keyed by
				// port ID, so that map must be set before the form loads.
				string portWebListenerPair = (string)webListeners[wsdlServicePort.ID];
				FPCLib.FPCArray fpcArray = Util.Utility.FpcArray;
				FPCLib.FPCWebListener webListenerObj = fpcArray.RuleElements.WebListeners.Item(portWebListenerPair);
				if(webListenerObj.Properties.SSLPort >0)
				{
					webListenerPort=webListenerObj.Properties.SSLPort;
					previewText = "https://";
				}
				else
				{	
					webListenerPort=webListenerObj.Properties.TCPPort;
					previewText = "http://";
				}
			}
			previewText = previewText+portSettings.publishLocation+":"+webListenerPort+portSettings.virtualPath;
			VirtualURIText.Text = previewText;
		}
	}
}
