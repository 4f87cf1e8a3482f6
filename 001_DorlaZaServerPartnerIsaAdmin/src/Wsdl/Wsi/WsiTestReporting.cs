using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DorlaZa.Server.Partner.Isa.Admin.Util;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Wsi
{
	/// <summary>
	/// Runs the WSI Basic Profile validation of one WSDL policy and lists its results; the detail
	/// of a result opens in WsiValidationDetail.
	/// </summary>
	public class WsiTestReporting : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label ResultLabel;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;
		private System.Windows.Forms.DataGrid WsiResultGrid;
		private UtilityLibrary.Wizards.LineFrame lineFrame2;
		private System.Windows.Forms.Button DetailButton;
		private System.Windows.Forms.Button CloseButton;
		private DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.XWallConfig config;

		private int wsdlPolicyId;
		private IsaWsiValidationResult[] results = null;
		private WsiValidationReportDataSet reportDataSet = new WsiValidationReportDataSet();

		private System.ComponentModel.Container components = null;

		public WsiTestReporting(int wsdlPolicyId)
		{
			this.wsdlPolicyId = wsdlPolicyId;
			InitializeComponent();
			config = Utility.XWConfig;
			InitializeResultGrid();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.ResultLabel = new System.Windows.Forms.Label();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.WsiResultGrid = new System.Windows.Forms.DataGrid();
			this.lineFrame2 = new UtilityLibrary.Wizards.LineFrame();
			this.DetailButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.WsiResultGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// ResultLabel
			// 
			this.ResultLabel.Location = new System.Drawing.Point(12, 12);
			this.ResultLabel.Name = "ResultLabel";
			this.ResultLabel.Size = new System.Drawing.Size(464, 16);
			this.ResultLabel.TabIndex = 0;
			// 
			// lineFrame1
			// 
			this.lineFrame1.Location = new System.Drawing.Point(0, 33);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(496, 4);
			this.lineFrame1.TabIndex = 1;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			// 
			// WsiResultGrid
			// 
			this.WsiResultGrid.CaptionVisible = false;
			this.WsiResultGrid.DataMember = "";
			this.WsiResultGrid.Location = new System.Drawing.Point(14, 40);
			this.WsiResultGrid.Name = "WsiResultGrid";
			this.WsiResultGrid.ReadOnly = true;
			this.WsiResultGrid.Size = new System.Drawing.Size(460, 300);
			this.WsiResultGrid.TabIndex = 2;
			this.WsiResultGrid.DoubleClick += new System.EventHandler(this.DetailButton_Click);
			// 
			// lineFrame2
			// 
			this.lineFrame2.Location = new System.Drawing.Point(0, 348);
			this.lineFrame2.Name = "lineFrame2";
			this.lineFrame2.Size = new System.Drawing.Size(496, 4);
			this.lineFrame2.TabIndex = 3;
			this.lineFrame2.TabStop = false;
			this.lineFrame2.Text = "lineFrame2";
			// 
			// DetailButton
			// 
			this.DetailButton.Location = new System.Drawing.Point(296, 361);
			this.DetailButton.Name = "DetailButton";
			this.DetailButton.Size = new System.Drawing.Size(96, 23);
			this.DetailButton.TabIndex = 4;
			this.DetailButton.Text = "Detail";
			this.DetailButton.Click += new System.EventHandler(this.DetailButton_Click);
			// 
			// CloseButton
			// 
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseButton.Location = new System.Drawing.Point(399, 361);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.TabIndex = 5;
			this.CloseButton.Text = "Close";
			// 
			// WsiTestReporting
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(488, 391);
			this.Controls.Add(this.ResultLabel);
			this.Controls.Add(this.lineFrame1);
			this.Controls.Add(this.WsiResultGrid);
			this.Controls.Add(this.lineFrame2);
			this.Controls.Add(this.DetailButton);
			this.Controls.Add(this.CloseButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WsiTestReporting";
			this.ShowInTaskbar = false;
			this.Text = "WSI Validation";
			this.Load += new System.EventHandler(this.WsiTestReporting_Load);
			((System.ComponentModel.ISupportInitialize)(this.WsiResultGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Binds the grid to the report data set; the result id column (the index of the result)
		/// is kept out of sight.
		/// </summary>
		private void InitializeResultGrid()
		{
			string table = reportDataSet.WSI_DEFAULT_TABLE;
			WsiResultGrid.DataSource = reportDataSet.GridDataSet.Tables[table].DefaultView;
			((DataView)WsiResultGrid.DataSource).AllowNew = false;

			DataGridTableStyle tableStyle = new DataGridTableStyle();
			tableStyle.MappingName = table;
			tableStyle.RowHeadersVisible = false;
			tableStyle.AllowSorting = false;
			tableStyle.ReadOnly = true;
			WsiResultGrid.TableStyles.Add(tableStyle);

			tableStyle.GridColumnStyles["WSIItem"].HeaderText = "WSI";
			tableStyle.GridColumnStyles["WSIItem"].Width = 70;
			tableStyle.GridColumnStyles["WSIDesc"].HeaderText = "Description";
			tableStyle.GridColumnStyles["WSIDesc"].Width = 300;
			tableStyle.GridColumnStyles["wsiResult"].HeaderText = "Result";
			tableStyle.GridColumnStyles["wsiResult"].Width = 70;
			tableStyle.GridColumnStyles["wsiResultId"].Width = 0;
		}

		private void WsiTestReporting_Load(object sender, System.EventArgs e)
		{
			Constant.WsiValidationResult.Initialize();
			string policyName = "";
			try
			{
				policyName = config.getWsdlPolicy(wsdlPolicyId).name;
				results = config.wsiValidate(wsdlPolicyId);
			}
			catch (Exception ex)
			{
				Utility.Error(this, "Config call failed.", ex);
				return;
			}
			if (results == null)
				results = new IsaWsiValidationResult[0];

			bool failed = false;
			// Mono's DataGrid stops following clicks once rows are added while it is bound, so the rows are
			// filled with the grid unbound.
			WsiResultGrid.DataSource = null;
			reportDataSet.Clear();
			for (int i = 0; i < results.Length; i++)
			{
				if (results[i].result == Constant.WsiValidationResult.RESULT_FAILED)
					failed = true;
				reportDataSet.AddWSIItem(results[i].assertionName, results[i].assertionDesc,
					(string)Constant.WsiValidationResult.wsiValidationResultStrings[results[i].result], i.ToString());
			}
			reportDataSet.AcceptChanges();
			WsiResultGrid.DataSource = reportDataSet.GridDataSet.Tables[reportDataSet.WSI_DEFAULT_TABLE].DefaultView;

			ResultLabel.Text = (failed ? Constant.WSI_VALIDATION_FAILED : Constant.WSI_VALIDATION_PASSED) + policyName;
		}

		/// <summary>
		/// Opens the detail of the selected result, when the result has one.
		/// </summary>
		private void DetailButton_Click(object sender, System.EventArgs e)
		{
			DataView view = (DataView)WsiResultGrid.DataSource;
			int row = WsiResultGrid.CurrentRowIndex;
			if (row < 0 || row >= view.Count)
			{
				Utility.Alert(this, Constant.Message.NO_ROW_SELECTED);
				return;
			}
			IsaWsiResultDetail detail = results[Int32.Parse((string)view[row][reportDataSet.RESULT_INDEX])].detail;
			if (detail == null)
			{
				Utility.Alert(this, Constant.Message.NO_ITEM);
				return;
			}
			new WsiValidationDetail(detail).ShowDialog(this);
		}
	}
}
