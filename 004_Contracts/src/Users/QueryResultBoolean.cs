/*
 * A true-or-false result paired with an optional change cutoff.
 */
using System;

namespace Contracts.Users
{
    public class QueryResultBoolean
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public Boolean Result { get; set; }
    }
}
