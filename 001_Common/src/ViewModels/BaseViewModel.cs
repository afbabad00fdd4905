/*
 * Ties a screen model to the lifetime of its view. The view's Appearing and Disappearing events
 * run OnShow and OnHide on pool threads. Those methods start and stop a one-second poll and flip
 * IsShowing, and three seconds after a hide they tear down show-scoped state and may dispose.
 * Event subscriptions go into one of two lists: one is emptied by CleanUp, the other by Dispose.
 * Registering a WhenPropertyChanged callback also adds the property to a polled set. Each tick
 * reads that property by reflection, hashes it, and raises a property change when the hash moves.
 */
using Common.Contracts.UI;
using Common.Events;
using Common.Forms;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Common.Cryptography;
using System.Collections;
using System.Threading;
using System.Reflection;

namespace Common.ViewModels
{
    public abstract class BaseViewModel<TView> : ValidationObservable, IHasUIExtensions, IViewModel<TView>, IViewModel where TView : IView
    {   
        /// <summary>
        /// Fires modelNotifier_Tick on a pool thread; it is null whenever StopTimer has run.
        /// </summary>
        Timer _modelNotifyTimer;
        /// <summary>
        /// Cleared before the timer is disposed, so a tick already running on another thread sees
        /// it and returns at its next check.
        /// </summary>
        bool _modelNotifyTimerRunning;

        /// <summary>
        /// Subscriptions that CleanUp disposes when the screen hides; the list below holds those
        /// disposed only by Dispose.
        /// </summary>
        List<IDisposable> _eventSubscriptionWhileShowing = new List<IDisposable>();
        List<IDisposable> _eventSubscriptionWhileAlive = new List<IDisposable>();
        /// <summary>
        /// Polled properties, keyed by property path. The same instance is passed as the timer
        /// state, so it is cleared rather than reassigned.
        /// </summary>
        Dictionary<string, ObservableDetail> _observables = new Dictionary<string, ObservableDetail>();
        Dictionary<string, ICommand> _commands = new Dictionary<string, ICommand>();

        IView IViewModel.View => View;
        ILogger<BaseViewModel<TView>> Logger => this.GetService<ILogger<BaseViewModel<TView>>>();

        /// <summary>
        /// Set 200 ms after each show to whether the page was then in a navigation or modal stack.
        /// OnHide disposes only when it is true.
        /// </summary>
        public bool IsDisposable
        {
            get { return Get(false); }
            private set { Set(value); }
        }

        public bool IsShowing
        {
            get { return Get(false); }
            private set { Set(value); }
        }

        #region Commands
        protected Task Timeout(double milliseconds, Action action)
        {
            return Timeout(TimeSpan.FromMilliseconds(milliseconds), action);
        }

        /// <summary>
        /// Runs the action on the thread pool after the delay. Exceptions surface only in the
        /// returned task, which OnShow and OnHide do not await.
        /// </summary>
        protected Task Timeout(TimeSpan time, Action action)
        {
            return Task.Run(async () =>
            {
                await Task.Delay(time);

                action();
            });
        }

        /// <summary>
        /// Each call stores a new ThrottledCommand under a fresh Guid key, so propertyName is not
        /// used as the key and repeated calls return distinct commands. CleanUp empties the
        /// dictionary.
        /// </summary>
        protected ICommand CreateCommand(Func<object, Task> action, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            propertyName = Guid.NewGuid().ToString();

            if (!_commands.ContainsKey(propertyName))
                _commands[propertyName] = new ThrottledCommand<object>(action);

            return _commands[propertyName];
        }

        protected ICommand CreateCommand<T>(Func<T, Task> action, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            propertyName = Guid.NewGuid().ToString();

            if (!_commands.ContainsKey(propertyName))
                _commands[propertyName] = new ThrottledCommand<T>(action);

            return _commands[propertyName];
        }

        protected ICommand CreateCommand(Func<Task> action, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            propertyName = Guid.NewGuid().ToString();

            if (!_commands.ContainsKey(propertyName))
                _commands[propertyName] = new ThrottledCommand(action);

            return _commands[propertyName];
        }

        /// <summary>
        /// Synchronous actions are wrapped to return a completed task, so the same ThrottledCommand
        /// type can run them.
        /// </summary>
        protected ICommand CreateCommand(Action action, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            propertyName = Guid.NewGuid().ToString();

            if (!_commands.ContainsKey(propertyName))
                _commands[propertyName] = new ThrottledCommand(() => { action(); return Task.CompletedTask; });

            return _commands[propertyName];
        }

        protected ICommand CreateCommand<T>(Action<T> action, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            propertyName = Guid.NewGuid().ToString();

            if (!_commands.ContainsKey(propertyName))
                _commands[propertyName] = new ThrottledCommand<T>((arg) => { action(arg); return Task.CompletedTask; });

            return _commands[propertyName];
        }
        #endregion

