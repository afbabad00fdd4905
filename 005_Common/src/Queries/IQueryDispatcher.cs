using System.Threading.Tasks;

namespace Common.Queries
{
    public interface IQueryDispatcher
    {
        TResult Dispatch<TQuery, TResult>(TQuery query);
        Task<TResult> DispatchAsync<TQuery, TResult>(TQuery query);
    }

    public interface IQueryHandler<in TQuery, TResult>
    {
        TResult Handle(TQuery query);
    }

    public interface IQueryHandlerAsync<in TQuery, TResult>
    {
        Task<TResult> HandleAsync(TQuery query);
    }

    public static class QueryDispatcherExtensions
    {
        /// <summary>Dispatches a new TQuery, for queries that carry nothing.</summary>
        public static TResult Dispatch<TQuery, TResult>(this IQueryDispatcher dispatcher) where TQuery : new() =>
            dispatcher.Dispatch<TQuery, TResult>(new TQuery());
    }
}
