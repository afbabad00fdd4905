using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using RestSharp.Portable;
using RestSharp.Portable.Deserializers;
using RestSharp.Portable.Serializers;

namespace Common.Services
{
    /// <summary>
    /// A REST call that failed, with the status, headers and body of the answer.
    /// </summary>
    public class RestServiceException : Exception
    {
        public RestServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public string Content { get; set; }
        public string ContentType { get; set; }
        public byte[] RawBytes { get; set; }
        public Dictionary<string, IEnumerable<string>> Headers { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public string StatusDescription { get; set; }
    }

    public class QueryStringItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class DefaultJsonSerializer : JsonSerializer
    {
    }

    public class DefaultJsonDeserializer : JsonDeserializer, IRestServiceDeserializer
    {
        public string[] ContentTypes { get; } = { "application/json", "text/json" };
    }

    /// <summary>
    /// Writes the query's properties as ObjectExtensions.ToQueryString does, one item a pair; the
    /// values are escaped while joined, so a '&amp;' or '=' in them stays in the value.
    /// </summary>
    public class DefaultRestServiceQueryStringSerializer : IRestServiceQueryStringSerializer
    {
        public IEnumerable<QueryStringItem> SerializeQueryString(object query) =>
            query.ToQueryString(o => o.OnValue = v => Uri.EscapeDataString(v is IFormattable date && (v is DateTime || v is DateTimeOffset) ? date.ToString("o", System.Globalization.CultureInfo.InvariantCulture) : v?.ToString() ?? ""))
                .Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Split(new[] { '=' }, 2))
                .Select(x => new QueryStringItem { Key = x[0], Value = x.Length > 1 ? Uri.UnescapeDataString(x[1]) : "" })
                .ToList();
    }

    /// <summary>
    /// Builds each HttpClient on a handler passed through every wrapper in turn.
    /// </summary>
    public class WrapperHttpClientFactory : IHttpClientFactory
    {
        private readonly IHttpMessageHandlerWrapper[] _wrappers;

        public WrapperHttpClientFactory(IHttpMessageHandlerWrapper[] wrappers)
        {
            _wrappers = wrappers;
        }

        public HttpClient CreateClient(IRestClient client) =>
            new HttpClient(_wrappers.Aggregate((HttpMessageHandler)new HttpClientHandler(), (handler, wrapper) => wrapper.WrapHttpMessageHandler(handler)));
    }
}
