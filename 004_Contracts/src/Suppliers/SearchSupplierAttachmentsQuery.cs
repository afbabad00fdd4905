namespace Contracts.Suppliers
{
    /// <summary>
    /// The search supplier attachments query.
    /// </summary>
    public class SearchSupplierAttachmentsQuery
    {
        /// <summary>
        /// SupplierId is the only filter.
        /// </summary>
        public string SupplierId { get; set; }
    }
}
