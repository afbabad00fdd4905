/*
 * Settings for repeated syncing: a 30-second interval, a 20-second start delay, a command-sync
 * part and a data-sync part, each with its own defaults.
 */
using System;
using Common.Contracts.Commands;

namespace Common.Contracts.Sync
{
    public class SyncContinuouslyCommand
    {
        public TimeSpan Interval { get; set; } = TimeSpan.FromSeconds(30);
        public TimeSpan StartIn { get; set; } = TimeSpan.FromSeconds(20);
        /// <summary>
        /// The command-sync part sets ExceptionMustBlock and an exception retry threshold of 10.
        /// </summary>
        public RestCommandSyncCommand Commands { get; set; } = new RestCommandSyncCommand()
        {
            ExceptionMustBlock = true,
            ExceptionRetryThreshold = 10
        };
        /// <summary>
        /// Silent and Parallel already default to true in SyncCommand, so Automatic is the only
        /// value set here that differs from a plain SyncCommand.
        /// </summary>
        public SyncCommand Data { get; set; } = new SyncCommand()
        {
            Automatic = true,
            Fresh = false,
            Silent = true,
            Parallel = true
        };
    }
}
