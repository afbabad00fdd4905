using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Common.ViewModels
{
    /// <summary>
    /// An observable collection whose change notifications can be held back: inside a
    /// DelayNotifications scope nothing is raised, and one Reset is raised when the last scope ends
    /// if anything changed.
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        private int _delayed;
        private bool _changed;

        public IDisposable DelayNotifications()
        {
            _delayed++;
            return new DisposableAction(() =>
            {
                if (--_delayed > 0 || !_changed) return;
                _changed = false;
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(Count)));
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            });
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_delayed > 0) _changed = true;
            else base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_delayed == 0) base.OnPropertyChanged(e);
        }
    }

    /// <summary>An observable collection changed in bulk, with one notification for the whole operation.</summary>
    public class BulkObservableCollection<T> : ObservableCollectionEx<T>
    {
        public IDisposable BeginBulkOperation() => DelayNotifications();
    }
}
