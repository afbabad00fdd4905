/*
 * Persists paging progress for a sync in progress by copying the next page and saved count into
 * the status. LastPage is stamped with the current time unless nothing has been saved or paged.
 * SyncCommandHandler resumes from this page if LastPage is under 10 minutes old.
 */
using Common.Contracts.Sync;
using Common.Events;
using System;
using System.Threading.Tasks;

namespace Common.Handlers.Sync
{
    public class SyncTypeProgressEventHandler
        : IEventHandlerAsync<SyncTypeProgress>
    {
        private readonly IRepository<SyncStatus> _syncStatusRepository;

        public SyncTypeProgressEventHandler(IRepository<SyncStatus> syncStatusRepository)
        {
            _syncStatusRepository = syncStatusRepository;
        }

        public async Task HandleAsync(SyncTypeProgress raisedEvent)
        {
            raisedEvent.Status.Page = raisedEvent.NextPage;
            raisedEvent.Status.Saved = raisedEvent.Saved;
            // For example, Saved 0 with NextPage 0 clears LastPage, while Saved 50 with NextPage 2
            // records the current time.
            if (raisedEvent.Status.Saved <= 0 && raisedEvent.Status.Page <= 0)
            {
                raisedEvent.Status.LastPage = null;
            }
            else
            {
                raisedEvent.Status.LastPage = DateTimeOffset.Now;
            }
            await _syncStatusRepository.AddAsync(raisedEvent.Status);
        }
    }

}
