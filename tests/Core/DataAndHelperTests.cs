using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Common.Collections;
using Common.Commands;
using Common.Cryptography;
using Common.Data;
using Common.Events;
using Common.Queries;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Common.Tests.Core
{
    public class Item : IdentityModel<int>, ILastModifiedOn, IOrderable
    {
        public string Name { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public int Index { get; set; }
    }

    /// <summary>Test-only in-memory store behind IRepository.</summary>
    public class ListRepository<T> : IRepository<T>
    {
        public readonly List<T> Items = new List<T>();
        public void Add(params T[] entities) { Items.RemoveAll(entities.Contains); Items.AddRange(entities); }
        public Task AddAsync(params T[] entities) { Add(entities); return Task.CompletedTask; }
        public IEnumerable<T> GetList(Func<IQueryable<T>, IQueryable<T>> criteria) => criteria(Items.AsQueryable()).ToList();
        public Task<IEnumerable<T>> GetListAsync(Func<IQueryable<T>, IQueryable<T>> criteria) => Task.FromResult(GetList(criteria));
        public IEnumerable<TP> GetProjectedList<TP>(Func<IQueryable<T>, IQueryable<TP>> criteria) => criteria(Items.AsQueryable()).ToList();
        public Task<IEnumerable<TP>> GetProjectedListAsync<TP>(Func<IQueryable<T>, IQueryable<TP>> criteria) => Task.FromResult(GetProjectedList(criteria));
        public void Remove(params T[] entities) => Items.RemoveAll(entities.Contains);
        public Task RemoveAsync(params T[] entities) { Remove(entities); return Task.CompletedTask; }
    }

    public class DataAndHelperTests
    {
        [Fact]
        public void Create_and_delete_commands_reach_the_repository_and_raise_their_events()
        {
            var repository = new ListRepository<Item>();
            var provider = new ServiceCollection().AddCommonServices()
                .AddSingleton<IRepository<Item>>(repository)
                .AddTransient<ICommandHandler<CreateCommand<Item>>, CreateCommandHandler<Item>>()
                .AddTransient<ICommandHandler<DeleteCommand<Item>>, DeleteCommandHandler<Item>>()
                .BuildServiceProvider();
            var raised = new List<object>();
            using (provider.GetRequiredService<IEventAggregator>().Subscribe<EventBase>(raised.Add))
            {
                var dispatcher = provider.GetRequiredService<ICommandDispatcher>();
                var item = new Item { Id = 1, Name = "a" };

                Assert.True(dispatcher.Dispatch(new CreateCommand<Item> { Entity = item }).Success);
                Assert.Same(item, Assert.Single(repository.Items));

                dispatcher.Dispatch(new DeleteCommand<Item> { Entity = item });
                Assert.Empty(repository.Items);
            }
            Assert.Contains(raised, x => x is Created<Item>);
            Assert.Contains(raised, x => x is Deleted<Item>);
        }

        [Fact]
        public async Task Paging_last_modified_and_extended_field_filters_select_the_right_rows()
        {
            var repository = new ListRepository<Item>();
            var now = DateTimeOffset.UtcNow;
            repository.Add(Enumerable.Range(0, 7).Select(i => new Item { Id = i + 1, LastModifiedOn = i % 2 == 0 ? now.AddDays(-i) : (DateTimeOffset?)null }).ToArray());

            var page = repository.GetPagedCriteria(new PagedQuery { Page = 1, PageSize = 3 }, q => q.OrderBy(x => x.Id));
            Assert.Equal(new[] { 4, 5, 6 }, page.Select(x => x.Id));
            var dated = new PagedQuery { PageSize = 3 };
            Func<IQueryable<Item>, IQueryable<int>> datedIds = q => q.Where(x => x.LastModifiedOn != null).Select(x => x.Id);
            Assert.Equal(4, repository.GetPagedCriteriaProjection(dated, datedIds).TotalItems);
            Assert.Equal(4, (await repository.GetPagedCriteriaProjectionAsync(dated, datedIds)).TotalItems);

            var recent = repository.Items.FilterLastModifiedOn(now.AddDays(-3)).Select(x => x.Id);
            Assert.Equal(new[] { 1, 3 }, recent);
            Expression<Func<Item, bool>> all = x => true;
            Assert.Equal(7, repository.Items.Count(all.FilterLastModifiedOn((ILastUpdatedSince)null).Compile()));
            Assert.Same(repository.Items[1], repository.Items[0].GetOldest(repository.Items[1]));

            var fields = new[] { new ExtendedFieldValue("colour", "dark red"), new ExtendedFieldValue("colour", "blue"), new ExtendedFieldValue("size", 4) };
            Assert.Equal(4, fields.GetValueByKey<int>("size"));
            Assert.True(fields.ContainsKey("colour"));
            var set = new HashSet<ExtendedFieldValue>();
            set.SetValueByKey("size", 5);
            Assert.Equal(5, set.GetValueByKey<int>("size"));
        }

        [Fact]
        public void Helpers_give_what_their_names_promise()
        {
            Assert.Equal("Hello World", "HelloWorld".UnPascalCase().Trim());
            Assert.Equal("abc", "abcdef".Shorten(3, ""));
            Assert.True(now().IsNear(now().AddSeconds(1), TimeSpan.FromMinutes(1)));
            Assert.Equal(1.5, (double)Distance.FromString("1500 m").TotalKilometres, 3);
            Assert.Equal(new Item { Id = 2 }.GetMD5Hash(), new Item { Id = 2 }.GetMD5Hash());
            Assert.NotEqual(new Item { Id = 2 }.GetMD5Hash(), new Item { Id = 3 }.GetMD5Hash());

            var list = new List<Item> { new Item { Id = 1, Index = 0 }, new Item { Id = 2, Index = 1 }, new Item { Id = 3, Index = 2 } };
            list.MoveTo(list[2], 0);
            Assert.Equal(new[] { 3, 1, 2 }, list.Select(x => x.Id));
            Assert.Equal(new[] { 0, 1, 2 }, list.Select(x => x.Index));

            var queue = new Queue<int>();
            queue.Enqueue(new[] { 1, 2 });
            Assert.Equal(1, queue.Dequeue());

            var values = new Dictionary<string, object> { ["a"] = 1 };
            Assert.Equal(1, values.GetValueOrDefault<string, int>("a", 0));
            Assert.Equal(5, values.GetValueOrDefault<string, int>("b", 5));

            Assert.Equal("0", new Number().ToString());
            Assert.Equal(DayOfWeek.Monday, 1L.ChangeToType<DayOfWeek>());
            var query = new { Tags = new List<string> { "a", null, "b" }, Parent = new { Items = new[] { 1 } }, Extra = new Dictionary<string, object> { ["k"] = null } }.ToQueryString();
            Assert.Equal("Tags[0]=a&Tags[2]=b&Parent.Items[0]=1&k=", query);

            DateTimeOffset now() => new DateTimeOffset(2026, 1, 1, 0, 0, 0, TimeSpan.Zero);
        }

        [Fact]
        public void Distance_keeps_fractions_of_its_units_and_converts_yards()
        {
            Assert.Equal("600 m", Distance.FromMetres(600).ToString());
            Assert.Equal("25 cm", Distance.FromMillimetres(250).ToString());
            Assert.False(Distance.FromMillimetres(0.4) == Distance.FromMillimetres(0.1));
            Assert.Equal(0.8, (double)(Distance.FromMillimetres(0.4) + Distance.FromMillimetres(0.4)).TotalMillimetres, 6);
            Assert.True(Distance.FromKilometres(3000) > Distance.FromKilometres(2500));
            Assert.Equal(1.094, (double)Distance.FromMetres(1).TotalYards, 3);
            Assert.Equal(100, (double)Distance.FromYards(100).TotalYards, 6);
        }

        [Fact]
        public void Date_helpers_keep_the_value_offset_and_drop_the_time_of_day()
        {
            var plusFive = TimeSpan.FromHours(5);
            var value = new DateTimeOffset(2026, 2, 15, 13, 0, 0, plusFive);
            string o(DateTimeOffset x) => x.ToString("o");

            Assert.Equal(o(new DateTimeOffset(2026, 2, 28, 23, 59, 59, 999, plusFive)), o(value.EndOfMonth()));
            Assert.Equal(o(new DateTimeOffset(2026, 3, 1, 0, 0, 0, plusFive)), o(value.BeginningOfNextMonth()));
            Assert.Equal(o(new DateTimeOffset(2026, 2, 9, 0, 0, 0, plusFive)), o(value.StartOfWeek(DayOfWeek.Monday)));
            Assert.Equal(o(new DateTimeOffset(2026, 2, 15, 8, 30, 0, plusFive)), o(value.SetTime(new TimeSpan(8, 30, 0))));

            var johannesburg = TimeZoneInfo.FindSystemTimeZoneById("Africa/Johannesburg");
            var utc = new DateTimeOffset(2026, 2, 15, 15, 30, 0, TimeSpan.Zero);
            Assert.Equal(o(new DateTimeOffset(2026, 2, 15, 17, 30, 0, TimeSpan.FromHours(2))), o(utc.ForTimeZone(johannesburg)));
            Assert.Equal(o(new DateTimeOffset(2026, 2, 15, 10, 0, 0, TimeSpan.FromHours(2))), o(utc.SetTime(new TimeSpan(8, 0, 0), johannesburg)));
            Assert.Equal(o(new DateTimeOffset(2026, 2, 1, 0, 0, 0, plusFive)), o(value.BeginningOfMonth()));
        }

        [Fact]
        public void Connection_string_values_keep_their_equals_signs()
        {
            var values = "Endpoint=sb://hub;SharedAccessKey=abc==".FromConnectionString();
            Assert.Equal("abc==", values["SharedAccessKey"]);
            Assert.Equal("sb://hub", values["Endpoint"]);
        }
    }
}
