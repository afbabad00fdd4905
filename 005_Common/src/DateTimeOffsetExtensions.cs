/*
 * Helpers for DateTimeOffset that test ranges, measure gaps between instants and snap a value to
 * the start or end of a day, week, month or year. Min and Max order arguments by instant, so the
 * Difference and Count helpers give the same non-negative result whichever argument comes first.
 * Fractional gaps come from one millisecond figure divided down by fixed factors, while months are
 * counted by stepping and years derive from months. Boundary helpers build their result from the
 * input's clock date and keep its offset.
 */
using System;
using System.Collections.Generic;

namespace Common {
    public static class DateTimeOffsetExtensions {
        /// <summary>
        /// Counts AddDays(1) steps from the earlier instant that stay at or before the later one,
        /// so equal inputs give 1 and time of day matters: Jan 1 00:00 to Jan 3 00:00 gives 3, but
        /// Jan 1 12:00 to Jan 3 00:00 gives 2.
        /// </summary>
        public static int DaysBetween(this DateTimeOffset d1, DateTimeOffset d2) {
            var daysLst = new List<int>();
            var first = Min(d1, d2);
            var number = 1;

            for (var d = first; d <= Max(d1, d2); d = d.AddDays(1)) {
                daysLst.Add(number);

                number++;
            }

            return daysLst.Count;
        }

        /// <summary>
        /// Always moves at least one day and keeps the time, so a Monday asked for the next Monday
        /// returns the date seven days later; Last mirrors this backwards.
        /// </summary>
        public static DateTimeOffset Next(this DateTimeOffset dt, DayOfWeek day) {
            var result = dt.AddDays(1);
            while (result.DayOfWeek != day)
                result = result.AddDays(1);
            return result;
        }

        public static DateTimeOffset Last(this DateTimeOffset dt, DayOfWeek day) {
            var result = dt.AddDays(-1);
            while (result.DayOfWeek != day)
                result = result.AddDays(-1);
            return result;
        }

        /// <summary>
        /// Two null bounds return false, while a single null bound becomes MinValue or MaxValue.
        /// Bounds are reordered first, so includeFirst applies to the earlier bound whichever
        /// argument held it: first = Mar 10 and second = Mar 1 with the defaults matches Mar 1 but
        /// not Mar 10.
        /// </summary>
        public static bool Between(this DateTimeOffset dt, DateTimeOffset? first, DateTimeOffset? second, bool includeFirst = true, bool includeSecond = false) {
            if (!first.HasValue && !second.HasValue)
                return false;

            var firstBound = first ?? DateTimeOffset.MinValue;
            var secondBound = second ?? DateTimeOffset.MaxValue;

            var start = Min(firstBound, secondBound);
            var end = Max(firstBound, secondBound);

            if (includeFirst && includeSecond) {
                return (dt >= start && dt <= end);
            } else if (includeFirst && !includeSecond) {
                return (dt >= start && dt < end);
            } else if (!includeFirst && includeSecond) {
                return (dt > start && dt <= end);
            } else {
                return (dt > start && dt < end);
            }
        }

        public static bool BetweenOrEquals(this DateTimeOffset dt, DateTimeOffset? first, DateTimeOffset? second) {
            return Between(dt, first, second, true, true);
        }

        /// <summary>
        /// DateDifference receives clock times without their offsets, so 10:00 +02:00 and 08:00
        /// +00:00, the same instant, reach it as two different times.
        /// </summary>
        public static DateDifference Difference(this DateTimeOffset dt, DateTimeOffset to)
                    => new DateDifference(dt.DateTime, to.DateTime);

        /// <summary>
        /// Strict less-than: a gap exactly equal to window returns false.
        /// </summary>
        public static bool IsNear(this DateTimeOffset dt, DateTimeOffset other, TimeSpan window) {
            var maxd = Max(dt, other);
            var mind = Min(dt, other);
            var span = maxd.Subtract(mind);
            return span < window;
        }

        /// <summary>
        /// Steps monthly from from while it is before dt, with no reordering, and stops at a 29-day
        /// February: 15 Mar 2023 to 1 Mar 2024 reaches 15 Feb 2024 and returns true, but ending on
        /// 10 Feb 2024 stops a step earlier and returns false.
        /// </summary>
        public static bool ContainsLeapYear(DateTimeOffset from, DateTimeOffset dt) {
            for (; from < dt; from = from.AddMonths(1)) {
                if (from.Month == 2 && DateTime.DaysInMonth(from.Year, from.Month) > 28)
                    return true;
            }
            return false;
        }

        public static double MillisecondsDifference(DateTimeOffset from, DateTimeOffset to)
            => Max(from, to).Subtract(Min(from, to)).TotalMilliseconds;

        public static double SecondsDifference(DateTimeOffset from, DateTimeOffset to)
            => MillisecondsDifference(from, to) / 1000;

        public static double MinutesDifference(DateTimeOffset from, DateTimeOffset to)
            => SecondsDifference(from, to) / 60;

        public static double HoursDifference(DateTimeOffset from, DateTimeOffset to)
            => MinutesDifference(from, to) / 60;

        public static double DaysDifference(DateTimeOffset from, DateTimeOffset to)
            => HoursDifference(from, to) / 24;

        public static double WeeksDifference(DateTimeOffset from, DateTimeOffset to)
           => DaysDifference(from, to) / 7;

        public static double YearsDifference(DateTimeOffset from, DateTimeOffset to) =>
            MonthsDifference(from, to) / 12;

