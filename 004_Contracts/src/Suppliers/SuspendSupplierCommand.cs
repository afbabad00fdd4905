namespace Contracts.Suppliers
{
    using Common.Queries;

    /// <summary>
    /// The suspend supplier command.
    /// </summary>
    public class SuspendSupplierCommand : PagedWithTextQuery
    {
        /// <summary>
        /// This lower-case id is separate from any identity. The command also inherits paging and
        /// text fields.
        /// </summary>
        public string id { get; set; }
    }
}
