/*
 * Hosts one list view, through COM, that shows either WSDL policies or statistics from
 * Utility.XWConfig, with SetContextMenuParameters choosing the mode and columns and RefreshList
 * rebuilding the rows. SetContextMenuParameters must run before RefreshList or any list event,
 * since they all call listIdentity.Trim(). In policy mode each row stores a PolicyStatus in its
 * Tag and the policy ID in a sixth subitem that has no column. The click handler reads that Tag to
 * choose which context menu items show. The menu and key handlers read the ID from the focused or
 * selected rows, open dialogs, and then reload through RefreshList.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using DorlaZa.Server.Partner.Isa.Admin.General;

namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
	/// <summary>
	/// Summary description for List.
	/// </summary>
	/// 
    [System.Runtime.InteropServices.Guid("DE30AC0F-968A-442f-B749-C931904C995D")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(ListControlEvents))]
	[System.Runtime.InteropServices.ComVisible(true)]
    public class ListControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Sets the length of newSubItem, which the constructor fills with that many empty
		/// subitems.
		/// </summary>
		private const int MAX_NUM_OF_COLUMNS = 10;

		private System.Windows.Forms.ListView listView;
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenu wsdlPoliciesListcontextMenu;
        private System.Windows.Forms.MenuItem wsdlPolicyPROPERTY;
        private System.Windows.Forms.MenuItem wsdlPolicyDELETE;
		/// <summary>
		/// Reused by RefreshList for each policy row it builds; the last row built stays here.
		/// </summary>
		private ListViewItem item=null;
		/// <summary>
		/// "WSDL_POLICIES" after trimming selects policy mode; any other value selects the
		/// two-column statistics mode.
		/// </summary>
		private string listIdentity;
		private System.Windows.Forms.ListViewItem.ListViewSubItem [] newSubItem=new System.Windows.Forms.ListViewItem.ListViewSubItem[MAX_NUM_OF_COLUMNS]; 
		private System.Windows.Forms.ImageList imageListSmall;
		
		
		/// <summary>
		/// When false, listView_Click never attaches the context menu, so no policy menu appears;
		/// the Delete and Enter keys still work.
		/// </summary>
		private bool displayContextMenu;
		
		private System.Windows.Forms.MenuItem menuItemWSIValidation;
		private System.Windows.Forms.MenuItem menuItemRepair;
		private System.Windows.Forms.MenuItem menuItemSep1;
		private System.Windows.Forms.MenuItem menuItemSep2;
		private System.Windows.Forms.MenuItem UpgradeWSDLMenuItem;
		private System.Windows.Forms.MenuItem ExportWSDLMenuItem;
		private XWallConfig config;


		public ListControl()
		{
			Constant.WsiValidationResult.Initialize();
			InitializeComponent();
			displayContextMenu=false;
			// Replaces the image list from InitializeComponent; the order of the Add calls sets
			// the indexes RefreshList uses: 0 is ok.gif, 1 error.gif, 2 info.gif, 3 warning.gif.
			imageListSmall = new System.Windows.Forms.ImageList();
			// The colour argument is the mask that ImageList treats as transparent in each bitmap.
			imageListSmall.Images.Add(System.Drawing.Image.FromFile(Utility.IsaImagePath	+ "ok.gif"), System.Drawing.Color.FromArgb(255,0,255));
			imageListSmall.Images.Add(System.Drawing.Image.FromFile(Utility.IsaImagePath	+ "error.gif"), System.Drawing.Color.FromArgb(255,0,255));
			imageListSmall.Images.Add(System.Drawing.Image.FromFile(Utility.IsaImagePath	+ "info.gif"), System.Drawing.Color.FromArgb(255,0,255));
			imageListSmall.Images.Add(System.Drawing.Image.FromFile(Utility.IsaImagePath	+ "warning.gif"), System.Drawing.Color.FromArgb(255,0,255));

			listView.LargeImageList = listView.SmallImageList = imageListSmall;


			for(int index=0; index<MAX_NUM_OF_COLUMNS; index++)
			{
				newSubItem[index]=new System.Windows.Forms.ListViewItem.ListViewSubItem();		

			}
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.listView = new System.Windows.Forms.ListView();
			this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
            this.wsdlPoliciesListcontextMenu = new System.Windows.Forms.ContextMenu();
            this.wsdlPolicyDELETE = new System.Windows.Forms.MenuItem();
            this.menuItemSep1 = new System.Windows.Forms.MenuItem();
            this.wsdlPolicyPROPERTY = new System.Windows.Forms.MenuItem();
			this.menuItemRepair = new System.Windows.Forms.MenuItem();
			this.menuItemSep2 = new System.Windows.Forms.MenuItem();
			this.menuItemWSIValidation = new System.Windows.Forms.MenuItem();
			this.UpgradeWSDLMenuItem = new System.Windows.Forms.MenuItem();
            this.ExportWSDLMenuItem = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(570, 551);
			this.listView.TabIndex = 0;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDown);
			this.listView.Click += new System.EventHandler(this.listView_Click);
			this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
			this.listView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listView_KeyUp);
			// 
			// imageListSmall
			// 
			this.imageListSmall.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// contextMenu
			// 
            this.wsdlPoliciesListcontextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.wsdlPolicyDELETE,
            this.menuItemSep1,
            this.wsdlPolicyPROPERTY,
			this.menuItemRepair,
			this.menuItemSep2,
			this.menuItemWSIValidation,
			this.UpgradeWSDLMenuItem,
			this.ExportWSDLMenuItem});
            // 
            // wsdlPolicyDELETE
            // 
            this.wsdlPolicyDELETE.Index = 0;
            this.wsdlPolicyDELETE.Text = "Delete";
            this.wsdlPolicyDELETE.Click += new System.EventHandler(this.wsdlPolicyDELETE_Click);
            // 
            // menuItemSep1
            // 
            this.menuItemSep1.Index = 1;
            this.menuItemSep1.Text = "-";
            // 
            // wsdlPolicyPROPERTY
            // 
            this.wsdlPolicyPROPERTY.Index = 2;
            this.wsdlPolicyPROPERTY.Text = "Properties";
            this.wsdlPolicyPROPERTY.Click += new System.EventHandler(this.wsdlPolicyPROPERTY_Click);
            // 
            // menuItemRepair
            // 
            this.menuItemRepair.Index = 3;
            this.menuItemRepair.Text = "Repair";
            this.menuItemRepair.Click += new System.EventHandler(this.menuItemRepair_Click);
            // 
            // menuItemSep2
            // 
            this.menuItemSep2.Index = 4;
            this.menuItemSep2.Text = "-";
            // 
            // menuItemWSIValidation
            // 
            this.menuItemWSIValidation.Index = 5;
            this.menuItemWSIValidation.Text = "WSI Validation";
            this.menuItemWSIValidation.Click += new System.EventHandler(this.menuItemWSIValidation_Click);
            // 
            // UpgradeWSDLMenuItem
            // 
            this.UpgradeWSDLMenuItem.Index = 6;
            this.UpgradeWSDLMenuItem.Text = "Upgrade WSDL";
            this.UpgradeWSDLMenuItem.Click += new System.EventHandler(this.UpgradeWSDLMenuItem_Click);
            // 
            // ExportWSDLMenuItem
            // 
            this.ExportWSDLMenuItem.Index = 7;
            this.ExportWSDLMenuItem.Text = "Export WSDL";
            this.ExportWSDLMenuItem.Click += new System.EventHandler(this.ExportWSDLMenuItem_Click);
            // 
            // ListControl
			// 
			this.Controls.Add(this.listView);
			this.Name = "ListControl";
			this.Size = new System.Drawing.Size(570, 551);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Stored in each policy row's Tag; it sets the row icon and colour, the visible menu
		/// items, and whether double click or Enter opens properties.
		/// </summary>
		private enum PolicyStatus { OK = 0, Repairable = 1, Unrepairable = 2 }


		/// <summary>
		/// Appends to the end, so the order of calls is the left-to-right column order.
		/// </summary>
		private void InsertColumn(string strColumnName, int columnSize)
		{ 
			ColumnHeader ch = new ColumnHeader(); 
			ch.Text = strColumnName; 
			ch.Width = columnSize; 
			listView.Columns.Add(ch);
		}


		/// <summary>
		/// Clearing the columns first lets a second call switch modes without duplicating headers;
		/// because of Trim, " WSDL_POLICIES " still selects policy mode.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(true)]
        public void SetContextMenuParameters(bool cMenu, String listID)
		{
			displayContextMenu=cMenu;
			listIdentity=listID;

			listView.Columns.Clear();
			if (listIdentity.Trim().Equals("WSDL_POLICIES"))
			{
                // Five visible columns; RefreshList passes a sixth string, the policy ID, at index
                // 5, which the handlers read as SubItems[5].
                InsertColumn("Status", 50);
                InsertColumn("Name", 130);
                InsertColumn("Processing", 130);
                InsertColumn("Firewall Policy", 130);
                InsertColumn("Description", 130);
			}
			else
			{
				InsertColumn("Description", 285);
				InsertColumn("Value", 285); 
			}
		}

		/// <summary>
		/// Each press drops the menu, so only listView_Click can attach one, and it does so for the
		/// current selection; a menu chosen for an earlier selection cannot show.
		/// </summary>
		private void listView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			listView.ContextMenu=null;
		}

		private void listView_Click(object sender, System.EventArgs e)
		{

            if (displayContextMenu && listIdentity.Trim().Equals("WSDL_POLICIES"))
			{
				// With several rows selected only Delete stays visible, because Delete's
				// visibility is never changed here.
				if(listView.SelectedItems.Count > 1)
				{
					
					menuItemSep1.Visible=false;
					wsdlPolicyPROPERTY.Visible = false;
					menuItemSep2.Visible = false;
					menuItemWSIValidation.Visible =false;
					menuItemRepair.Visible =false;
					UpgradeWSDLMenuItem.Visible=false;
					ExportWSDLMenuItem.Visible=false;

				}
				else if(listView.SelectedItems.Count == 1)
				{
					// The cast works only on rows built by RefreshList's policy branch, which sets
					// Tag to a PolicyStatus.
					ListControl.PolicyStatus oStatus = (ListControl.PolicyStatus) listView.SelectedItems[0].Tag;
					if(oStatus == ListControl.PolicyStatus.OK)
					{
						// OK rows show every item except Repair.
						menuItemSep1.Visible=true;
						wsdlPolicyPROPERTY.Visible = true;
						menuItemRepair.Visible =false;
						menuItemSep2.Visible = true;
						menuItemWSIValidation.Visible =true;
						UpgradeWSDLMenuItem.Visible=true;
						ExportWSDLMenuItem.Visible=true;

					}
					else if(oStatus == ListControl.PolicyStatus.Repairable)
					{
						// Repairable rows show Delete, the first separator and Repair.
						menuItemSep1.Visible=true;
						wsdlPolicyPROPERTY.Visible =false;
						menuItemRepair.Visible =true;
						menuItemSep2.Visible =false;
						menuItemWSIValidation.Visible = false;
						UpgradeWSDLMenuItem.Visible=false;
						ExportWSDLMenuItem.Visible=false;

					}
					else if(oStatus == ListControl.PolicyStatus.Unrepairable)
					{
						// Unrepairable rows offer only Delete.
						menuItemSep1.Visible =false;
						wsdlPolicyPROPERTY.Visible = false;
						menuItemRepair.Visible =false;
						menuItemSep2.Visible = false;
						menuItemWSIValidation.Visible =false;
						UpgradeWSDLMenuItem.Visible=false;
						ExportWSDLMenuItem.Visible=false;

					}
				}
				else
				{
					// An empty selection leaves no menu attached.
					listView.ContextMenu=null;
					return;
				}
                listView.ContextMenu = wsdlPoliciesListcontextMenu;
			}
		}

		private void wsdlPolicyPROPERTY_Click(object sender, System.EventArgs e)
		{
			OpenWsdlPolicyPropertiesScreen(true);
		}

		/// <summary>
		/// Reads the ID from FocusedItem, not SelectedItems, and Int32.Parse throws if that text is
		/// not numeric; after the modal dialog closes, RefreshList reloads every row.
		/// </summary>
		private void OpenWsdlPolicyPropertiesScreen(bool bUpdateIsaPolicy)
		{
			Cursor.Current = Cursors.WaitCursor;
			DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement.WsdlPolicyProperties wsdlPolicyProperties = new DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement.WsdlPolicyProperties(bUpdateIsaPolicy);
            wsdlPolicyProperties.setWsdlPolicy(Int32.Parse(listView.FocusedItem.SubItems[5].Text));
			wsdlPolicyProperties.ShowDialog();
			wsdlPolicyProperties.FormBorderStyle = FormBorderStyle.Fixed3D;
			wsdlPolicyProperties.Dispose();
			Cursor.Current = Cursors.Default;
			RefreshList();
		}

		/// <summary>
		/// Asks once for all selected rows, then deletes each policy by the ID in subitem 5 and
		/// removes only the rows whose delete returned true.
		/// </summary>
		private void DeleteWsdlPolicy()
		{
			bool result = true;
			DialogResult toDelete = System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the selected WSDL Policies ?", "Delete WSDL Policies", MessageBoxButtons.YesNo);

			if(toDelete == DialogResult.No)
				return;

			int wsdlPolicyID = -1;
			Cursor.Current = Cursors.WaitCursor;
			
			this.SuspendLayout();
			listView.SuspendLayout();
			listView.BeginUpdate();
			foreach(System.Windows.Forms.ListViewItem item in listView.SelectedItems)
			{
				result = true;
				try
				{
                    wsdlPolicyID = Int32.Parse(item.SubItems[5].Text);
				}
				catch(System.FormatException fe)
				{
					// A non-numeric ID shows the error and returns at once, so rows after it are
					// not deleted and the closing refresh does not run.
					Utility.Error(this, fe.Message);
					return;
				}
				result = Utility.DeleteWsdlPolicy(wsdlPolicyID);
				if(result)
					listView.Items.Remove(item);
			}

			listView.Refresh();
			listView.EndUpdate();
			listView.ResumeLayout();
			this.ResumeLayout();
			Cursor.Current = Cursors.Default;
			// Reloads from the configuration so the list matches the server and the alternate
			// shading is applied again.
			RefreshList();
		}

		private void wsdlPolicyDELETE_Click(object sender, System.EventArgs e)
		{
			DeleteWsdlPolicy();
        }

		#region COM Registration Functions
		/// <summary>
		/// Creates two Implemented Categories subkeys under HKLM for this control's CLSID, the same
		/// GUID as the class attribute; a null key or any exception is shown in a message box
		/// instead of being thrown.
		/// </summary>
		[System.Runtime.InteropServices.ComRegisterFunctionAttribute]
		public static void RegisterFunction(Type t)
		{
			try
			{
				Microsoft.Win32.RegistryKey regKey1 = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\CLSID\{DE30AC0F-968A-442f-B749-C931904C995D}\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
				if (regKey1 != null)
				{
					regKey1.SetValue("@", "0");
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("regKey1 is null");
					return;
				}

				Microsoft.Win32.RegistryKey regKey2 = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\CLSID\{DE30AC0F-968A-442f-B749-C931904C995D}\Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
				if (regKey2 != null)
				{
					regKey2.SetValue("@", "0");
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("regKey2 is null");
					return;
				}

			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message + "\n" + e.StackTrace);
			}
        }

		/// <summary>
		/// Any exception, including from a missing key, is swallowed, so unregistering never fails.
		/// </summary>
		[System.Runtime.InteropServices.ComUnregisterFunctionAttribute]
		public static void UnregisterFunction(Type t)
		{
			try
			{
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Classes\CLSID\{DE30AC0F-968A-442f-B749-C931904C995D}\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Classes\CLSID\{DE30AC0F-968A-442f-B749-C931904C995D}\Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
			}
			catch (Exception)
			{
			}
		}
		#endregion

		/// <summary>
		/// Only OK rows open properties; SelectedItems[0] assumes a row is selected when the double
		/// click fires.
		/// </summary>
		private void listView_DoubleClick(object sender, System.EventArgs e)
		{
            if (listIdentity.Trim().Equals("WSDL_POLICIES"))
			{
				ListControl.PolicyStatus oStatus = (ListControl.PolicyStatus) listView.SelectedItems[0].Tag;
				if(oStatus == ListControl.PolicyStatus.OK)
				{
					OpenWsdlPolicyPropertiesScreen(true);
				}
			}
		}

		/// <summary>
		/// Runs even when displayContextMenu is false; only listIdentity chooses which list is
		/// loaded.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(true)]
		public void RefreshList()
		{
			// When Utility.ServiceAlert() returns true, nothing is cleared and the current rows
			// stay.
			if(Utility.ServiceAlert()) 
				return;
			if(!Utility.LicenseEnabled)
			{
				Utility.Alert(this, "Please load the license");
				ImportLicense license = new ImportLicense();
				DialogResult result = license.ShowDialog();
				license.Dispose();

				// Cancel on the license dialog stops the reload; any other result continues even
				// if no license was loaded.
				if(result == DialogResult.Cancel)
					return;
			}

			Cursor.Current = Cursors.WaitCursor;
			this.SuspendLayout();
			listView.SuspendLayout();
			listView.BeginUpdate();
			// Clearing before the rebuild keeps rows from repeating on each refresh.
			listView.Items.Clear();

            if (listIdentity.Trim().Equals("WSDL_POLICIES"))
			{

				XWallConfig config = Utility.XWConfig;
                IsaWsdlPolicyItem[] items = config.getWsdlPolicies();
				// One row per policy, so counter fills every slot before AddRange.
				ListViewItem[] lvi = new ListViewItem[items.Length];

				// These values persist across iterations; each policy resets portsCount and sets
				// ps in the try or catch below.
				PolicyStatus ps = PolicyStatus.OK;
				string status = string.Empty;
				string[] ruleNames = null;
				int portsCount = 0;
                
				int counter = 0;
                foreach (IsaWsdlPolicyItem policyItem in items)
				{
                    try
                    {
                        ruleNames = Utility.GetFirewallPolicyGuidArray(policyItem.ID);
						portsCount = 0;
                        // Sums the ports of every service; for example, services with 1 and 2
                        // ports give 3.
                        foreach (IsaWsdlService service in config.getWsdlPolicy(policyItem.ID).services)
						{
							portsCount += service.ports.Length;
						}

                        // The rule count must equal that port sum: with 3 ports, 3 rule GUIDs go
                        // on to the per-rule lookup, while 2 mark the policy Unrepairable.
                        if (ruleNames.Length == portsCount)
                            ps = PolicyStatus.Repairable;
                        else
                        {
                            status = "<Not Found:Un-Repairable>";
                            ps = PolicyStatus.Unrepairable;
                        }
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        status = "<Not Found:Un-Repairable>";
                        ps = PolicyStatus.Unrepairable;
                    }
                    
                    // Each rule name is looked up in the array policy. Only FileNotFoundException
                    // is caught here, so it marks the policy Repairable and stops; a null rule counts
                    // as not found, and any other exception is not caught here.
                    // status ends as the last found rule name.
                    if (ps == PolicyStatus.Repairable)
                    {
                        for (int i = 0; i < ruleNames.Length; i++)
                        {
                            try
                            {
                                status = Utility.GetFirewallPolicyName(ruleNames[i]);
                                FPCLib.FPCPolicyRule rule = Utility.FpcArray.ArrayPolicy.PolicyRules.Item(status);
                                if (rule == null)
                                {
                                    throw new System.IO.FileNotFoundException();
                                }
                                // Set again after each successful lookup, so the policy ends OK
                                // only if no lookup reaches the catch.
                                ps = PolicyStatus.OK;
                            }
                            catch (System.IO.FileNotFoundException)
                            {
                                status = "<Not Found:Repairable>";
                                ps = PolicyStatus.Repairable;
                                break;
                            }
                        }
                    }


                    // Column 0 is left empty for the icon, "Firewall Policy" shows status, and the
                    // last string is the hidden policy ID.
                    item = new ListViewItem(new string[] { "", policyItem.name, "Request-Response", status, policyItem.description, policyItem.ID.ToString() }, -1, SystemColors.WindowText, SystemColors.Window,
                        new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, 
                        System.Drawing.GraphicsUnit.Point, ((byte)(0))));
                    item.Tag = ps;

                    if (ps == PolicyStatus.OK)
                    {
                        // Indexes match the constructor's Add order; both failure states use index
                        // 3 and differ only by colour.
                        item.ImageIndex = 0;
                    }
                    else if (ps == PolicyStatus.Repairable)
                    {
                        item.ImageIndex = 3;
                        item.ForeColor = System.Drawing.Color.LightCoral;
                    }
                    else if (ps == PolicyStatus.Unrepairable)
                    {
                        item.ImageIndex = 3;
                        item.ForeColor = System.Drawing.Color.Red;
                    }
					lvi[counter] = item;
					counter++;
				}

				listView.Items.AddRange(lvi);

				// Rows are sorted by name, and shading is applied afterwards so it alternates in
				// displayed order: zero-based rows 1, 3, 5 get the background.
				listView.ListViewItemSorter = new WsdlPolicyListComparer();	
				listView.Sort();

				counter=0;
                foreach (ListViewItem lvitem in listView.Items)
				{
					if ((counter%2) !=0)
					{
						lvitem.BackColor = ColorTranslator.FromHtml("#E1E1E1");
					}
					counter++;
				}
			}
			else
			{
				// Statistics are not sorted, so shading can be applied while the rows are built.
				XWallConfig statisticsConfig = Utility.XWConfig;
				IsaStatistic[] statistics = statisticsConfig.getStatistics();
				ListViewItem[] statisticItems = new ListViewItem[statistics.Length];

				int counter = 0;
				foreach (IsaStatistic statistic in statistics)
				{
					statisticItems[counter] = new ListViewItem(new string[] { statistic.name, statistic.value }, -1, SystemColors.WindowText, SystemColors.Window,
						new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, 
						System.Drawing.GraphicsUnit.Point, ((byte)(0))));
					if ((counter%2) !=0)
					{
						statisticItems[counter].BackColor = ColorTranslator.FromHtml("#E1E1E1");
					}
					counter++;
				}

				listView.Items.AddRange(statisticItems);
				// Clears any sorter left from policy mode so statistics keep the order the
				// configuration returns.
				listView.ListViewItemSorter = null;
			}

			listView.EndUpdate();
			listView.ResumeLayout();
			this.ResumeLayout();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Uses the focused row's ID; nothing is reloaded after the dialog closes.
		/// </summary>
		private void menuItemWSIValidation_Click(object sender, System.EventArgs e)
		{
			DorlaZa.Server.Partner.Isa.Admin.Wsdl.Wsi.WsiTestReporting wsiTestReporting = new DorlaZa.Server.Partner.Isa.Admin.Wsdl.Wsi.WsiTestReporting(Int32.Parse(listView.FocusedItem.SubItems[5].Text));
			wsiTestReporting.ShowDialog();
			wsiTestReporting.Dispose();
            
		}

		/// <summary>
		/// Reloads only when the repair dialog returned OK.
		/// </summary>
		private void menuItemRepair_Click(object sender, System.EventArgs e)
		{
            if (OpenRepairWsdlScreen())
                RefreshList();
        }

		/// <summary>
		/// Any exception, such as a null FocusedItem or a non-numeric ID, returns false, so the
		/// caller does not refresh.
		/// </summary>
		private bool OpenRepairWsdlScreen()
		{
			bool result = false;
            try
            {
                int wsdlId = Int32.Parse(this.listView.FocusedItem.SubItems[5].Text);
                DorlaZa.Server.Partner.Isa.Admin.Wsdl.Publishing.PublishWebServiceForm wsForm = new DorlaZa.Server.Partner.Isa.Admin.Wsdl.Publishing.PublishWebServiceForm();
                wsForm.SecurePublish = Utility.IsWsdlPolicySecure(wsdlId);
                wsForm.RepairMode = true;
                wsForm.RuleId = wsdlId;

                if (wsForm.ShowDialog() == DialogResult.OK)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                wsForm.Dispose();
            }
            catch (Exception)
            {
				return false;
            }

			return result;
        }

		/// <summary>
		/// Unlike repair, this method calls RefreshList itself after the dialog, whatever its
		/// result, but skips it when an exception returns false.
		/// </summary>
		private bool OpenUpgradeWsdlScreen()
		{
			bool result = false;
			try
		{
			int wsdlId = Int32.Parse(this.listView.FocusedItem.SubItems[5].Text);
			DorlaZa.Server.Partner.Isa.Admin.Wsdl.Publishing.PublishWebServiceForm wsForm = new DorlaZa.Server.Partner.Isa.Admin.Wsdl.Publishing.PublishWebServiceForm();
			wsForm.SecurePublish = Utility.IsWsdlPolicySecure(wsdlId);
			wsForm.UpgradeMode = true;
			wsForm.RuleId = wsdlId;

			if (wsForm.ShowDialog() == DialogResult.OK)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			wsForm.Dispose();
		}
		catch (Exception)
		{
			return false;
        }

			RefreshList();

			return result;
        }
		

		/// <summary>
		/// The return value is ignored because OpenUpgradeWsdlScreen already refreshes.
		/// </summary>
		private void UpgradeWSDLMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenUpgradeWsdlScreen();
        }

		/// <summary>
		/// Export does not reload the list.
		/// </summary>
		private void OpenWsdlFileExportScreen()
		{
			int wsdlPolicyId = Int32.Parse(listView.FocusedItem.SubItems[5].Text);
			DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement.ExportWsdl wsdlDialog = new DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement.ExportWsdl();
			wsdlDialog.WsdlPolicyID = wsdlPolicyId;
			wsdlDialog.ShowDialog();
			wsdlDialog.Dispose();
        
		}

		private void ExportWSDLMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenWsdlFileExportScreen();
        }

		/// <summary>
		/// KeyData includes modifiers, so Shift+Delete or Ctrl+Enter do not match; Delete acts on
		/// any selection, Enter only on a single OK row.
		/// </summary>
		private void listView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (listIdentity.Trim().Equals("WSDL_POLICIES"))
			{
				if(e.KeyData.Equals(Keys.Delete))
				{
					if(listView.SelectedItems.Count >0)
					{
						DeleteWsdlPolicy();
					}
				}
				else if(e.KeyData.Equals(Keys.Enter))
				{
					if(listView.SelectedItems.Count == 1)
					{
						ListControl.PolicyStatus oStatus = (ListControl.PolicyStatus) listView.SelectedItems[0].Tag;
						if(oStatus == ListControl.PolicyStatus.OK)
						{
							OpenWsdlPolicyPropertiesScreen(true);
						}
					}
				}
			}
		}
	}
}
