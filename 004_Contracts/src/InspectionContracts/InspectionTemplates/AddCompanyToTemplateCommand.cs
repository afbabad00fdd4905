/*
 * Command adding a CompanyId and an Unassign flag to IdentityModel<string>; Unassign defaults to
 * false.
 */
using Common.Data;

namespace Contracts.InspectionContracts.InspectionTemplates
{
    public class AddCompanyToTemplateCommand: IdentityModel<string>
    {
        public string CompanyId { get; set; }
        public bool Unassign { get; set; }
    }
}
