/*
 * Image attached to a single InspectionItem, with a Type string, creation times and a
 * Deleted/DeletedOn pair. InspectionItem lists these images and each image points back to its
 * item, so the two types reference each other.
 */
using System;
using Common.Data;

namespace Contracts.InspectionModels.InspectionItems
{
    public class InspectionItemImage : IdentityModel<string>, ILastModifiedOn
    {
        public InspectionItem InspectionItem { get; set; }
        public string Image { get; set; }
        public string Type { get; set; }
        public DateTimeOffset CreatedDate { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
