/*
 * Modal dialog that collects a filter expression and a replace expression, prefilled with "(/.*)?"
 * and "$0". The caller reads the two public text boxes after the dialog closes. OK sets
 * DialogResult.OK only when both trimmed values are non-empty; otherwise it shows an error and
 * focuses the empty field.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using System.IO.Compression;
namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Publishing
{
	public class AdvanceFilterSettings : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox replaceExpression;
		public System.Windows.Forms.TextBox filterExpression;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
        private UtilityLibrary.Wizards.LineFrame lineFrame1;
		private System.Windows.Forms.OpenFileDialog openWSDLFileDlg;

		private System.ComponentModel.Container components = null;

		public AdvanceFilterSettings()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.replaceExpression = new System.Windows.Forms.TextBox();
			this.filterExpression = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.openWSDLFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();

			this.replaceExpression.Location = new System.Drawing.Point(120, 68);
			this.replaceExpression.Name = "replaceExpression";
			this.replaceExpression.Size = new System.Drawing.Size(284, 20);
			this.replaceExpression.TabIndex = 2;
			this.replaceExpression.Text = "$0";
            
			this.filterExpression.Location = new System.Drawing.Point(120, 44);
			this.filterExpression.Name = "filterExpression";
			this.filterExpression.Size = new System.Drawing.Size(284, 20);
			this.filterExpression.TabIndex = 1;
			this.filterExpression.Text = "(/.*)?";
            
			this.label12.Location = new System.Drawing.Point(8, 70);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(108, 16);
			this.label12.TabIndex = 33;
			this.label12.Text = "&Replace Expression:";
			this.label8.Location = new System.Drawing.Point(8, 46);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 16);
			this.label8.TabIndex = 32;
			this.label8.Text = "&Filter Expression:";
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(396, 28);
			this.label1.TabIndex = 36;
			this.label1.Text = "Change the Advance FIlter Settings by setting the regular expressions for following fields:";
            
			this.okBtn.Location = new System.Drawing.Point(240, 112);
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 3;
			this.okBtn.Text = "OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(328, 112);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.TabIndex = 4;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			this.lineFrame1.Location = new System.Drawing.Point(0, 100);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(420, 4);
			this.lineFrame1.TabIndex = 37;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
            
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(412, 145);
			this.Controls.Add(this.lineFrame1);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.replaceExpression);
			this.Controls.Add(this.filterExpression);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label8);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdvanceFilterSettings";
			this.Text = "Advance Filter Settings";
			this.ResumeLayout(false);
		}

		private void okBtn_Click(object sender, System.EventArgs e)
		{
			// After trimming, a field holding only spaces counts as empty and is rejected below.
			string filterExpr = this.filterExpression.Text.Trim();
			string replaceExpr = this.replaceExpression.Text.Trim();
			if(filterExpr.Length == 0)
			{
				Utility.Error(this, "The filter expression is empty or invalid. Please provide a valid filter expression.");
				this.filterExpression.Focus();
				return;
			}
			if(replaceExpr.Length == 0)
			{
				Utility.Error(this, "The replace expression is empty or invalid. Please provide a valid replace expression.");
				this.replaceExpression.Focus();
				return;
			}
			// The trimmed values are written back, so the caller reading the public text boxes
			// gets them without surrounding whitespace.
			this.filterExpression.Text = filterExpr;
			this.replaceExpression.Text = replaceExpr;

			// Setting DialogResult on a modal form closes it, while the early returns above leave
			// it open for correction.
			this.DialogResult = DialogResult.OK;
		}

		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
	}
}
