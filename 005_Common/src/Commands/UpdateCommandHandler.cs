using Common.Data;
using Common.Events;

namespace Common.Commands
{
	public class UpdateCommandHandler<T> : RepositoryCommandHandler<T, UpdateCommand<T>> where T : class
	{
		public UpdateCommandHandler(IEventDispatcher events, IRepository<T> repository) : base(events, repository) { }
		public override void Execute(UpdateCommand<T> command)
		{
			Repository.Add(command.Entity);
			this.Events.RaiseEvent(new Updated<T>(command.Entity));
		}
	}
}
