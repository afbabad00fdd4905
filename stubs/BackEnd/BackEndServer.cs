// Stand-in for the app's back-end REST API and the push notification hub: a localhost HTTP server
// on a free port that stores what is sent to it by route and serves it back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.BackEnd
{
    /// <summary>
    /// POST adds the JSON object to its route, giving it an Id when it has none (a second item
    /// with a stored Id is a 409); PUT replaces the item with the same Id (404 when there is
    /// none); GET answers a route with a page {Items, TotalItems, Page, PageSize}, filtered by Text
    /// and by a "...Since" date against LastModifiedOn, or one item as route/{id}; DELETE route/{key}
    /// removes the items of the route whose Id or a value is the key. A body that is no JSON
    /// object is a 400. Every stored item gets LastModifiedOn set to the time it was stored.
    /// </summary>
    public class BackEndServer : LocalHttpServer
    {
        private readonly Dictionary<string, List<JObject>> _routes = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);

        public BackEndServer() : base("message")
        {
        }

        /// <summary>
        /// When set, a request that carries no bearer token is answered 401.
        /// </summary>
        public bool RequireBearerToken { get; set; }

        /// <summary>
        /// Each request received, as "METHOD path?query".
        /// </summary>
        public List<string> Requests { get; } = new List<string>();

        /// <summary>
        /// The Authorization header of each request received, null where it had none.
        /// </summary>
        public List<string> Authorizations { get; } = new List<string>();

        public List<JObject> Items(string route)
        {
            lock (_routes)
                return _routes.TryGetValue(route, out var items) ? items.ToList() : new List<JObject>();
        }

        protected override void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var route = request.Url.AbsolutePath.Trim('/');
            var query = request.QueryString;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            lock (_routes)
            {
                Requests.Add($"{request.HttpMethod} {route}{request.Url.Query}");
                Authorizations.Add(request.Headers["Authorization"]);
                if (RequireBearerToken && request.Headers["Authorization"]?.StartsWith("Bearer ") != true)
                {
                    Write(context.Response, 401, new JObject { ["message"] = "A bearer token is required" });
                    return;
                }
                var parent = route.Contains("/") ? route.Substring(0, route.LastIndexOf('/')) : "";
                var key = route.Substring(route.LastIndexOf('/') + 1);

                if (request.HttpMethod == "POST" || request.HttpMethod == "PUT")
                {
                    JObject item;
                    try { item = JObject.Parse(body); }
                    catch (JsonException) { Write(context.Response, 400, new JObject { ["message"] = "The body must be a JSON object" }); return; }

                    if (!_routes.TryGetValue(route, out var items)) _routes[route] = items = new List<JObject>();
                    var id = (string)item["Id"];
                    var stored = items.FirstOrDefault(x => id != null && (string)x["Id"] == id);
                    if (request.HttpMethod == "POST" && stored != null) { Write(context.Response, 409, new JObject { ["message"] = $"{id} already exists" }); return; }
                    if (request.HttpMethod == "PUT" && stored == null) { Write(context.Response, 404, new JObject { ["message"] = $"{id} not found" }); return; }
                    if (string.IsNullOrEmpty(id)) item["Id"] = Guid.NewGuid().ToString();
                    item["LastModifiedOn"] = DateTimeOffset.UtcNow;
                    items.Remove(stored);
                    items.Add(item);
                    Write(context.Response, request.HttpMethod == "POST" ? 201 : 200, item);
                }
                else if (request.HttpMethod == "GET")
                {
                    if (!_routes.TryGetValue(route, out var items))
                    {
                        var one = _routes.TryGetValue(parent, out var siblings) ? siblings.FirstOrDefault(x => (string)x["Id"] == key) : null;
                        if (one == null) { Write(context.Response, 404, new JObject { ["message"] = $"{route} not found" }); return; }
                        Write(context.Response, 200, one);
                        return;
                    }
                    IEnumerable<JObject> found = items;
                    if (!string.IsNullOrEmpty(query["Text"]))
                        found = found.Where(x => x.Properties().Any(p => p.Value.Type == JTokenType.String && ((string)p.Value).IndexOf(query["Text"], StringComparison.OrdinalIgnoreCase) >= 0));
                    var since = query.AllKeys.FirstOrDefault(x => x != null && x.EndsWith("Since") && !string.IsNullOrEmpty(query[x]));
                    if (since != null)
                        found = found.Where(x => (DateTimeOffset)x["LastModifiedOn"] > DateTimeOffset.Parse(query[since]));
                    var matches = found.ToList();
                    var page = int.TryParse(query["Page"], out var p0) ? p0 : 0;
                    var pageSize = int.TryParse(query["PageSize"], out var s0) ? s0 : 50;
                    Write(context.Response, 200, new JObject
                    {
                        ["Items"] = new JArray(matches.Skip(page * pageSize).Take(pageSize)),
                        ["TotalItems"] = matches.Count,
                        ["Page"] = page,
                        ["PageSize"] = pageSize
                    });
                }
                else if (request.HttpMethod == "DELETE")
                {
                    var removed = _routes.TryGetValue(parent, out var items)
                        ? items.RemoveAll(x => (string)x["Id"] == key || x.Properties().Any(p => p.Value.Type == JTokenType.String && (string)p.Value == key))
                        : 0;
                    if (removed == 0) { Write(context.Response, 404, new JObject { ["message"] = $"{route} not found" }); return; }
                    Write(context.Response, 200, new JObject { ["Removed"] = removed });
                }
                else
                {
                    Write(context.Response, 405, new JObject { ["message"] = $"{request.HttpMethod} is not served" });
                }
            }
        }
    }
}
