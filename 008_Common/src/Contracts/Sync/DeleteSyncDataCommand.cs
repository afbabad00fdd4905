/*
 * Command message naming the Type whose synced data is to be deleted.
 */
using System;

namespace Common.Contracts.Sync
{
    public class DeleteSyncDataCommand
    {
        public Type Type { get; set; }
    }
}
