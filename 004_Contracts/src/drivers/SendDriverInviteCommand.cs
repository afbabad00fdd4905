/*
 * Declares no members, so it carries only what IdentityModel<string> provides.
 */
using Common.Data;

namespace Contracts.drivers
{
    public class SendDriverInviteCommand : IdentityModel<string>
    {

    }
}
