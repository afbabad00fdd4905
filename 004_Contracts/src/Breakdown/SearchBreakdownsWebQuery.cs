/*
 * Two classes with identical members hold web search filters, one for breakdowns and one for
 * inspection breakdowns. The filters are a reference, driver and mechanic names, a registration,
 * Active and Queried flags, an hours count and a date range.
 */
using System;

namespace Contracts.Breakdown
{
    public class SearchBreakdownsWebQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public bool Active { get; set; }
        public string BreakdownReference { get; set; }

        public string DriversName { get; set; }
        public string MechanicName { get; set; }
        public string RegNumber { get; set; }
        /// <summary>
        /// The range is held twice, as StartString/EndString text and as Start/End values, and
        /// nothing here keeps each pair in step.
        /// </summary>
        public string StartString { get; set; }
        public string EndString { get; set; }
        /// <summary>
        /// Start and End are DateTime without the offset that LastUpdatedSince carries. When unset,
        /// they are DateTime.MinValue.
        /// </summary>
        public DateTime Start { get; set; }
        public DateTime End{ get; set; }
        /// <summary>
        /// Hours is an int defaulting to 0, with no link to the date range in this class.
        /// </summary>
        public int Hours { get; set; }
        public bool Queried { get; set; }
    }

    public class SearchInspectionBreakdownsWebQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public bool Active { get; set; }
        public string BreakdownReference { get; set; }

        public string DriversName { get; set; }
        public string MechanicName { get; set; }
        public string RegNumber { get; set; }
        /// <summary>
        /// Has the same text-and-value double range as SearchBreakdownsWebQuery, with nothing tying
        /// the string and DateTime forms together.
        /// </summary>
        public string StartString { get; set; }
        public string EndString { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int Hours { get; set; }
        public bool Queried { get; set; }
    }
}
