/*
 * Options for one data sync run. By default a run is silent, parallel and not fresh, allows 50
 * page attempts and has a five-second pre-execute delay.
 */
using System;

namespace Common.Contracts.Sync
{
    public class SyncCommand
    {
        public bool Silent { get; set; } = true;
        public bool Parallel { get; set; } = true;
        public bool Fresh { get; set; }
        public bool Automatic { get; set; }
        public int? MaxDegreeOfParallelism { get; set; }
        public int MaxPageAttempts { get; set; } = 50;
        public TimeSpan PreExecuteScheduleDelay { get; set; } = TimeSpan.FromSeconds(5);
    }
}
