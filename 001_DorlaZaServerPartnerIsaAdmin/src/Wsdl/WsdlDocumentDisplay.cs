/*
 * Read-only window that shows the text of a WSDL document. The caller stores the text through
 * SetWsdlDocumentContent or the public field, and the Load handler copies it into the rich text
 * box when the form is first shown. A change made after that point is not displayed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl
{
    /// <summary>
    /// Displays the content of a WSDL document.
    /// </summary>
    public class WsdlDocumentDisplay : System.Windows.Forms.Form
    {
        private System.Windows.Forms.RichTextBox WsdlDocument;
        public string wsdlDocumentContent;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public WsdlDocumentDisplay()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WsdlDocumentDisplay));
            this.WsdlDocument = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // WsdlDocument
            // 
            this.WsdlDocument.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WsdlDocument.Location = new System.Drawing.Point(0, 0);
            this.WsdlDocument.Name = "WsdlDocument";
            this.WsdlDocument.ReadOnly = true;
            this.WsdlDocument.ShowSelectionMargin = true;
            this.WsdlDocument.Size = new System.Drawing.Size(680, 469);
            this.WsdlDocument.TabIndex = 0;
            this.WsdlDocument.Text = "richTextBox1";
            this.WsdlDocument.WordWrap = false;
            // 
            // WsdlDocumentDisplay
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(680, 469);
            this.Controls.Add(this.WsdlDocument);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WsdlDocumentDisplay";
            this.Text = "WSDL Document Display";
            this.Load += new System.EventHandler(this.WsdlDocumentDisplay_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Runs once as the form first loads and replaces the designer placeholder text; if no
        /// content was set beforehand, the box is simply cleared.
        /// </summary>
        private void WsdlDocumentDisplay_Load(object sender, System.EventArgs e)
        {
            //Load the content in the text box
            this.WsdlDocument.Text = wsdlDocumentContent;
            
        }

        public void SetWsdlDocumentContent(string content)
        {
            // Only stores the text, which takes effect when the form loads, so call it before Show
            // or ShowDialog.
            wsdlDocumentContent = content;
        }
    }
}
