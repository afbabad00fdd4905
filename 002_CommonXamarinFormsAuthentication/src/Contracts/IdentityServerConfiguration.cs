/*
 * Holds the connection settings for the identity server. Scopes has no setter, so items are added
 * to the existing list, which both handlers space-join.
 */
using System;
using System.Collections.Generic;

namespace Common.Xamarin.Forms.Authentication.Contracts
{
    public class IdentityServerConfiguration
    {
        public Uri BaseUri { get; set; }

        public string Client { get; set; }

        public string Secret { get; set; }

        public Uri RedirectUri { get; set; }

        public IList<string> Scopes { get; } = new List<string>();
    }
}
