using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using Common.IO;
using Common.Forms;
using Common.Storage;
using Common.ViewModels;
using Xunit;

namespace Common.Tests.UI
{
    public class Person : Observable
    {
        public string Name { get => Get<string>(); set => Set(value); }
    }

    public class UITests
    {
        [Fact]
        public void Setting_an_observable_property_raises_PropertyChanged_with_both_values()
        {
            var person = new Person { Name = "Ann" };
            Common.ViewModels.PropertyChangedEventArgs raised = null;
            person.PropertyChanged += (o, e) => raised = (Common.ViewModels.PropertyChangedEventArgs)e;

            person.Name = "Ben";

            Assert.Equal(nameof(Person.Name), raised.PropertyName);
            Assert.Equal("Ann", raised.OldValue);
            Assert.Equal("Ben", raised.NewValue);
        }

        [Fact]
        public void Updating_a_collection_merges_the_items_and_raises_only_resets()
        {
            var target = new ObservableCollectionEx<string> { "a", "c", "x" };
            var changes = new List<NotifyCollectionChangedAction>();
            target.CollectionChanged += (o, e) => changes.Add(e.Action);

            target.UpdateItems(new[] { "a", "b", "c" }, (t, u) => t == u, u => u);

            Assert.Equal(new[] { "a", "b", "c" }, target);
            Assert.All(changes, x => Assert.Equal(NotifyCollectionChangedAction.Reset, x));

            var numbers = new Collection<string> { "1", "2", "9" };
            numbers.UpdateItems(new[] { 0, 1 }, (t, u) => t.TrimStart('#') == u.ToString(), u => "#" + u, null, t => true, t => t == "2");
            Assert.Equal(new[] { "#0", "#1", "2" }, numbers);
        }

        [Fact]
        public async System.Threading.Tasks.Task A_stream_is_read_from_its_position_to_its_end()
        {
            var stream = new MemoryStream(new byte[] { 1, 2, 3 }) { Position = 1 };
            Assert.Equal(new byte[] { 2, 3 }, stream.ReadAsBytes());
            stream.Position = 2;
            Assert.Equal(new byte[] { 3 }, await stream.ReadAsBytesAsync());
        }

        [Fact]
        public void A_throttled_command_runs_once_for_two_quick_taps()
        {
            var runs = 0;
            var command = new ThrottledCommand(() => { runs++; return System.Threading.Tasks.Task.CompletedTask; });

            command.Execute(null);
            command.Execute(null);

            Assert.Equal(1, runs);
            Assert.False(command.CanExecute(null));
        }

        [Fact]
        public void Preferences_storage_reads_back_what_it_stored()
        {
            IKeyValueStorage storage = new PreferencesKeyValueStorage();
            var key = "key-" + Guid.NewGuid();

            Assert.Equal(5, storage.GetValue(key, 5));
            storage.SetValue(key, new[] { "a", "b" });
            Assert.Equal(new[] { "a", "b" }, storage.GetValue<string[]>(key));
        }
    }
}
