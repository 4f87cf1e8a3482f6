/*
 * A link label for one monitored operation. The caller sets PolicyName, ServiceName and PortName,
 * and a click opens a DetailMonitoringForm for the stored operation id, filled with those names
 * and the label text as the operation name.
 */
using System.Drawing;
using DorlaZa.Server.Partner.Isa.Admin.Monitoring;

namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
	public class LinkLabelOperation:System.Windows.Forms.LinkLabel
	{
		int operationId;
		string policyName=null;
		string serviceName=null;
		string portName=null;

		public LinkLabelOperation(int opId,string opText)
		{
			operationId = opId;
			Location=new Point(0,0);
			Text=opText;
			LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(operation_LinkClicked);
		}
		public string PolicyName
		{
			set
			{
				policyName=value;
			}
			get
			{
				return policyName;
			}
		}

		public string ServiceName
		{
			set
			{
				serviceName=value;
			}
			get
			{
				return serviceName;
			}
		}

		public string PortName
		{
			set
			{
				portName=value;
			}
			get
			{
				return portName;
			}
		}
		private void operation_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Init runs before the names are assigned, and any property left unset reaches the
			// form as null.
			DetailMonitoringForm form = new DetailMonitoringForm(operationId);
			form.Init();
			form.PolicyName = policyName; 
			form.ServiceName = serviceName;
			form.PortName = portName;
			form.OperationName = this.Text;

			form.ShowDialog(this);
			form.Dispose();
		}
	}
}
