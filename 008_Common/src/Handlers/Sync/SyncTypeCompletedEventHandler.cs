/*
 * Persists a repository type's status when its sync completes. LastSync advances to the newest
 * LastModifiedOn among the saved items, optionally falling back to the newest item in the
 * repository. Page and LastPage are then reset, so the next run starts fresh instead of resuming.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using Common.Contracts.Sync;
using Common.Data;
using Common.Events;

namespace Common.Handlers.Sync
{
    public class SyncTypeCompletedEventHandler
        : IEventHandlerAsync<SyncTypeCompleted>
    {
        public static bool FallbackToRepositoryLastModifiedOn { get; set; } = false;
        /// <summary>
        /// Replaceable strategy. It starts from the previous LastSync and keeps the latest non-null
        /// LastModifiedOn. For example, a previous T1 with items at T0 and T2 yields T2. Items that
        /// do not implement ILastModifiedOn are ignored.
        /// </summary>
        public static Func<SyncTypeCompleted, DateTimeOffset?> LastSyncGetter { get; set; } = raisedEvent =>
        {
            DateTimeOffset? lastSyncOn = raisedEvent.Status.LastSync;
            foreach (var item in raisedEvent.Saved)
            {
                if (item is ILastModifiedOn lme)
                {
                    if (lme.LastModifiedOn != null)
                    {
                        if (lastSyncOn == null)
                        {
                            lastSyncOn = lme.LastModifiedOn;
                        }
                        else
                        {
                            if (lme.LastModifiedOn >= lastSyncOn)
                            {
                                lastSyncOn = lme.LastModifiedOn;
                            }
                        }
                    }
                }
            }

            return lastSyncOn;
        };

        private readonly IRepository<SyncStatus> _syncStatusRepository;

        public SyncTypeCompletedEventHandler(IRepository<SyncStatus> syncStatusRepository)
        {
            _syncStatusRepository = syncStatusRepository;
        }

        /// <summary>
        /// Loads every stored item of the type through the one-parameter
        /// RepositoryExtensions.GetList and takes the largest LastModifiedOn. It returns null if
        /// none of the items implement ILastModifiedOn.
        /// </summary>
        private DateTimeOffset? GetRepositoryLastModifiedOn(SyncTypeCompleted raisedEvent)
        {
            var repoType = typeof(IRepository<>).MakeGenericType(raisedEvent.Type);
            var repo = DependencyResolver.GetService(repoType);
            var mi = typeof(RepositoryExtensions).GetMethods().FirstOrDefault(x => x.Name == "GetList" && x.GetParameters().Length == 1).MakeGenericMethod(raisedEvent.Type);
            var obj = mi.Invoke(null, new object[] { repo });
            var lastLastModified = ((IEnumerable)obj).OfType<ILastModifiedOn>().OrderByDescending(x => x.LastModifiedOn).FirstOrDefault();
            return lastLastModified?.LastModifiedOn;
        }

        public async Task HandleAsync(SyncTypeCompleted raisedEvent)
        {
            var lastSyncOn = LastSyncGetter(raisedEvent);
            if (FallbackToRepositoryLastModifiedOn && !lastSyncOn.HasValue)
            {
                lastSyncOn = GetRepositoryLastModifiedOn(raisedEvent);
            }
            raisedEvent.Status.Page = 0;
            // When neither source yields a value, the previous LastSync is kept.
            raisedEvent.Status.LastSync = lastSyncOn ?? raisedEvent.Status.LastSync;
            raisedEvent.Status.LastPage = null;
            // Saved becomes the number of items from this run.
            raisedEvent.Status.Saved = raisedEvent.Saved.Count;
            await _syncStatusRepository.AddAsync(raisedEvent.Status);
        }
    }

}
