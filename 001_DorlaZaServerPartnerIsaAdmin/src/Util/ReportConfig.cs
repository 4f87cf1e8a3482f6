/*
 * A plain holder for one report's settings, kept in public fields. Most integers start at -1,
 * strings start empty, and timePeriod and filterOption start at 0.
 */
namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
	public class ReportConfig
	{
		/// <summary>
		/// The WSDL level a report is filtered on, stored in filterOption (0 = none).
		/// </summary>
		public enum WsdlFilterType
		{
			/// <summary>
			/// Each member takes its value from Constant.SelectedFilterOption, so an integer
			/// filterOption can be cast to this enum and compared directly.
			/// </summary>
			FT_POLICY_ID = Constant.SelectedFilterOption.Policy,
			FT_SERVICE_ID = Constant.SelectedFilterOption.Service,
			FT_PORT_ID = Constant.SelectedFilterOption.Port,
			FT_OPERATION_ID = Constant.SelectedFilterOption.Operation
		}

		public ReportInterval interval = null;

		public int reportType = -1;
		public int viewType = -1;
		public int timePeriod;
		public int samplingPeriod = -1;

		public int policyId = -1;
		public int filterOption;

		public string service = "";
		public int serviceId = -1;
		public int portId = -1;
		public int operationId = -1;
		public string sourceIp = "";

		public int dataSeries = -1;
	}
}
