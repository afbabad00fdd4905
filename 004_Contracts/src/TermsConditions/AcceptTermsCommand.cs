/*
 * Empty command that carries no data beyond its type.
 */
namespace Contracts.TermsConditions
{
    public class AcceptTermsCommand
    {
    }
}
