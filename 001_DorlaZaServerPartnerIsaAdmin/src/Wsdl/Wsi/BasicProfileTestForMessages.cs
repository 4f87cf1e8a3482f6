/*
 * Modal dialog that lists the message assertions passed in by the caller and lets the user switch
 * each one's enabled flag. On load, each array element becomes one list row with its name, its
 * description and a check box set from its enabled value. OK copies the check boxes back into the
 * same array objects by row index, so the caller sees the changes in the array it passed, and
 * Cancel closes without copying. The context menu or a double-click fetches one assertion's detail
 * from the configuration service and shows it in a separate dialog. A static helper separately
 * binds a DataGrid to a new WSI data set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using GlacialComponents.Controls;
using UtilityLibrary.Wizards;
using DorlaZa.Server.Partner.Isa.Admin;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Wsi
{
	public class BasicProfileTestForMessages : System.Windows.Forms.Form
	{

		private System.Windows.Forms.Label label1;
		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private System.Windows.Forms.Button buttonWSITestCancel;
		private System.Windows.Forms.Button buttonWSITestOK;
		private System.Windows.Forms.ContextMenu ctxMenWsiMsgs;
		private System.Windows.Forms.MenuItem ctxMenWsiMsgs_AssertionDetail;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Array owned by the caller. Rows are built in its order, and the OK handler relies on row
		/// index matching array index.
		/// </summary>
		private IsaWsiAssertion[] messageAssertions=null;
		private System.Collections.Hashtable assertionsData=new Hashtable();
		/// <summary>
		/// Taken from Utility when the form is constructed and used here for assertion detail
		/// lookups.
		/// </summary>
		private XWallConfig config=null;
		private GlacialComponents.Controls.GlacialList listWsiGlacial = null;

		public BasicProfileTestForMessages(IsaWsiAssertion[] msgAssertions)
		{
			this.messageAssertions=msgAssertions;
			this.config=Utility.XWConfig;
			
			InitializeComponent();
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
            GlacialComponents.Controls.GLColumn glColumn1 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn2 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn3 = new GlacialComponents.Controls.GLColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
            this.buttonWSITestCancel = new System.Windows.Forms.Button();
            this.buttonWSITestOK = new System.Windows.Forms.Button();
            this.ctxMenWsiMsgs = new System.Windows.Forms.ContextMenu();
            this.ctxMenWsiMsgs_AssertionDetail = new System.Windows.Forms.MenuItem();
            this.listWsiGlacial = new GlacialComponents.Controls.GlacialList();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(244, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Configure Basic Profile Tests for Messages:";
            // 
            // lineFrame2
            // 
            this.lineFrame2.Location = new System.Drawing.Point(0, 353);
            this.lineFrame2.Name = "lineFrame2";
            this.lineFrame2.Size = new System.Drawing.Size(492, 4);
            this.lineFrame2.TabIndex = 4;
            this.lineFrame2.TabStop = false;
            this.lineFrame2.Text = "lineFrame2";
            // 
            // buttonWSITestCancel
            // 
            this.buttonWSITestCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonWSITestCancel.Location = new System.Drawing.Point(401, 364);
            this.buttonWSITestCancel.Name = "buttonWSITestCancel";
            this.buttonWSITestCancel.TabIndex = 3;
            this.buttonWSITestCancel.Text = "Cancel";
            this.buttonWSITestCancel.Click += new System.EventHandler(this.buttonWSITestCancel_Click);
            // 
            // buttonWSITestOK
            // 
            this.buttonWSITestOK.Location = new System.Drawing.Point(316, 364);
            this.buttonWSITestOK.Name = "buttonWSITestOK";
            this.buttonWSITestOK.TabIndex = 2;
            this.buttonWSITestOK.Text = "OK";
            this.buttonWSITestOK.Click += new System.EventHandler(this.buttonWSITestOK_Click);
            // 
            // ctxMenWsiMsgs
            // 
            this.ctxMenWsiMsgs.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ctxMenWsiMsgs_AssertionDetail});
            this.ctxMenWsiMsgs.Popup += new System.EventHandler(this.ctxMenWsiMsgs_Popup);
            // 
            // ctxMenWsiMsgs_AssertionDetail
            // 
            this.ctxMenWsiMsgs_AssertionDetail.Index = 0;
            this.ctxMenWsiMsgs_AssertionDetail.Text = "Assertion Detail";
            this.ctxMenWsiMsgs_AssertionDetail.Click += new System.EventHandler(this.ctxMenWsiMsgs_AssertionDetail_Click);
            // 
            // listWsiGlacial
            // 
            this.listWsiGlacial.AllowColumnResize = true;
            this.listWsiGlacial.AllowMultiselect = false;
            this.listWsiGlacial.AlternateBackground = System.Drawing.Color.LightGray;
            this.listWsiGlacial.AlternatingColors = true;
            this.listWsiGlacial.AutoHeight = true;
            this.listWsiGlacial.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.listWsiGlacial.BackgroundStretchToFit = false;
            glColumn1.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
            glColumn1.CheckBoxes = false;
            glColumn1.ImageIndex = -1;
            glColumn1.Name = "wsi";
            glColumn1.NumericSort = false;
            glColumn1.Text = "WSI";
            glColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn1.Width = 80;
            glColumn2.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
            glColumn2.CheckBoxes = false;
            glColumn2.ImageIndex = -1;
            glColumn2.Name = "description";
            glColumn2.NumericSort = false;
            glColumn2.Text = "Description";
            glColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn2.Width = 305;
            glColumn3.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
            glColumn3.CheckBoxes = false;
            glColumn3.ImageIndex = -1;
            glColumn3.Name = "test";
            glColumn3.NumericSort = false;
            glColumn3.Text = "Enable Test";
            glColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn3.Width = 70;
            this.listWsiGlacial.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
            glColumn1,
            glColumn2,
            glColumn3});
            this.listWsiGlacial.ContextMenu = this.ctxMenWsiMsgs;
            this.listWsiGlacial.ControlStyle = GlacialComponents.Controls.GLControlStyles.Normal;
            this.listWsiGlacial.FullRowSelect = true;
            this.listWsiGlacial.GridColor = System.Drawing.Color.FromArgb(((int)(234)), ((int)(234)), ((int)(234)));
            this.listWsiGlacial.GridLines = GlacialComponents.Controls.GLGridLines.gridBoth;
            this.listWsiGlacial.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridDashed;
            this.listWsiGlacial.GridTypes = GlacialComponents.Controls.GLGridTypes.gridOnExists;
            this.listWsiGlacial.HeaderHeight = 16;
            this.listWsiGlacial.HeaderVisible = true;
            this.listWsiGlacial.HeaderWordWrap = false;
            this.listWsiGlacial.HotColumnTracking = false;
            this.listWsiGlacial.HotItemTracking = false;
            this.listWsiGlacial.HotTrackingColor = System.Drawing.Color.LightGray;
            this.listWsiGlacial.HoverEvents = false;
            this.listWsiGlacial.HoverTime = 1;
            this.listWsiGlacial.ImageList = null;
            this.listWsiGlacial.ItemHeight = 17;
            this.listWsiGlacial.ItemWordWrap = false;
            this.listWsiGlacial.Location = new System.Drawing.Point(14, 40);
            this.listWsiGlacial.Name = "listWsiGlacial";
            this.listWsiGlacial.Selectable = true;
            this.listWsiGlacial.SelectedTextColor = System.Drawing.Color.White;
            this.listWsiGlacial.SelectionColor = System.Drawing.Color.DarkBlue;
            this.listWsiGlacial.ShowBorder = true;
            this.listWsiGlacial.ShowFocusRect = false;
            this.listWsiGlacial.Size = new System.Drawing.Size(460, 304);
            this.listWsiGlacial.SortType = GlacialComponents.Controls.SortTypes.InsertionSort;
            this.listWsiGlacial.SuperFlatHeaderColor = System.Drawing.Color.White;
            this.listWsiGlacial.TabIndex = 36;
            this.listWsiGlacial.DoubleClick += new System.EventHandler(this.listWsiGlacial_DoubleClick);
            // 
            // BasicProfileTestForMessages
            // 
            this.AcceptButton = this.buttonWSITestOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonWSITestCancel;
            this.ClientSize = new System.Drawing.Size(488, 395);
            this.Controls.Add(this.listWsiGlacial);
            this.Controls.Add(this.buttonWSITestOK);
            this.Controls.Add(this.buttonWSITestCancel);
            this.Controls.Add(this.lineFrame2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BasicProfileTestForMessages";
            this.ShowInTaskbar = false;
            this.Text = "WSI Basic Profile";
            this.Load += new System.EventHandler(this.WSIForm_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void FillWsiAssertionList()
		{
			GLItem item=null;
			GLSubItem itemName=null;
			GLSubItem itemDescription = null;
			GLSubItem itemTestCheckBox = null;
			GLSubItem itemAssertId=null;

			// Array order is kept, so row N corresponds to messageAssertions[N].
			for(int index=0;index<this.messageAssertions.Length;index++)
			{
				IsaWsiAssertion assertion=this.messageAssertions[index];
				item =new GlacialComponents.Controls.GLItem();
				itemName = new GlacialComponents.Controls.GLSubItem();
				itemDescription=new GLSubItem();
				itemTestCheckBox = new GlacialComponents.Controls.GLSubItem();
				itemAssertId=new GLSubItem();

				item.BackColor=Color.White;
				item.ForeColor=Color.Black;
				item.RowBorderSize=0;
				
				itemName.Text=assertion.name;
				itemDescription.Text=assertion.description;
				
				// A live CheckBox is embedded in the third sub-item. Its Checked state holds the
				// user's edits until OK copies them back.
				CheckBox chkBox =new CheckBox();
				chkBox.Checked=assertion.enabled;
				itemTestCheckBox.Control=chkBox;
				itemAssertId.Text=assertion.name;
				
				item.SubItems.AddRange(new GLSubItem[]{itemName,itemDescription,itemTestCheckBox,itemAssertId});
				this.listWsiGlacial.Items.Add(item);
			}
			// Redraws the list once, after all rows have been added.
			this.listWsiGlacial.Refresh();
		}

		private void WSIForm_Load(object sender, System.EventArgs e)
		{
			this.FillWsiAssertionList();
		}

		/// <summary>
		/// Creates a WsiItemsDataSet, hands it back through the out parameter and binds the grid to
		/// the default view of its WSI table. DataSource is set before the table style is added, so
		/// the grid can generate column styles for that table, and the lookups by column name below
		/// depend on those styles existing.
		/// </summary>
		public static void InitializeWsiDataGrid(DataGrid grid,out WsiItemsDataSet wsiDataSet)
		{
			wsiDataSet=new WsiItemsDataSet();
			grid.DataSource=wsiDataSet.GridDataSet.Tables["WSI"].DefaultView;
			((DataView)grid.DataSource).AllowNew=false;
			DataGridTableStyle style=new DataGridTableStyle();
			style.MappingName="WSI";
			style.RowHeadersVisible=false;
			style.AllowSorting=false;
			style.RowHeaderWidth=0;
			grid.TableStyles.Add(style);
			Utility.CopyCaptionToHeader(grid);
			style.GridColumnStyles["WSIItem"].HeaderText="WSI";
			style.GridColumnStyles["WSIItem"].ReadOnly=true;
			style.GridColumnStyles["WSIItem"].Width=65;
			DataGridTextBoxColumn col=(DataGridTextBoxColumn)style.GridColumnStyles["WSIItem"];
			// Gives the in-cell editor of the read-only column the normal window background.
			col.TextBox.BackColor=SystemColors.Window;
			style.GridColumnStyles["WSIDesc"].HeaderText="Description";
			style.GridColumnStyles["WSIDesc"].ReadOnly=true;
			style.GridColumnStyles["WSIDesc"].Width=307;
			col=(DataGridTextBoxColumn)style.GridColumnStyles["WSIDesc"];
			col.TextBox.BackColor=SystemColors.Window;
			style.GridColumnStyles["wsiEnabled"].HeaderText="Enable Test";
			style.GridColumnStyles["wsiEnabled"].Width=70;
			DataGridBoolColumn boolColumn=(DataGridBoolColumn)style.GridColumnStyles["wsiEnabled"];
			// Keeps the check box two-state, so a click toggles between true and false with no
			// null value.
			boolColumn.AllowNull=false;
		}



		private void buttonWSITestCancel_Click(object sender, System.EventArgs e)
		{
			// Closes without touching messageAssertions, so any check box changes are discarded.
			this.Close();
		}

		private void buttonWSITestOK_Click(object sender, System.EventArgs e)
		{
			for(int index=0;index<this.messageAssertions.Length;index++)
			{
				// SubItems[2] is the embedded CheckBox. The assignment changes the caller's
				// assertion objects in place.
				this.messageAssertions[index].enabled=((CheckBox)this.listWsiGlacial.Items[index].SubItems[2].Control).Checked;
			}
			this.Close();
		}

		private void ctxMenWsiMsgs_AssertionDetail_Click(object sender, System.EventArgs e)
		{
			if(this.listWsiGlacial.SelectedItems.Count<1)
			{
				Utility.Alert(this,"Select a row first.");
				return;
			}
			WsiAssertionDetail assertionDetail=null;
			// The first sub-item of the focused row holds the assertion name, which is sent to the
			// service as the id.
			string assertionId=this.listWsiGlacial.FocusedItem.SubItems[0].Text;
			IsaWsiAssertionDetail assertionInfo=null;
			try
			{
				// If the service call fails, the error is reported and no detail dialog opens.
				assertionInfo=config.getWsiAssertionDetail(assertionId);
			}
			catch(Exception ex)
			{
				Utility.Error(this,"Assertion detail failed.",ex);
				return;
			}
			assertionDetail=new WsiAssertionDetail(assertionInfo);
			assertionDetail.ShowDialog();
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			assertionDetail.Dispose();
			Utility.HideContextMenu(this.ctxMenWsiMsgs);
		}

		private void ctxMenWsiMsgs_Popup(object sender, System.EventArgs e)
		{
			// The detail item is shown only when exactly one row is selected; in any other case
			// the menu is hidden through Utility.
			if(this.listWsiGlacial.SelectedItems.Count==1)
			{
				this.ctxMenWsiMsgs_AssertionDetail.Visible=true;
			}
			else
			{
				Utility.HideContextMenu(this.ctxMenWsiMsgs);
			}
		}

		private void listWsiGlacial_DoubleClick(object sender, System.EventArgs e)
		{
			if(this.listWsiGlacial.SelectedItems.Count>0)
			{
				// Reuses the menu handler, passing null EventArgs, which that handler never reads.
				this.ctxMenWsiMsgs_AssertionDetail_Click(this,null);
			}
		}
	}
}
