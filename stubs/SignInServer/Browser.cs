// Stand-in for the device's browser in the OpenID Connect flows: it sends the start URL to the
// sign-in server stand-in and hands back where the server redirects.
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient.Browser;

namespace Stubs.SignInServer
{
    public class Browser : IBrowser
    {
        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var response = await client.GetAsync(options.StartUrl, cancellationToken);
                var location = response.Headers.Location?.ToString();
                return location == null
                    ? new BrowserResult { ResultType = BrowserResultType.HttpError, Error = response.StatusCode.ToString() }
                    : new BrowserResult { ResultType = BrowserResultType.Success, Response = location };
            }
        }
    }
}
