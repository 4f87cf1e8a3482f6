/*
 * Builds a read-only grid of per-operation traffic statistics, either for one monitored port or
 * for a set of per-client-IP detail records. Each constructor runs InitializeComponent first to
 * create the six columns. It then fills one row per input record, with cells in the column order
 * operation or client, traffic, invocations, successes, failures, last invocation. Both fill
 * methods count their rows in rowCount, and AdjustSize later turns that count into a fixed control
 * height so a parent can stack several of these lists.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using DorlaZa.Server.Partner.Isa.Admin.Util;

using GlacialComponents.Controls;

namespace DorlaZa.Server.Partner.Isa.Admin.Monitoring
{
	/// <summary>
	/// Summary description for MonitoringListControl.
	/// </summary>
	public class MonitoringListControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Grid that holds every row; it is docked to fill this control, so its width tracks the
		/// control's width.
		/// </summary>
		private GlacialList listMonitoringGlacial;
		private System.Windows.Forms.PictureBox picBoxGreen;
		private System.Windows.Forms.PictureBox picBoxRed;
		private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// Policy and service names are only copied onto each operation's link label; they are not
		/// shown in the grid itself.
		/// </summary>
		private string policyName;
		private string serviceName;

		/// <summary>
		/// Required designer variable.
		/// </summary>

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Port whose operations become the rows; the port constructor replaces this initial empty
		/// instance with the caller's port.
		/// </summary>
		private IsaMonitoredPort monitoredPort = new IsaMonitoredPort();
		private XWallConfig config = null;

		/// <summary>
		/// Set only by the detail constructor; the port constructor leaves it null and never reads
		/// it.
		/// </summary>
		private IsaMonitoredOperationDetail[] opDetails = null;

		//count of rows for the list view - the list adds a 15px border
		private int rowCount = 1;

		/// <summary>
		/// InitializeComponent must run first so the columns exist, and the policy, service and
		/// port fields must be assigned before InitMonitoringList, because each row's link label
		/// copies them when it is created.
		/// </summary>
		public MonitoringListControl(string monitoredPolicyName, string monitoredServiceName, IsaMonitoredPort port)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			policyName = monitoredPolicyName;
			serviceName = monitoredServiceName;
			monitoredPort = port;
			config = Util.Utility.XWConfig;
			InitMonitoringList();
		}

		/// <summary>
		/// operationDetails must not be null, since the foreach in InitDetailMonitoringList throws
		/// on a null array; an empty array yields a list with headers and no rows.
		/// </summary>
		public MonitoringListControl(IsaMonitoredOperationDetail[] operationDetails)
		{
			opDetails = operationDetails;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			InitDetailMonitoringList();
		}
		
		private void InitDetailMonitoringList()
		{
			// Reuses the first column for client addresses; this works only after
			// InitializeComponent has created the column named "op".
			listMonitoringGlacial.Columns["op"].Text = "Client IP";
			//added 0713
			
			GLItem uiItem = null;
			
			GLSubItem pOperation, pTraffic, pInvoc, pSucc, pFail, pLastInvoc;

			TrafficMonitor monitor = null;
			
			foreach (IsaMonitoredOperationDetail op in opDetails)
			{
				// Counting starts from 1, so three records give rowCount 4, one row height more
				// than the data rows.
				rowCount ++;
				//add new row to the view
				uiItem = new GLItem();
				pOperation = new GLSubItem();
				pTraffic = new GLSubItem();
				pInvoc = new GLSubItem();
				pSucc = new GLSubItem();
				pFail = new GLSubItem();
				pLastInvoc = new GLSubItem();
			
				uiItem.BackColor = Color.White;
				uiItem.ForeColor = Color.Black;
				uiItem.RowBorderColor = Color.Black;
				uiItem.RowBorderSize = 0;
				
				//operation name
				pOperation.BackColor = Color.Empty;
				pOperation.Checked = false;
				pOperation.ForceText = false;
				pOperation.ForeColor = Color.Black;
				pOperation.ImageAlignment = HorizontalAlignment.Left;
				pOperation.ImageIndex = -1;
				pOperation.Text = op.clientIP;
				
				//create the monitor
				pTraffic.BackColor = Color.Empty;
				pTraffic.Checked = false;
				pTraffic.ForceText = false;
				pTraffic.ForeColor = Color.Black;
				pTraffic.ImageAlignment = HorizontalAlignment.Left;
				pTraffic.ImageIndex = -1;
				pTraffic.Text = "";
				// The traffic cell shows an embedded control built from the two counts rather than
				// text.
				monitor = new TrafficMonitor(op.successes, op.failures);
				pTraffic.Control = monitor;

				//invocations
				pInvoc.BackColor = Color.Empty;
				pInvoc.Checked = false;
				pInvoc.ForceText = false;
				pInvoc.ForeColor = Color.Black;
				pInvoc.ImageAlignment = HorizontalAlignment.Left;
				pInvoc.ImageIndex = -1;
				// Invocations are derived, not read: 7 successes and 3 failures show as 10.
				pInvoc.Text = (op.successes + op.failures).ToString();

				//successes
				pSucc.BackColor = Color.Empty;
				pSucc.Checked = false;
				pSucc.ForceText = false;
				pSucc.ForeColor = Color.Black;
				pSucc.ImageAlignment = HorizontalAlignment.Left;
				pSucc.ImageIndex = -1;
				pSucc.Text = op.successes.ToString();

				//failures
				pFail.BackColor = Color.Empty;
				pFail.Checked = false;
				pFail.ForceText = false;
				pFail.ForeColor = Color.Black;
				pFail.ImageAlignment = HorizontalAlignment.Left;
				pFail.ImageIndex = -1;
				pFail.Text = op.failures.ToString();

				//last invocation
				pLastInvoc.BackColor = Color.Empty;
				pLastInvoc.Checked = false;
				pLastInvoc.ForceText = false;
				pLastInvoc.ForeColor = Color.Black;
				pLastInvoc.ImageAlignment = HorizontalAlignment.Left;
				pLastInvoc.ImageIndex = 0;
				// A default DateTime has zero ticks, so a record whose time was never set shows
				// "(Never)" instead of the minimum date.
				if (op.lastInvocation.Ticks == 0)
					pLastInvoc.Text = "(Never)";
				else
					pLastInvoc.Text = op.lastInvocation.ToString();

				//add the subviews to the row
				uiItem.SubItems.AddRange(new GLSubItem[] {pOperation, pTraffic,
															 pInvoc, pSucc, pFail, pLastInvoc});

				//add the row to the list
				listMonitoringGlacial.Items.Add(uiItem);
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			GlacialComponents.Controls.GLColumn glColumn1 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn glColumn2 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn glColumn3 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn glColumn4 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn glColumn5 = new GlacialComponents.Controls.GLColumn();
			GlacialComponents.Controls.GLColumn glColumn6 = new GlacialComponents.Controls.GLColumn();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MonitoringListControl));
			this.listMonitoringGlacial = new GlacialComponents.Controls.GlacialList();
			this.picBoxGreen = new System.Windows.Forms.PictureBox();
			this.picBoxRed = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listMonitoringGlacial
			// 
			this.listMonitoringGlacial.AllowColumnResize = true;
			this.listMonitoringGlacial.AllowMultiselect = false;
			this.listMonitoringGlacial.AlternateBackground = System.Drawing.Color.LightGray;
			this.listMonitoringGlacial.AlternatingColors = false;
			this.listMonitoringGlacial.AutoHeight = false;
			this.listMonitoringGlacial.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.listMonitoringGlacial.BackgroundStretchToFit = false;
			glColumn1.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			glColumn1.CheckBoxes = false;
			glColumn1.ImageIndex = -1;
			glColumn1.Name = "op";
			glColumn1.NumericSort = false;
			glColumn1.Text = "Operations";
			glColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn1.Width = 120;
			glColumn2.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			glColumn2.CheckBoxes = false;
			glColumn2.ImageIndex = -1;
			glColumn2.Name = "traffic";
			glColumn2.NumericSort = false;
			glColumn2.Text = "Traffic";
			glColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn2.Width = 120;
			glColumn3.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			glColumn3.CheckBoxes = false;
			glColumn3.ImageIndex = -1;
			glColumn3.Name = "invoc";
			glColumn3.NumericSort = false;
			glColumn3.Text = "Invocations";
			glColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn3.Width = 70;
			glColumn4.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			glColumn4.CheckBoxes = false;
			glColumn4.ImageIndex = -1;
			glColumn4.Name = "succ";
			glColumn4.NumericSort = false;
			glColumn4.Text = "Success";
			glColumn4.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn4.Width = 60;
			glColumn5.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			glColumn5.CheckBoxes = false;
			glColumn5.ImageIndex = -1;
			glColumn5.Name = "failure";
			glColumn5.NumericSort = false;
			glColumn5.Text = "Failure";
			glColumn5.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn5.Width = 60;
			glColumn6.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			glColumn6.CheckBoxes = false;
			glColumn6.ImageIndex = -1;
			glColumn6.Name = "lastInvoc";
			glColumn6.NumericSort = false;
			glColumn6.Text = "Last Invocation";
			glColumn6.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			glColumn6.Width = 100;
			this.listMonitoringGlacial.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
																									  glColumn1,
																									  glColumn2,
																									  glColumn3,
																									  glColumn4,
																									  glColumn5,
																									  glColumn6});
			this.listMonitoringGlacial.ControlStyle = GlacialComponents.Controls.GLControlStyles.Standard;
			this.listMonitoringGlacial.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listMonitoringGlacial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listMonitoringGlacial.FullRowSelect = true;
			this.listMonitoringGlacial.GridColor = System.Drawing.Color.LightGray;
			this.listMonitoringGlacial.GridLines = GlacialComponents.Controls.GLGridLines.Horizontal;
			this.listMonitoringGlacial.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.Solid;
			this.listMonitoringGlacial.GridTypes = GlacialComponents.Controls.GLGridTypes.Rows;
			this.listMonitoringGlacial.HeaderHeight = 16;
			this.listMonitoringGlacial.HeaderVisible = true;
			this.listMonitoringGlacial.HeaderWordWrap = false;
			this.listMonitoringGlacial.HotColumnTracking = false;
			this.listMonitoringGlacial.HotItemTracking = false;
			this.listMonitoringGlacial.HotTrackingColor = System.Drawing.Color.LightGray;
			this.listMonitoringGlacial.HoverEvents = false;
			this.listMonitoringGlacial.HoverTime = 1;
			this.listMonitoringGlacial.ImageList = null;
			this.listMonitoringGlacial.ItemHeight = 18;
			this.listMonitoringGlacial.ItemWordWrap = false;
			this.listMonitoringGlacial.Location = new System.Drawing.Point(0, 0);
			this.listMonitoringGlacial.Name = "listMonitoringGlacial";
			this.listMonitoringGlacial.Selectable = false;
			this.listMonitoringGlacial.SelectedTextColor = System.Drawing.Color.White;
			this.listMonitoringGlacial.SelectionColor = System.Drawing.Color.DarkBlue;
			this.listMonitoringGlacial.ShowBorder = false;
			this.listMonitoringGlacial.ShowFocusRect = false;
			this.listMonitoringGlacial.Size = new System.Drawing.Size(532, 200);
			this.listMonitoringGlacial.SortType = GlacialComponents.Controls.SortTypes.OnClick;
			this.listMonitoringGlacial.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.listMonitoringGlacial.TabIndex = 0;
			this.listMonitoringGlacial.Click += new System.EventHandler(this.listMonitoringGlacial_Click);
			// 
			// picBoxGreen
			// 
			this.picBoxGreen.Image = ((System.Drawing.Image)(resources.GetObject("picBoxGreen.Image")));
			this.picBoxGreen.Location = new System.Drawing.Point(0, 0);
			this.picBoxGreen.Name = "picBoxGreen";
			this.picBoxGreen.Size = new System.Drawing.Size(120, 8);
			this.picBoxGreen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picBoxGreen.TabIndex = 1;
			this.picBoxGreen.TabStop = false;
			// 
			// picBoxRed
			// 
			this.picBoxRed.Image = ((System.Drawing.Image)(resources.GetObject("picBoxRed.Image")));
			this.picBoxRed.Location = new System.Drawing.Point(0, 9);
			this.picBoxRed.Name = "picBoxRed";
			this.picBoxRed.Size = new System.Drawing.Size(120, 8);
			this.picBoxRed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picBoxRed.TabIndex = 2;
			this.picBoxRed.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.picBoxGreen,
																				 this.picBoxRed});
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(120, 16);
			this.panel1.TabIndex = 3;
			// 
			// MonitoringListControl
			// 
			this.AutoScroll = true;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.listMonitoringGlacial});
			this.Name = "MonitoringListControl";
			this.Size = new System.Drawing.Size(532, 200);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Same row layout as InitDetailMonitoringList, except that the rows come from
		/// monitoredPort.operations and the first cell carries a link label for the operation
		/// instead of a client address.
		/// </summary>
		private void InitMonitoringList()
		{
			//added 0713
			
			GLItem uiItem = null;
			
			GLSubItem pOperation, pTraffic, pInvoc, pSucc, pFail, pLastInvoc;

			TrafficMonitor monitor = null;
			
			LinkLabelOperation linkLabelOperation;

			foreach (IsaMonitoredOperation op in monitoredPort.operations)
			{
				rowCount ++;
				//add new row to the view
				uiItem = new GLItem();
				pOperation = new GLSubItem();
				pTraffic = new GLSubItem();
				pInvoc = new GLSubItem();
				pSucc = new GLSubItem();
				pFail = new GLSubItem();
				pLastInvoc = new GLSubItem();
			
				uiItem.BackColor = Color.White;
				uiItem.ForeColor = Color.Black;
				uiItem.RowBorderColor = Color.Black;
				uiItem.RowBorderSize = 0;
				
				//operation name
				pOperation.BackColor = Color.Empty;
				pOperation.Checked = false;
				pOperation.ForceText = false;
				pOperation.ForeColor = Color.Black;
				pOperation.ImageAlignment = HorizontalAlignment.Left;
				pOperation.ImageIndex = -1;
				pOperation.Text = op.name;
				// The label receives the operation's id and name plus the enclosing policy,
				// service and port names, so these must already be set on this control.
				linkLabelOperation = new LinkLabelOperation(op.opID, op.name);
				linkLabelOperation.PolicyName = this.policyName;
				linkLabelOperation.ServiceName = this.serviceName;
				linkLabelOperation.PortName = this.monitoredPort.name;
				linkLabelOperation.AutoSize = true;
				pOperation.Control = linkLabelOperation;

				//create the monitor
				pTraffic.BackColor = Color.Empty;
				pTraffic.Checked = false;
				pTraffic.ForceText = false;
				pTraffic.ForeColor = Color.Black;
				pTraffic.ImageAlignment = HorizontalAlignment.Left;
				pTraffic.ImageIndex = -1;
				pTraffic.Text = "";
				monitor = new TrafficMonitor(op.successes, op.failures);
				pTraffic.Control = monitor;

				//invocations
				pInvoc.BackColor = Color.Empty;
				pInvoc.Checked = false;
				pInvoc.ForceText = false;
				pInvoc.ForeColor = Color.Black;
				pInvoc.ImageAlignment = HorizontalAlignment.Left;
				pInvoc.ImageIndex = -1;
				pInvoc.Text = (op.successes + op.failures).ToString();

				//successes
				pSucc.BackColor = Color.Empty;
				pSucc.Checked = false;
				pSucc.ForceText = false;
				pSucc.ForeColor = Color.Black;
				pSucc.ImageAlignment = HorizontalAlignment.Left;
				pSucc.ImageIndex = -1;
				pSucc.Text = op.successes.ToString();

				//failures
				pFail.BackColor = Color.Empty;
				pFail.Checked = false;
				pFail.ForceText = false;
				pFail.ForeColor = Color.Black;
				pFail.ImageAlignment = HorizontalAlignment.Left;
				pFail.ImageIndex = -1;
				pFail.Text = op.failures.ToString();

				//last invocation
				pLastInvoc.BackColor = Color.Empty;
				pLastInvoc.Checked = false;
				pLastInvoc.ForceText = false;
				pLastInvoc.ForeColor = Color.Black;
				pLastInvoc.ImageAlignment = HorizontalAlignment.Left;
				pLastInvoc.ImageIndex = 0;
				if (op.lastInvocation.Ticks == 0)
					pLastInvoc.Text = "(Never)";
				else
					pLastInvoc.Text = op.lastInvocation.ToString();

				//add the subviews to the row
				uiItem.SubItems.AddRange(new GLSubItem[] {pOperation, pTraffic,
															 pInvoc, pSucc, pFail, pLastInvoc});

				//add the row to the list
				listMonitoringGlacial.Items.Add(uiItem);
			}
		}

		private void listMonitoringGlacial_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Height is rowCount times ItemHeight plus 15 pixels: with 3 rows rowCount is 4, and at
		/// the designer's ItemHeight of 18 that gives 4*18+15 = 87. Call it after construction;
		/// MonitoringScreen reads the resulting Height to place the next port's block.
		/// </summary>
		public void AdjustSize()
		{
			this.Size = new Size(this.listMonitoringGlacial.Width,
				(rowCount * this.listMonitoringGlacial.ItemHeight) + 15);
		}
	}
}
