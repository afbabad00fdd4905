/*
 * Filters items by last-modified time and picks the most recent or the oldest of several items.
 * Each overload reduces its argument to a nullable DateTimeOffset, and a null value means no
 * filtering. The IQueryable overloads filter in memory after AsEnumerable. The expression
 * overloads AND a "modified after" predicate onto an existing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Common.Linq;

namespace Common.Data
{
	public static class LastModifiedOnExtensions
	{
		/// <summary>
		/// AsEnumerable pulls every row from the source, and the date filter then runs in memory.
		/// </summary>
		public static IQueryable<T> FilterLastModifiedOn<T>(this IQueryable<T> queryable, ILastUpdatedSince lastUpdatedSince) where T : class, ILastModifiedOn
			=> queryable.AsEnumerable().FilterLastModifiedOn(lastUpdatedSince).AsQueryable();
		public static IQueryable<T> FilterLastModifiedOn<T>(this IQueryable<T> queryable, ILastModifiedOn lastUpdatedSince) where T : class, ILastModifiedOn
			=> queryable.AsEnumerable().FilterLastModifiedOn(lastUpdatedSince).AsQueryable();
		public static IEnumerable<T> FilterLastModifiedOn<T>(this IEnumerable<T> queryable, ILastUpdatedSince lastUpdatedSince) where T : class, ILastModifiedOn
			=> queryable.FilterLastModifiedOn(lastUpdatedSince?.LastUpdatedSince);
		public static IEnumerable<T> FilterLastModifiedOn<T>(this IEnumerable<T> queryable, ILastModifiedOn lastUpdatedSince) where T : class, ILastModifiedOn
			=> queryable.FilterLastModifiedOn(lastUpdatedSince?.LastModifiedOn);
		public static IEnumerable<T> FilterLastModifiedOn<T>(this IEnumerable<T> queryable, DateTimeOffset? lastUpdatedSince) where T : class, ILastModifiedOn
		{
			if (lastUpdatedSince.HasValue)
			{
				var lus = lastUpdatedSince.Value;
				// An item without LastModifiedOn counts as MinValue, so it never passes; only
				// items modified strictly later than lus are kept.
				queryable = queryable.Where(x => (x.LastModifiedOn ?? DateTimeOffset.MinValue) > lus);
			}
			return queryable;
		}
		public static Expression<Func<T, bool>> FilterLastModifiedOn<T>(this Expression<Func<T, bool>> queryable, ILastUpdatedSince lastUpdatedSince) where T : class, ILastModifiedOn
			=> queryable.And(HasBeenModifiedSince<T>(lastUpdatedSince));
		public static Expression<Func<T, bool>> FilterLastModifiedOn<T>(this Expression<Func<T, bool>> queryable, ILastModifiedOn lastUpdatedSince) where T : class, ILastModifiedOn
			=> queryable.And(HasBeenModifiedSince<T>(lastUpdatedSince));
		public static Expression<Func<T, bool>> HasBeenModifiedSince<T>(ILastUpdatedSince since) where T : class, ILastModifiedOn
			=> HasBeenModifiedSince<T>(since?.LastUpdatedSince);
		public static Expression<Func<T, bool>> HasBeenModifiedSince<T>(ILastModifiedOn since) where T : class, ILastModifiedOn
			=> HasBeenModifiedSince<T>(since?.LastModifiedOn);
		public static Expression<Func<T, bool>> HasBeenModifiedSince<T>(DateTimeOffset? since) where T : class, ILastModifiedOn
		{
			if (since == null) return x => true;

			var lus = since.Value;
			// A null LastModifiedOn makes the lifted comparison false, so undated items are
			// excluded here, as in the in-memory filter.
			return x => x.LastModifiedOn > lus;
		}
		/// <summary>
		/// The expression is built and compiled again on every call.
		/// </summary>
		public static bool HasBeenModifiedSince<T>(this T item, ILastUpdatedSince since) where T : class, ILastModifiedOn
			=> HasBeenModifiedSince<T>(since).Compile().Invoke(item);
		public static bool HasBeenModifiedSince<T>(this T item, DateTimeOffset since) where T : class, ILastModifiedOn
			=> HasBeenModifiedSince<T>(since).Compile().Invoke(item);

		public static ILastModifiedOn GetMostRecent(this ILastModifiedOn item, params ILastModifiedOn[] others)
		{
			var retVal = item;
			// Null entries are skipped. An undated current item is replaced by the next candidate,
			// and a dated candidate replaces the current one only when strictly later. For
			// example, with an undated item and others dated T1 then a later T2, T1 replaces the
			// item and T2 then replaces T1.
			foreach (var check in others.Where(x => x != null))
			{
				if (retVal == null || retVal.LastModifiedOn == null)
				{
					retVal = check;
				}
				if (check.LastModifiedOn.HasValue)
					if (retVal == null || check.LastModifiedOn.Value > retVal.LastModifiedOn.Value)
					{
						retVal = check;
					}
			}

			return retVal;
		}

		/// <summary>
		/// Flattens the arguments: each enumerable contributes its ILastModifiedOn elements, and an
		/// argument that is itself ILastModifiedOn is added too. Other values are dropped.
		/// </summary>
		public static ILastModifiedOn GetMostRecent(this ILastModifiedOn item, params object[] others) 
		{
			List<ILastModifiedOn> items = new List<ILastModifiedOn>();


			foreach (var check in others.Where(x=>x!=null))
			{
				if (check is System.Collections.IEnumerable ie)
				{
					foreach (var element in ie)
					{
						if (element is ILastModifiedOn lmo)
							items.Add(lmo);
					}
				}
				if (check is ILastModifiedOn lmoa)
					items.Add(lmoa);
			}


			return item.GetMostRecent(items.ToArray());
		}
		public static DateTimeOffset? GetMostRecentDateTime(this ILastModifiedOn item, params ILastModifiedOn[] others)
			=> item.GetMostRecent(others)?.LastModifiedOn;
		public static DateTimeOffset? GetMostRecentDateTime(this ILastModifiedOn item, params object[] others)
			=> item.GetMostRecent(others)?.LastModifiedOn;

		/// <summary>
		/// An undated candidate always takes over, and a dated candidate replaces an undated or
		/// later current one, so the result depends on order. For example, items dated T2, none, T1
		/// (with T1 earlier than T2) end on T1, but T2, T1, none end on the undated item.
		/// </summary>
		public static ILastModifiedOn GetOldest(this ILastModifiedOn item, params ILastModifiedOn[] others)
		{
			var retVal = item;
			foreach (var check in others)
			{
				if (retVal == null || retVal.LastModifiedOn == null)
				{
					retVal = check;
				}
				if (check.LastModifiedOn == null)
				{
					retVal = check;
				}
				else if (retVal == null || check.LastModifiedOn.Value < retVal.LastModifiedOn.Value)
				{
					retVal = check;
				}
			}

			return retVal;
		}
	}
}
