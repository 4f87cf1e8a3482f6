/*
 * Modal dialog showing one WSI validation result. The constructor stores the IsaWsiResultDetail
 * and builds the controls, then Init copies its description, file name, line number and message
 * into labels and a read-only text box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using UtilityLibrary.Wizards;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Wsi
{
	public class WsiValidationDetail : System.Windows.Forms.Form
	{
		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label textDescription;
		private UtilityLibrary.Wizards.LineFrame lineFrame3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label textLineNum;
		private UtilityLibrary.Wizards.LineFrame lineFrame5;
		private System.Windows.Forms.Label textFileName;
		private System.Windows.Forms.TextBox textDetail;
		private System.Windows.Forms.Button buttonOK;
		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsiResultDetail detail = null;

		private System.ComponentModel.Container components = null;

		public WsiValidationDetail(DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsiResultDetail resultDetail)
		{
			// Stored before InitializeComponent but read only in Init, which must run after the
			// controls exist; a null detail throws there.
			this.detail = resultDetail;
			InitializeComponent();
			Init();
		}

		private void Init() {
			textDescription.Text = this.detail.description;
			textFileName.Text = this.detail.filename;
			// The line field is formatted with ToString, while the other three fields are assigned
			// directly as text.
			textLineNum.Text = this.detail.line.ToString();
			textDetail.Text = this.detail.message;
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
			this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
			this.label1 = new System.Windows.Forms.Label();
			this.textDescription = new System.Windows.Forms.Label();
			this.lineFrame3 = new UtilityLibrary.Wizards.LineFrame();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.textFileName = new System.Windows.Forms.Label();
			this.textLineNum = new System.Windows.Forms.Label();
			this.lineFrame5 = new UtilityLibrary.Wizards.LineFrame();
			this.textDetail = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lineFrame2
			// 
			this.lineFrame2.Location = new System.Drawing.Point(0, 28);
			this.lineFrame2.Name = "lineFrame2";
			this.lineFrame2.Size = new System.Drawing.Size(488, 4);
			this.lineFrame2.TabIndex = 5;
			this.lineFrame2.TabStop = false;
			this.lineFrame2.Text = "lineFrame2";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(12, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "&Description of Failure:";
			// 
			// textDescription
			// 
			this.textDescription.BackColor = System.Drawing.SystemColors.Control;
			this.textDescription.Location = new System.Drawing.Point(12, 36);
			this.textDescription.Name = "textDescription";
			this.textDescription.Size = new System.Drawing.Size(468, 44);
			this.textDescription.TabIndex = 6;
			// 
			// lineFrame3
			// 
			this.lineFrame3.Location = new System.Drawing.Point(0, 116);
			this.lineFrame3.Name = "lineFrame3";
			this.lineFrame3.Size = new System.Drawing.Size(492, 4);
			this.lineFrame3.TabIndex = 9;
			this.lineFrame3.TabStop = false;
			this.lineFrame3.Text = "lineFrame3";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(12, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 7;
			this.label2.Text = "Detail:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 124);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "File &Name:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(12, 148);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 16);
			this.label5.TabIndex = 14;
			this.label5.Text = "&Line Number:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(12, 172);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(86, 16);
			this.label6.TabIndex = 16;
			this.label6.Text = "Detail &Message:";
			// 
			// textFileName
			// 
			this.textFileName.BackColor = System.Drawing.SystemColors.Control;
			this.textFileName.Location = new System.Drawing.Point(96, 124);
			this.textFileName.Name = "textFileName";
			this.textFileName.Size = new System.Drawing.Size(384, 16);
			this.textFileName.TabIndex = 11;
			// 
			// textLineNum
			// 
			this.textLineNum.BackColor = System.Drawing.SystemColors.Control;
			this.textLineNum.Location = new System.Drawing.Point(96, 148);
			this.textLineNum.Name = "textLineNum";
			this.textLineNum.Size = new System.Drawing.Size(384, 16);
			this.textLineNum.TabIndex = 15;
			// 
			// lineFrame5
			// 
			this.lineFrame5.Location = new System.Drawing.Point(0, 356);
			this.lineFrame5.Name = "lineFrame5";
			this.lineFrame5.Size = new System.Drawing.Size(492, 4);
			this.lineFrame5.TabIndex = 18;
			this.lineFrame5.TabStop = false;
			this.lineFrame5.Text = "lineFrame5";
			// 
			// textDetail
			// 
			this.textDetail.BackColor = System.Drawing.SystemColors.Window;
			this.textDetail.Location = new System.Drawing.Point(96, 172);
			this.textDetail.Multiline = true;
			this.textDetail.Name = "textDetail";
			this.textDetail.ReadOnly = true;
			this.textDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textDetail.Size = new System.Drawing.Size(384, 176);
			this.textDetail.TabIndex = 17;
			this.textDetail.Text = "";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonOK.Location = new System.Drawing.Point(404, 366);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 21;
			this.buttonOK.Text = "Close";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// WsiValidationDetail
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(488, 395);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textDetail);
			this.Controls.Add(this.lineFrame5);
			this.Controls.Add(this.textLineNum);
			this.Controls.Add(this.textFileName);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lineFrame3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textDescription);
			this.Controls.Add(this.lineFrame2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WsiValidationDetail";
			this.ShowInTaskbar = false;
			this.Text = "WSI Validation Detail";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Close is both AcceptButton and CancelButton and has DialogResult Cancel, so Enter, Esc
		/// and a click all end the dialog the same way.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e) {
			this.Close();
		}
	}
}
