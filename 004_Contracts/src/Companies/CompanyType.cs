/*
 * Company role: owner (0) or supplier (1).
 */
namespace Contracts.Companies
{
    public enum CompanyType
    {
        Owner = 0,
        Supplier = 1
    }
}
