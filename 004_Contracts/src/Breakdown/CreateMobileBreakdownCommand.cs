/*
 * Collects a shorter breakdown-creation input than CreateBreakdownCommand. Registration comes as
 * TruckRegistration, and make and model as one MakeAndModel string. It also carries trailer
 * fields, image strings, a licence disk and a VIN.
 */
using Common.Data;
using System.Collections.Generic;

namespace Contracts.Breakdown
{
    public class CreateMobileBreakdownCommand: IdentityModel<string>
    {
        public string FleetNumber { get; set; }
        public string OrderNumber { get; set; }
        public string TruckRegistration { get; set; }
        public string MakeAndModel { get; set; }
        public string Description { get; set; }
        public BreakdownType BreakdownType { get; set; }
        public BreakdownStatus BreakdownStatus { get; set; }

        public bool Trailer { get; set; }
        public string TrailerReg { get; set; }
        public string TrailerVin { get; set; }
        public string TrailerFleetNumber { get; set; }
        public string TrailerVehicle { get; set; }
        public string TrailerMake { get; set; }
        public string TrailerModel { get; set; }
        public string TrailerYear { get; set; }
        /// <summary>
        /// Named Images here, while CreateBreakdownCommand calls its image strings Imagery.
        /// </summary>
        public List<string> Images { get; set; }
        /// <summary>
        /// Embeds a BreakdownReferenceModel, the same type that CreateBreakdownCommand names
        /// Reference.
        /// </summary>
        public  BreakdownReferenceModel BreakdownReference { get; set; }

        public string LicenseDisk { get; set; }
        public string VinNumber { get; set; }


    }
}
