/*
 * Combines filters on extended field values into one predicate and applies it to a query. Where
 * returns the query unchanged when no filters are given. Match returns an always-true predicate
 * for null or empty input. Matches and Applies use their queryable only to fix T.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Common.Linq;

namespace Common.Data
{
	public static class ExtendedFieldValueFilterExtensions
	{
		public static Expression<Func<T, bool>> Matches<T>(this IQueryable<T> queryable, IEnumerable<ExtendedFieldValueFilter> filters) where T : ExtendedFieldValue
			=> Match<T>(filters);
		public static IQueryable<T> Applies<T>(this IQueryable<T> queryable, IEnumerable<ExtendedFieldValueFilter> filters) where T : ExtendedFieldValue
			=> queryable.Where(filters.ToArray());
		public static Expression<Func<T, bool>> Matches<T>(this IQueryable<T> queryable, params ExtendedFieldValueFilter[] filters) where T : ExtendedFieldValue
			=> Match<T>(filters);
		public static IQueryable<T> Where<T>(this IQueryable<T> queryable, params ExtendedFieldValueFilter[] filters) where T : ExtendedFieldValue
		{
			if (!filters.Any()) return queryable;

			var x = queryable.Matches(filters);

			return queryable.Where(x);
		}
		public static Expression<Func<T, bool>> Match<T>(this IEnumerable<ExtendedFieldValueFilter> filters) where T : ExtendedFieldValue
		{
			if (filters == null) return f => true;
			if (!filters.Any()) return f => true;

			// Starting from true lets each filter be ANDed on uniformly; for example, filters A
			// and B give (true AND A) AND B.
			Expression<Func<T, bool>> matches = prm => true;

			foreach (var item in filters)
			{
				matches = matches.And(item.Expression<T>());
			}
			return matches;
		}
	}
}
