using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Common.Commands;
using Common.Contracts.Commands;
using Contracts.Companies;
using Common.Contracts.Connectivity;
using Common.Handlers.Commands;
using Common.Push.Contracts.Clients;
using Common.Push.Contracts.Pushing;
using Common.Push.Contracts.Subscribing;
using Common.Push.RestServices;
using Common.Queries;
using Common.Services;
using Common.Tests.Core;
using Microsoft.Extensions.DependencyInjection;
using Stubs.BackEnd;
using Xunit;

namespace Common.Tests.Rest
{
    /// <summary>The app's own back-end API, as the app hands it to the registration.</summary>
    public class CompanyApi : RestApi
    {
        private readonly Uri _baseUri;
        public CompanyApi(Uri baseUri) => _baseUri = baseUri;
        public bool Online { get; set; } = true;
        public override string Name => "Companies";
        public override Uri BaseUri => _baseUri;
        public override bool IsOnline => Online;

        protected override Task CreateResourceMapAsync(IDictionary<Type, IRestOperationPartMapper> map)
        {
            map.MapCreateUpdateQuery<AddOrUpdateCompanyCommand, Company, CompanyQuery, Company>("company")
               .MapDelete<DeleteCompanyCommand>(x => "company/" + x.Id);
            return Task.CompletedTask;
        }
    }

    /// <summary>The app's own handlers for a command and a query that its back-end API maps too.</summary>
    public class LocalCompanies : ICommandHandler<DeleteCompanyCommand>, ICommandHandlerAsync<CompanyQuery, Paged<Company>>
    {
        public void Execute(DeleteCompanyCommand command) { }
        public Task<Paged<Company>> ExecuteAsync(CompanyQuery command) =>
            Task.FromResult(new Paged<Company>(new[] { new Company { Name = "local" } }, 1, 10, 0));
    }

    public sealed class RestTests : IDisposable
    {
        private readonly BackEndServer _backEnd = new BackEndServer();
        private readonly CompanyApi _api;
        private readonly ListRepository<RestCommandModel> _queue = new ListRepository<RestCommandModel>();
        private readonly ICommandDispatcher _dispatcher;
        private readonly ServiceProvider _provider;

        public RestTests()
        {
            _api = new CompanyApi(_backEnd.BaseUri);
            var provider = _provider = new ServiceCollection().AddCommonServices().AddRestServices()
                .AddSingleton<IRestApi>(_api)
                .AddSingleton<IRestApi>(new NotificationHubRestApi(new NotificationHubRestApiConfiguration { BaseUri = _backEnd.BaseUri }))
                .AddSingleton<IRepository<RestCommandModel>>(_queue)
                .BuildServiceProvider();
            _dispatcher = provider.GetRequiredService<ICommandDispatcher>();
        }

        public void Dispose()
        {
            _provider.Dispose();
            _backEnd.Dispose();
        }

        [Fact]
        public async Task Commands_and_queries_go_to_the_mapped_routes_of_the_back_end()
        {
            var create = new AddOrUpdateCompanyCommand { Name = "Acme" };
            Assert.True((await _dispatcher.DispatchAsync(create)).Success);
            var stored = Assert.Single(_backEnd.Items("company"));
            Assert.Equal("Acme", (string)stored["Name"]);
            Assert.Equal((string)stored["Id"], create.Id);

            var page = await _dispatcher.DispatchAsync<CompanyQuery, Paged<Company>>(new CompanyQuery { Text = "acm" });
            var company = Assert.Single(page.Response.Items);
            Assert.Equal("Acme", company.Name);

            company.Name = "Acme Ltd";
            await _dispatcher.DispatchAsync(company);
            Assert.Equal("Acme Ltd", (string)Assert.Single(_backEnd.Items("company"))["Name"]);

            await _dispatcher.DispatchAsync(new DeleteCompanyCommand { Id = company.Id });
            Assert.Empty(_backEnd.Items("company"));
        }

        [Fact]
        public async Task What_a_local_handler_answers_does_not_go_to_the_back_end()
        {
            using var provider = new ServiceCollection().AddCommonServices().AddRestServices()
                .AddSingleton<IRestApi>(_api)
                .AddSingleton<IRepository<RestCommandModel>>(_queue)
                .AddTransient<ICommandHandler<DeleteCompanyCommand>, LocalCompanies>()
                .AddTransient<ICommandHandlerAsync<CompanyQuery, Paged<Company>>, LocalCompanies>()
                .BuildServiceProvider();
            var dispatcher = provider.GetRequiredService<ICommandDispatcher>();

            Assert.True(dispatcher.Dispatch(new DeleteCompanyCommand { Id = "c1" }).Success);
            Assert.True((await dispatcher.DispatchAsync(new DeleteCompanyCommand { Id = "c1" })).Success);
            Assert.Equal("local", Assert.Single(dispatcher.Dispatch<CompanyQuery, Paged<Company>>(new CompanyQuery()).Response.Items).Name);
            Assert.Equal("local", Assert.Single((await dispatcher.DispatchAsync<CompanyQuery, Paged<Company>>(new CompanyQuery())).Response.Items).Name);
            Assert.Empty(_backEnd.Requests);
        }

