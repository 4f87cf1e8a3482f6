/*
 * Drives a nine-page wizard that turns a WSDL document into a web service policy in the
 * XWallConfig service, and then into one FPC web publishing rule per WSDL port. One dialog serves
 * three modes, chosen by the SecurePublish, UpgradeMode and RepairMode properties together with
 * RuleId; the Load handlers and the page-skipping logic read these. Next calls a Process method
 * for the current page, and that method writes to the service as it goes: the WSDL page uploads
 * the policy and sets ruleId, later pages update operations and ports, and Finish creates the
 * firewall rules. Per-port public names and listener choices pass between pages in two Hashtables
 * keyed by port ID. CleanUp deletes what a new-rule run created.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using FPCLib;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement;
using UtilityLibrary.Wizards;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Publishing
{
    /// <summary>
    /// A dialog that present the wizard to create a wsdl publishing rule.
    /// </summary>
    public class PublishWebServiceForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the nine pages in this order: welcome, rule action, secure option, WSDL, ACL,
        /// public name, web listener, advanced settings, finish. Each page's Index equals its
        /// position, and the Step values set in the Next and Back handlers are counted against
        /// these indexes when pages are skipped.
        /// </summary>
        private UtilityLibrary.Wizards.WizardForm mainWizardForm;
        private UtilityLibrary.Wizards.WizardWelcomePage welcomePage;
        private UtilityLibrary.Wizards.WizardPageBase ruleActionPage;
        private UtilityLibrary.Wizards.WizardPageBase secureOptionPage;
        private UtilityLibrary.Wizards.WizardPageBase wsdlPage;
        private UtilityLibrary.Wizards.WizardPageBase aclPage;
        private UtilityLibrary.Wizards.WizardPageBase publicNamePage;
        private UtilityLibrary.Wizards.WizardPageBase webListenerPage;
        private UtilityLibrary.Wizards.WizardPageBase advancedSettingsPage;
        private UtilityLibrary.Wizards.WizardFinalPage finishPage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton allowAction;
        private System.Windows.Forms.RadioButton denyAction;
        private System.Windows.Forms.RadioButton library;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox ruleName;
        private System.Windows.Forms.RadioButton localLocation;
        private System.Windows.Forms.Button localBrowse;
        private System.Windows.Forms.TextBox wsdlLocalLocation;
        private System.Windows.Forms.RadioButton urlLocation;
        private System.Windows.Forms.Button uddiBrowse;
        private System.Windows.Forms.TextBox wsdlUrlLocation;
        private System.Windows.Forms.Button librarySelect;
        private System.Windows.Forms.TextBox configSummary;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label15;
        private OpenFileDialog openWSDLFileDlg;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ListView listenerProperties;
        private ColumnHeader property;
        private ColumnHeader value;
        private System.Windows.Forms.TextBox wsdlLibrary;
        private System.Windows.Forms.TextBox description;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button changeAdvanceSettings;
        private ImageList wizardImageList;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label16;
        private PictureBox secureOptionPicture;
        private ImageList secureOptionImageList;
        private RadioButton secureClients;
        private RadioButton secureWebServer;
        private RadioButton secureClientsAndWebServer;
        private Label secureListenerWarning;
        private PictureBox secureListenerWarningImage;
        private Label label18;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Declarations

        /// <summary>
        /// FPC and config service handles, taken from Util.Utility in the constructor. Most policy
        /// reads and writes in the wizard go through config, and firewall rules are created and
        /// removed through fpcArray.
        /// </summary>
        private FPC                          fpc                                 = null;
        private FPCArray                     fpcArray                            = null;
	    private XWallConfig                  config                              = null;
        /// <summary>
        /// Set once ProcessWsdlPage has created or upgraded the WSDL policy. Going Back from the
        /// ACL page, and CleanUp, delete the policy only when this flag is true, and only in
        /// new-rule mode.
        /// </summary>
        private bool                         isRuleCreated                       = false;
        /// <summary>
        /// Set in ProcessFinishPage as soon as a per-port firewall rule has been fetched or added.
        /// CleanUp reads it to decide whether firewall rules and their stored settings must be
        /// removed.
        /// </summary>
        private bool                         isFireWallPolicyCreated             = false;
        /// <summary>
        /// Stays -1 until a new policy is uploaded, and is then set from the service's returned ID.
        /// In upgrade and repair mode the caller supplies the existing policy's ID through RuleId.
        /// </summary>
        private int                          ruleId                              = (-1);
        /// <summary>
        /// Starting values shown by the AdvanceFilterSettings dialog in
        /// advanceFilterSettings_Click. They are replaced by the dialog's edited text only when it
        /// closes with OK.
        /// </summary>
        private string                       filterExpression                    = "(/.*)?";
        private string                       replaceExpression                   = "$0";
        private bool                         isSecurePublish                     = false;
        private bool                         isUpgradeMode                       = false;
        private bool                         isRepairMode                        = false;
        /// <summary>
        /// Built by librarySelect_Click and reset to null when that dialog is cancelled.
        /// ProcessWsdlPage refuses the library option while this is null or the library text box is
        /// empty.
        /// </summary>
        private IsaWsdlLibraryEgg            wsdlLibraryEgg                      = null;
        private ColumnHeader portName;
        private ListView portList;
        private ColumnHeader publicName;
        private ColumnHeader Folder;
        private ColumnHeader Group;
        private ColumnHeader WSDLAccess;        
        /// <summary>
        /// A single floating port editor reused across clicks on portList. It is recreated only
        /// when null or no longer created, and closed in mainWizardForm_WizardClosed.
        /// </summary>
        private PortSettingsForm             portSettingsForm                    = null;
        /// <summary>
        /// Maps port ID to PortSettings, which holds the public name and the IsaWsdlPort it came
        /// from. ProcessPublicNamePage fills it; the public name page and ProcessFinishPage read
        /// it.
        /// </summary>
        private System.Collections.Hashtable portFPCTable                        = new System.Collections.Hashtable();
        /// <summary>
        /// Maps port ID to the chosen web listener name. ProcessWebListenerPage fills it,
        /// fillPortListForWebListener uses it to preselect the combo boxes, and ProcessFinishPage
        /// uses it to name each rule's listener.
        /// </summary>
        private System.Collections.Hashtable portWLTable                         = new System.Collections.Hashtable();
        private GlacialComponents.Controls.GlacialList listOperationsGlacial;
        /// <summary>
        /// Snapshots of the existing policy's per-port settings and listener names, built in
        /// welcomePage_Load for upgrade and repair. PageShown later makes the working tables refer
        /// to these same Hashtable objects.
        /// </summary>
        private System.Collections.Hashtable oldPortFPCTable                     = new System.Collections.Hashtable();
        private System.Collections.Hashtable oldPortWLTable                      = new System.Collections.Hashtable();

        #endregion Declarations
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Read in ProcessFinishPage to set DelegateBasicCredentials on every rule created. It is
        /// unchecked again each time the advanced settings page loads.
        /// </summary>
        private System.Windows.Forms.CheckBox forwardBasicAuthCredentials;
        /// <summary>
        /// Has one row per WSDL port, with the row's Tag holding the port ID and a listener combo
        /// box in sub-item 1. Both ProcessWebListenerPage and the finish summary read these rows.
        /// </summary>
        private GlacialComponents.Controls.GlacialList portListForWebListener;

        #region Constructors
        
	    /// <summary>
	    /// Required constructor
	    /// </summary>

        public PublishWebServiceForm()
        {
            // Controls must exist before the handlers run. The FPC and config handles are only
            // taken here; no service call is made until a page loads or is advanced.
            InitializeComponent();
            fpc = Util.Utility.Fpc;
            fpcArray = Util.Utility.FpcArray;
            config = Util.Utility.XWConfig;
        }

        #endregion Constructors

        #region Cleanup

	    /// <summary>
	    /// Clean up any resources being used.
	    /// </summary>

	    protected override void Dispose(bool disposing)
	    {
		    // Disposes only the designer container. The floating port editor is closed and
		    // disposed in mainWizardForm_WizardClosed instead.
		    if (disposing)
		    {
			    if (components != null) 
			    {
				    components.Dispose();
			    }
            }
            base.Dispose (disposing);
        }

        #endregion Cleanup

        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PublishWebServiceForm));
            GlacialComponents.Controls.GLColumn oGLColumn1 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn oGLColumn2 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn oGLColumn3 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn oGLColumn4 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn oGLColumn5 = new GlacialComponents.Controls.GLColumn();
            this.mainWizardForm = new UtilityLibrary.Wizards.WizardForm();
            this.welcomePage = new UtilityLibrary.Wizards.WizardWelcomePage();
            this.label18 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.description = new System.Windows.Forms.TextBox();
            this.ruleName = new System.Windows.Forms.TextBox();
            this.wizardImageList = new System.Windows.Forms.ImageList(this.components);
            this.ruleActionPage = new UtilityLibrary.Wizards.WizardPageBase();
            this.denyAction = new System.Windows.Forms.RadioButton();
            this.allowAction = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.secureOptionPage = new UtilityLibrary.Wizards.WizardPageBase();
            this.secureOptionPicture = new System.Windows.Forms.PictureBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.secureClientsAndWebServer = new System.Windows.Forms.RadioButton();
            this.secureWebServer = new System.Windows.Forms.RadioButton();
            this.secureClients = new System.Windows.Forms.RadioButton();
            this.wsdlPage = new UtilityLibrary.Wizards.WizardPageBase();
            this.wsdlLibrary = new System.Windows.Forms.TextBox();
            this.librarySelect = new System.Windows.Forms.Button();
            this.urlLocation = new System.Windows.Forms.RadioButton();
            this.uddiBrowse = new System.Windows.Forms.Button();
            this.wsdlUrlLocation = new System.Windows.Forms.TextBox();
            this.library = new System.Windows.Forms.RadioButton();
            this.localLocation = new System.Windows.Forms.RadioButton();
            this.localBrowse = new System.Windows.Forms.Button();
            this.wsdlLocalLocation = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.aclPage = new UtilityLibrary.Wizards.WizardPageBase();
            this.listOperationsGlacial = new GlacialComponents.Controls.GlacialList();
            this.publicNamePage = new UtilityLibrary.Wizards.WizardPageBase();
            this.portList = new System.Windows.Forms.ListView();
            this.portName = new System.Windows.Forms.ColumnHeader();
            this.publicName = new System.Windows.Forms.ColumnHeader();
            this.Folder = new System.Windows.Forms.ColumnHeader();
            this.Group = new System.Windows.Forms.ColumnHeader();
            this.WSDLAccess = new System.Windows.Forms.ColumnHeader();
            this.webListenerPage = new UtilityLibrary.Wizards.WizardPageBase();
            this.portListForWebListener = new GlacialComponents.Controls.GlacialList();
            this.secureListenerWarningImage = new System.Windows.Forms.PictureBox();
            this.secureListenerWarning = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.listenerProperties = new System.Windows.Forms.ListView();
            this.property = new System.Windows.Forms.ColumnHeader();
            this.value = new System.Windows.Forms.ColumnHeader();
            this.label9 = new System.Windows.Forms.Label();
            this.advancedSettingsPage = new UtilityLibrary.Wizards.WizardPageBase();
            this.changeAdvanceSettings = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.finishPage = new UtilityLibrary.Wizards.WizardFinalPage();
            this.configSummary = new System.Windows.Forms.TextBox();
            this.openWSDLFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.secureOptionImageList = new System.Windows.Forms.ImageList(this.components);
            this.forwardBasicAuthCredentials = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.welcomePage.SuspendLayout();
            this.ruleActionPage.SuspendLayout();
            this.secureOptionPage.SuspendLayout();
            this.wsdlPage.SuspendLayout();
            this.aclPage.SuspendLayout();
            this.publicNamePage.SuspendLayout();
            this.webListenerPage.SuspendLayout();
            this.advancedSettingsPage.SuspendLayout();
            this.finishPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainWizardForm
            // 
            this.mainWizardForm.Location = new System.Drawing.Point(0, 0);
            this.mainWizardForm.Name = "mainWizardForm";
            this.mainWizardForm.PageIndex = 7;
            this.mainWizardForm.Pages.AddRange(new UtilityLibrary.Wizards.WizardPageBase[] {
            this.welcomePage,
            this.ruleActionPage,
            this.secureOptionPage,
            this.wsdlPage,
            this.aclPage,
            this.publicNamePage,
            this.webListenerPage,
            this.advancedSettingsPage,
            this.finishPage});
            this.mainWizardForm.ShowCancelConfirm = false;
            this.mainWizardForm.Size = new System.Drawing.Size(495, 396);
            this.mainWizardForm.TabIndex = 0;
            this.mainWizardForm.Next += new UtilityLibrary.Wizards.WizardForm.WizardNextEventHandler(this.mainWizardForm_Next);
            this.mainWizardForm.Back += new UtilityLibrary.Wizards.WizardForm.WizardNextEventHandler(this.mainWizardForm_Back);
            this.mainWizardForm.Finish += new UtilityLibrary.Wizards.WizardForm.WizardNextEventHandler(this.mainWizardForm_Finish);
            this.mainWizardForm.WizardClosed += new System.EventHandler(this.mainWizardForm_WizardClosed);
            this.mainWizardForm.Cancel += new UtilityLibrary.Wizards.WizardForm.WizardCancelEventHandler(this.mainWizardForm_Cancel);
            this.mainWizardForm.PageShown += new UtilityLibrary.Wizards.WizardForm.WizardNextEventHandler(this.mainWizardForm_PageShown);
            // 
            // welcomePage
            // 
            this.welcomePage.BackColor = System.Drawing.Color.White;
            this.welcomePage.Controls.Add(this.label18);
            this.welcomePage.Controls.Add(this.label4);
            this.welcomePage.Controls.Add(this.description);
            this.welcomePage.Controls.Add(this.ruleName);
            this.welcomePage.Description = "This wizard helps you create a Web Service publishing rule. Web Service publishin" +
                "g rule maps the incoming client SOAP requests to the appropriate published Web " +
                "Service.";
            this.welcomePage.Description2 = "&Web Service publishing rule name:";
            this.welcomePage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("welcomePage.HeaderImage")));
            this.welcomePage.ImageIndex = 0;
            this.welcomePage.ImageList = this.wizardImageList;
            this.welcomePage.Index = 0;
            this.welcomePage.Name = "welcomePage";
            this.welcomePage.Size = new System.Drawing.Size(495, 349);
            this.welcomePage.TabIndex = 0;
            this.welcomePage.Title = "Welcome to New Web Service Publishing Rule Wizard";
            this.welcomePage.WizardPageParent = this.mainWizardForm;
            this.welcomePage.Load += new System.EventHandler(this.welcomePage_Load);
            // 
            // label18
            // 
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label18.ForeColor = System.Drawing.Color.Red;
            this.label18.Location = new System.Drawing.Point(184, 132);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(268, 56);
            this.label18.TabIndex = 18;
            this.label18.Text = "NOTE: Make sure that the Web Listener that you want to use with this policy is al" +
                "ready created. To create Web Listener use Toolbox on Firewall Policy node in ISA" +
                " Management Console.";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(184, 248);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 16);
            this.label4.TabIndex = 16;
            this.label4.Text = "Description:";
            // 
            // description
            // 
            this.description.Location = new System.Drawing.Point(186, 264);
            this.description.Name = "description";
            this.description.Size = new System.Drawing.Size(256, 20);
            this.description.TabIndex = 2;
            this.description.Text = "";
            // 
            // ruleName
            // 
            this.ruleName.Location = new System.Drawing.Point(186, 210);
            this.ruleName.MaxLength = 32;
            this.ruleName.Name = "ruleName";
            this.ruleName.Size = new System.Drawing.Size(256, 20);
            this.ruleName.TabIndex = 1;
            this.ruleName.Text = "";
            // 
            // wizardImageList
            // 
            this.wizardImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.wizardImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("wizardImageList.ImageStream")));
            this.wizardImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ruleActionPage
            // 
            this.ruleActionPage.Controls.Add(this.denyAction);
            this.ruleActionPage.Controls.Add(this.allowAction);
            this.ruleActionPage.Controls.Add(this.label1);
            this.ruleActionPage.Description = "Specify how you want this rule to respond when rules conditions are met.";
            this.ruleActionPage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("ruleActionPage.HeaderImage")));
            this.ruleActionPage.ImageIndex = 0;
            this.ruleActionPage.Index = 1;
            this.ruleActionPage.Name = "ruleActionPage";
            this.ruleActionPage.Size = new System.Drawing.Size(479, 285);
            this.ruleActionPage.TabIndex = 0;
            this.ruleActionPage.Title = "Select Rule Action";
            this.ruleActionPage.WizardPageParent = this.mainWizardForm;
            this.ruleActionPage.Load += new System.EventHandler(this.ruleActionPage_Load);
            // 
            // denyAction
            // 
            this.denyAction.Location = new System.Drawing.Point(24, 48);
            this.denyAction.Name = "denyAction";
            this.denyAction.Size = new System.Drawing.Size(104, 16);
            this.denyAction.TabIndex = 11;
            this.denyAction.Text = "&Deny";
            // 
            // allowAction
            // 
            this.allowAction.Checked = true;
            this.allowAction.Location = new System.Drawing.Point(24, 28);
            this.allowAction.Name = "allowAction";
            this.allowAction.Size = new System.Drawing.Size(104, 16);
            this.allowAction.TabIndex = 10;
            this.allowAction.TabStop = true;
            this.allowAction.Text = "&Allow";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(392, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Action to take when rule conditions are met:";
            // 
            // secureOptionPage
            // 
            this.secureOptionPage.Controls.Add(this.secureOptionPicture);
            this.secureOptionPage.Controls.Add(this.label16);
            this.secureOptionPage.Controls.Add(this.label12);
            this.secureOptionPage.Controls.Add(this.label8);
            this.secureOptionPage.Controls.Add(this.secureClientsAndWebServer);
            this.secureOptionPage.Controls.Add(this.secureWebServer);
            this.secureOptionPage.Controls.Add(this.secureClients);
            this.secureOptionPage.Description = "Specify which connections will be secured.";
            this.secureOptionPage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("secureOptionPage.HeaderImage")));
            this.secureOptionPage.Index = 2;
            this.secureOptionPage.Name = "secureOptionPage";
            this.secureOptionPage.Size = new System.Drawing.Size(479, 285);
            this.secureOptionPage.TabIndex = 0;
            this.secureOptionPage.Title = "Bridging Mode";
            this.secureOptionPage.WizardPageParent = this.mainWizardForm;
            this.secureOptionPage.Load += new System.EventHandler(this.secureOptionPage_Load);
            // 
            // secureOptionPicture
            // 
            this.secureOptionPicture.Location = new System.Drawing.Point(40, 184);
            this.secureOptionPicture.Name = "secureOptionPicture";
            this.secureOptionPicture.Size = new System.Drawing.Size(396, 64);
            this.secureOptionPicture.TabIndex = 6;
            this.secureOptionPicture.TabStop = false;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(40, 148);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(412, 28);
            this.label16.TabIndex = 5;
            this.label16.Text = "ISA Server will establish a secure connection with both the client computers and" +
                " with the Web server.";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(40, 88);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(412, 28);
            this.label12.TabIndex = 4;
            this.label12.Text = "ISA Server will establish a standard connection with the client, and a secure co" +
                "nnection with the Web server.";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(40, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(412, 28);
            this.label8.TabIndex = 3;
            this.label8.Text = "ISA Server will establish a secure connection with the client computers and a st" +
                "andard connection with the Web server.";
            // 
            // secureClientsAndWebServer
            // 
            this.secureClientsAndWebServer.Location = new System.Drawing.Point(24, 124);
            this.secureClientsAndWebServer.Name = "secureClientsAndWebServer";
            this.secureClientsAndWebServer.Size = new System.Drawing.Size(268, 16);
            this.secureClientsAndWebServer.TabIndex = 2;
            this.secureClientsAndWebServer.Text = "&Secure Connection to Clients and Web server";
            this.secureClientsAndWebServer.CheckedChanged += new System.EventHandler(this.secureClientsAndWebServer_CheckedChanged);
            // 
            // secureWebServer
            // 
            this.secureWebServer.Location = new System.Drawing.Point(24, 68);
            this.secureWebServer.Name = "secureWebServer";
            this.secureWebServer.Size = new System.Drawing.Size(208, 16);
            this.secureWebServer.TabIndex = 1;
            this.secureWebServer.Text = "Secure Connection to &Web server";
            this.secureWebServer.CheckedChanged += new System.EventHandler(this.secureWebServer_CheckedChanged);
            // 
            // secureClients
            // 
            this.secureClients.Location = new System.Drawing.Point(24, 12);
            this.secureClients.Name = "secureClients";
            this.secureClients.Size = new System.Drawing.Size(180, 16);
            this.secureClients.TabIndex = 0;
            this.secureClients.Text = "Secure Connection to &clients";
            this.secureClients.CheckedChanged += new System.EventHandler(this.secureClients_CheckedChanged);
            // 
            // wsdlPage
            // 
            this.wsdlPage.Controls.Add(this.wsdlLibrary);
            this.wsdlPage.Controls.Add(this.librarySelect);
            this.wsdlPage.Controls.Add(this.urlLocation);
            this.wsdlPage.Controls.Add(this.uddiBrowse);
            this.wsdlPage.Controls.Add(this.wsdlUrlLocation);
            this.wsdlPage.Controls.Add(this.library);
            this.wsdlPage.Controls.Add(this.localLocation);
            this.wsdlPage.Controls.Add(this.localBrowse);
            this.wsdlPage.Controls.Add(this.wsdlLocalLocation);
            this.wsdlPage.Controls.Add(this.label2);
            this.wsdlPage.Description = "Specify the Web Service to Publish for this Policy.";
            this.wsdlPage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("wsdlPage.HeaderImage")));
            this.wsdlPage.Index = 3;
            this.wsdlPage.Name = "wsdlPage";
            this.wsdlPage.Size = new System.Drawing.Size(479, 285);
            this.wsdlPage.TabIndex = 0;
            this.wsdlPage.Title = "Select Web Service to Publish";
            this.wsdlPage.WizardPageParent = this.mainWizardForm;
            this.wsdlPage.Load += new System.EventHandler(this.wsdlPage_Load);
            // 
            // wsdlLibrary
            // 
            this.wsdlLibrary.Enabled = false;
            this.wsdlLibrary.Location = new System.Drawing.Point(41, 178);
            this.wsdlLibrary.Name = "wsdlLibrary";
            this.wsdlLibrary.ReadOnly = true;
            this.wsdlLibrary.Size = new System.Drawing.Size(301, 20);
            this.wsdlLibrary.TabIndex = 28;
            this.wsdlLibrary.Text = "";
            // 
            // librarySelect
            // 
            this.librarySelect.Enabled = false;
            this.librarySelect.Location = new System.Drawing.Point(359, 177);
            this.librarySelect.Name = "librarySelect";
            this.librarySelect.TabIndex = 29;
            this.librarySelect.Text = "&Select...";
            this.librarySelect.Click += new System.EventHandler(this.librarySelect_Click);
            // 
            // urlLocation
            // 
            this.urlLocation.Location = new System.Drawing.Point(25, 100);
            this.urlLocation.Name = "urlLocation";
            this.urlLocation.Size = new System.Drawing.Size(242, 17);
            this.urlLocation.TabIndex = 24;
            this.urlLocation.Text = "U&RL of WSDL file:";
            this.urlLocation.CheckedChanged += new System.EventHandler(this.urlLocation_CheckedChanged);
            // 
            // uddiBrowse
            // 
            this.uddiBrowse.Enabled = false;
            this.uddiBrowse.Location = new System.Drawing.Point(359, 121);
            this.uddiBrowse.Name = "uddiBrowse";
            this.uddiBrowse.TabIndex = 26;
            this.uddiBrowse.Text = "&UDDI...";
            this.uddiBrowse.Click += new System.EventHandler(this.uddiBrowse_Click);
            // 
            // wsdlUrlLocation
            // 
            this.wsdlUrlLocation.Enabled = false;
            this.wsdlUrlLocation.Location = new System.Drawing.Point(41, 122);
            this.wsdlUrlLocation.Name = "wsdlUrlLocation";
            this.wsdlUrlLocation.Size = new System.Drawing.Size(301, 20);
            this.wsdlUrlLocation.TabIndex = 25;
            this.wsdlUrlLocation.Text = "";
            // 
            // library
            // 
            this.library.Location = new System.Drawing.Point(25, 156);
            this.library.Name = "library";
            this.library.Size = new System.Drawing.Size(104, 19);
            this.library.TabIndex = 27;
            this.library.Text = "WSDL &Library:";
            this.library.CheckedChanged += new System.EventHandler(this.library_CheckedChanged);
            // 
            // localLocation
            // 
            this.localLocation.Checked = true;
            this.localLocation.Location = new System.Drawing.Point(25, 42);
            this.localLocation.Name = "localLocation";
            this.localLocation.Size = new System.Drawing.Size(242, 17);
            this.localLocation.TabIndex = 21;
            this.localLocation.TabStop = true;
            this.localLocation.Text = "Location of &WSDL file:";
            this.localLocation.CheckedChanged += new System.EventHandler(this.localLocation_CheckedChanged);
            // 
            // localBrowse
            // 
            this.localBrowse.Location = new System.Drawing.Point(359, 63);
            this.localBrowse.Name = "localBrowse";
            this.localBrowse.TabIndex = 23;
            this.localBrowse.Text = "&Browse...";
            this.localBrowse.Click += new System.EventHandler(this.localBrowse_Click);
            // 
            // wsdlLocalLocation
            // 
            this.wsdlLocalLocation.Location = new System.Drawing.Point(41, 64);
            this.wsdlLocalLocation.Name = "wsdlLocalLocation";
            this.wsdlLocalLocation.Size = new System.Drawing.Size(301, 20);
            this.wsdlLocalLocation.TabIndex = 22;
            this.wsdlLocalLocation.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(25, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(393, 28);
            this.label2.TabIndex = 0;
            this.label2.Text = "You can enter the location of the WSDL file or select a WSDL Library from the lis" +
                "t.";
            // 
            // aclPage
            // 
            this.aclPage.Controls.Add(this.listOperationsGlacial);
            this.aclPage.Description = "You can apply the rule to requests from all users. Or, you can limit access to s" +
                "pecific group.";
            this.aclPage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("aclPage.HeaderImage")));
            this.aclPage.Index = 4;
            this.aclPage.Name = "aclPage";
            this.aclPage.Size = new System.Drawing.Size(479, 285);
            this.aclPage.TabIndex = 0;
            this.aclPage.Title = "Set Access Control List";
            this.aclPage.WizardPageParent = this.mainWizardForm;
            this.aclPage.Load += new System.EventHandler(this.aclPage_Load);
            // 
            // listOperationsGlacial
            // 
            this.listOperationsGlacial.AllowColumnResize = true;
            this.listOperationsGlacial.AllowMultiselect = false;
            this.listOperationsGlacial.AlternateBackground = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(234)), ((System.Byte)(234)));
            this.listOperationsGlacial.AlternatingColors = true;
            this.listOperationsGlacial.AutoHeight = true;
            this.listOperationsGlacial.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.listOperationsGlacial.BackgroundStretchToFit = true;
            oGLColumn1.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
            oGLColumn1.CheckBoxes = false;
            oGLColumn1.ImageIndex = -1;
            oGLColumn1.Name = "operation";
            oGLColumn1.NumericSort = false;
            oGLColumn1.Text = "Operation";
            oGLColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            oGLColumn1.Width = 200;
            oGLColumn2.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
            oGLColumn2.CheckBoxes = false;
            oGLColumn2.ImageIndex = -1;
            oGLColumn2.Name = "group";
            oGLColumn2.NumericSort = false;
            oGLColumn2.Text = "Group";
            oGLColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            oGLColumn2.Width = 138;
            oGLColumn3.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
            oGLColumn3.CheckBoxes = false;
            oGLColumn3.ImageIndex = -1;
            oGLColumn3.Name = "enabled";
            oGLColumn3.NumericSort = false;
            oGLColumn3.Text = "Enabled";
            oGLColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            oGLColumn3.Width = 50;
            this.listOperationsGlacial.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
            oGLColumn1,
            oGLColumn2,
            oGLColumn3});
            this.listOperationsGlacial.ControlStyle = GlacialComponents.Controls.GLControlStyles.Normal;
            this.listOperationsGlacial.FullRowSelect = true;
            this.listOperationsGlacial.GridColor = System.Drawing.Color.LightGray;
            this.listOperationsGlacial.GridLines = GlacialComponents.Controls.GLGridLines.gridBoth;
            this.listOperationsGlacial.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridSolid;
            this.listOperationsGlacial.GridTypes = GlacialComponents.Controls.GLGridTypes.gridOnExists;
            this.listOperationsGlacial.HeaderHeight = 16;
            this.listOperationsGlacial.HeaderVisible = true;
            this.listOperationsGlacial.HeaderWordWrap = false;
            this.listOperationsGlacial.HotColumnTracking = false;
            this.listOperationsGlacial.HotItemTracking = false;
            this.listOperationsGlacial.HotTrackingColor = System.Drawing.Color.LightGray;
            this.listOperationsGlacial.HoverEvents = false;
            this.listOperationsGlacial.HoverTime = 1;
            this.listOperationsGlacial.ImageList = null;
            this.listOperationsGlacial.ItemHeight = 17;
            this.listOperationsGlacial.ItemWordWrap = false;
            this.listOperationsGlacial.Location = new System.Drawing.Point(40, 8);
            this.listOperationsGlacial.Name = "listOperationsGlacial";
            this.listOperationsGlacial.Selectable = true;
            this.listOperationsGlacial.SelectedTextColor = System.Drawing.Color.White;
            this.listOperationsGlacial.SelectionColor = System.Drawing.Color.DarkBlue;
            this.listOperationsGlacial.ShowBorder = true;
            this.listOperationsGlacial.ShowFocusRect = false;
            this.listOperationsGlacial.Size = new System.Drawing.Size(392, 264);
            this.listOperationsGlacial.SortType = GlacialComponents.Controls.SortTypes.InsertionSort;
            this.listOperationsGlacial.SuperFlatHeaderColor = System.Drawing.Color.White;
            this.listOperationsGlacial.TabIndex = 53;
            // 
            // publicNamePage
            // 
            this.publicNamePage.Controls.Add(this.portList);
            this.publicNamePage.Description = "Specify the public domain name or IP address of the Web Site you are publishing." +
                "";
            this.publicNamePage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("publicNamePage.HeaderImage")));
            this.publicNamePage.Index = 5;
            this.publicNamePage.Name = "publicNamePage";
            this.publicNamePage.Size = new System.Drawing.Size(479, 285);
            this.publicNamePage.TabIndex = 0;
            this.publicNamePage.Title = "Select Public Domain Name";
            this.publicNamePage.WizardPageParent = this.mainWizardForm;
            this.publicNamePage.Load += new System.EventHandler(this.publicNamePage_Load);
            // 
            // portList
            // 
            this.portList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.portName,
            this.publicName,
            this.Folder,
            this.Group,
            this.WSDLAccess});
            this.portList.FullRowSelect = true;
            this.portList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.portList.Location = new System.Drawing.Point(40, 8);
            this.portList.MultiSelect = false;
            this.portList.Name = "portList";
            this.portList.Size = new System.Drawing.Size(392, 264);
            this.portList.TabIndex = 0;
            this.portList.View = System.Windows.Forms.View.Details;
            this.portList.Click += new System.EventHandler(this.portList_Click);
            this.portList.SelectedIndexChanged += new System.EventHandler(this.portList_SelectedIndexChanged);
            // 
            // portName
            // 
            this.portName.Text = "Port";
            this.portName.Width = 92;
            // 
            // publicName
            // 
            this.publicName.Text = "Public Name";
            this.publicName.Width = 86;
            // 
            // Folder
            // 
            this.Folder.Text = "Folder";
            this.Folder.Width = 65;
            // 
            // Group
            // 
            this.Group.Text = "Group";
            // 
            // WSDLAccess
            // 
            this.WSDLAccess.Text = "WSDL Access";
            this.WSDLAccess.Width = 85;
            // 
            // webListenerPage
            // 
            this.webListenerPage.Controls.Add(this.portListForWebListener);
            this.webListenerPage.Controls.Add(this.secureListenerWarningImage);
            this.webListenerPage.Controls.Add(this.secureListenerWarning);
            this.webListenerPage.Controls.Add(this.label17);
            this.webListenerPage.Controls.Add(this.listenerProperties);
            this.webListenerPage.Controls.Add(this.label9);
            this.webListenerPage.Description = "The Web Listener specifies the IP addresses and port on which ISA Server computer" +
                " listens for incoming Web Requests.";
            this.webListenerPage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("webListenerPage.HeaderImage")));
            this.webListenerPage.Index = 6;
            this.webListenerPage.Name = "webListenerPage";
            this.webListenerPage.Size = new System.Drawing.Size(479, 285);
            this.webListenerPage.TabIndex = 0;
            this.webListenerPage.Title = "Select Web Listener";
            this.webListenerPage.WizardPageParent = this.mainWizardForm;
            this.webListenerPage.Load += new System.EventHandler(this.webListenerPage_Load);
            // 
            // portListForWebListener
            // 
            this.portListForWebListener.AllowColumnResize = true;
            this.portListForWebListener.AllowMultiselect = false;
            this.portListForWebListener.AlternateBackground = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(234)), ((System.Byte)(234)));
            this.portListForWebListener.AlternatingColors = false;
            this.portListForWebListener.AutoHeight = true;
            this.portListForWebListener.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.portListForWebListener.BackgroundStretchToFit = true;
            oGLColumn4.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
            oGLColumn4.CheckBoxes = false;
            oGLColumn4.ImageIndex = -1;
            oGLColumn4.Name = "port";
            oGLColumn4.NumericSort = false;
            oGLColumn4.Text = "Port";
            oGLColumn4.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            oGLColumn4.Width = 194;
            oGLColumn5.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
            oGLColumn5.CheckBoxes = false;
            oGLColumn5.ImageIndex = -1;
            oGLColumn5.Name = "webListener";
            oGLColumn5.NumericSort = false;
            oGLColumn5.Text = "Web Listener";
            oGLColumn5.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            oGLColumn5.Width = 194;
            this.portListForWebListener.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
            oGLColumn4,
            oGLColumn5});
            this.portListForWebListener.ControlStyle = GlacialComponents.Controls.GLControlStyles.Normal;
            this.portListForWebListener.FullRowSelect = true;
            this.portListForWebListener.GridColor = System.Drawing.Color.LightGray;
            this.portListForWebListener.GridLines = GlacialComponents.Controls.GLGridLines.gridBoth;
            this.portListForWebListener.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridNone;
            this.portListForWebListener.GridTypes = GlacialComponents.Controls.GLGridTypes.gridOnExists;
            this.portListForWebListener.HeaderHeight = 22;
            this.portListForWebListener.HeaderVisible = true;
            this.portListForWebListener.HeaderWordWrap = false;
            this.portListForWebListener.HotColumnTracking = false;
            this.portListForWebListener.HotItemTracking = false;
            this.portListForWebListener.HotTrackingColor = System.Drawing.Color.LightGray;
            this.portListForWebListener.HoverEvents = false;
            this.portListForWebListener.HoverTime = 1;
            this.portListForWebListener.ImageList = null;
            this.portListForWebListener.ItemHeight = 17;
            this.portListForWebListener.ItemWordWrap = false;
            this.portListForWebListener.Location = new System.Drawing.Point(40, 24);
            this.portListForWebListener.Name = "portListForWebListener";
            this.portListForWebListener.Selectable = true;
            this.portListForWebListener.SelectedTextColor = System.Drawing.Color.White;
            this.portListForWebListener.SelectionColor = System.Drawing.Color.DarkBlue;
            this.portListForWebListener.ShowBorder = true;
            this.portListForWebListener.ShowFocusRect = false;
            this.portListForWebListener.Size = new System.Drawing.Size(392, 104);
            this.portListForWebListener.SortType = GlacialComponents.Controls.SortTypes.InsertionSort;
            this.portListForWebListener.SuperFlatHeaderColor = System.Drawing.Color.White;
            this.portListForWebListener.TabIndex = 48;
            this.portListForWebListener.Text = "Web Listener";
            this.portListForWebListener.SelectedIndexChanged += new GlacialComponents.Controls.GlacialList.ClickedEventHandler(this.portListForWebListener_SelectedIndexChanged);
            // 
            // secureListenerWarningImage
            // 
            this.secureListenerWarningImage.Image = ((System.Drawing.Image)(resources.GetObject("secureListenerWarningImage.Image")));
            this.secureListenerWarningImage.Location = new System.Drawing.Point(24, 252);
            this.secureListenerWarningImage.Name = "secureListenerWarningImage";
            this.secureListenerWarningImage.Size = new System.Drawing.Size(20, 20);
            this.secureListenerWarningImage.TabIndex = 44;
            this.secureListenerWarningImage.TabStop = false;
            this.secureListenerWarningImage.Visible = false;
            // 
            // secureListenerWarning
            // 
            this.secureListenerWarning.Location = new System.Drawing.Point(44, 256);
            this.secureListenerWarning.Name = "secureListenerWarning";
            this.secureListenerWarning.Size = new System.Drawing.Size(272, 16);
            this.secureListenerWarning.TabIndex = 43;
            this.secureListenerWarning.Text = "The selected listener does not listen on HTTPS port.";
            this.secureListenerWarning.Visible = false;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(25, 136);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(108, 16);
            this.label17.TabIndex = 20;
            this.label17.Text = "Listener &Properties:";
            // 
            // listenerProperties
            // 
            this.listenerProperties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.property,
            this.value});
            this.listenerProperties.Location = new System.Drawing.Point(40, 152);
            this.listenerProperties.Name = "listenerProperties";
            this.listenerProperties.Size = new System.Drawing.Size(392, 104);
            this.listenerProperties.TabIndex = 42;
            this.listenerProperties.View = System.Windows.Forms.View.Details;
            // 
            // property
            // 
            this.property.Text = "Property";
            this.property.Width = 194;
            // 
            // value
            // 
            this.value.Text = "Value";
            this.value.Width = 194;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(25, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 16);
            this.label9.TabIndex = 16;
            this.label9.Text = "Web &Listener:";
            // 
            // advancedSettingsPage
            // 
            this.advancedSettingsPage.Controls.Add(this.label3);
            this.advancedSettingsPage.Controls.Add(this.forwardBasicAuthCredentials);
            this.advancedSettingsPage.Controls.Add(this.changeAdvanceSettings);
            this.advancedSettingsPage.Controls.Add(this.label15);
            this.advancedSettingsPage.Controls.Add(this.label11);
            this.advancedSettingsPage.Controls.Add(this.label14);
            this.advancedSettingsPage.Description = "If you want to you can specify the advanced settings for this New Web Service Pu" +
                "blishing Rule.";
            this.advancedSettingsPage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("advancedSettingsPage.HeaderImage")));
            this.advancedSettingsPage.Index = 7;
            this.advancedSettingsPage.Name = "advancedSettingsPage";
            this.advancedSettingsPage.Size = new System.Drawing.Size(479, 285);
            this.advancedSettingsPage.TabIndex = 0;
            this.advancedSettingsPage.Title = "Set Advance Rule Settings";
            this.advancedSettingsPage.WizardPageParent = this.mainWizardForm;
            this.advancedSettingsPage.Load += new System.EventHandler(this.advancedSettingsPage_Load);
            // 
            // changeAdvanceSettings
            // 
            this.changeAdvanceSettings.Location = new System.Drawing.Point(40, 128);
            this.changeAdvanceSettings.Name = "changeAdvanceSettings";
            this.changeAdvanceSettings.Size = new System.Drawing.Size(168, 23);
            this.changeAdvanceSettings.TabIndex = 61;
            this.changeAdvanceSettings.Text = "&Change Advance Settings...";
            this.changeAdvanceSettings.Click += new System.EventHandler(this.changeAdvanceSettings_Click);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(25, 78);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(397, 36);
            this.label15.TabIndex = 25;
            this.label15.Text = "Or, click Next if you want to use the default settings. You can always change the" +
                "se settings from the \"Edit WSDL Policy\" link of the WSDL policy screen in the Ma" +
                "nagement Console.";
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.DarkBlue;
            this.label11.Location = new System.Drawing.Point(25, 49);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(407, 16);
            this.label11.TabIndex = 24;
            this.label11.Text = "Click on \"Change Advance Settings\" if you want to change these settings.";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(25, 8);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(393, 28);
            this.label14.TabIndex = 22;
            this.label14.Text = "The advance settings of the New Web Service Publishing Rules can be used to chang" +
                "e the default settings for the Policy Settings, IDP Rules, and Alerts.";
            // 
            // finishPage
            // 
            this.finishPage.BackColor = System.Drawing.Color.White;
            this.finishPage.Controls.Add(this.configSummary);
            this.finishPage.Description = "You have succssfully completed the New Web Service Publishing Rule Wizard. You c" +
                "reated a new Web Service Publishing Rule with the following configuration:";
            this.finishPage.Description2 = "";
            this.finishPage.FinishPage = true;
            this.finishPage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("finishPage.HeaderImage")));
            this.finishPage.Index = 8;
            this.finishPage.Name = "finishPage";
            this.finishPage.Size = new System.Drawing.Size(495, 349);
            this.finishPage.TabIndex = 0;
            this.finishPage.Title = "Completing the New Web Service Publishing Rule Wizard";
            this.finishPage.WelcomePage = true;
            this.finishPage.WizardPageParent = this.mainWizardForm;
            this.finishPage.Load += new System.EventHandler(this.finishPage_Load);
            // 
            // configSummary
            // 
            this.configSummary.BackColor = System.Drawing.Color.White;
            this.configSummary.Location = new System.Drawing.Point(182, 116);
            this.configSummary.Multiline = true;
            this.configSummary.Name = "configSummary";
            this.configSummary.ReadOnly = true;
            this.configSummary.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.configSummary.Size = new System.Drawing.Size(281, 180);
            this.configSummary.TabIndex = 71;
            this.configSummary.Text = "";
            this.configSummary.WordWrap = false;
            // 
            // openWSDLFileDlg
            // 
            this.openWSDLFileDlg.Title = "Open WSDL file ...";
            // 
            // secureOptionImageList
            // 
            this.secureOptionImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.secureOptionImageList.ImageSize = new System.Drawing.Size(256, 52);
            this.secureOptionImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("secureOptionImageList.ImageStream")));
            this.secureOptionImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // forwardBasicAuthCredentials
            // 
            this.forwardBasicAuthCredentials.Location = new System.Drawing.Point(40, 220);
            this.forwardBasicAuthCredentials.Name = "forwardBasicAuthCredentials";
            this.forwardBasicAuthCredentials.Size = new System.Drawing.Size(332, 20);
            this.forwardBasicAuthCredentials.TabIndex = 62;
            this.forwardBasicAuthCredentials.Text = "Forward Basic authentication credentials (Basic Delegation)";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(25, 184);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(395, 32);
            this.label3.TabIndex = 63;
            this.label3.Text = "If the web listener for this policy and the back-end server both have basic auth" +
                "entication enabled then check the following option.";
            // 
            // PublishWebServiceForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(494, 395);
            this.Controls.Add(this.mainWizardForm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PublishWebServiceForm";
            this.ShowInTaskbar = false;
            this.Text = "New Web Service Publishing Rule Wizard";
            this.Load += new System.EventHandler(this.PublishWebServiceForm_Load);
            this.Activated += new System.EventHandler(this.PublishWebServiceForm_Activated);
            this.welcomePage.ResumeLayout(false);
            this.ruleActionPage.ResumeLayout(false);
            this.secureOptionPage.ResumeLayout(false);
            this.wsdlPage.ResumeLayout(false);
            this.aclPage.ResumeLayout(false);
            this.publicNamePage.ResumeLayout(false);
            this.webListenerPage.ResumeLayout(false);
            this.advancedSettingsPage.ResumeLayout(false);
            this.finishPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion InitializeComponent       
 
        #region Properties
        
        /// <summary>
        /// When true, the secure option page is shown and listeners without an HTTPS port are
        /// flagged on the web listener page. The form's Load and the page Load handlers read it, so
        /// it has to be set before the form is shown.
        /// </summary>
        public bool SecurePublish
        {
            get
            {
                return isSecurePublish;
            }
            set
            {
                isSecurePublish = value;
            }
        }

        /// <summary>
        /// Upgrade re-imports a WSDL into the existing policy RuleId through upgradeWsdl and
        /// replaces that policy's firewall rules. The welcome page fields become read-only and are
        /// prefilled from the stored policy.
        /// </summary>
        public bool UpgradeMode
        {
            get
            {
                return isUpgradeMode;
            }
            set
            {
                isUpgradeMode = value;
            }
        }

        /// <summary>
        /// Repair keeps the stored WSDL policy. Next jumps from the action pages straight to the
        /// public name page, and Finish rebuilds the firewall rules from the stored port settings
        /// and listener names.
        /// </summary>
        public bool RepairMode
        {
            get
            {
                return isRepairMode;
            }
            set
            {
                isRepairMode = value;
            }
        }
        
        /// <summary>
        /// In upgrade and repair mode the caller must set this to the existing policy's ID before
        /// the form loads, because welcomePage_Load and ruleActionPage_Load fetch by it.
        /// </summary>
        public int RuleId
        {
            get
            {
                return ruleId;
            }
            set
            {
                ruleId = value;
            }
        }

        #endregion Properties

        #region EventHandlers

        /// <summary>
        /// Undoes work that Next committed when leaving certain pages, and repeats Next's page
        /// skips so that Back returns to the page Next came from.
        /// </summary>
        private void mainWizardForm_Back(object sender, UtilityLibrary.Wizards.WizardForm.EventNextArgs e)
        {
            try
            {
                if (e.CurrentPage.Equals(welcomePage))
                {
                }
                else if (e.CurrentPage.Equals(ruleActionPage))
                {
                }
                else if (e.CurrentPage.Equals(secureOptionPage))
                {
                }
                else if (e.CurrentPage.Equals(wsdlPage))
                {
                    // Non-secure runs skipped the secure option page on the way in. Stepping back
                    // two pages from the WSDL page (index 3) lands on the rule action page (index
                    // 1).
                    if (!isSecurePublish)
                    {
                        e.Step = 2;
                    }
                }
                else if (e.CurrentPage.Equals(aclPage))
                {
                    // Leaving the ACL page backwards in a new-rule run deletes the policy that was
                    // just uploaded, so the WSDL page starts again with no policy and Next there
                    // creates a new one.
                    if (!isUpgradeMode && !isRepairMode && isRuleCreated)
                    {
                        // Delete existing WSDL Policy
                        IsaConfigError errorReturn = config.deleteWsdlPolicy(ruleId);
                        if (errorReturn.errorCode  != 0)
                        {
                            Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[errorReturn.errorCode], errorReturn.reason);
                            // When the delete fails, the wizard stays on the ACL page and
                            // isRuleCreated stays true, so CleanUp will attempt the delete again
                            // when the wizard closes.
                            e.Step = 0;
                            return;
                        }
                        portFPCTable.Clear();
                        portWLTable.Clear();
                        isRuleCreated = false;
                    }
                }
                else if (e.CurrentPage.Equals(publicNamePage))
                {
                    // Repair runs reached this page directly from the action pages. Non-secure
                    // runs go back 4 pages from index 5 to rule action (1); secure runs go back 3
                    // pages to the secure option page (2).
                    if (!isSecurePublish)
                    {
                        if (isRepairMode == true)
                        {
                            e.Step = 4;
                        }
                    }
                    else
                    {
                        if (isRepairMode == true)
                        {
                            e.Step = 3;
                        }
                    }
                }
                else if (e.CurrentPage.Equals(webListenerPage))
                {
                }
                else if (e.CurrentPage.Equals(advancedSettingsPage))
                {
                }
                else if (e.CurrentPage.Equals(finishPage))
                {
                }
                else
                {
                    // Every page in the wizard matches one of the branches above, so this branch
                    // is reached only if a page the handler does not know raises the event.
                    Util.Utility.Fatal(this, "The wizard has encountered an unkown page.");
                    Close();
                }
            }
            catch (Exception ex)
            {
                Util.Utility.Error(this, ex.Message);
            }
        }

        /// <summary>
        /// Validates and commits the current page through its Process method. A false result, or an
        /// exception, sets Step to 0, which keeps the wizard on the current page; the wait cursor
        /// is reset in finally.
        /// </summary>
        private void mainWizardForm_Next(object sender, UtilityLibrary.Wizards.WizardForm.EventNextArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                bool nextPageReady = false;

                if (e.CurrentPage.Equals(welcomePage))
                {
                    nextPageReady = ProcessWelcomePage();
                }
                else if (e.CurrentPage.Equals(ruleActionPage))
                {
                    nextPageReady = ProcessRuleActionPage();
                    if (nextPageReady)
                    {
                        // Non-secure runs skip the secure option page. From index 1, a step of 2
                        // reaches the WSDL page (3). In repair, a step of 4 reaches the public
                        // name page (5) and also skips the WSDL and ACL pages.
                        if (!isSecurePublish)
                        {
                            if (isRepairMode == true)
                            {
                                e.Step = 4;
                            }
                            else
                            {
                                e.Step = 2;
                            }
                        }
                    }
                }
                else if (e.CurrentPage.Equals(secureOptionPage))
                {
                    nextPageReady = ProcessSecureOptionPage();
                    if (nextPageReady)
                    {
                        // In repair, a step of 3 from index 2 goes to the public name page (5).
                        // The stored WSDL policy and its operation ACLs are left untouched.
                        if (isRepairMode == true)
                        {
                            e.Step = 3;
                        }
                    }
                }
                else if (e.CurrentPage.Equals(wsdlPage))
                {
                    nextPageReady = ProcessWsdlPage();
                }
                else if (e.CurrentPage.Equals(aclPage))
                {
                    nextPageReady = ProcessAclPage();
                }
                else if (e.CurrentPage.Equals(publicNamePage))
                {
                    nextPageReady = ProcessPublicNamePage();
                }
                else if (e.CurrentPage.Equals(webListenerPage))
                {
                    nextPageReady = ProcessWebListenerPage();
                }
                else if (e.CurrentPage.Equals(advancedSettingsPage))
                {
                    nextPageReady = ProcessAdvanceSettingsPage();
                }
                else
                {
                    Util.Utility.Fatal(this, "The wizard has encountered an unkown page.");
                    Close();
                }
                // Any Process method that returned false has already shown its own message, so
                // this only holds the page.
                if (nextPageReady == false)
                {
                    e.Step = 0;
                }
            }
            catch (Exception ex)
            {
                Util.Utility.Error(this, ex.Message);
                e.Step = 0;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds each page's lists from the service's current copy of the policy whenever the
        /// page is shown, so the lists reflect what earlier Next steps wrote.
        /// </summary>
        private void mainWizardForm_PageShown(object sender, UtilityLibrary.Wizards.WizardForm.EventNextArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                if (e.CurrentPage.Equals(wsdlPage))
                {
                    // A new-rule run entering the WSDL page discards all per-port choices, because
                    // they belong to a policy that is about to be uploaded again.
                    if (isRepairMode == false && isUpgradeMode == false)
                    {
                        portFPCTable.Clear();
                        portWLTable.Clear();
                    }
                }
                else if (e.CurrentPage.Equals(publicNamePage))
                {
                    try
                    {
                        if (isUpgradeMode == true || isRepairMode == true)
                        {
                            // Upgrade and repair start from the snapshot taken in
                            // welcomePage_Load. After this assignment both fields refer to the
                            // same Hashtable, so later changes to the working table also change
                            // the snapshot.
                            this.portFPCTable = this.oldPortFPCTable;
                        }
                        IsaWsdlPolicy policy = config.getWsdlPolicy(ruleId);
                        portList.Items.Clear();
                        // Builds one row for each port of each service. A port already in
                        // portFPCTable keeps its earlier PortSettings; otherwise a new one is
                        // built from the service's port. The row's Tag is the object that
                        // portList_Click hands to the editor and that ProcessPublicNamePage reads
                        // back.
                        foreach (IsaWsdlService service in policy.services)
                        {
                            foreach (IsaWsdlPort port in service.ports)
                            {
                                ListViewItem item = new ListViewItem();
                                if (portFPCTable.Contains(port.ID))
                                {
                                    item.Tag = portFPCTable[port.ID];
                                }
                                else
                                {
                                    item.Tag = new PortSettings(port);
                                }
                                item.Text = port.name;
                                item.SubItems.Add(port.settings.publishLocation);
                                item.SubItems.Add(port.settings.virtualPath);
                                item.SubItems.Add(port.settings.acl);
                                item.SubItems.Add(port.settings.wsdlAccess ? "Yes" : "No");
                                portList.Items.Add(item);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Util.Utility.Error(this, ex.Message);
                    }
                }
                else if (e.CurrentPage.Equals(webListenerPage))
                {
                    try
                    {
                        if (isUpgradeMode == true || isRepairMode == true)
                        {
                            this.portWLTable = this.oldPortWLTable;
                        }
                        IsaWsdlPolicy policy = config.getWsdlPolicy(ruleId);
                        System.Collections.ArrayList webListeners = new System.Collections.ArrayList();
                        // Each listener becomes a ComboBoxItem, in the order of the FPC
                        // collection; DisplayListenerProperties depends on that order. In secure
                        // mode a listener with SSLPort 0 stays selectable but is built with false,
                        // which makes webListeners_SelectedIndexChanged show the HTTPS warning.
                        foreach (FPCWebListener webListener in fpcArray.RuleElements.WebListeners)
                        {
                            if (isSecurePublish == false)
                            {
                                ComboBoxItem comboBoxItem = new ComboBoxItem(true, webListener.Name);
                                webListeners.Add(comboBoxItem);
                            }
                            else
                            {
                                if (webListener.Properties.SSLPort > 0)
                                {
                                    ComboBoxItem comboBoxItem = new ComboBoxItem(true, webListener.Name);
                                    webListeners.Add(comboBoxItem);
                                }
                                else
                                {
                                    ComboBoxItem comboBoxItem = new ComboBoxItem(false, webListener.Name);
                                    webListeners.Add(comboBoxItem);
                                }
                            }
                        }
                        // The same listener list object is passed for every port, so each row's
                        // combo box offers the same choices in the same order.
                        fillPortListForWebListener(policy, webListeners);
                    }
                    catch (Exception ex)
                    {
                        Util.Utility.Error(this, ex.Message);
                    }
                }
                else if (e.CurrentPage.Equals(aclPage))
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    System.Collections.ArrayList operations = new System.Collections.ArrayList();
                    // Flattens the operations of every port in every service into one list, sorted
                    // with WsdlOperationComparer. The grid therefore shows one row per operation,
                    // with no grouping by port.
                    IsaWsdlPolicy policy = config.getWsdlPolicy(ruleId);
                    Util.Utility.ValidId(policy.ID);
                    foreach (IsaWsdlService service in policy.services)
                    {
                        foreach (IsaWsdlPort port in service.ports)
                        {
                            foreach (IsaWsdlOperation operation in port.operations)
                            {
                                operations.Add(operation);
                            }
                        }
                    }
                    operations.Sort(new Util.WsdlOperationComparer());
                    fillOperationsList(policy, operations);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                else if (e.CurrentPage.Equals(finishPage))
                {
                    // Fourteen lines, made of label, tabbed value and blank-line groups for Name,
                    // Action, WSDL File and Listeners, then a final Secure pair. The WSDL entry
                    // shows the file dialog's FileName, which is set only when a file was picked
                    // through Browse.
                    string[] configDetail = new System.String[14];
                    configDetail[0] = "Name";
                    configDetail[1] = "\t" + ruleName.Text;
                    configDetail[2] = "";
                    configDetail[3] = "Action";
                    configDetail[4] = "\t" + (allowAction.Checked ? "Allow" : "Deny");
                    configDetail[5] = "";
                    configDetail[6] = "WSDL File";
                    configDetail[7] = "\t" + this.openWSDLFileDlg.FileName;
                    configDetail[8] = "";
                    configDetail[9] = "Listeners";
                    configDetail[10] = "\t";
                    // index counts rows so that a separator goes only between names: two ports
                    // using listeners A and B give a tab followed by "A, B".
                    int index = -1;
                    foreach (GlacialComponents.Controls.GLItem webListener in this.portListForWebListener.Items)
                    {
                        index++;
                        // The finish page can only be reached through the web listener page, whose
                        // Next has rejected any row without a selection, so every combo box has a
                        // SelectedItem here.
                        System.Windows.Forms.ComboBox comboBox = (System.Windows.Forms.ComboBox)webListener.SubItems[1].Control;
                        ComboBoxItem selectedListener = (ComboBoxItem)comboBox.SelectedItem;
                        configDetail[10] += selectedListener.ToString();
                        if (index < this.portListForWebListener.Items.Count - 1)
                        {
                            configDetail[10] += ", ";
                        }
                    }
                    configDetail[11] = "";
                    configDetail[12] = "Secure";
                    configDetail[13] = "\t" + (isSecurePublish ? "Yes" : "No");
                    configSummary.Lines = configDetail;
                    // Select(0, 0) leaves the summary with no highlighted text, and focus goes
                    // back to the wizard's buttons.
                    configSummary.Select(0, 0);
                    mainWizardForm.Focus();
                }
            }
            catch (Exception ex)
            {
                Util.Utility.Error(this, ex.Message);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Closes the floating port editor before anything else so that it does not outlive the
        /// wizard. CleanUp then deletes, depending on the mode and the created flags, whatever this
        /// run created.
        /// </summary>
        private void mainWizardForm_WizardClosed(object sender, EventArgs e)
        {
            if (portSettingsForm != null && portSettingsForm.Created == true)
            {
                portSettingsForm.Close();
                portSettingsForm.Dispose();
            }
            CleanUp();
            this.Close();
            // The result is set to Cancel after Close has been requested, so the caller sees
            // Cancel for this path.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void mainWizardForm_Cancel(object sender, UtilityLibrary.Wizards.WizardForm.EventWizardCancelArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// When ProcessFinishPage returns false, the wizard stays on the finish page (Step 0) and
        /// CleanUp runs. An exception, including the one thrown for a port without any physical
        /// URI, is reported, and DialogResult is set to None so the dialog does not close with a
        /// result.
        /// </summary>
        private void mainWizardForm_Finish(object sender, UtilityLibrary.Wizards.WizardForm.EventNextArgs e)
        {
            try
            {
                bool returnValue = ProcessFinishPage();
                if (returnValue == false)
                {
                    e.Step = 0;
                    CleanUp();
                    return;
                }
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                Util.Utility.Error(this, ex.Message, ex);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
            }
        }

        /// <summary>
        /// Resets the name and description and retitles the page for the mode. In upgrade or repair
        /// it loads the stored policy, fills the read-only fields, and snapshots each port's
        /// settings and listener name into the old tables that later pages start from.
        /// </summary>
        private void welcomePage_Load(object sender, System.EventArgs e)
        {
            try
            {
                ruleName.Text = "";
                description.Text = "";
                // The upgrade and repair blocks below run after this one, so their titles and
                // texts replace the secure wording. When both UpgradeMode and RepairMode are true,
                // neither of those blocks runs.
                if (isSecurePublish)
                {
                    welcomePage.Title = "Welcome to New Secure Web Service Publishing Rule Wizard";
                    welcomePage.Description = "This wizard helps you create a Secure Web Service publishing rule. Web Service publishing rule maps the incoming client SOAP requests to the appropriate published Web Service.";
                    welcomePage.Description2 = "Secure &Web Service publishing rule name:";
                }
                if (isUpgradeMode == true && isRepairMode == false)
                {
                    welcomePage.Title = "Welcome to Upgrade Web Service Publishing Rule Wizard";
                    welcomePage.Description = "This wizard helps you upgrade a Web Service publishing rule. Web Service publishing rule maps the incoming client SOAP requests to the appropriate published Web Service.";
                    welcomePage.Description2 = "Upgrade &Web Service publishing rule name:";
                    ruleName.ReadOnly=true;
                    description.ReadOnly=true;
                    IsaWsdlPolicy policy = config.getWsdlPolicy(ruleId);
                    ruleName.Text = policy.name;
                    description.Text = policy.settings.description;
                    foreach (IsaWsdlService service in policy.services)
                    {
                        foreach (IsaWsdlPort port in service.ports)
                        {
                            // The snapshot takes the public name from the port's stored
                            // publishLocation. A port already present is removed and added again,
                            // so the snapshot always matches the service.
                            PortSettings settings = new PortSettings();
                            string policyGuid = Util.Utility.GetFirewallPolicyGuid(policy.ID, port.ID);
                            string policyName = Util.Utility.GetFirewallPolicyName(policyGuid);
                            FPCPolicyRule policyRule = fpcArray.ArrayPolicy.PolicyRules.Item(policyName);
                            settings.wsdlPort = port;
                            settings.publicNameOrIP = port.settings.publishLocation;
                            if (oldPortFPCTable.Contains(port.ID))
                            {
                                oldPortFPCTable.Remove(port.ID);
                            }
                            oldPortFPCTable.Add(port.ID, settings);
                        }
                    }
                    foreach (IsaWsdlService service in policy.services)
                    {
                        foreach (IsaWsdlPort port in service.ports)
                        {
                            // Each port's firewall rule is looked up by name through a GUID
                            // derived from the policy and port IDs. The listener recorded is the
                            // one that rule currently uses, so an upgrade preselects each port's
                            // old listener.
                            string policyGuid = Util.Utility.GetFirewallPolicyGuid(policy.ID, port.ID);
                            string policyName = Util.Utility.GetFirewallPolicyName(policyGuid);
                            FPCPolicyRule policyRule = fpcArray.ArrayPolicy.PolicyRules.Item(policyName);
                            if (oldPortWLTable.Contains(port.ID))
                            {
                                oldPortWLTable.Remove(port.ID);
                            }
                            FPCRef webListenerUsed = policyRule.WebPublishingProperties.WebListenerUsed;
                            string fpcWebListenerName = webListenerUsed.Name;
                            oldPortWLTable.Add(port.ID, fpcWebListenerName);
                        }
                    }
                }
                if (isRepairMode == true && isUpgradeMode == false)
                {
                    welcomePage.Title = "Welcome to Repair Web Service Publishing Rule Wizard";
                    welcomePage.Description = "This wizard helps you repair a Web Service publishing rule. Web Service publishing rule maps the incoming client SOAP requests to the appropriate published Web Service.";
                    welcomePage.Description2 = "Repair &Web Service publishing rule name:";
                    ruleName.ReadOnly = true;
                    description.ReadOnly = true;
                    IsaWsdlPolicy policy = config.getWsdlPolicy(ruleId);
                    ruleName.Text = policy.name;
                    description.Text = policy.settings.description;
                    foreach (IsaWsdlService service in policy.services)
                    {
                        foreach (IsaWsdlPort port in service.ports)
                        {
                            PortSettings settings = new PortSettings();
                            settings.wsdlPort = port;
                            settings.publicNameOrIP = port.settings.publishLocation;
                            // Repair only adds ports that are missing and keeps any entries
                            // already present. It takes listener names from
                            // Util.Utility.GetWebListenerName instead of reading the firewall
                            // rule.
                            if (oldPortFPCTable.Contains(port.ID) == false)
                            {
                                oldPortFPCTable.Add(port.ID, settings);
                            }
                        }
                    }
                    foreach (IsaWsdlService service in policy.services)
                    {
                        foreach (IsaWsdlPort port in service.ports)
                        {
                            if (oldPortWLTable.Contains(port.ID) == false)
                            {
                                string fpcWebListenerName = Util.Utility.GetWebListenerName(policy.ID, port.ID);
                                oldPortWLTable.Add(port.ID, fpcWebListenerName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.Utility.Error(this, ex.Message);
            }
        }

        /// <summary>
        /// Preselects Allow or Deny; new rules default to Allow. Upgrade uses the action of the
        /// first firewall rule listed for the policy, since the loop breaks on its first pass in
        /// both branches. Repair takes the stored status of the last port visited.
        /// </summary>
        private void ruleActionPage_Load(object sender, System.EventArgs e)
        {
            try
            {
                bool allowAccess = true;
                if (isUpgradeMode == true && isRepairMode == false)
                {
                    string[] policyGuids = Util.Utility.GetFirewallPolicyGuidArray(ruleId);
                    for (int count = 0; count < policyGuids.Length; count++)
                    {
                        string policyName = Util.Utility.GetFirewallPolicyName(policyGuids[count]);
                        FPCPolicyRule policyRule = fpcArray.ArrayPolicy.PolicyRules.Item(policyName);
                        if (policyRule.Action == FpcPolicyRuleActions.FpcActionAllow)
                        {
                            allowAccess = true;
                            break;
                        }
                        else
                        {
                            allowAccess = false;
                            break;
                        }
                    }
                }
                if (isRepairMode == true && isUpgradeMode == false)
                {
                    IsaWsdlPolicy policy = config.getWsdlPolicy(ruleId);

                    foreach (IsaWsdlService service in policy.services)
                    {
                        foreach (IsaWsdlPort port in service.ports)
                        {
                            allowAccess = Util.Utility.GetAllowDenyStatus(policy.ID, port.ID);
                        }
                    }
                }
                // When an upgraded policy has no firewall rules, the loop does not run and Allow
                // stays selected.
                if (allowAccess == true)
                {
                    this.allowAction.Checked = true;
                }
                else
                {
                    this.denyAction.Checked = true;
                }
            }
            catch (Exception ex)
            {
                Util.Utility.Error(this, ex.Message);
            }
        }

        /// <summary>
        /// Existing rules select the option stored with the policy; a value that matches no case
        /// leaves the radio buttons as they were. New rules default to securing both sides, and
        /// that button's CheckedChanged loads the matching diagram.
        /// </summary>
        private void secureOptionPage_Load(object sender, System.EventArgs e)
        {
            try
            {
                if (isUpgradeMode == true || isRepairMode == true)
                {
                    int secureOption = Util.Utility.GetWsdlPolicySecureOption(ruleId);
                    switch (secureOption)
                    {
                        case Util.Constant.PublishSecureOption.SecureClients:
                            secureClients.Checked = true;
                            break;
                        case Util.Constant.PublishSecureOption.SecureWebServer:
                            secureWebServer.Checked = true;
                            break;
                        case Util.Constant.PublishSecureOption.SecureBoth:
                            secureClientsAndWebServer.Checked = true;
                            break;
                    }
                }
                else
                {
                    secureClientsAndWebServer.Checked = true;
                }
            }
            catch (Exception ex)
            {
                Util.Utility.Error(this, ex.Message);
            }
        }

        private void wsdlPage_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Only the URL and library options are cleared, so the local file option, which
                // the designer checks, stays selected. Each option's CheckedChanged handler
                // enables only its own controls.
                urlLocation.Checked = false;
                library.Checked = false;
            }
            catch (Exception ex)
            {
                Util.Utility.Error(this, ex.Message);
            }
        }

        private void aclPage_Load(object sender, System.EventArgs e)
        {
        }

        private void publicNamePage_Load(object sender, System.EventArgs e)
        {
        }

        private void webListenerPage_Load(object sender, System.EventArgs e)
        {
        }

        private void advancedSettingsPage_Load(object sender, System.EventArgs e)
        {
            // The delegation choice is not kept between visits: each time this page loads the box
            // starts unchecked.
            this.forwardBasicAuthCredentials.Checked = false;
        }

        private void finishPage_Load(object sender, System.EventArgs e)
        {

        }

        #endregion EventHandlers

        #region Methods

        private bool ProcessWelcomePage()
        {
            // Accepts a trimmed name of 5 to 32 characters with no spaces. "Rule1" passes, "Rul1"
            // fails the length check and "My Rule" fails the space check. The trimmed text is
            // written back so that later uses, such as egg names and firewall rule names, see it.
            string txt = ruleName.Text.Trim();
            if (txt.Length == 0 || txt.IndexOf(' ') >= 0)
            {
                Util.Utility.Error(this, "The rule name is empty or invalid. Please provide a valid rule name.");
                ruleName.Focus();
                return false;
            }
            else if (txt.Length < 5)
            {
                Util.Utility.Error(this, "The rule name should be at least 5 characters in length.");
                ruleName.Focus();
                return false;                
            }
            else if (txt.Length > 32)
            {
                Util.Utility.Error(this, "The rule name should be less than 33 characters in length.");
                ruleName.Focus();
                return false;                
            }
            else
            {
                ruleName.Text = txt;
            }
            return true;
        }


        private bool ProcessRuleActionPage()
        {
            // Nothing on this page needs checking; ProcessFinishPage reads the Allow radio button
            // directly.
            return true;
        }

        private bool ProcessSecureOptionPage()
        {
            // The chosen option is read later by portList_Click and ProcessFinishPage, so nothing
            // is committed here.
            return true;
        }

        /// <summary>
        /// Imports the WSDL from the selected source (local file, URL or library) into the config
        /// service. Only one of the three branches runs. After success, ruleId refers to the policy
        /// and isRuleCreated is true, which the ACL page, Back and CleanUp depend on.
        /// </summary>
        private bool ProcessWsdlPage()
        {
            // Upload the wsdl file if either wsdlLocalLocation or wsdlUrlLocation text field is filled
            if (localLocation.Checked == true)
            {
                string txt = wsdlLocalLocation.Text.Trim();
                if (txt.Length == 0)
                {
                    Util.Utility.Error(this, "The local file location is empty or invalid. Please provide a valid local file location.");
                    wsdlLocalLocation.Focus();
                    return false;
                }
                else
                {
                    wsdlLocalLocation.Text = txt;
                }
                // An upgrade targets the existing policy and a new rule sends -1. In repair this
                // method does not assign the egg's ID.
                IsaWsdlEgg egg = new IsaWsdlEgg();
                if (isUpgradeMode == true)
                {
                    egg.ID = ruleId;
                }
                else if (isRepairMode == false)
                {
                    egg.ID = -1;
                }
                egg.ongoingImportID = -1;
                egg.targetLibraryID = -1;
                egg.name = ruleName.Text;
                egg.description = description.Text.Trim();
                // ReadFileBytes also returns the file's source name through the out parameter. A
                // null result ends the step here without any message from this method.
                egg.source = Util.Utility.ReadFileBytes(txt, out egg.sourceName);
                if (egg.source == null)
                {
                    return false;
                }

                IsaWsdlReturn ret = null;
                if (isUpgradeMode == true)
                {
                    ret = config.upgradeWsdl(egg);
                }
                else if (isRepairMode == false)
                {
                    ret = config.uploadWsdl(egg);
                }
                // errorCode indexes ConfigErrorMessages to get the text shown, and the service's
                // reason is shown alongside it.
                if (ret.error.errorCode != 0)
                {
                    // Error
                    Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[ret.error.errorCode], ret.error.reason);
                    return false;
                }

                // Loop to handle additionalWsdl
                while (ret.more)
                {
                    // A WSDL that needs further files makes the service answer with more set and
                    // the required file's name. The user supplies each file, and it is sent with
                    // ongoingImportID set from ret.ongoingID so it joins the same import. The loop
                    // ends when a reply has more cleared.
                    AdditionalWsdlFile additionalWsdl = new AdditionalWsdlFile();
                    additionalWsdl.Text += " (" + ret.requiredName + ")";
                    additionalWsdl.wsdlName.Text = ret.requiredName;
                    // Cancelling the extra-file dialog ends the step with a fatal message. Work
                    // the service already accepted for this import is left as it is.
                    if (additionalWsdl.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                    {
                        additionalWsdl.Dispose();
                        Util.Utility.Fatal(this, "You have not provided the required information. The wizard cannot continue.");
                        return false;
                    }

                    if (isUpgradeMode == true)
                    {
                        egg.ID = ruleId;
                    }
                    else if (isRepairMode == false)
                    {
                        egg.ID = -1;
                    }
                    egg.ongoingImportID = ret.ongoingID;
                    egg.targetLibraryID = -1;
                    egg.name = ruleName.Text;
                    egg.description = description.Text.Trim();
                    egg.sourceName = additionalWsdl.SourceName;
                    egg.source = additionalWsdl.FileBytes;
                    additionalWsdl.Dispose();
                    if (egg.source == null)
                    {
                        return false;
                    }

                    if (isUpgradeMode == true)
                    {
                        ret = config.upgradeWsdl(egg);
                    }
                    else if (isRepairMode == false)
                    {
                        ret = config.uploadWsdl(egg);
                    }
                    if (ret.error.errorCode  != 0)
                    {
                        // Error
                        Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[ret.error.errorCode], ret.error.reason);
                        return false;
                    }
                }

                // Checks the ID returned by the last upload before it is used as the policy ID.
                Util.Utility.ValidId(ret.ID);
                // An upgrade removes every firewall rule tied to the old policy, together with its
                // stored settings, and saves after each removal. ProcessFinishPage later creates
                // the replacement rules.
                if (isUpgradeMode == true)
                {
                    //Delete the old policy
                    string[] fpcPolicyGuids = Util.Utility.GetFirewallPolicyGuidArray(ruleId);
                    for (int count = 0; count < fpcPolicyGuids.Length; count++)
                    {
                        string policyName = Util.Utility.GetFirewallPolicyName(fpcPolicyGuids[count]);
                        fpcArray.ArrayPolicy.PolicyRules.Remove(policyName);
                        fpcArray.Save(true, true);
                        Util.Utility.DeletePolicySettings(fpcPolicyGuids[count]);
                    }
                }

                // Set ID of this new Policy.
                if (isUpgradeMode == false && isRepairMode == false)
                {
                    // Only a new rule takes the returned ID; upgrade and repair keep the ID the
                    // caller supplied.
                    ruleId = ret.ID;
                }

                // Mark A publishing rule was successfully created.
                isRuleCreated = true;
            }
            else
            {
                // Follows the same flow as the local file branch, but the bytes are downloaded
                // from the URL. A download exception is reported here and keeps the wizard on the
                // page.
                if (urlLocation.Checked == true)
                {
                    string txt = wsdlUrlLocation.Text.Trim();
                    if (txt.Length == 0)
                    {
                        Util.Utility.Error(this, "The URL location is empty or invalid. Please provide a valid URL location.");
                        wsdlUrlLocation.Focus();
                        return false;
                    }
                    else
                    {
                        wsdlUrlLocation.Text = txt;
                    }
                    IsaWsdlEgg egg = new IsaWsdlEgg();
                    if (isUpgradeMode)
                    {
                        egg.ID = ruleId;
                    } else if ( isRepairMode == false)
                    {
                        egg.ID = -1;
                    }
                    egg.ongoingImportID = -1;
                    egg.targetLibraryID = -1;
                    egg.name = ruleName.Text;
                    egg.description = description.Text.Trim() ;
                    try
                    {
                        // Read the file.
                        egg.source = Util.Utility.DownloadFileBytes(txt, out egg.sourceName);
                        if (egg.source == null)
                        {
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        Util.Utility.Error(this, "The file from requested URL cannot be downloaded.", ex.Message);
                        wsdlUrlLocation.Focus();
                        return false;
                    }

                    // Upload the file. Add or Update.

                    IsaWsdlReturn ret = null;
                    if (isUpgradeMode)
                    {
                        ret = config.upgradeWsdl(egg);
                    }
                    else if ( isRepairMode == false)
                    {
                        ret = config.uploadWsdl(egg);
                    }
                    if (ret.error.errorCode != 0)
                    {
                        // Error
                        Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[ret.error.errorCode], ret.error.reason);
                        return false;
                    }

                    // Loop to handle additionalWsdl
                    while (ret.more)
                    {
                        AdditionalWsdlFile additionalWsdl = new AdditionalWsdlFile();
                        additionalWsdl.Text += " (" + ret.requiredName + ")";
                        additionalWsdl.wsdlName.Text = ret.requiredName;
                        if (additionalWsdl.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                        {
                            additionalWsdl.Dispose();
                            Util.Utility.Fatal(this, "You have not provided the required information. The wizard cannot continue.");
                            // Unlike the local file branch, cancelling an extra file here also
                            // closes the whole wizard. The cancel confirmation is turned off first
                            // so that no prompt appears.
                            mainWizardForm.ShowCancelConfirm = false;
                            this.Close();
                            return false;
                        }

                        if (isUpgradeMode)
                        {
                            egg.ID = ruleId;
                        }
                        else if (isRepairMode == false)
                        {
                            egg.ID = -1;
                        }
                        egg.ongoingImportID = ret.ongoingID;
                        egg.targetLibraryID = -1;
                        egg.name = ruleName.Text;
                        egg.description = description.Text.Trim() ;
                        egg.sourceName = additionalWsdl.SourceName;
                        egg.source = additionalWsdl.FileBytes;
                        additionalWsdl.Dispose();
                        if (egg.source == null)
                        {
                            return false;
                        }

                        if (isUpgradeMode)
                        {
                            ret = config.upgradeWsdl(egg);
                        }
                        else if (isRepairMode == false)
                        {
                            ret = config.uploadWsdl(egg);
                        }
                        if (ret.error.errorCode  != 0)
                        {
                            // Error
                            Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[ret.error.errorCode], ret.error.reason);
                            return false;
                        }
                    }

                    Util.Utility.ValidId(ret.ID);

                    if (isUpgradeMode == false && isRepairMode == false)
                    {
                        ruleId = ret.ID;
                    }

                    isRuleCreated = true;
                }
                else
                {
                    if (library.Checked == true)
                    {
                        // The egg from librarySelect_Click supplies the library ID, operation IDs
                        // and namespace; only the name and description are replaced with the
                        // rule's. No file is uploaded, so this branch has no extra-file loop.
                        string txt = wsdlLibrary.Text.Trim();
                        if (txt.Length == 0 || wsdlLibraryEgg == null)
                        {
                            Util.Utility.Error(this, "Select a WSDL Library to associate with this policy.");
                            wsdlLibrary.Focus();
                            return false;
                        }
                        else
                        {
                            wsdlLibrary.Text = txt;
                        }
                        wsdlLibraryEgg.name = ruleName.Text;
                        wsdlLibraryEgg.description = description.Text;
                        IsaIDGrant ret = null;
                        if (isUpgradeMode)
                        {
                            ret = config.upgradeWsdlFromLibrary(wsdlLibraryEgg);
                        }
                        else if (isRepairMode == false)
                        {
                            ret = Util.Utility.XWConfig.createWsdlFromLibrary(wsdlLibraryEgg);
                        }

                        if (ret.error.errorCode != 0)
                        {
                            // Error
                            Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[ret.error.errorCode], ret.error.reason);
                            // Clearing the text makes the next attempt fail the empty-text check
                            // until the user picks a library again.
                            wsdlLibrary.Text = string.Empty;
                            return false;
                        }

                        Util.Utility.ValidId(ret.ID);
                        if (isUpgradeMode == false && isRepairMode == false)
                        {
                            ruleId = ret.ID;
                        }
                        isRuleCreated = true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes each grid row back as its operation's settings. Sub-item 3 holds the operation ID
        /// written by fillOperationsList, sub-item 1 the ACL combo box and sub-item 2 the enabled
        /// box. Rows are sent one at a time, so a failure stops partway with the earlier rows
        /// already saved.
        /// </summary>
        private bool ProcessAclPage()
        {
            IsaWsdlPolicy policy = config.getWsdlPolicy(ruleId);

            Util.Utility.ValidId(policy.ID);
            foreach (GlacialComponents.Controls.GLItem item in listOperationsGlacial.Items)
            {
                IsaWsdlOperationSettings settings = new IsaWsdlOperationSettings();
                int ID = int.Parse(item.SubItems[3].Text); 

                string acl = ((System.Windows.Forms.ComboBox)item.SubItems[1].Control).SelectedItem.ToString();
                // "(none)" is the display entry that fillOperationsList puts first; it is stored
                // as an empty ACL.
                if ("(none)".Equals(acl))
                {
                    settings.acl = string.Empty;
                }
                else
                {
                    settings.acl = acl;
                }
                settings.enabled = ((System.Windows.Forms.CheckBox)item.SubItems[2].Control).Checked;
                IsaConfigError errorReturn = config.updateWsdlOperation(ID, settings);
                if (errorReturn.errorCode != 0)
                {
                    Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[errorReturn.errorCode], errorReturn.reason);
                    return false;
                }
            }
            return true;
        }

        private bool ProcessPublicNamePage()
        {
            // Every row is checked before anything is sent, so no port is updated while another
            // still lacks a public name. The first empty row is selected and focused for the user.
            foreach (ListViewItem item in portList.Items)
            {
                PortSettings portSettings = (PortSettings)item.Tag;
                if (portSettings.publicNameOrIP.Trim().Length == 0)
                {
                    Util.Utility.Error(this, "Set valid public domain or IP for port '" + item.Text + "'");
                    portList.Select();
                    item.Selected = true;
                    item.Focused = true;
                    return false;
                }
            }
            IsaWsdlPolicy policy = config.getWsdlPolicy(ruleId);

            Util.Utility.ValidId(policy.ID);

            // Each row replaces any earlier entry for the same port ID, so running the page again
            // after going back keeps only the latest choices.
            foreach (ListViewItem item in portList.Items)
            {
                PortSettings portSettings = (PortSettings)item.Tag;
                if (portFPCTable.Contains(portSettings.wsdlPort.ID))
                {
                    portFPCTable.Remove(portSettings.wsdlPort.ID);
                }
                portFPCTable.Add(portSettings.wsdlPort.ID, portSettings);
            }

            foreach (IsaWsdlService service in policy.services)
            {
                foreach (IsaWsdlPort port in service.ports)
                {
                    // The settings written are those of the IsaWsdlPort object held in
                    // PortSettings, not the port just fetched, with the public name taken from
                    // PortSettings. The fetched port only supplies the ID and the loop order.
                    IsaWsdlPortSettings portSettings = port.settings;
                    PortSettings settings = (PortSettings)portFPCTable[port.ID];
                    portSettings = settings.wsdlPort.settings;
                    portSettings.publishLocation = settings.publicNameOrIP;
                    if (portSettings.acl == "(none)")
                    {
                        portSettings.acl = string.Empty;
                    }
                    // Gives a non-empty virtual path a leading slash: "svc" becomes "/svc", "/svc"
                    // is kept and an empty path stays empty.
                    portSettings.virtualPath = portSettings.virtualPath.Length > 0 ?
                        ((portSettings.virtualPath[0] == '/') ? portSettings.virtualPath : "/" + portSettings.virtualPath)
                        : string.Empty;
                    // Ports are enabled on every pass through this page, whatever their stored
                    // state was.
                    portSettings.enabled = true;
                    IsaConfigError errorReturn = config.updateWsdlPort(port.ID, portSettings);
                    if (errorReturn.errorCode != 0)
                    {
                        Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[errorReturn.errorCode], errorReturn.reason);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Works in two passes. The first refuses to continue while any port lacks a listener; the
        /// second records each port's listener name under the port ID held in the row's Tag,
        /// replacing any earlier entry.
        /// </summary>
        private bool ProcessWebListenerPage()
        {
            IsaWsdlPolicy policy = config.getWsdlPolicy(ruleId);

            Util.Utility.ValidId(policy.ID);

            // at least one web listener should be selected.
            foreach (GlacialComponents.Controls.GLItem webListener in this.portListForWebListener.Items)
            {
                if (((System.Windows.Forms.ComboBox)webListener.SubItems[1].Control).SelectedIndex == -1)
                {
                    Util.Utility.Error(this, "Select a web listener to associate with port '" + webListener.Text + "'.");
                    portListForWebListener.Focus();
                    return false;
                }
            }

            // Now process selected web listeners
            foreach (GlacialComponents.Controls.GLItem webListener in this.portListForWebListener.Items)
            {
                System.Windows.Forms.ComboBox comboBox = (System.Windows.Forms.ComboBox)webListener.SubItems[1].Control;
                ComboBoxItem selectedListener = (ComboBoxItem)comboBox.SelectedItem;
                if (portWLTable.Contains(webListener.Tag))
                {
                    portWLTable.Remove(webListener.Tag);
                }
                portWLTable.Add(webListener.Tag, selectedListener.ToString());
            }
            return true;
        }

        private bool ProcessAdvanceSettingsPage()
        {
            return true;
        }

        /// <summary>
        /// Creates one FPC web publishing rule per WSDL port and records its settings. In upgrade
        /// and repair the policy's existing rules and settings are removed first. Parse and COM
        /// errors return false; other exceptions reach mainWizardForm_Finish.
        /// </summary>
        private bool ProcessFinishPage()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                // Get the WSDL policy 
                IsaWsdlPolicy policy = config.getWsdlPolicy(ruleId);

                Util.Utility.ValidId(policy.ID);

                // Failures while removing old rules are swallowed so that the rebuild below still
                // runs. A rule missing from FPC still has its stored settings deleted.
                if (isUpgradeMode == true || isRepairMode == true)
                {
                    try
                    {
                        // Get the list of all firewall policy associated with this wsdl policy.
                        string[] policyGuids = Util.Utility.GetFirewallPolicyGuidArray(policy.ID);

                        for (int count = 0; count < policyGuids.Length; count++)
                        {
                            try
                            {
                                // Remove the old publishing rule
                                string policyName = Util.Utility.GetFirewallPolicyName(policyGuids[count]);
                                // A local handle from Util.Utility is used for the removal. Each
                                // removal saves the rule collection, the array policy and the
                                // array.
                                FPCArray fpcArray = Util.Utility.FpcArray;
                                fpcArray.ArrayPolicy.PolicyRules.Remove(policyName);
                                fpcArray.ArrayPolicy.PolicyRules.Save(true, true);
                                fpcArray.ArrayPolicy.Save(true, true);
                                fpcArray.Save(true, true);
                            }
                            catch (System.IO.FileNotFoundException)
                            {
                                // Fails to remove. Not an Error.                            
                            }

                            // Delete the settings of this firewall policy.
                            Util.Utility.DeletePolicySettings(policyGuids[count]);
                        }
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        // May be not defined yet. Not an error
                    }
                    catch (Exception)
                    {
                    }
                }

                // Create the required FPC publishing rules.
                string serverName = string.Empty;
                int serverPort = -1 ;
                bool ignore = false;
                BackEndServerSettings serverSettings = new BackEndServerSettings();
                BackEndServerSettings redirectSettings = new BackEndServerSettings();
                System.Collections.Hashtable sites = new System.Collections.Hashtable();
                int SiteCount = 0;
                // For each port, the back-end hosts come from the port's physicalUri or, when that
                // is empty, from each operation's physicalUri. Hosts are de-duplicated by name,
                // and the first one seen becomes redirectSettings, the site and port the rule
                // publishes to.
                foreach (IsaWsdlService service in policy.services)
                {
                    foreach (IsaWsdlPort port in service.ports)
                    {
                        bool setRedirectSettings = false;
                        string uri = port.physicalUri;
                        PortSettings portSettings = (PortSettings)portFPCTable[port.ID];
                        if (uri.Length == 0)
                        {
                            // The port has no physical URI of its own, so the back end sites are taken
                            // from the physical URIs of its operations. If no operation exists then fail.
                            foreach (IsaWsdlOperation operation in port.operations)
                            {
                                uri = operation.physicalUri;
                                // CrackUrl splits the URI into host, port and an SSL flag. Parse
                                // failures surface as ArgumentOutOfRangeException or
                                // FormatException and are caught at the end of the method.
                                Util.Utility.CrackUrl(uri, out serverName, out serverPort, out ignore);
                                // add this site to the list of sites that we need to protect.
                                if (sites.Contains(serverName) == false)
                                {
                                    serverSettings = new BackEndServerSettings();
                                    serverSettings.site = serverName;
                                    serverSettings.port = serverPort;
                                    sites.Add(serverName, serverSettings);
                                    if (setRedirectSettings == false)
                                    {
                                        redirectSettings = new BackEndServerSettings();
                                        redirectSettings.site = serverName;
                                        redirectSettings.port = serverPort;
                                        setRedirectSettings = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            Util.Utility.CrackUrl(uri, out serverName, out serverPort, out ignore);
                            // add this site to the list of sites that we need to protect.
                            if (sites.Contains(serverName) == false)
                            {
                                serverSettings.site = serverName;
                                serverSettings.port = serverPort;
                                sites.Add(serverName, serverSettings);
                                if (setRedirectSettings == false)
                                {
                                    redirectSettings = new BackEndServerSettings();
                                    redirectSettings.site = serverName;
                                    redirectSettings.port = serverPort;
                                    setRedirectSettings = true;
                                }
                            }
                        }
                        FPCPolicyRules policyRules = fpcArray.ArrayPolicy.PolicyRules;
                        FPCPolicyRule policyRule = null;
                        string fpcPolicyName = string.Empty;
                        try
                        {
                            // Probes names until Item throws FileNotFoundException, which marks
                            // the name as free. For rule "Rule1" and port "Soap" it tries
                            // "Rule1-Soap", then "Rule1-Soap 1", then "Rule1-Soap 2", and the
                            // catch adds the first name not found.
                            for (int addCount = 0; true; addCount++)
                            {
                                if (addCount > 0)
                                {
                                    fpcPolicyName = this.ruleName.Text + "-" + port.name + " " + addCount;
                                }
                                else
                                {
                                    fpcPolicyName = this.ruleName.Text + "-" + port.name;
                                }
                                policyRule = policyRules.Item(fpcPolicyName);
                            }
                        }
                        catch (System.IO.FileNotFoundException)
                        {
                            // The loop can only leave through this catch, so policyRule is always
                            // a newly added rule when the code below runs.
                            policyRule = policyRules.AddWebPublishingRule(fpcPolicyName);
                        }
                        isFireWallPolicyCreated = true;
                        policyRule.SetAppliesAlways();

                        if (allowAction.Checked == true)
                        {
                            policyRule.Action = FpcPolicyRuleActions.FpcActionAllow;
                        }
                        else
                        {
                            policyRule.Action = FpcPolicyRuleActions.FpcActionDeny;
                        }
                        // Builds a description listing the hosts, for example "Rule1-Soap - XWall
                        // Protected (a; b)". A trailing '(' marks the first host, so only later
                        // hosts get the "; " separator.
                        System.Collections.ArrayList siteList = new System.Collections.ArrayList(sites.Values);
                        string Description = this.ruleName.Text + "-" + port.name + " - " + "XWall Protected (";
                        foreach (BackEndServerSettings site in siteList)
                        {
                            if (Description[Description.Length - 1] == '(')
                            {
                                Description += site.site;
                            }
                            else
                            {
                                Description += "; " + site.site;
                            }
                        }
                        Description += ")";
                        // The count is kept for the check at the end of this port's iteration,
                        // because sites is cleared before the next port starts.
                        SiteCount = sites.Count;
                        sites.Clear();
                        policyRule.Description = Description;
                        policyRule.Enabled = true;
                        // The public name comes from the port's publishLocation, which
                        // ProcessPublicNamePage wrote to the service.
                        policyRule.WebPublishingProperties.PublicNames.Add(port.settings.publishLocation);

                        if (forwardBasicAuthCredentials.Checked)
                        {
                            policyRule.WebPublishingProperties.DelegateBasicCredentials = true;
                        }
                        else
                        {
                            policyRule.WebPublishingProperties.DelegateBasicCredentials = false;
                        }

                        policyRule.WebPublishingProperties.PublishedServerType = FpcPublishedServerType.FpcPublishedServerTypeWebServer;

                        policyRule.WebPublishingProperties.WebSite = redirectSettings.site;
                        policyRule.WebPublishingProperties.SetWebListener((string)portWLTable[port.ID]);

                        // The listener's HTTPS port takes priority. SSLPort 443 gives 443; SSLPort
                        // 0 with TCPPort 80 gives 80. That number is written back to the WSDL
                        // port's settings, and the returned error is not checked.
                        FPCWebListener webListener = fpcArray.RuleElements.WebListeners.Item((string)portWLTable[port.ID]);
                        int portNumber = 0;
                        if (webListener.Properties.SSLPort > 0)
                        {
                            portNumber = webListener.Properties.SSLPort;
                        }
                        else
                        {
                            portNumber = webListener.Properties.TCPPort;
                        }

                        // Update the port on the WSDL policy side also
                        port.settings.port = portNumber;
                        config.updateWsdlPort(port.ID, port.settings);

                        // cleanup and set the path mapping
                        string internalPath = port.physicalUri;
                        // Keeps only the path part of the physical URI, starting at the offset
                        // CrackUrl returns; -1 from CrackUrl, or a blank URI, gives an empty path.
                        if (internalPath.Trim().Length == 0)
                        {
                            internalPath = string.Empty;
                        }
                        else
                        {
                            int n = Util.Utility.CrackUrl(internalPath, out string ignoreStr, out int ignorePort, out bool ignoreSsl);
                            if (n == -1)
                            {
                                internalPath = string.Empty;
                            }
                            else
                            {
                                internalPath = internalPath.Substring(n);
                            }
                        }
                        string externalPath = port.settings.virtualPath;
                        // Drops the last path segment so the mapping covers the service's folder.
                        // "/svc/app/Service.asmx" becomes "/svc/app", and "/Service.asmx" (slash
                        // at 0) becomes empty. The external virtual path is trimmed the same way.
                        int m = internalPath.LastIndexOf('/');
                        if (m > 0)
                        {
                            internalPath = internalPath.Substring(0, m);
                        }
                        else
                        {
                            internalPath = string.Empty;
                        }
                        if (externalPath.Trim().Length != 0)
                        {
                            m = externalPath.LastIndexOf('/');
                            if (m > 0)
                            {
                                externalPath = externalPath.Substring(0, m);
                            }
                            else
                            {
                                externalPath = string.Empty;
                            }
                        }
                        else
                        {
                            externalPath = string.Empty;
                        }
                        policyRule.WebPublishingProperties.PathMappings.Add(internalPath + @"/*", false, externalPath + @"/*");

                        // Stays InSecure for non-secure runs; SavePolicySettings stores it with
                        // the rule.
                        int settingsOption = Util.Constant.PublishSecureOption.InSecure;

                        // In accordance with the configurator
                        if (isSecurePublish)
                        {
                            // Securing only the clients publishes to the back end over HTTP on the
                            // redirect port, with no secure channel required. Both options that
                            // secure the web server use the SSL redirect port, require a secure
                            // channel and publish as a secure web server.
                            if (this.secureClients.Checked == true)
                            {
                                policyRule.WebPublishingProperties.HTTPRedirectPort = redirectSettings.port;
                                policyRule.WebPublishingProperties.SSLRequireSecureChannel = FpcSSLRequireSecureChannelMode.FpcSSLRequireSecureChannelModeOff; //Mandatory sec offloading 
                                policyRule.WebPublishingProperties.PublishedServerType = FpcPublishedServerType.FpcPublishedServerTypeWebServer;
                                settingsOption = Util.Constant.PublishSecureOption.SecureClients;
                            }
                            else if (this.secureWebServer.Checked == true)
                            {
                                policyRule.WebPublishingProperties.SSLRedirectPort = redirectSettings.port;
                                policyRule.WebPublishingProperties.SSLRequireSecureChannel = FpcSSLRequireSecureChannelMode.FpcSSLRequireSecureChannelModeOn;
                                policyRule.WebPublishingProperties.PublishedServerType = FpcPublishedServerType.FpcPublishedServerTypeSecureWebServer;
                                settingsOption = Util.Constant.PublishSecureOption.SecureWebServer;
                            }
                            else if (this.secureClientsAndWebServer.Checked == true)
                            {
                                policyRule.WebPublishingProperties.SSLRedirectPort = redirectSettings.port;
                                policyRule.WebPublishingProperties.SSLRequireSecureChannel = FpcSSLRequireSecureChannelMode.FpcSSLRequireSecureChannelModeOn;
                                policyRule.WebPublishingProperties.PublishedServerType = FpcPublishedServerType.FpcPublishedServerTypeSecureWebServer;
                                settingsOption = Util.Constant.PublishSecureOption.SecureBoth;
                            }
                        }
                        else
                        {
                            // Mandatory sec offload: Bridging everything in plain text is our default   
                            policyRule.WebPublishingProperties.HTTPRedirectPort = redirectSettings.port;
                            // Non-secure runs use the same bridging as securing only the clients:
                            // HTTP to the back end, with no secure channel required.
                            policyRule.WebPublishingProperties.SSLRequireSecureChannel = FpcSSLRequireSecureChannelMode.FpcSSLRequireSecureChannelModeOff;
                            policyRule.WebPublishingProperties.PublishedServerType = FpcPublishedServerType.FpcPublishedServerTypeWebServer;
                        }
                        // Records this rule against ruleId and the port ID, together with its
                        // name, action, public name, back-end site and port, listener and secure
                        // option. CleanUp, upgrade and repair find their firewall GUIDs through
                        // these stored settings.
                        Util.Utility.SavePolicySettings(null, policyRule.PersistentName, ruleName.Text, ruleId,
                            policyRule.Name, policyRule.Description, (this.allowAction.Checked == true) ? true : false, false,
                            portSettings.publicNameOrIP, redirectSettings.port, redirectSettings.site, (string)portWLTable[port.ID], 
                            isSecurePublish, settingsOption, port.ID, port.name );
                        // Saves the rule, the collection and the array, then refreshes, so the
                        // next port's name probe sees this rule.
                        policyRule.Save(true, true);
                        policyRules.Save(true, true);
                        fpcArray.Save(true, true);
                        policyRules.Refresh();
                        fpcArray.Refresh();
                        // A port with no physical URI and no operations reaches this point with no
                        // sites. Its rule has already been saved when the exception is raised.
                        if (SiteCount == 0)
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            throw (new Exception("No Physical URI present in the WSDL Policy."));
                        }
                    }
                }
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                // Only these three exception types end the method with false. Any other exception,
                // including the one thrown for a port with no sites, propagates to
                // mainWizardForm_Finish.
                Util.Utility.Fatal(this, "Could not get the host and port components from physical URI.", ex);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return false;
            }
            catch (System.FormatException ex)
            {
                Util.Utility.Fatal(this, "Could not get the host and port components from physical URI.", ex);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return false;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Util.Utility.Fatal(this, "Could not get the host and port components from physical URI.\n" +
                                          "Error Code: " + ex.ErrorCode.ToString(), ex);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return false;
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        #endregion Methods

        private void PublishWebServiceForm_Load(object sender, System.EventArgs e)
        {
            // The checks run in order, so repair's title wins over upgrade's, and upgrade's wins
            // over the secure title.
            if (isSecurePublish)
            {
                this.Text = "New Secure Web Service Publishing Rule Wizard";
            }
            if (isUpgradeMode == true)
            {
                this.Text = "Upgrade Web Service Publishing Rule Wizard";
            }
            if (isRepairMode == true)
            {
                this.Text = "Repair Web Service Publishing Rule Wizard";
            }
        }

        private void localBrowse_Click(object sender, System.EventArgs e)
        {
            // Fills the local path only on OK; the dialog keeps FileName, which the finish summary
            // also shows.
            if (this.openWSDLFileDlg.ShowDialog(this) == DialogResult.OK)
            {
                wsdlLocalLocation.Text = this.openWSDLFileDlg.FileName;
            }
        }

        private void uddiBrowse_Click(object sender, System.EventArgs e)
        {
            // The URL chosen in the UDDI search replaces the text and is selected for editing; the
            // search dialog is disposed on both outcomes.
            Util.SearchUddi search = new Util.SearchUddi();
            if (search.ShowDialog(this) == DialogResult.OK)
            {
                this.wsdlUrlLocation.Text = search.WsdlUrl;
                this.wsdlUrlLocation.SelectAll();
            }
            search.Dispose();
        }

        /// <summary>
        /// Only new-rule runs roll back. The WSDL policy is deleted if isRuleCreated, then the
        /// firewall rules and their settings if isFireWallPolicyCreated. A failed policy delete is
        /// reported and returns before the firewall part.
        /// </summary>
        private void CleanUp()
        {
            if (isUpgradeMode == false && isRepairMode == false)
            {
                if (isRuleCreated == true)
                {
                    // Delete existing WSDL Policy
                    IsaConfigError errorReturn1 = config.deleteWsdlPolicy(ruleId);
                    if (errorReturn1.errorCode != 0)
                    {
                        Util.Utility.Error(this, Util.Constant.Message.ConfigErrorMessages[errorReturn1.errorCode], errorReturn1.reason);
                        return;
                    }
                    isRuleCreated = false;
                    portFPCTable.Clear();
                    portWLTable.Clear();

                }
                if (isFireWallPolicyCreated == true)
                {
                    FPCPolicyRules fpcPolicyRules = fpcArray.ArrayPolicy.PolicyRules;
                    // The per-port rules created in ProcessFinishPage are found through their
                    // stored settings and removed together with those settings below; settings whose
                    // rule is already gone are removed all the same.
                    // The GUIDs come from the stored settings, so this must run before ruleId
                    // stops referring to the policy.
                    foreach (string fpcPolicyGuid in Util.Utility.GetFirewallPolicyGuidArray(ruleId))
                    {
                        try
                        {
                            fpcPolicyRules.Remove(Util.Utility.GetFirewallPolicyName(fpcPolicyGuid));
                        }
                        catch (System.IO.FileNotFoundException)
                        {
                        }
                        Util.Utility.DeletePolicySettings(fpcPolicyGuid);
                    }
                    // A single save after all removals commits them; the flag is cleared so
                    // another call does nothing more.
                    fpcArray.Save(true, true);
                    isFireWallPolicyCreated = false;
                }
            }
        }

        /// <summary>
        /// Raised by a row's combo box. A false Tag on the chosen item shows the warning that the
        /// listener has no HTTPS port. Combo items mirror the one-based FPC listener collection, so
        /// index 0 displays collection item 1.
        /// </summary>
        private void webListeners_SelectedIndexChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.ComboBox comboBox = (System.Windows.Forms.ComboBox)sender;
            if (comboBox.SelectedIndex != -1)
            {
                ComboBoxItem comboBoxItem = (ComboBoxItem)comboBox.Items[comboBox.SelectedIndex];
                if ((bool)comboBoxItem.Tag == true)
                {
                    secureListenerWarning.Visible = false;
                    secureListenerWarningImage.Visible = false;
                }
                else
                {
                    secureListenerWarning.Visible = true;
                    secureListenerWarningImage.Visible = true;
                }
                DisplayListenerProperties(comboBox.SelectedIndex + 1);
            }
            else
            {
                listenerProperties.Items.Clear();
            }
        }

        /// <summary>
        /// Fills the properties list for the FPC listener at the given one-based position in the
        /// collection. The rows are name, description, networks, HTTP and HTTPS ports,
        /// authentication methods, optional certificate rows, always-authenticate and domain.
        /// </summary>
        private void DisplayListenerProperties(int oneBasedIndex)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            FPCWebListeners webListeners = fpcArray.RuleElements.WebListeners;
            FPCWebListener webListener = webListeners.Item(oneBasedIndex);
            FPCWebListenerProperties webListenerProps = webListener.Properties;
            this.listenerProperties.Items.Clear();
            // ListViewItem copies the strings when it is built, so each row keeps its own values
            // even though info is reused for every row.
            string[] info = new string[2];
            info[0] = "Name";
            info[1] = webListener.Name;
            this.listenerProperties.Items.Add(new ListViewItem(info));
            info[0] = "Description";
            info[1] = webListener.Description;
            this.listenerProperties.Items.Add(new ListViewItem(info));
            info[0] = "Networks";
            info[1] = "";
            int networkCount = 0;
            // Joins network names with ", ", comparing the running count with the collection size
            // so that no separator trails the last name.
            foreach (FPCIPOnNetwork network in webListener.IPsOnNetworks)
            {
                ++networkCount;
                info[1] += network.Network.Name;
                if (networkCount < webListener.IPsOnNetworks.Count)
                {
                    info[1] += ", ";
                }
            }
            this.listenerProperties.Items.Add(new ListViewItem(info));
            info[0] = "Port(HTTP)";
            info[1] = webListenerProps.TCPPort.ToString();
            this.listenerProperties.Items.Add(new ListViewItem(info));
            info[0] = "Port(HTTPS)";
            info[1] = (webListenerProps.SSLPort > 0) ? webListenerProps.SSLPort.ToString() : "Disabled";
            this.listenerProperties.Items.Add(new ListViewItem(info));
            info[0] = "Authentication methods";
            info[1] = "";
            // one records whether a method has already been written, so a separator goes only
            // between names: Basic and Integrated give "Basic, Integrated".
            bool one = false;
            if (webListenerProps.BasicAuthentication)
            {
                info[1] += "Basic";
                one = true;
            }
            if (webListenerProps.DigestAuthentication)
            {
                info[1] += (one == true) ? ", " : "";
                info[1] += "Digest";
                one = true;
            }
            if (webListenerProps.IntegratedWindowsAuthentication)
            {
                info[1] += (one == true) ? ", " : "";
                info[1] += "Integrated";
                one = true;
            }
            if (webListenerProps.SSLCertificateAuthentication)
            {
                info[1] += (one == true) ? ", " : "";
                info[1] += "SSL";
                one = true;
            }
            this.listenerProperties.Items.Add(new ListViewItem(info));
            // Certificate rows are added only when the certificate exists and has both a friendly
            // name and a subject.
            if (webListenerProps.SSLCertificateAuthentication)
            {
                foreach (FPCAppliedSSLCertificate appliedCertificate in webListenerProps.AppliedSSLCertificates)
                {
                    FPCCertificate sslCertificate = appliedCertificate.SSLCertificate;
                    if (sslCertificate != null)
                    {
                        if (sslCertificate.FriendlyName != null)
                        {
                            if (sslCertificate.Subject != null)
                            {
                                info[0] = "SSL Certificate Friendly Name";
                                info[1] = sslCertificate.FriendlyName;
                                this.listenerProperties.Items.Add(new ListViewItem(info));
                                info[0] = "SSL Certificate Subject";
                                info[1] = sslCertificate.Subject;
                                this.listenerProperties.Items.Add(new ListViewItem(info));
                            }
                        }
                    }
                }
            }
            info[0] = "Always authenticate";
            info[1] = (webListenerProps.AlwaysAuthenticate == true) ? "Yes" : "No";
            this.listenerProperties.Items.Add(new ListViewItem(info));
            info[0] = "Domain for authentication";
            info[1] = webListenerProps.DomainForAuthentication;
            this.listenerProperties.Items.Add(new ListViewItem(info));            
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void advanceFilterSettings_Click(object sender, System.EventArgs e)
        {
            // Edits happen in the dialog's text boxes; the fields take the new values only on OK,
            // and the dialog is disposed either way.
            AdvanceFilterSettings advs = new AdvanceFilterSettings();
            advs.filterExpression.Text = this.filterExpression;
            advs.replaceExpression.Text = this.replaceExpression;
            if (advs.ShowDialog() == DialogResult.OK)
            {
                this.filterExpression = advs.filterExpression.Text;
                this.replaceExpression = advs.replaceExpression.Text;
            }
            advs.Dispose();
        }

        private void changeAdvanceSettings_Click(object sender, System.EventArgs e)
        {
            // Passes the working port and listener tables and the policy ID to the properties
            // dialog, then disposes the dialog when it closes.
            WsdlPolicyProperties policyProperties = new WsdlPolicyProperties(false);
            policyProperties.URISettings = this.portFPCTable;
            policyProperties.WebListeners = this.portWLTable;
            policyProperties.setWsdlPolicy(this.ruleId);
            policyProperties.ShowDialog(this);
            policyProperties.Dispose();
        }

        private void secureClients_CheckedChanged(object sender, System.EventArgs e)
        {
            // Each secure option button loads its own diagram from the image folder under
            // Util.Utility.IsaImagePath when its checked state changes.
            this.secureOptionPicture.Image = System.Drawing.Image.FromFile(Util.Utility.IsaImagePath + "Secure Option 1.bmp");
        }

        private void secureWebServer_CheckedChanged(object sender, System.EventArgs e)
        {
            this.secureOptionPicture.Image = System.Drawing.Image.FromFile(Util.Utility.IsaImagePath + "Secure Option 2.bmp");
        }

        private void secureClientsAndWebServer_CheckedChanged(object sender, System.EventArgs e)
        {
            this.secureOptionPicture.Image = System.Drawing.Image.FromFile(Util.Utility.IsaImagePath + "Secure Option 3.bmp");
        }

        private void portList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// When the wizard regains focus with no single port selected in a focused list, the
        /// floating editor is hidden. The highlight colours that portList_Click painted onto rows
        /// are turned back into the normal window colours.
        /// </summary>
        private void PublishWebServiceForm_Activated(object sender, System.EventArgs e)
        {
            if (portList.SelectedItems.Count != 1)
            {
                if (portList.Focused == true)
                {
                    if (portSettingsForm != null && portSettingsForm.Created == true && portSettingsForm.Visible == true)
                    {
                        portSettingsForm.Hide();
                    }
                }
            }
            foreach (ListViewItem item in portList.Items)
            {
                if (item.BackColor == System.Drawing.SystemColors.Highlight)
                {
                    item.BackColor = System.Drawing.SystemColors.Window ;
                }
                if (item.ForeColor == System.Drawing.SystemColors.HighlightText)
                {
                    item.ForeColor = System.Drawing.SystemColors.WindowText;
                }                
            }
        }

        /// <summary>
        /// Opens or reuses the floating editor for the single selected port, next to the list and
        /// level with the clicked row. The row is painted in highlight colours so it still looks
        /// selected while the editor has focus.
        /// </summary>
        private void portList_Click(object sender, System.EventArgs e)
        {
            if (portList.SelectedItems.Count != 1)
            {
                return;
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            string title = "Port Settings - " + portList.SelectedItems[0].Text;
            portList.SelectedItems[0].BackColor = System.Drawing.SystemColors.Highlight;
            portList.SelectedItems[0].ForeColor = System.Drawing.SystemColors.HighlightText;

            // Create the PortSettings Form is required.
            // Avoid overusing the resource.
            if (portSettingsForm != null)
            {
                if (portSettingsForm.Created == false)
                {
                    portSettingsForm = new PortSettingsForm();
                }
            }
            else
            {
                portSettingsForm = new PortSettingsForm();
            }

            // The point is the list's right edge at the row's top, converted to screen coordinates
            // from the public name page.
            System.Drawing.Point formLocation = publicNamePage.PointToScreen(new System.Drawing.Point(this.portList.Location.X + this.portList.Size.Width, this.portList.Location.Y + this.portList.SelectedItems[0].Bounds.Top - 1));
            portSettingsForm.PortListItem = this.portList.SelectedItems[0];
            // The editor treats the port as secure when the clients are secured, whether alone or
            // together with the web server.
            portSettingsForm.portSettingsControl.IsSecurePublish = (secureClients.Checked == true || secureClientsAndWebServer.Checked == true) ? true : false;
            // The editor receives the row's own PortSettings object, the same one that
            // ProcessPublicNamePage later reads from the Tag.
            portSettingsForm.portSettingsControl.Settings = (PortSettings)portList.SelectedItems[0].Tag;
            portSettingsForm.Text = title;
            portSettingsForm.Location = formLocation;
            // Hide before Show makes an editor that is already open re-show at its new position
            // and come to the front.
            portSettingsForm.Hide();
            portSettingsForm.Show();
            portSettingsForm.BringToFront();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return;
        }
        /// <summary>
        /// Builds one row per operation. Sub-item 0 holds the name, sub-item 1 an ACL combo box
        /// with "(none)" first, sub-item 2 an enabled check box and sub-item 3 the operation ID
        /// text that ProcessAclPage parses.
        /// </summary>
        private void fillOperationsList(IsaWsdlPolicy policy, System.Collections.ArrayList operations)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            GlacialComponents.Controls.GLItem newItem = null;
            System.Windows.Forms.ComboBox comboBox = null;
            System.Windows.Forms.CheckBox checkBox = null;
            listOperationsGlacial.Items.Clear();
            foreach(IsaWsdlOperation operation in operations)
            {
                newItem = new GlacialComponents.Controls.GLItem();
                // The grid has three columns but five sub-items are created; sub-item 3 carries
                // the operation ID, which has no column of its own.
                GlacialComponents.Controls.GLSubItem[] subItems = new GlacialComponents.Controls.GLSubItem[5];
                for(int i = 0 ; i < subItems.Length ; i++)
                {
                    subItems[i] = new GlacialComponents.Controls.GLSubItem();
                }		
                subItems[0].Text = operation.name;
                comboBox = new System.Windows.Forms.ComboBox();
                comboBox.Items.Add("(none)");
                foreach (string acl in Util.Utility.ACLs)
                {
                    comboBox.Items.Add(acl);
                }
                comboBox.Width = 100;
                comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                // A null or blank ACL selects "(none)" at index 0; any other ACL is selected by
                // its name.
                if (operation.settings.acl == null || operation.settings.acl.Trim().Length == 0)
                {
                    comboBox.SelectedIndex = 0;
                }
                else
                {
                    comboBox.SelectedItem = operation.settings.acl;
                }
                subItems[1].Control = comboBox;

                checkBox = new System.Windows.Forms.CheckBox();
                checkBox.Checked = operation.settings.enabled;
                subItems[2].Control = checkBox;

                subItems[3].Text = operation.ID.ToString();

                newItem.SubItems.AddRange(subItems);
                listOperationsGlacial.Items.Add(newItem);
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return;
        }

        /// <summary>
        /// Builds one row per port, each with its own combo box filled from the shared listener
        /// list. A stored choice is preselected by matching names; a port with no stored choice
        /// starts with nothing selected.
        /// </summary>
        private void fillPortListForWebListener(IsaWsdlPolicy policy, System.Collections.ArrayList webListeners)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.portListForWebListener.Items.Clear();
            
            foreach (IsaWsdlService service in policy.services)
            {
                foreach (IsaWsdlPort port in service.ports)
                {
                    GlacialComponents.Controls.GLItem item = new GlacialComponents.Controls.GLItem();
                    GlacialComponents.Controls.GLSubItem[] subItems = new GlacialComponents.Controls.GLSubItem[2];
                    for (int i = 0; i < subItems.Length; i++)
                    {
                        subItems[i] = new GlacialComponents.Controls.GLSubItem();
                    }
                    subItems[0].Text = port.name;
                    System.Windows.Forms.ComboBox comboBox = new System.Windows.Forms.ComboBox();
                    foreach (ComboBoxItem wl in webListeners)
                    {
                        comboBox.Items.Add(wl);
                    }
                    comboBox.Width = 194;
                    comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                    if (portWLTable.Contains(port.ID))
                    {
                        string webListener = (string)portWLTable[port.ID];
                        for (int i = 0; i < comboBox.Items.Count; i++)
                        {
                            if (webListener.Equals(comboBox.Items[i].ToString()))
                            {
                                comboBox.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        comboBox.SelectedIndex = -1;
                    }
                    // The handler is attached after the preselection, so filling the list does not
                    // show the warning or the properties.
                    comboBox.SelectedIndexChanged += new System.EventHandler(this.webListeners_SelectedIndexChanged);
                    subItems[1].Control = comboBox;
                    item.SubItems.AddRange(subItems);
                    // The port ID in Tag is the key ProcessWebListenerPage uses in portWLTable.
                    item.Tag = port.ID;
                    this.portListForWebListener.Items.Add(item);
                }
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Shows the properties of the listener chosen in the selected row's combo box, or clears
        /// the list when that combo box has no selection.
        /// </summary>
        private void portListForWebListener_SelectedIndexChanged(object source, GlacialComponents.Controls.ClickEventArgs e)
        {
            if (this.portListForWebListener.SelectedItems.Count != 1)
            {
                return;
            }
            System.Windows.Forms.ComboBox comboBox = (System.Windows.Forms.ComboBox)((GlacialComponents.Controls.GLItem)portListForWebListener.SelectedItems[0]).SubItems[1].Control;
            if (comboBox.SelectedIndex != -1)
            {
                DisplayListenerProperties(comboBox.SelectedIndex + 1);
            }
            else
            {
                listenerProperties.Items.Clear();
            }
        }

        private void librarySelect_Click(object sender, EventArgs e)
        {
            // OK builds a new library egg from the dialog's library, operation IDs and namespace.
            // Cancel sets the egg to null, so the library option fails in ProcessWsdlPage until a
            // library is picked again.
            SelectLibrary selectLibrary = new SelectLibrary();
            if (selectLibrary.ShowDialog(this) == DialogResult.OK)
            {
                this.wsdlLibrary.Text = selectLibrary.WSDLLibrary.name;
                this.wsdlLibraryEgg = new IsaWsdlLibraryEgg();
                this.wsdlLibraryEgg.libraryID = selectLibrary.WSDLLibrary.ID;
                this.wsdlLibraryEgg.name = selectLibrary.WSDLLibrary.name;
                this.wsdlLibraryEgg.description = selectLibrary.WSDLLibrary.description;
                this.wsdlLibraryEgg.operationIDs = selectLibrary.OperationIDs;
                this.wsdlLibraryEgg.@namespace = selectLibrary.Namespace;
            }
            else
            {
                this.wsdlLibraryEgg = null;
            }
            selectLibrary.Dispose();
        }

        private void localLocation_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only when the button becomes checked; the radio button being unchecked changes
            // nothing. The handlers for the other two sources do the same for their own controls.
            if (this.localLocation.Checked == true)
            {
                wsdlLocalLocation.Enabled = true;
                localBrowse.Enabled = true;
                wsdlUrlLocation.Enabled = false;
                uddiBrowse.Enabled = false;
                wsdlLibrary.Enabled = false;
                this.librarySelect.Enabled = false;
            }
        }

        private void urlLocation_CheckedChanged(object sender, EventArgs e)
        {
            if (this.urlLocation.Checked == true)
            {
                wsdlLocalLocation.Enabled = false;
                localBrowse.Enabled = false;
                wsdlUrlLocation.Enabled = true;
                uddiBrowse.Enabled = true;
                wsdlLibrary.Enabled = false;
                this.librarySelect.Enabled = false;
            }
        }

        private void library_CheckedChanged(object sender, EventArgs e)
        {
            if (this.library.Checked == true)
            {
                wsdlLocalLocation.Enabled = false;
                localBrowse.Enabled = false;
                wsdlUrlLocation.Enabled = false;
                uddiBrowse.Enabled = false;
                wsdlLibrary.Enabled = true;
                this.librarySelect.Enabled = true;
            }
        }
    }
}
