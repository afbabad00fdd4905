/*
 * Links one inspection template to one company, with its own creation, modification and
 * soft-delete timestamps.
 */
using System;
using Common.Data;
using Contracts.Companies;
using Contracts.InspectionModels.Templates;

namespace Contracts.InspectionModels
{
    public class TemplateCompanyModel : IdentityModel<string>, ILastModifiedOn
    {
        public InspectionTemplate inspectionTemplate { get; set; }
        public Company company { get; set; }
        /// <summary>
        /// LastModifiedOn and DeletedOn are nullable and may stay null, while CreatedOn is a plain
        /// value that holds DateTimeOffset.MinValue when never set.
        /// </summary>
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
