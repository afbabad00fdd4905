/*
 * Empty server status query and its reply.
 */
using System;

namespace Contracts
{
    public class ServerStatusQuery
    {
    }

    public class ServerStatus
    {
        public string Version { get; set; }
        /// <summary>
        /// Computed on each read as ServerTime minus UpSince; for example, UpSince 08:00 and
        /// ServerTime 10:30 give 2 h 30 min. Both properties default to DateTime.UtcNow converted
        /// to DateTimeOffset, so a freshly built object reports about zero.
        /// </summary>
        public TimeSpan UpTime => ServerTime.Subtract(UpSince);
        public DateTimeOffset UpSince { get; set; } = DateTime.UtcNow;
        public DateTimeOffset ServerTime { get; set; } = DateTime.UtcNow;
    }
}
