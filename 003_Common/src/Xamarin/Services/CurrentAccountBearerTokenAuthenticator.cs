/*
 * Adds the current account's bearer token to outgoing RestSharp requests and starts a sign-in
 * command when a response comes back 401 or 403. Each CanPreAuthenticate overload looks up the
 * current account and caches it in a field, which the matching PreAuthenticate then reads, so the
 * Can call must come first. A static flag shared by all instances makes CanHandleChallenge refuse
 * further challenges while one sign-in is still running.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

using Common.Commands;
using Common.Contracts.Accounts;
using Common.Queries;
using Microsoft.Extensions.DependencyInjection;
using RestSharp.Portable;
using Common.Xamarin.Forms.Authentication;
using Common.Xamarin.Forms.Authentication.Contracts.SignIn;

namespace Common.Xamarin.Services
{
  public class CurrentAccountBearerTokenAuthenticator : IAuthenticator
  {
    private readonly IServiceProvider _serviceProvider;
    private AccountModel               _account;
    private static volatile bool       _challenging;
    /// <summary>
    /// Completed with the sign-in command's result; HandleChallenge returns its task so the caller
    /// waits for sign-in to finish.
    /// </summary>
    private static volatile TaskCompletionSource<ICommandResponse> _challengeTask;

    /// <summary>
    /// Compared only with the client's base address path, by exact match, so a base URL whose path
    /// is /status gets no token.
    /// </summary>
    private string[] _skipAuth = new[] {"/status"};

    public CurrentAccountBearerTokenAuthenticator(IServiceProvider provider)
    {
      _serviceProvider = provider;
    }

    public bool CanPreAuthenticate(IRestClient client, IRestRequest request, ICredentials credentials)
    {
      _account = _serviceProvider
                .GetRequiredService<IQueryDispatcher>()
                .Dispatch<CurrentAccountQuery, AccountModel>();

      // Expired accounts get no header; a resulting 401 or 403 can then start a sign-in through
      // HandleChallenge.
      if (IsAccountExpired(_account))
      {
        return false;
      }

      if (_skipAuth.Contains(client.BaseUrl.LocalPath))
      {
        return false;
      }

      return _account != null;
    }

    public bool CanPreAuthenticate(IHttpClient client, IHttpRequestMessage request, ICredentials credentials)
    {
      _account = _serviceProvider
                .GetRequiredService<IQueryDispatcher>()
                .Dispatch<CurrentAccountQuery, AccountModel>();

      if (IsAccountExpired(_account))
      {
        return false;
      }

      if (_skipAuth.Contains(client.BaseAddress.LocalPath))
      {
        return false;
      }

      return _account != null;
    }

    public bool CanHandleChallenge(IHttpClient client, IHttpRequestMessage request, ICredentials credentials,
      IHttpResponseMessage           response)
    {
      if (_challenging)
      {
        return false;
      }

      if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
      {
        return true;
      }

      return false;
    }

    public Task PreAuthenticate(IRestClient client, IRestRequest request, ICredentials credentials)
    {
      request.AddHeader("Authorization", $"Bearer {_account.BearerToken()}");
      return Task.CompletedTask;
    }

    public Task PreAuthenticate(IHttpClient client, IHttpRequestMessage request, ICredentials credentials)
    {
      request.SetAuthorizationHeader(AuthHeader.Www, $"Bearer {_account.BearerToken()}");
      return Task.CompletedTask;
    }

    public Task HandleChallenge(IHttpClient client, IHttpRequestMessage request, ICredentials credentials,
      IHttpResponseMessage           response)
    {
      // Set before dispatching so CanHandleChallenge turns down other failing requests until the
      // continuation below clears it.
      _challenging = true;
      try
      {
        _challengeTask = new TaskCompletionSource<ICommandResponse>();
        _serviceProvider
         .GetRequiredService<ICommandDispatcher>()
         .DispatchAsync(new SignInWithHybridCommand())
         .ContinueWith((x) =>
          {
            // Runs once the sign-in command finishes; the flag is cleared only here, or in the
            // catch when dispatch throws synchronously. A failed or cancelled sign-in fails or
            // cancels the returned task.
            _challenging = false;
            if (x.IsFaulted) _challengeTask.SetException(x.Exception.InnerExceptions);
            else if (x.IsCanceled) _challengeTask.SetCanceled();
            else _challengeTask.SetResult(x.Result);
          });

        return _challengeTask.Task;
      }
      catch
      {
        _challenging = false;
        throw;
      }
    }

    private static bool IsAccountExpired(AccountModel account)
    {
      return account.IsExpired();
    }
  }
}
