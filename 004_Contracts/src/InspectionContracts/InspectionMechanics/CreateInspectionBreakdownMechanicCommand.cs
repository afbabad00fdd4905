/*
 * Links a breakdown and a mechanic by their string ids and adds registration, vehicle and
 * description text, with no base identity.
 */
namespace Contracts.InspectionContracts.InspectionMechanics
{
    public class CreateInspectionBreakdownMechanicCommand
    {
        public string BreakdownModelId { get; set; }

        public string MechanicModelId { get; set; }

        public string RegistrationNumber { get; set; }

        public string Vehicle { get; set; }

        public string Description { get; set; }
    }
}
