using System.Collections.Generic;
using System.Linq;

namespace Common.Queries
{
    /// <summary>
    /// Page is counted from 0; Apply skips Page * PageSize items and takes PageSize.
    /// </summary>
    public class PagedQuery
    {
        public int Page { get; set; }
        public int PageSize { get; set; } = 50;

        public IEnumerable<T> Apply<T>(IEnumerable<T> items) => items.Skip(Page * PageSize).Take(PageSize);
    }

    public class PagedWithTextQuery : PagedQuery
    {
        public string Text { get; set; }
    }

    public class FetchByIdQuery
    {
        public FetchByIdQuery() { }

        public FetchByIdQuery(object id) => Id = id;

        public object Id { get; set; }
    }
}
