/*
 * Turns a key, a list of match values and a match method into a LINQ expression predicate over
 * ExtendedFieldValue rows. Expression<T> switches on MatchMethod and calls one private builder.
 * Each builder starts from DefaultExpression, which limits rows to the filter's Key and to rows
 * that are active and not deleted. The Any and All builders join one term per item in Matches with
 * Or or And, while the four comparison builders read only Match. The type of each value picks the
 * column: string to IndexedString, int to IndexedNumber, DateTime and DateTimeOffset to
 * IndexedDateTime, bool to IndexedBoolean.
 */
using Common.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Common.Data
{
    /// <summary>
    ///  This is but one way of filtering ExtendedFieldValues - search IndexedString, etc
    ///  depending on the type of the provided match value?  In practice perhaps just use a filter
    ///  method based on the precise type of the value you are seeking to match.
    /// </summary>
    public class ExtendedFieldValueFilter
    {
        /// <summary>
        /// Compared with each row's Key. The predicate reads this property through the filter
        /// instance rather than copying its value when the expression is built.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Each item must be a string, int, DateTime, DateTimeOffset or bool, or building an Any or
        /// All predicate throws InvalidOperationException. A boxed long such as 5L is not an int,
        /// so it also throws.
        /// </summary>
        public IList<object> Matches { get; set; } = new List<object>();

        public object Match
        {
            // Returns the first item, or null when Matches is empty. The comparison builders then
            // throw, because null fits none of their patterns.
            get { return Matches.FirstOrDefault(); }
            // Replaces the whole list with one item, so setting Match after adding several values
            // discards them. Setting null leaves a one-item list holding null, which every builder
            // rejects.
            set { Matches.Clear(); Matches.Add(value); }
        }

        /// <summary>
        /// Chooses the builder in Expression&lt;T&gt;.
        /// </summary>
        public ExtendedFieldValueFilterMatchMethod MatchMethod { get; set; }

        private Expression<Func<T, bool>> DefaultExpression<T>()
            where T : ExtendedFieldValue
        {
            // This base condition is repeated inside every term, so each alternative in an Or
            // chain is still limited to this Key and to live rows.
            return e => e.Key == Key && e.Active && !e.Deleted;
        }

        private Expression<Func<T, bool>> ExpressionAnyContains<T>()
            where T : ExtendedFieldValue
        {
            var start = DefaultExpression<T>();
            // The seed passed here is false, for a chain of Or terms. With an empty Matches the
            // loop adds nothing and the result is just this seed predicate.
            var filter = PredicateBuilder.New<T>(false);

            foreach (var m in Matches)
            {
                // Strings match as substrings. For example, Matches {"ab", 7} accepts a row under
                // Key whose IndexedString is "xaby", or one whose IndexedNumber is 7.
                if (m is string xstr)
                    filter = filter.Or(start.And(e => e.IndexedString != null && e.IndexedString.Contains(xstr)));
                else if (m is int xint)
                    filter = filter.Or(start.And(e => e.IndexedNumber != null && e.IndexedNumber == xint));
                else if (m is DateTime xdt)
                    filter = filter.Or(start.And(e => e.IndexedDateTime != null && e.IndexedDateTime == xdt));
                else if (m is DateTimeOffset xdto)
                    filter = filter.Or(start.And(e => e.IndexedDateTime != null && e.IndexedDateTime == xdto));
                else if (m is bool xbool)
                    filter = filter.Or(start.And(e => e.IndexedBoolean != null && e.IndexedBoolean == xbool));
                else
                    throw new InvalidOperationException();
            }

            return filter;
        }

        private Expression<Func<T, bool>> ExpressionAllContains<T>()
            where T : ExtendedFieldValue
        {
            var start = DefaultExpression<T>();
            // The seed passed here is true, for a chain of And terms. Every term must hold on the
            // same row, since the predicate tests one ExtendedFieldValue at a time.
            var filter = PredicateBuilder.New<T>(true);

            foreach (var m in Matches)
            {
                // For example, {"ab", "cd"} accepts IndexedString "abcd" but not "ab". The mixed
                // list {"ab", 7} needs both conditions on one row.
                if (m is string xstr)
                    filter = filter.And(start.And(e => e.IndexedString != null && e.IndexedString.Contains(xstr)));
                else if (m is int xint)
                    filter = filter.And(start.And(e => e.IndexedNumber != null && e.IndexedNumber == xint));
                else if (m is DateTime xdt)
                    filter = filter.And(start.And(e => e.IndexedDateTime != null && e.IndexedDateTime == xdt));
                else if (m is DateTimeOffset xdto)
                    filter = filter.And(start.And(e => e.IndexedDateTime != null && e.IndexedDateTime == xdto));
                else if (m is bool xbool)
                    filter = filter.And(start.And(e => e.IndexedBoolean != null && e.IndexedBoolean == xbool));
                else
                    throw new InvalidOperationException();
            }

            return filter;
        }

        private Expression<Func<T, bool>> ExpressionAllEquals<T>()
            where T : ExtendedFieldValue
        {
            var start = DefaultExpression<T>();
            // This is the same And chain as AllContains but with exact equality. Two different
            // values of one type, such as {"a", "b"}, can never both equal IndexedString, so no
            // row is accepted.
            var filter = PredicateBuilder.New<T>(true);

            foreach (var m in Matches)
            {
                if (m is string xstr)
                    filter = filter.And(start.And(e => e.IndexedString != null && e.IndexedString == xstr));
                else if (m is int xint)
                    filter = filter.And(start.And(e => e.IndexedNumber != null && e.IndexedNumber == xint));
                else if (m is DateTime xdt)
                    filter = filter.And(start.And(e => e.IndexedDateTime != null && e.IndexedDateTime == xdt));
                else if (m is DateTimeOffset xdto)
                    filter = filter.And(start.And(e => e.IndexedDateTime != null && e.IndexedDateTime == xdto));
                else if (m is bool xbool)
                    filter = filter.And(start.And(e => e.IndexedBoolean != null && e.IndexedBoolean == xbool));
                else
                    throw new InvalidOperationException();
            }

            return filter;
        }

        private Expression<Func<T, bool>> ExpressionAnyEquals<T>()
            where T : ExtendedFieldValue
        {
            var start = DefaultExpression<T>();
            // This is the exact-equality form of AnyContains. For example, {"a", "b"} accepts
            // IndexedString "a" or "b" but not "ab".
            var filter = PredicateBuilder.New<T>(false);

            foreach (var m in Matches)
            {
                if (m is string xstr)
                    filter = filter.Or(start.And(e => e.IndexedString != null && e.IndexedString == xstr));
                else if (m is int xint)
                    filter = filter.Or(start.And(e => e.IndexedNumber != null && e.IndexedNumber == xint));
                else if (m is DateTime xdt)
                    filter = filter.Or(start.And(e => e.IndexedDateTime != null && e.IndexedDateTime == xdt));
                else if (m is DateTimeOffset xdto)
                    filter = filter.Or(start.And(e => e.IndexedDateTime != null && e.IndexedDateTime == xdto));
                else if (m is bool xbool)
                    filter = filter.Or(start.And(e => e.IndexedBoolean != null && e.IndexedBoolean == xbool));
                else
                    throw new InvalidOperationException();
            }

            return filter;
        }

        private Expression<Func<T, bool>> ExpressionGreaterThan<T>()
            where T : ExtendedFieldValue
        {
            var start = DefaultExpression<T>();
            // Only the first item of Matches is used, and any further items are ignored.
            var match = Match;

            if (match is int xint)
                return start.And(e => e.IndexedNumber != null && e.IndexedNumber > xint);

            // DateTime and DateTimeOffset values are both compared against the same
            // IndexedDateTime column.
            if (match is DateTime xdt)
                return start.And(e => e.IndexedDateTime != null && e.IndexedDateTime > xdt);

            if (match is DateTimeOffset xdto)
                return start.And(e => e.IndexedDateTime != null && e.IndexedDateTime > xdto);
            
            // Strings and bools have no ordered comparison here and reach this throw, as do an
            // empty Matches and a null first item.
            throw new InvalidOperationException();
        }

        private Expression<Func<T, bool>> ExpressionGreaterThanOrEqual<T>()
            where T : ExtendedFieldValue
        {
            var start = DefaultExpression<T>();
            var match = Match;

            // This bound is inclusive: Match 10 accepts IndexedNumber 10 and above.
            if (match is int xint)
                return start.And(e => e.IndexedNumber != null && e.IndexedNumber >= xint);

            if (match is DateTime xdt)
                return start.And(e => e.IndexedDateTime != null && e.IndexedDateTime >= xdt);

            if (match is DateTimeOffset xdto)
                return start.And(e => e.IndexedDateTime != null && e.IndexedDateTime >= xdto);

            throw new InvalidOperationException();
        }

        private Expression<Func<T, bool>> ExpressionLessThan<T>()
            where T : ExtendedFieldValue
        {
            var start = DefaultExpression<T>();
            var match = Match;

            // This bound is strict: Match 10 accepts 9 but not 10.
            if (match is int xint)
                return start.And(e => e.IndexedNumber != null && e.IndexedNumber < xint);

            if (match is DateTime xdt)
                return start.And(e => e.IndexedDateTime != null && e.IndexedDateTime < xdt);

            if (match is DateTimeOffset xdto)
                return start.And(e => e.IndexedDateTime != null && e.IndexedDateTime < xdto);

            throw new InvalidOperationException();
        }

        private Expression<Func<T, bool>> ExpressionLessThanOrEqual<T>()
            where T : ExtendedFieldValue
        {
            var start = DefaultExpression<T>();
            var match = Match;

            // This bound is inclusive: Match 10 accepts 10 and below.
            if (match is int xint)
                return start.And(e => e.IndexedNumber != null && e.IndexedNumber <= xint);

            if (match is DateTime xdt)
                return start.And(e => e.IndexedDateTime != null && e.IndexedDateTime <= xdt);

            if (match is DateTimeOffset xdto)
                return start.And(e => e.IndexedDateTime != null && e.IndexedDateTime <= xdto);

            throw new InvalidOperationException();
        }

        /// <summary>
        /// Builds a new predicate on each call from the current Key, Matches and MatchMethod.
        /// Unsupported value types therefore throw when the expression is built, before any query
        /// runs.
        /// </summary>
        public Expression<Func<T, bool>> Expression<T>()
            where T : ExtendedFieldValue
        {
            switch (MatchMethod)
            {
                case ExtendedFieldValueFilterMatchMethod.AnyContains:
                    return ExpressionAnyContains<T>();

                case ExtendedFieldValueFilterMatchMethod.AllContains:
                    return ExpressionAllContains<T>();
                    
                case ExtendedFieldValueFilterMatchMethod.AllEquals:
                    return ExpressionAllEquals<T>();
                    
                case ExtendedFieldValueFilterMatchMethod.AnyEquals:
                    return ExpressionAnyEquals<T>();
                    
                case ExtendedFieldValueFilterMatchMethod.GreaterThan:
                    return ExpressionGreaterThan<T>();
                    
                case ExtendedFieldValueFilterMatchMethod.GreaterThanOrEqual:
                    return ExpressionGreaterThanOrEqual<T>();
                    
                case ExtendedFieldValueFilterMatchMethod.LessThan:
                    return ExpressionLessThan<T>();
                    
                case ExtendedFieldValueFilterMatchMethod.LessThanOrEqual:
                    return ExpressionLessThanOrEqual<T>();

                default:
                    // Reached for any MatchMethod value without a case above, including an integer
                    // cast to the enum that matches no defined member.
                    throw new InvalidOperationException();
            }
        }
    }
}
