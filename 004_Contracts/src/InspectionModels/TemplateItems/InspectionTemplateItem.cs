/*
 * One question or field on an inspection template. It records its answer kind, display order,
 * result values and badge type, plus an ordered set of selectable values, and it points back to
 * the template that owns it.
 */
using System;
using System.Collections.Generic;
using Common.Data;
using Contracts.InspectionModels.Enums;
using Contracts.InspectionModels.Templates;

namespace Contracts.InspectionModels.TemplateItems
{
    public class InspectionTemplateItem : IdentityModel<string>, ILastModifiedOn
    {
        public InspectionTemplate inspectionTemplate { get; set; }

        //Indicates the Question or field string
        public string DiplayValue { get; set; }
        public int Order { get; set; }
        public InspectionItemType InspectionItemType { get; set; }
        public AnswerType AnswerType { get; set; }

      
    
        public bool ReadOnly { get; set; }
        public string StringResult { get; set; }
        public bool QuestionValue { get; set; }
        public string ImageValue { get; set; }

        /// <summary>
        /// Starts as an empty list, so values can be added without a null check; the item lists on
        /// InspectionTemplate have no such initializer.
        /// </summary>
        public List<InspectionTemplateItemValue> InspectionTemplateItemValues { get; set; } = new List<InspectionTemplateItemValue>();


        public BadgeType BadgeType { get; set; }

        /// <summary>
        /// CreatedDate and CreatedOn are two separate values, and nothing here keeps them in step.
        /// </summary>
        public DateTimeOffset CreatedDate { get; set; }

        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
