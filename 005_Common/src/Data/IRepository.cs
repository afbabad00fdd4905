using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Common
{
    public interface IReadRepository<T>
    {
        IEnumerable<T> GetList(Func<IQueryable<T>, IQueryable<T>> criteria);
        Task<IEnumerable<T>> GetListAsync(Func<IQueryable<T>, IQueryable<T>> criteria);
        IEnumerable<TProjection> GetProjectedList<TProjection>(Func<IQueryable<T>, IQueryable<TProjection>> criteria);
        Task<IEnumerable<TProjection>> GetProjectedListAsync<TProjection>(Func<IQueryable<T>, IQueryable<TProjection>> criteria);
    }

    public interface IRepository<T> : IReadRepository<T>
    {
        void Add(params T[] entities);
        Task AddAsync(params T[] entities);
        void Remove(params T[] entities);
        Task RemoveAsync(params T[] entities);
    }

    public interface IRepositoryGetById<T>
    {
        T GetById(object id);
        Task<T> GetByIdAsync(object id);
    }

    /// <summary>
    /// Marks a repository that filters in the store itself rather than in memory.
    /// </summary>
    public interface IDataOptimizedRepository<T>
    {
    }

    public interface IWarmupRepository
    {
        Task EnsureWarmupAsync();
    }

    public interface IUnitOfWork
    {
        Task SaveAsync();
    }
}
