using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Collections;
using Common.Commands;
using Common.Push.Contracts.Pushing;
using Common.Push.Contracts.Subscribing;
using Common.Queries;
using Contracts.Breakdown;
using Contracts.Owners;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Xunit;

namespace Common.Tests.Contracts
{
    public class ContractHandlers : ICommandHandlerAsync<CancelBreakDownCommand>, ICommandHandlerAsync<SubscribeCommand>,
        IQueryHandlerAsync<SearchOwnerQuery, Paged<OwnerModel>>
    {
        public static readonly List<object> Received = new List<object>();

        public Task ExecuteAsync(CancelBreakDownCommand command)
        {
            Received.Add(command);
            return Task.CompletedTask;
        }

        public Task ExecuteAsync(SubscribeCommand command)
        {
            Received.Add(command);
            return Task.CompletedTask;
        }

        public Task<Paged<OwnerModel>> HandleAsync(SearchOwnerQuery query) =>
            Task.FromResult(new[] { new OwnerModel { Id = "o1" }, new OwnerModel { Id = "o2" } }.GetPaged(query));
    }

    public class ContractsTests
    {
        private static IServiceProvider Build() =>
            new ServiceCollection().AddCommonServices().AddServices(new[] { typeof(ContractsTests).Assembly }).BuildServiceProvider();

        [Fact]
        public async Task Contract_commands_and_queries_travel_through_the_dispatchers()
        {
            var provider = Build();
            var commands = provider.GetRequiredService<ICommandDispatcher>();

            var cancel = new CancelBreakDownCommand { Id = "b1", Description = "towed" };
            Assert.True((await commands.DispatchAsync(cancel)).Success);
            Assert.Contains(cancel, ContractHandlers.Received);

            var subscribe = await commands.DispatchAsync(new SubscribeCommand { ClientId = "c1", Handle = "" });
            Assert.Equal(new[] { "Handle", "Platform" }, subscribe.Validation.Select(x => x.MemberName).OrderBy(x => x));
            Assert.DoesNotContain(ContractHandlers.Received, x => x is SubscribeCommand);

            var owners = await provider.GetRequiredService<IQueryDispatcher>().DispatchAsync<SearchOwnerQuery, Paged<OwnerModel>>(new SearchOwnerQuery { PageSize = 1, Page = 1 });
            Assert.Equal("o2", Assert.Single(owners).Id);
            Assert.Equal(2, owners.TotalItems);
        }

        [Fact]
        public void Models_survive_a_json_round_trip()
        {
            var push = new PushModel { ClientId = "c1", Tags = new List<string> { "a", "b" }, Content = new PushModelContent() };
            var paged = new Paged<PushModel>(new[] { push }, 10, 5, 1);

            var copy = JsonConvert.DeserializeObject<Paged<PushModel>>(JsonConvert.SerializeObject(paged));

            Assert.Equal(10, copy.TotalItems);
            Assert.Equal(1, copy.Page);
            Assert.Equal(new[] { "a", "b" }, Assert.Single(copy).Tags);
        }
    }
}