        /// <summary>
        /// Counts monthly steps from the earlier instant that stay strictly before the later one,
        /// so a partial month counts as whole: Jan 15 to Mar 10 and Jan 15 to Mar 15 both give 2,
        /// and equal inputs give 0.
        /// </summary>
        public static double MonthsDifference(DateTimeOffset from, DateTimeOffset to) {
            double result = 0;

            for (var date = Min(from, to); date < Max(from, to); date = date.AddMonths(1))
                result++;

            return result;
        }

        /// <summary>
        /// Compares instants; on a tie the first argument is returned, which only affects the
        /// offset of the result, and Min below follows the same rule.
        /// </summary>
        public static DateTimeOffset Max(DateTimeOffset dt1, DateTimeOffset dt2) => dt1 >= dt2 ? dt1 : dt2;

        public static DateTimeOffset Min(DateTimeOffset dt1, DateTimeOffset dt2) => dt1 <= dt2 ? dt1 : dt2;

        public static double CountMilliseconds(this DateTimeOffset from, DateTimeOffset to) =>
            MillisecondsDifference(from, to);

        public static double CountSeconds(this DateTimeOffset from, DateTimeOffset to) =>
            SecondsDifference(from, to);

        public static double CountMinutes(this DateTimeOffset from, DateTimeOffset to) =>
            MinutesDifference(from, to);

        public static double CountHours(this DateTimeOffset from, DateTimeOffset to) =>
            HoursDifference(from, to);

        public static double CountDays(this DateTimeOffset from, DateTimeOffset to) =>
            DaysDifference(from, to);

        public static double CountWeeks(this DateTimeOffset from, DateTimeOffset to) =>
            WeeksDifference(from, to);

        public static double CountYears(this DateTimeOffset from, DateTimeOffset to) =>
            YearsDifference(Min(from, to), Max(from, to));

        public static double CountMonths(this DateTimeOffset from, DateTimeOffset to) =>
            MonthsDifference(Min(from, to), Max(from, to));

        /// <summary>
        /// diff is the number of days since the latest startOfWeek, kept in 0 to 6 by adding 7
        /// before the modulo: a Sunday with Monday as start gives (7 + 0 - 1) % 7 = 6, moving back
        /// to the Monday before, at midnight.
        /// </summary>
        public static DateTimeOffset StartOfWeek(this DateTimeOffset dt, DayOfWeek startOfWeek) {
            var diff = (7 + (dt.DayOfWeek - startOfWeek)) % 7;
            return new DateTimeOffset(dt.AddDays(-1 * diff).Date, dt.Offset);
        }

        public static DateTimeOffset EndOfWeek(this DateTimeOffset dt, DayOfWeek startOfWeek) =>
            EndOfDay(StartOfWeek(dt, startOfWeek).AddDays(6));

        public static DateTimeOffset BeginningOfMonth(this DateTimeOffset dt) =>
            new DateTimeOffset(dt.AddDays(-(dt.Day - 1)).Date, dt.Offset);

        /// <summary>
        /// EndOfMonth plus one day is the 1st of the next month at 23:59:59.999; rebuilding from
        /// its Date resets it to midnight.
        /// </summary>
        public static DateTimeOffset BeginningOfNextMonth(this DateTimeOffset dt) {
            var res = EndOfMonth(dt);
            res = res.AddDays(1);
            return new DateTimeOffset(res.Date, res.Offset);
        }

        /// <summary>
        /// Moves to the last day of the month, then to one millisecond before the next midnight.
        /// </summary>
        public static DateTimeOffset EndOfMonth(this DateTimeOffset dt) {
            var daysInMonth = DateTime.DaysInMonth(dt.Year, dt.Month);

            return EndOfDay(dt.AddDays(daysInMonth - dt.Day));
        }

        public static DateTimeOffset BeginningOfYear(this DateTimeOffset dt) => new DateTimeOffset(dt.Year, 1, 1, 0, 0, 0, dt.Offset);

        public static DateTimeOffset EndOfYear(this DateTimeOffset dt) => new DateTimeOffset(dt.Year + 1, 1, 1, 0, 0, 0, dt.Offset).AddMilliseconds(-1);

        public static DateTimeOffset Yesterday(this DateTimeOffset dt) => dt.AddDays(-1);

        public static DateTimeOffset Tomorrow(this DateTimeOffset dt) => dt.AddDays(1);

        public static DateTimeOffset EndOfDay(this DateTimeOffset dt) {
            var res = new DateTimeOffset(dt.Date, dt.Offset);
            res = res.AddDays(1);
            return res.AddMilliseconds(-1);
        }

        public static DateTimeOffset SetTime(this DateTimeOffset dt, TimeSpan time) => new DateTimeOffset(dt.Date.Add(time), dt.Offset);

        /// <summary>
        /// Signed, d1 minus d2, ignoring days and times: March 2024 against November 2023 gives
        /// 24291 - 24287 = 4, and swapping them gives -4.
        /// </summary>
        public static int MonthsBetween(this DateTimeOffset d1, DateTimeOffset d2) {
            return ((d1.Year * 12) + d1.Month) - ((d2.Year * 12) + d2.Month);
        }

        /// <summary>
        /// The time is set on the UTC date, so it is read as a UTC time of day, and only then
        /// converted: 08:00 on a value whose UTC date is 5 May gives 5 May 08:00 UTC expressed in
        /// timeZone's offset.
        /// </summary>
        public static DateTimeOffset SetTime(this DateTimeOffset dt, TimeSpan time, TimeZoneInfo timeZone) =>
            TimeZoneInfo.ConvertTime(SetTime(dt.ToUniversalTime(), time), timeZone);

        public static DateTimeOffset ForTimeZone(this DateTimeOffset dt, TimeZoneInfo timeZone) =>
            TimeZoneInfo.ConvertTime(dt, timeZone);
    }
}
