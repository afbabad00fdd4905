/*
 * Request pairing one driver with several mechanics as destinations, with the same Web, Type and
 * Reference members as the other location queries.
 */
using System;
using System.Collections.Generic;
using Contracts.drivers;
using Contracts.Mechanics;

namespace Contracts.Location
{
    public class MultipleDestinationQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

        public DriverModel DriverModel { get; set; }
        public List<MechanicModel> mechanicModels { get; set; }

        public bool Web { get; set; }
        public string Type { get; set; }
        public string Reference { get; set; }
    }


}
