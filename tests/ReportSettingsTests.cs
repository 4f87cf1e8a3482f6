using System;
using Microsoft.Win32;
using DorlaZa.Server.Partner.Isa.Admin.General;
using DorlaZa.Server.Partner.Isa.Admin.Util;
using Xunit;

namespace DorlaZa.Tests
{
    public class ReportSettingsTests
    {
        const string ReportKey = Constant.REG_REPORT_PATH;

        [Fact]
        public void SavedCustomReportCriteriaAreReadBackAsSaved()
        {
            // With no report key, GetReportSettings returns null, not defaults.
            Registry.LocalMachine.DeleteSubKeyTree(ReportKey, false);
            Assert.Null(Utility.GetReportSettings());

            ReportConfig saved = new ReportConfig();
            saved.reportType = (int)ReportInfo.ReportType.throughput;
            saved.viewType = (int)ReportInfo.FrequencyType.totals;
            saved.timePeriod = (int)ReportInfo.TimePeriod.custom;
            saved.interval = new ReportInterval();
            saved.interval.start = new DateTime(2026, 1, 2, 3, 4, 5);
            saved.interval.end = new DateTime(2026, 2, 3, 4, 5, 6);
            saved.policyId = 7;
            saved.serviceId = 1;
            saved.service = "StockQuoteService";
            saved.portId = 9;
            saved.operationId = 11;
            saved.filterOption = (int)ReportConfig.WsdlFilterType.FT_PORT_ID;
            saved.sourceIp = "10.0.0.1";
            saved.dataSeries = (int)ReportInfo.DataSeries.group_by_operationId;
            Utility.SaveReportSettings(saved);

            ReportConfig read = Utility.GetReportSettings();
            // Cleanup runs before the asserts so that a failing assert still leaves no report key
            // behind.
            Registry.LocalMachine.DeleteSubKeyTree(ReportKey, false);

            // These literals pin the integer values of the enum members cast above. Renumbering
            // any of those enum members changes how previously saved settings are read back.
            Assert.Equal(new object[] { 32, 4, 1024, saved.interval.start, saved.interval.end, 7, 1, "StockQuoteService", 9, 11, 103, "10.0.0.1", 5 },
                new object[] { read.reportType, read.viewType, read.timePeriod, read.interval.start, read.interval.end, read.policyId, read.serviceId,
                    read.service, read.portId, read.operationId, read.filterOption, read.sourceIp, read.dataSeries });
        }

        [Fact]
        public void ClosedPeriodsEndJustBeforeTheCurrentOneStarts()
        {
            // The previous week runs from a Monday up to one second before the current week's
            // start.
            ReportInterval lastWeek = Utility.GetReportInterval((int)ReportInfo.TimePeriod.lastWeek);
            Assert.Equal(DayOfWeek.Monday, lastWeek.start.DayOfWeek);
            Assert.Equal(Utility.GetStartOfWeek(DateTime.Now).AddSeconds(-1), lastWeek.end);

            ReportInterval lastMonth = Utility.GetReportInterval((int)ReportInfo.TimePeriod.lastMonth);
            Assert.Equal(1, lastMonth.start.Day);
            // For example, a start of 1 March gives an end of 31 March, 23:59:59.
            Assert.Equal(lastMonth.start.AddMonths(1).AddSeconds(-1), lastMonth.end);

            // A custom period has no computed interval; its bounds come only from saved settings.
            Assert.Null(Utility.GetReportInterval((int)ReportInfo.TimePeriod.custom));
        }
    }
}
