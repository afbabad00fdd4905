/*
 * Holds a Username and an optional LastUpdatedSince time, with no base type.
 */
using System;

namespace Contracts.Check
{
    public class CheckUsernameQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string Username { get; set; }
    }
}
