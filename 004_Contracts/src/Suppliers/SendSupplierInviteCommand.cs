namespace Contracts.Suppliers
{
    using Common.Data;

    /// <summary>
    /// The send supplier invite command.
    /// </summary>
    public class SendSupplierInviteCommand : IdentityModel<string>
    {
    }
}
