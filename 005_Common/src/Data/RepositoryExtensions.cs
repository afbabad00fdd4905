using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Common.Data;
using Common.Queries;

namespace Common
{
    /// <summary>
    /// Lookups and writes that any repository answers through its list query and AddAsync, which
    /// stores a new item and replaces one with the same Id.
    /// </summary>
    public static class RepositoryExtensions
    {
        public static IEnumerable<T> GetList<T>(this IReadRepository<T> repository) => repository.GetList(q => q);

        public static Task<IEnumerable<T>> GetListAsync<T>(this IReadRepository<T> repository, Expression<Func<T, bool>> criteria) =>
            repository.GetListAsync(q => q.Where(criteria));

        public static async Task<T> FirstOrDefaultAsync<T>(this IReadRepository<T> repository, Expression<Func<T, bool>> criteria) =>
            (await repository.GetListAsync(criteria)).FirstOrDefault();

        public static async Task<T> GetOneAsync<T>(this IReadRepository<T> repository, Func<IQueryable<T>, IQueryable<T>> criteria) =>
            (await repository.GetListAsync(criteria)).FirstOrDefault();

        /// <summary>
        /// Finds the item whose Id reads the same as the given one.
        /// </summary>
        public static async Task<T> GetByIdentifierAsync<T>(this IReadRepository<T> repository, object id)
        {
            if (id == null) return default(T);
            if (repository is IRepositoryGetById<T> byId) return await byId.GetByIdAsync(id);
            return (await repository.GetListAsync(q => q)).FirstOrDefault(x => x is IIdentityModel model && Equals(model.Id?.ToString(), id.ToString()));
        }

        public static Task<T> GetByIdentifierAsync<T>(this IReadRepository<T> repository, FetchByIdQuery query) =>
            repository.GetByIdentifierAsync(query.Id);

        public static Task UpdateAsync<T>(this IRepository<T> repository, params T[] entities) => repository.AddAsync(entities);
    }
}
