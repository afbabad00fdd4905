/*
 * Events carrying a dispatched query with its result, as settable object properties or, in the
 * generic form, typed values set by the constructor.
 */
namespace Common.Events
{
    public class QueryDispatched : EventBase
    {
        public object Query { get; set; }

        public object Result { get; set; }
    }

    public class QueryDispatched<TQuery, TResult> : EventBase
    {
        public QueryDispatched(TQuery query, TResult result)
        {
            Query = query;
            Result = result;
        }

        public TQuery Query { get; set; }

        public TResult Result { get; set; }
    }
}
