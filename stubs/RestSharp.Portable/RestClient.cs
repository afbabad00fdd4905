// Stand-in for RestSharp.Portable's HttpClient-based RestClient (not served by any registry):
// sends the request through System.Net.Http and reads the answer with the registered
// deserializers, JSON through Newtonsoft.Json by default.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using RestSharp.Portable.Deserializers;
using RestSharp.Portable.Serializers;

namespace RestSharp.Portable.HttpClient
{
    public class RestClient : IRestClient, IDisposable
    {
        private readonly List<KeyValuePair<string, IDeserializer>> _handlers = new List<KeyValuePair<string, IDeserializer>>();

        public RestClient(Uri baseUrl)
        {
            BaseUrl = baseUrl;
            var json = new JsonDeserializer();
            foreach (var contentType in new[] { "application/json", "text/json", "text/x-json", "text/javascript", "*" })
                AddHandler(contentType, json);
        }

        public RestClient(string baseUrl) : this(new Uri(baseUrl)) { }

        public Uri BaseUrl { get; }
        public IAuthenticator Authenticator { get; set; }
        public IHttpClientFactory HttpClientFactory { get; set; }
        public bool IgnoreResponseStatusCode { get; set; }
        public TimeSpan? Timeout { get; set; }

        public void AddHandler(string contentType, IDeserializer deserializer)
        {
            _handlers.RemoveAll(x => x.Key == contentType);
            _handlers.Add(new KeyValuePair<string, IDeserializer>(contentType, deserializer));
        }

        /// <summary>
        /// Puts the deserializer in place of every handler of the given type.
        /// </summary>
        public void ReplaceHandler(Type oldType, IDeserializer deserializer)
        {
            for (var i = 0; i < _handlers.Count; i++)
                if (_handlers[i].Value.GetType() == oldType)
                    _handlers[i] = new KeyValuePair<string, IDeserializer>(_handlers[i].Key, deserializer);
        }

        public IDeserializer GetHandler(string contentType)
        {
            var mediaType = contentType?.Split(';')[0].Trim();
            return _handlers.FirstOrDefault(x => string.Equals(x.Key, mediaType, StringComparison.OrdinalIgnoreCase)).Value
                ?? _handlers.FirstOrDefault(x => x.Key == "*").Value;
        }

        /// <summary>
        /// A 401 or 403 answer that the authenticator can handle is handed to it, then the request
        /// is sent once more.
        /// </summary>
        public async Task<IRestResponse<T>> Execute<T>(IRestRequest request)
        {
            var response = await Send<T>(request);
            if (Authenticator != null && (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden))
            {
                var challenge = new Challenge(BaseUrl, request, response.StatusCode);
                if (Authenticator.CanHandleChallenge(challenge, challenge, null, challenge))
                {
                    await Authenticator.HandleChallenge(challenge, challenge, null, challenge);
                    response = await Send<T>(request);
                }
            }

            if (!response.IsSuccess && !IgnoreResponseStatusCode)
                throw new HttpRequestException($"{(int)response.StatusCode} {response.StatusDescription}");
            return response;
        }

        private async Task<RestResponse<T>> Send<T>(IRestRequest request)
        {
            if (Authenticator != null && Authenticator.CanPreAuthenticate(this, request, null))
                await Authenticator.PreAuthenticate(this, request, null);

            var client = HttpClientFactory?.CreateClient(this) ?? new System.Net.Http.HttpClient();
            using (client)
            {
                if (Timeout.HasValue) client.Timeout = Timeout.Value;

                var message = new HttpRequestMessage(new HttpMethod(request.Method.ToString()), BuildUri(request));
                foreach (var header in request.Headers)
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                if (request.Body != null)
                {
                    var serializer = request.Serializer ?? new JsonSerializer();
                    message.Content = new ByteArrayContent(serializer.Serialize(request.Body));
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", serializer.ContentType);
                }

                using (var answer = await client.SendAsync(message).ConfigureAwait(false))
                {
                    var bytes = answer.Content == null ? new byte[0] : await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    var response = new RestResponse<T>
                    {
                        RawBytes = bytes,
                        Content = bytes.Length == 0 ? null : Encoding.UTF8.GetString(bytes),
                        ContentType = answer.Content?.Headers.ContentType?.ToString() ?? "",
                        StatusCode = answer.StatusCode,
                        StatusDescription = answer.ReasonPhrase,
                        IsSuccess = answer.IsSuccessStatusCode,
                        Headers = answer.Headers.Concat(answer.Content?.Headers ?? Enumerable.Empty<KeyValuePair<string, IEnumerable<string>>>())
                            .GroupBy(x => x.Key).ToDictionary(x => x.Key, x => x.SelectMany(y => y.Value))
                    };

                    if (response.IsSuccess && response.Content != null)
                        response.Data = GetHandler(response.ContentType).Deserialize<T>(response);

                    return response;
                }
            }
        }

        private Uri BuildUri(IRestRequest request)
        {
            var uri = string.IsNullOrEmpty(request.Resource) ? BaseUrl : new Uri(BaseUrl, request.Resource);
            if (!request.QueryParameters.Any()) return uri;

            var query = string.Join("&", request.QueryParameters.Select(x => Uri.EscapeDataString(x.Key) + "=" + Uri.EscapeDataString(x.Value ?? "")));
            var builder = new UriBuilder(uri);
            builder.Query = string.IsNullOrEmpty(builder.Query) ? query : builder.Query.TrimStart('?') + "&" + query;
            return builder.Uri;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The client, request and answer of a challenge, as the authenticator reads them.
        /// </summary>
        private class Challenge : IHttpClient, IHttpRequestMessage, IHttpResponseMessage
        {
            private readonly IRestRequest _request;

            public Challenge(Uri baseAddress, IRestRequest request, HttpStatusCode statusCode)
            {
                BaseAddress = baseAddress;
                _request = request;
                StatusCode = statusCode;
            }

            public Uri BaseAddress { get; }
            public HttpStatusCode StatusCode { get; }

            public void SetAuthorizationHeader(AuthHeader header, string value) =>
                _request.AddHeader(header == AuthHeader.Proxy ? "Proxy-Authorization" : "Authorization", value);
        }

        private class RestResponse<T> : IRestResponse<T>
        {
            public string Content { get; set; }
            public string ContentType { get; set; }
            public byte[] RawBytes { get; set; }
            public IDictionary<string, IEnumerable<string>> Headers { get; set; }
            public HttpStatusCode StatusCode { get; set; }
            public string StatusDescription { get; set; }
            public bool IsSuccess { get; set; }
            public T Data { get; set; }
        }
    }
}
