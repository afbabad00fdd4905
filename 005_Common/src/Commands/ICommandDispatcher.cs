using System.Threading.Tasks;

namespace Common.Commands
{
    public interface ICommandDispatcher
    {
        ICommandResponse Dispatch<T>(T command);
        Task<ICommandResponse> DispatchAsync<T>(T command);
        ICommandResponse<TResponse> Dispatch<T, TResponse>(T command);
        Task<ICommandResponse<TResponse>> DispatchAsync<T, TResponse>(T command);
    }
}
