/*
 * Flattened inspection view holding a name, reference numbers, the registration, a company id,
 * nested Company and UserModel objects, a BreakdownCreated flag and the creation time.
 */
using Common.Data;
using System;
using Contracts.Companies;
using Contracts.Users;

namespace Contracts.InspectionContracts.SearchInspection
{
    public class InspectionViewModel : IdentityModel<string>
    {
        public string Name { get; set; }
        public string InspectionReference { get; set; }
        public string FleetNumber { get; set; }
        //Called LicensePlate on Driver & Mech inspection forms.
        public string RegistrationNumber { get; set; }
        public string CompanyId { get; set; }
        public UserModel UserModel { get; set; }
        public bool BreakdownCreated { get; set; }
        public DateTimeOffset CreatedDate { get; set; }
        /// <summary>
        /// CompanyId and this nested Company are independent settable properties, so a sender fills
        /// each one separately.
        /// </summary>
        public Company Company { get; set; }
    }
}
