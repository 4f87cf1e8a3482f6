// Stand-in for the configuration web service: the filter's traffic in miniature. It answers SOAP requests on
// the filter settings' listener port for published ports (a port's settings.virtualPath), records each one
// (time, client, port, operation, status, sizes, delay) and computes getMonitors, getMonitoredOperationDetails,
// getStatistics and getWsdlReport from those records. There is no back end: it answers itself.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Linq;
using System.Xml.Serialization;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using FrequencyType = DorlaZa.Server.Partner.Isa.Admin.Util.Constant.WsdlReport.FrequencyType;
using ReportType = DorlaZa.Server.Partner.Isa.Admin.Util.Constant.WsdlReport.ReportType;
using SamplingPeriod = DorlaZa.Server.Partner.Isa.Admin.Util.Constant.WsdlReport.SamplingPeriod;

namespace ConfigService
{
    public static class Traffic
    {
        const string SoapEnvelope = "http://schemas.xmlsoap.org/soap/envelope/";

        public static void Handle(HttpListenerContext ctx)
        {
            Stopwatch watch = Stopwatch.StartNew();
            MemoryStream body = new MemoryStream();
            ctx.Request.InputStream.CopyTo(body);
            string path = ctx.Request.Url.AbsolutePath, client = ctx.Request.RemoteEndPoint.Address.ToString();
            Policy policy = null;
            IsaWsdlPort port = null;
            int serviceIndex = -1;
            lock (Store.Lock)
                foreach (Policy p in Store.S.Policies)
                    for (int s = 0; s < p.Model.services.Length && port == null; s++)
                    {
                        port = p.Model.services[s].ports.FirstOrDefault(candidate => string.Equals("/" + candidate.settings.virtualPath.TrimStart('/'), path, StringComparison.OrdinalIgnoreCase));
                        if (port != null) { policy = p; serviceIndex = s; }
                    }
            if (port == null || ctx.Request.HttpMethod != "POST")
            {
                ctx.Response.StatusCode = 404;
                ctx.Response.Close();
                return;
            }
            XName request = null;
            try
            {
                body.Position = 0;
                XElement soapBody = XDocument.Load(body).Root.Element(XName.Get("Body", SoapEnvelope));
                request = soapBody.Elements().First().Name;
            }
            catch (Exception) { }
            IsaWsdlOperation op = request == null ? null : port.operations.FirstOrDefault(o => o.name == request.LocalName);
            bool success = port.settings.enabled && op != null && op.settings.enabled;
            XElement answer = success ? new XElement(XName.Get(request.LocalName + "Response", request.NamespaceName))
                : new XElement(XName.Get("Fault", SoapEnvelope), new XElement("faultcode", "soap:Client"),
                    new XElement("faultstring", op == null ? "No such operation" : "The port or the operation is disabled"));
            XElement envelope = new XElement(XName.Get("Envelope", SoapEnvelope), new XAttribute(XNamespace.Xmlns + "soap", SoapEnvelope),
                new XElement(XName.Get("Body", SoapEnvelope), answer));
            byte[] data = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            ctx.Response.StatusCode = success ? 200 : 500;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
            lock (Store.Lock)
                Store.S.Hits.Add(new Hit
                {
                    Time = DateTime.Now, ClientIP = client, PolicyID = policy.Model.ID, ServiceIndex = serviceIndex,
                    PortID = port.ID, OperationID = op == null ? -1 : op.ID, Success = success, Status = success ? 200 : 500,
                    RequestSize = (int)body.Length, ResponseSize = data.Length, Delay = (int)watch.ElapsedMilliseconds
                });
        }

