/*
 * Modal Windows Forms dialog that queries a UDDI registry through the Microsoft.Uddi inquiry API
 * and returns the overview URL of a chosen tModel through WsdlUrl. The Search Type and Search By
 * combo boxes together decide which input boxes are enabled, which checks ValidateInput applies
 * and which request PerformSearch builds. Results go into a tree whose nodes carry a ResultTag.
 * Business and service nodes get a placeholder child, and expanding one fetches its services or
 * its HTTP/HTTPS tModels on demand. One UddiConnection is created in Load, pointed at the entered
 * server on each search and closed when the form closes. The server URL history is loaded in Load
 * and saved in Closing.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Uddi;
using Microsoft.Uddi.Businesses;
using Microsoft.Uddi.Services;
using Microsoft.Uddi.TModels;

namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
	/// <summary>
	/// Summary description for SearchUddi.
	/// </summary>
	public class SearchUddi : System.Windows.Forms.Form
	{
        #region Variables ************************************************************

        /// <summary>
        /// Pixels the Search, Cancel and Clear Search buttons shift when the results area is shown
        /// or hidden; it equals fullWidth minus normalWidth (640 - 444 = 196).
        /// </summary>
        private const int widthDiff = 196;
        /// <summary>
        /// Form width once the results tree is visible; searchBtn_Click grows the form one pixel at
        /// a time until it reaches this value.
        /// </summary>
        private const int fullWidth = 640;
        /// <summary>
        /// Lower bound of the shrink loop in newSearch_Click: starting at 640, it runs for i = 640
        /// down to 444, which is 197 steps, so the width ends at 443.
        /// </summary>
        private const int normalWidth = 444;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private UtilityLibrary.Wizards.LineFrame lineFrame1;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox searchType;
        private System.Windows.Forms.ComboBox searchBy;
        private System.Windows.Forms.TextBox name;
        private System.Windows.Forms.TextBox value;
        private System.Windows.Forms.TextBox language;
        private System.Windows.Forms.TextBox tModelKey;
        private System.Windows.Forms.TextBox serviceKey;
        private System.Windows.Forms.TextBox businessKey;
        private System.Windows.Forms.TextBox discoveryURL;
        private System.Windows.Forms.Button search;
        private System.Windows.Forms.TreeView searchResults;
        private System.Windows.Forms.Button newSearch;
        private System.Windows.Forms.Label searchResultsLabel;
        private System.Windows.Forms.ToolTip resultToolTip;
        private System.Windows.Forms.Button use;
        private System.Windows.Forms.ImageList statusList;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox urlType;
        /// <summary>
        /// Server URL box whose DataSource is the StringCollection of past URLs; searchBtn_Click
        /// moves the used URL to the front and SearchUddi_Closing saves the collection.
        /// </summary>
        private UtilityLibrary.WinControls.TextComboBox uddiServerURL;
        private System.Windows.Forms.Label label12;

        /// <summary>
        /// Single inquiry connection for the dialog. It is created in SearchUddi_Load, given the
        /// server URL on each search and closed in SearchUddi_Closed; every Send in the search
        /// methods uses it, so no search can run before Load.
        /// </summary>
        private Microsoft.Uddi.UddiConnection conn = null;

        /// <summary>
        /// Value exposed through WsdlUrl; it stays empty unless use_Click runs, so callers should
        /// read it only after an OK dialog result.
        /// </summary>
        private string wsdlUrl = String.Empty;

        #region Derived classes **************************************************
        /// <summary>
        /// Type labels stored in ResultTag.type. AfterExpand and AfterSelect compare against them
        /// to decide what expanding or selecting a node does, and the same text heads each tooltip.
        /// </summary>
        private class ResultType
        {
            public const string Business = "Business";
            public const string Service = "Service";
            public const string WSDL = "WSDL (tModel)";
        };

        /// <summary>
        /// Items of the URL Type combo. The selected item is passed as the second argument of
        /// DiscoveryUrls.Add in a business search by discovery URL, and the first, empty entry is
        /// the default selection.
        /// </summary>
        private class URLType
        {
            public const string All = "";
            public const string BusinessEntity = "businessEntity";
            public const string BusinessEntityExt = "businessEntityExt";
        };

        /// <summary>
        /// Search Type combo items. The same strings are displayed and compared with Equals against
        /// the selected item, so editing one changes the label and the matching together.
        /// </summary>
        private class SearchType
        {
            public const string Business    = "Search Business";
            public const string Service     = "Search Service";
            public const string WSDL        = "Search WSDL (tModel)";
        };

        /// <summary>
        /// Search By combo items, matched by string equality in the enablement, validation and
        /// search methods. The order they are added in SearchUddi_Load sets their combo indexes,
        /// with Name at index 0 as the default.
        /// </summary>
        private class SearchBy
        {
            public const string Name            = "Name";
            public const string ServiceKey      = "Service Key";
            public const string BusinessKey     = "Business Key";
            public const string tModelKey       = "tModel Key";
            public const string IdentifierBag   = "Identifier Bag";
            public const string CategoryBag     = "Category Bag";
            public const string DiscoveryURL     = "Discovery URL";
        };

        /// <summary>
        /// Data attached to each result node's Tag: type and key drive lazy expansion and the Use
        /// button, and ToString builds the hover tooltip. Placeholder and "not found" nodes carry
        /// no ResultTag.
        /// </summary>
        private class ResultTag
        {
            /// <summary>
            /// Set only for tModel results from a top-level WSDL search; business and service nodes
            /// show their name as the node text instead.
            /// </summary>
            public string name;
            public string description;
            public string language;
            public string type;
            public string key;

            /// <summary>
            /// Builds a multi-line summary that starts with type and appends only the non-empty
            /// fields, in the order name, key, language, description. For type "Service", key
            /// "abc", language "en" and no name or description, the result is "Service\nKey:
            /// abc\nLanguage: en".
            /// </summary>
            public override string ToString()
            {
                string tmpString = type;
                if (name != null && name.Length > 0)
                {
                    tmpString += "\nName: " + name;
                }
                if (key != null && key.Length > 0)
                {
                    tmpString += "\nKey: " + key;
                }
                if (language != null && language.Length > 0)
                {
                    tmpString += "\nLanguage: " + language;
                }
                if (description != null && description.Length > 0)
                {
                    tmpString += "\nDescription: " + description;
                }
                return tmpString;
            }
        };
        #endregion

        #endregion Variables

        /// <summary>
        /// Only builds the controls; combo items, URL history and the connection are set up later
        /// in SearchUddi_Load.
        /// </summary>
        public SearchUddi()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only on an explicit Dispose. The components container
			// owns the image list and tooltip created in InitializeComponent.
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SearchUddi));
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.discoveryURL = new System.Windows.Forms.TextBox();
            this.businessKey = new System.Windows.Forms.TextBox();
            this.serviceKey = new System.Windows.Forms.TextBox();
            this.tModelKey = new System.Windows.Forms.TextBox();
            this.language = new System.Windows.Forms.TextBox();
            this.value = new System.Windows.Forms.TextBox();
            this.searchBy = new System.Windows.Forms.ComboBox();
            this.searchType = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.name = new System.Windows.Forms.TextBox();
            this.urlType = new System.Windows.Forms.ComboBox();
            this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.search = new System.Windows.Forms.Button();
            this.searchResults = new System.Windows.Forms.TreeView();
            this.statusList = new System.Windows.Forms.ImageList(this.components);
            this.searchResultsLabel = new System.Windows.Forms.Label();
            this.newSearch = new System.Windows.Forms.Button();
            this.resultToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.use = new System.Windows.Forms.Button();
            this.uddiServerURL = new UtilityLibrary.WinControls.TextComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "UDDI Server &URL: ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.discoveryURL);
            this.groupBox1.Controls.Add(this.businessKey);
            this.groupBox1.Controls.Add(this.serviceKey);
            this.groupBox1.Controls.Add(this.tModelKey);
            this.groupBox1.Controls.Add(this.language);
            this.groupBox1.Controls.Add(this.value);
            this.groupBox1.Controls.Add(this.searchBy);
            this.groupBox1.Controls.Add(this.searchType);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.name);
            this.groupBox1.Controls.Add(this.urlType);
            this.groupBox1.Location = new System.Drawing.Point(4, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(328, 300);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Search Parameters";
            // 
            // discoveryURL
            // 
            this.discoveryURL.Enabled = false;
            this.discoveryURL.Location = new System.Drawing.Point(116, 238);
            this.discoveryURL.MaxLength = 255;
            this.discoveryURL.Name = "discoveryURL";
            this.discoveryURL.Size = new System.Drawing.Size(200, 20);
            this.discoveryURL.TabIndex = 19;
            this.discoveryURL.Text = "";
            // 
            // businessKey
            // 
            this.businessKey.Enabled = false;
            this.businessKey.Location = new System.Drawing.Point(116, 211);
            this.businessKey.MaxLength = 41;
            this.businessKey.Name = "businessKey";
            this.businessKey.Size = new System.Drawing.Size(200, 20);
            this.businessKey.TabIndex = 17;
            this.businessKey.Text = "";
            // 
            // serviceKey
            // 
            this.serviceKey.Enabled = false;
            this.serviceKey.Location = new System.Drawing.Point(116, 184);
            this.serviceKey.MaxLength = 41;
            this.serviceKey.Name = "serviceKey";
            this.serviceKey.Size = new System.Drawing.Size(200, 20);
            this.serviceKey.TabIndex = 15;
            this.serviceKey.Text = "";
            // 
            // tModelKey
            // 
            this.tModelKey.Enabled = false;
            this.tModelKey.Location = new System.Drawing.Point(116, 157);
            this.tModelKey.MaxLength = 255;
            this.tModelKey.Name = "tModelKey";
            this.tModelKey.Size = new System.Drawing.Size(200, 20);
            this.tModelKey.TabIndex = 13;
            this.tModelKey.Text = "";
            // 
            // language
            // 
            this.language.Enabled = false;
            this.language.Location = new System.Drawing.Point(116, 130);
            this.language.MaxLength = 10;
            this.language.Name = "language";
            this.language.Size = new System.Drawing.Size(200, 20);
            this.language.TabIndex = 11;
            this.language.Text = "";
            // 
            // value
            // 
            this.value.Enabled = false;
            this.value.Location = new System.Drawing.Point(116, 103);
            this.value.Name = "value";
            this.value.Size = new System.Drawing.Size(200, 20);
            this.value.TabIndex = 9;
            this.value.Text = "";
            // 
            // searchBy
            // 
            this.searchBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.searchBy.Location = new System.Drawing.Point(116, 49);
            this.searchBy.Name = "searchBy";
            this.searchBy.Size = new System.Drawing.Size(176, 21);
            this.searchBy.TabIndex = 5;
            this.searchBy.SelectedIndexChanged += new System.EventHandler(this.searchBy_SelectedIndexChanged);
            // 
            // searchType
            // 
            this.searchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.searchType.Location = new System.Drawing.Point(116, 22);
            this.searchType.Name = "searchType";
            this.searchType.Size = new System.Drawing.Size(176, 21);
            this.searchType.TabIndex = 3;
            this.searchType.SelectedIndexChanged += new System.EventHandler(this.searchType_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 51);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 16);
            this.label11.TabIndex = 4;
            this.label11.Text = "Search &By:";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 78);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 16);
            this.label10.TabIndex = 6;
            this.label10.Text = "&Name:";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 105);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 16);
            this.label9.TabIndex = 8;
            this.label9.Text = "&Value:";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 132);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 16);
            this.label8.TabIndex = 10;
            this.label8.Text = "&Language:";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 159);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 16);
            this.label7.TabIndex = 12;
            this.label7.Text = "&Model Key:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 186);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 16);
            this.label6.TabIndex = 14;
            this.label6.Text = "Service &Key:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 213);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 16);
            this.label5.TabIndex = 16;
            this.label5.Text = "&Business Key:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 240);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 16);
            this.label4.TabIndex = 18;
            this.label4.Text = "&Discovery URL:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 267);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 16);
            this.label3.TabIndex = 20;
            this.label3.Text = "UR&L Type:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Search &Type:";
            // 
            // name
            // 
            this.name.Enabled = false;
            this.name.Location = new System.Drawing.Point(116, 76);
            this.name.MaxLength = 255;
            this.name.Name = "name";
            this.name.Size = new System.Drawing.Size(200, 20);
            this.name.TabIndex = 7;
            this.name.Text = "";
            // 
            // urlType
            // 
            this.urlType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.urlType.Location = new System.Drawing.Point(116, 265);
            this.urlType.Name = "urlType";
            this.urlType.Size = new System.Drawing.Size(200, 21);
            this.urlType.TabIndex = 21;
            // 
            // lineFrame1
            // 
            this.lineFrame1.Location = new System.Drawing.Point(0, 368);
            this.lineFrame1.Name = "lineFrame1";
            this.lineFrame1.Size = new System.Drawing.Size(640, 4);
            this.lineFrame1.TabIndex = 13;
            this.lineFrame1.TabStop = false;
            this.lineFrame1.Text = "lineFrame1";
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(356, 380);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.TabIndex = 25;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // search
            // 
            this.search.Location = new System.Drawing.Point(268, 380);
            this.search.Name = "search";
            this.search.TabIndex = 24;
            this.search.Text = "&Search";
            this.search.Click += new System.EventHandler(this.searchBtn_Click);
            // 
            // searchResults
            // 
            this.searchResults.FullRowSelect = true;
            this.searchResults.HotTracking = true;
            this.searchResults.ImageList = this.statusList;
            this.searchResults.Location = new System.Drawing.Point(340, 56);
            this.searchResults.Name = "searchResults";
            this.searchResults.SelectedImageIndex = 1;
            this.searchResults.Size = new System.Drawing.Size(288, 276);
            this.searchResults.TabIndex = 14;
            this.resultToolTip.SetToolTip(this.searchResults, "Search Results");
            this.searchResults.Visible = false;
            this.searchResults.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.searchResults_AfterExpand);
            this.searchResults.DoubleClick += new System.EventHandler(this.searchResults_DoubleClick);
            this.searchResults.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.searchResults_AfterSelect);
            this.searchResults.MouseMove += new System.Windows.Forms.MouseEventHandler(this.searchResults_MouseMove);
            // 
            // statusList
            // 
            this.statusList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.statusList.ImageSize = new System.Drawing.Size(16, 16);
            this.statusList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("statusList.ImageStream")));
            this.statusList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // searchResultsLabel
            // 
            this.searchResultsLabel.Location = new System.Drawing.Point(340, 36);
            this.searchResultsLabel.Name = "searchResultsLabel";
            this.searchResultsLabel.Size = new System.Drawing.Size(288, 16);
            this.searchResultsLabel.TabIndex = 15;
            this.searchResultsLabel.Text = "Search Results:";
            this.searchResultsLabel.Visible = false;
            // 
            // newSearch
            // 
            this.newSearch.Location = new System.Drawing.Point(156, 380);
            this.newSearch.Name = "newSearch";
            this.newSearch.Size = new System.Drawing.Size(96, 23);
            this.newSearch.TabIndex = 23;
            this.newSearch.Text = "Clea&r Search";
            this.newSearch.Visible = false;
            this.newSearch.Click += new System.EventHandler(this.newSearch_Click);
            // 
            // use
            // 
            this.use.Enabled = false;
            this.use.Location = new System.Drawing.Point(8, 380);
            this.use.Name = "use";
            this.use.TabIndex = 22;
            this.use.Text = "&Use";
            this.use.Click += new System.EventHandler(this.use_Click);
            // 
            // uddiServerURL
            // 
            this.uddiServerURL.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.uddiServerURL.Location = new System.Drawing.Point(116, 6);
            this.uddiServerURL.MaxDropDownItems = 10;
            this.uddiServerURL.Name = "uddiServerURL";
            this.uddiServerURL.Size = new System.Drawing.Size(316, 21);
            this.uddiServerURL.TabIndex = 1;
            this.uddiServerURL.ToolBarUse = true;
            // 
            // label12
            // 
            this.label12.ForeColor = System.Drawing.Color.DarkBlue;
            this.label12.Location = new System.Drawing.Point(12, 348);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(420, 16);
            this.label12.TabIndex = 26;
            this.label12.Text = "NOTE: You can use % as a wildcard character.";
            // 
            // SearchUddi
            // 
            this.AcceptButton = this.search;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(438, 411);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.uddiServerURL);
            this.Controls.Add(this.use);
            this.Controls.Add(this.newSearch);
            this.Controls.Add(this.searchResultsLabel);
            this.Controls.Add(this.searchResults);
            this.Controls.Add(this.lineFrame1);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.search);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchUddi";
            this.ShowInTaskbar = false;
            this.Text = "Search UDDI";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SearchUddi_Closing);
            this.Load += new System.EventHandler(this.SearchUddi_Load);
            this.Closed += new System.EventHandler(this.SearchUddi_Closed);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region Properties ***********************************************************

        /// <summary>
        /// URL of the tModel overview document the user chose with Use or a double-click. This is
        /// the text of a WSDL result node, which is its overview URL.
        /// </summary>
        public string WsdlUrl
        {
            get
            {
                return wsdlUrl;
            }
        }

        #endregion Properties

        #region Event Handlers *******************************************************

        /// <summary>
        /// Runs a search in this order: check the server URL, validate the fields for the current
        /// combo pair, record the URL in the history, widen the form to show results, point the
        /// connection at the server, then call PerformSearch. A failed check returns before the
        /// history or layout change.
        /// </summary>
        private void searchBtn_Click(object sender, System.EventArgs e)
        {
            string urlString;

            // Leading and trailing spaces are removed before the empty check, so a URL made only
            // of spaces counts as empty.
            urlString = uddiServerURL.Text.Trim();
            if (urlString.Length == 0)
            {
                Utility.Warn(this, 
                    "The UDDI Server URL is empty or invalid." +
                    " Please provide a valid UDDI Server URL.");
                uddiServerURL.Focus();
                return;
            }
            // The trimmed URL is written back to the box so the history entry and the connection
            // both use the same text.
            uddiServerURL.Text = urlString;

            if (!ValidateInput())
            {
                return;
            }

            // Move-to-front history: an exact existing match is removed first so the URL appears
            // only once, and it is then inserted at index 0 as the most recent entry.
            StringCollection strings = 
				(StringCollection) uddiServerURL.DataSource;
			if (strings.Contains(uddiServerURL.Text))
            {
                strings.Remove(uddiServerURL.Text);
            }
            strings.Insert(0, uddiServerURL.Text);

            // Widening happens only while the form is narrower than fullWidth. After the first
            // search the form is already at fullWidth, so later searches skip this block and the
            // buttons are not shifted twice.
            if (Size.Width < fullWidth)
            {
                // The form and the URL box grow together by one pixel per step until the form
                // reaches fullWidth. The buttons then move by the fixed widthDiff.
                for (int i=Size.Width; i<fullWidth; i++)
                {
                    Size = new Size(Size.Width+1, Size.Height);
                    uddiServerURL.Size = new Size(uddiServerURL.Size.Width + 1, 
                        uddiServerURL.Size.Height);
                }
                search.Location = 
                    new Point(search.Location.X + widthDiff, search.Location.Y);
                cancelBtn.Location = 
                    new Point(cancelBtn.Location.X + widthDiff, cancelBtn.Location.Y);
                newSearch.Location = 
                    new Point(newSearch.Location.X + widthDiff, newSearch.Location.Y);
            }
            // The results tree, its label and Clear Search are shown before the request is sent,
            // so an empty or failed search still leaves them visible.
            searchResults.Visible = true;
            newSearch.Visible = true;
            searchResultsLabel.Visible = true;

            // InquireUrl is set before every search because the user may pick a different server
            // between searches. Inquiries are sent without authentication.
            conn.InquireUrl = urlString;
			conn.AuthenticationMode = AuthenticationMode.None;

            PerformSearch();
        }

        /// <summary>
        /// Resets every input box and each combo to its first item, hides the results, and narrows
        /// the form back if it was widened. The tree nodes themselves are not cleared here;
        /// PerformSearch clears them at the next search.
        /// </summary>
        private void newSearch_Click(object sender, System.EventArgs e)
        {
            // Whenever one of these indexes actually changes, its SelectedIndexChanged handler
            // runs, so the enabled boxes end up matching the default Business/Name pair.
            searchType.SelectedIndex = 0;
            searchBy.SelectedIndex = 0;
            urlType.SelectedIndex = 0;

            name.Text = "";
            value.Text = "";
            language.Text = "";
            tModelKey.Text = "";
            serviceKey.Text = "";
            businessKey.Text = "";
            discoveryURL.Text = "";
            urlType.Text = "";

            searchResults.Visible = false;
            newSearch.Visible = false;
            searchResultsLabel.Visible = false;

            // Narrows only if the form was widened. The loop shrinks the form and the URL box one
            // pixel per step, and the buttons move back by widthDiff, undoing the shift made in
            // searchBtn_Click.
            if (Size.Width >= fullWidth)
            {
                for (int i=Size.Width; i>=normalWidth; i--)
                {
                    Size = new Size(Size.Width-1, Size.Height);
                    uddiServerURL.Size = new Size(uddiServerURL.Size.Width - 1, 
                        uddiServerURL.Size.Height);
                }
                search.Location = 
                    new Point(search.Location.X - widthDiff, search.Location.Y);
                cancelBtn.Location = 
                    new Point(cancelBtn.Location.X - widthDiff, cancelBtn.Location.Y);
                newSearch.Location = 
                    new Point(newSearch.Location.X - widthDiff, newSearch.Location.Y);
            }
        }

        /// <summary>
        /// Fills the combos, selects their first items, binds the saved URL history and creates the
        /// connection. Items must be added before SelectedIndex is set, since the handlers index
        /// into Items.
        /// </summary>
        private void SearchUddi_Load(object sender, System.EventArgs e)
        {
            searchType.Items.Add(SearchType.Business);
            searchType.Items.Add(SearchType.Service);
            searchType.Items.Add(SearchType.WSDL);

            searchBy.Items.Add(SearchBy.Name);
            searchBy.Items.Add(SearchBy.BusinessKey);
            searchBy.Items.Add(SearchBy.ServiceKey);
            searchBy.Items.Add(SearchBy.tModelKey);
            searchBy.Items.Add(SearchBy.IdentifierBag);
            searchBy.Items.Add(SearchBy.CategoryBag);
            searchBy.Items.Add(SearchBy.DiscoveryURL);

            urlType.Items.Add(URLType.All);
            urlType.Items.Add(URLType.BusinessEntity);
            urlType.Items.Add(URLType.BusinessEntityExt);

            // Setting searchType first raises searchType_SelectedIndexChanged while searchBy still
            // has index -1, so that handler's guard skips the update. The next line's change of
            // searchBy then enables Name and Language.
            searchType.SelectedIndex = 0;
            searchBy.SelectedIndex = 0;       
            urlType.SelectedIndex = 0;       

			// The history collection becomes the combo's DataSource. searchBtn_Click and
			// SearchUddi_Closing later cast DataSource back to StringCollection, so it must stay
			// that type.
			StringCollection strings = Utility.RetrieveUrlHistory();
			uddiServerURL.DataSource = strings;

            conn = new Microsoft.Uddi.UddiConnection();
        }

        /// <summary>
        /// Disables all input boxes and the URL Type combo so that searchBy_SelectedIndexChanged
        /// can then enable only the ones the current combination uses.
        /// </summary>
        private void DisableAll()
        {
            name.Enabled = false;
            value.Enabled = false;
            language.Enabled = false;
            tModelKey.Enabled = false;
            serviceKey.Enabled = false;
            businessKey.Enabled = false;
            discoveryURL.Enabled = false;
            urlType.Enabled = false;
        }

        /// <summary>
        /// Checks that the boxes the chosen Search Type and Search By pair will send are not blank
        /// after trimming, warning about and focusing the first empty one. Pairs whose box stays
        /// disabled, such as Business Key with a WSDL search, pass with no checks. The trimmed text
        /// is only tested; the search methods read the raw Text.
        /// </summary>
        private bool ValidateInput()
        {
            string searchTypeItem = 
                (string)searchType.Items[searchType.SelectedIndex];

            string searchByItem = 
                (string)searchBy.Items[searchBy.SelectedIndex];

            // Language stays optional for a name search; only the name is required.
            if (SearchBy.Name.Equals(searchByItem))
            {
                string nameText = name.Text.Trim();
                if (nameText.Length == 0)
                {
                    Utility.Warn(this, 
                        "The Name is empty or invalid." +
                        " Please provide a valid Name.");
                    name.Focus();
                    return false;
                }
            }
            else if (SearchBy.BusinessKey.Equals(searchByItem))
            {
                if (SearchType.Business.Equals(searchTypeItem) ||
                    SearchType.Service.Equals(searchTypeItem))
                {
                    string businessKeyText = businessKey.Text.Trim();
                    if (businessKeyText.Length == 0)
                    {
                        Utility.Warn(this, 
                            "The Business Key is empty or invalid." +
                            " Please provide a valid Business Key.");
                        businessKey.Focus();
                        return false;
                    }
                }
            }
            else if (SearchBy.ServiceKey.Equals(searchByItem))
            {
                if (SearchType.Service.Equals(searchTypeItem))
                {
                    string serviceKeyText = serviceKey.Text.Trim();
                    if (serviceKeyText.Length == 0)
                    {
                        Utility.Warn(this, 
                            "The Service Key is empty or invalid." +
                            " Please provide a valid Service Key.");
                        serviceKey.Focus();
                        return false;
                    }
                }
            }
            else if (SearchBy.tModelKey.Equals(searchByItem))
            {
                // A tModel key is required for every Search Type when searching by tModel key.
                string tModelKeyText = tModelKey.Text.Trim();
                if (tModelKeyText.Length == 0)
                {
                    Utility.Warn(this,
                        "The tModel Key is empty or invalid." +
                        " Please provide a valid tModel Key.");
                    tModelKey.Focus();
                    return false;
                }
            }
            else if (SearchBy.IdentifierBag.Equals(searchByItem))
            {
                // An identifier bag search needs both a value and a tModel key for Business or
                // WSDL searches; for a Service search nothing is checked.
                if (SearchType.Business.Equals(searchTypeItem) ||
                    SearchType.WSDL.Equals(searchTypeItem))
                {
                    string valueText = value.Text.Trim();
                    if (valueText.Length == 0)
                    {
                        Utility.Warn(this,
                            "The Value is empty or invalid." +
                            " Please provide a valid Value.");
                        value.Focus();
                        return false;
                    }

                    string tModelKeyText = tModelKey.Text.Trim();
                    if (tModelKeyText.Length == 0)
                    {
                        Utility.Warn(this,
                            "The tModel Key is empty or invalid." +
                            " Please provide a valid tModel Key.");
                        tModelKey.Focus();
                        return false;
                    }
                }
            }
            else if (SearchBy.CategoryBag.Equals(searchByItem))
            {
                // A category bag search requires the value and the tModel key for every Search
                // Type. The Name box, which is also enabled, may stay empty; it is sent as the key
                // name.
                string valueText = value.Text.Trim();
                if (valueText.Length == 0)
                {
                    Utility.Warn(this,
                        "The Value is empty or invalid." +
                        " Please provide a valid Value.");
                    value.Focus();
                    return false;
                }

                string tModelKeyText = tModelKey.Text.Trim();
                if (tModelKeyText.Length == 0)
                {
                    Utility.Warn(this,
                        "The tModel Key is empty or invalid." +
                        " Please provide a valid tModel Key.");
                    tModelKey.Focus();
                    return false;
                }
            }
            else if (SearchBy.DiscoveryURL.Equals(searchByItem))
            {
                // A discovery URL is checked only for Business searches, the only type for which
                // the box is enabled.
                if (SearchType.Business.Equals(searchTypeItem))
                {
                    string discoveryURLText = discoveryURL.Text.Trim();
                    if (discoveryURLText.Length == 0)
                    {
                        Utility.Warn(this,
                            "The Discovery URL is empty or invalid." +
                            " Please provide a valid Discovery URL.");
                        discoveryURL.Focus();
                        return false;
                    }
                }
            }

            // Reached when the required boxes for the pair are filled, or when the pair requires
            // none.
            return true;
        }

        /// <summary>
        /// Enables the input boxes that a search with the current Search Type and Search By will
        /// read, after DisableAll clears them. The branches mirror ValidateInput, so a change to
        /// one set of rules needs the matching change in the other and in the search methods.
        /// </summary>
        private void searchBy_SelectedIndexChanged(object sender, 
			System.EventArgs e)
        {
            DisableAll();

            // Both combos are read by index, so this must not run while either has SelectedIndex
            // -1; searchType_SelectedIndexChanged guards against that.
            string searchTypeItem = 
                (string)searchType.Items[searchType.SelectedIndex];

            string searchByItem = 
                        (string)searchBy.Items[searchBy.SelectedIndex];

            if (SearchBy.Name.Equals(searchByItem))
            {
                name.Enabled = true;
                language.Enabled = true;
            }
            else if (SearchBy.BusinessKey.Equals(searchByItem))
            {
                if (SearchType.Business.Equals(searchTypeItem) ||
                    SearchType.Service.Equals(searchTypeItem))
                {
                    businessKey.Enabled = true;
                }
            }
            else if (SearchBy.ServiceKey.Equals(searchByItem))
            {
                if (SearchType.Service.Equals(searchTypeItem))
                {
                    serviceKey.Enabled = true;
                }
            }
            else if (SearchBy.tModelKey.Equals(searchByItem))
            {
                tModelKey.Enabled = true;
            }
            else if (SearchBy.IdentifierBag.Equals(searchByItem))
            {
                if (SearchType.Business.Equals(searchTypeItem) ||
                    SearchType.WSDL.Equals(searchTypeItem))
                {
                    value.Enabled = true;
                    tModelKey.Enabled = true;
                }
            }
            else if (SearchBy.CategoryBag.Equals(searchByItem))
            {
                // For category bags, Name holds the key name that is sent with the tModel key and
                // value.
                name.Enabled = true;
                value.Enabled = true;
                tModelKey.Enabled = true;
            }
            else if (SearchBy.DiscoveryURL.Equals(searchByItem))
            {
                if (SearchType.Business.Equals(searchTypeItem))
                {
                    discoveryURL.Enabled = true;
                    urlType.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Which boxes are enabled depends on both combos, so a change of Search Type reruns the
        /// Search By logic. The guard skips it while searchBy has no selection, as happens during
        /// SearchUddi_Load.
        /// </summary>
        private void searchType_SelectedIndexChanged(object sender, 
            System.EventArgs e)
        {
            if (searchBy.SelectedIndex >= 0)
            {
                searchBy_SelectedIndexChanged(null, null);
            }
        }

        #region Search ***********************************************************

        /// <summary>
        /// Clears the tree, disables Use and calls the business, service or WSDL search for the
        /// selected Search Type. It passes null as the parent key so each method runs its top-level
        /// query, and it turns errors into messages so a failed request leaves the dialog usable.
        /// </summary>
        private void PerformSearch() 
        {
            Cursor originalCursor = null;
            try
            {
                // Saved before switching to the wait cursor so that finally can restore it even
                // when a request throws.
                originalCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                string searchTypeItem = 
                    (string)searchType.Items[searchType.SelectedIndex];

                // Clearing removes the previous search's results, and disabling Use stops a
                // leftover WSDL selection from being returned.
                searchResults.Nodes.Clear();
                use.Enabled = false;

                if (SearchType.Business.Equals(searchTypeItem))
                {
                    PerformBusinessSearch(searchResults.Nodes);
                }
                else if (SearchType.Service.Equals(searchTypeItem))
                {
                    PerformServiceSearch(searchResults.Nodes, null);
                }
                else if (SearchType.WSDL.Equals(searchTypeItem))
                {
                    PerformWsdlSearch(searchResults.Nodes, null);
                }
            }
            catch (Microsoft.Uddi.InvalidKeyPassedException)
            {
                // A rejected key is reported the same way as an empty result rather than as an
                // error.
                Utility.Alert(this, 
                    "No results were found matching the given criteria.");
            }
            catch (Microsoft.Uddi.UddiException uddiE)
            {
                // Other registry faults show the message carried by the UDDI exception; any other
                // exception goes to Utility.Error.
                Utility.Alert(this, uddiE.Message);
            }
            catch (System.Exception e)
            {
                Utility.Error(this, "UDDI Search Failed", e);
            }
            finally
            {
                if (originalCursor != null)
                {
                    Cursor.Current = originalCursor;
                }
            }
        }

        /// <summary>
        /// Fills treeNodes with top-level business results. A Business Key search fetches that
        /// business's details directly and returns; the other Search By choices add criteria to one
        /// FindBusiness request that is sent at the end.
        /// </summary>
        private void PerformBusinessSearch(TreeNodeCollection treeNodes)
        {
            string searchByItem = 
                (string)searchBy.Items[searchBy.SelectedIndex];

            FindBusiness findBusiness = new FindBusiness();
            if (SearchBy.Name.Equals(searchByItem))
            {
                // An empty language box sends the name alone; otherwise the name is qualified with
                // that language code.
                if (language.Text.Length == 0)
                {
                    findBusiness.Names.Add(name.Text);
                }
                else
                {
                    findBusiness.Names.Add(name.Text, language.Text);
                }
            }
            else if (SearchBy.BusinessKey.Equals(searchByItem))
            {
                // Direct lookup by key: the business detail replaces the find request, and the
                // method returns without sending findBusiness.
                GetBusinessDetail getBusinessDetail = 
                    new GetBusinessDetail(businessKey.Text);
                BusinessDetail businessDetail = getBusinessDetail.Send(conn);
                if (businessDetail.BusinessEntities.Count == 0) 
                {
                    Utility.Alert(this, 
                        "No results were found matching the given criteria.");
                    return;
                }
                foreach (BusinessEntity businessEntity in businessDetail.BusinessEntities) 
                {
                    // Entries without names are skipped, because the node text and language come
                    // from Names[0].
                    if (businessEntity.Names.Count != 0) 
                    {
                        ResultTag resultTag = new ResultTag();
                        resultTag.language = businessEntity.Names[0].IsoLanguageCode;
                        resultTag.description = (businessEntity.Descriptions.Count <= 0) ?
                            string.Empty : businessEntity.Descriptions[0].Text;
                        resultTag.key = businessEntity.BusinessKey;
                        resultTag.type = ResultType.Business;

                        // Image 0 marks a business node. The placeholder child (image 3, no Tag)
                        // gives the node an expand box, and expanding it runs PerformServiceSearch
                        // with this key, which replaces the placeholder.
                        TreeNode treeNode = 
                            new TreeNode(businessEntity.Names[0].Text, 0, 0);
                        treeNode.Tag = resultTag;
                        treeNode.Nodes.Add(
                            new TreeNode(
                                "(Searching. Please Wait...)", 3, 3));

                        treeNodes.Add(treeNode);
                    }
                }
                return;
            }
            else if (SearchBy.tModelKey.Equals(searchByItem))
            {
                findBusiness.TModelBag.Add(tModelKey.Text);
            }
            else if (SearchBy.IdentifierBag.Equals(searchByItem))
            {
                // The identifier bag entry uses the tModel key and value, with an empty key name.
                findBusiness.IdentifierBag.Add(tModelKey.Text, value.Text, string.Empty);
            }
            else if (SearchBy.CategoryBag.Equals(searchByItem))
            {
                // The category bag entry sends the tModel key, the value, and the Name box as the
                // key name.
                findBusiness.CategoryBag.Add(tModelKey.Text, value.Text, name.Text);
            }
            else if (SearchBy.DiscoveryURL.Equals(searchByItem))
            {
                // The selected URL Type item is sent as the use type together with the discovery
                // URL.
                findBusiness.DiscoveryUrls.Add(
                    discoveryURL.Text, (string) urlType.Items[urlType.SelectedIndex]);
            }

            // One request carries all criteria added above. An empty list shows a message and
            // leaves the tree empty.
            BusinessList businessList = findBusiness.Send(conn);
            if (businessList.BusinessInfos.Count == 0) 
            {
                Utility.Alert(this, 
                    "No results were found matching the given criteria.");
                return;
            }
            foreach (BusinessInfo businessInfo in businessList.BusinessInfos) 
            {
                if (businessInfo.Names.Count != 0) 
                {
                    ResultTag resultTag = new ResultTag();
                    resultTag.language = businessInfo.Names[0].IsoLanguageCode;
                    resultTag.description = (businessInfo.Descriptions.Count <= 0) ?
                        string.Empty : businessInfo.Descriptions[0].Text;
                    resultTag.key = businessInfo.BusinessKey;
                    resultTag.type = ResultType.Business;

                    TreeNode treeNode = 
                        new TreeNode(businessInfo.Names[0].Text, 0, 0);
                    treeNode.Tag = resultTag;
                    treeNode.Nodes.Add(
                        new TreeNode(
                            "(Searching. Please Wait...)", 3, 3));

                    treeNodes.Add(treeNode);
                }
            }
        }

        /// <summary>
        /// Adds service nodes to treeNodes. With a bizKey (from expanding a business node) it lists
        /// that business's services in place of the placeholder; with null it runs the top-level
        /// query chosen in Search By. Empty results become a gray "(No Service Found)" node, which
        /// has no Tag and so can neither be expanded nor used.
        /// </summary>
        private void PerformServiceSearch(TreeNodeCollection treeNodes, string bizKey)
        {
            if (bizKey != null && bizKey.Length > 0)
            {
                GetBusinessDetail getBusinessDetail = 
                    new GetBusinessDetail(bizKey);
                BusinessDetail businessDetail = getBusinessDetail.Send(conn);

                foreach (BusinessEntity businessEntity in businessDetail.BusinessEntities) 
                {
                    if (businessEntity.BusinessServices.Count == 0) 
                    {
                        // Clearing removes the placeholder child that was added when the business
                        // node was created.
                        treeNodes.Clear();
                        treeNodes.Add(new TreeNode("(No Service Found)", 3, 3));
                        treeNodes[0].ForeColor = Color.Gray;
                        return;
                    } 

                    // The placeholder is cleared before the services are added, so the expanded
                    // node shows only real results.
                    treeNodes.Clear();
                    foreach (BusinessService businessService 
                                in businessEntity.BusinessServices) 
                    {
                        ResultTag resultTag = new ResultTag();
                        resultTag.language = businessService.Names[0].IsoLanguageCode;
                        resultTag.key = businessService.ServiceKey;
                        resultTag.description = (businessService.Descriptions.Count <= 0) ?
                            string.Empty : businessService.Descriptions[0].Text;
                        resultTag.type = ResultType.Service;

                        // Image 1 marks a service node. When it is expanded, PerformWsdlSearch
                        // replaces its placeholder using this service key.
                        TreeNode treeNode = 
                            new TreeNode(businessService.Names[0].Text, 1, 1);
                        treeNode.Tag = resultTag;
                        treeNode.Nodes.Add(
                            new TreeNode(
                            "(Searching. Please Wait...)", 3, 3));
                        treeNodes.Add(treeNode);
                    }
                }
                return;
            }

            string searchByItem = 
                (string)searchBy.Items[searchBy.SelectedIndex];

            FindService findService = new FindService();
            if (SearchBy.Name.Equals(searchByItem))
            {
                if (language.Text.Length == 0)
                {
                    findService.Names.Add(name.Text);
                }
                else
                {
                    findService.Names.Add(name.Text, language.Text);
                }
            }
            else if (SearchBy.ServiceKey.Equals(searchByItem))
            {
                // A service key is looked up directly with GetServiceDetail, and the method
                // returns without sending findService.
                GetServiceDetail getServiceDetail = 
                    new GetServiceDetail(serviceKey.Text);
                ServiceDetail serviceDetail = getServiceDetail.Send(conn);
                
                if (serviceDetail.BusinessServices.Count == 0) 
                {
                    treeNodes.Clear();
                    treeNodes.Add(new TreeNode("(No Service Found)", 3, 3));
                    treeNodes[0].ForeColor = Color.Gray;
                    return;
                }
                else 
                {
                    foreach (BusinessService businessService 
                                in serviceDetail.BusinessServices) 
                    {
                        if (businessService.Names.Count != 0) 
                        {
                            ResultTag resultTag = new ResultTag();
                            resultTag.language = businessService.Names[0].IsoLanguageCode;
                            resultTag.description = (businessService.Descriptions.Count <= 0) ?
                                string.Empty : businessService.Descriptions[0].Text;
                            resultTag.key = businessService.ServiceKey;
                            resultTag.type = ResultType.Service;

                            TreeNode treeNode = 
                                new TreeNode(businessService.Names[0].Text, 1, 1);
                            treeNode.Tag = resultTag;
                            treeNode.Nodes.Add(
                                new TreeNode(
                                "(Searching. Please Wait...)", 3, 3));

                            treeNodes.Add(treeNode);
                        }
                    }
                }
                return;
            }
            else if (SearchBy.BusinessKey.Equals(searchByItem))
            {
                // A Business Key search lists the services inside that business's details,
                // skipping businesses and services without names, and also returns without sending
                // findService.
                GetBusinessDetail getBusinessDetail = 
                    new GetBusinessDetail(businessKey.Text);
                BusinessDetail businessDetail = getBusinessDetail.Send(conn);
                

                if (businessDetail.BusinessEntities.Count == 0) 
                {
                    treeNodes.Clear();
                    treeNodes.Add(new TreeNode("(No Service Found)", 3, 3));
                    treeNodes[0].ForeColor = Color.Gray;
                    return;
                }
                foreach (BusinessEntity businessEntity in businessDetail.BusinessEntities) 
                {
                    if (businessEntity.Names.Count != 0) 
                    {
                        foreach (BusinessService businessService 
                                    in businessEntity.BusinessServices) 
                        {
                            if (businessService.Names.Count != 0) 
                            {
                                ResultTag resultTag = new ResultTag();
                                resultTag.language = businessService.Names[0].IsoLanguageCode;
                                resultTag.description = (businessService.Descriptions.Count <= 0) ?
                                    string.Empty : businessService.Descriptions[0].Text;
                                resultTag.key = businessService.ServiceKey;
                                resultTag.type = ResultType.Service;
                                    
                                TreeNode treeNode = 
                                    new TreeNode(businessService.Names[0].Text, 1, 1);
                                treeNode.Tag = resultTag;
                                treeNode.Nodes.Add(
                                    new TreeNode(
                                    "(Searching. Please Wait...)", 3, 3));

                                treeNodes.Add(treeNode);
                            }
                        }
                    }
                }
                return;
            }
            else if (SearchBy.tModelKey.Equals(searchByItem))
            {
                findService.TModelBag.Add(tModelKey.Text);
            }
            else if (SearchBy.CategoryBag.Equals(searchByItem))
            {
                findService.CategoryBag.Add(tModelKey.Text, value.Text, name.Text);
            }

            // FindService returns summaries, so each named match costs one more GetServiceDetail
            // call to get the full service; for example, a search with 5 named matches sends 6
            // requests.
            ServiceList serviceList = findService.Send(conn);

            if (serviceList.ServiceInfos.Count == 0) 
            {
                treeNodes.Clear();
                treeNodes.Add(new TreeNode("(No Service Found)", 3, 3));
                treeNodes[0].ForeColor = Color.Gray;
                return;
            }
            foreach (ServiceInfo serviceInfo in serviceList.ServiceInfos) 
            {
                if (serviceInfo.Names.Count != 0) 
                {
                    GetServiceDetail getServiceDetail = 
                        new GetServiceDetail(serviceInfo.ServiceKey);
                    ServiceDetail serviceDetail = getServiceDetail.Send(conn);

                    foreach (BusinessService businessService 
                                in serviceDetail.BusinessServices) 
                    {
                        if (businessService.Names.Count != 0) 
                        {
                            ResultTag resultTag = new ResultTag();
                            resultTag.language = businessService.Names[0].IsoLanguageCode;
                            resultTag.description = (businessService.Descriptions.Count <= 0) ?
                                string.Empty : businessService.Descriptions[0].Text;
                            resultTag.key = businessService.ServiceKey;
                            resultTag.type = ResultType.Service;

                            TreeNode treeNode = 
                                new TreeNode(businessService.Names[0].Text, 1, 1);
                            treeNode.Tag = resultTag;
                            treeNode.Nodes.Add(
                                new TreeNode(
                                "(Searching. Please Wait...)", 3, 3));

                            treeNodes.Add(treeNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds WSDL (tModel) nodes to treeNodes. With an svcKey (from expanding a service node) it
        /// walks the service's binding templates with HTTP or HTTPS access points and fetches each
        /// referenced tModel; with null it runs the top-level tModel query from Search By. Only
        /// tModels with a non-empty overview URL become nodes, labelled with that URL, which
        /// use_Click returns as WsdlUrl.
        /// </summary>
        private void PerformWsdlSearch(TreeNodeCollection treeNodes, string svcKey)
        {
            if (svcKey != null && svcKey.Length > 0)
            {
                GetServiceDetail getServiceDetail = 
                    new GetServiceDetail(svcKey);
                ServiceDetail serviceDetail = getServiceDetail.Send(conn);

                foreach (BusinessService businessService 
                            in serviceDetail.BusinessServices) 
                {
                    // A service with no binding templates shows a gray "(No tModels Found)" node
                    // in place of the placeholder.
                    if (businessService.BindingTemplates.Count == 0) 
                    {
                        treeNodes.Clear();
                        treeNodes.Add(new TreeNode("(No tModels Found)", 3, 3));
                        treeNodes[0].ForeColor = Color.Gray;
                        return;
                    }

                    // The placeholder is cleared before the templates are scanned, so if no
                    // template qualifies the expanded node is left with no children.
                    treeNodes.Clear();
                    foreach (BindingTemplate bindingTemplate 
                                in businessService.BindingTemplates) 
                    {
                        // Only HTTP and HTTPS access points are followed; templates with other URL
                        // types are skipped.
                        if (bindingTemplate.AccessPoint.UrlType == UrlType.Http || 
                                bindingTemplate.AccessPoint.UrlType == UrlType.Https) 
                        {
                            foreach (TModelInstanceInfo tModelInstanceInfo in 
                                        bindingTemplate.TModelInstanceInfos) 
                            {
                                // One GetTModelDetail request is sent per tModel instance, so a
                                // service with many bindings and instances triggers many round
                                // trips.
                                GetTModelDetail getTModelDetail = 
                                    new GetTModelDetail(tModelInstanceInfo.TModelKey);
                                TModelDetail tModelDetail = getTModelDetail.Send(conn);
                                foreach (TModel tModel in tModelDetail.TModels) 
                                {
                                    string overviewUrl = tModel.OverviewDoc.OverviewUrl;
                                    if (overviewUrl != null && overviewUrl.Length > 0)
                                    {
                                        ResultTag resultTag = new ResultTag();
                                        resultTag.description = (tModel.OverviewDoc.Descriptions.Count <= 0) ?
                                            string.Empty : tModel.OverviewDoc.Descriptions[0].Text;
                                        // The overview document's first description supplies both
                                        // the description and the language code; both are empty
                                        // when it has no description.
                                        resultTag.language = (tModel.OverviewDoc.Descriptions.Count <= 0) ?
                                            string.Empty : tModel.OverviewDoc.Descriptions[0].IsoLanguageCode;
                                        resultTag.key = tModel.TModelKey;
                                        resultTag.type = ResultType.WSDL;

                                        TreeNode treeNode = null;
                                        
                                        if (tModel != null && tModel.OverviewDoc != null &&
                                            tModel.OverviewDoc.OverviewUrl != null &&
                                            tModel.OverviewDoc.OverviewUrl.Length > 0)
                                        {
                                            if (tModel.OverviewDoc.OverviewUrl.Length > 0)
                                            {
                                                // Image 2 marks a WSDL node. It gets no placeholder
                                                // child, so it is a leaf, and the dark gray
                                                // background with white text sets it apart from
                                                // business and service nodes.
                                                treeNode = new TreeNode(overviewUrl, 2, 2);
                                            }
                                            treeNode.Tag = resultTag;
                                            treeNode.BackColor = Color.DarkGray;
                                            treeNode.ForeColor = Color.White;
                                            treeNodes.Add(treeNode);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return;
            }

            string searchByItem = 
                (string)searchBy.Items[searchBy.SelectedIndex];

            // Default request for the bag searches. A Name search replaces it with one built from
            // the name, and a tModel Key search never sends it.
            FindTModel findTModel = new FindTModel();
            if (SearchBy.Name.Equals(searchByItem))
            {
                findTModel = new FindTModel(name.Text);
                if (language.Text.Length > 0)
                {
                    // The language code is attached to the request's name only when the language
                    // box is filled.
                    findTModel.Name.IsoLanguageCode = language.Text;
                }
            }
            else if (SearchBy.tModelKey.Equals(searchByItem))
            {
                // Direct lookup by tModel key: each returned tModel that has an overview URL is
                // listed, and the method returns without sending findTModel.
                GetTModelDetail getTModelDetail = 
                    new GetTModelDetail(tModelKey.Text);
                TModelDetail tModelDetail = getTModelDetail.Send(conn);
                if (tModelDetail.TModels.Count == 0) 
                {
                    treeNodes.Clear();
                    treeNodes.Add(new TreeNode("(No tModels Found)", 3, 3));
                    treeNodes[0].ForeColor = Color.Gray;
                    return;
                }
                foreach (TModel tModel in tModelDetail.TModels) 
                {
                    ResultTag resultTag = new ResultTag();
                    resultTag.name = tModel.Name.Text;
                    resultTag.language = tModel.Name.IsoLanguageCode;
                    resultTag.description = (tModel.OverviewDoc.Descriptions.Count <= 0) ?
                        string.Empty : tModel.OverviewDoc.Descriptions[0].Text;
                    resultTag.key = tModel.TModelKey;
                    resultTag.type = ResultType.WSDL;

                    if (tModel != null && tModel.OverviewDoc != null && 
                        tModel.OverviewDoc.OverviewUrl != null &&
                        tModel.OverviewDoc.OverviewUrl.Length > 0)
                    {
                        TreeNode treeNode = 
                            new TreeNode(tModel.OverviewDoc.OverviewUrl, 2, 2);
                        treeNode.Tag = resultTag;
                        treeNode.BackColor = Color.DarkGray;
                        treeNode.ForeColor = Color.White;
                        treeNodes.Add(treeNode);
                    }
                }
                return;
            }
            else if (SearchBy.IdentifierBag.Equals(searchByItem))
            {
                findTModel.IdentifierBag.Add(tModelKey.Text, value.Text, string.Empty);
            }
            else if (SearchBy.CategoryBag.Equals(searchByItem))
            {
                findTModel.CategoryBag.Add(tModelKey.Text, value.Text, name.Text);
            }

            // As with services, each listed tModel is fetched again with GetTModelDetail to get
            // its name, overview document and URL.
            TModelList tModelList = findTModel.Send(conn);

            if (tModelList.TModelInfos.Count == 0) 
            {
                treeNodes.Clear();
                treeNodes.Add(new TreeNode("(No tModels Found)", 3, 3));
                treeNodes[0].ForeColor = Color.Gray;
                return;
            }
            foreach (TModelInfo tModelInfo in tModelList.TModelInfos) 
            {
                GetTModelDetail getTModelDetail = 
                    new GetTModelDetail(tModelInfo.TModelKey);
                TModelDetail tModelDetail = getTModelDetail.Send(conn);
                foreach (TModel tModel in tModelDetail.TModels) 
                {
                    ResultTag resultTag = new ResultTag();
                    resultTag.name = tModel.Name.Text;
                    resultTag.language = tModel.Name.IsoLanguageCode;
                    resultTag.description = (tModel.OverviewDoc.Descriptions.Count <= 0) ?
                        string.Empty : tModel.OverviewDoc.Descriptions[0].Text;
                    resultTag.key = tModel.TModelKey;
                    resultTag.type = ResultType.WSDL;

                    // tModels without an overview URL are left out, so a non-empty tModel list can
                    // still add no nodes.
                    if (tModel != null && tModel.OverviewDoc != null && 
                        tModel.OverviewDoc.OverviewUrl != null &&
                        tModel.OverviewDoc.OverviewUrl.Length > 0)
                    {
                        TreeNode treeNode = 
                            new TreeNode(tModel.OverviewDoc.OverviewUrl, 2, 2);
                        treeNode.Tag = resultTag;
                        treeNode.BackColor = Color.DarkGray;
                        treeNode.ForeColor = Color.White;
                        treeNodes.Add(treeNode);
                    }
                }
            }
        }

        #endregion Search

        /// <summary>
        /// Keeps the tree's tooltip in step with the node under the pointer. It shows the node's
        /// ResultTag text, or nothing over placeholders, status nodes or empty space. For a tagged
        /// node SetToolTip is called only when the text differs, so moving within one node leaves
        /// the current tooltip alone.
        /// </summary>
        private void searchResults_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TreeNode node = searchResults.GetNodeAt(e.X, e.Y);
            if (node != null)
            {
                if (node.Tag != null)
                {
                    if (node.Tag.ToString() != resultToolTip.GetToolTip(searchResults))
                    {
                        resultToolTip.SetToolTip(searchResults, node.Tag.ToString());
                    }
                }
                else
                {
                    resultToolTip.SetToolTip(searchResults, string.Empty);
                }
            }
            else
            {
                resultToolTip.SetToolTip(searchResults, string.Empty);
            }
        }

        /// <summary>
        /// Loads children on demand: expanding a business node replaces its placeholder with its
        /// services, and expanding a service node replaces it with its WSDL tModels. Because the
        /// tag stays on the node, every later expansion queries the registry again and rebuilds the
        /// children.
        /// </summary>
        private void searchResults_AfterExpand(object sender, 
            System.Windows.Forms.TreeViewEventArgs e)
        {
            if (e == null || e.Node == null)            return;
            // The guards skip placeholder and status nodes, which carry no ResultTag. WSDL nodes
            // match neither branch below and do nothing.
            if (e.Node.Tag == null)                     return;

            Cursor originalCursor = null;
            try
            {
                originalCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                // This form stores only ResultTag objects in Tag, so the cast holds for any tagged
                // node.
                ResultTag resultTag = (ResultTag) e.Node.Tag;

                if (ResultType.Business.Equals(resultTag.type))
                {
                    PerformServiceSearch(e.Node.Nodes, resultTag.key);
                }
                else if (ResultType.Service.Equals(resultTag.type))
                {
                    PerformWsdlSearch(e.Node.Nodes, resultTag.key);
                }
            }
            catch (Microsoft.Uddi.InvalidKeyPassedException)
            {
                // Errors are reported the same way as in PerformSearch.
                Utility.Alert(this, 
                    "No results were found matching the given criteria.");
            }
            catch (Microsoft.Uddi.UddiException uddiE)
            {
                Utility.Alert(this, uddiE.Message);
            }
            catch (System.Exception e1)
            {
                Utility.Error(this, "UDDI Search Failed", e1);
            }
            finally
            {
                if (originalCursor != null)
                {
                    Cursor.Current = originalCursor;
                }
            }
        }

        /// <summary>
        /// Enables Use only when the user selects a WSDL node. Selection changes with
        /// TreeViewAction.Unknown, which come from code rather than from the mouse or keyboard, are
        /// ignored and leave the button as it was.
        /// </summary>
        private void searchResults_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.Unknown)     return;

            if (e.Node.Tag != null)
            {
                ResultTag resultTag = (ResultTag) e.Node.Tag;
                if (resultTag.type.Equals(ResultType.WSDL))
                {
                    use.Enabled = true;
                    return;
                }
            }
            use.Enabled = false;
        }

        /// <summary>
        /// Double-clicking a WSDL node acts like pressing Use; other nodes are left to the tree's
        /// own double-click handling.
        /// </summary>
        private void searchResults_DoubleClick(object sender, System.EventArgs e)
        {
            if (searchResults.SelectedNode == null)     return;
            
            TreeNode node = searchResults.SelectedNode;
            if (node.Tag != null)
            {
                ResultTag resultTag = (ResultTag) node.Tag;
                if (resultTag.type.Equals(ResultType.WSDL))
                {
                    use_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Returns the selected node's text, which is the overview URL of a WSDL result, through
        /// WsdlUrl and closes with OK. It is reached from the Use button, which
        /// searchResults_AfterSelect enables for WSDL nodes, or from a double-click on a WSDL node.
        /// </summary>
        private void use_Click(object sender, System.EventArgs e)
        {
            wsdlUrl = searchResults.SelectedNode.Text;

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Runs after SearchUddi_Closing on every close and releases the connection created in
        /// SearchUddi_Load.
        /// </summary>
        private void SearchUddi_Closed(object sender, System.EventArgs e)
        {
            if (conn != null)
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Sets Cancel explicitly before closing so callers see that the dialog was dismissed;
        /// Closing still saves the URL history.
        /// </summary>
        private void cancelBtn_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Saves the URL history on every close, whether through Use, Cancel or the window's close
        /// box, so URLs from searches that ended in Cancel are kept too.
        /// </summary>
        private void SearchUddi_Closing(object sender, CancelEventArgs e)
        {
			StringCollection strings = 
				(StringCollection) uddiServerURL.DataSource;
            Utility.SaveUrlHistory(strings);
        }

        #endregion Event Handlers
	}
}
