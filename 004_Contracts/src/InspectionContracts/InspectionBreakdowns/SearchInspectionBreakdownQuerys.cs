using System;

namespace Contracts.InspectionContracts.InspectionBreakdowns
{
   /// <summary>
   /// Holds only an optional update cutoff.
   /// </summary>
   public  class SearchInspectionBreakdownQuerys
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
