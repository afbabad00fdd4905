/*
 * Event for an updated item, handing it to the base constructor.
 */
namespace Common.Events
{
    public class Updated<T> : EntityBaseEvent<T>
    {
        public Updated(T item)
            : base(item)
        {

        }
    }
}
