/*
 * Holds four nested enums of report options in a class that cannot be instantiated; each member
 * takes its value straight from Constant, so changing a Constant value changes the number that is
 * sent or stored for that choice.
 */
using DorlaZa.Server.Partner.Isa.Admin.Util;

namespace DorlaZa.Server.Partner.Isa.Admin.General
{
	/// <summary>
	/// Choices offered by the report screen. Each value is cast to int and sent to the
	/// configuration service or saved in the registry, so the values are the service's own
	/// (Constant.WsdlReport and Constant.TimePeriod).
	/// </summary>
	public class ReportInfo
	{
		/// <summary>
		/// What the report measures; responseDelay takes the service's processing-time report type.
		/// </summary>
		public enum ReportType
		{
			hits = Constant.WsdlReport.ReportType.NUMBER_OF_HITS_REPORT_TYPE,
			requestSize = Constant.WsdlReport.ReportType.REQUEST_SIZE_REPORT_TYPE,
			responseSize = Constant.WsdlReport.ReportType.RESPONSE_SIZE_REPORT_TYPE,
			responseDelay = Constant.WsdlReport.ReportType.RESPONSE_PROCTIME_REPORT_TYPE,
			throughput = Constant.WsdlReport.ReportType.THROUGHPUT_REPORT_TYPE
		}

		public enum FrequencyType
		{
			continuous = Constant.WsdlReport.FrequencyType.FREQ_CONTINUOUS,
			/// <summary>
			/// Named averageByHour here, but its value is the service's FREQ_AVERAGE.
			/// </summary>
			averageByHour = Constant.WsdlReport.FrequencyType.FREQ_AVERAGE,
			totals = Constant.WsdlReport.FrequencyType.FREQ_TOTAL
		}

		public enum TimePeriod
		{
			today = Constant.TimePeriod.TODAY,
			yesterday = Constant.TimePeriod.YESTERDAY,
			last24Hours = Constant.TimePeriod.LAST_24_HRS,
			weekToDate = Constant.TimePeriod.WEEK_TODATE,
			lastWeek = Constant.TimePeriod.LAST_WEEK,
			last7days = Constant.TimePeriod.LAST_7_DAYS,
			monthToDate = Constant.TimePeriod.MONTH_TODATE,
			lastMonth = Constant.TimePeriod.LAST_MONTH,
			yearToDate = Constant.TimePeriod.YEAR_TODATE,
			lastYear = Constant.TimePeriod.LAST_YEAR,
			custom = Constant.TimePeriod.CUSTOM
		}

		/// <summary>
		/// The member names keep their underscores, so ToString and Enum.Parse use and expect those
		/// exact words.
		/// </summary>
		public enum DataSeries
		{
			group_by_policyId = Constant.WsdlReport.DataSeries.GROUP_BY_POLICY,
			group_by_sourceIP = Constant.WsdlReport.DataSeries.GROUP_BY_IP,
			group_by_portId = Constant.WsdlReport.DataSeries.GROUP_BY_PORT,
			group_by_operationId = Constant.WsdlReport.DataSeries.GROUP_BY_OPERATION,
			group_by_responseStatus = Constant.WsdlReport.DataSeries.GROUP_BY_RESPONSE_STATUS
		}

		/// <summary>
		/// Private, so the class serves only as a container for the enums and is never
		/// instantiated.
		/// </summary>
		private ReportInfo()
		{
		}
	}
}
