/*
 * Starts and stops the two singleton timers, ContinuousSync and RestCommandSyncTimer. It also
 * pauses or resumes them when an API's connectivity changes.
 */
using Common.Commands;
using Common.Contracts.Connectivity;
using Common.Contracts.Sync;
using Common.Events;
using System.Threading.Tasks;

namespace Common.Handlers.Sync
{
    public class SyncContinuouslyCommandHandler
        : ICommandHandlerAsync<SyncContinuouslyCommand>,
        ICommandHandlerAsync<SyncContinuouslyStopCommand>,
        IEventHandlerAsync<ApiConnectivityChangedEvent>
    {
        /// <summary>
        /// Static switch: when false, connectivity events leave both timers untouched.
        /// </summary>
        public static bool ApiConnectivitySensitive = true;

        private readonly ICommandDispatcher _commandDispatcher;

        public SyncContinuouslyCommandHandler(
            ICommandDispatcher commandDispatcher
           )
        {
            _commandDispatcher = commandDispatcher;
        }

        public Task ExecuteAsync(SyncContinuouslyCommand command)
        {
            // Both timers receive the command and the dispatcher here. The later connectivity
            // handler restarts them with the parameterless Start.
            ContinuousSync.Instance.Start(command, _commandDispatcher);
            RestCommandSyncTimer.Instance.Start(command, _commandDispatcher);
            return Task.CompletedTask;
        }

        public Task ExecuteAsync(SyncContinuouslyStopCommand command)
        {
            ContinuousSync.Instance.Stop();
            RestCommandSyncTimer.Instance.Stop();

            return Task.CompletedTask;
        }

        public Task HandleAsync(ApiConnectivityChangedEvent raisedEvent)
        {
            if (!ApiConnectivitySensitive)
            {
                return Task.CompletedTask;
            }

            // Only timers reported as Enabled react. The event's single API decides the outcome,
            // so one API going offline pauses both timers.
            if (RestCommandSyncTimer.Enabled)
            {
                if (!raisedEvent.RestApi.IsOnline)
                {
                    RestCommandSyncTimer.Instance?.Pause();
                }
                else
                {
                    RestCommandSyncTimer.Instance?.Start();
                }
            }
            if (ContinuousSync.Enabled)
            {
                if (!raisedEvent.RestApi.IsOnline)
                {
                    ContinuousSync.Instance?.Pause();
                }
                else
                {
                    ContinuousSync.Instance?.Start();
                }
            }

            return Task.CompletedTask;
        }
    }

}
