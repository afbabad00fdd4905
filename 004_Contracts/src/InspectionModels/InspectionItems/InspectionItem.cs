/*
 * One answered question of an inspection. It holds the display text, item type, answer type and
 * badge; the raw results in StringResult, Check and ImageValue; any attached images; and candidate
 * values. Order gives its position among sibling items.
 */
using System;
using System.Collections.Generic;
using Contracts.InspectionModels.Enums;
using Common.Data;

namespace Contracts.InspectionModels.InspectionItems
{
    public class InspectionItem: IdentityModel<string>, ILastModifiedOn
    {
        public string DiplayValue { get; set; }
        public InspectionItemType InspectionItemType { get; set; }
        public bool ReadOnly { get; set; }
        public string StringResult { get; set; }
        public bool Check { get; set; }
        public string ImageValue { get; set; }
        public List<InspectionItemImage> InspectionItemImages { get; set; }
        /// <summary>
        /// Unlike InspectionItemImages, this list starts empty, so values can be added without a
        /// null check; InspectionItemImages stays null until assigned.
        /// </summary>
        public List<InspectionItemValue> InspectionTemplateItemValues { get; set; } = new List<InspectionItemValue>();
        public AnswerType AnswerType { get; set; }
        public BadgeType BadgeType { get; set; }
        public DateTimeOffset CreatedDate { get; set; }
        public int Order { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
