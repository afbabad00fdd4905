using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Commands;
using Common.Events;
using Common.Queries;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Common.Tests.Core
{
    public class Note
    {
        [Required]
        public string Title { get; set; }
    }

    public class Todo
    {
        [Required]
        public string Title { get; set; }
    }

    public class Boom { }

    public class NoteQuery { public string Title { get; set; } }

    public class NoteAdded : EventBase { public string Title { get; set; } }

    public class NoteHandlers : ICommandHandlerAsync<Note, string>, ICommandHandler<Boom>, ICommandHandler<Todo>, IQueryHandlerAsync<NoteQuery, Note>
    {
        public static readonly List<string> Saved = new List<string>();

        public Task<string> ExecuteAsync(Note command)
        {
            Saved.Add(command.Title);
            return Task.FromResult(command.Title.ToUpperInvariant());
        }

        public void Execute(Boom command) => throw new InvalidOperationException("boom");

        public void Execute(Todo command) => Saved.Add(command.Title);

        public Task<Note> HandleAsync(NoteQuery query) => Task.FromResult(new Note { Title = query.Title + "!" });
    }

    public class Ping { }

    public class Pong { }

    /// <summary>Handles two commands of different kinds, one of them through an explicit implementation.</summary>
    public class PingPongHandlers : ICommandHandlerAsync<Ping, string>, ICommandHandler<Ping, Guid?>, ICommandHandler<Pong>
    {
        public static readonly Guid Stamp = Guid.NewGuid();
        public static int Pongs;
        Task<string> ICommandHandlerAsync<Ping, string>.ExecuteAsync(Ping command) => Task.FromResult("pong");
        public Guid? Execute(Ping command) => Stamp;
        public void Execute(Pong command) => Pongs++;
    }

    public class NoteAddedHandlers : IEventHandler<NoteAdded>, IEventHandlerAsync<NoteAdded>, IEventHandler<EventDispatched>
    {
        public static readonly List<string> Seen = new List<string>();
        public void Handle(NoteAdded raisedEvent) => Seen.Add("sync " + raisedEvent.Title);
        public void Handle(EventDispatched raisedEvent) => Seen.Add("dispatched " + (raisedEvent.Event as NoteAdded)?.Title);
        public Task HandleAsync(NoteAdded raisedEvent)
        {
            Seen.Add("async " + raisedEvent.Title);
            return Task.CompletedTask;
        }
    }

    public class CoreTests
    {
        private static IServiceProvider Build() =>
            new ServiceCollection()
                .AddCommonServices()
                .AddServices(new[] { typeof(CoreTests).Assembly })
                .BuildServiceProvider();

        [Fact]
        public async Task Command_goes_to_its_handler_and_returns_the_handler_result()
        {
            var dispatcher = Build().GetRequiredService<ICommandDispatcher>();

            var response = await dispatcher.DispatchAsync<Note, string>(new Note { Title = "milk" });

            Assert.True(response.Success);
            Assert.Equal("MILK", response.Response);
            Assert.Contains("milk", NoteHandlers.Saved);
        }

        [Fact]
        public void DataAnnotations_errors_come_back_and_the_handler_does_not_run()
        {
            var dispatcher = Build().GetRequiredService<ICommandDispatcher>();

            var response = dispatcher.Dispatch(new Todo());

            Assert.False(response.Success);
            Assert.Equal("Title", Assert.Single(response.Validation).MemberName);
            Assert.DoesNotContain(null, NoteHandlers.Saved);
        }

        [Fact]
        public void Handler_errors_are_wrapped_then_thrown_or_collected()
        {
            var dispatcher = (DependencyResolverCommandDispatcher)Build().GetRequiredService<ICommandDispatcher>();

            var thrown = Assert.Throws<DispatchException>(() => dispatcher.Dispatch(new Boom()));
            Assert.Equal("boom", thrown.InnerException.InnerException.Message);

            dispatcher.ThrowExceptions = false;
            var response = dispatcher.Dispatch(new Boom());
            Assert.False(response.Success);
            Assert.IsType<DispatchException>(Assert.Single(response.Exceptions));

            var missing = dispatcher.Dispatch(new NoteQuery());
            Assert.IsType<InvalidOperationException>(Assert.Single(missing.Exceptions));
        }

        [Fact]
        public void Bulk_command_dispatches_every_item_and_merges_validation()
        {
            var dispatcher = Build().GetRequiredService<ICommandDispatcher>();

            var response = dispatcher.Dispatch(new BulkCommand<Todo> { Commands = new[] { new Todo { Title = "a" }, new Todo() } });

            Assert.Contains("a", NoteHandlers.Saved);
            Assert.Single(response.Validation);
            Assert.False(response.Success);
        }

        [Fact]
        public async Task Async_bulk_command_keeps_the_errors_of_its_items()
        {
            var dispatcher = (DependencyResolverCommandDispatcher)Build().GetRequiredService<ICommandDispatcher>();
            dispatcher.ThrowExceptions = false;

            var response = await dispatcher.DispatchAsync(new BulkCommand { Commands = new object[] { new Todo { Title = "b" }, new Boom() } });

            Assert.False(response.Success);
            Assert.IsType<DispatchException>(Assert.Single(response.Exceptions));
            Assert.Contains("b", NoteHandlers.Saved);
        }

        [Fact]
        public async Task The_method_of_the_interface_for_the_dispatched_command_runs()
        {
            var dispatcher = Build().GetRequiredService<ICommandDispatcher>();

            Assert.Equal("pong", (await dispatcher.DispatchAsync<Ping, string>(new Ping())).Response);

            var before = PingPongHandlers.Pongs;
            Assert.True((await dispatcher.DispatchAsync(new Pong())).Success);
            Assert.Equal(before + 1, PingPongHandlers.Pongs);
        }

        [Fact]
        public void Sync_typed_dispatch_answers_with_the_declared_response_type()
        {
            var response = Build().GetRequiredService<ICommandDispatcher>().Dispatch<Ping, Guid?>(new Ping());

            Assert.Equal(PingPongHandlers.Stamp, response.Response);
        }

        [Fact]
        public async Task Conditional_dispatcher_picks_by_the_condition()
        {
            var provider = Build();
            var real = provider.GetRequiredService<ICommandDispatcher>();
            var dispatcher = new ConditionalCommandDispatcher(c => Task.FromResult(((Note)c).Title == "real"), real, new ConditionalCommandDispatcher(c => Task.FromResult(true), real, real));

            var response = await dispatcher.DispatchAsync<Note, string>(new Note { Title = "real" });

            Assert.Equal("REAL", response.Response);
        }

        [Fact]
        public async Task Query_goes_to_its_handler()
        {
            var dispatcher = Build().GetRequiredService<IQueryDispatcher>();

            var note = await dispatcher.DispatchAsync<NoteQuery, Note>(new NoteQuery { Title = "x" });

            Assert.Equal("x!", note.Title);
        }

        [Fact]
        public async Task Event_reaches_sync_and_async_handlers_and_the_aggregator()
        {
            var provider = Build();
            var published = new List<NoteAdded>();
            using (provider.GetRequiredService<IEventAggregator>().Subscribe<NoteAdded>(published.Add))
                await provider.GetRequiredService<IEventDispatcher>().RaiseEventAsync(new NoteAdded { Title = "e1" });

            Assert.Contains("sync e1", NoteAddedHandlers.Seen);
            Assert.Contains("async e1", NoteAddedHandlers.Seen);
            Assert.Single(published);

            provider.GetRequiredService<IEventDispatcher>().RaiseEvent(new NoteAdded { Title = "e2" });
            Assert.Contains("dispatched e2", NoteAddedHandlers.Seen);
        }
    }
}
