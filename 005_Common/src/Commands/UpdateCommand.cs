/*
 * Marker type for update commands, adding nothing to EntityCommand<T>.
 */
namespace Common.Commands
{
    public class UpdateCommand<T> : EntityCommand<T>
    {
    }
}
