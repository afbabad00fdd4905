/*
 * One selectable value of a template item, with label, colour, order, badge type and a numeric
 * range; it points back to its owning item.
 */
using Common.Data;
using Contracts.InspectionModels.Enums;
using System;

namespace Contracts.InspectionModels.TemplateItems
{
    public class InspectionTemplateItemValue : IdentityModel<string>, ILastModifiedOn
    {

        public InspectionTemplateItem InspectionTemplateItem { get; set; }
        public string Label { get; set; }

        public string Color { get; set; }
        public int Order { get; set; }
        /// <summary>
        /// MinRange starts at 1 and MaxRange at 10 when not set, and nothing in this type enforces
        /// MinRange &lt;= MaxRange.
        /// </summary>
        public int MinRange { get; set; } = 1;
        public int MaxRange { get; set; } = 10;
        public BadgeType badgeType { get; set; }
        public string DropValue { get; set; }
        public string Freetext { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
