/*
 * Text filters for panics plus an Active flag; OwnerModel here is a string, not the OwnerModel
 * class.
 */
using System;

namespace Contracts.Panics
{
    public class SearchPanicsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public bool Active { get; set; }
        public string PanicReference { get; set; }
        public string DriversName { get; set; }
        public string MechanicName { get; set; }
        public string OwnerModel { get; set; }

    }
}