        /// <summary>getWsdlReport's CSV: a header "x title,series...", then "EEE MMM d HH:mm:ss GMT+hh:mm yyyy,value..." rows.</summary>
        public static string Report(IsaWsdlReport report)
        {
            int id = report.filterItemID;
            bool isObject = Store.S.Policies.Any(p => p.Model.ID == id || Store.Ports(p.Model.services).Any(port => port.ID == id)
                || Store.Operations(p.Model.services).Any(o => o.ID == id));
            List<Hit> hits = Store.S.Hits.Where(h => h.Time >= report.start && h.Time <= report.end
                && (id < 0 || (isObject ? h.PolicyID == id || h.PortID == id || h.OperationID == id : h.ServiceIndex == id))   // the service filter sends an index
                && (string.IsNullOrEmpty(report.filterSourceIp) || h.ClientIP == report.filterSourceIp)).ToList();
            Func<Hit, string> series = h => report.groupByPolicy ? Name(h.PolicyID) : report.groupByPort ? Name(h.PortID)
                : report.groupByOperation ? Name(h.OperationID) : report.groupByResponseStatus ? h.Status.ToString()
                : report.groupBySourceIp ? h.ClientIP : "All";
            List<string> columns = hits.Select(series).Distinct().OrderBy(s => s).ToList();
            if (columns.Count == 0) columns.Add("All");
            StringBuilder csv = new StringBuilder();
            csv.Append(report.frequencyType == FrequencyType.FREQ_TOTAL ? "Total" : report.frequencyType == FrequencyType.FREQ_AVERAGE ? "Hour" : "Time").Append(',').Append(string.Join(",", columns)).Append('\n');
            if (hits.Count == 0) return csv.ToString();

            // Buckets: the sampling period when continuous, the 24 hours of a day when averaged, one when totals.
            List<DateTime> buckets = new List<DateTime>();
            Func<Hit, int> bucketOf;
            int days = Math.Max(1, (int)Math.Ceiling((report.end - report.start).TotalDays));
            if (report.frequencyType == FrequencyType.FREQ_TOTAL) { buckets.Add(report.start); bucketOf = h => 0; }
            else if (report.frequencyType == FrequencyType.FREQ_AVERAGE)
            {
                for (int hour = 0; hour < 24; hour++) buckets.Add(report.start.Date.AddHours(hour));
                bucketOf = h => h.Time.Hour;
            }
            else
            {
                Func<DateTime, DateTime> next = report.samplingPeriod == SamplingPeriod.SAMPLING_MONTHSINYEAR ? (Func<DateTime, DateTime>)(t => t.AddMonths(1))
                    : report.samplingPeriod == SamplingPeriod.SAMPLING_WEEKSINYEAR ? t => t.AddDays(7) : report.samplingPeriod == SamplingPeriod.SAMPLING_DAYS ? (Func<DateTime, DateTime>)(t => t.AddDays(1)) : t => t.AddHours(1);
                DateTime first = report.samplingPeriod == SamplingPeriod.SAMPLING_MONTHSINYEAR ? new DateTime(report.start.Year, report.start.Month, 1)
                    : report.samplingPeriod == SamplingPeriod.SAMPLING_HOURS ? report.start.Date.AddHours(report.start.Hour) : report.start.Date;
                for (DateTime t = first; t <= report.end && buckets.Count < 1000; t = next(t)) buckets.Add(t);
                bucketOf = h => buckets.FindLastIndex(t => t <= h.Time);
            }
            foreach (var row in buckets.Select((time, index) => new { time, hits = hits.Where(h => bucketOf(h) == index).ToList() }))
            {
                csv.Append(row.time.ToString("ddd MMM d HH:mm:ss 'GMT'zzz yyyy", CultureInfo.InvariantCulture));
                foreach (string column in columns)
                {
                    List<Hit> cell = row.hits.Where(h => series(h) == column).ToList();
                    long value = Value(report.reportType, cell);
                    csv.Append(',').Append(report.frequencyType == FrequencyType.FREQ_AVERAGE ? value / days : value);
                }
                csv.Append('\n');
            }
            return csv.ToString();
        }

