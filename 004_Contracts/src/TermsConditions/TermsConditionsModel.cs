/*
 * Terms document URL stored against a role string.
 */
namespace Contracts.TermsConditions
{
    using Common.Data;

    public class TermsConditionsModel : IdentityModel<string>
    {
        public string URL { get; set; }

        public string Role { get; set; }
    }
}
