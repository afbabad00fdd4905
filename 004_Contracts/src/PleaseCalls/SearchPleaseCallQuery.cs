/*
 * Same filters as SearchPanicsQuery but with Reference; OwnerModel is again a string, not the
 * class.
 */
using System;

namespace Contracts.PleaseCalls
{
    public class SearchPleaseCallQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public bool Active { get; set; }
        public string Reference { get; set; }
        public string DriversName { get; set; }
        public string MechanicName { get; set; }
        public string OwnerModel { get; set; }

    }
}