        /// <summary>1 hits, 2 average request size, 4 average response size, 8 average delay (ms), 16 hits (by status), 32 bytes through.</summary>
        static long Value(int reportType, List<Hit> cell)
        {
            if (cell.Count == 0) return 0;
            switch (reportType)
            {
                case ReportType.REQUEST_SIZE_REPORT_TYPE: return (long)cell.Average(h => h.RequestSize);
                case ReportType.RESPONSE_SIZE_REPORT_TYPE: return (long)cell.Average(h => h.ResponseSize);
                case ReportType.RESPONSE_PROCTIME_REPORT_TYPE: return (long)cell.Average(h => h.Delay);
                case ReportType.THROUGHPUT_REPORT_TYPE: return cell.Sum(h => (long)h.RequestSize + h.ResponseSize);
                default: return cell.Count;
            }
        }

        static string Name(int id)
        {
            foreach (Policy p in Store.S.Policies)
            {
                if (p.Model.ID == id) return p.Model.name;
                IsaIDNameItem item = (IsaIDNameItem)Store.Ports(p.Model.services).FirstOrDefault(port => port.ID == id)
                    ?? Store.Operations(p.Model.services).FirstOrDefault(o => o.ID == id);
                if (item != null) return item.name;
            }
            return id < 0 ? "(unknown operation)" : id.ToString();
        }
    }

    public partial class IsaConfigService
    {
        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getMonitorsReturn")]
        public IsaMonitoredPolicy[] getMonitors()
        {
            lock (Store.Lock)
                return Store.S.Policies.Select(p => new IsaMonitoredPolicy
                {
                    name = p.Model.name,
                    services = p.Model.services.Select(s => new IsaMonitoredService
                    {
                        name = s.name,
                        ports = s.ports.Select(port => new IsaMonitoredPort
                        {
                            name = port.name,
                            operations = port.operations.Select(o =>
                            {
                                List<Hit> hits = Store.S.Hits.Where(h => h.OperationID == o.ID).ToList();
                                return new IsaMonitoredOperation
                                {
                                    opID = o.ID, name = o.name, successes = hits.Count(h => h.Success), failures = hits.Count(h => !h.Success),
                                    lastInvocation = hits.Count == 0 ? DateTime.MinValue : hits.Max(h => h.Time)
                                };
                            }).ToArray()
                        }).ToArray()
                    }).ToArray()
                }).ToArray();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getMonitoredOperationDetailsReturn")]
        public IsaMonitoredOperationDetail[] getMonitoredOperationDetails(int opID)
        {
            lock (Store.Lock)
                return Store.S.Hits.Where(h => h.OperationID == opID).GroupBy(h => h.ClientIP).Select(g => new IsaMonitoredOperationDetail
                {
                    clientIP = g.Key, successes = g.Count(h => h.Success), failures = g.Count(h => !h.Success), lastInvocation = g.Max(h => h.Time)
                }).ToArray();
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getStatisticsReturn")]
        public IsaStatistic[] getStatistics()
        {
            lock (Store.Lock)
            {
                State s = Store.S;
                string[,] rows =
                {
                    { "WSDL policies", s.Policies.Count.ToString() },
                    { "Published ports", s.Policies.Sum(p => Store.Ports(p.Model.services).Count()).ToString() },
                    { "WSDL libraries", s.Libraries.Count.ToString() },
                    { "Requests", s.Hits.Count.ToString() },
                    { "Successful requests", s.Hits.Count(h => h.Success).ToString() },
                    { "Failed requests", s.Hits.Count(h => !h.Success).ToString() },
                    { "Listener port", s.Filter.listenerPort.ToString() },
                };
                return Enumerable.Range(0, rows.GetLength(0)).Select(i => new IsaStatistic { name = rows[i, 0], value = rows[i, 1] }).ToArray();
            }
        }

        [WebMethod, SoapRpcMethod("", RequestNamespace = NS, ResponseNamespace = NS)]
        [return: SoapElement("getWsdlReportReturn")]
        public string getWsdlReport(IsaWsdlReport report)
        {
            if (report == null) return null;
            lock (Store.Lock) return Traffic.Report(report);
        }
    }
}
