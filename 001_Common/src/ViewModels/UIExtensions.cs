/*
 * Extension methods give any IHasUIExtensions object one entry point for validation, commands,
 * queries, events, toasts, alerts, action sheets and navigation. Services are always resolved from
 * the static DependencyResolver, and the element is never used beyond selecting the extensions.
 * Validation, command and query calls run inside PerformTaskAsync, so a throwing dispatcher yields
 * a fallback value instead of an exception. Toasts, alerts and navigation build a command or query
 * and send it through those same dispatch methods, so they share the same failure handling.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Common.Commands;
using Common.Contracts.UI.Commands;
using Common.Contracts.UI.Queries;
using Common.Events;
using Common.Forms;
using Common.Queries;
using Common.Validation;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;


namespace Common.ViewModels
{
    public static class UIExtensions
    {
        /// <summary>
        /// Awaits the action and returns its result; on any exception it returns defaultValue
        /// instead of rethrowing. When showLoader is true it first increments the shared _tasks
        /// counter.
        /// </summary>
        public static async Task<T> PerformTaskAsync<T>(this IHasUIExtensions element, Func<Task<T>> action, bool showLoader = true, T defaultValue = default)
        {
            if (showLoader)
                _tasks++;
            try
            {
                return await action();
            }
            catch(Exception e)
            {
                // A non-default fallback is returned without reporting; only when the fallback
                // equals default(T) is the exception sent to App Center through
                // Crashes.TrackError. For example, the command overloads below pass a non-null
                // CommandResponse, so their failures skip TrackError, while FetchByIdAsync passes
                // no fallback, so its failures are reported and yield default.
                if (!object.Equals(defaultValue, default(T))) 
                    return defaultValue;
                Crashes.TrackError(e);
                return defaultValue;
            }
        }

        /// <summary>
        /// No fallback is passed, so a failed validation call is reported and the result is null.
        /// </summary>
        public static async Task<IEnumerable<IValidationResult>> ValidateCommandAsync<T>(this IHasUIExtensions element, T command, bool showLoader = true)
        {
            return await element.PerformTaskAsync(async () =>
            {
                var helper = element.GetService<IValidationDispatcher>();
                return await helper.ValidateAsync(command);
            }, showLoader);
        }

        /// <summary>
        /// If dispatching throws, the caller gets a CommandResponse holding a single "Critical
        /// Failure" validation result rather than an exception. The three overloads differ only in
        /// how the command is typed when it is handed to ICommandDispatcher.
        /// </summary>
        public static async Task<ICommandResponse> DispatchCommandAsync(this IHasUIExtensions element, object command, bool showLoader = true)
        {
            return await element.PerformTaskAsync(async () => 
            {
                var helper = element.GetService<ICommandDispatcher>();
                return await helper.DispatchAsync(command);
            }, showLoader, new CommandResponse( new IValidationResult[]{ new ValidationResult("Critical Failure") }));
        } 

        public static async Task<ICommandResponse> DispatchCommandAsync<TCommand>(this IHasUIExtensions element, TCommand command, bool showLoader = true)
        {
            return await element.PerformTaskAsync(async () => 
            {
                var helper = element.GetService<ICommandDispatcher>();
                return await helper.DispatchAsync(command);
            }, showLoader, new CommandResponse( new IValidationResult[]{ new ValidationResult("Critical Failure") }));
        } 

        /// <summary>
        /// The typed fallback carries default(TResponse) as its payload alongside the same failure
        /// message.
        /// </summary>
        public static async Task<ICommandResponse<TResponse>> DispatchCommandAsync<TCommand, TResponse>(this IHasUIExtensions element, TCommand command, bool showLoader = true)
        {
            return await element.PerformTaskAsync(async () => 
            {
                var helper = element.GetService<ICommandDispatcher>();
                return await helper.DispatchAsync<TCommand, TResponse>(command);
            }, showLoader, new CommandResponse<TResponse>(default, new IValidationResult[]{ new ValidationResult("Critical Failure") }));
        } 


        /// <summary>
        /// query defaults to null because TQuery is a class; a failure returns defaultValue, which
        /// is reported to App Center only when it equals default(TResponse).
        /// </summary>
        public static Task<TResponse> DispatchQueryAsync<TQuery, TResponse>(this IHasUIExtensions element, TQuery query = default, bool showLoader = true, TResponse defaultValue = default) where TQuery : class, new()
        {
            return element.PerformTaskAsync(async () => 
            {
                var helper = element.GetService<IQueryDispatcher>();
                return await helper.DispatchAsync<TQuery, TResponse>(query);
            }, showLoader, defaultValue);
        }

        /// <summary>
        /// Synchronous form of DispatchQueryAsync run through AsyncHelper.RunSynchronously, so the
        /// calling thread waits for the result.
        /// </summary>
        public static TResponse DispatchQuery<TQuery, TResponse>(this IHasUIExtensions element, TQuery query = default, bool showLoader = true, TResponse defaultValue = default) where TQuery : class, new()
        {
            return Common.Threading.Tasks.AsyncHelper.RunSynchronously(()=> element.DispatchQueryAsync<TQuery, TResponse>(query, showLoader, defaultValue));
        }

        public static Task<TResponse> FetchByIdAsync<TResponse>(this IHasUIExtensions element, object id, bool showLoader = true)
        {
            return element.PerformTaskAsync(async () => {
                var dispatcher = element.GetService<IQueryDispatcher>();
                // The id is wrapped in a FetchByIdQuery; a failure yields default(TResponse).
                return await dispatcher.DispatchAsync<FetchByIdQuery, TResponse>(new FetchByIdQuery(id));
            }, showLoader);
        }

        /// <summary>
        /// Not wrapped in PerformTaskAsync, so an exception from the event dispatcher reaches the
        /// caller.
        /// </summary>
        public static Task RaiseEventAsync<T>(this IHasUIExtensions element, T evt)
        {
            return DependencyResolver.GetService<IEventDispatcher>(default).RaiseEventAsync(evt);
        }

        /// <summary>
        /// The subscription stays active until the returned IDisposable is disposed.
        /// </summary>
        public static IDisposable ListenEvent<T>(this IHasUIExtensions element, Action<T> onEvent)
        {
            return DependencyResolver.GetService<IEventAggregator>(default).Observe<T>()
            .Subscribe(onEvent);
        }

        private static volatile int _tasks = 0;
        private static volatile bool _loadingAnimation = false;


        public static IDisposable ListenEventOnce<T>(this IHasUIExtensions element, Action<T> onEvent)
        {
            IDisposable disposable = null;
            disposable = DependencyResolver.GetService<IEventAggregator>(default).Observe<T>()
            .Subscribe(t=>  
            {
                // Disposing before calling onEvent stops further deliveries even if the handler
                // throws; the null check covers an event that arrives before Subscribe has
                // returned and the variable has been assigned.
                disposable?.Dispose();
                onEvent(t);        
            });
            return disposable;
        }

        public static void BeginInvokeOnMainThread(this IHasUIExtensions element, Action action)
        {
            Common.Forms.Device.BeginInvokeOnMainThread(action);
        }
        public static Task BeginInvokeOnMainThreadAsync(this IHasUIExtensions element, Func<Task> action)
        {
            return Common.Forms.Device.BeginInvokeOnMainThreadAsync(action);
        }

        /// <summary>
        /// Toasts pass showLoader as false and ignore the command response.
        /// </summary>
        public static Task ToastErrorAsync(this IHasUIExtensions element, string message)
        {
            return element.DispatchCommandAsync(ToastMessageCommand.Error(message), false);
        }

        public static Task ToastSuccessAsync(this IHasUIExtensions element, string message)
        {
            return element.DispatchCommandAsync(ToastMessageCommand.Success(message), false);
        }

        public static Task ToastInfoAsync(this IHasUIExtensions element, string message)
        {
            return element.DispatchCommandAsync(ToastMessageCommand.Information(message), false);
        }


        /// <summary>
        /// Navigation commands use the default showLoader value of true.
        /// </summary>
        public static Task NavigateBack(this IHasUIExtensions element)
        {
            return element.DispatchCommandAsync(new NavigateBackCommand());
        }

        public static Task NavigateToRoot(this IHasUIExtensions element)
        {
            return element.DispatchCommandAsync(new NavigationCommand(NavigationCommand.Root));
        }

        public static Task NavigateTo<T>(this IHasUIExtensions element, params object[] arguments)
        {
            return element.DispatchCommandAsync(new NavigationCommand(typeof(T), arguments));
        }
        
        /// <summary>
        /// recordHistory is copied to the command's RecordHistory; the overload above leaves it at
        /// the command's own default.
        /// </summary>
        public static Task NavigateTo<T>(this IHasUIExtensions element, bool recordHistory, params object[] arguments)
        {
            return element.DispatchCommandAsync(new NavigationCommand(typeof(T), arguments){ RecordHistory = recordHistory});
        }

        /// <summary>
        /// A prebuilt Page is always navigated with RecordHistory set to true.
        /// </summary>
        public static Task NavigateTo(this IHasUIExtensions element, Page instance)
        {
            return element.DispatchCommandAsync(new NavigationCommand(instance){ RecordHistory = true});
        }


        /// <summary>
        /// Resolves to the query's string result, or to null if dispatching throws.
        /// </summary>
        public static Task<string> DisplayActionSheet(this IHasUIExtensions element, string title, string cancel, string destruction, params string[] buttons)
        {
            return element.DispatchQueryAsync<ActionSheetQuery, string>(new ActionSheetQuery
            {
                DestructAction = destruction,
                Title = title,
                CancelAction = cancel,
                Actions = buttons
            }, false);
        }

        /// <summary>
        /// Resolves to false if dispatching throws.
        /// </summary>
        public static Task<bool> DisplayAlert(this IHasUIExtensions element, string title, string message, string ok, string cancel)
        {
            return element.DispatchQueryAsync<AlertMessageQuery, bool>(new AlertMessageQuery
            {                    
                Title = title,
                Message = message,
                Cancel = cancel,
                Accept = ok
            }, false);
        }

        /// <summary>
        /// This one-button variant sets no Accept text and sends the AlertMessageQuery through the
        /// command dispatcher instead of the query dispatcher, awaiting it but ignoring the
        /// response.
        /// </summary>
        public static async Task DisplayAlert(this IHasUIExtensions element, string title, string message, string cancel)
        {
            await element.DispatchCommandAsync(new AlertMessageQuery
            {                    
                Title = title,
                Message = message,
                Cancel = cancel
            }, false);
        }

        /// <summary>
        /// element is ignored; resolution goes to the static DependencyResolver with a default
        /// argument.
        /// </summary>
        public static T GetService<T>(this IHasUIExtensions element)
          where T : class
        {
            return DependencyResolver.GetService<T>(default);
        }

        public static IEnumerable<T> GetServices<T>(this IHasUIExtensions element)
        where T : class
        {
            return DependencyResolver.GetServices<T>();
        }

        
    }
}
