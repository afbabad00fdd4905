/*
 * Declares a process-push command type with no members beyond those of IdentityModel<Guid>.
 */
using System;
using Common.Data;

namespace Common.Push.Contracts.Pushing
{
    public class ProcessPushCommand : IdentityModel<Guid>
    {
    }
}
