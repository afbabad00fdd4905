/*
 * Carries a breakdown's RefNumber with a status under both BreakdownStatus and
 * InspectionBreakdownStatus, an InspectionBreakdown flag, and ETA, distance, geofence and time
 * readings.
 */
using Common.Data;
using Contracts.InspectionModels.Enums;
using System;

namespace Contracts.Breakdown
{
    public class BreakdownReferenceModel: IdentityModel<string>
    {
        public string RefNumber { get; set; }

        public bool InspectionBreakdown { get; set; }
        public string FleetNumber { get; set; }
        public string OrderNumber { get; set; }
        public  BreakdownStatus BreakdownStatus { get; set; }
        public  InspectionBreakdownStatus InspectionBreakdownStatus { get; set; }
        /// <summary>
        /// Eta and Distance are strings, so they hold text, not numbers.
        /// </summary>
        public  string Eta { get; set; }
        public  string MechanicBreakdownId { get; set; }
        public  string Distance { get; set; }
        /// <summary>
        /// GeoFenceBroken and GeoFenceSeconds are separate, and nothing here sets one from the
        /// other.
        /// </summary>
        public bool GeoFenceBroken { get; set; }
        public int GeoFenceSeconds { get; set; }
        public  DateTimeOffset DateTimeOffset { get; set; }
        public  bool  AllowResolve { get; set; }
    }
}
