/*
 * Handles a create command in three overridable steps on its entity. Before does nothing by
 * default, OnExecuting adds the entity to the repository, and After raises a Created event.
 */
using Common.Data;
using Common.Events;

namespace Common.Commands
{
	public class CreateCommandHandler<T> : RepositoryCommandHandler<T, CreateCommand<T>> where T : class, new()
	{
		public CreateCommandHandler(IEventDispatcher events, IRepository<T> repository) : base(events, repository) { }
		public override void Execute(CreateCommand<T> command)
		{
			Before(command.Entity);
			OnExecuting(command.Entity);
			After(command.Entity);
		}
		protected virtual void After(T entity) => this.Events.RaiseEvent(new Created<T>(entity));
		protected virtual void Before(T entity) { }

		protected virtual void OnExecuting(T entity) => Repository.Add(entity);
	}
}
