/*
 * Status text and item counts for one syncing type, with a derived percentage.
 */
using System;

namespace Common.Contracts.Sync
{
    public class SyncTypeStatusEvent
    {
        public Type Type { get; set; }
        public decimal CompletedItems { get; set; }
        public decimal? TotalItems { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Returns 0 when the total is unknown or not positive. Otherwise, 1 completed of 3 gives
        /// 33.33, rounded to two places. If completed exceeds the total, the result goes above 100.
        /// </summary>
        public decimal Percentage
        {
            get
            {
                if (TotalItems == null)
                {
                    return 0;
                }

                if (TotalItems.Value <= 0)
                {
                    return 0M;
                }

                return Math.Round((CompletedItems / TotalItems.Value) * 100, 2);
            }
        }
    }
}
