/*
 * Wraps a DistanceAndETA value together with its base identity for a geofence update.
 */
using Common.Data;
using Contracts.BreakdownMechanics;

namespace Contracts.Location
{
    public class UpdateGeoFenceCommand : IdentityModel<string>
    {
        public DistanceAndETA DistanceAndEta { get; set; }
    }
}
