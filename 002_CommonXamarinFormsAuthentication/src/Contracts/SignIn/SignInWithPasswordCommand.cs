/*
 * Input for password sign-in. Username and password are required and must be non-empty. Each
 * Properties entry with a non-null value becomes an extra account claim.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Common.Contracts;

namespace Common.Xamarin.Forms.Authentication.Contracts.SignIn
{
    public class SignInWithPasswordCommand
    {
        [Required(AllowEmptyStrings = false)]
        public string Username { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string Password { get; set; }

        public IDictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
    }
}
