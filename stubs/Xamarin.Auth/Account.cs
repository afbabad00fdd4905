// Stand-in for Xamarin.Auth's Account (no registry serves a build for this target): a user name
// and its string properties, as the sign-in code stores them.
using System.Collections.Generic;

namespace Xamarin.Auth
{
    public class Account
    {
        public Account() { }

        public Account(string username, IDictionary<string, string> properties)
        {
            Username = username;
            Properties = new Dictionary<string, string>(properties);
        }

        public string Username { get; set; }

        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
    }
}
