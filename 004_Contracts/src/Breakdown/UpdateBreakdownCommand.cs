/*
 * Carries a breakdown edit: owner and driver as whole objects, registration, vehicle, type,
 * status, description and Imagery objects.
 */
using Common.Data;
using System.Collections.Generic;
using Contracts.drivers;
using Contracts.Owners;
using Contracts.InspectionModels.Inspectionbreakdowns;

namespace Contracts.Breakdown
{
    public class UpdateBreakdownCommand:IdentityModel<string>
    {
        public  virtual OwnerModel OwnerModel { get; set; }
        public  virtual DriverModel DriverModel { get; set; }

        public string RegistrationNumber { get; set; }
        public string Vehicle { get; set; }
        public BreakdownType BreakdownType { get; set; }
        public BreakdownStatus BreakdownStatus { get; set; }
        public  string  Description { get; set; }
        /// <summary>
        /// CreateBreakdownCommand takes owner and driver ids and image strings, but this command
        /// takes OwnerModel, DriverModel and Imagery objects.
        /// </summary>
        public virtual List<Imagery> Imagery { get; set; }
    }
}
