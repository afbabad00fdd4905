/*
 * Audit contract holding the last-modified time plus the users who created and last modified the
 * record.
 */
using System;
using Contracts.Users;
namespace Contracts
{
    public interface IUserTrackingInfo
    {
        DateTimeOffset ModifiedDateTime { get; set; }
        UserModel CreatedUserModel { get; set; }
        UserModel ModifiedUserModel { get; set; }
    }
}
