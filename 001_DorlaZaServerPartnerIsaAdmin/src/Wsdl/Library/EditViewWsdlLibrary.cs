/*
 * Lists the WSDL libraries known to the shared configuration service and lets the user edit, add
 * or remove them. The constructor loads the list once, after the designer controls and the config
 * reference exist. Editing and adding each open a modal WsdlLibrary dialog, then clear and reload
 * the whole list from the service. Removal instead deletes each selected library through the
 * service and drops its row locally. Every row carries the library's numeric ID, which the edit
 * and remove handlers read back.
 */
namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Library
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DorlaZa.Server.Partner.Isa.Admin.Util;
	using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
	using System.Resources;
	/// <summary>
	/// Summary description for EditView.
	/// </summary>
	public class EditViewWsdlLibrary : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sub-items per row: name, description and ID. The list view defines only two columns, so
		/// the ID is not displayed but stays readable through SubItems[2].
		/// </summary>
		private const int NUM_COLUMNS = 3;

		private System.Windows.Forms.Button newButton;
		private System.Windows.Forms.ContextMenu libContextMenu;
		private System.Windows.Forms.MenuItem libCtxMenPROPERTIES;
		private System.Windows.Forms.ColumnHeader columnWsdlName;
		private System.Windows.Forms.ColumnHeader columnWsdlDesc;
		private System.Windows.Forms.MenuItem libCtxMenREMOVE;
		private System.Windows.Forms.ListView listLibrary;
		private System.Windows.Forms.ColumnHeader LibraryName;
		private System.Windows.Forms.ColumnHeader Description;
		private System.Windows.Forms.Button libListPropButton;
		private System.Windows.Forms.Button libListRemoveButton;
		private System.Windows.Forms.Button libListNewButton;
		private System.Windows.Forms.Panel panelMainLibList;
		private System.Windows.Forms.Label label1;
		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private System.Windows.Forms.MenuItem ctxMenLIBRARY_SETTINGS;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.MenuItem ctxMenREMOVE;

		/// <summary>
		/// Taken from Utility.XWConfig in the constructor. Every service call in this form goes
		/// through it.
		/// </summary>
		private XWallConfig config=null;

		private ContextMenu contextMenu = new ContextMenu();
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EditViewWsdlLibrary()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must be assigned before InitializeListData, because filling the list calls the
			// service through config.
			config = Utility.XWConfig;
			InitializeListData();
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

		/// <summary>
		/// Appends one row per library without clearing, so callers that reload clear Items first.
		/// If the request throws, an error is shown and nothing is added. A null result also adds
		/// nothing.
		/// </summary>
		private void FillWSDLLibraryList()
		{
			IsaWsdlLibraryItem[] wsdlLibraryList = null;
			try
			{
				wsdlLibraryList=config.getWsdlLibraries();
			}
			catch(Exception ex)
			{
				Utility.Error(this,"Wsdl Library request failed.",ex);
				wsdlLibraryList = null;
			}
			ListViewItem.ListViewSubItem[] subItems = null;
			if(wsdlLibraryList!=null)
			{
				foreach(IsaWsdlLibraryItem library in wsdlLibraryList)
				{
					subItems = new ListViewItem.ListViewSubItem[NUM_COLUMNS];
					subItems[0] = new ListViewItem.ListViewSubItem(null,library.name);
					subItems[1] = new ListViewItem.ListViewSubItem(null,library.description);
					subItems[2] = new ListViewItem.ListViewSubItem(null,library.ID.ToString());
					// Image index -1 means the row has no icon.
					ListViewItem item = new ListViewItem(subItems,-1); 
					listLibrary.Items.Add(item);
				}
			}
		}

		private void InitializeListData()
		{
			FillWSDLLibraryList();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.libContextMenu = new System.Windows.Forms.ContextMenu();
			this.ctxMenLIBRARY_SETTINGS = new System.Windows.Forms.MenuItem();
			this.ctxMenREMOVE = new System.Windows.Forms.MenuItem();
			this.libCtxMenPROPERTIES = new System.Windows.Forms.MenuItem();
			this.libCtxMenREMOVE = new System.Windows.Forms.MenuItem();
			this.newButton = new System.Windows.Forms.Button();
			this.columnWsdlName = new System.Windows.Forms.ColumnHeader();
			this.columnWsdlDesc = new System.Windows.Forms.ColumnHeader();
			this.libListRemoveButton = new System.Windows.Forms.Button();
			this.listLibrary = new System.Windows.Forms.ListView();
			this.LibraryName = new System.Windows.Forms.ColumnHeader();
			this.Description = new System.Windows.Forms.ColumnHeader();
			this.panelMainLibList = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
			this.label1 = new System.Windows.Forms.Label();
			this.libListNewButton = new System.Windows.Forms.Button();
			this.libListPropButton = new System.Windows.Forms.Button();
			this.panelMainLibList.SuspendLayout();
			this.SuspendLayout();
			// 
			// libContextMenu
			// 
			this.libContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.ctxMenLIBRARY_SETTINGS,
																							this.ctxMenREMOVE});
			// 
			// ctxMenLIBRARY_SETTINGS
			// 
			this.ctxMenLIBRARY_SETTINGS.Index = 0;
			this.ctxMenLIBRARY_SETTINGS.Text = "Library Settings";
			this.ctxMenLIBRARY_SETTINGS.Click += new System.EventHandler(this.librarySettingsButton_Click);
			// 
			// ctxMenREMOVE
			// 
			this.ctxMenREMOVE.Index = 1;
			this.ctxMenREMOVE.Text = "Remove";
			this.ctxMenREMOVE.Click += new System.EventHandler(this.libCtxMenREMOVE_Click);
			// 
			// libCtxMenPROPERTIES
			// 
			this.libCtxMenPROPERTIES.Index = -1;
			this.libCtxMenPROPERTIES.Text = "Library Settings";
			this.libCtxMenPROPERTIES.Click += new System.EventHandler(this.librarySettingsButton_Click);
			// 
			// libCtxMenREMOVE
			// 
			this.libCtxMenREMOVE.Index = -1;
			this.libCtxMenREMOVE.Text = "Remove";
			this.libCtxMenREMOVE.Click += new System.EventHandler(this.libCtxMenREMOVE_Click);
			// 
			// newButton
			// 
			this.newButton.Location = new System.Drawing.Point(0, 0);
			this.newButton.Name = "newButton";
			this.newButton.TabIndex = 0;
			// 
			// columnWsdlName
			// 
			this.columnWsdlName.Text = "WSDL Name";
			this.columnWsdlName.Width = 125;
			// 
			// columnWsdlDesc
			// 
			this.columnWsdlDesc.Text = "WSDL Description";
			this.columnWsdlDesc.Width = 175;
			// 
			// libListRemoveButton
			// 
			this.libListRemoveButton.Location = new System.Drawing.Point(208, 380);
			this.libListRemoveButton.Name = "libListRemoveButton";
			this.libListRemoveButton.Size = new System.Drawing.Size(74, 23);
			this.libListRemoveButton.TabIndex = 24;
			this.libListRemoveButton.Text = "&Remove";
			this.libListRemoveButton.Click += new System.EventHandler(this.libCtxMenREMOVE_Click);
			// 
			// listLibrary
			// 
			this.listLibrary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.LibraryName,
																						  this.Description});
			this.listLibrary.ContextMenu = this.libContextMenu;
			this.listLibrary.FullRowSelect = true;
			this.listLibrary.Location = new System.Drawing.Point(12, 40);
			this.listLibrary.Name = "listLibrary";
			this.listLibrary.Size = new System.Drawing.Size(472, 320);
			this.listLibrary.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listLibrary.TabIndex = 1;
			this.listLibrary.View = System.Windows.Forms.View.Details;
			this.listLibrary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listLibrary_MouseDown);
			this.listLibrary.Click += new System.EventHandler(this.listLibrary_Click);
			this.listLibrary.DoubleClick += new System.EventHandler(this.librarySettingsButton_Click);
			// 
			// LibraryName
			// 
			this.LibraryName.Text = "Library Name";
			this.LibraryName.Width = 200;
			// 
			// Description
			// 
			this.Description.Text = "Description";
			this.Description.Width = 268;
			// 
			// panelMainLibList
			// 
			this.panelMainLibList.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.btnCancel,
																						   this.lineFrame2,
																						   this.label1,
																						   this.libListNewButton,
																						   this.libListPropButton,
																						   this.libListRemoveButton,
																						   this.listLibrary});
			this.panelMainLibList.Location = new System.Drawing.Point(0, 0);
			this.panelMainLibList.Name = "panelMainLibList";
			this.panelMainLibList.Size = new System.Drawing.Size(496, 408);
			this.panelMainLibList.TabIndex = 5;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(412, 380);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 28;
			this.btnCancel.Text = "Close";
			this.btnCancel.Click += new System.EventHandler(this.button1_Click);
			// 
			// lineFrame2
			// 
			this.lineFrame2.Location = new System.Drawing.Point(0, 368);
			this.lineFrame2.Name = "lineFrame2";
			this.lineFrame2.Size = new System.Drawing.Size(496, 4);
			this.lineFrame2.TabIndex = 27;
			this.lineFrame2.TabStop = false;
			this.lineFrame2.Text = "lineFrame2";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(13, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(256, 16);
			this.label1.TabIndex = 26;
			this.label1.Text = "Manage WSDL Libraries:";
			// 
			// libListNewButton
			// 
			this.libListNewButton.Location = new System.Drawing.Point(292, 380);
			this.libListNewButton.Name = "libListNewButton";
			this.libListNewButton.Size = new System.Drawing.Size(112, 23);
			this.libListNewButton.TabIndex = 25;
			this.libListNewButton.Text = "&New WSDL Library";
			this.libListNewButton.Click += new System.EventHandler(this.libListNewButton_Click);
			// 
			// libListPropButton
			// 
			this.libListPropButton.Location = new System.Drawing.Point(104, 380);
			this.libListPropButton.Name = "libListPropButton";
			this.libListPropButton.Size = new System.Drawing.Size(96, 23);
			this.libListPropButton.TabIndex = 23;
			this.libListPropButton.Text = "Library &Settings";
			this.libListPropButton.Click += new System.EventHandler(this.librarySettingsButton_Click);
			// 
			// EditViewWsdlLibrary
			// 
			this.AcceptButton = this.libListPropButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(494, 412);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panelMainLibList});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditViewWSDLLibrary";
			this.ShowInTaskbar = false;
			this.Text = "WSDL Library";
			this.panelMainLibList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handling

		#region List View Events
		/// <summary>
		/// Pairs with listLibrary_MouseDown: every mouse press detaches the context menu, and Click
		/// reattaches it.
		/// </summary>
		private void listLibrary_Click(object sender, System.EventArgs e)
		{
			this.listLibrary.ContextMenu=this.libContextMenu;
		}
		private void listLibrary_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.listLibrary.ContextMenu = null;
		}
		#endregion

		private void wsdlLibraryPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void wsdlLibTabNew_Click(object sender, System.EventArgs e)
		{
		}


		#region ContextMenu Events
		/// <summary>
		/// Reached from the settings button, the accept button, double-click and both "Library
		/// Settings" menu entries. The guard makes it do nothing when there is no selection.
		/// </summary>
		private void librarySettingsButton_Click(object sender, System.EventArgs e)
		{
			if(listLibrary.Items.Count<1 || listLibrary.SelectedItems.Count<1)
			{
				return;
			}
			IsaWsdlLibrary library= new IsaWsdlLibrary();
			library.settings = new IsaWsdlLibrarySettings();
			// The library is rebuilt from the focused row, not fetched from the service. For
			// example, a row ("Lib", "desc", "7") yields name "Lib", description "desc" and ID 7.
			library.name=listLibrary.FocusedItem.SubItems[0].Text;
			library.settings.description=listLibrary.FocusedItem.SubItems[1].Text;
			library.ID=int.Parse(listLibrary.FocusedItem.SubItems[2].Text);
			//Action = edit specified WSDL library
			WsdlLibrary networkInterfaces = new WsdlLibrary(true,library);
			// Runs whatever the dialog result, so the list is reloaded even when the dialog is
			// cancelled.
			networkInterfaces.ShowDialog(this);
			networkInterfaces.Dispose();
			//Update the list with the edited WSDL library.
			this.listLibrary.Items.Clear();
			this.FillWSDLLibraryList();
		}
		/// <summary>
		/// Shared by the Remove button and both Remove menu entries.
		/// </summary>
		private void libCtxMenREMOVE_Click(object sender, System.EventArgs e)
		{
			if(listLibrary.SelectedItems.Count==0)
			{
				return;
			}
			DialogResult result = MessageBox.Show( "Are you sure you want to remove the selected WSDL Library?",
				"Remove WSDL Library", MessageBoxButtons.OKCancel);
			if ( result == DialogResult.Cancel )
				return;
			ListViewItem item = null;
			foreach(ListViewItem curritem in listLibrary.SelectedItems)
			{
				item = curritem;
				try
				{
					// The ID comes from the hidden third sub-item. A nonzero errorCode is turned
					// into an exception so it is handled like a transport failure.
					IsaConfigError err = config.deleteWsdlLibrary(int.Parse(item.SubItems[2].Text));
					if(err.errorCode!=0)
					{
						throw new Exception(err.reason);
					}
					listLibrary.Items.Remove(item);
				}
				catch(Exception ex)
				{
					Utility.Error(this,"Selected item could not be removed.\n"+ex.Message);
					// Stops at the first failure. Rows already deleted stay removed, and the
					// remaining selected rows are not attempted.
					return;
				}
			}
			listLibrary.Refresh();
		}
		#endregion


		#region Button Click Events
		/// <summary>
		/// Passing false and null opens the dialog for a new library. The list is then reloaded
		/// whatever the dialog returns.
		/// </summary>
		private void libListNewButton_Click(object sender, System.EventArgs e)
		{
			//Action = Add New WSDL Library
			WsdlLibrary lib = new WsdlLibrary(false,null);
			lib.ShowDialog(this);
			lib.Dispose();
			this.listLibrary.Items.Clear();
			this.FillWSDLLibraryList();
		}

		#endregion

		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			Close();
		}


	}
}
