using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Common;
using Common.Collections;
using Common.Commands;
using Common.Data;
using Common.Events;
using Common.Push.Contracts.Clients;
using Common.Push.Contracts.Pushing;
using Common.Push.RestServices;
using Common.Queries;
using Common.Contracts.Accounts;
using Common.Contracts.Commands;
using Common.Contracts.Connectivity;
using Common.Contracts.Sync;
using Common.Contracts.UI;
using Common.Contracts.UI.Commands;
using Common.Contracts.UI.Queries;
using Common.Security.Claims;
using Common.Services;
using Common.Xamarin.Forms.Authentication;
using Common.Xamarin.Forms.Authentication.Contracts;
using Common.Xamarin.Forms.Authentication.Contracts.SignIn;
using Common.Xamarin.Forms.Authentication.Handlers.Queries;
using Common.Xamarin.Services;
using IdentityModel.OidcClient.Browser;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Plugin.NetStandardStorage;
using Plugin.NetStandardStorage.Abstractions.Interfaces;
using Stubs.BackEnd;
using Stubs.SignInServer;
using Stubs.XamarinFormsPlatform;
using Xamarin.Forms;

namespace Example
{
    public class Note : IdentityModel<int>
    {
        public string Title { get; set; }
    }

    /// <summary>
    /// The example's own handler: it saves notes through the registered repository.
    /// </summary>
    public class NoteHandler : ICommandHandlerAsync<CreateCommand<Note>, int>
    {
        private readonly IRepository<Note> _repository;
        private readonly IEventDispatcher _events;

        public NoteHandler(IRepository<Note> repository, IEventDispatcher events)
        {
            _repository = repository;
            _events = events;
        }

        public async Task<int> ExecuteAsync(CreateCommand<Note> command)
        {
            await _repository.AddAsync(command.Entity);
            await _events.RaiseEventAsync(new Created<Note>(command.Entity));
            return command.Entity.Id;
        }
    }

    /// <summary>The example's back-end API: notes are synced from its "notes" route.</summary>
    public class NotesApi : RestApi
    {
        public NotesApi(Uri baseUri)
        {
            BaseUri = baseUri;
            Configuration.OfflineScheduleFactory = command => Task.FromResult(new[]
            {
                new RestApiOfflineSchedule { Name = "Notes", RepositoryType = typeof(Note), ReturnType = typeof(Paged<Note>), QueryFactory = status => new PagedWithTextQuery() }
            });
        }

        public override string Name => "Notes";
        public override Uri BaseUri { get; }
        public override bool IsOnline => true;

        protected override Task CreateResourceMapAsync(IDictionary<Type, IRestOperationPartMapper> map)
        {
            map.MapGet<PagedWithTextQuery>(x => "notes");
            return Task.CompletedTask;
        }
    }

    /// <summary>The app, as it hands itself to the UI handlers.</summary>
    public class ExampleApp : Application, IApplicationRoot
    {
    }

    public static class Program
    {
        public static async Task Main()
        {
            using var backEnd = new BackEndServer();
            using var signInServer = new SignInServer("ann", "secret", "example");
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ServiceId"] = "example",
                ["IdentityServer:BaseUri"] = signInServer.BaseUri.ToString(),
                ["IdentityServer:Client"] = "example",
                ["IdentityServer:RedirectUri"] = "example://signed-in",
            }).Build();
            ConsolePlatform.Init();
            var app = new ExampleApp { MainPage = new NavigationPage(new ContentPage { Title = "home" }) };
            ConsolePlatform.LoadApplication(app);
            var services = new ServiceCollection()
                .AddCommonServices()
                .AddRestServices()
                .AddServices(new[] { typeof(Program).Assembly })
                .AddRepositoryFor<Note>(typeof(SqliteRepository<>))
                .AddRepositoryFor<RestCommandModel>(typeof(SqliteRepository<>))
                .AddRepositoryFor<SyncStatus>(typeof(SqliteRepository<>))
                .AddSingleton<IRestApi>(new NotesApi(backEnd.BaseUri))
                .AddSingleton<IFileSystem>(new FileSystem(Path.Combine(Path.GetTempPath(), "example-data")))
                .AddServices(new[] { typeof(SecureStorageAccountStore).Assembly })
                .AddSingleton<IConfiguration>(configuration)
                .AddSingleton(configuration.GetSection("IdentityServer").Get<IdentityServerConfiguration>())
                .AddSingleton(typeof(ILogger<>), typeof(NullLogger<>))
                .AddSingleton<IBrowser, Browser>()
                .AddTransient<ICurrentUserProvider, CurrentAccountQueryHandler>()
                .AddSingleton<IRestApi>(new NotificationHubRestApi(new NotificationHubRestApiConfiguration { BaseUri = backEnd.BaseUri }))
                .AddServices(new[] { typeof(ApplicationRootViewAccessor).Assembly })
                .AddSingleton<IApplicationRoot>(app)
                .AddSingleton<IViewAccessor, ApplicationRootViewAccessor>()
                .AddSingleton<IToaster, Toaster>();
            var provider = services.BuildServiceProvider();
            DependencyResolver.SetResolver(provider);

