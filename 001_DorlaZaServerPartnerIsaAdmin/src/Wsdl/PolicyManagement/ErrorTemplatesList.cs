/*
 * Shows the error template names held by the configuration service in a one-column list, filled
 * when the form loads. Create and edit each open a modal dialog, then clear and refill the list
 * from the service. Delete asks for Yes/No confirmation, then deletes each selected template by
 * name and removes only the rows that succeed. The list's context menu is detached on each mouse
 * press and reattached on click, with "Edit Details" disabled when more than one row is selected.
 */
namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DorlaZa.Server.Partner.Isa.Admin.Util;
	using Message = DorlaZa.Server.Partner.Isa.Admin.Util.Constant.Message;
	using System.Resources;
	using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

	/// <summary>
	/// Summary description for ErrorTemplatesList.
	/// </summary>
	public class ErrorTemplatesList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView ErrorTemplatesListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button IDPTabDeleteButton;
		private System.Windows.Forms.Button IDPTabCreateButton;
		private System.Windows.Forms.ContextMenu ErrorTemplatesContextMenu;
		private System.Windows.Forms.MenuItem ErrorTemplatesDeleteMenuItem;
		private System.Windows.Forms.MenuItem ErrorTemplatesEditDetailsMenuItem;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;
		private System.Windows.Forms.Button btnCancel;

		private XWallConfig config;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ErrorTemplatesList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Set here, before Load fires, because fillErrorTemplatesList needs it.
			config = Utility.XWConfig;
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
			this.ErrorTemplatesListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.IDPTabDeleteButton = new System.Windows.Forms.Button();
			this.IDPTabCreateButton = new System.Windows.Forms.Button();
			this.ErrorTemplatesContextMenu = new System.Windows.Forms.ContextMenu();
			this.ErrorTemplatesDeleteMenuItem = new System.Windows.Forms.MenuItem();
			this.ErrorTemplatesEditDetailsMenuItem = new System.Windows.Forms.MenuItem();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ErrorTemplatesListView
			// 
			this.ErrorTemplatesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this.columnHeader1});
			this.ErrorTemplatesListView.FullRowSelect = true;
			this.ErrorTemplatesListView.Location = new System.Drawing.Point(12, 12);
			this.ErrorTemplatesListView.Name = "ErrorTemplatesListView";
			this.ErrorTemplatesListView.Size = new System.Drawing.Size(280, 272);
			this.ErrorTemplatesListView.TabIndex = 0;
			this.ErrorTemplatesListView.View = System.Windows.Forms.View.Details;
			this.ErrorTemplatesListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ErrorTemplatesListView_MouseDown);
			this.ErrorTemplatesListView.Click += new System.EventHandler(this.ErrorTemplatesListView_Click);
			this.ErrorTemplatesListView.DoubleClick += new System.EventHandler(this.ErrorTemplatesListView_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Error Templates";
			this.columnHeader1.Width = 275;
			// 
			// IDPTabDeleteButton
			// 
			this.IDPTabDeleteButton.Location = new System.Drawing.Point(132, 312);
			this.IDPTabDeleteButton.Name = "IDPTabDeleteButton";
			this.IDPTabDeleteButton.TabIndex = 21;
			this.IDPTabDeleteButton.Text = "&Delete";
			this.IDPTabDeleteButton.Click += new System.EventHandler(this.IDPTabDeleteButton_Click);
			// 
			// IDPTabCreateButton
			// 
			this.IDPTabCreateButton.Location = new System.Drawing.Point(48, 312);
			this.IDPTabCreateButton.Name = "IDPTabCreateButton";
			this.IDPTabCreateButton.TabIndex = 20;
			this.IDPTabCreateButton.Text = "Create &New";
			this.IDPTabCreateButton.Click += new System.EventHandler(this.IDPTabCreateButton_Click);
			// 
			// ErrorTemplatesContextMenu
			// 
			this.ErrorTemplatesContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									   this.ErrorTemplatesDeleteMenuItem,
																									   this.ErrorTemplatesEditDetailsMenuItem});
			// 
			// ErrorTemplatesDeleteMenuItem
			// 
			this.ErrorTemplatesDeleteMenuItem.Index = 0;
			this.ErrorTemplatesDeleteMenuItem.Text = "Delete";
			this.ErrorTemplatesDeleteMenuItem.Click += new System.EventHandler(this.ErrorTemplatesDeleteMenuItem_Click);
			// 
			// ErrorTemplatesEditDetailsMenuItem
			// 
			this.ErrorTemplatesEditDetailsMenuItem.Index = 1;
			this.ErrorTemplatesEditDetailsMenuItem.Text = "Edit Details";
			this.ErrorTemplatesEditDetailsMenuItem.Click += new System.EventHandler(this.ErrorTemplatesEditDetailsMenuItem_Click);
			// 
			// lineFrame1
			// 
			this.lineFrame1.Location = new System.Drawing.Point(0, 296);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(300, 4);
			this.lineFrame1.TabIndex = 22;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(216, 312);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 29;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ErrorTemplatesList
			// 
			this.AcceptButton = this.IDPTabCreateButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(302, 343);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.lineFrame1,
																		  this.IDPTabDeleteButton,
																		  this.IDPTabCreateButton,
																		  this.ErrorTemplatesListView});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ErrorTemplatesList";
			this.ShowInTaskbar = false;
			this.Text = "Error Templates ";
			this.Load += new System.EventHandler(this.ErrorTemplatesList_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Appends one row per template name returned by the service, using window colours and an
		/// 8.25pt Microsoft Sans Serif font. It does not clear the list, so the refresh paths clear
		/// Items before calling it.
		/// </summary>
		private void fillErrorTemplatesList()
		{
			ListViewItem item=new ListViewItem();
			config.getErrorTemplateList();
			foreach(string templateName in config.getErrorTemplateList())
			{
				String[] col = new String[1];
				col[0] = templateName;
				item=new ListViewItem(col,-1,SystemColors.WindowText,SystemColors.Window,new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))));
				this.ErrorTemplatesListView.Items.Add(item);
			}
		}

		private void ErrorTemplatesList_Load(object sender, System.EventArgs e)
		{
			fillErrorTemplatesList();
		}

		/// <summary>
		/// Unlike the WSDL library removal, a failure does not stop the loop. The failing row
		/// stays, and the message shown is looked up in ConfigErrorMessages by its errorCode, with
		/// the service's reason. The confirmation runs before any selection check, and the Delete
		/// button performs that check itself.
		/// </summary>
		private void deleteErrorTemplates()
		{
			DialogResult result = MessageBox.Show("Are you sure you want to delete the selected Error Template(s) ?","Delete Error Template(s)",MessageBoxButtons.YesNo);
			if(result == DialogResult.No)	
				return;

			ListViewItem item=new ListViewItem();
			foreach( ListViewItem currItem in ErrorTemplatesListView.SelectedItems)
			{
				item = currItem;
				String errTemplateName = item.SubItems[0].Text;
				IsaConfigError err = config.deleteErrorTemplate(errTemplateName);
				if(err.errorCode!=0)
				{
					// For example, errorCode 3 shows ConfigErrorMessages[3] together with
					// err.reason.
					Utility.Error(this,Message.ConfigErrorMessages[err.errorCode],err.reason);
				}
				else
				{
					ErrorTemplatesListView.Items.Remove(item);
					ErrorTemplatesListView.Refresh();
				}
			}
		}

		private void IDPTabDeleteButton_Click(object sender, System.EventArgs e)
		{
			if(ErrorTemplatesListView.SelectedItems.Count==0)
			{
				MessageBox.Show(this,"Please select at-least one Error Template before pressing delete","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			deleteErrorTemplates();
		}

		private void ErrorTemplatesListView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.ErrorTemplatesListView.ContextMenu = null;
		}

		/// <summary>
		/// Edit Details works on a single focused template, so it is enabled only when zero or one
		/// row is selected.
		/// </summary>
		private void ErrorTemplatesListView_Click(object sender, System.EventArgs e)
		{
			if(ErrorTemplatesListView.SelectedItems.Count>1)
			{
				this.ErrorTemplatesEditDetailsMenuItem.Enabled=false;
			}
			else
			{
				this.ErrorTemplatesEditDetailsMenuItem.Enabled=true;
			}
			this.ErrorTemplatesListView.ContextMenu=this.ErrorTemplatesContextMenu;
		}

		private void ErrorTemplatesDeleteMenuItem_Click(object sender, System.EventArgs e)
		{
			deleteErrorTemplates();
		}

		private void IDPTabCreateButton_Click(object sender, System.EventArgs e)
		{
			openCreateErrorTemplateScreen();
		}

		/// <summary>
		/// The dialog is shown without an owner. The list is reloaded whatever the result, so a new
		/// template appears once saved.
		/// </summary>
		private void openCreateErrorTemplateScreen()
		{
			CreateErrorTemplate ct = new CreateErrorTemplate();
			ct.ShowDialog();
			ct.Dispose();
			this.ErrorTemplatesListView.Items.Clear();
			this.fillErrorTemplatesList();
		}

		/// <summary>
		/// Only the template name comes from the focused row. The full template is fetched from the
		/// service and handed to the dialog before it is shown.
		/// </summary>
		private void openEditErrorTemplateScreen()
		{
			EditErrorTemplate et = new EditErrorTemplate();
			String errTemplateName = this.ErrorTemplatesListView.FocusedItem.SubItems[0].Text;
			et.setErrorTemplate(config.getErrorTemplate(errTemplateName));
			et.ShowDialog();
			et.Dispose();
			this.ErrorTemplatesListView.Items.Clear();
			this.fillErrorTemplatesList();
		}

		private void ErrorTemplatesEditDetailsMenuItem_Click(object sender, System.EventArgs e)
		{
			openEditErrorTemplateScreen();
		}

		private void ErrorTemplatesListView_DoubleClick(object sender, System.EventArgs e)
		{
			openEditErrorTemplateScreen();
		}

		/// <summary>
		/// btnCancel is also the form's CancelButton, so Escape reaches the same close.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
