/*
 * Paged breakdown search with one integer per sortable column. The file also holds two member-less
 * command types that carry meaning only through their type.
 */
using Common.Queries;
using System;

namespace Contracts.Mechanics
{
    public class GetBreakdownsQuery : PagedWithTextQuery
    {

        public DateTimeOffset? LastUpdatedSince { get; set; }

        /// <summary>
        /// Each sort field is a plain int, so it is 0 when the caller does not send it.
        /// </summary>
        public int SortRef { get; set; }
        public int SortCust { get; set; }        
        public int SortReg { get; set; }        
        public int SortLocation { get; set; }
        public int SortDriver { get; set; }

        public int SortMechanic { get; set; }
        public int SortSupplier { get; set; }
        public int SortLastInteractionDate { get; set; }
        public int SortDuration { get; set; }
        public int sortLastInteractionName { get; set; }
        public int sortLastInteraction { get; set; }
        public int SortStatus { get; set; }
        public int SortDate { get; set; }


    }

    public class BackgroundGetBreakdownsCommand
    {
    }

    public class BackgroundGetInspectionBreakdownsCommand
    {
    }
}
