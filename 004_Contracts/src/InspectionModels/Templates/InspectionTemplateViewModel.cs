/*
 * View shape of a template that adds separate field, question and company lists on top of
 * everything InspectionTemplate already carries.
 */
using System.Collections.Generic;
using Contracts.Companies;
using Contracts.InspectionModels.TemplateItems;

namespace Contracts.InspectionModels.Templates
{
    public class InspectionTemplateViewModel : InspectionTemplate
    {
        /// <summary>
        /// Typed as InspectionTemplateItem, not InspectionTemplateItemField, so fields placed here
        /// use the item shape.
        /// </summary>
        public List<InspectionTemplateItem> Fields { get; set; }
        public List<InspectionTemplateViewItem> Questions { get; set; }
        public List<Company> Companies { get; set; }
    }
}
