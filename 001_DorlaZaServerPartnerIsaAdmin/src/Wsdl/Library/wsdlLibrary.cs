/*
 * A dialog for creating or editing one WSDL library through the configuration service held in
 * Utility.XWConfig. In create mode the WSDL list and its buttons stay disabled until
 * saveButton_Click creates the library, stores the granted ID in libId and switches the form into
 * update mode. In update mode the constructor copies the passed library into the fields and loads
 * its WSDLs. The detail, upgrade and new handlers open a child dialog, then clear the list and
 * refill it from the service, which also refreshes the cached wsdlLibrary that GetWsdl searches.
 * Removal calls the service per selected row and deletes rows in place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceProcess;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using System.Resources;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Library
{
	/// <summary>
	/// WSDL Library 
	/// </summary>
	public class WsdlLibrary : System.Windows.Forms.Form
	{

        const string TEXT_UPDATE    = "Update";
        /// <summary>
        /// Marks "no library yet": wsdlNewButton_Click does nothing while libId holds it, and a new
        /// library is sent to the service with it as its ID.
        /// </summary>
        const int INVALID_LIB_ID    = -1;

        /// <summary>
        /// Each row has three sub-items (name, description, ID), but the list has only two column
        /// headers, so the ID is not shown; the upgrade handler reads it back from SubItems[2].
        /// </summary>
        const int NUM_COLUMNS       = 3;

        /// <summary>
        /// Set from the constructor; together with bLibCreated it makes saveButton_Click update
        /// rather than create.
        /// </summary>
        private bool bUpdate = false;
        /// <summary>
        /// Set only after a successful create, so later saves update the new library.
        /// </summary>
        private bool bLibCreated = false;
        System.Windows.Forms.ListViewItem.ListViewSubItem[] subItem = new System.Windows.Forms.ListViewItem.ListViewSubItem[NUM_COLUMNS];
        
        private System.Windows.Forms.Panel panelWsdlLib;
		private System.Windows.Forms.Button wsdlUpgradeButton;
		private System.Windows.Forms.Button wsdlDetailButton;
		private System.Windows.Forms.Button wsdlNewButton;
		private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.ListView listLibWsdl;
        private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.TextBox libDesc;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox libName;
        private System.Windows.Forms.Label label1;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
        private ContextMenu wsdlContextMenu;
        private MenuItem wsdlCtxMenWSDLDETAIL;
        private MenuItem wsdlCtxMenWSDLUPGRADE;
        private MenuItem wsdlCtxMenWSDLREMOVE;
        private MenuItem ctxMenuWSDLDETAIL;
        private MenuItem ctxMenuWSDLUPGRADE;
        private MenuItem ctxMenuREMOVEWSDL;
        private UtilityLibrary.Wizards.LineFrame lineFrame4;
        private LinkLabel linkLabelReturn;
        private UtilityLibrary.Wizards.LineFrame lineFrame2;
        private Button btnCancel;

        private XWallConfig config = null;
        /// <summary>
        /// Last library fetched by FillWSDLList; GetWsdl looks up WSDLs by name in this copy.
        /// </summary>
        private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsdlLibrary wsdlLibrary = null;

        /// <summary>
        /// Holds the library being edited; FillWSDLList, the child dialogs and the service calls
        /// all use it, so it must be set before any of them run.
        /// </summary>
        private int libId = INVALID_LIB_ID;


		private System.ComponentModel.Container components = null;

		/// <summary>
		/// lib is read only when isUpdate is true and must then have non-null settings. When
		/// isUpdate is false, lib is ignored and the WSDL controls are disabled.
		/// </summary>
		public WsdlLibrary( bool isUpdate, DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsdlLibrary lib)
		{
			InitializeComponent();
            config = Utility.XWConfig;
            bUpdate = isUpdate;

            if (isUpdate)
                InitializeData(lib);
            else
                EnableWsdlList( false );
		}

        /// <summary>
        /// Fetches the library by libId and appends one row per WSDL; it does not clear the list,
        /// so callers clear it first to avoid duplicate rows. A null wsdls array leaves the list
        /// unchanged, and any exception is reported twice through Utility.Error, first as a message
        /// and then with the exception itself.
        /// </summary>
        private void FillWSDLList()
        {
            try
            {
                wsdlLibrary = config.getWsdlLibrary(libId);
                if ( wsdlLibrary.wsdls != null)
                {
                    foreach (DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsdlInLibraryItem wsdl in wsdlLibrary.wsdls)
                    {
                        subItem = new System.Windows.Forms.ListViewItem.ListViewSubItem[NUM_COLUMNS];
                        subItem[0] = new System.Windows.Forms.ListViewItem.ListViewSubItem(null, wsdl.name);
                        subItem[1] = new System.Windows.Forms.ListViewItem.ListViewSubItem(null, wsdl.description);
                        subItem[2] = new System.Windows.Forms.ListViewItem.ListViewSubItem(null, wsdl.ID.ToString());
                        System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(subItem, -1);
                        listLibWsdl.Items.Add(item);
                    }
                }
            }
            catch (System.Exception e1)
            {
                Utility.Error( this, "System error. " + e1.Message );
                Utility.Error(this, "", e1);
            }
        }

        private void InitializeData(DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsdlLibrary lib)
        {
            // Always true when called from the constructor, which passes only in update mode.
            if (bUpdate || bLibCreated)
            {
                saveButton.Text = TEXT_UPDATE;
                saveButton.Focus();

                // libId is set before FillWSDLList because that call fetches the library by this
                // ID.
                libId = lib.ID;

                libName.Text = lib.name;
                libDesc.Text = lib.settings.description;

                // An update sends only the description, so the name is locked against edits that
                // would not be saved.
                libName.ReadOnly = true;

                FillWSDLList();
            }
        }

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

		#region Windows elements code
		/// <summary>
		/// Designer layout. The detail, upgrade and remove buttons share their handlers with the
		/// context menu items, and a double-click on the list also opens the detail view.
		/// </summary>
		private void InitializeComponent()
		{
            this.panelWsdlLib = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.linkLabelReturn = new System.Windows.Forms.LinkLabel();
            this.lineFrame4 = new UtilityLibrary.Wizards.LineFrame();
            this.wsdlUpgradeButton = new System.Windows.Forms.Button();
            this.wsdlDetailButton = new System.Windows.Forms.Button();
            this.wsdlNewButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.listLibWsdl = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.saveButton = new System.Windows.Forms.Button();
            this.libDesc = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.libName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
            this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
            this.wsdlContextMenu = new System.Windows.Forms.ContextMenu();
            this.ctxMenuWSDLDETAIL = new System.Windows.Forms.MenuItem();
            this.ctxMenuWSDLUPGRADE = new System.Windows.Forms.MenuItem();
            this.ctxMenuREMOVEWSDL = new System.Windows.Forms.MenuItem();
            this.wsdlCtxMenWSDLDETAIL = new System.Windows.Forms.MenuItem();
            this.wsdlCtxMenWSDLUPGRADE = new System.Windows.Forms.MenuItem();
            this.wsdlCtxMenWSDLREMOVE = new System.Windows.Forms.MenuItem();
            this.panelWsdlLib.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelWsdlLib
            // 
            this.panelWsdlLib.Controls.Add(this.btnCancel);
            this.panelWsdlLib.Controls.Add(this.linkLabelReturn);
            this.panelWsdlLib.Controls.Add(this.lineFrame4);
            this.panelWsdlLib.Controls.Add(this.wsdlUpgradeButton);
            this.panelWsdlLib.Controls.Add(this.wsdlDetailButton);
            this.panelWsdlLib.Controls.Add(this.wsdlNewButton);
            this.panelWsdlLib.Controls.Add(this.removeButton);
            this.panelWsdlLib.Controls.Add(this.listLibWsdl);
            this.panelWsdlLib.Controls.Add(this.saveButton);
            this.panelWsdlLib.Controls.Add(this.libDesc);
            this.panelWsdlLib.Controls.Add(this.label2);
            this.panelWsdlLib.Controls.Add(this.libName);
            this.panelWsdlLib.Controls.Add(this.label1);
            this.panelWsdlLib.Controls.Add(this.lineFrame1);
            this.panelWsdlLib.Controls.Add(this.lineFrame2);
            this.panelWsdlLib.Location = new System.Drawing.Point(0, -14);
            this.panelWsdlLib.Name = "panelWsdlLib";
            this.panelWsdlLib.Size = new System.Drawing.Size(496, 406);
            this.panelWsdlLib.TabIndex = 5;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(400, 376);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "Close";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // linkLabelReturn
            // 
            this.linkLabelReturn.Location = new System.Drawing.Point(356, 20);
            this.linkLabelReturn.Name = "linkLabelReturn";
            this.linkLabelReturn.Size = new System.Drawing.Size(124, 16);
            this.linkLabelReturn.TabIndex = 27;
            this.linkLabelReturn.TabStop = true;
            this.linkLabelReturn.Text = "Back to WSDL Libraries";
            this.linkLabelReturn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelReturn_LinkClicked);
            // 
            // lineFrame4
            // 
            this.lineFrame4.Location = new System.Drawing.Point(0, 364);
            this.lineFrame4.Name = "lineFrame4";
            this.lineFrame4.Size = new System.Drawing.Size(492, 4);
            this.lineFrame4.TabIndex = 25;
            this.lineFrame4.TabStop = false;
            this.lineFrame4.Text = "lineFrame4";
            // 
            // wsdlUpgradeButton
            // 
            this.wsdlUpgradeButton.Location = new System.Drawing.Point(108, 376);
            this.wsdlUpgradeButton.Name = "wsdlUpgradeButton";
            this.wsdlUpgradeButton.Size = new System.Drawing.Size(96, 23);
            this.wsdlUpgradeButton.TabIndex = 22;
            this.wsdlUpgradeButton.Text = "&Upgrade WSDL";
            this.wsdlUpgradeButton.Click += new System.EventHandler(this.wsdlCtxMenWSDLUPGRADE_Click);
            // 
            // wsdlDetailButton
            // 
            this.wsdlDetailButton.Location = new System.Drawing.Point(20, 376);
            this.wsdlDetailButton.Name = "wsdlDetailButton";
            this.wsdlDetailButton.Size = new System.Drawing.Size(80, 23);
            this.wsdlDetailButton.TabIndex = 21;
            this.wsdlDetailButton.Text = "WSDL De&tail";
            this.wsdlDetailButton.Click += new System.EventHandler(this.wsdlCtxMenWSDLDETAIL_Click);
            // 
            // wsdlNewButton
            // 
            this.wsdlNewButton.Location = new System.Drawing.Point(316, 376);
            this.wsdlNewButton.Name = "wsdlNewButton";
            this.wsdlNewButton.TabIndex = 24;
            this.wsdlNewButton.Text = "&New WSDL";
            this.wsdlNewButton.Click += new System.EventHandler(this.wsdlNewButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(212, 376);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(96, 23);
            this.removeButton.TabIndex = 23;
            this.removeButton.Text = "&Remove WSDL";
            this.removeButton.Click += new System.EventHandler(this.wsdlCtxMenWSDLREMOVE_Click);
            // 
            // listLibWsdl
            // 
            this.listLibWsdl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            this.listLibWsdl.FullRowSelect = true;
            this.listLibWsdl.Location = new System.Drawing.Point(16, 152);
            this.listLibWsdl.Name = "listLibWsdl";
            this.listLibWsdl.Size = new System.Drawing.Size(460, 200);
            this.listLibWsdl.TabIndex = 19;
            this.listLibWsdl.View = System.Windows.Forms.View.Details;
            this.listLibWsdl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listLibWsdl_MouseDown);
            this.listLibWsdl.Click += new System.EventHandler(this.listLibWsdl_Click);
            this.listLibWsdl.DoubleClick += new System.EventHandler(this.wsdlCtxMenWSDLDETAIL_Click);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "WSDL Name";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "WSDL Description";
            this.columnHeader4.Width = 300;
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(388, 104);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(88, 23);
            this.saveButton.TabIndex = 15;
            this.saveButton.Text = "&Create Library";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // libDesc
            // 
            this.libDesc.Location = new System.Drawing.Point(128, 72);
            this.libDesc.Name = "libDesc";
            this.libDesc.Size = new System.Drawing.Size(348, 20);
            this.libDesc.TabIndex = 14;
            this.libDesc.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 16);
            this.label2.TabIndex = 13;
            this.label2.Text = "Library &Description:";
            // 
            // libName
            // 
            this.libName.Location = new System.Drawing.Point(128, 42);
            this.libName.Name = "libName";
            this.libName.Size = new System.Drawing.Size(348, 20);
            this.libName.TabIndex = 12;
            this.libName.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 16);
            this.label1.TabIndex = 11;
            this.label1.Text = "&Library Name:";
            // 
            // lineFrame1
            // 
            this.lineFrame1.Location = new System.Drawing.Point(0, 28);
            this.lineFrame1.Name = "lineFrame1";
            this.lineFrame1.Size = new System.Drawing.Size(392, 4);
            this.lineFrame1.TabIndex = 10;
            this.lineFrame1.TabStop = false;
            this.lineFrame1.Text = "lineFrame1";
            // 
            // lineFrame2
            // 
            this.lineFrame2.Location = new System.Drawing.Point(0, 136);
            this.lineFrame2.Name = "lineFrame2";
            this.lineFrame2.Size = new System.Drawing.Size(488, 4);
            this.lineFrame2.TabIndex = 11;
            this.lineFrame2.TabStop = false;
            this.lineFrame2.Text = "lineFrame2";
            // 
            // wsdlContextMenu
            // 
            this.wsdlContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ctxMenuWSDLDETAIL,
            this.ctxMenuWSDLUPGRADE,
            this.ctxMenuREMOVEWSDL});
            // 
            // ctxMenuWSDLDETAIL
            // 
            this.ctxMenuWSDLDETAIL.Index = 0;
            this.ctxMenuWSDLDETAIL.Text = "WSDL Detail";
            this.ctxMenuWSDLDETAIL.Click += new System.EventHandler(this.wsdlCtxMenWSDLDETAIL_Click);
            // 
            // ctxMenuWSDLUPGRADE
            // 
            this.ctxMenuWSDLUPGRADE.Index = 1;
            this.ctxMenuWSDLUPGRADE.Text = "WSDL Upgrade";
            this.ctxMenuWSDLUPGRADE.Click += new System.EventHandler(this.wsdlCtxMenWSDLUPGRADE_Click);
            // 
            // ctxMenuREMOVEWSDL
            // 
            this.ctxMenuREMOVEWSDL.Index = 2;
            this.ctxMenuREMOVEWSDL.Text = "Remove WSDL";
            this.ctxMenuREMOVEWSDL.Click += new System.EventHandler(this.wsdlCtxMenWSDLREMOVE_Click);
            // 
            // wsdlCtxMenWSDLDETAIL
            // 
            this.wsdlCtxMenWSDLDETAIL.Index = -1;
            this.wsdlCtxMenWSDLDETAIL.Text = "WSDL Detail";
            this.wsdlCtxMenWSDLDETAIL.Click += new System.EventHandler(this.wsdlCtxMenWSDLDETAIL_Click);
            // 
            // wsdlCtxMenWSDLUPGRADE
            // 
            this.wsdlCtxMenWSDLUPGRADE.Index = -1;
            this.wsdlCtxMenWSDLUPGRADE.Text = "WSDL Upgrade";
            this.wsdlCtxMenWSDLUPGRADE.Click += new System.EventHandler(this.wsdlCtxMenWSDLUPGRADE_Click);
            // 
            // wsdlCtxMenWSDLREMOVE
            // 
            this.wsdlCtxMenWSDLREMOVE.Index = -1;
            this.wsdlCtxMenWSDLREMOVE.Text = "Remove";
            this.wsdlCtxMenWSDLREMOVE.Click += new System.EventHandler(this.wsdlCtxMenWSDLREMOVE_Click);
            // 
            // WSDLLibrary
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(488, 395);
            this.Controls.Add(this.panelWsdlLib);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WSDLLibrary";
            this.ShowInTaskbar = false;
            this.Text = "WSDL Library";
            this.Load += new System.EventHandler(this.WSDLLibrary_Load);
            this.panelWsdlLib.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region WSDL Libraries
        ///<summary>
        ///Get wsdl
        ///</summary>
        //------------------------------------------------------------------------------
        private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsdlInLibraryItem GetWsdl( string wsdlName )
        {
            // Returns the first cached WSDL whose name matches exactly (case-sensitive), or null
            // when nothing matches or no library has been fetched.
            if ( wsdlLibrary != null && wsdlLibrary.wsdls != null )
            {
                foreach ( DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsdlInLibraryItem wsdl in  wsdlLibrary.wsdls )
                {
                    if ( wsdl.name.Equals( wsdlName ) )
                        return wsdl;
                }
            }
            return null;
        }

        ///<summary>
        ///show wsdl details
        ///</summary>
        //------------------------------------------------------------------------------
        private void wsdlCtxMenWSDLDETAIL_Click(object sender, System.EventArgs e)
        {
            // Needs a selection, but the lookup below uses the focused row's name, not necessarily
            // a selected one.
            if (listLibWsdl.Items.Count <= 0 || listLibWsdl.SelectedItems.Count <= 0 )
                return;

           DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsdlInLibraryItem wsdl = GetWsdl( listLibWsdl.FocusedItem.SubItems[0].Text );
            
            if ( wsdl == null )
            {
                Utility.Fatal( this, "There is some error in the sytem." );
                return;
            }

            // After the dialog closes, the list is reloaded so any change made in it shows.
            WsdlDetail detail = new WsdlDetail( libId, wsdl );
            detail.ShowDialog( this );
            detail.Dispose();

            listLibWsdl.Items.Clear();
            FillWSDLList();
        }

        ///<summary>
        ///update wsdl
        ///</summary>
        //------------------------------------------------------------------------------
        private void wsdlCtxMenWSDLUPGRADE_Click(object sender, System.EventArgs e)
        {
            // The focused row supplies the WSDL's ID (parsed from the hidden third sub-item), name
            // and description to the upgrade dialog, which is opened in upgrade mode by the true
            // argument.
            if (listLibWsdl.SelectedItems.Count == 0)
                return;
            AddNewWsdl2Lib addWSDL = new AddNewWsdl2Lib(true, libId, libName.Text);
            addWSDL.SetWsdl(int.Parse(listLibWsdl.FocusedItem.SubItems[2].Text), listLibWsdl.FocusedItem.SubItems[0].Text, listLibWsdl.FocusedItem.SubItems[1].Text);
            addWSDL.ShowDialog(this);
            addWSDL.Dispose();
            listLibWsdl.Items.Clear();
            FillWSDLList();
        }
        
        ///<summary>
        ///Remove wsdl
        ///</summary>
        //------------------------------------------------------------------------------
        private void wsdlCtxMenWSDLREMOVE_Click(object sender, System.EventArgs e)
        {
            if (listLibWsdl.SelectedItems.Count == 0)
                return;

            // Only Cancel aborts; OK goes on to remove every selected row.
            DialogResult dr = MessageBox.Show( "Are you sure you want to remove the selected WSDL(s)?", "Remove WSDL(s)",  MessageBoxButtons.OKCancel);

            if (dr == DialogResult.Cancel )
                return;

            try
            {

                // Rows are removed by name one at a time; the first nonzero error code throws, so
                // rows already removed stay gone and the rest stay listed.
                foreach (ListViewItem item in listLibWsdl.SelectedItems)
                {
                    IsaConfigError error = config.removeWsdlFromLibrary(libId, item.SubItems[0].Text);
                    if ( error.errorCode != 0 )
                        throw new Exception( error.reason );

                    listLibWsdl.Items.Remove(item);
                }
            }
            catch (System.Exception ee)
            {
                Utility.Error(this, "Selected item could not be removed.\n" + ee.Message );
                return;
            }
            // Rows were deleted in place, so the list is not reloaded from the service here.
            listLibWsdl.Refresh();
        }

        ///<summary>
        ///Add new wsdFile
        ///</summary>
        //------------------------------------------------------------------------------
        private void wsdlNewButton_Click(object sender, System.EventArgs e)
        {
            if (libId == INVALID_LIB_ID)
                return;

            // Opened in add mode by the false argument; the list is reloaded afterwards to show
            // the added WSDL.
            AddNewWsdl2Lib addWSDL = new AddNewWsdl2Lib(false, libId, libName.Text);
            addWSDL.ShowDialog(this);
            addWSDL.Dispose();
            
            listLibWsdl.Items.Clear();
            FillWSDLList();
        }

        ///<summary>
        ///save libraries
        ///</summary>
        //------------------------------------------------------------------------------
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            // The trimmed name is written back so it is both what is validated and what is sent to
            // the service.
            libName.Text = libName.Text.Trim();

            if ( !Utility.ValidName( libName ) )
                return;

            if ( bUpdate || bLibCreated )
            {
                // Only the description is sent; the name cannot change after creation.
                IsaWsdlLibrarySettings newLibSettings = new IsaWsdlLibrarySettings();
                
                newLibSettings.description = libDesc.Text;


                // Stays null when the call throws, so the check below also returns after the error
                // shown in the catch.
                IsaConfigError retval = null;

                try
                {
                    retval = config.updateWsdlLibrary(libId, newLibSettings);
                }
                catch (System.Exception)
                {
                    Utility.Error(this, "Update operation could not be completed.");
                }

                if ( retval == null || retval.errorCode != 0 )
                {
                    Utility.Error(this, "Update operation could not be completed.");
                    return;
                }
            }
            else
            {

                // Rejects an empty name, which is only checked when creating a library.
                if (libName.Text.Length == 0)
                {
                    Utility.Error(this, "Library name is mandatory field.");
                    return;
                }

                IsaWsdlLibrary lib = new IsaWsdlLibrary();
                
                lib.settings = new IsaWsdlLibrarySettings();
                lib.name = libName.Text;
                // A placeholder ID; the service returns the real one in the IsaIDGrant.
                lib.ID = INVALID_LIB_ID;

                lib.settings.description = libDesc.Text;

                IsaIDGrant retval = null;

                try
                {
                    retval = config.createWsdlLibrary(lib);
                }
                catch (System.Exception)
                {
                    Utility.Error(this, "Create operation could not be completed.");
                    return;
                }

                if ( retval == null )
                {
                    Utility.Error(this, "Create operation could not be completed.");
                    return;
                }

                if ( retval.error.errorCode != 0 )
                {
                    // The error code is used as an index into ConfigErrorMessages to pick the
                    // detail text.
                    Utility.Error(this, "Create operation could not be completed.", DorlaZa.Server.Partner.Isa.Admin.Util.Constant.Message.ConfigErrorMessages[(int)retval.error.errorCode]);
                    return;
                }

                // From here the form behaves as in update mode: later saves update, the name is
                // locked, and the list is enabled, though still empty until a WSDL is added.
                libId = retval.ID;
                bLibCreated = true;
                saveButton.Text = TEXT_UPDATE;
                libName.ReadOnly = true;
                EnableWsdlList( true );

                Utility.Alert( this, "WSDL library created successfully." );
            }
        }

        ///<summary>
        ///Enable/Dsiable WSDL list
        ///</summary>
        //------------------------------------------------------------------------------
        private void EnableWsdlList( bool isEnable )
        {
            // Toggles the list and all four WSDL buttons together, so no WSDL action is possible
            // before a library exists.
            listLibWsdl.Enabled = isEnable;
            wsdlDetailButton.Enabled = isEnable;
            wsdlUpgradeButton.Enabled = isEnable;
            removeButton.Enabled = isEnable;
            wsdlNewButton.Enabled = isEnable;
        }
        #endregion

        ///<summary>
        ///handler for List
        ///</summary>
        //------------------------------------------------------------------------------
        private void listLibWsdl_Click(object sender, System.EventArgs e)
        {
            // MouseDown clears the menu on every press and Click sets it again, so the menu is
            // only attached after a press that also raises Click on the list.
            listLibWsdl.ContextMenu = wsdlContextMenu;
        }
        
        ///<summary>
        ///handler for List
        ///</summary>
        //------------------------------------------------------------------------------
        private void listLibWsdl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            listLibWsdl.ContextMenu = null;
        }

        private void linkLabelReturn_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Closes the dialog the same way the Close button does.
            this.Close();
        }

        /// <summary>
        /// Registered as the Load handler but does nothing.
        /// </summary>
        private void WSDLLibrary_Load(object sender, System.EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // btnCancel is also the form's CancelButton with DialogResult.Cancel, so Escape closes
            // the dialog as well.
            this.Close();
        }

	}
}
