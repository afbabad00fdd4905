using System;
using System.Collections.Generic;
using System.Linq;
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
using Common.Contracts.Commands;
using Common.Contracts.Connectivity;
using Common.Services;
using Microsoft.Extensions.DependencyInjection;
using Stubs.BackEnd;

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

    public static class Program
    {
        public static async Task Main()
        {
            using var backEnd = new BackEndServer();
            var services = new ServiceCollection()
                .AddCommonServices()
                .AddRestServices()
                .AddServices(new[] { typeof(Program).Assembly })
                .AddSingleton<IRepository<Note>, NoOpRepository<Note>>()
                .AddSingleton<IRepository<RestCommandModel>, NoOpRepository<RestCommandModel>>()
                .AddSingleton<IRestApi>(new NotificationHubRestApi(new NotificationHubRestApiConfiguration { BaseUri = backEnd.BaseUri }));
            var provider = services.BuildServiceProvider();
            DependencyResolver.SetResolver(provider);

            EventAggregator.Default.Subscribe<Created<Note>>(e => Console.WriteLine($"event: created note {e.Item.Title}"));

            var commands = provider.GetRequiredService<ICommandDispatcher>();
            var created = await commands.DispatchAsync<CreateCommand<Note>, int>(new CreateCommand<Note> { Entity = new Note { Id = 7, Title = "first" } });
            Console.WriteLine($"command: success={created.Success} id={created.Response}");

            var client = new CreateClientCommand { Name = "app", Path = "hub", ConnectionString = "Endpoint=sb://hub" };
            await commands.DispatchAsync(client);
            await commands.DispatchAsync(new PushCommand { ClientId = client.Id, Platform = "fcm" });
            var clients = await commands.DispatchAsync<ClientQuery, Paged<ClientModel>>(new ClientQuery());
            Console.WriteLine($"rest: back end at {backEnd.BaseUri} has client {clients.Response.Items.Single().Name}; requests: {string.Join(", ", backEnd.Requests)}");

            var page = Enumerable.Range(1, 12).GetPaged(new PagedQuery { Page = 1, PageSize = 5 });
            Console.WriteLine($"paging: page 1 of 12 items = {string.Join(",", page)} (total {page.TotalItems})");
        }
    }
}
