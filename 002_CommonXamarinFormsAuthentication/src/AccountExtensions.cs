/*
 * Reads the well-known token and profile claims of an AccountModel by claim type. Converts
 * accounts to and from the Xamarin.Auth Account that SecureStorageAccountStore keeps, turning
 * claims into its string property dictionary and back. The getters treat a null account as absent:
 * strings come back null, Expiry gives DateTimeOffset.MinValue and IsExpired gives true. Expiry is
 * kept as an invariant-culture string claim, written by RefreshTokenCommandHandler and parsed back
 * here.
 */
using Common.Contracts.Accounts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Common.Xamarin.Forms.Authentication
{
    public static class AccountExtensions
    {
        public static string Id(this AccountModel account)
        {
            if (account == null)
                return null;

            return account.Claims.GetValue<string>("id", null);
        }

        public static string FullName(this AccountModel account)
        {
            if (account == null)
                return null;

            return account.Claims.GetValue<string>("full_name", null);
        }

        public static string Email(this AccountModel account)
        {
            if (account == null)
                return null;

            return account.Claims.GetValue<string>("email", null);
        }

        public static string AccessToken(this AccountModel account)
        {
            if (account == null)
                return null;

            return account.Claims.GetValue<string>("access_token", null);
        }

        /// <summary>
        /// Gives the same value as AccessToken, and a null account gives null through that method's
        /// own check.
        /// </summary>
        public static string BearerToken(this AccountModel account)
        {
            return account.AccessToken();
        }

        public static string IdToken(this AccountModel account)
        {
            if (account == null)
                return null;

            return account.Claims.GetValue<string>("id_token", null);
        }

        public static string RefreshToken(this AccountModel account)
        {
            if (account == null)
                return null;

            return account.Claims.GetValue<string>("refresh_token", null);
        }

        public static DateTimeOffset Expiry(this AccountModel account)
        {
            if (account == null)
                return DateTimeOffset.MinValue;

            // A missing expiry claim falls back to the current UTC time written in the invariant
            // format, which drops fractions of a second, so the parsed value never lies in the
            // future.
            return DateTimeOffset.Parse(account.Claims.GetValue("expiry", DateTimeOffset.UtcNow.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        }

        public static bool IsExpired(this AccountModel account)
        {
            if (account == null)
                return true;
            // Remaining time must be strictly negative, so an expiry equal to the current instant
            // still counts as not expired.
            return account.Expiry().Subtract(DateTimeOffset.UtcNow).TotalMilliseconds < 0;
        }

        public static bool IsValid(this AccountModel account)
        {
            return account != null && !account.IsExpired();
        }

        public static bool HasClaim(this AccountModel account, string claim)
        {
            return account.Claims.Any(x => x.Type == claim);
        }

        public static T GetClaimValue<T>(this AccountModel account, string claim, T defaultValue)
        {
            return account.Claims.GetValue(claim, defaultValue);
        }

        public static AccountModel ToAccountModel(this global::Xamarin.Auth.Account account)
        {
            if (account == null)
                return null;

            // Null property values are skipped because a Claim cannot be built with a null value;
            // each remaining key becomes the claim type and its string becomes the claim value.
            return new AccountModel
            {
                Username = account.Username,
                Claims = account.Properties
                    .Where(p => p.Value != null)
                    .Select(prop => new System.Security.Claims.Claim(prop.Key, prop.Value))
                    .ToList()
            };
        }

        public static global::Xamarin.Auth.Account ToAccount(this AccountModel account)
        {
            if (account == null)
                return null;

            var props = new Dictionary<string, string>();
            foreach (var prop in account.Claims)
            {
                // Indexer assignment means that when several claims share a type, only the last
                // one in the list is kept in the properties.
                props[prop.Type] = prop.Value;
            }

            return new global::Xamarin.Auth.Account(account.Username, props);
        }
    }
}
