/*
 * Per-type sync record with an int identity: the type name as a string, current page, saved count,
 * and optional last-page, last-sync and last-attempt times.
 */
using Common.Data;
using System;

namespace Common.Contracts.Sync
{
    public class SyncStatus : UniqueIdentityModel<int>
    {
        public string Type { get; set; }
        public int Page { get; set; }
        public long Saved { get; set; }
        public DateTimeOffset? LastPage { get; set; }
        public DateTimeOffset? LastSync { get; set; }
        public DateTimeOffset? LastAttempt { get; set; }
    }
}
