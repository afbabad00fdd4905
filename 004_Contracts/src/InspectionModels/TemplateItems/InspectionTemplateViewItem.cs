/*
 * A template item with three extra string ids added for display.
 */
using Contracts.InspectionModels.Enums;

namespace Contracts.InspectionModels.TemplateItems
{
    public class InspectionTemplateViewItem : InspectionTemplateItem
    {

        public string RedId { get; set; }
        public string OrangeId { get; set; }
        public string GreenId { get; set; }
    }
}
