using System.Threading.Tasks;

namespace Common.Services
{
    /// <summary>Shows short messages to the user, one method a kind.</summary>
    public interface IToaster
    {
        Task ErrorAsync(string message);
        Task InformationAsync(string message);
        Task WarningAsync(string message);
        Task SuccessAsync(string message);
    }
}
