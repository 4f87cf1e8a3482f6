/*
 * Modal dialog that lists the documents of one WSDL held in a library and opens a chosen one. The
 * constructor fills the list from the item's document names in their given order, and that
 * position is later sent to the configuration service as the document number. Opening fetches the
 * bytes, writes them to an XML file in the temporary folder and launches Internet Explorer on it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

using DorlaZa.Server.Partner.Isa.Admin;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl;
using UtilityLibrary.Wizards;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement
{
	/// <summary>
	/// WsdlDetail displays the wsdl documents for a selected wsdl in the specified library.
	/// </summary>
	public class WsdlDetail : System.Windows.Forms.Form
    {
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label wsdlNameLabel;
		private LineFrame lineFrame1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button okButton;
		private LineFrame lineFrame5;
		private System.Windows.Forms.Button buttonOpen;
		private System.Windows.Forms.ListBox listBoxDocs;
        private System.ComponentModel.Container components = null;

        private int wsdlId = -1;
        private int libId = -1;
        private IsaWsdlInLibraryItem wsdlItem = null;
        private XWallConfig config = null;
       
        

        public WsdlDetail(int libraryId, IsaWsdlInLibraryItem wsdl)
        { 
            wsdlItem = wsdl;
            libId = libraryId;
            config = Utility.XWConfig;
            InitializeComponent();

            // The controls are created by InitializeComponent just above, so the label and list
            // can only be filled from here on.
            wsdlNameLabel.Text = wsdl.name;
            wsdlId= wsdl.ID; 

            // A null name array leaves the list empty; each entry's index in the list must stay
            // equal to its index in docNames, because openDocument passes SelectedIndex as the
            // document number.
            if (wsdl.docNames != null)
            {
                for (int i = 0; i < wsdl.docNames.Length; i++)
                listBoxDocs.Items.Add(wsdl.docNames[i]);
            }

        }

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
            this.label1 = new System.Windows.Forms.Label();
            this.wsdlNameLabel = new System.Windows.Forms.Label();
            this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
            this.label2 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.lineFrame5 = new UtilityLibrary.Wizards.LineFrame();
            this.listBoxDocs = new System.Windows.Forms.ListBox();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(11, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 16);
            this.label1.TabIndex = 16;
            this.label1.Text = "WSDL &Name:";
            // 
            // wsdlNameLabel
            // 
            this.wsdlNameLabel.BackColor = System.Drawing.SystemColors.Control;
            this.wsdlNameLabel.Location = new System.Drawing.Point(108, 12);
            this.wsdlNameLabel.Name = "wsdlNameLabel";
            this.wsdlNameLabel.Size = new System.Drawing.Size(309, 16);
            this.wsdlNameLabel.TabIndex = 17;
            // 
            // lineFrame1
            // 
            this.lineFrame1.Location = new System.Drawing.Point(-4, 40);
            this.lineFrame1.Name = "lineFrame1";
            this.lineFrame1.Size = new System.Drawing.Size(492, 4);
            this.lineFrame1.TabIndex = 18;
            this.lineFrame1.TabStop = false;
            this.lineFrame1.Text = "lineFrame1";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(11, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 16);
            this.label2.TabIndex = 20;
            this.label2.Text = "Documents:";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.okButton.Location = new System.Drawing.Point(384, 240);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 24;
            this.okButton.Text = "Close";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // lineFrame5
            // 
            this.lineFrame5.Location = new System.Drawing.Point(-4, 224);
            this.lineFrame5.Name = "lineFrame5";
            this.lineFrame5.Size = new System.Drawing.Size(476, 4);
            this.lineFrame5.TabIndex = 26;
            this.lineFrame5.TabStop = false;
            this.lineFrame5.Text = "lineFrame5";
            // 
            // listBoxDocs
            // 
            this.listBoxDocs.BackColor = System.Drawing.SystemColors.Window;
            this.listBoxDocs.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.listBoxDocs.Location = new System.Drawing.Point(12, 76);
            this.listBoxDocs.Name = "listBoxDocs";
            this.listBoxDocs.Size = new System.Drawing.Size(448, 134);
            this.listBoxDocs.TabIndex = 27;
            this.listBoxDocs.DoubleClick += new System.EventHandler(this.listBoxDocs_DoubleClick);
            // 
            // buttonOpen
            // 
            this.buttonOpen.Location = new System.Drawing.Point(304, 240);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.TabIndex = 28;
            this.buttonOpen.Text = "Open";
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // WsdlDetail
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(470, 275);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.listBoxDocs);
            this.Controls.Add(this.lineFrame5);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lineFrame1);
            this.Controls.Add(this.wsdlNameLabel);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WsdlDetail";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "WSDL Detail";
            this.Load += new System.EventHandler(this.WsdlDetail_Load);
            this.ResumeLayout(false);

        }
		#endregion

		private void WsdlDetail_Load(object sender, System.EventArgs e)
		{
		}		
 
		private void okButton_Click(object sender, System.EventArgs e)
		{
            Close();
		}

        private void openDocument()
        {
             
            if(listBoxDocs.SelectedItems.Count <1)
            {
                Utility.Warn(this,"Select a row first.");
                return; 

            }

            try
            {
                // For example, selecting the third entry gives docNo 2, which the service looks up
                // for this library and WSDL name.
                int docNo= listBoxDocs.SelectedIndex;
                byte[] content = null;
	            try
	            {
                    content = config.getWsdlInLibraryDocument(libId,wsdlItem.name, docNo);
	            }
	                
	            catch (Exception ce)
	            {
	                    // A failed service call is reported here and ends the method, so no file
	                    // is written.
	                    Utility.Error(this, "Config call failed.", ce);
	                    return;
	            }

                string tempFolder = Utility.GetTemporaryFolder();
				// An empty temporary folder path is treated as an error and thrown, so the outer
				// handler reports it.
				if (tempFolder.Length != 0)
					tempFolder += Path.DirectorySeparatorChar;
                else
                    throw new System.IO.FileNotFoundException();

                // The selected name loses its extension and gets .xml, so orders.wsdl becomes
                // orders.xml in the temporary folder; FileMode.Create overwrites an earlier file
                // of that name.
                string name = Path.GetFileNameWithoutExtension((string) listBoxDocs.SelectedItem);
                string tempFileName = tempFolder + name +".xml";
                FileStream fs = new FileStream(tempFileName, FileMode.Create, FileAccess.Write); // Create file.
                BinaryWriter w = new BinaryWriter(fs);
                w.Write(content); // Write data to the file.
                w.Close();
                // Open the doc in Internet Explorer.
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.EnableRaisingEvents = false;
                p.StartInfo.FileName = "iexplore";
                // The path is quoted so that a folder containing spaces reaches the browser as one
                // argument.
                p.StartInfo.Arguments = "\"" + tempFileName + "\"";
                p.Start();
            }
            catch(Exception e)
            {
                Utility.Error(this, "Error in opening document.", e);               

            }
        }

        private void buttonOpen_Click(object sender, System.EventArgs e)
        {
            openDocument();
        }

        private void listBoxDocs_DoubleClick(object sender, System.EventArgs e)
        {
             // Double-clicking empty space opens nothing instead of raising the no-selection
             // warning.
             if(listBoxDocs.SelectedItems.Count != 0)
            openDocument();
           
        }
    }
}
