using System.Security.Claims;

namespace Common.Security.Claims
{
    /// <summary>Answers who is signed in.</summary>
    public interface ICurrentUserProvider
    {
        ClaimsPrincipal User { get; }
    }

    public static class ClaimsPrincipalExtensions
    {
        /// <summary>The name-identifier claim of the principal, or null when it has none.</summary>
        public static string GetUserId(this ClaimsPrincipal principal) => principal.FindFirst(ClaimTypes.NameIdentifier)?.Value;
    }
}
