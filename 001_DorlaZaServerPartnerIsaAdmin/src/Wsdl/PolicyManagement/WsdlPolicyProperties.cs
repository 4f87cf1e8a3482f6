/*
 * Implements the WSDL policy properties dialog: it loads one policy through the XWall
 * configuration client, shows its ports, operations, IDP rules, alert rules, settings and
 * documents on five tabs, and writes edits back through the same client. A caller constructs it
 * with the firewall-update flag and calls setWsdlPolicy. When that flag is false the caller also
 * supplies WebListeners before showing the form, because the Load handler fills every list from
 * wsdlPolicy and builds virtual URIs from those listeners. Rows keep array positions or
 * configuration IDs in subitems beyond the visible columns, and the save routines parse them back
 * to find the matching policy objects. Change handlers set CanApply, which enables Apply, and OK
 * and Apply then run SaveAllTabs. Delete commands write to the configuration at once, and after
 * each sub-dialog closes the form reloads the policy and rebuilds the affected list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using GlacialComponents.Controls;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
	/// <summary>
	/// Hosts five tabs in this order: Services, Global IDP Rules, Settings, Alert Rules and
	/// Documents. Each tab repeats the policy name in its own label, and OK, Cancel and Apply sit
	/// below the tabs; OK is the AcceptButton and Cancel the CancelButton.
	/// </summary>
	public class WsdlPolicyProperties : System.Windows.Forms.Form
	{
		#region Declarations
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage WSDLPolicyServices;
		private System.Windows.Forms.TabPage WSDLPolicySettings;
		private System.Windows.Forms.TabPage WSDLPolicyGlobalIDPRules;
		private System.Windows.Forms.TabPage WSDLPolicyAlertRules;
		private System.Windows.Forms.TabPage WSDLPolicyDocuments;


		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox SettingsDescriptionTextBox;
		private System.Windows.Forms.CheckBox SOAPEnvelopCheckBox;
		private System.Windows.Forms.CheckBox SOAPHeaderCheckBox;
		private System.Windows.Forms.CheckBox AdditionalSOAPHeaderCheckBox;
		private System.Windows.Forms.CheckBox SOAPBodyCheckBox;
		
		private System.Windows.Forms.CheckBox WSIValidationCheckBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label11;


		

	

		
		private System.Windows.Forms.ContextMenu idpRequestContextMenu;
		private System.Windows.Forms.ContextMenu idpResponseContextMenu;
		
		private System.Windows.Forms.MenuItem idpRequestDeleteMenuItem;
		private System.Windows.Forms.Label label14;
		
		
		
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.ListView DocumentList;
		private System.Windows.Forms.ColumnHeader wsdlDocuments;
		public System.Windows.Forms.Label ServicesPolicyName;
		public System.Windows.Forms.Label SettingsPolicyName;
		public System.Windows.Forms.Label IDPPolicyName;
		public System.Windows.Forms.Label AlertPolicyName;
		public System.Windows.Forms.Label docPolicyName;

		private System.Windows.Forms.ContextMenu ServicesContextMenu;
		

		
		private System.Windows.Forms.Button SettingsTabConfigureWSIButton;
		/// <summary>
		/// Policy being edited, loaded by setWsdlPolicy. Handlers call setWsdlPolicy again after
		/// saves and sub-dialogs, replacing this object so that lists are rebuilt from what the
		/// configuration now returns.
		/// </summary>
		private IsaWsdlPolicy wsdlPolicy;
		private IsaWsdlService[] wsdlServices;
		/// <summary>
		/// Array positions of the service and port whose operations fill WsdlOperationsList.
		/// setServicePortIndex sets them from a row's hidden subitems, and fillOperationsDataGrid,
		/// saveOperationChanges and the port and message editors read them. Both start at 0.
		/// </summary>
		private int serviceIndex;
		private int portIndex;
		/// <summary>
		/// FPC root object created in the constructor; fpcArray is the array that contains it, and
		/// saveServicesTabChanges uses that array to set and save the Enabled flag of firewall
		/// rules.
		/// </summary>
		private FPCLib.FPC fpc;
		private FPCLib.FPCArray fpcArray;
		/// <summary>
		/// Shared configuration client taken from Utility.XWConfig; every read and update of the
		/// policy, its ports, operations and rules goes through it.
		/// </summary>
		private XWallConfig config;
		private System.Windows.Forms.MenuItem idpResponseDeleteMenuItem;
		private System.Windows.Forms.ContextMenu AlertRulesContextMenu;
		private System.Windows.Forms.MenuItem AlertDeleteMenuItem;
		private System.Windows.Forms.Button AlertTabCreateButton;
		private System.Windows.Forms.Button DocumentsTabOpenButton;
		private System.Windows.Forms.MenuItem EditPortSettingsMenuItem;
		
		private System.Windows.Forms.Button IDPTabCreateButton;
		private System.Windows.Forms.MenuItem idpRequestEditDetailsMenuItem;
		private System.Windows.Forms.MenuItem AlertEditDetailsMenuItem;
		private System.Windows.Forms.MenuItem idpResponseEditDetailsMenuItem;
		private UtilityLibrary.Wizards.LineFrame lineFrame4;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;

		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private UtilityLibrary.Wizards.LineFrame lineFrame3;
		private UtilityLibrary.Wizards.LineFrame lineFrame7;
		private UtilityLibrary.Wizards.LineFrame lineFrame8;
		private UtilityLibrary.Wizards.LineFrame lineFrame13;
		private UtilityLibrary.Wizards.LineFrame lineFrame14;
		private UtilityLibrary.Wizards.LineFrame lineFrame19;
		private UtilityLibrary.Wizards.LineFrame lineFrame20;
		private UtilityLibrary.Wizards.LineFrame lineFrame23;
		private UtilityLibrary.Wizards.LineFrame lineFrame24;
		private MenuItem ShowOperationsMenuItem;
		private GlacialList WsdlServiceListView;
		private GlacialList AlertRulesList;
		private GlacialList IDPRequestList;

		private GlacialList IDPResponseList;
		private GlacialList WsdlOperationsList;
		private ContextMenu WsdlOperationsContextMenu;
		private MenuItem OperationEditInputMessage;
		private MenuItem OperationEditOutputMessage;
		private UtilityLibrary.Wizards.LineFrame lineFrame12;
		private UtilityLibrary.Wizards.LineFrame lineFrame11;
		private UtilityLibrary.Wizards.LineFrame lineFrame18;
		private UtilityLibrary.Wizards.LineFrame lineFrame17;
		private UtilityLibrary.Wizards.LineFrame lineFrame22;
		private UtilityLibrary.Wizards.LineFrame lineFrame21;

		/// <summary>
		/// Assertion array kept after the WSI Basic Profile dialog closes. It is null until that
		/// dialog has been opened, and only then does saveSettingsTabChanges replace the policy's
		/// assertions with it.
		/// </summary>
		private IsaWsiAssertion[] updatedAssertion = null;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private UtilityLibrary.Wizards.LineFrame lineFrame16;
		private UtilityLibrary.Wizards.LineFrame lineFrame15;
		private System.ComponentModel.Container components = null;
		private int ruleId;
		/// <summary>
		/// When true, virtual URIs come from the web listener of each port's existing firewall
		/// rule, and saving the Services tab also copies each port's enabled flag onto that rule.
		/// </summary>
		private bool bUpdate;
		/// <summary>
		/// Passed unchanged to EditPortSettings; this form never reads its contents.
		/// </summary>
		private System.Collections.Hashtable uriSettings = null;
		/// <summary>
		/// Backing field for CanApply; true once a change has been made since Load or the last
		/// Apply.
		/// </summary>
		private bool _canApply = false;
		/// <summary>
		/// Maps a port ID to a web listener name, for use by setVirtualURIValue when bUpdate is
		/// false. It is set through WebListeners or, if still null, built by
		/// openEditPortSettingsScreen with one entry for the chosen port.
		/// </summary>
		private System.Collections.Hashtable webListeners = null;
		#endregion
		#region Constructor n Initialization

		/*---setting and getting uri settings from create ruile form---*/
		public Hashtable URISettings
		{
			// Forwarded to EditPortSettings in openEditPortSettingsScreen; the getter returns
			// whatever was last set, null by default.
			get
			{
				return uriSettings;
			}
			set
			{
				uriSettings = value;
			}
		}
		
		/// <summary>
		/// The flag becomes bUpdate. After construction the caller must still call setWsdlPolicy,
		/// because the Load handler reads wsdlPolicy.
		/// </summary>
		public WsdlPolicyProperties(bool bFireWallPolicyUpdate)
		{
			//
			// Required for Windows Form Designer support
			//
			bUpdate = bFireWallPolicyUpdate;
			InitializeComponent();
			// fpcArray is fetched once here and reused by every save made during the form's
			// lifetime.
			fpc = new FPCLib.FPCClass();
			fpcArray = fpc.GetContainingArray();
			config = Utility.XWConfig;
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
		private void InitializeComponent()
		{
			GlacialComponents.Controls.GLColumn GLColumn1 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn2 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn3 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn4 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn5 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn6 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn7 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn8 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn9 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn10 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn11 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn12 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn13 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn14 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn15 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn16 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn GLColumn17 = new GlacialComponents.Controls.GLColumn();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.WSDLPolicyServices = new System.Windows.Forms.TabPage();
			this.WsdlOperationsList = new GlacialComponents.Controls.GlacialList();
			this.WsdlOperationsContextMenu = new System.Windows.Forms.ContextMenu();
			this.OperationEditInputMessage = new System.Windows.Forms.MenuItem();
			this.OperationEditOutputMessage = new System.Windows.Forms.MenuItem();
			this.WsdlServiceListView = new GlacialComponents.Controls.GlacialList();
			this.ServicesContextMenu = new System.Windows.Forms.ContextMenu();
			this.EditPortSettingsMenuItem = new System.Windows.Forms.MenuItem();
			this.ShowOperationsMenuItem = new System.Windows.Forms.MenuItem();
			this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame3 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame4 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.ServicesPolicyName = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.WSDLPolicyGlobalIDPRules = new System.Windows.Forms.TabPage();
			this.IDPResponseList = new GlacialComponents.Controls.GlacialList();
			this.idpResponseContextMenu = new System.Windows.Forms.ContextMenu();
			this.idpResponseDeleteMenuItem = new System.Windows.Forms.MenuItem();
			this.idpResponseEditDetailsMenuItem = new System.Windows.Forms.MenuItem();
			this.IDPRequestList = new GlacialComponents.Controls.GlacialList();
			this.idpRequestContextMenu = new System.Windows.Forms.ContextMenu();
			this.idpRequestDeleteMenuItem = new System.Windows.Forms.MenuItem();
			this.idpRequestEditDetailsMenuItem = new System.Windows.Forms.MenuItem();
			this.lineFrame15 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame16 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame13 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame14 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame11 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame12 = new UtilityLibrary.Wizards.LineFrame();
			this.IDPPolicyName = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.IDPTabCreateButton = new System.Windows.Forms.Button();
			this.WSDLPolicySettings = new System.Windows.Forms.TabPage();
			this.lineFrame7 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame8 = new UtilityLibrary.Wizards.LineFrame();
			this.SettingsTabConfigureWSIButton = new System.Windows.Forms.Button();
			this.SettingsPolicyName = new System.Windows.Forms.Label();
			this.WSIValidationCheckBox = new System.Windows.Forms.CheckBox();
			this.SOAPBodyCheckBox = new System.Windows.Forms.CheckBox();
			this.AdditionalSOAPHeaderCheckBox = new System.Windows.Forms.CheckBox();
			this.SOAPHeaderCheckBox = new System.Windows.Forms.CheckBox();
			this.SOAPEnvelopCheckBox = new System.Windows.Forms.CheckBox();
			this.SettingsDescriptionTextBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.WSDLPolicyAlertRules = new System.Windows.Forms.TabPage();
			this.AlertRulesList = new GlacialComponents.Controls.GlacialList();
			this.AlertRulesContextMenu = new System.Windows.Forms.ContextMenu();
			this.AlertDeleteMenuItem = new System.Windows.Forms.MenuItem();
			this.AlertEditDetailsMenuItem = new System.Windows.Forms.MenuItem();
			this.lineFrame19 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame20 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame17 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame18 = new UtilityLibrary.Wizards.LineFrame();
			this.AlertTabCreateButton = new System.Windows.Forms.Button();
			this.AlertPolicyName = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.WSDLPolicyDocuments = new System.Windows.Forms.TabPage();
			this.lineFrame23 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame24 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame21 = new UtilityLibrary.Wizards.LineFrame();
			this.lineFrame22 = new UtilityLibrary.Wizards.LineFrame();
			this.docPolicyName = new System.Windows.Forms.Label();
			this.DocumentsTabOpenButton = new System.Windows.Forms.Button();
			this.DocumentList = new System.Windows.Forms.ListView();
			this.wsdlDocuments = new System.Windows.Forms.ColumnHeader();
			this.label15 = new System.Windows.Forms.Label();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.WSDLPolicyServices.SuspendLayout();
			this.lineFrame2.SuspendLayout();
			this.lineFrame4.SuspendLayout();
			this.WSDLPolicyGlobalIDPRules.SuspendLayout();
			this.lineFrame15.SuspendLayout();
			this.lineFrame13.SuspendLayout();
			this.lineFrame11.SuspendLayout();
			this.WSDLPolicySettings.SuspendLayout();
			this.lineFrame7.SuspendLayout();
			this.WSDLPolicyAlertRules.SuspendLayout();
			this.lineFrame19.SuspendLayout();
			this.lineFrame17.SuspendLayout();
			this.WSDLPolicyDocuments.SuspendLayout();
			this.lineFrame23.SuspendLayout();
			this.lineFrame21.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.WSDLPolicyServices);
			this.tabControl1.Controls.Add(this.WSDLPolicyGlobalIDPRules);
			this.tabControl1.Controls.Add(this.WSDLPolicySettings);
			this.tabControl1.Controls.Add(this.WSDLPolicyAlertRules);
			this.tabControl1.Controls.Add(this.WSDLPolicyDocuments);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(560, 405);
			this.tabControl1.TabIndex = 0;
			// 
			// WSDLPolicyServices
			// 
			this.WSDLPolicyServices.Controls.Add(this.WsdlOperationsList);
			this.WSDLPolicyServices.Controls.Add(this.WsdlServiceListView);
			this.WSDLPolicyServices.Controls.Add(this.lineFrame2);
			this.WSDLPolicyServices.Controls.Add(this.lineFrame4);
			this.WSDLPolicyServices.Controls.Add(this.ServicesPolicyName);
			this.WSDLPolicyServices.Controls.Add(this.label4);
			this.WSDLPolicyServices.Location = new System.Drawing.Point(4, 22);
			this.WSDLPolicyServices.Name = "WSDLPolicyServices";
			this.WSDLPolicyServices.Size = new System.Drawing.Size(552, 379);
			this.WSDLPolicyServices.TabIndex = 0;
			this.WSDLPolicyServices.Text = "Services";
			// 
			// WsdlOperationsList
			// 
			this.WsdlOperationsList.AllowColumnResize = true;
			this.WsdlOperationsList.AllowMultiselect = false;
			this.WsdlOperationsList.AlternateBackground = System.Drawing.Color.FromArgb(((System.Byte)(225)), ((System.Byte)(225)), ((System.Byte)(225)));
			this.WsdlOperationsList.AlternatingColors = true;
			this.WsdlOperationsList.AutoHeight = true;
			this.WsdlOperationsList.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.WsdlOperationsList.BackgroundStretchToFit = true;
			GLColumn6.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn6.CheckBoxes = false;
			GLColumn6.ImageIndex = -1;
			GLColumn6.Name = "Column1";
			GLColumn6.NumericSort = false;
			GLColumn6.Text = "Name";
			GLColumn6.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn6.Width = 161;
			GLColumn7.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn7.CheckBoxes = false;
			GLColumn7.ImageIndex = -1;
			GLColumn7.Name = "Column2";
			GLColumn7.NumericSort = false;
			GLColumn7.Text = "Group";
			GLColumn7.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn7.Width = 100;
			GLColumn8.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn8.CheckBoxes = false;
			GLColumn8.ImageIndex = -1;
			GLColumn8.Name = "Column3";
			GLColumn8.NumericSort = false;
			GLColumn8.Text = "Physical URI";
			GLColumn8.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn8.Width = 227;
			GLColumn9.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn9.CheckBoxes = false;
			GLColumn9.ImageIndex = -1;
			GLColumn9.Name = "Column4";
			GLColumn9.NumericSort = false;
			GLColumn9.Text = "Status";
			GLColumn9.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn9.Width = 50;
			this.WsdlOperationsList.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {GLColumn6,
																								   GLColumn7,
																								   GLColumn8,
																								   GLColumn9});
			this.WsdlOperationsList.ContextMenu = this.WsdlOperationsContextMenu;
			this.WsdlOperationsList.ControlStyle = GlacialComponents.Controls.GLControlStyles.Full;
			this.WsdlOperationsList.FullRowSelect = true;
			this.WsdlOperationsList.GridColor = System.Drawing.Color.LightGray;
			this.WsdlOperationsList.GridLines = GlacialComponents.Controls.GLGridLines.None;
			this.WsdlOperationsList.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.None;
			this.WsdlOperationsList.GridTypes = GlacialComponents.Controls.GLGridTypes.BottomHorizontal;
			this.WsdlOperationsList.HeaderHeight = 22;
			this.WsdlOperationsList.HeaderVisible = true;
			this.WsdlOperationsList.HeaderWordWrap = false;
			this.WsdlOperationsList.HotColumnTracking = false;
			this.WsdlOperationsList.HotItemTracking = false;
			this.WsdlOperationsList.HotTrackingColor = System.Drawing.Color.LightGray;
			this.WsdlOperationsList.HoverEvents = false;
			this.WsdlOperationsList.HoverTime = 1;
			this.WsdlOperationsList.ImageList = null;
			this.WsdlOperationsList.ItemHeight = 17;
			this.WsdlOperationsList.ItemWordWrap = false;
			this.WsdlOperationsList.Location = new System.Drawing.Point(5, 184);
			this.WsdlOperationsList.Name = "WsdlOperationsList";
			this.WsdlOperationsList.Selectable = true;
			this.WsdlOperationsList.SelectedTextColor = System.Drawing.Color.White;
			this.WsdlOperationsList.SelectionColor = System.Drawing.Color.DarkBlue;
			this.WsdlOperationsList.ShowBorder = true;
			this.WsdlOperationsList.ShowFocusRect = false;
			this.WsdlOperationsList.Size = new System.Drawing.Size(542, 192);
			this.WsdlOperationsList.SortType = GlacialComponents.Controls.SortTypes.AutoDetect;
			this.WsdlOperationsList.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.WsdlOperationsList.TabIndex = 36;
			this.WsdlOperationsList.Text = "glacialList1";
			// 
			// WsdlOperationsContextMenu
			// 
			this.WsdlOperationsContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									   this.OperationEditInputMessage,
																									   this.OperationEditOutputMessage});
			this.WsdlOperationsContextMenu.Popup += new System.EventHandler(this.WsdlOperationsContextMenu_Popup);
			// 
			// OperationEditInputMessage
			// 
			this.OperationEditInputMessage.Index = 0;
			this.OperationEditInputMessage.Text = "Edit Input Message Settings";
			this.OperationEditInputMessage.Click += new System.EventHandler(this.OperationEditInputMessage_Click);
			// 
			// OperationEditOutputMessage
			// 
			this.OperationEditOutputMessage.Index = 1;
			this.OperationEditOutputMessage.Text = "Edit Output Message Settings";
			this.OperationEditOutputMessage.Click += new System.EventHandler(this.OperationEditOutputMessage_Click);
			// 
			// WsdlServiceListView
			// 
			this.WsdlServiceListView.AllowColumnResize = true;
			this.WsdlServiceListView.AllowMultiselect = false;
			this.WsdlServiceListView.AlternateBackground = System.Drawing.Color.FromArgb(((System.Byte)(225)), ((System.Byte)(225)), ((System.Byte)(225)));
			this.WsdlServiceListView.AlternatingColors = true;
			this.WsdlServiceListView.AutoHeight = true;
			this.WsdlServiceListView.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.WsdlServiceListView.BackgroundStretchToFit = true;
			GLColumn1.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn1.CheckBoxes = false;
			GLColumn1.ImageIndex = -1;
			GLColumn1.Name = "Column1";
			GLColumn1.NumericSort = false;
			GLColumn1.Text = "Service";
			GLColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn1.Width = 112;
			GLColumn2.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn2.CheckBoxes = false;
			GLColumn2.ImageIndex = -1;
			GLColumn2.Name = "Column2";
			GLColumn2.NumericSort = false;
			GLColumn2.Text = "Port";
			GLColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn2.Width = 100;
			GLColumn4.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn4.CheckBoxes = false;
			GLColumn4.ImageIndex = -1;
			GLColumn4.Name = "Column4";
			GLColumn4.NumericSort = false;
			GLColumn4.Text = "Virtual URI";
			GLColumn4.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn4.Width = 138;
			GLColumn5.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn5.CheckBoxes = false;
			GLColumn5.ImageIndex = -1;
			GLColumn5.Name = "Column5";
			GLColumn5.NumericSort = false;
			GLColumn5.Text = "Physical URI";
			GLColumn5.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn5.Width = 138;
			GLColumn3.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn3.CheckBoxes = false;
			GLColumn3.ImageIndex = -1;
			GLColumn3.Name = "Column3";
			GLColumn3.NumericSort = false;
			GLColumn3.Text = "Status";
			GLColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn3.Width = 50;
			this.WsdlServiceListView.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {GLColumn1,
																									GLColumn2,
																									GLColumn4,
																									GLColumn5,
																									GLColumn3});
			this.WsdlServiceListView.ContextMenu = this.ServicesContextMenu;
			this.WsdlServiceListView.ControlStyle = GlacialComponents.Controls.GLControlStyles.Full;
			this.WsdlServiceListView.FullRowSelect = true;
			this.WsdlServiceListView.GridColor = System.Drawing.Color.LightGray;
			this.WsdlServiceListView.GridLines = GlacialComponents.Controls.GLGridLines.Both;
			this.WsdlServiceListView.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.None;
			this.WsdlServiceListView.GridTypes = GlacialComponents.Controls.GLGridTypes.BottomHorizontal;
			this.WsdlServiceListView.HeaderHeight = 22;
			this.WsdlServiceListView.HeaderVisible = true;
			this.WsdlServiceListView.HeaderWordWrap = false;
			this.WsdlServiceListView.HotColumnTracking = false;
			this.WsdlServiceListView.HotItemTracking = false;
			this.WsdlServiceListView.HotTrackingColor = System.Drawing.Color.LightGray;
			this.WsdlServiceListView.HoverEvents = false;
			this.WsdlServiceListView.HoverTime = 1;
			this.WsdlServiceListView.ImageList = null;
			this.WsdlServiceListView.ItemHeight = 17;
			this.WsdlServiceListView.ItemWordWrap = false;
			this.WsdlServiceListView.Location = new System.Drawing.Point(5, 53);
			this.WsdlServiceListView.Name = "WsdlServiceListView";
			this.WsdlServiceListView.Selectable = true;
			this.WsdlServiceListView.SelectedTextColor = System.Drawing.Color.White;
			this.WsdlServiceListView.SelectionColor = System.Drawing.Color.DarkBlue;
			this.WsdlServiceListView.ShowBorder = true;
			this.WsdlServiceListView.ShowFocusRect = false;
			this.WsdlServiceListView.Size = new System.Drawing.Size(542, 107);
			this.WsdlServiceListView.SortType = GlacialComponents.Controls.SortTypes.AutoDetect;
			this.WsdlServiceListView.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.WsdlServiceListView.TabIndex = 35;
			this.WsdlServiceListView.Text = "glacialList1";
			this.WsdlServiceListView.Click += new System.EventHandler(this.WsdlServiceListView_Click);
			this.WsdlServiceListView.DoubleClick += new System.EventHandler(this.WsdlServiceListView_DoubleClick);
			this.WsdlServiceListView.SelectedIndexChanged += new GlacialComponents.Controls.GlacialList.ClickedEventHandler(this.WsdlServiceListView_SelectedIndexChanged);
			// 
			// ServicesContextMenu
			// 
			this.ServicesContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.EditPortSettingsMenuItem,
																								 this.ShowOperationsMenuItem});
			this.ServicesContextMenu.Popup += new System.EventHandler(this.ServicesContextMenu_Popup);
			// 
			// EditPortSettingsMenuItem
			// 
			this.EditPortSettingsMenuItem.Index = 0;
			this.EditPortSettingsMenuItem.Text = "Edit Port Settings";
			this.EditPortSettingsMenuItem.Click += new System.EventHandler(this.EditPortSettingsMenuItem_Click);
			// 
			// ShowOperationsMenuItem
			// 
			this.ShowOperationsMenuItem.Index = 1;
			this.ShowOperationsMenuItem.Text = "Show Operations";
			this.ShowOperationsMenuItem.Click += new System.EventHandler(this.ShowOperationsMenuItem_Click);
			// 
			// lineFrame2
			// 
			this.lineFrame2.Controls.Add(this.lineFrame3);
			this.lineFrame2.Location = new System.Drawing.Point(-4, 171);
			this.lineFrame2.Name = "lineFrame2";
			this.lineFrame2.Size = new System.Drawing.Size(560, 4);
			this.lineFrame2.TabIndex = 33;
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
			// lineFrame4
			// 
			this.lineFrame4.Controls.Add(this.lineFrame1);
			this.lineFrame4.Location = new System.Drawing.Point(-4, 40);
			this.lineFrame4.Name = "lineFrame4";
			this.lineFrame4.Size = new System.Drawing.Size(568, 4);
			this.lineFrame4.TabIndex = 32;
			this.lineFrame4.TabStop = false;
			this.lineFrame4.Text = "lineFrame4";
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
			// ServicesPolicyName
			// 
			this.ServicesPolicyName.AccessibleName = "ServicesPolicyName";
			this.ServicesPolicyName.BackColor = System.Drawing.SystemColors.Control;
			this.ServicesPolicyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ServicesPolicyName.Location = new System.Drawing.Point(76, 18);
			this.ServicesPolicyName.Name = "ServicesPolicyName";
			this.ServicesPolicyName.Size = new System.Drawing.Size(468, 15);
			this.ServicesPolicyName.TabIndex = 23;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(5, 18);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(71, 15);
			this.label4.TabIndex = 3;
			this.label4.Text = "Policy Name:";
			// 
			// WSDLPolicyGlobalIDPRules
			// 
			this.WSDLPolicyGlobalIDPRules.Controls.Add(this.IDPResponseList);
			this.WSDLPolicyGlobalIDPRules.Controls.Add(this.IDPRequestList);
			this.WSDLPolicyGlobalIDPRules.Controls.Add(this.lineFrame15);
			this.WSDLPolicyGlobalIDPRules.Controls.Add(this.lineFrame13);
			this.WSDLPolicyGlobalIDPRules.Controls.Add(this.lineFrame11);
			this.WSDLPolicyGlobalIDPRules.Controls.Add(this.IDPPolicyName);
			this.WSDLPolicyGlobalIDPRules.Controls.Add(this.label11);
			this.WSDLPolicyGlobalIDPRules.Controls.Add(this.IDPTabCreateButton);
			this.WSDLPolicyGlobalIDPRules.Location = new System.Drawing.Point(4, 22);
			this.WSDLPolicyGlobalIDPRules.Name = "WSDLPolicyGlobalIDPRules";
			this.WSDLPolicyGlobalIDPRules.Size = new System.Drawing.Size(552, 379);
			this.WSDLPolicyGlobalIDPRules.TabIndex = 2;
			this.WSDLPolicyGlobalIDPRules.Text = "Global IDP Rules";
			// 
			// IDPResponseList
			// 
			this.IDPResponseList.AllowColumnResize = true;
			this.IDPResponseList.AllowMultiselect = true;
			this.IDPResponseList.AlternateBackground = System.Drawing.Color.FromArgb(((System.Byte)(225)), ((System.Byte)(225)), ((System.Byte)(225)));
			this.IDPResponseList.AlternatingColors = true;
			this.IDPResponseList.AutoHeight = true;
			this.IDPResponseList.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.IDPResponseList.BackgroundStretchToFit = true;
			GLColumn10.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn10.CheckBoxes = false;
			GLColumn10.ImageIndex = -1;
			GLColumn10.Name = "Column1";
			GLColumn10.NumericSort = false;
			GLColumn10.Text = "Response IDP Rule";
			GLColumn10.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn10.Width = 173;
			GLColumn11.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn11.CheckBoxes = false;
			GLColumn11.ImageIndex = -1;
			GLColumn11.Name = "Column2";
			GLColumn11.NumericSort = false;
			GLColumn11.Text = "Detection Criteria";
			GLColumn11.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn11.Width = 315;
			GLColumn12.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn12.CheckBoxes = false;
			GLColumn12.ImageIndex = -1;
			GLColumn12.Name = "Column3";
			GLColumn12.NumericSort = false;
			GLColumn12.Text = "Status";
			GLColumn12.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn12.Width = 50;
			this.IDPResponseList.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {GLColumn10,
																								GLColumn11,
																								GLColumn12});
			this.IDPResponseList.ContextMenu = this.idpResponseContextMenu;
			this.IDPResponseList.ControlStyle = GlacialComponents.Controls.GLControlStyles.Full;
			this.IDPResponseList.FullRowSelect = true;
			this.IDPResponseList.GridColor = System.Drawing.Color.LightGray;
			this.IDPResponseList.GridLines = GlacialComponents.Controls.GLGridLines.None;
			this.IDPResponseList.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.None;
			this.IDPResponseList.GridTypes = GlacialComponents.Controls.GLGridTypes.BottomHorizontal;
			this.IDPResponseList.HeaderHeight = 22;
			this.IDPResponseList.HeaderVisible = true;
			this.IDPResponseList.HeaderWordWrap = false;
			this.IDPResponseList.HotColumnTracking = false;
			this.IDPResponseList.HotItemTracking = false;
			this.IDPResponseList.HotTrackingColor = System.Drawing.Color.LightGray;
			this.IDPResponseList.HoverEvents = false;
			this.IDPResponseList.HoverTime = 1;
			this.IDPResponseList.ImageList = null;
			this.IDPResponseList.ItemHeight = 17;
			this.IDPResponseList.ItemWordWrap = false;
			this.IDPResponseList.Location = new System.Drawing.Point(5, 208);
			this.IDPResponseList.Name = "IDPResponseList";
			this.IDPResponseList.Selectable = true;
			this.IDPResponseList.SelectedTextColor = System.Drawing.Color.White;
			this.IDPResponseList.SelectionColor = System.Drawing.Color.DarkBlue;
			this.IDPResponseList.ShowBorder = true;
			this.IDPResponseList.ShowFocusRect = false;
			this.IDPResponseList.Size = new System.Drawing.Size(542, 128);
			this.IDPResponseList.SortType = GlacialComponents.Controls.SortTypes.AutoDetect;
			this.IDPResponseList.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.IDPResponseList.TabIndex = 44;
			this.IDPResponseList.Text = "glacialList1";
			this.IDPResponseList.DoubleClick += new System.EventHandler(this.IDPResponseList_DoubleClick);
			// 
			// idpResponseContextMenu
			// 
			this.idpResponseContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									this.idpResponseDeleteMenuItem,
																									this.idpResponseEditDetailsMenuItem});
			this.idpResponseContextMenu.Popup += new System.EventHandler(this.idpResponseContextMenu_Popup);
			// 
			// idpResponseDeleteMenuItem
			// 
			this.idpResponseDeleteMenuItem.Index = 0;
			this.idpResponseDeleteMenuItem.Text = "Delete";
			this.idpResponseDeleteMenuItem.Click += new System.EventHandler(this.idpResponseDeleteMenuItem_Click);
			// 
			// idpResponseEditDetailsMenuItem
			// 
			this.idpResponseEditDetailsMenuItem.Index = 1;
			this.idpResponseEditDetailsMenuItem.Text = "Edit Details";
			this.idpResponseEditDetailsMenuItem.Click += new System.EventHandler(this.idpResponseEditDetailsMenuItem_Click);
			// 
			// IDPRequestList
			// 
			this.IDPRequestList.AllowColumnResize = true;
			this.IDPRequestList.AllowMultiselect = true;
			this.IDPRequestList.AlternateBackground = System.Drawing.Color.FromArgb(((System.Byte)(225)), ((System.Byte)(225)), ((System.Byte)(225)));
			this.IDPRequestList.AlternatingColors = true;
			this.IDPRequestList.AutoHeight = true;
			this.IDPRequestList.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.IDPRequestList.BackgroundStretchToFit = true;
			GLColumn13.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn13.CheckBoxes = false;
			GLColumn13.ImageIndex = -1;
			GLColumn13.Name = "Column1";
			GLColumn13.NumericSort = false;
			GLColumn13.Text = "Request IDP Rule";
			GLColumn13.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn13.Width = 173;
			GLColumn14.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn14.CheckBoxes = false;
			GLColumn14.ImageIndex = -1;
			GLColumn14.Name = "Column2";
			GLColumn14.NumericSort = false;
			GLColumn14.Text = "Detection Criteria";
			GLColumn14.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn14.Width = 315;
			GLColumn15.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn15.CheckBoxes = false;
			GLColumn15.ImageIndex = -1;
			GLColumn15.Name = "Column3";
			GLColumn15.NumericSort = false;
			GLColumn15.Text = "Status";
			GLColumn15.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn15.Width = 50;
			this.IDPRequestList.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {GLColumn13,
																							   GLColumn14,
																							   GLColumn15});
			this.IDPRequestList.ContextMenu = this.idpRequestContextMenu;
			this.IDPRequestList.ControlStyle = GlacialComponents.Controls.GLControlStyles.Full;
			this.IDPRequestList.FullRowSelect = true;
			this.IDPRequestList.GridColor = System.Drawing.Color.LightGray;
			this.IDPRequestList.GridLines = GlacialComponents.Controls.GLGridLines.None;
			this.IDPRequestList.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.None;
			this.IDPRequestList.GridTypes = GlacialComponents.Controls.GLGridTypes.BottomHorizontal;
			this.IDPRequestList.HeaderHeight = 22;
			this.IDPRequestList.HeaderVisible = true;
			this.IDPRequestList.HeaderWordWrap = false;
			this.IDPRequestList.HotColumnTracking = false;
			this.IDPRequestList.HotItemTracking = false;
			this.IDPRequestList.HotTrackingColor = System.Drawing.Color.LightGray;
			this.IDPRequestList.HoverEvents = false;
			this.IDPRequestList.HoverTime = 1;
			this.IDPRequestList.ImageList = null;
			this.IDPRequestList.ItemHeight = 17;
			this.IDPRequestList.ItemWordWrap = false;
			this.IDPRequestList.Location = new System.Drawing.Point(5, 53);
			this.IDPRequestList.Name = "IDPRequestList";
			this.IDPRequestList.Selectable = true;
			this.IDPRequestList.SelectedTextColor = System.Drawing.Color.White;
			this.IDPRequestList.SelectionColor = System.Drawing.Color.DarkBlue;
			this.IDPRequestList.ShowBorder = true;
			this.IDPRequestList.ShowFocusRect = false;
			this.IDPRequestList.Size = new System.Drawing.Size(542, 131);
			this.IDPRequestList.SortType = GlacialComponents.Controls.SortTypes.AutoDetect;
			this.IDPRequestList.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.IDPRequestList.TabIndex = 38;
			this.IDPRequestList.Text = "glacialList1";
			this.IDPRequestList.DoubleClick += new System.EventHandler(this.IDPRequestList_DoubleClick);
			// 
			// idpRequestContextMenu
			// 
			this.idpRequestContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.idpRequestDeleteMenuItem,
																								   this.idpRequestEditDetailsMenuItem});
			this.idpRequestContextMenu.Popup += new System.EventHandler(this.idpRequestContextMenu_Popup);
			// 
			// idpRequestDeleteMenuItem
			// 
			this.idpRequestDeleteMenuItem.Index = 0;
			this.idpRequestDeleteMenuItem.Text = "Delete";
			this.idpRequestDeleteMenuItem.Click += new System.EventHandler(this.idpRequestDeleteMenuItem_Click);
			// 
			// idpRequestEditDetailsMenuItem
			// 
			this.idpRequestEditDetailsMenuItem.Index = 1;
			this.idpRequestEditDetailsMenuItem.Text = "Edit Details";
			this.idpRequestEditDetailsMenuItem.Click += new System.EventHandler(this.idpRequestEditDetailsMenuItem_Click);
			// 
			// lineFrame15
			// 
			this.lineFrame15.Controls.Add(this.lineFrame16);
			this.lineFrame15.Location = new System.Drawing.Point(-12, 345);
			this.lineFrame15.Name = "lineFrame15";
			this.lineFrame15.Size = new System.Drawing.Size(580, 4);
			this.lineFrame15.TabIndex = 37;
			this.lineFrame15.TabStop = false;
			this.lineFrame15.Text = "lineFrame15";
			// 
			// lineFrame16
			// 
			this.lineFrame16.Location = new System.Drawing.Point(0, 56);
			this.lineFrame16.Name = "lineFrame16";
			this.lineFrame16.Size = new System.Drawing.Size(456, 4);
			this.lineFrame16.TabIndex = 17;
			this.lineFrame16.TabStop = false;
			this.lineFrame16.Text = "lineFrame1";
			// 
			// lineFrame13
			// 
			this.lineFrame13.Controls.Add(this.lineFrame14);
			this.lineFrame13.Location = new System.Drawing.Point(-4, 196);
			this.lineFrame13.Name = "lineFrame13";
			this.lineFrame13.Size = new System.Drawing.Size(560, 4);
			this.lineFrame13.TabIndex = 36;
			this.lineFrame13.TabStop = false;
			this.lineFrame13.Text = "lineFrame13";
			// 
			// lineFrame14
			// 
			this.lineFrame14.Location = new System.Drawing.Point(0, 56);
			this.lineFrame14.Name = "lineFrame14";
			this.lineFrame14.Size = new System.Drawing.Size(456, 4);
			this.lineFrame14.TabIndex = 17;
			this.lineFrame14.TabStop = false;
			this.lineFrame14.Text = "lineFrame1";
			// 
			// lineFrame11
			// 
			this.lineFrame11.Controls.Add(this.lineFrame12);
			this.lineFrame11.Location = new System.Drawing.Point(4, 40);
			this.lineFrame11.Name = "lineFrame11";
			this.lineFrame11.Size = new System.Drawing.Size(544, 4);
			this.lineFrame11.TabIndex = 35;
			this.lineFrame11.TabStop = false;
			this.lineFrame11.Text = "lineFrame11";
			// 
			// lineFrame12
			// 
			this.lineFrame12.Location = new System.Drawing.Point(0, 56);
			this.lineFrame12.Name = "lineFrame12";
			this.lineFrame12.Size = new System.Drawing.Size(456, 4);
			this.lineFrame12.TabIndex = 17;
			this.lineFrame12.TabStop = false;
			this.lineFrame12.Text = "lineFrame1";
			// 
			// IDPPolicyName
			// 
			this.IDPPolicyName.AccessibleName = "IDPPolicyName";
			this.IDPPolicyName.BackColor = System.Drawing.SystemColors.Control;
			this.IDPPolicyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.IDPPolicyName.Location = new System.Drawing.Point(76, 18);
			this.IDPPolicyName.Name = "IDPPolicyName";
			this.IDPPolicyName.Size = new System.Drawing.Size(468, 15);
			this.IDPPolicyName.TabIndex = 25;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(5, 18);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(71, 15);
			this.label11.TabIndex = 20;
			this.label11.Text = "Policy Name:";
			// 
			// IDPTabCreateButton
			// 
			this.IDPTabCreateButton.Location = new System.Drawing.Point(8, 352);
			this.IDPTabCreateButton.Name = "IDPTabCreateButton";
			this.IDPTabCreateButton.Size = new System.Drawing.Size(104, 24);
			this.IDPTabCreateButton.TabIndex = 16;
			this.IDPTabCreateButton.Text = "Create New";
			this.IDPTabCreateButton.Click += new System.EventHandler(this.IDPTabCreateButton_Click);
			// 
			// WSDLPolicySettings
			// 
			this.WSDLPolicySettings.Controls.Add(this.lineFrame7);
			this.WSDLPolicySettings.Controls.Add(this.SettingsTabConfigureWSIButton);
			this.WSDLPolicySettings.Controls.Add(this.SettingsPolicyName);
			this.WSDLPolicySettings.Controls.Add(this.WSIValidationCheckBox);
			this.WSDLPolicySettings.Controls.Add(this.SOAPBodyCheckBox);
			this.WSDLPolicySettings.Controls.Add(this.AdditionalSOAPHeaderCheckBox);
			this.WSDLPolicySettings.Controls.Add(this.SOAPHeaderCheckBox);
			this.WSDLPolicySettings.Controls.Add(this.SOAPEnvelopCheckBox);
			this.WSDLPolicySettings.Controls.Add(this.SettingsDescriptionTextBox);
			this.WSDLPolicySettings.Controls.Add(this.label7);
			this.WSDLPolicySettings.Controls.Add(this.label3);
			this.WSDLPolicySettings.Location = new System.Drawing.Point(4, 22);
			this.WSDLPolicySettings.Name = "WSDLPolicySettings";
			this.WSDLPolicySettings.Size = new System.Drawing.Size(552, 379);
			this.WSDLPolicySettings.TabIndex = 1;
			this.WSDLPolicySettings.Text = "Settings";
			// 
			// lineFrame7
			// 
			this.lineFrame7.Controls.Add(this.lineFrame8);
			this.lineFrame7.Location = new System.Drawing.Point(4, 40);
			this.lineFrame7.Name = "lineFrame7";
			this.lineFrame7.Size = new System.Drawing.Size(544, 4);
			this.lineFrame7.TabIndex = 34;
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
			// SettingsTabConfigureWSIButton
			// 
			this.SettingsTabConfigureWSIButton.Location = new System.Drawing.Point(248, 153);
			this.SettingsTabConfigureWSIButton.Name = "SettingsTabConfigureWSIButton";
			this.SettingsTabConfigureWSIButton.Size = new System.Drawing.Size(222, 24);
			this.SettingsTabConfigureWSIButton.TabIndex = 25;
			this.SettingsTabConfigureWSIButton.Text = "&Configure WSI Basic Profile...";
			this.SettingsTabConfigureWSIButton.Click += new System.EventHandler(this.SettingsTabConfigureWSIButton_Click);
			// 
			// SettingsPolicyName
			// 
			this.SettingsPolicyName.AccessibleName = "SettingsPolicyName";
			this.SettingsPolicyName.BackColor = System.Drawing.SystemColors.Control;
			this.SettingsPolicyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SettingsPolicyName.Location = new System.Drawing.Point(76, 18);
			this.SettingsPolicyName.Name = "SettingsPolicyName";
			this.SettingsPolicyName.Size = new System.Drawing.Size(468, 15);
			this.SettingsPolicyName.TabIndex = 24;
			// 
			// WSIValidationCheckBox
			// 
			this.WSIValidationCheckBox.Location = new System.Drawing.Point(5, 157);
			this.WSIValidationCheckBox.Name = "WSIValidationCheckBox";
			this.WSIValidationCheckBox.Size = new System.Drawing.Size(237, 16);
			this.WSIValidationCheckBox.TabIndex = 14;
			this.WSIValidationCheckBox.Text = "Validate message using WSI Basic Profile";
			this.WSIValidationCheckBox.CheckedChanged += new System.EventHandler(this.WSIValidationCheckBox_CheckedChanged);
			// 
			// SOAPBodyCheckBox
			// 
			this.SOAPBodyCheckBox.Location = new System.Drawing.Point(5, 136);
			this.SOAPBodyCheckBox.Name = "SOAPBodyCheckBox";
			this.SOAPBodyCheckBox.Size = new System.Drawing.Size(237, 16);
			this.SOAPBodyCheckBox.TabIndex = 13;
			this.SOAPBodyCheckBox.Text = "Validate SOAP body from WSDL Schema";
			this.SOAPBodyCheckBox.CheckedChanged += new System.EventHandler(this.SOAPBodyCheckBox_CheckedChanged);
			// 
			// AdditionalSOAPHeaderCheckBox
			// 
			this.AdditionalSOAPHeaderCheckBox.Location = new System.Drawing.Point(5, 115);
			this.AdditionalSOAPHeaderCheckBox.Name = "AdditionalSOAPHeaderCheckBox";
			this.AdditionalSOAPHeaderCheckBox.Size = new System.Drawing.Size(237, 16);
			this.AdditionalSOAPHeaderCheckBox.TabIndex = 12;
			this.AdditionalSOAPHeaderCheckBox.Text = "Allow Additional SOAP Headers";
			this.AdditionalSOAPHeaderCheckBox.CheckedChanged += new System.EventHandler(this.AdditionalSOAPHeaderCheckBox_CheckedChanged);
			// 
			// SOAPHeaderCheckBox
			// 
			this.SOAPHeaderCheckBox.Location = new System.Drawing.Point(5, 94);
			this.SOAPHeaderCheckBox.Name = "SOAPHeaderCheckBox";
			this.SOAPHeaderCheckBox.Size = new System.Drawing.Size(237, 16);
			this.SOAPHeaderCheckBox.TabIndex = 11;
			this.SOAPHeaderCheckBox.Text = "Validate SOAP Headers Defined in WSDL";
			this.SOAPHeaderCheckBox.CheckedChanged += new System.EventHandler(this.SOAPHeaderCheckBox_CheckedChanged);
			// 
			// SOAPEnvelopCheckBox
			// 
			this.SOAPEnvelopCheckBox.Location = new System.Drawing.Point(5, 73);
			this.SOAPEnvelopCheckBox.Name = "SOAPEnvelopCheckBox";
			this.SOAPEnvelopCheckBox.Size = new System.Drawing.Size(160, 16);
			this.SOAPEnvelopCheckBox.TabIndex = 10;
			this.SOAPEnvelopCheckBox.Text = "Validate SOAP Envelope";
			this.SOAPEnvelopCheckBox.CheckedChanged += new System.EventHandler(this.SOAPEnvelopCheckBox_CheckedChanged);
			// 
			// SettingsDescriptionTextBox
			// 
			this.SettingsDescriptionTextBox.Location = new System.Drawing.Point(87, 50);
			this.SettingsDescriptionTextBox.Name = "SettingsDescriptionTextBox";
			this.SettingsDescriptionTextBox.Size = new System.Drawing.Size(233, 20);
			this.SettingsDescriptionTextBox.TabIndex = 9;
			this.SettingsDescriptionTextBox.Text = "";
			this.SettingsDescriptionTextBox.TextChanged += new System.EventHandler(this.SettingsDescriptionTextBox_TextChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(5, 53);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(96, 15);
			this.label7.TabIndex = 6;
			this.label7.Text = "Description:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(5, 18);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(71, 15);
			this.label3.TabIndex = 2;
			this.label3.Text = "Policy Name:";
			// 
			// WSDLPolicyAlertRules
			// 
			this.WSDLPolicyAlertRules.Controls.Add(this.AlertRulesList);
			this.WSDLPolicyAlertRules.Controls.Add(this.lineFrame19);
			this.WSDLPolicyAlertRules.Controls.Add(this.lineFrame17);
			this.WSDLPolicyAlertRules.Controls.Add(this.AlertTabCreateButton);
			this.WSDLPolicyAlertRules.Controls.Add(this.AlertPolicyName);
			this.WSDLPolicyAlertRules.Controls.Add(this.label14);
			this.WSDLPolicyAlertRules.Location = new System.Drawing.Point(4, 22);
			this.WSDLPolicyAlertRules.Name = "WSDLPolicyAlertRules";
			this.WSDLPolicyAlertRules.Size = new System.Drawing.Size(552, 379);
			this.WSDLPolicyAlertRules.TabIndex = 3;
			this.WSDLPolicyAlertRules.Text = "Alert Rules";
			// 
			// AlertRulesList
			// 
			this.AlertRulesList.AllowColumnResize = true;
			this.AlertRulesList.AllowMultiselect = true;
			this.AlertRulesList.AlternateBackground = System.Drawing.Color.FromArgb(((System.Byte)(225)), ((System.Byte)(225)), ((System.Byte)(225)));
			this.AlertRulesList.AlternatingColors = true;
			this.AlertRulesList.AutoHeight = true;
			this.AlertRulesList.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.AlertRulesList.BackgroundStretchToFit = true;
			GLColumn16.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn16.CheckBoxes = false;
			GLColumn16.ImageIndex = -1;
			GLColumn16.Name = "Column1";
			GLColumn16.NumericSort = false;
			GLColumn16.Text = "Alert Rule";
			GLColumn16.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn16.Width = 478;
			GLColumn17.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			GLColumn17.CheckBoxes = false;
			GLColumn17.ImageIndex = -1;
			GLColumn17.Name = "Column3";
			GLColumn17.NumericSort = false;
			GLColumn17.Text = "Status";
			GLColumn17.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			GLColumn17.Width = 60;
			this.AlertRulesList.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {GLColumn16,
																							   GLColumn17});
			this.AlertRulesList.ContextMenu = this.AlertRulesContextMenu;
			this.AlertRulesList.ControlStyle = GlacialComponents.Controls.GLControlStyles.Full;
			this.AlertRulesList.FullRowSelect = true;
			this.AlertRulesList.GridColor = System.Drawing.Color.LightGray;
			this.AlertRulesList.GridLines = GlacialComponents.Controls.GLGridLines.Both;
			this.AlertRulesList.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.None;
			this.AlertRulesList.GridTypes = GlacialComponents.Controls.GLGridTypes.BottomHorizontal;
			this.AlertRulesList.HeaderHeight = 22;
			this.AlertRulesList.HeaderVisible = true;
			this.AlertRulesList.HeaderWordWrap = false;
			this.AlertRulesList.HotColumnTracking = false;
			this.AlertRulesList.HotItemTracking = false;
			this.AlertRulesList.HotTrackingColor = System.Drawing.Color.LightGray;
			this.AlertRulesList.HoverEvents = false;
			this.AlertRulesList.HoverTime = 1;
			this.AlertRulesList.ImageList = null;
			this.AlertRulesList.ItemHeight = 17;
			this.AlertRulesList.ItemWordWrap = true;
			this.AlertRulesList.Location = new System.Drawing.Point(5, 53);
			this.AlertRulesList.Name = "AlertRulesList";
			this.AlertRulesList.Selectable = true;
			this.AlertRulesList.SelectedTextColor = System.Drawing.Color.White;
			this.AlertRulesList.SelectionColor = System.Drawing.Color.DarkBlue;
			this.AlertRulesList.ShowBorder = true;
			this.AlertRulesList.ShowFocusRect = false;
			this.AlertRulesList.Size = new System.Drawing.Size(542, 283);
			this.AlertRulesList.SortType = GlacialComponents.Controls.SortTypes.AutoDetect;
			this.AlertRulesList.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.AlertRulesList.TabIndex = 37;
			this.AlertRulesList.Text = "glacialList1";
			this.AlertRulesList.DoubleClick += new System.EventHandler(this.AlertRulesList_DoubleClick);
			// 
			// AlertRulesContextMenu
			// 
			this.AlertRulesContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.AlertDeleteMenuItem,
																								   this.AlertEditDetailsMenuItem});
			this.AlertRulesContextMenu.Popup += new System.EventHandler(this.AlertRulesContextMenu_Popup);
			// 
			// AlertDeleteMenuItem
			// 
			this.AlertDeleteMenuItem.Index = 0;
			this.AlertDeleteMenuItem.Text = "Delete";
			this.AlertDeleteMenuItem.Click += new System.EventHandler(this.AlertDeleteMenuItem_Click);
			// 
			// AlertEditDetailsMenuItem
			// 
			this.AlertEditDetailsMenuItem.Index = 1;
			this.AlertEditDetailsMenuItem.Text = "Edit Details";
			this.AlertEditDetailsMenuItem.Click += new System.EventHandler(this.AlertEditDetailsMenuItem_Click);
			// 
			// lineFrame19
			// 
			this.lineFrame19.Controls.Add(this.lineFrame20);
			this.lineFrame19.Location = new System.Drawing.Point(-12, 345);
			this.lineFrame19.Name = "lineFrame19";
			this.lineFrame19.Size = new System.Drawing.Size(580, 4);
			this.lineFrame19.TabIndex = 36;
			this.lineFrame19.TabStop = false;
			this.lineFrame19.Text = "lineFrame19";
			// 
			// lineFrame20
			// 
			this.lineFrame20.Location = new System.Drawing.Point(0, 56);
			this.lineFrame20.Name = "lineFrame20";
			this.lineFrame20.Size = new System.Drawing.Size(456, 4);
			this.lineFrame20.TabIndex = 17;
			this.lineFrame20.TabStop = false;
			this.lineFrame20.Text = "lineFrame1";
			// 
			// lineFrame17
			// 
			this.lineFrame17.Controls.Add(this.lineFrame18);
			this.lineFrame17.Location = new System.Drawing.Point(4, 40);
			this.lineFrame17.Name = "lineFrame17";
			this.lineFrame17.Size = new System.Drawing.Size(544, 4);
			this.lineFrame17.TabIndex = 35;
			this.lineFrame17.TabStop = false;
			this.lineFrame17.Text = "lineFrame17";
			// 
			// lineFrame18
			// 
			this.lineFrame18.Location = new System.Drawing.Point(0, 56);
			this.lineFrame18.Name = "lineFrame18";
			this.lineFrame18.Size = new System.Drawing.Size(456, 4);
			this.lineFrame18.TabIndex = 17;
			this.lineFrame18.TabStop = false;
			this.lineFrame18.Text = "lineFrame1";
			// 
			// AlertTabCreateButton
			// 
			this.AlertTabCreateButton.Location = new System.Drawing.Point(8, 352);
			this.AlertTabCreateButton.Name = "AlertTabCreateButton";
			this.AlertTabCreateButton.Size = new System.Drawing.Size(104, 24);
			this.AlertTabCreateButton.TabIndex = 28;
			this.AlertTabCreateButton.Text = "Create New";
			this.AlertTabCreateButton.Click += new System.EventHandler(this.AlertTabCreateButton_Click);
			// 
			// AlertPolicyName
			// 
			this.AlertPolicyName.AccessibleName = "AlertPolicyName";
			this.AlertPolicyName.BackColor = System.Drawing.SystemColors.Control;
			this.AlertPolicyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AlertPolicyName.Location = new System.Drawing.Point(76, 18);
			this.AlertPolicyName.Name = "AlertPolicyName";
			this.AlertPolicyName.Size = new System.Drawing.Size(468, 15);
			this.AlertPolicyName.TabIndex = 27;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(5, 18);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(71, 15);
			this.label14.TabIndex = 21;
			this.label14.Text = "Policy Name:";
			// 
			// WSDLPolicyDocuments
			// 
			this.WSDLPolicyDocuments.Controls.Add(this.lineFrame23);
			this.WSDLPolicyDocuments.Controls.Add(this.lineFrame21);
			this.WSDLPolicyDocuments.Controls.Add(this.docPolicyName);
			this.WSDLPolicyDocuments.Controls.Add(this.DocumentsTabOpenButton);
			this.WSDLPolicyDocuments.Controls.Add(this.DocumentList);
			this.WSDLPolicyDocuments.Controls.Add(this.label15);
			this.WSDLPolicyDocuments.Location = new System.Drawing.Point(4, 22);
			this.WSDLPolicyDocuments.Name = "WSDLPolicyDocuments";
			this.WSDLPolicyDocuments.Size = new System.Drawing.Size(552, 379);
			this.WSDLPolicyDocuments.TabIndex = 4;
			this.WSDLPolicyDocuments.Text = "Documents";
			// 
			// lineFrame23
			// 
			this.lineFrame23.Controls.Add(this.lineFrame24);
			this.lineFrame23.Location = new System.Drawing.Point(-4, 345);
			this.lineFrame23.Name = "lineFrame23";
			this.lineFrame23.Size = new System.Drawing.Size(572, 4);
			this.lineFrame23.TabIndex = 36;
			this.lineFrame23.TabStop = false;
			this.lineFrame23.Text = "lineFrame23";
			// 
			// lineFrame24
			// 
			this.lineFrame24.Location = new System.Drawing.Point(0, 56);
			this.lineFrame24.Name = "lineFrame24";
			this.lineFrame24.Size = new System.Drawing.Size(456, 4);
			this.lineFrame24.TabIndex = 17;
			this.lineFrame24.TabStop = false;
			this.lineFrame24.Text = "lineFrame1";
			// 
			// lineFrame21
			// 
			this.lineFrame21.Controls.Add(this.lineFrame22);
			this.lineFrame21.Location = new System.Drawing.Point(4, 40);
			this.lineFrame21.Name = "lineFrame21";
			this.lineFrame21.Size = new System.Drawing.Size(544, 4);
			this.lineFrame21.TabIndex = 35;
			this.lineFrame21.TabStop = false;
			this.lineFrame21.Text = "lineFrame21";
			// 
			// lineFrame22
			// 
			this.lineFrame22.Location = new System.Drawing.Point(0, 56);
			this.lineFrame22.Name = "lineFrame22";
			this.lineFrame22.Size = new System.Drawing.Size(456, 4);
			this.lineFrame22.TabIndex = 17;
			this.lineFrame22.TabStop = false;
			this.lineFrame22.Text = "lineFrame1";
			// 
			// docPolicyName
			// 
			this.docPolicyName.AccessibleName = "docPolicyName";
			this.docPolicyName.BackColor = System.Drawing.SystemColors.Control;
			this.docPolicyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.docPolicyName.Location = new System.Drawing.Point(76, 18);
			this.docPolicyName.Name = "docPolicyName";
			this.docPolicyName.Size = new System.Drawing.Size(468, 15);
			this.docPolicyName.TabIndex = 28;
			// 
			// DocumentsTabOpenButton
			// 
			this.DocumentsTabOpenButton.Location = new System.Drawing.Point(8, 352);
			this.DocumentsTabOpenButton.Name = "DocumentsTabOpenButton";
			this.DocumentsTabOpenButton.Size = new System.Drawing.Size(104, 24);
			this.DocumentsTabOpenButton.TabIndex = 26;
			this.DocumentsTabOpenButton.Text = "Open";
			this.DocumentsTabOpenButton.Click += new System.EventHandler(this.DocumentsTabOpenButton_Click);
			// 
			// DocumentList
			// 
			this.DocumentList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.wsdlDocuments});
			this.DocumentList.FullRowSelect = true;
			this.DocumentList.Location = new System.Drawing.Point(5, 53);
			this.DocumentList.MultiSelect = false;
			this.DocumentList.Name = "DocumentList";
			this.DocumentList.Size = new System.Drawing.Size(542, 283);
			this.DocumentList.TabIndex = 25;
			this.DocumentList.View = System.Windows.Forms.View.Details;
			this.DocumentList.DoubleClick += new System.EventHandler(this.DocumentList_DoubleClick);
			// 
			// wsdlDocuments
			// 
			this.wsdlDocuments.Text = "WSDL Documents";
			this.wsdlDocuments.Width = 538;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(5, 18);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(71, 15);
			this.label15.TabIndex = 24;
			this.label15.Text = "Policy Name:";
			// 
			// btnApply
			// 
			this.btnApply.Enabled = false;
			this.btnApply.Location = new System.Drawing.Point(476, 412);
			this.btnApply.Name = "btnApply";
			this.btnApply.TabIndex = 1;
			this.btnApply.Text = "Apply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(390, 412);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(304, 412);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// WsdlPolicyProperties
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(560, 443);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WsdlPolicyProperties";
			this.ShowInTaskbar = false;
			this.Text = "WSDL Policy Properties";
			this.Load += new System.EventHandler(this.WsdlPolicyProperties_Load);
			this.tabControl1.ResumeLayout(false);
			this.WSDLPolicyServices.ResumeLayout(false);
			this.lineFrame2.ResumeLayout(false);
			this.lineFrame4.ResumeLayout(false);
			this.WSDLPolicyGlobalIDPRules.ResumeLayout(false);
			this.lineFrame15.ResumeLayout(false);
			this.lineFrame13.ResumeLayout(false);
			this.lineFrame11.ResumeLayout(false);
			this.WSDLPolicySettings.ResumeLayout(false);
			this.lineFrame7.ResumeLayout(false);
			this.WSDLPolicyAlertRules.ResumeLayout(false);
			this.lineFrame19.ResumeLayout(false);
			this.lineFrame17.ResumeLayout(false);
			this.WSDLPolicyDocuments.ResumeLayout(false);
			this.lineFrame23.ResumeLayout(false);
			this.lineFrame21.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		#region Helper functions
		/// <summary>
		/// The setter keeps the Apply button's Enabled state equal to the flag; btnOk and btnApply
		/// read the flag to decide whether anything needs saving.
		/// </summary>
		private bool CanApply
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
					btnApply.Enabled = true;
				}
				else
				{
					btnApply.Enabled = false;
				}
			}
		}
		/// <summary>
		/// Sets the policy name labels on all tabs to the name of the policy being edited.
		/// </summary>
		/// <param name="policyName">Name of the policy</param>
		private void setWsdlPolicyName(string policyName)
		{
			ServicesPolicyName.Text = policyName;
			SettingsPolicyName.Text = policyName;
			IDPPolicyName.Text = policyName;
			AlertPolicyName.Text = policyName;
			docPolicyName.Text = policyName;
		}

		private void WsdlServiceListView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// set the serviceIndex and the portIndex to their appropriate values stored in the GlcaialList Hidden columns
		/// </summary>
		private void setServicePortIndex()
		{
			// Only a FormatException is caught: a non-numeric hidden cell shows the message and
			// resets both indexes to 0. When no row has focus, the indexes keep their previous
			// values.
			try
			{
				if(WsdlServiceListView.FocusedItem != null)
				{

					// Subitems 5 and 6 have no column; fillServicesList stores the array positions
					// there. A row for the second port of the third service holds 2 and 1.
					serviceIndex = Int32.Parse(WsdlServiceListView.FocusedItem.SubItems[5].Text);
					portIndex = Int32.Parse(WsdlServiceListView.FocusedItem.SubItems[6].Text);
				}
			}
			catch(FormatException ex)
			{
				Util.Utility.Error(this, ex.Message);
				serviceIndex = 0;
				portIndex = 0;
			}
		}
		
		/// <summary>
		/// Emptys the operations datagrid and calls a refresh
		/// </summary>
		private void refreshOperationsDataGrid()
		{
			// The grid is cleared first because fillOperationsDataGrid only appends, so rows from
			// the previously shown port would otherwise remain.
			WsdlOperationsList.Items.Clear();
			fillOperationsDataGrid(serviceIndex, portIndex);
			WsdlOperationsList.Refresh();
		}

		private void IDPResponseList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// Fills the operations grid on the services tab
		/// </summary>
		/// <param name="sIndex">Index of the WSDL Service</param>
		/// <param name="pIndex">Index of the WSDL Port</param>
		private void fillOperationsDataGrid(int sIndex, int pIndex)
		{
			// Reads the operations of wsdlPolicy.services[sIndex].ports[pIndex]; an index outside
			// those arrays throws IndexOutOfRangeException before any row is added.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			GlacialComponents.Controls.GLItem glItem1 = new GlacialComponents.Controls.GLItem();
			foreach(IsaWsdlOperation wsdlOperation in wsdlPolicy.services[sIndex].ports[pIndex].operations)
			{
				glItem1 = new GlacialComponents.Controls.GLItem();
				// Five subitems for four columns: the fifth holds the operation ID, which
				// saveOperationChanges and the message editors parse to find the operation again.
				GLSubItem[] subItem = new GLSubItem[5];
				for(int i = 0; i < subItem.Length; i++)
				{
					subItem[i] = new GLSubItem();
				}
				subItem[0].Text = wsdlOperation.name;
				// Each row gets its own ComboBox listing (none) followed by every name in
				// Utility.ACLs. A null or blank acl is shown as (none), which saveOperationChanges
				// turns back into an empty string.
				ComboBox aclComboBox = new ComboBox();
				aclComboBox.Items.Add("(none)");
				foreach(string aclName in Utility.ACLs)
				{
					aclComboBox.Items.Add(aclName);
				}
				aclComboBox.Width = 100;
				aclComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				if(wsdlOperation.settings.acl == null || wsdlOperation.settings.acl.Trim().Length == 0)
				{
					aclComboBox.Text = "(none)";
				}
				else
				{
					aclComboBox.Text = wsdlOperation.settings.acl;
				}
				// The handler is attached only after the initial value is set, so filling the grid
				// does not mark the form as changed.
				aclComboBox.SelectedIndexChanged += new EventHandler(this.aclComboBox_SelectedIndexChanged);
				subItem[1].Control = aclComboBox;
				subItem[2].Text = wsdlOperation.physicalUri;

				CheckBox statusCheckBox = new CheckBox();
				if(wsdlOperation.settings.enabled)
				{
					statusCheckBox.Checked = true;
				}
				else
				{
					statusCheckBox.Checked = false;
				}
				// Attached after Checked is set for the same reason, so that only a user toggle
				// sets CanApply.
				statusCheckBox.CheckedChanged += new EventHandler(this.OperationStatusCheckBox_CheckedChanged);
				subItem[3].Control = statusCheckBox;

				subItem[4].Text = wsdlOperation.ID.ToString();
				glItem1.SubItems.AddRange(subItem);
				WsdlOperationsList.Items.Add(glItem1);
			}
			WsdlOperationsList.SortColumn(0);
			WsdlOperationsList.SortColumn(0);
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
			
		
		
		private void setVirtualURIValue(int policyId,
										int portId, 
										ref IsaWsdlPortSettings portSettings)
		{
			string vURL = string.Empty;
			int port = 0;
			// In update mode the listener comes from the existing firewall publishing rule found
			// through the policy GUID. Otherwise it comes from webListeners, keyed by port ID,
			// which must be set first through the WebListeners property.
			if(bUpdate)
			{
				// Policy ID and port ID lead to the firewall rule's GUID and then to its name; the
				// rule's WebListenerUsed name is then looked up among the array's web listeners.
				string policyGuid = Utility.GetFirewallPolicyGuid(policyId, portId);
				string ruleName = Utility.GetFirewallPolicyName(policyGuid);
				FPCLib.FPCArray parray = Utility.FpcArray;
				FPCLib.FPCPolicyRule pRule = parray.ArrayPolicy.PolicyRules.Item(ruleName);
				string wLname = pRule.WebPublishingProperties.WebListenerUsed.Name;
				FPCLib.FPCWebListener webListener = parray.RuleElements.WebListeners.Item(wLname);
				if(webListener.Properties.SSLPort> 0)
				{
					port = webListener.Properties.SSLPort; 
					vURL = "https://";
				}
				else
				{
					port = webListener.Properties.TCPPort; 
					vURL = "http://";
				}
			}
			else
			{
				// A port ID that is not a key in webListeners yields null here, because a
				// Hashtable indexer returns null for a missing key.
				string wLname = (String)webListeners[portId];
				FPCLib.FPCArray parray1 = Utility.FpcArray;
				FPCLib.FPCWebListener webListener = parray1.RuleElements.WebListeners.Item(wLname);
				if(webListener.Properties.SSLPort> 0)
				{
					port = webListener.Properties.SSLPort; 
					vURL = "https://";
				}
				else
				{
					port = webListener.Properties.TCPPort; 
					vURL = "http://";
				}	
			}
			// The stored virtualPath is overwritten, so the result depends on it still holding the
			// bare path; both callers pass settings loaded by setWsdlPolicy just before.
			vURL = vURL + portSettings.publishLocation + ":" + port + portSettings.virtualPath;
			portSettings.virtualPath = vURL;
		}

		/// <summary>
		/// Fills up the general services tab grid for the policy properties in particular
		/// </summary>
		private void fillServicesList()
		{
			// Appends one row per port of every service, in array order; callers clear
			// WsdlServiceListView first when refilling it.
			GlacialComponents.Controls.GLItem glItem1 = new GlacialComponents.Controls.GLItem();

			int serviceCounter = 0;
			int portCounter;
			foreach(IsaWsdlService service in wsdlPolicy.services)
			{
				portCounter = 0;
				foreach(IsaWsdlPort port in service.ports)
				{
					glItem1 = new GlacialComponents.Controls.GLItem();
					GLSubItem[] subItem = new GLSubItem[7];

					for(int i = 0; i < subItem.Length; i++)
					{
						subItem[i] = new GLSubItem();
					}
					subItem[0].Text = service.name;
					subItem[1].Text = port.name;
					// This replaces port.settings.virtualPath in the loaded policy with the full
					// URI before it is displayed.
					setVirtualURIValue(wsdlPolicy.ID, port.ID, ref port.settings);
					subItem[2].Text = port.settings.virtualPath;
					// A null or blank physical URI is shown as Multiple Remote URIs.
					if(port.physicalUri == null || port.physicalUri.Trim().Length == 0)
					{
						subItem[3].Text = "Multiple Remote URIs";
					}
					else
					{
						subItem[3].Text = port.physicalUri;
					}
					CheckBox statusCheckBox = new CheckBox();
					if(port.settings.enabled)
					{
						statusCheckBox.Checked = true;
					}
					else
					{
						statusCheckBox.Checked = false;
					}
					// Attached after the initial state is set, so loading the list does not set
					// CanApply.
					statusCheckBox.CheckedChanged += new EventHandler(this.ServiceStatusCheckBox_CheckedChanged);
					subItem[4].Control = statusCheckBox;
					// These counters are array positions, not IDs. For example, the second port of
					// the third service stores 2 and 1, and setServicePortIndex and
					// saveServicesTabChanges use them to index wsdlPolicy.services[2].ports[1].
					subItem[5].Text = serviceCounter.ToString();
					subItem[6].Text = portCounter.ToString();
					glItem1.SubItems.AddRange(subItem);
					WsdlServiceListView.Items.Add(glItem1);
					portCounter++;
				}
				serviceCounter++;
			}
		}

		/// <summary>
		/// Fills up the general IDP Request tab grid for a particular policy 
		/// </summary>
		private void fillIDPRequestList()
		{
			// Four subitems for three columns; the last holds the rule ID, which delete, edit and
			// save parse to match the rule again. The criteria text comes from
			// Utility.GetDetectionCriteriaString.
			GlacialComponents.Controls.GLItem glItem = new GlacialComponents.Controls.GLItem();
			foreach(IsaIdpRule isaIdpRule in wsdlPolicy.requestIdpRules)
			{
				glItem = new GlacialComponents.Controls.GLItem();
				GLSubItem[] subItem = new GLSubItem[4];
				for(int i = 0; i < subItem.Length; i++)
				{
					subItem[i] = new GLSubItem();
				}
				subItem[0].Text = isaIdpRule.name;
				subItem[1].Text = Util.Utility.GetDetectionCriteriaString(isaIdpRule.settings.criteria);
				CheckBox statusCheckBox = new CheckBox();
				if(isaIdpRule.settings.enabled)
				{
					statusCheckBox.Checked = true;
				}
				else
				{
					statusCheckBox.Checked = false;
				}
				statusCheckBox.CheckedChanged += new EventHandler(this.idpRequestStatusCheckBox_CheckedChanged);
				subItem[2].Control = statusCheckBox;
				subItem[3].Text = isaIdpRule.ID.ToString();
				glItem.SubItems.AddRange(subItem);
				IDPRequestList.Items.Add(glItem);
			}
		}
		
		/// <summary>
		/// Fills up the general IDP Response tab grid for a particular policy 
		/// </summary>
		private void fillIDPResponseList()
		{
			// Same row layout as fillIDPRequestList, reading responseIdpRules and appending to
			// IDPResponseList.
			GlacialComponents.Controls.GLItem glItem = new GlacialComponents.Controls.GLItem();
			foreach(IsaIdpRule isaIdpRule in wsdlPolicy.responseIdpRules)
			{
				glItem = new GlacialComponents.Controls.GLItem();
				GLSubItem[] subItem = new GLSubItem[4];
				for(int i = 0; i < subItem.Length; i++)
				{
					subItem[i] = new GLSubItem();
				}
				subItem[0].Text = isaIdpRule.name;
				subItem[1].Text = Util.Utility.GetDetectionCriteriaString(isaIdpRule.settings.criteria);
				CheckBox statusCheckBox = new CheckBox();
				if(isaIdpRule.settings.enabled)
				{
					statusCheckBox.Checked = true;
				}
				else
				{
					statusCheckBox.Checked = false;
				}
				statusCheckBox.CheckedChanged += new EventHandler(this.idpResponseStatusCheckBox_CheckedChanged);
				subItem[2].Control = statusCheckBox;
				subItem[3].Text = isaIdpRule.ID.ToString();
				glItem.SubItems.AddRange(subItem);
				IDPResponseList.Items.Add(glItem);
			}
		}

		/// <summary>
		/// Fills up the general Alert Rules tab grid for a particular policy 
		/// </summary>
		private void fillAlertRulesList()
		{
			// Three subitems for two columns: name, status checkbox and the hidden alert rule ID.
			GlacialComponents.Controls.GLItem glItem;
			foreach(IsaAlertRule isaAlertRule in wsdlPolicy.alertRules)
			{
				glItem = new GlacialComponents.Controls.GLItem();
				GLSubItem[] subItem = new GLSubItem[3];
				for(int i = 0; i < subItem.Length; i++)
				{
					subItem[i] = new GLSubItem();
				}
				subItem[0].Text = isaAlertRule.name;
				CheckBox statusCheckBox = new CheckBox();
				if(isaAlertRule.settings.enabled)
				{
					statusCheckBox.Checked = true;
				}
				else
				{
					statusCheckBox.Checked = false;
				}
				statusCheckBox.CheckedChanged += new EventHandler(this.alertStatus_CheckedChanged);
				subItem[1].Control = statusCheckBox;
				subItem[2].Text = isaAlertRule.ID.ToString();
				glItem.SubItems.AddRange(subItem);
				AlertRulesList.Items.Add(glItem);
			}
		}

		/// <summary>
		/// Fills up the general Document Rules tab grid for a particular policy 
		/// </summary>
		private void fillDocumentsList()
		{
			// Each item carries the document name in the only column and its ID as a second
			// subitem, which openWsdlDocument parses.
			ListViewItem item = new ListViewItem();
			foreach(IsaWsdlDocumentItem isaDocsItem in wsdlPolicy.docs)
			{
				string[] text = new string[2];
				text[0] = isaDocsItem.name;
				text[1] = isaDocsItem.ID.ToString();
				item = new ListViewItem(text, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))));
				DocumentList.Items.Add(item);
			}
		}

		/// <summary>
		/// Handles the form's Load event and
		/// fills up the general tabs for the policy properties with respective lists
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void WsdlPolicyProperties_Load(object sender, System.EventArgs e)
		{
			// Every fill reads wsdlPolicy, which setWsdlPolicy must already have set;
			// fillServicesList also needs WebListeners when bUpdate is false.
			fillServicesList();
			if(this.WsdlServiceListView.Items.Count > 0)
			{
				// The first row gets focus. The indexes stay at their initial 0, which matches
				// that row when the first service has at least one port.
				this.WsdlServiceListView.FocusedItem = WsdlServiceListView.Items[0];

			}
			fillIDPRequestList();
			fillIDPResponseList();
			setSettingsTabValues();
			fillAlertRulesList();
			fillDocumentsList();
			// Setting the checkboxes and description above fires their change handlers, which set
			// CanApply; clearing it here starts the form with Apply disabled.
			CanApply = false;
			
		}

		/// <summary>
		/// Loads the policy with the given id and shows its name on the tabs
		/// </summary>
		/// <param name="id"></param>
		public void setWsdlPolicy(int id)
		{
			// Also called after each save and sub-dialog to reload the policy, replacing
			// wsdlPolicy and wsdlServices with what config now returns.
			wsdlPolicy = config.getWsdlPolicy(id);
			ruleId = id;
			setWsdlPolicyName(wsdlPolicy.name);
			wsdlServices = wsdlPolicy.services;
		}
		/// <summary>
		/// Fills up the settings tab values
		/// </summary>
		private void setSettingsTabValues()
		{
			SettingsDescriptionTextBox.Text = wsdlPolicy.settings.description;
			SOAPBodyCheckBox.Checked = wsdlPolicy.settings.validateSoapBody;
			SOAPEnvelopCheckBox.Checked = wsdlPolicy.settings.validateSoap;
			SOAPHeaderCheckBox.Checked = wsdlPolicy.settings.validateSoapHeaders;
			AdditionalSOAPHeaderCheckBox.Checked = wsdlPolicy.settings.allowOtherSoapHeaders;
			WSIValidationCheckBox.Checked = wsdlPolicy.settings.wsiValidate;
		}

		/// <summary>
		/// Handles the event on hitting the button for editing the input message
		/// settings for the particular operation on the general tab of the policy properties
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ServicesTabEditInputMessageButton_Click(object sender, System.EventArgs e)
		{
			// Any exception from the editor is shown to the user with Utility.Error instead of
			// propagating.
			try
			{
				editInputMessageSettings();
			}
			catch(Exception ex)
			{
				Util.Utility.Error(this, ex.Message);
			}
		}

		/// <summary>
		/// Handles the event on hitting the button for editing the output message
		/// settings for the particular operation on the general tab of the policy properties
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ServicesTabEditOutputMessageButton_Click(object sender, System.EventArgs e)
		{
			// Any exception from the editor is shown to the user with Utility.Error instead of
			// propagating.
			try
			{
				editOutputMessageSettings();
			}
			catch(Exception ex)
			{
				Util.Utility.Error(this, ex.Message);
			}
		}

		/// <summary>
		/// writes the modified port-setting changes to the configuration
		/// </summary>
		/// <returns></returns>
		private bool saveServicesTabChanges()
		{
			// A failed port update is reported and makes the result false, but the remaining rows,
			// the operations and the firewall rules are still saved.
			bool rtnValue = true;
			GlacialComponents.Controls.GLItem glItem = new GlacialComponents.Controls.GLItem();
			IEnumerator enumerator = WsdlServiceListView.Items.GetEnumerator();
			while(enumerator.MoveNext())
			{
				glItem = (GlacialComponents.Controls.GLItem)enumerator.Current;
				// These locals hide the fields of the same name, so the fields that
				// saveOperationChanges relies on keep pointing at the port whose operations are
				// shown.
				int serviceIndex = Int32.Parse(glItem.SubItems[5].Text);
				int portIndex = Int32.Parse(glItem.SubItems[6].Text);
				
				CheckBox statusCheckBox = (CheckBox)glItem.SubItems[4].Control;
				bool status = statusCheckBox.Checked;

				// Reloading before each row means the settings sent are those just returned by
				// config, with only enabled replaced from the checkbox.
				setWsdlPolicy(wsdlPolicy.ID);
				
				IsaWsdlPortSettings portSettings = wsdlPolicy.services[serviceIndex].ports[portIndex].settings;
				portSettings.enabled = status;
				IsaConfigError updateError = config.updateWsdlPort(wsdlPolicy.services[serviceIndex].ports[portIndex].ID,
					portSettings);
				if(updateError.errorCode != 0)
				{
					Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[updateError.errorCode], updateError.reason);
					rtnValue = false;
				}
			}
			// The operations saved are the rows in WsdlOperationsList, which belong to the port at
			// the serviceIndex and portIndex fields.
			if(!saveOperationChanges())
			{
				rtnValue = false;
			}

			// Only in update mode: each port's firewall rule is found from its GUID and name as in
			// setVirtualURIValue, takes the port's enabled flag and is saved, followed by the rule
			// collection, the array policy and the array.
			if(bUpdate)
			{
				foreach(IsaWsdlService isaService in wsdlPolicy.services)
				{
					foreach(IsaWsdlPort isaPort in isaService.ports)
					{
						string policyGuid = Utility.GetFirewallPolicyGuid(wsdlPolicy.ID, isaPort.ID);
						string ruleName = Utility.GetFirewallPolicyName(policyGuid);
						FPCLib.FPCPolicyRule pRule = fpcArray.ArrayPolicy.PolicyRules.Item(ruleName);
						pRule.Enabled = isaPort.settings.enabled;
						pRule.Save(true, true);
						fpcArray.ArrayPolicy.PolicyRules.Save(true, true);
						fpcArray.ArrayPolicy.Save(true, true);
						fpcArray.Save(true, true);
					}
				}
			}
			if(rtnValue)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// saves the modified operations changes to the configuration
		/// </summary>
		/// <returns></returns>
		private bool saveOperationChanges()
		{
			// Writes every row of WsdlOperationsList and stops at the first configuration error,
			// restoring the cursor and returning false. It runs both from saves and whenever the
			// services selection changes.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			int j;
			IEnumerator enumerator = WsdlOperationsList.Items.GetEnumerator();
			GlacialComponents.Controls.GLItem glItem = new GlacialComponents.Controls.GLItem();
			while(enumerator.MoveNext())
			{
				j = 0;
				glItem = (GlacialComponents.Controls.GLItem)enumerator.Current;
				System.Windows.Forms.ComboBox aclComboBox = (ComboBox)glItem.SubItems[1].Control;
				CheckBox statusCheckBox = (CheckBox)glItem.SubItems[3].Control;
				int operationId = Int32.Parse(glItem.SubItems[4].Text);							
				
				// The loop maps the hidden operation ID to its position in the current port. If
				// two operations share the ID the last match wins, and if none matches opIndex
				// stays 0.
				int opIndex = 0;
				j = 0;
				for(;j < wsdlPolicy.services[serviceIndex].ports[portIndex].operations.Length; j++)
				{
					if(operationId == wsdlPolicy.services[serviceIndex].ports[portIndex].operations[j].ID)
					{
						opIndex = j;
					}
				}

				// The policy is reloaded before its settings are read, so the object updated is
				// the one config currently returns.
				setWsdlPolicy(wsdlPolicy.ID);

				IsaWsdlOperationSettings operationSettings = wsdlPolicy.services[serviceIndex].ports[portIndex].operations[opIndex].settings;
				// (none) in the combo box is stored as an empty acl, the inverse of the mapping in
				// fillOperationsDataGrid.
				if(aclComboBox.Text.Trim().Equals("(none)"))
				{
					operationSettings.acl = "";
				}
				else
				{
					operationSettings.acl = aclComboBox.Text;
				}
				operationSettings.enabled = statusCheckBox.Checked;
				IsaConfigError updateError = config.updateWsdlOperation(operationId,
					operationSettings);
				if(updateError.errorCode != 0)
				{
					Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[updateError.errorCode], updateError.reason);
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					return false;
				}
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			return true;
		}
		/// <summary>
		/// Calls the save function and closes the datapage
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ServicesTabOKButton_Click(object sender, System.EventArgs e)
		{
			// The form closes only when every port, operation and firewall rule update reported
			// success.
			if(saveServicesTabChanges())
			{
				this.Close();
			}
		}

		/// <summary>
		/// Closes the datapage
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ServicesTabCancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Calls the save functionality and closes the datapage
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SettingsTabOKButton_Click(object sender, System.EventArgs e)
		{
			if(saveSettingsTabChanges())
			{
				this.Close();
			}
		}
		/// <summary>
		/// Closes the datapage tab
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SettingsTabCancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// Handles the validation screen on activating the configure wsi button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SettingsTabConfigureWSIButton_Click(object sender, System.EventArgs e)
		{
			// The dialog gets the policy's own assertion array, and the same reference is kept in
			// updatedAssertion afterwards. Any in-place changes the dialog makes therefore survive
			// later setWsdlPolicy reloads and are written by saveSettingsTabChanges. Apply is
			// enabled even if nothing was changed.
			Wsi.BasicProfileTestForMessages b = new DorlaZa.Server.Partner.Isa.Admin.Wsdl.Wsi.BasicProfileTestForMessages(wsdlPolicy.settings.messageAssertions);
			b.ShowDialog();
			b.Dispose();
			updatedAssertion = wsdlPolicy.settings.messageAssertions;
			CanApply = true;
		}
		
		/// <summary>
		/// Save the settings after hitting the apply button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ServicesTabApplyButton_Click(object sender, System.EventArgs e)
		{
			saveServicesTabChanges();
		}
		
		/// <summary>
		/// Saves the latest setting in the configuration
		/// Updates all the new values in the insert or update form 
		/// in the policy rule properties
		/// </summary>
		/// <returns></returns>
		private bool saveSettingsTabChanges()
		{
			// Copies the Settings tab controls into wsdlPolicy.settings itself and then sends that
			// object. A nonzero errorCode is shown with the message from ConfigErrorMessages at
			// that index, and the method returns false.
			IsaWsdlPolicySettings policySettings = wsdlPolicy.settings;
			policySettings.description = SettingsDescriptionTextBox.Text;
			policySettings.validateSoap = SOAPEnvelopCheckBox.Checked;
			policySettings.validateSoapHeaders = SOAPHeaderCheckBox.Checked;
			policySettings.validateSoapBody = SOAPBodyCheckBox.Checked;
			policySettings.allowOtherSoapHeaders = AdditionalSOAPHeaderCheckBox.Checked;
			policySettings.wsiValidate = WSIValidationCheckBox.Checked;
			// Only when the WSI dialog was opened; otherwise the assertions loaded with the policy
			// are sent back unchanged.
			if(updatedAssertion != null)
			{
				policySettings.messageAssertions = updatedAssertion;
			}
			IsaConfigError updateError = config.updateWsdlPolicy(wsdlPolicy.ID,
				policySettings);
			if(updateError.errorCode != 0)
			{
				Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[updateError.errorCode], updateError.reason);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Saves the tab settings after hitting the apply button on the settings tab screen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SettingsTabApplyButton_Click(object sender, System.EventArgs e)
		{
			saveSettingsTabChanges();
		}
		
		/// <summary>
		/// Deletes the selected IDP request rules
		/// </summary>
		private void deleteIdpRequest()
		{
			System.Windows.Forms.DialogResult result;
			
			result = System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the selected IDP Rule(s) ?", 
				"Delete IDP Rule(s)", System.Windows.Forms.MessageBoxButtons.YesNo);
			if(result == System.Windows.Forms.DialogResult.No)
			{
				return;
			}
			
			GlacialComponents.Controls.GLItem glItem = new GlacialComponents.Controls.GLItem();
			IEnumerator enumerator = IDPRequestList.SelectedItems.GetEnumerator();

			// Each selected rule is deleted in config immediately, independent of Apply. A row is
			// removed only when its delete succeeds, so rows whose delete failed stay visible.
			while(enumerator.MoveNext())
			{
				glItem = (GlacialComponents.Controls.GLItem)enumerator.Current;
				int idpRequestId;
				try
				{
					// A non-numeric hidden ID is reported and replaced by -1, which is still
					// passed to deleteIdpRule.
					idpRequestId = Int32.Parse(glItem.SubItems[3].Text);
				}
				catch(FormatException ex)
				{
					idpRequestId = -1;
					Util.Utility.Error(this, ex.Message);
				}
				IsaConfigError deleteError = config.deleteIdpRule(idpRequestId);
				if(deleteError.errorCode != 0)
				{
					Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[deleteError.errorCode], deleteError.reason);
				}
				else
				{
					IDPRequestList.Items.Remove(glItem);
					IDPRequestList.Refresh();
				}
			}
			
		}
		
		/// <summary>
		/// Deletes the selected IDP request rules on selecting the Delete menu item
		/// of the idp request context menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void idpRequestDeleteMenuItem_Click(object sender, System.EventArgs e)
		{
			deleteIdpRequest();
			Utility.HideContextMenu(IDPRequestList.ContextMenu);
			// Apply is enabled after the command whether or not the delete was confirmed.
			CanApply = true;
		}

		/// <summary>
		/// Deletes the selected IDP response rules
		/// </summary>
		private void deleteIdpResponse()
		{
			// Same flow as deleteIdpRequest over the selected rows of IDPResponseList; response
			// rules are also removed through config.deleteIdpRule.
			System.Windows.Forms.DialogResult result;
			result = System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the selected IDP Rule(s) ?", 
				"Delete IDP Rule(s)", System.Windows.Forms.MessageBoxButtons.YesNo);
			if(result == System.Windows.Forms.DialogResult.No)
			{
				return;
			}
			GlacialComponents.Controls.GLItem glItem = new GlacialComponents.Controls.GLItem();
			IEnumerator enumerator = IDPResponseList.SelectedItems.GetEnumerator();

			while(enumerator.MoveNext())
			{
				glItem = (GlacialComponents.Controls.GLItem)enumerator.Current;
				int idpResponseId;
				try
				{
					idpResponseId = Int32.Parse(glItem.SubItems[3].Text);
				}
				catch(FormatException ex)
				{
					idpResponseId = -1;
					Util.Utility.Error(this, ex.Message);
				}
				IsaConfigError updateError = config.deleteIdpRule(idpResponseId);
				if(updateError.errorCode != 0)
				{
					Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[updateError.errorCode], updateError.reason);
				}
				else
				{
					IDPResponseList.Items.Remove(glItem);
					IDPResponseList.Refresh();
				}
			}
		}
		
		/// <summary>
		/// Deletes the selected IDP response rules on selecting the Delete menu item
		/// of the idp response context menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void idpResponseDeleteMenuItem_Click(object sender, System.EventArgs e)
		{
			deleteIdpResponse();
			Utility.HideContextMenu(IDPResponseList.ContextMenu);
			CanApply = true;
		}

		/// <summary>
		/// Deletes the selected alert rules
		/// </summary>
		private void deleteAlertRule()
		{
			// Same flow for alert rules, taking the ID from the third subitem and deleting through
			// config.deleteAlertRule.
			System.Windows.Forms.DialogResult result;
			result = System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the selected Alert Rule(s) ?", 
				"Delete Alert Rule(s)", System.Windows.Forms.MessageBoxButtons.YesNo);
			if(result == System.Windows.Forms.DialogResult.No)
			{
				return;
			}
			GlacialComponents.Controls.GLItem glItem = new GlacialComponents.Controls.GLItem();
			IEnumerator enumerator = AlertRulesList.SelectedItems.GetEnumerator();
			while(enumerator.MoveNext())
			{
				glItem = (GlacialComponents.Controls.GLItem)enumerator.Current;
				int alertRuleid;
				try
				{
					alertRuleid = Int32.Parse(glItem.SubItems[2].Text);
				}
				catch(FormatException ex)
				{
					Util.Utility.Error(this, ex.Message);
					alertRuleid = -1;
				}
				IsaConfigError deleteError = config.deleteAlertRule(alertRuleid);
				if(deleteError.errorCode != 0)
				{
					Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[deleteError.errorCode], deleteError.reason);
				}
				else
				{
					AlertRulesList.Items.Remove(glItem);
					AlertRulesList.Refresh();
				}
			}
		}
		
		/// <summary>
		/// Deletes the selected alert rules on selecting the Delete menu item
		/// of the Alert Rules context menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AlertDeleteMenuItem_Click(object sender, System.EventArgs e)
		{
			deleteAlertRule();
			Utility.HideContextMenu(AlertRulesList.ContextMenu);
			CanApply = true;
		}
		
		/// <summary>
		/// Shows the selected WSDL document in a display window
		/// </summary>
		private void openWsdlDocument()
		{
			// Uses the first selected document; DocumentsTabOpenButton_Click checks that one is
			// selected before calling this.
			ListViewItem listViewItem = new ListViewItem();
			listViewItem = DocumentList.SelectedItems[0];
			int policyDocId;
			try
			{
				policyDocId = Int32.Parse(listViewItem.SubItems[1].Text);
			}
			catch(FormatException ex)
			{
				Util.Utility.Error(this, ex.Message);
				policyDocId = -1;
			}
			// The bytes are decoded as ASCII, so any byte above 127 appears as a question mark in
			// the viewer.
			byte[] wsdl = config.getWsdlDocument(policyDocId);
			ASCIIEncoding encode = new System.Text.ASCIIEncoding();
			string wsdlString = encode.GetString(wsdl);
			WsdlDocumentDisplay display = new WsdlDocumentDisplay();
			// The window title becomes the document name, a dash and the viewer's own title; the
			// viewer is shown modeless and is not disposed here.
			display.Text = listViewItem.SubItems[0].Text  + " - " + display.Text;
			display.SetWsdlDocumentContent(wsdlString);
			display.Show();
		}
		
		/// <summary>
		/// Used to open a WSDL document on hitting the open button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DocumentsTabOpenButton_Click(object sender, System.EventArgs e)
		{
			if(DocumentList.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Please select the WSDL Document before pressing open",
					"Warning",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			openWsdlDocument();
		}

		/// <summary>
		/// Used to open a WSDL document on double clicking 
		/// any item in the succeeding list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DocumentList_DoubleClick(object sender, System.EventArgs e)
		{
			openWsdlDocument();
		}

		/// <summary>
		/// Opens the edit port settings screen for the selected port
		/// </summary>
		private void openEditPortSettingsScreen()
		{
			// Opens EditPortSettings for the port at serviceIndex and portIndex, then reloads the
			// policy and rebuilds the Services list so that the edited port and its recomputed
			// virtual URI are shown.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			EditPortSettings editPortSettings = new EditPortSettings(bUpdate);
			editPortSettings.setWsdlPolicyID(wsdlPolicy.ID);
			editPortSettings.setWsdlServiceIndex(serviceIndex);
			editPortSettings.setWsdlServicePortIndex(portIndex);
			// When no table was supplied, one is created holding only the selected port's ID and
			// its listener name from Utility.GetWebListenerName; later calls reuse that table.
			if(webListeners == null)
			{
				string wLName = DorlaZa.Server.Partner.Isa.Admin.Util.Utility.
											GetWebListenerName(wsdlPolicy.ID, wsdlPolicy.services[serviceIndex].ports[portIndex].ID);
				webListeners = new System.Collections.Hashtable();
				webListeners.Add(wsdlPolicy.services[serviceIndex].ports[portIndex].ID, wLName); 
			}
			editPortSettings.WebListeners = webListeners;
			editPortSettings.URISettings = uriSettings;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			editPortSettings.ShowDialog();
			editPortSettings.Dispose();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// Clearing first matters because fillServicesList only appends, and setWsdlPolicy runs
			// before the fill so that virtual URIs are built from freshly loaded settings.
			this.WsdlServiceListView.Items.Clear();
			WsdlServiceListView.Refresh();
			setWsdlPolicy(wsdlPolicy.ID);
			fillServicesList();
			CanApply = true;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void EditPortSettingsMenuItem_Click(object sender, System.EventArgs e)
		{
			openEditPortSettingsScreen();
		}

		#endregion
		
		#region Button controls
		/// <summary>
		/// Opens the edit input message settings screen for a particular operation
		/// </summary>
		private void editInputMessageSettings()
		{
			// Finds the focused operation's array position by its hidden ID. The loop stops at the
			// first match, and if none matches opIndex ends equal to the number of operations.
			int opIndex = 0;

			// Needs a focused row in WsdlOperationsList; its fifth subitem holds the operation ID.
			int operationId = Int32.Parse(WsdlOperationsList.FocusedItem.SubItems[4].Text);
			IsaWsdlOperation isaOperation = new IsaWsdlOperation();
			{
				opIndex = 0;
				for(;opIndex < wsdlPolicy.services[serviceIndex].ports[portIndex].operations.Length; opIndex++)
				{
					if(operationId == wsdlPolicy.services[serviceIndex].ports[portIndex].operations[opIndex].ID)
						break;
				}
			}

			
			WsdlInputMessageSettings inputMessageSettings = new WsdlInputMessageSettings();
			inputMessageSettings.setWsdlPolicy(wsdlPolicy.ID);
			inputMessageSettings.setServiceIndex(serviceIndex);
			inputMessageSettings.setPortIndex(portIndex);
			inputMessageSettings.setOperationIndex(opIndex);
			inputMessageSettings.setWsdlOperation();
			inputMessageSettings.ShowDialog();
			inputMessageSettings.Dispose();
			CanApply = true;
		}
		/// <summary>
		/// Opens the edit output message settings screen for a particular operation
		/// </summary>
		private void editOutputMessageSettings()
		{
			// Mirror of editInputMessageSettings that opens WsdlOutputMessageSettings instead.
			int opIndex = 0;
			int operationId = Int32.Parse(WsdlOperationsList.FocusedItem.SubItems[4].Text);
			IsaWsdlOperation isaOperation = new IsaWsdlOperation();
			{
				opIndex = 0;
				for(;opIndex < wsdlPolicy.services[serviceIndex].ports[portIndex].operations.Length; opIndex++)
				{
					if(operationId == wsdlPolicy.services[serviceIndex].ports[portIndex].operations[opIndex].ID)
						break;
				}
			}
			WsdlOutputMessageSettings outputMessageSettings = new WsdlOutputMessageSettings();
			outputMessageSettings.setWsdlPolicy(wsdlPolicy.ID);
			outputMessageSettings.setServiceIndex(serviceIndex);
			outputMessageSettings.setPortIndex(portIndex);
			outputMessageSettings.setOperationIndex(opIndex);
			outputMessageSettings.setWsdlOperation();
			outputMessageSettings.ShowDialog();	
			outputMessageSettings.Dispose();
			CanApply = true;
		}

		//Open Window
		private void openCreateAlertRuleWindow()
		{
			CreateAlertRule createAlertRule = new CreateAlertRule();
			createAlertRule.setWsdlPolicyId(wsdlPolicy.ID);
			createAlertRule.ShowDialog();
			createAlertRule.Dispose();
			Utility.HideContextMenu(AlertRulesList.ContextMenu);
		}

		private void AlertTabCreateButton_Click(object sender, System.EventArgs e)
		{
			openCreateAlertRuleWindow();
			// The dialog received only the policy ID, so a new rule appears here only after the
			// policy is reloaded and the list rebuilt.
			AlertRulesList.Items.Clear();
			setWsdlPolicy(wsdlPolicy.ID);
			fillAlertRulesList();
			AlertRulesList.Refresh();
			CanApply = true;
		}
			
		/// <summary>
		/// Opens the create IDP Rule screen for the policy
		/// </summary>
		private void openCreateIDPRuleScreen()
		{
			CreateIdpRule createIDPRequest = new CreateIdpRule();
			createIDPRequest.setParentID(wsdlPolicy.ID);
			createIDPRequest.setIDPTypePreset(false);			
			createIDPRequest.ShowDialog();
			createIDPRequest.Dispose();
		}

		/// <summary>
		/// Opens the create IDP Rule screen on pressing the create new button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void IDPTabCreateButton_Click(object sender, System.EventArgs e)
		{
			// Both IDP lists are rebuilt from the reloaded policy, since the dialog received only
			// the policy ID.
			openCreateIDPRuleScreen();
			IDPRequestList.Items.Clear();
			IDPResponseList.Items.Clear();
			setWsdlPolicy(wsdlPolicy.ID);
			fillIDPRequestList();
			fillIDPResponseList();
			Util.Utility.HideContextMenu(IDPRequestList.ContextMenu);
			Util.Utility.HideContextMenu(IDPResponseList.ContextMenu);
			IDPRequestList.Refresh();
			IDPResponseList.Refresh();
			CanApply = true;
		}
		
		/// <summary>
		/// Calls the alert rules window to edit the particular alert rtule from the context menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AlertEditDetailsMenuItem_Click(object sender, System.EventArgs e)
		{
			openEditAlertRuleWindow();
			Util.Utility.HideContextMenu(AlertRulesList.ContextMenu);
			AlertRulesList.Refresh();
			CanApply = true;
		}
		
		/// <summary>
		/// Opens the edit Alert Rule for the selected Alert
		/// </summary>
		private void openEditAlertRuleWindow()
		{
			// Looks up the focused row's rule in wsdlPolicy.alertRules by its hidden ID. If none
			// matches, the editor opens without setAlertRule having been called. Afterwards the
			// list is rebuilt from a reloaded policy.
			EditAlertRule editAlertRule = new EditAlertRule();
			int alertRuleid;
			try
			{
				alertRuleid = Int32.Parse(AlertRulesList.FocusedItem.SubItems[2].Text);
			}
			catch(FormatException ex)
			{
				Util.Utility.Error(this, ex.Message);
				alertRuleid = -1;
			}
			foreach(IsaAlertRule isaAlertRule in wsdlPolicy.alertRules)	  
			{
				if(isaAlertRule.ID == alertRuleid)
				{
					editAlertRule.setAlertRule(isaAlertRule);
					break;
				}
			}
			editAlertRule.ShowDialog();
			editAlertRule.Dispose();
			AlertRulesList.Items.Clear();
			setWsdlPolicy(wsdlPolicy.ID);
			fillAlertRulesList();
		}

		/// <summary>
		/// Opens the edit IDP Rule screen for the selected IDP Rule
		/// </summary>
		private void openEditIdpRuleScreen(bool request)
		{
			// request chooses which list supplies the focused row and which rule array is
			// searched; only the list that was edited is rebuilt afterwards.
			EditIdpRule editIdpRule = new EditIdpRule();
			editIdpRule.setIDPType(request);
			if(request)
			{
				int idpRequestId;
				try
				{
					idpRequestId = Int32.Parse(IDPRequestList.FocusedItem.SubItems[3].Text);
				}
				catch(FormatException ex)
				{
					Util.Utility.Error(this, ex.Message);
					idpRequestId = -1;
				}
			
				foreach(IsaIdpRule isaIdpRule in wsdlPolicy.requestIdpRules)	  
				{
					if(isaIdpRule.ID == idpRequestId)
					{
						editIdpRule.setIdpRuleToBeUpdated(isaIdpRule);
						editIdpRule.setParentID(wsdlPolicy.ID);
						break;
					}
				}
				editIdpRule.ShowDialog();
				editIdpRule.Dispose();
			
				IDPRequestList.Items.Clear();
				setWsdlPolicy(wsdlPolicy.ID);
				fillIDPRequestList();
			}
			else
			{
				int idpResponseId;
				try
				{
					idpResponseId = Int32.Parse(IDPResponseList.FocusedItem.SubItems[3].Text);
				}
				catch(FormatException ex)
				{
					Util.Utility.Error(this, ex.Message);
					idpResponseId = -1;
				}
			
				foreach(IsaIdpRule isaIdpRule in wsdlPolicy.responseIdpRules)	  
				{
					if(isaIdpRule.ID == idpResponseId)
					{
						editIdpRule.setIdpRuleToBeUpdated(isaIdpRule);
						editIdpRule.setParentID(wsdlPolicy.ID);
						break;
					}
				}
				editIdpRule.ShowDialog();
				editIdpRule.Dispose();
			
				IDPResponseList.Items.Clear();
				setWsdlPolicy(wsdlPolicy.ID);
				fillIDPResponseList();
			}

		}
		
		/// <summary>
		/// Calls the editIdpRule form for the selected parent Idp Request Rule
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void idpRequestEditDetailsMenuItem_Click(object sender, System.EventArgs e)
		{
			openEditIdpRuleScreen(true);
			Util.Utility.HideContextMenu(IDPRequestList.ContextMenu);
			IDPRequestList.Refresh();
			CanApply = true;
		}

		/// <summary>
		/// Calls the editIdpRule form for the selected parent Idp Response Rule
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void idpResponseEditDetailsMenuItem_Click(object sender, System.EventArgs e)
		{
			openEditIdpRuleScreen(false);
			Util.Utility.HideContextMenu(IDPResponseList.ContextMenu);
			IDPResponseList.Refresh();
			CanApply = true;
		}

		/// <summary>
		/// Displays the ops from the grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ShowOperationsMenuItem_Click(object sender, System.EventArgs e)
		{
			//Refresh Grid
			refreshOperationsDataGrid();
		}
		#endregion

		#region LoadGrid

		private void WsdlServiceListView_DoubleClick(object sender, System.EventArgs e)
		{
			// Edits the port at the current indexes, which the click and selection-change handlers
			// have already set.
			if(WsdlServiceListView.SelectedItems.Count > 0)
			{
				openEditPortSettingsScreen();
			}
		}

		private void WsdlServiceListView_Click(object sender, System.EventArgs e)
		{
			// The indexes follow the row only when exactly one is selected; multi-select is off
			// for this list.
			if(WsdlServiceListView.SelectedItems.Count == 1)
			{
				this.setServicePortIndex();
			}			
		}

		private void AlertRulesList_DoubleClick(object sender, System.EventArgs e)
		{
			if(AlertRulesList.SelectedItems.Count == 1)
			{
				openEditAlertRuleWindow();
				Util.Utility.HideContextMenu(AlertRulesList.ContextMenu);
				AlertRulesList.Refresh();
				CanApply = true;
			}			
		}
		/// <summary>
		/// Saves the alert rule status changes to the configuration
		/// </summary>
		/// <returns></returns>
		private bool saveAlertRulesTabChanges()
		{
			// Writes each row's status checkbox to its alert rule, found by the hidden ID. If no
			// rule has that ID, i ends at the array length and the indexing below throws
			// IndexOutOfRangeException. Update errors are shown and make the result false, but
			// later rows are still written.
			bool rtnValue = true;

			int i;
			GlacialComponents.Controls.GLItem glItem = new GlacialComponents.Controls.GLItem();
			IEnumerator enumerator = AlertRulesList.Items.GetEnumerator();

			while(enumerator.MoveNext())
			{
				glItem = (GlacialComponents.Controls.GLItem)enumerator.Current;
				CheckBox statusCheckBox = (CheckBox)glItem.SubItems[1].Control;
				bool status = statusCheckBox.Checked;
				int alertRuleid;
				try
				{
					alertRuleid = Int32.Parse(glItem.SubItems[2].Text);
				}
				catch(FormatException ex)
				{
					Util.Utility.Error(this, ex.Message);
					alertRuleid = -1;
				}
				i = 0;
				for(; i < wsdlPolicy.alertRules.Length; i++)
				{
					if(wsdlPolicy.alertRules[i].ID == alertRuleid)
						break;
				}

				IsaAlertRuleSettings alertRuleSettings = wsdlPolicy.alertRules[i].settings;
				alertRuleSettings.enabled = status;
				IsaConfigError saveError = config.updateAlertRule(alertRuleid, alertRuleSettings);
				if(saveError.errorCode != 0)
				{
					Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[saveError.errorCode], saveError.reason);
					rtnValue = false;
				}
			}
			return rtnValue;
		}

		private void AlertTabApplyButton_Click(object sender, System.EventArgs e)
		{
			this.saveAlertRulesTabChanges();
		}

		private void AlertTabCancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void AlertTabOKButton_Click(object sender, System.EventArgs e)
		{
			if(saveAlertRulesTabChanges())
			{
				this.Close();
			}
		}

		/// <summary>
		/// Edits only when a row is selected; the edit itself uses the focused row.
		/// </summary>
		private void IDPRequestList_DoubleClick(object sender, System.EventArgs e)
		{
			if(IDPRequestList.SelectedItems.Count >0)
			{
				openEditIdpRuleScreen(true);
				Util.Utility.HideContextMenu(IDPRequestList.ContextMenu);
				IDPRequestList.Refresh();
				this.CanApply = true;
			}
		}

		private void IDPResponseList_DoubleClick(object sender, System.EventArgs e)
		{
			if(IDPResponseList.SelectedItems.Count >0)
			{
				openEditIdpRuleScreen(false);
				Util.Utility.HideContextMenu(IDPResponseList.ContextMenu);
				IDPResponseList.Refresh();
				CanApply = true;
			}
		}

		/// <summary>
		/// Saves the IDP rule status changes to the configuration
		/// </summary>
		/// <returns></returns>
		private bool saveIDPRulesTabChanges()
		{
			// Same pattern as saveAlertRulesTabChanges, first for request rules and then for
			// response rules, both through config.updateIdpRule. The checkbox sits in the third
			// subitem and the ID in the fourth.
			bool rtnValue = true;
			int i;
			GlacialComponents.Controls.GLItem glItem = new GlacialComponents.Controls.GLItem();
			IEnumerator enumerator = IDPRequestList.Items.GetEnumerator();

			while(enumerator.MoveNext())
			{
				i = 0;
				glItem = (GlacialComponents.Controls.GLItem)enumerator.Current;
				CheckBox statusCheckBox = (CheckBox)glItem.SubItems[2].Control;
				bool status = statusCheckBox.Checked;
				int idpRequestId;
				try
				{
					idpRequestId = Int32.Parse(glItem.SubItems[3].Text);
				}
				catch(FormatException ex)
				{
					Util.Utility.Error(this, ex.Message);
					idpRequestId = -1;
				}
				i = 0;
				for(; i < wsdlPolicy.requestIdpRules.Length; i++)
				{
					if(wsdlPolicy.requestIdpRules[i].ID == idpRequestId)
						break;
				}

				IsaIdpRuleSettings idpRuleSettings = wsdlPolicy.requestIdpRules[i].settings;
				idpRuleSettings.enabled = status;
				IsaConfigError saveError = config.updateIdpRule(idpRequestId, idpRuleSettings);
				if(saveError.errorCode != 0)
				{
					Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[saveError.errorCode], saveError.reason);
					rtnValue = false;
				}
			}

			enumerator = IDPResponseList.Items.GetEnumerator();

			while(enumerator.MoveNext())
			{
				i = 0;
				glItem = (GlacialComponents.Controls.GLItem)enumerator.Current;
				CheckBox statusCheckBox = (CheckBox)glItem.SubItems[2].Control;
				bool status = statusCheckBox.Checked;
				int idpResponseId;
				try
				{
					idpResponseId = Int32.Parse(glItem.SubItems[3].Text);
				}
				catch(FormatException ex)
				{
					Util.Utility.Error(this, ex.Message);
					idpResponseId = -1;
				}
				i = 0;
				for(; i < wsdlPolicy.responseIdpRules.Length; i++)
				{
					if(wsdlPolicy.responseIdpRules[i].ID == idpResponseId)
						break;
				}

				IsaIdpRuleSettings idpRuleSettings = wsdlPolicy.responseIdpRules[i].settings;
				idpRuleSettings.enabled = status;
				IsaConfigError saveError = config.updateIdpRule(idpResponseId, idpRuleSettings);
				if(saveError.errorCode != 0)
				{
					Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[saveError.errorCode], saveError.reason);
					rtnValue = false;
				}
			}
			return rtnValue;
		}

		private void IDPTabApplyButton_Click(object sender, System.EventArgs e)
		{
			this.saveIDPRulesTabChanges();
		}

		private void IDPTabCancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void IDPTabOKButton_Click(object sender, System.EventArgs e)
		{
			if(saveIDPRulesTabChanges())
			{
				this.Close();
			}
		}

		private void OperationEditInputMessage_Click(object sender, System.EventArgs e)
		{
			// Refresh only redraws the list; the operations grid is not refilled after the editor
			// closes.
			this.editInputMessageSettings();
			this.WsdlOperationsList.Refresh();
		}

		private void OperationEditOutputMessage_Click(object sender, System.EventArgs e)
		{
			this.editOutputMessageSettings();
			this.WsdlOperationsList.Refresh();
		}
		#endregion
		private void ServicesContextMenu_Popup(object sender, System.EventArgs e)
		{
			// With a selection every item is made visible and Show Operations is then hidden
			// again, so only Edit Port Settings is offered. With no selection the menu is passed
			// to Utility.HideContextMenu.
			if(WsdlServiceListView.SelectedItems.Count > 0)
			{
				IEnumerator enumerator =  ServicesContextMenu.MenuItems.GetEnumerator();
				while(enumerator.MoveNext())
				{
					MenuItem mItem = (MenuItem)enumerator.Current;
					mItem.Visible = true;
				}
				ShowOperationsMenuItem.Visible = false;
			}
			else
			{
				Utility.HideContextMenu(this.ServicesContextMenu);
			}
		}

		private void WsdlOperationsContextMenu_Popup(object sender, System.EventArgs e)
		{
			if(WsdlOperationsList.SelectedItems.Count > 0)
			{
				IEnumerator enumerator =  WsdlOperationsContextMenu.MenuItems.GetEnumerator();
				while(enumerator.MoveNext())
				{
					MenuItem mItem = (MenuItem)enumerator.Current;
					mItem.Visible = true;
				}
			}
			else
			{
				Utility.HideContextMenu(this.WsdlOperationsContextMenu);
			}
		}

		private void idpRequestContextMenu_Popup(object sender, System.EventArgs e)
		{
			// Edit Details acts only on the focused row, so it is hidden when more than one rule
			// is selected; Delete handles all selected rows.
			if(IDPRequestList.SelectedItems.Count > 0)
			{
				if(IDPRequestList.SelectedItems.Count > 1)
				{
					idpRequestEditDetailsMenuItem.Visible = false;
				}
				else
				{
					idpRequestEditDetailsMenuItem.Visible = true;
				}
				idpRequestDeleteMenuItem.Visible = true;
			}
			else
			{
				Utility.HideContextMenu(this.idpRequestContextMenu);
			}
		}

		private void idpResponseContextMenu_Popup(object sender, System.EventArgs e)
		{
			// Same rule as the request menu: Edit Details only for a single selection, Delete for
			// any selection.
			if(IDPResponseList.SelectedItems.Count > 0)
			{
				if(IDPResponseList.SelectedItems.Count > 1)
				{
					idpResponseEditDetailsMenuItem.Visible = false;
				}
				else
				{
					idpResponseEditDetailsMenuItem.Visible = true;
				}
				idpResponseDeleteMenuItem.Visible = true;
			}
			else
			{
				Utility.HideContextMenu(this.idpResponseContextMenu);
			}
		}

		private void AlertRulesContextMenu_Popup(object sender, System.EventArgs e)
		{
			// Same rule for alert rules: Edit Details only for a single selection, Delete for any
			// selection.
			if(AlertRulesList.SelectedItems.Count > 0)
			{
				if(AlertRulesList.SelectedItems.Count > 1)
				{
					this.AlertEditDetailsMenuItem.Visible = false;
				}
				else
				{
					this.AlertEditDetailsMenuItem.Visible = true;
				}
				this.AlertDeleteMenuItem.Visible = true;
			}
			else
			{
				Utility.HideContextMenu(this.AlertRulesContextMenu);
			}		
		}

		/// <summary>
		/// Write-only. When bUpdate is false it must be set before the form loads, because
		/// fillServicesList looks up each port's listener in it.
		/// </summary>
		public Hashtable WebListeners
		{
			set
			{
				webListeners = value;
			}
		}

		/// <summary>
		/// Order matters: the operations grid is saved while serviceIndex and portIndex still name
		/// the previously shown port, then the indexes move to the new row and the grid is refilled
		/// for it. This writes operation changes to config at once, before OK or Apply.
		/// </summary>
		private void WsdlServiceListView_SelectedIndexChanged(object source, ClickEventArgs e)
		{
			saveOperationChanges();
			setServicePortIndex();
			refreshOperationsDataGrid();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Function to save all changes done in all tabs
		/// It also calls respective methos to update the firewall policy
		/// </summary>
		/// <returns>true when successfull</returns>
		private bool SaveAllTabs()
		{
			// Saves Services (ports, operations, firewall rules), IDP rules, Settings and Alert
			// rules in that order, and returns false at the first part that fails; parts already
			// saved stay written. The Documents tab has nothing to save.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			if(!saveServicesTabChanges())
			{
				return false;
			}
			if(!saveIDPRulesTabChanges())
			{
				return false;
			}
			if(!saveSettingsTabChanges())
			{
				return false;
			}
			if(!saveAlertRulesTabChanges())
			{
				return false;
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			return true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// With no pending changes OK just closes; otherwise it closes only when SaveAllTabs
			// succeeds.
			if(!CanApply)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				this.Close();
				return;
			}
			if(SaveAllTabs())
			{
				this.Close();
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// CanApply is cleared after SaveAllTabs whatever that call returns.
			if(!CanApply)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				return;
			}
			this.SaveAllTabs();
			CanApply = false;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// These change handlers only mark the form as changed; the values themselves are read from
		/// the controls when SaveAllTabs runs.
		/// </summary>
		private void SOAPEnvelopCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void SOAPHeaderCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void AdditionalSOAPHeaderCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void SOAPBodyCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void SettingsDescriptionTextBox_TextChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void ServiceStatusCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void OperationStatusCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void aclComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void idpRequestStatusCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void idpResponseStatusCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void alertStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}

		private void WSIValidationCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			CanApply = true;
		}
	}
}
