using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Common.Commands;
using Common.Contracts.Commands;
using Common.Contracts.Connectivity;
using Common.Contracts.Sync;
using Common.Events;
using Common.Queries;
using Common.Security.Claims;
using Common.Services;
using Common.Tests.Data;
using Contracts.Admin;
using Contracts.Admin.Checklist;
using Microsoft.Extensions.DependencyInjection;
using Plugin.NetStandardStorage;
using Plugin.NetStandardStorage.Abstractions.Interfaces;
using Stubs.BackEnd;
using Xunit;

namespace Common.Tests.Sync
{
    /// <summary>The app's API with the offline schedules of two types.</summary>
    public class AdminApi : RestApi
    {
        public AdminApi(Uri baseUri)
        {
            BaseUri = baseUri;
            Configuration.OfflineScheduleFactory = command => Task.FromResult(new[]
            {
                new RestApiOfflineSchedule { Name = "Checklists", RepositoryType = typeof(Checklist), ReturnType = typeof(Paged<Checklist>),
                    QueryFactory = status => new SearchChecklistByEntityQuery { LastUpdatedSince = status.LastSync } },
                new RestApiOfflineSchedule { Name = "Admins", RepositoryType = typeof(AdminModel), ReturnType = typeof(Paged<AdminModel>),
                    QueryFactory = status => new SearchAdminQuery { LastUpdatedSince = status.LastSync, PageSize = 1 } },
            });
        }
        public override string Name => "Admin";
        public override Uri BaseUri { get; }
        public bool Online { get; set; } = true;
        public override bool IsOnline => Online;

        protected override Task CreateResourceMapAsync(System.Collections.Generic.IDictionary<Type, IRestOperationPartMapper> map)
        {
            map.MapGet<SearchChecklistByEntityQuery>(x => "checklist").MapGet<SearchAdminQuery>(x => "admin");
            return Task.CompletedTask;
        }
    }

    /// <summary>Sync looks repositories up through the process-wide DependencyResolver, so these tests run alone.</summary>
    [CollectionDefinition(nameof(SyncTests), DisableParallelization = true)]
    public class SyncCollection { }

