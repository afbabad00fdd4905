/*
 * Plain report row for a call-me request, with open and close times, elapsed time as text, and its
 * notes. It carries no identity of its own.
 */
namespace Contracts.Reporting
{
    using System;
    using System.Collections.Generic;

    using Contracts.PleaseCallNote;

    public class CallMeReport
    {
        public string Reference { get; set; }

        public string CompanyName { get; set; }

        public string User { get; set; }

        public DateTimeOffset CreatedTimeStamp { get; set; }

        public DateTimeOffset ClosedTimeStamp { get; set; }

        public string Totaltime { get; set; }

        public List<PleaseCallNote> CallMeNotes { get; set; }
    }
}
