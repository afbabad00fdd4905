/*
 * Base for command handlers that dispatch events and keep a repository of TEntity for subclasses
 * to use.
 */
using Common.Events;

namespace Common.Commands
{
    public abstract class RepositoryCommandHandler<TEntity, TCommand>: EventBasedCommandHandler<TCommand>
    {
        protected IRepository<TEntity> Repository;

        protected RepositoryCommandHandler(IEventDispatcher events, IRepository<TEntity> repository) : base(events)
        {
            Repository = repository;
        }
    }
}
