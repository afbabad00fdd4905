/*
 * Selectable value for an InspectionItem, with a label, color, badge, dropdown value, free text, a
 * Selected flag and a numeric range.
 */
using System;
using Contracts.InspectionModels.Enums;
using Common.Data;

namespace Contracts.InspectionModels.InspectionItems
{
    public class InspectionItemValue: IdentityModel<string>, ILastModifiedOn
    {
        /// <summary>
        /// Back-reference to the owning InspectionItem, whose InspectionTemplateItemValues list
        /// holds the other side of the link.
        /// </summary>
        public InspectionItem InspectionTemplateItem { get; set; }
        public string Label { get; set; }
        public string Color { get; set; }
        public BadgeType badgeType { get; set; }
        public string DropValue { get; set; }
        public string Freetext { get; set; }
        public bool Selected { get; set; }
        /// <summary>
        /// New instances start with the range 1 to 10, and setting only one bound keeps the other
        /// default; for example, MaxRange = 5 gives 1 to 5.
        /// </summary>
        public int MinRange { get; set; } = 1;
        public int MaxRange { get; set; } = 10;
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
