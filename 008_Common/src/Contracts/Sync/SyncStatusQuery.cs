/*
 * Query message asking for the sync status of the given Type.
 */
using System;

namespace Common.Contracts.Sync
{
    public class SyncStatusQuery
    {
        public Type Type { get; set; }
    }
}
