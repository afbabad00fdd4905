using System.Threading.Tasks;

namespace Common.Services
{
    /// <summary>Shows and hides the loading overlay.</summary>
    public interface IDialogService
    {
        Task ShowLoadingAsync(string text = null, bool mask = false);
        Task HideLoadingAsync();
    }
}
