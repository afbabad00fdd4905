/*
 * Command message that stops continuous syncing, with an optional reason.
 */
namespace Common.Contracts.Sync
{
    public class SyncContinuouslyStopCommand
    {
        public string Reason { get; set; }
    }
}
