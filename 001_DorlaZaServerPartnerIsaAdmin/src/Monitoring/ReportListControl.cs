/*
 * A user control that shows reports in a borderless list view filling its whole area, in details
 * view with Report Name and Delivery Schedule columns. The list carries a context menu with New
 * and Delete items. The constructor builds these controls first and then runs the fill step.
 */
namespace DorlaZa.Server.Partner.Isa.Admin.Monitoring
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class ReportListControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView listReport;
		private System.Windows.Forms.MenuItem ctxMenuNEW;
		private System.Windows.Forms.MenuItem ctxMenuDELETE;
		private System.Windows.Forms.ColumnHeader reportName;
		private System.Windows.Forms.ColumnHeader deliverySchedule;
		private System.Windows.Forms.ContextMenu ctxMenuReportControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportListControl()
		{
			// This must run before FillReportList, because listReport stays null until this call
			// creates it.
			InitializeComponent();
			FillReportList();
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
		
		private void InitializeComponent()
		{
			this.listReport = new System.Windows.Forms.ListView();
			this.reportName = new System.Windows.Forms.ColumnHeader();
			this.deliverySchedule = new System.Windows.Forms.ColumnHeader();
			this.ctxMenuReportControl = new ContextMenu();
			this.ctxMenuNEW = new System.Windows.Forms.MenuItem();
			this.ctxMenuDELETE = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// listReport
			// 
			this.listReport.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listReport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.reportName,
                                                                            this.deliverySchedule});
			this.listReport.ContextMenu = this.ctxMenuReportControl;
			this.listReport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listReport.Location = new System.Drawing.Point(0, 0);
			this.listReport.Name = "listReport";
			this.listReport.Size = new System.Drawing.Size(600, 456);
			this.listReport.TabIndex = 0;
			this.listReport.View = System.Windows.Forms.View.Details;
			//
			// ctxMenuReportControl
			//
			this.ctxMenuReportControl.MenuItems.AddRange(new MenuItem[] {this.ctxMenuNEW, this.ctxMenuDELETE});
			// 
			// ctxMenuNEW
			// 
			this.ctxMenuNEW.Index = 0;
			this.ctxMenuNEW.Text = "New";
			// 
			// ctxMenuDELETE
			// 
			this.ctxMenuDELETE.Index = 1;
			this.ctxMenuDELETE.Text = "Delete";
			// 
			// reportName
			// 
			this.reportName.Text = "Report Name";
			this.reportName.Width = 193;
			// 
			// deliverySchedule
			// 
			this.deliverySchedule.Text = "Delivery Schedule";
			this.deliverySchedule.Width = 290;
			// 
			// ReportListControl
			// 
			this.Controls.Add(this.listReport);
			this.Name = "ReportListControl";
			this.Size = new System.Drawing.Size(600, 456);
			this.ResumeLayout(false);
		}

		#region Private methods

		private void FillReportList()
		{

		}

		#endregion

		#region Public Properties

		private int numColumns = 3;
		public int NUM_COLUMNS
		{
			get
			{
				return numColumns;
			}
		}

		#endregion
	}
}
