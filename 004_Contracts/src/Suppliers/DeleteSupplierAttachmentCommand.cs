namespace Contracts.Suppliers
{
    using Common.Data;

    /// <summary>
    /// The delete supplier attachment command.
    /// </summary>
    public class DeleteSupplierAttachmentCommand : IdentityModel<string>
    {
    }
}
