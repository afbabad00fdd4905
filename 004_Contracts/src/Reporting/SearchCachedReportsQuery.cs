/*
 * Carries a ReportType, CompanyId, Hours and a range held twice, as StartString and EndString text
 * and as DateTime Start and End, with nothing here keeping the pairs in sync.
 */
using System;
using Common.Data;

namespace Contracts.Reporting
{
    public class SearchCachedReportsQuery : IdentityModel<string>
    {
        public ReportType Type { get; set; }
        public string StartString { get; set; }
        public string EndString { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string CompanyId { get; set; }
        public int Hours { get; set; }
    }
}
