/*
 * Command pairing what IdentityModel<string> provides with a list of InspectionTemplateItemField
 * entries; the list has no initializer, so it is null until assigned.
 */
using System.Collections.Generic;
using Common.Data;
using Contracts.InspectionModels.TemplateItems;

namespace Contracts.InspectionContracts.InspectionTemplateItems
{
    public class UpdateTemplateInspectionFieldsCommand : IdentityModel<string>
    {
        public List<InspectionTemplateItemField> InspectionTemplateItemFields { get; set; }
    }
}
