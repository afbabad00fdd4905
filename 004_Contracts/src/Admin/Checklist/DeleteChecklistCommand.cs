/*
 * Carries nothing beyond what it inherits from IdentityModel<string>.
 */
using Common.Data;
namespace Contracts.Admin.Checklist
{
    public class DeleteChecklistCommand:IdentityModel<string>
    {
    }
}
