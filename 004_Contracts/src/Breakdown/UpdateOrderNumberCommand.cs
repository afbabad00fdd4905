/*
 * Carries a new OrderNumber and an Inspection flag on an IdentityModel<string> base.
 */
using Common.Data;
using Contracts.InspectionModels.Inspectionbreakdowns;

namespace Contracts.Breakdown
{
    public class UpdateOrderNumberCommand:IdentityModel<string>
    {
        public  string  OrderNumber { get; set; }
        public bool Inspection { get; set; }
    }
}
