/*
 * Event message that carries the REST API whose connectivity changed.
 */
namespace Common.Contracts.Connectivity
{
    public class ApiConnectivityChangedEvent
    {
        public IRestApi RestApi { get; set; }
    }
}
