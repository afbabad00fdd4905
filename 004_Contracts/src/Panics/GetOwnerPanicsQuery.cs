/*
 * Pairs a nullable LastUpdatedSince with an Offline flag that is false unless set.
 */
using System;
namespace Contracts.Panics
{
    public class GetOwnerPanicsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public bool Offline { get; set; }
    }
}
