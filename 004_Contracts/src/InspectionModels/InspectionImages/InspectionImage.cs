/*
 * Image attached to an InspectionModel, with a Type string, the uploading UserModel, creation
 * times, a Deleted flag with DeletedOn, and a nullable LastModifiedOn.
 */
using System;
using Contracts.InspectionModels.Inspections;
using Contracts.Users;
using Common.Data;

namespace Contracts.InspectionModels.InspectionImages
{
    public class InspectionImage : IdentityModel<string>, ILastModifiedOn
    {
        public string Image { get; set; }
        public InspectionModel Inspection { get; set; }
        public string Type { get; set; }
        public UserModel UserModel { get; set; }
        /// <summary>
        /// CreatedDate and CreatedOn are set independently; neither is derived from the other.
        /// </summary>
        public DateTimeOffset CreatedDate { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
