using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Commands;
using Common.Contracts.Commands;
using Common.Contracts.Sync;
using Common.Queries;

namespace Common.Handlers.Sync
{
    /// <summary>
    /// A process-wide timer that runs its work first after StartIn and then every Interval of the
    /// start command; a tick that comes while the last run still goes is skipped.
    /// </summary>
    public abstract class SyncTimer<TSelf> where TSelf : SyncTimer<TSelf>, new()
    {
        private readonly object _lock = new object();
        private Timer _timer;
        private int _running;

        public static TSelf Instance { get; } = new TSelf();
        public static bool Enabled { get; private set; }

        protected SyncContinuouslyCommand Command { get; private set; }
        protected ICommandDispatcher CommandDispatcher { get; private set; }

        public void Start(SyncContinuouslyCommand command, ICommandDispatcher commandDispatcher)
        {
            Command = command;
            CommandDispatcher = commandDispatcher;
            Start();
        }

        /// <summary>
        /// Starts again with the settings of the last start command; without one it does nothing.
        /// </summary>
        public void Start()
        {
            lock (_lock)
            {
                if (Command == null) return;
                _timer?.Dispose();
                _timer = new Timer(_ => TickAsync(), null, Command.StartIn, Command.Interval);
                Enabled = true;
            }
        }

        public void Stop()
        {
            lock (_lock)
            {
                Pause();
                Enabled = false;
            }
        }

        /// <summary>
        /// Halts the ticks but stays enabled, so Start() resumes them.
        /// </summary>
        public void Pause()
        {
            lock (_lock)
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        private async Task TickAsync()
        {
            if (Interlocked.Exchange(ref _running, 1) == 1) return;
            try
            {
                await RunAsync();
            }
            catch (Exception)
            {
                // A failed run is left for the next tick.
            }
            finally
            {
                _running = 0;
            }
        }

        protected abstract Task RunAsync();
    }

    /// <summary>
    /// Dispatches the start command's SyncCommand on every tick.
    /// </summary>
    public class ContinuousSync : SyncTimer<ContinuousSync>
    {
        protected override Task RunAsync() => CommandDispatcher.DispatchAsync(Command.Data);
    }

    /// <summary>
    /// Sends the queued commands, oldest first, on every tick. A command that failed
    /// ExceptionRetryThreshold times is passed over; with ExceptionMustBlock a failure ends the run
    /// so later commands keep their order.
    /// </summary>
    public class RestCommandSyncTimer : SyncTimer<RestCommandSyncTimer>
    {
        protected override async Task RunAsync()
        {
            var settings = Command.Commands ?? new RestCommandSyncCommand();
            var queued = await DependencyResolver.GetService<IQueryDispatcher>()
                .DispatchAsync<RestCommandQuery, Paged<RestCommandModel>>(new RestCommandQuery { Dispatched = false, PageSize = int.MaxValue });

            foreach (var model in queued)
            {
                if (model.ErrorCount >= settings.ExceptionRetryThreshold) continue;
                try
                {
                    (await CommandDispatcher.DispatchAsync(model)).EnsureSuccess();
                }
                catch (Exception) when (!settings.ExceptionMustBlock)
                {
                }
            }
        }
    }
}
