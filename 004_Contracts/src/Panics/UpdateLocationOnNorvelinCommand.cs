namespace Contracts.Panics 
{
    /// <summary>
    /// Sends a location to Norvelin for CustId; all values are strings.
    /// </summary>
    public class UpdateLocationOnNorvelinCommand {
        public string CustId { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string Accuracy { get; set; }
    }
}
