/*
 * Returns the stored sync status for a type, matched by the type's full name. If no record
 * matches, it returns a new status with a null LastSync, so this handler never returns null.
 */
using Common.Collections;
using Common.Commands;
using Common.Contracts.Connectivity;
using Common.Contracts.Sync;
using Common.Queries;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Handlers.Sync
{
    public class SyncStatusQueryHandler
        : IQueryHandlerAsync<SyncStatusQuery, SyncStatus>
    {
        private readonly IRepository<SyncStatus> _syncStatusRepository;

        public SyncStatusQueryHandler(IRepository<SyncStatus> syncStatusRepository)
        {
            _syncStatusRepository = syncStatusRepository;
        }

        public async Task<SyncStatus> HandleAsync(SyncStatusQuery query)
        {
            // Only the first matching record is used if several share a type name.
            var syncStatus = (await _syncStatusRepository.GetListAsync(x => x.Type == query.Type.FullName)).FirstOrDefault();
            if (syncStatus == null)
            {
                syncStatus = new SyncStatus { LastSync = null, Type = query.Type.FullName };
            }
            return syncStatus;
        }
    }

}
