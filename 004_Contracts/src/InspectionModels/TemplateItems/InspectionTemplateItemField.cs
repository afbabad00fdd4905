/*
 * A text field on an inspection template, held apart from question items and typed as a field by
 * default.
 */
using Common.Data;
using Contracts.InspectionModels.Enums;
using Contracts.InspectionModels.Templates;
using System;

namespace Contracts.InspectionModels.TemplateItems
{
    public class InspectionTemplateItemField : IdentityModel<string>, ILastModifiedOn
    {
        public InspectionTemplate inspectionTemplate { get; set; }
        /// <summary>
        /// Defaults to InspectionItemType.Field, so a new instance reports itself as a field unless
        /// a caller overwrites it.
        /// </summary>
        public InspectionItemType InspectionItemType { get; set; } = InspectionItemType.Field;

        public string DiplayValue { get; set; }
        public int Order { get; set; }
        public string StringResult { get; set; }

        public DateTimeOffset CreatedDate { get; set; }

        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
