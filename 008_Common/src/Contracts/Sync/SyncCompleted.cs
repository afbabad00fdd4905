/*
 * Empty marker message that carries no data beyond its type.
 */
namespace Common.Contracts.Sync
{

    public class SyncCompleted
    {
    }
}
