namespace Common.Events
{
    /// <summary>
    ///     Event raised when a query is about to be dispatched
    /// </summary>
    public class QueryDispatching : EventBase
    {
        public object Query { get; set; }
    }

    /// <summary>
    ///     Event raised when a query is about to be dispatched.
    /// </summary>
    public class QueryDispatching<TQuery> : EventBase
    {
        public QueryDispatching(TQuery query)
        {
            Query = query;
        }

        public QueryDispatching()
        {

        }

        public TQuery Query { get; set; }
    }
}
