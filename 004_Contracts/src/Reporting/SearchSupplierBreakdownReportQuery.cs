/*
 * Same members as SearchCachedReportsQuery plus a nullable LastUpdatedSince, but without the
 * inherited identity; the string and DateTime ranges are independent.
 */
using System;

namespace Contracts.Reporting
{
    public class SearchSupplierBreakdownReportQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public ReportType Type { get; set; }
        public string StartString { get; set; }
        public string EndString { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string CompanyId { get; set; }
        public int Hours { get; set; }
    }
}