        #region Event Subscriptions
        /// <summary>
        /// The caller builds its own subscription on the aggregator's stream of T. As with OnEvent,
        /// onlyWhileShowing picks the list it is added to, and the returned handle disposes it and
        /// drops it from that list.
        /// </summary>
        public IDisposable OnObserve<T>(Func<IObservable<T>, IDisposable> onObserve, bool onlyWhileShowing = true)
        {
            var observable = onObserve(this.GetService<IEventAggregator>().Observe<T>());
            var subscriptions = onlyWhileShowing ? _eventSubscriptionWhileShowing : _eventSubscriptionWhileAlive;

            subscriptions.Add(observable);

            return new CompositeDisposable(new IDisposable[] {
                observable,

                new DisposableAction(() => subscriptions.Remove(observable))
            });
        }

        /// <summary>
        /// The filter, when given, runs before onEvent. With onlyWhileShowing the subscription ends
        /// at the next CleanUp, otherwise only at Dispose. Disposing the returned handle ends it
        /// early and removes it from whichever list holds it.
        /// </summary>
        public IDisposable OnEvent<T>(Action<T> onEvent, Func<T, bool> filter = null, bool onlyWhileShowing = true)
        {
            var observable = this.GetService<IEventAggregator>().Observe<T>();

            if (filter != null)
                observable = observable.Where(filter);

            var subscription = observable.Subscribe(onEvent);
            
            if (onlyWhileShowing)
                _eventSubscriptionWhileShowing.Add(subscription);
            else
                _eventSubscriptionWhileAlive.Add(subscription);

            return new CompositeDisposable(new IDisposable[] {
                subscription,

                new DisposableAction(() => { if (onlyWhileShowing) _eventSubscriptionWhileShowing.Remove(subscription); else _eventSubscriptionWhileAlive.Remove(subscription); })
            });
        }

        public IDisposable OnEventOnce<T>(Action<T> onEvent, Func<T, bool> filter = null, bool onlyWhileShowing = true)
        {
            // Both subscriptions take the filter and onlyWhileShowing, so the first T event that
            // passes the filter runs onEvent and then disposes both.
            var initial = OnEvent<T>(onEvent, filter, onlyWhileShowing);

            IDisposable cleanup = null;
            // The lambda captures the variable cleanup, not its value, so it sees the assigned
            // handle once an event arrives.
            cleanup = OnEvent<T>((args) =>
            {
                initial?.Dispose();
                cleanup?.Dispose();
            }, filter, onlyWhileShowing);

            return new CompositeDisposable(new [] { initial, cleanup });
        }
        
        #endregion

        #region Lifecycle

        public TView View { get; }

        /// <summary>
        /// Initialize runs from this base constructor, before a derived constructor's body, so
        /// overrides cannot rely on fields that the derived constructor sets.
        /// </summary>
        protected BaseViewModel(TView view)
        {
            View = view;

            if (View != null)
            {
                View.Appearing += View_Appearing;
                View.Disappearing += View_Disappearing;
            }

            Initialize();
        }

        /// <summary>
        /// Views that are not Pages count as never in the stack. That keeps IsDisposable false and
        /// stops OnHide from disposing.
        /// </summary>
        private bool IsInStack()
        {
            if (View is Page page)
            {
                var pages = new List<Page>();

                var application = this.GetService<IApplicationRoot>();
                
                pages.AddRange(application?.MainPage?.Navigation?.NavigationStack ?? new Page[0]);
                pages.AddRange(application?.MainPage?.Navigation?.ModalStack ?? new Page[0]);

                return pages.Contains(page);
            }
            else
                return false;
        }

        /// <summary>
        /// NavigateBackCommand is recreated on each show. The 200 ms stack check is not awaited, so
        /// the returned task completes first.
        /// </summary>
        protected virtual Task OnShow()
        {
            NavigateBackCommand = CreateCommand(() => this.NavigateBack());

            StartTimer();

            IsShowing = true;

            Timeout(200, () => IsDisposable = IsInStack());

            return Task.FromResult(true);
        }

        /// <summary>
        /// Example: the screen hides at t=0. At t=3 s, if no show has happened, CleanUp runs. If
        /// the page has also left both stacks and IsDisposable was true after the last show,
        /// Dispose follows. A show within those 3 s skips both.
        /// </summary>
        protected virtual Task OnHide()
        {
            IsShowing = false;
            
            Timeout(3000, () =>
            {
                if (!IsShowing)
                    CleanUp();

                if (!IsShowing && !IsInStack() && IsDisposable)
                    Dispose();
            });

            return Task.FromResult(true);
        }

        /// <summary>
        /// Ends the poll and the show-lifetime subscriptions; the alive list survives until
        /// Dispose. base.CleanUp drops every WhenPropertyChanged callback, including any registered
        /// in Initialize.
        /// </summary>
        protected override void CleanUp()
        {
            StopTimer();

            _eventSubscriptionWhileShowing.ForEach(x => x.Dispose());
            _eventSubscriptionWhileShowing.Clear();

            _observables?.Clear();
            _commands?.Clear();

            base.CleanUp();
        }

        void StartTimer()
        {
            StopTimer();

            // The first tick comes after 50 ms, then one every second.
            _modelNotifyTimer = new Timer(modelNotifier_Tick, _observables, TimeSpan.FromMilliseconds(50), TimeSpan.FromMilliseconds(1000));
            _modelNotifyTimerRunning = true;
        }

