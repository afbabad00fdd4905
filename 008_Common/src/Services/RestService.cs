/*
 * Sends one HTTP request per call and turns the reply into a typed object or a
 * RestServiceException. Each call builds a fresh RestClient. It then asks each set of mappers
 * (handler wrappers, deserializers, authenticators, serializers and query-string serializers) for
 * parts chosen by a per-request key, and falls back to the default JSON or query-string
 * implementations when none supply one. Mapper collections are read through Lazy wrappers, and a
 * null collection or null Value skips that stage. The client does not act on status codes, so this
 * method decides success or failure itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Common.Collections;
using Common.Serialization;

using Microsoft.Extensions.Logging;

using Newtonsoft.Json;

using RestSharp.Portable;
using RestSharp.Portable.Deserializers;
using RestSharp.Portable.HttpClient;

namespace Common.Services
{
  public class RestService : IRestService
  {
    /// <summary>
    /// Static and shared by all instances, so changing it affects every later request; HEAD
    /// requests use HeadRequestTimeout instead.
    /// </summary>
    public static TimeSpan RequestTimeout = TimeSpan.FromSeconds(120);
    public static TimeSpan HeadRequestTimeout = TimeSpan.FromSeconds(5);

    /// <summary>
    /// May stay null, so every log call uses the null-conditional operator.
    /// </summary>
    private ILogger _logger;

    public Lazy<IEnumerable<IRestAuthenticatorMapper>> AuthenticatorMappers { get; set; }
    public Lazy<IEnumerable<IRestSerializerMapper>> RestSerializerMappers { get; set; }
    public Lazy<IEnumerable<IRestQueryStringSerializerMapper>> RestQueryStringSerializerMappers { get; set; }
    public Lazy<IEnumerable<IRestDeSerializerMapper>> RestDeSerializerMappers { get; set; }
    public Lazy<IEnumerable<IHttpMessageHandlerWrapperFactory>> HttpMessageHandlerWrapperFactories { get; set; }

    /// <summary>
    /// The instance has no mappers, since all mapper properties stay null, so its requests use only
    /// the defaults.
    /// </summary>
    public static RestService Create()
    {
      return new RestService();
    }

    /// <summary>
    /// Without a passed logger it asks the resolver, if one is set; otherwise logging stays off.
    /// </summary>
    private RestService(ILogger<RestService> logger = null)
    {
      _logger = logger;

      if (_logger == null && DependencyResolver.Current != null)
      {
        _logger = DependencyResolver.GetService<ILogger<RestService>>();
      }
    }

    public RestService(Lazy<IEnumerable<IRestAuthenticatorMapper>> authenticatorMappers,
                       Lazy<IEnumerable<IRestSerializerMapper>> restSerializerMappers,
                       Lazy<IEnumerable<IRestDeSerializerMapper>> restDeSerializerMappers,
                       Lazy<IEnumerable<IRestQueryStringSerializerMapper>> restQueryStringSerializerMappers,
                       Lazy<IEnumerable<IHttpMessageHandlerWrapperFactory>> httpMessageHandlerWrapperFactories,
                       ILogger<RestService> logger = null) : this(logger)
    {

      this.AuthenticatorMappers = authenticatorMappers;
      this.RestSerializerMappers = restSerializerMappers;
      this.RestDeSerializerMappers = restDeSerializerMappers;
      this.RestQueryStringSerializerMappers = restQueryStringSerializerMappers;
      this.HttpMessageHandlerWrapperFactories = httpMessageHandlerWrapperFactories;
    }

    /// <summary>
    /// Wraps ready collections in Lazy so both public constructors leave the same shape of state.
    /// </summary>
    public RestService(IEnumerable<IRestAuthenticatorMapper> authenticatorMappers,
                       IEnumerable<IRestSerializerMapper> restSerializerMappers,
                       IEnumerable<IRestDeSerializerMapper> restDeSerializerMappers,
                       IEnumerable<IRestQueryStringSerializerMapper> restQueryStringSerializerMappers,
                       IEnumerable<IHttpMessageHandlerWrapperFactory> httpMessageHandlerWrapperFactories, 
                       ILogger<RestService> logger = null) : this(logger)
    {

      this.AuthenticatorMappers = new Lazy<IEnumerable<IRestAuthenticatorMapper>>(() => authenticatorMappers);
      this.RestSerializerMappers = new Lazy<IEnumerable<IRestSerializerMapper>>(() => restSerializerMappers);
      this.RestDeSerializerMappers = new Lazy<IEnumerable<IRestDeSerializerMapper>>(() => restDeSerializerMappers);
      this.RestQueryStringSerializerMappers = new Lazy<IEnumerable<IRestQueryStringSerializerMapper>>(() => restQueryStringSerializerMappers);
      this.HttpMessageHandlerWrapperFactories = new Lazy<IEnumerable<IHttpMessageHandlerWrapperFactory>>(() => httpMessageHandlerWrapperFactories);
    }

    /// <summary>
    /// Copies the reply's content, raw bytes, headers and status into the exception so callers can
    /// inspect the failed response; response must not be null here.
    /// </summary>
    private RestServiceException MakeException(string message, Exception innerException, IRestResponse response)
    {
      return new RestServiceException(message, innerException)
      {
        Content = response.Content,
        ContentType = response.ContentType,
        RawBytes = response.RawBytes,
        Headers = response.Headers.ToDictionary(x => x.Key, x => x.Value),
        StatusCode = response.StatusCode,
        StatusDescription = response.StatusDescription
      };
    }

    public async Task<TResponse> RequestAsync<TResponse>(string method, Uri uri, object body = null) where TResponse : class, new()
    {
      // Key passed to every mapper: the response type when there is no body, otherwise the body
      // object itself.
      var mapperType = body == null ? typeof(TResponse) : body;

      using (var restClient = new RestClient(uri))
      {
        var wrappers = new List<IHttpMessageHandlerWrapper>();

        if (this.HttpMessageHandlerWrapperFactories != null && this.HttpMessageHandlerWrapperFactories.Value != null)
        {

          foreach (var factory in this.HttpMessageHandlerWrapperFactories.Value.EmptyIfNull())
          {

            wrappers.AddRange(await factory.GetWrappersAsync(mapperType));
          }
        }

        // Wrappers from all factories, in factory order, go into a single client factory.
        restClient.HttpClientFactory = new WrapperHttpClientFactory(wrappers.ToArray());

        // The default JSON deserializer is installed first, so a mapper deserializer for a JSON
        // content type below takes its place.
        restClient.ReplaceHandler(typeof(JsonDeserializer), new DefaultJsonDeserializer());

        if (this.RestDeSerializerMappers != null && this.RestDeSerializerMappers.Value != null)
        {

          foreach (var mapper in this.RestDeSerializerMappers.Value.EmptyIfNull())
          {

            var deSerializers = await mapper.GetDeSerializersAsync(mapperType);

            foreach (var deSerializer in deSerializers)
            {
              foreach (var contentType in deSerializer.ContentTypes)
              {
                // An existing handler for the content type is replaced by its type, otherwise a
                // new one is added, so later mappers override earlier ones for the same content
                // type.
                var handler = restClient.GetHandler(contentType);

                if (handler != null)
                {
                  restClient.ReplaceHandler(handler.GetType(), deSerializer);
                }
                else
                {
                  restClient.AddHandler(contentType, deSerializer);
                }
              }
            }
          }
        }

        // I want to be able to manage the response status and description

        restClient.IgnoreResponseStatusCode = true;

        // Parsed case-insensitively, so "get" works; an unknown name throws before any request is
        // sent.
        var httpMethod = (Method)Enum.Parse(typeof(Method), method, true);

        // This is an exact string comparison, so only the upper-case "HEAD" gets the short
        // timeout.
        restClient.Timeout = method == "HEAD" ? HeadRequestTimeout : RequestTimeout;

        if (this.AuthenticatorMappers != null && this.AuthenticatorMappers.Value != null)
        {
          // All mappers are queried concurrently, and the first non-null authenticator in
          // enumeration order wins; if none returns one, Authenticator is null.
          restClient.Authenticator = (await Task.WhenAll(this.AuthenticatorMappers.Value.EmptyIfNull().Select(x => x.GetAuthenticatorAsync(mapperType)))).FirstOrDefault(x => x != null);
        }

        var request = new RestRequest(httpMethod);

        // A new GUID on every call, so two calls never share a key.
        request.AddHeader("x-idempotency-key", Guid.NewGuid().ToString());
        request.AddHeader("cache-control", "no-cache");

        if (this.RestSerializerMappers != null && this.RestSerializerMappers.Value != null)
        {
          // Same first-non-null rule as the authenticators; when nothing is found, the default
          // JSON serializer below is used.
          request.Serializer = (await Task.WhenAll(this.RestSerializerMappers.Value.EmptyIfNull().Select(x => x.GetSerializerAsync(mapperType)))).FirstOrDefault(x => x != null);
        }

        if (request.Serializer == null)
        {
          request.Serializer = new DefaultJsonSerializer();
        }

        string queryString = null;

        if (body != null)
        {

          // GET, HEAD and DELETE carry the body as query parameters; other methods serialize it
          // into the request body.
          if (httpMethod == Method.GET || httpMethod == Method.HEAD || httpMethod == Method.DELETE)
          {
            IRestServiceQueryStringSerializer serializer = null;

            if (this.RestQueryStringSerializerMappers != null && this.RestQueryStringSerializerMappers.Value != null)
            {
              // Queried one at a time, stopping at the first mapper that returns a serializer.
              foreach (var mapper in this.RestQueryStringSerializerMappers.Value.EmptyIfNull())
              {
                serializer = await mapper.GetQueryStringSerializer(mapperType);

                if (serializer != null)
                {
                  break;
                }
              }
            }

            if (serializer == null)
            {
              serializer = new DefaultRestServiceQueryStringSerializer();
            }

            var queryStringParts = serializer.SerializeQueryString(body);

            // Used only for the log line; parts a=1 and b=x give "a=1&b=x", which is logged as
            // "?a=1&b=x".
            queryString = string.Join("&", queryStringParts.Select(part => part.Key + "=" + part.Value));

            foreach (var part in queryStringParts)
            {
              request.AddQueryParameter(part.Key, part.Value);
            }
          }
          else
          {
            request.AddBody(body);
          }
        }

        if (queryString != null)
        {
          queryString = "?" + queryString;
        }

        string content = null;
        // Built only for logging, as the method, base URL, resource and query string.
        var completeUrl = $"{method} {restClient.BaseUrl}{request.Resource}{queryString}";

        _logger?.LogInformation("RestService : Started : " + completeUrl);

        // Because IgnoreResponseStatusCode is set, error statuses come back as a response here
        // instead of an exception.
        var response = await restClient.Execute<TResponse>(request);

        if (response != null)
        {
          RestServiceException failure = null;

          try
          {
            if (response.IsSuccess)
            {
              content = response.Content;
              _logger?.LogInformation("RestService : Success : " + completeUrl);

              // A success with null content returns null rather than the deserialized Data.
              return content == null ? null : response.Data;
            }
            else
            {
              var message = response.StatusDescription;
              _logger?.LogInformation("RestService : Fail : " + completeUrl + " : " + message);

              // For JSON error bodies, a top-level message property replaces the status
              // description; for example {"message":"Not found"} gives "Not found".
              if (response.ContentType.Contains("json"))
              {
                var json = JsonConvert.DeserializeObject<dynamic>(response.Content);

                if (json.message != null)
                {
                  message = json.message;
                }
              }

              // Created here but thrown after the try block, so the catch below does not rewrap
              // it.
              failure = MakeException(message, null, response);
            }
          }
          catch (Exception exc)
          {
            // Anything thrown while reading the response, such as invalid JSON in an error body,
            // is logged and rethrown as "Fatal Error" with the original exception kept as the
            // inner one.
            _logger?.LogError("RestService : Response: " + content.EmptyIfNull());
            _logger?.LogError(exc, exc.Message);
            throw MakeException("Fatal Error", exc, response);
          }

          throw failure;
        }
        else
        {
          // A null response from Execute yields null rather than an exception.
          return null;
        }
      }
    }
  }
}
