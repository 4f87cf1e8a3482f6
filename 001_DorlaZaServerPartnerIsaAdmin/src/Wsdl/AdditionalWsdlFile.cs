/*
 * A modal dialog that obtains one WSDL document from a local file or a URL, which can be filled in
 * through a UDDI search dialog. When the dialog is built with the library option, the source can
 * instead be a WSDL library picked in another dialog. Three radio buttons choose the source, and
 * their CheckedChanged handlers enable only the matching text box and button. On OK, okBtn_Click
 * checks the chosen source, stores the bytes and source name, or only the name for a library, and
 * then closes the form. Callers read FileBytes, SourceName, LibrarySelected and LibraryEgg after
 * ShowDialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DorlaZa.Server.Partner.Isa.Admin.Wsdl.Publishing;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl
{
	/// <summary>
	/// Summary description for AdditionalWSDLFile.
	/// </summary>
	public class AdditionalWsdlFile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton urlLocation;
		private System.Windows.Forms.Button uddiBrowse;
		private System.Windows.Forms.TextBox wsdlUrlLocation;
		private System.Windows.Forms.RadioButton localLocation;
		private System.Windows.Forms.Button localBrowse;
		private System.Windows.Forms.TextBox wsdlLocalLocation;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.OpenFileDialog openWSDLFileDlg;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox wsdlName;
		private System.Windows.Forms.TextBox wsdlLibrary;
		private System.Windows.Forms.Button librarySelect;
		private System.Windows.Forms.RadioButton library;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Filled through the out parameter of the read or download helper, or with the chosen
		/// library's name.
		/// </summary>
		private string sourceName;
		/// <summary>
		/// Built by librarySelect_Click from the library dialog's selection and set back to null
		/// when that dialog is cancelled.
		/// </summary>
		private IsaWsdlLibraryEgg wsdlLibraryEgg = null;
		/// <summary>
		/// Stays null when the library source is chosen, because that path reads no file.
		/// </summary>
		private byte[] bytes = null;

		public AdditionalWsdlFile()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The library row sits at y 172–192, where the separator and buttons are drawn. The form
		/// therefore grows by 50 px and those three controls move down by the same 50, so OK ends
		/// at y 236. The prompt and name labels are hidden in this mode.
		/// </summary>
		public AdditionalWsdlFile( bool selectLibraryOption )
		{
			InitializeComponent();
			if( selectLibraryOption )
			{
                Size = new System.Drawing.Size(Size.Width, Size.Height + 50);
				okBtn.Location = new Point( okBtn.Location.X, okBtn.Location.Y + 50 );
				cancelBtn.Location = new Point( cancelBtn.Location.X, cancelBtn.Location.Y + 50 );
				lineFrame1.Location = new Point( lineFrame1.Location.X, lineFrame1.Location.Y + 50 );
				library.Visible = true;
				wsdlLibrary.Visible = true;
				librarySelect.Visible = true;
				label1.Visible = false;
				label2.Visible = false;
				wsdlName.Visible = false;
			}
		}

		/// <summary>
		/// Null until OK succeeds with a file or URL source.
		/// </summary>
		public byte[] FileBytes
		{
			get
			{
				return bytes;
			}
		}

		public string SourceName
		{
			get
			{
				return sourceName;
			}
		}

		public bool LibrarySelected
		{
			get
			{
				return library.Checked;
			}
		}

		public IsaWsdlLibraryEgg LibraryEgg
		{
			get
			{
				return wsdlLibraryEgg;
			}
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
            this.urlLocation = new System.Windows.Forms.RadioButton();
            this.uddiBrowse = new System.Windows.Forms.Button();
            this.wsdlUrlLocation = new System.Windows.Forms.TextBox();
            this.localLocation = new System.Windows.Forms.RadioButton();
            this.localBrowse = new System.Windows.Forms.Button();
            this.wsdlLocalLocation = new System.Windows.Forms.TextBox();
            this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.openWSDLFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.label2 = new System.Windows.Forms.Label();
            this.wsdlName = new System.Windows.Forms.TextBox();
            this.wsdlLibrary = new System.Windows.Forms.TextBox();
            this.librarySelect = new System.Windows.Forms.Button();
            this.library = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // urlLocation
            // 
            this.urlLocation.Location = new System.Drawing.Point(8, 116);
            this.urlLocation.Name = "urlLocation";
            this.urlLocation.Size = new System.Drawing.Size(242, 17);
            this.urlLocation.TabIndex = 4;
            this.urlLocation.Text = "U&RL of WSDL file:";
            this.urlLocation.CheckedChanged += new System.EventHandler(this.urlLocation_CheckedChanged);
            // 
            // uddiBrowse
            // 
            this.uddiBrowse.Enabled = false;
            this.uddiBrowse.Location = new System.Drawing.Point(344, 140);
            this.uddiBrowse.Name = "uddiBrowse";
            this.uddiBrowse.TabIndex = 6;
            this.uddiBrowse.Text = "&UDDI...";
            this.uddiBrowse.Click += new System.EventHandler(this.uddiBrowse_Click);
            // 
            // wsdlUrlLocation
            // 
            this.wsdlUrlLocation.Enabled = false;
            this.wsdlUrlLocation.Location = new System.Drawing.Point(24, 140);
            this.wsdlUrlLocation.Name = "wsdlUrlLocation";
            this.wsdlUrlLocation.Size = new System.Drawing.Size(301, 20);
            this.wsdlUrlLocation.TabIndex = 5;
            this.wsdlUrlLocation.Text = "";
            // 
            // localLocation
            // 
            this.localLocation.Checked = true;
            this.localLocation.Location = new System.Drawing.Point(8, 60);
            this.localLocation.Name = "localLocation";
            this.localLocation.Size = new System.Drawing.Size(242, 17);
            this.localLocation.TabIndex = 1;
            this.localLocation.TabStop = true;
            this.localLocation.Text = "Location of &WSDL file:";
            this.localLocation.CheckedChanged += new System.EventHandler(this.localLocation_CheckedChanged);
            // 
            // localBrowse
            // 
            this.localBrowse.Location = new System.Drawing.Point(344, 80);
            this.localBrowse.Name = "localBrowse";
            this.localBrowse.TabIndex = 3;
            this.localBrowse.Text = "&Browse...";
            this.localBrowse.Click += new System.EventHandler(this.localBrowse_Click);
            // 
            // wsdlLocalLocation
            // 
            this.wsdlLocalLocation.Location = new System.Drawing.Point(24, 80);
            this.wsdlLocalLocation.Name = "wsdlLocalLocation";
            this.wsdlLocalLocation.Size = new System.Drawing.Size(301, 20);
            this.wsdlLocalLocation.TabIndex = 2;
            this.wsdlLocalLocation.Text = "";
            // 
            // lineFrame1
            // 
            this.lineFrame1.Location = new System.Drawing.Point(0, 174);
            this.lineFrame1.Name = "lineFrame1";
            this.lineFrame1.Size = new System.Drawing.Size(436, 4);
            this.lineFrame1.TabIndex = 38;
            this.lineFrame1.TabStop = false;
            this.lineFrame1.Text = "lineFrame1";
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(344, 186);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.TabIndex = 10;
            this.cancelBtn.Text = "Cancel";
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(256, 186);
            this.okBtn.Name = "okBtn";
            this.okBtn.TabIndex = 9;
            this.okBtn.Text = "OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(412, 20);
            this.label1.TabIndex = 41;
            this.label1.Text = "Please provide additional WSDL file to complete this step:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 16);
            this.label2.TabIndex = 42;
            this.label2.Text = "WSDL Name:";
            // 
            // wsdlName
            // 
            this.wsdlName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.wsdlName.Location = new System.Drawing.Point(88, 32);
            this.wsdlName.Name = "wsdlName";
            this.wsdlName.ReadOnly = true;
            this.wsdlName.Size = new System.Drawing.Size(332, 20);
            this.wsdlName.TabIndex = 43;
            this.wsdlName.Text = "";
            // 
            // wsdlLibrary
            // 
            this.wsdlLibrary.Enabled = false;
            this.wsdlLibrary.Location = new System.Drawing.Point(28, 192);
            this.wsdlLibrary.Name = "wsdlLibrary";
            this.wsdlLibrary.ReadOnly = true;
            this.wsdlLibrary.Size = new System.Drawing.Size(301, 20);
            this.wsdlLibrary.TabIndex = 45;
            this.wsdlLibrary.Text = "";
            this.wsdlLibrary.Visible = false;
            // 
            // librarySelect
            // 
            this.librarySelect.Enabled = false;
            this.librarySelect.Location = new System.Drawing.Point(344, 192);
            this.librarySelect.Name = "librarySelect";
            this.librarySelect.TabIndex = 8;
            this.librarySelect.Text = "&Select...";
            this.librarySelect.Visible = false;
            this.librarySelect.Click += new System.EventHandler(this.librarySelect_Click);
            // 
            // library
            // 
            this.library.Location = new System.Drawing.Point(12, 172);
            this.library.Name = "library";
            this.library.Size = new System.Drawing.Size(104, 19);
            this.library.TabIndex = 7;
            this.library.Text = "WSDL &Library:";
            this.library.Visible = false;
            this.library.CheckedChanged += new System.EventHandler(this.library_CheckedChanged);
            // 
            // AdditionalWsdlFile
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(428, 227);
            this.Controls.Add(this.wsdlLibrary);
            this.Controls.Add(this.wsdlName);
            this.Controls.Add(this.wsdlUrlLocation);
            this.Controls.Add(this.wsdlLocalLocation);
            this.Controls.Add(this.librarySelect);
            this.Controls.Add(this.library);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.lineFrame1);
            this.Controls.Add(this.urlLocation);
            this.Controls.Add(this.uddiBrowse);
            this.Controls.Add(this.localLocation);
            this.Controls.Add(this.localBrowse);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdditionalWSDLFile";
            this.ShowInTaskbar = false;
            this.Text = "Additional WSDL Required";
            this.ResumeLayout(false);

        }
		#endregion

		private void localBrowse_Click(object sender, System.EventArgs e)
		{
			if( openWSDLFileDlg.ShowDialog( this ) == DialogResult.OK ) 
				wsdlLocalLocation.Text = openWSDLFileDlg.FileName;
		}

		private void uddiBrowse_Click(object sender, System.EventArgs e)
		{
			Util.SearchUddi sUddiDlg = new Util.SearchUddi();
			// The search dialog is disposed explicitly after use, whatever result it returned.
			if( sUddiDlg.ShowDialog( this ) == DialogResult.OK ) 
			{
				wsdlUrlLocation.Text = sUddiDlg.WsdlUrl;
				wsdlUrlLocation.SelectAll();
			}
			sUddiDlg.Dispose();
		}

		private void okBtn_Click(object sender, System.EventArgs e)
		{
			// The wait cursor is set by hand, so every early return below puts back the default
			// cursor itself.
			Cursor.Current = Cursors.WaitCursor;

			if( localLocation.Checked )
			{
				string localBaseFile = wsdlLocalLocation.Text.Trim();
				if( localBaseFile.Length == 0 )
				{
					Util.Utility.Error( this, "The local file location is empty or invalid. Please provide a valid local file location.");
					wsdlLocalLocation.Focus();
					Cursor.Current = Cursors.Default;
					return;
				}

				wsdlLocalLocation.Text = localBaseFile;
				bytes = Util.Utility.ReadFileBytes(localBaseFile, out sourceName);
			}
			else if( urlLocation.Checked )
			{
				string remoteBaseFile = wsdlUrlLocation.Text.Trim();
				if( remoteBaseFile.Length == 0 )
				{
					Util.Utility.Error( this, "The URL location is empty or invalid. Please provide a valid URL location.");
					wsdlUrlLocation.Focus();
					Cursor.Current = Cursors.Default;
					return;
				}

				wsdlUrlLocation.Text = remoteBaseFile;

				try
				{
					// A failed download shows the exception message and returns, so the dialog
					// stays open for another try.
					bytes = Util.Utility.DownloadFileBytes( remoteBaseFile, out sourceName );
				}
				catch( Exception ex )
				{
					Util.Utility.Error(this, "The file from requested URL cannot be downloaded.", ex.Message);
					wsdlUrlLocation.Focus();
					Cursor.Current = Cursors.Default;
					return;
				}
			}
			else if( library.Checked )
			{
				// Both checks are needed because cancelling the library dialog clears the egg but
				// leaves the old name in the text box.
				if( wsdlLibrary.Text.Length == 0 || wsdlLibraryEgg == null )
				{
					Util.Utility.Error( this, "Select a WSDL Library to associate with this policy." );
					Cursor.Current = Cursors.Default;
					return;
				} 
				else
					sourceName = wsdlLibrary.Text;
			}

			Cursor.Current = Cursors.Default;

			// okBtn has no DialogResult of its own, so the form closes only here, after the checks
			// pass.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Unchecking a radio button also raises CheckedChanged. Each handler therefore acts only
		/// for the button that became checked, so the toggles run once per switch.
		/// </summary>
		private void localLocation_CheckedChanged(object sender, System.EventArgs e)
		{
			if( localLocation.Checked )
			{
				wsdlLocalLocation.Enabled = true;
				localBrowse.Enabled = true;

				wsdlUrlLocation.Enabled = false;
				uddiBrowse.Enabled = false;

				wsdlLibrary.Enabled = false;
				librarySelect.Enabled = false;
			}
		}

		private void urlLocation_CheckedChanged(object sender, System.EventArgs e)
		{
			if( urlLocation.Checked )
			{
				wsdlLocalLocation.Enabled = false;
				localBrowse.Enabled = false;

				wsdlUrlLocation.Enabled = true;
				uddiBrowse.Enabled = true;

				wsdlLibrary.Enabled = false;
				librarySelect.Enabled = false;
			}
		}

		private void library_CheckedChanged(object sender, System.EventArgs e)
		{
			if( library.Checked )
			{
				wsdlLocalLocation.Enabled = false;
				localBrowse.Enabled = false;

				wsdlUrlLocation.Enabled = false;
				uddiBrowse.Enabled = false;

				wsdlLibrary.Enabled = true;
				librarySelect.Enabled = true;
			}
		}

		private void librarySelect_Click(object sender, System.EventArgs e)
		{
			SelectLibrary sLDlg = new SelectLibrary();
			if( sLDlg.ShowDialog( this ) == DialogResult.OK )
			{
				// The egg copies the library's ID, name and description, plus the operation IDs
				// and namespace chosen in the dialog.
				wsdlLibrary.Text = sLDlg.WSDLLibrary.name;

				wsdlLibraryEgg = new IsaWsdlLibraryEgg();
				wsdlLibraryEgg.libraryID = sLDlg.WSDLLibrary.ID;
				wsdlLibraryEgg.name = sLDlg.WSDLLibrary.name;
				wsdlLibraryEgg.description = sLDlg.WSDLLibrary.description;
				wsdlLibraryEgg.operationIDs = sLDlg.OperationIDs;
				wsdlLibraryEgg.@namespace = sLDlg.Namespace;
			}
			else
				wsdlLibraryEgg = null;
			sLDlg.Dispose();
		}
	}
}
