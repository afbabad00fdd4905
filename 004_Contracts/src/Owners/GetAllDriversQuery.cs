/*
 * Holds one nullable LastUpdatedSince filter, which may be left null.
 */
using System;
namespace Contracts.Owners
{
    public class GetAllDriversQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
