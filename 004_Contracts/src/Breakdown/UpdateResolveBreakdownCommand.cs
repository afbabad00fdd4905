/*
 * Carries editable breakdown details as strings: registration, fleet, order, vehicle, description,
 * VIN, case, quote, reporter, company, dealership, category, handover, jobcard, warranty, driver,
 * make, model, load, year, mechanic and Emails.
 */
using Common.Data;

namespace Contracts.Breakdown
{
    public class UpdateResolveBreakdownCommand: IdentityModel<string>
    {
        /// <summary>
        /// Named Registration, Fleet and Order here, while BreakdownModel's similar fields are
        /// RegistrationNumber, FleetNumber and OrderNumber. Copying values across by matching
        /// property names would skip these three.
        /// </summary>
        public string Registration { get; set; }

        public string Fleet { get; set; }

        public string Order { get; set; }
        public string Vehicle { get; set; }
        public string Description { get; set; }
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
        /// <summary>
        /// DriverName and DriverContact have no like-named field on BreakdownModel, which has
        /// DriverAlias and DriverCell.
        /// </summary>
        public string DriverName { get; set; }
        public string DriverContact { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string VehicleLoad { get; set; }

        public string Year { get; set; }
        public string AttendingMechanic { get; set; }
        public string Emails { get; set; }
    }
}
