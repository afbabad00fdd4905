/*
 * Copies offline data from each online REST API into local repositories, one API after another.
 * Static state lets only one sync run at a time across handler instances. ExecuteAsync walks the
 * APIs, and SyncDataAsync runs each API's schedules under a semaphore. SyncSchedule pages through
 * the API with a reflected RequestAsync call, saves each page into IRepository<T> and raises
 * SyncTypeProgress and SyncTypeCompleted so status is persisted. A SyncStopCommand sets a shared
 * flag that every loop checks, then waits until the running sync clears itself.
 */
using Common.Collections;
using Common.Commands;
using Common.Contracts.Commands;
using Common.Contracts.Connectivity;
using Common.Contracts.Sync;
using Common.Data;
using Common.Events;
using Common.Queries;
using Common.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Handlers.Sync
{
    public class SyncCommandHandler
        : ICommandHandlerAsync<SyncCommand>,
        ICommandHandlerAsync<SyncStopCommand>
    {
        private readonly ICommandDispatcher _commandDispatcher;
        private readonly IQueryDispatcher _queryDispatcher;
        private readonly IEventDispatcher _eventDispatcher;
        private readonly IEnumerable<IRestApi> _restApis;
        private readonly IRestService _restService;

        /// <summary>
        /// Static and therefore shared by all instances. It is non-null while a sync runs and is
        /// reset in ExecuteAsync's finally block.
        /// </summary>
        private static volatile SyncCommand _currentSync = null;
        /// <summary>
        /// Checked between APIs, between schedules and before each page request, so a stop takes
        /// effect at the next such point rather than mid-request.
        /// </summary>
        private static volatile bool _stopSync = false;

        public SyncCommandHandler(
            IQueryDispatcher queryDispatcher,
            IEventDispatcher eventDispatcher,
            ICommandDispatcher commandDispatcher,
            IEnumerable<IRestApi> restApis,
            IRestService restService)
        {
            _queryDispatcher = queryDispatcher;
            _eventDispatcher = eventDispatcher;
            _commandDispatcher = commandDispatcher;
            _restApis = restApis;
            _restService = restService;
        }

        /// <summary>
        /// Every progress message is dropped for Silent commands, including error reports.
        /// </summary>
        private async Task NotifyAsync(SyncCommand command, string text, Type type = null)
        {
            if (!command.Silent)
            {
                await _eventDispatcher.RaiseEventAsync(new SyncTypeStatusEvent { Text = text, Type = type });
            }
        }

        private async Task NotifyAsync(SyncCommand command, string text, Type type, long completedItems, long? totalItems)
        {
            if (!command.Silent)
            {
                await _eventDispatcher.RaiseEventAsync(new SyncTypeStatusEvent { Text = text, Type = type, CompletedItems = completedItems, TotalItems = totalItems });
            }
        }

        public async Task ExecuteAsync(SyncCommand command)
        {
            // A Fresh request pre-empts a running non-fresh sync. The stop call waits until
            // _currentSync is null, so the check below then lets this command start.
            if (_currentSync != null && !_currentSync.Fresh && command.Fresh)
            {
                await ExecuteAsync(new SyncStopCommand());
            }

            if (_currentSync != null)
            {
                // Only manual, non-silent requests are told that they were ignored.
                if (!command.Silent && !command.Automatic)
                {
                    _eventDispatcher.RaiseEventAsync(new SyncHaltedEvent { Reason = "A synchronisation is already in progress..." });
                }
                return;
            }

            try
            {
                // The stop flag is cleared before claiming the slot, so a stale stop from an
                // earlier run does not abort this one at once.
                _stopSync = false;
                _currentSync = command;

                foreach (var api in _restApis)
                {
                    if (!api.IsOnline)
                    {
                        if (!command.Silent && !command.Automatic)
                        {
                            await NotifyAsync(command, $"{api.Name} cannot be accessed");
                        }
                        continue;
                    }

                    await SyncDataAsync(command, api);
                    // A stop aborts the remaining APIs and skips the "up to date" message for this
                    // one.
                    if (_stopSync)
                    {
                        break;
                    }

                    await NotifyAsync(command, $"{api.Name} offline data is up to date");
                }
            }
            catch (Exception ex)
            {
                // An exception from any API or schedule ends the whole run here. It is reported
                // only through NotifyAsync, so silent runs drop it.
                await NotifyAsync(command, $"Error : {ex.Message}");
            }
            finally
            {
                // Clearing the slot releases any stop command polling for it, and SyncCompleted is
                // raised whether the run finished, stopped or failed.
                _currentSync = null;
                await _eventDispatcher.RaiseEventAsync(new SyncCompleted());
            }
        }

        private async Task SyncDataAsync(SyncCommand command, IRestApi api)
        {
            var offSchedules = await api.GetOfflineScheduleAsync(command);
            // With Parallel set and no MaxDegreeOfParallelism, every schedule gets a slot (5
            // schedules give 5). Without Parallel, schedules run one at a time.
            var parallelism = command.Parallel ? command.MaxDegreeOfParallelism ?? offSchedules.Length : 1;
            var semaphore = new SemaphoreSlim(parallelism);
            var tasks = new List<Task>();
            foreach (var schedule in offSchedules)
            {
                if (_stopSync)
                {
                    break;
                }
                // Waits for a free slot before starting the next schedule. WrapSchedule releases
                // the slot when that schedule ends.
                await semaphore.WaitAsync();

                tasks.Add(WrapSchedule(api, command, schedule, semaphore));
            }

            // A failure in any schedule surfaces here after all started schedules finish, and
            // propagates to ExecuteAsync.
            await Task.WhenAll(tasks);
            if (_stopSync)
            {
                return;
            }
            if (!api.IsOnline)
            {
                await NotifyAsync(command, $"{api.Name} is Offline");
            }
        }

        /// <summary>
        /// Releasing in finally keeps a failed schedule from holding its slot, which would
        /// otherwise stall the loop in SyncDataAsync.
        /// </summary>
        private async Task WrapSchedule(IRestApi api, SyncCommand command, RestApiOfflineSchedule schedule, SemaphoreSlim semaphore)
        {
            try
            {
                await SyncSchedule(api, command, schedule);
            }
            finally
            {
                semaphore.Release();
            }
        }

        private async Task SyncSchedule(IRestApi api, SyncCommand command, RestApiOfflineSchedule schedule)
        {
            await Task.Delay(command.PreExecuteScheduleDelay);
            // The schedule is skipped for this run while any undispatched RestCommandModel of a
            // listed command type exists.
            if (schedule.WaitForCommandTypes.AnyAndNotNull())
            {
                var runningCommands = await _queryDispatcher.DispatchAsync<RestCommandQuery, Paged<RestCommandModel>>(
                    new RestCommandQuery
                    {
                        CommandTypes = schedule.WaitForCommandTypes.Select(x => x.AssemblyQualifiedName).ToList(),
                        Dispatched = false
                    });

                if (runningCommands.Any())
                {
                    return;
                }
            }

            if (schedule.RepositoryType == null)
            {
                throw new InvalidOperationException($"RepositoryType must be specified for sync schedule {schedule.Name}");
            }
            if (schedule.ReturnType == null)
            {
                throw new InvalidOperationException($"ReturnType must be specified for sync schedule {schedule.Name}");
            }
            // The repository is resolved by closing IRepository<> over RepositoryType, since the
            // element type is only known at runtime.
            var repositoryType = typeof(IRepository<>).MakeGenericType(schedule.RepositoryType);
            var repository = DependencyResolver.GetService(repositoryType);

            var status = await _queryDispatcher.DispatchAsync<SyncStatusQuery, SyncStatus>(new SyncStatusQuery { Type = schedule.RepositoryType });
            if (status == null)
            {
                status = new SyncStatus { LastSync = null, Type = schedule.RepositoryType.FullName };
            }

            // A Fresh run deletes stored data for the type, re-reads its status and clears
            // LastSync, so the query factory builds a full download.
            if (command.Fresh)
            {
                await _commandDispatcher.DispatchAsync(new DeleteSyncDataCommand { Type = schedule.RepositoryType });
                status = await _queryDispatcher.DispatchAsync<SyncStatusQuery, SyncStatus>(new SyncStatusQuery { Type = schedule.RepositoryType });
                if (status == null)
                {
                    status = new SyncStatus { LastSync = null, Type = schedule.RepositoryType.FullName };
                }
                status.LastSync = null;
            }

            // Resumes an interrupted run if its last page was saved within 10 minutes, continuing
            // at the next page and keeping Saved. For example, a stored Page of 2 saved 4 minutes
            // ago becomes 3, while one saved 15 minutes ago restarts at 0.
            if (status.LastPage != null)
            {
                if ((DateTimeOffset.Now.Subtract(status.LastPage.Value).TotalMinutes > 10))
                {
                    status.LastPage = null;
                    status.Saved = 0;
                    status.Page = 0;
                }
                else
                {
                    status.Page++;
                }
            }
            else
            {
                status.Saved = 0;
                status.Page = 0;
            }

            // Interval throttles non-fresh runs. With a 30-minute interval and a LastAttempt 10
            // minutes ago, the schedule returns without a request.
            if (schedule.Interval != null && !command.Fresh)
            {
                if (status.LastAttempt != null)
                {
                    if ((DateTimeOffset.Now.Subtract(status.LastAttempt.Value) < schedule.Interval.Value))
                    {
                        return;
                    }
                }
            }

            // The query is built from the status, for example from LastSync and Page. No factory,
            // or a null query, means nothing to fetch.
            var query = schedule.QueryFactory?.Invoke(status);
            if (query == null)
            {
                return;
            }
            var cont = false;
            var pagesFetched = 0;
            // The counters start from the resumed Saved count, so totals and progress include
            // items saved before an interruption.
            var fetchItemCount = status.Saved;
            var toSaveCount = status.Saved;
            var savedCount = status.Saved;
            long? totalCount = null;
            object[] pageItems = null;
            var totalItems = new ArrayList();
            var started = DateTimeOffset.Now;

            await NotifyAsync(command, $"Syncing {schedule.Name}", schedule.RepositoryType);

            do
            {
                if (!api.IsOnline || _stopSync)
                {
                    break;
                }
                // Hitting the page cap throws rather than stopping quietly, which fails the whole
                // run. With MaxPageAttempts 0, even the first page throws.
                if (pagesFetched >= command.MaxPageAttempts)
                {
                    throw new InvalidOperationException("MaxPageAttempts has been reached");
                }
                // RequestAsync is closed over ReturnType by reflection. The awaited result is then
                // read back through the task's Result property.
                var requestAsyncGeneric = _restService.GetType().GetMethod("RequestAsync")
                                .MakeGenericMethod(schedule.ReturnType);
                // Maps the query to an HTTP method and path for this API. An unmapped query fails
                // the schedule.
                var operation = api.ResolveOperationAsync(query).Result;
                if (operation == null)
                {
                    throw new InvalidOperationException($"Cannot resolve operation for {query.GetType().FullName} for schedule {schedule.Name}");
                }
                Task resultTask = (Task)requestAsyncGeneric.Invoke(_restService, new object[] { operation.Method, operation.Path, query });
                await resultTask.ConfigureAwait(true);
                var result = resultTask.GetType().GetProperty("Result").GetValue(resultTask);
                if (result == null)
                {
                    break;
                }

                // For paged responses, TotalItems is recorded. PostProcess, when set, receives the
                // whole paged object; otherwise its Items property is unwrapped.
                if (result is IPaged paged)
                {
                    totalCount = paged.TotalItems;
                    if (schedule.PostProcess != null)
                    {
                        result = schedule.PostProcess(result);
                    }
                    else
                    {
                        result = (IEnumerable)paged.GetType().GetProperty("Items").GetValue(paged);
                    }
                }
                else if (schedule.PostProcess != null)
                {
                    result = schedule.PostProcess(result);
                }
                // A single non-enumerable result is treated as a one-item page.
                if (!(result is IEnumerable))
                {
                    result = new object[] { result };
                }
                if (result is IEnumerable resultEnumerable)
                {
                    pageItems = resultEnumerable.Cast<object>().ToArray();
                }
                totalItems.AddRange(pageItems);

                // A zero or negative total becomes 0. A null total stays null because the lifted
                // comparison is false.
                if (totalCount <= 0L)
                {
                    totalCount = 0;
                }

                fetchItemCount += pageItems.Length;
                toSaveCount += pageItems.Length;
                if (pageItems.Any())
                {
                    // Items are copied into an array typed as RepositoryType so that AddAsync gets
                    // a T[]. The copy throws if an item cannot be stored as that type.
                    var pageArray = Array.CreateInstance(schedule.RepositoryType, pageItems.Length);
                    Array.Copy(pageItems, pageArray, pageItems.Length);

                    await (Task)repository.GetType().GetMethod(nameof(IRepository<object>.AddAsync)).Invoke(repository, new object[] { pageArray });
                    savedCount += pageItems.Length;

                    await NotifyAsync(command, $"Syncing {schedule.Name} {fetchItemCount}{(totalCount != null ? $" of {totalCount}" : "")} ", schedule.ReturnType, fetchItemCount, totalCount);
                }
                // Only the first page stamps LastAttempt and raises progress with Page 0, which
                // SyncTypeProgressEventHandler persists.
                if (pagesFetched == 0)
                {
                    status.LastAttempt = DateTimeOffset.Now;
                    await _eventDispatcher.RaiseEventAsync(new SyncTypeProgress { Status = status, Saved = savedCount, Type = schedule.RepositoryType, Page = 0, NextPage = 0 });
                }
                // A query that is not a PagedQuery gets exactly one request.
                if (!(query is PagedQuery pagedQuery))
                {
                    break;
                }
                var nextPage = pagedQuery.Page;
                // Without AutomaticPaging the page number stays, and cont below is false, so only
                // one page is fetched.
                if (schedule.AutomaticPaging)
                {
                    nextPage++;
                }
                // Persists the next page so that an interrupted run can resume there within the
                // 10-minute window.
                await _eventDispatcher.RaiseEventAsync(new SyncTypeProgress { Status = status, Saved = savedCount, Type = schedule.RepositoryType, Page = pagedQuery.Page, NextPage = nextPage });
                pagedQuery.Page = nextPage;
                pagesFetched++;

                // Without a total, fetching continues while pages come back full. With PageSize
                // 50, a page of 50 continues and a page of 30 stops.
                if (totalCount == null && (query is PagedQuery qry))
                {
                    cont = schedule.AutomaticPaging && pageItems.Length > 0
                        && !(pageItems.Length < qry.PageSize);
                    continue;
                }

                // With a total, fetching continues until the fetched count equals it. A total of
                // 120 after 100 fetched continues, and an empty page always stops.
                cont = schedule.AutomaticPaging && totalCount != null && totalCount.GetValueOrDefault() != fetchItemCount && pageItems.Length > 0;
            }
            while (cont);

            if (_stopSync)
            {
                return;
            }

            // Both counts include the resumed Saved value, so this message needs nothing saved
            // either before or now.
            if (toSaveCount == 0)
            {
                await NotifyAsync(command, $"No {schedule.Name} to sync", schedule.ReturnType);
            }

            // Completion is raised only when every counted item was saved.
            // SyncTypeCompletedEventHandler then stores the new LastSync and resets paging.
            if ((toSaveCount > 0) && (savedCount == toSaveCount))
            {
                await NotifyAsync(command, $"Completed {schedule.Name} Sync", schedule.ReturnType, savedCount, totalItems: toSaveCount);
                await _eventDispatcher.RaiseEventAsync(SyncTypeCompleted.ForType(schedule.RepositoryType, started, status, totalItems));
                await _eventDispatcher.RaiseEventAsync(new SyncTypeCompleted(schedule.RepositoryType, started, status, totalItems));
            }
        }

        /// <summary>
        /// Splits a list into consecutive pieces, the last one possibly shorter. Seven items with a
        /// size of 3 give sizes 3, 3 and 1.
        /// </summary>
        private List<List<T>> SplitIntoChunks<T>(List<T> list, int chunkSize)
        {
            if (chunkSize <= 0)
            {
                throw new ArgumentException("Chunk size must be greater than 0");
            }

            List<List<T>> chunkedLists = new List<List<T>>();
            for (int i = 0; i < list.Count; i += chunkSize)
            {
                int length = list.Count - i > chunkSize ? chunkSize : list.Count - i;
                chunkedLists.Add(list.GetRange(i, length));
            }

            return chunkedLists;
        }

        /// <summary>
        /// Runs on the thread pool, sets the stop flag and polls every 100 ms until the running
        /// sync clears _currentSync. It completes at once when nothing is running.
        /// </summary>
        public Task ExecuteAsync(SyncStopCommand command)
        {
            return Task.Run(async () =>
            {
                if (_currentSync != null)
                {
                    _stopSync = true;

                    while (_currentSync != null)
                    {
                        await Task.Delay(100);
                    }
                }
            });
        }
    }

}
