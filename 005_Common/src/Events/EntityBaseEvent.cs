namespace Common.Events
{
    public abstract class EntityBaseEvent<T> : EventBase
    {
        protected EntityBaseEvent(T item)
        {
            Item = item;
        }

        public T Item { get; set; }
    }

    public class Created<T> : EntityBaseEvent<T>
    {
        public Created(T item) : base(item) { }
    }

    public class Deleted<T> : EntityBaseEvent<T>
    {
        public Deleted(T item) : base(item) { }
    }
}
