namespace Contracts.Suppliers
{
    using Common.Data;

    /// <summary>
    /// The delete supplier command.
    /// </summary>
    public class DeleteSupplierCommand : IdentityModel<string>
    {
    }
}
