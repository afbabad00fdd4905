/*
 * Adds the initiator's company, name and cell number to every BreakdownRequestModel field.
 */
using Common.Data;

namespace Contracts.BreakdownRequest
{
    public class BreakdownRequestViewModel : BreakdownRequestModel
    {
        public string CompanyInitiator { get; set; }
        public string InitiatorCell { get; set; }
        public string InitiatorName { get; set; }
    }
}
