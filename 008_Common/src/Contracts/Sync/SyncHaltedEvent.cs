/*
 * Event message saying syncing halted, with the reason as text.
 */
namespace Common.Contracts.Sync
{
    public class SyncHaltedEvent
    {
        public string Reason { get; set; }
    }
}
