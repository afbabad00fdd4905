/*
 * Declares no members beyond those its IdentityModel<string> base supplies.
 */
using Common.Data;
using Common.Commands;

namespace Contracts.Admin
{
    public class DeleteAdminCommand:IdentityModel<string>
    {
        
    }
}
