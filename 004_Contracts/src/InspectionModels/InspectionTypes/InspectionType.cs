/*
 * Inspection type record with a Type string, created and modified dates, and a Deleted flag.
 * Unlike the other records, its DeletedDate is non-nullable.
 */
using Common.Data;
using System;

namespace Contracts.InspectionModels.InspectionTypes
{
    public class InspectionType : IdentityModel<string>
    {
        public string Type { get; set; }
        public DateTimeOffset CreatedDate { get; set; }
        public DateTimeOffset ModifiedDate { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset DeletedDate { get; set; }
    }
}
