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
}
