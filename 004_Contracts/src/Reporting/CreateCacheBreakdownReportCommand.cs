/*
 * Holds SerializedData text with a DateTime Start and End range and a Last30Days flag.
 */
using System;

namespace Contracts.Reporting
{
    public class CreateCacheBreakdownReportCommand
    {
        public bool Last30Days { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public string SerializedData { get; set; }
    }
}
