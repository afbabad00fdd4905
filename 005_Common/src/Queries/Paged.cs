using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Common.Queries
{
    public interface IPaged
    {
        long? TotalItems { get; }
    }

    /// <summary>
    /// One page of results; it enumerates its items and travels as a JSON object.
    /// </summary>
    [JsonObject]
    public class Paged<T> : IPaged, IEnumerable<T>
    {
        public Paged() : this(Enumerable.Empty<T>(), null, 0, 0) { }

        [JsonConstructor]
        public Paged(IEnumerable<T> items, long? totalItems, int pageSize, int page)
        {
            Items = items?.ToList() ?? new List<T>();
            TotalItems = totalItems;
            PageSize = pageSize;
            Page = page;
        }

        public Paged(IEnumerable<T> items, int pageSize, int page) : this(items, null, pageSize, page) { }

        public List<T> Items { get; set; }
        public long? TotalItems { get; set; }
        public int PageSize { get; set; }
        public int Page { get; set; }

        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
