/*
 * Shows a modal dialog that takes a name, a description and a WSDL source (a local file or a URL),
 * then sends it to the configuration service either as a new library entry or as an upgrade of an
 * existing one. The Next handler validates the input and calls AddWsdl. AddWsdl reads or downloads
 * the bytes and sends them. While the service replies that another referenced file is needed, it
 * asks for each one through AdditionalWsdlFile and sends it under the ongoing import id from the
 * last reply. After a successful send the button turns into OK, and a second press closes the
 * form. In upgrade mode the caller must supply the existing entry's id through SetWsdl before Next
 * is pressed, because wsdlId stays -1 until then.
 */
namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Library
{
    using DorlaZa.Server.Partner.Isa.Admin.Util;
    using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Works as a two-stage page: the first successful Next press sends the WSDL, and the next
    /// press only closes the form.
    /// </summary>
    public class AddNewWsdl2Lib : Form
    {
        private TextBox wsdlDescText;
        private Label label4;
        private TextBox wsdlNameText;
        private Label label5;
        private Button addNewWsdlNextButton;
        private RadioButton wsdlSrcUrlRadio;
        private RadioButton wsdlSrcFileRadio;
        private Button addNewWsdlBrowseUDDIButton;
        private TextBox wsdlSrcUrlText;
        private Button addNewWsdlBrowseButton;
        private TextBox wsdlSrcFileText;
        private OpenFileDialog openFileWsdlSrc;
        private Label msgText;
        /// <summary>
        /// Service proxy taken from Utility.XWConfig at construction; every upload and upgrade in
        /// AddWsdl goes through it.
        /// </summary>
        private XWallConfig config;
        private GroupBox groupBox1;
        private Button btnCancel;
        private int libId;
        /// <summary>
        /// Caption the Next button takes after a successful send, signalling that the next press
        /// closes the dialog.
        /// </summary>
        private string TEXT_OK = "OK";
        /// <summary>
        /// Becomes true after the first successful send; from then on the Next handler only closes
        /// the form, so the same WSDL is never sent twice.
        /// </summary>
        private bool bWsdlAdded = false;
        /// <summary>
        /// Fixed by the constructor; when true, Next calls AddWsdl(true), which sends through
        /// upgradeWsdl, and it skips the name validation and the duplicate-name check.
        /// </summary>
        private bool bUpdate = false;
        /// <summary>
        /// Sent as the entry ID only for an upgrade; a new entry is always sent with -1 instead.
        /// </summary>
        private int wsdlId = -1;
        private string libName = null;
        private Container components = null;

        /// <summary>
        /// InitializeComponent must run first, because the update branch sets read-only on text
        /// boxes it creates. In update mode only the source part of the form stays editable.
        /// </summary>
        public AddNewWsdl2Lib(bool bUpdateMode, int libId, string libName)
        {
            this.InitializeComponent();
            this.libName = libName;
            this.LibId = libId;
            this.config = Utility.XWConfig;
            this.bUpdate = bUpdateMode;
            if (this.bUpdate)
            {
                this.Text = "Upgrade WSDL";
                this.wsdlNameText.ReadOnly = true;
                this.wsdlDescText.ReadOnly = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Starts with File checked and with the URL box and the UDDI button disabled, matching
        /// what wsdlSrcFileRadio_Click sets. Next is the AcceptButton, so Enter sends, and Cancel
        /// is the CancelButton with DialogResult.Cancel, so Escape closes.
        /// </summary>
        private void InitializeComponent()
        {
            this.wsdlDescText = new TextBox();
            this.label4 = new Label();
            this.wsdlNameText = new TextBox();
            this.label5 = new Label();
            this.addNewWsdlNextButton = new Button();
            this.wsdlSrcUrlRadio = new RadioButton();
            this.wsdlSrcFileRadio = new RadioButton();
            this.addNewWsdlBrowseUDDIButton = new Button();
            this.wsdlSrcUrlText = new TextBox();
            this.addNewWsdlBrowseButton = new Button();
            this.wsdlSrcFileText = new TextBox();
            this.openFileWsdlSrc = new OpenFileDialog();
            this.msgText = new Label();
            this.groupBox1 = new GroupBox();
            this.btnCancel = new Button();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.wsdlDescText.Location = new Point(120, 40);
            this.wsdlDescText.Name = "wsdlDescText";
            this.wsdlDescText.Size = new Size(348, 20);
            this.wsdlDescText.TabIndex = 2;
            this.wsdlDescText.Text = "";
            this.label4.Location = new Point(12, 42);
            this.label4.Name = "label4";
            this.label4.Size = new Size(100, 16);
            this.label4.TabIndex = 18;
            this.label4.Text = "WSDL &Description:";
            this.wsdlNameText.Location = new Point(120, 8);
            this.wsdlNameText.Name = "wsdlNameText";
            this.wsdlNameText.Size = new Size(348, 20);
            this.wsdlNameText.TabIndex = 1;
            this.wsdlNameText.Text = "";
            this.label5.Location = new Point(12, 10);
            this.label5.Name = "label5";
            this.label5.Size = new Size(80, 16);
            this.label5.TabIndex = 16;
            this.label5.Text = "WSDL &Name:";
            this.addNewWsdlNextButton.Location = new Point(380, 208);
            this.addNewWsdlNextButton.Name = "addNewWsdlNextButton";
            this.addNewWsdlNextButton.Size = new Size(88, 23);
            this.addNewWsdlNextButton.TabIndex = 9;
            this.addNewWsdlNextButton.Text = "Ne&xt >";
            this.addNewWsdlNextButton.Click += new EventHandler(this.addNewWsdlNextButton_Click);
            this.wsdlSrcUrlRadio.Location = new Point(8, 56);
            this.wsdlSrcUrlRadio.Name = "wsdlSrcUrlRadio";
            this.wsdlSrcUrlRadio.Size = new Size(48, 17);
            this.wsdlSrcUrlRadio.TabIndex = 6;
            this.wsdlSrcUrlRadio.Text = "U&RL";
            this.wsdlSrcUrlRadio.Click += new EventHandler(this.wsdlSrcUrlRadio_Click);
            this.wsdlSrcUrlRadio.CheckedChanged += new EventHandler(this.wsdlSrcUrlRadio_CheckedChanged);
            this.wsdlSrcFileRadio.Checked = true;
            this.wsdlSrcFileRadio.Location = new Point(8, 24);
            this.wsdlSrcFileRadio.Name = "wsdlSrcFileRadio";
            this.wsdlSrcFileRadio.Size = new Size(48, 17);
            this.wsdlSrcFileRadio.TabIndex = 3;
            this.wsdlSrcFileRadio.TabStop = true;
            this.wsdlSrcFileRadio.Text = "&File";
            this.wsdlSrcFileRadio.Click += new EventHandler(this.wsdlSrcFileRadio_Click);
            this.wsdlSrcFileRadio.CheckedChanged += new EventHandler(this.wsdlSrcFileRadio_CheckedChanged);
            this.addNewWsdlBrowseUDDIButton.Enabled = false;
            this.addNewWsdlBrowseUDDIButton.Location = new Point(352, 53);
            this.addNewWsdlBrowseUDDIButton.Name = "addNewWsdlBrowseUDDIButton";
            this.addNewWsdlBrowseUDDIButton.Size = new Size(96, 23);
            this.addNewWsdlBrowseUDDIButton.TabIndex = 8;
            this.addNewWsdlBrowseUDDIButton.Text = "Browse &UDDI...";
            this.addNewWsdlBrowseUDDIButton.Click += new EventHandler(this.addNewWsdlBrowseUDDIButton_Click);
            this.wsdlSrcUrlText.Enabled = false;
            this.wsdlSrcUrlText.Location = new Point(64, 54);
            this.wsdlSrcUrlText.Name = "wsdlSrcUrlText";
            this.wsdlSrcUrlText.Size = new Size(280, 20);
            this.wsdlSrcUrlText.TabIndex = 7;
            this.wsdlSrcUrlText.Text = "";
            this.addNewWsdlBrowseButton.Location = new Point(352, 21);
            this.addNewWsdlBrowseButton.Name = "addNewWsdlBrowseButton";
            this.addNewWsdlBrowseButton.Size = new Size(96, 23);
            this.addNewWsdlBrowseButton.TabIndex = 5;
            this.addNewWsdlBrowseButton.Text = "&Browse...";
            this.addNewWsdlBrowseButton.Click += new EventHandler(this.addNewWsdlBrowseButton_Click);
            this.wsdlSrcFileText.Location = new Point(64, 22);
            this.wsdlSrcFileText.Name = "wsdlSrcFileText";
            this.wsdlSrcFileText.Size = new Size(280, 20);
            this.wsdlSrcFileText.TabIndex = 4;
            this.wsdlSrcFileText.Text = "";
            this.msgText.ForeColor = SystemColors.ActiveCaption;
            this.msgText.Location = new Point(12, 172);
            this.msgText.Name = "msgText";
            this.msgText.Size = new Size(460, 28);
            this.msgText.TabIndex = 34;
            this.groupBox1.Controls.Add(this.wsdlSrcUrlText);
            this.groupBox1.Controls.Add(this.addNewWsdlBrowseUDDIButton);
            this.groupBox1.Controls.Add(this.addNewWsdlBrowseButton);
            this.groupBox1.Controls.Add(this.wsdlSrcFileRadio);
            this.groupBox1.Controls.Add(this.wsdlSrcFileText);
            this.groupBox1.Controls.Add(this.wsdlSrcUrlRadio);
            this.groupBox1.Location = new Point(12, 76);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(456, 84);
            this.groupBox1.TabIndex = 36;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "WSDL Source";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(296, 208);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 37;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.button1_Click);
            base.AcceptButton = this.addNewWsdlNextButton;
            this.AutoScaleBaseSize = new Size(5, 13);
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(478, 239);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.msgText);
            base.Controls.Add(this.wsdlDescText);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.wsdlNameText);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.addNewWsdlNextButton);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "AddNewWsdl2Lib";
            base.ShowInTaskbar = false;
            this.Text = "Add new WSDL to library";
            base.Load += new EventHandler(this.AddNewWsdl2Lib_Load);
            this.groupBox1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The ShowDialog result is not tested, so the text box takes whatever FileName holds once
        /// the dialog closes.
        /// </summary>
        private void addNewWsdlBrowseButton_Click(object sender, EventArgs e)
        {
            this.openFileWsdlSrc.ShowDialog(this);
            this.wsdlSrcFileText.Text = this.openFileWsdlSrc.FileName;
        }

        /// <summary>
        /// Returns true only when the first part and every extra part the service asks for were
        /// accepted. Each failure shows its own message, restores the cursor and returns false, so
        /// the caller needs no error handling of its own.
        /// </summary>
        private bool AddWsdl(bool bUpgrade)
        {
            // Every return path below resets the cursor to Default, so a new exit must do the
            // same.
            Cursor.Current = Cursors.WaitCursor;
            if (this.wsdlSrcFileRadio.Checked)
            {
                string selectedPath = this.wsdlSrcFileText.Text.Trim();
                if (selectedPath.Length == 0)
                {
                    Utility.Error(this, "The local file location is empty or invalid. Please provide a valid local file location.");
                    this.wsdlSrcFileText.Focus();
                    Cursor.Current = Cursors.Default;
                    return false;
                }
                // ID -1 marks a new entry. ongoingImportID -1 marks the first part of an import;
                // later parts carry the id the service returns.
                IsaWsdlEgg egg = new IsaWsdlEgg();
                if (!bUpgrade)
                {
                    egg.ID = -1;
                }
                else
                {
                    egg.ID = this.wsdlId;
                }
                egg.ongoingImportID = -1;
                egg.targetLibraryID = this.LibId;
                egg.name = this.wsdlNameText.Text.Trim();
                egg.description = this.wsdlDescText.Text.Trim();
                // Returns the file bytes and fills sourceName through the out argument; null means
                // the read failed.
                egg.source = Utility.ReadFileBytes(selectedPath, out egg.sourceName);
                if (egg.source == null)
                {
                    Utility.Error(this, "Unable to download source.");
                    Cursor.Current = Cursors.Default;
                    return false;
                }
                IsaWsdlReturn wsdlAck = null;
                if (bUpgrade)
                {
                    try
                    {
                        wsdlAck = this.config.upgradeWsdl(egg);
                    }
                    catch (Exception exception)
                    {
                        Utility.Error(this, "Update operation could not be completed.\n" + exception.Message);
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                }
                else
                {
                    try
                    {
                        wsdlAck = this.config.uploadWsdl(egg);
                    }
                    catch (Exception exception2)
                    {
                        Utility.Error(this, "WSDL could not be added.\n" + exception2.Message);
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                }
                // A non-zero errorCode picks the message text from ConfigErrorMessages, and reason
                // is shown as the detail; 0 means accepted.
                if (wsdlAck.error.errorCode != 0)
                {
                    Utility.Error(this, Constant.Message.ConfigErrorMessages[wsdlAck.error.errorCode], wsdlAck.error.reason);
                    Cursor.Current = Cursors.Default;
                    return false;
                }
                // more means the service needs another file, named in requiredName. Each extra
                // part goes through uploadWsdl, even during an upgrade, with ID -1 and the reply's
                // ongoingID tying it to the same import. The loop ends when a reply has more set
                // to false.
                while (wsdlAck.more)
                {
                    AdditionalWsdlFile file = new AdditionalWsdlFile();
                    file.Text = file.Text + " (" + wsdlAck.requiredName + ")";
                    file.wsdlName.Text = wsdlAck.requiredName;
                    // Declining the prompt ends the whole dialog, not just this step, because a
                    // partly imported WSDL cannot be finished without the file.
                    if (file.ShowDialog(this) != DialogResult.OK)
                    {
                        file.Dispose();
                        Utility.Fatal(this, "You have not provided the required information. This process cannot complete.");
                        base.Close();
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                    egg.ID = -1;
                    egg.ongoingImportID = wsdlAck.ongoingID;
                    egg.targetLibraryID = this.LibId;
                    egg.name = this.wsdlNameText.Text;
                    egg.description = this.wsdlDescText.Text.Trim();
                    egg.sourceName = file.SourceName;
                    egg.source = file.FileBytes;
                    file.Dispose();
                    if (egg.source == null)
                    {
                        Utility.Error(this, "Unable to download source.");
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                    try
                    {
                        wsdlAck = this.config.uploadWsdl(egg);
                    }
                    catch (Exception exception3)
                    {
                        Utility.Error(this, "WSDL could not be added.", exception3.Message);
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                    if (wsdlAck.error.errorCode != 0)
                    {
                        Utility.Error(this, Constant.Message.ConfigErrorMessages[wsdlAck.error.errorCode], wsdlAck.error.reason);
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                }
            }
            else if (this.wsdlSrcUrlRadio.Checked)
            {
                string url = this.wsdlSrcUrlText.Text.Trim();
                if (url.Length == 0)
                {
                    Utility.Error(this, "The URL location is empty or invalid. Please provide a valid URL location.");
                    this.wsdlSrcUrlText.Focus();
                    Cursor.Current = Cursors.Default;
                    return false;
                }
                // Writes the trimmed address back so the box shows exactly what was downloaded.
                this.wsdlSrcUrlText.Text = url;
                IsaWsdlEgg egg2 = new IsaWsdlEgg();
                egg2.ID = bUpgrade ? this.wsdlId : -1;
                egg2.ongoingImportID = -1;
                egg2.targetLibraryID = this.LibId;
                egg2.name = this.wsdlNameText.Text;
                egg2.description = this.wsdlDescText.Text.Trim();
                try
                {
                    // A null result returns false without a message here. A thrown exception is
                    // shown with its detail, and focus goes back to the address box so it can be
                    // corrected.
                    egg2.source = Utility.DownloadFileBytes(url, out egg2.sourceName);
                    if (egg2.source == null)
                    {
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                }
                catch (Exception exception4)
                {
                    Utility.Error(this, "The file from requested URL cannot be downloaded.", exception4.Message);
                    this.wsdlSrcUrlText.Focus();
                    Cursor.Current = Cursors.Default;
                    return false;
                }
                IsaWsdlReturn wsdlAck2 = null;
                try
                {
                    // Like the file branch, the address branch sends an upgrade when the upgrade
                    // flag is set and a new entry otherwise.
                    wsdlAck2 = bUpgrade ? this.config.upgradeWsdl(egg2) : this.config.uploadWsdl(egg2);
                }
                catch (Exception exception5)
                {
                    Utility.Error(this, "WSDL could not be added.\n" + exception5.Message);
                    Cursor.Current = Cursors.Default;
                    return false;
                }
                if (wsdlAck2.error.errorCode != 0)
                {
                    Utility.Error(this, Constant.Message.ConfigErrorMessages[wsdlAck2.error.errorCode], wsdlAck2.error.reason);
                    Cursor.Current = Cursors.Default;
                    return false;
                }
                // Same continuation loop as the file branch: each further required file is asked
                // for and appended to the import through ongoingID.
                while (wsdlAck2.more)
                {
                    AdditionalWsdlFile file2 = new AdditionalWsdlFile();
                    file2.Text = file2.Text + " (" + wsdlAck2.requiredName + ")";
                    file2.wsdlName.Text = wsdlAck2.requiredName;
                    if (file2.ShowDialog(this) != DialogResult.OK)
                    {
                        file2.Dispose();
                        Utility.Fatal(this, "You have not provided the required information. The wizard cannot continue.");
                        base.Close();
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                    egg2.ID = -1;
                    egg2.ongoingImportID = wsdlAck2.ongoingID;
                    egg2.targetLibraryID = this.LibId;
                    egg2.name = this.wsdlNameText.Text;
                    egg2.description = this.wsdlDescText.Text.Trim();
                    egg2.sourceName = file2.SourceName;
                    egg2.source = file2.FileBytes;
                    file2.Dispose();
                    if (egg2.source == null)
                    {
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                    try
                    {
                        wsdlAck2 = this.config.uploadWsdl(egg2);
                    }
                    catch (Exception exception6)
                    {
                        Utility.Error(this, "WSDL could not be added.\n" + exception6.Message);
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                    if (wsdlAck2.error.errorCode != 0)
                    {
                        Utility.Error(this, Constant.Message.ConfigErrorMessages[wsdlAck2.error.errorCode], wsdlAck2.error.reason);
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                }
            }
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Handles three stages: close after an earlier success, send an upgrade, or validate and
        /// send a new entry.
        /// </summary>
        private void addNewWsdlNextButton_Click(object sender, EventArgs e)
        {
            if (this.bWsdlAdded)
            {
                base.Close();
            }
            else if (this.bUpdate)
            {
                if (!this.AddWsdl(true))
                {
                    return;
                }
                this.msgText.Text = "WSDL UPDATED successfully. Press OK to return.";
            }
            else
            {
                // Only a new entry is checked. ValidName judges the name box, then the trimmed
                // name is compared with every entry in the target library using ordinal,
                // case-sensitive equality. For example, "Orders" blocks "Orders" but not "orders".
                if (!Utility.ValidName(this.wsdlNameText))
                {
                    return;
                }
                // Fetches the library from the service on every press, so entries added since the
                // dialog opened are also caught.
                foreach (IsaWsdlInLibraryItem item in Utility.XWConfig.getWsdlLibrary(this.libId).wsdls)
                {
                    if (item.name == this.wsdlNameText.Text.Trim())
                    {
                        this.msgText.Text = "A WSDL with this name already exits. Please specify a different name.";
                        this.wsdlNameText.Focus();
                        this.wsdlNameText.SelectAll();
                        return;
                    }
                }
                if (!this.AddWsdl(false))
                {
                    return;
                }
                this.msgText.Text = "New WSDL added successfully. Press OK to return.";
            }
            if (this.bWsdlAdded)
            {
                return;
            }
            // Locks the inputs so the shown success message matches what was sent. Cancel stays
            // enabled, and Next now closes the form.
            this.bWsdlAdded = true;
            this.addNewWsdlNextButton.Text = TEXT_OK;
            this.wsdlDescText.Enabled = false;
            this.wsdlNameText.Enabled = false;
            this.addNewWsdlBrowseButton.Enabled = false;
            this.addNewWsdlBrowseUDDIButton.Enabled = false;
            this.wsdlSrcFileRadio.Enabled = false;
            this.wsdlSrcUrlRadio.Enabled = false;
        }

        /// <summary>
        /// Only makes the name and description read-only; whether Next uploads or upgrades stays as
        /// the constructor set it.
        /// </summary>
        public void SetUpdateMode(bool bUpdate)
        {
            if (bUpdate)
            {
                this.wsdlNameText.ReadOnly = true;
                this.wsdlDescText.ReadOnly = true;
            }
        }

        /// <summary>
        /// Call before the dialog is shown. wId becomes the entry ID for an upgrade, and the name
        /// and description boxes are prefilled with the existing values.
        /// </summary>
        public void SetWsdl(int wId, string wName, string wDesc)
        {
            this.wsdlId = wId;
            this.wsdlNameText.Text = wName;
            this.wsdlDescText.Text = wDesc;
        }

        /// <summary>
        /// Enables only the file controls. This runs on Click, not on CheckedChanged, so setting
        /// Checked in code does not switch the controls.
        /// </summary>
        private void wsdlSrcFileRadio_Click(object sender, EventArgs e)
        {
            this.wsdlSrcFileText.Enabled = true;
            this.addNewWsdlBrowseButton.Enabled = true;
            this.addNewWsdlBrowseUDDIButton.Enabled = false;
            this.wsdlSrcUrlText.Enabled = false;
        }

        /// <summary>
        /// Enables the address box and UDDI search and disables the file controls; like the file
        /// handler, it reacts only to a user click.
        /// </summary>
        private void wsdlSrcUrlRadio_Click(object sender, EventArgs e)
        {
            this.wsdlSrcUrlText.Enabled = true;
            this.addNewWsdlBrowseUDDIButton.Enabled = true;
            this.addNewWsdlBrowseButton.Enabled = false;
            this.wsdlSrcFileText.Enabled = false;
        }

        private void AddNewWsdl2Lib_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only an OK result copies the chosen address into the URL box. The search dialog is
        /// disposed either way.
        /// </summary>
        private void addNewWsdlBrowseUDDIButton_Click(object sender, EventArgs e)
        {
            SearchUddi uddi = new SearchUddi();
            if (uddi.ShowDialog(this) == DialogResult.OK)
            {
                this.wsdlSrcUrlText.Text = uddi.WsdlUrl;
                this.wsdlSrcUrlText.SelectAll();
            }
            uddi.Dispose();
        }

        private void wsdlSrcFileRadio_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void wsdlSrcUrlRadio_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closes the form; the button's DialogResult.Cancel makes the caller see a cancel.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Target library for every sent part; the duplicate-name check reads the same value
        /// through the libId field.
        /// </summary>
        public int LibId
        {
            get
            {
                return this.libId;
            }
            set
            {
                this.libId = value;
            }
        }
    }
}
