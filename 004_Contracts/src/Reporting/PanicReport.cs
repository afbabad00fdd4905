/*
 * Report row for one panic event, with its location, open and close times, elapsed time as text,
 * checklist tasks and panic notes.
 */
namespace Contracts.Reporting
{
    using System;
    using System.Collections.Generic;

    using Contracts.Admin.Task;
    using Contracts.PanicNotes;

    /// <summary>
    /// The panic report.
    /// </summary>
    public class PanicReport
    {
        public string Reference { get; set; }

        public string CompanyName { get; set; }

        public string User { get; set; }

        public string Location { get; set; }

        public DateTimeOffset CreatedTimeStamp { get; set; }

        public DateTimeOffset ClosedTimeStamp { get; set; }

        public string Totaltime { get; set; }

        /// <summary>
        /// Named in lower case, unlike BreakdownReport.ChecklistTasks, so any code that refers to
        /// it must use this exact spelling.
        /// </summary>
        public List<ChecklistTask> checklistTasks { get; set; }

        public List<PanicNote> PanicNotes { get; set; }
    }
}
