/*
 * Command describing a new template: an InspectionTypeId, a Name, lists of items and item fields,
 * a SilverBadges count and a CreateBreakdownOnGold flag. Neither list has an initializer, so each
 * stays null until the sender supplies it.
 */
using System.Collections.Generic;
using Contracts.InspectionModels.TemplateItems;
using Common.Data;

namespace Contracts.InspectionContracts.InspectionTemplates
{
    public class CreateInspectionTemplateCommand : IdentityModel<string>
    {
        public string InspectionTypeId { get; set; }
        public string Name { get; set; }
        public List<InspectionTemplateItem> InspectionTemplateItems { get; set; }
        public List<InspectionTemplateItemField> InspectionTemplateItemFields { get; set; }
        public int SilverBadges { get; set; }
        public bool CreateBreakdownOnGold { get; set; }
    }
}
