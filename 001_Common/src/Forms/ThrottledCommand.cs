/*
 * Two ICommand types that ignore Execute calls arriving too soon after the last one: the generic
 * type needs more than 2 seconds, the non-generic more than 1. The guard is a busy flag plus a
 * timestamp set when Execute returns. An async delegate is started but not awaited, so the
 * timestamp marks when its task was returned, not when the task finished. CanExecuteChanged is
 * never raised.
 */
#pragma warning disable S3168 // Release awaited tasks
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Common.Forms
{
    public class ThrottledCommand<T> : ICommand
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// The default value lies far in the past, so the first call always passes the time check.
        /// </summary>
        private DateTimeOffset _lastExecuted;
        private bool _executing;
        private Func<T, Task> _toExecute;

        public ThrottledCommand(Func<Task> action) => _toExecute = x => action();
        public ThrottledCommand(Func<T, Task> action) => _toExecute = x => action(x);

        public ThrottledCommand(Action action) => _toExecute = x =>
        {
            action();
            return Task.CompletedTask;
        };

        public ThrottledCommand(Action<T> action) => _toExecute = x =>
        {
            action(x);
            return Task.CompletedTask;
        };

        public bool CanExecute(object parameter)
        {
            if (_executing)
            {
                return false;
            }

            // Example: a run that finished at 10:00:00 blocks a tap at 10:00:01.5, since 1.5 is
            // not greater than 2, and allows one at 10:00:02.1.
            return DateTimeOffset.Now.Subtract(_lastExecuted).TotalSeconds > 2;
        }

        public void Execute(object parameter)
        {
            if (!CanExecute(parameter))
            {
                return;
            }

            try
            {
                _executing = true;
                _toExecute?.Invoke((T)parameter);
            }
            finally
            {
                // This is set in finally, so a delegate that throws still starts the wait window.
                _lastExecuted = DateTimeOffset.Now;
                _executing = false;
            }
        }
    }

    public class ThrottledCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        private DateTimeOffset _lastExecuted;
        private bool _executing;
        private Func<object, Task> _toExecute;

        public ThrottledCommand(Func<Task> action) => _toExecute = x => action();
        public ThrottledCommand(Func<object, Task> action) => _toExecute = action;

        public bool CanExecute(object parameter)
        {
            if (_executing)
            {
                return false;
            }

            // The non-generic command uses a shorter window: after a run at 10:00:00, a tap at
            // 10:00:01.2 is allowed.
            return DateTimeOffset.Now.Subtract(_lastExecuted).TotalSeconds > 1;
        }

        public void Execute(object parameter)
        {
            if (!CanExecute(parameter))
            {
                return;
            }

            try
            {
                _executing = true;
                // The parameter is passed through uncast, unlike the generic version, which casts
                // it to T.
                _toExecute?.Invoke(parameter);
            }
            finally
            {
                _lastExecuted = DateTimeOffset.Now;
                _executing = false;
            }
        }
    }
}
#pragma warning restore S3168 // Release awaited tasks
