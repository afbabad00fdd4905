namespace Common.Contracts.UI.Events
{
    /// <summary>Raised by the app when it starts or comes back to the foreground.</summary>
    public class ApplicationOpenedEvent
    {
    }
}
