/*
 * Handles a delete command in three overridable steps on its entity. Before is empty by default,
 * OnExecuting removes the entity from the repository, and After raises a Deleted event. Unlike the
 * create handler, T does not need a parameterless constructor.
 */
using Common.Data;
using Common.Events;

namespace Common.Commands
{
	public class DeleteCommandHandler<T> : RepositoryCommandHandler<T, DeleteCommand<T>> where T : class
	{
		public DeleteCommandHandler(IEventDispatcher events, IRepository<T> repository) : base(events, repository) { }
		public override void Execute(DeleteCommand<T> command)
		{
			Before(command.Entity);
			OnExecuting(command.Entity);
			After(command.Entity);
		}
		protected virtual void After(T entity) => this.Events.RaiseEvent(new Deleted<T>(entity));
		protected virtual void Before(T entity) { }

		protected virtual void OnExecuting(T entity) => Repository.Remove(entity);
	}

	/// <summary>
	/// Runs the same steps as DeleteCommandHandler; only its declared interface list differs.
	/// </summary>
	public class DeleteCommandHandler2<T> : RepositoryCommandHandler<T, DeleteCommand<T>>, ICommandHandler<DeleteCommand<T>> where T : class
	{
		public DeleteCommandHandler2(IEventDispatcher events, IRepository<T> repository) : base(events, repository) { }
		public override void Execute(DeleteCommand<T> command)
		{
			Before(command.Entity);
			OnExecuting(command.Entity);
			After(command.Entity);
		}
		protected virtual void After(T entity) => this.Events.RaiseEvent(new Deleted<T>(entity));
		protected virtual void Before(T entity) { }

		protected virtual void OnExecuting(T entity) => Repository.Remove(entity);
	}
}