        [Fact]
        public async Task An_error_answer_comes_back_as_the_rest_service_exception()
        {
            await _dispatcher.DispatchAsync(new AddOrUpdateCompanyCommand { Id = "c1", Name = "Acme" });

            var error = await Assert.ThrowsAnyAsync<Exception>(() => _dispatcher.DispatchAsync(new AddOrUpdateCompanyCommand { Id = "c1", Name = "Again" }));
            var rest = Assert.IsType<RestServiceException>(error.GetBaseException());
            Assert.Equal(HttpStatusCode.Conflict, rest.StatusCode);
            Assert.Equal("c1 already exists", rest.Message);
        }

        [Fact]
        public async Task Offline_a_command_is_queued_or_refused_and_a_queued_one_is_sent_once_online()
        {
            _api.Online = false;
            var refused = await Assert.ThrowsAnyAsync<Exception>(() => _dispatcher.DispatchAsync(new AddOrUpdateCompanyCommand { Name = "Acme" }));
            Assert.Equal(WebExceptionStatus.ConnectFailure, Assert.IsType<WebException>(refused.GetBaseException()).Status);

            _api.Configuration.RequireOfflineTypes.Add(typeof(AddOrUpdateCompanyCommand));
            Assert.True((await _dispatcher.DispatchAsync(new AddOrUpdateCompanyCommand { Name = "Queued" })).Success);
            var queued = Assert.Single(_queue.Items);
            Assert.Empty(_backEnd.Items("company"));

            var failed = new List<RestCommandFailedEvent>();
            using (_provider.GetRequiredService<Common.Events.IEventAggregator>().Subscribe<RestCommandFailedEvent>(failed.Add))
            {
                var offline = await Assert.ThrowsAnyAsync<Exception>(() => _dispatcher.DispatchAsync(queued));
                Assert.True(offline.IsConnectivityProblem());
            }
            Assert.Same(queued, Assert.Single(failed, x => x.RestCommand == queued).RestCommand);
            Assert.Contains("Unable to connect", queued.Error);
            Assert.Equal(0, queued.ErrorCount);
            Assert.False(queued.IsDispatched);

            _api.Online = true;
            Assert.True((await _dispatcher.DispatchAsync(queued)).Success);
            Assert.Equal("Queued", (string)Assert.Single(_backEnd.Items("company"))["Name"]);
            Assert.True(Assert.Single(_queue.Items).IsDispatched);
        }

        [Fact]
        public async Task A_stored_request_is_saved_once_and_replayed_as_it_was_saved()
        {
            var save = new RestCommandSaveCommand { Id = Guid.NewGuid(), BaseUri = _backEnd.BaseUri, Path = "notes", Method = "POST",
                Headers = new Dictionary<string, string> { ["Authorization"] = "Bearer stored" }, Content = "{\"Name\":\"first\"}" };
            (await _dispatcher.DispatchAsync(save)).EnsureSuccess();
            save.Content = "{\"Name\":\"second\"}";
            (await _dispatcher.DispatchAsync(save)).EnsureSuccess();
            var stored = Assert.Single(_queue.Items);

            Assert.True((await _dispatcher.DispatchAsync(stored)).Success);

            Assert.Equal("second", (string)Assert.Single(_backEnd.Items("notes"))["Name"]);
            Assert.Contains("Bearer stored", _backEnd.Authorizations);
            Assert.True(stored.IsDispatched);
        }

        [Fact]
        public async Task A_search_text_with_an_ampersand_reaches_the_back_end_whole()
        {
            await _dispatcher.DispatchAsync(new AddOrUpdateCompanyCommand { Name = "Nuts & Bolts" });
            await _dispatcher.DispatchAsync(new AddOrUpdateCompanyCommand { Name = "Nuts Inc" });

            var page = await _dispatcher.DispatchAsync<CompanyQuery, Paged<Company>>(new CompanyQuery { Text = "nuts & bolts" });

            Assert.Equal("Nuts & Bolts", Assert.Single(page.Response.Items).Name);
        }

        [Fact]
        public async Task The_notification_hub_takes_clients_subscriptions_and_pushes()
        {
            var create = new CreateClientCommand { Name = "app", Path = "hub", ConnectionString = "Endpoint=sb://hub" };
            await _dispatcher.DispatchAsync(create);
            await _dispatcher.DispatchAsync(new UpdateClientCommand { Id = create.Id, Name = "app 2", Path = "hub", ConnectionString = "Endpoint=sb://hub" });
            var clients = await _dispatcher.DispatchAsync<ClientQuery, Paged<ClientModel>>(new ClientQuery());
            Assert.Equal("app 2", Assert.Single(clients.Response.Items).Name);
            var queried = await _provider.GetRequiredService<Common.Queries.IQueryDispatcher>().DispatchAsync<ClientQuery, Paged<ClientModel>>(new ClientQuery());
            Assert.Equal("app 2", Assert.Single(queried.Items).Name);

            await _dispatcher.DispatchAsync(new SubscribeCommand { ClientId = create.Id, RegistrationId = "r1", Handle = "h", Platform = "fcm" });
            Assert.Equal("r1", (string)Assert.Single(_backEnd.Items("subscribe/" + create.Id))["RegistrationId"]);
            await _dispatcher.DispatchAsync(new UnSubscribeCommand { ClientId = create.Id, RegistrationId = "r1" });
            Assert.Empty(_backEnd.Items("subscribe/" + create.Id));

            await _dispatcher.DispatchAsync(new PushCommand { ClientId = create.Id, Platform = "fcm" });
            Assert.Single(_backEnd.Items("push/" + create.Id));
            Assert.Contains("DELETE subscribe/" + create.Id + "/r1?ClientId=" + create.Id + "&RegistrationId=r1", _backEnd.Requests);
        }
    }
}
