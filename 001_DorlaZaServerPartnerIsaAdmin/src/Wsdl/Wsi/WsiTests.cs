/*
 * Lists the WSI Basic Profile assertions from the configuration service, one row per assertion
 * with its name, description and an enable checkbox, and writes the checkbox states back. The Load
 * event calls FillWsiAssertionList, which fetches the array into wsiAssertionsList and builds the
 * rows in array order. Apply relies on that order: it copies row i's checkbox into element i,
 * sends the whole array back, then reloads. OK runs Apply and closes; Cancel only closes.
 * Assertion Detail can be reached by button, context menu or double-click; it looks up the focused
 * row's name with the service and opens a modal WsiAssertionDetail dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using UtilityLibrary.Wizards;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Wsi {
	public class WsiTests : System.Windows.Forms.Form {
		/// <summary>
		/// Service proxy taken from Util.Utility.XWConfig in the constructor; every fetch and
		/// update in this form goes through it.
		/// </summary>
		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.XWallConfig config;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;
		private System.Windows.Forms.Label label1;
		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private System.Windows.Forms.Button buttonWSITestApply;
		private System.Windows.Forms.Button buttonWSITestCancel;
		private System.Windows.Forms.Button buttonWSITestOK;
		private System.Windows.Forms.Button buttonAssertionDetail;
		private GlacialComponents.Controls.GlacialList listWSIReportGlacial;
		private System.Windows.Forms.ContextMenu ctxMenWSITests;
		private System.Windows.Forms.MenuItem ctxMenWSITests_AssertionDetail;
        private System.ComponentModel.Container components = null;		

		/// <summary>
		/// Last array returned by the service, and row i of the list was built from element i,
		/// which Apply depends on. It stays null until a fetch succeeds.
		/// </summary>
		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsiAssertion[]
			wsiAssertionsList = null;

		public WsiTests() {
			InitializeComponent();
			config = Util.Utility.XWConfig;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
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
		private void InitializeComponent() {
            GlacialComponents.Controls.GLColumn wsi = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn description = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn test = new GlacialComponents.Controls.GLColumn();
            this.listWSIReportGlacial = new GlacialComponents.Controls.GlacialList();
            this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
            this.label1 = new System.Windows.Forms.Label();
            this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
            this.buttonWSITestApply = new System.Windows.Forms.Button();
            this.buttonWSITestCancel = new System.Windows.Forms.Button();
            this.buttonWSITestOK = new System.Windows.Forms.Button();
            this.buttonAssertionDetail = new System.Windows.Forms.Button();
            this.ctxMenWSITests = new System.Windows.Forms.ContextMenu();
            this.ctxMenWSITests_AssertionDetail = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // listWSIReportGlacial
            // 
            this.listWSIReportGlacial.AllowColumnResize = true;
            this.listWSIReportGlacial.AllowMultiselect = false;
            this.listWSIReportGlacial.AlternateBackground = System.Drawing.Color.LightGray;
            this.listWSIReportGlacial.AlternatingColors = true;
            this.listWSIReportGlacial.AutoHeight = true;
            this.listWSIReportGlacial.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.listWSIReportGlacial.BackgroundStretchToFit = false;
            this.listWSIReportGlacial.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
            wsi,
            description,
            test});
            this.listWSIReportGlacial.ContextMenu = this.ctxMenWSITests;
            this.listWSIReportGlacial.ControlStyle = GlacialComponents.Controls.GLControlStyles.Normal;
            this.listWSIReportGlacial.FullRowSelect = true;
            this.listWSIReportGlacial.GridColor = System.Drawing.Color.LightGray;
            this.listWSIReportGlacial.GridLines = GlacialComponents.Controls.GLGridLines.gridNone;
            this.listWSIReportGlacial.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridDotted;
            this.listWSIReportGlacial.GridTypes = GlacialComponents.Controls.GLGridTypes.gridHorizontal;
            this.listWSIReportGlacial.HeaderHeight = 16;
            this.listWSIReportGlacial.HeaderVisible = true;
            this.listWSIReportGlacial.HeaderWordWrap = false;
            this.listWSIReportGlacial.HotColumnTracking = false;
            this.listWSIReportGlacial.HotItemTracking = false;
            this.listWSIReportGlacial.HotTrackingColor = System.Drawing.Color.LightGray;
            this.listWSIReportGlacial.HoverEvents = false;
            this.listWSIReportGlacial.HoverTime = 1;
            this.listWSIReportGlacial.ImageList = null;
            this.listWSIReportGlacial.ItemHeight = 17;
            this.listWSIReportGlacial.ItemWordWrap = false;
            this.listWSIReportGlacial.Location = new System.Drawing.Point(14, 40);
            this.listWSIReportGlacial.Name = "listWSIReportGlacial";
            this.listWSIReportGlacial.Selectable = true;
            this.listWSIReportGlacial.SelectedTextColor = System.Drawing.Color.White;
            this.listWSIReportGlacial.SelectionColor = System.Drawing.Color.DarkBlue;
            this.listWSIReportGlacial.ShowBorder = true;
            this.listWSIReportGlacial.ShowFocusRect = false;
            this.listWSIReportGlacial.Size = new System.Drawing.Size(460, 300);
            this.listWSIReportGlacial.SortType = GlacialComponents.Controls.SortTypes.Array;
            this.listWSIReportGlacial.SuperFlatHeaderColor = System.Drawing.Color.White;
            this.listWSIReportGlacial.TabIndex = 35;
            this.listWSIReportGlacial.DoubleClick += new System.EventHandler(this.listWSIReportGlacial_DoubleClick);
            // 
            // wsi
            // 
            wsi.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
            wsi.CheckBoxes = false;
            wsi.ImageIndex = -1;
            wsi.Name = "wsi";
            wsi.NumericSort = false;
            wsi.Text = "WSI";
            wsi.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            wsi.Width = 80;
            // 
            // description
            // 
            description.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
            description.CheckBoxes = false;
            description.ImageIndex = -1;
            description.Name = "description";
            description.NumericSort = false;
            description.Text = "Description";
            description.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            description.Width = 305;
            // 
            // test
            // 
            test.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
            test.CheckBoxes = false;
            test.ImageIndex = -1;
            test.Name = "test";
            test.NumericSort = false;
            test.Text = "Enable Test";
            test.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            test.Width = 70;
            // 
            // lineFrame1
            // 
            this.lineFrame1.Location = new System.Drawing.Point(-4, 33);
            this.lineFrame1.Name = "lineFrame1";
            this.lineFrame1.Size = new System.Drawing.Size(496, 4);
            this.lineFrame1.TabIndex = 2;
            this.lineFrame1.TabStop = false;
            this.lineFrame1.Text = "lineFrame1";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(256, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Configure WSI Basic Profile Tests";
            // 
            // lineFrame2
            // 
            this.lineFrame2.Location = new System.Drawing.Point(0, 348);
            this.lineFrame2.Name = "lineFrame2";
            this.lineFrame2.Size = new System.Drawing.Size(496, 4);
            this.lineFrame2.TabIndex = 4;
            this.lineFrame2.TabStop = false;
            this.lineFrame2.Text = "lineFrame2";
            // 
            // buttonWSITestApply
            // 
            this.buttonWSITestApply.Location = new System.Drawing.Point(399, 361);
            this.buttonWSITestApply.Name = "buttonWSITestApply";
            this.buttonWSITestApply.TabIndex = 7;
            this.buttonWSITestApply.Text = "Apply";
            this.buttonWSITestApply.Click += new System.EventHandler(this.buttonWSITestApply_Click);
            // 
            // buttonWSITestCancel
            // 
            this.buttonWSITestCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonWSITestCancel.Location = new System.Drawing.Point(316, 361);
            this.buttonWSITestCancel.Name = "buttonWSITestCancel";
            this.buttonWSITestCancel.TabIndex = 6;
            this.buttonWSITestCancel.Text = "Cancel";
            this.buttonWSITestCancel.Click += new System.EventHandler(this.buttonWSITestCancel_Click);
            // 
            // buttonWSITestOK
            // 
            this.buttonWSITestOK.Location = new System.Drawing.Point(236, 361);
            this.buttonWSITestOK.Name = "buttonWSITestOK";
            this.buttonWSITestOK.TabIndex = 5;
            this.buttonWSITestOK.Text = "OK";
            this.buttonWSITestOK.Click += new System.EventHandler(this.buttonWSITestOK_Click);
            // 
            // buttonAssertionDetail
            // 
            this.buttonAssertionDetail.Location = new System.Drawing.Point(132, 361);
            this.buttonAssertionDetail.Name = "buttonAssertionDetail";
            this.buttonAssertionDetail.Size = new System.Drawing.Size(96, 23);
            this.buttonAssertionDetail.TabIndex = 8;
            this.buttonAssertionDetail.Text = "Assertion Detail";
            this.buttonAssertionDetail.Click += new System.EventHandler(this.buttonAssertionDetail_Click);
            // 
            // ctxMenWSITests
            // 
            this.ctxMenWSITests.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ctxMenWSITests_AssertionDetail});
            this.ctxMenWSITests.Popup += new System.EventHandler(this.ctxMenWSITests_Popup);
            // 
            // ctxMenWSITests_AssertionDetail
            // 
            this.ctxMenWSITests_AssertionDetail.Index = 0;
            this.ctxMenWSITests_AssertionDetail.Text = "Assertion Detail";
            this.ctxMenWSITests_AssertionDetail.Click += new System.EventHandler(this.buttonAssertionDetail_Click);
            // 
            // WSITests
            // 
            this.AcceptButton = this.buttonWSITestOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonWSITestCancel;
            this.ClientSize = new System.Drawing.Size(488, 391);
            this.Controls.Add(this.listWSIReportGlacial);
            this.Controls.Add(this.buttonAssertionDetail);
            this.Controls.Add(this.buttonWSITestOK);
            this.Controls.Add(this.buttonWSITestCancel);
            this.Controls.Add(this.buttonWSITestApply);
            this.Controls.Add(this.lineFrame2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lineFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WSITests";
            this.ShowInTaskbar = false;
            this.Text = "WSI Basic Profile";
            this.Load += new System.EventHandler(this.WSITests_Load);
            this.ResumeLayout(false);
		}
		#endregion

		private void FillWsiAssertionList() {
			try {
				// If the call throws, the field keeps its previous array and the method returns
				// before clearing the list, so the old rows stay on screen.
				wsiAssertionsList = config.getWsiWsdlAssertions();
			}
				#region Exception
			catch (Exception ex) {
				DorlaZa.Server.Partner.Isa.Admin.Util.Utility.Error( this, "Config call failed.", ex);
				return;
			}
			#endregion

			GlacialComponents.Controls.GLItem item = null;
			GlacialComponents.Controls.GLSubItem wsi = null;
			GlacialComponents.Controls.GLSubItem desc = null;
			GlacialComponents.Controls.GLSubItem test = null;

			// A null array from the service leaves the list empty, and Apply then returns without
			// sending anything.
			this.listWSIReportGlacial.Items.Clear();

			if (wsiAssertionsList != null) {
				System.Windows.Forms.CheckBox enabled_chkbox;

				foreach (IsaWsiAssertion wsiAssertion in wsiAssertionsList) {
					item = new GlacialComponents.Controls.GLItem();
					wsi = new GlacialComponents.Controls.GLSubItem();
					desc = new GlacialComponents.Controls.GLSubItem();
					test = new GlacialComponents.Controls.GLSubItem();

					item.BackColor = Color.White;
					item.ForeColor = Color.Black;
					item.RowBorderSize = 0;

					wsi.Text = wsiAssertion.name;
					desc.Text = wsiAssertion.description;

					// Each row gets its own CheckBox, hosted in the third sub-item; Apply reads it
					// back through SubItems[2].Control.
					enabled_chkbox = new CheckBox();
					enabled_chkbox.Checked = wsiAssertion.enabled;
					test.Control = enabled_chkbox;

					item.SubItems.AddRange(new GlacialComponents.Controls.GLSubItem[] {wsi, desc, test});
					this.listWSIReportGlacial.Items.Add(item);
				}
			}
			this.listWSIReportGlacial.Refresh();
		}

		private void WSITests_Load(object sender, System.EventArgs e) {
			FillWsiAssertionList();
		}

		/// <summary>
		/// Fills the Grid of configurable WSI Basic Profile Assertions
		/// </summary>
		/// <param name="grid">DataGrid</param>
		/// <param name="wsiDataSet">WsiItemsDataSet</param>
		public static void InitializeWsiDataGrid(DataGrid grid, out WsiItemsDataSet wsiDataSet)
		{
			// create a dataset to hold the items
			wsiDataSet = new WsiItemsDataSet();
			// Binds to the default view of the dataset's WSI table; setting AllowNew to false
			// keeps the grid from offering a blank row for new entries.
			grid.DataSource = wsiDataSet.GridDataSet.Tables["WSI"].DefaultView;
			((DataView)grid.DataSource).AllowNew=false;

			// create a DataGridTableStyle, and set up its name and columns
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			// MappingName must equal the table name for the grid to apply this style, and the
			// column lookups by name below depend on it.
			tableStyle.MappingName = "WSI";
			tableStyle.RowHeadersVisible = false;
			tableStyle.AllowSorting = false;
			tableStyle.RowHeaderWidth = 0;

			grid.TableStyles.Add(tableStyle);

			// copy the captions down to the header columns
			Utility.CopyCaptionToHeader(grid);

			// the WSI name column
			tableStyle.GridColumnStyles["WSIItem"].HeaderText = "WSI";
			tableStyle.GridColumnStyles["WSIItem"].ReadOnly = true;
			tableStyle.GridColumnStyles["WSIItem"].Width = 65;
			DataGridTextBoxColumn wsiTextColumn = (DataGridTextBoxColumn)
				tableStyle.GridColumnStyles["WSIItem"];
			wsiTextColumn.TextBox.BackColor = SystemColors.Window;

			// the Description column, shows information about the test
			tableStyle.GridColumnStyles["WSIDesc"].HeaderText = "Description";
			tableStyle.GridColumnStyles["WSIDesc"].ReadOnly = true;
			tableStyle.GridColumnStyles["WSIDesc"].Width = 300;
			wsiTextColumn = (DataGridTextBoxColumn)
				tableStyle.GridColumnStyles["WSIDesc"];
			wsiTextColumn.TextBox.BackColor = SystemColors.Window;


			// the WSI test enabled column
			tableStyle.GridColumnStyles["wsiEnabled"].HeaderText = "Enable Test";
			tableStyle.GridColumnStyles["wsiEnabled"].Width = 75;
			DataGridBoolColumn boolColumn = (DataGridBoolColumn)
				tableStyle.GridColumnStyles["wsiEnabled"];
			// With AllowNull off, the checkbox toggles only between checked and unchecked, never
			// an indeterminate value.
			boolColumn.AllowNull = false;
		}

		private void buttonWSITestCancel_Click(object sender, System.EventArgs e) {
			this.Close();
		}

		private void buttonWSITestOK_Click(object sender, System.EventArgs e) {
			this.buttonWSITestApply_Click(sender, e);
			this.Close();
		}

		private void buttonWSITestApply_Click(object sender, System.EventArgs e) {
			if (wsiAssertionsList == null) {
				return;
			}
			// Index i addresses both the array and the list row, which holds while the rows stay
			// in the order FillWsiAssertionList added them.
			for (int i = 0; i < wsiAssertionsList.Length; i++) {
				wsiAssertionsList[i].enabled = ((System.Windows.Forms.CheckBox)this.listWSIReportGlacial.Items[i].SubItems[2].Control).Checked;
			}

			try {
				config.setWsiWsdlAssertions(wsiAssertionsList);
			}
				#region Exception
			catch (Exception ex) {
				DorlaZa.Server.Partner.Isa.Admin.Util.Utility.Error
					(this, "Config call for updates failed.", ex);
			}
			#endregion
			// Reloads from the service whether or not the update succeeded, so the checkboxes then
			// show what the service returns.
			FillWsiAssertionList();
		}

		private void buttonAssertionDetail_Click(object sender, System.EventArgs e) {
			//if no rows are selected, then open a popup asking user to select a row first.
			if (listWSIReportGlacial.SelectedItems.Count < 1) { 
				DorlaZa.Server.Partner.Isa.Admin.Util.Utility.Alert(this, "Select a row first.");
			} else {
				WsiAssertionDetail detail = null;
				// The name in column 0 of the focused row, set from the assertion's name field, is
				// the key sent to the service.
				String assertion = listWSIReportGlacial.FocusedItem.SubItems[0].Text;
				IsaWsiAssertionDetail assertionDetail = null;
				try {
					assertionDetail = config.getWsiAssertionDetail(assertion);
				} catch (Exception ex) {
					DorlaZa.Server.Partner.Isa.Admin.Util.Utility.Error
						(this, "Config call for Assertion Detail failed.", ex);
					// A failed lookup leaves assertionDetail null, so no dialog opens; the context
					// menu is still hidden below.
					assertionDetail = null;
				}

				// launch WSI Assertion Detail dialog box
				if (assertionDetail != null) {
					detail = new WsiAssertionDetail(assertionDetail);
					detail.ShowDialog();
					// Disposed right after ShowDialog returns, since a form shown modally is not
					// disposed when it closes.
					detail.Dispose();
				}
								
				//hide custom context menu, if it was opened
				DorlaZa.Server.Partner.Isa.Admin.Util.Utility.HideContextMenu(ctxMenWSITests);
			}
		}

		private void ctxMenWSITests_Popup(object sender, System.EventArgs e) {
			// The detail item is shown only when exactly one row is selected; otherwise the menu
			// is handed to Utility.HideContextMenu.
			if (listWSIReportGlacial.SelectedItems.Count == 1) {
				//make Assertion Detail menu item visible
				ctxMenWSITests_AssertionDetail.Visible = true;
			} else {
				DorlaZa.Server.Partner.Isa.Admin.Util.Utility.HideContextMenu(ctxMenWSITests);
			}
		}

		private void listWSIReportGlacial_DoubleClick(object sender, System.EventArgs e) {
			if (listWSIReportGlacial.SelectedItems.Count < 1) { return; }
			buttonAssertionDetail_Click(this, null); 
		}
	}
}
