/*
 * Defines a REST client for a notification hub that maps client, subscribe, unsubscribe and push
 * commands to relative paths under a configured base URI. Name and BaseUri are read from the
 * configuration on each access, while the authenticator is copied once at construction.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Contracts.Connectivity;
using Common.Push.Contracts.Clients;
using Common.Push.Contracts.Pushing;
using Common.Push.Contracts.Subscribing;
using Common.Services;
using RestSharp.Portable;

#endregion

namespace Common.Push.RestServices
{
    public class NotificationHubRestApi : RestApi
    {
        private readonly NotificationHubRestApiConfiguration _configuration;

        public NotificationHubRestApi(NotificationHubRestApiConfiguration configuration)
        {
            _configuration = configuration;
            // A null configuration throws here, and later reassigning the configuration's
            // Authenticator leaves this one unchanged.
            Authenticator = configuration.Authenticator;
        }

        #region Overrides of RestApi

        protected override Task CreateResourceMapAsync(IDictionary<Type, IRestOperationPartMapper> map)
        {
            // With ClientId 42 and RegistrationId "abc", subscribing posts to "subscribe/42" and
            // unsubscribing deletes "subscribe/42/abc".
            map.MapCreateUpdateQuery<CreateClientCommand, UpdateClientCommand, ClientQuery, ClientModel>("client")
               .MapPost<SubscribeCommand>(x => "subscribe/" + x.ClientId)
               .MapDelete<UnSubscribeCommand>(x => "subscribe/" + x.ClientId + "/" + x.RegistrationId)
               .MapPost<PushCommand>(x => "push/" + x.ClientId);
            return Task.CompletedTask;
        }

        #endregion

        #region Overrides of RestApi

        /// <summary>
        /// The fallback applies only if Name is set to null, since it already defaults to the same
        /// text.
        /// </summary>
        public override string Name => _configuration.Name ?? "Notification Hub";

        public override Uri BaseUri => _configuration.BaseUri;

        /// <summary>
        /// Reported as online without any connectivity check.
        /// </summary>
        public override bool IsOnline => true;

        #endregion
    }

    public class NotificationHubRestApiConfiguration
    {
        #region Instance Properties

        public IAuthenticator Authenticator { get; set; }

        public string Name { get; set; } = "Notification Hub";

        public Uri BaseUri { get; set; } = new Uri("https://v1-push-service.example/");

        #endregion
    }
}
