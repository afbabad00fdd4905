/*
 * Extends BreakdownRequestModel with the initiator's company, name and cell, plus a username and
 * role grouped for UserModel logging.
 */
using Common.Data;

namespace Contracts.BreakdownRequest
{
    public class CreateBreakdownFromRequestCommand : BreakdownRequestModel
    {
        public string CompanyInitiator { get; set; }
        public string InitiatorCell { get; set; }
        public string InitiatorName { get; set; }
        #region For UserModel Logging Properties
        public string InitiatorUsername { get; set; }
        public string InitiatorRole { get; set; }
        #endregion
    }
}
