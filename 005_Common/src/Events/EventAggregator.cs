using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace Common.Events
{
    public interface IEventAggregator
    {
        void Publish(object raisedEvent);
        IDisposable Subscribe<TEvent>(Action<TEvent> handler);
        IObservable<TEvent> Observe<TEvent>();
    }

    /// <summary>
    /// In-process publish/subscribe: every published event goes to the subscribers of its type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        public static EventAggregator Default { get; } = new EventAggregator();

        private readonly List<KeyValuePair<Type, Action<object>>> _subscribers = new List<KeyValuePair<Type, Action<object>>>();

        public void Publish(object raisedEvent)
        {
            if (raisedEvent == null) return;

            KeyValuePair<Type, Action<object>>[] subscribers;
            lock (_subscribers)
                subscribers = _subscribers.Where(x => x.Key.IsInstanceOfType(raisedEvent)).ToArray();

            foreach (var subscriber in subscribers)
                subscriber.Value(raisedEvent);
        }

        public IDisposable Subscribe<TEvent>(Action<TEvent> handler)
        {
            var subscriber = new KeyValuePair<Type, Action<object>>(typeof(TEvent), x => handler((TEvent)x));
            lock (_subscribers)
                _subscribers.Add(subscriber);
            return new Subscription(() => { lock (_subscribers) _subscribers.Remove(subscriber); });
        }

        /// <summary>The published events of one type as a stream; each observer is a subscriber.</summary>
        public IObservable<TEvent> Observe<TEvent>() => Observable.Create<TEvent>(observer => Subscribe<TEvent>(observer.OnNext));

        private sealed class Subscription : IDisposable
        {
            private Action _dispose;
            public Subscription(Action dispose) => _dispose = dispose;
            public void Dispose()
            {
                _dispose?.Invoke();
                _dispose = null;
            }
        }
    }
}
