using System;

namespace Common
{
    /// <summary>
    /// Calendar difference between two dates in whole years, months and days, plus the remaining
    /// time; the earlier date is always taken as the start.
    /// </summary>
    public struct DateDifference
    {
        public DateDifference(DateTime from, DateTime to)
        {
            if (from > to)
            {
                var swap = from;
                from = to;
                to = swap;
            }

            var months = (to.Year - from.Year) * 12 + to.Month - from.Month;
            if (from.AddMonths(months) > to) months--;
            var afterMonths = from.AddMonths(months);
            var rest = to - afterMonths;

            Years = months / 12;
            Months = months % 12;
            Days = rest.Days;
            Time = rest - TimeSpan.FromDays(rest.Days);
        }

        public int Years { get; }
        public int Months { get; }
        public int Days { get; }
        public TimeSpan Time { get; }
    }
}
