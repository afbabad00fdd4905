/*
 * Marks an entity command as a delete request for the delete handlers.
 */
namespace Common.Commands
{
	public class DeleteCommand<T> : EntityCommand<T> { }
}