    [Collection(nameof(SyncTests))]
    public sealed class SyncTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "sync-" + Guid.NewGuid());
        private readonly BackEndServer _backEnd = new BackEndServer();
        private readonly ServiceProvider _provider;
        private readonly ICommandDispatcher _commands;
        private readonly AdminApi _api;

        public SyncTests()
        {
            _provider = new ServiceCollection().AddCommonServices().AddRestServices()
                .AddRepositoryFor<Checklist>(typeof(SqliteRepository<>))
                .AddRepositoryFor<AdminModel>(typeof(SqliteRepository<>))
                .AddRepositoryFor<SyncStatus>(typeof(SqliteRepository<>))
                .AddRepositoryFor<RestCommandModel>(typeof(SqliteRepository<>))
                .AddSingleton<IFileSystem>(new FileSystem(_folder))
                .AddSingleton<ICurrentUserProvider, NoUser>()
                .AddSingleton<IRestApi>(_api = new AdminApi(_backEnd.BaseUri))
                .BuildServiceProvider();
            DependencyResolver.SetResolver(_provider);
            _commands = _provider.GetRequiredService<ICommandDispatcher>();
        }

        public void Dispose()
        {
            DependencyResolver.SetResolver(() => null);
            _provider.Dispose();
            _backEnd.Dispose();
            Directory.Delete(_folder, true);
        }

        private async Task PostAsync(string route, object item)
        {
            using (var http = new HttpClient())
                (await http.PostAsync(new Uri(_backEnd.BaseUri, route), new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(item), Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
        }

        private T[] Local<T>() => _provider.GetRequiredService<IReadRepository<T>>().GetList(q => q).ToArray();

        private Task<SyncStatus> StatusAsync<T>() => _provider.GetRequiredService<IQueryDispatcher>().DispatchAsync<SyncStatusQuery, SyncStatus>(new SyncStatusQuery { Type = typeof(T) });

        [Fact]
        public async Task Sync_brings_data_in_then_only_changes_and_deleting_empties_it()
        {
            await PostAsync("checklist", new Checklist { Id = "c1", Name = "Brakes" });
            await PostAsync("admin", new AdminModel { Id = "a1", FullName = "Ann" });
            await PostAsync("admin", new AdminModel { Id = "a2", FullName = "Ben" });

            (await _commands.DispatchAsync(new SyncCommand { PreExecuteScheduleDelay = TimeSpan.Zero })).EnsureSuccess();
            Assert.Equal("c1", Assert.Single(Local<Checklist>()).Id);
            Assert.Equal(new[] { "a1", "a2" }, Local<AdminModel>().Select(x => x.Id).OrderBy(x => x));
            var status = await StatusAsync<AdminModel>();
            Assert.Equal(_backEnd.Items("admin").Max(x => (DateTimeOffset)x["LastModifiedOn"]), status.LastSync);
            Assert.Equal(0, status.Page);
            Assert.NotNull(status.LastAttempt);

            await PostAsync("admin", new AdminModel { Id = "a3", FullName = "Cat" });
            _backEnd.Requests.Clear();
            (await _commands.DispatchAsync(new SyncCommand { PreExecuteScheduleDelay = TimeSpan.Zero })).EnsureSuccess();
            Assert.Equal(3, Local<AdminModel>().Length);
            Assert.All(_backEnd.Requests, x => Assert.Contains("LastUpdatedSince=", x));
            Assert.Equal(1, (await StatusAsync<AdminModel>()).Saved);

            (await _commands.DispatchAsync(new DeleteSyncDataCommand { Type = typeof(AdminModel) })).EnsureSuccess();
            Assert.Empty(Local<AdminModel>());
            Assert.Null((await StatusAsync<AdminModel>()).LastSync);
            Assert.Single(Local<Checklist>());
        }

        [Fact]
        public async Task A_stop_lets_the_schedules_already_started_finish_before_the_sync_completes()
        {
            var schedules = await _api.Configuration.OfflineScheduleFactory(new SyncCommand());
            _api.Configuration.OfflineScheduleFactory = command => Task.FromResult(schedules.Concat(schedules).ToArray());
            var seen = new System.Collections.Generic.List<string>();
            var events = _provider.GetRequiredService<IEventAggregator>();
            using (events.Subscribe<SyncTypeStatusEvent>(x => { lock (seen) seen.Add(x.Text); }))
            using (events.Subscribe<SyncCompleted>(x => { lock (seen) seen.Add("completed"); }))
            {
                var sync = _commands.DispatchAsync(new SyncCommand { Silent = false, MaxDegreeOfParallelism = 2, PreExecuteScheduleDelay = TimeSpan.FromMilliseconds(500) });
                await Task.Delay(150);
                await _commands.DispatchAsync(new SyncStopCommand());
                await sync;
                await Task.Delay(800);
            }
            Assert.Equal("completed", seen.Last());
        }

        [Fact]
        public async Task Continuous_sync_repeats_until_stopped()
        {
            var start = new SyncContinuouslyCommand { StartIn = TimeSpan.Zero, Interval = TimeSpan.FromMilliseconds(100) };
            start.Data.PreExecuteScheduleDelay = TimeSpan.Zero;
            (await _commands.DispatchAsync(start)).EnsureSuccess();

            await PostAsync("checklist", new Checklist { Id = "c1", Name = "Brakes" });
            for (var i = 0; i < 50 && Local<Checklist>().Length == 0; i++) await Task.Delay(100);
            await PostAsync("checklist", new Checklist { Id = "c2", Name = "Tyres" });
            for (var i = 0; i < 50 && Local<Checklist>().Length < 2; i++) await Task.Delay(100);
            Assert.Equal(2, Local<Checklist>().Length);

            (await _commands.DispatchAsync(new SyncContinuouslyStopCommand())).EnsureSuccess();
            await _commands.DispatchAsync(new SyncStopCommand());
            await Task.Delay(300);
            var count = _backEnd.Requests.Count;
            await Task.Delay(400);
            Assert.Equal(count, _backEnd.Requests.Count);
        }

        [Fact]
        public async Task Continuous_sync_pauses_while_the_api_is_offline_and_resumes_when_it_is_back()
        {
            var start = new SyncContinuouslyCommand { StartIn = TimeSpan.Zero, Interval = TimeSpan.FromMilliseconds(100) };
            start.Data.PreExecuteScheduleDelay = TimeSpan.Zero;
            (await _commands.DispatchAsync(start)).EnsureSuccess();
            var events = _provider.GetRequiredService<IEventDispatcher>();

            _api.Online = false;
            await events.RaiseEventAsync(new ApiConnectivityChangedEvent { RestApi = _api });
            await Task.Delay(300);
            var count = _backEnd.Requests.Count;
            await Task.Delay(400);
            Assert.Equal(count, _backEnd.Requests.Count);

            _api.Online = true;
            await events.RaiseEventAsync(new ApiConnectivityChangedEvent { RestApi = _api });
            for (var i = 0; i < 50 && _backEnd.Requests.Count == count; i++) await Task.Delay(100);
            (await _commands.DispatchAsync(new SyncContinuouslyStopCommand())).EnsureSuccess();
            await Task.Delay(300);
            await _commands.DispatchAsync(new SyncStopCommand());
            Assert.True(_backEnd.Requests.Count > count);
        }
    }
}
