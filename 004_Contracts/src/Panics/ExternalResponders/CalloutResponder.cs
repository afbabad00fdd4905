/*
 * Records one responder attached to a callout, keyed by a string CalloutId, with status, vehicle
 * details, position and route. The dispatched, arrived and completed times are non-nullable
 * DateTimeOffset values, so a step not yet reached holds default(DateTimeOffset) rather than null.
 * CreatedDateTime is a plain DateTime kept apart from CreatedOn.
 */
using System;
using Common.Data;

namespace Contracts.Panics.ExternalResponders
{
    public class CalloutResponder : IdentityModel<string>, ILastModifiedOn
    {
        /// <summary>
        /// A string here, while ExternalPanicNote holds its CalloutId as an int, so values must be
        /// converted between them.
        /// </summary>
        public string CalloutId { get; set; }
        public string ResponderStatus { get; set; }
        public string ResponseTypeValue { get; set; }
        public DateTimeOffset ResponderDispatchedAt { get; set; }
        public DateTimeOffset ResponderArrivedAt { get; set; }
        public DateTimeOffset ResponderCompletedAt { get; set; }
        public string Callsign { get; set; }
        public string VehicleMake { get; set; }
        public string VehicleColour { get; set; }
        public string VehicleLicensePlate { get; set; }
        public string ResponseOfficer { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string Accuracy { get; set; }
        public string Provider { get; set; }
        public string Region { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string CalloutResponseEta { get; set; }
        public string ResponderRoute { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
