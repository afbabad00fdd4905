/*
 * Data for creating or updating a login identity: name, contact, credentials, claims and lockout
 * settings. ClaimModel is a plain type/value pair.
 */
using System;
using System.Collections.Generic;
using Common.Data;

namespace Contracts.Login
{
    public class CreateOrUpdateIdentityUserCommand : IdentityModel<string>
    {
        public string FirstName { get; set; }
        public string Surname { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Defaults to an empty list, so enumerating Claims does not hit null when none are given.
        /// </summary>
        public IEnumerable<ClaimModel> Claims { get; set; } = new List<ClaimModel>();

        public bool AutoConfirmEmail { get; set; }

        public bool LockoutEnabled { get; set; }
        /// <summary>
        /// Not nullable, so when unset it holds DateTimeOffset.MinValue rather than null.
        /// </summary>
        public DateTimeOffset LockoutEnd { get; set; }
    }

    public class ClaimModel
    {
        public string Type { get; set; }
        public string Value { get; set; }
    }

}
