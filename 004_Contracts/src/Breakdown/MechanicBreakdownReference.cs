/*
 * Extends BreakdownReferenceModel with vehicle, registration, driver, description and VIN text. It
 * adds a Status typed BreakdownStatusMechanic beside the two statuses it inherits.
 */
using Contracts.BreakdownMechanics;

namespace Contracts.Breakdown
{
    public class MechanicBreakdownReference: BreakdownReferenceModel
    {
        public  string Vehicle { get; set; }
        public  string Registration { get; set; }
        public string DriverName { get; set; }
        public string Description { get; set; }
        public string VinNumber { get; set; }
        public BreakdownStatusMechanic Status { get; set; }



    }
}
