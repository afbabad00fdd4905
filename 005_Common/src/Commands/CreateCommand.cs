/*
 * Marks an entity command as a create request, which CreateCommandHandler processes.
 */
namespace Common.Commands
{
	public class CreateCommand<T> : EntityCommand<T> { }
}
