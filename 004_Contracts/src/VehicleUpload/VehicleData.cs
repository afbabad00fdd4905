/*
 * One vehicle or trailer row from an upload, grouped by BatchId, with registration, VIN, fleet
 * number, make, model and year held as strings. It names its company both as text and by CompanyId
 * with a CompanyType, and records the user who added it. It also carries change-tracking and
 * soft-delete fields.
 */
namespace Contracts.VehicleUpload
{
    using System;

    using Common.Data;

    using Contracts.Companies;
    using Contracts.Users;

    public class VehicleData : IdentityModel<string>, ILastModifiedOn
    {
        public string BatchId { get; set; }

        public string Reg { get; set; }

        public string VIN { get; set; }

        public string Fleet { get; set; }

        public string Make { get; set; }

        public string Model { get; set; }

        public Boolean Trailer { get; set; }

        public string Year { get; set; }

        public string Company { get; set; }

        public UserModel AddedBy { get; set; }

        public string CompanyId { get; set; }

        public CompanyType CompanyType { get; set; }

        /// <summary>
        /// Updated is kept apart from LastModifiedOn, and nothing in this class sets either one.
        /// </summary>
        public DateTimeOffset Updated { get; set; }

        public DateTimeOffset? LastModifiedOn { get; set; }

        public bool Deleted { get; set; }

        public DateTimeOffset? DeletedOn { get; set; }

        public DateTimeOffset CreatedOn { get; set; }
    }
}
