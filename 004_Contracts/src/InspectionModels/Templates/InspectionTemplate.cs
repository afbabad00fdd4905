/*
 * Root of an inspection template: its name and type, its question items and text fields, the
 * companies it is linked to through TemplateCompanyModel, and the user tied to it. Items, fields
 * and company links each hold a reference back to the template, so the object graph loops, and
 * code that walks it recursively must stop at those back-references.
 */
using Common.Data;
using Contracts.Companies;
using Contracts.InspectionModels.InspectionTypes;
using Contracts.InspectionModels.TemplateItems;
using Contracts.Users;
using System;
using System.Collections.Generic;

namespace Contracts.InspectionModels.Templates
{
    public class InspectionTemplate: IdentityModel<string>, ILastModifiedOn
    {
        public string Name { get; set; }
        public InspectionType InspectionType { get; set; }

        /// <summary>
        /// These lists have no initializer and stay null until assigned, unlike the value list on
        /// InspectionTemplateItem.
        /// </summary>
        public List<InspectionTemplateItem> InspectionTemplateItems { get; set; }
        public List<InspectionTemplateItemField> InspectionTemplateItemFields { get; set; }

        public int SilverBadges { get; set; }

        public bool CreateBreakdownOnGold { get; set; }

        public List<TemplateCompanyModel> TemplateCompanyModels { get; set; }
        public UserModel UserModel { get; set; }

        public DateTimeOffset CreatedDate { get; set; }

        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
