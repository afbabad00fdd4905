using System;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Common.Collections;
using Common.Commands;
using Common.Data;
using Common.Queries;
using Common.Security.Claims;
using Common.Services;
using Contracts.Companies;
using Microsoft.Extensions.DependencyInjection;
using Plugin.NetStandardStorage;
using Plugin.NetStandardStorage.Abstractions.Interfaces;
using Xunit;

namespace Common.Tests.Data
{
    /// <summary>The app's own local handlers for its company queries.</summary>
    public class LocalCompanyQueryHandler : IQueryHandlerAsync<CompanyQuery, Paged<Company>>, IQueryHandlerAsync<FetchByIdQuery, Company>
    {
        private readonly IReadRepository<Company> _repository;
        public LocalCompanyQueryHandler(IReadRepository<Company> repository) => _repository = repository;

        public Task<Paged<Company>> HandleAsync(CompanyQuery query) => _repository.GetPagedCriteriaAsync(query,
            q => (string.IsNullOrEmpty(query.Text) ? q : q.Where(x => x.Name.Contains(query.Text))).OrderBy(x => x.Name));

        public Task<Company> HandleAsync(FetchByIdQuery query) => ((IRepository<Company>)_repository).GetByIdentifierAsync(query);
    }

    public class NoUser : ICurrentUserProvider
    {
        public ClaimsPrincipal User => null;
    }

    public sealed class SqliteRepositoryTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "sqlite-" + Guid.NewGuid());

        private ServiceProvider Open() => new ServiceCollection().AddCommonServices()
            .AddRepositoryFor<Company>(typeof(SqliteRepository<>))
            .AddRepositoryFor<ExtendedFieldValue>(typeof(SqliteRepository<>))
            .AddSingleton<IFileSystem>(new FileSystem(_folder))
            .AddSingleton<ICurrentUserProvider, NoUser>()
            .AddTransient<ICommandHandler<CreateCommand<Company>>, CreateCommandHandler<Company>>()
            .AddTransient<ICommandHandler<UpdateCommand<Company>>, UpdateCommandHandler<Company>>()
            .AddTransient<ICommandHandler<DeleteCommand<Company>>, DeleteCommandHandler<Company>>()
            .AddTransient<IQueryHandlerAsync<CompanyQuery, Paged<Company>>, LocalCompanyQueryHandler>()
            .AddTransient<IQueryHandlerAsync<FetchByIdQuery, Company>, LocalCompanyQueryHandler>()
            .BuildServiceProvider();

        public void Dispose() => Directory.Delete(_folder, true);

        [Fact]
        public async Task Models_are_created_fetched_updated_queried_and_deleted_in_the_sqlite_file()
        {
            using (var provider = Open())
            {
                var commands = provider.GetRequiredService<ICommandDispatcher>();
                var queries = provider.GetRequiredService<IQueryDispatcher>();
                Assert.True(commands.Dispatch(new CreateCommand<Company> { Entity = new Company { Id = "a", Name = "Acme" } }).Success);
                commands.Dispatch(new CreateCommand<Company> { Entity = new Company { Id = "b", Name = "Bolt" } });
                commands.Dispatch(new CreateCommand<Company> { Entity = new Company { Id = "c", Name = "Crane" } });

                var bolt = await queries.DispatchAsync<FetchByIdQuery, Company>(new FetchByIdQuery("b"));
                Assert.Equal("Bolt", bolt.Name);
                bolt.Name = "Bolt Ltd";
                commands.Dispatch(new UpdateCommand<Company> { Entity = bolt });

                var page = await queries.DispatchAsync<CompanyQuery, Paged<Company>>(new CompanyQuery { Page = 1, PageSize = 2 });
                Assert.Equal(3, page.TotalItems);
                Assert.Equal("Crane", Assert.Single(page).Name);
                var found = await queries.DispatchAsync<CompanyQuery, Paged<Company>>(new CompanyQuery { Text = "Ltd" });
                Assert.Equal("b", Assert.Single(found).Id);

                commands.Dispatch(new DeleteCommand<Company> { Entity = new Company { Id = "a" } });
                Assert.Null(await queries.DispatchAsync<FetchByIdQuery, Company>(new FetchByIdQuery("a")));

                var fields = provider.GetRequiredService<IRepository<ExtendedFieldValue>>();
                await fields.AddAsync(new ExtendedFieldValue("colour", "red") { Id = "f1" }, new ExtendedFieldValue("colour", "blue") { Id = "f2" }, new ExtendedFieldValue("size", "red") { Id = "f3" });
                var red = await fields.GetListAsync(q => q.Applies(new[] { new ExtendedFieldValueFilter { Key = "colour", Match = "red" } }));
                Assert.Equal("f1", Assert.Single(red).Id);
            }

            using (var reopened = Open())
            {
                var stored = await reopened.GetRequiredService<IReadRepository<Company>>().GetListAsync(q => q.OrderBy(x => x.Id));
                Assert.Equal(new[] { "Bolt Ltd", "Crane" }, stored.Select(x => x.Name));
            }
        }
    }
}
