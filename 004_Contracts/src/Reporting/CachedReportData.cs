namespace Contracts.Reporting
{
    using Common.Data;

    /// <summary>
    /// The cached report data.
    /// </summary>
    public class CachedReportData : IdentityModel<string>
    {
        /// <summary>
        /// The report content is serialized into a single string.
        /// </summary>
        public string ObjectData { get; set; }
        public CachedReport CachedReport { get; set; }
    }
}
