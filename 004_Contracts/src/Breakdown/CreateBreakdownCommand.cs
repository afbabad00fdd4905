/*
 * Collects the input for creating a breakdown: owner and driver, vehicle and trailer details,
 * quote, warranty and category fields, location and images. Owner and driver are given as
 * OwnerModelId and DriverModelId strings, whereas BreakdownModel holds OwnerModel and DriverModel
 * objects. The command also has fields BreakdownModel lacks, such as LicenseDisk, IgnoreStatus,
 * CompanyAddress, DriverName and DriverContact.
 */
using Common.Data;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Contracts.Admin.Checklist;

namespace Contracts.Breakdown
{
    public class CreateBreakdownCommand:IdentityModel<string>
    {
        public string OwnerModelId { get; set; }
        public string DriverModelId { get; set; }
        public string RegistrationNumber { get; set; }
        public string FleetNumber { get; set; }
        public string OrderNumber { get; set; }
        public string Vehicle { get; set; }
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
        public string Description { get; set; }
        /// <summary>
        /// A list of strings here, whereas BreakdownModel.Imagery holds Imagery objects, each with
        /// a string Image.
        /// </summary>
        public List<string> Imagery { get; set; }
        /// <summary>
        /// Embeds a whole BreakdownReferenceModel, which carries its own BreakdownStatus beside
        /// this command's BreakdownStatus. Nothing here keeps the two equal.
        /// </summary>
        public  BreakdownReferenceModel Reference { get; set; }
        public string LicenseDisk { get; set; }

        /// <summary>
        /// Latitude and Longitude travel as strings, matching BreakdownModel.
        /// </summary>
        public  string Latitude { get; set; }
        public  string Longitude { get; set; }
        public string VinNumber { get; set; }
        public string CaseNumber { get; set; }
        public string QuoteValue { get; set; }
        public string ReportedBy { get; set; }
        public string ContactNumber { get; set; }
        public string CompanyName { get; set; }

        public string DealershipOfPurchase { get; set; }
        public string BreakdownCategory { get; set; }
        public string BreakdownSubcategory { get; set; }
        public string HandoverNotes { get; set; }
        public string QuoteNumber { get; set; }
        public string JobcardNumber { get; set; }
        public string Warranty { get; set; }
        public string Emails { get; set; }

        public bool IgnoreStatus { get; set; }
        public bool DriverUpdates { get; set; }
        public string CompanyAddress { get; set; }
        public string DriverName { get; set; }
        public string DriverContact { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string VehicleLoad { get; set; }

        public string Year { get; set; }
        public string AttendingMechanic { get; set; }
    }
}
