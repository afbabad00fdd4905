/*
 * Marks the current page's fields with the errors from a validation event. For each result that
 * names a member, it looks up the element of that name, attaches a resolved error effect to it,
 * and appends the message to a label named member plus "Validation", making that label visible.
 * Every result that is not a warning is also joined into one alert. The elements, labels and
 * effects it touched are kept in static collections, shared by every binder the container makes,
 * so that Clean can undo exactly those changes. Clean runs at the start of each event and again
 * when the page disappears, and then unsubscribes itself.
 */
using Common.Events;
using Common.Forms;
using Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Common.Handlers.UI.Events
{
    public class ValidationBinder : IEventHandlerAsync<CommandValidationError>
    {
        private readonly IViewAccessor _viewAccessor;
        private static readonly IList<Element> _elementsInError = new List<Element>();
        private static readonly IList<Label> _labels = new List<Label>();
        /// <summary>
        /// Each element gets one cached effect instance, so Clean removes the same object that was
        /// added rather than a newly resolved one.
        /// </summary>
        private static readonly IDictionary<Element, Effect> _effects = new Dictionary<Element, Effect>();

        public ValidationBinder(IViewAccessor viewAccessor)
        {
            _viewAccessor = viewAccessor;
        }

        public async Task HandleAsync(CommandValidationError raisedEvent)
        {
            // When there is no current view, the whole event is ignored.
            var view = _viewAccessor.View;

            if (view != null)
            {
                // ensure it's clean
                Clean(view, EventArgs.Empty);

                // show errors
                var results = raisedEvent.Results.Where(x => x.MemberName != null);

                foreach (var valResult in results)
                {
                    var element = view.FindByName<Element>(valResult.MemberName);
                    // The label is found by naming convention: a MemberName of "Email" looks for a
                    // Label named "EmailValidation".
                    var label = view.FindByName<Label>(valResult.MemberName + "Validation");

                    if (element != null)
                    {
                        // Because of this cache, several results for the same element share one
                        // effect, and the Contains check below stops it from being attached twice.
                        if (!_effects.ContainsKey(element))
                        {
                            _effects[element] = Effect.Resolve("Xamarin.Common.ValidationError");
                        }

                        if (!element.Effects.Contains(_effects[element]))
                        {
                            element.Effects.Add(_effects[element]);
                        }

                        if (!_elementsInError.Contains(element))
                        {
                            _elementsInError.Add(element);
                        }
                    }

                    if (label != null)
                    {
                        if (label.Text == null)
                        {
                            label.Text = string.Empty;
                        }

                        // When one label collects several messages they are separated by newlines;
                        // for example, results "Required" and "Too short" for the same member give
                        // "Required", a newline, then "Too short".
                        if (label.Text.Length > 0)
                        {
                            label.Text += Environment.NewLine;
                        }

                        label.Text += valResult.Message;

                        if (!_labels.Contains(label))
                        {
                            _labels.Add(label);
                            // Visibility is switched on only the first time a label is tracked;
                            // Clean hides it again and clears its text.
                            label.IsVisible = true;
                        }
                    }
                }

                // This takes every result that is not a warning, including results without a
                // MemberName and those already shown beside a field.
                var generalMessages = raisedEvent.Results.Where(x => !x.WarningOnly).Select(x => x.Message);

                if (generalMessages.Any())
                {
                    // Awaiting the alert means the handler completes only after the dialog is
                    // dismissed.
                    await Common.Forms.Device.BeginInvokeOnMainThreadAsync(async () =>
                    {
                        await view.DisplayAlert("Validation Problems", string.Join(Environment.NewLine, generalMessages), "Ok");
                    });
                }

                // add event handler for cleaning things up when we're dismissed
                view.Disappearing += Clean;
            }
        }

        /// <summary>
        /// The method is called directly with the view as sender at the start of HandleAsync. If
        /// that view is a Page, the unsubscribe at the end removes the previous subscription before
        /// HandleAsync adds a new one, so repeated events don't stack handlers.
        /// </summary>
        private void Clean(object sender, EventArgs e)
        {
            // clean
            foreach (var element in _elementsInError)
            {
                if (_effects.ContainsKey(element))
                {
                    element.Effects.Remove(_effects[element]);
                }
            }

            foreach (var label in _labels)
            {
                label.Text = string.Empty;
                label.IsVisible = false;
            }

            // tidy up
            _labels.Clear();
            _elementsInError.Clear();
            // Clearing the cache means the next event resolves fresh effect instances.
            _effects.Clear();

            // remove ourselves
            if (sender is Page page)
            {
                page.Disappearing -= Clean;
            }
        }
    }
}
