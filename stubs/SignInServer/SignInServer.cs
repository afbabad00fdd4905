// Stand-in for the OpenID Connect sign-in server: a localhost HTTP server on a free port with a
// discovery document, an authorize endpoint that signs the known user in at once, a token endpoint
// for the password, refresh-token and authorization-code grants, user info and end session. It
// knows one user and one client (with a secret when ClientSecret is set), issues random access
// tokens and RS256-signed identity tokens; user info needs a token granted the openid scope.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs.BackEnd;

namespace Stubs.SignInServer
{
    public class SignInServer : LocalHttpServer
    {
        private readonly string _user, _password, _client;
        private readonly Dictionary<string, string> _accessTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _refreshTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, Dictionary<string, string>> _codes = new Dictionary<string, Dictionary<string, string>>();
        private readonly RSA _key = RSA.Create();
        /// <summary>Each server's own key id, so a client that caches keys by id never mixes two servers' keys.</summary>
        private readonly string _keyId = Guid.NewGuid().ToString("N");

        public SignInServer(string user, string password, string client) : base("error")
        {
            _user = user;
            _password = password;
            _client = client;
        }

        /// <summary>Each request received, as "METHOD path".</summary>
        public List<string> Requests { get; } = new List<string>();

        /// <summary>The client's secret; when set, the token endpoint refuses a request without it.</summary>
        public string ClientSecret { get; set; }

        /// <summary>Seconds an issued access token lasts.</summary>
        public int ExpiresIn { get; set; } = 3600;

        /// <summary>Makes every refresh token issued so far invalid, as a server ending the sessions would.</summary>
        public void RevokeRefreshTokens()
        {
            lock (_refreshTokens) _refreshTokens.Clear();
        }

        private string Issuer => BaseUri.ToString().TrimEnd('/');

        protected override void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.Trim('/');
            lock (Requests) Requests.Add(request.HttpMethod + " " + path);
            switch (path)
            {
                case ".well-known/openid-configuration":
                    Write(context.Response, 200, new JObject
                    {
                        ["issuer"] = Issuer,
                        ["authorization_endpoint"] = Issuer + "/connect/authorize",
                        ["token_endpoint"] = Issuer + "/connect/token",
                        ["userinfo_endpoint"] = Issuer + "/connect/userinfo",
                        ["end_session_endpoint"] = Issuer + "/connect/endsession",
                        ["jwks_uri"] = Issuer + "/.well-known/jwks",
                    });
                    break;
                case ".well-known/jwks":
                    var key = _key.ExportParameters(false);
                    Write(context.Response, 200, new JObject { ["keys"] = new JArray(new JObject
                    {
                        ["kty"] = "RSA", ["use"] = "sig", ["alg"] = "RS256", ["kid"] = _keyId, ["n"] = Base64Url(key.Modulus), ["e"] = Base64Url(key.Exponent),
                    }) });
                    break;
                case "connect/authorize":
                    var authorize = ReadForm(request);
                    var code = Guid.NewGuid().ToString("N");
                    authorize["user"] = _user;
                    lock (_codes) _codes[code] = authorize;
                    context.Response.StatusCode = 302;
                    context.Response.RedirectLocation = authorize["redirect_uri"] + "?code=" + code + "&state=" + Uri.EscapeDataString(authorize["state"]);
                    context.Response.Close();
                    break;
                case "connect/token":
                    Token(context, ReadForm(request));
                    break;
                case "connect/userinfo":
                    var bearer = (request.Headers["Authorization"] ?? "").Replace("Bearer ", "");
                    lock (_accessTokens)
                    {
                        if (!_accessTokens.TryGetValue(bearer, out var user)) { Write(context.Response, 401, new JObject { ["error"] = "invalid_token" }); return; }
                        Write(context.Response, 200, new JObject { ["sub"] = user, ["given_name"] = user, ["family_name"] = "User", ["email"] = user + "@localhost", ["name"] = user, ["sid"] = "session-" + user });
                    }
                    break;
                case "connect/endsession":
                    var redirect = ReadForm(request).TryGetValue("post_logout_redirect_uri", out var uri) ? uri : null;
                    context.Response.StatusCode = redirect == null ? 200 : 302;
                    if (redirect != null) context.Response.RedirectLocation = redirect;
                    context.Response.Close();
                    break;
                default:
                    Write(context.Response, 404, new JObject { ["error"] = path + " not found" });
                    break;
            }
        }

