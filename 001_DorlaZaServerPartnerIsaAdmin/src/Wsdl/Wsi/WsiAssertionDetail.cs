/*
 * Shows one assertion in a fixed dialog: its full description in a read-only text box and, below
 * that, its prerequisite assertions. The constructor stores the IsaWsiAssertionDetail and lets the
 * designer method build the static controls. InitializeAssertionDetailForm then adds the
 * prerequisite section in code, reading the stored detail, so the field has to be set first. Each
 * prerequisite becomes one row of a GlacialList. The row's first cell hosts a LinkLabelAssertion
 * carrying the prerequisite's name, and its second cell holds the description. With no
 * prerequisites a placeholder label is shown instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Wsi
{
	/// <summary>
	/// Summary description for WsiAssertionDetail.
	/// </summary>
	public class WsiAssertionDetail : Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textDescription;
		/// <summary>
		/// Created in InitializeAssertionDetailForm rather than in the designer method; it holds
		/// either the prerequisite list or the placeholder label.
		/// </summary>
		private System.Windows.Forms.Panel panelList;
		/// <summary>
		/// Stays null when the assertion has no prerequisites, because the list is only created
		/// after that early return.
		/// </summary>
		private GlacialComponents.Controls.GlacialList listPreReqAssertionGlacial;
        private UtilityLibrary.Wizards.LineFrame lineFrame1;
        private UtilityLibrary.Wizards.LineFrame lineFrame2;
        private System.Windows.Forms.Button btnCancel;
        private UtilityLibrary.Wizards.LineFrame lineFrame3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Read by InitializeAssertionDetailForm, so it must be assigned before that call.
        /// </summary>
        private IsaWsiAssertionDetail assertionDetail = null;
		
		public WsiAssertionDetail(IsaWsiAssertionDetail assertDetail)
		{
			//
			// Required for Windows Form Designer support
			//
			assertionDetail = assertDetail;
			
            
			InitializeComponent();
			this.InitializeAssertionDetailForm();
			
			this.textDescription.Text = assertDetail.fullDesc;
			// Leaves the caret at the start with nothing selected.
			this.textDescription.Select(0,0);
			
			// Appends the assertion name to the designer caption, giving "Wsi Basic Profile
			// Assertion - " followed by the name.
			this.Text += " - " + assertDetail.name;
			
			// Requests focus for the top separator line rather than leaving it on the text box.
			this.lineFrame1.Focus();

		}

		private void InitializeAssertionDetailForm()
		{
			// Form layout is suspended while controls are added and resumed on both exit paths.
			this.SuspendLayout();
			
			panelList = new Panel();
			panelList.SuspendLayout();
			
			// The panel starts at y 160, below the separator at 131 and the caption label at 144.
			// Its height of 176 ends it at 336, above the lower separator at 340.
			panelList.Location = new System.Drawing.Point(12, 160);
			panelList.Name = "panelList";
			panelList.Size = new System.Drawing.Size(468, 176);
			panelList.TabIndex = 7;

			
        
			Label capLabel = new Label();
			capLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			capLabel.Text = "Prerequisite Assertions";
			capLabel.AutoSize = true;
			capLabel.Location = new System.Drawing.Point(12, 144);
		
			this.Controls.Add(capLabel);
		
			// A null or empty prerequisite array shows a placeholder and returns early, so no
			// list, columns or rows are built.
			if(assertionDetail.prereqs == null || assertionDetail.prereqs.Length <= 0)
			{
				Label noLabel = new Label();
				noLabel.Text = "No item to display.";
				noLabel.AutoSize = true;
				noLabel.Location = new System.Drawing.Point(0, 8);
			
				panelList.Controls.Add(noLabel);

				panelList.ResumeLayout();
				this.Controls.Add(panelList);

				this.ResumeLayout();
				
				return;
			}
			
			
			listPreReqAssertionGlacial = new GlacialComponents.Controls.GlacialList();
			panelList.Controls.Add(this.listPreReqAssertionGlacial);

			
			
			GlacialComponents.Controls.GLColumn cItemName    = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn cDesc    = new GlacialComponents.Controls.GLColumn();
			// 
			// listPreReqAssertionGlacial
			// 
			this.listPreReqAssertionGlacial.AllowColumnResize = true;
			this.listPreReqAssertionGlacial.AllowMultiselect = false;
			this.listPreReqAssertionGlacial.AlternateBackground = System.Drawing.Color.LightGray;
			this.listPreReqAssertionGlacial.AlternatingColors = false;
			this.listPreReqAssertionGlacial.AutoHeight = true;
			this.listPreReqAssertionGlacial.BackColor = System.Drawing.SystemColors.ControlLight;
			this.listPreReqAssertionGlacial.BackgroundStretchToFit = false;
			// 
			// glColAssertionName
			// 
			cItemName.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			cItemName.CheckBoxes = false;
			cItemName.ImageIndex = -1;
			cItemName.Name = "assertionName";
			cItemName.NumericSort = false;
			cItemName.Text = "Assertion";
			cItemName.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			// Widths 100 and 352 add up to 452, within the list's 456-pixel width.
			cItemName.Width = 100;
			// 
			// glColAssertionCategory
			// 
			cDesc.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			cDesc.CheckBoxes = false;
			cDesc.ImageIndex = -1;
			cDesc.Name = "assertionDesc";
			cDesc.NumericSort = false;

			cDesc.Text = "Description";
			cDesc.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			cDesc.Width = 352;
			// 
			// listPreReqAssertionGlacial.Columns
			// 
			this.listPreReqAssertionGlacial.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] 
			{
				cItemName,
				cDesc
			});
			//Add data
			GlacialComponents.Controls.GLItem itemNew      = null;
           
            GlacialComponents.Controls.GLSubItem subItem1  = null;
            GlacialComponents.Controls.GLSubItem subItem2  = null;
                        
            LinkLabelAssertion linkLabelNew = null;
   
       
            // Each prerequisite becomes one row. Its first cell embeds a LinkLabelAssertion built
            // from the name, and its second cell shows the description as plain text.
            foreach (IsaWsiAssertion prereq in assertionDetail.prereqs)
            {
                itemNew = new GlacialComponents.Controls.GLItem();

                subItem1 = new GlacialComponents.Controls.GLSubItem();
				subItem2 = new GlacialComponents.Controls.GLSubItem();
                
				itemNew.BackColor = System.Drawing.Color.White;
				itemNew.ForeColor = System.Drawing.Color.Black;
				itemNew.RowBorderColor = System.Drawing.Color.Black;
				itemNew.RowBorderSize = 0;

				linkLabelNew = new LinkLabelAssertion(prereq.name);

				subItem1.Control = linkLabelNew;

				subItem2.Text = prereq.description;
               
				itemNew.SubItems.AddRange(new GlacialComponents.Controls.GLSubItem[] { subItem1, subItem2});

				this.listPreReqAssertionGlacial.Items.Add(itemNew);
			}
			// 
			// listPreReqAssertionGlacial
			// 
			this.listPreReqAssertionGlacial.ControlStyle = GlacialComponents.Controls.GLControlStyles.Normal;
			// Docked to fill the panel, so the panel sets the list's final size.
			this.listPreReqAssertionGlacial.Dock = DockStyle.Fill;
			this.listPreReqAssertionGlacial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listPreReqAssertionGlacial.FullRowSelect = true;
			this.listPreReqAssertionGlacial.GridColor = System.Drawing.Color.LightGray;
			this.listPreReqAssertionGlacial.GridLines = GlacialComponents.Controls.GLGridLines.gridBoth;
			this.listPreReqAssertionGlacial.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridSolid;
			this.listPreReqAssertionGlacial.GridTypes = GlacialComponents.Controls.GLGridTypes.gridNormal;
			this.listPreReqAssertionGlacial.HeaderHeight = 16;
			// Column captions are hidden; the bold label above the panel names the section.
			this.listPreReqAssertionGlacial.HeaderVisible = false;
			this.listPreReqAssertionGlacial.HeaderWordWrap = false;
			this.listPreReqAssertionGlacial.HotColumnTracking = false;
			this.listPreReqAssertionGlacial.HotItemTracking = false;
			this.listPreReqAssertionGlacial.HotTrackingColor = System.Drawing.Color.LightGray;
			this.listPreReqAssertionGlacial.HoverEvents = false;
			this.listPreReqAssertionGlacial.HoverTime = 1;
			this.listPreReqAssertionGlacial.ImageList = null;
			this.listPreReqAssertionGlacial.ItemHeight = 16;
			this.listPreReqAssertionGlacial.ItemWordWrap = false;
			this.listPreReqAssertionGlacial.Location = new System.Drawing.Point(0, 0);
			this.listPreReqAssertionGlacial.Name = "listPreReqAssertionGlacial";
			// Rows cannot be selected; the list is for display.
			this.listPreReqAssertionGlacial.Selectable = false;
			this.listPreReqAssertionGlacial.SelectedTextColor = System.Drawing.Color.White;
			this.listPreReqAssertionGlacial.SelectionColor = System.Drawing.Color.DarkBlue;
			this.listPreReqAssertionGlacial.ShowBorder = true;
			this.listPreReqAssertionGlacial.ShowFocusRect = false;
			this.listPreReqAssertionGlacial.Size = new System.Drawing.Size(456, 192);
			this.listPreReqAssertionGlacial.SortType = GlacialComponents.Controls.SortTypes.InsertionSort;
			this.listPreReqAssertionGlacial.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.listPreReqAssertionGlacial.TabIndex = 8;

			

			this.Controls.Add(this.panelList);
			// Resumes the panel without forcing an immediate layout; the form's ResumeLayout call
			// that follows performs it.
			this.panelList.ResumeLayout(false);
			this.ResumeLayout();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal; the base Dispose runs in
			// every case.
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
            this.label1 = new System.Windows.Forms.Label();
            this.textDescription = new System.Windows.Forms.TextBox();
            this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
            this.lineFrame3 = new UtilityLibrary.Wizards.LineFrame();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Description";
            // 
            // textDescription
            // 
            this.textDescription.BackColor = System.Drawing.SystemColors.Control;
            this.textDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textDescription.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textDescription.Location = new System.Drawing.Point(12, 44);
            this.textDescription.Multiline = true;
            this.textDescription.Name = "textDescription";
            this.textDescription.ReadOnly = true;
            this.textDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textDescription.Size = new System.Drawing.Size(468, 80);
            this.textDescription.TabIndex = 6;
            this.textDescription.Text = "";
            // 
            // lineFrame1
            // 
            this.lineFrame1.Location = new System.Drawing.Point(0, 32);
            this.lineFrame1.Name = "lineFrame1";
            this.lineFrame1.Size = new System.Drawing.Size(488, 4);
            this.lineFrame1.TabIndex = 7;
            this.lineFrame1.TabStop = false;
            this.lineFrame1.Text = "lineFrame2";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(404, 352);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Close";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lineFrame2
            // 
            this.lineFrame2.Location = new System.Drawing.Point(0, 340);
            this.lineFrame2.Name = "lineFrame2";
            this.lineFrame2.Size = new System.Drawing.Size(488, 4);
            this.lineFrame2.TabIndex = 9;
            this.lineFrame2.TabStop = false;
            this.lineFrame2.Text = "lineFrame2";
            // 
            // lineFrame3
            // 
            this.lineFrame3.Location = new System.Drawing.Point(0, 131);
            this.lineFrame3.Name = "lineFrame3";
            this.lineFrame3.Size = new System.Drawing.Size(504, 4);
            this.lineFrame3.TabIndex = 10;
            this.lineFrame3.TabStop = false;
            this.lineFrame3.Text = "lineFrame3";
            // 
            // WsiAssertionDetail
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(488, 383);
            this.Controls.Add(this.lineFrame3);
            this.Controls.Add(this.lineFrame2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lineFrame1);
            this.Controls.Add(this.textDescription);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WsiAssertionDetail";
            this.ShowInTaskbar = false;
            this.Text = "Wsi Basic Profile Assertion";
            this.ResumeLayout(false);

		}
		#endregion

		private void linkLabelPreReq_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{

		}

		/// <summary>
		/// Closes the dialog. The button's Cancel DialogResult and its role as the form's
		/// CancelButton also let Escape close it.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// Reads and replaces the text box contents directly, so setting it overrides the full
		/// description written by the constructor.
		/// </summary>
		public string Description
		{
			get
			{
				return this.textDescription.Text;
			}
			set
			{
				this.textDescription.Text = value;
			}
		}

    }
}
