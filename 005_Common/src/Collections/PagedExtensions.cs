/*
 * Cuts a sequence or a repository query down to one page and wraps the rows in Paged<T>, with
 * every path going through ApplyPaging and so through PagedQuery.Apply. The IEnumerable overloads
 * page a sequence the caller already holds. The IReadRepository overloads hand the repository a
 * lambda that filters, counts and pages the IQueryable it is given. Plain variants record a total
 * taken before paging, while Tail variants skip the count and build Paged without one. An optional
 * postProcess callback sees the materialized page before the result is built, and each Obsolete
 * overload only turns a predicate expression into a criteria function and forwards to its Criteria
 * counterpart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Common.Queries;

namespace Common.Collections
{
  public static class PagedExtensions
  {
    /// <summary>
    /// Every overload below pages through this one method, so page size and page number are read
    /// only by PagedQuery.Apply and all overloads page the same way.
    /// </summary>
    public static IEnumerable<T> ApplyPaging<T>(this IEnumerable<T> items, PagedQuery query) =>
      query.Apply(items);

    /// <summary>
    /// Builds the result for the repository overloads. Tail variants leave totalCount null, and
    /// that null goes to the Paged constructor taking an int?.
    /// </summary>
    private static Paged<T> AsPaged<T>(
      this IEnumerable<T> items,
      PagedQuery query,
      int? totalCount = null) =>
      new(items, totalCount, query.PageSize, query.Page);

    /// <summary>
    /// In-memory paging with a total. postProcess receives the materialized page and can act on its
    /// items before they are wrapped.
    /// </summary>
    public static Paged<T> GetPaged<T>(
      this IEnumerable<T> enumerable,
      PagedQuery query,
      Action<IEnumerable<T>> postProcess = null)
    {
      // The whole source is counted before paging, and ApplyPaging then reads it again. With 95
      // items and a page size of 10, totalCount is 95 while the list holds at most 10.
      var totalCount = enumerable.Count();

      // ToList materializes the page once, so postProcess and the returned Paged share the same
      // items.
      var list = ApplyPaging(enumerable, query).ToList();

      postProcess?.Invoke(list);

      return new Paged<T>(list, totalCount, query.PageSize, query.Page);
    }

    /// <summary>
    /// Same as GetPaged without counting, so the source is not counted and the Paged value is built
    /// with no total.
    /// </summary>
    public static Paged<T> GetPagedTail<T>(
      this IEnumerable<T> enumerable,
      PagedQuery query,
      Action<IEnumerable<T>> postProcess = null)
    {
      var list = ApplyPaging(enumerable, query).ToList();

      postProcess?.Invoke(list);

      return new Paged<T>(list, query.PageSize, query.Page);
    }

    /// <summary>
    /// Asynchronous counterpart of GetPaged. Counting and paging run synchronously before any
    /// await, and only postProcess is awaited.
    /// </summary>
    public static async Task<Paged<T>> GetPagedAsync<T>(
      this IEnumerable<T> enumerable,
      PagedQuery query,
      Func<IEnumerable<T>, Task> postProcess = null)
    {
      var totalCount = enumerable.Count();

      var list = ApplyPaging(enumerable, query).ToList();

      if (postProcess != null)
        await postProcess(list);

      return new Paged<T>(list, totalCount, query.PageSize, query.Page);
    }

    /// <summary>
    /// Asynchronous counterpart of GetPagedTail. With a null postProcess, the method finishes
    /// without awaiting anything.
    /// </summary>
    public static async Task<Paged<T>> GetPagedTailAsync<T>(
      this IEnumerable<T> enumerable,
      PagedQuery query,
      Func<IEnumerable<T>, Task> postProcess = null)
    {
      var list = ApplyPaging(enumerable, query).ToList();

      if (postProcess != null)
        await postProcess(list);

      return new Paged<T>(list, query.PageSize, query.Page);
    }

    /// <summary>
    /// Pages the source first and then projects, so the projection runs only on rows of the current
    /// page.
    /// </summary>
    public static Paged<TDestination> GetPaged<TSource, TDestination>(
      this IEnumerable<TSource> enumerable,
      PagedQuery query,
      Expression<Func<TSource, TDestination>> projection,
      Action<
        IEnumerable<TSource>,
        IEnumerable<TDestination>> postProcess = null)
    {
      // trimmed is kept as Apply returned it, not materialized, and is what postProcess receives
      // as its first argument.
      var trimmed = enumerable.ApplyPaging(query);

      // AsQueryable lets the Expression be used with Queryable.Select. For an in-memory page it is
      // compiled and run locally, and ToArray fixes the projected rows.
      var projected = trimmed
        .AsQueryable().Select(projection).ToArray();

      if (postProcess != null)
        postProcess(trimmed, projected);

      // The total is counted on the full, unpaged source after projection, so it covers every item
      // rather than the page.
      return new Paged<TDestination>(
        projected, enumerable.Count(),
        query.PageSize, query.Page);
    }

    /// <summary>
    /// Projection variant without a total; the source is never counted.
    /// </summary>
    public static Paged<TDestination> GetPagedTail<TSource, TDestination>(
      this IEnumerable<TSource> enumerable,
      PagedQuery query,
      Expression<Func<TSource, TDestination>> projection,
      Action<
        IEnumerable<TSource>,
        IEnumerable<TDestination>> postProcess = null)
    {
      var trimmed = enumerable.ApplyPaging(query);

      var projected = trimmed
        .AsQueryable().Select(projection).ToArray();

      if (postProcess != null)
        postProcess(trimmed, projected);

      return new Paged<TDestination>(projected,
        query.PageSize, query.Page);
    }

    /// <summary>
    /// Async projection with a total. Paging, projection and count run synchronously, and only
    /// postProcess is awaited.
    /// </summary>
    public static async Task<Paged<TDestination>> GetPagedAsync<TSource, TDestination>(
      this IEnumerable<TSource> enumerable,
      PagedQuery query,
      Expression<Func<TSource, TDestination>> projection,
      Func<
        IEnumerable<TSource>,
        IEnumerable<TDestination>,
        Task> postProcess = null)
    {
      var trimmed = enumerable.ApplyPaging(query);

      var projected = trimmed
        .AsQueryable().Select(projection).ToArray();

      if (postProcess != null)
        await postProcess(trimmed, projected);

      return new Paged<TDestination>(projected, enumerable.Count(),
        query.PageSize, query.Page);
    }

    /// <summary>
    /// Async projection without a total, following the same steps as the synchronous GetPagedTail
    /// projection.
    /// </summary>
    public static async Task<Paged<TDestination>> GetPagedTailAsync<TSource, TDestination>(
      this IEnumerable<TSource> enumerable,
      PagedQuery query,
      Expression<Func<TSource, TDestination>> projection,
      Func<
        IEnumerable<TSource>,
        IEnumerable<TDestination>,
        Task> postProcess = null)
    {
      var trimmed = enumerable.ApplyPaging(query);

      var projected = trimmed
        .AsQueryable().Select(projection).ToArray();

      if (postProcess != null)
        await postProcess(trimmed, projected);

      return new Paged<TDestination>(
        projected, query.PageSize,
        query.Page);
    }

    /// <summary>
    /// Predicate form kept for older callers. A null predicate becomes x =&gt; true, so the
    /// forwarded criteria always applies a Where, and with no predicate it matches every row.
    /// </summary>
    [Obsolete("Please use GetPagedCriteria")]
    public static Paged<T> GetPaged<T>(
      this IReadRepository<T> repository,
      PagedQuery query,
      Expression<Func<T, bool>> criteria = null,
      Action<IEnumerable<T>> postProcess = null) =>
      repository.GetPagedCriteria(query,
        q => q.Where(criteria ?? (x => true)), postProcess);

    /// <summary>
    /// Repository paging with a total. The lambda handed to GetList filters, counts and pages the
    /// query, and the repository returns the resulting rows.
    /// </summary>
    public static Paged<T> GetPagedCriteria<T>(
      this IReadRepository<T> repository,
      PagedQuery query,
      Func<IQueryable<T>, IQueryable<T>> criteria = null,
      Action<IEnumerable<T>> postProcess = null)
    {
      // Written inside the lambda below and read by AsPaged afterwards. It stays 0 unless the
      // repository invokes that lambda before GetList returns.
      var totalCount = 0;

      var list = repository.GetList(q =>
      {
        if (criteria != null)
          q = criteria(q);

        // The count runs after criteria and before paging, so it gives the matching rows across
        // all pages, not the size of this page.
        totalCount = q.Count();

        // AsQueryable returns the result unchanged if Apply kept it an IQueryable<T> and wraps it
        // otherwise, so the lambda always returns IQueryable<T>.
        q = ApplyPaging(q, query).AsQueryable();

        return q;
      });

      postProcess?.Invoke(list);

      return list.AsPaged(query, totalCount);
    }

    /// <summary>
    /// Obsolete predicate form of GetPagedTailCriteria, with the same x =&gt; true fallback for a
    /// null predicate.
    /// </summary>
    [Obsolete("Please use GetPagedTailCriteria")]
    public static Paged<T> GetPagedTail<T>(
      this IReadRepository<T> repository,
      PagedQuery query,
      Expression<Func<T, bool>> criteria = null,
      Action<IEnumerable<T>> postProcess = null) =>
      repository.GetPagedTailCriteria(query,
        q => q.Where(criteria ?? (x => true)), postProcess);

    /// <summary>
    /// Like GetPagedCriteria but without the Count call, so the result carries no total.
    /// </summary>
    public static Paged<T> GetPagedTailCriteria<T>(
      this IReadRepository<T> repository,
      PagedQuery query,
      Func<IQueryable<T>, IQueryable<T>> criteria = null,
      Action<IEnumerable<T>> postProcess = null)
    {
      var list = repository.GetList(q =>
      {
        if (criteria != null)
          q = criteria(q);

        q = ApplyPaging(q, query).AsQueryable();

        return q;
      });

      postProcess?.Invoke(list);

      return list.AsPaged(query);
    }

    /// <summary>
    /// Obsolete predicate form of GetPagedCriteriaAsync.
    /// </summary>
    [Obsolete("Please use GetPagedCriteriaAsync")]
    public static Task<Paged<T>> GetPagedAsync<T>(
      this IReadRepository<T> repository,
      PagedQuery query,
      Expression<Func<T, bool>> criteria = null,
      Func<IEnumerable<T>, Task> postProcess = null) =>
      repository.GetPagedCriteriaAsync(query,
        q => q.Where(criteria ?? (x => true)), postProcess);

    /// <summary>
    /// Async form of GetPagedCriteria. The query-shaping lambda is itself synchronous, so its Count
    /// is a synchronous call; only the repository call and postProcess are awaited.
    /// </summary>
    public static async Task<Paged<T>> GetPagedCriteriaAsync<T>(
      this IReadRepository<T> repository,
      PagedQuery query,
      Func<IQueryable<T>, IQueryable<T>> criteria = null,
      Func<IEnumerable<T>, Task> postProcess = null)
    {
      var totalCount = 0;

      var list = await repository.GetListAsync(q =>
      {
        if (criteria != null)
          q = criteria(q);

        // As in the synchronous form, totalCount is read after the await and holds the count only
        // if the repository has run the lambda by then.
        totalCount = q.Count();

        q = ApplyPaging(q, query).AsQueryable();

        return q;
      });

      if (postProcess != null)
        await postProcess(list);

      return list.AsPaged(query, totalCount);
    }

    /// <summary>
    /// Obsolete predicate form of GetPagedTailCriteriaAsync.
    /// </summary>
    [Obsolete("Please use GetPagedTailCriteriaAsync")]
    public static Task<Paged<T>> GetPagedTailAsync<T>(
      this IReadRepository<T> repository,
      PagedQuery query,
      Expression<Func<T, bool>> criteria = null,
      Func<IEnumerable<T>, Task> postProcess = null) =>
      repository.GetPagedTailCriteriaAsync(query,
        q => q.Where(criteria ?? (x => true)), postProcess);

    /// <summary>
    /// Async form of GetPagedTailCriteria: it filters and pages only, with no count.
    /// </summary>
    public static async Task<Paged<T>> GetPagedTailCriteriaAsync<T>(
      this IReadRepository<T> repository,
      PagedQuery query,
      Func<IQueryable<T>, IQueryable<T>> criteria = null,
      Func<IEnumerable<T>, Task> postProcess = null)
    {
      var list = await repository.GetListAsync(q =>
      {
        if (criteria != null)
          q = criteria(q);

        q = ApplyPaging(q, query).AsQueryable();

        return q;
      });

      if (postProcess != null)
        await postProcess(list);

      return list.AsPaged(query);
    }

    /// <summary>
    /// Obsolete predicate form of GetPagedCriteriaProjection, where a null predicate again becomes
    /// x =&gt; true.
    /// </summary>
    [Obsolete("Please use GetPagedCriteriaProjection")]
    public static Paged<TDestination> GetPagedProjection<TSource, TDestination>(
      this IReadRepository<TSource> repository,
      PagedQuery query,
      Expression<Func<TSource, TDestination>> projection,
      Expression<Func<TSource, bool>> criteria = null,
      Action<
        IEnumerable<TSource>,
        IEnumerable<TDestination>> postProcess = null) =>
      repository.GetPagedCriteriaProjection(query,
        projection, q => q.Where(criteria ?? (x => true)), postProcess);

    /// <summary>
    /// Repository paging with a projection and a total. The lambda filters, counts, pages and
    /// finally projects, so the repository returns only projected rows.
    /// </summary>
    public static Paged<TDestination> GetPagedCriteriaProjection<TSource, TDestination>(
      this IReadRepository<TSource> repository,
      PagedQuery query,
      Expression<Func<TSource, TDestination>> projection,
      Func<IQueryable<TSource>, IQueryable<TSource>> criteria = null,
      Action<
        IEnumerable<TSource>,
        IEnumerable<TDestination>> postProcess = null)
    {
      var totalCount = 0;

      // Default when no postProcess is given. The callback is skipped in that case, so this empty
      // value is never passed on.
      var initialList = Enumerable.Empty<TSource>();

      // Calls the repo method which returns a list of destinations
      // We can manipulate the query beforehand.

      var list = repository.GetProjectedList(q =>
      {
        if (criteria != null)
          q = criteria(q);

        // Counts source rows after criteria and before both paging and projection.
        totalCount = q.Count();

        q = ApplyPaging(q, query).AsQueryable();

        // The source rows of the page are materialized only when a callback needs them. This
        // ToArray runs the paged query separately from the projected query returned below.
        if (postProcess != null)
          initialList = q.ToArray();

        return q.Select(projection);
      });

      // postProcess gets the source page from the ToArray above and the projected page the
      // repository returned, which come from two separate executions.
      postProcess?.Invoke(initialList, list);

      return list.AsPaged(query, totalCount);
    }

    /// <summary>
    /// Here criteria both filters and projects. It is required because it is the only source of the
    /// TDestination query.
    /// </summary>
    public static Paged<TDestination> GetPagedCriteriaProjection<TSource, TDestination>(
      this IReadRepository<TSource> repository,
      PagedQuery query,
      Func<IQueryable<TSource>, IQueryable<TDestination>> criteria)
    {
      // A null criteria fails at the call instead of inside the repository lambda.
      if (criteria == null) throw new ArgumentNullException(nameof(criteria));

      var totalCount = 0;

      var list = repository.GetProjectedList<TDestination>(q =>
      {
        // The count is taken after `criteria` filters and projects, before paging.
        var projected = criteria(q);
        totalCount = projected.Count();

        return projected.ApplyPaging(query).AsQueryable();
      });

      // Pairs the projected page with the count captured inside the lambda.
      return list.AsPaged(query, totalCount);
    }
    /// <summary>
    /// Obsolete predicate form of GetPagedTailCriteriaProjection.
    /// </summary>
    [Obsolete("Please use GetPagedTailCriteriaProjection")]
    public static Paged<TDestination> GetPagedTailProjection<TSource, TDestination>(
      this IReadRepository<TSource> repository,
      PagedQuery query,
      Expression<Func<TSource, TDestination>> projection,
      Expression<Func<TSource, bool>> criteria = null,
      Action<
        IEnumerable<TSource>,
        IEnumerable<TDestination>> postProcess = null) =>
      repository.GetPagedTailCriteriaProjection(query,
        projection, q => q.Where(criteria ?? (x => true)), postProcess);

    /// <summary>
    /// Projection variant without a total. Criteria, paging and projection run inside the lambda,
    /// and the source page is materialized only for postProcess.
    /// </summary>
    public static Paged<TDestination> GetPagedTailCriteriaProjection<TSource, TDestination>(
      this IReadRepository<TSource> repository,
      PagedQuery query,
      Expression<Func<TSource, TDestination>> projection,
      Func<IQueryable<TSource>, IQueryable<TSource>> criteria = null,
      Action<
        IEnumerable<TSource>,
        IEnumerable<TDestination>> postProcess = null)
    {
      var initialList = Enumerable.Empty<TSource>();

      var list = repository.GetProjectedList(q =>
      {
        if (criteria != null)
          q = criteria(q);

        q = ApplyPaging(q, query).AsQueryable();

        if (postProcess != null)
          initialList = q.ToArray();

        return q.Select(projection);
      });

      postProcess?.Invoke(initialList, list);

      return list.AsPaged(query);
    }

    /// <summary>
    /// Tail form of the criteria-projection overload: one lambda filters, projects and pages,
    /// without counting.
    /// </summary>
    public static Paged<TDestination> GetPagedTailCriteriaProjection<TSource, TDestination>(
      this IReadRepository<TSource> repository,
      PagedQuery query,
      Func<IQueryable<TSource>, IQueryable<TDestination>> criteria)
    {
      if (criteria == null) throw new ArgumentNullException(nameof(criteria));

      // Paging is applied after criteria has projected, so Apply works on TDestination rows here.
      var list = repository.GetProjectedList(q => criteria(q)
        .ApplyPaging(query).AsQueryable());

      return list.AsPaged(query);
    }

    /// <summary>
    /// Obsolete predicate form of GetPagedCriteriaProjectionAsync.
    /// </summary>
    [Obsolete("Please use GetPagedCriteriaProjectionAsync")]
    public static Task<Paged<TDestination>> GetPagedProjectionAsync<TSource, TDestination>(
      this IReadRepository<TSource> repository,
      PagedQuery query,
      Expression<Func<TSource, TDestination>> projection,
      Expression<Func<TSource, bool>> criteria = null,
      Func<
        IEnumerable<TSource>,
        IEnumerable<TDestination>,
        Task> postProcess = null) =>
      repository.GetPagedCriteriaProjectionAsync(query,
        projection, q => q.Where(criteria ?? (x => true)), postProcess);

    /// <summary>
    /// Async form of GetPagedCriteriaProjection. The count and the optional materialization of the
    /// source page happen synchronously inside the lambda, while the repository call and
    /// postProcess are awaited.
    /// </summary>
    public static async Task<Paged<TDestination>> GetPagedCriteriaProjectionAsync<TSource, TDestination>(
      this IReadRepository<TSource> repository,
      PagedQuery query,
      Expression<Func<TSource, TDestination>> projection,
      Func<IQueryable<TSource>, IQueryable<TSource>> criteria = null,
      Func<
        IEnumerable<TSource>,
        IEnumerable<TDestination>,
        Task> postProcess = null)
    {
      var totalCount = 0;

      var initialList = Enumerable.Empty<TSource>();

      var list = await repository.GetProjectedListAsync(q =>
      {
        if (criteria != null)
          q = criteria(q);

        totalCount = q.Count();

        q = ApplyPaging(q, query).AsQueryable();

        if (postProcess != null)
          initialList = q.ToArray();

        return q.Select(projection);
      });

      // Uses the same null check as the ToArray above, so initialList is passed on only when it
      // has been filled.
      if (postProcess != null)
        await postProcess(initialList, list);

      return list.AsPaged(query, totalCount);
    }


    /// <summary>
    /// Async criteria-projection overload with a total. criteria is required for the same reason as
    /// in the synchronous form.
    /// </summary>
    public static async Task<Paged<TDestination>> GetPagedCriteriaProjectionAsync<TSource, TDestination>(
      this IReadRepository<TSource> repository,
      PagedQuery query,
      Func<IQueryable<TSource>, IQueryable<TDestination>> criteria)
    {
      if (criteria == null) throw new ArgumentNullException(nameof(criteria));

      var totalCount = 0;

      var list = await repository.GetProjectedListAsync(q =>
      {
        // The count is taken after `criteria` runs, so it covers the filtered rows.
        var projected = criteria(q);
        totalCount = projected.Count();

        return projected.ApplyPaging(query).AsQueryable();
      });

      return list.AsPaged(query, totalCount);
    }

    /// <summary>
    /// Obsolete predicate form of GetPagedTailCriteriaProjectionAsync.
    /// </summary>
    [Obsolete("Please use GetPagedTailCriteriaProjectionAsync")]
    public static Task<Paged<TDestination>> GetPagedTailProjectionAsync<TSource, TDestination>(
      this IReadRepository<TSource> repository,
      PagedQuery query,
      Expression<Func<TSource, TDestination>> projection,
      Expression<Func<TSource, bool>> criteria = null,
      Func<
        IEnumerable<TSource>,
        IEnumerable<TDestination>,
        Task> postProcess = null) =>
      repository.GetPagedTailCriteriaProjectionAsync(query,
        projection, q => q.Where(criteria ?? (x => true)), postProcess);

    /// <summary>
    /// Async projection without a total: it filters, pages, materializes the source page if a
    /// callback is given, and then projects.
    /// </summary>
    public static async Task<Paged<TDestination>> GetPagedTailCriteriaProjectionAsync<TSource, TDestination>(
      this IReadRepository<TSource> repository,
      PagedQuery query,
      Expression<Func<TSource, TDestination>> projection,
      Func<IQueryable<TSource>, IQueryable<TSource>> criteria = null,
      Func<
        IEnumerable<TSource>,
        IEnumerable<TDestination>,
        Task> postProcess = null)
    {
      var initialList = Enumerable.Empty<TSource>();

      var list = await repository.GetProjectedListAsync(q =>
      {
        if (criteria != null)
          q = criteria(q);

        q = ApplyPaging(q, query).AsQueryable();

        if (postProcess != null)
          initialList = q.ToArray();

        return q.Select(projection);
      });

      if (postProcess != null)
        await postProcess(initialList, list);

      return list.AsPaged(query);
    }

    /// <summary>
    /// Async tail form of the criteria-projection overload. Paging follows the projecting criteria,
    /// and no count is taken.
    /// </summary>
    public static async Task<Paged<TDestination>> GetPagedTailCriteriaProjectionAsync<TSource, TDestination>(
      this IReadRepository<TSource> repository,
      PagedQuery query,
      Func<IQueryable<TSource>, IQueryable<TDestination>> criteria)
    {
      if (criteria == null) throw new ArgumentNullException(nameof(criteria));

      var list = await repository.GetProjectedListAsync(q => criteria(q)
        .ApplyPaging(query).AsQueryable());

      return list.AsPaged(query);
    }
  }
}
