// Stand-in for RestSharp.Portable (not served by any registry): the request, response,
// serializer and authenticator types this project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace RestSharp.Portable
{
    public enum Method { GET, POST, PUT, DELETE, HEAD, PATCH, OPTIONS }

    public enum AuthHeader { Www, Proxy }

    public interface IRestClient
    {
        Uri BaseUrl { get; }
        IAuthenticator Authenticator { get; set; }
    }

    public interface IRestRequest
    {
        Method Method { get; }
        string Resource { get; set; }
        ISerializer Serializer { get; set; }
        object Body { get; }
        IDictionary<string, string> Headers { get; }
        IList<KeyValuePair<string, string>> QueryParameters { get; }
        IRestRequest AddHeader(string name, string value);
        IRestRequest AddQueryParameter(string name, object value);
        IRestRequest AddBody(object body);
    }

    public interface IRestResponse
    {
        string Content { get; }
        string ContentType { get; }
        byte[] RawBytes { get; }
        IDictionary<string, IEnumerable<string>> Headers { get; }
        HttpStatusCode StatusCode { get; }
        string StatusDescription { get; }
        bool IsSuccess { get; }
    }

    public interface IRestResponse<out T> : IRestResponse
    {
        T Data { get; }
    }

    public interface ISerializer
    {
        string ContentType { get; set; }
        byte[] Serialize(object obj);
    }

    public interface IDeserializer
    {
        T Deserialize<T>(IRestResponse response);
    }

    /// <summary>
    /// Adds credentials to a request before it is sent, and answers a 401 or 403 challenge before
    /// the request is sent once more.
    /// </summary>
    public interface IAuthenticator
    {
        bool CanPreAuthenticate(IRestClient client, IRestRequest request, ICredentials credentials);
        Task PreAuthenticate(IRestClient client, IRestRequest request, ICredentials credentials);
        bool CanPreAuthenticate(IHttpClient client, IHttpRequestMessage request, ICredentials credentials);
        Task PreAuthenticate(IHttpClient client, IHttpRequestMessage request, ICredentials credentials);
        bool CanHandleChallenge(IHttpClient client, IHttpRequestMessage request, ICredentials credentials, IHttpResponseMessage response);
        Task HandleChallenge(IHttpClient client, IHttpRequestMessage request, ICredentials credentials, IHttpResponseMessage response);
    }

    public interface IHttpClient
    {
        Uri BaseAddress { get; }
    }

    public interface IHttpRequestMessage
    {
        void SetAuthorizationHeader(AuthHeader header, string value);
    }

    public interface IHttpResponseMessage
    {
        HttpStatusCode StatusCode { get; }
    }

    public interface IRequestProxy : IWebProxy
    {
    }

    public interface IHttpClientFactory
    {
        System.Net.Http.HttpClient CreateClient(IRestClient client);
    }

    public class RestRequest : IRestRequest
    {
        public RestRequest(Method method = Method.GET) : this(null, method) { }

        public RestRequest(string resource, Method method = Method.GET)
        {
            Resource = resource;
            Method = method;
        }

        public Method Method { get; }
        public string Resource { get; set; }
        public ISerializer Serializer { get; set; }
        public object Body { get; private set; }
        public IDictionary<string, string> Headers { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public IList<KeyValuePair<string, string>> QueryParameters { get; } = new List<KeyValuePair<string, string>>();

        public IRestRequest AddHeader(string name, string value)
        {
            Headers[name] = value;
            return this;
        }

        public IRestRequest AddQueryParameter(string name, object value)
        {
            QueryParameters.Add(new KeyValuePair<string, string>(name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)));
            return this;
        }

        public IRestRequest AddBody(object body)
        {
            Body = body;
            return this;
        }
    }
}
