/*
 * Query for acceptance status, whose only input is an optional change cutoff.
 */
using System;

namespace Contracts.TermsConditions
{
    public class GetAcceptedStatusQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
