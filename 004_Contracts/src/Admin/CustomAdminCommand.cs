/*
 * Declares an empty Contracts.Admin class with no members of its own.
 */
namespace Contracts.Admin
{
    public class CustomAdminCommand
    {
        
    }
}
