/*
 * Implements the repository with no storage: adds and removes do nothing, reads return empty
 * sequences, and async methods complete immediately. The criteria functions are never invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Data
{
	public sealed class NoOpRepository<T> : IRepository<T>
	{
		public void Add(params T[] entities) { }
		public Task AddAsync(params T[] entities) => Task.CompletedTask;

		public IEnumerable<T> GetList(Func<IQueryable<T>, IQueryable<T>> criteria) => Enumerable.Empty<T>();

		public Task<IEnumerable<T>> GetListAsync(Func<IQueryable<T>, IQueryable<T>> criteria) => Task.FromResult(GetList(criteria));

		public IEnumerable<TProjection> GetProjectedList<TProjection>(Func<IQueryable<T>, IQueryable<TProjection>> criteria) => Enumerable.Empty<TProjection>();

		public Task<IEnumerable<TProjection>> GetProjectedListAsync<TProjection>(Func<IQueryable<T>, IQueryable<TProjection>> criteria) => Task.FromResult(GetProjectedList(criteria));

		public void Remove(params T[] entities) { }

		public Task RemoveAsync(params T[] entities) => Task.CompletedTask;


	}
}
