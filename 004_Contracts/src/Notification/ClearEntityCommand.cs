/*
 * Command with no members beyond its base.
 */
using Common.Data;

namespace Contracts.Notification
{
    public class ClearEntityCommand : IdentityModel<string>
    {
    }
}