        private void Token(HttpListenerContext context, Dictionary<string, string> form)
        {
            var client = form.TryGetValue("client_id", out var id) ? id : BasicClient(context.Request, 0);
            var secret = form.TryGetValue("client_secret", out var s) ? s : BasicClient(context.Request, 1);
            if (client != _client || (ClientSecret != null && secret != ClientSecret)) { Write(context.Response, 400, new JObject { ["error"] = "invalid_client" }); return; }
            form.TryGetValue("grant_type", out var grant);
            string user = null, nonce = null;
            if (grant == "password")
            {
                if (form.TryGetValue("username", out var name) && name == _user && form.TryGetValue("password", out var password) && password == _password) user = name;
                else { Write(context.Response, 400, new JObject { ["error"] = "invalid_grant", ["error_description"] = "invalid_username_or_password" }); return; }
            }
            else if (grant == "refresh_token")
            {
                lock (_refreshTokens)
                {
                    if (!form.TryGetValue("refresh_token", out var refresh) || !_refreshTokens.TryGetValue(refresh, out user)) { Write(context.Response, 400, new JObject { ["error"] = "invalid_grant" }); return; }
                    _refreshTokens.Remove(refresh);
                }
            }
            else if (grant == "authorization_code")
            {
                Dictionary<string, string> authorize;
                lock (_codes)
                {
                    if (!form.TryGetValue("code", out var code) || !_codes.TryGetValue(code, out authorize)) { Write(context.Response, 400, new JObject { ["error"] = "invalid_grant" }); return; }
                    _codes.Remove(code);
                }
                using (var sha = SHA256.Create())
                {
                    var verifier = form.TryGetValue("code_verifier", out var v) ? v : "";
                    if (authorize.TryGetValue("code_challenge", out var challenge) && Base64Url(sha.ComputeHash(Encoding.ASCII.GetBytes(verifier))) != challenge)
                    { Write(context.Response, 400, new JObject { ["error"] = "invalid_grant", ["error_description"] = "code_verifier" }); return; }
                }
                user = authorize["user"];
                authorize.TryGetValue("nonce", out nonce);
            }
            else { Write(context.Response, 400, new JObject { ["error"] = "unsupported_grant_type" }); return; }

            var access = Guid.NewGuid().ToString("N");
            var refreshToken = Guid.NewGuid().ToString("N");
            // user info answers only a token granted the openid scope
            if (!form.TryGetValue("scope", out var scope) || scope.Split(' ').Contains("openid")) lock (_accessTokens) _accessTokens[access] = user;
            lock (_refreshTokens) _refreshTokens[refreshToken] = user;
            var answer = new JObject { ["access_token"] = access, ["refresh_token"] = refreshToken, ["expires_in"] = ExpiresIn, ["token_type"] = "Bearer" };
            // as many servers do, a refresh brings no new identity token
            if (grant != "refresh_token") answer["id_token"] = IdToken(user, nonce);
            Write(context.Response, 200, answer);
        }

        /// <summary>A JWT that names the user, signed with the key the jwks document publishes.</summary>
        private string IdToken(string user, string nonce)
        {
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var claims = new JObject { ["iss"] = Issuer, ["sub"] = user, ["name"] = user, ["aud"] = _client, ["iat"] = now, ["nbf"] = now, ["exp"] = now + ExpiresIn };
            if (nonce != null) claims["nonce"] = nonce;
            var unsigned = Base64Url(Encoding.UTF8.GetBytes(new JObject { ["alg"] = "RS256", ["typ"] = "JWT", ["kid"] = _keyId }.ToString(Formatting.None)))
                + "." + Base64Url(Encoding.UTF8.GetBytes(claims.ToString(Formatting.None)));
            return unsigned + "." + Base64Url(_key.SignData(Encoding.ASCII.GetBytes(unsigned), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        }

        private static string Base64Url(byte[] bytes) => Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        /// <summary>Part 0 (client id) or 1 (secret) of a Basic authorization header.</summary>
        private static string BasicClient(HttpListenerRequest request, int part)
        {
            var header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ")) return null;
            var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(':');
            return pair.Length > part ? Uri.UnescapeDataString(pair[part].Replace('+', ' ')) : null;
        }

        private static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            string text;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
            if (string.IsNullOrEmpty(text)) text = request.Url.Query.TrimStart('?');
            return text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split(new[] { '=' }, 2))
                .ToDictionary(x => Uri.UnescapeDataString(x[0].Replace('+', ' ')), x => x.Length > 1 ? Uri.UnescapeDataString(x[1].Replace('+', ' ')) : "");
        }
    }
}
