/*
 * Device report of position as double longitude and latitude, with platform, battery, accuracy,
 * mock-provider, network and session details. SupplierModel stores the same device fields but
 * keeps position as strings.
 */
using System;

namespace Contracts.Users
{
    public class SendUserLocationCommand
    {
        public string Platform { get; set; }

        public double Longitude { get; set; }

        public double Latitude { get; set; }
        public double BatteryChargeLevel { get; set; }
        public string BatteryState { get; set; }
        public string BatteryPowerSource { get; set; }
        public bool IsFromMockProvider { get; set; }
        public string Accuracy { get; set; }
        public bool LocationEnabled { get; set; }
        public string NetworkAccess { get; set; }
        public string ConnectionProfile { get; set; }
        public DateTime SessionDateTime { get; set; }
        public string SessionGUID { get; set; }
    }
}
