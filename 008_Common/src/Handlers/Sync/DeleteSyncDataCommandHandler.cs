using Common.Commands;
using Common.Contracts.Sync;
using Common.Events;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Common.Handlers.Sync
{
    /// <summary>
    /// Empties the local repository of the synced type and drops its sync status, so the next sync
    /// fetches everything again; raises SyncTypeDeleted with what was removed.
    /// </summary>
    public class DeleteSyncDataCommandHandler
        : ICommandHandlerAsync<DeleteSyncDataCommand>
    {
        private readonly IRepository<SyncStatus> _syncStatusRepository;
        private readonly IEventDispatcher _eventDispatcher;

        public DeleteSyncDataCommandHandler(IRepository<SyncStatus> syncStatusRepository, IEventDispatcher eventDispatcher)
        {
            _syncStatusRepository = syncStatusRepository;
            _eventDispatcher = eventDispatcher;
        }

        public async Task ExecuteAsync(DeleteSyncDataCommand command)
        {
            var deleteAll = typeof(DeleteSyncDataCommandHandler).GetMethod(nameof(DeleteAllAsync), BindingFlags.NonPublic | BindingFlags.Static);
            var deleted = await (Task<ICollection>)deleteAll.MakeGenericMethod(command.Type).Invoke(null, new object[0]);

            var statuses = await _syncStatusRepository.GetListAsync(x => x.Type == command.Type.FullName);
            await _syncStatusRepository.RemoveAsync(statuses.ToArray());

            await _eventDispatcher.RaiseEventAsync(SyncTypeDeleted.ForType(command.Type, deleted));
        }

        private static async Task<ICollection> DeleteAllAsync<T>()
        {
            var repository = DependencyResolver.GetService<IRepository<T>>();
            var items = (await repository.GetListAsync(q => q)).ToArray();
            await repository.RemoveAsync(items);
            return items;
        }
    }
}