            EventAggregator.Default.Subscribe<Created<Note>>(e => Console.WriteLine($"event: created note {e.Item.Title}"));

            var commands = provider.GetRequiredService<ICommandDispatcher>();
            var created = await commands.DispatchAsync<CreateCommand<Note>, int>(new CreateCommand<Note> { Entity = new Note { Id = 7, Title = "first" } });
            Console.WriteLine($"command: success={created.Success} id={created.Response}");
            using (var http = new HttpClient())
                await http.PostAsync(new Uri(backEnd.BaseUri, "notes"), new StringContent("{\"Id\":8,\"Title\":\"from the back end\"}", Encoding.UTF8, "application/json"));
            await commands.DispatchAsync(new SyncCommand { PreExecuteScheduleDelay = TimeSpan.Zero });
            var stored = await provider.GetRequiredService<IReadRepository<Note>>().GetListAsync(q => q);
            Console.WriteLine($"sqlite and sync: notes stored = {string.Join(",", stored.Select(x => x.Id + " " + x.Title))}");

            var client = new CreateClientCommand { Name = "app", Path = "hub", ConnectionString = "Endpoint=sb://hub" };
            await commands.DispatchAsync(client);
            await commands.DispatchAsync(new PushCommand { ClientId = client.Id, Platform = "fcm" });
            var clients = await commands.DispatchAsync<ClientQuery, Paged<ClientModel>>(new ClientQuery());
            Console.WriteLine($"rest: back end at {backEnd.BaseUri} has client {clients.Response.Items.Single().Name}; requests: {string.Join(", ", backEnd.Requests)}");

            var signIn = await commands.DispatchAsync(new SignInWithPasswordCommand { Username = "ann", Password = "secret" });
            var account = await provider.GetRequiredService<IQueryDispatcher>().DispatchAsync<CurrentAccountQuery, AccountModel>(new CurrentAccountQuery());
            Console.WriteLine($"sign-in: success={signIn.Success} account={account.Username} email={account.Email()} at {signInServer.BaseUri}");

            var page = Enumerable.Range(1, 12).GetPaged(new PagedQuery { Page = 1, PageSize = 5 });
            await commands.DispatchAsync(new NavigationCommand(new ContentPage { Title = "details" }) { RecordHistory = true });
            await commands.DispatchAsync(new ModalCommand { ViewInstance = new ContentPage { Title = "modal" } });
            (await commands.DispatchAsync(new NavigateBackCommand())).EnsureSuccess();
            await commands.DispatchAsync(ToastMessageCommand.Success("saved"));
            var answer = await provider.GetRequiredService<IQueryDispatcher>().DispatchAsync<AlertMessageQuery, bool>(new AlertMessageQuery { Title = "Leave", Message = "Sure?", Accept = "Yes", Cancel = "No" });
            Console.WriteLine($"ui: pages = {string.Join(",", app.MainPage.Navigation.NavigationStack.Select(x => x.Title))}; modals open = {app.MainPage.Navigation.ModalStack.Count}; toast = {Acr.UserDialogs.UserDialogs.Instance.Toasts.Last().Message}; alert {string.Join(",", Dialogs.Shown)} answered {answer}");

            Console.WriteLine($"paging: page 1 of 12 items = {string.Join(",", page)} (total {page.TotalItems})");
        }
    }
}
