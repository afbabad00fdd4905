/*
 * Progress report for one syncing type: saved count, status, and current and next page numbers.
 */
using System;

namespace Common.Contracts.Sync
{
    public class SyncTypeProgress
    {
        public Type Type { get; set; }
        public long Saved { get; set; }
        public SyncStatus Status { get; set; }
        public int Page { get; set; }
        public int NextPage { get; set; }
    }
}
