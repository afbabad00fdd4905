/*
 * Stores property values in a dictionary keyed by the calling member's name, so a property body is
 * just Get and Set. Set always raises PropertyChanged with the old and new values, carried in the
 * derived event args below. It then runs any callbacks registered for that property with
 * WhenPropertyChanged. Dispose disposes stored values that are IDisposable and empties the store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Common.Collections;
using Xamarin.Forms;

namespace Common.ViewModels
{
    public abstract class Observable : INotifyPropertyChanged, IDisposable
    {
        #region _propertyBag

        private readonly IDictionary<string, object> _propertyBag = new Dictionary<string, object>();

        /// <summary>
        /// Callbacks per property name, run in registration order on each change; CleanUp clears
        /// them.
        /// </summary>
        private readonly Dictionary<string, List<Action<object, object>>> _whenPropertyChanged =
            new Dictionary<string, List<Action<object, object>>>();

        protected virtual void CleanUp()
        {
            _whenPropertyChanged.Clear();
        }

        protected virtual void WhenPropertyChanged(string property, Action doThis)
        {
            if (!_whenPropertyChanged.ContainsKey(property))
                _whenPropertyChanged[property] = new List<Action<object, object>>();

            // Parameterless callbacks are wrapped in the (old, new) form, so one list holds both
            // kinds.
            _whenPropertyChanged[property].Add((o, n) => { doThis(); });
        }

        protected virtual void WhenPropertyChanged(string property, Action<object, object> doThis)
        {
            if (!_whenPropertyChanged.ContainsKey(property))
                _whenPropertyChanged[property] = new List<Action<object, object>>();

            _whenPropertyChanged[property].Add(doThis);
        }

        protected void WhenPropertyChanged(Action doThis, params string[] properties)
        {
            foreach (var property in properties)
                WhenPropertyChanged(property, doThis);
        }

        protected void WhenPropertyChanged(Action<object, object> doThis, params string[] properties)
        {
            foreach (var property in properties)
                WhenPropertyChanged(property, doThis);
        }

        /// <summary>
        /// The first read stores the default, so later reads return that value even if the default
        /// expression changes. The cast throws InvalidCastException if a different type was Set
        /// under the same name. A blank name returns the default without storing it.
        /// </summary>
        protected T Get<T>(T defaultValue, [CallerMemberName] string propertyName = null)
        {
            if (string.IsNullOrWhiteSpace(propertyName))
                return defaultValue;

            if (!_propertyBag.ContainsKey(propertyName)) _propertyBag[propertyName] = defaultValue;
            return (T) _propertyBag[propertyName];
        }

        /// <summary>
        /// The factory is called on every read, even when a value is already stored.
        /// </summary>
        protected T Get<T>(Func<T> defaultValueFactory, [CallerMemberName] string propertyName = null)
        {
            return Get<T>(defaultValueFactory(), propertyName);
        }

        protected T Get<T>([CallerMemberName] string propertyName = null)
        {
            return Get<T>(default(T), propertyName);
        }

        /// <summary>
        /// There is no equality check, so setting the same value still notifies. On the first Set
        /// the old value is null.
        /// </summary>
        protected virtual void Set<T>(T value, [CallerMemberName] string propertyName = null)
        {
            object oldValue = null;

            if (_propertyBag.ContainsKey(propertyName))
                oldValue = _propertyBag[propertyName];

            _propertyBag[propertyName] = value;

            OnPropertyChanged(propertyName, oldValue, value);
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null, object oldValue = null,
            object newValue = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName, oldValue, newValue));

            // Callbacks are iterated over a copy, so a callback may register more callbacks
            // without breaking the loop.
            if (_whenPropertyChanged.ContainsKey(propertyName)) foreach (var action in _whenPropertyChanged[propertyName].ToArray()) action(oldValue, newValue);
        }

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null, object oldValue = null,
            object newValue = null)
        {
            OnPropertyChanged(propertyName, oldValue, newValue);
        }

        protected virtual void NotifyPropertyChanged([CallerMemberName] string propertyName = null, object oldValue = null,
            object newValue = null)
        {
            OnPropertyChanged(propertyName, oldValue, newValue);
        }

        #endregion

        public virtual void Dispose()
        {
            foreach (var kvp in _propertyBag)
                if (kvp.Value is IDisposable disposable)
                    disposable.Dispose();

            _propertyBag.Clear();
        }
    }
    /// <summary>
    /// Derives from the framework type, so binding sees an ordinary event; handlers can cast to
    /// read the old and new values.
    /// </summary>
    public class PropertyChangedEventArgs : System.ComponentModel.PropertyChangedEventArgs
    {
        public object OldValue { get; set; }
        public object NewValue { get; set; }

        public PropertyChangedEventArgs(string propertyName, object oldValue, object newValue) :base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
