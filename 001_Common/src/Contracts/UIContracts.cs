using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Common.Contracts.UI
{
    /// <summary>The running application, whose MainPage the UI handlers navigate from.</summary>
    public interface IApplicationRoot
    {
        Page MainPage { get; }
    }
}

namespace Common.Services
{
    /// <summary>Gives the page the user sees now.</summary>
    public interface IViewAccessor
    {
        Page View { get; }
    }
}

namespace Common.ViewModels
{
    /// <summary>A page that a view model drives.</summary>
    public interface IView
    {
        event EventHandler Appearing;
        event EventHandler Disappearing;
        void SendAppearing();
    }

    /// <summary>A view model, seen through the page it drives.</summary>
    public interface IViewModel
    {
        IView View { get; }
    }

    public interface IViewModel<TView> where TView : IView
    {
        TView View { get; }
    }

    /// <summary>Marks the types that UIExtensions serve.</summary>
    public interface IHasUIExtensions
    {
    }
}

namespace Common.Contracts.UI.Commands
{
    /// <summary>
    /// Navigates to a Shell route, to a new page of ViewType built from the Parameters' values in
    /// order, or to a page instance; RecordHistory keeps the page it leaves on the stack.
    /// </summary>
    public class NavigationCommand
    {
        public const string Root = "//";

        public NavigationCommand(string route) => Route = route;

        public NavigationCommand(Type viewType, params object[] arguments)
        {
            ViewType = viewType;
            Parameters = (arguments ?? new object[0]).Select((x, i) => new KeyValuePair<string, object>(i.ToString(), x)).ToDictionary(x => x.Key, x => x.Value);
        }

        public NavigationCommand(Page viewInstance) => ViewInstance = viewInstance;

        public string Route { get; set; }
        public Type ViewType { get; set; }
        public Page ViewInstance { get; set; }
        public IDictionary<string, object> Parameters { get; set; } = new Dictionary<string, object>();
        public bool RecordHistory { get; set; }
    }

    /// <summary>Goes back from CurrentPage, or from the page on view when it is null.</summary>
    public class NavigateBackCommand
    {
        public Page CurrentPage { get; set; }
    }

    /// <summary>Shows a page of ViewType, built with the Parameters, or a page instance, as a modal.</summary>
    public class ModalCommand
    {
        public Type ViewType { get; set; }
        public Page ViewInstance { get; set; }
        public object[] Parameters { get; set; } = new object[0];
    }

    public class ToastMessageCommand
    {
        public enum ToastMessageType { Information, Success, Warning, Error }

        public ToastMessageType Type { get; set; }
        public string Text { get; set; }

        public static ToastMessageCommand Error(string text) => new ToastMessageCommand { Type = ToastMessageType.Error, Text = text };
        public static ToastMessageCommand Success(string text) => new ToastMessageCommand { Type = ToastMessageType.Success, Text = text };
        public static ToastMessageCommand Information(string text) => new ToastMessageCommand { Type = ToastMessageType.Information, Text = text };
    }
}

namespace Common.Contracts.UI.Queries
{
    /// <summary>An alert: with Accept it asks and answers true for accept, without it only tells.</summary>
    public class AlertMessageQuery
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Accept { get; set; }
        public string Cancel { get; set; }
    }

    /// <summary>Asks the user to pick one of the Actions; answers the chosen text.</summary>
    public class ActionSheetQuery
    {
        public string Title { get; set; }
        public string CancelAction { get; set; }
        public string DestructAction { get; set; }
        public IEnumerable<string> Actions { get; set; } = new string[0];
    }
}