        void StopTimer()
        {
            if (_modelNotifyTimer == null)
                return;

            _modelNotifyTimerRunning = false;

            _modelNotifyTimer?.Dispose();
            _modelNotifyTimer = null;
        }
        
        #endregion

        #region Observables

        /// <summary>
        /// Besides storing the callback, this starts polling the property. Changes made without
        /// Set, such as mutating a list in place, then still raise notifications.
        /// </summary>
        protected override void WhenPropertyChanged(string property, Action doThis)
        {
            base.WhenPropertyChanged(property, doThis);

            Observe(property);
        }

        protected override void WhenPropertyChanged(string property, Action<object, object> doThis)
        {
            base.WhenPropertyChanged(property, doThis);

            Observe(property);
        }

        /// <summary>
        /// Snapshots the current value as the baseline and restarts the timer, so the first
        /// comparison comes about 50 ms later. Dotted paths are allowed.
        /// </summary>
        protected void Observe(string property)
        {
            _observables[property] = new ObservableDetail(property, GetPropertyValue(this, property));

            StartTimer();
        }

        /// <summary>
        /// The timer stops once nothing is left to poll.
        /// </summary>
        protected void UnObserve(string property)
        {
            if (_observables.ContainsKey(property))
                _observables.Remove(property);

            if (!_observables.Any())
                StopTimer();
        }

        /// <summary>
        /// Runs on a pool thread, so OnPropertyChanged and its callbacks run off the UI thread. The
        /// running flag is rechecked between the slow steps because StopTimer may run at the same
        /// time.
        /// </summary>
        void modelNotifier_Tick(object state)
        {
            if (!_modelNotifyTimerRunning)
                return;

            // Any exception, such as a null step in a dotted path, ends this tick silently; later
            // ticks try again.
            try
            {
                var observables = (IDictionary<string, ObservableDetail>)state;

                // Keys are copied first, so Observe or UnObserve during a tick does not disturb
                // the loop.
                foreach (var key in observables.Keys.ToArray())
                {
                    if (!_modelNotifyTimerRunning)
                        return;

                    var currentValue = GetPropertyValue(this, key);

                    if (!_modelNotifyTimerRunning)
                        return;

                    string currentHash = "";

                    if (currentValue is IList enumerable)
                        currentHash = new ArrayList(enumerable)
                            .GetMD5Hash();
                    else
                        currentHash = currentValue.GetMD5Hash();

                    if (!_modelNotifyTimerRunning)
                        return;

                    // UnObserve may have removed the key since the copy was taken.
                    if (observables.ContainsKey(key))
                    {
                        var detail = observables[key];

                        if (detail.Hash != currentHash)
                        {
                            observables[key] = new ObservableDetail(key, currentValue);
                            
                            // When the stored hash is blank, the new value is stored without
                            // raising a change.
                            if (!string.IsNullOrWhiteSpace(detail.Hash))
                                OnPropertyChanged(key, detail.CurrentValue, currentValue);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Walks dotted paths one segment at a time: "Order.Customer.Name" reads Order, then
        /// resolves "Customer.Name" on that value. A missing public property yields null, while a
        /// null intermediate object throws ArgumentException.
        /// </summary>
        private static object GetPropertyValue(object src, string propName)
        {
            if (src == null) throw new ArgumentException("Value cannot be null.", "src");
            if (propName == null) throw new ArgumentException("Value cannot be null.", "propName");

            if (propName.Contains("."))//complex property
            {
                var parts = propName.Split(new char[] { '.' }, 2);
                return GetPropertyValue(GetPropertyValue(src, parts[0]), parts[1]);
            }
            else
            {
                var prop = src.GetType().GetProperty(propName);
                return prop != null ? prop.GetValue(src, null) : null;
            }
        }

        #endregion

        public ICommand NavigateBackCommand
        {
            get { return Get<ICommand>(); }
            private set { Set(value); }
        }

        protected virtual void Initialize()
        {

        }

        /// <summary>
        /// The hide path is queued on the pool and not awaited; the IsShowing check skips it when
        /// the screen is already hidden.
        /// </summary>
        private void View_Disappearing(object sender, EventArgs e)
        {
            if (IsShowing)
            {
                Task.Run(async () =>
                {
                    await OnHide();
                });
            }
        }

        private void View_Appearing(object sender, EventArgs e)
        {
            if (!IsShowing)
            {
                Task.Run(async () =>
                {
                    await OnShow();
                });
            }
        }

        /// <summary>
        /// Unhooks the view first so no new show starts, then ends the alive subscriptions and runs
        /// the hide path if the screen is still showing. base.Dispose then disposes the stored
        /// property values.
        /// </summary>
        public override void Dispose()
        {
            if (View != null)
            {
                View.Appearing -= View_Appearing;
                View.Disappearing -= View_Disappearing;
            }

            _eventSubscriptionWhileAlive.ForEach(x => x.Dispose());
            _eventSubscriptionWhileAlive.Clear();

            View_Disappearing(this, EventArgs.Empty);
            
            base.Dispose();
        }

    }
}
