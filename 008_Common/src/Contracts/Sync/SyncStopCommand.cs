/*
 * Command message that stops syncing, with an optional reason.
 */
namespace Common.Contracts.Sync
{
    public class SyncStopCommand
    {
        public string Reason { get; set; }
    }
}
