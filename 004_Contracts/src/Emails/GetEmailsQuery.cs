/*
 * Holds only an optional LastUpdatedSince time and has no base type.
 */
using Common.Data;
using System;

namespace Contracts.Emails
{
    public class GetEmailsQuery 
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
