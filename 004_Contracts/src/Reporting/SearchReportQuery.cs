/*
 * Five report request types that share the same eight properties: an optional change cutoff, a
 * ReportType, the period both as text and as DateTime, a company id and an hour count. They have
 * no common base class, so a field added to one does not appear on the others. The last type is
 * named as a command to create a cached breakdown report rather than as a search.
 */
namespace Contracts.Reporting
{
    using System;

    public class SearchReportQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

        public ReportType Type { get; set; }

        /// <summary>
        /// StartString and EndString sit beside Start and End, and nothing here converts between
        /// the two pairs. The handler decides which pair it reads.
        /// </summary>
        public string StartString { get; set; }

        public string EndString { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }
        public string CompanyId { get; set; }

        /// <summary>
        /// An int, so it is 0 whenever the caller leaves it out.
        /// </summary>
        public int Hours { get; set; }
    }

    public class SearchResolutionReportQuery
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

    public class SearchInspectionReportQuery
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

    public class SearchBreakdownReportQuery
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

    public class CreateNewCacheBreakdownReportCommand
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
