using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Claims;

namespace Common.Contracts.Accounts
{
    /// <summary>A signed-in account: its user name and the claims kept with it.</summary>
    public class AccountModel
    {
        public string Username { get; set; }

        public IList<Claim> Claims { get; set; } = new List<Claim>();
    }

    /// <summary>Asks for the account that is signed in, or null.</summary>
    public class CurrentAccountQuery
    {
    }

    public static class ClaimExtensions
    {
        /// <summary>The value of the first claim of the type, as T, or the default when there is none.</summary>
        public static T GetValue<T>(this IEnumerable<Claim> claims, string type, T defaultValue)
        {
            var claim = claims?.FirstOrDefault(x => x.Type == type);
            return claim == null ? defaultValue : (T)Convert.ChangeType(claim.Value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
