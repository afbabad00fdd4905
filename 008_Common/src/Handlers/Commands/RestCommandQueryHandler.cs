/*
 * Answers two queries over stored REST commands: a filtered, paged list and a fetch by identifier.
 * The paged handler gives the repository a callback that narrows the query builder by each filter
 * the query sets, then orders the results.
 */
using Common.Collections;
using Common.Contracts.Commands;
using Common.Queries;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Handlers.Commands
{
    public class RestCommandQueryHandler : IQueryHandlerAsync<RestCommandQuery, Paged<RestCommandModel>>, IQueryHandlerAsync<FetchByIdQuery, RestCommandModel>
    {

        private readonly IRepository<RestCommandModel> _repository;

        public RestCommandQueryHandler(IRepository<RestCommandModel> repository)
        {
            _repository = repository;
        }

        public async Task<Paged<RestCommandModel>> HandleAsync(RestCommandQuery query)
        {
            return await _repository.GetPagedCriteriaAsync(query, qb =>
            {
                // Substring match on the stored type name. If a type list is also set, both
                // filters must hold.
                if (!string.IsNullOrWhiteSpace(query.CommandType))
                {
                    qb = qb.Where(x => x.CommandType.Contains(query.CommandType));
                }

                // Unlike the filter above, this one needs an exact match with an entry in the
                // list.
                if (query.CommandTypes.AnyAndNotNull())
                {
                    qb = qb.Where(x => query.CommandTypes.Contains(x.CommandType));
                }

                // Both date bounds are inclusive.
                if (query.CreatedAfter.HasValue)
                {
                    qb = qb.Where(x => x.CreatedOn >= query.CreatedAfter.Value);
                }

                if (query.CreatedBefore.HasValue)
                {
                    qb = qb.Where(x => x.CreatedOn <= query.CreatedBefore.Value);
                }

                if (query.Dispatched.HasValue)
                {
                    // True keeps commands that have a DispatchedOn value, and false keeps those
                    // without one.
                    qb = qb.Where(x => x.DispatchedOn.HasValue == query.Dispatched.Value);
                }

                if (query.HasErrors.HasValue)
                {
                    if (query.HasErrors.Value)
                    {
                        // An error that is empty or only whitespace counts as no error.
                        qb = qb.Where(x => !string.IsNullOrWhiteSpace(x.Error));
                    }
                    else
                    {
                        qb = qb.Where(x => string.IsNullOrWhiteSpace(x.Error));
                    }
                }

                // Ascending order, so the oldest commands come first on each page.
                return qb.OrderBy(x => x.CreatedOn);
            });
        }

        public Task<RestCommandModel> HandleAsync(FetchByIdQuery query)
        {
            return _repository.GetByIdentifierAsync(query);
        }
    }
}
